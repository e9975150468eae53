/*
 * Lays out column tables on the canvas, totals the reinforcing bars found in table cells, formats
 * floor-range labels and loads bar-sorting tables from a .lib file. GetGBContColumnPos leads to
 * Get11G101GBColumnPos. That method sizes the table with GetAllGBColumnNum and
 * GetTitleSizeByColumnNum, picks a page, and fills the table row by row through
 * Get11G101ALineCDPos, passing group and entry cursors from one row to the next. The row methods
 * take their start point from TGsGlobal.WStates.TableRange, so it has to be set before each call;
 * they write show rectangles into the entries and draw nothing. Cell contents are read by calling
 * SizeToStates, which fills the shared TGsGlobal.WStates.Parameter state that the following lines
 * inspect. GetSteelNumAndDiam feeds AddSteelNumAndDiam, which keeps a bar table sorted by
 * diameter.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

using System.Runtime.Remoting;
using System.Security.AccessControl;
using System.Windows.Forms;
using Autodesk.Revit.DB;

using GsNetTool;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Draws the title column of the table as a rectangle DDTitlew wide, split into five
        /// stacked rows with a label centred in each. y0 is the top edge and the rows are built
        /// downward, so y1 to y5 decrease.
        /// </summary>
        public void Plot11G101DDTableTiltle(float x0, float y0)
        {
            float y1, y2, y3, y4, y5;
            float x1;
            //求纵坐标
            y1 = y0 - TGsGlobal.WStates.Width.DDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y2 = y1 - TGsGlobal.WStates.Width.DDWidth.acolnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y3 = y2 - TGsGlobal.WStates.Width.DDWidth.heigh * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y4 = y3 - TGsGlobal.WStates.Width.DDWidth.steel * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y5 = y4 - TGsGlobal.WStates.Width.DDWidth.density * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            x1 = x0 + TGsGlobal.WStates.Width.DDWidth.DDTitlew * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            //将框写下来
            //文本放在md图中时，应该放在文本图层上
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱表");
         
            // The font and pen set here stay active until DelPen and DelFont at the end, so the
            // labels drawn after the layer switch still use this font.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", (sbyte)0, 0.00375f, 0.0f, TGsGlobal.WStates.YELLOW, "GS_Rein");
          
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.BeamTable);


            // Corners of the outer frame, counter-clockwise from bottom-left; y5 is the bottom
            // edge after all five rows.
            TCoord[] poly = new TCoord[4];
            poly[0].x = x0; poly[0].y = y5;
            poly[1].x = x1; poly[1].y = y5;
            poly[2].x = x1; poly[2].y = y0;
            poly[3].x = x0; poly[3].y = y0;

            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(poly, 4);

            // Only the four inner separators are drawn, because the top and bottom edges come from
            // the frame.
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x0, y1, x1, y1, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x0, y2, x1, y2, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x0, y3, x1, y3, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x0, y4, x1, y4, 0x100);

            //文本放在md图中时，应该放在文本图层上
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱表字串");
            // Each label is centred between its two row boundaries. The top row, between y0 and
            // y1, is written last.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(x0, y1, x1, y2, "编 号");
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(x0, y2, x1, y3, "标 高");
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(x0, y3, x1, y4, "纵 筋");
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(x0, y4, x1, y5, "箍 筋");
            
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(x0, y0, x1, y1, "截 面");

            // Releases the pen and the font set at the start, pairing each Set call with its Del
            // call.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

        }

        /// <summary>
        /// Positions one row of TGBACol cells, starting right of the title column at
        /// TableRange.ddx0. Each cell keeps its existing width and gets the common row height.
        /// Nodes up to the next one whose m_oShowNoInACell is 1 form one group, and each group uses
        /// one column slot. Returns the node that starts the next row, or null when the list runs
        /// out; in that case oFromCol carries the slot count forward.
        /// </summary>
        public TLinkedListNode<TGBACol> Get11G101ALineDDPos(TLinkedListNode<TGBACol> fgbdd,
                                                      short oCol, ref short oFromCol,float fMaxRight)
        {
            float x0,x1;
            float y0, y1;
            TLinkedListNode<TGBACol> pgbdd;
            if (fgbdd == null) return null;
       
            // The row height is the sum of the five DD row heights, scaled, which matches the
            // title column drawn by Plot11G101DDTableTiltle.
            float fheigh = (TGsGlobal.WStates.Width.DDWidth.acolnumber +
                            TGsGlobal.WStates.Width.DDWidth.heigh +
                            TGsGlobal.WStates.Width.DDWidth.steel +
                            TGsGlobal.WStates.Width.DDWidth.density +
                            TGsGlobal.WStates.Width.DDWidth.sect) *
                           TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // ii continues from the slots already used, but x0 always restarts just right of the
            // title column.
            short ii = oFromCol;
            x0 = TGsGlobal.WStates.TableRange.ddx0 + TGsGlobal.WStates.Width.DDWidth.DDTitlew * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
           
            pgbdd = fgbdd;
            do
            {
                // The width is read before the left edge is overwritten. A cell stored from 2.0 to
                // 3.5 keeps width 1.5 and, placed at x0 = 10, spans 10 to 11.5.
                float xx0 = (pgbdd.Value.m_fShowDownRightX - pgbdd.Value.m_fShowUpLeftX);
                pgbdd.Value.m_fShowUpLeftX = x0;
                pgbdd.Value.m_fShowUpLeftY = TGsGlobal.WStates.TableRange.ddy0;

                x1 = x0 + xx0;
                pgbdd.Value.m_fShowDownRightX = x1;
                pgbdd.Value.m_fShowDownRightY = pgbdd.Value.m_fShowUpLeftY - fheigh;
                // The next cell starts where this one ends, so cells in a row abut without gaps.
                x0 = x1;
                // A group ends at the last node, or where the next node starts a new group with
                // m_oShowNoInACell equal to 1.
                if ((pgbdd.Next == null) || (pgbdd.Next.Value.m_oShowNoInACell == 1))
                {
                    ii++;

                    // The row ends when the slot count reaches oCol, or when the next node's width
                    // added to x1 would pass fMaxRight by more than 0.1. For example, x1 = 40,
                    // next width 2 and fMaxRight 41.5 give 42 > 41.6, so the row breaks. Only the
                    // next node's width is checked, not its whole group.
                    if ((ii >= oCol) || ((pgbdd.Next != null) && (x1 + pgbdd.Next.Value.m_fShowDownRightX - pgbdd.Next.Value.m_fShowUpLeftX > fMaxRight + 0.1f)))
                    {
                        // A full row resets the slot count to zero for the following row.
                        oFromCol = 0;
                        if (pgbdd.Next == null) return null;
                        else return pgbdd.Next;

                    }
                }

                pgbdd = pgbdd.Next;

            }while (pgbdd != null);

            // The list ended without filling the row, so the number of slots used is reported for
            // a later call to continue from.
            oFromCol = ii;
            return null;

        }

        /// <summary>
        /// Places TGBColumn entries across groups in a row that may already hold oFromCol slots,
        /// with x0 skipping those slots at DDWidth.width each. In each TGBContColumn group, only
        /// the first entry that is not an Ho/Hj cell and has a column from GetAColumnPointTo is
        /// placed; the rest of the group is walked but not placed. temp2 must point into fgbdd's
        /// GBColumnHead, and every group reached needs a non-empty GBColumnHead, because the
        /// cursors are dereferenced without checks.
        /// </summary>
        public TLinkedListNode<TGBContColumn> Get11G101ALineCDPosInDD(TLinkedListNode<TGBContColumn> fgbdd, 
                                                      ref TLinkedListNode<TGBColumn> temp2,
                                                      short oCol, ref short oFromCol)
        {
            float x0, x1;
            float y0, y1;
            TLinkedListNode<TGBContColumn> pgbdd;
            TLinkedListNode<TGBColumn> pgbcd;
            if (fgbdd == null) return null;

            float fheigh = (TGsGlobal.WStates.Width.CDWidth.acolnumber +
                            TGsGlobal.WStates.Width.CDWidth.heigh +
                            TGsGlobal.WStates.Width.CDWidth.steel +
                            TGsGlobal.WStates.Width.CDWidth.density +
                            TGsGlobal.WStates.Width.CDWidth.sect) *
                           TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            short ii = oFromCol;
            // Example: ii = 2, DDWidth.width 0.03, CDWidth.DDTitlew 0.02 and proportion 100 give
            // x0 = ddx0 + (0.06 + 0.02) * 100 = ddx0 + 8.
            x0 = TGsGlobal.WStates.TableRange.ddx0 + (ii * TGsGlobal.WStates.Width.DDWidth.width + TGsGlobal.WStates.Width.CDWidth.DDTitlew) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion; ;
                
            pgbdd = fgbdd;
            pgbcd = temp2;
            bool bHoOrHj = false;
            bool bIsGoodStru = false;
            do
            {
                bHoOrHj = false;
                // SizeToStates loads the cell's values into TGsGlobal.WStates.Parameter, so the
                // MyString test has to follow it directly, before another cell overwrites that
                // shared state.
                if ((pgbcd.Value.Cell[0] != null)&&(pgbcd.Value.Cell[0].GetCellType() == (sbyte)XDrawCell.xDrawCell))
                {
                    pgbcd.Value.Cell[0].SizeToStates();
                    if ((TGsGlobal.WStates.Parameter.MyString.str == "Ho") || (TGsGlobal.WStates.Parameter.MyString.str == "Hj"))
                        bHoOrHj = true;
                }
                   
                // bIsGoodStru limits placement to one entry per group. It is cleared only when the
                // loop moves on to the next group.
                if ((!bIsGoodStru)&& (!bHoOrHj)&&(TGsGlobal.WStates.GraphGroup.GetAColumnPointTo(pgbcd.Value)!=null))
                {
                    pgbcd.Value.m_fShowUpLeftX = x0;
                    pgbcd.Value.m_fShowUpLeftY = TGsGlobal.WStates.TableRange.ddy0;

                    // Each entry gets the fixed CDWidth.width rather than keeping its own width.
                    x1 = x0 + TGsGlobal.WStates.Width.CDWidth.width * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    pgbcd.Value.m_fShowDownRightX = x1;
                    pgbcd.Value.m_fShowDownRightY = pgbcd.Value.m_fShowUpLeftY - fheigh;

                    
                    ii++;

                    x0 = x1;
                    bIsGoodStru = true;
                }
                
                // This is checked on every pass, even when nothing was placed. If oFromCol already
                // reaches oCol, the method returns after the first entry.
                if (ii >= oCol)
                {
                    oFromCol = 0;
                    // Hands back a cursor just past the current entry: temp2 and the return value
                    // name the next entry to process, crossing into the next group when this was
                    // its last entry.
                    if (pgbcd == pgbdd.Value.GBColumnHead.Last)
                    {
                        if (pgbdd.Next == null)
                        {
                            // This was the last entry of the last group, so the count is kept in
                            // oFromCol and null is returned.
                            oFromCol = ii;
                            return null;

                        }
                        temp2 = pgbdd.Next.Value.GBColumnHead.First;
                        return pgbdd.Next;
                    }
                    else
                    {
                        temp2 = pgbcd.Next;
                        return pgbdd;
                    }
                }

                    
                // At the end of a group the cursor moves to the next group's first entry. With no
                // next group, pgbdd becomes null and the loop stops.
                if (pgbcd == pgbdd.Value.GBColumnHead.Last)
                {
                    
                    if (pgbdd.Next != null)
                    {
                        pgbcd = pgbdd.Next.Value.GBColumnHead.First;
                    }
                    pgbdd = pgbdd.Next;
                    bIsGoodStru = false;
                    
                }
                else
                {
                    pgbcd = pgbcd.Next;
                }
            } while (pgbdd != null);

            // All groups were used without filling the row, so the slot count is kept for the
            // caller.
            oFromCol = ii;
            return null;

        }
        /// <summary>
        /// Lays out the whole table. It chooses the entries per row (oNum) and the number of rows
        /// (oColu), picks a page, and places the top-left corner left of the canvas. It then fills
        /// each row through Get11G101ALineCDPos, assigning show rectangles only.
        /// </summary>
        public void Get11G101GBColumnPos(bool bShowFrame = true)
        {
            // At least one group is needed, and the first group must have at least one entry,
            // because temp2 starts from it.
            if (ColumnTableHead == null||ColumnTableHead.First == null) return;
            if ((ColumnTableHead.First.Value.GBColumnHead == null) ||
                (ColumnTableHead.First.Value.GBColumnHead.First == null)) return;
            

            float fheigh = (TGsGlobal.WStates.Width.CDWidth.acolnumber +
                            TGsGlobal.WStates.Width.CDWidth.heigh +
                            TGsGlobal.WStates.Width.CDWidth.steel +
                            TGsGlobal.WStates.Width.CDWidth.density +
                            TGsGlobal.WStates.Width.CDWidth.sect) *
                           TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // A nonzero oMaxAColNum fixes the entries per row. Zero lets GetTitleSizeByColumnNum
            // choose from the page sizes, and when it succeeds it also sets xmax and ymax to the
            // chosen frame size.
            short oNum = TGsGlobal.WStates.ShowParameter.oMaxAColNum;
            short oCol;
            float xmax = TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize - TGsGlobal.WStates.DrawWindow.CanvasWin.x_minsize;
            float ymax = TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize - TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize;
            short iNumber = GetAllGBColumnNum();
            if ((oNum == 0) && (GetTitleSizeByColumnNum(iNumber, out oCol,
                                                TGsGlobal.WStates.DrawWindow.CanvasWin.proportion,
                                          TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize - TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize,
                                                ref xmax, ref ymax)))
                oNum = oCol;
            // Prevents division by zero when neither source produced a count.
            if (oNum < 1) oNum = 1;
            // The rows needed are ceil(iNumber / oNum). For example, 25 entries at 4 per row give
            // 6 remainder 1, so 7 rows.
            short oColu = (short)(iNumber / oNum);
            if (iNumber % oNum != 0) oColu++;
            //允许的最大行数
            short maxrow = (short)((TGsGlobal.WStates.DrawWindow.CanvasWin.y_maxsize -
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize) / fheigh);
            // maxrow is the number of rows of height fheigh that fit in the canvas height,
            // truncated and at least 1.
            if (maxrow < 1) maxrow = 1;
            float x0,x1;
            float y0,y1;
            
            float w = 0.0025f;
            bool bMore = false;
            // When there are more rows than the canvas holds, the rows are capped and each row is
            // widened instead. With 25 entries and maxrow 5, oNum becomes 5, and xmax becomes the
            // row width: the entries, the title column and 6*w, scaled.
            if (oColu > maxrow)
            {
                oColu = maxrow;
                oNum = (short)(iNumber / oColu);
                if (iNumber % oColu != 0) oNum++;
                xmax = (oNum * TGsGlobal.WStates.Width.CDWidth.width 
                             + TGsGlobal.WStates.Width.CDWidth.DDTitlew +6*w) *
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                bMore = true;
            }
            
            //求得标题的坐标轴
            //找到该标题所在的位置
            float hmax = ymax / TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Together with hmax, this converts the frame back to unscaled page units so it can be
            // compared with page sizes.
            float wmax = xmax / TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float page_x_coor, page_y_coor;
            page_x_coor = page_y_coor = 0.0f;
            oCol = 0;
            float w0, h0;
            // Picks the first page on which both the frame's height and width are below 1.2 times
            // the page's. If no page qualifies, the last page is used; with no pages at all, the
            // offsets stay 0.
            for (; oCol < TGsGlobal.WStates.pPageInform.oPageNum; oCol++)
            {
                // When chPageDirs is 0 the page length serves as the width; otherwise length and
                // width are swapped.
                if (TGsGlobal.WStates.pPageInform.chPageDirs[oCol] == 0)
                {
                    w0 = TGsGlobal.WStates.pPageInform.fPageLengths[oCol];
                    h0 = TGsGlobal.WStates.pPageInform.fPageWidths[oCol];
                }
                else
                {
                    w0 = TGsGlobal.WStates.pPageInform.fPageWidths[oCol];
                    h0 = TGsGlobal.WStates.pPageInform.fPageLengths[oCol];
                }

                // && binds tighter than ||, so the test reads (fits both ways) || (last page).
                if ((hmax < h0 * 1.2f) && (wmax < w0 * 1.2f) || (oCol == TGsGlobal.WStates.pPageInform.oPageNum - 1))
                {
                    page_x_coor = TGsGlobal.WStates.pPageInform.fPageLefts[oCol];
                    page_y_coor = TGsGlobal.WStates.pPageInform.fPageTops[oCol];
                    break;
                }
            }
            // When rows were capped, the widened frame also makes room for the page's left offset.
            if (bMore) xmax += (page_x_coor+w) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The table sits entirely left of the canvas minimum x, 5 units beyond the frame
            // width, with its top at the canvas bottom plus the frame height.
            x0 = TGsGlobal.WStates.DrawWindow.CanvasWin.x_minsize - (xmax + 5.0f);
            y0 = TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize + ymax;
            // Shifts inward by the page's left and top offsets plus the small margin w, scaled.
            x0 += (page_x_coor+w) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            y0 -= (page_y_coor+w) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
           

            // temp1 and temp2 are the group cursor and the entry cursor. Each row call advances
            // them past the entries it placed.
            TLinkedListNode<TGBContColumn> temp1 = ColumnTableHead.First;
            TLinkedListNode<TGBColumn> temp2 = temp1.Value.GBColumnHead.First;
            oCol = 0;
            bool bMulti = false;
                // One call per row, each row fheigh below the previous one. With fheigh 5, row 0
                // has its top at y0 and row 2 at y0 - 10. Get11G101ALineCDPos reads
                // TableRange.ddx0 and ddy0, so both are set before the call.
                for (; oCol < oColu; oCol++)
                {
                    TGsGlobal.WStates.TableRange.ddx0 = x0;
                    TGsGlobal.WStates.TableRange.ddy0 = y0 - oCol * fheigh;
                    TGsGlobal.WStates.TableRange.ddx1 = (short)0;
                    TGsGlobal.WStates.TableRange.ddy1 =
                        TGsGlobal.WStates.TableRange.ddy0 - (oCol + 1) * fheigh;
                    
                    // Once the cursors run out the call returns null, and any later rows get
                    // nothing.
                    temp1 = TGsGlobal.WStates.GraphGroup.Get11G101ALineCDPos(temp1, ref temp2, oNum);

                }
            
        }
        /// <summary>
        /// Counts the entries the table will lay out: the sum of every group's entry count, less
        /// one for each of a group's first two entries whose cell is an Ho or Hj text cell. Returns
        /// 0 when there are no groups.
        /// </summary>
        public short GetAllGBColumnNum()
        {
            if (ColumnTableHead == null||ColumnTableHead.First == null) return 0;
            TLinkedListNode<TGBContColumn> temp1;
            short temp2;

            short iNumber = 0;
            temp1 = ColumnTableHead.First;
            do
            {
                // A group with a null GBColumnHead counts as zero.
                temp2 = (short)((temp1.Value.GBColumnHead == null) ? 0 : temp1.Value.GBColumnHead.Count);
                // Only the first two entries are inspected. SizeToStates runs before each MyString
                // test because it fills that shared state.
                if ((temp1.Value.GBColumnHead != null) && (temp1.Value.GBColumnHead.First != null))
                {
                    if ((temp1.Value.GBColumnHead.First.Value.Cell[0] != null) &&
                        (temp1.Value.GBColumnHead.First.Value.Cell[0].GetCellType() == (sbyte)XDrawCell.xDrawCell))
                    {
                        temp1.Value.GBColumnHead.First.Value.Cell[0].SizeToStates();
                        if ((TGsGlobal.WStates.Parameter.MyString.str == "Ho") || (TGsGlobal.WStates.Parameter.MyString.str == "Hj"))
                            temp2--;
                    }
                    // temp2 > 1 guarantees that a second entry exists before First.Next is
                    // dereferenced. Because it tests the already lowered count, a group of two
                    // whose first entry is Ho/Hj has temp2 = 1, and its second entry is not
                    // inspected. Three entries with an Ho first and an Hj second go 3, then 2,
                    // then 1.
                    if ((temp2 > 1) && (temp1.Value.GBColumnHead.First.Next.Value.Cell[0] != null) &&
                        (temp1.Value.GBColumnHead.First.Next.Value.Cell[0].GetCellType() == (sbyte)XDrawCell.xDrawCell))
                    {
                        temp1.Value.GBColumnHead.First.Next.Value.Cell[0].SizeToStates();
                        if ((TGsGlobal.WStates.Parameter.MyString.str == "Ho") || (TGsGlobal.WStates.Parameter.MyString.str == "Hj"))
                            temp2--;

                    }
                }
                iNumber += temp2;

                temp1 = temp1.Next;
            }
            while (temp1 != null);

            return iNumber;
        }

        /// <summary>
        /// Looks for the first page that can hold iNumber entries, working out how many fit across
        /// and whether the resulting rows fit vertically. On success it sets the frame size to the
        /// page size times fProportion and returns true, with iColuNum holding that page's per-row
        /// count. It returns false when no page fits, or when the first fitting page, scaled, is
        /// taller than fLimitHeight. iColuNum is set in every case, and stays 0 with no pages.
        /// </summary>
        public bool GetTitleSizeByColumnNum(
             int iNumber, out short iColuNum,
             float fProportion,
            float fLimitHeight,
            ref float fFrameWidth,
            ref float fFrameHeight)
        {
            iColuNum = 0;
            float w, h;
            float fSingleTableWidth = TGsGlobal.WStates.Width.CDWidth.width;
            float fSingleTableHeight = TGsGlobal.WStates.Width.CDWidth.sect + TGsGlobal.WStates.Width.CDWidth.acolnumber + TGsGlobal.WStates.Width.CDWidth.heigh + 
                                                                              TGsGlobal.WStates.Width.CDWidth.steel + TGsGlobal.WStates.Width.CDWidth.density;
            // The title column width is subtracted once from each row.
            float fOnTableWidth = TGsGlobal.WStates.Width.CDWidth.DDTitlew;
 
            float page_x_coor;  //each page left_up corner x
            float page_y_coor;  //...................  y
            float fBeginSingleheigh;
            //检查每个图纸是否可以放下
            
            for (short ii = 0; ii < TGsGlobal.WStates.pPageInform.oPageNum; ii++)
            {
                //获得页的大小，如果得到的是横向的页面，需要转换
                float h0, w0;
                float fActuallyHeight;
                if (TGsGlobal.WStates.pPageInform.chPageDirs[ii] == 0)
                {
                    w0 = TGsGlobal.WStates.pPageInform.fPageLengths[ii];
                    h0 = TGsGlobal.WStates.pPageInform.fPageWidths[ii];
                }
                else
                {
                    w0 = TGsGlobal.WStates.pPageInform.fPageWidths[ii];
                    h0 = TGsGlobal.WStates.pPageInform.fPageLengths[ii];
                }
                
                // The usable width, less the margins and the title column, is divided by the entry
                // width and truncated. For example, width 420, margins 25 and 5, title 20 and
                // entry 30 give 370/30 = 12.3, so 12.
                iColuNum =
                    (short)(((w0 - TGsGlobal.WStates.pPageInform.fPageLefts[ii]
                                  - TGsGlobal.WStates.pPageInform.fPageRights[ii]-fOnTableWidth) / fSingleTableWidth));
                // At least one entry per row, even when the page is too narrow.
                if (iColuNum < 1) iColuNum = 1;
                
                //以此来求个表，从高度方向到行单个单元的高度中去查找
                fActuallyHeight =  fSingleTableHeight * ((iNumber - 1) / iColuNum + 1.0f);

                // The height uses rows = (iNumber - 1) / iColuNum + 1 with integer division, which
                // is a ceiling. For example, 10 entries at 4 per row give 9/4 = 2 plus 1, so 3
                // rows; iNumber 0 gives -1/4 = 0 in C#, so 1 row. The page passes when that height
                // is below the page height minus the top and bottom margins.
                if (fActuallyHeight < h0 - TGsGlobal.WStates.pPageInform.fPageTops[ii]
                                         - TGsGlobal.WStates.pPageInform.fPageBottoms[ii])  //height is enough
                {
                    w = w0;
                    h = h0;
                    // A fitting page whose scaled height exceeds fLimitHeight by more than 0.01
                    // ends the search with false, and later pages are not tried.
                    if (fLimitHeight < h * fProportion - 0.01) return false;
                
                    fFrameWidth = w*fProportion;
                    fFrameHeight = h*fProportion;

                    return true;
                }

            }

            return false;//the heigh is not enough
        }
        /// <summary>
        /// Places one row: starting right of the title column at TableRange.ddx0, every entry that
        /// is not an Ho/Hj cell gets a CDWidth.width-wide rectangle, across group boundaries, until
        /// oCol entries are placed. Returns the group to continue from and sets temp2 to the entry
        /// inside it, or returns null when the entries run out. temp2 must lie in fgbdd's
        /// GBColumnHead.
        /// </summary>
        public TLinkedListNode<TGBContColumn> Get11G101ALineCDPos(TLinkedListNode<TGBContColumn> fgbdd,
                                                ref TLinkedListNode<TGBColumn> temp2,
                                                short oCol)
        {
            float x0, x1;
            float y0, y1;
            TLinkedListNode<TGBContColumn> pgbdd;
            TLinkedListNode<TGBColumn> pgbcd;

            if (fgbdd == null) return null;

            float fheigh = (TGsGlobal.WStates.Width.CDWidth.acolnumber +
                            TGsGlobal.WStates.Width.CDWidth.heigh +
                            TGsGlobal.WStates.Width.CDWidth.steel +
                            TGsGlobal.WStates.Width.CDWidth.density +
                            TGsGlobal.WStates.Width.CDWidth.sect) *
                           TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Counting starts at 0 on every call, so each row begins empty.
            short ii = 0;
            x0 = TGsGlobal.WStates.TableRange.ddx0 + TGsGlobal.WStates.Width.CDWidth.DDTitlew*TGsGlobal.WStates.DrawWindow.CanvasWin.proportion; ;
            
            pgbdd = fgbdd;
            pgbcd = temp2;
            bool bHoOrHj = false;
            do
            {
                bHoOrHj = false;
                if ((pgbcd.Value.Cell[0] != null) && (pgbcd.Value.Cell[0].GetCellType() == (sbyte)XDrawCell.xDrawCell))
                {
                    pgbcd.Value.Cell[0].SizeToStates();
                    if ((TGsGlobal.WStates.Parameter.MyString.str == "Ho") || (TGsGlobal.WStates.Parameter.MyString.str == "Hj"))
                        bHoOrHj = true;
                }

                // Ho/Hj cells get no rectangle and do not count toward oCol.
                if (!bHoOrHj)
                {


                    pgbcd.Value.m_fShowUpLeftX = x0;
                    pgbcd.Value.m_fShowUpLeftY = TGsGlobal.WStates.TableRange.ddy0;

                    // Each placed entry moves x on by the fixed width. For example, width 0.03 at
                    // proportion 100 moves 3 units.
                    x1 = x0 + TGsGlobal.WStates.Width.CDWidth.width * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    pgbcd.Value.m_fShowDownRightX = x1;
                    pgbcd.Value.m_fShowDownRightY = pgbcd.Value.m_fShowUpLeftY - fheigh;


                    ii++;

                    x0 = x1;
                }

                // The row is full, so the method returns the cursor just past this entry, moving
                // into the next group if this was its last entry.
                if (ii >= oCol)
                {
                    if (pgbcd == pgbdd.Value.GBColumnHead.Last)
                    {
                        // The row filled exactly at the final entry, so null tells the caller that
                        // nothing remains.
                        if (pgbdd.Next == null) return null;
                        temp2 = pgbdd.Next.Value.GBColumnHead.First;
                        return pgbdd.Next;
                    }
                    else
                    {
                        temp2 = pgbcd.Next;
                        return pgbdd;
                    }
                }
                // Otherwise it steps to the next entry, crossing to the next group's first entry
                // at a group end. The loop ends after the last group.
                if (pgbcd == pgbdd.Value.GBColumnHead.Last)
                {
                    if (pgbdd.Next != null)
                        pgbcd = pgbdd.Next.Value.GBColumnHead.First;
                    pgbdd = pgbdd.Next;
                }
                else
                {
                    pgbcd = pgbcd.Next;
                }

            } while (pgbdd != null);

            return null;

        }
        /// <summary>
        /// Returns when there are no groups or the mode is cNoTable, and lays out the table only
        /// when chColTable is 3; any other value does nothing here.
        /// </summary>
        public void GetGBContColumnPos(bool bShowFrame = true)
        {
            if ((ColumnTableHead == null) || (ColumnTableHead.First == null)) return;

            if (TGsGlobal.WStates.ShowParameter.chColTable == (byte)TColTablePos.cNoTable) return;

            if (TGsGlobal.WStates.ShowParameter.chColTable == 3)
                Get11G101GBColumnPos(bShowFrame);
                       
        }
        /// <summary>
        /// Draws each TGBACol in this object's list. Then, when IsColShowInAColTable is true and
        /// groups exist, each contiguous-column group draws itself through Show11G101CDInDD.
        /// </summary>
        public void ShowAllGBACol()
        {
            if ((GBAColHead != null)&&(GBAColHead.First!=null))
            {
                foreach (TGBACol gbacol in GBAColHead)
                    gbacol.ShowAGBACol();
            }
            if ((TGsGlobal.WStates.GraphGroup.IsColShowInAColTable())&&
                (ColumnTableHead != null) && (ColumnTableHead.First != null))
            {
                foreach (TGBContColumn gbcontcol in ColumnTableHead)
                    gbcontcol.Show11G101CDInDD();
            }
        }
        
        /// <summary>
        /// Tests whether a rectangle given in device coordinates overlaps any line segment in the
        /// canvas graph list. Each segment becomes a thin rectangle about its midpoint, with width
        /// 0.005, the segment's length, and its direction cosine and sine, and is passed to
        /// OverLap. Returns true at the first overlap; otherwise, or for an empty list, returns
        /// false.
        /// </summary>
        public bool OverLapGroupGraph(float xxx, float yyy, float hhh, float lll, float angle, sbyte flag,
                                      string szGroupName)
        {
            float xx, yy;
            // Converts the query position to user units; the size pair goes through the same
            // DeviceToUser call next.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out xx, out yy, xxx, yyy);
            float hh, ll;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out hh, out ll, hhh, lll);
            float x0, y0, wid, len;
            float wid0 = 1.0f;
            float sin0 = 0.0f;
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead != null)
            {
                if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead.First != null)
                {
                    TLineSeg linesrc;

                    foreach (TGraph gh in TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead)
                    {
                        // The exact type comparison means objects of classes derived from TLineSeg
                        // are not tested.
                        if (gh.GetType() == typeof(TLineSeg))
                        {
                            linesrc = (TLineSeg)gh;
                            x0 = (linesrc.m_End1.x + linesrc.m_End2.x)*0.5f;
                            y0 = (linesrc.m_End1.y + linesrc.m_End2.y)*0.5f;

                            wid = 0.005f;
                            //求出该点角度
                            len = (float)Math.Sqrt((double)((linesrc.m_End1.x-linesrc.m_End2.x)*(linesrc.m_End1.x-linesrc.m_End2.x) +
                                                             (linesrc.m_End1.y - linesrc.m_End2.y)*(linesrc.m_End1.y - linesrc.m_End2.y)));
                            // Segments of length 0.001 or less are skipped, which also avoids
                            // dividing by zero. A segment from (0,0) to (3,4) gives midpoint
                            // (1.5,2), len 5, wid0 0.6 and sin0 0.8.
                            if (len > 0.001f)
                            {
                                wid0 = (linesrc.m_End2.x - linesrc.m_End1.x)/len;
                                sin0 = (linesrc.m_End2.y - linesrc.m_End1.y)/len;
                                if (OverLap(xx, yy, hh, ll, angle, flag,
                                            x0, y0, wid, len, wid0, sin0)) return true;

                            }
                        }
                    }
                }
                
            }

            return false;
        }

        /// <summary>
        /// Adds the bars described by cell c to a running bar table of counts, types and diameters,
        /// with oSteelNum entries in use. SizeToStates loads the cell into
        /// TGsGlobal.WStates.Parameter, and each case reads the matching Parameter block. Only
        /// xRein, xTwoRowRein, xPlusSteel and xPlusSteels add bars; every other cell type is
        /// ignored.
        /// </summary>
        public void GetSteelNumAndDiam(TCell c, ref short oSteelNum, sbyte[] chSteelNums, sbyte[] chSteelTypes, sbyte[] chSteelDiams)
        {
            if (c == null) return;
            c.SizeToStates();
            switch (c.GetCellType())
            {
                case (sbyte)XDrawCell.xEmptyCell:
                    break;
                case (sbyte)XDrawCell.xRein:
                    sbyte diam, type, num;
                    diam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type = TGsGlobal.WStates.Parameter.Steel.type;
                    num = TGsGlobal.WStates.Parameter.Steel.number;
                    // One bar group, whose count, type and diameter are merged into the table.
                    AddSteelNumAndDiam(num, type, diam, ref oSteelNum, chSteelNums, chSteelTypes, chSteelDiams);
                    break;
                case (sbyte)XDrawCell.xDist:
                    break;
                case (sbyte)XDrawCell.xTwoRowRein:
                    // diam0, type0 and num0 are declared in this section, but a switch block is
                    // one scope in C#, so the xPlusSteel section reuses them after assigning new
                    // values.
                    sbyte diam0, type0, num0;
                    diam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    num = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                    diam0 = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                    type0 = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                    num0 = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;

                    // Two bar groups are merged one after the other. If they share a diameter,
                    // their counts add up in one entry.
                    AddSteelNumAndDiam(num, type, diam, ref oSteelNum, chSteelNums, chSteelTypes, chSteelDiams);
                    AddSteelNumAndDiam(num0, type0, diam0, ref oSteelNum, chSteelNums, chSteelTypes, chSteelDiams);

                    break;
                case (sbyte)XDrawCell.xStirrup:
                    break;
                case (sbyte)XDrawCell.xOtherCell:
                    break;
                case (sbyte)XDrawCell.xEmbededParts:
                    break;
                case (sbyte)XDrawCell.xPlusSteel:
                    diam = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                    type = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                    num = TGsGlobal.WStates.Parameter.PlusSteel.number1;
                    diam0 = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                    type0 = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                    num0 = TGsGlobal.WStates.Parameter.PlusSteel.number2;

                    AddSteelNumAndDiam(num, type, diam, ref oSteelNum, chSteelNums, chSteelTypes, chSteelDiams);
                    AddSteelNumAndDiam(num0, type0, diam0, ref oSteelNum, chSteelNums, chSteelTypes, chSteelDiams);

                    break;
               case (sbyte)XDrawCell.xStirruped:
                    break;
                case (sbyte)XDrawCell.xPlusSteels:
                    // Up to 10 groups are read, and a zero count ends the list. Counts are taken
                    // as absolute values, so a negative count adds bars just as a positive one
                    // does.
                    for (int jj = 0; jj < 10;jj++)
                    {
                        if (TGsGlobal.WStates.Parameter.PlusSteels.number[jj] == 0) break;
                        
                        AddSteelNumAndDiam((sbyte)Math.Abs(TGsGlobal.WStates.Parameter.PlusSteels.number[jj]),
                                           TGsGlobal.WStates.Parameter.PlusSteels.type[jj],
                                           TGsGlobal.WStates.Parameter.PlusSteels.diameter[jj],
                                           ref oSteelNum, chSteelNums, chSteelTypes, chSteelDiams);

                    }
                    break;
                case (sbyte)XDrawCell.xDesignedCell:
                    break;
                 case (sbyte)XDrawCell.x11G101CDX:
                    break;
                case (sbyte)XDrawCell.x11G101CDY:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Merges one bar group into three parallel arrays kept in descending order of diameter. An
        /// equal diameter adds to that entry's count and keeps its original type. A larger diameter
        /// is inserted before the first smaller one, shifting the tail up. For example, diameters
        /// [25, 20] plus 22 give [25, 22, 20]; adding 20 with count 4 then raises the 20 entry by
        /// 4.
        /// </summary>
        public void AddSteelNumAndDiam(sbyte number, sbyte type, sbyte diameter,
                                                       ref short oSteelNum,
                                                       sbyte[] chSteelNums, sbyte[] chSteelTypes, sbyte[] chSteelDiams)
        {
            short iNum;
            for (iNum = 0; iNum < oSteelNum; iNum++)
            {
                if (diameter == chSteelDiams[iNum])
                {
                    chSteelNums[iNum] += number;
                    return;
                }
                else if (diameter > chSteelDiams[iNum])
                {
                    short jj;
                    // The shift runs from the end downward so that no entry is overwritten before
                    // it is copied. It writes index oSteelNum, so the arrays need room for one
                    // more entry than are in use.
                    for (jj = oSteelNum; jj > iNum; jj--)
                    {
                        chSteelNums[jj] = chSteelNums[jj - 1];
                        chSteelTypes[jj] = chSteelTypes[jj - 1];
                        chSteelDiams[jj] = chSteelDiams[jj - 1];
                    }
                    chSteelNums[iNum] = number;
                    chSteelTypes[iNum] = type;
                    chSteelDiams[iNum] = diameter;
                    oSteelNum++;
                    return;
                }
            }

            // The diameter is the smallest so far, so it is appended, but only while fewer than 10
            // entries are used. At 10, a message box is shown and the group is not recorded.
            if (iNum == oSteelNum)
            {
                if (oSteelNum < 10)
                {
                    chSteelNums[iNum] = number;
                    chSteelTypes[iNum] = type;
                    chSteelDiams[iNum] = diameter;
                    oSteelNum++;
                    return;
                }
                else
                    MessageBox.Show("增加钢筋根数和直径时类型太多");
            }
        }
        //得到剪力墙中小梁的数目
        public short GetLittleBeamNum()
        {
            // Counts the beams for which IsLittleBeam is true, in both the major and the secondary
            // beam tables. When fLittleBeam is 0.1 or less, the count is 0 and the tables are not
            // read.
            short nn = 0;
            TLinkedListNode<TGBContBeam> temp;
            if (TGsGlobal.WStates.ShowParameter.fLittleBeam > 0.1f)
            {
                if ((MajorTableHead != null) && (MajorTableHead.First != null))
                {
                    temp = MajorTableHead.First;
                    do
                    {
                        if (temp.Value.IsLittleBeam()) nn++;
                        temp = temp.Next;

                    } while (temp != null);
                }
                if ((SecondTableHead != null) && (SecondTableHead.First != null))
                {
                    temp = SecondTableHead.First;
                    do
                    {
                        if (temp.Value.IsLittleBeam()) nn++;
                        temp = temp.Next;

                    } while (temp != null);
                }
            }

            return nn;
        }
         
        /// <summary>
        /// Writes the label for standard floor stdlayer into s. For the first standard floor of a
        /// drawing with bBase set, the label is fixed text. Otherwise the natural floors run from
        /// one past the previous standard floor's last floor (or from 1) to geostdfloor[stdlayer -
        /// 1], and their JJRelation entries give the first number, the last number and the tower.
        /// stdlayer must be at least 1.
        /// </summary>
        public void GetJianLayerRange(short stdlayer, 
                                      ref string s,
                                      bool bColWall = false)
        {
            s = "";
            if ((TGsGlobal.WStates.WorkDrawCtrl.bBase) && (stdlayer == 1))
            {
                s = "基础";
                return;
            }
            //求得此时对应塔剪的层数
            short layer;
            short layer1;
            // For example, geostdfloor {3, 7} and stdlayer 2 give layer = 3 + 1 = 4 and layer1 =
            // 7, so floors 4 to 7.
            if (stdlayer == 1) layer = 1;
            else
                layer = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2] + 1);

            layer1 = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];

            short oTower, oFrom;
            short oTo;
            // JJRelation is indexed by floor minus 1.
            oFrom = TGsGlobal.WStates.JJRelation[layer - 1].jian;
            oTower = TGsGlobal.WStates.JJRelation[layer - 1].tower;
            oTo = TGsGlobal.WStates.JJRelation[layer1 - 1].jian;
            
            // With bColWall, both numbers drop by one and 0 is skipped, so 1 becomes -1 and 3
            // becomes 2.
            if (bColWall)
            {
                oFrom--;
                if (oFrom == 0) oFrom--;
                oTo--;
                if (oTo == 0) oTo--;

            }

            // For tower 1 or less, the label is a plain number, or a range when the standard floor
            // spans more than one natural floor. The choice compares floors, so a range is written
            // even when both ends carry the same number.
            if (oTower <= 1)
            {
                if (layer != layer1)
                    s =string.Format("{0}~{1}",oFrom, oTo);
                else s = string.Format("{0}",oFrom);
            }
            else
            {
                string temp = oFrom.ToString();
                // The tower letter is 'A' (code 65) plus tower - 2, so tower 2 gives A and tower 3
                // gives B. The label is the letter, the tower character, then the number or range;
                // tower 3 from 4 to 6 gives B塔4~6.
                char c = Convert.ToChar(65 + oTower - 2);//塔的编号
                s = "";
                s = s + c;
                s = s + "塔";
                if (layer != layer1)
                    temp += "~" + oTo.ToString();
                s = s + temp;
            }

            return;
        }
       /// <summary>
       /// Loads four bar tables from a .lib file named after the current file with its extension
       /// replaced, so plan.dat becomes plan.lib. Returns true without reading when there is no
       /// file name, and false when the name has no dot or the file is missing. The blocks are read
       /// in a fixed order: SlabSort, ReinfSort, SreinSort, BreinSort. Each block is a count
       /// followed by that many records of two or three integers.
       /// </summary>
       public bool ReadReinfSort()
        {
            string sFileName = TGsGlobal.WStates.Path.FileName;
            if (sFileName.Length == 0) return true;
            int it = sFileName.LastIndexOf(@".");
            if (it < 0) return false;
            sFileName = sFileName.Substring(0, it);
            sFileName += ".lib";
            if (!File.Exists(sFileName))
                return false;
            StreamReader objIn = new StreamReader(sFileName);
            int[] iarray = new int[3];
            // number is reset before reading, and if the count cannot be read the block stays at
            // 0. The lists are added to and are not cleared here.
            TGsGlobal.WStates.SlabSort.number = 0;
            if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 1, ref iarray))
                TGsGlobal.WStates.SlabSort.number = (short)iarray[0];
            int ii = 0;
            // A record that fails to read adds nothing, but the loop still counts it, so number
            // can exceed the entries added. Each record holds a diameter and a length.
            for (;ii < TGsGlobal.WStates.SlabSort.number; ii++)
            {
                if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 2, ref iarray))
                {
                    TGsGlobal.WStates.SlabSort.diameter.Add((sbyte)iarray[0]);
                    TGsGlobal.WStates.SlabSort.length.Add((short)iarray[1]);
                }
            }


            // Same layout as the previous block, with each record holding a diameter and an
            // interval.
            TGsGlobal.WStates.ReinfSort.number = 0;
            if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 1, ref iarray))
                TGsGlobal.WStates.ReinfSort.number = (short)iarray[0];
            ii = 0;
            for (;ii < TGsGlobal.WStates.ReinfSort.number; ii++)
            {
                if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 2, ref iarray))
                {
                    TGsGlobal.WStates.ReinfSort.diameter.Add((sbyte)iarray[0]);
                    TGsGlobal.WStates.ReinfSort.interval.Add((short)iarray[1]);
                }
            }


            // Three values per record: diameter, interval and length.
            TGsGlobal.WStates.SreinSort.number = 0;
            if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 1, ref iarray))
                TGsGlobal.WStates.SreinSort.number = (short)iarray[0];
            ii = 0;
            for (;ii < TGsGlobal.WStates.SreinSort.number; ii++)
            {
                if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 3, ref iarray))
                {
                    TGsGlobal.WStates.SreinSort.diameter.Add((sbyte)iarray[0]);
                    TGsGlobal.WStates.SreinSort.interval.Add((short)iarray[1]);
                    TGsGlobal.WStates.SreinSort.length.Add((short)iarray[2]);

                }
            }

            // Same three-value layout as the previous block, read into BreinSort.
            TGsGlobal.WStates.BreinSort.number = 0;
            if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 1, ref iarray))
                TGsGlobal.WStates.BreinSort.number = (short)iarray[0];
            ii = 0;
            for (;ii < TGsGlobal.WStates.BreinSort.number; ii++)
            {
                if (TGsGlobal.ReadIntegersFromFile(objIn, 0, 3, ref iarray))
                {
                    TGsGlobal.WStates.BreinSort.diameter.Add((sbyte)iarray[0]);
                    TGsGlobal.WStates.BreinSort.interval.Add((short)iarray[1]);
                    TGsGlobal.WStates.BreinSort.length.Add((short)iarray[2]);
                }
            }

            objIn.Close();

            return true;
        }
    }
}
