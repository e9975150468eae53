/*
 * Revit external command that does no work itself but asks Revit to run one of its built-in
 * postable commands.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using System.Windows.Forms;

namespace PrivoNia
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleInsertDWG : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The integer is cast to PostableCommand and resolved to a RevitCommandId; PostCommand
            // only queues it, and Revit runs it after Execute returns, so Succeeded does not mean
            // the posted command completed.
            commandData.Application.PostCommand(
                RevitCommandId.LookupPostableCommandId((PostableCommand)32959));
            return Result.Succeeded;
        }
    }
}
