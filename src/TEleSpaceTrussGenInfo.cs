/*
 * Command that opens FormSpaceTrussInf modally and returns Succeeded once it closes. The
 * constructor marks it as all-window, reading no axis, wall, column, beam or slab data and needing
 * no default view, so the command does nothing beyond running the form.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// Manual transaction mode means Revit starts no transaction for the command; any model change
    /// from the form must open its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleSpaceTrussGenInfo : TElement
    {
        public TEleSpaceTrussGenInfo()
        {
            m_sCommandName = "总体信息";
            m_bAllWindow = true;

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;

            m_bNeedDefaultView = false;
        }

        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The dialog's result is not inspected; the command reports success whether the user
            // confirms or cancels.
            FormSpaceTrussInf cFormGJInf = new FormSpaceTrussInf();
            cFormGJInf.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
