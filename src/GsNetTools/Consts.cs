namespace GsNetTools
{
	public static class GsConst
	{
		public const float k_fPI = 3.14159265f;
		// Where a wall opening sits: 1 measured from the far end, 2 centred.
		public const sbyte k_chHolePos1 = 1;
		public const sbyte k_chHolePos2 = 2;
		// Wall moves (PS): 1 turn clockwise 90, 2 anticlockwise 90, 6 move the locating line half a thickness.
		public const sbyte k_chPS1 = 1;
		public const sbyte k_chPS2 = 2;
		public const sbyte k_chPS6 = 6;
	}

	// Use types stored on the tags: the last digit is the member (2 wall, 3 beam, 4 slab),
	// the first the kind (0 load, 2 property, 4 GS load/part, 5 height).
	public static class GS_INDEPENDENT_TAG_TYPE
	{
		public const int k_TagWallLoad = 2;
		public const int k_TagWallProperty = 22;
		public const int k_TagBeamLoadGS = 43;
		public const int k_TagWallHeigh = 52;
	}

	public enum ELevelStyle
	{
		GS_LevelStyle_StrucTrueLevel = 13,
		GS_LevelStyle_StrucVirtualLevel = 43,
		GS_LevelStyle_StrucFlatSideLevel = 53
	}

	public enum EGridStyle
	{
		GS_GridStyle_StrucTrueGrid = 12,
		GS_GridStyle_StrucVirtualGrid = 42,
		GS_GridStyle_StrucFlatSideGrid = 52
	}

	public enum EFloorStyle
	{
		GS_FloorStyle_BreakFloor_CastInSituFloor = 44
	}

	// Levels searched when slabs are closed from beams and walls; joined with |.
	public enum EClosedMode
	{
		Downlevel = 0,
		Uplevel = 1,
		Currlevel = 2
	}

	// Tag use type of rebar tags (family "GS-钢筋编号").
	public enum ECommHole
	{
		e_chLeft20Y = 810
	}

	// Indexes into TEleSteelWall.m_pAColDensitySteels and m_pPullSteels.
	public enum EAColSteelInf
	{
		e_acsLeftBottomD = 1,
		e_acsLinkD = 4,
		e_acsLeftTopD = 5
	}

	public enum EPullSteelInf
	{
		e_psOuterForZhu = 1
	}

	// Hook length in bar diameters (hook type "GS-135度10d").
	public enum BarType
	{
		StirrupLine = 10
	}

	// TGraph.m_chFlag of a column made by the program.
	public enum TileFlagValue
	{
		COLUMN = 10
	}

	// Follows CSetGJParam.EOutColumnAlignment: Center puts the edge column centre on the axis.
	public enum TCorridorType
	{
		EDGECENTERTOAXIS = 0
	}

	public static class CConstant
	{
		public const double MEMBER_LENGTH_INSIDE_ACCURATE = 0.001;
		// m_chMemberOnlyShow: 1 only shown, no member formed.
		public const sbyte FORM_NOT_FORM = 1;
		// m_chMemberType: 1 column, 2 beam, 3 vertical beam, 5 steel general model.
		public const sbyte FORM_STEEL_COLU = 1;
		public const sbyte FORM_STEEL_VERT_BEAM = 3;
	}

	public static class TWBeamStd
	{
		// TGBContBeam.m_chBeamType: 1 连梁, 2 框支梁, 3 托柱梁.
		public enum BeamType
		{
			XBL = 1,
			KZL = 2,
			TZL = 3
		}
	}

	public static class TGlobal
	{
		public const float m_fAppFuzz = 1.0e-6f;
		// Element id of the built-in "Lines" category (OST_Lines), the style of symbol lines.
		public const int ID_SYMBOL_LINE = -2000051;
	}

	// Steel grade code of a bar cell (TSteel.type).
	public struct SteelType
	{
		public sbyte m_chType;

		public static implicit operator SteelType(sbyte chType)
		{
			SteelType st;
			st.m_chType = chType;
			return st;
		}
	}
}
