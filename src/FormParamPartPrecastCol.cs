/*
 * Holds the top elevation in metres of the precast part split from a column, stored on
 * TElePartCol.
 */
using C = PrivoNia.TElePartCol;

namespace PrivoNia
{
    public class FormParamPartPrecastCol : FormParamBase
    {
        public FormParamPartPrecastCol(FormParamTable formParamTable)
            : base(formParamTable, "分拆柱")
        {
            AddSelectMethod();
            AddFloat("预制构件顶标高(m)", C.m_fTopHeigh, f => C.m_fTopHeigh = f);
        }
    }
}
