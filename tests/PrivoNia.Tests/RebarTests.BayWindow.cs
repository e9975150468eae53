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
        /// <summary>No command makes a precast bay window: the GS-预制凸窗 family of FamilyLib (2400 long, 2900 high, 200 thick, hole
        /// 1600 × 1800 at 600, 525 projection, 200 side panels) placed on 标高 1 at the origin.</summary>
        static FamilyInstance BayWindow(AddinHost host)
            => Place(host, TGsGlobal.Application.FamilyLibDir + "/装配/预制凸窗/GS-预制凸窗.rfa", Mm(0, 0), host.All<Level>().OrderBy(l => l.Elevation).First());

        static FieldInfo BayField(string name) => typeof(TGraph).Assembly.GetType("PrivoNia.TEleSteelBayWindow").GetField(name);

        /// <summary>排布凸窗筋 with its default bar strings and drawings: 138 bars in the window (side panels: 20 Ø8 verticals, 32 Ø8
        /// stirrups, 8 anchors; bottom and top parts: 8 Ø10 upper and 8 Ø8 lower bars each, 24 distribution bars, 22 face bars),
        /// 4 lifting nuts on top of the side panels, and the form-work and rebar sheets.</summary>
        [Fact]
        public void SteelBayWindowArrangesTheWindowsBars()
        {
            var host = new AddinHost();
            FamilyInstance bay = BayWindow(host);
            Behind(host, "TEleSteelBayWindow", new Element[] { bay }, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Assert.Equal(138, host.All<Rebar>().Count(b => b.GetHostId() == bay.Id));
            Assert.Equal(new[] { 8, 10 }, host.All<Rebar>().Select(b => (int)System.Math.Round(b.LookupParameter("钢筋直径").AsDouble() * 304.8)).Distinct().OrderBy(d => d));
            Assert.Equal((8, 8, 20), (Bars(host, "1", 10), Bars(host, "6", 8), Bars(host, "8", 8)));
            Assert.All(host.All<FamilyInstance>().Where(f => f.Symbol.Name == "MJ2"), f => Assert.Equal(2900, ((LocationPoint)f.Location).Point.Z * 304.8, 0));
            Assert.Equal(4, Parts(host, "GS-临时支撑预埋螺母"));
            Assert.Equal(new[] { "预制凸窗模板图", "预制凸窗配筋图" }, host.All<ViewSheet>().Select(v => v.Name).OrderBy(n => n));
            Assert.NotEmpty(host.All<IndependentTag>());
        }

        /// <summary>Without the drawings, on the element or picked in plan 标高 1 by a point / window in metres (SingleProcess/RectProcess; the
        /// stand-in's body of the family is its B × H section round its point, L high). The bottom part's upper bars follow m_sUpSteelForBottom
        /// ("&amp;d@s" centred between the side panels, 0.1 clear each end; other text keeps Ø8 @200); no lifting part without a type name.</summary>
        [Theory]
        [InlineData("&10@200", "MJ2", null, 10, 8, 4)]
        [InlineData("&12@150", "MJ2", null, 12, 11, 4)]
        [InlineData("4&18", "MJ2", null, 8, 8, 4)]
        [InlineData("&10@200", "", null, 10, 8, 0)]
        [InlineData("&10@200", "MJ2", new[] { 0.05f, -1f }, 10, 8, 4)]
        [InlineData("&10@200", "MJ2", new[] { 5f, 5f }, 10, 0, 0)]
        [InlineData("&10@200", "MJ2", new[] { -1f, -2f, 1f, 2f }, 10, 8, 4)]
        public void BayWindowBarsFollowTheBarStringAndThePick(string up, string hanger, float[] pick, int diameter, int bars, int parts)
        {
            var host = new AddinHost();
            FamilyInstance bay = BayWindow(host);
            BayField("m_bAutoFormWorkDraw").SetValue(null, false);
            BayField("m_sUpSteelForBottom").SetValue(null, up);
            BayField("m_bHangerName").SetValue(null, hanger);
            try
            {
                Behind(host, "TEleSteelBayWindow", pick == null ? new Element[] { bay } : new Element[0]);
                if (pick != null)
                    InPlan(host, "TEleSteelBayWindow", pick, null, bay.Document.GetElement(bay.LevelId) as Level);
            }
            finally { BayField("m_bAutoFormWorkDraw").SetValue(null, true); BayField("m_sUpSteelForBottom").SetValue(null, "&10@200"); BayField("m_bHangerName").SetValue(null, "MJ2"); }
            Assert.Equal((bars, parts), (Bars(host, "1", diameter), Parts(host, "GS-临时支撑预埋螺母")));
        }

        /// <summary>A 150 mm sill (窗台板厚) makes the side panels' sill band (sill + 65 mm) one 200 interval with two end gaps: the side
        /// panels still get their bars, as many as with the 115 mm sill of the family.</summary>
        [Fact]
        public void BayWindowWithAThickerSillGetsItsSidePanelBars()
        {
            var host = new AddinHost();
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GS-预制凸窗.rfa");
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(TGsGlobal.Application.FamilyLibDir + "/装配/预制凸窗/GS-预制凸窗.rfa")
                .Replace("窗台板厚=Double:0.37729658792650916", "窗台板厚=Double:" + (0.15 / 0.3048).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            FamilyInstance bay = Place(host, file, Mm(0, 0), host.All<Level>().OrderBy(l => l.Elevation).First());
            BayField("m_bAutoFormWorkDraw").SetValue(null, false);
            try { Behind(host, "TEleSteelBayWindow", new Element[] { bay }); }
            finally { BayField("m_bAutoFormWorkDraw").SetValue(null, true); }
            Assert.Equal(20, Bars(host, "8", 8));
        }
    }
}
