/*
 * Holds the load inputs for a plane-truss building: roof and wall dead loads, roof and purlin live
 * loads, snow, wind zone and eight wind pressures, height, building type, steel density and site
 * class. The field set matches the gabled-frame class except that there is no wind shape
 * coefficient. Each value is a public field with a pass-through property. No code here transfers
 * or checks the values.
 */
using Autodesk.Revit.UI.Events;

namespace PrivoNia
{
    /// <summary>
    /// 平面桁架建筑物的荷载信息
    /// </summary>
    public class CPlaneTrussLoad
    {
	    /// <summary>
	    /// 屋面的恒载
	    /// </summary>
	    public float fRoofDeadLoad = (float) 0.3;
	    /// <summary>
	    /// 墙面的恒载
	    /// </summary>
	    public float fWallDeadLoad = (float) 0.3;
	    /// <summary>
	    /// 屋面的活载
	    /// </summary>
	    public float fLiveLoad = 0.5f;
	    /// <summary>
	    /// 屋面檩条的活载
	    /// </summary>
	    public float fPurlinLiveLoad = 0.5f;
	    /// <summary>
	    /// 屋面雪载
	    /// </summary>
	    public float fSnowLoad = (float) 0.3;
	    /// <summary>
	    /// 风分区
	    /// </summary>
	    public sbyte Mwin = 1;
	    /// <summary>
	    /// 迎风面基本风压值
	    /// </summary>
	    public float[] Mbwl =
		    {(float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5,};
	    /// <summary>
	    /// 计算风振系数
	    /// </summary>
	    public float fDustLoad;
	    /// <summary>
	    /// 工程地区的设防烈度
	    /// </summary>
	    public sbyte byGuifan;
	    /// <summary>
	    /// 计算风荷载的建筑物高度
	    /// </summary>
	    public float fHeigh;
	    /// <summary>
	    /// 建筑物类型（分为刚性、柔性两种情况）
	    /// </summary>
	    public sbyte buildingType;
	    /// <summary>
	    /// 门式刚架的钢材密度
	    /// </summary>
	    public float Gss = (float)0.05;
	    /// <summary>
	    /// 工程地区的场地类别（坚硬土层）
	    /// </summary>
	    public sbyte Srg = 2;

	    /// <summary>
	    /// Each property reads and writes one field directly, so setting it through either name has
	    /// the same effect.
	    /// </summary>
	    public float RoofDeadLoad
	    {
		    get { return fRoofDeadLoad; }
		    set { fRoofDeadLoad = value; }
	    }

	    public float WallDeadLoad
	    {
		    get { return fWallDeadLoad; }
		    set { fWallDeadLoad = value; }
	    }

	    public float LiveLoad
	    {
		    get { return fLiveLoad; }
		    set { fLiveLoad = value; }
	    }

	    public float PurlinLiveLoad
	    {
		    get { return fPurlinLiveLoad; }
		    set { fPurlinLiveLoad = value; }
	    }

	    public float SnowLoad
	    {
		    get { return fSnowLoad; }
		    set { fSnowLoad = value; }
	    }

	    /// <summary>
	    /// fDustLoad has no initialiser, so it starts at 0.
	    /// </summary>
	    public float DustLoad
	    {
		    get { return fDustLoad; }
		    set { fDustLoad = value; }
	    }

	    /// <summary>
	    /// The property MWin and the field Mwin differ only in letter case. GSs/Gss and SRg/Srg
	    /// follow the same pattern.
	    /// </summary>
	    public sbyte MWin
	    {
		    get { return Mwin; }
		    set { Mwin = value; }
	    }

	    /// <summary>
	    /// byGuifan and buildingType both start at 0 until set.
	    /// </summary>
	    public sbyte ByGuifan
	    {
		    get { return byGuifan; }
		    set { byGuifan = value; }
	    }

	    public sbyte BuildingType
	    {
		    get { return buildingType; }
		    set { buildingType = value; }
	    }

	    /// <summary>
	    /// The getter returns the array itself, so writes through it change Mbwl. The setter keeps
	    /// the caller's array, so its length can differ from the default eight.
	    /// </summary>
	    public float[] MBwl
	    {
		    get { return Mbwl; }
		    set { Mbwl = value; }
	    }

	    /// <summary>
	    /// fHeigh starts at 0 because it has no initialiser.
	    /// </summary>
	    public float Heigh
	    {
		    get { return fHeigh; }
		    set { fHeigh = value; }
	    }

	    public float GSs
	    {
		    get { return Gss; }
		    set { Gss = value; }
	    }

	    public sbyte SRg
	    {
		    get { return Srg; }
		    set { Srg = value; }
	    }

    }
}
