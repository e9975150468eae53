/*
 * Builds a small one-storey Revit model of columns, beams, a wall and a slab, then drives the
 * add-in's precast commands through AddinHost and checks the parts, dialogs, reports and tags they
 * leave behind. PrecastModel.Build loads the precast families before placing the structural
 * members in one transaction, then sets the active view. Split, Panels and Press add command runs
 * and dialog answers on top of that model. Some tests set the add-in's static command fields by
 * reflection and reset them after the run, because those fields outlive a single host.
 */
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
    /// <summary>A storey 标高 1 → 标高 2 of 4 columns, 2 beams (the first along Y), a wall and a slab, 6 m × 6 m.</summary>
    public static class PrecastModel
    {
        /// <summary>
        /// Levels are ordered by elevation, so lv[0] is the storey's base and lv[1] its top. Mm
        /// takes millimetres, and 3000 / 304.8 turns 3000 mm into feet. The beams and the slab
        /// edges therefore lie at the 3000 mm height the wall is given.
        /// </summary>
        public static AddinHost Build(string view = "标高 2")
        {
            var host = new AddinHost();
            Document doc = host.Doc;
            Level[] lv = host.All<Level>().OrderBy(l => l.Elevation).ToArray();
            string lib = PrivoNia.TGsGlobal.Application.FamilyLibDir;
            using (var t = new Transaction(doc, "model"))
            {
                t.Start();
                // The symbols returned here are not kept. Loading these four families puts the
                // precast types into the document before any command runs.
                foreach (string f in new[] { "预制柱/GS-预制柱", "预制梁/GS-预制梁", "预制墙/GS-无洞口预制墙内墙板", "叠合底板/GS-叠合底板" })
                    Symbol(doc, lib + "/装配/" + f + ".rfa");
                FamilySymbol col = Symbol(doc, lib + "/柱/混凝土/GS-矩形柱-混凝土.rfa"), beam = Symbol(doc, lib + "/框架/混凝土/GS-矩形框架-混凝土.rfa");
                foreach (var p in new[] { Mm(0, 0), Mm(6000, 0), Mm(0, 6000), Mm(6000, 6000) })
                {
                    // Each column is placed on the base level, and its top level is then set to
                    // lv[1] so that it spans the whole storey.
                    FamilyInstance c = doc.Create.NewFamilyInstance(p, col, lv[0], StructuralType.Column);
                    c.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(lv[1].Id);
                }
                doc.Create.NewFamilyInstance(Line.CreateBound(Mm(0, 0, 3000), Mm(0, 6000, 3000)), beam, lv[1], StructuralType.Beam);
                doc.Create.NewFamilyInstance(Line.CreateBound(Mm(0, 6000, 3000), Mm(6000, 6000, 3000)), beam, lv[1], StructuralType.Beam);
                // The wall is created with a 3000 mm unconnected height. Setting WALL_HEIGHT_TYPE
                // to lv[1] afterwards ties its top to the upper level.
                Wall w = Wall.Create(doc, Line.CreateBound(Mm(6000, 0), Mm(6000, 6000)), host.All<WallType>().First().Id, lv[0].Id, 3000 / 304.8, 0, false, true);
                w.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(lv[1].Id);
                w.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(1);
                var profile = new CurveArray();
                XYZ[] q = { Mm(0, 0, 3000), Mm(6000, 0, 3000), Mm(6000, 6000, 3000), Mm(0, 6000, 3000) };
                // The (i + 1) % 4 index closes the loop: at i = 3 it links q[3] back to q[0]. This
                // gives the four edges of a closed square, which NewSlab needs as a profile.
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(q[i], q[(i + 1) % 4]));
                doc.Create.NewSlab(profile, lv[1], null, 0, true);
                t.Commit();
            }
            // First throws if no view has this exact name, so callers must pass a view that the
            // host's document contains.
            doc.ActiveView = host.All<View>().First(v => v.Name == view);
            return host;
        }

        /// <summary>The model's first column ("柱"), beam ("梁"), wall ("墙") or slab ("板").</summary>
        public static ElementId Member(AddinHost host, string kind) => new FilteredElementCollector(host.Doc).WhereElementIsNotElementType().First(e =>
            kind == "墙" ? e is Wall : kind == "板" ? e is Floor : e.Category?.Id.IntegerValue == (int)(kind == "柱" ? BuiltInCategory.OST_StructuralColumns : BuiltInCategory.OST_StructuralFraming)).Id;

        static FamilySymbol Symbol(Document doc, string path)
        {
            doc.LoadFamily(path, out Family f);
            var s = (FamilySymbol)doc.GetElement(f.GetFamilySymbolIds().First());
            // A family symbol must be activated before instances of it can be placed, so the
            // symbols returned here are ready for NewFamilyInstance.
            s.Activate();
            return s;
        }
    }

    public class PrecastTests
    {
        /// <summary>
        /// The model is built in the 3D view. Each command then runs on a member re-found after the
        /// previous run: the column for TElePartCol, the beam for TElePartBeam and the wall for any
        /// other command. Every run must return Succeeded.
        /// </summary>
        static AddinHost Split(params string[] commands)
        {
            AddinHost host = PrecastModel.Build("{三维}");
            foreach (string c in commands) Assert.Equal(Result.Succeeded, host.Run(c, PrecastModel.Member(host, c == "TElePartCol" ? "柱" : c == "TElePartBeam" ? "梁" : "墙")));
            return host;
        }

        /// <summary>The model with a 3 m × 4 m slab beside the other on 标高 2, both split by TElePartSlab (in a window, in plan 标高 2).</summary>
        static AddinHost Panels(bool bDirect = false)
        {
            // The second slab spans x 10000–13000 and y 0–4000 mm. It stays clear of the first
            // slab, which spans 0–6000 mm.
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
            // m_bDirect is a static field, so it is set through reflection before the run and put
            // back to false afterwards. This keeps it from leaking into later tests.
            var direct = typeof(TGraph).Assembly.GetType("PrivoNia.TElePartSlab").GetField("m_bDirect");
            direct.SetValue(null, bDirect);
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            // The window from (-1000, -1000) to (14000, 7000) mm encloses both slabs, since x runs
            // from 0 to 13000 and y from 0 to 6000.
            Assert.Equal(Result.Succeeded, host.Run("TElePartSlab", new PickedBox(Mm(-1000, -1000), Mm(14000, 7000))));
            direct.SetValue(null, false);
            return host;
        }

        /// <summary>
        /// Precast parts are told apart as Generic Model instances. The structural columns and
        /// beams belong to other categories and are not counted.
        /// </summary>
        static FamilyInstance[] Parts(AddinHost host) => host.All<FamilyInstance>().Where(f => f.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel).ToArray();

        /// <summary>Answers the next modal dialog of type name `type` (also the runtime's own MessageBox) by ticking `tick` and clicking `button`.</summary>
        static void Press(AddinHost host, Type type, string button, string tick = null)
        {
            // m_answers is a private dictionary of the host, keyed by form type. The handler
            // stored under a type answers the next dialog of that type.
            var answers = (System.Collections.IDictionary)typeof(AddinHost).GetField("m_answers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(host);
            answers[type] = new Action<System.Windows.Forms.Form>(f =>
            {
                // Only the form's top-level controls are searched. A checkbox or button nested
                // inside a panel would not be found, and First would throw.
                var all = f.Controls.Cast<System.Windows.Forms.Control>().ToList();
                if (tick != null) all.OfType<System.Windows.Forms.CheckBox>().First(c => c.Text == tick).Checked = true;
                all.OfType<System.Windows.Forms.Button>().First(b => b.Text == button).PerformClick();
            });
        }

        [Theory]
        [InlineData("TElePartCol", "预制柱")]
        [InlineData("TElePartBeam", "预制梁")]
        [InlineData("TElePartWall", "预制墙")]
        public void SplitPlacesThePrecastPart(string command, string family)
        {
            AddinHost host = Split(command);
            // For TElePartBeam, Single also requires that the split leaves exactly one part.
            Assert.Contains(Parts(host), f => f.Symbol.Family.Name.Contains(family));
            if (command == "TElePartBeam")   // the 470 high part's top 130 below the 600 deep beam's top
                Assert.Equal(-130, Parts(host).Single().get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM).AsDouble() * 304.8, 1);
        }

        /// <summary>TElePartSlab on the model's 6 m × 6 m slab and a 3 m × 4 m slab beside it: panels (GS-叠合底板 2.4 m wide, 5.6 m span)
        /// span the short side unless split the other way, reach the support width onto the supports and share the width less the gaps.</summary>
        [Theory]
        [InlineData(false, 2, 1.85, 3.02)]
        [InlineData(true, 2, 1.35, 4.02)]
        public void PartSlabLaysBottomPanelsAcrossTheSlab(bool bDirect, int count, double width, double span)
        {
            // The asserted widths add up with the 300 mm joint to one side of the 3 m × 4 m slab.
            // By default 1.85 + 1.85 + 0.3 = 4.0 and the span is 3.02 over the 3 m side. With
            // bDirect, 1.35 + 1.35 + 0.3 = 3.0 and the span is 4.02 over the 4 m side.
            AddinHost host = Panels(bDirect);
            FamilyInstance[] panels = Parts(host).Where(f => f.Symbol.Family.Name.Contains("叠合底板")).ToArray();
            Assert.Equal(count, panels.Length);
            // B is read in feet and converted by FeetTom to metres, then compared to three
            // decimals. H is checked the same way.
            Assert.All(panels, p => Assert.Equal(width, Utils.FeetTom(p.LookupParameter("B").AsDouble()), 3));
            Assert.All(panels, p => Assert.Equal(span, Utils.FeetTom(p.LookupParameter("H").AsDouble()), 3));
        }

        [Fact]
        public void LayoutChartDrawsTheStoreysParts()
        {
            AddinHost host = Panels();
            // The document is reopened before the run. MessageBoxForm, a non-public nested type of
            // MessageBox, is answered with OK so that the command's message box closes.
            host.Reopen();
            var answers = (System.Collections.IDictionary)typeof(AddinHost).GetField("m_answers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(host);
            answers[typeof(System.Windows.Forms.MessageBox).GetNestedType("MessageBoxForm", System.Reflection.BindingFlags.NonPublic)] = new Action<System.Windows.Forms.Form>(f => f.DialogResult = System.Windows.Forms.DialogResult.OK);
            Assert.Equal(Result.Succeeded, host.Run("TEleLayoutChart"));
            Assert.NotEmpty(host.All<DetailLine>());
            // Every detail line drawn must carry a GraphicsStyle as its line style.
            Assert.All(host.All<DetailLine>(), l => Assert.IsType<GraphicsStyle>(l.LineStyle));
        }

        /// <summary>The layout chart's slab dimensions (AddPrecastSlabSize; TEleLayoutChart clears them once shown) on the panels of the
        /// 3 m × 4 m slab: each panel across its width, and the 300 mm joint between the two also in millimetres.</summary>
        [Fact]
        public void LayoutChartDimensionsTheJointInMillimetres()
        {
            AddinHost host = Panels();
            // GraphHead is shared static state. It is cleared so that only the items added by this
            // call are counted, and the active UI document and a new canvas with the Revit font
            // are set up before AddPrecastSlabSize runs.
            TGsGlobal.WStates.GraphGroup.GraphHead.Clear();
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            TGsGlobal.States.GraphGroup.AddPrecastSlabSize(new FilteredElementCollector(host.Doc).OfClass(typeof(FamilyInstance)), host.Doc.ActiveView, host.All<Level>().First(l => l.Name == "标高 2"));
            // 1850 + 1850 + 300 = 4000 mm, the long side of the 3 m × 4 m slab. The texts are
            // expected in this order in GraphHead.
            Assert.Equal(new[] { "1850", "1850", "300" }, TGsGlobal.WStates.GraphGroup.GraphHead.OfType<TWLineInterval>().Select(i => i.interval));
        }

        /// <summary>增加 in the size table with a type already listed, a size changed: the dialog refuses it and the type keeps its sizes.</summary>
        [Fact]
        public void AddingATypeAlreadyListedLeavesItsSizes()
        {
            AddinHost host = PrecastModel.Build("{三维}");
            FamilySymbol type = host.All<FamilySymbol>().First(s => s.FamilyName == "GS-预制梁");
            double b = type.LookupParameter("B").AsDouble();
            // The input form's answer changes B to 900 in the section grid and confirms, so the
            // type arrives at the size table with a changed size.
            host.Answer<FormPrecastInput>(f =>
            {
                var grid = (System.Windows.Forms.DataGridView)f.Controls.Find("dgViewSectParameter", true).Single();
                grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().First(r => (string)r.Cells[0].Value == "B").Cells[1].Value = "900";
                ExchangeTests.Click(f, "btnOk");
            });
            // Shown is cleared so that Single sees only the message from this run.
            ExchangeTests.Shown.Clear();
            Action add = () => System.Windows.Forms.Application.OpenForms.OfType<FormParamTable>().Single().Controls.OfType<System.Windows.Forms.FlowLayoutPanel>().Single()
                .Controls.OfType<System.Windows.Forms.Button>().First(x => x.Text == "增加").PerformClick();
            Assert.Equal(Result.Succeeded, host.Run("TElePartBeam", add));
            Assert.EndsWith("当前参数表中已存在这个参数，请修改!", ExchangeTests.Shown.Single());
            // B must still equal its value from before the run, to six decimals, in feet.
            Assert.Equal(b, type.LookupParameter("B").AsDouble(), 6);
        }

        [Fact]
        public void SplitTwiceLeavesOnePart()
        {
            // Splitting the same column twice must still leave exactly one precast part.
            AddinHost host = Split("TElePartCol", "TElePartCol");
            Assert.Single(Parts(host));
        }

        [Theory]
        [InlineData("TEleModColYZ", "柱", BuiltInCategory.OST_StructuralColumnTags)]
        [InlineData("TEleModWallYZ", "墙", BuiltInCategory.OST_WallTags)]
        [InlineData("TEleModBeamDL", "梁", BuiltInCategory.OST_StructuralFramingTags)]
        [InlineData("TEleModSlabDB", "板", BuiltInCategory.OST_FloorTags)]
        public void NumberingTagsThePickedMember(string command, string kind, BuiltInCategory tags)
        {
            AddinHost host = PrecastModel.Build("{三维}");
            Assert.Equal(Result.Succeeded, host.Run(command, PrecastModel.Member(host, kind)));
            // Each numbering command must produce at least one tag of the category given for its
            // member kind.
            Assert.Contains(host.All<IndependentTag>(), t => t.Category.Id.IntegerValue == (int)tags);
        }

        [Fact]
        public void DelPrecastDeletesThePickedPart()
        {
            AddinHost host = Split("TElePartCol", "TElePartBeam");
            Assert.Equal(Result.Succeeded, host.Run("TEleDelPrecast", Parts(host).First(f => f.Symbol.Family.Name.Contains("预制柱")).Id));
            // The Select maps a 预制梁 part to that name and any other part to its own instance name.
            // The sequence therefore equals {"预制梁"} only when the beam part alone remains.
            Assert.Equal(new[] { "预制梁" }, Parts(host).Select(f => f.Symbol.Family.Name.Contains("预制梁") ? "预制梁" : f.Name));
        }

        [Theory]
        [InlineData("TEleDeModelComp", "renvevel_脱模计算书.txt", "脱模总荷载")]
        [InlineData("TEleLiftComp", "renvevel_吊装计算书.txt", "吊装")]
        public void PartReportIsWrittenUnderRenvevel(string command, string file, string text)
        {
            AddinHost host = Split("TElePartCol", "TElePartWall");
            // The report command receives the ids of all the precast parts left by both splits.
            Assert.Equal(Result.Succeeded, host.Run(command, Parts(host).Select(f => f.Id).ToList()));
            // Path.Combine("C:", "renvevel", file) gives "C:renvevel\…". This is a drive-relative
            // path, resolved against the current directory of drive C.
            string report = File.ReadAllText(Path.Combine("C:", "renvevel", file));
            Assert.Contains(text, report);
            // 0.4 m × 0.4 m × 2.8 m = 0.448 m³.
            Assert.Contains("体积=0.448m3", report);   // the 400 × 400 × 2800 column part
            Assert.Contains("GS-无洞口预制墙内墙板", report);
            // The report must contain no "Infinity" anywhere in its text.
            Assert.DoesNotContain("Infinity", report);
        }

        /// <summary>脱模计算 with only 预制楼梯 ticked, by a window in plan round a precast stair (the library's bay window family under a
        /// stair's name) on 标高 1: the stair's report is written.</summary>
        [Fact]
        public void DeModelCompOfStairsAloneReportsTheStair()
        {
            var host = new AddinHost();
            string file = Path.Combine(Path.GetTempPath(), "GS-预制楼梯.rfa");
            // The family file is read as text, renamed throughout by string replacement, and
            // written to the temp folder as a new .rfa.
            File.WriteAllText(file, File.ReadAllText(TGsGlobal.Application.FamilyLibDir + "/装配/预制凸窗/GS-预制凸窗.rfa").Replace("GS-预制凸窗", "GS-预制楼梯"));
            Level l1 = host.All<Level>().OrderBy(l => l.Elevation).First();
            using (var t = new Transaction(host.Doc, "stair"))
            {
                t.Start();
                host.Doc.LoadFamily(file, out Family f);
                host.Doc.Create.NewFamilyInstance(Mm(0, 0), (FamilySymbol)host.Doc.GetElement(f.GetFamilySymbolIds().First()), l1, StructuralType.NonStructural);
                t.Commit();
            }
            host.Doc.ActiveView = host.All<View>().First(v => v.Name == "标高 1");
            // These five flags are cleared so that only the stair kind stays selected. The finally
            // block sets all of them back to true even if the run fails.
            string[] kinds = { "m_bCol", "m_bWall", "m_bBeam", "m_bSlab", "m_bGraph" };
            Type cmd = typeof(TGsGlobal).Assembly.GetType("PrivoNia.TEleDeModelComp");
            string report = Path.Combine("C:", "renvevel", "GS-预制楼梯_脱模计算书.txt");   // a single part's report is named after it, in the host's new working folder
            foreach (string k in kinds) cmd.GetField(k).SetValue(null, false);
            // The ±3000 mm window in plan 标高 1 encloses the stair placed at the origin.
            try { Assert.Equal(Result.Succeeded, host.Run("TEleDeModelComp", new PickedBox(Mm(-3000, -3000), Mm(3000, 3000)))); }
            finally { foreach (string k in kinds) cmd.GetField(k).SetValue(null, true); }
            Assert.Contains("预制楼梯=", File.ReadAllText(report));
        }

        [Theory]
        [InlineData("TEleZPRatio", "renvevel_结构装配率.txt", "1.800")]   // a 300 × 600 beam's plan area, 6 m long
        [InlineData("TEleYZRatio", "renvevel_结构预制率.txt", "标高")]
        public void RatioReportCoversTheTickedStoreys(string command, string file, string text)
        {
            AddinHost host = Split("TElePartCol", "TElePartWall");
            // The storey dialog is answered by ticking 全选 and pressing 确定, so every storey is
            // included in the report.
            Press(host, typeof(FormLayerCopy), "确定", "全选");
            Assert.Equal(Result.Succeeded, host.Run(command));
            Assert.Contains("标高", File.ReadAllText(Path.Combine("C:", "renvevel", file)));
            Assert.Contains(text, File.ReadAllText(Path.Combine("C:", "renvevel", file)));
        }

        /// <summary>The split column and wall stand on the storey's upper level (标高 2) and are listed among its precast parts.</summary>
        [Fact]
        public void YZRatioListsTheSplitColumnAndWall()
        {
            AddinHost host = Split("TElePartCol", "TElePartWall");
            Press(host, typeof(FormLayerCopy), "确定", "全选");
            Assert.Equal(Result.Succeeded, host.Run("TEleYZRatio"));
            string report = File.ReadAllText(Path.Combine("C:", "renvevel", "renvevel_结构预制率.txt"));
            // The split parts are listed under their type names with the 可拖动 suffix.
            Assert.Contains("GS-预制柱可拖动", report);
            Assert.Contains("GS-无洞口预制墙内墙板可拖动", report);
        }

        [Theory]
        [InlineData("TElePartCol", "GS-灌浆套筒")]
        [InlineData("TElePartWall", "GS-吊钉")]
        public void InputPreLibCopiesTheLibrarysEmbeddedParts(string command, string embedded)
        {
            AddinHost host = Split(command);
            ElementId part = Parts(host)[0].Id;
            // The part-selection dialog is confirmed as shown. The embedded family must then
            // appear among the parts under its exact name.
            Press(host, typeof(FormSelectPrecastParts), "确定");
            Assert.Equal(Result.Succeeded, host.Run("TEleInputPreLib", part));
            Assert.Contains(Parts(host), f => f.Symbol.Family.Name == embedded);
        }

        [Theory]
        [InlineData("TEleSteelCol")]
        [InlineData("TEleSteelBeam")]
        [InlineData("TEleSteelSlab")]
        [InlineData("TEleSteelStair")]
        [InlineData("TEleSteelBayWindow")]
        [InlineData("TEleCrashSteel")]
        public void RebarCommandsRefuseWithoutTheModule(string command)
        {
            AddinHost host = Split("TElePartCol");
            string message = "";
            // The message comes back through the ref argument. The run must fail with it, and no
            // Rebar element may be created.
            Assert.Equal(Result.Failed, host.Run(command, ref message, Parts(host)[0].Id));
            Assert.Contains("加工图模块", message);
            Assert.Empty(host.All<Autodesk.Revit.DB.Structure.Rebar>());
        }
    }
}
