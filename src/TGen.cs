/*
 * Holds three groups of analysis settings as public fields with default values: structure control
 * in CGen, seismic data in CQuake and wind data in CWind. Each field is wrapped by a plain get/set
 * property. Each class sends its whole field set to CssCadInterface through RevitToRENVEVEL and
 * fills it back through RENVEVELToRevit. Both methods pass every field by reference in one fixed
 * order. Arrays are passed as a reference to their first element, so the lengths set by the
 * initializers are the only bounds the calls carry. The three classes share no state, and none of
 * them calls another.
 */
namespace PrivoNia
{
    //结构控制信息
    public class CGen
    {
        /// <summary>
        /// The settings are public fields rather than auto-properties because C# cannot pass a
        /// property as a ref argument, and the transfer methods below pass every field by ref. The
        /// properties further down only wrap these fields.
        /// </summary>
        public short Nbase = 0;//0-独基、1-筏板、2-桩筏板基础
        public short nfix = 0;//1-底层嵌固
        public short oTransLayerNum = 0;
        /// <summary>
        /// Eight slots, passed to the interface as a ref to element 0 with no length argument, so
        /// this array must keep at least this size for the call.
        /// </summary>
        public short[] poTransLayerNo = new short[8];//转换层号：号放入该数组。
        public sbyte St = 1;//有0-7度
        public sbyte Msme = 0;//0-foot 1-SI米制 2-SI厘米制 3-KN α-弧度  β-角度
        /// <summary>
        /// Kept as float and passed by ref as float. The property note says it is meant to be at
        /// least 1.0, but no check here enforces that.
        /// </summary>
        public float Ssaft = (float)1.0;//安全系数
        public short Mvec = 2;//1-矩阵法 2-向量法
        public sbyte pdelt = 1;//结构总重力荷载代表值是否考虑地震作用
        public sbyte Mbcm = 1;//0-按用户输入，1-按实际计算
        public sbyte Nstc = 0;//0-单塔，1-多塔
        public sbyte chColLength = 0;//计算长度：0-不自动取整，1-自动取整
        public float fVertDivideLen = (float)2.0;//竖向切割长度，配合(0-单塔，1-多塔)配合
        public float fHornDivideLen = (float)2.0;//区域切割长度
        public sbyte chYXCol = 0;//按异形柱设计：0-不按异形柱，1-按异形柱
        public sbyte chAllStiffSlab = 0;//全楼平面内不考虑变形性状
        public short oBuildingInMaxNo = 0;//最大组装塔数
        public short oWeakNum = 0;//指定薄弱层
        /// <summary>
        /// Ten slots, the same layout as oEnhanceNos below. Both are passed from element 0, each
        /// placed right after its short scalar (oWeakNum, oEnhanceNum).
        /// </summary>
        public short[] oWeakNos = new short[10];//放入薄弱层
        public sbyte chFillWall = 0;//考虑围护墙刚度
        public short oEnhanceNum = 0;//加强层控制层数
        public short[] oEnhanceNos = new short[10];//放入加强层
        public short oAnnexLayerNum = 0;//裙房以上相连层数
        public sbyte chSlabAffectBeamReinf = 1;//是否考虑板对梁的配筋影响系数
        public sbyte chPressAffectBeamReinf = 1;//地下室超长考虑温度应力对梁的配筋影响系数
        public sbyte chTallBuilding = 1;//C55~C80混凝土是否按高性能计算
        public sbyte chGDTallBuilding = 0;//超长桩基础工程SAP循环计算
        public sbyte chPrecast = 0;//预制叠合作用板计算
        public float fStructToArchH = (float)0.0;//结构构件的相对坐标y的偏移量

        public short NBase//0-独基、1-筏板、2-桩筏板基础
        {
            get { return Nbase; }
            set { Nbase = value; }
        }

        public short Nfix//1-底层嵌固
        {
            get { return nfix; }
            set { nfix = value; }
        }

        public short TransLayerNum//转换层控制层数
        {
            get { return oTransLayerNum; }
            set { oTransLayerNum = value; }
        }

        /// <summary>
        /// This setter, like every array property in this file, accepts any array, including a
        /// shorter or empty one. An empty array makes the ref to element 0 in both transfer methods
        /// throw IndexOutOfRangeException before the interface is reached.
        /// </summary>
        public short[] TransLayerNo//转换层号：最多放入8层号
        {
            get { return poTransLayerNo; }
            set { poTransLayerNo = value; }
        }

        public sbyte ST//设防烈度，指示结构计算的地震烈度，有0-7度
        {
            get { return St; }
            set { St = value; }
        }

        public sbyte MSme//尺寸单位的度量标准代码定义(0-foot 1-SI米制 2-SI厘米制 3-KN 
        {//α-弧度  β-角度)
            get { return Msme; }
            set { Msme = value; }
        }

        public float SSaft//结构的安全系数（用来对由外荷载引起的结构构件的内力进行放大 大于等于 1.0
        {
            get { return Ssaft; }
            set { Ssaft = value; }
        }

        public short MVec//指明进行向量运算的方法 1-矩阵法 2-向量法
        {
            get { return Mvec; }
            set { Mvec = value; }
        }

        public sbyte Pdelt//指明确定结构重力反应、固定方式（所用地震作用效应的地震动）
        {//进行结构内力计算时，应注意的问题 1-结构总重力荷载代表值不考虑地震作用
            get { return pdelt; }//2-考虑地震作用
            set { pdelt = value; }
        }

        public sbyte MBcm//指示用矩阵法计算建筑物的震动过程 0-按用户输入 1-按实际计算
        {
            get { return Mbcm; }
            set { Mbcm = value; }
        }

        public sbyte NStc//塔楼个数 0-单塔，1-多塔的情况
        {
            get { return Nstc; }
            set { Nstc = value; }
        }

        public sbyte ColLength//指定计算长度是否自动取整 0-不自动取整 1-自动取整
        {
            get { return chColLength; }
            set { chColLength = value; }
        }

        public float VertDivideLen//竖向切割长度，配合(0-单塔，1-多塔)配合
        {
            get { return fVertDivideLen; }
            set { fVertDivideLen = value; }
        }

        public float HornDivideLen//区域切割长度
        {
            get { return fHornDivideLen; }
            set { fHornDivideLen = value; }
        }

        public sbyte YXCol//按异形柱设计 = 0 不按异性柱 = 1 按异形柱
        {
            get { return chYXCol; }
            set { chYXCol = value; }
        }

        public sbyte AllStiffSlab//全楼平面内不考虑变形状态 [全楼平面内无变]
        {
            get { return chAllStiffSlab; }
            set { chAllStiffSlab = value; }
        }

        public short BuildingInMaxNo//最大组装塔数 = 0
        {
            get { return oBuildingInMaxNo; }
            set { oBuildingInMaxNo = value; }
        }

        public short WeakNum//薄弱层控制层数
        {
            get { return oWeakNum; }
            set { oWeakNum = value; }
        }

        public short[] WeakNos//指定薄弱层号
        {
            get { return oWeakNos; }
            set { oWeakNos = value; }
        }

        public sbyte FillWall//考虑围护墙刚度
        {
            get { return chFillWall; }
            set { chFillWall = value; }
        }

        public short EnhanceNum//加强层控制层数
        {
            get { return oEnhanceNum; }
            set { oEnhanceNum = value; }
        }

        public short []EnhanceNos//加强层号 = 0
        {
            get { return oEnhanceNos; }
            set { oEnhanceNos = value; }
        }


        public short AnnexLayerNum//裙房以上相连层数
        {
            get { return oAnnexLayerNum; }
            set { oAnnexLayerNum = value; }
        }

        public sbyte SlabAffectBeamReinf//是否考虑板对梁的配筋影响系数
        {
            get { return chSlabAffectBeamReinf; }
            set { chSlabAffectBeamReinf = value; }
        }

        public sbyte PressAffectBeamReinf//地下室超长考虑温度应力对梁的：配筋影响系数
        {
            get { return chPressAffectBeamReinf; }
            set { chPressAffectBeamReinf = value; }
        }

        public sbyte TallBuilding//高层建筑 = 0 多层建筑 = 1
        {
            get { return chTallBuilding; }
            set { chTallBuilding = value; }
        }

        public sbyte GDTallBuilding//超长桩基础工程[SAP循环计算]
        {
            get { return chGDTallBuilding; }
            set { chGDTallBuilding = value; }
        }

        public sbyte Precast//预制叠合作用板计算 = 0不计算，除此之外计算
        {
            get { return chPrecast; }
            set { chPrecast = value; }
        }

        /// <summary>
        /// Passes each field by reference to SetGsSapGenInform. A ref argument must match the
        /// parameter type exactly, so changing a field's type (short to int, or sbyte to byte)
        /// breaks this call and RENVEVELToRevit together.
        /// </summary>
        public void RevitToRENVEVEL()
        {
            // Three arrays are passed as refs to their first elements, each right after a short
            // scalar: poTransLayerNo after oTransLayerNum, oWeakNos after oWeakNum, oEnhanceNos
            // after oEnhanceNum. The two argument lists must keep this exact order.
            CssCadInterface.SetGsSapGenInform(ref this.Nbase, ref this.nfix, ref this.oTransLayerNum, ref this.poTransLayerNo[0], ref this.St, ref this.Msme,
                ref this.Ssaft, ref this.Mvec, ref this.pdelt, ref this.Mbcm, ref this.Nstc, ref this.chColLength, ref this.fVertDivideLen,
                ref this.fHornDivideLen, ref this.chYXCol, ref this.chAllStiffSlab, ref this.oBuildingInMaxNo, ref this.oWeakNum, ref this.oWeakNos[0],
                ref this.chFillWall, ref this.oEnhanceNum, ref this.oEnhanceNos[0], ref this.oAnnexLayerNum, ref this.chSlabAffectBeamReinf, ref this.chPressAffectBeamReinf,
                ref this.chTallBuilding, ref this.chGDTallBuilding, ref this.chPrecast);
        }

        /// <summary>
        /// Reads the settings back into the same fields, using the same argument order as
        /// RevitToRENVEVEL.
        /// </summary>
        public void RENVEVELToRevit()
        {
            // Every argument is a ref to a field or an array slot, so GetGsSapGenInform writes
            // results straight into this object. Nothing is copied afterwards, and an edit to one
            // argument list must be repeated in the other, or values end up in the wrong fields.
            CssCadInterface.GetGsSapGenInform(ref this.Nbase, ref this.nfix, ref this.oTransLayerNum, ref this.poTransLayerNo[0], ref this.St, ref this.Msme,
                ref this.Ssaft, ref this.Mvec, ref this.pdelt, ref this.Mbcm, ref this.Nstc, ref this.chColLength, ref this.fVertDivideLen,
                ref this.fHornDivideLen, ref this.chYXCol, ref this.chAllStiffSlab, ref this.oBuildingInMaxNo, ref this.oWeakNum, ref this.oWeakNos[0],
                ref this.chFillWall, ref this.oEnhanceNum, ref this.oEnhanceNos[0], ref this.oAnnexLayerNum, ref this.chSlabAffectBeamReinf, ref this.chPressAffectBeamReinf,
                ref this.chTallBuilding, ref this.chGDTallBuilding, ref this.chPrecast);
        }
    }

    //地震信息
    public class CQuake
    {
        /// <summary>
        /// Seismic settings. Naf here (a float) and St in CGen (an sbyte) are separate fields of
        /// different types, and neither class reads the other.
        /// </summary>
        public sbyte Mear = 1;//抗震设计
        public float Naf = (float)7.0;//设防烈度
        public sbyte Kd = 2;//周期折减系数
        public sbyte Ner = 1;//场地类别
        public float fHornQuakeMaxValue = (float)0.0;//罕遇地震最大值
        public float fPeriod = (float)0.0;//自振周期
        public float Gss = (float)0.05;//阻尼比
        public sbyte chModeMethod = 1;//自振振型计算方法
        public sbyte numangle = 2;//地震主方向数
        /// <summary>
        /// Eight slots, preset to 0, 90, 45 and 135, then zeros. The array is passed next to
        /// numangle as a ref to element 0.
        /// </summary>
        public float[] angle = new float[] { 0, 90, 45, 135, 0, 0, 0, 0 };//地震主方向
        /// <summary>
        /// Nmode and chMaxNmode are byte (0 to 255), while the other flags are sbyte (-128 to 127).
        /// For example, 200 fits Nmode but cannot be assigned to TwoEq, and the ref calls need
        /// these exact types.
        /// </summary>
        public byte Nmode = 9;//计算振型数
        public sbyte TwoEq = 1;//考虑双向地震作用
        public sbyte Nf = 2;//地震作用特征周期上限
        public sbyte Nw = 2;//风荷载特征周期上限
        public float Tc = (float)0.8;//钢结构阻尼比
        public float Em = (float)1.0;//弹性模量比
        public sbyte littleatticnum = 0;//小塔楼层数
        /// <summary>
        /// Fifteen slots, the longest array in this class. Like the others, only a ref to its first
        /// element goes to the interface.
        /// </summary>
        public short[] littleatticfloorNo = new short[15];//小塔楼层号
        public float Rt1 = (float)1.0;
        public sbyte px = 0;//是否计算偶然偏心
        public sbyte iNumVoLayer = 0;//薄弱层数
        public short[] iVoLayer = new short[10];//竖向薄弱层号
        public sbyte chYield = 0;//楼层屈服强度系数的计算方法
        public sbyte chQuakeLevel = 1;//计算地震作用与验算规范水准
        public sbyte chVertQuake = 0;//垂直地震是否起控制作用
        /// <summary>
        /// Eight values, all preset to 5, passed from element 0 together with the other arrays.
        /// </summary>
        public float[] fMassOffsets = new float[] { 5, 5, 5, 5, 5, 5, 5, 5 };//质量偏心率
        public float fGam = (float)0.0;//按时程分析实际放大系数
        public sbyte chDetailQuake = 0;//小震按时程分析方法计算地震响应
        public float fMaxV0Mag = (float)2.0;//剪重比最大的倍数
        public float fMaxKzColMag = (float)5.0;//按刚度比最小的倍数
        public sbyte chAutoNMode = 0;//是否自动确定计算振型个数
        public float fMassRatio = (float)90.0;//有效质量系数
        public byte chMaxNmode = 100;//当前计算自振模态数

        public sbyte MEar
        {
            get { return Mear; }
            set { Mear = value; }
        }

        public float NAf
        {
            get { return Naf; }
            set { Naf = value; }
        }

        public sbyte KD
        {
            get { return Kd; }
            set { Kd = value; }
        }

        public sbyte NEr
        {
            get { return Ner; }
            set { Ner = value; }
        }

        public float HornQuakeMaxValue
        {
            get { return fHornQuakeMaxValue; }
            set { fHornQuakeMaxValue = value; }
        }

        public float Period
        {
            get { return fPeriod; }
            set { fPeriod = value; }
        }

        public float GSs
        {
            get { return Gss; }
            set { Gss = value; }
        }

        public sbyte ModeMethod
        {
            get { return chModeMethod; }
            set { chModeMethod = value; }
        }

        public sbyte Numangle
        {
            get { return numangle; }
            set { numangle = value; }
        }

        public float[] Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public byte NMode
        {
            get { return Nmode; }
            set { Nmode = value; }
        }

        public sbyte AutoNMode
        {
            get { return chAutoNMode; }
            set { chAutoNMode = value; }
        }

        public float MassRatio
        {
            get { return fMassRatio; }
            set { fMassRatio = value; }
        }

        public byte MaxNMode
        {
            get { return chMaxNmode; }
            set { chMaxNmode = value; }
        }

        public sbyte TWoEq
        {
            get { return TwoEq; }
            set { TwoEq = value; }
        }

        public sbyte NF
        {
            get { return Nf; }
            set { Nf = value; }
        }

        public sbyte NW
        {
            get { return Nw; }
            set { Nw = value; }
        }

        public float TC
        {
            get { return Tc; }
            set { Tc = value; }
        }

        public float EM
        {
            get { return Em; }
            set { Em = value; }
        }

        public sbyte Littleatticnum
        {
            get { return littleatticnum; }
            set { littleatticnum = value; }
        }

        public short[] LittleatticfloorNo
        {
            get { return littleatticfloorNo; }
            set { littleatticfloorNo = value; }
        }

        public float RT1
        {
            get { return Rt1; }
            set { Rt1 = value; }
        }

        public sbyte Px
        {
            get { return px; }
            set { px = value; }
        }

        public sbyte NumVoLayer
        {
            get { return iNumVoLayer; }
            set { iNumVoLayer = value; }
        }

        public short[] VoLayer
        {
            get { return iVoLayer; }
            set { iVoLayer = value; }
        }

        public sbyte Yield
        {
            get { return chYield; }
            set { chYield = value; }
        }

        public sbyte QuakeLevel
        {
            get { return chQuakeLevel; }
            set { chQuakeLevel = value; }
        }

        public sbyte VertQuake
        {
            get { return chVertQuake; }
            set { chVertQuake = value; }
        }

        public float[] MassOffsets
        {
            get { return fMassOffsets; }
            set { fMassOffsets = value; }
        }

        public float Gam
        {
            get { return fGam; }
            set { fGam = value; }
        }

        public sbyte DetailQuake
        {
            get { return chDetailQuake; }
            set { chDetailQuake = value; }
        }

        public float MaxV0Mag
        {
            get { return fMaxV0Mag; }
            set { fMaxV0Mag = value; }
        }

        public float MaxKzColMag
        {
            get { return fMaxKzColMag; }
            set { fMaxKzColMag = value; }
        }

        /// <summary>
        /// Follows the CGen pattern with 33 ref arguments. Four of them are array first elements:
        /// angle, littleatticfloorNo, iVoLayer and fMassOffsets.
        /// </summary>
        public void RevitToRENVEVEL()
        {
            CssCadInterface.SetGsSapQuakeInform(ref this.Mear, ref this.Naf, ref this.Kd, ref this.Ner, ref this.fHornQuakeMaxValue, ref this.fPeriod,
                ref this.Gss, ref this.chModeMethod, ref this.numangle, ref this.angle[0], ref this.Nmode, ref this.TwoEq, ref this.Nf,
                ref this.Nw, ref this.Tc, ref this.Em, ref this.littleatticnum, ref this.littleatticfloorNo[0], ref this.Rt1, ref this.px, ref this.iNumVoLayer,
                ref this.iVoLayer[0], ref this.chYield, ref this.chQuakeLevel, ref this.chVertQuake, ref this.fMassOffsets[0],
                ref this.fGam, ref this.chDetailQuake, ref this.fMaxV0Mag, ref this.fMaxKzColMag, ref this.chAutoNMode, ref this.fMassRatio, ref this.chMaxNmode);
        }

        /// <summary>
        /// Mirrors RevitToRENVEVEL with the same argument order. The native values overwrite every
        /// field, including the array contents.
        /// </summary>
        public void RENVEVELToRevit()
        {
            // GetGsSapQuakeInform receives the same refs in the same order. Reordering or adding a
            // field in one list without the other makes values land in neighbouring fields.
            CssCadInterface.GetGsSapQuakeInform(ref this.Mear, ref this.Naf, ref this.Kd, ref this.Ner, ref this.fHornQuakeMaxValue, ref this.fPeriod,
                ref this.Gss, ref this.chModeMethod, ref this.numangle, ref this.angle[0], ref this.Nmode, ref this.TwoEq, ref this.Nf,
                ref this.Nw, ref this.Tc, ref this.Em, ref this.littleatticnum, ref this.littleatticfloorNo[0], ref this.Rt1, ref this.px, ref this.iNumVoLayer,
                ref this.iVoLayer[0], ref this.chYield, ref this.chQuakeLevel, ref this.chVertQuake, ref this.fMassOffsets[0],
                ref this.fGam, ref this.chDetailQuake, ref this.fMaxV0Mag, ref this.fMaxKzColMag, ref this.chAutoNMode, ref this.fMassRatio, ref this.chMaxNmode);
        }
    }

    //风荷载信息
    public class CWind
    {
        /// <summary>
        /// Wind settings. Every array in this class holds eight floats. Mbwl, MbwlConfort and Sc1
        /// start with one repeated value, while Sc2, Sc3, fT and fbBs start as all zeros.
        /// </summary>
        public sbyte Mwin = 1;//风荷载计算
        public float[] Mbwl = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };//风荷载体型系数
        public float fHeigh = (float)0.0;//某一高度
        public sbyte Srg = 2;//地面粗糙度
        public sbyte Ndss = 1;//风方向数
        /// <summary>
        /// Hf1/Sc1, Hf2/Sc2 and Hf3/Sc3 form three pairs, each a short height with an eight-value
        /// coefficient array. Each pair is passed side by side in the transfer calls.
        /// </summary>
        public short Hf1 = 2;//风荷载变化起始高度
        public float[] Sc1 = new float[] { 1.3f, 1.3f, 1.3f, 1.3f, 1.3f, 1.3f, 1.3f, 1.3f };//第1段风荷载变化系数
        public short Hf2 = 0;//第2段风荷载变化起始高度
        public float[] Sc2 = new float[8];//第2段风荷载变化系数
        public short Hf3 = 0;//第3段风荷载变化起始高度
        public float[] Sc3 = new float[8];//第3段风荷载变化系数
        public float[] fT = new float[8];//自振周期
        public sbyte numangle = 4;
        /// <summary>
        /// Four directions are preset (0, 90, 180, 270) alongside numangle = 4, and the remaining
        /// four slots are zero.
        /// </summary>
        public float[] angle = new float[] { 0, 90, 180, 270, 0, 0, 0, 0 };
        public float Gss = (float)0.05;//阻尼比
        public sbyte chCrossWind = 0;//考虑横风向风振
        public float fSt = (float)0.2;//横风向风振等效风荷载计算系数
        public float[] MbwlConfort = new float[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };//风荷载舒适度体型系数
        public float GssConfort = (float)0.02;//风荷载下结构阻尼比舒适度
        public float fWindMagCoef = (float)1.0;
        public sbyte chStructSectType = 1;//结构截面类型
        public float[] fbBs = new float[8];//体型变化系数
        public sbyte chTortWind = 0;//考虑扭转风振

        public sbyte MWin
        {
            get { return Mwin; }
            set { Mwin = value; }
        }

        public float[] MBwl
        {
            get { return Mbwl; }
            set { Mbwl = value; }
        }

        public float Heigh
        {
            get { return fHeigh; }
            set { fHeigh = value; }
        }

        public sbyte SRg
        {
            get { return Srg; }
            set { Srg = value; }
        }

        public sbyte NDss
        {
            get { return Ndss; }
            set { Ndss = value; }
        }

        public short HF1
        {
            get { return Hf1; }
            set { Hf1 = value; }
        }

        public float[] SC1
        {
            get { return Sc1; }
            set { Sc1 = value; }
        }

        public short HF2
        {
            get { return Hf2; }
            set { Hf2 = value; }
        }

        public float[] SC2
        {
            get { return Sc2; }
            set { Sc2 = value; }
        }

        public short HF3
        {
            get { return Hf3; }
            set { Hf3 = value; }
        }

        public float[] SC3
        {
            get { return Sc3; }
            set { Sc3 = value; }
        }

        public float[] T
        {
            get { return fT; }
            set { fT = value; }
        }

        public sbyte Numangle
        {
            get { return numangle; }
            set { numangle = value; }
        }

        public float[] Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public float GSs
        {
            get { return Gss; }
            set { Gss = value; }
        }

        public sbyte CrossWind
        {
            get { return chCrossWind; }
            set { chCrossWind = value; }
        }

        /// <summary>
        /// This St property wraps fSt and is unrelated to the St field of CGen.
        /// </summary>
        public float St
        {
            get { return fSt; }
            set { fSt = value; }
        }

        public float[] MBwlConfort
        {
            get { return MbwlConfort; }
            set { MbwlConfort = value; }
        }

        public float GSsConfort
        {
            get { return GssConfort; }
            set { GssConfort = value; }
        }

        public float WindMagCoef
        {
            get { return fWindMagCoef; }
            set { fWindMagCoef = value; }
        }

        public sbyte StructSectType
        {
            get { return chStructSectType; }
            set { chStructSectType = value; }
        }

        public float[] bBs
        {
            get { return fbBs; }
            set { fbBs = value; }
        }

        public sbyte TortWind
        {
            get { return chTortWind; }
            set { chTortWind = value; }
        }

        /// <summary>
        /// Passes 23 ref arguments, eight of them array first elements. If any array property has
        /// been given an empty array, this call throws before the interface is reached.
        /// </summary>
        public void RevitToRENVEVEL()
        {
            CssCadInterface.SetGsSapWindInform(ref this.Mwin, ref this.Mbwl[0], ref this.fHeigh, ref this.Srg, ref this.Ndss,
                ref this.Hf1, ref this.Sc1[0], ref this.Hf2, ref this.Sc2[0], ref this.Hf3,
                ref this.Sc3[0], ref this.fT[0], ref this.numangle, ref this.angle[0], ref this.Gss, ref this.chCrossWind, ref this.fSt,
                ref this.MbwlConfort[0], ref this.GssConfort, ref this.fWindMagCoef, ref this.chStructSectType,
                ref this.fbBs[0], ref this.chTortWind);
        }

        /// <summary>
        /// Mirrors RevitToRENVEVEL with the same argument order, overwriting every field and the
        /// contents of every array.
        /// </summary>
        public void RENVEVELToRevit()
        {
            // The refs point at whatever arrays the fields hold at call time. After an array is
            // replaced through a property, the read fills the new array, and a copy of the old
            // array kept elsewhere is not updated.
            CssCadInterface.GetGsSapWindInform(ref this.Mwin, ref this.Mbwl[0], ref this.fHeigh, ref this.Srg, ref this.Ndss,
                ref this.Hf1, ref this.Sc1[0], ref this.Hf2, ref this.Sc2[0], ref this.Hf3,
                ref this.Sc3[0], ref this.fT[0], ref this.numangle, ref this.angle[0], ref this.Gss, ref this.chCrossWind, ref this.fSt,
                ref this.MbwlConfort[0], ref this.GssConfort, ref this.fWindMagCoef, ref this.chStructSectType,
                ref this.fbBs[0], ref this.chTortWind);
        }
    }
}
