// Stand-in for Revit's API (views, sheets, viewports, view ranges, graphic overrides), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Views in this stub keep hidden sets, graphic overrides, filters and view ranges as plain
    /// stored data. Make adds a view and appends " 2", " 3" and so on to its name until no other
    /// view of the same class has that name. The Create helpers set the level, origin, direction,
    /// crop box or sheet number from their arguments.
    /// </summary>
    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; internal set; }
    }
    public enum ViewFamily { Invalid, FloorPlan, StructuralPlan, Section, ThreeDimensional, Drafting, Sheet, Schedule }

    public class View : Element
    {
        internal HashSet<ElementId> m_hiddenCats = new HashSet<ElementId>(), m_hidden = new HashSet<ElementId>();
        internal Dictionary<ElementId, OverrideGraphicSettings> m_elemOverrides = new Dictionary<ElementId, OverrideGraphicSettings>(), m_catOverrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        internal Dictionary<ElementId, bool> m_filters = new Dictionary<ElementId, bool>();
        public ViewType ViewType { get; internal set; }
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.Wireframe;
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Coarse;
        public int Scale { get; set; } = 100;
        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ { Min = new XYZ(-100, -100, -100), Max = new XYZ(100, 100, 100) };
        public bool CropBoxVisible { get; set; }
        public bool IsTemplate { get; internal set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public SketchPlane SketchPlane { get; set; }
        public Level GenLevel => Document.GetElement(LevelId) as Level;
        public XYZ ViewDirection { get; internal set; } = XYZ.BasisZ;
        public XYZ Origin { get; internal set; } = XYZ.Zero;
        public BoundingBoxUV Outline { get; internal set; } = new BoundingBoxUV(0, 0, 1, 1);
        public void SetCategoryHidden(ElementId c, bool hide) { if (hide) m_hiddenCats.Add(c); else m_hiddenCats.Remove(c); }
        public void HideElements(ICollection<ElementId> ids) { foreach (var i in ids) m_hidden.Add(i); }
        public void UnhideElements(ICollection<ElementId> ids) { foreach (var i in ids) m_hidden.Remove(i); }
        public void SetElementOverrides(ElementId id, OverrideGraphicSettings o) => m_elemOverrides[id] = o;
        public OverrideGraphicSettings GetElementOverrides(ElementId id) => m_elemOverrides.TryGetValue(id, out var o) ? o : new OverrideGraphicSettings();
        public void SetCategoryOverrides(ElementId id, OverrideGraphicSettings o) => m_catOverrides[id] = o;
        public OverrideGraphicSettings GetCategoryOverrides(ElementId id) => m_catOverrides.TryGetValue(id, out var o) ? o : new OverrideGraphicSettings();
        public void AddFilter(ElementId f) => m_filters[f] = true;
        public ICollection<ElementId> GetFilters() => m_filters.Keys.ToList();
        public void SetFilterVisibility(ElementId f, bool v) { if (!m_filters.ContainsKey(f)) throw new Exceptions.ArgumentException("The filter is not applied to the view."); m_filters[f] = v; }
        public bool GetFilterVisibility(ElementId f) => m_filters.TryGetValue(f, out bool v) && v;
        /// <summary>
        /// Empty in this stub; Revit shows the active work plane in the view.
        /// </summary>
        public void ShowActiveWorkPlane() { }
        public ElementId Duplicate(ViewDuplicateOption o)
        {
            var v = (View)Clone(); v.UniqueId = Guid.NewGuid().ToString(); Document.Add(v); v.Name = Name + " Copy 1";
            if (o == ViewDuplicateOption.WithDetailing) foreach (var e in Document.m_elements.Values.Where(x => x.OwnerViewId == Id).ToList()) { var c = e.Clone(); c.UniqueId = Guid.NewGuid().ToString(); c.OwnerViewId = v.Id; Document.Add(c); }
            return v.Id;
        }
        internal static T Make<T>(Document doc, ElementId typeId, ViewType vt, string name) where T : View, new()
        {
            var v = doc.Add(new T { m_typeId = typeId, ViewType = vt }); string n = name; int i = 1;
            while (doc.ElementsOf<View>().Any(x => x != v && x.Name == n && x.GetType() == v.GetType())) n = name + " " + ++i;
            v.Name = n; return v;
        }
        internal override BoundingBoxXYZ Extent() => null;
    }
    public class View3D : View
    {
        internal static View3D CreateIsometric(Document doc, ElementId typeId) { var v = Make<View3D>(doc, typeId, ViewType.ThreeD, "3D View"); v.ViewDirection = new XYZ(-1, 1, -1).Normalize(); return v; }
    }
    public class ViewPlan : View
    {
        PlanViewRange m_range = new PlanViewRange();
        public PlanViewRange GetViewRange() => m_range.Copy();
        public void SetViewRange(PlanViewRange r) => m_range = r.Copy();
        public static ViewPlan Create(Document doc, ElementId typeId, ElementId levelId)
        {
            var vft = doc.GetElement(typeId) as ViewFamilyType; var l = doc.GetElement(levelId) as Level;
            if (l == null) throw new Exceptions.ArgumentException("levelId is not a level.");
            var v = Make<ViewPlan>(doc, typeId, vft?.ViewFamily == ViewFamily.StructuralPlan ? ViewType.EngineeringPlan : ViewType.FloorPlan, l.Name);
            v.LevelId = levelId; v.m_range.m_levelId = levelId; v.Origin = new XYZ(0, 0, l.Elevation); return v;
        }
    }
    public class PlanViewRange
    {
        internal ElementId m_levelId = ElementId.InvalidElementId;
        Dictionary<PlanViewPlane, double> m_offsets = new Dictionary<PlanViewPlane, double> { { PlanViewPlane.CutPlane, 4 }, { PlanViewPlane.BottomClipPlane, 0 }, { PlanViewPlane.ViewDepthPlane, 0 } };
        public void SetOffset(PlanViewPlane p, double d) => m_offsets[p] = d;
        /// <summary>
        /// The same level is returned for every plane, whichever plane is passed. In Revit, each
        /// plane of the range can refer to its own level.
        /// </summary>
        public ElementId GetLevelId(PlanViewPlane p) => m_levelId;
        internal PlanViewRange Copy() => new PlanViewRange { m_levelId = m_levelId, m_offsets = new Dictionary<PlanViewPlane, double>(m_offsets) };
    }
    public class ViewSection : View
    {
        public static ViewSection CreateSection(Document doc, ElementId typeId, BoundingBoxXYZ box)
        {
            var v = Make<ViewSection>(doc, typeId, ViewType.Section, "Section 1");
            v.CropBox = box; v.Origin = box.Transform.Origin; v.ViewDirection = box.Transform.BasisZ;
            v.Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Viewers); return v;
        }
    }
    public class ViewDrafting : View
    {
        public static ViewDrafting Create(Document doc, ElementId typeId) => Make<ViewDrafting>(doc, typeId, ViewType.DraftingView, "Drafting 1");
    }
    public class ViewSheet : View
    {
        public string SheetNumber { get; set; }
        public static ViewSheet Create(Document doc, ElementId titleBlockTypeId)
        {
            var s = Make<ViewSheet>(doc, titleBlockTypeId, ViewType.DrawingSheet, "Unnamed"); int n = doc.ElementsOf<ViewSheet>().Count();
            while (doc.ElementsOf<ViewSheet>().Any(x => x.SheetNumber == "A" + n)) n++;
            s.SheetNumber = "A" + n; s.Outline = new BoundingBoxUV(0, 0, 2.76, 1.95); return s;
        }
    }
    public class Viewport : Element
    {
        internal ElementId SheetId { get; set; }
        internal ElementId ViewId { get; set; }
        public ViewportRotation Rotation { get; set; }
        XYZ m_center;
        public void SetBoxCenter(XYZ c) => m_center = c;
        /// <summary>
        /// This only checks that the view has no viewport yet, and sheetId is ignored. Revit also
        /// rejects views that cannot be placed on a sheet, such as schedules.
        /// </summary>
        static bool CanAddViewToSheet(Document doc, ElementId sheetId, ElementId viewId) => !doc.ElementsOf<Viewport>().Any(p => p.ViewId == viewId);
        public static Viewport Create(Document doc, ElementId sheetId, ElementId viewId, XYZ p)
        {
            if (!CanAddViewToSheet(doc, sheetId, viewId)) throw new Exceptions.ArgumentException("The view is already placed on a sheet.");
            var vp = doc.Add(new Viewport { SheetId = sheetId, ViewId = viewId, m_center = p, OwnerViewId = sheetId, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Viewports) });
            var s = doc.GetElement(sheetId) as ViewSheet; var v = doc.GetElement(viewId);
            if (s != null && v != null) { v.get_Parameter(BuiltInParameter.VIEWER_SHEET_NUMBER).Set(s.SheetNumber); v.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER).Set(doc.ElementsOf<Viewport>().Count(x => x.SheetId == sheetId).ToString()); }
            return vp;
        }
    }

    public class OverrideGraphicSettings
    {
        public Color CutLineColor { get; private set; } = Color.InvalidColorValue;
        Color ProjectionLineColor;
        int CutLineWeight = -1;
        int ProjectionLineWeight = -1;
        int Transparency;
        ElementId CutLinePatternId = ElementId.InvalidElementId;
        ElementId ProjectionLinePatternId = ElementId.InvalidElementId;
        Color CutForegroundPatternColor = Color.InvalidColorValue, SurfaceForegroundPatternColor = Color.InvalidColorValue;
        ElementId CutForegroundPatternId = ElementId.InvalidElementId, SurfaceForegroundPatternId = ElementId.InvalidElementId;
        bool CutForegroundPatternVisible = true, SurfaceForegroundPatternVisible = true;
        public OverrideGraphicSettings SetCutLineColor(Color c) { CutLineColor = c; return this; }
        public OverrideGraphicSettings SetProjectionLineColor(Color c) { ProjectionLineColor = c; return this; }
        public OverrideGraphicSettings SetCutLineWeight(int w) { CutLineWeight = w; return this; }
        public OverrideGraphicSettings SetProjectionLineWeight(int w) { ProjectionLineWeight = w; return this; }
        public OverrideGraphicSettings SetSurfaceTransparency(int t) { Transparency = t; return this; }
        public OverrideGraphicSettings SetCutLinePatternId(ElementId id) { CutLinePatternId = id; return this; }
        public OverrideGraphicSettings SetProjectionLinePatternId(ElementId id) { ProjectionLinePatternId = id; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternColor(Color c) { CutForegroundPatternColor = c; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternId(ElementId id) { CutForegroundPatternId = id; return this; }
        public OverrideGraphicSettings SetCutForegroundPatternVisible(bool v) { CutForegroundPatternVisible = v; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternColor(Color c) { SurfaceForegroundPatternColor = c; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternId(ElementId id) { SurfaceForegroundPatternId = id; return this; }
        public OverrideGraphicSettings SetSurfaceForegroundPatternVisible(bool v) { SurfaceForegroundPatternVisible = v; return this; }
    }

    public class FilterElement : Element { }
    public class ParameterFilterElement : FilterElement
    {
        IList<FilterRule> m_rules = new List<FilterRule>();
        /// <summary>
        /// The stub stores the rules and always reports success, but nothing here applies them to
        /// elements.
        /// </summary>
        public bool SetRules(IList<FilterRule> rules) { m_rules = rules.ToList(); return true; }
        /// <summary>
        /// The category list is ignored in this stub, whereas Revit stores it as the categories the
        /// filter applies to.
        /// </summary>
        public static ParameterFilterElement Create(Document doc, string name, ICollection<ElementId> cats)
        {
            if (doc.ElementsOf<ParameterFilterElement>().Any(f => f.Name == name)) throw new Exceptions.ArgumentException("The name " + name + " is already in use.");
            return doc.Add(new ParameterFilterElement { Name = name });
        }
    }
    public class FilterRule
    {
        internal ElementId m_param; internal string m_value; internal bool m_case;
    }
    public static class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId param, string value, bool caseSensitive) => new FilterRule { m_param = param, m_value = value, m_case = caseSensitive };
    }
}
