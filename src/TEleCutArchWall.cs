/*
 * Revit command that, after the user confirms a dialog, collects the Wall elements of the document
 * held in shared state and passes them to CutArchWallForLinkStructure, calling DelCutHole on the
 * same GraphGroup first. With TransactionMode.Manual, Revit opens no transaction for the command,
 * so any model change has to happen in transactions started by those calls.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class TEleCutArchWall : TElement
    {

        //--------------------------------------------------------------------------------------------------
        public TEleCutArchWall()
        {
            m_sCommandName = "裁剪建筑墙";
            m_sPrompts.Add("[按ESC键退出]");//0
        }
        //--------------------------------------------------------------------------------------------------
        public override Autodesk.Revit.UI.Result Do(ExternalCommandData commandData,
                                                    ref string message,
                                                     ElementSet elements)

        {
            string szInformation = "结构墙柱梁裁剪建筑墙？";
            if (MessageBox.Show(szInformation, "提示",
                    MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return Result.Cancelled;
            }


            FilteredElementCollector wallCollector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

            // OfClass narrows this collector in place, so even though its return value is unused,
            // wallCollector is still filtered to Wall instances.
            wallCollector.OfClass(typeof(Wall));


            TGsGlobal.States.GraphGroup.DelCutHole();

            TGsGlobal.States.GraphGroup.CutArchWallForLinkStructure(wallCollector);
            
            return Result.Succeeded;
        }
    }

}
