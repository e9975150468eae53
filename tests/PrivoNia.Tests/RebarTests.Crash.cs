using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using PrivoNiaTools;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>Straight Ø20 bars (mark "1") in a new document, hosted by a wall.</summary>
        static List<Element> Bars(AddinHost host, params XYZ[][] bars)
        {
            RebarBarType type = host.All<RebarBarType>().First(b => b.Name == "20 HRB400");
            var list = new List<Element>();
            using (var t = new Transaction(host.Doc, "bars"))
            {
                t.Start();
                Wall w = Wall.Create(host.Doc, Line.CreateBound(Mm(0, 0), Mm(3000, 0)), host.All<WallType>().First().Id, host.All<Level>().First().Id, 3000 / 304.8, 0, false, true);
                foreach (XYZ[] p in bars)
                    list.Add(Rebar.CreateFromCurves(host.Doc, RebarStyle.Standard, type, null, null, w, XYZ.BasisZ, Enumerable.Range(0, p.Length - 1).Select(i => (Curve)Line.CreateBound(p[i], p[i + 1])).ToList(),
                        RebarHookOrientation.Left, RebarHookOrientation.Left, true, false));
                list.ForEach(r => r.LookupParameter("注释").Set("1"));
                t.Commit();
            }
            return list;
        }

        /// <summary>TEleCrashSteel's work behind the check. Behind cannot run it (ProcessFor3D reads the view through the m_commandData
        /// that BeforeSelect sets on its own instance), so this sets that and the warning/default overrides as BeforeSelect does.</summary>
        [Fact]
        public void CrashSteelColoursTheClashingBarsInThe3DView()
        {
            var host = new AddinHost();
            host.Doc.ActiveView = host.All<View3D>().First();
            List<Element> bars = Bars(host, new[] { Mm(0, 300, 500), Mm(1000, 300, 500) }, new[] { Mm(500, 0, 500), Mm(500, 600, 500) }, new[] { Mm(0, 900, 500), Mm(1000, 900, 500) });
            Type t = host.Addin.GetType("PrivoNia.TEleCrashSteel");
            BindingFlags st = BindingFlags.Static | BindingFlags.NonPublic, inst = BindingFlags.Instance | BindingFlags.NonPublic;
            Color red = RevitCommon.WinColorToRevitColor(System.Drawing.Color.Red);
            t.GetField("m_ogsLightColor", st).SetValue(null, new OverrideGraphicSettings().SetProjectionLineColor(red).SetCutLineColor(red));
            t.GetField("m_ogsDefaultDisplayColorBackup", st).SetValue(null, new OverrideGraphicSettings());
            t.GetMethod("SetDefaultDisplayColorBackup").Invoke(null, null);
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            InCommand(host, "TEleCrashSteel", cmd => { t.GetField("m_commandData", inst).SetValue(cmd, new ExternalCommandData(host.UiApp)); Call(cmd, "ProcessFor3D", bars); });
            bool[] isRed = bars.Select(b => RevitColor.RevitColorIsEqual(host.Doc.ActiveView.GetElementOverrides(b.Id).CutLineColor, RevitColor.RED)).ToArray();
            Assert.Equal(new[] { true, true, false }, isRed);
        }

        /// <summary>The L-shaped first bar clashes with the second on its first leg and with the third only on its second leg: all three are coloured.</summary>
        [Fact]
        public void CrashSteelColoursABarThatClashesALaterSegmentOfAFlaggedBar()
        {
            var host = new AddinHost();
            host.Doc.ActiveView = host.All<View3D>().First();
            List<Element> bars = Bars(host, new[] { Mm(0, 300, 500), Mm(1000, 300, 500), Mm(1000, 1300, 500) }, new[] { Mm(500, 0, 500), Mm(500, 600, 500) }, new[] { Mm(700, 800, 500), Mm(1300, 800, 500) });
            Type t = host.Addin.GetType("PrivoNia.TEleCrashSteel");
            BindingFlags st = BindingFlags.Static | BindingFlags.NonPublic;
            Color red = RevitCommon.WinColorToRevitColor(System.Drawing.Color.Red);
            t.GetField("m_ogsLightColor", st).SetValue(null, new OverrideGraphicSettings().SetProjectionLineColor(red).SetCutLineColor(red));
            t.GetField("m_ogsDefaultDisplayColorBackup", st).SetValue(null, new OverrideGraphicSettings());
            t.GetField("m_ogsDefaultDisplayColor", st).SetValue(null, null);
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            InCommand(host, "TEleCrashSteel", cmd => { t.GetField("m_commandData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(cmd, new ExternalCommandData(host.UiApp)); Call(cmd, "ProcessFor3D", bars); });
            Assert.All(bars, b => Assert.True(RevitColor.RevitColorIsEqual(host.Doc.ActiveView.GetElementOverrides(b.Id).CutLineColor, RevitColor.RED)));
        }

        /// <summary>TEleSteelSize from the ribbon: the picked "筋表" schedule is redrawn in the drafting view 钢筋加工尺寸表 with a sketch
        /// of each bar and its segment lengths.</summary>
        [Fact]
        public void SteelSizeDrawsTheRebarScheduleWithBarSketches()
        {
            var host = new AddinHost();
            Bars(host, new[] { Mm(0, 0, 500), Mm(1000, 0, 500), Mm(1000, 0, 1300) });
            host.Reopen();
            Assert.Equal(new[] { "柱钢筋表" }, RunSteelSize(host, "柱钢筋表", "钢筋明细"));
            ViewDrafting v = host.All<ViewDrafting>().Single(x => x.Name == "钢筋加工尺寸表");
            List<string> texts = host.All<TextNote>().Where(n => n.OwnerViewId == v.Id).Select(n => n.Text).ToList();
            Assert.Subset(new HashSet<string>(texts), new HashSet<string> { "注释", "1", "20 HRB400", "1800", "钢筋加工尺寸", "1000", "800" });
        }

        /// <summary>Without a schedule named "…筋表" the list is empty and 确定 leaves the document as it was.</summary>
        [Fact]
        public void SteelSizeWithoutARebarScheduleDrawsNothing()
        {
            var host = new AddinHost();
            Bars(host, new[] { Mm(0, 0, 500), Mm(1000, 0, 500) });
            Assert.Empty(RunSteelSize(host, "钢筋明细"));
            Assert.DoesNotContain(host.All<ViewDrafting>(), v => v.Name == "钢筋加工尺寸表");
        }

        /// <summary>Makes rebar schedules with the columns of the add-in's own bar tables, runs TEleSteelSize and clicks 确定 on the first
        /// listed schedule; returns the listed names.</summary>
        static List<string> RunSteelSize(AddinHost host, params string[] schedules)
        {
            using (var t = new Transaction(host.Doc, "schedule"))
            {
                t.Start();
                foreach (string name in schedules)
                {
                    ViewSchedule s = ViewSchedule.CreateSchedule(host.Doc, new ElementId(BuiltInCategory.OST_Rebar), ElementId.InvalidElementId);
                    s.Name = name;
                    foreach (string f in new[] { "注释", "类型", "钢筋直径", "钢筋长度", "数量" })
                        s.Definition.AddField(s.Definition.GetSchedulableFields().First(x => x.GetName(host.Doc) == f));
                }
                t.Commit();
            }
            List<string> listed = null;
            host.Answer<FormSteelSize>(f => { listed = f.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToList(); f.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "确定").PerformClick(); });
            Assert.Equal(Result.Succeeded, host.Run("TEleSteelSize"));
            return listed;
        }
    }
}
