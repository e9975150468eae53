// Stand-in for Revit's API: the document's file, a plain text format of the stand-in's own (one element a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
namespace Autodesk.Revit.DB
{
    // line: id \t class \t category id \t name \t type id \t level id \t owner view id \t host id \t location \t extra (see Extra) \t parameters...
    // location: P x,y,z,rotation | L x,y,z;x,y,z | A center;radius;a0;a1;xdir;ydir | -
    // a parameter: key=storage:value (key: its name, or BIP:<BuiltInParameter>; storage: Double, Integer, String or ElementId; lengths in feet)
    // FIELDS \t id \t the element's other fields (see Fields); PARAMS \t id \t its own parameters' definitions \t the read-only ones; CATEGORY \t id \t parent id \t name \t line color \t weights; DOCUMENT \t the document's own fields
    static class DocumentFile
    {
        static readonly CultureInfo C = CultureInfo.InvariantCulture;
        static string D(double d) => d.ToString("R", C);
        static double D(string s) => double.Parse(s, C);
        static string Loc(Location l)
        {
            switch (l)
            {
                case LocationPoint p: return "P" + p.Point + ";" + D(p.Rotation);
                case LocationCurve c when c.Curve is Line ln: return "L" + ln.GetEndPoint(0) + ";" + ln.GetEndPoint(1);
                case LocationCurve c when c.Curve is Arc a: return "A" + a.Center + ";" + D(a.Radius) + ";" + D(a.GetEndParameter(0)) + ";" + D(a.GetEndParameter(1)) + ";" + a.XDirection + ";" + a.YDirection;
                default: return "-";
            }
        }
        static Location Loc(string s)
        {
            var f = s.Length > 1 ? s.Substring(1).Split(';') : null;
            switch (s[0])
            {
                case 'P': return new LocationPoint(XYZ.Parse(f[0])) { Rotation = D(f[1]) };
                case 'L': return new LocationCurve(Line.CreateBound(XYZ.Parse(f[0]), XYZ.Parse(f[1])));
                case 'A': return new LocationCurve(Arc.Create(XYZ.Parse(f[0]), D(f[1]), D(f[2]), D(f[3]), XYZ.Parse(f[4]), XYZ.Parse(f[5])));
                default: return null;
            }
        }
        static string Extra(Element e)
        {
            switch (e)
            {
                case Level l: return D(l.Elevation);
                case FamilySymbol s: return s.m_familyId.ToString();
                case Family f: return f.FamilyCategory?.Id.ToString() ?? "";
                case Wall w: return D(w.m_height);
                case Floor fl: return fl.m_profile == null ? "" : string.Join("|", fl.m_profile.m_list.Select(c => Loc(new LocationCurve(c))));
                case ViewSheet v: return v.SheetNumber;
                case View v: return v.ViewType.ToString();
                case ViewFamilyType t: return t.ViewFamily.ToString();
                case TextElement t: return t.Text.Replace('\t', ' ').Replace('\n', '\u0003');
                case FamilyInstance fi: return fi.StructuralType.ToString();
                case HostObjAttributes h: return D(h.Thickness);
                default: return "";
            }
        }
        static void Extra(Element e, string s)
        {
            if (s == "") return;
            switch (e)
            {
                case Level l: l.Elevation = D(s); break;
                case FamilySymbol f: f.m_familyId = new ElementId(int.Parse(s)); break;
                case Family f: f.FamilyCategory = e.Document.Settings.Categories.m_byId.TryGetValue(int.Parse(s), out Category c) ? c : null; break;
                case Wall w: w.m_height = D(s); break;
                case Floor fl: fl.m_profile = new CurveArray(); foreach (string lc in s.Split('|')) fl.m_profile.Append(((LocationCurve)Loc(lc)).Curve); break;
                case ViewSheet v: v.SheetNumber = s; v.ViewType = ViewType.DrawingSheet; break;
                case View v: v.ViewType = (ViewType)Enum.Parse(typeof(ViewType), s); break;
                case ViewFamilyType t: t.ViewFamily = (ViewFamily)Enum.Parse(typeof(ViewFamily), s); break;
                case TextElement t: t.Text = s.Replace('\u0003', '\n'); break;
                case FamilyInstance fi: fi.StructuralType = (Structure.StructuralType)Enum.Parse(typeof(Structure.StructuralType), s); break;
                case HostObjAttributes h: h.m_structure = CompoundStructure.CreateSingleLayerCompoundStructure(MaterialFunctionAssignment.Structure, D(s), ElementId.InvalidElementId); break;
            }
        }
        // entity: schema guid \t schema name \t fields (name,container,key type,value type;...) \t values (name \u0001 value; maps as k \u0004 v \u0005 ...) joined by \u0002
        static string Entity(ExtensibleStorage.Entity en)
        {
            var sc = en.Schema; string Val(object v) => v is System.Collections.IDictionary m ? string.Join("\u0005", m.Keys.Cast<object>().Select(k => Convert.ToString(k, C) + "\u0004" + Convert.ToString(m[k], C))) : Convert.ToString(v, C);
            return string.Join("\t", sc.GUID, sc.SchemaName, string.Join(";", sc.m_fields.Select(x => x.FieldName + "," + x.ContainerType + "," + x.KeyType?.FullName + "," + x.ValueType.FullName)),
                string.Join("\u0002", en.m_values.Where(kv => kv.Value is System.Collections.IDictionary || kv.Value is IConvertible).Select(kv => kv.Key + "\u0001" + Val(kv.Value).Replace('\t', ' ').Replace('\n', '\u0003'))));
        }
        static ExtensibleStorage.Entity Entity(string[] f)
        {
            var g = new Guid(f[2]); var sc = ExtensibleStorage.Schema.Lookup(g);
            if (sc == null)
            {
                var b = new ExtensibleStorage.SchemaBuilder(g).SetSchemaName(f[3]);
                foreach (var x in f[4].Split(';').Where(x => x != "").Select(x => x.Split(',')))
                    if (x[1] == "Map") b.AddMapField(x[0], Type.GetType(x[2]), Type.GetType(x[3])); else b.AddSimpleField(x[0], Type.GetType(x[3]));
                sc = b.Finish();
            }
            var en = new ExtensibleStorage.Entity(sc);
            foreach (var kv in f[5].Split('\u0002').Where(x => x != "").Select(x => x.Split('\u0001')))
            {
                var fld = sc.GetField(kv[0]); if (fld == null) continue; string v = kv[1].Replace('\u0003', '\n');
                if (fld.ContainerType == ExtensibleStorage.ContainerType.Map)
                {
                    var m = (System.Collections.IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(fld.KeyType, fld.ValueType));
                    foreach (var p in v.Split('\u0005').Where(x => x != "").Select(x => x.Split('\u0004'))) m[Convert.ChangeType(p[0], fld.KeyType, C)] = Convert.ChangeType(p[1], fld.ValueType, C);
                    en.m_values[kv[0]] = m;
                }
                else if (fld.ContainerType == ExtensibleStorage.ContainerType.Simple) en.m_values[kv[0]] = Convert.ChangeType(v, fld.ValueType, C);
            }
            return en;
        }
        // fields by reflection: name=value;...  value: ~ null | "text" | #element id | @element | %category | $ the document | ^n the object n levels up
        // | [type;v,v...] or [type;k:v,...] a collection | {type;name=v;...} an object (type: empty when the field's own) | a number, enum or Guid
        static readonly string[] s_columns = { "Document", "Id", "m_params", "m_entities", "m_typeId", "m_name", "Category", "LevelId", "Location", "OwnerViewId", "m_hostId" };
        static readonly string[] s_docFields = { "m_defaults", "m_defaultFamilyTypes", "m_joins", "ParameterBindings" };
        static string Name(FieldInfo f) => f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
        // an object's fields, its bases' too; delegates (computed values) and shared-parameter groups (the file's, not the document's) are left out
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(DefinitionGroup) && !(t == typeof(Element) && s_columns.Contains(Name(f)))) yield return f;
        }
        static string Enc(object v, Type t, List<object> up)
        {
            switch (v)
            {
                case null: return "~";
                case string s: return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
                case ElementId id: return "#" + id.IntegerValue;
                case Element e: return "@" + e.Id.IntegerValue;
                case Category c: return "%" + c.Id.IntegerValue;
                case Document _: return "$";
                case double d: return D(d);
                case float f: return f.ToString("R", C);
                case Guid g: return g.ToString();
                case IConvertible x: return Convert.ToString(x, C);
            }
            int k = up.FindIndex(x => ReferenceEquals(x, v)); if (k >= 0) return "^" + (up.Count - k);
            Type vt = v.GetType(); string tn = vt == t ? "" : vt.AssemblyQualifiedName, r; up.Add(v);
            if (v is System.Collections.IDictionary m) r = "[" + tn + ";" + string.Join(",", m.Keys.Cast<object>().Select(x => Enc(x, vt.GetGenericArguments()[0], up) + ":" + Enc(m[x], vt.GetGenericArguments()[1], up))) + "]";
            else if (v is System.Collections.IEnumerable && (vt.IsArray || vt.Namespace == "System.Collections.Generic")) r = "[" + tn + ";" + string.Join(",", ((System.Collections.IEnumerable)v).Cast<object>().Select(x => Enc(x, vt.IsArray ? vt.GetElementType() : vt.GetGenericArguments()[0], up))) + "]";
            else r = "{" + tn + ";" + string.Join(";", Fields(vt).Select(f => Name(f) + "=" + Enc(f.GetValue(v), f.FieldType, up))) + "}";
            up.RemoveAt(up.Count - 1); return r;
        }
        static string Atom(string s, ref int i) { int j = i; while (i < s.Length && ",;]}:".IndexOf(s[i]) < 0) i++; return s.Substring(j, i - j); }
        static object Dec(string s, ref int i, Type t, Document doc, List<object> up)
        {
            char ch = s[i];
            if (ch == '"')
            {
                var b = new System.Text.StringBuilder();
                for (i++; s[i] != '"'; i++) { if (s[i] == '\\') { i++; b.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]); } else b.Append(s[i]); }
                i++; return b.ToString();
            }
            if (ch == '[' || ch == '{')
            {
                int semi = s.IndexOf(';', i); string tn = s.Substring(i + 1, semi - i - 1); i = semi + 1;
                Type vt = tn == "" ? t : Type.GetType(tn, true);
                if (ch == '{')
                {
                    object o = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(vt); up.Add(o); var fs = Fields(vt).ToList();
                    while (s[i] != '}') { int eq = s.IndexOf('=', i); string n = s.Substring(i, eq - i); var f = fs.First(x => Name(x) == n); i = eq + 1; f.SetValue(o, Dec(s, ref i, f.FieldType, doc, up)); if (s[i] == ';') i++; }
                    i++; up.RemoveAt(up.Count - 1); return o;
                }
                bool map = typeof(System.Collections.IDictionary).IsAssignableFrom(vt); var items = new List<object>(); var vals = new List<object>();
                Type et = vt.IsArray ? vt.GetElementType() : vt.GetGenericArguments()[0]; up.Add(items);
                while (s[i] != ']')
                {
                    items.Add(Dec(s, ref i, et, doc, up));
                    if (map) { i++; vals.Add(Dec(s, ref i, vt.GetGenericArguments()[1], doc, up)); }
                    if (s[i] == ',') i++;
                }
                i++; up.RemoveAt(up.Count - 1);
                if (vt.IsArray) { var a = Array.CreateInstance(et, items.Count); for (int n = 0; n < items.Count; n++) a.SetValue(items[n], n); return a; }
                object c = Activator.CreateInstance(vt);
                for (int n = 0; n < items.Count; n++) if (map) ((System.Collections.IDictionary)c)[items[n]] = vals[n]; else vt.GetMethod("Add", new[] { et }).Invoke(c, new[] { items[n] });
                return c;
            }
            string v = Atom(s, ref i);
            switch (ch)
            {
                case '~': return null;
                case '#': return new ElementId(int.Parse(v.Substring(1)));
                case '@': return doc.GetElement(new ElementId(int.Parse(v.Substring(1))));
                case '%': return doc.Settings.Categories.m_byId.TryGetValue(int.Parse(v.Substring(1)), out Category cat) ? cat : null;
                case '$': return doc;
                case '^': return up[up.Count - int.Parse(v.Substring(1))];
            }
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsEnum ? Enum.Parse(t, v) : t == typeof(Guid) ? new Guid(v) : Convert.ChangeType(v, t == typeof(object) ? typeof(string) : t, C);
        }
        static string Encode(object o, IEnumerable<FieldInfo> fs) => string.Join(";", fs.Select(f => Name(f) + "=" + Enc(f.GetValue(o), f.FieldType, new List<object>())));
        static void Decode(object o, List<FieldInfo> fs, string s, Document doc)
        {
            for (int i = 0; i < s.Length;) { int eq = s.IndexOf('=', i); var f = fs.First(x => Name(x) == s.Substring(i, eq - i)); i = eq + 1; f.SetValue(o, Dec(s, ref i, f.FieldType, doc, new List<object>())); if (i < s.Length && s[i] == ';') i++; }
        }
        static List<FieldInfo> DocFields() => s_docFields.Select(n => typeof(Document).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic) ?? typeof(Document).GetField("<" + n + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)).ToList();
        internal const string Header = "# RevitAPI stand-in document 1";
        internal static IEnumerable<string> Lines(Document doc)
        {
            yield return Header;
            yield return "ACTIVEVIEW\t" + (doc.ActiveView?.Id.ToString() ?? "-1");
            yield return "DOCUMENT\t" + Encode(doc, DocFields());
            foreach (var c in doc.Settings.Categories.m_byId.Values.OrderByDescending(x => x.Id.IntegerValue))
                yield return string.Join("\t", "CATEGORY", c.Id, c.Parent?.Id.ToString() ?? "", c.Name.Replace('\t', ' '), Enc(c.LineColor, typeof(Color), new List<object>()), Enc(c.m_weights, c.m_weights.GetType(), new List<object>()));
            foreach (var e in doc.m_elements.Values.OrderBy(x => x.Id.IntegerValue))
            {
                var ps = e.m_params.Where(kv => kv.Value.m_get == null && kv.Value.Value != null).Select(kv => kv.Key + "=" + kv.Value.StorageType + ":" + kv.Value.Text.Replace('\t', ' ').Replace('\n', '\u0003'));
                foreach (var en in e.m_entities.Values) yield return "ENTITY\t" + e.Id + "\t" + Entity(en);
                yield return string.Join("\t", new object[] { e.Id, e.GetType().FullName, e.Category?.Id.ToString() ?? "", e.Name.Replace('\t', ' '), e.m_typeId, e.LevelId, e.OwnerViewId, e.m_hostId, Loc(e.Location), Extra(e) }.Concat(ps));
                yield return "FIELDS\t" + e.Id + "\t" + Encode(e, Fields(e.GetType()));
                var own = e.m_params.Where(kv => kv.Value.m_get == null && !kv.Key.StartsWith("BIP:")).ToList();
                if (own.Count > 0) yield return "PARAMS\t" + e.Id + "\t" + Enc(own.ToDictionary(kv => kv.Key, kv => kv.Value.Definition), typeof(Dictionary<string, Definition>), new List<object>()) + "\t" + Enc(own.Where(kv => kv.Value.IsReadOnly).Select(kv => kv.Key).ToList(), typeof(List<string>), new List<object>());
            }
        }
        // a category: a subcategory the document made comes back under its parent; every category keeps its line color and weights
        static void Category(Document doc, string[] f)
        {
            var cats = doc.Settings.Categories; int id = int.Parse(f[1]);
            if (!cats.m_byId.TryGetValue(id, out Category c) && f[2] != "" && cats.m_byId.TryGetValue(int.Parse(f[2]), out Category parent))
            {
                cats.m_byId[id] = c = new Category(new ElementId(id), f[3], parent) { m_doc = doc }; parent.SubCategories.Insert(f[3], c); doc.m_nextSubCat = Math.Min(doc.m_nextSubCat, id);
            }
            if (c == null) return;
            int i = 0; c.LineColor = (Color)Dec(f[4], ref i, typeof(Color), doc, new List<object>());
            i = 0; c.m_weights = (Dictionary<GraphicsStyleType, int>)Dec(f[5], ref i, c.m_weights.GetType(), doc, new List<object>());
        }
        internal static void Load(Document doc, string[] lines)
        {
            int active = -1; doc.m_elements.Clear(); var entities = new List<string[]>(); var fields = new List<string[]>(); string docFields = null;
            foreach (var line in lines)
            {
                if (line.StartsWith("#")) continue;
                var f = line.Split('\t');
                if (f[0] == "ACTIVEVIEW") { active = int.Parse(f[1]); continue; }
                if (f[0] == "ENTITY") { entities.Add(f); continue; }
                if (f[0] == "FIELDS" || f[0] == "PARAMS") { fields.Add(f); continue; }
                if (f[0] == "DOCUMENT") { docFields = f[1]; continue; }
                if (f[0] == "CATEGORY") { Category(doc, f); continue; }
                var t = f.Length > 9 ? typeof(Document).Assembly.GetType(f[1]) : null; if (t == null || !typeof(Element).IsAssignableFrom(t)) continue;
                var e = (Element)Activator.CreateInstance(t, true);
                e.Document = doc; e.Id = new ElementId(int.Parse(f[0])); doc.m_elements[e.Id.IntegerValue] = e; doc.m_nextId = Math.Max(doc.m_nextId, e.Id.IntegerValue + 1);
                if (f[2] != "") e.Category = doc.Settings.Categories.m_byId.TryGetValue(int.Parse(f[2]), out Category c) ? c : null;
                e.Name = f[3]; e.m_typeId = new ElementId(int.Parse(f[4])); e.LevelId = new ElementId(int.Parse(f[5])); e.OwnerViewId = new ElementId(int.Parse(f[6])); e.m_hostId = new ElementId(int.Parse(f[7]));
                e.Location = Loc(f[8]); Extra(e, f[9]);
                foreach (var p in f.Skip(10).Where(x => x.Contains('=')).Select(x => { int i = x.IndexOf('='), j = x.IndexOf(':', i); return new[] { x.Substring(0, i), x.Substring(i + 1, j - i - 1), x.Substring(j + 1) }; }))
                    {
                        var st = (StorageType)Enum.Parse(typeof(StorageType), p[1]);
                        var par = p[0].StartsWith("BIP:") ? e.get_Parameter((BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), p[0].Substring(4))) : e.AddParameter(new InternalDefinition(p[0], st == StorageType.String ? ParameterType.Text : st == StorageType.Integer ? ParameterType.Integer : st == StorageType.ElementId ? ParameterType.FamilyType : ParameterType.Number), st);
                        if (par.m_get == null) par.SetText(p[2].Replace('\u0003', '\n'));
                    }
            }
            foreach (var f in fields)
            {
                var e = doc.GetElement(new ElementId(int.Parse(f[1]))); int i = 0, j = 0;
                if (f[0] == "FIELDS") { Decode(e, Fields(e.GetType()).ToList(), f[2], doc); (e as Structure.Rebar)?.Computed(); continue; }
                // a parameter's own definition (shared or not, its type and units) and whether it is read-only
                var ro = (List<string>)Dec(f[3], ref j, typeof(List<string>), doc, new List<object>());
                foreach (var kv in (Dictionary<string, Definition>)Dec(f[2], ref i, typeof(Dictionary<string, Definition>), doc, new List<object>()))
                    if (e.m_params.TryGetValue(kv.Key, out Parameter p)) e.m_params[kv.Key] = new Parameter(e, kv.Value, p.StorageType) { m_value = p.m_value, ReadOnly = ro.Contains(kv.Key) };
            }
            if (docFields != null) Decode(doc, DocFields(), docFields, doc);
            foreach (var g in doc.ElementsOf<GraphicsStyle>().Where(x => x.GraphicsStyleCategory != null)) g.GraphicsStyleCategory.m_styles[g.GraphicsStyleType] = g;
            foreach (var f in entities) { var e = doc.GetElement(new ElementId(int.Parse(f[1]))); var en = Entity(f); if (e != null && en != null) e.m_entities[en.Schema.GUID] = en; }
            doc.ActiveView = doc.GetElement(new ElementId(active)) as View; doc.ProjectInformation = doc.ElementsOf<ProjectInfo>().FirstOrDefault() ?? doc.Add(new ProjectInfo());
        }
    }
}
