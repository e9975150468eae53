using System.Collections.Generic;
using PrivoNia;

namespace GsNetControlLibrary
{
	/// <summary>
	/// Settings of the column drawing: the standard floors of the column steel table, whether
	/// the third (height) row shows, and the first number of the wall columns.
	/// </summary>
	public class CColGraphInfo
	{
		public class CColSteel
		{
			public List<short> geostdfloor = new List<short>();
		}

		public CColSteel ColSteel = new CColSteel();

		public bool m_bThird;

		public int m_iJZStartNumber = 1;

		public void SetJZStartNumber(TWStates wStates)
		{
			m_iJZStartNumber = wStates.FromNumber.column;
		}
	}
}
