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
        static AddinHost Host()
        {
            var host = new AddinHost();
            host.Doc.ActiveView = host.All<View>().First(v => v.Name == "标高 2");
            return host;
        }

        static Level Level(AddinHost host, string name) => host.All<Level>().Single(l => l.Name == name);

        static FamilySymbol Symbol(AddinHost host, string file)
        {
            host.Doc.LoadFamily(Path.Combine(TGsGlobal.Application.FamilyLibDir, file), out Family fam);
            var sym = (FamilySymbol)host.Doc.GetElement(fam.GetFamilySymbolIds().First());
            sym.Activate();
            return sym;
        }

        /// <summary>Storey 标高 1 - 标高 2 (view 标高 2): a column at (0,0), a beam (0,0)-(6000,0), a concrete wall
        /// (6000,0)-(6000,4000), a brick wall (0,4000)-(6000,4000) and a slab over (0,0)-(6000,4000).</summary>
        static Element[] Model(AddinHost host)
        {
            Level l1 = Level(host, "标高 1"), l2 = Level(host, "标高 2");
            using (var t = new Transaction(host.Doc, "model"))
            {
                t.Start();
                var col = host.Doc.Create.NewFamilyInstance(AddinHost.Mm(0, 0, l1.Elevation * 304.8), Symbol(host, @"柱\混凝土\GS-矩形柱-混凝土.rfa"), l1, StructuralType.Column);
                col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(l2.Id);
                var beam = host.Doc.Create.NewFamilyInstance(Line.CreateBound(AddinHost.Mm(0, 0, l2.Elevation * 304.8), AddinHost.Mm(6000, 0, l2.Elevation * 304.8)),
                    Symbol(host, @"框架\混凝土\GS-矩形框架-混凝土.rfa"), l2, StructuralType.Beam);
                WallType wt = host.All<WallType>().First();
                Wall Wall(XYZ a, XYZ b, WallType type)
                {
                    Wall w = Autodesk.Revit.DB.Wall.Create(host.Doc, Line.CreateBound(a, b), type.Id, l1.Id, l2.Elevation - l1.Elevation, 0, false, true);
                    w.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(l2.Id);
                    return w;
                }
                Wall wall = Wall(AddinHost.Mm(6000, 0), AddinHost.Mm(6000, 4000), wt);
                Wall brick = Wall(AddinHost.Mm(0, 4000), AddinHost.Mm(6000, 4000), (WallType)wt.Duplicate("200砖墙"));
                var profile = new CurveArray();
                var pts = new[] { AddinHost.Mm(0, 0), AddinHost.Mm(6000, 0), AddinHost.Mm(6000, 4000), AddinHost.Mm(0, 4000) };
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(pts[i], pts[(i + 1) % 4]));
                Floor slab = host.Doc.Create.NewSlab(profile, l2, null, 0, true);
                t.Commit();
                return new Element[] { col, beam, wall, brick, slab };
            }
        }

        static PickedBox Box(double x1, double y1, double x2, double y2) => new PickedBox(AddinHost.Mm(x1, y1), AddinHost.Mm(x2, y2));

        static string Loads(Element e) => string.Join(",", Enumerable.Range(1, 9).Select(i => e.LookupParameter("荷载" + i)?.AsString()).Where(s => !string.IsNullOrEmpty(s)));

        [Theory]
        [InlineData("TEleBeamLoad", 0, 1, "恒q10")]
        [InlineData("TEleColLoad", 1, 0, "活总体XQ20L1500")]
        [InlineData("TEleWallLoad", 2, 2, "恒q5边号3")]
        [InlineData("TEleBrickLoad", 4, 3, "恒q7")]
        [InlineData("TEleSlabLoad", 3, 4, "活q2.5")]
        public void MemberLoadCommandPutsTheTableLoadOnTheWindowedMemberOnly(string command, int table, int member, string load)
        {
            var host = Host();
            Element[] model = Model(host);
            TGsGlobal.AddLoadToLoadList(table, "x", load);
            Assert.Equal(Result.Succeeded, host.Run(command, Box(-500, -500, 6500, 4500)));
            Assert.Equal(model.Select((e, i) => i == member ? load : ""), model.Select(Loads));
        }
    }
}
