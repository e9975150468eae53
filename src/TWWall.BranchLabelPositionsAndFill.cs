/*
 * Places the per-branch interval marks and number labels of a wall and the number labels of its
 * embedded columns, and fills each branch with a shadow pattern. Positions along the wall axis
 * arrive as a list XY of axis coordinates measured from an origin (x0, y0) at angle angl.
 * InsertLc2 adds projected extra-line end points to such a list, DelBranchInterval flags segments
 * of it with -100, and FormBranchPos turns each segment into world points on a line offset from
 * the wall face before handing it to ModBranchPos or ModBranchPosForLc. Those two rewrite the
 * matching brinterval entry, found by comparing branch end points in innerpoint through
 * node1/node2 within 0.1, and FillBranch reads brinterval to build its fill rectangles.
 * ShortBranchNoPos and ShortAColNoPos pull label rectangles back toward their anchors, while
 * OrderCJDensity searches for an offset at which an embedded column's mark no longer overlaps.
 */
using System;

namespace PrivoNia
{
    public partial class TWWall : TColumnWall
    {
        //洞口处的附加线，考虑附加线宽度
        public bool InsertLc2(float x1, float y1, float x2, float y2,
                              float xx0, float yy0,
                              ref short oNumXY, float[] XY,
                              float an, sbyte[] chFlags, sbyte chFlag)
        {
            // Projects both ends of the segment onto the axis through (xx0, yy0) at angle an
            // (degrees), so di1 and dj1 are axis coordinates comparable with the entries of XY.
            // The method returns true in every case; its only output is what InsertXY writes into
            // oNumXY, XY and chFlags.
            float c1, s1;
            float di1, dj1, di2;
            short i;

            c1 = (float)Math.Cos(an * 3.1415926f / 180.0f);
            s1 = (float)Math.Sin(an * 3.1415926f / 180.0f);
            di1 = (x1 - xx0) * c1 + (y1 - yy0) * s1;
            dj1 = (x2 - xx0) * c1 + (y2 - yy0) * s1;

            for (i = 0; i < m_oLcNum; ++i) //计算洞口处附加线的交叉点  
            {
                //如果这个线段和线段 m_pLcStart[i],m_pLcEnd[i]相交就处理
                Boolean bRead;
                // For each extra line i, LineThrough is given the axis (origin and angle), that
                // line's width m_pfLcB[i] and its two end points. The line is projected, and
                // possibly inserted, only when this returns true.
                if (TGsGlobal.WStates.GraphGroup.LineThrough(xx0, yy0, an,
                                                             m_pfLcB[i],
                                                             m_pLcStart[i].x,
                                                             m_pLcStart[i].y,
                                                             m_pLcEnd[i].x,
                                                             m_pLcEnd[i].y, false))
                {
                    // Only the end point of the extra line is projected here; its start point is
                    // considered later, and only in mode 10.
                    di2 = (m_pLcEnd[i].x - xx0) * c1 + (m_pLcEnd[i].y - yy0) * s1;
                    bRead = false;
                    // The axis can run either way: when di1 > dj1 the open range tested is (dj1,
                    // di1). For example, di1 = 5 and dj1 = 1 accept di2 = 3 but not di2 = 1 or 6;
                    // end points equal to di1 or dj1 are excluded by the strict comparisons.
                    if (di1 > dj1) //轴线从右向左画的情况
                    {
                        if (di2 < di1 && di2 > dj1)
                        {
                            // InsertXY receives the new axis coordinate, the running count by
                            // reference, the position and flag arrays, the flag to tag it with and
                            // a 0.01 tolerance.
                            TGsGlobal.WStates.GraphGroup.InsertXY(di2, ref oNumXY, XY, chFlags, chFlag, 0.01f);
                            bRead = true;
                        }
                    }
                    else
                    {
                        if (di2 > di1 && di2 < dj1)
                        {
                            TGsGlobal.WStates.GraphGroup.InsertXY(di2, ref oNumXY, XY, chFlags, chFlag, 0.01f);
                            bRead = true;
                        }
                    }
                    // In mode 10 the start point of the same extra line is added too, but only if
                    // its end point was inserted, so both ends of a crossing line reach XY as a
                    // pair. The start point itself is not range-checked against the segment.
                    if (chFlag == 10) //开洞模式
                    {
                        if (bRead)
                        {
                            di2 = (m_pLcStart[i].x - xx0) * c1 + (m_pLcStart[i].y - yy0) * s1;
                            TGsGlobal.WStates.GraphGroup.InsertXY(di2, ref oNumXY, XY, chFlags, chFlag, 0.01f);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the force-branch entries whose i1 or i2 equals oInnerNo and returns false as soon
        /// as a second one is found. Zero or one match, a null WallForce, or a non-positive numQas
        /// all give true, and an entry with both ends equal to oInnerNo counts once. Example: i1 =
        /// {3, 5, 7}, i2 = {5, 3, 9} with oInnerNo 5 matches entries 0 and 1, so the result is
        /// false.
        /// </summary>
        public Boolean OnlyOneBranch(short oInnerNo)
        {
            short i, k;
            if (WallForce != null)
            {
                if (WallForce.numQas <= 0)
                {
                    return true;
                }
                for (i = k = 0; i < WallForce.numQas; i++)
                {
                    if (WallForce.i1[i] == oInnerNo || WallForce.i2[i] == oInnerNo)
                    {
                        // k holds the number of matches already seen, so a match found while k is
                        // 1 is the second one.
                        if (k == 1)
                        {
                            return false;
                        }
                        k++;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the index of the first embedded column whose outline contains (x, y), or -1 when
        /// none does. A null GBACol entry (a column number not found on load) is skipped.
        /// </summary>
        public short OnAColForNo(float x, float y)
        {
            for (short j = 0; j < numacol; j++)
            {
                if (GBACol[j] == null) continue;
                float c1, s1;
                // Type 2 columns are tested in a frame rotated by AColangle; every other type uses
                // the angle minus 90 degrees, which swaps their local axes relative to type 2.
                if (GBACol[j].type == 2)
                {
                    c1 = (float)Math.Cos(AColangle[j] * 3.1415926f / 180.0f);
                    s1 = (float)Math.Sin(AColangle[j] * 3.1415926f / 180.0f);
                }
                else
                {
                    c1 = (float)Math.Cos((AColangle[j] - 90) * 3.1415926f / 180.0f);
                    s1 = (float)Math.Sin((AColangle[j] - 90) * 3.1415926f / 180.0f);
                }
                // di1 and dj1 are (x, y) relative to the column position, rotated into that frame:
                // di1 runs along the rotated x direction and dj1 across it. This is the form
                // OnGraph is given.
                float di1 = (x - AColx[j]) * c1 + (y - AColy[j]) * s1;
                float dj1 = -(x - AColx[j]) * s1 + (y - AColy[j]) * c1;
                Boolean bWall;
                // An AColdc of 1 is passed to OnGraph as a true wall flag; any other value passes
                // false.
                if (AColdc[j] == 1)
                {
                    bWall = true;
                }
                else
                {
                    bWall = false;
                }
                // The loop returns on the first hit, so where outlines overlap the lower index
                // wins.
                if (GBACol[j].OnGraph(di1, dj1, bWall, AColangle[j]))
                {
                    return j;
                }
            }
            return (short)(-1);
        }

        /// <summary>
        /// Marks chFlags[k-1] with -100 for each segment [XY[k-1], XY[k]] that lies inside one of
        /// the listed force branches and straddles the midpoint of that branch's current interval
        /// mark. Only chFlags is written and the method always returns true; with fewer than two
        /// positions there is no segment to test.
        /// </summary>
        public Boolean DelBranchInterval(short oBranchNum, short[] oBranchs, float x0, float y0,
                                         short numxy, float[] XY, float angl, sbyte[] chFlags)
        {
            if (numxy < 2)
            {
                return true;
            }
            int i, j, k;
            float di1, dj1, x1, x2;
            float c1 = (float)Math.Cos(angl * 3.1415926f / 180.0f);
            float s1 = (float)Math.Sin(angl * 3.1415926f / 180.0f);

            // Segments with either end flagged 2 are skipped. With a null chFlags every segment is
            // examined, though nothing is then recorded.
            for (k = 1; k < numxy; k++)
            {
                if (chFlags == null || (chFlags[k] != 2 && chFlags[k - 1] != 2))
                {
                    x1 = XY[k - 1];
                    x2 = XY[k];
                    // oBranchs[i] indexes WallForce.i1/i2, whose values in turn index innerpoint,
                    // giving the two end points of that force branch.
                    for (i = 0; i < oBranchNum; i++)
                    {
                        //本墙分支两端点坐标
                        float posX1 = innerpoint[WallForce.i1[oBranchs[i]]].x;
                        float posY1 = innerpoint[WallForce.i1[oBranchs[i]]].y;
                        float posX2 = innerpoint[WallForce.i2[oBranchs[i]]].x;
                        float posY2 = innerpoint[WallForce.i2[oBranchs[i]]].y;

                        // Both branch ends are projected onto the axis through (x0, y0) at angl,
                        // in the same frame as the XY positions.
                        di1 = (posX1 - x0) * c1 + (posY1 - y0) * s1;
                        dj1 = (posX2 - x0) * c1 + (posY2 - y0) * s1;
                        // The segment must sit strictly inside the branch span with a 0.01 margin
                        // at each end, in either orientation. For example, a span given as 2..8 or
                        // as 8..2 accepts the segment 3..6, but not 1..6 or 3..8.
                        if (
                            (x1 > (di1 + 0.01f) && x2 < (dj1 - 0.01f)) ||
                            (x1 > (dj1 + 0.01f) && x2 < (di1 - 0.01f)))
                        {
                            // The force branch is matched to this wall's branch j when both end
                            // points agree with innerpoint[node1[j]] and innerpoint[node2[j]]
                            // within 0.1 in x and y, in either order. Every matching j is checked,
                            // not only the first.
                            for (j = 0; j < numqas; j++)
                            {
                                if (
                                    //轴线方向相同情况
                                    Math.Abs(posX1 - innerpoint[node1[j]].x) < 0.1f &&
                                    Math.Abs(posY1 - innerpoint[node1[j]].y) < 0.1f &&
                                    Math.Abs(posX2 - innerpoint[node2[j]].x) < 0.1f &&
                                    Math.Abs(posY2 - innerpoint[node2[j]].y) < 0.1f
                                    ||
                                    //轴线方向相反情况
                                    Math.Abs(posX2 - innerpoint[node1[j]].x) < 0.1f &&
                                    Math.Abs(posY2 - innerpoint[node1[j]].y) < 0.1f &&
                                    Math.Abs(posX1 - innerpoint[node2[j]].x) < 0.1f &&
                                    Math.Abs(posY1 - innerpoint[node2[j]].y) < 0.1f
                                )
                                {
                                    // The current interval mark brinterval[j] is projected onto
                                    // the same axis and its midpoint taken. A segment whose ends
                                    // lie strictly on opposite sides of that midpoint flags its
                                    // start index. Example: a mark projected to 2 and 6 gives
                                    // midpoint 4, so segment 3..5 is flagged and 4..5 is not.
                                    di1 = (brinterval[j].x1 - x0) * c1 + (brinterval[j].y1 - y0) * s1;
                                    dj1 = (brinterval[j].x2 - x0) * c1 + (brinterval[j].y2 - y0) * s1;
                                    float spirit = 0.5f * (di1 + dj1);
                                    if (((x1 < spirit) && (x2 > spirit)) || ((x1 > spirit) && (x2 < spirit)))
                                    {
                                        if (chFlags != null)
                                        {
                                            chFlags[k - 1] = -100;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Turns each segment between consecutive XY positions into world points on the chosen side
        /// of the wall and passes them to ModBranchPosForLc (when bDelLc is set) or ModBranchPos,
        /// which update the branch interval marks. It returns true in every case, including the
        /// early exits.
        /// </summary>
        public Boolean FormBranchPos(short oBranchNum, short[] oBranchs, float x0, float y0,
                                     float fLeftB, float fRightB,
                                     short numxy, float[] XY, float angl,
                                     float fLeftL, float fRightL, float fMarkRatio,
                                     TColumnWall pColWall, sbyte[] chFlags, Boolean bMoveWallMark, Boolean bDelLc)
        {
            // When branch sizes are drawn (chNoDrawBranchSize not 0), the method carries on
            // regardless of the fill setting. Otherwise it needs a fill pattern name that is
            // neither empty nor the text "null".
            if (TGsGlobal.WStates.ShowParameter.chNoDrawBranchSize == 0)
            {
                if (TGsGlobal.WStates.ShowParameter.szBranchShadowFill.Length <= 0)
                {
                    return true;
                }
                if (TGsGlobal.WStates.ShowParameter.szBranchShadowFill == "null")
                {
                    return true;
                }
            }
            if (numxy < 2)
            {
                return true;
            }
            // The mark goes on the left of the axis when fLeftL is below 0.1, or when fRightL is
            // at least 0.1 and greater than fLeftL; otherwise it goes on the right. Examples:
            // fLeftL 2 with fRightL 3 gives left, fLeftL 3 with fRightL 2 gives right, and both
            // below 0.1 gives left.
            Boolean bLeft = true;
            if (fLeftL < 0.1f)
            {
                bLeft = true;
            }
            else if (fRightL < 0.1f)
            {
                bLeft = false;
            }
            else if (fRightL <= fLeftL)
            {
                bLeft = false;
            }

            sbyte flag = 1;
            if (numxy > 1)
            {
                float dw, y3, x1, y1, x2, y2, x3, y3_old, y3_center, xCenter, yCenter;
                float bExtra = TGsGlobal.WStates.ShowFont.colnumber + 0.001f;
                if (numxy == 2 || flag == 1) //碎步
                {
                    // dw is the gap between the wall face and the mark line, scaled by the canvas
                    // proportion. For example, colnumber 0.003 and proportion 100 give bExtra
                    // 0.004 and dw = (0.004 + 0.0035) * 100 = 0.75, plus another (0.004 + 0.002) *
                    // 100 = 0.6 when bMoveWallMark is set.
                    dw = (bExtra + 0.0035f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                else //折线
                {
                    dw = 0.013f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                if (bMoveWallMark)
                {
                    dw += (bExtra + 0.002f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                // In local axis coordinates the left face lies at +fLeftB and the right face at
                // -fRightB. y3 is the face that the end points use, y3_old lies dw further out,
                // and y3_center is pulled back toward the face by a proportion-scaled amount.
                // Example with fLeftB 0.1, dw 0.75 and proportion 100: y3_old = 0.85 and y3_center
                // = 0.85 - 0.2 = 0.65.
                x3 = -fRightB;
                if (bLeft) //轴线左侧标注尺寸
                {
                    y3 = fLeftB;
                    y3_old = y3 + dw;
                    if (numxy == 2 || flag == 1) //碎步
                    {
                        y3_center = y3_old - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                    else //折线
                    {
                        y3_center = y3_old - 0.007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                }
                else //轴线右侧标注尺寸
                {
                    y3 = x3;
                    y3_old = x3 - dw;
                    if (numxy == 2 || flag == 1) //碎步
                    {
                        y3_center = y3_old + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                    else //折线
                    {
                        y3_center = y3_old + 0.007f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                }
                // A local point (u, v), with u an XY value and v a side offset, maps to world as
                // (u cos - v sin + x0, u sin + v cos + y0). (x1, y1) follows the face and
                // (xCenter, yCenter) follows the centre line of the mark.
                float c1 = (float)Math.Cos(angl * 3.1415926f / 180.0f);
                float s1 = (float)Math.Sin(angl * 3.1415926f / 180.0f);
                x1 = XY[0] * c1 - y3 * s1 + x0;
                y1 = XY[0] * s1 + y3 * c1 + y0;
                xCenter = XY[0] * c1 - y3_center * s1 + x0;
                yCenter = XY[0] * s1 + y3_center * c1 + y0;
                int i;
                // In this mode XY is consumed in pairs: the segments starting at positions 0, 2, 4
                // … go to ModBranchPosForLc and the ones in between are skipped. The running end
                // points still advance every step.
                if (bDelLc)
                {
                    Boolean bWrite = true;
                    for (i = 1; i < numxy; i++)
                    {
                        x2 = XY[i] * c1 - y3 * s1 + x0;
                        y2 = XY[i] * s1 + y3 * c1 + y0;
                        float c3 = XY[i] * c1 - y3_center * s1 + x0;
                        float s3 = XY[i] * s1 + y3_center * c1 + y0;
                        if (bWrite)
                        {
                            // The centre-line points become the mark ends, and the face points the
                            // line ends, of the brinterval entry that gets updated.
                            ModBranchPosForLc(oBranchNum, oBranchs, angl, xCenter, yCenter, c3, s3, x1, y1, x2, y2);
                            bWrite = false;
                        }
                        else
                        {
                            bWrite = true;
                        }
                        x1 = x2;
                        y1 = y2;
                        xCenter = c3;
                        yCenter = s3;
                    }
                }
                else
                {
                    for (i = 1; i < numxy; i++)
                    {
                        x2 = XY[i] * c1 - y3 * s1 + x0;
                        y2 = XY[i] * s1 + y3 * c1 + y0;
                        float c3 = XY[i] * c1 - y3_center * s1 + x0;
                        float s3 = XY[i] * s1 + y3_center * c1 + y0;
                        // A segment is skipped here only when both of its ends carry flag 5; any
                        // other combination, or a null chFlags, goes on to the column-wall test.
                        if (chFlags == null || chFlags[i] != 5 || chFlags[i] != chFlags[i - 1])
                        {
                            // The segment is also skipped when both of its quarter points (one
                            // quarter and three quarters of the way along the centre line) lie on
                            // pColWall, so ModBranchPos is not called for marks inside that column
                            // wall. A null pColWall never causes a skip.
                            if (pColWall == null || !pColWall.OnGraph(0.75f * xCenter + 0.25f * c3, 0.75f * yCenter + 0.25f * s3)
                                || !pColWall.OnGraph(0.25f * xCenter + 0.75f * c3, 0.25f * yCenter + 0.75f * s3))
                            {
                                ModBranchPos(oBranchNum, oBranchs, angl, xCenter, yCenter, c3, s3, x1, y1, x2, y2);
                            }
                        }
                        // The end points of this segment are reused as the start of the next one.
                        x1 = x2;
                        y1 = y2;
                        xCenter = c3;
                        yCenter = s3;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the first listed force branch whose axis span strictly contains the segment (xx3,
        /// yy3)-(xxx3, yyy3), locates the wall branch with the same end points and rewrites its
        /// brinterval entry. x/y receive the centre-line points and m_fLine the face points (xx1,
        /// yy1)-(xxx1, yyy1). It returns false only when no listed branch contains the segment;
        /// once one does, it returns true even if no wall branch matches.
        /// </summary>
        public Boolean ModBranchPos(short oBranchNum, short[] oBranchs, float angl,
                                    float xx3, float yy3, float xxx3, float yyy3,
                                    float xx1, float yy1, float xxx1, float yyy1)
        {
            angl = angl * 3.1415926f / 180.0f;
            float c1 = (float)Math.Cos(angl);
            float s1 = (float)Math.Sin(angl);
            // Both segment ends are projected onto the unit direction of angl with no origin
            // shift. Every span below uses the same projection, so the comparisons between them
            // are unaffected.
            float twx3 = xx3 * c1 + yy3 * s1;
            float twxx3 = xxx3 * c1 + yyy3 * s1;

            for (short j = 0; j < oBranchNum; j++)
            {
                float tex1 = innerpoint[WallForce.i1[oBranchs[j]]].x; 
                float tey1 = innerpoint[WallForce.i1[oBranchs[j]]].y;
                float tex2 = innerpoint[WallForce.i2[oBranchs[j]]].x;
                float tey2 = innerpoint[WallForce.i2[oBranchs[j]]].y;
                float tex3 = tex1 * c1 + tey1 * s1;
                float tey3 = tex2 * c1 + tey2 * s1;

                // Same strict 0.01-margin containment as in DelBranchInterval, accepting either
                // orientation of the branch end points.
                if (twx3 > tex3 + 0.01f && twxx3 < tey3 - 0.01f || twx3 > tey3 + 0.01f && twxx3 < tex3 - 0.01f)
                {
                    // Only the first wall branch whose end points match within 0.1 (in either
                    // order) is updated, after which the method returns.
                    for (short i = 0; i < numqas; i++)
                    {
                        if (
                            Math.Abs(tex1 - innerpoint[node1[i]].x) < 0.1f
                            && Math.Abs(tey1 - innerpoint[node1[i]].y) < 0.1f
                            && Math.Abs(tex2 - innerpoint[node2[i]].x) < 0.1f
                            && Math.Abs(tey2 - innerpoint[node2[i]].y) < 0.1f
                            ||
                            Math.Abs(tex2 - innerpoint[node1[i]].x) < 0.1f
                            && Math.Abs(tey2 - innerpoint[node1[i]].y) < 0.1f
                            && Math.Abs(tex1 - innerpoint[node2[i]].x) < 0.1f
                            && Math.Abs(tey1 - innerpoint[node2[i]].y) < 0.1f)
                        {
                            tex3 = brinterval[i].x1 * c1 + brinterval[i].y1 * s1;
                            tey3 = brinterval[i].x2 * c1 + brinterval[i].y2 * s1;
                            // avg is the midpoint of the current mark, and the update depends on
                            // where the segment lies relative to it.
                            float avg = 0.5f * (tex3 + tey3);
                            // When the segment lies wholly below the midpoint, the mark's lower
                            // end is raised to the segment's second point if that point lies above
                            // it, so the mark shrinks toward the midpoint. Example: mark 0..10
                            // (avg 5) and segment 2..4 give tex3 = 0 < 4, so x1 becomes the second
                            // point and the mark becomes 4..10.
                            if (twx3 < avg && twxx3 < avg)
                            {
                                if (tex3 < avg)
                                {
                                    if (tex3 < twxx3)
                                    {
                                        brinterval[i].x1 = xxx3;
                                        brinterval[i].y1 = yyy3;
                                        brinterval[i].m_fLineX1 = xxx1;
                                        brinterval[i].m_fLineY1 = yyy1;
                                    }
                                }
                                else if (tey3 < twxx3)
                                {
                                    brinterval[i].x2 = xxx3;
                                    brinterval[i].y2 = yyy3;
                                    brinterval[i].m_fLineX2 = xxx1;
                                    brinterval[i].m_fLineY2 = yyy1;
                                }
                            }
                            else if (twx3 > avg && twxx3 > avg)
                            {
                                if (tex3 > avg)
                                {
                                    if (tex3 > twx3)
                                    {
                                        brinterval[i].x1 = xx3;
                                        brinterval[i].y1 = yy3;
                                        brinterval[i].m_fLineX1 = xx1;
                                        brinterval[i].m_fLineY1 = yy1;
                                    }
                                }
                                else if (tey3 > twx3)
                                {
                                    brinterval[i].x2 = xx3;
                                    brinterval[i].y2 = yy3;
                                    brinterval[i].m_fLineX2 = xx1;
                                    brinterval[i].m_fLineY2 = yy1;
                                }
                            }
                            else
                            {
                                // A segment touching or spanning the midpoint replaces both ends
                                // of the mark, and the sign test keeps the mark's direction. For
                                // example, a mark running high to low fed a segment running low to
                                // high gets the segment's second point as x1 and its first as x2.
                                if ((tey3 - tex3) * (twxx3 - twx3) >= 0)
                                {
                                    brinterval[i].x1 = xx3;
                                    brinterval[i].y1 = yy3;
                                    brinterval[i].m_fLineX1 = xx1;
                                    brinterval[i].m_fLineY1 = yy1;
                                    brinterval[i].x2 = xxx3;
                                    brinterval[i].y2 = yyy3;
                                    brinterval[i].m_fLineX2 = xxx1;
                                    brinterval[i].m_fLineY2 = yyy1;
                                }
                                else
                                {
                                    brinterval[i].x1 = xxx3;
                                    brinterval[i].y1 = yyy3;
                                    brinterval[i].m_fLineX1 = xxx1;
                                    brinterval[i].m_fLineY1 = yyy1;
                                    brinterval[i].x2 = xx3;
                                    brinterval[i].y2 = yy3;
                                    brinterval[i].m_fLineX2 = xx1;
                                    brinterval[i].m_fLineY2 = yy1;
                                }
                            }
                            return true;
                        }
                    }
                    // Reached when a listed branch contains the segment but no wall branch matches
                    // its end points; nothing is changed.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Variant of ModBranchPos used for paired positions. After the same containment and branch
        /// matching, it moves only the mark end that falls within the segment's range (0.01
        /// tolerance) onto whichever segment end lies within the mark's current span. It returns
        /// the same values as ModBranchPos.
        /// </summary>
        public Boolean ModBranchPosForLc(short oBranchNum, short[] oBranchs, float angl,
                                         float xx3, float yy3, float xxx3, float yyy3,
                                         float xx1, float yy1, float xxx1, float yyy1)
        {
            angl = angl * 3.1415926f / 180.0f;
            float c1 = (float)Math.Cos(angl);
            float s1 = (float)Math.Sin(angl);
            float twx3 = xx3 * c1 + yy3 * s1;
            float twxx3 = xxx3 * c1 + yyy3 * s1;

            for (short j = 0; j < oBranchNum; j++)
            {
                float tex1 = innerpoint[WallForce.i1[oBranchs[j]]].x;
                float tey1 = innerpoint[WallForce.i1[oBranchs[j]]].y;
                float tex2 = innerpoint[WallForce.i2[oBranchs[j]]].x;
                float tey2 = innerpoint[WallForce.i2[oBranchs[j]]].y;
                float tex3 = tex1 * c1 + tey1 * s1;
                float tey3 = tex2 * c1 + tey2 * s1;
                if (twx3 > tex3 + 0.01f && twxx3 < tey3 - 0.01f ||
                    twx3 > tey3 + 0.01f && twxx3 < tex3 - 0.01f)
                {
                    for (short i = 0; i < numqas; i++)
                    {
                        if (
                            Math.Abs(tex1 - innerpoint[node1[i]].x) < 0.1f &&
                            Math.Abs(tey1 - innerpoint[node1[i]].y) < 0.1f &&
                            Math.Abs(tex2 - innerpoint[node2[i]].x) < 0.1f &&
                            Math.Abs(tey2 - innerpoint[node2[i]].y) < 0.1f
                            ||
                            Math.Abs(tex2 - innerpoint[node1[i]].x) < 0.1f &&
                            Math.Abs(tey2 - innerpoint[node1[i]].y) < 0.1f &&
                            Math.Abs(tex1 - innerpoint[node2[i]].x) < 0.1f &&
                            Math.Abs(tey1 - innerpoint[node2[i]].y) < 0.1f)
                        {
                            tex3 = brinterval[i].x1 * c1 + brinterval[i].y1 * s1;
                            tey3 = brinterval[i].x2 * c1 + brinterval[i].y2 * s1;
                            // The mark's start is tested first, treating twx3..twxx3 as an
                            // increasing range.
                            if (tex3 > twx3 - 0.01f && tex3 < twxx3 + 0.01f)
                            {
                                // The first segment end wins if it lies within the mark span
                                // (either orientation, 0.01 tolerance); otherwise the second end
                                // is tried, and if neither fits the mark is left unchanged.
                                // Example: mark 0..10 and segment -2..3: the start 0 is in range,
                                // -2 is outside the span and 3 is inside, so x1 becomes the second
                                // point, giving 3..10.
                                if (twx3 > tex3 - 0.01f && twx3 < tey3 + 0.01f
                                    || twx3 > tey3 - 0.01f && twx3 < tex3 + 0.01f)
                                {
                                    brinterval[i].x1 = xx3;
                                    brinterval[i].y1 = yy3;
                                    brinterval[i].m_fLineX1 = xx1;
                                    brinterval[i].m_fLineY1 = yy1;
                                }
                                else if (twxx3 > tex3 - 0.01f && twxx3 < tey3 + 0.01f
                                    || twxx3 > tey3 - 0.01f && twxx3 < tex3 + 0.01f)
                                {
                                    brinterval[i].x1 = xxx3;
                                    brinterval[i].y1 = yyy3;
                                    brinterval[i].m_fLineX1 = xxx1;
                                    brinterval[i].m_fLineY1 = yyy1;
                                }
                            }
                            else if (tey3 > twx3 - 0.01f && tey3 < twxx3 + 0.01f)
                            {
                                if (twx3 > tex3 - 0.01f && twx3 < tey3 + 0.01f
                                    || twx3 > tey3 - 0.01f && twx3 < tex3 + 0.01f)
                                {
                                    brinterval[i].x2 = xx3;
                                    brinterval[i].y2 = yy3;
                                    brinterval[i].m_fLineX2 = xx1;
                                    brinterval[i].m_fLineY2 = yy1;
                                }
                                else if (twxx3 > tex3 - 0.01f && twxx3 < tey3 + 0.01f
                                    || twxx3 > tey3 - 0.01f && twxx3 < tex3 + 0.01f)
                                {
                                    brinterval[i].x2 = xxx3;
                                    brinterval[i].y2 = yyy3;
                                    brinterval[i].m_fLineX2 = xxx1;
                                    brinterval[i].m_fLineY2 = yyy1;
                                }
                            }
                            return true;
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For each wall branch whose number label is to be shown, moves the label rectangle
        /// branchpos[i] so that its corner nearest the branch axis is no more than half the branch
        /// width (at least 0.2) from the axis. Nothing changes when the corner is already within
        /// that distance.
        /// </summary>
        public void ShortBranchNoPos()
        {
            float temdw;
            short branch_i;
            float x1, y1;
            float minx1 = 0, miny1 = 0;

            for (branch_i = 0; branch_i < numqas; branch_i++)
            {
                if (GBBranch[branch_i] != null)
                {
                    // && binds tighter than ||, so a branch qualifies when its number is not 1,
                    // when chNoMarkBranchNoIsQ1 is 0, or when section marking is on, its number is
                    // 1 and it is flagged as shown.
                    if (TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1 && GBBranch[branch_i].number == 1 &&
                        m_pchShowGBBranch[branch_i] == 1 ||
                        TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 0 || GBBranch[branch_i].number != 1)
                    {
                        x1 = branchpos[branch_i].x;
                        y1 = branchpos[branch_i].y;
                        // GetAngle gives degrees, which are converted to radians; (-sin, cos) is
                        // then perpendicular to the branch. LineCrossPoint is given the branch
                        // line and that perpendicular through the label origin, and writes the
                        // crossing into (minx1, miny1).
                        float ang = TGsGlobal.GetAngle(innerpoint[node1[branch_i]].x,
                            innerpoint[node1[branch_i]].y,
                            innerpoint[node2[branch_i]].x,
                            innerpoint[node2[branch_i]].y)
                                    * 3.1415926f / 180.0f;
                        TGsGlobal.LineCrossPoint(innerpoint[node1[branch_i]].x,
                            innerpoint[node1[branch_i]].y,
                            innerpoint[node2[branch_i]].x,
                            innerpoint[node2[branch_i]].y,
                            x1, y1,
                            x1 - (float)Math.Sin((double)ang), y1 + (float)Math.Cos((double)ang),
                            ref minx1, ref miny1);
                        //判断角点
                        x1 = branchpos[branch_i].x + 0.5f * branchpos[branch_i].l;
                        // The label centre, compared with that crossing point, picks the corner: a
                        // centre x at or beyond minx1 takes edge x, otherwise x + l; a centre y at
                        // or beyond miny1 takes edge y, otherwise y + h.
                        y1 = branchpos[branch_i].y + 0.5f * branchpos[branch_i].h;
                        //求角点
                        float x0, y0;
                        if (x1 >= minx1)
                        {
                            if (y1 >= miny1)
                            {
                                x0 = branchpos[branch_i].x;
                                y0 = branchpos[branch_i].y;
                            }
                            else
                            {
                                x0 = branchpos[branch_i].x;
                                y0 = branchpos[branch_i].y + branchpos[branch_i].h;
                            }
                        }
                        else if (y1 >= miny1)
                        {
                            x0 = branchpos[branch_i].x + branchpos[branch_i].l;
                            y0 = branchpos[branch_i].y;
                        }
                        else
                        {
                            x0 = branchpos[branch_i].x + branchpos[branch_i].l;
                            y0 = branchpos[branch_i].y + branchpos[branch_i].h;
                        }
                        //计算偏移量
                        float dl = 0.5f * (GBBranch[branch_i].GetB());
                        // The allowed distance is half the branch width from GetB, raised to 0.2
                        // when smaller.
                        if (dl < 0.2f) dl = 0.2f;
                        temdw = dl;
                        float fidl = (float)Math.Sqrt((x0 - minx1) * (x0 - minx1) + (y0 - miny1) * (y0 - miny1));
                        // Because temdw is at least 0.2, fidl is never zero in the division below.
                        // The corner is moved along the line toward the crossing point until it is
                        // temdw away; for example, crossing (0, 0), corner (3, 4) and temdw 0.5
                        // give fidl 5 and a new corner (0.3, 0.4).
                        if (fidl > temdw)
                        {
                            x0 = minx1 + temdw * (x0 - minx1) / fidl;
                            y0 = miny1 + temdw * (y0 - miny1) / fidl;
                            // The rectangle is then shifted so that the same corner that was
                            // measured lands on the new point; l and h keep the label's size
                            // unchanged.
                            if (x1 >= minx1)
                            {
                                if (y1 >= miny1)
                                {
                                    branchpos[branch_i].x = x0;
                                    branchpos[branch_i].y = y0;
                                }
                                else
                                {
                                    branchpos[branch_i].x = x0;
                                    branchpos[branch_i].y = y0 - branchpos[branch_i].h;
                                }
                            }
                            else if (y1 >= miny1)
                            {
                                branchpos[branch_i].x = x0 - branchpos[branch_i].l;
                                branchpos[branch_i].y = y0;
                            }
                            else
                            {
                                branchpos[branch_i].x = x0 - branchpos[branch_i].l;
                                branchpos[branch_i].y = y0 - branchpos[branch_i].h;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same pull-in for embedded-column number labels. The anchor is the column position
        /// (AColx, AColy), the allowed distance is half of GetMinB (at least 0.2), and the label
        /// rectangle AColnum is moved so its nearest corner sits no further than that from the
        /// anchor.
        /// </summary>
        public void ShortAColNoPos()
        {
            float temdw;
            for (short acol_i = 0; acol_i < numacol; acol_i++)
            {
                if (GBACol[acol_i] != null)
                {
                    float x1, y1;
                    float dl = 0.5f * GBACol[acol_i].GetMinB();
                    if (dl < 0.2f) dl = 0.2f;
                    temdw = dl;
                    float minx1 = AColx[acol_i];
                    float miny1 = AColy[acol_i];
                    // Unlike ShortBranchNoPos, the corner is chosen from the label's origin rather
                    // than its centre.
                    x1 = AColnum[acol_i].x;
                    y1 = AColnum[acol_i].y;
                    //求角点
                    float x0, y0;
                    if (x1 >= AColx[acol_i])
                    {
                        if (y1 >= AColy[acol_i])
                        {
                            x0 = AColnum[acol_i].x;
                            y0 = AColnum[acol_i].y;
                        }
                        else
                        {
                            x0 = AColnum[acol_i].x;
                            // The top edge is taken 0.0006 times the canvas proportion beyond the
                            // rectangle height, and the same margin is subtracted again when the
                            // rectangle is rebuilt.
                            y0 = AColnum[acol_i].y + AColnum[acol_i].h + 0.0006f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        }
                    }
                    else if (y1 >= AColy[acol_i])
                    {
                        x0 = AColnum[acol_i].x + AColnum[acol_i].l;
                        y0 = AColnum[acol_i].y;
                    }
                    else
                    {
                        x0 = AColnum[acol_i].x + AColnum[acol_i].l;
                        y0 = AColnum[acol_i].y + AColnum[acol_i].h + 0.0006f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }
                    //计算偏移量
                    float fidl = (float)Math.Sqrt((x0 - minx1) * (x0 - minx1) + (y0 - miny1) * (y0 - miny1));
                    if (fidl > temdw)
                    {
                        x0 = AColx[acol_i] + temdw * (x0 - AColx[acol_i]) / fidl;
                        y0 = AColy[acol_i] + temdw * (y0 - AColy[acol_i]) / fidl;
                        if (x1 >= AColx[acol_i])
                        {
                            if (y1 >= AColy[acol_i])
                            {
                                AColnum[acol_i].x = x0;
                                AColnum[acol_i].y = y0;
                            }
                            else
                            {
                                AColnum[acol_i].x = x0;
                                AColnum[acol_i].y = y0 - (AColnum[acol_i].h + 0.0006f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                            }
                        }
                        else if (y1 >= AColy[acol_i])
                        {
                            AColnum[acol_i].x = x0 - AColnum[acol_i].l;
                            AColnum[acol_i].y = y0;
                        }
                        else
                        {
                            AColnum[acol_i].x = x0 - AColnum[acol_i].l;
                            AColnum[acol_i].y = y0 - (AColnum[acol_i].h + 0.0006f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles each embedded column whose mark is shown (or every column when chOverLap is 3).
        /// If CJOverLap reports an overlap at the current offset, it searches outward for an offset
        /// at which it does not and stores that offset in m_fDensityDeltXs/Ys. A mark that is
        /// already free, or one for which no candidate clears the overlap, keeps its stored offset.
        /// </summary>
        public void OrderCJDensity(sbyte chOverLap)
        {
            short i, k;
            short numTimes = 30;
            short startLeng = 4;
            // The search step is 0.2 * colnumber * proportion for both x and y; for example,
            // colnumber 0.003 and proportion 100 give 0.06.
            float delX = 0.2f * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float delY = delX = 0.2f * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            for (i = 0; i < numacol; i++)
            {
                if (GBACol[i] != null)
                {
                    if (m_pchShowGBACol[i] == 1 || chOverLap == 3)
                    {
                        float preDensityDeltY, preDensityDeltX;
                        Boolean bWall;
                        if (AColdc[i] == 1)
                        {
                            bWall = true;
                        }
                        else
                        {
                            bWall = false;
                        }
                        if (GBACol[i].CJOverLap(AColangle[i], AColx[i] + m_fDensityDeltXs[i], AColy[i] + m_fDensityDeltYs[i], bWall))
                        {
                            // Rings k = 1..29 are tried at a distance of (k + 4) steps, so the
                            // first ring is 5 steps out (0.3 in the example above) and the last 33
                            // steps out (1.98). Each ring tries the four diagonals and then the
                            // four axis directions, and the first free offset ends the search for
                            // that column.
                            for (k = 1; k < numTimes; k++)
                            {
                                // Angles below 45, or within 45 degrees of 180, try the diagonals
                                // in the order (+,+), (-,-), (+,-), (-,+); other angles start with
                                // (+,-) and (-,+).
                                if (AColangle[i] < 45 || Math.Abs(AColangle[i] - 180) < 45)
                                {
                                    preDensityDeltX = (k + startLeng) * delX;
                                    preDensityDeltY = (k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i], AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }

                                    preDensityDeltX = -(k + startLeng) * delX;
                                    preDensityDeltY = -(k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }

                                    preDensityDeltX = (k + startLeng) * delX;
                                    preDensityDeltY = -(k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY,
                                        bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }

                                    preDensityDeltX = -(k + startLeng) * delX;
                                    preDensityDeltY = (k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }
                                }
                                else
                                {
                                    preDensityDeltX = (k + startLeng) * delX;
                                    preDensityDeltY = -(k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }

                                    preDensityDeltX = -(k + startLeng) * delX;
                                    preDensityDeltY = (k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }

                                    preDensityDeltX = (k + startLeng) * delX;
                                    preDensityDeltY = (k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }

                                    preDensityDeltX = -(k + startLeng) * delX;
                                    preDensityDeltY = -(k + startLeng) * delY;
                                    if (!GBACol[i].CJOverLap(AColangle[i],
                                        AColx[i] + preDensityDeltX,
                                        AColy[i] + preDensityDeltY, bWall))
                                    {
                                        m_fDensityDeltXs[i] = preDensityDeltX;
                                        m_fDensityDeltYs[i] = preDensityDeltY;
                                        break;
                                    }
                                }

                                // The axis directions come after the diagonals of the same ring,
                                // in the order +x, -x, +y, -y.
                                preDensityDeltX = (k + startLeng) * delX;
                                preDensityDeltY = 0;
                                if (!GBACol[i].CJOverLap(AColangle[i],
                                    AColx[i] + preDensityDeltX,
                                    AColy[i] + preDensityDeltY, bWall))
                                {
                                    m_fDensityDeltXs[i] = preDensityDeltX;
                                    m_fDensityDeltYs[i] = preDensityDeltY;
                                    break;
                                }

                                preDensityDeltX = -(k + startLeng) * delX;
                                preDensityDeltY = 0;
                                if (!GBACol[i].CJOverLap(AColangle[i],
                                    AColx[i] + preDensityDeltX,
                                    AColy[i] + preDensityDeltY, bWall))
                                {
                                    m_fDensityDeltXs[i] = preDensityDeltX;
                                    m_fDensityDeltYs[i] = preDensityDeltY;
                                    break;
                                }

                                preDensityDeltX = 0;
                                preDensityDeltY = (k + startLeng) * delY;
                                if (!GBACol[i].CJOverLap(AColangle[i],
                                    AColx[i] + preDensityDeltX,
                                    AColy[i] + preDensityDeltY, bWall))
                                {
                                    m_fDensityDeltXs[i] = preDensityDeltX;
                                    m_fDensityDeltYs[i] = preDensityDeltY;
                                    break;
                                }

                                preDensityDeltX = 0;
                                preDensityDeltY = -(k + startLeng) * delY;
                                if (!GBACol[i].CJOverLap(AColangle[i],
                                    AColx[i] + preDensityDeltX,
                                    AColy[i] + preDensityDeltY, bWall))
                                {
                                    m_fDensityDeltXs[i] = preDensityDeltX;
                                    m_fDensityDeltYs[i] = preDensityDeltY;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a shadow-filled rectangle over each wall branch on the named fill layer, spanning
        /// the branch's interval mark along the axis and the branch's width across it. Nothing is
        /// drawn when the fill pattern name is empty or the text "null".
        /// </summary>
        public void FillBranch()
        {
            if (TGsGlobal.WStates.ShowParameter.szBranchShadowFill.Length <= 0)
            {
                return;
            }
            if (TGsGlobal.WStates.ShowParameter.szBranchShadowFill == "null")
            {
                return;
            }
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("墙身填充");
            short i;
            float ang, xm, ym, x1, y1, di, dj, sinx, cosy;
            var dnode = node1;
            TBranch pbr;
            TLinkedListNode<TLine> plinet;
            TCoord[] p = new TCoord[4];
            for (i = 0; i < numqas; ++i)
            {
                // The branch is looked up by the midpoint of its end points in innerpoint;
                // branches for which OnBranch returns null are skipped.
                xm = 0.5f * (innerpoint[dnode[i]].x + innerpoint[node2[i]].x);
                ym = 0.5f * (innerpoint[dnode[i]].y + innerpoint[node2[i]].y);
                plinet = OnBranch(xm, ym);
                if (plinet != null)
                {
                    pbr = (TBranch)plinet.Value;
                    var bWide = pbr.GetWide();
                    xm = 0.5f * (pbr.x1 + pbr.x2);
                    ym = 0.5f * (pbr.y1 + pbr.y2);
                    // Angles in (92, 272] are turned by 180 degrees and wrapped below 360, so 200
                    // becomes 20, 272 becomes 92 and 92 stays as it is.
                    ang = TGsGlobal.GetAngle(pbr.x1, pbr.y1, pbr.x2, pbr.y2);
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180;
                        if (ang >= 360) ang -= 360;
                    }
                    // GetIntervalPoint gives the mark's two end points as (x1, y1) and (di, dj).
                    // Reversing the angle above leaves the rectangle itself unchanged and only
                    // swaps the order of its side points.
                    brinterval[i].GetIntervalPoint(out x1, out y1, out di, out dj);

                    cosy = (float)Math.Cos(ang * 3.1415926f / 180.0f);
                    sinx = (float)Math.Sin(ang * 3.1415926f / 180.0f);
                    // Both points are projected onto the line through the branch midpoint at angle
                    // ang and placed back on that line, so the rectangle is centred on the branch
                    // axis even when the mark points lie off it.
                    float n1 = (x1 - xm) * cosy + (y1 - ym) * sinx;
                    float nj = (di - xm) * cosy + (dj - ym) * sinx;
                    x1 = xm + n1 * cosy;
                    y1 = ym + n1 * sinx;
                    di = xm + nj * cosy;
                    dj = ym + nj * sinx;

                    // Each point is offset by half of bWide to either side along (-sin, cos),
                    // giving the four corners in order around the rectangle: both sides at the
                    // first point, then the opposite order at the second.
                    p[0].x = x1 - 0.5f * bWide * sinx;
                    p[0].y = y1 + 0.5f * bWide * cosy;
                    p[1].x = x1 + 0.5f * bWide * sinx;
                    p[1].y = y1 - 0.5f * bWide * cosy;
                    p[2].x = di + 0.5f * bWide * sinx;
                    p[2].y = dj - 0.5f * bWide * cosy;
                    p[3].x = di - 0.5f * bWide * sinx;
                    p[3].y = dj + 0.5f * bWide * cosy;

                    // ShadowPoly receives the angle, the corner count, the corners, the fill
                    // pattern name and scale from ShowParameter, and GRAYWHITE.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(ang, 4, p,
                        TGsGlobal.WStates.ShowParameter.szBranchShadowFill,
                        TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale,
                        TGsGlobal.WStates.GRAYWHITE);
                }
            }
        }
    }
}
