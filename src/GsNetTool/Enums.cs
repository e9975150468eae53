namespace GsNetTool
{
	// Cell type codes (TCell.ctype) of the column table: 2 text, 5 plus steel, 8 bars,
	// 9 stirrups, 16 two-row bars, 42 multi-group bars; -1 no cell.
	public enum XDrawCell : sbyte
	{
		xEmptyCell = -1,
		xOtherCell = 1,
		xDrawCell = 2,
		xPlusSteel = 5,
		xDist = 6,
		xDesignedCell = 7,
		xRein = 8,
		xStirrup = 9,
		xEmbededParts = 10,
		x11G101CDX = 11,
		x11G101CDY = 12,
		xStirruped = 13,
		xTwoRowRein = 16,
		xPlusSteels = 42
	}

	// ShowParameter.chColTable: 0 no column table.
	public enum TColTablePos : byte
	{
		cNoTable = 0
	}
}
