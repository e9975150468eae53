/*
 * Holds the demoulding calculation inputs on TEleDeModelComp: which precast kinds take part, plus
 * the coefficients, forces and lengths used. Number rows keep the last value that parsed, so
 * clearing a box leaves its field as it was.
 */
using C = PrivoNia.TEleDeModelComp;

namespace PrivoNia
{
    public class FormParamDemoulding : FormParamBase
    {
        public FormParamDemoulding(FormParamTable formParamTable)
            : base(formParamTable, "脱模计算参数")
        {
            AddSelectMethod();
            AddCheck("预制柱", C.m_bCol, b => C.m_bCol = b);
            AddCheck("预制墙", C.m_bWall, b => C.m_bWall = b);
            AddCheck("预制梁", C.m_bBeam, b => C.m_bBeam = b);
            AddCheck("预制板", C.m_bSlab, b => C.m_bSlab = b);
            AddCheck("其它预制构件", C.m_bGraph, b => C.m_bGraph = b);
            AddCheck("预制楼梯", C.m_bStair, b => C.m_bStair = b);
            AddFloat("动力系数", C.m_fCeof, f => C.m_fCeof = f);
            AddFloat("混凝土密度(kN/m3)", C.m_fConcreteRou, f => C.m_fConcreteRou = f);
            AddFloat("每个吊环允许的拉力(kN)", C.m_fBearingForAHange, f => C.m_fBearingForAHange = f);
            // The hanging point count is an int row, so text such as 2.5 fails int parsing and is
            // not stored.
            AddInt("吊点的个数", C.m_iHangeNum, n => C.m_iHangeNum = n);
            AddFloat("吊环左边伸出剪力筋长度", C.m_fXBLLeftLength, f => C.m_fXBLLeftLength = f);
            AddFloat("吊环右边伸出剪力筋长度", C.m_fXBLRightLength, f => C.m_fXBLRightLength = f);
            AddFloat("同时使用两个脱模装置时距端头长度", C.m_fLength1, f => C.m_fLength1 = f);
            AddFloat("距端头的长度(0:同上)", C.m_fLength2, f => C.m_fLength2 = f);
            AddFloat("粘结力(MPa)", C.m_fAtractiveForce, f => C.m_fAtractiveForce = f);
            // Here the concrete grade is a float row, unlike the sbyte grade in the hoisting
            // window.
            AddFloat("混凝土强度等级", C.m_fConcrete, f => C.m_fConcrete = f);
        }
    }
}
