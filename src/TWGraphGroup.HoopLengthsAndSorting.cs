/*
 * Part of TWGraphGroup that measures hoop steel lengths from polygon outlines and renumbers and
 * reorders the group's column and beam lists. GetDensityOutAndInnerLength drives the geometry: it
 * tests each hoop edge against the other hoops with the three OverLap methods, trims edge ends
 * toward the frame outline with the two GetModConerOutLen overloads, and sums inner, outer and
 * horn lengths. SortForLastLayer loads another standard layer into a temporary TWStates by
 * swapping TGsGlobal.WStates, carries column numbers across by position, then fills gaps and
 * sorts. The height methods map a standard layer to a floor range and read elevations from the
 * global state, and the beam methods reorder or renumber MajorTableHead.
 */
using Autodesk.Revit.DB;
using System;
using System.Windows.Forms;


namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Sums scaled edge lengths of the hoops in pDensityCorner, where corner j of hoop i is at
        /// [j, i] and hoop i has iHoopCoordNum[i] corners (at most 20, the size of the local
        /// arrays). An edge that overlaps an edge of another hoop is left out of the totals. Every
        /// other edge is scaled by fLfac and added to the inner or outer total, and also to fHornLL
        /// when horn flags apply. All three ref outputs are reset first, so nothing accumulates
        /// across calls.
        /// </summary>
        public void GetDensityOutAndInnerLength(Int16 iFrameCornerNum, TCoord[] pFrameCorner, Int16 iHoopNum, Int16[] iHoopCoordNum,
		                                 TCoord[,] pDensityCorner,
		                                 float fLfac, float fTrueDis, ref float fInnerHoopSteelLen, ref float fOuterHoopSteelLen,
                                         bool bHornToDensity, bool[,] bHorn,
		                                 ref float fHornLL, bool[] bOuterHoops
		                                 )
        {
            fInnerHoopSteelLen = fOuterHoopSteelLen = 0;
            fHornLL = 0;
            Int16 i, j, k, m;
            // bCalCoorde[j] keeps true only for an edge that overlaps another hoop's edge; those
            // edges are the ones skipped from the totals below.
            bool[] bCalCoorde = new bool[20];
            bool bOuterHoop = false;
            TCoord[] coord = new TCoord[20];
            float[] Outlen = new float[20];

            float fLen;

            // Hoops with zero or one corner have no edge and add nothing.
            for (i = 0; i < iHoopNum; i++)
            {
                if (iHoopCoordNum[i] <= 1) continue;

                // A two-corner hoop starts as inner and larger polygons start as outer; the
                // overlap count below can still change this.
                if (iHoopCoordNum[i] == 2) bOuterHoop = false;
                else bOuterHoop = true;

                int overnum = 0;
                bool over2 = false;
                // Reset for each hoop so flags from the previous hoop do not carry over.
                for (j = 0; j < 20; j++) bCalCoorde[j] = true;
                for (j = 0; j < iHoopCoordNum[i]; j++)
                {
                    // The closing edge from the last corner back to corner 0 is tested here; for a
                    // two-corner hoop the j != 1 guard sends the second pass to the else branch
                    // instead.
                    if ((j == iHoopCoordNum[i] - 1) && (j != 1))
                    {
                        // OverLapDensity returns 0 for no overlap, 1 for an overlap, and 2 for an
                        // overlap where an end lies within fTrueDis of an end of the other edge.
                        k = OverLapDensity(i, pDensityCorner[j, i].x, pDensityCorner[j, i].y,
                                                pDensityCorner[0, i].x, pDensityCorner[0, i].y, iHoopNum, pDensityCorner, iHoopCoordNum,
                                                fLfac, fTrueDis);
                        if (k == (short)0) bCalCoorde[j] = false;
                        if (k == (short)1 || k == (short)2) overnum++;
                        if (k == (short)2) over2 = true;
                    }
                    else
                    {
                        k = OverLapDensity(i, pDensityCorner[j, i].x, pDensityCorner[j, i].y,
                                                pDensityCorner[j + 1, i].x, pDensityCorner[j + 1, i].y, iHoopNum, pDensityCorner, iHoopCoordNum,
                                                fLfac, fTrueDis);
                        if (k == 0) bCalCoorde[j] = false;
                        if (k == 1 || k == 2) overnum++;
                        if (k == 2) over2 = true;
                    }
                }
                // A hoop sharing two or more edges with other hoops, none of them meeting at an
                // end, is treated as inner. A non-null bOuterHoops, indexed by hoop, then
                // overrides the whole classification.
                if (overnum >= 2 && over2 == false) bOuterHoop = false;
                if (bOuterHoops != null) bOuterHoop = bOuterHoops[i];


                // Overlap tests keep using the original pDensityCorner points, while the lengths
                // below are measured on this copy after its corners are moved.
                for (j = 0; j < iHoopCoordNum[i]; j++)
                {
                    Outlen[j] = 0;
                    coord[j].x = pDensityCorner[j, i].x;
                    coord[j].y = pDensityCorner[j, i].y;
                }

                // A two-corner hoop is measured with the scalar overload, which trims at frame
                // crossings, and always goes to the inner total; it counts only when its edge
                // overlaps nothing.
                if (iHoopCoordNum[i] == 2)
                {
                    if (bCalCoorde[0] == false)
                    {
                        fLen = GetModConerOutLen(iFrameCornerNum, pFrameCorner, coord, (Int16)2, fTrueDis) * fLfac;
                        fInnerHoopSteelLen += fLen;
                    }
                    continue;
                }

                // Fills Outlen with a per-edge offset to a nearby parallel frame edge (0 where
                // there is none), which ModCornerForOutLen on the global group then uses to move
                // the corners in coord.
                GetModConerOutLen(iFrameCornerNum, pFrameCorner, coord,
                                iHoopCoordNum[i], Outlen, fTrueDis);
                TGsGlobal.WStates.GraphGroup.ModCornerForOutLen(iHoopCoordNum[i],
                                                                ref coord, Outlen);

                for (j = 0; j < iHoopCoordNum[i]; j++)
                {
                    if (bCalCoorde[j] == true)
                    {
                        // For an overlapping edge that is not itself flagged as horn: if it lies
                        // on a horn edge of another hoop and on no non-horn edge, its length is
                        // subtracted from fHornLL.
                        if (bHornToDensity == true && bHorn[j, i] == false)
                        {
                            // m is the next corner, wrapping to 0 after the last.
                            m = (Int16)(j + 1);
                            if (m == iHoopCoordNum[i]) m = 0;

                            if ((OverLapHorn(i, pDensityCorner[j, i].x, pDensityCorner[j, i].y,
                                              pDensityCorner[m, i].x, pDensityCorner[m, i].y, iHoopNum, pDensityCorner, iHoopCoordNum,
                                              fLfac, fTrueDis, bHorn) > 0)
                                 && (OverLapOnlyDensity(i, pDensityCorner[j, i].x, pDensityCorner[j, i].y,
                                                        pDensityCorner[m, i].x, pDensityCorner[m, i].y, iHoopNum, pDensityCorner, iHoopCoordNum,
                                                        fLfac, fTrueDis, bHorn) == 0)
                               )
                            {
                                // Measured on the moved coord points, with the last edge wrapping
                                // to corner 0 just like the edge tested above.
                                if (j == iHoopCoordNum[i] - 1)
                                    fLen = (float)Math.Sqrt((coord[j].x - coord[0].x) * (coord[j].x - coord[0].x)
                                                          + (coord[j].y - coord[0].y) * (coord[j].y - coord[0].y)) * fLfac;
                                else
                                    fLen = (float)Math.Sqrt((coord[j].x - coord[j + 1].x) * (coord[j].x - coord[j + 1].x)
                                                          + (coord[j].y - coord[j + 1].y) * (coord[j].y - coord[j + 1].y)) * fLfac;

                                fHornLL -= fLen;
                            }
                        }

                        continue;
                    }
 
                    if (j == iHoopCoordNum[i] - 1)
                        fLen = (float)Math.Sqrt((coord[j].x - coord[0].x) * (coord[j].x - coord[0].x)
                                              + (coord[j].y - coord[0].y) * (coord[j].y - coord[0].y)) * fLfac;
                    else
                        fLen = (float)Math.Sqrt((coord[j].x - coord[j + 1].x) * (coord[j].x - coord[j + 1].x)
                                              + (coord[j].y - coord[j + 1].y) * (coord[j].y - coord[j + 1].y)) * fLfac;
                    // Only outer hoops can add to fHornLL; inner hoops add to fInnerHoopSteelLen
                    // alone.
                    if (bOuterHoop == false) fInnerHoopSteelLen += fLen;
                    else
                    {
                        fOuterHoopSteelLen += fLen;
                        if (bHornToDensity == true && bHorn[j, i] == true) fHornLL += fLen;
                    }
                }
            }

            // The subtractions above can leave fHornLL below zero; it is clamped so the result is
            // never negative.
            if (fHornLL < 0) fHornLL = 0;
        }

        /// <summary>
        /// Searches every hoop except k for an edge that the segment (x1,y1)-(x2,y2) lies along,
        /// and returns at the first match. Each edge runs from the previous corner (x3,y3),
        /// starting at the last corner so the closing edge is included, to the current corner
        /// (x4,y4). A match needs both segment ends within fTrueDis of the edge's line, the segment
        /// shorter than the edge, and TGsGlobal.GetRatio for the perpendicular through the
        /// segment's midpoint above -0.00001.
        /// </summary>
        public Int16 OverLapDensity(Int16 k, float x1, float y1, float x2, float y2, Int16 oDensityNum, TCoord[,] pDensityCorner, Int16[] iCoordNum,
                             float fLfac, float fTrueDis)
        {
            Int16 i, j;
            float x3, y3, x4, y4;
            float Len1, Len2;
            for (j = 0; j < oDensityNum; j++)
            {
                if (j == k) continue;
                x3 = pDensityCorner[iCoordNum[j] - 1, j].x;
                y3 = pDensityCorner[iCoordNum[j] - 1, j].y;
                for (i = 0; i < iCoordNum[j]; i++)
                {
                    x4 = pDensityCorner[i, j].x;
                    y4 = pDensityCorner[i, j].y;

                    Len1 = PointToLine(x1, y1, x3, y3, x4, y4);
                    Len2 = PointToLine(x2, y2, x3, y3, x4, y4);
                    // Squared lengths are compared, so no square root is needed; a segment as long
                    // as the edge or longer never matches.
                    if (Math.Abs(Len1) < fTrueDis && Math.Abs(Len2) < fTrueDis &&
                         (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) < (x3 - x4) * (x3 - x4) + (y3 - y4) * (y3 - y4) &&
                         TGsGlobal.GetRatio(x3, y3, x4, y4, 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.5f * (x1 + x2) + (y2 - y1), 0.5f * (y1 + y2) - (x2 - x1)) > -0.00001)
                    {
                        // Closeness of ends is checked per axis, a square of side 2*fTrueDis
                        // around each end; any one close pair gives 2.
                        if (Math.Abs(x1 - x3) < fTrueDis && Math.Abs(y1 - y3) < fTrueDis ||
                             Math.Abs(x1 - x4) < fTrueDis && Math.Abs(y1 - y4) < fTrueDis ||
                             Math.Abs(x2 - x3) < fTrueDis && Math.Abs(y2 - y3) < fTrueDis ||
                             Math.Abs(x2 - x4) < fTrueDis && Math.Abs(y2 - y4) < fTrueDis) return 2;
                        else return 1;
                    }

                    // The current corner becomes the start of the next edge.
                    x3 = x4;
                    y3 = y4;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same test and return codes as OverLapDensity, but edges flagged as horn in bHorn are
        /// skipped.
        /// </summary>
        public Int16 OverLapOnlyDensity(Int16 k, float x1, float y1, float x2, float y2, Int16 oDensityNum, TCoord[,] pDensityCorner, Int16[] iCoordNum,
                             float fLfac, float fTrueDis, bool[,] bHorn)
        {
            Int16 i, j;
            float x3, y3, x4, y4;
            float Len1, Len2;
            Int16 l;
            for (j = 0; j < oDensityNum; j++)
            {
                if (j == k) continue;
                x3 = pDensityCorner[iCoordNum[j] - 1, j].x;
                y3 = pDensityCorner[iCoordNum[j] - 1, j].y;
                for (i = 0; i < iCoordNum[j]; i++)
                {
                    x4 = pDensityCorner[i, j].x;
                    y4 = pDensityCorner[i, j].y;
                    // An edge is flagged by its starting corner l, the corner before i, which
                    // wraps to the last corner when i is 0; with 4 corners, the edge ending at
                    // corner 0 uses bHorn[3, j].
                    l = (Int16)(i - 1);
                    if (l < 0) l = (Int16)(iCoordNum[j] - 1);
                    if (bHorn[l, j] == true)
                    {
                        // The start point must still advance when an edge is skipped, or the next
                        // edge would span two corners.
                        x3 = x4;
                        y3 = y4;
                        continue;
                    }

                    Len1 = PointToLine(x1, y1, x3, y3, x4, y4);
                    Len2 = PointToLine(x2, y2, x3, y3, x4, y4);
                    if (Math.Abs(Len1) < fTrueDis && Math.Abs(Len2) < fTrueDis &&
                         (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) < (x3 - x4) * (x3 - x4) + (y3 - y4) * (y3 - y4) &&
                         TGsGlobal.GetRatio(x3, y3, x4, y4, 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.5f * (x1 + x2) + (y2 - y1), 0.5f * (y1 + y2) - (x2 - x1)) > -0.00001)
                    {
                        if (Math.Abs(x1 - x3) < fTrueDis && Math.Abs(y1 - y3) < fTrueDis ||
                             Math.Abs(x1 - x4) < fTrueDis && Math.Abs(y1 - y4) < fTrueDis ||
                             Math.Abs(x2 - x3) < fTrueDis && Math.Abs(y2 - y3) < fTrueDis ||
                             Math.Abs(x2 - x4) < fTrueDis && Math.Abs(y2 - y4) < fTrueDis) return 2;
                        else return 1;
                    }

                    x3 = x4;
                    y3 = y4;
                }
            }
            return 0;
        }
        /// <summary>
        /// Mirror of OverLapOnlyDensity: only edges whose bHorn flag is true are tested.
        /// </summary>
        public Int16 OverLapHorn(Int16 k, float x1, float y1, float x2, float y2, Int16 oDensityNum, TCoord[,] pDensityCorner, Int16[] iCoordNum,
                             float fLfac, float fTrueDis, bool[,] bHorn)
        {
            Int16 i, j;
            float x3, y3, x4, y4;
            float Len1, Len2;
            Int16 l;
            for (j = 0; j < oDensityNum; j++)
            {
                if (j == k) continue;
                x3 = pDensityCorner[iCoordNum[j] - 1, j].x;
                y3 = pDensityCorner[iCoordNum[j] - 1, j].y;
                for (i = 0; i < iCoordNum[j]; i++)
                {
                    x4 = pDensityCorner[i, j].x;
                    y4 = pDensityCorner[i, j].y;
                    l = (Int16)(i - 1);
                    if (l < 0) l = (Int16)(iCoordNum[j] - 1);
                    if (bHorn[l, j] == false)
                    {
                        x3 = x4;
                        y3 = y4;
                        continue;
                    }

                    Len1 = PointToLine(x1, y1, x3, y3, x4, y4);
                    Len2 = PointToLine(x2, y2, x3, y3, x4, y4);
                    if (Math.Abs(Len1) < fTrueDis && Math.Abs(Len2) < fTrueDis &&
                         (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) < (x3 - x4) * (x3 - x4) + (y3 - y4) * (y3 - y4) &&
                         TGsGlobal.GetRatio(x3, y3, x4, y4, 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.5f * (x1 + x2) + (y2 - y1), 0.5f * (y1 + y2) - (x2 - x1)) > -0.00001)
                    {
                        if (Math.Abs(x1 - x3) < fTrueDis && Math.Abs(y1 - y3) < fTrueDis ||
                             Math.Abs(x1 - x4) < fTrueDis && Math.Abs(y1 - y4) < fTrueDis ||
                             Math.Abs(x2 - x3) < fTrueDis && Math.Abs(y2 - y3) < fTrueDis ||
                             Math.Abs(x2 - x4) < fTrueDis && Math.Abs(y2 - y4) < fTrueDis) return 2;
                        else return 1;
                    }

                    x3 = x4;
                    y3 = y4;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns the length of the segment pCorner[0]-pCorner[1] after moving each end to where
        /// the segment's line crosses the frame outline, when that crossing lies more than 0.1 and
        /// less than 3 times fTrueDis from the end; each moved end is also pulled back by fTrueDis.
        /// Only the first two corners are read. Example with fTrueDis 20, corners (0,0) and
        /// (100,0), and frame edges crossed at x = -30 and x = 130: both qualify, giving 160 - 40 =
        /// 120; with no crossing the result stays 100.
        /// </summary>
        public float GetModConerOutLen(Int16 iFrameCornerNum, TCoord[] pFrameCorner, TCoord[] pCorner,
        							 Int16 iCornerNum, float fTrueDis)
        {
	        float outlen1 = 0, outlen2 = 0;
	        float InstLen1 = 0, InstLen2 = 0, InstLen;


	        float fa, fb, fc, fd, fxx, fyy;

	        float tempx,  tempy;
	        float fwallx = 0, fwally = 0;
	        float off;
	        float maxlen;
	        float fx = 0, fy = 0;
	        float f1x = 0, f1y = 0;
	        bool bLine1;
	        bool bLine2;


	        bLine1 = false;
	        bLine2 = false;


	        fa = pCorner[0].x;
	        fb = pCorner[0].y;

	        fc = pCorner[1].x;
	        fd = pCorner[1].y;

	        // maxlen and off bound how far a crossing may be from a corner and still count.
	        maxlen = 3 * fTrueDis;
	        off = 0.1f * fTrueDis;

	        for (int i = 0; i < iFrameCornerNum; i++)
	        {

		        int n;
		        n = i + 1;
		        // Frame edges wrap from the last corner back to corner 0.
		        if (i == iFrameCornerNum - 1)n = 0;

		        fxx = pFrameCorner[i].x;
		        fyy = pFrameCorner[i].y;
		        tempx = pFrameCorner[n].x;
		        tempy = pFrameCorner[n].y;

		        // LineCrossPoint fills fwallx, fwally when it returns true; the two range checks
		        // then keep only points within the frame edge's x and y span.
		        if (TGsGlobal.LineCrossPoint(fa, fb, fc, fd, fxx, fyy, tempx, tempy, ref fwallx, ref fwally) == true)
		        {
			        if ((fwallx >= fxx) && (fwallx <= tempx) || (fwallx >= tempx) && (fwallx <= fxx))
			        {
				        if ((fwally >= fyy) && (fwally <= tempy) || (fwally >= tempy) && (fwally <= fyy))
				        {
					        InstLen1 = (float)Math.Sqrt((fa - fwallx) * (fa - fwallx) + (fb - fwally) * (fb - fwally));
					        InstLen2 = (float)Math.Sqrt((fc - fwallx) * (fc - fwallx) + (fd - fwally) * (fd - fwally));

					        // A crossing is given to the nearer corner; both inner branches store
					        // it the same way, so the last qualifying frame edge for each end
					        // wins.
					        if (InstLen1 <= InstLen2 && InstLen1 < maxlen && InstLen1 > off)
					        {
						        if (InstLen1 < outlen1)
						        {
							        outlen1 = InstLen1;
							        f1x = fwallx;
							        f1y = fwally;

						        }
						        else
						        {
							        outlen1 = InstLen1;
							        f1x = fwallx;
							        f1y = fwally;

						        }
						        bLine1 = true;
					        }
					        else if (InstLen1 >= InstLen2 && InstLen2 < maxlen && InstLen2 > off)
					        {
						        if (InstLen2 < outlen2)
						        {
							        outlen2 = InstLen2;
							        fx = fwallx;
							        fy = fwally;

						        }
						        else
						        {
							        outlen2 = InstLen2;
							        fx = fwallx;
							        fy = fwally;

						        }
						        bLine2 = true;
					        }
				        }
			        }
		        }

	        }


	        // Each found crossing replaces its corner and takes off fTrueDis; with neither found,
	        // the plain corner distance is returned untrimmed.
	        if (bLine2 == true && bLine1 != false)
	        {
		        InstLen = (float)Math.Sqrt((f1x - fx) * (f1x - fx) + (f1y - fy) * (f1y - fy)) - 2 * fTrueDis;

	        }
	        else if (bLine2 == false && bLine1 != false)
	        {
		        InstLen = (float)Math.Sqrt((f1x - fc) * (f1x - fc) + (f1y - fd) * (f1y - fd)) - fTrueDis;

	        }
	        else if (bLine2 == true && bLine1 == false)
	        {
		        InstLen = (float)Math.Sqrt((fa - fx) * (fa - fx) + (fb - fy) * (fb - fy)) - fTrueDis;

	        }
	        else
		        InstLen = (float)Math.Sqrt((fa - fc) * (fa - fc) + (fb - fd) * (fb - fd));


	        return InstLen;
        }
        /// <summary>
        /// For each edge of pCorner, closing edge included, looks for frame edges parallel to it
        /// within 2 degrees in either direction whose line lies more than 0.1 and less than 3 times
        /// fTrueDis from the edge's first corner, and writes that distance less fTrueDis to
        /// fOutLens[i]. Edges with no such frame edge keep 0. fOutLens needs at least iCornerNum
        /// entries.
        /// </summary>
        public void GetModConerOutLen(Int16 iFrameCornerNum, TCoord[] pFrameCorner, TCoord[] pCorner,
        							 Int16 iCornerNum, float[] fOutLens, float fTrueDis)
        {
	        float InstLen1 = 0, outlen1 = 0;
	        float fa, fb, fc, fd;

	        float fAngle1, fAngle2, fAngle;

	        for (int i = 0; i < iCornerNum; i++)
	        {
		        // Reset for each edge so a value from the previous edge is never reused.
		        outlen1 = InstLen1 = 0;
		        fOutLens[i] = 0;

		        int n;
		        n = i + 1;
		        if (i == iCornerNum - 1)n = 0;


		        fAngle1 = TGsGlobal.GetAngle(pCorner[i].x, pCorner[i].y, pCorner[n].x, pCorner[n].y);
		        fa = 0.5f * (pCorner[i].x + pCorner[n].x);
		        fb = 0.5f * (pCorner[i].y + pCorner[n].y);

		        // (fc, fd) is the midpoint moved along the edge direction turned a quarter turn,
		        // (-dy, dx); with the midpoint it defines the perpendicular through the middle of
		        // the edge. The same is built at both corners below.
		        fc = fa - (pCorner[n].y - pCorner[i].y);
		        fd = fb + (pCorner[n].x - pCorner[i].x);

                float f1x = pCorner[i].x;
                float f1y = pCorner[i].y;
                float f1c = f1x - (pCorner[n].y - pCorner[i].y);
                float f1d = f1y + (pCorner[n].x - pCorner[i].x);

                float f2x = pCorner[n].x;
                float f2y = pCorner[n].y;
                float f2c = f2x - (pCorner[n].y - pCorner[i].y);
                float f2d = f2y + (pCorner[n].x - pCorner[i].x);
        		
		        for (int j = 0; j < iFrameCornerNum; j++)
		        {

			        // n is reused for the frame edge's next index; the corner points above were
			        // already copied, so they are not disturbed.
			        n = j + 1;
			        if (j == iFrameCornerNum - 1)n = 0;

			        fAngle2 = TGsGlobal.GetAngle(pFrameCorner[j].x, pFrameCorner[j].y, pFrameCorner[n].x, pFrameCorner[n].y);

			        fAngle = Math.Abs(fAngle1 - fAngle2);
			        // The 2, 180 and 360 tolerances treat GetAngle's results as degrees, accepting
			        // frame edges in the same or the opposite direction.
			        if (fAngle < 2 || Math.Abs(fAngle - 180) < 2 || Math.Abs(fAngle - 360) < 2)
			        {
				        // Distance is taken from the edge's first corner only; without Math.Abs
				        // here, only a value above 0.1*fTrueDis passes the next test.
				        InstLen1 = PointToLine(pCorner[i].x, pCorner[i].y, pFrameCorner[j].x, pFrameCorner[j].y, pFrameCorner[n].x, pFrameCorner[n].y);

				        if (InstLen1 < fTrueDis * 3 && InstLen1 > fTrueDis * 0.1f)
				        {
					        // outlen1 takes the first in-range distance and is not changed after
					        // that, so a later frame edge can only confirm it: one at the same or
					        // a smaller distance still sets fOutLens[i] to the first distance less
					        // fTrueDis.
					        if (outlen1 < 0.001f)
					        {
						        outlen1 = InstLen1;
					        }

					        float fintemp, fintemp1, fintemp2;
					        fintemp = TGsGlobal.GetRatio(pFrameCorner[j].x, pFrameCorner[j].y, pFrameCorner[n].x, pFrameCorner[n].y, fa, fb, fc, fd);
                            fintemp1 = TGsGlobal.GetRatio(pFrameCorner[j].x, pFrameCorner[j].y, pFrameCorner[n].x, pFrameCorner[n].y, f1x,
                                f1y, f1c, f1d);
                            fintemp2 = TGsGlobal.GetRatio(pFrameCorner[j].x, pFrameCorner[j].y, pFrameCorner[n].x, pFrameCorner[n].y, f2x,
                                f2y, f2c, f2d);

					        if (InstLen1 <= outlen1 + 0.00001)
					        {
						         // Passing GetRatio at the midpoint perpendicular or at either
						         // end's perpendicular is enough.
						         if (fintemp > -0.00001 || fintemp1 > -0.00001 ||fintemp2 > -0.00001)
						         {
							        fOutLens[i] = outlen1 - fTrueDis;
						        }
					        }
				        }
			        }


		        }
	        }
        }

        /// <summary>
        /// Renumbers this group's wall-column groups in GBAColHead to follow the numbering of
        /// standard layer oLastStdLayerNo, then sorts them by number and calls SortAColBranch(0).
        /// Nothing happens when the list has fewer than two entries or when that layer's view plan,
        /// named from its layer name plus a fixed suffix, is not found through TGsGlobal.States.
        /// </summary>
        public void SortForLastLayer(Int16 oLastStdLayerNo)
        {
            if (GBAColHead == null || GBAColHead.First == null || GBAColHead.Count == 1) return;

            string tmpFile = "";
            TGsGlobal.WStates.GraphGroup.GetJLayerName(oLastStdLayerNo, ref tmpFile, true);
            tmpFile += "墙柱钢筋图";
            if (
                !TGsGlobal.States.GraphGroup
                    .IsViewPlanExisted(tmpFile)) return;

            // ReadAnInform and LoadGraph work on TGsGlobal.WStates, so the global is pointed at a
            // fresh TWStates with the same file name while the other layer loads, and restored
            // right after; anything called between these lines affects LastStates, not the current
            // state.
            TWStates LastStates = new TWStates();
            LastStates.Path.FileName = TGsGlobal.WStates.Path.FileName;
            TWStates wsTemp = TGsGlobal.WStates;
            TGsGlobal.WStates = LastStates;
            TGsGlobal.WStates.GraphGroup.ReadAnInform();
            TGsGlobal.WStates.DrawWindow.stdlayer = oLastStdLayerNo;
            // geolayer is the first geometric floor of the layer: 1 for layer 1, otherwise one
            // past the last floor of the layer before; geostdfloor {3, 6} with layer 2 gives 4.
            if (oLastStdLayerNo == 1)
            {
                TGsGlobal.WStates.DrawWindow.geolayer = 1;
            }
            else
            {
                TGsGlobal.WStates.DrawWindow.geolayer = (Int16)
                                                        (TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[
                                                            oLastStdLayerNo - 1 - 1] + 1);
            }
            TGsGlobal.WStates.GraphGroup.LoadGraph(oLastStdLayerNo);

            TGsGlobal.WStates = wsTemp;
            if (
                LastStates.GraphGroup.GBAColHead == null || LastStates.GraphGroup.GBAColHead.First == null 
                || GBAColHead == null || GBAColHead.First == null || GBAColHead.Count == 1)
            {
                // The loaded group is released with DeleteAll on both exits after loading.
                LastStates.GraphGroup.DeleteAll();
                return;
            }
            // Zero marks a column that has not yet been given a number.
            foreach (TGBACol g in GBAColHead)
                g.number = 0;


            Int16 jj;
            TGBACol pThis = null;

            float[] tempx=new float[10];
            float[] tempy = new float[10];
            Int16 tempnum = 0;
            foreach (TGBACol fValue in LastStates.GraphGroup.GBAColHead)
            {
                // For each column of the other layer, up to 10 points on it are looked up; the
                // first point that lands on a still unnumbered column here passes the number over,
                // so each column here takes a number at most once.
                if (LastStates.GraphGroup.GetAColPos(fValue, ref tempnum, tempx, tempy))
                {
                    for (jj = 0; jj < tempnum; jj++)
                    {
                        if (
                            OnACol(tempx[jj], tempy[jj], ref pThis) !=
                            null && pThis != null && pThis.number == 0)
                        {
                            pThis.number = fValue.number;
                            break;
                        }
                    }
                }
            }



            LastStates.GraphGroup.DeleteAll();
            int sortnum;

            // Fills gaps: numbers already taken are skipped, and each free number goes to the next
            // unnumbered column in list order. Example: numbers {2, 0, 0} become {2, 1, 3}, since
            // 1 is free and goes to the first zero, 2 is taken, 3 goes to the second zero, and the
            // loop ends at 4 with no zero left.
            sortnum = 1;
            for (;;)
            {
                bool bFound = false;
                foreach (TGBACol fValue1 in GBAColHead)
                {
                    if (sortnum == fValue1.number)
                    {
                        sortnum++;
                        bFound = true;
                        break;
                    }
                }
                if (bFound) continue;

                foreach (TGBACol fValue1 in GBAColHead)
                {
                    if (fValue1.number == 0)
                    {
                        fValue1.number = (Int16) sortnum;
                        sortnum++;
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) break;
            }
            // Gives the next number to the last column if it is still 0 after the loop.
            if (GBAColHead.Last.Value.number == 0)
                GBAColHead.Last.Value.number = (Int16) sortnum;

            // Exchange sort over node values, ascending by number; nodes stay in place and only
            // their Value references move.
            TLinkedListNode<TGBACol> pNode1 = GBAColHead.First;
            while (pNode1 != null)
            {
                for (TLinkedListNode<TGBACol> pNode2 = pNode1.Next; pNode2 != null; pNode2 = pNode2.Next)
                {
                    if (pNode1.Value.number > pNode2.Value.number)
                    {
                        pThis = pNode1.Value;
                        pNode1.Value = pNode2.Value;
                        pNode2.Value = pThis;
                    }
                }
                pNode1 = pNode1.Next;
            }


            SortAColBranch(0);
        }
        /// <summary>
        /// Returns the first wall node (graph type 1) whose TWWall.OnACol finds a column group at
        /// (x, y), and passes that group out through pGBACol. pGBACol is set to null only when
        /// ColWallHead has items; with an empty list it keeps whatever the caller passed in, so the
        /// return value, not pGBACol alone, tells whether there was a hit.
        /// </summary>
        public TLinkedListNode<TColumnWall> OnACol(float x, float y, ref TGBACol pGBACol)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                pGBACol = null;

                TGBACol pTempGBACol;

                TLinkedListNode<TColumnWall> ColWall = ColWallHead.First;
                while (ColWall != null)
                {
                    if (ColWall.Value.GetGraphType() == 1)
                    {
                        if ((pTempGBACol = ((TWWall)ColWall.Value).OnACol(x, y)) != null)
                        {
                            pGBACol = pTempGBACol;
                            return ColWall;
                        }
                    }

                    ColWall = ColWall.Next;
                }
            }



            return null;
        }
        public void SetColumnPorportion()
        {
            float a;
            // Column scale is the canvas proportion over the column proportion setting; both are
            // cast to float, so a zero setting yields infinity or NaN instead of an exception.
            a = (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / (float)TGsGlobal.WStates.ShowParameter.oColumnPorportion;
            if (ColWallHead != null && ColWallHead.First != null)
                foreach (TColumnWall ColWall in ColWallHead)
                {
                    // Only graph type 2 items, which are TWColumn, take the scale.
                    if (ColWall.GetGraphType() == 2) ((TWColumn)(ColWall)).scaler = a;
                }
        }
        /// <summary>
        /// Passes the request on to each wall (graph type 1).
        /// </summary>
        public void GetBranchNoParallelPos()
        {
            if (ColWallHead != null && ColWallHead.First != null)
                foreach (TColumnWall ColWall in ColWallHead)
                {
                    if (ColWall.GetGraphType() == 1)
                        (((TWWall)ColWall)).GetBranchNoParallelPos();
                }
        }
        /// <summary>
        /// Collects points of pGBACol from the walls into x and y, with iNumXY as a running count
        /// shared across walls; returns true if any point was found. The loop stops once the count
        /// reaches 10, the size of the arrays SortForLastLayer passes in.
        /// </summary>
        public bool GetAColPos(TGBACol pGBACol, ref Int16 iNumXY, float[] x, float[] y)
        {
            iNumXY = 0;
            if (ColWallHead != null && ColWallHead.First != null)
                foreach (TColumnWall ColWall in ColWallHead)
                {
                    if (ColWall.GetGraphType() == 1)
                    {
                        ((TWWall)ColWall)
                            .GetAColPos(pGBACol, ref iNumXY, x, y);
                        if (iNumXY == 10)
                            break;
                    }
                }

            if (iNumXY > 0) return true;
            return false;
        }

        /// <summary>
        /// Returns the first non-null filled region that any wall yields for pGBACol, or null.
        /// </summary>
        public FilledRegion GetAColFilledRegion(TGBACol pGBACol)
        {
            FilledRegion pFilledRegion;
            if (ColWallHead != null && ColWallHead.First != null)
                foreach (TColumnWall ColWall in ColWallHead)
                {
                    if (ColWall.GetGraphType() == 1)
                    {
                        pFilledRegion
                            = ((TWWall)ColWall)
                            .GetAColFilledRegion(pGBACol);
                        if (pFilledRegion != null)
                            return pFilledRegion;
                    }
                }
            return null;
        }

        /// <summary>
        /// Finds the first column (graph type 2) whose GBColumn equals pGBColumn and returns its
        /// m_pColumn; the search ends at that column even when m_pColumn is null.
        /// </summary>
        public TO GetElementForGBColumn(TGBColumn pGBColumn)
        {
            if (ColWallHead != null && ColWallHead.First != null)
                foreach (TColumnWall ColWall in ColWallHead)
                {
                    if (ColWall.GetGraphType() == 2)
                        if (((TWColumn)(ColWall)).GBColumn == pGBColumn)
                            if (((TWColumn)(ColWall)).m_pColumn != null)
                                return ((TWColumn)(ColWall)).m_pColumn;
                            else
                                return null;
                }
            return null;
        }

        /// <summary>
        /// Gives the bottom and top elevations of 1-based standard layer stdlayer. geostdfloor[s-1]
        /// is the last geometric floor of standard layer s, so the layer spans from one past the
        /// previous layer's last floor up to its own last floor. The bottom is WorkDrawCtrl.bottomh
        /// when the layer starts at floor 1, else the height of the floor below; the top is the
        /// height of the last floor.
        /// </summary>
        public void GetColWallFromAndToHeigh(Int16 stdlayer, out float fFromHeigh, out float fToHeigh)
        {
            fFromHeigh = fToHeigh = 0;

            Int16 floorstart, floorend;
            Int16 jianNum;

            if (stdlayer == 1) floorstart = 1;
            else
                floorstart =
                    (Int16) (TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2] + 1);


            floorend =
                TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];

            if (floorstart == 1)
                fFromHeigh = TGsGlobal.WStates.WorkDrawCtrl.bottomh;
            else
            {
                // The bottom comes from the floor just below the layer.
                floorstart--;
                // Height index: the floor's JJRelation jian minus 2 plus sscad, plus 1 more when
                // jian is negative; jianheigh is read at that index minus 1. Example: jian 5 and
                // sscad 1 give jianNum 4 and read jianheigh[3].
                jianNum =
                    (Int16)
                        (TGsGlobal.WStates.JJRelation[floorstart - 1].jian - 2 +
                         TGsGlobal.WStates.WorkDrawCtrl.sscad);
                if (TGsGlobal.WStates.JJRelation[floorstart - 1].jian < 0)
                    jianNum++;
                fFromHeigh =
                    TGsGlobal.WStates.jianheigh[jianNum - 1];
            }

            jianNum =
                (Int16)
                    (TGsGlobal.WStates.JJRelation[floorend - 1].jian - 2 +
                     TGsGlobal.WStates.WorkDrawCtrl.sscad);
            if (TGsGlobal.WStates.JJRelation[floorend - 1].jian < 0)
                jianNum++;
            fToHeigh =
                TGsGlobal.WStates.jianheigh[jianNum - 1];
        }
        /// <summary>
        /// Computes the same from and to heights as GetColWallFromAndToHeigh, then stamps them on
        /// every column group and branch. Each column group also gets the layer number and the
        /// maximum As and Uv from GetMaxTotalAs, which is called on TGsGlobal.WStates.GraphGroup
        /// rather than on this instance.
        /// </summary>
        public void SetFromAndToHeigh(Int16 stdlayer)
        {
            float fFromHeigh, fToHeigh;
            Int16 floorstart, floorend;
            Int16 jianNum;


            if (stdlayer == 1) floorstart = 1;
            else
                floorstart =
                    (Int16) (TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2] + 1);


            floorend =
                TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];

            if (floorstart == 1)
                fFromHeigh = TGsGlobal.WStates.WorkDrawCtrl.bottomh;
            else
            {
                floorstart--;
                jianNum =
                    (Int16)
                        (TGsGlobal.WStates.JJRelation[floorstart - 1].jian - 2 +
                         TGsGlobal.WStates.WorkDrawCtrl.sscad);
                if (TGsGlobal.WStates.JJRelation[floorstart - 1].jian < 0)
                    jianNum++;
                fFromHeigh =
                    TGsGlobal.WStates.jianheigh[jianNum - 1];
            }

            jianNum =
                (Int16)
                    (TGsGlobal.WStates.JJRelation[floorend - 1].jian - 2 +
                     TGsGlobal.WStates.WorkDrawCtrl.sscad);
            if (TGsGlobal.WStates.JJRelation[floorend - 1].jian < 0)
                jianNum++;
            fToHeigh =
                TGsGlobal.WStates.jianheigh[jianNum - 1];

            float fMaxTotalAs = 0, fMaxTotalUv = 0;
            float fCompMaxAs;

            if (GBAColHead != null && GBAColHead.First != null)
                foreach (TGBACol GBAColumn in GBAColHead)
                {
                    GBAColumn.m_fFromHeigh = fFromHeigh;
                    GBAColumn.m_fToHeigh = fToHeigh;
                    GBAColumn.m_oStdLayerNo = stdlayer;
                    fCompMaxAs = TGsGlobal.WStates.GraphGroup.GetMaxTotalAs(GBAColumn, ref fMaxTotalUv);
                    GBAColumn.m_fCompMaxAs = fCompMaxAs;
                    GBAColumn.m_fCompMaxUv = fMaxTotalUv;
                }
            if (GBBranchHead != null && GBBranchHead.First != null)
                foreach (TGBBranch gg in GBBranchHead)
                {
                    gg.m_fFromHeigh = fFromHeigh;
                    gg.m_fToHeigh = fToHeigh;
                }
        }
        /// <summary>
        /// Calls GetBeamNum on each beam of MajorTableHead.
        /// </summary>
        public void GetXBLAB()
        {
            if (MajorTableHead != null && MajorTableHead.First != null)
                foreach (TGBContBeam GBContBeam in MajorTableHead)
                {
                    GBContBeam.GetBeamNum();
                }
        }
        /// <summary>
        /// When ShowParameter.chXBLNoFrom1 is nonzero, moves beams whose IsXL() is true to the end
        /// of MajorTableHead, keeping the relative order within both parts. MajorTableHead is
        /// replaced by a new list; the old list object is cleared, so anything still holding it
        /// sees it empty.
        /// </summary>
        public void SortXBLBeam()
        {
            if (TGsGlobal.WStates.ShowParameter.chXBLNoFrom1 == 0) return;

            if (MajorTableHead != null && MajorTableHead.First != null)
            {
                if (MajorTableHead.Count == 1) return;
                TLinkedList<TGBContBeam> HeadXL = new TLinkedList<TGBContBeam>();
                TLinkedList<TGBContBeam> HeadOther = new TLinkedList<TGBContBeam>();

                foreach (TGBContBeam GBContBeam in MajorTableHead)
                {
                    if (GBContBeam.IsXL() == true)
                    {
                        HeadOther.AddLast(GBContBeam);
                    }
                    else
                    {
                        HeadXL.AddLast(GBContBeam);
                    }
                }

                MajorTableHead.Clear();
                MajorTableHead = HeadXL;
                foreach (TGBContBeam bb in HeadOther)
                    MajorTableHead.AddLast(bb);
                HeadOther.Clear();
            }
        }
        /// <summary>
        /// Moves beams with m_chBeamType 1 to the end of MajorTableHead, keeping the order within
        /// each part, in the same way as SortXBLBeam but with no setting to turn it off.
        /// </summary>
        public void SortLLBeam()
        {
            if (MajorTableHead != null && MajorTableHead.First != null)
            {
                if (MajorTableHead.Count == 1) return;
                TLinkedList<TGBContBeam> HeadLL = new TLinkedList<TGBContBeam>();
                TLinkedList<TGBContBeam> HeadOther = new TLinkedList<TGBContBeam>();

                foreach (TGBContBeam GBContBeam in MajorTableHead)
                {
                    if (GBContBeam.m_chBeamType == (sbyte)1)
                    {
                        HeadOther.AddLast(GBContBeam);
                    }
                    else
                    {
                        HeadLL.AddLast(GBContBeam);
                    }
                }

                MajorTableHead.Clear();
                MajorTableHead = HeadLL;
                foreach (TGBContBeam bb in HeadOther)
                    MajorTableHead.AddLast(bb);
                HeadOther.Clear();
            }
        }
        public void SortMajor()		 //编MajorTableHead->number号 主表号
        {
            SByte number;
            int i;
            if (MajorTableHead != null && MajorTableHead.First != null)
            {
                TLinkedListNode<TGBContBeam> GBContBeam = MajorTableHead.First;
                // number carries the last seen cell type from beam to beam and starts at 3, so a
                // beam without a number object takes the type of the beam before it, or TMajorNum
                // for the first beam.
                number = 3;
                i = 0;
                do
                {
                    // i is the 1-based position in the list, which becomes the beam's number.
                    i++;
                    if (GBContBeam.Value.number != null)
                    {
                        number = GBContBeam.Value.number.GetCellType();
                        // A number object of any other cell type is dropped, and the beam then
                        // stays without one, since number holds that other type and none of the
                        // constructors below applies; following beams without a number stay
                        // without one until a beam of type 3, 20 or 22 appears.
                        if (number != 3 && number != 20 && number != 22)
                            GBContBeam.Value.number = null;
                    }
                    if (GBContBeam.Value.number == null)
                    {
                        if (number == 3)
                            GBContBeam.Value.number = new TMajorNum();
                        else if (number == 20)
                            GBContBeam.Value.number = new TJKMajorNum();
                        else if (number == 22)
                            GBContBeam.Value.number = new TWMajorNum();
                    }
                    if (GBContBeam.Value.number != null)
                    {
                        // The position is written through the global parameters, between
                        // SizeToStates and StatesToSize. Example: beams typed 20, none and 7 give
                        // the first two beams JK numbers 1 and 2 and leave the third without a
                        // number.
                        GBContBeam.Value.number.SizeToStates();
                        if (number == 3)
                            TGsGlobal.WStates.Parameter.MajorNum.number = (Int16)i;
                        else if (number == 20)
                            TGsGlobal.WStates.Parameter.JKMajorNum.number = (Int16)i;
                        else if (number == 22)
                            TGsGlobal.WStates.Parameter.WMajorNum.number = (Int16)i;
                        GBContBeam.Value.number.StatesToSize();
                    }
                    GBContBeam = GBContBeam.Next;
                } while (GBContBeam != null);

                GetXLBeamFirstNo();
                GetLLBeamFirstNo();
            }
        }
    }
}
