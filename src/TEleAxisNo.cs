/*
 * Hands single-grid drawing over to Revit's built-in Grid tool. The constructor sets the command
 * name and adds a warning text, and Do only queues that tool before returning.
 */
using System.Linq;                  // You need to add a reference to System.Core.dll for this using statement
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;

namespace PrivoNia
{
    /////平面图中绘制单根轴线命令的具体实现 
    [Transaction(TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    /*自定义轴网生成*/
    class TEleAxisNo : TElement
    {
        public TEleAxisNo() : base()
        {
            //命令参数初始化
            m_sCommandName = "单根轴线";
            // Added to the inherited warning list, in the same way as the other axis commands.
            m_sDelWarnings.Add("稍微偏离了轴");
        }
        ~TEleAxisNo()
        {

        }
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Result r = Result.Succeeded;
            
            // PostCommand only queues the Grid tool, which runs after Do returns, so Succeeded
            // here does not mean that a grid was drawn.
            commandData.Application.PostCommand(RevitCommandId.LookupPostableCommandId(PostableCommand.Grid));
            return r;
        }
    }
}
