/*
 * Sets TEleAutoSlab's slab top elevation options. The button runs the current TEleAutoSlab
 * command's DoAJobInDlg without picking, and does nothing under any other command.
 */
namespace PrivoNia
{
    public class FormParamSlab : FormParamBase
    {
        public FormParamSlab(FormParamTable formParamTable)
            : base(formParamTable, "板参数")
        {
            AddSelectMethod();
            AddCheck("自动以梁、墙最高面为板顶标高", TEleAutoSlab.m_bAutoHeighAsBeamWall, b => TEleAutoSlab.m_bAutoHeighAsBeamWall = b);
            AddFloat("板顶标高差(mm)", TEleAutoSlab.m_fHeigh, f => TEleAutoSlab.m_fHeigh = f);
            AddJobButton<TEleAutoSlab>("所有开间自动布现浇板", c => c.DoAJobInDlg());
        }
    }
}
