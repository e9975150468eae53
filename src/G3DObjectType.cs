namespace PrivoNia
{
	// TWGraph.graphtype of the drawing objects: 1 wall, 2 column; 3 and 4 are the major and
	// second beams, 5 a demarcating beam.
	public static class G3DObjectType
	{
		public const sbyte OT_ABUTMENTWALL = 1;
		public const sbyte OT_COLUMN = 2;
		public const sbyte OT_BEAMDEMARCATING = 5;
	}

	// Cell type code (TCell.ctype) of a column number.
	public static class GeStatesObject
	{
		public const sbyte ST_COLUMNNUM = 11;
	}
}
