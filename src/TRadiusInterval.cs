/*
 * Stores a radius dimension (centre, radius, angle, text and text position) and writes it to, or
 * reads it from, a fixed binary layout. Write puts graphtype first, but Read starts at number, so
 * the stream must already be past that value when Read is called.
 */
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 施工图圆梁定位(半径标注): 圆心(x_center,y_center), 半径radius, 标注线方向angle(度), 文字interval及其位置charpos
    /// </summary>
    public class TRadiusInterval : TWGraph
    {
        public float x_center, y_center;
        public float radius;
        public float angle;
        public TStrPos charpos = new TStrPos();
        public string interval = "";

        public TRadiusInterval()
        {
            // The constructor sets the type code that Write emits first.
            graphtype = (sbyte)EGraphType.gt_CirInterval;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            // Strings are written as fixed-width fields of 64 and 32 through CyriLin. Read must
            // use the same widths and the same order, or every later value shifts.
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(x_center); stream.Write(y_center); stream.Write(radius); stream.Write(angle);
            CyriLin.WriteString(stream, interval, 32, null);
            stream.Write(charpos.x); stream.Write(charpos.y);
        }

        public override bool Read(BinaryReader stream)
        {
            // graphtype is not read here; the stream is expected to sit just after it.
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            x_center = stream.ReadSingle(); y_center = stream.ReadSingle(); radius = stream.ReadSingle(); angle = stream.ReadSingle();
            interval = CyriLin.ReadString(stream, 32, null);
            charpos.x = stream.ReadSingle(); charpos.y = stream.ReadSingle();
            return true;
        }
    }
}
