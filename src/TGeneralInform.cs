/*
 * Keeps a structural model's load cases, load records and settings sections in memory, and copies
 * them between the native CssCadInterface calls and Extensible Storage entities on the active
 * Revit project's ProjectInformation element. WriteRENVEVELToRevit takes the case list from
 * CssCadInterface and calls each settings object's RENVEVELToRevit, then
 * SetGeneralInformSchemaData stores every section. WriteRevitToRENVEVEL reads every stored section
 * first and only then pushes values back. Each section has its own schema GUID holding one
 * string-to-string map. Settings objects are flattened by reflection over their public properties,
 * and the private name lists decide how each stored string is parsed back. A section that fails to
 * read falls back to defaults on its own, without affecting the others.
 */
namespace PrivoNia {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using GsNetObjects;
    using GsNetTools;
    using PrivoNiaTools;
    using PrivoNia;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The six lists and eleven settings objects below are shared state that the sync methods read
    /// and rewrite in place. GetGeneralInformSchemaData can replace a settings object with a new
    /// instance, so a caller that kept the old reference keeps seeing the old values.
    /// </summary>
    public class TGeneralInform {
        /// <summary>
        /// Load cases in their engine order: the case at index i is case number i+1 for GetCaseNo.
        /// InitWorkName fills the list with fifteen defaults, and WriteWorkNameRENVEVELToRevit or
        /// GetWorkNameData replace it.
        /// </summary>
        public List<TWorkName> szWorkNameList = new List<TWorkName>();         // 工况信息
        /// <summary>
        /// Each record pairs a load type name with a parameter string. Within this class these
        /// lists are only written to and read from their own schemas, never passed to
        /// CssCadInterface.
        /// </summary>
        public List<TLoadRecord> szColLoadList = new List<TLoadRecord>();      // 柱荷载信息
        public List<TLoadRecord> szBeamLoadList = new List<TLoadRecord>();     // 梁荷载信息
        public List<TLoadRecord> szSlabLoadList = new List<TLoadRecord>();     // 板荷载信息
        public List<TLoadRecord> szWallLoadList = new List<TLoadRecord>();     // 墙荷载信息
        /// <summary>
        /// Filled and stored exactly like the column list, under its own schema GUID.
        /// </summary>
        public List<TLoadRecord> szBrickLoadList = new List<TLoadRecord>();    // 砖墙荷载信息

        public int m_iFloorNum;                // 层数
        /// <summary>
        /// Text height that GetTextNoteType matches against text note type names. It starts at 2.5
        /// and is overwritten when that method settles on a fallback height.
        /// </summary>
        public float m_fFontH;                 // 图中文字高度
                            
        /// <summary>
        /// The settings objects are created in the constructor and may be replaced by
        /// GetGeneralInformSchemaData. Their public properties become the keys of each stored map.
        /// </summary>
        public CGen Gen;                       // 总信息
        public CQuake Quake;                   // 地震信息
        public CWind Wind;                     // 风信息
        public CMod Mod;                       // 修改调整信息
        public CMaterial Material;             // 材料信息
        public CBase Base;                     // 地下室信息
        public CDyn Dyn;                       // 动力信息
        public CBrick Brick;                   // 砖混工程信息
        /// <summary>
        /// The three frame and truss load objects below are stored and restored with the other
        /// sections. WriteRENVEVELToRevit and WriteRevitToRENVEVEL never call into them.
        /// </summary>
        public CGabledFrameLoad gabledFrameLoad;   // 门式刚架荷载
        public CPlaneTrussLoad planeTrussLoad;     // 平面桁架荷载
        public CSpaceTrussLoad spaceTrussLoad;     // 网架网壳荷载

        // 工况数据flex的GUID
        private readonly Guid m_WorkNameschemaId = new Guid("EAD7B5B6-ED94-4095-995F-52D6A2D00142");
        // 柱荷载数据flex的GUID
        private readonly Guid m_ColLoadschemaId = new Guid("0AAEF01E-31F9-47B5-A987-AE1B921F282C");
        // 梁荷载数据flex的GUID
        private readonly Guid m_BeamLoadschemaId = new Guid("5B6FA583-0459-49E0-A71A-0DE412F85A86");
        // 板荷载数据flex的GUID
        private readonly Guid m_SlabLoadschemaId = new Guid("84DCE9A3-2357-46C5-AE6B-39BB20BF4AE7");
        // 墙荷载数据flex的GUID
        private readonly Guid m_WallLoadschemaId = new Guid("0F1CD61C-E7A7-46CD-A5E0-612CFF0BDA9E");
        // 砖墙荷载数据flex的GUID
        private readonly Guid m_BrickLoadschemaId = new Guid("07FD47DD-D52D-4DF7-8DE7-60F6CD425328");
        // 总信息数据flex的GUID
        private readonly Guid m_GENschemaId = new Guid("EFD393D1-D447-495C-81B1-1BC20CD494E8");
        /// <summary>
        /// CGen property names that GetGenData parses as float. A stored CGen key found in none of
        /// the three Gen lists is parsed as sbyte.
        /// </summary>
        private string[] GenFloatfileds = { "SSaft", "VertDivideLen", "HornDivideLen" };
        /// <summary>
        /// CGen property names that GetGenData parses as Int16.
        /// </summary>
        private string[] GenShortfileds = { "NBase", "Nfix", "TransLayerNum", "MVec", "BuildingInMaxNo", "WeakNum", "EnhanceNum", "AnnexLayerNum" };
        /// <summary>
        /// CGen short-array property names: SaveGenData joins them with commas and GetGenData
        /// splits them back through GetTextBoxDataShortArray.
        /// </summary>
        private string[] GenShortArrayfileds = { "TransLayerNo", "WeakNos", "EnhanceNos" };
        // 地震信息数据flex的GUID
        private readonly Guid m_QuakeschemaId = new Guid("96B5FEFE-7166-4F43-BB75-D8B019A51404");
        /// <summary>
        /// CQuake property names parsed as float. GetQuakeData handles NMode and MaxNMode as byte
        /// by name and treats every other unlisted property as sbyte.
        /// </summary>
        private string[] QuakeFloatfileds = { "NAf", "HornQuakeMaxValue", "Period", "GSs", "Period", "TC", "EM", "RT1", "Gam", "MaxV0Mag", "MaxKzColMag" };
        /// <summary>
        /// CQuake short-array properties, comma-joined on save and split on read.
        /// </summary>
        private string[] QuakeShortArrayfileds = { "LittleatticfloorNo", "VoLayer" };
        /// <summary>
        /// CQuake float-array properties, comma-joined on save and split by
        /// GetTextBoxDataFloatArray on read.
        /// </summary>
        private string[] QuakeFloatArrayfileds = { "Angle", "MassOffsets" };
        // 风信息数据flex的GUID
        private readonly Guid m_WindschemaId = new Guid("7143881A-7F4A-49AA-9387-4F2EC5D22DD0");
        /// <summary>
        /// CWind property names parsed as float.
        /// </summary>
        private string[] WindFloatfileds = { "Heigh", "GSs", "St", "GSsConfort", "WindMagCoef" };
        /// <summary>
        /// CWind names parsed as Int16. A name here only takes effect if CWind has a property of
        /// that name, because GetWindData walks the properties and then checks membership in this
        /// list.
        /// </summary>
        private string[] WindShortfileds = { "HF1", "HF2", "HF3", "MVec", "BuildingInMaxNo", "WeakNum", "EnhanceNum", "AnnexLayerNum" };
        /// <summary>
        /// CWind float-array properties. SaveWindData has no short-array case, so every CWind
        /// property not listed here is written with ToString.
        /// </summary>
        private string[] WindFloatArrayfileds = { "MBwl", "SC1", "SC2", "SC3", "T", "Angle", "MBwlConfort" ,"bBs"};
        // 修改调整数据flex的GUID
        private readonly Guid m_ModschemaId = new Guid("6E2440F6-4D61-42E4-9977-397C2BCEABF0");
        // 材料信息数据flex的GUID
        private readonly Guid m_MaterialschemaId = new Guid("FE12F686-F00F-4B0B-A3E6-8ABB095B0BB4");
        // 地下室信息数据flex的GUID
        private readonly Guid m_BASEschemaId = new Guid("A06D7932-6F24-4128-962D-DC4BBB581C99");
        // 动力信息数据flex的GUID
        private readonly Guid m_DynschemaId = new Guid("F87D20AA-53A7-47BD-8909-9E244F29A25C");
        // 砖混信息数据flex的GUID
        private readonly Guid m_BrickschemaId = new Guid("2A4731EA-DDAF-45D8-8612-76F3A32B0E0A");
        /// <summary>
        /// CBrick property names parsed as float. Every other CBrick property is parsed as sbyte.
        /// </summary>
        private string[] BrickFloatfileds = { "Splitlevel", "Brickweight", "Xbltoside", "Xbltocol", "Beamdis1", "Beamdis2", "HollowRat" };

        // 门式刚架荷载数据的GUID 
        private readonly Guid m_gabledFrameLoadSchemaId = new Guid("CE05845F-46BD-4076-B85A-668406F2F2C6");
        // 平面桁架荷载数据的GUID 
        private readonly Guid m_planeTrussLoadSchemaId = new Guid("367A6798-7734-44CD-B36D-B9610E322BFF");
        // 网架网壳荷载数据的GUID 
        private readonly Guid m_spaceTrussLoadSchemaId = new Guid("7368F467-D6D4-43C8-9A1F-0F90E88A3C55");




        /// <summary>
        /// Builds default settings objects and the fifteen default cases, so an instance is usable
        /// before any engine or Revit read.
        /// </summary>
        public TGeneralInform() {
            m_fFontH = 2.5f;
            Gen = new CGen();
            Quake = new CQuake();
            Wind = new CWind();
            Mod = new CMod();
            Material = new CMaterial();
            Base = new CBase();
            Dyn = new CDyn();
            Brick = new CBrick();
            gabledFrameLoad = new CGabledFrameLoad();
            planeTrussLoad = new CPlaneTrussLoad();
            spaceTrussLoad = new CSpaceTrussLoad();
            InitWorkName();
        }

        // 析构函数
        ~TGeneralInform() {
            // 释放临时List
            szWorkNameList.Clear();
            szWorkNameList = null;
            szColLoadList.Clear();
            szColLoadList = null;
            szBeamLoadList.Clear();
            szBeamLoadList = null;
            szSlabLoadList.Clear();
            szSlabLoadList = null;
            szWallLoadList.Clear();
            szWallLoadList = null;
            szBrickLoadList.Clear();
            szBrickLoadList = null;

            // 释放对象
            Gen = null;
            Quake = null;
            Wind = null;
            Mod = null;
            Material = null;
            Base = null;
            Dyn = null;
            Brick = null;
            gabledFrameLoad = null;
            planeTrussLoad = null;
            spaceTrussLoad = null;
        }

        // 从GSCAD同步数据到Revit
        public void WriteRENVEVELToRevit() {
            // The case list and every settings object are refreshed first. Only then does
            // SetGeneralInformSchemaData write them, so the stored entities hold the values just
            // taken. A failure inside the storage step is shown as a message and is not rethrown.
            WriteWorkNameRENVEVELToRevit();
            Gen.RENVEVELToRevit();
            Quake.RENVEVELToRevit();
            Wind.RENVEVELToRevit();
            Mod.RENVEVELToRevit();
            Material.RENVEVELToRevit();
            Base.RENVEVELToRevit();
            Dyn.RENVEVELToRevit();
            Brick.RENVEVELToRevit();
            // Needs an open Revit transaction, since every section write changes the document.
            SetGeneralInformSchemaData();
        }

        // 从Revit同步数据到GSCAD
        public void WriteRevitToRENVEVEL() {
            // Every stored section is read before any push, so the values sent back come from the
            // project. A section that cannot be read is reset to defaults, and those defaults are
            // what gets pushed.
            GetGeneralInformSchemaData();
            Gen.RevitToRENVEVEL();
            Quake.RevitToRENVEVEL();
            Wind.RevitToRENVEVEL();
            Mod.RevitToRENVEVEL();
            Material.RevitToRENVEVEL();
            Base.RevitToRENVEVEL();
            Dyn.RevitToRENVEVEL();
            Brick.RevitToRENVEVEL();
            // The case list is pushed last, after all settings objects.
            WriteWorkNameRevitToRENVEVEL();
        }

        // 从GSCAD同步工况信息数据到Revit
        public void WriteWorkNameRENVEVELToRevit() {
            // CssCadInterface fills iLcaseNum and the 30-slot combination-type array in one call.
            // The loop then reads slot i as the type of case i, so the count must not exceed 30.
            int iLcaseNum = 0;
            sbyte[] chWorkCombType = new sbyte[30];
            // Fixed-size ANSI buffers passed by reference to their first element. CssCadInterface
            // writes each case's names into them, and the same two buffers are reused for every
            // case.
            sbyte[] szWorkName = new sbyte[20];      // 工况名称
            sbyte[] szSimpleWorkName = new sbyte[10];// 简化工况名称
            // The list is rebuilt from scratch, so any cases read earlier from Revit are
            // discarded.
            szWorkNameList.Clear();

            CssCadInterface.GetWorkNum(ref iLcaseNum, ref chWorkCombType[0]);
            TWorkName szWorkName_;
            for (int i = 0; i < iLcaseNum; i++) {
                // The case index goes in by reference together with the first byte of each name
                // buffer.
                CssCadInterface.GetWorkName(ref i, ref szWorkName[0], ref szSimpleWorkName[0]);
                szWorkName_ = new TWorkName();
                szWorkName_.szWorkName = TGsGlobal.ConertANSIDataToUnicodeString(szWorkName);
                // Temperature cases keep their full name as the short name, so 升温 stays 升温,
                // matching the defaults in InitWorkName.
                if (szWorkName_.szWorkName.Contains("温")) {
                    szWorkName_.szSimpleWorkName = szWorkName_.szWorkName;
                }
                else if (szWorkName_.szWorkName.Contains("风")) {
                    // Wind short names become the text before 度 plus 风. For 90度风荷载, IndexOf gives
                    // 2, Remove(2) keeps 90, and the short name is 90风. A wind name without 度
                    // keeps the short name from CssCadInterface.
                    int index = szWorkName_.szWorkName.IndexOf("度");
                    if (index >= 0)
                        szWorkName_.szSimpleWorkName = szWorkName_.szWorkName.Remove(index) + "风";
                    else
                        szWorkName_.szSimpleWorkName = TGsGlobal.ConertANSIDataToUnicodeString(szSimpleWorkName);
                }
                else {
                    szWorkName_.szSimpleWorkName = TGsGlobal.ConertANSIDataToUnicodeString(szSimpleWorkName);
                }
                // The combination type is taken from the array filled by GetWorkNum, by position.
                szWorkName_.chWorkCombType = chWorkCombType[i];
                szWorkNameList.Add(szWorkName_);
            }
            return;
        }

        // 从Revit同步工况信息数据到GSCAD
        public void WriteWorkNameRevitToRENVEVEL() {
            // Thirty slots, matching the 30-name limit that GetWorkNameData places on a list read
            // from Revit.
            sbyte[] chWorkCombType = new sbyte[30];
            sbyte[] szWorkName;       // 工况名称
            sbyte[] szSimpleWorkName; // 简化工况名称

            int iLcaseNum = (short)szWorkNameList.Count;
            for (int i = 0; i < iLcaseNum; i++) {
                chWorkCombType[i] = szWorkNameList[i].chWorkCombType;
            }
            // The count and all combination types are sent in one call before any per-case names.
            CssCadInterface.SetWorkNum(ref iLcaseNum, ref chWorkCombType[0]);

            for (int i = 0; i < iLcaseNum; i++) {
                // Names are converted from Unicode to ANSI bytes and passed by their first
                // element.
                szWorkName = TGsGlobal.ConvertUnicodeStringToANSIData(szWorkNameList[i].szWorkName);
                // Temperature and wind cases always go back to the engine with the bare short
                // names "温" and "风". The direction and sign text that WriteWorkNameRENVEVELToRevit
                // added is never sent back.
                if (szWorkNameList[i].szWorkName.Contains("温")) {
                    szSimpleWorkName = TGsGlobal.ConvertUnicodeStringToANSIData("温");
                }
                else if (szWorkNameList[i].szWorkName.Contains("风")) {
                    szSimpleWorkName = TGsGlobal.ConvertUnicodeStringToANSIData("风");
                }
                else {
                    szSimpleWorkName = TGsGlobal.ConvertUnicodeStringToANSIData(szWorkNameList[i].szSimpleWorkName);
                }
                // The same case index i is used for the engine call and for the list position.
                CssCadInterface.SetWorkName(ref i, ref szWorkName[0], ref szSimpleWorkName[0]);
            }
            return;
        }

        // 初始化工况信息
        public void InitWorkName() {
            // Rebuilds the fifteen default cases. Their order fixes the numbers GetCaseNo returns:
            // 恒 is case 1, 活 case 2, and 270风 case 15. Each chWorkCombType is what
            // WriteWorkNameRevitToRENVEVEL sends for that case.
            szWorkNameList.Clear();
            TWorkName tWorkName = new TWorkName();
            tWorkName.szWorkName = "重力恒载"; tWorkName.szSimpleWorkName = "恒"; tWorkName.chWorkCombType = 1;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "重力活载"; tWorkName.szSimpleWorkName = "活"; tWorkName.chWorkCombType = 3;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "土压力"; tWorkName.szSimpleWorkName = "土"; tWorkName.chWorkCombType = 2;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "水压力"; tWorkName.szSimpleWorkName = "水"; tWorkName.chWorkCombType = 2;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "预应力"; tWorkName.szSimpleWorkName = "预"; tWorkName.chWorkCombType = 1;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "雪荷载"; tWorkName.szSimpleWorkName = "雪"; tWorkName.chWorkCombType = 10;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "升温"; tWorkName.szSimpleWorkName = "升温"; tWorkName.chWorkCombType = 6;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "降温"; tWorkName.szSimpleWorkName = "降温"; tWorkName.chWorkCombType = 6;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "人防荷载"; tWorkName.szSimpleWorkName = "人"; tWorkName.chWorkCombType = 9;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "施工荷载"; tWorkName.szSimpleWorkName = "施"; tWorkName.chWorkCombType = 11;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "消防荷载"; tWorkName.szSimpleWorkName = "消"; tWorkName.chWorkCombType = 13;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            // The four wind short names follow the same angle-plus-风 pattern that
            // WriteWorkNameRENVEVELToRevit derives from full names.
            tWorkName.szWorkName = "0度风荷载"; tWorkName.szSimpleWorkName = "0风"; tWorkName.chWorkCombType = 5;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "90度风荷载"; tWorkName.szSimpleWorkName = "90风"; tWorkName.chWorkCombType = 5;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "180度风荷载"; tWorkName.szSimpleWorkName = "180风"; tWorkName.chWorkCombType = 5;
            szWorkNameList.Add(tWorkName);
            tWorkName = new TWorkName();
            tWorkName.szWorkName = "270度风荷载"; tWorkName.szSimpleWorkName = "270风"; tWorkName.chWorkCombType = 5;
            szWorkNameList.Add(tWorkName);

        }

        // 按工况简称得到工况号
        public short GetCaseNo(string cLoadStr) {
            // Returns the 1-based position of the first case whose short name begins cLoadStr, or
            // -1 when none does. With the default list, 雪荷载 fails 恒 through 预 and matches 雪 at
            // index 5, giving 6. The earliest listed case wins, so list order decides ties.
            short cLoadCase = -1;//ErrCode
            for (short i = (short)szWorkNameList.Count(), j = 0; j < i; j++) {
                if (cLoadStr.IndexOf(szWorkNameList[j].szSimpleWorkName) == 0) {
                    cLoadCase = (short)(j + 1);
                    break;
                }
            }
            return cLoadCase;
        }

        // 从工况名称得到工况方向
        public sbyte GetchCoord(string cLoadStr) {
            // Checks run top to bottom and the first substring found decides; a name holding both
            // 局部1 and 总体X gives 1. 12面 and 13面 share codes 2 and 3 with 局部2 and 局部3. Both 重力方向 and
            // no match at all give 6.
            if (cLoadStr.Contains("局部1")) {
                return 1;
            }
            else if (cLoadStr.Contains("局部2")) {
                return 2;
            }
            else if (cLoadStr.Contains("局部3")) {
                return 3;
            }
            else if (cLoadStr.Contains("总体X")) {
                return 4;
            }
            else if (cLoadStr.Contains("总体Y")) {
                return 5;
            }
            else if (cLoadStr.Contains("重力方向")) {
                return 6;
            }
            else if (cLoadStr.Contains("12面")) {
                return 2;
            }
            else if (cLoadStr.Contains("13面")) {
                return 3;
            }
            else {
                return 6;
            }
        }

        // 获取3.0文字类型
        public Autodesk.Revit.DB.TextNoteType GetTextNoteType(Document doc) {
            // Collects every text note type in the document. With none, the user is warned and
            // null is returned.
            IList<Element> textTypes = new FilteredElementCollector(doc).OfClass(typeof(TextNoteType)).ToElements();
            if (textTypes.Count <= 0) {
                System.Windows.Forms.MessageBox.Show("没有找到字库！");
                return null;
            }

            // First choice is a type whose name contains the current height as text, e.g. 2.5f
            // becomes "2.5".
            string strH = m_fFontH.ToString();
            foreach (var i in textTypes) {
                TextNoteType j = i as TextNoteType;
                if (j.Name.Contains(strH)) {
                    return j;
                }
            }

            // The fallbacks try 2.5, 3.0 and 3.5 in turn and record the chosen height in m_fFontH,
            // so later calls look for that height first.
            foreach (var i in textTypes) {
                TextNoteType j = i as TextNoteType;
                if (j.Name.Contains("2.5")) {
                    m_fFontH = 2.5f;
                    return j;
                }
            }

            foreach (var i in textTypes) {
                TextNoteType j = i as TextNoteType;
                if (j.Name.Contains("3.0")) {
                    m_fFontH = 3.0f;
                    return j;
                }
            }

            foreach (var i in textTypes) {
                TextNoteType j = i as TextNoteType;
                if (j.Name.Contains("3.5")) {
                    m_fFontH = 3.5f;
                    return j;
                }
            }

            // No name matched any height; m_fFontH is left as it was.
            return null;
        }

        // 将文本框中的字符串转为数组
        private short[] GetTextBoxDataShortArray(string text) {
            // Splits on ASCII comma, full-width comma and space, then parses each piece as Int16;
            // "1,3，5" gives {1,3,5}. More than 15 pieces yields an empty array rather than a
            // shortened one. An empty piece, as from a comma followed by a space, makes
            // Convert.ToInt16 throw, and the calling Get*Data catches it.
            List<short> shortList = new List<short>();
            string[] strArray = text.Split(',', '，', ' ');
            if ((strArray.Count()) <= 15) {
                shortList.AddRange(strArray.ToList().Select(v => Convert.ToInt16(v)));
            }
            return shortList.ToArray();
        }

        // 将short数组转为字符串
        private string GetShortArrayString(short[] array) {
            // Joins with plain commas and no trailing comma, the form GetTextBoxDataShortArray
            // splits back. The last element is appended separately, so the array must hold at
            // least one element.
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < array.Count() - 1; i++) {
                builder.Append(array[i].ToString() + ",");
            }
            builder.Append(array.Last().ToString());
            return builder.ToString();
        }

        // 将文本框中的字符串转为字节数组
        private sbyte[] GetTextBoxDataSbyteArray(string text) {
            // Splits like the short version but allows up to 30 pieces. Each piece is parsed as a
            // byte from 0 to 255 and then reinterpreted as sbyte, so "200" becomes -56.
            List<sbyte> sbyteList = new List<sbyte>();
            string[] strArray = text.Split(',', '，', ' ');
            if ((strArray.Count()) <= 30) {
                sbyteList.AddRange(strArray.ToList().Select(v => (sbyte)Convert.ToByte(v)));
            }
            return sbyteList.ToArray();
        }

        // 将字节数组转为字符串
        private string GetSbyteArrayString(sbyte[] array) {
            // Comma-joins sbyte values, e.g. {1,3,2} gives "1,3,2". As with the other joiners, the
            // array must be non-empty.
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < array.Count() - 1; i++) {
                builder.Append(array[i].ToString() + ",");
            }
            builder.Append(array.Last().ToString());
            return builder.ToString();
        }

        // 将浮点数组转为字符串
        private string GetFloatArrayString(float[] array) {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < array.Count() - 1; i++) {
                builder.Append(array[i].ToString() + ",");
            }
            builder.Append(array.Last().ToString());
            return builder.ToString();
        }

        // 将文本框中的字符串转为浮点数组
        private float[] GetTextBoxDataFloatArray(string text) {
            List<float> floatList = new List<float>();
            string[] strArray = text.Split(',', '，');
            if ((strArray.Count()) <= 15) {
                floatList.AddRange(strArray.ToList().Select(v => (float)Convert.ToDouble(v)));
            }
            return floatList.ToArray();
        }

        // 将字符数组转为字符串
        private string GetStringArrayString(string[] array) {
            // Null entries become empty slots: {"a", null, "b"} gives "a,,b", and a null last
            // entry leaves a trailing comma.
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < array.Count() - 1; i++) {
                if (array[i] != null)
                    builder.Append(array[i] + ",");
                else
                    builder.Append(",");
            }
            if (array.Last() != null)
                builder.Append(array.Last().ToString());
            return builder.ToString();
        }

        // 将文本框中的字符串转为字符串数组
        private string[] GetTextBoxDataStringArray(string text) {
            // Splits on either comma and returns up to 15 strings unchanged. Empty slots come back
            // as empty strings, not null.
            List<string> stringList = new List<string>();
            string[] strArray = text.Split(',','，');
            if ((strArray.Count()) <= 15) {
                stringList.AddRange(strArray.ToList().Select(v => Convert.ToString(v)));
            }
            return stringList.ToArray();
        }

        // 将字符数组转为字符串
        private string GetStringArrayStringForWaveName(string[] array) {
            // Same as GetStringArrayString but separated by '?', so a wave name may contain
            // commas. {"w1", null} gives "w1?".
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < array.Count() - 1; i++) {
                if (array[i] != null)
                    builder.Append(array[i] + "?");
                else
                    builder.Append("?");
            }
            if (array.Last() != null)
                builder.Append(array.Last().ToString());
            return builder.ToString();
        }

        // 将文本框中的字符串转为字符串数组
        private string[] GetTextBoxDataStringArrayForWaveName(string text) {
            // Reverses the '?' join: "w1?" gives {"w1", ""}, so a null stored slot comes back as
            // an empty string. More than 15 pieces gives an empty array.
            List<string> stringList = new List<string>();
            string[] strArray = text.Split('?');
            if ((strArray.Count()) <= 15) {
                stringList.AddRange(strArray.ToList().Select(v => Convert.ToString(v)));
            }
            return stringList.ToArray();
        }

        // 写GnSetGeneralInformSchemaData
        public void SetGeneralInformSchemaData() {
            // Every write changes the document, so the caller must have a Revit transaction open.
            // The sections are written in this order. An exception stops the rest and is
            // reported in a message, so the sections after the failing one keep their earlier
            // stored data.
            try {
                SetWorkNameSchemaData();
                SetColLoadSchemaData();
                SetBeamLoadSchemaData();
                SetSlabLoadSchemaData();
                SetWallLoadSchemaData();
                SetBrickLoadSchemaData();
                SetGenSchemaData();
                SetQuakeSchemaData();
                SetWindSchemaData();
                SetModSchemaData();
                SetMaterialSchemaData();
                SetBaseSchemaData();
                SetDynSchemaData();
                SetBrickSchemaData();
                SetGabledFrameLoadSchemaData();
                SetPlaneTrussLoadSchemaData();
                SetSpaceTrussLoadSchemaData();
            }
            catch (System.Exception ex) {
                // The exception is not rethrown, so the caller continues normally after the
                // message.
                string message = ex.Message;
                MessageBox.Show("保存Revit设计信息出错!" + message);
            }
        }

        // 读取GnSetGeneralInformSchemaData
        public void GetGeneralInformSchemaData() {
            // Each section is read on its own. The schema getter returns null when nothing is
            // stored, and the parser then returns false. Failed case lists fall back to the
            // fifteen defaults, while failed load lists fall back to empty.
            if (!GetWorkNameData(GetWorkNameSchemaData()))
                InitWorkName();
            if (!GetColLoadData(GetColLoadSchemaData()))
                szColLoadList.Clear();
            if (!GetBeamLoadData(GetBeamLoadSchemaData()))
                szBeamLoadList.Clear();
            if (!GetSlabLoadData(GetSlabLoadSchemaData()))
                szSlabLoadList.Clear();
            if (!GetWallLoadData(GetWallLoadSchemaData()))
                szWallLoadList.Clear();
            if (!GetBrickLoadData(GetBrickLoadSchemaData()))
                szBrickLoadList.Clear();
            // The parsers write properties into the existing object by reflection, so the object
            // must exist first; the ?? makes sure of that. If parsing fails part way, the
            // half-filled object is replaced by a new default one instead of being kept.
            Gen = Gen ?? new CGen();
            if (!GetGenData(GetGenSchemaData()))
                Gen = new CGen();
            Quake = Quake ?? new CQuake();
            if (!GetQuakeData(GetQuakeSchemaData()))
                Quake = new CQuake();
            Wind = Wind ?? new CWind();
            if (!GetWindData(GetWindSchemaData()))
                Wind = new CWind();
            Mod = Mod ?? new CMod();
            if (!GetModData(GetModSchemaData()))
                Mod = new CMod();
            Material = Material ?? new CMaterial();
            if (!GetMaterialData(GetMaterialSchemaData()))
                Material = new CMaterial();
            Base = Base ?? new CBase();
            if (!GetBaseData(GetBaseSchemaData()))
                Base = new CBase();
            Dyn = Dyn ?? new CDyn();
            if (!GetDynData(GetDynSchemaData()))
                Dyn = new CDyn();
            Brick = Brick ?? new CBrick();
            if (!GetBrickData(GetBrickSchemaData()))
                Brick = new CBrick();
            // The frame and truss objects are restored here like the others, though
            // WriteRevitToRENVEVEL sends none of them to CssCadInterface.
            gabledFrameLoad = gabledFrameLoad ?? new CGabledFrameLoad();
            if (!GetGabledFrameLoadInfoData(GetGabledFrameLoadSchemaData()))
                gabledFrameLoad = new CGabledFrameLoad();
            planeTrussLoad = planeTrussLoad ?? new CPlaneTrussLoad();
            if (!GetPlaneTrussLoadInfoData(GetPlaneTrussLoadSchemaData()))
                planeTrussLoad = new CPlaneTrussLoad();
            spaceTrussLoad = spaceTrussLoad ?? new CSpaceTrussLoad();
            if (!GetSpaceTrussLoadInfoData(GetSpaceTrussLoadSchemaData()))
                spaceTrussLoad = new CSpaceTrussLoad();
        }

        // 写工况信息
        private void SetWorkNameSchemaData() {
            // Every section is stored as one entity on the project's ProjectInformation element,
            // one entity per schema GUID.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            // Schema.Lookup finds a schema already registered in the Revit session by its GUID.
            // The builder runs only when there is none. It defines public read and write access
            // and a single string-to-string map field, GsParameters, which every getter reads by
            // that name.
            Schema schema = Schema.Lookup(m_WorkNameschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_WorkNameschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSWorkNameInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            // The map is built before the old entity is removed, so an exception in
            // SaveWorkNameData leaves the earlier stored entity in place.
            entity.Set<IDictionary<string, string>>(field, SaveWorkNameData());
            // The earlier entity for this schema is deleted and replaced as a whole, so keys
            // missing from the new map are not kept.
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到工况信息
        private Dictionary<string, string> SaveWorkNameData() {
            // Writes three keys: full names and short names joined with commas, and combination
            // types through GetSbyteArrayString. Names must not contain either kind of comma,
            // because GetWorkNameData splits on both and restores the defaults when the two counts
            // differ.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // 获取工况名称
            short floorLoadNum = (short)szWorkNameList.Count();
            // 面积荷载信息
            StringBuilder floorWorkName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            for (int i = 0; i < floorLoadNum - 1; i++) {
                floorWorkName.Append(szWorkNameList[i].szWorkName + ",");
            }
            // The last name is appended without a separator, so the list must hold at least one
            // case.
            floorWorkName.Append(szWorkNameList[floorLoadNum - 1].szWorkName);
            dic.Add("工况名称", floorWorkName.ToString());

            // 获取简化工况名称
            StringBuilder simplefloorWorkName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            for (int i = 0; i < floorLoadNum - 1; i++) {
                simplefloorWorkName.Append(szWorkNameList[i].szSimpleWorkName + ",");
            }
            simplefloorWorkName.Append(szWorkNameList[floorLoadNum - 1].szSimpleWorkName);
            dic.Add("工况简单名称", simplefloorWorkName.ToString());

            // 获取工况组合类型
            sbyte[] chWorkCombType = new sbyte[floorLoadNum];
            // Types are written in list order, e.g. the first three defaults give "1,3,2".
            // GetWorkNameData matches them back to names by position.
            for (short i = 0; i < floorLoadNum; i++) {
                chWorkCombType[i] = szWorkNameList[i].chWorkCombType;
            }
            dic.Add("工况组合类型", GetSbyteArrayString(chWorkCombType));
            return dic;
        }

        // 读工况信息
        private bool GetWorkNameData(IDictionary<string, string> dic) {
            // Returns false when no names are read, for example when the name and short-name
            // counts differ, when there are more than 30, or when either key is missing. In that
            // case the caller restores the default cases.
            try {
                if (dic == null) return false;
                // The list is cleared before parsing, so a false return leaves it empty until the
                // caller runs InitWorkName.
                szWorkNameList.Clear();
                TWorkName aWorkName;
                string floorWorkNameStr = null, simplefloorWorkNameStr = null, floorWorkCombTypeStr = null;
                // 获取传入的不同荷载信息
                foreach (var i in dic) {
                    if (i.Key.Contains("工况组合类型")) {
                        floorWorkCombTypeStr = i.Value;
                    }
                    else if (i.Key.Contains("工况名称")) {
                        floorWorkNameStr = i.Value;
                    }
                    else if (i.Key.Contains("工况简单名称")) {
                        simplefloorWorkNameStr = i.Value;
                    }
                }
                // Names are only restored when both name keys are present and split into the same
                // count, at most 30.
                if ((floorWorkNameStr != null) && (simplefloorWorkNameStr != null)) {
                    // 获取工况名称
                    string[] floorWorkNameList = floorWorkNameStr.Split(',', '，');
                    // 获取简化工况名称
                    string[] simplefloorWorkNameList = simplefloorWorkNameStr.Split(',', '，');
                    // 防止自动转换符号修改文本框
                    if (floorWorkNameList.Count() <= 30 && floorWorkNameList.Count() == simplefloorWorkNameList.Count()) {
                        // 写入工况信息
                        for (int i = 0; i < floorWorkNameList.Count(); i++) {
                            aWorkName = new TWorkName();
                            aWorkName.szWorkName = floorWorkNameList[i];
                            aWorkName.szSimpleWorkName = simplefloorWorkNameList[i];
                            szWorkNameList.Add(aWorkName);
                        }
                    }
                }
                // With no names restored, the combination types are not read at all.
                if (szWorkNameList.Count() == 0) return false;
                // 获取工况组合类型
                if (floorWorkCombTypeStr != null) {
                    // 转换为数组
                    sbyte[] floorWorkCombTypeArray = GetTextBoxDataSbyteArray(floorWorkCombTypeStr);
                    // Name j takes type entry j. The type array needs at least as many entries as
                    // there are names; a shorter one throws, and the catch turns that into a false
                    // return. When the type key is absent, each case keeps whatever value a new
                    // TWorkName holds.
                    for (short i = (short)szWorkNameList.Count(), j = 0; j < i; j++) {
                        szWorkNameList[j].chWorkCombType = floorWorkCombTypeArray[j];
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit工况信息出错!");
                return false;
            }
            return true;
        }

        // 获取工况
        private IDictionary<string, string> GetWorkNameSchemaData() {
            // Returns null when the schema is not registered in this session. Any exception while
            // fetching or reading the entity also becomes null, which the matching parser treats
            // as nothing stored.
            try {
                Schema schema = Schema.Lookup(m_WorkNameschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写柱荷载信息
        public void SetColLoadSchemaData() {
            // Same storage pattern as the case list, under the column-load GUID and the schema
            // name GSColLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_ColLoadschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_ColLoadschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSColLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            // The new map is built before the old entity is deleted, so a failure while building
            // keeps the old one.
            entity.Set<IDictionary<string, string>>(field, SaveColLoadData());

            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到柱荷载信息
        public Dictionary<string, string> SaveColLoadData() {
            // Two keys, 荷载类型 and 荷载名称, each join one field of every record with the full-width
            // question mark. Records (A,p1) and (B,p2) give "A？B" and "p1？p2". An empty list
            // writes two empty strings.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // 获取柱荷载类型（Y/N/0~6）
            short floorLoadNum = (short)szColLoadList.Count();
            // 柱荷载汇总
            StringBuilder floorLoadType = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadType.Append(szColLoadList[i].sLoadTypeName + "？");
                }
                floorLoadType.Append(szColLoadList[floorLoadNum - 1].sLoadTypeName);
            }
            dic.Add("荷载类型", floorLoadType.ToString());
            // 获取柱荷载参数值
            StringBuilder floorLoadName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadName.Append(szColLoadList[i].sParameter + "？");
                }
                floorLoadName.Append(szColLoadList[floorLoadNum - 1].sParameter);
            }
            dic.Add("荷载名称", floorLoadName.ToString());
            return dic;
        }

        // 读柱荷载信息
        public bool GetColLoadData(IDictionary<string, string> dic) {
            // Returns true even when nothing is restored. Empty strings or differing piece counts
            // leave the list empty without an error; only a null map or an exception gives false.
            try {
                if (dic == null) return false;
                szColLoadList.Clear();
                TLoadRecord aColLoad;
                string floorLoadType = null, floorLoadName = null;
                // 获取传入的不同荷载信息
                foreach (var i in dic) {
                    if (i.Key.Contains("荷载类型")) {
                        floorLoadType = i.Value;
                    }
                    else if (i.Key.Contains("荷载名称")) {
                        floorLoadName = i.Value;
                    }
                }
                if ((floorLoadType != null) && (floorLoadName != null)
                     && (floorLoadType.Length > 0) && (floorLoadName.Length > 0)) {
                    // Pieces are paired by position. A type or parameter containing ？ adds a
                    // piece, and the counts then no longer match.
                    string[] typeList = floorLoadType.Split('？');
                    string[] nameList = floorLoadName.Split('？');
                    if (typeList.Count() == nameList.Count() && typeList.Count() > 0) {
                        for (int i = 0; i < typeList.Count(); i++) {
                            aColLoad = new TLoadRecord();
                            aColLoad.sLoadTypeName = typeList[i];
                            aColLoad.sParameter = nameList[i];
                            szColLoadList.Add(aColLoad);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit柱荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取柱荷载
        public IDictionary<string, string> GetColLoadSchemaData() {
            // Null when no column schema exists or the read throws.
            try {
                Schema schema = Schema.Lookup(m_ColLoadschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写梁荷载信息
        public void SetBeamLoadSchemaData() {
            // Beam loads use their own GUID and the schema name GSBeamLoadInform but the same
            // single map field.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_BeamLoadschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_BeamLoadschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSBeamLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveBeamLoadData());

            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到梁荷载信息
        public Dictionary<string, string> SaveBeamLoadData() {
            // Same two-key ？-joined layout as the column loads. An empty beam list stores empty
            // strings, which read back as an empty list.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // 获取梁荷载类型（Y/N/0~6）
            short floorLoadNum = (short)szBeamLoadList.Count();
            // 梁荷载汇总
            StringBuilder floorLoadType = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadType.Append(szBeamLoadList[i].sLoadTypeName + "？");
                }
                floorLoadType.Append(szBeamLoadList[floorLoadNum - 1].sLoadTypeName);
            }
            dic.Add("荷载类型", floorLoadType.ToString());
            // 获取梁荷载参数值
            StringBuilder floorLoadName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadName.Append(szBeamLoadList[i].sParameter + "？");
                }
                floorLoadName.Append(szBeamLoadList[floorLoadNum - 1].sParameter);
            }
            dic.Add("荷载名称", floorLoadName.ToString());
            return dic;
        }

        // 读梁荷载信息
        public bool GetBeamLoadData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                // Cleared before parsing, so every outcome other than a null map replaces the beam
                // list.
                szBeamLoadList.Clear();
                TLoadRecord aBeamLoad;
                string floorLoadType = null, floorLoadName = null;
                // 获取传入的不同荷载信息
                foreach (var i in dic) {
                    if (i.Key.Contains("荷载类型")) {
                        floorLoadType = i.Value;
                    }
                    else if (i.Key.Contains("荷载名称")) {
                        floorLoadName = i.Value;
                    }
                }
                if ((floorLoadType != null) && (floorLoadName != null)
                     && (floorLoadType.Length > 0) && (floorLoadName.Length > 0)) {
                    string[] typeList = floorLoadType.Split('？');
                    string[] nameList = floorLoadName.Split('？');
                    // Unequal piece counts restore nothing but still return true.
                    if (typeList.Count() == nameList.Count() && typeList.Count() > 0) {
                        for (int i = 0; i < typeList.Count(); i++) {
                            aBeamLoad = new TLoadRecord();
                            aBeamLoad.sLoadTypeName = typeList[i];
                            aBeamLoad.sParameter = nameList[i];
                            szBeamLoadList.Add(aBeamLoad);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit梁荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取梁荷载
        public IDictionary<string, string> GetBeamLoadSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_BeamLoadschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写板荷载信息
        public void SetSlabLoadSchemaData() {
            // Slab loads follow the same pattern under the schema name GSSlabLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_SlabLoadschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_SlabLoadschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSSlabLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveSlabLoadData());

            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到板荷载信息
        public Dictionary<string, string> SaveSlabLoadData() {
            // Type names and parameters are stored in two parallel ？-joined strings, in list
            // order.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // 获取板荷载类型（Y/N/0~6）
            short floorLoadNum = (short)szSlabLoadList.Count();
            // 板荷载汇总
            StringBuilder floorLoadType = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadType.Append(szSlabLoadList[i].sLoadTypeName + "？");
                }
                floorLoadType.Append(szSlabLoadList[floorLoadNum - 1].sLoadTypeName);
            }
            dic.Add("荷载类型", floorLoadType.ToString());
            // 获取板荷载参数值
            StringBuilder floorLoadName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadName.Append(szSlabLoadList[i].sParameter + "？");
                }
                floorLoadName.Append(szSlabLoadList[floorLoadNum - 1].sParameter);
            }
            dic.Add("荷载名称", floorLoadName.ToString());
            return dic;
        }

        // 读板荷载信息
        public bool GetSlabLoadData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                szSlabLoadList.Clear();
                TLoadRecord aSlabLoad;
                string floorLoadType = null, floorLoadName = null;
                // 获取传入的不同荷载信息
                foreach (var i in dic) {
                    if (i.Key.Contains("荷载类型")) {
                        floorLoadType = i.Value;
                    }
                    else if (i.Key.Contains("荷载名称")) {
                        floorLoadName = i.Value;
                    }
                }
                // Both strings must be non-empty; otherwise the slab list stays empty and the
                // method still returns true.
                if ((floorLoadType != null) && (floorLoadName != null)
                     && (floorLoadType.Length > 0) && (floorLoadName.Length > 0)) {
                    string[] typeList = floorLoadType.Split('？');
                    string[] nameList = floorLoadName.Split('？');
                    if (typeList.Count() == nameList.Count() && typeList.Count() > 0) {
                        for (int i = 0; i < typeList.Count(); i++) {
                            aSlabLoad = new TLoadRecord();
                            aSlabLoad.sLoadTypeName = typeList[i];
                            aSlabLoad.sParameter = nameList[i];
                            szSlabLoadList.Add(aSlabLoad);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit板荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取板荷载
        public IDictionary<string, string> GetSlabLoadSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_SlabLoadschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写墙荷载信息
        public void SetWallLoadSchemaData() {
            // Wall loads follow the same pattern under the schema name GSWallLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_WallLoadschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_WallLoadschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSWallLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveWallLoadData());

            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到墙荷载信息
        public Dictionary<string, string> SaveWallLoadData() {
            // Same layout as the other load lists. Record i sits in slot i of both strings.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // 获取墙荷载类型（Y/N/0~6）
            short floorLoadNum = (short)szWallLoadList.Count();
            // 墙荷载汇总
            StringBuilder floorLoadType = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadType.Append(szWallLoadList[i].sLoadTypeName + "？");
                }
                floorLoadType.Append(szWallLoadList[floorLoadNum - 1].sLoadTypeName);
            }
            dic.Add("荷载类型", floorLoadType.ToString());
            // 获取墙荷载参数值
            StringBuilder floorLoadName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadName.Append(szWallLoadList[i].sParameter + "？");
                }
                floorLoadName.Append(szWallLoadList[floorLoadNum - 1].sParameter);
            }
            dic.Add("荷载名称", floorLoadName.ToString());
            return dic;
        }

        // 读墙荷载信息
        public bool GetWallLoadData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                szWallLoadList.Clear();
                TLoadRecord aWallLoad;
                string floorLoadType = null, floorLoadName = null;
                // 获取传入的不同荷载信息
                foreach (var i in dic) {
                    if (i.Key.Contains("荷载类型")) {
                        floorLoadType = i.Value;
                    }
                    else if (i.Key.Contains("荷载名称")) {
                        floorLoadName = i.Value;
                    }
                }
                if ((floorLoadType != null) && (floorLoadName != null)
                    && (floorLoadType.Length > 0) && (floorLoadName.Length > 0)) {
                    // Splitting "A？B" gives {"A","B"}, and each index pairs a type with its
                    // parameter.
                    string[] typeList = floorLoadType.Split('？');
                    string[] nameList = floorLoadName.Split('？');
                    if (typeList.Count() == nameList.Count() && typeList.Count() > 0) {
                        for (int i = 0; i < typeList.Count(); i++) {
                            aWallLoad = new TLoadRecord();
                            aWallLoad.sLoadTypeName = typeList[i];
                            aWallLoad.sParameter = nameList[i];
                            szWallLoadList.Add(aWallLoad);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit墙荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取墙荷载
        public IDictionary<string, string> GetWallLoadSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_WallLoadschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写砖墙荷载信息
        public void SetBrickLoadSchemaData() {
            // Brick wall loads follow the same pattern under the schema name GSBrickLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_BrickLoadschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_BrickLoadschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSBrickLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveBrickLoadData());

            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到砖墙荷载信息
        public Dictionary<string, string> SaveBrickLoadData() {
            // Same two-key ？-joined layout. The ？ is the full-width character, not ASCII '?'.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // 获取砖墙荷载类型（Y/N/0~6）
            short floorLoadNum = (short)szBrickLoadList.Count();
            // 砖墙荷载汇总
            StringBuilder floorLoadType = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadType.Append(szBrickLoadList[i].sLoadTypeName + "？");
                }
                floorLoadType.Append(szBrickLoadList[floorLoadNum - 1].sLoadTypeName);
            }
            dic.Add("荷载类型", floorLoadType.ToString());
            // 获取砖墙荷载参数值
            StringBuilder floorLoadName = new StringBuilder();
            // 从第一项只读工况开始读取数据
            if (floorLoadNum > 0) {
                for (int i = 0; i < floorLoadNum - 1; i++) {
                    floorLoadName.Append(szBrickLoadList[i].sParameter + "？");
                }
                floorLoadName.Append(szBrickLoadList[floorLoadNum - 1].sParameter);
            }
            dic.Add("荷载名称", floorLoadName.ToString());
            return dic;
        }

        // 读砖墙荷载信息
        public bool GetBrickLoadData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                szBrickLoadList.Clear();
                TLoadRecord aBrickLoad;
                string floorLoadType = null, floorLoadName = null;
                // 获取传入的不同荷载信息
                foreach (var i in dic) {
                    if (i.Key.Contains("荷载类型")) {
                        floorLoadType = i.Value;
                    }
                    else if (i.Key.Contains("荷载名称")) {
                        floorLoadName = i.Value;
                    }
                }
                // Empty or missing strings leave the brick list empty and the method still returns
                // true.
                if ((floorLoadType != null) && (floorLoadName != null)
                    && (floorLoadType.Length > 0) && (floorLoadName.Length > 0)) {
                    string[] typeList = floorLoadType.Split('？');
                    string[] nameList = floorLoadName.Split('？');
                    if (typeList.Count() == nameList.Count() && typeList.Count() > 0) {
                        for (int i = 0; i < typeList.Count(); i++) {
                            aBrickLoad = new TLoadRecord();
                            aBrickLoad.sLoadTypeName = typeList[i];
                            aBrickLoad.sParameter = nameList[i];
                            szBrickLoadList.Add(aBrickLoad);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit砖墙荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取砖墙荷载
        public IDictionary<string, string> GetBrickLoadSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_BrickLoadschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写总信息
        private void SetGenSchemaData() {
            // General settings are stored under the schema name GSGenInform, keyed by CGen
            // property names.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_GENschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_GENschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSGenInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveGenData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到总信息
        private Dictionary<string, string> SaveGenData() {
            // Walks every public CGen property by reflection and keys the map by property name.
            // Short arrays are comma-joined; every other value uses ToString. A new CGen property
            // gets a key here automatically, but GetGenData parses it as sbyte unless its name is
            // added to one of the Gen lists.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            foreach (var i in typeof(CGen).GetProperties()) {
                if (GenShortArrayfileds.Contains(i.Name)) {
                    // These short arrays must hold at least one element, because the joiner
                    // appends the last one separately.
                    dic.Add(i.Name, GetShortArrayString((short[])i.GetValue(Gen, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(Gen, null).ToString());
                }
            }
            return dic;
        }

        // 读总信息
        private bool GetGenData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                // Only keys present in the map are applied. Properties with no stored key keep the
                // values already on Gen.
                foreach (var i in typeof(CGen).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        if (GenShortfileds.Contains(i.Name)) {
                            // Convert.ToInt16 throws on text outside -32768 to 32767. The catch
                            // then returns false and the caller resets Gen.
                            i.SetValue(Gen, Convert.ToInt16(dic[i.Name]), null);
                        }
                        else if (GenFloatfileds.Contains(i.Name)) {
                            i.SetValue(Gen, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                        else if (GenShortArrayfileds.Contains(i.Name)) {
                            // An array of more than 15 stored values comes back empty, not
                            // truncated.
                            i.SetValue(Gen, GetTextBoxDataShortArray(dic[i.Name]), null);
                        }
                        else {
                            // Any unlisted property is parsed as sbyte. A value outside -128 to
                            // 127 throws and the whole section falls back to defaults.
                            i.SetValue(Gen, Convert.ToSByte(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit总信息出错!");
                return false;
            }
            return true;
        }

        // 获取总信息
        private IDictionary<string, string> GetGenSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_GENschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写地震信息
        private void SetQuakeSchemaData() {
            // Seismic settings are stored under the schema name GSQuakeInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_QuakeschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_QuakeschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSQuakeInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveQuakeData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到地震信息
        private Dictionary<string, string> SaveQuakeData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Short and float arrays are comma-joined by name list; every other CQuake property is
            // written with ToString.
            foreach (var i in typeof(CQuake).GetProperties()) {
                if (QuakeShortArrayfileds.Contains(i.Name)) {
                    dic.Add(i.Name, GetShortArrayString((short[])i.GetValue(Quake, null)));
                }
                else if (QuakeFloatArrayfileds.Contains(i.Name)) {
                    dic.Add(i.Name, GetFloatArrayString((float[])i.GetValue(Quake, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(Quake, null).ToString());
                }
            }
            return dic;
        }

        // 读地震信息
        private bool GetQuakeData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                // The name lists are checked in order: float, then short array, then float array,
                // then the two byte names, and sbyte for everything else.
                foreach (var i in typeof(CQuake).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        if (QuakeFloatfileds.Contains(i.Name)) {
                            i.SetValue(Quake, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                        else if (QuakeShortArrayfileds.Contains(i.Name)) {
                            i.SetValue(Quake, GetTextBoxDataShortArray(dic[i.Name]), null);
                        }
                        else if (QuakeFloatArrayfileds.Contains(i.Name)) {
                            // Float arrays split only on commas, and more than 15 values yields an
                            // empty array.
                            i.SetValue(Quake, GetTextBoxDataFloatArray(dic[i.Name]), null);
                        }
                        else if (i.Name == "NMode" || i.Name == "MaxNMode") {
                            // NMode and MaxNMode are parsed as byte, 0 to 255, by name rather than
                            // through a list.
                            i.SetValue(Quake, Convert.ToByte(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(Quake, Convert.ToSByte(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit地震信息出错!");
                return false;
            }
            return true;
        }

        // 获取地震信息
        private IDictionary<string, string> GetQuakeSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_QuakeschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写风信息
        public void SetWindSchemaData() {
            // Wind settings are stored under the schema name GSWindInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_WindschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_WindschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSWindInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveWindData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到风信息
        private Dictionary<string, string> SaveWindData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Only float arrays get special joining. CWind has no short-array case, so any other
            // property is written with ToString.
            foreach (var i in typeof(CWind).GetProperties()) {
                if (WindFloatArrayfileds.Contains(i.Name)) {
                    dic.Add(i.Name, GetFloatArrayString((float[])i.GetValue(Wind, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(Wind, null).ToString());
                }
            }
            return dic;
        }

        // 读风信息
        public bool GetWindData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                // Parse order: float names, then short names, then float arrays, with sbyte for
                // anything else.
                foreach (var i in typeof(CWind).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        if (WindFloatfileds.Contains(i.Name)) {
                            i.SetValue(Wind, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                        else if (WindShortfileds.Contains(i.Name)) {
                            i.SetValue(Wind, Convert.ToInt16(dic[i.Name]), null);
                        }
                        else if (WindFloatArrayfileds.Contains(i.Name)) {
                            i.SetValue(Wind, GetTextBoxDataFloatArray(dic[i.Name]), null);
                        }
                        else {
                            // An unlisted CWind property holding a value outside the sbyte range
                            // throws, and the caller then resets Wind to defaults.
                            i.SetValue(Wind, Convert.ToSByte(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit风计算信息出错!");
                return false;
            }
            return true;
        }

        // 获取风信息
        public IDictionary<string, string> GetWindSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_WindschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写修改调整信息
        private void SetModSchemaData() {
            // Adjustment settings are stored under the schema name GSModInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_ModschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_ModschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSModInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveModData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到修改调整信息
        private Dictionary<string, string> SaveModData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // LiveDiscounts is the only array here. Every other CMod property is written with
            // ToString.
            foreach (var i in typeof(CMod).GetProperties()) {
                if (i.Name == "LiveDiscounts") {
                    dic.Add(i.Name, GetFloatArrayString((float[])i.GetValue(Mod, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(Mod, null).ToString());
                }
            }
            return dic;
        }

        // 读修改调整信息
        private bool GetModData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CMod).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // LIve and MaxArange are parsed as sbyte and LiveDiscounts as a float
                        // array; every other CMod property is parsed as float.
                        if (i.Name == "LIve" || i.Name == "MaxArange") {
                            i.SetValue(Mod, Convert.ToSByte(dic[i.Name]), null);
                        }
                        else if (i.Name == "LiveDiscounts") {
                            i.SetValue(Mod, GetTextBoxDataFloatArray(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(Mod, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit调整信息出错!");
                return false;
            }
            return true;
        }

        // 获取修改调整信息
        private IDictionary<string, string> GetModSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_ModschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写材料信息
        private void SetMaterialSchemaData() {
            // Material settings are stored under the schema name GSMaterialInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_MaterialschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_MaterialschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSMaterialInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveMaterialData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到材料信息
        private Dictionary<string, string> SaveMaterialData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Every CMaterial property is written with ToString. GetMaterialData picks each type
            // back by name.
            foreach (var i in typeof(CMaterial).GetProperties()) {
                dic.Add(i.Name, i.GetValue(Material, null).ToString());
            }
            return dic;
        }

        // 读材料信息
        private bool GetMaterialData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CMaterial).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // SteelNo and SectionSteelNo are parsed as sbyte; ACa, BCb, WallProtect
                        // and SlabProtect as Int16; everything else as float.
                        if (i.Name == "SteelNo" || i.Name == "SectionSteelNo") {
                            i.SetValue(Material, Convert.ToSByte(dic[i.Name]), null);
                        }
                        else if (i.Name == "ACa" || i.Name == "BCb" || i.Name == "WallProtect" || i.Name == "SlabProtect") {
                            i.SetValue(Material, Convert.ToInt16(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(Material, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit材料信息出错!");
                return false;
            }
            return true;
        }

        // 获取材料信息
        private IDictionary<string, string> GetMaterialSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_MaterialschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写地下室信息
        private void SetBaseSchemaData() {
            // Basement settings are stored under the schema name GSBaseInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_BASEschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_BASEschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSBaseInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveBaseData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到地下室信息
        private Dictionary<string, string> SaveBaseData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Every CBase property is written with ToString.
            foreach (var i in typeof(CBase).GetProperties()) {
                dic.Add(i.Name, i.GetValue(Base, null).ToString());
            }
            return dic;
        }

        // 读地下室信息
        private bool GetBaseData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CBase).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // Every stored CBase key is parsed as float, so CBase is read back
                        // correctly only while all its properties are float.
                        i.SetValue(Base, (float)Convert.ToDouble(dic[i.Name]), null);
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit地下室信息出错!");
                return false;
            }
            return true;
        }

        // 获取地下室信息
        private IDictionary<string, string> GetBaseSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_BASEschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写时程分析信息
        private void SetDynSchemaData() {
            // Time-history settings are stored under the schema name GSDynInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_DynschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_DynschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSDynInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveDynData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到时程信息
        private Dictionary<string, string> SaveDynData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            foreach (var i in typeof(CDyn).GetProperties()) {
                // WaveName is joined with '?' instead of commas. Every other CDyn property uses
                // ToString.
                if (i.Name == "WaveName") {
                    dic.Add(i.Name, GetStringArrayStringForWaveName((string[])i.GetValue(Dyn, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(Dyn, null).ToString());
                }
            }
            return dic;
        }

        // 读时程信息
        private bool GetDynData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CDyn).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // The wave names come back as strings, with an empty string in place of
                        // any null slot.
                        if (i.Name == "WaveName") {
                            i.SetValue(Dyn, GetTextBoxDataStringArrayForWaveName(dic[i.Name]), null);
                        }
                        else if (i.Name == "NumWave") {
                            // NumWave is parsed as Int16 and every other CDyn property as float.
                            i.SetValue(Dyn, Convert.ToInt16(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(Dyn, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit时程分析信息出错!");
                return false;
            }
            return true;
        }

        // 获取时程信息
        private IDictionary<string, string> GetDynSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_DynschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写砖混信息
        private void SetBrickSchemaData() {
            // Masonry settings are stored under the schema name GSBrickInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_BrickschemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_BrickschemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSBrickInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveBrickData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到砖混信息
        private Dictionary<string, string> SaveBrickData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            // Every CBrick property is written with ToString. GetBrickData uses BrickFloatfileds
            // to tell floats from sbytes.
            foreach (var i in typeof(CBrick).GetProperties()) {
                dic.Add(i.Name, i.GetValue(Brick, null).ToString());
            }
            return dic;
        }

        // 读砖混信息
        private bool GetBrickData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CBrick).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // Listed names are parsed as float and all others as sbyte.
                        if (BrickFloatfileds.Contains(i.Name)) {
                            i.SetValue(Brick, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(Brick, Convert.ToSByte(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit砖混信息出错!");
                return false;
            }
            return true;
        }

        // 获取砖混信息
        private IDictionary<string, string> GetBrickSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_BrickschemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写门式刚架荷载信息
        public void SetGabledFrameLoadSchemaData() {
            // Gabled-frame loads are stored under the schema name GSGabledFrameLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_gabledFrameLoadSchemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_gabledFrameLoadSchemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSGabledFrameLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveGabledFrameLoadData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到门式刚架荷载信息
        private Dictionary<string, string> SaveGabledFrameLoadData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            foreach (var i in typeof(CGabledFrameLoad).GetProperties()) {
                // MBwl is the only array and is comma-joined; the other properties use ToString.
                if (i.Name == "MBwl") {
                    dic.Add(i.Name, GetFloatArrayString((float[])i.GetValue(gabledFrameLoad, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(gabledFrameLoad, null).ToString());
                }
            }
            return dic;
        }

        // 读门式刚架荷载信息
        public bool GetGabledFrameLoadInfoData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CGabledFrameLoad).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // MBwl is restored as a float array of at most 15 values. MWin, SRg,
                        // ByGuifan and BuildingType are parsed as sbyte, and the rest as float.
                        if (i.Name == "MBwl") {
                            i.SetValue(gabledFrameLoad, GetTextBoxDataFloatArray(dic[i.Name]), null);
                        }
                        else if (i.Name == "MWin" || i.Name == "SRg" || i.Name == "ByGuifan"
                            || i.Name == "BuildingType") {
                            i.SetValue(gabledFrameLoad, Convert.ToSByte(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(gabledFrameLoad, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit门式刚架荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取门式刚架荷载信息
        public IDictionary<string, string> GetGabledFrameLoadSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_gabledFrameLoadSchemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写平面桁架荷载信息
        public void SetPlaneTrussLoadSchemaData() {
            // Plane-truss loads are stored under the schema name GSPlaneTrussLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_planeTrussLoadSchemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_planeTrussLoadSchemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSPlaneTrussLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SavePlaneTrussLoadData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到平面桁架荷载信息
        private Dictionary<string, string> SavePlaneTrussLoadData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            foreach (var i in typeof(CPlaneTrussLoad).GetProperties()) {
                // Same layout as the gabled-frame section: MBwl comma-joined, everything else via
                // ToString.
                if (i.Name == "MBwl") {
                    dic.Add(i.Name, GetFloatArrayString((float[])i.GetValue(planeTrussLoad, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(planeTrussLoad, null).ToString());
                }
            }
            return dic;
        }

        // 读平面桁架荷载信息
        public bool GetPlaneTrussLoadInfoData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CPlaneTrussLoad).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        // Same type rules as the gabled-frame reader: MBwl float array, four sbyte
                        // names, and float for the rest.
                        if (i.Name == "MBwl") {
                            i.SetValue(planeTrussLoad, GetTextBoxDataFloatArray(dic[i.Name]), null);
                        }
                        else if (i.Name == "MWin" || i.Name == "SRg" || i.Name == "ByGuifan"
                            || i.Name == "BuildingType") {
                            i.SetValue(planeTrussLoad, Convert.ToSByte(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(planeTrussLoad, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit平面桁架荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取平面桁架荷载信息
        public IDictionary<string, string> GetPlaneTrussLoadSchemaData() {
            try {
                Schema schema = Schema.Lookup(m_planeTrussLoadSchemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }

        // 写网架网壳荷载信息
        public void SetSpaceTrussLoadSchemaData() {
            // Space-truss loads are stored under the schema name GSSpaceTrussLoadInform.
            Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;
            Schema schema = Schema.Lookup(m_spaceTrussLoadSchemaId);
            if (null == schema) {
                SchemaBuilder builder = new SchemaBuilder(m_spaceTrussLoadSchemaId);
                builder.SetReadAccessLevel(AccessLevel.Public);
                builder.SetWriteAccessLevel(AccessLevel.Public);
                builder.SetSchemaName("GSSpaceTrussLoadInform");
                builder.AddMapField("GsParameters", typeof(string), typeof(string));
                schema = builder.Finish();
            }
            Field field = schema.GetField("GsParameters");
            Entity entity = new Entity(schema);
            entity.Set<IDictionary<string, string>>(field, SaveSpaceTrussLoadData());
            if (element.GetEntity(schema).IsValid())
                element.DeleteEntity(schema);
            element.SetEntity(entity);
        }

        // 得到网架网壳荷载信息
        private Dictionary<string, string> SaveSpaceTrussLoadData() {
            Dictionary<string, string> dic = new Dictionary<string, string>();

            foreach (var i in typeof(CSpaceTrussLoad).GetProperties()) {
                // MBwl is comma-joined and the other properties use ToString.
                if (i.Name == "MBwl") {
                    dic.Add(i.Name, GetFloatArrayString((float[])i.GetValue(spaceTrussLoad, null)));
                }
                else {
                    dic.Add(i.Name, i.GetValue(spaceTrussLoad, null).ToString());
                }
            }
            return dic;
        }

        // 读网架网壳荷载信息
        public bool GetSpaceTrussLoadInfoData(IDictionary<string, string> dic) {
            try {
                if (dic == null) return false;
                foreach (var i in typeof(CSpaceTrussLoad).GetProperties()) {
                    if (dic.Keys.Contains(i.Name)) {
                        if (i.Name == "MBwl") {
                            i.SetValue(spaceTrussLoad, GetTextBoxDataFloatArray(dic[i.Name]), null);
                        }
                        else if (i.Name == "MWin" || i.Name == "SRg") {
                            i.SetValue(spaceTrussLoad, Convert.ToSByte(dic[i.Name]), null);
                        }
                        else {
                            i.SetValue(spaceTrussLoad, (float)Convert.ToDouble(dic[i.Name]), null);
                        }
                    }
                }
            }
            catch (System.Exception) {
                MessageBox.Show("访问Revit网架网壳荷载信息出错!");
                return false;
            }
            return true;
        }

        // 获取网架网壳荷载信息
        public IDictionary<string, string> GetSpaceTrussLoadSchemaData() {
            try {
                // Null when no space-truss schema is registered or the read throws. The caller
                // then resets spaceTrussLoad to defaults.
                Schema schema = Schema.Lookup(m_spaceTrussLoadSchemaId);
                if (schema == null) return null;
                Element element = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ProjectInformation;//project info
                Entity entity = element.GetEntity(schema);
                return entity.Get<IDictionary<string, string>>("GsParameters");
            }
            catch (System.Exception) {
                return null;
            }
        }
    }
}
