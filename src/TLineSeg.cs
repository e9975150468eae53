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
            return (float)Math.Sqrt((m_End2.x - m_End1.x) * (m_End2.x - m_End1.x) + (m_End2.y - m_End1.y) * (m_End2.y - m_End1.y));
        }

        //由m_ele(轴网或线)取得两端点
        public override bool GetParamFromElement(Document pDoc = null)
        {
            Curve curve = m_ele is Grid ? ((Grid)m_ele).Curve : (m_ele as CurveElement)?.GeometryCurve;
            Line pLine = curve as Line;
            if (pLine == null)
                return false;
            XYZ p1 = pLine.GetEndPoint(0), p2 = pLine.GetEndPoint(1);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_End1.x, ref m_End1.y, p1.X, p1.Y);
            TGsGlobal.States.GraphGroup.DeviceToUser(ref m_End2.x, ref m_End2.y, p2.X, p2.Y);
            return true;
        }

        public override void GetTwoEnd(ref float x1, ref float y1, ref float x2, ref float y2)
        {
            x1 = m_End1.x; y1 = m_End1.y;
            x2 = m_End2.x; y2 = m_End2.y;
        }

        //点到线段的距离小于0.1
        public override bool OnGraph(float x, float y)
        {
            float dx = m_End2.x - m_End1.x, dy = m_End2.y - m_End1.y, l2 = dx * dx + dy * dy;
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
            Stretch(fEndStrecthLen, out x0, out y0, out x3, out y3);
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
            int n = TGsGlobal.LineCircleCross(x0, y0, x3, y3, xcen, ycen, r, a1, a2, ref an1, ref an2);
            if (n >= 1)
                AddCross(xcen + r * (float)Math.Cos(an1 * Math.PI / 180), ycen + r * (float)Math.Sin(an1 * Math.PI / 180));
            if (n == 2)
                AddCross(xcen + r * (float)Math.Cos(an2 * Math.PI / 180), ycen + r * (float)Math.Sin(an2 * Math.PI / 180));
            return n > 0;
        }

        private void Stretch(float fLen, out float x0, out float y0, out float x3, out float y3)
        {
            float l = GetLength(), dx = l > 1e-6f ? (m_End2.x - m_End1.x) / l * fLen : 0, dy = l > 1e-6f ? (m_End2.y - m_End1.y) / l * fLen : 0;
            x0 = m_End1.x - dx; y0 = m_End1.y - dy;
            x3 = m_End2.x + dx; y3 = m_End2.y + dy;
        }

        private void AddCross(float x, float y)
        {
            TCrossPoint ocp = new TCrossPoint();
            ocp.graph = this;
            ocp.x = x;
            ocp.y = y;
            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(ocp);
        }
    }
}
