using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static PrivoNia.Tests.AddinHost;

namespace PrivoNia.Tests
{
    public partial class RebarTests
    {
        /// <summary>Runs a rebar command from just behind its purchase check: what its BeforeSelect does after the check
        /// (cover zeroed, the tag families, the rebar shared parameters), then its
        /// ProcessFor3D on the elements, in one transaction, with the dialogs it opens answered.</summary>
        internal static void Behind(AddinHost host, string command, IList<Element> elements, params BuiltInCategory[] tags)
        {
            host.Answering(() =>
            {
                TGraphGroup gg = TGsGlobal.States.GraphGroup;
                gg.m_commandData = new ExternalCommandData(host.UiApp);
                gg.m_activeUIDocument = host.UiApp.ActiveUIDocument;
                TGsGlobal.States.m_ptransAction = new Transaction(host.Doc);
                TGsGlobal.States.Start(command, false);
                gg.ZeroConcreteProtect(host.Doc);
                foreach (BuiltInCategory c in tags)
                    gg.GetTagFamilySymbol(c, @"\装配", c == BuiltInCategory.OST_RebarTags ? "GS-钢筋编号" : "GS-多类别类型名称标记", null);
                gg.AddRebarShareParams();
                object cmd = host.Addin.CreateInstance("PrivoNia." + command, false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
                cmd.GetType().GetMethod("ProcessFor3D", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cmd, new object[] { elements });
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.m_ptransAction = null;
            });
        }

        /// <summary>TEleCrashSteel's rule behind the purchase check: two straight bars of Ø20 (radius 10 mm) clash when their axes
        /// come closer than the sum of the radii less the tolerance.</summary>
        [Theory]
        [InlineData(15, 0, true)]
        [InlineData(25, 0, false)]
        [InlineData(19, 2, false)]
        [InlineData(0, 0, true)]
        public void BarsClashCloserThanTheirRadii(double gap, double tolerance, bool clash)
        {
            Line a = Line.CreateBound(Mm(0, 0, 0), Mm(1000, 0, 0)), b = Line.CreateBound(Mm(500, -500, gap), Mm(500, 500, gap));
            Assert.Equal(clash, TGraphGroup.CurveIsIntersect(a, 10 / 304.8, null, null, b, 10 / 304.8, null, null, tolerance / 304.8));
        }
    }
}
