/*
 * Builds a summary schedule view over the Rebar category. It first deletes every existing schedule
 * with the requested name. If one of those is the active view, it first switches the UI to a
 * non-template plan view, committing and restarting the shared transaction around the switch. It
 * then creates the schedule and sets its text types, seven fields with headings and sheet widths,
 * four sort/group keys, grand totals and the diameter display units. CreateStairSteelSchedule and
 * CreateSteelSchedule carry out the same steps, relying on GetScheduleField and
 * GetRevitTextNodeType from elsewhere in the partial class.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;
using System;
using System.Collections.Generic;

namespace PrivoNia
{
    public partial class TCanvasWin
    {
        /// <summary>
        /// Expects TGsGlobal.States.m_ptransAction to be open on entry: the view switch commits and
        /// restarts it, and Delete and CreateSchedule change the document, which Revit only allows
        /// inside a transaction.
        /// </summary>
        public ViewSchedule CreateStairSteelSchedule(Document document, String scheduleName)
        {
            // 检查是否已经有同名
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(ViewSchedule));
            // ToElements returns a list up front, so deleting matching schedules inside the loop
            // does not disturb the enumeration.
            IList<Element> elements = collector.ToElements();
            foreach (Element element in elements)
            {
                // The match is an exact, case-sensitive comparison, and every schedule with this
                // name is deleted, not just the first.
                if (element.Name.Equals(scheduleName))
                {
                    // The schedule about to be deleted is the view currently shown, so the UI is
                    // first moved to some plan view.
                    if (document.ActiveView.Id == element.Id)
                    {
                        // 检查是否存在任意平面视图
                        FilteredElementCollector viewCollector = new FilteredElementCollector(document);
                        viewCollector.OfClass(typeof(ViewPlan));
                        IList<Element> viewElements = viewCollector.ToElements();
                        foreach (Element viewElement in viewElements)
                        {
                            ViewPlan planview = viewElement as ViewPlan;
                            // Takes the first plan view that is not a template, because templates
                            // cannot be made the active view; later plan views are not checked.
                            if (element.Id != planview.Id && !planview.IsTemplate)
                            {
                                // The UI's active view cannot be changed while a transaction is
                                // open. The current transaction is committed, the view switched,
                                // and a new one started under the same name so the caller's
                                // transaction handle stays usable.
                                String transName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                // If no suitable plan view exists, the active view is left as it
                                // is and the delete below still runs.
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = planview;
                                TGsGlobal.States.Start(transName, false);
                                break;
                            }
                        }
                    }
                    // Runs for every name match, whether or not the view had to be switched.
                    document.Delete(element.Id);
                }
            }

            // 创建明细表视图
            ViewSchedule schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Rebar), ElementId.InvalidElementId);
            // Revit rejects duplicate view names, which is why same-named schedules were deleted
            // above.
            schedule.Name = scheduleName;

            TextNoteType textType;
            // Body text uses the 0.003 type; title and header share the 0.004 type fetched next.
            textType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = textType.Id;
            textType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = textType.Id;
            schedule.HeaderTextTypeId = textType.Id;

            // Add fields
            ScheduleField noField = GetScheduleField(document, schedule, "注释");
            // Fields are found by their Chinese parameter names, and each heading is overwritten
            // afterwards, so the parameter name and the shown heading can differ (the 注释 field is
            // shown as 编 号).
            noField.ColumnHeading = "编 号";

            ScheduleField typeField = GetScheduleField(document, schedule, "类型");
            typeField.ColumnHeading = "钢筋类型";

            ScheduleField diameterField = GetScheduleField(document, schedule, "钢筋直径");
            diameterField.ColumnHeading = "钢筋直径";

            ScheduleField lengthField = GetScheduleField(document, schedule, "钢筋长度");
            lengthField.ColumnHeading = "钢筋长度";

            // 计数
            ScheduleField countField = GetScheduleField(document, schedule, "数量");
            countField.ColumnHeading = "数量";

            // 合计
            ScheduleField groupCountField = GetScheduleField(document, schedule, "合计");
            groupCountField.ColumnHeading = "合 计";

            // 体积
            ScheduleField volumeField = GetScheduleField(document, schedule, "钢筋体积");
            volumeField.ColumnHeading = "钢筋体积";

            //* 1 设置表各列格式，制图字符的高度为2.5mm, m*0.7+0.0002,列宽1:0.7
            float fTextScale = 0.0025f * 0.7f + 0.0002f;
            // fTextScale is 0.0025 × 0.7 + 0.0002 = 0.00195, so the 10-unit columns are 0.0195,
            // the 8-unit columns 0.0156 and the volume column 0.0234 before Utils.mToFeet converts
            // them for SheetColumnWidth.
            noField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            typeField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            diameterField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            lengthField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            countField.SheetColumnWidth = Utils.mToFeet(8f * fTextScale);
            groupCountField.SheetColumnWidth = Utils.mToFeet(8f * fTextScale);
            volumeField.SheetColumnWidth = Utils.mToFeet(12f * fTextScale);
            // 按照编号，分组
            ScheduleSortGroupField noGroupField = new ScheduleSortGroupField(noField.FieldId);
            // Sort/group keys apply in the order they are added: number, then diameter, length and
            // count, all ascending.
            noGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(noGroupField);

            // 按照钢筋直径，分组
            ScheduleSortGroupField diameterGroupField = new ScheduleSortGroupField(diameterField.FieldId);
            diameterGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(diameterGroupField);

            // 按照长度，分组
            ScheduleSortGroupField lengthGroupField = new ScheduleSortGroupField(lengthField.FieldId);
            lengthGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(lengthGroupField);

            ScheduleSortGroupField countGroupField = new ScheduleSortGroupField(countField.FieldId);
            countGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(countGroupField);

            //* 设置钢筋明细表格格式 
            schedule.Definition.ShowGrandTotal = true;//* 显示总计 
            // Grand-total row settings: the row, its count and its title are shown, and the title
            // text is set to 合计.
            schedule.Definition.ShowGrandTotalCount = true;//* 显示总计文项 
            schedule.Definition.ShowGrandTotalTitle = true;//* 显示总计文项标题 
            schedule.Definition.GrandTotalTitle = "合计";//* 设置总计文项标题为"合计" 
            // With itemizing off, rows that share all four sort/group values collapse into one
            // row.
            schedule.Definition.IsItemized = false;//* 不显示每个图元文项 
            schedule.Definition.ShowTitle = true;//* 显示标题 
            // The volume column shows totals, so each collapsed row and the grand total carry
            // summed volume.
            volumeField.DisplayType = ScheduleFieldDisplayType.Totals;
            // Diameter is shown in millimetres with the mm symbol and rounded to 0.1.
            FormatOptions sfm = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS, UnitSymbolType.UST_MM, 0.1);
            diameterField.SetFormatOptions(sfm);
            return schedule;
        }

        /// <summary>
        /// Carries out the same deletion, creation, field, width, grouping and total steps as
        /// CreateStairSteelSchedule, with the same transaction requirement.
        /// </summary>
        public ViewSchedule CreateSteelSchedule(Document document, String scheduleName)
        {
            // 检查是否已经有同名
            FilteredElementCollector collector = new FilteredElementCollector(document);
            collector.OfClass(typeof(ViewSchedule));
            // Same exact-name scan as in CreateStairSteelSchedule; all matching schedules are
            // removed.
            IList<Element> elements = collector.ToElements();
            foreach (Element element in elements)
            {
                if (element.Name.Equals(scheduleName))
                {
                    if (document.ActiveView.Id == element.Id)
                    {
                        // 检查是否存在任意平面视图
                        FilteredElementCollector viewCollector = new FilteredElementCollector(document);
                        viewCollector.OfClass(typeof(ViewPlan));
                        IList<Element> viewElements = viewCollector.ToElements();
                        foreach (Element viewElement in viewElements)
                        {
                            ViewPlan planview = viewElement as ViewPlan;
                            if (element.Id != planview.Id && !planview.IsTemplate)
                            {
                                String transName = TGsGlobal.States.m_ptransAction.GetName();
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = planview;
                                TGsGlobal.States.Start(transName, false);
                                break;
                            }
                        }
                    }
                    // Deletes the schedule after the active view has been moved away from it, when
                    // a plan view was found.
                    document.Delete(element.Id);
                }
            }

            // 创建明细表视图
            ViewSchedule schedule = ViewSchedule.CreateSchedule(document, new ElementId(BuiltInCategory.OST_Rebar), ElementId.InvalidElementId);
            // Setting the name after the deletions keeps it from clashing with a view that was
            // removed.
            schedule.Name = scheduleName;

            TextNoteType textType;
            textType = GetRevitTextNodeType(0.003f);
            schedule.BodyTextTypeId = textType.Id;
            textType = GetRevitTextNodeType(0.004f);
            schedule.TitleTextTypeId = textType.Id;
            schedule.HeaderTextTypeId = textType.Id;

            // Add fields
            ScheduleField noField = GetScheduleField(document, schedule, "注释");
            noField.ColumnHeading = "编 号";

            ScheduleField typeField = GetScheduleField(document, schedule, "类型");
            typeField.ColumnHeading = "钢筋类型";

            ScheduleField diameterField = GetScheduleField(document, schedule, "钢筋直径");
            diameterField.ColumnHeading = "钢筋直径";

            ScheduleField lengthField = GetScheduleField(document, schedule, "钢筋长度");
            lengthField.ColumnHeading = "钢筋长度";

            // 计数
            ScheduleField countField = GetScheduleField(document, schedule, "数量");
            countField.ColumnHeading = "数量";

            // 合计
            ScheduleField groupCountField = GetScheduleField(document, schedule, "合计");
            groupCountField.ColumnHeading = "合 计";

            // 体积
            ScheduleField volumeField = GetScheduleField(document, schedule, "钢筋体积");
            volumeField.ColumnHeading = "钢筋体积";

            //* 1 设置表各列格式，制图字符的高度为2.5mm, m*0.7+0.0002,列宽1:0.7
            float fTextScale = 0.0025f * 0.7f + 0.0002f;
            noField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            typeField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            diameterField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            lengthField.SheetColumnWidth = Utils.mToFeet(10f * fTextScale);
            countField.SheetColumnWidth = Utils.mToFeet(8f * fTextScale);
            groupCountField.SheetColumnWidth = Utils.mToFeet(8f * fTextScale);
            volumeField.SheetColumnWidth = Utils.mToFeet(12f * fTextScale);
            // 按照编号，分组
            ScheduleSortGroupField noGroupField = new ScheduleSortGroupField(noField.FieldId);
            noGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(noGroupField);

            // 按照钢筋直径，分组
            ScheduleSortGroupField diameterGroupField = new ScheduleSortGroupField(diameterField.FieldId);
            diameterGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(diameterGroupField);

            // 按照长度，分组
            ScheduleSortGroupField lengthGroupField = new ScheduleSortGroupField(lengthField.FieldId);
            lengthGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(lengthGroupField);

            ScheduleSortGroupField countGroupField = new ScheduleSortGroupField(countField.FieldId);
            countGroupField.SortOrder = ScheduleSortOrder.Ascending;
            schedule.Definition.AddSortGroupField(countGroupField);

            //* 设置钢筋明细表格格式 
            schedule.Definition.ShowGrandTotal = true;//* 显示总计 
            schedule.Definition.ShowGrandTotalCount = true;//* 显示总计文项 
            schedule.Definition.ShowGrandTotalTitle = true;//* 显示总计文项标题 
            schedule.Definition.GrandTotalTitle = "合计";//* 设置总计文项标题为"合计" 
            schedule.Definition.IsItemized = false;//* 不显示每个图元文项 
            schedule.Definition.ShowTitle = true;//* 显示标题 
            volumeField.DisplayType = ScheduleFieldDisplayType.Totals;
            FormatOptions sfm = new FormatOptions(DisplayUnitType.DUT_MILLIMETERS, UnitSymbolType.UST_MM, 0.1);
            diameterField.SetFormatOptions(sfm);
            return schedule;
        }
    }
    /// <summary>
    /// Derives from TCanvasWin and adds nothing beyond calling the base constructor.
    /// </summary>
    public class TOverLapWin : TCanvasWin
    {
        public TOverLapWin()
            : base()
        {

        }
    }
}
