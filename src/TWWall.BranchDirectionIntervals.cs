/*
 * Builds, for each straight run of collinear wall-force segments, a list of dimension offsets
 * measured along the run's direction, and hands it to the drawing group for marking.
 * FormAllBranchDirInterval groups the segments of WallForce into runs by shared endpoint and
 * matching angle. It then gathers offsets from crossing segments through
 * FormAllBranchOffsetInterval, from columns found under the run's endpoints, and from axis lines
 * through GetAxisMark. It trims symmetric entries and calls the mark-forming routines. All three
 * methods share the XY offset array, its flag array and a ref count, which grow through
 * GraphGroup.InsertXY, and display switches in TGsGlobal.WStates decide which arrays are filled
 * and which marks are formed.
 */
using System;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TWWall : TColumnWall
    {
        //形成墙柱所有分支方向的标注区间
        public bool FormAllBranchDirInterval()
        {
            // Without WallForce the method does nothing and returns true.
            if (WallForce != null)
            {
                // With no segments there are no runs to dimension, and this counts as success.
                if (WallForce.numQas <= 0)
                {
                    return true;
                }

                // chFlag[k] becomes true once segment k has been placed in a run. Every segment is
                // claimed by exactly one run, and later outer iterations skip the claimed ones.
                bool[] chFlag = new bool[WallForce.numQas];
                // iRank holds the segment indices of the run being built, with its seed at index
                // 0. It is overwritten for every new run, and only entries 0 to iCount-1 are
                // meaningful.
                short[] iRank = new short[WallForce.numQas];
                short iCount, iBeamH1, k, l, iCol;
                // fL1 is never changed here and goes as-is to FormLcMark, FormBranchPos and
                // FormFirstSecondInter.
                float fL1 = 1f;
                if (chFlag == null && iRank == null)
                {
                    MessageBox.Show("形成墙柱尺寸时内存不够");
                    return false;
                }

                // XY holds up to 200 offsets along the run direction, and iBeamH1 counts how many
                // are used. chXYFlag keeps, at the same index, the kind passed to the insert call:
                // 2 from GetAxisMark and InsertLc2, 4 for column edges, 5 for crossing segments.
                float[] XY;
                if ((XY = new float[200]) == null)//      此项存储的是标注间距区间
                {
                    MessageBox.Show("alloc for XYNo room!");
                    return false;
                }

                k = 0;
                for (; k < WallForce.numQas; k++)
                {
                    chFlag[k] = false;
                    iRank[k] = 0;
                }
                sbyte[] chXYFlag;

                if ((chXYFlag = new sbyte[200]) == null)//    此项存储的是XY[]的标志
                {
                    MessageBox.Show("alloc for XYNo room!");
                    return false;
                }

                // Every flag starts at 0, so a slot not yet written carries no kind.
                k = 0;
                for (; k < 200; k++)
                {
                    chXYFlag[k] = 0;
                }

                float fL, fNext, fNext1, fNnext, fNnext1, fNext2, fAn, fDirAn, fx0, xx, yy, xx0, yy0, c, s;
                float bx1, by1, bx2, by2, xVLC1, yVLC1;
                float fx = 0;
                float fy = 0;
                bool chColFirstLayer;
                TLinkedListNode<TLine> MNext;
                TBranch pBranch;
                short iL, iL1, iNumBeam0, iDU;
                // FxyBeam and chFlagBeam take a column's own edge offsets when a wall column
                // already sits at the column's centre. Only their first and last entries are used
                // afterwards.
                float[] FxyBeam = new float[100];
                sbyte[] chFlagBeam = new sbyte[100];
                short iBeamH2;
                // FxyBeam1 and BChFlag1, counted by iBeamH2, collect the spans from InsertLc2
                // (kind 10). They feed FormLcMark and the second FormBranchPos call.
                float[] FxyBeam1 = new float[100];
                sbyte[] BChFlag1 = new sbyte[100];
                short iNumBeam1;
                // FxyBeam2 and chFlagBeam2, counted by iNumBeam1, collect the steel-size offsets
                // used by the first FormBranchPos call.
                float[] FxyBeam2 = new float[100];
                sbyte[] chFlagBeam2 = new sbyte[100];

                // Each unclaimed segment seeds one run, and segments absorbed into an earlier run
                // are skipped through chFlag.
                for (k = 0; k < WallForce.numQas; k++)
                {
                    iCount = 0;
                    if (chFlag[k] == false)
                    {
                        // fNnext and fNnext1 keep the largest squared length of a crossing segment
                        // on the positive and negative side of the run. fPosL, fNegL, fPosL1 and
                        // fNegL1 keep that squared length for a crossing segment attached at run
                        // end iL or iL1. All of them are square-rooted when passed on, so an unset
                        // zero stays zero.
                        fNnext = fNnext1 = 0f;
                        float fPosL, fNegL, fPosL1, fNegL1;
                        fPosL = fNegL = fPosL1 = fNegL1 = 0f;
                        iBeamH1 = 0;
                        iBeamH2 = 0;
                        iNumBeam1 = 0;
                        // iCount restarts at 0 for each seed, so every run begins with k in
                        // iRank[0].
                        iRank[iCount] = k;
                        iCount++;
                        chFlag[k] = true;
                        xx = 0.5f * (innerpoint[WallForce.i1[k]].x + innerpoint[WallForce.i2[k]].x);
                        yy = 0.5f * (innerpoint[WallForce.i1[k]].y + innerpoint[WallForce.i2[k]].y);
                        // iL and iL1 track the two open ends of the run as innerpoint indices.
                        // They start as the seed's endpoints and move outward as segments join.
                        iL = WallForce.i1[k];
                        iL1 = WallForce.i2[k];
                        // The direction comes from the branch under the seed's midpoint when one
                        // exists and its endpoints differ by more than 0.01 in x or y. Otherwise
                        // it comes from the seed's own endpoints.
                        MNext = OnBranch(xx, yy);
                        if (MNext != null)
                        {
                            pBranch = (TBranch) MNext.Value;
                            if ((float) Math.Abs(pBranch.x1 - pBranch.x2) > 0.01 ||
                                (float) Math.Abs(pBranch.y1 - pBranch.y2) > 0.01)
                            {
                                bx1 = pBranch.x1;
                                by1 = pBranch.y1;
                                bx2 = pBranch.x2;
                                by2 = pBranch.y2;
                                fDirAn = TGsGlobal.GetAngle(bx1, by1, bx2, by2);
                            }
                            else
                            {
                                fDirAn = TGsGlobal.GetAngle(innerpoint[WallForce.i1[k]].x,
                                    innerpoint[WallForce.i1[k]].y, innerpoint[WallForce.i2[k]].x,
                                    innerpoint[WallForce.i2[k]].y);
                            }
                        }
                        else
                        {
                            fDirAn = TGsGlobal.GetAngle(innerpoint[WallForce.i1[k]].x,
                                innerpoint[WallForce.i1[k]].y, innerpoint[WallForce.i2[k]].x,
                                innerpoint[WallForce.i2[k]].y);
                        }
                        // Angles in (92, 272] are turned by 180 degrees, so every run points into
                        // [0, 92] or (272, 360). For example, 180 becomes 0, 270 becomes 90 and
                        // 272 becomes 92, while 92 itself is kept, so both directions of one wall
                        // line give the same fL.
                        fL = fDirAn;
                        if (fL > 92 && fL <= 272)
                        {
                            if ((fL += 180) >= 360.0f)
                            {
                                fL -= 360.0f;
                            }
                        }

                        // The scan restarts from k+1 after each join, because the run's ends have
                        // moved and a segment skipped earlier may now touch a new end. It stops
                        // after a full pass that joins nothing.
                        bool chLinked = true;
                        while (chLinked)
                        {
                            chLinked = false;
                            for (l = (short)(k + 1); l < WallForce.numQas; l++)
                            {
                                if (chFlag[l] == false)
                                {
                                    // A candidate must share an endpoint index with one of the two
                                    // open ends; only segments after k are tried, since earlier
                                    // ones are already claimed.
                                    if (iL == WallForce.i1[l] || iL == WallForce.i2[l] || iL1 == WallForce.i1[l] ||
                                        iL1 == WallForce.i2[l])
                                    {
                                        xx = 0.5f*(innerpoint[WallForce.i1[l]].x + innerpoint[WallForce.i2[l]].x);
                                        yy = 0.5f*(innerpoint[WallForce.i1[l]].y + innerpoint[WallForce.i2[l]].y);
                                        MNext = OnBranch(xx, yy);
                                        if (MNext != null)
                                        {
                                            pBranch = (TBranch) MNext.Value;
                                            if ((float) Math.Abs(pBranch.x1 - pBranch.x2) > 0.01 ||
                                                (float) Math.Abs(pBranch.y1 - pBranch.y2) > 0.01)
                                            {
                                                bx1 = pBranch.x1;
                                                by1 = pBranch.y1;
                                                bx2 = pBranch.x2;
                                                by2 = pBranch.y2;
                                                fNext = TGsGlobal.GetAngle(bx1, by1, bx2, by2);
                                            }
                                            else
                                            {
                                                fNext = TGsGlobal.GetAngle(innerpoint[WallForce.i1[l]].x,
                                                    innerpoint[WallForce.i1[l]].y, innerpoint[WallForce.i2[l]].x,
                                                    innerpoint[WallForce.i2[l]].y);
                                            }
                                        }
                                        else
                                        {
                                            fNext = TGsGlobal.GetAngle(innerpoint[WallForce.i1[l]].x,
                                                innerpoint[WallForce.i1[l]].y, innerpoint[WallForce.i2[l]].x,
                                                innerpoint[WallForce.i2[l]].y);
                                        }
                                        // Segments count as collinear when their direction is
                                        // within 5 degrees of fL or of its reverse. The comparison
                                        // with 360 catches wraparound: fL 0 and fNext 358 give fAn
                                        // 358, which is within 5 of 360.
                                        fAn = (float) Math.Abs(fNext - fL);
                                        if (fAn < 5f || Math.Abs(fAn - 180) < 5f || Math.Abs(fAn - 360) < 5f)
                                        {
                                            // Only the first matching end is advanced, to the
                                            // candidate's far endpoint. The checks go iL before
                                            // iL1 and i1 before i2.
                                            if (iL == WallForce.i1[l])
                                            {
                                                iL = WallForce.i2[l];
                                            }
                                            else if (iL == WallForce.i2[l])
                                            {
                                                iL = WallForce.i1[l];
                                            }
                                            else if (iL1 == WallForce.i1[l])
                                            {
                                                iL1 = WallForce.i2[l];
                                            }
                                            else if (iL1 == WallForce.i2[l])
                                            {
                                                iL1 = WallForce.i1[l];
                                            }

                                            // The joined segment is recorded and claimed, so
                                            // neither this scan nor a later seed can take it
                                            // again.
                                            iRank[iCount] = l;
                                            iCount++;
                                            chFlag[l] = true;
                                            chLinked = true;
                                            // Breaking out lets the while loop rescan from k+1
                                            // with the new ends.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // Once the run is complete, the vector from end iL to end iL1 is compared
                        // with fL. If it points the opposite way (within 5 degrees of 180 apart),
                        // the ends are swapped, so iL to iL1 runs in the fL direction.
                        fNext = TGsGlobal.GetAngle(innerpoint[iL].x, innerpoint[iL].y, innerpoint[iL1].x,
                            innerpoint[iL1].y);
                        fAn = (float) Math.Abs(fNext - fL);
                        if ((float) Math.Abs(fAn - 180) < 5f)
                        {
                            short iLL = iL;
                            iL = iL1;
                            iL1 = iLL;
                        }
                        // xx0 and yy0, the seed's midpoint, are the origin from which
                        // crossing-segment offsets are measured. c and s form the unit vector of
                        // fL.
                        xx0 = 0.5f * (innerpoint[WallForce.i1[k]].x + innerpoint[WallForce.i2[k]].x);
                        yy0 = 0.5f * (innerpoint[WallForce.i1[k]].y + innerpoint[WallForce.i2[k]].y);
                        c = (float) Math.Cos(fL * 3.1415925f / 180);
                        s = (float) Math.Sin(fL * 3.1415925f / 180);

                        xx = 0.5f * (innerpoint[WallForce.i1[k]].x + innerpoint[WallForce.i2[k]].x);
                        yy = 0.5f * (innerpoint[WallForce.i1[k]].y + innerpoint[WallForce.i2[k]].y);
                        // It is set when an offset is added from a crossing segment. Later it
                        // holds the result of the latest GetAxisMark call, and it decides whether
                        // the fallback axis search below runs.
                        bool chXYNumChange = false;//      是否XY[]的个数有变化
                        // Second pass over all segments: those outside the run that touch one of
                        // its segments at an endpoint are the crossing walls.
                        for (l = 0; l < WallForce.numQas; l++)
                        {
                            bool chSame = false;
                            // Segments of the run itself are skipped here.
                            for (iDU = 0; iDU < iCount; iDU++)
                            {
                                if (iRank[iDU] == l)
                                {
                                    chSame = true;
                                    break;
                                }
                            }
                            if (chSame == false)
                            {
                                // After a match, iDU stays at the run segment that shares the
                                // endpoint, and the side test below relies on it.
                                for (iDU = 0; iDU < iCount; iDU++)
                                {
                                    if (WallForce.i1[iRank[iDU]] == WallForce.i1[l] ||
                                        WallForce.i1[iRank[iDU]] == WallForce.i2[l] ||
                                        WallForce.i2[iRank[iDU]] == WallForce.i1[l] ||
                                        WallForce.i2[iRank[iDU]] == WallForce.i2[l])
                                    {
                                        chSame = true;
                                        break;
                                    }
                                }
                                if (chSame == true)
                                {
                                    fx = 0.5f * (innerpoint[WallForce.i1[l]].x + innerpoint[WallForce.i2[l]].x);
                                    fy = 0.5f * (innerpoint[WallForce.i1[l]].y + innerpoint[WallForce.i2[l]].y);
                                    MNext = OnBranch(fx, fy);
                                    if (MNext != null)//              如果有支线。
                                    {
                                        pBranch = (TBranch) MNext.Value;
                                        if ((float) Math.Abs(pBranch.x1 - pBranch.x2) > 0.01 ||
                                            (float) Math.Abs(pBranch.y1 - pBranch.y2) > 0.01)
                                        {
                                            bx1 = pBranch.x1;
                                            by1 = pBranch.y1;
                                            bx2 = pBranch.x2;
                                            by2 = pBranch.y2;
                                            fNext = TGsGlobal.GetAngle(bx1, by1, bx2, by2);
                                        }
                                        else
                                        {
                                            fNext = TGsGlobal.GetAngle(innerpoint[WallForce.i1[l]].x,
                                                innerpoint[WallForce.i1[l]].y, innerpoint[WallForce.i2[l]].x,
                                                innerpoint[WallForce.i2[l]].y);
                                        }
                                    }
                                    else//                            如果没有支线。
                                    {
                                        fNext = TGsGlobal.GetAngle(innerpoint[WallForce.i1[l]].x,
                                            innerpoint[WallForce.i1[l]].y, innerpoint[WallForce.i2[l]].x,
                                            innerpoint[WallForce.i2[l]].y);
                                    }
                                    // Only segments not parallel to the run contribute, by the
                                    // same 5-degree rule as the chaining, so a parallel neighbour
                                    // that was never chained adds nothing.
                                    fAn = (float) Math.Abs(fNext - fL);
                                    if (
                                        !(fAn < 5 || Math.Abs(fAn - 180) < 5 || Math.Abs(fAn - 360) < 5))//          垂直
                                    {
                                        // The crossing segment's axis offset along fL, measured
                                        // from the seed midpoint, is added to XY with kind 5.
                                        if (FormAllBranchOffsetInterval(l, xx0, yy0, fL, ref iBeamH1, XY, chXYFlag, 5))
                                        {
                                            chXYNumChange = true;
                                        }

                                        // fNext1 is the squared length of the crossing segment.
                                        // Square roots are taken only when the values are passed
                                        // on.
                                        fNext1 = (innerpoint[WallForce.i1[l]].x - innerpoint[WallForce.i2[l]].x) *
                                                 (innerpoint[WallForce.i1[l]].x - innerpoint[WallForce.i2[l]].x) +
                                                 (innerpoint[WallForce.i1[l]].y - innerpoint[WallForce.i2[l]].y) *
                                                 (innerpoint[WallForce.i1[l]].y - innerpoint[WallForce.i2[l]].y);
                                        // The shared endpoint decides which end is the far one: if
                                        // i2[l] is shared, i1[l] is tested, otherwise i2[l].
                                        // TGsGlobal.S against the line through (xx, yy) along (c,
                                        // s) gives the side of the run that the far end lies on.
                                        if (WallForce.i1[iRank[iDU]] == WallForce.i2[l] ||
                                            WallForce.i2[iRank[iDU]] == WallForce.i2[l])
                                        {
                                            if (
                                                TGsGlobal.S(innerpoint[WallForce.i1[l]].x,
                                                    innerpoint[WallForce.i1[l]].y, xx, yy, xx + c, yy + s) > 0)
                                            {
                                                // On the positive side, fNnext keeps the longest
                                                // crossing segment seen.
                                                if (fNnext < fNext1)
                                                {
                                                    fNnext = fNext1;
                                                }
                                                // fPosL or fPosL1 records the squared length of the
                                                // last crossing segment that hangs from end iL or
                                                // iL1 on this side.
                                                if (iL == WallForce.i2[l])
                                                {
                                                    fPosL = fNext1;
                                                }
                                                else if (iL1 == WallForce.i2[l])
                                                {
                                                    fPosL1 = fNext1;
                                                }
                                            }
                                            else
                                            {
                                                // Negative side, mirrored into fNnext1 and into
                                                // fNegL or fNegL1.
                                                if (fNnext1 < fNext1)
                                                {
                                                    fNnext1 = fNext1;
                                                }
                                                if (iL == WallForce.i2[l])
                                                {
                                                    fNegL = fNext1;
                                                }
                                                else if (iL1 == WallForce.i2[l])
                                                {
                                                    fNegL1 = fNext1;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Here i1[l] is the shared endpoint, so the far end
                                            // tested is i2[l], and the end checks compare against
                                            // i1[l].
                                            if (
                                                TGsGlobal.S(innerpoint[WallForce.i2[l]].x,
                                                    innerpoint[WallForce.i2[l]].y, xx, yy, xx + c, yy + s) > 0)
                                            {
                                                if (fNnext < fNext1)
                                                {
                                                    fNnext = fNext1;
                                                }
                                                if (iL == WallForce.i1[l])
                                                {
                                                    fPosL = fNext1;
                                                }
                                                else if (iL1 == WallForce.i1[l])
                                                {
                                                    fPosL1 = fNext1;
                                                }
                                            }
                                            else
                                            {
                                                if (fNnext1 < fNext1)
                                                {
                                                    fNnext1 = fNext1;
                                                }
                                                if (iL == WallForce.i1[l])
                                                {
                                                    fNegL = fNext1;
                                                }
                                                else if (iL1 == WallForce.i1[l])
                                                {
                                                    fNegL1 = fNext1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The reference point is reset to the seed midpoint. When a branch lies
                        // under it, the point is projected onto the branch centre line, so later
                        // offsets start from the branch axis.
                        xx = 0.5f * (innerpoint[WallForce.i1[k]].x + innerpoint[WallForce.i2[k]].x);
                        yy = 0.5f * (innerpoint[WallForce.i1[k]].y + innerpoint[WallForce.i2[k]].y);
                        MNext = OnBranch(xx, yy);

                        // fNext2 is the run width: the branch width if a branch is found, else
                        // 0.2. It may grow below to cover columns at the run ends.
                        fNext2 = 0.2f;
                        // From here c and s are the unit vector of fDirAn, which equals fL or its
                        // reverse.
                        c = (float) Math.Cos(fDirAn * 3.1415925f / 180);
                        s = (float) Math.Sin(fDirAn * 3.1415925f / 180);
                        if (MNext != null)
                        {
                            fNext2 = MNext.Value.GetWide();
                            pBranch = (TBranch) MNext.Value;
                            if ((float) Math.Abs(pBranch.x1 - pBranch.x2) > 0.01 ||
                                (float) Math.Abs(pBranch.y1 - pBranch.y2) > 0.01)
                            {
                                bx1 = pBranch.x1;
                                by1 = pBranch.y1;
                                bx2 = pBranch.x2;
                                by2 = pBranch.y2;
                                fx = 0.5f * (bx1 + bx2);
                                fy = 0.5f * (by1 + by2);
                                // This takes the intersection of the branch axis, through the
                                // branch midpoint, with the perpendicular through (xx, yy). The
                                // perpendicular's direction (s, -c) is the axis turned by -90
                                // degrees, and the result overwrites xx and yy.
                                TGsGlobal.LineCrossPoint(fx, fy, fx + c, fy + s, xx, yy, xx + s, yy - c, ref xx,
                                    ref yy);
                            }
                        }
                        // Offsets collected so far were measured from (xx0, yy0). Each one gets
                        // the projection of the move to (xx, yy) on (c, s) added. With c = 1, s =
                        // 0 and the point moved from x 2.0 to 2.1, every entry grows by 0.1.
                        if (iBeamH1 > 0)
                        {
                            float fShift = (xx - xx0)*c + (yy - yy0)*s;
                            for (l = 0; l < iBeamH1; l++)
                            {
                                XY[l] += fShift;
                            }
                        }

                        // For each run segment, the foot of the perpendicular from its i1 endpoint
                        // onto the run axis is looked up as a column. xVLC1 and yVLC1 keep this
                        // first foot for InsertLc2, because the i2 foot overwrites fx and fy.
                        for (l = 0; l < iCount; l++)
                        {
                            TGsGlobal.LineCrossPoint(xx, yy, xx + c, yy + s, innerpoint[WallForce.i1[iRank[l]]].x,
                                innerpoint[WallForce.i1[iRank[l]]].y, innerpoint[WallForce.i1[iRank[l]]].x + s,
                                innerpoint[WallForce.i1[iRank[l]]].y - c, ref fx, ref fy);
                            xVLC1 = fx;
                            yVLC1 = fy;
                            // If no column is found exactly at the foot, points 0.1 ahead and then
                            // 0.1 behind along the axis are tried.
                            iCol = OnAColForNo(fx, fy);
                            if (iCol < 0)
                            {
                                iCol = OnAColForNo(fx + 0.1f * c, fy + 0.1f * s);
                            }
                            if (iCol < 0)
                            {
                                iCol = OnAColForNo(fx - 0.1f * c, fy - 0.1f * s);
                            }
                            if (iCol >= 0)
                            {
                                // AColdc equal to 1 makes the column count as first layer for
                                // InsertXY.
                                if (AColdc[iCol] == 1)
                                {
                                    chColFirstLayer = true;
                                }
                                else
                                {
                                    chColFirstLayer = false;
                                }

                                // When no wall column exists at the column's centre, the column
                                // inserts its own intervals straight into XY, with last argument
                                // 1.
                                if (TGsGlobal.WStates.GraphGroup.OnColumn(AColx[iCol], AColy[iCol]) == null)
                                {
                                    GBACol[iCol].InsertXY(xx, yy, ref iBeamH1, XY, fL, AColangle[iCol], AColx[iCol],
                                        AColy[iCol],
                                        chColFirstLayer, fNext2, chXYFlag, 1);
                                    if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 &&
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0)
                                    {
                                        // chMarkAColSize is raised to 1 only around this call, so
                                        // the column also writes its sizes into FxyBeam2, and is
                                        // then restored to 0. The restore to 0 relies on the
                                        // condition having seen 0 on entry.
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize = 1;
                                        GBACol[iCol].InsertXY(xx, yy, ref iNumBeam1, FxyBeam2, fL, AColangle[iCol],
                                            AColx[iCol], AColy[iCol], chColFirstLayer, fNext2, chFlagBeam2, 1);
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize = 0;
                                    }
                                }
                                else
                                {
                                    // When a wall column exists there, the column's offsets go to
                                    // a scratch list with argument 4.
                                    iNumBeam0 = 0;
                                    GBACol[iCol].InsertXY(xx, yy, ref iNumBeam0, FxyBeam, fL, AColangle[iCol], AColx[iCol],
                                        AColy[iCol], chColFirstLayer, fNext2, chFlagBeam, 4);
                                    // If more than two offsets come back, only the first and last
                                    // survive: five entries shrink to the old entries 0 and 4, now
                                    // held at 0 and 1.
                                    if (iNumBeam0 > 2)
                                    {
                                        FxyBeam[1] = FxyBeam[iNumBeam0 - 1];
                                        chFlagBeam[1] = chFlagBeam[iNumBeam0 - 1];
                                        iNumBeam0 = 2;
                                    }
                                    // The kept edges go into XY with kind 4 and 0.01 as last
                                    // argument. They also go into FxyBeam2 when steel sizes are
                                    // formed without column size marks.
                                    iDU = 0;
                                    for (; iDU < iNumBeam0; iDU++)
                                    {
                                        TGsGlobal.WStates.GraphGroup.InsertXY(FxyBeam[iDU], ref iBeamH1, XY, chXYFlag, 4,
                                            0.01f);
                                        if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 &&
                                            TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0)//          形成柱边钢筋
                                        {
                                            TGsGlobal.WStates.GraphGroup.InsertXY(FxyBeam[iDU], ref iNumBeam1, FxyBeam2,
                                                chFlagBeam2, 4, 0.01f);
                                        }
                                    }
                                    // The axis mark near this column replaces chXYNumChange with
                                    // its own result, so an earlier true can turn back to false
                                    // here.
                                    chXYNumChange = GetAxisMark(AColx[iCol], AColy[iCol], xx, yy, fL, fNext2, ref iBeamH1,
                                        XY, chXYFlag);
                                }
                            }

                            // Same column lookup for the foot of the i2 endpoint, and fx and fy
                            // keep this foot afterwards.
                            TGsGlobal.LineCrossPoint(xx, yy, xx + c, yy + s, innerpoint[WallForce.i2[iRank[l]]].x,
                                innerpoint[WallForce.i2[iRank[l]]].y, innerpoint[WallForce.i2[iRank[l]]].x + s,
                                innerpoint[WallForce.i2[iRank[l]]].y - c, ref fx, ref fy);
                            iCol = OnAColForNo(fx, fy);
                            if (iCol < 0)
                            {
                                iCol = OnAColForNo(fx + 0.1f * c, fy + 0.1f * s);
                            }
                            if (iCol < 0)
                            {
                                iCol = OnAColForNo(fx - 0.1f * c, fy - 0.1f * s);
                            }
                            if (iCol >= 0)
                            {
                                if (AColdc[iCol] == 1)
                                {
                                    chColFirstLayer = true;
                                }
                                else
                                {
                                    chColFirstLayer = false;
                                }

                                if (TGsGlobal.WStates.GraphGroup.OnColumn(AColx[iCol], AColy[iCol]) == null)
                                {
                                    GBACol[iCol].InsertXY(xx, yy, ref iBeamH1, XY, fL, AColangle[iCol], AColx[iCol],
                                        AColy[iCol],
                                        chColFirstLayer, fNext2, chXYFlag, 1);
                                    if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 &&
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0)
                                    {
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize = 1;
                                        GBACol[iCol].InsertXY(xx, yy, ref iNumBeam1, FxyBeam2, fL, AColangle[iCol],
                                            AColx[iCol], AColy[iCol], chColFirstLayer, fNext2, chFlagBeam2, 1);
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize = 0;
                                    }
                                }
                                else
                                {
                                    iNumBeam0 = 0;
                                    GBACol[iCol].InsertXY(xx, yy, ref iNumBeam0, FxyBeam, fL, AColangle[iCol], AColx[iCol],
                                        AColy[iCol],
                                        chColFirstLayer, fNext2, chFlagBeam, 4);
                                    if (iNumBeam0 > 2)
                                    {
                                        FxyBeam[1] = FxyBeam[iNumBeam0 - 1];
                                        chFlagBeam[1] = chFlagBeam[iNumBeam0 - 1];
                                        iNumBeam0 = 2;
                                    }
                                    for (iDU = 0; iDU < iNumBeam0; iDU++)
                                    {
                                        TGsGlobal.WStates.GraphGroup.InsertXY(FxyBeam[iDU], ref iBeamH1, XY, chXYFlag, 4,
                                            0.01f);
                                        if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 &&
                                            TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0)//形成柱边钢筋
                                        {
                                            TGsGlobal.WStates.GraphGroup.InsertXY(FxyBeam[iDU], ref iNumBeam1, FxyBeam2,
                                                chFlagBeam2,
                                                4, 0.01f);
                                        }
                                    }
                                    chXYNumChange = GetAxisMark(AColx[iCol], AColy[iCol], xx, yy, fL, fNext2, ref iBeamH1,
                                        XY, chXYFlag);
                                }
                            }

                            // With steel sizes formed, the span between the two feet goes to
                            // FxyBeam1 with kind 10.
                            if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1)
                            {
                                InsertLc2(fx, fy, xVLC1, yVLC1, xx, yy, ref iBeamH2, FxyBeam1, fL,
                                    BChFlag1, 10);
                                // The same span also enters XY with kind 2, unless edge-member
                                // lengths are marked separately through chMarkLcLength.
                                if (TGsGlobal.WStates.ShowParameter.chMarkLcLength == 0)
                                {
                                    InsertLc2(fx, fy, xVLC1, yVLC1, xx, yy, ref iBeamH1, XY, fL, chXYFlag,
                                        2);
                                }
                            }
                        }
                        short jjDD;
                        // When column sizes are marked with steel sizes, FxyBeam2 is rebuilt from
                        // XY, leaving out entries of kinds 2 and 5.
                        if (TGsGlobal.WStates.ShowParameter.chMarkAColSize == 1 &&
                            TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1)
                        {
                            jjDD = 0;
                            for (l = 0; l < iBeamH1; l++)
                            {
                                if (chXYFlag[l] != 2 && chXYFlag[l] != 5)
                                {
                                    FxyBeam2[jjDD] = XY[l];
                                    chFlagBeam2[jjDD] = chXYFlag[l];
                                    jjDD++;
                                }
                            }
                            iNumBeam1 = jjDD;
                        }
                        // If no axis mark has been found yet, the run's endpoint feet are searched
                        // for columns again. The first column found, i1 foot before i2 foot in run
                        // order, is used for GetAxisMark.
                        if (!chXYNumChange)
                        {
                            for (l = 0; l < iCount; l++)
                            {
                                TGsGlobal.LineCrossPoint(xx, yy, xx + c, yy + s,
                                    innerpoint[WallForce.i1[iRank[l]]].x, innerpoint[WallForce.i1[iRank[l]]].y,
                                    innerpoint[WallForce.i1[iRank[l]]].x + s, innerpoint[WallForce.i1[iRank[l]]].y - c,
                                    ref fx, ref fy);
                                xVLC1 = fx;
                                yVLC1 = fy;
                                iCol = OnAColForNo(fx, fy);
                                if (iCol < 0)
                                {
                                    iCol = OnAColForNo(fx + 0.1f * c, fy + 0.1f * s);
                                }
                                if (iCol < 0)
                                {
                                    iCol = OnAColForNo(fx - 0.1f * c, fy - 0.1f * s);
                                }
                                if (iCol >= 0)
                                {
                                    chXYNumChange = GetAxisMark(AColx[iCol], AColy[iCol], xx, yy, fL, fNext2, ref iBeamH1,
                                        XY,
                                        chXYFlag);
                                    break;
                                }
                                else
                                {
                                    TGsGlobal.LineCrossPoint(xx, yy, xx + c, yy + s,
                                        innerpoint[WallForce.i2[iRank[l]]].x, innerpoint[WallForce.i2[iRank[l]]].y,
                                        innerpoint[WallForce.i2[iRank[l]]].x + s, innerpoint[WallForce.i2[iRank[l]]].y - c,
                                        ref fx, ref fy);
                                    iCol = OnAColForNo(fx, fy);
                                    if (iCol < 0)
                                    {
                                        iCol = OnAColForNo(fx + 0.1f * c, fy + 0.1f * s);
                                    }
                                    if (iCol < 0)
                                    {
                                        iCol = OnAColForNo(fx - 0.1f * c, fy - 0.1f * s);
                                    }
                                    if (iCol >= 0)
                                    {
                                        chXYNumChange = GetAxisMark(AColx[iCol], AColy[iCol], xx, yy, fL, fNext2, ref iBeamH1,
                                            XY, chXYFlag);
                                        break;
                                    }
                                }
                            }
                            // As a last resort, the axis search is made from the seed midpoint,
                            // with the seed's length as width.
                            if (!chXYNumChange)
                            {
                                float fLen = (float) Math.Sqrt((innerpoint[WallForce.i1[k]].x - innerpoint[WallForce.i2[k]].x)*
                                                           (innerpoint[WallForce.i1[k]].x - innerpoint[WallForce.i2[k]].x)
                                                           +
                                                           (innerpoint[WallForce.i1[k]].y -
                                                            innerpoint[WallForce.i2[k]].y)*
                                                           (innerpoint[WallForce.i1[k]].y -
                                                            innerpoint[WallForce.i2[k]].y));
                                chXYNumChange = GetAxisMark(xx0, yy0, xx, yy, fL, fLen, ref iBeamH1, XY, chXYFlag);
                            }
                        }

                        int kk;
                        // Trimming targets a symmetric triple: kinds 1, 5, 1 where the 5 lies
                        // midway between the two 1s within 0.01, for example offsets 0, 0.3, 0.6.
                        if (TGsGlobal.WStates.ShowParameter.chMarkAColSize == 1)
                        {
                            if (iBeamH1 > 2 && chXYFlag[1] == 5 && chXYFlag[0] == 1 && chXYFlag[2] == 1 &&
                                (float) Math.Abs(XY[0] + XY[2] - XY[1] - XY[1]) < 0.01)
                            {
                                // At the start, shifting from index 2 removes the inner 1 and
                                // keeps the outer 1 and the 5. For example, [0, 0.3, 0.6, 1.0]
                                // becomes [0, 0.3, 1.0].
                                for (kk = 2; kk < iBeamH1 - 1; kk++)
                                {
                                    XY[kk] = XY[kk + 1];
                                    chXYFlag[kk] = chXYFlag[kk + 1];
                                }
                                iBeamH1--;
                                // With chNoMarkSymOnWallSteel set, the outer 1 at index 0 goes
                                // too, so the 5 comes first: [0.3, 1.0] in the example.
                                if (TGsGlobal.WStates.ShowParameter.chNoMarkSymOnWallSteel == 1)
                                {
                                    for (kk = 0; kk < iBeamH1 - 1; kk++)
                                    {
                                        XY[kk] = XY[kk + 1];
                                        chXYFlag[kk] = chXYFlag[kk + 1];
                                    }
                                    iBeamH1--;
                                }
                            }

                            // The count is checked again because the start trimming may have
                            // shortened the list.
                            if (iBeamH1 > 2 && chXYFlag[iBeamH1 - 2] == 5 && chXYFlag[iBeamH1 - 3] == 1 &&
                                chXYFlag[iBeamH1 - 1] == 1 &&
                                (float) Math.Abs(XY[iBeamH1 - 3] + XY[iBeamH1 - 1] - XY[iBeamH1 - 2] - XY[iBeamH1 - 2]) <
                                0.01)
                            {
                                // At the end, shifting from iBeamH1-3 removes the inner 1 before
                                // the 5.
                                for (kk = iBeamH1 - 3; kk < iBeamH1 - 1; kk++)
                                {
                                    XY[kk] = XY[kk + 1];
                                    chXYFlag[kk] = chXYFlag[kk + 1];
                                }
                                iBeamH1--;
                                // With chNoMarkSymOnWallSteel set, the outer last entry is dropped
                                // as well.
                                if (TGsGlobal.WStates.ShowParameter.chNoMarkSymOnWallSteel == 1)
                                {
                                    iBeamH1--;
                                }
                            }
                        }
                        else
                        {
                            // Without column size marks, the entries of kind 5 are counted,
                            // stopping at 2.
                            iDU = 0;
                            for (kk = 0; kk < iBeamH1; kk++)
                            {
                                if (chXYFlag[kk] == 5)
                                {
                                    iDU++;
                                    if (iDU == 2) break;
                                }
                            }

                            // With two or more of them, or with chNoMarkSymOnWallSteel set, a
                            // symmetric 1, 5, 1 triple loses its outer 1 at either end. The list
                            // then starts or ends at the crossing-wall offset.
                            if (iDU == 2 || TGsGlobal.WStates.ShowParameter.chNoMarkSymOnWallSteel == 1)
                            {
                                if (iBeamH1 > 2 && chXYFlag[1] == 5 && chXYFlag[0] == 1 && chXYFlag[2] == 1 &&
                                    (float) Math.Abs(XY[0] + XY[2] - XY[1] - XY[1]) < 0.01)
                                {
                                    for (kk = 0; kk < iBeamH1 - 1; kk++)
                                    {
                                        XY[kk] = XY[kk + 1];
                                        chXYFlag[kk] = chXYFlag[kk + 1];
                                    }
                                    iBeamH1--;
                                }
                                if (iBeamH1 > 2 && chXYFlag[iBeamH1 - 2] == 5 && chXYFlag[iBeamH1 - 3] == 1 &&
                                    chXYFlag[iBeamH1 - 1] == 1 &&
                                    (float) Math.Abs(XY[iBeamH1 - 3] + XY[iBeamH1 - 1] - XY[iBeamH1 - 2] - XY[iBeamH1 - 2]) <
                                    0.01)
                                {
                                    iBeamH1--;
                                }
                            }
                        }
                        // With column size marks off, interior entries of kind 1 are removed one
                        // at a time. The scan restarts after each removal, until none is left
                        // inside or only two entries remain.
                        if (TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0)
                        {
                            bool chDeleted = true;
                            while (chDeleted && iBeamH1 > 2)
                            {
                                chDeleted = false;
                                for (iDU = 1; iDU < iBeamH1 - 1; iDU++)
                                {
                                    if (chXYFlag[iDU] == 1)
                                    {
                                        for (kk = iDU; kk < iBeamH1 - 1; kk++)
                                        {
                                            XY[kk] = XY[kk + 1];
                                            chXYFlag[kk] = chXYFlag[kk + 1];
                                        }
                                        iBeamH1--;
                                        chDeleted = true;
                                        break;
                                    }
                                }
                            }
                        }

                        //          形成相邻柱标注信息
                        bool chVLC = false;
                        TLinkedListNode<TColumnWall> pWallColumn;
                        // If a wall column stands at run end iL (and likewise iL1 below), fNext2
                        // is widened to twice GetMaxDist(fL, xx, yy) when that is larger. The half
                        // width 0.5*fNext2 passed on then spans that value on each side.
                        if ((pWallColumn = TGsGlobal.WStates.GraphGroup.OnColumn(innerpoint[iL].x, innerpoint[iL].y)) != null)
                        {
                            TWColumn kWColumn = (TWColumn) pWallColumn.Value;
                            fx0 = 2 * kWColumn.GetMaxDist(fL, xx, yy);
                            if (fNext2 < fx0)
                            {
                                fNext2 = fx0;
                            }
                        }

                        if ((pWallColumn = TGsGlobal.WStates.GraphGroup.OnColumn(innerpoint[iL1].x, innerpoint[iL1].y)) != null)
                        {
                            TWColumn kWColumn1 = (TWColumn) pWallColumn.Value;
                            fx0 = 2 * kWColumn1.GetMaxDist(fL, xx, yy);
                            if (fNext2 < fx0)
                            {
                                fNext2 = fx0;
                            }
                        }
                        //      形成边缘构件标注信息
                        if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 &&
                            TGsGlobal.WStates.ShowParameter.chMarkLcLength == 1 &&
                            iBeamH2 > 0)
                        {
                            // Edge-member marks also need FxyBeam1 to be non-empty. chVLC is set
                            // through this call and passed to every later call, and it stays false
                            // when this call is skipped.
                            TGsGlobal.WStates.GraphGroup.FormLcMark(xx, yy, 0.5f*fNext2, 0.5f*fNext2, iBeamH1, XY, fL,
                                (float) Math.Sqrt(fNnext), (float) Math.Sqrt(fNnext1),
                                fL1, this, chXYFlag, iBeamH2, FxyBeam1, BChFlag1,
                                (float) Math.Sqrt(fPosL), (float) Math.Sqrt(fNegL),
                                (float) Math.Sqrt(fPosL1), (float) Math.Sqrt(fNegL1), ref chVLC);
                        }
                        //      形成钢筋信息
                        if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1)
                        {
                            // The first call uses the steel-size list FxyBeam2 with last argument
                            // false, the second the edge-member list FxyBeam1 with true. Both get
                            // the same half widths and square-rooted side lengths.
                            FormBranchPos(iCount, iRank, xx, yy, 0.5f*fNext2, 0.5f*fNext2, iNumBeam1, FxyBeam2, fL,
                                (float) Math.Sqrt(fNnext),
                                (float) Math.Sqrt(fNnext1), fL1, this, chFlagBeam2, chVLC, false);
                            FormBranchPos(iCount, iRank, xx, yy, 0.5f*fNext2, 0.5f*fNext2, iBeamH2, FxyBeam1, fL,
                                (float) Math.Sqrt(fNnext), (float) Math.Sqrt(fNnext1), fL1, this, BChFlag1, chVLC,
                                true);
                            // With chNoDrawBranchSize set, DelBranchInterval then works on the
                            // run's XY list.
                            if (TGsGlobal.WStates.ShowParameter.chNoDrawBranchSize == 1)
                            {
                                DelBranchInterval(iCount, iRank, xx, yy, iBeamH1, XY, fL, chXYFlag);
                            }
                        }
                        //      形成构件间隔信息
                        TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(xx, yy, 0.5f*fNext2, 0.5f*fNext2, iBeamH1, XY,
                            fL, (float) Math.Sqrt(fNnext),
                            (float) Math.Sqrt(fNnext1), fL1, this, chXYFlag, chVLC, false);
                        //      处理连梁
                        if (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1)
                        {
                            // The link-beam information uses the run's end points in iL to iL1
                            // order, which the swap after chaining keeps aligned with fL.
                            TGsGlobal.WStates.GraphGroup.SetLLBeamMarkInform(innerpoint[iL].x, innerpoint[iL].y,
                                innerpoint[iL1].x, innerpoint[iL1].y, fL, 0.5f*fNext2, 0.5f*fNext2,
                                (float) Math.Sqrt(fNnext),
                                (float) Math.Sqrt(fNnext1), chVLC);
                        }
                    }
                }

                chFlag = null;
                iRank = null;
                XY = null;
                chXYFlag = null;
            }

            // True is returned whenever the loop completes or WallForce is absent.
            return true;
        }

        /// <summary>
        /// Looks for an axis line near (xxx0, yyy0) and records its offset along an, measured from
        /// (xx0, yy0), with kind 2. The probe runs at angle an + 90 with width fB, first on the
        /// left of the direction from 0.2 to 0.5 away, then on the right from 0.5 to 0.2. Example:
        /// an = 0 gives probe points (xxx0, yyy0 + 0.2) and (xxx0, yyy0 + 0.5). A line found from
        /// (3, 5) to (3, 7) with xx0 = 1 then inserts 2. It returns true on the first hit, else
        /// false with XY unchanged.
        /// </summary>
        public bool GetAxisMark(float xxx0, float yyy0, float xx0, float yy0, float an, float fB, ref short oNumXY,
            float[] XY,
            sbyte[] chFlags)
        {
            float c, s, fx3, fx4, fy3, fy4, fn;
            c = (float) Math.Cos(an*3.1415925f/180);
            s = (float) Math.Sin(an*3.1415925f/180);
            // fn wraps back under 360: an of 300 gives 390, then 30.
            if ((fn = an + 90.0f) >= 360.0f)
            {
                fn -= 360.0f;
            }

            if (TGsGlobal.WStates.GraphGroup.GetThroughLine(fn, xxx0 - 0.2f*s, yyy0 + 0.2f*c, xxx0 - 0.5f*s,
                yyy0 + 0.5f*c,
                fB, out fx3, out fy3, out fx4, out fy4))
            {
                float flen;
                // The offset is the dot product of the found line's midpoint minus (xx0, yy0) with
                // the unit vector (c, s).
                flen = (0.5f*(fx3 + fx4) - xx0)*c + (0.5f*(fy3 + fy4) - yy0)*s;
                TGsGlobal.WStates.GraphGroup.InsertXY(flen, ref oNumXY, XY, chFlags, 2, 0.01f);
                return true;
            }

            // The right-hand probe runs only if the left-hand one finds nothing, so at most one
            // entry is added per call.
            if (TGsGlobal.WStates.GraphGroup.GetThroughLine(fn, xxx0 + 0.5f*s, yyy0 - 0.5f*c, xxx0 + 0.2f*s,
                yyy0 - 0.2f*c,
                fB, out fx3, out fy3, out fx4, out fy4))
            {
                float flen1;
                flen1 = (0.5f*(fx3 + fx4) - xx0)*c + (0.5f*(fy3 + fy4) - yy0)*s;
                TGsGlobal.WStates.GraphGroup.InsertXY(flen1, ref oNumXY, XY, chFlags, 2, 0.01f);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds, for segment i, the offset along fAn of the axis line found through that segment,
        /// measured from (xx0, yy0), with kind chFlag. It returns false when WallForce is null or
        /// no line is found.
        /// </summary>
        public bool FormAllBranchOffsetInterval(short i, float xx0, float yy0, float fAn, ref short oNumXY,
            float[] XY,
            sbyte[] chFlags, sbyte chFlag)
        {
            if (WallForce != null)
            {
                // fWidth stays 0.2 unless a branch lies under the segment's midpoint.
                float fWidth = 0.2f,
                    xx,
                    yy,
                    x1,
                    y1,
                    x2,
                    y2,
                    x11,
                    y11,
                    x22,
                    y22,
                    c,
                    s,
                    flen,
                    fAn1;
                xx = 0.5f*(innerpoint[WallForce.i1[i]].x + innerpoint[WallForce.i2[i]].x);
                yy = 0.5f*(innerpoint[WallForce.i1[i]].y + innerpoint[WallForce.i2[i]].y);
                TLinkedListNode<TLine> pN = OnBranch(xx, yy);
                //      形成轴线标注区间，通过该方法。
                x1 = innerpoint[WallForce.i1[i]].x;
                y1 = innerpoint[WallForce.i1[i]].y;
                x2 = innerpoint[WallForce.i2[i]].x;
                y2 = innerpoint[WallForce.i2[i]].y;
                if (pN != null)
                {
                    fWidth = pN.Value.GetWide();
                    TBranch k_pBranch = (TBranch) pN.Value;
                    // A branch with distinct endpoints replaces the segment's endpoints and
                    // midpoint. A degenerate branch still supplies its width.
                    if ((float) Math.Abs(k_pBranch.x1 - k_pBranch.x2) > 0.01 ||
                        (float) Math.Abs(k_pBranch.y1 - k_pBranch.y2) > 0.01)
                    {
                        x1 = k_pBranch.x1;
                        y1 = k_pBranch.y1;
                        x2 = k_pBranch.x2;
                        y2 = k_pBranch.y2;
                        xx = 0.5f*(x1 + x2);
                        yy = 0.5f*(y1 + y2);
                    }
                }

                fAn1 = TGsGlobal.GetAngle(x1, y1, x2, y2);
                // Same normalisation into [0, 92] or (272, 360) as the run direction, so the
                // through-line search sees one direction per wall line.
                if (fAn1 > 92 && fAn1 <= 272)
                {
                    if ((fAn1 += 180) >= 360.0F)
                    {
                        fAn1 -= 360.0f;
                    }
                }

                if (
                    TGsGlobal.WStates.GraphGroup.GetThroughLine(fAn1, x1, y1, x2, y2, fWidth, out x11, out y11, out x22,
                        out y22))
                {
                    // fAn is a by-value parameter, so converting it to radians here does not reach
                    // the caller.
                    fAn = fAn*3.1415925f/180.0F;
                    c = (float) Math.Cos(fAn);
                    s = (float) Math.Sin(fAn);
                    // The midpoint of the found line's two endpoints is projected on (c, s)
                    // relative to (xx0, yy0), as in GetAxisMark.
                    flen = (0.5f*(x11 + x22) - xx0)*c + (0.5f*(y11 + y22) - yy0)*s;
                    TGsGlobal.WStates.GraphGroup.InsertXY(flen, ref oNumXY, XY, chFlags, chFlag, 0.01f);
                    return true;
                }
            }

            return false;
        }
    }
}
