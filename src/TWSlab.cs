/*
 * Holds a slab panel's outline and its references to bottom, through and support bars, and answers
 * geometric queries about the panel. These cover point-in-outline, spans along the slab's own
 * axes, nearness to a beam line and small or large size classes. Bars are saved by element number:
 * Write first calls FormReinfNo to turn references into numbers. Read restores only the numbers,
 * and AssignReinforce must run later, once the bars exist in the graph group, to rebuild the
 * references and set m_fSreinLen. SetEdgeNum sizes the per-edge arrays together. The
 * ChangeSlabReinforce methods and NullSlabReinforce keep the references right when bars are
 * replaced, split or deleted.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace PrivoNia
{
    /// <summary>
    /// 施工图板格: 轮廓cornerpoint(edgenum点), 板厚T, 板顶标高差H, 板方向angle; 板底筋Breinforce(type向),
    /// 各边支座筋Sreinforce, 通长筋Through; 叠合底板号m_oDBNumber(-1非叠合板)及其底板名m_chDBBottoms。
    /// 钢筋以图元号number存盘, 读入后由AssignReinforce在GraphHead中找回。
    /// </summary>
    public partial class TWSlab : TWGraph
    {
        public sbyte branchnum;                 //在连续板中的序号
        public TContSlab ContSlab;              //所属连续板
        public sbyte type;                      //1单向板 2双向板
        public float T;                         //板厚
        public float H;                         //板顶标高差
        public float angle;                     //板X向角度
        public short edgenum;                   //边数
        /// <summary>
        /// After SetEdgeNum its length equals edgenum. Edge i runs from cornerpoint[i] to
        /// cornerpoint[(i+1) % edgenum].
        /// </summary>
        public TCoord[] cornerpoint = new TCoord[0];
        /// <summary>
        /// Always has two slots. The display and result loops read only the first `type` of them.
        /// </summary>
        public TWGraph[] Breinforce = new TWGraph[2];           //X、Y向板底筋
        public short numthrough;                                 //通长筋数
        /// <summary>
        /// Expected to hold numthrough entries; the split and null methods update both together.
        /// </summary>
        public TWGraph[] Through = new TWGraph[0];
        /// <summary>
        /// One list per edge, matching the edge numbering of cornerpoint.
        /// </summary>
        public TLinkedList<TWGraph>[] Sreinforce = new TLinkedList<TWGraph>[0];  //各边的支座筋
        public short m_oDBNumber = -1;          //叠合底板编号, -1非叠合板 0未编号
        public short m_oDBDStrNum;              //叠合底板名个数
        /// <summary>
        /// Holds m_oDBDStrNum names, each saved with field width 32.
        /// </summary>
        public string[] m_chDBBottoms = new string[0];
        public sbyte m_chShowDBBottom;          //显示叠合底板编号
        public float m_fSreinLen;               //支座筋自支座边的伸出长度
        /// <summary>
        /// Only x and y are saved. h and l are filled in when the number is drawn.
        /// </summary>
        public TStrPos numpos = new TStrPos();          //板号位置
        public TStrPos m_pDBNumPos = new TStrPos();     //叠合底板编号位置

        /// <summary>
        /// Saved element numbers that mirror Breinforce, Through and Sreinforce. In the first two,
        /// 0 means "no bar".
        /// </summary>
        short[] m_oBreinNos = new short[2];
        short[] m_oThroughNos = new short[0];
        List<short>[] m_pSreinNos = new List<short>[0];

        public TWSlab()
        {
            graphtype = 5;
        }

        /// <summary>
        /// Replaces the corner array and every per-edge list, so any existing corners and support
        /// bars are dropped and each edge starts with an empty list.
        /// </summary>
        public void SetEdgeNum(short n)
        {
            edgenum = n;
            cornerpoint = new TCoord[n];
            Sreinforce = new TLinkedList<TWGraph>[n];
            m_pSreinNos = new List<short>[n];
            for (int i = 0; i < n; i++)
            {
                Sreinforce[i] = new TLinkedList<TWGraph>();
                m_pSreinNos[i] = new List<short>();
            }
        }

        // 钢筋引用转存为图元号(存盘用)
        public void FormReinfNo()
        {
            for (int i = 0; i < 2; i++)
                m_oBreinNos[i] = Breinforce[i] == null ? (short)0 : Breinforce[i].number;
            m_oThroughNos = new short[numthrough];
            for (int i = 0; i < numthrough; i++)
                m_oThroughNos[i] = Through[i] == null ? (short)0 : Through[i].number;
            for (int i = 0; i < edgenum; i++)
            {
                // Clearing first means repeated calls do not pile up duplicate numbers.
                m_pSreinNos[i].Clear();
                foreach (TWGraph g in Sreinforce[i])
                    m_pSreinNos[i].Add(g.number);
            }
        }

        // 由图元号找回钢筋, 号在GraphHead中不存在时失败
        public bool AssignReinforce()
        {
            TWGraphGroup wgg = TGsGlobal.WStates.GraphGroup;
            for (int i = 0; i < 2; i++)
            {
                // A number of 0 gives null. A non-zero number that is not found returns false at
                // once, and the slots already assigned keep their new values.
                Breinforce[i] = m_oBreinNos[i] == 0 ? null : wgg.GetBreinforce(m_oBreinNos[i]);
                if (m_oBreinNos[i] != 0 && Breinforce[i] == null) return false;
            }
            Through = new TWGraph[numthrough];
            for (int i = 0; i < numthrough; i++)
            {
                // Through bars are looked up with GetSreinforce, the same lookup used for support
                // bars.
                Through[i] = m_oThroughNos[i] == 0 ? null : wgg.GetSreinforce(m_oThroughNos[i]);
                if (m_oThroughNos[i] != 0 && Through[i] == null) return false;
            }
            for (int i = 0; i < edgenum; i++)
            {
                // Clearing first means AssignReinforce can run more than once without duplicating
                // bars.
                Sreinforce[i].Clear();
                foreach (short no in m_pSreinNos[i])
                {
                    TWGraph g = wgg.GetSreinforce(no);
                    if (g == null) return false;
                    Sreinforce[i].AddLast(g);
                }
            }
            //支座筋伸出长度取短跨的1/4
            float lx, ly;
            GetSpan(out lx, out ly);
            // Spans of 3.6 and 4.2 give 0.25 × 3.6 = 0.9.
            m_fSreinLen = 0.25f * Math.Min(lx, ly);
            return true;
        }

        public override void Write(BinaryWriter stream)
        {
            // Refreshes the numbers from the current references so the saved numbers match the
            // bars as they are now.
            FormReinfNo();
            stream.Write(number);
            // The fields below must stay in exactly the order and widths that Read consumes.
            CyriLin.WriteString(stream, m_szGraphLayerName, 64);
            stream.Write(branchnum);
            stream.Write(type);
            stream.Write(T);
            stream.Write(H);
            stream.Write(angle);
            stream.Write(edgenum);
            for (int i = 0; i < edgenum; i++)
            {
                stream.Write(cornerpoint[i].x);
                stream.Write(cornerpoint[i].y);
            }
            stream.Write(m_oBreinNos[0]);
            stream.Write(m_oBreinNos[1]);
            stream.Write(numthrough);
            // m_oThroughNos was sized to numthrough by FormReinfNo, so the count and the list
            // written here agree.
            foreach (short no in m_oThroughNos) stream.Write(no);
            for (int i = 0; i < edgenum; i++)
            {
                // Each edge writes its count followed by that many numbers, matching the nested
                // loop in Read.
                stream.Write((short)m_pSreinNos[i].Count);
                foreach (short no in m_pSreinNos[i]) stream.Write(no);
            }
            stream.Write(m_oDBNumber);
            stream.Write(m_oDBDStrNum);
            for (int i = 0; i < m_oDBDStrNum; i++)
                CyriLin.WriteString(stream, m_chDBBottoms[i], 32);
            stream.Write(m_chShowDBBottom);
            stream.Write(numpos.x); stream.Write(numpos.y);
            stream.Write(m_pDBNumPos.x); stream.Write(m_pDBNumPos.y);
        }

        public override bool Read(BinaryReader stream)
        {
            number = stream.ReadInt16();
            m_szGraphLayerName = CyriLin.ReadString(stream, 64);
            branchnum = stream.ReadSByte();
            type = stream.ReadSByte();
            T = stream.ReadSingle();
            H = stream.ReadSingle();
            angle = stream.ReadSingle();
            short n = stream.ReadInt16();
            // A negative count returns false before anything is allocated.
            if (n < 0) return false;
            // Allocates the per-edge lists that the support-number loop below appends to.
            SetEdgeNum(n);
            for (int i = 0; i < edgenum; i++)
            {
                cornerpoint[i].x = stream.ReadSingle();
                cornerpoint[i].y = stream.ReadSingle();
            }
            m_oBreinNos[0] = stream.ReadInt16();
            m_oBreinNos[1] = stream.ReadInt16();
            numthrough = stream.ReadInt16();
            if (numthrough < 0) return false;
            m_oThroughNos = new short[numthrough];
            // Through references stay null until AssignReinforce resolves m_oThroughNos.
            Through = new TWGraph[numthrough];
            for (int i = 0; i < numthrough; i++) m_oThroughNos[i] = stream.ReadInt16();
            for (int i = 0; i < edgenum; i++)
            {
                // A count of zero or less reads no numbers for that edge.
                short k = stream.ReadInt16();
                for (short j = 0; j < k; j++) m_pSreinNos[i].Add(stream.ReadInt16());
            }
            m_oDBNumber = stream.ReadInt16();
            m_oDBDStrNum = stream.ReadInt16();
            if (m_oDBDStrNum < 0) return false;
            m_chDBBottoms = new string[m_oDBDStrNum];
            for (int i = 0; i < m_oDBDStrNum; i++)
                m_chDBBottoms[i] = CyriLin.ReadString(stream, 32);
            m_chShowDBBottom = stream.ReadSByte();
            numpos.x = stream.ReadSingle(); numpos.y = stream.ReadSingle();
            m_pDBNumPos.x = stream.ReadSingle(); m_pDBNumPos.y = stream.ReadSingle();
            // Bar references are not resolved here; AssignReinforce must follow before any bar is
            // used.
            return true;
        }

        // 点在板轮廓内(射线法)
        public override bool OnGraph(float x, float y)
        {
            // Casts a ray toward +x and toggles on each edge that straddles y and crosses to the
            // right of the point. The straddle test skips horizontal edges, so the division never
            // has a zero denominator. For the unit square and (0.5, 0.5), only the right edge
            // counts, giving one toggle: inside.
            bool bIn = false;
            for (int i = 0, j = edgenum - 1; i < edgenum; j = i++)
            {
                if ((cornerpoint[i].y > y) != (cornerpoint[j].y > y) &&
                    x < (cornerpoint[j].x - cornerpoint[i].x) * (y - cornerpoint[i].y) / (cornerpoint[j].y - cornerpoint[i].y) + cornerpoint[i].x)
                    bIn = !bIn;
            }
            return bIn;
        }

        // 板在自身方向(angle)上的X、Y向跨度
        public void GetSpan(out float fLbx, out float fLby)
        {
            // An outline with no corners gives zero spans.
            fLbx = fLby = 0;
            if (edgenum < 1) return;
            float a = angle * 3.1415925f / 180f, c = (float)Math.Cos(a), s = (float)Math.Sin(a);
            // Offsets are measured from corner 0, so starting min and max at 0 includes that
            // corner.
            float xmin = 0, xmax = 0, ymin = 0, ymax = 0;
            for (int i = 1; i < edgenum; i++)
            {
                float dx = cornerpoint[i].x - cornerpoint[0].x, dy = cornerpoint[i].y - cornerpoint[0].y;
                // u lies along the slab's X direction (angle) and v across it. A 3×5 axis-aligned
                // rectangle gives 3 and 5 at angle 0; at 90 the two are swapped.
                float u = dx * c + dy * s, v = -dx * s + dy * c;
                xmin = Math.Min(xmin, u); xmax = Math.Max(xmax, u);
                ymin = Math.Min(ymin, v); ymax = Math.Max(ymax, v);
            }
            fLbx = xmax - xmin;
            fLby = ymax - ymin;
        }

        // 短跨小于小板跨度的板为小板, 不标板边钢筋
        public bool LittleSlab()
        {
            float lx, ly;
            GetSpan(out lx, out ly);
            // Uses the shorter of the two spans against the fLittleSlabSpan display setting.
            return Math.Min(lx, ly) < TGsGlobal.WStates.ShowParameter.fLittleSlabSpan;
        }

        // 0: 洞口或小板; 1: 两向跨度都不小于3m的大板; 2: 一般房间板
        public sbyte LargeSlab()
        {
            // A thickness of 0.015 or less is classed with holes and small slabs. Spans of 3.0 and
            // 4.5 give 1; spans of 2.7 and 4.5 give 2.
            if (T <= 0.015f || LittleSlab()) return 0;
            float lx, ly;
            GetSpan(out lx, out ly);
            return (sbyte)(lx >= 3.0f && ly >= 3.0f ? 1 : 2);
        }

        // 线段(梁中心线)与某板边平行、相距不过0.4且两者投影有重叠
        public bool NearSlab(float x1, float y1, float x2, float y2)
        {
            float len = (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            if (len < 0.001f) return false;
            // Unit direction of the beam line, used for the parallel, distance and overlap tests.
            float c = (x2 - x1) / len, s = (y2 - y1) / len;
            for (int i = 0; i < edgenum; i++)
            {
                TCoord p1 = cornerpoint[i], p2 = cornerpoint[(i + 1) % edgenum];
                float el = (float)Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y));
                if (el < 0.001f) continue;
                // The cross product of the edge with the unit beam direction, divided by edge
                // length, is the sine of the angle between them. Above 0.087 the edge counts as
                // not parallel.
                if (Math.Abs(((p2.x - p1.x) * s - (p2.y - p1.y) * c) / el) > 0.087f) continue;   //不平行(5度)
                // Perpendicular distance of the edge's first point from the beam line.
                if (Math.Abs(-(p1.x - x1) * s + (p1.y - y1) * c) > 0.4f) continue;
                float u1 = (p1.x - x1) * c + (p1.y - y1) * s, u2 = (p2.x - x1) * c + (p2.y - y1) * s;
                // Projections onto the beam must overlap the segment by more than 0.01. For the
                // beam (0,0)-(4,0) and the edge (1,0.3)-(3,0.3): the lines are parallel, 0.3
                // apart, and u is 1 and 3, so the result is true.
                if (Math.Max(u1, u2) > 0.01f && Math.Min(u1, u2) < len - 0.01f) return true;
            }
            return false;
        }

        // 各边支座筋按沿边方向排序
        public void SortSreinforce()
        {
            for (int i = 0; i < edgenum; i++)
            {
                // Edges with fewer than two bars need no reordering.
                if (Sreinforce[i] == null || Sreinforce[i].Count < 2) continue;
                TCoord p1 = cornerpoint[i], p2 = cornerpoint[(i + 1) % edgenum];
                List<TWGraph> list = new List<TWGraph>(Sreinforce[i]);
                // Sorts by position of each bar's start (x0, y0) along the edge from p1 to p2.
                // Bars that are not TSreinforce get key 0 and sort together.
                list.Sort((a, b) => Along(a, p1, p2).CompareTo(Along(b, p1, p2)));
                Sreinforce[i].Clear();
                foreach (TWGraph g in list) Sreinforce[i].AddLast(g);
            }
        }

        /// <summary>
        /// A dot product with the unnormalised edge vector. The result is not a length, but it
        /// grows steadily along the edge, which is all the sort needs.
        /// </summary>
        static float Along(TWGraph g, TCoord p1, TCoord p2)
        {
            TSreinforce sr = g as TSreinforce;
            if (sr == null) return 0;
            return (sr.x0 - p1.x) * (p2.x - p1.x) + (sr.y0 - p1.y) * (p2.y - p1.y);
        }

        public void SetReinforceShow(short s)
        {
            // Only the bottom bars in use (`type` directions) and all support bars get the show
            // value; through bars are left as they are.
            for (int i = 0; i < type && i < 2; i++)
                if (Breinforce[i] != null) Breinforce[i].SetShow((sbyte)s);
            for (int i = 0; i < edgenum; i++)
                foreach (TWGraph g in Sreinforce[i]) g.SetShow((sbyte)s);
        }

        // 板厚对应的板底筋为不需标注的常用配筋时不显示
        public void SetNoShowThickBottomRein()
        {
            // Hides each bottom bar in use that NoMarkBottomSteel reports, for this thickness, as
            // not needing a mark.
            for (int i = 0; i < type && i < 2; i++)
            {
                TBreinforce b = Breinforce[i] as TBreinforce;
                if (b != null && TGsGlobal.WStates.GraphGroup.NoMarkBottomSteel(T, b.type, b.diameter, b.interval))
                    b.SetShow(0);
            }
        }

        public void ChangeSlabReinforce(TWGraph g1, TWGraph g2)
        {
            // Replaces every occurrence of g1 in all three collections, duplicates included.
            for (int i = 0; i < 2; i++)
                if (Breinforce[i] == g1) Breinforce[i] = g2;
            for (int i = 0; i < numthrough; i++)
                if (Through[i] == g1) Through[i] = g2;
            for (int i = 0; i < edgenum; i++)
                for (var node = Sreinforce[i].First; node != null; node = node.Next)
                    if (node.Value == g1) node.Value = g2;
        }

        // g1分成g2、g3两根
        public void ChangeSlabReinforce1(TWGraph g1, TWGraph g2, TWGraph g3)
        {
            // In bottom bars g1 simply becomes g2. In Through and in each edge list only the first
            // g1 is split.
            for (int i = 0; i < 2; i++)
                if (Breinforce[i] == g1) Breinforce[i] = g2;
            for (int i = 0; i < numthrough; i++)
            {
                if (Through[i] != g1) continue;
                Through[i] = g2;
                // Grows the array by one with g3 at the end and raises numthrough with it, keeping
                // count and array in step.
                TWGraph[] p = new TWGraph[numthrough + 1];
                Array.Copy(Through, p, numthrough);
                p[numthrough++] = g3;
                Through = p;
                break;
            }
            for (int i = 0; i < edgenum; i++)
            {
                for (var node = Sreinforce[i].First; node != null; node = node.Next)
                {
                    if (node.Value != g1) continue;
                    node.Value = g2;
                    // Inserting g3 right after g2 keeps the two pieces next to each other in the
                    // edge order.
                    Sreinforce[i].AddAfter(node, g3);
                    break;
                }
            }
        }

        public void NullSlabReinforce(TWGraph gn)
        {
            for (int i = 0; i < 2; i++)
                if (Breinforce[i] == gn) Breinforce[i] = null;
            // Removes every occurrence from Through and resets numthrough to the number left.
            List<TWGraph> th = new List<TWGraph>(Through);
            th.RemoveAll(g => g == gn);
            Through = th.ToArray();
            numthrough = (short)Through.Length;
            for (int i = 0; i < edgenum; i++)
                while (Sreinforce[i].Remove(gn)) { }
        }
    }
}
