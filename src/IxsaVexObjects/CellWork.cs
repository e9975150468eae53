namespace IxsaVexObjects
{
	// Cell type codes (TCell.ctype).
	public enum CellWork
	{
		CELL_STEEL = 8,
		CELL_DENSITY = 9
	}
}
