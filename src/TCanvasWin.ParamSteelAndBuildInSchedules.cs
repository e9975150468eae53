/*
 * Builds six Revit schedule views. Two are over generic models and list each element's dimensions
 * and volume. Three identical rebar tables merge bars by number, diameter, length and count. The
 * last is over generic models whose hidden mark starts with a fixed prefix. Each method first
 * deletes every schedule already carrying the requested name, moving the active view to a plan and
 * cycling the transaction in TGsGlobal.States when that schedule is open. It then creates the
 * schedule, assigns text types, adds headed fields with sheet widths, and sets filters, sort keys
 * and totals. Revit only accepts these edits inside an open transaction, so one must be open
 * around each call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using GsNetObjects;
using GsNetTools;

namespace PrivoNia
{
    public partial class TCanvasWin
    {
        /// <summary>
        /// 梁配筋量统计编辑器
        /// </summary>
        public ViewSchedule CreateBeamParamSchedule(Document document, string scheduleName)
        {
            // An existing table with the requested name is replaced rather than reused, so every
            // call starts from a fresh definition.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            // Restricting to ViewSchedule means only schedules are compared by name; a plan or
            // sheet with the same name is never deleted here.
            collector.OfClass(typeof(ViewSchedule));
            // ToElements gives a list that exists apart from the document, so deleting schedules
            // inside the loop below does not change what the loop walks.
            IList<Element> elements = collector.ToElements();

            foreach (Element existingSchedule in elements)
            {
                // String.Equals is an ordinal, case-sensitive match, so a schedule named "Beams"
                // is kept when "beams" is requested.
                if (existingSchedule.Name.Equals(scheduleName))
                {
                    // The open schedule needs special handling before it can be deleted; the steps
                    // match those explained in CreateBuildInSchedule.
                    if (document.ActiveView.Id == existingSchedule.Id)
                    {
                        FilteredElementCollector collector1 = new FilteredElementCollector(document);
                        // Only plan views are candidates for the replacement active view;
                        // sections, 3D views and sheets are never chosen.
                        collector1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = collector1.ToElements();
                        foreach (Element viewPlanView in elements1)
                        {
                            ViewPlan viewPlan = viewPlanView as ViewPlan;

                            // Templates are skipped because a view template cannot become the
                            // active view.
                            if (existingSchedule.Id != viewPlan.Id && !viewPlan.IsTemplate)
                            {
                                // The name has to be read before Commit, because the restarted
                                // transaction reuses it.
                                String stateName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = viewPlan;
                                TGsGlobal.States.Start(stateName, false);
                                break;
                            }
                        }
                    }

                    // Deletion runs whether or not the schedule was active, and existingSchedule
                    // is not touched again after this call.
                    document.Delete(existingSchedule.Id);
                }
            }

            // Generic-model category with no area scheme. The fields added below must exist as
            // parameters on elements of this category.
            var schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_GenericModel),
                ElementId.InvalidElementId);
            // Setting the name here works only because every schedule of that name was removed
            // above.
            schedule.Name = scheduleName;

            // Body text uses the smaller note type (0.003 as passed), and the title and header
            // share the larger one (0.004).
            var generalTextNoteType = GetRevitTextNodeType(0.003f);
            // Body rows use the note type looked up with 0.003f, and the title and header use the
            // one looked up with 0.004f.
            schedule.BodyTextTypeId = generalTextNoteType.Id;

            generalTextNoteType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = generalTextNoteType.Id;
            schedule.HeaderTextTypeId = generalTextNoteType.Id;

            // create fields
            var tyepTile = GetScheduleField(document, schedule, "类型");
            // The heading only changes the printed label; the parameter name passed to
            // GetScheduleField decides which values fill the column.
            tyepTile.ColumnHeading = "类 型";

            // The width, height and length columns read three beam-specific parameters, so generic
            // models that lack them show blank cells.
            var widthTile = GetScheduleField(document, schedule, "叠合梁宽度");
            widthTile.ColumnHeading = "宽 度";
            var heightTile = GetScheduleField(document, schedule, "叠合梁高度");
            heightTile.ColumnHeading = "高 度";
            var lengthTile = GetScheduleField(document, schedule, "叠合梁长度");
            lengthTile.ColumnHeading = "长 度";
            // The volume column is the fifth and last field, placed after the three dimensions.
            var volumeTile = GetScheduleField(document, schedule, "体积");
            volumeTile.ColumnHeading = "混凝土体积";

            // 0.0025 * 0.7 + 0.0002 = 0.00195 m per unit. The type column is 16 units (about
            // 0.0312 m), and the others are 10 units (about 0.0195 m).
            float columnWidth = 0.0025f * 0.7f + 0.0002f;

            // Widths add up to 16 + 4 × 10 = 56 units, about 0.1092 m of sheet width for the whole
            // table.
            tyepTile.SheetColumnWidth = Utils.mToFeet(16 * columnWidth);
            widthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            heightTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            lengthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            volumeTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            //设置过滤器
            ScheduleFilter filter = new ScheduleFilter(widthTile.FieldId, ScheduleFilterType.NotEqual);
            // The filter refers to the width field by its FieldId, so the width field has to be
            // created before this filter.
            schedule.Definition.AddFilter(filter);
            // Itemized, so every beam element is listed on its own line.
            schedule.Definition.IsItemized = true;
            // With ShowTitle on, the schedule name set above appears as the table's title row.
            schedule.Definition.ShowTitle = true;
            // The returned view already lives in the document; undoing the surrounding transaction
            // removes it again.
            return schedule;
        }

        /// <summary>
        /// 梁钢筋
        /// </summary>
        public ViewSchedule CreateBeamSteelSchedule(Document document, string scheduleName)
        {
            // This is the same replace-by-name step as in the beam parameter table. Rebuilding
            // under a fixed name never leaves two copies behind.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(ViewSchedule));
            IList<Element> elements = collector.ToElements();

            foreach (Element existingSchedule in elements)
            {
                if (existingSchedule.Name.Equals(scheduleName))
                {
                    if (document.ActiveView.Id == existingSchedule.Id)
                    {
                        FilteredElementCollector collector1 = new FilteredElementCollector(document);
                        collector1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = collector1.ToElements();
                        foreach (Element viewPlanView in elements1)
                        {
                            // OfClass(typeof(ViewPlan)) returns only plan views, so this cast
                            // never yields null.
                            ViewPlan viewPlan = viewPlanView as ViewPlan;

                            if (existingSchedule.Id != viewPlan.Id && !viewPlan.IsTemplate)
                            {
                                String stateName = TGsGlobal.States.m_ptransAction.GetName();
                                // Committing here makes the deletions done so far permanent even
                                // if later work in the restarted transaction is rolled back.
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = viewPlan;
                                TGsGlobal.States.Start(stateName, false);
                                break;
                            }
                        }
                    }

                    // Once the active view has moved to the plan, the schedule is no longer open
                    // and can be deleted.
                    document.Delete(existingSchedule.Id);
                }
            }

            // Rebar category, so the diameter, length and volume fields below come from rebar
            // parameters.
            var schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Rebar),
                ElementId.InvalidElementId);
            // Naming happens after creation, since CreateSchedule takes only the category and area
            // scheme.
            schedule.Name = scheduleName;

            var generalTextNoteType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = generalTextNoteType.Id;

            generalTextNoteType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = generalTextNoteType.Id;
            schedule.HeaderTextTypeId = generalTextNoteType.Id;

            //create fields
            var numberTile = GetScheduleField(document, schedule, "注释");
            // The 注释 parameter fills the bar number column and also serves as the first sort key
            // below.
            numberTile.ColumnHeading = "编 号";
            var typeTile = GetScheduleField(document, schedule, "类型");
            typeTile.ColumnHeading = "钢筋类型";
            // The diameter field is kept in a variable because it is later both a sort key and
            // given a millimetre format.
            var diameterTile = GetScheduleField(document, schedule, "钢筋直径");
            diameterTile.ColumnHeading = "钢筋直径";
            var lengthTile = GetScheduleField(document, schedule, "钢筋长度");
            lengthTile.ColumnHeading = "钢筋长度";
            var amountTile = GetScheduleField(document, schedule, "数量");
            amountTile.ColumnHeading = "数量";
            // The 合计 field shares its text with GrandTotalTitle set below, but the two are
            // unrelated settings.
            var totalTile = GetScheduleField(document, schedule, "合计");
            totalTile.ColumnHeading = "合 计";
            var volumeTile = GetScheduleField(document, schedule, "钢筋体积");
            volumeTile.ColumnHeading = "钢筋体积";

            // 宽度
            float columnWidth = 0.0025f * 0.7f + 0.0002f;

            // Total sheet width is 4 × 10 + 2 × 8 + 12 = 68 units, about 0.1326 m. Volume is the
            // widest at 12 units, about 0.0234 m.
            numberTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            typeTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            diameterTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            lengthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            amountTile.SheetColumnWidth = Utils.mToFeet(8 * columnWidth);
            totalTile.SheetColumnWidth = Utils.mToFeet(8 * columnWidth);
            volumeTile.SheetColumnWidth = Utils.mToFeet(12 * columnWidth);

            // 排序/分组 字段
            ScheduleSortGroupField sortedGroupedField1 = new ScheduleSortGroupField(numberTile.FieldId);
            // Sort fields take precedence in the order they are added, so bar number is the
            // primary key.
            sortedGroupedField1.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField1);

            // Within one bar number, diameters sort ascending; for example, a 10 mm row comes
            // before a 12 mm row under the same number.
            ScheduleSortGroupField sortedGroupedField2 = new ScheduleSortGroupField(diameterTile.FieldId);
            sortedGroupedField2.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField2);

            // Length is the third key; it splits bars of equal number and diameter.
            ScheduleSortGroupField sortedGroupedField3 = new ScheduleSortGroupField(lengthTile.FieldId);
            sortedGroupedField3.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField3);

            // Count is the last key. Two bars differing only in count stay on separate rows once
            // rows are merged.
            ScheduleSortGroupField sortedGroupedField4 = new ScheduleSortGroupField(amountTile.FieldId);
            sortedGroupedField4.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField4);

            // These settings add a grand total row at the bottom, titled and showing how many
            // elements it covers.
            schedule.Definition.ShowGrandTotal = true;
            schedule.Definition.ShowGrandTotalCount = true;
            schedule.Definition.ShowGrandTotalTitle = true;
            // The grand total row is labelled with this text.
            schedule.Definition.GrandTotalTitle = "合计";
            // With itemizing off, bars that match on all four keys collapse into one row, and the
            // grand total count shows how many elements were merged.
            schedule.Definition.IsItemized = false;
            schedule.Definition.ShowTitle = true;

            // Volume shows its summed value on group and total rows rather than a single element's
            // value.
            volumeTile.DisplayType = ScheduleFieldDisplayType.Totals;
            // The diameter is shown in millimetres, rounded to 0.1 mm.
            var formatOptions = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS,
                 UnitSymbolType.UST_MM, 0.1);
            // Only the diameter column gets explicit formatting; length and volume keep the
            // document's unit settings.
            diameterTile.SetFormatOptions(formatOptions);


            return schedule;
        }



        /// <summary>
        /// 柱配筋量统计编辑器
        /// </summary>
        public ViewSchedule CreateColParamSchedule(Document document, string scheduleName)
        {
            // This is the same replace-by-name step as the beam tables use.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(ViewSchedule));
            IList<Element> elements = collector.ToElements();

            foreach (Element existingSchedule in elements)
            {
                if (existingSchedule.Name.Equals(scheduleName))
                {
                    if (document.ActiveView.Id == existingSchedule.Id)
                    {
                        FilteredElementCollector collector1 = new FilteredElementCollector(document);
                        collector1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = collector1.ToElements();
                        foreach (Element viewPlanView in elements1)
                        {
                            ViewPlan viewPlan = viewPlanView as ViewPlan;

                            // Comparing ids keeps the schedule being deleted from being picked as
                            // the new active view.
                            if (existingSchedule.Id != viewPlan.Id && !viewPlan.IsTemplate)
                            {
                                String stateName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = viewPlan;
                                // The restarted transaction takes over from the committed one, so
                                // the deletion below and the creation after it still run inside a
                                // transaction.
                                TGsGlobal.States.Start(stateName, false);
                                break;
                            }
                        }
                    }

                    document.Delete(existingSchedule.Id);
                }
            }

            // Generic-model category with no area scheme, matching the beam table.
            var schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_GenericModel),
                ElementId.InvalidElementId);
            // The column table differs from the beam table only in the three dimension parameters
            // it reads.
            schedule.Name = scheduleName;

            var generalTextNoteType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = generalTextNoteType.Id;

            generalTextNoteType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = generalTextNoteType.Id;
            schedule.HeaderTextTypeId = generalTextNoteType.Id;

            // create fields
            var tyepTile = GetScheduleField(document, schedule, "类型");
            // Same type column as the beam table, 16 units wide.
            tyepTile.ColumnHeading = "类 型";

            // These are column parameters; a generic model without them shows empty cells, and the
            // width filter below also tests this field.
            var widthTile = GetScheduleField(document, schedule, "预制柱宽度");
            widthTile.ColumnHeading = "宽 度";
            var heightTile = GetScheduleField(document, schedule, "预制柱高度");
            heightTile.ColumnHeading = "高 度";
            var lengthTile = GetScheduleField(document, schedule, "预制柱长度");
            lengthTile.ColumnHeading = "长 度";
            var volumeTile = GetScheduleField(document, schedule, "体积");
            volumeTile.ColumnHeading = "混凝土体积";

            // 0.00195 m per unit: 16 units for type, 10 for each dimension and for volume.
            float columnWidth = 0.0025f * 0.7f + 0.0002f;

            // Same layout as the beam table, 56 units or about 0.1092 m in total.
            tyepTile.SheetColumnWidth = Utils.mToFeet(16 * columnWidth);
            widthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            heightTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            lengthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            volumeTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            //设置过滤器
            ScheduleFilter filter = new ScheduleFilter(widthTile.FieldId, ScheduleFilterType.NotEqual);
            // As in the beam table, the filter depends on the width field already being in the
            // definition.
            schedule.Definition.AddFilter(filter);
            // Itemized, so each column element keeps its own row.
            schedule.Definition.IsItemized = true;
            // No sort keys are added, so itemized rows follow Revit's default order.
            schedule.Definition.ShowTitle = true;
            return schedule;
        }

        /// <summary>
        /// 柱钢筋
        /// </summary>
        public ViewSchedule CreateColSteelSchedule(Document document, string scheduleName)
        {
            // This is the same replace-by-name step; this rebar table repeats the beam rebar table
            // field for field.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(ViewSchedule));
            IList<Element> elements = collector.ToElements();

            foreach (Element existingSchedule in elements)
            {
                if (existingSchedule.Name.Equals(scheduleName))
                {
                    if (document.ActiveView.Id == existingSchedule.Id)
                    {
                        FilteredElementCollector collector1 = new FilteredElementCollector(document);
                        collector1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = collector1.ToElements();
                        foreach (Element viewPlanView in elements1)
                        {
                            ViewPlan viewPlan = viewPlanView as ViewPlan;

                            if (existingSchedule.Id != viewPlan.Id && !viewPlan.IsTemplate)
                            {
                                String stateName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                // The plan is made active on the UI document held in the shared
                                // state, not on the document parameter.
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = viewPlan;
                                TGsGlobal.States.Start(stateName, false);
                                break;
                            }
                        }
                    }

                    // Each matching schedule is deleted, including duplicates that share the name.
                    document.Delete(existingSchedule.Id);
                }
            }

            // Rebar category. Nothing here narrows the table to column bars; every rebar element
            // in the model is eligible.
            var schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Rebar),
                ElementId.InvalidElementId);
            schedule.Name = scheduleName;

            var generalTextNoteType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = generalTextNoteType.Id;

            generalTextNoteType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = generalTextNoteType.Id;
            schedule.HeaderTextTypeId = generalTextNoteType.Id;

            //create fields
            var numberTile = GetScheduleField(document, schedule, "注释");
            // The bar number comes from the 注释 parameter, as in the beam rebar table.
            numberTile.ColumnHeading = "编 号";
            var typeTile = GetScheduleField(document, schedule, "类型");
            typeTile.ColumnHeading = "钢筋类型";
            // The diameter field is later given a millimetre format.
            var diameterTile = GetScheduleField(document, schedule, "钢筋直径");
            diameterTile.ColumnHeading = "钢筋直径";
            var lengthTile = GetScheduleField(document, schedule, "钢筋长度");
            lengthTile.ColumnHeading = "钢筋长度";
            var amountTile = GetScheduleField(document, schedule, "数量");
            amountTile.ColumnHeading = "数量";
            // The 合计 field gets a column of 8 units, like the count column.
            var totalTile = GetScheduleField(document, schedule, "合计");
            totalTile.ColumnHeading = "合 计";
            var volumeTile = GetScheduleField(document, schedule, "钢筋体积");
            volumeTile.ColumnHeading = "钢筋体积";

            // 宽度
            float columnWidth = 0.0025f * 0.7f + 0.0002f;

            // Widths match the beam rebar table, 68 units in total.
            numberTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            typeTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            diameterTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            lengthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            amountTile.SheetColumnWidth = Utils.mToFeet(8 * columnWidth);
            totalTile.SheetColumnWidth = Utils.mToFeet(8 * columnWidth);
            volumeTile.SheetColumnWidth = Utils.mToFeet(12 * columnWidth);

            // 排序/分组 字段
            ScheduleSortGroupField sortedGroupedField1 = new ScheduleSortGroupField(numberTile.FieldId);
            // Bar number is again the primary ascending key.
            sortedGroupedField1.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField1);

            // Diameter is the secondary key, so rows group by diameter inside each number.
            ScheduleSortGroupField sortedGroupedField2 = new ScheduleSortGroupField(diameterTile.FieldId);
            sortedGroupedField2.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField2);

            // Length is the third key.
            ScheduleSortGroupField sortedGroupedField3 = new ScheduleSortGroupField(lengthTile.FieldId);
            sortedGroupedField3.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField3);

            // Count is the last key; together the four keys decide which bars merge.
            ScheduleSortGroupField sortedGroupedField4 = new ScheduleSortGroupField(amountTile.FieldId);
            sortedGroupedField4.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField4);

            // The grand total row carries both a count and the 合计 title.
            schedule.Definition.ShowGrandTotal = true;
            schedule.Definition.ShowGrandTotalCount = true;
            schedule.Definition.ShowGrandTotalTitle = true;
            schedule.Definition.GrandTotalTitle = "合计";
            // With itemizing off, each row stands for every bar sharing the four sort keys.
            schedule.Definition.IsItemized = false;
            schedule.Definition.ShowTitle = true;

            // Totals display sums the rebar volume over each grouped row and the grand total.
            volumeTile.DisplayType = ScheduleFieldDisplayType.Totals;
            // Millimetres with 0.1 rounding, for example a 12 mm bar shows as 12.0 mm.
            var formatOptions = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS,
                 UnitSymbolType.UST_MM, 0.1);
            // This format is applied only after the sort keys are set; it does not change
            // grouping.
            diameterTile.SetFormatOptions(formatOptions);


            // The method returns the schedule but does not open it.
            return schedule;
        }

        /// <summary>
        /// 预埋件
        /// </summary>
        public ViewSchedule CreateBuildInSchedule(Document document, string scheduleName)
        {
            // Builds the embedded-parts table from generic models. Rows are grouped by type and
            // then name, and only elements whose hidden mark begins with the given prefix are
            // kept.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            // Every schedule view in the document is gathered so that existing ones can be checked
            // by name.
            collector.OfClass(typeof(ViewSchedule));
            IList<Element> elements = collector.ToElements();

            foreach (Element existingSchedule in elements)
            {
                if (existingSchedule.Name.Equals(scheduleName))
                {
                    // Revit will not delete the view that is currently active, so when the
                    // schedule to replace is open, another view is made active before the delete.
                    if (document.ActiveView.Id == existingSchedule.Id)
                    {
                        FilteredElementCollector collector1 = new FilteredElementCollector(document);
                        collector1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = collector1.ToElements();
                        foreach (Element viewPlanView in elements1)
                        {
                            // OfClass(typeof(ViewPlan)) guarantees every item here is a ViewPlan,
                            // so this cast always succeeds.
                            ViewPlan viewPlan = viewPlanView as ViewPlan;

                            if (existingSchedule.Id != viewPlan.Id && !viewPlan.IsTemplate)
                            {
                                // The active view cannot be changed while a transaction is open.
                                // The running transaction is committed under its current name, the
                                // view is switched, and a new transaction is started with that
                                // same name so later edits still have one to run in.
                                String stateName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                // This call goes through the UI document kept in
                                // TGsGlobal.States.GraphGroup, so that object must refer to the
                                // same document as the document parameter.
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = viewPlan;
                                TGsGlobal.States.Start(stateName, false);
                                // Only the first plan that passes the check is used; one active
                                // replacement view is enough.
                                break;
                            }
                        }
                    }

                    // Every schedule whose name matches exactly is deleted, so duplicates are
                    // removed too. The match is case-sensitive.
                    document.Delete(existingSchedule.Id);
                }
            }

            // The table is built over generic models; the mark filter below then keeps only
            // elements with the right prefix.
            var schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_GenericModel),
                ElementId.InvalidElementId);
            // Naming runs only after any schedule with the same name has been deleted above,
            // because Revit rejects a view name that is already in use.
            schedule.Name = scheduleName;

            // This uses the same two text sizes as the other tables.
            var generalTextNoteType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = generalTextNoteType.Id;

            generalTextNoteType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = generalTextNoteType.Id;
            schedule.HeaderTextTypeId = generalTextNoteType.Id;

            // create fields
            var type = GetScheduleField(document, schedule, "类型");
            // Type is the first sort key and the first printed column.
            type.ColumnHeading = "类 型";

            // The variable amount holds the 注释 field, printed under the 名称 heading and used as the
            // second sort key.
            var amount = GetScheduleField(document, schedule, "注释");
            amount.ColumnHeading = "名 称";

            // The 合计 parameter fills the quantity column; the table has no grand total row.
            var frequency = GetScheduleField(document, schedule, "合计");
            frequency.ColumnHeading = "数 量";

            // The 说明 parameter is printed as the remarks column and takes no part in sorting or
            // filtering.
            var remark = GetScheduleField(document, schedule, "说明");
            remark.ColumnHeading = "备 注";

            // The mark is added as a field only so the filter below can reference it. Hiding it
            // keeps it out of the printed columns, and the filter still applies.
            var markInfo = GetScheduleField(document, schedule, "标记");
            // The heading is set even though the column is hidden, so it shows if the field is
            // ever unhidden.
            markInfo.ColumnHeading = "标 记";
            markInfo.IsHidden = true;

            // Base unit of column width in metres: 0.0025 * 0.7 + 0.0002 = 0.00195. For example,
            // 16 units are about 0.0312 m and 10 units are about 0.0195 m. The value is converted
            // to feet because Revit stores lengths internally in feet.
            float columnWidth = 0.0025f * 0.7f + 0.0002f;

            // The hidden mark column gets no width, since it is not shown.
            type.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            // The name column is the widest at 16 units; all visible widths add up to 46 units,
            // about 0.0897 m.
            amount.SheetColumnWidth = Utils.mToFeet(16 * columnWidth);
            frequency.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            remark.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            //设置过滤器
            ScheduleFilter filter = new ScheduleFilter(markInfo.FieldId, ScheduleFilterType.BeginsWith, "预埋配件");
            // Only elements whose 标记 value starts with this prefix remain; a prefix match also
            // keeps longer marks that begin with it.
            schedule.Definition.AddFilter(filter);
            // Grouping starts with type, in ascending order.
            ScheduleSortGroupField sortedGroupedField1 = new ScheduleSortGroupField(type.FieldId);
            sortedGroupedField1.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField1);

            // The second key is the 注释 value, so parts of one type are ordered by name.
            ScheduleSortGroupField sortedGroupedField2 = new ScheduleSortGroupField(amount.FieldId);
            sortedGroupedField2.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField2);

            // With itemizing off, rows that share both sort keys collapse into one line.
            schedule.Definition.IsItemized = false;
            // The title row shows the schedule name.
            schedule.Definition.ShowTitle = true;
            // The filter, sort keys and hidden field are all in place when the schedule is
            // returned.
            return schedule;
        }


        /// <summary>
        /// 墙钢筋
        /// </summary>
        public ViewSchedule CreateWallSteelSchedule(Document document, string scheduleName)
        {
            // This is the same replace-by-name step; the wall rebar table repeats the other rebar
            // tables' definition.
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(ViewSchedule));
            IList<Element> elements = collector.ToElements();

            foreach (Element existingSchedule in elements)
            {
                if (existingSchedule.Name.Equals(scheduleName))
                {
                    if (document.ActiveView.Id == existingSchedule.Id)
                    {
                        FilteredElementCollector collector1 = new FilteredElementCollector(document);
                        collector1.OfClass(typeof(ViewPlan));
                        IList<Element> elements1 = collector1.ToElements();
                        foreach (Element viewPlanView in elements1)
                        {
                            ViewPlan viewPlan = viewPlanView as ViewPlan;

                            // The first non-template plan other than the schedule itself wins, in
                            // collector order.
                            if (existingSchedule.Id != viewPlan.Id && !viewPlan.IsTemplate)
                            {
                                String stateName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = viewPlan;
                                // The new transaction is started before the delete below, because
                                // Delete needs one.
                                TGsGlobal.States.Start(stateName, false);
                                break;
                            }
                        }
                    }

                    // The deleted schedule is skipped from here on; the loop moves to the next
                    // collected element.
                    document.Delete(existingSchedule.Id);
                }
            }

            // Rebar category with no filter, so the rows are the same elements the other rebar
            // tables list.
            var schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Rebar),
                ElementId.InvalidElementId);
            // The name is free now that every schedule with it has been deleted.
            schedule.Name = scheduleName;

            var generalTextNoteType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = generalTextNoteType.Id;

            generalTextNoteType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = generalTextNoteType.Id;
            schedule.HeaderTextTypeId = generalTextNoteType.Id;

            //create fields
            var numberTile = GetScheduleField(document, schedule, "注释");
            // The bar number comes from 注释, as in the other rebar tables.
            numberTile.ColumnHeading = "编 号";
            var typeTile = GetScheduleField(document, schedule, "类型");
            typeTile.ColumnHeading = "钢筋类型";
            // The diameter field is sorted on and formatted in millimetres below.
            var diameterTile = GetScheduleField(document, schedule, "钢筋直径");
            diameterTile.ColumnHeading = "钢筋直径";
            var lengthTile = GetScheduleField(document, schedule, "钢筋长度");
            lengthTile.ColumnHeading = "钢筋长度";
            var amountTile = GetScheduleField(document, schedule, "数量");
            amountTile.ColumnHeading = "数量";
            var totalTile = GetScheduleField(document, schedule, "合计");
            totalTile.ColumnHeading = "合 计";
            var volumeTile = GetScheduleField(document, schedule, "钢筋体积");
            volumeTile.ColumnHeading = "钢筋体积";

            // 宽度
            float columnWidth = 0.0025f * 0.7f + 0.0002f;

            // Widths total 68 units, about 0.1326 m, the same as the other rebar tables.
            numberTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            typeTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            diameterTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            lengthTile.SheetColumnWidth = Utils.mToFeet(10 * columnWidth);
            amountTile.SheetColumnWidth = Utils.mToFeet(8 * columnWidth);
            totalTile.SheetColumnWidth = Utils.mToFeet(8 * columnWidth);
            volumeTile.SheetColumnWidth = Utils.mToFeet(12 * columnWidth);

            // 排序/分组 字段
            ScheduleSortGroupField sortedGroupedField1 = new ScheduleSortGroupField(numberTile.FieldId);
            // Bar number comes first in the grouping, in ascending order.
            sortedGroupedField1.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField1);

            // Diameter comes second.
            ScheduleSortGroupField sortedGroupedField2 = new ScheduleSortGroupField(diameterTile.FieldId);
            sortedGroupedField2.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField2);

            // Length comes third.
            ScheduleSortGroupField sortedGroupedField3 = new ScheduleSortGroupField(lengthTile.FieldId);
            sortedGroupedField3.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField3);

            // Count comes fourth; bars that differ only here stay on separate rows.
            ScheduleSortGroupField sortedGroupedField4 = new ScheduleSortGroupField(amountTile.FieldId);
            sortedGroupedField4.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(sortedGroupedField4);

            // The grand total row sums the table below all grouped rows.
            schedule.Definition.ShowGrandTotal = true;
            schedule.Definition.ShowGrandTotalCount = true;
            schedule.Definition.ShowGrandTotalTitle = true;
            schedule.Definition.GrandTotalTitle = "合计";
            // Not itemized: rows are merged by the sort keys above, and the grand total row counts
            // the merged elements.
            schedule.Definition.IsItemized = false;
            // The title row shows the schedule name.
            schedule.Definition.ShowTitle = true;

            // Volume is summed on grouped rows.
            volumeTile.DisplayType = ScheduleFieldDisplayType.Totals;
            // Accuracy 0.1 means a stored 8 mm diameter prints as 8.0.
            var formatOptions = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS,
                 UnitSymbolType.UST_MM, 0.1);
            // Diameter formatting is set after grouping; it changes only how the value is
            // displayed, not how rows group.
            diameterTile.SetFormatOptions(formatOptions);

            // The caller gets the finished schedule, still inside the open transaction.
            return schedule;
        }
    }
}
