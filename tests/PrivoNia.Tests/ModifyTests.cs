using System;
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
    /// <summary>Modifying, deleting, copying storeys, member properties (area D).</summary>
    public class ModifyTests
    {
        static readonly string s_lib = Path.Combine(Path.GetDirectoryName(typeof(ModifyTests).Assembly.Location), "FamilyLib");

        /// <summary>Storey 标高 1-标高 2, its plan active (200-wide column at (6000,3000), beam (0,9000)-(6000,9000)): a wall (0,0)-(6000,0), a 400x400 column at (0,3000), a beam (0,6000)-(6000,6000), a floor (0,0)-(6000,6000).</summary>
        static AddinHost Model(out Wall wall, out FamilyInstance col, out FamilyInstance beam, out Floor floor)
        {
            var host = new AddinHost();
            Document doc = host.Doc;
            Level l1 = host.All<Level>().First(l => l.Name == "标高 1"), l2 = host.All<Level>().First(l => l.Name == "标高 2");
            using (var t = new Transaction(doc, "model"))
            {
                t.Start();
                wall = Wall.Create(doc, Line.CreateBound(Mm(0, 0), Mm(6000, 0)), host.All<WallType>().First().Id, l1.Id, 3000 / 304.8, 0, false, true);
                wall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(1);
                wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(l2.Id);
                FamilySymbol[] c = Symbols(doc, "柱\\混凝土\\GS-矩形柱-混凝土.rfa"), b = Symbols(doc, "框架\\混凝土\\GS-矩形框架-混凝土.rfa");
                col = doc.Create.NewFamilyInstance(Mm(0, 3000), c[0], l1, StructuralType.Column);
                doc.Create.NewFamilyInstance(Mm(6000, 3000), c[1], l1, StructuralType.Column).get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(l2.Id);
                col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(l2.Id);
                beam = doc.Create.NewFamilyInstance(Line.CreateBound(Mm(0, 6000, 3000), Mm(6000, 6000, 3000)), b[0], l2, StructuralType.Beam);
                doc.Create.NewFamilyInstance(Line.CreateBound(Mm(0, 9000, 3000), Mm(6000, 9000, 3000)), b[1], l2, StructuralType.Beam);
                var profile = new CurveArray();
                XYZ[] p = { Mm(0, 0, 3000), Mm(6000, 0, 3000), Mm(6000, 6000, 3000), Mm(0, 6000, 3000) };
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
                floor = doc.Create.NewSlab(profile, l2, null, 0, true);
                t.Commit();
            }
            doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == "标高 2");
            return host;
        }

        /// <summary>The family's own type and a 200-wide copy (the add-in drops types no member uses).</summary>
        static FamilySymbol[] Symbols(Document doc, string file)
        {
            doc.LoadFamily(Path.Combine(s_lib, file), out Family f);
            var s = (FamilySymbol)doc.GetElement(f.GetFamilySymbolIds().First());
            var s2 = (FamilySymbol)s.Duplicate("200x" + s.Name.Split('x')[1]);
            s2.LookupParameter("b").Set(200 / 304.8);
            return new[] { s, s2 };
        }

        [Fact]
        public void ModColChangesTheColumnType()
        {
            var host = Model(out _, out FamilyInstance col, out _, out _);
            Assert.Equal(Result.Succeeded, host.Run("TEleModCol", new PickedBox(Mm(-200, 2800), Mm(200, 3200))));
            Assert.Equal("", string.Join("|", host.Shown));
            Assert.Equal("200x400", col.Symbol.Name);
        }

        [Fact]
        public void SaveModel()
        {
            var host = Model(out _, out _, out _, out _);
            host.Doc.SaveAs("/tmp/modify-model.rvt");
        }
    }
}
