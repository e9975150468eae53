using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using Xunit.Abstractions;

namespace PrivoNia.Tests
{
    /// <summary>Portal frames and trusses: the template editors, the general info dialogs and the placing commands.</summary>
    public class FramesTests
    {
        readonly ITestOutputHelper m_out;
        public FramesTests(ITestOutputHelper o) { m_out = o; }

        void Dump(AddinHost host)
        {
            foreach (Element e in new FilteredElementCollector(host.Doc).WhereElementIsNotElementType())
                m_out.WriteLine(e.Id + " " + e.GetType().Name + " " + e.Category?.Name + " " + e.Name + " " +
                    (e.Location is LocationCurve lc ? lc.Curve.GetEndPoint(0) * 304.8 + "-" + lc.Curve.GetEndPoint(1) * 304.8 : e.Location is LocationPoint lp ? (lp.Point * 304.8).ToString() : ""));
            m_out.WriteLine(string.Join("; ", host.Shown));
        }

        /// <summary>The add-in's template folder, emptied of the templates with the given postfix.</summary>
        static string Templates(string postfix)
        {
            string dir = Path.Combine(TGsGlobal.Application.RenveVelDir, "Template");
            Directory.CreateDirectory(dir);
            foreach (string f in Directory.GetFiles(dir, "*" + postfix)) File.Delete(f);
            return dir;
        }

        static void Click(Form f, string name) => ((System.Windows.Forms.Button)f.Controls.Find(name, true).Single()).PerformClick();

        [Fact]
        public void GJTemplateOkSavesTheDefaultTemplate()
        {
            var host = new AddinHost();
            string dir = Templates(".gjmb.xml");
            host.Answer<FormGJTemplate>(f => Click(f, "btnOk"));
            Assert.Equal(Result.Succeeded, host.Run("TEleGJTemplate"));
            var man = new SSTemplateManager("PrivoNia.CGJTemplate", dir, ".gjmb.xml");
            man.Load();
            Assert.Equal(new[] { "刚架模板1" }, man.GetAllTemplatesName());
        }

        [Fact]
        public void PlaneTrussTemplateOkSavesTheTemplatesLeft()
        {
            var host = new AddinHost();
            var man = new SSTemplateManager("PrivoNia.CPmHjTemplate", Templates(".pmhjmb.xml"), ".pmhjmb.xml");
            man.Add(new CPmHjTemplate { Name = "A" });
            man.Add(new CPmHjTemplate { Name = "B" });
            man.Save();
            host.Answer<FormPlaneTrussTemplate>(f => { Click(f, "btnDelTemplate"); Click(f, "btn_Ok"); });
            Assert.Equal(Result.Succeeded, host.Run("TElePlaneTrussTemp"));
            man.Load();
            Assert.Equal(new[] { "B" }, man.GetAllTemplatesName());
        }

        [Fact]
        public void SetGJPlacesColumnsAndBeamsOfTheTemplate()
        {
            var host = new AddinHost();
            var man = new SSTemplateManager("PrivoNia.CGJTemplate", Templates(".gjmb.xml"), ".gjmb.xml");
            man.Add(new CGJTemplate());
            man.Save();
            Assert.Equal(Result.Succeeded, host.Run("TEleSetGJ", AddinHost.Mm(0, 0)));
            Dump(host);
        }

        [Fact]
        public void SetPMHJ()
        {
            var host = new AddinHost();
            var man = new SSTemplateManager("PrivoNia.CPmHjTemplate", Templates(".pmhjmb.xml"), ".pmhjmb.xml");
            var t = new CPmHjTemplate(); t.FormMemberInfo();
            foreach (var b in t.m_cSteelBarInfos) m_out.WriteLine(b.m_sMemberName + " " + b.m_chMemberType + " " + b.m_sMemberSectLibName + " " + b.m_sMemberSectName + " " + b.m_cEnd1.x + "," + b.m_cEnd1.y + "," + b.m_cEnd1.z + " " + b.m_cEnd2.x + "," + b.m_cEnd2.y + "," + b.m_cEnd2.z + " only" + b.m_chMemberOnlyShow);
            t = new CPmHjTemplate { m_sUpBarSectLibName = "焊接变截面H型钢梁", m_sUpBarSectName = "H300x180x6x8", m_sDownBarSectLibName = "焊接变截面H型钢梁", m_sDownBarSectName = "H300x180x6x8",
                m_sMidBarSectLibName = "焊接变截面H型钢梁", m_sMidBarSectName = "H200x100x6x8" };
            man.Add(t);
            man.Save();
            string msg = "";
            m_out.WriteLine(host.Run("TEleSetPMHJ", ref msg, AddinHost.Mm(0, 0)) + msg);
            Dump(host);
        }

        [Theory]
        [InlineData("TEleFrameGenInfo"), InlineData("TElePlaneTrussGenInfo"),
         InlineData("TEleSpaceTrussGenInfo"), InlineData("TEleSetRoofSupport"), InlineData("TEleSetColSupport"), InlineData("TEleSetWallPurlin"), InlineData("TEleSetWindowDoor")]
        public void Explore(string cmd)
        {
            var host = new AddinHost();
            string msg = "";
            var r = host.Run(cmd, ref msg, AddinHost.Mm(0, 0));
            m_out.WriteLine(r + " " + msg);
            Dump(host);
        }
    }
}
