/*
 * Selection filter that lets only elements whose runtime type is exactly Wall be picked.
 */
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;


namespace PrivoNia
{
    public class TWallAndBrickSelectionFilter :ISelectionFilter
    {
        public bool AllowElement(Element ele)
        {
            if (ele.GetType() == typeof(Wall))
            {
                return true;

            }
            
            return false;
        }
        public bool AllowReference(Reference refer, XYZ point)
        {
            // Rejecting every reference allows only whole elements, never faces or edges.
            return false;
        }
    }
}
