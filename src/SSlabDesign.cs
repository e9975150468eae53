/*
 * Holds one slab's design settings and moves them between three places: a property grid, the
 * shared parameters of a Revit element, and the GS side reached through CssCadInterface. Most
 * fields start at a sentinel (-1, -4 or the string "-1") that stands for "same as global" or
 * "automatic", and the grid, the element and GS all exchange that sentinel as it is. Enumerated
 * settings are stored as codes, and parallel label and value arrays convert them to and from the
 * text kept in element parameters. RENVEVELToRevit reads GS into the fields and then writes the
 * element. RevitToRENVEVEL reads the element into the fields and then sends them to GS. All of
 * these methods share the instance fields as their working state, so each call overwrites whatever
 * an earlier call left there.
 */
using System;

using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Slab-specific design record that overrides the base class's clone, property-grid and "is
    /// anything set" hooks. Its public fields are also passed by ref straight into CssCadInterface
    /// calls, so those calls read and write them directly.
    /// </summary>
    public class SSlabDesign : SStructDesignInfo
    {
        // 变量的名称要使用没有修饰的原始名称。使用AddSharedParameter添加GS族参数
        
        // GS族类IrregularFace.cs\SetParamsValues必须同步修改

        // 当调用GsFamilyTools.GsModifyParams时，SetParamsValues方法（在如IrregularFace.cs）使用的定义方式参考如下，本例参考GsNetObjects

        public sbyte m_chDesignType = -4;                                      // 板设计类型  , -4 ...
        /// <summary>
        /// The grid list pairs -1 with "自动判定", 0 with "非屋面" and 1 with "屋面".
        /// </summary>
        public sbyte m_chProof = -1;                                           // 屋面板  , -1 非 0 （非屋面） or 1（屋面）
        /// <summary>
        /// Sent to and read from GS unchanged, so the codes here are the ones in
        /// m_EarthquakeLevelValueArray.
        /// </summary>
        public sbyte m_chEarthquakeLevel = -1;                                 // 抗震等级  ,特一0  一级1  二级2  三级3  四级4  非抗震5
        /// <summary>
        /// Codes follow m_DetailQuakeValueArray, where -1 is the global-information entry.
        /// </summary>
        public sbyte m_chDetailQuake = -1;                                     // 构造抗震等级  ,同总体信息-1 同抗震等级0提高一级1降低一级2
        /// <summary>
        /// Defaults to 1 (刚性板); m_FEMTypeValueArray has no -1 entry, so this setting cannot follow
        /// global information.
        /// </summary>
        public sbyte m_chFEMType = 1;                                          // 板计算单元类型 ,刚性板1 膜单元2 板单元3 壳单元4 三维元5

        /// <summary>
        /// Defaults to 0, the "不考虑" entry of m_DefenceValueArray.
        /// </summary>
        public sbyte m_chDefence = 0;                                          // 人防设计  不考虑 0 非 1 （考虑）
        /// <summary>
        /// The grid offers -1 or 0.7 and otherwise checks that the value lies in [0.5, 1.0].
        /// </summary>
        public float m_fwL = -1;                                               // 活载组合值系数 , 同总体信息-1 或范围[0.5-1.0]
        /// <summary>
        /// The grid offers -1, 1.4 or 1.5 and otherwise checks the range [1, 2].
        /// </summary>
        public float m_frL = -1;                                               // 活荷载分项系数 , 同总体信息-1 或范围[1.0-2.0]
        /// <summary>
        /// The grid offers -1 or 0.5 and otherwise checks the range [0, 1].
        /// </summary>
        public float m_fQuasiLive = -1;                                        // 活载准永久值系数 , 同总体信息-1 或范围[0.0-1.0]
        /// <summary>
        /// Here -1 is labelled "自动判断" in the grid rather than "同总体信息".
        /// </summary>
        public float m_fSsaft = -1;                                            // 重要性系数 自动判断-1 或范围[0.0-2.0]
        /// <summary>
        /// A new instance starts at the -1 "same as global" value.
        /// </summary>
        public float m_fMu = -1; // 弹性地基弹簧系数（膜板与厚板单元使用） >=0  取"同总体信息"或者 >=0 , 缺省=1E-6 ; 当设为0 时, 是软刚性板
        /// <summary>
        /// A short, unlike the sbyte codes; -1 means automatic, and the grid checker otherwise
        /// requires a value of at least 1.
        /// </summary>
        public short m_oConstructOrder = -1;                                   // 施工顺序号 正整数 , -1 自动判断
        /// <summary>
        /// Defaults to 1, the "弹性算法" entry.
        /// </summary>
        public sbyte m_chElasticComp = 1;                                      // 双向板计算方法  ,弹性算法1 塑性算法2
        /// <summary>
        /// The grid shows -1 as "1.8". RevitToRENVEVEL sends 1.8 to GS for any negative value, and
        /// RENVEVELToRevit turns a returned value near 1.8 back into -1.
        /// </summary>
        public float m_fEdgeBottomRatio = -1;                                  // 支座与跨中弯矩比 1.8以下(砼) 变为2.0 (混砖)-1, 1.8(砼) 或 2.0(混砖)
        /// <summary>
        /// Defaults to 1 (双向导荷); the codes run 1 to 5 with no -1 entry.
        /// </summary>
        public sbyte m_chLoadConduct = 1;                                      // 导荷模式  ,双向导荷1 长边导荷2 短边导荷3 面积导荷4 周长导荷5

        /// <summary>
        /// Either -1 or a grade from 15 to 80, all of which fit in an sbyte.
        /// </summary>
        public sbyte m_chConcreteClass = -1;                                   // 混凝土等级,同总体信息-1或等级[15-80]15-80
        /// <summary>
        /// The grid lists -1, 300, 360 and 435, and its checker accepts other values from 0 upward.
        /// </summary>
        public float m_fMainSteel = -1;                                        // 主筋级别或强度(N/mm2),同总体信息-1 或大于0的强度(钢筋级别（2,3或大于0的强度）
        /// <summary>
        /// Same scheme as m_fMainSteel, with 270 added to the list.
        /// </summary>
        public float m_fHoopSteel = -1;                                        // 箍筋和分布筋级别或强度(N/mm2),同总体信息-1 或大于0的强度(钢筋级别（1,2,3或大于0的强度）
        /// <summary>
        /// The grid's list pairs each millimetre label with a value a thousand times smaller, so
        /// "15" stores 0.015.
        /// </summary>
        public float m_fProtectThick = -1;                                     // 保护层厚度(mm),同总体信息 或大于0.0
        /// <summary>
        /// The grid lists -1 and 25 and accepts other values of 0 or more.
        /// </summary>
        public float m_fConcreteRou = -1;                                      // 混凝土容重(kN/m3)  ,同总体信息-1 或大于0.0
        /// <summary>
        /// The grid lists -1 and 1E-5.
        /// </summary>
        public float m_fConcreteThermalDilatation = -1;                        // 混凝土热膨胀系数(1/C),同总体信息-1 或大于0.0 20161114
        /// <summary>
        /// A string sentinel: "-1" is stored when nothing is chosen or GS returns an empty name.
        /// </summary>
        public string m_szMark = "-1";                                         // 钢材牌号 , "-1"默认值 从钢材库中选择 Q235 / Q345 / Q390 / Q420 / Q460
        /// <summary>
        /// The grid lists -1 and 1 and checks the range [0, 1].
        /// </summary>
        public float m_fNetSectionScale = -1;                                  // 钢净截面与毛截面比值（0-1）同总体信息-1
        /// <summary>
        /// The grid lists -1 and 78.
        /// </summary>
        public float m_fSteelRou = -1;                                         // 钢容重(kN/m3),同总体信息-1 或大于0.0
        /// <summary>
        /// The grid lists -1 and 1.2E-5.
        /// </summary>
        public float m_fSteelThermalDilatation = -1;                           // 钢热膨胀系数(1/C),同总体信息-1 或大于0.0 20161114

        /// <summary>
        /// This and the next three masonry fields are exchanged with GS through CssCadInterface and
        /// copied by _Clone. They have no grid entry and no element-parameter read or write in this
        /// class.
        /// </summary>
        public sbyte m_chBrickType = -1;							// 砌体厚板 砌体构件类型，同总体信息-1，1 烧结类,2 蒸压类,3 砼砌,4 多孔类
        public float m_fBrickClass = -1;							// 砌体厚板 砌体等级，（章节规定的等级，，需要查表格8.2.4-1到8.2.4-5得到结果）
        public float m_fMortarClass = -1;							// 砌体厚板 砂浆等级，章节规定的砂浆等级，需要查到表格8.2.4-1到8.2.4-5或表格8.2.4-8确认砂浆等级）
        public float m_fHollowRat = -1;								// 砌体厚板 砌体空心率 烧结类砖 & 块体 & 蒸压类砖、砌块等材料的净截面尺寸与毛截面尺寸的比值，自动-1

        #region 属性

        /// <summary>
        /// Each property below only reads or writes its m_ field. FillPropertyTable refers to them
        /// by name string, so renaming a property also means changing that string.
        /// </summary>
        public sbyte DesignType
        {
            get { return m_chDesignType; }
            set { m_chDesignType = value; }
        }

        public sbyte Proof
        {
            get { return m_chProof; }
            set { m_chProof = value; }
        }

        public sbyte EarthquakeLevel
        {
            get { return m_chEarthquakeLevel; }
            set { m_chEarthquakeLevel = value; }
        }

        public sbyte DetailQuake
        {
            get { return m_chDetailQuake; }
            set { m_chDetailQuake = value; }
        }

        public sbyte FEMType
        {
            get { return m_chFEMType; }
            set { m_chFEMType = value; }
        }

        public sbyte Defence
        {
            get { return m_chDefence; }
            set { m_chDefence = value; }
        }

        public float wL
        {
            get { return m_fwL; }
            set { m_fwL = value; }
        }

        public float rL
        {
            get { return m_frL; }
            set { m_frL = value; }
        }

        public float QuasiLive
        {
            get { return m_fQuasiLive; }
            set { m_fQuasiLive = value; }
        }

        public float Ssaft
        {
            get { return m_fSsaft; }
            set { m_fSsaft = value; }
        }

        public float Mu
        {
            get { return m_fMu; }
            set { m_fMu = value; }
        }

        public short ConstructOrder
        {
            get { return m_oConstructOrder; }
            set { m_oConstructOrder = value; }
        }

        public sbyte ElasticComp
        {
            get { return m_chElasticComp; }
            set { m_chElasticComp = value; }
        }

        public float EdgeBottomRatio
        {
            get { return m_fEdgeBottomRatio; }
            set { m_fEdgeBottomRatio = value; }
        }

        public sbyte LoadConduct
        {
            get { return m_chLoadConduct; }
            set { m_chLoadConduct = value; }
        }

        public sbyte ConcreteClass
        {
            get { return m_chConcreteClass; }
            set { m_chConcreteClass = value; }
        }

        public float MainSteel
        {
            get { return m_fMainSteel; }
            set { m_fMainSteel = value; }
        }

        public float HoopSteel
        {
            get { return m_fHoopSteel; }
            set { m_fHoopSteel = value; }
        }

        public float ProtectThick
        {
            get { return m_fProtectThick; }
            set { m_fProtectThick = value; }
        }

        public float ConcreteRou
        {
            get { return m_fConcreteRou; }
            set { m_fConcreteRou = value; }
        }

        public float ConcreteThermalDilatation
        {
            get { return m_fConcreteThermalDilatation; }
            set { m_fConcreteThermalDilatation = value; }
        }

        public string SMark
        {
            get { return m_szMark; }
            set { m_szMark = value; }
        }

        public float NetSectionScale
        {
            get { return m_fNetSectionScale; }
            set { m_fNetSectionScale = value; }
        }

        public float SteelRou
        {
            get { return m_fSteelRou; }
            set { m_fSteelRou = value; }
        }

        public float SteelThermalDilatation
        {
            get { return m_fSteelThermalDilatation; }
            set { m_fSteelThermalDilatation = value; }
        }

        public sbyte BrickType
        {
            get { return m_chBrickType; }
            set { m_chBrickType = value; }
        }

        public float BrickClass
        {
            get { return m_fBrickClass; }
            set { m_fBrickClass = value; }
        }

        public float MortarClass
        {
            get { return m_fMortarClass; }
            set { m_fMortarClass = value; }
        }

        public float HollowRat
        {
            get { return m_fHollowRat; }
            set { m_fHollowRat = value; }
        }

        #endregion 属性

        #region 共享参数定义及字典索引

        // 总体"板参数"共享参数
        public string[] m_SharedParamsNames = new string[] {
            "板设计类型", "屋面板",
            "抗震等级", "构造抗震等级", "板计算单元类型",
            "人防设计", "活载组合值系数", "活荷载分项系数", "活载准永久值系数", "重要性系数", "施工顺序号",
            "双向板计算方法","支座与跨中弯矩比","弹簧系数",
        };
        // 材料"板参数"共享参数
        public string[] m_cMatSharedParamsNames = new string[] {
            "混凝土等级", "主筋级别或强度(N/mm2)", "箍筋和分布筋级别或强度(N/mm2)", "保护层厚度(mm)",
            "混凝土容重(kN/m3)", "混凝土热膨胀系数(1/C)", "钢材牌号", "钢净截面与毛截面比值(0-1)",
            "钢容重(kN/m3)", "钢热膨胀系数(1/C)",
        };

        // 屋面板
        private string[] m_ProofStringArray = { "自动判定", "非屋面", "屋面" };
        /// <summary>
        /// Each value array pairs by index with the label array above it, so both must keep the
        /// same length and order; for example "屋面" at index 2 maps to 1.
        /// </summary>
        private sbyte[] m_ProofValueArray = { -1, 0, 1 };

        /// <summary>
        /// Seven labels for seven codes; for example "三级" at index 4 maps to 3.
        /// </summary>
        private string[] m_EarthquakeLevelStringArray = { "同总体信息", "特一级", "一级", "二级", "三级", "四级", "非抗震" };
        private sbyte[] m_EarthquakeLevelValueArray = { -1, 0, 1, 2, 3, 4, 5 };

        /// <summary>
        /// Index-paired: "提高一级" at index 2 maps to 1.
        /// </summary>
        private string[] m_DetailQuakeStringArray = { "同总体信息", "同抗震等级", "提高一级", "降低一级" };
        private sbyte[] m_DetailQuakeValueArray = { -1, 0, 1, 2 };

        /// <summary>
        /// Index-paired: "壳单元" at index 3 maps to 4.
        /// </summary>
        private string[] m_FEMTypeStringArray = { "刚性板", "膜单元", "板单元", "壳单元", "三维元" };
        private sbyte[] m_FEMTypeValueArray = { 1, 2, 3, 4, 5 };


        // 人防设计
        private string[] m_DefenceStringArray = { "不考虑", "考虑" };
        private sbyte[] m_DefenceValueArray = { 0, 1 };

        /// <summary>
        /// Index-paired: "塑性算法" maps to 2.
        /// </summary>
        private string[] m_ElasticCompStringArray = { "弹性算法", "塑性算法" };
        private sbyte[] m_ElasticCompValueArray = { 1, 2 };

        /// <summary>
        /// Index-paired: "面积导荷" at index 3 maps to 4.
        /// </summary>
        private string[] m_LoadConductStringArray = { "双向导荷", "长边导荷", "短边导荷", "面积导荷", "周长导荷" };
        private sbyte[] m_LoadConductValueArray = { 1, 2, 3, 4, 5 };

        // 板设计类型
        public static string[] m_DesignTypeStringArray = { "自动判断", "普通板", "悬臂板", "中厚板", "组合板", "预制板", "预应力板",
                                                        "楼梯板", "筏板", "斜板" };
        /// <summary>
        /// Static and shared by every instance. Index 7 pairs "楼梯板" with 67, the code
        /// IsStairSlabInRENVEVEL tests for.
        /// </summary>
        public static sbyte[] m_DesignTypeValueArray = { -4, 61, 62, 63, 64, 65, 66, 67, 68, 69 };

        /// <summary>
        /// Static like the design-type arrays, but this file registers no grid entry or element
        /// parameter for BrickType.
        /// </summary>
        public static string[] m_BrickTypeStringArray = { "同总体信息", "烧结或砼普通", "蒸压", "砼砌", "多孔" };
        public static sbyte[] m_BrickTypeValueArray = { -1, 1, 2, 3, 4 };

        #endregion 共享参数定义及字典索引
        /// <summary>
        /// Leaves every field at its initializer default; _Clone builds on it and then overwrites
        /// each field.
        /// </summary>
        public SSlabDesign() { }

        // 克隆函数
        public override object _Clone()
        {
            // The general, material, masonry and spring fields are all copied.
            SSlabDesign res = new SSlabDesign
            {
                m_chDesignType = m_chDesignType,
                m_chProof = m_chProof,
                m_chEarthquakeLevel = m_chEarthquakeLevel,
                m_chFEMType = m_chFEMType,
                m_fwL = m_fwL,
                m_frL = m_frL,
                m_fQuasiLive = m_fQuasiLive,
                m_fSsaft = m_fSsaft,
                m_oConstructOrder = m_oConstructOrder,
                m_chLoadConduct = m_chLoadConduct,
                m_chDefence = m_chDefence,
                m_chDetailQuake = m_chDetailQuake,
                m_chElasticComp = m_chElasticComp,
                m_fEdgeBottomRatio = m_fEdgeBottomRatio,
                m_fMu = m_fMu,
                m_chConcreteClass = m_chConcreteClass,
                m_fMainSteel = m_fMainSteel,
                m_fHoopSteel = m_fHoopSteel,
                m_fProtectThick = m_fProtectThick,
                m_fConcreteRou = m_fConcreteRou,
                m_fConcreteThermalDilatation = m_fConcreteThermalDilatation,
                m_szMark = m_szMark,
                m_fNetSectionScale = m_fNetSectionScale,
                m_fSteelRou = m_fSteelRou,
                m_fSteelThermalDilatation = m_fSteelThermalDilatation,
                m_chBrickType = m_chBrickType,
                m_fBrickClass = m_fBrickClass,
                m_fMortarClass = m_fMortarClass,
                m_fHollowRat = m_fHollowRat,
                
            };
            // The clone is returned as object, so callers cast it back to SSlabDesign; m_szMark is
            // a string, so the two objects share an immutable value.
            return res;
        }

        // 属性窗口属性字符表，根据修改的数值组织XML字符
        public override void FillPropertyTable(System.Windows.Forms.PropertyGrid grid)
        {
            // The base call runs first, so any entries it adds to the inherited m_propertys come
            // before the slab entries appended below.
            base.FillPropertyTable(grid);
            
            // Each entry joins a property name string, a display label, a drop-down of labels and
            // a checker that maps the chosen label to the value at the same index. The fixed
            // enumerations use converters built with false, while the numeric entries further down
            // use true together with range checkers.
            m_propertys.Add(new CStringProperty(m_propertys, this, "DesignType", false, true, null, 0, "板设计类型", "", new CDropDownListConverter(m_DesignTypeStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_DesignTypeStringArray, m_DesignTypeValueArray, null), null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "Proof", false, true, null, 0, "屋面板", "", new CDropDownListConverter(m_ProofStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_ProofStringArray, m_ProofValueArray, null), null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "EarthquakeLevel", false, true, null, 0, "抗震等级", "", new CDropDownListConverter(m_EarthquakeLevelStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_EarthquakeLevelStringArray, m_EarthquakeLevelValueArray, null), null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "DetailQuake", false, true, null, 0, "构造抗震等级", "", new CDropDownListConverter(m_DetailQuakeStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_DetailQuakeStringArray, m_DetailQuakeValueArray, null), null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "FEMType", false, true, null, 0, "板计算单元类型", "", new CDropDownListConverter(m_FEMTypeStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_FEMTypeStringArray, m_FEMTypeValueArray, null), null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "Defence", false, true, null, 0, "人防设计", "", new CDropDownListConverter(m_DefenceStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_DefenceStringArray, m_DefenceValueArray, null), null));
            // Built with a list and a range: choosing "同总体信息" yields -1 from the list even though
            // -1 lies outside the checked range [0.5, 1.0].
            var tmpWLString = new string[] { "同总体信息", "0.7" };
            var tmpWL = new float[] { -1, 0.7F };
            var tmpWLDropDownListConverter = new CDropDownListConverter(tmpWLString, true);
            var tmpWLMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpWLString, tmpWL, null,
               "活载组合值系数在[0.5,1.0]之间", 0.5f, true, 1.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "wL", false, true, null, 0, "活载组合值系数", "组合值系数范围[0.5,1.0]", tmpWLDropDownListConverter
                                                   , null, tmpWLMaxMinRectTmp, null));

            // Choosing "1.5" yields 1.5F; any other value is checked against [1, 2], with both
            // ends passed as true.
            var tmpRLString = new string[] { "同总体信息", "1.4", "1.5" };
            var tmpRL = new float[] { -1, 1.4F, 1.5F };
            var tmpRLDropDownListConverter = new CDropDownListConverter(tmpRLString, true);
            var tmpRLMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpRLString, tmpRL, null,
               "分项系数在[1,2]之间", 1.0f, true, 2.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "rL", false, true, null, 0, "活荷载分项系数", "分项系数范围[1,2]", tmpRLDropDownListConverter
                                                   , null, tmpRLMaxMinRectTmp, null));

            // Choosing "0.5" yields 0.5F; any other value must lie in [0, 1].
            var tmpQuasiLiveString = new string[] { "同总体信息", "0.5" };
            var tmpQuasiLive = new float[] { -1, 0.5F };
            var tmpQuasiLiveDropDownListConverter = new CDropDownListConverter(tmpQuasiLiveString, true);
            var tmpQuasiLiveMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpQuasiLiveString, tmpQuasiLive, null,
               "准永久值系数系数在[0,1]之间", 0.0f, true, 1.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "QuasiLive", false, true, null, 0, "活载准永久值系数", "准永久值系数范围[0,1]", tmpQuasiLiveDropDownListConverter
                                                   , null, tmpQuasiLiveMaxMinRectTmp, null));

            // The checker message states the range [0, 2]; the listed 0.9, 1.0 and 1.1 all fall
            // inside it.
            var tmpSsaftString = new string[] { "自动判断", "0.9", "1.0", "1.1" };
            var tmpSsaft = new float[] { -1, 0.9F, 1.0F, 1.1F };
            var tmpSsaftDropDownListConverter = new CDropDownListConverter(tmpSsaftString, true);
            var tmpSsaftMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpSsaftString, tmpSsaft, null,
               "重要性系数在[0,2]之间", 0.0f, true, 2.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "Ssaft", false, true, null, 0, "重要性系数", "重要性系数范围[0,2]", tmpSsaftDropDownListConverter
                                                   , null, tmpSsaftMaxMinRectTmp, null));
            // The list offers 0, and the range check runs from 0 to 9000000.
            var tmpMuString = new string[] { "同总体信息", "0" };
            var tmpMu = new float[] { -1, 0F };
            var tmpMuDropDownListConverter = new CDropDownListConverter(tmpMuString, true);
            var tmpMuMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpMuString, tmpMu, null,
               "弹簧系数在[0,9000000]之间", 0.0f, true, 9000000.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "Mu", false, true, null, 0, "弹簧系数", "弹簧系数范围[0,9000000]", tmpMuDropDownListConverter
                                                   , null, tmpMuMaxMinRectTmp, null));

            // Uses an integer checker over shorts with a lower bound of 1 and no upper bound; here
            // the message sits in the third argument slot rather than after a converter.
            var tmpConstructOrderString = new string[] { "自动判断" };
            var tmpConstructOrder = new short[] { -1 };
            var tmpConstructOrderDropDownListConverter = new CDropDownListConverter(tmpConstructOrderString, true);
            var tmpConstructOrderChecker = new MinIntListPropertyValueChecker<short>(tmpConstructOrderString, tmpConstructOrder, "施工顺序号>=1", 
                1, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConstructOrder", false, true, null, 0, "施工顺序号", "施工顺序号>=1", tmpConstructOrderDropDownListConverter
                                                   , null, tmpConstructOrderChecker, null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "ElasticComp", false, true, null, 0, "双向板计算方法", "", new CDropDownListConverter(m_ElasticCompStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_ElasticCompStringArray, m_ElasticCompValueArray, null), null));
            // Labels and values differ: the label "1.8" maps to -1, and "2.0" maps to 2.0,
            // matching the 1.8 translation done when data goes to and from GS.
            var tmpEdgeBottomRatioString = new string[] { "1.8", "2.0" };
            var tmpEdgeBottomRatio = new float[] { -1, 2.0F };
            var tmpEdgeBottomRatioDropDownListConverter = new CDropDownListConverter(tmpEdgeBottomRatioString, true);
            var tmpEdgeBottomRatioMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpEdgeBottomRatioString, tmpEdgeBottomRatio, null,
               "支座与跨中弯矩比在[1,2]之间", 1.0f, true, 2.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "EdgeBottomRatio", false, true, null, 0, "支座与跨中弯矩比", "支座与跨中弯矩比范围[1,2]", tmpEdgeBottomRatioDropDownListConverter
                                                   , null, tmpEdgeBottomRatioMaxMinRectTmp, null));

            m_propertys.Add(new CStringProperty(m_propertys, this, "LoadConduct", false, true, null, 0, "导荷模式", "", new CDropDownListConverter(m_LoadConductStringArray, false)
                                                   , null, new IntListPropertyValueChecker<sbyte>(m_LoadConductStringArray, m_LoadConductValueArray, null), null));

            // 混凝土等级
            var tmpConcreteClassString = new string[] { "同层", "15", "20", "25", "30", "35", "40", "45", "50", "55", "60", "65", "70", "75", "80" };
            // Fifteen labels and fifteen sbyte values; "同层" maps to -1, and other entries are
            // checked as integers in [15, 80].
            var tmpConcreteClass = new sbyte[] { -1, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80 };
            var tmpConcreteClassDropDownListConverter = new CDropDownListConverter(tmpConcreteClassString, true);
            var tmpConcreteClassMaxMinRectTmp = new MaxMinIntListPropertyValueChecker<sbyte>(tmpConcreteClassString, tmpConcreteClass, "混凝土等级为[15,80]之间的整数",
               15, true, 80, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteClass", false, true, null, 0, "混凝土等级", "混凝土等级范围[15,80]", tmpConcreteClassDropDownListConverter
                                                   , null, tmpConcreteClassMaxMinRectTmp, null));

            // 主筋级别或强度(N/mm2)
            var tmpMainSteelString = new string[] { "同总体信息", "300", "360", "435" };
            // Only a lower bound of 0 is checked, so any strength of 0 or more passes besides the
            // listed ones.
            var tmpMainSteel = new float[] { -1, 300, 360, 435 };
            var tmpMainSteelDropDownListConverter = new CDropDownListConverter(tmpMainSteelString, true);
            var tmpMainSteelMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpMainSteelString, tmpMainSteel, null,
               "主筋级别或强度为2,3或者大于0的强度",0,  true,null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "MainSteel", false, true, null, 0, "主筋级别或强度(N/mm2)", "主筋级别或强度可填钢筋级别2,3或者强度", tmpMainSteelDropDownListConverter
                                                   , null, tmpMainSteelMinRectTmp, null));

            // 箍筋和分布筋级别或强度(N/mm2)
            var tmpHoopSteelString = new string[] { "同总体信息", "270", "300", "360", "435" };
            // Same lower-bound check as the main bars, with 270 as an extra listed value.
            var tmpHoopSteel = new float[] { -1, 270, 300, 360, 435 };
            var tmpHoopSteelDropDownListConverter = new CDropDownListConverter(tmpHoopSteelString, true);
            var tmpHoopSteelMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpHoopSteelString, tmpHoopSteel, null,
               "箍筋级别或强度为1,2,3或者大于0的强度", 0, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "HoopSteel", false, true, null, 0, "箍筋和分布筋级别或强度(N/mm2)", "箍筋级别或强度可填钢筋级别1,2,3或者强度", tmpHoopSteelDropDownListConverter
                                                   , null, tmpHoopSteelMinRectTmp, null));

            // Created once and passed only to the cover-thickness checker below, which is the one
            // entry whose list values are scaled against its labels.
            var DoubleConvertFunction = new MtoMMConvertFunction();

            // 保护层厚度(mm)
            var tmpProtectThickString = new string[] { "同总体信息", "15", "20", "25", "30", "35", "40", "45", "50", "55", "60", "65", "70" };
            // Thirteen labels and thirteen values; for example "40" maps to 0.040F.
            var tmpProtectThick = new float[] { -1, 0.015F, 0.020F , 0.025F , 0.030F , 0.035F , 0.040F , 0.045F , 0.050F , 0.055F , 0.060F , 0.065F , 0.070F };
            var tmpProtectThickDropDownListConverter = new CDropDownListConverter(tmpProtectThickString, true);
            // The bound flag here is false, with the message ">0", while the ">=0" entries below
            // pass true.
            var tmpProtectThickMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpProtectThickString, tmpProtectThick, DoubleConvertFunction,
                "保护层厚度>0", 0, false, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "ProtectThick", false, true, null, 0, "保护层厚度(mm)", "保护层厚度>0", tmpProtectThickDropDownListConverter
                                                    , null, tmpProtectThickMinRectTmp, null));

            // 混凝土容重(kN/m3)
            var tmpConcreteRouString = new string[] { "同总体信息", "25" };
            // Choosing "25" stores 25; other entries need to be 0 or more.
            var tmpConcreteRou = new float[] { -1, 25f };
            var tmpConcreteRouDropDownListConverter = new CDropDownListConverter(tmpConcreteRouString, true);
            var tmpConcreteRouMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpConcreteRouString, tmpConcreteRou, null,
               "混凝土容重>=0", 0, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteRou", false, true, null, 0, "混凝土容重(kN/m3)", "混凝土容重>=0", tmpConcreteRouDropDownListConverter
                                                   , null, tmpConcreteRouMinRectTmp, null));

            // 混凝土热膨胀系数(1/C)
            var tmpConcreteThermalDilatationString = new string[] { "同总体信息", "1E-5" };
            // Choosing "1E-5" stores 1E-5F.
            var tmpConcreteThermalDilatation = new float[] { -1, 1E-5F };
            var tmpConcreteThermalDilatationDropDownListConverter = new CDropDownListConverter(tmpConcreteThermalDilatationString, true);
            var tmpConcreteThermalDilatationMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpConcreteThermalDilatationString, tmpConcreteThermalDilatation, null,
               "混凝土热膨胀系数>=0", 0, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteThermalDilatation", false, true, null, 0, "混凝土热膨胀系数(1/C)", "混凝土热膨胀系数>=0", tmpConcreteThermalDilatationDropDownListConverter
                                                   , null, tmpConcreteThermalDilatationMinRectTmp, null));

            // 钢材牌号
            var tmpMarkString = new string[] { "同总体信息", "Q235", "Q345", "Q390", "Q420", "Q460" };
            // A string list: "同总体信息" maps to the sentinel "-1", and each grade label maps to
            // itself.
            var tmpMark = new string[] { "-1", "Q235", "Q345", "Q390", "Q420", "Q460" };
            var tmpMarkDropDownListConverter = new CDropDownListConverter(tmpMarkString, false);
            var tmpMarkChecker = new StringListPropertyValueChecker(tmpMarkString, tmpMark, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "SMark", false, true, null, 0, "钢材牌号", "", tmpMarkDropDownListConverter
                                                    , null, tmpMarkChecker, null));


            // 钢净截面与毛截面比值(0-1)
            var tmpNetSectionScaleString = new string[] { "同总体信息", "1" };
            // Choosing "1" stores 1; other values must lie in [0, 1].
            var tmpNetSectionScale = new float[] { -1, 1 };
            var tmpNetSectionScaleDropDownListConverter = new CDropDownListConverter(tmpNetSectionScaleString, true);
            var tmpNetSectionScaleMaxMinRectTmp = new MaxMinFloatListPropertyValueChecker<float>(tmpNetSectionScaleString, tmpNetSectionScale, null,
               "钢净截面与毛截面比值在[0,1]之间", 0.0f, true, 1.0f, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "NetSectionScale", false, true, null, 0, "钢净截面与毛截面比值(0-1)", "钢净截面与毛截面比值范围[0,1]", tmpNetSectionScaleDropDownListConverter
                                                   , null, tmpNetSectionScaleMaxMinRectTmp, null));

            // 钢容重(kN/m3)
            var tmpSteelRouString = new string[] { "同总体信息", "78" };
            // Choosing "78" stores 78.
            var tmpSteelRou = new float[] { -1, 78f };
            var tmpSteelRouDropDownListConverter = new CDropDownListConverter(tmpSteelRouString, true);
            var tmpSteelRouMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpSteelRouString, tmpSteelRou, null,
               "钢容重>=0", 0, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "SteelRou", false, true, null, 0, "钢容重(kN/m3)", "钢容重>=0", tmpSteelRouDropDownListConverter
                                                   , null, tmpSteelRouMinRectTmp, null));

            // 钢热膨胀系数(1/C)
            var tmpSteelThermalDilatationString = new string[] { "同总体信息", "1.2E-5" };
            // Choosing "1.2E-5" stores 1.2E-5F.
            var tmpSteelThermalDilatation = new float[] { -1, 1.2E-5F };
            var tmpSteelThermalDilatationDropDownListConverter = new CDropDownListConverter(tmpSteelThermalDilatationString, true);
            var tmpSteelThermalDilatationMinRectTmp = new MinFloatListPropertyValueChecker<float>(tmpSteelThermalDilatationString, tmpSteelThermalDilatation, null,
               "钢材热膨胀系数>=0", 0, true, null);
            m_propertys.Add(new CStringProperty(m_propertys, this, "SteelThermalDilatation", false, true, null, 0, "钢热膨胀系数(1/C)", "钢材热膨胀系数>=0", tmpSteelThermalDilatationDropDownListConverter
                                                   , null, tmpSteelThermalDilatationMinRectTmp, null));
            // With a null grid the entries are still added to m_propertys, but nothing is
            // displayed.
            if (grid != null)
            {
                grid.SelectedObject = this.m_propertys;
            }
        }

        // 通过共享参数名称，判断楼板/基础参数是否全部没有填写
        public override bool IsPropertySet(Autodesk.Revit.DB.Element pEle)
        {
            // The general names are tested first and the material names only if none of those is
            // set, so the result is true as soon as either group has a parameter filled in.
            if (TGsGlobal.States.GraphGroup.IsParamSet(pEle, m_SharedParamsNames))
            {
                return true;    // 任何一个设置了
            }
            else
            {
                // These names have to match the literal parameter names in GetParamFromElement and
                // SetParamToElement for this check to see the same parameters.
                return TGsGlobal.States.GraphGroup.IsParamSet(pEle, m_cMatSharedParamsNames);
            }
        }
        

        // 从GS参数族件中获取数值
        public bool GetParamFromElement(Autodesk.Revit.DB.Element pEle)
        {
            // Each enumerated parameter's text is looked up among the label array and replaced by
            // the code at the same index, written through ref into the field.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "板设计类型", m_DesignTypeStringArray, m_DesignTypeValueArray, ref m_chDesignType);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "屋面板", m_ProofStringArray, m_ProofValueArray, ref m_chProof);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "抗震等级", m_EarthquakeLevelStringArray, m_EarthquakeLevelValueArray, ref m_chEarthquakeLevel);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "构造抗震等级", m_DetailQuakeStringArray, m_DetailQuakeValueArray, ref m_chDetailQuake);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "板计算单元类型", m_FEMTypeStringArray, m_FEMTypeValueArray, ref m_chFEMType);

            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "人防设计", m_DefenceStringArray, m_DefenceValueArray, ref m_chDefence);
            // Float parameters go through an overload that takes -1.0f as the default alongside
            // the ref field.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "活载组合值系数", -1.0f, ref m_fwL, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "活荷载分项系数", -1.0f, ref m_frL, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "活载准永久值系数", -1.0f, ref m_fQuasiLive, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "重要性系数", -1.0f, ref m_fSsaft, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "弹簧系数", -1.0f, ref m_fMu, false);
            // Uses the short overload, with (short)-1 as the default.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "施工顺序号", (short)-1, ref m_oConstructOrder);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "双向板计算方法", m_ElasticCompStringArray, m_ElasticCompValueArray, ref m_chElasticComp);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "支座与跨中弯矩比", -1.0f, ref m_fEdgeBottomRatio, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "导荷模式", m_LoadConductStringArray, m_LoadConductValueArray, ref m_chLoadConduct);

            // The concrete grade is read as a plain sbyte number with a -1 default, not through a
            // label list, even though the grid shows it as a list.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "混凝土等级", (sbyte)-1, ref m_chConcreteClass);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "主筋级别或强度(N/mm2)", -1.0f, ref m_fMainSteel, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "箍筋和分布筋级别或强度(N/mm2)", -1.0f, ref m_fHoopSteel, false);
            // Cover thickness is the only float read with true in the last argument, the same
            // entry that has the metre-millimetre converter in the grid.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "保护层厚度(mm)", -1.0f, ref m_fProtectThick, true);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "混凝土容重(kN/m3)", -1.0f, ref m_fConcreteRou, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "混凝土热膨胀系数(1/C)", -1.0f, ref m_fConcreteThermalDilatation, false);
            // The steel grade is read as text, with "-1" as its default.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "钢材牌号", "-1", ref m_szMark);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "钢净截面与毛截面比值(0-1)", -1.0f, ref m_fNetSectionScale, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "钢容重(kN/m3)", -1.0f, ref m_fSteelRou, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, "钢热膨胀系数(1/C)", -1.0f, ref m_fSteelThermalDilatation, false);

            // Returns true whatever the reads above did.
            return true;
        }

        // 设置数值给GS参数族件
        public void SetParamToElement(Autodesk.Revit.DB.Element pEle)
        {
            // Mirrors GetParamFromElement call for call, with the same parameter names, arrays,
            // defaults and flags, so a value written here reads back the same way.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "板设计类型", m_DesignTypeStringArray, m_DesignTypeValueArray, m_chDesignType);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "屋面板", m_ProofStringArray, m_ProofValueArray, m_chProof);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "抗震等级", m_EarthquakeLevelStringArray, m_EarthquakeLevelValueArray, m_chEarthquakeLevel);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "构造抗震等级", m_DetailQuakeStringArray, m_DetailQuakeValueArray, m_chDetailQuake);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "板计算单元类型", m_FEMTypeStringArray, m_FEMTypeValueArray, m_chFEMType);

            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "人防设计", m_DefenceStringArray, m_DefenceValueArray, m_chDefence);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "活载组合值系数", -1.0f, m_fwL, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "活荷载分项系数", -1.0f, m_frL, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "活载准永久值系数", -1.0f, m_fQuasiLive, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "重要性系数", -1.0f, m_fSsaft, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "弹簧系数", -1.0f, m_fMu, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "施工顺序号", (short)-1, m_oConstructOrder);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "双向板计算方法", m_ElasticCompStringArray, m_ElasticCompValueArray, m_chElasticComp);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "支座与跨中弯矩比", -1.0f, m_fEdgeBottomRatio, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "导荷模式", m_LoadConductStringArray, m_LoadConductValueArray, m_chLoadConduct);

            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "混凝土等级", (sbyte)-1, m_chConcreteClass);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "主筋级别或强度(N/mm2)", -1.0f, m_fMainSteel, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "箍筋和分布筋级别或强度(N/mm2)", -1.0f, m_fHoopSteel, false);
            // Passes true, matching the read of the same parameter.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "保护层厚度(mm)", -1.0f, m_fProtectThick, true);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "混凝土容重(kN/m3)", -1.0f, m_fConcreteRou, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "混凝土热膨胀系数(1/C)", -1.0f, m_fConcreteThermalDilatation, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "钢材牌号", "-1", m_szMark);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "钢净截面与毛截面比值(0-1)", -1.0f, m_fNetSectionScale, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "钢容重(kN/m3)", -1.0f, m_fSteelRou, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, "钢热膨胀系数(1/C)", -1.0f, m_fSteelThermalDilatation, false);
        }

        // 从GSCAD填参数
        public void RENVEVELToRevit(int iGJNo,Autodesk.Revit.DB.Element pEle)
        {
            // 获取参数
            sbyte chEarthQuake = -1;
            // The seismic grade and support ratio go into locals first, because each needs
            // handling before it is stored; all the other values land straight in the fields.
            float fEdgeBottomRatio = -1;

            // Receives the grade name from GS as bytes; passing chMark[0] by ref hands the callee
            // the start of this 50-element buffer.
            sbyte[] chMark = new sbyte[50];                 // 钢材牌号 entityname
            // iGJNo picks the GS member. Every field passed here is overwritten in place, so the
            // instance reflects GS even before the element is written.
            CssCadInterface.GetSlabDesign(ref iGJNo, ref m_chDesignType, ref m_chProof, ref chEarthQuake, ref m_chDetailQuake, ref m_chFEMType, ref m_chDefence,
            ref m_fwL, ref m_frL, ref m_fQuasiLive, ref m_fSsaft, ref m_oConstructOrder, ref m_chElasticComp, ref fEdgeBottomRatio, ref m_chLoadConduct, ref m_chConcreteClass,
             ref m_fMainSteel, ref m_fHoopSteel, ref m_fProtectThick, ref m_fConcreteRou, ref m_fConcreteThermalDilatation, ref chMark[0], ref m_fNetSectionScale,
             ref m_fSteelRou, ref m_fSteelThermalDilatation, ref m_chBrickType, ref m_fBrickClass, ref m_fMortarClass, ref m_fHollowRat, ref m_fMu);
            // Turns the received bytes into a .NET string.
            m_szMark = TGsGlobal.ConertANSIDataToUnicodeString(chMark);
            // A null or empty result falls back to the "-1" sentinel, so an unnamed grade reads as
            // "same as global".
            if (m_szMark == null || m_szMark.Length <= 0)
            {
                m_szMark = "-1";
            }
            // 转地震等级: GS uses the drop-down list's codes, -1 同总体信息 and 5 非抗震, as for
            // walls and columns.
            m_chEarthquakeLevel = chEarthQuake;
            // A ratio within 0.01 of 1.8 is stored as -1, so the default reads back as "follow
            // global settings" rather than as an explicit 1.8. RevitToRENVEVEL reverses this by
            // sending 1.8 for any negative value, so the two directions round-trip.
            if(Math.Abs(fEdgeBottomRatio-1.8f)<0.01f)
            {
                // For example, GS returning 1.805 stores -1, while 2.0 is kept.
                m_fEdgeBottomRatio = -1;
            }
            else
            {
                m_fEdgeBottomRatio = fEdgeBottomRatio;
            }
            // Writes the refreshed fields to the element, so its shared parameters match GS after
            // this call.
            SetParamToElement(pEle);
        }


        // 从GSCAD判断是否为楼梯板
        public bool IsStairSlabInRENVEVEL(int iGJNo)
        {
            // 获取参数
            sbyte chEarthQuake = -1;
            // Same locals and call as RENVEVELToRevit, but their results are dropped here.
            float fEdgeBottomRatio = -1;

            // Needed only to satisfy the call signature; the grade returned into it is never
            // converted.
            sbyte[] chMark = new sbyte[50];                 // 钢材牌号 entityname
            // Overwrites the instance's fields from GS as a side effect. m_chEarthquakeLevel,
            // m_fEdgeBottomRatio and m_szMark are left as they were, and nothing is written to any
            // element.
            CssCadInterface.GetSlabDesign(ref iGJNo, ref m_chDesignType, ref m_chProof, ref chEarthQuake, ref m_chDetailQuake, ref m_chFEMType, ref m_chDefence,
            ref m_fwL, ref m_frL, ref m_fQuasiLive, ref m_fSsaft, ref m_oConstructOrder, ref m_chElasticComp, ref fEdgeBottomRatio, 
            ref m_chLoadConduct, ref m_chConcreteClass, ref m_fMainSteel, ref m_fHoopSteel, ref m_fProtectThick, ref m_fConcreteRou, ref m_fConcreteThermalDilatation,
            ref chMark[0], ref m_fNetSectionScale,ref m_fSteelRou, ref m_fSteelThermalDilatation, 
            ref m_chBrickType, ref m_fBrickClass, ref m_fMortarClass, ref m_fHollowRat, ref m_fMu);

            // 楼梯板
            if(m_chDesignType==67)
            {
                // 67 is the stair-slab code in m_DesignTypeValueArray; every other design type
                // returns false.
                return true;
            }
            return false;
        }

        // 启用参数过滤器时，需要这个函数
        public void RevitToRENVEVEL(Autodesk.Revit.DB.Element pEle)
        {
            // 传参数给GS。GS数值要求不填写默认值，06板要求必须填默认值
            if (pEle != null)
            {
                // With an element, the fields are first refreshed from its parameters; with null,
                // the values already in the fields are sent as they are.
                GetParamFromElement(pEle);
            }
            // The seismic grade goes out unchanged, as RENVEVELToRevit reads it: -1 同总体信息, 5 非抗震.
            sbyte chEarthQuake = m_chEarthquakeLevel;

            // For example, -1 becomes 1.8 and 2.0 is sent as 2.0; an explicit 1.8 is also sent as
            // 1.8 and comes back as -1 from RENVEVELToRevit.
            float fEdgeBottomRatio;
            if (m_fEdgeBottomRatio<0)
            {
                fEdgeBottomRatio = 1.8f;
            }
            else
            {
                fEdgeBottomRatio = m_fEdgeBottomRatio;
            }

            // The string sentinel "-1" is converted like any grade name, so GS receives it as
            // text.
            sbyte[] chMark = TGsGlobal.ConvertUnicodeStringToANSIData(m_szMark);
            // Unlike GetSlabDesign, this call takes no member number. The fields go by ref, so the
            // callee can also write back into them.
            CssCadInterface.SetSlabDesign(ref m_chDesignType, ref m_chProof, ref chEarthQuake, ref m_chDetailQuake, ref m_chFEMType,
                ref m_chDefence, ref m_fwL, ref m_frL, ref m_fQuasiLive, ref m_fSsaft, ref m_oConstructOrder, ref m_chElasticComp, ref fEdgeBottomRatio, ref m_chLoadConduct, ref m_chConcreteClass,
                ref m_fMainSteel, ref m_fHoopSteel, ref m_fProtectThick, ref m_fConcreteRou, ref m_fConcreteThermalDilatation, ref chMark[0], ref m_fNetSectionScale,
                ref m_fSteelRou, ref m_fSteelThermalDilatation, ref m_chBrickType, 
                ref m_fBrickClass, ref m_fMortarClass, ref m_fHollowRat, ref m_fMu);
        }
    };
}
