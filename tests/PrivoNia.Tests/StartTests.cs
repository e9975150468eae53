/*
 * Checks that startup succeeds, adds five panels in order to the PrivoNia ribbon tab, and gives a
 * button to every concrete IExternalCommand type except the listed bases. It also checks that
 * running TEleAxisNo posts the host's ID_Grid command.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    public class StartTests
    {
        /// <summary>
        /// These command types get no button. The sorted type and button lists must match exactly,
        /// so a missing or duplicate button fails.
        /// </summary>
        static readonly string[] s_bases = { "TElement", "TSelectPointElement", "TPickPointElement", "TSectionPickPointElement",
            "TPlanePickTwoAxisElement", "TPolygonSelElement", "TSelectObjectElement", "TEleWarnCommand", "TEleYXColumn",
            "TElementWorkDraw", "Command_ReadFromRevit" };

        [Fact]
        public void OnStartupPutsEveryCommandOnTheRibbon()
        {
            var host = new AddinHost();
            Assert.Equal(Result.Succeeded, host.StartResult);
            Assert.Equal(new[] { "Axis", "Structure", "Precast", "GenInform", "Workdraw" }, host.Ctrl.Ribbon["PrivoNia"].Select(p => p.Name));
            var commands = host.Addin.GetTypes().Where(t => typeof(IExternalCommand).IsAssignableFrom(t) && !t.IsAbstract && !s_bases.Contains(t.Name))
                .Select(t => t.FullName).OrderBy(n => n);
            Assert.Equal(commands, host.Buttons.Select(b => b.ClassName).OrderBy(n => n));
        }

        [Fact]
        public void PostingCommandPostsTheHostTool()
        {
            var host = new AddinHost();
            Assert.Equal(Result.Succeeded, host.Run("TEleAxisNo"));
            Assert.Equal("ID_Grid", UIApplication.PostedCommands.Single().Name);
        }
    }
}
