/*
 * Holds the design and material settings of one structural wall and moves them between four
 * places: its public fields, the element's named parameters, a property grid and CssCadInterface.
 * Values are stored as sbyte codes, floats, one short and one text mark, and each field has a
 * property that the grid binds to by name. GetParamFromElement and SetParamToElement read and
 * write the same fields through two name lists, matching names to fields by array index.
 * RENVEVELToRevit fills the fields from the CAD interface and then writes them to the element.
 * RevitToRENVEVEL reads the element first and then sends the values back out. Many fields use -1
 * to mean an inherited or automatic choice.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Drawing.Design;

namespace PrivoNia
{
    /// <summary>
    /// Derives from SStructDesignInfo and overrides its _Clone, FillPropertyTable and
    /// IsPropertySet. The m_propertys list used to build the grid and the base FillPropertyTable
    /// both come from that base type.
    /// </summary>
    public class SWallDesign :SStructDesignInfo
    {
        /// <summary>
        /// The default -3 is the first value of m_DesignTypeValueArray, which pairs with the "自动判断"
        /// label, so a new object starts on the automatic design type.
        /// </summary>
        public sbyte m_chDesignType = -3;  //设计模型类型
        /// <summary>
        /// Holds a code from m_WallPosValueArray: -1 pairs with "自动判断", and 1 and 2 are the two
        /// explicit choices. A value outside that array has no label in the grid list.
        /// </summary>
        public sbyte m_chWallPos = -1;
        /// <summary>
        /// Only 0 and 1 appear in m_SupportWallValueArray. The default 0 pairs with "非框支墙", so this
        /// field starts on an explicit choice rather than on a -1 sentinel.
        /// </summary>
        public sbyte m_chSupportWall = 0;
        /// <summary>
        /// -1 pairs with "自动判断" in m_DownToEarthValueArray, and 1 and 2 are the explicit choices,
        /// in the same pattern as m_chWallPos.
        /// </summary>
        public sbyte m_chDownToEarth = -1;
        /// <summary>
        /// Uses the codes of m_ShortWallValueArray: -1 for "自动判断", then 1 and 2 for the two wall
        /// kinds.
        /// </summary>
        public sbyte m_chShortWall = -1;
        /// <summary>
        /// -1 pairs with "同总体信息". Codes 0 to 5 follow the labels of m_EarthquakeLevelStringArray in
        /// order, from "特一级" to "非抗震".
        /// </summary>
        public sbyte m_chEarthquakeLevel = -1;
        /// <summary>
        /// -1 pairs with "同总体信息" in m_DetailQuakeValueArray, and 0 to 2 are the other three labels
        /// in order.
        /// </summary>
        public sbyte m_chDetailQuake = -1;
        /// <summary>
        /// Codes come from m_FEMTypeValueArray, which holds 1 and 4. The default 1 is the first
        /// choice, "壳单元". Store only those two codes, because the codes are not label positions.
        /// </summary>
        public sbyte m_chFEMType = 1;
        /// <summary>
        /// The default 0 pairs with "不考虑" in m_DefenceValueArray, and 1 pairs with "考虑".
        /// </summary>
        public sbyte m_chDefence = 0;
        /// <summary>
        /// The float settings from here to m_fVertAv start at -1. Each grid list pairs that value
        /// with its "同总体信息" or "自动判断" entry, and the value lies below the numeric range that the
        /// grid checkers allow for typed input.
        /// </summary>
        public float m_fwL = -1;
        public float m_frL = -1;
        public float m_fQuasiLive = -1;
        public float m_fSsaft = -1;
        public float m_fVertAv = -1;
        /// <summary>
        /// Starts at 0, the value of the grid's explicit "0" entry, while the grid and
        /// GetParamFromElement pair -1 with "同总体信息".
        /// </summary>
        public float m_fMu = 0;
        /// <summary>
        /// A short so that it can hold construction order numbers beyond the sbyte range. -1 pairs
        /// with "自动判断", and typed numbers must be at least 1.
        /// </summary>
        public short m_oConstructOrder = -1;
        /// <summary>
        /// Six lower-node restraint codes in axis order: X, Y and Z translation, then X, Y and Z
        /// rotation. They match DownCond0 to DownCond5 and names 15 to 20 of m_SharedParamsNames.
        /// Every slot starts at -1, the "自动判定" code.
        /// </summary>
        public sbyte[] m_chDownCond = new sbyte[] { -1, -1, -1, -1, -1, -1 };
        /// <summary>
        /// Six lower-node displacements in the same axis order. Slots 0 to 2 hold translations in
        /// metres: the grid entry "100" stores 0.1. Slots 3 to 5 hold angles in degrees: the entry
        /// "5" stores 5.0. All slots start at 0.
        /// </summary>
        public float[] m_fDownDisp = new float[6];
        public sbyte m_chPlasticHinge = 1;
        /// <summary>
        /// Two connection objects. _Clone replaces both with the results of SGsConnect.Clone rather
        /// than copying the references.
        /// </summary>
        public SGsConnect m_cGsConnect1 = new SGsConnect();
        public SGsConnect m_cGsConnect2 = new SGsConnect();

        /// <summary>
        /// Each property here only gets or sets its backing field. FillPropertyTable names these
        /// properties by string, for example "DesignType", so renaming one means changing that
        /// string as well.
        /// </summary>
        public sbyte DesignType                // 设计模型类型
        {
            get { return this.m_chDesignType; }
            set { this.m_chDesignType = value; }
        }
        public sbyte WallPos                // 加强部位
        {
            get { return this.m_chWallPos; }
            set { this.m_chWallPos = value; }
        }
        public sbyte SupportWall
        {
            get { return this.m_chSupportWall; }
            set { this.m_chSupportWall = value; }
        }
        public sbyte DownToEarth
        {
            get { return this.m_chDownToEarth; }
            set { this.m_chDownToEarth = value; }
        }
        public sbyte ShortWall
        {
            get { return this.m_chShortWall; }
            set { this.m_chShortWall = value; }
        }
        public sbyte EarthquakeLevel
        {
            get { return this.m_chEarthquakeLevel; }
            set { this.m_chEarthquakeLevel = value; }
        }
        public sbyte DetailQuake
        {
            get { return this.m_chDetailQuake; }
            set { this.m_chDetailQuake = value; }
        }
        /// <summary>
        /// The value set here should be one of the two codes in m_FEMTypeValueArray, 1 or 4, for
        /// the grid to show a matching label.
        /// </summary>
        public sbyte FEMType                // 墙计算单元类型
        {
            get { return this.m_chFEMType; }
            set { this.m_chFEMType = value; }
        }
        public sbyte Defence                // 人防设计
        {
            get { return this.m_chDefence; }
            set { this.m_chDefence = value; }
        }
        public float wL                  // 活载组合值系数
        {
            get { return this.m_fwL; }
            set { this.m_fwL = value; }
        }
        public float rL                  // 活载分项系数
        {
            get { return this.m_frL; }
            set { this.m_frL = value; }
        }
        public float QuasiLive                  // 活载准永久值系数
        {
            get { return this.m_fQuasiLive; }
            set { this.m_fQuasiLive = value; }
        }
        public float Ssaft                // 重要性系数
        {
            get { return this.m_fSsaft; }
            set { this.m_fSsaft = value; }
        }
        public float VertAv              // 竖向分布筋配筋率
        {
            get { return this.m_fVertAv; }
            set { this.m_fVertAv = value; }
        }
        public float Mu                  // 弹簧系数
        {
            get { return this.m_fMu; }
            set { this.m_fMu = value; }
        }
        /// <summary>
        /// Exposes the short backing field unchanged. Its grid checker only has a lower bound, so
        /// typed values can run up to the short range.
        /// </summary>
        public short ConstructOrder    // 施工顺序号
        {
            get { return this.m_oConstructOrder; }
            set { this.m_oConstructOrder = value; }
        }
        /// <summary>
        /// DownCond0 to DownCond5 each read or write one slot of m_chDownCond in place. The setters
        /// change the existing array and never replace it.
        /// </summary>
        public sbyte DownCond0               // X轴平动
        {
            get { return this.m_chDownCond[0]; }
            set { this.m_chDownCond[0] = value; }
        }
        public sbyte DownCond1               // Y轴平动
        {
            get { return this.m_chDownCond[1]; }
            set { this.m_chDownCond[1] = value; }
        }
        public sbyte DownCond2               // Z轴平动
        {
            get { return this.m_chDownCond[2]; }
            set { this.m_chDownCond[2] = value; }
        }
        public sbyte DownCond3               // X轴转动
        {
            get { return this.m_chDownCond[3]; }
            set { this.m_chDownCond[3] = value; }
        }
        public sbyte DownCond4               // Y轴转动
        {
            get { return this.m_chDownCond[4]; }
            set { this.m_chDownCond[4] = value; }
        }
        public sbyte DownCond5               // Z轴转动
        {
            get { return this.m_chDownCond[5]; }
            set { this.m_chDownCond[5] = value; }
        }
        /// <summary>
        /// DownDisp0 to DownDisp2 carry metres and DownDisp3 to DownDisp5 carry degrees. Each
        /// writes one slot of m_fDownDisp in place.
        /// </summary>
        public float DownDisp0               // X轴平动
        {
            get { return this.m_fDownDisp[0]; }
            set { this.m_fDownDisp[0] = value; }
        }
        public float DownDisp1               // Y轴平动
        {
            get { return this.m_fDownDisp[1]; }
            set { this.m_fDownDisp[1] = value; }
        }
        public float DownDisp2               // Z轴平动
        {
            get { return this.m_fDownDisp[2]; }
            set { this.m_fDownDisp[2] = value; }
        }
        public float DownDisp3               // X轴转动
        {
            get { return this.m_fDownDisp[3]; }
            set { this.m_fDownDisp[3] = value; }
        }
        public float DownDisp4               // Y轴转动
        {
            get { return this.m_fDownDisp[4]; }
            set { this.m_fDownDisp[4] = value; }
        }
        public float DownDisp5               // Z轴转动
        {
            get { return this.m_fDownDisp[5]; }
            set { this.m_fDownDisp[5] = value; }
        }
        /// <summary>
        /// All state comes from the field initializers, which run before this empty body. A new
        /// object therefore starts on the defaults and sentinels listed above.
        /// </summary>
        public SWallDesign()
        {



        }
        /// <summary>
        /// Builds a new SWallDesign and copies the design fields, the material fields and the
        /// connections one by one. A field added to the class must also be added here, or clones
        /// keep that field's initializer value instead. The text mark is shared by reference, and
        /// strings cannot be changed in place.
        /// </summary>
        public override object _Clone()
        {
            SWallDesign cDes = new SWallDesign();
            cDes.m_chDesignType = this.m_chDesignType;
            cDes.m_chWallPos = this.m_chWallPos;
            cDes.m_chSupportWall = this.m_chSupportWall;
            cDes.m_chDownToEarth = this.m_chDownToEarth;
            cDes.m_chShortWall = this.m_chShortWall;
            cDes.m_chEarthquakeLevel = this.m_chEarthquakeLevel;
            cDes.m_chFEMType = this.m_chFEMType;
            cDes.m_fwL = this.m_fwL;
            cDes.m_frL = this.m_frL;
            cDes.m_fQuasiLive = this.m_fQuasiLive;
            cDes.m_fSsaft = this.m_fSsaft;
            cDes.m_oConstructOrder = this.m_oConstructOrder;
            // The bound 6 matches the length of both m_chDownCond and m_fDownDisp. Slots are
            // copied into the new object's own arrays, so later edits to a clone's slots leave the
            // source unchanged.
            for (int i = 0; i < 6; i++)
            {
                cDes.m_chDownCond[i] = this.m_chDownCond[i];
                cDes.m_fDownDisp[i] = this.m_fDownDisp[i];
            }
            cDes.m_chPlasticHinge = this.m_chPlasticHinge;
            cDes.m_chDefence = this.m_chDefence;
            cDes.m_chDetailQuake = this.m_chDetailQuake;
            cDes.m_fVertAv = this.m_fVertAv;
            cDes.m_fMu = this.m_fMu;
            cDes.m_chConcreteClass = this.m_chConcreteClass;
            cDes.m_fMainSteel = this.m_fMainSteel;
            cDes.m_fHoopSteel = this.m_fHoopSteel;
            cDes.m_fProtectThick = this.m_fProtectThick;
            cDes.m_fConcreteRou = this.m_fConcreteRou;
            cDes.m_fConcreteThermalDilatation = this.m_fConcreteThermalDilatation;
            cDes.m_szMark = this.m_szMark;
            cDes.m_fNetSectionScale = this.m_fNetSectionScale;
            cDes.m_fSteelRou = this.m_fSteelRou;
            cDes.m_fSteelThermalDilatation = this.m_fSteelThermalDilatation;
            cDes.m_chBrickType = this.m_chBrickType;
            cDes.m_fBrickClass = this.m_fBrickClass;
            cDes.m_fMortarClass = this.m_fMortarClass;
            cDes.m_fHollowRat = this.m_fHollowRat;
            // The connection objects are replaced by their Clone results, which are cast back to
            // SGsConnect.
            cDes.m_cGsConnect1 = (SGsConnect)this.m_cGsConnect1.Clone();
            cDes.m_cGsConnect2 = (SGsConnect)this.m_cGsConnect2.Clone();
            return cDes;
        }
        /// <summary>
        /// Parameter names are used by position. Entries 0 to 8 are the coded choices, 9 to 13 are
        /// float factors, 14 is the construction order, 15 to 20 are restraints, 21 to 26 are
        /// displacements and 27 is the spring factor. Mu sits last at index 27, although its grid
        /// row follows VertAv. Append new names at the end, or shift every index used in
        /// GetParamFromElement and SetParamToElement to match.
        /// </summary>
        public static string[] m_SharedParamsNames = new string[]{
            "墙设计类型",
            "加强部位",
            "框支墙",
            "落地",
            "一般和短墙",
            "抗震等级",
            "构造抗震等级",
            "墙计算单元类型",
            "人防设计",
            "活载组合值系数",
            "活荷载分项系数",
            "活载准永久值系数",
            "重要性系数",
            "竖向分布筋配筋率" ,
            "施工顺序号" ,
            "下端节点约束(X轴平动)",
            "下端节点约束(Y轴平动)",
            "下端节点约束(Z轴平动)",
            "下端节点约束(X轴转动)",
            "下端节点约束(Y轴转动)",
            "下端节点约束(Z轴转动)",
            "下端节点位移(X轴平动)",
            "下端节点位移(Y轴平动)",
            "下端节点位移(Z轴平动)",
            "下端节点位移(X轴转动)",
            "下端节点位移(Y轴转动)",
            "下端节点位移(Z轴转动)",
            "弹簧系数"};

        //材料参数
        public sbyte m_chConcreteClass = -1;     //混凝土等级
        /// <summary>
        /// The material fields below start at -1, or "-1" for the mark. Each grid list pairs that
        /// value with its "同总体信息" entry; concrete grade pairs -1 with "同层" instead.
        /// </summary>
        public float m_fMainSteel = -1;    //主筋级别或强度
        public float m_fHoopSteel = -1;    //箍筋和分布筋级别或强度
        /// <summary>
        /// Stored in metres: the grid entry "15" stores 0.015, and the grid shows and checks the
        /// value through a metre-to-millimetre conversion.
        /// </summary>
        public float m_fProtectThick = -1;    //保护层厚度
        public float m_fConcreteRou = -1;    //混凝土容重
        public float m_fConcreteThermalDilatation = -1;    //混凝土热膨胀系数
        /// <summary>
        /// Kept as text. "-1" is the value paired with "同总体信息", and it is also what RENVEVELToRevit
        /// stores when the CAD buffer converts to a null or empty string.
        /// </summary>
        public string m_szMark = "-1";    //钢材牌号
        /// <summary>
        /// The grid limits typed values to 0 through 1, both ends included.
        /// </summary>
        public float m_fNetSectionScale = -1;   //钢净截面与毛截面比值
        public float m_fSteelRou = -1;   //钢容重
        public float m_fSteelThermalDilatation = -1;   //钢热膨胀系数
        public sbyte m_chBrickType = -1; //砌块类型
        public float m_fBrickClass = -1;     //砌块强度等级
        public float m_fMortarClass = -1;    //砂浆强度等级
        /// <summary>
        /// The grid checks this value against 0 inclusive and 1 exclusive through the percentage
        /// conversion, while its message states [0,100)%.
        /// </summary>
        public float m_fHollowRat = -1;      //砌块孔洞率
        public sbyte ConcreteClass               //混凝土等级
        {
            get { return this.m_chConcreteClass; }
            set { this.m_chConcreteClass = value; }
        }
        public float MainSteel               //主筋级别或强度
        {   
            get { return this.m_fMainSteel; }
            set { this.m_fMainSteel = value; }
        }
        public float HoopSteel               //箍筋和分布筋级别或强度
        {
            get { return this.m_fHoopSteel; }
            set { this.m_fHoopSteel = value; }
        }
        public float ProtectThick               //保护层厚度
        {
            get { return this.m_fProtectThick; }
            set { this.m_fProtectThick = value; }
        }
        public float ConcreteRou               //混凝土容重
        {
            get { return this.m_fConcreteRou; }
            set { this.m_fConcreteRou = value; }
        }
        public float ConcreteThermalDilatation               //混凝土热膨胀系数
        {
            get { return this.m_fConcreteThermalDilatation; }
            set { this.m_fConcreteThermalDilatation = value; }
        }
        /// <summary>
        /// The grid binds to the name "SMark", not to the field name. Its values are the strings in
        /// p16Stringvalue inside FillPropertyTable.
        /// </summary>
        public string SMark               //钢材牌号
        {
            get { return this.m_szMark; }
            set { this.m_szMark = value; }
        }
        public float NetSectionScale               //钢净截面与毛截面比值
        {
            get { return this.m_fNetSectionScale; }
            set { this.m_fNetSectionScale = value; }
        }
        public float SteelRou               //钢容重
        {
            get { return this.m_fSteelRou; }
            set { this.m_fSteelRou = value; }
        }
        public float SteelThermalDilatation               //钢热膨胀系数
        {
            get { return this.m_fSteelThermalDilatation; }
            set { this.m_fSteelThermalDilatation = value; }
        }
        public sbyte BrickType               //砌块材料类型
        {
            get { return this.m_chBrickType; }
            set { this.m_chBrickType = value; }
        }
        public float BrickClass               //砌块强度等级
        {
            get { return this.m_fBrickClass; }
            set { this.m_fBrickClass = value; }
        }
        public float MortarClass               //砂浆强度等级
        {
            get { return this.m_fMortarClass; }
            set { this.m_fMortarClass = value; }
        }
        public float HollowRat               //砌块孔洞率
        {
            get { return this.m_fHollowRat; }
            set { this.m_fHollowRat = value; }
        }
        /// <summary>
        /// Material parameter names, indexed 0 to 13 in the same order as the material fields and
        /// as the read and write methods use them. IsPropertySet checks this list after
        /// m_SharedParamsNames.
        /// </summary>
        public static string[] m_cMatSharedParamsNames = new string[]
        {
            "混凝土等级",
            "主筋级别或强度(N/mm2)",
            "箍筋和分布筋级别或强度(N/mm2)",
            "保护层厚度(mm)",
            "混凝土容重(kN/m3)",
            "混凝土热膨胀系数(1/C)",
            "钢材牌号",
            "钢净截面与毛截面比值(0-1)",
            "钢容重(kN/m3)",
            "钢热膨胀系数(1/C)",
            "砌块材料类型",
            "砌块的强度等级",
            "砂浆的强度等级",
            "砌块的孔洞率(%)"
        };

        /// <summary>
        /// Each label array pairs, index by index, with the value array after it, so choosing label
        /// i stores value i. For design type, "自动判断" stores -3 and the other two labels store 42
        /// and 43. The grid, the read and the write all use these pairs, so both arrays must keep
        /// equal lengths.
        /// </summary>
        static public string[] m_DesignTypeStringArray = new string[] { "自动判断", "约束边缘墙", "构造边缘墙" };
        static public sbyte[] m_DesignTypeValueArray = new sbyte[] { -3, 42, 43 };
        static public string[] m_WallPosStringArray = new string[] { "自动判断", "加强部位", "非加强部位" }; //自动判断、加强部位、非加强部位
        /// <summary>
        /// The same -1, 1, 2 coding is used by wall position, down-to-earth and short wall, each
        /// with its own labels.
        /// </summary>
        static public sbyte[] m_WallPosValueArray = new sbyte[] { -1, 1, 2 };
        static public string[] m_SupportWallStringArray = new string[] { "非框支墙", "框支墙" }; //非框支墙、框支墙
        static public sbyte[] m_SupportWallValueArray = new sbyte[] { 0, 1 };
        static public string[] m_DownToEarthStringArray = new string[] { "自动判断", "落地", "不落地" };  //自动判断、落地和不落地
        static public sbyte[] m_DownToEarthValueArray = new sbyte[] { -1, 1, 2 };
        static public string[] m_ShortWallStringArray = new string[] { "自动判断", "一般墙", "短肢墙" };//自动判断、一般墙、短肢墙
        static public sbyte[] m_ShortWallValueArray = new sbyte[] { -1, 1, 2 };
        static public string[] m_EarthquakeLevelStringArray = new string[] { "同总体信息", "特一级", "一级", "二级", "三级", "四级", "非抗震" };//同总体信息、特一级、一级、二级、三级、四级、非抗震
        /// <summary>
        /// Seven labels map to -1 through 5. -1 pairs with "同总体信息" and 0 pairs with "特一级".
        /// </summary>
        static public sbyte[] m_EarthquakeLevelValueArray = new sbyte[] { -1, 0, 1, 2, 3, 4, 5 };
        static public string[] m_DetailQuakeStringArray = new string[] { "同总体信息", "同抗震等级", "提高一级", "降低一级" };
        static public sbyte[] m_DetailQuakeValueArray = new sbyte[] { -1, 0, 1, 2 };
        static public string[] m_FEMTypeStringArray = new string[] { "壳单元", "三维元" };  //壳单元、三维元
        /// <summary>
        /// Codes 1 and 4 are not consecutive. Any conversion between a label position and a code
        /// must go through this array and must not use the index.
        /// </summary>
        static public sbyte[] m_FEMTypeValueArray = new sbyte[] { 1, 4 };
        static public string[] m_DefenceStringArray = new string[] { "不考虑", "考虑" };
        static public sbyte[] m_DefenceValueArray = new sbyte[] { 0, 1 };
        static public string[] m_CondStringArray = new string[] { "刚接", "铰接" };
        /// <summary>
        /// These values run in reverse label order: "刚接" stores 1 and "铰接" stores 0.
        /// </summary>
        static public sbyte[] m_CondValueArray = new sbyte[] { 1, 0 };
        static public string[] m_DownCondStringArray = new string[] { "自动判定", "有约束", "无约束" };
        /// <summary>
        /// Restraint codes shared by all six DownCond slots: "自动判定" stores -1, "有约束" stores 1 and
        /// "无约束" stores 0.
        /// </summary>
        static public sbyte[] m_DownCondValueArray = new sbyte[] { -1, 1, 0 };
        static public string[] m_BrickTypeStringArray = new string[] { "同总体信息", "烧结或砼普通", "蒸压", "砼砌", "多孔" };
        /// <summary>
        /// Brick type codes -1 to 4, with -1 paired with "同总体信息". The grid, GetParamFromElement and
        /// SetParamToElement all use them.
        /// </summary>
        static public sbyte[] m_BrickTypeValueArray = new sbyte[] { -1, 1, 2, 3, 4 };

        //构建属性
        public override void FillPropertyTable(PropertyGrid grid)
        {
            // Base properties are added first, so the wall entries follow them in m_propertys. The
            // grid is assigned only at the end, once the whole list is built.
            base.FillPropertyTable(grid);
            // 设计信息,属性
            m_propertys.Add(new CStringProperty(m_propertys, this,"DesignType", false, true, null, 0,
                                                "墙设计类型", "", new CDropDownListConverter(m_DesignTypeStringArray,false),
                                                null, new IntListPropertyValueChecker<sbyte>(m_DesignTypeStringArray, m_DesignTypeValueArray)));

            // Each coded choice pairs a dropdown of its label array with an
            // IntListPropertyValueChecker over the same label and value arrays. Picking "加强部位"
            // here therefore stores the code 1 in m_chWallPos.
            m_propertys.Add(new CStringProperty(m_propertys, this,"WallPos", false, true, null, 0,
                                                            "加强部位", "", new CDropDownListConverter(m_WallPosStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_WallPosStringArray, m_WallPosValueArray)));

            m_propertys.Add(new CStringProperty(m_propertys, this,"SupportWall", false, true, null, 0,
                                                            "框支墙", "", new CDropDownListConverter(m_SupportWallStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_SupportWallStringArray, m_SupportWallValueArray)));

            m_propertys.Add(new CStringProperty(m_propertys, this,"DownToEarth", false, true, null, 0,
                                                            "落地", "", new CDropDownListConverter(m_DownToEarthStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_DownToEarthStringArray, m_DownToEarthValueArray)));

            m_propertys.Add(new CStringProperty(m_propertys, this,"ShortWall", false, true, null, 0,
                                                            "一般和短墙", "", new CDropDownListConverter(m_ShortWallStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_ShortWallStringArray, m_ShortWallValueArray)));

            // The dropdown shows all seven labels. Picking "三级" stores 3, and "同总体信息" stores -1.
            m_propertys.Add(new CStringProperty(m_propertys, this,"EarthquakeLevel", false, true, null, 0,
                                                            "抗震等级", "", new CDropDownListConverter(m_EarthquakeLevelStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_EarthquakeLevelStringArray, m_EarthquakeLevelValueArray)));

            m_propertys.Add(new CStringProperty(m_propertys, this,"DetailQuake", false, true, null, 0,
                                                            "构造抗震等级", "", new CDropDownListConverter(m_DetailQuakeStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_DetailQuakeStringArray, m_DetailQuakeValueArray)));

            // Picking "三维元" stores 4. The codes come from m_FEMTypeValueArray and are not label
            // positions.
            m_propertys.Add(new CStringProperty(m_propertys, this,"FEMType", false, true, null, 0,
                                                            "墙计算单元类型", "", new CDropDownListConverter(m_FEMTypeStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_FEMTypeStringArray, m_FEMTypeValueArray)));

            m_propertys.Add(new CStringProperty(m_propertys, this,"Defence", false, true, null, 0,
                                                            "人防设计", "", new CDropDownListConverter(m_DefenceStringArray,false),
                                                            null, new IntListPropertyValueChecker<sbyte>(m_DefenceStringArray, m_DefenceValueArray)));
            #region 墙杂参数
            // 墙杂参数
            m_propertys.Add(new CStringProperty(m_propertys, this,"wL", false, true, null, 0,
                                                            "活载组合值系数", "组合值系数范围[0.5,1.0]",
                new CDropDownListConverter(new string[] { "同总体信息", "0.7" }),
                null, new MaxMinFloatListPropertyValueChecker<float>(new string[] { "同总体信息", "0.7" }, new float[] { -1.0f, 0.7f },
                null, "活载组合值系数在[0.5,1.0]之间", 0.5, true, 1.0, true)));

            // Float rows follow one pattern: a dropdown of shortcut labels, then a
            // MaxMinFloatListPropertyValueChecker. Its label and value arrays map shortcuts to
            // stored numbers, and its bounds govern typed numbers. For rL, "1.4" stores 1.4f,
            // "同总体信息" stores -1, and typed values are checked against 1.0 and 2.0 with both
            // inclusive flags true. The wL row above does the same with 0.5 and 1.0.
            m_propertys.Add(new CStringProperty(m_propertys, this,"rL", false, true, null, 0,
                                                            "活荷载分项系数", "分项系数范围[1,2]",
                new CDropDownListConverter(new string[] { "同总体信息", "1.4", "1.5" }),
                null, new MaxMinFloatListPropertyValueChecker<float>(new string[] { "同总体信息", "1.4", "1.5" }, new float[] { -1.0f, 1.4f, 1.5f },
                null, "分项系数在[1,2]之间", 1.0, true, 2.0, true)));

            // Bounds 0 and 1, both included. "0.5" stores 0.5f, and "同总体信息" stores -1 even though
            // -1 is outside the typed range.
            m_propertys.Add(new CStringProperty(m_propertys, this,"QuasiLive", false, true, null, 0,
                                "活载准永久值系数", "准永久值系数范围[0,1]",
                new CDropDownListConverter(new string[] { "同总体信息", "0.5" }),
                null, new MaxMinFloatListPropertyValueChecker<float>(new string[] { "同总体信息", "0.5" }, new float[] { -1.0f, 0.5f },
                null, "准永久值系数系数在[0,1]之间", 0.0, true, 1.0, true)));

            // Uses "自动判断" rather than "同总体信息" for -1. The shortcuts 0.9, 1.0 and 1.1 lie inside
            // the typed range of 0 to 2.
            m_propertys.Add(new CStringProperty(m_propertys, this,"Ssaft", false, true, null, 0,
                                "重要性系数", "重要性系数范围[0,2]",
                                new CDropDownListConverter(new string[] { "自动判断", "0.9", "1.0", "1.1" }),
                                null, new MaxMinFloatListPropertyValueChecker<float>(new string[] { "自动判断", "0.9", "1.0", "1.1" }, new float[] { -1.0f, 0.9f, 1.0f, 1.1f },
                                null, "重要性系数在[0,2]之间", 0.0, true, 2.0, true)));

            // One percentage conversion instance serves both the VertAv row and the HollowRat row.
            PercentageConvertFunction cPercent = new PercentageConvertFunction();
            // "按构造" stores -1, and "0.25" to "0.6" store the same numbers. Typed values pass
            // through the percentage conversion and are checked against 0 and 2, both included.
            m_propertys.Add(new CStringProperty(m_propertys, this, "VertAv", false, true, null, 0,
                               "竖向分布筋配筋率", "竖向分布筋配筋率范围[0,2]%",
                               new CDropDownListConverter(new string[] { "按构造", "0.25", "0.3", "0.4", "0.5", "0.6" }),
                               null, new MaxMinFloatListPropertyValueChecker<float>(new string[] { "按构造", "0.25", "0.3", "0.4", "0.5", "0.6" }, new float[] { -1.0f, 0.25f, 0.3f, 0.4f, 0.5f, 0.6f },
                               cPercent, "竖向分布筋配筋率在[0,2]%之间", 0.0, true, 2.0, true)));

            // Bounds 0 and 9000000, both included. "0" stores 0.0f and "同总体信息" stores -1.
            m_propertys.Add(new CStringProperty(m_propertys, this,"Mu", false, true, null, 0,
                                                            "弹簧系数", "弹簧系数范围[0,9000000]",
                                                            new CDropDownListConverter(new string[] { "同总体信息", "0" }),
                                                            null, new MaxMinFloatListPropertyValueChecker<float>(new string[] { "同总体信息", "0" }, new float[] { -1.0f, 0.0f },
                                                            null, "弹簧系数在[0,9000000]之间", 0.0, true, 9000000.0, true)));

            // Only a lower bound of 1, included, is given. "自动判断" stores (short)-1, so typing 0 is
            // refused while the sentinel is still reachable from the list.
            m_propertys.Add(new CStringProperty(m_propertys, this,"ConstructOrder", false, true, null, 0,
                                                            "施工顺序号", "施工顺序号>=1",
                                                            new CDropDownListConverter(new string[] { "自动判断" }),
                                                            null, new MinIntListPropertyValueChecker<short>(new string[] { "自动判断" }, new short[] { (short)-1 },
                                                            "施工顺序号>=1", 1, true)));
            #endregion
            #region 选择修改参数,单根墙构件
            // 下端节点约束
            CDropDownListConverter cDownCondConverter = new CDropDownListConverter(m_DownCondStringArray);
            // One converter and one checker serve all six restraint rows, because every row offers
            // the same three choices.
            IntListPropertyValueChecker<sbyte> cDownCondChecker = new IntListPropertyValueChecker<sbyte>(m_DownCondStringArray, m_DownCondValueArray);
            string szCondDesc = "总体坐标系中的自由度";
            CProperty[] cDownCondProps = new CProperty[6];
            // The group is built before its rows because each row takes the group as its parent.
            // The rows are then placed into the cDownCondProps array that the group received.
            CProperty cDownCondGroup = new CProperty(m_propertys, "下端节点约束", cDownCondProps, true, true, null, 0,
                                                     "下端节点约束", "", new CPropertyArrayConverter(), null);
            // Row names DownCond0 to DownCond5 follow the slot order of m_chDownCond: X, Y and Z
            // translation, then X, Y and Z rotation. All six rows share the same description.
            cDownCondProps[0] = new CStringProperty(cDownCondGroup, this, "DownCond0", false, true, null, 0,
                                                    "X轴平动", szCondDesc, cDownCondConverter, null, cDownCondChecker);
            cDownCondProps[1] = new CStringProperty(cDownCondGroup, this, "DownCond1", false, true, null, 0,
                                                    "Y轴平动", szCondDesc, cDownCondConverter, null, cDownCondChecker);
            cDownCondProps[2] = new CStringProperty(cDownCondGroup, this, "DownCond2", false, true, null, 0,
                                                    "Z轴平动", szCondDesc, cDownCondConverter, null, cDownCondChecker);
            cDownCondProps[3] = new CStringProperty(cDownCondGroup, this, "DownCond3", false, true, null, 0,
                                                    "X轴转动", szCondDesc, cDownCondConverter, null, cDownCondChecker);
            cDownCondProps[4] = new CStringProperty(cDownCondGroup, this, "DownCond4", false, true, null, 0,
                                                    "Y轴转动", szCondDesc, cDownCondConverter, null, cDownCondChecker);
            cDownCondProps[5] = new CStringProperty(cDownCondGroup, this, "DownCond5", false, true, null, 0,
                                                    "Z轴转动", szCondDesc, cDownCondConverter, null, cDownCondChecker);
            // Only the group is added to m_propertys. Its six rows are not added separately.
            m_propertys.Add(cDownCondGroup);

            // 下端节点位移
            MtoMMConvertFunction cMtoMMConvertFunction = new MtoMMConvertFunction();
            // Displacement shortcuts are labelled in millimetres but stored in metres: "100"
            // stores 0.1f and "300" stores 0.3f.
            string[] pDispStrvalue = { "0", "100", "200", "300" };
            float[] pDispFloatvalue = { 0.0f, 0.1f, 0.2f, 0.3f };
            CDropDownListConverter cDispConverter = new CDropDownListConverter(pDispStrvalue);
            // The bounds -100 and 100 are in metres, matching the ±100,000 mm message. They are
            // paired with the metre-to-millimetre conversion, and both ends are included.
            MaxMinFloatListPropertyValueChecker<float> cDispChecker = new MaxMinFloatListPropertyValueChecker<float>(pDispStrvalue, pDispFloatvalue,
                            cMtoMMConvertFunction, "位移范围在[-100,000mm,100,000mm]之间", -100.0, true, 100.0, true);
            // Angle shortcuts are stored as given, in degrees: "10" stores 10.0f.
            string[] pAngleStrvalue = { "0", "5", "10", "15" };
            float[] pAngleFloatvalue = { 0.0f, 5.0f, 10.0f, 15.0f };
            CDropDownListConverter cAngleConverter = new CDropDownListConverter(pAngleStrvalue);
            // The last flag, false, leaves 360 out of range, so typed angles must lie in [0,360).
            // For example, 0 and 359.5 pass and 360 fails.
            MaxMinFloatListPropertyValueChecker<float> cAngleChecker = new MaxMinFloatListPropertyValueChecker<float>(pAngleStrvalue, pAngleFloatvalue,
                            null, "角度范围在[0,360)之间", 0.0, true, 360.0, false);
            string szDispDesc = "总体坐标系下位移,单位mm";
            string szAngleDesc = "总体坐标系下角度,单位度";
            CProperty[] cDownDispProps = new CProperty[6];
            CProperty cDownDispGroup = new CProperty(m_propertys, "下端节点位移", cDownDispProps, true, true, null, 0,
                                                     "下端节点位移", "", new CPropertyArrayConverter(), null);
            // Translation rows 0 to 2 also pass cMtoMMConvertFunction as the final argument.
            // Rotation rows 3 to 5 omit it and use the angle converter and checker instead.
            cDownDispProps[0] = new CStringProperty(cDownDispGroup, this, "DownDisp0", false, true, null, 0,
                                                    "X轴平动", szDispDesc, cDispConverter, null, cDispChecker, cMtoMMConvertFunction);
            cDownDispProps[1] = new CStringProperty(cDownDispGroup, this, "DownDisp1", false, true, null, 0,
                                                    "Y轴平动", szDispDesc, cDispConverter, null, cDispChecker, cMtoMMConvertFunction);
            cDownDispProps[2] = new CStringProperty(cDownDispGroup, this, "DownDisp2", false, true, null, 0,
                                                    "Z轴平动", szDispDesc, cDispConverter, null, cDispChecker, cMtoMMConvertFunction);
            cDownDispProps[3] = new CStringProperty(cDownDispGroup, this, "DownDisp3", false, true, null, 0,
                                                    "X轴转动", szAngleDesc, cAngleConverter, null, cAngleChecker);
            cDownDispProps[4] = new CStringProperty(cDownDispGroup, this, "DownDisp4", false, true, null, 0,
                                                    "Y轴转动", szAngleDesc, cAngleConverter, null, cAngleChecker);
            cDownDispProps[5] = new CStringProperty(cDownDispGroup, this, "DownDisp5", false, true, null, 0,
                                                    "Z轴转动", szAngleDesc, cAngleConverter, null, cAngleChecker);
            // As with the restraints, only the group joins m_propertys, after all six displacement
            // rows are filled.
            m_propertys.Add(cDownDispGroup);
            #endregion
            #region 墙材料参数
            // 墙材料参数
            string[] p10Strvalue = { "同层", "15", "20", "25", "30", "35", "40", "45", "50", "55", "60", "65", "70", "75", "80" };
            // Concrete grade labels map to the same integer, and "同层" stores -1. Typed grades must
            // be integers from 15 to 80 inclusive: 30 passes and 85 fails.
            sbyte[] p10Intvalue = { -1, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65, 70, 75, 80 };
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteClass", false, true, null, 0,
                                                           "混凝土等级", "混凝土等级范围[15,80]",
                                    new CDropDownListConverter(p10Strvalue), null,
                                     new MaxMinIntListPropertyValueChecker<sbyte>(p10Strvalue, p10Intvalue, "混凝土等级为[15,80]之间的整数", 15, true, 80, true)));

            // 主筋参数
            string[] p11Strvalue = { "同总体信息", "300", "360", "435" };
            // Only a lower bound, 0.0f, is given. The hint text says a steel level of 2 or 3 may
            // be typed instead of a strength, and either number clears that bound.
            float[] p11Floatvalue = { -1.0f, 300.0f, 360.0f, 435.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "MainSteel", false, true, null, 0,
                                                        "主筋级别或强度(N/mm2)", "主筋级别或强度可填钢筋级别2,3或者强度",
                                new CDropDownListConverter(p11Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p11Strvalue, p11Floatvalue, null, "主筋级别或强度为2,3或者大于0的强度", 0.0f)));
            // 箍筋或分布筋
            string[] p12Strvalue = { "同总体信息", "270", "300", "360", "435" };
            // This is the same as the main steel row with an extra 270 shortcut. The hint allows
            // levels 1, 2 or 3 in place of a strength.
            float[] p12Floatvalue = { -1.0f, 270.0f, 300.0f, 360.0f, 435.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "HoopSteel", false, true, null, 0,
                                                        "箍筋和分布筋级别或强度(N/mm2)", "箍筋级别或强度可填钢筋级别1,2,3或者强度",
                                new CDropDownListConverter(p12Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p12Strvalue, p12Floatvalue, null, "箍筋级别或强度为1,2,3或者大于0的强度", 0.0f)));
            // 保护层厚度
            string[] p13Strvalue = { "同总体信息", "15", "20", "25", "30", "35", "40", "45", "50", "55", "60", "65", "70" };
            // Cover shortcuts in mm are stored in metres: "25" stores 0.025f. The checker gets the
            // metre-to-millimetre conversion and a lower bound of 0 with the inclusive flag false,
            // matching the ">0" message.
            float[] p13Floatvalue = { -1.0f, 0.015f, 0.02f, 0.025f, 0.03f, 0.035f, 0.04f, 0.045f, 0.05f, 0.055f, 0.06f, 0.065f, 0.07f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "ProtectThick", false, true, null, 0,
                                                                    "保护层厚度(mm)", "保护层厚度>0",
                                new CDropDownListConverter(p13Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p13Strvalue, p13Floatvalue, cMtoMMConvertFunction, "保护层厚度>0", 0.0f,false)));
            // 混凝土容重
            string[] p14Strvalue = { "同总体信息", "25" };
            // "25" stores 25.0f, in kN/m3 per the label. Typed values only need to clear the lower
            // bound of 0.
            float[] p14Floatvalue = { -1.0f, 25.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteRou", false, true, null, 0,
                                                        "混凝土容重(kN/m3)", "混凝土容重>=0",
                                new CDropDownListConverter(p14Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p14Strvalue, p14Floatvalue, null, "混凝土容重>=0", 0.0f)));
            // 混凝土热膨胀系数
            string[] p15Strvalue = { "同总体信息", "1E-5" };
            // The label "1E-5" stores 0.00001f. Only a lower bound of 0 is checked.
            float[] p15Floatvalue = { -1.0f, 0.00001f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "ConcreteThermalDilatation", false, true, null, 0,
                                                                    "混凝土热膨胀系数(1/C)", "混凝土热膨胀系数>=0",
                                new CDropDownListConverter(p15Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p15Strvalue, p15Floatvalue, null, "混凝土热膨胀系数>=0", 0.0f)));
            // 钢材牌号
            string[] p16Strvalue = { "同总体信息", "Q235", "Q345", "Q390", "Q420", "Q460" };
            // Steel marks map to themselves, except "同总体信息", which stores the text "-1". Keep the
            // two arrays aligned by index.
            string[] p16Stringvalue = { "-1", "Q235", "Q345", "Q390", "Q420", "Q460" };
            m_propertys.Add(new CStringProperty(m_propertys, this, "SMark", false, true, null, 0,
                                                        "钢材牌号", "",
                                new CDropDownListConverter(p16Strvalue, false),
                                null, new StringListPropertyValueChecker(p16Strvalue, p16Stringvalue, null)));
            // 钢净截面与毛截面比值
            string[] p17Strvalue = { "同总体信息", "1" };
            // "1" stores 1.0f. Typed ratios are checked against 0 and 1, both included.
            float[] p17Floatvalue = { -1.0f, 1.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "NetSectionScale", false, true, null, 0,
                                                      "钢净截面与毛截面比值(0-1)", "钢净截面与毛截面比值范围[0,1]",
                                new CDropDownListConverter(p17Strvalue),
                                null, new MaxMinFloatListPropertyValueChecker<float>(p17Strvalue, p17Floatvalue, null, "钢净截面与毛截面比值在[0,1]之间", 0.0, true, 1.0, true)));

            // 钢容重
            string[] p18Strvalue = { "同总体信息", "78" };
            // "78" stores 78.0f, in kN/m3 per the label, with a lower bound of 0.
            float[] p18Floatvalue = { -1.0f, 78.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "SteelRou", false, true, null, 0,
                                                        "钢容重(kN/m3)", "钢容重>=0",
                                new CDropDownListConverter(p18Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p18Strvalue, p18Floatvalue, null, "钢容重>=0", 0.0f)));

            // 钢热膨胀系数
            string[] p19Strvalue = { "同总体信息", "1.2E-5" };
            // "1.2E-5" stores 0.000012f, with a lower bound of 0.
            float[] p19Floatvalue = { -1.0f, 0.000012f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "SteelThermalDilatation", false, true, null, 0,
                                                        "钢热膨胀系数(1/C)", "钢材热膨胀系数>=0",
                                new CDropDownListConverter(p19Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p19Strvalue, p19Floatvalue, null, "钢材热膨胀系数>=0", 0.0f)));

            // Brick type reuses the static label and value arrays, so the grid codes match those
            // read from and written to the element.
            m_propertys.Add(new CStringProperty(m_propertys, this, "BrickType", false, true, null, 0,
                                                        "砌块材料类型", "",
                            new CDropDownListConverter(m_BrickTypeStringArray, false),
                            null, new IntListPropertyValueChecker<sbyte>(m_BrickTypeStringArray, m_BrickTypeValueArray)));

            // 砌块的强度等级
            string[] p21Strvalue = { "同总体信息", "7.5" };
            // "7.5" stores 7.5f. The bound is passed as the integer 0.
            float[] p21Floatvalue = { -1.0f, 7.5f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "BrickClass", false, true, null, 0,
                                                    "砌块的强度等级", "砌块强度等级>=0",
                                new CDropDownListConverter(p21Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p21Strvalue, p21Floatvalue, null, "砌块强度等级>=0", 0)));

            // 砂浆的强度等级
            string[] p22Strvalue = { "同总体信息", "5" };
            // "5" stores 5.0f, with a lower bound of 0.
            float[] p22Floatvalue = { -1.0f, 5.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "MortarClass", false, true, null, 0,
                                                    "砂浆的强度等级", "砂浆强度等级>=0",
                                new CDropDownListConverter(p22Strvalue),
                                null, new MinFloatListPropertyValueChecker<float>(p22Strvalue, p22Floatvalue, null, "砂浆强度等级>=0", 0.0f)));

            // 砌块的孔洞率
            string[] p23Strvalue = { "同总体信息", "0" };
            // "0" stores 0.0f. Typed values go through cPercent with bounds 0 included and 1
            // excluded.
            float[] p23Floatvalue = { -1.0f, 0.0f };
            m_propertys.Add(new CStringProperty(m_propertys, this, "HollowRat", false, true, null, 0,
                                                      "砌块的孔洞率(%)", "砌块孔洞率范围[0,100)",
                             new CDropDownListConverter(p23Strvalue),
                             null, new MaxMinFloatListPropertyValueChecker<float>(p23Strvalue, p23Floatvalue,
                             cPercent, "砌块孔洞率在[0,100)%之间", 0.0, true, 1.0, false)));
            #endregion
            // A null grid is allowed: the property list is still built in m_propertys but is not
            // shown.
            if (grid != null)
            {
                grid.SelectedObject = m_propertys;
            }

        }
        /// <summary>
        /// Checks the design names first and the material names second. It returns true on the
        /// first list for which IsParamSet reports true. A null element gives false without any
        /// lookup.
        /// </summary>
        public override bool IsPropertySet(Element pEle)
        {
            if (pEle == null)
            {
                return false;
            }
            // 获取设计参数
            if (TGsGlobal.States.GraphGroup.IsParamSet(pEle, m_SharedParamsNames) == true)
            {
                return true;
            }
            if (TGsGlobal.States.GraphGroup.IsParamSet(pEle, m_cMatSharedParamsNames) == true)
            {
                return true;
            }
            return false;
        }
        // 从文件读取信息
        public bool GetParamFromElement(Element pEle)
        {
            // Returns false only for a null element. Otherwise it reads every field and returns
            // true whatever each lookup found.
            if (pEle == null)
            {
                return false;
            }
            #region    //墙设计参数
            //fwL：活载组合值系数[0.5,1]，-1-不定义，取活载的组合值系数，缺省为-1
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[0], m_DesignTypeStringArray, m_DesignTypeValueArray, ref this.m_chDesignType);
            // Coded settings are read with the same label and value arrays the grid uses, and each
            // call writes straight into its field through ref.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[1], m_WallPosStringArray, m_WallPosValueArray, ref this.m_chWallPos);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[2], m_SupportWallStringArray, m_SupportWallValueArray, ref this.m_chSupportWall);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[3], m_DownToEarthStringArray, m_DownToEarthValueArray, ref this.m_chDownToEarth);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[4], m_ShortWallStringArray, m_ShortWallValueArray, ref this.m_chShortWall);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[5], m_EarthquakeLevelStringArray, m_EarthquakeLevelValueArray, ref this.m_chEarthquakeLevel);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[6], m_DetailQuakeStringArray, m_DetailQuakeValueArray, ref this.m_chDetailQuake);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[7], m_FEMTypeStringArray, m_FEMTypeValueArray, ref this.m_chFEMType);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[8], m_DefenceStringArray, m_DefenceValueArray, ref this.m_chDefence);
            // Float reads pass -1.0f as the default, the same value the grid pairs with its
            // inherited entry. The final flag is false for these plain factors.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[9], -1.0f, ref this.m_fwL, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[10], -1.0f, ref this.m_frL, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[11], -1.0f, ref this.m_fQuasiLive, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[12], -1.0f, ref this.m_fSsaft, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[13], -1.0f, ref this.m_fVertAv, false);
            // Mu is read from index 27, the last name. ConstructOrder comes from index 14 with a
            // short default of -1.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[27], -1.0f, ref this.m_fMu, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[14], (short)-1, ref this.m_oConstructOrder);
            // 下端节点约束
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[15], m_DownCondStringArray, m_DownCondValueArray, ref this.m_chDownCond[0]);
            // Restraint names 15 to 20 feed slots 0 to 5 of m_chDownCond in axis order, each
            // through the shared restraint arrays.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[16], m_DownCondStringArray, m_DownCondValueArray, ref this.m_chDownCond[1]);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[17], m_DownCondStringArray, m_DownCondValueArray, ref this.m_chDownCond[2]);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[18], m_DownCondStringArray, m_DownCondValueArray, ref this.m_chDownCond[3]);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[19], m_DownCondStringArray, m_DownCondValueArray, ref this.m_chDownCond[4]);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[20], m_DownCondStringArray, m_DownCondValueArray, ref this.m_chDownCond[5]);
            // 下端节点位移
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[21], 0.0f, ref this.m_fDownDisp[0], true);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[22], 0.0f, ref this.m_fDownDisp[1], true);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[23], 0.0f, ref this.m_fDownDisp[2], true);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[24], 0.0f, ref this.m_fDownDisp[3], false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[25], 0.0f, ref this.m_fDownDisp[4], false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_SharedParamsNames[26], 0.0f, ref this.m_fDownDisp[5], false);
            #endregion

            #region    //材料参数
            // Concrete grade is read as an sbyte with default -1, not through a label list. The
            // mark is read as text with default "-1".
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[0], (sbyte)-1, ref this.m_chConcreteClass);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[1], -1.0f, ref this.m_fMainSteel, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[2], -1.0f, ref this.m_fHoopSteel, false);
            // ProtectThick is the only material read with the flag true. It is also the only
            // material whose grid checker uses the metre-to-millimetre conversion.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[3], -1.0f, ref this.m_fProtectThick, true);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[4], -1.0f, ref this.m_fConcreteRou, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[5], -1.0f, ref this.m_fConcreteThermalDilatation, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[6], "-1", ref this.m_szMark);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[7], -1.0f, ref this.m_fNetSectionScale, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[8], -1.0f, ref this.m_fSteelRou, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[9], -1.0f, ref this.m_fSteelThermalDilatation, false);
            // Brick type is the only material read through a label and value list.
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[10], m_BrickTypeStringArray, m_BrickTypeValueArray, ref this.m_chBrickType);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[11], -1.0f, ref this.m_fBrickClass, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[12], -1.0f, ref this.m_fMortarClass, false);
            TGsGlobal.States.GraphGroup.GetValueFromString(pEle, m_cMatSharedParamsNames[13], -1.0f, ref this.m_fHollowRat, false);
            #endregion

            // Reached for every non-null element.
            return true;
        }
        // 设置信息到文件
        public void SetParamToElement(Element pEle)
        {
            // A null element returns without writing anything.
            if (pEle == null)
            {
                return;
            }
            #region    //墙设计参数
            //fwL：活载组合值系数[0.5,1]，-1-不定义，取活载的组合值系数，缺省为-1
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[0], m_DesignTypeStringArray, m_DesignTypeValueArray, this.m_chDesignType);
            // Each call here mirrors the matching read in GetParamFromElement with the same name
            // index, arrays, default and flag. Changing one side without the other breaks the
            // round trip through the element.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[1], m_WallPosStringArray, m_WallPosValueArray, this.m_chWallPos);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[2], m_SupportWallStringArray, m_SupportWallValueArray, this.m_chSupportWall);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[3], m_DownToEarthStringArray, m_DownToEarthValueArray, this.m_chDownToEarth);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[4], m_ShortWallStringArray, m_ShortWallValueArray, this.m_chShortWall);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[5], m_EarthquakeLevelStringArray, m_EarthquakeLevelValueArray, this.m_chEarthquakeLevel);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[6], m_DetailQuakeStringArray, m_DetailQuakeValueArray, this.m_chDetailQuake);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[7], m_FEMTypeStringArray, m_FEMTypeValueArray, this.m_chFEMType);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[8], m_DefenceStringArray, m_DefenceValueArray, this.m_chDefence);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[9], -1.0f, this.m_fwL, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[10], -1.0f, this.m_frL, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[11], -1.0f, this.m_fQuasiLive, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[12], -1.0f, this.m_fSsaft, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[13], -1.0f, this.m_fVertAv, false);
            // Mu is written under index 27 and ConstructOrder under index 14, exactly as they are
            // read.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[27], -1.0f, this.m_fMu, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[14], (short)-1, this.m_oConstructOrder);
            // 下端节点约束
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[15], m_DownCondStringArray, m_DownCondValueArray, this.m_chDownCond[0]);
            // Restraint slots 0 to 5 go to names 15 to 20 through the same label and value arrays
            // as the read.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[16], m_DownCondStringArray, m_DownCondValueArray, this.m_chDownCond[1]);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[17], m_DownCondStringArray, m_DownCondValueArray, this.m_chDownCond[2]);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[18], m_DownCondStringArray, m_DownCondValueArray, this.m_chDownCond[3]);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[19], m_DownCondStringArray, m_DownCondValueArray, this.m_chDownCond[4]);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[20], m_DownCondStringArray, m_DownCondValueArray, this.m_chDownCond[5]);
            // 下端节点位移
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[21], 0.0f, this.m_fDownDisp[0], true);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[22], 0.0f, this.m_fDownDisp[1], true);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[23], 0.0f, this.m_fDownDisp[2], true);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[24], 0.0f, this.m_fDownDisp[3], false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[25], 0.0f, this.m_fDownDisp[4], false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_SharedParamsNames[26], 0.0f, this.m_fDownDisp[5], false);
            #endregion

            #region    //材料参数
            // Concrete grade is written as an sbyte with default -1, not through a label list.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[0], (sbyte)-1, this.m_chConcreteClass);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[1], -1.0f, this.m_fMainSteel, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[2], -1.0f, this.m_fHoopSteel, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[3], -1.0f, this.m_fProtectThick, true);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[4], -1.0f, this.m_fConcreteRou, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[5], -1.0f, this.m_fConcreteThermalDilatation, false);
            // The mark is written as text with "-1" as its default, matching the read.
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[6], "-1", this.m_szMark);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[7], -1.0f, this.m_fNetSectionScale, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[8], -1.0f, this.m_fSteelRou, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[9], -1.0f, this.m_fSteelThermalDilatation, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[10], m_BrickTypeStringArray, m_BrickTypeValueArray, this.m_chBrickType);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[11], -1.0f, this.m_fBrickClass, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[12], -1.0f, this.m_fMortarClass, false);
            TGsGlobal.States.GraphGroup.SetValueToString(pEle, m_cMatSharedParamsNames[13], -1.0f, this.m_fHollowRat, false);
            #endregion

            // Nothing reports whether the writes took effect.
            return;
        }
        // 读取CAD文件
        public void RENVEVELToRevit(int iGJNo, Element pEle)
        {
            // A 50-element buffer receives the steel mark from the CAD side as ANSI bytes.
            sbyte[] chSteelMark = new sbyte[50];
            // Every argument is a ref in a fixed order that must match GetWallDesign's parameter
            // list. The six-slot arrays and the mark buffer are passed as refs to their first
            // element, iGJNo comes first and Mu comes last.
            CssCadInterface.GetWallDesign(ref iGJNo, 
                                   ref this.m_chDesignType,
                                   ref this.m_chWallPos,
                                   ref this.m_chSupportWall,
                                   ref this.m_chDownToEarth,
                                   ref this.m_chShortWall,
                                   ref this.m_chEarthquakeLevel,
                                   ref this.m_chDetailQuake,
                                   ref this.m_chFEMType,
                                   ref this.m_chDefence,
                                   ref this.m_fwL,
                                   ref this.m_frL,
                                   ref this.m_fQuasiLive,
                                   ref this.m_fSsaft,
                                   ref this.m_fVertAv,
                                   ref this.m_oConstructOrder,
                                   ref this.m_chDownCond[0],
                                   ref this.m_fDownDisp[0],
                                   ref this.m_chConcreteClass,
                                   ref this.m_fMainSteel,
                                   ref this.m_fHoopSteel,
                                   ref this.m_fProtectThick,
                                   ref this.m_fConcreteRou,
                                   ref this.m_fConcreteThermalDilatation,
                                   ref chSteelMark[0],
                                   ref this.m_fNetSectionScale,
                                   ref this.m_fSteelRou,
                                   ref this.m_fSteelThermalDilatation,
                                   ref this.m_chBrickType,
                                   ref this.m_fBrickClass,
                                   ref this.m_fMortarClass,
                                   ref this.m_fHollowRat,
                                   ref this.m_fMu);
            if (chSteelMark.Length > 0)
            {
                // Turns the buffer into a string. A null or empty result falls back to "-1", the
                // value the grid pairs with "同总体信息".
                this.m_szMark = TGsGlobal.ConertANSIDataToUnicodeString(chSteelMark);
                if (this.m_szMark == null || this.m_szMark.Length <= 0)
                {
                    this.m_szMark = "-1";
                }
            }
            else
            {
                this.m_szMark = "-1";
            }
            // Once the fields are loaded, every value is written to the element through the same
            // name lists the read uses.
            this.SetParamToElement(pEle);
        }
        // 写入CAD文件
        public void RevitToRENVEVEL(Element pEle)
        {
            // Reading the element first replaces the in-memory fields, so edits made to this
            // object but not yet written to the element are overwritten before anything is sent
            // out.
            this.GetParamFromElement(pEle);
            // The mark is converted to ANSI bytes so that it can be passed by ref to its first
            // byte, in the same position the 50-byte buffer takes in RENVEVELToRevit.
            sbyte[] chSteelMark = TGsGlobal.ConvertUnicodeStringToANSIData(this.m_szMark);
            // The argument order matches RENVEVELToRevit without the leading iGJNo. The arrays and
            // the mark are passed by their first element, and Mu comes last.
            CssCadInterface.SetWallDesign(ref this.m_chDesignType,
                                    ref this.m_chWallPos,
                                    ref this.m_chSupportWall,
                                    ref this.m_chDownToEarth,
                                    ref this.m_chShortWall,
                                    ref this.m_chEarthquakeLevel,
                                    ref this.m_chDetailQuake,
                                    ref this.m_chFEMType,
                                    ref this.m_chDefence,
                                    ref this.m_fwL,
                                    ref this.m_frL,
                                    ref this.m_fQuasiLive,
                                    ref this.m_fSsaft,
                                    ref this.m_fVertAv,
                                    ref this.m_oConstructOrder,
                                    ref this.m_chDownCond[0],
                                    ref this.m_fDownDisp[0],
                                    ref this.m_chConcreteClass,
                                    ref this.m_fMainSteel,
                                    ref this.m_fHoopSteel,
                                    ref this.m_fProtectThick,
                                    ref this.m_fConcreteRou,
                                    ref this.m_fConcreteThermalDilatation,
                                    ref chSteelMark[0],
                                    ref this.m_fNetSectionScale,
                                    ref this.m_fSteelRou,
                                    ref this.m_fSteelThermalDilatation,
                                    ref this.m_chBrickType,
                                    ref this.m_fBrickClass,
                                    ref this.m_fMortarClass,
                                    ref this.m_fHollowRat,
                                    ref this.m_fMu);
        }
    }
}
