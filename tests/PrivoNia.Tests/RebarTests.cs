using Autodesk.Revit.DB;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public class RebarTests
    {
        /// <summary>TEleCrashSteel's rule behind the purchase check: two straight bars of Ø20 (radius 10 mm) clash when their axes
        /// come closer than the sum of the radii less the tolerance.</summary>
        [Theory]
        [InlineData(15, 0, true)]
        [InlineData(25, 0, false)]
        [InlineData(19, 2, false)]
        [InlineData(0, 0, true)]
        public void BarsClashCloserThanTheirRadii(double gap, double tolerance, bool clash)
        {
            Line a = Line.CreateBound(Mm(0, 0, 0), Mm(1000, 0, 0)), b = Line.CreateBound(Mm(500, -500, gap), Mm(500, 500, gap));
            Assert.Equal(clash, TGraphGroup.CurveIsIntersect(a, 10 / 304.8, null, null, b, 10 / 304.8, null, null, tolerance / 304.8));
        }
    }
}
