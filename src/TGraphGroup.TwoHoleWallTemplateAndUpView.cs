/*
 * Builds two Revit views of a precast wall with two openings, a front elevation and an upward
 * view, and fills each with chained dimension marks and rebar tags. Both public methods follow the
 * same path. They check the element, read the wall, outer-part and hole sizes from the shared
 * GraphGroup state, and order the holes left to right. They then set the canvas proportion, build
 * a BoundingBoxXYZ whose transform follows the instance transform, create the view, and place
 * marks and tags in element-local coordinates. Each method puts the new view on CanvasWin.m_pView
 * before placing marks and resets it to null at the end. All spacing is built from multiples of
 * fInnerSize.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws nothing when the element is not exactly a FamilyInstance (subclasses fail the
        /// GetType test) or when GetPreWallSize returns false; a null element throws at GetType.
        /// </summary>
        public void DrawWallTemplateForTwoHole(Element pEle)
        {
            if(pEle.GetType() != typeof(FamilyInstance))
            {
                return ;
            }

            FamilyInstance pPart = pEle as FamilyInstance;
            float fL = 0.0f, fT = 0.0f, fW = 0.0f;
            // The ref order is thickness fT, then length fW, then height fL. Every x below runs
            // from -0.5fW at the left end to 0.5fW, and every z from 0 at the base up to fL.
            if(TGsGlobal.States.GraphGroup.GetPreWallSize(pPart,ref fT,ref fW,ref fL) == false)
            {
                return ;
            }

            float fAL = 0.0f, fAR = 0.0f, fAU = 0.0f, fALW = 0.0f, fARW = 0.0f, fAUW = 0.0f, fAD = 0.0f;
            // Only when bUser is true do the marks below add the outer segments built from fAR,
            // fAU, fAUW and fAD, plus the base extension to -0.035. The view box sizing reads
            // these values whether or not bUser is set.
            bool bUser = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pPart,ref fAL,ref fAR,ref fAU,ref fALW,ref fARW,ref fAUW,ref fAD);

            float fLstX = 0.0f, fLstY = 0.0f, fLstW = 0.0f, fLstH = 0.0f;
            // The results of both hole-size calls are not checked. Each hole is given as an x
            // offset from the wall's left end, a sill height, a width and a height.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pPart,ref fLstX,ref fLstY,ref fLstW,ref fLstH);
            float fRstX = 0.0f,fRstY = 0.0f,fRstW = 0.0f,fRstH = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pPart,ref fRstX,ref fRstY,ref fRstW,ref fRstH);
            // Orders the holes so Lst is the one whose right edge lies further left, which every
            // later chain assumes. Example: the first hole has X 2.0 and W 0.8, so its right edge
            // is 2.8; the second has X 0.5 and W 1.0, so its right edge is 1.5. Since 2.8 > 1.5,
            // all four values swap and Lst becomes the hole at 0.5.
            if(fLstX + fLstW > fRstX + fRstW)
            {
                float fTemp = fLstX;
                fLstX = fRstX; fRstX = fTemp;                
                fTemp = fLstY;
                fLstY = fRstY; fRstY = fTemp;
                fTemp = fLstW;
                fLstW = fRstW; fRstW = fTemp;
                fTemp = fLstH;
                fLstH = fRstH; fRstH = fTemp;
            }

            //绘制视图。
            string csCaption = "";
            /////////////////////////主视图/////////////////////////
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The caption is passed to FormPartElevationView; the fixed text written below is used
            // as the view description.
            csCaption = "主视图";
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pTrans = pPart.GetTransform();
            Transform pProj = Transform.Identity;
            #region 计算投影的视角
            // The view's up axis is the element's Z axis. The Mirrored branch chooses the signs of
            // the view's X axis and viewing direction from the element X and Y axes: X is negated
            // when not mirrored, and Y is negated when mirrored.
            pProj.BasisY = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            if (!pPart.Mirrored)
            {
                pProj.BasisX = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
                pProj.BasisZ = new XYZ(pTrans.BasisY.X, pTrans.BasisY.Y, pTrans.BasisY.Z);
            }
            else
            {
                pProj.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
                pProj.BasisZ = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            }
            #endregion
            // The box is symmetric about its origin, so the origin is raised to half of fL plus
            // m_fUpLen to cover that whole height. Example: fL 2.8 and m_fUpLen 0.2 put the origin
            // at z 1.5.
            float fMarkY = 0.0f, fHalfHeight = 0.5f * (fL + (float)TEleSteelWall.m_fUpLen);
            double dShiftX = 0.0, dShiftY = 0.0, dShiftZ = 0.0;
            // Only the z shift is set, so the origin is the element-local point (0, 0,
            // fHalfHeight) mapped to model space by the instance transform.
            UserToDevice(fHalfHeight, ref dShiftZ);
            XYZ pPnt = new XYZ(dShiftX, dShiftY, dShiftZ);
            if (pTrans != null)
            {
                pPnt = pTrans.OfPoint(pPnt);
            }
            pProj.Origin = pPnt;
            pBox.Transform = pProj;

            // fInnerSize is 0.001 times the proportion set above, so 0.02 here; 3, 5, 6 and 8
            // times it give 0.06, 0.1, 0.12 and 0.16. fMaxBottom ends as the largest of
            // m_fLeftRightLen, fAR, fAU, fAUW and fAD.
            float fRealWidth = (float)TEleSteelWall.m_fUpLen, fInnerSize = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                fMaxBottom = (float)TEleSteelWall.m_fLeftRightLen;
            if (fMaxBottom < fAR)
            {
                fMaxBottom = fAR;
            }
            if (fMaxBottom < fAU)
            {
                fMaxBottom = fAU;
            }
            if (fMaxBottom < fAUW)
            {
                fMaxBottom = fAUW;
            }
            if (fMaxBottom < fAD)
            {
                fMaxBottom = fAD;
            }
            // Half-extents of the box are set in three directions. Across, they are half the
            // length plus fMaxBottom plus 0.1. In depth, along the view Z, they are half the
            // thickness plus fAL and fARW. In height, they are half of fL plus m_fUpLen plus 0.16.
            UserToDevice(0.5f * fW + fMaxBottom + 5.0f * fInnerSize, 0.5f * fT + fAL + fARW, ref dShiftX, ref dShiftZ);
            UserToDevice(0.5f * (fL + fRealWidth) + 8.0f * fInnerSize, ref dShiftY);
            pBox.Min = new XYZ(-dShiftX, -dShiftY, -dShiftZ);
            pBox.Max = new XYZ(dShiftX, dShiftY, dShiftZ);
            View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制墙剖面图", csCaption, pBox, true);
            // The view is stored on the shared canvas before SetSteelShowInView and every
            // MarkInter and AddATag call, and cleared at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Shading;
            // The description is written only when the view exposes that parameter.
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("主视图");
            }
            SetSteelShowInView(pEle, pView, false);

            //左侧竖向尺寸
            fMaxBottom = (float)TEleSteelWall.m_fLeftRightLen;
            if (fMaxBottom < fAUW)
            {
                fMaxBottom = fAUW;
            }
            // The left vertical chain sits 0.02 outside the larger of m_fLeftRightLen and fAUW,
            // and splits the height at the left hole's sill and head: 0, fLstY, fLstY + fLstH, fL.
            // Each MarkInter call takes the two measured points, then the same points shifted
            // outward by 0.12, all at y = fMarkY = 0.
            float fX1 = -(0.5f * fW + fInnerSize + fMaxBottom), fX2 = fX1;
            float fZ1 = 0.0f, fZ2 = fLstY;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);
            fZ1 = fZ2;
            fZ2 = fLstY + fLstH;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);
            fZ1 = fZ2;
            fZ2 = fL;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);
            // With outer sizes present, the chain gains a segment from -0.035 to 0, matching the
            // lowered base of the bottom horizontal chain.
            if (bUser)
            {
                fZ1 = -0.035f;
                fZ2 = 0.0f;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);
            }

            //第二个洞口的竖向尺寸
            fX1 = -0.5f * fW + fRstX - fInnerSize;
            // This chain runs 0.02 left of the right hole's left jamb and splits the height at
            // that hole's sill and head.
            fX2 = fX1;
            fZ1 = 0.0f;
            fZ2 = fRstY;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);
            fZ1 = fZ2;
            fZ2 = fRstY + fRstH;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);
            fZ1 = fZ2;
            fZ2 = fL;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 - 6.0f * fInnerSize, fMarkY, fZ1, fX2 - 6.0f * fInnerSize, fMarkY, fZ2, null);

            //右侧竖向尺寸
            float fBaseZ = 0.55f;
            float fTagX, fTagZ;
            fMaxBottom = (float)TEleSteelWall.m_fLeftRightLen;
            if (fMaxBottom < fAD)
            {
                fMaxBottom = fAD;
            }
            // The right vertical chain sits 0.02 beyond the larger of m_fLeftRightLen and fAD, and
            // its first segment runs from 0 to fBaseZ 0.55. fX1 and fX2 are not reassigned in the
            // margin blocks below, so the later right-chain segments reuse this position.
            fX1 = 0.5f * fW + fInnerSize + fMaxBottom;
            fX2 = fX1;
            fZ1 = 0.0f;
            fZ2 = fBaseZ;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 + 6.0f * fInnerSize, fMarkY, fZ1, fX2 + 6.0f * fInnerSize, fMarkY, fZ2, null);

            // fRightMargin and fLeftMargin keep the margins found at the 0.55 level so the same
            // widths are marked again higher up; each stays 0 when its side is 0.4 or narrower.
            float fMargin = 0.0f, fRightMargin = 0.0f, fLeftMargin = 0.0f;
            float fRest;
            // The clear length right of the right hole is fW - fRstX - fRstW. Above 0.4, a
            // starting margin is picked by band: under 0.7 gives 0.3, under 1.0 gives 0.35,
            // otherwise 0.5. Example: fW 3.0, fRstX 1.8 and fRstW 0.6 leave 0.6, so the margin
            // starts at 0.3.
            if (fW - fRstX - fRstW > 0.4f)
            {
                if (fW - fRstX - fRstW < 0.7f)
                {
                    fMargin = 0.3f;
                }
                else if (fW - fRstX - fRstW < 1.0f)
                {
                    fMargin = 0.35f;
                }
                else
                {
                    fMargin = 0.5f;
                }
                // The margin is turned into the remaining width fRest, adjusted by
                // ModPosAvoidWallSteel, and turned back. The final margin is therefore the clear
                // length minus the adjusted fRest; with 0.6 clear, it stays 0.3 unless fRest is
                // changed.
                fRest = fW - fRstX - fRstW - fMargin;
                ModPosAvoidWallSteel(ref fRest);
                fMargin = fW - fRstX - fRstW - fRest;
                fRightMargin = fMargin;
                // The mark runs from the right wall end back by the margin at z 0.55, with its
                // shifted copy 0.12 lower.
                MarkInter(pTrans, pEle, 0.5f * fW - fMargin, fMarkY, fZ2, 0.5f * fW, fMarkY, fZ2,
                    0.5f * fW - fMargin, fMarkY, fZ2 - 6.0f * fInnerSize, 0.5f * fW, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                // The tag goes 0.15 right of the margin start and 0.06 above the mark; a null
                // entry gets no tag.
                if (TEleSteelWall.m_pMJ2s[0] != null)
                {
                    fTagX = 0.5f * fW - fMargin + 0.15f;
                    fTagZ = fZ2 + 3.0f * fInnerSize;
                    AddATag(pTrans, pView, TEleSteelWall.m_pMJ2s[0], fTagX, fMarkY, fTagZ, 800);
                }
            }
            // The left side uses the same banding, taking the left hole's offset fLstX as the
            // clear length. Its mark runs from the left wall end to the margin at fBaseZ, and
            // m_pMJ2s[2] is tagged 0.15 left of the margin end.
            if (fLstX > 0.4f)
            {
                if (fLstX < 0.7f)
                {
                    fMargin = 0.3f;
                }
                else if (fLstX < 1.0f)
                {
                    fMargin = 0.35f;
                }
                else
                {
                    fMargin = 0.5f;
                }
                fRest = fLstX - fMargin;
                ModPosAvoidWallSteel(ref fRest);
                fMargin = fLstX - fRest;
                fLeftMargin = fMargin;
                MarkInter(pTrans, pEle, -0.5f * fW, fMarkY, fBaseZ, -0.5f * fW + fMargin, fMarkY, fBaseZ,
                    -0.5f * fW, fMarkY, fBaseZ - 6.0f * fInnerSize, -0.5f * fW + fMargin, fMarkY, fBaseZ - 6.0f * fInnerSize, null);
                if (TEleSteelWall.m_pMJ2s[2] != null)
                {
                    fTagX = -0.5f * fW + fMargin - 0.15f;
                    fTagZ = fBaseZ + 3.0f * fInnerSize;
                    AddATag(pTrans, pView, TEleSteelWall.m_pMJ2s[2], fTagX, fMarkY, fTagZ, 800);
                }
            }
            fZ1 = fZ2;
            // The right chain continues from 0.55 to 0.55 + 1.39 = 1.94. The right and left
            // margins are marked again at that height, tagged with m_pMJ2s[1] and m_pMJ2s[3].
            fZ2 = fZ1 + 1.39f;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 + 6.0f * fInnerSize, fMarkY, fZ1, fX2 + 6.0f * fInnerSize, fMarkY, fZ2, null);
            // Repeats the clear-length test, so the upper mark appears only where the lower one
            // did, using the stored fRightMargin rather than recomputing it.
            if (fW - fRstX - fRstW > 0.4f)
            {
                MarkInter(pTrans, pEle, 0.5f * fW - fRightMargin, fMarkY, fZ2, 0.5f * fW, fMarkY, fZ2,
                    0.5f * fW - fRightMargin, fMarkY, fZ2 - 6.0f * fInnerSize, 0.5f * fW, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                if (TEleSteelWall.m_pMJ2s[1] != null)
                {
                    fTagX = 0.5f * fW - fRightMargin + 0.15f;
                    fTagZ = fZ2 + 3.0f * fInnerSize;
                    AddATag(pTrans, pView, TEleSteelWall.m_pMJ2s[1], fTagX, fMarkY, fTagZ, 800);
                }
            }
            if (fLstX > 0.4f)
            {
                MarkInter(pTrans, pEle, -0.5f * fW, fMarkY, fZ2, -0.5f * fW + fLeftMargin, fMarkY, fZ2,
                    -0.5f * fW, fMarkY, fZ2 - 6.0f * fInnerSize, -0.5f * fW + fLeftMargin, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                if (TEleSteelWall.m_pMJ2s[3] != null)
                {
                    fTagX = -(0.5f * fW - fMargin + 0.15f);
                    fTagZ = fZ2 + 3.0f * fInnerSize;
                    AddATag(pTrans, pView, TEleSteelWall.m_pMJ2s[3], fTagX, fMarkY, fTagZ, 800);
                }
            }
            fZ1 = fZ2;
            fZ2 = fL;
            // The last right segment closes the chain from 1.94 to the wall height fL.
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1 + 6.0f * fInnerSize, fMarkY, fZ1, fX2 + 6.0f * fInnerSize, fMarkY, fZ2, null);

            //洞口上方水平尺寸
            fZ1 = fLstY + fLstH + fInnerSize;
            // The chain above the holes starts 0.02 above the left hole's head, with its shifted
            // copy 0.12 higher. It runs from the wall's left end to the left hole's left jamb,
            // then to its right jamb.
            fZ2 = fZ1;
            fX1 = -0.5f * fW;
            fX2 = -0.5f * fW + fLstX;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 + 6.0f * fInnerSize, fX2, fMarkY, fZ2 + 6.0f * fInnerSize, null);
            fX1 = fX2;
            fX2 = -0.5f * fW + fLstX + fLstW;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 + 6.0f * fInnerSize, fX2, fMarkY, fZ2 + 6.0f * fInnerSize, null);
            // When the right hole's head is lower, the gap segment drops to 0.02 above that head,
            // and the right hole's own segments always use that level. Example: heads at 2.1 and
            // 1.8 put the first two segments at 2.12 and the rest at 1.82.
            if (fRstY + fRstH < fLstY + fLstH)
            {
                fZ1 = fRstY + fRstH + fInnerSize;
                fZ2 = fZ1;
            }
            fX1 = fX2;
            fX2 = -0.5f * fW + fRstX;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 + 6.0f * fInnerSize, fX2, fMarkY, fZ2 + 6.0f * fInnerSize, null);
            fZ1 = fRstY + fRstH + fInnerSize;
            fZ2 = fZ1;
            fX1 = fX2;
            fX2 = -0.5f * fW + fRstX + fRstW;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 + 6.0f * fInnerSize, fX2, fMarkY, fZ2 + 6.0f * fInnerSize, null);
            fX1 = fX2;
            fX2 = 0.5f * fW;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 + 6.0f * fInnerSize, fX2, fMarkY, fZ2 + 6.0f * fInnerSize, null);

            //底部水平尺寸
            if (bUser)
            {
                // The bottom chain sits 0.02 below the base, or 0.02 below -0.035 when outer sizes
                // exist, with shifted copies 0.12 lower.
                fZ1 = -fInnerSize - 0.035f;
            }
            else
            {
                fZ1 = -fInnerSize;
            }
            fZ2 = fZ1;
            if (bUser)
            {
                // The left outer segments are ordered by which of fAR and fAUW reaches further, so
                // the chain goes outer end, nearer end, wall end. Example: fAR 0.1 and fAUW 0.3
                // give -0.5fW-0.3, then -0.5fW-0.1, then -0.5fW.
                if (fAR < fAUW)
                {
                    fX1 = -0.5f * fW - fAUW;
                    fX2 = -0.5f * fW - fAR;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                    fX1 = -0.5f * fW - fAR;
                    fX2 = -0.5f * fW;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                }
                else
                {
                    fX1 = -0.5f * fW - fAR;
                    fX2 = -0.5f * fW - fAUW;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                    fX1 = -0.5f * fW - fAUW;
                    fX2 = -0.5f * fW;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                }
                // The right side does the same with fAU and fAD, measured outward from 0.5fW.
                if (fAU < fAD)
                {
                    fX1 = 0.5f * fW + fAU;
                    fX2 = 0.5f * fW + fAD;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                    fX1 = 0.5f * fW;
                    fX2 = 0.5f * fW + fAU;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                }
                else
                {
                    fX1 = 0.5f * fW + fAD;
                    fX2 = 0.5f * fW + fAU;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                    fX1 = 0.5f * fW;
                    fX2 = 0.5f * fW + fAD;
                    MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                }
            }
            fX2 = -0.5f * fW;
            // If either sill is under 0.1, the wall-body chain has one segment from the left end
            // to the left hole's right jamb. Otherwise it marks points 0.05 each side of the
            // one-third and two-thirds points. Example: fW 3.0 gives -1.5, -0.55, -0.45, 0.45,
            // 0.55.
            if (fLstY < 0.1f || fRstY < 0.1f)
            {
                fX1 = fX2;
                fX2 = -0.5f * fW + fLstX + fLstW;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
            }
            else
            {
                fX1 = fX2;
                fX2 = -0.5f * fW + fW / 3.0f - 0.05f;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                fX1 = fX2;
                fX2 = -0.5f * fW + fW / 3.0f + 0.05f;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                fX1 = fX2;
                fX2 = -0.5f * fW + fW * 2.0f / 3.0f - 0.05f;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
                fX1 = fX2;
                fX2 = -0.5f * fW + fW * 2.0f / 3.0f + 0.05f;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
            }
            // Both branches leave the last point in fX2, so this segment closes the chain at the
            // right wall end.
            fX1 = fX2;
            fX2 = 0.5f * fW;
            MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);

            //总长
            fZ1 -= 4.0f * fInnerSize;
            // The overall line sits 0.08 below the bottom chain. With outer sizes, it spans from
            // the further of fAR and fAUW on the left to the further of fAU and fAD on the right,
            // each floored at 0; without them, it spans only the wall length.
            fZ2 = fZ1;
            if (bUser)
            {
                fMaxBottom = 0.0f;
                if (fMaxBottom < fAR)
                {
                    fMaxBottom = fAR;
                }
                if (fMaxBottom < fAUW)
                {
                    fMaxBottom = fAUW;
                }
                fX1 = -0.5f * fW - fMaxBottom;
                fMaxBottom = 0.0f;
                if (fMaxBottom < fAU)
                {
                    fMaxBottom = fAU;
                }
                if (fMaxBottom < fAD)
                {
                    fMaxBottom = fAD;
                }
                fX2 = 0.5f * fW + fMaxBottom;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
            }
            else
            {
                fX1 = -0.5f * fW;
                fX2 = 0.5f * fW;
                MarkInter(pTrans, pEle, fX1, fMarkY, fZ1, fX2, fMarkY, fZ2, fX1, fMarkY, fZ1 - 6.0f * fInnerSize, fX2, fMarkY, fZ2 - 6.0f * fInnerSize, null);
            }

            // Clearing the canvas view means the shared state no longer points at this view after
            // the method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Uses the same early returns, size reads and hole ordering as the front view, then builds
        /// a section view whose depth comes from the vertical rebar diameter.
        /// </summary>
        public void DrawWallUpViewForTwoHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pPart = pEle as FamilyInstance;
            float fL = 0.0f, fT = 0.0f, fW = 0.0f;
            if (TGsGlobal.States.GraphGroup.GetPreWallSize(pPart, ref fT, ref fW, ref fL) == false)
            {
                return;
            }

            float fAL = 0.0f, fAR = 0.0f, fAU = 0.0f, fALW = 0.0f, fARW = 0.0f, fAUW = 0.0f, fAD = 0.0f;
            bool bUser = TGsGlobal.States.GraphGroup.GetPreOutWallSize(pPart, ref fAL, ref fAR, ref fAU, ref fALW, ref fARW, ref fAUW, ref fAD);

            float fLstX = 0.0f, fLstY = 0.0f, fLstW = 0.0f, fLstH = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pPart, ref fLstX, ref fLstY, ref fLstW, ref fLstH);
            float fRstX = 0.0f, fRstY = 0.0f, fRstW = 0.0f, fRstH = 0.0f;
            TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pPart, ref fRstX, ref fRstY, ref fRstW, ref fRstH);
            if (fLstX + fLstW > fRstX + fRstW)
            {
                float fTemp = fLstX;
                fLstX = fRstX; fRstX = fTemp;
                fTemp = fLstY;
                fLstY = fRstY; fRstY = fTemp;
                fTemp = fLstW;
                fLstW = fRstW; fRstW = fTemp;
                fTemp = fLstH;
                fLstH = fRstH; fRstH = fTemp;
            }

            //绘制视图。
            string csCaption = "";

            ////////////////仰视图//////////////////
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The defaults 16 and 2 stay when TransDensity fails, pCell is null, or its type is
            // not 9. Otherwise SizeToStates fills shared state and the diameter is read back from
            // Parameter.Density.
            sbyte byVertRebarDia = 16;
            short nDensityType = 2;
            TCell pCell = null, pCell1 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pCell, ref pCell1, ref nDensityType)
                && pCell != null && pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                byVertRebarDia = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            // The diameter picks the height: up to 12 gives 0.144, up to 14 gives 0.159, and
            // anything larger gives 0.174. The default 16 gives 0.174, so fMarkZ is 0.087.
            float fHoriDimen;
            if (byVertRebarDia <= 12) fHoriDimen = 0.144f;
            else if (byVertRebarDia <= 14) fHoriDimen = 0.159f;
            else fHoriDimen = 0.174f;
            csCaption = "仰视图";
            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform pTrans = pPart.GetTransform();
            Transform pProj = Transform.Identity;
            #region 计算投影的视角
            // View Z follows element Z. View X and Y are the element's X and Y negated when not
            // mirrored, and taken unchanged when mirrored.
            if (!pPart.Mirrored)
            {
                pProj.BasisX = new XYZ(-pTrans.BasisX.X, -pTrans.BasisX.Y, -pTrans.BasisX.Z);
                pProj.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            }
            else
            {
                pProj.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
                pProj.BasisY = new XYZ(pTrans.BasisY.X, pTrans.BasisY.Y, pTrans.BasisY.Z);
            }
            pProj.BasisZ = new XYZ(pTrans.BasisZ.X, pTrans.BasisZ.Y, pTrans.BasisZ.Z);
            #endregion
            float fTagX = 0.0f, fTagY = 0.0f;
            // All marks and tags lie in the plane z = fMarkZ, and the view origin is the element
            // point (0, 0, fMarkZ).
            float fMarkZ = 0.5f * fHoriDimen;
            double dShiftX = 0.0, dShiftY = 0.0, dShiftZ = 0.0;
            UserToDevice(fMarkZ, ref dShiftZ);
            XYZ pPnt = new XYZ(dShiftX, dShiftY, dShiftZ);
            if (pTrans != null)
            {
                pPnt = pTrans.OfPoint(pPnt);
            }
            pProj.Origin = pPnt;
            pBox.Transform = pProj;

            // fMaxBottom is the same widest outer value as in the front view. In plan, the y
            // half-extent is half the thickness plus fAL, fARW and 0.12.
            float fRealHoriDimen = (float)fHoriDimen, fInnerSize = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                fMaxBottom = (float)TEleSteelWall.m_fLeftRightLen;
            if (fMaxBottom < fAR)
            {
                fMaxBottom = fAR;
            }
            if (fMaxBottom < fAU)
            {
                fMaxBottom = fAU;
            }
            if (fMaxBottom < fAUW)
            {
                fMaxBottom = fAUW;
            }
            if (fMaxBottom < fAD)
            {
                fMaxBottom = fAD;
            }
            UserToDevice(0.5f * fW + fMaxBottom + 5.0f * fInnerSize, 0.5f * fT + fAL + fARW + 6.0f * fInnerSize, ref dShiftX, ref dShiftY);
            // The box depth is half of (fRealHoriDimen - 0.07) each side of the origin. Example:
            // 0.174 gives ±0.052, so the box spans element z 0.035 to 0.139.
            UserToDevice(0.5f * (fRealHoriDimen - 0.07f), ref dShiftZ);
            pBox.Min = new XYZ(-dShiftX, -dShiftY, -dShiftZ);
            pBox.Max = new XYZ(dShiftX, dShiftY, dShiftZ);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", csCaption, pBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Shading;
            Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("仰视图");
            }
            SetSteelShowInView(pEle, pView, false);

            // These calls come after SetSteelShowInView on the same view.
            HideRebarInView("3b", pView);
            HideRebarInView("3c", pView);

            //洞口及墙边水平尺寸
            float fX1 = -0.5f * fW, fY1 = -0.5f * fT - fInnerSize;
            // The chain runs 0.02 outside the face at y = -0.5fT, with shifted copies 0.12 further
            // out. Example: fW 3.0 with holes at 0.5 (W 0.8) and 1.8 (W 0.6) gives -1.5, -1.0,
            // -0.2, 0.3, 0.9, 1.5.
            float fX2 = -0.5f * fW + fLstX, fY2 = fY1;
            MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            fX1 = fX2;
            fX2 = fX1 + fLstW;
            MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            fX1 = fX2;
            fX2 = -0.5f * fW + fRstX;
            MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            fX1 = fX2;
            fX2 = -0.5f * fW + fRstX + fRstW;
            MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            fX1 = fX2;
            fX2 = 0.5f * fW;
            MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            // With outer sizes, the chain extends by fAR then fAUW on the left and by fAU then fAD
            // on the right, in that fixed order. Without them, both ends extend by
            // m_fLeftRightLen.
            if (bUser)
            {
                fX1 = -0.5f * fW - fAR;
                fX2 = -0.5f * fW;
                MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
                fX1 = -0.5f * fW - fAUW;
                fX2 = -0.5f * fW - fAR;
                MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
                fX1 = 0.5f * fW;
                fX2 = 0.5f * fW + fAU;
                MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
                fX1 = 0.5f * fW + fAU;
                fX2 = 0.5f * fW + fAD;
                MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            }
            else
            {
                fX1 = -0.5f * fW - (float)TEleSteelWall.m_fLeftRightLen;
                fX2 = -0.5f * fW;
                MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
                fX1 = 0.5f * fW;
                fX2 = 0.5f * fW + (float)TEleSteelWall.m_fLeftRightLen;
                MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1, fY1 - 6.0f * fInnerSize, fMarkZ, fX2, fY2 - 6.0f * fInnerSize, fMarkZ, null);
            }

            //墙厚尺寸
            fX1 = 0.5f * fW + fInnerSize + 0.5f * (float)TEleSteelWall.m_fLeftRightLen;
            // The thickness mark spans y from -0.5fT to 0.5fT, at an x 0.02 plus half of
            // m_fLeftRightLen beyond the right end. Its shifted copy lies a further 0.1 plus half
            // of m_fLeftRightLen out.
            fY1 = -0.5f * fT;
            fX2 = fX1;
            fY2 = 0.5f * fT;
            float fOffset = 5.0f * fInnerSize + 0.5f * (float)TEleSteelWall.m_fLeftRightLen;
            MarkInter(pTrans, pEle, fX1, fY1, fMarkZ, fX2, fY2, fMarkZ, fX1 + fOffset, fY1, fMarkZ, fX2 + fOffset, fY2, fMarkZ, null);

            // m_pTTs[0] and [1] are tagged 0.15 and 0.3 left of the left hole's left jamb, and [2]
            // and [3] 0.15 and 0.3 right of the right hole's right jamb. Each tag sits 0.06
            // outside the face, and null entries are skipped.
            if (TEleSteelWall.m_pTTs[0] != null)
            {
                fTagX = -0.5f * fW + fLstX - 0.05f - 0.15f + 0.05f;
                fTagY = -0.5f * fT - 3.0f * fInnerSize;
                AddATag(pTrans, pView, TEleSteelWall.m_pTTs[0], fTagX, fTagY, fMarkZ, 800);
            }
            if (TEleSteelWall.m_pTTs[1] != null)
            {
                fTagX = -0.5f * fW + fLstX - 0.05f - 0.3f + 0.05f;
                fTagY = -0.5f * fT - 3.0f * fInnerSize;
                AddATag(pTrans, pView, TEleSteelWall.m_pTTs[1], fTagX, fTagY, fMarkZ, 800);
            }
            if (TEleSteelWall.m_pTTs[2] != null)
            {
                fTagX = -0.5f * fW + fRstX + fRstW + 0.05f + 0.15f - 0.05f;
                fTagY = -0.5f * fT - 3.0f * fInnerSize;
                AddATag(pTrans, pView, TEleSteelWall.m_pTTs[2], fTagX, fTagY, fMarkZ, 800);
            }
            if (TEleSteelWall.m_pTTs[3] != null)
            {
                fTagX = -0.5f * fW + fRstX + fRstW + 0.05f + 0.3f - 0.05f;
                fTagY = -0.5f * fT - 3.0f * fInnerSize;
                AddATag(pTrans, pView, TEleSteelWall.m_pTTs[3], fTagX, fTagY, fMarkZ, 800);
            }
            // Clears the shared canvas view as the front view does.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
