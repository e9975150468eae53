/*
 * A wall opening form: a pick method, the hole position type, and four float rows in metres, each
 * reading and writing a static field of TEleWallHole.
 */
using C = PrivoNia.TEleWallHole;

namespace PrivoNia
{
    public class FormParamWallHole : FormParamBase
    {
        public FormParamWallHole(FormParamTable formParamTable)
            : base(formParamTable, "墙上开洞")
        {
            AddSelectMethod();
            AddHolePosition(C.m_chHolePosType, n => C.m_chHolePosType = n);
            AddFloat("洞口距端部距离(m)", C.m_fDistToEnd, f => C.m_fDistToEnd = f);
            AddFloat("洞底距墙底距离(m)", C.m_fDistToBottom, f => C.m_fDistToBottom = f);
            AddFloat("洞口宽(m)", C.m_fB, f => C.m_fB = f);
            AddFloat("洞口高(m)", C.m_fH, f => C.m_fH = f);
        }
    }
}
