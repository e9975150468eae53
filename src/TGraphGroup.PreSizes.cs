/*
 * Reads precast member dimensions from family parameters stored in feet and returns them in
 * metres. ReadPreLength looks on the type first, then on the instance. ReadPreLengths and
 * GetPreSize4 read several names in order, leave the caller's value in place for any parameter not
 * found, and report true only when all are found. The public getters fix the parameter names for
 * columns, bay windows, wall holes and beam-wall windows, mapped in order onto their ref
 * arguments.
 */
using System.Linq;

using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 读取构件的长度参数(米)：族实例先取类型参数，没有再取实例参数；族类型只取自身参数。
        /// 找不到时 fVal 不变，返回 false
        /// </summary>
        private static bool ReadPreLength(Element pEle, string sName, ref float fVal)
        {
            FamilyInstance pInst = pEle as FamilyInstance;
            // For a family instance, a type parameter takes precedence and the instance parameter
            // is used only if the type has no parameter of that name. Any other element, such as a
            // FamilySymbol, is searched only on itself. The first of several parameters with the
            // same name is used.
            Parameter pPara = (pInst != null ? pInst.Symbol.GetParameters(sName).FirstOrDefault() : null) ?? pEle.GetParameters(sName).FirstOrDefault();
            if (pPara == null) return false;
            fVal = (float)Utils.FeetTom(pPara.AsDouble());
            return true;
        }

        /// <summary>
        /// 依次读取 sNames 各参数到 fVals，全部读到才返回 true；读不到的值保持调用者的缺省值
        /// </summary>
        private static bool ReadPreLengths(Element pEle, string[] sNames, float[] fVals)
        {
            bool bOk = true;
            // The non-short-circuit &= means every name is still read after one fails, so every
            // value found is written.
            for (int i = 0; i < sNames.Length; i++) bOk &= ReadPreLength(pEle, sNames[i], ref fVals[i]);
            return bOk;
        }

        private bool GetPreSize4(Element pEle, string[] sNames, ref float f1, ref float f2, ref float f3, ref float f4)
        {
            // The current values are copied in so that any missing parameter keeps the caller's
            // default; all four are then copied back.
            float[] fVals = { f1, f2, f3, f4 };
            bool bOk = ReadPreLengths(pEle, sNames, fVals);
            f1 = fVals[0]; f2 = fVals[1]; f3 = fVals[2]; f4 = fVals[3];
            return bOk;
        }

        /// <summary>
        /// 预制柱 宽B、高H、长L (族实例或族类型)
        /// </summary>
        public bool GetPreColSize(Element pEle, ref float fB, ref float fH, ref float fL)
        {
            // The single & evaluates all three reads, so B, H and L are each written when found
            // even if another is missing.
            return ReadPreLength(pEle, "B", ref fB) & ReadPreLength(pEle, "H", ref fH) & ReadPreLength(pEle, "L", ref fL);
        }

        /// <summary>
        /// 预制凸窗 厚B、高H、长L
        /// </summary>
        public bool GetPreBayWindowSize(Element pEle, ref float fB, ref float fH, ref float fL)
        {
            return ReadPreLength(pEle, "B", ref fB) & ReadPreLength(pEle, "H", ref fH) & ReadPreLength(pEle, "L", ref fL);
        }

        /// <summary>
        /// 预制凸窗 窗台板厚、顶板厚、挑出长度、左侧板长、右侧板长
        /// </summary>
        public bool GetPreBayWindowSpanSize(Element pEle, ref float fSillT, ref float fTopT, ref float fProject, ref float fLeftLen, ref float fRightLen)
        {
            // This is the same copy-in, copy-back pattern as GetPreSize4, extended to five values.
            float[] fVals = { fSillT, fTopT, fProject, fLeftLen, fRightLen };
            bool bOk = ReadPreLengths(pEle, new[] { "窗台板厚", "顶板厚", "挑出长度", "左侧板长", "右侧板长" }, fVals);
            fSillT = fVals[0]; fTopT = fVals[1]; fProject = fVals[2]; fLeftLen = fVals[3]; fRightLen = fVals[4];
            return bOk;
        }

        /// <summary>
        /// 预制墙第一个洞口：离左距离DL1、离底距离DH1、洞口长L1、洞口高H1 (第二个洞口见 GetPreWallSecondHoleSize)
        /// </summary>
        public bool GetPreWallHoleSize(Element pEle, ref float fDL, ref float fDH, ref float fL, ref float fH)
        {
            // The four names map in order onto fDL, fDH, fL and fH.
            return GetPreSize4(pEle, new[] { "DL1", "DH1", "L1", "H1" }, ref fDL, ref fDH, ref fL, ref fH);
        }

        /// <summary>
        /// 预制梁墙两窗口共用的窗口尺寸：窗口高、底距、窗口长、窗口间距
        /// </summary>
        public bool GetPreBeamWallWindowSpanSize(Element pEle, ref float fH, ref float fLower, ref float fL, ref float fDis)
        {
            return GetPreSize4(pEle, new[] { "窗口高", "窗口底距", "窗口长", "窗口间距" }, ref fH, ref fLower, ref fL, ref fDis);
        }

        /// <summary>
        /// 预制梁墙第一个窗口：窗口高、底距、窗口长、窗口间距
        /// </summary>
        public bool GetPreBeamWallFirstWindowSpanSize(Element pEle, ref float fH, ref float fLower, ref float fL, ref float fDis)
        {
            return GetPreSize4(pEle, new[] { "窗口1高", "窗口1底距", "窗口1长", "窗口1间距" }, ref fH, ref fLower, ref fL, ref fDis);
        }

        /// <summary>
        /// 预制梁墙第二个窗口：窗口高、底距、窗口长、窗口间距
        /// </summary>
        public bool GetPreBeamWallSecondWindowSpanSize(Element pEle, ref float fH, ref float fLower, ref float fL, ref float fDis)
        {
            return GetPreSize4(pEle, new[] { "窗口2高", "窗口2底距", "窗口2长", "窗口2间距" }, ref fH, ref fLower, ref fL, ref fDis);
        }
    }
}
