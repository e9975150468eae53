/*
 * Line and arc primitives that reduce themselves to the point list GetPolyline hands to drawing
 * and bounding code. C3DLine copies its end points and derives its extended ends, length and
 * two-point polyline from them. C3DArc holds a centre, two in-plane axes normalised in SetValue, a
 * radius and angles in degrees, and samples the arc into short chords.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GsNetTools
{
    /// <summary>空间线段图素</summary>
    public class C3DLine : CGsGraph
    {
        private CDouble3DPoint m_pStart;
        private CDouble3DPoint m_pEnd;

        /// <summary>
        /// Copies both points, so later changes to the caller's objects do not move the line.
        /// </summary>
        public C3DLine(CDouble3DPoint pStart, CDouble3DPoint pEnd)
        {
            m_pStart = new CDouble3DPoint(pStart);
            m_pEnd = new CDouble3DPoint(pEnd);
        }
        public C3DLine(CDouble3DPoint pStart, CDouble3DPoint pEnd, Color color) : this(pStart, pEnd) { Color = color; }
        public C3DLine(double dX1, double dY1, double dZ1, double dX2, double dY2, double dZ2) : this(new CDouble3DPoint(dX1, dY1, dZ1), new CDouble3DPoint(dX2, dY2, dZ2)) { }

        public double Length() { return GsMaths.GetLength(m_pStart, m_pEnd); }

        /// <summary>
        /// Both points come back as new objects from the - and + operators, so the caller may
        /// change them freely.
        /// </summary>
        public override List<CDouble3DPoint> GetPolyline() { return new List<CDouble3DPoint> { Start(0), End(0) }; }

        /// <summary>起点（新对象），沿线段反向外伸dExtLen；0即起点本身</summary>
        public CDouble3DPoint Start(double dExtLen) { return m_pStart - Direction(dExtLen); }
        /// <summary>终点（新对象），沿线段方向外伸dExtLen；0即终点本身</summary>
        public CDouble3DPoint End(double dExtLen) { return m_pEnd + Direction(dExtLen); }

        /// <summary>
        /// Unit vector from start to end, scaled to dLen. For a zero-length line Normalize leaves
        /// the zero vector, so Start and End return the bare points whatever dExtLen is.
        /// </summary>
        private CDouble3DPoint Direction(double dLen)
        {
            CDouble3DPoint d = m_pEnd - m_pStart;
            d.Normalize();
            d.Multiply(dLen);
            return d;
        }
    }

    /// <summary>
    /// 空间圆弧图素：在由xDir、yDir张成的平面内，角度从xDir量起（度）
    /// </summary>
    public class C3DArc : CGsGraph
    {
        private CDouble3DPoint m_pCenter = new CDouble3DPoint();
        private CVectDouble3D m_vXDir = CVectDouble3D.BasisX;
        private CVectDouble3D m_vYDir = CVectDouble3D.BasisY;
        private double m_dRadius;
        private double m_dStartAngle;
        private double m_dEndAngle;
        private bool m_bCCW = true;

        /// <summary>bCCW为真时从起始角逆时针转到终止角</summary>
        public void SetValue(CDouble3DPoint center, CVectDouble3D xDir, CVectDouble3D yDir, double dRadius, double dStartAngle, double dEndAngle, bool bCCW)
        {
            m_pCenter = new CDouble3DPoint(center);
            m_vXDir = xDir.GetNormal();
            m_vYDir = yDir.GetNormal();
            m_dRadius = dRadius;
            m_dStartAngle = dStartAngle;
            m_dEndAngle = dEndAngle;
            m_bCCW = bCCW;
        }

        /// <summary>沿圆弧每隔不超过5度取一点</summary>
        public override List<CDouble3DPoint> GetPolyline()
        {
            // The sweep is measured in the turning direction and wrapped to a positive value.
            // Start 0 and end 90 give 90 counter-clockwise but 270 clockwise, walking 0, -5, ...
            // -270.
            double dSweep = m_bCCW ? m_dEndAngle - m_dStartAngle : m_dStartAngle - m_dEndAngle;
            if (dSweep < 0)
                dSweep += 360.0;
            // There is at least one chord. A 90 degree sweep gives 18 chords and 19 points, and
            // equal start and end angles give one chord between two equal points.
            int n = Math.Max(1, (int)Math.Ceiling(dSweep / 5.0));
            List<CDouble3DPoint> pts = new List<CDouble3DPoint>();
            for (int i = 0; i <= n; i++)
            {
                double dArc = (m_dStartAngle + (m_bCCW ? 1 : -1) * dSweep * i / n) * Math.PI / 180.0;
                double c = m_dRadius * Math.Cos(dArc), s = m_dRadius * Math.Sin(dArc);
                pts.Add(new CDouble3DPoint(m_pCenter.x + c * m_vXDir.x + s * m_vYDir.x, m_pCenter.y + c * m_vXDir.y + s * m_vYDir.y, m_pCenter.z + c * m_vXDir.z + s * m_vYDir.z));
            }
            return pts;
        }
    }
}
