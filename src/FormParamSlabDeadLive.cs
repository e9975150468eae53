/*
 * A slab load form: a pick method, two float rows bound to TEleSlabDeadLive's static dead and live
 * loads, and a button that runs its dialog job.
 */
using C = PrivoNia.TEleSlabDeadLive;

namespace PrivoNia
{
    public class FormParamSlabDeadLive : FormParamBase
    {
        public FormParamSlabDeadLive(FormParamTable formParamTable)
            : base(formParamTable, "楼板恒活")
        {
            AddSelectMethod();
            AddFloat("恒载(kN/m2)", C.m_fDead, f => C.m_fDead = f);
            AddFloat("活载(kN/m2)", C.m_fLive, f => C.m_fLive = f);
            AddJobButton<TEleSlabDeadLive>("修改所有楼板恒活", c => c.DoAJobInDlg());
        }
    }
}
