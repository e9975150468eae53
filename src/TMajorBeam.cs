/*
 * A main beam defaults to beam table type 3. SetGBBeamForOrder looks up GBBeam in the global graph
 * group by benum and brnum, using the major lookup for type 3 and the second-beam lookup for type
 * 4. A zero index or any other type clears GBBeam.
 */
namespace PrivoNia
{
/// <summary>
/// 主梁绘图类
/// </summary>
	public class TMajorBeam : TWBeam
	{
        public TMajorBeam()
        {
            m_chBeamTableType = 3;
            graphtype = 3;
        }
        ~TMajorBeam() 
        {
        }      
        public override void SetGBBeamForOrder()
        {
            if (benum == 0 || brnum == 0)
            {
                GBBeam = null;
                return;
            }
            if (m_chBeamTableType == 3)
            {
                GBBeam = TGsGlobal.WStates.GraphGroup.GetGBMajorForOrder(benum, brnum);
                return;
            }
            if (m_chBeamTableType == 4)
            {
                GBBeam = TGsGlobal.WStates.GraphGroup.GetGBSecondForOrder(benum, brnum);
                return;
            }
            GBBeam = null;
        }
	}
}
