/*
 * Models a circular arc in user coordinates: a centre, a radius, and start and end angles in
 * degrees that run counterclockwise from m_fAngle1 to m_fAngle2. GetParamFromElement fills these
 * fields from a Revit grid or curve element, converting through the shared
 * TGsGlobal.States.GraphGroup. Every other method works only from these fields, so they must be
 * set first. The two GetCrossPoint overloads extend the arc's ends through Stretch and append each
 * intersection found to the shared GraphGroup.m_pCrossHead list.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 圆弧段(弧形轴网、模型弧、详图弧), 也用于钢筋大样的弯弧; 由m_fAngle1逆时针转到m_fAngle2(度), 用户坐标(米)。
    /// </summary>
    public class TArcSeg : TGraph
    {
        public float m_fCenterX, m_fCenterY;   //圆心
        public float m_fRadius;                //半径
        public float m_fAngle1, m_fAngle2;     //起止角度
        public bool m_bSteelLen = true;        //是否标注(计入)钢筋长度

        public override bool IsArc()
        {
            return true;
        }

        //圆心角(度), 0~360
        public float GetSweep()
        {
            // A wrap past 0° is fixed by adding 360: start 350 and end 10 gives -340, then 20.
            // Equal angles give 0, which becomes 360, so the arc counts as a full circle.
            float a = m_fAngle2 - m_fAngle1;
            return a <= 0 ? a + 360 : a;
        }

        public float GetLength()
        {
            // Converts the sweep to radians and multiplies by the radius. For radius 2 and sweep
            // 90 the length is 2·π/2 ≈ 3.14.
            return m_fRadius * GetSweep() * (float)Math.PI / 180;
        }

        public override bool GetParamFromElement(Document pDoc = null)
        {
            // A Grid supplies its own Curve and a CurveElement supplies its GeometryCurve. Any
            // other element, or a straight curve, leaves pArc null and the method returns false.
            Curve curve = m_ele is Grid ? ((Grid)m_ele).Curve : (m_ele as CurveElement)?.GeometryCurve;
            Arc pArc = curve as Arc;
            if (pArc == null)
                return false;
            // The centre and the radius go through GraphGroup's device-to-user conversion; the
            // radius uses the one-value overload.
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fCenterX, ref m_fCenterY, pArc.Center.X, pArc.Center.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_fRadius, pArc.Radius);
            // An unbound arc is a whole circle, so it is stored as 0 to 360 (sweep 360) with no
            // end points.
            if (!pArc.IsBound)
            {
                m_fAngle1 = 0;
                m_fAngle2 = 360;
                return true;
            }
            // x and y are scratch values, reused for each end point in turn.
            float x = 0, y = 0;
            XYZ p1 = pArc.GetEndPoint(0), p2 = pArc.GetEndPoint(1);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref x, ref y, p1.X, p1.Y);
            m_fAngle1 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref x, ref y, p2.X, p2.Y);
            m_fAngle2 = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y);
            // 顺时针的弧交换起止角, 保持m_fAngle1到m_fAngle2为逆时针
            XYZ xd = pArc.XDirection, yd = pArc.YDirection;
            // This is the z part of XDirection × YDirection. A negative value means the arc's own
            // start-to-end direction is clockwise in plan, so the two angles are swapped.
            if (xd.X * yd.Y - xd.Y * yd.X < 0)
            {
                float a = m_fAngle1;
                m_fAngle1 = m_fAngle2;
                m_fAngle2 = a;
            }
            return true;
        }

        public override void GetTwoEndFromAngle(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // Each end is centre + radius·(cos, sin) of its angle. For centre (0,0), radius 1 and
            // angle 90 the end is (0,1).
            x1 = m_fCenterX + m_fRadius * (float)Math.Cos(m_fAngle1 * Math.PI / 180);
            y1 = m_fCenterY + m_fRadius * (float)Math.Sin(m_fAngle1 * Math.PI / 180);
            x2 = m_fCenterX + m_fRadius * (float)Math.Cos(m_fAngle2 * Math.PI / 180);
            y2 = m_fCenterY + m_fRadius * (float)Math.Sin(m_fAngle2 * Math.PI / 180);
        }

        public override void GetTwoEnd(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            // The ends are always recomputed from the angles; no end coordinates are stored.
            GetTwoEndFromAngle(ref x1, ref y1, ref x2, ref y2);
        }

        //到圆弧的距离小于0.1且在圆心角内
        public override bool OnGraph(float x, float y)
        {
            // Distance from the centre, compared against the radius with a band of 0.1 user units
            // on either side.
            float d = (float)Math.Sqrt((x - m_fCenterX) * (x - m_fCenterX) + (y - m_fCenterY) * (y - m_fCenterY));
            if (Math.Abs(d - m_fRadius) > 0.1f)
                return false;
            // The point's angle is taken relative to the start and wrapped into 0–360. For start
            // 350, sweep 20 and a point at 5°: 5−350 = −345, which wraps to 15 ≤ 20, so the point
            // is on the arc.
            float a = TGsGlobal.GetAngle(m_fCenterX, m_fCenterY, x, y) - m_fAngle1;
            return (a < 0 ? a + 360 : a) <= GetSweep();
        }

        public override bool InRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
        {
            // The capture test is delegated using the arc's centre, radius and both angles.
            return TGsGlobal.RectCaptureArc(m_fCenterX, m_fCenterY, m_fRadius, m_fAngle1, m_fAngle2, xx1, yy1, xx2, yy2, bRectCross);
        }

        //两端各延长fEndStrecthLen(弧长)后与线段求交, 交点加入交点链表
        public override bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2, float fEndStrecthLen)
        {
            float a1, a2, an1 = 0, an2 = 0;
            // Uses the widened angle range, so lines that just miss an end are still caught.
            Stretch(fEndStrecthLen, out a1, out a2);
            // n is the number of crossings inside a1–a2. Their angles come back in an1 and an2.
            int n = TGsGlobal.LineCircleCross(xx1, yy1, xx2, yy2, m_fCenterX, m_fCenterY, m_fRadius, a1, a2, ref an1, ref an2);
            // AddCross turns each crossing angle back into a point on this arc.
            if (n >= 1)
                AddCross(an1);
            if (n == 2)
                AddCross(an2);
            return n > 0;
        }

        public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, float fEndStrecthLen)
        {
            float b1, b2;
            // Only this arc's ends are stretched; the other arc's a1 and a2 are used as given.
            Stretch(fEndStrecthLen, out b1, out b2);
            List<GsNetTools.CDouble2DPoint> pts = new List<GsNetTools.CDouble2DPoint>();
            // The crossing points come back as coordinates with a tolerance of 1e-5, so they are
            // stored directly and not through AddCross.
            CyriLin.ArcArcCross(xcen, ycen, r, a1, a2, m_fCenterX, m_fCenterY, m_fRadius, b1, b2, 1e-5, ref pts);
            foreach (GsNetTools.CDouble2DPoint p in pts)
            {
                TCrossPoint ocp = new TCrossPoint();
                ocp.graph = this;
                ocp.x = (float)p.x;
                ocp.y = (float)p.y;
                TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
            }
            return pts.Count > 0;
        }

        //延长的角度不超过空缺角的0.3
        private void Stretch(float fLen, out float a1, out float a2)
        {
            // Converts the extra arc length into degrees; a radius near zero gives no extension.
            // For fLen 0.5 and radius 1 this is about 28.6°.
            float an = m_fRadius > 1e-6f ? fLen / m_fRadius * 180 / (float)Math.PI : 0;
            // The extension is capped at 0.3 of the open gap. A sweep of 300 leaves a 60° gap, so
            // the cap is 18°; a full circle gets none.
            an = Math.Min(an, 0.3f * (360 - GetSweep()));
            a1 = m_fAngle1 - an;
            // Both stretched angles are wrapped back into 0–360.
            if (a1 < 0) a1 += 360;
            a2 = m_fAngle2 + an;
            if (a2 >= 360) a2 -= 360;
        }

        /// <summary>
        /// Each crossing point records this arc as its graph and is appended to the shared cross
        /// list.
        /// </summary>
        private void AddCross(float an)
        {
            TCrossPoint ocp = new TCrossPoint();
            ocp.graph = this;
            ocp.x = m_fCenterX + m_fRadius * (float)Math.Cos(an * Math.PI / 180);
            ocp.y = m_fCenterY + m_fRadius * (float)Math.Sin(an * Math.PI / 180);
            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
        }
    }
}
