/*
 * Draws three detail views of a composite slab panel: a steel-truss cross-section, and the 2-2 and
 * 1-1 slab sections. Each method returns early unless the element is exactly a FamilyInstance and
 * GetPreSlabSize succeeds. It then reads truss and rebar settings from the static TEleSteelSlab
 * fields and works out bar and truss positions in the panel's local metre coordinates. From these
 * it builds a section box whose frame comes from the instance transform, gets a view from
 * FormPartSectView, and stores it in CanvasWin.m_pView while dimensions, leaders, labels and
 * surface symbols are placed, then sets m_pView back to null. CanvasWin.proportion is set first
 * because every fFactor offset is derived from it, and the element creation calls modify the Revit
 * document, so they need an open transaction.
 */
using Autodesk.Revit.DB;
using Floor = Autodesk.Revit.DB.Floor;
using View = Autodesk.Revit.DB.View;
using Line = Autodesk.Revit.DB.Line;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Plumbing;


using GsNetTools;
using GsNetControlLibrary;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 钢筋桁架剖面图
        /// <summary>
        /// Builds a section view cut across one truss at scale 5. It annotates the truss height,
        /// the lower-chord width, and labelled leaders for the lower chord, upper chord and web
        /// bars. The GetType comparison rejects subclasses of FamilyInstance as well as other
        /// element types.
        /// </summary>
        public void DrawSteelTrussSect(Autodesk.Revit.DB.Element pEle)
       {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pIns = (FamilyInstance)pEle;

            float m_fBottomH, m_fWide, m_fLen, m_fDiagram;
            m_fDiagram = m_fWide = m_fLen = m_fBottomH = 0.0f;
            // m_fWide becomes the span across the bars (relex_len) and m_fLen the length along
            // which trusses are spaced (relex_depth); a failed lookup ends the method before any
            // view is made.
            if (TGsGlobal.States.GraphGroup.GetPreSlabSize(pIns, ref m_fWide, ref m_fLen, ref m_fBottomH, ref m_fDiagram) == false)
                return;

            string strSheetName = "";
            // fFactor below is 0.001 × proportion, so at scale 5 it is 0.005; every label and
            // dimension margin in this method scales with it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 5;
            strSheetName = "钢筋桁架剖面图";
            //先弄个3d图
            BoundingBoxXYZ z3 = new BoundingBoxXYZ();
            Transform r3 = pIns.GetTransform();
            Transform REFSYS = Transform.Identity;

            // Section frame: X is the reversed instance X, Y (up in the view) is instance Z, and Z
            // (the view depth) is instance Y; (−X)×Z equals Y, so the frame stays right-handed.
            REFSYS.BasisX = new XYZ(-r3.BasisX.X, -r3.BasisX.Y, -r3.BasisX.Z);
            REFSYS.BasisY = new XYZ(r3.BasisZ.X, r3.BasisZ.Y, r3.BasisZ.Z);
            REFSYS.BasisZ = new XYZ(r3.BasisY.X, r3.BasisY.Y, r3.BasisY.Z);

            float relex_len, relex_depth;
            sbyte dia_up, dia_down;
            float relex_weight, down_wide;
            // All truss settings come from static TEleSteelSlab fields rather than from pEle, so
            // they reflect whatever values are stored there when this runs.
            float relex_gap = TEleSteelSlab.m_fInterval;
            dia_up = TEleSteelSlab.m_chUpDiam;
            dia_down = TEleSteelSlab.m_chDownDiam;
            relex_weight = TEleSteelSlab.m_fUpDownH;
            down_wide = TEleSteelSlab.m_fDownWide;
            float steel_truss_gap = TEleSteelSlab.m_fUpInterval;
            float first_truss = TEleSteelSlab.m_fEndDist;
            relex_len = m_fWide;
            relex_depth = m_fLen;

            #region 拉筋加密区间计算
            float protect = 0.025f;//叠合板保护层默认25mm 

            sbyte dia_join = 8;//接茬筋直径
            
            TCell pCellMark;
            TCell pCellType = null;
            pCellMark = null;
            short error = 0;
            // TransDensity parses the cross-direction rebar string. SizeToStates copies the cell's
            // values into WStates.Parameter.Density only when TransDensity yields a drawing-type
            // cell, which is why Density is read after that call. Otherwise dia_join keeps its
            // default of 8.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pCellMark, ref pCellType, ref error) && pCellMark != null)
                if (pCellMark.GetCellType() == TCellsMark.TableCellKind.ckDrawing)
                {
                    pCellMark.SizeToStates();
                    dia_join = TGsGlobal.WStates.Parameter.Density.diameter;
                }

            // rela_gap is in millimetres (default 200) and is multiplied by 0.001 wherever it
            // meets the metre coordinates used elsewhere.
            short rela_gap = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pCellMark, ref pCellType, ref error) && pCellMark != null)
                if (pCellMark.GetCellType() == TCellsMark.TableCellKind.ckDrawing)
                {
                    pCellMark.SizeToStates();
                    rela_gap = TGsGlobal.WStates.Parameter.Density.interval;
                }
            #endregion

            #region 桁架位置计算

            // truss_count counts half-spacing steps between the two end distances, truncated and
            // at least 3. The added 0.001 keeps an exact quotient that float rounding leaves just
            // below an integer. Example: m_fLen 3.0, end distance 0.1 and spacing 0.6 give 2.8/0.3
            // = 9.33, so 9.
            float dis = first_truss;
            //第几榀桁架
            int truss_count = (int)((relex_depth - 2 * dis) / (steel_truss_gap * 0.5f) + 0.001f);
            if (truss_count < 3) truss_count = 3;

            // Cut position along the truss direction, measured from the panel centre. Continuing
            // the example: 1.5 − 0.1 − 4×0.3 − 2×0.6 = −1.0; truss_count/2 is 4, which is even, so
            // no half-step is added.
            float steel_pos_y = (relex_depth * 0.5f - TEleSteelSlab.m_fEndDist - ((int)(truss_count / 2)) * (steel_truss_gap * 0.5f) - steel_truss_gap * 2);
            if (truss_count / 2 % 2 != 0)
                steel_pos_y += steel_truss_gap * 0.5f;
            #endregion

            #region 拉筋计算
            // Bar count across the width: cover is removed from both sides, the rest is divided by
            // the bar spacing, 0.001 is subtracted so an exact multiple rounds down, then one is
            // added, with a minimum of 2. Example: width 1.0 and spacing 0.3 give 0.95/0.3 = 3.17,
            // so 4 bars spanning 0.9.
            int relex_count = (int)((relex_len - protect * 2) / relex_gap - 0.001f) + 1;
            if (relex_count < 2) relex_count = 2;
            bool add_relex = false;
            // When the margin left on each side of the bar span is under 0.14, the outermost bars
            // are moved inward by rela_gap; in the example (1.0 − 0.9)/2 = 0.05, so add_relex is
            // true.
            if ((relex_len - (relex_count - 1) * relex_gap) * 0.5f < 0.14)
                add_relex = true;
            float steel_pos_x;
            // steel_pos_x is the rightmost bar position, pulled in by rela_gap when add_relex is
            // set: 0.5×3×0.3 − 0.2 = 0.25 in the example.
            if (add_relex)
                steel_pos_x = 0.5f * (relex_count - 1) * relex_gap - rela_gap * 0.001f;
            else
                steel_pos_x = 0.5f * (relex_count - 1) * relex_gap;
            #endregion

            Transform pTransfrom = pIns.GetTransform();

            // orgx, orgy and orgz are scratch outputs of UserToDevice and do not carry the axes
            // their names suggest; here orgz receives the X value and orgy the Y value.
            double orgx, orgy, orgz;
            orgz = orgy = orgx = 0;
            UserToDevice(steel_pos_x, steel_pos_y, ref orgz, ref orgy);
            XYZ s_pnt = new XYZ(orgz, orgy, 0);
            // The cut point is mapped from panel coordinates to model coordinates through the
            // instance transform and becomes the section box origin.
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            REFSYS.Origin = s_pnt;

            z3.Transform = REFSYS;

            float fFactor = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;//详图缩放因子
            // Box half-extents in the section frame: X is half the lower-chord width plus a
            // 15×fFactor margin, Z (view depth) is half the truss spacing, and Y is the
            // chord-to-chord height plus 10×fFactor. Min and Max are these values negated and as
            // is, so the box is centred on the origin.
            UserToDevice(0.5f * down_wide + fFactor * 15, steel_truss_gap * 0.5f, ref orgz, ref orgx);
            UserToDevice(TEleSteelSlab.m_fUpDownH + fFactor * 10, ref orgy);
            z3.Min = new XYZ(-orgz, -orgy, -orgx);
            z3.Max = new XYZ(orgz, orgy, orgx);

            View pNewView = TGsGlobal.States.GraphGroup.FormPartSectView("叠合底板剖面图", strSheetName, z3);
            // The new view is held in CanvasWin.m_pView for the drawing calls that follow and
            // cleared to null before returning.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pNewView;
            HideEleInView(pEle, pNewView);
            HideRebarInView("1", pNewView);
            HideRebarInView("2", pNewView);

            Parameter pPara = pNewView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pPara != null)
                pPara.Set("钢筋桁架剖面图");

            //显示钢筋            
            float down_rd = GetSteelDiam(dia_down, 3);
            // Bar diameters from GetSteelDiam are treated as millimetres; each use below
            // multiplies them by 0.001.
            float up_rd = GetSteelDiam(dia_up, 3);
            float join_rd = GetSteelDiam(dia_join, 3);
            float x1, y1, z1, x2, y2, z2;
            // First dimension: the lower-chord width at cover height above the panel bottom,
            // centred on steel_pos_x; z runs from −m_fBottomH at the bottom up to 0.
            x1 = steel_pos_x - down_wide * 0.5f;
            y1 = steel_pos_y;
            z1 = -m_fBottomH + TEleSteelSlab.m_fProtect;
            x2 = steel_pos_x + down_wide * 0.5f;
            y2 = steel_pos_y;
            z2 = -m_fBottomH + TEleSteelSlab.m_fProtect;

            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, true, null);

            // Truss height dimension from the left chord edge up by m_fUpDownH, passed together
            // with the same segment shifted 6×fFactor in −x.
            x1 = steel_pos_x - down_wide * 0.5f;
            y1 = steel_pos_y;
            z1 = -m_fBottomH + TEleSteelSlab.m_fProtect + join_rd * 0.001f;
            x2 = x1;
            y2 = y1;
            z2 = z1 + relex_weight;

            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1 - 6 * fFactor, y1, z1, x2 - 6 * fFactor, y2, z2, null);
            // Pen and font are set here for the leaders and labels below and released by DelFont
            // and DelPen after the last label.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.BLACK);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, 0, TGsGlobal.WStates.BLACK, "GS_Rein");

            // The lower-chord leader starts at the chord's right edge less its radius, at cover
            // plus radius plus dia_join in metres, and runs 0.05 to the right.
            x1 = steel_pos_x + down_wide * 0.5f - down_rd * 0.5f * 0.001f;
            y1 = steel_pos_y;
            z1 = -m_fBottomH + TEleSteelSlab.m_fProtect + down_rd * 0.5f * 0.001f + dia_join * 0.001f;
            x2 = x1 + 0.05f;
            y2 = y1;
            z2 = z1;
            // Line receives no transform, unlike MarkInter, so each endpoint goes from user to
            // device coordinates, through the instance transform, then back through DeviceToUser
            // into x1, y1, z1 and x2, y2, z2.
            UserToDevice(x1, y1, ref orgz, ref orgy);
            UserToDevice(z1, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            DeviceToUser(ref x1, ref y1, s_pnt.X, s_pnt.Y);
            DeviceToUser(ref z1, s_pnt.Z);
            UserToDevice(x2, y2, ref orgz, ref orgy);
            UserToDevice(z2, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            DeviceToUser(ref x2, ref y2, s_pnt.X, s_pnt.Y);
            DeviceToUser(ref z2, s_pnt.Z);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);

            float label_x, label_y;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.5f * (z1 + z2), "下弦钢筋", out label_x, out label_y, 256);
            float s_old_x1, s_old_y1, s_old_z1, s_old_x2, s_old_y2, s_old_z2;
            // The transformed lower-chord leader is kept so the web-bar leader can later be placed
            // halfway between it and the upper-chord leader.
            s_old_x1 = x1; s_old_y1 = y1; s_old_z1 = z1; s_old_x2 = x2; s_old_y2 = y2; s_old_z2 = z2;

            x1 = steel_pos_x;
            y1 = steel_pos_y;
            // The upper-chord leader starts at the truss centre, at cover plus chord height, less
            // the upper bar radius, plus the join bar diameter.
            z1 = -m_fBottomH + TEleSteelSlab.m_fProtect + relex_weight - up_rd * 0.5f * 0.001f + join_rd * 0.001f;
            x2 = x1 + 0.05f;
            y2 = y1;
            z2 = z1;

            UserToDevice(x1, y1, ref orgz, ref orgy);
            UserToDevice(z1, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            DeviceToUser(ref x1, ref y1, s_pnt.X, s_pnt.Y);
            DeviceToUser(ref z1, s_pnt.Z);
            UserToDevice(x2, y2, ref orgz, ref orgy);
            UserToDevice(z2, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            DeviceToUser(ref x2, ref y2, s_pnt.X, s_pnt.Y);
            DeviceToUser(ref z2, s_pnt.Z);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);

            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.5f * (z1 + z2), "上弦钢筋", out label_x, out label_y, 256);


            // Averaging the two leaders that are already transformed gives the web-bar leader
            // between them; because the instance transform is affine, this equals transforming the
            // averaged panel points.
            x1 = 0.5f * (s_old_x1 + x1);
            y1 = 0.5f * (s_old_y1 + y1);
            z1 = 0.5f * (s_old_z1 + z1);
            x2 = 0.5f * (s_old_x2 + x2);
            y2 = 0.5f * (s_old_y2 + y2);
            z2 = 0.5f * (s_old_z2 + z2);

            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);

            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.5f * (z1 + z2), "腹杆钢筋", out label_x, out label_y, 256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return;
        }
        #endregion 钢筋桁架剖面图

        #region 2-2剖面
        /// <summary>
        /// Builds the 2-2 section at scale 20, cut along the truss direction at a truss position.
        /// It annotates the overall panel width, a chained dimension of the cross bars with the
        /// edge margins, and three height dimensions on the left. It also places rough and smooth
        /// surface symbols on the top and bottom faces. The early returns match DrawSteelTrussSect.
        /// </summary>
        public void DrawSlabSect22(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pIns = (FamilyInstance)pEle;

            float m_fBottomH, m_fWide, m_fLen, m_fDiagram;
            m_fDiagram = m_fWide = m_fLen = m_fBottomH = 0.0f;
            if (TGsGlobal.States.GraphGroup.GetPreSlabSize(pIns, ref m_fWide, ref m_fLen, ref m_fBottomH, ref m_fDiagram) == false)
                return;

            string strSheetName = "";
            // At scale 20, fFactor is 0.02.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSheetName = "2";
            //先弄个3d图
            BoundingBoxXYZ z3 = new BoundingBoxXYZ();
            Transform r3 = pIns.GetTransform();
            Transform REFSYS = Transform.Identity;

            // Same section frame as the truss section: reversed instance X across, instance Z up,
            // instance Y as the view depth.
            REFSYS.BasisX = new XYZ(-r3.BasisX.X, -r3.BasisX.Y, -r3.BasisX.Z);
            REFSYS.BasisY = new XYZ(r3.BasisZ.X, r3.BasisZ.Y, r3.BasisZ.Z);
            REFSYS.BasisZ = new XYZ(r3.BasisY.X, r3.BasisY.Y, r3.BasisY.Z);

            #region 拉筋加密区间计算
            float protect = 0.025f;//叠合板保护层默认25mm 

            short rela_gap = 200;
            TCell pCellMark;
            TCell pCellType = null;
            pCellMark = null;
            short error = 0;
            // Only the span-direction interval is needed here; rela_gap stays 200 unless a
            // drawing-type density cell is found.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pCellMark, ref pCellType, ref error) && pCellMark != null)
                if (pCellMark.GetCellType() == TCellsMark.TableCellKind.ckDrawing)
                {
                    pCellMark.SizeToStates();
                    rela_gap = TGsGlobal.WStates.Parameter.Density.interval;
                }
            #endregion

            #region 桁架位置计算
            float relex_len, relex_depth;
            float relex_weight;
            float relex_gap = TEleSteelSlab.m_fInterval;
            relex_weight = TEleSteelSlab.m_fUpDownH;
            float steel_truss_gap = TEleSteelSlab.m_fUpInterval;
            float first_truss = TEleSteelSlab.m_fEndDist;
            relex_len = m_fWide;
            relex_depth = m_fLen;

            float dis = first_truss;
            //第几榀桁架
            int truss_count = (int)((relex_depth - 2 * dis) / (steel_truss_gap * 0.5f) + 0.001f);
            if (truss_count < 3) truss_count = 3;

            // Same truss count and half-spacing steps as the truss section, without the extra
            // 2×spacing term; with m_fLen 3.0, end distance 0.1 and spacing 0.6 this gives 1.5 −
            // 0.1 − 1.2 = 0.2.
            float steel_pos_y = (relex_depth * 0.5f - TEleSteelSlab.m_fEndDist - ((int)(truss_count / 2)) * (steel_truss_gap * 0.5f));
            if (truss_count / 2 % 2 != 0)
                steel_pos_y += steel_truss_gap * 0.5f;
            #endregion

            #region 拉筋计算
            int relex_count = (int)((relex_len - protect * 2f) / relex_gap - 0.001f) + 1;
            if (relex_count < 2) relex_count = 2;
            #endregion

            Transform pTransfrom = pIns.GetTransform();

            double orgx, orgy, orgz;
            orgz = orgy = orgx = 0;
            // The section origin sits at the panel's x centre (x_ofs is 0) and at the chosen truss
            // y.
            float x_ofs = 0f;
            UserToDevice(x_ofs, steel_pos_y, ref orgz, ref orgy);
            XYZ s_pnt = new XYZ(orgz, orgy, 0);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            REFSYS.Origin = s_pnt;

            z3.Transform = REFSYS;

            // max_width is the larger of m_fDownLen and m_fUpLen; it is added to the half-width so
            // the box reaches past both panel edges by that amount plus 5×fFactor.
            float max_width = TEleSteelSlab.m_fDownLen;
            if (TEleSteelSlab.m_fDownLen < TEleSteelSlab.m_fUpLen)
                max_width = TEleSteelSlab.m_fUpLen;

            float fFactor = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;//详图缩放因子
            UserToDevice(0.5f * relex_len + max_width + fFactor * 5, 0.5f * steel_truss_gap, ref orgz, ref orgx);
            UserToDevice(TEleSteelSlab.m_fUpDownH + fFactor * 10, ref orgy);
            z3.Min = new XYZ(-orgz, -orgy, -orgx);
            z3.Max = new XYZ(orgz, orgy, orgx);

            View pNewView = TGsGlobal.States.GraphGroup.FormPartSectView("叠合底板剖面图", strSheetName, z3);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pNewView;
            Parameter pPara = pNewView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pPara != null)
                pPara.Set("2-2");

            //显示钢筋
            float x1, y1, z1, x2, y2, z2;
            // Overall width dimension, 3×fFactor below the panel bottom.
            x1 = -0.5f * relex_len;
            y1 = steel_pos_y;
            z1 = -m_fBottomH - 3f * fFactor;
            x2 = 0.5f * relex_len;
            y2 = steel_pos_y;
            z2 = -m_fBottomH - 3f * fFactor;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, true, null);

            // add_relex uses the same 0.14 margin rule as the truss section.
            bool add_relex = false;
            if ((relex_len - (relex_count - 1) * relex_gap) * 0.5f < 0.14)
                add_relex = true;
            // Left edge segment of the bar chain, from the panel edge to the first bar, which
            // add_relex moves inward by rela_gap. Example: width 1.0, spacing 0.3 and rela_gap 200
            // give bars at −0.45, −0.15, 0.15 and 0.45, with the end bars moved to −0.25 and 0.25,
            // so this segment runs from −0.5 to −0.25.
            x1 = -0.5f * relex_len;
            y1 = steel_pos_y;
            z1 = -m_fBottomH + TEleSteelSlab.m_fProtect + relex_weight + fFactor;
            if (add_relex)
                x2 = -0.5f * (relex_count - 1) * relex_gap + rela_gap * 0.001f;
            else
                x2 = -0.5f * (relex_count - 1) * relex_gap;
            y2 = steel_pos_y;
            z2 = z1;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, false, null);

            // Mirrored right edge segment, 0.25 to 0.5 in the example; y and z are kept from the
            // left segment.
            if (add_relex)
                x1 = 0.5f * (relex_count - 1) * relex_gap - rela_gap * 0.001f;
            else
                x1 = 0.5f * (relex_count - 1) * relex_gap;
            x2 = 0.5f * relex_len;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, false, null);

            int temp_i = 0;
            // One segment per bar interval. When add_relex is set, the first and last intervals
            // are trimmed by rela_gap, giving −0.25→−0.15, −0.15→0.15 and 0.15→0.25 in the
            // example. With only two bars, both trims apply to the single interval.
            for (temp_i = 0; temp_i < relex_count - 1; temp_i++)
            {
                x1 = -0.5f * (relex_count - 1) * relex_gap + temp_i * relex_gap;
                x2 = x1 + relex_gap;

                if (add_relex && temp_i == 0)
                    x1 += rela_gap * 0.001f;
                if (add_relex && temp_i == relex_count - 1 - 1)
                    x2 -= rela_gap * 0.001f;
                MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, false, null);
            }

            // Total thickness dimension from −m_fBottomH to 0, placed 6×fFactor beyond the left
            // edge plus m_fDownLen; the second point pair is shifted a further 6×fFactor left.
            x1 = -(0.5f * relex_len + TEleSteelSlab.m_fDownLen + 6f * fFactor);
            y1 = steel_pos_y;
            z1 = - m_fBottomH;
            x2 = x1;
            y2 = y1;
            z2 = 0;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * fFactor, y1, z1, x2 - 6f * fFactor, y2, z2, null);

            // Cover dimension, m_fProtect up from the bottom, placed 2×fFactor beyond the same
            // reach.
            x1 = -(0.5f * relex_len + TEleSteelSlab.m_fDownLen + 2f * fFactor);
            z1 = -m_fBottomH;
            x2 = x1;
            z2 = -(m_fBottomH - TEleSteelSlab.m_fProtect);
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f  * fFactor, y1, z1, x2 - 6f * fFactor, y2, z2, null);

            // Third dimension on the same line, from −m_fDiagram to 0.
            z1 = -m_fDiagram;
            z2 = 0;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * fFactor, y1, z1, x2 - 6f * fFactor, y2, z2, null);

            // Symbol x lies half a spacing past bar index (relex_count − 1)/2, using integer
            // division: 4 bars at spacing 0.3 give −0.45 + 0.3 + 0.15 = 0.0. The rough-face symbol
            // sits 0.07 above the top.
            x1 = -0.5f * (relex_count - 1) * relex_gap + (relex_count - 1) / 2 * relex_gap + 0.5f * relex_gap;
            y1 = steel_pos_y;
            z1 = 0.07f;
            FamilySymbol pSymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents,
                @"\装配", "GS-部品特殊面符号", "GS-粗面符号");

            UserToDevice(x1, y1, ref orgz, ref orgy);
            UserToDevice(z1, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            // Creating the instance with pNewView makes it specific to the new section; of the
            // four direction flags, only 180度方向 is set to true.
            FamilyInstance pIns1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(s_pnt, pSymbol, pNewView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "-90度方向", false);

            pSymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents,
               @"\装配", "GS-部品特殊面符号", "GS-光面符号");

            // The smooth-face symbol uses the same x and sits 0.07 below the bottom face, with
            // only 0度方向 set to true.
            z1 = -m_fBottomH - 0.07f;
            UserToDevice(x1, y1, ref orgz, ref orgy);
            UserToDevice(z1, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            FamilyInstance pIns2 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(s_pnt, pSymbol, pNewView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "-90度方向", false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return;
        }
        #endregion 2-2剖面

        #region 1-1剖面
        /// <summary>
        /// Builds the 1-1 section at scale 20, cut across the trusses at the outermost cross-bar
        /// position. It annotates the overall panel length, three height dimensions beyond the
        /// m_fLeftLen end, and the end distances at both ends. It also places rough and smooth
        /// surface symbols.
        /// </summary>
        public void DrawSlabSect11(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pIns = (FamilyInstance)pEle;

            float m_fBottomH, m_fWide, m_fLen, m_fDiagram;
            m_fDiagram = m_fWide = m_fLen = m_fBottomH = 0.0f;
            if (TGsGlobal.States.GraphGroup.GetPreSlabSize(pIns, ref m_fWide, ref m_fLen, ref m_fBottomH, ref m_fDiagram) == false)
                return;

            string strSheetName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strSheetName = "1";

            short rela_gap = 200;
            TCell pCellMark;
            TCell pCellType = null;
            pCellMark = null;
            short error = 0;
            // rela_gap is read before the bar layout because the cut position depends on it.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pCellMark, ref pCellType, ref error) && pCellMark != null)
                if (pCellMark.GetCellType() == TCellsMark.TableCellKind.ckDrawing)
                {
                    pCellMark.SizeToStates();
                    rela_gap = TGsGlobal.WStates.Parameter.Density.interval;
                }

            //先弄个3d图
            BoundingBoxXYZ z3 = new BoundingBoxXYZ();
            Transform r3 = pIns.GetTransform();
            Transform REFSYS = Transform.Identity;

            // This frame is a quarter turn from the other two sections: X is instance Y, Y is
            // instance Z and Z (view depth) is instance X; Y×Z equals X, so it stays right-handed.
            REFSYS.BasisX = new XYZ(r3.BasisY.X, r3.BasisY.Y, r3.BasisY.Z);
            REFSYS.BasisY = new XYZ(r3.BasisZ.X, r3.BasisZ.Y, r3.BasisZ.Z);
            REFSYS.BasisZ = new XYZ(r3.BasisX.X, r3.BasisX.Y, r3.BasisX.Z);

            #region 拉筋加密区间计算
            float relex_len, relex_depth;
            float relex_weight;
            float relex_gap = TEleSteelSlab.m_fInterval;
            relex_weight = TEleSteelSlab.m_fUpDownH;
            float steel_truss_gap = TEleSteelSlab.m_fUpInterval;
            float first_truss = TEleSteelSlab.m_fEndDist;
            float protect = 0.025f;//叠合板保护层默认25mm 
            relex_len = m_fWide;
            relex_depth = m_fLen;

            // Same bar count rule as the other sections: cover removed on both sides, rounded
            // down, at least 2.
            int relex_count = (int)((relex_len - protect * 2) / relex_gap - 0.001f) + 1;
            if (relex_count < 2) relex_count = 2;

            double orgx, orgy, orgz;
            orgz = orgy = orgx = 0;
            bool add_relex = false;

            if ((relex_len - (relex_count - 1) * relex_gap) * 0.5f < 0.14)
                add_relex = true;
            // steel_pos_y holds an x position, the leftmost cross bar, moved inward by rela_gap
            // when add_relex is set; for the 1.0-wide example this is −0.45 + 0.2 = −0.25.
            float steel_pos_y = -0.5f * (relex_count - 1) * relex_gap;
            if (add_relex)
                steel_pos_y += rela_gap * 0.001f;
            #endregion

            Transform pTransfrom = pIns.GetTransform();
            float x_ofs = steel_pos_y;
            UserToDevice(x_ofs, 0f, ref orgz, ref orgy);
            XYZ s_pnt = new XYZ(orgz, orgy, 0);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            REFSYS.Origin = s_pnt;

            z3.Transform = REFSYS;

            // Box half-extents: along instance Y, half the panel length plus the larger of
            // m_fLeftLen and m_fRightLen plus 5×fFactor; the depth is half of rela_gap in metres;
            // the height is as in the other sections.
            float max_width = TEleSteelSlab.m_fLeftLen;
            if (TEleSteelSlab.m_fLeftLen < TEleSteelSlab.m_fRightLen)
                max_width = TEleSteelSlab.m_fRightLen;

            float fFactor = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;//详图缩放因子
            UserToDevice(0.5f * relex_depth + max_width + fFactor * 5, 0.5f * rela_gap * 0.001f, ref orgz, ref orgx);
            UserToDevice(TEleSteelSlab.m_fUpDownH + fFactor * 10, ref orgy);
            z3.Min = new XYZ(-orgz, -orgy, -orgx);
            z3.Max = new XYZ(orgz, orgy, orgx);

            View pNewView = TGsGlobal.States.GraphGroup.FormPartSectView("叠合底板剖面图", strSheetName, z3);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pNewView;

            Parameter pPara = pNewView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pPara != null)
                pPara.Set("1-1");

            float x1, y1, z1, x2, y2, z2;
            // Overall length dimension along y at the cut, 3×fFactor below the bottom.
            x1 = steel_pos_y;
            y1 = 0.5f * relex_depth;
            z1 = -m_fBottomH - 3f * fFactor;
            x2 = steel_pos_y;
            y2 = -0.5f * relex_depth;
            z2 = -m_fBottomH - 3f * fFactor;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, true, null);

            // Height dimensions at y = half length + m_fLeftLen + 6×fFactor, each with its second
            // pair shifted 6×fFactor in +y. They measure full thickness here, then cover at
            // +2×fFactor, then −m_fDiagram to 0.
            x1 = steel_pos_y;
            y1 = 0.5f * relex_depth + TEleSteelSlab.m_fLeftLen + 6f * fFactor;
            z1 = -m_fBottomH ;
            x2 = x1;
            y2 = y1;
            z2 = 0;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fFactor, z1, x2, y2 + 6 * fFactor, z2, null);

            y1 = 0.5f * relex_depth + TEleSteelSlab.m_fLeftLen + 2f * fFactor;
            z1 = -m_fBottomH;
            y2 = y1;
            z2 = -(m_fBottomH - TEleSteelSlab.m_fProtect);
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fFactor, z1, x2, y2 + 6 * fFactor, z2, null);

            z1 = -m_fDiagram;
            z2 = 0;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6 * fFactor, z1, x2, y2 + 6 * fFactor, z2, null);

            // End-distance dimensions at each end, just above the upper-chord height, with their
            // second pair raised 6×fFactor.
            x1 = steel_pos_y;
            y1 = -0.5f * relex_depth;
            z1 = -m_fBottomH + TEleSteelSlab.m_fProtect + relex_weight + fFactor;
            x2 = x1;
            y2 = -0.5f * relex_depth + TEleSteelSlab.m_fEndDist;
            z2 = z1;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fFactor, x2, y2, z2 + 6 * fFactor, null);

            y2 = 0.5f * relex_depth - TEleSteelSlab.m_fEndDist;
            y1 = 0.5f * relex_depth;
            MarkInter(pTransfrom, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6 * fFactor, x2, y2, z2 + 6 * fFactor, null);

            // reb_count repeats the truss count formula; here the half-step is added when
            // reb_count/2 is even. Example: length 3.0, end distance 0.1 and spacing 0.6 give 9
            // and 1.5 − 0.1 − 1.2 = 0.2, plus 0.3 because 4 is even, so 0.5.
            int reb_count = (int)((relex_depth - first_truss * 2f) / (steel_truss_gap * 0.5f) + 0.001f);
            if (reb_count < 3) reb_count = 3;
            x1 = steel_pos_y;
            y1 = 0.5f * relex_depth - TEleSteelSlab.m_fEndDist - ((int)(reb_count / 2)) * (steel_truss_gap * 0.5f);
            if (reb_count / 2 % 2 == 0)
                y1 += steel_truss_gap * 0.5f;
            z1 = 0.07f;

            FamilySymbol pSymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents,
                @"\装配", "GS-部品特殊面符号", "GS-粗面符号");

            UserToDevice(x1, y1, ref orgz, ref orgy);
            UserToDevice(z1, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            FamilyInstance pIns1 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(s_pnt, pSymbol, pNewView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns1, "-90度方向", false);

            pSymbol = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents,
               @"\装配", "GS-部品特殊面符号", "GS-光面符号");

            // The smooth-face symbol is shifted fFactor along y from the rough one and placed 0.07
            // below the bottom, with only 0度方向 set to true.
            y1 += fFactor;
            z1 = -m_fBottomH - 0.07f;
            UserToDevice(x1, y1, ref orgz, ref orgy);
            UserToDevice(z1, ref orgx);
            s_pnt = new XYZ(orgz, orgy, orgx);
            if (pTransfrom != null)
                s_pnt = pTransfrom.OfPoint(s_pnt);
            FamilyInstance pIns2 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(s_pnt, pSymbol, pNewView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pIns2, "-90度方向", false);

            // Clears the view stored after FormPartSectView.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
            return;
        }
        #endregion 1-1剖面
    }
}
