// Stand-in for Revit's API (Autodesk.Revit.UI.Selection: picks come from a queue that the host fills), written from the add-in's callers.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Element = 1 }
    public enum ObjectSnapTypes { None = 0 }
    public enum PickBoxStyle { Crossing, Directional = 2 }
    public interface ISelectionFilter { bool AllowElement(Element elem); bool AllowReference(Reference reference, XYZ position); }

    public class PickedBox
    {
        public PickedBox(XYZ min, XYZ max) { Min = min; Max = max; }
        public XYZ Min { get; }
        public XYZ Max { get; }
    }

    public class Selection
    {
        readonly Document m_doc; List<ElementId> m_ids = new List<ElementId>();
        internal Selection(Document doc) { m_doc = doc; }
        /// <summary>The user's next picks, filled by the host: an XYZ for a point, an ElementId, Element or Reference for an element,
        /// a PickedBox for a box, an IList of ElementIds for several elements, an Action for the user working in a modeless window while the pick waits. An empty queue is the user pressing Esc.</summary>
        public static Queue<object> Picks { get; } = new Queue<object>();
        /// <summary>Set when Esc reaches Revit's main window: the pick waiting then is cancelled.</summary>
        internal static bool Escaped;
        object Next() { if (Picks.Count == 0 || Escaped) { Escaped = false; throw new Exceptions.OperationCanceledException("The user aborted the pick operation."); } return Picks.Dequeue(); }
        // a waiting pick keeps the message loop going, so messages posted by the user's work in a window arrive meanwhile
        T Next<T>(System.Func<object, T> conv) where T : class { Escaped = false; while (true) { var o = Next(); if (o is System.Action a) { a(); System.Windows.Forms.Application.DoEvents(); continue; } var r = conv(o); if (r != null) return r; } }
        Reference Ref(object o) => o is Reference r ? r : o is ElementId id ? new Reference(id) : o is Element e ? new Reference(e.Id) : null;
        // a whole-element pick asks the filter about the element only; AllowReference is for picks of faces, edges and points
        bool Allowed(Reference r, ISelectionFilter f, ObjectType t = ObjectType.Element) { var e = m_doc.GetElement(r); return e != null && (f == null || f.AllowElement(e) && (t == ObjectType.Element || f.AllowReference(r, null))); }

        public XYZ PickPoint() => Next(o => o as XYZ);
        public XYZ PickPoint(string prompt) => PickPoint();
        public XYZ PickPoint(ObjectSnapTypes snap) => PickPoint();
        public XYZ PickPoint(ObjectSnapTypes snap, string prompt) => PickPoint();
        public PickedBox PickBox(PickBoxStyle style) => Next(o => o as PickedBox);
        public PickedBox PickBox(PickBoxStyle style, string prompt) => PickBox(style);
        public Reference PickObject(ObjectType t) => PickObject(t, null, null);
        public Reference PickObject(ObjectType t, string prompt) => PickObject(t, null, prompt);
        public Reference PickObject(ObjectType t, ISelectionFilter f) => PickObject(t, f, null);
        public Reference PickObject(ObjectType t, ISelectionFilter f, string prompt) => Next(o => { var r = Ref(o); return r != null && Allowed(r, f, t) ? r : null; });
        IList<Reference> Many(ISelectionFilter f) => Next(o => o is System.Collections.IEnumerable l && !(o is string) ? l.Cast<object>().Select(Ref).Where(r => r != null && Allowed(r, f)).ToList() : Ref(o) is Reference r && Allowed(r, f) ? new List<Reference> { r } : null);
        public IList<Reference> PickObjects(ObjectType t) => Many(null);
        public IList<Reference> PickObjects(ObjectType t, string prompt) => Many(null);
        public IList<Reference> PickObjects(ObjectType t, ISelectionFilter f) => Many(f);
        public IList<Reference> PickObjects(ObjectType t, ISelectionFilter f, string prompt) => Many(f);
        public IList<Element> PickElementsByRectangle() => PickElementsByRectangle(null, null);
        public IList<Element> PickElementsByRectangle(string prompt) => PickElementsByRectangle(null, prompt);
        public IList<Element> PickElementsByRectangle(ISelectionFilter f) => PickElementsByRectangle(f, null);
        public IList<Element> PickElementsByRectangle(ISelectionFilter f, string prompt)
        {
            Escaped = false; var o = Next();
            if (o is PickedBox b)
            {
                var min = new XYZ(System.Math.Min(b.Min.X, b.Max.X), System.Math.Min(b.Min.Y, b.Max.Y), -1e9); var max = new XYZ(System.Math.Max(b.Min.X, b.Max.X), System.Math.Max(b.Min.Y, b.Max.Y), 1e9);
                return new FilteredElementCollector(m_doc).WherePasses(new BoundingBoxIntersectsFilter(new Outline(min, max))).Where(e => f == null || f.AllowElement(e)).ToList();
            }
            Picks.Enqueue(o); for (int i = 1; i < Picks.Count; i++) Picks.Enqueue(Picks.Dequeue());
            return Many(f).Select(m_doc.GetElement).ToList();
        }
        public void SetElementIds(ICollection<ElementId> ids) => m_ids = ids.ToList();
    }
}
