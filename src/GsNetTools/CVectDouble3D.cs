/*
 * Mutable 3D vector with unit-length helpers and a cross product, used for the arc axes and
 * rotation axes.
 */
using System;

namespace GsNetTools
{
    /// <summary>
    /// 双精度空间向量；两点之差（CDouble3DPoint）可直接当作向量用
    /// </summary>
    public class CVectDouble3D
    {
        public double x;
        public double y;
        public double z;

        public CVectDouble3D(double dX, double dY, double dZ) { x = dX; y = dY; z = dZ; }

        /// <summary>
        /// Each basis property builds a new vector, so normalising or changing one cannot affect
        /// other users.
        /// </summary>
        public static CVectDouble3D BasisX { get { return new CVectDouble3D(1, 0, 0); } }
        public static CVectDouble3D BasisY { get { return new CVectDouble3D(0, 1, 0); } }
        public static CVectDouble3D BasisZ { get { return new CVectDouble3D(0, 0, 1); } }

        /// <summary>
        /// Copies the coordinates, so the vector is independent of the point it came from.
        /// </summary>
        public static implicit operator CVectDouble3D(CDouble3DPoint p) { return new CVectDouble3D(p.x, p.y, p.z); }

        /// <summary>化为单位长度；零向量不变</summary>
        public void Normalize()
        {
            double dLen = Math.Sqrt(x * x + y * y + z * z);
            if (dLen > 1e-12)
            {
                x /= dLen; y /= dLen; z /= dLen;
            }
        }
        /// <summary>同向的单位向量（新对象）</summary>
        public CVectDouble3D GetNormal()
        {
            CVectDouble3D v = new CVectDouble3D(x, y, z);
            v.Normalize();
            return v;
        }
        /// <summary>
        /// Right-handed cross product of this and v: BasisX crossed with BasisY gives (0,0,1).
        /// </summary>
        public CVectDouble3D CrossProduct(CVectDouble3D v) { return new CVectDouble3D(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x); }
        public static CVectDouble3D Multiply(CVectDouble3D v, double dFactor) { return new CVectDouble3D(v.x * dFactor, v.y * dFactor, v.z * dFactor); }
    }
}
