/*
 * Computes bar positions and tie outlines for L-shaped and T-shaped columns of a TGBACol. Each
 * layout uses a local frame centred on the square where the two legs meet. Both methods follow the
 * same sequence: reset the output counters, shrink the section by a cover inset, and put a bar at
 * each outline corner. They then add intermediate bar pairs across the leg ends according to width
 * bands, and share the remaining pairs from the cell's bar total along the long leg faces. Every
 * tie is handed to GetColDensity, which appends to pDensityCorner and advances oDensityNum. Work
 * happens only when Cell[0] exists and is one of three steel cell types.
 */
using System;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// Lays out an L-shaped column, writing pSteelPos from index 0 and rebuilding the tie list.
        /// pSteelPos must be large enough for 8 corners plus two entries per extra pair, or the
        /// unchecked indexing throws IndexOutOfRangeException.
        /// </summary>
        public void GetLDensityAndSteel(ref short oDensityNum, ref TCoord[,] pDensityCorner, ref short oSteelNum, ref TCoord[] pSteelPos, bool bSym)
        {
            // Both counters restart at zero, so the outputs describe only this call. If Cell[0] is
            // null or not one of the steel types, the method returns with both counts still zero.
            oSteelNum = 0;
            oDensityNum = 0;
            // Setting .x and .y on fresh array elements relies on TCoord being a value type; with
            // a reference type the elements would be null.
            TCoord[] pCorner = new TCoord[8];
            TCoord[] pDns = new TCoord[4];
            float fA, fB, fA1, fB1;
            // Inset from the outer face to the bar centres: half a bar width plus tie width plus
            // cover, scaled by 0.00001 and by the canvas proportion over scaler. Each dimension
            // below loses it on both sides.
            float wall_protect = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide
                                    + TGsGlobal.WStates.ShowParameter.chWallProtect) * 0.00001f
                                    * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler;
            short i;
            float fSrcA, fSrcB, fSrcA1, fSrcB1;

            // bSym swaps which size pair drives which leg. When it is false, the B-wide, H-long
            // leg runs along x; when it is true, the B1/H1 leg does.
            if (bSym)
            {
                fSrcA1 = B;
                fSrcB1 = H;
                fSrcA = B1;
                fSrcB = H1;
            }
            else
            {
                fSrcA = B;
                fSrcB = H;
                fSrcA1 = B1;
                fSrcB1 = H1;
            }
            // The shrunk sizes place the bars, while the unshrunk fSrc values still choose the bar
            // counts and the spacing minimums further down.
            fA = fSrcA - 2 * wall_protect;
            fB = fSrcB - 2 * wall_protect;
            fA1 = fSrcA1 - 2 * wall_protect;
            fB1 = fSrcB1 - 2 * wall_protect;

            if (Cell[0] != null)
            {
                if (Cell[0].GetCellType() == TCellType.CELL_COLUMN_STEEL
                    || Cell[0].GetCellType() == TCellType.CELL_PLUS_STEEL
                    || Cell[0].GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL)
                {
                    //计算AB边
                    short SteelNum, SteelNum1;
                    float fX;
                    float fNewY;

                    // The origin is the centre of the fA1-by-fA junction square, and corners 0 to
                    // 7 trace the outline in order. The leg of length fB runs along +x with width
                    // fA, and the leg of length fB1 runs along +y with width fA1. Corners 1 and 7
                    // sit on the outer faces opposite the inner corner 4.
                    pCorner[0].x = -0.5f * fA1;
                    pCorner[0].y = -0.5f * fA;
                    pCorner[1].x = 0.5f * fA1;
                    pCorner[1].y = -0.5f * fA;
                    pCorner[2].x = fB - 0.5f * fA1;
                    pCorner[2].y = -0.5f * fA;
                    pCorner[3].x = fB - 0.5f * fA1;
                    pCorner[3].y = 0.5f * fA;
                    pCorner[4].x = 0.5f * fA1;
                    pCorner[4].y = 0.5f * fA;
                    pCorner[5].x = 0.5f * fA1;
                    pCorner[5].y = fB1 - 0.5f * fA;
                    pCorner[6].x = -0.5f * fA1;
                    pCorner[6].y = fB1 - 0.5f * fA;
                    pCorner[7].x = -0.5f * fA1;
                    pCorner[7].y = 0.5f * fA;

                    // The corner bars take indices 0 to 7, and every later bar continues from
                    // oSteelNum.
                    for (i = 0; i < 8; i++)
                    {
                        pSteelPos[oSteelNum].x = pCorner[i].x; ;
                        pSteelPos[oSteelNum].y = pCorner[i].y;
                        oSteelNum++;
                    }

                    // Bars across the x-leg end, counting both corner bars: width under 0.29 gives
                    // 2, under 0.41 gives 3, under 0.71 gives 4, otherwise 5. For example, fSrcA =
                    // 0.4 gives 3, which is one extra pair.
                    if (fSrcA < 0.29)
                    {
                        SteelNum = 2;
                    }
                    else if (fSrcA < 0.41)
                    {
                        SteelNum = 3;
                    }
                    else if (fSrcA < 0.71)
                    {
                        SteelNum = 4;
                    }
                    else
                    {
                        SteelNum = 5;
                    }
                    // In every loop below, Y is the step between pairs, and YTemp and XTemp hold
                    // the partner bar's x and y respectively.
                    float Y = 0, YTemp = 0, XTemp = 0;
                    if (SteelNum > 2)
                    {
                        // The spacing is fA/(SteelNum-1). Each step adds a bar on the outer face x
                        // = corner0.x and its partner on the far end face x = corner2.x at the
                        // same y. With SteelNum 3, the single pair lands at y = 0.
                        Y = (pCorner[3].y - pCorner[2].y) / (SteelNum - 1);
                        fX = pCorner[0].x;
                        fNewY = pCorner[0].y;
                        YTemp = pCorner[2].x;
                        XTemp = pCorner[2].y;
                        // The loop runs SteelNum-2 times because the corner bars already supply
                        // the two outermost bars on each face.
                        for (i = 0; i < SteelNum - 2; i++)
                        {
                            fNewY += Y;
                            XTemp += Y;
                            pSteelPos[oSteelNum].x = fX;
                            pSteelPos[oSteelNum].y = fNewY;
                            oSteelNum++;

                            pSteelPos[oSteelNum].x = YTemp;
                            pSteelPos[oSteelNum].y = XTemp;
                            oSteelNum++;
                            //加单边密筋
                            if (fSrcA > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                            {
                                // A two-point tie links the pair just added. It is added only when
                                // the unshrunk width exceeds 0.34, or when both m_chYSBY and
                                // chStraitDensityForWide300 equal 1.
                                pDns[0].x = fX;
                                pDns[0].y = fNewY;

                                pDns[1].x = YTemp;
                                pDns[1].y = XTemp;
                                GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                            }
                        }
                    }

                    // The same width bands applied to the y-leg width fSrcA1 give the bar count
                    // across that leg's top end.
                    if (fSrcA1 < 0.29)
                    {
                        SteelNum1 = 2;
                    }
                    else if (fSrcA1 < 0.41)
                    {
                        SteelNum1 = 3;
                    }
                    else if (fSrcA1 < 0.71)
                    {
                        SteelNum1 = 4;
                    }
                    else
                    {
                        SteelNum1 = 5;
                    }
                    if (SteelNum1 > 2)
                    {
                        // The spacing is fA1/(SteelNum1-1) along x, and each pair joins the lower
                        // face y = corner0.y with the top end face y = corner6.y.
                        Y = (pCorner[1].x - pCorner[0].x) / (SteelNum1 - 1);
                        fX = pCorner[0].x;
                        fNewY = pCorner[0].y;
                        YTemp = pCorner[6].x;
                        XTemp = pCorner[6].y;
                        for (i = 0; i < SteelNum1 - 2; i++)
                        {
                            fX += Y;
                            YTemp += Y;
                            pSteelPos[oSteelNum].x = fX;
                            pSteelPos[oSteelNum].y = fNewY;
                            oSteelNum++;

                            pSteelPos[oSteelNum].x = YTemp;
                            pSteelPos[oSteelNum].y = XTemp;
                            oSteelNum++;
                            //加单边密筋
                            if (fSrcA1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                            {
                                pDns[0].x = fX;
                                pDns[0].y = fNewY;

                                pDns[1].x = YTemp;
                                pDns[1].y = XTemp;
                                GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                            }
                        }
                    }

                    //加其它筋
                    Cell[0].SizeToStates();

                    // The bars placed so far total 2*(SteelNum+SteelNum1), that is 8 corners plus
                    // two per extra pair. Half the cell total minus both counts therefore leaves
                    // the pairs still to place; for example, a total of 20 with counts 3 and 3
                    // leaves 4. The total comes from the global Steel number (absolute value), the
                    // two PlusSteel numbers, or the TPlusSteels cell, depending on the cell type,
                    // and is read after SizeToStates.
                    if (Cell[0].GetCellType() == TCellType.CELL_COLUMN_STEEL)
                    {
                        SteelNum = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2 - SteelNum - SteelNum1);
                    }
                    else if (Cell[0].GetCellType() == TCellType.CELL_PLUS_STEEL)
                    {
                        SteelNum = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1
                                                                                + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2
                                                                                - SteelNum - SteelNum1);
                    }
                    else
                    {
                        SteelNum = (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - SteelNum - SteelNum1);
                    }

                    // If no pairs remain, only the closing four-point ties are added.
                    if (SteelNum > 0)
                    {
                        short wSteelNum, hSteelNum;
                        // maxDist is the largest allowed gap, taken from oAColMaxSteelDist times
                        // 0.001, or from oYAColMaxSteelDist when m_chYSBY is 1.
                        float maxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                        if (m_chYSBY == 1)
                        {
                            maxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                        }
                        // These are the minimum pairs that keep every gap on a leg's free length
                        // within maxDist, roughly ceil((length-0.015)/maxDist)-1 from the unshrunk
                        // sizes. For example, a free length of 0.6 with maxDist 0.2 gives
                        // 0.585/0.2+0.99-1 = 2.915, truncated to 2, which leaves three gaps of
                        // 0.2. eH1 covers the x-leg beyond the junction and eB covers the y-leg.
                        int eH1 = (int)((fSrcB - fSrcA1 - 0.015) / maxDist + 0.99 - 1);
                        int eB = (int)((fSrcB1 - fSrcA - 0.015) / maxDist + 0.99 - 1);
                        // Clamped so that a negative minimum never takes pairs away from the other
                        // leg.
                        if (eH1 < 0)
                        {
                            eH1 = 0;
                        }
                        if (eB < 0)
                        {
                            eB = 0;
                        }
                        // The minimums are reserved first. The rest is shared by free length,
                        // rounded to nearest for the x-leg, and then the minimums are added back.
                        // For example, 6 pairs with eH1 2, eB 1 and free lengths 0.6 and 0.3 leave
                        // 3; h = (short)(3*0.6/0.9+0.5) = 2 and w = 1, giving h 4 and w 2.
                        SteelNum = (short)(SteelNum - eB - eH1);

                        hSteelNum = (short)(SteelNum * (fSrcB - fSrcA1) / (fSrcB - fSrcA1 + fSrcB1 - fSrcA) + 0.5f);
                        wSteelNum = (short)(SteelNum - hSteelNum);
                        hSteelNum = (short)(hSteelNum + eH1);
                        wSteelNum = (short)(wSteelNum + eB);
                        if (hSteelNum > 0)
                        {
                            // The h pairs split the x-leg free length fB-fA1 into h+1 equal gaps.
                            // Walking from the far end toward the junction, each step puts a bar
                            // on the lower face and its partner on the upper face.
                            Y = (pCorner[2].x - pCorner[1].x) / (hSteelNum + 1);
                            fX = pCorner[2].x;
                            fNewY = pCorner[2].y;
                            YTemp = pCorner[3].x;
                            XTemp = pCorner[3].y;
                            // Every pair gets a tie when m_chYSBY is 1 or more, or when m_chYSBY
                            // is -1 and twice the gap exceeds fNoDensityMaxDist. Otherwise
                            // onceFlag alternates, so with 5 pairs only the 2nd and 4th are tied.
                            bool onceFlag = false;
                            bool flag = false;
                            if ((m_chYSBY == -1) && (2 * Y > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist))
                            {
                                flag = true;
                            }

                            for (i = 0; i < hSteelNum; i++)
                            {
                                fX -= Y;
                                YTemp -= Y;
                                pSteelPos[oSteelNum].x = fX;
                                pSteelPos[oSteelNum].y = fNewY;
                                oSteelNum++;

                                pSteelPos[oSteelNum].x = YTemp;
                                pSteelPos[oSteelNum].y = XTemp;
                                oSteelNum++;

                                if (onceFlag || (m_chYSBY >= 1) || flag)
                                {
                                    pDns[0].x = fX;
                                    pDns[0].y = fNewY;

                                    pDns[1].x = YTemp;
                                    pDns[1].y = XTemp;

                                    GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                                    onceFlag = false;
                                }
                                else
                                {
                                    onceFlag = true;
                                }
                            }
                        }
                        if (wSteelNum > 0)
                        {
                            // The y-leg works the same way: w pairs split fB1-fA into w+1 gaps,
                            // walking down from the top end, with bars on face x = corner5.x and
                            // partners on x = corner6.x.
                            Y = (pCorner[6].y - pCorner[7].y) / (wSteelNum + 1);
                            fX = pCorner[5].x;
                            fNewY = pCorner[5].y;
                            YTemp = pCorner[6].x;
                            XTemp = pCorner[6].y;
                            bool onceFlag = false;
                            bool flag = false;
                            if ((m_chYSBY == -1) && (2 * Y > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist))
                            {
                                flag = true;
                            }
                            for (i = 0; i < wSteelNum; i++)
                            {
                                fNewY -= Y;
                                XTemp -= Y;
                                pSteelPos[oSteelNum].x = fX;
                                pSteelPos[oSteelNum].y = fNewY;
                                oSteelNum++;

                                pSteelPos[oSteelNum].x = YTemp;
                                pSteelPos[oSteelNum].y = XTemp;
                                oSteelNum++;

                                if (onceFlag || (m_chYSBY >= 1) || flag)
                                {
                                    pDns[0].x = fX;
                                    pDns[0].y = fNewY;

                                    pDns[1].x = YTemp;
                                    pDns[1].y = XTemp;

                                    GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                                    onceFlag = false;
                                }
                                else
                                {
                                    onceFlag = true;
                                }
                            }
                        }
                    }

                    //画密筋
                    pDns[0].x = pCorner[5].x;
                    // The closing ties are four-point outlines. Corners 5, 6, 0 and 1 span the
                    // y-leg plus the junction square, and corners 3, 7, 0 and 2 span the x-leg
                    // plus it, so the junction lies inside both.
                    pDns[0].y = pCorner[5].y;
                    pDns[1].x = pCorner[6].x;
                    pDns[1].y = pCorner[6].y;
                    pDns[2].x = pCorner[0].x;
                    pDns[2].y = pCorner[0].y;
                    pDns[3].x = pCorner[1].x;
                    pDns[3].y = pCorner[1].y;
                    GetColDensity(pDns, 4, ref oDensityNum, ref pDensityCorner);

                    pDns[0].x = pCorner[3].x;
                    pDns[0].y = pCorner[3].y;
                    pDns[1].x = pCorner[7].x;
                    pDns[1].y = pCorner[7].y;
                    pDns[2].x = pCorner[0].x;
                    pDns[2].y = pCorner[0].y;
                    pDns[3].x = pCorner[2].x;
                    pDns[3].y = pCorner[2].y;
                    GetColDensity(pDns, 4, ref oDensityNum, ref pDensityCorner);
                }
            }
        }
        /// <summary>
        /// Lays out a T-shaped column with the same outputs and array-size precondition, here 10
        /// corners plus two entries per extra pair. bSym does not swap sizes here; it only mirrors
        /// the flange offset T2.
        /// </summary>
        public void GetTDensityAndSteel(ref short oDensityNum, ref TCoord[,] pDensityCorner, ref short oSteelNum, ref TCoord[] pSteelPos, bool bSym)
        {
            // Zeroed first so that a null or non-steel Cell[0] returns empty results.
            oSteelNum = 0;
            oDensityNum = 0;
            TCoord[] pCorner = new TCoord[10];
            TCoord[] pDns = new TCoord[4];

            if (Cell[0] != null)
            {
                if (Cell[0].GetCellType() == TCellType.CELL_COLUMN_STEEL
                    || Cell[0].GetCellType() == TCellType.CELL_PLUS_STEEL
                    || Cell[0].GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL)
                {
                    float fA, fB, fA1, fB1, fT2;
                    short i;
                    // Uses the same cover inset as the L shape, but it is computed only once the
                    // cell type has been accepted.
                    float wall_protect = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide
                                                            + TGsGlobal.WStates.ShowParameter.chWallProtect) * 0.00001f
                                                            * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler;

                    fA = B - 2 * wall_protect;
                    fB = H - 2 * wall_protect;
                    fA1 = B1 - 2 * wall_protect;
                    fB1 = H1 - 2 * wall_protect;
                    fT2 = T2;
                    // fT2 is how far the flange runs past the stem's +x face. With bSym it becomes
                    // the overhang on the other side, fB1-fA-T2; for example, fB1 1.0, fA 0.3 and
                    // T2 0.2 give 0.5.
                    if (bSym)
                    {
                        fT2 = fB1 - fA - fT2;
                    }

                    // The origin is the centre of the fA-by-fA1 junction square, whose corners are
                    // 0, 3, 6 and 7. The stem, of width fA, runs down to corners 1 and 2 at y =
                    // -(fB-fA1/2). The flange, of width fA1 and total length fB1, runs from
                    // corners 8 and 9 at x = fT2+fA/2-fB1 to corners 4 and 5 at x = fA/2+fT2.
                    pCorner[0].x = -.5f * fA;
                    pCorner[0].y = -.5f * fA1;
                    pCorner[1].x = -.5f * fA;
                    pCorner[1].y = -(fB - .5f * fA1);
                    pCorner[2].x = .5f * fA;
                    pCorner[2].y = -(fB - .5f * fA1);
                    pCorner[3].x = .5f * fA;
                    pCorner[3].y = -.5f * fA1;
                    pCorner[4].x = .5f * fA + fT2;
                    pCorner[4].y = -.5f * fA1;
                    pCorner[5].x = .5f * fA + fT2;
                    pCorner[5].y = .5f * fA1;
                    pCorner[6].x = .5f * fA;
                    pCorner[6].y = .5f * fA1;
                    pCorner[7].x = -.5f * fA;
                    pCorner[7].y = .5f * fA1;
                    pCorner[8].x = -fB1 + fT2 + .5f * fA;
                    pCorner[8].y = .5f * fA1;
                    pCorner[9].x = -fB1 + fT2 + .5f * fA;
                    pCorner[9].y = -.5f * fA1;
                    // The corner bars take indices 0 to 9.
                    for (i = 0; i < 10; i++)
                    {
                        pSteelPos[oSteelNum].x = pCorner[i].x; ;
                        pSteelPos[oSteelNum].y = pCorner[i].y;
                        oSteelNum++;
                    }

                    short SteelNum, SteelNum1;
                    // Bars across the stem end use the unshrunk B whatever bSym is, with the same
                    // bands as the L shape.
                    if (B < 0.29)
                    {
                        SteelNum = 2;
                    }
                    else if (B < 0.41)
                    {
                        SteelNum = 3;
                    }
                    else if (B < 0.71)
                    {
                        SteelNum = 4;
                    }
                    else
                    {
                        SteelNum = 5;
                    }
                    //加WF的钢筋
                    if (SteelNum > 2)
                    {
                        float AA, BB, X, Y;
                        // The spacing is fA/(SteelNum-1) along x. Each pair puts a bar on the stem
                        // end face y = corner1.y and its partner on the flange's outer face y =
                        // corner7.y, directly above it.
                        X = (pCorner[2].x - pCorner[1].x) / (SteelNum - 1);
                        AA = pCorner[1].x;
                        BB = pCorner[1].y;
                        Y = pCorner[7].x;
                        float CC;
                        CC = pCorner[7].y;
                        for (i = 0; i < SteelNum - 2; i++)
                        {
                            AA += X;
                            Y += X;
                            pSteelPos[oSteelNum].x = AA;
                            pSteelPos[oSteelNum].y = BB;
                            oSteelNum++;

                            pSteelPos[oSteelNum].x = Y;
                            pSteelPos[oSteelNum].y = CC;
                            oSteelNum++;

                            //加单边密筋
                            if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                            {
                                pDns[0].x = AA;
                                pDns[0].y = BB;
                                pDns[1].x = Y;
                                pDns[1].y = CC;
                                GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                            }
                        }
                    }

                    // Bars across the two flange ends are banded by the unshrunk B1.
                    if (B1 < 0.29)
                    {
                        SteelNum1 = 2;
                    }
                    else if (B1 < 0.41)
                    {
                        SteelNum1 = 3;
                    }
                    else if (B1 < 0.71)
                    {
                        SteelNum1 = 4;
                    }
                    else
                    {
                        SteelNum1 = 5;
                    }
                    if (SteelNum1 > 2)
                    {
                        float AA, BB, X, Y;
                        // The spacing is fA1/(SteelNum1-1) along y, and each pair joins the
                        // flange's left end x = corner9.x with its right end x = corner4.x.
                        X = (pCorner[8].y - pCorner[9].y) / (SteelNum1 - 1);
                        AA = pCorner[9].x;
                        BB = pCorner[9].y;
                        Y = pCorner[4].x;
                        float CC;
                        CC = pCorner[4].y;
                        for (i = 0; i < SteelNum1 - 2; i++)
                        {
                            BB += X;
                            CC += X;
                            pSteelPos[oSteelNum].x = AA;
                            pSteelPos[oSteelNum].y = BB;
                            oSteelNum++;

                            pSteelPos[oSteelNum].x = Y;
                            pSteelPos[oSteelNum].y = CC;
                            oSteelNum++;

                            //加单边密筋
                            if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                            {
                                pDns[0].x = AA;
                                pDns[0].y = BB;
                                pDns[1].x = Y;
                                pDns[1].y = CC;
                                GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                            }
                        }
                    }

                    //加其它筋
                    Cell[0].SizeToStates();
                    // Ten corners plus two per extra end pair make 2*(SteelNum+SteelNum1+1) bars,
                    // which is why one more pair is subtracted than in the L shape.
                    if (Cell[0].GetCellType() == TCellType.CELL_COLUMN_STEEL)
                    {
                        SteelNum = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2
                                                                                - SteelNum - SteelNum1 - 1);
                    }
                    else if (Cell[0].GetCellType() == TCellType.CELL_PLUS_STEEL)
                    {
                        SteelNum = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1
                                                                                + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2
                                                                                - SteelNum - SteelNum1 - 1);
                    }
                    else
                    {
                        SteelNum = (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - SteelNum - SteelNum1 - 1);
                    }

                    if (SteelNum > 0)
                    {
                        short eH, A12, A1B;
                        float maxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                        if (m_chYSBY == 1)
                        {
                            maxDist = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                        }
                        // The spacing minimums cover three free lengths: the stem H-B1, the right
                        // overhang fT2, and the left overhang H1-B-fT2. Each uses the same formula
                        // and clamp as the L shape.
                        int hH = (int)((H - B1 - 0.015) / maxDist + 0.99 - 1);
                        int he = (int)((fT2 - 0.015) / maxDist + 0.99 - 1);
                        int hH1 = (int)((H1 - B - fT2 - 0.015) / maxDist + 0.99 - 1);
                        if (hH < 0)
                        {
                            hH = 0;
                        }
                        if (he < 0)
                        {
                            he = 0;
                        }
                        if (hH1 < 0)
                        {
                            hH1 = 0;
                        }
                        SteelNum = (short)(SteelNum - hH - he - hH1);

                        // The stem share adds 0.7, so it rounds up from a fraction of 0.3. The
                        // right overhang takes fT2 over H1-B of the remainder with ordinary
                        // rounding, and the left overhang takes the rest. For example, 5 pairs
                        // with H-B1 0.6, H1-B 0.9 and fT2 0.3 give eH = (short)2.7 = 2, A12 =
                        // (short)(3*0.3/0.9+0.5) = 1, and A1B = 2.
                        eH = (short)((float)(SteelNum * (H - B1)) / (float)(H - B1 + H1 - B) + 0.7f);
                        A12 = (short)((float)((SteelNum - eH) * fT2) / (float)(H1 - B) + 0.5f);
                        A1B = (short)(SteelNum - eH - A12);

                        eH = (short)(eH + hH);
                        A12 = (short)(A12 + he);
                        A1B = (short)(A1B + hH1);
                        if (eH > 0)
                        {
                            float X, AA, BB, Y, CC;
                            // The stem pairs split fB-fA1 into eH+1 gaps, walking up from the stem
                            // end with bars on the faces x = -fA/2 and x = +fA/2. Ties follow the
                            // same every-pair or alternating rule as the L shape.
                            X = (pCorner[0].y - pCorner[1].y) / (eH + 1);
                            AA = pCorner[1].x;
                            BB = pCorner[1].y;
                            Y = pCorner[2].x;
                            CC = pCorner[2].y;
                            bool onceFlag = false;
                            bool flag = false;
                            if ((m_chYSBY == -1) && (2 * X > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist))
                            {
                                flag = true;
                            }
                            for (i = 0; i < eH; i++)
                            {
                                BB += X;
                                CC += X;
                                pSteelPos[oSteelNum].x = AA;
                                pSteelPos[oSteelNum].y = BB;
                                oSteelNum++;

                                pSteelPos[oSteelNum].x = Y;
                                pSteelPos[oSteelNum].y = CC;
                                oSteelNum++;

                                if (onceFlag || (m_chYSBY >= 1) || flag)
                                {
                                    pDns[0].x = AA;
                                    pDns[0].y = BB;

                                    pDns[1].x = Y;
                                    pDns[1].y = CC;

                                    GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                                    onceFlag = false;
                                }
                                else
                                {
                                    onceFlag = true;
                                }
                            }
                        }
                        if (A12 > 0)
                        {
                            float Y, AA, BB, X, CC;
                            // The right overhang's A12 pairs split fT2 into A12+1 gaps, walking
                            // from the flange's right end toward the stem, with bars on the
                            // flange's top and bottom faces.
                            Y = (pCorner[4].x - pCorner[3].x) / (A12 + 1);
                            AA = pCorner[5].x;
                            BB = pCorner[5].y;
                            X = pCorner[4].x;
                            CC = pCorner[4].y;
                            bool onceFlag = false;
                            bool flag = false;
                            if ((m_chYSBY == -1) && (2 * Y > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist))
                            {
                                flag = true;
                            }
                            for (i = 0; i < A12; i++)
                            {
                                AA -= Y;
                                X -= Y;
                                pSteelPos[oSteelNum].x = AA;
                                pSteelPos[oSteelNum].y = BB;
                                oSteelNum++;

                                pSteelPos[oSteelNum].x = X;
                                pSteelPos[oSteelNum].y = CC;
                                oSteelNum++;

                                if (onceFlag || (m_chYSBY >= 1) || flag)
                                {
                                    pDns[0].x = AA;
                                    pDns[0].y = BB;

                                    pDns[1].x = X;
                                    pDns[1].y = CC;

                                    GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                                    onceFlag = false;
                                }
                                else
                                {
                                    onceFlag = true;
                                }
                            }
                        }
                        if (A1B > 0)
                        {
                            float Y, AA, BB, X, CC;
                            // The left overhang's A1B pairs split corner7.x-corner8.x, which is
                            // fB1-fT2-fA, into A1B+1 gaps, walking right from the flange's left
                            // end.
                            Y = (pCorner[7].x - pCorner[8].x) / (A1B + 1);
                            AA = pCorner[8].x;
                            BB = pCorner[8].y;
                            X = pCorner[9].x;
                            CC = pCorner[9].y;
                            bool onceFlag = false;
                            bool flag = false;
                            if ((m_chYSBY == -1) && (2 * Y > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist))
                            {
                                flag = true;
                            }
                            for (i = 0; i < A1B; i++)
                            {
                                AA += Y;
                                X += Y;
                                pSteelPos[oSteelNum].x = AA;
                                pSteelPos[oSteelNum].y = BB;
                                oSteelNum++;

                                pSteelPos[oSteelNum].x = X;
                                pSteelPos[oSteelNum].y = CC;
                                oSteelNum++;

                                if (onceFlag || (m_chYSBY >= 1) || flag)
                                {
                                    pDns[0].x = AA;
                                    pDns[0].y = BB;

                                    pDns[1].x = X;
                                    pDns[1].y = CC;

                                    GetColDensity(pDns, 2, ref oDensityNum, ref pDensityCorner);
                                    onceFlag = false;
                                }
                                else
                                {
                                    onceFlag = true;
                                }
                            }
                        }
                    }

                    //画密筋
                    pDns[0].x = pCorner[1].x;
                    // The closing ties are four-point outlines. Corners 1, 2, 6 and 7 enclose the
                    // stem through the junction up to the flange's outer face, and corners 8, 9, 4
                    // and 5 enclose the whole flange.
                    pDns[0].y = pCorner[1].y;
                    pDns[1].x = pCorner[2].x;
                    pDns[1].y = pCorner[2].y;
                    pDns[2].x = pCorner[6].x;
                    pDns[2].y = pCorner[6].y;
                    pDns[3].x = pCorner[7].x;
                    pDns[3].y = pCorner[7].y;
                    GetColDensity(pDns, 4, ref oDensityNum, ref pDensityCorner);

                    pDns[0].x = pCorner[8].x;
                    pDns[0].y = pCorner[8].y;
                    pDns[1].x = pCorner[9].x;
                    pDns[1].y = pCorner[9].y;
                    pDns[2].x = pCorner[4].x;
                    pDns[2].y = pCorner[4].y;
                    pDns[3].x = pCorner[5].x;
                    pDns[3].y = pCorner[5].y;
                    GetColDensity(pDns, 4, ref oDensityNum, ref pDensityCorner);
                }
            }
        }
    }
}
