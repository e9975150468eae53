/*
 * Plane geometry helpers for picking and comparing members. They cover rectangle capture of
 * segments and arcs, segment–arc intersection, and overlap of parallel segments and concentric
 * arcs. They also give plane normals, slopes and projected areas for 3D points. Both capture tests
 * sample points against the rectangle and, for crossing selection, fall back to the rectangle's
 * four edges. Arc angles are in degrees, and near-equality uses GEO_ERR.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using GsNetTools;
using PrivoNia.Data.GsGlobal;

namespace PrivoNia
{
    /// <summary>
    /// 平面构件的框选、交点与重叠判断，三维方向，钢筋单元类型码
    /// </summary>
    public static partial class TGsGlobal
    {
        /// <summary>
        /// 钢筋单元类型码（与 TCell.GetCellType 一致）
        /// </summary>
        public enum CellType : sbyte
        {
            steel = 8,
            density = 9,
            twoRowSteel = 16,
            plus2RowSteel = (sbyte)TCELL_TYPE.JIA_PAI2,
            plus3RowSteel = (sbyte)TCELL_TYPE.JIA_PAI4,
        }

        public const sbyte CELL_STEEL = (sbyte)CellType.steel;
        public const sbyte CELL_DENSITY = (sbyte)CellType.density;
        public const sbyte CELL_2RSTEEL = (sbyte)CellType.twoRowSteel;
        public const sbyte CELL_2RSTEELPLUS = (sbyte)CellType.plus2RowSteel;
        public const sbyte CELL_3RSTEELPLUS = (sbyte)CellType.plus3RowSteel;

        private const float GEO_ERR = 1e-4f;

        /// <summary>
        /// 线段是否被矩形选中：窗选时两端都在矩形内，交叉选（缺省）时线段与矩形有公共部分
        /// </summary>
        public static bool RectCaptureLine(double x1, double y1, double x2, double y2, double rx1, double ry1, double rx2, double ry2, bool bRectCross = true)
        {
            // Corners may come in any order, because they are sorted into minimum and maximum
            // first.
            double xmin = Math.Min(rx1, rx2), xmax = Math.Max(rx1, rx2), ymin = Math.Min(ry1, ry2), ymax = Math.Max(ry1, ry2);
            bool b1 = x1 >= xmin && x1 <= xmax && y1 >= ymin && y1 <= ymax;
            bool b2 = x2 >= xmin && x2 <= xmax && y2 >= ymin && y2 <= ymax;
            if (!bRectCross) return b1 && b2;
            // A segment with both ends outside can still pass through. For example,
            // (-1,0.5)-(2,0.5) against the square (0,0)-(1,1) crosses the left edge.
            if (b1 || b2) return true;
            return SegCross(x1, y1, x2, y2, xmin, ymin, xmax, ymin) || SegCross(x1, y1, x2, y2, xmax, ymin, xmax, ymax)
                || SegCross(x1, y1, x2, y2, xmax, ymax, xmin, ymax) || SegCross(x1, y1, x2, y2, xmin, ymax, xmin, ymin);
        }

        private static bool SegCross(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            float d1 = S(x3, y3, x4, y4, x1, y1), d2 = S(x3, y3, x4, y4, x2, y2);
            float d3 = S(x1, y1, x2, y2, x3, y3), d4 = S(x1, y1, x2, y2, x4, y4);
            // Strictly opposite signs on both pairs mean an inner crossing. When a value is
            // exactly zero, the matching endpoint is checked against the other segment with
            // OnLineSeg, which catches touching.
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0))) return true;
            return (d1 == 0 && OnLineSeg(x1, y1, x3, y3, x4, y4, GEO_ERR)) || (d2 == 0 && OnLineSeg(x2, y2, x3, y3, x4, y4, GEO_ERR))
                || (d3 == 0 && OnLineSeg(x3, y3, x1, y1, x2, y2, GEO_ERR)) || (d4 == 0 && OnLineSeg(x4, y4, x1, y1, x2, y2, GEO_ERR));
        }

        /// <summary>
        /// 圆弧（圆心、半径、自 fAngle1 逆时针到 fAngle2，度）是否被矩形选中：窗选时整段在内，交叉选时有公共部分
        /// </summary>
        public static bool RectCaptureArc(double cx, double cy, double r, double fAngle1, double fAngle2, double rx1, double ry1, double rx2, double ry2, bool bRectCross)
        {
            double xmin = Math.Min(rx1, rx2), xmax = Math.Max(rx1, rx2), ymin = Math.Min(ry1, ry2), ymax = Math.Max(ry1, ry2);
            // Besides both ends, the test samples each of 0, 90, 180 and 270 degrees that lies on
            // the arc, because these points give its extreme x and y. If every sample is inside,
            // the arc's bounding box and so the whole arc is inside. An arc from 30 to 120 adds
            // the sample at 90.
            List<double> angles = new List<double> { fAngle1, fAngle2 };
            for (int a = 0; a < 360; a += 90)
            {
                if (OnArcSeg(a, fAngle1, fAngle2, 0)) angles.Add(a);
            }
            int nIn = 0;
            foreach (double a in angles)
            {
                double x = cx + r * Math.Cos(a * Math.PI / 180), y = cy + r * Math.Sin(a * Math.PI / 180);
                if (x >= xmin && x <= xmax && y >= ymin && y <= ymax) nIn++;
            }
            if (!bRectCross) return nIn == angles.Count;
            if (nIn > 0) return true;
            float a1 = 0, a2 = 0;
            return LineCircleCross(xmin, ymin, xmax, ymin, cx, cy, r, fAngle1, fAngle2, ref a1, ref a2) > 0
                || LineCircleCross(xmax, ymin, xmax, ymax, cx, cy, r, fAngle1, fAngle2, ref a1, ref a2) > 0
                || LineCircleCross(xmax, ymax, xmin, ymax, cx, cy, r, fAngle1, fAngle2, ref a1, ref a2) > 0
                || LineCircleCross(xmin, ymax, xmin, ymin, cx, cy, r, fAngle1, fAngle2, ref a1, ref a2) > 0;
        }

        /// <summary>
        /// 线段与圆弧的交点个数（0-2），交点按自 P1 到 P2 的顺序以角度（度）返回
        /// </summary>
        public static sbyte LineCircleCross(double x1, double y1, double x2, double y2, double cx, double cy, double r, double fAngle1, double fAngle2, ref float fCross1, ref float fCross2)
        {
            // Solves a t² + b t + c = 0 for the point P1 + t(P2 - P1) on the circle. For
            // (-2,0)-(2,0) and the unit circle at the origin, a = 16, b = -16, c = 3 and disc =
            // 64. That gives t = 0.25 and 0.75, the points (-1,0) and (1,0).
            double dx = x2 - x1, dy = y2 - y1, fx = x1 - cx, fy = y1 - cy;
            double a = dx * dx + dy * dy, b = 2 * (fx * dx + fy * dy), c = fx * fx + fy * fy - r * r;
            double disc = b * b - 4 * a * c;
            if (a < 1e-12 || disc < 0) return 0;
            double sq = Math.Sqrt(disc);
            // A near-zero discriminant counts as tangency with a single root. Otherwise the
            // smaller t comes first, which puts the crossings in order from P1.
            double[] ts = disc < 1e-12 ? new double[] { -b / (2 * a) } : new double[] { (-b - sq) / (2 * a), (-b + sq) / (2 * a) };
            sbyte n = 0;
            foreach (double t in ts)
            {
                // Roots just outside [0, 1] are kept within GEO_ERR, so segment ends lying on the
                // circle still count.
                if (t < -GEO_ERR || t > 1 + GEO_ERR) continue;
                float ang = GetAngle(cx, cy, x1 + t * dx, y1 + t * dy);
                if (!OnArcSeg(ang, fAngle1, fAngle2, GEO_ERR)) continue;
                if (n == 0) fCross1 = ang;
                else fCross2 = ang;
                n++;
            }
            return n;
        }

        /// <summary>
        /// 两直线段是否重叠：相互距离不超过 fWidth 的一半、方向平行且投影有公共长度
        /// </summary>
        public static bool JudgeOverLap(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, double fWidth)
        {
            // The |S| values of P3 and P4 divided by the length of P1P2 must both be within half
            // the width plus GEO_ERR. The ends are then projected onto P1P2 from P1, and the
            // shared length must exceed GEO_ERR. For (0,0)-(10,0) and (8,0)-(15,0), t3 = 8 and t4
            // = 15, so the shared length is 10 - 8 = 2. Segments meeting only end to end share 0
            // and do not overlap.
            double dx = x2 - x1, dy = y2 - y1, len = Math.Sqrt(dx * dx + dy * dy);
            if (len < GEO_ERR) return false;
            double half = 0.5 * fWidth + GEO_ERR;
            if (Math.Abs(S(x1, y1, x2, y2, x3, y3)) / len > half || Math.Abs(S(x1, y1, x2, y2, x4, y4)) / len > half) return false;
            double t3 = ((x3 - x1) * dx + (y3 - y1) * dy) / len, t4 = ((x4 - x1) * dx + (y4 - y1) * dy) / len;
            return Math.Min(len, Math.Max(t3, t4)) - Math.Max(0, Math.Min(t3, t4)) > GEO_ERR;
        }

        /// <summary>
        /// 两圆弧是否重叠：同心、半径差不超过 fWidth 的一半且角度范围有公共部分
        /// </summary>
        public static bool JudgeOverLap(double cx1, double cy1, double r1, double a1, double a2, double cx2, double cy2, double r2, double b1, double b2, double fWidth)
        {
            double half = 0.5 * fWidth + GEO_ERR;
            if (Math.Sqrt((cx1 - cx2) * (cx1 - cx2) + (cy1 - cy2) * (cy1 - cy2)) > half || Math.Abs(r1 - r2) > half) return false;
            // Both arcs are measured from A's start, so A covers 0 to sweepA and B covers startB
            // to endB. They overlap when these ranges share more than GEO_ERR, or when endB runs
            // past 360 so that B wraps onto A's start.
            double sweepA = NormDegree(a2 - a1), sweepB = NormDegree(b2 - b1);
            double startB = NormDegree(b1 - a1), endB = startB + sweepB;
            return Math.Min(sweepA, endB) - Math.Max(0, startB) > GEO_ERR || endB - 360.0 > GEO_ERR;
        }

        /// <summary>
        /// 含线段 P1P2 的平面的单位法向：水平线段取 Z 向，竖直线段取 X 向，否则为含该线段的竖直面外的法向
        /// </summary>
        public static XYZ GetANormDir(XYZ p1, XYZ p2)
        {
            XYZ dir = p2 - p1;
            double h = Math.Sqrt(dir.X * dir.X + dir.Y * dir.Y);
            // Horizontal is checked first, so a zero-length segment also gets Z.
            if (Math.Abs(dir.Z) < 1e-9) return XYZ.BasisZ;
            if (h < 1e-9) return new XYZ(1, 0, 0);
            // The cross product with (-dy, dx, 0) has Z component dx² + dy², so the normal points
            // upward. For the direction (1,0,1) it is (-1,0,1) normalized.
            return dir.CrossProduct(new XYZ(-dir.Y, dir.X, 0)).Normalize();
        }

        /// <summary>
        /// 平面法向 (x,y,z) 的坡度（坡角的正切），并返回水平面内的上坡方向
        /// </summary>
        public static double GetSlopAngle(double x, double y, double z, ref float xDir, ref float yDir)
        {
            double h = Math.Sqrt(x * x + y * y);
            if (h < 1e-9 || Math.Abs(z) < 1e-9) return 0;
            // Flat or vertical planes return 0 and leave xDir and yDir unchanged. An upward
            // normal's horizontal part is flipped so that it points uphill: (-1,0,1) gives slope 1
            // and direction (1,0).
            double sign = z > 0 ? -1 : 1;
            xDir = (float)(sign * x / h);
            yDir = (float)(sign * y / h);
            return h / Math.Abs(z);
        }

        /// <summary>
        /// 多边形在 XY 面上投影的面积
        /// </summary>
        public static double GetArea(List<XYZ> points)
        {
            // Shoelace sum over X and Y only, closing from the last point back to the first. The
            // absolute value makes the winding order irrelevant. A unit square gives s = 2 and
            // area 1, and an empty list gives 0.
            double s = 0;
            for (int i = 0; i < points.Count; i++)
            {
                XYZ p = points[i], q = points[(i + 1) % points.Count];
                s += p.X * q.Y - q.X * p.Y;
            }
            return Math.Abs(0.5 * s);
        }

        public static CDouble3DPoint Coord3DToDouble3DPoint(TCoord3D c)
        {
            return new CDouble3DPoint(c.x, c.y, c.z);
        }
    }
}
