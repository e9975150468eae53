/*
 * A secondary beam defaults to beam table type 4. SetGBBeamForOrder resolves GBBeam through the
 * second-beam lookup for type 4 and the major lookup for type 3. It clears GBBeam when benum or
 * brnum is zero or the type is anything else.
 */
namespace PrivoNia
{
    /// <summary>
    /// 次梁绘图类
    /// </summary>
	public class TSecondBeam : TWBeam
	{
        public TSecondBeam()
		{
            m_chBeamTableType = 4;
            graphtype = 4;
        }
        ~TSecondBeam() 
        {
        }
        /// <summary>
        /// 获得构件属性表中顺序对应的属性
        /// </summary>
        public override void SetGBBeamForOrder()
        {
            if (benum == 0 || brnum == 0)
            {
                GBBeam = null;
                return;
            }
            if (m_chBeamTableType == 4)
            {
                GBBeam = TGsGlobal.WStates.GraphGroup.GetGBSecondForOrder(benum, brnum);
                return;
            }
            if (m_chBeamTableType == 3)
            {
                GBBeam = TGsGlobal.WStates.GraphGroup.GetGBMajorForOrder(benum, brnum);
                return;
            }
            GBBeam = null;
        }
	}
}
