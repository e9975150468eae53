/*
 * Tests for the commands that modify, delete or copy model elements, each run on the small storey
 * that Model builds. Model gives every kind of element a second type in use, since the add-in's
 * size tables hold only types that members use. Said and AnswerBox reach AddinHost's private
 * m_answers dictionary through reflection to read or answer message boxes. Static fields of
 * command classes set by a test are restored in finally blocks, because their values would
 * otherwise carry into later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
        /// <summary>
        /// The FamilyLib folder is looked up next to the test assembly.
        /// </summary>
        static readonly string s_lib = Path.Combine(Path.GetDirectoryName(typeof(ModifyTests).Assembly.Location), "FamilyLib");

        /// <summary>Storey 标高 1-标高 2, its plan active (other types used by a column at (6000,3000), beam (0,9000)-(6000,9000), wall (9000,0)-(9000,6000), floor (7000,7000)-(8000,8000)): a wall (0,0)-(6000,0), a 400x400 column at (0,3000), a beam (0,6000)-(6000,6000), a floor (0,0)-(6000,6000).</summary>
        static AddinHost Model(out Wall wall, out FamilyInstance col, out FamilyInstance beam, out Floor floor)
        {
            var host = new AddinHost();
            // Rectangle is the selection mode the tests assume; a test that changes it puts it
            // back.
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            Document doc = host.Doc;
            Level l1 = host.All<Level>().First(l => l.Name == "标高 1"), l2 = host.All<Level>().First(l => l.Name == "标高 2");
            using (var t = new Transaction(doc, "model"))
            {
                t.Start();
                WallType wt = host.All<WallType>().First();
                // Duplicating the first wall type makes the types GS-200 and GS-100 that the
                // assertions name.
                wall = MakeWall(doc, Mm(0, 0), Mm(6000, 0), wt.Duplicate("GS-200").Id, l1, l2);
                MakeWall(doc, Mm(9000, 0), Mm(9000, 6000), wt.Duplicate("GS-100").Id, l1, l2);
                // Each call returns the family's own type and a 200-wide copy, and the two columns
                // and two beams take one type each.
                FamilySymbol[] c = Symbols(doc, "柱\\混凝土\\GS-矩形柱-混凝土.rfa"), b = Symbols(doc, "框架\\混凝土\\GS-矩形框架-混凝土.rfa");
                col = doc.Create.NewFamilyInstance(Mm(0, 3000), c[0], l1, StructuralType.Column);
                doc.Create.NewFamilyInstance(Mm(6000, 3000), c[1], l1, StructuralType.Column).get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(l2.Id);
                col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(l2.Id);
                // The beams lie at z 3000 on 标高 2.
                beam = doc.Create.NewFamilyInstance(Line.CreateBound(Mm(0, 6000, 3000), Mm(6000, 6000, 3000)), b[0], l2, StructuralType.Beam);
                doc.Create.NewFamilyInstance(Line.CreateBound(Mm(0, 9000, 3000), Mm(6000, 9000, 3000)), b[1], l2, StructuralType.Beam);
                var profile = new CurveArray();
                XYZ[] p = { Mm(0, 0, 3000), Mm(6000, 0, 3000), Mm(6000, 6000, 3000), Mm(0, 6000, 3000) };
                // The modulo closes the loop, so the last edge runs from p[3] back to p[0].
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
                floor = doc.Create.NewSlab(profile, l2, null, 0, true);
                floor.FloorType = (FloorType)floor.FloorType.Duplicate("GS-150");
                profile = new CurveArray();
                p = new[] { Mm(7000, 7000, 3000), Mm(8000, 7000, 3000), Mm(8000, 8000, 3000), Mm(7000, 8000, 3000) };
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
                doc.Create.NewSlab(profile, l2, null, 0, true).FloorType = (FloorType)floor.FloorType.Duplicate("GS-120");
                t.Commit();
            }
            doc.ActiveView = host.All<ViewPlan>().First(v => v.Name == "标高 2");
            return host;
        }

        static Wall MakeWall(Document doc, XYZ a, XYZ b, ElementId type, Level l1, Level l2)
        {
            // Each wall is made 3000 mm high and structural, then its top is tied to l2.
            Wall w = Wall.Create(doc, Line.CreateBound(a, b), type, l1.Id, 3000 / 304.8, 0, false, true);
            w.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(1);
            w.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(l2.Id);
            return w;
        }

        /// <summary>Keeps the texts of the message boxes the next commands show.</summary>
        static List<string> Said(AddinHost host)
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Instance;
            // The private nested MessageBoxForm type of MessageBox is the key under which its
            // boxes are answered.
            Type form = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            var said = new List<string>();
            var answers = (Dictionary<Type, Action<Form>>)typeof(AddinHost).GetField("m_answers", any).GetValue(host);
            Action<Form> a = null;
            // The handler stores the box's private msgbox_text and registers itself again, so it
            // records every later box and not only the first.
            a = f => { said.Add((string)form.GetField("msgbox_text", any).GetValue(f)); answers[form] = a; };
            answers[form] = a;
            return said;
        }

        /// <summary>Answers the next message box with the given button.</summary>
        static void AnswerBox(AddinHost host, DialogResult r)
        {
            var answers = (Dictionary<Type, Action<Form>>)typeof(AddinHost).GetField("m_answers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host);
            // Setting DialogResult closes the modal box with that answer.
            answers[typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)] = f => f.DialogResult = r;
        }

        /// <summary>The family's own type and a 200-wide copy (the add-in drops types no member uses).</summary>
        static FamilySymbol[] Symbols(Document doc, string file)
        {
            doc.LoadFamily(Path.Combine(s_lib, file), out Family f);
            var s = (FamilySymbol)doc.GetElement(f.GetFamilySymbolIds().First());
            // The copy's name keeps the part after the first 'x', e.g. "400x400" becomes
            // "200x400", and its b parameter is set to match.
            var s2 = (FamilySymbol)s.Duplicate("200x" + s.Name.Split('x')[1]);
            s2.LookupParameter("b").Set(200 / 304.8);
            return new[] { s, s2 };
        }

        /// <summary>
        /// Because this changes the type, every instance of that symbol takes the new size.
        /// </summary>
        static void Size(FamilySymbol s, double mm) { s.LookupParameter("b").Set(mm / 304.8); s.LookupParameter("h").Set(mm / 304.8); }

        /// <summary>A window over one member gives it the size table's first type (column, beam, wall, slab).</summary>
        [Theory]
        [InlineData("TEleModCol", -200, 2800, 200, 3200, "200x400|300x600|GS-200|GS-150")]
        [InlineData("TEleModBeam", -200, 5800, 6200, 6200, "400x400|200x600|GS-200|GS-150")]
        [InlineData("TEleModWall", -200, -200, 6200, 200, "400x400|300x600|GS-100|GS-150")]
        [InlineData("TEleModSlab", -200, -200, 6200, 6200, "400x400|300x600|GS-200|GS-120")]
        public void ModSectionTakesTheTablesType(string button, double x1, double y1, double x2, double y2, string types)
        {
            var host = Model(out Wall wall, out FamilyInstance col, out FamilyInstance beam, out Floor floor);
            Assert.Equal(Result.Succeeded, host.Run(button, new PickedBox(Mm(x1, y1), Mm(x2, y2))));
            // Only the windowed member changes, and it takes the other type in use, e.g. the
            // column goes from 400x400 to 200x400.
            Assert.Equal(types, string.Join("|", col.Symbol.Name, beam.Symbol.Name, wall.WallType.Name, floor.FloorType.Name));
        }

        /// <summary>
        /// Counts print as walls|columns|beams|floors.
        /// </summary>
        static string Counts(AddinHost host) => string.Join("|", host.All<Wall>().Count(),
            host.All<FamilyInstance>().Count(f => f.StructuralType == StructuralType.Column), host.All<FamilyInstance>().Count(f => f.StructuralType == StructuralType.Beam), host.All<Floor>().Count());

        /// <summary>A point on a straight wall reverses it; a window only shows local axes.</summary>
        [Theory]
        [InlineData(true, 6000)]
        [InlineData(false, 0)]
        public void ChangeWallDirReversesThePickedWall(bool point, double startX)
        {
            var host = Model(out _, out _, out _, out _);
            TSelectPointElement.m_selectMethod = point ? TSelectMethod.One : TSelectMethod.Rectangle;
            // A point is passed in One mode and a window in Rectangle mode, and finally restores
            // Rectangle even if the run throws.
            try { Assert.Equal(Result.Succeeded, host.Run("TEleChangeWallDir", point ? (object)Mm(3000, 0) : new PickedBox(Mm(-200, -200), Mm(6200, 200)))); }
            finally { TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle; }
            // After a point pick the wall runs from x 6000 to 0; after a window it keeps running
            // from 0 to 6000.
            Line l = (Line)((LocationCurve)host.All<Wall>().Single(w => w.WallType.Name == "GS-200").Location).Curve;
            Assert.Equal(startX, l.GetEndPoint(0).X * 304.8, 3);
            Assert.Equal(6000 - startX, l.GetEndPoint(1).X * 304.8, 3);
            Assert.Equal(0, l.GetEndPoint(1).Y * 304.8, 3);
            // Reversing must neither add nor delete elements.
            Assert.Equal("2|2|2|2", Counts(host));
        }

        /// <summary>Walls | columns | beams | floors left after deleting the kinds ticked in a window over the storey.</summary>
        [Theory]
        [InlineData(true, false, false, false, "2|0|2|2")]
        [InlineData(false, true, true, true, "0|2|0|0")]
        public void DelGraphDeletesTheTickedKinds(bool col, bool wall, bool beam, bool slab, string left)
        {
            var host = Model(out _, out _, out _, out _);
            // The command type is fetched from the loaded add-in assembly, and its public static
            // flags are set by reflection.
            Type t = host.Addin.GetType("PrivoNia.TEleDelGraph");
            void Set(bool c, bool w, bool b, bool s) { t.GetField("m_bDelCol").SetValue(null, c); t.GetField("m_bDelWall").SetValue(null, w); t.GetField("m_bDelBeam").SetValue(null, b); t.GetField("m_bDelSlab").SetValue(null, s); }
            Set(col, wall, beam, slab);
            // The window covers the whole model, so only the ticked flags decide what is deleted,
            // e.g. columns alone leave 2|0|2|2.
            try { Assert.Equal(Result.Succeeded, host.Run("TEleDelGraph", new PickedBox(Mm(-500, -500), Mm(10000, 10000)))); }
            finally { Set(true, true, true, true); }
            Assert.Equal(left, Counts(host));
        }

        /// <summary>Bottom-flush (type 6, 0.1 m): a grid through the column (made 500x500) puts its bottom edge 100 below the grid; a grid away from it does nothing.</summary>
        [Theory]
        [InlineData(2700, 2850)]
        [InlineData(3100, 3250)]
        [InlineData(2000, 3000)]
        public void PSMovesTheColumnFlushWithTheGrid(double gridY, double colY)
        {
            var host = Model(out _, out FamilyInstance col, out _, out _);
            // The grid and the 500x500 resize share one transaction. The resize changes the shared
            // type, so the column now spans y 2750 to 3250.
            using (var t = new Transaction(host.Doc, "grid")) { t.Start(); Grid.Create(host.Doc, Line.CreateBound(Mm(-1000, gridY), Mm(10000, gridY))); Size(col.Symbol, 500); t.Commit(); }
            Assert.Equal(Result.Succeeded, host.Run("TElePS", new PickedBox(Mm(-300, 2700), Mm(300, 3300))));
            XYZ p = ((LocationPoint)col.Location).Point;
            Assert.Equal(0, p.X * 304.8, 2);
            // At gridY 2700 the centre goes to 2850, whose bottom edge 2600 is 100 below the grid;
            // a grid at 2000 misses the column, which stays at 3000.
            Assert.Equal(colY, p.Y * 304.8, 2);
        }

        /// <summary>With one reference point at its default -0.05 m, the column's top or bottom offset becomes -50.</summary>
        [Theory]
        [InlineData(true, BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM)]
        [InlineData(false, BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM)]
        public void ModHSetsTheTopOrBottom(bool top, BuiltInParameter changed)
        {
            var host = Model(out _, out FamilyInstance col, out _, out _);
            FieldInfo f = host.Addin.GetType("PrivoNia.TEleModH").GetField("m_bTopH");
            f.SetValue(null, top);
            // The window around (0,3000) selects only the first column, and the flag is restored
            // to true afterwards.
            try { Assert.Equal(Result.Succeeded, host.Run("TEleModH", new PickedBox(Mm(-300, 2700), Mm(300, 3300)))); }
            finally { f.SetValue(null, true); }
            Assert.Equal(-50, col.get_Parameter(changed).AsDouble() * 304.8, 3);
            // The offset that was not chosen must still be 0.
            Assert.Equal(0, col.get_Parameter(top ? BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM : BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).AsDouble(), 6);
        }

        /// <summary>After OK the openings cut earlier in architectural walls go; those in structural walls stay.</summary>
        [Theory]
        [InlineData(DialogResult.OK, 1)]
        [InlineData(DialogResult.Cancel, 2)]
        public void CutArchWallDeletesOldCutHoles(DialogResult answer, int left)
        {
            var host = Model(out Wall wall, out _, out _, out _);
            using (var t = new Transaction(host.Doc, "holes"))
            {
                t.Start();
                // The last argument false makes this wall architectural, unlike the structural
                // walls Model creates.
                Wall arch = Wall.Create(host.Doc, Line.CreateBound(Mm(0, 12000), Mm(6000, 12000)), wall.WallType.Id, wall.LevelId, 3000 / 304.8, 0, false, false);
                host.Doc.Create.NewOpening(arch, Mm(1000, 12000, 0), Mm(2000, 12000, 2000));
                host.Doc.Create.NewOpening(wall, Mm(1000, 0, 0), Mm(2000, 0, 2000));
                t.Commit();
            }
            host.Reopen();
            AnswerBox(host, answer);
            // The answer set by AnswerBox decides whether the old openings in architectural walls
            // are deleted.
            host.Run("TEleCutArchWall");
            Assert.Equal(left, host.All<Opening>().Count());
            // In both cases the opening in the structural wall stays.
            Assert.Contains(host.All<Opening>(), o => o.Host.Id == wall.Id);
        }

        /// <summary>A beam of the linked structural model lies on an architectural wall of the host's model: the wall gets an opening under it.</summary>
        [Fact]
        public void CutArchWallCutsTheWallUnderALinkedBeam()
        {
            var host = Model(out Wall wall, out _, out _, out _);
            Document structure = host.Doc;
            // The model is saved as structure.rvt so it can be linked, which puts the beam at y
            // 6000 into the host document through the link.
            structure.SaveAs(Path.GetFullPath("structure.rvt"));
            host.Reopen();
            structure.Close(false);
            Wall arch;
            using (var t = new Transaction(host.Doc, "link"))
            {
                t.Start();
                // The architectural wall lies under that beam, from (0,6000) to (6000,6000).
                arch = Wall.Create(host.Doc, Line.CreateBound(Mm(0, 6000), Mm(6000, 6000)), wall.WallType.Id, wall.LevelId, 3000 / 304.8, 0, false, false);
                RevitLinkInstance.Create(host.Doc, "structure.rvt");
                t.Commit();
            }
            AnswerBox(host, DialogResult.OK);
            host.Run("TEleCutArchWall");
            Opening o = Assert.Single(host.All<Opening>(), x => x.Host.Id == arch.Id);
            // The opening's top lies at 3000 mm, the beam's elevation.
            Assert.Equal(3000, o.BoundaryRect.Max(p => p.Z) * 304.8, 3);
        }

        [Fact]
        public void LayerCopyCopiesTheStoreyUp()
        {
            var host = Model(out _, out _, out _, out _);
            Level l3;
            // 标高 3 is placed 3000 mm above 标高 2.
            using (var t = new Transaction(host.Doc, "level")) { t.Start(); l3 = Level.Create(host.Doc, 6000 / 304.8); l3.Name = "标高 3"; t.Commit(); }
            host.Answer<FormLayerCopy>(f =>
            {
                var list = f.Controls.OfType<CheckedListBox>().Single();
                // Ticking 标高 3 in the dialog's only checked list makes it the copy target.
                list.SetItemChecked(list.Items.IndexOf("标高 3"), true);
                f.DialogResult = DialogResult.OK;
            });
            Assert.Equal(Result.Succeeded, host.Run("TEleLayerCopy"));
            // Each count doubles, from 2|2|2|2.
            Assert.Equal("4|4|4|4", Counts(host));
            Assert.Equal(2, host.All<Wall>().Count(w => w.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId() == l3.Id));
            // The null-conditional is needed because instances without a top-level parameter yield
            // null.
            Assert.Equal(2, host.All<FamilyInstance>().Count(c => c.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM)?.AsElementId() == l3.Id));
            // Both floors and both beams have copies hosted on 标高 3.
            Assert.Equal(4, host.All<Element>().Count(e => (e is Floor || e is FamilyInstance i && i.StructuralType == StructuralType.Beam) && e.LevelId == l3.Id));
            Assert.All(host.All<FamilyInstance>().Where(i => i.StructuralType == StructuralType.Beam && i.LevelId == l3.Id), i => Assert.Equal(6000, ((LocationCurve)i.Location).Curve.GetEndPoint(0).Z * 304.8, 1));   // the copies keep their offset from the level
        }

        /// <summary>Show the first column's properties, switch to modify in the 属性 window, set 柱设计类型 to 框架柱 and window the second column (a list value shows as its text).</summary>
        [Fact]
        public void PropertySetsTheSelectedPropertyOnWindowedColumns()
        {
            var host = Model(out _, out FamilyInstance col, out _, out _);
            FamilyInstance col2 = host.All<FamilyInstance>().Single(c => c.Symbol.Name == "200x400");
            host.Run("TEleAxisNo");
            // The shared design parameters are added in a transaction so the columns have 柱设计类型 to
            // edit.
            using (var t = new Transaction(host.Doc, "params")) { t.Start(); TGsGlobal.States.GraphGroup.AddDesignShareParams(); t.Commit(); }
            Action modify = () =>
            {
                var form = Application.OpenForms.OfType<GsNetTools.TorneNoProperty>().Single();
                var grid = form.GetPropertyGrid();
                ((CPropertyManager)grid.SelectedObject).Get("DesignType").Value = "框架柱";
                GridItem root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                grid.SelectedGridItem = root.GridItems.Cast<GridItem>().SelectMany(g => g.GridItems.Cast<GridItem>()).Single(g => g.Label == "柱设计类型");
                form.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "修改属性").PerformClick();
            };
            // The picks in order are the first column to show, the modify action run in the open
            // window, and a window around the second column at (6000,3000).
            Assert.Equal(Result.Succeeded, host.Run("TEleProperty", col.Id, modify, new PickedBox(Mm(5700, 2700), Mm(6300, 3300))));
            Assert.Equal("框架柱", col2.LookupParameter("柱设计类型").AsString());
            Assert.Equal("框架柱", col.LookupParameter("柱设计类型").AsString()); // the shown column takes the edit at once
        }

        /// <summary>Showing a wall with a design property set, where the wall load tag GS-墙荷 is loaded first, tags it with the wall property type GS-墙属性.</summary>
        [Fact]
        public void PropertyTagsAShownWallWithTheWallPropertyType()
        {
            var host = Model(out Wall wall, out _, out _, out _);
            host.Run("TEleAxisNo");
            // The tag family is loaded before the wall gets a design type, so showing the wall can
            // tag it.
            using (var t = new Transaction(host.Doc, "params")) { t.Start(); TGsGlobal.States.GraphGroup.AddDesignShareParams(); host.Doc.LoadFamily(Path.Combine(s_lib, "荷载\\GS-墙荷.rfa"), out Family _); wall.LookupParameter("墙设计类型").Set("约束边缘墙"); t.Commit(); }
            host.Run("TEleProperty", wall.Id);
            // Single also checks that only one tag with use type 22 exists.
            IndependentTag tag = host.All<IndependentTag>().Single(g => TGsGlobal.States.GraphGroup.GetEleUseType(g) == 22);
            Assert.Equal("GS-墙属性", host.Doc.GetElement(tag.GetTypeId()).Name);
        }

        /// <summary>In a 3D view 计算属性 reads every wall, an arc wall of unconnected height (no top level) too.</summary>
        [Fact]
        public void PropertyIn3DReadsAnArcWallOfUnconnectedHeight()
        {
            var host = Model(out Wall wall, out _, out _, out _);
            Wall arc;
            using (var t = new Transaction(host.Doc, "arc"))
            {
                t.Start();
                // The arc wall has radius 12000 mm and sweeps 0 to π/4 about the origin. Its top
                // is never tied to a level, so its height stays unconnected at 3000 mm.
                arc = Wall.Create(host.Doc, Arc.Create(Mm(0, 0), 12000 / 304.8, 0, Math.PI / 4, XYZ.BasisX, XYZ.BasisY), wall.WallType.Id, wall.LevelId, 3000 / 304.8, 0, false, true);
                t.Commit();
            }
            host.Doc.ActiveView = host.All<View3D>().Single();
            var said = Said(host);
            // Said records any box the command shows. Passing means the command did not fail and
            // showed no message.
            Assert.NotEqual(Result.Failed, host.Run("TEleProperty", arc.Id));
            Assert.Empty(said);
        }

        /// <summary>A beam crossing 100 beyond the wall's end (within wall thickness plus half the beam) stretches the wall to its axis.</summary>
        [Fact]
        public void BeamModWallLenStretchesTheWallToTheCrossingBeam()
        {
            var host = Model(out _, out _, out FamilyInstance beam, out _);
            using (var t = new Transaction(host.Doc, "beam"))
            {
                t.Start();
                // The new beam crosses the GS-100 wall's line x 9000 at y 6100, 100 beyond the
                // wall's end at 6000.
                host.Doc.Create.NewFamilyInstance(Line.CreateBound(Mm(8000, 6100, 3000), Mm(10000, 6100, 3000)), beam.Symbol, host.Doc.GetElement(beam.LevelId) as Level, StructuralType.Beam);
                t.Commit();
            }
            Assert.Equal(Result.Succeeded, host.Run("TEleBeamModWallLen", new PickedBox(Mm(8800, -200), Mm(9200, 6200))));
            Line l = (Line)((LocationCurve)host.All<Wall>().Single(w => w.WallType.Name == "GS-100").Location).Curve;
            Assert.Equal(0, l.GetEndPoint(0).Y * 304.8, 2);
            // The start stays at 0, and the end moves to the beam's axis at 6100.
            Assert.Equal(6100, l.GetEndPoint(1).Y * 304.8, 2);
        }

        /// <summary>Reference: the wall at y=0 (200 thick), side point below it; the column (made 500x500) at (3000,1000) moves so its bottom edge lies on the face y=-100.</summary>
        [Fact]
        public void PXDQAlignsTheColumnEdgeWithTheWallFace()
        {
            var host = Model(out Wall wall, out FamilyInstance col, out _, out _);
            FamilyInstance c2;
            using (var t = new Transaction(host.Doc, "col"))
            {
                t.Start();
                c2 = host.Doc.Create.NewFamilyInstance(Mm(3000, 1000), col.Symbol, host.Doc.GetElement(col.LevelId) as Level, StructuralType.Column);
                c2.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId());
                // Resizing the shared type makes both columns 500x500.
                Size(col.Symbol, 500);
                t.Commit();
            }
            // The picks are the reference wall, a side point below it, and a window around the
            // second column.
            Assert.Equal(Result.Succeeded, host.Run("TElePXDQ", wall.Id, Mm(3000, -300), new PickedBox(Mm(2700, 700), Mm(3300, 1300))));
            XYZ p = ((LocationPoint)c2.Location).Point;
            Assert.Equal(3000, p.X * 304.8, 2);
            // The centre moves from 1000 to 150: the face at -100 plus half the 500 width.
            Assert.Equal(150, p.Y * 304.8, 2);
        }
    }
}
