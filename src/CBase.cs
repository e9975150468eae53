namespace PrivoNia
{
    /// <summary>
    /// Holds foundation and underground load parameters. Only the three foundation moments are
    /// exchanged with the calculation engine; every other field stays on this side and is not sent.
    /// </summary>
    public class CBase
    {
	    /// <summary>
	    /// 住宅楼面道总恒载
	    /// </summary>
	    public float fFloorLoad;
	    /// <summary>
	    /// 隧道顶部最大活载作用值
	    /// </summary>
	    public float fLiveLoadOnTunnelTop;
	    /// <summary>
	    /// 地下室顶板面荷载
	    /// </summary>
	    public float fSlabGuardLoad;
	    /// <summary>
	    /// 地下室结构防护墙面荷载
	    /// </summary>
	    public float fWallGuardLoad;
	    /// <summary>
	    /// 竖向梯形分布土层厚度 以向上为正
	    /// </summary>
	    public float fEarthHeight;
	    /// <summary>
	    /// 竖向梯形分布水层厚度 以向上为正
	    /// </summary>
	    public float fWaterHeight;
	    /// <summary>
	    /// 构件设防类别
	    /// </summary>
	    public sbyte chDefenceClass;
	    /// <summary>
	    /// 构件建筑层数（在水平交叉构件组合时有用）
	    /// </summary>
	    public int iDefenceFloors;
	    /// <summary>
	    /// 结构外高度
	    /// </summary>
	    public float fOutHeight;
	    /// <summary>
	    /// 楼梯板上总荷载
	    /// </summary>
	    public float fSlabLoad;
	    /// <summary>
	    /// 楼梯平台梁的作用荷载
	    /// </summary>
	    public float fWallLoad;
	    /// <summary>
	    /// 沿X方向的基础弯矩
	    /// </summary>
	    public float fMux = 10000;
	    /// <summary>
	    /// 沿Y方向的基础弯矩
	    /// </summary>

	    public float fMuy = 10000;
	    /// <summary>
	    /// 沿Z方向的基础弯矩
	    /// </summary>
	    public float fMuz = 10000;
	    /// <summary>
	    /// 基础最大允许压力限值
	    /// </summary>
	    public float fBaseMaxPress = 180;
	    /// <summary>
	    /// 楼板地下室底面恒载值
	    /// </summary>
	    public float fLiveLoadOnTunnelBottom = 6;
	    /// <summary>
	    /// 外围墙板楼面荷载
	    /// </summary>
	    public float fOutWallFloorLoad = 3.5f;
	    /// <summary>
	    /// 内部上下层联系梯板上的总荷载
	    /// </summary>
	    public float fInnerWallLiveLoad = 4;
	    /// <summary>
	    /// 土的自重荷载作用值
	    /// </summary>
	    public float fEarthSelfWeight = 18;
	    /// <summary>
	    /// 地下构件限制裂缝宽度
	    /// </summary>
	    public float fUnderMaxCrack = 0.2f;
	    /// <summary>
	    /// 抗浮设计时结构自重比
	    /// </summary>
	    public float fRigidtyRatio = 3;
	    /// <summary>
	    /// 隧道防火厚度
	    /// </summary>
	    public int iWallProtect = 35;
	    /// <summary>
	    /// 土的自重荷载作用值(沙质含水土)
	    /// </summary>
	    public float fWeight = 18;
	    /// <summary>
	    /// 支护桩覆土区土压力系数
	    /// </summary>
	    public float fPressRatio = 0.5f;

	    /// <summary>
	    /// 沿X方向的基础弯矩
	    /// </summary>
	    public float Mux
	    {
		    // Wraps the field because a property cannot be passed by ref, and the interface calls
		    // need the field itself.
		    set { fMux = value; }
		    get { return fMux; }
	    }

	    /// <summary>
	    /// 沿Y方向的基础弯矩      
	    /// </summary>
	    public float Muy
	    {
		    set { fMuy = value; }
		    get { return fMuy; }
	    }

	    /// <summary>
	    /// 沿Z方向的基础弯矩
	    /// </summary>
	    public float Muz
	    {
		    set { fMuz = value; }
		    get { return fMuz; }
	    }

        /// <summary>
        /// 3.数据转换以及数据交换
        /// </summary>
        public void RevitToRENVEVEL()
        {
	        // The moments go by reference, so the engine can read and also overwrite them. Each
	        // starts at 10000 until a caller sets it.
	        CssCadInterface.SetGsSapBaseInform(ref fMux, // 出底部节点基础弯矩设计值(kN.m) 
		        ref fMuy, // 出底部节点基础弯矩设计值(kN.m)
		        ref fMuz); // 出底部节点基础弯矩设计值(kN.m)	
        }

	    /// <summary>
	    /// Reads the three moments back into the same fields, overwriting whatever the model held.
	    /// </summary>
	    public void RENVEVELToRevit()
        {
	        CssCadInterface.GetGsSapBaseInform(ref fMux, ref fMuy, ref fMuz);
        }
    }
}
