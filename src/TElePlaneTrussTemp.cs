/*
 * Command that opens FormPlaneTrussTemplate modally and returns Succeeded when the dialog closes.
 * Its constructor uses the same command name string as TEleGJTemplate and the same settings:
 * all-window, no axis, wall, column, beam or slab reading, and no default view.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Manual transaction mode leaves transaction handling to the code that edits the model, here
    /// anything inside the form.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TElePlaneTrussTemp : TElement
    {
        public TElePlaneTrussTemp()
        {
            m_sCommandName = "刚架模板";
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
            // The modal call blocks until the form closes; its result is ignored and Succeeded is
            // returned regardless.
            FormPlaneTrussTemplate cFormGJTemplate = new FormPlaneTrussTemplate();
            cFormGJTemplate.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
