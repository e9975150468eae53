using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>The precast model with a 3 m × 4 m slab beside it on 标高 2 (x 10–13 m), split by TElePartSlab in plan 标高 2
        /// into two GS-叠合底板可拖动 panels (1.85 m × 3.02 m); returns them.</summary>
        static List<Element> SlabPanels(AddinHost host)
        {
            var t = new Transaction(host.Doc, "slab"); t.Start();
            var profile = new CurveArray();
            XYZ[] q = { Mm(10000, 0, 3000), Mm(13000, 0, 3000), Mm(13000, 4000, 3000), Mm(10000, 4000, 3000) };
            for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(q[i], q[(i + 1) % 4]));
            host.Doc.Create.NewSlab(profile, host.All<Level>().First(l => l.Name == "标高 2"), null, 0, true);
            t.Commit();
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            Assert.Equal(Result.Succeeded, host.Run("TElePartSlab", new PickedBox(Mm(9000, -1000), Mm(14000, 5000))));
            return host.All<FamilyInstance>().Where(f => f.Symbol.Family.Name.Contains("叠合底板")).Cast<Element>().ToList();
        }

        /// <summary>TEleSteelSlab's work behind the purchase check on both panels (default settings &amp;8@200 both ways, trusses every
        /// 0.6 m): each panel gets its Ø8 bottom bars (marks 1, 2, 2a, 2b) and truss bars (A80: Ø8 chords, Ø6 webs), and the
        /// form-work drawing its views, schedules and sheet.</summary>
        [Fact]
        public void SteelSlabReinforcesTheCompositePanels()
        {
            AddinHost host = PrecastModel.Build();
            List<Element> panels = SlabPanels(host);
            Behind(host, "TEleSteelSlab", panels, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            foreach (Element p in panels)
            {
                List<Rebar> bars = host.All<Rebar>().Where(r => r.GetHostId() == p.Id).ToList();
                Assert.Equal("6×6 8×42", Count(bars.Select(r => (int)System.Math.Round(r.get_Parameter(BuiltInParameter.REBAR_BAR_DIAMETER).AsDouble() * 304.8)).OrderBy(d => d)));
                Assert.Equal("1×8 2×15 2a×2 2b×8 A80×15", Count(bars.Select(r => r.LookupParameter("注释").AsString()).OrderBy(n => n, System.StringComparer.Ordinal)));
            }
            Assert.Equal(2 * 48, host.All<Rebar>().Count());
            Assert.Subset(new HashSet<string>(host.All<View>().Select(v => v.Name)), new HashSet<string> { "底板参数表", "底板配筋表", "桁架配筋表", "叠合底板加工图" });
        }

        /// <summary>The plan-view path (SingleProcess / RectProcess in 标高 2, points in m): a point reinforces the one panel under it,
        /// a window the panels wholly inside it, a crossing window the panels it touches, a point off the panels none.</summary>
        [Theory]
        [InlineData(11.5, 1, 0, 0, false, 1)]
        [InlineData(9, -1, 14, 5, false, 2)]
        [InlineData(9, -1, 11, 5, false, 0)]
        [InlineData(9, -1, 11, 1, true, 1)]
        [InlineData(8, 1, 0, 0, false, 0)]
        public void SteelSlabInPlanTakesThePickedPanels(float x1, float y1, float x2, float y2, bool cross, int reinforced)
        {
            AddinHost host = PrecastModel.Build();
            SlabPanels(host);
            Behind(host, "TEleSteelSlab", new List<Element>(), BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Level[] lv = host.All<Level>().OrderBy(l => l.Elevation).ToArray();
            InPlan(host, "TEleSteelSlab", x2 == 0 ? new[] { x1, y1 } : new[] { x1, y1, x2, y2 }, lv[0], lv[1], cross);
            Assert.Equal(reinforced, host.All<Rebar>().Select(r => r.GetHostId()).Distinct().Count());
        }

        /// <summary>An air-conditioner slab (a GS-预制空调板 family of the user's library, here 1.2 m × 0.8 m × 0.1 m) gets its Ø8 bars
        /// (marks 1, 2), two lifting rings MJ1 (GS-吊环-1) and four installation parts MJ2 (GS-安装预埋件), and its drawing's schedules.</summary>
        [Fact]
        public void SteelSlabReinforcesAnAirConditionerSlab()
        {
            AddinHost host = PrecastModel.Build();
            string file = Path.Combine(Path.GetTempPath(), "GS-预制空调板.rfa"), ft = "\t{0}=Double:{1}";
            File.WriteAllText(file, "# RevitAPI stand-in document 1\nACTIVEVIEW\t-1\n1\tAutodesk.Revit.DB.Family\t\tGS-预制空调板\t-1\t-1\t-1\t-1\t-\t-2000200\n2\tAutodesk.Revit.DB.FamilySymbol\t-2000200\tGS-预制空调板\t-1\t-1\t-1\t-1\t-\t1"
                + string.Format(ft, "b", 1.2 / 0.3048) + string.Format(ft, "h", 0.8 / 0.3048) + string.Format(ft, "T", 0.1 / 0.3048) + "\n");
            FamilyInstance slab = Place(host, file, Mm(20000, 0, 3000), host.All<Level>().First(l => l.Name == "标高 2"));
            Behind(host, "TEleSteelSlab", new List<Element> { slab }, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Assert.Equal("8 HRB400/1×7 8 HRB400/2×5", Count(host.All<Rebar>().Where(r => r.GetHostId() == slab.Id).Select(r => r.Name + "/" + r.LookupParameter("注释").AsString()).OrderBy(n => n)));
            Assert.Equal("MJ1×2 MJ2×4", Count(host.All<FamilyInstance>().Where(f => f.Name.StartsWith("MJ")).Select(f => f.Name).OrderBy(n => n)));
            Assert.Subset(new HashSet<string>(host.All<View>().Select(v => v.Name)), new HashSet<string> { "空调板配筋表", "预埋配件明细表", "预制空调板加工图" });
        }
    }
}
