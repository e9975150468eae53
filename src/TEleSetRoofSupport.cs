using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GsNetTools;

namespace PrivoNia
{
    /// <summary>
    /// 点选轴线
    /// 构件：屋面支撑
    /// </summary>
    [Regeneration(RegenerationOption.Automatic)]
    [Transaction(TransactionMode.Manual)]
    [Journaling(JournalingMode.NoCommandData)]

    public class TEleSetRoofSupport : TPlanePickTwoAxisElement
    {
        public FormGJRoofSupport m_formParam = null;
        /// <summary>
        /// Static, so parameters set on one run carry over to later runs of the command.
        /// </summary>
        public static CSetRoofSupportParam m_cSetRoofSupportParam = new CSetRoofSupportParam();
        public TEleSetRoofSupport()
        {
            m_sCommandName = "布置屋面支撑";
            m_sPrompts.Add("点选第1条的轴线 [按ESC键退出]");
            m_sPrompts.Add("点选第2条的轴线 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            // All read flags are off, since this command only reacts to the two picked grid lines.
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            m_bNeedDefaultView = false;
        }
        /// <summary>
        /// 析构函数用来释放参数窗体
        /// </summary>
        ~TEleSetRoofSupport()
        {
            // Hides and disposes the panel only if AfterSelect did not already release it.
            if (m_formParam != null)
            {
                if (m_formParam.Visible)
                {
                    m_formParam.Visible = false;
                }
                m_formParam.Dispose();
                m_formParam = null;
            }
        }
        /// <summary>
        /// 选择构件前，点选参数化之后就选构件
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParam == null)
            {
                m_formParam = new FormGJRoofSupport();
                // The panel is owned by the Revit MDI client window, so it floats above Revit and
                // is created only once per command instance.
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            // Covers a panel that already exists but was hidden, so every pick session shows it
            // again.
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }

            // Returns keyboard focus to the Revit MDI client after the panel is shown, so the axis
            // picks and ESC go to the view rather than the floating panel.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Result.Succeeded;
        }
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Disposes the panel once picking ends and nulls the field, so the next BeforeSelect
            // builds a new one and the finalizer skips it.
            if (m_formParam != null)
            {
                if (m_formParam.Visible)
                {
                    m_formParam.Visible = false;
                }
                m_formParam.Dispose();
                m_formParam = null;
            }

            return Result.Succeeded;
        }

        public override Result DoForObjects(ExternalCommandData commandData, ref string message,
            Level pCurrentViewLevel, Element pEle1, Element pEle2)
        {
            return Result.Succeeded;
        }
    }
}
