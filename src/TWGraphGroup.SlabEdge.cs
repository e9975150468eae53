/*
 * Finds the slab a slab-bar graph hangs on and clips a segment to a slab outline. The midpoint
 * picks the slab, and each outline edge is intersected with the segment to keep one crossing on
 * each side of the midpoint.
 */
using System;

namespace PrivoNia
{
    public partial class TWGraphGroup
    {
        // 板筋pGraph所在的板: 钢筋作为通长筋或边支座筋挂在该板上
        public TWSlab GetReinfSlab(TWGraph pGraph)
        {
            if (ContSlabHead == null || pGraph == null) return null;
            foreach (TContSlab cs in ContSlabHead)
            {
                if (cs.SlabHead == null) continue;
                foreach (TWSlab s in cs.SlabHead)
                {
                    // The through-bar array is searched before the edge support lists of the same
                    // slab.
                    if (Array.IndexOf(s.Through, pGraph) >= 0) return s;
                    for (int i = 0; i < s.edgenum; i++)
                        if (s.Sreinforce[i].Find(pGraph) != null) return s;
                }
            }
            return null;
        }

        /// <summary>
        /// 线段(x1,y1)-(x2,y2)与其中点所在板(优先为板筋pGraph所在的板)的板边求交。两侧都交到时把两端改为交点并返回1
        /// (bOutmost取两侧最远的交点, 否则取离中点最近的); 只交到一侧或没有交点返回0; 中点不在板内返回2, 端点不变。
        /// </summary>
        public int GetSlabEdgeCross(ref float x1, ref float y1, ref float x2, ref float y2, TWGraph pGraph, bool bOutmost)
        {
            float xm = 0.5f * (x1 + x2), ym = 0.5f * (y1 + y2);
            TWSlab slab = GetReinfSlab(pGraph);
            // The bar's own slab is kept only when it contains the midpoint; otherwise the slab
            // under the midpoint is used.
            if (slab == null || !slab.OnGraph(xm, ym)) slab = OnSlab(xm, ym);
            if (slab == null) return 2;
            float dx = x2 - x1, dy = y2 - y1;
            // t runs from 0 at (x1,y1) to 1 at (x2,y2). With bOutmost the bounds start at the
            // midpoint and grow outward; otherwise they start outside the segment (-1 and 2) and
            // shrink toward it.
            float t1 = bOutmost ? 0.5f : -1, t2 = bOutmost ? 0.5f : 2;     //中点两侧的交点参数
            bool b1 = false, b2 = false;
            for (int i = 0; i < slab.edgenum; i++)
            {
                TCoord p = slab.cornerpoint[i], q = slab.cornerpoint[(i + 1) % slab.edgenum];
                float ex = q.x - p.x, ey = q.y - p.y;
                // den is the cross product of the segment and edge directions; near zero means the
                // two are parallel, and that edge is skipped.
                float den = dx * ey - dy * ex;
                if (Math.Abs(den) < 1e-9f) continue;
                float t = ((p.x - x1) * ey - (p.y - y1) * ex) / den;
                float u = ((p.x - x1) * dy - (p.y - y1) * dx) / den;
                // t places the crossing on the segment and u places it on the edge; both must lie
                // in 0..1. For example, segment (0,0)-(10,0) and edge (3,-1)-(3,1) give den 20, t
                // 0.3 and u 0.5.
                if (u < 0 || u > 1 || t < 0 || t > 1) continue;
                if (t < 0.5f && (bOutmost ? t < t1 : t > t1)) { t1 = t; b1 = true; }
                else if (t >= 0.5f && (bOutmost ? t > t2 : t < t2)) { t2 = t; b2 = true; }
            }
            // A crossing is needed on both sides of the midpoint; otherwise both ends stay as
            // given.
            if (!b1 || !b2) return 0;
            // The original start is saved because both new ends are measured from it.
            float ox = x1, oy = y1;
            x1 = ox + t1 * dx; y1 = oy + t1 * dy;
            x2 = ox + t2 * dx; y2 = oy + t2 * dy;
            return 1;
        }
    }
}
