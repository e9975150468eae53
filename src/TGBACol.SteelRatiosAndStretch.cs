/*
 * Computes reinforcement figures for one column section: a longitudinal steel ratio Ag from the
 * bar cell Cell[0], and, from the density cell Cell[1], a volume-type ratio Uv, its share tied to
 * stretched edges, a total length and the gross and core areas. GetAgAndUv works in millimetres
 * from the converted section sizes and has one branch per section type. The polygon type, type 5,
 * hands its lengths to shared GraphGroup routines and feeds them stretch data from
 * GetStretchInform. GetXStretch and GetYStretch scan the corner ring m_pCorner with m_pchStretch
 * to find stretched straight edges. GetAColName builds a display label from the number fields, the
 * name prefix and HasYZWall.
 */
using Autodesk.Revit.DB.Structure;
using PrivoNia;
using System;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// All six outputs are zeroed first, so any path that skips a block leaves zeros. Ag is set
        /// only when Cell[0] is a bar cell with area above 0.001. Uv, fHornUvRatio, fUvLength and
        /// fCoreArea are set only when Cell[1] is a type 9 cell with area above 0.001. fUvLength
        /// comes out in metres and the two areas in square metres. Once m_fUv is non-negative, the
        /// cached m_f fields replace every output except Ag.
        /// </summary>
        public void GetAgAndUv(out float Ag, out float Uv, out float fHornUvRatio, out float fUvLength, out float fTotalArea, out float fCoreArea)
        {
            Ag = 0f;
            Uv = 0f;
            fHornUvRatio = 0f;
            fUvLength = 0f;
            fTotalArea = 0f;
            fCoreArea = 0f;
            // The setting is scaled by 1000 so it can be compared with the spans below, which are
            // measured in the millimetre units that mTomm produces.
            float maxNoDensityDist = (float)(1000.0 * (double)TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist);
            float steelArea = 0f;
            long grossArea = (long)0;
            long coreArea = (long)0;
            int bMm = 0;
            int hMm = 0;
            int b1Mm = 0;
            int h1Mm = 0;
            int t1Mm = 0;
            int t2Mm = 0;
            int steelCount = 0;
            float coreReduction = 40f;
            float protect = TGsGlobal.WStates.GraphGroup.GetWallProtect();
            // This 0.008 default is kept when Cell[1] is missing or is not a type 9 cell. The
            // cell's diameter is multiplied by 0.001, which puts it in the same units as the
            // protect value.
            float stirrupDiameter = 0.008f;
            if (this.Cell[1] != null && this.Cell[1].GetCellType() == (sbyte)9)
            {
                stirrupDiameter = 0.001f * ((TDensity)this.Cell[1]).diameter;
            }
            // Twice the sum of cover and full diameter, in millimetres, is taken off each section
            // dimension to get the core. For example, protect 0.015 and diameter 0.008 give 2000 ×
            // 0.023 = 46, so a 300 × 600 section has a 254 × 554 core.
            coreReduction = 2000f * (protect + stirrupDiameter);
            // Only half the diameter is counted here, which measures to the bar centreline: 2000 ×
            // (0.015 + 0.004) = 38 mm. centerOffset is the same distance, 0.019, left unscaled
            // because it goes to GetDensityOutAndInnerLength together with a scale of 1.
            float centerReduction = 2000f * (protect + 0.5f * stirrupDiameter);
            float centerOffset = protect + 0.5f * stirrupDiameter;
            // All later geometry, the leg-count bands and the 15 and 340 thresholds work on these
            // integer millimetre values.
            bMm = TGsGlobal.WStates.GraphGroup.mTomm(this.B);
            hMm = TGsGlobal.WStates.GraphGroup.mTomm(this.H);
            b1Mm = TGsGlobal.WStates.GraphGroup.mTomm(this.B1);
            h1Mm = TGsGlobal.WStates.GraphGroup.mTomm(this.H1);
            t1Mm = TGsGlobal.WStates.GraphGroup.mTomm(this.T1);
            t2Mm = TGsGlobal.WStates.GraphGroup.mTomm(this.T2);
            // Only cell types 8, 5 and 42 are read as bars, and each stores its count differently.
            // With any other cell type, or with no cell, steelCount stays 0 and Ag stays 0.
            TCell cell = this.Cell[0];
            if (cell != null && (cell.GetCellType() == (sbyte)8 || cell.GetCellType() == (sbyte)5 || cell.GetCellType() == (sbyte)42))
            {
                if (cell.GetCellType() == (sbyte)8)
                {
                    // The count field may be negative, so its absolute value is used.
                    steelCount = (int)Math.Abs(((TSteel)cell).number);
                }
                else if (cell.GetCellType() == (sbyte)5)
                {
                    // The two bar groups are added together, so the leg and row counts below see
                    // the combined total.
                    steelCount = ((TPlusSteel)cell).number1 + ((TPlusSteel)cell).number2;
                }
                else if (cell.GetCellType() == (sbyte)42)
                {
                    steelCount = ((TPlusSteels)cell).GetSteelTotalNum();
                }
                // Index 0 selects the bar cell's area. If the result is 0.001 or less, the area
                // branch is skipped and only fTotalArea = 0 comes out of this part.
                steelArea = TGsGlobal.WStates.GraphGroup.GetAs(cell, 0, -1);

                if ((double)steelArea > 0.001)
                {
                    if (this.type == (sbyte)1)
                    {
                        // For the rectangle type: a 300 × 600 section gives a gross area of
                        // 180000, and with coreReduction 46 the core is 254 × 554 = 140716.
                        grossArea = (long)((float)bMm * (float)hMm);
                        coreArea = (long)((float)((float)(bMm - coreReduction) * (float)(hMm - coreReduction)));
                    }
                    else if (this.type == (sbyte)5)
                    {
                        grossArea = (long)0;
                        // The area is summed as a fan of triangles that all share corner 0, which
                        // gives m_oCornerNum − 2 triangles. With fewer than three corners the loop
                        // does not run and the area stays 0.
                        for (int i = 0; i < (int)this.m_oCornerNum - 2; i++)
                        {
                            grossArea += (long)(TGsGlobal.S(this.m_pCorner[0].x, this.m_pCorner[0].y, this.m_pCorner[i + 1].x, this.m_pCorner[i + 1].y, this.m_pCorner[i + 2].x, this.m_pCorner[i + 2].y) * 500000.0);
                        }
                        // A negative sum, for example from the corner winding, is clamped to zero
                        // rather than kept.
                        if (grossArea < (long)0)
                        {
                            grossArea = (long)0;
                        }
                        // Copies are moved inward here so that m_pCorner itself is left unchanged.
                        // Every edge gets the same inward offset of cover plus full diameter,
                        // which matches the coreReduction of the other types.
                        TCoord[] corners = new TCoord[(int)this.m_oCornerNum];
                        float[] offsets = new float[(int)this.m_oCornerNum];
                        if (corners == null || offsets == null)
                        {
                            return;
                        }
                        for (int i = 0; i < (int)this.m_oCornerNum; i++)
                        {
                            offsets[i] = -(protect + stirrupDiameter);
                            corners[i].x = this.m_pCorner[i].x;
                            corners[i].y = this.m_pCorner[i].y;
                        }
                        // ModCornerForOutLen rewrites the copied corners in place through ref. The
                        // core area is then summed over the moved outline with the same fan of
                        // triangles.
                        TGsGlobal.WStates.GraphGroup.ModCornerForOutLen(this.m_oCornerNum, ref corners, offsets);
                        coreArea = (long)0;
                        for (int i = 0; i < (int)this.m_oCornerNum - 2; i++)
                        {
                            coreArea += (long)(500000f * TGsGlobal.S(corners[0].x, corners[0].y, corners[i + 1].x, corners[i + 1].y, corners[i + 2].x, corners[i + 2].y));
                        }
                        if (coreArea < (long)0)
                        {
                            coreArea = (long)0;
                        }
                        corners = null;
                        offsets = null;
                    }
                    else
                    {
                        // Expanded, this is b·h + b1·h1 − b·b1: two rectangles minus the overlap
                        // they share. With h 600, h1 500, b 200 and b1 200 it gives 300000 −
                        // 400·300 = 180000.
                        grossArea = (long)((float)hMm * (float)h1Mm - (float)(hMm - b1Mm) * (float)(h1Mm - bMm));
                        // The core uses the same two-rectangle pattern. Each width is reduced by
                        // coreReduction, and the overlap term is subtracted once.
                        coreArea = (long)((float)((float)(bMm - coreReduction) * (float)(hMm - coreReduction)) + (float)((float)(b1Mm - coreReduction) * (float)(h1Mm - coreReduction)) - (float)((float)(bMm - coreReduction) * (float)(b1Mm - coreReduction)));
                    }
                    // grossArea is a long, so this test passes only for an area of at least 1. A
                    // zero area leaves Ag at 0 instead of dividing by zero.
                    if (grossArea > 0.0010000000474974513)
                    {
                        // The ratio is scaled by 100. For example, a steel area of 1200 over a
                        // gross area of 180000 gives 0.667.
                        Ag = 100f * steelArea / grossArea;
                    }
                }
                else
                {
                    steelArea = 0f;
                }
            }
            // fTotalArea is taken here, before the density branch recomputes grossArea, so it
            // reflects the bar block. When there is no bar cell it is 0 unless the cache replaces
            // it.
            fTotalArea = (float)grossArea * 1E-06f;
            cell = this.Cell[1];
            // stirrupLength collects the outer loop length and extraLength collects the remaining
            // legs or rows. hornLength is the part tied to stretched edges, and restLength is the
            // total minus hornLength. All of them are in millimetres until the final scaling.
            float stirrupLength = 0f;
            float extraLength = 0f;
            float restLength;
            float hornLength = restLength = 0f;
            bool hornToDensity = false;
            if (cell != null && cell.GetCellType() == (sbyte)9)
            {
                // Index 1 selects the density cell's area. This is the area that every length
                // below is multiplied by when Uv is formed.
                float densityArea = TGsGlobal.WStates.GraphGroup.GetAs(cell, 1, -1);
                sbyte mixedDensity = 0;
                float mixedArea = 0f;
                // A negative number together with a positive interval marks the mixed case. Then
                // mixedArea = π/4 · number² · 1000 / interval; for number −8 and interval 200 that
                // is 0.7853981 · 64 · 5 ≈ 251.3.
                if (((TDensity)cell).number < 0 && ((TDensity)cell).interval > 0)
                {
                    mixedDensity = (sbyte)1;
                    mixedArea = 0.7853981f * ((TDensity)cell).number * ((TDensity)cell).number * 1000f / ((TDensity)cell).interval;
                    // The fixed factor is applied only when the absolute number is 6 and the
                    // chWallI6As65 switch is 1.
                    if (Math.Abs(((TDensity)cell).number) == 6 && TGsGlobal.WStates.WorkDrawCtrl.chWallI6As65 == 1)
                    {
                        mixedArea *= 1.17361116f;
                    }
                }
                // This test needs only the switch and a negative number, not a positive interval.
                // If the interval is zero or less, mixedArea is 0 and nothing is subtracted. When
                // the subtraction happens, densityArea + mixedArea later gives back the full GetAs
                // value.
                if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 && ((TDensity)cell).number < 0)
                {
                    hornToDensity = true;
                    densityArea -= mixedArea;
                }
                // At or below the threshold nothing further runs. Uv, fUvLength and fCoreArea stay
                // 0, and the m_f cache is neither read nor written.
                if ((double)densityArea > 0.001)
                {
                    if (this.type == (sbyte)1)
                    {
                        int legCount;
                        // Leg counts come from width bands: below 290 mm gives 2, below 410 gives
                        // 3, below 710 gives 4, and anything wider gives 5, so b = 300 gives 3.
                        // Types 2, 3 and 4 repeat the same bands.
                        if (bMm < 290)
                        {
                            legCount = 2;
                        }
                        else if (bMm < 410)
                        {
                            legCount = 3;
                        }
                        else if (bMm < 710)
                        {
                            legCount = 4;
                        }
                        else
                        {
                            legCount = 5;
                        }
                        // Half the bar count minus the legs gives the middle rows. With integer
                        // division, 12 or 13 bars at legCount 3 both give 3. A small bar count can
                        // make this negative.
                        int middleCount = steelCount / 2 - legCount;
                        // Gross and core areas are recomputed here for types 1 to 4, so Uv does
                        // not depend on Cell[0] being present. Type 5 has no such step and keeps
                        // whatever the bar block produced.
                        grossArea = (long)((float)bMm * (float)hMm);
                        coreArea = (long)((float)((float)(bMm - coreReduction) * (float)(hMm - coreReduction)));
                        // From here on bMm and hMm are centreline lengths, for example 262 × 562
                        // for a 300 × 600 section. The horn sums below also use these reduced
                        // values.
                        bMm -= (int)centerReduction;
                        hMm -= (int)centerReduction;
                        if (mixedDensity == (sbyte)0)
                        {
                            // An m_chYSBY value of 1 or more always counts every middle row. A
                            // value of −1 counts them all only when the spacing 2·h/(middle+1)
                            // exceeds maxNoDensityDist; with h 562 and middle 3 that spacing is
                            // 281. Any other value, including 0, falls through to the half count.
                            if (this.m_chYSBY >= (sbyte)1 || (this.m_chYSBY == -1 && (double)(2f * (float)hMm / (float)(middleCount + 1)) > (double)maxNoDensityDist))
                            {
                                // For example, legCount 3, middle 3, b 262 and h 562 give 1686 +
                                // 5·262 = 2996. The half count in the else branch uses middle/2 =
                                // 1, giving 1686 + 3·262 = 2472.
                                stirrupLength = (float)legCount * (float)hMm + (float)(middleCount + 2) * (float)bMm;
                            }
                            else
                            {
                                stirrupLength = (float)legCount * (float)hMm + (float)(middleCount / 2 + 2) * (float)bMm;
                            }
                        }
                        else
                        {
                            // In the mixed case the outer loop 2h + 2b is kept apart, here 1648,
                            // and extraLength holds the remainder, here 2996 − 1648 = 1348. The
                            // sum equals the unmixed length, which lets the Uv formula give the
                            // two parts different areas.
                            stirrupLength = (float)(2 * hMm) + (float)(2 * bMm);
                            if (this.m_chYSBY >= (sbyte)1 || (this.m_chYSBY == -1 && (double)(2f * (float)hMm / (float)(middleCount + 1)) > (double)maxNoDensityDist))
                            {
                                extraLength = (float)legCount * (float)hMm + (float)(middleCount + 2) * (float)bMm - stirrupLength;
                            }
                            else
                            {
                                extraLength = (float)legCount * (float)hMm + (float)(middleCount / 2 + 2) * (float)bMm - stirrupLength;
                            }
                        }
                        // The y-side queries run for every shape. The x-side queries run only for
                        // four-corner outlines; for others xLow and xHigh stay false. Because the
                        // threshold is 0, an edge lying exactly at the origin counts for both
                        // sides.
                        if (hornToDensity)
                        {
                            bool yLow;
                            if (this.GetYStretch(0f, false) >= (sbyte)1)
                            {
                                yLow = true;
                            }
                            else
                            {
                                yLow = false;
                            }
                            bool yHigh;
                            if (this.GetYStretch(0f, true) >= (sbyte)1)
                            {
                                yHigh = true;
                            }
                            else
                            {
                                yHigh = false;
                            }
                            bool xLow;
                            bool xHigh;
                            if (this.m_oCornerNum == 4)
                            {
                                if (this.GetXStretch(0f, false) >= (sbyte)1)
                                {
                                    xLow = true;
                                }
                                else
                                {
                                    xLow = false;
                                }
                                if (this.GetXStretch(0f, true) >= (sbyte)1)
                                {
                                    xHigh = true;
                                }
                                else
                                {
                                    xHigh = false;
                                }
                            }
                            else
                            {
                                xLow = false;
                                xHigh = false;
                            }
                            // Stretches on both y sides give 2h, plus 2b if any x side is
                            // stretched. A single y side gives 2h + 2b with an x stretch, or 2h +
                            // b without one. With no y stretch, both x sides give 2b and one x
                            // side gives 2b + h; with no stretch at all hornLength stays 0.
                            if (yLow && yHigh)
                            {
                                hornLength = (float)(2 * hMm);
                                if (xLow || xHigh)
                                {
                                    hornLength += (float)(2 * bMm);
                                }
                            }
                            else if (yLow || yHigh)
                            {
                                if (xLow || xHigh)
                                {
                                    hornLength = (float)(2 * hMm) + (float)(2 * bMm);
                                }
                                else
                                {
                                    hornLength = (float)(2 * hMm) + (float)bMm;
                                }
                            }
                            else if (xLow && xHigh)
                            {
                                hornLength = (float)(2 * bMm);
                            }
                            else if (xLow || xHigh)
                            {
                                hornLength = (float)(2 * bMm) + (float)hMm;
                            }
                        }
                    }
                    else
                    {
                        // Type 5 is left out so that it keeps the areas from the bar block,
                        // because only the polygon fan in that block covers its outline.
                        if (this.type != (sbyte)5)
                        {
                            // Expanded, this is b1·h + b·h1 − b·b1. For h 600, h1 500, b 200 and
                            // b1 250 that is 150000 + 100000 − 50000 = 200000.
                            grossArea = (long)((float)hMm * (float)h1Mm - (float)(hMm - bMm) * (float)(h1Mm - b1Mm));
                            // The core pairs b with h and b1 with h1, then subtracts the overlap
                            // (b − c)(b1 − c) once, where c is coreReduction.
                            coreArea = (long)((float)((float)(bMm - coreReduction) * (float)(hMm - coreReduction)));
                            coreArea += (long)((float)((float)(b1Mm - coreReduction) * (float)(h1Mm - coreReduction)));
                            coreArea -= (long)((float)((float)(bMm - coreReduction) * (float)(b1Mm - coreReduction)));
                        }
                        // Type 2 has two legs. The bars along the h leg are spaced over h − b1 and
                        // those along the h1 leg over h1 − b; each leg gets its own band count.
                        if (this.type == (sbyte)2)
                        {
                            int legCountB;
                            if (bMm < 290)
                            {
                                legCountB = 2;
                            }
                            else if (bMm < 410)
                            {
                                legCountB = 3;
                            }
                            else if (bMm < 710)
                            {
                                legCountB = 4;
                            }
                            else
                            {
                                legCountB = 5;
                            }
                            int legCountB1;
                            if (b1Mm < 290)
                            {
                                legCountB1 = 2;
                            }
                            else if (b1Mm < 410)
                            {
                                legCountB1 = 3;
                            }
                            else if (b1Mm < 710)
                            {
                                legCountB1 = 4;
                            }
                            else
                            {
                                legCountB1 = 5;
                            }
                            // These are the bars left per side once both legs' corner legs are
                            // taken off. For example, 20 bars with b = b1 = 200 give 10 − 2 − 2 =
                            // 6.
                            int restCount = steelCount / 2 - legCountB - legCountB1;
                            int countH1;
                            int countH;
                            int minCountH;
                            int minCountH1;
                            // The maximum bar spacing comes from a setting, and an m_chYSBY of
                            // exactly 1 switches it to the alternate setting.
                            float maxSteelDist = TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                            if (this.m_chYSBY == (sbyte)1)
                            {
                                maxSteelDist = TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                            }
                            // Truncating x + 0.99 − 1 gives about ceil(x) − 1 for positive x: the
                            // fewest intermediate bars that keep each gap within maxSteelDist. For
                            // a span of 600 − 200 − 15 = 385 and a spacing of 200, x is 1.925,
                            // giving 1. Negative results are clamped to 0.
                            if ((minCountH = (int)((float)(hMm - b1Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountH = 0;
                            }
                            if ((minCountH1 = (int)((float)(h1Mm - bMm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountH1 = 0;
                            }
                            // The free bars are split in proportion to the two leg spans, and each
                            // leg's minimum is added afterwards. For example, 4 free bars with
                            // spans 400 and 300 give round(2.286) = 2 and 2, so with minimums of 1
                            // each the totals are 3 and 3.
                            int freeCount = restCount - minCountH - minCountH1;
                            countH = (int)(freeCount * ((float)hMm - (float)b1Mm) / (float)(hMm - b1Mm + h1Mm - bMm) + 0.5f);
                            countH1 = freeCount - countH;
                            countH += minCountH;
                            countH1 += minCountH1;
                            int legsH;
                            int legsH1;
                            // With an m_chYSBY of 1 and the wide-wall switch on, the band counts
                            // are used directly. Otherwise a width of 340 mm or less drops to 2
                            // legs.
                            if (this.m_chYSBY == (sbyte)1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)
                            {
                                legsH = legCountB;
                                legsH1 = legCountB1;
                            }
                            else
                            {
                                // These width tests use the full widths, because the centreline
                                // reduction only happens afterwards.
                                if (bMm > 340)
                                {
                                    legsH = legCountB;
                                }
                                else
                                {
                                    legsH = 2;
                                }
                                if (b1Mm > 340)
                                {
                                    legsH1 = legCountB1;
                                }
                                else
                                {
                                    legsH1 = 2;
                                }
                            }
                            // All four dimensions shrink by the same amount, so differences such
                            // as hMm − b1Mm stay as they were before the reduction.
                            bMm -= (int)centerReduction;
                            hMm -= (int)centerReduction;
                            b1Mm -= (int)centerReduction;
                            h1Mm -= (int)centerReduction;
                            if (mixedDensity == (sbyte)0)
                            {
                                // An m_chYSBY of 1 or more counts every row on both legs, each row
                                // spanning its leg's width.
                                if (this.m_chYSBY >= (sbyte)1)
                                {
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)bMm + (float)b1Mm + (float)countH * (float)bMm + (float)countH1 * (float)b1Mm;
                                }
                                else if (this.m_chYSBY == -1)
                                {
                                    // With −1 each leg is tested on its own spacing. The half
                                    // count, for example countH / 2 * bMm, is integer arithmetic
                                    // done before the conversion, so countH 3 with b 162 adds 162.
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)bMm + (float)b1Mm;
                                    if ((double)(2f * (float)(hMm - b1Mm) / (float)(countH + 1)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countH * (float)bMm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countH / 2 * bMm);
                                    }
                                    if ((double)(2f * (float)(h1Mm - bMm) / (float)(countH1 + 1)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countH1 * (float)b1Mm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countH1 / 2 * b1Mm);
                                    }
                                }
                                else
                                {
                                    // Any other m_chYSBY value takes the half count on both legs
                                    // without testing the spacing.
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)bMm + (float)b1Mm + (float)(countH / 2 * bMm) + (float)(countH1 / 2 * b1Mm);
                                }
                            }
                            else
                            {
                                // In the mixed case the outer loop 2h + 2h1 + b + b1 runs on
                                // centrelines. In each of the three branches below, extraLength is
                                // the matching unmixed length minus this loop.
                                stirrupLength = 2f * (float)hMm + 2f * (float)h1Mm + (float)bMm + (float)b1Mm;
                                if (this.m_chYSBY >= (sbyte)1)
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)bMm + (float)b1Mm + (float)countH * (float)bMm + (float)countH1 * (float)b1Mm - stirrupLength;
                                }
                                else if (this.m_chYSBY == -1)
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)bMm + (float)b1Mm;
                                    if ((double)(2f * (float)(hMm - b1Mm) / (float)(countH + 1)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countH * (float)bMm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countH / 2 * bMm);
                                    }
                                    if ((double)(2f * (float)(h1Mm - bMm) / (float)(countH1 + 1)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countH1 * (float)b1Mm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countH1 / 2 * b1Mm);
                                    }
                                    // The loop length is subtracted only after all the legs have
                                    // been added, so that extraLength ends up as the remainder
                                    // only.
                                    extraLength -= stirrupLength;
                                }
                                else
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)bMm + (float)b1Mm + (float)(countH / 2 * bMm) + (float)(countH1 / 2 * b1Mm) - stirrupLength;
                                }
                            }
                            if (hornToDensity)
                            {
                                bool xLow;
                                if (this.GetXStretch(0f, false) >= (sbyte)1)
                                {
                                    xLow = true;
                                }
                                else
                                {
                                    xLow = false;
                                }
                                bool xHigh;
                                if (this.GetXStretch(0f, true) >= (sbyte)1)
                                {
                                    xHigh = true;
                                }
                                else
                                {
                                    xHigh = false;
                                }
                                bool yLow;
                                if (this.GetYStretch(0f, false) >= (sbyte)1)
                                {
                                    yLow = true;
                                }
                                else
                                {
                                    yLow = false;
                                }
                                bool yHigh;
                                if (this.GetYStretch(0f, true) >= (sbyte)1)
                                {
                                    yHigh = true;
                                }
                                else
                                {
                                    yHigh = false;
                                }
                                // Which of 2h, 2h1, b and b1 go into hornLength depends on which
                                // sides are stretched. For example, xHigh with no y stretch gives
                                // 2h − b1, which is 1124 − 162 = 962 for h 562 and b1 162, while
                                // xLow alone gives 2h + b − b1.
                                if (xLow && xHigh)
                                {
                                    hornLength = (float)(2 * hMm);
                                    if (yLow && yHigh)
                                    {
                                        hornLength += (float)(2 * h1Mm);
                                    }
                                    else if (yLow)
                                    {
                                        hornLength += (float)(2 * h1Mm + b1Mm);
                                    }
                                    else if (yHigh)
                                    {
                                        hornLength += (float)(2 * h1Mm);
                                    }
                                }
                                else if (xLow)
                                {
                                    hornLength = (float)(2 * hMm + bMm);
                                    if (yLow && yHigh)
                                    {
                                        hornLength += (float)(2 * h1Mm);
                                    }
                                    else if (yLow)
                                    {
                                        hornLength += (float)(2 * h1Mm + b1Mm);
                                    }
                                    else if (yHigh)
                                    {
                                        hornLength += (float)(2 * h1Mm);
                                    }
                                    else
                                    {
                                        hornLength -= (float)b1Mm;
                                    }
                                }
                                else if (xHigh)
                                {
                                    hornLength = (float)(2 * hMm);
                                    if (yLow && yHigh)
                                    {
                                        hornLength += (float)(2 * h1Mm);
                                    }
                                    else if (yHigh)
                                    {
                                        hornLength += (float)(2 * h1Mm);
                                    }
                                    else if (yLow)
                                    {
                                        hornLength += (float)(2 * h1Mm + b1Mm);
                                    }
                                    else
                                    {
                                        hornLength -= (float)b1Mm;
                                    }
                                }
                                else if (yLow && yHigh)
                                {
                                    hornLength = (float)(2 * h1Mm - bMm);
                                }
                                else if (yLow)
                                {
                                    hornLength = (float)(2 * h1Mm - bMm + b1Mm);
                                }
                                else if (yHigh)
                                {
                                    hornLength = (float)(2 * h1Mm - bMm);
                                }
                            }
                        }
                        else if (this.type == (sbyte)3)
                        {
                            int legCountB;
                            if (bMm < 290)
                            {
                                legCountB = 2;
                            }
                            else if (bMm < 410)
                            {
                                legCountB = 3;
                            }
                            else if (bMm < 710)
                            {
                                legCountB = 4;
                            }
                            else
                            {
                                legCountB = 5;
                            }
                            int legCountB1;
                            if (b1Mm < 290)
                            {
                                legCountB1 = 2;
                            }
                            else if (b1Mm < 410)
                            {
                                legCountB1 = 3;
                            }
                            else if (b1Mm < 710)
                            {
                                legCountB1 = 4;
                            }
                            else
                            {
                                legCountB1 = 5;
                            }
                            // One more bar is held back than for type 2 before the free bars are
                            // shared out.
                            int restCount = steelCount / 2 - legCountB - legCountB1 - 1;
                            int countT2;
                            int minCountT2;
                            int countH;
                            int minCountH;
                            int countRest;
                            int minCountRest;
                            float maxSteelDist = TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                            if (this.m_chYSBY == (sbyte)1)
                            {
                                maxSteelDist = TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                            }
                            if ((minCountH = (int)((float)(hMm - b1Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountH = 0;
                            }
                            if ((minCountT2 = (int)((float)(t2Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountT2 = 0;
                            }
                            // The remaining segment of the h1 leg is h1 − b − t2. It gets its own
                            // minimum, computed the same way as the others.
                            if ((minCountRest = (int)((float)(h1Mm - bMm - t2Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountRest = 0;
                            }
                            int freeCount = restCount - minCountH - minCountT2 - minCountRest;
                            // The h leg is rounded with 0.7, the t2 part with 0.5, and the rest
                            // takes what is left. For example, 4 free bars, spans 400 and 300, and
                            // t2 150 give 2, then 1, then 1, before the minimums are added.
                            countH = (int)(freeCount * ((float)hMm - (float)b1Mm) / (float)(hMm - b1Mm + h1Mm - bMm) + 0.7f);
                            countT2 = (int)((float)(freeCount - countH) * (float)t2Mm / (float)(h1Mm - bMm) + 0.5f);
                            countRest = freeCount - countH - countT2;
                            countH += minCountH;
                            countT2 += minCountT2;
                            countRest += minCountRest;
                            int legsH;
                            int legsH1;
                            if (this.m_chYSBY == (sbyte)1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)
                            {
                                legsH = legCountB;
                                legsH1 = legCountB1;
                            }
                            else
                            {
                                if (bMm > 340)
                                {
                                    legsH = legCountB;
                                }
                                else
                                {
                                    legsH = 2;
                                }
                                if (b1Mm > 340)
                                {
                                    legsH1 = legCountB1;
                                }
                                else
                                {
                                    legsH1 = 2;
                                }
                            }
                            bMm -= (int)centerReduction;
                            hMm -= (int)centerReduction;
                            b1Mm -= (int)centerReduction;
                            h1Mm -= (int)centerReduction;
                            if (mixedDensity == (sbyte)0)
                            {
                                if (this.m_chYSBY >= (sbyte)1)
                                {
                                    // The base term has 2·b1 + b, one b1 more than type 2. The t2
                                    // and rest rows both span b1.
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + (float)bMm + (float)countH * (float)bMm + ((float)countT2 + (float)countRest) * (float)b1Mm;
                                }
                                else if (this.m_chYSBY == -1)
                                {
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)(2 * b1Mm) + (float)bMm;
                                    if ((double)(2f * (float)(hMm - b1Mm) / (float)(countH + 1)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countH * (float)bMm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countH / 2 * bMm);
                                    }
                                    // t2Mm was not reduced, so half of centerReduction is taken
                                    // off the t2 span and added back on the rest span. The two
                                    // spans always add up to h1 − b.
                                    if ((double)(2f * ((float)t2Mm - 0.5f * centerReduction) / (float)(countT2 + 1)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countT2 * (float)b1Mm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countT2 / 2 * b1Mm);
                                    }
                                    if ((double)(2f * ((float)(h1Mm - bMm) - (float)t2Mm + 0.5f * centerReduction) / (float)(countRest + 1)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countRest * (float)b1Mm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countRest / 2 * b1Mm);
                                    }
                                }
                                else
                                {
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)(2 * b1Mm) + (float)bMm + (float)(countH / 2 * bMm) + ((float)(countT2 / 2) + (float)(countRest / 2)) * (float)b1Mm;
                                }
                            }
                            else
                            {
                                // In the mixed case the outer loop includes 2·b1 + b, and each
                                // branch's extraLength is again the unmixed total minus this loop.
                                stirrupLength = 2f * (float)hMm + 2f * (float)h1Mm + (float)(2 * b1Mm) + (float)bMm;
                                if (this.m_chYSBY >= (sbyte)1)
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)(2 * b1Mm) + (float)bMm + (float)countH * (float)bMm + ((float)countT2 + (float)countRest) * (float)b1Mm - stirrupLength;
                                }
                                else if (this.m_chYSBY == -1)
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)(2 * b1Mm) + (float)bMm;
                                    if ((double)(2f * (float)(hMm - b1Mm) / (float)(countH + 1)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countH * (float)bMm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countH / 2 * bMm);
                                    }
                                    if ((double)(2f * ((float)t2Mm - 0.5f * centerReduction) / (float)(countT2 + 1)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countT2 * (float)b1Mm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countT2 / 2 * b1Mm);
                                    }
                                    if ((double)(2f * ((float)(h1Mm - bMm) - (float)t2Mm + 0.5f * centerReduction) / (float)(countRest + 1)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countRest * (float)b1Mm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countRest / 2 * b1Mm);
                                    }
                                    extraLength -= stirrupLength;
                                }
                                else
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + (float)(2 * b1Mm) + (float)bMm + (float)(countH / 2 * bMm) + ((float)(countT2 / 2) + (float)(countRest / 2)) * (float)b1Mm - stirrupLength;
                                }
                            }
                            if (hornToDensity)
                            {
                                bool xLow;
                                if (this.GetXStretch(0f, false) >= (sbyte)1)
                                {
                                    xLow = true;
                                }
                                else
                                {
                                    xLow = false;
                                }
                                bool xHigh;
                                if (this.GetXStretch(0f, true) >= (sbyte)1)
                                {
                                    xHigh = true;
                                }
                                else
                                {
                                    xHigh = false;
                                }
                                bool yLow;
                                if (this.GetYStretch(0f, false) >= (sbyte)1)
                                {
                                    yLow = true;
                                }
                                else
                                {
                                    yLow = false;
                                }
                                bool yHigh;
                                if (this.GetYStretch(0f, true) >= (sbyte)1)
                                {
                                    yHigh = true;
                                }
                                else
                                {
                                    yHigh = false;
                                }
                                // Both x sides give 2h1. Then either or both y sides add 2h, yHigh
                                // alone adds 2h + b, and no y stretch subtracts b. One x side
                                // starts from 2h1 + b1 and applies the same y rules.
                                if (xLow && xHigh)
                                {
                                    hornLength = (float)(2 * h1Mm);
                                    if (yLow && yHigh)
                                    {
                                        hornLength += (float)(2 * hMm);
                                    }
                                    else if (yLow)
                                    {
                                        hornLength += (float)(2 * hMm);
                                    }
                                    else if (yHigh)
                                    {
                                        hornLength += (float)(2 * hMm + bMm);
                                    }
                                    else
                                    {
                                        hornLength -= (float)bMm;
                                    }
                                }
                                else if (xLow || xHigh)
                                {
                                    hornLength = (float)(2 * h1Mm + b1Mm);
                                    if (yLow && yHigh)
                                    {
                                        hornLength += (float)(2 * hMm);
                                    }
                                    else if (yLow)
                                    {
                                        hornLength += (float)(2 * hMm);
                                    }
                                    else if (yHigh)
                                    {
                                        hornLength += (float)(2 * hMm + bMm);
                                    }
                                    else
                                    {
                                        hornLength -= (float)bMm;
                                    }
                                }
                                else if (yLow && yHigh)
                                {
                                    // With no x stretch, hornLength is still 0 here, so the y
                                    // cases give exactly 2h or 2h + b.
                                    hornLength += (float)(2 * hMm);
                                }
                                else if (yLow)
                                {
                                    hornLength += (float)(2 * hMm);
                                }
                                else if (yHigh)
                                {
                                    hornLength += (float)(2 * hMm + bMm);
                                }
                            }
                        }
                        else if (this.type == (sbyte)4)
                        {
                            // Type 4 splits both legs: t1 and the rest of the h leg, then t2 and
                            // the rest of the h1 leg. Two bars are held back before the free bars
                            // are shared.
                            int legCountB;
                            if (bMm < 290)
                            {
                                legCountB = 2;
                            }
                            else if (bMm < 410)
                            {
                                legCountB = 3;
                            }
                            else if (bMm < 710)
                            {
                                legCountB = 4;
                            }
                            else
                            {
                                legCountB = 5;
                            }
                            int legCountB1;
                            if (b1Mm < 290)
                            {
                                legCountB1 = 2;
                            }
                            else if (b1Mm < 410)
                            {
                                legCountB1 = 3;
                            }
                            else if (b1Mm < 710)
                            {
                                legCountB1 = 4;
                            }
                            else
                            {
                                legCountB1 = 5;
                            }
                            // The counts are short values here, and they are widened to int or
                            // float where they enter the length sums.
                            short countT2;
                            short countRest;
                            short countT1;
                            short countH;
                            short minCountT1;
                            short minCountH;
                            short minCountT2;
                            short minCountRest;
                            float maxSteelDist = TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                            if (this.m_chYSBY == (sbyte)1)
                            {
                                maxSteelDist = TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                            }
                            if ((minCountT1 = (short)((float)(t1Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountT1 = 0;
                            }
                            if ((minCountH = (short)((float)(hMm - b1Mm - t1Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountH = 0;
                            }
                            if ((minCountT2 = (short)((float)(t2Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountT2 = 0;
                            }
                            if ((minCountRest = (short)((float)(h1Mm - bMm - t2Mm - 15) / maxSteelDist + 0.99f - 1f)) < 0)
                            {
                                minCountRest = 0;
                            }
                            // The free count is half the bars minus both leg counts minus 2 minus
                            // all four minimums.
                            short freeCount = (short)((short)(steelCount / 2 - legCountB - legCountB1 - 2) - (int)minCountT1 - (int)minCountH - (int)minCountT2 - (int)minCountRest);
                            countH = (short)(freeCount * (hMm - b1Mm) / (hMm - b1Mm + h1Mm - bMm) + 0.5f);
                            // The t1 segment's share is carved out of the h leg's share in
                            // proportion to t1/(h − b1). For example, 4 bars with t1 150 and a
                            // span of 400 give 600/400 = 1 plus 0.6, which truncates to 1, leaving
                            // 3 on the h leg.
                            countT1 = (short)(countH * t1Mm / (hMm - b1Mm) + 0.6f);
                            countH -= countT1;
                            // t2 gets its part of what the h side did not take, in proportion to
                            // t2/(h1 − b), and the rest segment receives the remainder.
                            countT2 = (short)((freeCount - countT1 - countH) * t2Mm / (h1Mm - bMm) + 0.6f);
                            countRest = (short)(freeCount - countT2 - countT1 - countH);
                            countT1 += minCountT1;
                            countH += minCountH;
                            countT2 += minCountT2;
                            countRest += minCountRest;
                            int legsH;
                            int legsH1;
                            if (this.m_chYSBY == (sbyte)1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)
                            {
                                legsH = legCountB;
                                legsH1 = legCountB1;
                            }
                            else
                            {
                                if (bMm > 340)
                                {
                                    legsH = legCountB;
                                }
                                else
                                {
                                    legsH = 2;
                                }
                                if (b1Mm > 340)
                                {
                                    legsH1 = legCountB1;
                                }
                                else
                                {
                                    legsH1 = 2;
                                }
                            }
                            bMm -= (int)centerReduction;
                            hMm -= (int)centerReduction;
                            b1Mm -= (int)centerReduction;
                            h1Mm -= (int)centerReduction;
                            if (mixedDensity == (sbyte)0)
                            {
                                if (this.m_chYSBY >= (sbyte)1)
                                {
                                    // The base term includes 2·b1 + 2·b, and the t1 and h rows
                                    // span b while the t2 and rest rows span b1.
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm + (float)((int)countT1 + (int)countH) * (float)bMm + (float)((int)countT2 + (int)countRest) * (float)b1Mm;
                                }
                                else if (this.m_chYSBY == -1)
                                {
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm;
                                    // As with t2, half of centerReduction is moved between the t1
                                    // span and the span after it, so each pair still covers its
                                    // full leg.
                                    if ((double)(2f * ((float)t1Mm - 0.5f * centerReduction) / ((float)countT1 + 1f)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countT1 * (float)bMm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countT1 / 2 * bMm);
                                    }
                                    if ((double)(2f * ((float)(hMm - b1Mm) - (float)t1Mm + 0.5f * centerReduction) / ((float)countH + 1f)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countH * (float)bMm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countH / 2 * bMm);
                                    }
                                    if ((double)(2f * ((float)t2Mm - 0.5f * centerReduction) / ((float)countT2 + 1f)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countT2 * (float)b1Mm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countT2 / 2 * b1Mm);
                                    }
                                    if ((double)(2f * ((float)(h1Mm - bMm) - (float)t2Mm + 0.5f * centerReduction) / ((float)countRest + 1f)) > (double)maxNoDensityDist)
                                    {
                                        stirrupLength += (float)countRest * (float)b1Mm;
                                    }
                                    else
                                    {
                                        stirrupLength += (float)(countRest / 2 * b1Mm);
                                    }
                                }
                                else
                                {
                                    stirrupLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm + ((float)(countT1 / 2) + (float)(countH / 2)) * (float)bMm + ((float)(countT2 / 2) + (float)(countRest / 2)) * (float)b1Mm;
                                }
                            }
                            else
                            {
                                // In the mixed case the outer loop is 2h + 2h1 + 2b1 + 2b. The
                                // extraLength branches mirror the unmixed sums, each minus this
                                // loop.
                                stirrupLength = 2f * (float)hMm + 2f * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm;
                                if (this.m_chYSBY >= (sbyte)1)
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm + ((float)countT1 + (float)countH) * (float)bMm + ((float)countT2 + (float)countRest) * (float)b1Mm - stirrupLength;
                                }
                                else if (this.m_chYSBY == -1)
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm;
                                    if ((double)(2f * ((float)t1Mm - 0.5f * centerReduction) / ((float)countT1 + 1f)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countT1 * (float)bMm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countT1 / 2 * bMm);
                                    }
                                    if ((double)(2f * ((float)(hMm - b1Mm) - (float)t1Mm + 0.5f * centerReduction) / ((float)countH + 1f)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countH * (float)bMm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countH / 2 * bMm);
                                    }
                                    if ((double)(2f * ((float)t2Mm - 0.5f * centerReduction) / ((float)countT2 + 1f)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countT2 * (float)b1Mm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countT2 / 2 * b1Mm);
                                    }
                                    if ((double)(2f * ((float)(h1Mm - bMm) - (float)t2Mm + 0.5f * centerReduction) / ((float)countRest + 1f)) > (double)maxNoDensityDist)
                                    {
                                        extraLength += (float)countRest * (float)b1Mm;
                                    }
                                    else
                                    {
                                        extraLength += (float)(countRest / 2 * b1Mm);
                                    }
                                    extraLength -= stirrupLength;
                                }
                                else
                                {
                                    extraLength = (float)legsH * (float)hMm + (float)legsH1 * (float)h1Mm + 2f * (float)b1Mm + 2f * (float)bMm + ((float)(countT1 / 2) + (float)(countH / 2)) * (float)bMm + ((float)(countT2 / 2) + (float)(countRest / 2)) * (float)b1Mm - stirrupLength;
                                }
                            }
                            if (hornToDensity)
                            {
                                bool xLow;
                                if (this.GetXStretch(0f, false) >= (sbyte)1)
                                {
                                    xLow = true;
                                }
                                else
                                {
                                    xLow = false;
                                }
                                bool xHigh;
                                if (this.GetXStretch(0f, true) >= (sbyte)1)
                                {
                                    xHigh = true;
                                }
                                else
                                {
                                    xHigh = false;
                                }
                                bool yLow;
                                if (this.GetYStretch(0f, false) >= (sbyte)1)
                                {
                                    yLow = true;
                                }
                                else
                                {
                                    yLow = false;
                                }
                                bool yHigh;
                                if (this.GetYStretch(0f, true) >= (sbyte)1)
                                {
                                    yHigh = true;
                                }
                                else
                                {
                                    yHigh = false;
                                }
                                // x stretches set 2h1 or 2h1 + b1. The y test that follows assigns
                                // rather than adds, so whenever any y side is stretched its value
                                // 2h or 2h + b replaces the x result.
                                if (xLow && xHigh)
                                {
                                    hornLength = (float)(2 * h1Mm);
                                }
                                else if (xLow || xHigh)
                                {
                                    hornLength = (float)(2 * h1Mm + b1Mm);
                                }
                                if (yLow && yHigh)
                                {
                                    hornLength = (float)(2 * hMm);
                                }
                                else if (yLow || yHigh)
                                {
                                    hornLength = (float)(2 * hMm + bMm);
                                }
                            }
                        }
                        else if (this.type == (sbyte)5)
                        {
                            // For the polygon type, the lengths come from
                            // GetDensityOutAndInnerLength in metres and are scaled to millimetres
                            // afterwards. The areas are not recomputed here.
                            stirrupLength = 0f;
                            extraLength = 0f;
                            // The per-group arrays have a fixed size of 100, which bounds
                            // m_oDensityNum. densityCorners is sized from m_oDensityNum.
                            short[] densityCornerNums = new short[100];
                            TCoord[,] densityCorners = new TCoord[4, (int)this.m_oDensityNum];
                            bool[] innerFlags = new bool[100];
                            for (int i = 0; i < (int)this.m_oDensityNum; i++)
                            {
                                // When corners 0 and 1 of a group coincide within 0.001, the group
                                // is stored as two points, corners 0 and 2, and is never flagged
                                // as inner.
                                if (Math.Abs(this.m_pDensityCorner[0, i].x - this.m_pDensityCorner[1, i].x) < 0.001f && Math.Abs(this.m_pDensityCorner[0, i].y - this.m_pDensityCorner[1, i].y) < 0.001f)
                                {
                                    densityCornerNums[i] = 2;
                                    densityCorners[0, i].x = this.m_pDensityCorner[0, i].x;
                                    densityCorners[0, i].y = this.m_pDensityCorner[0, i].y;
                                    densityCorners[1, i].x = this.m_pDensityCorner[2, i].x;
                                    densityCorners[1, i].y = this.m_pDensityCorner[2, i].y;
                                    innerFlags[i] = false;
                                }
                                else
                                {
                                    densityCornerNums[i] = 4;
                                    for (int j = 0; j < 4; j++)
                                    {
                                        densityCorners[j, i].x = this.m_pDensityCorner[j, i].x;
                                        densityCorners[j, i].y = this.m_pDensityCorner[j, i].y;
                                    }
                                    // A four-corner group is flagged inner only when its
                                    // m_pchFHDensitys entry is 0.
                                    if (this.m_pchFHDensitys[i] == 0)
                                    {
                                        innerFlags[i] = true;
                                    }
                                    else
                                    {
                                        innerFlags[i] = false;
                                    }
                                }
                            }
                            // The flags start false for all groups. Without the horn pass they
                            // stay false and go to the length routine that way.
                            bool[,] sectFlags = new bool[4, (int)this.m_oDensityNum];
                            bool[,] hornFlags = new bool[4, (int)this.m_oDensityNum];
                            for (int i = 0; i < 4; i++)
                            {
                                for (int j = 0; j < (int)this.m_oDensityNum; j++)
                                {
                                    sectFlags[i, j] = false;
                                    hornFlags[i, j] = false;
                                }
                            }
                            // The order is fixed: GetStretchInform supplies the stretched edges,
                            // JudgeSectInform writes sectFlags from them, and JudgeHornFromDensity
                            // reads sectFlags to set hornFlags.
                            if (hornToDensity)
                            {
                                short stretchNum = 0;
                                TCoord[] stretchFrom = new TCoord[100];
                                TCoord[] stretchTo = new TCoord[100];
                                float[] stretchAngles = new float[100];
                                // stretchNum starts at 0 because GetStretchInform appends at that
                                // index. The stretch arrays have room for 100 entries.
                                this.GetStretchInform(ref stretchNum, ref stretchFrom, ref stretchTo, ref stretchAngles);
                                TGsGlobal.WStates.GraphGroup.JudgeSectInform(this.m_oDensityNum, densityCornerNums, densityCorners, stretchNum, stretchFrom, stretchTo, stretchAngles, ref sectFlags);
                                TGsGlobal.WStates.GraphGroup.JudgeHornFromDensity(this.m_oDensityNum, densityCornerNums, densityCorners, ref sectFlags, ref hornFlags);
                            }
                            // The outline, the groups, a scale of 1 and centerOffset in metres are
                            // passed in. The routine writes extraLength, stirrupLength and
                            // hornLength through ref.
                            TGsGlobal.WStates.GraphGroup.GetDensityOutAndInnerLength(this.m_oCornerNum, this.m_pCorner, this.m_oDensityNum, densityCornerNums, densityCorners, 1f, centerOffset, ref extraLength, ref stirrupLength, hornToDensity, hornFlags, ref hornLength, innerFlags);
                            densityCorners = null;
                            sectFlags = null;
                            hornFlags = null;
                            // Multiplying by 1000 puts the polygon results in the same millimetre
                            // units as the other section types before they are used in the Uv
                            // formulas.
                            stirrupLength *= 1000f;
                            extraLength *= 1000f;
                            hornLength *= 1000f;
                        }
                    }
                    // The total length goes back to metres, so 2996 mm becomes 2.996.
                    fUvLength = (stirrupLength + extraLength) * 0.001f;
                    fCoreArea = (float)coreArea * 1E-06f;
                    // A core area of 0 leaves Uv and fHornUvRatio at 0. For type 5 this happens
                    // whenever the bar block did not run.
                    if ((double)coreArea > 0.0010000000474974513)
                    {
                        if (mixedDensity == (sbyte)0)
                        {
                            // The density area is taken per unit core area and multiplied by the
                            // total length, then by 0.1. For example, 50.3 over 140716 times 2996
                            // gives 1.0709, and 0.1 of that is 0.1071.
                            Uv = 0.1f * densityArea / (float)coreArea * (stirrupLength + extraLength);
                        }
                        else
                        {
                            // In the mixed case the outer loop is weighted by the density area and
                            // the extra legs by mixedArea.
                            Uv = 0.1f * densityArea / (float)coreArea * stirrupLength + 0.1f * mixedArea / (float)coreArea * extraLength;
                        }
                        if (hornToDensity)
                        {
                            restLength = stirrupLength + extraLength - hornLength;
                            // densityArea had mixedArea subtracted earlier, so this sum is the
                            // full GetAs area spread over the whole length.
                            float fullUv = 0.1f * (densityArea + mixedArea) / (float)coreArea * (stirrupLength + extraLength);
                            // The mixed area runs over the whole length, while the density area
                            // runs only over the length outside the horn. The sum is then divided
                            // by 0.7.
                            float reducedUv = 0.1f * mixedArea / (float)coreArea * (stirrupLength + extraLength) + 0.1f * densityArea / (float)coreArea * restLength;
                            reducedUv /= 0.7f;
                            // The smaller value wins. For example, densityArea 20, mixedArea 30,
                            // core 140716, total 2996 and horn 1124 give full 0.1065 and reduced
                            // 0.1293. The full value is kept, with ratio 0.01598 / 0.1065 ≈ 0.150.
                            if ((double)fullUv > (double)reducedUv)
                            {
                                Uv = reducedUv;
                                fHornUvRatio = 0.3f;
                            }
                            else
                            {
                                Uv = fullUv;
                                if ((double)fullUv > 0.00010000000474974513)
                                {
                                    // This is the horn part's share of fullUv. The test above
                                    // guards against dividing by a near-zero fullUv.
                                    fHornUvRatio = 0.1f * densityArea / (float)coreArea * hornLength / fullUv;
                                }
                                else
                                {
                                    fHornUvRatio = 0f;
                                }
                            }
                        }
                    }
                    // A non-negative m_fUv means earlier values are stored. They replace all
                    // outputs except Ag, and the values just computed are discarded. A negative
                    // m_fUv forces a fresh store.
                    if ((double)this.m_fUv >= 0.0)
                    {
                        Uv = this.m_fUv;
                        fHornUvRatio = this.m_fHornUvRatio;
                        fUvLength = this.m_fUvLength;
                        fTotalArea = this.m_fTotalArea;
                        fCoreArea = this.m_fCoreArea;
                        return;
                    }
                    // The first full computation is stored here, and later calls reach the early
                    // return above instead.
                    this.m_fUv = Uv;
                    this.m_fHornUvRatio = fHornUvRatio;
                    this.m_fUvLength = fUvLength;
                    this.m_fTotalArea = fTotalArea;
                    this.m_fCoreArea = fCoreArea;
                }
            }
        }

        /// <summary>
        /// Appends one entry per stretched edge, starting at the index the caller passes in
        /// oStretchNum. Each entry holds the edge's start and end corners and an angle. The caller
        /// must start the count and size the arrays to hold every entry.
        /// </summary>
        public void GetStretchInform(ref short oStretchNum, ref TCoord[] pStrectchFromPos, ref TCoord[] pStrectchToPos, ref float[] pfStretchAngle)
        {
            // Starting from the last corner makes the first edge the closing edge of the ring, the
            // one that ends at corner 0.
            float fromX = this.m_pCorner[(int)this.m_oCornerNum - 1].x;
            float fromY = this.m_pCorner[(int)this.m_oCornerNum - 1].y;
            for (int i = 0; i < (int)this.m_oCornerNum; i++)
            {
                float toX = this.m_pCorner[i].x;
                float toY = this.m_pCorner[i].y;
                // The stretch value is stored on the corner where an edge starts. Index −1 wraps
                // to the last corner.
                int prev = i - 1;
                if (prev < 0)
                {
                    prev = (int)(this.m_oCornerNum - 1);
                }
                if (this.m_pchStretch[prev] >= 1)
                {
                    // The edge end jumps ahead by the stretch value, wrapping once, so a value of
                    // 1 ends at corner i itself. For example, with 5 corners, prev 4 and stretch
                    // 2, the target is 6 − 5 = 1.
                    int target = prev + (int)this.m_pchStretch[prev];
                    if (target >= (int)this.m_oCornerNum)
                    {
                        target -= (int)this.m_oCornerNum;
                    }
                    toX = this.m_pCorner[target].x;
                    toY = this.m_pCorner[target].y;
                    float angle = TGsGlobal.GetAngle(fromX, fromY, toX, toY);
                    // The edge angle is turned back by 90 and then forward by the stored angle,
                    // wrapping each time into the range 0 to 360. For example, 30 gives −60, which
                    // becomes 300; adding 90 gives 390, which becomes 30.
                    if ((angle = angle - 90f) < 0f)
                    {
                        angle += 360f;
                    }
                    if ((angle = angle + this.m_pfStretchAngle[prev]) >= 360f)
                    {
                        angle -= 360f;
                    }
                    pStrectchFromPos[(int)oStretchNum].x = fromX;
                    pStrectchFromPos[(int)oStretchNum].y = fromY;
                    pStrectchToPos[(int)oStretchNum].x = toX;
                    pStrectchToPos[(int)oStretchNum].y = toY;
                    pfStretchAngle[(int)oStretchNum] = angle;
                    oStretchNum += 1;
                }
                // For a stretched edge the next start is the target corner, not corner i.
                fromX = toX;
                fromY = toY;
            }
        }

        /// <summary>
        /// Returns the stretch value of the first stretched vertical edge on the chosen side of x0,
        /// or 0 if there is none. bLarge picks x above x0 − 0.0001, otherwise x below x0 + 0.0001,
        /// so an edge lying at x0 matches both sides.
        /// </summary>
        public sbyte GetXStretch(float x0, bool bLarge)
        {
            for (int i = 0; i < (int)this.m_oCornerNum; i++)
            {
                int next = i + 1;
                if (next == (int)this.m_oCornerNum)
                {
                    next = 0;
                }
                // An edge counts as vertical when its two end x values differ by less than 0.001.
                // The next index wraps to 0 to close the ring.
                if (Math.Abs(this.m_pCorner[i].x - this.m_pCorner[next].x) < 0.001f)
                {
                    if (bLarge && (double)this.m_pCorner[i].x > (double)x0 - 0.0001)
                    {
                        if (this.m_pchStretch[i] >= 1)
                        {
                            return this.m_pchStretch[i];
                        }
                    }
                    else if (!bLarge && (double)this.m_pCorner[i].x < (double)x0 + 0.0001 && this.m_pchStretch[i] >= 1)
                    {
                        return this.m_pchStretch[i];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Works like GetXStretch but on horizontal edges compared with y0, and returns the first
        /// stretched edge's value or 0.
        /// </summary>
        public sbyte GetYStretch(float y0, bool bLarge)
        {
            for (int i = 0; i < (int)this.m_oCornerNum; i++)
            {
                int next = i + 1;
                if (next == (int)this.m_oCornerNum)
                {
                    next = 0;
                }
                if (Math.Abs(this.m_pCorner[i].y - this.m_pCorner[next].y) < 0.001f)
                {
                    if (bLarge && (double)this.m_pCorner[i].y > (double)y0 - 0.0001)
                    {
                        if (this.m_pchStretch[i] >= 1)
                        {
                            return this.m_pchStretch[i];
                        }
                    }
                    else if (!bLarge && (double)this.m_pCorner[i].y < (double)y0 + 0.0001 && this.m_pchStretch[i] >= 1)
                    {
                        return this.m_pchStretch[i];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// True as soon as any corner's m_pchYZFlag is 1. An empty corner ring gives false.
        /// </summary>
        public bool HasYZWall()
        {
            for (int i = 0; i < (int)this.m_oCornerNum; i++)
            {
                if (this.m_pchYZFlag[i] == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the label into m_szTempAColName on each call and returns it. m_szAColName must
        /// hold at least one character, because Substring(0, 1) throws on an empty string.
        /// </summary>
        public string GetAColName()
        {
            string noText = Convert.ToString(this.m_oAColNo);
            if (this.m_oAColNo1 > 0)
            {
                // A positive sub-number becomes a letter counting from 'a', so number 12 with
                // sub-number 2 gives "12b".
                string suffix = new string(Convert.ToChar((int)('a' + this.m_oAColNo1 - 1)), 1);
                noText += suffix;
            }
            string prefix = this.m_szAColName.Substring(0, 1);
            // The first switch inserts a hyphen between the name and the number. The second
            // replaces a Y or G prefix with a fixed code whose middle letter depends on HasYZWall.
            // For example, "YBZ", 12b and both switches on give "YHZ-12b" when there is a YZ wall
            // and "YBZ-12b" when there is not.
            if (TGsGlobal.WStates.ShowParameter.chAColNoAddHeng == 1)
            {
                if (TGsGlobal.WStates.ShowParameter.chAColNoFor11G101 == 1)
                {
                    if (this.HasYZWall())
                    {
                        if (prefix == "Y")
                        {
                            this.m_szTempAColName = string.Format("YHZ-{0}", noText);
                        }
                        else if (prefix == "G")
                        {
                            this.m_szTempAColName = string.Format("GHZ-{0}", noText);
                        }
                        else
                        {
                            // Prefixes other than Y and G keep the full stored name, for example
                            // "AZ-12b".
                            this.m_szTempAColName = string.Format("{0}-{1}", this.m_szAColName, noText);
                        }
                    }
                    else if (prefix == "Y")
                    {
                        this.m_szTempAColName = string.Format("YBZ-{0}", noText);
                    }
                    else if (prefix == "G")
                    {
                        this.m_szTempAColName = string.Format("GBZ-{0}", noText);
                    }
                    else
                    {
                        this.m_szTempAColName = string.Format("{0}-{1}", this.m_szAColName, noText);
                    }
                }
                else
                {
                    this.m_szTempAColName = string.Format("{0}-{1}", this.m_szAColName, noText);
                }
            }
            else if (TGsGlobal.WStates.ShowParameter.chAColNoFor11G101 == 1)
            {
                if (this.HasYZWall())
                {
                    if (prefix == "Y")
                    {
                        this.m_szTempAColName = string.Format("YHZ{0}", noText);
                    }
                    else if (prefix == "G")
                    {
                        this.m_szTempAColName = string.Format("GHZ{0}", noText);
                    }
                    else
                    {
                        this.m_szTempAColName = string.Format("{0}{1}", this.m_szAColName, noText);
                    }
                }
                else if (prefix == "Y")
                {
                    this.m_szTempAColName = string.Format("YBZ{0}", noText);
                }
                else if (prefix == "G")
                {
                    this.m_szTempAColName = string.Format("GBZ{0}", noText);
                }
                else
                {
                    this.m_szTempAColName = string.Format("{0}{1}", this.m_szAColName, noText);
                }
            }
            else
            {
                // With both switches off, the stored name is used as it is, followed directly by
                // the number text.
                this.m_szTempAColName = string.Format("{0}{1}", this.m_szAColName, noText);
            }
            return this.m_szTempAColName;
        }
    }
}
