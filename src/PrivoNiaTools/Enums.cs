using Autodesk.Revit.DB;

namespace PrivoNiaTools
{
	// Categories of the GS tag and local-coordinate families, as Revit categories.
	public enum TGBuiltInCategory
	{
		OST_GScColTag = (int)BuiltInCategory.OST_StructuralColumnTags,
		OST_GScWallTag = (int)BuiltInCategory.OST_WallTags,
		OST_GScBeamTag = (int)BuiltInCategory.OST_StructuralFramingTags,
		OST_GScSlabTag = (int)BuiltInCategory.OST_FloorTags,
		OST_GScCol = (int)BuiltInCategory.OST_StructuralColumnTags,
		OST_GScWall = (int)BuiltInCategory.OST_WallTags,
		OST_GScBeam = (int)BuiltInCategory.OST_StructuralFramingTags,
		OST_GScSlab = (int)BuiltInCategory.OST_FloorTags
	}

	public static class EConst
	{
		public const sbyte CFALSE = 0;
		public const sbyte CTRUE = 1;
	}

	// Table cell type codes (TCell.ctype): GKn is code n.
	public enum GraphCellType
	{
		GK2 = 2,
		GK5 = 5,
		GK6 = 6,
		GK8 = 8,
		GK9 = 9,
		GK12 = 12,
		GK16 = 16,
		GK17 = 17,
		GK19 = 19,
		GK30 = 30,
		GK32 = 32,
		GK42 = 42
	}

	public enum CellKind
	{
		EKindDiameterAndInterval = 9
	}

	public static class TDensityCell
	{
		public enum CellType
		{
			CellT_Density_Interval = 9
		}
	}

	public enum TEnumRexBarType
	{
		eRexBarsNum = 9
	}

	// Steel grade codes: 1 HPB300, 2 HRB335, 3 HRB400, 4 HRB500.
	public static class TEnumSteelLevel
	{
		public const sbyte CSLI = 1;
	}

	// Which ends of a grid line are extended.
	public enum EAxisFlag
	{
		eLeftEdge = 1,
		eRightEdge = 2,
		eDoubleEdge = 3
	}

	// TWGraph.graphtype of a column graph.
	public enum MyColWallGraphType
	{
		TColGraph = 2
	}

	// Use types of the size tags that the section-size commands delete.
	public static class TParamCol
	{
		public const int m_Type = 41;
	}

	public static class TParamWall
	{
		public const int m_Type = 42;
	}

	public static class TParamSlab
	{
		public const int m_Type = 44;
	}

	// Section type codes of GsSectData.chSectType.
	public static class GsSectionType
	{
		public const byte other = (byte)PrivoNia.ESectionType._CUSTOM;
	}

	// Strength of a steel grade, as GetFy gives it.
	public struct GBMU
	{
		public float m_fFy;

		public static implicit operator GBMU(float fFy)
		{
			GBMU bmu;
			bmu.m_fFy = fFy;
			return bmu;
		}
	}
}
