/*
 * Dimensions points given in element-local metres inside the canvas view. Each point is converted
 * through UserToDevice and moved by the transform, then given a detail-line witness whose
 * reference feeds NewDimension. A missing view, a dimension line under 0.003 feet or a failed
 * witness gives null instead of a dimension.
 */
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup
    {
        #region 剖面标注
        /// <summary>
        /// 在当前绘图视图(CanvasWin.m_pView)中标注两点(x1,y1,z1)-(x2,y2,z2)的距离, 尺寸线经过(lx1,ly1,lz1)-(lx2,ly2,lz2)。
        /// 坐标为构件局部坐标(米), 经tf变换到模型; sText不为空时替换尺寸文字。
        /// </summary>
        public Dimension MarkInter(Transform tf, Element pEle, float x1, float y1, float z1, float x2, float y2, float z2,
            float lx1, float ly1, float lz1, float lx2, float ly2, float lz2, string sText = null)
        {
            return MarkInterDevice(LocalToModel(tf, x1, y1, z1), LocalToModel(tf, x2, y2, z2),
                LocalToModel(tf, lx1, ly1, lz1), LocalToModel(tf, lx2, ly2, lz2), sText);
        }

        /// <summary>
        /// bOffset为true时尺寸线在测线左侧(视图方向看)偏出6个绘图单位, 为false时尺寸线通过两点。
        /// </summary>
        public Dimension MarkInter(Transform tf, Element pEle, float x1, float y1, float z1, float x2, float y2, float z2,
            bool bOffset, string sText = null)
        {
            XYZ p1 = LocalToModel(tf, x1, y1, z1), p2 = LocalToModel(tf, x2, y2, z2);
            View pView = TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView;
            // Coincident points have no direction to offset from, so they fall back to the plain
            // form, which MarkInterDevice then rejects as too short.
            if (!bOffset || pView == null || p1.DistanceTo(p2) < 1e-6)
                return MarkInterDevice(p1, p2, p1, p2, sText);
            // The view direction crossed with p1→p2 gives the in-view perpendicular, so swapping
            // p1 and p2 puts the dimension line on the other side.
            XYZ perp = pView.ViewDirection.CrossProduct(p2 - p1).Normalize();
            // The offset scales with the canvas proportion and m_fScaler. With proportion 50 and
            // m_fScaler 1, off = 6 * 0.001 * 50 = 0.3.
            double off = 6 * 0.001 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * m_fScaler;
            XYZ d = new XYZ(perp.X * off, perp.Y * off, perp.Z * off);
            return MarkInterDevice(p1, p2, p1 + d, p2 + d, sText);
        }

        //平面(局部z=0)内两点, 尺寸线通过两点
        public Dimension MarkInter(Transform tf, Element pEle, float x1, float y1, float x2, float y2, string sText = null)
        {
            return MarkInter(tf, pEle, x1, y1, 0, x2, y2, 0, false, sText);
        }

        public Dimension FormADim(View pView, XYZ p1, XYZ p2, Reference pRef1, Reference pRef2)
        {
            ReferenceArray refs = new ReferenceArray();
            refs.Append(pRef1);
            refs.Append(pRef2);
            // The caller's 0.003 length check keeps the line above Revit's short-curve limit,
            // below which Line.CreateBound throws.
            return ((Autodesk.Revit.Creation.ItemFactoryBase)m_activeUIDocument.Document.Create).NewDimension(pView, Line.CreateBound(p1, p2), refs);
        }

        private XYZ LocalToModel(Transform tf, float x, float y, float z)
        {
            double a = 0, b = 0, c = 0;
            UserToDevice(x, y, ref a, ref b);
            UserToDevice(z, ref c);
            XYZ p = new XYZ(a, b, c);
            // A null tf leaves the point as converted, without any placement.
            return tf != null ? tf.OfPoint(p) : p;
        }

        //p1、p2为测点, l1、l2为尺寸线两端(模型坐标, 英尺)
        private Dimension MarkInterDevice(XYZ p1, XYZ p2, XYZ l1, XYZ l2, string sText)
        {
            View pView = TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView;
            if (pView == null || l1.DistanceTo(l2) < 0.003)
                return null;
            XYZ perp = pView.ViewDirection.CrossProduct(l2 - l1).Normalize();
            Reference r1 = ExtLineReference(pView, p1, l1, perp), r2 = ExtLineReference(pView, p2, l2, perp);
            if (r1 == null || r2 == null)
                return null;
            Dimension dim = FormADim(pView, l1, l2, r1, r2);
            if (dim == null)
                return null;
            if (!string.IsNullOrEmpty(sText))
                dim.ValueOverride = sText;
            DimensionType type = TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType as DimensionType;
            // A canvas DimensionType replaces the created type, and only when the two differ.
            if (type != null && dim.DimensionType.Id != type.Id)
                dim.DimensionType = type;
            return dim;
        }

        //尺寸界线: 由测点与尺寸线端点的中点画到端点; 两点重合时在端点处画垂直于尺寸线的短线
        private Reference ExtLineReference(View pView, XYZ p, XYZ l, XYZ perp)
        {
            XYZ a = new XYZ(0.5 * (p.X + l.X), 0.5 * (p.Y + l.Y), 0.5 * (p.Z + l.Z)), b = l;
            // If p lies within 0.006 of l, the midpoint falls too close to l, so a 0.02 tick
            // across the dimension line, centred on l, serves as the witness instead.
            if (a.DistanceTo(b) < 0.003)
            {
                a = l - new XYZ(perp.X * 0.01, perp.Y * 0.01, perp.Z * 0.01);
                b = l + new XYZ(perp.X * 0.01, perp.Y * 0.01, perp.Z * 0.01);
            }
            DetailLine line = FormADetailLine(a.X, a.Y, a.Z, b.X, b.Y, b.Z, pView);
            return line == null ? null : line.GeometryCurve.Reference;
        }
        #endregion
    }
}
