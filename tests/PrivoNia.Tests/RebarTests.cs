using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>Runs a rebar command from just behind its purchase check: what its BeforeSelect does after the check
        /// (cover zeroed, the tag families, the rebar shared parameters), then its
        /// ProcessFor3D on the elements, in one transaction, with the dialogs it opens answered.</summary>
        internal static void Behind(AddinHost host, string command, IList<Element> elements, params BuiltInCategory[] tags)
        {
            TGraphGroup gg = TGsGlobal.States.GraphGroup;
            gg.m_commandData = new ExternalCommandData(host.UiApp);
            gg.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            InCommand(host, command, cmd =>
            {
                gg.ZeroConcreteProtect(host.Doc);
                foreach (BuiltInCategory c in tags)
                    gg.GetTagFamilySymbol(c, @"\装配", c == BuiltInCategory.OST_RebarTags ? "GS-钢筋编号" : "GS-多类别类型名称标记", null);
                gg.AddRebarShareParams();
                Call(cmd, "ProcessFor3D", elements);
            });
        }

        /// <summary>The command's plan-view path behind the check: a point {x, y} (SingleProcess) or a window {x1, y1, x2, y2}
        /// (RectProcess), in metres, between the two levels.</summary>
        internal static void InPlan(AddinHost host, string command, float[] pick, Level down, Level up, bool cross = false) =>
            InCommand(host, command, cmd => Call(cmd, pick.Length > 2 ? "RectProcess" : "SingleProcess",
                pick.Cast<object>().Concat(new object[] { down, up }).Concat(pick.Length > 2 ? new object[] { cross } : new object[0]).ToArray()));

        /// <summary>Runs the work on a new instance of the command in the add-in's shared transaction, with the dialogs it opens answered.</summary>
        internal static void InCommand(AddinHost host, string command, System.Action<object> work) => host.Answering(() =>
        {
            object cmd = host.Addin.CreateInstance("PrivoNia." + command, false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
            TGsGlobal.States.m_ptransAction = new Transaction(host.Doc);
            TGsGlobal.States.Start(command, false);
            try
            {
                work(cmd);
                TGsGlobal.States.m_ptransAction.Commit();
            }
            finally { TGsGlobal.States.m_ptransAction = null; }
        });

        static object Call(object cmd, string method, params object[] args) => cmd.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cmd, args);

        /// <summary>Loads the family file and places its first type at the point on the level.</summary>
        static FamilyInstance Place(AddinHost host, string file, XYZ at, Level level)
        {
            using (var t = new Transaction(host.Doc, "place"))
            {
                t.Start();
                host.Doc.LoadFamily(file, out Family f);
                FamilyInstance fi = host.Doc.Create.NewFamilyInstance(at, (FamilySymbol)host.Doc.GetElement(f.GetFamilySymbolIds().First()), level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                t.Commit();
                return fi;
            }
        }

        /// <summary>The section below the right opening of a two-opening precast wall, sills 800 left and 1000 right: its side
        /// chain divides the 900 between its 60 and 40 end pieces at 300, the spacing of its own sill of 0.89 m or more.</summary>
        [Fact]
        public void TwoHoleWallsRightSillSectionSpacesItsBarsByItsOwnSill()
        {
            var host = new AddinHost();
            var size = new (string, double)[] { ("L", 6000), ("H", 2900), ("DL1", 600), ("DH1", 800), ("L1", 1500), ("H1", 1500), ("DL2", 3300), ("DH2", 1000), ("L2", 1500), ("H2", 1300) };
            string family = File.ReadAllText(TGsGlobal.Application.FamilyLibDir + "/装配/预制墙/GS-无洞口预制墙内墙板.rfa").Replace("GS-无洞口预制墙内墙板", "GS-洞2预制墙");
            File.WriteAllText("GS-洞2预制墙.rfa", System.Text.RegularExpressions.Regex.Replace(family, "\tL=.*",
                string.Concat(size.Select(p => "\t" + p.Item1 + "=Double:" + (p.Item2 / 304.8).ToString("R", CultureInfo.InvariantCulture)))));
            FamilyInstance wall = Place(host, Path.GetFullPath("GS-洞2预制墙.rfa"), XYZ.Zero, host.All<Level>().OrderBy(l => l.Elevation).First());
            TGraphGroup gg = TGsGlobal.States.GraphGroup;
            gg.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            InCommand(host, "TEleSteelWall", cmd => Assert.True(gg.DrawWallDownWindowSectForTwoHole(wall, 2, false)));
            ViewSection section = host.All<ViewSection>().Single();
            // the chain's extension lines lie outside the wall's face (y below -100 mm), each at one of its ticks
            IEnumerable<double> ticks = host.All<DetailLine>().Where(l => l.OwnerViewId == section.Id && l.GeometryCurve.GetEndPoint(0).Y * 304.8 < -120)
                .Select(l => System.Math.Round(l.GeometryCurve.GetEndPoint(0).Z * 304.8)).Distinct().OrderBy(z => z);
            Assert.Equal(new double[] { 0, 60, 360, 660, 960, 1000 }, ticks);
        }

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
