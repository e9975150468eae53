using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    /// <summary>
    /// Rebar settings of precast parapet walls, shared across runs, and the slots of the last
    /// bars and parts placed, which the drawings tag.
    /// </summary>
    class TEleSteelParapetWall
    {
        //是否自动绘制模板
        static public bool m_bAutoFormWorkDraw = true;
        //墙身配筋
        static public string m_sVertSteel = "&10@200";
        static public string m_sHornSteel = "&8@200";
        static public string m_sPullSteel = "&6@600";
        //板配筋
        static public string m_sSlabVertSteel = "&8@200";
        static public string m_sSlabHornSteel = "&8@200";
        static public string m_sSlabPullSteel = "&6@600";
        //套筒、临时支撑构件族及名称
        static public string m_bSocketFamilyName = "GS-灌浆套筒TT1";
        static public string m_bSupportFamilyName = "GS-临时支撑预埋螺母";
        static public string m_bSocketName = "TT1";
        static public string m_bSupportName = "MJ2";

        static public FamilyInstance[] m_pTTs = new FamilyInstance[2];
        static public FamilyInstance[] m_pM1s = new FamilyInstance[2];
        static public FamilyInstance[] m_pM2s = new FamilyInstance[12];
        static public FamilyInstance[] m_pM3s = new FamilyInstance[2];
        static public Rebar[] m_pVertSteels = new Rebar[2];
        static public Rebar[] m_pHornSteels = new Rebar[3];
        static public Rebar[] m_pPullSteels = new Rebar[1];
    }
}
