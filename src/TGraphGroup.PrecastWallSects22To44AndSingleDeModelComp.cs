/*
 * Builds three cut views of a precast wall family instance (2-2, 3-3 and 4-4) and annotates each
 * with dimension chains and rebar tags; it also searches a level for the first precast instance
 * whose family name matches and passes it to DeModelComp. Each Draw method takes the wall sizes
 * from GetPreWallSize and GetPreOutWallSize and the bar diameter and spacing from TransDensity. It
 * then derives a view frame and section box from the instance transform, creates the view with
 * FormPartSectView, and places MarkInter and AddATag annotations at element-local points. The
 * methods share state through TGsGlobal: CanvasWin.proportion is fixed at 20, CanvasWin.m_pView
 * holds the new view while annotations are placed and is cleared afterwards, and Parameter.Density
 * receives bar data after SizeToStates. Rebar geometry such as edge distance, overhangs and bar
 * arrays comes from static members of TEleSteelWall.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using RvtVisibility = Autodesk.Revit.DB.Visibility;

using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;
using GsNetControlLibrary;
using Color = Autodesk.Revit.DB.Color;
using View = Autodesk.Revit.DB.View;

namespace PrivoNia
{
    /// <summary>
    /// 墙剖面
    /// </summary>
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds the 2-2 cut: a box whose depth spans one horizontal-bar spacing around height by
        /// in local Z. It dimensions the wall height along local Y and the bar positions across the
        /// thickness along local X, then tags up to three vertical bars. Nothing is drawn when the
        /// element is not exactly a FamilyInstance or when GetPreWallSize fails.
        /// </summary>
        public void DrawWall22View(Element pEle)
        {
            // The exact type comparison also rejects any type derived from FamilyInstance.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pIns = (FamilyInstance)pEle;
            float height = 0; float thick = 0; float width = 0; float in_len = 0; float lr_len = 0; float up_len = 0; float out_len = 0; float down_len = 0; float left_len = 0; float right_len = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref height, ref thick, ref width)) return;
            // The return value is ignored, so any outer length this call does not set stays 0;
            // these lengths only widen the box and set the tag row.
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, ref in_len, ref lr_len, ref up_len, ref out_len, ref down_len, ref left_len, ref right_len);
            string szType = "";
            // Shared canvas scale; the local proportion below becomes 0.02 from it and is the unit
            // for every label offset, e.g. 6 * proportion = 0.12 between a measured line and its
            // dimension line.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // 预制墙钢筋绘制 剖切视图 2--2
            sbyte diameter = 16;
            // The defaults 16 and 300 apply unless the vertical-steel text converts through
            // TransDensity into a row cell of type 9; SizeToStates then writes diameter and
            // spacing into Parameter.Density, which is read back here.
            short interval = 300;
            short klx = 2;
            TCell pRow, pCol;
            pRow = null; pCol = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pRow, ref pCol, ref klx))
            {
                if (pRow != null && pRow.GetCellType() == 9)
                {
                    pRow.SizeToStates();
                    diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // Same conversion path for the horizontal steel text, reusing pRow, pCol and klx from
            // the vertical lookup.
            short horn_interval = 200;
            sbyte horn_diameter = 8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pRow, ref pCol, ref klx))
            {
                if (pRow != null && pRow.GetCellType() == 9)
                {
                    pRow.SizeToStates();
                    horn_diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    horn_interval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            szType = "2";
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform transform_ele = pIns.GetTransform();
            Transform transform_view = Transform.Identity;
            // The view frame keeps element X and flips both Y and Z; flipping two axes keeps the
            // frame right-handed (X × −Y = −Z), a half turn about the element X axis.
            transform_view.BasisX = new XYZ(transform_ele.BasisX.X, transform_ele.BasisX.Y, transform_ele.BasisX.Z);
            transform_view.BasisZ = new XYZ(-transform_ele.BasisZ.X, -transform_ele.BasisZ.Y, -transform_ele.BasisZ.Z);
            transform_view.BasisY = new XYZ(-transform_ele.BasisY.X, -transform_ele.BasisY.Y, -transform_ele.BasisY.Z);

            // Cut height is m_fHornZ + 0.025 minus half a horizontal spacing; with horn_interval
            // 200 that is m_fHornZ − 0.075, and the ±0.1 depth set below makes the box run from
            // m_fHornZ − 0.175 to m_fHornZ + 0.025.
            float by = TEleSteelWall.m_fHornZ + 0.025f - 0.5f * horn_interval * 0.001f;
            double x = 0, y = 0, z = 0;
            // Only the depth coordinate is converted; x and y stay 0, so the origin lies on the
            // local Z axis before transform_ele maps it into the model.
            UserToDevice(by, ref z);
			XYZ origin_point = new XYZ(x, y, z);
			if (transform_ele != null)
				origin_point = transform_ele.OfPoint(origin_point);
			transform_view.Origin = origin_point;
            bbox.Transform = transform_view;

            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // rl takes the largest of the steel overhang and four outer lengths, so the box width
            // follows whichever projects furthest.
            float rl = TEleSteelWall.m_fLeftRightLen;
            if (rl < lr_len) rl = lr_len;
            if (rl < up_len) rl = up_len;
            if (rl < left_len) rl = left_len;
            if (rl < right_len) rl = right_len;
            // Half extents are thick/2 + rl + 0.16 across and height/2 + in_len + down_len + 0.12
            // vertically; Min is the negation of Max, so the box is centred on the origin.
            UserToDevice(0.5f * thick + rl + 8 * proportion, 0.5f * height + in_len + down_len + 6 * proportion, ref x, ref y);
            UserToDevice(0.5f * horn_interval * 0.001f, ref z);
            bbox.Min = new XYZ(-x, -y, -z);
            bbox.Max = new XYZ(x, y, z);

            // 绘制预制墙剖面图
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", szType, bbox);
            // m_pView keeps this view until the method's last line resets it to null.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            Parameter p = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (p != null) p.Set("2-2");
            SetSteelShowInView(pEle, pView, false); // 将钢筋设置为可用
            float x0, y0, z0, x1, y1, z1;
            // 绘制水平筋标注
            x0 = 0.5f * thick + proportion + TEleSteelWall.m_fLeftRightLen + 10 * proportion;
            y0 = -0.5f * height; z0 = by;
            x1 = x0; y1 = 0.5f * height; z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * proportion, y0, z0, x1 + 6 * proportion, y1, z1, null);
            // 绘制竖筋标注
            float dhb = GetSteelDiam(horn_diameter, 3);
            float dsb = GetSteelDiam(diameter, 3);
            float steel_l = 0.055f;
            // The 0.055 default is overwritten at once by m_fDistToEdge.
            steel_l = TEleSteelWall.m_fDistToEdge;
			float diamrustrful = GetSteelDiam(12, 3);
			// Three-part chain on the +X side, 1·proportion out: edge to split, split to split,
			// split to top. Each split sits steel_l in from an edge, moved by half the vertical
			// plus half the horizontal bar diameter; if these were 16 and 8, the bottom split
			// would be at −height/2 + steel_l − 0.012.
			x0 = 0.5f * thick + proportion + TEleSteelWall.m_fLeftRightLen; y0 = -0.5f * height; z0 = by;
            x1 = x0; y1 = -0.5f * height + steel_l - 0.5f * dsb * 0.001f - 0.5f * dhb * 0.001f; z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * proportion, y0, z0, x1 + 6 * proportion, y1, z1, null);
            // The top split mirrors the bottom one about mid-height.
            y0 = y1; y1 = 0.5f * height - steel_l + 0.5f * dsb * 0.001f + 0.5f * dhb * 0.001f;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * proportion, y0, z0, x1 + 6 * proportion, y1, z1, null);
            y0 = y1; y1 = 0.5f * height;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * proportion, y0, z0, x1 + 6 * proportion, y1, z1, null);

            // A second full-height line at 5·proportion, between the chain at 1·proportion and the
            // line at 11·proportion.
            x0 = 0.5f * thick + proportion + TEleSteelWall.m_fLeftRightLen + 4 * proportion; y0 = -0.5f * height; z0 = by;
            x1 = x0; y1 = 0.5f * height; z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * proportion, y0, z0, x1 + 6 * proportion, y1, z1, null);

            // 绘制角部钢筋标注
            x0 = -(0.5f * thick + proportion + TEleSteelWall.m_fLeftRightLen); y0 = -0.5f * height; z0 = by;
            x1 = x0; y1 = -0.5f * height + steel_l - 0.5f * dsb * 0.001f + 0.5f * diamrustrful * 0.001f; z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 - 6 * proportion, y0, z0, x1 - 6 * proportion, y1, z1, null);
            y0 = 0.5f * height - steel_l + 0.5f * dsb * 0.001f - 0.5f * diamrustrful * 0.001f; y1 = 0.5f * height;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0 - 6 * proportion, y0, z0, x1 - 6 * proportion, y1, z1, null);

            // 底部钢筋
            int count = (int)((thick - 0.1f) / (0.001f * interval) - 0.001f);
            if (count < 1) count = 1;
			float rem = (thick - 0.1f - (count - 1) * 0.001f * interval) / 2;

			// Chain below the wall (y = −height/2 − proportion, z = −proportion), walking from +X
			// to −X: overhang, cover, rem, inner spacings, then the mirrored rem, cover and
			// overhang.
			x0 = 0.5f * thick;
            y0 = -(0.5f * height + proportion); z0 = -proportion;
            x1 = 0.5f * thick + TEleSteelWall.m_fLeftRightLen; y1 = y0; z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
            x1 = x0; x0 = 0.5f * thick - 50 * 0.001f;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
            x1 = x0; x0 = 0.5f * thick - 50 * 0.001f - rem;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);

			// 0.5·thick − 0.05 − rem reduces to 0.5(count−1)·interval, so the loop starts exactly
			// where the rem segment ended and steps down to −0.5(count−1)·interval. With count 1
			// it does not run and both rem segments meet at 0.
			for (int k = 1; k < count; k++)
			{
				x1 = x0; x0 = 0.5f * (count - 1) * 0.001f * interval - 0.001f * interval * k;
				MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			}
			// From −0.5(count−1)·interval to −thick/2 + 0.05 is again rem, so the chain is
			// symmetric.
			x1 = x0; x0 = -0.5f * thick + 50 * 0.001f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			x1 = x0; x0 = -0.5f * thick;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			x1 = x0; x0 = -0.5f * thick - TEleSteelWall.m_fLeftRightLen;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);

            // 立筋标注
            float fx, fy, fz;
            // Tags sit 4·proportion above the outer-length extent: bar 0 at the first bar position
            // inside the cover, bar 1 one rem inward, bar 2 a further spacing inward. The value
            // 810 is passed through unchanged.
            if (TEleSteelWall.m_pVertSteels[0] != null)
            {
                fx = 0.5f * thick - 50 * 0.001f; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = by;
				AddATag(transform_ele, pView, TEleSteelWall.m_pVertSteels[0], fx, fy, fz, 810);
            }
            if (TEleSteelWall.m_pVertSteels[1] != null)
            {
				fx = 0.5f * thick - 50 * 0.001f - rem; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = by;
				AddATag(transform_ele, pView, TEleSteelWall.m_pVertSteels[1], fx, fy, fz, 810);
            }
            if (TEleSteelWall.m_pVertSteels[2] != null)
            {
				fx = 0.5f * thick - 50 * 0.001f - rem - 0.001f * interval; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = by;
				AddATag(transform_ele, pView, TEleSteelWall.m_pVertSteels[2], fx, fy, fz, 810);
            }

            // Clears the shared view set after FormPartSectView.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Builds the 3-3 cut at the −X face of the wall. It dimensions the end zones of the
        /// vertical bars along the height, lays a spacing chain for the horizontal bars along the
        /// width (local Z), and tags two pull bars. The early returns match the 2-2 view.
        /// </summary>
        public void DrawWall33Sect(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pIns = (FamilyInstance)pEle;
            float height = 0; float thick = 0; float width = 0; float in_len = 0; float lr_len = 0; float up_len = 0; float out_len = 0; float down_len = 0; float left_len = 0; float right_len = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref height, ref thick, ref width)) return;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, ref in_len, ref lr_len, ref up_len, ref out_len, ref down_len, ref left_len, ref right_len);
            string szType = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            szType = "3";
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform transform_ele = pIns.GetTransform();
            Transform transform_view = Transform.Identity;
            // Frame: view Z = −element X, view Y = element Z, view X = −element Y; (−Y) × Z = −X,
            // so the frame stays right-handed.
            transform_view.BasisZ = new XYZ(-transform_ele.BasisX.X, -transform_ele.BasisX.Y, -transform_ele.BasisX.Z);
            transform_view.BasisY = new XYZ(transform_ele.BasisZ.X, transform_ele.BasisZ.Y, transform_ele.BasisZ.Z);
            transform_view.BasisX = new XYZ(-transform_ele.BasisY.X, -transform_ele.BasisY.Y, -transform_ele.BasisY.Z);

			// Origin in element coordinates is x = −thick/2, y = 0 and z = half of width +
			// m_fUpLen, i.e. centred on the face over the width plus top overhang.
			float bx = -0.5f * thick;
			float by = 0;
			float bz = 0.5f * (width + TEleSteelWall.m_fUpLen);
            double x = 0, y = 0, z = 0;
            UserToDevice(bx, by, ref x, ref y);
            UserToDevice(bz, ref z);
            XYZ origin_point = new XYZ(x, y, z);
            if (transform_ele != null)
                origin_point = transform_ele.OfPoint(origin_point);
            transform_view.Origin = origin_point;
            bbox.Transform = transform_view;

            float up_steel = TEleSteelWall.m_fUpLen;
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Because view X runs along element Y, the height extent goes into x and the 0.075
            // depth into z. The view's Y half extent is half of width + up_steel plus
            // 8·proportion.
            UserToDevice(0.075f, 0.5f * height + in_len + down_len + 10 * proportion, ref z, ref x);
            UserToDevice(0.5f * (width + up_steel) + 8 * proportion, ref y);
            bbox.Min = new XYZ(-x, -y, -z);
            bbox.Max = new XYZ(x, y, z);

            // 绘制预制墙剖面图
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", szType, bbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter p = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (p != null) p.Set("3-3");
            // Only the diameter comes from the vertical steel here; the spacing used below is the
            // horizontal one, with a default of 200.
            sbyte diameter = 16;
            short klx = 2;
            TCell pRow, pCol;
            pRow = null; pCol = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pRow, ref pCol, ref klx))
            {
                if (pRow != null && pRow.GetCellType() == 9)
                {
                    pRow.SizeToStates();
                    diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                }
            }
            short interval = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pRow, ref pCol, ref klx))
            {
                if (pRow != null && pRow.GetCellType() == 9)
                {
                    pRow.SizeToStates();
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // 绘制水平筋标注
            float d0 = GetSteelDiam(diameter, 3);
            float steel_l = 0.055f;
            steel_l = TEleSteelWall.m_fDistToEdge;
			float diamrustrful = GetSteelDiam(12, 3);
			float x0, y0, z0, x1, y1, z1;
			// 竖筋标注
			x0 = bx; y0 = -0.5f * height; z0 = -proportion;
            x1 = x0; y1 = -0.5f * height + steel_l - 0.5f * d0 * 0.001f + 0.5f * diamrustrful * 0.001f; z1 = z0;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * proportion, x1, y1, z1 - 6 * proportion, null);
			y0 = -(-0.5f * height + steel_l - 0.5f * d0 * 0.001f + 0.5f * diamrustrful * 0.001f); y1 = 0.5f * height; // 底部钢筋在顶点显式
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * proportion, x1, y1, z1 - 6 * proportion, null);

			// Full-height line at z = −5·proportion.
			x0 = bx; y0 = -0.5f * height; z0 = -proportion - 4 * proportion;
			x1 = x0; y1 = 0.5f * height; z1 = z0;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * proportion, x1, y1, z1 - 6 * proportion, null);

            // 水平筋
            int count = (int)((width - 0.04f - 0.08f - 0.12f - 0.4f) / (interval * 0.001f) - 0.001f);
            if (count < 1) count = 1;
            float rem = 0.5f * (width - 0.04f - 0.08f - 0.12f - 0.4f - interval * 0.001f * (count - 1));
			// Fixed start of the chain: 0.08, 0.12, then four 0.1 steps reaching z = 0.6.
			x0 = bx; y0 = -0.5f * height - proportion; z0 = 0;
			x1 = x0; y1 = y0;  z1 = z0 + 0.08f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.12f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1;

            string sz;
            // If rem equals the spacing within 0.001, both end remainders are folded into one
            // labelled run of count + 1 spacings; otherwise count − 1 spacings are labelled and
            // two rem segments follow. Width 2.64 with 200 gives 9.999→9, rem 0.2 and label 200x10
            // up to z = 2.6. Width 2.5 gives 9.299→9, rem 0.13, label 200x8 and two 0.13 segments.
            if (Math.Abs(rem - 0.001f * interval) < 0.001)
            {
                z1 = z0 + 0.001f * interval * ((count - 1) + 2);
                sz = interval.ToString() + "x" + (count + 1).ToString();
                MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, sz);
            }
            else
            {
                z1 = z0 + 0.001f * interval * (count - 1);
                sz = interval.ToString() + "x" + (count - 1).ToString();
                MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, sz);
				z0 = z1; z1 = z0 + rem;
				MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
				z0 = z1; z1 = z0 + rem;
				MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
            }
			// The closing 0.04 makes the chain total exactly the width in either branch, e.g. 0.6
			// + 1.6 + 0.26 + 0.04 = 2.5.
			z0 = z1; z1 = z0 + 0.04f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);

			// Overall width line at 5·proportion below the wall bottom.
			x0 = bx; y0 = -0.5f * height - proportion - 4 * proportion; z0 = 0;
			x1 = x0; y1 = y0; z1 = width;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);

            // 4、5标注
            float fx, fy, fz;
            // Pull-bar tags sit at z = 0.08 and about 0.2, the first two boundaries of the chain
            // above.
            if (TEleSteelWall.m_pPullSteels[0] != null)
            {
                fx = bx; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = 0.08f;
				AddATag(transform_ele, pView, TEleSteelWall.m_pPullSteels[0], fx, fy, fz, 810);
            }
            if (TEleSteelWall.m_pPullSteels[1] != null)
            {
				fx = bx; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = 0.19999999f;
				AddATag(transform_ele, pView, TEleSteelWall.m_pPullSteels[1], fx, fy, fz, 810);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Builds the 4-4 cut in the same frame as 3-3, but at x = m_fVertX − 0.05 with a depth of
        /// ±0.1. The vertical spacing is also read here, because the bar count across the thickness
        /// decides which end zone gets the diameter-adjusted point.
        /// </summary>
        public void DrawWall44Sect(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pIns = (FamilyInstance)pEle;
            float height = 0; float thick = 0; float width = 0; float in_len = 0; float lr_len = 0; float up_len = 0; float out_len = 0; float down_len = 0; float left_len = 0; float right_len = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref height, ref thick, ref width)) return;
            TGsGlobal.States.GraphGroup.GetPreOutWallSize(pEle, ref in_len, ref lr_len, ref up_len, ref out_len, ref down_len, ref left_len, ref right_len);
            string szType = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            szType = "4";
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform transform_ele = pIns.GetTransform();
            Transform transform_view = Transform.Identity;
            transform_view.BasisZ = new XYZ(-transform_ele.BasisX.X, -transform_ele.BasisX.Y, -transform_ele.BasisX.Z);
            transform_view.BasisY = new XYZ(transform_ele.BasisZ.X, transform_ele.BasisZ.Y, transform_ele.BasisZ.Z);
            transform_view.BasisX = new XYZ(-transform_ele.BasisY.X, -transform_ele.BasisY.Y, -transform_ele.BasisY.Z);

            float bx = TEleSteelWall.m_fVertX - 0.05f;
			float by = 0;
			float bz = 0.5f * (width + TEleSteelWall.m_fUpLen);
            double x = 0, y = 0, z = 0;
            UserToDevice(bx, by, ref x, ref y);
            UserToDevice(bz, ref z);
            XYZ origin_point = new XYZ(x, y, z);
            if (transform_ele != null)
                origin_point = transform_ele.OfPoint(origin_point);
            transform_view.Origin = origin_point;
            bbox.Transform = transform_view;

            float up_steel = TEleSteelWall.m_fUpLen;
            float proportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(0.1f, 0.5f * height + in_len + down_len + 10 * proportion, ref z, ref x);
            UserToDevice(0.5f * (width + up_steel) + 8 * proportion, ref y);
            bbox.Min = new XYZ(-x, -y, -z);
            bbox.Max = new XYZ(x, y, z);

            // 绘制预制墙剖面图
            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", szType, bbox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            Parameter p = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (p != null) p.Set("4-4");
            short interval = 300;
            sbyte diameter = 16;
            short klx = 2;
            TCell pRow, pCol;
            pRow = null; pCol = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref pRow, ref pCol, ref klx))
            {
                if (pRow != null && pRow.GetCellType() == 9)
                {
                    pRow.SizeToStates();
                    diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            short horn_interval = 200;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref pRow, ref pCol, ref klx))
            {
                if (pRow != null && pRow.GetCellType() == 9)
                {
                    pRow.SizeToStates();
                    horn_interval = TGsGlobal.WStates.Parameter.Density.interval;
                }
            }
            // 绘制水平筋标注
            float d0 = GetSteelDiam(diameter, 3);
            float steel_l = 0.055f;
            steel_l = TEleSteelWall.m_fDistToEdge;
            float dr0 = GetSteelDiam(6, 3);
			float x0, y0, z0, x1, y1, z1;
			// count and rem follow the same rule as the 2-2 thickness chain. Since 0.5·thick −
			// 0.05 − rem equals 0.5(count−1)·interval, rem_count is floor(0.5(count−1) + 0.001):
			// count 1 or 2 gives 0, count 3 or 4 gives 1, count 5 gives 2.
			int count = (int)((thick - 0.1f) / (0.001f * interval) - 0.001f);
            if (count < 1) count = 1;
			float rem = (thick - 0.1f - (count - 1) * 0.001f * interval) / 2;
			int rem_count = (int)((0.5f * thick - 0.05f - rem) / (0.001f * interval) + 0.001f);
            x0 = bx; y0 = -0.5f * height; z0 = -proportion;
            x1 = x0;
            // Parity decides which end uses plain steel_l and which uses the point shifted by half
            // d0 and half a size-6 bar; the two ends always take opposite choices. Thick 0.4 with
            // interval 100 gives count 2 and rem_count 0 (even): the bottom is shifted and the top
            // segment starts at height/2 − steel_l.
            if ((rem_count % 2) != 0)
                y1 = -0.5f * height + steel_l;
            else
                y1 = -0.5f * height + steel_l - 0.5f * d0 * 0.001f + 0.5f * dr0 * 0.001f;
            z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * proportion, x1, y1, z1 - 6 * proportion, null);
            if ((rem_count % 2) == 0)
                y0 = -(-0.5f * height + steel_l);
            else
                y0 = -(-0.5f * height + steel_l - 0.5f * d0 * 0.001f + 0.5f * dr0 * 0.001f);
            y1 = 0.5f * height; // 底部钢筋在顶点显式
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * proportion, x1, y1, z1 - 6 * proportion, null);

            x0 = bx; y0 = -0.5f * height; z0 = -proportion - 4 * proportion;
            x1 = x0; y1 = 0.5f * height; z1 = z0;
            MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * proportion, x1, y1, z1 - 6 * proportion, null);

            // 水平筋
            int count_horn = (int)((width - 0.04f - 0.08f - 0.12f - 0.4f) / (horn_interval * 0.001f) - 0.001f);
            if (count_horn < 1) count_horn = 1;
            float rem_horn = 0.5f * (width - 0.04f - 0.08f - 0.12f - 0.4f - horn_interval * 0.001f * (count_horn - 1));

			x0 = bx; y0 = -0.5f * height - proportion; z0 = 0;
			x1 = x0; y1 = y0; z1 = z0 + 0.08f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.12f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1; z1 = z0 + 0.1f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
			z0 = z1;

            string rem_txt;
            if (Math.Abs(rem_horn - 0.001f * horn_interval) < 0.001)
            {
                z1 = z0 + 0.001f * horn_interval * ((count_horn - 1) + 2);
                rem_txt = horn_interval.ToString() + "x" + (count_horn + 1).ToString();
                MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, rem_txt);
            }
            else
            {
                z1 = z0 + 0.001f * horn_interval * (count_horn - 1);
                rem_txt = horn_interval.ToString() + "x" + (count_horn - 1).ToString();
                MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, rem_txt);
                z0 = z1; z1 = z0 + rem_horn;
                MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
                z0 = z1; z1 = z0 + rem_horn;
                MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);
            }
			z0 = z1; z1 = z0 + 0.04f;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);

			x0 = bx; y0 = -0.5f * height - proportion - 4 * proportion; z0 = 0;
			x1 = x0; y1 = y0; z1 = width;
			MarkInter(transform_ele, pEle, x0, y0, z0, x1, y1, z1, x0, y0 - 6 * proportion, z0, x1, y1 - 6 * proportion, z1, null);

            // 4、5标注
            float fx, fy, fz;
            // Pull bars 2 and 3 are tagged at z = 0.08 and about 0.4, the chain boundaries after
            // 0.08 and after 0.08 + 0.12 + 0.1 + 0.1.
            if (TEleSteelWall.m_pPullSteels[2] != null)
            {
                fx = bx; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = 0.08f;
				AddATag(transform_ele, pView, TEleSteelWall.m_pPullSteels[2], fx, fy, fz, 810);
            }
            if (TEleSteelWall.m_pPullSteels[3] != null)
            {
				fx = bx; fy = 0.5f * height + in_len + down_len + 4 * proportion; fz = 0.39999998f;
				AddATag(transform_ele, pView, TEleSteelWall.m_pPullSteels[3], fx, fy, fz, 810);
            }
            // Clears the shared view set after FormPartSectView.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #region 预制墙模型组合操作 [model assemble]
        /// <summary>
        /// 预制墙模型组合操作
        /// </summary>
        /// <param name="collector"></param>
        /// <param name="dx0"></param>
        /// <param name="dy0"></param>
        /// <param name="pLevel"></param>
        /// <param name="szName"></param>
        /// <returns></returns>
        public bool SinglePMDeModelComp(FilteredElementCollector collector, double dx0, double dy0, Level pLevel, string szName)
        {
            // Scans every collected element and takes only exact FamilyInstance objects on pLevel.
            var its = collector.ToElements();
            foreach (Element pEle in its)
            {
                if (pEle.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pIns = (FamilyInstance)pEle;
                    if (pIns.LevelId == pLevel.Id)
                    {
                        // A family matches when its name contains szName. When szName is the
                        // catch-all string in this condition, the name must contain the general
                        // string and none of the five specific component strings listed.
                        if (pIns.Symbol.Family.Name.Contains(szName) || (szName == "其它预制构件" && !pIns.Symbol.Family.Name.Contains("预制墙") && !pIns.Symbol.Family.Name.Contains("预制柱")&& !pIns.Symbol.Family.Name.Contains("预制梁") && !pIns.Symbol.Family.Name.Contains("叠合底板") && !pIns.Symbol.Family.Name.Contains("预制楼梯") && pIns.Symbol.Family.Name.Contains("预制")))
                        {

                            // The first match for which OnFamilyInstanceGraph returns true with
                            // dx0 and dy0 goes to DeModelComp alone in a one-item list, and the
                            // search stops there with true.
                            if (OnFamilyInstanceGraph(dx0, dy0, pIns))
                            {
                                TLinkedList<Element> alist = new TLinkedList<Element>();
                                alist.AddLast(pEle);
                                DeModelComp(alist);
                                alist.Clear();
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached when nothing matched, including for an empty collector.
            return false;
        }
        #endregion
    }
}
