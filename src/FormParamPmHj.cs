/*
 * Sets the plane truss layout on TEleSetPMHJ.m_param, without a pick mode row or anchor window.
 * Building the window stores a template name at once, using the first template's name when the
 * stored one is not found.
 */
using C = PrivoNia.TEleSetPMHJ;

namespace PrivoNia
{
    public class FormParamPmHj : FormParamBase
    {
        public FormParamPmHj(SSTemplateManager templateManager)
            : base(null, "布置平面桁架")
        {
            AddTemplateChoice("桁架模板", templateManager, C.m_param.m_sTemplateName, s => C.m_param.m_sTemplateName = s);
            AddFloat("桁架间距(m)", C.m_param.m_fInterval, f => C.m_param.m_fInterval = f);
            AddFloat("桁架角度(度)", C.m_param.m_fAngle, f => C.m_param.m_fAngle = f);
            AddFloat("梁外伸长度(m)", C.m_param.m_fBeamOutCompLength, f => C.m_param.m_fBeamOutCompLength = f);
            AddCheck("位于端部区域", C.m_param.m_bInEndArea, b => C.m_param.m_bInEndArea = b);
        }
    }
}
