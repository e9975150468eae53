// Stand-in for Revit's API (schedules: definitions, fields, filters, sorting, table data), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Schedule contents are rebuilt from the document's elements on each GetTableData call in this
    /// stub. Visible fields become columns and filters are tested against parameter text. Sorts
    /// order rows by ordinal text, and a schedule that is not itemized is grouped by its sort
    /// values, with Totals fields summed.
    /// </summary>
    public class TableView : View
    {
        public ElementId TitleTextTypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId HeaderTextTypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId BodyTextTypeId { get; set; } = ElementId.InvalidElementId;
    }
    public class ViewSchedule : TableView
    {
        public ScheduleDefinition Definition { get; private set; }
        public static ViewSchedule CreateSchedule(Document doc, ElementId categoryId, ElementId areaSchemeId)
        {
            var v = Make<ViewSchedule>(doc, ElementId.InvalidElementId, ViewType.Schedule, Categories.CategoryName((BuiltInCategory)categoryId.IntegerValue) + " Schedule");
            v.Definition = new ScheduleDefinition(v, categoryId); return v;
        }
        public TableData GetTableData() => new TableData(this);
        public string GetCellText(SectionType s, int row, int col) => GetTableData().GetSectionData(s).Cell(row, col);
        internal List<string[]> Rows()
        {
            var d = Definition; var fields = d.m_fields.Where(f => !f.IsHidden).ToList();
            var elems = new FilteredElementCollector(Document).OfCategoryId(d.CategoryId).WhereElementIsNotElementType().ToElements()
                .Where(e => d.m_filters.All(f => f.Pass(e))).ToList();
            Func<Element, ScheduleField, string> val = (e, f) => f.m_name == ScheduleDefinition.CountName ? "1" : ScheduleDefinition.Value(e, f.m_name);
            IEnumerable<Element> ordered = elems;
            // Every sort here is ascending by ordinal text, so "10" comes before "9". SortOrder is
            // never read, so Descending has no effect, unlike in Revit, which sorts such fields
            // descending.
            foreach (var s in d.m_sorts.AsEnumerable().Reverse()) { var f = d.GetField(s.FieldId); ordered = ordered.OrderBy(e => val(e, f), StringComparer.Ordinal); }
            var rows = new List<string[]> { fields.Select(f => f.ColumnHeading).ToArray() };
            if (d.IsItemized) rows.AddRange(ordered.Select(e => fields.Select(f => val(e, f)).ToArray()));
            else
                foreach (var g in ordered.GroupBy(e => string.Join("\u0001", d.m_sorts.Select(s => val(e, d.GetField(s.FieldId))))))
                    rows.Add(fields.Select(f => f.m_name == ScheduleDefinition.CountName ? g.Count().ToString() : f.DisplayType == ScheduleFieldDisplayType.Totals ? g.Sum(e => ScheduleDefinition.Param(e, f.m_name)?.AsDouble() ?? 0).ToString("0.###", CultureInfo.InvariantCulture) : val(g.First(), f)).ToArray());
            if (d.ShowGrandTotal) rows.Add(fields.Select((f, i) => i == 0 && d.ShowGrandTotalTitle ? d.GrandTotalTitle + (d.ShowGrandTotalCount ? ": " + elems.Count : "") : "").ToArray());
            return rows;
        }
    }
    public class ScheduleFieldId
    {
        internal ScheduleFieldId(int i) { IntegerValue = i; }
        internal int IntegerValue { get; }
        public override bool Equals(object o) => o is ScheduleFieldId f && f.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
    }
    public class SchedulableField
    {
        internal readonly string m_name;
        internal SchedulableField(string name) { m_name = name; }
        public string GetName(Document doc) => m_name;
    }
    public class ScheduleField
    {
        internal string m_name;
        internal ScheduleField(string name, int id) { m_name = name; ColumnHeading = name; FieldId = new ScheduleFieldId(id); }
        public ScheduleFieldId FieldId { get; }
        public string ColumnHeading { get; set; }
        public double SheetColumnWidth { get; set; } = 0.1;
        public bool IsHidden { get; set; }
        public ScheduleFieldDisplayType DisplayType { get; set; }
        public ScheduleHorizontalAlignment HorizontalAlignment { get; set; }
        FormatOptions m_format = new FormatOptions();
        /// <summary>
        /// The stub stores the format options but never applies them; cell text comes from
        /// AsValueString. Revit formats the cells with these options.
        /// </summary>
        public void SetFormatOptions(FormatOptions o) => m_format = o;
    }
    public class ScheduleFilter
    {
        public ScheduleFilter(ScheduleFieldId id, ScheduleFilterType t) : this(id, t, "") { }
        public ScheduleFilter(ScheduleFieldId id, ScheduleFilterType t, string value) { FieldId = id; FilterType = t; m_value = value; }
        readonly string m_value; internal ScheduleDefinition m_def;
        public ScheduleFieldId FieldId { get; }
        internal ScheduleFilterType FilterType { get; }
        internal bool Pass(Element e)
        {
            string s = ScheduleDefinition.Value(e, m_def.GetField(FieldId).m_name);
            bool num = double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double a) & double.TryParse(m_value, NumberStyles.Float, CultureInfo.InvariantCulture, out double b);
            switch (FilterType)
            {
                case ScheduleFilterType.Equal: return num ? a == b : s == m_value;
                case ScheduleFilterType.NotEqual: return s != m_value;
                case ScheduleFilterType.GreaterThan: return num ? a > b : string.CompareOrdinal(s, m_value) > 0;
                case ScheduleFilterType.BeginsWith: return s.StartsWith(m_value, StringComparison.Ordinal);
                // In this stub, any filter type not handled above, such as LessThan or Contains,
                // acts as "does not begin with". Revit applies the named comparison instead.
                default: return !s.StartsWith(m_value, StringComparison.Ordinal);
            }
        }
    }
    public class ScheduleSortGroupField
    {
        public ScheduleSortGroupField(ScheduleFieldId id) { FieldId = id; }
        public ScheduleFieldId FieldId { get; }
        public ScheduleSortOrder SortOrder { get; set; } = ScheduleSortOrder.Ascending;
    }
    public class ScheduleDefinition
    {
        internal const string CountName = "合计", TypeName = "类型", VolumeName = "体积";
        // an element's value of a field: its type's name, its own parameter, else its type's (family type parameters); 体积 is the built-in computed volume
        internal static Parameter Param(Element e, string name) => name == VolumeName ? e.get_Parameter(BuiltInParameter.HOST_VOLUME_COMPUTED) : e.LookupParameter(name) ?? e.Document?.GetElement(e.GetTypeId())?.LookupParameter(name);
        internal static string Value(Element e, string name) => name == TypeName ? e.Document?.GetElement(e.GetTypeId())?.Name ?? "" : Param(e, name)?.AsValueString() ?? "";
        readonly ViewSchedule m_view; internal List<ScheduleField> m_fields = new List<ScheduleField>(); internal List<ScheduleFilter> m_filters = new List<ScheduleFilter>(); internal List<ScheduleSortGroupField> m_sorts = new List<ScheduleSortGroupField>(); int m_next;
        internal ScheduleDefinition(ViewSchedule v, ElementId cat) { m_view = v; CategoryId = cat; }
        internal ElementId CategoryId { get; }
        public bool IsItemized { get; set; } = true;
        public bool ShowTitle { get; set; } = true;
        public bool ShowGrandTotal { get; set; }
        public bool ShowGrandTotalCount { get; set; }
        public bool ShowGrandTotalTitle { get; set; }
        public string GrandTotalTitle { get; set; } = "Grand total";
        internal ScheduleField GetField(ScheduleFieldId id) => m_fields.First(f => f.FieldId.Equals(id));
        public IList<SchedulableField> GetSchedulableFields()
        {
            var doc = m_view.Document; var names = new List<string> { CountName, TypeName, VolumeName };
            foreach (var e in new FilteredElementCollector(doc).OfCategoryId(CategoryId).ToElements()) foreach (var p in e.AllParameters()) if (!names.Contains(p.Definition.Name)) names.Add(p.Definition.Name);
            foreach (var kv in doc.ParameterBindings.m_list) if (kv.Value is ElementBinding b && b.Categories.m_list.Any(c => c.Id == CategoryId) && !names.Contains(kv.Key.Name)) names.Add(kv.Key.Name);
            return names.Select(n => new SchedulableField(n)).ToList();
        }
        public ScheduleField AddField(SchedulableField f) { var r = new ScheduleField(f.m_name, m_next++); m_fields.Add(r); return r; }
        public void AddFilter(ScheduleFilter f) { f.m_def = this; m_filters.Add(f); }
        public void AddSortGroupField(ScheduleSortGroupField f) => m_sorts.Add(f);
    }
    public class TableData
    {
        readonly ViewSchedule m_view;
        internal TableData(ViewSchedule v) { m_view = v; }
        public TableSectionData GetSectionData(SectionType s) => new TableSectionData(s == SectionType.Header ? new List<string[]> { new[] { m_view.Name } } : m_view.Rows(), s == SectionType.Header ? null : m_view.Definition.m_fields.Where(f => !f.IsHidden).ToList());
    }
    public class TableSectionData
    {
        readonly List<string[]> m_rows; readonly List<ScheduleField> m_fields;
        internal TableSectionData(List<string[]> rows, List<ScheduleField> fields) { m_rows = rows; m_fields = fields; }
        public int NumberOfRows => m_rows.Count;
        public int NumberOfColumns => m_rows.Count == 0 ? m_fields?.Count ?? 1 : m_rows.Max(r => r.Length);
        internal string Cell(int r, int c) => r < m_rows.Count && c < m_rows[r].Length ? m_rows[r][c] : "";
        /// <summary>
        /// Every row gives the fixed height 0.02 in this stub, whereas Revit gives each row's
        /// actual height.
        /// </summary>
        public double GetRowHeight(int r) => 0.02;
        public double GetColumnWidth(int c) => m_fields != null && c < m_fields.Count ? m_fields[c].SheetColumnWidth : 0.2;
    }
    public class ScheduleSheetInstance : Element
    {
        internal ElementId ScheduleId { get; private set; }
        internal XYZ Point { get; set; }
        public static ScheduleSheetInstance Create(Document doc, ElementId sheetId, ElementId scheduleId, XYZ p)
            => doc.Add(new ScheduleSheetInstance { ScheduleId = scheduleId, Point = p, OwnerViewId = sheetId, Name = doc.GetElement(scheduleId)?.Name ?? "" });
        internal override BoundingBoxXYZ Extent() => null;
    }
}
