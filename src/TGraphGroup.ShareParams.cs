/*
 * Binds named groups of shared parameters to Revit categories in the active document. Each public
 * Add method chooses a group name, a list of parameter names and the target categories, then calls
 * AddShareParamsToCategories. That method opens the shared parameter file at
 * TGsGlobal.Application.ShareParamLibPath, obtains the group from it, builds a CategorySet and
 * passes the names to AddShareParams under the PG_DATA parameter group. It returns Failed when the
 * file, the group or a category cannot be obtained. It needs m_commandData to be set and, like any
 * Revit document change, an open transaction supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    //绘制类族: 设计、材料、标高、编号、荷载、钢筋共享参数
    public partial class TGraphGroup : TGraph
    {
        // 打开共享参数文件，取得参数组，把参数绑定到给定类别
        private Autodesk.Revit.UI.Result AddShareParamsToCategories(string sGroupName, BuiltInCategory[] categories, string[] defNames)
        {
            // The parameters are bound to the document of the active UI document, so they land in
            // whichever model is open when the command runs.
            Autodesk.Revit.ApplicationServices.Application app = m_commandData.Application.Application;
            Document doc = m_commandData.Application.ActiveUIDocument.Document;

            // A null file ends the call before any category is looked up, so nothing is bound.
            DefinitionFile sharedParametersFile = GetSharedParamsFile(app, TGsGlobal.Application.ShareParamLibPath);
            if (null == sharedParametersFile)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }
            DefinitionGroup defGroup = GetOrCreateSharedParamsGroup(sharedParametersFile, sGroupName);
            if (null == defGroup)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }
            //设置共享参数所在的类型
            CategorySet catSet = app.Create.NewCategorySet();
            // If any category lookup or insert throws, the whole call returns Failed and
            // AddShareParams is never reached, so no name from this call is bound to any category.
            try
            {
                foreach (BuiltInCategory bic in categories)
                {
                    catSet.Insert(doc.Settings.Categories.get_Item(bic));
                }
            }
            catch (Exception)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }
            // All names go under PG_DATA. The method reports Succeeded once this call returns; the
            // outcome of AddShareParams is not examined.
            AddShareParams(defGroup, defNames, catSet, BuiltInParameterGroup.PG_DATA);
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// The default target set: floors, structural framing, structural columns and walls. The
        /// design, material and number methods use it, and the load method falls back to it.
        /// </summary>
        private static readonly BuiltInCategory[] m_structCategories = { BuiltInCategory.OST_Floors,
            BuiltInCategory.OST_StructuralFraming, BuiltInCategory.OST_StructuralColumns, BuiltInCategory.OST_Walls };

        //添加设计共享参数(墙、板的设计参数，梁柱的设计类型)
        public Autodesk.Revit.UI.Result AddDesignShareParams()
        {
            // The wall and slab design name lists are merged and two type names are appended.
            // Distinct removes names that appear in both lists, so no name is passed to
            // AddShareParams twice.
            List<string> defNames = new List<string>(SWallDesign.m_SharedParamsNames);
            defNames.AddRange(new SSlabDesign().m_SharedParamsNames);
            defNames.Add("梁设计类型");
            defNames.Add("柱设计类型");
            return AddShareParamsToCategories("GS-设计参数", m_structCategories, defNames.Distinct().ToArray());
        }

        //添加材料共享参数 chMatType: 1 钢，3 混凝土，其它为砌体(砌块、砂浆)
        public Autodesk.Revit.UI.Result AddMatShareParams(int chMatType)
        {
            string[] defNames;
            string sGroupName;
            // Slices SWallDesign.m_cMatSharedParamsNames by position: entries 0 to 5 for concrete
            // (3), entries 6 to 9 for steel (1), and entry 10 onward for every other value, such
            // as 0 or 2. If the array has 10 or fewer entries, the masonry slice is empty.
            switch (chMatType)
            {
                case 1:
                    sGroupName = "GS-钢材料";
                    defNames = SWallDesign.m_cMatSharedParamsNames.Skip(6).Take(4).ToArray();
                    break;
                case 3:
                    sGroupName = "GS-混凝土材料";
                    defNames = SWallDesign.m_cMatSharedParamsNames.Take(6).ToArray();
                    break;
                default:
                    sGroupName = "GS-砌体材料";
                    defNames = SWallDesign.m_cMatSharedParamsNames.Skip(10).ToArray();
                    break;
            }
            return AddShareParamsToCategories(sGroupName, m_structCategories, defNames);
        }

        //添加标高(楼层信息)共享参数，见 TLayerInform
        public Autodesk.Revit.UI.Result AddHeighShareParams()
        {
            // These floor-information names are bound only to OST_Levels and not to structural
            // members.
            string[] defNames = { "结构层号", "下端建筑层名字", "墙柱砼等级", "梁砼等级", "板砼等级",
                                  "砂浆强度等级", "砌块强度等级", "竖向塔块号", "标准层号", "同时修改" };
            return AddShareParamsToCategories("GS-楼层信息", new BuiltInCategory[] { BuiltInCategory.OST_Levels }, defNames);
        }

        //添加预制、叠合编号共享参数
        public Autodesk.Revit.UI.Result AddNumberShareParams()
        {
            string[] defNames = { "预制编号", "叠合编号", "叠合底板放置方向" };
            return AddShareParamsToCategories("GS-编号", m_structCategories, defNames);
        }

        //添加荷载共享参数(荷载1~荷载9，板加导荷模式)，标记类别决定构件类别，其它类别加到全部结构构件
        public Autodesk.Revit.UI.Result AddLoadShareParams(BuiltInCategory tagCategory)
        {
            BuiltInCategory[] categories;
            // A member tag category selects that single member category. Any other value, such as
            // OST_RebarTags, binds the loads to all four structural categories.
            switch (tagCategory)
            {
                case BuiltInCategory.OST_FloorTags: categories = new BuiltInCategory[] { BuiltInCategory.OST_Floors }; break;
                case BuiltInCategory.OST_WallTags: categories = new BuiltInCategory[] { BuiltInCategory.OST_Walls }; break;
                case BuiltInCategory.OST_StructuralFramingTags: categories = new BuiltInCategory[] { BuiltInCategory.OST_StructuralFraming }; break;
                case BuiltInCategory.OST_StructuralColumnTags: categories = new BuiltInCategory[] { BuiltInCategory.OST_StructuralColumns }; break;
                default: categories = m_structCategories; break;
            }
            // Builds the nine names 荷载1 to 荷载9 by appending i + 1 for i = 0 to 8.
            string[] defNames = new string[9];
            for (int i = 0; i < 9; i++)
            {
                defNames[i] = "荷载" + (i + 1).ToString();
            }
            // After the nine loads succeed, a second call runs only when floors are among the
            // targets, that is for OST_FloorTags or the fallback case. It adds 导荷模式 to the same
            // group on floors only and reopens the parameter file.
            Autodesk.Revit.UI.Result res = AddShareParamsToCategories("GS-荷载", categories, defNames);
            //板另有导荷模式(TEleInputLoadType 写，荷载标记读)
            if (res == Autodesk.Revit.UI.Result.Succeeded && categories.Contains(BuiltInCategory.OST_Floors))
            {
                res = AddShareParamsToCategories("GS-荷载", new BuiltInCategory[] { BuiltInCategory.OST_Floors }, new string[] { "导荷模式" });
            }
            return res;
        }

        //添加梁钢筋施工图共享参数
        public Autodesk.Revit.UI.Result AddBeamSteelShareParams()
        {
            // These notation names are bound to structural framing only. The names prefixed 连续梁
            // and the names prefixed 梁 both live in the same group.
            string[] defNames = { "连续梁编号", "连续梁跨数", "连续梁截面", "连续梁标高", "连续梁箍筋", "连续梁贯通和架立筋",
                                  "连续梁底筋", "连续梁腰筋", "连续梁对称标记(编号前)", "连续梁对称标记(编号后)",
                                  "梁跨号", "梁截面", "梁标高", "梁箍筋", "梁贯通和架立筋", "梁底筋", "梁腰筋",
                                  "梁左筋", "梁右筋", "梁左箍筋", "梁右箍筋", "梁钢筋楼层范围", "梁预制编号" };
            return AddShareParamsToCategories("GS-梁钢筋施工图", new BuiltInCategory[] { BuiltInCategory.OST_StructuralFraming }, defNames);
        }

        //添加板钢筋施工图共享参数
        public Autodesk.Revit.UI.Result AddSlabSteelShareParams()
        {
            // These are the same two names that SetSlabSteelNull clears.
            string[] defNames = { "板底钢筋字串", "板面钢筋字串" };
            return AddShareParamsToCategories("GS-板钢筋施工图", new BuiltInCategory[] { BuiltInCategory.OST_Floors }, defNames);
        }

        //添加钢筋(Rebar)共享参数
        public Autodesk.Revit.UI.Result AddRebarShareParams()
        {
            // This single name is bound only to the rebar category.
            string[] defNames = { "钢筋标记" };
            return AddShareParamsToCategories("GS-钢筋", new BuiltInCategory[] { BuiltInCategory.OST_Rebar }, defNames);
        }
    }
}
