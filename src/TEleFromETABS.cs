/*
 * Revit external command with manual transaction and regeneration; Execute does no work and hands
 * Succeeded straight back to Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace PrivoNia
{
    /// <summary>
    /// Revit提取ETABS数据
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleFromETABS : Command_WriteToRevit
    {
        /// <summary>
        /// The new modifier hides the inherited Execute, so code holding a Command_WriteToRevit
        /// reference runs the base version instead.
        /// </summary>
        public new Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Result.Succeeded;
        }

    }
}
