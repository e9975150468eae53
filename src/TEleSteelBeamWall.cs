using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    /// <summary>
    /// Rebar settings of precast beam walls (wall panels with a beam over the opening), shared
    /// across runs, and the slots of the last bars and parts placed, which the drawings tag.
    /// </summary>
    class TEleSteelBeamWall
    {
        //是否自动绘制模板
        static public bool m_bAutoFormWorkDraw = true;
        //梁高
        static public float m_fBeamH = 0.6f;
        //保护层
        static public float m_fProtect = 0.025f;
        static public float m_fBottomStretchLen = 0.29f;
        static public float m_fLeftRightLen = 0.2f;
        //配筋
        static public string m_sBottomSteel = "2&20";
        static public string m_sWaistSteel = "2&12";
        static public string m_sDensitySteel = "&8@100/200(2)";
        static public string m_sVertSteel = "&10@200";
        static public string m_sHornSteel = "&8@200";
        //箍筋形式(0封闭箍 1两个半箍 2一个半箍)
        static public sbyte m_chDensityClose = 1;
        //吊装、临时支撑、拉结构件族及名称
        static public string m_bHangerFamilyName = "GS-吊钉";
        static public string m_bSupportFamilyName = "GS-临时支撑预埋螺母";
        static public string m_bLinkFamilyName = "GS-拉结件";
        static public string m_bHangerName = "MJ1";
        static public string m_bSupportName = "MJ2";
        static public string m_bLinkName = "MJ3";

        static public FamilyInstance[] m_pMJ1s = new FamilyInstance[2];
        static public FamilyInstance[] m_pMJ2s = new FamilyInstance[4];
        static public Rebar[] m_pBeamSteels = new Rebar[3];
        static public Rebar[] m_pVertSteels = new Rebar[10];
        static public Rebar[] m_pHornSteels = new Rebar[11];
        static public Rebar[] m_pUpSpanSteels = new Rebar[12];
        static public Rebar[] m_pDownSpanSteels = new Rebar[12];
    }
}
