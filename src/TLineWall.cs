/*
 * Models one straight Revit wall in the program's own user coordinates, converting to and from
 * Revit's device units through the shared TGsGlobal.States.GraphGroup. GetParamFromElement reads
 * the wall's location line, levels and offsets into two top points (m_cUpCoord1/2) and two bottom
 * points (m_cDownCoord1/2) that share x and y. The hit tests, crossing searches, rectangle capture
 * and axis matching work only from the top points' x and y plus the width from GetB. The editing
 * methods (splitting, cutting an opening, reversing, merging, moving, re-heighting) change Revit
 * elements through GraphGroup helpers and the active document, and move the wall's load list
 * through GraphGroup's shared parameters. Pieces made by a split are registered in
 * GraphGroup.m_pWallHead, and crossing results are appended to GraphGroup.m_pCrossHead, so both
 * lists are state shared with the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;
using Size = System.Windows.Size;
using Path = System.Windows.Shapes.Path;
using Newtonsoft.Json;
using System.Drawing;
using Binding = System.Windows.Data.Binding;
using RadioButton = System.Windows.Controls.RadioButton;
using Image = System.Windows.Controls.Image;
using GsNetControlLibrary;
using Window = System.Windows.Window;
using System.Windows.Media.TextFormatting;

namespace PrivoNia
{
    /// <summary>
    /// A straight wall whose geometry lives in four 3D points: end 1 and end 2 on the top edge, and
    /// end 1 and end 2 on the bottom edge. In every method here the matching top and bottom points
    /// have the same x and y and differ only in z. The base class supplies the Revit element m_ele,
    /// the cached levels, the width and height fields, the end members m_pCB1/m_pCB2, the design
    /// properties and the load list.
    /// </summary>
    public class TLineWall : TWall
    {
        public TLineWall()
            : base() // 必须放在构造函数的开头
        {

        }
        ~TLineWall()
        {

        }
        
        /// <summary>
        /// 从构建元素中获取坐标及参数
        /// </summary>
        /// <param name="pDoc"></param>
        /// <returns></returns>
        public override bool GetParamFromElement(Document pDoc = null)
        {
            // The element is cast to a Revit Wall and its parameters are read directly. Both
            // levels are looked up in the active UI document held by GraphGroup.
            Autodesk.Revit.DB.Wall pWall = m_ele as Autodesk.Revit.DB.Wall;

            // z1 and z2 are the base and top offsets in Revit units. A parameter that is missing
            // leaves its offset at 0.
            double z1, z2;

            z1 = 0;
            Parameter pPar = pWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
            if (pPar != null)
            {
                z1 = pPar.AsDouble(); // 构件底标高偏移 WALL_BASE_OFFSET
            }

            z2 = 0;
            pPar = pWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
            if (pPar != null)
            {
                z2 = pPar.AsDouble(); // 构件顶标高偏移 WALL_TOP_OFFSET
            }

            // Both cached levels are cleared before any lookup, so a failed lookup never leaves a
            // level from an earlier read. A base constraint id that does not resolve to a Level
            // returns false before any coordinate is written.
            double fBottomElevation = 0;
            pPar = pWall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            m_pTopLevel = null;
            m_pBottomLevel = null;
            if (pPar != null)
            {
                Autodesk.Revit.DB.Level pLevel=TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar.AsElementId()) as Level;
                if (pLevel != null)
                {
                    fBottomElevation = pLevel.Elevation;  // 构件底标高 WALL_BASE_CONSTRAINT
                    m_pBottomLevel = pLevel;
                }
                else
                {
                    return false;
                }
            }


            double fTopElevation = 0;
            // WALL_HEIGHT_TYPE holds the id of the top constraint level. When that id resolves to
            // no Level, the method returns false, the coordinates keep their previous values, and
            // m_pTopLevel stays null.
            pPar = pWall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
            if (pPar != null)
            {
                Autodesk.Revit.DB.Level pLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar.AsElementId()) as Autodesk.Revit.DB.Level;
                if (pLevel != null)
                {
                    fTopElevation = pLevel.Elevation; // 构件项标高 WALL_HEIGHT_TYPE
                    m_pTopLevel = pLevel;
                }
                else
                {
                    return false;
                }
            }

            // Each absolute height is a level elevation plus its offset. For example, a top level
            // at 10.0 with a top offset of -1.0 gives dTop 9.0, and a base level at 0.0 with a
            // base offset of 0.5 gives dDown 0.5. Both are still in Revit units here.
            double dTop = fTopElevation + z2;
            double dDown = fBottomElevation + z1;
            bool bOk = false;


            // 定位线是直线
            LocationCurve locationCurve = pWall.Location as LocationCurve;
            // Only a location curve that is a Line produces coordinates. An arc wall, or a wall
            // with no location curve, leaves bOk false, and the message box below then fires.
            if (locationCurve != null)
            {
                Line line = locationCurve.Curve as Line;
                if (line != null)//如果墙不是弧形
                {
                    XYZ pStart = line.GetEndPoint(0);
                    XYZ pEnd = line.GetEndPoint(1);

                    bOk = true;


                    float x, y, zTop, zDown, x3, y3;
                    x = x3 = y = y3 = zTop = zDown = 0;

                    // The two-value DeviceToUser overload converts plan x,y from Revit to user
                    // units. The one-value overload converts a single height, so zTop and zDown
                    // are converted separately from the end points.
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref x, ref y, pStart.X, pStart.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref zTop, dTop);
                    
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref x3, ref y3, pEnd.X, pEnd.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref zDown, dDown);

                    // Both top points take zTop and both bottom points take zDown, so the stored
                    // top and bottom edges are always level. The x and y from each Revit end point
                    // are copied into its top and bottom coordinate alike.
                    m_cUpCoord1.x = x;
                    m_cUpCoord1.y = y;
                    m_cUpCoord1.z = zTop;


                    m_cUpCoord2.x = x3;
                    m_cUpCoord2.y = y3;
                    m_cUpCoord2.z = zTop;


                    m_cDownCoord1.x = x;
                    m_cDownCoord1.y = y;
                    m_cDownCoord1.z = zDown;

                    m_cDownCoord2.x = x3;
                    m_cDownCoord2.y = y3;
                    m_cDownCoord2.z = zDown;

                }
            }

            // A failure only shows a message. GetBHFromEle still runs after it, so m_fB and m_fH
            // are refreshed even when the coordinates were not.
            if (!bOk)
            {
                System.Windows.Forms.MessageBox.Show("GetParamFromElement中直墙没有找到端点坐标!");
            }
            GetBHFromEle(ref m_fB,ref m_fH);
            return bOk;
        }
        /// <summary>
        /// 位于墙内
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override bool NearInnerpoint(float x, float y,float fErrB=0.21f)
        {
            // The tolerance is the larger of fErrB and the wall width plus 0.001. With the default
            // 0.21 and a width of 0.2, 0.201 is under 0.21, so 0.21 is used. With a width of 0.3,
            // the tolerance is 0.301.
            float X, Y, fWide;
            X = Y = 0;
            float fErrorB;
             fWide = GetB() + 0.001f;
            if (fWide < fErrB)
            {
                fErrorB = fErrB;
            }
            else
            {
                fErrorB = fWide;
            }
            // The test uses an axis-aligned square of half-size fErrorB around each top end point,
            // not a circle. The span between the ends is not tested here.
            if ((Math.Abs(x - m_cUpCoord1.x) <= fErrorB && Math.Abs(y - m_cUpCoord1.y) <= fErrorB) ||
                (Math.Abs(x - m_cUpCoord2.x) <= fErrorB && Math.Abs(y - m_cUpCoord2.y) <= fErrorB))
            {
                return true;
            }
            // When neither end is near, the point counts as inside only if one of the attached end
            // members reports it on its own graph. A null end member is skipped.
            if (m_pCB1 != null)
            {
                if (m_pCB1.OnGraph(x, y)) return true;
            }
            if (m_pCB2 != null)
            {
                if (m_pCB2.OnGraph(x, y)) return true;
            }
            return false;
        }

        /// <summary>
        /// 计算两点是否与构件相交
        /// </summary>
        /// <param name="xx1"></param>
        /// <param name="yy1"></param>
        /// <param name="xx2"></param>
        /// <param name="yy2"></param>
        /// <returns></returns>
        public override bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2,
            float fEndStrecthLen)
        {
            // The input segment runs from (xx1,yy1) to (xx2,yy2). The wall is its top axis, and
            // fEndStrecthLen lengthens that axis at both ends before the crossing test.
            bool bOk = false;
            TCrossPoint cnewpoint = null;
            float xg1, xg2, yg1, yg2;
            xg1 = m_cUpCoord1.x;
            yg1 = m_cUpCoord1.y;
            xg2 = m_cUpCoord2.x;
            yg2 = m_cUpCoord2.y;
            float a1, a2;
            // The full wall width is the margin for the quick rejection tests. Each of the four
            // tests returns false when both segment points lie beyond both wall ends, by more than
            // the width, on the same side in x or in y.
            float fErr=GetB();
            if (xx1 < xg1 - fErr && xx2 < xg1 - fErr
                && xx1 < xg2 - fErr && xx2 < xg2 - fErr)
            {
                return false;
            }
            if (xx1 > xg1 + fErr&& xx2 > xg1 + fErr
                && xx1 > xg2 + fErr && xx2 > xg2 + fErr)
            {
                return false;
            }
            if (yy1 < yg1 - fErr && yy2 < yg1 - fErr
                && yy1 < yg2 - fErr && yy2 < yg2 - fErr)
            {
                return false;
            }
            if (yy1 > yg1 + fErr && yy2 > yg1 + fErr
                && yy1 > yg2 + fErr && yy2 > yg2 + fErr)
            {
                return false;
            }

            // a1 is the axis direction in degrees from end 1 to end 2, and 3.1415925f converts it
            // to radians. Each end is pushed outward along the axis by fEndStrecthLen. For
            // example, axis (0,0)-(10,0) with a stretch of 0.5 becomes (-0.5,0)-(10.5,0).
            a1 = TGsGlobal.GetAngle(xg1, yg1, xg2, yg2);
            a2 = (float)Math.Cos(a1 * 3.1415925f / 180);
            float a3 = (float)Math.Sin(a1 * 3.1415925f / 180);
            xg1 -= fEndStrecthLen * a2;
            yg1 -= fEndStrecthLen * a3;
            xg2 += fEndStrecthLen * a2;
            yg2 += fEndStrecthLen * a3;

            float k;
            float xx, yy;//交点
            bool bfind = false;

            float px, py;
            px = py = 0;
            // The code counts a GetRatio result above -0.00001 as a crossing and uses the result
            // as a fraction along the first segment passed. Both orders must pass. k, taken along
            // the stretched wall, places the point.
            if ((k = TGsGlobal.GetRatio(xg1, yg1, xg2, yg2, xx1, yy1, xx2, yy2)) > -0.00001)
            {
                if (TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, xg1, yg1, xg2, yg2) > -0.00001)
                {
                    // The crossing point is interpolated on the stretched axis. For example, with
                    // k 0.25 on (-0.5,0)-(10.5,0), it lands at (2.25,0).
                    xx = xg1 + (xg2 - xg1) * k;
                    yy = yg1 + (yg2 - yg1) * k;

                    px = xx;
                    py = yy;
                    bfind = true;
                }
            }
            // Each crossing becomes a TCrossPoint that points back at this wall and is appended to
            // the shared m_pCrossHead list. This is the only place the result is stored; the
            // return value only says whether one was added.
            if (bfind)
            {
                cnewpoint = new TCrossPoint();
                if (cnewpoint == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return false;
                }
                cnewpoint.graph = this;
                cnewpoint.x = px;
                cnewpoint.y = py;
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cnewpoint);
                bOk = true;
            }
            else
            {
                // With no axis crossing, a segment whose direction is within 5 degrees of the
                // wall's (also when it is near 180 or 360 degrees apart) is tested against the
                // wall's two end faces. For example, a wall at 0 degrees and a segment at 178
                // degrees differ by 178, which is within 5 of 180.
                float cosangle, sinangle;
                float l = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
                l = (float)Math.Abs((a1 - l));
                if (Math.Abs(l) < 5 || Math.Abs(l - 180) < 5 || Math.Abs(l - 360) < 5)
                {
                    a1 = a1 * 3.1415925f / 180;
                    cosangle = (float)Math.Cos(a1);
                    sinangle = (float)Math.Sin(a1);

                    // The end-face tests use half the width plus 0.0001 as their window, and the
                    // unstretched top end points. For a width of 0.2 the window is 0.1001 in x and
                    // in y around each end point.
                    fErr = 0.5f * fErr +0.0001f;
                    xg1 = m_cUpCoord1.x;
                    yg1 = m_cUpCoord1.y;
                    xg2 = m_cUpCoord2.x;
                    yg2 = m_cUpCoord2.y;
                    // 判定是否与1端面二平行线相交
                    if ((a1 = TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, xg1, yg1, xg1+sinangle, yg1 - cosangle)) > -0.00001)
                    {
                        // Here a1 is reused to hold the GetRatio fraction along the input segment.
                        // The face line runs from end 1 toward (sin, -cos), perpendicular to the
                        // axis. The point counts only if it falls inside the half-width window
                        // around end 1.
                        px = xx1 + (xx2 - xx1) * a1;
                        py = yy1 + (yy2 - yy1) * a1;
                        if (Math.Abs(px - xg1) < fErr && Math.Abs(py - yg1) < fErr)
                        {
                            bOk = true;
                            cnewpoint = new TCrossPoint();
                            if (cnewpoint == null)
                            {
                                System.Windows.Forms.MessageBox.Show("内存不够!");
                                return false;
                            }
                            cnewpoint.graph = this;
                            cnewpoint.x = px;
                            cnewpoint.y = py;
                            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cnewpoint);
                        }
                    }
                    // 判定是否与2端面二平行线相交
                    if ((a1 = TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, xg2, yg2, xg2 + sinangle ,yg2 -  cosangle)) > -0.00001)
                    {
                        // The same end-face test runs at end 2 independently, so a segment lying
                        // along a wall can add two cross points, one per end. bOk is true if
                        // either end added one.
                        px = xx1 + (xx2 - xx1) * a1;
                        py = yy1 + (yy2 - yy1) * a1;
                        if (Math.Abs(px - xg2) < fErr && Math.Abs(py - yg2) < fErr)
                        {
                            bOk = true;
                            cnewpoint = new TCrossPoint();
                            if (cnewpoint == null)
                            {
                                System.Windows.Forms.MessageBox.Show("内存不够!");
                                return false;
                            }
                            cnewpoint.graph = this;
                            cnewpoint.x = px;
                            cnewpoint.y = py;
                            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cnewpoint);
                        }
                    }
                }
            }
            return bOk;
        }

        /// <summary>
        /// 构件与圆交点
        /// </summary>
        /// <param name="xcen"></param>
        /// <param name="ycen"></param>
        /// <param name="r"></param>
        /// <param name="a1"></param>
        /// <param name="a2"></param>
        /// <returns></returns>
        public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2,
            float fEndStrecthLen)
        {
            // Finds where the wall's stretched top axis meets a circle or arc centred at
            // (xcen,ycen) with radius r. a1 and a2 are passed to LineCircleCross unchanged.
            TCrossPoint cnewpoint = null;
            float xg1, xg2, yg1, yg2;
            xg1 = m_cUpCoord1.x;
            yg1 = m_cUpCoord1.y;
            xg2 = m_cUpCoord2.x;
            yg2 = m_cUpCoord2.y;
            // The wall is rejected when both of its ends lie beyond the circle's bounding box on
            // the same side. The box is widened by the radius plus the end stretch.
            if (xg1 < xcen - r-fEndStrecthLen && xg2 < xcen - r - fEndStrecthLen)
            {
                return false;
            }
            if (xg1 > xcen + r + fEndStrecthLen && xg2 > xcen + r + fEndStrecthLen)
            {
                return false;
            }
            if (yg1 < ycen - r   - fEndStrecthLen && yg2 < ycen - r - fEndStrecthLen)
            {
                return false;
            }
            if (yg1 > ycen + r + fEndStrecthLen && yg2 > ycen + r + fEndStrecthLen)
            {
                return false;
            }
            float l, l2;
            // The axis is stretched at both ends by fEndStrecthLen along its direction, exactly as
            // in the segment version above.
            l = TGsGlobal.GetAngle(xg1, yg1, xg2, yg2);
            l2 = fEndStrecthLen * (float)Math.Cos(l * 3.1415925f / 180);
            float l3 = fEndStrecthLen * (float)Math.Sin(l * 3.1415925f / 180);
            xg1 -= l2;
            yg1 -= l3;
            xg2 += l2;
            yg2 += l3;

            float xx1, yy1;
            xx1 = yy1=0;
            sbyte chFlag = 0;
            // The code treats the return of LineCircleCross as a count of crossings (0, 1 or 2).
            // It reads xx1 and yy1 as angles in degrees on the circle, not as coordinates.
            chFlag= TGsGlobal.LineCircleCross(xg1, yg1, xg2, yg2, xcen, ycen, r,
                                       a1, a2, ref xx1, ref yy1);
            if (chFlag!=0)
            {
                cnewpoint = new TCrossPoint();
                if (cnewpoint == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return false;
                }
                cnewpoint.graph = this;
                // Each crossing point is rebuilt from its angle on the circle. For example, centre
                // (0,0), r 5 and angle 90 give (0,5).
                cnewpoint.x = xcen + r * (float)Math.Cos(xx1*3.1415925f/180);
                cnewpoint.y = ycen + r * (float)Math.Sin(xx1 * 3.1415925f / 180);
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cnewpoint);
                // A second crossing is added only when the count is 2, using the angle returned in
                // yy1.
                if (chFlag == 2)
                {
                    cnewpoint = new TCrossPoint();
                    if (cnewpoint == null)
                    {
                        System.Windows.Forms.MessageBox.Show("内存不够!");
                        return false;
                    }
                    cnewpoint.graph = this;
                    cnewpoint.x = xcen + r * (float)Math.Cos(yy1 * 3.1415925f / 180);
                    cnewpoint.y = ycen + r * (float)Math.Sin(yy1 * 3.1415925f / 180);
                    TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cnewpoint);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 光标点是否在构建上
        /// </summary>
        /// <param name="x">光标点x</param>
        /// <param name="y">光标点y</param>
        /// <returns></returns>
        public override bool OnGraph(float x, float y)
        {
            // The point is on the wall when it lies within half the width of the top axis, across
            // the axis, and between the two ends along the axis, with a small slack.
            float xx1, yy1, xx2, yy2;
            xx1 = m_cUpCoord1.x;
            yy1 = m_cUpCoord1.y;
            xx2 = m_cUpCoord2.x;
            yy2 = m_cUpCoord2.y;

            float err = 0.001f;

            // The quick bounding test widens the axis box by the full width w on every side, which
            // is looser than the half-width band tested afterwards.
            float w = GetB();

            if (xx1 > xx2)
            {
                if (x < xx2 - w) return false;
                if (x > xx1 + w) return false;
            }
            else
            {
                if (x < xx1 - w) return false;
                if (x > xx2 + w) return false;
            }
            if (yy1 > yy2)
            {
                if (y < yy2 - w) return false;
                if (y > yy1 + w) return false;
            }
            else
            {
                if (y < yy1 - w) return false;
                if (y > yy2 + w) return false;
            }



            {
                float dx, dy, m1, m2, m3, m4, w1,y1,x1;
                // m1,m2 and m3,m4 are the axis ends pushed 0.001 outward along the wall, which
                // slightly widens the along-axis range.
                float fangle = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
                x1 = 0.001f * (float)Math.Cos(fangle * 3.1415925f / 180);
                y1 = 0.001f * (float)Math.Sin(fangle * 3.1415925f / 180);
                m3 = xx2 + x1;
                m4 = yy2 + y1; 
                m1 = xx1 - x1;
                m2 = yy1 - y1;


                // (dx,dy) is a normal to the axis whose length equals the axis length m5. Dot
                // products with it are distances scaled by m5, so the half width is scaled to m6 =
                // wid*m5 before comparing.
                dx = yy2 - yy1;
                dy = xx1 - xx2;


                float wid = 0.5f * GetB();
                // w1 is the scaled signed distance from the point to the axis line. For axis
                // (0,0)-(10,0), width 0.2 and point (5,0.05): dy is -10, m5 is 10, m6 is 1 and w1
                // is -0.5. Since |w1| is within 1, the point passes.
                w1 = dx * x + dy * y - dx * m1 - dy * m2;
                float m5 = (float)Math.Sqrt(dx * dx + dy * dy);
                float m6 = wid * m5;
                // The second clause accepts |w1| up to m6 + err. The first can hold only when m6
                // is under err, that is, for a near-zero width or length. err is not scaled by m5.
                if (w1 >= m6 - err && w1 <= -m6 + err ||
                    w1 <= m6 + err && w1 >= -m6 - err)
                {
                    // m7 and m8 are the scaled along-axis positions of the extended ends, and the
                    // point's own position must lie between them in either order. For the example
                    // axis they are -0.01 and 100.01, and the point gives 50.
                    float m7 = -dy * m1 + dx * m2;
                    float m8 = -dy * m3 + dx * m4;
                    w1 = -dy * x + dx * y;
                    if (w1 >= m7 - err && w1 <= m8 + err ||
                        w1 <= m7 + err && w1 >= m8 - err)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 墙构件是否在选择框内
        /// 构件取自Px,Py,Qx,Qy
        /// </summary>
        /// <param name="xx1"></param>
        /// <param name="yy1"></param>
        /// <param name="xx2"></param>
        /// <param name="yy2"></param>
        /// <param name="bRectCross"></param>
        /// <returns></returns>
        public override bool InRect(float xx1,float yy1,float xx2,float yy2,bool bRectCross)
        {
            // Only the top axis segment is handed to RectCaptureLine, so the wall's width plays no
            // part in rectangle selection. bRectCross is passed through unchanged.
            float xw1, yw1, xw2, yw2;
            xw1 = m_cUpCoord1.x;
            yw1 = m_cUpCoord1.y;
            xw2 = m_cUpCoord2.x;
            yw2 = m_cUpCoord2.y;



            return TGsGlobal.RectCaptureLine(xw1, yw1, xw2, yw2, xx1, yy1, xx2, yy2, bRectCross);
        }
        /// <summary>
        /// 将一面墙划分为两段墙
        /// </summary>
        public override TGraph OneToTwo(float x,float y,bool bDisAllBeamWall = true,bool bDisEle = true)
        {
            // A wall whose top or bottom ends lie within 0.1 of each other in both x and y is not
            // split, and null is returned.
            if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) < 0.1
            && Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y) < 0.1)
            {
                return null;
            }
            if (Math.Abs(m_cDownCoord2.x - m_cDownCoord1.x) < 0.1
                && Math.Abs(m_cDownCoord2.y - m_cDownCoord1.y) < 0.1)
            {
                return null;
            }
            // Revit walls are created for the halves unless bDisEle is false and CanDis() refuses.
            // In that case both halves are made with a null m_ele.
            bool bNewEle = true;
            if (!bDisEle)
            {
                if (!CanDis())
                {
                    bNewEle = false;
                }
            }

            Level pTop, pBottom;
            pBottom = null;
            // With an element, both levels must come from its parameters, or nothing is split.
            // Without an element, the cached levels from the last GetParamFromElement are used,
            // and they may be null.
            if (m_ele != null)
            {
                Autodesk.Revit.DB.Parameter pPar;

                pPar = m_ele.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                Parameter pPar2 = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                if (pPar2 != null && pPar != null)
                {
                    pTop = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar.AsElementId()) as Level;
                    if (pTop == null)
                    {
                        return null;
                    }
                    pBottom = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar2.AsElementId()) as Level;
                    if (pBottom == null)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                pTop = m_pTopLevel;
                pBottom = m_pBottomLevel;
            }
            
            // The base and top offsets are converted to user units because FormALineWall takes
            // user values. They stay 0 when there is no element.
            float fOffset_B = 0;
            float fOffset_H = 0;
            double fOffset_B_double = 0;
            double fOffset_H_double = 0;
            if (m_ele != null)
            {
                Parameter pPar = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                Parameter pPar2 = m_ele.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
                if (pPar != null)
                {
                    fOffset_B_double = pPar.AsDouble();
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fOffset_B, fOffset_B_double);
                }
                if (pPar2 != null)
                {
                    fOffset_H_double = pPar2.AsDouble();
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fOffset_H, fOffset_H_double);
                }
            }
            // The split point (x,y) is used as given, not projected onto the axis. Its height is
            // interpolated along whichever of x or y changes more, which avoids dividing by a
            // near-zero span. For example, top z running 3 to 5 over x 0 to 10 gives 3.8 at x 4.
            TCoord3D pNew1, pNew2;
            pNew1.x = x;
            pNew1.y = y;
            if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) >
                Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y))
            {
                pNew1.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (x - m_cUpCoord1.x) / (m_cUpCoord2.x - m_cUpCoord1.x);
            }
            else
            {
                pNew1.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (y - m_cUpCoord1.y) / (m_cUpCoord2.y - m_cUpCoord1.y);
            }


            pNew2.x = x;
            pNew2.y = y;
            if (Math.Abs(m_cDownCoord2.x - m_cDownCoord1.x) >
                Math.Abs(m_cDownCoord2.y - m_cDownCoord1.y))
            {
                pNew2.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * (x - m_cDownCoord1.x) / (m_cDownCoord2.x - m_cDownCoord1.x);
            }
            else
            {
                pNew2.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * (y - m_cDownCoord1.y) / (m_cDownCoord2.y - m_cDownCoord1.y);
            }



            // The halves take the original wall type, or a null type when there is no element.
            TLineWall pGraph1 = null;
            TLineWall pGraph2 = null;
            Element pNewWall = null;
            Autodesk.Revit.DB.WallType pCB;
            pCB = null;
            if (m_ele != null)
            {
                pCB = ((Autodesk.Revit.DB.Wall)m_ele).WallType;
            }
            if (bNewEle)
            {
                // The first new wall runs from end 1 to the split point, and the second, below,
                // from the split point to end 2. Both use the original levels and offsets.
                pNewWall = TGsGlobal.States.GraphGroup.FormALineWall(pCB, pBottom, pTop,
                    m_cUpCoord1.x, m_cUpCoord1.y, pNew1.x, pNew1.y,
                    fOffset_B, fOffset_H);
            }
            // Each half is appended to the shared m_pWallHead list as soon as it is built. The
            // original wall is neither removed from that list nor deleted here.
            pGraph1 = new TLineWall();
            if (pGraph1 != null)
            {
                pGraph1.m_cUpCoord1 = m_cUpCoord1;
                pGraph1.m_cUpCoord2 = pNew1;
                pGraph1.m_cDownCoord1 = m_cDownCoord1;
                pGraph1.m_cDownCoord2 = pNew2;
                pGraph1.m_ele = pNewWall;
                pGraph1.m_pTopLevel = pTop;
                pGraph1.m_pBottomLevel = pBottom;
                TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pGraph1);
            }
            else
            {
                return null;
            }
            if (bNewEle)
            {
                pNewWall = TGsGlobal.States.GraphGroup.FormALineWall(pCB, pBottom, pTop,
                    pNew1.x, pNew1.y, m_cUpCoord2.x, m_cUpCoord2.y,
                    fOffset_B, fOffset_H);
            }
            pGraph2 = new TLineWall();
            if (pGraph2 != null)
            {
                pGraph2.m_cUpCoord1 = pNew1;
                pGraph2.m_cUpCoord2 = m_cUpCoord2;
                pGraph2.m_cDownCoord1 = pNew2;
                pGraph2.m_cDownCoord2 = m_cDownCoord2;
                pGraph2.m_ele = pNewWall;
                pGraph2.m_pTopLevel = pTop;
                pGraph2.m_pBottomLevel = pBottom;
                TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pGraph2);
            }
            else
            {
                return null;
            }
            // 属性



            m_cProperty.GetParamFromElement(m_ele);
            // Design properties are read fresh from the original element, then cloned once per
            // half. Each half therefore owns its own copy before it is written to its new element.
            pGraph1.m_cProperty = (SWallDesign)m_cProperty.Clone();
            pGraph2.m_cProperty = (SWallDesign)m_cProperty.Clone();


            pGraph1.m_cProperty.SetParamToElement(pGraph1.m_ele);
            pGraph2.m_cProperty.SetParamToElement(pGraph2.m_ele);

            // Only the first half is checked for a set property, but when it has one, both halves
            // receive a type-22 property tag.
            if (pGraph1.m_cProperty.IsPropertySet(pGraph1.m_ele))
            {
                Autodesk.Revit.DB.FamilySymbol pFS = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_GenericAnnotation);
                if (pFS != null)
                {
                    pGraph1.AddPropertyTag(pFS, 22);
                    pGraph2.AddPropertyTag(pFS, 22);
                }
            }
            // 边构件
            pGraph1.m_pCB1 = m_pCB1;
            // The halves keep the end members at the original ends only. The new inner ends at the
            // split point get none.
            pGraph1.m_pCB2 = null;
            pGraph2.m_pCB1 = null;
            pGraph2.m_pCB2 = m_pCB2;

            // Both halves copy the original width, and m_fH is set to each half's plan length
            // rather than to a height.
            pGraph1.m_fB = m_fB;
            pGraph1.m_fH = pGraph1.GetWallLength();

            pGraph2.m_fB = m_fB;
            pGraph2.m_fH = pGraph2.GetWallLength();

            // 荷载
            FormFemLoadFromShareParam();
            // The original load list is split between the halves according to their two lengths,
            // and each half's list is then written into its element's shared parameters.
            TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead, ref pGraph1.m_pLoadHead, ref pGraph2.m_pLoadHead,
                pGraph1.GetWallLength(), pGraph2.GetWallLength(), true, true);

            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pGraph1.m_pLoadHead, pGraph1.m_ele, false);
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pGraph2.m_pLoadHead, pGraph2.m_ele, false);

            // Load tags are considered only when the original had loads. Each half gets a type-2
            // tag only if its share of the split list is non-empty.
            if (m_pLoadHead != null && m_pLoadHead.Count > 0)
            {
                Autodesk.Revit.DB.FamilySymbol pFS = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_GenericAnnotation);
                if (pFS != null)
                {
                    if (pGraph1.m_pLoadHead.Count > 0)
                    {
                        pGraph1.AddPropertyTag(pFS, 2);
                    }
                    if (pGraph2.m_pLoadHead.Count > 0)
                    {
                        pGraph2.AddPropertyTag(pFS, 2);
                    }
                }
            }
            // Only the first half is returned. The second can be reached through m_pWallHead.
            return pGraph1;
        }
        /// <summary>
        /// 墙切开
        /// </summary>
        /// <param name="chHolePosType">
        /// 0:距离墙上端。 1：距离墙下端。 2：支撑在墙两边
        /// </param>
        /// <param name="fDistToEnd">
        /// 以始端为起点的尺寸。开启口总是为B
        /// </param>
        /// <param name="fL">连梁的长度</param>
        /// <param name="fH">连梁的高度</param>
        public override bool OneToTwo1(sbyte chHolePosType, float fDistToEnd, float fL,float fH)
        {


            // Cuts an opening of length fL into the wall. Each side of the opening that has room
            // becomes a new pier wall, and a beam spans the opening at the top. Degenerate walls,
            // and openings shorter than 0.1, are refused.
            if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) < 0.1
            && Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y) < 0.1)
            {
                return false; 
            }
            if (Math.Abs(m_cDownCoord2.x - m_cDownCoord1.x) < 0.1
                && Math.Abs(m_cDownCoord2.y - m_cDownCoord1.y) < 0.1)
            {
                return false;
            }
            if(fL<0.1)
            {
                return false;
            }

            // l is the plan length and a is the end angle in degrees. Together they turn the
            // requested position into a distance from end 1.
            float l = GetWallLength();
            float a = GetEndAngle();
            // Type 2 centres the opening: fDistToEnd becomes (l - fL)/2, so a wall of 6 with an
            // opening of 2 starts it at 2.
            if (chHolePosType == 2)
            {
                if (l <fL - 0.01)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                fDistToEnd = 0.5f * l - 0.5f * fL;
            }
            else
            {
                // For types 0 and 1 the opening must fit within the wall. When the angle lies in
                // (92,272], type 0 is re-measured from the other end; otherwise type 1 is. For
                // example, l 6, fL 1.5, a distance of 1 and type 1 at 0 degrees gives 6 - 1.5 - 1
                // = 3.5 from end 1.
                if (l < fDistToEnd + fL - 0.01)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                if (a > 92 && a <= 272)
                {
                    if (chHolePosType == 0)
                    {
                        fDistToEnd = l - fL - fDistToEnd;
                    }
                }
                else
                {
                    if (chHolePosType == 1)
                    {
                        fDistToEnd = l - fL - fDistToEnd;
                    }
                }
            }



            Level pTop, pBottom;
            pBottom = null;

            // m_ele is used directly from here on, so this method needs a wall element. Both
            // levels must resolve, or false is returned before anything is created.
            Parameter pPar = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            Parameter pPar2 = m_ele.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);

            if (pPar != null && pPar2 != null)
            {
                pTop = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar2.AsElementId()) as Level;
                if (pTop == null)
                {
                    return false;
                }
                pBottom = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar.AsElementId()) as Level;
                if (pBottom == null)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }


            float fOffset_B = 0;
            float fOffset_H = 0;
            double fOffset_B_double = 0;
            double fOffset_H_double = 0;
            pPar = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
            pPar2 = m_ele.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
            if (pPar != null)
            {
                fOffset_B_double = pPar.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fOffset_B, fOffset_B_double);
            }
            if (pPar2 != null)
            {
                fOffset_H_double = pPar2.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fOffset_H, fOffset_H_double);
            }

            // (x3,y3) and (x4,y4) are the start and end of the opening, found by walking
            // fDistToEnd and fDistToEnd + fL from top end 1 along the end angle.
            a = a * 3.1415925f / 180;
            float x3, y3, x4, y4;
            float c1 = (float)Math.Cos(a);
            float s1 = (float)Math.Sin(a);
            x3 = m_cUpCoord1.x + fDistToEnd * c1;
            y3 = m_cUpCoord1.y + fDistToEnd * s1;
            x4 = m_cUpCoord1.x + (fDistToEnd + fL) * c1;
            y4 = m_cUpCoord1.y + (fDistToEnd + fL) * s1;
            TCoord3D pUpNew, pDownNew, pUpNew1, pDownNew1, pUpNew2, pDownNew2;
            // If an opening edge falls within half the width plus 0.001 of a wall end, no pier is
            // made on that side, and the beam starts or ends at the wall end itself.
            float fB = 0.5f * GetB() + 0.001f;
            TLineWall pGraph1 = null;
            TLineWall pGraph2 = null;
            Element pNewWall = null;
            Autodesk.Revit.DB.WallType pCB;
            pCB = ((Autodesk.Revit.DB.Wall)m_ele).WallType;

            // Properties and loads are read from the original element once, before either pier is
            // made. Both piers then clone and split the same data.
            m_cProperty.GetParamFromElement(m_ele);
            FormFemLoadFromShareParam();

            // With no left pier, the beam's start takes the original end 1 top and bottom points.
            if (Math.Abs(x3 - m_cUpCoord1.x) <= fB && Math.Abs(y3 - m_cUpCoord1.y) <= fB)
            {
                pUpNew1.x = m_cUpCoord1.x;
                pUpNew1.y = m_cUpCoord1.y;
                pUpNew1.z = m_cUpCoord1.z;

                pDownNew1.x = m_cDownCoord1.x;
                pDownNew1.y = m_cDownCoord1.y;
                pDownNew1.z = m_cDownCoord1.z;
            }
            else
            {
                // Otherwise a left pier runs from end 1 to the opening start, and its new end
                // heights are interpolated along the dominant axis, as in OneToTwo.
                float xx, yy;
                xx = x3;
                yy = y3;
                pUpNew.x = xx;
                pUpNew.y = yy;
                if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) >
                    Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y))
                {
                    pUpNew.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (xx - m_cUpCoord1.x) / (m_cUpCoord2.x - m_cUpCoord1.x);
                }
                else
                {
                    pUpNew.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (yy - m_cUpCoord1.y) / (m_cUpCoord2.y - m_cUpCoord1.y);
                }


                pDownNew.x = xx;
                pDownNew.y = yy;
                if (Math.Abs(m_cDownCoord2.x - m_cDownCoord1.x) >
                    Math.Abs(m_cDownCoord2.y - m_cDownCoord1.y))
                {
                    pDownNew.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * (xx - m_cDownCoord1.x) / (m_cDownCoord2.x - m_cDownCoord1.x);
                }
                else
                {
                    pDownNew.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * (yy - m_cDownCoord1.y) / (m_cDownCoord2.y - m_cDownCoord1.y);
                }

                pUpNew1 = pUpNew;
                pDownNew1 = pDownNew;

                // pGraph1 is filled in and registered only when both it and the new Revit wall
                // exist. pUpNew1 is set before this, so the beam still gets its start point if the
                // wall fails.
                pNewWall = TGsGlobal.States.GraphGroup.FormALineWall(pCB, pBottom, pTop,
                    m_cUpCoord1.x, m_cUpCoord1.y, pUpNew.x, pUpNew.y,
                    fOffset_B, fOffset_H);
                pGraph1 = new TLineWall();
                if (pGraph1 != null && pNewWall != null)
                {
                    pGraph1.m_cUpCoord1 = m_cUpCoord1;
                    pGraph1.m_cUpCoord2 = pUpNew;
                    pGraph1.m_cDownCoord1 = m_cDownCoord1;
                    pGraph1.m_cDownCoord2 = pDownNew;
                    pGraph1.m_ele = pNewWall;
                    pGraph1.m_pTopLevel = pTop;
                    pGraph1.m_pBottomLevel = pBottom;
                    TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pGraph1);
                    // New piers are marked with m_chFlag 1 and are given property tags from a null
                    // family symbol, unlike OneToTwo, which looks one up.
                    pGraph1.m_chFlag = 1;
                    pGraph1.m_cProperty = (SWallDesign)m_cProperty.Clone();
                    pGraph1.m_cProperty.SetParamToElement(pGraph1.m_ele);
                    if (pGraph1.m_cProperty.IsPropertySet(pGraph1.m_ele))
                    {
                        pGraph1.AddPropertyTag(null, 22);
                    }
                    pGraph1.m_fB = m_fB;
                    pGraph1.m_fH = pGraph1.GetWallLength();


                    // The second length given to the load split is the distance from the opening
                    // start to end 2, so the loads are divided at the opening start. Only the
                    // first part, kept by the pier, is used.
                    float xL = (float)Math.Sqrt((m_cUpCoord2.x - pUpNew.x) * (m_cUpCoord2.x - pUpNew.x)
                        + (m_cUpCoord2.y - pUpNew.y) * (m_cUpCoord2.y - pUpNew.y));
                    TLinkedList<CFemLoad> pOldH2 = null;
                    TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead, ref pGraph1.m_pLoadHead, ref pOldH2,
                        pGraph1.GetWallLength(), xL, true, false);
                    TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pGraph1.m_pLoadHead, pGraph1.m_ele, false);
                    if (pGraph1.m_pLoadHead != null && pGraph1.m_pLoadHead.Count > 0)
                    {
                        pGraph1.AddPropertyTag(null, 2);
                    }
                }
            }
            // The right pier mirrors the left. It runs from the opening end to end 2, and its load
            // split uses the distance from end 1 to the opening end as the first length, keeping
            // only the second part.
            if (Math.Abs(x4 - m_cUpCoord2.x) <= fB && Math.Abs(y4 - m_cUpCoord2.y) <= fB)
            {
                pUpNew2.x = m_cUpCoord2.x;
                pUpNew2.y = m_cUpCoord2.y;
                pUpNew2.z = m_cUpCoord2.z;


                pDownNew2.x = m_cDownCoord2.x;
                pDownNew2.y = m_cDownCoord2.y;
                pDownNew2.z = m_cDownCoord2.z;
            }
            else
            {
                float xx, yy;
                xx = x4;
                yy = y4;
                pUpNew.x = xx;
                pUpNew.y = yy;
                if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) >
                    Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y))
                {
                    pUpNew.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (xx - m_cUpCoord1.x) / (m_cUpCoord2.x - m_cUpCoord1.x);
                }
                else
                {
                    pUpNew.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (yy - m_cUpCoord1.y) / (m_cUpCoord2.y - m_cUpCoord1.y);
                }


                pDownNew.x = xx;
                pDownNew.y = yy;
                if (Math.Abs(m_cDownCoord2.x - m_cDownCoord1.x) >
                    Math.Abs(m_cDownCoord2.y - m_cDownCoord1.y))
                {
                    pDownNew.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * (xx - m_cDownCoord1.x) / (m_cDownCoord2.x - m_cDownCoord1.x);
                }
                else
                {
                    pDownNew.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * (yy - m_cDownCoord1.y) / (m_cDownCoord2.y - m_cDownCoord1.y);
                }

                pUpNew2 = pUpNew;
                pDownNew2 = pDownNew;
                pNewWall = TGsGlobal.States.GraphGroup.FormALineWall(pCB, pBottom, pTop,
                    pUpNew.x, pUpNew.y, m_cUpCoord2.x, m_cUpCoord2.y,
                    fOffset_B, fOffset_H);
                pGraph2 = new TLineWall();
                if (pGraph2 != null && pNewWall != null)
                {
                    pGraph2.m_cUpCoord1 = pUpNew;
                    pGraph2.m_cUpCoord2 = m_cUpCoord2;
                    pGraph2.m_cDownCoord1 = pDownNew;
                    pGraph2.m_cDownCoord2 = m_cDownCoord2;
                    pGraph2.m_ele = pNewWall;
                    pGraph2.m_pTopLevel = pTop;
                    pGraph2.m_pBottomLevel = pBottom;
                    TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pGraph2);
                    pGraph2.m_chFlag = 1;
                    pGraph2.m_cProperty = (SWallDesign)m_cProperty.Clone();
                    pGraph2.m_cProperty.SetParamToElement(pGraph2.m_ele);
                    if (pGraph2.m_cProperty.IsPropertySet(pGraph2.m_ele))
                    {
                        pGraph2.AddPropertyTag(null, 22);
                    }
                    pGraph2.m_fB = m_fB;
                    pGraph2.m_fH = pGraph2.GetWallLength();



                    float xL = (float)Math.Sqrt((pUpNew.x - m_cUpCoord1.x) * (pUpNew.x - m_cUpCoord1.x)
                      + (pUpNew.y - m_cUpCoord1.y) * (pUpNew.y - m_cUpCoord1.y));
                    TLinkedList<CFemLoad> pOldH1 = null;
                    TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead, ref pOldH1, ref pGraph2.m_pLoadHead,
                        xL, pGraph2.GetWallLength(), false, true);
                    TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pGraph2.m_pLoadHead, pGraph2.m_ele, false);
                    if (pGraph2.m_pLoadHead != null && pGraph2.m_pLoadHead.Count > 0)
                    {
                        pGraph2.AddPropertyTag(null, 2);
                    }
                }
            }
            // 开启
            TLineBeam pBeam = null;
            // The beam section is type 1, as wide as the wall, with height fH. Its family symbol
            // comes from GetBeamFamilySymbol.
            TSect pSect = new TSect();
            Autodesk.Revit.DB.FamilySymbol pFS;
            pFS = null;
            pSect.chSectType = 1;
            pSect.B = m_fB;
            pSect.H = fH;
            pFS = TGsGlobal.States.GraphGroup.GetBeamFamilySymbol(pSect, false);
            // The beam is placed on the top level between the two top points at the opening edges,
            // so it spans the opening at the wall's top height. pNewWall is reused here for the
            // beam element.
            pNewWall = TGsGlobal.States.GraphGroup.FormALineBeam(pFS, pTop, pUpNew1, pUpNew2, 0);
            pBeam = new TLineBeam();
            if (pBeam != null && pNewWall != null)
            {
                pBeam.m_End1 = pUpNew1;
                pBeam.m_End2 = pUpNew2;
                pBeam.m_ele = pNewWall;
                pBeam.m_pTopLevel = pTop;
                pBeam.AddLoadTag(null, 43);
            }
            // true is returned once the levels resolve, even if a pier or the beam could not be
            // made. The original wall element is not deleted here.
            return true;
        }


        /// <summary>
        /// 取墙长
        /// </summary>
        /// <returns></returns>
        public override float GetWallLength()
        {
            // The length is taken in plan from the top axis only, so z is ignored: (0,0) to (3,4)
            // gives 5.
            float length = (float)Math.Sqrt((m_cUpCoord2.x - m_cUpCoord1.x) * (m_cUpCoord2.x - m_cUpCoord1.x)
                + (m_cUpCoord2.y - m_cUpCoord1.y) * (m_cUpCoord2.y - m_cUpCoord1.y));
            return length;
        }
        /// <summary>
        /// 墙体通过该轴线
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="ang"></param>
        /// <returns></returns>
        public override bool Through(float x,float y,float ang)
        {
            // The wall lies on the line through (x,y) at angle ang when its axis is within 5
            // degrees of ang, counted both ways and across 360, and end 1 is within half the width
            // plus 0.001 of that line.
            float dx;
            float l = TGsGlobal.GetAngle(m_cUpCoord1.x, m_cUpCoord1.y,
                m_cUpCoord2.x, m_cUpCoord2.y);
            dx = (float)Math.Abs((ang - l));
            if (Math.Abs(dx) < 5 || Math.Abs(dx - 180) < 5
                || Math.Abs(dx - 360) < 5)
            {
                ang = ang * 3.1415925f / 180;
                // The expression is the perpendicular distance from end 1 to the line. For
                // example, ang 0 through (0,0) with end 1 at (2,0.05) gives 0.05, which passes for
                // a width of 0.2, since the limit is 0.101.
                if (Math.Abs(-(m_cUpCoord1.x - x) * (float)Math.Sin(ang)
                    + (m_cUpCoord1.y - y) * (float)Math.Cos(ang)) <= 0.5f * GetB() + 0.001f)
                {
                    return true;
                }
            }
            return false; 
        }
        /// <summary>
        /// 按墙身长生成墙面的线
        /// revit坐标系单位 英尺
        /// </summary>
        /// <param name="profile"></param>
        public override void GetCurve(ref CurveArray profile,double dLowZ)
        {
            // A wall with both ends within 0.01 in x and y adds nothing to the profile.
            if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) < 0.01
                && Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y) < 0.01)
            {
                return;
            }
            XYZ p1 = XYZ.Zero;
            XYZ p2 = XYZ.Zero;
            double x1, x2, y1, y2,z1;
            
            x1=y1=x2=y2=z1=0;
            TGsGlobal.States.GraphGroup.UserToDevice(m_cUpCoord1.x, m_cUpCoord1.y, ref x1, ref y1);
            // dLowZ is used as given, in Revit units, for both ends, so the appended line is flat
            // at that height whatever the wall's own z.
            z1 = dLowZ;
            TGsGlobal.States.GraphGroup.UserToDevice(m_cUpCoord2.x, m_cUpCoord2.y, ref x2, ref y2);
            p1 = new XYZ(x1, y1, z1);
            p2 = new XYZ(x2, y2, z1);
            profile.Append(Line.CreateBound(p1, p2));                      
        }
        /// <summary>
        /// 取一个中间点坐标
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        public override void GetAMidPoint(ref float x, ref float y, ref float z)
        {
            // The midpoint is taken on the top edge, so z is the top height.
            x = 0.5f * (m_cUpCoord1.x + m_cUpCoord2.x);
            y = 0.5f * (m_cUpCoord1.y + m_cUpCoord2.y);
            z = 0.5f * (m_cUpCoord1.z + m_cUpCoord2.z);
        }

        /// <summary>
        /// 墙方向取反
        /// </summary>
        public void ChangeWallDir()
        {
            // The wall is reversed by creating a new Revit wall from end 2 to end 1, with the same
            // type, levels and offsets. If the levels do not resolve, the method returns without
            // any change.
            Level pTop, pBottom;
            pBottom = null;
            Parameter pPar = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            Parameter pPar2 = m_ele.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);

            if (pPar != null && pPar2 != null)
            {
                pTop = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar2.AsElementId()) as Level;
                if (pTop == null)
                {
                    return;
                }
                pBottom = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pPar.AsElementId()) as Level;
                if (pBottom == null)
                {
                    return;
                }
            }
            else
            {
                return;
            }



            float fOffset_B = 0;
            float fOffset_H = 0;
            double fOffset_B_double = 0;
            double fOffset_H_double = 0;
            pPar = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
            pPar2 = m_ele.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
            if (pPar != null)
            {
                fOffset_B_double = pPar.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fOffset_B, fOffset_B_double);
            }
            if (pPar2 != null)
            {
                fOffset_H_double = pPar2.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fOffset_H, fOffset_H_double);
            }


            Element pNewWall = null;
            Autodesk.Revit.DB.WallType pCB;
            pCB = (m_ele as Autodesk.Revit.DB.Wall).WallType;

            // The new wall is built before anything is removed. If creation fails, the old element
            // and the stored direction stay as they were.
            pNewWall = TGsGlobal.States.GraphGroup.FormALineWall(pCB, pBottom, pTop,
                m_cUpCoord2.x, m_cUpCoord2.y, m_cUpCoord1.x, m_cUpCoord1.y,
                fOffset_B, fOffset_H);
            // Only on success is ChangeDir applied to the stored data, the old Revit wall deleted,
            // and m_ele pointed at the new one.
            if (pNewWall != null)
            {
                ChangeDir();
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(m_ele.Id);
                m_ele = pNewWall;
            }
        }
        /// <summary>
        /// 取洞口边线坐标值(按设计坐标系返回)
        /// 原坐标为外墙的左侧，这里人为将其取反
        /// 即原墙的左侧为内侧
        /// </summary>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fB"></param>
        /// <param name="fH"></param>
        /// <param name="dx1"></param>
        /// <param name="dy1"></param>
        /// <param name="dz1"></param>
        /// <param name="dx2"></param>
        /// <param name="dy2"></param>
        /// <param name="dz2"></param>
        public override void GetHoleXY(float fX,float fY,float fB,float fH,
            ref double dx1,ref double dy1,ref double dz1,
            ref double dx2,ref double dy2,ref double dz2)
        {
            // Turns an opening given along the wall (fX from bottom end 1, fY above the bottom,
            // width fB, height fH) into its lower-left and upper-right corners in Revit units.
            dx1 = dy1 = dz1 = dx2 = dy2 = dz2 = 0;


            float ang = GetEndAngle();



            ang = ang * 3.1415925f / 180;
            float cosa = (float)Math.Cos(ang);
            float sina = (float)Math.Sin(ang);
            // 得到洞口左边线和底边线的坐标


            TGsGlobal.States.GraphGroup.UserToDevice(m_cDownCoord1.x + fX * cosa,
                m_cDownCoord1.y + fX * sina,
                    ref dx1, ref dy1);
            // Worked example: bottom end 1 at (0,0,0), angle 0, fX 1, fB 2, fY 0.9 and fH 2.1 give
            // corners (1,0,0.9) and (3,0,3.0) in user units, before conversion.
            TGsGlobal.States.GraphGroup.UserToDevice(m_cDownCoord1.z + fY,
                    ref dz1);
            TGsGlobal.States.GraphGroup.UserToDevice(m_cDownCoord1.x + (fX + fB) * cosa,
                m_cDownCoord1.y + (fX + fB) * sina,
                    ref dx2, ref dy2);
            TGsGlobal.States.GraphGroup.UserToDevice(m_cDownCoord1.z + fY + fH,
                    ref dz2);
        }
        /// <summary>
        /// 取洞口的设计值
        /// 左下右上三个三维坐标取得
        /// </summary>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fB"></param>
        /// <param name="fH"></param>
        /// <param name="pntStart"></param>
        /// <param name="pntEnd"></param>
        public override void GetHoleXYBH(ref float fX, ref float fY, ref float fB, ref float fH,
            XYZ pntStart,XYZ pntEnd)
        {
            // The reverse of GetHoleXY. Both Revit points are converted to user units, then
            // measured from bottom end 1, with the along-wall distance taken as a dot product with
            // the end direction.
            float x1, x2, y1, y2, z1, z2;
            x2 = x1 = y1 = y2 = z2 = z1 = 0;
            TGsGlobal.States.GraphGroup.DeviceToUser(ref x1, ref y1, pntStart.X, pntStart.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref z1, pntStart.Z);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref x2, ref y2, pntEnd.X, pntEnd.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref z2, pntEnd.Z);

            float ang = GetEndAngle() * 3.1415925f / 180;
            float cosa = (float)Math.Cos(ang);
            float sina = (float)Math.Sin(ang);


            
            // Only the along-wall part of each point counts, so any offset across the wall is
            // dropped. Feeding in the corners from the GetHoleXY example returns fX 1, fY 0.9, fB
            // 2 and fH 2.1.
            fX = (x1 - m_cDownCoord1.x) * cosa + (y1 - m_cDownCoord1.y) * sina;
            fY = z1 - m_cDownCoord1.z;
            fB = (x2 - m_cDownCoord1.x) * cosa + (y2 - m_cDownCoord1.y) * sina - fX;
            fH = z2 - m_cDownCoord1.z - fY;
        }
        /// <summary>
        /// x:根据墙端部距离确定洞口的左下坐标(右边线离开端部的距离)
        /// y:按墙头距离确定洞口左下坐标
        /// </summary>
        /// <param name="chHolePosType">0:距离墙上端。 1：距离墙下端。 2：支撑在墙两边</param>
        /// <param name="fDistToEnd"></param>
        /// <param name="fY"></param>
        /// <param name="fB"></param>
        /// <param name="fH"></param>
        /// <param name="dx1"></param>
        /// <param name="dy1"></param>
        /// <param name="dz1"></param>
        /// <param name="dx2"></param>
        /// <param name="dy2"></param>
        /// <param name="dz2"></param>
        /// <returns></returns>
        public override bool GetWallHoleXY(sbyte chHolePosType, float fDistToEnd, float fY, float fB, float fH,
            ref double dx1, ref double dy1, ref double dz1,
            ref double dx2, ref double dy2, ref double dz2)
        {
            // Finds the corners of an opening of width fB. It uses the same end-based positioning
            // rules as OneToTwo1, with fB in place of the beam length. Degenerate walls, and
            // widths under 0.1, are refused.
            if (Math.Abs(m_cUpCoord2.x - m_cUpCoord1.x) < 0.1
            && Math.Abs(m_cUpCoord2.y - m_cUpCoord1.y) < 0.1)
            {
                return false;
            }
            if (Math.Abs(m_cDownCoord2.x - m_cDownCoord1.x) < 0.1
                && Math.Abs(m_cDownCoord2.y - m_cDownCoord1.y) < 0.1)
            {
                return false;
            }
            if (fB < 0.1)
            {
                return false;
            }
            float l = GetWallLength();
            float a = GetEndAngle();
            // Type 2 centres the opening, and types 0 and 1 are re-measured from the far end
            // depending on the wall angle, exactly as in OneToTwo1, before GetHoleXY computes the
            // corners.
            if (chHolePosType == 2)
            {
                if (l < fB - 0.01)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                fDistToEnd = 0.5f * l - 0.5f * fB;
            }
            else
            {
                if (l < fDistToEnd + fB - 0.01)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                if (a > 92 && a <= 272)
                {
                    if (chHolePosType == 0)
                    {
                        fDistToEnd = l - fB - fDistToEnd;
                    }
                }
                else
                {
                    if (chHolePosType == 1)
                    {
                        fDistToEnd = l - fB - fDistToEnd;
                    }
                }
            }
            GetHoleXY(fDistToEnd, fY, fB, fH,
               ref dx1, ref dy1, ref dz1, ref dx2, ref dy2, ref dz2);
            return true;
        }

        /// <summary>
        /// Returns one line of the wall for the caller's use. With bEdgeJust false it is the top
        /// axis. Otherwise it is the first side of the wall's outline rectangle crossed by the
        /// segment (xx1,yy1)-(xx2,yy2). iFlag is 1 when a line is returned and 0 when none is.
        /// </summary>
        public override void GetPXDQLine(bool bEdgeJust,float xx1, float yy1, float xx2, float yy2,
            ref float xxx1, ref float yyy1, ref float xxx2, ref float yyy2, ref int iFlag)
        {
            // Without edge matching, the axis is returned from end 1 to end 2 whatever segment is
            // given.
            if (!bEdgeJust)
            {
                xxx1 = m_cUpCoord1.x;
                yyy1 = m_cUpCoord1.y;
                xxx2 = m_cUpCoord2.x;
                yyy2 = m_cUpCoord2.y;
                iFlag = 1;
                return;
            }
            float x1, y1;
            x1 = m_cUpCoord1.x;
            y1 = m_cUpCoord1.y;
            float angle = GetEndAngle();
            float w1, s1, c1, s3, c3, s4, c4;
            TCoord[] outrim = new TCoord[4];
            if (outrim == null)
            {
                System.Windows.Forms.MessageBox.Show("内存不够");
                iFlag = 0;
                return;
            }
            // The outline is laid out from top end 1 along the end angle, for the wall's length.
            // Points 0 and 3 lie half a width to the left of the axis and 1 and 2 to the right.
            // For (0,0)-(10,0) with width 0.2 they are (0,0.1), (0,-0.1), (10,-0.1) and (10,0.1).
            angle = angle * (3.1415925f / 180.0f);
            w1 = 0.5f * GetB();
            s1 = (float)Math.Sin(angle);
            c1 = (float)Math.Cos(angle);
            c3 = w1 * c1;
            s3 = w1 * s1;
            float l = GetWallLength();
            s4 = l * s1;
            c4 = l * c1;
            outrim[0].x = -s3 + x1;
            outrim[0].y = c3 + y1;
            outrim[1].x = s3 + x1;
            outrim[1].y = -c3 + y1;
            outrim[3].x = -s3 + c4 + x1;
            outrim[3].y = c3 + s4 + y1;
            outrim[2].x = s3 + c4 + x1;
            outrim[2].y = -c3 + s4 + y1;
            float k;
            // Line 0-3
            if ((k = TGsGlobal.GetRatio(outrim[0].x, outrim[0].y, outrim[3].x, outrim[3].y,
                            xx1, yy1, xx2, yy2)) > -0.00001)
            {
                if (TGsGlobal.GetRatio(xx1, yy1, xx2, yy2,
                            outrim[0].x, outrim[0].y, outrim[3].x, outrim[3].y) > -0.00001)
                {
                    // The long sides are tried before the end sides, and the first side crossed
                    // wins. Side 0-3 is handed back running from 3 to 0.
                    xxx1 = outrim[3].x;
                    yyy1 = outrim[3].y;
                    xxx2 = outrim[0].x;
                    yyy2 = outrim[0].y;


                    outrim = null;
                    iFlag = 1;
                    return;
                }
            }
            // Line 1-2
            if ((k = TGsGlobal.GetRatio(outrim[1].x, outrim[1].y, outrim[2].x, outrim[2].y,
                            xx1, yy1, xx2, yy2)) > -0.00001)
            {
                if (TGsGlobal.GetRatio(xx1, yy1, xx2, yy2,
                            outrim[1].x, outrim[1].y, outrim[2].x, outrim[2].y) > -0.00001)
                {
                    // Side 1-2 is returned running from point 1 to point 2.
                    xxx1 = outrim[1].x;
                    yyy1 = outrim[1].y;
                    xxx2 = outrim[2].x;
                    yyy2 = outrim[2].y;


                    outrim = null;
                    iFlag = 1;
                    return;
                }
            }
            // Line 0-1
            if ((k = TGsGlobal.GetRatio(outrim[0].x, outrim[0].y, outrim[1].x, outrim[1].y,
                            xx1, yy1, xx2, yy2)) > -0.00001)
            {
                if (TGsGlobal.GetRatio(xx1, yy1, xx2, yy2,
                            outrim[0].x, outrim[0].y, outrim[1].x, outrim[1].y) > -0.00001)
                {
                    // End side 0-1, at end 1, is returned from point 0 to point 1.
                    xxx1 = outrim[0].x;
                    yyy1 = outrim[0].y;
                    xxx2 = outrim[1].x;
                    yyy2 = outrim[1].y;


                    outrim = null;
                    iFlag = 1;
                    return;
                }
            }
            // Line 3-2
            if ((k = TGsGlobal.GetRatio(outrim[3].x, outrim[3].y, outrim[2].x, outrim[2].y,
                            xx1, yy1, xx2, yy2)) > -0.00001)
            {
                if (TGsGlobal.GetRatio(xx1, yy1, xx2, yy2,
                            outrim[3].x, outrim[3].y, outrim[2].x, outrim[2].y) > -0.00001)
                {
                    // End side 3-2, at end 2, is returned from point 2 to point 3.
                    xxx1 = outrim[2].x;
                    yyy1 = outrim[2].y;
                    xxx2 = outrim[3].x;
                    yyy2 = outrim[3].y;


                    outrim = null;
                    iFlag = 1;
                    return;
                }
            }
            // No side crossed the segment, so the outputs keep whatever the caller passed in and
            // iFlag reports 0.
            outrim = null;
            iFlag = 0;
        }
        /// <summary>
        /// 修改墙顶部或底部
        /// </summary>
        /// <param name="bTopH"></param>
        /// <param name="iPointNum"></param>
        /// <param name="cHeighs"></param>
        /// <returns></returns>
        public override bool ModH(bool bTopH, int iPointNum, TCoord3D[] cHeighs,TLinkedList<IndependentTag> pTagHead = null)
        {
            // A height is sampled at the midpoint of the top or bottom edge from the iPointNum
            // points in cHeighs. It replaces the top or base offset outright rather than adding to
            // it. The stored coordinates keep their old z.
            float h = 0;
            bool bOk = false;
            Autodesk.Revit.DB.Wall pWall = (Autodesk.Revit.DB.Wall)m_ele;
            // The top offset is written for a top change and the base offset otherwise. If that
            // parameter is missing, bOk stays false and nothing else happens.
            if (bTopH)
            {
                float xx = 0.5f * (m_cUpCoord1.x + m_cUpCoord2.x);
                float yy = 0.5f * (m_cUpCoord1.y + m_cUpCoord2.y);
                h = TGsGlobal.States.GraphGroup.GetHeigh(xx, yy, iPointNum, cHeighs);
                double dValue = 0;
                TGsGlobal.States.GraphGroup.UserToDevice(h, ref dValue);
                Autodesk.Revit.DB.Parameter pPar;
                pPar = pWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
                if (pPar != null)
                {
                    pPar.Set(dValue);
                    bOk = true;
                }
            }
            else
            {
                float xx = 0.5f * (m_cDownCoord1.x + m_cDownCoord2.x);
                float yy = 0.5f * (m_cDownCoord1.y + m_cDownCoord2.y);
                h = TGsGlobal.States.GraphGroup.GetHeigh(xx, yy, iPointNum, cHeighs);
                double dValue = 0;
                TGsGlobal.States.GraphGroup.UserToDevice(h, ref dValue);
                Autodesk.Revit.DB.Parameter pPar;
                pPar = pWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                if (pPar != null)
                {
                    pPar.Set(dValue);
                    bOk = true;
                }

            }
            // Only a top change also updates the centre height on the element and the type-52 tag.
            // A base change stops after writing the offset.
            if (bOk)
            {
                if (bTopH)
                {
                    float xh = h;
                    TGsGlobal.States.GraphGroup.WriteCenterHeighToEle(m_ele, xh);
                    bool bfreeGroup = false;
                    // Without a tag list from the caller, one is fetched for this call and cleared
                    // at the end. A caller-supplied list is updated in place and left filled for
                    // later calls.
                    if (pTagHead == null)
                    {
                        pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_GenericAnnotation, 52);
                        bfreeGroup = true;
                    }


                    // A tag is added when the new height is not about zero and none exists. An
                    // existing tag is deleted, and dropped from the list, when the height is about
                    // zero, within 0.001.
                    IndependentTag pFind = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, m_ele, null);
                    if (pFind == null)
                    {
                        if (Math.Abs(xh) > 0.001)
                        {
                            pFind = AddLoadTag(null, 52);
                            if (pFind != null)
                            {
                                pTagHead.AddLast(pFind);
                            }
                        }
                    }
                    else
                    {
                        if (Math.Abs(xh) <= 0.001)
                        {
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pFind.Id);
                            pTagHead.Remove(pFind);
                        }
                    }
                    if (bfreeGroup)
                    {
                        if (pTagHead != null)
                        {
                            pTagHead.Clear();
                            pTagHead = null;
                        }
                    }
                }
            }
            return bOk;
        }
        /// <summary>
        /// 前后盘移
        /// </summary>
        /// <param name="chPSType">1：顺时针旋转90度。2：逆时针旋转90度。3：中对齐。4：正向移动。5：反向移动。6：定位线移动1/2厚度 7：回初始（没有正式使用）</param>
        /// <param name="fDist"></param>
        /// <returns></returns>
        public override bool PS(sbyte chPSType,float fDist)
        {
            // Moves the wall sideways by an offset found by FindThroughAxisLine. chPSType only
            // chooses the search start point and direction. A wall whose level cannot be found is
            // left untouched, and false is returned.
            bool bOk =false;
            Level pCurLevel = GetEleLevel();
            if (pCurLevel == null)
            {
                return bOk;
            }
            float angle,fAfterDist;
            // a1 is the wall's normal angle: the end angle minus 90, kept in [0,360). c1 and s1
            // are the unit normal, and x,y start at the midpoint of the top axis.
            float a1 = GetEndAngle();
            a1 -=90;
            if (a1 < 0)
            {
                a1 += 360;
            }


            float a2 = a1 * 3.1415925f / 180;
            float c1, s1;
            c1 = (float)Math.Cos(a2);
            s1 = (float)Math.Sin(a2);
            float x, y, xx, yy;
            xx = yy = 0;
            // Here l holds the wall width (GetB) and w the length. The face points below are
            // offsets of half of l along the normal.
            x = 0.5f * (m_cUpCoord1.x + m_cUpCoord2.x);
            y = 0.5f * (m_cUpCoord1.y + m_cUpCoord2.y);
            float l = GetB();
            float w= GetWallLength();
            fAfterDist = fDist;
            // The 80- and 10-degree thresholds split the normal angles into the two cases each
            // type uses. Types 1, 2 and 3 use 80; types 5, 6 and the default use 10.
            float f90 = 80;
            float f90_1 = 10;
            // Since a1 + 90 equals the end angle, the searches run along or against the wall. For
            // an end angle of 0, a1 is 270, which is in neither range, so type 1 searches at 180
            // from the face at -0.5*l in y.
            if (chPSType == 1)
            {
                if (a1 > 360 - f90 || a1 <= 90 + f90)
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    x -= 0.5f * l * c1;
                    y -= 0.5f * l * s1;
                }
                else
                {
                    angle = a1 - 90;
                    if (angle < 0) angle += 360;
                    x += 0.5f * l * c1;
                    y += 0.5f * l * s1;
                }
            }
            else if (chPSType == 2)
            {
                // For types 2 and 5, both branches search along the end angle from the axis
                // midpoint, with fAfterDist forced to 0.
                if (a1 > 360 - f90 || a1 <= 90 + f90)
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    fAfterDist = 0;
                }
                else
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    fAfterDist = 0;
                }
            }
            else if (chPSType == 3)
            {
                // Type 3 swaps type 1's choices. For an end angle of 0 it searches at 0 from the
                // face at +0.5*l in y.
                if (a1 > 360 - f90 || a1 <= 90 + f90)
                {
                    angle = a1 - 90;
                    if (angle < 0) angle += 360;
                    x += 0.5f * l * c1;
                    y += 0.5f * l * s1;
                }
                else
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    x -= 0.5f * l * c1;
                    y -= 0.5f * l * s1;
                }
            }
            else if (chPSType == 6)
            {
                // Type 6, like the default branch, uses the narrower 10-degree threshold, which
                // changes which side is picked for normals between 90 and 170 degrees, or between
                // 350 and 360.
                if (a1 > 360 - f90_1 || a1 <= 180 - f90_1)
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    x -= 0.5f * l * c1;
                    y -= 0.5f * l * s1;
                }
                else
                {
                    angle = a1 - 90;
                    if (angle < 0) angle += 360;
                    x += 0.5f * l * c1;
                    y += 0.5f * l * s1;
                    
                }
            }
            else if (chPSType == 5)
            {
                if (a1 > 360 - f90_1 || a1 <= 180 - f90_1)
                {
                    angle = a1 +90;
                    if (angle >= 360) angle -= 360;
                    fAfterDist = 0;
                }
                else
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    fAfterDist = 0;
                }
            }
            else
            {
                if (a1 > 360 - f90_1 || a1 <= 180 - f90_1)
                {
                    angle = a1 - 90;
                    if (angle < 0) angle += 360;
                    x += 0.5f * l * c1;
                    y += 0.5f * l * s1;
                }
                else
                {
                    angle = a1 + 90;
                    if (angle >= 360) angle -= 360;
                    x -= 0.5f * l * c1;
                    y -= 0.5f * l * s1;
                }
            }
            // FindThroughAxisLine returns success in bOk and the offset to apply in xx,yy, in user
            // units.
            TGsGlobal.States.GraphGroup.FindThroughAxisLine(this, x, y, angle, fAfterDist, pCurLevel, ref bOk,
                    ref xx, ref yy);
            if (bOk)
            {
                // An offset under 0.001 in both x and y causes no move. The move's z is 0, so the
                // wall only shifts in plan.
                if (Math.Abs(xx) > 0.001f || Math.Abs(yy) > 0.001f)
                {
                    double x1, y1, z1;
                    x1 = y1 = z1 = 0;
                    TGsGlobal.States.GraphGroup.UserToDevice(xx, yy, ref x1, ref y1);
                    XYZ reightOffset = new XYZ(x1, y1, z1);
                    ElementTransformUtils.MoveElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, m_ele.Id, reightOffset);
                }
            }
            return bOk;
        }
        /// <summary>
        /// Draws a 3D local axis marker at the top-edge midpoint, lowered by 0.1. The direction
        /// point depends on whether there is an element, and on its wall type name.
        /// </summary>
        public override void DrawLocCoord()
        {
            float cx, cy, cz, dx, dy, dz;
            // With no element, the second point is the midpoint offset by (y2-y1, x2-x1), taken
            // from the top ends.
            if (m_ele == null)
            {
                cx = 0.5f * (m_cUpCoord1.x + m_cUpCoord2.x);
                cy = 0.5f * (m_cUpCoord1.y + m_cUpCoord2.y);
                cz = 0.5f * (m_cUpCoord1.z + m_cUpCoord2.z) - 0.1f;
                dx = cx + (m_cUpCoord2.y - m_cUpCoord1.y);
                dy = cy + (m_cUpCoord2.x - m_cUpCoord1.x);
                dz = cz;
                TGsGlobal.States.GraphGroup.Draw3DCoord(cx, cy, cz, dx, dy, dz, 0, 12, false);
                return;
            }
            // For wall types whose name contains 砖, the second point is top end 2 itself.
            if (((Autodesk.Revit.DB.Wall)m_ele).WallType.Name.Contains("砖"))
            {
                cx = 0.5f * (m_cUpCoord1.x + m_cUpCoord2.x);
                cy = 0.5f * (m_cUpCoord1.y + m_cUpCoord2.y);
                cz = 0.5f * (m_cUpCoord1.z + m_cUpCoord2.z) - 0.1f;
                dx = m_cUpCoord2.x;
                dy = m_cUpCoord2.y;
                dz = cz;
                TGsGlobal.States.GraphGroup.Draw3DCoord(cx, cy, cz, dx, dy, dz, 0, 12, false);
                return;
            }
            // Every other element uses the same offset point as the no-element case.
            cx = 0.5f * (m_cUpCoord1.x + m_cUpCoord2.x);
            cy = 0.5f * (m_cUpCoord1.y + m_cUpCoord2.y);
            cz = 0.5f * (m_cUpCoord1.z + m_cUpCoord2.z) - 0.1f;
            dx = cx + (m_cUpCoord2.y - m_cUpCoord1.y);
            dy = cy + (m_cUpCoord2.x - m_cUpCoord1.x);
            dz = cz;
            TGsGlobal.States.GraphGroup.Draw3DCoord(cx, cy, cz, dx, dy, dz, 0, 12, false);
        }
        /// <summary>
        /// 两墙融合
        /// </summary>
        /// <param name="pWall"></param>
        /// <returns></returns>
        public override bool MergeWall(TWall pWall)
        {
            // Both walls must be flat at the same top height: this wall's two top z values, and
            // both of the other wall's, within 0.01 of this wall's end-2 z. Otherwise nothing is
            // merged.
            if (!(Math.Abs(m_cUpCoord1.z - m_cUpCoord2.z) < 0.01
                && Math.Abs(pWall.m_cUpCoord1.z - m_cUpCoord2.z) < 0.01
                && Math.Abs(pWall.m_cUpCoord2.z - m_cUpCoord2.z) < 0.01))
            {
                return false;
            }
            bool first;
            bool previous;
            // The four branches cover the four ways two walls can share an end. "first" is true
            // when the other wall touches this wall's end 2, so this wall keeps end 1 and grows at
            // end 2. "previous" is true when the other wall meets this wall with its end 2, so its
            // far end is its end 1.
            if (Math.Abs(pWall.m_cUpCoord1.x - m_cUpCoord2.x) < 0.01
                && Math.Abs(pWall.m_cUpCoord1.y - m_cUpCoord2.y) < 0.01)
            {
                first = true;
                previous = false;
            }
            else if (Math.Abs(pWall.m_cUpCoord2.x - m_cUpCoord2.x) < 0.01
                && Math.Abs(pWall.m_cUpCoord2.y - m_cUpCoord2.y) < 0.01)
            {
                first = true;
                previous = true;
            }
            else if (Math.Abs(pWall.m_cUpCoord2.x - m_cUpCoord1.x) < 0.01
                && Math.Abs(pWall.m_cUpCoord2.y - m_cUpCoord1.y) < 0.01)
            {
                first = false;
                previous = true;
            }
            else if (Math.Abs(pWall.m_cUpCoord1.x - m_cUpCoord1.x) < 0.01
                && Math.Abs(pWall.m_cUpCoord1.y - m_cUpCoord1.y) < 0.01)
            {
                first = false;
                previous = false;
            }
            else
            {
                return false;
            }
            // 记录原值
            float l1 = GetWallLength();
            // Both lengths are taken before any end moves, because the load positions are shifted
            // and mirrored by these original lengths below.
            float l2 = pWall.GetWallLength();


            // m_ele must have a location curve to be reshaped. Without one, false is returned
            // before any coordinate changes.
            LocationCurve locationCurve = m_ele.Location as LocationCurve;
            Autodesk.Revit.DB.Wall pWall2 = m_ele as Autodesk.Revit.DB.Wall;
            if (locationCurve == null)
            {
                return false;
            }

            // The replaced end takes the other wall's far end. The checks refuse a far end that
            // lands back on this wall's kept end, which would leave a zero-length wall. They use
            // 0.01 in x but 0.2 in y. For example, this (0,0)-(5,0) and other (5,0)-(9,0) make end
            // 2 become (9,0).
            if (first)
            {
                if (!previous)
                {
                    if (Math.Abs(pWall.m_cUpCoord2.x - m_cUpCoord1.x) < 0.01
                        && Math.Abs(pWall.m_cUpCoord2.y - m_cUpCoord1.y) < 0.2)
                    {
                        return false;
                    }
                    m_cUpCoord2.x = pWall.m_cUpCoord2.x;
                    m_cUpCoord2.y = pWall.m_cUpCoord2.y;


                    m_cDownCoord2.x = pWall.m_cDownCoord2.x;
                    m_cDownCoord2.y = pWall.m_cDownCoord2.y;
                }
                else
                {
                    if (Math.Abs(pWall.m_cUpCoord1.x - m_cUpCoord1.x) < 0.01
                        && Math.Abs(pWall.m_cUpCoord1.y - m_cUpCoord1.y) < 0.2)
                    {
                        return false;
                    }
                    m_cUpCoord2.x = pWall.m_cUpCoord1.x;
                    m_cUpCoord2.y = pWall.m_cUpCoord1.y;


                    m_cDownCoord2.x = pWall.m_cDownCoord1.x;
                    m_cDownCoord2.y = pWall.m_cDownCoord1.y;
                }
            }
            else
            {
                if (!previous)
                {
                    if (Math.Abs(pWall.m_cUpCoord2.x - m_cUpCoord2.x) < 0.01
                        && Math.Abs(pWall.m_cUpCoord2.y - m_cUpCoord2.y) < 0.2)
                    {
                        return false;
                    }
                    m_cUpCoord1.x = pWall.m_cUpCoord2.x;
                    m_cUpCoord1.y = pWall.m_cUpCoord2.y;


                    m_cDownCoord1.x = pWall.m_cDownCoord2.x;
                    m_cDownCoord1.y = pWall.m_cDownCoord2.y;
                }
                else
                {
                    if (Math.Abs(pWall.m_cUpCoord1.x - m_cUpCoord2.x) < 0.01
                        && Math.Abs(pWall.m_cUpCoord1.y - m_cUpCoord2.y) < 0.2)
                    {
                        return false;
                    }
                    m_cUpCoord1.x = pWall.m_cUpCoord1.x;
                    m_cUpCoord1.y = pWall.m_cUpCoord1.y;


                    m_cDownCoord1.x = pWall.m_cDownCoord1.x;
                    m_cDownCoord1.y = pWall.m_cDownCoord1.y;
                }
            }
            // The new location line keeps the z of the current curve's start, so the move changes
            // only the plan position.
            double y,x,z,y2,x2;
            z = 0;
            if (locationCurve.Curve != null)
            {
                z = locationCurve.Curve.GetEndPoint(0).Z;
            }
            y = x = 0;
            y2 = x2 = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(m_cUpCoord1.x, m_cUpCoord1.y,ref x, ref y);
            TGsGlobal.States.GraphGroup.UserToDevice(m_cUpCoord2.x, m_cUpCoord2.y, ref x2, ref y2);
            // 修改构件的定位线
            XYZ point1 = new XYZ(x, y, z);
            XYZ point2 = new XYZ(x2, y2, z);

            Line line = Line.CreateBound(point1, point2);

            
            // End joins are disallowed at both ends while the location curve is replaced, then
            // allowed again. The new curve is therefore set while no end join is held on the wall.
            Autodesk.Revit.DB.WallUtils.DisallowWallJoinAtEnd(pWall2, 0);
            Autodesk.Revit.DB.WallUtils.DisallowWallJoinAtEnd(pWall2, 1);
            locationCurve.Curve = line;
            Autodesk.Revit.DB.WallUtils.AllowWallJoinAtEnd(pWall2, 0);
            Autodesk.Revit.DB.WallUtils.AllowWallJoinAtEnd(pWall2, 1); 


            // 合并荷载
            FormFemLoadFromShareParam();
            // Both walls' load lists are refreshed from their shared parameters before being
            // combined.
            pWall.FormFemLoadFromShareParam();
            // The other wall runs the opposite way when it meets this wall end 2 to end 2 or end 1
            // to end 1; its load positions are then mirrored over its own length l2, so they run
            // in this wall's direction.
            if (first == previous)
            {
                if (pWall.m_pLoadHead != null && pWall.m_pLoadHead.First != null)
                {
                    foreach (CFemLoad p in pWall.m_pLoadHead)
                    {
                        p.ChangeDir(l2);
                    }
                }
            }
            

            // 1. 原来的荷载全部向后退
            if (first)
            {
                // Loads on the wall that ends up second along the merged wall are shifted by the
                // first wall's length. For example, with l1 5, the other wall's load at 1 moves to
                // 6.
                if (pWall.m_pLoadHead != null && pWall.m_pLoadHead.First != null)
                {
                    foreach (CFemLoad p in pWall.m_pLoadHead)
                    {
                        p.AddLength(l1);
                    }
                }
            }
            else
            {
                if (m_pLoadHead != null && m_pLoadHead.First != null)
                {
                    foreach (CFemLoad p in m_pLoadHead)
                    {
                        p.AddLength(l2);
                    }
                }
            }
            //2.顺寻归辑
            TLinkedList<CFemLoad> pNew = new TLinkedList<CFemLoad>();
            // This wall's loads are copied in order. A load that EqualLoad matches in the other
            // list removes its first match there, so the pair ends up as one entry, namely this
            // wall's.
            if (m_pLoadHead != null && m_pLoadHead.First != null)
            {
                TLinkedListNode<CFemLoad> pNode1, pNode2;
                pNode1 = m_pLoadHead.First;
                do
                {
                    // 是否在融合的荷载中存在
                    bool bFind = false;
                    pNode2 = null;
                    if (pWall.m_pLoadHead != null && pWall.m_pLoadHead.First != null)
                    {
                        pNode2 = pWall.m_pLoadHead.First;
                        do
                        {
                            if (pNode2.Value.EqualLoad(pNode1.Value))
                            {
                                // 找到了原始荷载
                                // 相同就融合起来
                                // 将第一墙的荷载添加进去
                                bFind = true;
                                break;
                            }
                            pNode2 = pNode2.Next;
                        } while (pNode2 != null);
                    }
                    if (bFind)
                    {
                        // 将与第一墙相同的荷载添加进去。
                        pNew.AddLast(pNode1.Value);
                        if (pNode2 != null)
                        {
                            pWall.m_pLoadHead.Remove(pNode2.Value);
                        }
                    }
                    else
                    {
                        // 如果没有则，将第一墙的荷载加进去
                        pNew.AddLast(pNode1.Value);
                    }
                    pNode1 = pNode1.Next;
                } while (pNode1 != null);
                
                // This wall's old list is cleared once its loads are in pNew, and pNew then
                // replaces it.
                m_pLoadHead.Clear();
            }
            // 将第二个列的加入进去。
            if (pWall.m_pLoadHead != null && pWall.m_pLoadHead.First != null)
            {
                // The other wall's remaining loads, those without a match, are appended after this
                // wall's loads.
                TLinkedListNode<CFemLoad> pNode2 = pWall.m_pLoadHead.First;
                do
                {
                    pNew.AddLast(pNode2.Value);
                    pNode2 = pNode2.Next;
                } while (pNode2 != null);
                // The other wall's list is emptied. Its element and graph object are left for the
                // caller.
                pWall.m_pLoadHead.Clear();
            }
            // The merged list becomes this wall's and is written back into its element's shared
            // parameters.
            m_pLoadHead = pNew;
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(m_pLoadHead, m_ele, false);
            return true;
        }
        /// <summary>
        /// A quick box test on (xx2,yy2) alone, widened by the width plus 2 user units, decides
        /// whether the element search runs. A null return leaves fDist at 0.
        /// </summary>
        public override Reference FindRefenceForParallel(float xx1, float yy1, float xx2, float yy2, float cosangle, float sinangle, out float fDist)
        {
            fDist = 0;
            float fSpace = (float)2;
            float x1, y1, x2, y2;
            x1 = m_cUpCoord1.x;
            y1 = m_cUpCoord1.y;
            x2 = m_cUpCoord2.x;
            y2 = m_cUpCoord2.y;

            // The margin is the wall width plus the fixed 2-unit space, so points a little beyond
            // the wall still reach the element search.
            float wid = GetB()+fSpace;

            if (x1 > x2)
            {
                if (xx2 < x2 - wid) return null;
                if (xx2 > x1 + wid) return null;
            }
            else
            {
                if (xx2 < x1 - wid) return null;
                if (xx2 > x2 + wid) return null;
            }
            if (y1 > y2)
            {
                if (yy2 < y2 - wid) return null;
                if (yy2 > y1 + wid) return null;
            }
            else
            {
                if (yy2 < y1 - wid) return null;
                if (yy2 > y2 + wid) return null;
            }
            // The real search for a parallel reference on the Revit element is done by
            // FindEleRefenceForParallel. It also sets fDist.
            return TGsGlobal.States.GraphGroup.FindEleRefenceForParallel(m_ele, xx1, yy1, xx2, yy2, cosangle, sinangle, out fDist);
        }
        /// <summary>
        /// 预制墙体
        /// 楼梯只有水平标高，没有垂直标高 Level1 和 RDLevel
        /// 斜坡无水平标高，只有垂直标高 Level1 和 RDLevel
        /// </summary>
        /// <param name="bDirect"></param>
        /// <param name="fSupportWide"></param>
        /// <param name="fHeigh"></param>
        /// <param name="familySymbol"></param>
        /// <returns></returns>
        public bool PartPrecast1(bool bDirect,float fSupportWide,float fHeigh,Autodesk.Revit.DB.FamilySymbol familySymbol)
        {
            
            // 角度
            float angle =GetEndAngle();
            // The end angle in degrees gives the direction for placing the precast piece along the
            // wall. The angle itself is reused below as the instance rotation.
            float cosf = (float)Math.Cos(angle * Math.PI / 180);
            float sinf = (float)Math.Sin(angle * Math.PI / 180);
            // 获取类型，厚度，水平中心距离
            float fEleWallWide=0;
            float fEleWallLevelDis;
            float fEleWallUpDis =fEleWallLevelDis=fEleWallWide= 0;
            // The precast family reports its width, horizontal distance and top distance. If it
            // cannot, nothing is placed and false is returned.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(familySymbol,
                ref fEleWallWide, ref fEleWallLevelDis, ref fEleWallUpDis))
            {
                return false;
            }
            
            float x1, y1;
            // For angles in [92,272), bDirect measures from end 1 and the instance rotation is
            // flipped by 180. Otherwise bDirect measures from end 2. The offset is fSupportWide
            // plus half the horizontal distance: wall (0,0)-(10,0), bDirect true, support 0.2 and
            // distance 1.0 give x 9.3.
            if (angle >= 92 && angle < 272)
            {
                if (bDirect)
                {
                    x1 = m_cUpCoord1.x + (fSupportWide + 0.5f * fEleWallLevelDis) * cosf;
                    y1 = m_cUpCoord1.y + (fSupportWide + 0.5f * fEleWallLevelDis) * sinf;
                }
                else
                {
                    x1 = m_cUpCoord2.x - (fSupportWide + 0.5f * fEleWallLevelDis) * cosf;
                    y1 = m_cUpCoord2.y - (fSupportWide + 0.5f * fEleWallLevelDis) * sinf;
                }
                angle += 180;
                if (angle >= 360) angle -= 360;
            }
            else
            {
                if (!bDirect)
                {
                    x1 = m_cUpCoord1.x + (fSupportWide + 0.5f * fEleWallLevelDis) * cosf;
                    y1 = m_cUpCoord1.y + (fSupportWide + 0.5f * fEleWallLevelDis) * sinf;
                }
                else
                {
                    x1 = m_cUpCoord2.x - (fSupportWide + 0.5f * fEleWallLevelDis) * cosf;
                    y1 = m_cUpCoord2.y - (fSupportWide + 0.5f * fEleWallLevelDis) * sinf;
                }
            }


            
            float fUp, fDown;
            // 计算z坐标
            if (Math.Abs(m_cUpCoord1.x - m_cUpCoord2.x) > Math.Abs(m_cUpCoord1.y - m_cUpCoord2.y))
            {
                // The top height at the placement point is interpolated along the dominant axis of
                // the top edge, as in the split methods.
                fUp = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (x1 - m_cUpCoord1.x) / (m_cUpCoord2.x - m_cUpCoord1.x);
            }
            else
            {
                fUp = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * (y1 - m_cUpCoord1.y) / (m_cUpCoord2.y - m_cUpCoord1.y);
            }
            double dx1,dy1, dz1;
            dx1 = dy1 = dz1 = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref dx1, ref dy1);
            // The target height is the interpolated top plus fHeigh minus the family's top
            // distance, converted to Revit units.
            TGsGlobal.States.GraphGroup.UserToDevice(fUp + fHeigh - fEleWallUpDis, ref dz1);
            XYZ pPoint = new XYZ(dx1, dy1, 0);

            Level pCurLevel;
            pCurLevel =GetEleLevel();
          
            
            // The placement point is at z 0. The height is applied afterwards as an offset from
            // the wall's level, so the level elevation is subtracted here.
            dz1 -= pCurLevel.Elevation;
            Autodesk.Revit.DB.FamilyInstance instance = null;
            // A variant symbol whose family and type names are the original family name plus a
            // fixed suffix is preferred. When found, the symbol's parameters are copied onto the
            // instance and its name is stored in a property. Otherwise the original symbol is
            // placed.
            string str = familySymbol.Family.Name + "可拖动";
            Autodesk.Revit.DB.FamilySymbol familySymbol1 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, str, str);
            if (familySymbol1 == null)
            {
                instance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pPoint, familySymbol, pCurLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            }
            else
            {
                instance = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pPoint, familySymbol1, pCurLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                TGsGlobal.States.GraphGroup.ModCanMovePrecastWallParam(familySymbol, instance);
                TGsGlobal.States.GraphGroup.ModEleProperty(instance, "构件名称", familySymbol.Name, "");
            }
            // 是否需要旋转
            if (instance != null)
            {
                Parameter pPar;
                pPar = instance.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                // The instance elevation parameter takes the level-relative height computed above,
                // when the instance has that parameter.
                if (pPar != null)
                {
                    pPar.Set(dz1);
                }
                // A rotation beyond 0.01 degrees turns the instance about a vertical axis through
                // its insertion point, on the level. dToHudu converts the degrees.
                if (Math.Abs(angle) > 0.01)
                {
                    XYZ Pt1 = new XYZ(dx1, dy1, pCurLevel.Elevation);
                    XYZ Pt2 = new XYZ(dx1, dy1, pCurLevel.Elevation + 1);

                    Line axis = Line.CreateBound(Pt1, Pt2);
                    ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,
                    instance.Id, axis, TGsGlobal.dToHudu(angle));
                }
            }
            
            return true;
        }
        
    }
}
