/*
 * Converts between Revit's internal feet and metres or millimetres, and wraps the angle, area and
 * normal routines of TGsGlobal, some taking Revit XYZ points. GetCornerFromCoord3d reduces a point
 * loop to its true corners, and GetWallHeight reads a wall's unconnected height. SetStructToPtr
 * copies a struct array into one unmanaged block per element, and every pointer it returns must
 * later be passed to ReleaseStructPtr.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 单位换算（英尺、米、毫米、角度）与平面几何的常用函数
    /// </summary>
    public static class Utils
    {
        private const double FEET = 0.3048;                         //1 英尺 = 0.3048 米

        public static double FeetTom(double dFeet) { return dFeet * FEET; }

        /// <summary>
        /// E.g. 1 foot gives 0.3048 × 1000 = 304.8 mm.
        /// </summary>
        public static double FeetTomm(double dFeet) { return dFeet * FEET * 1000.0; }

        public static double mToFeet(double dM) { return dM / FEET; }

        public static double mmToFeet(double dMM) { return dMM / 1000.0 / FEET; }

        /// <summary>
        /// 米转毫米，取整到 1 毫米
        /// </summary>
        public static int mTommModel(double dM) { return (int)Math.Round(dM * 1000.0, MidpointRounding.AwayFromZero); }

        /// <summary>
        /// 米转毫米，取整到 10 毫米
        /// </summary>
        public static int mTomm10Model(double dM) { return 10 * (int)Math.Round(dM * 100.0, MidpointRounding.AwayFromZero); }

        public static double huDuToDu(double dHudu) { return TGsGlobal.huDuToDu(dHudu); }

        public static double dToHudu(double dAngle) { return TGsGlobal.dToHudu(dAngle); }

        public static double getAngle(double x1, double y1, double x2, double y2) { return TGsGlobal.GetAngle(x1, y1, x2, y2); }

        public static float GetAngle(XYZ p1, XYZ p2) { return TGsGlobal.GetAngle(p1.X, p1.Y, p2.X, p2.Y); }

        public static float S(double x1, double y1, double x2, double y2, double x3, double y3) { return TGsGlobal.S(x1, y1, x2, y2, x3, y3); }

        public static XYZ SetPointZZero(XYZ p) { return new XYZ(p.X, p.Y, 0); }

        public static void GetOnlyNormDir(float x1, float y1, float z1, float x2, float y2, float z2, float x3, float y3, float z3, ref float x, ref float y, ref float z)
        {
            TGsGlobal.GetOnlyNormDir(x1, y1, z1, x2, y2, z2, x3, y3, z3, ref x, ref y, ref z);
        }

        /// <summary>
        /// 多边形的角点：去掉重合点和三点共线时的中间点
        /// </summary>
        public static List<XYZ> GetCornerFromCoord3d(List<XYZ> points)
        {
            const double TOL = 1e-6;
            List<XYZ> pts = new List<XYZ>();
            foreach (XYZ p in points)
            {
                if (pts.Count == 0 || !pts[pts.Count - 1].IsAlmostEqualTo(p)) pts.Add(p);
            }
            // A closing point that repeats the first is removed, so a closed square given as five
            // points leaves four.
            if (pts.Count > 1 && pts[0].IsAlmostEqualTo(pts[pts.Count - 1])) pts.RemoveAt(pts.Count - 1);
            List<XYZ> corners = new List<XYZ>();
            for (int i = 0; i < pts.Count; i++)
            {
                // Indices wrap, so the first and last points are tested against neighbours across
                // the seam.
                XYZ prev = pts[(i + pts.Count - 1) % pts.Count], next = pts[(i + 1) % pts.Count];
                // A point is kept where the cross product of its incoming and outgoing edges is
                // longer than TOL; that length grows with the edge lengths, so TOL is no pure
                // angle limit. E.g. (0,0),(1,0),(2,0),(2,2),(0,2) loses (1,0). With fewer than
                // three points all are kept.
                if (pts.Count < 3 || (pts[i] - prev).CrossProduct(next - pts[i]).GetLength() > TOL) corners.Add(pts[i]);
            }
            return corners;
        }

        /// <summary>
        /// 墙的无连接高度（英尺）
        /// </summary>
        public static double GetWallHeight(Wall wall)
        {
            Parameter param = wall.get_Parameter(BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            // A wall without that parameter gives 0.
            return param != null ? param.AsDouble() : 0.0;
        }

        /// <summary>
        /// 按源编码取字节，转为目标编码后再以目标编码读回
        /// </summary>
        public static string ConvertStringEncoding(Encoding srcEncoding, string s, Encoding dstEncoding)
        {
            if (s == null) return null;
            // Characters the target encoding cannot hold are replaced by its fallback.
            return dstEncoding.GetString(Encoding.Convert(srcEncoding, dstEncoding, srcEncoding.GetBytes(s)));
        }

        /// <summary>
        /// 结构体数组逐个复制到非托管内存，用完须调用 ReleaseStructPtr
        /// </summary>
        public static IntPtr[] SetStructToPtr<T>(ref T[] items) where T : struct
        {
            IntPtr[] ptrs = new IntPtr[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                // One block per element, sized by Marshal.SizeOf; fDeleteOld is false because the
                // memory is fresh.
                ptrs[i] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
                Marshal.StructureToPtr(items[i], ptrs[i], false);
            }
            return ptrs;
        }

        public static void ReleaseStructPtr(IntPtr[] ptrs)
        {
            foreach (IntPtr p in ptrs)
            {
                // Entries are not cleared after freeing, so each array must be released only once.
                if (p != IntPtr.Zero) Marshal.FreeHGlobal(p);
            }
        }
    }
}
