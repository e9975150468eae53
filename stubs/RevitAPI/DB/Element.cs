// Stand-in for Revit's API (element ids, elements, locations, categories), written from the add-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;
namespace Autodesk.Revit.DB
{
    public class ElementId : IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory c) { IntegerValue = (int)c; }
        public ElementId(BuiltInParameter p) { IntegerValue = (int)p; }
        public int IntegerValue { get; }
        public static ElementId InvalidElementId { get; } = new ElementId(-1);
        public int CompareTo(ElementId o) => IntegerValue.CompareTo(o.IntegerValue);
        public override bool Equals(object o) => o is ElementId e && e.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
        public static bool operator ==(ElementId a, ElementId b) => ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class LinkElementId
    {
        public LinkElementId(ElementId id) { HostElementId = id; }
        public ElementId HostElementId { get; }
    }

    public class Element : IDisposable
    {
        internal ElementId m_typeId = ElementId.InvalidElementId;
        internal Dictionary<string, Parameter> m_params = new Dictionary<string, Parameter>();
        internal Dictionary<Guid, Entity> m_entities = new Dictionary<Guid, Entity>();
        string m_name = "";
        public Document Document { get; internal set; }
        public bool IsValidObject => Document?.GetElement(Id) == this;
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public string UniqueId { get; internal set; } = Guid.NewGuid().ToString();
        public virtual string Name { get => m_name; set => m_name = value ?? ""; }
        public Category Category { get; internal set; }
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;
        public Location Location { get; internal set; }
        public ElementId OwnerViewId { get; internal set; } = ElementId.InvalidElementId;
        public bool Pinned { get; set; }
        /// <summary>
        /// Dispose does nothing in this stub; in Revit it releases the native object behind the
        /// wrapper.
        /// </summary>
        public void Dispose() { }
        internal ElementId m_hostId = ElementId.InvalidElementId;
        internal virtual bool Dependent(ElementId id) => OwnerViewId == id || m_hostId == id;
        internal Level Level => Document?.GetElement(LevelId) as Level;
        public ElementId GetTypeId() => m_typeId;
        // the materials of the type's layers and of material parameters; paint is not modelled in the stand-in
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            if (returnPaintMaterials) return new List<ElementId>();
            var ids = AllParameters().Where(p => p.Definition.ParameterType == ParameterType.Material).Select(p => p.AsElementId()).ToList();
            if ((Document?.GetElement(m_typeId) ?? this) is HostObjAttributes t) ids.AddRange(t.m_structure.GetLayers().Select(l => l.MaterialId));
            return ids.Where(id => id != null && id != ElementId.InvalidElementId).Distinct().ToList();
        }
        /// <summary>
        /// Any id is stored without checking that the element can take that type, unlike Revit,
        /// which throws an ArgumentException for a type that is not valid for the element.
        /// </summary>
        public ElementId ChangeTypeId(ElementId typeId) { m_typeId = typeId; OnTypeChanged(); return Id; }
        internal virtual void OnTypeChanged() { }
        public static ICollection<ElementId> ChangeTypeId(Document doc, ICollection<ElementId> ids, ElementId typeId) { foreach (var id in ids) doc.GetElement(id)?.ChangeTypeId(typeId); return ids.ToList(); }

        // parameters: built-in ones by BuiltInParameter, others by name; made when first asked
        public Parameter get_Parameter(BuiltInParameter p)
        {
            if (p == BuiltInParameter.INVALID) return null;
            string k = "BIP:" + p;
            // Every built-in parameter asked for is created on demand, so this stub never returns
            // null for a valid BuiltInParameter, while Revit returns null when the element has no
            // such parameter.
            if (!m_params.TryGetValue(k, out Parameter r)) m_params[k] = r = Parameter.BuiltIn(this, p);
            return r;
        }
        public Parameter get_Parameter(Definition d) => d is InternalDefinition i && i.BuiltInParameter != BuiltInParameter.INVALID ? get_Parameter(i.BuiltInParameter) : LookupParameter(d.Name);
        public Parameter get_Parameter(Guid g) => AllParameters().FirstOrDefault(p => p.IsShared && p.GUID == g);
        public Parameter LookupParameter(string name) => AllParameters().FirstOrDefault(p => p.Definition.Name == name);
        public IList<Parameter> GetParameters(string name) => AllParameters().Where(p => p.Definition.Name == name).ToList();
        public ParameterSet Parameters { get { var s = new ParameterSet(); foreach (var p in AllParameters()) s.Insert(p); return s; } }
        internal IEnumerable<Parameter> AllParameters() { Document?.BindParameters(this); return m_params.Values; }
        internal Parameter AddParameter(Definition d, StorageType st, object value = null)
        {
            if (!m_params.TryGetValue(d.Name, out Parameter p)) m_params[d.Name] = p = new Parameter(this, d, st);
            if (value != null) p.m_value = value;
            return p;
        }

        // extensible storage
        public Entity GetEntity(Schema s) => s != null && m_entities.TryGetValue(s.GUID, out Entity e) ? e : new Entity();
        public void SetEntity(Entity e) { if (e?.Schema == null) throw new Exceptions.ArgumentException("The entity is not valid."); m_entities[e.Schema.GUID] = e.Copy(); }
        public bool DeleteEntity(Schema s) => s != null && m_entities.Remove(s.GUID);

        // geometry: a box solid over the element's extent
        internal virtual BoundingBoxXYZ Extent()
        {
            if (Location is LocationPoint lp) return new BoundingBoxXYZ { Min = lp.Point - new XYZ(0.5, 0.5, 0), Max = lp.Point + new XYZ(0.5, 0.5, 1) };
            if (Location is LocationCurve lc) { var b = BoundingBoxXYZ.Of(lc.Curve.Tessellate()); b.Min -= new XYZ(0.5, 0.5, 0.5); b.Max += new XYZ(0.5, 0.5, 0.5); return b; }
            return null;
        }
        /// <summary>
        /// The view argument is ignored here and every call gets the same model box from Extent,
        /// while Revit computes the box for the given view and gives the model box only when the
        /// view is null.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View v) => Extent();
        /// <summary>
        /// The Options are ignored, so detail level, view and computed references have no effect
        /// here, unlike Revit.
        /// </summary>
        public GeometryElement get_Geometry(Options o) => Geometry();
        internal virtual GeometryElement Geometry()
        {
            var g = new GeometryElement(); var b = Extent();
            if (b != null) g.m_list.Add(Solid.Box(b.Min, b.Max));
            if (Location is LocationCurve lc) g.m_list.Add(lc.Curve);
            return g;
        }
        internal Element Clone()
        {
            var c = (Element)MemberwiseClone(); c.m_entities = new Dictionary<Guid, Entity>(m_entities);
            c.m_params = m_params.Where(kv => kv.Value.m_get == null).ToDictionary(kv => kv.Key, kv => kv.Value.CopyTo(c)); return c;
        }
        public override string ToString() => GetType().Name + " " + Id + " " + Name;
    }

    public class ElementType : Element
    {
        internal string m_familyName;   // system families with no category of their own (箭头)
        public virtual string FamilyName => m_familyName ?? Category?.Name ?? "";
        public virtual ElementType Duplicate(string name)
        {
            if (Document.ElementsOf<ElementType>().Any(t => t.GetType() == GetType() && t.Name == name)) throw new Exceptions.ArgumentException("The name " + name + " is already in use.");
            var t2 = (ElementType)MemberwiseClone(); t2.m_params = new Dictionary<string, Parameter>(); t2.m_entities = new Dictionary<Guid, Entity>(m_entities);
            foreach (var kv in m_params) { var p = kv.Value.CopyTo(t2); t2.m_params[kv.Key] = p; }
            t2.Name = name; t2.UniqueId = Guid.NewGuid().ToString(); Document.Add(t2); t2.Duplicated(this); return t2;
        }
        internal virtual void Duplicated(ElementType from) { }
    }

    public class Location : APIObject
    {
        internal virtual bool Move(XYZ v) => false;
        public virtual bool Rotate(Line axis, double a) => false;
    }
    public class LocationPoint : Location
    {
        public LocationPoint(XYZ p) { Point = p; }
        public XYZ Point { get; set; }
        public double Rotation { get; internal set; }
        internal override bool Move(XYZ v) { Point += v; return true; }
        public override bool Rotate(Line axis, double a) { Point = Transform.CreateRotationAtPoint(axis.Direction, a, axis.Origin).OfPoint(Point); Rotation += a; return true; }
    }
    public class LocationCurve : Location
    {
        public LocationCurve(Curve c) { Curve = c; }
        public Curve Curve { get; set; }
        internal override bool Move(XYZ v) { Curve = Curve.CreateTransformed(Transform.CreateTranslation(v)); return true; }
        public override bool Rotate(Line axis, double a) { Curve = Curve.CreateTransformed(Transform.CreateRotationAtPoint(axis.Direction, a, axis.Origin)); return true; }
    }

    public class Category : APIObject
    {
        internal Category(ElementId id, string name, Category parent = null) { Id = id; Name = name; Parent = parent; }
        internal Category Parent { get; }
        public ElementId Id { get; }
        public string Name { get; }
        public CategoryNameMap SubCategories { get; } = new CategoryNameMap();
        public Color LineColor { get; set; } = new Color(0, 0, 0);
        internal Dictionary<GraphicsStyleType, int> m_weights = new Dictionary<GraphicsStyleType, int>();
        internal Dictionary<GraphicsStyleType, GraphicsStyle> m_styles = new Dictionary<GraphicsStyleType, GraphicsStyle>();
        public void SetLineWeight(int w, GraphicsStyleType t) => m_weights[t] = w;
        internal Document m_doc;
        // a category's styles are elements of its document, made when first asked
        public GraphicsStyle GetGraphicsStyle(GraphicsStyleType t) { if (!m_styles.TryGetValue(t, out GraphicsStyle g)) m_styles[t] = g = m_doc.Add(new GraphicsStyle { GraphicsStyleCategory = this, GraphicsStyleType = t, Name = Name, Category = this }); return g; }
    }

    public class CategoryNameMap : IEnumerable
    {
        internal SortedDictionary<string, Category> m_map = new SortedDictionary<string, Category>();
        public int Size => m_map.Count;
        public bool IsEmpty => m_map.Count == 0;
        public bool Contains(string name) => m_map.ContainsKey(name);
        public Category get_Item(string name) => m_map.TryGetValue(name, out Category c) ? c : null;
        [System.Runtime.CompilerServices.IndexerName("Items")] public Category this[string name] => get_Item(name);
        public void Insert(string name, Category c) => m_map[name] = c;
        public IEnumerator GetEnumerator() => m_map.Values.GetEnumerator();
    }

    public class Categories : CategoryNameMap
    {
        internal Document m_doc;
        internal Dictionary<int, Category> m_byId = new Dictionary<int, Category>();
        internal Categories(Document doc)
        {
            m_doc = doc;
            foreach (BuiltInCategory b in Enum.GetValues(typeof(BuiltInCategory))) if (b != BuiltInCategory.INVALID) { var c = new Category(new ElementId(b), CategoryName(b)) { m_doc = doc }; m_byId[(int)b] = c; Insert(c.Name, c); }
        }
        // the add-in finds its loaded families by the category names of the Chinese Revit
        static readonly Dictionary<BuiltInCategory, string> s_zhNames = new Dictionary<BuiltInCategory, string> {
            { BuiltInCategory.OST_StructuralFraming, "结构框架" }, { BuiltInCategory.OST_StructuralColumns, "结构柱" },
            { BuiltInCategory.OST_GenericModel, "常规模型" }, { BuiltInCategory.OST_GenericAnnotation, "注释符号" } };
        internal static string CategoryName(BuiltInCategory b) => s_zhNames.TryGetValue(b, out string n) ? n : System.Text.RegularExpressions.Regex.Replace(b.ToString().Substring(4), "(?<=[a-z])(?=[A-Z])", " ");
        public Category get_Item(BuiltInCategory b) => m_byId.TryGetValue((int)b, out Category c) ? c : null;
        [System.Runtime.CompilerServices.IndexerName("Items")] public Category this[BuiltInCategory b] => get_Item(b);
        public Category NewSubcategory(Category parent, string name)
        {
            if (parent.SubCategories.Contains(name)) throw new Exceptions.ArgumentException("The name " + name + " is already in use.");
            var c = new Category(new ElementId(--m_doc.m_nextSubCat), name, parent) { m_doc = m_doc }; parent.SubCategories.Insert(name, c); m_byId[c.Id.IntegerValue] = c; return c;
        }
    }

    public class CategorySet : IEnumerable
    {
        internal List<Category> m_list = new List<Category>();
        public int Size => m_list.Count;
        public bool IsEmpty => m_list.Count == 0;
        public bool Insert(Category c) { if (c == null || Contains(c)) return false; m_list.Add(c); return true; }
        public bool Contains(Category c) => c != null && m_list.Any(x => x.Id == c.Id);
        public void Clear() => m_list.Clear();
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }

    public class Settings : APIObject
    {
        internal Settings(Document doc) { Categories = new Categories(doc); }
        public Categories Categories { get; }
    }

    public class Color : APIObject
    {
        public Color(byte r, byte g, byte b) { Red = r; Green = g; Blue = b; }
        public byte Red { get; set; } public byte Green { get; set; } public byte Blue { get; set; }
        /// <summary>
        /// IsValid is always true here, so InvalidColorValue, which is black in this stub, cannot
        /// be told apart from a real black; in Revit that value reports IsValid as false.
        /// </summary>
        public bool IsValid => true;
        internal static Color InvalidColorValue => new Color(0, 0, 0);
    }

    public class ElementSet : IEnumerable
    {
        internal List<Element> m_list = new List<Element>();
        public int Size => m_list.Count;
        public bool IsEmpty => m_list.Count == 0;
        public bool Insert(Element e) { if (m_list.Contains(e)) return false; m_list.Add(e); return true; }
        public bool Contains(Element e) => m_list.Contains(e);
        public void Clear() => m_list.Clear();
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
}
