namespace PrivoNia
{
    /// <summary>
    /// Parameter window of the change-section commands; the section comes from the size table.
    /// </summary>
    public class FormParamModify : FormParamBase
    {
        public enum TParamModifyType
        {
            eColumn,
            eBeam,
            eWall,
            eSlab
        }

        public FormParamModify(FormParamTable formParamTable, TParamModifyType eType)
            : base(formParamTable, new string[] { "改柱截面", "改梁截面", "改墙截面", "改板截面" }[(int)eType])
        {
            AddSelectMethod();
        }
    }
}
