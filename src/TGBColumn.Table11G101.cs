/*
 * Draws one column's entry in a column table: it frames a cell of five stacked rows (section,
 * number, height, steel, density), fills the rows with Revit tags and reinforcement text, then
 * picks a drawing scale and origin and draws the column's section twice, first at table scale and
 * then at that scale divided by fCJRatio. Show11G101CD is the entry point: it runs a shape guard,
 * then calls Plot11G101CDTableLine and Show11G101TableContent. All drawing goes through the shared
 * TGsGlobal.WStates canvas (pen, font, brush, layer, m_pGraphHead). Cell values are read from
 * WStates.Parameter right after each cell's SizeToStates call. The fields scaler, offset_x and
 * offset_y are set here before ShowAColumn and the Show*Density methods run. GetFirstGeoLayerNo
 * stands apart from the drawing path.
 */
namespace PrivoNia
{
    using Autodesk.Revit.DB;
    using GsNetTools;
    using System;

    public partial class TGBColumn
    {
        /// <summary>
        /// Returns the smallest fgeolayer over the points in PointHead, with 0 meaning nothing has
        /// been picked yet. It returns 0 when PointHead is null or has no first element.
        /// </summary>
        public short GetFirstGeoLayerNo()
        {
            // Zero marks "no value yet", so the first point's layer is always taken. For layers 3,
            // 1, 2 the value goes 3, then 1, then stays 1.
            short layerNo = 0;
            if ((this.PointHead != null) && (this.PointHead.First != null))
            {
                foreach (TColPoint point in this.PointHead)
                {
                    if (layerNo == 0)
                    {
                        layerNo = point.fgeolayer;
                    }
                    else if (layerNo > point.fgeolayer)
                    {
                        layerNo = point.fgeolayer;
                    }
                }
            }
            return layerNo;
        }

        /// <summary>
        /// Draws the whole table entry, but only when GBContColumn is set. Nothing is drawn when
        /// the shape string in Cell[0] is "Ho" or "Hj".
        /// </summary>
        public void Show11G101CD()
        {
            if (this.GBContColumn != null)
            {
                if ((this.Cell[0] != null) && (this.Cell[0].GetCellType() == 2))
                {
                    // SizeToStates puts the cell's value into the shared WStates.Parameter, so
                    // MyString.str must be read right after this call and before any other cell's
                    // SizeToStates overwrites it.
                    this.Cell[0].SizeToStates();
                    if ((TGsGlobal.WStates.Parameter.MyString.str == "Ho") || (TGsGlobal.WStates.Parameter.MyString.str == "Hj"))
                    {
                        return;
                    }
                }
                // Lines are drawn before the content. Show11G101TableContent repeats the same
                // guard, so it can also be called on its own.
                this.Plot11G101CDTableLine();
                this.Show11G101TableContent();
            }
        }

        /// <summary>
        /// Lays out five rows downward from m_fShowUpLeftY. Each row's height is its CDWidth value
        /// times the canvas proportion. For example, with top 100, sect 50 and proportion 0.1,
        /// sectBottom is 95. The same row order is used again in Show11G101TableContent, so the two
        /// methods must change together.
        /// </summary>
        public void Plot11G101CDTableLine()
        {
            float top = this.m_fShowUpLeftY;
            float sectBottom = top - (TGsGlobal.WStates.Width.CDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            float numberBottom = sectBottom - (TGsGlobal.WStates.Width.CDWidth.acolnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            float heighBottom = numberBottom - (TGsGlobal.WStates.Width.CDWidth.heigh * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            float steelBottom = heighBottom - (TGsGlobal.WStates.Width.CDWidth.steel * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            float bottom = steelBottom - (TGsGlobal.WStates.Width.CDWidth.density * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            float right = this.m_fShowDownRightX;
            // Lines go on the table layer with the BeamTable colour. The pen set here is released
            // by DelPen at the end.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱表");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.BeamTable);
            // The four corners run counter-clockwise from bottom-left (bottom-left, bottom-right,
            // top-right, top-left). Together they frame all five rows in one outline.
            TCoord[] pt = new TCoord[] { new TCoord(), new TCoord(), new TCoord(), new TCoord() };
            pt[0].x = this.m_fShowUpLeftX;
            pt[0].y = bottom;
            pt[1].x = right;
            pt[1].y = bottom;
            pt[2].x = right;
            pt[2].y = top;
            pt[3].x = this.m_fShowUpLeftX;
            pt[3].y = top;
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(pt, 4);
            // Four separators are drawn, one under each row except the last. The bottom edge of
            // the density row comes from the outer polygon.
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(this.m_fShowUpLeftX, sectBottom, right, sectBottom, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(this.m_fShowUpLeftX, numberBottom, right, numberBottom, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(this.m_fShowUpLeftX, heighBottom, right, heighBottom, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(this.m_fShowUpLeftX, steelBottom, right, steelBottom, 0x100);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelReactorInform();
        }

        /// <summary>
        /// Fills the rows laid out by Plot11G101CDTableLine. It then works out scaler and the
        /// offsets and draws the section twice: once with the density-drawing methods given true,
        /// and once at the scale divided by fCJRatio with false.
        /// </summary>
        public void Show11G101TableContent()
        {
            if (this.GBContColumn != null)
            {
                if ((this.Cell[0] != null) && (this.Cell[0].GetCellType() == 2))
                {
                    this.Cell[0].SizeToStates();
                    if ((TGsGlobal.WStates.Parameter.MyString.str == "Ho") || (TGsGlobal.WStates.Parameter.MyString.str == "Hj"))
                    {
                        return;
                    }
                }
                // rowTop and rowBottom start as the number row, just under the section row. Each
                // later block moves them down by one row height.
                float left = this.m_fShowUpLeftX;
                float right = this.m_fShowDownRightX;
                float rowTop = this.m_fShowUpLeftY - (TGsGlobal.WStates.Width.CDWidth.sect * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                float rowBottom = rowTop - (TGsGlobal.WStates.Width.CDWidth.acolnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                // The Revit element linked to this column may be absent. In that case every
                // AddATag call below is skipped, while the text and geometry are still drawn.
                TO to = TGsGlobal.WStates.GraphGroup.GetElementForGBColumn(this);
                Element m_ele = null;
                if (to != null)
                {
                    m_ele = to.m_ele;
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱表字串");
                // The font is set and then released right away around the tag. AddATag takes its
                // position from the row's centre point.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.00375f, 0f, TGsGlobal.WStates.GraphColor.ColWall, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chColNoTextStyle]);
                if (m_ele != null)
                {
                    // The tag goes at the centre of the number row. For left 0, right 200, rowTop
                    // 95, rowBottom 90, that is (100, 92.5).
                    TGsGlobal.States.GraphGroup.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView, m_ele, (0.5f * (left + right)), (0.5f * (rowTop + rowBottom)), 330);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                rowTop = rowBottom;
                rowBottom -= TGsGlobal.WStates.Width.CDWidth.heigh * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                float heighStart;
                float heighEnd;
                // The height row gets content only when GetHeighRange succeeds. The start and end
                // values are not used further in this method.
                if (this.GetHeighRange(out heighStart, out heighEnd))
                {
                    // When both switches are 0, Cell[0] draws itself inside the height row's box.
                    // Otherwise a tag is placed at the row's centre.
                    if ((TGsGlobal.WStates.heighshow == 0) && (TGsGlobal.WStates.ShowParameter.chColShowInAColTable == 0))
                    {
                        if (this.Cell[0] != null)
                        {
                            this.Cell[0].Show(left, rowTop, right, rowBottom);
                        }
                    }
                    else
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.003f, 0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        if (m_ele != null)
                        {
                            TGsGlobal.States.GraphGroup.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView, m_ele, (0.5f * (left + right)), (0.5f * (rowTop + rowBottom)), 0x14b);
                        }
                    }
                }
                rowTop = rowBottom;
                rowBottom -= TGsGlobal.WStates.Width.CDWidth.steel * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                // The three parallel arrays hold up to 10 entries. Each GetSteelNumAndDiam call
                // adds to them and raises steelCount through ref, so calls placed in a row build
                // up one combined list.
                short steelCount = 0;
                sbyte[] steelNumbers = new sbyte[10];
                sbyte[] steelGrades = new sbyte[10];
                sbyte[] steelDiams = new sbyte[10];
                if ((this.Cell[3] != null) && (this.Cell[3].GetCellType() == 2))
                {
                    this.Cell[3].SizeToStates();
                    // The cells read depend on the shape string in Cell[3]. L reads cells 8, 9 and
                    // 12. M reads 8, 9, 9 and 12. N reads 8, 8, 9 and 9. J, K and KK read only 8.
                    // Any other shape reads 8, 8, 9, 9, 10 and 10. A cell listed twice is passed
                    // twice.
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[12], ref steelCount, steelNumbers, steelGrades, steelDiams);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[12], ref steelCount, steelNumbers, steelGrades, steelDiams);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                    }
                    else if ((TGsGlobal.WStates.Parameter.MyString.str == "J") || (TGsGlobal.WStates.Parameter.MyString.str == "K") || (TGsGlobal.WStates.Parameter.MyString.str == "KK"))
                    {
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                    }
                    else
                    {
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[8], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[9], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[10], ref steelCount, steelNumbers, steelGrades, steelDiams);
                        TGsGlobal.WStates.GraphGroup.GetSteelNumAndDiam(this.Cell[10], ref steelCount, steelNumbers, steelGrades, steelDiams);
                    }
                }
                // When no entries were collected, the steel row stays empty.
                if (steelCount > 0)
                {
                    string steelText = "";
                    // Each entry becomes number, then the text GetSteelNo returns for its grade,
                    // then diameter, with "+" between entries. For entries (4, g, 20) and (2, g,
                    // 16) the result is "4<g>20+2<g>16", where <g> is that grade text.
                    for (int i = 0; i < steelCount; i++)
                    {
                        if (i == 0)
                        {
                            steelText = $"{steelNumbers[i]}{TGsGlobal.WStates.GraphGroup.GetSteelNo(steelGrades[i])}{steelDiams[i]}";
                        }
                        else
                        {
                            steelText = steelText + "+";
                            string part = $"{steelNumbers[i]}{TGsGlobal.WStates.GraphGroup.GetSteelNo(steelGrades[i])}{steelDiams[i]}";
                            steelText = steelText + part;
                        }
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.00375f, 0f, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    // The joined text is drawn in the middle of the steel row's box.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMMiddle(left, rowTop, right, rowBottom, steelText);
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱表字串");
                rowTop = rowBottom;
                rowBottom -= TGsGlobal.WStates.Width.CDWidth.density * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                // The density-row tag is added only when both Cell[16] and Cell[15] have cell type
                // 9 and a Revit element was found.
                if (((this.Cell[0x10] != null) && (this.Cell[0x10].GetCellType() == 9)) && ((this.Cell[15] != null) && (this.Cell[15].GetCellType() == 9)))
                {
                    if (m_ele != null)
                    {
                        TGsGlobal.States.GraphGroup.AddATag(TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView, m_ele, (0.5f * (left + right)), (0.5f * (rowTop + rowBottom)), 0x14c);
                    }
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱表字串");
                // These start values of 0.4 are also the lower bound. Section sizes are read below
                // as one thousandth of the cell values.
                float scaleX = 0.4f;
                float scaleY = 0.4f;
                if ((this.Cell[3] != null) && (this.Cell[3].GetCellType() == 2))
                {
                    this.Cell[3].SizeToStates();
                    // For L, M and N, when Cells 4 and 5 both have type 7, the h of Cell[4] and
                    // the h of Cell[5] give the two extents. For J, K and KK, one integer from
                    // Cell[4] is used for both. For other shapes, Cell[4]'s b and h are used.
                    if (((TGsGlobal.WStates.Parameter.MyString.str == "L") || (TGsGlobal.WStates.Parameter.MyString.str == "M")) || (TGsGlobal.WStates.Parameter.MyString.str == "N"))
                    {
                        if (((this.Cell[4] != null) && (this.Cell[4].GetCellType() == 7)) && ((this.Cell[5] != null) && (this.Cell[5].GetCellType() == 7)))
                        {
                            this.Cell[4].SizeToStates();
                            scaleX = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                            this.Cell[5].SizeToStates();
                            scaleY = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        }
                    }
                    else if (((TGsGlobal.WStates.Parameter.MyString.str == "J") || (TGsGlobal.WStates.Parameter.MyString.str == "K")) || (TGsGlobal.WStates.Parameter.MyString.str == "KK"))
                    {
                        if ((this.Cell[4] != null) && (this.Cell[4].GetCellType() == 1))
                        {
                            this.Cell[4].SizeToStates();
                            scaleX = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                            scaleY = scaleX;
                        }
                    }
                    else if ((this.Cell[4] != null) && (this.Cell[4].GetCellType() == 7))
                    {
                        this.Cell[4].SizeToStates();
                        scaleX = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        scaleY = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                    }
                }
                // Any extent below 0.4 is raised to 0.4. This caps the scale for small sections
                // and keeps the divisions below away from zero.
                if (scaleY < 0.4)
                {
                    scaleY = 0.4f;
                }
                if (scaleX < 0.4)
                {
                    scaleX = 0.4f;
                }
                // Each axis gets the scale that makes the section fill 60 percent of the room it
                // has: the section row's height for Y, and the table's width for X (divided by
                // proportion to undo canvas scaling). For sect 50 and extent 0.6, scaleY is 50.
                // For width 200, proportion 1 and extent 0.5, scaleX is 240.
                scaleY = (0.6f * TGsGlobal.WStates.Width.CDWidth.sect) / scaleY;
                scaleX = (((0.6f * (this.m_fShowDownRightX - this.m_fShowUpLeftX)) / scaleX) / TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                // The smaller of the two is kept, so the section fits both ways. In the example
                // above, scaler becomes 50.
                if (scaleX > scaleY)
                {
                    this.scaler = scaleY;
                }
                else
                {
                    this.scaler = scaleX;
                }
                // When the first preferred proportion is under 10, scaler is snapped down onto
                // 0.05, 0.04, 0.0333 or 0.025, the first step it exceeds. For example, 0.045
                // becomes 0.04. Values at or below 0.025 are left unchanged.
                if (TGsGlobal.WStates.ShowParameter.oAColPorportions[0] < 10)
                {
                    if (this.scaler > 0.05)
                    {
                        this.scaler = 0.05f;
                    }
                    else if (this.scaler > 0.04)
                    {
                        this.scaler = 0.04f;
                    }
                    else if (this.scaler > 0.0333)
                    {
                        this.scaler = 0.0333f;
                    }
                    else if (this.scaler > 0.025)
                    {
                        this.scaler = 0.025f;
                    }
                }
                else
                {
                    // Otherwise scaler takes 1/p for the first preferred proportion p (of four,
                    // each at least 10) that scaler exceeds. With proportions {20, 50, ...} and
                    // scaler 0.03, slot 0 fails because 0.03 is not above 0.05, and slot 1 gives
                    // 0.02.
                    bool found = false;
                    for (int j = 0; j < 4; j++)
                    {
                        if ((TGsGlobal.WStates.ShowParameter.oAColPorportions[j] >= 10) && (this.scaler > (1f / ((float)TGsGlobal.WStates.ShowParameter.oAColPorportions[j]))))
                        {
                            this.scaler = 1f / ((float)TGsGlobal.WStates.ShowParameter.oAColPorportions[j]);
                            found = true;
                            break;
                        }
                    }
                    // When no slot matched, scaler becomes 1/p[0], or 1/p[k] for the first later
                    // slot (p[k] at least 10) whose reciprocal is smaller. With {20, 50, 0, 0} and
                    // scaler 0.01, the result is 0.02. The found flag is not read after this loop.
                    if (!found)
                    {
                        float minScale = 0f;
                        minScale = 1f / ((float)TGsGlobal.WStates.ShowParameter.oAColPorportions[0]);
                        for (int k = 1; k < 4; k++)
                        {
                            if ((TGsGlobal.WStates.ShowParameter.oAColPorportions[k] >= 10) && (minScale > (1f / ((float)TGsGlobal.WStates.ShowParameter.oAColPorportions[k]))))
                            {
                                minScale = 1f / ((float)TGsGlobal.WStates.ShowParameter.oAColPorportions[k]);
                                found = true;
                                break;
                            }
                        }
                        this.scaler = minScale;
                    }
                }
                // Multiplying by proportion turns scaler into canvas units. Everything below that
                // uses scaler expects this value.
                this.scaler *= TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                // The origin offset is the negated centre of the section row: its X is midway
                // between left and right, and its Y is half the sect height below the top. These
                // start values are kept for CompDensityDelt before any shape shift is applied.
                this.offset_x = -0.5f * (left + right);
                this.offset_y = this.m_fShowUpLeftY - ((0.5f * TGsGlobal.WStates.Width.CDWidth.sect) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                this.offset_y = -this.offset_y;
                float startOffsetX = this.offset_x;
                float startOffsetY = this.offset_y;
                if ((this.Cell[3] != null) && (this.Cell[3].GetCellType() == 2))
                {
                    this.Cell[3].SizeToStates();
                    // Composite shapes L, M and N need both Cell[4] and Cell[5] to have type 7.
                    // The first part's b and h come from Cell[4] and the second part's from
                    // Cell[5]. The extras come from Cells 6 and 7 and are zero when those cells
                    // are missing or of another type.
                    if ((((TGsGlobal.WStates.Parameter.MyString.str == "L") || (TGsGlobal.WStates.Parameter.MyString.str == "M")) || (TGsGlobal.WStates.Parameter.MyString.str == "N")) && (((this.Cell[4] != null) && (this.Cell[4].GetCellType() == 7)) && ((this.Cell[5] != null) && (this.Cell[5].GetCellType() == 7))))
                    {
                        this.Cell[4].SizeToStates();
                        float firstB = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        float firstH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        this.Cell[5].SizeToStates();
                        float secondB = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                        float secondH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                        float extraA = 0f;
                        float extraB = 0f;
                        if ((this.Cell[6] != null) && (this.Cell[6].GetCellType() == 1))
                        {
                            this.Cell[6].SizeToStates();
                            extraA = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                        }
                        if ((this.Cell[7] != null) && (this.Cell[7].GetCellType() == 1))
                        {
                            this.Cell[7].SizeToStates();
                            extraB = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                        }
                        // For L the two shifts per axis add up to 0.5·firstH·scaler on X and
                        // 0.5·secondH·scaler on Y. For example, firstH 0.6, secondH 0.5 and scaler
                        // 0.05 add 0.015 and 0.0125.
                        if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                        {
                            this.offset_x += ((0.5f * (firstH - secondB)) * this.scaler);
                            this.offset_y += ((0.5f * (secondH - firstB)) * this.scaler);
                            this.offset_x += (0.5f * secondB) * this.scaler;
                            this.offset_y += (0.5f * firstB) * this.scaler;
                        }
                        // For M the net change is −(0.5·(secondH−firstB) − extraB)·scaler on X and
                        // (secondB − 0.5·firstH)·scaler on Y.
                        if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                        {
                            this.offset_x -= ((0.5f * (secondH - firstB)) - extraB) * this.scaler;
                            this.offset_y -= (0.5f * (firstH - secondB)) * this.scaler;
                            this.offset_y += (0.5f * secondB) * this.scaler;
                        }
                        // For N the net change is (firstB + extraB − 0.5·secondH)·scaler on X. On
                        // Y it is (0.5·firstH − extraA)·scaler, because the subtracted term
                        // reduces to extraA − 0.5·(firstH−secondB).
                        if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                        {
                            this.offset_x -= ((0.5f * (secondH - firstB)) - extraB) * this.scaler;
                            this.offset_y -= ((0.5f * (firstH - secondB)) - ((firstH - secondB) - extraA)) * this.scaler;
                            this.offset_x += (0.5f * firstB) * this.scaler;
                            this.offset_y += (0.5f * secondB) * this.scaler;
                        }
                    }
                }
                string label = "";
                TLinkedList<TGraph> savedGraphHead = null;
                // When density deltas are auto-computed, or both stored deltas are within 0.0001
                // of zero, m_pGraphHead gets a fresh list before ShowAColumn. Anything appended to
                // it during that call is then set aside in savedGraphHead, and the canvas list is
                // cleared to null.
                if (TGsGlobal.WStates.bAutoCompDensityDelt || ((Math.Abs(this.m_fDensityDeltX) < 0.0001) && (Math.Abs(this.m_fDensityDeltY) < 0.0001)))
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead = new TLinkedList<TGraph>();
                }
                this.ShowAColumn();
                if (TGsGlobal.WStates.bAutoCompDensityDelt || ((Math.Abs(this.m_fDensityDeltX) < 0.0001) && (Math.Abs(this.m_fDensityDeltY) < 0.0001)))
                {
                    savedGraphHead = TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead;
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead = null;
                }
                // The first density pass uses the ColWall brush and a red pen. The pen's width is
                // chColDensityWide, or 0 when chPolyNoWidth is 1.
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetBrush(TGsGlobal.WStates.GraphColor.ColWall);
                int width = TGsGlobal.WStates.ShowParameter.chColDensityWide;
                if (TGsGlobal.WStates.ShowParameter.chPolyNoWidth == 1)
                {
                    width = 0;
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, width, TGsGlobal.WStates.RED);
                // The shape string picks the density routine. J, K and KK share the circle
                // routine, and any other string falls back to the rectangular one. Here true is
                // passed, for the drawing at table scale.
                if ((this.Cell[3] != null) && (this.Cell[3].GetCellType() == 2))
                {
                    this.Cell[3].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        this.ShowLDensity(true);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        this.ShowTDensity(true);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        this.ShowXDensity(true);
                    }
                    else if ((TGsGlobal.WStates.Parameter.MyString.str == "J") || (TGsGlobal.WStates.Parameter.MyString.str == "K") || (TGsGlobal.WStates.Parameter.MyString.str == "KK"))
                    {
                        this.ShowCircleDensity(true);
                    }
                    else
                    {
                        this.ShowRecColDensity(true);
                    }
                }
                // ShowSteel, ShowNumber and GetMinB run while scaler and the offsets still hold
                // their table-scale values.
                this.ShowSteel(to);
                this.ShowNumber(to);
                this.GetMinB();
                // The second drawing uses the table scale divided by fCJRatio. For example, scaler
                // 0.04 with ratio 2 gives 0.02.
                this.scaler /= TGsGlobal.WStates.ShowParameter.fCJRatio;
                // The same shape shifts are worked out again with the reduced scaler. They are
                // added on top of offsets that already hold the first shift, not to the start
                // values. For L with ratio 2, X moves by 0.5·firstH·scaler and then by a further
                // half of that.
                if ((this.Cell[3] != null) && (this.Cell[3].GetCellType() == 2))
                {
                    this.Cell[3].SizeToStates();
                    if (((TGsGlobal.WStates.Parameter.MyString.str == "L") || (TGsGlobal.WStates.Parameter.MyString.str == "M")) || (TGsGlobal.WStates.Parameter.MyString.str == "N"))
                    {
                        if (((this.Cell[4] != null) && (this.Cell[4].GetCellType() == 7)) && ((this.Cell[5] != null) && (this.Cell[5].GetCellType() == 7)))
                        {
                            this.Cell[4].SizeToStates();
                            float firstB = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                            float firstH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                            this.Cell[5].SizeToStates();
                            float secondB = 0.001f * TGsGlobal.WStates.Parameter.WSect.b;
                            float secondH = 0.001f * TGsGlobal.WStates.Parameter.WSect.h;
                            float extraA = 0f;
                            float extraB = 0f;
                            if ((this.Cell[6] != null) && (this.Cell[6].GetCellType() == 1))
                            {
                                this.Cell[6].SizeToStates();
                                extraA = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                            }
                            if ((this.Cell[7] != null) && (this.Cell[7].GetCellType() == 1))
                            {
                                this.Cell[7].SizeToStates();
                                extraB = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                            }
                            if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                            {
                                this.offset_x += ((0.5f * (firstH - secondB)) * this.scaler);
                                this.offset_y += ((0.5f * (secondH - firstB)) * this.scaler);
                                this.offset_x += (0.5f * secondB) * this.scaler;
                                this.offset_y += (0.5f * firstB) * this.scaler;
                            }
                            if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                            {
                                this.offset_x -= ((0.5f * (secondH - firstB)) - extraB) * this.scaler;
                                this.offset_y -= (0.5f * (firstH - secondB)) * this.scaler;
                                this.offset_y += (0.5f * secondB) * this.scaler;
                            }
                            if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                            {
                                this.offset_x -= ((0.5f * (secondH - firstB)) - extraB) * this.scaler;
                                this.offset_y -= ((0.5f * (firstH - secondB)) - ((firstH - secondB) - extraA)) * this.scaler;
                                this.offset_x += (0.5f * firstB) * this.scaler;
                                this.offset_y += (0.5f * secondB) * this.scaler;
                            }
                        }
                    }
                }
                // The set-aside list is put back (it is null when no list was captured), so
                // CompDensityDelt can see what ShowAColumn added. The list is then cleared and
                // detached from the canvas.
                TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead = savedGraphHead;
                if (TGsGlobal.WStates.bAutoCompDensityDelt || ((Math.Abs(this.m_fDensityDeltX) < 0.0001) && (Math.Abs(this.m_fDensityDeltY) < 0.0001)))
                {
                    // The unshifted start offsets are passed along with an empty label.
                    this.CompDensityDelt(startOffsetX, startOffsetY, label);
                }
                if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead != null)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead.Clear();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.m_pGraphHead = null;
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱抽筋图");
                // The second pass pen has width 0 when chCJSingleLine is 1. Otherwise the width is
                // the first-pass width divided by fCJRatio and truncated, so 30 with ratio 2 gives
                // 15.
                if (TGsGlobal.WStates.ShowParameter.chCJSingleLine == 1)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.RED);
                }
                else
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, (int)(((float)width) / TGsGlobal.WStates.ShowParameter.fCJRatio), TGsGlobal.WStates.RED);
                }
                // The second pass uses the same shape dispatch as the first but passes false, and
                // it draws with the reduced scaler and the shifted offsets.
                if ((this.Cell[3] != null) && (this.Cell[3].GetCellType() == 2))
                {
                    this.Cell[3].SizeToStates();
                    if (TGsGlobal.WStates.Parameter.MyString.str == "L")
                    {
                        this.ShowLDensity(false);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "M")
                    {
                        this.ShowTDensity(false);
                    }
                    else if (TGsGlobal.WStates.Parameter.MyString.str == "N")
                    {
                        this.ShowXDensity(false);
                    }
                    else if ((TGsGlobal.WStates.Parameter.MyString.str == "J") || (TGsGlobal.WStates.Parameter.MyString.str == "K") || (TGsGlobal.WStates.Parameter.MyString.str == "KK"))
                    {
                        this.ShowCircleDensity(false);
                    }
                    else
                    {
                        this.ShowRecColDensity(false);
                    }
                }
                // The brush and pen set for the density drawing are released here at the end of
                // the method.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelBrush();
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            }
        }
    }
}
