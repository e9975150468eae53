namespace GsNetObjects
{
	// Material kinds whose shared parameters are added: 1 steel, 2 brick (masonry), 3 concrete.
	public enum EMaterialType
	{
		Steel = 1,
		Brick = 2,
		Concrete = 3
	}

	// How the crossing list is cut down: 1 the left crossing only, 2 both sides.
	public enum EShrinkMode
	{
		BothSide = 2
	}

	// Use type of the wall size tags.
	public enum EWallStyle
	{
		GS_WallStyle_BreakWall_CastInSituWall = 42
	}

	// Cell type codes (TCell.ctype) of the rebar cells of the wall drawings.
	public static class TYPE
	{
		public const sbyte 暗柱金属加强筋 = 8;
		public const sbyte 大样钢筋 = 9;
	}
}
