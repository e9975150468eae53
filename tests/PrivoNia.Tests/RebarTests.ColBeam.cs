using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Xunit;
using Xunit.Abstractions;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        [Theory]
        [InlineData("TElePartCol", "柱", "TEleSteelCol")]
        [InlineData("TElePartBeam", "梁", "TEleSteelBeam")]
        public void SteelWorkReinforcesThePart(string split, string kind, string command)
        {
            AddinHost host = PrecastModel.Build("{三维}");
            Assert.Equal(Autodesk.Revit.UI.Result.Succeeded, host.Run(split, PrecastModel.Member(host, kind)));
            IList<Element> parts = host.All<FamilyInstance>().Where(f => f.Symbol.Family.Name.Contains("预制" + kind)).Cast<Element>().ToList();
            Behind(host, command, parts, BuiltInCategory.OST_MultiCategoryTags, BuiltInCategory.OST_RebarTags);
            Assert.NotEmpty(host.All<Rebar>());
        }
    }
}
