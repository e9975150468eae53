/*
 * Geometry and Revit helpers on TGraphGroup that support drawing rebar and reinforcing walls. A
 * rebar's centerline is fetched as a curve list. It can be checked to hold only lines and arcs and
 * given a local frame whose X axis follows its widest-spanning line. Separately, GetArcParam
 * computes a tangent arc between two 2D segments, and GetSteelLengths reads a rebar's lettered
 * length parameters. Further Revit helpers find a rebar by its comment, name and length text, and
 * replace a named drafting view. SteelBeamWall dispatches a wall instance by family name.
 * FormPartDraftingView expects a transaction held in TGsGlobal.States to be open, because it may
 * commit and restart it.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Plumbing;

using GsNetObjects;
using GsNetTools;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Fits an arc of radius fRadius tangent to the line through (x1,y1)-(x2,y2) and the line
        /// through (x3,y3)-(x4,y4). It returns the centre, the two tangent points and their angles
        /// as TGsGlobal.GetAngle gives them from the centre. It returns false, with every output
        /// zero, when either segment is shorter than 0.001.
        /// </summary>
        public bool GetArcParam(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, float fRadius,
        out float fStartX, out float fStartY, out float fEndX, out float fEndY, out float fCenterX, out float fCenterY, out float fStartAngle, out float fEndAngle
        )
        {
            // All outputs are zeroed first so each out parameter is assigned even on the early
            // false returns.
            fStartX = fStartY = fEndX = fEndY = fCenterX = fCenterY = fStartAngle = fEndAngle = 0;
            float L1 = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
            if (L1 < 0.001f)
                return false;
            // s1 and c1 are the x and y components of the unit direction from point 1 to point 2,
            // not a sine and cosine. Their quarter-turn left, (-c1, s1), is used below as the
            // offset and perpendicular direction.
            float s1 = (x2 - x1) / L1;
            float c1 = (y2 - y1) / L1;

            float L2 = (float)Math.Sqrt((x3 - x4) * (x3 - x4) + (y3 - y4) * (y3 - y4));
            if (L2 < 0.001f)
                return false;
            float s2 = (x4 - x3) / L2;
            float c2 = (y4 - y3) / L2;

            float xx1, yy1, x5, y5;
            // The sign of TGsGlobal.Area for points 1, 2 and 4 picks the centre's side. The first
            // branch offsets both lines by fRadius to the left of their directions, the second to
            // the right.
            if (TGsGlobal.Area(x1, y1, x2, y2, x4, y4) > 0)
            {
                // Example for this branch: segment 1 is (0,0)-(10,0), segment 2 is (10,0)-(10,10)
                // and the radius is 2. That gives s1=1, c1=0, s2=0 and c2=1, so the offset points
                // are (10,2) and (8,0) and the offset lines are y=2 and x=8.
                xx1 = x2 - fRadius * c1;
                yy1 = y2 + fRadius * s1;
                x5 = x3 - fRadius * c2;
                y5 = y3 + fRadius * s2;

                // The centre is where the two offset lines cross, each given by a point and that
                // point plus its segment's unit direction. In the example this is (8,2).
                TGsGlobal.LineCrossPoint(
                    xx1, yy1, xx1 + s1, yy1 + c1,               //第一条边线
                    x5, y5, x5 + s2, y5 + c2,               //第二条边线
                    ref fCenterX, ref fCenterY                    //交点
                );
                // The start tangent point is the foot of the perpendicular from the centre to the
                // first line, found by crossing it with a line along (-c1, s1). In the example it
                // is (8,0), and the end point on the second line comes out as (10,2).
                TGsGlobal.LineCrossPoint(
                    x1, y1, x2, y2,                                                     //第一条边线
                    fCenterX, fCenterY, fCenterX - c1, fCenterY + s1,
                    ref fStartX, ref fStartY                             //交点
                );
                fStartAngle = (float)TGsGlobal.GetAngle(
                    fCenterX, fCenterY,
                    fStartX, fStartY
                    );
                TGsGlobal.LineCrossPoint(
                    x3, y3, x4, y4,                                                     //第二条边线
                    fCenterX, fCenterY, fCenterX - c2, fCenterY + s2,
                    ref fEndX, ref fEndY                             //交点
                );
                fEndAngle = (float)TGsGlobal.GetAngle(
                    fCenterX, fCenterY,
                    fEndX, fEndY
                    );
            }
            else
            {
                // Mirror of the first branch: offsets go to the right, along (c1, -s1) and (c2,
                // -s2), and the centre is found the same way.
                xx1 = x2 + fRadius * c1;
                yy1 = y2 - fRadius * s1;
                x5 = x3 + fRadius * c2;
                y5 = y3 - fRadius * s2;

                TGsGlobal.LineCrossPoint(
                    xx1, yy1, xx1 + s1, yy1 + c1,               //第一条边线
                    x5, y5, x5 + s2, y5 + c2,               //第二条边线
                    ref fCenterX, ref fCenterY                    //交点
                );
                TGsGlobal.LineCrossPoint(
                    x3, y3, x4, y4,                                                     //第二条边线
                    fCenterX, fCenterY, fCenterX - c2, fCenterY + s2,
                    ref fEndX, ref fEndY                             //交点
                );
                // In this branch fStartAngle is taken from the tangent point on the second line
                // and fEndAngle from the one on the first line. fStartX/fStartY still lie on the
                // first line, so the angle pair is ordered opposite to the point pair.
                fStartAngle = (float)TGsGlobal.GetAngle(
                    fCenterX, fCenterY,
                    fEndX, fEndY
                );
                TGsGlobal.LineCrossPoint(
                    x1, y1, x2, y2,                                                     //第一条边线
                    fCenterX, fCenterY, fCenterX - c1, fCenterY + s1,
                    ref fStartX, ref fStartY                             //交点
                );
                fEndAngle = (float)TGsGlobal.GetAngle(
                    fCenterX, fCenterY,
                    fStartX, fStartY
                );
            }
            return true;
        }
        /// <summary>
        /// Reads iNum rebar parameters named by consecutive letters from "A" through
        /// GetDoubleFromELe and converts each with DeviceToUser. List index i holds letter 'A'+i,
        /// so i=2 reads "C". With iNum of zero or less the list stays empty. Above 26 the names
        /// continue past "Z" into the following character codes.
        /// </summary>
        public void GetSteelLengths(Autodesk.Revit.DB.Structure.Rebar pRebar, int iNum, out List<float> pSteelLengths)
        {
            pSteelLengths = new List<float>();
            string name;
            double dValue;
            float fLen = 0;
            for (int i = 0; i < iNum; ++i)
            {
                dValue = 0.0;
                char[] letter = "A".ToCharArray();
                letter[0] = Convert.ToChar(letter[0] + i);
                name = new string(letter);
                GetDoubleFromELe(pRebar, name, ref dValue);
                DeviceToUser(ref fLen, dValue);
                pSteelLengths.Add(fLen);
            }
        }
        //获取曲线的投影转换矩阵(X方向)
        public Autodesk.Revit.DB.Transform GetCurvesProjectTransformForMaxX(List<Autodesk.Revit.DB.Curve> _curves, out int iNum)
        {
            // Builds a frame whose X axis follows one line of the list and whose origin is the
            // centre of the curves' bounding box. iNum receives that line's index. A null or empty
            // list returns null with iNum 0.
            iNum = 0;
            if (_curves == null)
                return null;
            if (_curves.Count <= 0)
                return null;

            double dist = 0;
            double xmin = 0.0, xmax = 0.0;
            Autodesk.Revit.DB.Transform t = null;
            Autodesk.Revit.DB.Transform t2 = null;
            bool bUsed = false;
            int iCurveIndex = 0;
            // Candidate pass: each Line proposes a frame, and the frame whose projected X range
            // over all line endpoints is widest is kept. Ties keep the earlier line because the
            // comparison is strict.
            foreach (Autodesk.Revit.DB.Curve _curve in _curves)
            {
                if (_curve.GetType() == typeof(Autodesk.Revit.DB.Line))
                {
                    Autodesk.Revit.DB.Line _line = _curve as Autodesk.Revit.DB.Line;
                    t2 = null;
                    // The other curves are visited cyclically from the one after the current line.
                    // With 4 curves and iCurveIndex 2 the order is 3, 0, 1, 2, so the line itself
                    // comes last and is skipped as parallel. One subtraction is enough because
                    // kkkk stays below twice the count.
                    for (int i = 0; i < _curves.Count; i++)
                    {
                        int kkkk = iCurveIndex + i + 1;
                        if (kkkk >= _curves.Count)
                        {
                            kkkk -= _curves.Count;
                        }
                        if (_curves[kkkk].GetType() == typeof(Autodesk.Revit.DB.Line))
                        {
                            Autodesk.Revit.DB.Line _line2 = _curves[kkkk] as Autodesk.Revit.DB.Line;
                            // Lines parallel or antiparallel within 0.001 share no plane normal
                            // with this line, so they are passed over.
                            if (_line.Direction.IsAlmostEqualTo(_line2.Direction, 0.001f) || _line.Direction.IsAlmostEqualTo(_line2.Direction.Negate(), 0.001f))
                            {
                                continue;
                            }
                            else
                            {
                                // X runs along this line and Z is normal to both line directions.
                                // Y = Z × X completes a right-handed basis.
                                t2 = Autodesk.Revit.DB.Transform.Identity;
                                t2.BasisX = _line.Direction;
                                t2.BasisZ = t2.BasisX.CrossProduct(_line2.Direction);
                                t2.BasisZ = t2.BasisZ.Normalize();
                                t2.BasisY = t2.BasisZ.CrossProduct(t2.BasisX);
                                break;
                            }
                        }
                        else if (_curves[kkkk].GetType() == typeof(Autodesk.Revit.DB.Arc))
                        {
                            Autodesk.Revit.DB.Arc _arc2 = _curves[kkkk] as Autodesk.Revit.DB.Arc;
                            // An arc ends the search at once, and its normal becomes Z.
                            t2 = Autodesk.Revit.DB.Transform.Identity;
                            t2.BasisX = _line.Direction;
                            t2.BasisZ = _arc2.Normal;
                            t2.BasisZ = t2.BasisZ.Normalize();
                            t2.BasisY = t2.BasisZ.CrossProduct(t2.BasisX);
                            break;
                        }
                    }
                    if (t2 != null)
                    {
                        // Line endpoints are mapped into the candidate frame with its inverse, and
                        // their X range is measured; arcs add nothing to it. bUsed set to true
                        // marks that the range holds no point yet.
                        Autodesk.Revit.DB.Transform tInverse = t2.Inverse;
                        bUsed = true;
                        foreach (Autodesk.Revit.DB.Curve _curve2 in _curves)
                        {
                            if (_curve2.GetType() == typeof(Autodesk.Revit.DB.Line))
                            {
                                Autodesk.Revit.DB.Line _line2 = (_curve2 as Autodesk.Revit.DB.Line);

                                Autodesk.Revit.DB.XYZ _pt = _line2.GetEndPoint(0);
                                _pt = tInverse.OfPoint(_pt);
                                if (bUsed)
                                {
                                    xmin = xmax = _pt.X;
                                    bUsed = false;
                                }
                                else
                                {
                                    if (xmin > _pt.X)
                                        xmin = _pt.X;
                                    if (xmax < _pt.X)
                                        xmax = _pt.X;
                                }

                                _pt = _line2.GetEndPoint(1);
                                _pt = tInverse.OfPoint(_pt);
                                if (xmin > _pt.X)
                                    xmin = _pt.X;
                                if (xmax < _pt.X)
                                    xmax = _pt.X;
                            }
                        }
                        // This always holds here, because the current line's own endpoints were
                        // measured.
                        if (!bUsed)
                        {
                            if (t == null)
                            {
                                t = t2;
                                dist = Math.Abs(xmax - xmin);
                                iNum = iCurveIndex;
                            }
                            else
                            {
                                if (dist < Math.Abs(xmax - xmin))
                                {
                                    dist = Math.Abs(xmax - xmin);
                                    t = t2;
                                    iNum = iCurveIndex;
                                }
                            }
                        }
                    }
                }
                ++iCurveIndex;
            }
            // Fallback for when no line found a partner, such as all lines parallel or no lines at
            // all. Each line builds a frame from its direction and a horizontal perpendicular
            // helper, or (1,0,0) for a vertical line. Without a break, the last line's frame is
            // kept and iNum stays 0.
            if (t == null)
            {
                foreach (Autodesk.Revit.DB.Curve _curve in _curves)
                {
                    if (_curve.GetType() == typeof(Autodesk.Revit.DB.Line))
                    {
                        Autodesk.Revit.DB.Line _line = _curve as Autodesk.Revit.DB.Line;
                        t = Autodesk.Revit.DB.Transform.Identity;
                        t.BasisX = _line.Direction;
                        // For direction (1,0,0) the helper is (0,-1,0), giving Z = (0,0,-1) and Y
                        // = (0,-1,0). For a vertical (0,0,1) the helper (1,0,0) gives Z = (0,1,0)
                        // and Y = (1,0,0).
                        if (Math.Abs(t.BasisX.Y) > 0.001 || Math.Abs(t.BasisX.X) > 0.001)
                            t.BasisZ = t.BasisX.CrossProduct(
                                new Autodesk.Revit.DB.XYZ(
                                    t.BasisX.Y, -t.BasisX.X, 0
                                ));
                        else
                            t.BasisZ = t.BasisX.CrossProduct(
                                new Autodesk.Revit.DB.XYZ(
                                    1, 0, 0
                                ));
                        t.BasisZ = t.BasisZ.Normalize();
                        t.BasisY = t.BasisZ.CrossProduct(t.BasisX);
                    }
                }
            }

            // Origin pass: a model-space axis-aligned box over line endpoints and arc centres
            // only, not arc extents. bUsed restarts it, so xmin and xmax from the candidate pass
            // are overwritten.
            double ymin, ymax, zmin, zmax;
            ymin = 0;
            ymax = 0;
            zmin = 0;
            zmax = 0;
            bUsed = true;
            foreach (Autodesk.Revit.DB.Curve _curve in _curves)
            {
                if (_curve.GetType() == typeof(Autodesk.Revit.DB.Line))
                {
                    Autodesk.Revit.DB.Line _line = _curve as Autodesk.Revit.DB.Line;
                    Autodesk.Revit.DB.XYZ _pt = _line.GetEndPoint(0);
                    if (bUsed)
                    {
                        xmin = xmax = _pt.X;
                        ymin = ymax = _pt.Y;
                        zmin = zmax = _pt.Z;
                        bUsed = false;
                    }
                    else
                    {
                        if (xmin > _pt.X)
                            xmin = _pt.X;
                        if (xmax < _pt.X)
                            xmax = _pt.X;
                        if (ymin > _pt.Y)
                            ymin = _pt.Y;
                        if (ymax < _pt.Y)
                            ymax = _pt.Y;
                        if (zmin > _pt.Z)
                            zmin = _pt.Z;
                        if (zmax < _pt.Z)
                            zmax = _pt.Z;
                    }
                    _pt = _line.GetEndPoint(1);
                    if (xmin > _pt.X)
                        xmin = _pt.X;
                    if (xmax < _pt.X)
                        xmax = _pt.X;
                    if (ymin > _pt.Y)
                        ymin = _pt.Y;
                    if (ymax < _pt.Y)
                        ymax = _pt.Y;
                    if (zmin > _pt.Z)
                        zmin = _pt.Z;
                    if (zmax < _pt.Z)
                        zmax = _pt.Z;
                }
                else if (_curve.GetType() == typeof(Autodesk.Revit.DB.Arc))
                {
                    Autodesk.Revit.DB.Arc _arc = _curve as Autodesk.Revit.DB.Arc;
                    Autodesk.Revit.DB.XYZ _pt = _arc.Center;
                    if (bUsed)
                    {
                        xmin = xmax = _pt.X;
                        ymin = ymax = _pt.Y;
                        zmin = zmax = _pt.Z;
                        bUsed = false;
                    }
                    else
                    {
                        if (xmin > _pt.X)
                            xmin = _pt.X;
                        if (xmax < _pt.X)
                            xmax = _pt.X;
                        if (ymin > _pt.Y)
                            ymin = _pt.Y;
                        if (ymax < _pt.Y)
                            ymax = _pt.Y;
                        if (zmin > _pt.Z)
                            zmin = _pt.Z;
                        if (zmax < _pt.Z)
                            zmax = _pt.Z;
                    }
                }
            }
            // A list with no lines reaches here with t null and gets the identity.
            if (t == null)
            {
                t = Autodesk.Revit.DB.Transform.Identity;
            }
            // If no curve is a Line or Arc the box stays empty and the origin is left as it was.
            if (!bUsed)
            {
                t.Origin = new Autodesk.Revit.DB.XYZ(
                    0.5 * (xmin + xmax), 0.5 * (ymin + ymax), 0.5 * (zmin + zmax)
                );
            }
            return t;
        }
        //是否所有曲线都是Line或者Arc
        public bool IsAllLineAndArc(List<Autodesk.Revit.DB.Curve> _curves)
        {
            // Types are compared exactly, so only Line and Arc objects count. A null or empty list
            // gives false, and the first curve of another type ends the scan.
            if (_curves == null)
                return false;
            if (_curves.Count <= 0)
                return false;
            foreach (Autodesk.Revit.DB.Curve _curve in _curves)
            {
                if (_curve.GetType() != typeof(Autodesk.Revit.DB.Line)
                    && _curve.GetType() != typeof(Autodesk.Revit.DB.Arc))
                    return false;
            }
            return true;
        }
        //获取钢筋多段线
        public void GetRebarCurves(Autodesk.Revit.DB.Structure.Rebar _rebar, out List<Autodesk.Revit.DB.Curve> _curves)
        {
            _curves = new List<Autodesk.Revit.DB.Curve>();
            // Takes bar position 0 without self-intersection adjustment, with hooks and bend radii
            // suppressed and all multiplanar curves included. The curves are copied into a new
            // list owned by the caller.
            IList<Autodesk.Revit.DB.Curve> _curves0 = _rebar.GetCenterlineCurves(false, true, true, MultiplanarOption.IncludeAllMultiplanarCurves, 0);
            foreach (Autodesk.Revit.DB.Curve _curve0 in _curves0)
            {
                _curves.Add(_curve0);
            }
        }
        //根据钢筋特征选择钢筋
        public Autodesk.Revit.DB.Structure.Rebar GetRebar(Autodesk.Revit.DB.FilteredElementCollector collectorRebar, string sSteelNo, string sSteelType, string sSteelDiam, string sSteelLen)
        {
            // Returns the first Rebar in collector order whose "注释" text equals sSteelNo and whose
            // Name contains sSteelType. Its overall-length AsValueString text, formatted in the
            // document's display units, must also equal sSteelLen exactly. It returns null if none
            // matches or any of those three inputs is null.
            if (sSteelNo == null || sSteelType == null || sSteelLen == null)
                return null;
            foreach (Element pEle in collectorRebar.ToElements())
            {
                // The exact type check skips any other element the collector holds.
                if (pEle.GetType() == typeof(Autodesk.Revit.DB.Structure.Rebar))
                {
                    Autodesk.Revit.DB.Structure.Rebar pRebar = (Autodesk.Revit.DB.Structure.Rebar)pEle;
                    Parameter param = pRebar.LookupParameter("注释");
                    if (param != null)
                    {
                        string s = param.AsString();
                        if (s != null && s.Equals(sSteelNo)
                            && pRebar.Name.Contains(sSteelType)
                            )
                        {
                            Parameter param1 = pRebar.get_Parameter(BuiltInParameter.REBAR_SHAPE_PARAM_OVERALL_LENGTH);
                            if (param1 != null)
                            {
                                string s1 = param1.AsValueString();
                                if (sSteelLen.Equals(s1))
                                {
                                    return pRebar;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Deletes every drafting view named sViewName, then creates a new one of the drafting
        /// family type named sViewFamilyTypeName. The new view has no template and takes its scale
        /// from the canvas proportion, truncated by the int cast so that 50.7 becomes 50.
        /// </summary>
        public Autodesk.Revit.DB.View FormPartDraftingView(string sViewFamilyTypeName, string sViewName)
        {//sViewFamilyTypeName:剖面拉伸详图，sViewName:截面图
            Autodesk.Revit.DB.Document doc = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document;
            Autodesk.Revit.DB.ViewDrafting _view = null;
            Autodesk.Revit.DB.FilteredElementCollector viewCollector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            viewCollector.OfClass(typeof(Autodesk.Revit.DB.ViewDrafting));
            foreach (Autodesk.Revit.DB.Element pEle in viewCollector.ToElements())
            {
                if (pEle.Name.Equals(sViewName))
                {
                    _view = pEle as Autodesk.Revit.DB.ViewDrafting;
                    // Revit cannot delete the active view, so another view is activated first when
                    // the one to delete is active.
                    if (doc.ActiveView.Id == _view.Id)
                    {
                        Autodesk.Revit.DB.FilteredElementCollector viewCollector1 = new Autodesk.Revit.DB.FilteredElementCollector(doc);
                        viewCollector1.OfClass(typeof(Autodesk.Revit.DB.ViewPlan));
                        foreach (Autodesk.Revit.DB.Element pEle1 in viewCollector1.ToElements())
                        {
                            Autodesk.Revit.DB.ViewPlan _view2 = pEle1 as Autodesk.Revit.DB.ViewPlan;
                            // The first non-template plan view other than this one is chosen. The
                            // open transaction is committed before ActiveView is set, because the
                            // active view cannot change while a transaction is open. A new
                            // transaction with the saved name is started afterwards, and a failed
                            // switch is caught and ignored.
                            if (!_view2.IsTemplate && _view.Id != _view2.Id)
                            {
                                string sName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                try
                                {
                                    this.m_activeUIDocument.ActiveView = _view2;
                                }
                                catch (Exception e)
                                {
                                    e.Message.ToString();
                                }
                                TGsGlobal.States.Start(sName, false);
                                break;
                            }
                        }
                    }
                    // This delete runs even when no plan view was found to switch to.
                    doc.Delete(_view.Id);
                }
            }
            Autodesk.Revit.DB.ViewFamilyType vft = TGsGlobal.GetDraftingViewFamilyType(doc, sViewFamilyTypeName);
            _view = Autodesk.Revit.DB.ViewDrafting.Create(doc, vft.Id);
            _view.Name = sViewName;
            _view.ViewTemplateId = ElementId.InvalidElementId;
            _view.Scale = (int)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            return _view;
        }
        /// <summary>
        /// Routes a wall to one reinforcement routine by its family name. pEle must be a
        /// FamilyInstance, because the direct cast throws InvalidCastException otherwise.
        /// </summary>
        public void SteelBeamWall(Autodesk.Revit.DB.Element pEle)
        {
            //如果是无洞墙，正常出筋，如果是有洞墙，不正常出筋
            Autodesk.Revit.DB.FamilyInstance pInst = (Autodesk.Revit.DB.FamilyInstance)pEle;
            // The "无洞口" test runs first, so SteelBeamWallForNoHole wins even when the name also
            // holds "洞2", "窗2" or "门2". Names with none of these markers go to
            // SteelBeamWallForOneHole.
            if (pInst.Symbol.Family.Name.Contains("无洞口"))
            {
                this.SteelBeamWallForNoHole(pEle);
            }
            else
            {
                if (pInst.Symbol.Family.Name.Contains("洞2")
                    || pInst.Symbol.Family.Name.Contains("窗2")
                    || pInst.Symbol.Family.Name.Contains("门2")
                    )
                {
                    this.SteelBeamWallForTwoHole(pEle);
                }
                else
                {
                    this.SteelBeamWallForOneHole(pEle);
                }
            }
        }
    }
}
