using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    public class ExchangeTests
    {
        // The GS project chosen in GS: MONO_IOMAP=all opens c:\renvevel\renvevel.pat as <working folder>/c:/renvevel/renvevel.pat (File.Exists does not map it)
        internal static string Prj(string prj)
        {
            Directory.CreateDirectory("c:/renvevel");
            Directory.CreateDirectory("C:/renvevel");
            prj = Path.GetFullPath(prj);
            File.AppendAllText(prj, "");
            File.WriteAllText("c:/renvevel/renvevel.pat", prj, Encoding.Default);
            return prj;
        }

        /// <summary>Clicks the button; the dialogs that the click opens (MessageBoxes) are cancelled and their texts kept in Shown, the first after first answers it.</summary>
        internal static readonly List<string> Shown = new List<string>();
        internal static void Click(Form f, string button, Action<Form> first = null) => Click(f, ((System.Windows.Forms.Button)f.Controls.Find(button, true)[0]), first);
        internal static void Click(Form f, System.Windows.Forms.Button button, Action<Form> first = null)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d != f && d.Visible && d.Modal).ToList())
                {
                    Shown.Add(d.GetType().Name + ":" + d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(d));
                    Action<Form> answer = first;
                    first = null;
                    answer?.Invoke(d);
                    d.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { button.PerformClick(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        static FamilySymbol Symbol(Document doc, string file)
        {
            doc.LoadFamily(Path.Combine(Path.GetDirectoryName(typeof(ExchangeTests).Assembly.Location), "FamilyLib", file), out Family fam);
            return (FamilySymbol)doc.GetElement(fam.GetFamilySymbolIds().First());
        }

        /// <summary>4 columns and 4 beams round a 6000x4000 bay, 2 walls on its long sides and the floor over it, storey 标高 1.</summary>
        internal static void Model(Document doc)
        {
            var t = new Transaction(doc, "model"); t.Start();
            Level[] lv = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToArray();
            FamilySymbol col = Symbol(doc, @"柱/混凝土/GS-矩形柱-混凝土.rfa"), beam = Symbol(doc, @"框架/混凝土/GS-矩形框架-混凝土.rfa");
            XYZ[] p = { AddinHost.Mm(0, 0), AddinHost.Mm(6000, 0), AddinHost.Mm(6000, 4000), AddinHost.Mm(0, 4000) };
            var profile = new CurveArray();
            for (int i = 0; i < 4; i++)
            {
                FamilyInstance c = doc.Create.NewFamilyInstance(p[i], col, lv[0], StructuralType.Column);
                c.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(lv[1].Id);
                XYZ a = p[i] + XYZ.BasisZ * lv[1].Elevation, b = p[(i + 1) % 4] + XYZ.BasisZ * lv[1].Elevation;
                doc.Create.NewFamilyInstance(Line.CreateBound(a, b), beam, lv[1], StructuralType.Beam);
                profile.Append(Line.CreateBound(a, b));
                if (i % 2 == 0)
                    Wall.Create(doc, Line.CreateBound(p[i], p[i + 1]), new FilteredElementCollector(doc).OfClass(typeof(WallType)).First().Id,
                        lv[0].Id, lv[1].Elevation, 0, false, true).get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(lv[1].Id);
            }
            doc.Create.NewSlab(profile, lv[1], null, 0, true);
            t.Commit();
        }

        internal static string Export(AddinHost host, string command = "TEleGssapOut")
        {
            string prj = Prj("model.prj");
            Model(host.Doc);
            host.Answer<FormWriteRENVEVEL>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, host.Run(command));
            return prj;
        }

        // TEleFromDWG and TEleFromETABS hide Execute with new, so Revit runs the GS import of their base
        [Theory]
        [InlineData("Command_WriteToRevit")]
        [InlineData("TEleFromDWG")]
        [InlineData("TEleFromETABS")]
        public void GssapOutThenImportGivesTheModelBack(string import)
        {
            string prj = Export(new AddinHost());
            Assert.Equal(prj, File.ReadAllText("c:/renvevel/renvevel.pat"));
            TGsGlobal.States.m_pLayerInformHead = null; // a new session: no command has filled the storey list
            var back = new AddinHost();
            Environment.CurrentDirectory = Path.GetDirectoryName(prj);
            FormReadRENVEVEL shown = null;
            back.Answer<FormReadRENVEVEL>(f => Click(shown = f, "btn_OK"));
            Assert.Equal(Result.Succeeded, back.Run(import));
            Assert.True(shown.IsDisposed);   // not left to its finalizer, which runs at exit
            Assert.Equal(4, back.All<FamilyInstance>().Count(i => i.StructuralType == StructuralType.Column));
            Assert.Equal(4, back.All<FamilyInstance>().Count(i => i.StructuralType == StructuralType.Beam));
            Assert.Equal(2, back.All<Wall>().Count());
            Assert.Equal("GS-楼板-150", back.All<Floor>().Single().FloorType.Name);   // the slab's core thickness went out
        }

        // Standard storeys numbered 1, 1, 3 (the storey table takes any number up to the storey count; none is 2): the export runs
        [Fact]
        public void GssapOutTakesStandardStoreyNumbersWithAGap()
        {
            var host = new AddinHost();
            var t = new Transaction(host.Doc, "标高"); t.Start();
            Level.Create(host.Doc, 6000 / 304.8).Name = "标高 3";
            t.Commit();
            Export(host);   // the storeys get their numbers, all 1
            t = new Transaction(host.Doc, "标准层号"); t.Start();
            host.All<Level>().Single(l => l.Name == "标高 3").LookupParameter("标准层号").Set("3");
            t.Commit();
            host.Answer<FormWriteRENVEVEL>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, host.Run("TEleGssapOut"));
        }

        // The same export with the engine's mode in the hand-off file while its programs run; the file is left with the path alone
        [Theory]
        [InlineData("TEleCalc")]
        [InlineData("TEleYjkOut")]
        [InlineData("TEleShenTuOut")]
        public void ExportsWriteTheModelForTheEngine(string command)
        {
            string prj = Export(new AddinHost(), command);
            Assert.Equal(prj, File.ReadAllText("c:/renvevel/renvevel.pat"));
            Assert.True(new FileInfo("model.gsd").Length > 0);
        }

        [Fact]
        public void PfSteelRunsTheEngineProgram() => Assert.Equal(Result.Succeeded, new AddinHost().Run("TElePfSteel"));

        [Fact]
        public void WebGLOutWritesThePageBesideTheProject()
        {
            var host = new AddinHost();
            string prj = Prj("model.prj");
            Model(host.Doc);
            var t = new Transaction(host.Doc, "预制柱"); t.Start();   // a precast column, placed as the precast commands place it: its solids sit in its instance geometry
            host.Doc.Create.NewFamilyInstance(AddinHost.Mm(3000, 2000), Symbol(host.Doc, @"装配/预制柱/GS-预制柱.rfa"), host.All<Level>().OrderBy(l => l.Elevation).First(), StructuralType.NonStructural);
            t.Commit();
            Assert.Equal(Result.Succeeded, host.Run("TEleWebGLOut"));
            string html = Directory.GetFiles(Path.GetDirectoryName(prj), "*.html").Single();
            Assert.Contains("THREE.", File.ReadAllText(html));
            Assert.DoesNotMatch(@"new THREE\.Geometry\(\);\s*g\.computeFaceNormals", File.ReadAllText(html));   // no member without its mesh
        }

        [Fact]
        public void ThbCommandShowsTheDocument()
        {
            var host = new AddinHost();
            host.Answer<FormThbCommand>(f => f.DialogResult = DialogResult.OK);
            Assert.Equal(Result.Succeeded, host.Run("THBCommand"));
            Assert.Contains(host.Shown, s => s.StartsWith("FormThbCommand:"));
        }
    

        [Fact]
        public void TunnelExportWritesTheModelForTheEngine()
        {
            var host = new AddinHost();
            Prj("tunnel.prj");
            Model(host.Doc);
            host.Reopen();
            host.Answer<FormWriteRENVEVELTunnel>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, host.Run("Command_ReadFromRevitForTunnel"));
            string gsd = System.Text.Encoding.UTF8.GetString(File.ReadAllBytes("tunnel.gsd"));
            Assert.Contains("墙", gsd);   // the walls and the slab of the storey go to the engine
            Assert.Contains("板", gsd);
        }

        // A slab set 非抗震 and numbered with its panels laid 竖放 (the default) goes to the engine and comes back so,
        // not 同总体信息 and 横放
        [Fact]
        public void TunnelExportThenImportKeepsTheSlabsSeismicGradeAndPanelsDirection()
        {
            var host = new AddinHost();
            string prj = Prj("tunnel.prj");
            Model(host.Doc);
            host.Run("TEleAxisNo");
            var t = new Transaction(host.Doc, "params"); t.Start();
            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            host.All<Floor>().Single().LookupParameter("抗震等级").Set("非抗震");
            t.Commit();
            host.Reopen();
            host.Doc.ActiveView = host.All<Autodesk.Revit.DB.View>().First(v => v.Name == "{三维}");
            Assert.Equal(Result.Succeeded, host.Run("TEleModSlabDB", host.All<Floor>().Single().Id));
            host.Answer<FormWriteRENVEVELTunnel>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, host.Run("Command_ReadFromRevitForTunnel"));
            TGsGlobal.States.m_pLayerInformHead = null;
            var back = new AddinHost();
            Environment.CurrentDirectory = Path.GetDirectoryName(prj);
            back.Answer<FormReadRENVEVEL>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, back.Run("Command_WriteToRevit"));
            Assert.Equal("非抗震", back.All<Floor>().Single().LookupParameter("抗震等级").AsString());
            Assert.Equal("竖放", back.All<Floor>().Single().LookupParameter("叠合底板放置方向").AsString());
        }

        // An arc beam of a family that names no section comes first: the beams after it still go to the engine
        [Fact]
        public void TunnelExportGoesOnPastAnArcBeamOfNoSection()
        {
            var host = new AddinHost();
            Prj("tunnel.prj");
            var t = new Transaction(host.Doc, "arc"); t.Start();
            Level lv = host.All<Level>().OrderBy(l => l.Elevation).Last();
            host.Doc.Create.NewFamilyInstance(Arc.Create(AddinHost.Mm(3000, 4000) + XYZ.BasisZ * lv.Elevation, 2000 / 304.8, 0, Math.PI, XYZ.BasisX, XYZ.BasisY),
                Symbol(host.Doc, @"钢结构/框架/型钢/GS-热轧角钢框架.rfa"), lv, StructuralType.Beam);
            t.Commit();
            Model(host.Doc);
            host.Reopen();
            host.Answer<FormWriteRENVEVELTunnel>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, host.Run("Command_ReadFromRevitForTunnel"));
            Assert.Contains("梁", System.Text.Encoding.UTF8.GetString(File.ReadAllBytes("tunnel.gsd")));
        }

        /// <summary>Binds the text parameter 结构标识, the tunnel storey of a floor, to the floors and sets it on them, the lowest first; then the export, which returns the storeys its dialog lists.</summary>
        static string[] TunnelStoreys(AddinHost host, params string[] names)
        {
            host.App.SharedParametersFilename = Path.GetFullPath("storeys.txt");
            File.WriteAllText(host.App.SharedParametersFilename, "");
            var cats = new CategorySet();
            cats.Insert(host.Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors));
            var t = new Transaction(host.Doc, "storeys"); t.Start();
            host.Doc.ParameterBindings.Insert(host.App.OpenSharedParameterFile().Groups.Create("管廊").Definitions.Create(new ExternalDefinitionCreationOptions("结构标识", ParameterType.Text)), new InstanceBinding(cats));
            Floor[] floors = host.All<Floor>().OrderBy(f => f.get_BoundingBox(null).Min.Z).ToArray();
            for (int i = 0; i < names.Length; i++)
                floors[i].LookupParameter("结构标识").Set(names[i]);
            t.Commit();
            host.Reopen();
            string[] storeys = null;
            host.Answer<FormWriteRENVEVELTunnel>(f => { storeys = f.m_LayerInfos.Select(l => l.sLayerName).ToArray(); Click(f, "btn_OK"); });
            Assert.Equal(Result.Succeeded, host.Run("Command_ReadFromRevitForTunnel"));
            return storeys;
        }

        // The storeys are those the floors name, though the floors have no MaterialID
        [Fact]
        public void TunnelExportTakesTheStoreysTheFloorsName()
        {
            var host = new AddinHost();
            Prj("tunnel.prj");
            Model(host.Doc);
            Assert.Equal(new[] { "1" }, TunnelStoreys(host, "1"));
        }

        // A storey named with a minus sign is a basement, below storey 1
        [Fact]
        public void TunnelExportPutsTheBasementFirst()
        {
            var host = new AddinHost();
            Prj("tunnel.prj");
            Model(host.Doc);
            var profile = new CurveArray();
            XYZ[] p = { AddinHost.Mm(0, 0), AddinHost.Mm(6000, 0), AddinHost.Mm(6000, 4000), AddinHost.Mm(0, 4000) };
            for (int i = 0; i < 4; i++)
                profile.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            var t = new Transaction(host.Doc, "basement"); t.Start();
            host.Doc.Create.NewSlab(profile, host.All<Level>().OrderBy(l => l.Elevation).First(), null, 0, true);
            t.Commit();
            Assert.Equal(new[] { "-1", "1" }, TunnelStoreys(host, "-1", "1"));
        }

        // A model of no floor and no wall: the export goes on with the extents it holds
        [Fact]
        public void TunnelExportOfNoFloorOrWall()
        {
            var host = new AddinHost();
            Prj("tunnel.prj");
            host.Answer<FormWriteRENVEVELTunnel>(f => Click(f, "btn_OK"));
            Assert.Equal(Result.Succeeded, host.Run("Command_ReadFromRevitForTunnel"));
        }

        // The Z extents are saved and restored with the X and Y extents
        [Fact]
        public void TunnelSettingsKeepTheZExtents()
        {
            var saved = new TunnelExportGsModelParameter { Z_Minsize = -5, Z_Maxsize = 12 };
            var restored = new TunnelExportGsModelParameter();
            restored.LoadData(saved.SaveData());
            Assert.Equal(new[] { -5f, 12f }, new[] { restored.Z_Minsize, restored.Z_Maxsize });
        }

        // One key: the GS project in the other program's folder goes into the hand-off file with the mode while sscad runs, then the GS import runs
        [Fact]
        public void FromPkpmRunsTheEngineThenTheImport()
        {
            Shown.Clear();
            var host = new AddinHost();
            Directory.CreateDirectory("pk");
            File.WriteAllText("pk/a.jws", "");
            host.Answer<FormReadPKPM>(f =>
            {
                TextBox[] t = f.Controls.OfType<TextBox>().ToArray();
                t[0].Text = Path.GetFullPath("pk");
                t[1].Text = "gs";
                Click(f, f.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "一键导入Revit"), r => Click(Assert.IsType<FormReadRENVEVEL>(r), "btn_OK"));
            });
            Directory.CreateDirectory("c:/renvevel");
            Assert.Equal(Result.Succeeded, host.Run("TEleFromPKPM"));
            Assert.Equal(Path.GetFullPath("pk") + "\\gs.prj\r\n\r\n", File.ReadAllText("c:/renvevel/renvevel.pat"));
            Assert.EndsWith(":模型转换完成！", Shown.Last()); // the import runs to its end on the GS project that sscad made
        }

        [Fact]
        public void FromYjkRunsTheEngineThenTheImport()
        {
            Shown.Clear();
            var host = new AddinHost();
            Directory.CreateDirectory("yjk");
            File.WriteAllText("yjk/a.yjk", "");
            host.Answer<FormReadYJK>(f =>
            {
                f.Controls.Find("cmbPkpm", true)[0].Text = Path.GetFullPath("yjk");
                f.Controls.Find("tbxGsPrj", true)[0].Text = "gs";
                Click(f, "btnOneKeytoRevit", r => Click(Assert.IsType<FormReadRENVEVEL>(r), "btn_OK"));
            });
            Directory.CreateDirectory("c:/renvevel");
            Assert.Equal(Result.Succeeded, host.Run("TEleFromYJK"));
            Assert.Equal(Path.GetFullPath("yjk") + "\\gs.prj\r\n\r\n", File.ReadAllText("c:/renvevel/renvevel.pat"));
            Assert.EndsWith(":模型转换完成！", Shown.Last()); // the import runs to its end on the GS project that sscad made
        }
    }
}
