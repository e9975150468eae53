using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;

namespace PrivoNia.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void FormWorkDrawRefusesWithoutTheDrawingModule()
        {
            string message = "";
            Assert.Equal(Result.Failed, new AddinHost().Run("TEleFormWorkDraw", ref message));
            Assert.Equal("没有购买广厦Revit施工图模块", message);
        }

        // Behind the licence check: a project that GS has not drawn (no .PFD) stops before the drawing dialog
        [Fact]
        public void FormWorkDrawStopsWithoutTheProjectsDrawingData()
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            var data = new ExternalCommandData(host.UiApp);
            TGsGlobal.States.GraphGroup.m_commandData = TGsGlobal.WStates.GraphGroup.m_commandData = data;
            TGsGlobal.Application.SetDocument(host.Doc);
            string message = "";
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    shown.Add(f.GetType().Name + ":" + f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(f));
                    f.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try { Assert.Equal(Result.Succeeded, new TEleFormWorkDraw().Do(data, ref message, new ElementSet())); }
            finally { timer.Stop(); }
            Assert.Equal("MessageBoxForm:工程路径:" + Path.GetFullPath("model.PFD") + "不存在,请在平法配筋生成施工图", shown.Single());
        }

        // The wall drawings look up their 暗柱 tag families by the tag category their family files are under: each one is found and activated
        [Fact]
        public void ColumnTagTypesFindTheirFamilies()
        {
            var host = new AddinHost();
            TGsGlobal.States.GraphGroup.m_commandData = new ExternalCommandData(host.UiApp);
            TGsGlobal.States.GraphGroup.m_activeUIDocument = host.UiApp.ActiveUIDocument;
            host.Answering(() => TGsGlobal.States.GraphGroup.ChangeAColSteelTagType());
            Assert.All(new[] { "GS-暗柱简标", "GS-暗柱集中标", "GS-暗柱表编号", "GS-暗柱表标高", "GS-暗柱表纵筋", "GS-暗柱表箍筋" },
                n => Assert.True(host.All<FamilySymbol>().Single(x => x.Name == n).IsActive));
        }

        [Fact]
        public void PFWarnReadsTheProjectsWarnings()
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            File.WriteAllLines("model.wrn", new[] { "1层 梁1 配筋率超限", "", "1层 柱2 轴压比超限" });
            Assert.Equal(Result.Succeeded, host.Run("TElePFWarn"));
            Assert.Equal(new[] { "1层 梁1 配筋率超限", "1层 柱2 轴压比超限" }, TGsGlobal.m_Mess.m_sMessages.Cast<string>());
        }

        // Only the plans of the drawings (墙柱钢筋, 梁钢筋, 板钢筋) are checked: a model without them gives no message
        [Fact]
        public void CheckFindsNothingWithoutRebarDrawings()
        {
            var host = new AddinHost();
            ExchangeTests.Prj("model.prj");
            ExchangeTests.Model(host.Doc);
            Assert.Equal(Result.Succeeded, host.Run("TEleCheck"));
            Assert.Equal(Path.GetFullPath("model.gwn"), TGsGlobal.m_Mess.m_sPrjFullName);
            Assert.Empty(TGsGlobal.m_Mess.m_sMessages);
        }
    }
}
