// Stand-in for Revit's API (text notes, tags, dimensions, filled regions, fill and line patterns, units), written from the add-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    public class LineAndTextAttrSymbol : ElementType { }
    public class TextElementType : LineAndTextAttrSymbol { }
    public class TextNoteType : TextElementType { }
    public class TextElement : Element
    {
        public string Text { get; set; }
        internal override BoundingBoxXYZ Extent() => null;
    }
    public class TextNoteOptions
    {
        public TextNoteOptions() { }
        public TextNoteOptions(ElementId typeId) { TypeId = typeId; }
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public HorizontalTextAlignment HorizontalAlignment { get; set; } = HorizontalTextAlignment.Left;
    }
    public class TextNote : TextElement
    {
        public HorizontalTextAlignment HorizontalAlignment { get; set; }
        public TextNoteType TextNoteType { get => Document.GetElement(m_typeId) as TextNoteType; set => m_typeId = value.Id; }
        public static TextNote Create(Document doc, ElementId viewId, XYZ p, string text, ElementId typeId) => Create(doc, viewId, p, text, new TextNoteOptions(typeId));
        public static TextNote Create(Document doc, ElementId viewId, XYZ p, string text, TextNoteOptions o)
        {
            var v = doc.GetElement(viewId) as View; if (v == null) throw new Exceptions.ArgumentException("viewId is not a view.");
            ElementId t = o.TypeId == ElementId.InvalidElementId ? doc.GetDefaultElementTypeId(ElementTypeGroup.TextNoteType) : o.TypeId;
            return doc.Add(new TextNote { Text = text, Name = text, Location = new LocationPoint(p), OwnerViewId = viewId, m_typeId = t, HorizontalAlignment = o.HorizontalAlignment, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_TextNotes) });
        }
    }

    public class IndependentTag : Element
    {
        public LinkElementId TaggedElementId => new LinkElementId(m_hostId);
        public bool HasLeader { get; set; }
        static readonly Dictionary<BuiltInCategory, BuiltInCategory> s_tagCats = new Dictionary<BuiltInCategory, BuiltInCategory> {
            { BuiltInCategory.OST_Walls, BuiltInCategory.OST_WallTags }, { BuiltInCategory.OST_Floors, BuiltInCategory.OST_FloorTags }, { BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_StructuralColumnTags },
            { BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralFramingTags }, { BuiltInCategory.OST_GenericModel, BuiltInCategory.OST_GenericModelTags }, { BuiltInCategory.OST_Rebar, BuiltInCategory.OST_RebarTags },
            { BuiltInCategory.OST_StructConnections, BuiltInCategory.OST_StructConnectionTags } };
        /// <summary>
        /// The orientation is ignored here, and the tag type is the first family symbol of the tag
        /// category by element id. Revit uses the category's default tag type.
        /// </summary>
        public static IndependentTag Create(Document doc, ElementId viewId, Reference r, bool leader, TagMode mode, TagOrientation o, XYZ p)
        {
            var host = doc.GetElement(r); if (host == null) throw new Exceptions.ArgumentException("The reference does not belong to an element.");
            var cats = doc.Settings.Categories; Category c = cats.get_Item(BuiltInCategory.OST_MultiCategoryTags);
            if (mode == TagMode.TM_ADDBY_CATEGORY && host.Category != null && s_tagCats.TryGetValue((BuiltInCategory)host.Category.Id.IntegerValue, out BuiltInCategory tc)) c = cats.get_Item(tc);
            var type = doc.ElementsOf<FamilySymbol>().FirstOrDefault(s => s.Category == c);
            return doc.Add(new IndependentTag { m_hostId = host.Id, HasLeader = leader, Location = new LocationPoint(p), OwnerViewId = viewId, Category = c, m_typeId = type?.Id ?? ElementId.InvalidElementId });
        }
        internal override BoundingBoxXYZ Extent() => null;
    }

    public class ReferenceArray : IEnumerable
    {
        internal List<Reference> m_list = new List<Reference>();
        public int Size => m_list.Count;
        public void Append(Reference r) => m_list.Add(r);
        public Reference get_Item(int i) => m_list[i];
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
    public class DimensionType : ElementType
    {
        FormatOptions m_units = new FormatOptions();
        public FormatOptions GetUnitsFormatOptions() => m_units;
        public void SetUnitsFormatOptions(FormatOptions o) => m_units = o;
        public override string FamilyName => "线性尺寸标注样式";   // as in the Chinese Revit the add-in reads (TCanvasWin.GetGsDimStyle)
    }
    public class Dimension : Element
    {
        internal Curve m_curve; internal ReferenceArray m_refs;
        public DimensionType DimensionType { get => Document.GetElement(m_typeId) as DimensionType; set => m_typeId = value.Id; }
        public string ValueOverride { get; set; } = "";
        public XYZ TextPosition { get; set; }
        internal override BoundingBoxXYZ Extent() => null;
    }

    public class FormatOptions
    {
        public FormatOptions() { UseDefault = true; DisplayUnits = DisplayUnitType.DUT_MILLIMETERS; Accuracy = 1; }
        /// <summary>
        /// The unit symbol s is dropped here. Revit keeps it as the options' unit symbol.
        /// </summary>
        public FormatOptions(DisplayUnitType u, UnitSymbolType s, double acc) { DisplayUnits = u; Accuracy = acc; }
        public bool UseDefault { get; set; }
        public DisplayUnitType DisplayUnits { get; set; }
        public double Accuracy { get; set; }
    }

    public static class UnitUtils
    {
        static double Factor(DisplayUnitType u)
        {
            const double ft = 0.3048;
            switch (u)
            {
                case DisplayUnitType.DUT_METERS: return 1 / ft;
                case DisplayUnitType.DUT_DECIMETERS: return 0.1 / ft;
                case DisplayUnitType.DUT_CENTIMETERS: return 0.01 / ft;
                case DisplayUnitType.DUT_MILLIMETERS: return 0.001 / ft;
                case DisplayUnitType.DUT_SQUARE_METERS: return 1 / (ft * ft);
                case DisplayUnitType.DUT_SQUARE_CENTIMETERS: return 1e-4 / (ft * ft);
                case DisplayUnitType.DUT_SQUARE_MILLIMETERS: return 1e-6 / (ft * ft);
                case DisplayUnitType.DUT_CUBIC_METERS: return 1 / (ft * ft * ft);
                case DisplayUnitType.DUT_CUBIC_CENTIMETERS: return 1e-6 / (ft * ft * ft);
                case DisplayUnitType.DUT_CUBIC_MILLIMETERS: return 1e-9 / (ft * ft * ft);
                case DisplayUnitType.DUT_DECIMAL_DEGREES: return Math.PI / 180;
                case DisplayUnitType.DUT_NEWTONS: return 1 / ft;
                case DisplayUnitType.DUT_KILONEWTONS: return 1000 / ft;
                case DisplayUnitType.CalculatedValueDisplayUnit: return 1 / (ft * ft * ft);
                // A unit not listed converts with factor 1 here, so it is treated as feet. Revit
                // applies each unit's true factor.
                default: return 1;
            }
        }
        /// <summary>
        /// Units of different kinds convert here without a check. Revit throws when the units are
        /// not compatible.
        /// </summary>
        public static double Convert(double v, DisplayUnitType from, DisplayUnitType to) => v * Factor(from) / Factor(to);
        internal static double ConvertToInternalUnits(double v, DisplayUnitType u) => v * Factor(u);
        internal static double ConvertFromInternalUnits(double v, DisplayUnitType u) => v / Factor(u);
    }

    public class FillGrid
    {
        public FillGrid() { }
        public double Angle { get; set; }
        public UV Origin { get; set; } = UV.Zero;
        public double Offset { get; set; }
        public double Shift { get; set; }
        IList<double> m_segs = new List<double>();
        public void SetSegments(IList<double> s) => m_segs = s.ToList();
    }
    public class FillPattern
    {
        IList<FillGrid> m_grids = new List<FillGrid>();
        public FillPattern() : this("Solid fill", FillPatternTarget.Drafting, FillPatternHostOrientation.ToView) { }
        /// <summary>
        /// The target and host orientation are dropped here. Revit's fill pattern keeps both.
        /// </summary>
        public FillPattern(string name, FillPatternTarget t, FillPatternHostOrientation o) { Name = name; }
        public FillPattern(string name, FillPatternTarget t, FillPatternHostOrientation o, double angle, double spacing) : this(name, t, o) { m_grids.Add(new FillGrid { Angle = angle, Offset = spacing }); }
        public FillPattern(string name, FillPatternTarget t, FillPatternHostOrientation o, double angle, double spacing1, double spacing2) : this(name, t, o, angle, spacing1) { m_grids.Add(new FillGrid { Angle = angle + Math.PI / 2, Offset = spacing2 }); }
        public string Name { get; set; }
        public bool IsSolidFill => m_grids.Count == 0;
        public void SetFillGrids(IList<FillGrid> g) => m_grids = g.ToList();
    }
    public class FillPatternElement : Element
    {
        FillPattern m_pattern;
        public FillPattern GetFillPattern() => m_pattern;
        public static FillPatternElement Create(Document doc, FillPattern p) => doc.Add(new FillPatternElement { m_pattern = p, Name = p.Name });
        internal override BoundingBoxXYZ Extent() => null;
    }
    public class LinePatternSegment
    {
        public LinePatternSegment(LinePatternSegmentType t, double length) { Type = t; Length = length; }
        public LinePatternSegmentType Type { get; set; }
        public double Length { get; set; }
    }
    public class LinePattern
    {
        IList<LinePatternSegment> m_segs = new List<LinePatternSegment>();
        public LinePattern(string name) { Name = name; }
        public string Name { get; set; }
        public void SetSegments(IList<LinePatternSegment> s) => m_segs = s.ToList();
    }
    public class LinePatternElement : Element
    {
        /// <summary>
        /// The pattern's segments are not kept on the element here. Revit's element holds the full
        /// pattern.
        /// </summary>
        public static LinePatternElement Create(Document doc, LinePattern p) => doc.Add(new LinePatternElement { Name = p.Name });
        internal override BoundingBoxXYZ Extent() => null;
    }
    public class FilledRegionType : LineAndTextAttrSymbol
    {
        public Color Color { get; set; } = new Color(0, 0, 0);
        internal ElementId FillPatternId { get; set; } = ElementId.InvalidElementId;
    }
    public class FilledRegion : Element
    {
        IList<CurveLoop> m_loops;
        public void SetLineStyleId(ElementId id) => m_lineStyle = id;
        ElementId m_lineStyle = ElementId.InvalidElementId;
        public static FilledRegion Create(Document doc, ElementId typeId, ElementId viewId, IList<CurveLoop> loops)
        {
            // Only empty boundaries are rejected here. Revit also rejects loops that are not
            // closed or do not lie in the view's plane.
            if (loops == null || loops.Count == 0) throw new Exceptions.ArgumentException("The boundaries are empty.");
            return doc.Add(new FilledRegion { m_typeId = typeId, OwnerViewId = viewId, m_loops = loops.ToList(), Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DetailComponents) });
        }
        internal override BoundingBoxXYZ Extent() => BoundingBoxXYZ.Of(m_loops.SelectMany(l => l).SelectMany(c => c.Tessellate()));
    }
}
