/*
 * Starts Revit's built-in Model Line tool for drawing placement lines. Do draws nothing itself; it
 * queues that tool and returns, after the same name-and-warning setup as the other axis commands.
 */
using System.Linq;                  // You need to add a reference to System.Core.dll for this using statement
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    /*自定义轴网生成*/
    [Transaction(TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    /*
     *平面图中绘制定位线命令的具体实现 
     */
    class TEleLine : TElement
    {
        public TEleLine() : base()
        {
            //命令参数初始化
            m_sCommandName = "画定位线";
            m_sDelWarnings.Add("稍微偏离了轴");
        }
        ~TEleLine()
        {

        }
        //对于无交互条件下的图形，只有点一次鼠标一次性完成
        public override Result Do(ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            Result r = Result.Succeeded;
            
            // The queued Model Line tool runs only after Do returns, so the user draws inside
            // Revit's own tool and this method never sees what was drawn.
            commandData.Application.PostCommand(RevitCommandId.LookupPostableCommandId(PostableCommand.ModelLine));
            return r;
        }
    }
}
