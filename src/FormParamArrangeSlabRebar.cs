/*
 * Builds the window for the slab rebar arrangement parameters and binds each row to a static field
 * of TEleSteelSlab, which the command reads at its next pick. Every edit is stored at once. Check
 * boxes store on toggle and text rows are trimmed. Number rows store only text that parses, so
 * typing "-" on the way to "-0.02" leaves the last good value in place.
 */
using C = PrivoNia.TEleSteelSlab;

namespace PrivoNia
{
    public class FormParamArrangeSlabRebar : FormParamBase
    {
        /// <summary>
        /// The window is placed below formParamTable when one is given and not yet disposed.
        /// </summary>
        public FormParamArrangeSlabRebar(FormParamTable formParamTable)
            : base(formParamTable, "排布板筋参数")
        {
            // The pick mode row comes first. Changing it cancels the pick in progress, so the
            // command picks again in the new mode.
            AddSelectMethod();
            AddCheck("自动放置模板", C.m_bAutoFormWorkDraw, b => C.m_bAutoFormWorkDraw = b);
            AddCheck("钢筋截断", C.m_bCutSteel, b => C.m_bCutSteel = b);
            AddFloat("保护层(m)", C.m_fProtect, f => C.m_fProtect = f);
            AddText("板长方向钢筋", C.m_sBreinForSpan, s => C.m_sBreinForSpan = s);
            AddFloat("左边离梁边长度(m)", C.m_fLeftLen, f => C.m_fLeftLen = f);
            AddFloat("右边离梁边长度(m)", C.m_fRightLen, f => C.m_fRightLen = f);
            AddText("板宽方向钢筋", C.m_sBreinForWide, s => C.m_sBreinForWide = s);
            AddFloat("板下部离梁边长度(m)", C.m_fDownLen, f => C.m_fDownLen = f);
            AddFloat("板上部离梁边长度(m)", C.m_fUpLen, f => C.m_fUpLen = f);
            AddFloat("钢筋偏移量(m)", C.m_fOffsetForWideSteel, f => C.m_fOffsetForWideSteel = f);
            AddFloat("吊筋间距(m)", C.m_fInterval, f => C.m_fInterval = f);
            // The diameter is parsed as an int and narrowed to sbyte, so only whole numbers from
            // -128 to 127 keep their value in the field.
            AddInt("上部正筋直径(mm)", C.m_chUpDiam, n => C.m_chUpDiam = (sbyte)n);
            AddInt("下部正筋直径(mm)", C.m_chDownDiam, n => C.m_chDownDiam = (sbyte)n);
            AddInt("中间钢筋直径(mm)", C.m_chMidDiam, n => C.m_chMidDiam = (sbyte)n);
            AddFloat("吊筋下部水平段长度(m)", C.m_fUpDownH, f => C.m_fUpDownH = f);
            AddFloat("吊筋竖直长度(m)", C.m_fDownWide, f => C.m_fDownWide = f);
            AddFloat("板上吊筋间距(m)", C.m_fUpInterval, f => C.m_fUpInterval = f);
            AddFloat("板端离梁边距离(m)", C.m_fEndDist, f => C.m_fEndDist = f);
            AddText("吊钉族", C.m_bHangerFamilyName, s => C.m_bHangerFamilyName = s);
            AddText("吊钉型号", C.m_bHangerName, s => C.m_bHangerName = s);
            AddText("吊环族", C.m_bHangerFamilyNameForCTB, s => C.m_bHangerFamilyNameForCTB = s);
            AddText("吊环型号", C.m_bHangerNameForCTB, s => C.m_bHangerNameForCTB = s);
            AddText("安装预埋件族", C.m_bInstallFamilyNameForCTB, s => C.m_bInstallFamilyNameForCTB = s);
            AddText("安装预埋件型号", C.m_bInstallNameForCTB, s => C.m_bInstallNameForCTB = s);
        }
    }
}
