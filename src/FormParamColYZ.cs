/*
 * Holds the precast column number, and the trimmed text is stored in TEleModColYZ on every
 * keystroke.
 */
using C = PrivoNia.TEleModColYZ;

namespace PrivoNia
{
    public class FormParamColYZ : FormParamBase
    {
        public FormParamColYZ(FormParamTable formParamTable)
            : base(formParamTable, "预制柱的编号")
        {
            AddSelectMethod();
            AddText("预制柱编号", C.m_sPrecastColNo, s => C.m_sPrecastColNo = s);
        }
    }
}
