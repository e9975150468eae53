/*
 * Shows only the pick mode row for the load commands, placed below the size table.
 */
namespace PrivoNia
{
    public class FormParamLoad : FormParamBase
    {
        public FormParamLoad(FormParamTable formParamTable)
            : base(formParamTable, "荷载参数")
        {
            AddSelectMethod();
        }
    }
}
