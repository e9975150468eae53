namespace GsNet
{
	// Cell type code (TCell.ctype) of a bar cell of the bay window.
	public enum E_WindowObjectType
	{
		STEEL_REBAR = 8
	}
}
