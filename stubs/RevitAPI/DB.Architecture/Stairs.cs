// Stand-in for Revit's API (Autodesk.Revit.DB.Architecture: stairs, runs, landings, their types, rooms), written from the add-in's callers.
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB.Architecture
{
    public class StairsType : ElementType
    {
        public double MinTreadDepth { get; set; } = 0.9;
        public double MaxRiserHeight { get; set; } = 0.6;
        public ElementId RunType { get; set; } = ElementId.InvalidElementId;
        public ElementId LandingType { get; set; } = ElementId.InvalidElementId;
    }
    public class StairsRunType : ElementType
    {
        public bool IsMonolithic { get; set; } = true;
        public double StructuralDepth { get; set; } = 0.5;
    }
    public class StairsLandingType : ElementType
    {
        public bool IsMonolithic { get; set; } = true;
        public double Thickness { get; set; } = 0.5;
    }
    public class Stairs : Element
    {
        internal override BoundingBoxXYZ Extent() => BoundingBoxXYZ.Of(Document.m_elements.Values.Where(e => e.m_hostId == Id).Select(e => e.Extent()).Where(b => b != null).SelectMany(b => new[] { b.Min, b.Max }));
    }
    public class StairsRun : Element
    {
        internal IList<Curve> m_boundary, m_path;
        /// <summary>
        /// riserCurves and baseElevation are ignored in this stub and the curves are stored
        /// unchecked, whereas Revit uses both to build the run and rejects invalid curves.
        /// </summary>
        public static StairsRun CreateSketchedRun(Document doc, ElementId stairsId, double baseElevation, IList<Curve> boundaryCurves, IList<Curve> riserCurves, IList<Curve> stairsPath)
            => doc.Add(new StairsRun { m_hostId = stairsId, m_boundary = boundaryCurves.ToList(), m_path = stairsPath.ToList(), Location = new LocationCurve(stairsPath.FirstOrDefault() ?? boundaryCurves[0]) });
        internal override BoundingBoxXYZ Extent() => BoundingBoxXYZ.Of(m_boundary.SelectMany(c => c.Tessellate()));
    }
    public class StairsLanding : Element
    {
        internal CurveLoop m_loop;
        /// <summary>Height of the landing's top above the stairs' base.</summary>
        public double BaseElevation { get; set; }
        public static StairsLanding CreateSketchedLanding(Document doc, ElementId stairsId, CurveLoop loop, double baseElevation)
            => doc.Add(new StairsLanding { m_hostId = stairsId, m_loop = loop, BaseElevation = baseElevation });
        internal override BoundingBoxXYZ Extent() => BoundingBoxXYZ.Of(m_loop.SelectMany(c => c.Tessellate()));
    }
    public class Room : SpatialElement { }
}
namespace Autodesk.Revit.DB
{
    public class StairsEditScope : EditScope
    {
        readonly Document m_doc;
        public StairsEditScope(Document doc, string name) : base(doc, name) { m_doc = doc; }
        public ElementId Start(ElementId baseLevelId, ElementId topLevelId)
        {
            Begin();
            var s = m_doc.Add(new Architecture.Stairs { LevelId = baseLevelId, Category = m_doc.Settings.Categories.get_Item(BuiltInCategory.OST_Stairs) });
            // The top level is kept in an added parameter named "top" rather than in a built-in
            // stairs parameter.
            s.get_Parameter(BuiltInParameter.STAIRS_BASE_LEVEL_PARAM).Set(baseLevelId); s.AddParameter(new InternalDefinition("top", ParameterType.Integer), StorageType.ElementId, topLevelId); return s.Id;
        }
    }
}
