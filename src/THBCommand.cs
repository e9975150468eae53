/*
 * Revit external command that opens a modal form built from the command data and returns success
 * after the form closes.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// With manual transaction mode, Revit opens no transaction, so any model edits the form makes
    /// must open their own.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class THBCommand : IExternalCommand
    {
        public THBCommand()
        {
        }

        ~THBCommand()
        {
        }

        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            FormThbCommand form = new FormThbCommand(commandData);
            form.ShowDialog();
            // Succeeded is returned whatever the user did in the form.
            return Autodesk.Revit.UI.Result.Succeeded;

        }
    }
}
