/*
 * Supplies the group's beam-reinforcement lookups and its planar geometry helpers. GetSteelLib
 * fills caller-owned arrays with candidate bar-count and diameter rows for a given width. The As
 * and density queries walk the ContBeamHead lists, match spans to a TGBBeam and keep the largest
 * area found. The geometry chain runs from single-segment tests (IsPointInLine, the LineLine
 * overloads) to scan-line crossing lists (LineRgn1, LineRgn2), which PointRgn uses for an even-odd
 * inside test; LineRgn then calls PointRgn and IsPointInPLine to label the pieces of a segment cut
 * by a polygon. The remaining methods walk the beam, table or graph lists, forwarding a call to
 * each element or setting one field.
 */
namespace PrivoNia
{
    using System;
    using System.Collections.Generic;

    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Writes rows of (nn1, nn2, chMaxSteelDiam) from index 0 and leaves the row count in num,
        /// so the arrays must already be long enough for every row written. Bar counts come from
        /// fitting bars of diameter d into the width bb less 50, with a clear gap of 1.5d between
        /// bars: n bars need n*d + (n-1)*1.5d, so n = (bb - 50 + 1.5d) / 2.5d, truncated.
        /// </summary>
        public void GetSteelLib(ref sbyte num, sbyte[] nn1, sbyte[] nn2, sbyte[] chMaxSteelDiam, int bb, sbyte num45, sbyte nummin45, sbyte diam45)
        {
            sbyte maxnum, number, maxdiam;
            if (diam45 < 25)
            {
                // Diameters below 25 are raised to 25 before any count or row uses them.
                diam45 = 25;
            }
            // Example: bb = 300 and diam45 = 25 give (250 + 37.5) / 62.5 = 4.6, truncated to 4;
            // with num45 = 2 the remaining maxnum is 2. A negative result means num45 bars alone
            // exceed the fitted count.
            maxnum = (sbyte)((bb - 50 + 1.5f * diam45) / (1.5f * diam45 + diam45));
            maxnum -= num45;
            num = 0;
            // The first row is written only when num45 already meets nummin45: both counts are
            // zero, and the diameter is the limit for num45 bars across the width.
            if (num45 >= nummin45)
            {
                nn1[num] = 0; nn2[num] = 0;
                // With bb = 300 and num45 = 2 this is 250 / (1.5 + 2) = 71.4, truncated to 71,
                // which falls into the 40 bucket below.
                maxdiam = (sbyte)((bb - 50) / (1.5f * (num45 - 1) + num45));
                // The computed limit is rounded down onto the ladder 25, 28, 32, 36, 40; anything
                // under 28, even under 25, maps to 25, and anything at 40 or more maps to 40.
                if (maxdiam < 28) chMaxSteelDiam[num] = 25;
                else if (maxdiam < 32) chMaxSteelDiam[num] = 28;
                else if (maxdiam < 36) chMaxSteelDiam[num] = 32;
                else if (maxdiam < 40) chMaxSteelDiam[num] = 36;
                else chMaxSteelDiam[num] = 40;
                num++;
            }
            // When num45 bars already overflow the width, only rows with nn1 = 0, nn2 = 1 .. num45
            // and diameter diam45 are produced, and the method returns before the remaining
            // passes.
            if (maxnum < 0)
            {
                for (number = 0; number < num45; number++)
                {
                    nn1[num] = 0;
                    nn2[num] = (sbyte)(number + 1);
                    chMaxSteelDiam[num] = diam45;
                    num++;
                }
                return;
            }
            for (number = 0; number < maxnum; number++)
            {
                // A row is added only when nn1 plus num45 reaches nummin45; if nummin45 is at most
                // num45, every count from 1 to maxnum qualifies.
                if (number + 1 >= nummin45 - num45)
                {
                    nn1[num] = (sbyte)(number + 1);
                    nn2[num] = 0;
                    // The limit uses the total of nn1 + num45 bars. Continuing the example, nn1 =
                    // 1 gives 250 / (1.5*2 + 3) = 41.6, bucket 40, and nn1 = 2 gives 250 / (1.5*3
                    // + 4) = 29.4, bucket 28.
                    maxdiam = (sbyte)((bb - 50) / (1.5f * (nn1[num] + num45 - 1) + nn1[num] + num45));
                    if (maxdiam < 28) chMaxSteelDiam[num] = 25;
                    else if (maxdiam < 32) chMaxSteelDiam[num] = 28;
                    else if (maxdiam < 36) chMaxSteelDiam[num] = 32;
                    else if (maxdiam < 40) chMaxSteelDiam[num] = 36;
                    else chMaxSteelDiam[num] = 40;
                    num++;
                }
            }
            // In the final block nn1 is fixed at maxnum and nn2 runs from 1 to maxnum + num45, all
            // at diam45. With nummin45 = 2 the example ends with rows (0,0,40), (1,0,40),
            // (2,0,28), then (2,1..4,25), so num = 7.
            if (maxnum >= nummin45 - num45)
            {
                for (number = 0; number < maxnum + num45; number++)
                {
                    nn1[num] = maxnum;
                    nn2[num] = (sbyte)(number + 1);
                    chMaxSteelDiam[num] = diam45;
                    num++;
                }
            }
        }
        /// <summary>
        /// Scans each continuous beam for its first span whose GBBeam is gbb, picks a span
        /// according to flag, and keeps in fAs the largest required area over all lists; fAs stays
        /// 0 when no list yields a span. Flag 0 takes the matched span itself, flags 1 and 2 take a
        /// neighbour whose side depends on leftright, and any other flag yields none. i selects one
        /// of five positions and must be 0 to 4.
        /// </summary>
        public void GetMaxBeamAs(TGBBeam gbb, short i, sbyte flag, out float fAs)
        {
            TWBeam val = null;
            fAs = 0.0f;
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> p = ContBeamHead.First;

                do
                {
                    // This skips a missing or empty list, so p1 is never null at the next
                    // line.
                    if (p.Value.BeamHead != null && p.Value.BeamHead.First != null)
                    {
                        TLinkedListNode<TWBeam> p1 = p.Value.BeamHead.First;
                        // val is cleared for each list so that a span chosen in an earlier list is
                        // not reused here.
                        val = null;
                        do
                        {
                            if (p1.Value.GBBeam == gbb)
                            {
                                if (flag == 0)
                                {
                                    val = p1.Value;
                                }
                                else if (flag == 1)
                                {
                                    // Flag 1 takes the previous span when leftright is 1 and the
                                    // next span otherwise; flag 2 takes the opposite side. Cells
                                    // 24 and 27 swap roles with leftright, in the same way that
                                    // position i mirrors to 4 - i below.
                                    if (p1.Value.leftright == 1)
                                    {
                                        // The previous span is rejected when p1 is first in its
                                        // list. It is also rejected when i is 4, the current span
                                        // shows Cell[24] (GetCellShow() == 1), and the previous
                                        // span shows its adjoining cell: Cell[27] if its leftright
                                        // is 1, Cell[24] if it is 0. Because && binds tighter than
                                        // ||, the two parenthesised neighbour groups form one
                                        // term.
                                        if (p1 != p.Value.BeamHead.First && 
                                           (i != 4 || p1.Value.GBBeam == null || p1.Value.GBBeam.Cell[24] == null || p1.Value.GBBeam.Cell[24].GetCellShow() != 1 ||
                                            (p1.Previous.Value.leftright != 1 || p1.Previous.Value.GBBeam == null || p1.Previous.Value.GBBeam.Cell[27] == null || p1.Previous.Value.GBBeam.Cell[27].GetCellShow() != 1) &&
                                            (p1.Previous.Value.leftright != 0 || p1.Previous.Value.GBBeam == null || p1.Previous.Value.GBBeam.Cell[24] == null || p1.Previous.Value.GBBeam.Cell[24].GetCellShow() != 1)))
                                        {
                                            val = p1.Previous.Value;
                                        }
                                    }
                                    else if (p1 != p.Value.BeamHead.Last && (i != 4 || p1.Value.GBBeam == null || p1.Value.GBBeam.Cell[27] == null || p1.Value.GBBeam.Cell[27].GetCellShow() != 1 ||
                                             (p1.Next.Value.leftright != 1 || p1.Next.Value.GBBeam == null || p1.Next.Value.GBBeam.Cell[27] == null || p1.Next.Value.GBBeam.Cell[27].GetCellShow() != 1) && 
                                             (p1.Next.Value.leftright != 0 || p1.Next.Value.GBBeam == null || p1.Next.Value.GBBeam.Cell[24] == null || p1.Next.Value.GBBeam.Cell[24].GetCellShow() != 1)))
                                    {
                                        // Reached when leftright is not 1. The next span is taken
                                        // unless p1 is last, or unless i is 4, the current span
                                        // shows Cell[27], and the next span shows Cell[27] (its
                                        // leftright 1) or Cell[24] (its leftright 0).
                                        val = p1.Next.Value;
                                    }
                                }
                                else if (flag == 2)
                                {
                                    if (p1.Value.leftright == 1)
                                    {
                                        // Flag 2 with leftright 1: the next span is rejected when
                                        // p1 is last, or when i is 0, the current span shows
                                        // Cell[27], and the next span shows Cell[24] (its
                                        // leftright 1) or Cell[27] (its leftright 0).
                                        if (p1 != p.Value.BeamHead.Last && (i != 0 || p1.Value.GBBeam == null || p1.Value.GBBeam.Cell[27] == null || p1.Value.GBBeam.Cell[27].GetCellShow() != 1 || 
                                           (p1.Next.Value.leftright != 1 || p1.Next.Value.GBBeam == null || p1.Next.Value.GBBeam.Cell[24] == null || p1.Next.Value.GBBeam.Cell[24].GetCellShow() != 1) && 
                                           (p1.Next.Value.leftright != 0 || p1.Next.Value.GBBeam == null || p1.Next.Value.GBBeam.Cell[27] == null || p1.Next.Value.GBBeam.Cell[27].GetCellShow() != 1)))
                                        {
                                            val = p1.Next.Value;
                                        }
                                    }
                                    else if (p1 != p.Value.BeamHead.First)
                                    {
                                        // Mirror case: the previous span is rejected when i is 0,
                                        // the current span shows Cell[24], and the previous span
                                        // shows Cell[24] (its leftright 1) or Cell[27] (its
                                        // leftright 0). The enclosing test already excludes the
                                        // first span.
                                        if (i != 0 || p1.Value.GBBeam == null || p1.Value.GBBeam.Cell[24] == null || p1.Value.GBBeam.Cell[24].GetCellShow() != 1 ||
                                           (p1.Previous.Value.leftright != 1 || p1.Previous.Value.GBBeam == null || p1.Previous.Value.GBBeam.Cell[24] == null || p1.Previous.Value.GBBeam.Cell[24].GetCellShow() != 1) && 
                                           (p1.Previous.Value.leftright != 0 || p1.Previous.Value.GBBeam == null || p1.Previous.Value.GBBeam.Cell[27] == null || p1.Previous.Value.GBBeam.Cell[27].GetCellShow() != 1))
                                            val = p1.Previous.Value;
                                    }
                                }
                                // When no usable span is found, the scan of this list ends and
                                // moves on to the next continuous beam; fAs keeps what earlier
                                // lists gave.
                                if (val == null) break;
                                float ast, temp;
                                // ast is the share of val.Ast added on: one half normally, and
                                // 0.333 when the chosen span's GBBeam has a Cell[47].
                                ast = 0.5f;
                                if (val.GBBeam != null && val.GBBeam.Cell[47] != null) ast = 0.333f;
                                // The position is mirrored when leftright is not 1, and the span's
                                // minAg there is raised to at least a quarter of maxAg[2].
                                // Example: minAg = 3, maxAg[2] = 16, Ast = 2 and ast = 0.5 give
                                // max(3, 4) + 1 = 5.
                                if (val.minAg[val.leftright == 1 ? i : 4 - i] < 0.25f * val.maxAg[2]) temp = 0.25f * val.maxAg[2] + ast * val.Ast;
                                else if (val.leftright == 1) temp = val.minAg[i] + ast * val.Ast;
                                else temp = val.minAg[4 - i] + ast * val.Ast;
                                if (fAs < temp) fAs = temp;
                                // Only the first matching span in each list counts; the break
                                // leaves this list.
                                break;
                            }
                            p1 = p1.Next;
                        } while (p1 != null);
                    }
                    p = p.Next;
                } while (p != null);
            }

        }
        /// <summary>
        /// Uses the same walk as GetMaxBeamAs, taking only the first span in each list whose GBBeam
        /// is gbb. fDownAs becomes the largest maxAg[k] + ast * Ast over the five positions of all
        /// matched spans, and fDensityAs becomes the largest Av. Both start at 0, so no match, or
        /// only negative values, leaves 0.
        /// </summary>
        public void GetMaxBeamDownAndDensityAs(TGBBeam gbb, ref float fDownAs, ref float fDensityAs)
        {
            TLinkedListNode<TContBeam> p;
            TWBeam val;
            float ast, temp;
            int i;
            fDownAs = fDensityAs = 0.0f;
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                p = ContBeamHead.First;

                do
                {
                    if (p.Value.BeamHead != null && p.Value.BeamHead.First != null)
                    {
                        TLinkedListNode<TWBeam> p1 = p.Value.BeamHead.First;
                        val = null;
                        do
                        {
                            if (p1.Value.GBBeam == gbb)
                            {
                                val = p1.Value;
                                if (val == null) break;
                                ast = 0.5f;
                                // Same weighting as in GetMaxBeamAs: one half of Ast, or 0.333
                                // when the span's GBBeam has a Cell[47].
                                if (val.GBBeam != null && val.GBBeam.Cell[47] != null) ast = 0.333f;
                                for (i = 0; i < 5; i++)
                                {
                                    temp = val.maxAg[i] + ast * val.Ast;
                                    if (fDownAs < temp) fDownAs = temp;
                                }
                                if (fDensityAs < val.Av) fDensityAs = val.Av;
                                break;
                            }
                            p1 = p1.Next;
                        } while (p1 != null);
                    }
                    p = p.Next;
                } while (p != null);
            }
        }
        /// <summary>
        /// Accepts dd only when it meets the lower bound for the beam type (minmajordiam for major
        /// beams, 12 otherwise) and equals an enabled diameter among the first 11 entries of that
        /// type's global table.
        /// </summary>
        public bool JudgeBeamSteelDiam(sbyte dd)
        {
            short i;
            if (m_chBeamType == (sbyte)EWBeamType.em_major)
            {
                if (dd < TGsGlobal.WStates.minmajordiam) return false;
                for (i = 0; i < 11; i++)
                {
                    if (TGsGlobal.WStates.BeamSteelDiam[i].flag && dd == TGsGlobal.WStates.BeamSteelDiam[i].diameter) return true;
                }
            }
            else
            {
                if (dd < 12) return false;
                for (i = 0; i < 11; i++)
                {
                    if (TGsGlobal.WStates.SecondSteelDiam[i].flag && dd == TGsGlobal.WStates.SecondSteelDiam[i].diameter) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests whether (xx, yy) lies on the segment within an absolute tolerance of 0.001. A
        /// segment shorter than 0.001 on both axes counts as no segment and gives false.
        /// </summary>
        public bool IsPointInLine(float xx, float yy, float x1, float y1, float x2, float y2)
        {
            float xlow, ylow, xhigh, yhigh;
            if (Math.Abs(x2 - x1) <= 0.001 && Math.Abs(y2 - y1) <= 0.001)
            {
                return false;
            }
            xlow = Math.Min(x1, x2); xhigh = Math.Max(x1, x2);
            ylow = Math.Min(y1, y2); yhigh = Math.Max(y1, y2);
            // A cheap bounding-box rejection, widened by the tolerance so that points at the
            // segment's ends still pass.
            if (xx < xlow - 0.001 || xx > xhigh + 0.001 || yy < ylow - 0.001 || yy > yhigh + 0.001) return false;
            // The line is evaluated along its longer axis. Since the degenerate case has already
            // returned, the longer extent must exceed 0.001, so the divisor is never that small.
            // The tolerance is measured along the other axis, not perpendicular to the line.
            // Example: for (0,0)-(10,5) and point (4, 2.0005), y at x = 4 is 2, off by 0.0005, so
            // the result is true.
            if (xhigh - xlow > yhigh - ylow)
            {
                if (Math.Abs(y1 + (y2 - y1) / (x2 - x1) * (xx - x1) - yy) <= 0.001) return true;
            }
            else
            {
                if (Math.Abs(x1 + (x2 - x1) / (y2 - y1) * (yy - y1) - xx) <= 0.001) return true;
            }
            return false;

        }
        /// <summary>
        /// Tests the point against the number - 1 segments joining consecutive points of pPoint;
        /// the pair formed by the last and first points is not among them. A number below 2 returns
        /// false.
        /// </summary>
        public bool IsPointInPLine(float xx, float yy, PointStruct[] pPoint, int number)
        {
            int i;
            int maxnumber;
            maxnumber = number;
            for (i = 0; i < maxnumber - 1; i++)
            {
                if (IsPointInLine(xx, yy, pPoint[i].x, pPoint[i].y, pPoint[i + 1].x, pPoint[i + 1].y))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Reorders the two corners in place so that minX &lt;= maxX and minY &lt;= maxY
        /// afterwards.
        /// </summary>
        public void GetRect(ref float minX, ref float minY, ref float maxX, ref float maxY)
        {
            float minxx, minyy, maxxx, maxyy;

            minxx = minX; maxxx = maxX; minyy = minY; maxyy = maxY;
            minX = Math.Min(minxx, maxxx); maxX = Math.Max(minxx, maxxx);
            minY = Math.Min(minyy, maxyy); maxY = Math.Max(minyy, maxyy);
        }
        /// <summary>
        /// Computes the bounding box of the first number points. pPoint[0] is read unconditionally,
        /// so the array needs at least one entry; a number below 2 gives the box of that one point.
        /// </summary>
        public void GetRect(PointStruct[] pPoint, int number, out float minx, out float miny, out float maxx, out float maxy)
        {
            int i;
            minx = pPoint[0].x; maxx = pPoint[0].x; miny = pPoint[0].y; maxy = pPoint[0].y;
            for (i = 1; i < number; i++)
            {
                minx = Math.Min(minx, pPoint[i].x);
                maxx = Math.Max(maxx, pPoint[i].x);
                miny = Math.Min(miny, pPoint[i].y);
                maxy = Math.Max(maxy, pPoint[i].y);
            }
        }
        /// <summary>
        /// An even-odd point-in-polygon test on the closed polygon formed by the first number
        /// points. It finds the horizontal and vertical chords through the point and picks the
        /// longer one. It then moves to the middle of the widest stretch of that chord with no
        /// vertex coordinate inside, and counts crossings of a perpendicular scan line there.
        /// </summary>
        public bool PointRgn(float x, float y, int number, PointStruct[] PointList)
        {
            float minx, miny, maxx, maxy;
            GetRect(PointList, number, out minx, out miny, out maxx, out maxy);
            // Points outside the bounding box are rejected before any crossing work; points on the
            // box's edges count as inside it.
            if (x > maxx || x < minx || y > maxy || y < miny) return false;
            int cross;
            List<PointStruct> ResultPointList = new List<PointStruct>();
            int maxnumber = number * 2;
            List<PointStruct> pResultPoint = null;
            int i;
            // The horizontal scan line runs 10000 beyond the box on each side, so its endpoints
            // lie outside the polygon. The returned list starts and ends with those endpoints and
            // holds the crossings between them, sorted by x.
            cross = LineRgn1(minx - 10000, maxx + 10000, y, number, PointList, out pResultPoint);
            ResultPointList.Clear();
            ResultPointList.AddRange(pResultPoint);
            // Padding to 2 * number entries lets the loop below read index i + 1 when i reaches
            // cross - 1. This holds when the polygon has more than two points, since cross is at
            // most number + 2.
            for (i = pResultPoint.Count; i < maxnumber; i++) ResultPointList.Add(new PointStruct());
            float x1, x2, y1, y2;
            float maxs, temp;
            x1 = 0; x2 = 0;
            // Finds the consecutive entries that bracket x. That gap contains no crossing, so it
            // is the chord through the point, and maxs is its length; if no pair brackets x, both
            // bounds stay 0.
            for (i = 0; i < cross; i++)
            {
                if (x >= ResultPointList[i].x && x <= ResultPointList[i + 1].x)
                {
                    x1 = ResultPointList[i].x;
                    x2 = ResultPointList[i + 1].x;
                    break;
                }
            }
            maxs = x2 - x1;
            // The same search along a vertical scan line through x gives the vertical chord y1..y2
            // and its length temp.
            cross = LineRgn2(x, miny - 10000, maxy + 10000, number, PointList, out pResultPoint);
            ResultPointList.Clear();
            ResultPointList.AddRange(pResultPoint);
            for (i = pResultPoint.Count; i < maxnumber; i++) ResultPointList.Add(new PointStruct());
            y1 = 0; y2 = 0;
            for (i = 0; i < cross; i++)
            {
                if (y >= ResultPointList[i].y && y <= ResultPointList[i + 1].y)
                {
                    y1 = ResultPointList[i].y;
                    y2 = ResultPointList[i + 1].y;
                    break;
                }
            }
            temp = y2 - y1;
            int crossnumber;
            float tx, ty;
            bool bin;
            bin = false;
            // The longer chord is used. No crossing falls inside a chord, so every point on it
            // lies on the same side of the boundary, and any of them can stand in for (x, y).
            if (maxs >= temp)
            {
                int k = 1;
                // ResultPointList is reused as scratch. Its x fields hold x1, every vertex x
                // strictly inside the chord, and x2, which the bubble sort then puts in order.
                ResultPointList[0].x = x1;
                for (i = 0; i < number; i++)
                {
                    if (PointList[i].x > x1 && PointList[i].x < x2)
                        ResultPointList[k++].x = PointList[i].x;
                }
                ResultPointList[k++].x = x2;
                bool bExchange = false;
                do
                {
                    bExchange = false;
                    for (i = 0; i < k - 1; i++)
                    {
                        if (ResultPointList[i].x > ResultPointList[i + 1].x)
                        {
                            bExchange = true;
                            tx = ResultPointList[i].x;
                            ResultPointList[i].x = ResultPointList[i + 1].x;
                            ResultPointList[i + 1].x = tx;
                        }
                    }
                } while (bExchange);
                // Picks the widest gap between the sorted values. Its midpoint tx lies on the
                // chord but no vertex shares its x, so the vertical scan line at tx passes through
                // no vertex and no crossing is reported twice by adjoining edges.
                crossnumber = 0;
                tx = ResultPointList[1].x - ResultPointList[0].x;
                for (i = 1; i < k - 1; i++)
                {
                    ty = ResultPointList[i + 1].x - ResultPointList[i].x;
                    if (ty > tx)
                    {
                        tx = ty;
                        crossnumber = i;
                    }
                }
                tx = (ResultPointList[crossnumber].x + ResultPointList[crossnumber + 1].x) / 2;
                cross = LineRgn2(tx, miny - 10000, maxy + 10000, number, PointList, out pResultPoint);
                ResultPointList.Clear();
                ResultPointList.AddRange(pResultPoint);
                for (i = pResultPoint.Count; i < maxnumber; i++) ResultPointList.Add(new PointStruct());
                crossnumber = 0;
                // Entry 0 is the lower endpoint at miny - 10000, so y lying between entries c and
                // c + 1 means c polygon crossings lie below it, and an odd c puts the point
                // inside. Example: a square from 0 to 10 gives entries -10000, 0, 10, 10010, and y
                // = 4 falls in interval 1, so it is inside. If y matches no interval, the loop
                // ends with crossnumber equal to cross.
                for (crossnumber = 0; crossnumber < cross; crossnumber++)
                {
                    if (y >= ResultPointList[crossnumber].y && y < ResultPointList[crossnumber + 1].y) break;
                }
                if ((crossnumber % 2) == 1) bin = true; else bin = false;
            }
            else
            {
                // Mirror of the branch above with x and y exchanged; here the x fields of the
                // scratch list hold y values.
                int k = 1;
                ResultPointList[0].x = y1;
                for (i = 0; i < number; i++)
                {
                    if (PointList[i].y > y1 && PointList[i].y < y2)
                        ResultPointList[k++].x = PointList[i].y;
                }
                ResultPointList[k++].x = y2;
                bool bExchange = false;
                do
                {
                    bExchange = false;
                    for (i = 0; i < k - 1; i++)
                    {
                        if (ResultPointList[i].x > ResultPointList[i + 1].x)
                        {
                            bExchange = true;
                            tx = ResultPointList[i].x;
                            ResultPointList[i].x = ResultPointList[i + 1].x;
                            ResultPointList[i + 1].x = tx;
                        }
                    }
                } while (bExchange);
                crossnumber = 0;
                tx = ResultPointList[1].x - ResultPointList[0].x;
                for (i = 1; i < k - 1; i++)
                {
                    ty = ResultPointList[i + 1].x - ResultPointList[i].x;
                    if (ty > tx)
                    {
                        tx = ty;
                        crossnumber = i;
                    }
                }
                ty = (ResultPointList[crossnumber].x + ResultPointList[crossnumber + 1].x) / 2;
                // The horizontal scan line at height ty, midway along the widest vertex-free
                // stretch of the vertical chord, decides the result by the parity of the interval
                // holding x.
                cross = LineRgn1(minx - 10000, maxx + 10000, ty, number, PointList, out pResultPoint);
                ResultPointList.Clear();
                ResultPointList.AddRange(pResultPoint);
                for (i = pResultPoint.Count; i < maxnumber; i++) ResultPointList.Add(new PointStruct());
                crossnumber = 0;
                for (crossnumber = 0; crossnumber < cross; crossnumber++)
                {
                    if (x >= ResultPointList[crossnumber].x && x < ResultPointList[crossnumber + 1].x) break;
                }
                if ((crossnumber % 2) == 1) bin = true; else bin = false;
            }
            return bin;
        }
        /// <summary>
        /// Intersects segment (m_X1, m_Y1)-(m_X2, m_Y2) with the segment passed in through the four
        /// ref arguments, which also carry the result. It returns 0 for no contact or a degenerate
        /// segment, and 1 with the point in xxx1, yyy1. It returns 2 for a collinear overlap whose
        /// ends go to xxx1, yyy1 and xxx2, yyy2. The refs may be overwritten even when 0 is
        /// returned.
        /// </summary>
        public int LineLine(float m_X1, float m_Y1, float m_X2, float m_Y2, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2)
        {
            float x1, y1, x2, y2;
            // Both segments are put in increasing-x order so that the range checks below can rely
            // on x1 <= x2 and a1 <= a2.
            if (m_X1 > m_X2)
            {
                x1 = m_X2; x2 = m_X1;
                y1 = m_Y2; y2 = m_Y1;
            }
            else
            {
                x1 = m_X1; x2 = m_X2;
                y1 = m_Y1; y2 = m_Y2;
            }
            if (Math.Abs(x1 - x2) < 0.001 && Math.Abs(y1 - y2) < 0.001) return 0;
            float a1, b1, a2, b2;
            if (xxx1 > xxx2)
            {
                a1 = xxx2; a2 = xxx1;
                b1 = yyy2; b2 = yyy1;
            }
            else
            {
                a1 = xxx1; a2 = xxx2;
                b1 = yyy1; b2 = yyy2;
            }
            if (Math.Abs(a1 - a2) < 0.001 && Math.Abs(b1 - b2) < 0.001) return 0;

            float miny1, maxy1, miny2, maxy2;
            // Both segments vertical: their x values must be exactly equal, although verticality
            // itself is judged with a 0.001 tolerance. Touching ends give 1; an overlap gives 2,
            // with yyy1 and yyy2 as its ends and xxx2 left as passed in.
            if (Math.Abs(a1 - a2) < 0.001 && Math.Abs(x1 - x2) < 0.001)
            {
                if (a1 != x1) return 0;
                xxx1 = a1;
                miny1 = Math.Min(y1, y2); maxy1 = Math.Max(y1, y2);
                miny2 = Math.Min(b1, b2); maxy2 = Math.Max(b1, b2);
                if (miny1 > maxy2 || maxy1 < miny2) return 0;
                if (miny1 == maxy2 || maxy1 == miny2)
                {
                    if (miny1 == maxy2)
                        yyy1 = miny1;
                    else
                        yyy1 = maxy1;
                    return 1;
                }
                yyy1 = Math.Max(miny1, miny2);
                yyy2 = Math.Min(maxy1, maxy2);
                return 2;
            }
            else if (Math.Abs(a1 - a2) < 0.001 && Math.Abs(x1 - x2) >= 0.001)
            {
                // One segment vertical: x is fixed to that segment's x, the other segment is
                // evaluated there, and the point counts only when it lies within both ranges.
                xxx1 = a1;
                if (a1 < x1) return 0;
                if (a1 > x2) return 0;
                yyy1 = y1 + (a1 - x1) / (x2 - x1) * (y2 - y1);
                if ((yyy1 >= b1 && yyy1 <= b2) || (yyy1 >= b2 && yyy1 <= b1)) return 1;
                return 0;
            }
            else if (Math.Abs(a1 - a2) >= 0.001 && Math.Abs(x1 - x2) < 0.001)
            {
                xxx1 = x1;
                if (x1 < a1) return 0;
                if (x1 > a2) return 0;
                yyy1 = b1 + (x1 - a1) / (a2 - a1) * (b2 - b1);
                if ((yyy1 >= y1 && yyy1 <= y2) || (yyy1 >= y2 && yyy1 <= y1)) return 1;
                return 0;
            }
            // Slopes of the two segments. Neither is vertical here, so both divisors are at least
            // 0.001.
            float xielv1, xielv2;
            xielv1 = (b2 - b1) / (a2 - a1);
            xielv2 = (y2 - y1) / (x2 - x1);
            // With exactly equal slopes, the segments are collinear only when their lines meet x =
            // 0 at exactly the same y. The overlap runs from the larger start to the smaller end,
            // giving 1 when it is a single point and 2 otherwise.
            if (xielv1 == xielv2)
            {
                float maxs, tx, ty;
                if (a1 > x2) return 0;
                if (a2 < x1) return 0;
                miny1 = b1 + (0 - a1) * xielv1;
                maxs = y1 + (0 - x1) * xielv2;
                if (miny1 != maxs) return 0;
                tx = Math.Max(x1, a1);
                ty = Math.Min(x2, a2);
                xxx1 = tx;
                yyy1 = b1 + (tx - a1) * xielv1;
                if (tx == ty) return 1;
                xxx2 = ty;
                yyy2 = b1 + (ty - a1) * xielv1;
                return 2;
            }
            // Solves b1 + k1 (x - a1) = y1 + k2 (x - x1) for x. Example: for (0,0)-(4,4) against
            // (0,4)-(4,0), k1 = -1 and k2 = 1, so x = (0 - 4 + 0 - 0) / -2 = 2 and y = 4 + 2 * -1
            // = 2; this lies inside both ranges, so the result is 1.
            xxx1 = ((y1 - b1 + a1 * xielv1 - x1 * xielv2) / (xielv1 - xielv2));
            yyy1 = b1 + (xxx1 - a1) * xielv1;
            if (xxx1 < a1) return 0;
            if (xxx1 > a2) return 0;
            if (xxx1 < x1) return 0;
            if (xxx1 > x2) return 0;
            return 1;
        }
        /// <summary>
        /// Intersects the horizontal line y = m_Y, limited to m_X1 &lt;= x &lt;= m_X2 (so m_X1 must
        /// be the smaller), with the segment in the refs. Only xxx1 and yyy1 are written, and only
        /// when 1 is returned.
        /// </summary>
        public int LineLine(float m_X1, float m_X2, float m_Y, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2)
        {
            float a1, b1, a2, b2;
            float x, y;

            a1 = xxx1; b1 = yyy1; a2 = xxx2; b2 = yyy2;
            // A segment level within 0.0005 that lies on the line is reported as one point, its
            // midpoint: edge (0,5)-(10,5) with m_Y = 5 gives (5,5). A level segment off the line
            // gives 0.
            if (Math.Abs(b1 - b2) < 0.0005)
            {
                if (Math.Abs((b1 + b2) / 2 - m_Y) <= 0.0005)
                {
                    x = (a1 + a2) / 2;
                    y = (b1 + b2) / 2;
                }
                else return 0;
            }
            else
            {
                y = m_Y;
                x = a1 + (a2 - a1) / (b2 - b1) * (y - b1);
            }
            // The segment's y range is checked inclusively, so a line through a shared vertex is
            // reported by both edges that meet there.
            if (x >= m_X1 && x <= m_X2)
            {
                if ((y >= b1 && y <= b2) || (y >= b2 && y <= b1))
                {
                    xxx1 = x; yyy1 = y;
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// The vertical counterpart of the overload above: the line x = m_X for m_Y1 &lt;= y &lt;=
        /// m_Y2, with the level and vertical roles exchanged.
        /// </summary>
        public int LineLine1(float m_X, float m_Y1, float m_Y2, ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2)
        {
            float a1, b1, a2, b2;
            float x, y;
            a1 = xxx1; b1 = yyy1; a2 = xxx2; b2 = yyy2;
            if (Math.Abs(a1 - a2) < 0.0005)
            {
                if (Math.Abs((a1 + a2) / 2 - m_X) <= 0.0005)
                {
                    x = (a1 + a2) / 2;
                    y = (b1 + b2) / 2;
                }
                else return 0;
            }
            else
            {
                x = m_X;
                y = b1 + (b2 - b1) / (a2 - a1) * (x - a1);
            }
            if (y >= m_Y1 && y <= m_Y2)
            {
                if ((x >= a1 && x <= a2) || (x >= a2 && x <= a1))
                {
                    xxx1 = x; yyy1 = y;
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Lists where the horizontal segment from xx1 to xx2 at height yy crosses the edges of the
        /// closed polygon; the last edge joins point number - 1 back to point 0. The list is
        /// bracketed by the two ends, built with false and -1 where crossings pass true and the
        /// edge index. The return value counts all entries, ends included.
        /// </summary>
        public int LineRgn1(float xx1, float xx2, float yy, int number, PointStruct[] pPoint, out List<PointStruct> pResultPoint)
        {
            int luy, lux;
            pResultPoint = new List<PointStruct>();
            pResultPoint.Add(new PointStruct(xx1, yy, 0, false, -1, 1, 1, 0f, 0));
            for (luy = 0; luy < number; luy++)
            {
                lux = luy + 1;
                if (lux >= number) lux = 0;
                float x1, x2, y1, y2;
                x1 = pPoint[luy].x;
                y1 = pPoint[luy].y;
                x2 = pPoint[lux].x;
                y2 = pPoint[lux].y;
                // LineLine accepts a crossing only for xx1 <= x <= xx2, so when xx1 is greater
                // than xx2 no crossings are found. The locals are refreshed on each pass because
                // the call writes into them.
                if (this.LineLine(xx1, xx2, yy, ref x1, ref y1, ref x2, ref y2) >= 1)
                    pResultPoint.Add(new PointStruct(x1, y1, 0, true, (short)luy, 1, 1, 0f, 0));
            }
            pResultPoint.Add(new PointStruct(xx2, yy, 0, false, -1, 1, 1, 0f, 0));
            bool bChange = true;
            int maxnumber = pResultPoint.Count;
            do
            {
                bChange = false;
                for (luy = 0; luy < maxnumber - 1; luy++)
                {
                    // Bubble sort along the direction of travel: ascending x when xx1 < xx2,
                    // descending when xx1 > xx2, and left untouched when they are equal.
                    if ((pResultPoint[luy].x > pResultPoint[luy + 1].x && xx1 < xx2) || (pResultPoint[luy].x < pResultPoint[luy + 1].x && xx1 > xx2))
                    {
                        PointStruct ptemp;
                        ptemp = pResultPoint[luy];
                        pResultPoint[luy] = pResultPoint[luy + 1];
                        pResultPoint[luy + 1] = ptemp;
                        bChange = true;
                    }
                }
            } while (bChange);
            return maxnumber;
        }
        /// <summary>
        /// The vertical counterpart of LineRgn1, for x = xx from yy1 to yy2, sorted by y in the
        /// direction of travel; crossings are found only when yy1 &lt;= yy2.
        /// </summary>
        public int LineRgn2(float xx, float yy1, float yy2, int number, PointStruct[] pPoint, out List<PointStruct> pResultPoint)
        {
            int luy, lux;
            pResultPoint = new List<PointStruct>();
            pResultPoint.Add(new PointStruct(xx, yy1, 0, false, -1, 1, 1, 0f, 0));
            for (luy = 0; luy < number; luy++)
            {
                lux = luy + 1;
                if (lux >= number) lux = 0;
                float x1, x2, y1, y2;
                x1 = pPoint[luy].x;
                y1 = pPoint[luy].y;
                x2 = pPoint[lux].x;
                y2 = pPoint[lux].y;
                if (LineLine1(xx, yy1, yy2, ref x1, ref y1, ref x2, ref y2) >= 1)
                    pResultPoint.Add(new PointStruct(x1, y1, 0, true, (short)luy, 1, 1, 0f, 0));
            }
            pResultPoint.Add(new PointStruct(xx, yy2, 0, false, -1, 1, 1, 0f, 0));
            bool bChange = true;
            int maxnumber = pResultPoint.Count;
            do
            {
                bChange = false;
                for (luy = 0; luy < maxnumber - 1; luy++)
                {
                    if ((pResultPoint[luy].y > pResultPoint[luy + 1].y && yy1 < yy2) || (pResultPoint[luy].y < pResultPoint[luy + 1].y && yy1 > yy2))
                    {
                        PointStruct ptemp;
                        ptemp = pResultPoint[luy];
                        pResultPoint[luy] = pResultPoint[luy + 1];
                        pResultPoint[luy + 1] = ptemp;
                        bChange = true;
                    }
                }
            } while (bChange);
            return maxnumber;
        }

        /// <summary>
        /// Cuts the segment (xx1, yy1)-(xx2, yy2) by the closed polygon and labels each piece
        /// between successive points. nCross receives the number of points kept. The return value
        /// is 1 for a single piece inside, 0 for a single piece outside or on the boundary, and 2
        /// when the segment is split.
        /// </summary>
        public int LineRgn(float xx1, float yy1, float xx2, float yy2, int number, PointStruct[] pPoint, out int nCross, out List<PointStruct> pResultPoint)
        {
            int luy, lux;
            int tempInt = 0;
            float x1, x2, y1, y2;
            pResultPoint = new List<PointStruct>();
            pResultPoint.Add(new PointStruct(xx1, yy1, 0, false, -1, 1, 1, 0f, 0));
            for (luy = 0; luy < number; luy++)
            {
                lux = luy + 1;
                if (lux >= number) lux = 0;
                x1 = pPoint[luy].x;
                y1 = pPoint[luy].y;
                x2 = pPoint[lux].x;
                y2 = pPoint[lux].y;
                tempInt = this.LineLine(xx1, yy1, xx2, yy2, ref x1, ref y1, ref x2, ref y2);
                if (tempInt >= 1) pResultPoint.Add(new PointStruct(x1, y1, 0, true, (short)luy, 1, 1, 0f, 0));
                // A collinear overlap with an edge adds both of its ends.
                if (tempInt == 2) pResultPoint.Add(new PointStruct(x2, y2, 0, true, (short)luy, 1, 1, 0f, 0));
            }
            pResultPoint.Add(new PointStruct(xx2, yy2, 0, false, -1, 1, 1, 0f, 0));
            bool bChange = true;
            int flag = 1, maxnumber;
            // Points are sorted along whichever axis the segment spans more, in its direction of
            // travel, so nearly vertical segments are sorted by y.
            if (Math.Abs(xx1 - xx2) < Math.Abs(yy2 - yy1)) flag = 2;
            maxnumber = pResultPoint.Count;
            do
            {
                bChange = false;
                for (luy = 0; luy < maxnumber - 1; luy++)
                {
                    if (flag == 1 &&
                      ((pResultPoint[luy].x > pResultPoint[luy + 1].x && xx1 < xx2) || (pResultPoint[luy].x < pResultPoint[luy + 1].x && xx1 > xx2)) ||
                      flag == 2 &&
                      ((pResultPoint[luy].y > pResultPoint[luy + 1].y && yy1 < yy2) || (pResultPoint[luy].y < pResultPoint[luy + 1].y && yy1 > yy2)))
                    {
                        PointStruct Pt = pResultPoint[luy];
                        pResultPoint[luy] = pResultPoint[luy + 1];
                        pResultPoint[luy + 1] = Pt;
                        bChange = true;
                    }
                }
            } while (bChange);

            // Compacts the sorted list in place, dropping any point within 0.001 of the last kept
            // one. When the dropped point is a crossing, it replaces the kept one, so a crossing
            // wins over a coincident end. Entries after the new count are left over and not used.
            int jjj = 0;
            for (luy = 0; luy < maxnumber; luy++)
            {
                if (jjj > 0 && Math.Abs(pResultPoint[luy].x - pResultPoint[jjj - 1].x) <= 0.001 && Math.Abs(pResultPoint[luy].y - pResultPoint[jjj - 1].y) <= 0.001)
                {
                    if (pResultPoint[luy].bCross)
                        pResultPoint[jjj - 1] = pResultPoint[luy];
                    continue;
                }
                else
                {
                    if (jjj >= pResultPoint.Count)
                        pResultPoint.Add(new PointStruct());
                    pResultPoint[jjj] = pResultPoint[luy];
                    jjj++;
                }
            }

            // Each piece is judged by its midpoint and the label is stored on the piece's first
            // point: z = 77 on a segment between consecutive polygon points, 1 inside, 0 outside.
            // The final point's z is not set here.
            maxnumber = jjj;
            for (luy = 0; luy < maxnumber - 1; luy++)
            {
                x1 = (pResultPoint[luy].x + pResultPoint[luy + 1].x) / 2;
                y1 = (pResultPoint[luy].y + pResultPoint[luy + 1].y) / 2;
                if (IsPointInPLine(x1, y1, pPoint, number))
                    pResultPoint[luy].z = 77;
                else if (PointRgn(x1, y1, number, pPoint))
                    pResultPoint[luy].z = 1;
                else
                    pResultPoint[luy].z = 0;
            }
            nCross = maxnumber;
            // Two points means no crossing survived, so the whole segment is one piece and its
            // label decides the result.
            if (nCross == 2)
            {
                if (pResultPoint[0].z == 1)
                    return 1;
                else return 0;
            }
            else return 2;
        }

        /// <summary>
        /// Forwards BeamBottomCut to every TGBBeam, first in the major table lists, then in the
        /// second table lists; absent or empty lists are skipped.
        /// </summary>
        public void BeamBottomCut()
        {
            TLinkedListNode<TGBContBeam> p;
            TLinkedListNode<TGBBeam> p1;

            if (MajorTableHead != null && MajorTableHead.First != null)
            {
                p = MajorTableHead.First;
                do
                {
                    if (p.Value.GBBeamHead != null && p.Value.GBBeamHead.First != null)
                    {
                        p1 = p.Value.GBBeamHead.First;
                        do
                        {
                            p1.Value.BeamBottomCut();
                            p1 = p1.Next;
                        } while (p1 != null);
                    }
                    p = p.Next;
                } while (p != null);
            }
            if (SecondTableHead != null && SecondTableHead.First != null)
            {
                p = SecondTableHead.First;
                do
                {
                    if (p.Value.GBBeamHead != null && p.Value.GBBeamHead.First != null)
                    {
                        p1 = p.Value.GBBeamHead.First;
                        do
                        {
                            p1.Value.BeamBottomCut();
                            p1 = p1.Next;
                        } while (p1 != null);
                    }
                    p = p.Next;
                } while (p != null);
            }
        }
        /// <summary>
        /// Forwards GetXBLNewStrPos to every span of every continuous beam in ContBeamHead.
        /// </summary>
        public void GetXBLNewStrPos()
        {
            TLinkedListNode<TContBeam> p;
            TLinkedListNode<TWBeam> p1;

            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                p = ContBeamHead.First;
                do
                {
                    if (p.Value.BeamHead != null && p.Value.BeamHead.First != null)
                    {
                        p1 = p.Value.BeamHead.First;
                        do
                        {
                            p1.Value.GetXBLNewStrPos();
                            p1 = p1.Next;
                        } while (p1 != null);
                    }
                    p = p.Next;
                } while (p != null);
            }
        }
        /// <summary>
        /// Writes chSimShow into consimshow on each continuous beam; the spans themselves are not
        /// visited.
        /// </summary>
        public void SetBeamNoSectOneLine(sbyte chSimShow)
        {
            TLinkedListNode<TContBeam> p;

            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                p = ContBeamHead.First;
                do
                {
                    p.Value.consimshow = chSimShow;
                    p = p.Next;
                } while (p != null);
            }
        }
        /// <summary>
        /// Unlike the queries above, every matching span in each list counts, not just the first.
        /// The result is the largest maxAg[0] or maxAg[4] among spans whose GBBeam is pGBBeam,
        /// multiplied by 100.
        /// </summary>
        public float GetLeftRightBottomAs(TGBBeam pGBBeam, ref sbyte chEq)
        {
            sbyte tEq;

            // chEq starts at 5 and falls to the smallest earthquake level among the matched spans;
            // a negative span level is replaced by the global frameantiquakelevel. With no match,
            // the method returns 0 and leaves chEq at 5.
            chEq = 5;
            tEq = 0;
            float fAs = 0.0f;
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> p = ContBeamHead.First;

                do
                {
                    if (p.Value.BeamHead != null && p.Value.BeamHead.First != null)
                    {
                        TLinkedListNode<TWBeam> p1 = p.Value.BeamHead.First;
                        do
                        {
                            if (p1.Value.GBBeam == pGBBeam)
                            {
                                if (fAs < p1.Value.maxAg[0]) fAs = p1.Value.maxAg[0];
                                if (fAs < p1.Value.maxAg[4]) fAs = p1.Value.maxAg[4];
                                tEq = p1.Value.earthquakelevel;
                                if (p1.Value.earthquakelevel < 0) tEq = TGsGlobal.WStates.GeneralInform.frameantiquakelevel;
                                if (chEq > tEq) chEq = tEq;
                            }
                            p1 = p1.Next;
                        } while (p1 != null);
                    }
                    p = p.Next;
                } while (p != null);
            }
            return fAs * 100;
        }
        /// <summary>
        /// Sets angle to 0 on each graph in GraphHead whose type code is emPM_SLABTHICKTEXT (cast
        /// to TSlabThick) or emPM_SLABHEIGHT (cast to TSlabHeigh); other graphs are left unchanged.
        /// </summary>
        public void SetSlabSizeHornShow()
        {
            if (GraphHead != null && GraphHead.First != null)
            {
                foreach (TWGraph graph in GraphHead)
                {
                    if (graph.GetGraphType() == (sbyte)EPMType.emPM_SLABTHICKTEXT)
                    {
                        ((TSlabThick)graph).angle = 0;
                    }
                    else if (graph.GetGraphType() == (sbyte)EPMType.emPM_SLABHEIGHT)
                    {
                        ((TSlabHeigh)graph).angle = 0;
                    }
                }
            }
        }
    }
}
