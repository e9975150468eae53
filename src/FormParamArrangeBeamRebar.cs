/*
 * Lists the beam rebar settings held as static members of TEleSteelBeam, aliased as C. Each row
 * after AddSelectMethod gets the member's current value and a lambda that writes back to that
 * member.
 */
using C = PrivoNia.TEleSteelBeam;

namespace PrivoNia
{
    public class FormParamArrangeBeamRebar : FormParamBase
    {
        public FormParamArrangeBeamRebar(FormParamTable formParamTable)
            : base(formParamTable, "排布梁筋参数")
        {
            AddSelectMethod();
            AddCheck("自动放置模板", C.m_bAutoFormWorkDraw, b => C.m_bAutoFormWorkDraw = b);
            AddFloat("梁高(m)", C.m_fBeamH, f => C.m_fBeamH = f);
            AddFloat("保护层(m)", C.m_fProtect, f => C.m_fProtect = f);
            AddFloat("底筋伸出长度(m)", C.m_fBottomStretchLen, f => C.m_fBottomStretchLen = f);
            AddText("上部钢筋", C.m_sUpSteel, s => C.m_sUpSteel = s);
            AddText("下部钢筋", C.m_sBottomSteel, s => C.m_sBottomSteel = s);
            AddText("箍筋", C.m_sDensitySteel, s => C.m_sDensitySteel = s);
            AddText("腰筋", C.m_sWaistSteel, s => C.m_sWaistSteel = s);
            // The int is narrowed to sbyte by the cast, so the member can hold only -128 to 127.
            AddInt("箍筋封闭形式", C.m_chDensityClose, n => C.m_chDensityClose = (sbyte)n);
            AddText("吊钉族", C.m_bHangerFamilyName, s => C.m_bHangerFamilyName = s);
            AddText("吊钉型号", C.m_bHangerName, s => C.m_bHangerName = s);
        }
    }
}
