/*
 * Builds the drawings for a precast stair instance that lies flat. PreStairWorkDraw sets text and
 * dimension defaults on a new shared canvas and creates a realistic 3D view. It then runs the
 * plan, elevation, side, reinforcement, tag and 3D routines in a fixed order, builds the
 * schedules, and finishes with FormPreStairJGTemplate and FormPreStairJGSteel. The plan and
 * elevation routines read the stair's overall size, step sizes and hole offsets from its family
 * symbol and derive the rise and going of each step. They place chains of marks in model space
 * through the instance transform, while the canvas's current view is set to the view being drawn
 * and is cleared afterwards. CreateHoleSteel separately builds one U-shaped bar from two legs and
 * a half-circle bend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;

using PrivoNia;

using View = Autodesk.Revit.DB.View;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Builds a single U-shaped rebar in the user XY plane at height z: two straight legs
        /// fSteelLen long, spaced 2*fSteelRadius apart and joined at (x, y) by a half circle. The
        /// open end points toward -x when bDir is false and toward +x when it is true. Returns null
        /// if Revit creates no bar, so callers must check the result.
        /// </summary>
        public Rebar CreateHoleSteel(Transform tf, float x, float y, float z, float fSteelRadius, float fSteelLen, Element pEle,
                                Document doc, RebarBarType bartype, bool bDir, string name, string sSteelNo = "")
        {
            // Points are ordered leg end, bend start, bend end, other leg end; the curves and the
            // plane below index them by that order.
            List<TCoord3D> fps = new List<TCoord3D>();
            // Example: x=0, y=0, fSteelLen=0.3, fSteelRadius=0.05 and bDir false give
            // (-0.3,-0.05), (0,-0.05), (0,0.05), (-0.3,0.05).
            if (!bDir)
            {
                fps.Add(new TCoord3D(x - fSteelLen, y - fSteelRadius, z));
                fps.Add(new TCoord3D(x, y - fSteelRadius, z));
                fps.Add(new TCoord3D(x, y + fSteelRadius, z));
                fps.Add(new TCoord3D(x - fSteelLen, y + fSteelRadius, z));
            }
            else
            {
                fps.Add(new TCoord3D(x + fSteelLen, y + fSteelRadius, z));
                fps.Add(new TCoord3D(x, y + fSteelRadius, z));
                fps.Add(new TCoord3D(x, y - fSteelRadius, z));
                fps.Add(new TCoord3D(x + fSteelLen, y - fSteelRadius, z));
            }

            double bendRadius = 0;
            // The bend radius equals half the gap between the legs, so the arc meets both leg
            // ends.
            this.UserToDevice(fSteelRadius, ref bendRadius);

            XYZ op;
            List<XYZ> ops = new List<XYZ>();
            double zl = 0, yl = 0, zh = 0;
            zl = yl = zh = 0;

            foreach (TCoord3D fp in fps)
            {
                // The first two converted values fill XYZ X and Y, and the single-value conversion
                // of fp.z fills Z, before the point is moved into model space by tf.
                UserToDevice(fp.x, fp.y, ref yl, ref zh);
                UserToDevice(fp.z, ref zl);
                XYZ fop = new XYZ(yl, zh, zl);

                op = tf.OfPoint(fop);
                ops.Add(op);
            }
            RebarHookOrientation beginOrient = RebarHookOrientation.Left;
            RebarHookOrientation endOrient = RebarHookOrientation.Left;

            XYZ ax = new XYZ(1, 0, 0);
            XYZ ay = new XYZ(0, 1, 0);
            // GetAngle's result is treated as degrees here: anything above 180 is folded into the
            // range -180..180 and then converted to radians.
            double sweepRad = TGsGlobal.GetAngle(ops[2].X, ops[2].Y, ops[1].X, ops[1].Y);
            if (sweepRad > 180)
                sweepRad -= 360;
            sweepRad = sweepRad * Math.PI / 180;
            // The arc spans exactly half a turn, from the bend-end direction to its opposite.
            double sweepRad2 = sweepRad + Math.PI;

            IList<Curve> curves = new List<Curve>();

            Line l1 = Line.CreateBound(ops[0], ops[1]);
            curves.Add(l1);
            // The arc's reference axes are the global X and Y, so the bend lies in a horizontal
            // plane whatever tf rotates.
            Arc arc1 = Arc.Create(0.5 * (ops[1] + ops[2]), bendRadius, sweepRad, sweepRad2, ax, ay);
            curves.Add(arc1);
            Line l2 = Line.CreateBound(ops[2], ops[3]);
            curves.Add(l2);

            XYZ pt1 = ops[2];
            Plane pPlane = null;
            // A closed triangle through the first three points exists only to obtain the plane
            // whose normal orients the bar.
            CurveLoop ptLp = new CurveLoop();
            Line l;
            l = Line.CreateBound(ops[0], ops[1]);
            ptLp.Append(l);
            l = Line.CreateBound(ops[1], pt1);
            ptLp.Append(l);
            l = Line.CreateBound(pt1, ops[0]);
            ptLp.Append(l);
            pPlane = ptLp.GetPlane();

            // Both shape flags are true, so Revit may reuse an existing rebar shape or create a
            // new one to match the three curves.
            Rebar rebar = Rebar.CreateFromCurves(m_activeUIDocument.Document, RebarStyle.Standard, bartype, null, null,
                pEle, pPlane.Normal, curves, beginOrient, endOrient, true, true);
            if (rebar != null)
            {
                // The parameter looked up by this name is set to sSteelNo only if the bar type
                // exposes it.
                Parameter p0 = rebar.LookupParameter("注释");
                if (p0 != null)
                    p0.Set(sSteelNo);

                RebarShapeDrivenAccessor shapeAccessor = rebar.GetShapeDrivenAccessor();
                // Forces a single-bar layout, so the shape is placed once rather than distributed.
                shapeAccessor.SetLayoutAsSingle();

            }

            fps.Clear();
            ops.Clear();
            return rebar;
        }
        /// <summary>
        /// Entry point for one stair: it validates the instance and then runs every drawing step in
        /// order. Later steps depend on the defaults and canvas that the first lines set up.
        /// </summary>
        public void PreStairWorkDraw(Element pEle)
        {
            // Exact type comparison, so only a plain FamilyInstance passes and anything else is
            // ignored silently.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pPreStair = (FamilyInstance)pEle;

            Transform tf = pPreStair.GetTransform();
            // Requires the instance's X and Y axes to match the world axes within 0.001. A rotated
            // stair shows a message and nothing is drawn.
            if (Math.Abs(tf.BasisX.X - 1) > 0.001 || Math.Abs(tf.BasisY.Y - 1) > 0.001)
            {
                MessageBox.Show("提示：预制楼梯平放才能自动画加工图！");
                return;
            }

            //3  加工图视图
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            // The working-state group gets the same command data and active document as the main
            // group before the new canvas is created.
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            //示意图建筑专业文字样式

            float letterSize = 0.0025f;  //2.5mm
            // A letter size of 0.0025 m selects the text type, which becomes the document default
            // for the notes placed afterwards.
            TextNoteType pTextNodeTypeDetail = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(letterSize);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pTextNodeTypeDetail.Id);

            //示意图建筑专业标注样式

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;
            // With proportion 20 the name is "GS-" followed by (short)(0.0025*1000*20+0.001) = 50,
            // giving "GS-50".
            string sDimName = string.Format("GS-{0}", (short)(letterSize * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            // (short)(2.5+0.001) truncates to 2.
            double rounding = (short)(letterSize * 1000 + 0.001);
            Autodesk.Revit.DB.ElementType pDimElementType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sDimName, 0.8, 4, 1, 4, 1, "Revit",
                                                                                                    rounding, new Color(0, 0, 0), 10 / 10);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimElementType;

            // Dimensions created after this line default to the GS dimension type.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.DimensionType, pDimElementType.Id);

            string sViewName = "";

            sViewName = pPreStair.Symbol.Name + "楼梯三维真实图";
            // The view name is the symbol name plus a fixed suffix. It is shown at 1:20 in fine
            // detail with realistic display, and the bars are made visible in it.
            View3D pView3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sViewName);
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, pView3D, true, true);

            // These calls go through the global group rather than this instance and run in
            // sequence: template, elevation, sides, reinforcement, tags, then the 3D reinforcement
            // view.
            TGsGlobal.States.GraphGroup.DrawStairTemplate(pEle);
            TGsGlobal.States.GraphGroup.DrawStairElvationSect(pEle);  //画正立面图
            TGsGlobal.States.GraphGroup.DrawStairRightSect(pEle);     //右侧面图
            TGsGlobal.States.GraphGroup.DrawStairLeftSect(pEle);      //左侧面图
            TGsGlobal.States.GraphGroup.DrawStairSteelWorkDraw(pEle);  //3.5  楼梯配筋图
            TGsGlobal.States.GraphGroup.DrawStairLeftSect11(pEle);   //左侧钢筋定位图

            TGsGlobal.States.GraphGroup.DrawStairLeftSect22(pEle);   //左侧钢筋示意图
            TGsGlobal.States.GraphGroup.DrawStairRightSect33(pEle); //右侧钢筋示意图

            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            TGsGlobal.States.GraphGroup.Draw3DPreStairSteel(pEle);

            // The embedded-part schedule is built only when the first M1 or the first M2 entry
            // exists. The steel schedule below is always built.
            if (TEleSteelStair.m_pM1s[0] != null || TEleSteelStair.m_pM2s[0] != null)
            {
                sViewName = "预埋配件明细表";
                TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            }
            //3.5 楼梯钢筋表
            sViewName = "楼梯钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateStairSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);

            //2 构建加工图
            TGsGlobal.States.GraphGroup.FormPreStairJGTemplate(pEle);
            TGsGlobal.States.GraphGroup.FormPreStairJGSteel(pEle);
        }
        /// <summary>
        /// Creates a second 3D view of the same stair, shown with edges and with the bars visible,
        /// and fills its description. Non-FamilyInstance input is ignored.
        /// </summary>
        public void Draw3DPreStairSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pPreStair = (FamilyInstance)pEle;

            // 1  生成3D视图

            string sViewName = "";

            sViewName = pPreStair.Symbol.Name + "楼梯三维配筋示意图";
            View3D pView3D = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);
            pView3D.Scale = 20;
            pView3D.DetailLevel = ViewDetailLevel.Fine;
            pView3D.DisplayStyle = DisplayStyle.RealisticWithEdges;
            SetSteelShowIn3DView(pEle, pView3D, true, true);

            Parameter pPara = pView3D.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("三维配筋示意图");
        }

        /// <summary>
        /// Draws the plan view of the stair and places its dimension chains and the M1/M2 tags. In
        /// this method the second coordinate of each point runs across the stair width, centred on
        /// zero, and x runs from 0 down to -dl along the flight.
        /// </summary>
        public void DrawStairTemplate(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pPreStair = (FamilyInstance)pEle;

            //准备数据
            float dl = 0;
            float width = 0;
            float height = 0;

            // These values are only fallbacks. The symbol readers below overwrite whatever they
            // find.
            float dlStep = 0.2f;
            float stepHeight = 0.22f;
            float stepWidthF = 1.125f;
            float stepWidthS = 0.5f;
            float stepWidthTh = 0.22f;
            float stepWidthMax = 1.125f;
            float stepWidthMin = 0.5f;
            int nStep = 16;

            float exTop1 = 0.2f;
            float exTop2 = 0.2f;
            float exSideDown = 0.2f;
            float exSideUp = 0.2f;

            // Nothing is drawn if the overall size cannot be read. The step and hole readers have
            // no such check.
            if (TGsGlobal.States.GraphGroup.GetPreStairSize(pPreStair.Symbol, ref width, ref height, ref dl) == false)
                return;

            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pPreStair.Symbol, ref nStep, ref dlStep, ref stepHeight, ref stepWidthF, ref stepWidthS,
                ref stepWidthTh, ref stepWidthMax, ref stepWidthMin);

            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pPreStair.Symbol, ref exSideUp, ref exSideDown, ref exTop1, ref exTop2);

            //楼梯投影踏步水平投影高度与宽度
            float dfstepH = (height - stepHeight) / nStep;
            // The rise excludes the first step and the going excludes both landings. Example:
            // height 3.42, stepHeight 0.22, nStep 16 give dfstepH 0.2, and dl 4.0 with both
            // landings 0.5 gives dfstepW (4-1)/15 = 0.2.
            float dfstepW = (dl - stepWidthS - stepWidthMin) / (nStep - 1);

            Transform tf = pPreStair.GetTransform();
            string sViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;  //配筋图比例1:20

            //平面图
            sViewName = pPreStair.Symbol.Name + "平面图";

            // The instance elevation, converted to user units, sets the level at which the plan
            // view is cut.
            Parameter p3A = pEle.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            float fCenterZ = 0;
            if (p3A != null)
            {
                double d32 = p3A.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fCenterZ, d32);
            }

            View pViewPM = TGsGlobal.States.GraphGroup.FormPartPMView("楼梯平面图", sViewName, pPreStair.LevelId, fCenterZ, height, height, -1, false);
            pViewPM.DetailLevel = ViewDetailLevel.Medium;

            // The canvas view stays set to this plan until it is cleared at the end of the method.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pViewPM;
            Parameter pPara = pViewPM.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("平面图");

            // At 1:20 dfScale is 0.02, the model length of one drawing millimetre, and it is used
            // for every offset below.
            float dfScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            //平面标注
            float z1 = 0, z2 = 0;
            float x0 = 0, x1 = 0;
            x0 = x1 = z1 = z2 = 0;

            //待踏面下标注梯段宽及踏面标注
            x0 = -dl - dfScale;
            // Four consecutive segments along a line just beyond -dl; each starts where the
            // previous ended and together they cover the full width including the hole offsets.
            x1 = x0;
            z2 = 0.5f * width + (stepWidthMax - width);
            z1 = 0.5f * width;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = 0.5f * width + (stepWidthMax - width) - exTop2;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = -0.5f * width + exTop1;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = -0.5f * width;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            //左侧墙下标注
            x0 = -dl;
            // A short single-point segment 0.1 long at the lower wall hole position.
            x1 = x0 + 0.1f;
            z2 = -0.5f * width + exTop1;
            z1 = z2;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            //右侧墙下标注
            x0 = dfScale;
            // A chain along the x=0 edge covering the width, split at the side hole offsets and at
            // the edge of the stepWidthF landing.
            x1 = x0;
            z2 = -0.5f * width;
            z1 = -0.5f * width + exSideUp;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = 0.5f * width + (stepWidthF - width) - exSideDown;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = 0.5f * width;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = 0.5f * width + (stepWidthF - width);
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            //下标注最外边画外象点

            x0 = -0.1f;
            x1 = 0;
            z2 = -0.5f * width + exSideUp;
            z1 = z2;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            //第一幅S钢筋

            int nSteel = (int)((dl / 4 - stepWidthS) / dfstepW - 0.001f) + 1;  //第一根S钢筋位置
            // Index of the step holding the first S bar, never less than 2. Example: dl 4,
            // stepWidthS 0.5, dfstepW 0.2 give (int)(2.5-0.001)+1 = 3.
            if (nSteel < 2)
                nSteel = 2;

            // The heights of the first bar at the two ends mirror each other. With nSteel 3 and
            // dfstepH 0.2 they are 0.22+0.6 = 0.82 and 3.42-0.6 = 2.82.
            float zposi2 = stepHeight + dfstepH * nSteel;
            float zposi22 = height - dfstepH * nSteel;

            // Two half-step segments on each side of the bar centres:
            // -stepWidthS-dfstepW*(nSteel-0.5) and its mirror
            // -dl+stepWidthMin+dfstepW*(nSteel-0.5), which are -1.0 and -3.0 in the example.
            z2 = -0.5f * width - 7 * dfScale;
            z1 = z2;
            x1 = -stepWidthS - dfstepW * (nSteel - 0.5f); //第一根钢筋水平中心
            x0 = x1 - 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x0 = x1;
            x1 = x0 + 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x1 = -dl + stepWidthMin + dfstepW * (nSteel - 0.5f); //第一根钢筋水平中心
            x0 = x1 - 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x0 = x1;
            x1 = x0 + 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            // 第一根钢筋尺寸
            x1 = -dl + stepWidthMin + dfstepW * (nSteel - 0.5f) - 4 * dfScale;
            // A vertical chain 4 drawing millimetres before the upper bar position, running 0.2 in
            // from each side.
            x0 = x1;
            z2 = 0.5f * width;
            z1 = z2 - 0.2f;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            // Stairs taller than 2 get an extra 0.15 segment on each side, and the tag offsets
            // below follow the same test.
            if (height > 2f)
            {
                z2 = z1;
                z1 = z2 - 0.15f;
                MarkInter(tf, pEle, x0, z2, x1, z1, null);
            }
            z2 = -0.5f * width + 0.2f + 0.15f;
            z1 = -0.5f * width + 0.2f;
            if (height > 2f)
                MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z2 = z1;
            z1 = z2 - 0.2f;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);


            //水平投影钢筋尺寸
            int nlayer = nSteel + 2;
            // Two width checks are taken two steps beyond the first bar line.
            x1 = -stepWidthS - dfstepW * nlayer;
            x0 = x1;
            z2 = -0.5f * width;
            z1 = z2 + 0.05f;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            z1 = 0.5f * width;
            z2 = z1 - 0.02f;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            // The same half-step split is repeated just outside the upper long edge.
            z2 = 0.5f * width + dfScale;
            z1 = z2;
            x0 = -stepWidthS - dfstepW * (nSteel - 0.5f);
            x1 = x0 - 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x1 = x0;
            x0 = x1 + 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x0 = -dl + stepWidthMin + dfstepW * (nSteel - 0.5f);
            x1 = x0 - 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x1 = x0;
            x0 = x1 + 0.5f * dfstepW;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            // Each further chain sits 5 drawing millimetres farther out from the previous one.
            z2 = z2 + 5 * dfScale;
            z1 = z2;


            x0 = 0;
            x1 = -stepWidthS + 0.07f;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            x0 = x1;
            x1 = -stepWidthS;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);
            // The middle segment carries a text of going times count. If mTomm returns 200 for
            // 0.2, the text reads "200x15=3000".
            int nwide1 = TGsGlobal.mTomm(dfstepW);
            String sFormat = nwide1.ToString() + "x" + (nStep - 1).ToString() + "=" + (nwide1 * (nStep - 1)).ToString();
            x0 = x1;
            x1 = -dl + stepWidthMin;
            MarkInter(tf, pEle, x0, z2, x1, z1, sFormat);
            x0 = x1;
            x1 = -dl;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            //踏步上标注
            z2 = z2 + 5 * dfScale;
            // The outermost line spans the whole length from 0 to -dl.
            z1 = z2;
            x0 = 0;
            x1 = -dl;
            MarkInter(tf, pEle, x0, z2, x1, z1, null);

            //钢筋中心线
            if (TEleSteelStair.m_pM1s[0] != null)
            {
                x0 = -stepWidthS - dfstepW * (nSteel - 0.5f); //第一根钢筋水平中心投影

                // The tag is placed just inside the last mark on the lower side, and that mark
                // depends on the height test.
                if (height > 2f)
                    z1 = -0.5f * width + 0.2f + 0.15f + 4 * dfScale;
                else
                    z1 = -0.5f * width + 0.2f + 4 * dfScale;
                z2 = zposi2;//第一根钢筋高度
                // Tags are placed at the bar centre with the depth of the first bar, and the
                // returned tag has its leader turned off.
                AddATag(tf, pViewPM, TEleSteelStair.m_pM1s[0], x0, z1, z2, 800).HasLeader = false;
            }

            // Indices 0 and 1 are at the lower end, 2 and 3 at the upper end; the odd index sits
            // by the opposite long edge.
            if (TEleSteelStair.m_pM1s[1] != null)
            {
                x0 = -stepWidthS - dfstepW * (nSteel - 0.5f);
                z1 = 0.5f * width - 0.2f + 4 * dfScale;
                z2 = zposi2;
                AddATag(tf, pViewPM, TEleSteelStair.m_pM1s[1], x0, z1, z2, 800).HasLeader = false;
            }

            if (TEleSteelStair.m_pM1s[2] != null)
            {
                x0 = -dl + stepWidthMin + dfstepW * (nSteel - 0.5f); //第一根钢筋水平中心投影

                if (height > 2f)
                    z1 = -0.5f * width + 0.2f + 0.15f + 4 * dfScale;
                else
                    z1 = -0.5f * width + 0.2f + 4 * dfScale;
                z2 = zposi22;
                AddATag(tf, pViewPM, TEleSteelStair.m_pM1s[2], x0, z1, z2, 800).HasLeader = false;
            }

            if (TEleSteelStair.m_pM1s[3] != null)
            {
                x0 = -dl + stepWidthMin + dfstepW * (nSteel - 0.5f);
                z1 = 0.5f * width - 0.2f + 4 * dfScale;
                z2 = zposi22;
                AddATag(tf, pViewPM, TEleSteelStair.m_pM1s[3], x0, z1, z2, 800).HasLeader = false;
            }

            // The M2 tags sit 4 drawing millimetres outside the lower edge and are shifted 5
            // toward the middle of the flight.
            if (TEleSteelStair.m_pM2s[0] != null)
            {
                x0 = -stepWidthS - dfstepW * (nSteel - 0.5f) + 5 * dfScale;
                z1 = -0.5f * width - 4 * dfScale;
                z2 = zposi2;
                AddATag(tf, pViewPM, TEleSteelStair.m_pM2s[0], x0, z1, z2, 800).HasLeader = false;
            }

            if (TEleSteelStair.m_pM2s[1] != null)
            { 
                x0 = -dl + stepWidthMin + dfstepW * (nSteel - 0.5f) - 5 * dfScale;      //实际位置
                z1 = -0.5f * width - 4 * dfScale;
                z2 = zposi22;
                AddATag(tf, pViewPM, TEleSteelStair.m_pM2s[1], x0, z1, z2, 800).HasLeader = false;
            }

            // Cleared so the canvas no longer points at the plan view.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the front elevation section of the stair with its rebar hidden and places the
        /// height, length and slab thickness dimension chains. Points are given as (x along the
        /// length, y across the width, z height) in instance coordinates and go through tf0f.
        /// </summary>
        public void DrawStairElvationSect(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pPreStair = (FamilyInstance)pEle;

            //准备数据
            float dl = 0;
            float width = 0;
            float height = 0;

            float dlStep = 0.2f;
            float stepHeight = 0.22f;
            float stepWidthF = 1.125f;
            float stepWidthS = 0.5f;
            float stepWidthTh = 0.22f;
            float stepWidthMax = 1.125f;
            float stepWidthMin = 0.5f;
            int nStep = 16;

            float exTop1 = 0.2f;
            float exTop2 = 0.2f;
            float exSideDown = 0.2f;
            float exSideUp = 0.2f;

            if (TGsGlobal.States.GraphGroup.GetPreStairSize(pPreStair.Symbol, ref width, ref height, ref dl) == false)
                return;

            TGsGlobal.States.GraphGroup.GetPreStairStepSize(pPreStair.Symbol, ref nStep, ref dlStep, ref stepHeight, ref stepWidthF, ref stepWidthS,
                                 ref stepWidthTh, ref stepWidthMax, ref stepWidthMin);

            TGsGlobal.States.GraphGroup.GetPreStairHoleSize(pPreStair.Symbol, ref exSideUp, ref exSideDown, ref exTop1, ref exTop2);

            //楼梯投影踏步水平投影高度与宽度
            float dfstepH = (height - stepHeight) / nStep;
            float dfstepW = (dl - stepWidthS - stepWidthMin) / (nStep - 1);

            //楼梯投影倾斜率
            float dfslope = (float)Math.Sqrt(dfstepW * dfstepW + dfstepH * dfstepH);
            // The cosine and sine of the flight angle. Example with dfstepW = dfstepH = 0.2:
            // dfslope is about 0.2828 and both scales are about 0.707.
            float dfstepWSlopeScale = dfstepW / dfslope;
            float dfstepHSlopeScale = dfstepH / dfslope;
            // The vertical depth of a slab whose perpendicular thickness is dlStep:
            // 0.2*0.2828/0.2, about 0.283. C adds one rise, about 0.483, and A turns C minus the
            // landing thickness into a horizontal run, about 0.263.
            float BStepSlopeH = dlStep * dfslope / dfstepW;
            float CStepSlopeW = BStepSlopeH + dfstepH;
            float AStepSlopeH = (CStepSlopeW - stepWidthTh) * dfstepW / dfstepH;

            //剖面图
            string sViewName = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;  //配筋图比例1:20
            sViewName = "正立面图";
            BoundingBoxXYZ bbox = new BoundingBoxXYZ();
            Transform tf0f = pPreStair.GetTransform();
            // The section box looks along the instance Y axis, with instance Z as up and the
            // instance X axis reversed as the box X axis.
            Transform ntf = Transform.Identity;
            ntf.BasisX = new XYZ(-tf0f.BasisX.X, -tf0f.BasisX.Y, -tf0f.BasisX.Z);
            ntf.BasisY = new XYZ(tf0f.BasisZ.X, tf0f.BasisZ.Y, tf0f.BasisZ.Z);
            ntf.BasisZ = new XYZ(tf0f.BasisY.X, tf0f.BasisY.Y, tf0f.BasisY.Z);

            // The box centre is at mid length, a quarter width toward -Y, and mid height.
            float x = -0.5f * dl;
            float y = -0.25f * width;
            float z = 0.5f * height;
            double outX = 0;
            double outY = outX;
            double outZ = outX;
            UserToDevice(x, y, ref outY, ref outZ);
            UserToDevice(z, ref outX);
            XYZ pt1 = new XYZ(outY, outZ, outX);
            if (tf0f != null)
                pt1 = tf0f.OfPoint(pt1);
            ntf.Origin = pt1;
            bbox.Transform = ntf;

            float dfScale = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The half extents add margins of 8 drawing millimetres on length and 5 on width and
            // height. Width goes to box Z and height to box Y, matching the basis swap above.
            UserToDevice(0.5f * dl + 8 * dfScale, 0.25f * width + 5 * dfScale, ref outY, ref outX);
            UserToDevice(0.5f * height + 5 * dfScale, ref outZ);
            bbox.Min = new XYZ(-outY, -outZ, -outX);
            bbox.Max = new XYZ(outY, outZ, outX);
            View pViewEJ = TGsGlobal.States.GraphGroup.FormPartElevationView("楼梯剖面图",
                                                                     sViewName, bbox, true);

            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pViewEJ;
            pViewEJ.DisplayStyle = DisplayStyle.Wireframe;
            Parameter pPara = pViewEJ.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
                pPara.Set("正立面图");

            // The bars in the stair are hidden here, so the elevation shows only the concrete.
            HideEleRebarInView(pEle, pViewEJ);   //隐藏钢筋

            //标注1
            float x0 = -dl - dfScale;   //水平基准线
            // Each call passes a segment and then the same segment offset 6 drawing millimetres
            // outward. Here the offset is toward -x, left of the upper landing.
            float y0 = y;
            float z0, x1, y1, z1;
            x1 = x0;
            y1 = y0;
            z0 = 0;
            z1 = height - stepWidthTh;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0 - 6 * dfScale, y0, z0, x1 - 6 * dfScale, y1, z1, null);
            z0 = z1;
            z1 = height;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0 - 6 * dfScale, y0, z0, x1 - 6 * dfScale, y1, z1, null);
            x0 = -dl - dfScale - 5 * dfScale;
            x1 = x0;
            z0 = 0;
            z1 = height;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0 - 6 * dfScale, y0, z0, x1 - 6 * dfScale, y1, z1, null);
            x0 = dfScale;
            y0 = y;
            x1 = x0;
            y1 = y0;
            z0 = 0;
            z1 = stepHeight;
            // The lower-end chain is offset toward +x: the first step rise, then the remaining
            // rise labelled with rise times nStep.
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * dfScale, y0, z0, x1 + 6 * dfScale, y1, z1, null);
            z0 = z1;
            z1 = height;
            int nwide = TGsGlobal.mTomm(dfstepH);
            String sFormat = nwide.ToString() + "x" + nStep.ToString() + "=" + (nwide * nStep).ToString();
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0 + 6 * dfScale, y0, z0, x1 + 6 * dfScale, y1, z1, sFormat);

            //标注2
            y0 = y;
            y1 = y0;
            z0 = -dfScale;   //竖直基准线
            z1 = z0;
            // The start is where the soffit line reaches the bottom reference line; it runs to the
            // lower end at x 0.
            x0 = -stepWidthS - dfstepW + (stepHeight + dfstepH - BStepSlopeH) * dfstepW / dfstepH; //踏步线
            x1 = 0;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * dfScale, x1, y1, z1 - 6 * dfScale, null);
            z0 = height - stepWidthTh - dfScale;
            z1 = z0;
            x0 = -dl;
            // The upper landing's underside segment runs from -dl to where the soffit meets it, A
            // short of the landing edge.
            x1 = -dl + stepWidthMin - AStepSlopeH;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 - 6 * dfScale, x1, y1, z1 - 6 * dfScale, null);

            y0 = y;
            y1 = y0;
            // The top chain repeats the plan's split: lower landing, flight labelled with going
            // times count, upper landing.
            z0 = height + dfScale;   //竖直基准线
            z1 = z0;

            x0 = 0;   //踏步线
            x1 = -stepWidthS;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 + 6 * dfScale, x1, y1, z1 + 6 * dfScale, null);
            x0 = x1;
            x1 = -dl + stepWidthMin;
            int nStair = TGsGlobal.mTomm(dfstepW);
            sFormat = nStair.ToString() + "x" + (nStep - 1).ToString() + "=" + (nStair * (nStep - 1)).ToString();
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 + 6 * dfScale, x1, y1, z1 + 6 * dfScale, sFormat);
            x0 = x1;
            x1 = -dl;
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1, x0, y0, z0 + 6 * dfScale, x1, y1, z1 + 6 * dfScale, null);

            // Uses the same step index rule as the plan's first bar, with a minimum of 2.
            int nSlope = (int)((dl / 4 - stepWidthS) / dfstepW - 0.001f) + 1;  //第一连线所在踏步位置
            if (nSlope < 2)
                nSlope = 2;

            float zSlope = height - dfstepH * nSlope;
            // Two thirds of dlStep, scaled by 100 and rounded up unless the fraction is 0.1 or
            // less, then converted to a vertical depth. Example: 0.2 gives 14.23, so (int) gives
            // 14, which becomes 0.14 times dfslope/dfstepW.
            float dfstepH1 = (int)(dlStep * 2f / 3f * 1000f / 10f + 0.9f) * 10f / 1000f * dfslope / dfstepW;

            y0 = y;
            y1 = y0;
            // The first thickness mark starts at a point on step nSlope and is pushed 6 drawing
            // millimetres down the flight direction.
            x = -dl + stepWidthMin + dfstepW * (nSlope - 0.5f);
            z = zSlope - 0.5f * (BStepSlopeH + CStepSlopeW) + dfstepH1;
            x1 = x + 6 * dfScale * dfstepWSlopeScale;
            z1 = z - 6 * dfScale * dfstepHSlopeScale;

            float xBottom1 = -dl + stepWidthMin;
            float zBottom1 = height - CStepSlopeW;
            float xBottom2 = -stepWidthS - dfstepW;
            float zBottom2 = stepHeight + dfstepH - BStepSlopeH;
            // The line through (x1,z1) perpendicular to the flight is intersected with the soffit
            // through the two bottom points, and the crossing point is written to x0,z0.
            TGsGlobal.LineCrossPoint(x1, z1, x1 + dfstepHSlopeScale, z1 + dfstepWSlopeScale, xBottom1, zBottom1, xBottom2, zBottom2, ref x0, ref z0);
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1,
                x0 + 6 * dfScale * dfstepWSlopeScale, y0, z0 - 6 * dfScale * dfstepHSlopeScale,
                x1 + 6 * dfScale * dfstepWSlopeScale, y1, z1 - 6 * dfScale * dfstepHSlopeScale, null); //第一处连线

            // The second thickness mark is two steps farther along and three rises lower, nudged 1
            // drawing millimetre up the flight. Its soffit point goes to x1,z1 and its offset
            // points the other way.
            x = -dl + stepWidthMin + dfstepW * (nSlope + 2);
            z = height - dfstepH * (nSlope + 3);
            x0 = x - dfScale * dfstepWSlopeScale;
            z0 = z + dfScale * dfstepHSlopeScale;
            TGsGlobal.LineCrossPoint(x0, z0, x0 + dfstepHSlopeScale, z0 + dfstepWSlopeScale, xBottom1, zBottom1, xBottom2, zBottom2, ref x1, ref z1);
            MarkInter(tf0f, pEle, x0, y0, z0, x1, y1, z1,
                x0 - 6 * dfScale * dfstepWSlopeScale, y0, z0 + 6 * dfScale * dfstepHSlopeScale,
                x1 - 6 * dfScale * dfstepWSlopeScale, y1, z1 + 6 * dfScale * dfstepHSlopeScale, null); //第二处连线

            // The canvas view is cleared once the elevation marks are placed.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
    }
}
