/*
 * One vertex of a polygon outline: three coordinates, a line-type flag, a crossing flag, three
 * index fields and an arc angle. Clone returns a new instance with every field copied. Both
 * constructors default the three index fields to 1, and angle and lb to 0.
 */
using System;

namespace PrivoNia
{
    /// <summary>
    /// 点结构
    /// </summary>
    public class PointStruct : ICloneable
    {
        public float x;

        public float y;

        public float z;

        /// <summary>
        /// 线型 0- 直线 1-弧线
        /// </summary>
        public short lb;

        public bool bCross;

        /// <summary>
        /// 节点没有分叉为1,有分叉前的节点为5,交叉点为4
        /// </summary>
        public short nIndex_self;

        /// <summary>
        /// 在多边形的数据文件中的序号
        /// </summary>
        public short nIndex;

        /// <summary>
        /// 与旧版本兼容的区域代码
        /// </summary>
        public short nRgnIndex;

        /// <summary>
        /// 弧的角度
        /// </summary>
        public float angle;

        public PointStruct()
        {
            // The chained assignment sets all three coordinates to zero in one statement.
            x = (y = (z = 0f));
            lb = 0;
            bCross = false;
            // The three locals all refer to this, so the chain below sets nRgnIndex, nIndex and
            // nIndex_self to 1.
            PointStruct pointStruct = this;
            PointStruct pointStruct2 = this;
            PointStruct pointStruct3 = this;
            short num = 1;
            short num4 = (pointStruct3.nRgnIndex = (short)num);
            short num5 = (pointStruct2.nIndex = (short)num4);
            pointStruct.nIndex_self = num5;
            angle = 0f;
        }

        /// <summary>
        /// Only nIndex lacks a default. A call that passes just coordinates, bCross and nIndex gets
        /// the same index, angle and line-type values as the parameterless constructor.
        /// </summary>
        public PointStruct(float x, float y, float z, bool bCross, short nIndex, short nRgnIndex = 1, short nIndex_self = 1, float angle = 0f, short lb = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.lb = lb;
            this.bCross = bCross;
            this.nIndex_self = nIndex_self;
            this.nIndex = nIndex;
            this.nRgnIndex = nRgnIndex;
            this.angle = angle;
        }

        public object Clone()
        {
            // Every field is a value type, so the copy shares no state with the source.
            return new PointStruct
            {
                x = x,
                y = y,
                z = z,
                lb = lb,
                bCross = bCross,
                nIndex_self = nIndex_self,
                nIndex = nIndex,
                nRgnIndex = nRgnIndex,
                angle = angle
            };
        }
    }
}
