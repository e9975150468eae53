/*
 * Draws the reinforcement of a T-shaped column section on the canvas. It either delegates to
 * ShowTFHDensity or computes the ten outline corners of the T, inset by cover and converted to
 * device coordinates. It then places longitudinal bars as donuts: corners first, then intermediate
 * bars on the stem end and the arm ends, then the remaining bar pairs spread along the three long
 * sides. Ties join paired bars, and two closed hoops, one around the stem and one around the
 * flange, finish the section. With bDrawACol false, the same geometry goes to DrawColCJDensity
 * with extra offsets instead of DrawColDensity.
 */
using System;
using System.Windows;
using GsNetTools;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Autodesk.Revit.Attributes;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// bDrawACol picks the column drawing (donuts plus DrawColDensity) over the CJ drawing
        /// (DrawColCJDensity, no donuts). bHollowCornerSteel is passed only to the ten corner
        /// donuts. bSym mirrors which flange arm is the long one for the duration of the call.
        /// </summary>
        public void ShowTDensity(Boolean bDrawACol = true, Boolean bHollowCornerSteel = false, Boolean bSym = false)
        {
            // The flag that is checked depends on m_chYSBY: chGZAColFHDensity when it is not 1,
            // chAColFHDensity when it is 1. The early return happens before T2 is mirrored, so T2
            // needs no restoring on this path.
            if (TGsGlobal.WStates.ShowParameter.chGZAColFHDensity == 1 && m_chYSBY != 1
                || TGsGlobal.WStates.ShowParameter.chAColFHDensity == 1 && m_chYSBY == 1)
            {
                ShowTFHDensity(bDrawACol, bHollowCornerSteel, bSym);
                return;
            }
            // Swaps the right arm length T2 for the left arm length H1 - T2 - B. Applying the same
            // formula again at the end returns the original T2, e.g. H1=1.2, B=0.2, T2=0.3 gives
            // 0.7 and then 0.3.
            if (bSym) T2 = H1 - T2 - B;
            // Nothing changes the layer before the corner donuts are drawn, so those donuts land
            // on the layer set here.
            if (bDrawACol) TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
            float fJScale = 1;
            // Only the CJ drawing is scaled. For example, fCJRatio = 2 halves the cover offsets fD
            // and fDensityD and the rotated tie offset.
            if (!bDrawACol) fJScale = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
            float fDeltDensityX = 0.175f;
            // With a rotated canvas, the fixed 0.175 offset is replaced by one that follows the
            // canvas proportion and the CJ scale.
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
            {
                fDeltDensityX = 3 * 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fJScale;
            }
            // c holds the ten outline corners, going round the T. Index 1 and 2 are the stem end,
            // 4 and 5 the right arm end, 8 and 9 the left arm end, and 0, 3, 6 and 7 are where the
            // stem meets the flange. tSDensity carries either a two-point tie or a four-point
            // hoop.
            TCoord[] c = new TCoord[10];
            TCoord[] tSDensity = new TCoord[4];
            Boolean bDrawDensityOne1 = false, bDrawDensityOne2 = false, bDrawDensityOne3 = false;
            float px, py;
            // Each of the three checks looks for a stretched corner (m_pchStretch > 0) within 1e-3
            // of one uncovered end of the T. The three ends are the stem end corner at c[1], the
            // right arm end corner at c[4] and the left arm end corner at c[8]. A match marks that
            // end for extension further on.
            if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1)
            {
                px = -0.5f * B; py = -(H - 0.5f * B1);
                for (short k = 0; k < m_oCornerNum; k++) if (m_pchStretch[k] > 0 && Math.Abs(m_pCorner[k].x - px) < 1.0e-3 && Math.Abs(m_pCorner[k].y - py) < 1.0e-3) { bDrawDensityOne1 = true; break; }
                px = 0.5f * B + T2; py = -0.5f * B1;
                for (short k = 0; k < m_oCornerNum; k++) if (m_pchStretch[k] > 0 && Math.Abs(m_pCorner[k].x - px) < 1.0e-3 && Math.Abs(m_pCorner[k].y - py) < 1.0e-3) { bDrawDensityOne2 = true; break; }
                px = -(H1 - (0.5f * B + T2)); py = 0.5f * B1;
                for (short k = 0; k < m_oCornerNum; k++) if (m_pchStretch[k] > 0 && Math.Abs(m_pCorner[k].x - px) < 1.0e-3 && Math.Abs(m_pCorner[k].y - py) < 1.0e-3) { bDrawDensityOne3 = true; break; }
            }
            // These defaults only reach the canvas in the quantity window. There the bar values
            // are always overwritten from Cell[0], but the tie values stay at 3, 8 and 100 unless
            // Cell[1] is a type 9 cell.
            sbyte ztype = 3, yywtype = 3;
            short j, jjg = 100;
            sbyte zdiameter2, zdiameter = zdiameter2 = 14, yywdiameter2, yywdiameter = yywdiameter2 = 8;
            // zdiameter goes to the corner bars and zdiameter2 to all other bars. For the two
            // plus-steel kinds, these come from the first and second bar groups.
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                TCell pCell = Cell[0];
                if (pCell != null)
                {
                    if (pCell.GetCellType() == 8 || pCell.GetCellType() == 5 || pCell.GetCellType() == 42)
                    {
                        if (pCell.GetCellType() == 8)
                        {
                            // The diameter is stored signed, so its magnitude is taken before the
                            // cast.
                            zdiameter2 = zdiameter = (sbyte)Math.Abs((pCell as TSteel).diameter);
                            ztype = (pCell as TSteel).type;
                        }
                        else if (pCell.GetCellType() == 5)
                        {
                            zdiameter = (pCell as TPlusSteel).diameter1;
                            zdiameter2 = (pCell as TPlusSteel).diameter2;
                            ztype = (pCell as TPlusSteel).type1;
                        }
                        else if (pCell.GetCellType() == 42)
                        {
                            zdiameter = (pCell as TPlusSteels).diameter[0];
                            ztype = (pCell as TPlusSteels).type[0];
                            // If the second bar group has no bars, the intermediate bars reuse the
                            // first group's diameter.
                            if ((pCell as TPlusSteels).number[1] != 0) zdiameter2 = (pCell as TPlusSteels).diameter[1];
                            else zdiameter2 = zdiameter;
                        }
                    }
                }
                pCell = Cell[1];
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    (pCell as TDensity).SizeToStates();
                    yywtype = TGsGlobal.WStates.Parameter.Density.type;
                    yywdiameter = yywdiameter2 = TGsGlobal.WStates.Parameter.Density.diameter;
                    jjg = TGsGlobal.WStates.Parameter.Density.interval;
                    // A negative count with a positive interval holds a different tie diameter as
                    // the count's magnitude. That diameter is used for the inner ties, while the
                    // hoops keep yywdiameter.
                    if ((pCell as TDensity).number < 0 && (pCell as TDensity).interval > 0) yywdiameter2 = (sbyte)Math.Abs((pCell as TDensity).number);
                    if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 && (pCell as TDensity).number < 0)
                    {
                        yywdiameter2 = yywdiameter;
                        // With chWallHornToDensity on, a negative count instead keeps one diameter
                        // and halves the interval, e.g. 100 becomes 50.
                        jjg /= 2;
                    }
                }
            }
            // The whole section is drawn only when Cell[0] is one of the three bar cell types.
            // Otherwise the call only mirrors and restores T2.
            if (Cell[0] != null && (Cell[0].GetCellType() == 8 || Cell[0].GetCellType() == 5 || Cell[0].GetCellType() == 42))
            {
                // fQuantWin is the inset to the bar centres: half the bar line width plus the tie
                // line width plus the cover value. fDensityProtect is the inset to the tie line:
                // half the tie width plus the cover.
                float fQuantWin = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-05f;
                float fDensityProtect = (0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-05f;

                // fD is applied to the outline before UserToDevice, so it is also divided by
                // scaler. fDensityD is applied afterwards, to device coordinates, and is not.
                float fD = fQuantWin * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fJScale;
                float fDensityD = fDensityProtect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fJScale;

                float fSteelD = 5e-06f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;

                // Each overall dimension shrinks by twice the inset, so the corners become bar
                // centres. T2 is not shrunk, because the right arm end is already shifted inward
                // by the inset through xB.
                float xB = B - 2 * fD;
                float xH = H - 2 * fD;
                float xB1 = B1 - 2 * fD;
                float xH1 = H1 - 2 * fD;
                float xT2 = T2;
                c[0].x = -0.5f * xB; c[0].y = -0.5f * xB1;
                c[1].x = -0.5f * xB; c[1].y = -(xH - 0.5f * xB1);
                c[2].x = 0.5f * xB; c[2].y = -(xH - 0.5f * xB1);
                c[3].x = 0.5f * xB; c[3].y = -0.5f * xB1;
                c[4].x = 0.5f * xB + xT2; c[4].y = -0.5f * xB1;
                c[5].x = 0.5f * xB + xT2; c[5].y = 0.5f * xB1;
                c[6].x = 0.5f * xB; c[6].y = 0.5f * xB1;
                c[7].x = -0.5f * xB; c[7].y = 0.5f * xB1;
                c[8].x = -xH1 + xT2 + 0.5f * xB; c[8].y = 0.5f * xB1;
                c[9].x = -xH1 + xT2 + 0.5f * xB; c[9].y = -0.5f * xB1;
                // At an end that matches a stretched corner, both corners move outward by fD.
                // Those bars sit on the uncovered edge instead of inside the cover.
                if (bDrawDensityOne1)
                {
                    c[1].y -= fD;
                    c[2].y -= fD;
                }
                if (bDrawDensityOne2)
                {
                    c[4].x += fD;
                    c[5].x += fD;
                }
                if (bDrawDensityOne3)
                {
                    c[8].x -= fD;
                    c[9].x -= fD;
                }
                // All later spacing, ties and hoops are computed in device coordinates.
                for (j = 0; j < 10; j++)
                {
                    UserToDevice(c[j].x, c[j].y, out px, out py);
                    c[j].x = px;
                    c[j].y = py;
                }
                // The tie line at an extended end is pulled back by the tie inset, in device
                // units. This runs after the donut positions were fixed in c, so only later points
                // built from c carry this shift.
                if (bDrawDensityOne1)
                {
                    c[1].y += fDensityD;
                    c[2].y += fDensityD;
                }
                if (bDrawDensityOne2)
                {
                    c[4].x -= fDensityD;
                    c[5].x -= fDensityD;
                }
                if (bDrawDensityOne3)
                {
                    c[8].x += fDensityD;
                    c[9].x += fDensityD;
                }

                if (bDrawACol)
                {
                    // The corner bars are reported with the first group's type and diameter before
                    // the ten corner donuts are drawn.
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1) TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(ztype, zdiameter);
                    for (j = 0; j < 10; j++) TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, c[j].x, c[j].y, bHollowCornerSteel);
                }
                if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                {
                    // From here on, bars are reported with zdiameter2 and ties with yywdiameter2.
                    // The hoop diameter is switched back only after all ties are drawn.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(ztype, zdiameter2);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(yywtype, yywdiameter2, jjg, jjg);
                }
                short xOneBNum;
                // The number of bars across the stem end, corners included, follows from B. Below
                // 0.29 gives 2, below 0.41 gives 3, below 0.71 gives 4, otherwise 5. With B = 0.5
                // there are 4, so two intermediate pairs are drawn.
                if (B < 0.29) xOneBNum = 2;
                else
                {
                    if (B < 0.41) xOneBNum = 3;
                    else
                    {
                        if (B < 0.71) xOneBNum = 4;
                        else xOneBNum = 5;
                    }
                }
                if (xOneBNum > 2)
                {
                    // Each intermediate bar on the stem end at c[1]–c[2] is paired with one at the
                    // same x on the flange edge starting at c[7]. The spacing splits the stem
                    // width into xOneBNum - 1 equal gaps.
                    float fDelt = (c[2].x - c[1].x) / (xOneBNum - 1);
                    px = c[1].x;
                    py = c[1].y;
                    float pX1 = c[7].x;
                    float pY1 = c[7].y;
                    for (j = 0; j < xOneBNum - 2; j++)
                    {
                        px += fDelt;
                        pX1 += fDelt;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, px, py, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, pX1, pY1, false);
                        }
                        // Ties across these pairs are drawn only for a stem wider than 0.34, or
                        // when m_chYSBY is 1 and chStraitDensityForWide300 is set.
                        if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                        {
                            tSDensity[0].x = px;
                            tSDensity[0].y = py;
                            tSDensity[1].x = pX1;
                            tSDensity[1].y = pY1;
                            // In the CJ drawing, each tie gets the extra fDeltDensityX along its
                            // own direction. A vertical tie like this one gets it on Y, a
                            // horizontal one on X.
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                DrawColDensity(tSDensity, (short)2);
                            }
                            else DrawColCJDensity(tSDensity, (short)2, m_fDensityDeltX, m_fDensityDeltY + fDeltDensityX);
                        }
                    }
                }
                short xOneB1Num;
                // The same width thresholds applied to B1 set the bar count on each arm end.
                if (B1 < 0.29) xOneB1Num = 2;
                else
                {
                    if (B1 < 0.41) xOneB1Num = 3;
                    else
                    {
                        if (B1 < 0.71) xOneB1Num = 4;
                        else xOneB1Num = 5;
                    }
                }
                if (xOneB1Num > 2)
                {
                    // Bars go up the left arm end from c[9], each paired with one at the same
                    // height on the right arm end starting from c[4]. Both ends share the same
                    // device y because they share the same user y.
                    float fDelt = (c[8].y - c[9].y) / (xOneB1Num - 1);
                    px = c[9].x;
                    py = c[9].y;
                    float pX1 = c[4].x;
                    float pY1 = c[4].y;
                    for (j = 0; j < xOneB1Num - 2; j++)
                    {
                        py += fDelt;
                        pY1 += fDelt;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, px, py, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, pX1, pY1, false);
                        }
                        // Ties between the two arm ends follow the same width rule as the stem
                        // end, but use B1.
                        if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                        {
                            tSDensity[0].x = px;
                            tSDensity[0].y = py;
                            tSDensity[1].x = pX1;
                            tSDensity[1].y = pY1;
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                DrawColDensity(tSDensity, (short)2);
                            }
                            else DrawColCJDensity(tSDensity, (short)2, m_fDensityDeltX + fDeltDensityX, m_fDensityDeltY);
                        }
                    }
                }

                // SizeToStates writes the bar count into global Parameter, which is read next.
                // Bars come in pairs, and the pairs already placed are 5 corner pairs plus the
                // intermediate ones, giving xOneBNum + xOneB1Num + 1 in all. For example, 24 bars
                // make 12 pairs; with stem end 4 and arm end 3, 12 - 4 - 3 - 1 = 4 pairs are left.
                // xOneBNum now holds that remainder.
                Cell[0].SizeToStates();
                if (Cell[0].GetCellType() == 8) xOneBNum = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2 - xOneBNum - xOneB1Num - 1);
                else if (Cell[0].GetCellType() == 5) xOneBNum = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - xOneBNum - xOneB1Num - 1);
                else if (Cell[0].GetCellType() == 42) xOneBNum = (short)((Cell[0] as TPlusSteels).GetSteelTotalNum() / 2 - xOneBNum - xOneB1Num - 1);
                if (xOneBNum > 0)
                {
                    short xOneHNum, xOneT2Num, xOneHNum1, xMinHNum, xMinT2Num, xMinHNum1;
                    bool bYSSHorWVert = false;
                    // The maximum bar spacing setting is scaled by 0.001 before use. m_chYSBY
                    // equal to 1 selects the second setting.
                    float fMaxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                    if (m_chYSBY == 1) fMaxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                    // Each minimum is the number of intermediate pairs that keeps spacing within
                    // fMaxDist, clamped at 0. For example, a stem side of 0.615 with fMaxDist 0.2
                    // gives 0.6 / 0.2 + 0.99 - 1 = 2.99, so 2 pairs.
                    if ((xMinHNum1 = (short)((H - B1 - 0.015f) / fMaxDist + 0.99f - 1)) < 0) xMinHNum1 = 0;
                    if ((xMinT2Num = (short)((T2 - 0.015f) / fMaxDist + 0.99f - 1)) < 0) xMinT2Num = 0;
                    if ((xMinHNum = (short)((H1 - B - T2 - 0.015f) / fMaxDist + 0.99f - 1)) < 0) xMinHNum = 0;
                    // If the remainder covers every minimum, the minimums are reserved and only
                    // the surplus is shared out by length. Each side then gets its minimum back.
                    if (xOneBNum >= xMinHNum1 + xMinT2Num + xMinHNum)
                    {
                        xOneBNum -= (short)(xMinHNum1 + xMinT2Num + xMinHNum);
                        // The stem side's share is its length over the total of stem and flange,
                        // rounded with a 0.7 bias. The right arm gets T2/(H1 - B) of what is left,
                        // rounded, and the left arm takes the rest. For example, a surplus of 4
                        // with stem 0.6 and flange 0.6 gives (short)2.7 = 2.
                        xOneHNum1 = (short)(xOneBNum * (H - B1) / (H - B1 + H1 - B) + 0.7f);
                        xOneT2Num = (short)((xOneBNum - xOneHNum1) * T2 / (H1 - B) + 0.5f);
                        xOneHNum = (short)(xOneBNum - xOneHNum1 - xOneT2Num);
                        xOneHNum1 += xMinHNum1;
                        xOneT2Num += xMinT2Num;
                        xOneHNum += xMinHNum;
                    }
                    else
                    {
                        // Too few pairs for the minimums: everything is shared by length alone, so
                        // some side may end up with fewer bars than its spacing limit asks for.
                        xOneHNum1 = (short)(xOneBNum * (H - B1) / (H - B1 + H1 - B) + 0.7f);
                        xOneT2Num = (short)((xOneBNum - xOneHNum1) * T2 / (H1 - B) + 0.5f);
                        xOneHNum = (short)(xOneBNum - xOneHNum1 - xOneT2Num);
                    }
                    if (xOneHNum1 > 0)
                    {
                        // The stem's long sides from c[1] up to c[0] get xOneHNum1 evenly spaced
                        // pairs in xOneHNum1 + 1 gaps. Each pair is left and right across the
                        // stem.
                        float fDelt = (c[0].y - c[1].y) / (xOneHNum1 + 1);
                        px = c[1].x;
                        py = c[1].y;
                        float pX1 = c[2].x;
                        float pY1 = c[2].y;
                        bYSSHorWVert = false;
                        Boolean bZ1Vert = false;
                        // With m_chYSBY equal to -1, a tie goes on every pair when skipping one
                        // would leave two spacings wider than fNoDensityMaxDist scaled by scaler.
                        if (m_chYSBY == -1 && 2 * fDelt > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) bZ1Vert = true;
                        for (j = 0; j < xOneHNum1; j++)
                        {
                            py += fDelt;
                            pY1 += fDelt;
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, px, py, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, pX1, pY1, false);
                            }
                            // Otherwise bYSSHorWVert alternates: the first pair gets no tie, the
                            // second does, and so on. When m_chYSBY is 1 or more, every pair is
                            // tied.
                            if (bYSSHorWVert || m_chYSBY >= 1 || bZ1Vert)
                            {
                                tSDensity[0].x = px;
                                tSDensity[0].y = py;
                                tSDensity[1].x = pX1;
                                tSDensity[1].y = pY1;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(tSDensity, (short)2);
                                }
                                else DrawColCJDensity(tSDensity, (short)2, m_fDensityDeltX + fDeltDensityX, m_fDensityDeltY);
                                bYSSHorWVert = false;
                            }
                            else bYSSHorWVert = true;
                        }
                    }
                    if (xOneT2Num > 0)
                    {
                        // The right arm gets pairs from c[5]/c[4] walking left toward the stem,
                        // spaced over the c[3]–c[4] length. Each pair is top and bottom across the
                        // flange.
                        float fDelt = (c[4].x - c[3].x) / (xOneT2Num + 1);
                        px = c[5].x;
                        py = c[5].y;
                        float pX1 = c[4].x;
                        float pY1 = c[4].y;
                        bYSSHorWVert = false;
                        Boolean bZ1Wide = false;
                        if (m_chYSBY == -1 && 2 * fDelt > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) bZ1Wide = true;
                        for (j = 0; j < xOneT2Num; j++)
                        {
                            px -= fDelt;
                            pX1 -= fDelt;
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, px, py, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, pX1, pY1, false);
                            }
                            if (bYSSHorWVert || m_chYSBY >= 1 || bZ1Wide)
                            {
                                tSDensity[0].x = px;
                                tSDensity[0].y = py;
                                tSDensity[1].x = pX1;
                                tSDensity[1].y = pY1;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(tSDensity, (short)2);
                                }
                                else DrawColCJDensity(tSDensity, (short)2, m_fDensityDeltX, m_fDensityDeltY + fDeltDensityX);
                                bYSSHorWVert = false;
                            }
                            else bYSSHorWVert = true;
                        }
                    }
                    if (xOneHNum > 0)
                    {
                        // The left arm gets pairs from c[8]/c[9] walking right toward the stem,
                        // spaced over the c[8]–c[7] length. The tie alternation starts fresh on
                        // each side.
                        float fDelt = (c[7].x - c[8].x) / (xOneHNum + 1);
                        px = c[8].x;
                        py = c[8].y;
                        float pX1 = c[9].x;
                        float pY1 = c[9].y;
                        bYSSHorWVert = false;
                        Boolean bZ1A = false;
                        if (m_chYSBY == -1 && 2 * fDelt > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) bZ1A = true;
                        for (j = 0; j < xOneHNum; j++)
                        {
                            px += fDelt;
                            pX1 += fDelt;
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, px, py, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fSteelD, pX1, pY1, false);
                            }
                            if (bYSSHorWVert || m_chYSBY >= 1 || bZ1A)
                            {
                                tSDensity[0].x = px;
                                tSDensity[0].y = py;
                                tSDensity[1].x = pX1;
                                tSDensity[1].y = pY1;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(tSDensity, (short)2);
                                }
                                else DrawColCJDensity(tSDensity, (short)2, m_fDensityDeltX, m_fDensityDeltY + fDeltDensityX);
                                bYSSHorWVert = false;
                            }
                            else bYSSHorWVert = true;
                        }
                    }
                }
                if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                {
                    // The hoops that follow are reported with the outer tie diameter, not the
                    // inner one.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(yywtype, yywdiameter, jjg, jjg);
                }
                // The stem hoop runs around the stem, from its end c[1]–c[2] to the flange's far
                // edge c[6]–c[7]. So it also spans the flange depth.
                tSDensity[0].x = c[1].x;
                tSDensity[0].y = c[1].y;
                tSDensity[1].x = c[2].x;
                tSDensity[1].y = c[2].y;
                tSDensity[2].x = c[6].x;
                tSDensity[2].y = c[6].y;
                tSDensity[3].x = c[7].x;
                tSDensity[3].y = c[7].y;
                if (bDrawACol)
                {
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                    DrawColDensity(tSDensity, (short)4);
                }
                else DrawColCJDensity(tSDensity, (short)4, m_fDensityDeltX, m_fDensityDeltY - 0.5f * fDeltDensityX);
                // The flange hoop runs around the whole flange, from the left arm end c[8]–c[9] to
                // the right arm end c[4]–c[5].
                tSDensity[0].x = c[8].x;
                tSDensity[0].y = c[8].y;
                tSDensity[1].x = c[9].x;
                tSDensity[1].y = c[9].y;
                tSDensity[2].x = c[4].x;
                tSDensity[2].y = c[4].y;
                tSDensity[3].x = c[5].x;
                tSDensity[3].y = c[5].y;
                if (bDrawACol)
                {
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                    DrawColDensity(tSDensity, (short)4);
                }
                else DrawColCJDensity(tSDensity, (short)4, m_fDensityDeltX, m_fDensityDeltY);
            }
            // This restores T2 from the mirroring at the start, so the shape fields are unchanged
            // for later callers.
            if (bSym) T2 = H1 - T2 - B;
        }
    }
}
