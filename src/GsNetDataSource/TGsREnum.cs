namespace GsNetDataSource
{
	public static class TGsREnum
	{
		// Tag use types of rebar tags; 810 is the rebar number tag (family "GS-钢筋编号").
		public static class TGsSteelTagPosNorEnum
		{
			public const int PosRightTop = 810;
		}
	}
}
