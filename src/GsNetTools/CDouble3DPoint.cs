/*
 * Mutable 3D point that also serves as a vector. The instance Multiply, Normalize and RotateBy
 * change the object in place, while the static Multiply, the + and - operators, Clone and Zero
 * return new objects. CVectDouble3D converts from it implicitly, so a point difference can be
 * passed wherever a vector is expected.
 */
using System;

namespace GsNetTools
{
    /// <summary>
    /// 双精度空间点（也作向量用）
    /// </summary>
    public class CDouble3DPoint : ICloneable
    {
        public double x;
        public double y;
        public double z;

        public CDouble3DPoint() { }
        public CDouble3DPoint(double dX, double dY, double dZ) { x = dX; y = dY; z = dZ; }
        public CDouble3DPoint(CDouble3DPoint p) { x = p.x; y = p.y; z = p.z; }

        /// <summary>每次返回一个新的原点，改动它不影响别处</summary>
        public static CDouble3DPoint Zero { get { return new CDouble3DPoint(); } }

        public object Clone() { return new CDouble3DPoint(this); }

        public void Multiply(double dFactor) { x *= dFactor; y *= dFactor; z *= dFactor; }
        public static CDouble3DPoint Multiply(CDouble3DPoint p, double dFactor) { return new CDouble3DPoint(p.x * dFactor, p.y * dFactor, p.z * dFactor); }

        /// <summary>化为单位长度；零向量不变</summary>
        public void Normalize()
        {
            double dLen = Math.Sqrt(x * x + y * y + z * z);
            // A length at or below 1e-12 counts as zero and leaves the point unchanged, which
            // avoids dividing by zero.
            if (dLen > 1e-12)
                Multiply(1.0 / dLen);
        }

        /// <summary>
        /// 绕过center、方向为axis的轴旋转dAngle度（右手法则，逆时针为正）
        /// </summary>
        public void RotateBy(double dAngle, CDouble3DPoint center, CVectDouble3D axis)
        {
            // Rodrigues' rotation of the offset from center about the unit axis. The axis is
            // normalised first, so its length does not matter. For example, (1,0,0) turned 90
            // degrees about the z axis through the origin gives (0,1,0).
            CVectDouble3D k = axis.GetNormal();
            double dArc = dAngle * Math.PI / 180.0, c = Math.Cos(dArc), s = Math.Sin(dArc);
            double vx = x - center.x, vy = y - center.y, vz = z - center.z;
            double dDot = (k.x * vx + k.y * vy + k.z * vz) * (1 - c);
            x = center.x + vx * c + (k.y * vz - k.z * vy) * s + k.x * dDot;
            y = center.y + vy * c + (k.z * vx - k.x * vz) * s + k.y * dDot;
            z = center.z + vz * c + (k.x * vy - k.y * vx) * s + k.z * dDot;
        }

        /// <summary>sFormat为含{0}{1}{2}的格式串，如"{0:F3},{1:F3},{2:F3}"</summary>
        public string ToString(string sFormat) { return string.Format(sFormat, x, y, z); }

        public static CDouble3DPoint operator +(CDouble3DPoint p1, CDouble3DPoint p2) { return new CDouble3DPoint(p1.x + p2.x, p1.y + p2.y, p1.z + p2.z); }
        public static CDouble3DPoint operator -(CDouble3DPoint p1, CDouble3DPoint p2) { return new CDouble3DPoint(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z); }
    }
}
