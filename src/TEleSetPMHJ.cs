/*
 * Places a plane truss from a stored template at a picked point on the current level. It follows
 * the same cycle as the frame command. BeforeSelect loads .pmhjmb.xml templates from the Template
 * folder, stops if none exist, otherwise opens FormParamPmHj and adds shared parameters.
 * SingleProcess resolves the template named in the static m_param and the level's layer record,
 * then calls SetPMHJ. AfterSelect disposes the form and saves the templates. Unlike the frame, no
 * upper level is needed.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using CyriLin;
using System.Windows.Forms;
using System.IO;

namespace PrivoNia
{
    //平面桁架参数
    public class CSetPMHJParam  //按照设计的修改
    {

        /// <summary>
        /// No initializer, so it starts false.
        /// </summary>
        public bool m_bInEndArea;

        /// <summary>
        /// Must name a loaded template for a pick to place anything; otherwise SingleProcess shows
        /// a message and skips.
        /// </summary>
        public string m_sTemplateName = "";
        public float m_fInterval = 6f;

        public float m_fAngle = 90.0f;

        public float m_fBeamOutCompLength = 3f;
    }


    //布置平面桁架命令
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleSetPMHJ : TPickPointElement
    {
        /// <summary>
        /// Static, so the template name and other settings persist between runs of the command in
        /// the same session.
        /// </summary>
        public static CSetPMHJParam m_param = new CSetPMHJParam();

        /// <summary>
        /// Re-created in each BeforeSelect from the files on disk; AfterSelect calls Save on it.
        /// </summary>
        SSTemplateManager m_gjTemplateManager;
        private FormParamPmHj m_formParam;

        public TEleSetPMHJ()
        {
            m_sCommandName = "布置平面桁架";
            m_sPrompts.Add("点选要布置平面桁架的点 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");
            //是否读取轴网、墙、梁等，默认全读取
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;

            m_bNeedDefaultView = false;
        }

        ~TEleSetPMHJ()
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
            if (!Directory.Exists(sInPath))
            {
                Directory.CreateDirectory(sInPath);
            }
            // Uses CPmHjTemplate's full type name and the .pmhjmb.xml suffix; SingleProcess casts
            // lookups to CPmHjTemplate.
            m_gjTemplateManager = new SSTemplateManager("PrivoNia.CPmHjTemplate", sInPath, ".pmhjmb.xml");
            m_gjTemplateManager.Load();
            // With no templates, BeforeSelect returns without creating the form or adding shared
            // parameters.
            if (m_gjTemplateManager.Templates.Count == 0)
            {
                MessageBox.Show("没有模板，请先建模板");
                return Result.Succeeded;
            }

            if (m_formParam == null)
            {
                // Sharing the manager with the form means both see the same template list.
                m_formParam = new FormParamPmHj(m_gjTemplateManager);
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

            // Save runs even when BeforeSelect stopped at the no-template message.
            m_gjTemplateManager.Save();

            return Result.Succeeded;
        }

        protected override Result SingleProcess(float x, float y, Level pCurrentLevel)
        {
            // The template is looked up on every pick, so a new choice in the form applies to the
            // next click.
            SSTemplate template = m_gjTemplateManager.GetTemplate(m_param.m_sTemplateName);
            if (template == null)
            {
                MessageBox.Show("请先选择平面桁架模板");
                return Result.Succeeded;
            }
            CPmHjTemplate pmhjTemplate = (CPmHjTemplate)template;
            TLayerInform layerInform = null;
            // A level without a layer record stops the pick with a message.
            layerInform = TGsGlobal.States.GetLayerInformForLevel(pCurrentLevel);
            if (layerInform == null)
            {
                MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }

            // Only the current level is passed; the truss needs no level above.
            TGsGlobal.States.GraphGroup.SetPMHJ(x, y, pCurrentLevel,  m_param, pmhjTemplate);
            return Result.Succeeded;
        }
    }
}
