/*
 * Command that opens FormPlaneTrussInf modally and returns Succeeded when it closes. The
 * constructor sets it as an all-window command that reads none of the axis, wall, column, beam or
 * slab data and needs no default view, so all the work lives in the form.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// With manual transaction mode Revit wraps nothing around this command; any changes the form
    /// makes must manage their own transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TElePlaneTrussGenInfo : TElement
    {
        public TElePlaneTrussGenInfo()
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
            // ShowDialog blocks until the user closes the form; the dialog result is not checked,
            // so the command reports success either way.
            FormPlaneTrussInf cFormGJInf = new FormPlaneTrussInf();
            cFormGJInf.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
