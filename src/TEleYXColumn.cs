/*
 * Declares an empty command class on TElement with manual transaction mode; its constructor and
 * finalizer do nothing, so all its behaviour comes from TElement.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using System.Windows.Forms;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class TEleYXColumn : TElement
    {
        public TEleYXColumn()
        {

        }
        ~TEleYXColumn()
        {
        }
    }
}
