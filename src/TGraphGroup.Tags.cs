using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 标记定位: the tag point of a text drawn at (x, y) with height h and length l along (cos, sin).
        /// Horizontal types 1/3 (left/right anchor) move half the length inward; vertical types 1/3
        /// move across the text as TStrPos.GetTagXY does.
        /// </summary>
        public void GetTagXY(sbyte chHornType, sbyte chVertType, float x, float y, float h, float l,
            float fTagCosangle, float fTagSinangle, out float fTagX, out float fTagY)
        {
            TStrPos pos = new TStrPos();
            pos.x = x; pos.y = y; pos.h = h; pos.l = l;
            pos.GetTagXY(chHornType, chVertType, fTagCosangle, fTagSinangle, out fTagX, out fTagY);
        }

        /// <summary>
        /// 一行多段文字的标记定位: the block drawn at (x, y) is the tag strings joined by one blank; each
        /// tag info gets the middle of its own part, shared out by the characters of the line.
        /// </summary>
        public void GetTagXY(sbyte chHornType, sbyte chVertType, float fTagCosangle, float fTagSinangle,
            float x, float y, float h, float l, TLinkedList<STagInform> pTagInformHead)
        {
            if (pTagInformHead == null || pTagInformHead.Count == 0) return;
            int nTotal = -1;
            foreach (STagInform pInform in pTagInformHead)
                nTotal += (pInform.sTagStr == null ? 0 : pInform.sTagStr.Length) + 1;
            if (nTotal <= 0) nTotal = 1;
            float fStart = 0;   //块起点到定位点的距离(沿文字方向)
            if (chHornType == 2) fStart = -0.5f * l;
            else if (chHornType == 3) fStart = -l;
            float fMidX, fMidY;
            GetTagXY(2, chVertType, x, y, h, l, fTagCosangle, fTagSinangle, out fMidX, out fMidY);
            int nBefore = 0;
            foreach (STagInform pInform in pTagInformHead)
            {
                int nLen = pInform.sTagStr == null ? 0 : pInform.sTagStr.Length;
                float fAlong = fStart + l * (nBefore + 0.5f * nLen) / nTotal;
                pInform.fTagX = fMidX + fAlong * fTagCosangle;
                pInform.fTagY = fMidY + fAlong * fTagSinangle;
                nBefore += nLen + 1;
            }
        }

        /// <summary>
        /// 生成标记: one beam tag of each info's type at its worked out point.
        /// </summary>
        public void FormTags(TLinkedList<STagInform> pTagInformHead, TBeam pBeam, View pView)
        {
            if (pTagInformHead == null || pBeam == null || pView == null) return;
            foreach (STagInform pInform in pTagInformHead)
                pBeam.AddATag(pView, pInform.fTagX, pInform.fTagY, pInform.iTagType);
        }

        /// <summary>
        /// 绕过(x, y, z)的竖直轴把元素转fAngle度 (x, y, z in Revit feet).
        /// </summary>
        public void RotateElement(double x, double y, double z, Element pEle, float fAngle)
        {
            if (pEle == null) return;
            XYZ pt = new XYZ(x, y, z);
            Line axis = Line.CreateBound(pt, pt + XYZ.BasisZ);
            ElementTransformUtils.RotateElement(m_activeUIDocument.Document, pEle.Id, axis, TGsGlobal.dToHudu(fAngle));
        }
    }
}
