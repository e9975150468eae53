using System.Collections.Generic;
using C = PrivoNia.TEleSetGJ;

namespace PrivoNia
{
    public class FormParamGj : FormParamBase
    {
        public FormParamGj(SSTemplateManager templateManager)
            : base(null, "布置门式刚架")
        {
            // The frame placed is the template chosen here; the first one until another is chosen.
            List<string> sNames = templateManager.GetAllTemplatesName();
            int nSel = System.Math.Max(0, sNames.IndexOf(C.m_param.m_sTemplateName));
            C.m_param.m_sTemplateName = sNames.Count > 0 ? sNames[nSel] : "";
            AddChoice("刚架模板", sNames.ToArray(), nSel, n => C.m_param.m_sTemplateName = sNames[n]);
            AddFloat("刚架间距(m)", C.m_param.m_fInterval, f => C.m_param.m_fInterval = f);
            AddFloat("刚架角度(度)", C.m_param.m_fAngle, f => C.m_param.m_fAngle = f);
            AddChoice("边柱对齐", new string[] { "柱中心", "柱外边" }, (int)C.m_param.m_eOutColumnAlign,
                n => C.m_param.m_eOutColumnAlign = (CSetGJParam.EOutColumnAlignment)n);
            AddFloat("梁外伸长度(m)", C.m_param.m_fBeamOutCompLength, f => C.m_param.m_fBeamOutCompLength = f);
            AddCheck("位于端部区域", C.m_param.m_bInEndArea, b => C.m_param.m_bInEndArea = b);
        }
    }
}
