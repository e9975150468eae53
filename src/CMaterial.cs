using System;

namespace PrivoNia
{
    /// <summary>
    /// Material and cover parameters. The exchange methods pass every field by ref in one fixed
    /// positional order.
    /// </summary>
    public class CMaterial
    {
	    /// <summary>
	    /// 砼结构容重
	    /// </summary>
	    public float Gc = 25;

        /// <summary>
	    /// 梁端底筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float FIb = 360;
	    /// <summary>
	    /// 梁跨中底筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float FJb = 360;
	    /// <summary>
	    /// 柱角筋和箍筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float FIc = 360;
	    /// <summary>
	    /// 柱腹筋和箍筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float FJc = 360;
	    /// <summary>
	    /// 墙体竖向筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float FIw = 360;
	    /// <summary>
	    /// 墙体水平筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float FJwh = 360;
	    /// <summary>
	    /// 结构构件负筋和箍筋HRB钢筋抗拉强度设计值
	    /// </summary>
	    public float fSlabSteel = 360;
	    /// <summary>
	    /// 墙体分布筋等级
	    /// </summary>
	    public float  wallDensity = 360;
	    /// <summary>
	    /// 钢结构容重（kN/m2）
	    /// </summary>
	    public float Gs = 78;
	    /// <summary>
	    /// 型钢构件所采用的钢材钢号
	    /// </summary>
	    public sbyte chSteelNo = 1;  /* Char : pr */
	    /// <summary>
	    /// 钢管所采用的钢材钢号
	    /// </summary>
	    public sbyte chSectionSteelNo = 1;  /* Char : pmsteelno */
	    /// <summary>
	    /// 砼构件等效折减系数
	    /// </summary>
	    public float Rn =(float) 0.95;
	    /// <summary>
	    /// 楼梯板砼保护层厚度
	    /// </summary>
	    public short Aca = 30;
	    /// <summary>
	    /// 楼梯平台和梯梁砼保护层厚度
	    /// </summary>
	    public short Bcb = 25;
	    /// <summary>
	    /// 构件墙身保护层厚度
	    /// </summary>
	    public short iWallProtect = 20;
	    /// <summary>
	    /// 构件楼面保护层厚度
	    /// </summary>
	    public short iSlabProtect = 20;
	    /// <summary>
	    /// 混凝土的热膨胀系数
	    /// </summary>
	    public float fCNCThermDilatation = (float) 1E-5;
	    /// <summary>
	    /// 钢材的热膨胀系数
	    /// </summary>
	    public float fSteelThermDilatation = (float) 1.2E-5;

	    #region 属性
	    /// <summary>
	    /// Wrappers exist because the exchange calls need ref access to the fields, which
	    /// properties cannot provide.
	    /// </summary>
	    public float GC
	    {
		    get { return Gc; }
		    set { Gc = value; }
	    }
	    public float FIB
	    {
		    get { return FIb; }
		    set { FIb = value; }
	    }

	    public float FJB
	    {
		    get { return FJb; }
		    set { FJb = value; }
	    }

	    public float FIC
	    {
		    get { return FIc; }
		    set { FIc = value; }
	    }

	    public float FJC
	    {
		    get { return FJc; }
		    set { FJc = value; }
	    }

	    public float FIW
	    {
		    get { return FIw; }
		    set { FIw = value; }
	    }

	    public float FJWh
	    {
		    get { return FJwh; }
		    set { FJwh = value; }
	    }

	    public float SlabSteel
	    {
		    get { return fSlabSteel; }
		    set { fSlabSteel = value; }
	    }

	    public float WallDensity
	    {
		    get { return wallDensity; }
		    set { wallDensity = value; }
	    }

	    public float GS
	    {
		    get { return Gs; }
		    set { Gs = value; }
	    }

	    public sbyte SteelNo
	    {
		    get { return chSteelNo; }
		    set { chSteelNo = value; }
	    }

	    public sbyte SectionSteelNo
	    {
		    get { return chSectionSteelNo; }
		    set { chSectionSteelNo = value; }
	    }

	    public float RN
	    {
		    get { return Rn; }
		    set { Rn = value; }
	    }

	    public short ACa
	    {
		    get { return Aca; }
		    set { Aca = value; }
	    }

	    public short BCb
	    {
		    get { return Bcb; }
		    set { Bcb = value; }
	    }

	    public short WallProtect
	    {
		    get { return iWallProtect; }
		    set { iWallProtect = value; }
	    }

	    public short SlabProtect
	    {
		    get { return iSlabProtect; }
		    set { iSlabProtect = value; }
	    }

	    public float CNCThermDilatation
	    {
		    get { return fCNCThermDilatation; }
		    set { fCNCThermDilatation = value; }
	    }

	    public float SteelThermDilatation
	    {
		    get { return fSteelThermDilatation; }
		    set { fSteelThermDilatation = value; }
	    }
	    #endregion

	    public void RevitToRENVEVEL()
        {
	        // Arguments are positional. Inserting or reordering a field here must be mirrored in
	        // RENVEVELToRevit and in the engine's parameter list, or values shift into neighbouring
	        // slots without any compile error.
	        CssCadInterface.SetGsSapMaterialInform(ref Gc,    /* 砼结构容重 */
		        ref FIb,// 梁端底筋HRB钢筋抗拉强度设计值
		        ref FJb,// 梁跨中底筋HRB钢筋抗拉强度设计值
		        ref FIc,// 柱角筋和箍筋HRB钢筋抗拉强度设计值
		        ref FJc,// 柱腹筋和箍筋HRB钢筋抗拉强度设计值
		        ref FIw,// 墙体竖筋的钢筋抗拉强度设计值
		        ref FJwh,// 墙体水平筋的钢筋抗拉强度设计值
		        ref fSlabSteel,// 楼板钢筋的钢筋抗拉强度设计值
		        ref wallDensity,// 墙体分布筋等级
		        ref Gs,// 钢筋密度
		        ref chSteelNo,// 型钢构件所采用的钢材钢号
		        ref chSectionSteelNo,// 钢管所采用的钢材钢号
		        ref Rn,// 砼构件等效折减系数
		        ref Aca,// 楼梯板的砼保护层厚度
		        ref Bcb,// 楼梯平台和梯梁的砼保护层厚度
		        ref iWallProtect,// 构件墙身保护层厚度
		        ref iSlabProtect,// 构件楼面保护层厚度
		        ref fCNCThermDilatation,// 混凝土的热膨胀系数
		        ref fSteelThermDilatation);// 钢材的热膨胀系数
		}

	    /// <summary>
	    /// Reads the values back in the same order as RevitToRENVEVEL, overwriting all nineteen
	    /// fields.
	    /// </summary>
	    public void RENVEVELToRevit()
        {
	        CssCadInterface.GetGsSapMaterialInform(ref Gc,    /* 砼结构容重 */
		        ref FIb,// 梁端底筋HRB钢筋抗拉强度设计值
		        ref FJb,// 梁跨中底筋HRB钢筋抗拉强度设计值
		        ref FIc,// 柱角筋和箍筋HRB钢筋抗拉强度设计值
		        ref FJc,// 柱腹筋和箍筋HRB钢筋抗拉强度设计值
		        ref FIw,// 墙体竖筋的钢筋抗拉强度设计值
		        ref FJwh,// 墙体水平筋的钢筋抗拉强度设计值
		        ref fSlabSteel,// 楼板钢筋的钢筋抗拉强度设计值
		        ref wallDensity,// 墙体分布筋等级
		        ref Gs,// 钢筋密度
		        ref chSteelNo,// 型钢构件所采用的钢材钢号
		        ref chSectionSteelNo,// 钢管所采用的钢材钢号
		        ref Rn,// 砼构件等效折减系数
		        ref Aca,// 楼梯板的砼保护层厚度
		        ref Bcb,// 楼梯平台和梯梁的砼保护层厚度
		        ref iWallProtect,// 构件墙身保护层厚度
		        ref iSlabProtect,// 构件楼面保护层厚度
		        ref fCNCThermDilatation,// 混凝土的热膨胀系数
		        ref fSteelThermDilatation);// 钢材的热膨胀系数
	    }
    }
}
