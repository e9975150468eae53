/*
 * Builds the window for the stair rebar arrangement parameters, and each row writes its value
 * straight into a static field of TEleSteelStair. No anchor window is passed, so the window opens
 * near the top left of the primary screen's working area.
 */
using C = PrivoNia.TEleSteelStair;

namespace PrivoNia
{
    public class FormParamArrangeStairRebar : FormParamBase
    {
        public FormParamArrangeStairRebar()
            : base(null, "排布梯筋参数")
        {
            AddSelectMethod();
            AddCheck("自动绘制模板", C.m_bAutoFormWorkDraw, b => C.m_bAutoFormWorkDraw = b);
            AddFloat("保护层厚(m)", C.m_fProtect, f => C.m_fProtect = f);
            // The bar rows are free text: the trimmed text is stored as typed, and its form is not
            // checked.
            AddText("梯板下部纵筋", C.m_sBreinForSpan, s => C.m_sBreinForSpan = s);
            AddText("梯板上部纵筋", C.m_sSreinForSpan, s => C.m_sSreinForSpan = s);
            AddText("梯板边缘纵筋", C.m_sEdgeSteelForSpan, s => C.m_sEdgeSteelForSpan = s);
            AddText("梯板分布筋", C.m_sSteelForWide, s => C.m_sSteelForWide = s);
            AddText("下端纵筋", C.m_sStartSteel, s => C.m_sStartSteel = s);
            AddText("下端箍筋", C.m_sStartDensity, s => C.m_sStartDensity = s);
            AddText("上端纵筋", C.m_sEndSteel, s => C.m_sEndSteel = s);
            AddText("上端箍筋", C.m_sEndDensity, s => C.m_sEndDensity = s);
            AddText("临时支撑族", C.m_bSupportFamilyName, s => C.m_bSupportFamilyName = s);
            AddText("临时支撑构件名称", C.m_bSupportName, s => C.m_bSupportName = s);
            AddText("吊环族", C.m_bHangerFamilyName, s => C.m_bHangerFamilyName = s);
            AddText("吊环构件名称", C.m_bHangerName, s => C.m_bHangerName = s);
        }
    }
}
