/*
 * Tests of the pick bases, run through the test host. Each test lines up point, box, element-id or
 * action answers for a command's picks. It then checks the elements, the work plane or the static
 * select method that the command leaves behind. Actions passed among the answers act on the
 * modeless parameter window while a pick is pending. The two-grid test subclasses the pick base so
 * that the grid pairs reaching DoForObjects are only recorded and no elements are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Xunit;

namespace PrivoNia.Tests
{
    /// <summary>The pick bases: select method switched in the parameter window, point, section, two-grid and polygon picks.</summary>
    public partial class GridsTests
    {
        /// <summary>The user choosing another select method in the modeless parameter window while the pick waits.</summary>
        static Action Method<T>(int n) where T : Form => () => System.Windows.Forms.Application.OpenForms.OfType<T>().Single().Controls.Cast<Control>()
            .SelectMany(c => c.Controls.Cast<Control>().Prepend(c)).OfType<ComboBox>().First().SelectedIndex = n;

        [Fact]
        public void SwitchingToWindowInTheFormCancelsThePointPickAndPicksABox()
        {
            var host = Walled();
            var box = new PickedBox(AddinHost.Mm(-500, -500), AddinHost.Mm(6500, 500));
            // Index 1 of the window's first combo box is the rectangle method. Switching to it
            // ends the pending point pick, and the box answer then reaches a window pick that
            // encloses the wall on grid A between x 0 and 6000.
            Assert.Equal(Result.Succeeded, host.Run("TEleWallHole", Method<FormParamWallHole>(1), box));
            // m_selectMethod is static, so the switch outlives the command. This is why the other
            // tests set the select method themselves before picking.
            Assert.Equal(TSelectMethod.Rectangle, TSelectPointElement.m_selectMethod);
            Assert.Equal(host.All<Wall>().Single().Id, host.All<Opening>().Single().Host.Id);
        }

        [Fact]
        public void PointPickInASectionSetsAWorkPlaneThroughTheCropBoxAndRefuses3D()
        {
            var host = new AddinHost();
            ViewSection v;
            using (var t = new Transaction(host.Doc, "剖面"))
            {
                t.Start();
                // The crop transform's BasisZ of -Y is the normal the work plane is expected to
                // get, and its BasisY of Z keeps the section's up direction vertical. The origin
                // is shifted to x 3000 mm.
                var box = new BoundingBoxXYZ { Min = AddinHost.Mm(-4000, 0, -1000), Max = AddinHost.Mm(4000, 6000, 1000), Transform = new Transform(Transform.Identity) { Origin = AddinHost.Mm(3000, 0, 0), BasisY = XYZ.BasisZ, BasisZ = -XYZ.BasisY } };
                host.Doc.ActiveView = v = ViewSection.CreateSection(host.Doc, ElementId.InvalidElementId, box);
                t.Commit();
            }
            Assert.Equal(Result.Succeeded, host.Run("TEleSetGJ", AddinHost.Mm(0, 0, 1000)));
            Plane p = v.SketchPlane.GetPlane();
            // The normal is unitless and rounded to whole numbers. The origin is converted from
            // feet by 304.8 so it can be compared in whole millimetres.
            Assert.Equal("0,-1,0 3000,0,3000", $"{p.Normal.X:0},{p.Normal.Y:0},{p.Normal.Z:0} {p.Origin.X * 304.8:0},{p.Origin.Y * 304.8:0},{p.Origin.Z * 304.8:0}");
            // Setting the work plane places no family instance.
            Assert.Empty(host.All<FamilyInstance>());
            host.Doc.ActiveView = host.All<View3D>().Single();
            string message = "";
            // In the 3D view the same command returns Cancelled and reports its refusal through
            // message instead of through a dialog.
            Assert.Equal(Result.Cancelled, host.Run("TEleSetGJ", ref message, AddinHost.Mm(0, 0)));
            Assert.Equal("请在平面图上操作本命令", message);
        }

        /// <summary>The two-grid pick with the pairs it hands on recorded.</summary>
        class TwoAxes : TPlanePickTwoAxisElement
        {
            /// <summary>
            /// One entry per pair handed to DoForObjects: the names of the two picked grids, joined
            /// together.
            /// </summary>
            public readonly List<string> m_sPairs = new List<string>();
            /// <summary>
            /// Two prompts, one for each grid pick.
            /// </summary>
            public TwoAxes() { m_sCommandName = "两轴线"; m_sPrompts.Add("1"); m_sPrompts.Add("2"); }
            public override Result DoForObjects(ExternalCommandData commandData, ref string message, Level pCurrentViewLevel, Element pEle1, Element pEle2)
            {
                m_sPairs.Add(pEle1.Name + pEle2.Name);
                return Result.Succeeded;
            }
        }

        [Fact]
        public void TwoAxisPickIgnoresTheFirstGridPickedAgainAndKeepsItWithEachOther()
        {
            var host = Gridded();
            Grid Named(string n) => host.All<Grid>().Single(g => g.Name == n);
            Selection.Picks.Clear();
            // The answers are A, then a bare point that is not a grid, A again, then grid 1 and
            // grid 2. The expected pairs A1 and A2 show that the point and the repeated A are
            // passed over, and that A stays the first grid for each later pick.
            foreach (object o in new object[] { Named("A").Id, AddinHost.Mm(0, 0), Named("A").Id, Named("1").Id, Named("2").Id }) Selection.Picks.Enqueue(o);
            var c = new TwoAxes();
            string message = "";
            // Execute is called directly instead of through host.Run, so the picks come only from
            // Selection.Picks, which was cleared just above.
            Assert.Equal(Result.Succeeded, c.Execute(new ExternalCommandData(host.UiApp), ref message, new ElementSet()));
            Assert.Equal(new[] { "A1", "A2" }, c.m_sPairs);
        }

        [Fact]
        public void CornerSlabWithTwoCornersRemovesItsPreviewAndMakesNoFloor()
        {
            var host = Gridded();
            int n = host.All<CurveElement>().Count();
            int shown = 0;
            // The action runs after the two corner picks while the command is still waiting. It
            // records the curve element count while the preview is shown.
            Assert.Equal(Result.Succeeded, host.Run("TEleCornerSlab", AddinHost.Mm(0, 0, 3000), AddinHost.Mm(6000, 0, 3000), (Action)(() => shown = host.All<CurveElement>().Count())));
            // One preview curve exists while the command waits, and it is gone when the command
            // ends. Two corners make no floor, and the command still returns Succeeded.
            Assert.Equal(new[] { n + 1, n }, new[] { shown, host.All<CurveElement>().Count() });
            Assert.Empty(host.All<Floor>());
        }
    }
}
