/*
 * Builds drawings for a precast bay window family instance in Revit. The left-view method reads
 * the window, wall-hole and span sizes and opens a section view boxed around the instance. It then
 * marks horizontal bar spacing along the thickness, using bar sizes taken from the shared density
 * states. The 3D method creates an isometric view whose name the sheet method later looks up. The
 * sheet method replaces any earlier sheet for the same family type and places the named section
 * views, that 3D view and a schedule at fixed offsets from a sheet reference point.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Data.SQLite;

using PrivoNiaTools;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;

namespace PrivoNia
{
    /// <summary>
    /// 构件成组管理
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws the left section view of one bay window opening. It returns silently unless the
        /// element's runtime type is exactly FamilyInstance (a subclass fails the check) and the
        /// bay window size can be read. The canvas view pointer is set while the marks are drawn
        /// and cleared at the end.
        /// </summary>
        public void DrawBayWindowLeftViewForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;

            float fWallThickness = 0.0f;
            float fBayWindowHeight, fBayWindowWidth;
            float fBayWindowThickness = fBayWindowHeight = fBayWindowWidth = fWallThickness;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pEle, ref fBayWindowHeight, ref fBayWindowWidth, ref fBayWindowThickness)) return;

            float fWindowHeight = 0.0f;
            // Every hole size starts at zero. The wall hole query's result is ignored, so a failed
            // read leaves zeros and drawing goes on.
            float fPrWallHoleHeight = fWindowHeight, fPrWallHoleWide = fWindowHeight, fPrWallHoleToFloorHeight = fWindowHeight, fPrWallHoleToTop = fWindowHeight;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref fPrWallHoleWide, ref fPrWallHoleHeight, ref fPrWallHoleToFloorHeight, ref fPrWallHoleToTop);

            // These defaults are used for any span value GetPreBayWindowSpanSize leaves untouched.
            float fDistance_Floor_Window = 0.115f, fFloorHeight = 0.12f, fWindowWidth = 0.525f, fPreBetweenBayWindowHeight = 0.2f, fPreflangingHeight = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pEle, ref fDistance_Floor_Window, ref fFloorHeight, ref fWindowWidth, ref fPreBetweenBayWindowHeight, ref fPreflangingHeight);

            string strName = "", strTempl = "";
            strName = "左视图";
            // The proportion is set before fTilte is derived from it. At 20, fTilte = 0.001 * 20 =
            // 0.02, so the 5 * fTilte margin is 0.1 and the 6 * fTilte mark offset is 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            //获得视口创建时的参考信息
            BoundingBoxXYZ bb = new BoundingBoxXYZ();
            Transform tran = pFamInst.GetTransform();
            Transform trans2 = Transform.Identity;
            // The section frame is built from the instance frame: view Z is minus instance X, view
            // Y is minus instance Z, and view X is instance Y.
            trans2.BasisZ = new XYZ(-tran.BasisX.X, -tran.BasisX.Y, -tran.BasisX.Z);
            trans2.BasisY = new XYZ(-tran.BasisZ.X, -tran.BasisZ.Y, -tran.BasisZ.Z);
            trans2.BasisX = new XYZ(tran.BasisY.X, tran.BasisY.Y, tran.BasisY.Z);
            float fDX = 0, fDY = 0, fDZ = 0.5f * fBayWindowWidth;
            double dDx = 0, dDy = 0, dDz = 0;
            UserToDevice(fDX, fDY, ref dDx, ref dDy);
            UserToDevice(fDZ, ref dDz);
            // The origin is a point half the bay window width along the instance's own local Z. It
            // is converted to model space by the instance transform.
            XYZ newOri = new XYZ(0 + dDx, 0 + dDy, 0 + dDz);
            if (tran != null) newOri = tran.OfPoint(newOri);
            trans2.Origin = newOri;
            bb.Transform = trans2;
            //中线
            float fTilte = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The two outputs are swapped on purpose. The first value (half hole width plus
            // margin) becomes dDz, the box depth, and the second (half window height plus window
            // width plus margin) becomes dDx.
            UserToDevice(0.5f * fPrWallHoleWide + 5 * fTilte, 0.5f * fBayWindowHeight + fWindowWidth + 10 * fTilte, ref dDz, ref dDx);
            UserToDevice(0.5f * fBayWindowThickness + 5 * fTilte, ref dDy);
            // The box is symmetric about the shifted origin: ±dDx by ±dDy by ±dDz.
            bb.Min = new XYZ(-dDx, -dDy, -dDz);
            bb.Max = new XYZ(dDx, dDy, dDz);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView(strTempl, strName, bb);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // VIEWER_NAME is set only when the view exposes that parameter.
            Parameter param = pView.get_Parameter(BuiltInParameter.VIEWER_NAME);
            if (param != null) param.Set("左视图");
            pView.DisplayStyle = DisplayStyle.Shading;
            //不显示钢筋
            SetSteelShowInView(pEle, pView, false);

            float aa = fDX, bb2 = -0.5f * fBayWindowHeight - fWindowWidth, cc = -fTilte, dx = aa;
            float dd = 0.5f * fBayWindowHeight, ee = cc;
            // Each MarkInter call passes a point pair and then the same pair shifted by 6 * fTilte
            // along one coordinate.
            MarkInter(tran, pEle, aa, bb2, cc, dx, dd, ee, aa, bb2, cc - 6 * fTilte, dx, dd, ee - 6 * fTilte);
            #region "垂直钢筋"
            short sBH = 2;
            TCell pCell = null;
            TCell dCell = null;
            pCell = null;
            sbyte sDiam = 8;
            // Only the bar diameter is taken from the density cell. It is read only when
            // TransDensity succeeds and the cell is a diameter-and-interval cell. SizeToStates
            // must run first, because the values are read back from the shared Density states.
            // Otherwise the diameter stays at 8.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref pCell, ref dCell, ref sBH) == true)
            {
                if (pCell != null && pCell.GetCellType() == (int)CellKind.EKindDiameterAndInterval)
                {
                    pCell.SizeToStates();
                    sDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    short sInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte sDensityType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fOutRaduis = GetSteelDiam(sDiam);
            #endregion
            #region "水平钢筋"
            short sInterval2 = 200;
            sbyte sDiam2 = 6;
            // pCell, dCell and sBH are reused from the vertical lookup. Here both diameter
            // (default 6) and interval (default 200) are taken. The interval is scaled by 0.001
            // below to match the size values.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForLateral, ref pCell, ref dCell, ref sBH) == true)
            {
                if (pCell != null && pCell.GetCellType() == (int)CellKind.EKindDiameterAndInterval)
                {
                    pCell.SizeToStates();
                    sDiam2 = TGsGlobal.WStates.Parameter.Density.diameter;
                    sInterval2 = TGsGlobal.WStates.Parameter.Density.interval;
                    sbyte sDensityType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fOutRaduis2 = GetSteelDiam(sDiam2);
            #endregion
            float fProtecthickness = TEleSteelBayWindow.m_fProtect;
            float fPos = 0.015f;

            float fStartInter = 0, fEndInter = fBayWindowWidth, fLeftDivWidth;
            int nDivXN1, nDivXN2, nDivXN3;
            fLeftDivWidth = fEndInter - fStartInter - fPrWallHoleToTop - fPrWallHoleWide - 0.5f * fFloorHeight - 0.05f - fPos;
            // This gives the bar count for segment A. The -0.001 makes an exact multiple round
            // down. Example: width 0.9, spacing 0.2 gives 4.5 - 0.001, floored to 4, plus 1, so 5.
            nDivXN1 = (int)(fLeftDivWidth / (float)(sInterval2 * 0.001f) - 0.001f) + 1;
            if (nDivXN1 < 1) nDivXN1 = 1;
            float[] fDivXA = new float[nDivXN1 + 1];
            fDivXA[0] = 0.5f * (fLeftDivWidth - sInterval2 * 0.001f * (nDivXN1 - 1));
            // The gaps always sum to the segment width. If the leftover half is at most half a
            // spacing, it is doubled into one leading gap and the count drops by one. Example: 0.5
            // * (0.9 - 0.8) = 0.05, doubled to 0.1, giving gaps 0.1, 0.2, 0.2, 0.2, 0.2. Otherwise
            // the leftover is split into two equal leading gaps.
            if (fDivXA[0] <= 0.5f * sInterval2 * 0.001f) { fDivXA[0] = fDivXA[0] * 2; nDivXN1--; for (int i = 1; i < nDivXN1 + 1; ++i) fDivXA[i] = sInterval2 * 0.001f; }
            else { fDivXA[1] = fDivXA[0]; for (int i = 2; i < nDivXN1 + 1; ++i) fDivXA[i] = sInterval2 * 0.001f; }
            // Segment B spans the hole-to-top distance, the hole width, half the floor height,
            // 0.005 and twice fPos (0.03 here). It is split by the same rule as segment A.
            fLeftDivWidth = fPrWallHoleToTop + fPrWallHoleWide + 0.5f * fFloorHeight + 0.005f + fPos * 2;
            nDivXN2 = (int)(fLeftDivWidth / (float)(sInterval2 * 0.001f) - 0.001f) + 1;
            if (nDivXN2 < 1) nDivXN2 = 1;
            float[] fDivXB = new float[nDivXN2 + 1];
            fDivXB[0] = 0.5f * (fLeftDivWidth - sInterval2 * 0.001f * (nDivXN2 - 1));
            int nHalfExtraN;
            // nHalfExtraN records how many leading remainder gaps segment B ended with: one merged
            // gap, or two halves. The merge below uses it to find B's regular gaps.
            if (fDivXB[0] <= 0.5f * sInterval2 * 0.001f)
            {
                nHalfExtraN = 1;
                fDivXB[0] = fDivXB[0] * 2; nDivXN2--; for (int i = 1; i < nDivXN2 + 1; ++i) fDivXB[i] = sInterval2 * 0.001f;
            }
            else
            {
                nHalfExtraN = 2;
                fDivXB[1] = fDivXB[0]; for (int i = 2; i < nDivXN2 + 1; ++i) fDivXB[i] = sInterval2 * 0.001f;
            }
            // Segment C repeats segment A's width with a further 0.005 taken off.
            fLeftDivWidth = fEndInter - fStartInter - fPrWallHoleToTop - fPrWallHoleWide - 0.5f * fFloorHeight - 0.005f - 0.05f - fPos;
            nDivXN3 = (int)(fLeftDivWidth / (float)(sInterval2 * 0.001f) - 0.001f) + 1;
            if (nDivXN3 < 1) nDivXN3 = 1;
            float[] fDivXC = new float[nDivXN3 + 1];
            fDivXC[0] = 0.5f * (fLeftDivWidth - sInterval2 * 0.001f * (nDivXN3 - 1));
            if (fDivXC[0] <= 0.5f * sInterval2 * 0.001f) { fDivXC[0] = fDivXC[0] * 2; nDivXN3--; for (int i = 1; i < nDivXN3 + 1; ++i) fDivXC[i] = sInterval2 * 0.001f; }
            else { fDivXC[1] = fDivXC[0]; for (int i = 2; i < nDivXN3 + 1; ++i) fDivXC[i] = sInterval2 * 0.001f; }

            // The three segments join into one gap list. The +3 leaves room for the extra slots
            // each segment's array may hold.
            int nDivXN = nDivXN1 + nDivXN2 + nDivXN3 + 3;
            float[] fDivX = new float[nDivXN + 1];
            for (int i = 0; i <= nDivXN1; ++i) fDivX[i] = fDivXA[i];
            int kk = nDivXN1 + 1;
            // B's gaps are reordered. First comes half of its regular gaps, (nDivXN2 + 1) / 2 of
            // them, then its remainder gap or gaps, then the rest. This moves the remainder into
            // the middle of B.
            for (int i = nHalfExtraN; i < nHalfExtraN + ((nDivXN2 + 1) / 2); ++i) { fDivX[kk] = fDivXB[i]; kk++; }
            for (int i = 0; i < nHalfExtraN; ++i) { fDivX[kk] = fDivXB[i]; kk++; }
            for (int i = nHalfExtraN + ((nDivXN2 + 1) / 2); i <= nDivXN2; ++i) { fDivX[kk] = fDivXB[i]; kk++; }
            // Segment C is appended in reverse, so its remainder gaps come last.
            for (int i = nDivXN3; i >= 0; --i) { fDivX[kk] = fDivXC[i]; kk++; }
            float fTemp = 0.0f;
            #region "水平钢筋"

            aa = fDX; bb2 = 0.5f * fBayWindowHeight + 0.155f + fTilte; cc = aa; dx = bb2; dd = fBayWindowThickness - 0.06f; ee = -0.5f * fBayWindowThickness;
            MarkInter(tran, pEle, aa, bb2, cc, dx, dd, ee, aa, bb2 + 6 * fTilte, cc, dx, dd, ee + 6 * fTilte);

            cc = ee;
            ee = fDistance_Floor_Window + fFloorHeight + 0.5f * fPrWallHoleWide;
            MarkInter(tran, pEle, aa, bb2, cc, dx, dd, ee, aa, bb2 + 6 * fTilte, cc, dx, dd, ee + 6 * fTilte);

            //左子钢筋
            fPos = fBayWindowThickness - 0.05f;
            bool bHalfInter = false;
            for (int i = 0; i < nDivXN - 1; ++i)
            {
                fPos -= fDivX[i];
                // Bars in segment A get no marks. After that, a toggle marks every second bar.
                // Each mark runs from the previous end (cc = ee) to a point half a gap past the
                // bar, or three quarters of a gap for the last two indices.
                if (i >= nDivXN1)
                {
                    if (bHalfInter == false)
                    {
                        bHalfInter = true;
                        if (i >= nDivXN - 3) fTemp = fPos - 0.75f * fDivX[i + 1];
                        else fTemp = fPos - 0.5f * fDivX[i + 1];
                        cc = ee; ee = fTemp;
                        MarkInter(tran, pEle, aa, bb2, cc, dx, dd, ee, aa, bb2 + 6 * fTilte, cc, dx, dd, ee + 6 * fTilte);
                    }
                    else bHalfInter = false;
                }
            }
            // A final mark closes the chain from the last point to 0.
            cc = ee; ee = 0;
            MarkInter(tran, pEle, aa, bb2, cc, dx, dd, ee, aa, bb2 + 6 * fTilte, cc, dx, dd, ee + 6 * fTilte);
            #endregion
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Creates the 3D sketch view for this family type. Its name, the symbol name plus a fixed
        /// suffix, is the one FormPreBayWindowJGTemplate later searches for when placing it. It
        /// returns on the same exact FamilyInstance check as the left view.
        /// </summary>
        public void Draw3DPreBayWindow(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;

            string strName = "";
            strName = pFamInst.Symbol.Name + "凸窗三维示意图";
            View3D pView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strName);
            pView.Scale = 20;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.FlatColors;
            Parameter param = pView.get_Parameter(BuiltInParameter.VIEWER_NAME);
            if (param != null) param.Set("三维示意图");
        }

        /// <summary>
        /// Rebuilds the template sheet for this family type. It needs the bay window size to be
        /// readable, even though the sizes are not used afterward. Views are placed by exact name,
        /// and a name with no match is skipped.
        /// </summary>
        public void FormPreBayWindowJGTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamInst = (FamilyInstance)pEle;

            float fBayWindowHeight, fBayWindowWidth, fBayWindowThickness;
            fBayWindowThickness = fBayWindowHeight = fBayWindowWidth = 0.0f;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pEle, ref fBayWindowHeight, ref fBayWindowWidth, ref fBayWindowThickness)) return;

            string s = "";
            s = "预制凸窗模板图";
            FilteredElementCollector pSheetCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pSheetCol.OfClass(typeof(ViewSheet));
            IList<Element> pEleColl = pSheetCol.ToElements();
            foreach (Element pSheetEle in pEleColl)
            {
                ViewSheet pSheet = pSheetEle as ViewSheet;
                // Sheets are matched by number, whatever their name. Only an earlier template for
                // the same family type is replaced.
                if (pSheet.SheetNumber.Equals("1." + pFamInst.Symbol.Name))
                {
                    // The active view cannot be deleted, and it cannot be changed while a
                    // transaction is open. So the current transaction is committed and the first
                    // non-template plan view is activated. A new transaction is then started under
                    // the old name.
                    if (TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView.Id == pSheet.Id)
                    {
                        FilteredElementCollector pViewPlanCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        pViewPlanCol.OfClass(typeof(ViewPlan));
                        foreach (Element pViewPlanEle in pViewPlanCol.ToElements())
                        {
                            ViewPlan pViewPlan = pViewPlanEle as ViewPlan;
                            if (!pViewPlan.IsTemplate && pSheet.Id != pViewPlan.Id)
                            {
                                String sTransName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                m_activeUIDocument.ActiveView = pViewPlan;
                                TGsGlobal.States.Start(sTransName, false);
                                break;
                            }
                        }
                    }
                    // Deleting the old sheet first keeps the sheet number below free. Revit
                    // requires sheet numbers to be unique.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pSheet.Id);
                }
            }

            // InvalidElementId creates the sheet with no title block.
            ViewSheet pNewSheet = ViewSheet.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ElementId.InvalidElementId);
            pNewSheet.SheetNumber = "1." + pFamInst.Symbol.Name;//编号
            pNewSheet.Name = s;
            // The anchor is half the outline's width and half its height. It is the centre only
            // when the outline's minimum sits at zero.
            UV pAt = new UV((pNewSheet.Outline.Max.U - pNewSheet.Outline.Min.U) / 2, (pNewSheet.Outline.Max.V - pNewSheet.Outline.Min.V) / 2);
            float pos1 = 0.5f, pos2 = 0.39999998f;
            double dDx = 0, dDy = 0;
            // pos1 and pos2 become device distances dDx and dDy. Each viewport below is offset
            // from the anchor by a fraction of these.
            UserToDevice(pos1, pos2, ref dDx, ref dDy);
            XYZ newOri = new XYZ(0, 0, 0);
            Transform tran = pFamInst.GetTransform();
            if (tran != null) newOri = tran.OfPoint(newOri);

            FilteredElementCollector pViewCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pViewCol.OfClass(typeof(ViewSection));
            pEleColl = pViewCol.ToElements();
            s = "室外视图";
            // Only section views are searched here. The name lookup stops at the first match. The
            // outdoor and indoor views are placed at -0.25 and +0.35 dDx and have the
            // reinforcement section hidden.
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U - 0.25 * dDx, pAt.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称+视图比例");
                    ViewSection pFView = pViewEle as ViewSection;
                    HideSectionInView("配筋图", pFView); break;
                }
            }
            s = "仰视图";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U - 0.25 * dDx, pAt.V - 0.4 * dDy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称+视图比例"); break;
                }
            }
            // The top view sits 0.4 dDy above the anchor and the bottom view sits 0.4 dDy below
            // it. Sections 4 and 5 are hidden in the top view only.
            s = "俯视图";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U - 0.25 * dDx, pAt.V + 0.4 * dDy, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称+视图比例");
                    ViewSection pFView = pViewEle as ViewSection;
                    HideSectionInView("4", pFView);
                    HideSectionInView("5", pFView); break;
                }
            }
            s = "右视图";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U + 0.05f * dDx, pAt.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称+视图比例"); break;
                }
            }
            // This name is the same text passed as the view name when the left view is built.
            s = "左视图";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U - 0.55 * dDx, pAt.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称+视图比例"); break;
                }
            }
            s = "室内视图";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U + 0.35 * dDx, pAt.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称+视图比例");
                    ViewSection pFView = pViewEle as ViewSection;
                    HideSectionInView("配筋图", pFView); break;
                }
            }
            pSheetCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pSheetCol.OfClass(typeof(View3D));
            pEleColl = pSheetCol.ToElements();
            // This name must match the one Draw3DPreBayWindow gives its view. The 3D view gets a
            // label without the scale.
            s = pFamInst.Symbol.Name + "凸窗三维示意图";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    Viewport pVPort = Viewport.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U + 0.7 * dDx, pAt.V, 0));
                    TGsGlobal.ReplaceViewPortLabelToGs(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, ref pVPort, display: "GS-视图名称"); break;
                }
            }
            pSheetCol = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            pSheetCol.OfClass(typeof(ViewSchedule));
            pEleColl = pSheetCol.ToElements();
            s = "预埋配件明细表";
            foreach (Element pViewEle in pEleColl)
            {
                if (pViewEle.Name.Equals(s))
                {
                    //加入图纸列表中
                    ScheduleSheetInstance pScheduleInst = ScheduleSheetInstance.Create(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pNewSheet.Id, pViewEle.Id, new XYZ(pAt.U + 0.1 * dDx, pAt.V + 0.3 * dDy, 0));
                    break;
                }
            }
        }
    }
}
