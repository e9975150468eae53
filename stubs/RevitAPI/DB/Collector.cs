// Stand-in for Revit's API (element filters and FilteredElementCollector), written from the add-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter : IDisposable
    {
        internal abstract bool Pass(Element e);
        internal bool PassesFilter(Element e) => Pass(e);
        public void Dispose() { }
    }
    public abstract class ElementQuickFilter : ElementFilter { }
    public abstract class ElementSlowFilter : ElementFilter { }
    public abstract class ElementLogicalFilter : ElementFilter
    {
        internal List<ElementFilter> m_filters;
        protected ElementLogicalFilter(IList<ElementFilter> fs) { m_filters = fs.ToList(); }
    }

    public class ElementClassFilter : ElementQuickFilter
    {
        readonly Type m_type;
        public ElementClassFilter(Type t) { m_type = t; }
        internal override bool Pass(Element e) => m_type.IsInstanceOfType(e);
    }
    public class ElementCategoryFilter : ElementQuickFilter
    {
        readonly ElementId m_cat;
        public ElementCategoryFilter(BuiltInCategory c) : this(new ElementId(c)) { }
        internal ElementCategoryFilter(ElementId c) { m_cat = c; }
        internal override bool Pass(Element e) => e.Category != null && (e.Category.Id == m_cat || e.Category.Parent?.Id == m_cat);
    }
    public class LogicalAndFilter : ElementLogicalFilter
    {
        public LogicalAndFilter(ElementFilter a, ElementFilter b) : base(new[] { a, b }) { }
        internal override bool Pass(Element e) => m_filters.All(f => f.PassesFilter(e));
    }
    public class BoundingBoxIntersectsFilter : ElementQuickFilter
    {
        readonly Outline m_outline;
        public BoundingBoxIntersectsFilter(Outline o) { m_outline = o; }
        internal override bool Pass(Element e) { var b = e.Extent(); return b != null && m_outline.Intersects(new Outline(b.Min, b.Max), 0); }
    }
    public abstract class ElementIntersectsFilter : ElementSlowFilter { }
    public class ElementIntersectsElementFilter : ElementIntersectsFilter
    {
        readonly Element m_elem;
        public ElementIntersectsElementFilter(Element e) { m_elem = e; }
        /// <summary>
        /// Bounding boxes are compared here, so elements whose boxes overlap pass even when their
        /// solids do not touch. Revit tests the actual solid geometry.
        /// </summary>
        internal override bool Pass(Element e)
        {
            if (e.Id == m_elem.Id) return false;
            var a = m_elem.Extent(); var b = e.Extent();
            return a != null && b != null && a.Min.X < b.Max.X && b.Min.X < a.Max.X && a.Min.Y < b.Max.Y && b.Min.Y < a.Max.Y && a.Min.Z < b.Max.Z && b.Min.Z < a.Max.Z;
        }
    }
    class PredicateFilter : ElementFilter
    {
        readonly Func<Element, bool> m_f;
        internal PredicateFilter(Func<Element, bool> f) { m_f = f; }
        internal override bool Pass(Element e) => m_f(e);
    }

    public class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        readonly Document m_doc; readonly List<ElementFilter> m_filters = new List<ElementFilter>();
        public FilteredElementCollector(Document doc) { m_doc = doc; }
        public FilteredElementCollector(Document doc, ElementId viewId) : this(doc)
        {
            // The view test here keeps the view's own elements and any model element with a
            // location. Revit checks real visibility in the view, such as crop and hidden
            // categories.
            m_filters.Add(new PredicateFilter(e => e.OwnerViewId == viewId || !(e is ElementType) && !(e is View) && e.OwnerViewId == ElementId.InvalidElementId && e.Location != null));
        }
                public FilteredElementCollector WherePasses(ElementFilter f) { m_filters.Add(f); return this; }
        public FilteredElementCollector OfClass(Type t) => WherePasses(new ElementClassFilter(t));
        public FilteredElementCollector OfCategory(BuiltInCategory c) => WherePasses(new ElementCategoryFilter(c));
        internal FilteredElementCollector OfCategoryId(ElementId c) => WherePasses(new ElementCategoryFilter(c));
        public FilteredElementCollector WhereElementIsElementType() => WherePasses(new PredicateFilter(e => e is ElementType));
        public FilteredElementCollector WhereElementIsNotElementType() => WherePasses(new PredicateFilter(e => !(e is ElementType)));
        /// <summary>
        /// A collector with no filter yields every element here. Revit throws when a collector
        /// without any filter is enumerated.
        /// </summary>
        IEnumerable<Element> Items() => m_doc.m_elements.Values.OrderBy(e => e.Id.IntegerValue).Where(e => m_filters.All(f => f.PassesFilter(e))).ToList();
        public IList<Element> ToElements() => Items().ToList();
        public ICollection<ElementId> ToElementIds() => Items().Select(e => e.Id).ToList();
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(Items().ToList());
        public IEnumerator<Element> GetEnumerator() => Items().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public void Dispose() { }
    }
    public class FilteredElementIterator : IEnumerator<Element>
    {
        readonly List<Element> m_list; int m_i = -1;
        internal FilteredElementIterator(List<Element> l) { m_list = l; }
        public bool MoveNext() => ++m_i < m_list.Count;
        public void Reset() => m_i = -1;
        public Element Current => m_list[m_i];
        object IEnumerator.Current => Current;
        public void Dispose() { }
    }
}
