/*
 * Builds the drawing views of a precast parapet wall placed on a cast-in-place slab: right and
 * left elevations, a rebar layout elevation, and a horizontal 1-1 and a vertical 2-2 section. Each
 * method accepts only an exact FamilyInstance and reads its width, height and thickness through
 * GetPreParapetWallSize. It then derives a view frame and a symmetric crop box from the instance
 * transform and creates the view through FormPartSectView or FormPartElevationView. Positions are
 * worked out in wall-local user units, with X across the thickness, Y along the width and Z up
 * from the base, converted with UserToDevice and mapped into the model by the instance transform.
 * The new view is held in CanvasWin.m_pView while MarkInter dimension chains and AddATag tags are
 * placed, and is cleared at the end.
 */
#region

using System.Resources;
using System.Windows;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using XYZ = Autodesk.Revit.DB.XYZ;

#endregion

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 现浇带女儿墙剖面图

        /// <summary>绘制现浇带预制女儿墙右侧立面图
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWallRightViewForSlab(Autodesk.Revit.DB.Element pEle)
        {
            // The exact-type comparison rejects anything that is not a FamilyInstance itself,
            // including subclasses, before the cast below.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            var parapetWall = (FamilyInstance)pEle;
            float wallWidth = 0;
            var wallThickness = wallWidth;
            var wallHeight = wallWidth;
            // The three sizes arrive by ref; when the lookup reports failure no view is made and
            // the canvas scale and view are left untouched.
            if (
                TGsGlobal.States.GraphGroup.GetPreParapetWallSize(parapetWall, ref wallWidth, ref wallHeight,
                    ref wallThickness) == false)
            {
                return;
            }

            var strViewName = "";
            // The scale is set before xl is computed below, so xl = 0.001 × 20 = 0.02, which makes
            // the 6×xl dimension offset 0.12 and the 10×xl crop margin 0.2.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strViewName = "右侧立面图";
            var viewRange = new BoundingBoxXYZ();
            var visibleBasisTransform = parapetWall.GetTransform();
            var viewBasisTransform = Transform.Identity;
            // The view frame permutes the instance frame: view X = −instance Y, view Y = instance
            // Z (up), view Z = −instance X. It stays right-handed, since (−Y) × Z = −X.
            viewBasisTransform.BasisZ = new XYZ(-visibleBasisTransform.BasisX.X, -visibleBasisTransform.BasisX.Y,
                -visibleBasisTransform.BasisX.Z);
            viewBasisTransform.BasisY = new XYZ(visibleBasisTransform.BasisZ.X, visibleBasisTransform.BasisZ.Y,
                visibleBasisTransform.BasisZ.Z);
            viewBasisTransform.BasisX = new XYZ(-visibleBasisTransform.BasisY.X, -visibleBasisTransform.BasisY.Y,
                -visibleBasisTransform.BasisY.Z);
            // The origin sits on the +X face of the wall (half the thickness out), at mid-width
            // and mid-height, in wall-local user units.
            var x = 0.5f * wallThickness;
            var y = 0f;
            var z = 0.5f * wallHeight;
            double x1 = 0,
                y1 = 0,
                z1 = 0;
            // The two-value overload converts the X/Y pair and the single-value overload converts
            // the height. The instance transform then carries the converted point into model
            // coordinates.
            UserToDevice(x, y, ref x1, ref y1);
            UserToDevice(z, ref z1);
            var origin = new XYZ(x1, y1, z1);
            if (visibleBasisTransform != null)
            {
                origin = visibleBasisTransform.OfPoint(origin);
            }

            viewBasisTransform.Origin = origin;
            viewRange.Transform = viewBasisTransform;
            var xl = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // These are the crop-box half-extents. The out arguments go to z1 and x1, so x1 holds
            // half the width plus 10×xl, z1 holds half the thickness plus 0.001, and y1 holds half
            // the height plus 5×xl. Because the origin is centred, Min and Max are mirror images.
            UserToDevice(0.5f * wallThickness + 0.001f, 0.5f * wallWidth + 10f * xl,
                ref z1, ref x1);
            UserToDevice(0.5f * wallHeight + 5f * xl, ref y1);
            viewRange.Min = new XYZ(-x1, -y1, -z1);
            viewRange.Max = new XYZ(x1, y1, z1);

            var pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-无拐角剖面图", strViewName,
                viewRange);
            // The canvas's current view is set to the new view for the span of the MarkInter calls
            // below and is reset to null at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            // When the view exposes the volume-of-interest crop parameter, it is set to the same
            // label as the view name.
            var pParam = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
            if (pParam != null)
            {
                pParam.Set("右侧立面图");
            }

            // This elevation uses hidden-line display, while the rebar layout and the 1-1 section
            // switch to wireframe.
            pView.DisplayStyle = DisplayStyle.HLR;

            SetSteelShowInView(pEle, pView, false);

            //轴线标注
            var x3 = x;
            float y3, y2 = -xl, x2 = x3;
            y3 = -0.5f * wallWidth;
            float z3 = y2, z2 = y2, y5 = 0.5f * wallWidth;
            // The width dimension runs from (x, −w/2, −xl) to (x, +w/2, −xl), just below the base.
            // The last two points repeat these, lowered by a further 6×xl.
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y5, z3, x3, y3, y2 - 6f * xl, x2, y5,
                z3 - 6f * xl, null);
            //高度方向标注
            x3 = x;
            x2 = x3;
            // The height dimensions on the +width side sit at y = w/2 + xl and are chained from 0
            // to height − 0.02, then over the last 0.02 to the top. Each is pushed 6×xl further
            // out in +Y.
            y3 = 0.5f * wallWidth + xl;
            y5 = y3;
            y2 = 0;
            z3 = wallHeight - 0.02f;

            MarkInter(visibleBasisTransform, pEle, x3, y3, y2, x2, y5, z3, x3, y3 + 6f * xl, y2, x2, y5 + 6f * xl,
                z3, null);
            y2 = z3;
            z3 = wallHeight;
            MarkInter(visibleBasisTransform, pEle, x3, y3, y2, x2, y5, z3, x3, y3 + 6f * xl, y2, x2, y5 + 6f * xl,
                z3, null);
            x3 = x;
            // The −width side gets a single overall height from 0 to wallHeight, with its offset
            // points 6×xl further out in −Y.
            y3 = -0.5f * wallWidth - xl;
            y5 = -0.5f * wallWidth - xl;
            x2 = x3;
            y2 = 0;
            z3 = wallHeight;
            MarkInter(visibleBasisTransform, pEle, x3, y3, y2, x2, y5, z3, x3, y3 - 6f * xl, y2, x2, y5 - 6f * xl,
                z3, null);

            // Clearing the shared view ends the marking span; the early returns above all happen
            // before it was set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        public void DrawParapetWallLeftViewForSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            var parapetWall = (FamilyInstance)pEle;
            float wallWidth = 0;
            var wallThickness = wallWidth;
            var wallHeight = wallWidth;
            if (
                TGsGlobal.States.GraphGroup.GetPreParapetWallSize(parapetWall, ref wallWidth, ref wallHeight,
                    ref wallThickness) == false)
            {
                return;
            }

            var strViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strViewName = "左侧立面图";
            var viewRange = new BoundingBoxXYZ();
            var visibleBasisTransform = parapetWall.GetTransform();
            var viewBasisTransform = Transform.Identity;
            // This mirrors the right elevation: view X = instance Y, view Y = instance Z, view Z =
            // instance X, which is right-handed since Y × Z = X.
            viewBasisTransform.BasisZ = new XYZ(visibleBasisTransform.BasisX.X, visibleBasisTransform.BasisX.Y,
                visibleBasisTransform.BasisX.Z);
            viewBasisTransform.BasisY = new XYZ(visibleBasisTransform.BasisZ.X, visibleBasisTransform.BasisZ.Y,
                visibleBasisTransform.BasisZ.Z);
            viewBasisTransform.BasisX = new XYZ(visibleBasisTransform.BasisY.X, visibleBasisTransform.BasisY.Y,
                visibleBasisTransform.BasisY.Z);
            // The origin is on the −X face (−thickness/2), at mid-width and mid-height.
            var x = -0.5f * wallThickness;
            var y = 0f;
            var z = 0.5f * wallHeight;
            double x1 = 0,
                y1 = 0,
                z1 = 0;
            // The results land in z1, y1 and x1 and the XYZ is rebuilt as (z1, y1, x1). This gives
            // the same (X, Y, Z) order as the right view despite the swapped names.
            UserToDevice(x, y, ref z1, ref y1);
            UserToDevice(z, ref x1);
            var origin = new XYZ(z1, y1, x1);
            if (visibleBasisTransform != null)
            {
                origin = visibleBasisTransform.OfPoint(origin);
            }

            viewBasisTransform.Origin = origin;
            viewRange.Transform = viewBasisTransform;
            var l = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // The same swap applies to the extents: z1 takes half the width plus 10×l and x1 takes
            // half the thickness plus 0.001. Min and Max therefore list (−z1, −y1, −x1) as width,
            // height and depth.
            UserToDevice(0.5f * wallThickness + 0.001f, 0.5f * wallWidth + 10f * l, ref x1, ref z1);
            UserToDevice(0.5f * wallHeight + 5f * l, ref y1);
            viewRange.Min = new XYZ(-z1, -y1, -x1);
            viewRange.Max = new XYZ(z1, y1, x1);

            var pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-无拐角剖面图", strViewName,
                viewRange);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            var pParam = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
            if (pParam != null)
            {
                pParam.Set("左侧立面图");
            }

            pView.DisplayStyle = DisplayStyle.HLR;

            SetSteelShowInView(pEle, pView, false);
            //轴线标注
            var x3 = x;
            float y3;
            var y2 = -l;
            var x2 = x3;
            var y5 = y2;
            y3 = -0.5f * wallWidth;
            float z3 = y2, z2 = y2, y4 = 0.5f * wallWidth;
            // This width dimension below the base matches the right view but lies on the −X face.
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y4, z3, x3, y3, y2 - 6f * l, x2, y4, z3 - 6f * l, null);
            //高度方向标注
            x3 = x;
            x2 = x3;
            // The chained height on the +width side runs 0 → height − 0.02 → height, offset 6×l
            // outward.
            y3 = 0.5f * wallWidth + l;
            y4 = y3;
            y2 = 0;
            z3 = wallHeight - 0.02f;

            MarkInter(visibleBasisTransform, pEle, x3, y3, y2, x2, y4, z3, x3, y3 + 6f * l, y2, x2, y4 + 6f * l,
                z3, null);
            y2 = z3;
            z3 = wallHeight;
            MarkInter(visibleBasisTransform, pEle, x3, y3, y2, x2, y4, z3, x3, y3 + 6f * l, y2, x2, y4 + 6f * l,
                z3, null);
            x3 = x;
            y3 = -0.5f * wallWidth - l;
            y2 = 0;
            x2 = x3;
            y5 = -0.5f * wallWidth - l;
            // The overall height goes on the −width side; y4 and the literal wallHeight both give
            // its top end.
            y4 = wallHeight;
            MarkInter(visibleBasisTransform, pEle, x3, y3, y2, x2, y5, y4, x3, y3 - 6f * l, y2, x2, y5 - 6f * l,
                wallHeight, null);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>绘制现浇带预制女儿墙钢筋布置图(走向图)
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWallSteelWorkDrawForSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            var parapetWall = (FamilyInstance)pEle;
            float wallWidth = 0;
            var wallThickness = wallWidth;
            var wallHeight = wallWidth;
            if (
                TGsGlobal.States.GraphGroup.GetPreParapetWallSize(parapetWall, ref wallWidth, ref wallHeight,
                    ref wallThickness) == false)
            {
                return;
            }

            var strViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            strViewName = "配筋图";
            var viewRange = new BoundingBoxXYZ();
            var visibleBasisTransform = parapetWall.GetTransform();
            var viewBasisTransform = Transform.Identity;
            // The frame for the rebar layout is view X = −instance X, view Y = instance Z, view Z
            // = instance Y, right-handed since (−X) × Z = Y. The view plane spans thickness and
            // height, and its depth runs along the width.
            viewBasisTransform.BasisX = new XYZ(-visibleBasisTransform.BasisX.X, -visibleBasisTransform.BasisX.Y,
                -visibleBasisTransform.BasisX.Z);
            viewBasisTransform.BasisY = new XYZ(visibleBasisTransform.BasisZ.X, visibleBasisTransform.BasisZ.Y,
                visibleBasisTransform.BasisZ.Z);
            viewBasisTransform.BasisZ = new XYZ(visibleBasisTransform.BasisY.X, visibleBasisTransform.BasisY.Y,
                visibleBasisTransform.BasisY.Z);

            // The origin is at the −Y end of the wall (−width/2), centred in thickness and at
            // mid-height.
            var x = 0f;
            var y = -0.5f * wallWidth;
            var z = 0.5f * wallHeight;
            double x1 = 0,
                y1 = 0,
                z1 = 0;
            // The converted values land in z1, y1 and x1 and are rebuilt as (z1, y1, x1), which is
            // (X, Y, Z) order.
            UserToDevice(x, y, ref z1, ref y1);
            UserToDevice(z, ref x1);
            var origin = new XYZ(z1, y1, x1);
            if (visibleBasisTransform != null)
            {
                origin = visibleBasisTransform.OfPoint(origin);
            }

            viewBasisTransform.Origin = origin;
            viewRange.Transform = viewBasisTransform;
            var l = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // For the crop half-extents, z1 gets half the thickness plus 10×l (view X), x1 gets
            // 0.071 (view depth along the width) and y1 gets half the height plus 5×l.
            UserToDevice(0.5f * wallThickness + 10f * l, 71f / 1000, ref z1, ref x1);
            UserToDevice(0.5f * wallHeight + 5f * l, ref y1);
            viewRange.Min = new XYZ(-z1, -y1, -x1);
            viewRange.Max = new XYZ(z1, y1, x1);

            // This view is made with FormPartElevationView rather than as a section, with false as
            // its last argument, and is shown as wireframe.
            var pView = TGsGlobal.States.GraphGroup.FormPartElevationView("非保温式预制女儿墙压顶-无拐角剖面图",
                strViewName, viewRange, false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            var pParam = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
            if (pParam != null)
            {
                pParam.Set("配筋图");
            }

            short nIsBuff = 2;
            TCell startAttr;
            TCell EndAttr = null;
            startAttr = null;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel,
                    ref startAttr, ref EndAttr, ref nIsBuff)
                && startAttr != null && startAttr.GetCellType() == 9)
            {
                startAttr.SizeToStates();
                var nDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                short interval = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte strType = TGsGlobal.WStates.Parameter.Density.type;
            }

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabHornSteel,
                    ref startAttr, ref EndAttr,
                    ref nIsBuff)
                && startAttr != null && startAttr.GetCellType() == 9)
            {
                startAttr.SizeToStates();
                var nDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                short interval = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte strType = TGsGlobal.WStates.Parameter.Density.type;
            }

            //高度尺寸标注
            var x3 = -0.5f * wallThickness - l;
            // The height chain lies on the end face at x = −t/2 − l and runs 0 → 0.03 → height −
            // 0.04 → height. Its offset points are 6×l further out in −X.
            var y3 = y;
            var x2 = x3;
            var y2 = y3;
            var z2 = 0f;
            var z3 = z2 + 0.03f;
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y2, z3, x3 - 6f * l, y3, z2, x2 - 6f * l, y2, z3,
                null);
            z2 = z3;
            z3 = wallHeight - 0.04f;
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y2, z3, x3 - 6f * l, y3, z2, x2 - 6f * l, y2, z3,
                null);
            z2 = z3;
            z3 = wallHeight;
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y2, z3, x3 - 6f * l, y3, z2, x2 - 6f * l, y2, z3,
                null);

            //水平尺寸标注
            y3 = y;
            // The horizontal dimensions sit l above the top (z = height + l), with offsets 6×l
            // higher. They cover the 0.04 strip from the −X face inward and the 0.04 strip up to
            // the +X face; for example, t = 0.3 gives −0.15 → −0.11 and 0.11 → 0.15.
            z2 = wallHeight + l;
            y2 = y3;
            z3 = z2;
            x3 = -0.5f * wallThickness;
            x2 = x3 + 0.04f;
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y2, z3, x3, y3, z2 + 6f * l, x2, y2, z3 + 6f * l,
                null);
            x3 = 0.5f * wallThickness - 0.04f;
            x2 = 0.5f * wallThickness;
            MarkInter(visibleBasisTransform, pEle, x3, y3, z2, x2, y2, z3, x3, y3, z2 + 6f * l, x2, y2, z3 + 6f * l,
                null);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        public void DrawParapetWall11ViewForSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            var parapetWall = (FamilyInstance)pEle;
            float wallWidth = 0;
            var wallThickness = wallWidth;
            var wallHeight = wallWidth;
            if (
                TGsGlobal.States.GraphGroup.GetPreParapetWallSize(parapetWall, ref wallWidth, ref wallHeight,
                    ref wallThickness) == false)
            {
                return;
            }

            var strViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The view is named "1", while the crop parameter below is labelled "1-1".
            strViewName = "1";
            var viewRange = new BoundingBoxXYZ();
            var visibleBasisTransform = parapetWall.GetTransform();
            var viewBasisTransform = Transform.Identity;
            // This is a horizontal cut frame: view X = instance X, view Y = −instance Y, view Z =
            // −instance Z, right-handed since X × (−Y) = −Z.
            viewBasisTransform.BasisX = new XYZ(visibleBasisTransform.BasisX.X, visibleBasisTransform.BasisX.Y,
                visibleBasisTransform.BasisX.Z);
            viewBasisTransform.BasisZ = new XYZ(-visibleBasisTransform.BasisZ.X, -visibleBasisTransform.BasisZ.Y,
                -visibleBasisTransform.BasisZ.Z);
            viewBasisTransform.BasisY = new XYZ(-visibleBasisTransform.BasisY.X, -visibleBasisTransform.BasisY.Y,
                -visibleBasisTransform.BasisY.Z);

            // The cut height is 0.05 below the top, and the same height is used as Z for each
            // dimension and tag in this section.
            var y = wallHeight - 0.05f;
            double x1 = 0,
                y1 = 0,
                z1 = 0;
            // Only the height is converted; x1 and z1 are still 0, so the origin is (0, 0,
            // converted height) before the instance transform.
            UserToDevice(y, ref y1);
            var origin = new XYZ(z1, x1, y1);
            if (visibleBasisTransform != null)
            {
                origin = visibleBasisTransform.OfPoint(origin);
            }

            viewBasisTransform.Origin = origin;
            viewRange.Transform = viewBasisTransform;
            var l = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // The half-extents are z1 = t/2 + 8×l (view X), x1 = w/2 + 6×l (view Y) and y1 = 0.03
            // (depth along the height). For example, t = 0.3 and w = 1.0 give 0.31 and 0.62 before
            // conversion.
            UserToDevice(0.5f * wallThickness + 8f * l, 0.5f * wallWidth + 6f * l,
                ref z1, ref x1);
            UserToDevice(0.03f, ref y1);
            viewRange.Min = new XYZ(-z1, -x1, -y1);
            viewRange.Max = new XYZ(z1, x1, y1);

            var pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-无拐角剖面图", strViewName,
                viewRange);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            var pParam = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
            if (pParam != null)
            {
                pParam.Set("1-1");
            }

            SetSteelShowInView(pEle, pView, false);

            #region 横筋与纵筋

            // The overall width dimension lies on the +X side, l outside the face, with offsets
            // 6×l further out in +X.
            var s13 = 0.5f * wallThickness + l;
            var s12 = -0.5f * wallWidth;
            var s11 = wallHeight - 0.05f;
            var s14 = s13;
            var s6 = 0.5f * wallWidth;
            var s10 = s11;
            MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13 + 6f * l, s12, s11,
                s14 + 6f * l, s6, s10, null);
            short nIsBuff = 2;
            TCell startAttr;
            TCell eendAttr = null;
            startAttr = null;
            // The spacing defaults to 200 unless TransDensity succeeds and yields a cell of type
            // 9. In that case it is read from TGsGlobal.WStates.Parameter.Density after
            // SizeToStates.
            short interval = 200;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel,
                    ref startAttr, ref eendAttr, ref nIsBuff)
                && startAttr != null && startAttr.GetCellType() == 9)
            {
                startAttr.SizeToStates();
                var nDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                interval = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte strType = TGsGlobal.WStates.Parameter.Density.type;
            }


            // This counts the bar positions across the thickness by removing 0.08 and dividing the
            // rest by interval × 0.001, with a minimum of 1. The −0.001 turns an exact quotient
            // such as 2.0 into 1.999, which truncates to 1. Example: t = 0.5 and interval 200 give
            // 0.42 / 0.2 = 2.1 → 2, with positions at −0.1 and +0.1.
            var subIntervals = (int)((wallThickness - 0.08f) / (interval * 0.001f) - 0.001f);
            if (subIntervals < 1)
            {
                subIntervals = 1;
            }

            // The dimension chain along the thickness lies at y = −w/2 − l and starts with the
            // 0.04 strip from the −X face. Its offsets are 6×l further out in −Y.
            s12 = -0.5f * wallWidth - l;
            s11 = wallHeight - 0.05f;
            s6 = s12;
            s10 = s11;
            s13 = -0.5f * wallThickness;
            s14 = s13 + 0.04f;
            MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13, s12 - 6f * l, s11, s14,
                s6 - 6f * l, s10, null);
            // With fewer than four positions, each one is dimensioned separately. Position i is
            // −(n−1)/2 × spacing + i × spacing, which centres the positions on the wall axis.
            if (subIntervals < 4)
            {
                for (var i = 0; i < subIntervals; i++)
                {
                    s13 = s14;
                    s14 = -0.5f * (subIntervals - 1) * interval * 0.001f +
                          i * interval * 0.001f;
                    MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13, s12 - 6f * l,
                        s11, s14, s6 - 6f * l, s10, null);
                }
            }
            else
            {
                // With four or more positions, one segment reaches the first position and a single
                // labelled segment spans to the last. Example: t = 1.0 and interval 200 give n = 4
                // and a chain −0.5, −0.46, −0.3, then 0.3 labelled "200x3".
                s13 = s14;
                s14 = -0.5f * (subIntervals - 1) * interval * 0.001f;

                MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13, s12 - 6f * l, s11, s14,
                    s6 - 6f * l, s10, null);

                s13 = s14;
                s14 = 0.5f * (subIntervals - 1) * interval * 0.001f;

                var strText = "" + interval + "" + "x" + "" + (subIntervals - 1);
                MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13, s12 - 6f * l, s11, s14,
                    s6 - 6f * l, s10, strText);
            }

            // In both branches s14 now holds the last position, +(n−1)/2 × spacing, so the chain
            // closes from there to the 0.04 strip and the +X face.
            s13 = s14;
            s14 = 0.5f * wallThickness - 0.04f;

            MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13, s12 - 6f * l, s11, s14,
                s6 - 6f * l, s10, null);
            s13 = s14;
            s14 = 0.5f * wallThickness;
            MarkInter(visibleBasisTransform, pEle, s13, s12, s11, s14, s6, s10, s13, s12 - 6f * l, s11, s14,
                s6 - 6f * l, s10, null);


            //竖向钢筋
            short hornInterval = 200;
            // The horizontal-bar spacing likewise defaults to 200 and is overridden from the slab
            // horn steel string under the same type-9 condition.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabHornSteel,
                    ref startAttr, ref eendAttr,
                    ref nIsBuff)
                && startAttr != null && startAttr.GetCellType() == 9)
            {
                startAttr.SizeToStates();
                var nDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                hornInterval = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte strType = TGsGlobal.WStates.Parameter.Density.type;
            }


            // The same count rule is applied along the width. Example: w = 1.0 and spacing 200
            // give 0.92 / 0.2 − 0.001 = 4.599 → 4 positions, at −0.3, −0.1, 0.1 and 0.3.
            var hornSubIntervals = (int)((wallWidth - 0.08f) / (hornInterval * 0.001f) - 0.001f);
            if (hornSubIntervals < 1)
            {
                hornSubIntervals = 1;
            }

            // This chain runs along the width on the −X side (x = −t/2 − l), with offsets 6×l
            // further out in −X. Here s6 and s14 carry the Y ends and s13 and s12 the X.
            s13 = -0.5f * wallThickness - l;
            s12 = s13;
            s11 = y;
            s10 = s11;
            s6 = -0.5f * wallWidth;
            s14 = s6 + 0.04f;
            MarkInter(visibleBasisTransform, pEle, s13, s6, s11, s12, s14, s10, s13 - 6f * l, s6, s11,
                s12 - 6f * l, s14, s10, null);
            if (hornSubIntervals < 4)
            {
                for (var i = 0; i < hornSubIntervals; i++)
                {
                    s6 = s14;
                    s14 = -0.5f * (hornSubIntervals - 1) * hornInterval * 0.001f +
                          i * hornInterval * 0.001f;
                    MarkInter(visibleBasisTransform, pEle, s13, s6, s11, s12, s14, s10, s13 - 6f * l, s6, s11,
                        s12 - 6f * l, s14, s10, null);
                }
            }
            else
            {
                s6 = s14;
                s14 = -0.5f * (hornSubIntervals - 1) * hornInterval * 0.001f;

                MarkInter(visibleBasisTransform, pEle, s13, s6, s11, s12, s14, s10, s13 - 6f * l, s6, s11,
                    s12 - 6f * l, s14, s10, null);
                s6 = s14;
                // s6 + spacing × (n − 1) equals the last position, +(n−1)/2 × spacing, so the
                // labelled span ends where the fewer-than-four loop would.
                s14 = s6 + 0.001f * hornInterval * (hornSubIntervals - 1);
                var strText = "" + hornInterval + "" + "x" + "" + (hornSubIntervals - 1);
                MarkInter(visibleBasisTransform, pEle, s13, s6, s11, s12, s14, s10, s13 - 6f * l, s6, s11,
                    s12 - 6f * l, s14, s10, strText);
            }

            // The chain closes to the 0.04 strip at the +width end and then to the edge itself.
            s6 = s14;
            s14 = 0.5f * wallWidth - 0.04f;

            MarkInter(visibleBasisTransform, pEle, s13, s6, s11, s12, s14, s10, s13 - 6f * l, s6, s11,
                s12 - 6f * l, s14, s10, null);
            s6 = s14;
            s14 = 0.5f * wallWidth;
            MarkInter(visibleBasisTransform, pEle, s13, s6, s11, s12, s14, s10, s13 - 6f * l, s6, s11,
                s12 - 6f * l, s14, s10, null);

            #endregion

            #region ShiftFlag

            if (TEleSteelParapetWall.m_pHornSteels[0] != null)
            {
                // The X of the horizontal-bar tag is the first thickness position plus 1.5
                // spacings, using the thickness count and interval. For example, n = 2 and
                // interval 200 give −0.1 + 0.3 = 0.2. Its Y lies 4×l beyond the +width edge.
                s12 = -0.5f * (subIntervals - 1) * interval * 0.001f +
                      1.5f * interval * 0.001f;
                s10 = 0.5f * wallWidth + 4f * l;
                s6 = y;
                AddATag(visibleBasisTransform, pView, TEleSteelParapetWall.m_pHornSteels[0], s12,
                    s10, s6, 810);
            }

            if (TEleSteelParapetWall.m_pVertSteels[0] != null)
            {
                // The vertical-bar tag sits 4×l outside the +X face, a quarter of the width toward
                // −Y.
                s12 = 0.5f * wallThickness + 4f * l;
                s10 = -0.25f * wallWidth;
                s6 = y;
                AddATag(visibleBasisTransform, pView, TEleSteelParapetWall.m_pVertSteels[0], s12,
                    s10, s6, 810);
            }

            #endregion

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>绘制现浇带预制女儿墙（2-2）
        /// </summary>
        /// <param name="pEle"></param>
        public void DrawParapetWall22SectForSlab(Autodesk.Revit.DB.Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            var parapetWall = (FamilyInstance)pEle;
            float wallWidth = 0;
            var wallThickness = wallWidth;
            var wallHeight = wallWidth;
            if (
                TGsGlobal.States.GraphGroup.GetPreParapetWallSize(parapetWall, ref wallWidth, ref wallHeight,
                    ref wallThickness) == false)
            {
                return;
            }

            var strViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // The cut position depends on the vertical steel spacing, so the spacing is resolved
            // before the view frame. It defaults to 200 and reads m_sVertSteel rather than the
            // slab strings.
            short interval = 200;
            short nIsBuff = 2;
            TCell startAttr;
            TCell eendAttr = null;
            startAttr = null;

            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel,
                    ref startAttr, ref eendAttr,
                    ref nIsBuff)
                && startAttr != null && startAttr.GetCellType() == 9)
            {
                startAttr.SizeToStates();
                var nDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                interval = TGsGlobal.WStates.Parameter.Density.interval;
                sbyte strType = TGsGlobal.WStates.Parameter.Density.type;
            }


            // This is the same position count as in the 1-1 section, across the thickness.
            var subIntervals = (int)((wallThickness - 0.08f) / (interval * 0.001f) - 0.001f);
            if (subIntervals < 1)
            {
                subIntervals = 1;
            }

            strViewName = "2";
            var viewRange = new BoundingBoxXYZ();
            var visibleBasisTransform = parapetWall.GetTransform();
            var viewBasisTransform = Transform.Identity;
            // The frame is identical to the right elevation, so the section depth runs along the
            // thickness.
            viewBasisTransform.BasisZ = new XYZ(-visibleBasisTransform.BasisX.X, -visibleBasisTransform.BasisX.Y,
                -visibleBasisTransform.BasisX.Z);
            viewBasisTransform.BasisY = new XYZ(visibleBasisTransform.BasisZ.X, visibleBasisTransform.BasisZ.Y,
                visibleBasisTransform.BasisZ.Z);
            viewBasisTransform.BasisX = new XYZ(-visibleBasisTransform.BasisY.X, -visibleBasisTransform.BasisY.Y,
                -visibleBasisTransform.BasisY.Z);
            var z = 0f;

            // The loop leaves z at the position with index min(n − 1, 3). For example, interval
            // 200 with n = 2 gives z = 0.1, and n = 6 gives −0.5 + 0.6 = 0.1.
            for (var i = 0; i < subIntervals; i++)
            {
                z = -0.5f * (subIntervals - 1) * interval * 0.001f + i * interval * 0.001f;
                if (i == 3)
                {
                    break;
                }
            }

            var y2 = 0.0f;
            var z2 = 0.5f * wallHeight;
            double x1 = 0,
                y1 = 0,
                z1 = 0;
            // z is used as the thickness (X) coordinate of the origin, with Y = 0 and Z at
            // mid-height, so the section passes through that bar position.
            UserToDevice(z, y2, ref x1, ref y1);
            UserToDevice(z2, ref z1);
            var origin = new XYZ(x1, y1, z1);
            if (visibleBasisTransform != null)
            {
                origin = visibleBasisTransform.OfPoint(origin);
            }

            viewBasisTransform.Origin = origin;
            viewRange.Transform = viewBasisTransform;
            var l = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The depth half-extent is half a spacing plus 0.003 (0.103 for interval 200) and is
            // kept in z1, while x1 takes half the width plus 10×l. Min and Max list them as (x1,
            // y1, z1).
            UserToDevice(0.5f * interval * 0.001f + 0.003f, 0.5f * wallWidth + 10f * l,
                ref z1, ref x1);
            UserToDevice(0.5f * wallHeight + 5f * l, ref y1);
            viewRange.Min = new XYZ(-x1, -y1, -z1);
            viewRange.Max = new XYZ(x1, y1, z1);

            var pView = TGsGlobal.States.GraphGroup.FormPartSectView("非保温式预制女儿墙压顶-无拐角剖面图", strViewName,
                viewRange);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            var pParam = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
            if (pParam != null)
            {
                pParam.Set("2-2");
            }

            // The tag for the first entry of m_pPullSteels goes at the cut position, 4×l beyond
            // the +width edge and at mid-height.
            if (TEleSteelParapetWall.m_pPullSteels[0] != null)
            {
                var midFlagX = z;
                var midFlagY = 0.5f * wallWidth + 4f * l;
                var midFlagZ = 0.5f * wallHeight;
                AddATag(visibleBasisTransform, pView, TEleSteelParapetWall.m_pPullSteels[0], midFlagX,
                    midFlagY, midFlagZ, 810);
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        #endregion
    }
}
