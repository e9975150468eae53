/*
 * Base class whose virtual Write and Read do nothing with the binary stream, so derived classes
 * can override them.
 */
using GsNetTools;
using System.Windows.Forms;
using GsNetObjects;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;

namespace PrivoNia
{
    public class TGBFound
    {
        public TGBFound()
        {

        }
        ~TGBFound()
        {
        }
        public virtual void Write(System.IO.BinaryWriter stream)
        {
        }
        public virtual bool Read(System.IO.BinaryReader stream)
        {
            // Reports success without reading any bytes, so the stream position is left unchanged.
            return true;
        }
    }
}
