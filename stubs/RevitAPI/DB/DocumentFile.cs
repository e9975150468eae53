// Stand-in for Revit's API: the document's file, a plain text format of the stand-in's own (one element a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
namespace Autodesk.Revit.DB
{
    // line: id \t class \t category id \t name \t type id \t level id \t owner view id \t host id \t location \t extra (see Extra) \t parameters...
    // location: P x,y,z,rotation | L x,y,z;x,y,z | A center;radius;a0;a1;xdir;ydir | -
    // a parameter: key=storage:value (key: its name, or BIP:<BuiltInParameter>; storage: Double, Integer, String or ElementId; lengths in feet)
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
        internal const string Header = "# RevitAPI stand-in document 1";
        internal static IEnumerable<string> Lines(Document doc)
        {
            yield return Header;
            yield return "ACTIVEVIEW\t" + (doc.ActiveView?.Id.ToString() ?? "-1");
            foreach (var e in doc.m_elements.Values.OrderBy(x => x.Id.IntegerValue))
            {
                var ps = e.m_params.Where(kv => kv.Value.m_get == null && kv.Value.Value != null).Select(kv => kv.Key + "=" + kv.Value.StorageType + ":" + kv.Value.Text.Replace('\t', ' ').Replace('\n', '\u0003'));
                foreach (var en in e.m_entities.Values) yield return "ENTITY\t" + e.Id + "\t" + Entity(en);
                yield return string.Join("\t", new object[] { e.Id, e.GetType().FullName, e.Category?.Id.ToString() ?? "", e.Name.Replace('\t', ' '), e.m_typeId, e.LevelId, e.OwnerViewId, e.m_hostId, Loc(e.Location), Extra(e) }.Concat(ps));
            }
        }
        internal static void Load(Document doc, string[] lines)
        {
            int active = -1; doc.m_elements.Clear(); var entities = new List<string[]>();
            foreach (var line in lines)
            {
                if (line.StartsWith("#")) continue;
                var f = line.Split('\t');
                if (f[0] == "ACTIVEVIEW") { active = int.Parse(f[1]); continue; }
                if (f[0] == "ENTITY") { entities.Add(f); continue; }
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
            foreach (var f in entities) { var e = doc.GetElement(new ElementId(int.Parse(f[1]))); var en = Entity(f); if (e != null && en != null) e.m_entities[en.Schema.GUID] = en; }
            doc.ActiveView = doc.GetElement(new ElementId(active)) as View; doc.ProjectInformation = doc.ElementsOf<ProjectInfo>().FirstOrDefault() ?? doc.Add(new ProjectInfo());
        }
    }
}
