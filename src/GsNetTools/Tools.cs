using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Autodesk.Revit.DB;
using PrivoNia;

namespace GsNetTools
{
    /// <summary>
    /// 通用工具函数，程序里以CyriLin之名调用（PrivoNia.CyriLin继承本类，别名using CyriLin = GsNetTools.Tools同指本类）。
    /// 角度均为度，长度单位见函数名：M米、MM毫米、Ft英尺（Revit内部单位，1ft = 0.3048m）。
    /// </summary>
    public class Tools : GsMaths
    {
        protected Tools() { }

        /// <summary>CyriLin.CyriLin.X 与 CyriLin.X 相同</summary>
        public class CyriLin : Tools { }
        public class String : GsNetTools.String { }
        public class OS : global::CyriLin.OS { }
        public class WinAPI : global::CyriLin.WinAPI { }

        public static short StringToShort(string sValue) { return (short)StringToDouble(sValue); }
        public static byte StringToByte(string sValue) { return (byte)StringToDouble(sValue); }

        public static bool FloatNumberIsEqual(float f1, float f2, double dTolerance = 0.00001) { return Math.Abs(f1 - f2) <= dTolerance; }

        public static float FtToM(double dFt) { return (float)(dFt * 0.3048); }
        public static double MToFt_d(double dM) { return dM / 0.3048; }
        public static float MMToM(float fMM) { return fMM * 0.001f; }
        public static double AngleToArc(double dAngle) { return AngleToArc_d(dAngle); }

        public static float GetLength(CFloat3DPoint p1, CFloat3DPoint p2)
        {
            return (float)Math.Sqrt((p2.x - p1.x) * (p2.x - p1.x) + (p2.y - p1.y) * (p2.y - p1.y) + (p2.z - p1.z) * (p2.z - p1.z));
        }

        /// <summary>由(x1,y1)指向(x2,y2)的方向角，度，[0,360)</summary>
        public static double GetAngle(double x1, double y1, double x2, double y2)
        {
            double dAngle = Math.Atan2(y2 - y1, x2 - x1) * 180.0 / Math.PI;
            if (dAngle < 0.0)
                dAngle += 360.0;
            return dAngle >= 360.0 ? 0.0 : dAngle;
        }
        public static float GetAngle(float x1, float y1, float x2, float y2)
        {
            float fAngle = (float)GetAngle((double)x1, y1, x2, y2);
            return fAngle >= 360.0f ? 0.0f : fAngle;
        }

        /// <summary>局部坐标（x轴转过dAngle度）转整体坐标</summary>
        public static CDouble2DPoint LocalToGlob(CDouble2DPoint p, double dAngle)
        {
            double dArc = AngleToArc_d(dAngle), c = Math.Cos(dArc), s = Math.Sin(dArc);
            return new CDouble2DPoint(p.x * c - p.y * s, p.x * s + p.y * c);
        }
        /// <summary>整体坐标转局部坐标（x轴转过dAngle度）</summary>
        public static CDouble2DPoint GlobToLocal(CDouble2DPoint p, double dAngle) { return LocalToGlob(p, -dAngle); }

        /// <summary>角dAngle（度）是否在从dStart逆时针到dEnd的圆弧上，容差dTol度；起止角相同为整圆</summary>
        private static bool AngleOnArc(double dAngle, double dStart, double dEnd, double dTol)
        {
            double dSweep = dEnd - dStart, dPos = dAngle - dStart;
            dSweep -= Math.Floor(dSweep / 360.0) * 360.0;
            dPos -= Math.Floor(dPos / 360.0) * 360.0;
            if (dSweep <= 1e-9)
                dSweep = 360.0;
            return dPos <= dSweep + dTol || dPos >= 360.0 - dTol;
        }

        /// <summary>圆弧（逆时针从fSAng到fEAng度）在XY平面上的外包范围</summary>
        public static void MinMaxValue_Arc(double cx, double cy, float fSAng, float fEAng, float fRadius, ref double dLeft, ref double dRight, ref double dBottom, ref double dTop)
        {
            double[] dAngles = { fSAng, fEAng, 0, 90, 180, 270 };
            dLeft = dBottom = double.MaxValue;
            dRight = dTop = double.MinValue;
            for (int i = 0; i < dAngles.Length; i++)
            {
                if (i >= 2 && !AngleOnArc(dAngles[i], fSAng, fEAng, 0.0))
                    continue;
                double x = cx + fRadius * Math.Cos(AngleToArc_d(dAngles[i])), y = cy + fRadius * Math.Sin(AngleToArc_d(dAngles[i]));
                dLeft = Math.Min(dLeft, x); dRight = Math.Max(dRight, x);
                dBottom = Math.Min(dBottom, y); dTop = Math.Max(dTop, y);
            }
        }

        /// <summary>
        /// 两圆弧（逆时针，角度为度）的交点，清空后写入pCrosses。dTol为长度容差。
        /// </summary>
        public static void ArcArcCross(float x1, float y1, float r1, float fA1, float fA2, float x2, float y2, float r2, float fB1, float fB2, double dTol, ref List<CDouble2DPoint> pCrosses)
        {
            pCrosses.Clear();
            double dx = x2 - x1, dy = y2 - y1, d = Math.Sqrt(dx * dx + dy * dy);
            if (d < dTol || d > r1 + r2 + dTol || d < Math.Abs(r1 - r2) - dTol)
                return;
            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d), h2 = r1 * r1 - a * a;
            double h = h2 > 0 ? Math.Sqrt(h2) : 0.0;
            double mx = x1 + a * dx / d, my = y1 + a * dy / d;
            for (int i = 0; i < (h > dTol ? 2 : 1); i++)
            {
                double sign = i == 0 ? 1.0 : -1.0;
                CDouble2DPoint p = new CDouble2DPoint(mx - sign * h * dy / d, my + sign * h * dx / d);
                if (AngleOnArc(GetAngle(x1, y1, p.x, p.y), fA1, fA2, dTol / r1 * 180.0 / Math.PI) && AngleOnArc(GetAngle(x2, y2, p.x, p.y), fB1, fB2, dTol / r2 * 180.0 / Math.PI))
                    pCrosses.Add(p);
            }
        }

        /// <summary>X、Y方向张成的平面是否水平（法向平行Z轴）</summary>
        public static bool IsZPlane(XYZ xDir, XYZ yDir)
        {
            double nx = xDir.Y * yDir.Z - xDir.Z * yDir.Y, ny = xDir.Z * yDir.X - xDir.X * yDir.Z, nz = xDir.X * yDir.Y - xDir.Y * yDir.X;
            return Math.Abs(nz) > 1e-9 && Math.Sqrt(nx * nx + ny * ny) <= 1e-6 * Math.Abs(nz);
        }

        /// <summary>两线段s1e1、s2e2间的最近点mp1、mp2及其距离d</summary>
        public static void GetTwoLineSegClosestPoint(XYZ s1, XYZ e1, XYZ s2, XYZ e2, out XYZ mp1, out XYZ mp2, out double d)
        {
            double[] u = { e1.X - s1.X, e1.Y - s1.Y, e1.Z - s1.Z }, v = { e2.X - s2.X, e2.Y - s2.Y, e2.Z - s2.Z }, w = { s1.X - s2.X, s1.Y - s2.Y, s1.Z - s2.Z };
            Func<double[], double[], double> Dot = (p, q) => p[0] * q[0] + p[1] * q[1] + p[2] * q[2];
            double a = Dot(u, u), b = Dot(u, v), c = Dot(v, v), dd = Dot(u, w), e = Dot(v, w), den = a * c - b * b;
            double s = 0.0, t;
            if (a > 1e-12 && den > 1e-12 * a * c)
                s = Math.Max(0.0, Math.Min(1.0, (b * e - c * dd) / den));
            t = c > 1e-12 ? (b * s + e) / c : 0.0;
            if (t < 0.0 || t > 1.0)
            {
                t = Math.Max(0.0, Math.Min(1.0, t));
                s = a > 1e-12 ? Math.Max(0.0, Math.Min(1.0, (t * b - dd) / a)) : 0.0;
            }
            mp1 = new XYZ(s1.X + s * u[0], s1.Y + s * u[1], s1.Z + s * u[2]);
            mp2 = new XYZ(s2.X + t * v[0], s2.Y + t * v[1], s2.Z + t * v[2]);
            d = Math.Sqrt((mp1.X - mp2.X) * (mp1.X - mp2.X) + (mp1.Y - mp2.Y) * (mp1.Y - mp2.Y) + (mp1.Z - mp2.Z) * (mp1.Z - mp2.Z));
        }

        /// <summary>
        /// 定长字符串：按encoding（null为系统缺省编码）编码，截断或补0到正好nLength字节写出
        /// </summary>
        public static void WriteString(BinaryWriter writer, string sValue, int nLength, Encoding encoding = null)
        {
            if (nLength <= 0)
                return;
            Encoding enc = encoding ?? Encoding.Default;
            string s = sValue ?? "";
            byte[] bytes = enc.GetBytes(s);
            while (bytes.Length > nLength && s.Length > 0)
            {
                s = s.Substring(0, s.Length - 1);
                bytes = enc.GetBytes(s);
            }
            byte[] buffer = new byte[nLength];
            Array.Copy(bytes, buffer, Math.Min(bytes.Length, nLength));
            writer.Write(buffer);
        }
        /// <summary>读WriteString写的nLength字节，到第一个0字节为止解码</summary>
        public static string ReadString(BinaryReader reader, int nLength, Encoding encoding = null)
        {
            if (nLength <= 0)
                return "";
            byte[] buffer = reader.ReadBytes(nLength);
            int n = Array.IndexOf(buffer, (byte)0);
            return (encoding ?? Encoding.Default).GetString(buffer, 0, n < 0 ? buffer.Length : n);
        }
    }
}
