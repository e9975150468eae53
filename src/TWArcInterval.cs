/*
 * Serializes one arc dimension of a drawing, writing the type tag, number, layer name, axis flag,
 * arc centre, radius, angles, point radii, label and label position in one fixed order, which Read
 * must follow field for field after the caller has already taken the type tag off the stream.
 */
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 施工图弧线尺寸标注: 圆心(x_center,y_center), 尺寸弧半径radius, 起止角angle1、angle2(度), 两测点半径m_fLineRadius1、m_fLineRadius2。
    /// </summary>
    public class TWArcInterval : TWGraph
    {
        public float x_center, y_center;
        public float radius;
        public float angle1, angle2;
        public float m_fLineRadius1, m_fLineRadius2;
        public TStrPos charpos = new TStrPos();  //文字位置
        public sbyte edgeaxis;                   //轴线延伸标志
        public string interval = "";             //标注文字

        public TWArcInterval()
        {
            // The type tag is set once here and is the first value Write emits, ahead of
            // everything Read consumes.
            graphtype = (sbyte)EGraphType.gt_CraInterval;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(edgeaxis);
            stream.Write(x_center); stream.Write(y_center); stream.Write(radius);
            stream.Write(angle1); stream.Write(angle2);
            stream.Write(m_fLineRadius1); stream.Write(m_fLineRadius2);
            // Read uses the same widths, 64 for the layer name and 32 for the label; changing
            // either on one side only shifts every later field.
            CyriLin.WriteString(stream, interval, 32, null);
            stream.Write(charpos.x); stream.Write(charpos.y);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            edgeaxis = stream.ReadSByte();
            x_center = stream.ReadSingle(); y_center = stream.ReadSingle(); radius = stream.ReadSingle();
            angle1 = stream.ReadSingle(); angle2 = stream.ReadSingle();
            m_fLineRadius1 = stream.ReadSingle(); m_fLineRadius2 = stream.ReadSingle();
            interval = CyriLin.ReadString(stream, 32, null);
            charpos.x = stream.ReadSingle(); charpos.y = stream.ReadSingle();
            // Always returns true; a stream that ends early makes the BinaryReader calls throw
            // instead.
            return true;
        }
    }
}
