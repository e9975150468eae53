namespace PrivoNia
{
    public class FormParamModifyWallLen : FormParamBase
    {
        public FormParamModifyWallLen(FormParamTable formParamTable)
            : base(formParamTable, "交叉梁修改墙长")
        {
            AddSelectMethod();
        }
    }
}
