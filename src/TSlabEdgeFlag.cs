/*
 * Holds a slab edge's flag byte, plus the center and radius that arc edges need.
 */
using System.Windows.Forms;

namespace PrivoNia
{
	public struct TSlabEdgeFlag
	{
		public sbyte chFlag;
		
		//弧线需要额外几个参数才能确定
		public float fCenterX;
		public float fCenterY;
		public float fCenterZ;
		public float fRadius;
		
		public void SetFlag(sbyte chTempFlag)
		{
			this.chFlag = chTempFlag;
		}
	}
}
