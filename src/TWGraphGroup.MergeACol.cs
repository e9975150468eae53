/*
 * Merges two entries of a wall into one new entry and puts it in the wall's slot of the first
 * entry. Both outlines are first shifted so that the first entry's position is the origin. The
 * method then splices the second outline into the first at a shared side that JudgeAColMerge
 * picks. Next it joins both bar lists and density lists, trims them at the joint and fills the
 * joint with extra bar pairs. Bar and stirrup cells are built from the two source cells and the
 * shared TGsGlobal.WStates.Parameter values, which each SizeToStates call loads before they are
 * read. The new entry is then named, added to GBAColHead, and the wall's parallel arrays are
 * shortened by one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using HtmlAgilityPack;
using WForms = System.Windows.Forms;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// oNum1 and oNum2 index the wall's parallel arrays GBACol, AColx, AColy, AColangle, AColdc
        /// and AColnum; fBRatio and bRat are only passed on to JudgeAColMerge. The method returns
        /// the merged entry, or null when nothing is merged. Slot oNum1 survives and receives the
        /// result, and its position is used as the origin for all merged geometry.
        /// </summary>
        public TGBACol MergeACol(float fBRatio, TWWall pColWall, Int16 oNum1, Int16 oNum2, bool bRat)
        {
            short i, j, k, m;
            float fLcLen1, fLcLen2, fLcLen3, fLcLen4, fLen, fLeft;
            // This is only a starting value. It is passed by ref to JudgeAColMerge, so the bar
            // reserve count and the joint fill further down use whatever value that call leaves.
            float fMERGE_STEEL_LC_DIST = 0.1f;

            // -1 in either index means nothing is chosen, so the method returns before any state
            // is touched.
            if (oNum1 == -1 || oNum2 == -1)
            {
                return null;
            }
            float x, y, xx, yy;
            TGBACol pA, pB;
            // pA and pB can be the same object; the removal step near the end tests for that case
            // on its own.
            pA = pColWall.GBACol[oNum1];
            pB = pColWall.GBACol[oNum2];
            if (pA == null)
            {
                return null;
            }
            if (pB == null)
            {
                return null;
            }

            int q;
            Int16 oCorner1, oCorner2;
            q = 0;
            oCorner1 = (Int16)q;
            oCorner2 = (Int16)q;
            // Each entry's outline data is gathered into these fixed 250-slot buffers. GetCorner1
            // reports how many slots it filled through oCorner1 and oCorner2, and every later loop
            // reads only up to those counts.
            TCoord[] pCorner1 = new TCoord[250];
            TCoord[] pCorner2 = new TCoord[250];
            sbyte[] pchStretch1 = new sbyte[250];
            sbyte[] pchStretch2 = new sbyte[250];
            float[] pfStretchAngle1 = new float[250];
            float[] pfStretchAngle2 = new float[250];
            float[] pfLcLen1 = new float[250];
            float[] pfLcLen2 = new float[250];
            sbyte[] pchYZFlag1 = new sbyte[250];
            sbyte[] pchYZFlag2 = new sbyte[250];
            bool bDirect;

            // The direction flag is true only when AColdc is exactly 1; any other value counts as
            // false. The same rule is applied to pB and again before each GetDensityAndSteel call.
            if (pColWall.AColdc[oNum1] == 1)
            {
                bDirect = true;
            }
            else
            {
                bDirect = false;
            }
            // GetCorner1 gets the entry's wall position and angle. Below, both outlines are
            // shifted by pA's position only, so the corners it returns are treated as wall
            // coordinates.
            pA.GetCorner1(ref oCorner1, ref pCorner1, ref pchStretch1, ref pfStretchAngle1, ref pfLcLen1, ref pchYZFlag1,
                                pColWall.AColx[oNum1], pColWall.AColy[oNum1], pColWall.AColangle[oNum1], bDirect);

            if (pColWall.AColdc[oNum2] == 1)
            {
                bDirect = true;
            }
            else
            {
                bDirect = false;
            }
            pB.GetCorner1(ref oCorner2, ref pCorner2, ref pchStretch2, ref pfStretchAngle2, ref pfLcLen2, ref pchYZFlag2,
                                pColWall.AColx[oNum2], pColWall.AColy[oNum2], pColWall.AColangle[oNum2], bDirect);

            q = 0;
            Int16 oInsA, oInsB, oMinB, oMaxB;
            oMaxB = (Int16)q;
            oMinB = (Int16)q;
            oInsB = (Int16)q;
            oInsA = (Int16)q;
            // JudgeAColMerge decides whether the two outlines can be joined. Through ref it
            // returns oInsA/oInsB, which are corner indices on pA, and oMinB/oMaxB, which are
            // indices on pB. The code below uses each pair as the ends of the joint side. On false
            // the method returns null with nothing changed.
            if (JudgeAColMerge(fBRatio, pColWall, oCorner1, pCorner1, oCorner2, pCorner2, ref oInsA, ref oInsB, ref oMinB, ref oMaxB, ref fMERGE_STEEL_LC_DIST, bRat))
            {
                // Both outlines, including pB's, are shifted by pA's position. This makes the
                // merged shape local to pA's point, which fits slot oNum1 keeping its AColx/AColy
                // at the end.
                for (i = 0; i < oCorner1; i++)
                {
                    pCorner1[i].x -= (pColWall.AColx[oNum1]);
                    pCorner1[i].y -= (pColWall.AColy[oNum1]);
                }
                for (i = 0; i < oCorner2; i++)
                {
                    pCorner2[i].x -= (pColWall.AColx[oNum1]);
                    pCorner2[i].y -= (pColWall.AColy[oNum1]);
                }
                float scaler;
                // After the next line both divisors are 1.2, so fh becomes half the section size
                // and fw half the width, and the smaller one becomes scaler. Example: sect 0.08
                // and width 0.1 give fh 0.04 and fw 0.05, so scaler is 0.04.
                float fw = 4 / 10f;
                float fh = 4 / 10f;
                fh = fw = 12 / 10f;
                fh = 0.6f * TGsGlobal.WStates.Width.DDWidth.sect / fh;
                fw = 0.6f * TGsGlobal.WStates.Width.DDWidth.width / fw;
                if (fw > fh)
                {
                    scaler = fh;
                }
                else
                {
                    scaler = fw;
                }
                // When the first proportion is below 10, scaler is snapped down to the largest of
                // 0.05, 0.04, 0.0333 and 0.025 that it exceeds. Values at or below 0.025 stay as
                // they are. Example: 0.045 becomes 0.04, and 0.02 is unchanged.
                if (TGsGlobal.WStates.ShowParameter.oAColPorportions[0] < 10)
                {
                    if (scaler > 0.05f)
                    {
                        scaler = 0.05f;
                    }
                    else if (scaler > 0.04f)
                    {
                        scaler = 0.04f;
                    }
                    else if (scaler > 0.0333f)
                    {
                        scaler = 0.0333f;
                    }
                    else if (scaler > 0.025f)
                    {
                        scaler = 0.025f;
                    }
                }
                else
                {
                    // Otherwise the four proportions are read as denominators. The first entry
                    // that is at least 10 and whose reciprocal is below scaler wins. Example: with
                    // {20,50,100,0} and scaler 0.03, 1/20 = 0.05 is not below, but 1/50 = 0.02 is,
                    // so scaler becomes 0.02. Entries under 10 are rejected before the division,
                    // so a zero entry is never divided by.
                    bool bOk = false;
                    for (int l = 0; l < 4; l++)
                    {
                        if (TGsGlobal.WStates.ShowParameter.oAColPorportions[l] >= 10 && scaler > 1f / TGsGlobal.WStates.ShowParameter.oAColPorportions[l])
                        {
                            scaler = 1f / TGsGlobal.WStates.ShowParameter.oAColPorportions[l];
                            bOk = true;
                            break;
                        }
                    }
                    // This fallback runs when scaler is already below every reciprocal. f starts
                    // at 1/entry0 and takes the first later entry (at least 10) with a smaller
                    // reciprocal, not the smallest one. With the same list and scaler 0.005 the
                    // result is 0.02, not 0.01.
                    if (bOk == false)
                    {
                        float f = 0.0f;
                        f = 1f / TGsGlobal.WStates.ShowParameter.oAColPorportions[0];
                        for (int l = 1; l < 4; l++)
                        {
                            if (TGsGlobal.WStates.ShowParameter.oAColPorportions[l] >= 10 && f > 1f / TGsGlobal.WStates.ShowParameter.oAColPorportions[l])
                            {
                                f = 1f / TGsGlobal.WStates.ShowParameter.oAColPorportions[l];
                                bOk = true;
                                break;
                            }
                        }
                        scaler = f;
                    }
                }
                // A section mark of 1 forces scaler to 1; otherwise it is scaled by the canvas
                // proportion. Both source entries get this scaler before any later failure check,
                // so a null return after this point still leaves their scaler changed.
                if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
                {
                    scaler = 1;
                }
                else
                {
                    scaler *= TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                pA.scaler = scaler;
                pB.scaler = scaler;
                // The inset distance cancels the canvas proportion unless the section mark is set.
                // With scaler = s·proportion the inset is 0.0014/s, so s = 0.04 gives 0.035. With
                // scaler 1 the inset is 0.0014·proportion. DelEndSteel, MergeEnd4Steel (plus
                // 0.001) and the joint fill all use it.
                float fOffianDis = 0.0014f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler;
                TGBACol pNew;
                pNew = new TGBACol();
                if (pNew != null)
                {
                    q = 0;
                    Int16 oMin1, oMin2;
                    oMin2 = (Int16)q;
                    oMin1 = (Int16)q;
                    q = 0;
                    TCoord[,] pPos1, pPos2;
                    sbyte[] pchType1, pchType2;
                    Int16 oNum3, oNum4;
                    oNum4 = (Int16)q;
                    oNum3 = (Int16)q;
                    // Each density entry is stored as four points along the first index of
                    // pPos1/pPos2, with its type in pchType1/pchType2. pStPos3/pStPos4 hold single
                    // bar points, and oNum3/oNum4 give their counts.
                    TCoord[] pStPos3 = new TCoord[250];
                    TCoord[] pStPos4 = new TCoord[250];
                    pPos1 = new TCoord[4, 250];
                    pPos2 = new TCoord[4, 250];
                    pchType1 = new sbyte[250];
                    pchType2 = new sbyte[250];
                    // x,y is pB's offset from pA. pA's data is requested at 0,0 and pB's at this
                    // offset, which puts both bar sets in the same pA-local frame as the shifted
                    // corners.
                    x = pColWall.AColx[oNum2] - pColWall.AColx[oNum1];
                    y = pColWall.AColy[oNum2] - pColWall.AColy[oNum1];
                    if (pColWall.AColdc[oNum1] == 1)
                    {
                        bDirect = true;
                    }
                    else
                    {
                        bDirect = false;
                    }
                    pA.GetDensityAndSteel(ref oMin1, ref pPos1, ref pchType1, ref oNum3, ref pStPos3, 0f, 0f, pColWall.AColangle[oNum1], bDirect);
                    if (pColWall.AColdc[oNum2] == 1)
                    {
                        bDirect = true;
                    }
                    else
                    {
                        bDirect = false;
                    }
                    pB.GetDensityAndSteel(ref oMin2, ref pPos2, ref pchType2, ref oNum4, ref pStPos4, x, y, pColWall.AColangle[oNum2], bDirect);
                    // m_oCornerNum only sizes the arrays here (total corners plus two). It is
                    // reset to the number actually written after the walk. When both outlines are
                    // empty, a message is shown and null is returned.
                    pNew.m_oCornerNum = (Int16)(oCorner1 + oCorner2);
                    if (pNew.m_oCornerNum <= 0)
                    {
                        WForms.MessageBox.Show("MergeAColoCornerNum==0");
                        pNew = null;
                        return null;
                    }
                    if ((pNew.m_pCorner = new TCoord[pNew.m_oCornerNum + 2]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        pNew = null;
                        return null;
                    }
                    if ((pNew.m_pchStretch = new sbyte[pNew.m_oCornerNum + 2]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        pNew = null;
                        return null;
                    }
                    if ((pNew.m_pfStretchAngle = new float[pNew.m_oCornerNum + 2]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        pNew = null;
                        return null;
                    }
                    if ((pNew.m_pfLcLen = new float[pNew.m_oCornerNum + 2]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        pNew = null;
                        return null;
                    }
                    if ((pNew.m_pchYZFlag = new sbyte[pNew.m_oCornerNum + 2]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        pNew = null;
                        return null;
                    }
                    // Heights and layer number come from pA only; pB's values are dropped.
                    pNew.m_fFromHeigh = pA.m_fFromHeigh;
                    pNew.m_fToHeigh = pA.m_fToHeigh;
                    pNew.m_oStdLayerNo = pA.m_oStdLayerNo;
                    k = 0;
                    // fLeft is the direction from oInsA to oInsB turned back 90 degrees and
                    // wrapped into 0..360. Example: a joint side at 90° gives 0, and one at 30°
                    // gives 300.
                    fLeft = TGsGlobal.GetAngle(pCorner1[oInsA].x,
                                                                pCorner1[oInsA].y,
                                                                pCorner1[oInsB].x,
                                                                pCorner1[oInsB].y);
                    fLeft = fLeft - 90;             //逆时针选择90度
                    if (fLeft < 0) { fLeft += 360; }

                    // The walk follows pA's outline in order. Ordinary corners are copied with all
                    // their attributes. The two joint corners go through the test branch, and on
                    // reaching oInsA, pB's outline is spliced in. The result runs: pA's corners up
                    // to oInsA, pB's corners from oMaxB round to oMinB, then pA's corners onward.
                    for (i = 0; i < oCorner1; i++)
                    {
                        if (i == oInsA || i == oInsB)
                        {
                            // The neighbour used for the test is the previous corner for oInsA,
                            // wrapping to the last, and the next corner for oInsB, wrapping to 0.
                            if (i == oInsA)
                            {
                                m = (Int16)(oInsA - 1);
                                if (m < 0) { m = (Int16)(oCorner1 - 1); }
                            }
                            else
                            {
                                m = (Int16)(oInsB + 1);
                                if (m == oCorner1) { m = 0; }
                            }
                            fLcLen3 = TGsGlobal.GetAngle(pCorner1[i].x,
                                                                        pCorner1[i].y,
                                                                        pCorner1[m].x,
                                                                        pCorner1[m].y);

                            // A joint corner is kept only if the absolute difference between fLeft
                            // and its adjacent side's direction is more than 5° away from 0, 180
                            // and 360. Example: with fLeft 0, an adjacent side at 180 gives 180
                            // and the corner is dropped, while a side at 90 keeps it. Kept joint
                            // corners get zeroed attributes instead of copied ones.
                            fLcLen3 = (float)Math.Abs(fLeft - fLcLen3);
                            if (fLcLen3 > 5 && (Math.Abs(fLcLen3 - 180) > 5) && (Math.Abs(fLcLen3 - 360) > 5))
                            {
                                pNew.m_pCorner[k].x = pCorner1[i].x;
                                pNew.m_pCorner[k].y = pCorner1[i].y;
                                pNew.m_pchStretch[k] = 0;
                                pNew.m_pfStretchAngle[k] = 0;
                                pNew.m_pfLcLen[k] = 0;
                                pNew.m_pchYZFlag[k] = 0;
                                k++;
                            }

                            if (i == oInsA)
                            {
                                // The same test is applied to pB's oMaxB corner, using the side to
                                // its next corner (wrapping to 0).
                                m = (Int16)(oMaxB + 1);
                                if (m == oCorner2) { m = 0; }
                                fLcLen3 = TGsGlobal.GetAngle(pCorner2[oMaxB].x,
                                                                        pCorner2[oMaxB].y,
                                                                        pCorner2[m].x,
                                                                        pCorner2[m].y);

                                fLcLen3 = (float)Math.Abs(fLeft - fLcLen3);
                                if (fLcLen3 > 5 && (Math.Abs(fLcLen3 - 180) > 5) && (Math.Abs(fLcLen3 - 360) > 5))
                                {
                                    pNew.m_pCorner[k].x = pCorner2[oMaxB].x;
                                    pNew.m_pCorner[k].y = pCorner2[oMaxB].y;
                                    pNew.m_pchStretch[k] = 0;
                                    pNew.m_pfStretchAngle[k] = 0f;
                                    pNew.m_pfLcLen[k] = 0f;
                                    pNew.m_pchYZFlag[k] = 0;
                                    k++;
                                }
                            }

                            if (i == oInsA)
                            {
                                // This copies pB's corners strictly after oMaxB and before oMinB,
                                // moving forward and wrapping past the end when oMaxB > oMinB.
                                // Example: with 6 corners, oMaxB 4 and oMinB 1 copy corners 5 then
                                // 0; with oMaxB 1 and oMinB 4, corners 2 and 3 are copied. These
                                // corners keep their own attributes.
                                if (oMaxB > oMinB)
                                {
                                    m = (Int16)(oMaxB + 1);
                                    for (j = m; j < oCorner2; j++)
                                    {
                                        pNew.m_pCorner[k].x = pCorner2[j].x;
                                        pNew.m_pCorner[k].y = pCorner2[j].y;
                                        pNew.m_pchStretch[k] = pchStretch2[j];
                                        pNew.m_pfStretchAngle[k] = pfStretchAngle2[j];
                                        pNew.m_pfLcLen[k] = pfLcLen2[j];
                                        pNew.m_pchYZFlag[k] = pchYZFlag2[j];
                                        k++;
                                    }
                                    for (j = 0; j < oMinB; j++)
                                    {
                                        pNew.m_pCorner[k].x = pCorner2[j].x;
                                        pNew.m_pCorner[k].y = pCorner2[j].y;
                                        pNew.m_pchStretch[k] = pchStretch2[j];
                                        pNew.m_pfStretchAngle[k] = pfStretchAngle2[j];
                                        pNew.m_pfLcLen[k] = pfLcLen2[j];
                                        pNew.m_pchYZFlag[k] = pchYZFlag2[j];
                                        k++;
                                    }
                                }
                                else
                                {
                                    m = (Int16)(oMaxB + 1);
                                    for (j = m; j < oMinB; j++)
                                    {
                                        pNew.m_pCorner[k].x = pCorner2[j].x;
                                        pNew.m_pCorner[k].y = pCorner2[j].y;
                                        pNew.m_pchStretch[k] = pchStretch2[j];
                                        pNew.m_pfStretchAngle[k] = pfStretchAngle2[j];
                                        pNew.m_pfLcLen[k] = pfLcLen2[j];
                                        pNew.m_pchYZFlag[k] = pchYZFlag2[j];
                                        k++;
                                    }
                                }

                                // The splice is closed with two more tests: pB's oMinB against its
                                // previous corner, then pA's oInsB against its next corner.
                                m = (Int16)(oMinB - 1);
                                if (m < 0) { m = (Int16)(oCorner2 - 1); }
                                fLcLen3 = TGsGlobal.GetAngle(pCorner2[oMinB].x,
                                                                        pCorner2[oMinB].y,
                                                                        pCorner2[m].x,
                                                                        pCorner2[m].y);

                                fLcLen3 = (float)Math.Abs(fLeft - fLcLen3);
                                if (fLcLen3 > 5 && (Math.Abs(fLcLen3 - 180) > 5) && (Math.Abs(fLcLen3 - 360) > 5))
                                {
                                    pNew.m_pCorner[k].x = pCorner2[oMinB].x;
                                    pNew.m_pCorner[k].y = pCorner2[oMinB].y;
                                    pNew.m_pchStretch[k] = 0;
                                    pNew.m_pfStretchAngle[k] = 0f;
                                    pNew.m_pfLcLen[k] = 0f;
                                    pNew.m_pchYZFlag[k] = 0;
                                    k++;
                                }

                                m = (Int16)(oInsB + 1);
                                if (m == oCorner1)
                                { m = 0; }
                                fLcLen3 = TGsGlobal.GetAngle(pCorner1[oInsB].x,
                                                                        pCorner1[oInsB].y,
                                                                        pCorner1[m].x,
                                                                        pCorner1[m].y);

                                fLcLen3 = (float)Math.Abs(fLeft - fLcLen3);
                                if (fLcLen3 > 5 && (Math.Abs(fLcLen3 - 180) > 5) && (Math.Abs(fLcLen3 - 360) > 5))
                                {
                                    pNew.m_pCorner[k].x = pCorner1[oInsB].x;
                                    pNew.m_pCorner[k].y = pCorner1[oInsB].y;
                                    pNew.m_pchStretch[k] = 0;
                                    pNew.m_pfStretchAngle[k] = 0f;
                                    pNew.m_pfLcLen[k] = 0f;
                                    pNew.m_pchYZFlag[k] = 0;
                                    k++;
                                }
                            }
                        }
                        else
                        {
                            // Corners away from the joint keep their stretch, angle, length and
                            // flag values from pA.
                            pNew.m_pCorner[k].x = pCorner1[i].x;
                            pNew.m_pCorner[k].y = pCorner1[i].y;
                            pNew.m_pchStretch[k] = pchStretch1[i];
                            pNew.m_pfStretchAngle[k] = pfStretchAngle1[i];
                            pNew.m_pfLcLen[k] = pfLcLen1[i];
                            pNew.m_pchYZFlag[k] = pchYZFlag1[i];
                            k++;
                        }
                    }
                    pNew.m_oCornerNum = k;
                    // The bar array holds twice the combined bar count, plus two slots for each
                    // extra pair when the merge distance reaches one spacing. Example: merge
                    // distance 0.45 with a max spacing of 200 gives spacing 0.2 and k =
                    // (int)(2.25+0.5) = 2, so 4 spare slots.
                    pNew.m_oSteelNum = (Int16)((oNum3 + oNum4) * 2);
                    // Spacing is the max steel distance ×0.001. The oYAColMaxSteelDist setting is
                    // used instead when either source has m_chYSBY equal to 1.
                    float fRANDOM_STEEL_CL_DIST = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                    if (pA.m_chYSBY == 1 || pB.m_chYSBY == 1)
                    {
                        fRANDOM_STEEL_CL_DIST = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                    }
                    if (fMERGE_STEEL_LC_DIST >= fRANDOM_STEEL_CL_DIST)
                    {
                        k = (Int16)(fMERGE_STEEL_LC_DIST / fRANDOM_STEEL_CL_DIST + 0.5f);
                        pNew.m_oSteelNum += (Int16)(k * 2);
                    }
                    if ((pNew.m_pSteelPos = new TCoord[pNew.m_oSteelNum]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        return null;
                    }
                    // pA's bars come first, then pB's. The count is then set to the number copied,
                    // so the reserved slots after it stay free for the joint fill.
                    k = 0;
                    for (i = 0; i < oNum3; i++)
                    {
                        pNew.m_pSteelPos[k].x = pStPos3[i].x;
                        pNew.m_pSteelPos[k].y = pStPos3[i].y;
                        k++;
                    }
                    for (i = 0; i < oNum4; i++)
                    {
                        pNew.m_pSteelPos[k].x = pStPos4[i].x;
                        pNew.m_pSteelPos[k].y = pStPos4[i].y;
                        k++;
                    }
                    pNew.m_oSteelNum = k;
                    // DelEndSteel gets the bar array and count by ref, so it can shorten the list.
                    // The first call uses pA's joint ends and pA's density entries, the second
                    // pB's oMinB/oMaxB and pB's entries. The local k is not passed, so it still
                    // holds oNum3+oNum4 afterwards.
                    DelEndSteel(ref pNew.m_oSteelNum,
                                        ref pNew.m_pSteelPos,
                                        pCorner1[oInsA].x,
                                        pCorner1[oInsA].y,
                                        pCorner1[oInsB].x,
                                        pCorner1[oInsB].y,
                                        fOffianDis,
                                        oMin1,
                                        pPos1);
                    DelEndSteel(ref pNew.m_oSteelNum,
                                        ref pNew.m_pSteelPos,
                                        pCorner2[oMinB].x,
                                        pCorner2[oMinB].y,
                                        pCorner2[oMaxB].x,
                                        pCorner2[oMaxB].y,
                                        fOffianDis,
                                        oMin2,
                                        pPos2);
                    // Density capacity is oMin1+oMin2+oNum3+oNum4+3, using k from the bar copy.
                    // Example: 3 and 3 entries with 8 and 8 bars give 25 slots, which leaves room
                    // past both lists for the fill entries.
                    pNew.m_oDensityNum = (Int16)(oMin1 + oMin2 - 1 + 2 + k + 2);

                    if ((pNew.m_pDensityCorner = new TCoord[4, pNew.m_oDensityNum]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        return null;
                    }
                    if ((pNew.m_pchFHDensitys = new sbyte[pNew.m_oDensityNum]) == null)
                    {
                        WForms.MessageBox.Show("MergeAColNoroom");
                        return null;
                    }
                    // pA's density entries are copied first, then pB's, each with its four points
                    // and type.
                    k = 0;
                    for (i = 0; i < oMin1; i++)
                    {
                        for (j = 0; j < 4; j++)
                        {
                            pNew.m_pDensityCorner[j, k].x = pPos1[j, i].x;
                            pNew.m_pDensityCorner[j, k].y = pPos1[j, i].y;
                        }
                        pNew.m_pchFHDensitys[k] = pchType1[i];
                        k++;
                    }
                    for (i = 0; i < oMin2; i++)
                    {
                        for (j = 0; j < 4; j++)
                        {
                            pNew.m_pDensityCorner[j, k].x = pPos2[j, i].x;
                            pNew.m_pDensityCorner[j, k].y = pPos2[j, i].y;
                        }
                        pNew.m_pchFHDensitys[k] = pchType2[i];
                        k++;
                    }
                    pNew.m_oDensityNum = k;
                    // MergeEnd4Steel gets both joint sides, the inset plus 0.001, and both the
                    // density list and the bar list by ref, so either count may change. The fill
                    // below appends after whatever counts it leaves.
                    MergeEnd4Steel(ref pNew.m_oDensityNum,
                                                ref pNew.m_pDensityCorner,
                                                ref pNew.m_pchFHDensitys,
                                                pCorner1[oInsA].x,
                                                pCorner1[oInsA].y,
                                                pCorner1[oInsB].x,
                                                pCorner1[oInsB].y,
                                                pCorner2[oMinB].x,
                                                pCorner2[oMinB].y,
                                                pCorner2[oMaxB].x,
                                                pCorner2[oMaxB].y,
                                                fOffianDis + 0.001f,
                                                ref pNew.m_oSteelNum,
                                                ref pNew.m_pSteelPos);
                    float fStep;
                    // One spacing is added to the merge distance, and the fill runs only if the
                    // total exceeds 0.01. Example: 0.45 + 0.2 = 0.65.
                    fMERGE_STEEL_LC_DIST += fRANDOM_STEEL_CL_DIST;
                    if (fMERGE_STEEL_LC_DIST > 0.01f)
                    {
                        // fLen first holds the joint side's angle, which gives the unit direction
                        // (fLcLen1, fLcLen2). fLcLen3/4 start at the midpoint of the side, and
                        // fLen is then reused as the side's length.
                        fLen = TGsGlobal.GetAngle(pCorner1[oInsA].x,
                                                            pCorner1[oInsA].y,
                                                            pCorner1[oInsB].x,
                                                            pCorner1[oInsB].y);
                        fLcLen1 = (float)Math.Cos(fLen * 3.1415925f / 180f);
                        fLcLen2 = (float)Math.Sin(fLen * 3.1415925f / 180f);
                        fLcLen3 = 0.5f * (pCorner1[oInsA].x + pCorner1[oInsB].x);
                        fLcLen4 = 0.5f * (pCorner1[oInsA].y + pCorner1[oInsB].y);
                        fLen = (float)Math.Sqrt((pCorner1[oInsA].x - pCorner1[oInsB].x) * (pCorner1[oInsA].x - pCorner1[oInsB].x)
                                                                + (pCorner1[oInsA].y - pCorner1[oInsB].y) * (pCorner1[oInsA].y - pCorner1[oInsB].y));
                        float last = (float)(0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist);
                        if (pA.m_chYSBY == 1 || pB.m_chYSBY == 1)
                        {
                            last = (float)(0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist);
                        }
                        // Example: (0.65 − 0.01)/0.2 truncates to k = 3, so fStep = 0.65/4 =
                        // 0.1625. The loop runs for i = 1..k−1 and adds two pairs, which fits the
                        // four slots reserved earlier.
                        k = (Int16)((fMERGE_STEEL_LC_DIST - 0.01f) / last);
                        if (k > 0)
                        {
                            fStep = fMERGE_STEEL_LC_DIST / (k + 1);
                            // xx,yy start at the oInsB end and fLcLen3/4 at the oInsA end, each
                            // inset by fOffianDis. Each step moves both by fStep along (sin,
                            // −cos), which is the joint direction turned 90° clockwise, the same
                            // heading as fLeft.
                            xx = (float)(fLcLen3 + (0.5f * fLen - fOffianDis) * fLcLen1);
                            yy = (float)(fLcLen4 + (0.5f * fLen - fOffianDis) * fLcLen2);
                            fLcLen3 -= (float)((0.5f * fLen - fOffianDis) * fLcLen1);
                            fLcLen4 -= (float)((0.5f * fLen - fOffianDis) * fLcLen2);
                            for (i = 1; i < (short)(k); i++)
                            {
                                fLcLen3 += fStep * fLcLen2;
                                fLcLen4 += -fStep * fLcLen1;
                                xx += fStep * fLcLen2;
                                yy += -fStep * fLcLen1;
                                pNew.m_pSteelPos[pNew.m_oSteelNum].x = (float)fLcLen3;
                                pNew.m_pSteelPos[pNew.m_oSteelNum].y = (float)fLcLen4;
                                pNew.m_oSteelNum += 1;
                                pNew.m_pSteelPos[pNew.m_oSteelNum].x = (float)xx;
                                pNew.m_pSteelPos[pNew.m_oSteelNum].y = (float)yy;
                                pNew.m_oSteelNum += 1;

                                // Each pair also becomes a density entry with points 0 and 1 on
                                // one bar and points 2 and 3 on the other, with type 0. This forms
                                // a two-point link between the new bars.
                                pNew.m_pDensityCorner[0, pNew.m_oDensityNum].x = (float)fLcLen3;
                                pNew.m_pDensityCorner[0, pNew.m_oDensityNum].y = (float)fLcLen4;
                                pNew.m_pDensityCorner[1, pNew.m_oDensityNum].x = (float)fLcLen3;
                                pNew.m_pDensityCorner[1, pNew.m_oDensityNum].y = (float)fLcLen4;
                                pNew.m_pDensityCorner[2, pNew.m_oDensityNum].x = (float)xx;
                                pNew.m_pDensityCorner[2, pNew.m_oDensityNum].y = (float)yy;
                                pNew.m_pDensityCorner[3, pNew.m_oDensityNum].x = (float)xx;
                                pNew.m_pDensityCorner[3, pNew.m_oDensityNum].y = (float)yy;
                                pNew.m_pchFHDensitys[pNew.m_oDensityNum] = 0;
                                pNew.m_oDensityNum += 1;
                            }
                        }
                    }
                    sbyte cSteel1, cSteel2, cDensity1, cDensity2, cSteelClass1, cDensityClass1, cLimitSteel;
                    Int16 oPlusSteelNumber;
                    string body, head, body2, head2;
                    bool bPointBar = false;
                    // These defaults stay in effect for any value that no matching source cell
                    // overrides.
                    cSteel1 = 2;
                    cSteel2 = 12;
                    cDensity1 = 1;
                    cDensityClass1 = 1;
                    cSteelClass1 = (sbyte)12;
                    cDensity2 = (sbyte)6;
                    oPlusSteelNumber = 200;
                    cLimitSteel = 100;

                    // For cell types 8 and 5, SizeToStates runs first, and then the shared
                    // Parameter group is read, so the values belong to this cell. cSteel2 is
                    // raised to at least the read diameter, and cLimitSteel is lowered to at most
                    // its diameter.
                    if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 8)
                    {
                        pA.Cell[0].SizeToStates();
                        cSteel1 = TGsGlobal.WStates.Parameter.Steel.type;
                        if (cSteel2 < TGsGlobal.WStates.Parameter.Steel.diameter)
                        {
                            cSteel2 = TGsGlobal.WStates.Parameter.Steel.diameter;
                        }
                        if (cLimitSteel > TGsGlobal.WStates.Parameter.Steel.diameter)
                        {
                            cLimitSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                        }
                    }
                    else if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 5)
                    {
                        pA.Cell[0].SizeToStates();
                        cSteel1 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                        if (cSteel2 < TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
                        {
                            cSteel2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                        }
                        if (cLimitSteel > TGsGlobal.WStates.Parameter.PlusSteel.diameter2)
                        {
                            cLimitSteel = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                        }
                    }
                    else if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 42)//--------多重箍筋
                    {
                        // Type 42 is cast to TPlusSteels and up to ten entries are scanned,
                        // stopping at the first zero number. Here cLimitSteel is only raised, so
                        // starting from 100 it changes only for diameters above 100.
                        TPlusSteels tPlusSteels = (TPlusSteels)(object)pA.Cell[0];
                        cSteel1 = tPlusSteels.type[0];
                        for (int kk = 0; kk < 10; kk++)
                        {
                            if (tPlusSteels.number[kk] == 0)
                            {
                                break;
                            }
                            if (cSteel2 < tPlusSteels.diameter[kk])
                            {
                                cSteel2 = tPlusSteels.diameter[kk];
                            }
                            if (cLimitSteel < tPlusSteels.diameter[kk])
                            {
                                cLimitSteel = tPlusSteels.diameter[kk];
                            }
                        }
                    }

                    // pB is handled the same way after pA. When both cells match, pB's value
                    // decides cSteel1, while cSteel2 keeps the larger diameter of the two.
                    if (pB.Cell[0] != null && pB.Cell[0].GetCellType() == 8)
                    {
                        pB.Cell[0].SizeToStates();
                        cSteel1 = TGsGlobal.WStates.Parameter.Steel.type;
                        if (cSteel2 < TGsGlobal.WStates.Parameter.Steel.diameter)
                        {
                            cSteel2 = TGsGlobal.WStates.Parameter.Steel.diameter;
                        }
                        if (cLimitSteel > TGsGlobal.WStates.Parameter.Steel.diameter)
                        {
                            cLimitSteel = TGsGlobal.WStates.Parameter.Steel.diameter;
                        }
                    }
                    else if (pB.Cell[0] != null && pB.Cell[0].GetCellType() == 5)
                    {
                        pB.Cell[0].SizeToStates();
                        cSteel1 = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                        if (cSteel2 < TGsGlobal.WStates.Parameter.PlusSteel.diameter1)
                        {
                            cSteel2 = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                        }
                        if (cLimitSteel > TGsGlobal.WStates.Parameter.PlusSteel.diameter2)
                        {
                            cLimitSteel = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                        }
                    }
                    else if (pB.Cell[0] != null && pB.Cell[0].GetCellType() == 42)
                    {
                        TPlusSteels tPlusSteels = (TPlusSteels)(object)pB.Cell[0];
                        cSteel1 = tPlusSteels.type[0];
                        for (int kk = 0; kk < 10; kk++)
                        {
                            if (tPlusSteels.number[kk] == 0)
                            {
                                break;
                            }
                            if (cSteel2 < tPlusSteels.diameter[kk])
                            {
                                cSteel2 = tPlusSteels.diameter[kk];
                            }
                            if (cLimitSteel < tPlusSteels.diameter[kk])
                            {
                                cLimitSteel = tPlusSteels.diameter[kk];
                            }
                        }
                    }
                    // Any limit above 50 is replaced by 12. This includes the case where neither
                    // cell matched and the limit stayed at 100.
                    if (cLimitSteel > 50)
                    {
                        cLimitSteel = 12;
                    }

                    // bPointBar is true when both cells are type 5. For a mixed 5/8 pair it is
                    // true when PlusSteel.diameter2 is at least Steel.diameter, after both cells
                    // have loaded their values.
                    bPointBar = false;
                    if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 5 && pB.Cell[0] != null
                        && pB.Cell[0].GetCellType() == 5)
                    {
                        bPointBar = true;
                    }
                    else if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 5 && pB.Cell[0] != null
                        && pB.Cell[0].GetCellType() == 8)
                    {
                        pA.Cell[0].SizeToStates();
                        pB.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.PlusSteel.diameter2 >= TGsGlobal.WStates.Parameter.Steel.diameter)
                        {
                            bPointBar = true;
                        }
                    }
                    else if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 8 && pB.Cell[0] != null
                        && pB.Cell[0].GetCellType() == 5)
                    {
                        pA.Cell[0].SizeToStates();
                        pB.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.PlusSteel.diameter2 >= TGsGlobal.WStates.Parameter.Steel.diameter)
                        {
                            bPointBar = true;
                        }
                    }
                    if (bPointBar == false)
                    {
                        float mm;
                        //多重箍筋
                        if (pA.Cell[0] != null)
                        {
                            if (pA.Cell[0].GetCellType() == 8 || pA.Cell[0].GetCellType() == 5 || pA.Cell[0].GetCellType() == 42)
                            {
                                if (pB.Cell[0] != null)
                                {
                                    if (pB.Cell[0].GetCellType() == 8 || pB.Cell[0].GetCellType() == 5 || pB.Cell[0].GetCellType() == 42)
                                    {
                                        // mm is the combined area from GetAs. The per-bar diameter
                                        // is sqrt(4·mm/π/n), rounded up by adding 0.99 before
                                        // truncating. Example: mm 2000 and 10 bars give 15.96,
                                        // then 16.95, so 16. Because cSteel2 is an out argument,
                                        // GetSteel overwrites it whatever it returns; only the
                                        // clamp to cLimitSteel depends on true.
                                        mm = TGsGlobal.WStates.GraphGroup.GetAs(pA.Cell[0], 0, -1) + TGsGlobal.WStates.GraphGroup.GetAs(pB.Cell[0], 0, -1);
                                        if (pNew.m_oSteelNum > 0)
                                        {
                                            //随机钢筋面积
                                            sbyte ch = (sbyte)((float)Math.Sqrt(4 * mm / 3.1415925f / pNew.m_oSteelNum) + 0.99f);

                                            if (TGsGlobal.WStates.GraphGroup.GetSteel(ch, out cSteel2, 3) == true)
                                            {
                                                if (cSteel2 < cLimitSteel)
                                                {
                                                    cSteel2 = cLimitSteel;
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }

                        // The bar count is cast to sbyte, so it must stay at or below 127 for the
                        // cast to keep its value.
                        pNew.Cell[0] = new TSteel((sbyte)pNew.m_oSteelNum, cSteel1, cSteel2);

                        if (pNew.Cell[0] == null)
                        {
                            WForms.MessageBox.Show("Noroom");
                            return null;
                        }
                    }
                    else
                    {
                        // GetCornerSteelNum gets the bars, the density entries and a scratch flag
                        // array, which is null when there are no bars. Only its returned count is
                        // used afterwards.
                        Int16 oCornerSteel = 0;
                        sbyte[] pchFBFlag = null;
                        if (pNew.m_oSteelNum > 0)
                        {
                            pchFBFlag = new sbyte[pNew.m_oSteelNum];
                        }
                        oCornerSteel = GetCornerSteelNum(pNew.m_oSteelNum,
                                                                            pNew.m_pSteelPos,
                                                                            pNew.m_oDensityNum,
                                                                            pNew.m_pDensityCorner,
                                                                            pNew.m_pchFHDensitys,
                                                                            pchFBFlag);
                        if (pchFBFlag != null)
                        {
                            pchFBFlag = null;
                        }
                        sbyte fd;

                        // The lower bound for corner bars is the two cells' number1 values minus 4
                        // when both are type 5, so 4 and 4 give 4 and 6 and 4 give 6. Otherwise it
                        // is 4.
                        if (pA.Cell[0] != null && pA.Cell[0].GetCellType() == 5 && pB.Cell[0] != null
                            && pB.Cell[0].GetCellType() == 5)
                        {
                            pA.Cell[0].SizeToStates();
                            fd = (sbyte)TGsGlobal.WStates.Parameter.PlusSteel.number1;
                            pB.Cell[0].SizeToStates();
                            fd += (sbyte)TGsGlobal.WStates.Parameter.PlusSteel.number1;
                            fd -= 4;
                        }
                        else
                        {
                            fd = 4;
                        }
                        if (oCornerSteel < fd)
                        {
                            oCornerSteel = fd;
                        }

                        sbyte cSteelClass;

                        // This check applies only when both cells are type 8 or 5. If a lower
                        // class exists and cSteel2 exceeds the limit, the area with corner bars at
                        // cSteel2 and the rest at clss[class−1] is compared to mm, with 0.7853981
                        // = π/4. Example: 4 corners at 20 and 6 bars at 16 give about 2463, so mm
                        // 2600 sets the flag and forces uniform bars.
                        bool bPointDirBar = false;
                        if (pA.Cell[0] != null && (pA.Cell[0].GetCellType() == 8 || pA.Cell[0].GetCellType() == 5))
                        {
                            if (pB.Cell[0] != null && (pB.Cell[0].GetCellType() == 8 || pB.Cell[0].GetCellType() == 5))
                            {
                                float mm = TGsGlobal.WStates.GraphGroup.GetAs(pA.Cell[0], 0, -1) + TGsGlobal.WStates.GraphGroup.GetAs(pB.Cell[0], 0, -1);
                                if (pNew.m_oSteelNum > 0)
                                {
                                    //随机钢筋面积
                                    sbyte ch = (sbyte)((float)Math.Sqrt(4 * mm / 3.1415925f / pNew.m_oSteelNum) + 0.99f);

                                    if (TGsGlobal.WStates.GraphGroup.GetSteel(ch, out cSteel2, 3) == true)
                                    {
                                        if (cSteel2 < cLimitSteel)
                                        {
                                            cSteel2 = cLimitSteel;
                                        }
                                        cSteelClass = TGsGlobal.WStates.GraphGroup.GetSteelClass(cSteel2);
                                        if (cSteelClass > 1 && cSteel2 > cLimitSteel)
                                        {
                                            cSteelClass1 = TGsGlobal.WStates.SteelClass.clss[cSteelClass - 1];

                                            if ((0.7853981f * (oCornerSteel * cSteel2 * cSteel2 + (pNew.m_oSteelNum - oCornerSteel) * cSteelClass1 * cSteelClass1) < mm))
                                            {
                                                bPointDirBar = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The class is recomputed from the final cSteel2. When a lower class
                        // exists and the flag is clear, TPlusSteel gets the corner count with
                        // cSteel2 and the remaining count with the lower class diameter. Otherwise
                        // uniform TSteel bars are used.
                        cSteelClass = TGsGlobal.WStates.GraphGroup.GetSteelClass(cSteel2);
                        if (cSteelClass > 1 && bPointDirBar == false)
                        {

                            cSteelClass1 = TGsGlobal.WStates.SteelClass.clss[cSteelClass - 1];
                            pNew.Cell[0] = new TPlusSteel((sbyte)oCornerSteel, cSteel1, cSteel2, (sbyte)(pNew.m_oSteelNum - oCornerSteel), cSteel1,
                                                                            cSteelClass1);
                            if (pNew.Cell[0] == null)
                            {
                                WForms.MessageBox.Show("Noroom");
                                return null;
                            }
                        }
                        else
                        {
                            pNew.Cell[0] = new TSteel((sbyte)pNew.m_oSteelNum, cSteel1, cSteel2);
                            if (pNew.Cell[0] == null)
                            {
                                WForms.MessageBox.Show("Noroom");
                                return null;
                            }

                        }
                    }

                    //----箍筋

                    if (pA.Cell[1] != null && pA.Cell[1].GetCellType() == 9
                        && pB.Cell[1] != null && pB.Cell[1].GetCellType() == 9)
                    {
                        if (GetAs(pA.Cell[1], 0, -1) > GetAs(pB.Cell[1], 0, -1))
                        {
                            pA.Cell[1].SizeToStates();
                            cDensity1 = TGsGlobal.WStates.Parameter.Density.number;
                            cDensity2 = TGsGlobal.WStates.Parameter.Density.diameter;
                            oPlusSteelNumber = TGsGlobal.WStates.Parameter.Density.interval;
                        }
                        else
                        {
                            pB.Cell[1].SizeToStates();
                            cDensity1 = TGsGlobal.WStates.Parameter.Density.number;
                            cDensity2 = TGsGlobal.WStates.Parameter.Density.diameter;
                            oPlusSteelNumber = TGsGlobal.WStates.Parameter.Density.interval;
                        }
                        cDensityClass1 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                    else if (pA.Cell[1] != null && pA.Cell[1].GetCellType() == 9)
                    {
                        pA.Cell[1].SizeToStates();
                        cDensity1 = TGsGlobal.WStates.Parameter.Density.number;
                        cDensity2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        oPlusSteelNumber = TGsGlobal.WStates.Parameter.Density.interval;
                        cDensityClass1 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                    else if (pB.Cell[1] != null && pB.Cell[1].GetCellType() == 9)
                    {
                        pB.Cell[1].SizeToStates();
                        cDensity1 = TGsGlobal.WStates.Parameter.Density.number;
                        cDensity2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        oPlusSteelNumber = TGsGlobal.WStates.Parameter.Density.interval;
                        cDensityClass1 = TGsGlobal.WStates.Parameter.Density.type;
                    }
                    pNew.Cell[1] = new TDensity(cDensity1, cDensityClass1, cDensity2, oPlusSteelNumber);
                    if (pNew.Cell[1] == null)
                    {
                        WForms.MessageBox.Show("Noroom");
                        return null;
                    }
                    // The number is the global list's count before pNew is added.
                    pNew.number = (Int16)(TGsGlobal.WStates.GraphGroup.GBAColHead.Count);
                    pNew.type = 5;
                    // The result is 1 if either source has 1. Otherwise it is pA's value, or pB's
                    // value when pA's is 0.
                    pNew.m_chYSBY = pA.m_chYSBY;
                    if (pNew.m_chYSBY == 0)
                    {
                        pNew.m_chYSBY = pB.m_chYSBY;
                    }
                    if (pB.m_chYSBY == 1)
                    {
                        pNew.m_chYSBY = 1;
                    }
                    pNew.m_szAColName = "";
                    // Both names must be at least two characters long, or Substring throws
                    // ArgumentOutOfRangeException. The first letter is Y if either name starts
                    // with Y, else G. The second letter is chosen in the order J, Y, D, with A as
                    // the fallback, and Z always follows. Example: "GD…" with "YA…" gives "YDZ".
                    head = pA.m_szAColName.Substring(0, 1);
                    body = pA.m_szAColName.Substring(1, 1);
                    head2 = pB.m_szAColName.Substring(0, 1);
                    body2 = pB.m_szAColName.Substring(1, 1);
                    if (head == "Y" || head2 == "Y")
                        pNew.m_szAColName += "Y";
                    else
                        pNew.m_szAColName += "G";
                    if (body == "J" || body2 == "J")
                        pNew.m_szAColName += "J";
                    else if (body == "Y" || body2 == "Y")
                        pNew.m_szAColName += "Y";
                    else if (body == "D" || body2 == "D")
                        pNew.m_szAColName += "D";
                    else
                        pNew.m_szAColName += "A";
                    pNew.m_szAColName += "Z";

                    // After pNew is added, each source is removed only when OnlyACol reports true.
                    // When pA and pB are one object, it is removed once, and only if GetAColNum
                    // returns 2.
                    if (GBAColHead.AddLast(pNew) != null)
                    {
                        if ((object)pA == (object)pB && GetAColNum(pA) == 2)
                        {
                            GBAColHead.Remove(pA);
                        }
                        else
                        {
                            if (OnlyACol(pA) == true)
                            {
                                GBAColHead.Remove(pA);
                            }
                            if (OnlyACol(pB) == true)
                            {
                                GBAColHead.Remove(pB);
                            }
                        }
                        // Slot oNum1 takes pNew with angle 90 and flag 0, keeping pA's x/y, which
                        // matches the frame the geometry was built in. Every later entry from
                        // oNum2 on moves down one place, so if oNum2 precedes oNum1 the merged
                        // entry ends up at oNum1−1.
                        pColWall.GBACol[oNum1] = pNew;
                        pColWall.AColangle[oNum1] = 90;
                        pColWall.AColdc[oNum1] = 0;
                        for (i = oNum2; i < pColWall.numacol - 1; i++)
                        {
                            pColWall.GBACol[i] = pColWall.GBACol[i + 1];
                            pColWall.AColdc[i] = pColWall.AColdc[i + 1];
                            pColWall.AColx[i] = pColWall.AColx[i + 1];
                            pColWall.AColy[i] = pColWall.AColy[i + 1];
                            pColWall.AColangle[i] = pColWall.AColangle[i + 1];
                            pColWall.AColnum[i].x = pColWall.AColnum[i + 1].x;
                            pColWall.AColnum[i].y = pColWall.AColnum[i + 1].y;
                            pColWall.AColnum[i].h = pColWall.AColnum[i + 1].h;
                            pColWall.AColnum[i].l = pColWall.AColnum[i + 1].l;
                        }
                        pColWall.numacol -= 1;

                        // These calls run after the arrays are compacted, so the renumbering and
                        // recalculation see the final layout. Both change flags are then set
                        // before pNew is returned.
                        DelGBBranchOrLc(pColWall, pNew);

                        pColWall.GetAColAndBranchNo();
                        pNew.GetCompMaxAsAndUv();
                        pNew.GetAColCellWidthInTable();
                        TGsGlobal.WStates.Prj.ModDD = true;
                        TGsGlobal.WStates.Prj.ModWD = true;
                        return pNew;
                    }
                    else
                    {
                        pNew = null;
                        return null;
                    }
                }
                else
                {
                    WForms.MessageBox.Show("Noroom");
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

    }
}
