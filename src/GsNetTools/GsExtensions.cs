/*
 * Extension-method forms of static helpers, plus a tolerance search over Revit XYZ lists. String
 * here is GsNetTools.String from this namespace, not System.String.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace GsNetTools
{
    /// <summary>
    /// 数值、字符串与点表的扩展方法（String、Tools中同名静态函数的简便写法）
    /// </summary>
    public static class GsExtensions
    {
        /// <summary>
        /// The count is the receiver, so 3.ArrayToString(values) joins the first three items.
        /// </summary>
        public static string ArrayToString<T>(this int nCount, T[] values, string sSep = " ") { return String.ArrayToString(nCount, values, sSep); }
        public static int StringToArray<T>(this string sText, ref T[] values, string sSep) { return String.StringToArray(sText, ref values, sSep); }
        public static string IncStringNumber(this string sValue) { return String.IncStringNumber(sValue); }
        public static int StringToInt(this string sValue) { return GsMaths.StringToInt(sValue); }
        public static float MMToM(this float fMM) { return Tools.MMToM(fMM); }

        /// <summary>表中与pt距离不超过dPrecision的第一个点的序号，没有时为-1</summary>
        public static int Contain3DPoint(this List<XYZ> pts, XYZ pt, double dPrecision)
        {
            for (int i = 0; i < pts.Count; i++)
            {
                double dx = pts[i].X - pt.X, dy = pts[i].Y - pt.Y, dz = pts[i].Z - pt.Z;
                // Squared distances are compared, so no square root is needed, and a precision of
                // 0 matches only an exact point.
                if (dx * dx + dy * dy + dz * dz <= dPrecision * dPrecision)
                    return i;
            }
            return -1;
        }
    }
}
