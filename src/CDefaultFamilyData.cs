/*
 * Holds the built-in tables of default families. Column and beam sections form one set, and
 * precast slabs, beams, columns and walls form another. Each entry gives a family name, a short
 * name, a family file path relative to the family library, and default parameter names with their
 * values. The two managers pick the list for a member kind, take the first entry that matches a
 * short name, family name or type enum, and return a field of it. A miss gives null, a sentinel
 * enum value, or unchanged output lists. File paths are joined to
 * TGsGlobal.Application.FamilyLibDir only when asked for.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrivoNia
{
    /// <summary>
    /// 族库中的默认族：族名、简称、族文件（相对族库目录）及默认参数
    /// </summary>
    public abstract class CDefaultFamilyData
    {
        public string m_familyName;
        public string m_simpleName;
        public string m_sFilePath;
        /// <summary>
        /// m_paramNames and m_paramValues are parallel lists: the value at each index belongs to
        /// the name at the same index.
        /// </summary>
        public List<string> m_paramNames;
        public List<string> m_paramValues;

        protected CDefaultFamilyData(string sFamilyName, string sSimpleName, string sFilePath, string[] paramNames, string[] paramValues)
        {
            m_familyName = sFamilyName;
            m_simpleName = sSimpleName;
            m_sFilePath = sFilePath;
            // ToList copies the arrays, so later changes to the lists do not touch the arrays
            // passed in.
            m_paramNames = paramNames.ToList();
            m_paramValues = paramValues.ToList();
        }

        /// <summary>
        /// 默认类型名：各默认参数值以 x 相连，如 400x400
        /// </summary>
        public string GetFamilySymbolName()
        {
            // A rectangular beam with values {"200","500"} gives "200x500", and the circular
            // column with {"500"} gives "500".
            return string.Join("x", m_paramValues);
        }
    }

    public class CDefaultSectionFamilyData : CDefaultFamilyData
    {
        public ESectionType m_eSectionType;

        public CDefaultSectionFamilyData(ESectionType eType, string sFamilyName, string sSimpleName, string sFilePath, string[] paramNames, string[] paramValues)
            : base(sFamilyName, sSimpleName, sFilePath, paramNames, paramValues)
        {
            m_eSectionType = eType;
        }
    }

    public class CDefaultPrecastParamFamilyData : CDefaultFamilyData
    {
        public EParameterTableType m_eTableType;
        public EGSPrecastParamType m_eParamType;

        public CDefaultPrecastParamFamilyData(EParameterTableType eTableType, EGSPrecastParamType eParamType, string sFamilyName, string sSimpleName,
            string sFilePath, string[] paramNames, string[] paramValues)
            : base(sFamilyName, sSimpleName, sFilePath, paramNames, paramValues)
        {
            m_eTableType = eTableType;
            m_eParamType = eParamType;
        }
    }

    /// <summary>
    /// 默认截面族（柱、梁）
    /// </summary>
    public class CSectionFamilyDataManager
    {
        /// <summary>
        /// Each manager instance builds its own lists, and the lists are public, so a caller may
        /// add entries.
        /// </summary>
        public List<CDefaultSectionFamilyData> ColumnDatas = new List<CDefaultSectionFamilyData>
        {
            new CDefaultSectionFamilyData(ESectionType._RECT, "GS-矩形柱-混凝土", "矩形", "柱\\混凝土\\GS-矩形柱-混凝土.rfa", new[] { "b", "h" }, new[] { "400", "400" }),
            new CDefaultSectionFamilyData(ESectionType._CIRCLE, "GS-圆形柱-混凝土", "圆形", "柱\\混凝土\\GS-圆形柱-混凝土.rfa", new[] { "d" }, new[] { "500" }),
        };

        public List<CDefaultSectionFamilyData> BeamDatas = new List<CDefaultSectionFamilyData>
        {
            new CDefaultSectionFamilyData(ESectionType._RECT, "GS-矩形框架-混凝土", "矩形", "框架\\混凝土\\GS-矩形框架-混凝土.rfa", new[] { "b", "h" }, new[] { "200", "500" }),
        };

        public List<CDefaultSectionFamilyData> GetDefaultDatas(bool bIsColumn)
        {
            // True selects the column list and false the beam list, and every lookup below goes
            // through this choice.
            return bIsColumn ? ColumnDatas : BeamDatas;
        }

        /// <summary>
        /// 简称对应的默认族名；没有时返回 null
        /// </summary>
        public string GetDefaultFamilyName(bool bIsColumn, string sSimpleName)
        {
            // When more than one entry shares a short name, the first one in list order is used.
            CDefaultSectionFamilyData data = GetDefaultDatas(bIsColumn).FirstOrDefault(d => d.m_simpleName == sSimpleName);
            return data == null ? null : data.m_familyName;
        }

        public string GetDefaultSimpleName(bool bIsColumn, string sFamilyName)
        {
            CDefaultSectionFamilyData data = GetDefaultDatas(bIsColumn).FirstOrDefault(d => d.m_familyName == sFamilyName);
            return data == null ? null : data.m_simpleName;
        }

        public string GetDefalutFamilySymbolName(bool bIsColumn, string sFamilyName)
        {
            CDefaultSectionFamilyData data = GetDefaultDatas(bIsColumn).FirstOrDefault(d => d.m_familyName == sFamilyName);
            return data == null ? null : data.GetFamilySymbolName();
        }

        public ESectionType GetSectionType(bool bIsColumn, string sFamilyName)
        {
            CDefaultSectionFamilyData data = GetDefaultDatas(bIsColumn).FirstOrDefault(d => d.m_familyName == sFamilyName);
            // An unknown family name gives ESectionType._SECTION instead of null.
            return data == null ? ESectionType._SECTION : data.m_eSectionType;
        }

        public void GetDefaultParameterNameAndValue(ESectionType eType, bool bIsColumn, ref List<string> paramNames, ref List<string> paramValues)
        {
            // The entry is matched by section type, not by name. With no match the caller's lists
            // stay as they were.
            CDefaultSectionFamilyData data = GetDefaultDatas(bIsColumn).FirstOrDefault(d => d.m_eSectionType == eType);
            if (data == null) return;
            // New lists are returned, so a caller who edits them leaves the table's defaults
            // unchanged.
            paramNames = new List<string>(data.m_paramNames);
            paramValues = new List<string>(data.m_paramValues);
        }

        /// <summary>
        /// 截面类型的默认族文件全路径；没有时返回 null
        /// </summary>
        public string GetDefaultFamilyFilePath(ESectionType eType, bool bIsColumn)
        {
            CDefaultSectionFamilyData data = GetDefaultDatas(bIsColumn).FirstOrDefault(d => d.m_eSectionType == eType);
            // The relative path, for example "柱\\混凝土\\GS-矩形柱-混凝土.rfa", is joined to the family
            // library directory.
            return data == null ? null : Path.Combine(TGsGlobal.Application.FamilyLibDir, data.m_sFilePath);
        }
    }

    /// <summary>
    /// 默认预制构件族（叠合板、预制梁、预制柱、预制墙）
    /// </summary>
    public class CPrecastParamFamilyDataManager
    {
        /// <summary>
        /// There is one entry for each table type here, and each one also carries its precast
        /// parameter type.
        /// </summary>
        private readonly List<CDefaultPrecastParamFamilyData> m_pDatas = new List<CDefaultPrecastParamFamilyData>
        {
            new CDefaultPrecastParamFamilyData(EParameterTableType.DBSlab, EGSPrecastParamType._DBSLAB, "GS-叠合底板", "叠合底板",
                "装配\\叠合底板\\GS-叠合底板.rfa", new[] { "宽度", "跨度", "T" }, new[] { "1200", "3000", "60" }),
            new CDefaultPrecastParamFamilyData(EParameterTableType.PreBeam, EGSPrecastParamType._PREBEAM, "GS-预制梁", "预制梁",
                "装配\\预制梁\\GS-预制梁.rfa", new[] { "B", "H" }, new[] { "200", "500" }),
            new CDefaultPrecastParamFamilyData(EParameterTableType.PreCol, EGSPrecastParamType._PRECOL, "GS-预制柱", "预制柱",
                "装配\\预制柱\\GS-预制柱.rfa", new[] { "b", "h" }, new[] { "500", "500" }),
            new CDefaultPrecastParamFamilyData(EParameterTableType.PreWall, EGSPrecastParamType._PREWALLNQ, "GS-无洞口预制墙内墙板", "无洞口内墙板",
                "装配\\预制墙\\GS-无洞口预制墙内墙板.rfa", new[] { "厚度", "宽度" }, new[] { "200", "3000" }),
        };

        public List<CDefaultPrecastParamFamilyData> GetDefaultDatas(EParameterTableType eTableType)
        {
            // Each call builds a new filtered list. Callers may change that list, but the entries
            // in it are the shared ones.
            return m_pDatas.Where(d => d.m_eTableType == eTableType).ToList();
        }

        public string GetDefaultFamilyName(EParameterTableType eTableType, string sSimpleName)
        {
            CDefaultPrecastParamFamilyData data = GetDefaultDatas(eTableType).FirstOrDefault(d => d.m_simpleName == sSimpleName);
            return data == null ? null : data.m_familyName;
        }

        public string GetDefaultSimpleName(EParameterTableType eTableType, string sFamilyName)
        {
            CDefaultPrecastParamFamilyData data = GetDefaultDatas(eTableType).FirstOrDefault(d => d.m_familyName == sFamilyName);
            return data == null ? null : data.m_simpleName;
        }

        public string GetDefalutFamilySymbolName(EParameterTableType eTableType, string sFamilyName)
        {
            CDefaultPrecastParamFamilyData data = GetDefaultDatas(eTableType).FirstOrDefault(d => d.m_familyName == sFamilyName);
            return data == null ? null : data.GetFamilySymbolName();
        }

        public EGSPrecastParamType GetSectionType(EParameterTableType eTableType, string sFamilyName)
        {
            CDefaultPrecastParamFamilyData data = GetDefaultDatas(eTableType).FirstOrDefault(d => d.m_familyName == sFamilyName);
            // An unknown family name gives EGSPrecastParamType._UNKNOWN.
            return data == null ? EGSPrecastParamType._UNKNOWN : data.m_eParamType;
        }

        public void GetDefaultParameterNameAndValue(EGSPrecastParamType eParamType, EParameterTableType eTableType, ref List<string> paramNames, ref List<string> paramValues)
        {
            // Within the chosen table the entry is matched by parameter type. With no match the
            // output lists are left untouched.
            CDefaultPrecastParamFamilyData data = GetDefaultDatas(eTableType).FirstOrDefault(d => d.m_eParamType == eParamType);
            if (data == null) return;
            paramNames = new List<string>(data.m_paramNames);
            paramValues = new List<string>(data.m_paramValues);
        }

        public string GetDefaultFamilyFilePath(EGSPrecastParamType eParamType, EParameterTableType eTableType)
        {
            CDefaultPrecastParamFamilyData data = GetDefaultDatas(eTableType).FirstOrDefault(d => d.m_eParamType == eParamType);
            return data == null ? null : Path.Combine(TGsGlobal.Application.FamilyLibDir, data.m_sFilePath);
        }
    }
}
