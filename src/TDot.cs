/*
 * Defines two drawing primitives, a filled dot and a polygon, each with binary Write and Read.
 * Write puts graphtype first, but Read starts at number, so the caller must already have read the
 * type. After that, both methods must keep the same field order: number, a 64-length layer name,
 * then the shape data.
 */
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// 施工图圆点(实心): 圆心(x_center,y_center), 半径radius, 颜色color
    /// </summary>
    public class TDot : TWGraph
    {
        public float x_center, y_center;
        public float radius;
        public int color;

        public TDot()
        {
            graphtype = (sbyte)EGraphType.gt_GDot;
        }

        public override void Write(BinaryWriter stream)
        {
            // The leading type byte lets a reader choose which class to build before calling Read.
            stream.Write(graphtype);
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(x_center); stream.Write(y_center); stream.Write(radius);
            stream.Write(color);
        }

        public override bool Read(BinaryReader stream)
        {
            // The fields are read in the same order Write wrote them, starting after the type
            // byte.
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            x_center = stream.ReadSingle(); y_center = stream.ReadSingle(); radius = stream.ReadSingle();
            color = stream.ReadInt32();
            return true;
        }
    }

    /// <summary>
    /// 施工图任意多边形: 顶点数numpos, 顶点pos, 线型、线宽、颜色, m_chHollow 0填充 1空心
    /// </summary>
    public class TPolygon : TWGraph
    {
        public short numpos;
        /// <summary>
        /// Starts as an empty array, so a new polygon has no vertices.
        /// </summary>
        public TCoord[] pos = new TCoord[0];
        public short linestyle;
        public short width;
        public int color;
        public sbyte m_chHollow;

        public TPolygon()
        {
            graphtype = (sbyte)EGraphType.gt_GPolygon;
        }

        public override void Write(BinaryWriter stream)
        {
            stream.Write(graphtype);
            stream.Write(number);
            CyriLin.WriteString(stream, m_szGraphLayerName, 64, null);
            stream.Write(numpos);
            // Writes numpos vertices, so pos must hold at least numpos entries.
            for (int i = 0; i < numpos; i++)
            {
                stream.Write(pos[i].x); stream.Write(pos[i].y);
            }
            stream.Write(linestyle); stream.Write(width); stream.Write(color); stream.Write(m_chHollow);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64, null);
            numpos = stream.ReadInt16();
            // A negative vertex count makes Read return false; the rest of the record is not read.
            if (numpos < 0) return false;
            // The array is reallocated to exactly the stored count, and any earlier vertices are
            // discarded.
            pos = new TCoord[numpos];
            for (int i = 0; i < numpos; i++)
            {
                pos[i].x = stream.ReadSingle(); pos[i].y = stream.ReadSingle();
            }
            linestyle = stream.ReadInt16(); width = stream.ReadInt16(); color = stream.ReadInt32(); m_chHollow = stream.ReadSByte();
            return true;
        }
    }
}
