/*
 * Holds the beam hole settings on TEleLBeam. The stored position type selects the list item, and a
 * value outside 0 to 2 shows the first item.
 */
using C = PrivoNia.TEleLBeam;

namespace PrivoNia
{
    public class FormParamBeamHole : FormParamBase
    {
        public FormParamBeamHole(FormParamTable formParamTable)
            : base(formParamTable, "连梁开洞")
        {
            AddSelectMethod();
            AddHolePosition(C.m_chHolePosType, n => C.m_chHolePosType = n);
            AddFloat("洞口距端部距离(m)", C.m_fDistToEnd, f => C.m_fDistToEnd = f);
            AddFloat("洞口宽(m)", C.m_fL, f => C.m_fL = f);
            AddFloat("洞口高(m)", C.m_fH, f => C.m_fH = f);
        }
    }
}
