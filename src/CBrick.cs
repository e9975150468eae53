using System.Runtime.CompilerServices;

namespace PrivoNia
{
    /// <summary>
    /// Masonry parameters. Several sbyte fields are codes whose meanings are listed in their
    /// summaries, for example structtype 0 to 6 and framecomp 1 to 4.
    /// </summary>
    public class CBrick
    {
	    #region 砌体信息

	    public CBrick()
	    {
		    
	    }
	    /// <summary>
	    /// 结构类型(0-砌体  1-底框 2-底框加强砌体 3-钢混  4-底框 5-钢混 6-砖柱)
	    /// </summary>
	    public sbyte structtype;
	    /// <summary>
	    /// 圈梁层数 (圈梁的层数=塔楼层数-2)
	    /// </summary>		
	    public sbyte numframe;
	    /// <summary>
	    ///  墙柱构件受力性质(1-受墙体约束柱 2-填充墙 3-独立墙 4-不考虑受力)
	    /// </summary>
	    public sbyte framecomp = 1;
	    /// <summary>
	    ///  多雨地区砌体垂直灰缝劈拉强度标志
	    /// </summary>		
	    public float splitlevel = 7;
	    /// <summary>
	    ///  第二层刚度构造影响系数取值方法 (1-按规范取值 2-按最大刚度窗洞比系数\
	    ///  3-按窗洞大小调整系数 4-按构造柱配筋调整系数)
	    /// </summary>
	    public sbyte floorstifftype = 1;
	    /// <summary>
	    /// 墙材料容重
	    /// </summary>
	    public float brickweight = 22;
	    /// <summary>
	    /// 砌体钢筋种类
	    /// </summary>
	    public sbyte brickmaterial = 1;

	    #endregion

	    #region 砌体附加信息
	    /// <summary>
	    /// 构造柱考虑组合情况
	    /// </summary>
	    public sbyte colaffect;
	    /// <summary>
	    ///  砖柱边心距
	    /// </summary>
	    public float xbltoside = 0.1f;
	    /// <summary>
	    /// 芯柱边距
	    /// </summary>
	    public float xbltocol = 0.4f;
	    /// <summary>
	    /// 托墙梁边距 支座
	    /// </summary>
	    public float beamdis1 = 0.6f;
	    /// <summary>
	    /// 托墙梁支座边距
	    /// </summary>
	    public float beamdis2 = 0.8f;
	    /// <summary>
	    /// 梁在墙顶的支撑 (抗裂验算设定参数)
	    /// </summary>
	    public sbyte conmortar = 0;
	    /// <summary>
	    /// 砌体孔洞率附加折减系数 (<0.3 不折减)
	    /// </summary>
	    public float fHollowRat = 0;

	    #endregion

	    #region 属性

	    /// <summary>
	    /// The properties only wrap the public fields. The exchange methods pass the fields by ref,
	    /// and C# cannot pass a property that way.
	    /// </summary>
	    public sbyte Structtype
	    { get { return structtype; } set { structtype = value; } }

	    public sbyte Numframe
	    { get { return numframe; } set { numframe = value; } }

	    public sbyte Framecomp
	    { get { return framecomp; } set { framecomp = value; } }

	    public float Splitlevel
	    { get { return splitlevel; } set { splitlevel = value; } }

	    public sbyte Floorstifftype
	    { get { return floorstifftype; } set { floorstifftype = value; } }

	    public float Brickweight
	    { get { return brickweight; } set { brickweight = value; } }

	    public sbyte Brickmaterial
	    { get { return brickmaterial; } set { brickmaterial = value; } }

	    public sbyte Colaffect
	    { get { return colaffect; } set { colaffect = value; } }

	    public float Xbltoside
	    { get { return xbltoside; } set { xbltoside = value; } }

	    public float Xbltocol
	    { get { return xbltocol; } set { xbltocol = value; } }

	    public float Beamdis1
	    { get { return beamdis1; } set { beamdis1 = value; } }

	    public float Beamdis2
	    { get { return beamdis2; } set { beamdis2 = value; } }

	    public sbyte Conmortar
	    { get { return conmortar; } set { conmortar = value; } }

	    public float HollowRat
	    { get { return fHollowRat; } set { fHollowRat = value; } } 

	    #endregion

	    public void RevitToRENVEVEL()
        {
	        // Arguments are matched by position, so this order must match the engine's parameter
	        // list exactly. Swapping two float fields, such as beamdis1 and beamdis2, still
	        // compiles but sends each value into the wrong slot.
	        CssCadInterface.SetGsSapBrickInform( ref structtype,    /* 结构类型 */
		        ref numframe,// 砌体圈梁层数
		        ref framecomp,// 墙柱构件受力性质
		        ref splitlevel,// 多雨地区砌体垂直灰缝劈拉强度标志
		        ref floorstifftype,// 第二层刚度构造影响系数取值方法
		        ref brickweight,// 墙材料容重
		        ref brickmaterial,// 砌体钢筋种类
		        ref colaffect,// 构造柱考虑组合情况
		        ref xbltoside,//  砖柱边心距
		        ref xbltocol,// 芯柱边距
		        ref beamdis1,// 托墙梁边距
		        ref beamdis2,// 托墙梁支座边距
		        ref conmortar,// 梁在墙顶的支撑
		        ref fHollowRat);// 砌体孔洞率附加折减系数
		}

	    public void RENVEVELToRevit()
        {
	        // Uses the same positional order as RevitToRENVEVEL, so a value written and then read
	        // back lands in the same field.
	        CssCadInterface.GetGsSapBrickInform(ref structtype,    /* 结构类型 */
		        ref numframe,// 砌体圈梁层数
		        ref framecomp,// 墙柱构件受力性质
		        ref splitlevel,// 多雨地区砌体垂直灰缝劈拉强度标志
		        ref floorstifftype,// 第二层刚度构造影响系数取值方法
		        ref brickweight,// 墙材料容重
		        ref brickmaterial,// 砌体钢筋种类
		        ref colaffect,// 构造柱考虑组合情况
		        ref xbltoside,//  砖柱边心距
		        ref xbltocol,// 芯柱边距
		        ref beamdis1,// 托墙梁边距
		        ref beamdis2,// 托墙梁支座边距
		        ref conmortar,// 梁在墙顶的支撑
		        ref fHollowRat);// 砌体孔洞率附加折减系数
	    }
    }
}
