/*
 * Sets the portal frame layout on TEleSetGJ.m_param, without a pick mode row. Building the window
 * already stores a template name, using the first one when the stored name is not found.
 */
using C = PrivoNia.TEleSetGJ;

namespace PrivoNia
{
    public class FormParamGj : FormParamBase
    {
        public FormParamGj(SSTemplateManager templateManager)
            : base(null, "布置门式刚架")
        {
            AddTemplateChoice("刚架模板", templateManager, C.m_param.m_sTemplateName, s => C.m_param.m_sTemplateName = s);
            AddFloat("刚架间距(m)", C.m_param.m_fInterval, f => C.m_param.m_fInterval = f);
            AddFloat("刚架角度(度)", C.m_param.m_fAngle, f => C.m_param.m_fAngle = f);
            // The index is cast to EOutColumnAlignment, so the item order must follow the enum's
            // numbering.
            AddChoice("边柱对齐", new string[] { "柱中心", "柱外边" }, (int)C.m_param.m_eOutColumnAlign,
                n => C.m_param.m_eOutColumnAlign = (CSetGJParam.EOutColumnAlignment)n);
            AddFloat("梁外伸长度(m)", C.m_param.m_fBeamOutCompLength, f => C.m_param.m_fBeamOutCompLength = f);
            AddCheck("位于端部区域", C.m_param.m_bInEndArea, b => C.m_param.m_bInEndArea = b);
        }
    }
}
