/*
 * Keeps the precast wall rebar defaults and placement records as static fields, so one copy serves
 * the whole process. Values that one run or dialog writes stay in force for every later wall until
 * they are overwritten.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    /// <summary>
    /// Rebar settings of precast walls, shared across runs, and the slots of the last bars and
    /// parts placed, which the fabrication drawings tag.
    /// </summary>
    class TEleSteelWall
    {
        //是否自动绘制模板
        static public bool m_bAutoFormWorkDraw = true;
        //水平筋左右外伸长度
        static public float m_fLeftRightLen = 0.2f;
        //竖向筋上部外伸长度
        static public float m_fUpLen = 0.29f;
        //钢筋到边距离
        static public float m_fDistToEdge = 0.05f;
        //配筋
        static public string m_sVertSteel = "&12@200";
        static public string m_sHornSteel = "&8@200";
        static public string m_sPullSteel = "&6@600";
        static public string m_sAColSteel = "6&14";
        static public string m_sAColDensitySteel = "&8@150";
        //连梁配筋
        static public string m_sUpSteel = "2&12";
        static public string m_sBottomSteel = "2&16";
        static public string m_sDensitySteel = "&8@100(2)";
        //套筒、吊装、临时支撑构件族及名称
        static public string m_bSocketFamilyName1 = "GS-灌浆套筒TT1";
        static public string m_bSocketFamilyName2 = "GS-灌浆套筒TT2";
        static public string m_bHangerFamilyName = "GS-吊钉";
        static public string m_bSupportFamilyName = "GS-临时支撑预埋螺母";
        static public string m_bSocketName1 = "TT1";
        static public string m_bSocketName2 = "TT2";
        static public string m_bHangerName = "MJ1";
        static public string m_bSupportName = "MJ2";
        //标注位置(排布时记录)
        static public float m_fHornZ = 0.0f;
        static public float m_fVertX = 0.0f;
        static public float m_fLeftPullX = 0.0f;
        static public float m_fLeftPullZ = 0.0f;
        static public float m_fRightPullX = 0.0f;
        static public float m_fRightPullZ = 0.0f;

        /// <summary>
        /// Array lengths cap how many placed elements of each kind can be recorded. An index at or
        /// past a length throws IndexOutOfRangeException, and slots never written stay null.
        /// </summary>
        static public FamilyInstance[] m_pTTs = new FamilyInstance[4];
        static public FamilyInstance[] m_pMJ1s = new FamilyInstance[2];
        static public FamilyInstance[] m_pMJ2s = new FamilyInstance[4];
        static public Rebar[] m_pVertSteels = new Rebar[13];
        static public Rebar[] m_pHornSteels = new Rebar[13];
        static public Rebar[] m_pPullSteels = new Rebar[13];
        static public Rebar[] m_pAColSteels = new Rebar[12];
        static public Rebar[] m_pAColDensitySteels = new Rebar[17];
        static public Rebar[] m_pBeamSteels = new Rebar[4];
        static public Rebar[] m_pDownWindowSteels = new Rebar[12];
    }
}
