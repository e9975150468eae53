using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Xunit;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>TEleSteelCol's / TEleSteelBeam's work behind the purchase check on the part split from the model's first column or
        /// beam (default settings: column 4&amp;20 corners, 1&amp;20 sides, &amp;8@100/200 ties; beam 2&amp;12 top, 2&amp;20 bottom, 2&amp;12 waist):
        /// its bars (diameter × count) all hosted by the part (the beam's, along Y, is turned flat for its drawing: a copy takes its place),
        /// its embedded parts (type × count) and the part's schedules.</summary>
        [Theory]
        [InlineData("TElePartCol", "柱", "TEleSteelCol", "8×60 20×8", "MJ1×2 MJ2×4 TT1×8")]
        [InlineData("TElePartBeam", "梁", "TEleSteelBeam", "8×74 12×4 20×2", "MJ1×2")]
        public void SteelWorkReinforcesThePart(string split, string kind, string command, string bars, string embedded)
        {
            AddinHost host = PrecastModel.Build("{三维}");
            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, host.Run(split, PrecastModel.Member(host, kind)));
            Element part = host.All<FamilyInstance>().Single(f => f.Symbol.Family.Name.Contains("预制" + kind));
            Behind(host, command, new List<Element> { part }, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            part = host.All<FamilyInstance>().Single(f => f.Symbol.Family.Name.Contains("预制" + kind));
            List<Rebar> rebars = host.All<Rebar>().ToList();
            Assert.All(rebars, r => Assert.Equal(part.Id, r.GetHostId()));
            Assert.Equal(bars, Count(rebars.Select(r => (int)System.Math.Round(r.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).AsDouble() * 304.8)).OrderBy(d => d)));
            Assert.Equal(embedded, Count(host.All<FamilyInstance>().Where(f => f.LookupParameter("标记").AsString() == "预埋配件").Select(f => f.Name).OrderBy(n => n)));
            Assert.Subset(new HashSet<string>(host.All<ViewSchedule>().Select(v => v.Name)), new HashSet<string> { "预制" + kind + "参数表", "预制" + kind + "配筋表", "预埋配件明细表" });
        }

        static string Count<T>(IEnumerable<T> items) => string.Join(" ", items.GroupBy(x => x).Select(g => g.Key + "×" + g.Count()));

        /// <summary>The bar strings of the column and beam settings: "count grade-mark diameter" for bars; for ties "grade-mark diameter
        /// @ end-zone spacing / middle spacing (legs)", the legs 2 when not given. Marks: $ HPB300 (1), % HRB335 (2), &amp; HRB400 (3), # HRB500 (4).</summary>
        [Theory]
        [InlineData("4&20", "4 3 20")]
        [InlineData("2%25", "2 2 25")]
        [InlineData("&8@100/200", "8 3 100 200 2")]
        [InlineData("$10@150(4)", "10 1 150 150 4")]
        public void BarStringsGiveCountGradeDiameterAndSpacing(string text, string expected)
        {
            new AddinHost();
            TWGraphGroup g = TGsGlobal.WStates.GraphGroup; TCell a = null, b = null; short legs = 0; string got;
            if (!text.Contains("@"))
            {
                Assert.True(g.TransSteel(text, ref a, true)); a.SizeToStates();
                var s = TGsGlobal.WStates.Parameter.Steel; got = s.number + " " + s.type + " " + s.diameter;
            }
            else
            {
                Assert.True(g.TransDensity(text, ref a, ref b, ref legs));
                a.SizeToStates(); var d = TGsGlobal.WStates.Parameter.Density; got = d.diameter + " " + d.type + " " + d.interval;
                b.SizeToStates(); got += " " + TGsGlobal.WStates.Parameter.Density.interval + " " + legs;
            }
            Assert.Equal(expected, got);
        }
    }
}
