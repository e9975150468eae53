/*
 * Lists the column rebar settings held as static members of TEleSteelCol, aliased as C. Each row
 * after AddSelectMethod gets the member's current value and a lambda that writes back to that
 * member.
 */
using C = PrivoNia.TEleSteelCol;

namespace PrivoNia
{
    public class FormParamArrangeColumnRebar : FormParamBase
    {
        public FormParamArrangeColumnRebar(FormParamTable formParamTable)
            : base(formParamTable, "排布柱筋参数")
        {
            AddSelectMethod();
            AddCheck("自动放置模板", C.m_bAutoFormWorkDraw, b => C.m_bAutoFormWorkDraw = b);
            AddFloat("保护层(m)", C.m_fProtect, f => C.m_fProtect = f);
            AddFloat("底部进入叠合板长度(m)", C.m_fUpLen, f => C.m_fUpLen = f);
            AddFloat("上部进入预制梁长度(m)", C.m_fDownLen, f => C.m_fDownLen = f);
            AddText("角筋", C.m_sCornerSteel, s => C.m_sCornerSteel = s);
            AddText("短边内侧钢筋", C.m_sBSteel, s => C.m_sBSteel = s);
            AddText("长边内侧钢筋", C.m_sHSteel, s => C.m_sHSteel = s);
            AddText("箍筋", C.m_sDensitySteel, s => C.m_sDensitySteel = s);
            // Narrowed to sbyte by the cast, so each branch count can hold only -128 to 127.
            AddInt("短边分肢数", C.m_chBBranchNum, n => C.m_chBBranchNum = (sbyte)n);
            AddInt("长边分肢数", C.m_chHBranchNum, n => C.m_chHBranchNum = (sbyte)n);
            // Narrowed to short, so the range is -32768 to 32767. Unlike the float rows above,
            // which are labelled in m, this length is labelled in mm.
            AddInt("锁筋长度(mm)", C.m_oJMRange, n => C.m_oJMRange = (short)n);
            AddText("灌浆套筒族", C.m_sSocketFamilyName, s => C.m_sSocketFamilyName = s);
            AddText("灌浆套筒型号", C.m_sSocketName, s => C.m_sSocketName = s);
            AddText("吊杆族", C.m_sHangerFamilyName, s => C.m_sHangerFamilyName = s);
            AddText("吊杆型号", C.m_sHangerName, s => C.m_sHangerName = s);
            AddText("临时支撑族", C.m_sSupportFamilyName, s => C.m_sSupportFamilyName = s);
            AddText("临时支撑型号", C.m_sSupportName, s => C.m_sSupportName = s);
        }
    }
}
