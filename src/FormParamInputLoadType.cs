/*
 * Chooses the slab load transfer way, stored as the chosen item's text on TEleInputLoadType.
 */
using C = PrivoNia.TEleInputLoadType;

namespace PrivoNia
{
    public class FormParamInputLoadType : FormParamBase
    {
        public FormParamInputLoadType(FormParamTable formParamTable)
            : base(formParamTable, "楼板导荷方式")
        {
            AddSelectMethod();
            string[] sTypes = { "双向导荷", "长边导荷", "短边导荷", "面积导荷", "周长导荷" };
            // A stored text that is not in the list shows the first item, but the stored text
            // stays unchanged until a choice is made.
            AddChoice("导荷方式", sTypes, System.Array.IndexOf(sTypes, C.m_cLoadTypeStr), n => C.m_cLoadTypeStr = sTypes[n]);
        }
    }
}
