/*
 * Draws a column's label block on the canvas and works out where its stirrup-density text is
 * shifted, both driven by one cell layout: Cell[3] holds a shape code, Cell[4] and Cell[5] section
 * sizes, Cell[6] and Cell[7] integers, and later cells rebar data. Each cell is read by calling
 * SizeToStates and then reading the shared TGsGlobal.WStates.Parameter fields, so every read
 * depends on the most recent such call. ShowNumber turns shape geometry into device points through
 * UserToDevice, picks a leader anchor, then stacks text lines down from the leader's end.
 * CompDensityDelt sorts the same shapes into cases 1 to 4 and stores offsets in m_fDensityDeltX
 * and m_fDensityDeltY. UserToDevice and DeviceToUser are inverse linear maps built on scaler,
 * offset_x and offset_y.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGBColumn
    {
        /// <summary>
        /// Finds a leader anchor on the column outline, then writes the number, section, main bar
        /// and stirrup lines, each below the last, and finally draws the leader line from the text
        /// to the anchor; pCol, if given, gets a tag at the text start.
        /// </summary>
        public void ShowNumber(TO pCol)
        {
            float num = 0f;
            float num2, num3, num4;
            float num5 = (num4 = (num3 = (num2 = num)));
            bool flag = false;
            // Holds outline points in device units: 4 for a rectangle, 6 for L, 8 for M, 12 for N;
            // num11 records the count and stays 0 for the circular codes.
            TCoord[] array = new TCoord[12];
            short num11 = 0;
            float num12 = 1f / 5f;
            float num13;
            float num14;
            float num15;
            float num16;
            float num17;
            // Any dimension not supplied by a cell keeps this default of 0.2 (1/5), for example
            // when Cell[6] or Cell[7] is missing.
            float num18 = (num17 = (num16 = (num15 = (num14 = (num13 = num12)))));
            // Font height in device units; the leader end is placed a whole number of these
            // heights from the anchor in y.
            num = TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            if (Cell[3] != null && Cell[3].GetCellType() == 2)
            {
                Cell[3].SizeToStates();
                if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M" || TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    // L, M and N shapes need two section cells; without both, the method leaves
                    // before touching LINEOFF or any drawing state.
                    if (Cell[4] != null && Cell[4].GetCellType() == 7 && Cell[5] != null && Cell[5].GetCellType() == 7)
                    {
                        Cell[4].SizeToStates();
                        // Section b and h are multiplied by 0.001 before being scaled by
                        // UserToDevice, so b = 400 becomes 0.4.
                        num13 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.b;
                        num14 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.h;
                        Cell[5].SizeToStates();
                        num15 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.b;
                        num16 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.h;
                    }
                    else
                    {
                        return;
                    }

                    if (Cell[6] != null && Cell[6].GetCellType() == 1)
                    {
                        Cell[6].SizeToStates();
                        num17 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                    }

                    if (Cell[7] != null && Cell[7].GetCellType() == 1)
                    {
                        Cell[7].SizeToStates();
                        num18 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                    }

                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        UserToDevice((0f - 0.5f) * num15, (0f - 0.5f) * num13, out array[0].x, out array[0].y);
                        UserToDevice(num14 - 0.5f * num15, (0f - 0.5f) * num13, out array[1].x, out array[1].y);
                        UserToDevice(num14 - 0.5f * num15, 0.5f * num13, out array[2].x, out array[2].y);
                        UserToDevice(0.5f * num15, 0.5f * num13, out array[3].x, out array[3].y);
                        UserToDevice(0.5f * num15, num16 - 0.5f * num13, out array[4].x, out array[4].y);
                        UserToDevice((0f - 0.5f) * num15, num16 - 0.5f * num13, out array[5].x, out array[5].y);
                        num11 = 6;
                        flag = true;
                        // For L the anchor is the midpoint of points 2 and 3, and the leader end
                        // sits 6 font heights further in y; with num = 2 and an anchor y of 50,
                        // num5 is 62.
                        num2 = 0.5f * (array[2].x + array[3].x);
                        num3 = 0.5f * (array[2].y + array[3].y);
                        num4 = num2;
                        num5 = num3 + 6f * num;
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        UserToDevice((0f - 0.5f) * num13, (0f - 0.5f) * num15, out array[0].x, out array[0].y);
                        UserToDevice((0f - 0.5f) * num13, (0f - num14) + 0.5f * num15, out array[1].x, out array[1].y);
                        UserToDevice(0.5f * num13, (0f - num14) + 0.5f * num15, out array[2].x, out array[2].y);
                        UserToDevice(0.5f * num13, (0f - 0.5f) * num15, out array[3].x, out array[3].y);
                        UserToDevice(num18 + 0.5f * num13, (0f - 0.5f) * num15, out array[4].x, out array[4].y);
                        UserToDevice(num18 + 0.5f * num13, 0.5f * num15, out array[5].x, out array[5].y);
                        UserToDevice((0f - num16) + num18 + 0.5f * num13, 0.5f * num15, out array[6].x, out array[6].y);
                        UserToDevice((0f - num16) + num18 + 0.5f * num13, (0f - 0.5f) * num15, out array[7].x, out array[7].y);
                        num11 = 8;
                        flag = true;
                        // For M the anchor x is the midpoint of points 3 and 4 and its y the
                        // midpoint of points 5 and 6; the leader end is 7 font heights away in y.
                        num2 = 0.5f * (array[4].x + array[3].x);
                        num3 = 0.5f * (array[5].y + array[6].y);
                        num4 = num2;
                        num5 = num3 + 7f * num;
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        UserToDevice((0f - 0.5f) * num13, (0f - 0.5f) * num15, out array[0].x, out array[0].y);
                        UserToDevice((0f - 0.5f) * num13, (0f - num17) - 0.5f * num15, out array[1].x, out array[1].y);
                        UserToDevice(0.5f * num13, (0f - num17) - 0.5f * num15, out array[2].x, out array[2].y);
                        UserToDevice(0.5f * num13, (0f - 0.5f) * num15, out array[3].x, out array[3].y);
                        UserToDevice(num18 + 0.5f * num13, (0f - 0.5f) * num15, out array[4].x, out array[4].y);
                        UserToDevice(num18 + 0.5f * num13, 0.5f * num15, out array[5].x, out array[5].y);
                        UserToDevice(0.5f * num13, 0.5f * num15, out array[6].x, out array[6].y);
                        UserToDevice(0.5f * num13, num14 - num17 - 0.5f * num15, out array[7].x, out array[7].y);
                        UserToDevice((0f - 0.5f) * num13, num14 - num17 - 0.5f * num15, out array[8].x, out array[8].y);
                        UserToDevice((0f - 0.5f) * num13, 0.5f * num15, out array[9].x, out array[9].y);
                        UserToDevice((0f - num16) + num18 + 0.5f * num13, 0.5f * num15, out array[10].x, out array[10].y);
                        UserToDevice((0f - num16) + num18 + 0.5f * num13, (0f - 0.5f) * num15, out array[11].x, out array[11].y);
                        num11 = 12;
                        flag = true;
                        // For N the anchor is point 7, moved in x by 0.001 times the canvas
                        // proportion.
                        num2 = array[7].x - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        num3 = array[7].y;
                        num4 = num2;
                        num5 = num3 + 7f * num;
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "J" || TGsGlobal.WStates.Parameter.MyString.str == "K" || TGsGlobal.WStates.Parameter.MyString.str == "KK")
                {
                    // For the circular codes, Cell[4] is an integer diameter; the anchor is at (0,
                    // half the diameter) in user units, and num11 stays 0, which later selects the
                    // counted main-bar text.
                    if (Cell[4] != null && Cell[4].GetCellType() == 1)
                    {
                        Cell[4].SizeToStates();
                        num13 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                        UserToDevice(0f, 0.5f * num13, out num2, out num3);
                        num11 = 0;
                        flag = true;
                        num4 = num2;
                        num5 = num3 + 5f * num;
                    }
                }
                else if (Cell[4] != null && Cell[4].GetCellType() == 7)
                {
                    Cell[4].SizeToStates();
                    num13 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.b;
                    num14 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.h;
                    UserToDevice(0.5f * num13, 0.5f * num14, out array[0].x, out array[0].y);
                    UserToDevice((0f - 0.5f) * num13, 0.5f * num14, out array[1].x, out array[1].y);
                    UserToDevice((0f - 0.5f) * num13, (0f - 0.5f) * num14, out array[2].x, out array[2].y);
                    UserToDevice(0.5f * num13, (0f - 0.5f) * num14, out array[3].x, out array[3].y);
                    num11 = 4;
                    flag = true;
                    num2 = array[0].x - 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    num3 = array[0].y;
                    num4 = num2;
                    num5 = num3 + 5f * num;
                }
            }

            // flag is set only where an anchor was computed; without one nothing is drawn and
            // LINEOFF is left alone.
            if (!flag)
            {
                return;
            }

            float string_line_inter = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            // The anchor is kept here because num2 and num3 are reused from now on as the text
            // cursor; the final Line call needs the original anchor.
            float num19 = num2;
            float num20 = num3;
            // The text starts at the leader end, moved in x by the line interval scaled to device
            // units; num3 then walks down as lines are drawn.
            num2 = num4 + string_line_inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            num3 = num5;
            // LINEOFF is forced to zero while drawing and restored at the very end; no branch
            // between here and that restore returns, so the saved value always comes back.
            float lINEOFF = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0f;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱号");
            if (GBContColumn.number != null)
            {
                float num21;
                float num22;
                float num23 = (num22 = 0f);
                float num25 = 0f;
                if (pCol != null)
                {
                    // The tag goes at the top-left corner of the text block, not at the anchor.
                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView, num2, num3, 310);
                }

                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0f, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chColNoTextStyle]);
                // Gap between stacked lines, taken as absolute so a negative interval setting
                // still moves the cursor downward.
                float num24 = Math.Abs(string_line_inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                if (GBContColumn.number.GetCellType() == 11)
                {
                    GBContColumn.number.SizeToStates();
                    // The prefix follows the sign of the stored column number: negative gives
                    // "ZHZ", zero or positive gives "KZ".
                    string text = ((TGsGlobal.WStates.Parameter.ColumnNum.number < 0) ? "ZHZ" : "KZ");
                    // A column with only one section whose b and h are both under 300 gets "GZ" in
                    // place of the sign-based prefix; 250x250 qualifies, 250x300 does not.
                    if (Cell[5] == null && Cell[4] != null && Cell[4].GetCellType() == 7)
                    {
                        Cell[4].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.WSect.b < 300 && TGsGlobal.WStates.Parameter.WSect.h < 300)
                        {
                            text = "GZ";
                        }
                    }

                    // The shown number is the absolute stored number offset by the starting column
                    // number; number -3 with FromNumber.column 1 gives "ZHZ3".
                    string str = (Math.Abs(TGsGlobal.WStates.Parameter.ColumnNum.number) + TGsGlobal.WStates.FromNumber.column - 1).ToString();
                    text += str;
                    // Each line is drawn with its upper-left corner at the cursor; the first out
                    // value is what the cursor steps down by, plus the gap.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(num2, num3, text, out num21, out num23, 256);
                    num22 += num21 + num24;
                    if (num23 > num25)
                    {
                        num25 = num23;
                    }

                    num3 -= num21 + num24;
                }

                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                // The remaining lines use a different text style and another drawing layer, so the
                // first font is deleted before the new one is set.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋字串");
                if (Cell[4] != null && Cell[4].GetCellType() == 7)
                {
                    Cell[4].SizeToStates();
                    // The section line reads "bxh", with a second "bxh" after a slash when Cell[5]
                    // holds a second section, as in 400x600/300x500.
                    string text = $"{TGsGlobal.WStates.Parameter.WSect.b}x{TGsGlobal.WStates.Parameter.WSect.h}";
                    if (Cell[5] != null && Cell[5].GetCellType() == 7)
                    {
                        Cell[5].SizeToStates();
                        string text2 = $"{TGsGlobal.WStates.Parameter.WSect.b}x{TGsGlobal.WStates.Parameter.WSect.h}";
                        text += "/";
                        text += text2;
                    }

                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(num2, num3, text, out num21, out num23, 256);
                    num22 += num21 + num24;
                    if (num23 > num25)
                    {
                        num25 = num23;
                    }

                    num3 -= num21 + num24;
                }

                // For a circular column Cell[4] is an integer, and that diameter is written as its
                // own line.
                if (Cell[4] != null && Cell[4].GetCellType() == 1)
                {
                    string szText;
                    Cell[4].SizeToStates();
                    szText = $"{TGsGlobal.WStates.Parameter.Integer.i}";
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(num2, num3, szText, out num21, out num23, 256);
                    num22 += num21 + num24;
                    if (num23 > num25)
                    {
                        num25 = num23;
                    }

                    num3 -= num21 + num24;
                }

                // Main bars are shown only for the rectangle (num11 4) and the circular case
                // (num11 0); a rectangle always prints the fixed count 4, a circle prints the
                // count stored in the cell.
                if (num11 <= 4 && Cell[8] != null && Cell[8].GetCellType() == 8)
                {
                    string szText;
                    Cell[8].SizeToStates();
                    szText = ((num11 != 0) ? $"4{TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type)}{TGsGlobal.WStates.Parameter.Steel.diameter}" : $"{TGsGlobal.WStates.Parameter.Steel.number}{TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type)}{TGsGlobal.WStates.Parameter.Steel.diameter}");
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(num2, num3, szText, out num21, out num23, 256);
                    num22 += num21 + num24;
                    if (num23 > num25)
                    {
                        num25 = num23;
                    }

                    num3 -= num21 + num24;
                }

                if (Cell[16] != null && Cell[16].GetCellType() == 9 && Cell[15] != null && Cell[15].GetCellType() == 9)
                {
                    short interval;
                    short interval2;
                    string szText;
                    Cell[16].SizeToStates();
                    // Cell[16]'s interval is copied out before Cell[15] is loaded, since loading
                    // Cell[15] overwrites Density; type and diameter in the text therefore come
                    // from Cell[15].
                    interval = TGsGlobal.WStates.Parameter.Density.interval;
                    Cell[15].SizeToStates();
                    interval2 = TGsGlobal.WStates.Parameter.Density.interval;
                    // With chShow65 set to 1, a diameter of 6 is printed as 6.5; equal intervals
                    // collapse to one value, so 100 and 100 give "@100" while 100 and 200 give
                    // "@100/200".
                    szText = ((TGsGlobal.WStates.ShowParameter.chShow65 != 1 || TGsGlobal.WStates.Parameter.Density.diameter != 6) ? ((interval == interval2) ? $"{TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type)}{TGsGlobal.WStates.Parameter.Density.diameter}@{interval}" : $"{TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type)}{TGsGlobal.WStates.Parameter.Density.diameter}@{interval}/{interval2}") : ((interval != interval2) ? $"{TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type)}{6.5f}@{interval}/{interval2}" : $"{TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type)}{6.5f}@{interval}"));
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(num2, num3, szText, out num21, out num23, 256);
                    // The stirrup lines advance the cursor by their own height only, without the
                    // line gap used above.
                    num22 += num21;
                    if (num23 > num25)
                    {
                        num25 = num23;
                    }

                    num3 -= num21;
                }

                // Cell[18]'s stirrup is added in parentheses only when CompCell reports it differs
                // from Cell[16].
                if (Cell[16] != null && Cell[16].GetCellType() == 9 && Cell[18] != null && Cell[18].GetCellType() == 9 && !TGsGlobal.WStates.GraphGroup.CompCell(Cell[16], Cell[18], false))
                {
                    string szText;
                    Cell[18].SizeToStates();
                    szText = ((TGsGlobal.WStates.ShowParameter.chShow65 != 1 || TGsGlobal.WStates.Parameter.Density.diameter != 6) ? $"({TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type)}{TGsGlobal.WStates.Parameter.Density.diameter}@{TGsGlobal.WStates.Parameter.Density.interval})" : $"({TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type)}{6.5f}@{TGsGlobal.WStates.Parameter.Density.interval})");
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(num2, num3, szText, out num21, out num23, 256);
                    num22 += num21;
                    if (num23 > num25)
                    {
                        num25 = num23;
                    }

                    num3 -= num21;
                }

                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                // The leader runs from the leader end to the saved anchor, drawn after the fonts
                // are released and with its own pen, which is released straight afterwards.
                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(num4, num5, num19, num20, 256);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
            }

            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = lINEOFF;
        }

        /// <summary>
        /// Classifies the column the same way ShowNumber does and, for a recognised shape, stores
        /// the x and y shift that places density text relative to the given base offsets; an
        /// unrecognised shape leaves both fields unchanged.
        /// </summary>
        public void CompDensityDelt(float offset_xx0, float offset_yy0, string szGroupName)
        {
            sbyte b = 0;
            float num = 0.2f;
            float num2;
            float num3;
            float num4;
            float num5;
            float num6;
            // Dimensions not filled from cells stay at 0.2, matching the defaults in ShowNumber.
            float num7 = (num6 = (num5 = (num4 = (num3 = (num2 = num)))));
            if (Cell[3] != null && Cell[3].GetCellType() == 2)
            {
                Cell[3].SizeToStates();
                if (TGsGlobal.WStates.Parameter.MyString.str == "L" || TGsGlobal.WStates.Parameter.MyString.str == "M" || TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    if (Cell[4] != null && Cell[4].GetCellType() == 7 && Cell[5] != null && Cell[5].GetCellType() == 7)
                    {
                        Cell[4].SizeToStates();
                        num2 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.b;
                        num3 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.h;
                        Cell[5].SizeToStates();
                        num4 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.b;
                        num5 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.h;
                    }
                    else
                    {
                        // Leaving here keeps the previous m_fDensityDeltX and m_fDensityDeltY.
                        return;
                    }

                    if (Cell[6] != null && Cell[6].GetCellType() == 1)
                    {
                        Cell[6].SizeToStates();
                        num6 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                    }

                    if (Cell[7] != null && Cell[7].GetCellType() == 1)
                    {
                        Cell[7].SizeToStates();
                        num7 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                    }

                    // b records the shape case: 1 rectangle or circle, 2 L, 3 M, 4 N.
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        b = 2;
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        b = 3;
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        b = 4;
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str == "J" || TGsGlobal.WStates.Parameter.MyString.str == "K" || TGsGlobal.WStates.Parameter.MyString.str == "KK")
                {
                    if (Cell[4] != null && Cell[4].GetCellType() == 1)
                    {
                        Cell[4].SizeToStates();
                        // A circle is treated as a square whose side is the diameter, so both
                        // dimensions get the same value.
                        num2 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                        num3 = 0.001f * (float)TGsGlobal.WStates.Parameter.Integer.i;
                        b = 1;
                    }
                }
                else if (Cell[4] != null && Cell[4].GetCellType() == 7)
                {
                    Cell[4].SizeToStates();
                    num2 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.b;
                    num3 = 0.001f * (float)TGsGlobal.WStates.Parameter.WSect.h;
                    b = 1;
                }
            }

            if (b != 0)
            {
                float num8;
                // Small step in device units; the shifts below subtract whole multiples of it.
                num8 = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                if (b == 1)
                {
                    // The x shift is the offset difference minus half the display width, plus the
                    // scaled half section and 5 steps; with offsets 100 and 20, width 200, num2
                    // 0.4, scaler 100 and num8 0.01, it is 80 - (100 - 20 - 0.05) = 0.05.
                    m_fDensityDeltX = offset_x - offset_xx0 - (0.5f * (m_fShowDownRightX - m_fShowUpLeftX) - 0.5f * num2 * scaler - 5f * num8);
                    // The y shift adds half the sect width in device units and subtracts the
                    // scaled half height and 8 steps.
                    m_fDensityDeltY = offset_y - offset_yy0 + 0.5f * (float)TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * num3 * scaler - 8f * num8;
                }
                else if (b == 2)
                {
                    m_fDensityDeltX = offset_x - offset_xx0 - (0.5f * (m_fShowDownRightX - m_fShowUpLeftX) - 0.5f * num4 * scaler - 5f * num8);
                    // For L the y term uses the second section's h less half the first section's
                    // b, and 7 steps in place of 8.
                    m_fDensityDeltY = offset_y - offset_yy0 + 0.5f * (float)TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (num5 - 0.5f * num2) * scaler - 7f * num8;
                }
                else if (b == 3)
                {
                    // For M and N the x term measures from the second section's h back past the
                    // Cell[7] value and half the first section's b.
                    m_fDensityDeltX = offset_x - offset_xx0 - (0.5f * (m_fShowDownRightX - m_fShowUpLeftX) - (num5 - (num7 + 0.5f * num2)) * scaler - 5f * num8);
                    m_fDensityDeltY = offset_y - offset_yy0 + 0.5f * (float)TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - 0.5f * num4 * scaler - 7f * num8;
                }
                else if (b == 4)
                {
                    m_fDensityDeltX = offset_x - offset_xx0 - (0.5f * (m_fShowDownRightX - m_fShowUpLeftX) - (num5 - (num7 + 0.5f * num2)) * scaler - 4f * num8);
                    // For N the y term uses the first section's h less half the second section's b
                    // and the Cell[6] value, with 6 steps.
                    m_fDensityDeltY = offset_y - offset_yy0 + 0.5f * (float)TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - (num3 - 0.5f * num4 - num6) * scaler - 6f * num8;
                }
            }
        }

        /// <summary>
        /// Scales user coordinates and subtracts the offsets; with scaler 100 and offset_x 20, x =
        /// 0.5 maps to 30.
        /// </summary>
        public void UserToDevice(float x, float y, out float xx, out float yy)
        {
            xx = x * scaler - offset_x;
            yy = y * scaler - offset_y;
        }

        /// <summary>
        /// Inverse of UserToDevice, dividing by scaler, so a zero scaler gives infinite results; 30
        /// maps back to 0.5 with the values above.
        /// </summary>
        public void DeviceToUser(out float x, out float y, float xx, float yy)
        {
            float num = 1f / scaler;
            x = (xx + offset_x) * num;
            y = (yy + offset_y) * num;
        }
    }
}
