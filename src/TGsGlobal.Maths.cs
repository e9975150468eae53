/*
 * Geometry helpers for angles, cross products, line intersection, point-on-segment and
 * point-on-arc tests and plane normals, plus unit conversions, conversion between strings and
 * zero-terminated sbyte buffers through Encoding.Default, and reading of comma-separated numbers
 * line by line from a StreamReader. No member keeps any state. Angles are in degrees unless
 * converted, and several results are computed in double but returned as float. The number readers
 * go through ReadAStringFromFile, so an IOException or the end of the stream comes back as a false
 * return rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PrivoNia
{
    /// <summary>
    /// 通用几何计算、单位换算、文本读取与编码转换
    /// </summary>
    public static partial class TGsGlobal
    {
        private const double PI = Math.PI;

        /// <summary>
        /// 米转毫米，四舍五入取整
        /// </summary>
        public static int mTomm(double m)
        {
            // Midpoints round away from zero, so a product of exactly 12.5 gives 13 and -12.5
            // gives -13.
            return (int)Math.Round(m * 1000.0, MidpointRounding.AwayFromZero);
        }

        public static double dToHudu(double dAngle)
        {
            // Multiplies by π/180, so 180 becomes π; huDuToDu below applies the inverse factor.
            return dAngle * PI / 180.0;
        }

        public static double huDuToDu(double dHudu)
        {
            return dHudu * 180.0 / PI;
        }

        /// <summary>
        /// (x1,y1) 指向 (x2,y2) 的方向角，度，范围 [0,360)
        /// </summary>
        public static float GetAngle(double x1, double y1, double x2, double y2)
        {
            double a = Math.Atan2(y2 - y1, x2 - x1) * 180.0 / PI;
            // Atan2 gives -180..180, so negative directions are lifted: (0,0) to (0,-1) gives -90
            // and returns 270. A tiny negative plus 360 can round to exactly 360.0, and the next
            // line folds that back to 0.
            if (a < 0) a += 360.0;
            if (a >= 360.0) a -= 360.0;
            return (float)a;
        }

        /// <summary>
        /// 三点的叉积 (P2-P1)x(P3-P1)：为正时 P3 在 P1P2 的左侧
        /// </summary>
        public static float S(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            // Example: P1(0,0), P2(1,0), P3(0,1) gives 1·1 − 0·0 = 1, so P3 is on the left; zero
            // means the points are collinear.
            return (float)((x2 - x1) * (y3 - y1) - (x3 - x1) * (y2 - y1));
        }

        /// <summary>
        /// 三角形有向面积，逆时针为正
        /// </summary>
        public static float Area(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            return 0.5f * S(x1, y1, x2, y2, x3, y3);
        }

        /// <summary>
        /// 直线 P3P4 与线段 P1P2 的交点在 P1P2 上的比例参数（0 为 P1，1 为 P2）；交点在线段外、平行或线段过短时返回 -1（DlgParamWin.GetRatio）
        /// </summary>
        public static float GetRatio(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            return (float)DlgParamWin.GetRatio(x1, y1, x2, y2, x3, y3, x4, y4);
        }

        /// <summary>
        /// 两直线的交点；平行时返回 false
        /// </summary>
        public static bool LineCrossPoint(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, ref float x, ref float y)
        {
            // d is the cross product of the two direction vectors; when it is near zero the method
            // returns false and x, y keep the values they had.
            double d = (x2 - x1) * (y4 - y3) - (y2 - y1) * (x4 - x3);
            if (Math.Abs(d) < 1e-12) return false;
            // t is the position on the infinite line P1P2 and is not clamped. Example: P1(0,0),
            // P2(2,0), P3(1,-1), P4(1,1) gives d = 4, numerator 2, t = 0.5, so the point is (1,0).
            float t = (float)(((x3 - x1) * (y4 - y3) - (y3 - y1) * (x4 - x3)) / d);
            x = (float)(x1 + t * (x2 - x1));
            y = (float)(y1 + t * (y2 - y1));
            return true;
        }

        /// <summary>
        /// 点是否在线段上：到直线的距离不大于 fRange，且投影不超出两端 fExtend（缺省同 fRange；为负时两端内缩）
        /// </summary>
        public static bool OnLineSeg(double x, double y, double x1, double y1, double x2, double y2, double fRange, double? fExtend = null)
        {
            double dx = x2 - x1, dy = y2 - y1;
            double len = Math.Sqrt(dx * dx + dy * dy);
            double ext = fExtend ?? fRange;
            if (len < 1e-9) return Math.Sqrt((x - x1) * (x - x1) + (y - y1) * (y - y1)) <= fRange;
            // t is the projected distance from P1 along the segment, not a 0..1 ratio, and dist is
            // the perpendicular distance. Example: segment (0,0)-(10,0), point (11,0.5), fRange 1
            // gives t = 11, dist = 0.5, so it passes; with fExtend -1 only t in 1..9 passes.
            double t = ((x - x1) * dx + (y - y1) * dy) / len;
            double dist = Math.Abs((x - x1) * dy - (y - y1) * dx) / len;
            return dist <= fRange && t >= -ext && t <= len + ext;
        }

        /// <summary>
        /// 角度 fAngle 是否在自 fAngle1 逆时针到 fAngle2 的圆弧内（度），容差 fErr；两角相差 360 度的整数倍时为整圆
        /// </summary>
        public static bool OnArcSeg(double fAngle, double fAngle1, double fAngle2, double fErr)
        {
            double sweep = NormDegree(fAngle2 - fAngle1);
            // A zero sweep from two unequal angles means they differ by a multiple of 360, which
            // is the full circle. Example: start 350, end 10 gives sweep 20.
            if (sweep == 0 && fAngle2 != fAngle1) return true;
            double d = NormDegree(fAngle - fAngle1);
            if (d <= sweep + fErr) return true;
            // Angles just short of the start wrap to near 360. With start 350 and fErr 2, angle
            // 349 gives d = 359 ≥ 358 and passes, and angle 0 gives d = 10 ≤ 20.
            return d >= 360.0 - fErr;
        }

        private static double NormDegree(double a)
        {
            // In C# the % operator keeps the sign of the dividend (-30 % 360 is -30), so a
            // negative result is lifted by 360 to give 330.
            a %= 360.0;
            return a < 0 ? a + 360.0 : a;
        }

        /// <summary>
        /// 过三点平面的单位法向 (P2-P1)x(P3-P1)；三点共线时不改变输出
        /// </summary>
        public static void GetOnlyNormDir(double x1, double y1, double z1, double x2, double y2, double z2, double x3, double y3, double z3, ref float x, ref float y, ref float z)
        {
            double ax = x2 - x1, ay = y2 - y1, az = z2 - z1, bx = x3 - x1, by = y3 - y1, bz = z3 - z1;
            double nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx;
            double len = Math.Sqrt(nx * nx + ny * ny + nz * nz);
            // Collinear points give a near-zero normal, so the early return keeps the caller's x,
            // y, z. Example: (0,0,0), (1,0,0), (0,1,0) yields (0,0,1).
            if (len < 1e-12) return;
            x = (float)(nx / len); y = (float)(ny / len); z = (float)(nz / len);
        }

        /// <summary>
        /// Unicode 字符串转为以 0 结尾的 ANSI 字节数组
        /// </summary>
        public static sbyte[] ConvertUnicodeStringToANSIData(string s)
        {
            byte[] bytes = Encoding.Default.GetBytes(s ?? "");
            // The extra last element stays 0 from array creation and acts as the terminator; null
            // input yields just that single 0.
            sbyte[] data = new sbyte[bytes.Length + 1];
            Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
            return data;
        }

        /// <summary>
        /// 以 0 结尾的 ANSI 字节数组转为 Unicode 字符串
        /// </summary>
        public static string ConertANSIDataToUnicodeString(sbyte[] data)
        {
            if (data == null) return "";
            // Decoding stops at the first 0, and an array with no 0 is decoded in full.
            int n = Array.IndexOf(data, (sbyte)0);
            if (n < 0) n = data.Length;
            byte[] bytes = new byte[n];
            Buffer.BlockCopy(data, 0, bytes, 0, n);
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// 读一行；读不到时返回 null
        /// </summary>
        public static string ReadAStringFromFile(StreamReader sr)
        {
            try
            {
                // ReadLine returns null at the end of the stream, so the end of the data and an
                // IOException look the same to callers.
                return sr.ReadLine();
            }
            catch (IOException)
            {
                return null;
            }
        }

        /// <summary>
        /// 读一行，自第 nStart 个字符起取以逗号分隔的 nCount 个整数存入 iValues[0..]；不足时以最后一个读到的数（没有则 0）补齐
        /// </summary>
        public static bool ReadIntegersFromFile(StreamReader sr, int nStart, int nCount, ref int[] iValues)
        {
            string sLine = ReadAStringFromFile(sr);
            if (sLine == null) return false;
            List<int> values = new List<int>();
            // nStart must not exceed the line length, or Substring throws; iValues must hold at
            // least nCount elements.
            CyriLin.String.ParseDatas(sLine.Substring(nStart), ref values, ",");
            for (int i = 0; i < nCount; i++)
                iValues[i] = values.Count == 0 ? 0 : values[Math.Min(i, values.Count - 1)];
            return true;
        }

        /// <summary>
        /// 同 ReadIntegersFromFile，读实数
        /// </summary>
        public static bool ReadDoublesFromFile(StreamReader sr, int nStart, int nCount, ref float[] fValues)
        {
            string sLine = ReadAStringFromFile(sr);
            if (sLine == null) return false;
            List<float> values = new List<float>();
            CyriLin.String.ParseDatas(sLine.Substring(nStart), ref values, ",");
            for (int i = 0; i < nCount; i++)
                fValues[i] = values.Count == 0 ? 0 : values[Math.Min(i, values.Count - 1)];
            return true;
        }

        public static string[] GetStringArrayFromString(string s)
        {
            if (string.IsNullOrEmpty(s)) return new string[0];
            // Splits on ASCII and full-width commas and semicolons and drops empty items without
            // trimming spaces, so "a，b;;c" gives a, b, c.
            return s.Split(new char[] { ',', '，', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
