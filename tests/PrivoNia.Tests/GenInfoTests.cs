/*
 * Runs the add-in's general-information, storey, habit and user-setting commands inside a Revit
 * test host and checks what they store. Private dialog members are reached by reflection.
 * RunAnswering drives modal dialogs from a WinForms timer while the command executes: it confirms
 * message boxes and records their text, then gives each named dialog one scripted action. Quake
 * results are read back from the extensible-storage entity on the project information. Tests that
 * open the quake dialogs first switch the add-in's data folder to a copy in the working directory,
 * so database inserts touch only the copy.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    /// <summary>General information, storeys, drawing habits, user settings.</summary>
    public class GenInfoTests
    {
        /// <summary>
        /// These flags cover private, public, instance and static members, so the helpers can reach
        /// a dialog's private controls and handlers.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// The schema GUID under which the quake parameters are stored; Stored looks the entity up
        /// by it.
        /// </summary>
        const string QuakeSchema = "96B5FEFE-7166-4F43-BB75-D8B019A51404";

        /// <summary>
        /// GetField returns null for an unknown name, so a wrong field name fails the test with a
        /// NullReferenceException.
        /// </summary>
        static T Get<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

        /// <summary>
        /// Returns the invoked method's result and passes args through, so ref and out values are
        /// written back into the array.
        /// </summary>
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, Any).Invoke(o, args);

        /// <summary>Runs a button's Click handler (buttons on hidden tab pages refuse PerformClick).</summary>
        static void Click(Form f, string button) => Call(f, button + "_Click", null, EventArgs.Empty);

        /// <summary>
        /// Runs a command whose dialogs open message boxes while loading: message boxes are confirmed first,
        /// then each dialog named in answers gets its action posted to its own queue, so dialogs it opens are answered too.
        /// </summary>
        static Result RunAnswering(AddinHost host, string command, Dictionary<string, Action<Form>> answers, List<string> said)
        {
            // A WinForms timer ticks on the UI thread. The modal loops of the command's dialogs
            // keep pumping messages, so ticks still run while Execute is blocked inside a dialog.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A snapshot of the visible modal forms, taken because the handlers below open and
                // close forms.
                List<Form> open = System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList();
                // Only boxes still at DialogResult.None are handled. Setting the result closes the
                // box, so each box is recorded once.
                foreach (Form f in open.Where(f => f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None))
                {
                    said.Add(f.Text + ":" + f.GetType().GetField("msgbox_text", Any).GetValue(f));
                    f.DialogResult = DialogResult.OK;
                }
                // While any message box is still open, even one already answered and closing,
                // dialog actions wait for a later tick so they don't run underneath it.
                if (open.Any(f => f.GetType().Name == "MessageBoxForm")) return;
                foreach (Form f in open)
                    if (answers.TryGetValue(f.GetType().Name, out Action<Form> a)) { answers.Remove(f.GetType().Name); f.BeginInvoke(a, f); }
            };
            timer.Start();
            string message = "";
            // Creates the command type by name from the add-in assembly, allowing a non-public
            // constructor. Execute then runs synchronously while the timer answers the dialogs.
            try { return ((IExternalCommand)Activator.CreateInstance(host.Addin.GetType("PrivoNia." + command), true)).Execute(new ExternalCommandData(host.UiApp), ref message, new ElementSet()); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Reads the string map stored in the "GsParameters" field of the project information's
        /// entity for the given schema.
        /// </summary>
        static IDictionary<string, string> Stored(AddinHost host, string guid) =>
            host.Doc.ProjectInformation.GetEntity(Schema.Lookup(new Guid(guid))).Get<IDictionary<string, string>>("GsParameters");

        [Fact]
        public void GenInformOkStoresTheQuakeParametersOfThePlaceChosenInFormQuake2016()
        {
            var host = new AddinHost();
            UseAddinFilesCopy();
            var said = new List<string>();
            // Set by the dialog action from the main text box before any button is pressed, so it
            // holds the value shown when the dialog opened.
            string peak = null;
            var answers = new Dictionary<string, Action<Form>>
            {
                ["TorneNoSapInf"] = f => { peak = Get<TextBox>(f, "tbxMain").Text; Click(f, "btnSelectAll"); Click(f, "btnQuake2016"); Click(f, "btnOk"); },
                ["FormQuake2016"] = q => { Get<ComboBox>(q, "cmbCity").SelectedItem = "唐山市"; Click(q, "btnOk"); },
            };
            Assert.Equal(Result.Succeeded, RunAnswering(host, "TEleGenInform", answers, said));
            IDictionary<string, string> quake = Stored(host, QuakeSchema);
            // 唐山市 of the shipped data: intensity 8 at 0.20g, group 2; frequent level, site class 2
            Assert.Equal(new[] { "8", "2", "0.16", "0.4" }, new[] { quake["NAf"], quake["NEr"], quake["HornQuakeMaxValue"], quake["Period"] });
            // An empty list means no message box appeared during the whole command.
            Assert.Empty(said);
            // the 0.20 s waves of the first shipped library (2020.01), listed when the dialog opens
            CDyn dyn = TGsGlobal.States.m_cGeneralInform.Dyn;
            Assert.Equal(new[] { "人工波1-TG020", "天然波1-TG020", "29.132" }, new[] { dyn.WaveName[0], dyn.WaveName[1], peak });
        }

        [Fact]
        public void Quake2016SearchFindsACountyWithoutSubdistricts()
        {
            var host = new AddinHost();
            UseAddinFilesCopy();
            var said = new List<string>();
            var found = new List<string>();
            var answers = new Dictionary<string, Action<Form>>
            {
                ["TorneNoSapInf"] = f => { Click(f, "btnSelectAll"); Click(f, "btnQuake2016"); Click(f, "btnOk"); },
                ["FormQuake2016"] = q => { Get<TextBox>(q, "tbxSearch").Text = "迁安"; Click(q, "btnSearch"); Click(q, "btnOk"); },
                ["FormSearchAddressForQuakeDlg"] = s =>
                {
                    DataGridView g = Get<DataGridView>(s, "dgvResult");
                    found.AddRange(g.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
                    // An empty result list cancels the search instead of throwing on Rows[0]. The
                    // assertion on found then shows which case happened.
                    if (g.Rows.Count == 0) { Click(s, "btnCancel"); return; }
                    g.Rows[0].Selected = true;
                    Click(s, "btnOk");
                },
            };
            Assert.Equal(Result.Succeeded, RunAnswering(host, "TEleGenInform", answers, said));
            // 迁安市 of the shipped data has no subdistricts: intensity 7 at 0.15g, group 2
            Assert.Equal(new[] { "河北省唐山市迁安市" }, found);
            Assert.Equal("2", Stored(host, QuakeSchema)["NEr"]);
            Assert.Empty(said);
        }

        /// <summary>
        /// The add-in's data the general-information dialogs read (quake database, wave libraries), copied into the
        /// test's working folder, which becomes AddinDir: rows the dialogs insert never reach the shipped database.
        /// </summary>
        static string UseAddinFilesCopy()
        {
            // Copies the wave libraries and the quake database into the current directory, then
            // points AddinDir at that directory. It returns the shipped database path so a test
            // can compare the two files.
            string dir = TGsGlobal.Application.AddinDir;
            foreach (string f in Directory.GetFiles(dir, "EqWave3DU*.dat").Append(Path.Combine(dir, "EarthquakeMotionData.db")))
                File.Copy(f, Path.GetFileName(f));
            TGsGlobal.Application.AddinDir = Environment.CurrentDirectory;
            return Path.Combine(dir, "EarthquakeMotionData.db");
        }

        [Fact]
        public void ZonationMapSearchFindsAShippedSubdistrictAndGenInformStoresItsParameters()
        {
            var host = new AddinHost();
            UseAddinFilesCopy();
            var said = new List<string>();
            var answers = new Dictionary<string, Action<Form>>
            {
                ["TorneNoSapInf"] = f => { Click(f, "btnZonationMap"); Click(f, "btnOk"); },
                ["FormZonationMap"] = z => { Get<TextBox>(z, "tbxSearch").Text = "乔屯"; Click(z, "btnSearch"); Click(z, "btnOk"); },
                ["FormSearchAddressForQuakeDlg"] = s => { Get<DataGridView>(s, "dgvResult").Rows[0].Selected = true; Click(s, "btnOk"); },
            };
            Assert.Equal(Result.Succeeded, RunAnswering(host, "TEleGenInform", answers, said));
            IDictionary<string, string> quake = Stored(host, QuakeSchema);
            // 唐山市路北区乔屯街道: 0.20g, 0.40 s, read as intensity 8, group 2
            Assert.Equal(new[] { "8", "2" }, new[] { quake["NAf"], quake["NEr"] });
            Assert.Empty(said);
        }

        [Fact]
        public void ZonationMapCityChangeTakesTheFirstSubdistrictOfTheNewCounty()
        {
            var host = new AddinHost();
            UseAddinFilesCopy();
            var said = new List<string>();
            var answers = new Dictionary<string, Action<Form>>
            {
                ["TorneNoSapInf"] = f => { Click(f, "btnZonationMap"); Click(f, "btnOk"); },
                ["FormZonationMap"] = z =>
                {
                    // County and subdistrict are set under one city and then the city is changed.
                    // The stored values show that the new city's first county and first
                    // subdistrict replace the earlier picks.
                    Get<ComboBox>(z, "cmbCity").SelectedItem = "石家庄市";
                    Get<ComboBox>(z, "cmbCounty").SelectedItem = "长安区";
                    Get<ComboBox>(z, "cmbSubdistrict").SelectedItem = "青园街道";
                    Get<ComboBox>(z, "cmbCity").SelectedItem = "唐山市";
                    Click(z, "btnOk");
                },
            };
            Assert.Equal(Result.Succeeded, RunAnswering(host, "TEleGenInform", answers, said));
            IDictionary<string, string> quake = Stored(host, QuakeSchema);
            // 唐山市路南区 has only 学院南路街道: 0.20g, 0.40 s, read as intensity 8, group 2
            Assert.Equal(new[] { "8", "2" }, new[] { quake["NAf"], quake["NEr"] });
            Assert.Empty(said);
        }

        [Fact]
        public void ZonationMapInsertsASubdistrictNotInTheDatabaseIntoTheCopyOnly()
        {
            var host = new AddinHost();
            string shipped = UseAddinFilesCopy();
            var answers = new Dictionary<string, Action<Form>>
            {
                ["TorneNoSapInf"] = f => { Click(f, "btnZonationMap"); Click(f, "btnCancel"); },
                ["FormZonationMap"] = z =>
                {
                    ComboBox c = Get<ComboBox>(z, "cmbSubdistrict");
                    // Items.Add returns the new item's index, so the new name becomes the
                    // selection.
                    c.SelectedIndex = c.Items.Add("新建街道");
                    Click(z, "btnCancel");
                },
            };
            RunAnswering(host, "TEleGenInform", answers, new List<string>());
            Func<string, long> count = db =>
            {
                // Read-only connections ensure the count itself cannot change either file.
                using (var c = new SQLiteConnection("Data Source=" + db + ";Read Only=True"))
                using (var q = new SQLiteCommand("select count(*) from Subdistrict where SubdistrictName='新建街道'", c.OpenAndReturn()))
                    return (long)q.ExecuteScalar();
            };
            // One row in the working copy and none in the shipped database.
            Assert.Equal(new[] { 1L, 0L }, new[] { count("EarthquakeMotionData.db"), count(shipped) });
        }

        [Fact]
        public void GeneralInformRoundTripsThroughExtensibleStorage()
        {
            var host = new AddinHost();
            // TEleUserSet runs first, before the test uses the global states.
            Assert.Equal(Result.Succeeded, host.Run("TEleUserSet"));
            // Points the global graph group at the host's document, so the Get and Set calls read
            // and write that document's storage.
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            TGeneralInform g = TGsGlobal.States.m_cGeneralInform;
            g.GetGeneralInformSchemaData();
            g.Quake.Naf = 8.5f;
            g.Quake.angle[2] = 30;
            g.Wind.Ndss = 2;
            // Revit allows document changes only inside an open transaction, so the store is
            // wrapped in one.
            using (var t = new Transaction(host.Doc, "总体信息")) { t.Start(); g.SetGeneralInformSchemaData(); t.Commit(); }
            // Fresh Quake and Wind objects ensure the asserted values come from storage, not from
            // the objects set above.
            g.Quake = new CQuake();
            g.Wind = new CWind();
            g.GetGeneralInformSchemaData();
            // Comparing as objects also checks the types: float for Naf and the angle, sbyte for
            // Ndss.
            Assert.Equal(new object[] { 8.5f, 30f, (sbyte)2 }, new object[] { g.Quake.Naf, g.Quake.angle[2], g.Wind.Ndss });
        }

        [Fact]
        public void GeneralInformStillStoresAfterACaseNameWithAComma()
        {
            var host = new AddinHost();
            Assert.Equal(Result.Succeeded, host.Run("TEleUserSet"));
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            TGeneralInform g = TGsGlobal.States.m_cGeneralInform;
            g.GetGeneralInformSchemaData();
            // A case name containing a comma is stored and read back before the second store,
            // which must still succeed and round-trip Naf.
            g.szWorkNameList[0].szWorkName = "恒载,自重";
            using (var t = new Transaction(host.Doc, "总体信息")) { t.Start(); g.SetGeneralInformSchemaData(); t.Commit(); }
            g.GetGeneralInformSchemaData();
            g.Quake.Naf = 8.5f;
            using (var t = new Transaction(host.Doc, "总体信息")) { t.Start(); g.SetGeneralInformSchemaData(); t.Commit(); }
            g.Quake = new CQuake();
            g.GetGeneralInformSchemaData();
            Assert.Equal(8.5f, g.Quake.Naf);
        }

        [Theory]
        [InlineData(1, 2, 7.0f, 1, 0.35f, 0.08f, 0.035714284f)]
        [InlineData(2, 0, 8.5f, 2, 0.25f, 0.68f, 0.3f)]
        [InlineData(3, 4, 9.0f, 3, 0.95f, 1.4f, 0.63265306f)]
        [InlineData(1, 3, 6.0f, 2, 0.45f, 0.12f, 0.05f)]
        public void Quake2016PeriodAndCoefficientFollowGroupSiteAndIntensity(sbyte group, sbyte site, float naf, sbyte level, float tg, float afaMax, float acc)
        {
            // Group, site class, intensity and quake level are set directly on an unshown form, so
            // no host is needed.
            var q = new FormQuake2016 { m_Ner = group, m_Kd = site, m_Naf = naf, m_chQuakeLevel = level };
            // The text box adds 0.05 to the eigen period the form derives.
            Get<TextBox>(q, "tbxEigenPeriodAddValue").Text = "0.05";
            // The calculations run in this order, and the acceleration is read at level - 1
            // because levels count from 1.
            Call(q, "CalcEigenPeriod");
            Call(q, "CalcAfaMax");
            Call(q, "CalcAcceleration");
            Assert.Equal(new[] { tg, afaMax, acc }, new[] { q.GetCurrentEigenPeriod(), q.GetCurrentAfaMax(), Get<float[]>(q, "m_fAccelerations")[level - 1] });
        }

        [Theory]
        [InlineData("001", "002", "001", 8.0f, 2)]   // 唐山市: intensity 8 at 0.20g
        [InlineData("001", "001", "001", 7.0f, 3)]   // 石家庄市: intensity 7 at 0.10g
        [InlineData("009", "009", "009", 7.0f, 1)]   // no row: 7 at 0.20g reads as 8, group 1
        public void Quake2016LooksUpIntensityAndGroupByPlace(string province, string city, string county, float naf, sbyte group)
        {
            var host = new AddinHost();
            var q = new FormQuake2016();
            string db = Path.Combine(Path.GetDirectoryName(host.Addin.Location), "EarthquakeMotionData.db");
            using (var c = new SQLiteConnection("Data Source=" + db + ";Read Only=True"))
            {
                c.Open();
                // An already open read-only connection is put into the form's private field in
                // place of its own.
                q.GetType().GetField("m_dbConnection", Any).SetValue(q, c);
                object[] args = { province, city, county, 0f, (sbyte)0 };
                // The last two arguments receive intensity and group through the args array that
                // reflection writes back.
                Call(q, "QueryQuakeParam", args);
                Assert.Equal(new object[] { province == "009" ? 8.0f : naf, group }, new object[] { args[3], args[4] });
            }
        }

        [Fact]
        public void LayerInformOkMovesTheLevelAndMakesTheThreeDView()
        {
            var host = new AddinHost();
            host.Reopen();
            FamilyInstance beam;
            using (var t = new Transaction(host.Doc, "beam"))
            {
                t.Start();
                // Loads a beam family and places a 6 m beam at 3000 mm on 标高 2, so the test can
                // check that the level move carries hosted elements.
                host.Doc.LoadFamily(TGsGlobal.Application.FamilyLibDir + "/框架/混凝土/GS-矩形框架-混凝土.rfa", out Family f);
                beam = host.Doc.Create.NewFamilyInstance(Line.CreateBound(AddinHost.Mm(0, 0, 3000), AddinHost.Mm(6000, 0, 3000)), (FamilySymbol)host.Doc.GetElement(f.GetFamilySymbolIds().First()),
                    host.All<Level>().Single(l => l.Name == "标高 2"), Autodesk.Revit.DB.Structure.StructuralType.Beam);
                t.Commit();
            }
            FormLayerInform shown = null;
            host.Answer<FormLayerInform>(f =>
            {
                shown = f;
                DataGridView g = Get<DataGridView>(f, "dgViewLayerInform");
                // Row 1 of the grid is 标高 2, and column 4 takes the absolute height in metres.
                g.Rows[1].Cells[4].Value = "4.5";   // absolute height, m
                Click(f, "btnOk");
            });
            Assert.Equal(Result.Succeeded, host.Run("TEleLayerInform"));
            Assert.Contains(host.All<View3D>(), v => v.Name == "三维视图");
            // Internal lengths are in feet; multiplying by 304.8 gives millimetres.
            Assert.Equal(4500, host.All<Level>().Single(l => l.Name == "标高 2").Elevation * 304.8, 1);
            Assert.Equal(4500, ((LocationCurve)beam.Location).Curve.GetEndPoint(1).Z * 304.8, 1);   // the beam on 标高 2 goes with it
            Assert.True(shown.IsDisposed);   // not left to its finalizer, which runs at exit
        }

        [Fact]
        public void HabitSettingOkWritesTheHabitIniInWindir()
        {
            var host = new AddinHost();
            // WINDIR points at the working directory, so the habit dialog reads and writes
            // splot.ini there. The file is pre-seeded with the sections the dialog reads.
            Environment.SetEnvironmentVariable("WINDIR", Environment.CurrentDirectory);
            File.WriteAllText("splot.ini", "[SHOWFONT]\r\nBEAMNUMBER=0.005\r\n[DDWIDTH]\r\nSECT=0.5\r\nWIDTH=0.4\r\n[CDWIDTH]\r\nSECT=0.5\r\nWIDTH=0.4\r\n");
            var said = new List<string>();
            Assert.Equal(Result.Succeeded, RunAnswering(host, "TEleHabitSetting", new Dictionary<string, Action<Form>> { ["FormHabitSetting"] = f => Click(f, "btnOk") }, said));
            Assert.Empty(said);
            string ini = File.ReadAllText("splot.ini");
            // The seeded value survives the OK, and NUMCELL, which was not seeded, is added.
            Assert.Contains("BEAMNUMBER=0.005", ini);
            Assert.Contains("NUMCELL=", ini);
        }

        [Fact]
        public void UserSetSucceedsAndChangesNothing()
        {
            var host = new AddinHost();
            // The element count before and after shows the command added and deleted nothing in
            // the document.
            int before = host.All<Element>().Count();
            Assert.Equal(Result.Succeeded, host.Run("TEleUserSet"));
            Assert.Equal(before, host.All<Element>().Count());
        }
    }
}
