/*
 * Defines a command that creates a TorneNoSapInf, calls ShowDialog on it and reports Succeeded
 * whatever that call returns. The constructor sets m_bAllWindow and clears every m_bRead* flag and
 * m_bNeedDefaultView in the base class.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Data.SQLite;
using System.Windows.Forms;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
    internal class TEleGenInform : TElement
    {
        public TEleGenInform()
        {
            base.m_sCommandName = "总体信息";
            base.m_bAllWindow = true;
            base.m_bReadAxis = false;
            base.m_bReadWall = false;
            base.m_bReadCol = false;
            base.m_bReadBeam = false;
            base.m_bReadSlab = false;
            base.m_bNeedDefaultView = false;
        }

        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            TorneNoSapInf TorneNoSapInf = new TorneNoSapInf();
            TorneNoSapInf.ShowDialog();
            return Result.Succeeded;
        }
    }
}
