/*
 * Holds a point bending moment (position, load case, coordinate mode, Mx and My) and stores it in
 * a binary stream. Read takes the fields in the order Write emits them, except that Write leads
 * with the type tag, which Read does not take, so the caller must have read it first.
 */
using System.IO;

namespace PrivoNia
{
    public class TCADPointMoment : TWGraph
    {
        public short m_oCaseNo; //工况号 >9999时表示组合工况
        public sbyte m_chCoord; // 0-圆点在全局坐标系 1-圆点在单元内局部坐标系
        public float m_fCenterX, m_fCenterY;  // 圆点位置
        public float m_fMx, m_fMy; //弯矩 kNm

        public TCADPointMoment()
        {

            // Sets the tag that Write puts first, so a reader can tell which class to build.
            graphtype = (sbyte)EntityType.EntWPointMoment;
        }
        ~TCADPointMoment()
        {

        }

        public override void Write(BinaryWriter stream)
        {
            // 类型
            stream.Write(graphtype);
            //  编号
            stream.Write(number);
            // 图层名称
            CyriLin.WriteString(stream, "墙柱底内力", 64);
            //  圆点位置
            stream.Write(m_fCenterX);
            stream.Write(m_fCenterY);
            //  工况号
            stream.Write(m_oCaseNo);
            // 坐标类型
            stream.Write(m_chCoord);
            // 弯矩
            stream.Write(m_fMx);
            stream.Write(m_fMy);
        }

        public override bool Read(BinaryReader stream)
        {
            // 编号
            number = stream.ReadInt16();
            // 图层名称
            m_szGraphLayerName = CyriLin.ReadString(stream, 64);
            // The 64 bytes are still read so the fields after them line up; the name read is then
            // replaced by this constant.
            m_szGraphLayerName = "筏板基础荷载";
            //  圆点位置
            m_fCenterX = stream.ReadSingle();
            m_fCenterY = stream.ReadSingle();
            //  工况号
            m_oCaseNo = stream.ReadInt16();
            // 坐标类型
            m_chCoord = stream.ReadSByte();
            // 弯矩
            m_fMx = stream.ReadSingle();
            m_fMy = stream.ReadSingle();
            // ok
            return true;
        }
    }
}
