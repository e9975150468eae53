/*
 * Builds Revit content from this program's own geometry and templates. It creates single rebars
 * from point lists and draws a plan template view and a 3D view for one precast beam. It also
 * turns rebar centerlines into flattened Hermite splines with per-bar radii, and tests pairs of
 * straight bars for clashes. Other methods join non-bearing walls to columns, place portal-frame
 * and roof-truss template copies at a plan point and angle, and detect columns duplicated across
 * adjacent levels. GetRebarSpline returns parallel lists, and CurveIsIntersect takes one curve,
 * radius, spline and control-point list from each side. Most methods work on the document of
 * m_activeUIDocument, reached directly or through TGsGlobal.States.GraphGroup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RebarCoverType = Autodesk.Revit.DB.RebarCoverType;
using GsNetControlLibrary;
using GsNetObjects;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{ /// <summary>
  /// 集合CAD ActiveX对象功能的类 它是CAD GRAPH节点的集合，CAD GRAPH节点也可能是其子类。
  /// </summary>
  public partial class TGraphGroup : TGraph
    {
        #region 功能

        /// <summary>
        /// 根据点列生成线型钢筋
        /// </summary>
        /// <param name="list2">点列2</param>
        /// <param name="pEle">原型特征元素</param>
        /// <param name="doc">文档</param>
        /// <param name="bartype">钢筋类型</param>
        /// <param name="name">构件名称</param>
        /// <param name="sSteelNo">构件编号</param>
        /// <returns>生成的Revit构件</returns>
        public Rebar Create_reber_Bylines(List<XYZ> list2, Element pEle, Document doc, RebarBarType bartype, string name, string sSteelNo = "")
        {
            // Both ends get the same orientation. Because CreateFromCurves below receives null for
            // both hook types, no hooks are attached.
            RebarHookOrientation rebarHookOrientationFirst = RebarHookOrientation.Left;
            RebarHookOrientation rebarHookOrientationEnd = RebarHookOrientation.Left;
            IList<Curve> curve = new List<Curve>();
            int i;
            // Each consecutive pair of points becomes one straight segment, so n points give n-1
            // lines. Line.CreateBound throws when two consecutive points coincide or are too
            // close, so list2 needs at least two distinct points.
            for (i = 0; i < list2.Count - 1; i++)
            {
                Line line1 = Line.CreateBound(list2[i], list2[i + 1]);
                curve.Add(line1);
            }

            // A rebar needs a plane, and the plane is derived from the first segment plus one more
            // point that is not on its line.
            XYZ RealThirdPoint = null;
            bool bIsGetThirdPoint = false;
            // Rebar Need To Define a Plane And need 3 points's coordinary in the plane
            if (list2.Count > 2)
            {
                // v1 is the unit direction of the first segment. It is compared below with the
                // direction from list2[0] to each later point, in both senses.
                XYZ v1 = new XYZ(list2[1].X - list2[0].X, list2[1].Y - list2[0].Y, list2[1].Z - list2[0].Z);
                v1 = v1.Normalize();

                for (i = 2; i < list2.Count; i++)
                {
                    XYZ v2 = new XYZ(list2[i].X - list2[0].X, list2[i].Y - list2[0].Y, list2[i].Z - list2[0].Z);
                    v2 = v2.Normalize();
                    XYZ v3 = new XYZ(list2[0].X - list2[i].X, list2[0].Y - list2[i].Y, list2[0].Z - list2[i].Z);
                    v3 = v3.Normalize();
                    // A point is rejected if it lies on the line of the first segment on either
                    // side of list2[0]. With p0=(0,0,0) and p1=(1,0,0), p=(-3,0,0) gives
                    // v3=(1,0,0)=v1 and is rejected, while p=(1,1,0) is accepted. The tolerance is
                    // 0.001 on unit vectors.
                    if (!v1.IsAlmostEqualTo(v2, 0.001) && !v1.IsAlmostEqualTo(v3, 0.001))
                    {
                        RealThirdPoint = list2[i];
                        bIsGetThirdPoint = true;
                        break;
                    }
                }
            }
            // Only two points, or all points on one line: a third point is made by shifting
            // list2[1] one unit so that the triangle is not degenerate.
            if (!bIsGetThirdPoint)
            {
                RealThirdPoint = list2[1];
                // If the first segment is vertical in plan, the shift is along Y. For example,
                // p0=(0,0,0) and p1=(0,0,3) give a third point (0,1,3) and a plane containing Y.
                // Otherwise the shift is along Z, so p1=(5,0,0) gives (5,0,1), which is a vertical
                // plane through the segment.
                if (Math.Abs(list2[0].X - list2[1].X) < 1e-3 && Math.Abs(list2[0].Y - list2[1].Y) < 1e-3)
                {
                    RealThirdPoint = new XYZ(RealThirdPoint.X, RealThirdPoint.Y + 1, RealThirdPoint.Z);
                }
                else
                {
                    RealThirdPoint = new XYZ(RealThirdPoint.X, RealThirdPoint.Y, RealThirdPoint.Z + 1);
                }
            }
            // wenn 3 points at a line there mus be atleast one Point added thats not on the line
            Plane plane = null;
            // The triangle list2[0], list2[1], third point is closed and contiguous, which lets
            // CurveLoop.GetPlane return its plane. Only the plane's Normal is used afterwards.
            CurveLoop curveLoop = new CurveLoop();
            curveLoop.Append(Line.CreateBound(list2[0], list2[1]));
            curveLoop.Append(Line.CreateBound(list2[1], RealThirdPoint));
            curveLoop.Append(Line.CreateBound(RealThirdPoint, list2[0]));
            plane = curveLoop.GetPlane();

            // The bar is created in the document of m_activeUIDocument with standard style, no
            // hook types, host pEle and the plane normal. The final two flags allow reusing an
            // existing shape or creating a new one.
            Rebar rebar = Rebar.CreateFromCurves(m_activeUIDocument.Document, RebarStyle.Standard, bartype, null, null, pEle, plane.Normal, curve, rebarHookOrientationFirst, rebarHookOrientationEnd, true, true);
            ClearRebarConstraint(rebar);

            if (rebar != null)
            {
                // The parameter is found by its display name, so where no parameter of that name
                // exists, LookupParameter returns null and the number is not written.
                Parameter para = rebar.LookupParameter("注释");//此注释在构建类型属性中对应"标记"
                if (para != null)
                {
                    para.Set(sSteelNo);
                }
                // Forces a single bar rather than a distributed set.
                rebar.GetShapeDrivenAccessor().SetLayoutAsSingle();//单根布置
            }

            return rebar;
        }
        /// <summary>
        /// 生成单构件的梁模板图
        /// </summary>
        /// <param name="pEle">梁图元</param>
        public void DrawBeamTemplate(Element pEle)
        {
            // Only elements whose runtime type is exactly FamilyInstance are drawn; anything else
            // returns without creating a view.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pBeam = (FamilyInstance)pEle;
            float fWidth = 0;
            float fHeigh = 0;
            float fLength = 0;
            // Width, height and length come back in the same units as the drawing coordinates
            // below. If the size lookup fails, no view is created.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamSize(pBeam, ref fWidth, ref fHeigh, ref fLength))
                return;
            // Defaults that GetPreBeamProoveSize may overwrite through its ref parameters; its
            // result is not checked.
            float fPara1 = 0.06f;
            float fPara2 = 0.16f;
            float fPara3 = 0.08f;
            float fPara4 = 0.14f;
            float fSteelBar1_Bottom = 0.06f;
            float fSteelBar1_Side = 0.06f;
            float fSteelBar2_Side = 0.06f;
            TGsGlobal.States.GraphGroup.GetPreBeamProoveSize(pBeam, ref fPara1, ref fPara2, ref fPara3, ref fPara4, ref fSteelBar1_Bottom, ref fSteelBar1_Side, ref fSteelBar2_Side);
            // The transform maps beam-local coordinates to the model. All MarkInter points below
            // are local, centred on the beam, with x from -fLength/2 to +fLength/2 and y from
            // -fWidth/2 to +fWidth/2.
            Transform ts = pBeam.GetTransform();
            //构建平面图
            string stName = "";
            // The canvas proportion is set before ooo is derived from it, so every offset below
            // scales with entry 20 of TGsGlobal.ScaleBar.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = TGsGlobal.ScaleBar[20];
            stName = pBeam.Symbol.Name + "梁模板图";
            // The instance elevation is converted by DeviceToUser into curzx. If the parameter is
            // missing, the view is cut at curzx = 0.
            Parameter par2 = pEle.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);//图元信息中的参照标高
            float curzx = 0;
            if (par2 != null)
            {
                double dLevel = par2.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref curzx, dLevel);
            }
            View pView = TGsGlobal.States.GraphGroup.FormPartPMView("预制梁平面图", stName, pBeam.LevelId, curzx, 2.0f, 1.2f, -1.0f, false);
            pView.DetailLevel = ViewDetailLevel.Medium;
            // The canvas keeps this view only for the rest of this method and is reset to null at
            // the end. An exception in between leaves it set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            Parameter par1 = pView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (par1 != null)
            {
                par1.Set("梁模板图");
            }
            float xsx, xsy, wzx, wzy, x1 = 0;
            x1 = xsy = wzx = wzy = xsx = 0;
            // ooo is a fixed paper distance multiplied by the proportion. For example, a
            // proportion of 100 gives ooo = 0.1 in model terms.
            float ooo = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // The overall length dimension runs under the beam, 2*ooo outside the edge at
            // -fWidth/2.
            xsx = -0.5f * fLength;
            xsy = -0.5f * fWidth - 2 * ooo;
            wzx = 0.5f * fLength;
            wzy = xsy;
            MarkInter(ts, pEle, xsx, xsy, wzx, wzy);
            // The two slots of the static TEleSteelBeam.m_pMJ1s decide whether the upper chain
            // dimension, the end dimension and the tags are drawn. Either slot being non-null is
            // enough.
            if (TEleSteelBeam.m_pMJ1s[0] != null || TEleSteelBeam.m_pMJ1s[1] != null)
            {
                // The end segment is 0.5, capped at 40% of the length so that the middle piece
                // stays positive. With fLength = 1.0 it becomes 0.4; with fLength = 3 it stays
                // 0.5.
                float fSteelBarLength = 0.5f;
                if (fSteelBarLength > fLength * 0.4f)
                {
                    fSteelBarLength = fLength * 0.4f;
                }
                // A three-piece chain along the top edge, from +L/2 to +L/2-s, then to -L/2+s,
                // then to -L/2. Each piece starts where the previous one ended. For L=3 it runs
                // 1.5 → 1.0 → -1.0 → -1.5.
                xsx = 0.5f * fLength;
                xsy = 0.5f * fWidth + 2 * ooo;
                wzx = 0.5f * fLength - fSteelBarLength;
                wzy = xsy;
                MarkInter(ts, pEle, xsx, xsy, wzx, wzy);
                xsx = wzx;
                wzx = -0.5f * fLength + fSteelBarLength;
                MarkInter(ts, pEle, xsx, xsy, wzx, wzy);
                xsx = wzx;
                wzx = -0.5f * fLength;
                MarkInter(ts, pEle, xsx, xsy, wzx, wzy);
                // A vertical dimension just left of the beam end, ooo outside it, from the
                // centreline y=0 to the lower edge, which gives half the width.
                xsx = -0.5f * fLength - ooo;
                xsy = 0;
                wzx = xsx;
                wzy = -0.5f * fWidth;
                MarkInter(ts, pEle, xsx, xsy, wzx, wzy);
                if (TEleSteelBeam.m_pMJ1s[0] != null)
                {
                    // The tag sits at the inner end of the left chain piece, 4*ooo below the beam
                    // edge, so it lies outside the 2*ooo dimension line. Slot 1 is mirrored at
                    // +L/2-s.
                    x1 = -0.5f * fLength + fSteelBarLength;
                    float y1 = -0.5f * fWidth - 4 * ooo; float dw = 0;
                    //根据合适的比例设置其尺寸
                    AddATag(ts, pView, TEleSteelBeam.m_pMJ1s[0], x1, y1, dw, 800);
                }
                if (TEleSteelBeam.m_pMJ1s[1] != null)
                {
                    x1 = 0.5f * fLength - fSteelBarLength;
                    float y1 = -0.5f * fWidth - 4 * ooo; float dw = 0;
                    AddATag(ts, pView, TEleSteelBeam.m_pMJ1s[1], x1, y1, dw, 800);
                }
            }

            // Clears the canvas view so later drawing does not go into this beam's plan.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// 生成单构件的梁三维示意图
        /// </summary>
        /// <param name="pEle">梁图元</param>
        public void Draw3DPreBeam(Element pEle)
        {
            // Same exact-type rule as DrawBeamTemplate: non-FamilyInstance elements get no view.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pBeam = (FamilyInstance)pEle;
         
            //构建3D示意图
            string stName = "";
            stName = pBeam.Symbol.Name + "梁三维示意图";
            // The view is created under a name that includes the symbol name and uses the same
            // scale entry as the plan template.
            View3D pView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, stName);
            pView.Scale = TGsGlobal.ScaleBar[20]; ;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.FlatColors;
            SetSteelShowIn3DView(pEle, pView);

            // After creation, VIEW_NAME is overwritten with the fixed text, replacing the
            // symbol-specific name.
            Parameter par1 = pView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (par1 != null)
            {
                par1.Set("梁三维示意图");
            }
            
        }


        /// <summary>
        /// 消除由于在在混凝土族创建钢筋的保护层产生的误差
        /// </summary>
        public void ZeroConcreteProtect(Document doc)
        {
            // Every RebarCoverType in doc is set to zero cover. This affects every host that uses
            // those cover types, not only the current family.
            FilteredElementCollector collector = new FilteredElementCollector(doc).OfClass(typeof(RebarCoverType));
            IList<Element> elems = collector.ToElements();
            foreach (Element pEle in elems)
            {
                (pEle as RebarCoverType).CoverDistance = 0;
            }
        }

        /// <summary>
        /// 得到rebars中所有钢筋的样条曲线,注意该方法不考虑钢筋脱离剖切面的问题，第四个参数控制点的z值固定为0了，会造成问题！
        /// </summary>
        /// <param name="rebars"></param>
        /// <param name="curvess"></param>
        /// <param name="spliness"></param>
        /// <param name="radiuss"></param>
        public static void GetRebarSpline(IList<Element> rebars, out List<List<Curve>> curvess, out List<List<HermiteSpline>> spliness, out List<double> radiuss, out List<List<List<XYZ>>> controlPointsss)
        {
            // The four outputs are parallel: entry k belongs to the k-th element of rebars. Inside
            // each entry, index j refers to the same kept centerline segment in curvess, spliness
            // and controlPointsss.
            curvess = new List<List<Curve>>();
            spliness = new List<List<HermiteSpline>>();
            radiuss = new List<double>();
            controlPointsss = new List<List<List<XYZ>>>();
            // delta is 1 mm in internal units. xyz1 and xyz2 shift the mid and end sample points
            // by 1 mm and 2 mm in X and Y only.
            double delta = RevitUnitConvert.CovertToAPI(1, Autodesk.Revit.DB.DisplayUnitType.DUT_MILLIMETERS);
            double delta2 = delta * 2;
            XYZ xyz1 = new XYZ(delta, delta, 0);
            XYZ xyz2 = new XYZ(delta2, delta2, 0);
            foreach (Element rebar in rebars)
            {
                #region 在每一个钢筋节点上收集曲线、样条曲线、半径
                List<Curve> ncurves = new List<Curve>();
                List<HermiteSpline> nsplines = new List<HermiteSpline>();
                List<List<XYZ>> ncontrolPointss = new List<List<XYZ>>();
                // Each element must be a Rebar with a 钢筋直径 parameter. Otherwise rb or the
                // parameter is null, and the calls below throw.
                Rebar rb = rebar as Rebar;
                IList<Curve> curves = null;
                // Centerline curves are taken without adjustments, including all multiplanar
                // curves, for bar position 0 only.
                curves = rb.GetCenterlineCurves(false, false, false, MultiplanarOption.IncludeAllMultiplanarCurves, 0);
                // The radius is half the bar diameter, stored once per rebar.
                double r = rebar.LookupParameter("钢筋直径").AsDouble() * 0.5;

                #endregion
                // Hook ids at end 0 and end 1. A hook at either end causes the first or last
                // centerline curve to be skipped. For example, with 5 curves and both hooks,
                // indices 1 to 3 are kept.
                ElementId hookidBegin = (rebar as Rebar).GetHookTypeId(0);
                ElementId hookidEnd = (rebar as Rebar).GetHookTypeId(1);
                #region 得到样条曲线实例
                int i = 0;
                int c = curves.Count();

                foreach (Curve curve in curves)
                {
                    // The start test comes first, so a single-curve bar with a start hook is
                    // skipped by this branch.
                    if (i == 0 && (hookidBegin != ElementId.InvalidElementId))
                    {
                        ++i;
                        continue;
                    }
                    if (i == c - 1 && (hookidEnd != ElementId.InvalidElementId))
                    {
                        ++i;
                        continue;
                    }
                    XYZ P1rfirst = curve.Evaluate(0, true);
                    double minDitance = curve.Project(P1rfirst).XYZPoint.DistanceTo(P1rfirst);
                    //只防内侧，防止无穷多交点
                    XYZ P1rmedian = curve.Evaluate(0.5, true) + xyz1;
                    double newDitance = curve.Project(P1rmedian).XYZPoint.DistanceTo(P1rmedian);
                    if (minDitance > newDitance)
                    {
                        minDitance = newDitance;
                    }
                    XYZ P1rlast = curve.Evaluate(1.0, true) + xyz2;
                    newDitance = curve.Project(P1rlast).XYZPoint.DistanceTo(P1rlast);
                    if (minDitance > newDitance)
                    {
                        minDitance = newDitance;
                    }

                    // The spline is built from copies flattened to z=0, sorted by X and created as
                    // non-periodic. Its point order can therefore differ from the curve's
                    // direction.
                    List<XYZ> controlPoints = new List<XYZ> { new XYZ(P1rfirst.X, P1rfirst.Y, 0), new XYZ(P1rmedian.X, P1rmedian.Y, 0), new XYZ(P1rlast.X, P1rlast.Y, 0) };
                    //sort按x坐标排序，生成样条最基础，如直接用桩生成样条的话，要保证按桩顺序添加，而且相邻点间的级之间不能相差太大。
                    controlPoints.Sort((a, b) => { return a.X.CompareTo(b.X); });
                    HermiteSpline spline = HermiteSpline.Create(controlPoints, false);
                    nsplines.Add(spline);
                    // Only kept curves are added, and at the same time as their spline, so
                    // ncurves[j] and nsplines[j] stay aligned.
                    ncurves.Add(curve);
                    #region 添加样条曲线的控制点，以供参考
                    // The stored control points keep their Z and the first, mid, last order. They
                    // do not follow the sorted order used for the spline.
                    List<XYZ> sepcontrolPoints = new List<XYZ> { P1rfirst, P1rmedian, P1rlast };
                    ncontrolPointss.Add(sepcontrolPoints);
                    #endregion
                    ++i;
                }

                #endregion

                #region 添加样条
                curvess.Add(ncurves);
                spliness.Add(nsplines);
                // One radius per rebar, appended even when every curve of that rebar was skipped.
                radiuss.Add(r);
                #endregion
                #region 添加样条曲线的控制点，以供参考
                controlPointsss.Add(ncontrolPointss);
                #endregion
            }
        }

        /// <summary>
        /// 判断两个曲线是否相交，相交的话返回true
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="spline1"></param>
        /// <param name="curve2"></param>
        /// <param name="spline2"></param>
        /// <returns></returns>
        public static bool CurveIsIntersect(Curve curve1, double radius1, HermiteSpline spline1, List<XYZ> controlPoints1, Curve curve2, double radius2, HermiteSpline spline2, List<XYZ> controlPoints2, double precsion)
        {
            #region 如果两个曲线都是直线那么特殊处理
            // Only the case of two straight lines is evaluated. Any other pair returns false, and
            // the spline and control-point arguments are not read.
            if (curve1 is Line && curve2 is Line)
            {
                Line line1 = curve1 as Line;
                Line line2 = curve2 as Line;
                XYZ s1 = line1.GetEndPoint(0);
                XYZ e1 = line1.GetEndPoint(1);
                XYZ s2 = line2.GetEndPoint(0);
                XYZ e2 = line2.GetEndPoint(1);
                XYZ mp1, mp2;
                double d;
                // d is the closest distance between the two finite segments, as returned in its
                // out parameter.
                CyriLin.GetTwoLineSegClosestPoint(s1, e1, s2, e2, out mp1, out mp2, out d);
                // Bars clash when their surfaces overlap by more than precsion. With r1=r2=0.03
                // and precsion 0.005, d=0.05 clashes because 0.05 < 0.055, while d=0.058 does not.
                if (d < (radius1 + radius2) - precsion)
                {
                    return true;
                }
                return false;
            }
            #endregion
            return false;
        }

        /// <summary>
        /// 设置同剖面下墙、柱之间的剪切
        /// </summary>
        /// <param name="pEle"></param>
        public void SetColCutArchWall(Element pEle)
        {
            // Collects every element whose solid geometry intersects pEle, then keeps only exact
            // Wall instances marked non-bearing.
            FilteredElementCollector collector_Wall = new FilteredElementCollector(m_activeUIDocument.Document);
            ElementIntersectsElementFilter filter1 = new ElementIntersectsElementFilter(pEle);
            IList<Element> elems = collector_Wall.WherePasses(filter1).ToElements();
            foreach (Element pElle in elems)
            {
                if (pElle.GetType() == typeof(Wall))
                {
                    Parameter para = (pElle as Wall).get_Parameter(BuiltInParameter.STRUCTURAL_ROLE_PROPERTY);
                    if (para != null && para.AsInteger() == (int)StructuralWallUsage.NonBearing)
                    {
                        // After joining, the order is switched if needed so that pEle always cuts
                        // the wall, not the reverse.
                        JoinGeometryUtils.JoinGeometry(m_activeUIDocument.Document, pEle, pElle);
                        if (!JoinGeometryUtils.IsCuttingElementInJoin(m_activeUIDocument.Document, pEle, pElle))
                        {
                            JoinGeometryUtils.SwitchJoinOrder(m_activeUIDocument.Document, pEle, pElle);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 连接新生成的建筑墙和柱子,在装配阶段生成
        /// </summary>
        /// <param name="uplevel"></param>
        public void LinkNewColumnAndArchWall(Level uplevel)
        {
            // Runs only when the column list exists and has at least one node, which makes the
            // do-while below well defined.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                // A document without any non-bearing wall returns early, before the regeneration
                // and the per-column intersection searches.
                bool bIsHasExternewArchWall = false;
                FilteredElementCollector collector_Wall = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                collector_Wall.OfClass(typeof(Wall)).OfCategory(BuiltInCategory.OST_Walls);
                foreach (var pEle in collector_Wall)
                {
                    Parameter para = (pEle as Wall).get_Parameter(BuiltInParameter.STRUCTURAL_ROLE_PROPERTY);
                    if (para != null && para.AsInteger() == (int)StructuralWallUsage.NonBearing)
                    {
                        bIsHasExternewArchWall = true;
                        break;
                    }
                }
                if (!bIsHasExternewArchWall)
                    return;
                // Regeneration makes the geometry of newly created walls and columns current
                // before the intersection filter in SetColCutArchWall runs.
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Regenerate();
                TLinkedListNode<TGraph> node;
                node = m_pColHead.First;
                // Walks the list from First through Next until null. Only nodes on uplevel whose
                // flag is COLUMN are joined.
                do//同剖面去找柱图元，草图线段节点(TGraph的子类)中是框架柱（修改类型之前已把栏杆柱之外的柱子都存到了链表中）
                {
                    if (node.Value.IsLayerGraph(uplevel) && node.Value.m_chFlag == (int)TileFlagValue.COLUMN)
                    {
                        SetColCutArchWall(node.Value.m_ele);
                    }
                    node = node.Next;
                } while (node != null);
            }
        }
        /// <summary>
        /// 生成刚架单构件的装配图
        /// </summary>
        /// <param name="x">定位点坐标</param>
        /// <param name="y">定位点坐标</param>
        /// <param name="pDownLevel">起始标高</param>
        /// <param name="pUpLevel">尽端标高</param>
        /// <param name="cSetGJParam">刚架参数，含绕z轴旋转的角度</param>
        /// <param name="cGJTemplate">刚架模板</param>
        public void SetGJ(float x, float y, Level pDownLevel, Level pUpLevel, CSetGJParam cSetGJParam, CGJTemplate cGJTemplate)
        {
            // The base point's Z is the down level's elevation converted through DeviceToUser.
            float faDevice = 0.0f;//距离绝对坐标系中的值
            DeviceToUser(ref faDevice, pDownLevel.Elevation);
            CDouble3DPoint BasePoint = new CDouble3DPoint(x, y, faDevice);

            //根据输入角度移动定位点位置,调整后的绘制点生成范围
            CDouble3DPoint cBeginPoint = new CDouble3DPoint(0, 0, 0);
            //在指定位置生成一个模板副本
            CGJTemplate pTempNewTmplate = (CGJTemplate)cGJTemplate.CloneTemplate();
            // All changes are made to a copy, so the caller's template stays as it was. The int
            // casts compare two different enum types by value.
            pTempNewTmplate.FormMemberInfo();
            if ((int)cSetGJParam.m_eOutColumnAlign == (int)TCorridorType.EDGECENTERTOAXIS)
            {
                pTempNewTmplate.ModEdgeColCenterToAxis();
            }

            //变换生成的副本
            pTempNewTmplate.TransfromBar(BasePoint, cSetGJParam.m_fAngle);

            //绘制样板构件
            float faMaxX = 0, faMaxY = 0, faMinX = 0, faMinY = 0;
            faMinY = faMinX = faMaxY = faMaxX = 0.0f;
            CDouble3DPoint cMinPoint, cMaxPoint;
            // GetRange gives the template's min and max corners. Each corner is rotated by the
            // angle about the origin around Z and then moved by BasePoint, so only these two
            // corners, not a full box, are carried into plan coordinates.
            pTempNewTmplate.GetRange(out cMinPoint, out cMaxPoint);

            //旋转生成的副本，求的生成后的最新坐标
            cMinPoint.RotateBy(cSetGJParam.m_fAngle, cBeginPoint, CVectDouble3D.BasisZ);
            cMinPoint += BasePoint;
            cMaxPoint.RotateBy(cSetGJParam.m_fAngle, cBeginPoint, CVectDouble3D.BasisZ);
            cMaxPoint += BasePoint;

            // For example, angle 0, range (0,0)-(10,2) and base (100,50) give min (100,50) and max
            // (110,52).
            faMinX = (float)cMinPoint.x; faMinY = (float)cMinPoint.y; faMaxX = (float)cMaxPoint.x; faMaxY = (float)cMaxPoint.y; 
            #region 删除原图元

            // A four-corner band: each corner is moved 0.5 to either side along (sin a, -cos a).
            // At angle 0, min (100,50) gives Tc0 (100,49.5) and Tc3 (100,50.5), and max (110,52)
            // gives Tc1 (110,51.5) and Tc2 (110,52.5).
            short tn = 4;
            TCoord[] Tc = new TCoord[tn];
            Tc[0].x = faMinX + 0.5f * (float)Math.Sin(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[0].y = faMinY - 0.5f * (float)Math.Cos(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[3].x = faMinX - 0.5f * (float)Math.Sin(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[3].y = faMinY + 0.5f * (float)Math.Cos(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[1].x = faMaxX + 0.5f * (float)Math.Sin(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[1].y = faMaxY - 0.5f * (float)Math.Cos(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[2].x = faMaxX - 0.5f * (float)Math.Sin(cSetGJParam.m_fAngle * Math.PI / 180);
            Tc[2].y = faMaxY + 0.5f * (float)Math.Cos(cSetGJParam.m_fAngle * Math.PI / 180);
            // DelOldMember runs before CreateRevitMember, so the members created at the end are
            // not yet in the document when it runs.
            DelOldMember(pUpLevel, tn, Tc);//分别生成不同标高的图元，故此处可最后生成梁，两者顺序无所谓，其他生成影响此生成的由于用的同一个对话框故需此处先生成。
            #endregion
            ModifyWorkNameForGJ(cSetGJParam.m_fAngle);

            string viewname = "刚架立面图";
            //根据实参判断轴线
            float centerx = 0.5f * (faMinX + faMaxX), centery = 0.5f * (faMinY + faMaxY); float curr0_360 = TGsGlobal.GetAngle(faMinX, faMinY, faMaxX, faMaxY);
            Autodesk.Revit.DB.Grid pGrid = OnAxis(centerx, centery, curr0_360);
            if (pGrid != null)
            {
                viewname = viewname + "-" + pGrid.Name + "轴";
            }
            //生成各个分类
            pTempNewTmplate.CreateRevitMember(pDownLevel,pUpLevel);
        }

        /// <summary>
        /// 生成屋架单构件的装配图
        /// </summary>
        /// <param name="x">定位点坐标</param>
        /// <param name="y">定位点坐标</param>
        /// <param name="pUpLevel">尽端标高</param>
        /// <param name="cSetPMHJParam">屋架参数，含绕z轴顺时针转角度，范围[0,360]</param>
        /// <param name="cPMHJTemplate">屋架模板</param>
        public void SetPMHJ(float x, float y, Level pUpLevel, CSetPMHJParam cSetPMHJParam, CPmHjTemplate cPMHJTemplate)
        {
            float faDevice = 0.0f;//距离绝对坐标系中的值
            // Unlike SetGJ, the base Z comes from the up level's elevation, and no
            // column-alignment adjustment is applied.
            DeviceToUser(ref faDevice, pUpLevel.Elevation);

            CDouble3DPoint BasePoint = new CDouble3DPoint(x, y, faDevice);

            //根据输入角度移动定位点位置,调整后的绘制点生成范围
            CDouble3DPoint cBeginPoint = new CDouble3DPoint(cPMHJTemplate.m_cTempBasePoint.x, cPMHJTemplate.m_cTempBasePoint.y, cPMHJTemplate.m_cTempBasePoint.z);
            //在指定位置生成一个模板副本
            CPmHjTemplate cpTempNewTmplate = (CPmHjTemplate)cPMHJTemplate.CloneTemplate();
            cpTempNewTmplate.FormMemberInfo();

            //变换生成的副本
            cpTempNewTmplate.TransfromBar(BasePoint, cSetPMHJParam.m_fAngle);

            //绘制样板构件
            float faMaxX = 0, faMaxY = 0, faMinX = 0, faMinY = 0;
            CDouble3DPoint cMinPoint, cMaxPoint;
            cpTempNewTmplate.GetRange(out cMinPoint, out cMaxPoint);

            //旋转生成的副本，求的生成后的最新坐标
            cMinPoint.RotateBy(cSetPMHJParam.m_fAngle, cBeginPoint, CVectDouble3D.BasisZ);
            cMinPoint += BasePoint;
            cMaxPoint.RotateBy(cSetPMHJParam.m_fAngle, cBeginPoint, CVectDouble3D.BasisZ);
            cMaxPoint += BasePoint;
            // Rotation about m_cTempBasePoint followed by adding BasePoint gives the corners in
            // plan coordinates. For angle 0 they are the range corners shifted by BasePoint.
            faMinX = (float)cMinPoint.x; faMinY = (float)cMinPoint.y; faMaxX = (float)cMaxPoint.x; faMaxY = (float)cMaxPoint.y;

            short tn = 4;
            TCoord[] Tc = new TCoord[tn];
            Tc[0].x = faMinX + 0.5f * (float)Math.Sin(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[0].y = faMinY - 0.5f * (float)Math.Cos(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[3].x = faMinX - 0.5f * (float)Math.Sin(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[3].y = faMinY + 0.5f * (float)Math.Cos(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[1].x = faMaxX + 0.5f * (float)Math.Sin(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[1].y = faMaxY - 0.5f * (float)Math.Cos(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[2].x = faMaxX - 0.5f * (float)Math.Sin(cSetPMHJParam.m_fAngle * Math.PI / 180);
            Tc[2].y = faMaxY + 0.5f * (float)Math.Cos(cSetPMHJParam.m_fAngle * Math.PI / 180);

            //生成各个分类
            cpTempNewTmplate.CreateRevitMember(pUpLevel);
        }

        /// <summary>
        /// 判断钢架柱另一断是否有重合的柱子，针对尽端是同一条线
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="z1"></param>
        /// <param name="x2"></param>
        /// <param name="y2"></param>
        /// <param name="z2"></param>
        /// <param name="pDownLevel"></param>
        /// <param name="pUpLevel"></param>
        /// <param name="collectorCol"></param>
        /// <returns></returns>
        public bool JudgeColOverlap(float x1, float y1, float z1, float x2, float y2, float z2, Level pDownLevel, Level pUpLevel, FilteredElementCollector collectorCol)
        {
            //转化为内部单位
            double x1Rev = 0, x2Rev = 0, y1Rev = 0, y2Rev = 0, z1Rev = 0, z2Rev = 0, disRev = 0.001;
            // Endpoints and the tolerance are converted to internal units. The initial disRev of
            // 0.001 is replaced by the converted 0.11.
            UserToDevice(x1, y1, ref x1Rev, ref y1Rev);
            UserToDevice(z1, ref z1Rev);
            UserToDevice(x2, y2, ref x2Rev, ref y2Rev);
            UserToDevice(z2, ref z2Rev);
            UserToDevice(0.11f, ref disRev);

            XYZ pBasePoint1 = XYZ.Zero;
            XYZ pBasePoint2 = XYZ.Zero;
            // Only exact FamilyInstance elements whose structural type is Column are checked.
            foreach (Element pEle in collectorCol.ToElements())
            {
                if (pEle.GetType() == typeof(FamilyInstance) && (pEle as FamilyInstance).StructuralType == StructuralType.Column)
                {
                    Level plevel = null;
                    Level plevel2 = null;

                    // Base and top levels are read from the column's parameters. A missing
                    // parameter or a non-Level id leaves that level null.
                    Parameter para = pEle.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                    if (para != null)
                    {
                        plevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para.AsElementId()) as Level;
                    }
                    Parameter para2 = pEle.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    if (para2 != null)
                    {
                        plevel2 = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(para2.AsElementId()) as Level;
                    }
                    // && binds tighter than ||, so a column matches if it starts at pUpLevel or
                    // ends at pDownLevel, meaning it sits directly above or below the given span.
                    if (plevel != null && plevel.Id == pUpLevel.Id || plevel2 != null && plevel2.Id == pDownLevel.Id)
                    {
                        //得到其首尾两点
                        if (GetColTwoEnds(pEle, ref pBasePoint1, ref pBasePoint2))
                        {
                            // Each coordinate must be within disRev on its own axis, which is a
                            // box test rather than a distance test. Both end orders are accepted,
                            // and the first match returns true.
                            if (Math.Abs(pBasePoint1.X - x1Rev) < disRev && Math.Abs(pBasePoint1.Y - y1Rev) < disRev && Math.Abs(pBasePoint1.Z - z1Rev) < disRev && Math.Abs(pBasePoint2.X - x2Rev) < disRev && Math.Abs(pBasePoint2.Y - y2Rev) < disRev && Math.Abs(pBasePoint2.Z - z2Rev) < disRev)
                            {
                                return true;
                            }
                            else if (Math.Abs(pBasePoint2.X - x1Rev) < disRev && Math.Abs(pBasePoint2.Y - y1Rev) < disRev && Math.Abs(pBasePoint2.Z - z1Rev) < disRev && Math.Abs(pBasePoint1.X - x2Rev) < disRev && Math.Abs(pBasePoint1.Y - y2Rev) < disRev && Math.Abs(pBasePoint1.Z - z2Rev) < disRev)
                            {
                                return true;

                            }
                        }
                    }


                }
            }

            // No column matched in either orientation.
            return false;
        }
        #endregion

    }
}
