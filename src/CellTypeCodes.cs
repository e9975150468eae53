namespace PrivoNia
{
	// Names of the table cell type codes (TCell.ctype) used by the drawing code:
	// 1 TInteger, 2 TMyString, 3 TMajorNum, 5 TPlusSteel, 7 TWSect, 8 TSteel, 9 TDensity,
	// 12 TLayers, 14 TSecondNum, 16 TTwoRowSteel, 19 TRowSteel, 20 TJKMajorNum, 21 TJKSecondNum,
	// 22 TWMajorNum, 23 TWSecondNum, 42 TPlusSteels.
	public static class TC
	{
		public const sbyte CELL_TYPE_MAJORNUM = 3;
		public const sbyte CELL_TYPE_SECONDNUM = 14;
		public const sbyte CELL_TYPE_JKMAJORNUM = 20;
		public const sbyte CELL_TYPE_JKSECONDNUM = 21;
		public const sbyte CELL_TYPE_WMAJORNUM = 22;
		public const sbyte CELL_TYPE_WSECONDNUM = 23;
	}

	public static class Tstatype
	{
		public const sbyte TCELLS_INTEGER = 1;
		public const sbyte TCELLS_STRING = 2;
		public const sbyte TCELLS_RECTANGLECOLUMN = 7;
		public const sbyte TCELLS_DENSITY = 9;
		public const sbyte TCELLS_PREPHEIGH = 12;
	}

	public static class TCellType
	{
		public const sbyte CELL_PLUS_STEEL = 5;
		public const sbyte CELL_COLUMN_STEEL = 8;
		public const sbyte TCellType_Density = 9;
		public const sbyte CELL_COLUMN_PLUS_STEEL = 42;
	}

	public static class CELL_TYPE
	{
		public const sbyte CELL_INTEGER = 1;
		public const sbyte CELL_ENUM = 2;
		public const sbyte CELL_SECTION = 7;
	}

	public static class ECellType
	{
		public const sbyte CELL_STRING = 2;
		public const sbyte e_ctSteel = 8;
		public const sbyte e_ctDensity = 9;
	}

	public static class CELLTYPE
	{
		public const sbyte CT_DENSITY = 9;
	}

	public static class TVarType
	{
		public const sbyte VAR_DPM_DENSITY = 9;
	}

	public enum CellNames
	{
		CELLTYPE_DEN = 9
	}

	public enum EleType
	{
		OColDensitySteel = 9
	}

	public enum ECellID
	{
		LineSteel = 8
	}

	public enum ECellModel
	{
		CRebarByNum = 8,
		CTensileStrength = 9
	}

	public static class TGsCmd
	{
		public enum ConstDefine
		{
			Steel = 8,
			Density = 9
		}
	}

	public static class TFactory
	{
		public enum PropEditType
		{
			emRect = 2,
			emPlusSteel = 5,
			emWColSect = 7,
			emWSteel = 8,
			emDensity = 9,
			emTwoRowSteel = 16,
			emRowSteel = 19
		}
	}

	// Graph types of walls and anchor columns, and cell type codes of their bars.
	public enum GraphType
	{
		w2DWALL = 1,
		wQACOL = 1,
		wPLUSSTEEL = 5,
		wSTEEL = 8,
		wGROUPSTEEL = 42
	}
}
