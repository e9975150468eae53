// Stand-in for Revit's API (parameters, definitions, shared-parameter files, bindings), written from the add-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Parameters hold their value either in a field or behind getter and setter delegates that
    /// read and write the owning element, and Parameter.BuiltIn chooses the storage type, unit and
    /// delegates for each built-in parameter. Shared-parameter files, their groups and definitions,
    /// and binding maps are kept in lists and looked up by name.
    /// </summary>
    public enum StorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4 }

    public class Parameter : APIObject
    {
        internal object m_value;
        internal Func<object> m_get;
        internal Action<object> m_set;
        bool m_readOnly;
        internal Parameter(Element e, Definition d, StorageType st) { Element = e; Definition = d; StorageType = st; }
        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public override bool IsReadOnly => m_readOnly || (m_get != null && m_set == null);
        internal bool ReadOnly { set => m_readOnly = value; }
        public bool IsShared => Definition is ExternalDefinition;
        /// <summary>
        /// GUID is internal and yields Guid.Empty for a parameter that is not shared, whereas
        /// Revit's public GUID property throws in that case.
        /// </summary>
        internal Guid GUID => (Definition as ExternalDefinition)?.GUID ?? Guid.Empty;
        public bool HasValue => Value != null;
        /// <summary>
        /// Display units are fixed to millimetres, square metres, cubic metres or degrees, where
        /// Revit takes them from the document's unit settings.
        /// </summary>
        public DisplayUnitType DisplayUnitType => Definition.UnitType == UnitType.UT_Volume ? DisplayUnitType.DUT_CUBIC_METERS : Definition.UnitType == UnitType.UT_Area ? DisplayUnitType.DUT_SQUARE_METERS : Definition.UnitType == UnitType.UT_Angle ? DisplayUnitType.DUT_DECIMAL_DEGREES : DisplayUnitType.DUT_MILLIMETERS;
        internal object Value => m_get != null ? m_get() : m_value;
        bool Put(object v) { if (IsReadOnly) return false; if (m_set != null) m_set(v); else m_value = v; return true; }
        public bool Set(double v) => StorageType == StorageType.Double && Put(v);
        public bool Set(int v) => StorageType == StorageType.Integer ? Put(v) : StorageType == StorageType.Double ? Put((double)v) : false;
        public bool Set(string v) => StorageType == StorageType.String && Put(v ?? "");
        public bool Set(ElementId v) => StorageType == StorageType.ElementId && Put(v);
        public double AsDouble() { var v = Value; return v is double d ? d : v is int i ? i : 0; }
        public int AsInteger() { var v = Value; return v is int i ? i : v is double d ? (int)d : 0; }
        public string AsString() { var v = Value; return StorageType == StorageType.String ? (string)v : null; }
        public ElementId AsElementId() => Value as ElementId ?? ElementId.InvalidElementId;
        /// <summary>
        /// Numbers come out in those fixed units with up to three decimals and no unit symbol,
        /// unlike Revit, whose text follows the project's units and formatting.
        /// </summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return UnitUtils.ConvertFromInternalUnits(AsDouble(), DisplayUnitType).ToString("0.###", CultureInfo.InvariantCulture);
                case StorageType.Integer: return AsInteger().ToString();
                case StorageType.ElementId: { var e = Element.Document?.GetElement(AsElementId()); return e?.Name ?? ""; }
                default: return AsString();
            }
        }
        internal string Text => StorageType == StorageType.ElementId ? AsElementId().IntegerValue.ToString() : StorageType == StorageType.Double ? AsDouble().ToString("R", CultureInfo.InvariantCulture) : StorageType == StorageType.Integer ? AsInteger().ToString() : AsString();
        internal void SetText(string s)
        {
            if (StorageType == StorageType.ElementId) m_value = new ElementId(int.Parse(s));
            else if (StorageType == StorageType.Double) m_value = double.Parse(s, CultureInfo.InvariantCulture);
            else if (StorageType == StorageType.Integer) m_value = int.Parse(s);
            else m_value = s;
        }
        internal Parameter CopyTo(Element e) => new Parameter(e, Definition, StorageType) { m_value = m_value, m_readOnly = m_readOnly };

        internal static Parameter BuiltIn(Element e, BuiltInParameter p)
        {
            // Storage type and unit are guessed from the enum name, so some disagree with Revit:
            // ALL_MODEL_MARK matches no rule and becomes Double here, while Revit stores the mark
            // as text.
            string n = p.ToString(); StorageType st = StorageType.Double; UnitType ut = UnitType.UT_Length;
            if (n.EndsWith("LEVEL_PARAM") && n != "FLOOR_HEIGHTABOVELEVEL_PARAM" || n.EndsWith("BASELEVEL") || n.EndsWith("TOPLEVEL") || n == "WALL_BASE_CONSTRAINT" || n == "WALL_HEIGHT_TYPE" || n.EndsWith("_ID_PARAM") || n == "DIM_LINE_TICK" || n == "TICK_MARK" || n == "LEADER_LINE" || n == "DIM_LEADER_TAIL_TICK" || n == "ELEM_PARTITION_PARAM" || n == "VIEWER_VOLUME_OF_INTEREST_CROP" || n == "DIM_LINE_STYLE" || n == "DIM_NOTE_LINE_STYLE" || n == "STAIRS_BASE_LEVEL_PARAM" || n == "VIEWPORT_ATTR_LABEL_TAG") st = StorageType.ElementId;
            else if (n.Contains("NAME") || n.Contains("NUMBER") && n != "STAIRS_RISER_NUMBER" || n == "VIEW_DESCRIPTION" || n == "TEXT_FONT" || n.Contains("REFERENCING") || n.EndsWith("_TEXT") || n == "VIEWER_TITLE" || n == "TICK_MARK_STRIKE_THROUGH") st = StorageType.String;
            else if (n.StartsWith("TEXT_STYLE") || n.StartsWith("DIM_") || n.StartsWith("VIEW") || n == "LINE_PEN" || n == "Z_JUSTIFICATION" || n == "WALL_KEY_REF_PARAM" || n.Contains("ROLE") || n.Contains("JUST") || n.Contains("LOCATION_LINE") || n == "STAIRS_RISER_NUMBER" || n == "WALL_STRUCTURAL_SIGNIFICANT" || n == "TEXT_COLOR_1" || n.EndsWith("_COLOR_PARAM") || n.EndsWith("FOREGROUND_PARAM") || n.EndsWith("DECISION_METHOD") || n == "MODEL_GRAPHICS_STYLE" || n.Contains("TICK_MARK") || n.EndsWith("ABOVE_TOP_LEVEL") || n == "TEXT_BACKGROUND" || n == "STRUCTURAL_BEAM_END_EXTENSION_TRIM" || n == "SECTION_PARTIAL_VIEW_BUNDLING_NUMBER") st = StorageType.Integer;
            if (n.Contains("VOLUME")) ut = UnitType.UT_Volume; else if (n.Contains("AREA")) ut = UnitType.UT_Area; else if (n.Contains("ANGLE") || n.Contains("ROTATION")) ut = UnitType.UT_Angle;
            if (n == "VIEWER_BOUND_OFFSET_FAR" || n == "DIM_TEXT_CRAWL_AMOUNT_BELOW") st = StorageType.Double;
            var r = new Parameter(e, new InternalDefinition(p, ut), st);
            switch (p)
            {
                case BuiltInParameter.LEVEL_PARAM: case BuiltInParameter.FAMILY_LEVEL_PARAM: case BuiltInParameter.FAMILY_BASE_LEVEL_PARAM: case BuiltInParameter.WALL_BASE_CONSTRAINT: case BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM: case BuiltInParameter.SCHEDULE_LEVEL_PARAM: case BuiltInParameter.SCHEDULE_BASE_LEVEL_PARAM: case BuiltInParameter.STAIRS_BASE_LEVEL_PARAM:
                    r.m_get = () => e.LevelId; r.m_set = v => { var from = e.Level; e.LevelId = (ElementId)v; if (from != null && e.Level != null) e.Location?.Move(new XYZ(0, 0, e.Level.Elevation - from.Elevation)); }; break;   // a member keeps its offset from its level
                case BuiltInParameter.SCHEDULE_TOP_LEVEL_PARAM:
                    r.m_get = () => e.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId(); r.m_set = v => e.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set((ElementId)v); break;
                case BuiltInParameter.VIEW_NAME: case BuiltInParameter.SYMBOL_NAME_PARAM:
                    r.m_get = () => e.Name; r.m_set = v => e.Name = (string)v; break;
                case BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM: case BuiltInParameter.ALL_MODEL_FAMILY_NAME:
                    r.m_get = () => (e as ElementType ?? e.Document?.GetElement(e.GetTypeId()) as ElementType)?.FamilyName; break;
                case BuiltInParameter.HOST_VOLUME_COMPUTED:
                    // Volume is the product of the box's sides, not the solid volume Revit
                    // reports, so any shape that does not fill its box reads larger.
                    r.m_get = () => { var b = (e as FamilyInstance)?.LocalBox() ?? e.Extent(); return b == null ? 0.0 : (b.Max.X - b.Min.X) * (b.Max.Y - b.Min.Y) * (b.Max.Z - b.Min.Z); }; break;
                case BuiltInParameter.STRUCTURAL_FLOOR_CORE_THICKNESS:
                    // This returns the whole floor type thickness, where Revit's core thickness
                    // leaves out the layers outside the core.
                    r.m_get = () => (e as Floor)?.FloorType?.Thickness ?? 0.0; break;
                case BuiltInParameter.HOST_AREA_COMPUTED: case BuiltInParameter.SYSTEM_PANEL_AREA:
                    // Area is the box's plan footprint rather than Revit's computed area.
                    r.m_get = () => { var b = e.Extent(); return b == null ? 0.0 : (b.Max.X - b.Min.X) * (b.Max.Y - b.Min.Y); }; break;
                case BuiltInParameter.STRUCTURAL_ELEVATION_AT_TOP: case BuiltInParameter.STRUCTURAL_ELEVATION_AT_BOTTOM:
                    r.m_get = () => { var b = e.Extent(); return b == null ? 0.0 : p == BuiltInParameter.STRUCTURAL_ELEVATION_AT_TOP ? b.Max.Z : b.Min.Z; }; break;
                case BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT:
                    r.m_get = () => (e as Wall)?.StructuralUsage == true ? 1 : 0; r.m_set = v => { if (e is Wall w) w.StructuralUsage = (int)v != 0; }; break;
                case BuiltInParameter.Y_JUSTIFICATION:
                    r.m_value = 1; break;   // YJustification.Center
                default:
                    r.m_value = st == StorageType.ElementId ? ElementId.InvalidElementId : st == StorageType.String ? "" : st == StorageType.Integer ? 0 : (object)0.0; break;
            }
            return r;
        }
    }

    public class ParameterSet : IEnumerable
    {
        internal List<Parameter> m_list = new List<Parameter>();
        public int Size => m_list.Count;
        public bool IsEmpty => m_list.Count == 0;
        public bool Insert(Parameter p) { m_list.Add(p); return true; }
        public ParameterSetIterator ForwardIterator() => new ParameterSetIterator(m_list);
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
    public class ParameterSetIterator
    {
        readonly List<Parameter> m_list; int m_i = -1;
        internal ParameterSetIterator(List<Parameter> l) { m_list = l; }
        public bool MoveNext() => ++m_i < m_list.Count;
        public void Reset() => m_i = -1;
        public object Current => m_list[m_i];
    }

    public abstract class Definition : APIObject
    {
        public string Name { get; internal set; }
        internal ParameterType ParameterType { get; set; } = ParameterType.Text;
        internal UnitType UnitType { get; set; } = UnitType.UT_Undefined;
        public BuiltInParameterGroup ParameterGroup { get; internal set; } = BuiltInParameterGroup.INVALID;
        internal StorageType StorageType => ParameterType == ParameterType.Text ? StorageType.String
            : ParameterType == ParameterType.Integer || ParameterType == ParameterType.YesNo ? StorageType.Integer : ParameterType == ParameterType.Material || ParameterType == ParameterType.FamilyType ? StorageType.ElementId : StorageType.Double;
    }
    public class InternalDefinition : Definition
    {
        internal InternalDefinition(BuiltInParameter p, UnitType ut) { BuiltInParameter = p; Name = p.ToString(); UnitType = ut; ParameterType = ParameterType.Number; }
        internal InternalDefinition(string name, ParameterType t) { Name = name; ParameterType = t; }
        internal BuiltInParameter BuiltInParameter { get; } = BuiltInParameter.INVALID;
    }
    public class ExternalDefinition : Definition
    {
        internal Guid GUID { get; set; }
        internal bool Visible { get; set; } = true;
        internal string Description { get; set; } = "";
        internal DefinitionGroup OwnerGroup { get; set; }
    }
    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType t) { Name = name; Type = t; }
        public string Name { get; set; }
        public ParameterType Type { get; set; }
            }

    // shared-parameter file: lines "GROUP\t<id>\t<name>" and "PARAM\t<guid>\t<name>\t<type>\t<group id>\t<visible>\t<description>"
    public class DefinitionFile : APIObject
    {
        /// <summary>
        /// The file is read here, and written in Save, in a layout of the stub's own. Revit's
        /// shared-parameter files carry asterisk-led header rows and a data-category column before
        /// the group id, so their PARAM rows find no group here.
        /// </summary>
        internal DefinitionFile(string path)
        {
            Filename = path; Groups = new DefinitionGroups(this);
            var ids = new Dictionary<string, DefinitionGroup>();
            foreach (var l in File.ReadAllLines(path).Select(s => s.Split('\t')))
            {
                if (l[0] == "GROUP" && l.Length >= 3) ids[l[1]] = Groups.Add(l[2]);
                else if (l[0] == "PARAM" && l.Length >= 5 && ids.TryGetValue(l[4], out DefinitionGroup g))
                    g.Definitions.Add(new ExternalDefinition { GUID = new Guid(l[1]), Name = l[2], ParameterType = (ParameterType)Enum.Parse(typeof(ParameterType), l[3]), Visible = l.Length < 6 || l[5] != "0", Description = l.Length > 6 ? l[6] : "", OwnerGroup = g });
            }
        }
        internal string Filename { get; }
        public DefinitionGroups Groups { get; }
        internal void Save()
        {
            var w = new List<string> { "# Shared parameter file (stand-in format)" };
            int i = 0; foreach (DefinitionGroup g in Groups) w.Add("GROUP\t" + ++i + "\t" + g.Name);
            i = 0; foreach (DefinitionGroup g in Groups) { i++; foreach (ExternalDefinition d in g.Definitions) w.Add(string.Join("\t", "PARAM", d.GUID.ToString(), d.Name, d.ParameterType.ToString(), i.ToString(), d.Visible ? "1" : "0", d.Description)); }
            File.WriteAllLines(Filename, w);
        }
    }
    public class DefinitionGroups : IEnumerable
    {
        readonly DefinitionFile m_file; readonly List<DefinitionGroup> m_list = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile f) { m_file = f; }
        internal DefinitionGroup Add(string name) { var g = new DefinitionGroup(m_file, name); m_list.Add(g); return g; }
        public int Size => m_list.Count;
        public DefinitionGroup get_Item(string name) => m_list.FirstOrDefault(g => g.Name == name);
        public DefinitionGroup Create(string name) { if (get_Item(name) != null) throw new Exceptions.ArgumentException("The group " + name + " already exists."); var g = Add(name); m_file.Save(); return g; }
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
    public class DefinitionGroup : APIObject
    {
        internal DefinitionGroup(DefinitionFile f, string name) { Name = name; Definitions = new Definitions(f, this); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }
    public class Definitions : IEnumerable
    {
        readonly DefinitionFile m_file; readonly DefinitionGroup m_group; readonly List<Definition> m_list = new List<Definition>();
        internal Definitions(DefinitionFile f, DefinitionGroup g) { m_file = f; m_group = g; }
        internal void Add(Definition d) => m_list.Add(d);
        public int Size => m_list.Count;
        public Definition get_Item(string name) => m_list.FirstOrDefault(d => d.Name == name);
        public bool Contains(Definition d) => m_list.Contains(d);
        public Definition Create(ExternalDefinitionCreationOptions o)
        {
            if (get_Item(o.Name) != null) throw new Exceptions.ArgumentException("The definition " + o.Name + " already exists.");
            var d = new ExternalDefinition { Name = o.Name, ParameterType = o.Type, GUID = Guid.NewGuid(), OwnerGroup = m_group };
            m_list.Add(d); m_file.Save(); return d;
        }
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }

    public class Binding : APIObject { }
    public class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet cs) { Categories = cs ?? new CategorySet(); }
        public CategorySet Categories { get; set; }
    }
    public class InstanceBinding : ElementBinding { public InstanceBinding(CategorySet cs) : base(cs) { } }
    public class TypeBinding : ElementBinding { public TypeBinding(CategorySet cs) : base(cs) { } }

    public class DefinitionBindingMap : IEnumerable
    {
        internal List<KeyValuePair<Definition, Binding>> m_list = new List<KeyValuePair<Definition, Binding>>();
        public int Size => m_list.Count;
        public bool Contains(Definition d) => m_list.Any(kv => kv.Key.Name == d.Name);
        public Binding get_Item(Definition d) => m_list.FirstOrDefault(kv => kv.Key.Name == d.Name).Value;
        public IEnumerator GetEnumerator() => m_list.Select(kv => kv.Value).GetEnumerator();
    }
    public class BindingMap : DefinitionBindingMap
    {
        internal Dictionary<string, BuiltInParameterGroup> m_groups = new Dictionary<string, BuiltInParameterGroup>();
        public bool Insert(Definition d, Binding b) => Insert(d, b, BuiltInParameterGroup.PG_DATA);
        public bool Insert(Definition d, Binding b, BuiltInParameterGroup g) { if (Contains(d)) return false; m_list.Add(new KeyValuePair<Definition, Binding>(d, b)); m_groups[d.Name] = g; return true; }
        public bool ReInsert(Definition d, Binding b) => ReInsert(d, b, BuiltInParameterGroup.PG_DATA);
        public bool ReInsert(Definition d, Binding b, BuiltInParameterGroup g) { Remove(d); return Insert(d, b, g); }
                        public bool Remove(Definition d) => m_list.RemoveAll(kv => kv.Key.Name == d.Name) > 0;
    }
}
