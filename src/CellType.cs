namespace PrivoNia
{
	// Type codes of the table cells (TCell.ctype), under the names the drawing code uses for them;
	// the same codes as GsNetTools.TCellTypes and Tstatype.
	public static class CellType
	{
		public const sbyte Integer = 1;
		public const sbyte UC_INTEGER = 1;
		public const sbyte cString = 2;
		public const sbyte STRING_CELL = 2;
		// A hidden branch number (TBranchNum), as the beam number cell.
		public const sbyte hide = 4;
		public const sbyte UC_BEAMNUM = 4;
		public const sbyte PlusSteel = 5;
		public const sbyte PLUSSTEEL = 5;
		public const sbyte PLUS_DOUBLE_STEEL_CELL = 5;
		// Section b x h (TWSect).
		public const sbyte CompString = 7;
		public const sbyte UC_BEAMBASE = 7;
		public const sbyte Steel = 8;
		public const sbyte STEEL = 8;
		public const sbyte SINGLE_STEEL_CELL = 8;
		public const sbyte Density = 9;
		public const sbyte CELL_FLOAT = 9;
		public const sbyte CT_IntegerOrReferenceOrList = 9;
		public const sbyte cdSteelBarDist = 9;
		public const sbyte EleHeigh = 15;
		public const sbyte TwoRowSteel = 16;
		public const sbyte TWOROW_STEEL = 16;
		public const sbyte DOUBLE_STEEL_CELL = 16;
		public const sbyte UP_DOWN_STEEL_CELL = 17;
		public const sbyte ROW_STEEL_CELL = 19;
		public const sbyte PlusTwoRow = 30;
		public const sbyte PLUSTWOROW = 30;
		public const sbyte PLUS_TWO_ROW_STEEL_CELL = 30;
		public const sbyte PlusThreeRow = 32;
		public const sbyte PLUSTHREEROW = 32;
		public const sbyte PLUS_THREE_ROW_STEEL_CELL = 32;
	}
}
