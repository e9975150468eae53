/*
 * Models a curved wall as a plan arc, stored in the group's user coordinates as a centre, a radius
 * and two end angles in degrees, plus top and bottom corner points at both ends.
 * GetParamFromElement reads these fields from a Revit wall, and the geometric members (crossing
 * points, hit and rectangle tests, length, midpoint, Revit curve, hole placement) read them, so
 * the fields must be filled before those members are used. OneToTwo and OneToTwo1 split a wall at
 * a point or around a coupling-beam opening. They create new Revit walls and TArcWall objects on
 * the shared wall list, and copy design properties, loads and tags onto the pieces. Shared state
 * lives in TGsGlobal.States.GraphGroup: the active document, the wall and crossing-point lists,
 * and the DeviceToUser and UserToDevice conversions between Revit values and user units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using GsNetTools;                        
using PrivoNiaTools;



namespace PrivoNia
{
    public class TArcWall : TWall
    {
        /// <summary>
        /// Plan centre of the arc in user units, converted from the Revit arc centre by
        /// GetParamFromElement and copied unchanged into every piece made by the split methods.
        /// </summary>
        public float        m_fCenterX;
        public float        m_fCenterY;
        /// <summary>
        /// Radius in user units. The code divides by it to turn arc lengths into angles, so a zero
        /// radius makes those angles non-finite.
        /// </summary>
        public float        m_fRadius;
        /// <summary>
        /// Start and end angles in degrees, measured from the centre. The arc is read
        /// counterclockwise from m_fAngle1 to m_fAngle2, and when m_fAngle2 is the smaller value
        /// the arc crosses 0 degrees, as handled by the wrap checks throughout.
        /// </summary>
        public float        m_fAngle1;
        public float        m_fAngle2;


        public TArcWall()
        { }
        ~TArcWall()
        {
        }


        /// <summary>
        /// Always true for this class, so code holding a TWall can tell an arc wall apart without a
        /// type test.
        /// </summary>
        public override bool  IsArc()
        {
            return true;
        }

        /// <summary>
        /// Fills the arc fields and the four corner points from m_ele, cast to a Revit Wall. The
        /// top height is the top level's elevation plus the top offset, and the bottom height is
        /// the base level's elevation plus the base offset, each then converted to user units.
        /// Returns false and shows a message box when the location is not an arc in a horizontal
        /// plane. GetBHFromEle fills width and height in either case.
        /// </summary>
        public override bool GetParamFromElement(Document pDoc=null)
        {
            Autodesk.Revit.DB.Wall pWall = m_ele as Autodesk.Revit.DB.Wall;

            double uu = 0.0;
            Autodesk.Revit.DB.Parameter pTa1 = pWall.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
            if (pTa1 != null)
            {
                uu = pTa1.AsDouble();
            }
            double vv = 0.0;
            Autodesk.Revit.DB.Parameter pTa2 = pWall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
            if (pTa2 != null)
            {
                vv = pTa2.AsDouble();
            }
            double zz = 0;
            // Levels are cleared first. A wall whose WALL_HEIGHT_TYPE element is not a level
            // leaves m_pTopLevel null and zz at 0, so zTop is then just the top offset.
            m_pTopLevel = null;
            m_pBottomLevel = null;
            Autodesk.Revit.DB.Parameter param = pWall.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_HEIGHT_TYPE);
            if (param != null)
            {
                // WALL_HEIGHT_TYPE holds the top constraint as an element id, and the cast to
                // Level gives null when that element is not a level.
                Level topLeve = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(param.AsElementId()) as Level;
                if (topLeve != null) zz = topLeve.Elevation;
                m_pTopLevel = topLeve;
            }
            double zzb = 0;
            Autodesk.Revit.DB.Parameter paramb = pWall.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_BASE_CONSTRAINT);
            if (paramb != null)
            {
                Level bottomLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paramb.AsElementId()) as Level;
                zzb = bottomLevel.Elevation;
                m_pBottomLevel = bottomLevel;
            }

            // Example: top level at 3.0 with top offset 0.5 gives zTop 3.5, and base level at 0.0
            // with base offset 0.2 gives zBottom 0.2, all in Revit units before conversion.
            double zTop = zz + uu;
            double zBottom = zzb + vv;
            
            bool bTrue = false;
            Autodesk.Revit.DB.LocationCurve loc = pWall.Location as Autodesk.Revit.DB.LocationCurve;
            if (loc != null)
            {
                Autodesk.Revit.DB.Arc arc = loc.Curve as Autodesk.Revit.DB.Arc;
                if (arc != null)
                {
                    Autodesk.Revit.DB.XYZ pnt1 = arc.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ pnt2 = arc.GetEndPoint(1);

                    float fx1, fy1, fx2, fy2;
                    fx1 = fy1 = fx2 = fy2 = 0;
                    
                    // Only two heights are converted, so both top corners get zTop1 and both
                    // bottom corners get zBottom1. A newly read wall is therefore level along its
                    // length, even though the split methods interpolate between end heights.
                    float zTop1 = 0;
                    float zBottom1 = 0;
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fx1, ref fy1, pnt1.X, pnt1.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref zTop1, zTop);

                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fx2, ref fy2, pnt2.X, pnt2.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref zBottom1, zBottom);
                    m_cUpCoord1.x = fx1;
                    m_cUpCoord1.y = fy1;
                    m_cUpCoord1.z = zTop1;
                    m_cUpCoord2.x = fx2;
                    m_cUpCoord2.y = fy2;
                    m_cUpCoord2.z = zTop1;
                    m_cDownCoord1.x = fx1;
                    m_cDownCoord1.y = fy1;
                    m_cDownCoord1.z = zBottom1;
                    m_cDownCoord2.x = fx2;
                    m_cDownCoord2.y = fy2;
                    m_cDownCoord2.z = zBottom1;
                    // Centre, radius and angles are set only when CyriLin.IsZPlane accepts the
                    // arc's axes. Otherwise bTrue stays false and these fields keep whatever
                    // values they held before.
                    if (CyriLin.IsZPlane(arc.XDirection, arc.YDirection))
                    {
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fCenterX, ref m_fCenterY, arc.Center.X, arc.Center.Y);
                        // Angles are taken from the converted centre to the converted end points,
                        // so they are in the same user frame as m_cUpCoord1 and m_cUpCoord2.
                        m_fAngle1 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, m_cUpCoord1.x, m_cUpCoord1.y);
                        m_fAngle2 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, m_cUpCoord2.x, m_cUpCoord2.y);
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fRadius, arc.Radius);
                        XYZ dir1 = arc.XDirection;
                        XYZ dir2 = arc.YDirection;
                        // When TGsGlobal.Area of the origin and the arc's two in-plane axes is
                        // negative, the end angles are swapped. The corner points keep the Revit
                        // endpoint order, so after a swap m_cUpCoord1 lies at m_fAngle2;
                        // EndAndLineSameDir compares these two orders.
                        if (TGsGlobal.Area(0, 0, (float)dir1.X, (float)dir1.Y, (float)dir2.X, (float)dir2.Y) < 0.0f)
                        {
                            float fAng = m_fAngle1;
                            m_fAngle1 = m_fAngle2;
                            m_fAngle2 = fAng;
                        }
                        bTrue = true;
                    }
                }
            }

            if (bTrue == false)
            {
                System.Windows.Forms.MessageBox.Show("GetParamFromElement中弧墙没有找到端点坐标!");
            }
            // Width and height are read even when the arc was not found, so m_fB and m_fH are
            // refreshed on either return value.
            GetBHFromEle(ref m_fB, ref m_fH);
            return bTrue;
        }

        /// <summary>
        /// Finds where the segment (xx1,yy1)-(xx2,yy2) meets this wall's arc, with each arc end
        /// lengthened along the circle by fEndStrecthLen. Each hit becomes a TCrossPoint that
        /// refers back to this wall and is appended to the group's m_pCrossHead list. Returns true
        /// when one or two points were added.
        /// </summary>
        public override bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2, float fEndStrecthLen)
        {
            int iClass; 
            TCrossPoint pCrossPoint;

            // Quick rejection: if both segment ends lie beyond the same side of the circle's
            // bounding box, widened by the stretch length, the segment cannot touch the arc.
            if (xx1 < m_fCenterX - m_fRadius - fEndStrecthLen && xx2 < m_fCenterX - m_fRadius - fEndStrecthLen) return false;
            if (xx1 > m_fCenterX + m_fRadius + fEndStrecthLen && xx2 > m_fCenterX + m_fRadius + fEndStrecthLen) return false;
            if (yy1 < m_fCenterY - m_fRadius - fEndStrecthLen && yy2 < m_fCenterY - m_fRadius - fEndStrecthLen) return false;
            if (yy1 > m_fCenterY + m_fRadius + fEndStrecthLen && yy2 > m_fCenterY + m_fRadius + fEndStrecthLen) return false;

            float fBeginAngle1 = m_fAngle1;
            float fBeginAngle2 = m_fAngle2;
            // The stretch length is turned into degrees of arc. Example: R 5 and stretch 0.5 give
            // 0.1 rad, about 5.73 degrees.
            float fArc = fEndStrecthLen / m_fRadius * 180.0f / (float)GsConst.k_fPI;
            // angdelta becomes the open gap of the circle not covered by the wall. Capping each
            // end's extension at 30 percent of that gap keeps the two extended ends from meeting.
            // Example: an arc from 0 to 270 leaves a 90-degree gap, so the cap is 27 and 5.73 is
            // kept.
            float angdelta = fBeginAngle2 - fBeginAngle1;
            if (angdelta < 0.0f) angdelta += 360.0f;
            angdelta = 360.0f - angdelta;
            if (fArc > angdelta * 0.30f) fArc = 0.30f * angdelta;

            // Extended ends are wrapped back into 0 to 360. Example: 0 minus 5.73 gives 354.27,
            // and 270 plus 5.73 gives 275.73.
            if ((fBeginAngle1 -= fArc) < 0.0f) fBeginAngle1 += 360.0f;
            if ((fBeginAngle2 += fArc) >= 360.0f) fBeginAngle2 -= 360.0f;
            float fLeftBottomx, fLeftBottomy;
            fLeftBottomx = fLeftBottomy = 0.0f;
            // iClass is the number of crossings reported by LineCircleCross. The two out values
            // are then used as angles in degrees on this circle, not as coordinates.
            iClass = TGsGlobal.LineCircleCross(xx1, yy1, xx2, yy2, m_fCenterX, m_fCenterY, m_fRadius, fBeginAngle1, fBeginAngle2, ref fLeftBottomx, ref fLeftBottomy);
            if (iClass != 0)
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null) { System.Windows.Forms.MessageBox.Show("内存不够!"); return false; }
                pCrossPoint.graph = this;
                // Each point is rebuilt from the centre, radius and returned angle, so it lies
                // exactly on this wall's circle.
                pCrossPoint.x = m_fCenterX + m_fRadius * (float)Math.Cos(fLeftBottomx * GsConst.k_fPI / 180.0f);
                pCrossPoint.y = m_fCenterY + m_fRadius * (float)Math.Sin(fLeftBottomx * GsConst.k_fPI / 180.0f);
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
                // The second out angle is read only when two crossings were reported.
                if (iClass == 2)
                {
                    pCrossPoint = new TCrossPoint();
                    if (pCrossPoint == null) { System.Windows.Forms.MessageBox.Show("内存不够!"); return false; }
                    pCrossPoint.graph = this;
                    pCrossPoint.x = m_fCenterX + m_fRadius * (float)Math.Cos(fLeftBottomy * GsConst.k_fPI / 180.0f);
                    pCrossPoint.y = m_fCenterY + m_fRadius * (float)Math.Sin(fLeftBottomy * GsConst.k_fPI / 180.0f);
                    TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
                }
                return true;
            }
            return false;
        }

        // 圆弧墙和弧线的交点
        // (xcen, ycen)弧心 r半径 [a1, a2]弧角度
        public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, float fEndStrecthLen)
        {
            // Quick rejection compares the other arc's full circle box with this circle's box
            // widened by fEndStrecthLen. If the boxes are apart, no crossing is possible.
            if (xcen + r < m_fCenterX - m_fRadius - fEndStrecthLen) return false;
            if (xcen - r > m_fCenterX + m_fRadius + fEndStrecthLen) return false;
            if (ycen + r < m_fCenterY - m_fRadius - fEndStrecthLen) return false;
            if (ycen - r > m_fCenterY + m_fRadius + fEndStrecthLen) return false;

            // Each end angle is extended as in the line overload, with the same 30 percent cap on
            // the open gap.
            float fBeginAngle1 = m_fAngle1;
            float fBeginAngle2 = m_fAngle2;
            float fArc = fEndStrecthLen / m_fRadius * 180.0f / (float)GsConst.k_fPI;
            float angdelta = fBeginAngle2 - fBeginAngle1;
            if (angdelta < 0.0f) angdelta += 360.0f;
            angdelta = 360.0f - angdelta;
            if (fArc > angdelta * 0.30f) fArc = 0.30f * angdelta;

            if ((fBeginAngle1 -= fArc) < 0.0f) fBeginAngle1 += 360.0f;
            if ((fBeginAngle2 += fArc) >= 360.0f) fBeginAngle2 -= 360.0f;

            int iClass = 0;
            TCrossPoint pCrossPoint;
            bool bInCross = false;
            List<GsNetTools.CDouble2DPoint> pResultList = new List<GsNetTools.CDouble2DPoint>();
            // ArcArcCross fills pResultList with crossing points using a tolerance of 0.00001.
            // Only the first two entries are turned into TCrossPoint records, even if the list
            // holds more.
            CyriLin.ArcArcCross(xcen, ycen, r, a1, a2, m_fCenterX, m_fCenterY, m_fRadius, fBeginAngle1, fBeginAngle2, 0.00001, ref pResultList);
            iClass = pResultList.Count();
            if (iClass != 0)
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null) { System.Windows.Forms.MessageBox.Show("内存不够!"); return false; }
                pCrossPoint.graph = this;
                pCrossPoint.x = (float)pResultList[0].x;
                pCrossPoint.y = (float)pResultList[0].y;
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
                if (iClass == 2)
                {
                    pCrossPoint = new TCrossPoint();
                    if (pCrossPoint == null) { System.Windows.Forms.MessageBox.Show("内存不够!"); return false; }
                    pCrossPoint.graph = this;
                    pCrossPoint.x = (float)pResultList[1].x;
                    pCrossPoint.y = (float)pResultList[1].y;
                    TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
                }
                return true;
            }

            // With no crossing, the arcs may lie on the same circle. Centres and radii must agree
            // within half the wall thickness plus 0.0001. Example: thickness 0.2 gives a tolerance
            // of 0.1001.
            float figb = GetB();
            figb = 0.5f * figb + 0.0001f;
            if (Math.Abs(xcen - m_fCenterX) < figb && Math.Abs(ycen - m_fCenterY) < figb && Math.Abs(r - m_fRadius) < figb)
            {
                // The same tolerance is turned into degrees along this wall. Example: 0.1001 on
                // radius 5 is about 1.15 degrees.
                fArc = figb / m_fRadius * 180.0f / (float)GsConst.k_fPI;
                // Each of this wall's own end angles, not the extended ones, that lies on the
                // other arc within that tolerance yields a point placed on the other arc's circle.
                // Both ends can be added.
                if (TGsGlobal.OnArcSeg(m_fAngle1, a1, a2, fArc) == true)
                {
                    pCrossPoint = new TCrossPoint();
                    if (pCrossPoint == null) { System.Windows.Forms.MessageBox.Show("内存不够!"); return false; }
                    pCrossPoint.graph = this;
                    pCrossPoint.x = xcen + r * (float)Math.Cos(m_fAngle1 * GsConst.k_fPI / 180.0f);
                    pCrossPoint.y = ycen + r * (float)Math.Sin(m_fAngle1 * GsConst.k_fPI / 180.0f);
                    TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
                    bInCross = true;
                }
                if (TGsGlobal.OnArcSeg(m_fAngle2, a1, a2, fArc) == true)
                {
                    pCrossPoint = new TCrossPoint();
                    if (pCrossPoint == null) { System.Windows.Forms.MessageBox.Show("内存不够!"); return false; }
                    pCrossPoint.graph = this;
                    pCrossPoint.x = xcen + r * (float)Math.Cos(m_fAngle2 * GsConst.k_fPI / 180.0f);
                    pCrossPoint.y = ycen + r * (float)Math.Sin(m_fAngle2 * GsConst.k_fPI / 180.0f);
                    TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(pCrossPoint);
                    bInCross = true;
                }
            }
            return bInCross;
        }

        /// <summary>
        /// Returns true when (x,y) lies in the wall's band, between radius minus half the thickness
        /// and radius plus half the thickness, and its angle from the centre lies within the arc.
        /// Both limits are inclusive.
        /// </summary>
        public override bool OnGraph(float x, float y)
        {
            float fr = (float)Math.Sqrt((x - m_fCenterX) * (x - m_fCenterX) + (y - m_fCenterY) * (y - m_fCenterY));
            float b;

            b = 0.5f * GetB();
            if (fr < m_fRadius - b || fr > m_fRadius + b) return false;

            float fAng = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y);
            // For an arc that crosses 0, such as 300 to 30, the point's angle must lie in 300 to
            // 360 or 0 to 30. An angle of 10 passes and an angle of 200 fails.
            if (m_fAngle2 > m_fAngle1)
            {
                if (fAng >= m_fAngle1 && fAng <= m_fAngle2) return true;
            }
            else
            {
                if ((fAng >= m_fAngle1 && fAng <= 360.0f) || (fAng >= 0.0f && fAng <= m_fAngle2))
                    return true;
            }
            return false;
        }

        public override bool InRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
        {
            // The whole test is done by TGsGlobal.RectCaptureArc, with bRectCross passed through
            // to select its capture mode.
            return TGsGlobal.RectCaptureArc(m_fCenterX, m_fCenterY, m_fRadius, m_fAngle1, m_fAngle2, xx1, yy1, xx2, yy2, bRectCross);
        }

        /// <summary>
        /// Splits the wall at the angle of (x,y) into two arc walls. Both are appended to the
        /// group's wall list, and the first is returned. When bFormEle is true, matching Revit
        /// walls are created. Properties, end links, loads and tags are then shared out between the
        /// two pieces. Returns null when the arc is too short or its levels cannot be found.
        /// </summary>
        public override TGraph OneToTwo(float x, float y, bool bDisAllBeamWall = true, bool bDisEle=true)
        {
            // Spans under 0.1 degrees are rejected. Equal end angles give a span of 0 and are
            // rejected as well.
            float faaa = m_fAngle2 - m_fAngle1;
            if (faaa < 0.0f) faaa += 360.0f;
            if (Math.Abs(faaa) < 0.1f) return null;

            bool bFormEle = true;
            // Revit elements are skipped only when the caller passes bDisEle false and CanDis also
            // returns false. The pieces then have a null m_ele.
            if (bDisEle == false && CanDis() == false) bFormEle = false;

            Level topLevel, bottomLevel;  // 弧墙的Level
            topLevel = bottomLevel = null;
            // With an element, both level parameters must exist and resolve to levels, or the
            // split stops with null. Without one, the cached levels are used as they are.
            if (m_ele != null)
            {
                Autodesk.Revit.DB.Parameter param = m_ele.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
                Autodesk.Revit.DB.Parameter paramb = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_BASE_CONSTRAINT);
                if (param != null && paramb != null)
                {
                    topLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(param.AsElementId()) as Autodesk.Revit.DB.Level;
                    if (topLevel == null) return null;
                    bottomLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paramb.AsElementId()) as Autodesk.Revit.DB.Level;
                    if (bottomLevel == null) return null;
                }
                else return null;
            }
            else
            {
                topLevel = m_pTopLevel;
                bottomLevel = m_pBottomLevel;
            }
            float fBotZ, fTopZ;           // 设计标高
            double dbUpZ, dbBottomZ;     // 顶部和底部高差
            fBotZ = fTopZ = 0.0f;
            dbUpZ = dbBottomZ = 0.0;
            // fTopZ and fBotZ hold the top and base offsets in user units, not absolute heights.
            // They are passed with the levels to FormAnArcWall, so each piece keeps the original's
            // offsets.
            if (m_ele != null)
            {
                Autodesk.Revit.DB.Parameter pTa1 = m_ele.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
                Autodesk.Revit.DB.Parameter pTa2 = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);

                if (pTa1 != null)
                {
                    dbUpZ = pTa1.AsDouble();
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fTopZ, dbUpZ);
                }
                if (pTa2 != null)
                {
                    dbBottomZ = pTa2.AsDouble();
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fBotZ, dbBottomZ);
                }
            }

            float angH = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y);
            TCoord3D cUpCoord2 = new TCoord3D();
            TCoord3D cDownCoord2 = new TCoord3D();
            cUpCoord2.x = x;
            cUpCoord2.y = y;
            cDownCoord2.x = x;
            cDownCoord2.y = y;
            {
                float fma2 = m_fAngle2 - m_fAngle1;
                if (fma2 < 0)
                {
                    fma2 += 360.0f;
                }
                float fma1 = angH - m_fAngle1;
                if (fma1 < 0)
                {
                    fma1 += 360.0f;
                }
                // The heights at the split angle are interpolated linearly by angle. Example: an
                // arc from 0 to 90 split at 30 gives 30/90 = 1/3, so top heights of 3 and 6 give
                // 4. When both ends share a height, the result is that height.
                cUpCoord2.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * fma1 / fma2;    //当前角度的顶标高
                cDownCoord2.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * fma1 / fma2;   //当前角度的底标高
            }
            TArcWall pArcWall1 = null, pArcWall2 = null;
            Autodesk.Revit.DB.Element pEle = null;
            WallType pWallType = null;
            if (m_ele != null)
            {   // 圆弧墙的类型应该一样
                // Both pieces take the original's wall type. Without an element, pWallType stays
                // null.
                pWallType = (m_ele as Autodesk.Revit.DB.Wall).WallType;
            }
            if (bFormEle)
            {   // 形成第一个墙图元
                // The first piece runs from m_fAngle1 to angH, and the second from angH to
                // m_fAngle2. The two pieces share angH, so together they cover the original arc
                // exactly.
                pEle = TGsGlobal.States.GraphGroup.FormAnArcWall(pWallType, bottomLevel, topLevel, m_fCenterX, m_fCenterY, m_fRadius,
                    m_fAngle1, angH, fBotZ, fTopZ);
            }
            pArcWall1 = new TArcWall();
            if (pArcWall1 != null)
            {
                // The first piece keeps the original's start corners and ends at the interpolated
                // split corners. The second piece mirrors this.
                pArcWall1.m_cUpCoord1 = this.m_cUpCoord1;
                pArcWall1.m_cUpCoord2 = cUpCoord2;
                pArcWall1.m_cDownCoord1 = this.m_cDownCoord1;
                pArcWall1.m_cDownCoord2 = cDownCoord2;
                pArcWall1.m_fCenterX = m_fCenterX;
                pArcWall1.m_fCenterY = m_fCenterY;
                pArcWall1.m_fRadius = m_fRadius;
                pArcWall1.m_fAngle1 = m_fAngle1;
                pArcWall1.m_fAngle2 = angH;
                pArcWall1.m_ele = pEle;
                pArcWall1.m_pTopLevel = topLevel;
                pArcWall1.m_pBottomLevel = bottomLevel;
                TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pArcWall1);
            }
            else { return null; }

            if (bFormEle)
            {   // 形成第二个墙图元
                pEle = TGsGlobal.States.GraphGroup.FormAnArcWall(pWallType, bottomLevel, topLevel, m_fCenterX, m_fCenterY, m_fRadius,
                    angH, m_fAngle2, fBotZ, fTopZ);
            }
            pArcWall2 = new TArcWall();
            if (pArcWall2 != null)
            {
                pArcWall2.m_cUpCoord1 = cUpCoord2;
                pArcWall2.m_cUpCoord2 = this.m_cUpCoord2;
                pArcWall2.m_cDownCoord1 = cDownCoord2;
                pArcWall2.m_cDownCoord2 = this.m_cDownCoord2;
                pArcWall2.m_fCenterX = m_fCenterX;
                pArcWall2.m_fCenterY = m_fCenterY;
                pArcWall2.m_fRadius = m_fRadius;
                pArcWall2.m_fAngle1 = angH;
                pArcWall2.m_fAngle2 = m_fAngle2;
                pArcWall2.m_ele = pEle;
                pArcWall2.m_pTopLevel = topLevel;
                pArcWall2.m_pBottomLevel = bottomLevel;
                TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pArcWall2);
            }
            else { return null; }
            // for local cal
            m_cProperty.GetParamFromElement(m_ele);
            // The property set is read from the original element first. Each piece gets its own
            // Clone, which is then written to that piece's element.
            pArcWall1.m_cProperty = (SWallDesign)m_cProperty.Clone();
            pArcWall2.m_cProperty = (SWallDesign)m_cProperty.Clone();

            pArcWall1.m_cProperty.SetParamToElement(pArcWall1.m_ele);
            pArcWall2.m_cProperty.SetParamToElement(pArcWall2.m_ele);
            // The property tag check is made on the first piece only. If it passes, both pieces
            // are tagged.
            if (pArcWall1.m_cProperty.IsPropertySet(pArcWall1.m_ele))
            {
                FamilySymbol tagtype = TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_WallTags);
                if (tagtype != null)
                {
                    pArcWall1.AddPropertyTag(tagtype, GS_INDEPENDENT_TAG_TYPE.k_TagWallProperty);
                    pArcWall2.AddPropertyTag(tagtype, GS_INDEPENDENT_TAG_TYPE.k_TagWallProperty);
                }
            }


            // The start-side link m_pCB1 stays with the first piece and the end-side link m_pCB2
            // with the second. The inner ends, at the split, get no link.
            pArcWall1.m_pCB1 = this.m_pCB1;
            pArcWall1.m_pCB2 = null;
            pArcWall2.m_pCB1 = null;
            pArcWall2.m_pCB2 = this.m_pCB2;
            pArcWall1.m_fB = this.m_fB;
            // Each piece's m_fH is set to its arc length, not to a height.
            pArcWall1.m_fH = pArcWall1.GetWallLength();
            pArcWall2.m_fB = this.m_fB;
            pArcWall2.m_fH = pArcWall2.GetWallLength();
            // Loads are read from the original element's shared parameters into m_pLoadHead. They
            // are split by the two piece lengths, and each share is written back to its own
            // element.
            FormFemLoadFromShareParam();
            TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead,
                ref pArcWall1.m_pLoadHead, ref pArcWall2.m_pLoadHead, pArcWall1.GetWallLength(), pArcWall2.GetWallLength(), true, true);
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pArcWall1.m_pLoadHead, pArcWall1.m_ele, false);
            TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pArcWall2.m_pLoadHead, pArcWall2.m_ele, false);
            // Load tags are added only when the original had loads, and then only on pieces whose
            // share of the loads is not empty.
            if (m_pLoadHead != null && m_pLoadHead.Count() > 0)
            {
                Autodesk.Revit.DB.FamilySymbol tagtype = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_WallTags);
                if (tagtype != null)
                {
                    if (pArcWall1.m_pLoadHead.Count() > 0)
                        pArcWall1.AddPropertyTag(tagtype, GS_INDEPENDENT_TAG_TYPE.k_TagWallLoad);
                    if (pArcWall2.m_pLoadHead.Count() > 0)
                        pArcWall2.AddPropertyTag(tagtype, GS_INDEPENDENT_TAG_TYPE.k_TagWallLoad);
                }
            }
            // end for local cal
            return pArcWall1;
        }

        // 在弧墙上开洞
        public override bool OneToTwo1(sbyte chHolePosType, float fDistToEnd, float fL, float fH)
        {
            // Arcs under 0.1 degrees and openings shorter than 0.1 are rejected before any element
            // is read or created.
            float faaa = m_fAngle2 - m_fAngle1;
            if (faaa < 0.0f) faaa += 360.0f;
            if (Math.Abs(faaa) < 0.1f) return false;
            if (fL < 0.1) return false;

            float fWallLength = GetWallLength();
            float ffffa = GetEndAngle();
            // fDistToEnd is turned into a distance from the wall start. Example: wall length 10
            // and opening 2 give 4 for the centred type k_chHolePos2. With a distance of 3,
            // k_chHolePos1 counts from the far end and gives 10 − 2 − 3 = 5. Other types keep 3.
            // An opening that would overrun the wall by more than 0.01 shows a message and returns
            // false.
            if (chHolePosType == GsConst.k_chHolePos2)
            {
                if (fWallLength < fL - 0.01f)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                fDistToEnd = 0.5f * fWallLength - 0.5f * fL;
            }
            else
            {
                if (fWallLength < fDistToEnd + fL - 0.01f)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                if (chHolePosType == GsConst.k_chHolePos1)
                {
                    fDistToEnd = fWallLength - fL - fDistToEnd;
                }
            }

            Level topLevel, bottomLevel;
            topLevel = bottomLevel = null;
            // Both level parameters must exist and resolve to levels, or the method returns false
            // before anything is created.
            Autodesk.Revit.DB.Parameter param = m_ele.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE);
            Autodesk.Revit.DB.Parameter paramb = m_ele.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_BASE_CONSTRAINT);
            if (param != null && paramb != null)
            {
                topLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(param.AsElementId()) as Autodesk.Revit.DB.Level;
                if (topLevel == null) return false;
                bottomLevel = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(paramb.AsElementId()) as Autodesk.Revit.DB.Level;
                if (bottomLevel == null) return false;
            }
            else return false;

            // As in OneToTwo, the offsets in user units are passed to FormAnArcWall for both
            // remaining pieces.
            Autodesk.Revit.DB.Parameter pTa1 = m_ele.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET);
            Autodesk.Revit.DB.Parameter pTa2 = m_ele.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
            float fBotZ, fTopZ;
            double dbUpZ, dbBottomZ;
            fBotZ = fTopZ = 0.0f;
            dbUpZ = dbBottomZ = 0.0;
            if (pTa1 != null)
            {
                dbUpZ = pTa1.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fTopZ, dbUpZ);
            }
            if (pTa2 != null)
            {
                dbBottomZ = pTa2.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(ref fBotZ, dbBottomZ);
            }

            float fBeginAngle, fBeginAngle1, fBeginAngle2, fEndAngle;
            // An arc length is turned into an angle by dividing by the radius, so the opening's
            // start lies at m_fAngle1 in radians plus fDistToEnd/R. Example: start 0, R 5 and
            // distance 4 give 0.8 rad. The names fBeginAngle1 and fBeginAngle2 hold that point's x
            // and y.
            fBeginAngle = m_fAngle1 * (float)GsConst.k_fPI / 180.0f + fDistToEnd / m_fRadius;
            float fCosAngleh = (float)Math.Cos(fBeginAngle);
            float fSinAngleh = (float)Math.Sin(fBeginAngle);
            fBeginAngle1 = m_fCenterX + m_fRadius * fCosAngleh;
            fBeginAngle2 = m_fCenterY + m_fRadius * fSinAngleh;

            // The opening's end lies a further fL/R radians along the arc. Its x and y go into fa1
            // and fa2.
            fEndAngle = m_fAngle1 * (float)GsConst.k_fPI / 180.0f + (fDistToEnd + fL) / m_fRadius;       // 弧度
            fCosAngleh = (float)Math.Cos(fEndAngle);
            fSinAngleh = (float)Math.Sin(fEndAngle);
            float fa1, fa2, fb1, fb2;
            fa1 = m_fCenterX + m_fRadius * fCosAngleh;
            fa2 = m_fCenterY + m_fRadius * fSinAngleh;
            TCoord3D cUpCoord1, cUpCoord2, cDownCoord1, cDownCoord2, cUpCoord21, cDownCoord21;
            // Two points count as the same point when both coordinates differ by no more than half
            // the wall thickness plus 0.001.
            float diff_ = 0.5f * GetB() + 0.001f;
            TArcWall pWall1, pWall2;
            pWall1 = null; pWall2 = null;
            Autodesk.Revit.DB.Element pEle = null;
            WallType pWallType = null;
            pWallType = (m_ele as Autodesk.Revit.DB.Wall).WallType;
            m_cProperty.GetParamFromElement(m_ele);    // 取得原墙体信息
            FormFemLoadFromShareParam();               // 形成双效结点Load列表,这里不能进行Split，分段之后Loadmark的单效节点编号无法形成
                                                    // Split 的过程中只能复制过去即可

            // 剩余第一段墙
            if (Math.Abs(fBeginAngle1 - m_cUpCoord1.x) <= diff_ && Math.Abs(fBeginAngle2 - m_cUpCoord1.y) <= diff_)
            {   // 连梁的起点就是墙的起点，则不形成这段墙
                // When the opening starts at the wall start, no first piece is made, and the beam
                // starts at the wall's own start corners.
                cUpCoord2.x = m_cUpCoord1.x;
                cUpCoord2.y = m_cUpCoord1.y;
                cUpCoord2.z = m_cUpCoord1.z;
                cDownCoord2.x = m_cDownCoord1.x;
                cDownCoord2.y = m_cDownCoord1.y;
                cDownCoord2.z = m_cDownCoord1.z;
            }
            else
            {
                // Otherwise a first piece is made from the wall start to the opening start. Its
                // end heights are interpolated by angle, as in OneToTwo.
                fb1 = fBeginAngle1;
                fb2 = fBeginAngle2;
                float fAngle1 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, fb1, fb2);

                cUpCoord21.x = fb1;
                cUpCoord21.y = fb2;
                cDownCoord21.x = fb1;
                cDownCoord21.y = fb2;
                float fma2 = m_fAngle2 - m_fAngle1;
                if (fma2 < 0)
                {
                    fma2 += 360.0f;
                }
                float fma1 = fAngle1 - m_fAngle1;
                if (fma1 < 0)
                {
                    fma1 += 360.0f;
                }
                cUpCoord21.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * fma1 / fma2;    //当前角度的顶标高
                cDownCoord21.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * fma1 / fma2;	 //当前角度的底标高 

                cUpCoord2 = cUpCoord21;
                cDownCoord2 = cDownCoord21;

                // The Revit wall is created first. The TArcWall is filled and added to the wall
                // list only when that element exists.
                pEle = TGsGlobal.States.GraphGroup.FormAnArcWall(pWallType, bottomLevel, topLevel, m_fCenterX, m_fCenterY, m_fRadius,
                    m_fAngle1, fAngle1, fBotZ, fTopZ);
                pWall1 = new TArcWall();
                if (pWall1 != null && pEle != null)
                {
                    pWall1.m_cUpCoord1 = this.m_cUpCoord1;
                    pWall1.m_cUpCoord2 = cUpCoord21;
                    pWall1.m_cDownCoord1 = this.m_cDownCoord1;
                    pWall1.m_cDownCoord2 = cDownCoord21;
                    pWall1.m_fCenterX = m_fCenterX;
                    pWall1.m_fCenterY = m_fCenterY;
                    pWall1.m_fRadius = m_fRadius;
                    pWall1.m_fAngle1 = m_fAngle1;
                    pWall1.m_fAngle2 = fAngle1;
                    pWall1.m_ele = pEle;
                    pWall1.m_pTopLevel = topLevel;
                    pWall1.m_pBottomLevel = bottomLevel;
                    TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pWall1);

                    // for local cal
                    pWall1.m_chFlag = 1;
                    // The property set read from the original is cloned and written to the new
                    // element, and a property tag is added when that element reports it as set.
                    pWall1.m_cProperty = (SWallDesign)m_cProperty.Clone();
                    pWall1.m_cProperty.SetParamToElement(pWall1.m_ele);
                    if (pWall1.m_cProperty.IsPropertySet(pWall1.m_ele))
                    {
                        pWall1.AddPropertyTag(null, GS_INDEPENDENT_TAG_TYPE.k_TagWallProperty);
                    }
                    pWall1.m_fB = m_fB;
                    pWall1.m_fH = pWall1.GetWallLength();

                    // fForceLen1 is the arc length from the opening start to the wall end. The
                    // load list is split with the first piece's length and this remainder, and
                    // only the first share is kept on pWall1.
                    fma2 = m_fAngle2 - fAngle1;
                    if (fma2 < 0)
                    {
                        fma2 += 360.0f;
                    }
                    float fForceLen1 = fma2 * (float)GsConst.k_fPI / 180.0f * m_fRadius;
                    TLinkedList<CFemLoad> pLoadHead1 = null;
                    TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead,
                        ref pWall1.m_pLoadHead, ref pLoadHead1, pWall1.GetWallLength(), fForceLen1, true, false);

                    TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pWall1.m_pLoadHead, pWall1.m_ele, false);
                    if (pWall1.m_pLoadHead != null && pWall1.m_pLoadHead.Count() > 0)
                    {
                        pWall1.AddPropertyTag(null, GS_INDEPENDENT_TAG_TYPE.k_TagWallLoad);
                    }
                }
            }
            // 剩余第二段墙

            if (Math.Abs(fa1 - m_cUpCoord2.x) <= diff_ && Math.Abs(fa2 - m_cUpCoord2.y) <= diff_) //末端就是连梁所在位置
            {   // 第二段墙的终点就是所选连梁的终点，则不形成这段墙
                // When the opening ends at the wall end, no second piece is made, and the beam
                // ends at the wall's own end corners.
                cUpCoord1.x = m_cUpCoord2.x;
                cUpCoord1.y = m_cUpCoord2.y;
                cUpCoord1.z = m_cUpCoord2.z;
                cDownCoord1.x = m_cDownCoord2.x;
                cDownCoord1.y = m_cDownCoord2.y;
                cDownCoord1.z = m_cDownCoord2.z;
            }
            else
            {
                // Otherwise a second piece is made from the opening end to the wall end, with
                // heights interpolated in the same way.
                fb1 = fa1;
                fb2 = fa2;
                float angH = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, fb1, fb2);

                cUpCoord21.x = fb1;
                cUpCoord21.y = fb2;
                cDownCoord21.x = fb1;
                cDownCoord21.y = fb2;
                float fma2 = m_fAngle2 - m_fAngle1;
                if (fma2 < 0)
                {
                    fma2 += 360.0f;
                }
                float fma1 = angH - m_fAngle1;
                if (fma1 < 0)
                {
                    fma1 += 360.0f;
                }
                cUpCoord21.z = m_cUpCoord1.z + (m_cUpCoord2.z - m_cUpCoord1.z) * fma1 / fma2;    //当前角度的顶标高
                cDownCoord21.z = m_cDownCoord1.z + (m_cDownCoord2.z - m_cDownCoord1.z) * fma1 / fma2;	 //当前角度的底标高 

                cUpCoord1 = cUpCoord21;
                cDownCoord1 = cDownCoord21;

                pEle = TGsGlobal.States.GraphGroup.FormAnArcWall(pWallType, bottomLevel, topLevel, m_fCenterX, m_fCenterY, m_fRadius,
                   angH, m_fAngle2, fBotZ, fTopZ);
                pWall2 = new TArcWall();
                if (pWall2 != null && pEle != null)
                {
                    pWall2.m_cUpCoord1 = cUpCoord21;
                    pWall2.m_cUpCoord2 = this.m_cUpCoord2;
                    pWall2.m_cDownCoord1 = cDownCoord21;
                    pWall2.m_cDownCoord2 = this.m_cDownCoord2;
                    pWall2.m_fCenterX = m_fCenterX;
                    pWall2.m_fCenterY = m_fCenterY;
                    pWall2.m_fRadius = m_fRadius;
                    pWall2.m_fAngle1 = angH;
                    pWall2.m_fAngle2 = m_fAngle2;
                    pWall2.m_ele = pEle;
                    pWall2.m_pTopLevel = topLevel;
                    pWall2.m_pBottomLevel = bottomLevel;
                    TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pWall2);

                    // for local cal
                    pWall2.m_chFlag = 1;
                    pWall2.m_cProperty = (SWallDesign)m_cProperty.Clone();
                    pWall2.m_cProperty.SetParamToElement(pWall2.m_ele);
                    if (pWall2.m_cProperty.IsPropertySet(pWall2.m_ele))
                    {
                        pWall2.AddPropertyTag(null, GS_INDEPENDENT_TAG_TYPE.k_TagWallProperty);
                    }
                    pWall2.m_fB = m_fB;
                    pWall2.m_fH = pWall2.GetWallLength();
                    // Here fForceLen1 is the arc length from the wall start to the opening end.
                    // Only the second share of the split is kept on pWall2.
                    fma2 = angH - m_fAngle1;
                    if (fma2 < 0)
                    {
                        fma2 += 360.0f;
                    }
                    float fForceLen1 = fma2 * (float)GsConst.k_fPI / 180.0f * m_fRadius;
                    TLinkedList<CFemLoad> pLoadHead2 = null;
                    TGsGlobal.States.GraphGroup.SplitFemLoadListToTwo(m_pLoadHead,
                        ref pLoadHead2, ref pWall2.m_pLoadHead, fForceLen1, pWall2.GetWallLength(), false, true);
                    TGsGlobal.States.GraphGroup.FormFemLoadToShareParam(pWall2.m_pLoadHead, pWall2.m_ele, false);

                    if (pWall2.m_pLoadHead != null && pWall2.m_pLoadHead.Count() > 0)
                    {
                        pWall2.AddPropertyTag(null, GS_INDEPENDENT_TAG_TYPE.k_TagWallLoad);
                    }

                }
            }

            // 连梁

            TLineBeam newLB = null;

            {
                Autodesk.Revit.DB.FamilySymbol pFamilySymbol = null;
                TSect sect = new TSect();
                sect.chSectType = 1;
                // The beam section takes the wall thickness m_fB as its width and the requested
                // opening height fH as its depth.
                sect.B = m_fB;
                sect.H = fH;
                pFamilySymbol = TGsGlobal.States.GraphGroup.GetBeamFamilySymbol(sect, false);//获取族类型
                // The beam is placed on the top level between cUpCoord2 and cUpCoord1. These are
                // the top corners on either side of the opening, or the wall's own ends in the
                // degenerate cases above.
                pEle = TGsGlobal.States.GraphGroup.FormALineBeam(pFamilySymbol, topLevel, cUpCoord2, cUpCoord1, 0.0f);//在建筑图中t添加实例
                // The beam's ends, element and level are filled, and a beam load tag is added,
                // only when its Revit element was created.
                newLB = new TLineBeam();
                if (newLB != null && pEle != null)
                {
                    newLB.m_End1 = cUpCoord2;
                    newLB.m_End2 = cUpCoord1;
                    newLB.m_ele = pEle;
                    newLB.m_pTopLevel = topLevel;
                    newLB.AddLoadTag(null, GS_INDEPENDENT_TAG_TYPE.k_TagBeamLoadGS);
                }
            }

            return true;
        }

        // 根据坐标判断是否是需要的对象
        // false :x, y点不在对象的近旁
        public override bool NearInnerpoint(float x, float y, float fErrB = 0.21f)
        {
            // The tolerance is the wall thickness plus 0.001, but never less than fErrB. A point
            // within that tolerance of either top end corner, in both x and y, counts as near.
            // Otherwise the two linked objects are asked through their own OnGraph.
            float fTemB;

            fTemB = GetB() + 0.001f;
            if (fTemB < fErrB) fTemB = fErrB;
            if ((Math.Abs(x - m_cUpCoord1.x) <= fTemB && Math.Abs(y - m_cUpCoord1.y) <= fTemB) ||
                (Math.Abs(x - m_cUpCoord2.x) <= fTemB && Math.Abs(y - m_cUpCoord2.y) <= fTemB))
                return true;
            if (m_pCB1 != null && m_pCB1.OnGraph(x, y) == true) return true;
            if (m_pCB2 != null && m_pCB2.OnGraph(x, y) == true) return true;
            return false;
        }

        /// <summary>
        /// Arc length is the counterclockwise span in degrees times pi/180 times the radius.
        /// Example: 300 to 30 gives 90 degrees, so R 2 gives about 3.14. Equal angles fail the
        /// strict test and count as a full 360 degrees.
        /// </summary>
        public override float GetWallLength()
        {
            float fAngle;
            if (m_fAngle2 > m_fAngle1) fAngle = m_fAngle2 - m_fAngle1;
            else fAngle = (360.0f + m_fAngle2) - m_fAngle1;
            return fAngle / 180.0f * (float)GsConst.k_fPI * m_fRadius;
        }

        /// <summary>
        /// Appends this wall's arc to profile as a Revit Arc at height dLowZ, after converting
        /// centre and radius to device units. Spans under 0.01 degrees add nothing.
        /// </summary>
        public override void GetCurve(ref Autodesk.Revit.DB.CurveArray profile, double dLowZ)
        {
            float fAngle = m_fAngle2 - m_fAngle1;
            if (fAngle < 0.0f) fAngle += 360.0f;
            if (Math.Abs(fAngle) < 0.01f) return;

            // The axis xvec specifies the local positive x-direction of the plane containing the arc. 
            // The resulting normal of the arc plane is determined from the right-hand rule, and the y-axis is computed from it.
            XYZ xvec = new XYZ(1, 0, 0);
            // zvec, the (0,1,0) vector, is passed as the arc's second axis, so the plane is
            // horizontal and angles run counterclockwise from +X seen from above, matching the
            // stored angles.
            XYZ zvec = new XYZ(0, 1, 0);
            double dbRadius, dbCenterX, dbCenterY, dbZ, dbAng1, dbAng2;
            dbRadius = dbCenterX = dbCenterY = dbZ = dbAng1 = dbAng2 = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(m_fCenterX, m_fCenterY, ref dbCenterX, ref dbCenterY);
            TGsGlobal.States.GraphGroup.UserToDevice(m_fRadius, ref dbRadius);
            dbZ = dLowZ;
            XYZ center1 = new XYZ(dbCenterX, dbCenterY, dbZ);
            dbAng1 = TGsGlobal.dToHudu(m_fAngle1);
            dbAng2 = TGsGlobal.dToHudu(m_fAngle2);
            // Arc.Create needs an end angle above the start angle. Example: 300 to 30 degrees
            // becomes 5.236 to 0.524 + 6.283 = 6.807 rad.
            if (dbAng2 < dbAng1) dbAng2 += 2.0 * Math.PI;
            Autodesk.Revit.DB.Arc pArc = Autodesk.Revit.DB.Arc.Create(center1, dbRadius, dbAng1, dbAng2, xvec, zvec);
            profile.Append(pArc);
        }

        /// <summary>
        /// Tests whether the order of the stored top end points runs the same way as the arc from
        /// m_fAngle1 to m_fAngle2. It is true when the arc's midpoint lies within the
        /// counterclockwise sweep from the first end point to the second.
        /// </summary>
        public override bool EndAndLineSameDir()
        {
            float l1x = m_cUpCoord1.x;			// 点坐标
            float l1y = m_cUpCoord1.y;
            float l2x = m_cUpCoord2.x;			// 点坐标
            float l2y = m_cUpCoord2.y;
            float x = m_fCenterX;				// 圆心
            float y = m_fCenterY;
            float fBegAngle = m_fAngle1;		// 圆弧起始角度
            float fEndAngle = m_fAngle2;		// 圆弧终止角度

            float fAngle1 = TGsGlobal.GetAngle(x, y, l1x, l1y);			// 线段上第一个点的方位角
            float fAngle2 = TGsGlobal.GetAngle(x, y, l2x, l2y);			// 线段上第二个点的方位角
            float fAngleDelt;
            // 计算线段的方位角增量
            if (fAngle2 >= fAngle1)
                fAngleDelt = fAngle2 - fAngle1;
            else
                fAngleDelt = (360.0f + fAngle2) - fAngle1;

            float fAngleDelt2;
            // 计算弧段的方位角增量
            if (fEndAngle >= fBegAngle)
                fAngleDelt2 = fEndAngle - fBegAngle;
            else
                fAngleDelt2 = (360.0f + fEndAngle) - fBegAngle;

            // 计算弧段中点的方位角
            float fMidAngle;
            // Example: an arc from 0 to 90 has its midpoint at 45. Ends at 0 then 90 give a sweep
            // of 90 and a midpoint offset of 45, so the result is true. Swapped ends give 270 and
            // 315, so the result is false.
            fMidAngle = fBegAngle + 0.5f * fAngleDelt2;
            if (fMidAngle >= 360.0f) fMidAngle -= 360.0f;

            // 再计算弧段中点方位角和线段第一点方位角的增量
            if (fMidAngle >= fAngle1)
                fAngleDelt2 = fMidAngle - fAngle1;
            else
                fAngleDelt2 = (360.0f + fMidAngle) - fAngle1;
            if (fAngleDelt >= fAngleDelt2) return true;
            return false;
        }

        // 获取弧墙的中点
        public override void GetAMidPoint(ref float x, ref float y, ref float z)
        {
            // The midpoint is taken at half the counterclockwise span, wrapped below 360. Its z is
            // the mean of the two top corner heights.
            float fAngle = m_fAngle2 - m_fAngle1;	// 方位角
            if (fAngle < 0.0f) fAngle += 360.0f;
            fAngle = 0.5f * fAngle;
            float fAngle2 = m_fAngle1 + fAngle; // 平均方位角
            if (fAngle2 >= 360.0f) fAngle2 -= 360.0f;
            fAngle2 = fAngle2 * (float)GsConst.k_fPI / 180.0f;
            float fCosAngleh = (float)Math.Cos(fAngle2);
            float fSinAngleh = (float)Math.Sin(fAngle2);
            x = m_fCenterX + m_fRadius * fCosAngleh;
            y = m_fCenterY + m_fRadius * fSinAngleh;
            z = 0.5f * (m_cUpCoord1.z + m_cUpCoord2.z);
        }

        /// <summary>
        /// Turns an opening given along the wall into two device points. fX is the arc length from
        /// the start, fB the length along the wall, fY the rise above the start's bottom height and
        /// fH the opening height. The first point marks the opening's start and bottom, and the
        /// second its end and top.
        /// </summary>
        public override void GetHoleXY(float fX,float fY,float fB,float fH,ref double dx1,ref double dy1,ref double dz1,ref double dx2,ref double dy2,ref double dz2)
        {
            dx1 = dy1 = dz1 = dx2 = dy2 = dz2 = 0.0;
            float ffffa = GetEndAngle() * (float)GsConst.k_fPI / 180.0f;
            float fBeginAngle, fBeginAngle1, fBeginAngle2, fEndAngle;
            // Example: start 0, R 5, fX 4 and fB 2 place the ends at 0.8 and 1.2 rad from the
            // centre.
            fBeginAngle = m_fAngle1 * (float)GsConst.k_fPI / 180.0f + fX / m_fRadius;
            float fCosAngleh = (float)Math.Cos(fBeginAngle);
            float fSinAngleh = (float)Math.Sin(fBeginAngle);
            fBeginAngle1 = m_fCenterX + m_fRadius * fCosAngleh;
            fBeginAngle2 = m_fCenterY + m_fRadius * fSinAngleh;
            TGsGlobal.States.GraphGroup.UserToDevice(fBeginAngle1, fBeginAngle2, ref dx1, ref dy1);
            // Both heights are measured from m_cDownCoord1.z, the bottom height at the wall start,
            // whatever the angle of the opening.
            TGsGlobal.States.GraphGroup.UserToDevice(m_cDownCoord1.z + fY, ref dz1); //连梁底部标高

            fEndAngle = m_fAngle1 * (float)GsConst.k_fPI / 180.0f + (fX + fB) / m_fRadius;       // 弧度
            fCosAngleh = (float)Math.Cos(fEndAngle);
            fSinAngleh = (float)Math.Sin(fEndAngle);
            fBeginAngle1 = m_fCenterX + m_fRadius * fCosAngleh;
            fBeginAngle2 = m_fCenterY + m_fRadius * fSinAngleh;
            TGsGlobal.States.GraphGroup.UserToDevice(fBeginAngle1, fBeginAngle2, ref dx2, ref dy2);
            TGsGlobal.States.GraphGroup.UserToDevice(m_cDownCoord1.z + fY + fH, ref dz2); //连梁顶部标高
        }

        /// <summary>
        /// Reverses GetHoleXY. Two device points are converted to user units, and their angles from
        /// m_fAngle1 are turned into arc lengths. Example: R 5, with the points at 0.8 and 1.2 rad
        /// past the start, gives fX 4 and fB 2.
        /// </summary>
        public override void GetHoleXYBH(ref float fX, ref float fY, ref float fB, ref float fH, XYZ pntStart, XYZ pntEnd)
        {
            float x1, x2, h1, h2, zz2;
            float zz1 = x1 = x2 = h1 = h2 = zz2 = 0.0f;
            TGsGlobal.States.GraphGroup.DeviceToUser(ref x1, ref h1, pntStart.X, pntStart.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref zz1, pntStart.Z);   //连梁底部标高
            TGsGlobal.States.GraphGroup.DeviceToUser(ref x2, ref h2, pntEnd.X, pntEnd.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref zz2, pntEnd.Z);
            float fBeginAngle;
            fBeginAngle = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x1, h1) - m_fAngle1;
            if (fBeginAngle < 0.0f) fBeginAngle += 360.0f;
            fX = fBeginAngle * (float)GsConst.k_fPI / 180.0f * m_fRadius;

            fBeginAngle = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x2, h2) - m_fAngle1;
            if (fBeginAngle < 0.0f) fBeginAngle += 360.0f;
            fB = fBeginAngle * (float)GsConst.k_fPI / 180.0f * m_fRadius - fX;

            // fY is the first point's height above the start's bottom height, and fH is the rise
            // from the first point to the second.
            fY = zz1 - m_cDownCoord1.z;
            fH = zz2 - m_cDownCoord1.z - fY;
        }

        public override bool GetWallHoleXY(sbyte chHolePosType, float fDistToEnd, float fY, float fB, float fH,
            ref double dx1, ref double dy1, ref double dz1, ref double dx2, ref double dy2, ref double dz2)
        {
            // Applies the same span check, length check and position-type normalisation as
            // OneToTwo1, with fB as the opening length, then places the opening with GetHoleXY.
            float faaa = m_fAngle2 - m_fAngle1;
            if (faaa < 0.0f) faaa += 360.0f;
            if (Math.Abs(faaa) < 0.1f) return false;
            if (fB < 0.1) return false;

            float fWallLength = GetWallLength();
            float ffffa = GetEndAngle();
            if (chHolePosType == GsConst.k_chHolePos2)
            {
                if (fWallLength < fB - 0.01f)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                fDistToEnd = 0.5f * fWallLength - 0.5f * fB;
            }
            else
            {
                if (fWallLength < fDistToEnd + fB - 0.01f)
                {
                    System.Windows.Forms.MessageBox.Show("连梁须在墙肢中");
                    return false;
                }
                if (chHolePosType == GsConst.k_chHolePos1)
                {
                    fDistToEnd = fWallLength - fB - fDistToEnd;
                }
            }
            GetHoleXY(fDistToEnd, fY, fB, fH, ref dx1, ref dy1, ref dz1, ref dx2, ref dy2, ref dz2);

            return true;
        }

        // 修改墙顶端或者底部高度
        public override bool ModH(bool bTopH, int iPointNum, TCoord3D[] cHeighs, TLinkedList<IndependentTag> pTagHead=null)
        {
            // Sets the top or base offset of the Revit wall to the height that GetHeigh returns at
            // the arc's midpoint from the given height points. Returns true only when the element
            // and the parameter exist and the value was set.
            float zz = 0.0f;
            bool bTrue = false;
            Autodesk.Revit.DB.Wall pWall = m_ele as Autodesk.Revit.DB.Wall;

            float fAngle;
            fAngle = m_fAngle2 - m_fAngle1;
            if (fAngle < 0.0f) fAngle += 360.0f;
            fAngle = m_fAngle1 + 0.5f * fAngle;
            if (fAngle >= 360.0f) fAngle -= 360.0f;
            fAngle = fAngle * (float)GsConst.k_fPI / 180.0f;
            float fa1, fa2;
            fa1 = m_fCenterX + m_fRadius * (float)Math.Cos(fAngle);
            fa2 = m_fCenterY + m_fRadius * (float)Math.Sin(fAngle);
            // A single height is sampled at the arc midpoint, so the whole wall gets one offset.
            zz = TGsGlobal.States.GraphGroup.GetHeigh(fa1, fa2, iPointNum, cHeighs);
            if (bTopH == true)
            {
                double fuz = 0.0;
                TGsGlobal.States.GraphGroup.UserToDevice(zz, ref fuz);
                if (m_ele != null)
                {
                    Autodesk.Revit.DB.Parameter param = pWall.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_TOP_OFFSET);    // 正顶标高
                    if (param != null)
                    {
                        param.Set(fuz);
                        bTrue = true;
                    }

                }
            }
            else
            {
                double fuz = 0.0;
                TGsGlobal.States.GraphGroup.UserToDevice(zz, ref fuz);
                if (m_ele != null)
                {
                    Autodesk.Revit.DB.Parameter param = pWall.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.WALL_BASE_OFFSET);   // 底标高
                    if (param != null)
                    {
                        param.Set(fuz);
                        bTrue = true;
                    }
                }
            }

            //标注处理
            if (bTrue == true)    // bTrue判断标高是否修改成功
            {
                // After a top change, the centre height is written to the element and the height
                // tag is kept in step. A tag is created when none exists and the value is not
                // about 0, and it is deleted when the value is within 0.001 of 0.
                if (bTopH == true)    // 修改绘制墙体标注
                {
                    float v = zz;

                    TGsGlobal.States.GraphGroup.WriteCenterHeighToEle(m_ele, v);

                    bool freeTag = false;
                    // When the caller passes no tag list, all wall height tags are fetched here.
                    // That list is cleared before returning, so only a caller-supplied list keeps
                    // the added or removed tag.
                    if (pTagHead == null)
                    {
                        pTagHead = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, GS_INDEPENDENT_TAG_TYPE.k_TagWallHeigh);
                        freeTag = true;
                    }


                    IndependentTag curTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagHead, m_ele);
                    if (curTag == null)
                    {
                        if (Math.Abs(v) > 0.001)	// 防止浮点相减=0还要新建标记
                        {
                            curTag = AddLoadTag(null, GS_INDEPENDENT_TAG_TYPE.k_TagWallHeigh);
                            if (curTag != null) pTagHead.AddLast(curTag);
                        }
                    }
                    else if (Math.Abs(v) <= 0.001)
                    {   //删除原墙顶标高标记
                        TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(curTag.Id);
                        pTagHead.Remove(curTag);
                    }
                    if (freeTag) // 如果新建的，要释放掉
                    {
                        if (pTagHead != null)
                        {
                            pTagHead.Clear();
                            pTagHead = null;
                        }
                    }
                }
            }
            return bTrue;
        }

        // bThrough:aware if it is an through axis
        public override bool PS(sbyte chPSType, float fDist)
        {
            // Aligns the wall to an axis through the point FindThroughAxisLine finds. That search
            // starts from the arc's midpoint and looks along the tangent there. Returns false
            // without moving anything when the wall has no level or no axis is found.
            bool bThrough = false;
            Level pLEle = GetEleLevel();
            if (pLEle == null)
            {
                return bThrough;
            }
            float angHhere, fStartPointx, fStartPointy;
            float fAngle;
            fAngle = m_fAngle2 - m_fAngle1;
            if (fAngle < 0.0f) fAngle += 360.0f;
            angHhere = m_fAngle1 + 0.5f * fAngle;
            if (angHhere >= 360.0f) angHhere -= 360.0f;
            float b;
            b = 0.0f;

            float fCosAngleh;
            float fSinAngleh;
            float fa1, fa2, fhh;

            float fAngle1 = angHhere * GsConst.k_fPI / 180.0f;
            fCosAngleh = (float)Math.Cos(fAngle1);
            fSinAngleh = (float)Math.Sin(fAngle1);
            fStartPointx = m_fCenterX + m_fRadius * fCosAngleh;
            fStartPointy = m_fCenterY + m_fRadius * fSinAngleh;
            float x0, y0;
            x0 = y0 = 0.0f;
            fa2 = fhh = 0.0f;
            b = GetB();
            fa1 = fDist;
            float angHhere2;
            // k_chPS1 and k_chPS6 start from the inner face, half the thickness toward the centre,
            // and look along mid angle plus 90. k_chPS2 starts on the centre line with a distance
            // of 0. Any other type starts from the outer face and looks along mid angle minus 90.
            if (chPSType == GsConst.k_chPS1 || chPSType == GsConst.k_chPS6)
            {
                angHhere2 = angHhere + 90.0f;
                if (angHhere2 >= 360.0f)
                {
                    angHhere2 -= 360.0f;
                }
                x0 = fStartPointx - 0.5f * b * fCosAngleh;
                y0 = fStartPointy - 0.5f * b * fSinAngleh;
            }
            else if (chPSType == GsConst.k_chPS2)
            {   // 处理截面中线
                angHhere2 = angHhere + 90.0f;
                if (angHhere2 >= 360.0f)
                {
                    angHhere2 -= 360.0f;
                }
                x0 = fStartPointx;          // 圆弧中点就是过轴线的点
                y0 = fStartPointy;
                fa1 = 0.0f;                 // 轴线通过自身截面的中点，为零
            }
            else
            {
                angHhere2 = angHhere - 90.0f;
                if (angHhere2 < 0.0f)
                {
                    angHhere2 += 360.0f;
                }
                x0 = fStartPointx + 0.5f * b * fCosAngleh;
                y0 = fStartPointy + 0.5f * b * fSinAngleh;
            }

            // FindThroughAxisLine reports whether an axis was found and returns the plan offsets
            // fa2 and fhh. The element is moved by those offsets only when either one exceeds
            // 0.001.
            TGsGlobal.States.GraphGroup.FindThroughAxisLine(this, x0, y0, angHhere2, fa1, pLEle, ref bThrough, ref fa2, ref fhh);
            if (bThrough == true)
            {
                if (Math.Abs(fa2) > 0.001f || Math.Abs(fhh) > 0.001f)
                {
                    double dx1 = 0.0, dy1 = 0.0;
                    double dz = 0.0;
                    TGsGlobal.States.GraphGroup.UserToDevice(fa2, fhh, ref dx1, ref dy1);
                    XYZ translation = new XYZ(dx1, dy1, dz);

                    ElementTransformUtils.MoveElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, m_ele.Id, translation);
                }
            }

            return bThrough;
        }

        /// <summary>
        /// Draws a local axis marker through Draw3DCoord. The first point is the arc midpoint, 0.1
        /// below the mean top height. The second point lies one unit from it along the tangent, at
        /// the mid angle plus 90 degrees.
        /// </summary>
        public override void DrawLocCoord()
        {
            // 三个点
            float x1, y1, z1, x2, y2, z2, fAngle;
            if (m_fAngle2 >= m_fAngle1) fAngle = m_fAngle2 - m_fAngle1;
            else fAngle = (360.0f + m_fAngle2) - m_fAngle1;
            float fAngleh;

            fAngleh = m_fAngle1 + 0.5f * fAngle;                  // 中点角度
            if (fAngleh >= 360.0f) fAngleh -= 360.0f;
            fAngleh = fAngleh * ((float)GsConst.k_fPI / 180.0f);    // 弧度
            float fCosAngleh = (float)Math.Cos(fAngleh);
            float fSinAngleh = (float)Math.Sin(fAngleh);
            x1 = m_fCenterX + m_fRadius * fCosAngleh;
            y1 = m_fCenterY + m_fRadius * fSinAngleh;
            z1 = 0.5f*(m_cUpCoord1.z + m_cUpCoord2.z) - 0.1f;
            fAngleh = fAngleh + 90.0f * (float)GsConst.k_fPI / 180.0f;
            fCosAngleh = (float)Math.Cos(fAngleh);
            fSinAngleh = (float)Math.Sin(fAngleh);
            x2 = x1 + fCosAngleh;
            y2 = y1 + fSinAngleh;
            z2 = z1;

            TGsGlobal.States.GraphGroup.Draw3DCoord(x1, y1, z1, x2, y2, z2, 0, 12, false);
        }
    }
}
