using System.IO;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Title block of the drawing
    /// </summary>
    public class TDrawTitle
    {
        /***************************************************************************/
        // Fields
        /// <summary>
        /// Designer entity
        /// </summary>
        public string company;
        /// <summary>
        /// Number of the designer
        /// </summary>
        public string number;
        /// <summary>
        /// Chief
        /// </summary>
        public string approve;
        /// <summary>
        /// Boss
        /// </summary>
        public string verify;
        /// <summary>
        /// Professional assessor
        /// </summary>
        public string proof;
        /// <summary>
        /// Construction [general] specializer
        /// </summary>
        public string genincharge;
        /// <summary>
        /// Specialist of the given department
        /// </summary>
        public string workincharge;
        /// <summary>
        /// Designer
        /// </summary>
        public string designer;
        /// <summary>
        /// Calculation specialist
        /// </summary>
        public string compute;
        /// <summary>
        /// Author
        /// </summary>
        public string draw;
        /// <summary>
        /// Project (object)
        /// </summary>
        public string project;
        /// <summary>
        /// Investor
        /// </summary>
        public string builder;
        /// <summary>
        /// Content of the drawing
        /// </summary>
        public string content;
        /// <summary>
        /// Stage
        /// </summary>
        public string worknum;
        /// <summary>
        /// Kept as text, in the same 30-length slot as the other fields.
        /// </summary>
        public string date;
        /// <summary>
        /// Album number or folder name
        /// </summary>
        public string drawtype;
        /// <summary>
        /// Total number of sheets in the album
        /// </summary>
        public string drawnum;
        /// <summary>
        /// Corner coordinates. Write and Read do not include them, so they are not kept across a
        /// save and reload.
        /// </summary>
        public float x1;
        public float y1;
        public float x2;
        public float y2;

        /***************************************************************************/
        public TDrawTitle()
        {
        }
        ~TDrawTitle()
        {
        }
        /***************************************************************************/
        // Methods
        /// <summary>
        /// Save to Stream
        /// </summary>
        /// <param name="stream">Opened stream</param>
        public void Write(BinaryWriter stream)
        {
            // This order is the record layout. Read must take the same 17 fields in the same order
            // with the same length of 30, or every later field lands in the wrong slot. Seventeen
            // slots of 30 give 510 per record.
            CyriLin.WriteString(stream, this.company, 30);
            CyriLin.WriteString(stream, this.number, 30);
            CyriLin.WriteString(stream, this.approve, 30);
            CyriLin.WriteString(stream, this.verify, 30);
            CyriLin.WriteString(stream, this.proof, 30);
            CyriLin.WriteString(stream, this.genincharge, 30);
            CyriLin.WriteString(stream, this.workincharge, 30);
            CyriLin.WriteString(stream, this.designer, 30);
            CyriLin.WriteString(stream, this.compute, 30);
            CyriLin.WriteString(stream, this.draw, 30);
            CyriLin.WriteString(stream, this.project, 30);
            CyriLin.WriteString(stream, this.builder, 30);
            CyriLin.WriteString(stream, this.content, 30);
            CyriLin.WriteString(stream, this.worknum, 30);
            CyriLin.WriteString(stream, this.date, 30);
            CyriLin.WriteString(stream, this.drawtype, 30);
            CyriLin.WriteString(stream, this.drawnum, 30);
        }

        /// <summary>
        /// Read from Stream
        /// </summary>
        /// <param name="stream">Opened stream</param>
        public bool Read(BinaryReader stream)
        {
            // Mirrors Write field for field. Adding, removing or reordering a field needs the same
            // change in both methods.
            this.company = CyriLin.ReadString(stream, 30);
            this.number = CyriLin.ReadString(stream, 30);
            this.approve = CyriLin.ReadString(stream, 30);
            this.verify = CyriLin.ReadString(stream, 30);
            this.proof = CyriLin.ReadString(stream, 30);
            this.genincharge = CyriLin.ReadString(stream, 30);
            this.workincharge = CyriLin.ReadString(stream, 30);
            this.designer = CyriLin.ReadString(stream, 30);
            this.compute = CyriLin.ReadString(stream, 30);
            this.draw = CyriLin.ReadString(stream, 30);
            this.project = CyriLin.ReadString(stream, 30);
            this.builder = CyriLin.ReadString(stream, 30);
            this.content = CyriLin.ReadString(stream, 30);
            this.worknum = CyriLin.ReadString(stream, 30);
            this.date = CyriLin.ReadString(stream, 30);
            this.drawtype = CyriLin.ReadString(stream, 30);
            this.drawnum = CyriLin.ReadString(stream, 30);
            // Always returns true, so a short or damaged stream is never reported through this
            // value.
            return true;
        }
    }
}
