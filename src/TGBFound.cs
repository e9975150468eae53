using GsNetTools;
using System.Windows.Forms;
using GsNetObjects;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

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
        /// <summary>
        /// Writes nothing; overrides must pair Write and Read byte for byte.
        /// </summary>
        public virtual void Write(System.IO.BinaryWriter stream)
        {
        }
        public virtual bool Read(System.IO.BinaryReader stream)
        {
            // Consumes no bytes and always reports success.
            return true;
        }
    }
}
