/*
 * Sets the alignment way and distance on TElePS. The stored type, 1 to 6, is shown as item index
 * type - 1, so type 4 shows the fourth item.
 */
using C = PrivoNia.TElePS;

namespace PrivoNia
{
    public class FormParamPS : FormParamBase
    {
        public FormParamPS(FormParamTable formParamTable)
            : base(formParamTable, "墙柱平收")
        {
            AddSelectMethod();
            AddChoice("平收方式", new string[] { "左边平收", "左右中线对齐", "右边平收", "上边平收", "上下中线对齐", "下边平收" }, C.m_chPSType - 1, n => C.m_chPSType = (sbyte)(n + 1));
            AddFloat("平收距离(m)", C.m_fDist, f => C.m_fDist = f);
        }
    }
}
