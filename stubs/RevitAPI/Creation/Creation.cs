// Stand-in for Revit's API (Autodesk.Revit.Creation: the document's and the application's factories), written from the add-in's callers.
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
namespace Autodesk.Revit.Creation
{
    public class ItemFactoryBase
    {
        internal readonly DB.Document m_doc;
        internal ItemFactoryBase(DB.Document doc) { m_doc = doc; }
        public DetailCurve NewDetailCurve(View v, Curve c)
        {
            if (v is View3D) throw new Exceptions.ArgumentException("Detail curves cannot be drawn in a 3D view.");
            return c is Line ? CurveElement.Make<DetailLine>(m_doc, c, v.SketchPlane, v) : c is Arc ? CurveElement.Make<DetailArc>(m_doc, c, v.SketchPlane, v) : c is Ellipse ? (DetailCurve)CurveElement.Make<DetailEllipse>(m_doc, c, v.SketchPlane, v) : CurveElement.Make<DetailNurbSpline>(m_doc, c, v.SketchPlane, v);
        }
        public Dimension NewDimension(View v, Line l, ReferenceArray refs) => NewDimension(v, l, refs, m_doc.GetElement(m_doc.GetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType)) as DimensionType);
        public Dimension NewDimension(View v, Line l, ReferenceArray refs, DimensionType t)
            => m_doc.Add(new Dimension { m_curve = l, m_refs = refs, OwnerViewId = v.Id, m_typeId = t?.Id ?? ElementId.InvalidElementId });
        public FamilyInstance NewFamilyInstance(XYZ p, FamilySymbol s, View v) => FamilyInstance.Make(m_doc, new LocationPoint(p), s, null, StructuralType.NonStructural, v, null);
        public FamilyInstance NewFamilyInstance(Line l, FamilySymbol s, View v) => FamilyInstance.Make(m_doc, new LocationCurve(l), s, null, StructuralType.NonStructural, v, null);
        public ModelCurve NewModelCurve(Curve c, SketchPlane sp) => c is Line ? CurveElement.Make<ModelLine>(m_doc, c, sp, null) : c is Arc ? (ModelCurve)CurveElement.Make<ModelArc>(m_doc, c, sp, null) : CurveElement.Make<ModelCurve>(m_doc, c, sp, null);
    }
    public class Document : ItemFactoryBase
    {
        internal Document(DB.Document doc) : base(doc) { }
        Level LevelAt(double z) => m_doc.ElementsOf<Level>().OrderBy(l => System.Math.Abs(l.Elevation - z)).FirstOrDefault();
        public FamilyInstance NewFamilyInstance(XYZ p, FamilySymbol s, StructuralType st) => FamilyInstance.Make(m_doc, new LocationPoint(p), s, LevelAt(p.Z), st, null, null);
        public FamilyInstance NewFamilyInstance(XYZ p, FamilySymbol s, Level l, StructuralType st) => FamilyInstance.Make(m_doc, new LocationPoint(p), s, l, st, null, null);
        public FamilyInstance NewFamilyInstance(XYZ p, FamilySymbol s, Element host, StructuralType st) => FamilyInstance.Make(m_doc, new LocationPoint(p), s, host?.Document.GetElement(host.LevelId), st, null, host);
        public FamilyInstance NewFamilyInstance(XYZ p, FamilySymbol s, Element host, Level l, StructuralType st) => FamilyInstance.Make(m_doc, new LocationPoint(p), s, l, st, null, host);
        public FamilyInstance NewFamilyInstance(XYZ p, FamilySymbol s, XYZ refDir, Element host, StructuralType st)
        {
            var f = NewFamilyInstance(p, s, host, st); ((LocationPoint)f.Location).Rotation = System.Math.Atan2(refDir.Y, refDir.X); return f;
        }
        public FamilyInstance NewFamilyInstance(Curve c, FamilySymbol s, Level l, StructuralType st) => FamilyInstance.Make(m_doc, new LocationCurve(c), s, l, st, null, null);
        /// <summary>
        /// The face is ignored in this stub: the instance gets the level nearest p.Z and no host,
        /// unlike Revit, which hosts the instance on the given face.
        /// </summary>
        public FamilyInstance NewFamilyInstance(Face f, XYZ p, XYZ refDir, FamilySymbol s)
        {
            var fi = FamilyInstance.Make(m_doc, new LocationPoint(p), s, LevelAt(p.Z), StructuralType.NonStructural, null, null); ((LocationPoint)fi.Location).Rotation = System.Math.Atan2(refDir.Y, refDir.X); return fi;
        }
        public Opening NewOpening(Wall w, XYZ a, XYZ b) => m_doc.Add(new Opening { m_hostId = w.Id, IsRectBoundary = true, BoundaryRect = new[] { a, b }, LevelId = w.LevelId });
        /// <summary>
        /// perpendicular is ignored in this stub, while in Revit it decides whether the cut runs
        /// perpendicular to the host's face or vertically.
        /// </summary>
        public Opening NewOpening(Element host, CurveArray profile, bool perpendicular) => m_doc.Add(new Opening { m_hostId = host.Id, BoundaryCurves = profile, LevelId = host.LevelId });
        Floor NewFloor(CurveArray profile, FloorType t, Level l, bool structural)
        {
            var f = m_doc.Add(new Floor { m_profile = profile, m_typeId = t?.Id ?? m_doc.ElementsOf<FloorType>().FirstOrDefault()?.Id ?? ElementId.InvalidElementId, LevelId = l?.Id ?? ElementId.InvalidElementId, Category = m_doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors) });
            f.Name = f.FloorType?.Name ?? ""; return f;
        }
        /// <summary>
        /// slopeArrow, slope and structural are ignored in this stub, so the slab is always flat
        /// and non-structural, unlike Revit's NewSlab, which uses them to make a sloped and
        /// optionally structural floor.
        /// </summary>
        public Floor NewSlab(CurveArray profile, Level l, Line slopeArrow, double slope, bool structural) => NewFloor(profile, null, l, structural);
    }

    public class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public Options NewGeometryOptions() => new Options();
        public InstanceBinding NewInstanceBinding(CategorySet cs) => new InstanceBinding(cs);
        public TypeBinding NewTypeBinding(CategorySet cs) => new TypeBinding(cs);
    }
}
