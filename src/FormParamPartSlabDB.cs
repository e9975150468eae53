/*
 * Sets the split direction, support width and precast slab gap on TElePartSlab. The button runs
 * the current TElePartSlab command's DoAJobInDlg without picking, and does nothing under any other
 * command.
 */
using C = PrivoNia.TElePartSlab;

namespace PrivoNia
{
    public class FormParamPartSlabDB : FormParamBase
    {
        public FormParamPartSlabDB(FormParamTable formParamTable)
            : base(formParamTable, "分拆板")
        {
            AddSelectMethod();
            AddCheck("沿另一方向拆分", C.m_bDirect, b => C.m_bDirect = b);
            AddFloat("支座搁置宽度(m)", C.m_fSupportWide, f => C.m_fSupportWide = f);
            AddFloat("预制板间距(m)", C.m_fPreDist, f => C.m_fPreDist = f);
            AddJobButton<TElePartSlab>("自动分拆所有板", c => c.DoAJobInDlg());
        }
    }
}
