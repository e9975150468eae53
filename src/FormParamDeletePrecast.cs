/*
 * Chooses which precast kinds the delete command takes, and each check box sets its TEleDelPrecast
 * flag on toggle. The window opens below the size table when one is given and not disposed.
 */
using C = PrivoNia.TEleDelPrecast;

namespace PrivoNia
{
    public class FormParamDeletePrecast : FormParamBase
    {
        public FormParamDeletePrecast(FormParamTable formParamTable)
            : base(formParamTable, "删除预制构件")
        {
            AddSelectMethod();
            AddCheck("预制柱", C.m_bDelCol, b => C.m_bDelCol = b);
            AddCheck("预制墙", C.m_bDelWall, b => C.m_bDelWall = b);
            AddCheck("预制梁", C.m_bDelBeam, b => C.m_bDelBeam = b);
            AddCheck("预制板", C.m_bDelSlab, b => C.m_bDelSlab = b);
            AddCheck("其它预制构件", C.m_bDelGraph, b => C.m_bDelGraph = b);
            AddCheck("预制楼梯", C.m_bDelStair, b => C.m_bDelStair = b);
        }
    }
}
