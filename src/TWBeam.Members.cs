/*
 * Gives TWBeam a fast rejection test: from the box around its inner points it decides whether a
 * text box near (x,y) could touch the beam at all, so exact overlap checks can be skipped when it
 * returns false.
 */
using System;

namespace PrivoNia
{
    public partial class TWBeam
    {
        // 先判断小范围内是否有交叉，快速预判: 控制点包围盒外扩10及h+l之外的点不会重叠
        public bool NeedJudgeOverLap(float x, float y, float h, float l)
        {
            // With no inner points there is no box, so no overlap check is needed.
            if (numinnerpoint == 0 || innerpoint == null)
                return false;
            float xmin = innerpoint[0].x, xmax = xmin, ymin = innerpoint[0].y, ymax = ymin;
            for (int i = 1; i < numinnerpoint; i++)
            {
                xmin = Math.Min(xmin, innerpoint[i].x);
                xmax = Math.Max(xmax, innerpoint[i].x);
                ymin = Math.Min(ymin, innerpoint[i].y);
                ymax = Math.Max(ymax, innerpoint[i].y);
            }
            // Each axis compares the distance from the box centre with half the box size plus 10 +
            // h + l. For example, with a box x 0..20, h 3 and l 5, x passes while |x-10| <= 28.
            return Math.Abs(x - 0.5f * (xmin + xmax)) <= Math.Abs(0.5f * (xmax - xmin) + 10 + h + l)
                && Math.Abs(y - 0.5f * (ymin + ymax)) <= Math.Abs(0.5f * (ymax - ymin) + 10 + h + l);
        }
    }
}
