/*
 * Lays out and draws the annotation parts of a wall and column reinforcement drawing on the shared
 * canvas in TGsGlobal.WStates. These are the numbered notes block at rightdowndes, the title with
 * its 1:scale text and underlines at middowndes, an elevation table drawn shrunk toward its
 * top-right corner, and the positions of column-table cells. The table layout runs in a fixed
 * order: GetGBAColPos first sets each cell's right edge through GetAColCellWidthInTable, because
 * GetAColShowRowNum and GetTitleSizeByAColWide measure cells from those edges. Get11G101GBAColPos
 * then picks a page, counts bands and places the cells. State is shared through the group's lists
 * (GraphHead, ColWallHead, GBAColHead, ColumnTableHead), the global width settings and
 * TGsGlobal.WStates.TableRange, while OnWallBranch and GetAColumnPointTo are lookups over
 * ColWallHead.
 */
using System;

namespace PrivoNia
{
    //区域条件图
    public partial class TWGraphGroup : TWGraph
    {
        //绘制应用于墙、柱、条基绘图时的相关钢筋说明
        public void PlotColWallSteelDes(short stdlayer)
        {
            float x, y, tempx, tempy, tempw, temph, width, height, fWidth, fHeight;
            string sztemp;

            bool isExistCol = false;
            // Line height is 0.004 paper units times the drawing proportion, and width is half of
            // it; with proportion 100, height is 0.4 and width 0.2, so each note line below steps
            // down by height + width = 0.6.
            height = 0.004f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            width = height * 0.50f;

            // Everything drawn afterwards, notes and title alike, lands on the layer set here.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("公共图层");
            // stdlayer 0 gets only a fixed title and no notes block; any other value draws the
            // notes and builds the title from the layer name.
            if (0 == stdlayer)
            {
                sztemp = "条基施工图";
            }
            else//Q也在此标注钢筋说明
            {
                short pStdFloor;
                if (1 != stdlayer)
                {
                    pStdFloor = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 2];
                }

                //右下角文字说明
                {
                    pStdFloor = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[stdlayer - 1];
                    // The notes block is anchored at rightdowndes; the first note starts one line
                    // step below its y, so the header drawn later sits above it.
                    x = rightdowndes.x;
                    y = rightdowndes.y;

                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.004f, 0.0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    // fHeight and fWidth accumulate the block's extent; fWidth starts at 1.0 and
                    // only grows, and both are written to rightdowndes here and again after
                    // drawing.
                    fHeight = 0.0f;
                    fWidth = 1.0f;

                    fHeight += height;
                    tempx = x + (11 * height * 0.6f);
                    tempy = y - height - width;
                    rightdowndes.h = fHeight;
                    rightdowndes.l = fWidth;

                    sztemp = "";
                    // sztemp receives the name for DrawWindow.stdlayer (not the stdlayer
                    // argument), to which a title suffix is appended below.
                    TGsGlobal.WStates.GraphGroup.GetJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref sztemp, true);

                    // Notes are drawn only when at least one TGBACol exists, and the first one's
                    // m_chYSBY decides the wording of note 2 for the whole block.
                    if (GBAColHead != null && GBAColHead.First != null)
                    {
                        isExistCol = true;
                        // Each note line follows one pattern: draw left-aligned at the current y,
                        // add the first out value plus the gap to the block height, keep the
                        // largest second out value as the block width, then move y down one step
                        // of height + width.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, tempy, "1.本图应结合国标图集16G101-1和14G330一起使用;", out tempw, out temph, 256);
                        fHeight += tempw + width;
                        if (fWidth < temph)
                        {
                            fWidth = temph;
                        }
                        tempy = tempy - height - width;

                        // With m_chYSBY equal to 1, note 2 gains two continuation lines indented
                        // by two spaces; otherwise only its first line is drawn.
                        if (GBAColHead.First.Value.m_chYSBY == 1)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, tempy, "2.图中剪力墙阴影区为14G330的Lc1区,按表中钢筋配置;", out tempw, out temph, 256);
                            fHeight += tempw + width;
                            if (fWidth < temph)
                            {
                                fWidth = temph;
                            }
                            tempy = tempy - height - width;

                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, tempy, "  约束边缘构件非阴影区为14G330的Lc2区,箍筋和拉筋的", out tempw, out temph, 256);
                            fHeight += tempw + width;
                            if (fWidth < temph)
                            {
                                fWidth = temph;
                            }
                            tempy = tempy - height - width;

                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, tempy, "  排列方式详见14G330图2.1.2-1,该范围内竖筋同墙身竖筋;", out tempw, out temph, 256);
                            fHeight += tempw + width;
                            if (fWidth < temph)
                            {
                                fWidth = temph;
                            }
                            tempy = tempy - height - width;
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, tempy, "2.图中剪力墙阴影区为14G330的Lc1区,按表中钢筋配置;", out tempw, out temph, 256);
                            fHeight += tempw + width;
                            if (fWidth < temph)
                            {
                                fWidth = temph;
                            }
                            tempy = tempy - height - width;
                        }

                        // Note 3 is added only when chNoMarkBranchNoIsQ1 is 1, so the block holds
                        // two to five lines in total.
                        if (1 == TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x, tempy, "3.图中未注明墙身号为Q1。", out tempw, out temph, 256);
                            fHeight += tempw + width;
                            if (fWidth < temph)
                            {
                                fWidth = temph;
                            }
                            tempy = tempy - height - width;
                        }
                        // The title suffix depends on whether notes were drawn and is appended to
                        // the layer name fetched above.
                        sztemp += "墙柱钢筋图";
                    }
                    else
                    {
                        sztemp += "柱钢筋图";
                    }

                    x = rightdowndes.x;
                    // The final extent overwrites the provisional values set before drawing, so
                    // anything later reading rightdowndes sees the drawn block size.
                    rightdowndes.h = fHeight;
                    rightdowndes.l = fWidth;
                    // The header goes at the anchor itself, one step above the first note line,
                    // and only when notes exist.
                    if (isExistCol)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(rightdowndes.x, rightdowndes.y, "说明:", out tempw, out temph, 256);
                    }

                    // Releases the note font; each SetFont in this file is paired with a DelFont
                    // before another font is chosen.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                }
            }

            //比例尺说明
            x = middowndes.x + height;
            y = middowndes.y;

            // The title part is anchored at middowndes, shifted one text height right; sztemp is
            // non-empty in both branches above, since each assigns or appends a literal.
            short chLen = (short)sztemp.Length;
            if (chLen > 0)
            {
                // The title is drawn right-aligned so it ends at x, in a larger 0.010 font, and
                // its second out value becomes fWidth, the length of both underlines drawn below.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.010f, 0.0f, TGsGlobal.WStates.GraphColor.Text, "GS_Norm");
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDRight(x, y, sztemp, out tempw, out temph, 256);
                fWidth = temph;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.006f, 0.0f, TGsGlobal.WStates.GraphColor.Text, "GS_Norm");
                // The scale reads 1:proportion, so proportion 100 prints 1:100; it sits 0.0015 ×
                // proportion lower and one text height right of the title's end.
                sztemp = String.Format("1:{0}", TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                y -= 0.0015f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(x + height, y, sztemp, out tempw, out temph, 256);
                // middowndes takes the scale text's first out value as its height and the title's
                // plus the scale's second out values as its length.
                middowndes.h = tempw;
                middowndes.l = fWidth + temph;

                //draw line for describe
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 5, TGsGlobal.WStates.BLACK);
                // A two-point polyline runs from the title's left end to x at the scale's
                // baseline; it and the second line use different second SetPen arguments, 5 here
                // and 0 below.
                TCoord[] polyt = new TCoord[2];
                polyt[0].x = x - fWidth;
                polyt[0].y = y;
                polyt[1].x = x;
                polyt[1].y = y;
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(polyt, 2, 256);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.BLACK);
                // The second underline sits another 0.0015 × proportion lower, so with proportion
                // 100 the two lines are 0.15 apart.
                y -= 0.0015f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x - fWidth, y, x, y, 256);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }
        }

        //绘制标高对照表
        public void PlotHeightTable(string szOldGraphLayerName)
        {
            // Only the first type-22 child group whose first member carries szOldGraphLayerName is
            // drawn; the method returns right after it and draws nothing if no group matches.
            if (GraphHead != null && GraphHead.First != null)
            {
                float OldGraphLayerNamex0 = 0.0f;
                float OldGraphLayerNamey0 = 0.0f, OldGraphLayerNamedesx = 0.0f, OldGraphLayerNamedesy = 0.0f;
                TLinkedListNode<TWGraph> Graph1, Graph11;
                TWGraphGroup TableGroup;
                sbyte tz;

                OldGraphLayerNamedesy = OldGraphLayerNamedesx = OldGraphLayerNamey0 = OldGraphLayerNamex0 = 0.0f;

                Graph1 = GraphHead.First;
                do
                {
                    // Type 22 marks a nested TWGraphGroup, which the cast below relies on.
                    if (22 == Graph1.Value.GetGraphType())
                    {
                        TableGroup = (TWGraphGroup)Graph1.Value;
                        if (TableGroup.GraphHead != null && TableGroup.GraphHead.First != null && TableGroup.GraphHead.First.Value.m_szGraphLayerName == szOldGraphLayerName)
                        {
                            // First pass finds the anchor among all line endpoints: the highest y,
                            // and among endpoints within 0.01 of that y the largest x, i.e. the
                            // top-right corner of the table's lines. isExit stays false when the
                            // group has no lines, and then nothing is scaled.
                            float x10 = 0, y10 = 0;
                            bool isExit = false;
                            Graph11 = TableGroup.GraphHead.First;
                            do
                            {
                                tz = Graph11.Value.GetGraphType();
                                if (9 == tz)//线
                                {
                                    // The first line seeds the anchor with its start point; its
                                    // end point is still compared below.
                                    if (!isExit)
                                    {
                                        x10 = ((TWLineSeg)Graph11.Value).x1;
                                        y10 = ((TWLineSeg)Graph11.Value).y1;
                                        isExit = true;
                                    }
                                    else if (Math.Abs(y10 - ((TWLineSeg)Graph11.Value).y1) < 0.01f)
                                    {
                                        if (x10 < ((TWLineSeg)Graph11.Value).x1)
                                        {
                                            x10 = ((TWLineSeg)Graph11.Value).x1;
                                            y10 = ((TWLineSeg)Graph11.Value).y1;
                                        }
                                    }
                                    else if (y10 < ((TWLineSeg)Graph11.Value).y1)
                                    {
                                        x10 = ((TWLineSeg)Graph11.Value).x1;
                                        y10 = ((TWLineSeg)Graph11.Value).y1;
                                    }

                                    // Both endpoints pass the same test: with anchor (0, 10) and a
                                    // line from (5, 10.005) to (8, 12), the start point is within
                                    // 0.01 and further right, giving (5, 10.005), then the higher
                                    // end point gives (8, 12).
                                    if (Math.Abs(y10 - ((TWLineSeg)Graph11.Value).y2) < 0.01f)
                                    {
                                        if (x10 < ((TWLineSeg)Graph11.Value).x2)
                                        {
                                            x10 = ((TWLineSeg)Graph11.Value).x2;
                                            y10 = ((TWLineSeg)Graph11.Value).y2;
                                        }
                                    }
                                    else if (y10 < ((TWLineSeg)Graph11.Value).y2)
                                    {
                                        x10 = ((TWLineSeg)Graph11.Value).x2;
                                        y10 = ((TWLineSeg)Graph11.Value).y2;
                                    }
                                }
                                Graph11 = Graph11.Next;
                            } while (Graph11 != null);
                            // Second pass draws each member: its layer name is swapped to
                            // szOldGraphLayerName for the draw and restored at the end, and its
                            // geometry is scaled about the anchor, drawn, then put back.
                            Graph11 = TableGroup.GraphHead.First;
                            do
                            {
                                string s1 = Graph11.Value.m_szGraphLayerName;
                                Graph11.Value.m_szGraphLayerName = szOldGraphLayerName;
                                tz = Graph11.Value.GetGraphType();
                                // Each coordinate p becomes anchor + (p − anchor) /
                                // GetPrintAndDrawRatio(); with ratio 2 and anchor (100, 50), the
                                // point (80, 40) moves to (90, 45), so the table shrinks toward
                                // its top-right corner while that corner stays put.
                                if (isExit)
                                {
                                    if (9 == tz)//线
                                    {
                                        // The originals are kept in these shared locals, valid
                                        // only for the current member, which is why restoration
                                        // happens within the same iteration.
                                        OldGraphLayerNamex0 = ((TWLineSeg)Graph11.Value).x1;
                                        OldGraphLayerNamey0 = ((TWLineSeg)Graph11.Value).y1;
                                        OldGraphLayerNamedesx = ((TWLineSeg)Graph11.Value).x2;
                                        OldGraphLayerNamedesy = ((TWLineSeg)Graph11.Value).y2;

                                        ((TWLineSeg)Graph11.Value).x1 = x10 + (((TWLineSeg)Graph11.Value).x1 - x10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                        ((TWLineSeg)Graph11.Value).y1 = y10 + (((TWLineSeg)Graph11.Value).y1 - y10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                        ((TWLineSeg)Graph11.Value).x2 = x10 + (((TWLineSeg)Graph11.Value).x2 - x10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                        ((TWLineSeg)Graph11.Value).y2 = y10 + (((TWLineSeg)Graph11.Value).y2 - y10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                    }
                                    else if (8 == tz)//说明
                                    {
                                        OldGraphLayerNamex0 = ((TDescribe)Graph11.Value).describepos.x;
                                        OldGraphLayerNamey0 = ((TDescribe)Graph11.Value).describepos.y;
                                        ((TDescribe)Graph11.Value).describepos.x = x10 + (((TDescribe)Graph11.Value).describepos.x - x10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                        ((TDescribe)Graph11.Value).describepos.y = y10 + (((TDescribe)Graph11.Value).describepos.y - y10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                    }
                                    else if (14 == tz)//圆弧
                                    {
                                        // For arcs the center moves like a point and the radius is
                                        // divided by the ratio; OldGraphLayerNamedesx holds the
                                        // saved radius.
                                        OldGraphLayerNamex0 = ((TWArcSeg)Graph11.Value).x_center;
                                        OldGraphLayerNamey0 = ((TWArcSeg)Graph11.Value).y_center;
                                        OldGraphLayerNamedesx = ((TWArcSeg)Graph11.Value).radius;

                                        ((TWArcSeg)Graph11.Value).x_center = x10 + (((TWArcSeg)Graph11.Value).x_center - x10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                        ((TWArcSeg)Graph11.Value).y_center = y10 + (((TWArcSeg)Graph11.Value).y_center - y10) / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                        ((TWArcSeg)Graph11.Value).radius = ((TWArcSeg)Graph11.Value).radius / TGsGlobal.WStates.GetPrintAndDrawRatio();
                                    }
                                }

                                // Two label texts are drawn as vertical columns of single
                                // characters instead of through Show; every other member draws
                                // itself.
                                if (8 == tz)//说明
                                {
                                    TDescribe p10 = (TDescribe)Graph11.Value;
                                    float tempx, tempy, width, height;
                                    if (p10.describe == "底部加强区")
                                    {
                                        tempx = p10.describepos.x;
                                        tempy = p10.describepos.y;
                                        // This label starts 1.5 character heights above and half a
                                        // character left of its scaled position, and each
                                        // following character is one character height lower, with
                                        // charsize scaled by proportion.
                                        tempy += 1.5f * p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        tempx -= 0.5f * p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont(p10.name, p10.style, p10.charsize, 0.0f, TGsGlobal.WStates.BLACK, "GS_Rein");
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "底", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "部", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "加", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "强", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "区", out width, out height, 256);      //居下
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                    }
                                    else if (p10.describe == "约束边缘构件")
                                    {
                                        tempx = p10.describepos.x;
                                        tempy = p10.describepos.y;
                                        // This longer label starts 2 character heights up and half
                                        // a character to the right, again stepping down one
                                        // character height per character.
                                        tempy += 2.0f * p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        tempx += 0.5f * p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont(p10.name, p10.style, p10.charsize, 0.0f, TGsGlobal.WStates.BLACK, "GS_Rein");
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "约", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "束", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "边", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "缘", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "构", out width, out height, 256);      //居下
                                        tempy -= p10.charsize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(tempx, tempy, "件", out width, out height, 256);      //居下
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                    }
                                    else
                                    {
                                        Graph11.Value.Show(null, 0);
                                    }
                                }
                                else
                                {
                                    Graph11.Value.Show(null, 0);
                                }

                                // Restores the geometry saved before scaling, so the stored
                                // members keep their unscaled coordinates after this call.
                                if (isExit)
                                {
                                    if (9 == tz)//线
                                    {
                                        ((TWLineSeg)Graph11.Value).x1 = OldGraphLayerNamex0;
                                        ((TWLineSeg)Graph11.Value).y1 = OldGraphLayerNamey0;
                                        ((TWLineSeg)Graph11.Value).x2 = OldGraphLayerNamedesx;
                                        ((TWLineSeg)Graph11.Value).y2 = OldGraphLayerNamedesy;
                                    }
                                    else if (8 == tz)//说明
                                    {
                                        ((TDescribe)Graph11.Value).describepos.x = OldGraphLayerNamex0;
                                        ((TDescribe)Graph11.Value).describepos.y = OldGraphLayerNamey0;
                                    }
                                    else if (14 == tz)//圆弧
                                    {
                                        ((TWArcSeg)Graph11.Value).x_center = OldGraphLayerNamex0;
                                        ((TWArcSeg)Graph11.Value).y_center = OldGraphLayerNamey0;
                                        ((TWArcSeg)Graph11.Value).radius = OldGraphLayerNamedesx;
                                    }
                                }

                                Graph11.Value.m_szGraphLayerName = s1;
                                Graph11 = Graph11.Next;
                            } while (Graph11 != null);

                            return;
                        }
                    }
                    Graph1 = Graph1.Next;
                } while (Graph1 != null);
            }
        }

        //determine if point(x, y) is on the wall branch, return the result with TColumnWall and branch no.
        public TLinkedListNode<TColumnWall> OnWallBranch(float x, float y, float fRange, float fAn, out short oBranchNo)
        {
            // oBranchNo stays -1 whenever the method returns null.
            oBranchNo = -1;
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> win1 = ColWallHead.First;
                do
                {
                    // Only type-1 members (TWWall) are searched; each wall has numqas branches,
                    // branch i running from innerpoint[node1[i]] to innerpoint[node2[i]].
                    if (1 == win1.Value.GetGraphType())
                    {
                        TWWall p10 = (TWWall)win1.Value;
                        for (short i = 0; i < p10.numqas; i++) //determine if point(x, y) is on the wall
                        {
                            // A hit needs the point within fRange of the branch segment and a
                            // matching direction.
                            if (TGsGlobal.OnLineSeg(x, y, p10.innerpoint[p10.node1[i]].x, p10.innerpoint[p10.node1[i]].y,
                                                          p10.innerpoint[p10.node2[i]].x, p10.innerpoint[p10.node2[i]].y, fRange))
                            {
                                float r4 = TGsGlobal.GetAngle(p10.innerpoint[p10.node1[i]].x, p10.innerpoint[p10.node1[i]].y, p10.innerpoint[p10.node2[i]].x, p10.innerpoint[p10.node2[i]].y);
                                // The direction test accepts the branch either way round: with fAn
                                // 90 and a branch angle of 268, the difference 178 is within 5 of
                                // 180 and matches; differences near 0 or 360 also match, which
                                // covers wrap-around.
                                r4 = Math.Abs(fAn - r4);
                                if (r4 < 5 || Math.Abs(r4 - 180) < 5 || Math.Abs(r4 - 360) < 5)
                                {
                                    // The first matching wall and branch in list order are
                                    // returned; later walls are not checked.
                                    oBranchNo = i;
                                    return win1;
                                }
                            }
                        }
                    }
                    win1 = win1.Next;
                } while (win1 != null);
            }

            return null;
        }

        //获取绘平法时柱表中各单元显示位置信息
        public void GetGBAColPos()
        {
            // Layout is skipped here only when there are no TGBACol entries, columns are set to
            // show in the table, and the column table is empty; Get11G101GBAColPos applies its own
            // checks in the other cases.
            if (GBAColHead == null || GBAColHead.First == null)
            {
                if (TGsGlobal.WStates.GraphGroup.IsColShowInAColTable())
                {
                    if (ColumnTableHead == null || ColumnTableHead.First == null)
                    {
                        return;
                    }
                }
            }

            // Cell widths must be set first, since the band counting used while positioning
            // measures each cell from its left and right X.
            GetAColCellWidthInTable();

            Get11G101GBAColPos();
        }

        //是否绘制柱表信息在图集表中
        public bool IsColShowInAColTable()
        {
            // All three show parameters must hold at once: chWallSectMark 0, chColShowInAColTable
            // 1 and chColTable 3.
            if ((0 == TGsGlobal.WStates.ShowParameter.chWallSectMark) && (1 == TGsGlobal.WStates.ShowParameter.chColShowInAColTable) && (3 == TGsGlobal.WStates.ShowParameter.chColTable))
            {
                return true;
            }

            return false;
        }

        //调整柱表列宽
        public void GetAColCellWidthInTable()
        {
            if (GBAColHead != null && GBAColHead.First != null)
            {
                TLinkedListNode<TGBACol> pGBACol = GBAColHead.First;
                do
                {
                    // Each TGBACol sizes its own cell.
                    pGBACol.Value.GetAColCellWidthInTable();
                    pGBACol = pGBACol.Next;
                } while (pGBACol != null);
            }

            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                TLinkedListNode<TGBContColumn> pGBCtCol = ColumnTableHead.First;
                TLinkedListNode<TGBColumn> pGBColumn;
                do
                {
                    // Column-table entries count only when HasPointTo returns something and they
                    // have members; every TGBColumn in such an entry gets CDWidth.width scaled by
                    // proportion, so a left X of 10 with width 0.02 and proportion 1000 gives a
                    // right X of 30.
                    if (pGBCtCol.Value.HasPointTo() != null && pGBCtCol.Value.GBColumnHead != null && pGBCtCol.Value.GBColumnHead.First != null)
                    {
                        pGBColumn = pGBCtCol.Value.GBColumnHead.First;
                        do
                        {
                            pGBColumn.Value.m_fShowDownRightX = pGBColumn.Value.m_fShowUpLeftX + TGsGlobal.WStates.Width.CDWidth.width * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            pGBColumn = pGBColumn.Next;
                        } while (pGBColumn != null);
                    }
                    pGBCtCol = pGBCtCol.Next;
                } while (pGBCtCol != null);
            }
        }

        //获取该表中的GBColumn所指向的墙柱
        public TWColumn GetAColumnPointTo(TGBColumn pGBColumn)
        {
            // Linear search for the first type-2 member (TWColumn) whose GBColumn equals
            // pGBColumn; null when the list is empty or nothing matches.
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TWColumn pCol;
                TLinkedListNode<TColumnWall> pWColW1 = ColWallHead.First;
                do
                {
                    if (2 == pWColW1.Value.GetGraphType())
                    {
                        pCol = (TWColumn)pWColW1.Value;
                        if (pCol.GBColumn == pGBColumn)
                        {
                            return pCol;
                        }
                    }

                    pWColW1 = pWColW1.Next;
                } while (pWColW1 != null);
            }
            return null;
        }

        //11G101平法时获取柱表项位置
        public void Get11G101GBAColPos()
        {
            // Together the two checks let layout continue only when TGBACol entries exist, or when
            // columns show in the table and the column table has entries.
            if (GBAColHead == null || GBAColHead.First == null)
            {
                if (TGsGlobal.WStates.GraphGroup.IsColShowInAColTable())
                {
                    if (ColumnTableHead == null || ColumnTableHead.First == null)
                    {
                        return;
                    }
                }
            }
            if (GBAColHead == null || GBAColHead.First == null)
            {
                if (!TGsGlobal.WStates.GraphGroup.IsColShowInAColTable())
                {
                    return;
                }
            }

            // One band of the table is as tall as the five stacked DDWidth row heights, scaled by
            // proportion.
            float cellHeight = (TGsGlobal.WStates.Width.DDWidth.acolnumber + TGsGlobal.WStates.Width.DDWidth.heigh + TGsGlobal.WStates.Width.DDWidth.steel + TGsGlobal.WStates.Width.DDWidth.density + TGsGlobal.WStates.Width.DDWidth.sect) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // oMaxAColNum caps entries per band; 0 means derive it from the page through
            // GetTitleSizeByAColWide.
            short chMaxAColNum = TGsGlobal.WStates.ShowParameter.oMaxAColNum; //单张表最多行数

            float fFrameWidth, fFrameHeight, width, height, x0;
            float fPageLength, fPageWidth; //当前图幅信息
            short i, pageno;

            // Frame sizes start as this group's extents and are replaced by the page size when
            // GetTitleSizeByAColWide succeeds.
            fFrameWidth = m_fMaxsizeX - m_fMinsizeX;
            fFrameHeight = m_fMaxsizeY - m_fMinsizeY;

            short chNumber, chColuNum;
            short chTableNumber = 0;
            if (GBAColHead != null && GBAColHead.First != null)
            {
                chTableNumber = (short)GBAColHead.Count;
            }
            // chNumber counts every entry to place: all TGBACol entries plus, when shown in the
            // table, column-table entries whose HasPointTo is non-null.
            chNumber = chTableNumber;

            if (TGsGlobal.WStates.GraphGroup.IsColShowInAColTable())
            {
                chNumber += TGsGlobal.WStates.GraphGroup.GetColNumShowInAColTable();
            }
            if (chMaxAColNum == 0 && GetTitleSizeByAColWide(chNumber, out chColuNum, TGsGlobal.WStates.DrawWindow.CanvasWin.proportion, m_fMaxsizeY - m_fMinsizeY, ref fFrameWidth, ref fFrameHeight))
            {
                chMaxAColNum = chColuNum;
            }
            // Clamping to 1 keeps the divisions below from dividing by zero.
            if (chMaxAColNum < 1)
            {
                chMaxAColNum = 1;
            }
            // ddwidth is the band count, chNumber over entries per band rounded up: 23 entries at
            // 10 per band give 3 bands.
            short ddwidth = (short)(chNumber / chMaxAColNum);
            if (chNumber % chMaxAColNum != 0)
            {
                ddwidth++;
            }
            // chWidthMaxNum is how many bands fit in the group's vertical extent; when more are
            // needed, bands are cut to that number and entries per band rise, e.g. 23 entries
            // wanting 5 bands with room for 3 become 3 bands of 8, with the frame widened for 8
            // cells, the title column and a 0.015 margin.
            short chWidthMaxNum = (short)((m_fMaxsizeY - m_fMinsizeY) / cellHeight);
            if (chWidthMaxNum < 1) chWidthMaxNum = 1;
            bool needgroup = false;
            if (ddwidth > chWidthMaxNum)
            {
                ddwidth = chWidthMaxNum;
                chMaxAColNum = (short)(chNumber / ddwidth);
                if (chNumber % ddwidth != 0)
                {
                    chMaxAColNum++;
                }
                fFrameWidth = (chMaxAColNum * TGsGlobal.WStates.Width.DDWidth.width + TGsGlobal.WStates.Width.DDWidth.DDTitlew + 6.0f * 0.0005f * 5.0f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                needgroup = true;
            }

            // The frame's sizes, converted to paper units, are crossed over: framewidth comes from
            // fFrameHeight and is compared with page width, frameheight with page length.
            float framewidth = fFrameHeight / TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float frameheight = fFrameWidth / TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float leftwidth = 0;
            float rightwidth;

            float topheight;

            rightwidth = topheight = leftwidth = 0.0f;
            // Picks the first page (length and width swapped when chPageDirs is not 0) whose sizes
            // times 1.2 exceed the frame's, falling back to the last page, and takes its left,
            // right and top margins; with no pages the margins stay 0.
            for (pageno = 0; pageno < TGsGlobal.WStates.pPageInform.oPageNum; pageno++)
            {
                if (TGsGlobal.WStates.pPageInform.chPageDirs[pageno] == 0)
                {
                    fPageLength = TGsGlobal.WStates.pPageInform.fPageLengths[pageno];
                    fPageWidth = TGsGlobal.WStates.pPageInform.fPageWidths[pageno];
                }
                else
                {
                    fPageLength = TGsGlobal.WStates.pPageInform.fPageWidths[pageno];
                    fPageWidth = TGsGlobal.WStates.pPageInform.fPageLengths[pageno];
                }
                if ((framewidth < 1.2f * fPageWidth && frameheight < 1.2f * fPageLength) || pageno == TGsGlobal.WStates.pPageInform.oPageNum - 1)
                {
                    leftwidth = TGsGlobal.WStates.pPageInform.fPageLefts[pageno]; ;
                    rightwidth = TGsGlobal.WStates.pPageInform.fPageRights[pageno];
                    topheight = TGsGlobal.WStates.pPageInform.fPageTops[pageno];
                    break;
                }
            }
            // After regrouping, the left margin and a 0.0025 gap are added to the frame width.
            if (needgroup)
            {
                fFrameWidth += (leftwidth + 0.0005f * 5.0f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            }

            // The table goes right of the current canvas contents, 5 units past x_maxsize, with
            // its top at y_minsize plus the frame height; x0 is the frame's right edge.
            width = TGsGlobal.WStates.DrawWindow.CanvasWin.x_maxsize + 5;
            height = TGsGlobal.WStates.DrawWindow.CanvasWin.y_minsize + fFrameHeight;
            x0 = width + fFrameWidth;
            // The start point moves inward by the left margin and down by the top margin, each
            // plus a 0.0025 gap, scaled by proportion.
            width += (leftwidth + 0.0005f * 5.0f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            height -= (topheight + 0.0005f * 5.0f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            float righttopx;
            // righttopx, the right limit handed to the row filler, is the widened frame's edge
            // after regrouping and otherwise backs off by the right margin.
            if (needgroup)
            {
                righttopx = x0;
            }
            else
            {
                righttopx = x0 - (rightwidth) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            }

            // A null GBAColHead gives a null start node; the early returns above only
            // guarantee it is non-null when IsColShowInAColTable() is false.
            TLinkedListNode<TGBACol> node = (GBAColHead != null) ? GBAColHead.First : null;
            // Filling runs in two phases: TGBACol entries from node first, then column-table
            // entries from node1 and node_GBCol_aline once fin_11G101ALineDD is set; rownum
            // carries how far the current band is filled across calls.
            bool fin_11G101ALineDD = false;
            TLinkedListNode<TGBContColumn> node1 = (ColumnTableHead != null) ? ColumnTableHead.First : null;
            TLinkedListNode<TGBColumn> node_GBCol_aline;
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                node_GBCol_aline = ColumnTableHead.First.Value.GBColumnHead.First;
            }
            else
            {
                node_GBCol_aline = null;
            }
            short rownum = 0;
            // Band i has its top at height − i × cellHeight, and ddy1 is set to ddy0 − (i + 1) ×
            // cellHeight.
            for (i = 0; i < ddwidth; i++)
            {
                TGsGlobal.WStates.TableRange.ddx0 = width;
                TGsGlobal.WStates.TableRange.ddy0 = height - i * cellHeight;

                TGsGlobal.WStates.TableRange.ddx1 = 0.0f;
                TGsGlobal.WStates.TableRange.ddy1 = TGsGlobal.WStates.TableRange.ddy0 - (i + 1) * cellHeight;

                // Each band gets its title column before its cells are placed.
                TGsGlobal.WStates.GraphGroup.Plot11G101DDTableTiltle(TGsGlobal.WStates.TableRange.ddx0, TGsGlobal.WStates.TableRange.ddy0);
                if (!fin_11G101ALineDD)
                {
                    // Returns the next unplaced TGBACol after filling up to chMaxAColNum entries
                    // in this band, or null once all are placed.
                    node = TGsGlobal.WStates.GraphGroup.Get11G101ALineDDPos(node, chMaxAColNum, ref rownum, righttopx);
                    if (TGsGlobal.WStates.GraphGroup.IsColShowInAColTable() && ColumnTableHead != null && ColumnTableHead.First != null)
                    {
                        if (node == null)
                        {
                            fin_11G101ALineDD = true;
                            // When TGBACol entries run out mid-band (rownum not 0), or there were
                            // none, column-table entries continue in the same band; otherwise they
                            // start with the next band.
                            if (0 != rownum || GBAColHead == null || GBAColHead.First == null)
                            {
                                node1 = TGsGlobal.WStates.GraphGroup.Get11G101ALineCDPosInDD(node1, ref node_GBCol_aline, chMaxAColNum, ref rownum);
                                if (node1 == null)
                                {
                                    break;
                                }
                                // If entries remain at the last planned band, one more band is
                                // added, so the loop runs until the lists are used up rather than
                                // stopping at the computed count.
                                if (i == ddwidth - 1)
                                {
                                    ddwidth++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without shown column-table entries, running out of TGBACol entries ends
                        // the layout.
                        if (node == null)
                        {
                            break;
                        }
                        if (i == ddwidth - 1)
                        {
                            ddwidth++;
                        }
                    }

                }
                else
                {
                    // Phase two fills each later band from the column table until
                    // Get11G101ALineCDPosInDD returns null.
                    if (ColumnTableHead != null && ColumnTableHead.First != null)
                    {
                        node1 = TGsGlobal.WStates.GraphGroup.Get11G101ALineCDPosInDD(node1, ref node_GBCol_aline, chMaxAColNum, ref rownum);
                        if (node1 == null)
                        {
                            break;
                        }
                        if (i == ddwidth - 1)
                        {
                            ddwidth++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts column-table entries whose HasPointTo returns a non-null value; 0 when the list
        /// is empty.
        /// </summary>
        public short GetColNumShowInAColTable()
        {
            if (ColumnTableHead == null || ColumnTableHead.First == null)
            {
                return 0;
            }

            short chNum = 0;

            TLinkedListNode<TGBContColumn> node1 = ColumnTableHead.First;
            do
            {
                short chHasPointTo;
                if (node1.Value.HasPointTo() != null)
                {
                    chHasPointTo = 1;
                }
                else
                {
                    chHasPointTo = 0;
                }

                chNum += chHasPointTo;

                node1 = node1.Next;
            } while (node1 != null);

            return chNum;
        }

        //获取绘制柱表时的宽度与高度控制量
        public bool GetTitleSizeByAColWide(short iNumber, out short iColuNum, float fProportion, float fLimitHeight, ref float fFrameWidth, ref float fFrameHeight)
        {
            // iColuNum is reassigned for every page tried, so after a false return it holds the
            // last page's count; the caller shown reads it only on true.
            iColuNum = 0;
            float fWidth, fHeight;

            // Cell width is DDWidth.width and band height is the sum of the five DDWidth row
            // heights, all in paper units.
            float fCDwidth = TGsGlobal.WStates.Width.DDWidth.width;
            float fDDCellHeight = TGsGlobal.WStates.Width.DDWidth.sect + TGsGlobal.WStates.Width.DDWidth.acolnumber + TGsGlobal.WStates.Width.DDWidth.heigh + TGsGlobal.WStates.Width.DDWidth.steel + TGsGlobal.WStates.Width.DDWidth.density;
            float fDDTitlewidth = TGsGlobal.WStates.Width.DDWidth.DDTitlew;
            for (short pageno = 0; pageno < TGsGlobal.WStates.pPageInform.oPageNum; pageno++)
            {
                float fPageLength, fPageWidth;
                if (TGsGlobal.WStates.pPageInform.chPageDirs[pageno] == 0)
                {
                    fPageLength = TGsGlobal.WStates.pPageInform.fPageLengths[pageno];
                    fPageWidth = TGsGlobal.WStates.pPageInform.fPageWidths[pageno];
                }
                else
                {
                    fPageLength = TGsGlobal.WStates.pPageInform.fPageWidths[pageno];
                    fPageWidth = TGsGlobal.WStates.pPageInform.fPageLengths[pageno];
                }
                // Entries per band is the usable page length (length minus left and right margins
                // and the title column) over the cell width, truncated: 0.42 − 0.025 − 0.005 −
                // 0.03 = 0.36 over 0.03 gives 12.
                iColuNum = (short)((fPageLength - TGsGlobal.WStates.pPageInform.fPageLefts[pageno] - TGsGlobal.WStates.pPageInform.fPageRights[pageno] - fDDTitlewidth) / fCDwidth);

                // The same usable length, scaled to drawing units, tells GetAColShowRowNum how
                // many bands the cells need.
                short chRowNum = GetAColShowRowNum((fPageLength - TGsGlobal.WStates.pPageInform.fPageLefts[pageno] - TGsGlobal.WStates.pPageInform.fPageRights[pageno] - fDDTitlewidth) * fProportion);
                if (chRowNum < 1)
                {
                    chRowNum = 1;
                }

                // A page is taken when the stacked bands fit strictly within its height minus top
                // and bottom margins.
                if (chRowNum * fDDCellHeight < fPageWidth - TGsGlobal.WStates.pPageInform.fPageTops[pageno] - TGsGlobal.WStates.pPageInform.fPageBottoms[pageno])
                {
                    fWidth = fPageLength;
                    fHeight = fPageWidth;
                    // If the page, scaled by fProportion and less 0.01, is taller than
                    // fLimitHeight, the search ends with false rather than trying further pages.
                    if (fLimitHeight < fHeight * fProportion - 10 * 0.001)
                    {
                        return false;
                    }
                    if (iColuNum < 1)
                    {
                        iColuNum = 1;
                    }
                    // The frame takes the full page size in drawing units, margins included.
                    fFrameWidth = fWidth * fProportion;
                    fFrameHeight = fHeight * fProportion;
                    return true;
                }
            }

            return false;
        }

        //根据该列的宽度，获取其占用的行数
        public short GetAColShowRowNum(float fWide)
        {
            // Packs cells greedily into bands of width fWide: widths accumulate, and when the
            // running total passes fWide plus a 0.1 tolerance a band is counted and the
            // overflowing cell starts the next one.
            short chNum = 0;
            float fShowX = 0.0f;
            if (GBAColHead != null && GBAColHead.First != null)
            {
                TLinkedListNode<TGBACol> node1 = GBAColHead.First;
                do
                {
                    // Only TGBACol entries with m_oShowNoInACell equal to 1 take up width.
                    if (1 == node1.Value.m_oShowNoInACell)
                    {
                        fShowX += node1.Value.m_fShowDownRightX - node1.Value.m_fShowUpLeftX;
                        if (fShowX > fWide + 0.1f)
                        {
                            chNum++;
                            fShowX = node1.Value.m_fShowDownRightX - node1.Value.m_fShowUpLeftX;
                        }
                    }
                    node1 = node1.Next;
                } while (node1 != null);
            }

            if (TGsGlobal.WStates.GraphGroup.IsColShowInAColTable() && ColumnTableHead != null && ColumnTableHead.First != null)
            {
                TLinkedListNode<TGBContColumn> node2 = ColumnTableHead.First;
                do
                {
                    // Column-table entries continue the same running width, each measured by its
                    // first TGBColumn only.
                    if (node2.Value.HasPointTo() != null && node2.Value.GBColumnHead != null && node2.Value.GBColumnHead.First != null)
                    {
                        fShowX += node2.Value.GBColumnHead.First.Value.m_fShowDownRightX - node2.Value.GBColumnHead.First.Value.m_fShowUpLeftX;
                        if (fShowX > fWide + 0.1f)
                        {
                            chNum++;
                            fShowX = node2.Value.GBColumnHead.First.Value.m_fShowDownRightX - node2.Value.GBColumnHead.First.Value.m_fShowUpLeftX;
                        }
                    }
                    node2 = node2.Next;
                } while (node2 != null);
            }

            // The last, partly filled band counts if it holds more than 0.1 of width; with fWide
            // 100 and widths 40, 40, 40, the third cell brings 120 past 100.1, one band is counted
            // and the total restarts at 40, which adds a second, so the result is 2.
            if (fShowX > 0.1f)
            {
                chNum++;
            }

            return chNum;
        }
    };
}
