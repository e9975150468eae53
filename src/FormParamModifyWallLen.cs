/*
 * Offers the pick mode row and a button that runs the current TEleBeamModWallLen command's job.
 * When another command is running, the button does nothing.
 */
namespace PrivoNia
{
    public class FormParamModifyWallLen : FormParamBase
    {
        public FormParamModifyWallLen(FormParamTable formParamTable)
            : base(formParamTable, "交叉梁修改墙长")
        {
            AddSelectMethod();
            AddJobButton<TEleBeamModWallLen>("修改所有交叉梁墙长", c => c.DoAJobInDlg());
        }
    }
}
