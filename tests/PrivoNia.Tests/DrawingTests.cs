using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void FormWorkDrawRefusesWithoutTheDrawingModule()
        {
            string message = "";
            Assert.Equal(Result.Failed, new AddinHost().Run("TEleFormWorkDraw", ref message));
            Assert.Equal("没有购买广厦Revit施工图模块", message);
        }

        // Behind the licence check: a project that GS has not drawn (no .PFD) stops before the drawing dialog
        [Fact]
        public void FormWorkDrawStopsWithoutTheProjectsDrawingData()
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            var data = new ExternalCommandData(host.UiApp);
            TGsGlobal.States.GraphGroup.m_commandData = TGsGlobal.WStates.GraphGroup.m_commandData = data;
            TGsGlobal.Application.SetDocument(host.Doc);
            string message = "";
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    shown.Add(f.GetType().Name + ":" + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f));
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { Assert.Equal(Result.Succeeded, new TEleFormWorkDraw().Do(data, ref message, new ElementSet())); }
            finally { timer.Stop(); }
            Assert.Equal("MessageBoxForm:工程路径:" + Path.GetFullPath("model.PFD") + "不存在,请在平法配筋生成施工图", shown.Single());
        }

        /// <summary>Behind the licence check, on a project that GS has drawn: one standard floor (.PFD) whose column 1 (KZ1 400x400,
        /// corner bars 4 of 25 in grade 3, hoops 10 in grade 1 @100/200) stands at the model's column at (0,0) (.F1, .PCT), with the
        /// drawing settings that ship with the add-in in the Windows folder; the dialog's boxes are ticked as tick says; the column
        /// carries GS's detail block, if one is given.</summary>
        static void Draw(AddinHost host, Func<CheckBox, bool> tick, TWGraphGroup block = null)
        {
            string prj = ExchangeTests.Prj("model.prj");
            ExchangeTests.Model(host.Doc);
            Environment.SetEnvironmentVariable("WINDIR", Directory.CreateDirectory("Windows").FullName);
            File.Copy(Path.Combine(TGsGlobal.Application.AddinDir, "Windows", "splot.ini"), "Windows/splot.ini");
            var data = new ExternalCommandData(host.UiApp);
            TGsGlobal.States.GraphGroup.m_commandData = TGsGlobal.WStates.GraphGroup.m_commandData = data;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = TGsGlobal.WStates.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            TGsGlobal.Application.SetDocument(host.Doc);
            TGsGlobal.States.GetLayerInformFromHeigh();
            TWStates ws = TGsGlobal.WStates;
            ws.Path.FileName = prj;
            ws.GeneralInform.totalfloornum = ws.GeneralInform.StdFloor.number = 1;
            ws.GeneralInform.StdFloor.geostdfloor = new short[] { 1 };
            ws.JJRelation = new[] { new TJJRelation { jian = 2 } };
            ws.WorkDrawCtrl.sscad = ws.numjian = 1;
            ws.jianheigh = new[] { 3f };
            ws.GraphGroup.WriteInform();
            var gb = new TGBColumn();
            gb.Cell[4] = new TWSect { b = 400, h = 400 };
            gb.Cell[8] = new TSteel(4, 3, 25);
            gb.Cell[15] = new TDensity(4, 1, 10, 200);
            gb.Cell[16] = new TDensity(4, 1, 10, 100);
            gb.PointHead.AddLast(new TColPoint { fgeolayer = 1, tgeolayer = 1, number = 1 });
            var table = new TGBContColumn { number = new TColumnNum(1) };
            table.GBColumnHead.AddLast(gb);
            ws.GraphGroup.ColumnTableHead.AddLast(table);
            ws.GraphGroup.ColWallHead.AddLast(new TWColumn { number = 1, layer = 1, numcornerpoint = 4, cornerpoint = new[] {
                new TCoord { x = -0.2f, y = -0.2f }, new TCoord { x = 0.2f, y = -0.2f }, new TCoord { x = 0.2f, y = 0.2f }, new TCoord { x = -0.2f, y = 0.2f } }, m_pBlock = block });
            ws.GraphGroup.WriteWorkDraw(1);
            ws.GraphGroup.WriteColTable();
            host.Answer<FormMakeSGT>(f =>
            {
                foreach (CheckBox c in f.Controls.OfType<CheckBox>())
                    c.Checked = tick(c);
                ((System.Windows.Forms.Button)f.AcceptButton).PerformClick();
            });
            string message = "";
            host.Answering(() => Assert.Equal(Result.Succeeded, new TEleFormWorkDraw().Do(data, ref message, new ElementSet())));
        }

        // The column's bar texts carry their grades' marks, which TransSteel reads back when the drawing is checked
        [Fact]
        public void FormWorkDrawWritesTheBarsWithTheirGrades()
        {
            var host = new AddinHost();
            Draw(host, c => c.Text != "绘制梁柱模板图");
            FamilyInstance col = host.All<FamilyInstance>().First(c => c.LookupParameter("柱编号")?.AsString() == "KZ1");
            Assert.Equal("4&25", col.LookupParameter("柱角筋").AsString());
            Assert.Equal("$10@100/200", col.LookupParameter("柱箍筋").AsString());
        }

        // A column whose detail block holds no graphs keeps it through the drawing's save: the storey's data reads back whole
        [Fact]
        public void FormWorkDrawSavesAColumnsEmptyBlock()
        {
            var host = new AddinHost();
            Draw(host, c => c.Text != "绘制梁柱模板图", new TWGraphGroup());
            var saved = new TWGraphGroup();
            using (var f = File.OpenRead("model.F1"))
                Assert.True(saved.LoadWorkDraw(f, new BinaryReader(f)));
            Assert.NotNull(((TWColumn)saved.ColWallHead.Single()).m_pBlock);
        }

        // The box 绘制板梁墙柱钢筋图 is the one that has the slab, beam and column rebar views drawn
        [Fact]
        public void FormWorkDrawDrawsTheRebarViewsWhenTheirBoxIsTicked()
        {
            var host = new AddinHost();
            Draw(host, c => c.Text == "绘制板梁墙柱钢筋图" || c.Text.EndsWith("平法施工图"));
            Assert.Equal(new[] { "1层墙柱钢筋图", "2层板钢筋图", "2层梁钢筋图" }, host.All<ViewPlan>().Select(v => v.Name).Where(n => n.EndsWith("钢筋图")).OrderBy(n => n));
        }

        // A span whose two ends take their own ties (梁左箍筋, 梁右箍筋) still has its middle ties in 梁箍筋, the schedule's 箍筋 column
        [Fact]
        public void BeamSpanWithEndTiesKeepsItsMiddleTies()
        {
            var host = new AddinHost();
            Draw(host, c => c.Text == "绘制板梁墙柱钢筋图" || c.Text.EndsWith("平法施工图"));
            FamilyInstance beam = host.All<FamilyInstance>().First(f => f.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam);
            var gb = new TGBBeam();
            gb.Cell[39] = new TDensity(2, 1, 10, 100);
            gb.Cell[40] = new TDensity(2, 1, 8, 200);
            gb.Cell[41] = new TInteger(2);
            using (var t = new Transaction(host.Doc, "span"))
            {
                t.Start();
                gb.FillShareParam(new TBeam { m_ele = beam }, new TWBeam(), false, true, 3, 1);
                t.Commit();
            }
            Assert.Equal("$10@100(2)", beam.LookupParameter("梁左箍筋").AsString());
            Assert.Equal("$8@200(2)", beam.LookupParameter("梁箍筋").AsString());
        }

        // A one-span prestressed beam (branch number with P) has its bottom bars drawn and tagged in the centred layout
        [Fact]
        public void OneSpanPrestressedBeamTagsItsBottomBars()
        {
            var host = new AddinHost();
            Draw(host, c => c.Text == "绘制板梁墙柱钢筋图" || c.Text.EndsWith("平法施工图"));
            FamilyInstance beam = host.All<FamilyInstance>().First(f => f.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam);
            ViewPlan view = host.All<ViewPlan>().First(v => v.Name == "2层梁钢筋图");
            var gb = new TGBBeam { GBContBeam = new TGBContBeam() };
            gb.GBContBeam.GBBeamHead.AddLast(gb);
            gb.Cell[0] = new TBranchNum { number = "P1" };
            gb.Cell[13] = new TSteel(3, 3, 20);
            var wb = new TWBeam { GBBeam = gb, innerpoint1 = new TCoord[2] };
            wb.innerpoint1[1].x = 6;
            wb.LineHead.AddLast(new TBeamSeg());
            var before = new HashSet<ElementId>(host.All<IndependentTag>().Select(g => g.Id));
            using (var t = new Transaction(host.Doc, "span"))
            {
                t.Start();
                wb.ShowSteel(null, new TBeam { m_ele = beam }, view);
                t.Commit();
            }
            Assert.Contains(223, host.All<IndependentTag>().Where(g => !before.Contains(g.Id)).Select(g => TGsGlobal.States.GraphGroup.GetEleUseType(g)));
        }

        // A column in the ground system (chdir 1) turns by 90 degrees only while its bar labels are tested against another label
        [Fact]
        public void GroundColumnKeepsItsAngleWhenItsBarLabelIsHit()
        {
            new AddinHost();
            var gb = new TGBColumn();
            gb.Cell[9] = new TSteel(2, 3, 20);
            var col = new TWColumn { number = 1, numshow = 1, chdir = 1, numcornerpoint = 4, GBColumn = gb, scaler = 1 };
            col.steelpos[2].x = col.steelpos[2].y = 0;
            col.steelpos[2].h = col.steelpos[2].l = 1;
            Assert.True(col.OverLap(new TStrPos(), -2, 2, 4, 4, 1, 0));
            Assert.Equal(0, col.angle);
        }

        // An arc beam from 300 to 30 degrees (across 0) takes a point at 350 degrees as on it and one at 180 degrees as off it
        [Fact]
        public void ArcBeamAcrossZeroDegreesMissesAPointOffItsArc()
        {
            var wb = new TWBeam { innerpoint1 = new TCoord[2], innerpoint2 = new TCoord[2] };
            wb.LineHead.AddLast(new TCBeamSeg());
            wb.innerpoint1[0].x = wb.innerpoint2[0].x = 5;
            wb.innerpoint1[0].y = 300;
            wb.innerpoint1[1].y = 30;
            float x = 0, y = 0, a = 0;
            Assert.True(wb.CrossBeam(5 * (float)Math.Cos(-10 * Math.PI / 180), 5 * (float)Math.Sin(-10 * Math.PI / 180), ref x, ref y, ref a));
            Assert.False(wb.CrossBeam(-5, 0, ref x, ref y, ref a));
        }

        // A KKZ column (a negative column number) keeps its sign through the column table file (.PCT)
        [Fact]
        public void ColumnTableKeepsAKKZColumn()
        {
            new AddinHost();
            TWStates saved = TGsGlobal.WStates;
            TWStates ws = TGsGlobal.WStates = new TWStates();
            try
            {
                ws.Path.FileName = Path.GetFullPath("model.prj");
                ws.GraphGroup.ColumnTableHead.AddLast(new TGBContColumn { number = new TColumnNum(-3) });
                ws.GraphGroup.WriteColTable();
                var read = new TWGraphGroup();
                using (var f = File.OpenRead("model.PCT"))
                    Assert.True(read.LoadColTable(new BinaryReader(f)));
                Assert.Equal("KKZ3", read.ColumnTableHead.Single().number.GetCellStr());
            }
            finally { TGsGlobal.WStates = saved; }
        }

        // A pen set again after DelPen(true) has restored it draws in its own line style: red, blue, back to red, red draws red
        [Fact]
        public void PenRestoredByDelPenDrawsInItsOwnStyle()
        {
            var host = new AddinHost();
            TGsGlobal.Application.SetDocument(host.Doc);
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            var canvas = new TCanvasWin { m_pView = host.Doc.ActiveView };
            using (var t = new Transaction(host.Doc, "pen"))
            {
                t.Start();
                canvas.SetPen(1, 1, TGsGlobal.WStates.RED);
                canvas.SetPen(1, 1, TGsGlobal.WStates.BLUE);
                canvas.DelPen(true);
                canvas.SetPen(1, 1, TGsGlobal.WStates.RED);
                Assert.Equal("GS-细线 红色", canvas.Line(0, 0, 1, 0).LineStyle.Name);
                t.Commit();
            }
        }

        // Merging a floor's slabs gives one number only to slabs of the same size: two one-way slabs of the same width and
        // bars, 3 m and 5 m deep, keep their own numbers
        [Fact]
        public void SlabsOfAnotherDepthKeepTheirOwnNumbers()
        {
            new AddinHost();
            TWStates saved = TGsGlobal.WStates;
            TGsGlobal.WStates = new TWStates();
            try
            {
                TWGraphGroup g = TGsGlobal.WStates.GraphGroup;
                foreach (float depth in new[] { 3f, 5f })
                {
                    var s = new TWSlab { type = 1, T = 0.12f };
                    s.SetEdgeNum(4);
                    s.cornerpoint = new[] { new TCoord { x = 0, y = 0 }, new TCoord { x = 3, y = 0 }, new TCoord { x = 3, y = depth }, new TCoord { x = 0, y = depth } };
                    s.Breinforce[0] = new TBreinforce { x1 = 0, y1 = 1, x2 = 3, y2 = 1, type = 3, diameter = 8, interval = 200 };
                    var cs = new TContSlab { number = (short)(g.ContSlabHead.Count + 1) };
                    cs.SlabHead.AddLast(s);
                    s.ContSlab = cs;
                    g.ContSlabHead.AddLast(cs);
                }
                g.MergeTheLayerSlab(false);
                Assert.Equal(new short[] { 1, 2 }, g.ContSlabHead.Select(c => c.number));
            }
            finally { TGsGlobal.WStates = saved; }
        }

        // With the column table split by standard floor (国标柱表底部同构造层), the tables run from the lowest floor up:
        // columns starting on floors 5, 2 and 3 come out as 2, 3, 5
        [Fact]
        public void ColumnTablesSplitByFloorRunFromTheLowestFloorUp()
        {
            new AddinHost();
            TWStates saved = TGsGlobal.WStates;
            TWStates ws = TGsGlobal.WStates = new TWStates();
            try
            {
                ws.GeneralInform.StdFloor.number = 5;
                ws.GeneralInform.StdFloor.geostdfloor = new short[] { 1, 2, 3, 4, 5 };
                ws.JJRelation = Enumerable.Range(2, 5).Select(j => new TJJRelation { jian = (short)j }).ToArray();
                foreach (short floor in new short[] { 5, 2, 3 })
                {
                    var gb = new TGBColumn();
                    gb.PointHead.AddLast(new TColPoint { fgeolayer = floor, tgeolayer = floor, number = 1 });
                    var table = new TGBContColumn { number = new TColumnNum(1) };
                    table.GBColumnHead.AddLast(gb);
                    ws.GraphGroup.ColumnTableHead.AddLast(table);
                }
                ws.GraphGroup.DisGBContColumnForEveryLayer();
                Assert.Equal(new short[] { 2, 3, 5 }, ws.GraphGroup.ColumnTableHead.Select(t => t.GetFirstGeoLayerNo()));
            }
            finally { TGsGlobal.WStates = saved; }
        }

        // The wall drawings look up their 暗柱 tag families by the tag category their family files are under: each one is found and activated
        [Fact]
        public void ColumnTagTypesFindTheirFamilies()
        {
            var host = new AddinHost();
            TGsGlobal.States.GraphGroup.m_commandData = new ExternalCommandData(host.UiApp);
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            host.Answering(() => TGsGlobal.States.GraphGroup.ChangeAColSteelTagType());
            Assert.All(new[] { "GS-暗柱简标", "GS-暗柱集中标", "GS-暗柱表编号", "GS-暗柱表标高", "GS-暗柱表纵筋", "GS-暗柱表箍筋" },
                n => Assert.True(host.All<FamilySymbol>().Single(x => x.Name == n).IsActive));
        }

        [Fact]
        public void PFWarnReadsTheProjectsWarnings()
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            File.WriteAllLines("model.wrn", new[] { "1层 梁1 配筋率超限", "", "1层 柱2 轴压比超限" });
            Assert.Equal(Result.Succeeded, host.Run("TElePFWarn"));
            Assert.Equal(new[] { "1层 梁1 配筋率超限", "1层 柱2 轴压比超限" }, TGsGlobal.m_Mess.m_sMessages.Cast<string>());
        }

        // Only the plans of the drawings (墙柱钢筋, 梁钢筋, 板钢筋) are checked: a model without them gives no message
        [Fact]
        public void CheckFindsNothingWithoutRebarDrawings()
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            ExchangeTests.Model(host.Doc);
            Assert.Equal(Result.Succeeded, host.Run("TEleCheck"));
            Assert.Equal(Path.GetFullPath("model.gwn"), TGsGlobal.m_Mess.m_sPrjFullName);
            Assert.Empty(TGsGlobal.m_Mess.m_sMessages);
        }

        // Choosing a listed warning locates it in the project's first drawing, in a session that has not drawn before
        [Theory]
        [InlineData("TElePFWarn")]
        [InlineData("TEleCheck")]
        public void WarningsLocateInANewSession(string command)
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            File.WriteAllLines("model.wrn", new[] { "1层 梁1 配筋率超限" });
            using (var t = new Transaction(host.Doc, "view"))
            {
                t.Start();
                ViewPlan.Create(host.Doc, host.All<ViewFamilyType>().First(f => f.ViewFamily == ViewFamily.StructuralPlan).Id, host.All<Level>().Last().Id).Name = "2层梁钢筋图";
                t.Commit();
            }
            TGsGlobal.WStates.Path.FileName = null;
            Exception thrown = null;
            Action locate = () =>
            {
                try { ((ListBox)Application.OpenForms.OfType<FormWarningInfo>().Single().Controls["lbxWarn"]).SelectedIndex = 0; }
                catch (Exception e) { thrown = e; }
            };
            Assert.Equal(Result.Succeeded, host.Run(command, locate));
            Assert.Null(thrown);
        }

        // acad.pat's CROSS at scale 2: a dash of .125 and a gap of .375 inches, doubled, in feet
        [Fact]
        public void PatternDashesScaleOnce()
        {
            string pat = Path.Combine(Path.GetDirectoryName(typeof(PatParser).Assembly.Location), "acad.pat");
            IList<double> segs = GridSegments(PatParser.CreateFillPattern(pat, "CROSS", "十字-2.0", 2, 0))[0];
            Assert.Equal(2, segs.Count);
            Assert.Equal(0.25 / 12, segs[0], 9);
            Assert.Equal(0.75 / 12, segs[1], 9);
        }

        // A dot with no gap after it, or with a gap of 0, keeps a gap of 0 beside its tiny dash, unrotated or rotated
        [Theory]
        [InlineData(0)]
        [InlineData(30)]
        public void PatternDotWithoutGapGivesNoNegativeGap(double angle)
        {
            string pat = Path.GetTempFileName();
            File.WriteAllText(pat, "*DOT0,Dots\n0, 0,0, .0625,.125, 0\n90, 0,0, .0625,.125, 0,0\n");
            List<IList<double>> grids = GridSegments(PatParser.CreateFillPattern(pat, "DOT0", "点-1.0", 1, angle));
            Assert.Equal(2, grids.Count);
            Assert.All(grids, segs => Assert.Equal(new[] { 0.00011, 0 }, segs));
        }

        // The segment list of each of a pattern's fill grids, as the Revit stand-in holds them
        static List<IList<double>> GridSegments(FillPattern pattern)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            return ((IList<FillGrid>)typeof(FillPattern).GetField("m_grids", flags).GetValue(pattern))
                .Select(g => (IList<double>)typeof(FillGrid).GetField("m_segs", flags).GetValue(g)).ToList();
        }

        // Merging two walls in line (0-3000 with its load at x 500, 3000-8000 with its load at x 4000) into one wall 0-8000
        // keeps each load where it stood, whichever wall takes the other and whichever way the taken wall runs
        [Theory]
        [InlineData(false, false, false)]
        [InlineData(false, true, false)]
        [InlineData(false, false, true)]
        [InlineData(true, false, true)]
        public void MergedWallKeepsItsLoadsWhereTheyStood(bool aReversed, bool bReversed, bool bTakesA)
        {
            var host = new AddinHost();
            host.Doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == "标高 2");
            host.Run("TEleWallLoad");  // binds the load parameters
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            TGsGlobal.States.m_cGeneralInform.GetGeneralInformSchemaData();  // the new document's load cases
            Level l1 = host.All<Level>().First(l => l.Name == "标高 1"), l2 = host.All<Level>().First(l => l.Name == "标高 2");
            using (var t = new Transaction(host.Doc, "merge"))
            {
                t.Start();
                TLineWall Make(double x1, double x2, string load)
                {
                    Wall w = Wall.Create(host.Doc, Line.CreateBound(AddinHost.Mm(x1, 0), AddinHost.Mm(x2, 0)), host.All<WallType>().First().Id, l1.Id, l2.Elevation - l1.Elevation, 0, false, true);
                    w.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(l2.Id);
                    w.LookupParameter("荷载1").Set(load);
                    var g = new TLineWall { m_ele = w };
                    Assert.True(g.GetParamFromElement());
                    return g;
                }
                TLineWall a = aReversed ? Make(3000, 0, "恒Q10L2500") : Make(0, 3000, "恒Q10L500");
                TLineWall b = bReversed ? Make(8000, 3000, "恒Q20L4000") : Make(3000, 8000, "恒Q20L1000");
                TLineWall keep = bTakesA ? b : a;
                Assert.True(keep.MergeWall(bTakesA ? a : b));
                t.Commit();
                Assert.Equal(new[] { "恒Q10L500", "恒Q20L4000" }, new[] { "荷载1", "荷载2" }.Select(n => keep.m_ele.LookupParameter(n).AsString()).OrderBy(s => s));
            }
        }

        /// <summary>Saves g (its type tag, then its record) and reads the record back into a new T.</summary>
        static T Saved<T>(TWGraph g) where T : TWGraph, new()
        {
            var m = new MemoryStream();
            g.Write(new BinaryWriter(m));
            m.Position = 1;
            var read = new T();
            Assert.True(read.Read(new BinaryReader(m)));
            return read;
        }

        // A wall whose 暗柱 and member numbers are not in the drawing's tables loads with them unresolved, saves again, and a pick on it finds no 暗柱
        [Fact]
        public void WallWithUnresolvedColumnAndMemberSavesAgain()
        {
            new AddinHost();
            var w = new TWWall { numacol = 1, GBACol = new[] { new TGBACol { number = 7 } }, AColx = new float[1], AColy = new float[1], AColangle = new float[1],
                AColdc = new sbyte[1], AColnum = new[] { new TStrPos() }, numqas = 1, GBBranch = new[] { new TGBBranch { number = 8 } },
                branchpos = new[] { new TStrPos() }, node1 = new short[1], node2 = new short[1], brinterval = new[] { new TWLineInterval() } };
            TWWall again = Saved<TWWall>(Saved<TWWall>(w));
            Assert.Equal(new short[] { -1, -1 }, new[] { again.m_opGBAColNos[0], again.m_opGBBranchNos[0] });
            Assert.Null(again.OnACol(0, 0));
            Assert.Equal(-1, again.OnAColForNo(0, 0));
        }

        // A wall read again from the same bytes holds its lines once
        [Fact]
        public void WallReadTwiceKeepsItsLines()
        {
            var w = new TWWall();
            w.LineHead.AddLast(new TBranch());
            var m = new MemoryStream();
            w.Write(new BinaryWriter(m));
            var read = new TWWall();
            for (int k = 0; k < 2; k++) { m.Position = 1; Assert.True(read.Read(new BinaryReader(m))); }
            Assert.Single(read.LineHead);
        }

        // A TJBrick's wall holes load back with it
        [Fact]
        public void JBrickLoadsItsHoles()
        {
            var b = new TJBrick { HoleHead = new TLinkedList<TWallHole>(), m_pBasicMaxMinForce = new SFORCE[20], m_pStdMaxMinForce = new SFORCE[20] };
            b.HoleHead.AddLast(new TWallHole { X = 1.5f, B = 0.9f });
            TJBrick read = Saved<TJBrick>(b);
            Assert.Equal(new[] { 1.5f, 0.9f }, new[] { read.HoleHead.Single().X, read.HoleHead.Single().B });
        }
    }
}
