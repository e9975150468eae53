// Stand-in for Revit's API (views, sheets, viewports, view ranges, graphic overrides), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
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
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; }
        public bool IsTemplate { get; internal set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public SketchPlane SketchPlane { get; set; }
        public Level GenLevel => Document.GetElement(LevelId) as Level;
        public XYZ ViewDirection { get; internal set; } = XYZ.BasisZ;
        public XYZ UpDirection { get; internal set; } = XYZ.BasisY;
        public XYZ RightDirection => UpDirection.CrossProduct(ViewDirection);
        public XYZ Origin { get; internal set; } = XYZ.Zero;
        public BoundingBoxUV Outline { get; internal set; } = new BoundingBoxUV(0, 0, 1, 1);
        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Structural;
        public void SetCategoryHidden(ElementId c, bool hide) { if (hide) m_hiddenCats.Add(c); else m_hiddenCats.Remove(c); }
        public bool GetCategoryHidden(ElementId c) => m_hiddenCats.Contains(c);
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
        public bool IsPerspective => false;
        public static View3D CreateIsometric(Document doc, ElementId typeId) { var v = Make<View3D>(doc, typeId, ViewType.ThreeD, "3D View"); v.ViewDirection = new XYZ(-1, 1, -1).Normalize(); return v; }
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
        Dictionary<PlanViewPlane, double> m_offsets = new Dictionary<PlanViewPlane, double> { { PlanViewPlane.TopClipPlane, 7.5 }, { PlanViewPlane.CutPlane, 4 }, { PlanViewPlane.BottomClipPlane, 0 }, { PlanViewPlane.ViewDepthPlane, 0 } };
        public double GetOffset(PlanViewPlane p) => m_offsets[p];
        public void SetOffset(PlanViewPlane p, double d) => m_offsets[p] = d;
        public ElementId GetLevelId(PlanViewPlane p) => m_levelId;
        public void SetLevelId(PlanViewPlane p, ElementId id) => m_levelId = id;
        internal PlanViewRange Copy() => new PlanViewRange { m_levelId = m_levelId, m_offsets = new Dictionary<PlanViewPlane, double>(m_offsets) };
    }
    public class ViewSection : View
    {
        public static ViewSection CreateSection(Document doc, ElementId typeId, BoundingBoxXYZ box)
        {
            var v = Make<ViewSection>(doc, typeId, ViewType.Section, "Section 1");
            v.CropBox = box; v.CropBoxActive = true; v.Origin = box.Transform.Origin; v.ViewDirection = box.Transform.BasisZ; v.UpDirection = box.Transform.BasisY;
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
        public ISet<ElementId> GetAllPlacedViews() => new HashSet<ElementId>(Document.ElementsOf<Viewport>().Where(p => p.SheetId == Id).Select(p => p.ViewId));
        public ICollection<ElementId> GetAllViewports() => Document.ElementsOf<Viewport>().Where(p => p.SheetId == Id).Select(p => p.Id).ToList();
        public static ViewSheet Create(Document doc, ElementId titleBlockTypeId)
        {
            var s = Make<ViewSheet>(doc, titleBlockTypeId, ViewType.DrawingSheet, "Unnamed"); int n = doc.ElementsOf<ViewSheet>().Count();
            while (doc.ElementsOf<ViewSheet>().Any(x => x.SheetNumber == "A" + n)) n++;
            s.SheetNumber = "A" + n; s.Outline = new BoundingBoxUV(0, 0, 2.76, 1.95); return s;
        }
    }
    public class Viewport : Element
    {
        public ElementId SheetId { get; internal set; }
        public ElementId ViewId { get; internal set; }
        public ViewportRotation Rotation { get; set; }
        XYZ m_center;
        public XYZ GetBoxCenter() => m_center;
        public void SetBoxCenter(XYZ c) => m_center = c;
        public Outline GetBoxOutline() { var v = (View)Document.GetElement(ViewId); XYZ h = new XYZ((v.Outline.Max.U - v.Outline.Min.U) / 2, (v.Outline.Max.V - v.Outline.Min.V) / 2, 0); return new Outline(m_center - h, m_center + h); }
        public static bool CanAddViewToSheet(Document doc, ElementId sheetId, ElementId viewId) => !doc.ElementsOf<Viewport>().Any(p => p.ViewId == viewId);
        public static Viewport Create(Document doc, ElementId sheetId, ElementId viewId, XYZ p)
        {
            if (!CanAddViewToSheet(doc, sheetId, viewId)) throw new Exceptions.ArgumentException("The view is already placed on a sheet.");
            var vp = doc.Add(new Viewport { SheetId = sheetId, ViewId = viewId, m_center = p, OwnerViewId = sheetId });
            var s = doc.GetElement(sheetId) as ViewSheet; var v = doc.GetElement(viewId);
            if (s != null && v != null) { v.get_Parameter(BuiltInParameter.VIEWER_SHEET_NUMBER).Set(s.SheetNumber); v.get_Parameter(BuiltInParameter.VIEWPORT_DETAIL_NUMBER).Set(doc.ElementsOf<Viewport>().Count(x => x.SheetId == sheetId).ToString()); }
            return vp;
        }
    }

    public class OverrideGraphicSettings
    {
        public Color CutLineColor { get; private set; } = Color.InvalidColorValue;
        public Color ProjectionLineColor { get; private set; } = Color.InvalidColorValue;
        public int CutLineWeight { get; private set; } = -1;
        public int ProjectionLineWeight { get; private set; } = -1;
        public int Transparency { get; private set; }
        public ElementId CutLinePatternId { get; private set; } = ElementId.InvalidElementId;
        public ElementId ProjectionLinePatternId { get; private set; } = ElementId.InvalidElementId;
        public OverrideGraphicSettings SetCutLineColor(Color c) { CutLineColor = c; return this; }
        public OverrideGraphicSettings SetProjectionLineColor(Color c) { ProjectionLineColor = c; return this; }
        public OverrideGraphicSettings SetCutLineWeight(int w) { CutLineWeight = w; return this; }
        public OverrideGraphicSettings SetProjectionLineWeight(int w) { ProjectionLineWeight = w; return this; }
        public OverrideGraphicSettings SetSurfaceTransparency(int t) { Transparency = t; return this; }
        public OverrideGraphicSettings SetCutLinePatternId(ElementId id) { CutLinePatternId = id; return this; }
        public OverrideGraphicSettings SetProjectionLinePatternId(ElementId id) { ProjectionLinePatternId = id; return this; }
    }

    public class FilterElement : Element { }
    public class ParameterFilterElement : FilterElement
    {
        ICollection<ElementId> m_cats; IList<FilterRule> m_rules = new List<FilterRule>();
        public ICollection<ElementId> GetCategories() => m_cats.ToList();
        public IList<FilterRule> GetRules() => m_rules.ToList();
        public bool SetRules(IList<FilterRule> rules) { m_rules = rules.ToList(); return true; }
        public static ParameterFilterElement Create(Document doc, string name, ICollection<ElementId> cats)
        {
            if (doc.ElementsOf<ParameterFilterElement>().Any(f => f.Name == name)) throw new Exceptions.ArgumentException("The name " + name + " is already in use.");
            return doc.Add(new ParameterFilterElement { Name = name, m_cats = cats.ToList() });
        }
    }
    public class FilterRule
    {
        internal ElementId m_param; internal string m_value; internal bool m_case;
        internal bool Pass(Element e) { var p = e.Parameters.m_list.FirstOrDefault(x => x.Id == m_param); return p != null && string.Equals(p.AsString() ?? p.AsValueString(), m_value, m_case ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase); }
    }
    public static class ParameterFilterRuleFactory
    {
        public static FilterRule CreateEqualsRule(ElementId param, string value, bool caseSensitive) => new FilterRule { m_param = param, m_value = value, m_case = caseSensitive };
    }
}
