namespace GsNetTools
{
	// Type codes of the table cells (TCell.ctype), as written in the model file:
	// 1 TInteger, 2 TMyString, 3 TMajorNum, 4 TBranchNum, 5 TPlusSteel, 7 TWSect, 8 TSteel,
	// 9 TDensity, 14 TSecondNum, 15 THeigh, 16 TTwoRowSteel, 19 TRowSteel, 20 TJKMajorNum,
	// 21 TJKSecondNum, 22 TWMajorNum, 23 TWSecondNum, 30 TPlusTwoRow, 32 TPlusThreeRow, 42 TPlusSteels.
	public static class TCellTypes
	{
		public const sbyte ect_TInteger = 1;
		public const sbyte ect_TMyString = 2;
		public const sbyte ect_TKLNumber = 3;
		public const sbyte ect_TBranchNum = 4;
		public const sbyte ect_TPMsteel = 5;
		public const sbyte ect_TWSect = 7;
		public const sbyte ect_TMsteel9 = 8;
		public const sbyte ect_TWSect2 = 9;
		public const sbyte ect_TLNumber = 14;
		public const sbyte ect_THeigh = 15;
		public const sbyte ect_TTMsteel = 16;
		public const sbyte ect_TGLNumber = 20;
		public const sbyte ect_TKLNumber2 = 21;
		public const sbyte ect_TGJLNumber = 22;
		public const sbyte ect_TLNumber2 = 23;
		public const sbyte ect_TPTwoRow = 30;
		public const sbyte ect_TPThreeRow = 32;
	}

	public static class STATUS_TABLE_TYPE
	{
		public const sbyte STEEL_ONE_ROW = 8;
		public const sbyte STEEL_13_ROW_TWO = 9;
		public const sbyte STEEL_TWO_ROW = 16;
		public const sbyte STEEL_3_2_ROW = 30;
		public const sbyte STEEL_3_3_ROW = 32;
	}

	public enum CcType
	{
		CELL_TYPE_TITLE = 2,
		CELL_TYPE_EDIT_FLOAT = 7,
		CELL_TYPE_STEEL = 8,
		CELL_TYPE_DENSITY = 9,
		CELL_TYPE_TWOROWSTEEL = 16,
		CELL_TYPE_SIDESTEELNUMBER = 19
	}

	public static class TCellKind
	{
		public const sbyte TCKPS = 5;
		public const sbyte TCKST = 8;
		public const sbyte TCKDENSITY = 9;
		public const sbyte TCKPSS = 42;
	}

	public static class TCellsMark
	{
		public static class TableCellKind
		{
			public const sbyte ckDrawing = 9;
		}
	}

	// Indexes of the span table cells of a beam (TGBBeam.Cell).
	public enum ECellName
	{
		ZENG = 0,
		SECT = 3,
		// The section cell also serves for the neighbour's section width and height.
		DIHAO = 3,
		GJJ = 4,
		LEFTSUP = 24,
		RIGHTSUP = 27
	}
}
