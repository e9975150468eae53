using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrivoNia;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual), Journaling(JournalingMode.UsingCommandData)]
    public class TEleWebGLOut : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The export works on the global graph group and the document set here.
            TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);
            TGsGlobal.States.GraphGroup.WebGLOut();
            return Result.Succeeded;
        }
    }
}
