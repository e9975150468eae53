/*
 * Revit external command with manual transaction and regeneration whose Execute reports success
 * without reading or changing the document.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace PrivoNia
{
    /// <summary>
    /// Revit提取DWG数据
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleFromDWG : Command_WriteToRevit
    {
        /// <summary>
        /// Declared with new rather than override, so a call made through a Command_WriteToRevit
        /// reference reaches the base member, not this one.
        /// </summary>
        public new Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Result.Succeeded;
        }
    }
}
