/*
 * Draws the wall group's annotation onto the shared canvas TGsGlobal.WStates.DrawWindow.CanvasWin.
 * It covers the ACol shapes with their density drawings and labels, then branch labels with leader
 * lines, then the connection strips between shapes. Each drawing kind follows the same sequence on
 * shared global state: pick a layer with AssignDwgGraphLayer, set a pen and font, draw, then
 * release them with DelPen and DelFont before the next kind. Reinforcement text is built by
 * calling SizeToStates on a cell and then reading the shared TGsGlobal.WStates.Parameter fields,
 * so that call has to come before each read. Measured text sizes are written back into AColnum and
 * branchpos, because the leader geometry that follows is computed from them.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;


namespace PrivoNia
{
    public partial class TWWall : TColumnWall
    {
        /// <summary>
        /// Runs in two modes. With pWall null it draws every live ACol entry and its label, the
        /// branch labels unless oBranchNo is -1, and finally the connection strips. With pWall set
        /// it draws only branch oBranchNo, tags pWall at that branch, and returns before the strip
        /// pass. pView is passed on to the tag calls. In batch mode the filled regions are created
        /// and given properties only when pView is non-null.
        /// </summary>
        public void ShowWallNumber(TWall pWall = null, Int16 oBranchNo = 0, Autodesk.Revit.DB.View pView = null)
        {
            Boolean bb;
            Int16 k;
            float px = 0, py = 0;
            string str, sa, sb;

            // fDeltX, fDeltY hold the far end of the underline that is drawn after each leader
            // line; px, py hold the leader's end at the text.
            float fDeltX = 0, fDeltY = 0;

            // ha and l mostly hold the current text anchor x and y. l is reused as an angle in
            // radians in the strip pass. pos and retVal_Double are reused as a leader elbow point
            // in the branch pass, and cosA, sinA as row steps there and as half-width components
            // in the strip pass.
            float ha, l, ho, lo, pos;
            float m, n, fAngle;
            // Gap between stacked text rows, read once. Every use below multiplies it by
            // CanvasWin.proportion, the same scale applied to the font height ShowFont.colnumber,
            // so row heights and gaps end up in the same drawing units.
            float tempLineOff = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            float cosA, sinA;
            int penWidth;
            Boolean isVisibled;
            Int16 sumAsNumber;
            float asRateMax;
            float retVal_Double;
            string vValue;
            int toleIndex;
            TCoord[] pAColVertex;
            // The ACol passes run only in batch mode. They are split into four loops so that each
            // drawing kind lands on its own layer with its own pen; merging the loops would mix
            // layers.
            if (pWall == null)
            {
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱阴影区");
                penWidth = 1;
                // The outline pen width defaults to 1 and takes chThickAColLine only when that
                // value is at least 1. A setting of 0 therefore still draws with width 1, while 3
                // draws with width 3.
                if (TGsGlobal.WStates.ShowParameter.chThickAColLine >= 1)
                {
                    penWidth = TGsGlobal.WStates.ShowParameter.chThickAColLine;
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, penWidth, TGsGlobal.WStates.GraphColor.ColWall);
                // Both accumulators are zeroed once before the loop, not per entry. Whatever
                // GetTotalAs leaves in them through its ref parameters carries into the next
                // entry's call, and asRateMax is what gets written as the second property.
                sumAsNumber = 0;
                asRateMax = 0;
                for (k = 0; k < numacol; k++)
                {
                    // Null slots in GBACol are skipped in every ACol loop, so numacol is the size
                    // of the index range, not a count of live entries.
                    if (GBACol[k] == null)
                    {
                        continue;
                    }
                    // The flag passed to every ACol draw call is true only when AColdc is exactly
                    // 1; any other value gives false.
                    if (AColdc[k] == 1)
                    {
                        bb = true;
                    }
                    else
                    {
                        bb = false;
                    }

                    // Tags the shapes drawn for entry k with 2001 + k, so entry 0 gets 2001 and
                    // entry 5 gets 2006. The tag stays in effect until DelReactorInform after the
                    // loop.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetReactorInform((Int16)(2001 + k));
                    // isVisibled is the inverse of the show flag: an entry whose m_pchShowGBACol
                    // value is 1 is drawn with false, and any other value gives true.
                    if (m_pchShowGBACol[k] == 1)
                    {
                        isVisibled = false;
                    }
                    else
                    {
                        isVisibled = true;
                    }
                    // Without a view no shape is drawn here and m_pFilledRegions[k] keeps its
                    // previous contents. This is why the tag step in the label pass checks pView
                    // before using that slot.
                    if (pView != null)
                    {
                        m_pFilledRegions[k] = GBACol[k].DrawACol(AColangle[k], AColx[k], AColy[k], bb, isVisibled);
                        if (m_pFilledRegions[k] != null)
                        {
                            FillShareParam(m_pFilledRegions[k], GBACol[k]);
                            // GetTotalAs returns the first property value, which the Int16 cast
                            // truncates to a whole number, so 1234.9 becomes "1234". asRateMax, as
                            // left by the same call, becomes the second property with two
                            // decimals, so 0.8567 becomes "0.86".
                            retVal_Double = GetTotalAs(k, ref sumAsNumber, ref asRateMax);
                            vValue = string.Format("{0}", (Int16)retVal_Double);
                            TGsGlobal.States.GraphGroup.ModEleProperty(m_pFilledRegions[k], "暗柱纵筋计算面积", vValue, "");
                            vValue = string.Format("{0:F2}", asRateMax);
                            TGsGlobal.States.GraphGroup.ModEleProperty(m_pFilledRegions[k], "暗柱体积配箍率", vValue, "");
                        }
                    }
                }
                // Ends the reactor tagging and releases the outline pen before the density pass
                // sets its own pen.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelReactorInform();
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙钢筋");
                // Density lines use chAColDensityWide as the pen width, unless chPolyNoWidth is 1,
                // which forces width 0.
                penWidth = TGsGlobal.WStates.ShowParameter.chAColDensityWide;
                if (TGsGlobal.WStates.ShowParameter.chPolyNoWidth == 1)
                {
                    penWidth = 0;
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, penWidth, TGsGlobal.WStates.RED);
                for (k = 0; k < numacol; k++)
                {
                    // Unlike the outline pass, the two density passes draw only entries whose show
                    // flag is 1.
                    if (GBACol[k] == null || m_pchShowGBACol[k] != 1)
                    {
                        continue;
                    }
                    if (AColdc[k] == 1)
                    {
                        bb = true;
                    }
                    else
                    {
                        bb = false;
                    }
                    GBACol[k].DrawAColDensity(AColangle[k], AColx[k], AColy[k], bb);
                }

                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱抽筋图");
                // With chCJSingleLine at 1 the pen is swapped for a width-0 one. Otherwise the
                // density pen from the previous pass, with its width, stays in use.
                if (TGsGlobal.WStates.ShowParameter.chCJSingleLine == 1)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.RED);
                }

                for (k = 0; k < numacol; k++)
                {
                    if (GBACol[k] == null || m_pchShowGBACol[k] != 1)
                    {
                        continue;
                    }
                    if (AColdc[k] == 1)
                    {
                        bb = true;
                    }
                    else
                    {
                        bb = false;
                    }
                    // The second density drawing is shifted by the per-entry offsets
                    // m_fDensityDeltXs and m_fDensityDeltYs, so it can sit apart from the shape
                    // drawn at AColx, AColy.
                    GBACol[k].DrawAColCJDensity(AColangle[k], AColx[k] + m_fDensityDeltXs[k], AColy[k] + m_fDensityDeltYs[k], bb);
                }
                // Releases the font and pen before the label pass. The label loop then sets the
                // font again for every entry.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙号");
                // Label font: fixed face name, height ShowFont.colnumber, no rotation, and a text
                // style chosen from szTextStyleName by the index chAColNoTextStyle.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chAColNoTextStyle]);
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                for (k = 0; k < numacol; k++)
                {
                    if (GBACol[k] == null)
                    {
                        continue;
                    }
                    if (AColdc[k] == 1)
                    {
                        bb = true;
                    }
                    else
                    {
                        bb = false;
                    }
                    // The label starts as the entry name. For shown entries a longitudinal bar
                    // summary read from Cell[0] is appended, in a format chosen by the cell type.
                    str = GBACol[k].GetAColName();
                    if (m_pchShowGBACol[k] == 1)
                    {
                        // For cell type 8 one bar group is appended after a leading space: count,
                        // steel mark from GetSteelNo, then diameter. A count of 12 and a diameter
                        // of 20 give " 12", the mark, then "20". The values come from
                        // Parameter.Steel, which SizeToStates is called on first to fill.
                        if (GBACol[k].Cell[0] != null && ((TCell)GBACol[k].Cell[0]).GetCellType() == 8)
                        {
                            ((TCell)GBACol[k].Cell[0]).SizeToStates();
                            sb = string.Format(" {0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                            str += sb;
                        }
                        else if (GBACol[k].Cell[0] != null && ((TCell)GBACol[k].Cell[0]).GetCellType() == 5)
                        {
                            ((TCell)GBACol[k].Cell[0]).SizeToStates();
                            // For cell type 5 two groups are read from Parameter.PlusSteel and
                            // joined with "+". The first group has a leading space and the second
                            // has none, giving name, space, group 1, "+", group 2.
                            sb = string.Format(" {0}{1}{2}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1);
                            str += sb;
                            str += "+";
                            sb = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type2), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                            str += sb;
                        }
                        else if (GBACol[k].Cell[0] != null && ((TCell)GBACol[k].Cell[0]).GetCellType() == 42)
                        {
                            ((TCell)GBACol[k].Cell[0]).SizeToStates();
                            // For cell type 42 up to ten groups are read from
                            // Parameter.PlusSteels, stopping at the first zero count; a negative
                            // count prints as its absolute value. Groups are joined with "+".
                            // Because str already holds the name, the first group also gets a "+"
                            // whenever the name is non-empty. For example: name, "+", 4, mark, 16,
                            // "+", 8, mark, 12.
                            for (toleIndex = 0; toleIndex < 10; toleIndex++)
                            {
                                if (TGsGlobal.WStates.Parameter.PlusSteels.number[toleIndex] == 0)
                                {
                                    break;
                                }
                                sb = string.Format("{0}{1}{2}", Math.Abs(TGsGlobal.WStates.Parameter.PlusSteels.number[toleIndex]), TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteels.type[toleIndex]), TGsGlobal.WStates.Parameter.PlusSteels.diameter[toleIndex]);
                                if (str.Length > 0)
                                {
                                    str += "+";
                                }
                                str += sb;
                            }
                        }
                        // A shown entry gets a stirrup row under the name. The name is therefore
                        // raised by one font height plus one line gap, scaled by proportion, and
                        // the stirrup row is drawn later at the original AColnum y.
                        ha = AColnum[k].x;
                        l = AColnum[k].y + (TGsGlobal.WStates.ShowFont.colnumber + tempLineOff) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        if (pView != null && m_pFilledRegions[k] != null)
                        {
                            // A tag is added only when a view was passed and a region was actually
                            // created for this entry. Shown entries use code 510 and the others
                            // use 500.
                            TGsGlobal.States.GraphGroup.AddATag(pView, m_pFilledRegions[k], AColnum[k].x, AColnum[k].y, 510);
                        }
                    }
                    else
                    {
                        ha = AColnum[k].x;
                        l = AColnum[k].y;
                        if (pView != null && m_pFilledRegions[k] != null)
                        {
                            TGsGlobal.States.GraphGroup.AddATag(pView, m_pFilledRegions[k], AColnum[k].x, AColnum[k].y, 500);
                        }
                    }
                    // The font is released and set again for every entry, because the stirrup row
                    // below switches to the GS_Rein style, which would otherwise carry into the
                    // next name.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chAColNoTextStyle]);
                    // DrawOnDLeft returns the drawn text's height and length into AColnum[k].h and
                    // .l. These values start the size totals that the leader corner choice below
                    // reads.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out AColnum[k].h, out AColnum[k].l, 256);

                    // The per-line record is restarted on every redraw. Slot 0 holds the name
                    // line's height and length, and m_chLineNum counts the filled slots: 1 here, 2
                    // after a stirrup row.
                    AColnum[k].m_chLineNum = 0;
                    AColnum[k].m_pfHs[AColnum[k].m_chLineNum] = AColnum[k].h;
                    AColnum[k].m_pfLs[AColnum[k].m_chLineNum] = AColnum[k].l;
                    AColnum[k].m_chLineNum++;

                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    // The stirrup row is drawn only for shown entries whose Cell[1] exists and has
                    // type 9. Its text is built from Parameter.Density after that cell's
                    // SizeToStates.
                    if (m_pchShowGBACol[k] == 1 && GBACol[k].Cell[1] != null && ((TCell)GBACol[k].Cell[1]).GetCellType() == 9)
                    {
                        ((TCell)GBACol[k].Cell[1]).SizeToStates();
                        // A non-negative Density.number means a single spec: mark, diameter, "@",
                        // interval. Diameter 8 with interval 100 gives the mark followed by
                        // "8@100". With chShow65 set, a diameter of 6 prints as 6.5.
                        if (TGsGlobal.WStates.Parameter.Density.number >= 0)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                            {
                                str = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                            }
                            else
                            {
                                str = string.Format("{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                            }
                        }
                        else
                        {
                            // A negative Density.number carries a second diameter as its absolute
                            // value. With chWallHornToDensity at 1 both specs are written in full
                            // (mark d1@i/mark d2@i); otherwise they are shortened to mark d1/d2@i.
                            // Diameter 10, number -8 and interval 150 give "10@150" and "8@150"
                            // after the marks, or "10/8" then "@150".
                            if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1)
                            {
                                // Under chShow65 the four branches amount to replacing each
                                // diameter equal to 6 by 6.5, independently of the other. A number
                                // of -6 also counts as 6, because its absolute value is what gets
                                // compared.
                                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1)
                                {
                                    if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) != 6)
                                    {
                                        str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval,
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else if (TGsGlobal.WStates.Parameter.Density.diameter != 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                    {
                                        str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval,
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                    {
                                        str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval,
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval,
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                }
                                else
                                {
                                    str = string.Format("{0}{1}@{2}/{3}{4}@{5}",
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval,
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                                }
                            }
                            else
                            {
                                // Same 6-to-6.5 substitution as above, applied to the short form
                                // in which both diameters share one mark and one interval.
                                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1)
                                {
                                    if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) != 6)
                                    {
                                        str = string.Format("{0}{1}/{2}@{3}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else if (TGsGlobal.WStates.Parameter.Density.diameter != 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                    {
                                        str = string.Format("{0}{1}/{2}@{3}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else if (TGsGlobal.WStates.Parameter.Density.diameter == 6 && Math.Abs(TGsGlobal.WStates.Parameter.Density.number) == 6)
                                    {
                                        str = string.Format("{0}{1}/{2}@{3}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("{0}{1}/{2}@{3}",
                                            TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                }
                                else
                                {
                                    str = string.Format("{0}{1}/{2}@{3}",
                                        TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, Math.Abs(TGsGlobal.WStates.Parameter.Density.number), TGsGlobal.WStates.Parameter.Density.interval);
                                }
                            }
                        }

                        // The stirrup row goes at the unraised anchor, directly below the name
                        // that was lifted by one row.
                        ha = AColnum[k].x;
                        l = AColnum[k].y;

                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                        // Both the second slot and the running height include one line gap.
                        // AColnum[k].h thus becomes the full height of the two-row block, which
                        // the corner choice below relies on.
                        AColnum[k].m_pfHs[AColnum[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        AColnum[k].m_pfLs[AColnum[k].m_chLineNum] = lo;
                        AColnum[k].m_chLineNum++;

                        AColnum[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    }

                    // The block centre, compared with the shape point AColx, AColy, picks one of
                    // four corners for the leader and the direction of the underline. For example,
                    // a text centre to the right of and above the point puts the leader end at
                    // AColnum x, y, with the underline running right by the last line's length.
                    ha = AColnum[k].x + 0.5f * AColnum[k].l;
                    l = AColnum[k].y + 0.5f * AColnum[k].h;
                    if (ha >= AColx[k])
                    {
                        if (l >= AColy[k])
                        {
                            px = AColnum[k].x;
                            py = AColnum[k].y;
                            if (AColnum[k].m_chLineNum > 0)
                            {
                                fDeltX = px + AColnum[k].m_pfLs[AColnum[k].m_chLineNum - 1];
                            }
                            else
                            {
                                fDeltX = px + AColnum[k].l;
                            }
                            fDeltY = py;
                        }
                        else
                        {
                            // Right and below: the leader end sits above the block, past its total
                            // height plus one line gap and LINEOFF. The underline then uses the
                            // first line's length.
                            px = AColnum[k].x;
                            py = AColnum[k].y + AColnum[k].h + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            py += TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            if (AColnum[k].m_chLineNum > 0)
                            {
                                fDeltX = px + AColnum[k].m_pfLs[0];
                            }
                            else
                            {
                                fDeltX = px + AColnum[k].l;
                            }
                            fDeltY = py;
                        }
                    }
                    else
                    {
                        if (l >= AColy[k])
                        {
                            // Left and above: the leader end is the block origin shifted right by
                            // the block length, and the underline runs back left by that length.
                            px = AColnum[k].x + AColnum[k].l;
                            py = AColnum[k].y;
                            fDeltX = px - AColnum[k].l;
                            fDeltY = py;
                        }
                        else
                        {
                            // Left and below: raised above the block as in the right-hand case,
                            // but starting from the block's right end and running left by the
                            // first line's length.
                            px = AColnum[k].x + AColnum[k].l;
                            py = AColnum[k].y + AColnum[k].h + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            py += TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            if (AColnum[k].m_chLineNum > 0)
                            {
                                fDeltX = px - AColnum[k].m_pfLs[0];
                            }
                            else
                            {
                                fDeltX = px - AColnum[k].l;
                            }
                            fDeltY = py;
                        }
                    }

                    // When chAColNoNoLine is 0, the leader goes from the shape point to the chosen
                    // corner (px, py), then the underline from its far end back to that corner.
                    if (TGsGlobal.WStates.ShowParameter.chAColNoNoLine == 0)
                    { // 画暗柱名称引线
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(AColx[k], AColy[k], px, py, 256);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDeltX, fDeltY, px, py, 256);
                    }
                }
            }

            // With the default oBranchNo of 0 the branch labels are drawn in batch mode. Only -1
            // combined with a null pWall skips this section.
            if (pWall != null || oBranchNo != -1)
            { //附属类批量原位标注时不画墙身号
                // DelPen is called in both modes, including single-branch mode, where this method
                // has not set a pen yet.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("墙身号");
                for (k = 0; k < numqas; k++)
                {
                    // In single-branch mode k is forced to oBranchNo on the first pass, and the
                    // break at the end of the body ends the loop after that one branch. When
                    // numqas is 0 the body is not entered at all, even in that mode.
                    if (pWall != null)
                    {
                        k = oBranchNo;
                    }
                    if (GBBranch[k] == null)
                    { //分支为空跳过
                        if (pWall != null)
                        { //墙附属编号
                            break;
                        }
                        else
                        { // 剪力墙控制
                            continue;
                        }
                    }

                    // Because && binds tighter than ||, this reads: (chBranchSectMark is 1 and
                    // number is 1 and the branch is shown) or chNoMarkBranchNoIsQ1 is 0 or number
                    // is not 1. With chNoMarkBranchNoIsQ1 at 0 every non-null branch is labelled.
                    // With it at 1, a branch numbered 1 is labelled only when section marks are on
                    // and the branch is shown.
                    if (TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1 && GBBranch[k].number == 1 && m_pchShowGBBranch[k] == 1
                        || (TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 0 || GBBranch[k].number != 1))
                    {
                        // fAngle is the branch axis direction in degrees, from node1 to node2.
                        // Angles above 92 and up to 272 are turned by 180, so 135 becomes -45 and
                        // then 315, and 200 becomes 20; rotated text therefore always uses an
                        // angle outside that range.
                        fAngle = TGsGlobal.GetAngle(innerpoint[node1[k]].x, innerpoint[node1[k]].y, innerpoint[node2[k]].x, innerpoint[node2[k]].y);
                        if (fAngle > 92f && fAngle <= 272f)
                        {
                            fAngle = fAngle - 180;
                            if (fAngle < 0)
                            {
                                fAngle = fAngle + 360;
                            }
                        }
                        // Parallel mode: the font is rotated to fAngle, and every row position is
                        // stepped along the direction perpendicular to the text.
                        if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, fAngle, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chBranchNoTextStyle]);
                            // cosA, sinA form one font height along fAngle minus 90 degrees, the
                            // step from one text row to the next; cosA1, sinA1 are the same step
                            // for one line gap. At fAngle 0 these are (0, -height) and (0, -gap),
                            // so adding them moves one row down.
                            cosA = TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((fAngle - 90) * 3.1415925f / 180);
                            float cosA1 = tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((fAngle - 90) * 3.1415925f / 180);
                            sinA = TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((fAngle - 90) * 3.1415925f / 180);
                            float sinA1 = tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((fAngle - 90) * 3.1415925f / 180);
                            // A non-empty m_chYZNames replaces the generated name. Otherwise
                            // number 3 gives "Q-3" when chBranchNoAddHeng is 1 and "Q3" when it is
                            // not.
                            if (GBBranch[k].m_chYZNames.Length > 0)
                            {
                                str = GBBranch[k].m_chYZNames;
                            }
                            else if (TGsGlobal.WStates.ShowParameter.chBranchNoAddHeng == 1)
                            {
                                str = string.Format("Q-{0}", GBBranch[k].number);
                            }
                            else
                            {
                                str = string.Format("Q{0}", GBBranch[k].number);
                            }
                            if (m_pchShowGBBranch[k] == 1)
                            {
                                // A shown branch has up to three rows after the name, so the name
                                // starts three heights and two gaps back against the row step.
                                // Each later row steps forward one height and one gap. At fAngle 0
                                // the name sits 3 heights plus 2 gaps above branchpos.
                                ha = branchpos[k].x - 3 * cosA - 2 * cosA1;
                                l = branchpos[k].y - 3 * sinA - 2 * sinA1;
                                if (pWall != null)
                                {
                                    px = branchpos[k].x;
                                    py = branchpos[k].y;
                                    // In single-branch mode pWall is tagged at branchpos: 410 for
                                    // a shown branch, 400 otherwise.
                                    pWall.AddATag(pView, px, py, 410);
                                }
                            }
                            else
                            {
                                ha = branchpos[k].x;
                                l = branchpos[k].y;
                                if (pWall != null)
                                {
                                    px = branchpos[k].x;
                                    py = branchpos[k].y;
                                    pWall.AddATag(pView, px, py, 400);
                                }
                            }
                            // (-sinA1, cosA1) equals one line gap along the text direction itself,
                            // so the text starts one gap further along its baseline. The leader
                            // code below undoes this shift before using the position.
                            ha += -sinA1;
                            l += cosA1;
                            // In parallel mode the wall thickness from a type-1 Cell[0] is
                            // appended on the name line, after SizeToStates. The horizontal layout
                            // below gives it a row of its own instead.
                            if (m_pchShowGBBranch[k] == 1 && GBBranch[k].Cell[0] != null && ((TCell)GBBranch[k].Cell[0]).GetCellType() == 1)
                            {
                                ((TCell)GBBranch[k].Cell[0]).SizeToStates();
                                sa = string.Format(" 墙厚:{0}", TGsGlobal.WStates.Parameter.Integer.i);
                                str += sa;
                            }
                            // The name line starts the branch's line record and size totals, in
                            // the same way as for the ACol labels.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out branchpos[k].h, out branchpos[k].l, 256);

                            branchpos[k].m_chLineNum = 0;
                            branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = branchpos[k].h;
                            branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = branchpos[k].l;
                            branchpos[k].m_chLineNum++;

                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            // Reinforcement rows use the GS_Rein style, rotated to the same angle
                            // as the name.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, fAngle, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            if (m_pchShowGBBranch[k] == 1)
                            {
                                // The position advances one row before each cell is checked. A
                                // missing cell, or one of another type, therefore leaves an empty
                                // row, and Cell[1], Cell[2] and Cell[3] keep fixed slots in that
                                // order.
                                ha += cosA + cosA1;
                                l += sinA + sinA1;
                                if (GBBranch[k].Cell[1] != null && ((TCell)GBBranch[k].Cell[1]).GetCellType() == 9)
                                {
                                    ((TCell)GBBranch[k].Cell[1]).SizeToStates();
                                    // Each row reads Parameter.Density after that cell's
                                    // SizeToStates, applying the same rule that prints a diameter
                                    // of 6 as 6.5 when chShow65 is 1.
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("水平:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("水平:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    // Each row's record and the running height include one line
                                    // gap. branchpos[k].h thus ends as the whole block's height,
                                    // which the leader offset below uses.
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                }
                                ha += cosA + cosA1;
                                l += sinA + sinA1;
                                if (GBBranch[k].Cell[2] != null && ((TCell)GBBranch[k].Cell[2]).GetCellType() == 9)
                                {
                                    ((TCell)GBBranch[k].Cell[2]).SizeToStates();
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("竖向:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("竖向:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                }
                                ha += cosA + cosA1;
                                l += sinA + sinA1;
                                if (GBBranch[k].Cell[3] != null && ((TCell)GBBranch[k].Cell[3]).GetCellType() == 9)
                                {
                                    ((TCell)GBBranch[k].Cell[3]).SizeToStates();
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("拉筋:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("拉筋:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                }
                            }
                            // Leader for the rotated layout. After the baseline shift is undone,
                            // (m, n) is the start of the last row. (ha, l) is then recomputed as a
                            // point one row before the name: four heights and three gaps back for
                            // shown branches, or one height back otherwise.
                            if (TGsGlobal.WStates.ShowParameter.chBranchNoNoLine == 0)
                            {
                                ha += sinA1;
                                l -= cosA1;
                                m = ha;
                                n = l;
                                if (m_pchShowGBBranch[k] == 1)
                                {
                                    ha = branchpos[k].x - 4 * cosA - 3 * cosA1;
                                    l = branchpos[k].y - 4 * sinA - 3 * sinA1;
                                }
                                else
                                {
                                    ha = branchpos[k].x - cosA;
                                    l = branchpos[k].y - sinA;
                                }
                                // 算出线垂打距标注线的交点坐标
                                TGsGlobal.LineCrossPoint(innerpoint[node1[k]].x, innerpoint[node1[k]].y,
                                                         innerpoint[node2[k]].x, innerpoint[node2[k]].y,
                                                         m, n, m + cosA, n + sinA, ref px, ref py);
                                // 平移
                                float fLineAngle = TGsGlobal.GetAngle(innerpoint[node1[k]].x, innerpoint[node1[k]].y,
                                                         innerpoint[node2[k]].x, innerpoint[node2[k]].y) * 3.1415925f / 180;
                                // px, py is where the line through (m, n) along the row step meets
                                // the branch axis. The axis endpoints and that point are projected
                                // onto the axis direction (dot product with fCos, fSin), giving
                                // positions along the wall that can be compared directly.
                                float fCos = (float)Math.Cos(fLineAngle), fSin = (float)Math.Sin(fLineAngle);
                                float fStartX, fEndX, fCenterX;
                                fStartX = innerpoint[node1[k]].x * fCos + innerpoint[node1[k]].y * fSin;
                                fEndX = innerpoint[node2[k]].x * fCos + innerpoint[node2[k]].y * fSin;
                                fCenterX = px * fCos + py * fSin;
                                // Axes longer than 0.5 are trimmed by 0.25 at each end, so a foot
                                // landing right at an end counts as outside the axis. Shorter axes
                                // keep their full range.
                                if (Math.Abs(fEndX - fStartX) > 0.5f) {
                                    fStartX = fStartX + 0.25f;
                                    fEndX = fEndX - 0.25f;
                                }
                                float fOffX = 0;
                                float fOffY = 0;
                                float p1x = 0;
                                float p1y = 0;
                                // Compares the squared distances from the foot to (m, n) and to
                                // (ha, l). When (m, n) is the farther point the leader goes to (m,
                                // n); otherwise it goes to (ha, l).
                                if ((px - m) * (px - m) + (py - n) * (py - n) > (ha - px) * (ha - px) + (l - py) * (l - py)) {
                                    // When the foot lies within the trimmed axis, a single
                                    // straight leader from the foot to the text is drawn.
                                    if (fCenterX >= fStartX && fCenterX <= fEndX) {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(px, py, m, n, 256);

                                    } else {
                                        // Otherwise a three-segment leader is built. pos,
                                        // retVal_Double is (m, n) moved back against the row step
                                        // by the block height plus one line gap.
                                        pos = m - branchpos[k].h * (float)Math.Sin(fAngle * 3.1415925f / 180) - cosA1;
                                        retVal_Double = n + branchpos[k].h * (float)Math.Cos(fAngle * 3.1415925f / 180) - sinA1;

                                        // p1x here is the axis's perpendicular coordinate, the
                                        // same for every point on the axis. fOffX starts at the
                                        // axis midpoint and is clamped to within 1 of the end the
                                        // foot lies beyond. With ends 0.25 and 9.75 and the foot
                                        // past the end, the midpoint 5 becomes 8.75.
                                        p1x = -innerpoint[node1[k]].x * fSin + innerpoint[node1[k]].y * fCos;
                                        fOffX = 0.5f * (fStartX + fEndX);
                                        if (fCenterX > fEndX) {
                                            if (fOffX < fEndX - 1) {
                                                fOffX = fEndX - 1;
                                            }

                                        } else {
                                            if (fOffX > fStartX + 1) {
                                                fOffX = fStartX + 1;
                                            }
                                        }
                                        // Rotates (fOffX, p1x) back to drawing coordinates. fOffY
                                        // has to be computed first, because the next line
                                        // overwrites fOffX.
                                        fOffY = fOffX * fSin + p1x * fCos;
                                        fOffX = fOffX * fCos - p1x * fSin;
                                        // p1x, p1y are reused for the elbow where a line through
                                        // pos along the axis meets the perpendicular through the
                                        // landing point. The segments run from the text to pos,
                                        // from pos to the elbow parallel to the axis, and from the
                                        // elbow straight onto the axis.
                                        TGsGlobal.LineCrossPoint(pos, retVal_Double, pos + fCos, retVal_Double + fSin,
                                                                 fOffX, fOffY, fOffX - fSin, fOffY + fCos, ref p1x, ref p1y);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pos, retVal_Double, m, n, 256);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pos, retVal_Double, p1x, p1y, 256);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fOffX, fOffY, p1x, p1y, 256);
                                    }
                                } else {
                                    if (fCenterX >= fStartX && fCenterX <= fEndX) {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(px, py, ha, l, 256);
                                    }else {
                                        // Mirror of the case above, with (ha, l) as the text end.
                                        // pos is moved forward from it along the row step by the
                                        // block height, with no extra gap, and the elbow and
                                        // landing point are built the same way.
                                        pos = ha + branchpos[k].h * (float)Math.Sin(fAngle * 3.1415925f / 180);
                                        retVal_Double = l - branchpos[k].h * (float)Math.Cos(fAngle * 3.1415925f / 180);

                                        p1x = -innerpoint[node1[k]].x * fSin + innerpoint[node1[k]].y * fCos;
                                        fOffX = 0.5f * (fStartX + fEndX);
                                        if (fCenterX > fEndX) {
                                            if (fOffX < fEndX - 1) {
                                                fOffX = fEndX - 1;
                                            }

                                        } else {
                                            if (fOffX > fStartX + 1) {
                                                fOffX = fStartX + 1;
                                            }
                                        }
                                        fOffY = fOffX * fSin + p1x * fCos;
                                        fOffX = fOffX * fCos - p1x * fSin;
                                        TGsGlobal.LineCrossPoint(pos, retVal_Double, pos + fCos, retVal_Double + fSin,
                                                                 fOffX, fOffY, fOffX - fSin, fOffY + fCos, ref p1x, ref p1y);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pos, retVal_Double, ha, l, 256);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pos, retVal_Double, p1x, p1y, 256);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fOffX, fOffY, p1x, p1y, 256);
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Horizontal layout: the font is not rotated, and rows stack downward
                            // from the name at fixed spacing.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chBranchNoTextStyle]);
                            if (GBBranch[k].m_chYZNames.Length > 0)
                            {
                                str = GBBranch[k].m_chYZNames;
                            }
                            else if (TGsGlobal.WStates.ShowParameter.chBranchNoAddHeng == 1)
                            {
                                str = string.Format("Q-{0}", GBBranch[k].number);
                            }
                            else
                            {
                                str = string.Format("Q{0}", GBBranch[k].number);
                            }
                            if (m_pchShowGBBranch[k] == 1)
                            {
                                ha = branchpos[k].x;
                                // For a shown branch the name is raised four rows, each a font
                                // height plus a gap. The four following slots then step down to
                                // branchpos.y: thickness, Cell[1], Cell[2], Cell[3].
                                l = branchpos[k].y + 4 * (TGsGlobal.WStates.ShowFont.colnumber + tempLineOff) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                if (pWall != null)
                                {
                                    px = branchpos[k].x;
                                    py = branchpos[k].y;
                                    pWall.AddATag(pView, px, py, 410);
                                }
                            }
                            else
                            {
                                ha = branchpos[k].x;
                                l = branchpos[k].y;
                                if (pWall != null)
                                {
                                    px = branchpos[k].x;
                                    py = branchpos[k].y;
                                    pWall.AddATag(pView, px, py, 400);
                                }
                            }

                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out branchpos[k].h, out branchpos[k].l, 256);

                            branchpos[k].m_chLineNum = 0;
                            branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = branchpos[k].h;
                            branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = branchpos[k].l;
                            branchpos[k].m_chLineNum++;

                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            if (m_pchShowGBBranch[k] == 1)
                            {
                                // The row position drops before each cell is checked. An absent
                                // cell therefore leaves a blank row, and every cell keeps its
                                // fixed height.
                                l -= (TGsGlobal.WStates.ShowFont.colnumber + tempLineOff) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                if (GBBranch[k].Cell[0] != null && ((TCell)GBBranch[k].Cell[0]).GetCellType() == 1)
                                {
                                    ((TCell)GBBranch[k].Cell[0]).SizeToStates();
                                    // Here the wall thickness takes a row of its own, formatted
                                    // from Parameter.Integer.i after SizeToStates.
                                    str = string.Format("墙厚:{0}", TGsGlobal.WStates.Parameter.Integer.i);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    // branchpos[k].l grows to the widest row, because the rows
                                    // share a left edge and the underline positions below use the
                                    // block length.
                                    if (branchpos[k].l < lo) branchpos[k].l = lo;
                                }
                                l -= (TGsGlobal.WStates.ShowFont.colnumber + tempLineOff) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                if (GBBranch[k].Cell[1] != null && ((TCell)GBBranch[k].Cell[1]).GetCellType() == 9)
                                {
                                    ((TCell)GBBranch[k].Cell[1]).SizeToStates();
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("水平:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("水平:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    if (branchpos[k].l < lo) branchpos[k].l = lo;
                                }
                                l -= (TGsGlobal.WStates.ShowFont.colnumber + tempLineOff) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                if (GBBranch[k].Cell[2] != null && ((TCell)GBBranch[k].Cell[2]).GetCellType() == 9)
                                {
                                    ((TCell)GBBranch[k].Cell[2]).SizeToStates();
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("竖向:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("竖向:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    if (branchpos[k].l < lo) branchpos[k].l = lo;
                                }
                                l -= (TGsGlobal.WStates.ShowFont.colnumber + tempLineOff) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                if (GBBranch[k].Cell[3] != null && ((TCell)GBBranch[k].Cell[3]).GetCellType() == 9)
                                {
                                    ((TCell)GBBranch[k].Cell[3]).SizeToStates();
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("拉筋:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    else
                                    {
                                        str = string.Format("拉筋:{0}{1}@{2}", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, TGsGlobal.WStates.Parameter.Density.interval);
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(ha, l, str, out ho, out lo, 256);
                                    branchpos[k].m_pfHs[branchpos[k].m_chLineNum] = ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    branchpos[k].m_pfLs[branchpos[k].m_chLineNum] = lo;
                                    branchpos[k].m_chLineNum++;
                                    branchpos[k].h += ho + tempLineOff * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    if (branchpos[k].l < lo) branchpos[k].l = lo;
                                }
                            }
                            // px, py becomes the foot of the perpendicular from branchpos onto the
                            // branch axis, using (-sin fAngle, cos fAngle), which is normal to the
                            // axis.
                            ha = branchpos[k].x;
                            l = branchpos[k].y;

                            // 算出线垂打距标注线的交点坐标
                            TGsGlobal.LineCrossPoint(innerpoint[node1[k]].x, innerpoint[node1[k]].y,
                                                     innerpoint[node2[k]].x, innerpoint[node2[k]].y,
                                                     ha, l, ha - (float)Math.Sin(fAngle * 3.1415925f / 180), l + (float)Math.Cos(fAngle * 3.1415925f / 180), ref px, ref py);

                            // The block centre is compared with the foot to decide which side the
                            // leader leaves from.
                            ha = branchpos[k].x + 0.5f * branchpos[k].l;
                            l = branchpos[k].y + 0.5f * branchpos[k].h;
                            float TempX2, TempY2;
                            // Branches within 45 degrees of vertical underline the text. If the
                            // block centre lies right of the foot, the underline runs from LINEOFF
                            // left of the block to its right end; otherwise from the left edge to
                            // LINEOFF past the right end. In both cases TempX2, TempY2 is the end
                            // nearer the wall.
                            if (Math.Abs(fAngle - 90) < 45 || Math.Abs(fAngle - 270) < 45)
                            {// 横向文字
                                if (ha >= px)
                                {
                                    fDeltX = branchpos[k].x + branchpos[k].l;
                                    fDeltY = branchpos[k].y;
                                    TempX2 = branchpos[k].x - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    TempY2 = branchpos[k].y;
                                }
                                else
                                {
                                    fDeltX = branchpos[k].x;
                                    fDeltY = branchpos[k].y;
                                    TempX2 = branchpos[k].x + branchpos[k].l + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    TempY2 = branchpos[k].y;
                                }
                            }
                            else
                            {
                                // Other branches run the leader vertically along the block's left
                                // edge. When the block is above the foot it runs from the base to
                                // the top; otherwise it runs from LINEOFF above the base to
                                // LINEOFF above the top. The x values, including the foot, are
                                // then all shifted left by LINEOFF.
                                if (l >= py)
                                {
                                    fDeltX = branchpos[k].x;
                                    fDeltY = branchpos[k].y + branchpos[k].h;
                                    TempX2 = branchpos[k].x;
                                    TempY2 = branchpos[k].y;
                                }
                                else
                                {
                                    fDeltX = branchpos[k].x;
                                    fDeltY = branchpos[k].y + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                    TempX2 = branchpos[k].x;
                                    TempY2 = branchpos[k].y + branchpos[k].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                }
                                TempX2 = TempX2 - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                fDeltX = fDeltX - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                px = px - TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            }
                            if (TGsGlobal.WStates.ShowParameter.chBranchNoNoLine == 0)
                            {
                                float fLineAngle = TGsGlobal.GetAngle(innerpoint[node1[k]].x, innerpoint[node1[k]].y,
                                         innerpoint[node2[k]].x, innerpoint[node2[k]].y) * 3.1415925f / 180;
                                float fCos = (float)Math.Cos(fLineAngle), fSin = (float)Math.Sin(fLineAngle);
                                float fStartX, fEndX, fCenterX, fOffY, fOffX;
                                // Same projection onto the axis and the same 0.25 end trim as in
                                // the rotated layout.
                                fStartX = innerpoint[node1[k]].x * fCos + innerpoint[node1[k]].y * fSin;
                                fEndX = innerpoint[node2[k]].x * fCos + innerpoint[node2[k]].y * fSin;
                                fCenterX = px * fCos + py * fSin;
                                if (Math.Abs(fEndX - fStartX) > 0.5f) {
                                    fStartX = fStartX + 0.25f;
                                    fEndX = fEndX - 0.25f;
                                }
                                float p1x = 0;
                                float p1y = 0;
                                float sx = 0;
                                float sy = 0;
                                if (fCenterX >= fStartX && fCenterX <= fEndX) {
                                    // Inside the axis range, an angle within 5 degrees of 0, 90,
                                    // 180 or 360 gets one straight line from the foot to the far
                                    // end of the underline. At other angles the leader drops
                                    // perpendicular from TempX2, TempY2 to the axis at p1, then
                                    // continues along the text.
                                    if (Math.Abs(fAngle) < 5 || Math.Abs(fAngle - 90) < 5 || Math.Abs(fAngle - 180) < 5 || Math.Abs(fAngle - 360) < 5) {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(px, py, fDeltX, fDeltY, 256);
                                    } else {
                                        TGsGlobal.LineCrossPoint(innerpoint[node1[k]].x, innerpoint[node1[k]].y,
                                                                 innerpoint[node2[k]].x, innerpoint[node2[k]].y,
                                                                 TempX2, TempY2, TempX2 - fSin, TempY2 + fCos, ref p1x, ref p1y);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(p1x, p1y, TempX2, TempY2, 256);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(TempX2, TempY2, fDeltX, fDeltY, 256);
                                    }
                                } else {
                                    // Outside the range, fOffX holds the perpendicular coordinate
                                    // and fOffY the position along the axis, the reverse of the
                                    // rotated layout. The position is clamped to within 1 of the
                                    // near end before being turned back into p1x, p1y.
                                    fOffX = -innerpoint[node1[k]].x * fSin + innerpoint[node1[k]].y * fCos;
                                    fOffY = 0.5f * (fStartX + fEndX);
                                    if (fCenterX > fEndX) {
                                        if (fOffY < fEndX - 1) {
                                            fOffY = fEndX - 1;
                                        }

                                    } else {
                                        if (fOffY > fStartX + 1) {
                                            fOffY = fStartX + 1;
                                        }
                                    }
                                    p1x = fOffY * fCos - fOffX * fSin;
                                    p1y = fOffY * fSin + fOffX * fCos;

                                    // sx, sy is where a line through TempX2, TempY2 along the axis
                                    // meets the perpendicular through the landing point. The
                                    // leader runs along the text, then from TempX2, TempY2 to sx,
                                    // sy, then from sx, sy onto the axis.
                                    TGsGlobal.LineCrossPoint(TempX2, TempY2, TempX2 + fCos, TempY2 + fSin,
                                                             p1x,p1y,p1x-fSin,p1y+fCos,ref sx,ref sy);

                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(TempX2, TempY2, fDeltX, fDeltY, 256);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(TempX2, TempY2, sx, sy, 256);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(p1x, p1y, sx, sy, 256);
                                }

                            }
                        }
                    }
                    if (pWall != null)
                    { // 非批量处理
                        break;
                    }
                }
            }

            // Releases the font and pen left by the branch pass, in either mode.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

            if (pWall != null)
            { // 墙附属类则退出
                return;
            }


            // Connection strips, drawn in batch mode only. Each strip is a rectangle of width
            // m_pfLcB[k] between m_pLcMid[k] and m_pLcEnd[k], aligned with the direction from
            // m_pLcStart[k] to m_pLcEnd[k].
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱非阴影区");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.colnumber, 0, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
            // One four-vertex buffer is reused for every strip; each iteration writes all four
            // vertices before drawing.
            pAColVertex = new TCoord[4];
            for (k = 0; k < m_oLcNum; k++)
            {//绘制打底连接处
                // l is reused for the strip angle in radians, and cosA, sinA for half the width
                // split onto the two axes. Start (0,0), end (10,0), mid (4,0) and width 2 give
                // angle 0, cosA 1 and sinA 0, so the vertices are (10,-1), (10,1), (4,1) and
                // (4,-1).
                l = TGsGlobal.GetAngle(m_pLcStart[k].x, m_pLcStart[k].y, m_pLcEnd[k].x, m_pLcEnd[k].y) * 3.1415925f / 180;
                cosA = 0.5f * m_pfLcB[k] * (float)Math.Cos(l);
                sinA = 0.5f * m_pfLcB[k] * (float)Math.Sin(l);
                pAColVertex[0].x = m_pLcEnd[k].x + sinA;
                pAColVertex[0].y = m_pLcEnd[k].y - cosA;
                pAColVertex[1].x = m_pLcEnd[k].x - sinA;
                pAColVertex[1].y = m_pLcEnd[k].y + cosA;
                pAColVertex[2].x = m_pLcMid[k].x - sinA;
                pAColVertex[2].y = m_pLcMid[k].y + cosA;
                pAColVertex[3].x = m_pLcMid[k].x + sinA;
                pAColVertex[3].y = m_pLcMid[k].y - cosA;

                // Strip k is tagged 3001 + k, so strip 0 gets 3001. The tag stays in effect until
                // DelReactorInform at the end.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetReactorInform((Int16)(3001 + k));
                // The layer is assigned inside the loop because the outline branch below switches
                // the previous strip to a different layer.
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱非阴影区");
                // A fill pattern name that is non-empty and not the literal text "null" hatches
                // the rectangle, using that pattern, oAColNotShadowFillScale and GRAYWHITE. Any
                // other value leads to edges only.
                if (TGsGlobal.WStates.ShowParameter.szAColNotShadowFill.Length > 0 && TGsGlobal.WStates.ShowParameter.szAColNotShadowFill != "null")
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(l, 4, pAColVertex,
                        TGsGlobal.WStates.ShowParameter.szAColNotShadowFill,
                        TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale, TGsGlobal.WStates.GRAYWHITE);
                }
                else
                {
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱边线");
                    if (TGsGlobal.WStates.ShowParameter.chNonShadow == 1)
                    { //水泥抹灰效果
                        // Rotates the vertex order so the points read old 3, old 0, old 1, old 2,
                        // and draws only the first three.
                        float fLastX = pAColVertex[3].x, fLastY = pAColVertex[3].y;
                        pAColVertex[3].x = pAColVertex[2].x;
                        pAColVertex[3].y = pAColVertex[2].y;
                        pAColVertex[2].x = pAColVertex[1].x;
                        pAColVertex[2].y = pAColVertex[1].y;
                        pAColVertex[1].x = pAColVertex[0].x;
                        pAColVertex[1].y = pAColVertex[0].y;
                        pAColVertex[0].x = fLastX;
                        pAColVertex[0].y = fLastY;
                        // After the rotation the three points trace one long side, from the mid
                        // point to the end, and then the end cap. The other long side and the mid
                        // edge stay undrawn.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(pAColVertex, 3, 256);
                    }
                    else
                    {
                        // Without chNonShadow only the end cap, from vertex 0 to vertex 1, is
                        // drawn.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pAColVertex[0].x, pAColVertex[0].y, pAColVertex[1].x, pAColVertex[1].y, 256);
                    }
                }
            }
            // Releases the font, pen and reactor tag set for the strip pass.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelReactorInform();
        }

    }
}
