/*
 * Draws a wall-column cross-section outline with dimension lines, and reports its thinnest part,
 * from the column's table cells. Cell[3] selects the shape: "L", "M" and "N" are built from two
 * section cells plus optional offsets; "J", "K" and "KK" are circles; anything else is a
 * rectangle. Every cell value reaches this code through the shared TGsGlobal.WStates.Parameter,
 * which each SizeToStates call overwrites, so each read must follow its own load. ShowAColumn
 * builds the outline, draws it and calls MarkInter for each dimension. GetMinB repeats the same
 * shape dispatch but only collects thicknesses.
 */
using System;

namespace PrivoNia
{
    public partial class TGBColumn
    {
        public void ShowAColumn()
        {
            // Twelve slots fit the largest outline ("N"); cNum tells DrawHollowPolygon how many of
            // them are filled.
            TCoord[] c = new TCoord[12];
            short cNum = 0;
            float wb, wh, b, h, xb, xh;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙柱钢筋尺寸");
            float proportion = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Widths and offsets default to 0.2; only the offsets xb and xh can keep this default
            // when drawing, since a missing section ends the method.
            wb = wh = b = h = xb = xh = 0.2f;
            if (Cell[3] != null && Cell[3].GetCellType() == CELL_TYPE.CELL_ENUM)
            {
                // Loads the shape code into MyString.str. The later "L"/"M"/"N" tests reread it
                // after Cells 4–7 are loaded, so they rely on those loads leaving it as this call
                // set it.
                Cell[3].SizeToStates();
                if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M"
                    || TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    // Both section cells are required. Without them nothing is drawn, because the
                    // outline depends on both sections.
                    if (Cell[4] != null && Cell[4].GetCellType() == CELL_TYPE.CELL_SECTION
                        && Cell[5] != null && Cell[5].GetCellType() == CELL_TYPE.CELL_SECTION)
                    {
                        // WSect is read right after each load because loading Cell[5] replaces the
                        // Cell[4] values. Integer values are multiplied by 0.001 before use.
                        Cell[4].SizeToStates();
                        wb = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        wh = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        Cell[5].SizeToStates();
                        b = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        h = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                    }
                    else return;
                    if (Cell[6] != null && Cell[6].GetCellType() == CELL_TYPE.CELL_INTEGER)
                    {
                        Cell[6].SizeToStates();
                        xb = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                    }
                    if (Cell[7] != null && Cell[7].GetCellType() == CELL_TYPE.CELL_INTEGER)
                    {
                        Cell[7].SizeToStates();
                        xh = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                    }
                    // Six-vertex outline built from two strips of thickness wb and b, centred on
                    // the origin, with arm lengths wh and h. Four of its edges get dimensions.
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        UserToDevice(-0.5f * b, -0.5f * wb, out c[0].x, out c[0].y);
                        UserToDevice(wh - 0.5f * b, -0.5f * wb, out c[1].x, out c[1].y);
                        UserToDevice(wh - 0.5f * b, 0.5f * wb, out c[2].x, out c[2].y);
                        UserToDevice(0.5f * b, 0.5f * wb, out c[3].x, out c[3].y);
                        UserToDevice(0.5f * b, h - 0.5f * wb, out c[4].x, out c[4].y);
                        UserToDevice(-0.5f * b, h - 0.5f * wb, out c[5].x, out c[5].y);
                        cNum = 6;
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱外框线");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(c, cNum);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        MarkInter(c[0].x, c[0].y, c[1].x, c[1].y);
                        MarkInter(c[4].x, c[4].y, c[5].x, c[5].y);
                        MarkInter(c[5].x, c[5].y, c[0].x, c[0].y);
                        MarkInter(c[1].x, c[1].y, c[2].x, c[2].y);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        // Eight-vertex outline: a vertical strip of width wb and length wh joined
                        // to a horizontal strip of thickness b and length h. xh shifts the
                        // horizontal strip along its own axis.
                        UserToDevice(-0.5f * wb, -0.5f * b, out c[0].x, out c[0].y);
                        UserToDevice(-0.5f * wb, -wh + 0.5f * b, out c[1].x, out c[1].y);
                        UserToDevice(0.5f * wb, -wh + 0.5f * b, out c[2].x, out c[2].y);
                        UserToDevice(0.5f * wb, -0.5f * b, out c[3].x, out c[3].y);
                        UserToDevice(xh + 0.5f * wb, -0.5f * b, out c[4].x, out c[4].y);
                        UserToDevice(xh + 0.5f * wb, 0.5f * b, out c[5].x, out c[5].y);
                        UserToDevice(-h + xh + 0.5f * wb, 0.5f * b, out c[6].x, out c[6].y);
                        UserToDevice(-h + xh + 0.5f * wb, -0.5f * b, out c[7].x, out c[7].y);
                        cNum = 8;
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱外框线");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(c, cNum);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        MarkInter(c[5].x, c[5].y, c[6].x, c[6].y);
                        MarkInter(c[1].x, c[1].y, c[2].x, c[2].y);
                        MarkInter(c[6].x, c[6].y, c[7].x, c[1].y);
                        MarkInter(c[4].x, c[4].y, c[5].x, c[5].y);
                        // The extra offset dimension is drawn only when the horizontal strip is
                        // off-centre. With h = 0.6 and wb = 0.2 the centred offset is 0.5 × (0.6 −
                        // 0.2) = 0.2, so the default xh = 0.2 adds no dimension.
                        if (Math.Abs(xh - 0.5f * (h - wb)) > 0.001)
                            MarkInter(c[2].x, c[2].y, c[4].x, c[2].y);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        // Twelve-vertex outline: the horizontal strip of the "M" shape plus a
                        // vertical strip of width wb and length wh, shifted by xb along y.
                        UserToDevice(-0.5f * wb, -0.5f * b, out c[0].x, out c[0].y);
                        UserToDevice(-0.5f * wb, -xb - 0.5f * b, out c[1].x, out c[1].y);
                        UserToDevice(0.5f * wb, -xb - 0.5f * b, out c[2].x, out c[2].y);
                        UserToDevice(0.5f * wb, -0.5f * b, out c[3].x, out c[3].y);
                        UserToDevice(xh + 0.5f * wb, -0.5f * b, out c[4].x, out c[4].y);
                        UserToDevice(xh + 0.5f * wb, 0.5f * b, out c[5].x, out c[5].y);
                        UserToDevice(0.5f * wb, 0.5f * b, out c[6].x, out c[6].y);
                        UserToDevice(0.5f * wb, wh - xb - 0.5f * b, out c[7].x, out c[7].y);
                        UserToDevice(-0.5f * wb, wh - xb - 0.5f * b, out c[8].x, out c[8].y);
                        UserToDevice(-0.5f * wb, 0.5f * b, out c[9].x, out c[9].y);
                        UserToDevice(-h + xh + 0.5f * wb, 0.5f * b, out c[10].x, out c[10].y);
                        UserToDevice(-h + xh + 0.5f * wb, -0.5f * b, out c[11].x, out c[11].y);
                        cNum = 12;
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱外框线");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(c, cNum);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        MarkInter(c[5].x, c[8].y, c[10].x, c[8].y);
                        MarkInter(c[1].x, c[1].y, c[2].x, c[2].y);
                        MarkInter(c[11].x, c[8].y, c[11].x, c[1].y);
                        MarkInter(c[4].x, c[4].y, c[5].x, c[5].y);
                        if (Math.Abs(xh - 0.5f * (h - wb)) > 0.001)
                            MarkInter(c[2].x, c[2].y, c[4].x, c[2].y);
                        // The matching check on the vertical strip: its offset is dimensioned only
                        // when xb differs from 0.5 × (wh − b) by more than 0.001.
                        if (Math.Abs(xb - 0.5f * (wh - b)) > 0.001)
                            MarkInter(c[4].x, c[2].y, c[4].x, c[4].y);
                    }
                }
                else if (
                    TGsGlobal.WStates.Parameter.MyString.str == "J" || TGsGlobal.WStates.Parameter.MyString.str == "K"
                    || TGsGlobal.WStates.Parameter.MyString.str == "KK")
                {
                    // For the circular shapes, Cell[4] is a single integer diameter. The radius is
                    // measured in device units as the distance from the mapped origin to the
                    // mapped point (0.5 × wb, 0), so it follows the current view scale.
                    if (Cell[4] != null && Cell[4].GetCellType() == CELL_TYPE.CELL_INTEGER)
                    {
                        Cell[4].SizeToStates();
                        wb = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱外框线");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                        float xx0, yy0;
                        UserToDevice(0, 0, out xx0, out yy0);
                        float xx1, yy1;
                        UserToDevice(0.5f * wb, 0, out xx1, out yy1);
                        // YHEllipse takes that device radius and the mapped centre.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.YHEllipse((float)Math.Abs(xx1 - xx0), xx0, yy0);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                    }
                }
                else
                {
                    // Default rectangle wb × wh centred on the origin. Its corners run from (+,+)
                    // around to (+,−), and only two of its edges, c[2]–c[3] and c[1]–c[2], are
                    // dimensioned.
                    if (Cell[4] != null && Cell[4].GetCellType() == CELL_TYPE.CELL_SECTION)
                    {
                        Cell[4].SizeToStates();
                        wb = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        wh = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        UserToDevice(0.5f * wb, 0.5f * wh, out c[0].x, out c[0].y);
                        UserToDevice(-0.5f * wb, 0.5f * wh, out c[1].x, out c[1].y);
                        UserToDevice(-0.5f * wb, -0.5f * wh, out c[2].x, out c[2].y);
                        UserToDevice(0.5f * wb, -0.5f * wh, out c[3].x, out c[3].y);
                        cNum = 4;
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱外框线");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(c, cNum);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        MarkInter(c[2].x, c[2].y, c[3].x, c[3].y);
                        MarkInter(c[1].x, c[1].y, c[2].x, c[2].y);
                    }
                }
            }

        }
        /// <summary>
        /// Draws one dimension for the segment from (xx1, yy1) to (xx2, yy2), offset sideways from
        /// it, labelled with its measured length.
        /// </summary>
        public void MarkInter(float xx1, float yy1,
        float xx2, float yy2)
        {
            float xb, yb, xe, ye;
            // The sideways offset is 6 × 0.001 × proportion device units. With proportion 1000 the
            // dimension line sits 6 units from the edge.
            float gotProp = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float angle = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
            // Segments pointing between 135 and 315 degrees have their ends swapped so the label
            // reads the other way. The angle is not recomputed, so dx and dy below still follow
            // the segment's original direction.
            if (angle > 135 && angle < 315)
            {
                xb = xx1; xx1 = xx2; xx2 = xb;
                yb = yy1; yy1 = yy2; yy2 = yb;
            }
            float dx = (float)Math.Cos(angle * 3.1415925f / 180);
            float dy = (float)Math.Sin(angle * 3.1415925f / 180);
            float tb0x = xx1, tb0y = yy1;
            // (dy, −dx) is perpendicular to the original direction. For a segment at 0 degrees, dx
            // = 1 and dy = 0, so both ends move 6 × gotProp down in y. The side therefore depends
            // on the order in which callers pass the ends.
            xb = xx1 + 6 * gotProp * dy;
            yb = yy1 - 6 * gotProp * dx;
            float te0x = xx2, te0y = yy2;
            xe = xx2 + 6 * gotProp * dy;
            ye = yy2 - 6 * gotProp * dx;
            float proportion = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The label is the offset length × 1000 / scaler, truncated. A 0.3-long edge with
            // scaler 1 gives 300. OrderInterval receives it by ref and may change it.
            long l = (long)((float)Math.Sqrt((xe - xb) * (xe - xb) + (ye - yb) * (ye - yb)) * 1000 / scaler);
            TGsGlobal.WStates.GraphGroup.OrderInterval(ref l);
            // Lengths under 10 produce no dimension at all, so very short or collapsed edges stay
            // unlabelled.
            if (l < 10) return;
            TStrPos size = new TStrPos();
            // The label is anchored at the midpoint of the offset line.
            size.x = 0.5f * (xb + xe);
            size.y = 0.5f * (yb + ye);
            string lstr = string.Format("{0}", l);
            // The font is set before drawing and released by DelFont after it, so each dimension
            // call leaves no font selected.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.tabDimen, 0, TGsGlobal.WStates.BLACK, "GS_Rein");
            // References are looked up for each offset end paired with its original edge point,
            // starting the search from the canvas graph head.
            Autodesk.Revit.DB.Reference shape = TGsGlobal.States.GraphGroup.FindRefence(xb, yb, tb0x, tb0y, TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead);
            Autodesk.Revit.DB.Reference refg = TGsGlobal.States.GraphGroup.FindRefence(xe, ye, te0x, te0y, TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(shape, refg, tb0x, tb0y, te0x, te0y, xb, yb, xe, ye, size, lstr, (sbyte)1, 1 / scaler);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

        }
        /// <summary>
        /// Returns the thinnest dimension of the current section, counting only values above 0.1
        /// and capped at 1.0. If no cell qualifies, the result stays 1.0.
        /// </summary>
        public float GetMinB()
        {
            float minb = 1.0f;
            float wb, wh, b;

            if (Cell[3] != null && Cell[3].GetCellType() == CELL_TYPE.CELL_ENUM)
            {
                Cell[3].SizeToStates();
                if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M"
                    || TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    // For "L", "M" and "N" only the two strip widths (WSect.b of each section) are
                    // compared, not their lengths. wb = 0.2 and b = 0.3 give 0.2, while wb = 0.08
                    // would be skipped as not above 0.1.
                    if (Cell[4] != null && Cell[4].GetCellType() == CELL_TYPE.CELL_SECTION
                        && Cell[5] != null && Cell[5].GetCellType() == CELL_TYPE.CELL_SECTION)
                    {
                        Cell[4].SizeToStates();
                        wb = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        Cell[5].SizeToStates();
                        b = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        if (wb > 0.1f && minb > wb) minb = wb;
                        if (b > 0.1f && minb > b) minb = b;
                    }
                }
                else if (
                    TGsGlobal.WStates.Parameter.MyString.str == "J" || TGsGlobal.WStates.Parameter.MyString.str == "K"
                    || TGsGlobal.WStates.Parameter.MyString.str == "KK")
                {
                    // For circular shapes the diameter is the only candidate.
                    if (Cell[4] != null && Cell[4].GetCellType() == CELL_TYPE.CELL_INTEGER)
                    {
                        Cell[4].SizeToStates();
                        wb = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                        if (wb > 0.1f && minb > wb)
                            minb = wb;
                    }
                }
                else
                {
                    // For the rectangle both sides count, so 0.4 × 0.25 gives 0.25.
                    if (Cell[4] != null && Cell[4].GetCellType() == CELL_TYPE.CELL_SECTION)
                    {
                        Cell[4].SizeToStates();
                        wb = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        wh = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        if (wb > 0.1f && minb > wb) minb = wb;
                        if (wh > 0.1f && minb > wh) minb = wh;
                    }
                }
            }

            return minb;
        }

    }

}
