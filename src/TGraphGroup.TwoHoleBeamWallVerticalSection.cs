/*
 * Builds a Revit section view for a precast beam-wall family instance with two wall openings, then
 * marks its reinforcement and adds bar tags inside that view. The method reads the wall, opening
 * and window-strip sizes through the GraphGroup getters. It puts the opening that ends nearer the
 * low end of the length first, and chooses to cut beside that opening or just past the second one.
 * It derives the view box from the instance transform and creates the view with FormPartSectView.
 * The shared CanvasWin.m_pView is set to the new view before any MarkInter or AddATag call and is
 * reset to null before the final return. It returns false, with no view made, when the element is
 * not exactly a FamilyInstance, the size lookup fails, or neither end of the wall has 0.1 of clear
 * length beside an opening.
 */
using Autodesk.Revit.DB;
using System;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 空间属性

        ///*
        //=============================================================
        // 功能概述: 绘制梁墙竖直剖面图（两个孔版本）
        // 返回值: 成功返回 true，失败返回 false
        //=============================================================
        //*/
        public bool DrawBeamWallVertSectForTwoHole(Element pEle, int iSectNo)
        {
            // Exact type comparison: an element whose runtime type is a subclass of FamilyInstance
            // is also rejected here.
            if (pEle.GetType() != typeof(FamilyInstance))
                return false;

            FamilyInstance pFamilyInst = pEle as FamilyInstance;
            float fL, fWidth, fH;
            fL = fWidth = fH = 0.0f;
            // The getter fills the values in the order width, height, length; if it fails, nothing
            // has been changed yet and the method stops.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFamilyInst, ref fWidth, ref fH, ref fL))
                return false;

            float fHolesWidth = 0.1f, fHolesDis = 0.06f, fHolesHigh = 0.1f, fHolesG = 0.1f, fBackThick = 0.1f, fFrontThick = 0.37f;
            // The return value is ignored, so when the lookup fails the literal defaults above are
            // the values used; of these only fFrontThick is read later.
            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pFamilyInst, ref fHolesWidth, ref fHolesDis, ref fHolesHigh, ref fHolesG, ref fBackThick, ref fFrontThick);
            float fHoleUp, fHoleL, fHoleWidth, fHoleLap;
            fHoleUp = fHoleL = fHoleWidth = fHoleLap = 0.0f;
            // The result is ignored; an opening the getter does not fill keeps all four values at
            // zero.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInst, ref fHoleUp, ref fHoleL, ref fHoleWidth, ref fHoleLap);

            float fHoleUp2, fHoleL2, fHoleWidth2, fHoleLap2;
            fHoleUp2 = fHoleL2 = fHoleWidth2 = fHoleLap2 = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pFamilyInst, ref fHoleUp2, ref fHoleL2, ref fHoleWidth2, ref fHoleLap2);

            float fWindowSpanWidth = 0.065f, fWindowSpanLength = 0.15f, fWindowSpanSpace = 0.26f, fWindowSpanH = 0.17f;
            float fWindowSpanWidth2 = 0.065f, fWindowSpanLength2 = 0.15f, fWindowSpanSpace2 = 0.26f, fWindowSpanH2 = 0.17f;
            bool bFirstWindows = false, bSecondWindows = false;
            // When one window-strip size set exists for the whole wall, both openings share it and
            // both flags match; otherwise each opening gets its own lookup and its own flag.
            bFirstWindows = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pFamilyInst, ref fWindowSpanWidth, ref fWindowSpanLength, ref fWindowSpanSpace, ref fWindowSpanH);
            if (bFirstWindows)
            {
                fWindowSpanWidth2 = fWindowSpanWidth;
                fWindowSpanLength2 = fWindowSpanLength;
                fWindowSpanSpace2 = fWindowSpanSpace;
                fWindowSpanH2 = fWindowSpanH;
                bSecondWindows = bFirstWindows;
            }
            else
            {
                bFirstWindows = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(pFamilyInst, ref fWindowSpanWidth, ref fWindowSpanLength, ref fWindowSpanSpace, ref fWindowSpanH);
                bSecondWindows = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(pFamilyInst, ref fWindowSpanWidth2, ref fWindowSpanLength2, ref fWindowSpanSpace2, ref fWindowSpanH2);
            }

            // Puts the opening whose far edge (fHoleUp + fHoleWidth) is smaller first. Example:
            // opening 1 at 2.0 wide 1.0 ends at 3.0, opening 2 at 0.5 wide 0.8 ends at 1.3, so
            // they swap. The window-strip sizes and flags swap too, so each set stays with its
            // opening.
            if (fHoleUp + fHoleWidth > fHoleUp2 + fHoleWidth2)
            {   //调整洞口尺寸
                //洞口x位置和宽度
                float fTempValue;
                fTempValue = fHoleUp;
                fHoleUp = fHoleUp2;
                fHoleUp2 = fTempValue;
                fTempValue = fHoleL;
                fHoleL = fHoleL2;
                fHoleL2 = fTempValue;
                fTempValue = fHoleWidth;
                fHoleWidth = fHoleWidth2;
                fHoleWidth2 = fTempValue;
                fTempValue = fHoleLap;
                fHoleLap = fHoleLap2;
                fHoleLap2 = fTempValue;
                //窗下墙孔位置和宽度
                fTempValue = fWindowSpanWidth;
                fWindowSpanWidth = fWindowSpanWidth2;
                fWindowSpanWidth2 = fTempValue;
                fTempValue = fWindowSpanLength;
                fWindowSpanLength = fWindowSpanLength2;
                fWindowSpanLength2 = fTempValue;
                fTempValue = fWindowSpanSpace;
                fWindowSpanSpace = fWindowSpanSpace2;
                fWindowSpanSpace2 = fTempValue;
                fTempValue = fWindowSpanH;
                fWindowSpanH = fWindowSpanH2;
                fWindowSpanH2 = fTempValue;
                bool bTempValue;
                bTempValue = bFirstWindows;
                bFirstWindows = bSecondWindows;
                bSecondWindows = bTempValue;
            }
            // The cut needs 0.1 of wall either before the first opening or after the second.
            // Example: fL 6, fHoleUp 0.05, second opening ending at 5.95 leaves 0.05 at each end,
            // so the method returns false.
            if (fHoleUp < 0.1f && fL - fHoleUp2 - fHoleWidth2 < 0.1f)
                return false;

            string sTempView = "";
            // Canvas proportion 20 makes fDrawProp 0.001 × 20 = 0.02, the offset unit used for
            // every mark and tag below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sTempView = iSectNo.ToString();

            //新建一个视图，用于放梁墙的竖直剖面图
            BoundingBoxXYZ bbViewPort = new BoundingBoxXYZ();
            // The view axes come from the instance axes: view Z = −instance X (along the length),
            // view Y = instance Z, view X = −instance Y. (−Y) × Z = −X, so the basis stays
            // right-handed.
            Transform transMain = pFamilyInst.GetTransform();
            Transform transMat = Transform.Identity;
            //旋转方向
            transMat.BasisZ = new XYZ(
                -transMain.BasisX.X,
                -transMain.BasisX.Y,
                -transMain.BasisX.Z);
            transMat.BasisY = new XYZ(
                transMain.BasisZ.X,
                transMain.BasisZ.Y,
                transMain.BasisZ.Z);
            transMat.BasisX = new XYZ(
                -transMain.BasisY.X,
                -transMain.BasisY.Y,
                -transMain.BasisY.Z);

            float fSectStart, fSectLeft, fSectBottom, fSectTop;
            // The section depth comes from the window strip of the first opening when it has one,
            // otherwise from the second; e.g. 0.17 + 0.01 = 0.18, never less than 0.1.
            if (bFirstWindows)
                fSectTop = fWindowSpanH + 0.01f;
            else
                fSectTop = fWindowSpanH2 + 0.01f;     //留一点尺寸给桶结筋
            if (fSectTop < 0.1f)
                fSectTop = 0.1f;
            //是否画第一个窗子
            bool bFirstSpan = true;
            // Length coordinates run from −0.5 × fL at the wall start. Example: fL 6, fHoleUp 1.2,
            // fSectTop 0.18 gives −3 + 1.2 − 0.09 = −1.89, half a section depth before the first
            // opening. Otherwise the cut lies half a depth past the second opening, and bFirstSpan
            // records which opening's strips are drawn.
            if (fHoleUp >= 0.1f)
            {
                fSectStart = -0.5f * fL + fHoleUp - 0.5f * fSectTop;
            }
            else
            {
                fSectStart = -0.5f * fL + fHoleUp2 + fHoleWidth2 + 0.5f * fSectTop;
                bFirstSpan = false;
            }
            fSectLeft = 0;
            // The view origin sits at mid-height of fH plus the beam height. It is converted with
            // UserToDevice and mapped into model space by the instance transform.
            fSectBottom = 0.5f * (fH + TEleSteelBeamWall.m_fBeamH);
            double x = 0, y = 0, z = 0;
            XYZ ptCenter;
            UserToDevice(fSectStart, fSectLeft, ref x, ref y);
            UserToDevice(fSectBottom, ref z);
            ptCenter = new XYZ(x, y, z);
            if (transMain != null)
                ptCenter = transMain.OfPoint(ptCenter);
            transMat.Origin = ptCenter;
            bbViewPort.Transform = transMat;
            float fDrawProp = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The box is symmetric about the origin. The first UserToDevice value is the
            // half-depth and goes into z. The half-width is half the wall width plus the
            // window-strip space of the chosen set and 10 drawing units (0.2).
            if (bFirstWindows)
                UserToDevice(0.5f * fSectTop, 0.5f * fWidth + fWindowSpanSpace + 10f * fDrawProp, ref z, ref x);
            else if (bSecondWindows)
                UserToDevice(0.5f * fSectTop, 0.5f * fWidth + fWindowSpanSpace2 + 10f * fDrawProp, ref z, ref x);
            else
                UserToDevice(0.5f * fSectTop, 0.5f * fWidth + 10f * fDrawProp, ref z, ref x);
            // Half-height is half of wall plus beam height, plus 8 drawing units (0.16).
            UserToDevice(0.5f * (fH + TEleSteelBeamWall.m_fBeamH) + 8f * fDrawProp, ref y);
            bbViewPort.Min = new XYZ(-x, -y, -z);
            bbViewPort.Max = new XYZ(x, y, z);
            // The view is named by the section number string.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", sTempView, bbViewPort);
            //绘制对象
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            //设置视图名称
            Parameter pParm = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            // The description becomes the number twice, e.g. section 3 gives "3-3"; it is skipped
            // when the view has no such parameter.
            if (pParm != null)
                pParm.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
            //画竖直面钢筋
            sbyte cDiam = 16;
            short iInterval = 2;
            TCell pCell = null, pSpecCell = null;
            // The vertical bar diameter stays 16 unless the density text parses (TransDensity
            // returns true) and the first cell is of type 9. iInterval is only a scratch out-value
            // here.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell, ref pSpecCell, ref iInterval) &&
                pCell != null &&
                pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                cDiam = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            //马凳
            sbyte cHornDiam = 8;
            short hHornInterval = 200;
            // pCell is reused and overwritten by this call. Diameter 8 and interval 200 stay
            // unless the cell parses as type 9.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref pCell, ref pSpecCell, ref iInterval) &&
                pCell != null &&
                pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                cHornDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                hHornInterval = TGsGlobal.WStates.Parameter.Density.interval;
            }
            float fHoleT = GetSteelDiam(cDiam, 3);
            float fHornT = GetSteelDiam(12, 3);
            float fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2;
            // && binds tighter than ||, so this reads: (cutting at the first opening, it has
            // strips, and its space > 0.001) or the same for the second. Inside, diameters 8 and 6
            // and interval 200 replace the values read above.
            if (bFirstSpan && bFirstWindows == true && fWindowSpanSpace > 0.001f
                || !bFirstSpan && bSecondWindows == true && fWindowSpanSpace2 > 0.001f)
            {
                cDiam = 8;
                fHoleT = GetSteelDiam(cDiam, 3);
                hHornInterval = 200;
                cHornDiam = 6;
                fHornT = GetSteelDiam(cHornDiam, 3);
                //板条画法
                fStart1 = fEnd1 = fSectStart;
                // These strip bars lie at one fixed level, one drawing unit below the bottom of
                // the strip under the chosen opening.
                if (bFirstSpan)
                    fZValue = fZValue2 = fHoleL - fWindowSpanWidth - fDrawProp;
                else
                    fZValue = fZValue2 = fHoleL2 - fWindowSpanWidth2 - fDrawProp;
                float fSpanSectTop;
                if (bFirstSpan)
                    fSpanSectTop = fWindowSpanSpace - 0.05f - 0.05f;    //5cm是净距
                else
                    fSpanSectTop = fWindowSpanSpace2 - 0.05f - 0.05f;
                // Bars are spaced 0.2 within the strip space minus 0.05 clear at each side.
                // Example: space 0.66 gives 0.56, and 0.56 / 0.2 − 0.001 truncates to 2.
                int iSteelNum = (int)(fSpanSectTop / (hHornInterval * 0.001f) - 0.001f);
                if (iSteelNum < 1) iSteelNum = 1;
                float[] yEnd = new float[iSteelNum + 1];

                // The leftover length is split between the two outer gaps. For 0.56 with 2 bars:
                // 0.5 × (0.56 − 0.2) = 0.18. In either branch the used yEnd entries add up to
                // fSpanSectTop.
                yEnd[0] = 0.5f * (fSpanSectTop - hHornInterval * 0.001f * (iSteelNum - 1));   //间距调整
                // This branch is taken when the count was clamped to 1 (length < 0.2), or only at
                // the exact boundary. Example: 0.16 gives yEnd[0] = 0.08, which doubles to 0.16
                // with one gap.
                if (yEnd[0] <= 0.5f * hHornInterval * 0.001f)
                {
                    yEnd[0] *= 2.0f;
                    iSteelNum--;
                    for (int i = 1; i <= iSteelNum; i++)
                        yEnd[i] = hHornInterval * 0.001f;
                }
                else
                {
                    // Else branch example for 0.56: gaps 0.18, 0.18, 0.2.
                    yEnd[1] = yEnd[0];
                    for (int i = 2; i <= iSteelNum; i++)
                        yEnd[i] = hHornInterval * 0.001f;
                }
                fStartDev = -0.5f * fWidth;
                fEndDev = -0.5f * fWidth - 0.05f;
                // The run covers the first 0.05 clear distance. The second point pair repeats it 6
                // drawing units lower.
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev, fZValue - 6 * fDrawProp, fEnd1, fEndDev, fZValue2 - 6 * fDrawProp);
                // Each pass chains from the previous end, so the runs tile the strip without gaps.
                for (int i = 0; i <= iSteelNum; i++)
                {
                    fStartDev = fEndDev;
                    fEndDev -= yEnd[i];
                    MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev, fZValue - 6 * fDrawProp, fEnd1, fEndDev, fZValue2 - 6 * fDrawProp);
                }
                fStartDev = fEndDev;
                if (bFirstSpan)
                    fEndDev = -0.5f * fWidth - fWindowSpanSpace;
                else
                    fEndDev = -0.5f * fWidth - fWindowSpanSpace2;
                // The closing run reaches the full strip space, so the 0.05, the spaced gaps and
                // this run together cover fWindowSpanSpace.
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev, fZValue - 6 * fDrawProp, fEnd1, fEndDev, fZValue2 - 6 * fDrawProp);
                // The end bar runs vertically one drawing unit past the far side of the strip
                // space, and its offset copy is shifted sideways rather than down.
                if (bFirstSpan)
                    fStartDev = fEndDev = -0.5f * fWidth - fWindowSpanSpace - fDrawProp;
                else
                    fStartDev = fEndDev = -0.5f * fWidth - fWindowSpanSpace2 - fDrawProp;
                fStart1 = fEnd1 = fSectStart;
                float fEndSteelRange = 0.015f;
                if (bFirstSpan)
                    fZValue = fHoleL - fWindowSpanWidth;
                else
                    fZValue = fHoleL2 - fWindowSpanWidth2;
                fZValue2 = fZValue + fEndSteelRange + 0.5f * fHoleT * 0.001f;
                // The lower vertical run rises fEndSteelRange plus half a bar diameter (scaled by
                // 0.001) from the strip bottom.
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev - 6 * fDrawProp, fZValue, fEnd1, fEndDev - 6 * fDrawProp, fZValue2);
                fZValue = fZValue2;
                // Only two vertical runs are marked. The level computed here is moved into fZValue
                // before any call, so the next call spans from it to the opening level.
                if (bFirstSpan)
                    fZValue2 = fHoleL - fEndSteelRange - 0.5f * fHoleT * 0.001f;
                else
                    fZValue2 = fHoleL2 - fEndSteelRange - 0.5f * fHoleT * 0.001f;
                fZValue = fZValue2;
                if (bFirstSpan)
                    fZValue2 = fHoleL;
                else
                    fZValue2 = fHoleL2;
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev - 6 * fDrawProp, fZValue, fEnd1, fEndDev - 6 * fDrawProp, fZValue2);
                //画窗台墙钢筋
                fStart1 = fEnd1 = fSectStart;
                if (bFirstSpan)
                    fZValue = fZValue2 = fHoleL + fHoleLap - fDrawProp;
                else
                    fZValue = fZValue2 = fHoleL2 + fHoleLap2 - fDrawProp;
                if (bFirstSpan)
                    fSpanSectTop = fWindowSpanSpace - 0.05f - 0.05f;    //5cm是净距
                else
                    fSpanSectTop = fWindowSpanSpace2 - 0.05f - 0.05f;
                iSteelNum = (int)(fSpanSectTop / (hHornInterval * 0.001f) - 0.001f);
                if (iSteelNum < 1) iSteelNum = 1;
                yEnd = new float[iSteelNum + 1];

                yEnd[0] = 0.5f * (fSpanSectTop - hHornInterval * 0.001f * (iSteelNum - 1));   //间距调整

                if (yEnd[0] <= 0.5f * hHornInterval * 0.001f)
                {
                    yEnd[0] *= 2.0f;
                    iSteelNum--;
                    for (int i = 1; i <= iSteelNum; i++)
                        yEnd[i] = hHornInterval * 0.001f;
                }
                else
                {
                    yEnd[1] = yEnd[0];
                    for (int i = 2; i <= iSteelNum; i++)
                        yEnd[i] = hHornInterval * 0.001f;
                }
                fStartDev = -0.5f * fWidth;
                fEndDev = -0.5f * fWidth - 0.05f;
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev, fZValue - 6 * fDrawProp, fEnd1, fEndDev, fZValue2 - 6 * fDrawProp);
                for (int i = 0; i <= iSteelNum; i++)
                {
                    fStartDev = fEndDev;
                    fEndDev -= yEnd[i];
                    MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev, fZValue - 6 * fDrawProp, fEnd1, fEndDev, fZValue2 - 6 * fDrawProp);
                }
                fStartDev = fEndDev;
                if (bFirstSpan)
                    fEndDev = -0.5f * fWidth - fWindowSpanSpace;
                else
                    fEndDev = -0.5f * fWidth - fWindowSpanSpace2;
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev, fZValue - 6 * fDrawProp, fEnd1, fEndDev, fZValue2 - 6 * fDrawProp);
                if (bFirstSpan)
                    fStartDev = fEndDev = -0.5f * fWidth - fWindowSpanSpace - fDrawProp;
                else
                    fStartDev = fEndDev = -0.5f * fWidth - fWindowSpanSpace2 - fDrawProp;
                fStart1 = fEnd1 = fSectStart;
                if (bFirstSpan)
                    fZValue = fHoleL + fHoleLap;
                else
                    fZValue = fHoleL2 + fHoleLap2;
                fZValue2 = fZValue + fEndSteelRange + 0.5f * fHoleT * 0.001f;
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev - 6 * fDrawProp, fZValue, fEnd1, fEndDev - 6 * fDrawProp, fZValue2);
                fZValue = fZValue2;
                // The top of this end bar is fWindowSpanLength above the sill level, less the end
                // range and half a bar.
                if (bFirstSpan)
                    fZValue2 = fHoleL + fHoleLap + fWindowSpanLength - fEndSteelRange - 0.5f * fHoleT * 0.001f;
                else
                    fZValue2 = fHoleL2 + fHoleLap2 + fWindowSpanLength2 - fEndSteelRange - 0.5f * fHoleT * 0.001f;
                fZValue = fZValue2;
                if (bFirstSpan)
                    fZValue2 = fHoleL + fHoleLap + fWindowSpanLength;
                else
                    fZValue2 = fHoleL2 + fHoleLap2 + fWindowSpanLength2;
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev - 6 * fDrawProp, fZValue, fEnd1, fEndDev - 6 * fDrawProp, fZValue2);
            }
            //分布筋
            sbyte cDensityDiam = 8;
            // The distribution diameter defaults to 8. pSpecCell is sized here, but this method
            // reads no value from it.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref pCell, ref pSpecCell, ref iInterval))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    cDensityDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                }
                if (pSpecCell != null && pSpecCell.GetCellType() == 9)
                {
                    pSpecCell.SizeToStates();
                }
            }
            //分布筋
            float fDensityDiam;
            fDensityDiam = GetSteelDiam(cDensityDiam, 3);
            float fHornProtectDist, fProtectDist, fBeamHigh;
            // The same cover is used for the side insets and for the top and bottom offsets.
            fHornProtectDist = TEleSteelBeamWall.m_fProtect;
            fProtectDist = fHornProtectDist;
            fBeamHigh = TEleSteelBeamWall.m_fBeamH;
            //给一个距梁底一短小距离的绑扎钢筋
            fStart1 = fSectStart;
            fStartDev = -0.5f * fWidth;
            // The tie bar lies one drawing unit above the top bar line (fH + beam height − cover).
            fZValue = fH + fBeamHigh - fProtectDist + fDrawProp;
            fEnd1 = fSectStart;
            // The tie is split into three runs: cover zone, inner part, cover zone. Example: width
            // 0.2, cover 0.025, diameter 8 puts the inner part from −0.071 to 0.071.
            fEndDev = -0.5f * fWidth + fHornProtectDist + 0.5f * fDensityDiam * 0.001f;
            fZValue2 = fZValue;
            MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, false);
            fStartDev = -0.5f * fWidth + fHornProtectDist + 0.5f * fDensityDiam * 0.001f;
            fEndDev = 0.5f * fWidth - fHornProtectDist - 0.5f * fDensityDiam * 0.001f;
            MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, false);
            fStartDev = 0.5f * fWidth - fHornProtectDist - 0.5f * fDensityDiam * 0.001f;
            fEndDev = 0.5f * fWidth;
            MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, false);
            sbyte cBNum, cWNum, cSBNum;
            sbyte cBDiam, cWDiam, cSBDiam;
            cBNum = cWNum = cSBNum = 0;
            cBDiam = cWDiam = cSBDiam = 12;
            // The bottom bar rows depend on the cell type: 8 gives one row, 16 gives two, 30 takes
            // rows 1 and 3, 32 takes rows 1, 2 and 4. Any other type keeps count 0 and diameter
            // 12.
            if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref pCell, true) && pCell != null)
            {
                pCell.SizeToStates();
                switch (pCell.GetCellType())
                {
                    case 8:
                        cBNum = TGsGlobal.WStates.Parameter.Steel.number;
                        cBDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                        break;
                    case 16:
                        cBNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        cWNum = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        cBDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        cWDiam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                        break;
                    case 30:
                        cBNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        cWNum = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        cBDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        cWDiam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                        break;
                    case 32:
                        cBNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        cWNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        cSBNum = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        cBDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        cWDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        cSBDiam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                        break;
                }
            }
            float fgDiam;
            fgDiam = GetSteelDiam(cBDiam, 3);
            // The first row centre is fH + cover + distribution diameter + half of fgDiam. Later
            // rows add half of the lower diameter, a clear gap, and half of the upper diameter.
            // fLastRowPos ends at the highest row holding more than one bar, or stays fH.
            float fRowPos = fH + fProtectDist + fDensityDiam * 0.001f + 0.5f * fgDiam * 0.001f;
            float fLastRowPos = fH;
            if (cBNum > 1)
                fLastRowPos = fRowPos;
            fRowPos += 0.5f * cBDiam * 0.001f;
            // The gap is the larger diameter when either exceeds 25, otherwise 0.025. Example: 20
            // and 20 gives 0.01 + 0.025 + 0.01 = 0.045 between rows; with a 28 bar the gap is
            // 0.028.
            if (cWDiam > 25 || cBDiam > 25)
            {
                if (cBDiam > cWDiam)
                    fRowPos += cBDiam * 0.001f;
                else
                    fRowPos += cWDiam * 0.001f;
            }
            else
                fRowPos += 0.025f;
            fRowPos += 0.5f * cWDiam * 0.001f;
            if (cWNum > 1)
                fLastRowPos = fRowPos;
            fRowPos += 0.5f * cWDiam * 0.001f;
            if (cWDiam > 25 || cSBDiam > 25)
            {
                if (cWDiam > cSBDiam)
                    fRowPos += cWDiam * 0.001f;
                else
                    fRowPos += cSBDiam * 0.001f;
            }
            else
                fRowPos += 0.025f;
            fRowPos += 0.5f * cSBDiam * 0.001f;
            if (cSBNum > 1)
                fLastRowPos = fRowPos;
            fStart1 = fSectStart;
            // The side run starts one drawing unit outside the right face and goes from fH to the
            // first bottom row. The offset copy is 6 units further out.
            fStartDev = 0.5f * fWidth + fDrawProp;
            fZValue = fH;
            fEnd1 = fStart1;
            fEndDev = fStartDev;
            fZValue2 = fH + fProtectDist + fDensityDiam * 0.001f + 0.5f * fgDiam * 0.001f;
            MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev + 6 * fDrawProp, fZValue, fEnd1, fEndDev + 6 * fDrawProp, fZValue2);
            fZValue = fZValue2;
            // fsteelY is the top bar line, the upper end of the range where waist bars are placed.
            float fsteelY = fH + fBeamHigh - fProtectDist;
            //尝试找到腰筋
            cBNum = 0;
            cBDiam = 12;
            // The count variables are reused for the waist bars. The absolute count is halved with
            // integer division, so 5 gives 2 per side.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeamWall.m_sWaistSteel, ref pCell, true) && pCell != null)
            {
                pCell.SizeToStates();
                if (pCell.GetCellType() == 8)
                {
                    cBNum = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
                    cBDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
            }
            int iNum = cBNum / 2;
            //找到了腰筋位置
            if (iNum > 0)
            {
                float fSt;
                // The waist bars share a band between the last bottom row and the top line, at
                // least 0.1 tall, centred on their midpoint.
                fSt = fsteelY - fLastRowPos;
                if (fSt < 0.1f) fSt = 0.1f;
                //找到腰筋位置
                float fDist;
                fDist = 0.5f * (fsteelY + fLastRowPos);
                for (int i = 0; i < iNum; i++)
                {
                    // Points sit at equal steps of fSt / (iNum + 1). Example: top 1.0, last row
                    // 0.4, iNum 2 gives 0.6 and 0.8. Each run continues from the previous point.
                    fZValue2 = fDist - 0.5f * fSt + fSt / (iNum + 1) * (i + 1);
                    MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev + 6 * fDrawProp, fZValue, fEnd1, fEndDev + 6 * fDrawProp, fZValue2);
                    fZValue = fZValue2;
                }
            }
            // If the chain of runs stopped below fH + fFrontThick, it is extended up to that
            // level.
            if (fZValue < fH + fFrontThick)
            {
                fZValue2 = fH + fFrontThick;
                MarkInter(transMain, pEle, fStart1, fStartDev, fZValue, fEnd1, fEndDev, fZValue2, fStart1, fStartDev + 6 * fDrawProp, fZValue, fEnd1, fEndDev + 6 * fDrawProp, fZValue2);
            }
            //画标注箍筋
            if (TEleSteelBeamWall.m_pVertSteels[0] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pVertSteels[0], fSectStart, -0.5f * fWidth - 4 * fDrawProp, fH * 2.0f / 3.0f, 810);
            if (TEleSteelBeamWall.m_pVertSteels[1] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pVertSteels[1], fSectStart, 0.5f * fWidth + 4 * fDrawProp, fH * 2.0f / 3.0f, 810);
            // Tags follow the hole whose strips the section cuts through.
            if (!bFirstSpan)
            {
                // The first-opening variables are overwritten so that the tags below read a single
                // set. Nothing after this point needs the first opening's own values.
                fHoleL = fHoleL2;
                fHoleLap = fHoleLap2;
                fWindowSpanLength = fWindowSpanLength2;
                fWindowSpanSpace = fWindowSpanSpace2;
                fWindowSpanWidth = fWindowSpanWidth2;
            }
            //画窗上墙钢筋
            if (TEleSteelBeamWall.m_pUpSpanSteels[0] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pUpSpanSteels[0], fSectStart, -0.5f * fWidth - fWindowSpanSpace / 3.0f, fHoleL + fHoleLap + fWindowSpanLength + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pUpSpanSteels[1] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pUpSpanSteels[1], fSectStart, -0.5f * fWidth - fWindowSpanSpace * 2.0f / 3.0f, fHoleL + fHoleLap + fWindowSpanLength + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pUpSpanSteels[2] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pUpSpanSteels[2], fSectStart, -0.5f * fWidth - fWindowSpanSpace - 2 * fDrawProp, fHoleL + fHoleLap + fWindowSpanLength + 4 * fDrawProp, 810);
            // Index 3 sits below the sill level, outside the far side of the strip space.
            if (TEleSteelBeamWall.m_pUpSpanSteels[3] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pUpSpanSteels[3], fSectStart, -0.5f * fWidth - fWindowSpanSpace - 2 * fDrawProp, fHoleL + fHoleLap - 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pUpSpanSteels[4] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pUpSpanSteels[4], fSectStart, -0.5f * fWidth - fWindowSpanSpace / 3.0f, fHoleL + fHoleLap + fWindowSpanLength + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pUpSpanSteels[5] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pUpSpanSteels[5], fSectStart, -0.5f * fWidth - fWindowSpanSpace * 2.0f / 3.0f, fHoleL + fHoleLap + fWindowSpanLength + 4 * fDrawProp, 810);
            //画窗下墙钢筋
            if (TEleSteelBeamWall.m_pDownSpanSteels[0] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pDownSpanSteels[0], fSectStart, -0.5f * fWidth - fWindowSpanSpace / 3.0f, fHoleL + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pDownSpanSteels[1] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pDownSpanSteels[1], fSectStart, -0.5f * fWidth - fWindowSpanSpace * 2.0f / 3.0f, fHoleL + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pDownSpanSteels[2] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pDownSpanSteels[2], fSectStart, -0.5f * fWidth - fWindowSpanSpace - 2 * fDrawProp, fHoleL + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pDownSpanSteels[3] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pDownSpanSteels[3], fSectStart, -0.5f * fWidth - fWindowSpanSpace - 2 * fDrawProp, fHoleL - fWindowSpanWidth - 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pDownSpanSteels[4] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pDownSpanSteels[4], fSectStart, -0.5f * fWidth - fWindowSpanSpace / 3.0f, fHoleL + 4 * fDrawProp, 810);
            if (TEleSteelBeamWall.m_pDownSpanSteels[5] != null)
                AddATag(transMain, pView, TEleSteelBeamWall.m_pDownSpanSteels[5], fSectStart, -0.5f * fWidth - fWindowSpanSpace * 2.0f / 3.0f, fHoleL + 4 * fDrawProp, 810);

            // There is no early return after the view is created, so every normal path reaches
            // this reset of the shared canvas view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

            return true;
        }

        #endregion
    }
}
