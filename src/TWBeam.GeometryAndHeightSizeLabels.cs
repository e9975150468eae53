/*
 * Computes a beam's direction, label anchor point and length from its inner edge points, and draws
 * its elevation and section-size labels. For straight segments, the matching innerpoint1 and
 * innerpoint2 entries are averaged at each end to get a centerline. For arc segments (line type
 * 3), the code reads their .x as radii and their .y as start and end angles in degrees, around a
 * center from GetCPara. Both label methods take a text angle from the first segment and flip it by
 * 180 degrees when it faces roughly leftward. They then set a font, draw the string and clear the
 * font, and add a tag through pBeam only when a Revit View is passed.
 */
using System;
using Autodesk.Revit.DB;
namespace PrivoNia
{
    public partial class TWBeam : TWGraph
    {
        /// <summary>
        /// Returns the beam direction in degrees, or 0 when there is no first segment. Straight
        /// beams use the angle from the averaged start point to the averaged end point; arcs use
        /// the tangent at the middle of the sweep.
        /// </summary>
        public float GetBeamAngle()
        {
            float fZAngle = 0.0f;
            if ((LineHead != null) && (LineHead.First != null))
            {
                sbyte lntype = LineHead.First.Value.GetLineType();
                if (lntype != 3)
                {
                    float Ax1, Ay1, Bx1, By1;
                    // Each end point is the midpoint of the matching innerpoint1 and innerpoint2
                    // entries, which gives the centerline end.
                    Ax1 = 0.5f * (innerpoint1[0].x + innerpoint2[0].x);
                    Ay1 = 0.5f * (innerpoint1[0].y + innerpoint2[0].y);
                    Bx1 = 0.5f * (innerpoint1[1].x + innerpoint2[1].x);
                    By1 = 0.5f * (innerpoint1[1].y + innerpoint2[1].y);
                    fZAngle = TGsGlobal.GetAngle(Ax1, Ay1, Bx1, By1);
                }
                else if (lntype == 3)
                {
                    // A sweep that crosses 0 degrees is wrapped by adding 360. Example: start 350
                    // and end 10 give fDelt 20; the mid angle 360 wraps to 0, and adding 90 gives
                    // 90.
                    float fDelt;
                    if (innerpoint1[1].y >= innerpoint1[0].y)
                        fDelt = innerpoint1[1].y - innerpoint1[0].y;
                    else fDelt = (360.0f) + (innerpoint1[1].y - innerpoint1[0].y);
                    fZAngle = (innerpoint1[0].y + 0.5f * fDelt);
                    if (fZAngle >= 360.0f) fZAngle -= 360.0f;
                    // Adding 90 turns the radial direction at mid-sweep into the tangent, and the
                    // second wrap keeps the result below 360.
                    fZAngle += 90.0f;
                    if (fZAngle >= 360.0f) fZAngle -= 360.0f;
                }
            }
            return fZAngle;
        }
        /// <summary>
        /// Sets fX, fY to the middle of the beam centerline, or leaves them at (0,0) when there is
        /// no first segment.
        /// </summary>
        public void GetCenter(out float fX, out float fY)
        {
            fX = fY = 0.0f;
            if ((LineHead != null) && (LineHead.First != null))
            {
                sbyte lntype = LineHead.First.Value.GetLineType();
                float Ax1, Ay1, Bx1, By1;
                if (lntype != 3)
                {
                    Ax1 = 0.5f * (innerpoint1[0].x + innerpoint2[0].x);
                    Ay1 = 0.5f * (innerpoint1[0].y + innerpoint2[0].y);
                    Bx1 = 0.5f * (innerpoint1[1].x + innerpoint2[1].x);
                    By1 = 0.5f * (innerpoint1[1].y + innerpoint2[1].y);
                    fX = 0.5f * (Ax1 + Bx1);
                    fY = 0.5f * (Ay1 + By1);
                }
                else if (lntype == 3)
                {
                    float ang;
                    float Rx, Ry;
                    float Cx, Cy, Dx, Dy;
                    float ang1, ang2;
                    float Rz, Rti;
                    float afY;
                    ((TCBeamSeg)LineHead.First.Value).GetCPara(out Rx, out Ry);

                    // The radius is the average of the two inner radii, the same rule GetLength
                    // uses for arcs.
                    Rz = 0.5f * (innerpoint1[0].x + innerpoint2[0].x);
              
                    Rti = innerpoint1[0].y * 3.1415925f / 180.0f;
                    Ax1 = Rx + Rz * (float)Math.Cos(Rti);
                    Ay1 = Ry + Rz * (float)Math.Sin(Rti);

                    Rti = innerpoint1[1].y * 3.1415925f / 180.0f;
                    Bx1 = Rx + Rz * (float)Math.Cos(Rti);
                    By1 = Ry + Rz * (float)Math.Sin(Rti);
                    ang = TGsGlobal.GetAngle(Ax1, Ay1, Bx1, By1);

                    // fY temporarily holds the sweep in degrees and is overwritten with the y
                    // coordinate at the end.
                    if (innerpoint1[1].y >= innerpoint1[0].y)
                        fY = innerpoint1[1].y - innerpoint1[0].y;
                    else fY = (360.0f) + (innerpoint1[1].y - innerpoint1[0].y);
                    if ((ang1 = (innerpoint1[0].y + 0.2f * fY)) >= 360.0f) ang1 -= 360.0f;
                    Rti = ang1 * 3.1415925f / 180.0f;
                    Cx = Rx + Rz * (float)Math.Cos(Rti);
                    Cy = Ry + Rz * (float)Math.Sin(Rti);
                    if ((ang2 = (innerpoint1[1].y - 0.2f * fY)) < 0.0f) ang2 += 360.0f;
                    Rti = ang2 * 3.1415925f / 180.0f;
                    Dx = Rx + Rz * (float)Math.Cos(Rti);
                    Dy = Ry + Rz * (float)Math.Sin(Rti);
                    if ((ang > 92.0) && (ang <= 272.0))
                    {
                        Rti = ang1;
                        ang1 = ang2;
                        ang2 = Rti;
                    }
                    // The result is the point at mid-sweep on the averaged radius. Example: center
                    // (0,0), radius 100 and angles 0 to 90 give sweep 90, afY 45, and the point
                    // (70.7, 70.7).
                    if ((afY = (innerpoint1[0].y + 0.5f * fY)) >= 360.0f) afY -= 360.0f;
                    Rti = afY * 3.1415925f / 180.0f;
                    fX = Rx + Rz * (float)Math.Cos(Rti);
                    fY = Ry + Rz * (float)Math.Sin(Rti);
                }
            }

        }
        /// <summary>
        /// Returns the centerline length, or 0 when there is no first segment.
        /// </summary>
        public float GetLength()
        {
            float fLenth = 0.0f;
            if ((LineHead != null) && (LineHead.First != null))
            {
                sbyte lntype = LineHead.First.Value.GetLineType();
                if (lntype != 3)
                {
                    float Ax1, Ay1, Bx1, By1;
                    Ax1 = 0.5f * (innerpoint1[0].x + innerpoint2[0].x);
                    Ay1 = 0.5f * (innerpoint1[0].y + innerpoint2[0].y);
                    Bx1 = 0.5f * (innerpoint1[1].x + innerpoint2[1].x);
                    By1 = 0.5f * (innerpoint1[1].y + innerpoint2[1].y);
                    // Straight beams use the Euclidean distance between the two averaged end
                    // points.
                    fLenth = (float)Math.Sqrt((Ax1 - Bx1) * (Ax1 - Bx1) + (Ay1 - By1) * (Ay1 - By1));
                }
                else if (lntype == 3)
                {
                    float Rx, fDelt;
                    Rx = 0.5f * (innerpoint1[0].x + innerpoint2[0].x);
                    if (innerpoint1[1].y >= innerpoint1[0].y)
                        fDelt = innerpoint1[1].y - innerpoint1[0].y;
                    else fDelt = (360.0f) + (innerpoint1[1].y - innerpoint1[0].y);
                    // Arc length is the sweep converted to radians times the averaged radius; for
                    // example, a 90 degree sweep at radius 100 gives about 157.08.
                    fLenth = fDelt * 3.1415925f / 180.0f * Rx;
                }
            }
            return fLenth;
        }
        /// <summary>
        /// Draws the beam's elevation text and, when a view is passed, adds a tag with code 226
        /// through pBeam, so pBeam must be non-null whenever pView is. Virtual beams draw nothing.
        /// </summary>
        public void ShowHeigh(TBeam pBeam = null, View pView = null)
        {
            if (IsVirtualBeam())
                return;

            // The layer is assigned before the GBBeam check, so it is switched even when nothing
            // gets drawn.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("梁标高");
            if (GBBeam != null)
            {
                string strHeight;
                TCell pCell;
                // A beam-specific height cell takes precedence over the second cell of GBBeam.
                if (m_pHeightCell != null)
                    pCell = m_pHeightCell;
                else pCell = GBBeam.Cell[1];
                if (pCell == null) return;

                // Only a cell of type 15 whose show flag is 1 is drawn.
                if ((pCell.GetCellType() == 15) && (pCell.GetCellShow() == 1))
                {
                    float fDx, fDy;
                    fDx = fDy = 0.0f;
                    float fDrawX, fDrawY;
                    float Rtio;

                    pCell.SizeToStates();
                    strHeight = pCell.GetCellStr(false);
                    // LineHead.First is dereferenced without a null check, so the beam must have
                    // at least one segment. For arcs, points at unit distance from the center at
                    // the start and end angles give the chord direction, since only the angle
                    // matters.
                    if (LineHead.First.Value.GetLineType() == 3)
                    {
                        float Ax, Ay, Bx, By;
                        Ax = Ay = Bx = By = 0.0f;
                        LineHead.First.Value.GetCPara(out Bx, out By);
                        Rtio = innerpoint1[0].y * 3.1415925f / 180.0f;
                        Ax = Bx + ((float)Math.Cos(Rtio));
                        Ay = By + ((float)Math.Sin(Rtio));
                        Rtio = innerpoint1[1].y * 3.1415925f / 180.0f;
                        Bx = Bx + ((float)Math.Cos(Rtio));
                        By = By + ((float)Math.Sin(Rtio));
                        Rtio = TGsGlobal.GetAngle(Ax, Ay, Bx, By);
                    }
                    else Rtio = TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);
                    // Angles in (92, 272] are flipped by 180 so the text stays near upright; for
                    // example, 180 becomes 0 and 250 becomes 70, while 92 itself is kept.
                    if ((Rtio > 92.0f) && (Rtio <= 272.0f)) Rtio -= 180.0f;

                    // The unit direction is used only for tag placement, so it stays (0,0) when no
                    // view is given.
                    if (pView != null)
                    {
                        fDx = (float)(Math.Cos(Rtio * Math.PI / 180.0));
                        fDy = (float)(Math.Sin(Rtio * Math.PI / 180.0));
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamnumber,
                        Rtio, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    // The draw call writes the text extents into Number.h and Number.l, which
                    // GetTagXY then reads, so drawing must come before tag placement.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(Number.x, Number.y, strHeight, out Number.h, out Number.l,
                        256);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    if (pView != null)
                    {
                        // The first two GetTagXY arguments pair with the draw call used: here 2,1
                        // goes with the lower-middle draw, while ShowSize uses 1, 2 and 3 for
                        // left, middle and right with 3 for its upper draws.
                        TGsGlobal.States.GraphGroup.GetTagXY(2, 1, Number.x, Number.y, Number.h, Number.l, fDx, fDy, out fDrawX, out fDrawY);
                        pBeam.AddATag(pView, fDrawX, fDrawY, 226);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the section size as b x h when the fourth cell of GBBeam has type 7, and adds a
        /// tag with code 225 through pBeam when a view is given, so pBeam must then be non-null.
        /// </summary>
        public void ShowSize(TBeam pBeam = null, View pView = null)
        {
            if (IsVirtualBeam())
                return;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("梁截面尺寸");
            if (GBBeam != null)
            {
                if (GBBeam.Cell[3] != null)
                {
                    string strTmp;
                    float fDx, fDy;
                    float TagX, TagY;
                    float Rtio;

                    fDx = fDy = 0.0f;
                    if (GBBeam.Cell[3].GetCellType() == 7)
                    {
                        // ShowSect runs and the cell is sized before the format reads WSect.b and
                        // WSect.h from the global parameters, so these calls must stay ahead of
                        // it.
                        ShowSect();
                        GBBeam.Cell[3].SizeToStates();
                        strTmp = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);

                        sbyte lntype = LineHead.First.Value.GetLineType();
                        if (lntype == 3)
                        {
                            float Ax, Ay, Bx, By;
                            Ax = Ay = Bx = By = 0.0f;
                            LineHead.First.Value.GetCPara(out Bx, out By);
                            Rtio = innerpoint1[0].y * 3.1415925f / 180.0f;
                            Ax = Bx + ((float)Math.Cos(Rtio));
                            Ay = By + ((float)Math.Sin(Rtio));
                            Rtio = innerpoint1[1].y * 3.1415925f / 180.0f;
                            Bx = Bx + ((float)Math.Cos(Rtio));
                            By = By + ((float)Math.Sin(Rtio));
                            Rtio = TGsGlobal.GetAngle(Ax, Ay, Bx, By);
                        }
                        else Rtio = TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);
                        // This is the same 180 degree flip as in ShowHeigh, keeping the size text
                        // near upright.
                        if ((Rtio > 92.0f) && (Rtio <= 272.0f)) Rtio -= 180.0f;
                        if (pView != null)
                        {
                            fDx = (float)(Math.Cos(Rtio * Math.PI / 180.0));
                            fDy = (float)(Math.Sin(Rtio * Math.PI / 180.0));
                        }
                        // The flag is set when the first cell has type 4 and the global branch
                        // number, read after that cell's SizeToStates, contains P in either case.
                        bool xblOutFlag = false;
                        if ((GBBeam != null) && (GBBeam.Cell[0] != null) && (GBBeam.Cell[0].GetCellType() == 4))
                        {
                            GBBeam.Cell[0].SizeToStates();
                            if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P")||TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                                xblOutFlag = true;
                        }

                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamsize,
                            Rtio, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                        // Only straight beams with the flag set and the show-steel switch at 1
                        // move the text off center: to the upper left when xblhead is 1, to the
                        // upper right for any other value. Arcs and all other cases use the upper
                        // middle.
                        if ((lntype != 3) && (xblOutFlag != false) && (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1))
                        {
                            if (xblhead == 1)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(Sect.x, Sect.y, strTmp, out Sect.h, out Sect.l, 256);
                                if (pView != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(1, 3, Sect.x, Sect.y, Sect.h, Sect.l, fDx, fDy, out TagX, out TagY);
                                    pBeam.AddATag(pView, TagX, TagY, 225);
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(Sect.x, Sect.y, strTmp, out Sect.h, out Sect.l, 256);
                                if (pView != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(3, 3, Sect.x, Sect.y, Sect.h, Sect.l, fDx, fDy, out TagX, out TagY);
                                    pBeam.AddATag(pView, TagX, TagY, 225);
                                }
                            }
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(Sect.x, Sect.y, strTmp, out Sect.h, out Sect.l, 256);
                            if (pView != null)
                            {
                                TGsGlobal.States.GraphGroup.GetTagXY(2, 3, Sect.x, Sect.y, Sect.h, Sect.l, fDx, fDy, out TagX, out TagY);
                                pBeam.AddATag(pView, TagX, TagY, 225);
                            }
                        }
                        // The font set above is cleared after whichever of the three draw paths
                        // ran.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    }
                }
            }
        }
    }
}
