/*
 * Revit command that works from the level of the active plan view. It maps that Level to the
 * program's floor record, finds the floor below and its Level, asks for confirmation, loads a tag
 * family symbol through GetTagFamilySymbol, and passes both levels to FormLayoutChart. Each
 * missing piece normally stops the command with a message; when m_bAllWindow is set, a missing
 * floor record or lower level is let through and null is passed on instead.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;


namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
   public class TEleLayoutChart : TElement
    {


        //--------------------------------------------------------------------------------------------------
        public TEleLayoutChart()
        {

            m_sCommandName = "生成布置图";
            m_sPrompts.Add("[按ESC键退出]");//0
        }
        //--------------------------------------------------------------------------------------------------
        public override Autodesk.Revit.UI.Result Do(ExternalCommandData commandData, 
                                                    ref string message,
                                                     ElementSet elements)
        {
            if (IsPlanView() == false)
            {
                // A view that is not a plan view ends the command quietly, with no message and
                // Succeeded rather than Cancelled.
                return Result.Succeeded;
            }

            // 当前楼层的定义。
            Level curLevel = null;
            Level downLevel = null;
            TLayerInform curLayer = null;
            TLayerInform downLayer = null;

            // GenLevel is null for views not tied to a level.
            curLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (curLevel == null)
            {
                System.Windows.Forms.MessageBox.Show("当前没有视图!");
                return Result.Succeeded;
            }

            curLayer = TGsGlobal.States.GetLayerInformForLevel(curLevel);
            if (curLayer == null && m_bAllWindow == false)
            {
                System.Windows.Forms.MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }

            if (curLayer != null)
            {
                downLayer = TGsGlobal.States.GetDownLayerInform(curLayer);
                if (downLayer == null && m_bAllWindow == false)
                {
                    System.Windows.Forms.MessageBox.Show("当前楼层没有找到下层楼层!");
                    return Result.Succeeded;
                }
                // The explicit cast throws if m_ele holds something other than a Level; a null
                // m_ele passes through as null and is caught by the check below.
                downLevel = downLayer != null ? (Level)downLayer.m_ele : null;
                if (downLevel == null && m_bAllWindow == false)
                {
                    System.Windows.Forms.MessageBox.Show("当前楼层没有找到下层楼层!");
                    return Result.Succeeded;
                }
            }

           
            
                // With m_bAllWindow set and no floor record, the prompt shows an empty floor name,
                // and curLevel is later passed on with a null downLevel.
                string szInformation = "在视图中生成:" + (curLayer != null ? curLayer.m_sJianName : "") + "-预制构件布置图？";
                if (MessageBox.Show(szInformation, "提示",
                        MessageBoxButtons.OKCancel) != DialogResult.OK)
                {
                    return Result.Cancelled;
                }

              
                TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_GenericModelTags,
                    "\\装配", "GS-预制构件编号", 0);
                
                TGsGlobal.States.GraphGroup.FormLayoutChart(curLevel, downLevel);
                
           
                return Result.Succeeded;
        }
    }
}
