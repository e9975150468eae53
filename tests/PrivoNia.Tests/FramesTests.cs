/*
 * Tests for the portal-frame and truss commands, run through AddinHost, which executes a command
 * by name, feeds it the given picks in order and answers the dialogs registered with Answer.
 * Templates resets the template folder for one postfix and seeds it, so each test starts from
 * known template files. Tests that check saved templates reload the manager after the run. Members
 * and P turn placed family instances into "name (x,y,z)" strings in millimetres, so placement is
 * asserted as text. Some tests set static parameter fields of command classes before running, and
 * those values outlive the test; the last tests build CGJTemplate members directly through
 * FormMemberInfo.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    /// <summary>Portal frames and trusses: template editors, general info dialogs, placing commands and the template rules.</summary>
    public class FramesTests
    {
        /// <summary>The add-in's template folder, emptied of the templates with the given postfix.</summary>
        static SSTemplateManager Templates(string className, string postfix, params SSTemplate[] templates)
        {
            // The folder sits under the add-in's RenveVelDir, and CreateDirectory does nothing if
            // it already exists.
            string dir = Path.Combine(TGsGlobal.Application.RenveVelDir, "Template");
            Directory.CreateDirectory(dir);
            // Only files ending in this postfix are deleted, so the templates of the other kinds
            // in the same folder stay.
            foreach (string f in Directory.GetFiles(dir, "*" + postfix)) File.Delete(f);
            // After the adds, Save writes exactly the seeded templates; with none given, the
            // folder holds no template of this kind.
            var man = new SSTemplateManager(className, dir, postfix);
            foreach (SSTemplate t in templates) man.Add(t);
            man.Save();
            return man;
        }

        /// <summary>
        /// Find searches nested controls too, and Single throws unless exactly one control has the
        /// name, so a renamed button fails the test at this point instead of doing nothing.
        /// </summary>
        static void Click(Form f, string name) => ((System.Windows.Forms.Button)f.Controls.Find(name, true).Single()).PerformClick();

        /// <summary>
        /// Curve-located members print as "start-end", and the rest are cast to LocationPoint. The
        /// order follows host.All, which the Equal assertions rely on.
        /// </summary>
        static string[] Members(AddinHost host, BuiltInCategory c) => host.All<FamilyInstance>().Where(e => e.Category.Id.IntegerValue == (int)c)
            .Select(e => e.Name + " " + (e.Location is LocationCurve lc ? P(lc.Curve.GetEndPoint(0)) + "-" + P(lc.Curve.GetEndPoint(1)) : P(((LocationPoint)e.Location).Point))).ToArray();

        /// <summary>
        /// Revit stores lengths in feet, and 304.8 converts them to millimetres rounded to whole
        /// numbers, e.g. 19.685 ft prints as 6000.
        /// </summary>
        static string P(XYZ p) => string.Format("({0:0},{1:0},{2:0})", p.X * 304.8, p.Y * 304.8, p.Z * 304.8);

        [Fact]
        public void GJTemplateOkSavesTheDefaultTemplate()
        {
            var host = new AddinHost();
            // No templates are seeded, so pressing OK must create and save the editor's default
            // one.
            SSTemplateManager man = Templates("PrivoNia.CGJTemplate", ".gjmb.xml");
            host.Answer<FormGJTemplate>(f => Click(f, "btnOk"));
            Assert.Equal(Result.Succeeded, host.Run("TEleGJTemplate"));
            man.Load();
            Assert.Equal(new[] { "刚架模板1" }, man.GetAllTemplatesName());
        }

        [Fact]
        public void PlaneTrussTemplateOkSavesTheTemplatesLeft()
        {
            var host = new AddinHost();
            // A is deleted because the delete button acts on the dialog's current template, which
            // the expected result shows is A when the dialog opens.
            SSTemplateManager man = Templates("PrivoNia.CPmHjTemplate", ".pmhjmb.xml", new CPmHjTemplate { Name = "A" }, new CPmHjTemplate { Name = "B" });
            host.Answer<FormPlaneTrussTemplate>(f => { Click(f, "btnDelTemplate"); Click(f, "btn_Ok"); });
            Assert.Equal(Result.Succeeded, host.Run("TElePlaneTrussTemp"));
            man.Load();
            Assert.Equal(new[] { "B" }, man.GetAllTemplatesName());
        }

        [Fact]
        public void PlaneTrussTemplateMirrorsAnOddBottomChordAboutItsMiddleSegment()
        {
            var host = new AddinHost();
            SSTemplateManager man = Templates("PrivoNia.CPmHjTemplate", ".pmhjmb.xml", new CPmHjTemplate { Name = "A" });
            host.Answer<FormPlaneTrussTemplate>(f =>
            {
                ((CheckBox)f.Controls.Find("cbxMonoTruss", true).Single()).Checked = false;
                ((CheckBox)f.Controls.Find("cbxRoofTrussSym", true).Single()).Checked = true;
                // Five bottom segments with the symmetric ratio list 1 2 3 2 1, whose middle
                // segment 3 is the mirror axis, must be saved unchanged.
                f.Controls.Find("tbxBotSeg", true).Single().Text = "5";
                f.Controls.Find("tbxBotSegRatio", true).Single().Text = "1 2 3 2 1";
                Click(f, "btn_Ok");
            });
            Assert.Equal(Result.Succeeded, host.Run("TElePlaneTrussTemp"));
            man.Load();
            Assert.Equal(new[] { 1, 2, 3, 2, 1 }, ((CPmHjTemplate)man.GetTemplate("A")).m_iLowerChordSegRatios);
        }

        [Theory]
        [InlineData("TEleFrameGenInfo", "FormGabledFrameInf"), InlineData("TElePlaneTrussGenInfo", "FormPlaneTrussInf"), InlineData("TEleSpaceTrussGenInfo", "FormSpaceTrussInf")]
        public void GeneralInfoShowsItsDialog(string command, string form)
        {
            var host = new AddinHost();
            Assert.Equal(Result.Succeeded, host.Run(command));
            // Shown records each dialog as "FormName:...", and Single also checks that only one
            // dialog opened.
            Assert.StartsWith(form + ":", host.Shown.Single());
        }

        [Fact]
        public void SetGJPlacesTheFrameOfTheTemplateAtThePick()
        {
            var host = new AddinHost();
            Templates("PrivoNia.CGJTemplate", ".gjmb.xml", new CGJTemplate());
            // m_param is static, so the 90° angle stays set for any later test that does not set
            // it again.
            TEleSetGJ.m_param.m_fAngle = 90;
            Assert.Equal(Result.Succeeded, host.Run("TEleSetGJ", AddinHost.Mm(6000, 0)));
            // At 90° the frame's span runs along Y, so the two columns stand 24000 mm apart from
            // the pick.
            Assert.Equal(new[] { "H400-800x200x6x10 (6000,0,0)", "H400-800x200x6x10 (6000,24000,0)" }, Members(host, BuiltInCategory.OST_StructuralColumns));
            string[] beams = Members(host, BuiltInCategory.OST_StructuralFraming);
            Assert.Equal(6, beams.Length);
            // The first rafter piece rises 240 over 2400 at slope 0.1. Continued to the ridge at y
            // 12000 this gives 6000 + 12000 × 0.1 = 7200, which matches the second assertion's end
            // point.
            Assert.Contains("H300-450x180x6x8左垂地面坡比0.1 (6000,0,6000)-(6000,2400,6240)", beams);
            Assert.Contains("H300-450x180x6x8右垂地面坡比0.1 (6000,9600,6960)-(6000,12000,7200)", beams);
        }

        /// <summary>A project whose load cases hold no wind case keeps them when the frame adds the wind cases of its angle.</summary>
        [Fact]
        public void SetGJKeepsTheLoadCasesOfAProjectWithoutWind()
        {
            var host = new AddinHost();
            Templates("PrivoNia.CGJTemplate", ".gjmb.xml", new CGJTemplate());
            // The shared general-info state is pointed at the host's document before its schema
            // data is read and written.
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            TGeneralInform g = TGsGlobal.States.m_cGeneralInform;
            g.GetGeneralInformSchemaData();
            // Every load case whose name contains 风 is dropped and the reduced list is written
            // back in its own transaction, giving a project with no wind cases.
            g.szWorkNameList.RemoveAll(w => w.szWorkName.Contains("风"));
            using (var t = new Transaction(host.Doc, "总体信息")) { t.Start(); g.SetGeneralInformSchemaData(); t.Commit(); }
            TEleSetGJ.m_param.m_fAngle = 90;
            Assert.Equal(Result.Succeeded, host.Run("TEleSetGJ", AddinHost.Mm(6000, 0)));
            // The first case must still be the gravity dead load after the command adds the 90°
            // wind case.
            Assert.Equal("重力恒载", g.szWorkNameList[0].szWorkName);
            Assert.Contains(g.szWorkNameList, w => w.szWorkName == "90度风荷载");
        }

        [Fact]
        public void SetPMHJPlacesTheTrussOfTheTemplateWithItsBasePointAtThePick()
        {
            var host = new AddinHost();
            Templates("PrivoNia.CPmHjTemplate", ".pmhjmb.xml", new CPmHjTemplate());
            TEleSetPMHJ.m_param.m_fAngle = 90;
            // At 90° the truss spans along Y from the pick: 18000 mm from y 5000 to 23000, with
            // its apex 900 mm up at y 14000.
            Assert.Equal(Result.Succeeded, host.Run("TEleSetPMHJ", AddinHost.Mm(0, 5000)));
            Assert.Equal(new[] { "L20x3 (0,5000,0)-(0,14000,900)", "L20x3 (0,14000,900)-(0,23000,0)", "L20x3 (0,5000,0)-(0,23000,0)" },
                Members(host, BuiltInCategory.OST_StructuralFraming).Take(3));
            // Posts are listed centre first, then at 3000 mm steps to each side of the 14000 apex.
            Assert.Equal(new[] { "L20x3 (0,14000,0)", "L20x3 (0,8000,0)", "L20x3 (0,11000,0)", "L20x3 (0,17000,0)", "L20x3 (0,20000,0)" },
                Members(host, BuiltInCategory.OST_StructuralColumns));
            // The post family's size parameter t must match the 3 mm leg of the L20x3 section.
            FamilySymbol post = host.All<FamilyInstance>().First(e => e.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column).Symbol;
            Assert.Equal("GS-热轧角钢柱", post.FamilyName);
            Assert.Equal(3, post.LookupParameter("t").AsDouble() * 304.8, 6);
        }

        [Fact]
        public void SetGJWithoutTemplatesWarnsAndPlacesNothing()
        {
            var host = new AddinHost();
            Templates("PrivoNia.CGJTemplate", ".gjmb.xml");
            // With no templates the command still reports Succeeded, so only the empty model and
            // the shown message box reveal the warning path.
            Assert.Equal(Result.Succeeded, host.Run("TEleSetGJ", AddinHost.Mm(0, 0)));
            Assert.Empty(host.All<FamilyInstance>());
            Assert.Contains("MessageBoxForm:", host.Shown);
        }

        /// <summary>Two default frames 6 m apart, across grid A (y = 0).</summary>
        static (AddinHost, Grid) TwoFrames()
        {
            var host = new AddinHost();
            Templates("PrivoNia.CGJTemplate", ".gjmb.xml", new CGJTemplate());
            TEleSetGJ.m_param.m_fAngle = 90;
            // Both picks go to one run, which places a frame at x 0 and another at x 6000.
            host.Run("TEleSetGJ", AddinHost.Mm(0, 0), AddinHost.Mm(6000, 0));
            using (var t = new Transaction(host.Doc, "grid"))
            {
                t.Start();
                Grid g = Grid.Create(host.Doc, Line.CreateBound(AddinHost.Mm(-2000, 0), AddinHost.Mm(8000, 0)));
                g.Name = "A";
                t.Commit();
                // The return is inside the using block after Commit, so the transaction is
                // disposed only after it has already committed.
                return (host, g);
            }
        }

        [Fact]
        public void ColSupportCrossesTheBayInTheSectionOfThePickedGrid()
        {
            var (host, g) = TwoFrames();
            // Kind 0 and a fresh parameter object keep the brace layout independent of earlier
            // tests.
            TEleSetColSupport.m_chColSupport = 0;
            TEleSetColSupport.m_cSetColSupport0Param = new CSetColSupport0Param();
            Assert.Equal(Result.Succeeded, host.Run("TEleSetColSupport", g.Id, AddinHost.Mm(3000, 0, 3000)));
            // The command switches to a section view named after the picked grid.
            Assert.Equal("剖面图-A轴", host.Doc.ActiveView.Name);
            // The cross brace prints as one full diagonal and a second diagonal split at the
            // crossing point (3000,0,3000).
            Assert.Equal(new[] { "L90x6 (0,0,0)-(6000,0,6000)", "L90x6 (6000,0,0)-(3000,0,3000)", "L90x6 (3000,0,3000)-(0,0,6000)" },
                Members(host, BuiltInCategory.OST_StructuralFraming).Where(m => m.StartsWith("L90")));
        }

        [Fact]
        public void RoofSupportBracesTheRoofBetweenTheFramesOfThePickedGridsAsThePanelSays()
        {
            var (host, _) = TwoFrames();
            Grid g1, g2;
            using (var t = new Transaction(host.Doc, "grids"))
            {
                t.Start();
                // The two grids run along Y through the two frames, so the roof bracing lies
                // between x 0 and 6000.
                g1 = Grid.Create(host.Doc, Line.CreateBound(AddinHost.Mm(0, -2000), AddinHost.Mm(0, 26000)));
                g2 = Grid.Create(host.Doc, Line.CreateBound(AddinHost.Mm(6000, -2000), AddinHost.Mm(6000, 26000)));
                t.Commit();
            }
            TEleSetRoofSupport.m_cSetRoofSupportParam = new CSetRoofSupportParam();
            // form2 runs at its place in the pick sequence and chooses the second option in the
            // open FormGJRoofSupport's only combo box. The grid picks before and after it are
            // consumed by the command's prompts in order.
            System.Action form2 = () => System.Windows.Forms.Application.OpenForms.OfType<FormGJRoofSupport>().Single().Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
            Assert.Equal(Result.Succeeded, host.Run("TEleSetRoofSupport", g1.Id, g2.Id, form2, g2.Id));
            string[] m = Members(host, BuiltInCategory.OST_StructuralFraming);
            // 形式1: nodes 0.2 m above each eave, then every 3 m, the last 0.1 m below the ridge; then 形式2 halves that zone
            Assert.Equal(new[] { "200", "3200", "6200", "11900", "23800", "20800", "17800", "12100", "6050", "17950" },
                m.Where(x => x.StartsWith("D114X5.0 ")).Select(x => x.Split(',')[1]));
            // There are 12 rods for the 形式1 panels plus 8 for the 形式2 ones.
            Assert.Equal(12 + 8, m.Count(x => x.StartsWith("D20 ")));
            Assert.Contains("D20 (6000,6200,6620)-(0,11900,7190)", m);
            Assert.Contains("D20 (0,200,6020)-(6000,6050,6605)", m);
        }

        [Fact]
        public void WallPurlinsRunUpTheBayByTheirSpacings()
        {
            var (host, g) = TwoFrames();
            TEleSetWallPurlin.m_cSetWallPurlinParam.sWallPurlinSectLibName = "焊接变截面H型钢梁";
            TEleSetWallPurlin.m_cSetWallPurlinParam.sWallPurlinSectName = "H160x60x6x8";
            // Knee bracing is turned off so the only H160 members are the purlins.
            TEleSetWallPurlin.m_cSetKneeBracingParam.bSetKneeBracing = false;
            Assert.Equal(Result.Succeeded, host.Run("TEleSetWallPurlin", g.Id, AddinHost.Mm(3000, 0, 3000)));
            // Six purlins lie at 1000 mm steps up to 6000, each running 200 past both frames, from
            // x 6200 to -200.
            Assert.Equal(Enumerable.Range(1, 6).Select(i => string.Format("H160x60x6x8 (6200,0,{0})-(-200,0,{0})", i * 1000)),
                Members(host, BuiltInCategory.OST_StructuralFraming).Where(m => m.StartsWith("H160")));
        }

        [Fact]
        public void DoorPostsStandInTheMiddleOfTheBayAndWallPurlinsFrameTheOpening()
        {
            var (host, g) = TwoFrames();
            // The door is 4.5 m high, and m_bIsDoor makes the command place a door rather than a
            // window.
            TEleSetWindowDoor.m_cSetWindowDoorParam = new CSetWindowDoorParam { fDoorH = 4.5f };
            TEleSetWindowDoor.m_bIsDoor = true;
            Assert.Equal(Result.Succeeded, host.Run("TEleSetWindowDoor", g.Id, AddinHost.Mm(3000, 0, 1000)));
            // The posts stand at 1500 and 4500, 3000 apart and centred on the bay middle at 3000.
            Assert.Equal(new[] { "C80x40x15x2.0 (4500,0,0)", "C80x40x15x2.0 (1500,0,0)" }, Members(host, BuiltInCategory.OST_StructuralColumns).Where(m => m.StartsWith("C80")));
            TEleSetWallPurlin.m_cSetKneeBracingParam.bSetKneeBracing = false;
            Assert.Equal(Result.Succeeded, host.Run("TEleSetWallPurlin", g.Id, AddinHost.Mm(3000, 0, 3000)));
            // Substring(15) strips "C160x60x20x2.5 ". The purlins starting at the right post lie
            // at the door head 4500 and above it, at 5000 and 6000.
            Assert.Equal(new[] { "(4500,0,4500)-(1500,0,4500)", "(4500,0,5000)-(1500,0,5000)", "(4500,0,6000)-(1500,0,6000)" },
                Members(host, BuiltInCategory.OST_StructuralFraming).Where(m => m.StartsWith("C160")).Select(m => m.Substring(15)).Where(m => m.StartsWith("(4500,0,")));
        }

        [Theory]
        [InlineData("热轧等边角钢", "L63x6", "GS-热轧角钢框架", "t", 6)]
        [InlineData("薄壁卷边槽钢", "C160x60x20x2.5", "GS-薄壁卷边槽钢框架", "H", 160)]
        [InlineData("圆钢", "D20", "GS-圆形框架-钢", "b", 20)]
        [InlineData("热轧无缝钢管", "P89x4", "GS-薄壁圆形钢管框架", "D", 89)]
        public void StockSectionsLoadTheirFamilyWithTheTableSizes(string lib, string sect, string family, string param, double mm)
        {
            new AddinHost();
            // A stock section from the named library must give its own family with the size
            // parameter in the table, compared in mm to 6 decimals.
            FamilySymbol s = TGsGlobal.States.GraphGroup.GetSteelBeamFamilySymbol(lib, sect);
            Assert.Equal(family, s.FamilyName);
            Assert.Equal(mm, s.LookupParameter(param).AsDouble() * 304.8, 6);
        }

        [Fact]
        public void WindowDoorNeedsAGridPickedInPlan()
        {
            const string command = "TEleSetWindowDoor";
            var host = new AddinHost();
            string message = "";
            // Picking a bare point in plan, with no grid there, still returns Succeeded and leaves
            // the message empty.
            Assert.Equal(Result.Succeeded, host.Run(command, ref message, AddinHost.Mm(0, 0)));
            Assert.Equal("", message);
        }

        [Fact]
        public void GJTemplateXmlRoundTrip()
        {
            var t = new CGJTemplate { Name = "双跨" };
            t.GetSpanInfos()[0].m_dSpanLength = 18;
            // A second span is built with the constructor that takes the template, and it is then
            // added to the span list.
            var span2 = new CGJSpanInfo(t) { m_sNo = "跨号2", m_dSpanLength = 12, m_dLeftColumnHeight = 8, m_dLeftSlopeRatio = 0.05, m_bHasParapetWallColumn = true };
            t.GetSpanInfos().Add(span2);
            SSTemplateManager man = Templates("PrivoNia.CGJTemplate", ".gjmb.xml", t);
            // Loading reads the file Templates just saved, so every asserted value has gone
            // through the XML.
            man.Load();
            var r = (CGJTemplate)man.GetTemplate("双跨");
            Assert.Equal(new[] { "跨号1", "跨号2" }, r.GetSpanInfos().Select(s => s.m_sNo));
            CGJSpanInfo s2 = r.GetSpanInfos()[1];
            Assert.Equal(new object[] { 18.0, 12.0, 8.0, 0.05, true },
                new object[] { r.GetSpanInfos()[0].m_dSpanLength, s2.m_dSpanLength, s2.m_dLeftColumnHeight, s2.m_dLeftSlopeRatio, s2.m_bHasParapetWallColumn });
        }

        [Theory]
        [InlineData(24, 6, 0.1, 7.2)]
        [InlineData(18, 8, 0.05, 8.45)]
        public void GJFrameRisesToTheRidgeBySlope(double span, double height, double slope, double ridge)
        {
            var t = new CGJTemplate();
            CGJSpanInfo s = t.GetSpanInfos()[0];
            s.m_dSpanLength = span; s.m_dLeftColumnHeight = s.m_dRightColumnHeight = height; s.m_dLeftSlopeRatio = s.m_dRightSlopeRatio = slope;
            // FormMemberInfo builds m_cSteelBarInfos from the span data, and members are told
            // apart by m_chMemberType.
            t.FormMemberInfo();
            var cols = t.m_cSteelBarInfos.Where(b => b.m_chMemberType == 1).ToList();
            Assert.Equal(new[] { 0.0, span }, cols.Select(c => System.Math.Round(c.m_cEnd1.x, 3)));
            Assert.All(cols, c => Assert.Equal(height, c.m_cEnd2.z, 3));
            // The ridge is the height plus half the span times the slope, e.g. 6 + 12 × 0.1 = 7.2
            // and 8 + 9 × 0.05 = 8.45.
            Assert.Equal(ridge, t.m_cSteelBarInfos.Where(b => b.m_chMemberType == 2).Max(b => System.Math.Max(b.m_cEnd1.z, b.m_cEnd2.z)), 3);
            t.GetRange(out GsNetTools.CDouble3DPoint min, out GsNetTools.CDouble3DPoint max);
            Assert.Equal(span, max.x, 3);
        }

        [Fact]
        public void GJBracketsStandOnlyAtTheElevationsGiven()
        {
            var t = new CGJTemplate();
            CGJSpanInfo s = t.GetSpanInfos()[0];
            // The bracket at elevation 0 must produce no member, and the one at 4 m produces the
            // two type-5 members asserted.
            s.m_cBracketInfos[0].m_dElevation = 0;
            s.m_cBracketInfos[1].m_dElevation = 4;
            t.FormMemberInfo();
            Assert.Equal(new[] { 4.0, 4.0 }, t.m_cSteelBarInfos.Where(b => b.m_chMemberType == 5).Select(b => System.Math.Round(b.m_cEnd1.z, 3)));
        }

        [Fact]
        public void GJParapetPostsRiseByTheirOwnHeights()
        {
            var t = new CGJTemplate();
            CGJSpanInfo s = t.GetSpanInfos()[0];
            s.m_bHasParapetWallColumn = true;
            // Only the right post's height is set, to 2, and the left keeps 1.5, so each post
            // takes its own height.
            s.m_cParapetWallColumnInfo.m_dRightColumnheight = 2;
            t.FormMemberInfo();
            Assert.Equal(new[] { 1.5, 2.0 }, t.m_cSteelBarInfos.Where(b => b.m_sMemberName == "女儿墙柱").Select(b => System.Math.Round(b.m_cEnd2.z - b.m_cEnd1.z, 3)));
        }

        /// <summary>多跨刚架模板: the frame is built from the heights typed in the dialog.</summary>
        [Fact]
        public void GJDoubleSlopeTemplateTakesTheEditedHeight()
        {
            var host = new AddinHost();
            SSTemplateManager man = Templates("PrivoNia.CGJTemplate", ".gjmb.xml");
            host.Answer<FormGJTemplate>(f =>
            {
                // Clicking the creator opens a modal dialog that blocks this handler. The timer
                // tick runs inside that dialog's message loop and fills it in, and it is disposed
                // first so it fires only once.
                var timer = new Timer { Interval = 50, Enabled = true };
                timer.Tick += (s, e) =>
                {
                    timer.Dispose();
                    Form d = System.Windows.Forms.Application.OpenForms.OfType<FormDoubleSlopeGJTemp>().Single();
                    // The height is typed in mm; the assertion below reads 9.0, so the template
                    // stores it in metres.
                    d.Controls.Find("tbxLeftColumnHeight", true).Single().Text = "9000";
                    Click(d, "btnOk");
                };
                Click(f, "btnDoubleSlopeGabledFrameCreator");
                Click(f, "btnOk");
            });
            Assert.Equal(Result.Succeeded, host.Run("TEleGJTemplate"));
            man.Load();
            // Last picks the template the creator added after the default one.
            Assert.Equal(9.0, ((CGJTemplate)man.GetTemplate(man.GetAllTemplatesName().Last())).GetSpanInfos()[0].m_dLeftColumnHeight, 3);
        }

        [Fact]
        public void PlaneTrussXmlRoundTrip()
        {
            var t = new CPmHjTemplate { Name = "梯形", m_chStructType = 0, m_fSpan = 24, m_fLeftHeight = 1.5f, m_sUpBarSectName = "L63x5" };
            SSTemplateManager man = Templates("PrivoNia.CPmHjTemplate", ".pmhjmb.xml", t);
            man.Load();
            var r = (CPmHjTemplate)man.GetTemplate("梯形");
            // m_chStructType is an sbyte, so the expected value is boxed as sbyte for Equal to
            // match.
            Assert.Equal(new object[] { (sbyte)0, 24f, 1.5f, "L63x5" }, new object[] { r.m_chStructType, r.m_fSpan, r.m_fLeftHeight, r.m_sUpBarSectName });
        }
    }
}
