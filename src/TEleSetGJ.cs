/*
 * Places a frame, built from a stored template, at a picked point spanning the current level and
 * the level above it. BeforeSelect loads the .gjmb.xml templates from a Template folder under
 * RenveVelDir and stops early if there are none. Otherwise it opens FormParamGj over the same
 * template manager and registers design and material shared parameters. SingleProcess finds the
 * template named in the static m_param, resolves both levels and calls SetGJ. AfterSelect disposes
 * the form and saves the templates.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using CyriLin;
using System.Windows.Forms;
using System.IO;

namespace PrivoNia
{
    //刚架参数
    public class CSetGJParam  //按照设计的修改
    {
        /// <summary>
        /// No initializer, so it starts false.
        /// </summary>
        public bool m_bInEndArea;

        /// <summary>
        /// SingleProcess looks the template up by this name; if it names no loaded template, the
        /// pick is refused with a message.
        /// </summary>
        public string m_sTemplateName = "";
        public float m_fInterval = 6f;

        public float m_fAngle = 90.0f;
        public enum EOutColumnAlignment { Center, Out };
        /// <summary>
        /// Column alignment choice, Center or Out, defaulting to Out.
        /// </summary>
        public EOutColumnAlignment m_eOutColumnAlign = EOutColumnAlignment.Out;

        public float m_fBeamOutCompLength = 3f;
    }

    //布置门式刚架命令
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleSetGJ : TPickPointElement
    {
        /// <summary>
        /// Static, so the chosen template name, interval, angle and alignment carry over to the
        /// next run of the command in the same session.
        /// </summary>
        public static CSetGJParam m_param = new CSetGJParam();

        /// <summary>
        /// Rebuilt in every BeforeSelect, so the list matches the template files on disk at that
        /// moment; AfterSelect's Save relies on it having been set.
        /// </summary>
        SSTemplateManager m_gjTemplateManager;
        private FormParamGj m_formParam;

        public TEleSetGJ()
        {
            m_sCommandName = "布置门式刚架";
            m_sPrompts.Add("点选要布置门式刚架的点 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");
            //是否读取轴网、墙、梁等，默认全读取
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;

            m_bNeedDefaultView = false;
        }

        /// <summary>
        /// The finalizer runs on the GC thread; it posts hiding and disposing the form to the
        /// form's own thread when AfterSelect never did.
        /// </summary>
        ~TEleSetGJ()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //获取模板
            string sInPath = TGsGlobal.Application.RenveVelDir + "\\Template";
            // Creating the folder gives Load a directory to read; on a first run it is empty,
            // which leads to the no-template branch below.
            if (!Directory.Exists(sInPath))
            {
                Directory.CreateDirectory(sInPath);
            }
            // Built with CGJTemplate's full type name and the .gjmb.xml suffix; SingleProcess
            // casts what GetTemplate returns to CGJTemplate.
            m_gjTemplateManager = new SSTemplateManager("PrivoNia.CGJTemplate", sInPath, ".gjmb.xml");
            m_gjTemplateManager.Load();
            // With no templates it returns before creating the form or adding shared parameters,
            // leaving m_formParam null; AfterSelect tolerates that and still saves.
            if (m_gjTemplateManager.Templates.Count == 0)
            {
                MessageBox.Show("没有模板，请先建模板");
                return Result.Succeeded;
            }

            if (m_formParam == null)
            {
                // The form receives this manager, so it works on the same loaded templates that
                // SingleProcess searches.
                m_formParam = new FormParamGj(m_gjTemplateManager);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (m_formParam.Visible != true)
            {
                m_formParam.Visible = true;
            }

            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            //取设计共享参数 
            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            //取材料共享参数
            TGsGlobal.States.GraphGroup.AddMatShareParams(1);  //钢
            TGsGlobal.States.GraphGroup.AddMatShareParams(2);  //木 
            TGsGlobal.States.GraphGroup.AddMatShareParams(3);  //混凝土
            return Result.Succeeded;
        }

        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParam != null)
            {
                if (m_formParam.Visible == true)
                {
                    m_formParam.Visible = false;
                }
                m_formParam.Dispose();
                m_formParam = null;
            }

            // Save runs on every AfterSelect, including runs that stopped at the no-template
            // message.
            m_gjTemplateManager.Save();

            return Result.Succeeded;
        }

        protected override Result SingleProcess(float x, float y, Level pCurrentLevel)
        {
            // The lookup happens per pick, so a template chosen in the form between picks takes
            // effect on the next click.
            SSTemplate template = m_gjTemplateManager.GetTemplate(m_param.m_sTemplateName);
            if (template == null)
            {
                MessageBox.Show("请先选择刚架");
                return Result.Succeeded;
            }
            CGJTemplate gjTemplate = (CGJTemplate)template;
            TLayerInform layerInform = null;
            // Maps the Revit level the pick was made on to the program's layer record; a level
            // with no record stops the pick.
            layerInform = TGsGlobal.States.GetLayerInformForLevel(pCurrentLevel);
            if (layerInform == null)
            {
                MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }

            #region 读数据

            Level levelUpper = null;
            TLayerInform upInform = null;
            // The frame spans from the current level to the one above, so picking on the top level
            // places nothing.
            upInform = TGsGlobal.States.GetUpLayerInform(layerInform);
            if (upInform == null)
            {
                MessageBox.Show("当前楼层没有找到上层楼层!");
                return Result.Succeeded;
            }
            // m_ele is cast directly to Level; if it is not a Level the cast throws, and if it is
            // null the message below is shown.
            levelUpper = (Level)upInform.m_ele;
            if (levelUpper == null)
            {
                MessageBox.Show("当前楼层没有找到上层楼层!");
                return Result.Succeeded;
            }
            #endregion

            // Both levels, the shared parameters and the resolved template go to the graph group,
            // which builds the frame.
            TGsGlobal.States.GraphGroup.SetGJ(x, y, pCurrentLevel, levelUpper, m_param, gjTemplate);
            return Result.Succeeded;
        }
    }
}
