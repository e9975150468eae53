/*
 * Manages loads kept in two places: member-kind load tables held in States.m_cGeneralInform and
 * saved to the document, and the string parameters 荷载1 to 荷载9 on Revit elements. Integer kinds are
 * 0 beam, 1 column, 2 wall, 3 slab and 4 brick wall, and any other number is treated as beam.
 * Every table edit is followed by saving that table. Replacing a load rewrites the matching
 * element parameters first and then drops the old table entry. Load strings become load objects by
 * dispatching on the numeric load type.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 荷载表（梁 0、柱 1、墙 2、板 3、砖墙 4）与构件上“荷载1”~“荷载9”参数中的荷载
    /// </summary>
    public static partial class TGsGlobal
    {
        private const int MAX_ELEMENT_LOAD = 9;

        /// <summary>
        /// Two-way lookup between load type codes and names: an unknown code gives an empty name,
        /// and an unknown name gives 0.
        /// </summary>
        private static readonly Dictionary<int, string> m_pLoadTypeNames = new Dictionary<int, string>
        {
            { 10, "温差" }, { 24, "折线荷载" }, { 25, "抛物线荷载" }, { 41, "均布力" }, { 42, "集中力" }, { 44, "局部梯形力" },
            { 46, "均布力偶" }, { 47, "集中力偶" }, { 48, "风压" }, { 51, "面均布力" }, { 52, "面梯形力" }, { 53, "面风压" },
            { 54, "面线均布力" }, { 81, "温度梯度" },
        };

        public static string GetLoadTypeName(int iLoadType)
        {
            string sName;
            return m_pLoadTypeNames.TryGetValue(iLoadType, out sName) ? sName : "";
        }

        /// <summary>
        /// 荷载类型名称对应的类型号；未知名称返回 0
        /// </summary>
        public static int GetLoadType(string sLoadTypeName)
        {
            foreach (KeyValuePair<int, string> pair in m_pLoadTypeNames)
            {
                if (pair.Value == sLoadTypeName) return pair.Key;
            }
            return 0;
        }

        /// <summary>
        /// 工况名称在工况表中的序号（从 1 起）；没有时返回 -1
        /// </summary>
        public static short GetLoadCaseNoFromString(string sCaseName)
        {
            // The first case with an equal name wins, numbered from 1 in list order.
            List<TWorkName> works = States.m_cGeneralInform.szWorkNameList;
            for (int i = 0; i < works.Count; i++)
            {
                if (works[i].szWorkName == sCaseName) return (short)(i + 1);
            }
            return -1;
        }

        /// <summary>
        /// 由荷载族类型名（工况+方向+荷载串）生成荷载；iResultType 为 2 时线荷载带边号（墙）
        /// </summary>
        public static CFemLoad ParseGsLoadString(int iLoadType, int iResultType, string sLoad)
        {
            if (string.IsNullOrEmpty(sLoad)) return null;
            // A string whose case number is zero or less gives null, and so does any type code not
            // handled below.
            short oCaseNo = States.m_cGeneralInform.GetCaseNo(sLoad);
            if (oCaseNo <= 0) return null;
            sbyte chCoord = States.m_cGeneralInform.GetchCoord(sLoad);
            // The edge flag goes only to the uniform and concentrated force parsers, and it is set
            // only when iResultType is 2.
            sbyte chJudgeEdge = (sbyte)(iResultType == 2 ? 1 : 0);
            switch (iLoadType)
            {
                case 10: return CFemDeltT.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 24: return CFemBroken.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 25: return CFemParabola.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 41: return CFemUniForce.GetLoadFromStr(oCaseNo, chCoord, sLoad, null, chJudgeEdge);
                case 42: return CFemConForce.GetLoadFromStr(oCaseNo, chCoord, sLoad, null, chJudgeEdge);
                case 44: return CFemLocTrapeForce.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 46: return CFemUniMoment.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 47: return CFemConMoment.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 48: return CFemLineWindUni.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 51: return CFemPlainUniForce.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 52: return CFemPlainDisForce.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 53: return CFemPlainWindUni.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 54: return CFemPlainLineUni.GetLoadFromStr(oCaseNo, chCoord, sLoad);
                case 81: return CFemGradT.GetLoadFromStr(oCaseNo, chCoord, sLoad);
            }
            return null;
        }

        /// <summary>
        /// 荷载表当前行的荷载，只取解析出的第一个；不合法时提示并返回 null
        /// </summary>
        public static CFemLoad ReadTableLoad(FormParamTable pTable, System.Func<string, TLinkedList<CFemLoad>, bool> parse)
        {
            TLinkedList<CFemLoad> pFemLoadList = new TLinkedList<CFemLoad>();
            // The parse delegate fills the list and reports success, and only the first load it
            // produced is used.
            if (parse(pTable.GetCurLoadParameter(), pFemLoadList))
            {
                return pFemLoadList.First.Value;
            }
            System.Windows.Forms.MessageBox.Show("参数表中荷载参数不合法！");
            return null;
        }

        public static List<TLoadRecord> GetLoadTable(int type)
        {
            TGeneralInform inform = States.m_cGeneralInform;
            switch (type)
            {
                case 1: return inform.szColLoadList;
                case 2: return inform.szWallLoadList;
                case 3: return inform.szSlabLoadList;
                case 4: return inform.szBrickLoadList;
                // Returns the live list, so callers change the table itself. Kind 0 and any
                // unlisted kind select the beam table.
                default: return inform.szBeamLoadList;
            }
        }

        public static bool HasSameLoad(List<TLoadRecord> list, string sLoadTypeName, string sParameter)
        {
            return list.Any(r => r.sLoadTypeName == sLoadTypeName && r.sParameter == sParameter);
        }

        public static void AddLoadToLoadList(List<TLoadRecord> list, string sLoadTypeName, string sParameter)
        {
            // A record is skipped only when both its type name and its parameter equal an existing
            // record. The same parameter under another type name is still added.
            if (!HasSameLoad(list, sLoadTypeName, sParameter))
                list.Add(new TLoadRecord { sLoadTypeName = sLoadTypeName, sParameter = sParameter });
        }

        public static void AddLoadToLoadList(int type, string sLoadTypeName, string sParameter)
        {
            // The table is saved even when the record was a duplicate, so this overload needs the
            // same open transaction as SaveLoadTable.
            AddLoadToLoadList(GetLoadTable(type), sLoadTypeName, sParameter);
            SaveLoadTable(type);
        }

        /// <summary>
        /// 荷载表改为 records（荷载表窗口中的各行）并存入文档
        /// </summary>
        public static void SetLoadList(int type, List<TLoadRecord> records)
        {
            List<TLoadRecord> list = GetLoadTable(type);
            // Rows are re-added through the duplicate check, so repeated rows in records collapse
            // to their first occurrence and the order is kept.
            list.Clear();
            foreach (TLoadRecord r in records) AddLoadToLoadList(list, r.sLoadTypeName, r.sParameter);
            SaveLoadTable(type);
        }

        public static void DeleteLoadFromLoadList(int type, string sLoadTypeName, string sParameter)
        {
            // Removes every record matching both fields, then saves.
            GetLoadTable(type).RemoveAll(r => r.sLoadTypeName == sLoadTypeName && r.sParameter == sParameter);
            SaveLoadTable(type);
        }

        /// <summary>
        /// 文档中存有该类荷载表时读入(没有时保留当前表)
        /// </summary>
        public static void ReadLoadTable(EParameterTableType type)
        {
            // This method is keyed by EParameterTableType rather than the integer kind, and other
            // table types do nothing.
            TGeneralInform inform = States.m_cGeneralInform;
            switch (type)
            {
                case EParameterTableType.BeamLoad: inform.GetBeamLoadData(inform.GetBeamLoadSchemaData()); break;
                case EParameterTableType.ColumnLoad: inform.GetColLoadData(inform.GetColLoadSchemaData()); break;
                case EParameterTableType.WallLoad: inform.GetWallLoadData(inform.GetWallLoadSchemaData()); break;
                case EParameterTableType.SlabLoad: inform.GetSlabLoadData(inform.GetSlabLoadSchemaData()); break;
                case EParameterTableType.BrickLoad: inform.GetBrickLoadData(inform.GetBrickLoadSchemaData()); break;
            }
        }

        /// <summary>
        /// 荷载表存入文档(项目信息的扩展存储)，须在事务中
        /// </summary>
        private static void SaveLoadTable(int type)
        {
            TGeneralInform inform = States.m_cGeneralInform;
            switch (type)
            {
                case 1: inform.SetColLoadSchemaData(); break;
                case 2: inform.SetWallLoadSchemaData(); break;
                case 3: inform.SetSlabLoadSchemaData(); break;
                case 4: inform.SetBrickLoadSchemaData(); break;
                default: inform.SetBeamLoadSchemaData(); break;
            }
        }

        private static BuiltInCategory GetLoadCategory(int type)
        {
            switch (type)
            {
                case 1: return BuiltInCategory.OST_StructuralColumns;
                case 2:
                // Wall and brick wall share the wall category, and GetElementsOwnedSameLoad tells
                // them apart by wall type name.
                case 4: return BuiltInCategory.OST_Walls;
                case 3: return BuiltInCategory.OST_Floors;
                default: return BuiltInCategory.OST_StructuralFraming;
            }
        }

        private static IEnumerable<Parameter> GetLoadParameters(Element element)
        {
            // The parameters are yielded lazily, and an element missing some of them simply yields
            // fewer.
            for (int i = 1; i <= MAX_ELEMENT_LOAD; i++)
            {
                Parameter param = element.LookupParameter("荷载" + i);
                if (param != null) yield return param;
            }
        }

        /// <summary>
        /// 该类构件中荷载参数含 sLoad 的构件（墙表不含砖墙，砖墙表只含类型名含“砖墙”的墙）
        /// </summary>
        public static List<Element> GetElementsOwnedSameLoad(int type, string sLoad)
        {
            // Beams, columns and slabs pass the kind test outright. For the wall kinds, "type name
            // contains 砖墙" must equal "kind is 4". A wall of type "240砖墙" is kept for kind 4 and
            // dropped for kind 2, and a wall-category element that is not a Wall counts as
            // non-brick. A load matches only by exact string equality with one of the parameters.
            return new FilteredElementCollector(GetDocument()).OfCategory(GetLoadCategory(type)).WhereElementIsNotElementType().ToElements()
                .Where(e => (type != 2 && type != 4 || ((e as Wall)?.WallType.Name.Contains("砖墙") == true) == (type == 4))
                    && GetLoadParameters(e).Any(p => p.AsString() == sLoad)).ToList();
        }

        public static bool LoadIsUsedInElements(int type, string sLoad)
        {
            return GetElementsOwnedSameLoad(type, sLoad).Count > 0;
        }

        /// <summary>
        /// 把构件中值为 sOldLoad 的荷载参数改为 sNewLoad（空串即删除该荷载）
        /// </summary>
        public static void ReplaceLoadOfElements(int type, string sOldLoad, string sNewLoad)
        {
            // The element list is built before any parameter changes, so the writes cannot change
            // which elements are visited. Only parameters exactly equal to sOldLoad that are not
            // read-only are set, and a null sNewLoad becomes the empty string.
            foreach (Element element in GetElementsOwnedSameLoad(type, sOldLoad))
            {
                foreach (Parameter param in GetLoadParameters(element))
                {
                    if (param.AsString() == sOldLoad && !param.IsReadOnly) param.Set(sNewLoad ?? "");
                }
            }
        }

        public static void ReplaceLoadOfElementsAndDeleteLoadInLoadList(int type, string sLoadTypeName, string sOldLoad, string sNewLoad)
        {
            // Elements are updated before the table entry is removed, and the removal also saves
            // the table.
            ReplaceLoadOfElements(type, sOldLoad, sNewLoad);
            DeleteLoadFromLoadList(type, sLoadTypeName, sOldLoad);
        }

        /// <summary>
        /// 该类构件的荷载标注
        /// </summary>
        public static TLinkedList<IndependentTag> GetLoadTagLinkedList(int type)
        {
            switch (type)
            {
                // Kinds 2 and 4 share wall tags, and slabs use floor tags with the
                // USERTYPE_SELFWEIGHT label type.
                case 1: return States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, (int)Label_User_Type.USERTYPE_COLUMN);
                case 2:
                case 4: return States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, (int)Label_User_Type.USERTYPE_WALL);
                case 3: return States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, (int)Label_User_Type.USERTYPE_SELFWEIGHT);
                default: return States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, (int)Label_User_Type.USERTYPE_BEAM);
            }
        }
    }
}
