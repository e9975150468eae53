/*
 * Builds lists of section family entries for column or beam categories in the current Revit
 * document. Each entry is a family name paired with its type (symbol) names.
 * CreateDefaultOldSectionData makes one entry per family in the default section library, putting
 * the library's default type name first and appending the document's own types of that family
 * without repeats. AddOtherSectionData then appends entries for the category's other document
 * families. It skips any family name already in the list and creates a default type for a family
 * that has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 截面类构件族数据
    /// </summary>
    public class CSectionFamilyData
    {
        //构件族名称
        public string m_familyName = "";
        //构件族类型名称列表
        public List<string> m_familySymbolNames = new List<string>();

        #region ///构造函数

        public CSectionFamilyData()
        { }
        #endregion

        /// <summary>
        /// 创建默认截面构件族数据（获取默认截面库中的信息，并与当前项目中相关构件进行匹配）
        /// </summary>
        /// <param name="isColumn"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public static List<CSectionFamilyData> CreateDefaultOldSectionData(bool isColumn, BuiltInCategory category)
        {
            List<CSectionFamilyData> outs = new List<CSectionFamilyData>();

            List<CDefaultSectionFamilyData> defaultSectionFamilys = null;
            // isColumn picks the manager's column or beam list, while category drives the document
            // lookups, so the two should agree.
            if (isColumn)
                defaultSectionFamilys = TGsGlobal.Application.DefaultSectionFamilyDataMangager.ColumnDatas;
            else
                defaultSectionFamilys = TGsGlobal.Application.DefaultSectionFamilyDataMangager.BeamDatas;
            foreach (CDefaultSectionFamilyData defaultSectionFamily in defaultSectionFamilys)
            {
                CSectionFamilyData sectionData = new CSectionFamilyData();
                sectionData.m_familyName = defaultSectionFamily.m_familyName;
                string defaultFamilySymbol = TGsGlobal.Application.DefaultSectionFamilyDataMangager.GetDefalutFamilySymbolName(isColumn, defaultSectionFamily.m_familyName);
                // The library default type name is added first, so it stays at index 0 and the
                // document's types are appended after it.
                sectionData.m_familySymbolNames.Add(defaultFamilySymbol);
                IList<FamilySymbol> tmpFamilySymbols = TGsGlobal.GetCurDocFamilySymbols(category, defaultSectionFamily.m_familyName);
                foreach (FamilySymbol tmpFamilySymbol in tmpFamilySymbols)
                {
                    // Names are compared exactly, so a document type named like the default is not
                    // added twice: default "A" with document types "A" and "B" gives ["A", "B"].
                    if (!sectionData.m_familySymbolNames.Contains(tmpFamilySymbol.Name))
                        sectionData.m_familySymbolNames.Add(tmpFamilySymbol.Name);
                }
                if (sectionData.m_familySymbolNames.Count == 0)
                {//当前没有该族构件Type
                    FamilySymbol newFamilySymbol = TGsGlobal.CreateDefaultFamilySymbol(category, defaultSectionFamily.m_familyName, null);
                    if (newFamilySymbol != null)
                        sectionData.m_familySymbolNames.Add(newFamilySymbol.Name);
                }
                // Each library family yields one entry, whether or not the document holds that
                // family.
                outs.Add(sectionData);
            }
            return outs;
        }

        /// <summary>
        /// 添加当前文档中的其它构件族类型
        /// </summary>
        /// <param name="isColumn"></param>
        /// <param name="category"></param>
        /// <param name="sectionFamilyDatas"></param>
        public static void AddOtherSectionData(bool isColumn, BuiltInCategory category, ref List<CSectionFamilyData> sectionFamilyDatas)
        {
            IList<Family> familys = TGsGlobal.GetCurDocFamilys(category);
            foreach (Family family in familys)
            {
                string familyName = family.Name;
                bool findFamilyName = false;
                // A linear search by exact family name; a match means an entry for this family is
                // already present, for example from the default library pass, so it is not listed
                // again.
                for(int i = 0; i < sectionFamilyDatas.Count; i++)
                {
                    if (sectionFamilyDatas[i].m_familyName == familyName)
                    {
                        findFamilyName = true;
                        break;
                    }
                }
                if (findFamilyName) continue;

                ICollection<ElementId> tmpFamilySymbolIds = family.GetFamilySymbolIds();
                // A family with no types gets a default type created first, so the symbol lookup
                // below can find it; the returned symbol is not used directly.
                if (tmpFamilySymbolIds.Count == 0)
                {
                    TGsGlobal.CreateDefaultFamilySymbol(category, familyName, null);
                }
                CSectionFamilyData sectionData = new CSectionFamilyData();
                sectionData.m_familyName = familyName;
                IList<FamilySymbol> tmpFamilySymbols = TGsGlobal.GetCurDocFamilySymbols(category, familyName);
                foreach (FamilySymbol tmpFamilySymbol in tmpFamilySymbols)
                {
                    // No duplicate check is made here, since all names come from one family's
                    // types.
                    sectionData.m_familySymbolNames.Add(tmpFamilySymbol.Name);
                }
                if (!isColumn || !TGsGlobal.States.GraphGroup.IsSteelShapedColLibFamily(familyName))
                {
                    if (!isColumn)
                    {
                        TGsGlobal.States.GraphGroup.IsSteelShapedBeamLibFamily(familyName);
                    }
                }
                // The entry is added to the caller's list in place, so later families in the loop
                // are also checked against it.
                sectionFamilyDatas.Add(sectionData);
            }
        }
    }
}
