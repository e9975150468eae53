using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;

namespace PrivoNia.Tests
{
    public class LoadsTests
    {
        // Revit's main window, owner of the modeless parameter windows (Mono's Form.Show needs a real one).
        static System.Windows.Forms.Form s_main;

        static AddinHost Host()
        {
            var host = new AddinHost();
            host.Doc.ActiveView = host.All<View>().First(v => v.Name == "标高 2");
            if (s_main == null) s_main = new System.Windows.Forms.Form();
            TGsGlobal.Application.MdiClientWindowHandle = new TWindowHandle(s_main.Handle);
            return host;
        }

        static Level Level(AddinHost host, string name) => host.All<Level>().Single(l => l.Name == name);

        static FamilyInstance Beam(AddinHost host, double x1, double y1, double x2, double y2)
        {
            using (var t = new Transaction(host.Doc, "beam"))
            {
                t.Start();
                host.Doc.LoadFamily(Path.Combine(TGsGlobal.Application.FamilyLibDir, @"框架\混凝土\GS-矩形框架-混凝土.rfa"), out Family fam);
                var sym = (FamilySymbol)host.Doc.GetElement(fam.GetFamilySymbolIds().First());
                Level lv = Level(host, "标高 2");
                var b = host.Doc.Create.NewFamilyInstance(Line.CreateBound(AddinHost.Mm(x1, y1, lv.Elevation * 304.8), AddinHost.Mm(x2, y2, lv.Elevation * 304.8)), sym, lv, StructuralType.Beam);
                t.Commit();
                return b;
            }
        }

        static PickedBox Box(double x1, double y1, double x2, double y2) => new PickedBox(AddinHost.Mm(x1, y1), AddinHost.Mm(x2, y2));

        static string Loads(Element e) => string.Join(",", Enumerable.Range(1, 9).Select(i => e.LookupParameter("荷载" + i)?.AsString()).Where(s => !string.IsNullOrEmpty(s)));

        [Fact]
        public void BeamLoadPutsTheTableLoadOnThePickedBeam()
        {
            var host = Host();
            FamilyInstance beam = Beam(host, 0, 0, 6000, 0);
            TGsGlobal.AddLoadToLoadList(0, "均布力", "恒q10");
            Assert.Equal(Result.Succeeded, host.Run("TEleBeamLoad", Box(-100, -100, 6100, 100)));
            Assert.Equal("恒q10", Loads(beam));
        }
    }
}
