/*
 * Tests the add-in's slab and stair commands in an in-memory Revit host. Some tests build bays of
 * walls or beams on 标高 1 and 标高 2, run TEleAutoSlab, TEleCornerSlab or TEleMakeStair through
 * host.Run with scripted picks, and check the floors, stairs and landings left in the model by
 * their bounding boxes or elevations in millimetres. The rest call CStair and SStairInfo directly
 * to check span splitting, corner winding, the text round trip, room matching and polygon rules.
 * Lengths go to feet by dividing by 304.8 and come back by multiplying. Static fields changed by a
 * test are put back in finally blocks or in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    /// <summary>
    /// Implements IDisposable because xUnit disposes the test class instance after each test, which
    /// lets every test leave the shared static selection mode as it likes.
    /// </summary>
    public class SlabsTests : IDisposable
    {
        /// <summary>
        /// Restores Rectangle after every test, so a test that needs One must set it itself.
        /// </summary>
        public void Dispose() => TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;

        /// <summary>A host with the view on 标高 2 and walls 标高 1 - 标高 2 round the bay (0,0)-(w,h) in mm, split at x = split.</summary>
        static AddinHost Bay(double w, double h, double split = 0)
        {
            var host = new AddinHost();
            // The plan whose GenLevel is 标高 2 becomes the active view; the ?. skips plans that
            // have no generating level.
            Level l2 = host.All<Level>().First(l => l.Name == "标高 2");
            host.Doc.ActiveView = host.All<ViewPlan>().First(v => v.GenLevel?.Id == l2.Id);
            var pts = new[] { AddinHost.Mm(0, 0), AddinHost.Mm(w, 0), AddinHost.Mm(w, h), AddinHost.Mm(0, h) };
            // The modulo closes the loop: for i = 3 the edge runs from pts[3] (0,h) back to pts[0]
            // (0,0).
            var lines = Enumerable.Range(0, 4).Select(i => (Curve)Line.CreateBound(pts[i], pts[(i + 1) % 4])).ToList();
            // A split of 0 or less adds nothing. For example, split 2500 in a 6000 bay adds a wall
            // from (2500,0) to (2500,h), which leaves bays 2500 and 3500 wide.
            if (split > 0) lines.Add(Line.CreateBound(AddinHost.Mm(split, 0), AddinHost.Mm(split, h)));
            Walls(host, host.All<Level>().First(l => l.Name == "标高 1"), l2, lines);
            return host;
        }

        /// <summary>
        /// Creates one wall per curve in a single transaction, each based on bottom and tied to
        /// top.
        /// </summary>
        static void Walls(AddinHost host, Level bottom, Level top, IEnumerable<Curve> lines)
        {
            using (var t = new Transaction(host.Doc, "walls"))
            {
                t.Start();
                foreach (Curve c in lines)
                {
                    // The height is the level difference in feet, the base offset is 0, the wall
                    // is not flipped, and it is structural.
                    Wall wall = Wall.Create(host.Doc, c, host.All<WallType>().First().Id, bottom.Id, top.Elevation - bottom.Elevation, 0, false, true);
                    // Ties the top to the top level instead of leaving an unconnected height.
                    wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(top.Id);
                    wall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(1);
                }
                t.Commit();
            }
        }

        /// <summary>
        /// In the first run, either a point at the bay centre or a window with 500 mm of margin
        /// must make one 6000 x 4000 floor. In the second run, a point pick on that floor with the
        /// static m_fHeigh at -0.05 must set the floor's height offset to -50 mm.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AutoSlabFillsTheBayThenAPickOnTheSlabSetsItsHeight(bool window)
        {
            AddinHost host = Bay(6000, 4000);
            // The One mode takes an XYZ point and Rectangle takes a PickedBox, so the pick object
            // must match the mode.
            TSelectPointElement.m_selectMethod = window ? TSelectMethod.Rectangle : TSelectMethod.One;
            object pick = window ? new Autodesk.Revit.UI.Selection.PickedBox(AddinHost.Mm(-500, -500), AddinHost.Mm(6500, 4500)) : (object)AddinHost.Mm(3000, 2000);
            Assert.Equal(Result.Succeeded, host.Run("TEleAutoSlab", pick));
            // Single fails the test unless exactly one floor was made.
            BoundingBoxXYZ b = host.All<Floor>().Single().get_BoundingBox(null);
            Assert.Equal(new[] { 6000.0, 4000 }, new[] { b.Max.X - b.Min.X, b.Max.Y - b.Min.Y }.Select(v => System.Math.Round(v * 304.8)));
            // The second run passes a point, so the mode has to be One whichever case ran first.
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            System.Reflection.FieldInfo heigh = host.Addin.GetType("PrivoNia.TEleAutoSlab").GetField("m_fHeigh");
            heigh.SetValue(null, -0.05f);
            // The second run's result is not asserted. The finally block puts m_fHeigh back to 0
            // so that no later test inherits the offset.
            try { host.Run("TEleAutoSlab", AddinHost.Mm(3000, 2000)); }
            finally { heigh.SetValue(null, 0f); }
            // Single again, so picking an existing slab must change it rather than add a floor.
            // The value is in feet, is converted to mm and is compared to 3 decimal places.
            Assert.Equal(-50, host.All<Floor>().Single().get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble() * 304.8, 3);
        }

        [Fact]
        public void AutoSlabButtonFillsEveryBayOfTheStorey()
        {
            AddinHost host = Bay(6000, 4000, 2500);
            // The Action is passed to Run. Click finds the form through OpenForms, so the click
            // only works while FormParamSlab is shown.
            Assert.Equal(Result.Succeeded, host.Run("TEleAutoSlab", (Action)(() => Click<FormParamSlab>("所有开间自动布现浇板"))));
            // There is one floor per bay. Sorted by width they give 2500 and 3500, the two sides
            // of the split wall.
            Assert.Equal(new[] { 2500.0, 3500 }, host.All<Floor>().Select(f => f.get_BoundingBox(null)).Select(b => System.Math.Round((b.Max.X - b.Min.X) * 304.8)).OrderBy(v => v));
        }

        /// <summary>Bays x 0/5000/9000, y 0/4500/7500 on 标高 2: walls on y = 0, x = 5000 and x = 9000, beams on x = 0, y = 4500 and y = 7500, an architectural wall across the x = 0 beam;
        /// the model saved and reopened before the slabs are laid.</summary>
        [Fact]
        public void AutoSlabFillsEveryBayOfWallsAndBeams()
        {
            var host = new AddinHost();
            Document doc = host.Doc;
            Level l1 = host.All<Level>().First(l => l.Name == "标高 1"), l2 = host.All<Level>().First(l => l.Name == "标高 2");
            doc.ActiveView = host.All<ViewPlan>().First(v => v.GenLevel?.Id == l2.Id);
            Walls(host, l1, l2, new[] { Line.CreateBound(AddinHost.Mm(0, 0), AddinHost.Mm(9000, 0)), Line.CreateBound(AddinHost.Mm(5000, 0), AddinHost.Mm(5000, 7500)), Line.CreateBound(AddinHost.Mm(9000, 0), AddinHost.Mm(9000, 7500)) });
            using (var t = new Transaction(doc, "beams"))
            {
                t.Start();
                // The beam family is read from the FamilyLib folder beside the add-in assembly.
                doc.LoadFamily(Path.Combine(Path.GetDirectoryName(host.Addin.Location), "FamilyLib", "框架", "混凝土", "GS-矩形框架-混凝土.rfa"), out Family f);
                var s = (FamilySymbol)doc.GetElement(f.GetFamilySymbolIds().First());
                // Each array holds x1, y1, x2, y2 in mm. The beams lie at z = 3000 mm and are
                // hosted on 标高 2.
                foreach (double[] b in new[] { new[] { 0.0, 0, 0, 7500 }, new[] { 0.0, 4500, 9000, 4500 }, new[] { 0.0, 7500, 9000, 7500 } })
                    doc.Create.NewFamilyInstance(Line.CreateBound(AddinHost.Mm(b[0], b[1], 3000), AddinHost.Mm(b[2], b[3], 3000)), s, l2, Autodesk.Revit.DB.Structure.StructuralType.Beam);
                // The last argument false makes this wall non-structural. It runs from x = -1000
                // to 1000 at y = 2000 and is 3000 mm tall.
                Wall.Create(doc, Line.CreateBound(AddinHost.Mm(-1000, 2000), AddinHost.Mm(1000, 2000)), host.All<WallType>().First().Id, l1.Id, 3000 / 304.8, 0, false, false);
                t.Commit();
            }
            host.Run("TEleAutoSlab");   // the storey read (the beams' justification with it), then Esc; the model saved and opened again
            host.Reopen();
            // The window from (-500,-500) to (9500,8000) covers all four bays.
            Assert.Equal(Result.Succeeded, host.Run("TEleAutoSlab", new Autodesk.Revit.UI.Selection.PickedBox(AddinHost.Mm(-500, -500), AddinHost.Mm(9500, 8000))));
            // The y = 4500 beam splits each wall bay into parts 4500 and 3000 deep. The
            // architectural wall at y = 2000 adds no slab edge, because no floor has a side at
            // 2000. Sorting the strings makes the check independent of creation order.
            Assert.Equal(new[] { "0,0,5000,4500", "0,4500,5000,7500", "5000,0,9000,4500", "5000,4500,9000,7500" }, host.All<Floor>().Select(fl => fl.get_BoundingBox(null))
                .Select(b => string.Join(",", new[] { b.Min.X, b.Min.Y, b.Max.X, b.Max.Y }.Select(v => Math.Round(v * 304.8)))).OrderBy(v => v));
        }

        /// <summary>A bay of 300x600 beams on 标高 2, the one on y = 4500 left-justified: the slab reaches its centre line, 150 off the location line.</summary>
        [Fact]
        public void AutoSlabReachesTheCentreOfASideJustifiedBeam()
        {
            var host = new AddinHost();
            Document doc = host.Doc;
            Level l2 = host.All<Level>().First(l => l.Name == "标高 2");
            doc.ActiveView = host.All<ViewPlan>().First(v => v.GenLevel?.Id == l2.Id);
            using (var t = new Transaction(doc, "beams"))
            {
                t.Start();
                doc.LoadFamily(Path.Combine(Path.GetDirectoryName(host.Addin.Location), "FamilyLib", "框架", "混凝土", "GS-矩形框架-混凝土.rfa"), out Family f);
                var s = (FamilySymbol)doc.GetElement(f.GetFamilySymbolIds().First());
                // The four beams run head to tail round a 6000 x 4500 bay.
                foreach (double[] b in new[] { new[] { 0.0, 0, 6000, 0 }, new[] { 6000.0, 0, 6000, 4500 }, new[] { 6000.0, 4500, 0, 4500 }, new[] { 0.0, 4500, 0, 0 } })
                {
                    FamilyInstance beam = doc.Create.NewFamilyInstance(Line.CreateBound(AddinHost.Mm(b[0], b[1], 3000), AddinHost.Mm(b[2], b[3], 3000)), s, l2, Autodesk.Revit.DB.Structure.StructuralType.Beam);
                    if (b[1] == 4500 && b[3] == 4500) beam.get_Parameter(BuiltInParameter.Y_JUSTIFICATION).Set(0);   // YJustification.Left
                }
                t.Commit();
            }
            // Set explicitly, because the pick below is a PickedBox.
            TSelectPointElement.m_selectMethod = TSelectMethod.Rectangle;
            Assert.Equal(Result.Succeeded, host.Run("TEleAutoSlab", new Autodesk.Revit.UI.Selection.PickedBox(AddinHost.Mm(-500, -500), AddinHost.Mm(6500, 5000))));
            BoundingBoxXYZ box = host.All<Floor>().Single().get_BoundingBox(null);
            // Only the edge on the justified beam moves, to 4500 + 300 / 2 = 4650. The other three
            // edges stay on their beams' location lines at 0, 0 and 6000.
            Assert.Equal("0,0,6000,4650", string.Join(",", new[] { box.Min.X, box.Min.Y, box.Max.X, box.Max.Y }.Select(v => Math.Round(v * 304.8))));
        }

        /// <summary>
        /// Searches the single open form of type T only one level deep: each top-level control and
        /// its direct children. It clicks the one button with that text. Single throws if the form
        /// or the button is missing or appears twice, and that fails the test.
        /// </summary>
        static void Click<T>(string text) where T : System.Windows.Forms.Form =>
            System.Windows.Forms.Application.OpenForms.OfType<T>().Single().Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => c.Controls.Cast<System.Windows.Forms.Control>().Prepend(c))
                .OfType<System.Windows.Forms.Button>().Single(b => b.Text == text).PerformClick();

        /// <summary>
        /// Builds a 2700 x 6000 stairwell over two storeys with a slab on each. It marks 标高 3
        /// through its "同时修改" parameter and runs TEleMakeStair from the 标高 2 view with
        /// m_bMultiLayer on.
        /// </summary>
        [Fact]
        public void MakeStairRepeatsOnTheSameModelFloorScaledByItsHeight()
        {
            AddinHost host = Bay(2700, 6000);
            Document doc = host.Doc;
            Level l2 = host.All<Level>().First(l => l.Name == "标高 2"), l3;
            ViewPlan v3;
            using (var t = new Transaction(doc, "storey 3"))
            {
                t.Start();
                // 7500 mm becomes feet for Level.Create.
                l3 = Level.Create(doc, 7500 / 304.8);
                l3.Name = "标高 3";
                // Uses the first structural plan view type so the new level gets a plan to act in.
                v3 = ViewPlan.Create(doc, host.All<ViewFamilyType>().First(f => f.ViewFamily == ViewFamily.StructuralPlan).Id, l3.Id);
                t.Commit();
            }
            // ToList reads the four existing wall curves before Walls adds new walls. A lazy query
            // here would also pick up the walls being created.
            Walls(host, l2, l3, host.All<Wall>().Select(w => ((LocationCurve)w.Location).Curve).ToList());
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            // Keeps the 标高 2 view, so the stair command can run from it after the 标高 3 slab is
            // placed.
            View v2 = doc.ActiveView;
            host.Run("TEleAutoSlab", AddinHost.Mm(1350, 3000));
            // The second slab run uses the 标高 3 plan, so it places the slab on the upper storey.
            doc.ActiveView = v3;
            host.Run("TEleAutoSlab", AddinHost.Mm(1350, 3000));
            using (var t = new Transaction(doc, "same model"))
            {
                t.Start();
                // GetParameters returns every parameter with that name; [0] takes the first.
                l3.GetParameters("同时修改")[0].Set("是");
                t.Commit();
            }
            doc.ActiveView = v2;
            // The flag is on only for this run. The finally block turns it off again even if the
            // assert throws.
            TElement.m_bMultiLayer = true;
            try { Assert.Equal(Result.Succeeded, host.Run("TEleMakeStair", AddinHost.Mm(2500, 200))); }
            finally { TElement.m_bMultiLayer = false; }
            // No floor is left, so the stairwell slabs on both storeys were removed.
            Assert.Empty(host.All<Floor>());
            // No OrderBy is applied, so the elevations are checked in the order the host lists the
            // landings. They are 300, 3000, 300 and 4500 mm.
            Assert.Equal(new[] { 300.0, 3000, 300, 4500 }, host.All<Autodesk.Revit.DB.Architecture.StairsLanding>().Select(l => Math.Round(l.BaseElevation * 304.8)));
        }

        [Fact]
        public void MakeStairOutsideAnySlabWarnsAndMakesNothing()
        {
            AddinHost host = Bay(2700, 6000);
            // No slab was laid in this bay, so the pick at (200,200) lies inside the walls but on
            // no floor. The command still returns Succeeded.
            Assert.Equal(Result.Succeeded, host.Run("TEleMakeStair", AddinHost.Mm(200, 200)));
            // host.Shown records each dialog opened during the run; a MessageBoxForm entry shows
            // the warning was raised.
            Assert.Contains(host.Shown, s => s.StartsWith("MessageBoxForm"));
            Assert.Empty(host.All<Autodesk.Revit.DB.Architecture.Stairs>());
        }

        [Fact]
        public void CornerSlabMakesTheFloorOfThePickedCorners()
        {
            AddinHost host = Bay(6000, 4000);
            Assert.Equal(Result.Succeeded, host.Run("TEleCornerSlab", AddinHost.Mm(0, 0, 3000), AddinHost.Mm(4000, 0, 3000), AddinHost.Mm(4000, 3000, 3000), AddinHost.Mm(0, 3000, 3000)));
            BoundingBoxXYZ b = host.All<Floor>().Single().get_BoundingBox(null);
            Assert.Equal(new[] { 4000.0, 3000, 3000 }, new[] { b.Max.X - b.Min.X, b.Max.Y - b.Min.Y, b.Max.Z }.Select(v => System.Math.Round(v * 304.8)));
        }

        [Fact]
        public void MakeStairReplacesTheStairwellSlab()
        {
            AddinHost host = Bay(2700, 6000);
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            // One slab is laid at the bay centre. The stair pick at (200,200) then lands on that
            // slab.
            host.Run("TEleAutoSlab", AddinHost.Mm(1350, 3000));
            ElementId well = host.All<Floor>().Single().Id;
            Assert.Equal(Result.Succeeded, host.Run("TEleMakeStair", AddinHost.Mm(200, 200)));
            // The original floor's id must be gone. The assert does not forbid a new floor in its
            // place.
            Assert.DoesNotContain(well, host.All<Floor>().Select(f => f.Id));
            Assert.Single(host.All<Autodesk.Revit.DB.Architecture.StairsRun>());
            Assert.Equal(2, host.All<Autodesk.Revit.DB.Architecture.StairsLanding>().Count());
        }

        [Fact]
        public void MakeStairWithoutAStairTypeWarnsAndLeavesNoStairs()
        {
            AddinHost host = Bay(2700, 6000);
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            host.Run("TEleAutoSlab", AddinHost.Mm(1350, 3000));
            using (var t = new Transaction(host.Doc, "no stair type"))
            {
                t.Start();
                // Single also asserts that the model held exactly one stair type before it is
                // deleted.
                host.Doc.Delete(host.All<Autodesk.Revit.DB.Architecture.StairsType>().Single().Id);
                t.Commit();
            }
            // Even without a stair type the command returns Succeeded; the failure shows only as
            // the warning and the missing Stairs.
            Assert.Equal(Result.Succeeded, host.Run("TEleMakeStair", AddinHost.Mm(200, 200)));
            Assert.Contains(host.Shown, s => s.StartsWith("MessageBoxForm"));
            Assert.Empty(host.All<Autodesk.Revit.DB.Architecture.Stairs>());
        }

        /// <summary>
        /// Corners 0 to 3 run counter-clockwise: (0,0), (w,0), (w,h), (0,h). The winding tests rely
        /// on this numbering.
        /// </summary>
        static List<CFloat3DPoint> Room(float w, float h) => new List<CFloat3DPoint> { new CFloat3DPoint(0, 0, 0), new CFloat3DPoint(w, 0, 0), new CFloat3DPoint(w, h, 0), new CFloat3DPoint(0, h, 0) };

        /// <summary>
        /// Init takes the corner points, start corner 0, clockwise false, 0.1 and a height of 3. A
        /// single flight keeps one span of height 3, which starts at 1.2 in a 6-long room and at 0
        /// in a 2.4-long room. A type-2 stair gives two spans of 3 / 2 = 1.5 each, starting at 1.2
        /// and 3.6.
        /// </summary>
        [Theory]
        [InlineData(CStair.STAIR_TYPE_SINGLE, 6f, new[] { 3f }, new[] { 1.2f })]
        [InlineData(CStair.STAIR_TYPE_SINGLE, 2.4f, new[] { 3f }, new[] { 0f })]
        [InlineData(CStair.STAIR_TYPE_2, 6f, new[] { 1.5f, 1.5f }, new[] { 1.2f, 3.6f })]
        public void StairInitSplitsTheFloorHeightIntoSpans(sbyte type, float edge, float[] heights, float[] starts)
        {
            var stair = new CStair { m_chType = type };
            Assert.True(stair.Init(Room(edge, 2.7f), 0, false, 0.1f, 3f));
            Assert.Equal(heights, stair.m_cStairSpans.Select(sp => sp.m_fHeight));
            // Rounding to 3 decimals absorbs float error in the start positions.
            Assert.Equal(starts, stair.m_cStairSpans.Select(sp => (float)System.Math.Round(sp.m_fStartPos, 3)));
        }

        [Fact]
        public void StraightDoubleStairLeavesTheLandingBetweenItsFlights()
        {
            var stair = new CStair { m_chType = CStair.STAIR_TYPE_2 };
            Assert.True(stair.Init(Room(6f, 2.7f), 0, false, 0.1f, 3f));
            // Read with the previous test's starts of 1.2 and 3.6, the flights run in opposite
            // directions: the first from 1.2 to 3.6, the second from 3.6 back to 1.2.
            Assert.Equal(new[] { 3.6f, 1.2f }, stair.m_cStairSpans.Select(sp => (float)System.Math.Round(sp.m_fEndPos, 3)));
        }

        /// <summary>
        /// Corner numbers wrap round the four corners, and m_bClockWise reverses the direction.
        /// Counter-clockwise, corner 3 has next 0 and prior 2. Clockwise, corner 0 has next 3 and
        /// prior 1.
        /// </summary>
        [Theory]
        [InlineData(false, 0, 1, 3)]
        [InlineData(false, 3, 0, 2)]
        [InlineData(true, 0, 3, 1)]
        [InlineData(true, 3, 2, 0)]
        public void StairRoomCornersFollowTheWinding(bool clockWise, int no, int next, int prior)
        {
            var info = new SStairInfo { m_stairRoomCornerPts = Room(2.7f, 6f), m_bClockWise = clockWise };
            Assert.Equal(next, info.GetNextNo(no));
            Assert.Equal(prior, info.GetPriorNo(no));
        }

        [Theory]
        [InlineData(false, CStair.STAIR_TYPE_SINGLE)]
        [InlineData(true, CStair.STAIR_TYPE_2)]
        public void StairInfoReadsBackWhatItWrites(bool clockWise, sbyte type)
        {
            // Init is called with the same start corner 2, winding and height 3.6 that the info
            // holds, so the stair matches its room.
            var info = new SStairInfo { m_stairRoomCornerPts = Room(2.7f, 6f), m_bClockWise = clockWise, m_iStartNo = 2, m_fLayerHeigh = 3.6f };
            info.m_gsStair.m_chType = type;
            info.m_gsStair.Init(info.m_stairRoomCornerPts, 2, clockWise, 0.12f, 3.6f);
            var back = new SStairInfo();
            // Read returns true once it has parsed the text that Write produced.
            Assert.True(back.Read(new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(Text(info))))));
            // Writing the read-back copy must give identical text, so every written field is read
            // back.
            Assert.Equal(Text(info), Text(back));
            Assert.Equal(info.m_gsStair.m_cStairSpans.Count, back.m_gsStair.m_cStairSpans.Count);
            Assert.Equal(type, back.m_gsStair.m_chType);
        }

        static string Text(SStairInfo info)
        {
            // Flush pushes the writer's buffered text into the stream. Without it, the rewound
            // stream would be read before all the text reached it.
            var sw = new StreamWriter(new MemoryStream());
            info.Write(sw); sw.Flush(); sw.BaseStream.Position = 0;
            return new StreamReader(sw.BaseStream).ReadToEnd();
        }

        [Theory]
        [InlineData(5f, 5f, 2.7f, true)]
        [InlineData(0f, 0f, 3f, false)]
        public void SameStairRoomMatchesAShiftedRoomOnly(float dx, float dy, float w, bool same)
        {
            // Only a's m_iStartNo is set, so a successful match must report 1 through start.
            var a = new SStairInfo { m_stairRoomCornerPts = Room(2.7f, 6f), m_iStartNo = 1 };
            var b = new SStairInfo { m_stairRoomCornerPts = Room(w, 6f).Select(p => new CFloat3DPoint(p.x + dx, p.y + dy, 0)).ToList() };
            int start = -1;
            // A 2.7 x 6 room shifted by (5,5) matches. A 3 x 6 room at the same place does not.
            // start is asserted only when the rooms match.
            Assert.Equal(same, a.SameStairRoom(b, ref start));
            if (same) Assert.Equal(1, start);
        }

        [Fact]
        public void StairPolygonRules()
        {
            var stair = new CStair();
            var pts = Room(2, 2);
            // Adds (1,0) in the middle of the bottom edge. CanFormSlab must drop this collinear
            // point and leave 4 corners.
            pts.Insert(1, new CFloat3DPoint(1, 0, 0));
            Assert.True(stair.CanFormSlab(ref pts));
            Assert.Equal(4, pts.Count);
            // Room winds counter-clockwise, so PolygonClockWise is false until PolygonChangeWise
            // reverses the list.
            Assert.False(stair.PolygonClockWise(pts));
            stair.PolygonChangeWise(ref pts);
            Assert.True(stair.PolygonClockWise(pts));
            var merged = new List<CFloat3DPoint>();
            // This square spans x 2 to 4 and shares the edge x = 2 with Room(2, 2).
            var right = Room(2, 2).Select(p => new CFloat3DPoint(p.x + 2, p.y, 0)).ToList();
            // The two squares merge into one 4-corner rectangle, x 0 to 4 and y 0 to 2.
            Assert.True(stair.Merge2Slab(ref merged, Room(2, 2), right));
            Assert.Equal(4, merged.Count);
            Assert.Equal(new[] { 0f, 4f, 0f, 2f }, new[] { merged.Min(p => p.x), merged.Max(p => p.x), merged.Min(p => p.y), merged.Max(p => p.y) });
            // Squares 3 apart, at x 0 to 2 and 5 to 7, share no edge, so the merge returns false.
            Assert.False(stair.Merge2Slab(ref merged, Room(2, 2), Room(2, 2).Select(p => new CFloat3DPoint(p.x + 5, p.y, 0)).ToList()));
        }
    }
}
