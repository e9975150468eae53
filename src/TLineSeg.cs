/*
 * Holds a straight segment's two endpoints in user coordinates and answers the geometric queries
 * the graph group puts to it: hit testing, rectangle capture, crossings with another segment or an
 * arc, and the shift that moves a member edge clear of this line. GetParamFromElement fills m_End1
 * and m_End2 from the element through DeviceToUser, so it has to run before the other queries give
 * meaningful answers. The two GetCrossPoint overloads first lengthen the segment at both ends
 * through Stretch. They do not return the crossings they find; each one is appended as a
 * TCrossPoint to the shared GraphGroup.m_pCrossHead list, which callers read afterwards.
 */
using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 直线段(轴网、模型线、详图线), 也用于钢筋大样的直线段; 坐标为用户坐标(米)。
    /// </summary>
    public class TLineSeg : TGraph
    {
        public TCoord m_End1, m_End2;   //两端点
        public float m_fStartLen;       //起端标注段长度(钢筋大样)
        public float m_fEndLen;         //终端标注段长度(钢筋大样)
        public bool m_bShowLen = true;  //是否标注长度
        public float m_fStartCut;       //起端因倒角切去的长度
        public float m_fEndCut;         //终端因倒角切去的长度

        public float GetLength()
        {
            // Plain XY distance between the endpoints; it is zero when they coincide.
            return (float)Math.Sqrt((m_End2.x - m_End1.x) * (m_End2.x - m_End1.x) + (m_End2.y - m_End1.y) * (m_End2.y - m_End1.y));
        }

        //由m_ele(轴网或线)取得两端点
        public override bool GetParamFromElement(Document pDoc = null)
        {
            // A Grid supplies its Curve, any other element is tried as a CurveElement, and
            // anything else gives null.
            Curve curve = m_ele is Grid ? ((Grid)m_ele).Curve : (m_ele as CurveElement)?.GeometryCurve;
            // Only straight curves qualify; for an arc or a null curve the cast fails and the old
            // endpoints stay as they were.
            Line pLine = curve as Line;
            if (pLine == null)
                return false;
            XYZ p1 = pLine.GetEndPoint(0), p2 = pLine.GetEndPoint(1);
            // Revit internal coordinates are converted to user units; Z is dropped.
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_End1.x, ref m_End1.y, p1.X, p1.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_End2.x, ref m_End2.y, p2.X, p2.Y);
            return true;
        }

        public override void GetTwoEnd(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = m_End1.x; y1 = m_End1.y;
            x2 = m_End2.x; y2 = m_End2.y;
        }

        //轴线与经过(xx,yy)、方向fDirAn的构件边线平行且穿过构件时, 求把该边移到轴线外侧fDist处的移动量
        public override void FindThroughAxisLine(TGraph pGraph, float xx, float yy, float fDirAn, float fDist, ref bool bRet, ref float fDeltx, ref float fDelty)
        {
            // Every early return below leaves bRet false and fDeltx and fDelty as the caller
            // passed them.
            bRet = false;
            float dx = m_End2.x - m_End1.x, dy = m_End2.y - m_End1.y, len = (float)Math.Sqrt(dx * dx + dy * dy);
            if (len < 1e-5f) return;
            // The axis direction is now a unit vector, so the cross product and projections below
            // are true lengths.
            dx /= len; dy /= len;
            double a = fDirAn * Math.PI / 180;
            // This is the cross product of the axis direction and the edge direction (cos a, sin
            // a). Above 0.01, which is roughly 0.57 degrees, the two are not parallel and nothing
            // is computed.
            if (Math.Abs(dx * Math.Sin(a) - dy * Math.Cos(a)) > 0.01) return;
            // 构件中心: 柱取上端点, 其它取两端中点; 半径取柱截面的大边或墙厚之半
            float cx = 0, cy = 0, x2 = 0, y2 = 0, r;
            TO pCol = pGraph as TO;
            if (pCol != null) { cx = pCol.m_UpCoord.x; cy = pCol.m_UpCoord.y; float b = 0, h = 0; pCol.GetBH(ref b, ref h); r = 0.5f * Math.Max(b, h); }
            else { pGraph.GetTwoEnd(ref cx, ref cy, ref x2, ref y2); cx = 0.5f * (cx + x2); cy = 0.5f * (cy + y2); r = pGraph is TWall ? 0.5f * ((TWall)pGraph).GetB() : 0; }
            // The left-hand normal of End1→End2, so signed offsets are positive on the left of the
            // axis.
            float nx = -dy, ny = dx;
            // fCen is the member centre's signed offset across the axis, and t is its distance
            // along the axis from End1.
            float fCen = (cx - m_End1.x) * nx + (cy - m_End1.y) * ny, t = (cx - m_End1.x) * dx + (cy - m_End1.y) * dy;
            // The member must lie within r+fDist across the line and no more than r past either
            // end. For example, with len 6 and r 0.3, t must fall in [-0.3, 6.3].
            if (Math.Abs(fCen) > r + fDist + 0.001f || t < -r || t > len + r) return;
            float fPt = (xx - m_End1.x) * nx + (yy - m_End1.y) * ny, fSide = fPt - fCen;
            // The target offset is ±fDist, on the same side of the centre as the edge point, or 0
            // when the point sits on the centre. fMove is the distance from the current offset fPt
            // to that target. Example: fCen 0.1, fPt 0.3, fDist 0.5 gives fSide 0.2, target 0.5,
            // fMove 0.2.
            float fMove = (Math.Abs(fSide) < 1e-4f ? 0 : Math.Sign(fSide) * fDist) - fPt;
            // The normal shift is turned back into x and y components.
            fDeltx = fMove * nx; fDelty = fMove * ny;
            bRet = true;
        }

        //点到线段的距离小于0.1
        public override bool OnGraph(float x, float y)
        {
            float dx = m_End2.x - m_End1.x, dy = m_End2.y - m_End1.y, l2 = dx * dx + dy * dy;
            // t is the projection onto the segment, clamped to [0,1] so the nearest point lies on
            // the segment rather than its extension. A zero-length segment uses End1.
            float t = l2 < 1e-10f ? 0 : Math.Max(0, Math.Min(1, ((x - m_End1.x) * dx + (y - m_End1.y) * dy) / l2));
            float ex = m_End1.x + t * dx - x, ey = m_End1.y + t * dy - y;
            return ex * ex + ey * ey < 0.01f;
        }

        public override bool InRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
        {
            return TGsGlobal.RectCaptureLine(m_End1.x, m_End1.y, m_End2.x, m_End2.y, xx1, yy1, xx2, yy2, bRectCross);
        }

        //两端各延长fEndStrecthLen后与线段(xx1,yy1)-(xx2,yy2)求交, 交点加入交点链表
        public override bool GetCrossPoint(float xx1, float yy1, float xx2, float yy2, float fEndStrecthLen)
        {
            float x0, y0, x3, y3;
            // Both ends are pushed out by fEndStrecthLen, so a crossing just beyond an end still
            // counts.
            Stretch(fEndStrecthLen, out x0, out y0, out x3, out y3);
            // r is the position of the crossing along the stretched segment. The second call, with
            // the segments swapped, checks the other segment, and a value at or below -1e-5 from
            // either call rejects the crossing.
            float r = TGsGlobal.GetRatio(x0, y0, x3, y3, xx1, yy1, xx2, yy2);
            if (r <= -1e-05 || TGsGlobal.GetRatio(xx1, yy1, xx2, yy2, x0, y0, x3, y3) <= -1e-05)
                return false;
            AddCross(x0 + (x3 - x0) * r, y0 + (y3 - y0) * r);
            return true;
        }

        public override bool GetCrossPoint(float xcen, float ycen, float r, float a1, float a2, float fEndStrecthLen)
        {
            float x0, y0, x3, y3, an1 = 0, an2 = 0;
            Stretch(fEndStrecthLen, out x0, out y0, out x3, out y3);
            // n is the number of hits, and an1 and an2 hold their angles in degrees; only an1 is
            // valid when n is 1.
            int n = TGsGlobal.LineCircleCross(x0, y0, x3, y3, xcen, ycen, r, a1, a2, ref an1, ref an2);
            if (n >= 1)
                AddCross(xcen + r * (float)Math.Cos(an1 * Math.PI / 180), ycen + r * (float)Math.Sin(an1 * Math.PI / 180));
            if (n == 2)
                AddCross(xcen + r * (float)Math.Cos(an2 * Math.PI / 180), ycen + r * (float)Math.Sin(an2 * Math.PI / 180));
            return n > 0;
        }

        private void Stretch(float fLen, out float x0, out float y0, out float x3, out float y3)
        {
            // The offset is the unit direction times fLen; below 1e-6 in length it is zero, which
            // avoids a division by zero. Example: End1 (0,0), End2 (3,4), fLen 1 gives (-0.6,-0.8)
            // and (3.6,4.8). A negative fLen shortens the segment.
            float l = GetLength(), dx = l > 1e-6f ? (m_End2.x - m_End1.x) / l * fLen : 0, dy = l > 1e-6f ? (m_End2.y - m_End1.y) / l * fLen : 0;
            x0 = m_End1.x - dx; y0 = m_End1.y - dy;
            x3 = m_End2.x + dx; y3 = m_End2.y + dy;
        }

        private void AddCross(float x, float y)
        {
            // Each crossing records the graph it came from and goes to the tail of the shared
            // list. Duplicates are not filtered, and the order follows the order of the calls.
            TCrossPoint ocp = new TCrossPoint();
            ocp.graph = this;
            ocp.x = x;
            ocp.y = y;
            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
        }
    }
}
