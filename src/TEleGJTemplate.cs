/*
 * Command that opens FormGJTemplate modally and reports success once it closes. The constructor
 * marks it as an all-window command that reads no axes, walls, columns, beams or slabs and needs
 * no default view, so Do only has to run the form.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Manual transaction mode means Revit opens no transaction around the command; any model
    /// change made from the form has to start its own.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleGJTemplate : TElement
    {
        public TEleGJTemplate()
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
            // ShowDialog blocks until the form closes and its DialogResult is not read, so
            // Succeeded is returned whether the user confirms or cancels.
            FormGJTemplate cFormGJTemplate = new FormGJTemplate();
            cFormGJTemplate.ShowDialog();
            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
