namespace PrivoNia.Data.GsGlobal
{
	// Cell type codes (TCell.ctype) of the cells of TGsXCell.cs, as the model file stores them.
	public enum TCELL_TYPE
	{
		GANG_GUI = 19,
		JIA_PAI2 = 30,
		JIA_PAI4 = 32,
		NAT_NUM = 40,
		DCOL_ASECTTAB = 41
	}
}
