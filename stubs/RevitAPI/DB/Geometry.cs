// Stand-in for Revit's API (geometry values: XYZ, UV, Transform, boxes, planes), written from the add-in's callers.
using System;
using System.Collections.Generic;
namespace Autodesk.Revit.DB
{
    /// <summary>
    /// Value types for geometry: XYZ and UV points with plain arithmetic, a Transform held as an
    /// origin plus three basis columns and composed or inverted by matrix math, boxes, and a plane
    /// built from a normal. Several members that Revit exposes publicly, such as XYZ.DotProduct,
    /// UV.Zero and Transform.Determinant, are internal here, so add-in code that calls them will
    /// not compile against this stub.
    /// </summary>
    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; } public double Y { get; } public double Z { get; }
        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        internal double At(int i) => i == 0 ? X : i == 1 ? Y : Z;
        public static XYZ operator +(XYZ a, XYZ b) => new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static XYZ operator -(XYZ a, XYZ b) => new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static XYZ operator -(XYZ a) => new XYZ(-a.X, -a.Y, -a.Z);
        public static XYZ operator *(XYZ a, double d) => new XYZ(a.X * d, a.Y * d, a.Z * d);
        public static XYZ operator *(double d, XYZ a) => a * d;
        public static XYZ operator /(XYZ a, double d) => new XYZ(a.X / d, a.Y / d, a.Z / d);
        public XYZ Add(XYZ b) => this + b;
        public XYZ Multiply(double d) => this * d;
        public XYZ Negate() => -this;
        internal double DotProduct(XYZ b) => X * b.X + Y * b.Y + Z * b.Z;
        public XYZ CrossProduct(XYZ b) => new XYZ(Y * b.Z - Z * b.Y, Z * b.X - X * b.Z, X * b.Y - Y * b.X);
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public XYZ Normalize() { double l = GetLength(); return l < 1e-9 ? new XYZ(X, Y, Z) : this / l; }
        public double DistanceTo(XYZ b) => (this - b).GetLength();
        public bool IsAlmostEqualTo(XYZ b) => IsAlmostEqualTo(b, 1e-9);
        public bool IsAlmostEqualTo(XYZ b, double tol) => Math.Abs(X - b.X) <= tol && Math.Abs(Y - b.Y) <= tol && Math.Abs(Z - b.Z) <= tol;
        public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.#########},{1:0.#########},{2:0.#########})", X, Y, Z);
        internal static XYZ Parse(string s) { var p = s.Trim('(', ')').Split(','); Func<int, double> f = i => double.Parse(p[i], System.Globalization.CultureInfo.InvariantCulture); return new XYZ(f(0), f(1), f(2)); }
    }

    public class UV
    {
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; } public double V { get; }
        internal static UV Zero => new UV(0, 0);
        public static UV operator +(UV a, UV b) => new UV(a.U + b.U, a.V + b.V);
        public static UV operator -(UV a, UV b) => new UV(a.U - b.U, a.V - b.V);
        public static UV operator *(UV a, double d) => new UV(a.U * d, a.V * d);
        public override string ToString() => "(" + U + "," + V + ")";
    }

    public class Transform
    {
        public Transform(Transform t) { Origin = t.Origin; BasisX = t.BasisX; BasisY = t.BasisY; BasisZ = t.BasisZ; }
        Transform() { }
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;
        public static Transform Identity => new Transform();
        public XYZ get_Basis(int i) => i == 0 ? BasisX : i == 1 ? BasisY : BasisZ;
        internal double Determinant => BasisX.DotProduct(BasisY.CrossProduct(BasisZ));
        public static Transform CreateTranslation(XYZ v) => new Transform { Origin = v };
        public static Transform CreateRotation(XYZ axis, double a) => CreateRotationAtPoint(axis, a, XYZ.Zero);
        /// <summary>
        /// Revit offers rotation about a point as a public factory; it is internal here.
        /// </summary>
        internal static Transform CreateRotationAtPoint(XYZ axis, double a, XYZ p)
        {
            XYZ k = axis.Normalize(); Func<XYZ, XYZ> r = v => v * Math.Cos(a) + k.CrossProduct(v) * Math.Sin(a) + k * (k.DotProduct(v) * (1 - Math.Cos(a)));
            var t = new Transform { BasisX = r(XYZ.BasisX), BasisY = r(XYZ.BasisY), BasisZ = r(XYZ.BasisZ) };
            t.Origin = p - t.OfVector(p); return t;
        }
        internal XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
        public Transform Multiply(Transform r) => new Transform { BasisX = OfVector(r.BasisX), BasisY = OfVector(r.BasisY), BasisZ = OfVector(r.BasisZ), Origin = OfPoint(r.Origin) };
        public static Transform operator *(Transform a, Transform b) => a.Multiply(b);
        public Transform Inverse
        {
            get
            {
                double d = Determinant; XYZ a = BasisX, b = BasisY, c = BasisZ;
                XYZ r0 = b.CrossProduct(c) / d, r1 = c.CrossProduct(a) / d, r2 = a.CrossProduct(b) / d;
                var t = new Transform { BasisX = new XYZ(r0.X, r1.X, r2.X), BasisY = new XYZ(r0.Y, r1.Y, r2.Y), BasisZ = new XYZ(r0.Z, r1.Z, r2.Z) };
                t.Origin = -t.OfVector(Origin); return t;
            }
        }
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
                internal static BoundingBoxXYZ Of(IEnumerable<XYZ> pts)
        {
            double[] lo = { double.MaxValue, double.MaxValue, double.MaxValue }, hi = { double.MinValue, double.MinValue, double.MinValue };
            bool any = false;
            foreach (XYZ p in pts) { any = true; for (int i = 0; i < 3; i++) { lo[i] = Math.Min(lo[i], p.At(i)); hi[i] = Math.Max(hi[i], p.At(i)); } }
            return any ? new BoundingBoxXYZ { Min = new XYZ(lo[0], lo[1], lo[2]), Max = new XYZ(hi[0], hi[1], hi[2]) } : null;
        }
        internal IEnumerable<XYZ> Corners() { for (int i = 0; i < 8; i++) yield return Transform.OfPoint(new XYZ((i & 1) == 0 ? Min.X : Max.X, (i & 2) == 0 ? Min.Y : Max.Y, (i & 4) == 0 ? Min.Z : Max.Z)); }
    }

    public class BoundingBoxUV
    {
        public BoundingBoxUV() { }
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV) { Min = new UV(minU, minV); Max = new UV(maxU, maxV); }
        public UV Min { get; set; } = UV.Zero;
        public UV Max { get; set; } = UV.Zero;
    }

    public class Outline
    {
        /// <summary>
        /// The corner points and Intersects are internal here, whereas Revit lets callers read and
        /// set MinimumPoint and MaximumPoint and call Intersects.
        /// </summary>
        public Outline(XYZ min, XYZ max) { MinimumPoint = min; MaximumPoint = max; }
        internal XYZ MinimumPoint { get; }
        internal XYZ MaximumPoint { get; }
        internal bool Intersects(Outline o, double tol) => MinimumPoint.X <= o.MaximumPoint.X + tol && o.MinimumPoint.X <= MaximumPoint.X + tol && MinimumPoint.Y <= o.MaximumPoint.Y + tol && o.MinimumPoint.Y <= MaximumPoint.Y + tol && MinimumPoint.Z <= o.MaximumPoint.Z + tol && o.MinimumPoint.Z <= MaximumPoint.Z + tol;
    }

    public class Surface : GeometryObject { }

    public class Plane : Surface
    {
        public XYZ Origin { get; private set; }
        public XYZ Normal { get; private set; }
        internal XYZ XVec { get; private set; }
        internal XYZ YVec { get; private set; }
        public static Plane CreateByNormalAndOrigin(XYZ n, XYZ o)
        {
            n = n.Normalize(); XYZ x = Math.Abs(n.Z) < 0.9 ? XYZ.BasisZ.CrossProduct(n).Normalize() : (XYZ.BasisX - n * n.X).Normalize();
            return new Plane { Origin = o, Normal = n, XVec = x, YVec = n.CrossProduct(x) };
        }
    }
}
