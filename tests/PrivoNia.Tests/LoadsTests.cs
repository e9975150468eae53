/*
 * Tests of the load commands on a small one-storey model. Each test clears the shared static load
 * tables and tag symbols, then builds a column, a beam, a concrete wall, a brick wall and a slab.
 * It runs a load command with a window, point or button-action answer and reads back the members'
 * text load parameters. Dispose restores the static select method, delete flags and load type that
 * tests change. The remaining tests call the load-string parsing, formatting and stored-table
 * round trip directly, without running a command.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using ComboBox = System.Windows.Forms.ComboBox;
using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;

namespace PrivoNia.Tests
{
    public class LoadsTests : IDisposable
    {
        public void Dispose()
        {
            // Restores the statics these tests change: rectangle picks, every delete kind ticked,
            // and the default load type.
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            DelFlags(true, true, true, true, true);
            Static("TEleInputLoadType", "m_cLoadTypeStr", "双向导荷");
        }

        /// <summary>
        /// Sets a public static field on a type from the add-in assembly, found by its name under
        /// the PrivoNia namespace.
        /// </summary>
        static void Static(string cls, string field, object value) => typeof(TGsGlobal).Assembly.GetType("PrivoNia." + cls).GetField(field).SetValue(null, value);

        static void DelFlags(params bool[] on)
        {
            string[] kinds = { "Col", "Beam", "Wall", "Brick", "Slab" };
            // The field names are built as m_bDel + kind + Load. The argument order is column,
            // beam, wall, brick, slab, matching kinds.
            for (int i = 0; i < 5; i++) Static("TEleDelLoad", "m_bDel" + kinds[i] + "Load", on[i]);
        }

        static AddinHost Host()
        {
            var host = new AddinHost();
            // A new document: no load tables, no tag family of an earlier document.
            for (int i = 0; i < 5; i++) TGsGlobal.GetLoadTable(i).Clear();
            foreach (string c in new[] { "BeamLoad", "ColLoad", "WallLoad", "BrickLoad", "SlabLoad", "SlabDeadLive", "InputLoadType" })
                Static("TEle" + c, "m_familySymbol", null);
            // Commands run on the 标高 2 plan, the top of the modelled storey.
            host.Doc.ActiveView = host.All<View>().First(v => v.Name == "标高 2");
            return host;
        }

        static Level Level(AddinHost host, string name) => host.All<Level>().Single(l => l.Name == name);

        static FamilySymbol Symbol(AddinHost host, string file)
        {
            // The family comes from the add-in's configured library directory and is loaded inside
            // the caller's transaction. The first symbol is activated because a symbol must be
            // active before instances of it are placed.
            host.Doc.LoadFamily(Path.Combine(TGsGlobal.Application.FamilyLibDir, file), out Family fam);
            var sym = (FamilySymbol)host.Doc.GetElement(fam.GetFamilySymbolIds().First());
            sym.Activate();
            return sym;
        }

        /// <summary>Storey 标高 1 - 标高 2 (view 标高 2): a column at (0,0), a beam (0,0)-(6000,0), a concrete wall
        /// (6000,0)-(6000,4000), a brick wall (0,4000)-(6000,4000) and a slab over (0,0)-(6000,4000).</summary>
        static Element[] Model(AddinHost host)
        {
            Level l1 = Level(host, "标高 1"), l2 = Level(host, "标高 2");
            using (var t = new Transaction(host.Doc, "model"))
            {
                t.Start();
                // The column's base is on 标高 1, and its top is bound to 标高 2 on the next line.
                var col = host.Doc.Create.NewFamilyInstance(AddinHost.Mm(0, 0, l1.Elevation * 304.8), Symbol(host, @"柱\混凝土\GS-矩形柱-混凝土.rfa"), l1, StructuralType.Column);
                col.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(l2.Id);
                var beam = host.Doc.Create.NewFamilyInstance(Line.CreateBound(AddinHost.Mm(0, 0, l2.Elevation * 304.8), AddinHost.Mm(6000, 0, l2.Elevation * 304.8)),
                    Symbol(host, @"框架\混凝土\GS-矩形框架-混凝土.rfa"), l2, StructuralType.Beam);
                WallType wt = host.All<WallType>().First();
                Wall Wall(XYZ a, XYZ b, WallType type)
                {
                    // The height is the storey height, and the top is then bound to 标高 2 through
                    // WALL_HEIGHT_TYPE. The last two arguments leave the wall unflipped and make
                    // it structural.
                    Wall w = Autodesk.Revit.DB.Wall.Create(host.Doc, Line.CreateBound(a, b), type.Id, l1.Id, l2.Elevation - l1.Elevation, 0, false, true);
                    w.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(l2.Id);
                    return w;
                }
                Wall wall = Wall(AddinHost.Mm(6000, 0), AddinHost.Mm(6000, 4000), wt);
                // The brick wall is a copy of the first wall type under the name 200砖墙, so its
                // type name alone sets it apart from the concrete wall.
                Wall brick = Wall(AddinHost.Mm(0, 4000), AddinHost.Mm(6000, 4000), (WallType)wt.Duplicate("200砖墙"));
                var profile = new CurveArray();
                var pts = new[] { AddinHost.Mm(0, 0), AddinHost.Mm(6000, 0), AddinHost.Mm(6000, 4000), AddinHost.Mm(0, 4000) };
                for (int i = 0; i < 4; i++) profile.Append(Line.CreateBound(pts[i], pts[(i + 1) % 4]));
                // A structural slab on 标高 2 covering the whole 6000 x 4000 rectangle.
                Floor slab = host.Doc.Create.NewSlab(profile, l2, null, 0, true);
                t.Commit();
                // The array order (column, beam, wall, brick, slab) is the member index used by
                // the theories below.
                return new Element[] { col, beam, wall, brick, slab };
            }
        }

        static PickedBox Box(double x1, double y1, double x2, double y2) => new PickedBox(AddinHost.Mm(x1, y1), AddinHost.Mm(x2, y2));

        /// <summary>
        /// Joins the non-empty values of parameters 荷载1 to 荷载9. A member with no such parameters,
        /// or only empty ones, gives an empty string.
        /// </summary>
        static string Loads(Element e) => string.Join(",", Enumerable.Range(1, 9).Select(i => e.LookupParameter("荷载" + i)?.AsString()).Where(s => !string.IsNullOrEmpty(s)));

        static readonly string[] s_commands = { "TEleColLoad", "TEleBeamLoad", "TEleWallLoad", "TEleBrickLoad", "TEleSlabLoad" };
        static readonly string[] s_loads = { "活总体XQ20L1500", "恒q10", "恒q5边号3", "恒q7", "活q2.5" };
        /// <summary>
        /// Table index per command: the column uses table 1, the beam 0, the wall 2, the brick wall
        /// 4 and the slab 3.
        /// </summary>
        static readonly int[] s_tables = { 1, 0, 2, 4, 3 };

        /// <summary>Each member of the model gets its load through its command.</summary>
        static void LoadAll(AddinHost host)
        {
            for (int i = 0; i < 5; i++)
            {
                // The second argument is the load type name. These tests read back only the load
                // text.
                TGsGlobal.AddLoadToLoadList(TGsGlobal.GetLoadTable(s_tables[i]), "x", s_loads[i]);
                // The window covers the whole model, so each command loads every member of its own
                // kind.
                host.Run(s_commands[i], Box(-500, -500, 6500, 4500));
            }
        }

        /// <summary>
        /// Searches the form's controls and one level of children. Single requires exactly one
        /// button with that caption.
        /// </summary>
        static void Click<T>(string text) where T : System.Windows.Forms.Form =>
            System.Windows.Forms.Application.OpenForms.OfType<T>().Single().Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => c.Controls.Cast<System.Windows.Forms.Control>().Prepend(c))
                .OfType<System.Windows.Forms.Button>().Single(b => b.Text == text).PerformClick();

        [Theory]
        [InlineData("TEleBeamLoad", 0, 1, "恒q10")]
        [InlineData("TEleColLoad", 1, 0, "活总体XQ20L1500")]
        [InlineData("TEleWallLoad", 2, 2, "恒q5边号3")]
        [InlineData("TEleBrickLoad", 4, 3, "恒q7")]
        [InlineData("TEleSlabLoad", 3, 4, "活q2.5")]
        public void MemberLoadCommandPutsTheTableLoadOnTheWindowedMemberOnly(string command, int table, int member, string load)
        {
            var host = Host();
            Element[] model = Model(host);
            TGsGlobal.AddLoadToLoadList(TGsGlobal.GetLoadTable(table), "x", load);
            Assert.Equal(Result.Succeeded, host.Run(command, Box(-500, -500, 6500, 4500)));
            // Only the member at the given index carries the load; every other member reads empty.
            Assert.Equal(model.Select((e, i) => i == member ? load : ""), model.Select(Loads));
        }

        [Theory]
        [InlineData("TEleBeamLoad", 0, 1, "恒q10")]
        [InlineData("TEleBrickLoad", 4, 3, "恒q7")]
        [InlineData("TEleColLoad", 1, 0, "活总体XQ20L1500")]
        [InlineData("TEleSlabLoad", 3, 4, "活q2.5")]
        [InlineData("TEleWallLoad", 2, 2, "恒q5边号3")]
        public void MemberLoadCommandIn3DPutsTheTableLoadOnThePickedMember(string command, int table, int member, string load)
        {
            var host = Host();
            Element[] model = Model(host);
            host.Doc.ActiveView = host.All<View3D>().First();
            TGsGlobal.AddLoadToLoadList(TGsGlobal.GetLoadTable(table), "x", load);
            // The same box answer in the 3D view must still load only the one member of the
            // command's kind.
            Assert.Equal(Result.Succeeded, host.Run(command, Box(-500, -500, 6500, 4500)));
            Assert.Equal(model.Select((e, i) => i == member ? load : ""), model.Select(Loads));
        }
    
        [Theory]
        [InlineData("point")]
        [InlineData("window")]
        [InlineData("button")]
        public void SlabDeadLivePutsDeadAndLiveOnTheSlabAndListsThem(string how)
        {
            var host = Host();
            Element[] model = Model(host);
            // In the button case, the answer is an action that presses the all-slabs button in the
            // parameter window instead of making a pick.
            object pick = how == "point" ? AddinHost.Mm(3000, 2000) : how == "window" ? Box(-500, -500, 6500, 4500)
                : (object)(Action)(() => Click<FormParamSlabDeadLive>("修改所有楼板恒活"));
            // The window case relies on the rectangle method, which Dispose restores after each
            // test.
            if (how == "point") TSelectPointElement.m_selectMethod = TSelectMethod.One;
            Assert.Equal(Result.Succeeded, host.Run("TEleSlabDeadLive", pick));
            // 恒q1.5 and 活q2 are the dead and live loads expected on the slab.
            Assert.Equal("恒q1.5,活q2", Loads(model[4]));
            // The loads also appear in slab table 3 for the point and window picks. The all-slabs
            // button is not checked against the table.
            if (how != "button") Assert.Equal(new[] { "恒q1.5", "活q2" }, TGsGlobal.GetLoadTable(3).Select(r => r.sParameter));
            // A single tag marks the slab.
            Assert.Single(host.All<IndependentTag>());
        }

        [Theory]
        [InlineData(true, true, true, true, true, ",,,,")]
        [InlineData(false, false, false, true, false, "col,beam,wall,,slab")]
        [InlineData(false, false, true, false, false, "col,beam,,brick,slab")]
        [InlineData(true, true, false, false, true, ",,wall,brick,")]
        public void DelLoadClearsTheTickedKindsInTheWindow(bool col, bool beam, bool wall, bool brick, bool slab, string left)
        {
            var host = Host();
            Element[] model = Model(host);
            LoadAll(host);
            DelFlags(col, beam, wall, brick, slab);
            Assert.Equal(Result.Succeeded, host.Run("TEleDelLoad", Box(-500, -500, 6500, 4500)));
            string[] names = { "col", "beam", "wall", "brick", "slab" };
            // left names the kinds whose loads survive, with an empty slot for each kind that was
            // cleared.
            Assert.Equal(left, string.Join(",", model.Select((e, i) => Loads(e) == "" ? "" : names[i])));
        }

        [Fact]
        public void DelLoadAtAPointClearsTheColumnBeforeTheBeamThere()
        {
            var host = Host();
            Element[] model = Model(host);
            LoadAll(host);
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            // At (0, 0) both the column and the beam's start lie under the point. Only the column
            // loses its load.
            host.Run("TEleDelLoad", AddinHost.Mm(0, 0));
            Assert.Equal(new[] { "", "恒q10" }, model.Take(2).Select(Loads));
        }

        [Fact]
        public void InputLoadTypeSetsTheSlabsTransferMode()
        {
            var host = Host();
            Element[] model = Model(host);
            // The load type chosen in the parameter window is a static string, set directly here.
            Static("TEleInputLoadType", "m_cLoadTypeStr", "长边导荷");
            Assert.Equal(Result.Succeeded, host.Run("TEleInputLoadType", Box(-500, -500, 6500, 4500)));
            Assert.Equal("长边导荷", model[4].LookupParameter("导荷模式").AsString());
            Assert.Single(host.All<IndependentTag>());
        }
    
        [Fact]
        public void SlabLoadAddedInTheTableIsPlacedAndKeptInTheDocument()
        {
            var host = Host();
            Element[] model = Model(host);
            host.Answer<FormLoadInputOfFloor>(f =>
            {
                ComboBox[] boxes = f.Controls.OfType<ComboBox>().ToArray();
                boxes[1].SelectedIndex = 1;
                f.Controls.OfType<TextBox>().First().Text = "3.5";
                f.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
            });
            // The add action runs first, so the new row is in the table before the window pick
            // places it on the slab.
            Assert.Equal(Result.Succeeded, host.Run("TEleSlabLoad", (Action)(() => Click<FormParamTable>("增加")), Box(-500, -500, 6500, 4500)));
            Assert.Equal("活q3.5", Loads(model[4]));
            IDictionary<string, string> stored = Stored(host, "84DCE9A3-2357-46C5-AE6B-39BB20BF4AE7");  // GSSlabLoadInform
            // The table is stored on ProjectInformation as a type string and a name string.
            Assert.Equal(new[] { "面均布力", "活q3.5" }, new[] { stored["荷载类型"], stored["荷载名称"] });
            TGsGlobal.GetLoadTable(3).Clear();  // the table of a reopened document comes back from it
            // A run with no pick answers is enough to read the table back from the document's
            // storage.
            host.Run("TEleSlabLoad");
            Assert.Equal("活q3.5", TGsGlobal.GetLoadTable(3).Single().sParameter);
        }
    
        static IDictionary<string, string> Stored(AddinHost host, string guid) =>
            host.Doc.ProjectInformation.GetEntity(Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(new Guid(guid))).Get<IDictionary<string, string>>("GsParameters");

        [Fact]
        public void ModifiedTableRowReplacesTheLoadOnItsMembersAndInTheStoredTable()
        {
            var host = Host();
            Element[] model = Model(host);
            TGsGlobal.AddLoadToLoadList(TGsGlobal.GetLoadTable(0), "均布力", "恒q10");
            host.Run("TEleBeamLoad", Box(-500, -500, 6500, 4500));
            host.Answer<FormLoadInput>(f =>
            {
                f.Controls.OfType<ComboBox>().First().SelectedIndex = 1;  // 集中力
                TextBox[] paras = f.Controls.OfType<TextBox>().ToArray();
                paras[0].Text = "20";
                paras[1].Text = "1500";
                f.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
            });
            // The table has a single row, 恒q10. Modifying it rewrites the load on the beam that
            // carries it.
            host.Run("TEleBeamLoad", (Action)(() => Click<FormParamTable>("修改")));
            // A concentrated load of 20 at 1500 formats as Q20L1500, and the 恒 prefix is kept.
            Assert.Equal("恒Q20L1500", Loads(model[1]));
            IDictionary<string, string> stored = Stored(host, "5B6FA583-0459-49E0-A71A-0DE412F85A86");  // GSBeamLoadInform
            Assert.Equal(new[] { "集中力", "恒Q20L1500" }, new[] { stored["荷载类型"], stored["荷载名称"] });
            TGsGlobal.GetLoadTable(0).Clear();
            host.Run("TEleBeamLoad");
            TLoadRecord row = TGsGlobal.GetLoadTable(0).Single();
            Assert.Equal(new[] { "集中力", "恒Q20L1500" }, new[] { row.sLoadTypeName, row.sParameter });
        }

        [Theory]
        [InlineData("TEleWallLoad", 2, ",恒q7")]
        [InlineData("TEleBrickLoad", 4, "恒q7,")]
        public void DeletingATableLoadClearsItOnlyOnTheTablesWallKind(string command, int table, string left)
        {
            var host = Host();
            Element[] walls = Model(host).Skip(2).Take(2).ToArray();
            TGsGlobal.AddLoadToLoadList(TGsGlobal.GetLoadTable(table), "均布力", "恒q7");
            host.Run(command);  // binds the load parameters
            using (var t = new Transaction(host.Doc, "loads"))
            {
                t.Start();
                // Both walls get the same load text directly, without going through the commands.
                foreach (Element w in walls) w.LookupParameter("荷载1").Set("恒q7");
                t.Commit();
            }
            host.Answer<FormDeleteRecord>(f => f.DialogResult = System.Windows.Forms.DialogResult.OK);  // only from the members
            host.Run(command, (Action)(() => Click<FormParamTable>("删除")));
            // Deleting from the wall table clears only the concrete wall, and deleting from the
            // brick table clears only the brick wall.
            Assert.Equal(left, string.Join(",", walls.Select(Loads)));
        }

        [Theory]
        [InlineData("Beam", "恒q10", "CFemUniForce", "恒q10")]
        [InlineData("Column", "活总体XQ20L1500", "CFemConForce", "活总体XQ20L1500")]
        [InlineData("Beam", "恒局部2M5L800", "CFemConMoment", "恒局部2M5L800")]
        [InlineData("Wall", "恒q5边号2", "CFemUniForce", "恒q5边号2")]
        [InlineData("Wall", "恒q5", "CFemPlainUniForce", "恒q5")]
        [InlineData("Brick", "恒q7", "CFemUniForce", "恒q7")]
        [InlineData("Slab", "活q2.5", "CFemPlainUniForce", "活q2.5")]
        [InlineData("Beam", "恒", null, null)]
        [InlineData("Beam", "荷q10", null, null)]
        [InlineData("Slab", "恒Q3L200", null, null)]
        public void LoadStringParsesToItsClassAndFormatsBack(string member, string text, string cls, string back)
        {
            new AddinHost();
            var list = new TLinkedList<CFemLoad>();
            // The parser is chosen by member name. The wall parser takes an extra sbyte argument.
            bool ok = (bool)typeof(TGraphGroup).GetMethod("Form" + member + "LoadFromStr").Invoke(TGsGlobal.States.GraphGroup,
                member == "Wall" ? new object[] { text, list, (sbyte)1 } : new object[] { text, list });
            // A text without a value, one with an unknown case prefix, or a concentrated form on a
            // slab is refused and leaves the list empty.
            Assert.Equal(cls != null, ok);
            Assert.Equal(cls, list.First?.Value.GetType().Name);
            // Formatting gives back the parsed text unchanged. For walls, 恒q5边号2 is a uniform
            // force, but 恒q5 without an edge is a plain uniform force.
            Assert.Equal(back, list.First?.Value.GetFamilySymabolName());
        }

        [Theory]
        [InlineData("活局部1q3", 2, 1, "局部1")]
        [InlineData("恒总体Yq3", 1, 5, "总体Y")]
        [InlineData("恒12面q3", 1, 2, "局部2")]
        [InlineData("活q3", 2, 6, "")]
        [InlineData("风q3", -1, 6, "")]
        public void CaseAndDirectionComeFromTheLoadText(string text, int caseNo, int coord, string dir)
        {
            new AddinHost();
            TGeneralInform inform = TGsGlobal.States.m_cGeneralInform;
            // Case numbers: 恒 gives 1, 活 gives 2, and an unknown prefix gives -1.
            Assert.Equal(caseNo, inform.GetCaseNo(text));
            var load = new CFemUniForce { m_chCoord = inform.GetchCoord(text) };
            Assert.Equal(coord, load.m_chCoord);
            // 局部1 gives coordinate 1, 总体Y gives 5, and 12面 gives 2 with direction 局部2. A text with
            // no direction gives 6 and an empty direction.
            Assert.Equal(dir, load.GetDirStr());
        }

        [Theory]
        [InlineData("q12.5e2", 12.5f, 2)]
        [InlineData("Q8", 8f, 0)]
        public void UniformForceTableString(string data, float f, int edge)
        {
            CFemUniForce load = CFemUniForce.GetLoadFromTableString(6, 1, data);
            // A trailing e2 sets edge 2. A capital Q also parses, with edge 0.
            Assert.Equal(new[] { f, edge }, new[] { load.m_fF, load.m_chEdgeNo });
        }

        [Theory]
        [InlineData("均布力？集中力", "恒q1？活Q2L300", 2)]
        [InlineData("均布力", "恒q1？活Q2L300", 0)]
        [InlineData("", "", 0)]
        public void StoredLoadTableReadsBackPairByPosition(string types, string names, int count)
        {
            var inform = new TGeneralInform();
            Assert.True(inform.GetBeamLoadData(new Dictionary<string, string> { { "荷载类型", types }, { "荷载名称", names } }));
            Assert.Equal(count, inform.szBeamLoadList.Count);
            Dictionary<string, string> saved = inform.SaveBeamLoadData();
            // Entries are separated by full-width question marks and paired by position. One type
            // with two names yields no rows. Zero rows save back as two empty strings.
            Assert.Equal(count == 0 ? new[] { "", "" } : new[] { types, names }, new[] { saved["荷载类型"], saved["荷载名称"] });
        }
    }
}
