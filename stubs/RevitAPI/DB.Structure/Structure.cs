// Stand-in for Revit's API (Autodesk.Revit.DB.Structure: rebar, hooks, load types, framing utilities), written from the add-in's callers.
using System;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural, Beam, Column = 3 }
    public enum StructuralWallUsage { NonBearing }
    public enum RebarHookOrientation { Right = -1, Left = 1 }
    public enum RebarStyle { Standard }
    public enum MultiplanarOption { IncludeAllMultiplanarCurves = 1 }

    public class LoadTypeBase : ElementType { }
    public class AreaLoadType : LoadTypeBase { }

    public class RebarBarType : ElementType
    {
        internal double BarDiameter { get => get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).AsDouble(); set => get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).Set(value); }
    }
    public class RebarHookType : ElementType
    {
        public double HookAngle { get; set; } = Math.PI / 2;
        public double StraightLineMultiplier { get; set; } = 12;
    }
    public class RebarShape : ElementType { }

    public class Rebar : Element
    {
        internal List<Curve> m_curves = new List<Curve>();
        internal XYZ m_normal = XYZ.BasisZ;
        internal ElementId[] m_hooks = { ElementId.InvalidElementId, ElementId.InvalidElementId };
        internal RebarHookOrientation[] m_orient = { RebarHookOrientation.Left, RebarHookOrientation.Left };
        internal HashSet<ElementId> m_solid = new HashSet<ElementId>(), m_unobscured = new HashSet<ElementId>();
        public XYZ Normal => m_normal;
        public ElementId GetHostId() => m_hostId;
        public void SetHostId(Document doc, ElementId id) => m_hostId = id;
        public ElementId GetHookTypeId(int end) => m_hooks[end];
        public void SetHookTypeId(int end, ElementId id) => m_hooks[end] = id;
        public RebarHookOrientation GetHookOrientation(int end) => m_orient[end];
        public void SetSolidInView(View3D v, bool b) { if (b) m_solid.Add(v.Id); else m_solid.Remove(v.Id); }
        public void SetUnobscuredInView(View v, bool b) { if (b) m_unobscured.Add(v.Id); else m_unobscured.Remove(v.Id); }
        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() => new RebarShapeDrivenAccessor(this);
        public RebarConstraintsManager GetRebarConstraintsManager() => new RebarConstraintsManager(this);
        /// <summary>
        /// All four flags and the bar position are ignored here: the stored curves come back
        /// unchanged. Revit adds hook segments and bend arcs unless they are suppressed.
        /// </summary>
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption o, int barPositionIndex) => m_curves.Select(c => c.Clone()).ToList();
        internal double Length => m_curves.Sum(c => c.Length);
        internal override BoundingBoxXYZ Extent() { var b = BoundingBoxXYZ.Of(m_curves.SelectMany(c => c.Tessellate())); return b; }
        static Rebar Make(Document doc, ElementId typeId, Element host, XYZ normal, IEnumerable<Curve> curves)
        {
            if (host == null) throw new Exceptions.ArgumentException("host is null.");
            var r = doc.Add(new Rebar { m_typeId = typeId, m_hostId = host.Id, m_normal = normal, m_curves = curves.ToList(), LevelId = host.LevelId, Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rebar) });
            r.Name = doc.GetElement(typeId)?.Name ?? "";
            // the instance parameters a Chinese Revit shows by these names (comments, type, bar diameter, bar length)
            r.AddParameter(new InternalDefinition("注释", ParameterType.Text), StorageType.String, "");
            r.Computed(); return r;
        }
        // the parameters a bar computes (also on a bar read from a file)
        internal void Computed()
        {
            var r = this; var doc = Document; r.get_Parameter(BuiltInParameter.REBAR_SHAPE_PARAM_OVERALL_LENGTH).m_get = () => r.Length;
            r.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).m_get = () => (doc.GetElement(r.m_typeId) as RebarBarType)?.BarDiameter ?? 0.0;
            r.AddParameter(new InternalDefinition("类型", ParameterType.FamilyType), StorageType.ElementId).m_get = () => r.m_typeId;
            r.AddParameter(new InternalDefinition("钢筋直径", ParameterType.Length), StorageType.Double).m_get = () => r.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).AsDouble();
            r.AddParameter(new InternalDefinition("钢筋长度", ParameterType.Length), StorageType.Double).m_get = () => r.Length;
            // and its number of bars (数量) and their volume (钢筋体积)
            r.AddParameter(new InternalDefinition("数量", ParameterType.Integer), StorageType.Integer).m_get = () => r.m_layoutCount;
            r.AddParameter(new InternalDefinition("钢筋体积", ParameterType.Volume) { UnitType = UnitType.UT_Volume }, StorageType.Double).m_get = () => { double d = r.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).AsDouble(); return Math.PI * d * d / 4 * r.Length * r.m_layoutCount; };
        }
        /// <summary>
        /// The style and the two shape flags are ignored here, and no rebar shape is matched or
        /// assigned. Revit matches the curves against a shape or creates one.
        /// </summary>
        public static Rebar CreateFromCurves(Document doc, RebarStyle style, RebarBarType barType, RebarHookType startHook, RebarHookType endHook, Element host, XYZ normal, IList<Curve> curves, RebarHookOrientation startOrient, RebarHookOrientation endOrient, bool useExistingShape, bool createNewShape)
        {
            var r = Make(doc, barType.Id, host, normal, curves);
            r.m_hooks = new[] { startHook?.Id ?? ElementId.InvalidElementId, endHook?.Id ?? ElementId.InvalidElementId }; r.m_orient = new[] { startOrient, endOrient }; return r;
        }
        public static Rebar CreateFromCurvesAndShape(Document doc, RebarShape shape, RebarBarType barType, RebarHookType startHook, RebarHookType endHook, Element host, XYZ normal, IList<Curve> curves, RebarHookOrientation startOrient, RebarHookOrientation endOrient)
        {
            var r = CreateFromCurves(doc, RebarStyle.Standard, barType, startHook, endHook, host, normal, curves, startOrient, endOrient, true, false); r.m_shapeId = shape?.Id ?? ElementId.InvalidElementId; return r;
        }
        public static Rebar CreateFromRebarShape(Document doc, RebarShape shape, RebarBarType barType, Element host, XYZ origin, XYZ xVec, XYZ yVec)
        {
            // The bar is a single straight line along xVec here. Revit builds the bar from the
            // shape's own geometry.
            var r = Make(doc, barType.Id, host, xVec.CrossProduct(yVec).Normalize(), new[] { Line.CreateBound(origin, origin + xVec) }); r.m_shapeId = shape?.Id ?? ElementId.InvalidElementId; return r;
        }
        internal ElementId m_shapeId = ElementId.InvalidElementId; internal int m_layoutCount = 1;
    }
    public class RebarShapeDrivenAccessor
    {
        readonly Rebar m_rebar;
        internal RebarShapeDrivenAccessor(Rebar r) { m_rebar = r; }
        public void SetLayoutAsSingle() => m_rebar.m_layoutCount = 1;
    }
    public class RebarConstrainedHandle { }
    public class RebarConstraint { }
    public class RebarConstraintsManager
    {
        internal RebarConstraintsManager(Rebar r) { }
        /// <summary>
        /// No handles are ever listed here. Revit returns the constrained handles of the bar.
        /// </summary>
        public IList<RebarConstrainedHandle> GetAllConstrainedHandles() => new List<RebarConstrainedHandle>();
        public RebarConstraint GetCurrentConstraintOnHandle(RebarConstrainedHandle h) => null;
        public void RemovePreferredConstraintFromHandle(RebarConstrainedHandle h) { }
    }

    public static class StructuralFramingUtils
    {
        /// <summary>
        /// Here this only removes or adds a stored flag and changes no joins. Revit actually allows
        /// or disallows joining at that end of the framing.
        /// </summary>
        public static void AllowJoinAtEnd(FamilyInstance f, int end) => f.m_params.Remove("join" + end);
        public static void DisallowJoinAtEnd(FamilyInstance f, int end) => f.AddParameter(new InternalDefinition("join" + end, ParameterType.YesNo), StorageType.Integer, 0);
    }
}
