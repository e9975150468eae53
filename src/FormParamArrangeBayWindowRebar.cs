/*
 * Lists the bay-window rebar settings held as static members of TEleSteelBayWindow, aliased as C.
 * Every row after AddSelectMethod is given the member's current value and a lambda that writes a
 * new value back to that same member.
 */
using C = PrivoNia.TEleSteelBayWindow;

namespace PrivoNia
{
    public class FormParamArrangeBayWindowRebar : FormParamBase
    {
        /// <summary>
        /// Passes null where the beam and column forms pass their FormParamTable.
        /// </summary>
        public FormParamArrangeBayWindowRebar()
            : base(null, "排布凸窗筋参数")
        {
            AddSelectMethod();
            // The lambdas assign to static members, so a value they write is shared by every later
            // user of TEleSteelBayWindow, not kept per form.
            AddCheck("自动绘制模板", C.m_bAutoFormWorkDraw, b => C.m_bAutoFormWorkDraw = b);
            AddFloat("保护层厚(m)", C.m_fProtect, f => C.m_fProtect = f);
            AddText("转角钢筋", C.m_sHornSteel, s => C.m_sHornSteel = s);
            AddText("底板上部钢筋", C.m_sUpSteelForBottom, s => C.m_sUpSteelForBottom = s);
            AddText("底板下部钢筋", C.m_sDownSteelForBottom, s => C.m_sDownSteelForBottom = s);
            AddText("底板分布筋", C.m_sHornSteelForBottom, s => C.m_sHornSteelForBottom = s);
            AddText("顶板上部钢筋", C.m_sUpSteelForTop, s => C.m_sUpSteelForTop = s);
            AddText("顶板下部钢筋", C.m_sDownSteelForTop, s => C.m_sDownSteelForTop = s);
            AddText("顶板分布筋", C.m_sHornSteelForTop, s => C.m_sHornSteelForTop = s);
            AddText("侧板水平钢筋", C.m_sHornSteelForLateral, s => C.m_sHornSteelForLateral = s);
            AddText("侧板竖向钢筋", C.m_sVertSteelForLateral, s => C.m_sVertSteelForLateral = s);
            AddText("吊装构件族", C.m_bHangerFamilyName, s => C.m_bHangerFamilyName = s);
            AddText("吊装构件型号", C.m_bHangerName, s => C.m_bHangerName = s);
            AddText("临时支撑族", C.m_bSupportFamilyName, s => C.m_bSupportFamilyName = s);
            AddText("临时支撑型号", C.m_bSupportName, s => C.m_bSupportName = s);
        }
    }
}
