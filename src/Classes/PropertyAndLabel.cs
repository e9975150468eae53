namespace PrivoNia.Classes
{
	// Use types of the design property tags.
	public static class PropertyAndLabel
	{
		public const int TAG_STRUCT_COLUMN_TITLE = 21;
		public const int TAG_STRUCT_WALL_TITLE = 22;
		public const int TAG_STRUCT_BEAM_TITLE = 23;
		public const int TAG_SLAB_TITLE = 24;
	}
}
