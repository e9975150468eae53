/*
 * Each method builds one section view of a bay-window family instance and then places dimension
 * chains, and in one case tags, in instance-local coordinates. The flow is the same in all three.
 * The element must be exactly a FamilyInstance. The window, hole and span sizes are read through
 * the shared GraphGroup getters. A crop box is built from the instance transform with its axes
 * reversed or swapped, and FormPartSectView turns it into a view. That view is parked in the
 * shared CanvasWin.m_pView until the method ends. Rebar spacing comes from TransDensity and
 * SizeToStates, which fill the shared Density parameters, and those spacings set where the
 * bar-position marks go.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Cuts a slab centred on half the hole height and dimensions the depth and width of the
        /// window outline and eave from below. It returns with nothing drawn if the element's
        /// runtime type is not exactly FamilyInstance, so subclasses also fail, or if
        /// GetPreBayWindowSize returns false.
        /// </summary>
        public void DrawBayWindowUpViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pHoleHostFamilyInstance = (FamilyInstance)pEle;
            float fBayWindowWidth = 0;
            float fBayWindowHeight = 0;
            float fBayWindowDepth = 0;
            // Only the window-size read can stop the method. The hole and span getters' results
            // are ignored, so drawing goes on from the zero or literal starting values if those
            // getters leave them unchanged.
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pHoleHostFamilyInstance, ref fBayWindowWidth, ref fBayWindowHeight, ref fBayWindowDepth))
                return;
            float fWallHoleWidth = 0;
            float fWallHoleHeight = 0;
            float fWallHoleThickness = 0;
            float fWallHoleOffsetY = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pHoleHostFamilyInstance, ref fWallHoleWidth, ref fWallHoleHeight, ref fWallHoleThickness, ref fWallHoleOffsetY);
            float fBTitleHeight = 0.115f;
            float fTTitleHeight = 0.12f;
            float fBEaveHeight = 0.525f;
            float fLEaveLength = 0.2f;
            float fREaveLength = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pHoleHostFamilyInstance, ref fBTitleHeight, ref fTTitleHeight, ref fBEaveHeight, ref fLEaveLength, ref fREaveLength);

            string sViewPartName = "";
            // fCoeUse below is 0.001 times this shared proportion, so at 20 it is 0.02, and the
            // 6*fCoeUse offset of every dimension copy is 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewPartName = "仰视图";

            BoundingBoxXYZ pClipBox = new BoundingBoxXYZ();
            Transform pInstTransform = pHoleHostFamilyInstance.GetTransform();
            Transform pTransform = Transform.Identity;
            // Reversing the instance X and Y axes while keeping Z is a half-turn about Z, so the
            // frame stays right-handed but faces the opposite way.
            pTransform.BasisY = new XYZ(-pInstTransform.BasisY.X, -pInstTransform.BasisY.Y, -pInstTransform.BasisY.Z);
            pTransform.BasisX = new XYZ(-pInstTransform.BasisX.X, -pInstTransform.BasisX.Y, -pInstTransform.BasisX.Z);
            pTransform.BasisZ = new XYZ(pInstTransform.BasisZ.X, pInstTransform.BasisZ.Y, pInstTransform.BasisZ.Z);
            // The cut is centred on half the hole height. That level is converted with
            // UserToDevice into the local Z of the origin, which the instance transform then maps
            // into model coordinates.
            float changeX = 0.5f * fWallHoleHeight;
            double x = 0, y = 0, z = 0;
            UserToDevice(changeX, ref z);
            XYZ pOrigin = new XYZ(x, y, z);
            if (pInstTransform != null)
                pOrigin = pInstTransform.OfPoint(pOrigin);
            pTransform.Origin = pOrigin;
            pClipBox.Transform = pTransform;
            float fCoeUse = 0.001f * (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The X and Y half-extents are half the depth plus 5*fCoeUse, and half the width plus
            // the eave plus 6*fCoeUse. These margins keep the chains drawn just outside the
            // outline inside the crop. The Z half-extent of half the hole height makes the slab
            // run the full hole height about changeX.
            UserToDevice(0.5f * fBayWindowDepth + 5 * fCoeUse, 0.5f * fBayWindowWidth + fBEaveHeight + 6 * fCoeUse, ref x, ref y);
            UserToDevice(0.5f * fWallHoleHeight, ref z);
            pClipBox.Min = new XYZ(-x, -y, -z);
            pClipBox.Max = new XYZ(x, y, z);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sViewPartName, pClipBox);
            // The view stays on the shared canvas for the rest of the method and is reset to null
            // at its end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pPArcTemp = pView.get_Parameter(BuiltInParameter.VIEWER_SUBTYPE);
            if (pPArcTemp != null)
            {
                pPArcTemp.Set("仰视图");
            }

            // This needs the view just created, so it cannot move above FormPartSectView.
            SetSteelShowInView(pEle, pView, false);

            // The first chain runs fCoeUse beyond the far edge of the eave, with its offset copy
            // 6*fCoeUse further out. Its segments are the hole width, then the hole thickness,
            // then the rest of the depth, each starting where the previous one ended.
            float x1;
            float y1 = -0.5f * fBayWindowWidth - fBEaveHeight - fCoeUse;
            float z1 = changeX;
            float x2, y2, z2;
            y2 = y1;
            z2 = z1;
            x1 = -0.5f * fBayWindowDepth;
            x2 = x1 + fWallHoleWidth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fCoeUse, z1, x2, y2 - 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = -0.5f * fBayWindowDepth + fWallHoleWidth + fWallHoleThickness;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fCoeUse, z1, x2, y2 - 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fCoeUse, z1, x2, y2 - 6 * fCoeUse, z2, null);
            //标注尺寸中的钢筋根数
            short nUpSteelGenre = 2; //上层环筋对应的条目是底层水平筋之中
            TCell pUpSteelTmp = null;
            TCell pMiscellaneousTmp = null;
            short nIntervalUp = 200;
            sbyte nDiameterUp = 8;
            // The defaults of 200 spacing and 8 diameter stay unless TransDensity succeeds and
            // returns a bar-count cell. SizeToStates then fills the shared Density state, so the
            // two reads that follow must come after it.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForBottom, ref pUpSteelTmp, ref pMiscellaneousTmp, ref nUpSteelGenre) && pUpSteelTmp != null && pUpSteelTmp.GetCellType() == (short)TEnumRexBarType.eRexBarsNum)
            {
                pUpSteelTmp.SizeToStates();
                nDiameterUp = TGsGlobal.WStates.Parameter.Density.diameter;
                nIntervalUp = TGsGlobal.WStates.Parameter.Density.interval;
            }
            float fUpSteelDiam = GetSteelDiam(nDiameterUp, TEnumSteelLevel.CSLI);

            // The 0.2 allows for the two fixed 0.1 steps on the chain below. The -0.001 makes an
            // exact multiple round down. For example, depth 1.2 with eaves 0.2 and spacing 200
            // gives 0.6/0.2 - 0.001 = 2.999, so 2. A non-positive result is raised to 1.
            int nUpSteelCount = (int)((fBayWindowDepth - fLEaveLength - fREaveLength - 0.2f) / (0.001f * nIntervalUp) - 0.001f);
            if (nUpSteelCount < 1)
                nUpSteelCount = 1;

            // The bar chain lies 0.155 + fCoeUse beyond the +Y edge. It goes from the left edge to
            // the end of the left eave, takes a fixed 0.1 step, crosses the interior bar points,
            // then mirrors that on the right.
            y1 = 0.5f * fBayWindowWidth + 0.155f + fCoeUse;
            z1 = changeX;
            y2 = y1;
            z2 = z1;
            x1 = -0.5f * fBayWindowDepth;
            x2 = -0.5f * fBayWindowDepth + fLEaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = x1 + 0.1f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);

            float fX = 0.5f * (fLEaveLength - fREaveLength);
            // Interior points are spaced at the interval and centred on fX, which is the midpoint
            // between the eaves. Only points 1 to count-1 are marked. With the numbers above the
            // chain is -0.6, -0.4, -0.3, 0.1, 0.3, 0.4, 0.6. With a count of 1 the loop is skipped
            // and one segment spans -0.3 to 0.3.
            for (int nIndex = 1; nIndex < nUpSteelCount; nIndex++)
            {
                x1 = x2;
                x2 = fX - 0.5f * (nUpSteelCount - 1) * 0.001f * nIntervalUp + 0.001f * nIntervalUp * nIndex;
                MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            }

            x1 = x2;
            x2 = 0.5f * fBayWindowDepth - fREaveLength - 0.1f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth - fREaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);

            // The left side gets a single segment from +width/2 to the outer edge of the eave,
            // offset toward -X.
            x1 = -(0.5f * fBayWindowDepth + fCoeUse);
            z1 = changeX;
            x2 = x1;
            z2 = z1;
            y1 = 0.5f * fBayWindowWidth;
            y2 = -0.5f * fBayWindowWidth - fBEaveHeight;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fCoeUse, y1, z1, x2 - 6 * fCoeUse, y2, z2, null);
            // The right side splits the same span into the window width and the eave, offset
            // toward +X.
            x1 = 0.5f * fBayWindowDepth + fCoeUse;
            z1 = changeX;
            x2 = x1;
            z2 = z1;
            y1 = 0.5f * fBayWindowWidth;
            y2 = -0.5f * fBayWindowWidth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);
            y1 = y2;
            y2 = -0.5f * fBayWindowWidth - fBEaveHeight;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Cuts a slab between the top of the hole and the top of the window and dimensions it. It
        /// then tags up to four entries of TEleSteelBayWindow.m_pMJ1s. The early returns work as in
        /// DrawBayWindowUpViewForOneHole.
        /// </summary>
        public void DrawBayWindowDownViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pHoleHostFamilyInstance = (FamilyInstance)pEle;
            float fBayWindowWidth = 0;
            float fBayWindowHeight = 0;
            float fBayWindowDepth = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pHoleHostFamilyInstance, ref fBayWindowWidth, ref fBayWindowHeight, ref fBayWindowDepth))
                return;
            float fWallHoleWidth = 0;
            float fWallHoleHeight = 0;
            float fWallHoleThickness = 0;
            float fWallHoleOffsetY = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pHoleHostFamilyInstance, ref fWallHoleWidth, ref fWallHoleHeight, ref fWallHoleThickness, ref fWallHoleOffsetY);
            float fBTitleHeight = 0.115f;
            float fTTitleHeight = 0.12f;
            float fBEaveHeight = 0.525f;
            float fLEaveLength = 0.2f;
            float fREaveLength = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pHoleHostFamilyInstance, ref fBTitleHeight, ref fTTitleHeight, ref fBEaveHeight, ref fLEaveLength, ref fREaveLength);

            string sViewPartName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewPartName = "俯视图";

            BoundingBoxXYZ pClipBox = new BoundingBoxXYZ();
            Transform pInstTransform = pHoleHostFamilyInstance.GetTransform();
            Transform pTransform = Transform.Identity;
            pTransform.BasisX = new XYZ(pInstTransform.BasisX.X, pInstTransform.BasisX.Y, pInstTransform.BasisX.Z);
            // X is kept and Y and Z are reversed, which is a half-turn about X, so the crop is
            // viewed from the opposite vertical side to the first method.
            pTransform.BasisZ = new XYZ(-pInstTransform.BasisZ.X, -pInstTransform.BasisZ.Y, -pInstTransform.BasisZ.Z);
            pTransform.BasisY = new XYZ(-pInstTransform.BasisY.X, -pInstTransform.BasisY.Y, -pInstTransform.BasisY.Z);
            float fTagX = 0, fTagY = 0;
            // This is the midpoint between the hole top (height plus offset) and the window top.
            // For example, H 2.0, hole 1.5 and offset 0.3 give 2.0 - 0.5*0.2 = 1.9.
            float changeX = fBayWindowHeight - 0.5f * (fBayWindowHeight - fWallHoleHeight - fWallHoleOffsetY);
            double x = 0, y = 0, z = 0;
            UserToDevice(changeX, ref z);
            XYZ pOrigin = new XYZ(x, y, z);
            if (pInstTransform != null)
                pOrigin = pInstTransform.OfPoint(pOrigin);
            pTransform.Origin = pOrigin;
            pClipBox.Transform = pTransform;
            //动态调整剖面图的范围
            float fCoeUse = 0.001f * (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(0.5f * fBayWindowDepth + 10 * fCoeUse, 0.5f * fBayWindowWidth + fBEaveHeight + 10 * fCoeUse, ref x, ref y);
            // The Z half-extent is half that top band, 0.1 in the example, so the slab covers
            // exactly 1.8 to 2.0.
            UserToDevice(0.5f * (fBayWindowHeight - fWallHoleHeight - fWallHoleOffsetY), ref z);
            pClipBox.Min = new XYZ(-x, -y, -z);
            pClipBox.Max = new XYZ(x, y, z);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sViewPartName, pClipBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pView.DisplayStyle = DisplayStyle.HLR;
            Parameter pPArcTemp = pView.get_Parameter(BuiltInParameter.VIEWER_SUBTYPE);
            if (pPArcTemp != null)
            {
                pPArcTemp.Set("俯视图");
            }

            SetSteelShowInView(pEle, pView, false);

            // The overall depth is dimensioned first, just beyond the +Y edge.
            float x1 = -0.5f * fBayWindowDepth;
            float y1 = 0.5f * fBayWindowWidth + fCoeUse;
            float z1 = changeX;
            float x2 = 0.5f * fBayWindowDepth;
            float y2 = y1;
            float z2 = z1;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            short nUpSteelGenre = 2; //上层环筋对应的条目是底层水平筋之中
            TCell pUpSteelTmp = null;
            TCell pMiscellaneousTmp = null;
            short nIntervalUp = 200;
            // This reads m_sUpSteelForTop rather than the bottom entry, and only the interval is
            // taken from Density. Counting and the chain then follow the same rule as in the first
            // method.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForTop, ref pUpSteelTmp, ref pMiscellaneousTmp, ref nUpSteelGenre) && pUpSteelTmp != null && pUpSteelTmp.GetCellType() == (short)TEnumRexBarType.eRexBarsNum)
            {
                pUpSteelTmp.SizeToStates();
                nIntervalUp = TGsGlobal.WStates.Parameter.Density.interval;
            }

            int nUpSteelCount = (int)((fBayWindowDepth - fLEaveLength - fREaveLength - 0.2f) / (0.001f * nIntervalUp) - 0.001f);
            if (nUpSteelCount < 1)
                nUpSteelCount = 1;

            y1 = 0.5f * fBayWindowWidth + 0.155f + fCoeUse;
            z1 = changeX;
            y2 = y1;
            z2 = z1;
            x1 = -0.5f * fBayWindowDepth;
            x2 = -0.5f * fBayWindowDepth + fLEaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = x1 + 0.1f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);

            float fX = 0.5f * (fLEaveLength - fREaveLength);
            for (int nIndex = 1; nIndex < nUpSteelCount; nIndex++)
            {
                x1 = x2;
                x2 = fX - 0.5f * (nUpSteelCount - 1) * 0.001f * nIntervalUp + 0.001f * nIntervalUp * nIndex;
                MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            }

            x1 = x2;
            x2 = 0.5f * fBayWindowDepth - fREaveLength - 0.1f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth - fREaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);

            // The eave-depth dimensions sit at mid eave. The third segment runs from the right
            // edge inward, using fREaveLength for both halves.
            y1 = -0.5f * fBayWindowWidth - 0.5f * fBEaveHeight - 3 * fCoeUse;
            z1 = changeX;
            y2 = y1;
            z2 = z1;
            x1 = -0.5f * fBayWindowDepth;
            x2 = -0.5f * fBayWindowDepth + 0.5f * fLEaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = -0.5f * fBayWindowDepth + fLEaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = 0.5f * fBayWindowDepth;
            x2 = 0.5f * fBayWindowDepth - 0.5f * fREaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth - fREaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);

            // Below the eave's outer edge, the depth splits into left eave, middle and right eave,
            // offset toward -Y.
            x1 = -0.5f * fBayWindowDepth;
            y1 = -0.5f * fBayWindowWidth - fBEaveHeight - fCoeUse;
            z1 = changeX;
            x2 = x1 + fLEaveLength;
            z2 = z1;
            y2 = y1;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fCoeUse, z1, x2, y2 - 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth - fREaveLength;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fCoeUse, z1, x2, y2 - 6 * fCoeUse, z2, null);
            x1 = x2;
            x2 = 0.5f * fBayWindowDepth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6 * fCoeUse, z1, x2, y2 - 6 * fCoeUse, z2, null);

            // The right-side chain has segments of width+0.1, eave-0.2 and 0.1. For example, width
            // 1.8 and eave 0.525 give points 0.9, -1.0, -1.325, -1.425.
            x1 = 0.5f * fBayWindowDepth + fCoeUse;
            z1 = changeX;
            x2 = x1;
            z2 = z1;
            y1 = 0.5f * fBayWindowWidth;
            y2 = -0.5f * fBayWindowWidth - 0.1f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);
            y1 = y2;
            y2 = -0.5f * fBayWindowWidth - fBEaveHeight + 0.1f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);
            y1 = y2;
            y2 = -0.5f * fBayWindowWidth - fBEaveHeight;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);

            // On the centre line x = 0 the window width and the eave depth are dimensioned as two
            // separate segments.
            x1 = 0;
            z1 = changeX;
            x2 = x1;
            z2 = z1;
            y1 = -0.5f * fBayWindowWidth;
            y2 = 0.5f * fBayWindowWidth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);
            y1 = -0.5f * fBayWindowWidth - fBEaveHeight;
            y2 = -0.5f * fBayWindowWidth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6 * fCoeUse, y1, z1, x2 + 6 * fCoeUse, y2, z2, null);

            // The left side carries one overall segment covering eave plus width.
            x1 = -0.5f * fBayWindowDepth - fCoeUse;
            y1 = -0.5f * fBayWindowWidth - fBEaveHeight;
            z1 = changeX;
            x2 = x1;
            z2 = z1;
            y2 = 0.5f * fBayWindowWidth;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fCoeUse, y1, z1, x2 - 6 * fCoeUse, y2, z2, null);

            // This reads indices 0 to 3, so the array must hold at least four entries, and each is
            // tagged only if non-null. Entries 0 and 1 sit 0.15 inside the left eave end and
            // entries 2 and 3 sit 0.15 inside the right one. Entries 0 and 2 are 0.2 outside the
            // window edge, and entries 1 and 3 are 0.2 short of the eave's outer edge, all at
            // changeX.
            if (TEleSteelBayWindow.m_pMJ1s[0] != null)
            {
                fTagX = -0.5f * fBayWindowDepth + fLEaveLength + 0.15f;
                fTagY = -0.5f * fBayWindowWidth - 0.2f;
                AddATag(pInstTransform, pView, TEleSteelBayWindow.m_pMJ1s[0], fTagX, fTagY, changeX, 800);
            }
            if (TEleSteelBayWindow.m_pMJ1s[1] != null)
            {
                fTagX = -0.5f * fBayWindowDepth + fLEaveLength + 0.15f;
                fTagY = -0.5f * fBayWindowWidth - fBEaveHeight + 0.2f;
                AddATag(pInstTransform, pView, TEleSteelBayWindow.m_pMJ1s[1], fTagX, fTagY, changeX, 800);
            }
            if (TEleSteelBayWindow.m_pMJ1s[2] != null)
            {
                fTagX = 0.5f * fBayWindowDepth - fREaveLength - 0.15f;
                fTagY = -0.5f * fBayWindowWidth - 0.2f;
                AddATag(pInstTransform, pView, TEleSteelBayWindow.m_pMJ1s[2], fTagX, fTagY, changeX, 800);
            }
            if (TEleSteelBayWindow.m_pMJ1s[3] != null)
            {
                fTagX = 0.5f * fBayWindowDepth - fREaveLength - 0.15f;
                fTagY = -0.5f * fBayWindowWidth - fBEaveHeight + 0.2f;
                AddATag(pInstTransform, pView, TEleSteelBayWindow.m_pMJ1s[3], fTagX, fTagY, changeX, 800);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the side section and dimensions the full height. The height chain includes points
        /// derived from a horizontal-bar layout that this method computes across the zones above,
        /// beside and below the hole.
        /// </summary>
        public void DrawBayWindowRightViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pHoleHostFamilyInstance = (FamilyInstance)pEle;
            float fBayWindowWidth = 0;
            float fBayWindowHeight = 0;
            float fBayWindowDepth = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pHoleHostFamilyInstance, ref fBayWindowWidth, ref fBayWindowHeight, ref fBayWindowDepth))
                return;
            float fWallHoleWidth = 0;
            float fWallHoleHeight = 0;
            float fWallHoleThickness = 0;
            float fWallHoleOffsetY = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pHoleHostFamilyInstance, ref fWallHoleWidth, ref fWallHoleHeight, ref fWallHoleThickness, ref fWallHoleOffsetY);
            float fBTitleHeight = 0.115f;
            float fTTitleHeight = 0.12f;
            float fBEaveHeight = 0.525f;
            float fLEaveLength = 0.2f;
            float fREaveLength = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pHoleHostFamilyInstance, ref fBTitleHeight, ref fTTitleHeight, ref fBEaveHeight, ref fLEaveLength, ref fREaveLength);

            string sViewPartName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewPartName = "右视图";

            BoundingBoxXYZ pClipBox = new BoundingBoxXYZ();
            Transform pInstTransform = pHoleHostFamilyInstance.GetTransform();
            Transform pTransform = Transform.Identity;
            // The box X is the reversed instance Y (width), box Y is the instance Z (height), and
            // box Z is the reversed instance X (depth), so the view looks along the depth.
            pTransform.BasisZ = new XYZ(-pInstTransform.BasisX.X, -pInstTransform.BasisX.Y, -pInstTransform.BasisX.Z);
            pTransform.BasisY = new XYZ(pInstTransform.BasisZ.X, pInstTransform.BasisZ.Y, pInstTransform.BasisZ.Z);
            pTransform.BasisX = new XYZ(-pInstTransform.BasisY.X, -pInstTransform.BasisY.Y, -pInstTransform.BasisY.Z);
            float changeX = 0;
            float changeY = 0;
            float changeZ = 0.5f * fBayWindowHeight;
            double x = 0, y = 0, z = 0;
            // The origin is local (0, 0, H/2), the centre of the window height on its axis.
            UserToDevice(changeX, changeY, ref x, ref y);
            UserToDevice(changeZ, ref z);
            XYZ pOrigin = new XYZ(x, y, z);
            if (pInstTransform != null)
                pOrigin = pInstTransform.OfPoint(pOrigin);
            pTransform.Origin = pOrigin;
            pClipBox.Transform = pTransform;
            float fCoeUse = 0.001f * (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The argument order is deliberate. The depth extent goes to z and the width extent to
            // x to match the swapped axes, and y gets half the height plus 5*fCoeUse.
            UserToDevice(0.5f * fBayWindowDepth + 5 * fCoeUse, 0.5f * fBayWindowWidth + fBEaveHeight + 10 * fCoeUse, ref z, ref x);
            UserToDevice(0.5f * fBayWindowHeight + 5 * fCoeUse, ref y);
            pClipBox.Min = new XYZ(-x, -y, -z);
            pClipBox.Max = new XYZ(x, y, z);
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", sViewPartName, pClipBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            Parameter pPArcTemp = pView.get_Parameter(BuiltInParameter.VIEWER_SUBTYPE);
            if (pPArcTemp != null)
            {
                pPArcTemp.Set("右视图");
            }

            pView.DisplayStyle = DisplayStyle.HLR;
            SetSteelShowInView(pEle, pView, false);

            // The bottom chain sits fCoeUse below the base and spans eave plus width along Y, with
            // its copy offset further down in Z.
            float x1 = changeX;
            float y1 = -0.5f * fBayWindowWidth - fBEaveHeight;
            float z1 = -fCoeUse;
            float x2 = x1;
            float y2 = 0.5f * fBayWindowWidth;
            float z2 = z1;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6 * fCoeUse, x2, y2, z2 - 6 * fCoeUse, null);

            short nVertSteelGenre = 2;
            TCell pTTmp1 = null;
            TCell pTTmpT1 = null;
            sbyte VertSteelDiam = 8;
            // nVertSteelGenre is passed by ref to both TransDensity calls, so the second call
            // starts from whatever the first left in it. Only the diameter is read here.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref pTTmp1, ref pTTmpT1, ref nVertSteelGenre) && pTTmp1 != null && pTTmp1.GetCellType() == (short)TEnumRexBarType.eRexBarsNum)
            {
                pTTmp1.SizeToStates();
                VertSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
            }
            float fVertSteelDiam = GetSteelDiam(VertSteelDiam, TEnumSteelLevel.CSLI);

            short HornSteelInterval = 200;
            sbyte HornSteelDiam = 6;
            // pTTmp1 and pTTmpT1 are reused. The horizontal-bar defaults of 200 spacing and 6
            // diameter stay unless this call yields a bar-count cell.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForLateral, ref pTTmp1, ref pTTmpT1, ref nVertSteelGenre) && pTTmp1 != null && pTTmp1.GetCellType() == (short)TEnumRexBarType.eRexBarsNum)
            {
                pTTmp1.SizeToStates();
                HornSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                HornSteelInterval = TGsGlobal.WStates.Parameter.Density.interval;
            }
            float fHornSteelDiam = GetSteelDiam(HornSteelDiam, TEnumSteelLevel.CSLI);
            float fProtectLayer = 0.015f;

            float fBAddOnHeight = 0;
            float fTAddOnHeight = fBayWindowHeight;
            //上下两层横向环筋可以算为同一根
            int _nUpSteelCount;
            // The top zone runs from the window top down to mid-title above the hole, less 0.05
            // and the 0.015 cover. For H 2.0, hole 1.5, offset 0.3 and title 0.12 that is 0.075.
            float fUp = fTAddOnHeight - fBAddOnHeight - fWallHoleHeight - fWallHoleOffsetY - 0.5f * fTTitleHeight - 0.05f - fProtectLayer;
            // Each zone's layout array holds gaps in order: the end gap(s), then interval steps.
            // The count is floor(length/interval - 0.001), at least 1, and the leftover length is
            // split into two equal end gaps. For example, 0.9 with 200 gives 4 and end gap 0.15,
            // so the array is [0.15, 0.15, 0.2, 0.2, 0.2], summing to 0.9.
            _nUpSteelCount = (int)(fUp / (HornSteelInterval * 0.001f) - 0.001f);
            if (_nUpSteelCount < 1)
                _nUpSteelCount = 1;
            float[] fUpSteelLayout = new float[_nUpSteelCount + 1];
            int n;
            fUpSteelLayout[0] = 0.5f * (fUp - HornSteelInterval * 0.001f * (_nUpSteelCount - 1));
            // When the end gap is at most half a spacing, the two end gaps become one. For
            // example, 0.075 is clamped to count 1 with gap 0.0375, becoming [0.075, 0] with count
            // 0. The last slot then stays zero.
            if (fUpSteelLayout[0] <= 0.5f * HornSteelInterval * 0.001f)
            {
                fUpSteelLayout[0] *= 2;
                _nUpSteelCount -= 1;
                for (n = 1; n < _nUpSteelCount - 1 + 2; n++)
                {
                    fUpSteelLayout[n] = HornSteelInterval * 0.001f;
                }
            }
            else
            {
                fUpSteelLayout[1] = fUpSteelLayout[0];
                for (n = 2; n < _nUpSteelCount - 1 + 2; n++)
                {
                    fUpSteelLayout[n] = HornSteelInterval * 0.001f;
                }
            }
            // The zone below the hole runs from the base to mid-title below it, plus covers and
            // 0.005. nDownSteelInsert records how many leading end-gap entries its array has: 1
            // after merging, 2 otherwise.
            float fDown = fWallHoleOffsetY + 0.5f * fTTitleHeight + 0.5f * fBTitleHeight + 0.005f + fProtectLayer * 2;
            int _nDownSteelCount;
            int nDownSteelInsert;
            _nDownSteelCount = (int)(fDown / (HornSteelInterval * 0.001f) - 0.001f);
            if (_nDownSteelCount < 1)
                _nDownSteelCount = 1;
            float[] fDownSteelLayout = new float[_nDownSteelCount + 1];
            fDownSteelLayout[0] = 0.5f * (fDown - HornSteelInterval * 0.001f * (_nDownSteelCount - 1)); ;
            if (fDownSteelLayout[0] <= 0.5f * HornSteelInterval * 0.001f)
            {
                nDownSteelInsert = 1;
                fDownSteelLayout[0] *= 2;
                _nDownSteelCount -= 1;
                for (n = 1; n < _nDownSteelCount - 1 + 2; n++)
                {
                    fDownSteelLayout[n] = HornSteelInterval * 0.001f;
                }
            }
            else
            {
                nDownSteelInsert = 2;
                fDownSteelLayout[1] = fDownSteelLayout[0];
                for (n = 2; n < _nDownSteelCount - 1 + 2; n++)
                {
                    fDownSteelLayout[n] = HornSteelInterval * 0.001f;
                }
            }
            // The middle zone spans the hole height less half the lower title, 0.06 of allowances
            // and one cover.
            float fMiddle = fWallHoleHeight - 0.5f * fBTitleHeight - 0.005f - 0.05f - fProtectLayer;
            int _nMiddleSteelCount;
            _nMiddleSteelCount = (int)(fMiddle / (HornSteelInterval * 0.001f) - 0.001f);
            if (_nMiddleSteelCount < 1)
                _nMiddleSteelCount = 1;
            float[] fMiddleSteelLayout = new float[_nMiddleSteelCount + 1];
            fMiddleSteelLayout[0] = 0.5f * (fMiddle - HornSteelInterval * 0.001f * (_nMiddleSteelCount - 1));
            if (fMiddleSteelLayout[0] <= 0.5f * HornSteelInterval * 0.001f)
            {
                fMiddleSteelLayout[0] *= 2;
                _nMiddleSteelCount -= 1;
                for (n = 1; n < _nMiddleSteelCount - 1 + 2; n++)
                {
                    fMiddleSteelLayout[n] = HornSteelInterval * 0.001f;
                }
            }
            else
            {
                fMiddleSteelLayout[1] = fMiddleSteelLayout[0];
                for (n = 2; n < _nMiddleSteelCount - 1 + 2; n++)
                {
                    fMiddleSteelLayout[n] = HornSteelInterval * 0.001f;
                }
            }
            // Each zone contributes count+1 entries, so the copies below fill every slot but the
            // last, which stays zero.
            int nSteelCountTAll = _nUpSteelCount + _nDownSteelCount + _nMiddleSteelCount + 3;
            float[] fSteelLayoutAll = new float[nSteelCountTAll + 1];
            int nIndex;
            for (nIndex = 0; nIndex <= _nUpSteelCount; nIndex++)
            {
                fSteelLayoutAll[nIndex] = fUpSteelLayout[nIndex];
            }
            int nSp = _nUpSteelCount + 1;
            // In the lower zone, the first half of the spacing entries are copied first, then its
            // end gap(s), then the rest, which places the end gaps inside that run.
            for (nIndex = nDownSteelInsert; nIndex < nDownSteelInsert + (_nDownSteelCount + 1) / 2 && nIndex <= _nDownSteelCount; nIndex++)
            {
                fSteelLayoutAll[nSp] = fDownSteelLayout[nIndex];
                nSp++;
            }
            for (nIndex = 0; nIndex < nDownSteelInsert; nIndex++)
            {
                fSteelLayoutAll[nSp] = fDownSteelLayout[nIndex];
                nSp++;
            }
            for (nIndex = nDownSteelInsert + (_nDownSteelCount + 1) / 2; nIndex <= _nDownSteelCount; nIndex++)
            {
                fSteelLayoutAll[nSp] = fDownSteelLayout[nIndex];
                nSp++;
            }
            // The middle zone is copied in reverse, so its end gaps come last.
            for (nIndex = _nMiddleSteelCount; nIndex >= 0; nIndex--)
            {
                fSteelLayoutAll[nSp] = fMiddleSteelLayout[nIndex];
                nSp++;
            }

            x1 = changeX;
            // The height chain lies 0.155 + fCoeUse beyond the +Y edge. It first takes 0.06 down
            // from the top, then drops to mid-title above the hole.
            y1 = 0.5f * fBayWindowWidth + 0.155f + fCoeUse;
            x2 = x1;
            y2 = y1;
            z1 = fBayWindowHeight;
            z2 = z1 - 0.06f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            z1 = z2;
            z2 = fWallHoleHeight + fWallHoleOffsetY + 0.5f * fTTitleHeight;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
            // This walks down from 0.05 below the top, subtracting each gap to reach successive
            // bar levels. From the first entry past the top zone, every other bar adds a point
            // halfway to the next bar, chained from the previous point.
            float fBTitleLineY = fTAddOnHeight - 0.05f;
            bool fBTitleLineSwitch = false;
            for (nIndex = 0; nIndex < nSteelCountTAll - 1; nIndex++)
            {
                fBTitleLineY -= fSteelLayoutAll[nIndex];
                if (nIndex >= _nUpSteelCount)
                {
                    if (!fBTitleLineSwitch)
                    {
                        fBTitleLineSwitch = true;
                        // Among the final three entries the point is placed three quarters of the
                        // next gap below instead of halfway.
                        if (nIndex >= nSteelCountTAll - 3) //掉到最后三根, 类似JK1
                        {
                            changeZ = fBTitleLineY - 0.75f * fSteelLayoutAll[nIndex + 1];
                        }
                        else
                        {
                            changeZ = fBTitleLineY - 0.5f * fSteelLayoutAll[nIndex + 1];
                        }
                        z1 = z2;
                        z2 = changeZ;
                        MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);
                    }
                    else
                    {
                        fBTitleLineSwitch = false;
                    }
                }
            }
            // The chain is closed at the base, z = 0, whatever the last loop point was.
            z1 = z2;
            z2 = 0f;
            MarkInter(pInstTransform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fCoeUse, z1, x2, y2 + 6 * fCoeUse, z2, null);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
