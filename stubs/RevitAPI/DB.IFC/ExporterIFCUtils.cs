// Stand-in for Revit's IFC export utilities (RevitAPIIFC.dll), written from the add-in's callers.
using System.Collections.Generic;
namespace Autodesk.Revit.DB.IFC
{
    public static class ExporterIFCUtils
    {
        // a wall's elevation profile: the rectangle over its location line from its base up its height (openings are not cut in the stand-in)
        public static IList<CurveLoop> GetElevationProfile(Wall wall)
        {
            var c = (wall?.Location as LocationCurve)?.Curve;
            if (c == null) return new List<CurveLoop>();
            XYZ a = c.GetEndPoint(0), b = c.GetEndPoint(1);
            double z0 = (wall.Level?.Elevation ?? 0) + (wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET)?.AsDouble() ?? 0), z1 = z0 + wall.Height;
            XYZ p0 = new XYZ(a.X, a.Y, z0), p1 = new XYZ(b.X, b.Y, z0), p2 = new XYZ(b.X, b.Y, z1), p3 = new XYZ(a.X, a.Y, z1);
            return new List<CurveLoop> { CurveLoop.Create(new List<Curve> { Line.CreateBound(p0, p1), Line.CreateBound(p1, p2), Line.CreateBound(p2, p3), Line.CreateBound(p3, p0) }) };
        }
    }
}
