/*
 * Draws two annotations for a column on the shared canvas in TGsGlobal.WStates, converting the
 * column's user coordinates to device coordinates with UserToDevice. ShowZJMark applies only to
 * outline columns with type 5. It collects marker segments along edges flagged in m_pchStretch and
 * offsets each one from its edge. When every segment lies near a multiple of 90° from a base
 * direction, it merges them into one broken line per axis; otherwise it draws each segment on its
 * own. ShowSteel places a leader from a point on the column outline to a text anchor, then writes
 * the longitudinal and hoop reinforcement strings taken from the global Parameter state.
 */
using System;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// Returns false, drawing nothing, unless the column is type 5 with at least four corners.
        /// Otherwise it returns true once any marks have been drawn through MarkInter, including
        /// when no edge produced a segment.
        /// </summary>
        public bool ShowZJMark()                   //标出暗柱上的后浇边界线
        {
            if (type != 5)
                return false;
            if (m_oCornerNum <= 3)
                return false;

            float x1, y1, x2, y2;
            float x, y, xx, yy, dis;
            float delta;
            float angle, bangle, baseAngle;
            int cou = 0;
            // Every edge visited adds at most two segments: an optional length segment and the
            // offset edge itself. With m_oCornerNum edges in total, 2 * m_oCornerNum entries is
            // enough.
            TCoord[] p1 = new TCoord[m_oCornerNum * 2], p2 = new TCoord[m_oCornerNum * 2];
            if (p1 == null || p2 == null)
                return false;

            // delta is a small device-space gap scaled by the canvas proportion. Each marked edge
            // is pushed off its edge by twice this amount, and chNoShowDiscut == 1 removes the
            // gap.
            if (TGsGlobal.WStates.ShowParameter.chNoShowDiscut == 1)
                delta = 0.0f;
            else
                delta = 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            short i, start;
            short next, next2, next3;
            float angle1, angle2, angle3, aa, bb, l1;
            // Edges are indexed by their starting corner. This pass takes the even-indexed edges
            // and the pass below takes the odd ones, so without skips every edge is visited once.
            for (i = 0; i < m_oCornerNum; i += 2)
            {
                start = i;
                // next, next2 and next3 wrap to 0 at m_oCornerNum, so the tests below also work
                // across the last-to-first corner.
                next = (short)(i + 1);
                if (next == m_oCornerNum)
                    next = 0;
                next2 = (short)(next + 1);
                if (next2 == m_oCornerNum)
                    next2 = 0;
                next3 = (short)(next2 + 1);
                if (next3 == m_oCornerNum)
                    next3 = 0;
                angle1 = TGsGlobal.GetAngle(m_pCorner[i].x, m_pCorner[i].y, m_pCorner[next].x, m_pCorner[next].y);
                angle2 = TGsGlobal.GetAngle(m_pCorner[next].x, m_pCorner[next].y, m_pCorner[next2].x, m_pCorner[next2].y);
                angle3 = TGsGlobal.GetAngle(m_pCorner[next2].x, m_pCorner[next2].y, m_pCorner[next3].x, m_pCorner[next3].y);
                // aa is the turn from edge i to edge next, folded into a non-negative angle. A
                // value within 5° of 90 counts as a right-angle turn.
                aa = angle2 - angle1;
                if (aa < 0) aa += 360.0f;
                if (Math.Abs(aa - 90.0f) <= 5.0f)
                {
                    bb = angle3 - angle2;
                    if (bb < 0) bb += 360.0f;
                    if (Math.Abs(bb - 90.0f) <= 5.0f)
                    {
                        // l1 and the value it is compared with are squared lengths, so the 0.01
                        // tolerance applies in squared user units.
                        l1 = (m_pCorner[next].x - m_pCorner[i].x) * (m_pCorner[next].x - m_pCorner[i].x) + (m_pCorner[next].y - m_pCorner[i].y) * (m_pCorner[next].y - m_pCorner[i].y);
                        if (Math.Abs((m_pCorner[next3].x - m_pCorner[next2].x) * (m_pCorner[next3].x - m_pCorner[next2].x) + (m_pCorner[next3].y - m_pCorner[next2].y) * (m_pCorner[next3].y - m_pCorner[next2].y) - l1) < 0.01f)
                        {
                            // Two right-angle turns between equal-length edges i and next2 form a
                            // three-sided notch. Only the far side, starting at next2, is marked,
                            // and i advances past it. Example with 8 corners: i = 0 matches, edge
                            // 2 is used, and the loop resumes at i = 4.
                            start = next2;
                            i += 2;
                        }
                    }
                }
                // The chosen edge runs from corner start to the following corner, and from here on
                // all work is in device coordinates.
                UserToDevice(m_pCorner[start].x, m_pCorner[start].y, out x1, out y1);
                next = (short)(start + 1);
                if (next == m_oCornerNum)
                    next = 0;
                UserToDevice(m_pCorner[next].x, m_pCorner[next].y, out x2, out y2);
                if (m_pchStretch[start] >= 1)
                {
                    // (dis, bangle) is the unit vector at the edge angle minus 90°. For an edge at
                    // angle 0 it is (0, -1).
                    angle = TGsGlobal.GetAngle(x1, y1, x2, y2);
                    dis = (float)Math.Cos((angle - 90.0f) * 3.1415925f / 180.0f);
                    bangle = (float)Math.Sin((angle - 90.0f) * 3.1415925f / 180.0f);
                    float l = 0.0f;
                    // An extra segment for m_pfLcLen is drawn only when tips are off, the Lc
                    // option is on and the length is positive. l is the x-distance between the
                    // device images of (0,0) and (len,0), which gives that length in device units.
                    if (!TGsGlobal.WStates.bShowAColTip && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1 && m_pfLcLen[start] > 0.001f)
                    {
                        float tx, ty, tx1, ty1;
                        UserToDevice(0, 0, out tx, out ty);
                        UserToDevice(m_pfLcLen[start], 0, out tx1, out ty1);
                        l = tx1 - tx;
                        // This segment starts at the edge's start corner and runs l along the
                        // normal.
                        tx1 = x1 + l * dis;
                        ty1 = y1 + l * bangle;
                        p1[cou].x = x1;
                        p1[cou].y = y1;
                        p2[cou].x = tx1;
                        p2[cou].y = ty1;
                        cou++;
                    }
                    // The whole edge is shifted along the normal by 2 * delta + l, so the boundary
                    // line sits past the end of the length segment. Example: l = 0 and delta =
                    // 0.002 * proportion give a shift of 0.004 * proportion.
                    x1 = x1 + (delta * 2 + l) * dis;
                    y1 = y1 + (delta * 2 + l) * bangle;
                    x2 = x2 + (delta * 2 + l) * dis;
                    y2 = y2 + (delta * 2 + l) * bangle;
                }
                // Unflagged edges are recorded unshifted, so every visited edge contributes a
                // segment.
                p1[cou].x = x1;
                p1[cou].y = y1;
                p2[cou].x = x2;
                p2[cou].y = y2;
                cou++;
            }
            // Same procedure as the even pass, including the notch skip, applied to the
            // odd-indexed edges.
            for (i = 1; i < m_oCornerNum; i += 2)
            {
                start = i;
                next = (short)(i + 1);
                if (next == m_oCornerNum)
                    next = 0;
                next2 = (short)(next + 1);
                if (next2 == m_oCornerNum)
                    next2 = 0;
                next3 = (short)(next2 + 1);
                if (next3 == m_oCornerNum)
                    next3 = 0;
                angle1 = TGsGlobal.GetAngle(m_pCorner[i].x, m_pCorner[i].y, m_pCorner[next].x, m_pCorner[next].y);
                angle2 = TGsGlobal.GetAngle(m_pCorner[next].x, m_pCorner[next].y, m_pCorner[next2].x, m_pCorner[next2].y);
                angle3 = TGsGlobal.GetAngle(m_pCorner[next2].x, m_pCorner[next2].y, m_pCorner[next3].x, m_pCorner[next3].y);
                aa = angle2 - angle1;
                if (aa < 0) aa += 360.0f;
                if (Math.Abs(aa - 90.0f) <= 5.0f)
                {
                    bb = angle3 - angle2;
                    if (bb < 0) bb += 360.0f;
                    if (Math.Abs(bb - 90.0f) <= 5.0f)
                    {
                        l1 = (m_pCorner[next].x - m_pCorner[i].x) * (m_pCorner[next].x - m_pCorner[i].x) + (m_pCorner[next].y - m_pCorner[i].y) * (m_pCorner[next].y - m_pCorner[i].y);
                        if (Math.Abs((m_pCorner[next3].x - m_pCorner[next2].x) * (m_pCorner[next3].x - m_pCorner[next2].x) + (m_pCorner[next3].y - m_pCorner[next2].y) * (m_pCorner[next3].y - m_pCorner[next2].y) - l1) < 0.01f)
                        {
                            start = next2;
                            i += 2;
                        }
                    }
                }
                UserToDevice(m_pCorner[start].x, m_pCorner[start].y, out x1, out y1);
                next = (short)(start + 1);
                if (next == m_oCornerNum)
                    next = 0;
                UserToDevice(m_pCorner[next].x, m_pCorner[next].y, out x2, out y2);
                if (m_pchStretch[start] >= 1)
                {
                    angle = TGsGlobal.GetAngle(x1, y1, x2, y2);
                    dis = (float)Math.Cos((angle - 90.0f) * 3.1415925f / 180.0f);
                    bangle = (float)Math.Sin((angle - 90.0f) * 3.1415925f / 180.0f);
                    float l = 0.0f;
                    if (!TGsGlobal.WStates.bShowAColTip && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1 && m_pfLcLen[start] > 0.001f)
                    {
                        float tx, ty, tx1, ty1;
                        UserToDevice(0, 0, out tx, out ty);
                        UserToDevice(m_pfLcLen[start], 0, out tx1, out ty1);
                        l = tx1 - tx;
                        tx1 = x1 + l * dis;
                        ty1 = y1 + l * bangle;
                        p1[cou].x = x1;
                        p1[cou].y = y1;
                        p2[cou].x = tx1;
                        p2[cou].y = ty1;
                        cou++;
                    }
                    x1 = x1 + (delta * 2 + l) * dis;
                    y1 = y1 + (delta * 2 + l) * bangle;
                    x2 = x2 + (delta * 2 + l) * dis;
                    y2 = y2 + (delta * 2 + l) * bangle;
                }
                p1[cou].x = x1;
                p1[cou].y = y1;
                p2[cou].x = x2;
                p2[cou].y = y2;
                cou++;
            }
            if (cou > 0)
            {
                // baseAngle comes from edge 0→1 in user coordinates and is folded to within about
                // 45° of 0. Example: 135 becomes 315, which falls in (272, 317] and becomes 405,
                // wrapped to 45. Likewise 180 becomes 360, wrapped to 0.
                baseAngle = TGsGlobal.GetAngle(m_pCorner[0].x, m_pCorner[0].y, m_pCorner[1].x, m_pCorner[1].y);
                if (baseAngle > 92.0f && baseAngle <= 272.0f)
                {
                    baseAngle += 180.0f;
                    if (baseAngle >= 360.0f)
                        baseAngle -= 360.0f;
                }
                if (baseAngle <= 92.0f && baseAngle > 47.0f)
                {
                    baseAngle -= 90.0f;
                    if (baseAngle < 0)
                        baseAngle += 360.0f;
                }
                if (baseAngle > 272.0f && baseAngle <= 317.0f)
                {
                    baseAngle += 90.0f;
                    if (baseAngle >= 360.0f)
                        baseAngle -= 360.0f;
                }
                // dis and bangle are reused here as the cosine and sine of the folded base
                // direction.
                dis = (float)Math.Cos(baseAngle * 3.1415925f / 180.0f);
                bangle = (float)Math.Sin(baseAngle * 3.1415925f / 180.0f);
                bool bRotate = true;
                // bRotate stays true only when every segment's angle differs from baseAngle by
                // within 5° of 0, 90, 180, 270 or 360. Any other angle falls back to drawing
                // segments one by one.
                for (i = 0; i < cou; i++)
                {
                    angle = TGsGlobal.GetAngle(p1[i].x, p1[i].y, p2[i].x, p2[i].y);
                    angle = Math.Abs(angle - baseAngle);
                    if (angle > 5.0f && Math.Abs(angle - 180.0f) > 5.0f && Math.Abs(angle - 360.0f) > 5.0f && Math.Abs(angle - 90.0f) > 5.0f && Math.Abs(angle - 270.0f) > 5.0f)
                    {
                        bRotate = false;
                        break;
                    }
                }
                if (!bRotate)
                    for (i = 0; i < cou; i++)
                        MarkInter(p1[i].x, p1[i].y, p2[i].x, p2[i].y, null);
                else
                {
                    // Corner extents in a frame rotated by -baseAngle. xx runs along the base
                    // direction and yy across it.
                    float minx = 0.0f, miny = 0.0f, maxx = 0.0f, maxy = 0.0f;
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        UserToDevice(m_pCorner[i].x, m_pCorner[i].y, out x, out y);
                        xx = x * dis + y * bangle;
                        yy = (-x * bangle + y * dis);
                        if (i == 0)
                        {
                            minx = xx; maxx = xx; miny = yy; maxy = yy;
                        }
                        else
                        {
                            if (minx > xx) minx = xx;
                            if (maxx < xx) maxx = xx;
                            if (miny > yy) miny = yy;
                            if (maxy < yy) maxy = yy;
                        }
                    }
                    // tmpx receives the projected endpoint coordinates through InsertXY, with hnum
                    // as the count. Each qualifying segment offers two values, and the buffer
                    // holds 200.
                    float[] tmpx = new float[200];
                    float maxcy = 0.0f, mincy = 0.0f;
                    float scy;
                    short hnum = 0;
                    bool bmark = false;

                    // First axis: segments roughly perpendicular to the base. scy is the smallest
                    // along-base coordinate of the outline, and it decides which side the merged
                    // line is drawn on.
                    scy = minx;
                    for (i = 0; i < cou; i++)
                    {
                        angle = TGsGlobal.GetAngle(p1[i].x, p1[i].y, p2[i].x, p2[i].y);
                        angle = Math.Abs(angle - baseAngle);
                        if (Math.Abs(angle - 90.0f) < 5.0f || Math.Abs(angle - 270.0f) < 5.0f)
                        {
                            // For these segments, y is the along-base coordinate (the same as xx
                            // above) and x is the negated across-base coordinate. Only x goes into
                            // tmpx, while y tracks where the segments sit.
                            x = p1[i].x * bangle - p1[i].y * dis;
                            y = p1[i].x * dis + p1[i].y * bangle;
                            if (hnum == 0)
                            {
                                maxcy = y; mincy = y;
                            }
                            else
                            {
                                if (maxcy < y) maxcy = y;
                                if (mincy > y) mincy = y;
                            }
                            // If any segment starts within 0.01 of the outline's minimum
                            // along-base coordinate, bmark makes the merged line use mincy instead
                            // of maxcy.
                            if (y < scy + 0.01f)
                                bmark = true;
                            TGsGlobal.WStates.GraphGroup.InsertXY(x, ref hnum, tmpx, null, 1, 0.01f);
                            x = p2[i].x * bangle - p2[i].y * dis;
                            y = p2[i].x * dis + p2[i].y * bangle;
                            if (maxcy < y) maxcy = y;
                            if (mincy > y) mincy = y;
                            TGsGlobal.WStates.GraphGroup.InsertXY(x, ref hnum, tmpx, null, 1, 0.01f);
                        }
                    }
                    // At least two collected values are needed to form a span. The chain runs from
                    // tmpx[hnum - 1] to tmpx[0], or the reverse, with one MarkInter call per
                    // neighbouring pair.
                    if (hnum > 1)
                    {
                        if (!bmark)
                        {
                            // These lines invert the projection above. With x' = tmpx and y' =
                            // maxcy, X = x'·sin + y'·cos and Y = -x'·cos + y'·sin recover device
                            // coordinates.
                            x2 = tmpx[hnum - 1] * bangle + maxcy * dis;
                            y2 = -tmpx[hnum - 1] * dis + maxcy * bangle;
                            for (i = (short)(hnum - 2); i >= 0; i--)
                            {
                                x = (float)(tmpx[i] * bangle + maxcy * dis);
                                y = -tmpx[i] * dis + maxcy * bangle;
                                MarkInter(x2, y2, x, y, null);
                                x2 = x;
                                y2 = y;
                            }
                        }
                        else
                        {
                            x2 = tmpx[0] * bangle + mincy * dis;
                            y2 = (float)(-tmpx[0] * dis + mincy * bangle);
                            for (i = 1; i < hnum; i++)
                            {
                                x = tmpx[i] * bangle + mincy * dis;
                                y = -tmpx[i] * dis + mincy * bangle;
                                MarkInter(x2, y2, x, y, null);
                                x2 = x;
                                y2 = y;
                            }
                        }
                    }

                    // Second axis: the same merge for segments roughly parallel to the base. hnum,
                    // bmark and the side reference are reset, and scy becomes the outline's
                    // smallest across-base coordinate.
                    hnum = 0;
                    bmark = false;
                    scy = miny;
                    for (i = 0; i < cou; i++)
                    {
                        angle = TGsGlobal.GetAngle(p1[i].x, p1[i].y, p2[i].x, p2[i].y);
                        angle = Math.Abs(angle - baseAngle);
                        if (angle < 5.0f || Math.Abs(angle - 180.0f) < 5.0f || Math.Abs(angle - 360.0f) < 5.0f)
                        {
                            // Here x is the along-base coordinate (the same as xx) that goes into
                            // tmpx, and y is the across-base coordinate (the same as yy).
                            x = p1[i].x * dis + p1[i].y * bangle;
                            y = -p1[i].x * bangle + p1[i].y * dis;
                            if (hnum == 0)
                            {
                                maxcy = y; mincy = y;
                            }
                            else
                            {
                                if (maxcy < y) maxcy = y;
                                if (mincy > y) mincy = y;
                            }
                            if (y < scy + 0.01f)
                                bmark = true;
                            TGsGlobal.WStates.GraphGroup.InsertXY(x, ref hnum, tmpx, null, 1, 0.01f);
                            x = p2[i].x * dis + p2[i].y * bangle;
                            y = -p2[i].x * bangle + p2[i].y * dis;
                            if (maxcy < y) maxcy = y;
                            if (mincy > y) mincy = y;
                            TGsGlobal.WStates.GraphGroup.InsertXY(x, ref hnum, tmpx, null, 1, 0.01f);
                        }
                    }
                    if (hnum > 1)
                    {
                        // As on the first axis, the line is drawn at maxcy unless bmark is set,
                        // in which case it is drawn at mincy.
                        if (!bmark)
                        {
                            // Inverse rotation back to device space: X = x'·cos - y'·sin and Y =
                            // x'·sin + y'·cos, with y' fixed at maxcy.
                            x2 = tmpx[hnum - 1] * dis - maxcy * bangle;
                            y2 = (float)(tmpx[hnum - 1] * bangle + maxcy * dis);
                            for (i = (short)(hnum - 2); i >= 0; i--)
                            {
                                x = (float)(tmpx[i] * dis - maxcy * bangle);
                                y = (float)(tmpx[i] * bangle + maxcy * dis);
                                MarkInter(x2, y2, x, y, null);
                                x2 = x;
                                y2 = y;
                            }
                        }
                        else
                        {
                            // Same inverse rotation with y' fixed at mincy, drawn from the first
                            // collected value upward.
                            x2 = tmpx[0] * dis - mincy * bangle;
                            y2 = tmpx[0] * bangle + mincy * dis;
                            for (i = 1; i < hnum; i++)
                            {
                                x = (float)(tmpx[i] * dis - mincy * bangle);
                                y = (float)(tmpx[i] * bangle + mincy * dis);
                                MarkInter(x2, y2, x, y, null);
                                x2 = x;
                                y2 = y;
                            }
                        }
                    }
                }

            }
            p1 = null;
            p2 = null;
            return true;
        }
        /// <summary>
        /// Nothing is drawn without a filled region to tag. The remaining parameters are not read
        /// in this body.
        /// </summary>
        public void ShowSteel(Autodesk.Revit.DB.FilledRegion pFilledRegion = null, short oSortNo = 0, short oNum1 = 0, short oNum2 = 0)    //在图上标出配筋
        {
            if (pFilledRegion == null)
            {
                return;
            }

            float x = 0, y = 0, x1 = 0, y1 = 0;
            bool bSet = false;
            TCoord[] p = new TCoord[12];
            short i;
            float scx, scy, tx, ty, rx = 0;
            // width is the label font size in device units. The leader's vertical rise is a
            // multiple of it.
            float width = TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fInter;
            string szS, szT;
            // Each shape branch fills p with outline corners and chooses an anchor (x, y) on the
            // outline, plus a leader end (x1, y1) straight above it in +y. For type 1 the anchor
            // is the (B/2, H/2) corner moved 0.001 * proportion in -x, and the rise is 3 widths.
            if (type == 1)
            {
                UserToDevice(0.5f * B, 0.5f * H, out p[0].x, out p[0].y);
                UserToDevice(-0.5f * B, 0.5f * H, out p[1].x, out p[1].y);
                UserToDevice(-0.5f * B, -0.5f * H, out p[2].x, out p[2].y);
                UserToDevice(0.5f * B, -0.5f * H, out p[3].x, out p[3].y);
                bSet = true;
                x = p[0].x - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                y = p[0].y;
                x1 = x;
                y1 = y + 3 * width;
            }
            else if (type == 2)
            {
                // Six-corner outline. The anchor is the midpoint of p[2] and p[3], with a rise of
                // 4 widths.
                UserToDevice(-0.5f * B1, -0.5f * B, out p[0].x, out p[0].y);
                UserToDevice(H - 0.5f * B1, -0.5f * B, out p[1].x, out p[1].y);
                UserToDevice(H - 0.5f * B1, 0.5f * B, out p[2].x, out p[2].y);
                UserToDevice(0.5f * B1, 0.5f * B, out p[3].x, out p[3].y);
                UserToDevice(0.5f * B1, H1 - 0.5f * B, out p[4].x, out p[4].y);
                UserToDevice(-0.5f * B1, H1 - 0.5f * B, out p[5].x, out p[5].y);
                bSet = true;
                x = 0.5f * (p[2].x + p[3].x);
                y = 0.5f * (p[2].y + p[3].y);
                x1 = x;
                y1 = y + 4 * width;
            }
            else if (type == 3)
            {
                // Eight-corner outline. The anchor sits a quarter of the way from p[3] to p[4] in
                // x, at the mid-height of p[5] and p[6], with a rise of 4.5 widths.
                UserToDevice(-0.5f * B, -0.5f * B1, out p[0].x, out p[0].y);
                UserToDevice(-0.5f * B, -H + 0.5f * B1, out p[1].x, out p[1].y);
                UserToDevice(0.5f * B, -H + 0.5f * B1, out p[2].x, out p[2].y);
                UserToDevice(0.5f * B, -0.5f * B1, out p[3].x, out p[3].y);
                UserToDevice(T2 + 0.5f * B, -0.5f * B1, out p[4].x, out p[4].y);
                UserToDevice(T2 + 0.5f * B, 0.5f * B1, out p[5].x, out p[5].y);
                UserToDevice(-H1 + T2 + 0.5f * B, 0.5f * B1, out p[6].x, out p[6].y);
                UserToDevice(-H1 + T2 + 0.5f * B, -0.5f * B1, out p[7].x, out p[7].y);
                bSet = true;
                x = p[3].x + 0.25f * (p[4].x - p[3].x);
                y = 0.5f * (p[5].y + p[6].y);
                x1 = x;
                y1 = y + 4.5f * width;
            }
            else if (type == 4)
            {
                // Twelve-corner outline. The anchor is p[7] moved 0.001 * proportion in -x, with a
                // rise of 4 widths.
                UserToDevice(-0.5f * B, -0.5f * B1, out p[0].x, out p[0].y);
                UserToDevice(-0.5f * B, -T1 - 0.5f * B1, out p[1].x, out p[1].y);
                UserToDevice(0.5f * B, -T1 - 0.5f * B1, out p[2].x, out p[2].y);
                UserToDevice(0.5f * B, -0.5f * B1, out p[3].x, out p[3].y);
                UserToDevice(T2 + 0.5f * B, -0.5f * B1, out p[4].x, out p[4].y);
                UserToDevice(T2 + 0.5f * B, 0.5f * B1, out p[5].x, out p[5].y);
                UserToDevice(0.5f * B, 0.5f * B1, out p[6].x, out p[6].y);
                UserToDevice(0.5f * B, H - T1 - 0.5f * B1, out p[7].x, out p[7].y);
                UserToDevice(-0.5f * B, H - T1 - 0.5f * B1, out p[8].x, out p[8].y);
                UserToDevice(-0.5f * B, 0.5f * B1, out p[9].x, out p[9].y);
                UserToDevice(-H1 + T2 + 0.5f * B, 0.5f * B1, out p[10].x, out p[10].y);
                UserToDevice(-H1 + T2 + 0.5f * B, -0.5f * B1, out p[11].x, out p[11].y);
                bSet = true;
                x = p[7].x - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                y = p[7].y;
                x1 = x;
                y1 = y + 4 * width;
            }
            else if (m_oCornerNum > 0)
            {
                // For any other type with corners, the anchor starts from the corner with the
                // largest x.
                short maxi = 0;
                float maxx = m_pCorner[0].x;
                float maxy = m_pCorner[0].y;
                for (i = 1; i < m_oCornerNum; i++)
                {
                    // Corners whose x values lie within 0.01 count as tied, and the one with the
                    // larger y wins. Example: (5, 1) and (5.005, 3) resolve to (5.005, 3).
                    if (Math.Abs(maxx - m_pCorner[i].x) < 0.01f)
                    {
                        if (maxy < m_pCorner[i].y)
                        {
                            maxi = i;
                            maxx = m_pCorner[i].x;
                            maxy = m_pCorner[i].y;
                        }
                    }
                    else
                    {
                        if (maxx < m_pCorner[i].x)
                        {
                            maxi = i;
                            maxx = m_pCorner[i].x;
                            maxy = m_pCorner[i].y;
                        }
                    }
                }
                UserToDevice(maxx, maxy, out x, out y);
                // The anchor is moved 0.001 * proportion toward the next corner along the outline,
                // wrapping to 0. It stays put if that corner maps to the same device point.
                maxi++;
                if (maxi == m_oCornerNum)
                    maxi = 0;
                UserToDevice(m_pCorner[maxi].x, m_pCorner[maxi].y, out x1, out y1);
                if (Math.Abs(x1 - x) > 0.01f || Math.Abs(y1 - y) > 0.01f)
                {
                    float angle = TGsGlobal.GetAngle(x, y, x1, y1);
                    x += 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(angle * 3.1415925f / 180.0f);
                    y += 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(angle * 3.1415925f / 180.0f);
                }
                bSet = true;
                x1 = x;
                // This branch uses the tallest leader rise, 5 widths.
                y1 = y + 5 * width;
            }
            // A type outside 1–4 with no corners leaves bSet false, and nothing is drawn.
            if (!bSet) return;
            // (scx, scy) keeps the outline anchor for the leader line. From here x and y become
            // the text position: fInter * proportion to the right of the leader end.
            scx = x;
            scy = y;
            fInter = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            x = x1 + fInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y = y1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0.0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱表字串");
            // Cell[0] holds the longitudinal bar text, and its cell type picks the format. Type 8
            // gives number, grade symbol from GetSteelNo, then diameter. Type 5 gives two such
            // groups joined by "+".
            if (Cell[0] != null)
            {
                szT = "";
                if (Cell[0] != null && Cell[0].GetCellType() == 8)//填充数字
                {
                    Cell[0].SizeToStates();
                    szT = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                }
                else if (Cell[0] != null && Cell[0].GetCellType() == 5)//方框填充符号+数字
                {
                    Cell[0].SizeToStates();
                    szT = string.Format("{0}{1}{2}+{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1,
                              TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type2), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                }
                else if (Cell[0] != null && Cell[0].GetCellType() == 42)//方框填充符号+数字
                {
                    Cell[0].SizeToStates();
                    // Type 42 joins up to ten groups with "+". The first zero count ends the list
                    // and negative counts are skipped. Example: counts {4, -1, 2, 0} give two
                    // groups, for 4 and 2 bars.
                    for (i = 0; i < 10; i++)
                    {
                        if (TGsGlobal.WStates.Parameter.PlusSteels.number[i] == 0)
                            break;
                        if (TGsGlobal.WStates.Parameter.PlusSteels.number[i] > 0)
                        {
                            szS = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.PlusSteels.number[i], TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteels.type[i]), TGsGlobal.WStates.Parameter.PlusSteels.diameter[i]);
                            if (szT.Length > 0)
                                szT += "+";
                            szT += szS;
                        }
                    }
                }
                // Both strings use the same (x, y), differing only in the drawing call. Each
                // call's ty output is kept in rx, taking the larger, and rx sets the length of the
                // horizontal line drawn later.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(x, y, szT, out tx, out ty, 256);
                if (rx < ty) rx = ty;
            }
            if (Cell[1] != null)
            {
                szT = "";
                // Cell[1] holds the hoop text from Density. A non-negative number gives the single
                // form symbol, diameter, "@", interval.
                if (Cell[1] != null && Cell[1].GetCellType() == 9)//方框填充符号+字串+数字
                {
                    Cell[1].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.Density.number >= 0)
                    {
                        // With chShow65 on, a diameter of 6 is written as 6.5 everywhere in this
                        // string, and |number| equal to 6 is written the same way.
                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                            szT = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                        else
                            szT = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                    }
                    else if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1)
                    {
                        // A negative Density.number stands for a second diameter, its absolute
                        // value. With chWallHornToDensity on, each diameter gets its own
                        // "@interval". Example: diameter 8, number -10, interval 100 gives
                        // sym8@100/sym10@100.
                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1)
                        {
                            if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) != 6)
                                szT = string.Format("{0}{1}@{2}/{3}{4}@{5}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval,
                                  TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                            else if (TGsGlobal.WStates.Parameter.Density.diameter != 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                szT = string.Format("{0}{1}@{2}/{3}{4}@{5}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval,
                                  TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                            else if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                szT = string.Format("{0}{1}@{2}/{3}{4}@{5}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval,
                                  TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                            else
                                szT = string.Format("{0}{1}@{2}/{3}{4}@{5}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval,
                                  TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                        }
                        else
                            szT = string.Format("{0}{1}@{2}/{3}{4}@{5}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval,
                                  TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                    }
                    else
                    {
                        // Without that option, the two diameters share one interval, as in
                        // sym8/10@100 for the same example.
                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1)
                        {
                            if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) != 6)
                                szT = string.Format("{0}{1}/{2}@{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                            else if (TGsGlobal.WStates.Parameter.Density.diameter != 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                szT = string.Format("{0}{1}/{2}@{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                            else if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                szT = string.Format("{0}{1}/{2}@{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                            else
                                szT = string.Format("{0}{1}/{2}@{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                        }
                        else
                            szT = string.Format("{0}{1}/{2}@{3}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                    }
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(x, y, szT, out tx, out ty, 256);
                if (rx < ty) rx = ty;
            }

            // The tag is placed at the leader end (x1, y1), the point the text position above is
            // offset from.
            if (pFilledRegion != null)
            {
                TGsGlobal.States.GraphGroup.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView, pFilledRegion, x1, y1, 510);
            }
            // The leader runs from the text point down to the outline anchor, and a horizontal
            // line of length rx runs under the text.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, scx, scy, 256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, x1 + rx, y1, 256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            // These calls undo the pen, group name and font set up earlier in this method, leaving
            // the canvas ready for the next drawing call.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }
    }
}
