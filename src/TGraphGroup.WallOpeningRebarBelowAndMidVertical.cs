/*
 * Builds the reinforcement of a wall strip below a window opening, plus the vertical bars of a
 * middle strip, as Revit Rebar elements created for the given FamilyInstance and placed through
 * its transform. SteelWindowDownForHorn lays horizontal bar pairs on the two wall faces,
 * SteelWindowDownForVert and SteelWindowMidForVert lay vertical bars, and SteelWindowDownForPull
 * and SteelWindowDownForPull1 lay rows of ties through Draw3DWallPullSteelForMaxInterval. The
 * horizontal and tie methods split the height with the same gap rule, so each tie row sits at the
 * height of a lower horizontal pair and is given the same face-to-face width. Selected bars are
 * written into slots of the shared static TEleSteelWall.m_pDownWindowSteels, and the tie methods
 * also leave a row height in TEleSteelWall.m_fHornZ. Spacing constants given in thousandths, such
 * as 200 and 300, and diameters from GetSteelDiam are scaled by 0.001 before they are combined
 * with the coordinates.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using GsNet;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Lays horizontal bars on both faces of the strip between fZ1 and fZ2 and between fX1 and
        /// fX2. One top pair ("3a") is extended by the up-left and up-right lengths, and the lower
        /// pairs ("3b") step down to 0.06 above fZ1 and are extended by the down lengths. When
        /// iHornNo1 or iHornNo2 is not -1, it names the m_pDownWindowSteels slot that receives the
        /// y1-face top bar or the first y1-face lower bar.
        /// </summary>
        public void SteelWindowDownForHorn(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2,
            float fUpLeftLen, float fUpRightLen, float fDownLeftLen, float fDownRightLen,
            string sPostStr, int iHornNo1 = -1,
            int iHornNo2 = -1)
        {
            // The direct cast throws InvalidCastException when pEle is not a FamilyInstance, so
            // callers must pass one.
            FamilyInstance pFamily = (FamilyInstance) (pEle);

            float fB = fWallB;
            float fH = fZ2 - fZ1;
            float fL = fX2 - fX1;

            Rebar ppRebar;

            float x1;
            float x2;
            int i;

            // A strip narrower or lower than 0.01 produces no bars and leaves the slots untouched.
            if (fL < 0.01f)
            {
                return;
            }

            if (fH < 0.01f)
            {
                return;
            }

            float fMiddleX = 0.5f * (fX1 + fX2);
            float fMiddleZ = fZ1;

            Transform pTransform = pFamily.GetTransform();
            float fDistToEdge = TEleSteelWall.m_fDistToEdge;

            // Every bar in this method is created with the shape looked up under the name "01".
            RebarShape pHookShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");


            TCell targetValue = null;
            sbyte vertSteelDiam = 8;
            float vertDiam = GetSteelDiam(vertSteelDiam, 3);
            sbyte reinsteelDiam = 16;
            // reinsteelDiam keeps its default of 16. It changes only when TransSteel accepts the
            // wall column steel string and returns a cell of type STEEL_REBAR. In that case
            // SizeToStates runs on the cell first, and the diameter is then read from the global
            // Parameter.Steel state.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref targetValue, true))
            {
                if (targetValue != null)
                {
                    targetValue.SizeToStates();
                    if (targetValue.GetCellType() == (int) E_WindowObjectType.STEEL_REBAR)
                    {
                        reinsteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }

            float diamRein = GetSteelDiam(reinsteelDiam, 3);


            sbyte hornSteelDiam = 8;
            float hornDiam = GetSteelDiam(hornSteelDiam, 3);

            sbyte tieSteelDiam = 6;
            float tieDiam = GetSteelDiam(tieSteelDiam, 3);


            //计算水平钢筋根数;
            short fHornGap = 300;
            // Strips lower than 0.89 use a 200 gap instead of 300. The tie methods use the same
            // rule, which keeps their rows level with these bars.
            if (fH < 0.89f)
            {
                fHornGap = 200;
            }

            int iNum = 0;

            // The usable height loses 0.04 at the top, where the top pair sits, and 0.06 at the
            // bottom, where the lowest pair lands. iNum counts the whole gaps that fit, and the
            // 0.001 subtraction pushes an exact multiple down by one. For example, fH = 1.0 gives
            // a chord of 0.9 and a gap of 0.3, so iNum = (int)(2.999) = 2.
            float fChordLen = fH - 0.04f - 0.06f;
            iNum = (int) (fChordLen / (fHornGap * 0.001f) - 0.001f);
            if (iNum < 1)
            {
                iNum = 1;
            }

            // fHornX[k] is the drop from one bar level to the next, and fHornX[0] is half of what
            // the full gaps leave over. Once iNum comes from the division rather than the clamp,
            // that half lies between half a gap and a whole gap.
            float[] fHornX = new float[iNum + 1];
            fHornX[0] = 0.5f * (fChordLen - fHornGap * 0.001f * (iNum - 1));
            // This branch is reached only when the chord is about one gap or less, so the count
            // was clamped to 1. The whole chord then becomes a single drop, and iNum becomes 0.
            // For example, fH = 0.25 gives a gap of 0.2 and a chord of 0.15, so fHornX[0] becomes
            // 0.15 and only one lower pair is drawn, at fZ1 + 0.06.
            if (fHornX[0] <= 0.5f * fHornGap * 0.001f)
            {
                fHornX[0] *= 2;
                iNum--;
                for (i = 1;
                    i < iNum - 1 + 2;
                    i++)
                {
                    fHornX[i] = fHornGap * 0.001f;
                }
            }
            else
            {
                // The leftover is split into two equal first drops, followed by full gaps, so the
                // drops add up to the chord. For fH = 1.0 this gives fHornX = {0.3, 0.3, 0.3},
                // which puts the lower pairs at fZ1 + 0.66, 0.36 and 0.06.
                fHornX[1] = fHornX[0];
                for (i = 2;
                    i < iNum - 1 + 2;
                    i++)
                {
                    fHornX[i] = fHornGap * 0.001f;
                }
            }

            // The top pair sits 0.04 below fZ2, and the lower levels are measured down from this
            // same height.
            float curZ = fZ1 + fH - 0.04f;
            // The top pair uses a bar type for diameter 10, and the lower pairs use hornSteelDiam,
            // which is 8.
            RebarBarType rebarTypeHorn = GetRebarBarType(3, 10);
            RebarBarType rebarTypeHorn1 = GetRebarBarType(3, hornSteelDiam);

            //Curve 上部水平筋从梁端开始绘制
            float fUpStartX = fX1 - fUpLeftLen;
            // fMiddleX - 0.5 * fL equals fX1, so the top bars run from fX1 - fUpLeftLen to fX2 +
            // fUpRightLen.
            x1 = fMiddleX - 0.5f * fL - fUpLeftLen;
            x2 = fMiddleX + 0.5f * fL + fUpRightLen;
            // y1 and y2 are symmetric about the wall centre line. Their separation, fB - 0.07 +
            // (vertDiam + hornDiam) * 0.001, is the same value the tie methods pass as the tie
            // width.
            float y1 = -0.5f * fB + 0.035f - 0.5f * vertDiam * 0.001f - 0.5f * hornDiam * 0.001f;
            float y2 = 0.5f * fB - 0.035f + 0.5f * vertDiam * 0.001f + 0.5f * hornDiam * 0.001f;

            // Only the y1-face bar of the top pair is recorded, and only when a slot index was
            // supplied.
            ppRebar = Create_reber_Byline(pTransform, x1, y1, curZ, x2, y1, curZ, pEle, pTransform.BasisY,
                m_activeUIDocument.Document,
                pHookShape, rebarTypeHorn, null, null, "水平分布筋", "3a" + sPostStr);
            if (iHornNo1 != -1)
            {
                TEleSteelWall.m_pDownWindowSteels[iHornNo1] = ppRebar;
            }

            ppRebar = Create_reber_Byline(pTransform, x1, y2, curZ, x2, y2, curZ, pEle, pTransform.BasisY,
                m_activeUIDocument.Document,
                pHookShape, rebarTypeHorn, null, null, "水平分布筋",
                "3a" + sPostStr);


            // The loop draws iNum pairs, each one drop below the previous level. The first y1-face
            // bar of this loop is the one stored in slot iHornNo2.
            curZ = fZ1 + fH - 0.04f;
            for (i = 0; i < iNum + 2 - 2; i++)
            {
                curZ -= fHornX[i];
                ppRebar = Create_reber_Byline(pTransform, fMiddleX - 0.5f * fL - fDownLeftLen, y1, curZ,
                    fMiddleX + 0.5f * fL + fDownRightLen, y1, curZ, pEle, pTransform.BasisY,
                    m_activeUIDocument.Document,
                    pHookShape, rebarTypeHorn1, null, null, "水平分布筋", "3b" + sPostStr);
                if (i == 0 && iHornNo2 != -1)
                {
                    TEleSteelWall.m_pDownWindowSteels[iHornNo2] = ppRebar;
                }

                ppRebar = Create_reber_Byline(pTransform, fMiddleX - 0.5f * fL - fDownLeftLen, y2, curZ,
                    fMiddleX + 0.5f * fL + fDownRightLen, y2, curZ, pEle, pTransform.BasisY,
                    m_activeUIDocument.Document,
                    pHookShape, rebarTypeHorn1, null, null, "水平分布筋",
                    "3b" + sPostStr);
            }

            // After the loop, i equals iNum, so this last drop lands the final pair at fZ1 + 0.06.
            // The method therefore draws iNum + 1 lower pairs, counted after any decrement in the
            // clamped branch.
            curZ -= fHornX[i];
            ppRebar = Create_reber_Byline(pTransform, fMiddleX - 0.5f * fL - fDownLeftLen, y1, curZ,
                fMiddleX + 0.5f * fL + fDownRightLen, y1, curZ, pEle, pTransform.BasisY,
                m_activeUIDocument.Document,
                pHookShape, rebarTypeHorn1, null, null, "水平分布筋", "3b" + sPostStr);
            ppRebar = Create_reber_Byline(pTransform, fMiddleX - 0.5f * fL - fDownLeftLen, y2, curZ,
                fMiddleX + 0.5f * fL + fDownRightLen, y2, curZ, pEle, pTransform.BasisY,
                m_activeUIDocument.Document,
                pHookShape, rebarTypeHorn1, null, null, "水平分布筋", "3b" + sPostStr);
        }
        /// <summary>
        /// 洞口下侧拉筋
        /// </summary>
        /// <param name="pEle"></param>
        /// <param name="fWallB"></param>
        /// <param name="fZ1"></param>
        /// <param name="fZ2"></param>
        /// <param name="fX1"></param>
        /// <param name="fX2"></param>
        /// <param name="fXX1"></param>
        /// <param name="fXX2"></param>
        /// <param name="sPostStr"></param>
        public void SteelWindowDownForPull(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2,
            float fXX1, float fXX2,
            string sPostStr)
        {
            // Draws rows of ties across the strip at the heights of the lower horizontal pairs.
            // Along each row, tie candidates are the vertical bar positions in three stretches,
            // split at fXX1 + 0.025 and fXX2 - 0.025. A row drawn inside the level loop records
            // its first left tie in slot 3 and stores its height in m_fHornZ.
            FamilyInstance pFamily = (FamilyInstance) (pEle);

            float fB = fWallB;
            float fH = fZ2 - fZ1;
            float fL = fX2 - fX1;

            if (fL < 0.01f)
            {
                return;
            }

            if (fH < 0.01f)
            {
                return;
            }

            float fMiddleX = 0.5f * (fX1 + fX2);
            float fMiddleZ = fZ1;
            int i;

            Transform pTransform = pFamily.GetTransform();
            float fDistToEdge = TEleSteelWall.m_fDistToEdge;
            RebarShape pHookShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");


            TCell targetValue = null;
            short vertIntervalSteel = 200;
            short pullInterval = 600;
            sbyte vertSteelDiam = 8;
            float diamVert = GetSteelDiam(vertSteelDiam, 3);
            sbyte reinsteelDiam = 16;
            sbyte hornSteelDiam = 8;


            sbyte tieSteelDiam = 6;

            // The diameter lookup follows the same rule as in SteelWindowDownForHorn: it stays 16
            // unless a STEEL_REBAR cell comes back.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref targetValue, true))
            {
                if (targetValue != null)
                {
                    targetValue.SizeToStates();
                    if (targetValue.GetCellType() == (int) E_WindowObjectType.STEEL_REBAR)
                    {
                        reinsteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }

            float diamRein = GetSteelDiam(reinsteelDiam, 3);

            //计算加强筋根数；
            //左边纵筋
            int iLeftNum = (int) ((fXX1 + 0.025f - fX1) / (0.001f * vertIntervalSteel) - 0.001f);
            //中间
            int iCenterNum = (int) ((fXX2 - 0.025f - fXX1 - 0.025f) / (0.001f * vertIntervalSteel) - 0.001f);
            //右边
            int iRightNum = (int) ((fX2 - fXX2 + 0.025f) / (0.001f * vertIntervalSteel) - 0.001f);
            float fPullX = fXX1;

            // iLeftNum, iCenterNum and iRightNum count 200-spaced bars in each stretch, with the
            // same minus-0.001 rounding as above. iMidNum is iLeftNum + ceil(iCenterNum / 2) + 1,
            // the index where the helper's left sweep stops. For fX1 = 0, fXX1 = 0.5, fXX2 = 1.5
            // and fX2 = 2.0, the counts are 2, 4 and 2, and iMidNum is 5.
            int iMidNum = iLeftNum + (int) (0.5f * iCenterNum + 0.6f) + 1;
            // The array holds the bar positions plus five extra entries. Four of these are used:
            // the leading zero and the three fixed points at fXX1 + 0.025, fXX2 - 0.025 and fX2.
            // After filling, iCtr holds the count of entries used.
            int iNum = iLeftNum + iCenterNum + iRightNum + 1 + 2 + 2;
            float[] fHornX = new float[iNum];
            int iCtr = 0;

            float sideHornDist = fB - 0.07f;
            float fHornDist = 0.5f * (0.03f + fH - 0.04f + 0.01f);


            RebarBarType rebarTypeHorn = GetRebarBarType(3, 8);
            float temp;

            // Each fHornX entry is the distance from the previous point, starting from fX1. The
            // helper adds these entries to fStartPos and subtracts them from fEndPos to walk the
            // positions.
            temp = fX1;
            fMiddleX = 0.5f * (fXX1 + 0.025f + fX1);
            fHornX[iCtr] = 0;
            iCtr++;
            float fPt;
            for (i = 0; i < iLeftNum; i++)
            {
                // The bars of a stretch are centred on its midpoint at 200 spacing. With the
                // example above, the left bars land at 0.1625 and 0.3625, so fHornX begins {0,
                // 0.1625, 0.2, 0.1625}.
                fPt = fMiddleX - 0.5f * (iLeftNum - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                fHornX[iCtr] = fPt - temp;
                iCtr++;
                temp = fPt;
            }

            fPt = fXX1 + 0.025f;
            fHornX[iCtr] = fPt - temp;
            iCtr++;
            temp = fPt;
            fMiddleX = 0.5f * (fXX1 + fXX2);
            for (i = 0; i < iCenterNum; i++)
            {
                fPt = fMiddleX - 0.5f * (iCenterNum - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                fHornX[iCtr] = fPt - temp;
                iCtr++;
                temp = fPt;
            }

            fPt = fXX2 - 0.025f;
            fHornX[iCtr] = fPt - temp;
            iCtr++;
            temp = fPt;
            fMiddleX = 0.5f * (fXX2 - 0.025f + fX2);
            for (i = 0; i < iRightNum; i++)
            {
                fPt = fMiddleX - 0.5f * (iRightNum - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                fHornX[iCtr] = fPt - temp;
                iCtr++;
                temp = fPt;
            }

            fPt = fX2;
            fHornX[iCtr] = fPt - temp;
            iCtr++;

            //计算水平钢筋根数;
            short fHornGap = 300;
            // The gap rule and the level split below repeat those of SteelWindowDownForHorn
            // exactly, so each tie row lands at the height of a lower horizontal pair.
            if (fH < 0.89f)
            {
                fHornGap = 200;
            }

            short pullHornGap = 600;
            float hornDiam = GetSteelDiam(hornSteelDiam, 3);
            float tieDiam = GetSteelDiam(tieSteelDiam, 3);

            int iNumHorn = 0;

            float fChordLen = fH - 0.04f - 0.06f;
            iNumHorn = (int) (fChordLen / (fHornGap * 0.001f) - 0.001f);
            if (iNumHorn < 1)
            {
                iNumHorn = 1;
            }

            float[] fHornXt = new float[iNumHorn + 1];
            fHornXt[0] = 0.5f * (fChordLen - fHornGap * 0.001f * (iNumHorn - 1));
            if (fHornXt[0] <= 0.5f * fHornGap * 0.001f)
            {
                fHornXt[0] *= 2;
                iNumHorn--;
                for (i = 1;
                    i < iNumHorn - 1 + 2;
                    i++)
                {
                    fHornXt[i] = fHornGap * 0.001f;
                }
            }
            else
            {
                fHornXt[1] = fHornXt[0];
                for (i = 2;
                    i < iNumHorn - 1 + 2;
                    i++)
                {
                    fHornXt[i] = fHornGap * 0.001f;
                }
            }


            // A new tie row, or a new tie along a row, is forced once the accumulated distance
            // passes 0.6.
            float pullMaxDist = pullHornGap * 0.001f;
            float fPullDist = 0;

            float curZ = fZ1 + fH - 0.04f;
            float curX = 0;

            fHornDist = 0;

            fHornDist = fZ1 + fH - 0.04f;

            RebarBarType rebarTypeHorn2 = GetRebarBarType(3, 10);
            RebarBarType rebarTypeHorn3 = GetRebarBarType(3, hornSteelDiam);
            RebarBarType rebarTypePull1 = GetRebarBarType(3, tieSteelDiam);


            float x1 = fX1;
            float x2 = fX2;

            fHornDist = fZ1 + fH - 0.04f;
            // The tie width equals the distance between the two horizontal bar faces in
            // SteelWindowDownForHorn.
            sideHornDist = fB - 0.07f + diamVert * 0.001f + hornDiam * 0.001f;

            bool bHorn = false;
            // The loop visits the same levels as the lower-pair loop in SteelWindowDownForHorn.
            // Because a skipped level always forces a row at the next level, and one gap of 200 or
            // 300 never pushes the running distance past 0.601, rows are drawn at levels 0, 2, 4
            // and so on.
            for (i = 0; i < iNumHorn - 1 + 2 - 1; i++)
            {
                fHornDist -= fHornXt[i];
                if (i == 0 || fPullDist + 0.001f * fHornGap > pullMaxDist + 0.001f || false == bHorn)
                {
                    Draw3DWallPullSteelForMaxInterval(x1, x2, pTransform, fHornDist, sideHornDist, iCtr, iMidNum,
                        fHornX, pullMaxDist, diamVert, vertIntervalSteel, hornDiam, tieDiam, pEle, pHookShape,
                        rebarTypePull1, "拉筋",
                        "3L" + sPostStr, iCoef: 5, bBottom: false, iPullNum: 3);
                    // m_fHornZ ends up holding the height of the last row drawn inside the loop.
                    TEleSteelWall.m_fHornZ = fHornDist;
                    fPullDist = 0;
                    bHorn = true;
                }
                else
                {
                    bHorn = false;
                }

                fPullDist += 0.001f * fHornGap;
            }

            // The bottom level adds its own drop to the running distance. It gets a row when that
            // distance plus 0.1 exceeds the maximum, or when the level above was skipped. This row
            // is drawn without a slot index, so it records nothing.
            fHornDist -= fHornXt[i];
            fPullDist += fHornXt[i];
            if (fPullDist + 0.100f > pullMaxDist + 0.001f || false == bHorn)
            {
                Draw3DWallPullSteelForMaxInterval(x1, x2, pTransform, fHornDist, sideHornDist, iCtr, iMidNum, fHornX,
                    pullMaxDist, diamVert, vertIntervalSteel, hornDiam, tieDiam, pEle, pHookShape, rebarTypePull1,
                    "拉筋", "3L" + sPostStr,
                    iCoef: 5, bBottom: false);
                fPullDist = 0;
            }
        }

        /// <summary>
        /// A variant of SteelWindowDownForPull with two stretches, [fX1, fX2] and [fXX1, fXX2],
        /// ordered by comparing their midpoints. Depending on that order, every tie candidate is
        /// visited by the helper's left sweep or by its right sweep. bLeft selects slot 3 or slot
        /// 11 for the first recorded tie.
        /// </summary>
        public void SteelWindowDownForPull1(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2,
            float fXX1,
            float fXX2,
            string sPostStr = "", bool bLeft = true)
        {
            FamilyInstance pFamily = (FamilyInstance) (pEle);

            float fB = fWallB;
            float fH = fZ2 - fZ1;
            float fL = fX2 - fX1;

            if (fL < 0.01f)
            {
                return;
            }

            if (fH < 0.01f)
            {
                return;
            }

            float fMiddleX = 0.5f * (fX1 + fX2);
            float fMiddleZ = fZ1;
            int i;

            Transform pTransform = pFamily.GetTransform();
            float fDistToEdge = TEleSteelWall.m_fDistToEdge;

            RebarShape pHookShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            TCell targetValue = null;
            sbyte vertSteelDiam = 8, hornSteelDiam = 8, tieSteelDiam = 6;
            short vertIntervalSteel = 200;
            short pullInterval = 600;
            float diamVert = GetSteelDiam(vertSteelDiam, 3);
            sbyte reinsteelDiam = 16;


            // This diameter lookup follows the same STEEL_REBAR rule as the other methods; 16
            // remains otherwise.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref targetValue, true))
            {
                if (targetValue != null)
                {
                    targetValue.SizeToStates();
                    if (targetValue.GetCellType() == (int) E_WindowObjectType.STEEL_REBAR)
                    {
                        reinsteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }

            float diamRein = GetSteelDiam(reinsteelDiam, 3);


            int ix1 = 0;

            // Unlike SteelWindowDownForPull, these counts carry no 0.025 offsets. Each count is
            // the whole 200 spans in its stretch, minus one on an exact multiple.
            int iSideNum = (int) ((fX2 - fX1) / (0.001f * vertIntervalSteel) - 0.001f);
            int x3 = ix1 + iSideNum;

            int x12 = (int) ((fXX2 - fXX1) / (0.001f * vertIntervalSteel) - 0.001f);

            // The array is sized from iSideNum and x12 plus five. At most three fixed entries and
            // the leading zero are written.
            float[] fHornX = new float[x3 + x12 + 1 + 2 + 2];
            int iCtr = 0;
            float sideHornDist = fB - 0.07f;
            float fHornDist;
            float curX;
            float fPullX = fXX1;

            fHornDist = 0.5f * (0.03f + fH - 0.04f + 0.01f);
            RebarBarType rebarTypeHorn1 = GetRebarBarType(3, 8);
            float temp;


            // Comparing the sums compares the midpoints of the two stretches. When [fX1, fX2] lies
            // left, the entries run from fX1 through fX2 to fXX2. Otherwise they run from fXX1
            // through fXX2 to fX2.
            if (fX1 + fX2 < fXX1 + fXX2)
            {
                temp = fX1;
                fMiddleX = 0.5f * (fX2 + fX1);
                fHornX[iCtr] = 0;
                iCtr++;
                for (i = 0;
                    i < iSideNum;
                    i++)
                {
                    curX = fMiddleX - 0.5f * (iSideNum - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                    fHornX[iCtr] = curX - temp;
                    iCtr++;
                    temp = curX;
                }

                curX = fX2;
                fHornX[iCtr] = curX - temp;
                iCtr++;
                temp = curX;
                fMiddleX = 0.5f * (fXX1 + fXX2);
                for (i = 0;
                    i < x12;
                    i++)
                {
                    curX = fMiddleX - 0.5f * (x12 - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                    fHornX[iCtr] = curX - temp;
                    iCtr++;
                    temp = curX;
                }

                curX = fXX2;
                fHornX[iCtr] = curX - temp;
                iCtr++;

                // Setting iMidNum to iCtr stops the helper's left sweep from breaking early, so it
                // walks every entry from fX1 and its right sweep does nothing.
                x3 = iCtr;
            }
            else
            {
                temp = fXX1;
                fMiddleX = 0.5f * (fXX2 + fXX1);
                fHornX[iCtr] = 0;
                iCtr++;
                for (i = 0;
                    i < x12;
                    i++)
                {
                    curX = fMiddleX - 0.5f * (x12 - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                    fHornX[iCtr] = curX - temp;
                    iCtr++;
                    temp = curX;
                }

                curX = fXX2;
                fHornX[iCtr] = curX - temp;
                iCtr++;
                temp = curX;
                fMiddleX = 0.5f * (fX1 + fX2);
                for (i = 0;
                    i < iSideNum;
                    i++)
                {
                    curX = fMiddleX - 0.5f * (iSideNum - 1) * 0.001f * vertIntervalSteel + 0.001f * vertIntervalSteel * i;
                    fHornX[iCtr] = curX - temp;
                    iCtr++;
                    temp = curX;
                }

                curX = fX2;
                fHornX[iCtr] = curX - temp;
                iCtr++;
                // With iMidNum 0, the left sweep stops after the zero entry, and the right sweep
                // walks every entry back from fX2. This keeps the positions consistent even though
                // the entries start at fXX1.
                x3 = 0;
            }

            //计算水平钢筋根数;
            short fHornGap = 300;
            if (fH < 0.89f)
            {
                fHornGap = 200;
            }

            short pullHornGap = 600;
            float hornDiam = GetSteelDiam(hornSteelDiam, 3);
            float tieDiam = GetSteelDiam(tieSteelDiam, 3);

            int iNumHorn = 0;

            float fChordLen = fH - 0.04f - 0.06f;
            iNumHorn = (int) (fChordLen / (fHornGap * 0.001f) - 0.001f);
            if (iNumHorn < 1)
            {
                iNumHorn = 1;
            }

            float[] fHornXt = new float[iNumHorn + 1];
            fHornXt[0] = 0.5f * (fChordLen - fHornGap * 0.001f * (iNumHorn - 1));
            if (fHornXt[0] <= 0.5f * fHornGap * 0.001f)
            {
                fHornXt[0] *= 2;
                iNumHorn--;
                for (i = 1;
                    i < iNumHorn - 1 + 2;
                    i++)
                {
                    fHornXt[i] = fHornGap * 0.001f;
                }
            }
            else
            {
                fHornXt[1] = fHornXt[0];
                for (i = 2;
                    i < iNumHorn - 1 + 2;
                    i++)
                {
                    fHornXt[i] = fHornGap * 0.001f;
                }
            }

            float pullMaxDist = pullHornGap * 0.001f;
            float fPullDist = 0;
            fHornDist = 0;

            int iMidNum = x3;

            fHornDist = fZ1 + fH - 0.04f;

            RebarBarType rebarTypeHorn2 = GetRebarBarType(3, 10);
            RebarBarType rebarTypeHorn = GetRebarBarType(3, hornSteelDiam);
            RebarBarType rebarTypePull = GetRebarBarType(3, tieSteelDiam);

            int iPullNum = -1;
            // Inside the loop, bLeft stores the first tie of the left sweep in slot 3, and
            // otherwise the first tie of the right sweep in slot 11.
            if (bLeft)
            {
                iPullNum = 3;
            }
            else
            {
                iPullNum = 11;
            }

            float x1 = fX1;
            float x2 = fX2;
            fHornDist = fZ1 + fH - 0.04f;
            sideHornDist = fB - 0.07f + diamVert * 0.001f + hornDiam * 0.001f;
            bool bHorn = false;
            // Row placement follows the same every-other-level rule as SteelWindowDownForPull, and
            // the bottom row again records no slot.
            for (i = 0; i < iNumHorn - 1 + 2 - 1; i++)
            {
                fHornDist -= fHornXt[i];
                if (i == 0 || fPullDist + 0.001f * fHornGap > pullMaxDist + 0.001f || false == bHorn)
                {
                    Draw3DWallPullSteelForMaxInterval(x1, x2, pTransform, fHornDist, sideHornDist, iCtr, iMidNum,
                        fHornX, pullMaxDist, diamVert,
                        vertIntervalSteel, hornDiam, tieDiam, pEle, pHookShape, rebarTypePull, "拉筋",
                        "3L" + sPostStr, iCoef: 5, bBottom: false, iPullNum: iPullNum, bLeft: bLeft);
                    TEleSteelWall.m_fHornZ = fHornDist;
                    fPullDist = 0;
                    bHorn = true;
                }
                else
                {
                    bHorn = false;
                }

                fPullDist += 0.001f * fHornGap;
            }

            fHornDist -= fHornXt[i];
            fPullDist += fHornXt[i];
            if (fPullDist + 0.100f > pullMaxDist + 0.001f || false == bHorn)
            {
                Draw3DWallPullSteelForMaxInterval(x1, x2, pTransform, fHornDist, sideHornDist, iCtr, iMidNum, fHornX,
                    pullMaxDist, diamVert, vertIntervalSteel,
                    hornDiam, tieDiam, pEle, pHookShape, rebarTypePull, "拉筋", "3L" + sPostStr, iCoef: 5, bBottom: false, iPullNum: -1,
                    bLeft: bLeft);
                fPullDist = 0;
            }
        }

        /// <summary>
        /// Places one row of ties at height z, walking candidate positions given as successive
        /// distances in fHornX. It sweeps from fStartPos up to index iMidNum and from fEndPos back
        /// down to that index, then adds one closing tie when the two sweeps leave too wide a gap.
        /// iPullNum and bLeft pick which sweep may fill an empty m_pDownWindowSteels slot.
        /// </summary>
        public void Draw3DWallPullSteelForMaxInterval(float fStartPos, float fEndPos, Transform pTransform,
            float z, float fTempB, int iNum,
            int iMidNum,
            float[] fHornX, float fPullMaxDist,
            float fDiamForVert,
            short oIntervalForVert,
            float fDiamForHorn,
            float fDiamForPull,
            Element pEle, RebarShape barshape, RebarBarType bartypeForPull, string name,
            string sSteelNo = "", int iCoef = 5, bool bBottom = false, int iPullNum = -1, bool bLeft = true)
        {
            // Every tie in the row is drawn with the direction -BasisZ + BasisX of the family
            // transform.
            XYZ vDir = -pTransform.BasisZ + pTransform.BasisX;

            int i, j;
            float fSumFirst = 0;
            float fSumLast;
            float curX = fStartPos;

            // bPull starts true, so index 0, with a distance of 0, is skipped and the next
            // position always gets a tie. After that, a tie is drawn when the running distance
            // passes the maximum or when the previous position was skipped. With spacings of 0.2
            // or less, this places a tie at every second position.
            bool bPull = true;
            for (i = 0; i < iNum; i++)
            {
                curX += fHornX[i];
                fSumFirst += fHornX[i];
                if (fSumFirst > fPullMaxDist + 0.001f || false == bPull)
                {
                    Rebar pRebar = Draw3DWallPullSteel(pTransform, curX, 0, z, fTempB, fDiamForVert, fDiamForHorn,
                        fDiamForPull, pEle,
                        vDir, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef,
                        false, bBottom);
                    // The distance restarts at one vertical interval, not at zero, so one skipped
                    // spacing brings it to about 0.4, still below the 0.6 limit.
                    fSumFirst = 0.001f * oIntervalForVert;
                    if (iPullNum >= 0)
                    {
                        // Only an empty slot is filled. Across the repeated calls from the level
                        // loops, the slot keeps the first tie of the first row that reaches it.
                        if (bLeft && null == TEleSteelWall.m_pDownWindowSteels[iPullNum])
                        {
                            TEleSteelWall.m_pDownWindowSteels[iPullNum] = pRebar;
                        }
                    }

                    bPull = true;
                }
                else
                {
                    bPull = false;
                }

                // After a break, i equals iMidNum. When the loop runs out instead, i equals iNum,
                // and the right sweep below does not run.
                if (i >= iMidNum)
                    break;
            }

            bPull = true;
            fSumLast = 0;
            curX = fEndPos;
            // This sweep mirrors the first one from fEndPos. It tests the position before stepping
            // back, so the end point itself is skipped and the next position inward always gets a
            // tie.
            for (j = iNum - 1; j > i; j--)
            {
                fSumLast += fHornX[j];
                if (fSumLast > (fPullMaxDist + 0.001f) || false == bPull)
                {
                    Rebar pSReBar = Draw3DWallPullSteel(pTransform, curX, 0, z, fTempB, fDiamForVert, fDiamForHorn,
                        fDiamForPull, pEle,
                        vDir, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef,
                        false, bBottom);
                    fSumLast = 0.001f * oIntervalForVert;
                    if (iPullNum >= 0 && !bLeft)
                    {
                        if (null == TEleSteelWall.m_pDownWindowSteels[iPullNum])
                        {
                            TEleSteelWall.m_pDownWindowSteels[iPullNum] = pSReBar;
                        }
                    }

                    bPull = true;
                }
                else
                {
                    bPull = false;
                }

                curX -= fHornX[j];
            }

            // This branch runs when the distances left open at both inner ends add up to more than
            // 0.6 plus one interval. After the right sweep, j equals i and curX sits at position
            // i, so the closing tie lands one position before the index where the left sweep
            // stopped.
            if (fSumFirst + fSumLast > fPullMaxDist + 0.001f * oIntervalForVert)
            {
                curX -= fHornX[(j + i) / 2];
                Rebar pRebar = Draw3DWallPullSteel(pTransform, curX, 0, z, fTempB, fDiamForVert, fDiamForHorn,
                    fDiamForPull, pEle,
                    vDir, m_activeUIDocument.Document, barshape, bartypeForPull, null, null, name, sSteelNo, iCoef,
                    false, bBottom);
            }
        }

        /// <summary>
        /// Draws 200-spaced vertical bars ("3c") centred across the strip. bLeft stores the first
        /// bar in slot 2, and otherwise the last bar goes in slot 8.
        /// </summary>
        public void SteelWindowDownForVert(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2,
            bool bLeft,
            string sPostStr)
        {
            FamilyInstance pFamily = (FamilyInstance) (pEle);

            float fB = fWallB;
            float fH = fZ2 - fZ1;
            float fL = fX2 - fX1;

            Rebar ppRebar;

            if (fL < 0.01f)
            {
                return;
            }

            if (fH < 0.01f)
            {
                return;
            }

            float fMiddleX = 0.5f * (fX1 + fX2);

            Transform pTransform = pFamily.GetTransform();
            float fDistToEdge = TEleSteelWall.m_fDistToEdge;

            RebarShape pHookShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");


            TCell targetValue = null;
            sbyte vertSteelDiam = 8;
            float fDiamVert = GetSteelDiam(vertSteelDiam, 3);
            sbyte reinsteelDiam = 16;
            // As in the other methods, the diameter lookup leaves 16 unless a STEEL_REBAR cell is
            // returned.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref targetValue, true))
            {
                if (targetValue != null)
                {
                    targetValue.SizeToStates();
                    if (targetValue.GetCellType() == (int) E_WindowObjectType.STEEL_REBAR)
                    {
                        reinsteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }

            //计算加强筋根数；
            int fCal;
            int reinCount;

            float fDiamRein = GetSteelDiam(reinsteelDiam, 3);

            short interval = 200;
            // The bar count is the whole 200 spans in the width, minus one on an exact multiple.
            // For example, fL = 1.0 gives 4 bars at fX1 + 0.2, 0.4, 0.6 and 0.8. A width under 0.2
            // gives no bars, and the slots are not written.
            fCal = (int) (fL / (0.001f * interval) - 0.001f);
            reinCount = fCal;
            float fPullX = fX1;

            // The constants cancel out, so fHornDist is exactly half of fH and fTempZ is fH -
            // 0.06.
            float fHornDist = 0.5f * (0.03f + fH - 0.04f + 0.01f);

            float sideHornDist = fB - 0.07f;
            float fTempZ = fH - 0.04f + 0.01f - 0.03f;
            RebarBarType rebarTypeHorn1 = GetRebarBarType(3, 8);

            for (int i = 0; i < reinCount; i++)
            {
                float fPt;
                fPt = fMiddleX - 0.5f * (reinCount - 1) * 0.001f * interval + 0.001f * interval * i;
                ppRebar = Draw3DWindowDown(pTransform, fPt, 0, fHornDist, sideHornDist, fTempZ, fDiamVert, pEle,
                    m_activeUIDocument.Document, rebarTypeHorn1, "竖向分布筋", "3c" + sPostStr);
                // Slot 2 and slot 8 are each written only when the loop reaches the matching bar,
                // so a zero count leaves both untouched.
                if (bLeft && 0 == i)
                {
                    TEleSteelWall.m_pDownWindowSteels[2] = ppRebar;
                }

                if (!bLeft && reinCount - 1 == i)
                {
                    TEleSteelWall.m_pDownWindowSteels[8] = ppRebar;
                }
            }
        }

        /// <summary>
        /// Draws cranked vertical bars ("3cM") on both faces of a middle strip: one bar at fX1, one
        /// at fX2, and reinCount 200-spaced bars centred between them. The crank sits around the
        /// height fZ2 - fBeamH. The last interior bar on the positive face goes into slot 10.
        /// </summary>
        public void SteelWindowMidForVert(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2,
            float fBeamH)
        {
            FamilyInstance pFamily = (FamilyInstance) (pEle);

            float fB = fWallB;
            float fH = fZ2 - fZ1;
            float fL = fX2 - fX1;

            Rebar ppRebar;

            if (fL < 0.01f)
            {
                return;
            }

            if (fH < 0.01f)
            {
                return;
            }

            float fMiddleX = 0.5f * (fX1 + fX2);

            Transform pTransform = pFamily.GetTransform();
            float fDistToEdge = TEleSteelWall.m_fDistToEdge;

            RebarShape pHookShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");


            TCell targetValue = null;
            sbyte vertSteelDiam = 8;
            float fDiamVert = GetSteelDiam(vertSteelDiam, 3);
            sbyte reinsteelDiam = 16;

            // The diameter is looked up with the same STEEL_REBAR rule; otherwise the default of
            // 16 stays.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref targetValue, true))
            {
                if (targetValue != null)
                {
                    targetValue.SizeToStates();
                    if (targetValue.GetCellType() == (int) E_WindowObjectType.STEEL_REBAR)
                    {
                        reinsteelDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }

            float fDiamRein = GetSteelDiam(reinsteelDiam, 3);

            short interval = 200;
            // The interior count follows the same 200-span rule as SteelWindowDownForVert. The
            // bars at fX1 and fX2 are drawn whether or not any interior bars fit.
            int reinCount = (int) (fL / (0.001f * interval) - 0.001f);
            float fPullX = fX1;
            float sideHornDist = fB - 0.07f;
            RebarBarType rebarTypeHorn1 = GetRebarBarType(3, 8);


            #region 垂直分布筋

            // Each bar is a four-point polyline. The two converted plan values and the converted
            // height go into XYZ's X, Y and Z, in that order.
            float curX = fX1;

            List<XYZ> temp = new List<XYZ>();
            double z = 0, y = 0;
            double x = 0;
            //底左侧    
            UserToDevice(curX, 0.5f * sideHornDist, ref y, ref z);
            // The lower leg rises from 0.03 to 0.05 below fZ2 - fBeamH, on the line half of
            // sideHornDist from the centre.
            UserToDevice(0.03f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fZ2 - fBeamH - 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            //右侧上点                                                              
            UserToDevice(curX, 0.5f * sideHornDist - 0.03f, ref y, ref z);
            // The upper leg starts 0.05 above fZ2 - fBeamH, shifted 0.03 toward the wall centre,
            // and rises to fH - 0.03. The shift over that 0.1 height forms the crank.
            UserToDevice(fZ2 - fBeamH + 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fH - 0.04f + 0.01f, ref x);
            temp.Add(new XYZ(y, z, x));
            //插入点
            ppRebar = Create_reber_Bylines(pTransform, temp, pEle, m_activeUIDocument.Document,
                rebarTypeHorn1, "垂直分布筋", "3cM");
            // The point list is reused for every bar, so it must be cleared before the next
            // polyline. Otherwise the next bar would start with these four points.
            temp.Clear();


            // On the negative face, the 0.03 shift is added instead of subtracted, so this crank
            // also turns toward the centre.
            UserToDevice(curX, -0.5f * sideHornDist, ref y, ref z);
            UserToDevice(0.03f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fZ2 - fBeamH - 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(curX, -0.5f * sideHornDist + 0.03f, ref y, ref z);
            UserToDevice(fZ2 - fBeamH + 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fH - 0.04f + 0.01f, ref x);
            temp.Add(new XYZ(y, z, x));
            //插入点
            ppRebar = Create_reber_Bylines(pTransform, temp, pEle, m_activeUIDocument.Document,
                rebarTypeHorn1, "垂直分布筋", "3cM");
            temp.Clear();


            //右侧锚杆

            curX = fX2;
            //底右侧
            UserToDevice(curX, 0.5f * sideHornDist, ref y, ref z);
            // The bar at fX2 repeats the same four heights and inward shifts as the bar at fX1.
            UserToDevice(0.03f, ref x);
            temp.Add(new XYZ(y, z, x));

            UserToDevice(fZ2 - fBeamH - 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            //右侧上点                                                              
            UserToDevice(curX, 0.5f * sideHornDist - 0.03f, ref y, ref z);
            UserToDevice(fZ2 - fBeamH + 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fH - 0.04f + 0.01f, ref x);
            temp.Add(new XYZ(y, z, x));
            //插入点
            ppRebar = Create_reber_Bylines(pTransform, temp, pEle, m_activeUIDocument.Document,
                rebarTypeHorn1, "垂直分布筋", "3cM");
            temp.Clear();


            //右侧下点
            UserToDevice(curX, -0.5f * sideHornDist, ref y, ref z);
            UserToDevice(0.03f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fZ2 - fBeamH - 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(curX, -0.5f * sideHornDist + 0.03f, ref y, ref z);
            UserToDevice(fZ2 - fBeamH + 0.05f, ref x);
            temp.Add(new XYZ(y, z, x));
            UserToDevice(fH - 0.04f + 0.01f, ref x);
            temp.Add(new XYZ(y, z, x));
            //插入点
            ppRebar = Create_reber_Bylines(pTransform, temp, pEle, m_activeUIDocument.Document,
                rebarTypeHorn1, "垂直分布筋", "3cM");
            temp.Clear();
            //中间
            for (int i = 0; i < reinCount; i++)
            {
                float fPt;
                // Interior bars are centred on the strip midpoint at 200 spacing, as in
                // SteelWindowDownForVert.
                fPt = fMiddleX - 0.5f * (reinCount - 1) * 0.001f * interval + 0.001f * interval * i;
                //底左侧                                                                     
                UserToDevice(fPt, 0.5f * sideHornDist, ref y, ref z);
                UserToDevice(0.03f, ref x);
                temp.Add(new XYZ(y, z, x));
                UserToDevice(fZ2 - fBeamH - 0.05f, ref x);
                temp.Add(new XYZ(y, z, x));
                //右侧上点                                                              
                UserToDevice(fPt, 0.5f * sideHornDist - 0.03f, ref y, ref z);
                UserToDevice(fZ2 - fBeamH + 0.05f, ref x);
                temp.Add(new XYZ(y, z, x));
                UserToDevice(fH - 0.04f + 0.01f, ref x);
                temp.Add(new XYZ(y, z, x));
                //插入点
                ppRebar = Create_reber_Bylines(pTransform, temp, pEle, m_activeUIDocument.Document,
                    rebarTypeHorn1, "垂直分布筋", "3cM");
                temp.Clear();


                // Slot 10 receives only the positive-face bar at the last interior position,
                // because the negative-face bar is created after this check.
                if (reinCount - 1 == i)
                {
                    TEleSteelWall.m_pDownWindowSteels[10] = ppRebar;
                }

                // The negative-face bar at the same position mirrors the one above, with the 0.03
                // shift added toward the centre.
                UserToDevice(fPt, -0.5f * sideHornDist, ref y, ref z);
                UserToDevice(0.03f, ref x);
                temp.Add(new XYZ(y, z, x));
                UserToDevice(fZ2 - fBeamH - 0.05f, ref x);
                temp.Add(new XYZ(y, z, x));
                UserToDevice(fPt, -0.5f * sideHornDist + 0.03f, ref y, ref z);
                UserToDevice(fZ2 - fBeamH + 0.05f, ref x);
                temp.Add(new XYZ(y, z, x));
                UserToDevice(fH - 0.04f + 0.01f, ref x);
                temp.Add(new XYZ(y, z, x));
                //插入点
                ppRebar = Create_reber_Bylines(pTransform, temp, pEle, m_activeUIDocument.Document,
                    rebarTypeHorn1, "垂直分布筋", "3cM");
                temp.Clear();
            }

            #endregion
        }
    }
}
