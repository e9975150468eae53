using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>A 3 m × 4 m slab on 标高 2 beside the precast model, split by TElePartSlab (a window in plan 标高 2) into two GS-叠合底板 panels.</summary>
        static AddinHost SlabPanels()
        {
            AddinHost host = PrecastModel.Build();
            using (var t = new Transaction(host.Doc, "slab"))
            {
                t.Start();
                var profile = new CurveArray();
                XYZ[] q = { Mm(10000, 0, 3000), Mm(13000, 0, 3000), Mm(13000, 4000, 3000), Mm(10000, 4000, 3000) };
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(q[i], q[(i + 1) % 4]));
                host.Doc.Create.NewSlab(profile, host.All<Level>().First(l => l.Name == "标高 2"), null, 0, true);
                t.Commit();
            }
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            Assert.Equal(Result.Succeeded, host.Run("TElePartSlab", new Autodesk.Revit.UI.Selection.PickedBox(Mm(9000, -1000), Mm(14000, 5000))));
            return host;
        }

        static List<Element> Panels(AddinHost host) => host.All<FamilyInstance>().Where(f => f.Symbol.Family.Name.Contains("叠合底板")).Cast<Element>().ToList();

        [Fact]
        public void SteelSlabReinforcesTheCompositePanels()
        {
            AddinHost host = SlabPanels();
            List<Element> panels = Panels(host);
            Assert.Equal(2, panels.Count);
            typeof(TGraph).Assembly.GetType("PrivoNia.TEleSteelSlab").GetField("m_bAutoFormWorkDraw").SetValue(null, System.Environment.GetEnvironmentVariable("RSLAB_NOFW") == null);
            Behind(host, "TEleSteelSlab", panels, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Rebar[] bars = host.All<Rebar>().ToArray();
            foreach (var g in bars.GroupBy(b => b.Name + " host " + b.GetHostId().IntegerValue + " " + b.LookupParameter("注释")?.AsString())) System.Console.WriteLine(g.Key + " x" + g.Count());
            Assert.NotEmpty(bars);
        }
    }
}
