/*
 * Builds column cross-section geometry for drawing: outlines of rectangular, L-, T-, cross-shaped
 * and free-form sections turned and placed at a given point, and, for the cross shape,
 * longitudinal bar positions and the ties that join them. GetXDensityAndSteel writes into
 * caller-owned arrays through running counters and hands each tie to GetColDensity, which stores
 * every tie as one four-corner column. GetCorner and GetCorner1 build the same parametric outlines
 * and rotation but differ in when stored corners replace them and in what the flag reorders.
 * GetAColCellWidthInTable picks scaler and the cell's right edge from the section size, and
 * GetXDensityAndSteel divides its bar inset by that scaler, so the inset follows the scale last
 * chosen. GetCompMaxAsAndUv caches two values reported by the graph group.
 */
using System;
using static System.Math;

namespace PrivoNia
{
    using static TGsGlobal;

    public partial class TGBACol
    {
        /// <summary>
        /// For a cross-shaped section, lays out bar centres in pSteelPos and ties in
        /// pDensityCorner, in drawing units centred on the section, and advances oSteelNum and
        /// oDensityNum as it writes. The output order is: the 12 outline corners, middle bars
        /// across the end faces of the two arms, the remaining bars spread along the arm sides, and
        /// then the two whole-arm ties. Callers must size pSteelPos for every bar and
        /// pDensityCorner for four rows by one column per tie, because nothing here checks bounds.
        /// </summary>
        public void GetXDensityAndSteel(ref short oDensityNum,
                                  ref TCoord[,] pDensityCorner, ref short oSteelNum, ref TCoord[] pSteelPos, bool bSym)
        {
            // Both counters restart at zero, so earlier contents of the caller's arrays are
            // overwritten from index 0. If Cell[0] is null or is not one of the three column types
            // below, the method returns with both counts still zero.
            oSteelNum = 0;
            oDensityNum = 0;

            // pTxPos holds the 12 bar-line corners. pDensity is a scratch buffer reused for every
            // tie, which works because GetColDensity copies the x and y values out of it.
            TCoord[] pTxPos = new TCoord[12];
            TCoord[] pDensity = new TCoord[4];

            if (Cell[0] != null)
            {
                if (Cell[0].GetCellType() == (byte)eCellType.Column ||
                 Cell[0].GetCellType() == (byte)eCellType.PlusSteelColumn ||
                 Cell[0].GetCellType() == (byte)eCellType.AntiSeisColumn)
                {
                    //B0 H0均应该转成图元尺寸，即保护层+箍筋底筋以及弯钩长的大小
                    float B0, H0, B10, H10, T10, T20;

                    // Inset from the concrete face to a bar centre: half a bar width plus the tie
                    // width plus the cover, scaled by 0.00001 and by proportion/scaler so that it
                    // can be subtracted from B and H. scaler is whatever GetAColCellWidthInTable
                    // last chose, so a different scale moves the bars relative to the outline.
                    float Q0 = (0.5f * WStates.ShowParameter.chAColSteelWide
                            + WStates.ShowParameter.chAColDensityWide
                            + WStates.ShowParameter.chWallProtect) * 0.00001f
                            * WStates.DrawWindow.CanvasWin.proportion / scaler;
                    // B, H, B1 and H1 each lose 2·Q0, but T1 and T2 stay unshrunk. This puts every
                    // corner exactly Q0 inside the matching corner of the TypeC outline from
                    // GetCorner. For example, the lowest edge moves from -0.5·B1 - T1 to -0.5·B1 -
                    // T1 + Q0.
                    B0 = B - 2.0f * Q0;
                    H0 = H - 2.0f * Q0;
                    B10 = B1 - 2.0f * Q0;
                    H10 = H1 - 2.0f * Q0;
                    T10 = T1;
                    T20 = T2;

                    // The corners run round the cross. Indices 0, 3, 6 and 9 are the inner corners
                    // where the arms meet. The pairs 1-2, 4-5, 7-8 and 10-11 are the outer ends of
                    // the lower, right, upper and left arms. The vertical arm is B0 wide and the
                    // horizontal arm B10 high. Later steps address segments by these indices, so
                    // their order must not change.
                    pTxPos[0].x = -0.5f * B0;
                    pTxPos[0].y = -0.5f * B10;
                    pTxPos[1].x = -0.5f * B0;
                    pTxPos[1].y = -0.5f * B10 - T10;
                    pTxPos[2].x = 0.5f * B0;
                    pTxPos[2].y = -0.5f * B10 - T10;
                    pTxPos[3].x = 0.5f * B0;
                    pTxPos[3].y = -0.5f * B10;
                    pTxPos[4].x = 0.5f * B0 + T20;
                    pTxPos[4].y = -0.5f * B10;
                    pTxPos[5].x = 0.5f * B0 + T20;
                    pTxPos[5].y = 0.5f * B10;
                    pTxPos[6].x = 0.5f * B0;
                    pTxPos[6].y = 0.5f * B10;
                    pTxPos[7].x = 0.5f * B0;
                    pTxPos[7].y = H0 - 0.5f * B10 - T10;
                    pTxPos[8].x = -0.5f * B0;
                    pTxPos[8].y = H0 - 0.5f * B10 - T10;
                    pTxPos[9].x = -0.5f * B0;
                    pTxPos[9].y = 0.5f * B10;
                    pTxPos[10].x = -H10 + T20 + 0.5f * B0;
                    pTxPos[10].y = 0.5f * B10;
                    pTxPos[11].x = -H10 + T20 + 0.5f * B0;
                    pTxPos[11].y = -0.5f * B10;

                    // Every corner carries a bar, so pSteelPos[0..11] are always the corners and
                    // oSteelNum is 12 after this loop.
                    for (short i = 0; i < 12; i++)
                    {
                        pSteelPos[oSteelNum].x = pTxPos[i].x;
                        pSteelPos[oSteelNum].y = pTxPos[i].y;
                        oSteelNum = (short)(oSteelNum + 1);
                    }

                    short xNumCen;
                    // The number of bars across an arm end grows with its width. Below 0.29 there
                    // are only the two corners, below 0.41 one middle bar, below 0.71 two, and
                    // otherwise three. For example, B = 0.5 gives xNumCen = 4.
                    if (B < 0.29)
                        xNumCen = 2;
                    else if (B < 0.41)
                        xNumCen = 3;
                    else if (B < 0.71)
                        xNumCen = 4;
                    else
                        xNumCen = 5;

                    short yNumCen;
                    // B1 sets the count on the horizontal arm's ends the same way; B1 = 0.35 gives
                    // yNumCen = 3, which is one middle bar on each end.
                    if (B1 < 0.29)
                        yNumCen = 2;
                    else if (B1 < 0.41)
                        yNumCen = 3;
                    else if (B1 < 0.71)
                        yNumCen = 4;
                    else
                        yNumCen = 5;

                    // Middle bars on the vertical arm's lower face (corners 1 to 2) and upper face
                    // (corner 8) are placed in facing pairs at equal steps. With B0 = 0.45 and
                    // xNumCen = 4 the step is 0.15, and the pairs sit 0.15 and 0.30 from the left
                    // face.
                    if (xNumCen > 2)
                    {
                        //加入中间筋岩位置
                        float xStep = (pTxPos[2].x - pTxPos[1].x) / (xNumCen - 1);
                        // Corners 1 and 8 share the same x, so adding the same step to both keeps
                        // each pair aligned for the straight tie drawn between them.
                        float XPos = pTxPos[1].x;
                        float YPos = pTxPos[1].y;
                        float XPos1 = pTxPos[8].x;
                        float YPos1 = pTxPos[8].y;
                        for (short i = 0; i < xNumCen - 2; i++)
                        {
                            XPos += xStep;
                            XPos1 += xStep;
                            pSteelPos[oSteelNum].x = XPos;
                            pSteelPos[oSteelNum].y = YPos;
                            oSteelNum = (short)(oSteelNum + 1);
                            pSteelPos[oSteelNum].x = XPos1;
                            pSteelPos[oSteelNum].y = YPos1;
                            oSteelNum = (short)(oSteelNum + 1);
                            // A straight tie joins each facing pair only for arms wider than 0.34,
                            // or in the m_chYSBY == 1 case when the wide-300 option is on.
                            // Otherwise the bars are placed with no tie.
                            if ((B > 0.34) || ((m_chYSBY == 1) && (WStates.ShowParameter.chStraitDensityForWide300 == 1)))//300密度是否画
                            {
                                pDensity[0].x = XPos;
                                pDensity[0].y = YPos;
                                pDensity[1].x = XPos1;
                                pDensity[1].y = YPos1;
                                GetColDensity(pDensity, 2, ref oDensityNum, ref pDensityCorner);
                            }
                        }
                    }

                    //建立Y方向的中间筋
                    if (yNumCen > 2)
                    {
                        // The horizontal arm uses the same scheme. yStep divides its height B10
                        // into yNumCen - 1 spaces, and the pairs sit on the left end (x of corner
                        // 11) and the right end (x of corner 4), both starting from the lower
                        // edge.
                        float yStep = (pTxPos[5].y - pTxPos[4].y) / (yNumCen - 1);
                        float YPos;
                        float YPos1;
                        float XPos = pTxPos[11].x;
                        float XPos1 = pTxPos[4].x;
                        YPos = pTxPos[11].y;
                        YPos1 = pTxPos[4].y;
                        for (short i = 0; i < yNumCen - 2; i++)
                        {
                            YPos += yStep;
                            YPos1 += yStep;
                            pSteelPos[oSteelNum].x = XPos;
                            pSteelPos[oSteelNum].y = YPos;
                            oSteelNum = (short)(oSteelNum + 1);
                            pSteelPos[oSteelNum].x = XPos1;
                            pSteelPos[oSteelNum].y = YPos1;
                            oSteelNum = (short)(oSteelNum + 1);
                            // The tie rule mirrors the one for the vertical arm but tests B1.
                            if ((B1 > 0.34) || ((m_chYSBY == 1) && (WStates.ShowParameter.chStraitDensityForWide300 == 1)))
                            {
                                pDensity[0].x = XPos;
                                pDensity[0].y = YPos;
                                pDensity[1].x = XPos1;
                                pDensity[1].y = YPos1;
                                GetColDensity(pDensity, 2, ref oDensityNum, ref pDensityCorner);
                            }
                        }
                    }

                    //这里的加入柱子纵筋的数量
                    Cell[0].SizeToStates();
                    // The bar totals are read from WStates after the SizeToStates call above. The
                    // total is halved because bars go in pairs. The pairs already placed (6 corner
                    // pairs plus xNumCen - 2 and yNumCen - 2 middle pairs) come to xNumCen +
                    // yNumCen + 2. For example, 28 bars with xNumCen 4 and yNumCen 3 leave 14 - 4
                    // - 3 - 2 = 5 pairs. xNumCen is reused to hold this count.
                    if (Cell[0].GetCellType() == (byte)eCellType.Column)
                        xNumCen = (short)(Abs(WStates.Parameter.Steel.number) / 2 - xNumCen - yNumCen - 2);
                    else if (Cell[0].GetCellType() == (byte)eCellType.PlusSteelColumn)
                        xNumCen = (short)((WStates.Parameter.PlusSteel.number1 + WStates.Parameter.PlusSteel.number2) / 2 - xNumCen - yNumCen - 2);
                    else if (Cell[0].GetCellType() == (byte)eCellType.AntiSeisColumn)
                        xNumCen = (short)((((TPlusSteels)(object)Cell[0]).GetSteelTotalNum()) / 2 - xNumCen - yNumCen - 2);

                    // A count of zero or less means the corner and end bars already account for
                    // the total, so no bars are added along the arm sides; only the two whole-arm
                    // ties follow.
                    if (xNumCen > 0)//其余的筋数量不为0，说明已经需要插入一些纵筋了
                    {
                        short lNum;
                        short rNum;
                        short lNum1;
                        short rNum1;
                        //不绘制的区域内数量；
                        short shN1, shN2, shN3, shN4;
                        // fYZ1Width is the largest allowed gap between bars, taken as the
                        // configured distance times 0.001. The m_chYSBY == 1 case uses its own
                        // setting.
                        float fYZ1Width = 0.001f * WStates.WorkDrawCtrl.oAColMaxSteelDist;
                        if (m_chYSBY == 1)//抗震时
                            fYZ1Width = 0.001f * WStates.WorkDrawCtrl.oYAColMaxSteelDist;

                        //拷贝其余的现在的纵筋的图纸模型的计算公式算sN1-4
                        //以下特键得到柱子在纵筋外侧拐弯的范围

                        if ((shN1 = (short)((T1 - 0.015) / fYZ1Width + 0.99 - 1)) < 0)
                            shN1 = 0;
                        // Each shN is the fewest bars one arm side needs so that no gap exceeds
                        // fYZ1Width: (length - 0.015) / width, rounded up, minus one, and floored
                        // at 0. For T1 = 0.6 and width 0.2: 0.585 / 0.2 = 2.925, plus 0.99 minus 1
                        // gives 2.915, which casts to 2, leaving three gaps under 0.2. shN1 and
                        // shN2 cover the lower and upper vertical arms, and shN3 and shN4 the
                        // right and left arms.
                        if ((shN2 = (short)((H - B1 - T1 - 0.015) / fYZ1Width + 0.99 - 1)) < 0)
                            shN2 = 0;
                        if ((shN3 = (short)((T2 - 0.015) / fYZ1Width + 0.99 - 1)) < 0)
                            shN3 = 0;
                        if ((shN4 = (short)((H1 - B - T2 - 0.015) / fYZ1Width + 0.99 - 1)) < 0)
                            shN4 = 0;

                        // The minimums are taken out first and added back per arm below, so only
                        // the surplus is shared out by length. The four per-arm counts still sum
                        // to the pair count found earlier.
                        xNumCen = (short)(xNumCen - shN1 - shN2 - shN3 - shN4);

                        // The surplus is split in proportion between the vertical arms (side
                        // length H - B1) and the horizontal arms (H1 - B), rounded to nearest. The
                        // vertical share is then split by T1 (rNum lower, rest lNum upper) and the
                        // horizontal share by T2 (lNum1 right, rest rNum1 left), both rounded with
                        // +0.6. Example: H 1.2, B1 0.4, T1 0.4, H1 1.0, B 0.4, T2 0.3 and 6 spare
                        // pairs give lNum 3, then rNum 2 and lNum 1, then lNum1 2 and rNum1 1.
                        lNum = (short)(xNumCen * (H - B1) / ((H - B1) + (H1 - B)) + 0.5f);
                        rNum = (short)(lNum * T1 / (H - B1) + 0.6f);
                        lNum -= rNum;
                        lNum1 = (short)((xNumCen - rNum - lNum) * T2 / (H1 - B) + 0.6f);
                        // rNum1 takes the remainder, so no pair is lost to rounding.
                        rNum1 = (short)(xNumCen - lNum1 - rNum - lNum);

                        // Adding the minimums back gives each arm at least its shN pairs, even
                        // when its proportional share rounded to zero.
                        rNum += shN1;
                        lNum += shN2;
                        lNum1 += shN3;
                        rNum1 += shN4;

                        // Lower vertical arm: rNum pairs on its two side faces, walking upward
                        // from corners 1 and 2 toward the inner line through corners 0 and 3.
                        if (rNum > 0)
                        {
                            // YLen is T10, corner 0 minus corner 1 in y. Splitting it into rNum +
                            // 1 gaps keeps bars off the corners; for example, T10 0.4 and rNum 3
                            // give steps of 0.1.
                            float YLen = pTxPos[0].y - pTxPos[1].y;
                            float yStep = YLen / (rNum + 1);
                            float XPos = pTxPos[1].x;
                            float YPos = pTxPos[1].y;
                            float XPos1 = pTxPos[2].x;
                            float YPos1 = pTxPos[2].y;
                            // In the default case bPin alternates, so ties go on every second
                            // pair: the first pair untied, the second tied, and so on. Every pair
                            // gets a tie instead when m_chYSBY is 1 or more, or when bPunch is
                            // set.
                            bool bPin = false;
                            bool bPunch = false;
                            // bPunch is set for m_chYSBY == -1 when skipping a tie would leave two
                            // steps, more than fNoDensityMaxDist, between ties.
                            if ((m_chYSBY == -1) && ((yStep * 2.0f) > WStates.ShowParameter.fNoDensityMaxDist)) //非洞口 
                                bPunch = true;
                            for (short i = 0; i < rNum; i++)
                            {
                                YPos += yStep;
                                YPos1 += yStep;
                                pSteelPos[oSteelNum].x = XPos;
                                pSteelPos[oSteelNum].y = YPos;
                                oSteelNum = (short)(oSteelNum + 1);
                                pSteelPos[oSteelNum].x = XPos1;
                                pSteelPos[oSteelNum].y = YPos1;
                                oSteelNum = (short)(oSteelNum + 1);
                                if (bPin || (m_chYSBY >= 1) || bPunch)
                                {
                                    pDensity[0].x = XPos;
                                    pDensity[0].y = YPos;
                                    pDensity[1].x = XPos1;
                                    pDensity[1].y = YPos1;
                                    GetColDensity(pDensity, 2, ref oDensityNum, ref pDensityCorner);
                                    bPin = false;
                                }
                                else
                                    bPin = true;
                            }
                        }
                        // Upper vertical arm: the same pattern, starting at inner corners 6 and 9
                        // and walking up toward 7 and 8 over a length of H0 - B10 - T10.
                        if (lNum > 0)
                        {
                            float YLen = pTxPos[7].y - pTxPos[6].y;
                            float yStep = YLen / (lNum + 1);
                            float XPos = pTxPos[6].x;
                            float YPos = pTxPos[6].y;
                            float XPos1 = pTxPos[9].x;
                            float YPos1 = pTxPos[9].y;
                            bool bPin = false;
                            bool bPunch = false;
                            if ((m_chYSBY == -1) && ((yStep * 2.0f) > WStates.ShowParameter.fNoDensityMaxDist)) //非洞口 
                                bPunch = true;
                            for (short i = 0; i < lNum; i++)
                            {
                                YPos += yStep;
                                YPos1 += yStep;
                                pSteelPos[oSteelNum].x = XPos;
                                pSteelPos[oSteelNum].y = YPos;
                                oSteelNum = (short)(oSteelNum + 1);
                                pSteelPos[oSteelNum].x = XPos1;
                                pSteelPos[oSteelNum].y = YPos1;
                                oSteelNum = (short)(oSteelNum + 1);
                                if (bPin || (m_chYSBY >= 1) || bPunch)
                                {
                                    pDensity[0].x = XPos;
                                    pDensity[0].y = YPos;
                                    pDensity[1].x = XPos1;
                                    pDensity[1].y = YPos1;
                                    GetColDensity(pDensity, 2, ref oDensityNum, ref pDensityCorner);
                                    bPin = false;
                                }
                                else
                                    bPin = true;
                            }
                        }
                        // Right arm: pairs on its upper and lower faces, starting at the outer end
                        // (corners 5 and 4) and stepping left by T20 / (lNum1 + 1) toward the
                        // core.
                        if (lNum1 > 0)
                        {
                            float XLen = pTxPos[4].x - pTxPos[3].x;
                            float xStep = XLen / (lNum1 + 1);
                            float XPos = pTxPos[5].x;
                            float YPos = pTxPos[5].y;
                            float XPos1 = pTxPos[4].x;
                            float YPos1 = pTxPos[4].y;
                            bool bPin = false;
                            bool bPunch = false;
                            if ((m_chYSBY == -1) && ((xStep * 2.0f) > WStates.ShowParameter.fNoDensityMaxDist)) //非洞口 
                                bPunch = true;
                            for (short i = 0; i < lNum1; i++)
                            {
                                XPos -= xStep;
                                XPos1 -= xStep;
                                pSteelPos[oSteelNum].x = XPos;
                                pSteelPos[oSteelNum].y = YPos;
                                oSteelNum = (short)(oSteelNum + 1);
                                pSteelPos[oSteelNum].x = XPos1;
                                pSteelPos[oSteelNum].y = YPos1;
                                oSteelNum = (short)(oSteelNum + 1);
                                if (bPin || (m_chYSBY >= 1) || bPunch)
                                {
                                    pDensity[0].x = XPos;
                                    pDensity[0].y = YPos;
                                    pDensity[1].x = XPos1;
                                    pDensity[1].y = YPos1;
                                    GetColDensity(pDensity, 2, ref oDensityNum, ref pDensityCorner);
                                    bPin = false;
                                }
                                else
                                    bPin = true;
                            }
                        }
                        // Left arm: starts at the outer end (corners 10 and 11). XLen runs from
                        // corner 0 to corner 11, which is leftward and therefore negative, so
                        // subtracting the negative step walks right toward the core.
                        if (rNum1 > 0)
                        {
                            float XLen = pTxPos[11].x - pTxPos[0].x;
                            float xStep = XLen / (rNum1 + 1);
                            float XPos = pTxPos[10].x;
                            float YPos = pTxPos[10].y;
                            float XPos1 = pTxPos[11].x;
                            float YPos1 = pTxPos[11].y;
                            bool bPin = false;
                            bool bPunch = false;
                            if ((m_chYSBY == -1) && ((xStep * 2.0f) > WStates.ShowParameter.fNoDensityMaxDist)) //非洞口 
                                bPunch = true;
                            for (short i = 0; i < rNum1; i++)
                            {
                                XPos -= xStep;
                                XPos1 -= xStep;
                                pSteelPos[oSteelNum].x = XPos;
                                pSteelPos[oSteelNum].y = YPos;
                                oSteelNum = (short)(oSteelNum + 1);
                                pSteelPos[oSteelNum].x = XPos1;
                                pSteelPos[oSteelNum].y = YPos1;
                                oSteelNum = (short)(oSteelNum + 1);
                                if (bPin || (m_chYSBY >= 1) || bPunch)
                                {
                                    pDensity[0].x = XPos;
                                    pDensity[0].y = YPos;
                                    pDensity[1].x = XPos1;
                                    pDensity[1].y = YPos1;
                                    GetColDensity(pDensity, 2, ref oDensityNum, ref pDensityCorner);
                                    bPin = false;
                                }
                                else
                                    bPin = true;
                            }
                        }
                    }

                    //孔洞箍筋密度
                    //计算四个孔洞箍筋，向里缩进保护层
                    //左上
                    pDensity[0].x = pTxPos[1].x;
                    // This is the four-corner tie around the whole vertical arm, through its outer
                    // corners 1, 2, 7 and 8.
                    pDensity[0].y = pTxPos[1].y;
                    pDensity[1].x = pTxPos[2].x;
                    pDensity[1].y = pTxPos[2].y;
                    pDensity[2].x = pTxPos[7].x;
                    pDensity[2].y = pTxPos[7].y;
                    pDensity[3].x = pTxPos[8].x;
                    pDensity[3].y = pTxPos[8].y;
                    GetColDensity(pDensity, 4, ref oDensityNum, ref pDensityCorner);
                    //右下
                    pDensity[0].x = pTxPos[10].x;
                    // This is the matching tie around the horizontal arm, through outer corners
                    // 10, 11, 4 and 5. These two are always the last entries written to
                    // pDensityCorner.
                    pDensity[0].y = pTxPos[10].y;
                    pDensity[1].x = pTxPos[11].x;
                    pDensity[1].y = pTxPos[11].y;
                    pDensity[2].x = pTxPos[4].x;
                    pDensity[2].y = pTxPos[4].y;
                    pDensity[3].x = pTxPos[5].x;
                    pDensity[3].y = pTxPos[5].y;
                    GetColDensity(pDensity, 4, ref oDensityNum, ref pDensityCorner);
                }
            }
            return;
        }

        /// <summary>
        /// Appends one tie as column oDensityNum of pDensityCorner, with rows 0 to 3 as its
        /// corners, and advances the counter. Every tie has four corners, so a straight tie between
        /// two bars is stored as a quad whose corners repeat in pairs.
        /// </summary>
        public void GetColDensity(
                         TCoord[] pos, //传进来的是主钢筋间的点。按先点1，点2后点3，点4顺时针
                         short numpos,//为2或4
                         ref short oDensityNum, //图元数量
                         ref TCoord[,] pDensityCorner)//存储每个图元点的数据块
        {
            // A numpos of 2 or -2 selects the straight form. Any other value reads four points, so
            // pos must then hold at least four.
            if (Abs(numpos) == 2)//两点法存储
            {
                // Rows 0 and 1 both get the first bar and rows 2 and 3 the second, giving a
                // zero-width quad that lies along the line between them.
                pDensityCorner[0, oDensityNum].x = pos[0].x;
                pDensityCorner[0, oDensityNum].y = pos[0].y;
                pDensityCorner[1, oDensityNum].x = pos[0].x;
                pDensityCorner[1, oDensityNum].y = pos[0].y;
                pDensityCorner[2, oDensityNum].x = pos[1].x;
                pDensityCorner[2, oDensityNum].y = pos[1].y;
                pDensityCorner[3, oDensityNum].x = pos[1].x;
                pDensityCorner[3, oDensityNum].y = pos[1].y;
                oDensityNum = (short)(oDensityNum + 1);
            }
            else
            {
                pDensityCorner[0, oDensityNum].x = pos[0].x;
                pDensityCorner[0, oDensityNum].y = pos[0].y;
                pDensityCorner[1, oDensityNum].x = pos[1].x;
                pDensityCorner[1, oDensityNum].y = pos[1].y;
                pDensityCorner[2, oDensityNum].x = pos[2].x;
                pDensityCorner[2, oDensityNum].y = pos[2].y;
                pDensityCorner[3, oDensityNum].x = pos[3].x;
                pDensityCorner[3, oDensityNum].y = pos[3].y;
                oDensityNum = (short)(oDensityNum + 1);
            }
        }

        /// <summary>
        /// Returns the section outline for the current type, rotated by ang (in degrees, where 90
        /// means no turn) about the local origin and moved to (x0, y0). It also copies the stored
        /// m_pchStretch, m_pfStretchAngle, m_pfLcLen and m_pchYZFlag entries. Types not matched
        /// below leave oCornerNum at 0. The output arrays must have room for every entry written.
        /// </summary>
        public void GetCorner(ref short oCornerNum, ref TCoord[] pCorner, ref sbyte[] pchStretch
                    , ref float[] pfStretchAngle, ref float[] pfLcLen, ref sbyte[] pchYZFlag, float x0, float y0, float ang, bool flag)
        {
            // These are scratch buffers of 250 points, so the stored corner count must stay within
            // 250.
            TCoord[] corner1 = new TCoord[250];
            TCoord[] cornerHan = new TCoord[250];
            short i;
            short oCorner1Num = 0;
            float B0, H0, B10, H10, T20;
            if (type == (int)e_ColType.Rectangle)
            {
                // Four or fewer stored corners give a plain box, B wide and H high, centred on the
                // origin. With more, the stored outline is used unchanged.
                if (m_oCornerNum <= 4)
                {
                    corner1[0].x = 0.5f * B;//顺时针
                    corner1[0].y = 0.5f * H;
                    corner1[1].x = -0.5f * B;
                    corner1[1].y = 0.5f * H;
                    corner1[2].x = -0.5f * B;
                    corner1[2].y = -0.5f * H;
                    corner1[3].x = 0.5f * B;
                    corner1[3].y = -0.5f * H;
                    oCorner1Num = 4;
                }
                else
                {
                    oCorner1Num = m_oCornerNum;
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        corner1[i].x = m_pCorner[i].x;
                        corner1[i].y = m_pCorner[i].y;

                    }
                }

            }
            else if (type == (int)e_ColType.TypeA)
            {
                // flag exchanges the two leg sizes (B, H) and (B1, H1), so the same six-corner
                // layout draws the legs the other way round.
                if (flag) //对应悬挑柱子
                {
                    B0 = B1;
                    H0 = H1;
                    B10 = B;
                    H10 = H;
                }
                else//和图集不同
                {
                    B0 = B;
                    H0 = H;
                    B10 = B1;
                    H10 = H1;
                }
                // The L-shape has its inner corner at (0.5·B10, 0.5·B0). One leg, B0 thick, runs
                // along x to H0 - 0.5·B10; the other, B10 thick, runs along y to H10 - 0.5·B0.
                corner1[0].x = -0.5f * B10;
                corner1[0].y = -0.5f * B0;
                corner1[1].x = H0 - 0.5f * B10;
                corner1[1].y = -0.5f * B0;
                corner1[2].x = H0 - 0.5f * B10;
                corner1[2].y = 0.5f * B0;
                corner1[3].x = 0.5f * B10;
                corner1[3].y = 0.5f * B0;
                corner1[4].x = 0.5f * B10;
                corner1[4].y = H10 - 0.5f * B0;
                corner1[5].x = -0.5f * B10;
                corner1[5].y = H10 - 0.5f * B0;
                // For the same ang, this extra 90 degrees turns the L-shape a quarter turn further
                // than the other types.
                ang += 90f;  //对应 ReOrientTexLine函数
                oCorner1Num = 6;
            }
            else if (type == (int)e_ColType.TypeB)
            {
                // With flag, the bar of the T reaches H1 - B - T2 to the right of the stem instead
                // of T2. That is the length it had on the left, so the bar is mirrored left to
                // right.
                if (flag) //与上述规则相同
                    T20 = H1 - B - T2;
                else
                    T20 = T2;
                // The T-shape has a stem B wide from y = -0.5·B1 down to -H + 0.5·B1, and a bar B1
                // high spanning x from -H1 + T20 + 0.5·B to T20 + 0.5·B.
                corner1[0].x = -0.5f * B;
                corner1[0].y = -0.5f * B1;
                corner1[1].x = -0.5f * B;
                corner1[1].y = -H + 0.5f * B1;
                corner1[2].x = 0.5f * B;
                corner1[2].y = -H + 0.5f * B1;
                corner1[3].x = 0.5f * B;
                corner1[3].y = -0.5f * B1;
                corner1[4].x = T20 + 0.5f * B;
                corner1[4].y = -0.5f * B1;
                corner1[5].x = T20 + 0.5f * B;
                corner1[5].y = 0.5f * B1;
                corner1[6].x = -H1 + T20 + 0.5f * B;
                corner1[6].y = 0.5f * B1;
                corner1[7].x = -H1 + T20 + 0.5f * B;
                corner1[7].y = -0.5f * B1;
                oCorner1Num = 8;
            }
            else if (type == (int)e_ColType.TypeC)
            {
                // The cross uses the same corner order as the bar layout in GetXDensityAndSteel,
                // at full size. The vertical arm is B wide and H tall, reaching T1 below the
                // horizontal arm. The horizontal arm is B1 high and H1 long, reaching T2 right of
                // the vertical arm.
                corner1[0].x = -0.5f * B;
                corner1[0].y = -0.5f * B1;
                corner1[1].x = -0.5f * B;
                corner1[1].y = -T1 - 0.5f * B1;
                corner1[2].x = 0.5f * B;
                corner1[2].y = -T1 - 0.5f * B1;
                corner1[3].x = 0.5f * B;
                corner1[3].y = -0.5f * B1;
                corner1[4].x = T2 + 0.5f * B;
                corner1[4].y = -0.5f * B1;
                corner1[5].x = T2 + 0.5f * B;
                corner1[5].y = 0.5f * B1;
                corner1[6].x = 0.5f * B;
                corner1[6].y = 0.5f * B1;
                corner1[7].x = 0.5f * B;
                corner1[7].y = H - T1 - 0.5f * B1;
                corner1[8].x = -0.5f * B;
                corner1[8].y = H - T1 - 0.5f * B1;
                corner1[9].x = -0.5f * B;
                corner1[9].y = 0.5f * B1;
                corner1[10].x = -H1 + T2 + 0.5f * B;
                corner1[10].y = 0.5f * B1;
                corner1[11].x = -H1 + T2 + 0.5f * B;
                corner1[11].y = -0.5f * B1;
                oCorner1Num = 12;
            }
            else if (type == (int)e_ColType.TypeZ)
            {
                // TypeZ always takes the stored outline as it is.
                oCorner1Num = m_oCornerNum;
                for (i = 0; i < m_oCornerNum; i++)
                {
                    corner1[i].x = m_pCorner[i].x;
                    corner1[i].y = m_pCorner[i].y;

                }
            }

            // Subtracting 90 makes 90 degrees the unrotated direction, and the result is converted
            // to radians. For example, ang 180 turns the outline by 90 degrees, mapping (x, y) to
            // (-y, x) before the shift by (x0, y0).
            ang = (ang - 90) * 3.1415925f / 180.0f;

            float cosRota = ((float)Cos(ang));
            float sinRota = ((float)Sin(ang));
            for (i = 0; i < oCorner1Num; i++)
            {
                // Each of the oCorner1Num corners gets a counter-clockwise rotation about the
                // origin, then the translation.
                cornerHan[i].x = corner1[i].x * cosRota - corner1[i].y * sinRota + x0;
                cornerHan[i].y = corner1[i].x * sinRota + corner1[i].y * cosRota + y0;
            }

            oCornerNum = oCorner1Num;
            for (i = 0; i < oCornerNum; i++)
            {
                pCorner[i].x = cornerHan[i].x;
                pCorner[i].y = cornerHan[i].y;
            }

            // The attribute arrays are copied in stored order for the stored count m_oCornerNum,
            // whatever number of corners the shape above produced.
            for (i = 0; i < m_oCornerNum; i++)
            {
                pchStretch[i] = m_pchStretch[i];
                pfStretchAngle[i] = m_pfStretchAngle[i];
                pfLcLen[i] = m_pfLcLen[i];
                pchYZFlag[i] = m_pchYZFlag[i];
            }

            // With flag, TypeA's legs were swapped above, so entries 1 and 4 trade places. Reading
            // both from the member arrays keeps the swap exact.
            if (type == (int)e_ColType.TypeA) //对应悬挑柱子 梁态显示 
                if (flag && m_oCornerNum >= 4)
                {
                    pchStretch[4] = m_pchStretch[1];
                    pchStretch[1] = m_pchStretch[4];
                    pfStretchAngle[4] = m_pfStretchAngle[1];
                    pfStretchAngle[1] = m_pfStretchAngle[4];
                    pfLcLen[4] = m_pfLcLen[1];
                    pfLcLen[1] = m_pfLcLen[4];
                    pchYZFlag[4] = m_pchYZFlag[1];
                    pchYZFlag[1] = m_pchYZFlag[4];
                }

        }
		//B1,H1 
		//将梁型绘制向上旋转90度后的顶点坐标存到corner[]数组里 
		//如果使用输入的顶点坐标，孔洞的绘制出错。
		
        public void GetCorner1(ref short oCornerNum, ref TCoord[] pCorner, ref sbyte[] pchStretch
                   , ref float[] pfStretchAngle, ref float[] pfLcLen, ref sbyte[] pchYZFlag, float x0, float y0, float ang, bool flag)
        {
            // Builds the same outline, rotation and attribute copy as GetCorner, with two
            // differences. First, TypeA, TypeB and TypeC use their parametric shapes only while
            // the stored outline has no more corners than the shape (6, 8 or 12); otherwise they
            // take the stored corners. Second, flag mirrors or reorders the result instead of
            // swapping leg data.
            TCoord[] corner1 = new TCoord[250], cornerHan = new TCoord[250];
            sbyte chHan;
            float fHan;
            float B0, H0, B10, H10, T20;
            short i;
            short oCorner1Num = 0;

            if (type == (int)e_ColType.Rectangle)
            {
                if (m_oCornerNum <= 4)
                {
                    corner1[0].x = 0.5f * B;
                    corner1[0].y = 0.5f * H;
                    corner1[1].x = -0.5f * B;
                    corner1[1].y = 0.5f * H;
                    corner1[2].x = -0.5f * B;
                    corner1[2].y = -0.5f * H;
                    corner1[3].x = 0.5f * B;
                    corner1[3].y = -0.5f * H;
                    oCorner1Num = 4;
                }
                else
                {
                    oCorner1Num = m_oCornerNum;
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        corner1[i].x = m_pCorner[i].x;
                        corner1[i].y = m_pCorner[i].y;

                    }
                }
            }
            else if (type == (int)e_ColType.TypeA)
            {
                // With six or fewer stored corners this is the parametric L-shape as in GetCorner;
                // with more, it uses the stored corners. Both paths get the extra quarter turn.
                if (m_oCornerNum <= 6)
                {
                    if (flag)
                    {
                        B0 = B1;
                        H0 = H1;
                        B10 = B;
                        H10 = H;
                    }
                    else
                    {
                        B0 = B;
                        H0 = H;
                        B10 = B1;
                        H10 = H1;
                    }
                    corner1[0].x = -0.5f * B10;
                    corner1[0].y = -0.5f * B0;
                    corner1[1].x = H0 - 0.5f * B10;
                    corner1[1].y = -0.5f * B0;
                    corner1[2].x = H0 - 0.5f * B10;
                    corner1[2].y = 0.5f * B0;
                    corner1[3].x = 0.5f * B10;
                    corner1[3].y = 0.5f * B0;
                    corner1[4].x = 0.5f * B10;
                    corner1[4].y = H10 - 0.5f * B0;
                    corner1[5].x = -0.5f * B10;
                    corner1[5].y = H10 - 0.5f * B0;
                    ang += 90;
                    oCorner1Num = 6;
                }
                else
                {
                    oCorner1Num = m_oCornerNum;
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        corner1[i].x = m_pCorner[i].x;
                        corner1[i].y = m_pCorner[i].y;

                    }
                    ang += 90;
                }
            }
            else if (type == (int)e_ColType.TypeB)
            {
                // The same test, against the 8-corner T-shape.
                if (m_oCornerNum <= 8)
                {
                    if (flag)
                    {
                        T20 = H1 - B - T2;
                    }
                    else
                    {
                        T20 = T2;
                    }
                    corner1[0].x = -0.5f * B;
                    corner1[0].y = -0.5f * B1;
                    corner1[1].x = -0.5f * B;
                    corner1[1].y = -H + 0.5f * B1;
                    corner1[2].x = 0.5f * B;
                    corner1[2].y = -H + 0.5f * B1;
                    corner1[3].x = 0.5f * B;
                    corner1[3].y = -0.5f * B1;
                    corner1[4].x = T20 + 0.5f * B;
                    corner1[4].y = -0.5f * B1;
                    corner1[5].x = T20 + 0.5f * B;
                    corner1[5].y = 0.5f * B1;
                    corner1[6].x = -H1 + T20 + 0.5f * B;
                    corner1[6].y = 0.5f * B1;
                    corner1[7].x = -H1 + T20 + 0.5f * B;
                    corner1[7].y = -0.5f * B1;
                    oCorner1Num = 8;
                }
                else
                {
                    oCorner1Num = m_oCornerNum;
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        corner1[i].x = m_pCorner[i].x;
                        corner1[i].y = m_pCorner[i].y;

                    }
                }
            }
            else if (type == (int)e_ColType.TypeC)
            {
                // The same test, against the 12-corner cross.
                if (m_oCornerNum <= 12)
                {
                    corner1[0].x = -0.5f * B;
                    corner1[0].y = -0.5f * B1;
                    corner1[1].x = -0.5f * B;
                    corner1[1].y = -T1 - 0.5f * B1;
                    corner1[2].x = 0.5f * B;
                    corner1[2].y = -T1 - 0.5f * B1;
                    corner1[3].x = 0.5f * B;
                    corner1[3].y = -0.5f * B1;
                    corner1[4].x = T2 + 0.5f * B;
                    corner1[4].y = -0.5f * B1;
                    corner1[5].x = T2 + 0.5f * B;
                    corner1[5].y = 0.5f * B1;
                    corner1[6].x = 0.5f * B;
                    corner1[6].y = 0.5f * B1;
                    corner1[7].x = 0.5f * B;
                    corner1[7].y = H - T1 - 0.5f * B1;
                    corner1[8].x = -0.5f * B;
                    corner1[8].y = H - T1 - 0.5f * B1;
                    corner1[9].x = -0.5f * B;
                    corner1[9].y = 0.5f * B1;
                    corner1[10].x = -H1 + T2 + 0.5f * B;
                    corner1[10].y = 0.5f * B1;
                    corner1[11].x = -H1 + T2 + 0.5f * B;
                    corner1[11].y = -0.5f * B1;
                    oCorner1Num = 12;
                }
                else
                {
                    oCorner1Num = m_oCornerNum;
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        corner1[i].x = m_pCorner[i].x;
                        corner1[i].y = m_pCorner[i].y;

                    }
                }
            }
            else if (type == (int)e_ColType.TypeZ)
            {
                oCorner1Num = m_oCornerNum;
                for (i = 0; i < m_oCornerNum; i++)
                {
                    corner1[i].x = m_pCorner[i].x;
                    corner1[i].y = m_pCorner[i].y;
                }
                // flag mirrors a free-form outline about the y axis. Corners 1 to n-1 are reversed
                // first with corner 0 kept, and then x is negated, so corner 0 remains the start.
                // For 6 corners the swaps are 1↔5, 2↔4 and 3 with itself.
                if (flag)
                {
                    // Floor(n/2 + 0.0001) is n/2 rounded down. For 5 corners nN is 2, which swaps
                    // 1↔4 and 2↔3 and leaves the middle corner.
                    short nN = (short)Floor(0.5f * m_oCornerNum + 0.0001f);
                    float fHan1, fHan2;
                    for (i = 0; i < nN; i++)
                    {
                        fHan1 = corner1[i + 1].x;
                        fHan2 = corner1[i + 1].y;
                        corner1[i + 1].x = corner1[m_oCornerNum - 1 - i].x;
                        corner1[i + 1].y = corner1[m_oCornerNum - 1 - i].y;
                        corner1[m_oCornerNum - 1 - i].x = fHan1;
                        corner1[m_oCornerNum - 1 - i].y = fHan2;
                    }

                    // Negating x is the mirror itself; on its own it would reverse the direction
                    // in which the outline is walked.
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        corner1[i].x = -corner1[i].x;

                    }
                }
            }

            ang = (ang - 90) * 3.1415925f / 180.0f;

            float cosRota = (float)Cos(ang);
            float sinRota = (float)Sin(ang);
            for (i = 0; i < oCorner1Num; i++)
            {
                cornerHan[i].x = corner1[i].x * cosRota - corner1[i].y * sinRota + x0;
                cornerHan[i].y = corner1[i].x * sinRota + corner1[i].y * cosRota + y0;
            }

            oCornerNum = oCorner1Num;
            for (i = 0; i < oCornerNum; i++)
            {
                pCorner[i].x = cornerHan[i].x;
                pCorner[i].y = cornerHan[i].y;
            }

            // The attributes are copied for m_oCornerNum entries, as in GetCorner.
            for (i = 0; i < m_oCornerNum; i++)
            {
                pchStretch[i] = m_pchStretch[i];
                pfStretchAngle[i] = m_pfStretchAngle[i];
                pfLcLen[i] = m_pfLcLen[i];
                pchYZFlag[i] = m_pchYZFlag[i];
            }

            // For any type, flag then reverses corners 1 to n-1 of the output, keeping corner 0,
            // and fully reverses the four attribute arrays. Reversing the corners this way turns
            // the edge from corner i to i+1 into the edge at index n-1-i, which is the index the
            // attribute swap uses. For TypeZ this second reversal undoes the first, so the output
            // keeps the stored order with x mirrored.
            if (flag)
            {
                float fHan1, fHan2;
                short nN = (short)Floor(0.5f * oCornerNum + 0.0001f);
                for (i = 0; i < nN; i++)
                {
                    fHan1 = pCorner[i + 1].x;
                    fHan2 = pCorner[i + 1].y;
                    pCorner[i + 1].x = pCorner[oCornerNum - 1 - i].x;
                    pCorner[i + 1].y = pCorner[oCornerNum - 1 - i].y;
                    pCorner[oCornerNum - 1 - i].x = fHan1;
                    pCorner[oCornerNum - 1 - i].y = fHan2;

                    chHan = pchStretch[i];
                    pchStretch[i] = pchStretch[oCornerNum - 1 - i];
                    pchStretch[oCornerNum - 1 - i] = chHan;

                    fHan = pfStretchAngle[i];
                    pfStretchAngle[i] = pfStretchAngle[oCornerNum - 1 - i];
                    pfStretchAngle[oCornerNum - 1 - i] = fHan;

                    fHan = pfLcLen[i];
                    pfLcLen[i] = pfLcLen[oCornerNum - 1 - i];
                    pfLcLen[oCornerNum - 1 - i] = fHan;

                    chHan = pchYZFlag[i];
                    pchYZFlag[i] = pchYZFlag[oCornerNum - 1 - i];
                    pchYZFlag[oCornerNum - 1 - i] = chHan;
                }
            }
        }
		
		/// <summary>
		/// Asks the graph group for this column's largest total As, which also fills the matching
		/// Uv through the ref argument, and caches both values on the column.
		/// </summary>
		public void GetCompMaxAsAndUv()
        {
            float fMaxUv = 0;    // 最大剪压比
            float fMaxAs = 0;
            fMaxAs = WStates.GraphGroup.GetMaxTotalAs(this, ref fMaxUv);
            m_fCompMaxAs = fMaxAs;
            m_fCompMaxUv = fMaxUv;
        }
		
		/// <summary>
		/// Fits the section into its table cell. It picks scaler, the drawing scale that
		/// GetXDensityAndSteel later divides by, snapped to preferred ratios. It also sets
		/// m_fShowDownRightX, the right edge of the cell, widening it when the scaled section or
		/// several items in the cell need more room.
		/// </summary>
		public void GetAColCellWidthInTable()
        {
            // This default size is kept only when a TypeZ column has no stored corners.
            float fWidth = 0.4f;
            float fHight = 0.4f;
            float fHan;

            if (type == (int)e_ColType.Rectangle)
            {
                fWidth = B;
                fHight = H;
            }
            else if (type == (int)e_ColType.TypeA)
            {
                fWidth = H;
                fHight = H1;
            }
            else if (type == (int)e_ColType.TypeZ)
            {
                // TypeZ uses the width and height of the bounding box of its stored corners.
                // fWidth1 and fWidth3 track the minimum and maximum x, and fWidth2 and fWidth4 the
                // minimum and maximum y.
                if (m_oCornerNum > 0)
                {
                    short k;

                    float fWidth1 = m_pCorner[0].x;
                    float fWidth2 = m_pCorner[0].y;
                    float fWidth3 = m_pCorner[0].x;
                    float fWidth4 = m_pCorner[0].y;

                    for (k = 1; k < m_oCornerNum; ++k)
                    {
                        if (fWidth1 > m_pCorner[k].x)
                            fWidth1 = m_pCorner[k].x;
                        if (fWidth3 < m_pCorner[k].x)
                            fWidth3 = m_pCorner[k].x;
                        if (fWidth2 > m_pCorner[k].y)
                            fWidth2 = m_pCorner[k].y;
                        if (fWidth4 < m_pCorner[k].y)
                            fWidth4 = m_pCorner[k].y;
                    }

                    fWidth = fWidth3 - fWidth1;
                    fHight = fWidth4 - fWidth2;
                }
            }
            else
            {
                // TypeB, TypeC and any other type report H1 across and H down.
                fWidth = H1;
                fHight = H;
            }
            // fHan keeps the width before the 0.4 minimum is applied, for the overflow test at the
            // end.
            fHan = fWidth;

            // Sizes under 0.4 are treated as 0.4, which limits how large small sections are drawn.
            if (fHight < 0.4f)
                fHight = 0.4f;
            if (fWidth < 0.4f)
                fWidth = 0.4f;
            // Each candidate scale lets the section fill 60% of the cell along that axis: sect for
            // the height, and DDTitlew corrected by proportion for the width. The smaller
            // candidate is kept so both fit; for example, fHight 0.8 with sect 0.1 gives 0.075.
            fHight = 0.6f * WStates.Width.DDWidth.sect / fHight;
            fWidth = 0.6f * WStates.Width.DDWidth.DDTitlew / fWidth
                     / WStates.DrawWindow.CanvasWin.proportion;
            if (fWidth > fHight)
            {
                scaler = fHight;
            }
            else
            {
                scaler = fWidth;
            }

            // When the first preferred ratio is below 10, scaler is replaced by the largest of
            // 0.05, 0.04, 0.0333 and 0.025 that is strictly smaller than it. For example, 0.045
            // becomes 0.04 and 0.03 becomes 0.025. Values at or under 0.025 stay as computed.
            if (WStates.ShowParameter.oAColPorportions[0] < 10)
            {
                if (scaler > 0.05f)
                    scaler = 0.05f;
                else if (scaler > 0.04f)
                    scaler = 0.04f;
                else if (scaler > 0.0333f)
                    scaler = 0.0333f;
                else if (scaler > 0.025f)
                    scaler = 0.025f;
            }
            else
            {
                // Otherwise the ratios are read as 1:n. The first n of 10 or more whose scale 1/n
                // is below scaler replaces it. For example, with {20, 30, 50, 100} and scaler
                // 0.04, 1/20 is not below it but 1/30 is, so scaler becomes 1/30.
                bool bTag = false;
                for (int i = 0; i < 4; i++)
                {
                    if (WStates.ShowParameter.oAColPorportions[i] >= 10 && scaler > 1.0f / WStates.ShowParameter.oAColPorportions[i])
                    {
                        scaler = 1.0f / WStates.ShowParameter.oAColPorportions[i];
                        bTag = true;
                        break;
                    }
                }
                // When no 1/n is below scaler, the fallback starts from 1/oAColPorportions[0] and
                // takes the first later ratio of 10 or more that is smaller. With {20, 30, 50,
                // 100} and scaler 0.005 the result is 1/30, so the result can be larger than the
                // fitted scale.
                if (bTag == false)
                {
                    float xHan = 0.0f;
                    xHan = 1.0f / WStates.ShowParameter.oAColPorportions[0];
                    for (int i = 1; i < 4; i++)
                    {
                        if (WStates.ShowParameter.oAColPorportions[i] >= 10 && xHan > 1.0f / WStates.ShowParameter.oAColPorportions[i])
                        {
                            xHan = 1.0f / WStates.ShowParameter.oAColPorportions[i];
                            bTag = true;
                            break;
                        }
                    }
                    scaler = xHan;
                }

            }

            // If the section drawn at this scale is wider than the cell minus a 0.02 margin, the
            // cell is stretched. The overflow, as a fraction of the width, is rounded up to a
            // quarter, one is added, and the result is capped at 2 widths. For example, width 0.1
            // and a scaled section of 0.13 give overflow 0.05 and d 0.5; 0.5·4 + 0.9 = 2.9 casts
            // to 2, so d = 1.5.
            if (fHan * scaler > WStates.Width.DDWidth.width - 0.02f)
            {
                float d = (fHan * scaler - (WStates.Width.DDWidth.width - 0.02f)) / WStates.Width.DDWidth.width;
                d = ((int)(d * 4.0f + 0.9f)) / 4.0f + 1.0f;
                if (d > 2.0f)
                    d = 2.0f;
                m_fShowDownRightX = m_fShowUpLeftX
                      + WStates.Width.DDWidth.width * d
                      * WStates.DrawWindow.CanvasWin.proportion;
            }
            else
                m_fShowDownRightX = m_fShowUpLeftX
                 + WStates.Width.DDWidth.width
                 * WStates.DrawWindow.CanvasWin.proportion;

            // Each item beyond the first in the cell adds half a cell width; for example, 3 items
            // add one full width.
            if (m_oShowNumInACell > 1)
                m_fShowDownRightX = m_fShowDownRightX + 0.5f * (m_oShowNumInACell - 1)
                 * WStates.Width.DDWidth.width * WStates.DrawWindow.CanvasWin.proportion;

        }
    }
}
