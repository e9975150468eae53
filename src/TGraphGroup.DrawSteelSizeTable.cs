/*
 * Renders a Revit schedule, found by its exact name, as a grid of lines and text on a newly formed
 * drafting view, with two extra columns on the right for a rebar shape drawing and a remark. The
 * schedule body's column widths and row heights (rows stretched by 1.2) are converted to drawing
 * units through DeviceToUser and reused by successive passes: grid lines, cell text, then, for
 * schedules with more than four columns, a per-row lookup of the matching Rebar, whose curves go
 * to DrawSteelJGSize and whose remark parameter fills the last column. Pen, font and target view
 * live on the shared TGsGlobal canvas, so the table font is released before the rebar pass sets
 * its own font for each remark.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using DB = Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Shows a message box and draws nothing when no schedule has exactly this name
        /// (string.Equals is ordinal and case-sensitive) or its body section is missing.
        /// </summary>
        public void DrawSteelSizeTable(string sScheduleName)
        {


            DB.FilteredElementCollector fc = new DB.FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            fc.OfClass(typeof(DB.ViewSchedule));

            IList<DB.Element> elements = fc.ToElements();
            DB.ViewSchedule schedule = null;

            // Only the first schedule whose name matches is used; later duplicates are ignored.
            foreach (DB.Element ele in elements)
            {
                if (ele.Name.Equals(sScheduleName))
                {
                    schedule = ele as DB.ViewSchedule;
                    break;
                }
            }

            //获取当前UIDocument下是否存在此明细表
            if (schedule == null)
            {
                System.Windows.Forms.MessageBox.Show("没有找到明细表");
                return;
            }


            DB.TableSectionData sectionDataBody = schedule.GetTableData().GetSectionData(DB.SectionType.Body);
            if (sectionDataBody == null)
            {
                System.Windows.Forms.MessageBox.Show("没有找到明细表");

                return;
            }

            // The text of the header section's top-left cell is copied into the new view's
            // description parameter when that parameter exists.
            string BarMarkText = schedule.GetCellText(DB.SectionType.Header, 0, 0);
            string sClearCoverValue = "";

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 1;
            sClearCoverValue = "钢筋加工尺寸表";
            // The returned drafting view becomes the canvas target just below, so every later Line
            // and text call lands in it.
            DB.View pView = TGsGlobal.States.GraphGroup.FormPartDraftingView("钢筋加工尺寸表", sClearCoverValue);


            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
            DB.Parameter pParameter = pView.get_Parameter(DB.BuiltInParameter.VIEW_DESCRIPTION);
            if (pParameter != null)
            {
                pParameter.Set(BarMarkText);
            }

            int nColNum = sectionDataBody.NumberOfColumns;
            int nRowNum = sectionDataBody.NumberOfRows;




            double width = 0;
            double height = 0;
            float itemheight = 0;
            for (int i = 0; i < nColNum; i++)
            {
                width += sectionDataBody.GetColumnWidth(i);
            }
            const double HEIGHT_PROPORTION = 1.2;
            // A row whose first cell contains 合计 adds nothing to the total height, while a null
            // first cell still counts; this height only sets the length of the vertical grid
            // lines.
            for (int i = 0; i < nRowNum; i++)
            {

                string cellText = schedule.GetCellText(DB.SectionType.Body, i, 0);

                if (((string)cellText) == null || !((string)cellText).Contains("合计"))
                {
                    height += sectionDataBody.GetRowHeight(i) * HEIGHT_PROPORTION;
                }
            }
            float startX = 0, startY = 0;
            // Converts the summed schedule width and height to drawing units; every vertical line
            // below runs from 0 down to -startY.
            DeviceToUser(ref startX, ref startY, width, height);

            // Adds the two extra columns, 0.03 for the shape and 0.025 for the remark, so the top
            // border spans them: a converted body width of 0.2 gives a border 0.255 long.
            startX += 0.055f;

            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.BLACK);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.003f, 0, TGsGlobal.WStates.BLACK, "GS_Rein");

            float x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
            y1 = 0;
            y2 = -startY;
            x1 = x2 = 0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);
            // Each column's right edge comes from accumulating converted widths; itemheight is
            // reused here only as a scratch width.
            for (int i = 0; i < nColNum; i++)
            {
                double itemwidth = sectionDataBody.GetColumnWidth(i);
                DeviceToUser(ref itemheight, itemwidth);
                x1 += itemheight;
                x2 = x1;
                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);
            }
            // Right edges of the shape column and then the remark column.
            x1 += 0.03f;
            x2 = x1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);
            x1 += 0.025f;
            x2 = x1;

            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);

            x1 = 0;
            x2 = startX;
            y1 = y2 = 0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);


            double itemheightDouble = 0;
            // The separator position moves down for every row, including 合计 rows, but the line is
            // drawn only under rows that are not totals, so a total row has no line between it and
            // the row beneath it.
            for (int i = 0; i < nRowNum; i++)
            {
                itemheightDouble = sectionDataBody.GetRowHeight(i) * HEIGHT_PROPORTION;
                DeviceToUser(ref itemheight, itemheightDouble);

                y1 -= itemheight;
                y2 = y1;

                string cellText = schedule.GetCellText(DB.SectionType.Body, i, 0);
                if (((string)cellText) == null || !((string)cellText).Contains("合计"))
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1, y1, z1, x2, y2, z2, 256);
                }
            }

            float tableItemWidth = 0;
            float placeX = 0;
            float placeY = 0;
            // Each cell's text is centred in its cell; placeX restarts at 0 on every row and
            // placeY drops by every row's height, matching the separator positions.
            for (int i = 0; i < nRowNum; i++)
            {
                itemheightDouble = sectionDataBody.GetRowHeight(i) * HEIGHT_PROPORTION;
                DeviceToUser(ref itemheight, itemheightDouble);
                placeX = 0;
                for (int j = 0; j < nColNum; j++)
                {
                    string cellText = schedule.GetCellText(DB.SectionType.Body, i, j);
                    double itemwidthDouble = sectionDataBody.GetColumnWidth(j);
                    DeviceToUser(ref tableItemWidth, itemwidthDouble);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(placeX + 0.5f * tableItemWidth, placeY - 0.5f * itemheight, cellText, out float sX, out float sY, 256);
                    placeX += tableItemWidth;
                }
                // Row 0 is handled as the header row and also gets captions for the two extra
                // columns.
                if (i == 0)
                {
                    tableItemWidth = 0.03f;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(placeX + 0.5f * tableItemWidth, placeY - 0.5f * itemheight, "钢筋加工尺寸", out float sX, out float sY, 256);
                    placeX += tableItemWidth;
                    tableItemWidth = 0.025f;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(placeX + 0.5f * tableItemWidth, placeY - 0.5f * itemheight, "备  注", out float sX1, out float sY1, 256);
                    placeX += tableItemWidth;
                }
                placeY -= itemheight;
            }
            // The table pen and font are released before the rebar pass.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

            // The rebar pass reads columns 1 to 3 as lookup keys beside the mark in column 0, and
            // runs only when the schedule has more than four columns.
            if (nColNum > 4)
            {
                // Rebar elements are collected from this instance's active document and handed to
                // GetRebar on every row.
                DB.FilteredElementCollector collector = new DB.FilteredElementCollector(m_activeUIDocument.Document);
                collector.OfClass(typeof(DB.Structure.Rebar)).OfCategory(DB.BuiltInCategory.OST_Rebar);
                float tableA = 0;
                float tableAItemWidth = 0;
                float placeRebarX = 0;
                float placeRebarY = 0;
                for (int i = 0; i < nColNum; i++)
                {
                    double itemwidth = sectionDataBody.GetColumnWidth(i);
                    DeviceToUser(ref tableAItemWidth, itemwidth);
                    placeRebarX += tableAItemWidth;

                }

                // placeRebarX ends at the centre of the shape column, body width plus 0.015.
                tableAItemWidth = 0.03f;
                placeRebarX += 0.5f * tableAItemWidth;


                DB.Structure.Rebar rebar;
                // With body width W the shape column centre is W+0.015; adding 0.0275 gives
                // W+0.0425, which is W+0.03 plus half of 0.025, the remark column centre.
                float placeRemarkX = placeRebarX + 0.0275f;

                double itemheightDoubleRebar = 0;
                // Starts below row 0, the header row, which holds no rebar.
                itemheightDoubleRebar = sectionDataBody.GetRowHeight(0) * HEIGHT_PROPORTION;
                DeviceToUser(ref itemheight, itemheightDoubleRebar);
                placeRebarY = -itemheight;

                for (int i = 1; i < nRowNum; i++)
                {
                    itemheightDoubleRebar = sectionDataBody.GetRowHeight(i) * HEIGHT_PROPORTION;
                    DeviceToUser(ref itemheight, itemheightDoubleRebar);
                    string rebarmark = schedule.GetCellText(DB.SectionType.Body, i, 0);
                    // Rows with a null mark or a 合计 mark are skipped, though placeRebarY still
                    // advances for them at the end of the loop.
                    if (rebarmark != null && !rebarmark.Contains("合计"))
                    {
                        string rebarValue1 = schedule.GetCellText(DB.SectionType.Body, i, 1);
                        string rebarValue2 = schedule.GetCellText(DB.SectionType.Body, i, 2);
                        string rebarValue3 = schedule.GetCellText(DB.SectionType.Body, i, 3);
                        rebar = GetRebar(collector, rebarmark, rebarValue1, rebarValue2, rebarValue3);

                        if (rebar != null)
                        {
                            int drawWay = -1;
                            //得到转换矩阵以将钢筋线转为后面绘制样式
                            System.Collections.Generic.List<DB.Curve> curves = null;

                            GetRebarCurves(rebar, out curves);
                            // The shape is drawn only when every curve is a line or arc and a
                            // projection transform is returned; the transform's inverse and
                            // drawWay go to DrawSteelJGSize, centred vertically on the row, with
                            // tableA always 0.
                            if (IsAllLineAndArc(curves))
                            {

                                DB.Transform transform = GetCurvesProjectTransformForMaxX(curves, out drawWay);
                                if (transform != null)
                                {
                                    DrawSteelJGSize(placeRebarX, placeRebarY - 0.5f * itemheight, tableA, itemheight, transform.Inverse, curves, rebar, drawWay);
                                }
                            }

                            // The remark is written whether or not the shape was drawn, and the
                            // font is set and released around each remark because the table font
                            // was already deleted.
                            DB.Parameter rebarParameter = rebar.LookupParameter("备注");
                            if (rebarParameter != null)
                            {
                                String remark = rebarParameter.AsString();
                                if (remark != null && remark.Length > 0)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.003f, 0, TGsGlobal.WStates.BLACK, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(placeRemarkX, placeRebarY - 0.5f * itemheight, remark, out float sX, out float sY, 256);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                }
                            }
                        }

                    }
                    placeRebarY -= itemheight;
                }
            }
        }
    }
}
