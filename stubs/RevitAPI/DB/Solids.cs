// Stand-in for Revit's API (solids, faces, edges, meshes, geometry elements and options), written from the add-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Every solid in this stub is a box: a bounding box under a transform. Its six faces, its
    /// twelve edges without duplicates, and each face's two-triangle mesh all come from the box's
    /// corners. GetTransformed rebuilds boxes and curves under the new transform and passes other
    /// objects through unchanged.
    /// </summary>
    public class Options
    {
        public bool ComputeReferences { get; set; }
        public bool IncludeNonVisibleObjects { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;
        public View View { get; set; }
    }
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        internal List<GeometryObject> m_list = new List<GeometryObject>();
        /// <summary>
        /// Only solids' box corners and curves' tessellated points count toward the bounding box
        /// here; nested GeometryInstance objects are ignored. Revit's bounding box covers all of
        /// the geometry.
        /// </summary>
        public BoundingBoxXYZ GetBoundingBox() => BoundingBoxXYZ.Of(m_list.OfType<Solid>().SelectMany(s => s.m_box.Corners()).Concat(m_list.OfType<Curve>().SelectMany(c => c.Tessellate())));
        internal GeometryElement GetTransformed(Transform t)
        {
            var g = new GeometryElement();
            foreach (var o in m_list) g.m_list.Add(o is Solid s ? Solid.Box(s.m_box.Min, s.m_box.Max, t.Multiply(s.m_box.Transform)) : o is Curve c ? c.CreateTransformed(t) : o);
            return g;
        }
        public IEnumerator<GeometryObject> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
    }
    public class GeometryInstance : GeometryObject
    {
        internal GeometryElement m_symbol; internal Transform m_transform;
        public Transform Transform => m_transform;
        public GeometryElement GetSymbolGeometry() => m_symbol;
        public GeometryElement GetInstanceGeometry() => m_symbol.GetTransformed(m_transform);
    }
    public class Point : GeometryObject
    {
    }

    // a box solid: six planar faces, twelve edges
    public class Solid : GeometryObject
    {
        internal BoundingBoxXYZ m_box;
        public FaceArray Faces { get; } = new FaceArray();
        public EdgeArray Edges { get; } = new EdgeArray();
        public double Volume => (m_box.Max.X - m_box.Min.X) * (m_box.Max.Y - m_box.Min.Y) * (m_box.Max.Z - m_box.Min.Z);
        public BoundingBoxXYZ GetBoundingBox() => new BoundingBoxXYZ { Min = m_box.Min, Max = m_box.Max, Transform = new Transform(m_box.Transform) };
        internal static Solid Box(XYZ min, XYZ max, Transform t = null)
        {
            t = t ?? Transform.Identity; var s = new Solid { m_box = new BoundingBoxXYZ { Min = min, Max = max, Transform = t } };
            Func<double, double, double, XYZ> P = (x, y, z) => t.OfPoint(new XYZ(x, y, z));
            double[] X = { min.X, max.X }, Y = { min.Y, max.Y }, Z = { min.Z, max.Z };
            var corners = new List<XYZ[]>
            {
                new[] { P(X[0], Y[0], Z[0]), P(X[0], Y[1], Z[0]), P(X[1], Y[1], Z[0]), P(X[1], Y[0], Z[0]) },
                new[] { P(X[0], Y[0], Z[1]), P(X[1], Y[0], Z[1]), P(X[1], Y[1], Z[1]), P(X[0], Y[1], Z[1]) },
                new[] { P(X[0], Y[0], Z[0]), P(X[1], Y[0], Z[0]), P(X[1], Y[0], Z[1]), P(X[0], Y[0], Z[1]) },
                new[] { P(X[0], Y[1], Z[0]), P(X[0], Y[1], Z[1]), P(X[1], Y[1], Z[1]), P(X[1], Y[1], Z[0]) },
                new[] { P(X[0], Y[0], Z[0]), P(X[0], Y[0], Z[1]), P(X[0], Y[1], Z[1]), P(X[0], Y[1], Z[0]) },
                new[] { P(X[1], Y[0], Z[0]), P(X[1], Y[1], Z[0]), P(X[1], Y[1], Z[1]), P(X[1], Y[0], Z[1]) },
            };
            foreach (var c in corners)
            {
                XYZ a = c[1] - c[0], b = c[3] - c[0], n = a.CrossProduct(b);
                if (n.GetLength() < 1e-12) continue;
                var f = new PlanarFace { Origin = c[0], FaceNormal = n.Normalize(), m_pts = c, Area = a.GetLength() * b.GetLength() };
                var loop = new EdgeArray();
                for (int i = 0; i < 4; i++) { var e = new Edge { m_a = c[i], m_b = c[(i + 1) % 4] }; loop.m_list.Add(e); if (!s.Edges.m_list.Any(x => x.Same(e))) s.Edges.m_list.Add(e); }
                f.EdgeLoops.m_list.Add(loop); s.Faces.m_list.Add(f);
            }
            return s;
        }
    }
    public class Face : GeometryObject
    {
        internal XYZ[] m_pts;
        public double Area { get; internal set; }
        public EdgeArrayArray EdgeLoops { get; } = new EdgeArrayArray();
        public Reference Reference { get; internal set; }
        /// <summary>
        /// Every face here is a quadrilateral, so its triangulation is always the same two
        /// triangles over its four corners. Revit's triangulation follows the face's real shape.
        /// </summary>
        public Mesh Triangulate() => new Mesh { m_tris = { new MeshTriangle(m_pts[0], m_pts[1], m_pts[2]), new MeshTriangle(m_pts[0], m_pts[2], m_pts[3]) } };
    }
    public class PlanarFace : Face
    {
        public XYZ Origin { get; internal set; }
        public XYZ FaceNormal { get; internal set; }
    }
    public class Edge : GeometryObject
    {
        internal XYZ m_a, m_b;
        internal bool Same(Edge e) => m_a.IsAlmostEqualTo(e.m_a) && m_b.IsAlmostEqualTo(e.m_b) || m_a.IsAlmostEqualTo(e.m_b) && m_b.IsAlmostEqualTo(e.m_a);
        public IList<XYZ> Tessellate() => new List<XYZ> { m_a, m_b };
    }
    public class EdgeArray : IEnumerable
    {
        internal List<Edge> m_list = new List<Edge>();
        public int Size => m_list.Count;
        public Edge get_Item(int i) => m_list[i];
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
    public class EdgeArrayArray : IEnumerable
    {
        internal List<EdgeArray> m_list = new List<EdgeArray>();
        public int Size => m_list.Count;
        public EdgeArray get_Item(int i) => m_list[i];
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
    public class FaceArray : IEnumerable
    {
        internal List<Face> m_list = new List<Face>();
        public int Size => m_list.Count;
        public bool IsEmpty => m_list.Count == 0;
        public Face get_Item(int i) => m_list[i];
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }
    public class Mesh : GeometryObject
    {
        internal List<MeshTriangle> m_tris = new List<MeshTriangle>();
        public int NumTriangles => m_tris.Count;
        public MeshTriangle get_Triangle(int i) => m_tris[i];
    }
    public class MeshTriangle
    {
        internal XYZ[] m_v;
        internal MeshTriangle(XYZ a, XYZ b, XYZ c) { m_v = new[] { a, b, c }; }
        public XYZ get_Vertex(int i) => m_v[i];
    }
}
