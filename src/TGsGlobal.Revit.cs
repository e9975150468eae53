/*
 * Finds and manages elements of the document returned by GetDocument: families and family types of
 * a BuiltInCategory, wall and floor system types, levels, view family types, viewport labels and
 * rebar shapes, plus setters for cut and surface fill overrides. Every lookup runs a new
 * FilteredElementCollector and matches family and type names exactly, so the results reflect the
 * document at the time of the call and nothing is cached here. The create, duplicate, activate,
 * rename, delete and change-type helpers modify the document and so must run inside an open
 * transaction, such as the one RestartTransaction keeps. A type that is asked for by name but
 * missing is duplicated from the first type of its family.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    /// <summary>
    /// 当前文档中的族、类型、实例、标高、视图类型及显示替换
    /// </summary>
    public static partial class TGsGlobal
    {
        /// <summary>
        /// 比例尺表：下标为比例分母，ScaleBar[20] 即 1:20
        /// </summary>
        public static readonly short[] ScaleBar = Enumerable.Range(0, 1001).Select(i => (short)i).ToArray();

        public const string MaterialID = "MaterialID";                 //隧道构件材料编号的共享参数名

        /// <summary>
        /// 淡显：投影线与截面线为浅灰色
        /// </summary>
        public static OverrideGraphicSettings LightDisplayColor
        {
            get
            {
                // A new instance is built on each get, so a caller can change its copy without
                // affecting later callers. Only the projection and cut line colours are set, to
                // RGB 192,192,192.
                OverrideGraphicSettings ogs = new OverrideGraphicSettings();
                Color light = new Color(192, 192, 192);
                ogs.SetProjectionLineColor(light);
                ogs.SetCutLineColor(light);
                return ogs;
            }
        }

        #region 族与族类型
        public static List<Family> GetCurDocFamilys(BuiltInCategory category)
        {
            // Categories are compared by integer id, and families with no FamilyCategory are left
            // out.
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(Family)).Cast<Family>()
                .Where(f => f.FamilyCategory != null && f.FamilyCategory.Id.IntegerValue == (int)category).ToList();
        }

        public static Family FindCurDocFamily(BuiltInCategory category, string sFamilyName)
        {
            return GetCurDocFamilys(category).FirstOrDefault(f => f.Name == sFamilyName);
        }

        public static List<FamilySymbol> GetCurDocFamilySymbols(BuiltInCategory category, string sFamilyName = null)
        {
            // A null sFamilyName returns every type in the category.
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(FamilySymbol)).OfCategory(category).Cast<FamilySymbol>()
                .Where(s => sFamilyName == null || s.FamilyName == sFamilyName).ToList();
        }

        public static FamilySymbol FindCurDocFamilySymbol(BuiltInCategory category, string sFamilyName, string sSymbolName)
        {
            return GetCurDocFamilySymbols(category, sFamilyName).FirstOrDefault(s => s.Name == sSymbolName);
        }

        /// <summary>
        /// 取族的类型：族不在文档中时从族库目录载入；sSymbolName 为空取第一个类型，否则取同名类型，没有则复制出一个
        /// </summary>
        public static FamilySymbol CreateDefaultFamilySymbol(BuiltInCategory category, string sFamilyName, string sSymbolName)
        {
            Document doc = GetDocument();
            if (FindCurDocFamily(category, sFamilyName) == null)
            {
                string sPath = FindFamilyFile(sFamilyName);
                Family family;
                // The family file is loaded from the library directory only when no family of that
                // name is in the category. A missing file or a failed load returns null.
                if (sPath == null || !doc.LoadFamily(sPath, out family)) return null;
            }
            List<FamilySymbol> symbols = GetCurDocFamilySymbols(category, sFamilyName);
            if (symbols.Count == 0) return null;
            FamilySymbol symbol = string.IsNullOrEmpty(sSymbolName) ? symbols[0] : symbols.FirstOrDefault(s => s.Name == sSymbolName);
            // A name that is given but not found makes a copy of the first type under that name,
            // which modifies the document.
            if (symbol == null) symbol = CopyAFamilySymbol(symbols[0], sSymbolName);
            // Revit requires a type to be activated before instances of it can be placed.
            if (symbol != null && !symbol.IsActive) symbol.Activate();
            return symbol;
        }

        private static string FindFamilyFile(string sFamilyName)
        {
            string sDir = Application.FamilyLibDir;
            if (string.IsNullOrEmpty(sDir) || !Directory.Exists(sDir)) return null;
            // Searches every subdirectory for the exact file name and takes the first match that
            // GetFiles returns; a missing library directory gives null.
            return Directory.GetFiles(sDir, sFamilyName + ".rfa", SearchOption.AllDirectories).FirstOrDefault();
        }

        public static FamilySymbol CopyAFamilySymbol(FamilySymbol symbol, string sNewName)
        {
            return symbol.Duplicate(sNewName) as FamilySymbol;
        }

        public static void DeleteFamilySymbol(BuiltInCategory category, string sFamilyName, string sSymbolName)
        {
            FamilySymbol symbol = FindCurDocFamilySymbol(category, sFamilyName, sSymbolName);
            if (symbol != null) GetDocument().Delete(symbol.Id);
        }

        /// <summary>
        /// 把旧类型的所有实例改为新类型
        /// </summary>
        public static void ReplaceFamilySymbol(BuiltInCategory category, string sOldFamilyName, string sOldSymbolName, string sNewFamilyName, string sNewSymbolName)
        {
            FamilySymbol newSymbol = FindCurDocFamilySymbol(category, sNewFamilyName, sNewSymbolName);
            if (newSymbol == null) return;
            if (!newSymbol.IsActive) newSymbol.Activate();
            // Instances are matched on both family and type name, because the same type name can
            // occur in different families.
            List<ElementId> ids = GetAllFamilyInstances(category)
                .Where(i => i.Symbol.FamilyName == sOldFamilyName && i.Symbol.Name == sOldSymbolName).Select(i => i.Id).ToList();
            // All matched instances switch in one ChangeTypeId call; the new type was activated
            // above because Revit requires that for placed instances.
            if (ids.Count > 0) Element.ChangeTypeId(GetDocument(), ids, newSymbol.Id);
        }

        public static List<FamilyInstance> GetAllFamilyInstances(BuiltInCategory category)
        {
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(FamilyInstance)).OfCategory(category).Cast<FamilyInstance>().ToList();
        }

        public static void DeleteAllGSFamilyInstances(BuiltInCategory category, string sFamilyName, string sSymbolName)
        {
            List<ElementId> ids = GetAllFamilyInstances(category)
                .Where(i => i.Symbol.FamilyName == sFamilyName && i.Symbol.Name == sSymbolName).Select(i => i.Id).ToList();
            // The matched instances are deleted in a single Delete call, and nothing is called
            // when none match.
            if (ids.Count > 0) GetDocument().Delete(ids);
        }

        /// <summary>
        /// 元素存在、有效且属于该文档（静态缓存的族类型在换文档后须重取）
        /// </summary>
        public static bool IsValidIn(Element element, Document doc)
        {
            // IsValidObject turns false once the element is deleted or its document is closed, and
            // the Equals check rejects elements from another open document.
            return element != null && element.IsValidObject && element.Document.Equals(doc);
        }

        public static Parameter FindParameter(Element element, string sParamName)
        {
            return element.LookupParameter(sParamName);
        }
        #endregion

        #region 墙、板类型
        public static List<WallType> GetCurDocWallTypes()
        {
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(WallType)).Cast<WallType>().ToList();
        }

        public static WallType FindCurDocWallType(string sFamilyName, string sTypeName)
        {
            return GetCurDocWallTypes().FirstOrDefault(t => t.FamilyName == sFamilyName && t.Name == sTypeName);
        }

        /// <summary>
        /// sTypeName 为空取该系统族的第一个类型；否则取同名类型，没有则复制出一个
        /// </summary>
        public static WallType CreateDefaultWallType(string sFamilyName, string sTypeName)
        {
            // Types are narrowed to the family first, so types[0] is the source of any copy.
            List<WallType> types = GetCurDocWallTypes().Where(t => t.FamilyName == sFamilyName).ToList();
            if (types.Count == 0) return null;
            if (string.IsNullOrEmpty(sTypeName)) return types[0];
            // Duplicate runs only when no type has the name, because ?? evaluates its right side
            // lazily.
            return types.FirstOrDefault(t => t.Name == sTypeName) ?? types[0].Duplicate(sTypeName) as WallType;
        }

        public static void DeleteWallType(string sFamilyName, string sTypeName)
        {
            WallType type = FindCurDocWallType(sFamilyName, sTypeName);
            if (type != null) GetDocument().Delete(type.Id);
        }

        public static List<Wall> GetAllWallInstances(string sFamilyName)
        {
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(Wall)).Cast<Wall>()
                .Where(w => w.WallType != null && w.WallType.FamilyName == sFamilyName).ToList();
        }

        public static void ReplaceWallType(string sOldFamilyName, string sOldTypeName, string sNewFamilyName, string sNewTypeName)
        {
            WallType newType = FindCurDocWallType(sNewFamilyName, sNewTypeName);
            if (newType == null) return;
            List<ElementId> ids = GetAllWallInstances(sOldFamilyName).Where(w => w.WallType.Name == sOldTypeName).Select(w => w.Id).ToList();
            if (ids.Count > 0) Element.ChangeTypeId(GetDocument(), ids, newType.Id);
        }

        public static void DeleteAllGSWallInstances(string sFamilyName, string sTypeName)
        {
            List<ElementId> ids = GetAllWallInstances(sFamilyName).Where(w => w.WallType.Name == sTypeName).Select(w => w.Id).ToList();
            if (ids.Count > 0) GetDocument().Delete(ids);
        }

        public static List<FloorType> GetCurDocFloorTypes()
        {
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(FloorType)).Cast<FloorType>().ToList();
        }

        public static FloorType FindCurDocFloorType(string sFamilyName, string sTypeName)
        {
            return GetCurDocFloorTypes().FirstOrDefault(t => t.FamilyName == sFamilyName && t.Name == sTypeName);
        }

        public static FloorType CreateDefaultFloorType(string sFamilyName, string sTypeName)
        {
            // Follows the same rules as CreateDefaultWallType, but for floor types.
            List<FloorType> types = GetCurDocFloorTypes().Where(t => t.FamilyName == sFamilyName).ToList();
            if (types.Count == 0) return null;
            if (string.IsNullOrEmpty(sTypeName)) return types[0];
            return types.FirstOrDefault(t => t.Name == sTypeName) ?? types[0].Duplicate(sTypeName) as FloorType;
        }

        public static void DeleteFloorType(string sFamilyName, string sTypeName)
        {
            FloorType type = FindCurDocFloorType(sFamilyName, sTypeName);
            if (type != null) GetDocument().Delete(type.Id);
        }

        public static List<Floor> GetAllFloorInstances(string sFamilyName)
        {
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(Floor)).Cast<Floor>()
                .Where(f => f.FloorType != null && f.FloorType.FamilyName == sFamilyName).ToList();
        }

        public static void ReplaceFloorType(string sOldFamilyName, string sOldTypeName, string sNewFamilyName, string sNewTypeName)
        {
            FloorType newType = FindCurDocFloorType(sNewFamilyName, sNewTypeName);
            if (newType == null) return;
            List<ElementId> ids = GetAllFloorInstances(sOldFamilyName).Where(f => f.FloorType.Name == sOldTypeName).Select(f => f.Id).ToList();
            if (ids.Count > 0) Element.ChangeTypeId(GetDocument(), ids, newType.Id);
        }

        public static void DeleteAllGSFloorInstances(string sFamilyName, string sTypeName)
        {
            List<ElementId> ids = GetAllFloorInstances(sFamilyName).Where(f => f.FloorType.Name == sTypeName).Select(f => f.Id).ToList();
            if (ids.Count > 0) GetDocument().Delete(ids);
        }
        #endregion

        #region 标高、视图
        public static Element GetLevel(string sName)
        {
            // Returns the first level whose name matches exactly, as Element, or null.
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(Level)).FirstOrDefault(e => e.Name == sName);
        }

        /// <summary>
        /// 文档中的全部标高，按高程从低到高
        /// </summary>
        public static IEnumerable<Level> GetStruLayerLevel()
        {
            // The sorted result is turned into a list, so later renames or additions do not change
            // a list already returned.
            return new FilteredElementCollector(GetDocument()).OfClass(typeof(Level)).Cast<Level>().OrderBy(l => l.Elevation).ToList();
        }

        /// <summary>
        /// 已有同名标高时把它改名（名称后加 _1、_2 ...），让出该名称
        /// </summary>
        public static void RenameSameNameLevel(string sName)
        {
            Element level = GetLevel(sName);
            if (level == null) return;
            int i = 1;
            while (GetLevel(sName + "_" + i) != null) i++;
            level.Name = sName + "_" + i;
        }

        public static List<ViewPlan> GetStructViews(Document doc)
        {
            // Only non-template engineering plans, which are Revit's structural plan views, are
            // returned.
            return new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).Cast<ViewPlan>()
                .Where(v => !v.IsTemplate && v.ViewType == ViewType.EngineeringPlan).ToList();
        }

        /// <summary>
        /// 指定种类的视图类型：先按名称找，找不到取该种类的第一个
        /// </summary>
        private static ViewFamilyType GetViewFamilyType(Document doc, ViewFamily family, string sName)
        {
            List<ViewFamilyType> types = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .Where(t => t.ViewFamily == family).ToList();
            // Falls back to the first type of that view family when no name matches, and returns
            // null when the family has no types.
            return types.FirstOrDefault(t => t.Name == sName) ?? types.FirstOrDefault();
        }

        public static ViewFamilyType GetDraftingViewFamilyType(Document doc, string sName)
        {
            return GetViewFamilyType(doc, ViewFamily.Drafting, sName);
        }

        public static ViewFamilyType GetSectViewFamilyType(Document doc, string sName)
        {
            return GetViewFamilyType(doc, ViewFamily.Section, sName);
        }

        public static ViewFamilyType GetSteelViewFamilyType(Document doc, string sName)
        {
            return GetViewFamilyType(doc, ViewFamily.StructuralPlan, sName);
        }

        /// <summary>
        /// 视口标题改用名为 display 的视口标签：视口类型复制为同名类型并指向该标签
        /// </summary>
        public static void ReplaceViewPortLabelToGs(Document doc, ref Viewport pViewport, string display = "GS-视图名称+视图比例")
        {
            if (pViewport == null) return;
            // When no viewport label type has the display name, the viewport is left unchanged.
            FamilySymbol label = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_ViewportLabel)
                .Cast<FamilySymbol>().FirstOrDefault(s => s.Name == display);
            if (label == null) return;
            ElementType oldType = doc.GetElement(pViewport.GetTypeId()) as ElementType;
            if (oldType == null) return;
            // A viewport type with the display name is reused if one exists; otherwise the
            // viewport's current type is duplicated under that name, so only the first call
            // creates a type.
            ElementType newType = new FilteredElementCollector(doc).OfClass(typeof(ElementType)).OfCategory(BuiltInCategory.OST_Viewports)
                .Cast<ElementType>().FirstOrDefault(t => t.Name == display) ?? oldType.Duplicate(display);
            Parameter param = newType.get_Parameter(BuiltInParameter.VIEWPORT_ATTR_LABEL_TAG);
            // The label is set only when the parameter exists and is writable, but the viewport
            // still switches type in either case.
            if (param != null && !param.IsReadOnly) param.Set(label.Id);
            // The ref argument itself is never reassigned; only its type changes.
            if (pViewport.GetTypeId() != newType.Id) pViewport.ChangeTypeId(newType.Id);
        }

        public static RebarShape GetReBarShape(Document doc, string sName)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(RebarShape)).Cast<RebarShape>().FirstOrDefault(s => s.Name == sName);
        }
        #endregion

        #region 显示替换
        public static void GS_SetCutFillColor(Color color, ref OverrideGraphicSettings ogs)
        {
            // These setters cover foreground patterns only: "cut" writes the cut foreground and
            // "projection" writes the surface foreground of the given settings.
            ogs.SetCutForegroundPatternColor(color);
        }

        public static void GS_SetCutFillPatternId(ref FillPatternElement pattern, ref OverrideGraphicSettings ogs)
        {
            // A null pattern passes InvalidElementId, which clears the pattern override.
            ogs.SetCutForegroundPatternId(pattern != null ? pattern.Id : ElementId.InvalidElementId);
        }

        public static void GS_SetCutFillPatternVisible(bool bVisible, ref OverrideGraphicSettings ogs)
        {
            ogs.SetCutForegroundPatternVisible(bVisible);
        }

        public static void GS_SetProjectionFillColor(Color color, ref OverrideGraphicSettings ogs)
        {
            ogs.SetSurfaceForegroundPatternColor(color);
        }

        public static void GS_SetProjectionFillPatternId(ref FillPatternElement pattern, ref OverrideGraphicSettings ogs)
        {
            ogs.SetSurfaceForegroundPatternId(pattern != null ? pattern.Id : ElementId.InvalidElementId);
        }

        public static void GS_SetProjectionFillPatternVisible(bool bVisible, ref OverrideGraphicSettings ogs)
        {
            ogs.SetSurfaceForegroundPatternVisible(bVisible);
        }
        #endregion

        /// <summary>
        /// 型钢截面库（.prn）中含截面名的第一行；没有时返回空串
        /// </summary>
        public static string GetSteelLib(string sLibFile, string sSectName)
        {
            if (!File.Exists(sLibFile)) return "";
            // Lines are read lazily, so the scan stops at the first matching line.
            foreach (string sLine in File.ReadLines(sLibFile, System.Text.Encoding.Default))
            {
                // Each line is split on space, tab and comma, and the name must equal a whole
                // token, so "H100" does not match "H1000".
                if (sLine.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries).Contains(sSectName)) return sLine;
            }
            return "";
        }
    }
}
