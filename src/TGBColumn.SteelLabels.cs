/*
 * Draws the reinforcement label strings for one column cross-section onto the canvas and, when a
 * column object is passed in, adds a tag for most of them. ShowSteel reads the column's cells one
 * at a time: each SizeToStates call loads that cell's value into the shared
 * TGsGlobal.WStates.Parameter fields, and the code reads those fields straight after the call. The
 * string loaded from Cell[3] picks the outline. L, M and N build corner points from two section
 * cells plus cover and stirrup values; J, K and KK draw nothing; any other string uses a plain
 * rectangle. Each label is formatted from the steel fields and drawn at a midpoint or corner of
 * that outline, between a SetFont and a DelFont call. DelReactorInform ends every run except the
 * early return taken when an L, M or N shape lacks its two section cells.
 */
using System;
using System.Windows.Forms;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI;
using Newtonsoft.Json;

namespace PrivoNia
{
    public partial class TGBColumn
    {
        /// <summary>
        /// pCol may be null: the labels are still drawn, but no AddATag call is made. Cells are
        /// indexed directly, so Cell must hold at least 13 entries whenever the code reaches a
        /// Cell[12] check.
        /// </summary>
        public void ShowSteel(TO pCol)
        {
            // Selects the named drawing layer before anything is drawn, so every label below is
            // issued after this call.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋字串");

            // x1 and y1 hold the anchor point of the current label in the device coordinates that
            // UserToDevice returns. Each block recomputes them before it draws.
            float x1, y1;
            // Twelve slots cover the largest outline, the N shape, which fills indices 0 to 11.
            // The L shape uses 0 to 5, the M shape 0 to 7 and the rectangle 0 to 3.
            TCoord[] Pnt = new TCoord[12];
            // angle stays 0 for the whole method. Its cosine and sine are therefore 1 and 0
            // wherever they are passed to GetTagXY, and vertical labels use a literal 90 instead.
            float angle = 0.0F, factor = 0.2F;
            string steelExpr;
            // Every dimension starts at 0.2, and that value survives when its cell is absent or of
            // another type. For example, with no usable Cell[6], steelCover stays 0.2 in the N
            // outline below.
            float width = factor, height = factor;
            float sectB = factor, sectH = factor, steelCover = factor, stirrup = factor;
            float textWidth, textHeight, tagX, tagY;
            // Without a type-2 Cell[3] no outline string is loaded and nothing is drawn; only the
            // final DelReactorInform runs.
            if (Cell[3] != null && Cell[3].GetCellType() == 2)
            {
                // Loads Cell[3] into Parameter.MyString.str. Every branch test below reads that
                // field, so no other cell may be sized before these comparisons.
                Cell[3].SizeToStates();
                // L, M and N share one set of dimensions: two section cells of type 7, and
                // optional cover and stirrup integers.
                if (TGsGlobal.WStates.Parameter.MyString.str == "L" ||
                    TGsGlobal.WStates.Parameter.MyString.str == "M" ||
                    TGsGlobal.WStates.Parameter.MyString.str == "N")
                {
                    // Both section cells are required for these shapes. If either is missing or
                    // not type 7, the method returns at once and skips the final DelReactorInform.
                    if (Cell[4] != null && Cell[4].GetCellType() == 7 &&
                        Cell[5] != null && Cell[5].GetCellType() == 7)
                    {
                        // Cell[4] and Cell[5] both write into Parameter.WSect. sectB and sectH
                        // must therefore be copied before Cell[5] is sized, or they would take
                        // Cell[5]'s values. Multiplying by 0.001 turns a stored 400 into 0.4.
                        Cell[4].SizeToStates();
                        sectB = TGsGlobal.WStates.Parameter.WSect.b * 0.001F;
                        sectH = TGsGlobal.WStates.Parameter.WSect.h * 0.001F;
                        // Cell[5]'s b and h become width and height, the second pair of dimensions
                        // that the outlines below combine with sectB and sectH.
                        Cell[5].SizeToStates();
                        width = TGsGlobal.WStates.Parameter.WSect.b * 0.001F;
                        height = TGsGlobal.WStates.Parameter.WSect.h * 0.001F;
                    }
                    else return;

                    // Cell[6] and Cell[7] both fill Parameter.Integer.i, so each value is copied
                    // right after its own call. Only the N outline reads steelCover, while M and N
                    // read stirrup; the L outline reads neither.
                    if (Cell[6] != null && Cell[6].GetCellType() == 1)
                    {
                        Cell[6].SizeToStates();
                        steelCover = TGsGlobal.WStates.Parameter.Integer.i * 0.001F;
                    }
                    if (Cell[7] != null && Cell[7].GetCellType() == 1)
                    {
                        Cell[7].SizeToStates();
                        stirrup = TGsGlobal.WStates.Parameter.Integer.i * 0.001F;
                    }

                    // L outline, in user coordinates before conversion. With sectB 0.2, sectH 0.6,
                    // width 0.2 and height 0.5, the points are (-0.1,-0.1), (0.5,-0.1), (0.5,0.1),
                    // (0.1,0.1), (0.1,0.4) and (-0.1,0.4). That gives a leg along +x of length
                    // sectH and a leg along +y of length height.
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        // Each UserToDevice call converts one user-space corner into the device
                        // coordinates that the drawing calls expect, writing x and y straight into
                        // the array slot.
                        UserToDevice(-0.5F * width, -0.5F * sectB,
                            out Pnt[0].x, out Pnt[0].y);
                        UserToDevice(sectH - 0.5F * width, -0.5F * sectB,
                            out Pnt[1].x, out Pnt[1].y);
                        UserToDevice(sectH - 0.5F * width, 0.50F * sectB,
                            out Pnt[2].x, out Pnt[2].y);
                        UserToDevice(0.5F * width, 0.50F * sectB,
                            out Pnt[3].x, out Pnt[3].y);
                        UserToDevice(0.5F * width, height - 0.5F * sectB,
                            out Pnt[4].x, out Pnt[4].y);
                        UserToDevice(-0.5F * width, height - 0.5F * sectB,
                            out Pnt[5].x, out Pnt[5].y);

                        // Cell[8] accepts two types. Type 8 gives one group of bars and type 16
                        // gives two groups joined by a slash; any other type draws nothing here.
                        if (Cell[8] != null)
                        {
                            sbyte cType = Cell[8].GetCellType();
                            if (cType == 8 || cType == 16)
                            {
                                Cell[8].SizeToStates();
                                // With a single group, the text is the count, then whatever
                                // GetSteelNo returns for the steel type, then the diameter. The
                                // two-group form repeats that pattern for each group and places
                                // "/" between them.
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}/{3}{4}{5}",
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number1,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1,
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type2),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);

                                // The anchor is the midpoint of Pnt[1] and Pnt[2], the far end of
                                // the +x leg. In the example above that is user point (0.5, 0).
                                x1 = 0.5F * (Pnt[1].x + Pnt[2].x);
                                y1 = 0.5F * (Pnt[1].y + Pnt[2].y);
                                // Each label sets its font immediately before drawing and removes
                                // it with DelFont immediately after. Every draw call below keeps
                                // this pairing.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, 0.0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                // The draw call reports the width and height of the text it drew.
                                // GetTagXY needs those sizes to place the tag next to the text.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                // Tags are added only when a column object was passed in. A null
                                // pCol still gets the label drawn.
                                if (pCol != null)
                                {
                                    // GetTagXY turns the text anchor, the text size and the
                                    // direction pair (1, 0) into a tag position. AddATag then
                                    // registers that position on the canvas view with the numeric
                                    // code shown.
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 3, x1, y1, textWidth, textHeight, 1.0f, 0.0f, out tagX, out tagY);
                                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                        tagX, tagY, 335);
                                }
                            }
                        }

                        // Cell[9] gives the label at the end of the +y leg. It accepts the same
                        // two types as Cell[8] and formats the text the same way.
                        if (Cell[9] != null)
                        {
                            sbyte cType = Cell[9].GetCellType();
                            if (cType == 8 || cType == 16)
                            {
                                Cell[9].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}/{3}{4}{5}",
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number1,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1,
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type2),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);

                                // The anchor is the midpoint of Pnt[4] and Pnt[5], the end edge of
                                // the +y leg; in the L example that is user point (0, 0.4).
                                x1 = 0.5F * (Pnt[4].x + Pnt[5].x);
                                y1 = 0.5F * (Pnt[4].y + Pnt[5].y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                if (pCol != null)
                                {
                                    // Because angle is 0, the cosine and sine passed here evaluate
                                    // to 1 and 0, the same pair the Cell[8] block passes as
                                    // literals.
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 1, x1, y1, textWidth, textHeight,
                                        (float)Math.Cos(angle * Math.PI / 180.0), (float)Math.Sin(angle * Math.PI / 180.0), out tagX, out tagY);
                                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                        tagX, tagY, 334);
                                }
                            }
                        }

                        // Cell[12] accepts type 8 or type 5, and its label is drawn without a tag
                        // even when pCol is given.
                        if (Cell[12] != null)
                        {
                            sbyte cType = Cell[12].GetCellType();
                            if (cType == 8 || cType == 5)
                            {
                                Cell[12].SizeToStates();
                                // For type 5, number1 and number2 are joined with + into the first
                                // field, and only type1 and diameter1 are used after it. With
                                // numeric counts 4 and 2, the field reads 6.
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1),
                                        TGsGlobal.WStates.Parameter.PlusSteel.diameter1);

                                // x is halfway between Pnt[0] and Pnt[4], and y lies on the -y
                                // edge at Pnt[0]. In the L example this is user point (0, -0.1),
                                // at the corner where the two legs meet.
                                x1 = 0.5F * (Pnt[0].x + Pnt[4].x);
                                y1 = Pnt[0].y;
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            }
                        }
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        // M outline: a leg along -y of length sectH, and a bar along x of length
                        // height whose +x end extends stirrup past the leg. With sectB 0.2, sectH
                        // 0.6, width 0.2, height 0.5 and stirrup 0.1, the points are (-0.1,-0.1),
                        // (-0.1,-0.5), (0.1,-0.5), (0.1,-0.1), (0.2,-0.1), (0.2,0.1), (-0.3,0.1)
                        // and (-0.3,-0.1).
                        UserToDevice(-0.5F * sectB, -0.5F * width,
                            out Pnt[0].x, out Pnt[0].y);
                        UserToDevice(-0.5F * sectB, -sectH + 0.5F * width,
                            out Pnt[1].x, out Pnt[1].y);
                        UserToDevice(0.5F * sectB, -sectH + 0.5F * width,
                            out Pnt[2].x, out Pnt[2].y);
                        UserToDevice(0.5F * sectB, -0.5F * width,
                            out Pnt[3].x, out Pnt[3].y);
                        // stirrup shifts the +x end of the bar outward. With the default 0.2, used
                        // when Cell[7] is unusable, the bar end sits 0.2 beyond the leg.
                        UserToDevice(stirrup + 0.5F * sectB, -0.5F * width,
                            out Pnt[4].x, out Pnt[4].y);
                        UserToDevice(stirrup + 0.5F * sectB, 0.5F * width,
                            out Pnt[5].x, out Pnt[5].y);
                        // -height + stirrup places the -x end so that the bar's full length is
                        // height. In the example, 0.2 - 0.5 gives -0.3.
                        UserToDevice(-height + stirrup + 0.5F * sectB, 0.50F * width,
                            out Pnt[6].x, out Pnt[6].y);
                        UserToDevice(-height + stirrup + 0.5F * sectB, -0.50F * width,
                            out Pnt[7].x, out Pnt[7].y);

                        // In the M shape, Cell[8] labels the far end of the -y leg. Its text is
                        // formatted the same way as in the L branch.
                        if (Cell[8] != null)
                        {
                            sbyte cType = Cell[8].GetCellType();
                            if (cType == 8 || cType == 16)
                            {
                                Cell[8].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}/{3}{4}{5}",
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number1,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1,
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type2),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);

                                // The anchor is the midpoint of Pnt[1] and Pnt[2], the end edge of
                                // the -y leg; in the M example that is user point (0, -0.5).
                                x1 = 0.5F * (Pnt[1].x + Pnt[2].x);
                                y1 = 0.5F * (Pnt[1].y + Pnt[2].y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                if (pCol != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 3, x1, y1, textWidth, textHeight,
                                        (float)Math.Cos(angle * Math.PI / 180.0), (float)Math.Sin(angle * Math.PI / 180.0), out tagX, out tagY);
                                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                        tagX, tagY, 334);
                                }
                            }
                        }

                        // Cell[9] labels the -x end of the bar. Its text is drawn rotated 90
                        // degrees, so it runs along that end edge.
                        if (Cell[9] != null)
                        {
                            sbyte cType = Cell[9].GetCellType();
                            if (cType == 8 || cType == 16)
                            {
                                Cell[9].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}/{3}{4}{5}",
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number1,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1,
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type2),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);

                                // The midpoint of Pnt[6] and Pnt[7] gives user point (-0.3, 0) in
                                // the M example.
                                x1 = 0.5F * (Pnt[6].x + Pnt[7].x);
                                y1 = 0.5F * (Pnt[6].y + Pnt[7].y);
                                // The font angle is the literal 90 rather than angle, and the tag
                                // direction below uses the cosine and sine of half pi to match it.
                                // In float that pair is about (0, 1).
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, 90.0F, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                if (pCol != null)
                                {
                                    // Both the text size and the quarter-turn direction are
                                    // passed, so GetTagXY positions this tag for vertical text.
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 1, x1, y1, textWidth, textHeight,
                                        (float)Math.Cos(0.5F * Math.PI), (float)Math.Sin(0.5F * Math.PI), out tagX, out tagY);
                                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                        tagX, tagY, 335);
                                }
                            }
                        }

                        // Cell[12] again accepts type 8 or type 5 and gets no tag.
                        if (Cell[12] != null)
                        {
                            sbyte cType = Cell[12].GetCellType();
                            if (cType == 8 || cType == 5)
                            {
                                Cell[12].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1),
                                        TGsGlobal.WStates.Parameter.PlusSteel.diameter1);

                                // x comes from the -y leg's end points and y from the bar's +y
                                // edge: Pnt[6].y and Pnt[5].y are both at +0.5 width. In the M
                                // example the anchor is user point (0, 0.1), above where the leg
                                // meets the bar.
                                x1 = 0.5F * (Pnt[1].x + Pnt[2].x);
                                y1 = 0.5F * (Pnt[6].y + Pnt[5].y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            }
                        }
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        // N outline: a stem along y of length sectH that starts steelCover below
                        // the bar, and a bar along x of length height. With sectB 0.2, sectH 0.6,
                        // width 0.2, height 0.5, steelCover 0.1 and stirrup 0.1, the stem runs
                        // from y -0.2 to 0.4 and the bar from x -0.3 to 0.2.
                        UserToDevice(-0.5F * sectB, -0.5F * width,
                            out Pnt[0].x, out Pnt[0].y);
                        // steelCover sets how far the stem reaches past the bar's -y edge. In the
                        // example, -0.1 - 0.1 gives -0.2 for Pnt[1] and Pnt[2].
                        UserToDevice(-0.5F * sectB, -steelCover - 0.5F * width,
                            out Pnt[1].x, out Pnt[1].y);
                        UserToDevice(0.5F * sectB, -steelCover - 0.5F * width,
                            out Pnt[2].x, out Pnt[2].y);
                        UserToDevice(0.5F * sectB, -0.5F * width,
                            out Pnt[3].x, out Pnt[3].y);
                        // Pnt[4] to Pnt[6] trace the bar's +x end, which reaches stirrup beyond
                        // the stem: x is 0.2 in the example.
                        UserToDevice(stirrup + 0.5F * sectB, -0.5F * width,
                            out Pnt[4].x, out Pnt[4].y);
                        UserToDevice(stirrup + 0.5F * sectB, 0.5F * width,
                            out Pnt[5].x, out Pnt[5].y);
                        UserToDevice(0.5F * sectB, 0.5F * width,
                            out Pnt[6].x, out Pnt[6].y);
                        // The stem's +y end is at sectH - steelCover - 0.5 width, so the stem's
                        // total length is sectH. In the example, 0.6 - 0.1 - 0.1 gives 0.4.
                        UserToDevice(0.5F * sectB, sectH - steelCover - 0.5F * width,
                            out Pnt[7].x, out Pnt[7].y);
                        UserToDevice(-0.5F * sectB, sectH - steelCover - 0.5F * width,
                            out Pnt[8].x, out Pnt[8].y);
                        UserToDevice(-0.5F * sectB, 0.5F * width,
                            out Pnt[9].x, out Pnt[9].y);
                        // The bar's -x end is at stirrup + 0.5 sectB - height, which is -0.3 in
                        // the example. This keeps the bar's full length at height.
                        UserToDevice(-height + stirrup + 0.5F * sectB, 0.50F * width,
                            out Pnt[10].x, out Pnt[10].y);
                        UserToDevice(-height + stirrup + 0.5F * sectB, -0.50F * width,
                            out Pnt[11].x, out Pnt[11].y);


                        // In the N shape, Cell[8] is anchored at a corner, not at an edge
                        // midpoint.
                        if (Cell[8] != null)
                        {
                            sbyte cType = Cell[8].GetCellType();
                            if (cType == 8 || cType == 16)
                            {
                                Cell[8].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}/{3}{4}{5}",
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number1,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1,
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type2),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);

                                // The anchor is Pnt[2] itself, the +x corner at the stem's -y end.
                                // In the example that is user point (0.1, -0.2).
                                x1 = Pnt[2].x;
                                y1 = Pnt[2].y;
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                // DrawOnDLeft is used here and nowhere else in the method, so only
                                // this label uses that anchoring variant.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                if (pCol != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 3, x1, y1, textWidth, textHeight,
                                        (float)Math.Cos(angle * Math.PI / 180.0), (float)Math.Sin(angle * Math.PI / 180.0), out tagX, out tagY);
                                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                        tagX, tagY, 334);
                                }
                            }
                        }

                        // Cell[9] labels the bar's -x end with vertical text, as in the M shape.
                        if (Cell[9] != null)
                        {
                            sbyte cType = Cell[9].GetCellType();
                            if (cType == 8 || cType == 16)
                            {
                                Cell[9].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}/{3}{4}{5}",
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number1,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1,
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type2),
                                        TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);

                                // The midpoint of Pnt[10] and Pnt[11] is user point (-0.3, 0) in
                                // the N example.
                                x1 = 0.5F * (Pnt[10].x + Pnt[11].x);
                                y1 = 0.5F * (Pnt[10].y + Pnt[11].y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, 90.0F, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                if (pCol != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 1, x1, y1, textWidth, textHeight,
                                        (float)Math.Cos(0.5F * Math.PI), (float)Math.Sin(0.5F * Math.PI), out tagX, out tagY);
                                    pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                        tagX, tagY, 335);
                                }
                            }
                        }

                        // Cell[12] accepts type 8 or type 5 and is drawn without a tag, at the
                        // centre of the crossing.
                        if (Cell[12] != null)
                        {
                            sbyte cType = Cell[12].GetCellType();
                            if (cType == 8 || cType == 5)
                            {
                                Cell[12].SizeToStates();
                                if (cType == 8)
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.Steel.number,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                        TGsGlobal.WStates.Parameter.Steel.diameter);
                                else
                                    steelExpr = string.Format("{0}{1}{2}",
                                        TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1),
                                        TGsGlobal.WStates.Parameter.PlusSteel.diameter1);

                                // x is halfway across the stem (Pnt[0] and Pnt[3]), and y is
                                // halfway across the bar (Pnt[6] at +0.5 width and Pnt[3] at -0.5
                                // width). In the example this gives user point (0, 0).
                                x1 = 0.5F * (Pnt[0].x + Pnt[3].x);
                                y1 = 0.5F * (Pnt[6].y + Pnt[3].y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                    TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                                // DrawOnMMiddle is used only for this centred label, and its size
                                // outputs are not used afterwards.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnMMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            }
                        }
                    }
                }
                else if (TGsGlobal.WStates.Parameter.MyString.str != "J" &&
                    TGsGlobal.WStates.Parameter.MyString.str != "K" &&
                    TGsGlobal.WStates.Parameter.MyString.str != "KK")
                {
                    // Any other outline string needs only Cell[4]. If Cell[4] is missing or not
                    // type 7, nothing is drawn, but unlike the L, M and N case the method still
                    // reaches DelReactorInform.
                    if (Cell[4] != null && Cell[4].GetCellType() == 7)
                    {
                        Cell[4].SizeToStates();
                        sectB = TGsGlobal.WStates.Parameter.WSect.b * 0.001F;
                        sectH = TGsGlobal.WStates.Parameter.WSect.h * 0.001F;

                        // A rectangle centred on the origin. Pnt[0] is the +x,+y corner and the
                        // points go round to Pnt[3], the +x,-y corner; with sectB 0.4 and sectH
                        // 0.6 they are (0.2,0.3), (-0.2,0.3), (-0.2,-0.3) and (0.2,-0.3).
                        UserToDevice(0.5F * sectB, 0.5F * sectH,
                            out Pnt[0].x, out Pnt[0].y);
                        UserToDevice(-0.5F * sectB, 0.5F * sectH,
                            out Pnt[1].x, out Pnt[1].y);
                        UserToDevice(-0.5F * sectB, -0.5F * sectH,
                            out Pnt[2].x, out Pnt[2].y);
                        UserToDevice(0.5F * sectB, -0.5F * sectH,
                            out Pnt[3].x, out Pnt[3].y);

                        // Here Cell[9] must be exactly type 8, so a two-group value is not drawn
                        // in this branch.
                        if (Cell[9] != null && Cell[9].GetCellType() == 8)
                        {
                            Cell[9].SizeToStates();
                            steelExpr = string.Format("{0}{1}{2}",
                                TGsGlobal.WStates.Parameter.Steel.number,
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                TGsGlobal.WStates.Parameter.Steel.diameter);

                            // The anchor is the midpoint of the +y edge, Pnt[0] to Pnt[1]; in the
                            // example that is user point (0, 0.3).
                            x1 = 0.5F * (Pnt[0].x + Pnt[1].x);
                            y1 = 0.5F * (Pnt[0].y + Pnt[1].y);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                TGsGlobal.WStates.ShowFont.colAs, angle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                            if (pCol != null)
                            {
                                TGsGlobal.States.GraphGroup.GetTagXY(2, 1, x1, y1, textWidth, textHeight,
                                    (float)Math.Cos(angle * Math.PI / 180.0), (float)Math.Sin(angle * Math.PI / 180.0), out tagX, out tagY);
                                pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                    tagX, tagY, 334);
                            }
                        }

                        // Cell[10] is read only in this branch, and like Cell[9] here it must be
                        // type 8.
                        if (Cell[10] != null && Cell[10].GetCellType() == 8)
                        {
                            Cell[10].SizeToStates();
                            steelExpr = string.Format("{0}{1}{2}",
                                TGsGlobal.WStates.Parameter.Steel.number,
                                TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type),
                                TGsGlobal.WStates.Parameter.Steel.diameter);

                            // The anchor is the midpoint of the -x edge, Pnt[1] to Pnt[2]; in the
                            // example that is user point (-0.2, 0). The text is drawn at 90
                            // degrees so it runs along that edge.
                            x1 = 0.5F * (Pnt[2].x + Pnt[1].x);
                            y1 = 0.5F * (Pnt[2].y + Pnt[1].y);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0,
                                TGsGlobal.WStates.ShowFont.colAs, 90.0F, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1, y1, steelExpr, out textWidth, out textHeight, 256);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                            if (pCol != null)
                            {
                                TGsGlobal.States.GraphGroup.GetTagXY(2, 1, x1, y1, textWidth, textHeight,
                                    (float)Math.Cos(0.5F * Math.PI), (float)Math.Sin(0.5F * Math.PI), out tagX, out tagY);
                                pCol.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView,
                                    tagX, tagY, 335);
                            }
                        }
                    }
                }
            }

            // Runs after every branch, including when Cell[3] is unusable or the string is J, K or
            // KK. Only the early return in the L, M and N section check skips it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelReactorInform();
        }
    }
}
