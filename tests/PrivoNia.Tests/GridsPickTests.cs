using System;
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
            Assert.Equal(Result.Succeeded, host.Run("TEleWallHole", Method<FormParamWallHole>(1), box));
            Assert.Equal(TSelectMethod.Rectangle, TSelectPointElement.m_selectMethod);
            Assert.Equal(host.All<Wall>().Single().Id, host.All<Opening>().Single().Host.Id);
        }
    }
}
