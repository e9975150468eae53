using C = PrivoNia.TEleCrashSteel;

namespace PrivoNia
{
    public class FormParamCrashRebar : FormParamBase
    {
        public FormParamCrashRebar()
            : base(null, "钢筋碰撞")
        {
            AddSelectMethod();
            AddFloat("碰撞精度", C.m_precsion, f => C.m_precsion = f);
            AddCheck("忽略同一构件内的钢筋", C.m_bIgnoreSelf, b => C.m_bIgnoreSelf = b);
            AddCheck("恢复钢筋颜色", C.m_bResetColor, b => C.m_bResetColor = b);
        }
    }
}
