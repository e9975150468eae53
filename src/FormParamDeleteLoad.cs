/*
 * Chooses which load kinds the delete-load command takes, and each check box sets its TEleDelLoad
 * flag on toggle. No anchor is given, so the window opens near the top left of the screen.
 */
using C = PrivoNia.TEleDelLoad;

namespace PrivoNia
{
    public class FormParamDeleteLoad : FormParamBase
    {
        public FormParamDeleteLoad()
            : base(null, "删除荷载")
        {
            AddSelectMethod();
            AddCheck("板荷载", C.m_bDelSlabLoad, b => C.m_bDelSlabLoad = b);
            AddCheck("梁荷载", C.m_bDelBeamLoad, b => C.m_bDelBeamLoad = b);
            AddCheck("墙荷载", C.m_bDelWallLoad, b => C.m_bDelWallLoad = b);
            AddCheck("柱荷载", C.m_bDelColLoad, b => C.m_bDelColLoad = b);
            AddCheck("砖墙荷载", C.m_bDelBrickLoad, b => C.m_bDelBrickLoad = b);
        }
    }
}
