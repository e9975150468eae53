/*
 * Holds the load inputs for a space-truss building: upper and bottom dead and live loads,
 * temperature rise and fall, joint-to-member weight ratio, wind zone, eight wind pressures, shape
 * coefficient, height, steel density and site class. Each value is a public field with a
 * pass-through property, and nothing here transfers or validates them. Defaults come from the
 * initialisers.
 */
namespace PrivoNia
{
    /// <summary>
    /// 空间桁架建筑物的荷载信息 
    /// </summary>
    public class CSpaceTrussLoad
    {
	    /// <summary>
	    /// 屋面的恒载
	    /// </summary>
	    public float fUpperDeadLoad =(float) 0.3;
	    /// <summary>
	    /// 檩条的恒载
	    /// </summary>
	    public float fBottomDeadLoad = (float)0.2;
	    /// <summary>
	    /// 屋面的活载
	    /// </summary>
	    public float fUpperLiveLoad = 0.5f;
	    /// <summary>
	    /// 屋面檩条的活载
	    /// </summary>
	    public float fBottomLiveLoad;
	    /// <summary>
	    /// 体系的升温荷载
	    /// </summary>
	    public float fTempRise;
	    /// <summary>
	    ///  年降温荷载
	    /// </summary>
	    public float fTempDecline;
	    /// <summary>
	    /// 节点的重量与杆件重量比
	    /// </summary>
	    public float fJointWeiRatio = 20;
	    /// <summary>
	    /// 风分区
	    /// </summary>
	    public sbyte Mwin = 1;
	    /// <summary>
	    /// 迎风面基本风压值
	    /// </summary>
	    public float[] Mbwl = new []{(float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5, (float) 0.5,};
	    /// <summary>
	    /// 风载的体型系数
	    /// </summary>
	    public float windCoeff = (float) 0.8;
	    /// <summary>
	    /// 建筑物高度
	    /// </summary>
	    public float fHeigh;
	    /// <summary>
	    /// 门式刚架的钢材密度
	    /// </summary>
	    public float Gss = (float) 0.05;
	    /// <summary>
	    /// 建筑物所处地区的场地类别
	    /// </summary>
	    public sbyte Srg = 2;

	    /// <summary>
	    /// Each property reads and writes one field directly.
	    /// </summary>
	    public float UpperDeadLoad
	    {
		    get { return fUpperDeadLoad; }
		    set { fUpperDeadLoad = value; }
	    }

	    public float BottomDeadLoad
	    {
		    get { return fBottomDeadLoad; }
		    set { fBottomDeadLoad = value; }
	    }

	    public float UpperLiveLoad
	    {
		    get { return fUpperLiveLoad; }
		    set { fUpperLiveLoad = value; }
	    }

	    /// <summary>
	    /// fBottomLiveLoad has no initialiser, so it starts at 0, while the upper live load
	    /// defaults to 0.5.
	    /// </summary>
	    public float BottomLiveLoad
	    {
		    get { return fBottomLiveLoad; }
		    set { fBottomLiveLoad = value; }
	    }

	    /// <summary>
	    /// Both temperature fields start at 0. Nothing here enforces a sign, so the value given is
	    /// stored as is.
	    /// </summary>
	    public float TempRise
	    {
		    get { return fTempRise; }
		    set { fTempRise = value; }
	    }

	    public float TempDecline
	    {
		    get { return fTempDecline; }
		    set { fTempDecline = value; }
	    }

	    /// <summary>
	    /// The ratio defaults to 20.
	    /// </summary>
	    public float JointWeiRatio
	    {
		    get { return fJointWeiRatio; }
		    set { fJointWeiRatio = value; }
	    }

	    /// <summary>
	    /// The property MWin and the field Mwin differ only in letter case, as do GSs/Gss and
	    /// SRg/Srg.
	    /// </summary>
	    public sbyte MWin
	    {
		    get { return Mwin; }
		    set { Mwin = value; }
	    }

	    /// <summary>
	    /// Returns the live array rather than a copy. Replacing it stores the caller's array,
	    /// whatever its length.
	    /// </summary>
	    public float[] MBwl
	    {
		    get { return Mbwl; }
		    set { Mbwl = value; }
	    }

	    public float WindCoeff
	    {
		    get { return windCoeff; }
		    set { windCoeff = value; }
	    }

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
