/*
 * Builds Revit annotation for the drawing canvas: centred text notes, text note types keyed by
 * size, and several schedules for walls, beams, columns, slabs and slab rebar. Each
 * Create*Schedule method first deletes any schedule with the same name. If that schedule is the
 * active view, the method commits the running transaction, switches views and restarts the
 * transaction under the same name. It then creates the schedule and gives it two text types from
 * GetRevitTextNodeType, a 3 mm type for body text and a 4 mm type for titles and headers. It adds
 * columns through GetScheduleField and finishes with sorting, grouping, filters and formats. The
 * Revit-changing calls assume a transaction is already open, held in
 * TGsGlobal.States.m_ptransAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TCanvasWin
    {
        //画文字
        public void DrawRevitOnMMiddle(float x1, float y1, float x2, float y2, string str)
        {
            // Draws a string centred on the midpoint of the box (x1,y1)-(x2,y2) as a text note in
            // m_pView. It does nothing without a view or with a null or empty string.
            if (m_pView == null)
                return;

            if (str == null || str.Length <= 0)
                return;

            // The anchor is the box midpoint; for x1=0 and x2=10 the note is centred at x3=5
            // before the device mapping.
            float x3 = 0.5f * (x1 + x2);
            float y3 = 0.5f * (y1 + y2);
            // Moves the anchor up by half a text height, fsize scaled by proportion, so the
            // centred text sits around the midpoint rather than hanging from it.
            y3 += 0.5f * fsize * proportion;

            float x, y;
            // Maps the user-space point to device coordinates. The result is treated as
            // millimetres and turned into feet, Revit's internal length unit, on the next lines.
            UserToDevice(x3, y3, out x, out y);

            double x_ = Utils.mmToFeet(x);
            double y_ = Utils.mmToFeet(y);

            XYZ origin = new XYZ(x_, y_, 0);
            TextNoteOptions opts = new TextNoteOptions();
            opts.HorizontalAlignment = HorizontalTextAlignment.Center;
            // The note is first created with the document's default text note type, because
            // TextNote.Create needs a valid type id in its options.
            opts.TypeId = TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType);
            TextNote textNote = TextNote.Create(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document, m_pView.Id,
                                                origin, str, opts);
            // It is then switched to m_pTextNoteType, the canvas's own type, unless the default
            // already is that type.
            if (textNote.TextNoteType.Id != m_pTextNoteType.Id)
                textNote.TextNoteType = m_pTextNoteType;

        }

        /// <summary>
        /// Returns the text note type for a font size given in metres, reusing one whose name
        /// matches and otherwise duplicating the first type in the document and setting its font,
        /// size, width scale and pen.
        /// </summary>
        public TextNoteType GetRevitTextNodeType(float fontSize)
        {
            List<TextNoteType> textNoteTypeList = new FilteredElementCollector(TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document)
                .OfClass(typeof(TextNoteType)).Cast<TextNoteType>().ToList();
            String typeName;
            // The size is worked out before the lookup but used only when a new type is made. The
            // cast to short drops the fraction, so the result has 0.1 steps. For 0.003:
            // 0.003*0.73*10000 = 21.9, truncated to 21, times 0.1 gives 2.1. For 0.004 the same
            // steps give 2.9.
            double yanse = (short)(fontSize * 0.73f * 10000) * 0.1;

            // The size is built into the type name, so each size maps to exactly one type. 0.003
            // becomes "PrivoNia 3mm". Later calls find that type by name and do not make another.
            typeName = String.Format("PrivoNia {0}mm", fontSize * 1000);

            // Linear search by exact name. The first match wins, so a reused type keeps whatever
            // settings it already has.
            foreach (TextNoteType tType in textNoteTypeList)
            {
                if (tType.Name == typeName)
                {
                    return tType;
                }
            }

            // The new type copies every setting of the collector's first text note type. This
            // needs at least one type in the document; the parameters set below then override the
            // copied values.
            TextNoteType pType = textNoteTypeList[0].Duplicate(typeName) as TextNoteType;
            //'1006300
            pType.get_Parameter(BuiltInParameter.TEXT_FONT).Set("Revit");
            //'1006301
            Parameter p = pType.get_Parameter(BuiltInParameter.TEXT_SIZE);

            // The truncated value, such as 2.1, goes through CyriLin.MToFt_d and is scaled by
            // 0.001 before it is written as TEXT_SIZE.
            yanse = CyriLin.MToFt_d(yanse) * 0.001;
            p.Set(yanse);
            //'1006327
            pType.get_Parameter(BuiltInParameter.TEXT_WIDTH_SCALE).Set(0.7f);
            //'1006314
            pType.get_Parameter(BuiltInParameter.LINE_PEN).Set(1);

            return pType;
        }

        /// <summary>
        /// Stores the show number in m_oShowNo; DelReactorInform resets it to zero.
        /// </summary>
        public void SetReactorInform(Int16 oShowNo)
        {
            m_oShowNo = oShowNo;
        }

        public void DelReactorInform()
        {
            m_oShowNo = 0;
        }

        /// <summary>
        /// Finds the schedulable field whose display name in document equals sFieldName, adds it to
        /// the schedule as a new centred column, and returns it. When no name matches it returns
        /// null and the schedule is not changed.
        /// </summary>
        public ScheduleField GetScheduleField(Document document, ViewSchedule schedule, string sFieldName)
        {
            SchedulableField field1 = null;
            foreach (SchedulableField field1_ in schedule.Definition.GetSchedulableFields())
            {
                // The comparison uses the localised display name, so the names the callers pass
                // must match the shared parameter or built-in names exactly, spacing included.
                if (field1_.GetName(document) == sFieldName)
                {
                    field1 = field1_;
                    break;
                }
            }
            if (field1 == null)
            {
                return null;
            }
            // AddField appends, so the order of the callers' GetScheduleField calls is the
            // left-to-right column order.
            ScheduleField field = schedule.Definition.AddField(field1);
            field.HorizontalAlignment = ScheduleHorizontalAlignment.Center;
            return field;
        }

        /// <summary>
        /// Creates a grouped wall rebar schedule for the current standard layer, or returns null
        /// when a schedule of that name exists and the user chose not to redraw.
        /// </summary>
        public ViewSchedule CreateWallSchedule(Document document, string scheduleName)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.OfClass(typeof(ViewSchedule));
            // Every schedule with this name is handled, not just the first, because the loop goes
            // on after each delete.
            foreach (Element element in fec.ToElements())
            {
                if (element.Name.Equals(scheduleName))
                {
                    // The Yes/No prompt appears only while m_bTipReDraw is set, and showing it
                    // clears the flag. The answer is stored in m_bReDraw, so later Create*Schedule
                    // calls that reach this check reuse it without asking again.
                    if (TGsGlobal.WStates.GraphGroup.m_bTipReDraw)
                    {
                        TGsGlobal.WStates.GraphGroup.m_bTipReDraw = false;
                        if (System.Windows.Forms.MessageBox.Show("是否重画已有钢筋施工图", "提示", System.Windows.Forms.MessageBoxButtons.YesNo)
                            != System.Windows.Forms.DialogResult.Yes)
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = false;
                        else
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = true;
                    }

                    // On "No" the method returns null before deleting anything, so the existing
                    // schedule stays as it is.
                    if (!TGsGlobal.WStates.GraphGroup.m_bReDraw)
                        return null;

                    // A view cannot be deleted while it is active. The switch target is the view
                    // GetViewForLevel returns for the level of layer 1, and with no such level no
                    // switch happens.
                    if (document.ActiveView.Id == element.Id)
                    {
                        Level level = TGsGlobal.States.GetLevelForLayerNo(1);
                        if (level != null)
                        {
                            string strName = TGsGlobal.States.m_ptransAction.GetName();
                            // The view can only be changed with no open transaction, so the
                            // running one is committed under its name and reopened with that name
                            // after the switch.
                            TGsGlobal.States.m_ptransAction.Commit();
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView =
                                TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, level);

                            TGsGlobal.States.Start(strName, false);
                        }
                    }
                    document.Delete(element.Id);
                }
            }

            // InvalidElementId as the area makes this a normal, non-key schedule over the walls
            // category.
            ViewSchedule viewSchedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Walls), ElementId.InvalidElementId);
            viewSchedule.Name = scheduleName;

            //标注文字类型
            TextNoteType pTextNoteType = null;
            // Body text uses the 3 mm type and title and header use the 4 mm type. Both are
            // created on the first call and reused on later calls.
            pTextNoteType = GetRevitTextNodeType(0.003f);
            //'视图文字样式
            viewSchedule.BodyTextTypeId = pTextNoteType.Id;
            pTextNoteType = GetRevitTextNodeType(0.004f);
            viewSchedule.TitleTextTypeId = pTextNoteType.Id;
            viewSchedule.HeaderTextTypeId = pTextNoteType.Id;

            //宽度
            double[] width = new double[7];
            // Widths are multiples of 0.006 m; width[2] = 4*0.006 = 0.024 m for the elevation
            // column, later converted to feet for SheetColumnWidth.
            double factor = 0.006;
            width[0] = 2 * factor;
            width[1] = 2 * factor;
            width[2] = 4 * factor;
            width[3] = 2 * factor;
            width[4] = 3 * factor;
            width[5] = 3 * factor;
            width[6] = 3 * factor;

            ScheduleField field = null;
            // fieldNo and fieldHeight keep their own variables because their FieldIds are needed
            // later for grouping and filtering, while the other columns reuse field.
            ScheduleField fieldNo = GetScheduleField(document, viewSchedule, "墙身编号");
            fieldNo.ColumnHeading = "编  号";
            fieldNo.SheetColumnWidth = Utils.mToFeet(width[0]);

            field = GetScheduleField(document, viewSchedule, "墙身分布筋排数");
            field.ColumnHeading = "排  数";
            field.SheetColumnWidth = Utils.mToFeet(width[1]);

            ScheduleField fieldHeight = GetScheduleField(document, viewSchedule, "墙身标高");
            fieldHeight.ColumnHeading = "标     高";
            fieldHeight.SheetColumnWidth = Utils.mToFeet(width[2]);

            field = GetScheduleField(document, viewSchedule, "墙身厚");
            field.ColumnHeading = "墙  厚";
            field.SheetColumnWidth = Utils.mToFeet(width[3]);

            field = GetScheduleField(document, viewSchedule, "墙身水平分布筋");
            field.ColumnHeading = "水平分布筋";
            field.SheetColumnWidth = Utils.mToFeet(width[4]);

            field = GetScheduleField(document, viewSchedule, "墙身垂直分布筋");
            field.ColumnHeading = "垂直分布筋";
            field.SheetColumnWidth = Utils.mToFeet(width[5]);

            field = GetScheduleField(document, viewSchedule, "墙身拉筋");
            field.ColumnHeading = "拉  筋";
            field.SheetColumnWidth = Utils.mToFeet(width[6]);

            // Grouping on the wall number with IsItemized off collapses rows that share all
            // displayed values into one row.
            ScheduleSortGroupField pGroupField = new ScheduleSortGroupField(fieldNo.FieldId);
            viewSchedule.Definition.AddSortGroupField(pGroupField);
            viewSchedule.Definition.IsItemized = false;
            viewSchedule.Definition.ShowTitle = false;

            Single height1, height2;
            // Gets the bottom and top heights for the standard layer of the draw window, which the
            // filter below uses.
            TGsGlobal.WStates.GraphGroup.GetColWallFromAndToHeigh(TGsGlobal.WStates.DrawWindow.stdlayer, out height1, out height2);
            // The storey height range is formatted to three decimals, such as "0.000~3.600". The
            // filter keeps only rows whose elevation string equals this value.
            String str = String.Format("{0:F3}~{1:F3}", height1, height2);

            // Equal compares the whole string, so the elevation parameter must be formatted
            // exactly as "{0:F3}~{1:F3}" for its rows to appear.
            ScheduleFilter filter = new ScheduleFilter(fieldHeight.FieldId, ScheduleFilterType.Equal, str);
            viewSchedule.Definition.AddFilter(filter);

            return viewSchedule;
        }

        /// <summary>
        /// Creates a beam rebar schedule over structural framing, grouped by continuous beam number
        /// and filtered to the current storey range. The schedule name decides whether it lists
        /// coupling beams ("连梁") or other beams.
        /// </summary>
        public ViewSchedule CreateBeamSchedule(Document document, string scheduleName)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.OfClass(typeof(ViewSchedule));
            // Handles existing schedules of the same name with the same shared prompt, early
            // return and view switch as the wall schedule.
            foreach (Element element in fec.ToElements())
            {
                if (element.Name.Equals(scheduleName))
                {
                    if (TGsGlobal.WStates.GraphGroup.m_bTipReDraw)
                    {
                        TGsGlobal.WStates.GraphGroup.m_bTipReDraw = false;
                        if (System.Windows.Forms.MessageBox.Show("是否重画已有钢筋施工图", "提示", System.Windows.Forms.MessageBoxButtons.YesNo)
                            != System.Windows.Forms.DialogResult.Yes)
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = false;
                        else
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = true;
                    }

                    if (!TGsGlobal.WStates.GraphGroup.m_bReDraw)
                        return null;

                    if (document.ActiveView.Id == element.Id)
                    {
                        Level level = TGsGlobal.States.GetLevelForLayerNo(1);
                        if (level != null)
                        {
                            string strName = TGsGlobal.States.m_ptransAction.GetName();
                            TGsGlobal.States.m_ptransAction.Commit();
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView =
                                TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, level);

                            TGsGlobal.States.Start(strName, false);
                        }
                    }
                    document.Delete(element.Id);
                }
            }

            ViewSchedule viewSchedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_StructuralFraming), ElementId.InvalidElementId);
            viewSchedule.Name = scheduleName;

            //标注文字类型
            TextNoteType pTextNoteType = null;
            pTextNoteType = GetRevitTextNodeType(0.003f);
            //'视图文字样式
            viewSchedule.BodyTextTypeId = pTextNoteType.Id;
            pTextNoteType = GetRevitTextNodeType(0.004f);
            viewSchedule.TitleTextTypeId = pTextNoteType.Id;
            viewSchedule.HeaderTextTypeId = pTextNoteType.Id;

            ScheduleField fieldNo = GetScheduleField(document, viewSchedule, "连续梁编号");
            fieldNo.ColumnHeading = "编  号";

            ScheduleField fieldLevel = GetScheduleField(document, viewSchedule, "梁钢筋楼层范围");
            fieldLevel.ColumnHeading = "所在楼层";

            ScheduleField fieldHeight = GetScheduleField(document, viewSchedule, "梁标高");
            fieldHeight.ColumnHeading = "相对标高";

            ScheduleField fieldSection = GetScheduleField(document, viewSchedule, "梁截面");
            fieldSection.ColumnHeading = "梁截面";

            ScheduleField fieldTop = GetScheduleField(document, viewSchedule, "梁贯通和架立筋");
            fieldTop.ColumnHeading = "上部纵筋";

            ScheduleField fieldBottom = GetScheduleField(document, viewSchedule, "梁底筋");
            fieldBottom.ColumnHeading = "下部纵筋";

            ScheduleField fieldHoop = GetScheduleField(document, viewSchedule, "梁箍筋");
            fieldHoop.ColumnHeading = "箍  筋";

            ScheduleField fieldWaist = null;
            // The waist rebar column is added only when chWaistInBeamTable is 1; otherwise
            // fieldWaist stays null and its width step below is skipped.
            if (TGsGlobal.WStates.ShowParameter.chWaistInBeamTable == 1)
            {
                fieldWaist = GetScheduleField(document, viewSchedule, "梁腰筋");
                fieldWaist.ColumnHeading = "腰  筋";
            }

            // For schedule names without "连梁" a length field is added but hidden, so it takes part
            // in the schedule without printing a column.
            if (!scheduleName.Contains("连梁"))
            {
                ScheduleField fieldLength = GetScheduleField(document, viewSchedule, "长度");
                fieldLength.ColumnHeading = "长度";
                fieldLength.IsHidden = true;
            }

            //宽度
            fieldNo.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[0]);
            fieldLevel.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[1]);
            fieldHeight.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[2]);
            fieldSection.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[3]);
            fieldTop.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[4]);
            fieldBottom.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[5]);
            fieldHoop.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[6]);
            if (fieldWaist != null)
                fieldWaist.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.LLBT11G101Width.w[7]);

            ScheduleSortGroupField pGroupField = new ScheduleSortGroupField(fieldNo.FieldId);
            viewSchedule.Definition.AddSortGroupField(pGroupField);
            viewSchedule.Definition.IsItemized = false;
            viewSchedule.Definition.ShowTitle = false;

            // str starts empty because it is passed by ref to GetJianLayerRange, which fills it
            // with the storey range text.
            String str = "";
            if (scheduleName.Contains("连梁"))
            {
                // Coupling-beam schedules keep only numbers beginning with "LL".
                ScheduleFilter filter1 = new ScheduleFilter(fieldNo.FieldId, ScheduleFilterType.BeginsWith, "LL");
                viewSchedule.Definition.AddFilter(filter1);
            }
            else
            {
                // Other beam schedules drop numbers beginning with "LL" or "XL" and elevations
                // beginning with "(". Revit schedule filters all apply together, so a row must
                // pass every one.
                ScheduleFilter filter1 = new ScheduleFilter(fieldNo.FieldId, ScheduleFilterType.NotBeginsWith, "LL");
                viewSchedule.Definition.AddFilter(filter1);
                ScheduleFilter filter2 = new ScheduleFilter(fieldNo.FieldId, ScheduleFilterType.NotBeginsWith, "XL");
                viewSchedule.Definition.AddFilter(filter2);
                ScheduleFilter filter3 = new ScheduleFilter(fieldHeight.FieldId, ScheduleFilterType.NotBeginsWith, "(");
                viewSchedule.Definition.AddFilter(filter3);
            }

            //楼层范围
            TGsGlobal.WStates.GraphGroup.GetJianLayerRange(TGsGlobal.WStates.DrawWindow.stdlayer, ref str, false);
            // Also filters to rows whose storey-range text exactly equals the range for the
            // standard layer.
            ScheduleFilter filter = new ScheduleFilter(fieldLevel.FieldId, ScheduleFilterType.Equal, str);
            viewSchedule.Definition.AddFilter(filter);

            return viewSchedule;
        }

        /// <summary>
        /// Creates a structural column schedule grouped by column number and then by elevation
        /// range, with no row filter, so every column in the model with these parameters appears.
        /// </summary>
        public ViewSchedule Create11G101ColumnSchedule(Document document, string scheduleName)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.OfClass(typeof(ViewSchedule));
            // Handles existing schedules of the same name with the same shared prompt, early
            // return and view switch as the wall schedule.
            foreach (Element element in fec.ToElements())
            {
                if (element.Name.Equals(scheduleName))
                {
                    if (TGsGlobal.WStates.GraphGroup.m_bTipReDraw)
                    {
                        TGsGlobal.WStates.GraphGroup.m_bTipReDraw = false;
                        if (System.Windows.Forms.MessageBox.Show("是否重画已有钢筋施工图", "提示", System.Windows.Forms.MessageBoxButtons.YesNo)
                            != System.Windows.Forms.DialogResult.Yes)
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = false;
                        else
                            TGsGlobal.WStates.GraphGroup.m_bReDraw = true;
                    }

                    if (!TGsGlobal.WStates.GraphGroup.m_bReDraw)
                        return null;

                    if (document.ActiveView.Id == element.Id)
                    {
                        Level level = TGsGlobal.States.GetLevelForLayerNo(1);
                        if (level != null)
                        {
                            string strName = TGsGlobal.States.m_ptransAction.GetName();
                            TGsGlobal.States.m_ptransAction.Commit();
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView =
                                TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, level);

                            TGsGlobal.States.Start(strName, false);
                        }
                    }
                    document.Delete(element.Id);
                }
            }

            ViewSchedule viewSchedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_StructuralColumns), ElementId.InvalidElementId);
            viewSchedule.Name = scheduleName;

            //标注文字类型
            TextNoteType pTextNoteType = null;
            pTextNoteType = GetRevitTextNodeType(0.003f);
            //'视图文字样式
            viewSchedule.BodyTextTypeId = pTextNoteType.Id;
            pTextNoteType = GetRevitTextNodeType(0.004f);
            viewSchedule.TitleTextTypeId = pTextNoteType.Id;
            viewSchedule.HeaderTextTypeId = pTextNoteType.Id;

            ScheduleField fieldNo = GetScheduleField(document, viewSchedule, "柱编号");
            fieldNo.ColumnHeading = "编  号";

            ScheduleField fieldRange = GetScheduleField(document, viewSchedule, "柱钢筋标高范围");
            fieldRange.ColumnHeading = "标  高";

            ScheduleField fieldSectionHW = GetScheduleField(document, viewSchedule, "柱截面");
            fieldSectionHW.ColumnHeading = "bxh";

            ScheduleField fieldAll = GetScheduleField(document, viewSchedule, "柱全部纵筋");
            fieldAll.ColumnHeading = "全部纵筋";

            ScheduleField fieldCorner = GetScheduleField(document, viewSchedule, "柱角筋");
            fieldCorner.ColumnHeading = "角  筋";

            ScheduleField fieldBMIDDLE = GetScheduleField(document, viewSchedule, "柱B边中部筋");
            fieldBMIDDLE.ColumnHeading = "B边中部筋";

            ScheduleField fieldHMIDDLE = GetScheduleField(document, viewSchedule, "柱H边中部筋");
            fieldHMIDDLE.ColumnHeading = "H边中部筋";

            ScheduleField fieldHOOPName = GetScheduleField(document, viewSchedule, "柱箍筋类型");
            fieldHOOPName.ColumnHeading = "箍筋类型号";

            ScheduleField fieldHoop = GetScheduleField(document, viewSchedule, "柱箍筋");
            fieldHoop.ColumnHeading = "箍  筋";

            //宽度
            fieldNo.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[0]);
            fieldRange.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[1]);
            fieldSectionHW.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[2]);
            fieldAll.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[7]);
            fieldCorner.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[8]);
            fieldBMIDDLE.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[9]);
            fieldHMIDDLE.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[10]);
            fieldHOOPName.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[11]);
            fieldHoop.SheetColumnWidth = Utils.mToFeet(TGsGlobal.WStates.Width.CT11G101Width.w[12]);

            ScheduleSortGroupField pGroupField = new ScheduleSortGroupField(fieldNo.FieldId);
            viewSchedule.Definition.AddSortGroupField(pGroupField);

            // Second grouping level: within one column number, each elevation range gets its own
            // row.
            ScheduleSortGroupField pGroupField1 = new ScheduleSortGroupField(fieldRange.FieldId);
            viewSchedule.Definition.AddSortGroupField(pGroupField1);

            viewSchedule.Definition.IsItemized = false;
            viewSchedule.Definition.ShowTitle = false;

            return viewSchedule;
        }

        /// <summary>
        /// Creates an itemised schedule of generic models with type, thickness, width, span, area
        /// and concrete volume columns.
        /// </summary>
        public ViewSchedule CreateSlabParamSchedule(Document document, string scheduleName)
        {
            // This method deletes an existing schedule without asking and ignores m_bReDraw. It
            // also works through every schedule with the name.
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.OfClass(typeof(ViewSchedule));
            IList<Element> elements = fec.ToElements();
            foreach (Element element in elements)
            {
                if (element.Name.Equals(scheduleName))
                {
                    // Because the active schedule cannot be deleted, the first plan view found that
                    // is not a template is activated first. A commit and restart around the switch
                    // keeps the transaction name. If there is no ViewPlan, no switch happens.
                    if (document.ActiveView.Id == element.Id)
                    {
                        FilteredElementCollector fec1 = new FilteredElementCollector(document);
                        fec1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = fec1.ToElements();
                        foreach (Element element1 in elements1)
                        {
                            ViewPlan pViewPlan = element1 as ViewPlan;
                            if (element.Id != pViewPlan.Id && !pViewPlan.IsTemplate)
                            {
                                string strName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = pViewPlan;
                                TGsGlobal.States.Start(strName, false);
                                break;
                            }
                        }
                    }
                    document.Delete(element.Id);
                }
            }

            // The generic model category is used, so only elements in that category with these
            // parameters are listed.
            ViewSchedule viewSchedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_GenericModel), ElementId.InvalidElementId);
            viewSchedule.Name = scheduleName;

            //标注文字类型
            TextNoteType pTextNoteType = null;
            pTextNoteType = GetRevitTextNodeType(0.003f);
            //'视图文字样式
            viewSchedule.BodyTextTypeId = pTextNoteType.Id;
            pTextNoteType = GetRevitTextNodeType(0.004f);
            viewSchedule.TitleTextTypeId = pTextNoteType.Id;
            viewSchedule.HeaderTextTypeId = pTextNoteType.Id;

            ScheduleField fieldType = GetScheduleField(document, viewSchedule, "类型");
            fieldType.ColumnHeading = "类 型";

            ScheduleField fieldThick = GetScheduleField(document, viewSchedule, "厚度");
            fieldThick.ColumnHeading = "厚 度";

            ScheduleField fieldWidth = GetScheduleField(document, viewSchedule, "宽度");
            fieldWidth.ColumnHeading = "宽 度";

            ScheduleField fieldSpan = GetScheduleField(document, viewSchedule, "跨度");
            fieldSpan.ColumnHeading = "跨 度";

            ScheduleField fieldArea = GetScheduleField(document, viewSchedule, "叠合板面积");
            fieldArea.ColumnHeading = "面 积";

            ScheduleField fieldVolume = GetScheduleField(document, viewSchedule, "体积");
            fieldVolume.ColumnHeading = "混凝土体积";

            //宽度
            float factor = 0.0025f * 0.7f + 0.0002f;

            fieldType.SheetColumnWidth = Utils.mToFeet(16 * factor);
            fieldThick.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldWidth.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldSpan.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldArea.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldVolume.SheetColumnWidth = Utils.mToFeet(10 * factor);

            // Itemised, so each element gets its own row and no grouping field is needed.
            viewSchedule.Definition.IsItemized = true;
            viewSchedule.Definition.ShowTitle = true;
            // Area is shown in square metres with the m² symbol, rounded to 0.001.
            FormatOptions pOptions = new FormatOptions(DisplayUnitType.DUT_SQUARE_METERS, UnitSymbolType.UST_M_SUP_2, 1e-3);
            fieldArea.SetFormatOptions(pOptions);
            return viewSchedule;
        }

        /// <summary>
        /// Creates a rebar schedule that lists either the bottom or the other slab bars, split by
        /// the prefix of the bar number in the comments field, with sorting, merged rows and grand
        /// totals.
        /// </summary>
        public ViewSchedule CreateSlabBottomSteelSchedule(Document document, string scheduleName)
        {
            FilteredElementCollector fec = new FilteredElementCollector(document);
            fec.OfClass(typeof(ViewSchedule));
            IList<Element> elements = fec.ToElements();
            foreach (Element element in elements)
            {
                if (element.Name.Equals(scheduleName))
                {
                    // Deletes existing schedules of the same name without asking, switching the
                    // active view first in the same way as the slab parameter schedule.
                    if (document.ActiveView.Id == element.Id)
                    {
                        FilteredElementCollector fec1 = new FilteredElementCollector(document);
                        fec1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = fec1.ToElements();
                        foreach (Element element1 in elements1)
                        {
                            ViewPlan pViewPlan = element1 as ViewPlan;
                            if (element.Id != pViewPlan.Id && !pViewPlan.IsTemplate)
                            {
                                string strName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = pViewPlan;
                                TGsGlobal.States.Start(strName, false);
                                break;
                            }
                        }
                    }
                    document.Delete(element.Id);
                }
            }

            ViewSchedule viewSchedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Rebar), ElementId.InvalidElementId);
            viewSchedule.Name = scheduleName;

            //标注文字类型
            TextNoteType pTextNoteType = null;
            pTextNoteType = GetRevitTextNodeType(0.003f);
            //'视图文字样式
            viewSchedule.BodyTextTypeId = pTextNoteType.Id;
            pTextNoteType = GetRevitTextNodeType(0.004f);
            viewSchedule.TitleTextTypeId = pTextNoteType.Id;
            viewSchedule.HeaderTextTypeId = pTextNoteType.Id;

            // The bar number is read from the rebar comments parameter, and the prefix filter
            // below works on that text.
            ScheduleField fieldNo = GetScheduleField(document, viewSchedule, "注释");
            fieldNo.ColumnHeading = "编 号";

            ScheduleField fieldType = GetScheduleField(document, viewSchedule, "类型");
            fieldType.ColumnHeading = "钢筋类型";

            ScheduleField fieldDiam = GetScheduleField(document, viewSchedule, "钢筋直径");
            fieldDiam.ColumnHeading = "钢筋直径";

            ScheduleField fieldLength = GetScheduleField(document, viewSchedule, "钢筋长度");
            fieldLength.ColumnHeading = "钢筋长度";

            ScheduleField fieldCount = GetScheduleField(document, viewSchedule, "数量");
            fieldCount.ColumnHeading = "数量";

            ScheduleField fieldTotal = GetScheduleField(document, viewSchedule, "合计");
            fieldTotal.ColumnHeading = "合 计";

            ScheduleField fieldVolume = GetScheduleField(document, viewSchedule, "钢筋体积");
            fieldVolume.ColumnHeading = "钢筋体积";

            //宽度
            float factor = 0.0025f * 0.7f + 0.0002f;

            fieldNo.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldType.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldDiam.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldLength.SheetColumnWidth = Utils.mToFeet(10 * factor);
            fieldCount.SheetColumnWidth = Utils.mToFeet(8 * factor);
            fieldTotal.SheetColumnWidth = Utils.mToFeet(8 * factor);
            fieldVolume.SheetColumnWidth = Utils.mToFeet(12 * factor);

            string str;
            // The prefix is "A" for an upper diameter of 8 or less and "B" otherwise, followed by
            // the text of TGsGlobal.mTomm(m_fUpDownH).
            if (TEleSteelSlab.m_chUpDiam <= 8)
                str = "A" + TGsGlobal.mTomm(TEleSteelSlab.m_fUpDownH).ToString();
            else
                str = "B" + TGsGlobal.mTomm(TEleSteelSlab.m_fUpDownH).ToString();

            // Names containing "底板配筋表" drop bars with this prefix; any other name keeps only those
            // bars, so the two schedules split the bars between them.
            if (scheduleName.Contains("底板配筋表"))
            {
                ScheduleFilter filterA8 = new ScheduleFilter(fieldNo.FieldId, ScheduleFilterType.NotBeginsWith, str);
                viewSchedule.Definition.AddFilter(filterA8);
            }
            else
            {
                ScheduleFilter filterA8 = new ScheduleFilter(fieldNo.FieldId, ScheduleFilterType.BeginsWith, str);
                viewSchedule.Definition.AddFilter(filterA8);
            }

            // Four ascending sort levels: number, then diameter, length and count. With IsItemized
            // off, bars equal in all four merge into one row.
            ScheduleSortGroupField sortGroupField = new ScheduleSortGroupField(fieldNo.FieldId);
            sortGroupField.SortOrder = ScheduleSortOrder.Ascending;
            viewSchedule.Definition.AddSortGroupField(sortGroupField);
            ScheduleSortGroupField sortGroupField1 = new ScheduleSortGroupField(fieldDiam.FieldId);
            sortGroupField1.SortOrder = ScheduleSortOrder.Ascending;
            viewSchedule.Definition.AddSortGroupField(sortGroupField1);
            ScheduleSortGroupField sortGroupField2 = new ScheduleSortGroupField(fieldLength.FieldId);
            sortGroupField2.SortOrder = ScheduleSortOrder.Ascending;
            viewSchedule.Definition.AddSortGroupField(sortGroupField2);
            ScheduleSortGroupField sortGroupField3 = new ScheduleSortGroupField(fieldCount.FieldId);
            sortGroupField3.SortOrder = ScheduleSortOrder.Ascending;
            viewSchedule.Definition.AddSortGroupField(sortGroupField3);

            // Adds a grand total row titled "合计" that also shows the instance count.
            viewSchedule.Definition.ShowGrandTotal = true;
            viewSchedule.Definition.ShowGrandTotalCount = true;
            viewSchedule.Definition.ShowGrandTotalTitle = true;
            viewSchedule.Definition.GrandTotalTitle = "合计";

            viewSchedule.Definition.IsItemized = false;
            viewSchedule.Definition.ShowTitle = true;

            // The volume column shows totals, so merged rows and the grand total sum the bar
            // volume rather than leaving it blank.
            fieldVolume.DisplayType = ScheduleFieldDisplayType.Totals;
            // Diameter is shown in millimetres, rounded to 0.1.
            FormatOptions pOptions = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS, UnitSymbolType.UST_MM, 0.1);
            fieldDiam.SetFormatOptions(pOptions);
            return viewSchedule;
        }
    }
}
