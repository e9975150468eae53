/*
 * Builds the 2-2, 3-3 and 4-4 section views for one precast bay-window family instance and
 * annotates each with MarkInter segments and AddATag labels. Each method reads the window,
 * wall-hole and span sizes through the shared GraphGroup state, then sets the canvas proportion to
 * 20. It then builds a section box centred at a height inside the element and creates the view. It
 * stores that view in CanvasWin.m_pView while annotating and clears it at the end. Bar sizes come
 * from the TEleSteelBayWindow strings via TransDensity, with hard-coded defaults kept when a
 * string does not yield a steel cell.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GsNetDataSource;

namespace PrivoNia
{
    // 预制构件方案顶层
    public partial class TGraphGroup : TGraph
    {
        #region 预制凸窗剖面施工图 -------------------------------------
        /// <summary>
        /// Produces section 2-2 with the element outline segment, the longitudinal bar spacing
        /// along both sides, the stirrup spacing, the lower span widths and the upper horizontal
        /// bars, finishing with a tag on the first m_pDownSpanSteels entry when present. Input that
        /// is not exactly a FamilyInstance, or whose bay-window size cannot be read, leaves the
        /// view state untouched.
        /// </summary>
        public void DrawBayWindow22ViewForOneHole(Element pEle)
        {
            // An exact type comparison, so a subclass of FamilyInstance would also be rejected
            // here.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pInsEle = (FamilyInstance)pEle;

            float fLen = 0, fHei, fDep;
            fHei = fDep = fLen = 0;
            // Stops before any view is created when the bay-window length, height and depth cannot
            // be read.
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pInsEle, ref fLen, ref fHei, ref fDep))
            {
                return;
            }
            float fWallHoleLen = 0, fWallHoleHei = 0, fWallHoleTopH = 0, fWallHoleBottomH = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInsEle, ref fWallHoleLen, ref fWallHoleHei, ref fWallHoleTopH, ref fWallHoleBottomH);

            // Defaults used if GetPreBayWindowSpanSize leaves a value unchanged; all lengths here
            // are in the same user units as the sizes above.
            float fUpSpanH = 0.115f;
            float fUpSpanW = 0.12f;
            float fDownSpanH = 0.525f;
            float fRSpanW = 0.2f;
            float fLSpanW = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pInsEle, ref fUpSpanH, ref fUpSpanW, ref fDownSpanH, ref fRSpanW, ref fLSpanW);

            string sViewId = "";
            // Must be set before fOffDis is derived below: with proportion 20, fOffDis = 0.001 ×
            // 20 = 0.02, so every 6 × fOffDis leader offset is 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewId = "2";

            BoundingBoxXYZ pBX = new BoundingBoxXYZ();
            Transform pTrans = pInsEle.GetTransform();
            // BasisX is kept while Y and Z are both negated, a 180° turn about the element's X
            // axis, which keeps the frame right-handed and makes the box look along the reversed
            // element Z.
            Transform pTran = Transform.Identity;
            pTran.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            pTran.BasisZ = new XYZ(-pTrans.BasisZ.X, -pTrans.BasisZ.Y, -pTrans.BasisZ.Z);
            pTran.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            double dX = 0, dY = 0, dZ = 0;
            float fX, fY, fZ;
            // Cut height for 2-2: just below the wall-hole height by half the upper span height,
            // plus a small 0.005 offset; only dZ is set, so the centre lies on the element's local
            // Z axis before OfPoint moves it into model space.
            fZ = fWallHoleHei - 0.5f * fUpSpanH + 0.005f;
            this.UserToDevice(fZ, ref dZ);
            XYZ vCenter = new XYZ(dX, dY, dZ);
            if (pTrans != null)
                vCenter = pTrans.OfPoint(vCenter);
            pTran.Origin = vCenter;

            pBX.Transform = pTran;
            float fOffDis = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half-extents of the section box: with fDep = 1.6, fLen = 1.5 and fDownSpanH = 0.525,
            // X reaches 0.8 + 0.16 = 0.96 and Y reaches 0.75 + 0.525 + 0.16 = 1.435 either side of
            // the origin, leaving 8 × fOffDis of margin for the annotations.
            this.UserToDevice(0.5f * fDep + 8f * fOffDis, 0.5f * fLen + fDownSpanH + 8f * fOffDis, ref dX, ref dY);
            // The box depth equals the upper span height (half above and half below the cut), so
            // the view only sees that band.
            this.UserToDevice(0.5f * fUpSpanH, ref dZ);
            pBX.Min = new XYZ(-dX, -dY, -dZ);
            pBX.Max = new XYZ(dX, dY, dZ);

            // The view id "2" and the "2-2" title distinguish this section from the 3-3 and 4-4
            // views built with the same view name.
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sViewId, pBX);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter paramTitle = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (paramTitle != null)
                paramTitle.Set("2-2");

            this.SetSteelShowInView(pEle, pView, false);

            // First segment: the full fLen height drawn beside the +X face, pushed further out by
            // TEleSteelBeamWall.m_fLeftRightLen, with its offset copy 6 × fOffDis further out.
            fX = 0.5f * fDep + fOffDis + TEleSteelBeamWall.m_fLeftRightLen;
            fY = -0.5f * fLen;
            float fXT, fYT, fZT;
            fXT = fX; fYT = 0.5f * fLen; fZT = fZ;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            //纵筋
            TCell pNum = null, pDia = null;
            short iType = 2;
            short iLInt = 200;
            sbyte iLDia = 8;
            // The diameter and interval are taken from the shared Parameter.Density state after
            // SizeToStates, not from pNum; when the string does not convert to a steel cell the 8
            // / 200 defaults stay.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iLDia = TGsGlobal.WStates.Parameter.Density.diameter;
                iLInt = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iLDia, 3);

            float fProtestLayer = TEleSteelBayWindow.m_fProtect;
            float fTop = 0.5f * fLen;
            float fBottom = -0.5f * fLen - fDownSpanH;
            // The longitudinal run spans from the bottom of the lower span to the top of the
            // window, less 0.035 at the bottom and 0.04 at the top.
            float fSpan = fTop - fBottom - 0.035f - 0.04f;
            // Adding 0.9 before truncation rounds the count up unless the fraction is below 0.1:
            // span 1.95 with interval 200 gives 9.75 + 0.9 → 10 spaces of 0.195.
            int iNum = (int)(fSpan / (iLInt * 0.001f) + 0.9f);
            if (iNum < 1) iNum = 1;
            float fStep = fSpan / iNum;
            fX = fXT = -(0.5f * fDep + fOffDis);
            fY = fYT = fBottom;
            int i;
            // With iNum = 10 this draws 11 segments on the −X side: first the 0.035 end piece,
            // then ten equal steps ending at fBottom + 0.035 + fSpan.
            for (i = 0; i <= iNum; i++)
            {
                fY = fYT;
                fYT = fBottom + 0.035f + fStep * i;
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX - 6 * fOffDis, fY, fZ, fXT - 6 * fOffDis, fYT, fZT, null);
            }
            // Closing segment from the last step to the window top; with the numbers above it is
            // the 0.04 end piece.
            fY = fYT;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX - 6 * fOffDis, fY, fZ, fXT - 6 * fOffDis, fYT, fZT, null);

            // Overall height from the lower span bottom to the window top, set 6 × fOffDis beyond
            // the +X face so it sits outside the stirrup segments drawn at 1 × fOffDis.
            fX = fXT = 0.5f * fDep + 6 * fOffDis;
            fY = -0.5f * fLen - fDownSpanH;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            //箍筋
            fX = fXT = 0.5f * fDep + fOffDis;
            short iHornInt = 200;
            sbyte iHornDia = 6;
            // Stirrup interval uses m_sHornSteelForBottom in 2-2, while the bar diameter used for
            // the end offset comes from m_sHornSteel below.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForBottom, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iHornDia = TGsGlobal.WStates.Parameter.Density.diameter;
                iHornInt = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iHornDia, 3);

            sbyte iSteelDia = 6;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteel, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iSteelDia = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            float fSteelDia;
            fSteelDia = GetSteelDiam(iSteelDia, 3);

            // fTop − fBottom − fLen reduces to fDownSpanH, so this is the lower span height less
            // 0.05 at each end: 0.525 gives 0.425.
            fSpan = fTop - fBottom - fLen - 0.05f - 0.05f;
            // Subtracting 0.001 before truncation keeps an exact multiple from gaining a space:
            // 0.425 / 0.2 = 2.125 → iNum 2, while 0.4 / 0.2 gives 1.
            iNum = (int)(fSpan / (iHornInt * 0.001f) - 0.001f);
            if (iNum < 1) iNum = 1;
            float[] ff2 = new float[iNum + 1];
            ff2[0] = 0.5f * (fSpan - iHornInt * 0.001f * (iNum - 1));
            // ff2[0] is half of what remains after iNum − 1 full intervals; when that half is no
            // wider than half an interval, the whole remainder becomes one piece and the count
            // drops by one. Example: span 0.15 clamps iNum to 1, ff2[0] = 0.075 ≤ 0.1, so ff2[0]
            // becomes 0.15 and iNum 0, leaving a single 0.15 segment.
            if (ff2[0] <= 0.5f * iHornInt * 0.001f)
            {
                ff2[0] = ff2[0] * 2;
                iNum--;
                for (i = 1; i < iNum + 1; i++)
                    ff2[i] = iHornInt * 0.001f;
            }
            else
            {
                // Otherwise the remainder is split into two equal end pieces ahead of the full
                // intervals: span 0.425 gives ff2 = {0.1125, 0.1125, 0.2}, summing back to 0.425.
                ff2[1] = ff2[0];
                for (i = 2; i < iNum + 1; i++)
                    ff2[i] = iHornInt * 0.001f;
            }
            fY = 0.5f * fLen;
            // Simplifies to −0.5·fLen + cover − 1.5 × bar diameter, with the diameter scaled by
            // 0.001; a 6 bar and 0.015 cover give −0.5·fLen + 0.006.
            fYT = 0.5f * fLen - fLen + fProtestLayer + 0.5f * fSteelDia * 0.001f - 2 * fSteelDia * 0.001f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            fY = fYT;
            // The 0.05 end margin below the window bottom, matching the first 0.05 removed from
            // fSpan above.
            fYT = -0.5f * fLen - 0.05f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            // Walks downward through ff2, so the pieces drawn always sum to fSpan; the final
            // segment then closes the remaining 0.05 to the lower span bottom.
            for (i = 0; i < iNum + 1; i++)
            {
                fY = fYT;
                fYT = fYT - ff2[i];
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            }
            fY = fYT;
            fYT = -0.5f * fLen - fDownSpanH;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            // A second height chain at X = fOffDis, split at the window bottom into the lower span
            // height and the window length.
            fX = fXT = fOffDis;
            fY = -0.5f * fLen - fDownSpanH;
            fYT = -0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            fY = fYT;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            // Horizontal chain just below the lower span: the fRSpanW width at −X, the middle
            // part, then fLSpanW at +X. fDep = 1.6 with both spans 0.2 gives 0.2, 1.2 and 0.2;
            // offsets go downward in Y instead of sideways in X.
            fY = fYT = -0.5f * fLen - fDownSpanH - 1 * fOffDis;
            fX = -0.5f * fDep;
            fXT = fX + fRSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);

            //上水平筋
            float fU2LenOff = 0.155f;
            int iU2Num;
            short iU2Int = 200;
            sbyte iU2Dia = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForBottom, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iU2Dia = TGsGlobal.WStates.Parameter.Density.diameter;
                iU2Int = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iU2Dia, 3);

            // f3 and fDistance are the inner edges of the two span widths, and the bars are laid
            // out between them.
            float f3 = -0.5f * fDep + fRSpanW;
            float fDistance = 0.5f * fDep - fLSpanW;
            // Bar count leaves 0.1 at each end and uses the same −0.001 truncation: 1.2 − 0.2 =
            // 1.0 over 0.2 gives 4. A zero or negative count skips the loop below.
            iU2Num = (int)((fDistance - f3 - 0.2f) / (0.001f * iU2Int) - 0.001f);

            // This chain sits above the window top by 0.155 plus fOffDis, with offsets going
            // further up in Y.
            fY = fYT = 0.5f * fLen + fU2LenOff + fOffDis;
            fX = -0.5f * fDep + fRSpanW;
            fXT = fX + 0.1f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);

            // The bars are centred on the midpoint of the two inner edges: with the numbers above
            // the midpoint is 0 and the bars fall at −0.3, −0.1, 0.1 and 0.3, after the fixed 0.1
            // piece from −0.6 to −0.5.
            float fStepy = 0.5f * (f3 + fDistance);
            for (i = 0; i < iU2Num; i++)
            {
                fX = fXT;
                fXT = fStepy - 0.5f * (iU2Num - 1) * 0.001f * iU2Int + 0.001f * iU2Int * i;
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);
            }

            // Closes the chain from the last bar to 0.1 short of the +X inner edge, then adds that
            // 0.1 end piece.
            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW - 0.1f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);

            if (TEleSteelBayWindow.m_pDownSpanSteels[0] != null)
            {
                // Places the tag half an interval past the first bar (−0.2 in the example),
                // between the first two bars.
                fX = fStepy - 0.5f * (iU2Num - 1) * 0.001f * iU2Int + 0.001f * iU2Int * 0.5f;
                fY = 0.5f * fLen + 6 * fOffDis;
                AddATag(pTrans, pView, TEleSteelBayWindow.m_pDownSpanSteels[0], fX, fY, fZ, TGsREnum.TGsSteelTagPosNorEnum.PosRightTop);
            }
            // Cleared so later drawing does not target this section view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Produces section 3-3 at mid height of the bottom part of the wall hole: the outline
        /// segment, the longitudinal spacing on both sides, tags for m_pLateralSteels entries 10
        /// and 11, and the lower span width chain. It draws no stirrup or upper horizontal bar
        /// chains.
        /// </summary>
        public void DrawBayWindow33ViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pInsEle = (FamilyInstance)pEle;

            float fLen = 0, fHei, fDep;
            fHei = fDep = fLen = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pInsEle, ref fLen, ref fHei, ref fDep))
            {
                return;
            }
            float fWallHoleLen = 0, fWallHoleHei = 0, fWallHoleTopH = 0, fWallHoleBottomH = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInsEle, ref fWallHoleLen, ref fWallHoleHei, ref fWallHoleTopH, ref fWallHoleBottomH);

            float fUpSpanH = 0.115f;
            float fUpSpanW = 0.12f;
            float fDownSpanH = 0.525f;
            float fRSpanW = 0.2f;
            float fLSpanW = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pInsEle, ref fUpSpanH, ref fUpSpanW, ref fDownSpanH, ref fRSpanW, ref fLSpanW);

            string sViewId = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewId = "3";

            BoundingBoxXYZ pBX = new BoundingBoxXYZ();
            Transform pTrans = pInsEle.GetTransform();
            Transform pTran = Transform.Identity;
            pTran.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            pTran.BasisZ = new XYZ(-pTrans.BasisZ.X, -pTrans.BasisZ.Y, -pTrans.BasisZ.Z);
            pTran.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            double dX = 0, dY = 0, dZ = 0;
            float fX, fY, fZ;
            // Cut height for 3-3: half of fWallHoleBottomH above fWallHoleHei, which is lower than
            // the 4-4 cut.
            fZ = fWallHoleHei + 0.5f * fWallHoleBottomH;
            this.UserToDevice(fZ, ref dZ);
            XYZ vCenter = new XYZ(dX, dY, dZ);
            if (pTrans != null)
                vCenter = pTrans.OfPoint(vCenter);
            pTran.Origin = vCenter;

            pBX.Transform = pTran;
            float fOffDis = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            this.UserToDevice(0.5f * fDep + 8f * fOffDis, 0.5f * fLen + fDownSpanH + 8f * fOffDis, ref dX, ref dY);
            // A fixed half-depth of 0.3 either side of the cut, instead of one taken from a span
            // size.
            this.UserToDevice(0.3f, ref dZ);
            pBX.Min = new XYZ(-dX, -dY, -dZ);
            pBX.Max = new XYZ(dX, dY, dZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sViewId, pBX);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter paramTitle = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (paramTitle != null)
                paramTitle.Set("3-3");

            this.SetSteelShowInView(pEle, pView, false);

            fX = 0.5f * fDep + fOffDis + TEleSteelBeamWall.m_fLeftRightLen;
            fY = -0.5f * fLen;
            float fXT, fYT, fZT;
            fXT = fX; fYT = 0.5f * fLen; fZT = fZ;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            //纵筋
            TCell pNum = null, pDia = null;
            short iType = 2;
            short iLInt = 200;
            sbyte iLDia = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iLDia = TGsGlobal.WStates.Parameter.Density.diameter;
                iLInt = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iLDia, 3);

            // Same longitudinal layout as 2-2: span less 0.035 and 0.04, count rounded up unless
            // the fraction is under 0.1.
            float fTop = 0.5f * fLen;
            float fBottom = -0.5f * fLen - fDownSpanH;
            float fSpan = fTop - fBottom - 0.035f - 0.04f;
            int iNum = (int)(fSpan / (iLInt * 0.001f) + 0.9f);
            if (iNum < 1) iNum = 1;
            float fStep = fSpan / iNum;
            fX = fXT = -(0.5f * fDep + fOffDis);
            fY = fYT = fBottom;
            int i;
            for (i = 0; i <= iNum; i++)
            {
                fY = fYT;
                fYT = fBottom + 0.035f + fStep * i;
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX - 6 * fOffDis, fY, fZ, fXT - 6 * fOffDis, fYT, fZT, null);
            }
            fY = fYT;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX - 6 * fOffDis, fY, fZ, fXT - 6 * fOffDis, fYT, fZT, null);

            // The overall height sits at 1 × fOffDis here, while 2-2 and 4-4 place it at 6 ×
            // fOffDis.
            fX = fXT = 0.5f * fDep + fOffDis;
            fY = -0.5f * fLen - fDownSpanH;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            // Entries 10 and 11 are tagged independently; a null entry simply gets no tag.
            if (TEleSteelBayWindow.m_pLateralSteels[10] != null)
            {
                // Each tag is pulled 5 × fOffDis (0.1) inward from the inner edge of its span
                // width and set 0.1 below the window bottom.
                fX = -0.5f * fDep + fRSpanW + 5 * fOffDis;
                fY = -0.5f * fLen - 0.1f;
                AddATag(pTrans, pView, TEleSteelBayWindow.m_pLateralSteels[10], fX, fY, fZ, TGsREnum.TGsSteelTagPosNorEnum.PosRightTop);
            }
            if (TEleSteelBayWindow.m_pLateralSteels[11] != null)
            {
                fX = 0.5f * fDep - fLSpanW - 5 * fOffDis;
                fY = -0.5f * fLen - 0.1f;
                AddATag(pTrans, pView, TEleSteelBayWindow.m_pLateralSteels[11], fX, fY, fZ, TGsREnum.TGsSteelTagPosNorEnum.PosRightTop);
            }

            // Same three-part width chain as the other sections, giving fRSpanW, the middle width
            // and fLSpanW.
            fY = fYT = -0.5f * fLen - fDownSpanH - 1 * fOffDis;
            fX = -0.5f * fDep;
            fXT = fX + fRSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);

            // Released after the last tag so the canvas no longer points at the 3-3 view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Produces section 4-4 through the upper span: the same dimension chains as 2-2, but the
        /// stirrup interval and upper bar sizes come from the …ForTop strings, and the tag uses the
        /// first m_pUpSpanSteels entry.
        /// </summary>
        public void DrawBayWindow44ViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pInsEle = (FamilyInstance)pEle;

            float fLen = 0, fHei, fDep;
            fHei = fDep = fLen = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pInsEle, ref fLen, ref fHei, ref fDep))
            {
                return;
            }
            float fWallHoleLen = 0, fWallHoleHei = 0, fWallHoleTopH = 0, fWallHoleBottomH = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInsEle, ref fWallHoleLen, ref fWallHoleHei, ref fWallHoleTopH, ref fWallHoleBottomH);

            float fUpSpanH = 0.115f;
            float fUpSpanW = 0.12f;
            float fDownSpanH = 0.525f;
            float fRSpanW = 0.2f;
            float fLSpanW = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pInsEle, ref fUpSpanH, ref fUpSpanW, ref fDownSpanH, ref fRSpanW, ref fLSpanW);

            string sViewId = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewId = "4";

            BoundingBoxXYZ pBX = new BoundingBoxXYZ();
            Transform pTrans = pInsEle.GetTransform();
            Transform pTran = Transform.Identity;
            pTran.BasisX = new XYZ(pTrans.BasisX.X, pTrans.BasisX.Y, pTrans.BasisX.Z);
            pTran.BasisZ = new XYZ(-pTrans.BasisZ.X, -pTrans.BasisZ.Y, -pTrans.BasisZ.Z);
            pTran.BasisY = new XYZ(-pTrans.BasisY.X, -pTrans.BasisY.Y, -pTrans.BasisY.Z);
            double dX = 0, dY = 0, dZ = 0;
            float fX, fY, fZ;
            // Cut height for 4-4: above fWallHoleHei + fWallHoleBottomH by half the upper span
            // width plus 0.015, the highest of the three cuts.
            fZ = fWallHoleHei + fWallHoleBottomH + 0.5f * fUpSpanW + 0.5f * 0.03f;
            this.UserToDevice(fZ, ref dZ);
            XYZ vCenter = new XYZ(dX, dY, dZ);
            if (pTrans != null)
                vCenter = pTrans.OfPoint(vCenter);
            pTran.Origin = vCenter;

            pBX.Transform = pTran;
            float fOffDis = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            this.UserToDevice(0.5f * fDep + 8f * fOffDis, 0.5f * fLen + fDownSpanH + 8f * fOffDis, ref dX, ref dY);
            // Half-depth matches the offset used for the cut height, so the box bottom lands on
            // fWallHoleHei + fWallHoleBottomH.
            this.UserToDevice(0.5f * fUpSpanW + 0.5f * 0.03f, ref dZ);
            pBX.Min = new XYZ(-dX, -dY, -dZ);
            pBX.Max = new XYZ(dX, dY, dZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sViewId, pBX);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter paramTitle = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (paramTitle != null)
                paramTitle.Set("4-4");

            this.SetSteelShowInView(pEle, pView, false);

            fX = 0.5f * fDep + fOffDis + TEleSteelBeamWall.m_fLeftRightLen;
            fY = -0.5f * fLen;
            float fXT, fYT, fZT;
            fXT = fX; fYT = 0.5f * fLen; fZT = fZ;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            //纵筋
            TCell pNum = null, pDia = null;
            short iType = 2;
            short iLInt = 200;
            sbyte iLDia = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iLDia = TGsGlobal.WStates.Parameter.Density.diameter;
                iLInt = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iLDia, 3);

            float fProtestLayer = TEleSteelBayWindow.m_fProtect;
            float fTop = 0.5f * fLen;
            float fBottom = -0.5f * fLen - fDownSpanH;
            float fSpan = fTop - fBottom - 0.035f - 0.04f;
            int iNum = (int)(fSpan / (iLInt * 0.001f) + 0.9f);
            if (iNum < 1) iNum = 1;
            float fStep = fSpan / iNum;
            fX = fXT = -(0.5f * fDep + fOffDis);
            fY = fYT = fBottom;
            int i;
            for (i = 0; i <= iNum; i++)
            {
                fY = fYT;
                fYT = fBottom + 0.035f + fStep * i;
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX - 6 * fOffDis, fY, fZ, fXT - 6 * fOffDis, fYT, fZT, null);
            }
            fY = fYT;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX - 6 * fOffDis, fY, fZ, fXT - 6 * fOffDis, fYT, fZT, null);

            fX = fXT = 0.5f * fDep + 6 * fOffDis;
            fY = -0.5f * fLen - fDownSpanH;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            //箍筋
            fX = fXT = 0.5f * fDep + fOffDis;
            short iHornInt = 200;
            sbyte iHornDia = 6;
            // Interval and diameter come from m_sHornSteelForTop here, where 2-2 uses
            // m_sHornSteelForBottom.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForTop, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iHornDia = TGsGlobal.WStates.Parameter.Density.diameter;
                iHornInt = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iHornDia, 3);

            sbyte iSteelDia = 6;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteel, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iSteelDia = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            float fSteelDia;
            fSteelDia = GetSteelDiam(iSteelDia, 3);

            // As in 2-2, this reduces to fDownSpanH − 0.1 and is split into ff2 pieces by the same
            // rule.
            fSpan = fTop - fBottom - fLen - 0.05f - 0.05f;
            iNum = (int)(fSpan / (iHornInt * 0.001f) - 0.001f);
            if (iNum < 1) iNum = 1;
            float[] ff2 = new float[iNum + 1];
            ff2[0] = 0.5f * (fSpan - iHornInt * 0.001f * (iNum - 1));
            if (ff2[0] <= 0.5f * iHornInt * 0.001f)
            {
                ff2[0] = ff2[0] * 2;
                iNum--;
                for (i = 1; i < iNum + 1; i++)
                    ff2[i] = iHornInt * 0.001f;
            }
            else
            {
                ff2[1] = ff2[0];
                for (i = 2; i < iNum + 1; i++)
                    ff2[i] = iHornInt * 0.001f;
            }
            fY = 0.5f * fLen;
            // Subtracts one bar diameter where 2-2 subtracts two, giving −0.5·fLen + cover − 0.5 ×
            // diameter; a 6 bar with 0.015 cover gives −0.5·fLen + 0.012.
            fYT = 0.5f * fLen - fLen + fProtestLayer + 0.5f * fSteelDia * 0.001f - 1 * fSteelDia * 0.001f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            fY = fYT;
            fYT = -0.5f * fLen - 0.05f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            for (i = 0; i < iNum + 1; i++)
            {
                fY = fYT;
                fYT = fYT - ff2[i];
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            }
            fY = fYT;
            fYT = -0.5f * fLen - fDownSpanH;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            fX = fXT = fOffDis;
            fY = -0.5f * fLen - fDownSpanH;
            fYT = -0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);
            fY = fYT;
            fYT = 0.5f * fLen;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX + 6 * fOffDis, fY, fZ, fXT + 6 * fOffDis, fYT, fZT, null);

            fY = fYT = -0.5f * fLen - fDownSpanH - 1 * fOffDis;
            fX = -0.5f * fDep;
            fXT = fX + fRSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY - 6 * fOffDis, fZ, fXT, fYT - 6 * fOffDis, fZT, null);

            //上水平筋
            float fU2LenOff = 0.155f;
            int iU2Num;
            short iU2Int = 200;
            sbyte iU2Dia = 8;
            // Upper horizontal bar size comes from m_sUpSteelForTop, where 2-2 uses
            // m_sUpSteelForBottom; the layout and centring rules are unchanged.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForTop, ref pNum, ref pDia, ref iType) && pNum != null && pNum.GetCellType() == (sbyte)enumCell.Steel)
            {
                pNum.SizeToStates();
                iU2Dia = TGsGlobal.WStates.Parameter.Density.diameter;
                iU2Int = TGsGlobal.WStates.Parameter.Density.interval;
            }
            GetSteelDiam(iU2Dia, 3);

            float f3 = -0.5f * fDep + fRSpanW;
            float fDistance = 0.5f * fDep - fLSpanW;
            iU2Num = (int)((fDistance - f3 - 0.2f) / (0.001f * iU2Int) - 0.001f);

            fY = fYT = 0.5f * fLen + fU2LenOff + fOffDis;
            fX = -0.5f * fDep + fRSpanW;
            fXT = fX + 0.1f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);

            float fStepy = 0.5f * (f3 + fDistance);
            for (i = 0; i < iU2Num; i++)
            {
                fX = fXT;
                fXT = fStepy - 0.5f * (iU2Num - 1) * 0.001f * iU2Int + 0.001f * iU2Int * i;
                MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);
            }

            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW - 0.1f;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);
            fX = fXT;
            fXT = 0.5f * fDep - fLSpanW;
            MarkInter(pTrans, pEle, fX, fY, fZ, fXT, fYT, fZT, fX, fY + 6 * fOffDis, fZ, fXT, fYT + 6 * fOffDis, fZT, null);

            // The tag position is the same half-interval past the first bar as in 2-2, but it
            // labels m_pUpSpanSteels[0] and is skipped when that entry is null.
            if (TEleSteelBayWindow.m_pUpSpanSteels[0] != null)
            {
                fX = fStepy - 0.5f * (iU2Num - 1) * 0.001f * iU2Int + 0.001f * iU2Int * 0.5f;
                fY = 0.5f * fLen + 6 * fOffDis;
                AddATag(pTrans, pView, TEleSteelBayWindow.m_pUpSpanSteels[0], fX, fY, fZ, TGsREnum.TGsSteelTagPosNorEnum.PosRightTop);
            }

            // Cleared as in the other sections, once all segments and the tag are placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #endregion

    }
}
