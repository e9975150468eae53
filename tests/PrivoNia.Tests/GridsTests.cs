/*
 * Tests of the grid and placement commands, run through a host that answers forms by their type.
 * Helpers fill labelled text boxes, press buttons, answer file dialogs and collect message-box
 * texts. They do this by reflecting into the host's private m_answers map and into private fields
 * of the WinForms dialog classes. Gridded and Walled build the starting models that most tests
 * extend. Because TSelectPointElement.m_selectMethod and TElement.m_bMultiLayer are static, each
 * test sets the state it needs before running a command. Lengths are compared in millimetres by
 * multiplying the document's feet by 304.8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    public partial class GridsTests : IDisposable
    {
        /// <summary>Types the value into the box beside the label.</summary>
        static void SetText(Form f, string label, string value)
        {
            // The search covers the form's own controls and one level of children, so a label
            // inside a panel or group box is found, but deeper nesting is not. First throws when
            // no label has exactly that text, including any trailing colon.
            Label l = f.Controls.Cast<Control>().Concat(f.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()))
                .OfType<Label>().First(x => x.Text == label);
            // The edit box is the control right after the label in its parent's child order. Each
            // form must therefore keep its input box directly after its label.
            l.Parent.Controls[l.Parent.Controls.GetChildIndex(l) + 1].Text = value;
        }

        /// <summary>
        /// Only top-level buttons are searched. Clicking the 确定 button is how the dialog closes
        /// with the typed values.
        /// </summary>
        static void Ok(Form f) => f.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "确定").PerformClick();

        /// <summary>Types the path into the next file dialog and presses its Open button.</summary>
        static void AnswerFile(AddinHost host, string path)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            // The file dialog is shown through a private nested DialogForm type, so the answer is
            // registered under that type rather than under a public form type.
            Type form = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
            // m_answers is private to AddinHost and keyed by form type. Writing to it directly
            // lets a non-public form type be answered.
            var answers = (Dictionary<Type, Action<Form>>)typeof(AddinHost).GetField("m_answers", any).GetValue(host);
            answers[form] = f =>
            {
                // The dialog form's owner field holds the FileDialog. Its private file-name box
                // and open/save button are then driven the way a user would drive them.
                object d = form.GetField("owner", any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(d)).Text = path;
                ((System.Windows.Forms.Button)typeof(FileDialog).GetField("openSaveButton", any).GetValue(d)).PerformClick();
            };
        }

        /// <summary>
        /// The private form type of the message box. Its msgbox_text field supplies the text that
        /// Close records.
        /// </summary>
        static readonly Type s_msgBox = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
        /// <summary>
        /// The texts of the message boxes closed during the test, in the order they appeared.
        /// </summary>
        readonly List<string> m_said = new List<string>();
        /// <summary>
        /// Forms already recorded. Both the answer map and the timer can reach the same box, and
        /// this set keeps its text from being added twice.
        /// </summary>
        readonly HashSet<Form> m_seen = new HashSet<Form>();
        Timer m_timer;

        public void Dispose() => m_timer?.Dispose();

        void Close(Form f)
        {
            // The text is read before the form is closed.
            if (m_seen.Add(f)) m_said.Add((string)s_msgBox.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
            // Setting DialogResult closes the modal box as cancelled.
            f.DialogResult = DialogResult.Cancel;
        }

        /// <summary>Keeps the texts of the message boxes shown and closes them, also inside another dialog's handlers.</summary>
        List<string> Said(AddinHost host)
        {
            var answers = (Dictionary<Type, Action<Form>>)typeof(AddinHost).GetField("m_answers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host);
            Action<Form> close = null;
            // The handler registers itself again on each call, so the entry stays in the map and
            // every later message box goes through Close as well.
            answers[s_msgBox] = close = f => { Close(f); answers[s_msgBox] = close; };
            m_timer = new Timer { Interval = 50 };
            // Every 50 ms the timer closes each visible message box among the open forms. This
            // covers boxes that the answer map does not reach.
            m_timer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType() == s_msgBox && f.Visible).ToList().ForEach(Close);
            m_timer.Start();
            // The returned list is live: it keeps filling after Said returns, so assertions see
            // the boxes shown by commands run later in the test.
            return m_said;
        }

        /// <summary>Loads a family of the add-in's library into the document, as a project that already uses it.</summary>
        static void LoadFamily(AddinHost host, string file)
        {
            using (var t = new Transaction(host.Doc, "载入族"))
            {
                t.Start();
                // The family file is looked up in the FamilyLib folder beside the add-in assembly,
                // so that library must sit next to the built add-in.
                host.Doc.LoadFamily(Path.Combine(Path.GetDirectoryName(host.Addin.Location), "FamilyLib", file));
                t.Commit();
            }
        }

        [Fact]
        public void ZJMakesNamedOrthogonalGrids()
        {
            var host = new AddinHost();
            host.Answer<FormAxisInput>(f => { SetText(f, "开间(mm):", "2*6000"); SetText(f, "进深(mm):", "4500"); Ok(f); });
            Assert.Equal(Result.Succeeded, host.Run("TEleZJ", AddinHost.Mm(1000, 2000)));
            var grids = host.All<Grid>().ToDictionary(g => g.Name, g => ((Line)g.Curve));
            Assert.Equal(new[] { "1", "2", "3", "A", "B" }, grids.Keys.OrderBy(n => n));
            Assert.Equal(7000, grids["2"].GetEndPoint(0).X * 304.8, 1);
            // Line B is one depth above the pick at y 2000, so 2000 + 4500 = 6500.
            Assert.Equal(6500, grids["B"].GetEndPoint(0).Y * 304.8, 1);
        }
    

        [Fact]
        public void YHMakesRadialAndRingGrids()
        {
            var host = new AddinHost();
            host.Answer<FormAxisInput>(f => { SetText(f, "进深(mm):", "2*3000"); SetText(f, "开间角度(度):", "2*45"); SetText(f, "起始角(度):", "30"); Ok(f); });
            Assert.Equal(Result.Succeeded, host.Run("TEleYH", AddinHost.Mm(0, 0)));
            var grids = host.All<Grid>().ToDictionary(g => g.Name, g => g.Curve);
            // Two 45° spans give radials 1 to 3, and two depths give rings A to C.
            Assert.Equal(new[] { "1", "2", "3", "A", "B", "C" }, grids.Keys.OrderBy(n => n));
            XYZ p = grids["2"].GetEndPoint(0);
            // Radial 2 lies one 45° span past the 30° start, measured about the pick at the
            // origin: 30 + 45 = 75 degrees.
            Assert.Equal(75, Math.Atan2(p.Y, p.X) * 180 / Math.PI, 1);
            Assert.Equal(12000, ((Arc)grids["C"]).Radius * 304.8, 1);
        }

        [Fact]
        public void GridFromTxtMakesOneGridPerLine()
        {
            var host = new AddinHost();
            string file = Path.GetFullPath("axes.txt");
            File.WriteAllText(file, "0,0,0,6,A\n6，0，6，6，B\nbad line\n0,0,12,0,\n1,1,9,9,A\n");
            AnswerFile(host, file);
            Assert.Equal(Result.Succeeded, host.Run("TEleGridFromTxt"));
            var grids = host.All<Grid>().ToDictionary(g => g.Name, g => (Line)g.Curve);
            Assert.Equal(new[] { "A", "B", "C" }, grids.Keys.OrderBy(n => n));
            Assert.Equal(6000, grids["A"].GetEndPoint(0).Y * 304.8, 1);
            Assert.Equal(12000, grids["C"].Length * 304.8, 1);
            Assert.Equal(Result.Cancelled, host.Run("TEleGridFromTxt"));
        }
    

        /// <summary>A 2x1 bay orthogonal grid: lines 1,2,3 at x = 0, 6000, 12000 and A,B at y = 0, 6000.</summary>
        static AddinHost Gridded()
        {
            var host = new AddinHost();
            // Two 6000 bays across and one 6000 depth, inserted at the origin.
            host.Answer<FormAxisInput>(f => { SetText(f, "开间(mm):", "2*6000"); SetText(f, "进深(mm):", "6000"); Ok(f); });
            host.Run("TEleZJ", AddinHost.Mm(0, 0));
            // Clearing the list of shown forms means tests that check host.Shown see only the
            // forms of their own command.
            host.Shown.Clear();
            // Placement commands run on the 标高 2 plan. The 标高 1 plan is refused for walls, as
            // PlacingRefusesWithoutStoreyOrSection checks.
            host.Doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == "标高 2");
            return host;
        }

        [Fact]
        public void AxisWallPlacesWallsAlongPickedAxes()
        {
            var host = Gridded();
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            string message = "";
            var said = Said(host);
            var r = host.Run("TEleAxisWall", ref message, AddinHost.Mm(3000, 0));
            // Joining message with every message-box text makes a failing assertion show whatever
            // the command reported.
            Assert.Equal("", message + string.Join(";", said));
            Assert.Equal(Result.Succeeded, r);
            Assert.Single(host.All<Wall>());
        }
    

        [Fact]
        public void ColumnsAtWindowedCrossingsThenBeamsBetweenThem()
        {
            var host = Gridded();
            LoadFamily(host, "柱/混凝土/GS-矩形柱-混凝土.rfa");
            LoadFamily(host, "框架/混凝土/GS-矩形框架-混凝土.rfa");
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            var said = Said(host);
            // The box spans x -500 to 12500 and y 5500 to 6500. It encloses grid B's three
            // crossings at y 6000 and the two bays between them, but not grid A.
            var row = new Autodesk.Revit.UI.Selection.PickedBox(AddinHost.Mm(-500, 5500), AddinHost.Mm(12500, 6500));
            Assert.Equal(Result.Succeeded, host.Run("TEleRectColumn", row));
            var cols = host.All<FamilyInstance>().Select(c => ((LocationPoint)c.Location).Point.X * 304.8).OrderBy(x => x);
            // Rounding removes floating noise from the feet-to-millimetre conversion before the
            // exact comparison.
            Assert.Equal(new[] { 0.0, 6000, 12000 }, cols.Select(x => Math.Round(x)));
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisBeam", row));
            var beams = host.All<FamilyInstance>().Where(b => b.Location is LocationCurve).Select(b => ((LocationCurve)b.Location).Curve)
                .Select(c => Math.Round(c.GetEndPoint(0).X * 304.8) + "-" + Math.Round(c.GetEndPoint(1).X * 304.8) + "@" + Math.Round(c.GetEndPoint(0).Z * 304.8));
            // One beam per bay between the windowed crossings, both at z 3000.
            Assert.Equal(new[] { "0-6000@3000", "6000-12000@3000" }, beams.OrderBy(b => b));
            Assert.Empty(said);
        }
    

        /// <summary>The grid with a 200 wall between 标高 1 and 标高 2 along A from 1 to 2.</summary>
        static AddinHost Walled()
        {
            var host = Gridded();
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            host.Run("TEleAxisWall", AddinHost.Mm(3000, 0));
            return host;
        }

        /// <summary>The wall's pick: a point on it in plan, the wall itself in 3D.</summary>
        static object PickWall(AddinHost host, bool in3D)
        {
            // In plan the answer is a point 2000 mm along the wall. In 3D the single 3D view
            // becomes active and the wall's element id is the answer instead.
            if (!in3D) return AddinHost.Mm(2000, 0);
            host.Doc.ActiveView = host.All<View3D>().Single();
            return host.All<Wall>().Single().Id;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void WallHoleOpensThePickedWall(bool in3D)
        {
            var host = Walled();
            var said = Said(host);
            Assert.Equal(Result.Succeeded, host.Run("TEleWallHole", PickWall(host, in3D)));
            Assert.Empty(said);
            Opening o = host.All<Opening>().Single();
            Assert.Equal(host.All<Wall>().Single().Id, o.Host.Id);
            // The opening is expected to be centred at x 3000 on the 0 to 6000 wall, 1000 wide
            // (2500 to 3500), and to run from 500 to 2500 high.
            Assert.Equal("2500,0,500 3500,0,2500", string.Join(" ", o.BoundaryRect.Select(p => $"{p.X * 304.8:0},{p.Y * 304.8:0},{p.Z * 304.8:0}")));
        }
    

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LBeamSplitsTheWallAroundACouplingBeam(bool in3D)
        {
            var host = Walled();
            var said = Said(host);
            Assert.Equal(Result.Succeeded, host.Run("TEleLBeam", PickWall(host, in3D)));
            Assert.Empty(said);
            Func<Curve, string> span = c => $"{c.GetEndPoint(0).X * 304.8:0}-{c.GetEndPoint(1).X * 304.8:0}";
            // The 0 to 6000 wall is expected to be cut into 0-2500 and 3500-6000, leaving a 1000
            // gap for the coupling beam.
            Assert.Equal(new[] { "0-2500", "3500-6000" }, host.All<Wall>().Select(w => span(((LocationCurve)w.Location).Curve)).OrderBy(w => w));
            FamilyInstance beam = host.All<FamilyInstance>().Single();
            Assert.Equal("2500-3500", span(((LocationCurve)beam.Location).Curve));
            // The type name pairs the wall's 200 thickness with a 2000 depth.
            Assert.Equal("200x2000", beam.Symbol.Name);
        }
    

        [Theory]
        [InlineData("TEleWall", "ID_StructuralWall")]
        [InlineData("TEleBeam", "ID_Beam")]
        [InlineData("TEleColumn", "ID_StructuralColumn")]
        [InlineData("TEleSlab", "ID_StructuralFloor")]
        [InlineData("TEleLine", "ID_ModelLine")]
        [InlineData("TEleInsertDWG", "ID_32959")]
        public void PostingCommandsPostTheHostTool(string button, string posted)
        {
            var host = new AddinHost();
            Assert.Equal(Result.Succeeded, host.Run(button));
            // Each button must post exactly one host command and place nothing itself.
            Assert.Equal(posted, UIApplication.PostedCommands.Single().Name);
        }
    

        [Theory]
        [InlineData("0")]
        [InlineData("2*-6000")]
        [InlineData("0*6000")]
        [InlineData("6000m")]
        public void AxisInputRefusesBadSpacings(string spacing)
        {
            var host = new AddinHost();
            var said = Said(host);
            host.Answer<FormAxisInput>(f => { SetText(f, "开间(mm):", spacing); Ok(f); });
            // The command still returns Succeeded. The refusal arrives only as a message box, and
            // no grid is made.
            Assert.Equal(Result.Succeeded, host.Run("TEleZJ", AddinHost.Mm(0, 0)));
            Assert.Equal("轴线间距输入有误", said.Single());
            Assert.Empty(host.All<Grid>());
        }

        [Theory]
        [InlineData("A", "B")]
        [InlineData("H", "J")]
        [InlineData("1/A", "1/B")]
        [InlineData("2/3", "2/4")]
        [InlineData("9", "10")]
        [InlineData("", null)]
        public void NextAxisNoSkipsI(string no, string next) => Assert.Equal(next, new TZJMesh().GetNextAxisNo(no));

        [Theory]
        [InlineData("TEleAxisWall", "标高 1", "标高 1不能布置墙!")]
        [InlineData("TEleAxisBeam", "标高 2", "当前截面尺寸表中没有截面，请先增加截面!")]
        [InlineData("TEleRectColumn", "标高 2", "当前截面尺寸表中没有截面，请先增加截面!")]
        public void PlacingRefusesWithoutStoreyOrSection(string button, string view, string refusal)
        {
            var host = Gridded();
            // The first row runs in the 标高 1 plan. The other rows run in 标高 2 without loading any
            // section family, so the section tables are empty.
            host.Doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == view);
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            var said = Said(host);
            // A refusal is still a Succeeded result, shown as a single message box with nothing
            // placed.
            Assert.Equal(Result.Succeeded, host.Run(button, AddinHost.Mm(0, 0)));
            Assert.Equal(refusal, said.Single());
            Assert.Empty(host.All<Wall>());
            Assert.Empty(host.All<FamilyInstance>());
        }

        [Fact]
        public void PlanCommandIn3DAsksForTheStorey()
        {
            var host = Gridded();
            host.Doc.ActiveView = host.All<View3D>().Single();
            // The storey dialog is answered by choosing 标高 2 from its only list box. The command
            // then switches to that plan and places the wall on grid B at y 6000.
            host.Answer<FormSelectJianLayer>(f => { f.Controls.OfType<ListBox>().Single().SelectedItem = "标高 2"; f.DialogResult = DialogResult.OK; });
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisWall", AddinHost.Mm(3000, 6000)));
            Assert.Equal("标高 2", host.Doc.ActiveView.Name);
            Assert.Equal(6000, ((LocationCurve)host.All<Wall>().Single().Location).Curve.GetEndPoint(0).Y * 304.8, 1);
        }
    

        [Fact]
        public void AxisWallOnARingFollowsTheArcBetweenRadials()
        {
            var host = new AddinHost();
            // No start angle is typed. The wall's start on y = 0 shows that the radials then begin
            // at 0°.
            host.Answer<FormAxisInput>(f => { SetText(f, "进深(mm):", "3000"); SetText(f, "开间角度(度):", "2*45"); Ok(f); });
            host.Run("TEleYH", AddinHost.Mm(0, 0));
            host.Doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == "标高 2");
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            var said = Said(host);
            // The pick is at radius 6000 and 22.5° (π/8), halfway between the 0° and 45° radials
            // on the ring at 6000.
            double c = Math.Cos(Math.PI / 8) * 6000, si = Math.Sin(Math.PI / 8) * 6000;
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisWall", AddinHost.Mm(c, si)));
            Assert.Empty(said);
            var arc = (Arc)((LocationCurve)host.All<Wall>().Single().Location).Curve;
            host.Doc.SaveAs("/tmp/grids-arc.rvt");
            Assert.Equal(6000, arc.Radius * 304.8, 1);
            Assert.Equal(0, arc.GetEndPoint(0).Y * 304.8, 1);
            // The arc ends on the 45° radial: x = 6000 · cos 45° = 6000 · √0.5 ≈ 4243.
            Assert.Equal(6000 * Math.Sqrt(0.5), arc.GetEndPoint(1).X * 304.8, 1);
        }
    

        [Fact]
        public void MultiLayerRepeatsThePickOnStoreysOfTheSameModel()
        {
            var host = new AddinHost();
            using (var t = new Transaction(host.Doc, "标高"))
            {
                t.Start();
                // A third level at 6000 mm with its own plan, so a storey exists above 标高 2.
                Level l3 = Level.Create(host.Doc, 6000 / 304.8);
                l3.Name = "标高 3";
                ViewPlan.Create(host.Doc, host.All<ViewPlan>().First().GetTypeId(), l3.Id);
                t.Commit();
            }
            host.Answer<FormAxisInput>(f => Ok(f));
            host.Run("TEleZJ", AddinHost.Mm(0, 0));
            using (var t = new Transaction(host.Doc, "同时修改"))
            {
                t.Start();
                host.All<Level>().First(l => l.Name == "标高 3").LookupParameter("同时修改").Set("是");
                t.Commit();
            }
            host.Doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == "标高 2");
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            TElement.m_bMultiLayer = true;
            try { Assert.Equal(Result.Succeeded, host.Run("TEleAxisWall", AddinHost.Mm(3000, 0))); }
            finally { TElement.m_bMultiLayer = false; }
            // Besides the wall based on 标高 1, a second one based on 标高 2 is expected on the storey
            // of the flagged level 标高 3.
            Assert.Equal(new[] { "标高 1", "标高 2" }, host.All<Wall>().Select(w => host.Doc.GetElement(w.LevelId).Name).OrderBy(n => n));
        }
    

        [Fact]
        public void PointPicksPlaceAColumnWhereClickedAndABeamInTheClickedBay()
        {
            var host = Gridded();
            LoadFamily(host, "柱/混凝土/GS-矩形柱-混凝土.rfa");
            LoadFamily(host, "框架/混凝土/GS-矩形框架-混凝土.rfa");
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            // Two points on grid B place columns at the crossings (0, 6000) and (6000, 6000).
            Assert.Equal(Result.Succeeded, host.Run("TEleRectColumn", AddinHost.Mm(0, 6000), AddinHost.Mm(6000, 6000)));
            // Points at the bay midpoints pick the bays 0-6000 and 6000-12000 of grid B.
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisBeam", AddinHost.Mm(3000, 6000), AddinHost.Mm(9000, 6000)));
            var beams = host.All<FamilyInstance>().Where(b => b.Location is LocationCurve).Select(b => ((LocationCurve)b.Location).Curve)
                .Select(c => $"{c.GetEndPoint(0).X * 304.8:0}-{c.GetEndPoint(1).X * 304.8:0}");
            Assert.Equal(new[] { "0-6000", "6000-12000" }, beams.OrderBy(b => b));
            Assert.Equal(2, host.All<FamilyInstance>().Count(c => c.Location is LocationPoint));
        }
    

        [Fact]
        public void AddedSectionIsPlacedByTheNextPick()
        {
            var host = Gridded();
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            var said = Said(host);
            // The section form is confirmed with its default values. btnOk is found by a recursive
            // search.
            host.Answer<FormSectionInput2>(f => f.Controls.Find("btnOk", true).Cast<System.Windows.Forms.Button>().Single().PerformClick());
            // During the pick, this action presses 增加 in the parameter table window, which opens
            // the section form answered above.
            Action add = () => System.Windows.Forms.Application.OpenForms.OfType<FormParamTable>().Single().Controls.Cast<Control>()
                .SelectMany(c => c.Controls.OfType<System.Windows.Forms.Button>()).First(b => b.Text == "增加").PerformClick();
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisBeam", add, AddinHost.Mm(3000, 6000)));
            Assert.Empty(said);
            Assert.Contains("FormSectionInput2:截面输入", host.Shown);
            FamilyInstance beam = host.All<FamilyInstance>().Single();
            // The newly added 200x500 section is the one the following pick places.
            Assert.Equal("GS-矩形框架-混凝土 200x500", beam.Symbol.Family.Name + " " + beam.Symbol.Name);
            // The pick at (3000, 6000) yields the full 6000 bay of grid B.
            Assert.Equal(6000, ((LocationCurve)beam.Location).Curve.Length * 304.8, 1);
        }
    

        /// <summary>The user typing a value into the row of the modeless parameter window while the pick waits.</summary>
        static Action Type<T>(string label, string value) where T : Form => () => SetText(System.Windows.Forms.Application.OpenForms.OfType<T>().Single(), label, value);

        [Theory]
        [InlineData("偏心(mm)", "100", "100 0 0")]
        [InlineData("墙底左(下)端标高差(mm)", "500", "0 250 0")]
        [InlineData("墙顶右(上)端标高差(mm)", "-300", "0 0 -150")]
        public void WallParametersInMmShiftTheWall(string label, string value, string yBaseTop)
        {
            var host = Gridded();
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            // The value is typed before the pick and set back to 0 after it, so it does not carry
            // over to later runs.
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisWall", Type<FormParamWall>(label, value), AddinHost.Mm(3000, 0), Type<FormParamWall>(label, "0")));
            Wall w = host.All<Wall>().Single();
            var c = ((LocationCurve)w.Location).Curve;
            // An offset of 100 moves the wall line to y 100. A typed height difference shows up as
            // half its value on the base or top offset: 500 becomes 250, and -300 becomes -150.
            Assert.Equal(yBaseTop, $"{c.GetEndPoint(0).Y * 304.8:0} {w.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble() * 304.8:0} {w.get_Parameter(BuiltInParameter.WALL_TOP_OFFSET).AsDouble() * 304.8:0}");
        }
    

        [Fact]
        public void ColumnOffsetInMmMovesTheColumn()
        {
            var host = Gridded();
            LoadFamily(host, "柱/混凝土/GS-矩形柱-混凝土.rfa");
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            Assert.Equal(Result.Succeeded, host.Run("TEleRectColumn", Type<FormParamColumn>("X向偏心(mm)", "100"), AddinHost.Mm(6000, 0), Type<FormParamColumn>("X向偏心(mm)", "0")));
            XYZ p = ((LocationPoint)host.All<FamilyInstance>().Single().Location).Point;
            // An X offset of 100 moves the column from x 6000 to 6100.
            Assert.Equal("6100,0", $"{p.X * 304.8:0},{p.Y * 304.8:0}");
        }
    }
}
