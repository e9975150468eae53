/*
 * Revit external command that publishes its command data through a global field and shows the YJK
 * reading form as a modal dialog, reporting success after it closes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Windows.Forms;

#pragma warning disable
namespace PrivoNia
{
    /// <summary>
    /// Revit提取YJK数据
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleFromYJK : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Replaces any value stored by an earlier command run, so the field holds this run's
            // data before the form appears.
            TGsGlobal.States.GraphGroup.m_commandData = commandData;

            FormReadYJK form1 = new FormReadYJK();

            // Execution waits here until the user closes the form; whatever dialog result it
            // returns is discarded.
            form1.ShowDialog();

            return Result.Succeeded;
        }
    }
}
