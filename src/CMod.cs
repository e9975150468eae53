/*
 * Holds the load-case combination and adjustment coefficients and exchanges them with
 * CssCadInterface. Public fields carry the defaults, and each has a property that reads and writes
 * it directly. RevitToRENVEVEL sends 33 values by reference, and RENVEVELToRevit reads the same 33
 * back into those fields. Of the six-entry discount table, only the first element takes part in
 * the exchange.
 */
namespace PrivoNia
{
    /// <summary>
    /// 工况荷载组合系数
    /// </summary>
    public class CMod
    {
	    /// <summary>
	    /// The fields are declared in the same order as the arguments of both transfer methods,
	    /// from Blz to fCastColWallMagCoef. Checking the declarations against either call is a
	    /// quick way to catch a shifted slot.
	    /// </summary>
	    public float Blz = (float) 0.6;
	    public float Bk = 2;
	    public float Bk800 = (float) 1.5;
	    public float Bt = (float) 0.8;
	    public float Bm = 1;
	    public float Tb = (float) 0.4;
	    public float fBeamEqMag = (float) 1.25;
	    /// <summary>
	    /// Live and iMaxArange are sbyte, so values read back are limited to -128 through 127. Live
	    /// starts at 0 and iMaxArange at 1.
	    /// </summary>
	    public sbyte Live;
	    public sbyte iMaxArange = 1;
	    /// <summary>
	    /// By default the permanent, water-tank and live partial factors are 1.3, 1.35 and 1.5.
	    /// They go out as three adjacent arguments in that order.
	    /// </summary>
	    public float frG = (float) 1.3;
	    public float frWater = (float) 1.35;
	    public float frL = (float) 1.5;
	    public float fwL = (float)0.7;
	    public float fwLRoof = (float)0.7;
	    public float fQuakeLiveDis = (float)0.5;
	    /// <summary>
	    /// The C, T, S and W groups each pair a partial factor (fr) with a combination value (fw),
	    /// sent as neighbouring arguments. Their defaults are 1.5 with 0.7, 1.5 with 0.6, 1.5 with
	    /// 0.7 and 1.5 with 0.6.
	    /// </summary>
	    public float frC = (float) 1.5;
	    public float fwC = (float)0.7;
	    /// <summary>
	    /// frEC defaults to 0, unlike every other fr factor here, and it sits between fwC and frT
	    /// in the argument list.
	    /// </summary>
	    public float frEC = (float) 0;
	    public float frT = (float) 1.5;
	    public float fwT = (float)0.6;
	    public float frS = (float) 1.5;
	    public float fwS = (float)0.7;
	    public float frW = (float) 1.5;
	    public float fwW = (float)0.6;
	    /// <summary>
	    /// The horizontal and vertical seismic factors default to 1.4 and 0.5.
	    /// </summary>
	    public float frEH = (float) 1.4;
	    public float frEV =(float) 0.5;
	    /// <summary>
	    /// These four quasi-permanent values (0.4, 0.4, 0.5 and 0.2) are sent as consecutive
	    /// arguments just before fLiveDiscounts[0].
	    /// </summary>
	    public float fQuasiLive = (float)0.4;
	    public float fQuasiLiveRoof = (float)0.4;
	    public float fQuasiCrane = (float)0.5;
	    public float fQuasiSnow = (float)0.2;
	    /// <summary>
	    /// The six steps run from 1.0 down to 0.55. Only index 0 is exchanged, so edits to indices
	    /// 1 to 5 stay within this object.
	    /// </summary>
	    public float[] fLiveDiscounts =
	    {
			(float) 1.0, // 100%--截荷水平大于厂房平台层数，则取本值
			(float) 0.85, // 85%--当总截荷水平<=3时，对应竖向作用构件，则取本值 
			(float) 0.7, // 70%--当总截荷水平==4时，对应竖向作用层数<>4，则取本值 
			(float) 0.65, // 65%--当总截荷水平>4时，对应竖向作用层数=截荷水平数，则取本值 
			(float) 0.6, // 60%--当总截荷水平>4时，如果截荷水平数>竖向作用层数，则取本值 
			(float) 0.55// 55%--当前截荷<=4时的中间层或自由截荷<5时的构件，则取本值
	    };
	    /// <summary>
	    /// These are the last two values in both transfer calls, defaulting to 1 and 1.1.
	    /// </summary>
	    public float fLiveMagCoef = 1;
	    public float fCastColWallMagCoef = (float)1.1;

        /// <summary>
        /// Every property below maps to one field, with no checks or conversion.
        /// </summary>
        public float BLz
        {
	        set { Blz = value; }
	        get { return Blz; }
        }

        public float BK
        {
	        set { Bk = value; }
	        get { return Bk; }
        }

        public float BK800
        {
	        set { Bk800 = value; }
	        get { return Bk800; }
        }

        public float BT
        {
	        set { Bt = value; }
	        get { return Bt; }
        }

        public float BM
        {
	        set { Bm = value; }
	        get { return Bm; }
        }

        public float TB
        {
	        set { Tb = value; }
	        get { return Tb; }
        }

        public float BeamEqMag
        {
	        set { fBeamEqMag = value; }
	        get { return fBeamEqMag; }
        }

        /// <summary>
        /// The property LIve and the field Live differ only in the case of one letter.
        /// </summary>
        public sbyte LIve
        {
	        set { Live = value; }
	        get { return Live; }
        }

        public sbyte MaxArange
        {
	        set { iMaxArange = value; }
	        get { return iMaxArange; }
        }

        /// <summary>
        /// The lower-case r and w property names map to the fr and fw fields of the same suffix.
        /// </summary>
        public float rG
        {
	        set { frG = value; }
	        get { return frG; }
        }

        public float rWater
        {
	        set { frWater = value; }
	        get { return frWater; }
        }

        public float rL
        {
	        set { frL = value; }
	        get { return frL; }
        }

        public float wL
        {
	        set { fwL = value; }
	        get { return fwL; }
        }

        public float wLRoof
        {
	        set { fwLRoof = value; }
	        get { return fwLRoof; }
        }

        public float QuakeLiveDis
        {
	        set { fQuakeLiveDis = value; }
	        get { return fQuakeLiveDis; }
        }

        public float rC
        {
	        set { frC = value; }
	        get { return frC; }
        }

        public float wC
        {
	        set { fwC = value; }
	        get { return fwC; }
        }

        public float rEC
        {
	        set { frEC = value; }
	        get { return frEC; }
        }

        public float rT
        {
	        set { frT = value; }
	        get { return frT; }
        }

        public float wT
        {
	        set { fwT = value; }
	        get { return fwT; }
        }

        public float rS
        {
	        set { frS = value; }
	        get { return frS; }
        }

        public float wS
        {
	        set { fwS = value; }
	        get { return fwS; }
        }

        public float rW
        {
	        set { frW = value; }
	        get { return frW; }
        }

        public float wW
        {
	        set { fwW = value; }
	        get { return fwW; }
        }

        public float rEH
        {
	        set { frEH = value; }
	        get { return frEH; }
        }

        public float rEV
        {
	        set { frEV = value; }
	        get { return frEV; }
        }

        public float QuasiLive
        {
	        set { fQuasiLive = value; }
	        get { return fQuasiLive; }
        }

        public float QuasiLiveRoof
        {
	        set { fQuasiLiveRoof = value; }
	        get { return fQuasiLiveRoof; }
        }

        public float QuasiCrane
        {
	        set { fQuasiCrane = value; }
	        get { return fQuasiCrane; }
        }

        public float QuasiSnow
        {
	        set { fQuasiSnow = value; }
	        get { return fQuasiSnow; }
        }

        /// <summary>
        /// Replaces the array reference. RevitToRENVEVEL then passes the first element of the new
        /// array, so it must not be empty.
        /// </summary>
        public float[] LiveDiscounts
        {
	        // The setter stores the caller's array itself, so later edits by the caller show up
	        // here and in the next exchange.
	        set { fLiveDiscounts = value; }
	        get { return fLiveDiscounts; }
        }

        public float LiveMagCoef
        {
	        set { fLiveMagCoef = value; }
	        get { return fLiveMagCoef; }
        }

        public float CastColWallMagCoef
        {
	        set { fCastColWallMagCoef = value; }
	        get { return fCastColWallMagCoef; }
        }

        public void RevitToRENVEVEL()
        {
	        // All 33 arguments are positional. Reordering any one of them here or in RENVEVELToRevit
	        // moves values into the wrong engine slots.
	        CssCadInterface.SetGsSapModInform(ref Blz, // 混凝土构件的等效折减系数 
		        ref Bk, // 卧层框架结构的等效刚度调整系数 
		        ref Bk800, // 楼板转换层外的普通梁等效刚度调整系数 
		        ref Bt, // 水平荷载不利扭转组合系数 
		        ref Bm, // 不考虑扭转效应的水平荷载组合系数 
		        ref Tb, // 荷载最不利扭转组合系数 
		        ref fBeamEqMag, // 梁内力等效计算放大系数 
		        ref Live, // 活载不利布置在最大弯矩系数
		        ref iMaxArange, // 楼面梁最大弯矩活载布置倍数
		        ref frG, // 恒载的重力荷载分项系数
		        ref frWater,// 蓄水箱恒载的重力荷载分项系数
		        ref frL, // 活载的重力荷载分项系数
		        ref fwL, // 活载的水平地震下的可变荷载组合值
		        ref fwLRoof, // 屋面活载的可变荷载组合值
		        ref fQuakeLiveDis, // 地震作用中活载的折减系数
		        ref frC, // C类荷载分项系数
		        ref fwC, // C类荷载组合系数
		        ref frEC, // 简化结果包络计算中D-E,C-E,C的系数
		        ref frT, // T类荷载分项系数(温度)
		        ref fwT, // T类荷载组合系数(温度)
		        ref frS, // S类荷载分项系数
		        ref fwS, // S类荷载组合系数
		        ref frW, // W类荷载分项系数
		        ref fwW, // W类荷载组合系数
		        ref frEH,// 水平地震作用荷载分项系数
		        ref frEV,	// 竖向地震作用荷载分项系数
		        ref fQuasiLive,	// 大空间楼面活载准永久系数
		        ref fQuasiLiveRoof,	// 屹面活载准永久系数
		        ref fQuasiCrane, // 吊车荷载的准永久系数
		        ref fQuasiSnow,	// 雪载的准永久系数
		        ref fLiveDiscounts[0],// 截面折减系数
		        ref fLiveMagCoef,// 双向板、悬挑板、签板压月寸间和温度影响
		        ref fCastColWallMagCoef);// 现浇砼悬挑板
		}

	    /// <summary>
	    /// Uses the same order as RevitToRENVEVEL. Values returned by the engine overwrite the fields,
	    /// including fLiveDiscounts[0].
	    /// </summary>
	    public void RENVEVELToRevit()
        {
	        // Reading back goes through the current fLiveDiscounts array. An array swapped in
	        // through LiveDiscounts therefore receives the returned first value, and any array
	        // replaced earlier is left untouched.
	        CssCadInterface.GetGsSapModInform(ref Blz, // 混凝土构件的等效折减系数 
		        ref Bk, // 卧层框架结构的等效刚度调整系数 
		        ref Bk800, // 楼板转换层外的普通梁等效刚度调整系数 
		        ref Bt, // 水平荷载不利扭转组合系数 
		        ref Bm, // 不考虑扭转效应的水平荷载组合系数 
		        ref Tb, // 荷载最不利扭转组合系数 
		        ref fBeamEqMag, // 梁内力等效计算放大系数 
		        ref Live, // 活载不利布置在最大弯矩系数
		        ref iMaxArange, // 楼面梁最大弯矩活载布置倍数
		        ref frG, // 恒载的重力荷载分项系数
		        ref frWater,// 蓄水箱恒载的重力荷载分项系数
		        ref frL, // 活载的重力荷载分项系数
		        ref fwL, // 活载的水平地震下的可变荷载组合值
		        ref fwLRoof, // 屋面活载的可变荷载组合值
		        ref fQuakeLiveDis, // 地震作用中活载的折减系数
		        ref frC, // C类荷载分项系数
		        ref fwC, // C类荷载组合系数
		        ref frEC, // 简化结果包络计算中D-E,C-E,C的系数
		        ref frT, // T类荷载分项系数(温度)
		        ref fwT, // T类荷载组合系数(温度)
		        ref frS, // S类荷载分项系数
		        ref fwS, // S类荷载组合系数
		        ref frW, // W类荷载分项系数
		        ref fwW, // W类荷载组合系数
		        ref frEH,// 水平地震作用荷载分项系数
		        ref frEV,	// 竖向地震作用荷载分项系数
		        ref fQuasiLive,	// 大空间楼面活载准永久系数
		        ref fQuasiLiveRoof,	// 屹面活载准永久系数
		        ref fQuasiCrane, // 吊车荷载的准永久系数
		        ref fQuasiSnow,	// 雪载的准永久系数
		        ref fLiveDiscounts[0],// 截面折减系数
		        ref fLiveMagCoef,// 双向板、悬挑板、签板压月寸间和温度影响
		        ref fCastColWallMagCoef);// 现浇砼悬挑板
	    }
    }
}
