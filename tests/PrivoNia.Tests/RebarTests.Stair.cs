using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>No command makes a precast stair: a GS-预制楼梯 family (stand-in file) with 10 steps, 1.2 m wide, 1.6 m high,
        /// 3.14 m long, 200 mm landings 400 mm long, is placed on 标高 1.</summary>
        static FamilyInstance Stair(AddinHost host)
        {
            string file = Path.Combine(Path.GetTempPath(), "GS-预制楼梯.rfa"), p = "\t";
            foreach (var kv in new[] { ("梯段板宽", 1200), ("楼梯高", 1600), ("水平投影长", 3140), ("梯段板厚", 120), ("起始板厚", 200), ("起始板宽", 1200),
                ("起始板长", 400), ("终止板厚", 200), ("终止板宽", 1200), ("终止板长", 400) })
                p += kv.Item1 + "=Double:" + (kv.Item2 / 304.8).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\t";
            File.WriteAllLines(file, new[] { "# RevitAPI stand-in document 1", "ACTIVEVIEW\t-1",
                "1\tAutodesk.Revit.DB.Family\t\tGS-预制楼梯\t-1\t-1\t-1\t-1\t-\t-2000104",
                "2\tAutodesk.Revit.DB.FamilySymbol\t-2000104\tGS-预制楼梯\t-1\t-1\t-1\t-1\t-\t1" + p + "踏步数=Integer:10" });
            using (var t = new Transaction(host.Doc, "stair"))
            {
                t.Start();
                host.Doc.LoadFamily(file, out Family f);
                var s = (FamilySymbol)host.Doc.GetElement(f.GetFamilySymbolIds().First());
                s.Activate();
                FamilyInstance fi = host.Doc.Create.NewFamilyInstance(Mm(0, 0), s, host.All<Level>().OrderBy(l => l.Elevation).First(), StructuralType.NonStructural);
                t.Commit();
                return fi;
            }
        }

        [Fact]
        public void SteelStairArrangesTheStairsBars()
        {
            var host = new AddinHost();
            FamilyInstance stair = Stair(host);
            Behind(host, "TEleSteelStair", new Element[] { stair }, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Rebar[] bars = host.All<Rebar>().ToArray();
            Assert.NotEmpty(bars);
        }
    }
}
