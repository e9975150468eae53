/*
 * Computes the two endpoints of a leader line from a construct's number label to the construct on
 * the plan. GetBranchNoLine handles branches drawn between two inner points, and GetAColNoLine
 * handles the constructs stored in the AColx/AColy/AColnum arrays. Both take the label origin (x,
 * y) and use the label size. They write the arrow point to xxx1/yyy1 and the label-side point to
 * xxx2/yyy2 through ref parameters. Screen offsets come from the shared TGsGlobal.WStates display
 * settings, scaled by CanvasWin.proportion, so these settings must be current before either method
 * is called.
 */
using System;

namespace PrivoNia
{
    /// <summary>
    /// 暗柱、连梁等构件
    /// </summary>
    public partial class TWWall : TColumnWall
    {
        /// <summary>
        /// 获取构件编号的坐标 
        /// </summary>
        /// <param name="i">构件索引</param>
        /// <param name="x">构件编号平面坐标x</param>
        /// <param name="y">构件编号平面坐标y</param>
        /// <param name="xxx1">构件箭头x坐标</param>
        /// <param name="yyy1">构件箭头y坐标</param>
        /// <param name="xxx2">构件引线x坐标</param>
        /// <param name="yyy2">构件引线y坐标</param>
        /// <returns>返回标识</returns>
        public sbyte GetBranchNoLine(short i, float x, float y, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2)
        {
            // The result tells the caller what to draw. 0 means no leader: numbers are hidden,
            // GBBranch[i] is null, or the display filter rejects the label. 1 means the arrow
            // lands on the branch inside its trimmed span, or, in the non-parallel case, at the
            // chosen arrow point. 2 means the guide line misses the span and the arrow point is
            // taken from the label instead. num is the gap between stacked text rows.
            Single num = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            //构件编号隐藏
            if (TGsGlobal.WStates.ShowParameter.chBranchNoNoLine == 1) return 0;
            Single xx = 0, yy = 0, xx1 = 0, yy1 = 0, xx2 = 0, yy2 = 0, x1, y1, a;
            if (GBBranch[i] != null)
            {
                // The label is processed if section marks are on for a shown branch whose number
                // is 1, or if the no-mark option is off, or if the branch number is not 1.
                if ((TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1 && GBBranch[i].number == 1 && m_pchShowGBBranch[i] == 1)
                    || (TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 0 || GBBranch[i].number != 1))
                {
                    a = TGsGlobal.GetAngle(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y);
                    // a is in degrees. Directions in (92, 272] are turned by 180° and wrapped into
                    // [0, 360), so text never reads upside down. For example, 180 becomes 0, 250
                    // becomes 70, and 93 becomes −87 and then 273.
                    if (a > 92 && a <= 272)
                    {
                        a = a - 180;
                        if (a < 0) a = a + 360;
                    }
                    Single x0, y0;
                    if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                    {
                        Single lx, hy;
                        // (lx, hy) is one text-row step and (ls, hs) is one row-gap step, both
                        // along direction a−90°, across rows of text that run parallel to the
                        // branch.
                        lx = TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (Single)Math.Cos((a - 90) * 3.1415925f / 180);
                        Single ls = num * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (Single)Math.Cos((a - 90) * 3.1415925f / 180);
                        hy = TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (Single)Math.Sin((a - 90) * 3.1415925f / 180);
                        Single hs = num * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (Single)Math.Sin((a - 90) * 3.1415925f / 180);
                        // The moves down to x0/y0 cancel each other. With the show flag set, x0 =
                        // x − 3lx − 2ls − hs + 3(lx + ls) + hs = x + ls, and likewise y0 = y + hs.
                        // Without the flag, x0 = x and y0 = y.
                        if (m_pchShowGBBranch[i] == 1)
                        {
                            x1 = x - 3 * lx - 2 * ls;
                            y1 = y - 3 * hy - 2 * hs;
                        }
                        else
                        {
                            x1 = x;
                            y1 = y;
                        }
                        x1 = x1 + -hs;
                        y1 = y1 + ls;
                        if (m_pchShowGBBranch[i] == 1)
                        {
                            x1 = x1 + lx + ls;
                            y1 = y1 + hy + hs;
                            x1 = x1 + lx + ls;
                            y1 = y1 + hy + hs;
                            x1 = x1 + lx + ls;
                            y1 = y1 + hy + hs;
                        }
                        if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                        {
                            x1 = x1 + hs;
                            y1 = y1 - ls;
                            x0 = x1;
                            y0 = y1;
                            // (x1, y1) is the opposite end of the text stack. With the flag set it
                            // is four rows and three gaps back from (x, y); otherwise it is one
                            // row back.
                            if (m_pchShowGBBranch[i] == 1)
                            {
                                x1 = x - 4 * lx - 3 * ls;
                                y1 = y - 4 * hy - 3 * hs;
                            }
                            else
                            {
                                x1 = x - lx;
                                y1 = y - hy;
                            }
                            // (xx, yy) is where the line through (x0, y0) along the row step meets
                            // the branch line.
                            TGsGlobal.LineCrossPoint(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y, x0, y0, x0 + lx, y0 + hy, ref xx, ref yy);
                            // nAngle is the unfolded branch angle in radians. Projecting onto
                            // (cosA, sinA) gives positions measured along the branch: yy2d for
                            // node1, yy3d for node2, and xxd for the crossing.
                            Single nAngle = TGsGlobal.GetAngle(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y) * 3.1415925f / 180;
                            Single yy2d = 0, yy3d = 0, temp = 0, xxd, cosA, sinA;
                            cosA = (Single)Math.Cos(nAngle);
                            sinA = (Single)Math.Sin(nAngle);
                            yy2d = innerpoint[node1[i]].x * cosA + innerpoint[node1[i]].y * sinA;
                            yy3d = innerpoint[node2[i]].x * cosA + innerpoint[node2[i]].y * sinA;
                            xxd = xx * cosA + yy * sinA;
                            // A branch longer than 0.5 loses 0.25 at each end, so a crossing
                            // sitting right at a node counts as outside the span.
                            if (Math.Abs(yy3d - yy2d) > 0.5F)
                            {
                                yy2d = yy2d + 0.25F;
                                yy3d = yy3d - 0.25F;
                            }
                            Single qx2 = 0, qy2 = 0;
                            // Squared distances decide which end of the stack the leader attaches
                            // to. It is (x0, y0) when the crossing is farther from it than from
                            // (x1, y1); otherwise it is (x1, y1).
                            if ((xx - x0) * (xx - x0) + (yy - y0) * (yy - y0) > (x1 - xx) * (x1 - xx) + (y1 - yy) * (y1 - yy))
                            {
                                // If the crossing lies inside the trimmed span, the arrow sits on
                                // the branch at the crossing.
                                if (xxd >= yy2d && xxd <= yy3d)
                                {
                                    xxx1 = xx;
                                    yyy1 = yy;
                                    xxx2 = x0;
                                    yyy2 = y0;
                                    return 1;
                                }
                                // Outside the span, the arrow point is moved off (x0, y0) by
                                // branchpos[i].h across the folded direction a, minus one row gap.
                                xx1 = x0 - branchpos[i].h * (Single)Math.Sin((a * 3.1415925f / 180)) - ls;
                                yy1 = y0 + branchpos[i].h * (Single)Math.Cos((a * 3.1415925f / 180)) - hs;
                                Single lyy;
                                // lyy is node1's coordinate across the branch, so the point (temp,
                                // lyy) rotated back by nAngle lies on the branch axis.
                                lyy = -innerpoint[node1[i]].x * sinA + innerpoint[node1[i]].y * cosA;
                                // temp starts at the span midpoint and is pulled to within 1 unit
                                // of the end nearer the crossing. For a span of 0..10 the midpoint
                                // is 5. A crossing past 10 gives temp 9, and one before 0 gives
                                // temp 1. Spans of length 2 or less keep the midpoint.
                                temp = 0.5F * (yy2d + yy3d);
                                if (xxd > yy3d)
                                {
                                    if (temp < yy3d - 1)
                                        temp = yy3d - 1;
                                }
                                else if (temp > yy2d + 1)
                                    temp = yy2d + 1;
                                xx2 = temp * cosA - lyy * sinA;
                                yy2 = temp * sinA + lyy * cosA;
                                // (qx2, qy2) is where the line through the arrow point parallel to
                                // the branch meets the normal through the clamped axis point.
                                TGsGlobal.LineCrossPoint(xx1, yy1, xx1 + cosA, yy1 + sinA, xx2, yy2, xx2 - sinA, yy2 + cosA, ref qx2, ref qy2);
                                xxx1 = xx1;
                                yyy1 = yy1;
                                xxx2 = x0;
                                yyy2 = y0;
                                return 2;
                            }
                            else
                            {
                                // This uses the same test with (x1, y1) as the leader end. Here
                                // the fallback arrow is shifted from (x1, y1) the other way by
                                // branchpos[i].h, with no row-gap term.
                                if (xxd >= yy2d && xxd <= yy3d)
                                {
                                    xxx1 = xx;
                                    yyy1 = yy;
                                    xxx2 = x1;
                                    yyy2 = y1;
                                    return 1;
                                }
                                xx1 = x1 + branchpos[i].h * (Single)Math.Sin((a * 3.1415925f / 180));
                                yy1 = y1 - branchpos[i].h * (Single)Math.Cos((a * 3.1415925f / 180));
                                Single lyy = -innerpoint[node1[i]].x * sinA + innerpoint[node1[i]].y * cosA;
                                temp = 0.5F * (yy2d + yy3d);
                                if (xxd > yy3d)
                                {
                                    if (temp < yy3d - 1)
                                        temp = yy3d - 1;
                                }
                                else if (temp > yy2d + 1)
                                    temp = yy2d + 1;
                                xx2 = temp * cosA - lyy * sinA;
                                yy2 = temp * sinA + lyy * cosA;
                                TGsGlobal.LineCrossPoint(xx1, yy1, xx1 + cosA, yy1 + sinA, xx2, yy2, xx2 - sinA, yy2 + cosA, ref qx2, ref qy2);
                                xxx1 = xx1;
                                yyy1 = yy1;
                                xxx2 = x1;
                                yyy2 = y1;
                                return 2;
                            }
                        }
                    }
                    else//不平行
                    {
                        // When the text is not parallel, (xx, yy) is the foot of the perpendicular
                        // from (x, y) to the branch, because (−sin a, cos a) is normal to
                        // direction a.
                        x0 = x;
                        y0 = y;
                        TGsGlobal.LineCrossPoint(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y,
                            x0, y0, x0 - (Single)Math.Sin(a * 3.1415925f / 180), y0 + (Single)Math.Cos(a * 3.1415925f / 180), ref xx, ref yy);
                        //相交  考虑角度超过0-90度的情况
                        x0 = x + 0.5F * branchpos[i].l;
                        // (x0, y0) is the label centre for a label of size branchpos[i].l by
                        // branchpos[i].h.
                        y0 = y + 0.5F * branchpos[i].h;
                        Single qx, qy;
                        // For branches within 45° of 90° or 270°, the centre's x is compared with
                        // the foot. If the centre is at or past the foot, the leader ends at (x +
                        // l, y) and the arrow starts LINEOFF before x. Otherwise the leader ends
                        // at (x, y) and the arrow starts LINEOFF past x + l.
                        if (Math.Abs(a - 90) < 45 || Math.Abs(a - 270) < 45)
                        {
                            if (x0 >= xx)
                            {
                                x1 = x + branchpos[i].l;
                                y1 = y;
                                qx = x - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                qy = y;
                            }
                            else
                            {
                                x1 = x;
                                y1 = y;
                                qx = x + branchpos[i].l + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                qy = y;
                            }
                        }
                        else
                        {
                            // For flatter branches, y is compared instead. If the centre is at or
                            // past the foot in y, the leader ends at y + h and the arrow starts at
                            // (x, y). Otherwise the leader ends LINEOFF past y and the arrow
                            // starts LINEOFF past y + h.
                            if (y0 >= yy)
                            {
                                x1 = x;
                                y1 = y + branchpos[i].h;
                                qx = x;
                                qy = y;
                            }
                            else
                            {
                                x1 = x;
                                y1 = y + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                qx = x;
                                qy = y + branchpos[i].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            }
                            // qx, x1 and the foot xx all move by the same LINEOFF·proportion
                            // toward smaller x, so they keep their relative placement.
                            qx = qx - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            x1 = x1 - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            xx = xx - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                        }
                        // This is the same projection onto the unfolded branch direction as the
                        // parallel case. Here yy2 holds node1's position until it is overwritten
                        // by the clamped axis point.
                        Single nAngle = TGsGlobal.GetAngle(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y) * 3.1415925f / 180;
                        Single yy3, temp, qx2 = 0, yy4, qy2 = 0, xxd, cosA, sinA;
                        cosA = (Single)Math.Cos(nAngle);
                        sinA = (Single)Math.Sin(nAngle);
                        yy2 = innerpoint[node1[i]].x * cosA + innerpoint[node1[i]].y * sinA;
                        yy3 = innerpoint[node2[i]].x * cosA + innerpoint[node2[i]].y * sinA;
                        xxd = xx * cosA + yy * sinA;
                        if (Math.Abs(yy3 - yy2) > 0.5F)
                        {
                            yy2 = yy2 + 0.25F;
                            yy3 = yy3 - 0.25F;
                        }
                        if (xxd >= yy2 && xxd <= yy3)
                        {
                            // Within 5° of an axis angle, the arrow lands on the foot (xx, yy).
                            // Otherwise it starts at (qx, qy).
                            if (Math.Abs(a) < 5 || Math.Abs(a - 90) < 5 || Math.Abs(a - 180) < 5 || Math.Abs(a - 360) < 5)
                            {
                                xxx1 = xx;
                                yyy1 = yy;
                                xxx2 = x1;
                                yyy2 = y1;
                                return 1;
                            }
                            else
                            {
                                // (xx2, yy2) becomes the crossing of the branch with the normal
                                // through (qx, qy).
                                TGsGlobal.LineCrossPoint(innerpoint[node1[i]].x, innerpoint[node1[i]].y, innerpoint[node2[i]].x, innerpoint[node2[i]].y,
                                    qx, qy, qx - sinA, qy + cosA, ref xx2, ref yy2);
                                xxx1 = qx;
                                yyy1 = qy;
                                xxx2 = x1;
                                yyy2 = y1;
                                return 1;
                            }
                        }
                        // yy4 is node1's coordinate across the branch. Combined with temp, clamped
                        // as in the parallel case, it places (xx2, yy2) on the branch axis.
                        yy4 = -innerpoint[node1[i]].x * sinA + innerpoint[node1[i]].y * cosA;
                        temp = 0.5F * (yy2 + yy3);
                        if (xxd > yy3)
                        {
                            if (temp < yy3 - 1)
                                temp = yy3 - 1;
                        }
                        else if (temp > yy2 + 1)
                            temp = yy2 + 1;
                        xx2 = temp * cosA - yy4 * sinA;
                        yy2 = temp * sinA + yy4 * cosA;

                        // (qx2, qy2) is where the line through (qx, qy) parallel to the branch
                        // meets the normal through (xx2, yy2).
                        TGsGlobal.LineCrossPoint(qx, qy, qx + cosA, qy + sinA, xx2, yy2, xx2 - sinA, yy2 + cosA, ref qx2, ref qy2);
                        xxx1 = qx;
                        yyy1 = qy;
                        xxx2 = x1;
                        yyy2 = y1;
                        return 2;
                    }

                }
            }
            // This point is reached when GBBranch[i] is null or the display filter rejects the
            // label.
            return 0;
        }
        /// <summary>
        /// Draws a straight leader from the stored point (AColx[i], AColy[i]) to a corner point of
        /// the label, whose origin is (x, y) and size AColnum[i].l by AColnum[i].h. There is no
        /// result, so a line is always produced.
        /// </summary>
        public void GetAColNoLine(short i, float x, float y, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2)
        {
            //计算编号点
            Single ls = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            Single x2, y2;
            // The label centre is compared with the stored point on each axis. For example, x = 10
            // and l = 4 give a centre of 12. With AColx = 11 the centre is at or past the point,
            // so the end takes x = 10; otherwise it would take x + l = 14.
            if (x + 0.5F * AColnum[i].l >= AColx[i])
            {
                if (y + 0.5F * AColnum[i].h >= AColy[i])
                {
                    x2 = x;
                    y2 = y;
                    if (AColnum[i].m_chLineNum > 0)
                    {
                        Single d = AColnum[i].m_pfLs[AColnum[i].m_chLineNum - 1];
                    }
                    else
                    {
                        Single d = AColnum[i].l;
                    }
                }
                else
                {
                    // When the centre has smaller y than the point, the end moves past y + h by
                    // one row gap plus LINEOFF, both scaled by proportion.
                    x2 = x;
                    y2 = y + AColnum[i].h + ls * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    y2 = y2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    if (AColnum[i].m_chLineNum > 0)
                    {
                        Single d = AColnum[i].m_pfLs[0];
                    }
                    else
                    {
                        Single d = AColnum[i].l;
                    }
                }
            }
            else
            {
                if (y + 0.5F * AColnum[i].h >= AColy[i])
                {
                    x2 = x + AColnum[i].l;
                    y2 = y;
                    Single d = AColnum[i].l;

                }
                else
                {
                    x2 = x + AColnum[i].l;
                    y2 = y + AColnum[i].h + ls * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    y2 = y2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    if (AColnum[i].m_chLineNum > 0)
                    {
                        Single d = AColnum[i].m_pfLs[0];
                    }
                    else
                    {
                        Single d = AColnum[i].l;
                    }
                }
            }
            // The arrow is placed at the stored point, and the leader end at the chosen label
            // point.
            xxx1 = AColx[i];
            yyy1 = AColy[i];
            xxx2 = x2;
            yyy2 = y2;
        }

    }

}
