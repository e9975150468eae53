/*
 * Holds the bottom slab number, stored trimmed on every keystroke, and the horizontal arrangement
 * flag, both on TEleModSlabDB.
 */
using C = PrivoNia.TEleModSlabDB;

namespace PrivoNia
{
    public class FormParamSlabDB : FormParamBase
    {
        public FormParamSlabDB(FormParamTable formParamTable)
            : base(formParamTable, "叠合板底板的编号")
        {
            AddSelectMethod();
            AddText("底板编号", C.m_sSlabDBNo, s => C.m_sSlabDBNo = s);
            AddCheck("水平方向排列", C.m_bHorizontal, b => C.m_bHorizontal = b);
        }
    }
}
