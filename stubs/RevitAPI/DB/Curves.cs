// Stand-in for Revit's API (curves: Line, Arc, Ellipse, HermiteSpline, arrays and loops), written from the add-in's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Autodesk.Revit.DB
{
    public class APIObject { public virtual bool IsReadOnly => false; }
    public class GeometryObject : APIObject
    {
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        public Visibility Visibility { get; set; } = Visibility.Visible;
    }

    public class Reference
    {
        public Reference(Element e) { ElementId = e.Id; }
        internal Reference(ElementId id) { ElementId = id; }
        public ElementId ElementId { get; }
    }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; set; }
        public double Parameter { get; set; }
        internal double Distance { get; set; }
    }

    public abstract class Curve : GeometryObject
    {
        protected double m_p0, m_p1;
        public bool IsBound => true;
        public Reference Reference { get; internal set; }
        internal abstract XYZ At(double t);
        internal abstract Curve Make(Transform t);
        internal double GetEndParameter(int i) => i == 0 ? m_p0 : m_p1;
        public XYZ GetEndPoint(int i) => At(i == 0 ? m_p0 : m_p1);
        /// <summary>
        /// Both ends give the curve's single reference here. Revit gives a distinct reference for
        /// each end.
        /// </summary>
        public Reference GetEndPointReference(int i) => Reference;
        public XYZ Evaluate(double p, bool normalized) => At(normalized ? m_p0 + p * (m_p1 - m_p0) : p);
        /// <summary>
        /// Length is summed over 48 chords here, so ellipses and splines come out slightly short.
        /// Revit measures exact length.
        /// </summary>
        public virtual double Length { get { var t = Tessellate(); double l = 0; for (int i = 1; i < t.Count; i++) l += t[i].DistanceTo(t[i - 1]); return l; } }
        /// <summary>
        /// A fixed 48 segments are used here whatever the curvature. Revit's tessellation adapts to
        /// the curve.
        /// </summary>
        public virtual IList<XYZ> Tessellate() { var r = new List<XYZ>(); for (int i = 0; i <= 48; i++) r.Add(At(m_p0 + (m_p1 - m_p0) * i / 48)); return r; }
        public virtual IntersectionResult Project(XYZ p)
        {
            double best = m_p0, bd = double.MaxValue;
            // The nearest point is found by sampling 201 points here, so the result is only as
            // close as that spacing. Revit projects exactly.
            for (int i = 0; i <= 200; i++) { double t = m_p0 + (m_p1 - m_p0) * i / 200, d = At(t).DistanceTo(p); if (d < bd) { bd = d; best = t; } }
            return new IntersectionResult { XYZPoint = At(best), Parameter = best, Distance = bd };
        }
        internal Curve CreateTransformed(Transform t) { Curve c = Make(t); c.m_p0 = m_p0; c.m_p1 = m_p1; return c; }
        internal Curve Clone() => CreateTransformed(Transform.Identity);
    }

    public class Line : Curve
    {
        public XYZ Origin { get; private set; }
        public XYZ Direction { get; private set; }
        internal override XYZ At(double t) => Origin + Direction * t;
        internal override Curve Make(Transform t) => new Line { Origin = t.OfPoint(Origin), Direction = t.OfVector(Direction).Normalize() };
        public static Line CreateBound(XYZ a, XYZ b)
        {
            double l = a.DistanceTo(b);
            // Only near-zero lengths throw here. Revit rejects any line shorter than its much
            // larger short-curve tolerance.
            if (l < 1e-9) throw new Exceptions.ArgumentException("Curve length is too small for Revit's tolerance.");
            return new Line { Origin = a, Direction = (b - a) / l, m_p0 = 0, m_p1 = l };
        }
        public override double Length => m_p1 - m_p0;
        public override IList<XYZ> Tessellate() => new List<XYZ> { GetEndPoint(0), GetEndPoint(1) };
        public override IntersectionResult Project(XYZ p)
        {
            double t = Math.Max(m_p0, Math.Min(m_p1, (p - Origin).DotProduct(Direction)));
            XYZ q = At(t); return new IntersectionResult { XYZPoint = q, Parameter = t, Distance = q.DistanceTo(p) };
        }
    }

    public class Arc : Curve
    {
        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);
        internal override XYZ At(double t) => Center + (XDirection * Math.Cos(t) + YDirection * Math.Sin(t)) * Radius;
        internal override Curve Make(Transform t) => new Arc { Center = t.OfPoint(Center), Radius = Radius, XDirection = t.OfVector(XDirection).Normalize(), YDirection = t.OfVector(YDirection).Normalize() };
        public override double Length => Radius * (m_p1 - m_p0);
        public static Arc Create(XYZ center, double r, double a0, double a1, XYZ x, XYZ y) => new Arc { Center = center, Radius = r, XDirection = x.Normalize(), YDirection = y.Normalize(), m_p0 = a0, m_p1 = a1 };
        public static Arc Create(Plane p, double r, double a0, double a1) => Create(p.Origin, r, a0, a1, p.XVec, p.YVec);
        public static Arc Create(XYZ start, XYZ end, XYZ mid)
        {
            XYZ a = mid - start, b = end - start, n = a.CrossProduct(b);
            if (n.GetLength() < 1e-9) throw new Exceptions.ArgumentException("The points are collinear.");
            XYZ c = start + (b.CrossProduct(n) * a.DotProduct(a) + n.CrossProduct(a) * b.DotProduct(b)) / (2 * n.DotProduct(n));
            XYZ x = (start - c).Normalize(), nz = n.Normalize(), y = nz.CrossProduct(x);
            Func<XYZ, double> ang = q => { double t = Math.Atan2((q - c).DotProduct(y), (q - c).DotProduct(x)); return t < 0 ? t + 2 * Math.PI : t; };
            return Create(c, start.DistanceTo(c), 0, ang(end), x, y);
        }
        public override IntersectionResult Project(XYZ p)
        {
            XYZ d = p - Center; double t = Math.Atan2(d.DotProduct(YDirection), d.DotProduct(XDirection));
            while (t < m_p0) t += 2 * Math.PI; while (t > m_p0 + 2 * Math.PI) t -= 2 * Math.PI;
            if (t > m_p1) t = (t - m_p1 < m_p0 + 2 * Math.PI - t) ? m_p1 : m_p0;
            XYZ q = At(t); return new IntersectionResult { XYZPoint = q, Parameter = t, Distance = q.DistanceTo(p) };
        }
    }

    public class Ellipse : Curve
    {
        public XYZ Center { get; private set; }
        internal double RadiusX { get; private set; }
        internal double RadiusY { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        internal override XYZ At(double t) => Center + XDirection * (RadiusX * Math.Cos(t)) + YDirection * (RadiusY * Math.Sin(t));
        internal override Curve Make(Transform t) => new Ellipse { Center = t.OfPoint(Center), RadiusX = RadiusX, RadiusY = RadiusY, XDirection = t.OfVector(XDirection), YDirection = t.OfVector(YDirection) };
        public static Curve CreateCurve(XYZ c, double rx, double ry, XYZ x, XYZ y, double p0, double p1) => new Ellipse { Center = c, RadiusX = rx, RadiusY = ry, XDirection = x.Normalize(), YDirection = y.Normalize(), m_p0 = p0, m_p1 = p1 };
    }

    public class HermiteSpline : Curve
    {
        internal IList<XYZ> ControlPoints { get; private set; }
        internal override XYZ At(double t)
        {
            var c = ControlPoints; if (c.Count == 1) return c[0];
            // Points are joined by straight segments here, and a spline with no points fails.
            // Revit's Hermite spline is a smooth curve through the points.
            int i = Math.Max(0, Math.Min(c.Count - 2, (int)Math.Floor(t))); return c[i] + (c[i + 1] - c[i]) * (t - i);
        }
        internal override Curve Make(Transform t) => new HermiteSpline { ControlPoints = ControlPoints.Select(t.OfPoint).ToList() };
        public override IList<XYZ> Tessellate() => ControlPoints.ToList();
        public static HermiteSpline Create(IList<XYZ> pts, bool periodic) => new HermiteSpline { ControlPoints = pts.ToList(), m_p0 = 0, m_p1 = pts.Count - 1 };
    }

    public class CurveArray : IEnumerable
    {
        internal List<Curve> m_list = new List<Curve>();
        public int Size => m_list.Count;
        public bool IsEmpty => m_list.Count == 0;
        public void Append(Curve c) => m_list.Add(c);
        public void Insert(Curve c, int i) => m_list.Insert(i, c);
        public void Clear() => m_list.Clear();
        public Curve get_Item(int i) => m_list[i];
        public IEnumerator GetEnumerator() => m_list.GetEnumerator();
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        internal List<Curve> m_list = new List<Curve>();
        /// <summary>
        /// Curves are accepted here in any order and whether or not they join. Revit throws when
        /// the curves are not contiguous.
        /// </summary>
        public static CurveLoop Create(IList<Curve> cs) { var l = new CurveLoop(); l.m_list.AddRange(cs); return l; }
        public void Append(Curve c) => m_list.Add(c);
        public Plane GetPlane()
        {
            var p = m_list.SelectMany(c => c.Tessellate()).ToList(); XYZ n = XYZ.Zero;
            for (int i = 0; i < p.Count; i++) n += p[i].CrossProduct(p[(i + 1) % p.Count]);
            if (n.GetLength() < 1e-9 && m_list.Count > 0 && m_list[0] is Arc a) n = a.Normal;
            // A loop that is not planar still gets a plane here, unless its summed normal is near
            // zero. Revit throws for any non-planar loop.
            if (n.GetLength() < 1e-9) throw new Exceptions.ApplicationException("The curve loop is not planar.");
            return Plane.CreateByNormalAndOrigin(n, p[0]);
        }
        public IEnumerator<Curve> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => m_list.GetEnumerator();
    }
}
