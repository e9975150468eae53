/*
 * Helpers for reinforcement layout and for merging GBACol entries. Steel positions and density
 * quadrilaterals live in caller-owned arrays whose used length is a separate count passed by ref;
 * the add and delete helpers fill these arrays or shift entries left within them, and the query
 * helpers read them. Points match when both coordinates differ by less than 0.001, or by less than
 * 0.01 in the density-corner and edge tests. Other methods remove Lc and branch entries from a
 * wall, take maxima of values held by walls and wall-force records, and merge matching entries of
 * GBAColHead into earlier ones before re-sorting and recomputing their maxima.
 */
using System;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        #region TWGraphGroup
        /// <summary>
        /// Counts steel positions that sit on a qualifying density corner. A density qualifies when
        /// it is degenerate (corner 0 equals corner 1) or its flag in pchFHDensitys is 1. A
        /// position is not counted if it also sits on any corner of a non-degenerate density whose
        /// flag is 0. Returns 0 when either count is 0.
        /// </summary>
        public short GetPullSteelNum(short oSteelNum, TCoord[] pSteelPos, short oDensityNum, TCoord[,] pDensityCorner, sbyte[] pchFHDensitys)
        {
            short i, j, k, total;
            total = 0;
            for (i = 0; i < oSteelNum; i++)
            {
                for (j = 0; j < oDensityNum; j++)
                {
                    // Degenerate densities come from AddDensityCorner, which stores corners 0 and
                    // 1 at the start point and corners 2 and 3 at the end point. Testing k < 2
                    // therefore checks the start point only. For AddDensityCorner(0,0,100,0), a
                    // steel at (0,0) can be counted, but a steel at (100,0) is not counted for
                    // that density.
                    if (Math.Abs(pDensityCorner[0, j].x - pDensityCorner[1, j].x) < 0.001 &&
                Math.Abs(pDensityCorner[0, j].y - pDensityCorner[1, j].y) < 0.001)
                    {
                        for (k = 0; k < 2; k++)
                        {
                            if (Math.Abs(pSteelPos[i].x - pDensityCorner[k, j].x) < 0.001 && Math.Abs(pSteelPos[i].y - pDensityCorner[k, j].y) < 0.001)
                            {
                                // Exclusion scan, the same for both density kinds. It looks for a
                                // flag-0, non-degenerate density that has a corner at this steel
                                // position.
                                bool bSame = false;
                                for (short m = 0; m < oDensityNum; m++)
                                {
                                    if (Math.Abs(pDensityCorner[0, m].x - pDensityCorner[1, m].x) < 0.001 &&
                                Math.Abs(pDensityCorner[0, m].y - pDensityCorner[1, m].y) < 0.001)
                                        continue;
                                    else if (pchFHDensitys[m] != 0)
                                        continue;
                                    else
                                    {
                                        for (short n = 0; n < 4; n++)
                                        {
                                            if (Math.Abs(pSteelPos[i].x - pDensityCorner[n, m].x) < 0.001 && Math.Abs(pSteelPos[i].y - pDensityCorner[n, m].y) < 0.001)
                                            {
                                                bSame = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                // This break and the one after total++ leave only the corner loop.
                                // The density loop goes on, so a steel position is counted once
                                // for each qualifying density it touches.
                                if (bSame)
                                    break;
                                total++;
                                break;
                            }
                        }
                    }
                    else if (pchFHDensitys[j] == 1)
                    {
                        // A density flagged 1 is tested on all four corners.
                        for (k = 0; k < 4; k++)
                        {
                            if (Math.Abs(pSteelPos[i].x - pDensityCorner[k, j].x) < 0.001 && Math.Abs(pSteelPos[i].y - pDensityCorner[k, j].y) < 0.001)
                            {
                                bool bSame = false;
                                for (short m = 0; m < oDensityNum; m++)
                                {
                                    if (Math.Abs(pDensityCorner[0, m].x - pDensityCorner[1, m].x) < 0.001 &&
                                Math.Abs(pDensityCorner[0, m].y - pDensityCorner[1, m].y) < 0.001)
                                        continue;
                                    else if (pchFHDensitys[m] != 0)
                                        continue;
                                    else
                                    {
                                        for (short n = 0; n < 4; n++)
                                        {
                                            if (Math.Abs(pSteelPos[i].x - pDensityCorner[n, m].x) < 0.001 && Math.Abs(pSteelPos[i].y - pDensityCorner[n, m].y) < 0.001)
                                            {
                                                bSame = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (bSame)
                                    break;
                                total++;
                                break;
                            }
                        }
                    }
                    else continue;
                }
            }
            return total;
        }

        /// <summary>
        /// Appends a segment as a degenerate density: corners 0 and 1 take the first point, corners
        /// 2 and 3 take the second, and the flag is 0. Nothing checks capacity, so both arrays must
        /// already have a slot at index oDensityNum.
        /// </summary>
        public void AddDensityCorner(float x1, float y1, float x2, float y2,
            ref short oDensityNum, ref TCoord[,] pDensityCorner, ref sbyte[] pchFHDensitys)
        {
            pDensityCorner[0, oDensityNum].x = x1;
            pDensityCorner[0, oDensityNum].y = y1;
            pDensityCorner[1, oDensityNum].x = x1;
            pDensityCorner[1, oDensityNum].y = y1;
            pDensityCorner[2, oDensityNum].x = x2;
            pDensityCorner[2, oDensityNum].y = y2;
            pDensityCorner[3, oDensityNum].x = x2;
            pDensityCorner[3, oDensityNum].y = y2;
            pchFHDensitys[oDensityNum] = 0;
            oDensityNum++;
        }

        /// <summary>
        /// Returns true when both points lie on one edge of a stored density, as judged by
        /// OnLineSeg with the tolerance arguments 0.01 and -0.01. A degenerate density has one
        /// edge, from corner 0 to corner 2. Any other density is tested on its four edges in corner
        /// order. Flags are ignored. Returns false for an empty list.
        /// </summary>
        public bool HadDensity(float x1, float y1, float x2, float y2,
            short oDensityNum, TCoord[,] pDensityCorner)
        {
            for (short i = 0; i < oDensityNum; i++)
            {
                if (Math.Abs(pDensityCorner[0, i].x - pDensityCorner[1, i].x) < 0.001 &&
                    Math.Abs(pDensityCorner[0, i].y - pDensityCorner[1, i].y) < 0.001)
                {
                    if (TGsGlobal.OnLineSeg(x1, y1, pDensityCorner[0, i].x, pDensityCorner[0, i].y,
                        pDensityCorner[2, i].x, pDensityCorner[2, i].y, (float)0.01, (float)(-0.01)) &&
                        TGsGlobal.OnLineSeg(x2, y2, pDensityCorner[0, i].x, pDensityCorner[0, i].y,
                        pDensityCorner[2, i].x, pDensityCorner[2, i].y, (float)0.01, (float)(-0.01)))
                        return true;
                }
                else
                {
                    for (short j = 0; j < 4; j++)
                    {
                        // The edge that starts at corner 3 closes the loop back to corner 0.
                        short next = (short)(j + 1);
                        if (next == 4) next = 0;
                        if (TGsGlobal.OnLineSeg(x1, y1, pDensityCorner[j, i].x, pDensityCorner[j, i].y,
                            pDensityCorner[next, i].x, pDensityCorner[next, i].y, (float)0.01, (float)(-0.01)) &&
                            TGsGlobal.OnLineSeg(x2, y2, pDensityCorner[j, i].x, pDensityCorner[j, i].y,
                            pDensityCorner[next, i].x, pDensityCorner[next, i].y, (float)0.01, (float)(-0.01)))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the point lies within 0.01 on both axes of any corner of any density,
        /// whatever its flag or shape. This tolerance is coarser than the 0.001 used by the steel
        /// helpers.
        /// </summary>
        public bool SamePointInDensity(float x, float y, short oDensityNum, TCoord[,] pDensityCorner)
        {
            for (short i = 0; i < oDensityNum; i++)
            {
                for (short j = 0; j < 4; j++)
                {
                    if (Math.Abs(pDensityCorner[j, i].x - x) < 0.01 &&
                        Math.Abs(pDensityCorner[j, i].y - y) < 0.01)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every stored steel position that matches (x, y) within 0.001. For each match the
        /// tail is shifted left by one and the count is decremented. Slots past the new count keep
        /// their old values.
        /// </summary>
        public void DelSteelPos(float x, float y, ref short oSteelNum, ref TCoord[] pSteelPos)
        {
            for (short index = 0; index < oSteelNum; index++)
            {
                if ((Math.Abs(pSteelPos[index].x - x) < 0.001) &&
                    (Math.Abs(pSteelPos[index].y - y) < 0.001))
                {
                    for (short j = index; j < oSteelNum - 1; j++)
                    {
                        pSteelPos[j].x = pSteelPos[j + 1].x;
                        pSteelPos[j].y = pSteelPos[j + 1].y;
                    }
                    oSteelNum--;
                }
            }
        }

        /// <summary>
        /// Appends (x, y) unless a position within 0.001 already exists, so the list stays free of
        /// near-duplicates. Nothing checks capacity, so pSteelPos must have a slot at index
        /// oSteelNum.
        /// </summary>
        public void AddSteelPos(float x, float y, ref short oSteelNum, ref TCoord[] pSteelPos)
        {
            for (short index = 0; index < oSteelNum; index++)
            {
                if ((Math.Abs(pSteelPos[index].x - x) < 0.001) &&
                    (Math.Abs(pSteelPos[index].y - y) < 0.001))
                    return;
            }
            pSteelPos[oSteelNum].x = x;
            pSteelPos[oSteelNum].y = y;
            oSteelNum++;
        }

        /// <summary>
        /// Removes from the wall every Lc entry, and then every branch entry, whose midpoint OnACol
        /// resolves to exactly pGBACol (reference equality). Each removal shifts all parallel
        /// arrays left together, decrements the count and sets the project modification flags.
        /// </summary>
        public void DelGBBranchOrLc(TWWall pColWall, TGBACol pGBACol)
        {
        L0: for (short i = 0; i < pColWall.m_oLcNum; i++)
            {
                TGBACol c = pColWall.OnACol(pColWall.m_pLcMid[i].x, pColWall.m_pLcMid[i].y);
                if (c != null && pGBACol == c)
                {
                    //删除连梁
                    for (short j = i; j < pColWall.m_oLcNum - 1; j++)
                    {
                        pColWall.m_pLcStart[j].x = pColWall.m_pLcStart[j + 1].x;
                        pColWall.m_pLcStart[j].y = pColWall.m_pLcStart[j + 1].y;
                        pColWall.m_pLcMid[j].x = pColWall.m_pLcMid[j + 1].x;
                        pColWall.m_pLcMid[j].y = pColWall.m_pLcMid[j + 1].y;
                        pColWall.m_pLcEnd[j].x = pColWall.m_pLcEnd[j + 1].x;
                        pColWall.m_pLcEnd[j].y = pColWall.m_pLcEnd[j + 1].y;
                        pColWall.m_pfLcB[j] = pColWall.m_pfLcB[j + 1];
                    }
                    // Jumping back to L0 restarts the for loop at index 0. The entry shifted into
                    // slot i is therefore still tested, and the loop reads the new count.
                    --pColWall.m_oLcNum;
                    TGsGlobal.WStates.Prj.ModWD = true;
                    goto L0;
                }
            }
        L1: for (short i = 0; i < pColWall.numqas; i++)
            {
                // A branch's test point is the midpoint of its two inner points, which it reaches
                // through the node1 and node2 indices.
                float x = 0.5f * (pColWall.innerpoint[pColWall.node1[i]].x +
                    pColWall.innerpoint[pColWall.node2[i]].x);
                float y = 0.5f * (pColWall.innerpoint[pColWall.node1[i]].y +
                    pColWall.innerpoint[pColWall.node2[i]].y);
                TGBACol c = pColWall.OnACol(x, y);
                // On a match, the branch object is removed from GBBranchHead only when OnlyBranch
                // returns true for it. Then branchpos, brinterval, node1, node2 and GBBranch are
                // shifted left in step, so the arrays stay aligned by index.
                if (c != null && pGBACol == c)
                {
                    //删除梁
                    if (OnlyBranch(pColWall.GBBranch[i])) GBBranchHead.Remove(pColWall.GBBranch[i]);
                    for (short j = i; j < pColWall.numqas - 1; j++)
                    {
                        pColWall.branchpos[j].x = pColWall.branchpos[j + 1].x;
                        pColWall.branchpos[j].y = pColWall.branchpos[j + 1].y;
                        pColWall.branchpos[j].h = pColWall.branchpos[j + 1].h;
                        pColWall.branchpos[j].l = pColWall.branchpos[j + 1].l;
                        pColWall.brinterval[j].x1 = pColWall.brinterval[j + 1].x1;
                        pColWall.brinterval[j].y1 = pColWall.brinterval[j + 1].y1;
                        pColWall.brinterval[j].x2 = pColWall.brinterval[j + 1].x2;
                        pColWall.brinterval[j].y2 = pColWall.brinterval[j + 1].y2;
                        pColWall.brinterval[j].interval = pColWall.brinterval[j + 1].interval;
                        pColWall.node1[j] = pColWall.node1[j + 1];
                        pColWall.node2[j] = pColWall.node2[j + 1];
                        pColWall.GBBranch[j] = pColWall.GBBranch[j + 1];
                    }
                    --pColWall.numqas;
                    TGsGlobal.WStates.Prj.ModDD = true;
                    TGsGlobal.WStates.Prj.ModWD = true;
                    // Restarts from index 0 for the same reason as the Lc pass.
                    goto L1;
                }
            }
            return;
        }

        /// <summary>
        /// Counts the GBACol slots, across all w2DWALL walls, that hold this exact reference. A
        /// wall that holds it twice adds 2. Returns 0 for an empty wall list or a null argument.
        /// </summary>
        public short GetAColNum(TGBACol acol)
        {
            short num = 0;
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach (TColumnWall w in ColWallHead)
                {
                    if (w.GetGraphType() == (short)GraphType.w2DWALL)
                    {
                        for (short i = 0; i < w.numacol; i++)
                        {
                            if (w.GBACol[i] != null && w.GBACol[i] == acol) num++;
                        }
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Deletes steel positions lying along the segment from (x1, y1) to (x2, y2). First each
        /// end is pulled inward by 1.5 × fProtect. Then every position is removed that is within
        /// that same distance of the line (by PointToLine1) and gives GetRatio a value above
        /// -0.00001, unless the position matches a density corner within 0.01.
        /// </summary>
        public void DelEndSteel(ref short oSteelNum, ref TCoord[] pSteelPos,
            float x1, float y1, float x2, float y2, float fProtect, short oDensityNum, TCoord[,] pDensityCorner)
        {
            float angle = TGsGlobal.GetAngle(x1, y1, x2, y2);
            float cosa = (float)Math.Cos(angle * 3.1415925f / 180f);
            float sina = (float)Math.Sin(angle * 3.1415925f / 180f);
            // GetAngle's result is treated as degrees here. With fProtect 20, halfsteel and
            // MinDist are both 30. For a segment (0,0)-(1000,0) at angle 0 the ends become (30,0)
            // and (970,0), and steels up to 30 from that line are candidates.
            float halfsteel = 1.5f * fProtect;
            x1 += halfsteel * cosa;
            y1 += halfsteel * sina;
            x2 -= halfsteel * cosa;
            y2 -= halfsteel * sina;
            float MinDist = (float)(1.5 * fProtect);
        L0: for (short i = 0; i < oSteelNum; i++)
            {
                // The second line passed to GetRatio runs through the steel position along the
                // direction (-(y2-y1), x2-x1), which is perpendicular to the shortened segment.
                if (Math.Abs(PointToLine1(pSteelPos[i].x, pSteelPos[i].y, x1, y1, x2, y2)) <= MinDist
                    && TGsGlobal.GetRatio(x1, y1, x2, y2, pSteelPos[i].x, pSteelPos[i].y,
                    pSteelPos[i].x - (y2 - y1), pSteelPos[i].y + x2 - x1) > -0.00001
                    && !SamePointInDensity(pSteelPos[i].x, pSteelPos[i].y, oDensityNum, pDensityCorner))
                {
                    for (short j = i; j < oSteelNum - 1; j++)
                    {
                        pSteelPos[j].x = pSteelPos[j + 1].x;
                        pSteelPos[j].y = pSteelPos[j + 1].y;
                    }
                    --oSteelNum;
                    // Restarting at index 0 after each removal keeps the shifted-in entry from
                    // being skipped.
                    goto L0;
                }
            }
        }

        /// <summary>
        /// Offsets each edge of the closed outline by its own distance and rebuilds every vertex
        /// where adjacent offset edges meet. Edge p runs from corner p to corner p+1, and the last
        /// edge wraps to corner 0. fOutLens is indexed by edge. Results go into a copy so that
        /// every intersection is built from the unmoved corners.
        /// </summary>
        public void ModCornerForOutLen(short numcornerpoint, ref TCoord[] cornerpoint, float[] fOutLens)
        {
            float px = 0;
            float py = 0;
            float p1x = px, p1y = py, p2x = px, p2y = py;

            float sinp, cosp, sinp_, cosp_, tempx1, tempy1, tempx2, tempy2;
            float x1, y1, x2, y2;
            short p1, p2;

            // The working copy has 250 slots, so numcornerpoint must not exceed 250.
            TCoord[] tempcornerpoint = new TCoord[250];

            for (p1 = 0; p1 < numcornerpoint; p1++)
                tempcornerpoint[p1] = cornerpoint[p1];

            for (p1 = 0; p1 < numcornerpoint; p1++)
            {
                if (p1 == numcornerpoint - 1)
                {
                    x1 = cornerpoint[p1].x;
                    y1 = cornerpoint[p1].y;
                    x2 = cornerpoint[0].x;
                    y2 = cornerpoint[0].y;
                }
                else
                {
                    x1 = cornerpoint[p1].x;
                    y1 = cornerpoint[p1].y;
                    x2 = cornerpoint[p1 + 1].x;
                    y2 = cornerpoint[p1 + 1].y;
                }
                // The normal is the edge direction turned by -90 degrees, which is the right side
                // of the edge, and the outside for a counter-clockwise outline. If GetAngle gives
                // 0 for edge (0,0)-(100,0), an offset of 10 moves it to (0,-10)-(100,-10).
                float angle = (TGsGlobal.GetAngle(x1, y1, x2, y2) - 90) * 3.1415925f / 180;
                sinp = (float)Math.Sin(angle);
                cosp = (float)Math.Cos(angle);

                tempx1 = x1 + fOutLens[p1] * cosp;
                tempy1 = y1 + fOutLens[p1] * sinp;
                tempx2 = x2 + fOutLens[p1] * cosp;
                tempy2 = y2 + fOutLens[p1] * sinp;
                // The previous edge of corner 0 is the closing edge from the last corner.
                if (p1 == 0)
                {
                    x1 = cornerpoint[numcornerpoint - 1].x;
                    y1 = cornerpoint[numcornerpoint - 1].y;
                    x2 = cornerpoint[0].x;
                    y2 = cornerpoint[0].y;
                    p2 = (short)(numcornerpoint - 1);
                }
                else
                {
                    x1 = cornerpoint[p1 - 1].x;
                    y1 = cornerpoint[p1 - 1].y;
                    x2 = cornerpoint[p1].x;
                    y2 = cornerpoint[p1].y;
                    p2 = (short)(p1 - 1);
                }
                angle = (TGsGlobal.GetAngle(x1, y1, x2, y2) - 90) * 3.1415925f / 180;
                sinp_ = (float)Math.Sin(angle);
                cosp_ = (float)Math.Cos(angle);
                x1 += fOutLens[p2] * cosp_;
                y1 += fOutLens[p2] * sinp_;
                x2 += fOutLens[p2] * cosp_;
                y2 += fOutLens[p2] * sinp_;

                // If LineCrossPoint reports no crossing, the vertex falls back to the offset
                // endpoint of the current edge.
                if (!TGsGlobal.LineCrossPoint(x1, y1, x2, y2, tempx1, tempy1, tempx2, tempy2, ref p1x, ref p1y))
                {
                    p1x = tempx1;
                    p1y = tempy1;
                }

                // The next edge wraps differently near the end. For the second-last edge the next
                // edge ends at corner 0; for the last edge the next edge is 0→1.
                if (p1 == numcornerpoint - 2)
                {
                    x1 = cornerpoint[p1 + 1].x;
                    y1 = cornerpoint[p1 + 1].y;
                    x2 = cornerpoint[0].x;
                    y2 = cornerpoint[0].y;
                    p2 = (short)(p1 + 1);
                }
                else if (p1 == numcornerpoint - 1)
                {
                    x1 = cornerpoint[0].x;
                    y1 = cornerpoint[0].y;
                    x2 = cornerpoint[1].x;
                    y2 = cornerpoint[1].y;
                    p2 = 0;
                }
                else
                {
                    x1 = cornerpoint[p1 + 1].x;
                    y1 = cornerpoint[p1 + 1].y;
                    x2 = cornerpoint[p1 + 2].x;
                    y2 = cornerpoint[p1 + 2].y;
                    p2 = (short)(p1 + 1);
                }
                angle = (TGsGlobal.GetAngle(x1, y1, x2, y2) - 90) * 3.1415925f / 180;
                sinp_ = (float)Math.Sin(angle);
                cosp_ = (float)Math.Cos(angle);
                x1 += fOutLens[p2] * cosp_;
                y1 += fOutLens[p2] * sinp_;
                x2 += fOutLens[p2] * cosp_;
                y2 += fOutLens[p2] * sinp_;

                if (!TGsGlobal.LineCrossPoint(x1, y1, x2, y2, tempx1, tempy1, tempx2, tempy2, ref p2x, ref p2y))
                {
                    p2x = tempx2;
                    p2y = tempy2;
                }
                // Each new vertex is written twice, once as the end of one edge and once as the
                // start of the next. Both writes intersect the same two offset lines, so they
                // agree unless the fallback applied.
                if (p1 == numcornerpoint - 1)
                {
                    tempcornerpoint[p1].x = p1x;
                    tempcornerpoint[p1].y = p1y;
                    tempcornerpoint[0].x = p2x;
                    tempcornerpoint[0].y = p2y;
                }
                else
                {
                    tempcornerpoint[p1].x = p1x;
                    tempcornerpoint[p1].y = p1y;
                    tempcornerpoint[p1 + 1].x = p2x;
                    tempcornerpoint[p1 + 1].y = p2y;
                }
            }
            // Only the first numcornerpoint entries are copied back.
            for (p1 = 0; p1 < numcornerpoint; p1++)
                cornerpoint[p1] = tempcornerpoint[p1];
        }

        /// <summary>
        /// Returns the largest GetMaxTotalAs value over all w2DWALL walls for this GBACol. It also
        /// sets fCompMaxUv to the largest second output seen, which is reset to 0 first. Both
        /// results stay 0 when there are no walls.
        /// </summary>
        public float GetMaxTotalAs(TGBACol pGBACol, ref float fCompMaxUv)
        {
            float temp;
            float total = 0.0f;
            temp = 0.0f;
            fCompMaxUv = 0.0f;
            if (ColWallHead != null && ColWallHead.First != null)
            {
                float fTemp;
                foreach (TColumnWall w in ColWallHead)
                {
                    if (w.GetGraphType() == (short)GraphType.w2DWALL)
                    {
                        fTemp = ((TWWall)w).GetMaxTotalAs(pGBACol, ref temp);
                        if (total < fTemp) total = fTemp;
                        if (fCompMaxUv < temp) fCompMaxUv = temp;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Collects maxima over the wall-force records that have wall number oWallNo and a layer
        /// inside the currently drawn standard floor. All three outputs start at 0 and stay 0 if
        /// nothing matches.
        /// </summary>
        public void GetMaxAColAs(short oWallNo, short oInnerNo, out float fAas, out float fSATWEAs, out float fUv)
        {
            fAas = fSATWEAs = fUv = 0.0f;
            if (WallForceHead != null && WallForceHead.First != null)
            {
                bool bSATWE = false;
                // When the compute-software name contains either tag, only the per-node values
                // below are used and Aas is ignored.
                if (TGsGlobal.WStates.GraphGroup.szCompSoft.Contains("SATWE")
                    || TGsGlobal.WStates.GraphGroup.szCompSoft.Contains("YJK"))
                    bSATWE = true;
                // geostdfloor holds the last layer of each standard floor. With geostdfloor {3, 7}
                // and stdlayer 2, the range is layers 4 to 7; with stdlayer 1 it is 1 to 3.
                short stdlayer;
                if (TGsGlobal.WStates.DrawWindow.stdlayer == 1)
                    stdlayer = 1;
                else
                    stdlayer = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor
                        [TGsGlobal.WStates.DrawWindow.stdlayer - 2] + 1);

                short endlayer = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor
                    [TGsGlobal.WStates.DrawWindow.stdlayer - 1];
                foreach (TWallForce w in WallForceHead)
                {
                    if (w.number == oWallNo && w.layer >= stdlayer && w.layer <= endlayer)
                    {
                        // Aas values at or below 0.0001 are ignored.
                        if (!bSATWE && w.Aas[oInnerNo] > 0.0001 && fAas < w.Aas[oInnerNo])
                            fAas = w.Aas[oInnerNo];
                        for (short k = 0; k < w.numSATWEACol; k++)
                        {
                            // oSATWENodeNo is 1-based while oInnerNo is 0-based, hence the +1. fUv
                            // is compared and stored after multiplying by 100.
                            if (oInnerNo + 1 == w.oSATWENodeNo[k])
                            {
                                if (fSATWEAs < w.oSATWEAColAs[k]) fSATWEAs = w.oSATWEAColAs[k];
                                if (fUv < w.fSATWEAColUv[k] * 100) fUv = w.fSATWEAColUv[k] * 100;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Has every GBACol rebuild its FH density data via FormFHDensity.
        /// </summary>
        public void FormAllFHDensity()
        {
            if (GBAColHead != null && GBAColHead.First != null)
                foreach (TGBACol b in GBAColHead)
                    b.FormFHDensity();
        }

        /// <summary>
        /// Merges GBACol entries that CompGBACol finds equal into the earliest such entry. When
        /// bMergeSelected is set, the outer and marked entries must have a picked wall
        /// (HaveWallPickedForGBACol). The list is then re-sorted and each entry's comparison maxima
        /// are recomputed.
        /// </summary>
        public void MergeAllACol(bool bMergeSelected)
        {
            TGsGlobal.WStates.GraphGroup.AssignShowFlag();
            if (GBAColHead != null && GBAColHead.First != null)
            {
                // A single entry has nothing to merge; the show flags are already reset, and
                // sorting and recomputing are skipped.
                if (GBAColHead.Count == 1) return;
                TLinkedListNode<TGBACol> index = GBAColHead.First;
                do
                {
                    if (!bMergeSelected || HaveWallPickedForGBACol(index.Value))
                    {
                        TLinkedListNode<TGBACol> index2 = index.Next;
                        while (index2 != null)
                        {
                            if (!bMergeSelected || HaveWallPickedForGBACol(index2.Value))//此角柱没被选中时不参加归并
                            {
                                // A match is marked by adding 4000 to its number. The second pass
                                // picks up numbers above 3000.
                                if (CompGBACol(index2.Value, index.Value, true, true))
                                    index2.Value.number += 4000;
                            }
                            index2 = index2.Next;
                        }
                        index2 = index.Next;
                        while (index2 != null)
                        {
                            // MaxGBACol returns true on every path, so each marked entry is merged
                            // by AssignGBACol and then removed.
                            if (index2.Value.number > 3000 && MaxGBACol(index.Value, index2.Value))
                            {
                                // The next node is saved before Remove, since the removed node no
                                // longer links into the list.
                                var p = index2.Next;
                                AssignGBACol(index.Value, index2.Value);
                                GBAColHead.Remove(index2.Value);
                                index2 = p;
                            }
                            else
                                index2 = index2.Next;
                        }
                    }
                    index = index.Next;
                } while (index != null && index != GBAColHead.Last);
                SortAColBranch(0);
                GetAllGBAColCompMaxAsAndUv();
            }
        }

        /// <summary>
        /// Clears m_chShow, sets m_fUv to -1 and sets both per-cell show counters to 1 on every
        /// GBACol. Only entries that previously showed more than one per cell get
        /// GetAColCellWidthInTable called after the reset.
        /// </summary>
        public void AssignShowFlag()
        {
            if (GBAColHead != null && GBAColHead.First != null)
            {
                foreach (TGBACol b in GBAColHead)
                {
                    b.m_chShow = 0;
                    b.m_fUv = -1;
                    if (b.m_oShowNumInACell > 1)
                    {
                        b.m_oShowNoInACell = 1;
                        b.m_oShowNumInACell = 1;
                        b.GetAColCellWidthInTable();
                    }
                    else
                    {
                        b.m_oShowNoInACell = 1;
                        b.m_oShowNumInACell = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Lets MaxCell update both entries' first and second cells. For a first-cell change
        /// between two wQACOL entries to stick, c1's resulting cell must give a steel count equal
        /// to c1.m_oSteelNum; otherwise both original first cells are put back. Returns true on
        /// every path.
        /// </summary>
        public bool MaxGBACol(TGBACol c1, TGBACol c2)
        {
            TCell orgcell1, orgcell2;
            orgcell1 = c1.Cell[0];
            orgcell2 = c2.Cell[0];
            if (MaxCell(ref c1.Cell[0], ref c2.Cell[0]) && c1.type == (short)GraphType.wQACOL
                && c1.type == c2.type)
            {
                sbyte num = 0;
                // For single and plus steel cells, the count is read from the shared parameter
                // state right after SizeToStates on the cell. A cell of none of the three types
                // leaves num at 0.
                if (c1.Cell[0] != null && c1.Cell[0].GetCellType() == (short)GraphType.wSTEEL)
                {
                    c1.Cell[0].SizeToStates();
                    num = TGsGlobal.WStates.Parameter.Steel.number;
                }
                else if (c1.Cell[0] != null && c1.Cell[0].GetCellType() == (short)GraphType.wPLUSSTEEL)
                {
                    c1.Cell[0].SizeToStates();
                    num = (sbyte)(TGsGlobal.WStates.Parameter.PlusSteel.number1
                        + TGsGlobal.WStates.Parameter.PlusSteel.number2);
                }
                else if (c1.Cell[0] != null && c1.Cell[0].GetCellType() == (short)GraphType.wGROUPSTEEL)
                    num = (sbyte)((TPlusSteels)c1.Cell[0]).GetSteelTotalNum();
                if (num != c1.m_oSteelNum)
                {
                    c1.Cell[0] = orgcell1;
                    c2.Cell[0] = orgcell2;
                }
            }
            // The second cell is updated with no steel-count check and is never restored.
            MaxCell(ref c1.Cell[1], ref c2.Cell[1]);
            return true;
        }

        /// <summary>
        /// Returns true if any picked w2DWALL wall holds this exact GBACol reference among its
        /// first numacol slots.
        /// </summary>
        public bool HaveWallPickedForGBACol(TGBACol pGBACol)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> index = ColWallHead.First;
                do
                {
                    if (index.Value.GetGraphType() == (short)GraphType.w2DWALL && index.Value.picked)
                    {
                        for (short i = 0; i < index.Value.numacol; i++)
                        {
                            if (index.Value.GBACol[i] == pGBACol)
                                return true;
                        }
                    }
                    index = index.Next;
                } while (index != null);
            }
            return false;
        }

        /// <summary>
        /// Same test as above for a branch, over the first numqas GBBranch slots of picked w2DWALL
        /// walls.
        /// </summary>
        public bool HaveWallPickedForBranch(TGBBranch pGBBranch)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> index = ColWallHead.First;
                do
                {
                    if (index.Value.GetGraphType() == (short)GraphType.w2DWALL && index.Value.picked)
                    {
                        for (short i = 0; i < index.Value.numqas; i++)
                        {
                            if (index.Value.GBBranch[i] == pGBBranch)
                                return true;
                        }
                    }
                    index = index.Next;
                } while (index != null);
            }
            return false;
        }

        /// <summary>
        /// Has every GBACol recompute its comparison maximum area and Uv.
        /// </summary>
        public void GetAllGBAColCompMaxAsAndUv()
        {
            if (GBAColHead != null && GBAColHead.First != null)
            {
                foreach (TGBACol b in GBAColHead)
                    b.GetCompMaxAsAndUv();
            }
        }
        #endregion
    }
}
