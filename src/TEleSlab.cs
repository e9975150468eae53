/*
 * Runs the 任意建板 command by handing control to Revit's built-in structural floor tool, so this
 * class reads and creates no elements itself.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using PrivoNia;
using GsNetTools;

// 任意建板
namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    internal class TEleSlab : TElement
    {
        #region 构造
        public TEleSlab() : base()
        {
            m_sCommandName = "任意建板";
            // All m_bRead* flags are false because the command needs no existing axes, walls,
            // columns, beams or slabs.
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
        }
        ~TEleSlab()
        {
        }
        #endregion

        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Result res = Result.Succeeded;
            // PostCommand only queues the Revit command, which starts after this one returns, so
            // Succeeded means the command was posted, not that a floor was drawn.
            commandData.Application.PostCommand(RevitCommandId.LookupPostableCommandId(PostableCommand.StructuralFloor));
            return res;
        }
    }
}
