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
    public class GridsTests
    {
        static void SetText(Form f, string label, string value)
        {
            Control[] c = f.Controls.Cast<Control>().ToArray();
            int i = Array.FindIndex(c, x => x is Label && x.Text == label);
            c[i + 1].Text = value;
        }

        static void Ok(Form f) => f.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == "确定").PerformClick();

        /// <summary>Types the path into the next file dialog and presses its Open button.</summary>
        static void AnswerFile(AddinHost host, string path)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            Type form = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
            var answers = (Dictionary<Type, Action<Form>>)typeof(AddinHost).GetField("m_answers", any).GetValue(host);
            answers[form] = f =>
            {
                object d = form.GetField("owner", any).GetValue(f);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(d)).Text = path;
                ((System.Windows.Forms.Button)typeof(FileDialog).GetField("openSaveButton", any).GetValue(d)).PerformClick();
            };
        }

        /// <summary>Keeps the text of the next message box.</summary>
        static List<string> Said(AddinHost host)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            Type form = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            var said = new List<string>();
            var answers = (Dictionary<Type, Action<Form>>)typeof(AddinHost).GetField("m_answers", any).GetValue(host);
            answers[form] = f => said.Add((string)form.GetField("msgbox_text", any).GetValue(f));
            return said;
        }

        /// <summary>Loads a family of the add-in's library into the document, as a project that already uses it.</summary>
        static void LoadFamily(AddinHost host, string file)
        {
            using (var t = new Transaction(host.Doc, "载入族"))
            {
                t.Start();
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
            Assert.Equal(6500, grids["B"].GetEndPoint(0).Y * 304.8, 1);
        }
    

        [Fact]
        public void YHMakesRadialAndRingGrids()
        {
            var host = new AddinHost();
            host.Answer<FormAxisInput>(f => { SetText(f, "进深(mm):", "2*3000"); SetText(f, "开间角度(度):", "2*45"); SetText(f, "起始角(度):", "30"); Ok(f); });
            Assert.Equal(Result.Succeeded, host.Run("TEleYH", AddinHost.Mm(0, 0)));
            var grids = host.All<Grid>().ToDictionary(g => g.Name, g => g.Curve);
            Assert.Equal(new[] { "1", "2", "3", "A", "B", "C" }, grids.Keys.OrderBy(n => n));
            XYZ p = grids["2"].GetEndPoint(0);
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
            host.Answer<FormAxisInput>(f => { SetText(f, "开间(mm):", "2*6000"); SetText(f, "进深(mm):", "6000"); Ok(f); });
            host.Run("TEleZJ", AddinHost.Mm(0, 0));
            host.Shown.Clear();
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
            var row = new Autodesk.Revit.UI.Selection.PickedBox(AddinHost.Mm(-500, 5500), AddinHost.Mm(12500, 6500));
            Assert.Equal(Result.Succeeded, host.Run("TEleRectColumn", row));
            var cols = host.All<FamilyInstance>().Select(c => ((LocationPoint)c.Location).Point.X * 304.8).OrderBy(x => x);
            Assert.Equal(new[] { 0.0, 6000, 12000 }, cols.Select(x => Math.Round(x)));
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisBeam", row));
            var beams = host.All<FamilyInstance>().Where(b => b.Location is LocationCurve).Select(b => ((LocationCurve)b.Location).Curve)
                .Select(c => Math.Round(c.GetEndPoint(0).X * 304.8) + "-" + Math.Round(c.GetEndPoint(1).X * 304.8) + "@" + Math.Round(c.GetEndPoint(0).Z * 304.8));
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

        [Fact]
        public void WallHoleOpensThePickedWall()
        {
            var host = Walled();
            var said = Said(host);
            Assert.Equal(Result.Succeeded, host.Run("TEleWallHole", AddinHost.Mm(2000, 0)));
            Assert.Empty(said);
            Opening o = host.All<Opening>().Single();
            Assert.Equal(host.All<Wall>().Single().Id, o.Host.Id);
            Assert.Equal("2500,0,500 3500,0,2500", string.Join(" ", o.BoundaryRect.Select(p => $"{p.X * 304.8:0},{p.Y * 304.8:0},{p.Z * 304.8:0}")));
        }
    

        [Fact]
        public void LBeamSplitsTheWallAroundACouplingBeam()
        {
            var host = Walled();
            var said = Said(host);
            Assert.Equal(Result.Succeeded, host.Run("TEleLBeam", AddinHost.Mm(2000, 0)));
            Assert.Empty(said);
            Func<Curve, string> span = c => $"{c.GetEndPoint(0).X * 304.8:0}-{c.GetEndPoint(1).X * 304.8:0}";
            Assert.Equal(new[] { "0-2500", "3500-6000" }, host.All<Wall>().Select(w => span(((LocationCurve)w.Location).Curve)).OrderBy(w => w));
            FamilyInstance beam = host.All<FamilyInstance>().Single();
            Assert.Equal("2500-3500", span(((LocationCurve)beam.Location).Curve));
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
            Assert.Equal(posted, UIApplication.PostedCommands.Single().Name);
        }
    }
}
