/*
 * Draws the reinforcement of an L-shaped concealed column: eight corner bars, extra bars across
 * the ends of each leg, paired bars along each leg, ties for those bars, and two overlapping
 * rectangular hoops that together outline the L. The geometry comes from the fields H and B
 * (horizontal leg length and thickness) and H1 and B1 (vertical leg). bSym swaps these on entry
 * and swaps them back before returning. Bar centres are built in user coordinates with the cover
 * deducted, converted once by UserToDevice, and every later position is derived from those eight
 * device points. With bDrawACol, bars and stirrups go to the column layers through Donut and
 * DrawColDensity; without it, only stirrups and ties are sent to DrawColCJDensity, with offsets
 * scaled by 1/fCJRatio. When the quantity window is active, bar and stirrup types and diameters
 * from Cell[0] and Cell[1] are pushed to the canvas before each group is drawn.
 */
using System;

namespace PrivoNia {
    //AutoCAD结构施工图自动生成系统，建筑结构专业暗柱模块
    public partial class TGBACol {

        //是否绘制暗柱  是否绘制空心暗柱角部  是否绘制对面图  
        public void ShowLFHDensity(bool bDrawACol, bool bHollowCornerSteel, bool bSym) {
            float fs, fDeltX;
            // Eight bar-centre vertices of the L: 0 is the outer corner, 2 and 3 close the
            // horizontal leg's end, 4 is the re-entrant corner, 5 and 6 close the vertical leg's
            // end, and 1 and 7 lie on the outer faces opposite the re-entrant corner.
            TCoord[] Start = new TCoord[8];
            // Scratch buffer reused for single ties (two points) and for hoops (four points).
            TCoord[] start = new TCoord[4];
            float x, y,
                B2, H2, B3, H3;

            short i;
            sbyte n1, n2;
            short interval;


            //2016-10-5 绘制对面图
            if (bSym) {
                // Swapping both leg lengths and thicknesses mirrors the L about its diagonal. The
                // matching swap at the end restores the fields, so the two blocks must stay
                // identical.
                float fTemp = H;
                H = H1;
                H1 = fTemp;

                fTemp = B;
                B = B1;
                B1 = fTemp;
            }


            //绘制暗柱区域
            if (bDrawACol)
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");

            // Scale for device-space offsets: 1 for the column drawing, 1/fCJRatio for the other
            // drawing.
            fs = 1.0f;
            if (!bDrawACol) {
                fs = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
            }

            // Base extra offset used only in DrawColCJDensity calls: 0.175 by default, or 0.003
            // scaled by proportion and fs when m_chRot is 1.
            fDeltX = 0.175f;
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
                fDeltX = 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fs;
            //2011-08-01                                      

            bool bLOpenRect = false, bDOpenRect = false;


            // A leg counts as open when a stretched corner (m_pchStretch > 0) lies within 0.001 of
            // that leg's end corner: (H - 0.5*B1, -0.5*B) for the horizontal leg, (0.5*B1, H1 -
            // 0.5*B) for the vertical one. An open leg later has its end vertices moved out past
            // the cover.
            if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1) {
                x = H - 0.5f * B1;
                y = -0.5f * B;
                for (i = 0; i < m_oCornerNum; i++) {
                    if (m_pchStretch[i] > 0 && Math.Abs(m_pCorner[i].x - x) < 0.001f && Math.Abs(m_pCorner[i].y - y) < 0.001f) {
                        bLOpenRect = true;
                        break;
                    }

                }

                x = 0.5f * B1;
                y = H1 - 0.5f * B;
                for (i = 0; i < m_oCornerNum; i++) {
                    if (m_pchStretch[i] > 0 && Math.Abs(m_pCorner[i].x - x) < 0.001f && Math.Abs(m_pCorner[i].y - y) < 0.001f) {
                        bDOpenRect = true;
                        break;
                    }

                }
            }

            // Defaults for bar type n1, corner bar diameter a2, other bar diameter a1, stirrup
            // type n2, hoop diameter a3, tie diameter a4 and spacing. They are replaced, and used,
            // only when m_chQuantWin is 1.
            n1 = 3;
            n2 = 3;
            interval = 100;
            sbyte a2 = 14;
            sbyte a1 = 14;
            sbyte a4 = 8;
            sbyte a3 = 8;
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1) {
                TCell pCell;
                pCell = Cell[0];
                if (pCell != null) {
                    // Type 8 uses one diameter for all bars, taken as an absolute value. Type 5
                    // uses diameter1 for corners and diameter2 for the rest. Type 42 uses its
                    // first group for corners and its second for the rest, falling back to the
                    // first when the second has no bars.
                    if (pCell.GetCellType() == 8) {
                        a2 = a1 = Math.Abs(((TSteel)pCell).diameter);
                        n1 = ((TSteel)pCell).type;
                    }
                    else if (pCell.GetCellType() == 5) {
                        a2 = ((TPlusSteel)pCell).diameter1;
                        a1 = ((TPlusSteel)pCell).diameter2;
                        n1 = ((TPlusSteel)pCell).type1;
                    }
                    else if (pCell.GetCellType() == 42) {
                        a2 = ((TPlusSteels)pCell).diameter[0];
                        n1 = ((TPlusSteels)pCell).type[0];
                        if (((TPlusSteels)pCell).number[1] != 0)
                            a1 = ((TPlusSteels)pCell).diameter[1];
                        else
                            a1 = a2;

                    }
                }

                pCell = Cell[1];
                if (pCell != null && pCell.GetCellType() == 9) {
                    pCell.SizeToStates();
                    n2 = TGsGlobal.WStates.Parameter.Density.type;
                    a3 = a4 = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                    // a4 is the tie diameter. A negative number together with a positive interval
                    // on the cell supplies its magnitude; with chWallHornToDensity set and a
                    // negative number, ties instead take the hoop diameter and half the spacing.
                    if (((TDensity)pCell).number < 0 && ((TDensity)pCell).interval > 0)
                        a4 = Math.Abs(((TDensity)pCell).number);

                    if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 && ((TDensity)pCell).number < 0) {
                        a4 = a3;
                        interval /= 2;
                    }
                }
            }


            // Nothing is drawn unless Cell[0] is a bar cell of type 8, 5 or 42. The swap-back
            // after this block runs either way.
            if (Cell[0] != null) {
                if (Cell[0].GetCellType() == 8 || Cell[0].GetCellType() == 5 || Cell[0].GetCellType() == 42) {
                    // Cover to the bar centre is half the bar width plus the stirrup width plus
                    // protection; fDelt2 omits the bar. fCoverX is used before conversion to
                    // device coordinates, and fDeltY after it.
                    float fDelt1 = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 10e-6f;
                    float fDelt2 = (0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 10e-6f;
                    float fCoverX = fDelt1 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fs;    //钢筋保护层宽度，毫米换为屏幕坐标                  
                    float fDeltY = fDelt2 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fs;

                    float fLength;
                    //四种角构件型式: 正方形(或矩形)暗柱、T、L、+，取0.5倍钢筋直径
                    fLength = 10e-6f * 0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;


                    // Leg thickness and length between bar centres, each less the cover on both
                    // faces. For example, B = 0.3 and fCoverX = 0.03 give B2 = 0.24.
                    B2 = B - 2 * fCoverX;
                    H2 = H - 2 * fCoverX;
                    B3 = B1 - 2 * fCoverX;
                    H3 = H1 - 2 * fCoverX;

                    // The origin is the centre of the square where the legs meet. The horizontal
                    // leg runs along +x to H2 - 0.5*B3, and the vertical leg runs along +y to H3 -
                    // 0.5*B2.
                    Start[0].x = -0.5f * B3;
                    Start[0].y = -0.5f * B2;
                    Start[1].x = 0.5f * B3;
                    Start[1].y = -0.5f * B2;
                    Start[2].x = H2 - 0.5f * B3;
                    Start[2].y = -0.5f * B2;
                    Start[3].x = H2 - 0.5f * B3;
                    Start[3].y = 0.5f * B2;

                    Start[4].x = 0.5f * B3;
                    Start[4].y = 0.5f * B2;
                    Start[5].x = 0.5f * B3;
                    Start[5].y = H3 - 0.5f * B2;
                    Start[6].x = -0.5f * B3;
                    Start[6].y = H3 - 0.5f * B2;
                    Start[7].x = -0.5f * B3;
                    Start[7].y = 0.5f * B2;

                    // An open end is first pushed out one cover width in user units, onto the
                    // leg's end face. After conversion it is pulled back by fDeltY, which holds
                    // only the stirrup and protection part of the cover.
                    if (bLOpenRect) {
                        Start[2].x += fCoverX;
                        Start[3].x += fCoverX;
                    }
                    if (bDOpenRect) {
                        Start[5].y += fCoverX;
                        Start[6].y += fCoverX;
                    }

                    // All later spacing and tie positions work on these converted points, so the
                    // conversion happens once, here.
                    for (i = 0; i < 8; i++) {
                        UserToDevice(Start[i].x, Start[i].y, out x, out y);
                        Start[i].x = x;
                        Start[i].y = y;
                    }

                    if (bLOpenRect) {
                        Start[2].x -= fDeltY;
                        Start[3].x -= fDeltY;
                    }
                    if (bDOpenRect) {
                        Start[5].y -= fDeltY;
                        Start[6].y -= fDeltY;
                    }

                    //2007－11－17－10:22
                    //2011-10-18 添加bHollowCornerSteel变量，即如果柱型空心，且约束边缘暗柱末尾间距较大
                    //则不绘制角部钢筋

                    if (bDrawACol) {
                        if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1) {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(n1, a2);
                        }

                        // Only the eight corner bars honour bHollowCornerSteel; every other Donut
                        // call passes false.
                        for (i = 0; i < 8; i++) {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, Start[i].x, Start[i].y, bHollowCornerSteel);
                        }
                    }


                    // Bars drawn from here on use diameter a1, and ties use a4.
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1) {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(n1, a1);  // 设置钢筋相关格式
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(n2, a4, interval, interval); // 设置箍筋相关格式
                    }

                    //绘制横向中间钢筋
                    short nx, nx1;
                    // Bars across the horizontal leg's thickness, corners included. For example, B
                    // = 0.4 gives 3: one extra bar at mid-thickness on the outer face through
                    // Start[0] and one on the leg's end face through Start[2].
                    if (B < 0.29)  //270
                        nx = 2;
                    else if (B < 0.41)   //370/350
                        nx = 3;
                    else if (B < 0.71)
                        nx = 4;
                    else
                        nx = 5;

                    if (nx > 2) {
                        short nn = (short)(nx - 2);
                        TCoord[] tStart = new TCoord[nn];
                        TCoord[] tEnd = new TCoord[nn];
                        if (tStart != null && tEnd != null) {
                            // The thickness is split into nx - 1 equal gaps measured from Start[2]
                            // to Start[3]. Each extra pair is joined by a tie spanning the whole
                            // horizontal leg.
                            float hDeltY = (Start[3].y - Start[2].y) / (float)(nx - 1);
                            float cStartX = Start[0].x,
                                  cStartY = Start[0].y,
                                  cEndX = Start[2].x,
                                  cEndY = Start[2].y;
                            for (i = 0; i < nx - 2; i++) {
                                cStartY += hDeltY;
                                cEndY += hDeltY;
                                if (bDrawACol) {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cStartX, cStartY, false);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cEndX, cEndY, false);
                                }

                                // Ties across the thickness are added only when B exceeds 0.34, or
                                // when m_chYSBY is 1 and chStraitDensityForWide300 is set. The
                                // same test below decides whether the filled arrays are drawn.
                                if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)) {
                                    tStart[i].x = cStartX;
                                    tStart[i].y = cStartY;
                                    tEnd[i].x = cEndX;
                                    tEnd[i].y = cEndY;
                                }
                            }
                            if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)) {
                                if (bDrawACol) {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(tEnd, tStart, nn, 1.0f);
                                    tStart = tEnd = null;
                                }
                                else {
                                    // In the other drawing these ties shift by fDeltX in x; the
                                    // vertical-leg ties below shift by fDeltX in y instead.
                                    DrawColCJDensity(tEnd, tStart, nn, m_fDensityDeltX + fDeltX, m_fDensityDeltY);
                                    tStart = tEnd = null;
                                }
                            }
                        }
                    }

                    //绘制纵向中间钢筋
                    if (B1 < 0.29) //270
                        nx1 = 2;
                    else if (B1 < 0.41) //370/350
                        nx1 = 3;
                    else if (B1 < 0.71)
                        nx1 = 4;
                    else
                        nx1 = 5;

                    // Same rule applied to B1 for the vertical leg: extra bars are spaced in x
                    // between Start[0] and Start[1], on the bottom outer face and on the vertical
                    // leg's end face through Start[6].
                    if (nx1 > 2) {
                        short nn = (short)(nx1 - 2);
                        TCoord[] tStart = new TCoord[nn];
                        TCoord[] tEnd = new TCoord[nn];
                        if (tStart != null && tEnd != null) {
                            float hDeltX = (Start[1].x - Start[0].x) / (float)(nx1 - 1);
                            float cStartX = Start[0].x,
                                  cStartY = Start[0].y,
                                  cEndX = Start[6].x,
                                  cEndY = Start[6].y;
                            for (i = 0; i < nx1 - 2; i++) {
                                cStartX += hDeltX;
                                cEndX += hDeltX;
                                if (bDrawACol) {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cStartX, cStartY, false);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cEndX, cEndY, false);
                                }

                                if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)) {
                                    tStart[i].x = cStartX;
                                    tStart[i].y = cStartY;
                                    tEnd[i].x = cEndX;
                                    tEnd[i].y = cEndY;
                                }
                            }
                            if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1)) {
                                if (bDrawACol) {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(tStart, tEnd, nn, 1.0f);
                                    tEnd = tStart = null;
                                }
                                else {
                                    DrawColCJDensity(tStart, tEnd, nn, m_fDensityDeltX, m_fDensityDeltY + fDeltX);
                                    tEnd = tStart = null;
                                }
                            }
                        }
                    }

                    // SizeToStates comes before the reads of the global Steel and PlusSteel counts
                    // below; type 42 counts from the cell itself.
                    Cell[0].SizeToStates();
                    // Pairs still to place. Bars drawn so far are 8 + 2*(nx-2) + 2*(nx1-2) =
                    // 2*(nx+nx1), and each remaining bar goes on both faces of a leg. For example,
                    // 20 bars with nx = 3 and nx1 = 2 leave 10 - 5 = 5 pairs.
                    short nDeltX;

                    //还未绘制的钢筋数量
                    if (Cell[0].GetCellType() == 8)
                        nDeltX = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2
                                         - nx - nx1);
                    else if (Cell[0].GetCellType() == 5)
                        nDeltX = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - nx - nx1);
                    else
                        nDeltX = (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - nx - nx1);

                    if (nDeltX > 0) {
                        short nSide1, nSide2, nMin1, nMin2;
                        //最大间距，允许1-2%的误差 2018.03.20
                        float fMaxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist,
                              fMaxDist2 = H - B1 - 0.015f;

                        if (m_chYSBY == 1) {
                            fMaxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                        }

                        // The fewest pairs that keep spacing on each leg's free length (beyond the
                        // other leg, less 0.015) within fMaxDist: the quotient rounded up by
                        // adding 0.99, then less one. For example, H = 1.0, B1 = 0.2 and fMaxDist
                        // = 0.2 give 0.785/0.2 = 3.925, so nMin1 = (short)3.915 = 3.
                        if ((nMin1 = (short)((fMaxDist2 / fMaxDist + 0.99f) - 1)) < 0) nMin1 = 0;
                        if ((nMin2 = (short)(((H1 - B - 0.015f) / fMaxDist + 0.99f) - 1)) < 0) nMin2 = 0;

                        // When there are enough pairs, the surplus is split in proportion to the
                        // free lengths H - B1 and H1 - B, and each minimum is added back. For
                        // example, 5 pairs with minimums 3 and 1 and lengths 0.8 and 0.4 give
                        // (short)(0.667 + 0.5) = 1 and 0, so 4 and 1. Otherwise all pairs are
                        // split by that proportion.
                        if (nDeltX >= (nMin1 + nMin2)) {
                            nDeltX = (short)(nDeltX - nMin1 - nMin2);
                            nSide1 = (short)(nDeltX * (H - B1) / (H - B1 + H1 - B) + 0.5f);
                            nSide2 = (short)(nDeltX - nSide1);
                            nSide1 += nMin1;
                            nSide2 += nMin2;
                        }
                        else {
                            nSide1 = (short)(nDeltX * (H - B1) / (H - B1 + H1 - B) + 0.5f);
                            nSide2 = (short)(nDeltX - nSide1);
                        }

                        if (nSide1 > 0) {
                            short nn1 = nSide1;
                            TCoord[] tStart = new TCoord[nn1];
                            TCoord[] tEnd = new TCoord[nn1];
                            if (tStart != null && tEnd != null) {
                                // Side 1 pairs sit along the horizontal leg in nSide1 + 1 equal
                                // gaps between Start[1] and Start[2]. They step from the leg end
                                // toward the corner, with one bar on each face, at the y of
                                // Start[2] and of Start[3].
                                float hDeltY = (Start[2].x - Start[1].x) / (nSide1 + 1);
                                float cStartX = Start[2].x,
                                      cStartY = Start[2].y,
                                      cEndX = Start[3].x,
                                      cEndY = Start[3].y;
                                bool bFlag = false;
                                bool b2400 = false;
                                // With m_chYSBY at -1, a gap pair wider than fNoDensityMaxDist *
                                // scaler makes every pair tied, as happens whenever m_chYSBY is 1
                                // or more.
                                if (m_chYSBY == -1 && 2 * hDeltY > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) {
                                    b2400 = true;
                                }

                                for (i = 0; i < nSide1; i++) {
                                    cStartX -= hDeltY;
                                    cEndX -= hDeltY;
                                    if (bDrawACol) {
                                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cStartX, cStartY, false);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cEndX, cEndY, false);
                                    }
                                    // Otherwise bFlag alternates, so every second pair, counted
                                    // from the leg end, gets its own tie at once. With nSide1 = 4,
                                    // pairs i = 1 and 3 are tied. The arrays are filled and drawn
                                    // only in the every-pair case.
                                    if (bFlag || m_chYSBY >= 1 || b2400) {
                                        if (m_chYSBY >= 1 || b2400) {
                                            tStart[i].x = cStartX;
                                            tStart[i].y = cStartY;
                                            tEnd[i].x = cEndX;
                                            tEnd[i].y = cEndY;
                                        }
                                        else {   //中间间距较大 钢筋绘制 位置调整
                                            start[0].x = cStartX;
                                            start[0].y = cStartY;
                                            start[1].x = cEndX;
                                            start[1].y = cEndY;
                                            if (bDrawACol) {
                                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                                DrawColDensity(start, (short)2, false, 1.0f);
                                            }
                                            else {
                                                DrawColCJDensity(start, 2, m_fDensityDeltX + 0.5f * fDeltX, m_fDensityDeltY + fDeltX);
                                            }
                                        }
                                        bFlag = false;
                                    }
                                    else
                                        bFlag = true;
                                }

                                if (m_chYSBY >= 1 || b2400) {
                                    if (bDrawACol) {
                                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                        DrawColDensity(tEnd, tStart, nn1, 1.0f);
                                        tStart = tEnd = null;
                                    }
                                    else {
                                        DrawColCJDensity(tEnd, tStart, nn1, m_fDensityDeltX + 0.5f * fDeltX, m_fDensityDeltY + fDeltX);
                                        tStart = tEnd = null;
                                    }
                                }
                            }
                        }
                        if (nSide2 > 0) {
                            short nn1 = nSide2;
                            TCoord[] tStart = new TCoord[nn1];
                            TCoord[] tEnd = new TCoord[nn1];
                            if (tStart != null && tEnd != null) {
                                // Side 2 pairs sit along the vertical leg in nSide2 + 1 equal gaps
                                // between Start[7] and Start[6]. They step down from the leg end,
                                // with bars at the x of Start[5] and of Start[6].
                                float hDeltX = (Start[6].y - Start[7].y) / (nSide2 + 1);
                                float cStartX = Start[5].x,
                                      cStartY = Start[5].y,
                                      cEndX = Start[6].x,
                                      cEndY = Start[6].y;
                                bool bFlag = false;
                                bool b2400 = false;
                                if (m_chYSBY == -1 && 2 * hDeltX > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) {
                                    b2400 = true;
                                }
                                for (i = 0; i < nSide2; i++) {
                                    cStartY -= hDeltX;
                                    cEndY -= hDeltX;
                                    if (bDrawACol) {
                                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cStartX, cStartY, false);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, fLength, cEndX, cEndY, false);
                                    }

                                    if (bFlag || m_chYSBY >= 1 || b2400) {
                                        if (m_chYSBY >= 1 || b2400) {
                                            tStart[i].x = cStartX;
                                            tStart[i].y = cStartY;
                                            tEnd[i].x = cEndX;
                                            tEnd[i].y = cEndY;
                                        }
                                        else {   //中间间距较大 钢筋绘制 位置调整
                                            start[0].x = cStartX;
                                            start[0].y = cStartY;
                                            start[1].x = cEndX;
                                            start[1].y = cEndY;
                                            if (bDrawACol) {
                                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                                DrawColDensity(start, (short)2, false, 1.0f);
                                            }
                                            else {
                                                DrawColCJDensity(start, 2, m_fDensityDeltX + fDeltX, m_fDensityDeltY + 0.5f * fDeltX);
                                            }
                                        }
                                        bFlag = false;
                                    }
                                    else
                                        bFlag = true;
                                }

                                if (m_chYSBY >= 1 || b2400) {
                                    if (bDrawACol) {
                                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                        DrawColDensity(tEnd, tStart, nn1, 1.0f);
                                        tStart = tEnd = null;
                                    }
                                    else {
                                        DrawColCJDensity(tEnd, tStart, nn1, m_fDensityDeltX + fDeltX, m_fDensityDeltY + 0.5f * fDeltX);
                                        tStart = tEnd = null;
                                    }
                                }
                            }
                        }
                    }

                    // Hoops return to the main stirrup diameter a3 after ties used a4.
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1) {
                        //恢复箍筋定义
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(n2, a3, interval, interval); // 设置箍筋相关格式
                    }

                    //绘制箍筋
                    start[0].x = Start[5].x;
                    // First hoop: Start[5], Start[6], Start[0], Start[1], the vertical leg's
                    // rectangle extended down to the bottom outer face.
                    start[0].y = Start[5].y;
                    start[1].x = Start[6].x;
                    start[1].y = Start[6].y;
                    start[2].x = Start[0].x;
                    start[2].y = Start[0].y;
                    start[3].x = Start[1].x;
                    start[3].y = Start[1].y;
                    if (bDrawACol) {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        DrawColDensity(start, (short)4, false, 1.0f);
                    }
                    else {
                        DrawColCJDensity(start, 4, m_fDensityDeltX, m_fDensityDeltY + 0.5f * fDeltX);
                    }
                    // Second hoop: Start[3], Start[7], Start[0], Start[2], the horizontal leg's
                    // rectangle including the corner square, so the two hoops overlap there. In
                    // the other drawing the first hoop shifts by half fDeltX in y and this one by
                    // half fDeltX in x.
                    start[0].x = Start[3].x;
                    start[0].y = Start[3].y;
                    start[1].x = Start[7].x;
                    start[1].y = Start[7].y;
                    start[2].x = Start[0].x;
                    start[2].y = Start[0].y;
                    start[3].x = Start[2].x;
                    start[3].y = Start[2].y;
                    if (bDrawACol) {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        DrawColDensity(start, 4, false, 1.0f);
                    }
                    else
                        DrawColCJDensity(start, 4, m_fDensityDeltX + 0.5f * fDeltX, m_fDensityDeltY);
                }
            }

            // Mirrors the entry swap, so H, H1, B and B1 leave in their original order.
            if (bSym) {
                float fTemp = H;
                H = H1;
                H1 = fTemp;

                fTemp = B;
                B = B1;
                B1 = fTemp;
            }

        }

    }
}
