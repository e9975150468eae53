/*
 * Axis-aligned bounds: a 3D box grown point by point, and a plane rectangle grown rectangle by
 * rectangle, in which a rectangle with no width or height counts as empty.
 */
using System;

namespace GsNetTools
{
    /// <summary>空间包围盒</summary>
    public class CDoubleBox
    {
        public double x_min, y_min, z_min;
        public double x_max, y_max, z_max;

        public CDoubleBox() { }
        public CDoubleBox(double dX1, double dY1, double dZ1, double dX2, double dY2, double dZ2) { Set(dX1, dY1, dZ1, dX2, dY2, dZ2); }

        /// <summary>由两个对角点设定，各坐标自动取小者为min</summary>
        public void Set(double dX1, double dY1, double dZ1, double dX2, double dY2, double dZ2)
        {
            x_min = Math.Min(dX1, dX2); x_max = Math.Max(dX1, dX2);
            y_min = Math.Min(dY1, dY2); y_max = Math.Max(dY1, dY2);
            z_min = Math.Min(dZ1, dZ2); z_max = Math.Max(dZ1, dZ2);
        }
        /// <summary>扩大到包含点p</summary>
        public void UnionPoint(CDouble3DPoint p)
        {
            // A default box is all zeros, so it would always keep the origin. Start from a box set
            // to the first point, as CSimpleWorkStation.CalcBounding does.
            x_min = Math.Min(x_min, p.x); x_max = Math.Max(x_max, p.x);
            y_min = Math.Min(y_min, p.y); y_max = Math.Max(y_max, p.y);
            z_min = Math.Min(z_min, p.z); z_max = Math.Max(z_max, p.z);
        }
    }

    /// <summary>平面矩形（y向上：bottom小于top）</summary>
    public class CDoubleRect
    {
        public double left, bottom, right, top;

        public CDoubleRect() { }
        public CDoubleRect(double dLeft, double dBottom, double dRight, double dTop) { left = dLeft; bottom = dBottom; right = dRight; top = dTop; }

        /// <summary>宽或高不大于0即为空</summary>
        public bool IsEmpty() { return right <= left || top <= bottom; }
        /// <summary>扩大到包含rect；空矩形不参与</summary>
        public void UnionRect(CDoubleRect rect)
        {
            if (rect.IsEmpty())
                return;
            // An empty target takes rect as it is rather than keeping its own degenerate corners.
            // An all-zero rect joined with (1,1,3,4) becomes (1,1,3,4), not (0,0,3,4).
            if (IsEmpty())
            {
                left = rect.left; bottom = rect.bottom; right = rect.right; top = rect.top;
                return;
            }
            left = Math.Min(left, rect.left); bottom = Math.Min(bottom, rect.bottom);
            right = Math.Max(right, rect.right); top = Math.Max(top, rect.top);
        }
    }
}
