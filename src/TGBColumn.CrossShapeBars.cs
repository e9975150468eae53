/*
 * Draws the cross-section of a cross-shaped column: its longitudinal bars as filled donuts and its
 * stirrups and cross-ties as density lines. The outline is built from two rectangles that cross
 * each other. The Cell[4] section spans the y axis and the Cell[5] section, turned a quarter turn,
 * spans the x axis. Their 12 outline points are computed in user units and converted to device
 * units, and every bar and line is then placed from those points. Each cell's values are read
 * through the shared TGsGlobal.WStates.Parameter block, so every read follows a SizeToStates call
 * on the cell being read. When bDrawACol is false, no bars are drawn and only the scaled density
 * view is produced through DrawColCJDensity.
 */
using System;
using System.Windows.Forms;
using GsNetTools;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGBColumn
    {
	    /// <summary>
	    /// Output depends on bDrawACol. With true, it draws bars and stirrups on the 柱纵筋 and 柱钢筋
	    /// layers using DrawColDensity. With false, it draws only stirrups through
	    /// DrawColCJDensity, shifted by m_fDensityDeltX/m_fDensityDeltY, at a size reduced by
	    /// fCJRatio. Nothing is drawn unless Cell[3] is type 2 and Cell[4] and Cell[5] are both
	    /// type 7.
	    /// </summary>
	    public void ShowXDensity(bool bDrawACol)
	    {
            // The bar layer is set here for the corner bars. The row-bar loops further down switch
            // between this layer and 柱钢筋 on every pass.
            if (bDrawACol == true)
            {
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            }
            
            // Scales the cover inset and the second-row offset V. With fCJRatio = 2, both become
            // half size in the density-only view.
            float proportion = 1f;
            if (bDrawACol == false)
            {
                proportion = 1f / TGsGlobal.WStates.ShowParameter.fCJRatio;
            }

            // Holds the 12 outline points of the cross, numbered around the perimeter. Index 0, 3,
            // 6 and 9 are the inner corners where the two rectangles meet. The rest are the outer
            // corners of the rectangles.
            TCoord[] Coord = new TCoord[12];
            // Scratch polygon passed to the density drawers. Only the first 2 entries are
            // meaningful when count 2 is passed in the row loops.
            TCoord[] lineCoord = new TCoord[4];
            float UserX, UserY, DeviceX, DeviceY, userX1, userY1, userX2, userY2, temp2, temp3, V, U;
            short i;
            // Extra shift added to the density-view offset for row ties. It goes on the x offset
            // for Cell[10] rows and on the y offset for Cell[11] rows, so ties do not land on the
            // hoops.
            float rowDensityOffset = 0.17500001f;
            // These four values are the stirrup defaults. They are sent to SetDensityInform only
            // when m_chQuantWin is 1, and then only the fields whose cell is type 9 are
            // overwritten.
            sbyte typex = 3;
            sbyte desex = 8;
            short intervalx = 100;
            short IntervalEbvalx = 200;
            sbyte[] typei = new sbyte[12];
            sbyte[] desi = new sbyte[12];
            // Default bar type 3 and diameter 14 for all 12 outline bars. These stay in effect
            // when m_chQuantWin is not 1 or the matching cell is missing or of another type.
            for (i = 0; i < 12; i++)
            {
                typei[i] = 3;
                desi[i] = 14;
            }
            // Per-bar type and diameter are taken from the cells only in this window mode.
            // Otherwise every bar keeps the defaults above.
            if (1 == TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin)
            {
                // A Cell[12] of type 8 supplies the bars at the four inner corners, indices 0, 3,
                // 6 and 9.
                if (null != Cell[12] && 8 == Cell[12].GetCellType())
                {
                    // SizeToStates loads the cell into the shared Parameter block. The Steel
                    // fields must be read after it and before any other cell's SizeToStates
                    // overwrites them.
                    Cell[12].SizeToStates();
                    typei[0] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[0] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[3] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[3] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[6] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[6] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[9] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[9] = TGsGlobal.WStates.Parameter.Steel.diameter;

                }
                // Cell[8] covers the outer corners of the Cell[4] rectangle, indices 1, 2, 7 and
                // 8. Type 8 is a single bar row read from Steel.
                if (null != Cell[8] && 8 == Cell[8].GetCellType())
                {
                    Cell[8].SizeToStates();
                    typei[1] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[1] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[2] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[2] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[7] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[7] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[8] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[8] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (null != Cell[8] && 16 == Cell[8].GetCellType())
                {
                    Cell[8].SizeToStates();
                    typei[1] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[1] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    typei[2] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[2] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    typei[7] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[7] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    typei[8] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[8] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
                // Cell[9] plays the same part for the outer corners of the Cell[5] rectangle,
                // indices 4, 5, 10 and 11.
                if (null != Cell[9] && 8 == Cell[9].GetCellType())
                {
                    Cell[9].SizeToStates();
                    typei[4] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[4] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[5] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[5] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[10] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[10] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    typei[11] = TGsGlobal.WStates.Parameter.Steel.type;
                    desi[11] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (null != Cell[9] && 16 == Cell[9].GetCellType())
                {
                    Cell[9].SizeToStates();
                    typei[4] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[4] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    typei[5] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[5] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    typei[10] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[10] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    typei[11] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    desi[11] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
            }
            // Requires the column cell (type 2) and both rectangle sections (type 7). The whole
            // drawing is skipped otherwise, though the layer and bar types above may already have
            // been set.
            if (null != Cell[3] && 2 == Cell[3].GetCellType() && null != Cell[4] && 7 == Cell[4].GetCellType() && null != Cell[5] && 7 == Cell[5].GetCellType())
            {
                // This is the inset from the concrete face to the bar centre line: half the bar
                // width plus the stirrup width plus cover. It is converted by 0.00001, the canvas
                // proportion, scaler and proportion, and subtracted twice from each section size.
                temp2 = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 0.00001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler* proportion;
                // Clearance in device units kept at both ends of an arm edge when spacing row
                // bars. It is not scaled by proportion.
                U = 0.001f;
                // Gap between the first and second bar rows in device units. It is applied after
                // conversion, so it scales with the canvas proportion and the density view ratio.
                V = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * proportion;
                // Donut outer size taken from the column bar width. Every Donut call here uses
                // inner size 0, which gives a filled dot.
                float size = 0.000005f * TGsGlobal.WStates.ShowParameter.chColSteelWide;

                // b and h of the Cell[4] section, converted by 0.001 and reduced by the inset.
                // userX1 is the x extent and userY1 the y extent of the rectangle along the y
                // axis.
                Cell[4].SizeToStates();
                userX1 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2f * temp2;
                userY1 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2f * temp2;
                // The Cell[5] section is laid across the x axis. Its b (userX2) becomes the y
                // extent and its h (userY2) the x extent. userX2 and userY2 are reused later as
                // scratch points, so the sizes are lost after this block.
                Cell[5].SizeToStates();
                userX2 = 0.001f * TGsGlobal.WStates.Parameter.WSect.b - 2f * temp2;
                userY2 = 0.001f * TGsGlobal.WStates.Parameter.WSect.h - 2 * temp2;
                // For example, with temp2 = 0.03, Cell[4] at b 400 / h 800 and Cell[5] at b 400 /
                // h 800: userX1 = userX2 = 0.34 and userY1 = userY2 = 0.74. Then Coord[0] =
                // (-0.17,-0.17), Coord[1] = (-0.17,-0.37), Coord[4] = (0.37,-0.17).
                Coord[0].x = -0.5f * userX1;
                Coord[0].y = -0.5f * userX2;
                Coord[1].x = -0.5f * userX1;
                Coord[1].y = -0.5f * userY1;
                Coord[2].x = 0.5f * userX1;
                Coord[2].y = -0.5f * userY1;
                Coord[3].x = 0.5f * userX1;
                Coord[3].y = -0.5f * userX2;
                Coord[4].x = 0.5f * userY2;
                Coord[4].y = -0.5f * userX2;
                Coord[5].x = 0.5f * userY2;
                Coord[5].y = 0.5f * userX2;
                Coord[6].x = 0.5f * userX1;
                Coord[6].y = 0.5f * userX2;
                Coord[7].x = 0.5f * userX1;
                Coord[7].y = 0.5f * userY1;
                Coord[8].x = -0.5f * userX1;
                Coord[8].y = 0.5f * userY1;
                Coord[9].x = -0.5f * userX1;
                Coord[9].y = 0.5f * userX2;
                Coord[10].x = -0.5f * userY2;
                Coord[10].y = 0.5f * userX2;
                Coord[11].x = -0.5f * userY2;
                Coord[11].y = -0.5f * userX2;
                // temp2 and temp3 now serve as a unit direction (1, 0). Second-row and row-tie
                // offsets are built from them: V*temp2 moves along one axis, and V*temp3 adds
                // nothing on the other.
                temp2 = 1f;
                temp3 = 0f;
                // Every later offset (V, U, size) is applied in device units. The conversion must
                // come before them.
                for (i = 0; i < 12; i++)
                {
                    UserToDevice(Coord[i].x, Coord[i].y, out DeviceX, out DeviceY);
                    Coord[i].x = DeviceX;
                    Coord[i].y = DeviceY;
                }
                // One bar at each of the 12 outline points, using the type and diameter collected
                // per index above.
                if (bDrawACol == true)
                {
                    for (i = 0; i < 12; i++)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[i], desi[i]);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, Coord[i].x, Coord[i].y, false);
                    }
                }

                // Cell[8] is reloaded because the Parameter block now holds whatever cell was read
                // last.
                if (null != Cell[8])
                {
                    if (8 == Cell[8].GetCellType())
                    {
                        Cell[8].SizeToStates();
                        // A count of 3 on a face adds one bar at the midpoint between the two
                        // corner bars. This is done on both short faces of the Cell[4] rectangle,
                        // between points 1–2 and 7–8.
                        if (3 == TGsGlobal.WStates.Parameter.Steel.number)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[1], desi[1]);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[1].x + Coord[2].x), 0.5f * (Coord[1].y + Coord[2].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[7].x + Coord[8].x), 0.5f * (Coord[7].y + Coord[8].y), false);
                            }
                        }
                    }
                    // Two-row layout. Each end face gets a second row offset by V in device y. The
                    // offset is +V next to points 1–2 and −V next to points 7–8, so both second
                    // rows are shifted in opposite senses of device y.
                    if (16 == Cell[8].GetCellType())
                    {
                        Cell[8].SizeToStates();
                        // DeviceX and DeviceY no longer hold a converted point. They are scratch
                        // for the second-row bar beside Coord[1].
                        DeviceX = Coord[1].x - V * temp3;
                        DeviceY = Coord[1].y + V * temp2;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, DeviceX, DeviceY, false);
                        }
                        // userX2 and userY2 now hold the second-row bar beside Coord[2]. The
                        // midpoint of the two scratch points gives the middle bar of the second
                        // row.
                        userX2 = Coord[2].x - V * temp3;
                        userY2 = Coord[2].y + V * temp2;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, userX2, userY2, false);
                        }
                        // number1 = 3 adds a middle bar on the first row at the face midpoint, in
                        // type1/diameter1.
                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[1].x + Coord[2].x), 0.5f * (Coord[1].y + Coord[2].y), false);
                            }
                        }
                        // number2 = 3 adds a middle bar on the second row, between the two
                        // second-row bars just placed.
                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number2)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (DeviceX + userX2), 0.5f * (DeviceY + userY2), false);
                            }
                        }
                        // The same two rows for the opposite face at points 7–8, with the V offset
                        // reversed.
                        DeviceX = Coord[7].x + V * temp3;
                        DeviceY = Coord[7].y - V * temp2;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, DeviceX, DeviceY, false);
                        }
                        userX2 = Coord[8].x + V * temp3;
                        userY2 = Coord[8].y - V * temp2;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, userX2, userY2, false);
                        }

                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[7].x + Coord[8].x), 0.5f * (Coord[7].y + Coord[8].y), false);
                            }
                        }
                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number2)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (DeviceX + userX2), 0.5f * (DeviceY + userY2), false);
                            }
                        }
                    }
                }

                // The same pattern as Cell[8], for the end faces of the Cell[5] rectangle: points
                // 10–11 and 4–5.
                if (null != Cell[9])
                {
                    if (8 == Cell[9].GetCellType())
                    {
                        Cell[9].SizeToStates();
                        if (3 == TGsGlobal.WStates.Parameter.Steel.number)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[4], desi[4]);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[10].x + Coord[11].x), 0.5f * (Coord[10].y + Coord[11].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[4].x + Coord[5].x), 0.5f * (Coord[4].y + Coord[5].y), false);
                            }
                        }
                    }

                    if (16 == Cell[9].GetCellType())
                    {
                        Cell[9].SizeToStates();
                        // Here the second row is shifted along device x, by +V from points 10–11
                        // and −V from points 4–5, because these faces lie across the x axis.
                        DeviceX = Coord[10].x + V * temp2;
                        DeviceY = Coord[10].y + V * temp3;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, DeviceX, DeviceY, false);
                        }
                        userX2 = Coord[11].x + V * temp2;
                        userY2 = Coord[11].y + V * temp3;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, userX2, userY2, false);
                        }

                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[10].x + Coord[11].x), 0.5f * (Coord[10].y + Coord[11].y), false);
                            }
                        }
                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number2)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (DeviceX + userX2), 0.5f * (DeviceY + userY2), false);
                            }
                        }


                        // Opposite end face at points 4–5, with the offset reversed.
                        DeviceX = Coord[4].x - V * temp2;
                        DeviceY = Coord[4].y - V * temp3;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, DeviceX, DeviceY, false);
                        }
                        userX2 = Coord[5].x - V * temp2;
                        userY2 = Coord[5].y - V * temp3;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, userX2, userY2, false);
                        }
                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number1)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (Coord[5].x + Coord[4].x), 0.5f * (Coord[5].y + Coord[4].y), false);
                            }
                        }
                        if (3 == TGsGlobal.WStates.Parameter.TwoRowSteel.number2)
                        {
                            if (true == bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, 0.5f * (DeviceX + userX2), 0.5f * (DeviceY + userY2), false);
                            }
                        }
                    }
                }

                // Stirrup type, diameter and spacing come from Cell[16]. A second spacing comes
                // from Cell[15]. Cell[15] replaces only the second interval, so the first three
                // values keep Cell[16]'s or the defaults.
                if (1 == TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin)
                {
                    if (null != Cell[16] && 9 == Cell[16].GetCellType())
                    {
                        Cell[16].SizeToStates();
                        typex = TGsGlobal.WStates.Parameter.Density.type;
                        desex = TGsGlobal.WStates.Parameter.Density.diameter;
                        intervalx = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                    if (null != Cell[15] && 9 == Cell[15].GetCellType())
                    {
                        Cell[15].SizeToStates();
                        IntervalEbvalx = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                    // Pushes the chosen stirrup values to the canvas before the hoops are drawn.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(typex, desex, intervalx, IntervalEbvalx);
                }

                // Closed hoop around the Cell[4] rectangle, tracing its outer corners 1, 2, 7 and
                // 8 in order around the perimeter.
                lineCoord[0].x = Coord[1].x;
                lineCoord[0].y = Coord[1].y;
                lineCoord[1].x = Coord[2].x;
                lineCoord[1].y = Coord[2].y;
                lineCoord[2].x = Coord[7].x;
                lineCoord[2].y = Coord[7].y;
                lineCoord[3].x = Coord[8].x;
                lineCoord[3].y = Coord[8].y;
                // The stirrup layer stays assigned for the second hoop, which does not set it
                // again.
                if (bDrawACol == true)
                {
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                    DrawColDensity(lineCoord, 4, false, 1f);
                }
                else
                {
                    // Density view: the hoop is drawn shifted by the column's own
                    // m_fDensityDeltX/m_fDensityDeltY.
                    DrawColCJDensity(lineCoord, 4, m_fDensityDeltX, m_fDensityDeltY);
                }
                

                // Second hoop around the Cell[5] rectangle, through corners 10, 11, 4 and 5 in
                // perimeter order.
                lineCoord[0].x = Coord[10].x;
                lineCoord[0].y = Coord[10].y;
                lineCoord[1].x = Coord[11].x;
                lineCoord[1].y = Coord[11].y;
                lineCoord[2].x = Coord[4].x;
                lineCoord[2].y = Coord[4].y;
                lineCoord[3].x = Coord[5].x;
                lineCoord[3].y = Coord[5].y;
                if (bDrawACol == true)
                {
                    DrawColDensity(lineCoord, 4, false, 1f);
                }
                else
                {
                    DrawColCJDensity(lineCoord, 4, m_fDensityDeltX, m_fDensityDeltY);
                }

                // Cell[10] of type 19 adds evenly spaced bar rows across both arms of the Cell[4]
                // rectangle. Each row is two bars joined by a tie.
                if (null != Cell[10] && 19 == Cell[10].GetCellType())
                {
                    Cell[10].SizeToStates();
                    // Row count read from Cell[10]. The same count is used for both arms, the one
                    // nearer points 1–2 and the one nearer points 7–8.
                    sbyte temp6 = TGsGlobal.WStates.Parameter.RowSteel.row;
                    // The tie runs between the midpoint of points 0–1 and the midpoint of points
                    // 3–2. That is a line across the arm, halfway between the inner corner and the
                    // end face.
                    DeviceX = 0.5f * (Coord[0].x + Coord[1].x);
                    DeviceY = 0.5f * (Coord[0].y + Coord[1].y);
                    userX2 = 0.5f * (Coord[3].x + Coord[2].x);
                    userY2 = 0.5f * (Coord[3].y + Coord[2].y);
                    // Spacing equals the edge length from point 0 to point 1, less the clearance U
                    // at each end, divided by rows + 1. For example, length 0.2 and 3 rows give
                    // (0.2 − 0.002) / 4 = 0.0495.
                    float jgfz = ((float)System.Math.Sqrt((Coord[0].x - Coord[1].x) * (Coord[0].x - Coord[1].x) + (Coord[0].y - Coord[1].y) * (Coord[0].y - Coord[1].y)) - 2f * U) / (temp6 + 1);
                    UserX = (-jgfz) * temp3;
                    UserY = jgfz * temp2;
                    // Moves the start back by (rows − 1)/2 spacings so the rows are centred on the
                    // midpoint line. With 3 rows the offsets are −0.0495, 0 and +0.0495. With 2
                    // rows they are ±half a spacing. With 0 rows the loop does not run.
                    DeviceX -= (temp6 - 1) / 2f * UserX;
                    DeviceY -= (temp6 - 1) / 2f * UserY;
                    userX2 -= (temp6 - 1) / 2f * UserX;
                    userY2 -= (temp6 - 1) / 2f * UserY;
                    for (i = 0; i < temp6; i++)
                    {
                        lineCoord[0].x = DeviceX + i * UserX;
                        lineCoord[0].y = DeviceY + i * UserY;
                        lineCoord[1].x = userX2 + i * UserX;
                        lineCoord[1].y = userY2 + i * UserY;
                        if (true == bDrawACol)
                        {
                            // Row bars use the first corner bar's type with a fixed diameter of
                            // 12, not the diameters collected above.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[0].x, lineCoord[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[1].x, lineCoord[1].y, false);
                        }
                        if (bDrawACol == true)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(lineCoord, 2, false, 1f);
                        }
                        else
                        {
                            // A two-point tie in the density view, shifted by the extra row offset
                            // on x.
                            DrawColCJDensity(lineCoord, 2, m_fDensityDeltX + rowDensityOffset, m_fDensityDeltY);
                        }
                        
                    }
                    // Repeats the rows for the opposite arm. The tie runs from the midpoint of
                    // points 6–7 to the midpoint of points 8–9, and its spacing is taken from the
                    // edge between points 6 and 7.
                    DeviceX = 0.5f * (Coord[6].x + Coord[7].x);
                    DeviceY = 0.5f * (Coord[6].y + Coord[7].y);
                    userX2 = 0.5f * (Coord[8].x + Coord[9].x);
                    userY2 = 0.5f * (Coord[8].y + Coord[9].y);
                    jgfz = ((float)System.Math.Sqrt((Coord[6].x - Coord[7].x) * (Coord[6].x - Coord[7].x) + (Coord[6].y - Coord[7].y) * (Coord[6].y - Coord[7].y)) - 2f * U) / (temp6 + 1);
                    UserX = (-jgfz) * temp3;
                    UserY = jgfz * temp2;
                    DeviceX -= (temp6 - 1) / 2f * UserX;
                    DeviceY -= (temp6 - 1) / 2f * UserY;
                    userX2 -= (temp6 - 1) / 2f * UserX;
                    userY2 -= (temp6 - 1) / 2f * UserY;
                    for (i = 0; i < temp6; i++)
                    {
                        lineCoord[0].x = DeviceX + i * UserX;
                        lineCoord[0].y = DeviceY + i * UserY;
                        lineCoord[1].x = userX2 + i * UserX;
                        lineCoord[1].y = userY2 + i * UserY;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[0].x, lineCoord[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[1].x, lineCoord[1].y, false);
                        }
                        if (bDrawACol == true)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(lineCoord, 2, false, 1f);
                        }
                        else
                        {
                            DrawColCJDensity(lineCoord, 2, m_fDensityDeltX + rowDensityOffset, m_fDensityDeltY);
                        }
                       
                    }
                }
                // Cell[11] of type 19 adds rows across the two arms of the Cell[5] rectangle,
                // using its own row count.
                if (null != Cell[11] && 19 == Cell[11].GetCellType())
                {
                    Cell[11].SizeToStates();
                    sbyte rowCount = TGsGlobal.WStates.Parameter.RowSteel.row;
                    // Here the tie is vertical. It joins the midpoint of points 3–4 to the
                    // midpoint of points 6–5, and the spacing comes from the edge between points 3
                    // and 4.
                    DeviceX = 0.5f * (Coord[3].x + Coord[4].x);
                    DeviceY = 0.5f * (Coord[3].y + Coord[4].y);
                    userX2 = 0.5f * (Coord[6].x + Coord[5].x);
                    userY2 = 0.5f * (Coord[6].y + Coord[5].y);
                    float jgfz = ((float)System.Math.Sqrt((Coord[3].x - Coord[4].x) * (Coord[3].x - Coord[4].x) + (Coord[3].y - Coord[4].y) * (Coord[3].y - Coord[4].y)) - 2f * U) / (rowCount + 1);
                    // Rows now step along device x, since temp2 is 1 and temp3 is 0. This is the
                    // reverse of the Cell[10] rows, which step along y.
                    UserX = jgfz * temp2;
                    UserY = jgfz * temp3;
                    DeviceX -= (rowCount - 1) / 2f * UserX;
                    DeviceY -= (rowCount - 1) / 2f * UserY;
                    userX2 -= (rowCount - 1) / 2f * UserX;
                    userY2 -= (rowCount - 1) / 2f * UserY;
                    for (i = 0; i < rowCount; i++)
                    {
                        lineCoord[0].x = DeviceX + i * UserX;
                        lineCoord[0].y = DeviceY + i * UserY;
                        lineCoord[1].x = userX2 + i * UserX;
                        lineCoord[1].y = userY2 + i * UserY;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[0].x, lineCoord[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[1].x, lineCoord[1].y, false);
                        }
                        if (bDrawACol == true)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(lineCoord, 2, false, 1f);
                        }
                        else
                        {
                            // For these ties the extra density-view offset is added to the y shift
                            // instead of the x shift.
                            DrawColCJDensity(lineCoord, 2, m_fDensityDeltX, m_fDensityDeltY + rowDensityOffset);
                        }
                        
                    }
                    // Rows for the opposite arm, with ties from the midpoint of points 9–10 to the
                    // midpoint of points 11–0.
                    DeviceX = 0.5f * (Coord[9].x + Coord[10].x);
                    DeviceY = 0.5f * (Coord[9].y + Coord[10].y);
                    userX2 = 0.5f * (Coord[11].x + Coord[0].x);
                    userY2 = 0.5f * (Coord[11].y + Coord[0].y);
                    jgfz = ((float)System.Math.Sqrt((Coord[9].x - Coord[10].x) * (Coord[9].x - Coord[10].x) + (Coord[9].y - Coord[10].y) * (Coord[9].y - Coord[10].y)) - 2f * U) / (rowCount + 1);
                    UserX = jgfz * temp2;
                    UserY = jgfz * temp3;
                    DeviceX -= (rowCount - 1) / 2f * UserX;
                    DeviceY -= (rowCount - 1) / 2f * UserY;
                    userX2 -= (rowCount - 1) / 2f * UserX;
                    userY2 -= (rowCount - 1) / 2f * UserY;
                    for (i = 0; i < rowCount; i++)
                    {
                        lineCoord[0].x = DeviceX + i * UserX;
                        lineCoord[0].y = DeviceY + i * UserY;
                        lineCoord[1].x = userX2 + i * UserX;
                        lineCoord[1].y = userY2 + i * UserY;
                        if (true == bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typei[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[0].x, lineCoord[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, size, lineCoord[1].x, lineCoord[1].y, false);
                        }
                        if (bDrawACol == true)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(lineCoord, 2, false, 1f);
                        }
                        else
                        {
                            DrawColCJDensity(lineCoord, 2, m_fDensityDeltX, m_fDensityDeltY + rowDensityOffset);
                        }
                       
                    }
                }
            }
	    }
    }
}
