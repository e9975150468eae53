/*
 * Sets the precast part's distance from the beam end and which end it is measured from, stored on
 * TElePartBeam.
 */
using C = PrivoNia.TElePartBeam;

namespace PrivoNia
{
    public class FormParamPartPrecastBeam : FormParamBase
    {
        public FormParamPartPrecastBeam(FormParamTable formParamTable)
            : base(formParamTable, "分拆梁")
        {
            AddSelectMethod();
            AddFloat("预制构件距梁端距离(m)", C.m_distToBeamEnd, f => C.m_distToBeamEnd = f);
            AddCheck("从右(上)端量取", C.m_bEndOnRight, b => C.m_bEndOnRight = b);
        }
    }
}
