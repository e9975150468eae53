using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// 尺寸界线(x1,y1)-(x2,y2)的参照: a drawn line of pGraphHead through (x2, y2) running along the
        /// extension line, or null (the dimension then draws its own helper line).
        /// </summary>
        public Reference FindRefence(float x1, float y1, float x2, float y2, TLinkedList<TGraph> pGraphHead)
        {
            if (pGraphHead == null) return null;
            float dx = x2 - x1, dy = y2 - y1, fLen = (float)Math.Sqrt(dx * dx + dy * dy);
            if (fLen < 1e-6f) return null;
            foreach (TGraph pGraph in pGraphHead)
            {
                TLineSeg pSeg = pGraph as TLineSeg;
                if (pSeg == null || !(pSeg.m_ele is CurveElement) || !pSeg.OnGraph(x2, y2)) continue;
                float lx = pSeg.m_End2.x - pSeg.m_End1.x, ly = pSeg.m_End2.y - pSeg.m_End1.y;
                float fL = (float)Math.Sqrt(lx * lx + ly * ly);
                if (fL < 1e-6f || Math.Abs(lx * dy - ly * dx) / (fL * fLen) > 0.01f) continue;
                return ((CurveElement)pSeg.m_ele).GeometryCurve.Reference;
            }
            return null;
        }

        /// <summary>
        /// 平行面参照: the vertical plane face of pEle parallel to (cosangle, sinangle) nearest to
        /// (x2, y2); fDist is its distance from that point (user units).
        /// </summary>
        public Reference FindEleRefenceForParallel(Element pEle, float x1, float y1, float x2, float y2,
            float cosangle, float sinangle, out float fDist)
        {
            fDist = 0;
            if (pEle == null) return null;
            Options opt = new Options();
            opt.ComputeReferences = true;
            GeometryElement pGeo = pEle.get_Geometry(opt);
            if (pGeo == null) return null;
            List<Solid> pSolids = new List<Solid>();
            foreach (GeometryObject pObj in pGeo)
            {
                if (pObj is Solid) pSolids.Add((Solid)pObj);
                else if (pObj is GeometryInstance)
                    foreach (GeometryObject pObj1 in ((GeometryInstance)pObj).GetInstanceGeometry())
                        if (pObj1 is Solid) pSolids.Add((Solid)pObj1);
            }
            double dx = 0, dy = 0;
            UserToDevice(x2, y2, ref dx, ref dy);
            Reference pRef = null;
            double dMin = double.MaxValue;
            foreach (Solid pSolid in pSolids)
                foreach (Face pFace in pSolid.Faces)
                {
                    PlanarFace pPlane = pFace as PlanarFace;
                    if (pPlane == null || pPlane.Reference == null) continue;
                    XYZ n = pPlane.FaceNormal;
                    if (Math.Abs(n.Z) > 0.001 || Math.Abs(n.X * cosangle + n.Y * sinangle) > 0.001) continue;
                    double d = Math.Abs((dx - pPlane.Origin.X) * n.X + (dy - pPlane.Origin.Y) * n.Y);
                    if (d < dMin) { dMin = d; pRef = pPlane.Reference; }
                }
            if (pRef != null) fDist = (float)(dMin / m_fScaler);
            return pRef;
        }

        /// <summary>
        /// 梁对正修正(直梁): the location line of a beam justified left/right (or y-offset) is moved to
        /// the beam centre line; fB is the beam width (user units).
        /// </summary>
        public bool ModEndForBeamJust(Element pEle, float fB, ref float fX1, ref float fY1, ref float fX2, ref float fY2)
        {
            float fOff = GetBeamJustOffset(pEle, fB);
            float dx = fX2 - fX1, dy = fY2 - fY1, fLen = (float)Math.Sqrt(dx * dx + dy * dy);
            if (Math.Abs(fOff) < 1e-5f || fLen < 1e-6f) return false;
            float fNx = -dy / fLen * fOff, fNy = dx / fLen * fOff;  //左法向
            fX1 += fNx; fY1 += fNy;
            fX2 += fNx; fY2 += fNy;
            return true;
        }

        /// <summary>
        /// 梁对正修正(弧梁): bAntiClock tells whether the arc runs anticlockwise, its left side then
        /// facing the centre.
        /// </summary>
        public bool ModEndForBeamJust(Element pEle, float fB, ref float fRadius, bool bAntiClock)
        {
            float fOff = GetBeamJustOffset(pEle, fB);
            if (Math.Abs(fOff) < 1e-5f) return false;
            fRadius += bAntiClock ? -fOff : fOff;
            return true;
        }

        //梁中线相对定位线的左偏距(用户单位): Y轴对正 0左 1中 2原点 3右, 加Y轴偏移值
        private float GetBeamJustOffset(Element pEle, float fB)
        {
            if (pEle == null) return 0;
            float fOff = 0;
            Parameter pJust = pEle.get_Parameter(BuiltInParameter.Y_JUSTIFICATION);
            if (pJust != null)
            {
                int nJust = pJust.AsInteger();
                if (nJust == 0) fOff = -0.5f * fB;
                else if (nJust == 3) fOff = 0.5f * fB;
            }
            Parameter pOffset = pEle.get_Parameter(BuiltInParameter.Y_OFFSET_VALUE);
            if (pOffset != null)
                fOff += (float)(pOffset.AsDouble() / m_fScaler);
            return fOff;
        }

        /// <summary>
        /// 闭合线圈: the corners (device mm, as TCanvasWin gives them) joined in turn into a closed
        /// loop of lines in Revit feet.
        /// </summary>
        public CurveLoop GetACurveLoop(short oNum, TCoord[] pCorners)
        {
            CurveLoop pLoop = new CurveLoop();
            for (int i = 0; i < oNum; i++)
            {
                TCoord a = pCorners[i], b = pCorners[(i + 1) % oNum];
                pLoop.Append(Line.CreateBound(new XYZ(Utils.mmToFeet(a.x), Utils.mmToFeet(a.y), 0), new XYZ(Utils.mmToFeet(b.x), Utils.mmToFeet(b.y), 0)));
            }
            return pLoop;
        }
    }
}
