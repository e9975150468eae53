/*
 * Holds a stair as a type code and an ordered list of spans. Clone and IsEqual walk the spans in
 * order, and Read and Write keep them in a line-based text format. Alongside these are
 * plan-polygon helpers for slab outlines. CanFormSlab drops collinear corners, PolygonClockWise
 * tests orientation by signed area, and Merge2Slab joins two outlines along a shared edge whose
 * corners FindCorner matches within 1e-05.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PrivoNia
{
    public partial class CStair
    {
        //楼梯类型, 与m_typeNames的序号一致
        public const sbyte STAIR_TYPE_SINGLE = 0;  //单跑直楼梯
        public const sbyte STAIR_TYPE_2 = 1;       //双跑直楼梯
        public const sbyte STAIR_TYPE_3 = 2;       //平行两跑楼梯
        public const sbyte STAIR_TYPE_4 = 3;       //平行三跑楼梯
        public const sbyte STAIR_TYPE_5 = 4;       //平行四跑楼梯
        public const sbyte STAIR_TYPE_6 = 5;       //双跑转角楼梯
        public const sbyte STAIR_TYPE_7 = 6;       //三跑转角楼梯
        public const sbyte STAIR_TYPE_8 = 7;       //四跑转角楼梯
        public const sbyte STAIR_TYPE_9 = 8;       //双分平行楼梯1
        public const sbyte STAIR_TYPE_10 = 9;      //双分平行楼梯2
        public const sbyte STAIR_TYPE_11 = 10;     //双分转角楼梯1
        public const sbyte STAIR_TYPE_12 = 11;     //双分转角楼梯2

        /// <summary>
        /// The type code is used as an index into the type names, matching the constants above.
        /// </summary>
        public sbyte m_chType = STAIR_TYPE_SINGLE;                      //楼梯类型
        public List<CStairSpan> m_cStairSpans = new List<CStairSpan>();  //跑段

        public void Clear()
        {
            m_cStairSpans.Clear();
        }

        //清空给定的跑段表
        public void Clear(ref List<CStairSpan> cStairSpans)
        {
            // Because the list is passed by ref, a null list is replaced with a new empty one and
            // the caller's variable is never left null.
            if (cStairSpans == null) cStairSpans = new List<CStairSpan>();
            else cStairSpans.Clear();
        }

        //缺省: 一个跑段
        public void InitAStairSpan()
        {
            // The old spans are dropped first, so the stair always ends up with exactly one
            // default span.
            Clear();
            m_cStairSpans.Add(new CStairSpan());
        }

        public Object Clone()
        {
            CStair stair = new CStair();
            stair.m_chType = m_chType;
            foreach (CStairSpan span in m_cStairSpans)
                stair.m_cStairSpans.Add((CStairSpan)span.Clone());
            return stair;
        }

        public bool IsEqual(CStair stair)
        {
            // Type and span count are compared first. Spans are then compared by position, so the
            // same spans in a different order are not equal.
            if (m_chType != stair.m_chType || m_cStairSpans.Count != stair.m_cStairSpans.Count)
                return false;
            for (int i = 0; i < m_cStairSpans.Count; i++)
            {
                if (!m_cStairSpans[i].IsEqual(stair.m_cStairSpans[i]))
                    return false;
            }
            return true;
        }

        //行: 类型; 跑段数; 各跑段(CStairSpan.Write)
        public bool Read(StreamReader streamReader)
        {
            int[] iValues = new int[2];
            // The first line gives the type and the span count. If it cannot be read, false is
            // returned before Clear, so the current spans are kept.
            if (!TGsGlobal.ReadIntegersFromFile(streamReader, 0, 2, ref iValues)) return false;
            m_chType = (sbyte)iValues[0];
            Clear();
            for (int i = 0; i < iValues[1]; i++)
            {
                CStairSpan span = new CStairSpan();
                // If a span fails to read, the spans read before it stay in the list and false is
                // returned.
                if (!span.Read(streamReader)) return false;
                m_cStairSpans.Add(span);
            }
            return true;
        }

        public bool Write(StreamWriter streamWriter)
        {
            // A type-2 stair with three spans writes the header "2,3", followed by each span's own
            // lines.
            streamWriter.WriteLine(string.Format("{0:D},{1:D}", m_chType, m_cStairSpans.Count));
            foreach (CStairSpan span in m_cStairSpans)
                span.Write(streamWriter);
            return true;
        }

        //去掉共线的中间点, 剩余不少于3点时可形成板
        public bool CanFormSlab(ref List<CFloat3DPoint> pCorners)
        {
            // Each corner is tested against its current neighbours, wrapping round the list. After
            // a removal, i stays where it is, so the next corner is tested against its new
            // neighbour. The loop stops once two corners or fewer remain.
            for (int i = 0; pCorners.Count > 2 && i < pCorners.Count; )
            {
                CFloat3DPoint p0 = pCorners[(i + pCorners.Count - 1) % pCorners.Count], p1 = pCorners[i], p2 = pCorners[(i + 1) % pCorners.Count];
                // Only x and y are used. The cross product is near zero for collinear or repeated
                // corners. For example, in (0,0),(1,0),(2,0),(2,1),(0,1) the corner (1,0) is
                // removed.
                double cross = (p1.x - p0.x) * (p2.y - p1.y) - (p1.y - p0.y) * (p2.x - p1.x);
                if (Math.Abs(cross) < 1e-05)
                    pCorners.RemoveAt(i);
                else
                    i++;
            }
            return pCorners.Count > 2;
        }

        //按有向面积判断: 面积为负时为顺时针
        public bool PolygonClockWise(List<CFloat3DPoint> pCorners)
        {
            double fArea = 0;
            for (int i = 0; i < pCorners.Count; i++)
            {
                CFloat3DPoint p1 = pCorners[i], p2 = pCorners[(i + 1) % pCorners.Count];
                // This is the shoelace sum. For (0,0),(1,0),(1,1),(0,1) it gives 0+1+1+0=2, which
                // is positive, so the square is counterclockwise and false is returned.
                fArea += p1.x * p2.y - p2.x * p1.y;
            }
            return fArea < 0;
        }

        public void PolygonChangeWise(ref List<CFloat3DPoint> pCorners)
        {
            pCorners.Reverse();
        }

        /// <summary>
        /// 将有公共边的两块板pCorners1、pCorners2合并为一块, 结果放入pCorners; 没有公共边时返回false, pCorners不变。
        /// </summary>
        public bool Merge2Slab(ref List<CFloat3DPoint> pCorners, List<CFloat3DPoint> pCorners1, List<CFloat3DPoint> pCorners2)
        {
            int n1 = pCorners1.Count, n2 = pCorners2.Count;
            for (int i = 0; i < n1; i++)
            {
                // An edge is shared when both of its ends, taken in order, are found among the
                // second outline's corners.
                int ja = FindCorner(pCorners2, pCorners1[i]), jb = FindCorner(pCorners2, pCorners1[(i + 1) % n1]);
                if (ja < 0 || jb < 0)
                    continue;
                // step is 1 when the second outline runs jb then ja, which is the opposite
                // direction to this edge, and -1 when it runs ja then jb. Any other pair of
                // indices means the two corners are not adjacent, so the edge is skipped.
                int step = (jb + 1) % n2 == ja ? 1 : ((ja + 1) % n2 == jb ? -1 : 0);
                if (step == 0)
                    continue;
                List<CFloat3DPoint> pNew = new List<CFloat3DPoint>();
                // The walk copies n1 points, starting after corner i and ending on corner i
                // itself, which is the point at ja.
                for (int k = 1; k <= n1; k++)   //从公共边终点沿板1走到起点
                    pNew.Add(new CFloat3DPoint(pCorners1[(i + k) % n1]));
                // Example: square A(0,0) B(1,0) C(1,1) D(0,1) and square B E(2,0) F(2,1) C. Edge
                // B-C gives ja=0, jb=3 and step=1. The walk yields C,D,A,B and then E,F.
                // CanFormSlab then drops B and C, leaving D,A,E,F.
                for (int j = (ja + step + n2) % n2; j != jb; j = (j + step + n2) % n2)   //沿板2走回公共边终点
                    pNew.Add(new CFloat3DPoint(pCorners2[j]));
                // The cleanup result is not checked, and pCorners is replaced even if fewer than
                // three corners remain.
                CanFormSlab(ref pNew);
                pCorners = pNew;
                return true;
            }
            return false;
        }

        private static int FindCorner(List<CFloat3DPoint> pCorners, CFloat3DPoint p)
        {
            for (int i = 0; i < pCorners.Count; i++)
            {
                // The match is on all three coordinates, and the first corner within tolerance
                // wins.
                if (Math.Abs(pCorners[i].x - p.x) < 1e-05 && Math.Abs(pCorners[i].y - p.y) < 1e-05 && Math.Abs(pCorners[i].z - p.z) < 1e-05)
                    return i;
            }
            return -1;
        }
    }
}
