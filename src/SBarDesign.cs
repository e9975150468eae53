/*
 * Holds the design parameters of beams and columns and moves them between three places: the GS
 * data read through CssCadInterface, the parameters stored on Revit elements through TGraphGroup,
 * and a property grid for editing. SBarDesign keeps the fields shared by both bar kinds and reads
 * and writes them by fixed index into m_CommonParamsNames and SWallDesign.m_cMatSharedParamsNames.
 * The kind-specific fields are left to GetDesignParam and SetDesignParam in SBeamDesign and
 * SColDesign. RENVEVELToRevit fills the fields from GS data and then writes them to the element,
 * and GetParamFromElement reads them back. Most numeric fields start at -1, which is also the
 * default passed to each read and write.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 杆件(梁、柱)设计参数的公共部分: 抗震、荷载系数、端部约束、刚域和材料参数
    /// </summary>
    public abstract class SBarDesign : SStructDesignInfo
    {
        /// <summary>
        /// Starts at -1 here; the beam and column constructors replace it with their own automatic
        /// design type.
        /// </summary>
        public sbyte m_chDesignType = -1;  //设计类型
        public sbyte m_chEarthquakeLevel = -1;
        public sbyte m_chDetailQuake = -1;
        /// <summary>
        /// m_chFEMType is copied and filled from GS data, but it has no name in m_CommonParamsNames
        /// or in either DesignParamsNames array, so no element parameter is read into it or written
        /// from it.
        /// </summary>
        public sbyte m_chFEMType = 0;
        public sbyte m_chDefence = 0;
        /// <summary>
        /// m_fwL, m_frL, m_fQuasiLive and m_fSsaft are stored under 活载组合值系数, 活荷载分项系数, 活载准永久值系数 and
        /// 重要性系数, which are indices 3 to 6 of m_CommonParamsNames.
        /// </summary>
        public float m_fwL = -1;
        public float m_frL = -1;
        public float m_fQuasiLive = -1;
        public float m_fSsaft = -1;
        /// <summary>
        /// Construction order. In the property grid, -1 shows as 自动判断, and any other accepted value
        /// must be at least 1.
        /// </summary>
        public short m_oConstructOrder = -1;
        /// <summary>
        /// Rigid zone lengths at end 1 and end 2, stored under indices 8 and 9 of
        /// m_CommonParamsNames.
        /// </summary>
        public float m_fRigidLen1 = -1;
        public float m_fRigidLen2 = -1;
        /// <summary>
        /// Spring coefficient, stored under 弹簧系数; its default is 0 rather than -1 in both the read
        /// and the write.
        /// </summary>
        public float m_fMu = 0;
        // 两端六个自由度的连接: 1-刚接, 0-铰接
        public float[] m_fCondition1 = new float[] { 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// Indices 0 to 5 run X, Y, Z translation and then X, Y, Z rotation, matching the order of
        /// the six 1端 and six 2端 names in m_CommonParamsNames.
        /// </summary>
        public float[] m_fCondition2 = new float[] { 1, 1, 1, 1, 1, 1 };
        //材料参数
        public sbyte m_chConcreteClass = -1;
        /// <summary>
        /// Together with m_chConcreteClass, the material fields through m_fHollowRat follow the
        /// order of SWallDesign.m_cMatSharedParamsNames, from index 0 to 13.
        /// </summary>
        public float m_fMainSteel = -1;
        public float m_fHoopSteel = -1;
        public float m_fProtectThick = -1;
        public float m_fConcreteRou = -1;
        public float m_fConcreteThermalDilatation = -1;
        /// <summary>
        /// Steel grade text. A missing or empty grade is kept as the string "-1", the same default
        /// used when reading and writing index 6 of the material names.
        /// </summary>
        public string m_szMark = "-1";
        public float m_fNetSectionScale = -1;
        public float m_fSteelRou = -1;
        public float m_fSteelThermalDilatation = -1;
        public sbyte m_chBrickType = -1;
        public float m_fBrickClass = -1;
        public float m_fMortarClass = -1;
        public float m_fHollowRat = -1;

        public sbyte DesignType { get { return m_chDesignType; } set { m_chDesignType = value; } }
        public sbyte EarthquakeLevel { get { return m_chEarthquakeLevel; } set { m_chEarthquakeLevel = value; } }
        public sbyte DetailQuake { get { return m_chDetailQuake; } set { m_chDetailQuake = value; } }
        public sbyte Defence { get { return m_chDefence; } set { m_chDefence = value; } }
        public sbyte ConcreteClass { get { return m_chConcreteClass; } set { m_chConcreteClass = value; } }
        public short ConstructOrder { get { return m_oConstructOrder; } set { m_oConstructOrder = value; } }

        /// <summary>
        /// Paired by position: 刚接 maps to 1 and 铰接 to 0, and this pairing is used for every
        /// end-constraint entry.
        /// </summary>
        static public string[] m_CondStringArray = new string[] { "刚接", "铰接" };
        static public float[] m_CondValueArray = new float[] { 1, 0 };
        /// <summary>
        /// Paired by position: 非人防 is 0 and 人防 is 1.
        /// </summary>
        static public string[] m_DefenceStringArray = new string[] { "非人防", "人防" };
        static public sbyte[] m_DefenceValueArray = new sbyte[] { 0, 1 };
        // 共有参数名: 抗震等级起, 顺序固定, 由GetCommonParam/SetCommonParam按下标取用
        static string[] m_CommonParamsNames = new string[] {
            "抗震等级", "构造抗震等级", "人防设计", "活载组合值系数", "活荷载分项系数", "活载准永久值系数",
            "重要性系数", "施工顺序号", "1端刚域长度", "2端刚域长度", "弹簧系数",
            "1端约束(X轴平动)", "1端约束(Y轴平动)", "1端约束(Z轴平动)", "1端约束(X轴转动)", "1端约束(Y轴转动)", "1端约束(Z轴转动)",
            "2端约束(X轴平动)", "2端约束(Y轴平动)", "2端约束(Z轴平动)", "2端约束(X轴转动)", "2端约束(Y轴转动)", "2端约束(Z轴转动)" };

        /// <summary>
        /// Names of the kind-specific parameters. Each subclass returns its own static array, and
        /// its GetDesignParam and SetDesignParam address those names by index.
        /// </summary>
        protected abstract string[] DesignParamsNames { get; }

        /// <summary>
        /// Copies only the shared fields. The two constraint arrays are cloned, so the copy and the
        /// source do not share array instances; the other fields are values or strings.
        /// </summary>
        protected void CopyTo(SBarDesign cDes)
        {
            cDes.m_chDesignType = m_chDesignType; cDes.m_chEarthquakeLevel = m_chEarthquakeLevel;
            cDes.m_chDetailQuake = m_chDetailQuake; cDes.m_chFEMType = m_chFEMType; cDes.m_chDefence = m_chDefence;
            cDes.m_fwL = m_fwL; cDes.m_frL = m_frL; cDes.m_fQuasiLive = m_fQuasiLive; cDes.m_fSsaft = m_fSsaft;
            cDes.m_oConstructOrder = m_oConstructOrder; cDes.m_fRigidLen1 = m_fRigidLen1; cDes.m_fRigidLen2 = m_fRigidLen2;
            cDes.m_fMu = m_fMu;
            cDes.m_fCondition1 = (float[])m_fCondition1.Clone();
            cDes.m_fCondition2 = (float[])m_fCondition2.Clone();
            cDes.m_chConcreteClass = m_chConcreteClass; cDes.m_fMainSteel = m_fMainSteel; cDes.m_fHoopSteel = m_fHoopSteel;
            cDes.m_fProtectThick = m_fProtectThick; cDes.m_fConcreteRou = m_fConcreteRou;
            cDes.m_fConcreteThermalDilatation = m_fConcreteThermalDilatation; cDes.m_szMark = m_szMark;
            cDes.m_fNetSectionScale = m_fNetSectionScale; cDes.m_fSteelRou = m_fSteelRou;
            cDes.m_fSteelThermalDilatation = m_fSteelThermalDilatation; cDes.m_chBrickType = m_chBrickType;
            cDes.m_fBrickClass = m_fBrickClass; cDes.m_fMortarClass = m_fMortarClass; cDes.m_fHollowRat = m_fHollowRat;
        }

        /// <summary>
        /// Returns true as soon as any name in the design set, the common set or the material set
        /// is reported as set on the element; a null element gives false.
        /// </summary>
        public override bool IsPropertySet(Element pEle)
        {
            if (pEle == null)
            {
                return false;
            }
            return TGsGlobal.States.GraphGroup.IsParamSet(pEle, DesignParamsNames)
                || TGsGlobal.States.GraphGroup.IsParamSet(pEle, m_CommonParamsNames)
                || TGsGlobal.States.GraphGroup.IsParamSet(pEle, SWallDesign.m_cMatSharedParamsNames);
        }

        /// <summary>
        /// Fills this object from the element, first the kind-specific parameters and then the
        /// common and material ones. Returns false only for a null element and true otherwise,
        /// whatever was found.
        /// </summary>
        public bool GetParamFromElement(Element pEle)
        {
            if (pEle == null)
            {
                return false;
            }
            GetDesignParam(pEle, TGsGlobal.States.GraphGroup, DesignParamsNames);
            GetCommonParam(pEle);
            return true;
        }

        /// <summary>
        /// Writes in the same order that GetParamFromElement reads; a null element is ignored
        /// without error.
        /// </summary>
        public void SetParamToElement(Element pEle)
        {
            if (pEle == null)
            {
                return;
            }
            SetDesignParam(pEle, TGsGlobal.States.GraphGroup, DesignParamsNames);
            SetCommonParam(pEle);
        }

        // 钢材牌号(读自GS数据, 空为"-1")与全部参数写到构件
        protected void SetParamToElement(sbyte[] chSteelMark, Element pEle)
        {
            // The GS buffer holds the grade as ANSI-encoded bytes.
            m_szMark = TGsGlobal.ConertANSIDataToUnicodeString(chSteelMark);
            // Null or empty text is replaced by "-1", the default for index 6 of the material
            // names, before everything is written.
            if (m_szMark == null || m_szMark.Length <= 0)
            {
                m_szMark = "-1";
            }
            SetParamToElement(pEle);
        }

        // 设计参数(DesignParamsNames按下标)的读写
        protected abstract void GetDesignParam(Element pEle, TGraphGroup gg, string[] s);
        protected abstract void SetDesignParam(Element pEle, TGraphGroup gg, string[] s);

        // 从构件读取公共参数与材料参数
        protected void GetCommonParam(Element pEle)
        {
            // Reads follow the fixed index order of m_CommonParamsNames; reordering that array
            // without changing these indices would bind fields to the wrong parameters.
            TGraphGroup gg = TGsGlobal.States.GraphGroup;
            string[] s = m_CommonParamsNames;
            // List-type parameters are translated through paired string and value arrays; for
            // example, 人防 becomes 1 in m_chDefence.
            gg.GetValueFromString(pEle, s[0], SWallDesign.m_EarthquakeLevelStringArray, SWallDesign.m_EarthquakeLevelValueArray, ref m_chEarthquakeLevel);
            gg.GetValueFromString(pEle, s[1], SWallDesign.m_DetailQuakeStringArray, SWallDesign.m_DetailQuakeValueArray, ref m_chDetailQuake);
            gg.GetValueFromString(pEle, s[2], m_DefenceStringArray, m_DefenceValueArray, ref m_chDefence);
            // Each numeric read passes the field's unset default. The final flag is true only for
            // the two rigid lengths and the cover thickness, and false for the coefficients.
            gg.GetValueFromString(pEle, s[3], -1.0f, ref m_fwL, false);
            gg.GetValueFromString(pEle, s[4], -1.0f, ref m_frL, false);
            gg.GetValueFromString(pEle, s[5], -1.0f, ref m_fQuasiLive, false);
            gg.GetValueFromString(pEle, s[6], -1.0f, ref m_fSsaft, false);
            gg.GetValueFromString(pEle, s[7], (short)-1, ref m_oConstructOrder);
            gg.GetValueFromString(pEle, s[8], -1.0f, ref m_fRigidLen1, true);
            gg.GetValueFromString(pEle, s[9], -1.0f, ref m_fRigidLen2, true);
            gg.GetValueFromString(pEle, s[10], 0.0f, ref m_fMu, false);
            // For i = 3 this reads s[14] 1端约束(X轴转动) into m_fCondition1[3] and s[20] 2端约束(X轴转动)
            // into m_fCondition2[3].
            for (int i = 0; i < 6; i++)
            {
                gg.GetValueFromString(pEle, s[11 + i], m_CondStringArray, m_CondValueArray, ref m_fCondition1[i], 0.5);
                gg.GetValueFromString(pEle, s[17 + i], m_CondStringArray, m_CondValueArray, ref m_fCondition2[i], 0.5);
            }
            // Material parameter names come from SWallDesign.m_cMatSharedParamsNames, so bars
            // store materials under the names of that shared array.
            string[] m = SWallDesign.m_cMatSharedParamsNames;
            gg.GetValueFromString(pEle, m[0], (sbyte)-1, ref m_chConcreteClass);
            gg.GetValueFromString(pEle, m[1], -1.0f, ref m_fMainSteel, false);
            gg.GetValueFromString(pEle, m[2], -1.0f, ref m_fHoopSteel, false);
            gg.GetValueFromString(pEle, m[3], -1.0f, ref m_fProtectThick, true);
            gg.GetValueFromString(pEle, m[4], -1.0f, ref m_fConcreteRou, false);
            gg.GetValueFromString(pEle, m[5], -1.0f, ref m_fConcreteThermalDilatation, false);
            // The steel grade is read as plain text, with "-1" as the default.
            gg.GetValueFromString(pEle, m[6], "-1", ref m_szMark);
            gg.GetValueFromString(pEle, m[7], -1.0f, ref m_fNetSectionScale, false);
            gg.GetValueFromString(pEle, m[8], -1.0f, ref m_fSteelRou, false);
            gg.GetValueFromString(pEle, m[9], -1.0f, ref m_fSteelThermalDilatation, false);
            gg.GetValueFromString(pEle, m[10], SWallDesign.m_BrickTypeStringArray, SWallDesign.m_BrickTypeValueArray, ref m_chBrickType);
            gg.GetValueFromString(pEle, m[11], -1.0f, ref m_fBrickClass, false);
            gg.GetValueFromString(pEle, m[12], -1.0f, ref m_fMortarClass, false);
            gg.GetValueFromString(pEle, m[13], -1.0f, ref m_fHollowRat, false);
        }

        // 公共参数与材料参数写到构件
        protected void SetCommonParam(Element pEle)
        {
            // Mirrors GetCommonParam with the same names, indices, defaults and flags, so a value
            // written here reads back into the same field.
            TGraphGroup gg = TGsGlobal.States.GraphGroup;
            string[] s = m_CommonParamsNames;
            gg.SetValueToString(pEle, s[0], SWallDesign.m_EarthquakeLevelStringArray, SWallDesign.m_EarthquakeLevelValueArray, m_chEarthquakeLevel);
            gg.SetValueToString(pEle, s[1], SWallDesign.m_DetailQuakeStringArray, SWallDesign.m_DetailQuakeValueArray, m_chDetailQuake);
            gg.SetValueToString(pEle, s[2], m_DefenceStringArray, m_DefenceValueArray, m_chDefence);
            gg.SetValueToString(pEle, s[3], -1.0f, m_fwL, false);
            gg.SetValueToString(pEle, s[4], -1.0f, m_frL, false);
            gg.SetValueToString(pEle, s[5], -1.0f, m_fQuasiLive, false);
            gg.SetValueToString(pEle, s[6], -1.0f, m_fSsaft, false);
            gg.SetValueToString(pEle, s[7], (short)-1, m_oConstructOrder);
            gg.SetValueToString(pEle, s[8], -1.0f, m_fRigidLen1, true);
            gg.SetValueToString(pEle, s[9], -1.0f, m_fRigidLen2, true);
            gg.SetValueToString(pEle, s[10], 0.0f, m_fMu, false);
            // Writes the twelve end constraints, six per end, using the same 11 + i and 17 + i
            // offsets as the read.
            for (int i = 0; i < 6; i++)
            {
                gg.SetValueToString(pEle, s[11 + i], m_CondStringArray, m_CondValueArray, m_fCondition1[i], 0.5);
                gg.SetValueToString(pEle, s[17 + i], m_CondStringArray, m_CondValueArray, m_fCondition2[i], 0.5);
            }
            string[] m = SWallDesign.m_cMatSharedParamsNames;
            gg.SetValueToString(pEle, m[0], (sbyte)-1, m_chConcreteClass);
            gg.SetValueToString(pEle, m[1], -1.0f, m_fMainSteel, false);
            gg.SetValueToString(pEle, m[2], -1.0f, m_fHoopSteel, false);
            gg.SetValueToString(pEle, m[3], -1.0f, m_fProtectThick, true);
            gg.SetValueToString(pEle, m[4], -1.0f, m_fConcreteRou, false);
            gg.SetValueToString(pEle, m[5], -1.0f, m_fConcreteThermalDilatation, false);
            gg.SetValueToString(pEle, m[6], "-1", m_szMark);
            gg.SetValueToString(pEle, m[7], -1.0f, m_fNetSectionScale, false);
            gg.SetValueToString(pEle, m[8], -1.0f, m_fSteelRou, false);
            gg.SetValueToString(pEle, m[9], -1.0f, m_fSteelThermalDilatation, false);
            gg.SetValueToString(pEle, m[10], SWallDesign.m_BrickTypeStringArray, SWallDesign.m_BrickTypeValueArray, m_chBrickType);
            gg.SetValueToString(pEle, m[11], -1.0f, m_fBrickClass, false);
            gg.SetValueToString(pEle, m[12], -1.0f, m_fMortarClass, false);
            gg.SetValueToString(pEle, m[13], -1.0f, m_fHollowRat, false);
        }

        /// <summary>
        /// Adds one drop-down row to m_propertys. sName names the property to bind, and the value
        /// checker receives szStrings and chValues paired by position.
        /// </summary>
        protected void AddListProperty(string sName, string sTitle, string[] szStrings, sbyte[] chValues)
        {
            m_propertys.Add(new CStringProperty(m_propertys, this, sName, false, true, null, 0, sTitle, "",
                new CDropDownListConverter(szStrings, false), null, new IntListPropertyValueChecker<sbyte>(szStrings, chValues)));
        }

        // 设计类型、抗震、人防、施工顺序号和混凝土等级的属性表
        protected void FillCommonProperty(PropertyGrid grid, string sDesignTitle, string[] szDesignStrings, sbyte[] chDesignValues)
        {
            // The base rows are added first, so the bar rows follow them in m_propertys.
            base.FillPropertyTable(grid);
            // Every name passed in these rows matches a public property declared here or in a
            // subclass, such as DesignType, EarthquakeLevel or XBL.
            AddListProperty("DesignType", sDesignTitle, szDesignStrings, chDesignValues);
            AddListProperty("EarthquakeLevel", "抗震等级", SWallDesign.m_EarthquakeLevelStringArray, SWallDesign.m_EarthquakeLevelValueArray);
            AddListProperty("DetailQuake", "构造抗震等级", SWallDesign.m_DetailQuakeStringArray, SWallDesign.m_DetailQuakeValueArray);
            AddListProperty("Defence", "人防设计", m_DefenceStringArray, m_DefenceValueArray);
            // Construction order offers 自动判断 for -1; otherwise the checker takes an integer of at
            // least 1, as its hint text says.
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConstructOrder", false, true, null, 0, "施工顺序号", "施工顺序号>=1",
                new CDropDownListConverter(new string[] { "自动判断" }, true), null,
                new MinIntListPropertyValueChecker<short>(new string[] { "自动判断" }, new short[] { (short)-1 }, "施工顺序号>=1", 1, true)));
            // Concrete grade options pair by index: 同层 is -1, and the others go from 15 to 80 in
            // steps of 5. The checker range is 15 to 80.
            string[] p10Strvalue = { "同层", "15", "20", "25", "30", "35", "40", "45", "50", "55", "60", "65", "70", "75", "80" };
            sbyte[] p10Intvalue = { -1, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80 };
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteClass", false, true, null, 0, "混凝土等级", "混凝土等级范围[15,80]",
                new CDropDownListConverter(p10Strvalue, true), null,
                new MaxMinIntListPropertyValueChecker<sbyte>(p10Strvalue, p10Intvalue, "混凝土等级为[15,80]之间的整数", 15, true, 80, true)));
        }
    }

    /// <summary>
    /// 梁设计参数
    /// </summary>
    public class SBeamDesign : SBarDesign
    {
        /// <summary>
        /// Coupling beam flag per m_XBLValueArray: -1 for 自动判断, 1 for 连梁, 0 for 非连梁.
        /// </summary>
        public sbyte m_chXBL = -1;           //连梁
        public sbyte m_chSupportBeam = 0;    //框支梁
        public sbyte m_chSecondClass = -1;   //次梁级别
        /// <summary>
        /// The float fields from m_fEqMag to m_fArcLen follow indices 4 to 11 of
        /// m_SharedParamsNames.
        /// </summary>
        public float m_fEqMag = -1;
        public float m_fStiffDiscount = -1;
        public float m_fStiffMag = -1;
        public float m_fMomentMag = -1;
        public float m_fTortDiscount = -1;
        public float m_fMomentMod = -1;
        public float m_fDownFillWall = -1;
        public float m_fArcLen = -1;
        public sbyte m_chDensityType = -1;
        public sbyte m_chHornSplitNum = -1;

        public SBeamDesign()
        {
            // The beam type starts as the automatic constant instead of the base class's -1.
            m_chDesignType = TGraphConstants.DT_BEAM_AUTO;
        }
        /// <summary>
        /// Strings and values are paired by index; for example, 次梁 stores 2 and 楼梯梁 stores 8.
        /// </summary>
        static public string[] m_DesignTypeStringArray = new string[] { "自动判断", "框架梁", "次梁", "L梁", "墙梁", "深梁", "井字梁", "斜梁", "楼梯梁" };
        static public sbyte[] m_DesignTypeValueArray = new sbyte[] { -1, 1, 2, 3, 4, 5, 6, 7, 8 };
        static public string[] m_XBLStringArray = new string[] { "自动判断", "连梁", "非连梁" };
        static public sbyte[] m_XBLValueArray = new sbyte[] { -1, 1, 0 };
        static public string[] m_SupportBeamStringArray = new string[] { "非框支梁", "框支梁" };
        static public sbyte[] m_SupportBeamValueArray = new sbyte[] { 0, 1 };
        /// <summary>
        /// The index order is fixed. GetDesignParam and SetDesignParam address each name by
        /// position, 0 to 13, so this array and those methods must change together.
        /// </summary>
        public static string[] m_SharedParamsNames = new string[] {
            "梁设计类型", "连梁", "框支梁", "次梁级别", "地震力放大系数", "连梁刚度折减系数", "刚度放大系数",
            "梁端负弯矩调幅系数", "扭矩折减系数", "跨中弯矩放大系数", "下部填充墙厚度", "起拱长度", "箍筋加密类型", "水平分段数" };
        protected override string[] DesignParamsNames { get { return m_SharedParamsNames; } }

        public sbyte XBL { get { return m_chXBL; } set { m_chXBL = value; } }
        public sbyte SupportBeam { get { return m_chSupportBeam; } set { m_chSupportBeam = value; } }

        /// <summary>
        /// A fresh SBeamDesign receives the shared fields through CopyTo and then the beam fields;
        /// the design type set by its constructor is overwritten by the copy.
        /// </summary>
        public override object _Clone()
        {
            SBeamDesign cDes = new SBeamDesign();
            CopyTo(cDes);
            cDes.m_chXBL = m_chXBL; cDes.m_chSupportBeam = m_chSupportBeam; cDes.m_chSecondClass = m_chSecondClass;
            cDes.m_fEqMag = m_fEqMag; cDes.m_fStiffDiscount = m_fStiffDiscount; cDes.m_fStiffMag = m_fStiffMag;
            cDes.m_fMomentMag = m_fMomentMag; cDes.m_fTortDiscount = m_fTortDiscount; cDes.m_fMomentMod = m_fMomentMod;
            cDes.m_fDownFillWall = m_fDownFillWall; cDes.m_fArcLen = m_fArcLen;
            cDes.m_chDensityType = m_chDensityType; cDes.m_chHornSplitNum = m_chHornSplitNum;
            return cDes;
        }

        /// <summary>
        /// Only the design type, the common list rows, XBL and SupportBeam get rows here. The rows
        /// are built even when grid is null; a null grid only skips the binding.
        /// </summary>
        public override void FillPropertyTable(PropertyGrid grid)
        {
            FillCommonProperty(grid, "梁设计类型", m_DesignTypeStringArray, m_DesignTypeValueArray);
            AddListProperty("XBL", "连梁", m_XBLStringArray, m_XBLValueArray);
            AddListProperty("SupportBeam", "框支梁", m_SupportBeamStringArray, m_SupportBeamValueArray);
            if (grid != null)
            {
                grid.SelectedObject = m_propertys;
            }
        }

        /// <summary>
        /// Each index of s maps to one field; for example, s[10] 下部填充墙厚度 fills m_fDownFillWall and
        /// s[13] 水平分段数 fills m_chHornSplitNum.
        /// </summary>
        protected override void GetDesignParam(Element pEle, TGraphGroup gg, string[] s)
        {
            gg.GetValueFromString(pEle, s[0], m_DesignTypeStringArray, m_DesignTypeValueArray, ref m_chDesignType);
            gg.GetValueFromString(pEle, s[1], m_XBLStringArray, m_XBLValueArray, ref m_chXBL);
            gg.GetValueFromString(pEle, s[2], m_SupportBeamStringArray, m_SupportBeamValueArray, ref m_chSupportBeam);
            gg.GetValueFromString(pEle, s[3], (sbyte)-1, ref m_chSecondClass);
            gg.GetValueFromString(pEle, s[4], -1.0f, ref m_fEqMag, false);
            gg.GetValueFromString(pEle, s[5], -1.0f, ref m_fStiffDiscount, false);
            gg.GetValueFromString(pEle, s[6], -1.0f, ref m_fStiffMag, false);
            gg.GetValueFromString(pEle, s[7], -1.0f, ref m_fMomentMag, false);
            gg.GetValueFromString(pEle, s[8], -1.0f, ref m_fTortDiscount, false);
            gg.GetValueFromString(pEle, s[9], -1.0f, ref m_fMomentMod, false);
            // The final flag is true only for the two length fields, fill wall thickness and arch
            // length.
            gg.GetValueFromString(pEle, s[10], -1.0f, ref m_fDownFillWall, true);
            gg.GetValueFromString(pEle, s[11], -1.0f, ref m_fArcLen, true);
            gg.GetValueFromString(pEle, s[12], (sbyte)-1, ref m_chDensityType);
            gg.GetValueFromString(pEle, s[13], (sbyte)-1, ref m_chHornSplitNum);
        }

        /// <summary>
        /// Writes the same fourteen names, with the same defaults and flags, as GetDesignParam.
        /// </summary>
        protected override void SetDesignParam(Element pEle, TGraphGroup gg, string[] s)
        {
            gg.SetValueToString(pEle, s[0], m_DesignTypeStringArray, m_DesignTypeValueArray, m_chDesignType);
            gg.SetValueToString(pEle, s[1], m_XBLStringArray, m_XBLValueArray, m_chXBL);
            gg.SetValueToString(pEle, s[2], m_SupportBeamStringArray, m_SupportBeamValueArray, m_chSupportBeam);
            gg.SetValueToString(pEle, s[3], (sbyte)-1, m_chSecondClass);
            gg.SetValueToString(pEle, s[4], -1.0f, m_fEqMag, false);
            gg.SetValueToString(pEle, s[5], -1.0f, m_fStiffDiscount, false);
            gg.SetValueToString(pEle, s[6], -1.0f, m_fStiffMag, false);
            gg.SetValueToString(pEle, s[7], -1.0f, m_fMomentMag, false);
            gg.SetValueToString(pEle, s[8], -1.0f, m_fTortDiscount, false);
            gg.SetValueToString(pEle, s[9], -1.0f, m_fMomentMod, false);
            gg.SetValueToString(pEle, s[10], -1.0f, m_fDownFillWall, true);
            gg.SetValueToString(pEle, s[11], -1.0f, m_fArcLen, true);
            gg.SetValueToString(pEle, s[12], (sbyte)-1, m_chDensityType);
            gg.SetValueToString(pEle, s[13], (sbyte)-1, m_chHornSplitNum);
        }

        // 读取GS数据写到构件
        public void RENVEVELToRevit(int iGJNo, Element pEle)
        {
            // A 50-byte buffer receives the steel grade as ANSI bytes; SetParamToElement converts
            // it and defaults it to "-1".
            sbyte[] chSteelMark = new sbyte[50];
            // The call fills the shared and beam fields in place; for each array and for the
            // buffer, the first element is passed by reference. iGJNo is a local copy, so the
            // caller's number is unchanged.
            CssCadInterface.GetBeamDesign(ref iGJNo, ref m_chDesignType, ref m_chXBL, ref m_chSupportBeam, ref m_chSecondClass,
                ref m_chEarthquakeLevel, ref m_chDetailQuake, ref m_chFEMType, ref m_chDefence, ref m_fEqMag, ref m_fStiffDiscount,
                ref m_fStiffMag, ref m_fMomentMag, ref m_fTortDiscount, ref m_fMomentMod, ref m_fwL, ref m_frL, ref m_fQuasiLive,
                ref m_fSsaft, ref m_fDownFillWall, ref m_fArcLen, ref m_chDensityType, ref m_chHornSplitNum,
                ref m_fCondition1[0], ref m_fCondition2[0], ref m_oConstructOrder, ref m_fRigidLen1, ref m_fRigidLen2,
                ref m_chConcreteClass, ref m_fMainSteel, ref m_fHoopSteel, ref m_fProtectThick, ref m_fConcreteRou,
                ref m_fConcreteThermalDilatation, ref chSteelMark[0], ref m_fNetSectionScale, ref m_fSteelRou,
                ref m_fSteelThermalDilatation, ref m_chBrickType, ref m_fBrickClass, ref m_fMortarClass, ref m_fHollowRat, ref m_fMu);
            // All fields, both beam and common, are then written to the element.
            SetParamToElement(chSteelMark, pEle);
        }
    }

    /// <summary>
    /// 柱设计参数
    /// </summary>
    public class SColDesign : SBarDesign
    {
        /// <summary>
        /// Supporting column flag: 0 for 非框支柱, 1 for 框支柱.
        /// </summary>
        public sbyte m_chSupportCol = 0;     //框支柱
        public sbyte m_chColPos = -1;        //角柱、边柱、中柱
        public float m_fBCompCoef = -1;      //B向计算长度系数
        public float m_fHCompCoef = -1;
        public float m_fBLength = -1;        //B向计算长度
        public float m_fHLength = -1;
        /// <summary>
        /// Lower-node constraint per degree of freedom, translated through
        /// SWallDesign.m_DownCondStringArray; each entry is -1 until read.
        /// </summary>
        public sbyte[] m_chDownCond = new sbyte[] { -1, -1, -1, -1, -1, -1 };
        /// <summary>
        /// Lower-node displacements start at 0, which matches the default used in the read and the
        /// write.
        /// </summary>
        public float[] m_fDownDisp = new float[6];

        public SColDesign()
        {
            // The column type starts as the automatic constant.
            m_chDesignType = TGraphConstants.DT_COL_AUTO;
        }
        static public string[] m_DesignTypeStringArray = new string[] { "自动判断", "框架柱", "斜柱", "墙端柱", "普通柱", "斜支撑", "偏心支撑",
            "上弦杆", "下弦杆", "腹杆", "楼梯斜柱", "无梯板楼梯斜柱", "预埋螺栓", "桩" };
        /// <summary>
        /// Unlike the beam list, 自动判断 maps to -2 here; the named column types are 21 to 33.
        /// </summary>
        static public sbyte[] m_DesignTypeValueArray = new sbyte[] { -2, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33 };
        static public string[] m_SupportColStringArray = new string[] { "非框支柱", "框支柱" };
        static public sbyte[] m_SupportColValueArray = new sbyte[] { 0, 1 };
        static public string[] m_ColPosStringArray = new string[] { "自动判断", "角柱", "边柱", "中柱" };
        static public sbyte[] m_ColPosValueArray = new sbyte[] { -1, 1, 2, 3 };
        /// <summary>
        /// Positions 7 to 12 are the six lower constraints and 13 to 18 the six lower
        /// displacements, each in X, Y, Z translation then rotation order.
        /// </summary>
        public static string[] m_SharedParamsNames = new string[] {
            "柱设计类型", "框支柱", "柱位置", "B向计算长度系数", "H向计算长度系数", "B向计算长度", "H向计算长度",
            "下端节点约束(X轴平动)", "下端节点约束(Y轴平动)", "下端节点约束(Z轴平动)",
            "下端节点约束(X轴转动)", "下端节点约束(Y轴转动)", "下端节点约束(Z轴转动)",
            "下端节点位移(X轴平动)", "下端节点位移(Y轴平动)", "下端节点位移(Z轴平动)",
            "下端节点位移(X轴转动)", "下端节点位移(Y轴转动)", "下端节点位移(Z轴转动)" };
        protected override string[] DesignParamsNames { get { return m_SharedParamsNames; } }

        public sbyte SupportCol { get { return m_chSupportCol; } set { m_chSupportCol = value; } }
        public sbyte ColPos { get { return m_chColPos; } set { m_chColPos = value; } }

        /// <summary>
        /// Both lower-node arrays are cloned here and the end constraints are cloned in CopyTo, so
        /// the clone owns separate arrays.
        /// </summary>
        public override object _Clone()
        {
            SColDesign cDes = new SColDesign();
            CopyTo(cDes);
            cDes.m_chSupportCol = m_chSupportCol; cDes.m_chColPos = m_chColPos;
            cDes.m_fBCompCoef = m_fBCompCoef; cDes.m_fHCompCoef = m_fHCompCoef;
            cDes.m_fBLength = m_fBLength; cDes.m_fHLength = m_fHLength;
            cDes.m_chDownCond = (sbyte[])m_chDownCond.Clone();
            cDes.m_fDownDisp = (float[])m_fDownDisp.Clone();
            return cDes;
        }

        /// <summary>
        /// Rows cover the design type, the common rows, SupportCol and ColPos; the lengths,
        /// coefficients and lower-node values get no row here.
        /// </summary>
        public override void FillPropertyTable(PropertyGrid grid)
        {
            FillCommonProperty(grid, "柱设计类型", m_DesignTypeStringArray, m_DesignTypeValueArray);
            AddListProperty("SupportCol", "框支柱", m_SupportColStringArray, m_SupportColValueArray);
            AddListProperty("ColPos", "柱位置", m_ColPosStringArray, m_ColPosValueArray);
            if (grid != null)
            {
                grid.SelectedObject = m_propertys;
            }
        }

        protected override void GetDesignParam(Element pEle, TGraphGroup gg, string[] s)
        {
            gg.GetValueFromString(pEle, s[0], m_DesignTypeStringArray, m_DesignTypeValueArray, ref m_chDesignType);
            gg.GetValueFromString(pEle, s[1], m_SupportColStringArray, m_SupportColValueArray, ref m_chSupportCol);
            gg.GetValueFromString(pEle, s[2], m_ColPosStringArray, m_ColPosValueArray, ref m_chColPos);
            gg.GetValueFromString(pEle, s[3], -1.0f, ref m_fBCompCoef, false);
            gg.GetValueFromString(pEle, s[4], -1.0f, ref m_fHCompCoef, false);
            gg.GetValueFromString(pEle, s[5], -1.0f, ref m_fBLength, true);
            gg.GetValueFromString(pEle, s[6], -1.0f, ref m_fHLength, true);
            // For i = 2 this reads s[9] 下端节点约束(Z轴平动) into m_chDownCond[2] and s[15] 下端节点位移(Z轴平动)
            // into m_fDownDisp[2].
            for (int i = 0; i < 6; i++)
            {
                gg.GetValueFromString(pEle, s[7 + i], SWallDesign.m_DownCondStringArray, SWallDesign.m_DownCondValueArray, ref m_chDownCond[i]);
                // The flag i < 3 is true for the three translations and false for the three
                // rotations.
                gg.GetValueFromString(pEle, s[13 + i], 0.0f, ref m_fDownDisp[i], i < 3);
            }
        }

        protected override void SetDesignParam(Element pEle, TGraphGroup gg, string[] s)
        {
            gg.SetValueToString(pEle, s[0], m_DesignTypeStringArray, m_DesignTypeValueArray, m_chDesignType);
            gg.SetValueToString(pEle, s[1], m_SupportColStringArray, m_SupportColValueArray, m_chSupportCol);
            gg.SetValueToString(pEle, s[2], m_ColPosStringArray, m_ColPosValueArray, m_chColPos);
            gg.SetValueToString(pEle, s[3], -1.0f, m_fBCompCoef, false);
            gg.SetValueToString(pEle, s[4], -1.0f, m_fHCompCoef, false);
            gg.SetValueToString(pEle, s[5], -1.0f, m_fBLength, true);
            gg.SetValueToString(pEle, s[6], -1.0f, m_fHLength, true);
            // Uses the same offsets and flags as the read loop.
            for (int i = 0; i < 6; i++)
            {
                gg.SetValueToString(pEle, s[7 + i], SWallDesign.m_DownCondStringArray, SWallDesign.m_DownCondValueArray, m_chDownCond[i]);
                gg.SetValueToString(pEle, s[13 + i], 0.0f, m_fDownDisp[i], i < 3);
            }
        }

        // 读取GS数据写到构件
        public void RENVEVELToRevit(int iGJNo, Element pEle)
        {
            // The same 50-byte steel grade buffer as in the beam version.
            sbyte[] chSteelMark = new sbyte[50];
            // Fills the column and shared fields from GS data for the given member; the argument
            // order differs from GetBeamDesign.
            CssCadInterface.GetColDesign(ref iGJNo, ref m_chDesignType, ref m_chSupportCol, ref m_chColPos, ref m_chEarthquakeLevel,
                ref m_chDetailQuake, ref m_chFEMType, ref m_chDefence, ref m_fBCompCoef, ref m_fHCompCoef, ref m_fBLength, ref m_fHLength,
                ref m_fwL, ref m_frL, ref m_fQuasiLive, ref m_fSsaft, ref m_fCondition1[0], ref m_fCondition2[0], ref m_oConstructOrder,
                ref m_fRigidLen1, ref m_fRigidLen2, ref m_chDownCond[0], ref m_fDownDisp[0],
                ref m_chConcreteClass, ref m_fMainSteel, ref m_fHoopSteel, ref m_fProtectThick, ref m_fConcreteRou,
                ref m_fConcreteThermalDilatation, ref chSteelMark[0], ref m_fNetSectionScale, ref m_fSteelRou,
                ref m_fSteelThermalDilatation, ref m_chBrickType, ref m_fBrickClass, ref m_fMortarClass, ref m_fHollowRat, ref m_fMu);
            // Writes everything, column fields and shared ones, to the element.
            SetParamToElement(chSteelMark, pEle);
        }
    }
}
