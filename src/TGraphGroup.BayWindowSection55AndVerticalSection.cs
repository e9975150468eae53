/*
 * Builds two partial section views of a precast bay window family instance and annotates them with
 * dimension chains and rebar tags. Both methods take the same path: read sizes through the
 * GraphGroup helpers, build a section box from the family transform, create the view with
 * FormPartSectView, and publish it on CanvasWin.m_pView while MarkInter and AddATag run, then set
 * it back to null. The first method draws section 5-5, a horizontal cut just below the window top,
 * and dimensions widths, horn lengths and the bar spacing along the window. The second draws a
 * vertical section at the wall end and chains the lateral bar spacings down the full height. Bar
 * diameters and intervals come from density strings parsed by TransDensity, with fallback values
 * when no usable cell is found.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws detail 5 for one opening. It returns without creating a view if the element is not
        /// exactly a FamilyInstance or if the bay window size cannot be read.
        /// </summary>
        public void DrawBayWindow55ViewForOneHole(Element pEle)
        {
            // This compares exact types, so a subclass of FamilyInstance is rejected as well.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pFam = (FamilyInstance)pEle;
            float fWindowWid = 0, fWindowHig = 0, fWindowLen = 0;
            // The sizes are filled by ref. A false result stops the method before any view exists,
            // so nothing is left to clean up.
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pFam, ref fWindowWid, ref fWindowHig, ref fWindowLen))
                return;

            float fWallWid = 0, fWallHig = 0, fSillLen = 0, fSillHig = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFam, ref fWallWid, ref fWallHig, ref fSillLen, ref fSillHig);

            // These literals are fallback horn sizes. They stay in force for any value that
            // GetPreBayWindowSpanSize leaves unchanged.
            float fHornOutWid = 0.115f, fHornOutHig = 0.120f, fHornOutLen = 0.525f;
            float fHornLeftLen = 0.2f, fHornRightLen = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pFam, ref fHornOutWid, ref fHornOutHig, ref fHornOutLen,
                ref fHornLeftLen, ref fHornRightLen);

            //凸窗五号大样图
            string cViewNo = "";
            // The scale must be set before fGridCross is derived from it: 0.001 * 20 = 0.02, so 6
            // * fGridCross offsets come to 0.12 and 8 * fGridCross box margins to 0.16.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            cViewNo = "5";

            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform transform = pFam.GetTransform();
            Transform t = Transform.Identity;
            // Keeping X and flipping both Y and Z keeps the frame right-handed (X × -Y = -Z), and
            // the box normal stays on the family's vertical axis, giving a horizontal cut.
            t.BasisX = new XYZ(transform.BasisX.X, transform.BasisX.Y, transform.BasisX.Z);
            t.BasisZ = new XYZ(-transform.BasisZ.X, -transform.BasisZ.Y, -transform.BasisZ.Z);
            t.BasisY = new XYZ(-transform.BasisY.X, -transform.BasisY.Y, -transform.BasisY.Z);
            
            // The cut plane sits 0.1 below the window height.
            float fScreenCut = fWindowHig - 0.1f;
            double fOutPlaneAxisX = 0, fOutPlaneAxisY = 0, fOutPlaneAxisZ = 0;
            UserToDevice(fScreenCut, ref fOutPlaneAxisZ);
            // The origin is family-local (0, 0, cut height) and is mapped into the model by the
            // family transform.
            XYZ pOrigin = new XYZ(fOutPlaneAxisX, fOutPlaneAxisY, fOutPlaneAxisZ);
            if (transform != null)
                pOrigin = transform.OfPoint(pOrigin);
            t.Origin = pOrigin;
            pBox.Transform = t;

            float fGridCross = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The results land crosswise: half the window length plus 0.16 becomes the box's X
            // extent, and half the width plus the horn projection plus 0.16 becomes its Y extent.
            // Depth is ±0.06 about the cut.
            UserToDevice(0.5f * fWindowLen + 8 * fGridCross, 0.5f * fWindowWid + fHornOutLen + 8 * fGridCross,
                ref fOutPlaneAxisY, ref fOutPlaneAxisZ);
            UserToDevice(0.06f, ref fOutPlaneAxisX);
            pBox.Min = new XYZ(-fOutPlaneAxisY, -fOutPlaneAxisZ, -fOutPlaneAxisX);
            pBox.Max = new XYZ(fOutPlaneAxisY, fOutPlaneAxisZ, fOutPlaneAxisX);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", cViewNo, pBox);//预制凸窗剖面图/五
            // The view stays on CanvasWin.m_pView for the whole drawing and is cleared at the end
            // of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            // The bundling parameter is set only when the view exposes it.
            Parameter pParam = pView.get_Parameter(BuiltInParameter.SECTION_PARTIAL_VIEW_BUNDLING_NUMBER);
            if (pParam != null)
            {
                pParam.Set("5-5");
            }

            //隐藏不需要表达的钢筋
            SetSteelShowInView(pEle, pView, false);

            // This is the outermost right-hand chain, the full wall width at cut height, placed
            // m_fLeftRightLen beyond chain 1-2. Every MarkInter call passes the two measured
            // points, then the same two points shifted 6 grid steps outward.
            float fScreenCen = 0.5f * fWindowLen + fGridCross + TEleSteelBeamWall.m_fLeftRightLen;
            float fScreenUp = -0.5f * fWindowWid, fScreenDown = 0.5f * fWindowWid, fScreenCutPlane = 0;
            MarkInter(transform, pEle, fScreenCen, fScreenUp, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                fScreenCen + 6 * fGridCross, fScreenUp, fScreenCut, fScreenCen + 6 * fGridCross, fScreenDown, fScreenCut, null);//图1-1

            // These are the fallbacks when no type-9 cell is parsed: diameter code 8 and interval
            // 200. The interval is scaled by 0.001 wherever it is used.
            short nDensityMinInterAllowed = 2;
            TCell pCell = null, pSaveCell = null;
            sbyte nInputType = 8;
            short nOutInterval = 200;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral,
                 ref pCell, ref pSaveCell, ref nDensityMinInterAllowed))
            {
                // Only a type-9 cell is loaded into Parameter.Density by SizeToStates. Diameter
                // and interval are then read back from that global state.
                if (pCell != null && 9 == pCell.GetCellType())
                {
                    pCell.SizeToStates();
                    nInputType = TGsGlobal.WStates.Parameter.Density.diameter;
                    nOutInterval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            GetSteelDiam(nInputType);
            float fBottom = -0.5f * fWindowWid - fHornOutLen;
            // This is the span from the horn's outer edge to the inner face, minus 0.035 cover at
            // the bottom and 0.04 at the top. Example: width 0.2 and horn 0.525 give 0.725 - 0.075
            // = 0.65.
            float fvLateralDist = 0.5f * fWindowWid - fBottom - 0.035f - 0.04f;
            // Adding 0.9 rounds up unless the fraction is below 0.1: 0.65 / 0.2 = 3.25 gives 4.
            // The clamp to 1 keeps the division below away from zero.
            int nMul = (int)(fvLateralDist / (nOutInterval * 0.001f) + 0.9f);
            if (nMul < 1) nMul = 1;
            float fDetInter = fvLateralDist / nMul;

            fScreenCen = -(0.5f * fWindowLen + fGridCross);
            fScreenDown = fBottom;
            // This makes nMul + 1 left-side segments: first the 0.035 cover, then nMul steps of
            // fDetInter. In the example the steps are 0.1625, ending at 0.06, and the call after
            // the loop closes the last 0.04 up to 0.1.
            for (int i = 0; i <= nMul; ++i)
            {
                fScreenUp = fScreenDown;
                fScreenDown = fBottom + 0.035f + i * fDetInter;

                MarkInter(transform, pEle, fScreenCen, fScreenUp, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenCen - 6 * fGridCross, fScreenUp, fScreenCut, fScreenCen - 6 * fGridCross, fScreenDown, fScreenCut, null);
            }
            fScreenUp = fScreenDown;
            fScreenDown = 0.5f * fWindowWid;
            MarkInter(transform, pEle, fScreenCen, fScreenUp, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenCen - 6 * fGridCross, fScreenUp, fScreenCut, fScreenCen - 6 * fGridCross, fScreenDown, fScreenCut, null);

            //图1-2
            fScreenCen = 0.5f * fWindowLen + fGridCross;
            // Chain 1-2 spans the overall depth from the horn edge to the inner face, one grid
            // step outside the right end.
            fScreenUp = -0.5f * fWindowWid - fHornOutLen;
            fScreenDown = 0.5f * fWindowWid;
            MarkInter(transform, pEle, fScreenCen, fScreenUp, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenCen + 6 * fGridCross, fScreenUp, fScreenCut, fScreenCen + 6 * fGridCross, fScreenDown, fScreenCut, null);

            //图1-3
            fScreenCen = fGridCross;
            // Chain 1-3, near the centre line, splits the same depth into the horn projection and
            // the wall width.
            fScreenUp = -0.5f * fWindowWid - fHornOutLen;
            fScreenDown = -0.5f * fWindowWid;
            MarkInter(transform, pEle, fScreenCen, fScreenUp, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenCen + 6 * fGridCross, fScreenUp, fScreenCut, fScreenCen + 6 * fGridCross, fScreenDown, fScreenCut, null);
            fScreenUp = fScreenDown;
            fScreenDown = 0.5f * fWindowWid;
            MarkInter(transform, pEle, fScreenCen, fScreenUp, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                   fScreenCen + 6 * fGridCross, fScreenUp, fScreenCut, fScreenCen + 6 * fGridCross, fScreenDown, fScreenCut, null);

            //图1-4
            fScreenCutPlane = -0.5f * fWindowWid - fHornOutLen - fGridCross;
            // Chain 1-4 runs along the length, one grid step beyond the horn edge, in three
            // pieces: left horn, the part between the horns, and right horn. Here the Up and Cen
            // variables hold X positions.
            fScreenDown = fScreenCutPlane;
            fScreenUp = -0.5f * fWindowLen;
            fScreenCen = fScreenUp + fHornLeftLen;
            MarkInter(transform, pEle, fScreenUp, fScreenCutPlane, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenUp, fScreenCutPlane - 6 * fGridCross, fScreenCut, fScreenCen, fScreenDown - 6 * fGridCross, fScreenCut, null);
            fScreenUp = fScreenCen;
            fScreenCen = 0.5f * fWindowLen - fHornRightLen;
            MarkInter(transform, pEle, fScreenUp, fScreenCutPlane, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenUp, fScreenCutPlane - 6 * fGridCross, fScreenCut, fScreenCen, fScreenDown - 6 * fGridCross, fScreenCut, null);
            fScreenUp = fScreenCen;
            fScreenCen = 0.5f * fWindowLen;
            MarkInter(transform, pEle, fScreenUp, fScreenCutPlane, fScreenCut, fScreenCen, fScreenDown, fScreenCut,
                    fScreenUp, fScreenCutPlane - 6 * fGridCross, fScreenCut, fScreenCen, fScreenDown - 6 * fGridCross, fScreenCut, null);

            //图1-5
            nOutInterval = 200;
            // The defaults are reset because the previous TransDensity call may have changed them.
            nInputType = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForBottom,
                 ref pCell, ref pSaveCell, ref nDensityMinInterAllowed))
            {
                if (pCell != null && 9 == pCell.GetCellType())
                {
                    pCell.SizeToStates();
                    nInputType = TGsGlobal.WStates.Parameter.Density.diameter;
                    nOutInterval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // The two diameters are combined and scaled by 0.001, the same scale as the interval,
            // to form the offset s used below.
            float fUpSteelDiam = GetSteelDiam(nInputType);
            nInputType = 8;
            // Only the diameter is taken for the lower bars, so the spacing stays the one read for
            // the upper bars.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sDownSteelForBottom,
                 ref pCell, ref pSaveCell, ref nDensityMinInterAllowed))
            {
                if (pCell != null && 9 == pCell.GetCellType())
                {
                    pCell.SizeToStates();
                    nInputType = TGsGlobal.WStates.Parameter.Density.diameter;
                }
            }
            float fDownSteelDiam = GetSteelDiam(nInputType);

            fScreenUp = -0.5f * fWindowLen + fHornLeftLen;
            fScreenDown = 0.5f * fWindowLen - fHornRightLen;
            // This counts whole intervals in the inner span after reserving 0.1 at each end. The
            // -0.001 drops an exact multiple by one: a span of 2.0 gives 1.8 / 0.2 = 9, so 8.
            nMul = (int)((fScreenDown - fScreenUp - 0.2f) / (0.001f * nOutInterval) - 0.001f);
            float fSteelCen = 0.5f * (fScreenUp + fScreenDown) + 0.5f * (fUpSteelDiam + fDownSteelDiam) * 0.001f;
            fScreenCen = 0.5f * fWindowWid + fGridCross;
            // The first piece runs from the inner horn edge to 0.1 + s.
            fScreenCutPlane = fScreenUp + 0.1f + 0.5f * (fUpSteelDiam + fDownSteelDiam) * 0.001f;
            MarkInter(transform, pEle, fScreenUp, fScreenCen, fScreenCut, fScreenCutPlane, fScreenCen, fScreenCut,
                fScreenUp, fScreenCen + 6 * fGridCross, fScreenCut, fScreenCutPlane, fScreenCen + 6 * fGridCross, fScreenCut, null);

            // The bars are centred on fSteelCen. With nMul 8 they run from -0.7 + s to +0.7 + s,
            // and each pass dimensions from the previous mark to the next bar. The loop is skipped
            // when nMul is 0 or less.
            for (int i = 0; i < nMul; ++i)
            {
                fScreenUp = fScreenCutPlane;
                fScreenCutPlane = fSteelCen - 0.5f * (nMul - 1) * 0.001f * nOutInterval + 0.001f * nOutInterval
                    * i;
                MarkInter(transform, pEle, fScreenUp, fScreenCen, fScreenCut, fScreenCutPlane, fScreenCen, fScreenCut,
                    fScreenUp, fScreenCen + 6 * fGridCross, fScreenCut, fScreenCutPlane, fScreenCen + 6 * fGridCross, fScreenCut, null);
            }
            fScreenUp = fScreenCutPlane;
            // The chain closes 0.1 inside the right horn, then at the horn edge. In the example
            // the pieces total (0.1 + s) + 8 × 0.2 + 0.2 + (0.1 - s) = 2.0.
            fScreenCutPlane = 0.5f * fWindowLen - fHornRightLen - 0.1f + 0.5f * (fUpSteelDiam + fDownSteelDiam) * 0.001f;
            MarkInter(transform, pEle, fScreenUp, fScreenCen, fScreenCut, fScreenCutPlane, fScreenCen, fScreenCut,
                fScreenUp, fScreenCen + 6 * fGridCross, fScreenCut, fScreenCutPlane, fScreenCen + 6 * fGridCross, fScreenCut, null);
            fScreenUp = fScreenCutPlane;
            fScreenCutPlane = 0.5f * fWindowLen - fHornRightLen;
            MarkInter(transform, pEle, fScreenUp, fScreenCen, fScreenCut, fScreenCutPlane, fScreenCen, fScreenCut,
                fScreenUp, fScreenCen + 6 * fGridCross, fScreenCut, fScreenCutPlane, fScreenCen + 6 * fGridCross, fScreenCut, null);

            //尺寸：横向钢筋
            if (TEleSteelBayWindow.m_pUpSpanSteels[3] != null)
            {
                // The tag sits midway between the first and second bar, 6 grid steps outside the
                // -0.5 width face.
                fScreenCen = fSteelCen - 0.5f * (nMul - 1) * 0.001f * nOutInterval
                    + 0.001f * nOutInterval * 0.5f;
                fScreenUp = -0.5f * fWindowWid - 6 * fGridCross;
                AddATag(transform, pView, TEleSteelBayWindow.m_pUpSpanSteels[3], fScreenCen, fScreenUp, fScreenCut, 810);
            }
            // Clears the view published for drawing.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Draws vertical section iSectNo at the wall end. It returns false, without creating a
        /// view, for a non-FamilyInstance, for unreadable wall sizes, or for a tiny hole with
        /// little wall left; otherwise it returns true.
        /// </summary>
        public bool DrawBayWindowVertSectForOneHole(Element pEle, int iSectNo = 6)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return false;
            }

            FamilyInstance pFam = (FamilyInstance)pEle;
            float fWallWid = 0, fWallHig = 0, fWallLen = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pFam, ref fWallWid, ref fWallHig, ref fWallLen))
                return false;

            float fWindowWid = 0, fWindowHig = 0, fSillLen = 0, fSillHig = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFam, ref fWindowWid, ref fWindowHig, ref fSillLen, ref fSillHig);
            // Both conditions must hold to skip: a hole narrower than 0.1 and less than 0.1 of
            // wall beyond the hole and sill.
            if(fWindowWid < 0.1f && fWallLen - fWindowWid - fSillLen < 0.1f)
            { 
                return false;
            }

            float fHornOutWid = 0.115f, fHornOutHig = 0.120f, fHornOutLen = 0.525f;
            float fHornLeftLen = 0.2f, fHornRightLen = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pFam, ref fHornOutWid, ref fHornOutHig, ref fHornOutLen,
                ref fHornLeftLen, ref fHornRightLen);

            string cViewNo = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            cViewNo = iSectNo.ToString();

            BoundingBoxXYZ pBox = new BoundingBoxXYZ();
            Transform transform = pFam.GetTransform();
            Transform t = Transform.Identity;
            // View Z is -X, view Y is the family's vertical axis and view X is -Y. The frame is
            // right-handed, since -Y × Z = -X, so the cut runs across the wall length and up is
            // up.
            t.BasisZ = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);//凸窗AD501二段2向上
            t.BasisY = new XYZ(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);//凸窗AD501二段2向上
            t.BasisX = new XYZ(-transform.BasisY.X, -transform.BasisY.Y, -transform.BasisY.Z);//凸窗AD501二段2向上

            // The origin is at the left end of the wall, at mid-height.
            float fPlaneAxisX = -0.5f * fWallLen, fPlaneAxisY = 0;
            float fPlaneAxisZ = 0.5f * fWallHig;
            double fOutPlaneAxisX = 0, fOutPlaneAxisY = 0, fOutPlaneAxisZ = 0;
            UserToDevice(fPlaneAxisX, fPlaneAxisY, ref fOutPlaneAxisX, ref fOutPlaneAxisY);
            UserToDevice(fPlaneAxisZ, ref fOutPlaneAxisZ);
            XYZ pOrigin = new XYZ(fOutPlaneAxisX, fOutPlaneAxisY, fOutPlaneAxisZ);
            if (transform != null)
                pOrigin = transform.OfPoint(pOrigin);
            t.Origin = pOrigin;
            pBox.Transform = t;

            float fGridCross = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // View X spans half the wall width plus the horn plus 10 grid steps (0.2). View Y
            // spans half the height plus 0.16, and the depth is ±half the left horn length.
            UserToDevice(0.5f * fHornLeftLen, 0.5f * fWallWid + fHornOutLen + 10 * fGridCross,
                ref fOutPlaneAxisZ, ref fOutPlaneAxisY);
            UserToDevice(0.5f * fWallHig + 8 * fGridCross, ref fOutPlaneAxisX);
            pBox.Min = new XYZ(-fOutPlaneAxisY, -fOutPlaneAxisX, -fOutPlaneAxisZ);
            pBox.Max = new XYZ(fOutPlaneAxisY, fOutPlaneAxisX, fOutPlaneAxisZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", cViewNo, pBox);//预制凸窗剖面图/六
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter pParam = pView.get_Parameter(BuiltInParameter.SECTION_PARTIAL_VIEW_BUNDLING_NUMBER);
            if (pParam != null)
            {
                // With the default argument this gives "6-6".
                pParam.Set(iSectNo.ToString() + '-' + iSectNo.ToString());//"预制凸窗剖面图" "7-7"
            }

            //隐藏竖向钢筋
            HideRebarInView("1", pView);
            HideRebarInView("4", pView);

            //横向钢筋
            float fScreenUp, fScreenCen, fScreenCutPlane, fScreenDown;
            short nDensityMinInterAllowed = 2;
            TCell pCell = null, pSaveCell = null;
            sbyte nInputType = 8;
            short nOutInterval = 200;

            // Only the diameter is taken here. The spacing for every chain below comes from the
            // horn steel read next.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral,
                 ref pCell, ref pSaveCell, ref nDensityMinInterAllowed))
            {
                if (pCell != null && 9 == pCell.GetCellType())
                {
                    pCell.SizeToStates();
                    nInputType = TGsGlobal.WStates.Parameter.Density.diameter;
                }
            }
            GetSteelDiam(nInputType);

            // Horn steel falls back to diameter code 6.
            nInputType = 6;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForLateral,
                 ref pCell, ref pSaveCell, ref nDensityMinInterAllowed))
            {
                if (pCell != null && 9 == pCell.GetCellType())
                {
                    pCell.SizeToStates();
                    nInputType = TGsGlobal.WStates.Parameter.Density.diameter;
                    nOutInterval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            GetSteelDiam(nInputType);

            float fProtect = 0.015f;
            float fScreenLeft = 0, fScreenRight = fWallHig, fScreenLen;
            int nMul, i;
            // This is zone 1, the topmost part of the chain: the height left after the window, the
            // sill, half the horn height, 0.05 and cover.
            fScreenLen = fScreenRight - fScreenLeft - fWindowHig - fSillHig - 0.5f * fHornOutHig - 0.05f - fProtect;
            // The count uses floor with a -0.001 bias and is clamped to at least 1.
            nMul = (int)(fScreenLen / (nOutInterval * 0.001f) - 0.001f);
            if (nMul < 1) nMul = 1;

            float[] arr = new float[nMul + 1];
            // arr[0] is half of what remains after nMul - 1 intervals. If it is at most half an
            // interval, the two halves merge into one and nMul drops. Otherwise both halves lead
            // the array. Either way the entries sum to fScreenLen. Example: 0.75 gives [0.175,
            // 0.175, 0.2, 0.2]; 0.15 gives nMul 1, then [0.15, 0].
            arr[0] = 0.5f *(fScreenLen - nOutInterval * 0.001f * (nMul - 1));
            if (arr[0] <= 0.5f * nOutInterval * 0.001f)
            {
                arr[0] *= 2;
                --nMul;
                // The bound nMul - 1 + 2 is nMul + 1, after any decrement.
                for (  i = 1; i < nMul - 1 + 2; ++i)
                {
                    arr[i] = nOutInterval * 0.001f;
                }
            }
            else
            {
                arr[1] = arr[0];
                for (  i = 2; i < nMul - 1 + 2; ++i)
                {
                    arr[i] = nOutInterval * 0.001f;
                }
            }

            // This is zone 2: the sill, half the horn height and half the horn width, plus 0.005
            // and two covers.
            fScreenLen = fSillHig + 0.5f * fHornOutHig + 0.5f * fHornOutWid + 0.005f + fProtect * 2;
            int nMul1, nStart1;
            nMul1 = (int)(fScreenLen / (nOutInterval * 0.001f) - 0.001f);
            if (nMul1 < 1) nMul1 = 1;

            float[] arr1 = new float[nMul1 + 1];
            arr1[0] = 0.5f * (fScreenLen - nOutInterval * 0.001f * (nMul1 - 1));
            if (arr1[0] <= 0.5f * nOutInterval * 0.001f)
            {
                // nStart1 is the index of the first regular interval, used when the chain is
                // reordered.
                nStart1 = 1;
                arr1[0] *= 2;
                --nMul1;
                for (i = 1; i < nMul1 - 1 + 2; ++i)
                {
                    arr1[i] = nOutInterval * 0.001f;
                }
            }
            else
            {
                nStart1 = 2;
                arr1[1] = arr1[0];
                for (i = 2; i < nMul1 - 1 + 2; ++i)
                {
                    arr1[i] = nOutInterval * 0.001f;
                }
            }
            // This is zone 3, the window height less half the horn width, 0.055 and cover.
            fScreenLen = fWindowHig - 0.5f * fHornOutWid - 0.005f - 0.05f - fProtect;
            int nMul2;
            nMul2 = (int)(fScreenLen / (nOutInterval * 0.001f) - 0.001f);
            if (nMul2 < 1) nMul2 = 1;

            float[] arr2 = new float[nMul2 + 1];
            arr2[0] = 0.5f * (fScreenLen - nOutInterval * 0.001f * (nMul2 - 1));
            if (arr2[0] <= 0.5f * nOutInterval * 0.001f)
            {
                arr2[0] *= 2;
                --nMul2;
                for (i = 1; i < nMul2 - 1 + 2; ++i)
                {
                    arr2[i] = nOutInterval * 0.001f;
                }
            }
            else
            {
                arr2[1] = arr2[0];
                for (i = 2; i < nMul2 - 1 + 2; ++i)
                {
                    arr2[i] = nOutInterval * 0.001f;
                }
            }

            // There is one entry per spacing: (nMul + 1) + (nMul1 + 1) + (nMul2 + 1). The array's
            // extra last slot stays 0 and is not read.
            int array_length = nMul + nMul1 + nMul2 + 2 + 1;
            float[] arrFull = new float[array_length + 1];
            for (i = 0; i <= nMul; ++i)
            {
                arrFull[i] = arr[i];
            }
            int k = nMul + 1;
            // Zone 2's remainder pieces go after up to (nMul1 + 1) / 2 regular intervals. Example:
            // nMul1 5 with the split remainder gives I, I, I, r, r, I.
            for (i = nStart1; i < nStart1 + (nMul1 + 1) / 2 && i <= nMul1; ++i)
            {
                arrFull[k++] = arr1[i];
            }
            for (i = 0; i < nStart1; ++i)
            {
                arrFull[k++] = arr1[i];
            }
            for (i = nStart1 + (nMul1 + 1) / 2; i <= nMul1; ++i)
            {
                arrFull[k++] = arr1[i];
            }
            // Zone 3 is reversed, so its remainder pieces come last, at the bottom.
            for ( i = nMul2; i >= 0; --i)
            {
                arrFull[k++] = arr2[i];
            }

            // Marks sit at the wall end on the horn's outer face, offset 6 grid steps outward.
            fScreenLeft = -0.5f * fWallLen;
            fScreenUp = -0.5f * fWallWid - fHornOutLen;
            fScreenCen = fWallHig;
            fScreenCutPlane = fScreenCen - 0.05f;
            MarkInter(transform, pEle, fScreenLeft, fScreenUp, fScreenCen, fScreenLeft, fScreenUp, fScreenCutPlane,
                fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCen, fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCutPlane, null);

            // The running height starts at wallHig - 0.05, since fScreenRight still holds wallHig
            // here. The variable is then reused for the tag height.
            fScreenDown = fScreenRight - 0.05f;
            fScreenRight = 0.75f * fWallHig;
            // The three zones total wallHig - 0.1, so the loop ends near 0.05. The calls after it
            // close 0.05 to 0, then 0 to -0.02.
            for (i = 0; i < array_length; ++i)
            {
                fScreenDown -= arrFull[i];
                fScreenCen = fScreenCutPlane;
                fScreenCutPlane = fScreenDown;
                MarkInter(transform, pEle, fScreenLeft, fScreenUp, fScreenCen, fScreenLeft, fScreenUp, fScreenCutPlane,
                    fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCen, fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCutPlane, null);
                // This records the height after the second zone-2 spacing. Zone 2 starts at index
                // nMul + 1, and array_length is at least nMul + 3, so this index is always
                // reached.
                if (i == nMul + 2)
                {
                    fScreenRight = fScreenCutPlane;
                }
            }
            fScreenCen = fScreenCutPlane;
            fScreenCutPlane = 0;
            MarkInter(transform, pEle, fScreenLeft, fScreenUp, fScreenCen, fScreenLeft, fScreenUp, fScreenCutPlane,
                fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCen, fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCutPlane, null);
            fScreenCen = fScreenCutPlane;
            fScreenCutPlane = -0.02f;
            MarkInter(transform, pEle, fScreenLeft, fScreenUp, fScreenCen, fScreenLeft, fScreenUp, fScreenCutPlane,
                fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCen, fScreenLeft, fScreenUp - 6 * fGridCross, fScreenCutPlane, null);

            //尺寸
            if (TEleSteelBayWindow.m_pLateralSteels[0] != null)
            {
                fScreenLeft = -0.5f * fWallLen;
                fScreenUp = -0.5f * fWallWid - fHornOutLen - 11 * fGridCross;
                // The first lateral tag goes 0.025 above that recorded height, 11 grid steps
                // outside the horn face.
                fScreenCen = fScreenRight + 0.025f;
                AddATag(transform, pView, TEleSteelBayWindow.m_pLateralSteels[0], fScreenLeft, fScreenUp, fScreenCen, 810);
            }
            if (TEleSteelBayWindow.m_pLateralSteels[1] != null)
            {
                fScreenLeft = -0.5f * fWallLen;
                // The second tag goes 0.15 in from the horn face, 5 grid steps above the top.
                fScreenUp = -0.5f * fWallWid - fHornOutLen + 0.15f;
                fScreenCen = fWallHig + 5 * fGridCross;
                AddATag(transform, pView, TEleSteelBayWindow.m_pLateralSteels[1], fScreenLeft, fScreenUp, fScreenCen, 810);
            }
            if (TEleSteelBayWindow.m_pLateralSteels[2] != null)
            {
                fScreenLeft = -0.5f * fWallLen;
                // The third and fourth tags sit outside the inner face, at 0.15 below the top and
                // 0.1 below window plus sill.
                fScreenUp = 0.5f * fWallWid + 0.155f + 4 * fGridCross;
                fScreenCen = fWallHig - 0.15f;
                AddATag(transform, pView, TEleSteelBayWindow.m_pLateralSteels[2], fScreenLeft, fScreenUp, fScreenCen, 810);
            }
            if (TEleSteelBayWindow.m_pLateralSteels[3] != null)
            {
                fScreenLeft = -0.5f * fWallLen;
                fScreenUp = 0.5f * fWallWid + 0.155f + 4 * fGridCross;
                fScreenCen = fWindowHig + fSillHig - 0.1f;
                AddATag(transform, pView, TEleSteelBayWindow.m_pLateralSteels[3], fScreenLeft, fScreenUp, fScreenCen, 810);
            }


            // Clears the shared view before reporting success.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return true;
        }
    }
}
