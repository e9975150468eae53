/*
 * Pairs an integer iGJNo with a Revit Element reference, and that reference is shared between
 * copies of the struct.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public struct THoleParam
    {
        public int iGJNo;

        public Element pEle;
    }
}
