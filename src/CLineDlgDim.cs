/*
 * Draws a linear dimension between two 3D points and reports how far its lines reach. The
 * constructors and SetPos store the endpoints. Draw works in a frame rotated to the line's angle:
 * CyriLin.GlobToLocal and LocalToGlob let it move points along the line's perpendicular (local y).
 * It draws two extension lines and the dimension line through Canvas, then places the text turned
 * so it stays readable. InitScale seeds a bounding box from the first point and GetScale widens it
 * with the extension-line ends, so the box starts from this object only when InitScale runs before
 * GetScale.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using PrivoNia;
using GsNetTools;

namespace PrivoNia
{
    public class CLineDlgDim : CDlgDim
    {
        /// <summary>
        /// Endpoints of the dimension; only x and y set the line's angle, while z is only passed
        /// through to the Canvas calls.
        /// </summary>
        private CDouble3DPoint m_p1;		    //起点
        private CDouble3DPoint m_p2;		    //终点
        /// <summary>
        /// Both endpoints start at the origin with empty text.
        /// </summary>
        public CLineDlgDim()
        {
            m_p1 = new CDouble3DPoint();
            m_p2 = new CDouble3DPoint();
            m_p1.x = m_p1.y = m_p1.z = 0;
            m_p2.x = m_p2.y = m_p2.z = 0;
            m_sText = "";
        }
        public CLineDlgDim(float dx1, float dy1, float dz1, float dx2, float dy2, float dz2, string szText, float attach = 0.0f)
        {
            m_p1 = new CDouble3DPoint();
            m_p2 = new CDouble3DPoint();
            m_p1.x = dx1;
            m_p1.y = dy1;
            m_p1.z = dz1;
            m_p2.x = dx2;
            m_p2.y = dy2;
            m_p2.z = dz2;
            m_sText = szText;
            SetAttach(attach);
        }
        ~CLineDlgDim()
        {
        }
        /// <summary>
        /// Overwrites the coordinates of the existing point objects in place; the text and attach
        /// setting stay unchanged.
        /// </summary>
        public void SetPos(float dx1, float dy1, float dz1, float dx2, float dy2, float dz2)
        {
            m_p1.x = dx1;
            m_p1.y = dy1;
            m_p1.z = dz1;
            m_p2.x = dx2;
            m_p2.y = dy2;
            m_p2.z = dz2;
        }
        public override void Draw(DlgParamWin Canvas, Graphics DC)
        {
            CDouble2DPoint cP1=new CDouble2DPoint ();
            CDouble2DPoint cP2 = new CDouble2DPoint();
            cP1.x = m_p1.x;
            cP1.y = m_p1.y;
            cP2.x = m_p2.x;
            cP2.y = m_p2.y;
            // One angle, taken from the unshifted endpoints, is used for every local/global
            // conversion below, so every offset is perpendicular to the measured line.
            double dAngle = (double)CyriLin.GetAngle(cP1.x, cP1.y, cP2.x, cP2.y);
            // An attach factor within 0.0001 of zero counts as no shift.
            if (Math.Abs(m_attach) > 0.0001)
            {
                // The shift is font height converted by the canvas scale, times the attach factor;
                // e.g. font 3, scale 0.5, attach 2 gives d = 3 / 0.5 * 2 = 12. The outer Abs makes
                // d non-negative, so the shift always goes toward positive local y.
                double d = Math.Abs((double)(Math.Abs(m_fFontH) / Canvas.m_Scale) * m_attach);
                cP1 = CyriLin.GlobToLocal(cP1, dAngle);
                cP2 = CyriLin.GlobToLocal(cP2, dAngle);
                // Both points get the same shift, so the line keeps its direction and length.
                cP1.y += d;
                cP2.y += d;
                cP1 = CyriLin.LocalToGlob(cP1, dAngle);
                cP2 = CyriLin.LocalToGlob(cP2, dAngle);
            }
            //绘制延长线
            CDouble2DPoint p1, p2;
            p1 = new CDouble2DPoint();
            // Each extension line runs from a (possibly shifted) endpoint to the point m_fExtLen
            // further along local y.
            p2 = CyriLin.GlobToLocal(cP1, dAngle);
            p1.x = p2.x;
            p1.y = p2.y + m_fExtLen;
            p2 = CyriLin.LocalToGlob(p2, dAngle);
            p1 = CyriLin.LocalToGlob(p1, dAngle);
            Canvas.Line(DC, (float)(p2.x), (float)(p2.y), (float)m_p1.z, (float)(p1.x), (float)(p1.y), (float)m_p2.z);
            //再绘制另一端
            p2 = CyriLin.GlobToLocal(cP2, dAngle);
            p1.x = p2.x;
            p1.y = p2.y + m_fExtLen;
            p2 = CyriLin.LocalToGlob(p2, dAngle);
            p1 = CyriLin.LocalToGlob(p1, dAngle);
            Canvas.Line(DC, (float)(p2.x), (float)(p2.y), (float)m_p1.z, (float)(p1.x), (float)(p1.y), (float)m_p2.z);
            //绘制引出线
            p2 = CyriLin.GlobToLocal(cP1, dAngle);
            // The dimension line sits m_fExtLen * m_fExtInRadio along local y; e.g. length 10 and
            // ratio 0.8 give 8, so it crosses the extension lines short of their ends whenever the
            // ratio is between 0 and 1.
            p2.y += m_fExtLen * m_fExtInRadio;
            p1 = CyriLin.GlobToLocal(cP2, dAngle);
            p1.y += m_fExtLen * m_fExtInRadio;
            p2 = CyriLin.LocalToGlob(p2, dAngle);
            p1 = CyriLin.LocalToGlob(p1, dAngle);
            // After this call p2 holds the dimension line's start (first endpoint side) and p1 its
            // end; the text placement below relies on these two points.
            Canvas.Line(DC, (float)(p2.x), (float)(p2.y), (float)m_p1.z, (float)(p1.x), (float)(p1.y), (float)m_p2.z);
            double dShow = dAngle;
            // For window type 3 the angle is measured again from the projected screen positions of
            // the dimension line's ends, so the text follows the line as it appears rather than
            // its plan angle.
            if (Canvas.GetWinType() == 3)
            {
                float fX1, fY1;
                Canvas.Coord3DTo2D((float)p2.x, (float)p2.y, (float)m_p1.z, out fX1, out fY1);
                float fX2, fY2;//m_p2
                Canvas.Coord3DTo2D((float)p1.x, (float)p1.y, (float)m_p2.z, out fX2, out fY2);
                dShow = CyriLin.GetAngle(fX1, fY1, fX2, fY2);
            }
            bool bInvert;
            bInvert = false;
            // Angles strictly between 92 and 272 would put the text upside down, so they are
            // turned by 180 and wrapped into 0..360; e.g. 100 becomes 280, and 180 becomes 360,
            // which wraps to 0.
            if (dShow > 92 && dShow < 272)
            {
                bInvert = true;
            }
            if (bInvert == true)
            {
                dShow += 180;
                if (dShow >= 360)
                {
                    dShow -= 360;
                }
            }
            // The font is rotated by the corrected angle and is released by DelFont at the end of
            // Draw.
            Canvas.SetFont("宋体", FontStyle.Regular, m_fFontH, (float)dShow, Canvas.GetDimColor());
            float iWid, iHei;
            iWid = iHei = 0;
            CDouble3DPoint txtCoord = new CDouble3DPoint();
            // Left positions anchor at the start of the dimension line and right positions at its
            // end. When the text is flipped, each case swaps the up/down and left/right alignment
            // so the text lands on the same visual side.
            switch (m_eTextPos)
            {
                case DimTextPos.eOutLeft:
                    txtCoord.x = p2.x;
                    txtCoord.y = p2.y;
                    txtCoord.z = m_p1.z;
                    if (bInvert == true)
                    {
                        Canvas.DrawOnULeft3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    else
                    {
                        Canvas.DrawOnDRight3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    break;
                case DimTextPos.eInLeft:
                    txtCoord.x = p2.x;
                    txtCoord.y = p2.y;
                    txtCoord.z = m_p1.z;
                    if (bInvert == true)
                    {
                        Canvas.DrawOnDLeft3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    else
                    {
                        Canvas.DrawOnURight3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    break;
                case DimTextPos.eOutRight:
                    txtCoord.x = p1.x;
                    txtCoord.y = p1.y;
                    txtCoord.z = m_p2.z;
                    if (bInvert == true)
                    {
                        Canvas.DrawOnURight3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    else
                    {
                        Canvas.DrawOnDLeft3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    break;
                case DimTextPos.eInRight:
                    txtCoord.x = p1.x;
                    txtCoord.y = p1.y;
                    txtCoord.z = m_p2.z;
                    if (bInvert == true)
                    {
                        Canvas.DrawOnDRight3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    else
                    {
                        Canvas.DrawOnULeft3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    break;
                // Middle placement anchors at the midpoint of the dimension line, with z halfway
                // between the endpoints.
                case DimTextPos.eInMiddle:
                    txtCoord.x = 0.5 * (p2.x + p1.x);
                    txtCoord.y = 0.5 * (p2.y + p1.y);
                    txtCoord.z = 0.5 * (m_p1.z + m_p2.z);
                    if (bInvert == true)
                    {
                        Canvas.DrawOnDMiddle3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    else
                    {
                        Canvas.DrawOnUMiddle3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    break;
                // Any other position also uses the midpoint, but with the up/down choice opposite
                // to eInMiddle.
                default:
                    txtCoord.x = 0.5*(p2.x + p1.x);
                    txtCoord.y = 0.5*(p2.y + p1.y);
                    txtCoord.z = 0.5 * (m_p1.z + m_p2.z);
                    if (bInvert == true)
                    {
                        Canvas.DrawOnUMiddle3D(DC, txtCoord, m_sText, ref iWid,ref iHei);
                    }
                    else
                    {
                        Canvas.DrawOnDMiddle3D(DC, txtCoord, m_sText, ref iWid, ref iHei);
                    }
                    break;
            }
            Canvas.DelFont();
        }
        /// <summary>
        /// Resets the box to the single point m_p1, so GetScale's comparisons start from a real
        /// coordinate and not from stale values.
        /// </summary>
        public override void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            fMinX = fMaxX = (float)m_p1.x;
            fMinY = fMaxY = (float)m_p1.y;
            fMinZ = fMaxZ = (float)m_p1.z;
        }
        /// <summary>
        /// Widens the caller's box with the four ends of the two extension lines. It works from the
        /// stored endpoints, so the attach shift applied in Draw is not counted here.
        /// </summary>
        public override void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            List<CDouble3DPoint> Pts=new List<CDouble3DPoint>();
            // Same angle rule as Draw: it comes from x and y only.
            double dAngle = CyriLin.GetAngle(m_p1.x, m_p1.y, m_p2.x, m_p2.y);
            CDouble2DPoint p1, p2;
            CDouble2DPoint p3,p4;
            p1 = new CDouble2DPoint();
            p2 = new CDouble2DPoint();
            p3 = new CDouble2DPoint();
            p4 = new CDouble2DPoint();
            p1.x=m_p1.x;p1.y=m_p1.y;
            p2.x=m_p2.x;p2.y=m_p2.y;
            //绘制延长线
            p3 = CyriLin.GlobToLocal(p1, dAngle);
            p4.x = p3.x;
            p4.y = p3.y+m_fExtLen;
            p3 = CyriLin.LocalToGlob(p3, dAngle);
            p4 = CyriLin.LocalToGlob(p4, dAngle);
            CDouble3DPoint tmp1=new CDouble3DPoint ();
            CDouble3DPoint tmp2 = new CDouble3DPoint();
            tmp1.x=p3.x;tmp1.y=p3.y;tmp1.z=m_p1.z;
            // Both ends of the first extension line take the first endpoint's z, and those of the
            // second take the second's.
            tmp2.x=p4.x;tmp2.y=p4.y;tmp2.z=m_p1.z;
            Pts.Add(tmp1);Pts.Add(tmp2);
            //再绘制另一端
            p3 = CyriLin.GlobToLocal(p2, dAngle);
            p4.x = p3.x;
            p4.y = p3.y + m_fExtLen;
            p3 = CyriLin.LocalToGlob(p3, dAngle);
            p4 = CyriLin.LocalToGlob(p4, dAngle);
            tmp1 = new CDouble3DPoint();
            tmp2 = new CDouble3DPoint();
            tmp1.x = p3.x; tmp1.y = p3.y; tmp1.z = m_p2.z;
            tmp2.x = p4.x; tmp2.y = p4.y; tmp2.z = m_p2.z;
            Pts.Add(tmp1); Pts.Add(tmp2);
            // Each comparison only widens the box, so bounds already wider than this dimension are
            // kept.
            for (int i = 0; i < Pts.Count; i++)
            {
                if (fMinX > Pts[i].x)
                {
                    fMinX = (float)Pts[i].x;
                }
                if (fMaxX < Pts[i].x)
                {
                    fMaxX = (float)Pts[i].x;
                }
                if (fMinY > Pts[i].y)
                {
                    fMinY = (float)Pts[i].y;
                }
                if (fMaxY < Pts[i].y)
                {
                    fMaxY = (float)Pts[i].y;
                }
                if (fMinZ > Pts[i].z)
                {
                     fMinZ = (float) Pts[i].z;
                }
                if (fMaxZ < Pts[i].z)
                {
                     fMaxZ = (float) Pts[i].z;
                }
            }
        }
    }
}
