/*
 * Chooses what TEleInputPreLib imports: the element kinds, whether concrete, rebar and embedded
 * parts come along, an embedded part name, and a 180 degree turn. Each check box sets its flag on
 * toggle, and the name is stored trimmed on every keystroke.
 */
using C = PrivoNia.TEleInputPreLib;

namespace PrivoNia
{
    public class FormParamPrecastParts : FormParamBase
    {
        public FormParamPrecastParts(FormParamTable formParamTable)
            : base(formParamTable, "从部品库导入")
        {
            AddSelectMethod();
            AddCheck("预制柱", C.m_bCol, b => C.m_bCol = b);
            AddCheck("预制墙", C.m_bWall, b => C.m_bWall = b);
            AddCheck("预制梁", C.m_bBeam, b => C.m_bBeam = b);
            AddCheck("预制板", C.m_bSlab, b => C.m_bSlab = b);
            AddCheck("其它预制构件", C.m_bGraph, b => C.m_bGraph = b);
            AddCheck("预制楼梯", C.m_bStair, b => C.m_bStair = b);
            AddCheck("混凝土", C.m_bConcrete, b => C.m_bConcrete = b);
            AddCheck("钢筋", C.m_bSteel, b => C.m_bSteel = b);
            AddCheck("预埋件", C.m_bEmbededPart, b => C.m_bEmbededPart = b);
            AddText("预埋件名称", C.m_szEmbededPartName, s => C.m_szEmbededPartName = s);
            AddCheck("旋转180度", C.m_bRot180, b => C.m_bRot180 = b);
        }
    }
}
