/*
 * Revit external command that stores its command data in a shared global field, then opens the
 * PKPM reading form modally and reports success once the form closes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// Revit提取PKPM数据
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleFromPKPM : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Set before the form is created, so the shared field already holds this run's command
            // data while the form is open.
            TGsGlobal.States.GraphGroup.m_commandData = commandData;

            FormReadPKPM form1 = new FormReadPKPM();
            // ShowDialog blocks until the form closes; its dialog result is ignored, so Succeeded
            // is returned even if the user cancels.
            form1.ShowDialog();

            return Result.Succeeded;
        }
    }
}
