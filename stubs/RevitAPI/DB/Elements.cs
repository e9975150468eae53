// Stand-in for Revit's API (model elements: levels, grids, walls, floors, families, instances, openings, sketch and curve elements), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    public class DatumPlane : Element
    {
        /// <summary>
        /// Does nothing in this stub; in Revit it stretches the datum's extents across the model in
        /// 3D.
        /// </summary>
        public void Maximize3DExtents() { }
    }
    public class Level : DatumPlane
    {
        double m_elev;
        // moved in a transaction, a level carries the members placed on it
        public double Elevation { get => m_elev; set { if (Document?.IsModifiable == true) foreach (var e in Document.m_elements.Values.Where(e => e.LevelId == Id && e != this && e.OwnerViewId == ElementId.InvalidElementId).ToList()) e.Location?.Move(new XYZ(0, 0, value - m_elev)); m_elev = value; } }
        public static Level Create(Document doc, double elevation)
        {
            var l = doc.Add(new Level { m_elev = elevation, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Levels) });
            l.Name = "Level " + doc.ElementsOf<Level>().Count(); l.LevelId = l.Id; return l;
        }
    }
    public class Grid : DatumPlane
    {
        public Curve Curve => ((LocationCurve)Location).Curve;
        public bool IsCurved => Curve is Arc;
        public static Grid Create(Document doc, Line l) => Make(doc, l);
        public static Grid Create(Document doc, Arc a) => Make(doc, a);
        static Grid Make(Document doc, Curve c)
        {
            var g = doc.Add(new Grid { Location = new LocationCurve(c) });
            int n = doc.ElementsOf<Grid>().Count(); string name = n.ToString();
            while (doc.ElementsOf<Grid>().Any(x => x != g && x.Name == name)) name = (++n).ToString();
            g.Name = name; return g;
        }
        internal override BoundingBoxXYZ Extent() => null;
    }

    public class HostObject : Element
    {
    }
    public class HostObjAttributes : ElementType
    {
        internal CompoundStructure m_structure = new CompoundStructure();
        public CompoundStructure GetCompoundStructure() => m_structure.Copy();
        public void SetCompoundStructure(CompoundStructure s) => m_structure = s.Copy();
        internal override void Duplicated(ElementType from) => m_structure = m_structure.Copy();
        internal double Thickness => m_structure.GetLayers().Sum(l => l.Width);
    }
    public class CompoundStructure
    {
        List<CompoundStructureLayer> m_layers = new List<CompoundStructureLayer>();
        public IList<CompoundStructureLayer> GetLayers() => m_layers.Select(l => new CompoundStructureLayer(l.Width, l.Function, l.MaterialId)).ToList();
        public double GetWidth() => m_layers.Sum(l => l.Width);
        public void SetLayers(IList<CompoundStructureLayer> l) => m_layers = l.Select(x => new CompoundStructureLayer(x.Width, x.Function, x.MaterialId)).ToList();
        public bool IsValid(Document doc, out IDictionary<int, CompoundStructureError> errs, out IDictionary<int, int> twoLayers)
        {
            errs = new Dictionary<int, CompoundStructureError>(); twoLayers = new Dictionary<int, int>();
            // Only negative layer widths are reported, and twoLayers always comes back empty;
            // Revit's check covers many more rules of a compound structure.
            for (int i = 0; i < m_layers.Count; i++) if (m_layers[i].Width < 0) errs[i] = CompoundStructureError.Invalid;
            return errs.Count == 0;
        }
        internal CompoundStructure Copy() { var c = new CompoundStructure(); c.SetLayers(m_layers); return c; }
        internal static CompoundStructure CreateSingleLayerCompoundStructure(MaterialFunctionAssignment f, double w, ElementId m) { var c = new CompoundStructure(); c.m_layers.Add(new CompoundStructureLayer(w, f, m)); return c; }
    }
    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double w, MaterialFunctionAssignment f, ElementId m) { Width = w; Function = f; MaterialId = m; }
        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; }
    }

    public class WallType : HostObjAttributes
    {
        public double Width => Thickness;
        /// <summary>
        /// Every wall type reports the same family name here, whereas Revit gives curtain and
        /// stacked wall types family names of their own.
        /// </summary>
        public override string FamilyName => "基本墙";
    }
    public class Wall : HostObject
    {
        public WallType WallType { get => Document.GetElement(m_typeId) as WallType; set => m_typeId = value.Id; }
        public double Width => WallType?.Width ?? 0;
        internal bool Flipped { get; set; }
        internal bool StructuralUsage { get; set; }
        internal double Height => get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId() is ElementId top && Document.GetElement(top) is Level t && Level != null ? t.Elevation + get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble() - Level.Elevation - get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble() : m_height;
        internal double m_height;
        public static Wall Create(Document doc, Curve c, ElementId typeId, ElementId levelId, double height, double offset, bool flip, bool structural)
        {
            var w = doc.Add(new Wall { Location = new LocationCurve(c), LevelId = levelId, m_typeId = typeId, m_height = height, Flipped = flip, StructuralUsage = structural, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls) });
            w.Name = w.WallType?.Name ?? ""; w.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Set(offset); return w;
        }
        internal override BoundingBoxXYZ Extent()
        {
            var c = ((LocationCurve)Location).Curve; double z0 = (Level?.Elevation ?? c.GetEndPoint(0).Z) + get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble(), h = Width / 2;
            var t = c.Tessellate(); var side = new List<XYZ>();
            for (int i = 1; i < t.Count; i++) { XYZ n = XYZ.BasisZ.CrossProduct(t[i] - t[i - 1]).Normalize() * h; side.AddRange(new[] { t[i - 1] + n, t[i - 1] - n, t[i] + n, t[i] - n }); }
            var b = BoundingBoxXYZ.Of(side); h = 0; return new BoundingBoxXYZ { Min = new XYZ(b.Min.X - h, b.Min.Y - h, z0), Max = new XYZ(b.Max.X + h, b.Max.Y + h, z0 + Height) };
        }
    }
    public static class WallUtils
    {
        public static void AllowWallJoinAtEnd(Wall w, int end) => w.m_params.Remove("join" + end);
        public static void DisallowWallJoinAtEnd(Wall w, int end) => w.AddParameter(new InternalDefinition("join" + end, ParameterType.YesNo), StorageType.Integer, 0);
    }

    public class CeilingAndFloor : HostObject { }
    public class FloorType : HostObjAttributes { public override string FamilyName => "楼板"; }
    public class Floor : CeilingAndFloor
    {
        internal CurveArray m_profile;
        public FloorType FloorType { get => Document.GetElement(m_typeId) as FloorType; set => m_typeId = value.Id; }
        internal override BoundingBoxXYZ Extent()
        {
            var b = BoundingBoxXYZ.Of(m_profile.m_list.SelectMany(c => c.Tessellate())); if (b == null) return null;
            double top = (Level?.Elevation ?? b.Max.Z) + get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble(), t = FloorType?.Thickness ?? 0;
            return new BoundingBoxXYZ { Min = new XYZ(b.Min.X, b.Min.Y, top - t), Max = new XYZ(b.Max.X, b.Max.Y, top) };
        }
    }

    public class Family : Element
    {
        public Category FamilyCategory { get; set; }
        public ISet<ElementId> GetFamilySymbolIds() => new HashSet<ElementId>(Document.ElementsOf<FamilySymbol>().Where(s => s.m_familyId == Id).Select(s => s.Id));
        internal static Family Make(Document doc, string name, Category cat)
        {
            var f = doc.Add(new Family { Name = name, FamilyCategory = cat });
            doc.Add(new FamilySymbol { Name = name, m_familyId = f.Id, Category = cat }); return f;
        }
    }
    public class InsertableObject : ElementType { }
    public class FamilySymbol : InsertableObject
    {
        internal ElementId m_familyId = ElementId.InvalidElementId;
        public Family Family => Document.GetElement(m_familyId) as Family;
        public override string FamilyName => Family?.Name ?? "";
        public bool IsActive { get; private set; }
        public void Activate() => IsActive = true;
        /// <summary>
        /// Returns a blank bitmap of the requested size, at least 1 × 1, rather than the type's
        /// rendered preview as Revit does.
        /// </summary>
        public System.Drawing.Bitmap GetPreviewImage(System.Drawing.Size s) => new System.Drawing.Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height));
        internal override bool Dependent(ElementId id) => m_familyId == id;
        // a type's box from its section b × h (B × H); a type without one has none
        internal override BoundingBoxXYZ Extent() => new[] { "b", "B" }.Any(n => LookupParameter(n) != null) && new[] { "h", "H" }.Any(n => LookupParameter(n) != null) ? FamilyInstance.Body(n => LookupParameter(n)?.AsDouble() ?? 0, Category?.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming ? 1 : 0) : null;
    }
    public class Instance : Element
    {
        public virtual Transform GetTransform() => Transform.Identity;
    }
    public class FamilyInstance : Instance
    {
        public FamilySymbol Symbol { get => Document.GetElement(m_typeId) as FamilySymbol; set => m_typeId = value.Id; }
        public Structure.StructuralType StructuralType { get; internal set; }
        public bool Mirrored { get; internal set; }
        public override Transform GetTransform()
        {
            if (Location is LocationPoint lp) { var t = Transform.CreateRotation(XYZ.BasisZ, lp.Rotation); t.Origin = lp.Point; return t; }
            if (Location is LocationCurve lc) { XYZ a = lc.Curve.GetEndPoint(0), d = (lc.Curve.GetEndPoint(1) - a).Normalize(); var t = Transform.Identity; t.Origin = a; t.BasisX = d; t.BasisY = XYZ.BasisZ.CrossProduct(d).Normalize(); t.BasisZ = d.CrossProduct(t.BasisY); return t; }
            return Transform.Identity;
        }
        // the family's body in its own axes from the size parameters b, h (B, H): a beam's section hangs under its axis over the length len,
        // another family's section lies in plan, from z0 up to z1 or by its length L (thickness T); a size not given is 1 ft
        internal static BoundingBoxXYZ Body(Func<string, double> sz, double len, double z0 = 0, double z1 = double.NaN)
        {
            Func<string, string, double> s = (a, c) => sz(a) > 0 ? sz(a) : sz(c) > 0 ? sz(c) : 1;
            double b = s("b", "B"), h = s("h", "H");
            if (len > 0) return new BoundingBoxXYZ { Min = new XYZ(0, -b / 2, -h), Max = new XYZ(len, b / 2, 0) };
            return new BoundingBoxXYZ { Min = new XYZ(-b / 2, -h / 2, z0), Max = new XYZ(b / 2, h / 2, double.IsNaN(z1) ? z0 + s("L", "T") : z1) };
        }
        // the instance's body (its type's sizes before its own), placed by GetTransform
        internal BoundingBoxXYZ LocalBox()
        {
            Func<string, double> sz = n => Symbol?.LookupParameter(n)?.AsDouble() ?? LookupParameter(n)?.AsDouble() ?? 0;
            if (Location is LocationCurve lc) return Body(sz, lc.Curve.GetEndPoint(0).DistanceTo(lc.Curve.GetEndPoint(1)));
            if (!(Location is LocationPoint lp)) return null;
            if (StructuralType == Structure.StructuralType.Column && Document.GetElement(get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId()) is Level top)
                return Body(sz, 0, (Level?.Elevation ?? lp.Point.Z) + get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM).AsDouble() - lp.Point.Z, top.Elevation + get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).AsDouble() - lp.Point.Z);
            return Body(sz, 0);
        }
        internal override BoundingBoxXYZ Extent() { var b = LocalBox(); if (b == null) return null; b.Transform = GetTransform(); return BoundingBoxXYZ.Of(b.Corners()); }
        internal override GeometryElement Geometry()
        {
            var b = LocalBox(); var g = new GeometryElement(); if (b == null) return g;
            var sym = new GeometryElement(); sym.m_list.Add(Solid.Box(b.Min, b.Max));
            if (StructuralType != Structure.StructuralType.NonStructural) return sym.GetTransformed(GetTransform());   // beams and columns, joined to what they meet, hold their own solids
            g.m_list.Add(new GeometryInstance { m_symbol = sym, m_transform = GetTransform() }); return g;
        }
        internal static FamilyInstance Make(Document doc, Location loc, FamilySymbol s, Element level, Structure.StructuralType st, View view, Element host)
        {
            var cat = s?.Category ?? s?.Family?.FamilyCategory;
            if (cat == null) cat = doc.Settings.Categories.get_Item(st == Structure.StructuralType.Column ? BuiltInCategory.OST_StructuralColumns : st == Structure.StructuralType.Beam ? BuiltInCategory.OST_StructuralFraming : view != null ? BuiltInCategory.OST_DetailComponents : BuiltInCategory.OST_GenericModel);
            var fi = doc.Add(new FamilyInstance { Location = loc, m_typeId = s?.Id ?? ElementId.InvalidElementId, StructuralType = st, Category = cat, Name = s?.Name ?? "" });
            if (s?.Family != null) foreach (var kv in s.Family.m_params.Where(kv => kv.Value.m_get == null && !kv.Key.StartsWith("BIP:"))) fi.m_params[kv.Key] = kv.Value.CopyTo(fi);   // the family's instance parameters, at their defaults
            foreach (string n in new[] { "注释", "标记" }) fi.AddParameter(new InternalDefinition(n, ParameterType.Text), StorageType.String, "");   // instance comments and mark, by the names a Chinese Revit shows
            fi.LevelId = level?.Id ?? view?.GenLevel?.Id ?? ElementId.InvalidElementId; fi.OwnerViewId = view?.Id ?? ElementId.InvalidElementId; fi.m_hostId = host?.Id ?? ElementId.InvalidElementId;
            return fi;
        }
    }

    public class Material : Element
    {
        public Color Color { get; set; } = new Color(127, 127, 127);
        internal static ElementId Create(Document doc, string name) => doc.Add(new Material { Name = name, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Materials) }).Id;
    }
    public class GraphicsStyle : Element
    {
        internal Category GraphicsStyleCategory { get; set; }
        internal GraphicsStyleType GraphicsStyleType { get; set; }
    }

    public class SketchPlane : Element
    {
        internal Plane m_plane;
        public static SketchPlane Create(Document doc, Plane p) => doc.Add(new SketchPlane { m_plane = p, Name = "Sketch Plane" });
        public Plane GetPlane() => m_plane;
    }
    public class CurveElement : Element
    {
        public Curve GeometryCurve { get => ((LocationCurve)Location).Curve; set => ((LocationCurve)Location).Curve = value; }
        public SketchPlane SketchPlane { get; set; }
        public Element LineStyle { get => Document.GetElement(m_typeId); set => m_typeId = value?.Id ?? ElementId.InvalidElementId; }
        // a new curve takes the style of the Lines category
        internal static T Make<T>(Document doc, Curve c, SketchPlane sp, View v) where T : CurveElement, new()
        {
            var lines = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            return doc.Add(new T { Location = new LocationCurve(c), SketchPlane = sp, OwnerViewId = v?.Id ?? ElementId.InvalidElementId, LevelId = v?.GenLevel?.Id ?? sp?.LevelId ?? ElementId.InvalidElementId, Category = lines, m_typeId = lines.GetGraphicsStyle(GraphicsStyleType.Projection).Id });
        }
    }
    public class DetailCurve : CurveElement { }
    public class DetailLine : DetailCurve { }
    public class DetailArc : DetailCurve { }
    public class DetailEllipse : DetailCurve { }
    public class DetailNurbSpline : DetailCurve { }
    public class ModelCurve : CurveElement { }
    public class ModelLine : ModelCurve { }
    public class ModelArc : ModelCurve { }

    public class Opening : Element
    {
        public Element Host => Document.GetElement(m_hostId);
        public bool IsRectBoundary { get; internal set; }
        public IList<XYZ> BoundaryRect { get; internal set; }
        internal CurveArray BoundaryCurves { get; set; }
        internal override BoundingBoxXYZ Extent() => BoundingBoxXYZ.Of(BoundaryRect ?? BoundaryCurves.m_list.SelectMany(c => c.Tessellate()).ToList());
    }

    public class RevitLinkInstance : Instance
    {
        internal string m_path;
        // the linked model: a saved document, opened once in the application; null while its file is missing (an unloaded link)
        public Document GetLinkDocument() => Document.Application.m_documents.FirstOrDefault(d => d.PathName == m_path) ?? (System.IO.File.Exists(m_path) ? Document.Application.OpenDocumentFile(m_path) : null);
        /// <summary>Links the saved document at path into doc (the host links a model so).</summary>
        public static RevitLinkInstance Create(Document doc, string path) => doc.Add(new RevitLinkInstance { m_path = System.IO.Path.GetFullPath(path), Name = System.IO.Path.GetFileName(path) });
    }

    public class SpatialElement : Element { }
    public class RebarCoverType : ElementType { public double CoverDistance { get; set; } }

    public static class ElementTransformUtils
    {
        /// <summary>
        /// An id missing from the document or an element without a location is passed over silently
        /// here, where Revit throws for an element that is not in the document or cannot be moved.
        /// </summary>
        public static void MoveElement(Document doc, ElementId id, XYZ v) => doc.GetElement(id)?.Location?.Move(v);
        public static void MoveElements(Document doc, ICollection<ElementId> ids, XYZ v) { foreach (var id in ids) MoveElement(doc, id, v); }
        public static void RotateElement(Document doc, ElementId id, Line axis, double a) => doc.GetElement(id)?.Location?.Rotate(axis, a);
        public static ICollection<ElementId> CopyElements(Document doc, ICollection<ElementId> ids, XYZ v) => CopyElements(doc, ids, doc, Transform.CreateTranslation(v), null);
        /// <summary>
        /// The CopyPasteOptions are ignored here, so Revit's handler for duplicate type names never
        /// runs; a type of the same class, name and family name in the target is reused instead.
        /// </summary>
        public static ICollection<ElementId> CopyElements(Document src, ICollection<ElementId> ids, Document dst, Transform t, CopyPasteOptions o)
        {
            var r = new List<ElementId>();
            foreach (var id in ids)
            {
                var e = src.GetElement(id); if (e == null) continue;
                var c = e.Clone(); c.UniqueId = Guid.NewGuid().ToString();
                if (t != null && c.Location is LocationPoint lp) c.Location = new LocationPoint(t.OfPoint(lp.Point)) { Rotation = lp.Rotation + Math.Atan2(t.BasisX.Y, t.BasisX.X) };
                else if (t != null && c.Location is LocationCurve lc) c.Location = new LocationCurve(lc.Curve.CreateTransformed(t));
                if (src != dst) { c.m_typeId = CopyType(src, dst, e.GetTypeId()); c.LevelId = dst.ElementsOf<Level>().FirstOrDefault(l => l.Name == src.GetElement(e.LevelId)?.Name)?.Id ?? ElementId.InvalidElementId; c.m_hostId = ElementId.InvalidElementId; }
                r.Add(dst.Add(c).Id);
            }
            return r;
        }
        // Between documents a copy brings its type (a symbol with its family) unless one of that name is there.
        static ElementId CopyType(Document src, Document dst, ElementId id)
        {
            if (!(src.GetElement(id) is ElementType et)) return ElementId.InvalidElementId;
            var same = dst.ElementsOf<ElementType>().FirstOrDefault(x => x.GetType() == et.GetType() && x.Name == et.Name && x.FamilyName == et.FamilyName);
            if (same != null) return same.Id;
            var c = (ElementType)et.Clone(); c.UniqueId = Guid.NewGuid().ToString();
            if (et is FamilySymbol s) ((FamilySymbol)c).m_familyId = (dst.ElementsOf<Family>().FirstOrDefault(f => f.Name == s.Family.Name) ?? dst.Add((Family)s.Family.Clone())).Id;
            return dst.Add(c).Id;
        }
    }
    public class CopyPasteOptions { }

    public static class JoinGeometryUtils
    {
        public static void JoinGeometry(Document doc, Element a, Element b) { if (!AreElementsJoined(doc, a, b)) doc.m_joins.Add(Tuple.Create(a.Id, b.Id)); }
        public static ICollection<ElementId> GetJoinedElements(Document doc, Element e) => doc.m_joins.Where(j => j.Item1 == e.Id || j.Item2 == e.Id).Select(j => j.Item1 == e.Id ? j.Item2 : j.Item1).ToList();
        internal static bool AreElementsJoined(Document doc, Element a, Element b) => doc.m_joins.Any(j => j.Item1 == a.Id && j.Item2 == b.Id || j.Item1 == b.Id && j.Item2 == a.Id);
        public static bool IsCuttingElementInJoin(Document doc, Element a, Element b) => doc.m_joins.Any(j => j.Item1 == a.Id && j.Item2 == b.Id);
        public static void SwitchJoinOrder(Document doc, Element a, Element b)
        {
            int i = doc.m_joins.FindIndex(j => j.Item1 == a.Id && j.Item2 == b.Id || j.Item1 == b.Id && j.Item2 == a.Id);
            if (i < 0) throw new Exceptions.ArgumentException("The elements are not joined."); doc.m_joins[i] = Tuple.Create(doc.m_joins[i].Item2, doc.m_joins[i].Item1);
        }
    }
}
