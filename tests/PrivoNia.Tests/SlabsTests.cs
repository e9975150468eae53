using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    public class SlabsTests
    {
        /// <summary>A host with the view on 标高 2 and walls 标高 1 - 标高 2 round the bay (0,0)-(w,h) in mm.</summary>
        static AddinHost Bay(double w, double h)
        {
            var host = new AddinHost();
            Document doc = host.Doc;
            Level l1 = host.All<Level>().First(l => l.Name == "标高 1"), l2 = host.All<Level>().First(l => l.Name == "标高 2");
            doc.ActiveView = host.All<ViewPlan>().First(v => v.GenLevel?.Id == l2.Id);
            WallType wt = host.All<WallType>().First();
            var pts = new[] { AddinHost.Mm(0, 0), AddinHost.Mm(w, 0), AddinHost.Mm(w, h), AddinHost.Mm(0, h) };
            using (var t = new Transaction(doc, "bay"))
            {
                t.Start();
                for (int i = 0; i < 4; i++)
                {
                    Wall wall = Wall.Create(doc, Line.CreateBound(pts[i], pts[(i + 1) % 4]), wt.Id, l1.Id, l2.Elevation - l1.Elevation, 0, false, true);
                    wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(l2.Id);
                    wall.get_Parameter(BuiltInParameter.WALL_KEY_REF_PARAM).Set(1);
                }
                t.Commit();
            }
            return host;
        }

        [Fact]
        public void AutoSlabFillsTheBayAroundThePoint()
        {
            AddinHost host = Bay(6000, 4000);
            TSelectPointElement.m_selectMethod = TSelectMethod.One;
            Assert.Equal(Result.Succeeded, host.Run("TEleAutoSlab", AddinHost.Mm(3000, 2000)));
            Floor floor = host.All<Floor>().Single();
            BoundingBoxXYZ b = floor.get_BoundingBox(null);
            Assert.Equal(6000, (b.Max.X - b.Min.X) * 304.8, 0);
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
            host.Run("TEleAutoSlab", AddinHost.Mm(1350, 3000));
            ElementId well = host.All<Floor>().Single().Id;
            Assert.Equal(Result.Succeeded, host.Run("TEleMakeStair", AddinHost.Mm(200, 200)));
            Assert.DoesNotContain(well, host.All<Floor>().Select(f => f.Id));
            Assert.Equal(1, host.All<Autodesk.Revit.DB.Architecture.StairsRun>().Count());
            Assert.Equal(2, host.All<Autodesk.Revit.DB.Architecture.StairsLanding>().Count());
        }
    }
}
