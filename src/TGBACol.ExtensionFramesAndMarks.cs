/*
 * Draws reinforcement annotations for a column section on the shared canvas: stretch (Lc) frames,
 * the ties inside a stretched zone, a break-style stretch symbol, a dimension mark, and density
 * bands between two rows of points. It also reports whether horns should be drawn. ShowLcDensity
 * walks the corners in device coordinates, picks each stretched edge and hands it to
 * DrawLcDensity. DrawLcFrame, DrawLcDensity and DrawStretchSymbol build the same shape: a
 * direction tilted from the edge by fDeltAngle, a far point fLen along it from the edge midpoint,
 * and two legs that end on the line through that point. Sizes come from the canvas proportion and
 * from ShowParameter widths. GetHornValuerm fills a caller-supplied flag grid, either from the X/Y
 * stretch counts or from the density outlines.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// Draws an open four-point frame over the edge (x1,y1)-(x2,y2) and writes the two far
        /// corners back through the ref parameters, so after the call x1,y1 and x2,y2 are the
        /// frame's outer corners rather than the edge ends.
        /// </summary>
        public void DrawLcFrame(ref float x1, ref float y1,
                    ref float x2, ref float y2,
                    float fDeltAngle, float fLen0)
        {
            TCoord[] pos = new TCoord[4];
            pos[0].x = x1;
            pos[0].y = y1;
            pos[3].x = x2;
            pos[3].y = y2;

            float xx1 = 0.0f, yy1 = 0.0f, xx2 = 0.0f, yy2 = 0.0f, sinDeltAngle, cosDeltAngle,
                  xx, yy;
            float fLen;
            float angle0;

            fLen = fLen0;
            angle0 = TGsGlobal.GetAngle(x1, y1, x2, y2);

            // The leg direction is angle0 - 90 + fDeltAngle degrees, turned to radians with a
            // float approximation of pi; a fDeltAngle of 0 gives a direction square to angle0.
            cosDeltAngle = (float)(Math.Cos((angle0 - 90 + fDeltAngle) * 3.1415925f / 180));
            sinDeltAngle = (float)(Math.Sin((angle0 - 90 + fDeltAngle) * 3.1415925f / 180));


            // The added half of |sin(fDeltAngle)|·edge length makes the shorter leg come out at
            // fLen0 once the tilt is applied. With an edge of 10, a tilt of 30° and angle0 as the
            // edge direction, 2.5 is added, so the legs are fLen0 and fLen0 + 5.
            fLen = fLen + 0.5f * (float)Math.Abs((float)Math.Sin(fDeltAngle * 3.1415925f / 180)
                        * (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2)));

            // Far reference point: the edge midpoint pushed fLen along the leg direction.
            xx = 0.5f * (x1 + x2) + fLen * cosDeltAngle;
            yy = 0.5f * (y1 + y2) + fLen * sinDeltAngle;

            // Each leg end is where the ray from that edge end along (cos, sin) meets the line
            // through (xx, yy) along (-sin, cos), the line square to the leg direction.
            TGsGlobal.LineCrossPoint(x1, y1, x1 + cosDeltAngle, y1 + sinDeltAngle, xx, yy,
                                        xx - sinDeltAngle, yy + cosDeltAngle, ref xx1, ref yy1);
            pos[1].x = xx1;
            pos[1].y = yy1;
            TGsGlobal.LineCrossPoint(x2, y2, x2 + cosDeltAngle, y2 + sinDeltAngle, xx, yy,
                                         xx - sinDeltAngle, yy + cosDeltAngle, ref xx2, ref yy2);
            pos[2].x = xx2;
            pos[2].y = yy2;
            // Polyline order is edge start, far start, far end, edge end, which gives a U open
            // toward the edge.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(pos, 4, 256);
            x1 = pos[1].x;
            y1 = pos[1].y;
            x2 = pos[2].x;
            y2 = pos[2].y;
            return;
        }

        /// <summary>
        /// Draws the stretch-zone ties for every stretched edge. Only when tips are hidden, the
        /// table-Lc option is 1 and the stored Lc length is above 0.001; otherwise nothing is
        /// drawn.
        /// </summary>
        public void ShowLcDensity()
        {
            float x1, y1, x2, y2, x, y, fDeltAngleLc, fLenLc, ww, hh;
            float xx1, yy1, xx2, yy2;
            short i;
            // Type 5 is a general polygon whose stretched span may cover several edges, so it
            // keeps a running start point x1,y1 instead of pairing fixed neighbours.
            if (type == 5)
            {
                TCoord[] posPoly;

                posPoly = new TCoord[m_oCornerNum];
                if (posPoly == null)
                {
                    return;
                }

                // Seeding x1,y1 with the last corner makes the first pass handle the closing edge
                // from the last corner to corner 0.
                UserToDevice(m_pCorner[m_oCornerNum - 1].x, m_pCorner[m_oCornerNum - 1].y,
                                    out x1, out y1);
                for (i = 0; i < m_oCornerNum; i++)
                {
                    UserToDevice(m_pCorner[i].x, m_pCorner[i].y, out x, out y);
                    posPoly[i].x = x;
                    posPoly[i].y = y;
                    // i3 is the corner before i, wrapping to the last corner; with 6 corners, i =
                    // 0 gives i3 = 5.
                    short i3 = (short)(i - 1);
                    if (i3 < 0) i3 = (short)(m_oCornerNum - 1);
                    // m_pchStretch[i3] counts how many edges the span starting at corner i3
                    // covers; 0 means the edge is not stretched.
                    if (m_pchStretch[i3] >= 1)
                    {
                        ww = x;
                        hh = y;
                        // End corner of the span, wrapped; with 6 corners, i3 = 4 and a count of 3
                        // give 7 - 6 = 1.
                        short i4 = (short)(i3 + m_pchStretch[i3]);
                        if (i4 >= m_oCornerNum)
                            i4 -= m_oCornerNum;
                        float hhh = 0.0f;
                        short i5, i6;
                        if (m_pchStretch[i3] > 1)
                        {
                            // For a multi-edge span the end point becomes corner i4, so the ties
                            // are drawn across the whole span rather than just to corner i.
                            UserToDevice(m_pCorner[i4].x, m_pCorner[i4].y, out x, out y);
                            float angle = TGsGlobal.GetAngle(x1, y1, x, y);
                            float cosDeltAngle = (float)(Math.Cos((angle - 90 + m_pfStretchAngle[i3]) * 3.1415925f / 180));
                            float sinDeltAngle = (float)(Math.Sin((angle - 90 + m_pfStretchAngle[i3]) * 3.1415925f / 180));
                            float wwwx;
                            float xxLc = 0.5f * (x1 + x);
                            float yyLc = 0.5f * (y1 + y);
                            for (i5 = 1; i5 < m_pchStretch[i3]; i5++)
                            {
                                i6 = (short)(i3 + i5);
                                if (i6 >= m_oCornerNum)
                                    i6 -= m_oCornerNum;
                                float xTmp, yTmp;
                                UserToDevice(m_pCorner[i6].x, m_pCorner[i6].y, out xTmp, out yTmp);
                                wwwx = (xTmp - xxLc) * cosDeltAngle
                                         + (yTmp - yyLc) * sinDeltAngle;
                                if (hhh < wwwx)
                                {
                                    hhh = wwwx;
                                }
                            }
                        }
                        xx1 = x1;
                        yy1 = y1;
                        xx2 = x;
                        yy2 = y;
                        fDeltAngleLc = m_pfStretchAngle[i3];
                        fLenLc = 0.0f;
                        if (!TGsGlobal.WStates.bShowAColTip && (TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1 )
                            && m_pfLcLen[i3] > 0.001f)
                        {
                            float ww0, hh0;
                            // Converting a length: map both 0 and the length as x coordinates and
                            // subtract, so only the scale acts and not the device offset.
                            UserToDevice(0.0f, 0.0f, out ww0, out hh0);
                            UserToDevice(m_pfLcLen[i3], 0.0f, out fLenLc, out hh0);
                            fLenLc = fLenLc - ww0;
                            DrawLcDensity(xx1, yy1, xx2, yy2, fDeltAngleLc, fLenLc);
                            fDeltAngleLc = 0.0f;
                            hhh = 0.0f;
                        }
                        // After this branch x and y hold ww and hh, which is corner i, so the next
                        // segment's start point x1, y1 is that corner.
                        x = ww;
                        y = hh;
                    }
                    x1 = x;
                    y1 = y;
                }
                posPoly = null;
                return;
            }

            // Other types pair each corner with the next one, wrapping the last to corner 0, and
            // draw ties only over that single edge.
            for (i = 0; i < m_oCornerNum; i++)
            {
                short i2 = (short)(i + 1);
                if (i2 == m_oCornerNum) i2 = 0;

                UserToDevice(m_pCorner[i].x, m_pCorner[i].y, out x1, out y1);
                UserToDevice(m_pCorner[i2].x, m_pCorner[i2].y, out x2, out y2);

                if (m_pchStretch[i] >= 1)
                {
                    fDeltAngleLc = m_pfStretchAngle[i];
                    fLenLc = 0.0f;
                    if (!TGsGlobal.WStates.bShowAColTip && (TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1 )
                        && m_pfLcLen[i] > 0.001f)
                    {
                        UserToDevice(0.0f, 0.0f, out ww, out hh);
                        UserToDevice(m_pfLcLen[i], 0.0f, out fLenLc, out hh);
                        fLenLc = fLenLc - ww;
                        DrawLcDensity(x1, y1, x2, y2, fDeltAngleLc, fLenLc);
                        fDeltAngleLc = 0.0f;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the ties of one stretched zone. It pulls the edge ends inward by the cover
        /// distance, sizes two legs like DrawLcFrame, draws them with horns, then steps tie lines
        /// with end donuts from the far end back toward the edge at even spacing.
        /// </summary>
        public void DrawLcDensity(float x1, float y1, float x2, float y2,
                                    float fDeltAngle, float fLen0)
        {
            TCoord[] pos = new TCoord[4];
            pos[0].x = x1;
            pos[0].y = y1;
            pos[3].x = x2;
            pos[3].y = y2;
            float xx1 = 0.0f, yy1 = 0.0f, xx2 = 0.0f, yy2 = 0.0f, sinDeltAngle, cosDeltAngle,
                  xx, yy, delt1, delt2, deltxx, deltyy, iHornLen, x, y, wide, fDonutRadius;
            float fLen;
            float angle0;
            short i, numDC;

            // Half the sum of the steel and density widths, scaled by the canvas proportion; used
            // as the sideways offset of each leg line.
            wide = 0.5f * (TGsGlobal.WStates.ShowParameter.chAColSteelWide
                         + TGsGlobal.WStates.ShowParameter.chAColDensityWide)
                         * 0.00001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // Horn length is twice 0.002·proportion, the amount each leg runs past its far end.
            iHornLen = 0.2f * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            iHornLen = 2.0f * iHornLen;
            fLen = fLen0;
            angle0 = TGsGlobal.GetAngle(x1, y1, x2, y2);

            cosDeltAngle = (float)(Math.Cos((angle0 - 90 
                                + fDeltAngle) * 3.1415925f / 180));
            sinDeltAngle = (float)(Math.Sin((angle0 - 90 
                                + fDeltAngle) * 3.1415925f / 180));

            // Cover distance in user units: half the steel width plus the density width plus wall
            // protection, divided by scaler, so that UserToDevice gives it in device units.
            x = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide 
                      + TGsGlobal.WStates.ShowParameter.chAColDensityWide
                      + TGsGlobal.WStates.ShowParameter.chWallProtect)
                      * 0.00001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler;
            fDonutRadius = 0.000005f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;
            UserToDevice(0.0f, 0.0f, out delt1, out delt2);
            // Maximum tie spacing comes from one of two work settings chosen by m_chYSBY, scaled
            // by 0.001.
            if (m_chYSBY != 1)
            {
                y = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
            }
            else
            {
                y = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
            }

            // Both the cover and the spacing become device lengths by subtracting the mapped
            // origin (delt1, delt2).
            UserToDevice(x, y, out deltxx, out deltyy);
            x = deltxx - delt1;
            y = deltyy - delt2;

            // Each end is moved x along (-sin, cos) and projected back onto the edge line along
            // the leg direction. With fDeltAngle 0 this slides each end x along the edge toward
            // the other end.
            xx = x1 - x * sinDeltAngle;
            yy = y1 + x * cosDeltAngle;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, xx, yy,
                                        xx + cosDeltAngle, yy + sinDeltAngle, ref xx1, ref yy1);
            xx = x2 + x * sinDeltAngle;
            yy = y2 - x * cosDeltAngle;
            TGsGlobal.LineCrossPoint(x1, y1, x2, y2, xx, yy,
                                        xx + cosDeltAngle, yy + sinDeltAngle, ref xx2, ref yy2);
            x1 = xx1;
            y1 = yy1;
            x2 = xx2;
            y2 = yy2;

            // Same tilt extension as DrawLcFrame, but on the shortened edge.
            fLen = fLen + 0.5f * (float)Math.Abs((float)Math.Sin(fDeltAngle
                                    * 3.1415925f / 180)
                                    * (float)Math.Sqrt((x1 - x2) * (x1 - x2)
                                        + (y1 - y2) * (y1 - y2)));

            xx = 0.5f * (x1 + x2) + fLen * cosDeltAngle;
            yy = 0.5f * (y1 + y2) + fLen * sinDeltAngle;
            TGsGlobal.LineCrossPoint(x1, y1, x1 + cosDeltAngle, y1 + sinDeltAngle,
                                    xx, yy, xx - sinDeltAngle, yy + cosDeltAngle, ref xx1, ref yy1);
            TGsGlobal.LineCrossPoint(x2, y2, x2 + cosDeltAngle, y2 + sinDeltAngle,
                                    xx, yy, xx - sinDeltAngle, yy + cosDeltAngle, ref xx2, ref yy2);
            // Each leg starts x - wide behind the edge along the leg direction and ends iHornLen
            // past its far point. The two legs take the wide sideways offset with opposite signs.
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(
                        x1 - (x - wide) * cosDeltAngle + wide * sinDeltAngle,
                        y1 - (x - wide) * sinDeltAngle - wide * cosDeltAngle,
                        xx1 + iHornLen * cosDeltAngle + wide * sinDeltAngle,
                        yy1 + iHornLen * sinDeltAngle - wide * cosDeltAngle,
                        256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(
                        x2 - (x - wide) * cosDeltAngle - wide * sinDeltAngle,
                        y2 - (x - wide) * sinDeltAngle + wide * cosDeltAngle,
                        xx2 + iHornLen * cosDeltAngle - wide * sinDeltAngle,
                        yy2 + iHornLen * sinDeltAngle + wide * cosDeltAngle,
                        256);

            // With no usable spacing only the legs are drawn.
            if (y < 0.0001)
            {
                return;
            }
            // Rounds up the tie count with a 0.99 margin and then spreads ties evenly. For
            // example, fLen 25 and spacing 10 give (short)3.49 = 3 ties at 8.33 apart.
            numDC = (short)(fLen / y + 0.99f);
            if (numDC < 1) numDC = 1;
            y = fLen / numDC;
            TCoord[] posp = new TCoord[4];
            // The first tie sits at the far ends of the legs, and each later tie is one spacing
            // closer to the edge, so none lies on the edge itself.
            for (i = 1; i <= numDC; i++)
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(
                                    0.0f, fDonutRadius, xx1, yy1, false);
                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(
                                    0.0f, fDonutRadius, xx2, yy2, false);
                posp[0].x = xx1;
                posp[0].y = yy1;
                posp[1].x = xx2;
                posp[1].y = yy2;
                DrawColDensity(posp, 2, false);

                xx1 = xx1 - y * cosDeltAngle;
                yy1 = yy1 - y * sinDeltAngle;
                xx2 = xx2 - y * cosDeltAngle;
                yy2 = yy2 - y * sinDeltAngle;
            }
            return;
        }

        /// <summary>
        /// Draws two legs from the edge ends and, across their far ends, a six-point break line.
        /// fLen0 is extended by two horn lengths and by the same tilt term as the frame.
        /// </summary>
        public void DrawStretchSymbol(float x1, float y1, float x2, float y2,
                    float fDeltAngle, float fLen0)
        {
            float xx1 = 0.0f, yy1 = 0.0f, xx2 = 0.0f, yy2 = 0.0f,
                sinDeltAngle, cosDeltAngle,
                 xx, yy, iActive, ww1, hh1, ww2, hh2;
            float fLen;
            float angle0, iHornLen;
            TCoord[] pos = new TCoord[6];
            iHornLen = 0.2f * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            fLen = iHornLen * 2.0f + fLen0;
            angle0 = TGsGlobal.GetAngle(x1, y1, x2, y2);

            cosDeltAngle = (float)(Math.Cos((angle0 - 90
                                + fDeltAngle) * 3.1415925f / 180));
            ; sinDeltAngle = (float)(Math.Sin((angle0 - 90
                                + fDeltAngle) * 3.1415925f / 180));


            fLen = fLen + 0.5f * (float)Math.Abs((float)Math.Sin(fDeltAngle
                                * 3.1415925f / 180)
                                * (float)Math.Sqrt((x1 - x2) * (x1 - x2)
                                           + (y1 - y2) * (y1 - y2)));

            xx = 0.5f * (x1 + x2) + fLen * cosDeltAngle;
            yy = 0.5f * (y1 + y2) + fLen * sinDeltAngle;
            // The far leg ends are saved in ww1,hh1 and ww2,hh2 because xx1..yy2 are reused below
            // for polyline points.
            TGsGlobal.LineCrossPoint(x1, y1, x1 + cosDeltAngle, y1 + sinDeltAngle,
                                     xx, yy, xx - sinDeltAngle, yy + cosDeltAngle,
                                      ref xx1, ref yy1);
            ww1 = xx1;
            hh1 = yy1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(
                            x1, y1, xx1, yy1, 256);
            TGsGlobal.LineCrossPoint(x2, y2, x2 + cosDeltAngle, y2 + sinDeltAngle,
                                     xx, yy, xx - sinDeltAngle, yy + cosDeltAngle,
                                     ref xx2, ref yy2);
            ww2 = xx2;
            hh2 = yy2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(
                             x2, y2, xx2, yy2, 256);

            iActive = 0.2f * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // pos[2] and pos[3] lie ±0.75·iActive along the leg direction, offset ∓0.25·iActive
            // across it, from the far point. Between pos[1] and pos[4] they form the jog in the
            // middle of the line.
            xx1 = 0.75f * iActive * cosDeltAngle - 0.25f * iActive * sinDeltAngle + xx;
            yy1 = 0.75f * iActive * sinDeltAngle + 0.25f * iActive * cosDeltAngle + yy;
            xx2 = -0.75f * iActive * cosDeltAngle + 0.25f * iActive * sinDeltAngle + xx;
            yy2 = -0.75f * iActive * sinDeltAngle - 0.25f * iActive * cosDeltAngle + yy;
            pos[2].x = xx1;
            pos[2].y = yy1;
            pos[3].x = xx2;
            pos[3].y = yy2;
            xx1 = xx - 0.5f * iActive * sinDeltAngle;
            yy1 = yy + 0.5f * iActive * cosDeltAngle;
            pos[1].x = xx1;
            pos[1].y = yy1;
            xx2 = xx + 0.5f * iActive * sinDeltAngle;
            yy2 = yy - 0.5f * iActive * cosDeltAngle;
            pos[4].x = xx2;
            pos[4].y = yy2;
            // The outer points are the far leg ends shifted iActive along the crossing line (-sin,
            // cos): pos[0] from leg 2 and pos[5] from leg 1, in opposite directions.
            xx1 = ww2 - iActive * sinDeltAngle;
            yy1 = hh2 + iActive * cosDeltAngle;
            pos[0].x = xx1;
            pos[0].y = yy1;
            xx2 = ww1 + iActive * sinDeltAngle;
            yy2 = hh1 - iActive * cosDeltAngle;
            pos[5].x = xx2;
            pos[5].y = yy2;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(pos, 6, 256);
            return;
        }

        /// <summary>
        /// Draws a dimension between two points and, when tips are shown, an optional title at the
        /// same text position. Nothing is drawn if the rounded length is below 10.
        /// </summary>
        public void MarkInter(float xx1, float yy1, float xx2, float yy2, string pszTitle = null)
        {
            float x1, y1, x2, y2;
            float iActive;
            float angle;
            angle = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
            // For angles between 135 and 315 the ends are swapped. angle itself is kept, so the
            // offset direction below still follows the original order.
            if (angle > 135.0f && angle < 315.0f)
            {
                x1 = xx1;
                xx1 = xx2;
                xx2 = x1;
                y1 = yy1;
                yy1 = yy2;
                yy2 = y1;
            }

            float cosDeltAngle = (float)(Math.Cos(angle * 3.1415925f / 180));
            float sinDeltAngle = (float)(Math.Sin(angle * 3.1415925f / 180));
            iActive = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            x1 = xx1;
            y1 = yy1;
            float x0 = xx2;
            float y0 = yy2;
            // Both ends are shifted by 6·iActive along (sin, -cos), which is angle turned by -90°.
            // The dimension line is parallel to the measured span and has the same length.
            x2 = xx1 + 6.0f * iActive * sinDeltAngle;
            y2 = yy1 - 6.0f * iActive * cosDeltAngle;
            float xw = xx2;
            float yw = yy2;
            xx2 = xx2 + 6.0f * iActive * sinDeltAngle;
            yy2 = yy2 - 6.0f * iActive * cosDeltAngle;

            // The displayed value is the length ×1000 / scaler, truncated to a long; a length of
            // 2.5 with scaler 100 gives 25 before OrderInterval adjusts it.
            long l = (long)((float)Math.Sqrt(
                ((xx2) - (x2)) * ((xx2) - (x2)) +
                ((yy2) - (y2)) * ((yy2) - (y2))) * 1000.0f / scaler);
            TGsGlobal.WStates.GraphGroup.OrderInterval(ref l);
            if (l < 10) return;
            TStrPos strpos = new TStrPos();
            strpos.x = 0.5f * (x2 + xx2);
            strpos.y = 0.5f * (y2 + yy2);
            string str1;
            str1 = (l).ToString();
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", (sbyte)0,
                TGsGlobal.WStates.ShowFont.tabDimen, 0.0f, TGsGlobal.WStates.BLACK, "GS_Rein");

            // Each reference is looked up from an offset end and its original point, in the graph
            // list that starts at m_pGraphHead, and the pair anchors the interval.
            Autodesk.Revit.DB.Reference ref1 = TGsGlobal.States.GraphGroup.FindRefence(x2, y2, x1, y1,
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead);
            Autodesk.Revit.DB.Reference ref2 = TGsGlobal.States.GraphGroup.FindRefence(xx2, yy2, x0, y0,
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(ref1, ref2, x1, y1, x0, y0, x2, y2, xx2, yy2,
                strpos, str1, 1, 1.0f / scaler);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

            if (TGsGlobal.WStates.bShowAColTip)
            {
                if (pszTitle != null)
                {
                    // Titles pointing into (92, 272] are turned by 180° and wrapped below 360. For
                    // example, 100 becomes 280.
                    if (angle > 92.0f && angle <= 272.0f)
                    {
                        angle = angle + 180.0f;
                        if (angle >= 360.0f) angle = angle - 360.0f;
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.003f,
                        angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    float xcURGC, ycURGC;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x,
                        strpos.y, pszTitle, out xcURGC, out ycURGC, 256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                }
            }
        }

        /// <summary>
        /// Splits two matching rows of oNumDensity points into bands, each a four-point outline
        /// made from neighbouring points i-1 and i taken from both rows. An odd leftover point is
        /// drawn as a two-point line across the rows, through the array-and-count overload.
        /// </summary>
        public static void DrawColDensity(
                        TCoord[] pos11, TCoord[] pos22,
                        short oNumDensity, float fScale = 1.0f)
        {
            if (oNumDensity < 1)
                return;
            short oNum01, i;
            TCoord[] pos = new TCoord[4];
            // oNum01 is half the count, rounded down, and bounds the pairs taken from both ends at
            // once.
            oNum01 = (short)(oNumDensity / 2);

            // Each pass draws one band from the front and its mirror from the back. With 6 points:
            // pass i=1 draws bands 0-1 and 4-5, and the odd oNum01 of 3 adds 2-3. With 7 points
            // the single line at index 4 is added as well.
            for (i = 1; i < oNum01; i = (short)(i + 2))
            {
                pos[0].x = pos11[i - 1].x;
                pos[0].y = pos11[i - 1].y;
                pos[1].x = pos11[i].x;
                pos[1].y = pos11[i].y;
                pos[2].x = pos22[i].x;
                pos[2].y = pos22[i].y;
                pos[3].x = pos22[i - 1].x;
                pos[3].y = pos22[i - 1].y;
                DrawColDensity(pos, 4, false, fScale);

                pos[0].x = pos11[oNumDensity - 1 - i].x;
                pos[0].y = pos11[oNumDensity - 1 - i].y;
                pos[1].x = pos11[oNumDensity - i].x;
                pos[1].y = pos11[oNumDensity - i].y;
                pos[2].x = pos22[oNumDensity - i].x;
                pos[2].y = pos22[oNumDensity - i].y;
                pos[3].x = pos22[oNumDensity - 1 - i].x;
                pos[3].y = pos22[oNumDensity - 1 - i].y;
                DrawColDensity(pos, 4, false, fScale);

            }
            // An odd oNum01 leaves the middle pair oNum01-1, oNum01 undrawn by the loop.
            if ((short)(oNum01 % 2) != 0)
            {
                pos[0].x = pos11[oNum01 - 1].x;
                pos[0].y = pos11[oNum01 - 1].y;
                pos[1].x = pos11[oNum01].x;
                pos[1].y = pos11[oNum01].y;
                pos[2].x = pos22[oNum01].x;
                pos[2].y = pos22[oNum01].y;
                pos[3].x = pos22[oNum01 - 1].x;
                pos[3].y = pos22[oNum01 - 1].y;
                DrawColDensity(pos, 4, false, fScale);

                if ((short)(oNumDensity % 2) != 0)

                {
                    pos[0].x = pos22[oNum01 + 1].x;
                    pos[0].y = pos22[oNum01 + 1].y;
                    pos[1].x = pos11[oNum01 + 1].x;
                    pos[1].y = pos11[oNum01 + 1].y;
                    DrawColDensity(pos, 2, false, fScale);
                }
            }
            else if (oNumDensity - (short)(2 * oNum01) == 1)
            {
                // With one point oNum01 is 0, so the lone line joins the two rows at index 0.
                if (oNum01 == 0)
                {
                    pos[0].x = pos22[0].x;
                    pos[0].y = pos22[0].y;
                    pos[1].x = pos11[0].x;
                    pos[1].y = pos11[0].y;
                }
                else
                {
                    pos[0].x = pos22[oNum01].x;
                    pos[0].y = pos22[oNum01].y;
                    pos[1].x = pos11[oNum01].x;
                    pos[1].y = pos11[oNum01].y;
                }
                DrawColDensity(pos, 2, false, fScale);
            }
        }

        /// <summary>
        /// Returns false and leaves bHorns untouched unless horn-to-density is on and Cell[1] is a
        /// density cell (type 9) with a negative number. Otherwise it fills bHorns and returns
        /// true; the grid must have at least 2 rows of 4 for types 2 to 4.
        /// </summary>
        public bool GetHornValuerm(bool[,] bHorns)
        {
            bool bInversen = false;
            if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1)
            {
                TCell cell = Cell[1];
                if (cell != null)
                {
                    if (cell.GetCellType() == 9)
                    {
                        if (((TDensity)cell).number < 0) bInversen = true;
                    }
                }
            }
            // Every branch below sets flags only when this inverse density case holds.
            if (!bInversen) return false;
            bool bXUp, bXDown, bYUp, bYDown;
            // Type 1 writes only row 0: index 0 and 2 from the Y stretch (false and true second
            // argument), and 3 and 1 from the X stretch. Other rows keep the caller's values.
            if (type == 1)
            {
                if (GetYStretch(0.0f, false) >= 1) bYUp = true; else bYUp = false;
                if (GetYStretch(0.0f, true) >= 1) bYDown = true; else bYDown = false;
                // The X stretch is used only when the outline has exactly 4 corners; otherwise
                // both X flags are false.
                if (m_oCornerNum == 4)
                {
                    if (GetXStretch(0.0f, false) >= 1) bXUp = true; else bXUp = false;
                    if (GetXStretch(0.0f, true) >= 1) bXDown = true; else bXDown = false;
                }
                else
                {
                    bXUp = false;
                    bXDown = false;
                }
                for (short i = 0; i < 4; i++) bHorns[0, i] = false;
                for (short i = 0; i < 4; i++) bHorns[0, i] = false;
                if (bYUp == true) bHorns[0, 0] = true;
                if (bYDown == true) bHorns[0, 2] = true;
                if (bXUp == true) bHorns[0, 3] = true;
                if (bXDown == true) bHorns[0, 1] = true;
            }
            else if (type == 2)
            {
                // Types 2 to 4 put the X stretch in row 0 and the Y stretch in row 1, each only at
                // indexes 0 and 2; indexes 1 and 3 are cleared.
                if (GetXStretch(0.0f, false) >= 1) bXUp = true; else bXUp = false;
                if (GetXStretch(0.0f, true) >= 1) bXDown = true; else bXDown = false;
                if (GetYStretch(0.0f, false) >= 1) bYUp = true; else bYUp = false;
                if (GetYStretch(0.0f, true) >= 1) bYDown = true; else bYDown = false;
                for (short i = 0; i < 4; i++) bHorns[0, i] = false;
                if (bXUp == true) bHorns[0, 0] = true;
                if (bXDown == true) bHorns[0, 2] = true;
                for (short i = 0; i < 4; i++) bHorns[1, i] = false;
                if (bYUp == true) bHorns[1, 0] = true;
                if (bYDown == true) bHorns[1, 2] = true;
            }
            else if (type == 3)
            {
                if (GetXStretch(0.0f, false) >= 1) bXUp = true; else bXUp = false;
                if (GetXStretch(0.0f, true) >= 1) bXDown = true; else bXDown = false;
                if (GetYStretch(0.0f, false) >= 1) bYUp = true; else bYUp = false;
                if (GetYStretch(0.0f, true) >= 1) bYDown = true; else bYDown = false;
                for (short i = 0; i < 4; i++) bHorns[0, i] = false;
                if (bXUp == true) bHorns[0, 0] = true;
                if (bXDown == true) bHorns[0, 2] = true;
                for (short i = 0; i < 4; i++) bHorns[1, i] = false;
                if (bYUp == true) bHorns[1, 0] = true;
                if (bYDown == true) bHorns[1, 2] = true;
            }
            else if (type == 4)
            {
                if (GetXStretch(0.0f, false) >= 1) bXUp = true; else bXUp = false;
                if (GetXStretch(0.0f, true) >= 1) bXDown = true; else bXDown = false;
                if (GetYStretch(0.0f, false) >= 1) bYUp = true; else bYUp = false;
                if (GetYStretch(0.0f, true) >= 1) bYDown = true; else bYDown = false;
                for (short i = 0; i < 4; i++) bHorns[0, i] = false;
                if (bXUp == true) bHorns[0, 0] = true;
                if (bXDown == true) bHorns[0, 2] = true;
                for (short i = 0; i < 4; i++) bHorns[1, i] = false;
                if (bYUp == true) bHorns[1, 0] = true;
                if (bYDown == true) bHorns[1, 2] = true;
            }
            else
            {
                // Other types derive horns from the density outlines and the stretch segments.
                // Several scratch buffers are fixed at 100 entries.
                short[] o1 = new short[100];
                TCoord[,] pos = new TCoord[4, m_oDensityNum];
                bool[] bFH = new bool[100];
                short i;
                for (i = 0; i < m_oDensityNum; i++)
                {
                    // When corners 0 and 1 coincide within 0.001, the density is treated as a
                    // two-point line from corner 0 to corner 2; otherwise as a four-corner
                    // outline.
                    if ((float)Math.Abs(m_pDensityCorner[0, i].x - m_pDensityCorner[1, i].x) < 0.001
                     && (float)Math.Abs(m_pDensityCorner[0, i].y - m_pDensityCorner[1, i].y) < 0.001)
                    {
                        o1[i] = 2;
                        pos[0, i].x = m_pDensityCorner[0, i].x;
                        pos[0, i].y = m_pDensityCorner[0, i].y;
                        pos[1, i].x = m_pDensityCorner[2, i].x;
                        pos[1, i].y = m_pDensityCorner[2, i].y;
                        bFH[i] = false;
                    }
                    else
                    {
                        o1[i] = 4;
                        for (int i2 = 0; i2 < 4; i2++)
                        {
                            pos[i2, i].x = m_pDensityCorner[i2, i].x;
                            pos[i2, i].y = m_pDensityCorner[i2, i].y;
                        }
                        if (m_pchFHDensitys[i] == 0)
                            bFH[i] = true;
                        else
                            bFH[i] = false;
                    }
                }
                bool[,] bSect = new bool[4, m_oDensityNum];
                short oNum1 = 0;
                TCoord[] pos1 = new TCoord[100];
                TCoord[] pos2 = new TCoord[100];
                float[] fLc0 = new float[100];
                // The stretch segments (endpoint pairs and Lc lengths) are filled first, because
                // JudgeSectInform needs them to mark which density sides they cross.
                // JudgeHornFromDensity then reads bSect to fill bHorns.
                GetStretchInform(ref oNum1, ref pos1, ref pos2, ref fLc0);

                TGsGlobal.WStates.GraphGroup.JudgeSectInform(m_oDensityNum, o1, pos, oNum1, pos1, pos2, fLc0, ref bSect);
                TGsGlobal.WStates.GraphGroup.JudgeHornFromDensity(m_oDensityNum, o1, pos, ref bSect, ref bHorns);
                pos = null;
                bSect = null;
            }

            return true;
        }

    }
}
