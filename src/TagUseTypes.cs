using Autodesk.Revit.DB;

namespace PrivoNia
{
	// Use types stored on the GS tags (SetEleUseType). The last digit is the member: 1 column,
	// 2 wall, 3 beam, 4 slab; the first the kind: 0 load, 1 local coordinates, 2 design property,
	// 3 dead/live loads or original position, 4 section size, 5 elevation, 6 number.
	// 800 is a multi-category tag and 810 a rebar number tag.
	public enum Label_User_Type
	{
		USERTYPE_COLUMN = 1,
		USERTYPE_WALL = 2,
		USERTYPE_BEAM = 3,
		USERTYPE_SELFWEIGHT = 4
	}

	public enum FuncType
	{
		GS_COLYZ = 31,
		GS_WALLYZ = 32,
		GS_BEAMDL = 33,
		GS_SLABDB = 34,
		GS_COLH = 51,
		GS_WALLH = 52,
		GS_BEAMH = 53,
		GS_SLABH = 54
	}

	public enum GraphStateType
	{
		ColumnSizeTag = 41,
		WallSizeTag = 42,
		BeamSizeTag = 43,
		SlabSizeTag = 44,
		ColumnCenterHeigh = 51,
		WallCenterHeigh = 52,
		BeamCenterHeigh = 53,
		SlabCenterHeigh = 54,
		ColumnNo = 61,
		WallNo = 62,
		BeamNo = 63,
		SlabNo = 64
	}

	// Tags hidden after beams and walls are broken: local coordinates, size and elevation.
	public enum EElement
	{
		SECTION_TAG_LEFT = 12,
		STRUC_FRAME_TAG_TOP = 13,
		SECTION_TAG_RIGHT = 42,
		STRUC_FRAME_TAG_BACK = 43,
		SECTION_TAVS_VERTICAL = 52,
		STRUC_FRAME_TAG_HORIZONTAL = 53
	}

	public enum RebarSizeType
	{
		TYPE102DIM = 54
	}

	public static class DrawCheckDirStyle
	{
		public const int SecondSecond = 810;
	}

	public enum DimensionTypeEnum
	{
		ECrossLeader = 810
	}

	public enum TSteelRelPos
	{
		RIGHT_TOP_LEFT = 810
	}

	public static class SystemType
	{
		public enum GeneralSteelType
		{
			GST_SMARK = 810
		}
	}

	// Joined with | they give 810, the rebar number tag.
	public enum ViewHori
	{
		HoriBottom = 800
	}

	public enum ViewVert
	{
		VertOut = 10
	}

	public enum ECategory
	{
		COLUMNS = (int)BuiltInCategory.OST_StructuralColumns,
		BEAM = (int)BuiltInCategory.OST_StructuralFraming,
		STRUCT_FRAME_TAGS = (int)BuiltInCategory.OST_StructuralFramingTags,
		OST_STRUCTURAL_SECTIONS_TAG = (int)BuiltInCategory.OST_WallTags
	}

	// Revit parameters of the members read by the model import.
	public static class PrivoNiaColumn
	{
		public const BuiltInParameter MARK = BuiltInParameter.ALL_MODEL_MARK;
		public const BuiltInParameter BASE_LEVEL_PARAM = BuiltInParameter.FAMILY_BASE_LEVEL_PARAM;
		public const BuiltInParameter TOP_LEVEL_PARAM = BuiltInParameter.FAMILY_TOP_LEVEL_PARAM;
		public const BuiltInParameter BASE_OFFSET_PARAM = BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM;
		public const BuiltInParameter TOP_OFFSET_PARAM = BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM;
	}

	public static class PrivoNiaWall
	{
		public const BuiltInParameter DOOR_MARK = BuiltInParameter.ALL_MODEL_MARK;
		public const BuiltInParameter UNCONNECTED_HEIGHT_PARAM = BuiltInParameter.WALL_USER_HEIGHT_PARAM;
		public const BuiltInParameter TOP_CONSTRAINT_PARAM = BuiltInParameter.WALL_HEIGHT_TYPE;
		public const BuiltInParameter BASE_OFFSET_PARAM = BuiltInParameter.WALL_BASE_OFFSET;
		public const BuiltInParameter TOP_OFFSET_PARAM = BuiltInParameter.WALL_TOP_OFFSET;
	}

	public static class PrivoNiaSlab
	{
		public const BuiltInParameter FLOOR_PARAM_MARK = BuiltInParameter.ALL_MODEL_MARK;
		public const BuiltInParameter FLOORATTR_THICKNESS_PARAM = BuiltInParameter.FLOOR_ATTR_THICKNESS_PARAM;
	}
}
