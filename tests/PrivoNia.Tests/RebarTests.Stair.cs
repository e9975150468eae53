using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>No command makes a precast stair: a GS-预制楼梯 family (stand-in file) of 10 steps, 1.2 m wide, 3.14 m long, 200 mm
        /// landings 400 mm long, placed on 标高 1 at the origin.</summary>
        static FamilyInstance Stair(AddinHost host, int height = 1600)
        {
            string file = Path.Combine(Path.GetTempPath(), "GS-预制楼梯.rfa"), p = "\t踏步数=Integer:10";
            foreach (var kv in new[] { ("梯段板宽", 1200), ("楼梯高", height), ("水平投影长", 3140), ("梯段板厚", 120), ("起始板厚", 200), ("起始板宽", 1200),
                ("起始板长", 400), ("终止板厚", 200), ("终止板宽", 1200), ("终止板长", 400) })
                p += "\t" + kv.Item1 + "=Double:" + (kv.Item2 / 304.8).ToString(System.Globalization.CultureInfo.InvariantCulture);
            File.WriteAllLines(file, new[] { "# RevitAPI stand-in document 1", "ACTIVEVIEW\t-1", "1\tAutodesk.Revit.DB.Family\t\tGS-预制楼梯\t-1\t-1\t-1\t-1\t-\t-2000200",
                "2\tAutodesk.Revit.DB.FamilySymbol\t-2000200\tGS-预制楼梯\t-1\t-1\t-1\t-1\t-\t1" + p });
            return Place(host, file, Mm(0, 0), host.All<Level>().OrderBy(l => l.Elevation).First());
        }

        static FieldInfo StairField(string name) => typeof(TGraph).Assembly.GetType("PrivoNia.TEleSteelStair").GetField(name);
        static int Bars(AddinHost host, string no, int diameter) => host.All<Rebar>().Count(b => b.LookupParameter("注释").AsString() == no && b.Name == diameter + " HRB400");
        static int Parts(AddinHost host, string name) => host.All<FamilyInstance>().Count(f => f.Symbol.Family.Name == name);

        /// <summary>排布梯筋 with its default bar strings and drawings: 94 bars in the stair (No.1: 8 Ø14 @150 bottom bars, No.11/12: 4 Ø18
        /// edge bars...), 4 bolts and 2 lifting loops, and the drawings' tags and schedules.</summary>
        [Fact]
        public void SteelStairArrangesTheStairsBars()
        {
            var host = new AddinHost();
            FamilyInstance stair = Stair(host);
            Behind(host, "TEleSteelStair", new Element[] { stair }, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Assert.Equal(94, host.All<Rebar>().Count(b => b.GetHostId() == stair.Id));
            Assert.Equal(new[] { 8, 10, 12, 14, 18 }, host.All<Rebar>().Select(b => (int)System.Math.Round(b.LookupParameter("钢筋直径").AsDouble() * 304.8)).Distinct().OrderBy(d => d));
            Assert.Equal((8, 4), (Bars(host, "1", 14), Bars(host, "11", 18) + Bars(host, "12", 18)));
            Assert.Equal((4, 2), (Parts(host, "GS-临时支撑预埋螺母"), Parts(host, "GS-吊环")));
            Assert.Equal(new[] { "楼梯钢筋表", "预埋配件明细表" }, host.All<ViewSchedule>().Select(v => v.Name).OrderBy(n => n));
            Assert.NotEmpty(host.All<IndependentTag>());
        }

        /// <summary>Without the drawings, picked in 3D or in plan 标高 1 by a point / window in metres (SingleProcess/RectProcess; the
        /// stand-in's body of a family without sizes b/h is a 1 ft box round its point). The bottom bars follow m_sBreinForSpan when it is
        /// a spacing ("&amp;d@s"; a count "n&amp;d" keeps Ø14 @150); flights over 2 m get a second bolt at each corner and a third
        /// lifting-point bar each side.</summary>
        [Theory]
        [InlineData("&14@150", 1600, null, 14, 8, 4, 8)]
        [InlineData("&12@100", 1600, null, 12, 12, 4, 8)]
        [InlineData("4&18", 1600, null, 14, 8, 4, 8)]
        [InlineData("&14@150", 2400, null, 14, 8, 8, 12)]
        [InlineData("&14@150", 1600, new[] { -0.1f, 0.1f }, 14, 8, 4, 8)]
        [InlineData("&14@150", 1600, new[] { 5f, 5f }, 14, 0, 0, 0)]
        [InlineData("&14@150", 1600, new[] { -4f, -1f, 1f, 1f }, 14, 8, 4, 8)]
        public void StairBarsFollowTheBarStringTheFlightAndThePick(string bottom, int height, float[] pick, int diameter, int bottoms, int bolts, int liftBars)
        {
            var host = new AddinHost();
            FamilyInstance stair = Stair(host, height);
            StairField("m_bAutoFormWorkDraw").SetValue(null, false);
            StairField("m_sBreinForSpan").SetValue(null, bottom);
            try
            {
                Behind(host, "TEleSteelStair", pick == null ? new Element[] { stair } : new Element[0]);
                if (pick != null)
                    InPlan(host, "TEleSteelStair", pick, null, stair.Document.GetElement(stair.LevelId) as Level);
            }
            finally { StairField("m_bAutoFormWorkDraw").SetValue(null, true); StairField("m_sBreinForSpan").SetValue(null, "&14@150"); }
            Assert.Equal((bottoms, bolts, liftBars), (Bars(host, "1", diameter), Parts(host, "GS-临时支撑预埋螺母"), Bars(host, "9", 8)));
        }
    }
}
