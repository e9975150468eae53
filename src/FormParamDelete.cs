/*
 * Chooses which element kinds the delete command takes. Each check box sets its TEleDelGraph flag
 * the moment it is toggled.
 */
using C = PrivoNia.TEleDelGraph;

namespace PrivoNia
{
    public class FormParamDelete : FormParamBase
    {
        public FormParamDelete(FormParamTable formParamTable)
            : base(formParamTable, "删除构件和图元")
        {
            AddSelectMethod();
            AddCheck("柱", C.m_bDelCol, b => C.m_bDelCol = b);
            AddCheck("墙", C.m_bDelWall, b => C.m_bDelWall = b);
            AddCheck("梁", C.m_bDelBeam, b => C.m_bDelBeam = b);
            AddCheck("板", C.m_bDelSlab, b => C.m_bDelSlab = b);
            AddCheck("图元", C.m_bDelGraph, b => C.m_bDelGraph = b);
            AddCheck("楼梯", C.m_bDelStair, b => C.m_bDelStair = b);
        }
    }
}
