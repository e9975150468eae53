/*
 * Parses invariant-culture text, with 0 for anything unparseable. Also converts units and angles,
 * measures point distance, and intersects two infinite lines in space through their closest
 * points.
 */
using System;
using System.Globalization;

namespace GsNetTools
{
    /// <summary>
    /// 数值转换与几何计算。文本按不变区域解析，不能解析的文本得0。
    /// 非静态类：Tools（即CyriLin）继承这些静态成员。
    /// </summary>
    public class GsMaths
    {
        protected GsMaths() { }

        public static double StringToDouble(string sValue)
        {
            double dValue;
            // Only invariant numbers parse: "1.5" and "2e3" do, but "1,5" does not and, like null
            // or empty text, gives 0.
            return double.TryParse((sValue ?? "").Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) ? dValue : 0.0;
        }
        public static float StringToFloat(string sValue) { return (float)StringToDouble(sValue); }
        /// <summary>整数按小数解析后截尾，"12.7"得12</summary>
        public static int StringToInt(string sValue) { return (int)StringToDouble(sValue); }
        public static sbyte StringToSByte(string sValue) { return (sbyte)StringToDouble(sValue); }
        /// <summary>"True"/"False"不分大小写，数字非0为真</summary>
        public static bool StringToBool(string sValue)
        {
            bool bValue;
            // Text that is not True or False falls back to a number, so "2" is true while "0" and
            // "abc" are false.
            return bool.TryParse((sValue ?? "").Trim(), out bValue) ? bValue : StringToDouble(sValue) != 0.0;
        }
        /// <summary>"x,y,z"形式的文本，缺少的坐标为0</summary>
        public static CDouble3DPoint StringToDouble3DPoint(string sValue)
        {
            // Empty text splits into one empty part and gives (0,0,0); "1,2" gives (1,2,0).
            string[] sParts = (sValue ?? "").Split(',');
            return new CDouble3DPoint(StringToDouble(sParts[0]), sParts.Length > 1 ? StringToDouble(sParts[1]) : 0.0, sParts.Length > 2 ? StringToDouble(sParts[2]) : 0.0);
        }

        public static double MMToM_d(double dValue) { return dValue * 0.001; }
        public static double MToMM_d(double dValue) { return dValue * 1000.0; }
        public static float MToMM(float fValue) { return fValue * 1000.0f; }
        /// <summary>角度转弧度</summary>
        public static double AngleToArc_d(double dAngle) { return dAngle * Math.PI / 180.0; }
        public static double Min(double d1, double d2) { return Math.Min(d1, d2); }
        public static double Max(double d1, double d2) { return Math.Max(d1, d2); }

        public static double GetLength(CDouble3DPoint p1, CDouble3DPoint p2)
        {
            return Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y) + (p2.z - p1.z) * (p2.z - p1.z));
        }

        /// <summary>
        /// 两条空间直线（p1p2，p3p4）的交点。平行或异面（最近距离超过1e-6）时返回false。
        /// </summary>
        public static bool Intersection_3DLineLine(CDouble3DPoint p1, CDouble3DPoint p2, CDouble3DPoint p3, CDouble3DPoint p4, ref CDouble3DPoint pCross)
        {
            // Finds the closest points on the infinite lines p1 + s*d1 and p3 + t*d2, so the
            // result may lie outside both segments.
            CDouble3DPoint d1 = p2 - p1, d2 = p4 - p3, w = p1 - p3;
            Func<CDouble3DPoint, CDouble3DPoint, double> Dot = (u, v) => u.x * v.x + u.y * v.y + u.z * v.z;
            double a = Dot(d1, d1), b = Dot(d1, d2), c = Dot(d2, d2), d = Dot(d1, w), e = Dot(d2, w);
            double dDen = a * c - b * b;
            // A zero denominator, relative to the squared lengths, means parallel lines or a
            // zero-length segment.
            if (Math.Abs(dDen) < 1e-12 * Math.Max(1.0, a * c))
                return false;
            // Example: p1 (0,0,0), p2 (2,0,0), p3 (1,-1,0) and p4 (1,1,0) give a=4, b=0, c=4, d=-2
            // and e=2. That yields s=t=0.5 and the crossing (1,0,0).
            double s = (b * e - c * d) / dDen, t = (a * e - b * d) / dDen;
            CDouble3DPoint q1 = p1 + CDouble3DPoint.Multiply(d1, s), q2 = p3 + CDouble3DPoint.Multiply(d2, t);
            // pCross is left untouched whenever false is returned.
            if (GetLength(q1, q2) > 1e-6)
                return false;
            pCross = q1;
            return true;
        }
    }
}
