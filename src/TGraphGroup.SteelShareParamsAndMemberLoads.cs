/*
 * Registers shared parameter definitions for structural drawings in the Revit shared parameter
 * file, and places finite element loads on slabs, beams, columns and walls. Each registration
 * method opens the file through GetSharedParamsFile, gets or creates a named group, collects the
 * target categories, and passes a fixed list of names to AddShareParams. Each load method selects
 * members from the class's linked lists, either by level and rectangle or by a given element list.
 * It applies a load or load type, then keeps the load tags in step using a tag list fetched once
 * per call from TGsGlobal.States.GraphGroup. AddFemLoad stores a load's family symbol name in the
 * element parameter "荷载N", where N is a slot number from 1 to 9.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.Windows;

using System.Data.SQLite;


using System.Windows.Forms;

using GsNetObjects;
using System.IO;

namespace PrivoNia
{
    //绘制类族
    public partial class TGraphGroup : TGraph
    {
        //添加柱钢筋施工图共享参数
        public Autodesk.Revit.UI.Result AddColSteelShareParams()
        {
            // The command data must already be set, since the document and the Revit application
            // are both read from m_commandData.
            UIDocument uidoc = m_commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = m_commandData.Application.Application;
            Document doc = uidoc.Document;


            // The path comes from the global application settings. GetSharedParamsFile makes it
            // Revit's current shared parameter file, so it stays active after this command
            // returns.
            string sSharedParamsPath = TGsGlobal.Application.ShareParamLibPath;
            DefinitionFile sharedParametersFile = GetSharedParamsFile(app, sSharedParamsPath);
            // A null result means the file is missing or could not be opened; the user has already
            // been shown a message by GetSharedParamsFile.
            if (null == sharedParametersFile)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            // If a group with this exact name already exists, it is reused, so running the command
            // twice does not create a second group.
            string sSharedParamsGroupName = "GS-柱钢筋施工图";
            DefinitionGroup defGroup = GetOrCreateSharedParamsGroup(sharedParametersFile, sSharedParamsGroupName);


            // Null here means group creation threw. The group lookup and creation happen before
            // the category lookup, so nothing created so far is undone on a later failure.
            if (null == defGroup)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            //设置共享参数所在的类型
            CategorySet catSet = app.Create.NewCategorySet();
            Category oCategory;
            // Any exception from the category lookup or insert ends the command with Failed,
            // before any parameter names are passed on.
            try
            {
                // Only the structural column category is bound, so these parameters are meant for
                // column instances alone.
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_StructuralColumns);//柱子
                catSet.Insert(oCategory);
            }
            catch (Exception)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            // Holds 29 names, including reinforcement details, computed steel areas, axial
            // compression ratio and steel column stress and slenderness ratios. They are passed to
            // AddShareParams unchanged and in this order.
            string[] defNames = { "柱编号", "柱截面", "柱角筋", "柱箍筋","柱核心区箍筋", "柱箍筋类型", "柱B边中部筋", "柱H边中部筋", "柱全部纵筋", "柱钢筋标高范围", 
                                "柱B边钢筋计算面积(上)","柱B边钢筋计算面积(下)","柱H边钢筋计算面积(左)","柱H边钢筋计算面积(右)","柱角筋计算面积",
                                "柱轴压比", "柱沿B边非加密区箍筋面积", "柱沿H边非加密区箍筋面积",
                                "柱沿B边加密区箍筋面积", "柱沿H边加密区箍筋面积", "柱沿B边核心区箍筋面积", "柱沿H边核心区箍筋面积",
                                "柱体积配箍率","柱最小剪跨比","钢柱正应力比","钢柱X向稳定应力比","钢柱Y向稳定应力比","钢柱X向长细比","钢柱Y向长细比"};

            // The parameters go under PG_DATA. Succeeded is returned as soon as this call
            // completes; its outcome is not checked here.
            AddShareParams(defGroup, defNames, catSet, BuiltInParameterGroup.PG_DATA);

           return Autodesk.Revit.UI.Result.Succeeded;

        }

        //添加剪力墙钢筋施工图共享参数
        public Autodesk.Revit.UI.Result AddWallSteelShareParams()
        {
            // Same sequence as the column command: open the file, get or create the group, bind
            // categories, pass the names. Only the group name, the wall category and the name list
            // differ.
            UIDocument uidoc = m_commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = m_commandData.Application.Application;
            Document doc = uidoc.Document;


            string sSharedParamsPath = TGsGlobal.Application.ShareParamLibPath;
            DefinitionFile sharedParametersFile = GetSharedParamsFile(app, sSharedParamsPath);
            if (null == sharedParametersFile)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            string sSharedParamsGroupName = "GS-墙身钢筋施工图";
            DefinitionGroup defGroup = GetOrCreateSharedParamsGroup(sharedParametersFile, sSharedParamsGroupName);


            if (null == defGroup)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            //设置共享参数所在的类型
            CategorySet catSet = app.Create.NewCategorySet();
            Category oCategory;
            try
            {
                // Only the wall category is bound, so brick walls and concrete walls both receive
                // these parameters.
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);//墙体
                catSet.Insert(oCategory);
            }
            catch (Exception)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }



            // Holds 11 wall body names, covering the mark, layer count, elevation, thickness,
            // distributed and tie bars, computed areas and axial compression ratio.
            string[] defNames = { "墙身编号","墙身分布筋排数","墙身标高","墙身厚","墙身水平分布筋", "墙身垂直分布筋",
                                "墙身拉筋", "墙身水平筋计算面筋", "墙身垂直筋计算面筋","墙身轴压比","墙身端部纵筋计算面积" };

            // Wall parameters use PG_DATA, the same as column parameters.
            AddShareParams(defGroup, defNames, catSet, BuiltInParameterGroup.PG_DATA);

            return Autodesk.Revit.UI.Result.Succeeded;

        }

        //添加暗柱钢筋施工图共享参数
        public Autodesk.Revit.UI.Result AddAColSteelShareParams()
        {
            // Same sequence again, but hidden column parameters are bound to the detail component
            // category rather than a structural category.
            UIDocument uidoc = m_commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = m_commandData.Application.Application;
            Document doc = uidoc.Document;


            string sSharedParamsPath = TGsGlobal.Application.ShareParamLibPath;
            DefinitionFile sharedParametersFile = GetSharedParamsFile(app, sSharedParamsPath);
            if (null == sharedParametersFile)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            string sSharedParamsGroupName = "GS-暗柱钢筋施工图";
            DefinitionGroup defGroup = GetOrCreateSharedParamsGroup(sharedParametersFile, sSharedParamsGroupName);


            if (null == defGroup)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            //设置共享参数所在的类型
            CategorySet catSet = app.Create.NewCategorySet();
            Category oCategory;
            try
            {
                // Detail components are the only category bound here, so these six names attach to
                // detail items and not to walls or columns.
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DetailComponents);//详图项目
                catSet.Insert(oCategory);
            }
            catch (Exception)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            // Six names covering the mark, elevation, longitudinal and stirrup bars, computed
            // longitudinal area and volumetric stirrup ratio.
            string[] defNames = { "暗柱编号", "暗柱标高", "暗柱纵筋", "暗柱箍筋",
                                 "暗柱纵筋计算面积", "暗柱体积配箍率"};

            // These parameters use PG_CONSTRUCTION, unlike the PG_DATA used for columns and walls.
            AddShareParams(defGroup, defNames, catSet, BuiltInParameterGroup.PG_CONSTRUCTION);

            return Autodesk.Revit.UI.Result.Succeeded;

        }

        //添加几何共享参数
        public Autodesk.Revit.UI.Result AddGeoShareParams()
        {
            // One geometric parameter is shared across four categories; the rest of the sequence
            // matches the other registration commands.
            UIDocument uidoc = m_commandData.Application.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = m_commandData.Application.Application;
            Document doc = uidoc.Document;


            string sSharedParamsPath = TGsGlobal.Application.ShareParamLibPath;
            DefinitionFile sharedParametersFile = GetSharedParamsFile(app, sSharedParamsPath);
            if (null == sharedParametersFile)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            string sSharedParamsGroupName = "GS-几何";
            DefinitionGroup defGroup = GetOrCreateSharedParamsGroup(sharedParametersFile, sSharedParamsGroupName);


            if (null == defGroup)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            //设置共享参数所在的类型
            CategorySet catSet = app.Create.NewCategorySet();
            Category oCategory;
            try
            {
                // Floors, structural framing, structural columns and walls are added one after
                // another. If any lookup throws, the command fails and none of the categories is
                // bound, even those already inserted.
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors);
                catSet.Insert(oCategory);
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_StructuralFraming);//结构框架
                catSet.Insert(oCategory);
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_StructuralColumns);//柱子
                catSet.Insert(oCategory);
                oCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);//墙体
                catSet.Insert(oCategory);
            }
            catch (Exception)
            {
                return Autodesk.Revit.UI.Result.Failed;
            }

            // The single name is the elevation at the centroid.
            string[] defNames = { "形心处的标高"};

            // Filed under PG_GEOMETRY so it appears next to other geometric parameters.
            AddShareParams(defGroup, defNames, catSet, BuiltInParameterGroup.PG_GEOMETRY);

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Returns the opened DefinitionFile, or null after telling the user why. Every
        /// registration command calls this first and stops when it returns null.
        /// </summary>
        public DefinitionFile GetSharedParamsFile(Autodesk.Revit.ApplicationServices.Application app, string sSharedParamsPath)
        {
            // The existence check runs first, so a bad path never replaces Revit's current shared
            // parameter file setting.
            if (!System.IO.File.Exists(sSharedParamsPath))
            {
                System.Windows.Forms.MessageBox.Show("共享参数文件：" + sSharedParamsPath + " 不存在！");
                return null;
            }
            // Open the shared parameter file
            if (app.SharedParametersFilename == null ||
                app.SharedParametersFilename != sSharedParamsPath)
            {
                // save the setting
                app.SharedParametersFilename = sSharedParamsPath;
            }
            // The filename property is assigned just above this block because
            // OpenSharedParameterFile opens whichever file that property names. The assignment is
            // skipped when the path is already current.
            try
            {
                // access the file
                return app.OpenSharedParameterFile();
                
            }
            catch (Exception e)
            {
                // The dialog shows both the exception message and the stack trace. The caller
                // receives null and reports Failed.
                TaskDialog.Show("Get shared params file", "Cannnot open shared params file:" + e.Message.ToString()+e.StackTrace.ToString());
                return null;
            }
        }

        //获取或者创建SharedPar参数组
        public DefinitionGroup GetOrCreateSharedParamsGroup(DefinitionFile sharedParametersFile, string groupName)
        {
            // Get the param group or creat new one
            DefinitionGroup defGroup
              = sharedParametersFile.Groups.get_Item(groupName);
            // The group is looked up by exact name first, so an existing group and the definitions
            // already in it are kept.
            if (null == defGroup)
            {
                try
                {
                    // Creating the group adds it to the open shared parameter file.
                    defGroup = sharedParametersFile.Groups.Create(groupName);
                }
                catch (Exception)
                {

                    // A creation exception is turned into null. Each registration command checks
                    // for this and returns Failed.
                    return null;
                }

            }
            return defGroup;
        }

        // Add the SharedParam Definition to the group or find the one in the group
        public Definition GetOrCreateSharedParamsDefinition(DefinitionGroup defGroup, ParameterType defType, string defName, bool visible)
        {
            // The name is looked up first, so calling this for a name that already exists returns
            // the existing definition and ignores defType.
            Definition def = defGroup.Definitions.get_Item(defName);
            if (null == def)
            {
                // New definitions are created from the name and parameter type alone.
                ExternalDefinitionCreationOptions externalDefinitionCreationOptions
                    = new ExternalDefinitionCreationOptions(defName, defType);
                try
                {
                    // Create adds the new external definition to the group in the shared parameter
                    // file.
                    def = defGroup.Definitions.Create(externalDefinitionCreationOptions);

                }
                catch (Exception)
                {
                    // A failed creation returns null, and the caller cannot tell it apart from
                    // other failures.
                    return null;
                }


            }
            // The result is either the existing definition or the newly created one.
            return def;
        }

        #region 荷载

        //楼板布置荷载
        public void RectModSlabLoadType(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, string cLoadTypeStr,FamilySymbol familySymbol)
        {

            // Changes the load distribution type of every slab on the given level inside the
            // rectangle. Each slab's load tag is then added or removed so that a tag exists only
            // while the slab has loads or a load type. Deleting and creating elements needs an
            // open Revit transaction, which the caller must supply.
            if (null != m_pSlabHead && null != m_pSlabHead.First)
            {
                //获取所有荷载吊
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);

                IndependentTag pTag;
                // A do-while is used because the guard above ensures the list has at least one
                // node.
                TLinkedListNode<TGraph> pCurSlabNode = m_pSlabHead.First;
                do
                {
                    // A slab must pass both the level test and the rectangle test. bRectCross is
                    // forwarded to InRect to choose how a partly covered slab is treated.
                    if (pCurSlabNode.Value.IsLayerGraph(uplevel) && pCurSlabNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        ((TSlab)pCurSlabNode.Value).ModLoadType(cLoadTypeStr);

                        // The tag list is fetched once per call with code 4, the same code passed
                        // to AddLoadTag for slabs. Looking each slab up in it avoids placing a
                        // second tag.
                        pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurSlabNode.Value.m_ele);
                        if (null == pTag)
                        {
                            // A tag is added only if the element carries a load or a load type
                            // after the change. Example: switching a slab with no loads to a load
                            // type gives it a tag.
                            if (TGsGlobal.States.GraphGroup.HasLoadInElement(pCurSlabNode.Value.m_ele) ||
                                TGsGlobal.States.GraphGroup.HasLoadTypeInElement(pCurSlabNode.Value.m_ele))
                            {
                                //添加荷载标注
                                pTag = pCurSlabNode.Value.AddLoadTag(familySymbol, 4);
                                if (null != pTag)
                                {
                                    //添加到链表
                                    pTagList.AddLast(pTag);
                                }
                            }
                        }
                        else
                        {
                            //没有荷载则删除对应的标注
                            if (!TGsGlobal.States.GraphGroup.HasLoadInElement(pCurSlabNode.Value.m_ele) &&
                                !TGsGlobal.States.GraphGroup.HasLoadTypeInElement(pCurSlabNode.Value.m_ele))
                            {
                                //删除荷载标注
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);

                                // The deleted tag is also removed from the local list, so that
                                // list matches the document for the remaining slabs in this call.
                                pTagList.Remove(pTag);
                            }
                        }
                    }

                    // The walk ends when the next node is null, after the last slab.
                    pCurSlabNode = pCurSlabNode.Next;
                }
                while (null != pCurSlabNode);
                // The tag list is local to this call, and the next call fetches it again through
                // GetAllTag.
                if (null != pTagList)
                {
                    pTagList.Clear();
                    pTagList = null;
                }

            }

        }
        //型号给定楼板布置荷载
        public void ModSlabLoadTypeForElement(IList<Element> eList, string cLoadTypeStr, FamilySymbol familySymbol)
        {
            // Does the same job as RectModSlabLoadType, but for an explicit element list. An empty
            // list returns before any tags are fetched.
            if (eList.Count <= 0)
                return;

            //获取所有荷载吊
            TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);

            TLinkedListNode<TGraph> pCurSlabNode;
            IndependentTag pTag;
            int iSlabCount = 0;

            foreach (Autodesk.Revit.DB.Element ele in eList )
            {
                // Elements with no matching slab node are skipped silently and are not counted.
                pCurSlabNode = GetSlabNodeForEle(ele);
                if (null != pCurSlabNode)
                {
                    ((TSlab)pCurSlabNode.Value).ModLoadType(cLoadTypeStr);

                    pTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurSlabNode.Value.m_ele);
                    if (null == pTag)
                    {
                        if (TGsGlobal.States.GraphGroup.HasLoadInElement(pCurSlabNode.Value.m_ele) ||
                            TGsGlobal.States.GraphGroup.HasLoadTypeInElement(pCurSlabNode.Value.m_ele))
                        {
                            //添加荷载标注
                            pTag = pCurSlabNode.Value.AddLoadTag(familySymbol, 4);
                            if (null != pTag)
                            {
                                //添加到链表
                                pTagList.AddLast(pTag);
                            }
                        }
                    }
                    else
                    {
                        //没有荷载则删除对应的标注
                        if (!TGsGlobal.States.GraphGroup.HasLoadInElement(pCurSlabNode.Value.m_ele) &&
                            !TGsGlobal.States.GraphGroup.HasLoadTypeInElement(pCurSlabNode.Value.m_ele))
                        {
                            //删除荷载标注
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pTag.Id);

                            pTagList.Remove(pTag);
                        }
                    }
                    // Only slabs that were found are counted, whether a tag was added, removed or
                    // left unchanged.
                    iSlabCount++;
                }
            }
            if (null != pTagList)
            {
                pTagList.Clear();
                pTagList = null;
            }
            // The message appears only when at least one slab changed. Example: three selected
            // elements, two of them slabs, reports 2.
            if (iSlabCount > 0)
                System.Windows.Forms.MessageBox.Show(iSlabCount.ToString() + "块板修改了导荷模式，可在楼层平面中查看修改的板导荷模式！");

        }

        //楼板布置荷载
        public void RectModSlabLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, CFemLoad pFemLoad,FamilySymbol familySymbol )
        {
            // Adds pFemLoad to each slab on the level inside the rectangle. Unlike the load type
            // command, this only adds tags and never removes them, because each slab gains a load.
            if (null != m_pSlabHead && null != m_pSlabHead.First)
            {
                //获取所有荷载吊
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);

                TLinkedListNode<TGraph> pCurSlabNode = m_pSlabHead.First;
                do
                {
                    if (pCurSlabNode.Value.IsLayerGraph(uplevel) && pCurSlabNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        //解析形状参数
                        pCurSlabNode.Value.FormFemLoadFromShareParam();
                        // FormFemLoadFromShareParam runs before AddLoad for every member in each
                        // load method here. Keep that order in any new variant.
                        pCurSlabNode.Value.AddLoad(pFemLoad);

                        // A tag is created only when the slab has none in the list fetched at the
                        // start, so repeated loads share one tag.
                        if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurSlabNode.Value.m_ele))
                        {
                            //添加荷载标注
                            IndependentTag pTag = pCurSlabNode.Value.AddLoadTag(familySymbol, 4);
                            // Adding the new tag to the list stops it from being duplicated if the
                            // same element is visited again in this call.
                            if (null != pTag)
                            {
                                //添加到链表
                                pTagList.AddLast(pTag);
                            }
                        }
                    }

                    pCurSlabNode = pCurSlabNode.Next;
                }
                while (null != pCurSlabNode);

                // The list is local and is dropped after the walk.
                if (null != pTagList)
                {
                    pTagList.Clear();
                    pTagList = null;
                }

            }


        }

        //型号给定楼板布置荷载
        public void AddSlabLoadForElement(IList<Element> eList, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // The element-list form of RectModSlabLoad; it returns early on an empty list.
            if (eList.Count <= 0)
                return;

            //获取所有荷载吊
            TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);

            TLinkedListNode<TGraph> pCurSlabNode;

            int iSlabCount = 0;
            foreach (Autodesk.Revit.DB.Element ele in eList)
            {
                pCurSlabNode = GetSlabNodeForEle(ele);
                if (null != pCurSlabNode)
                {
                    // Same order as the rectangle form: FormFemLoadFromShareParam, then AddLoad,
                    // then the tag check.
                    pCurSlabNode.Value.FormFemLoadFromShareParam();
                    pCurSlabNode.Value.AddLoad(pFemLoad);

                    // Slabs use code 4 both to fetch tags and to create them.
                    if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurSlabNode.Value.m_ele))
                    {
                        //添加荷载标注
                        IndependentTag pTag = pCurSlabNode.Value.AddLoadTag(familySymbol, 4);
                        if (null != pTag)
                        {
                            //添加到链表
                            pTagList.AddLast(pTag);
                        }
                    }
                    // Counts slabs that received the load, whether or not a new tag was needed.
                    iSlabCount++;
                }
            }
            if (null != pTagList)
            {
                pTagList.Clear();
                pTagList = null;
            }
            // The message is shown only when at least one slab was loaded.
            if (iSlabCount > 0)
                System.Windows.Forms.MessageBox.Show(iSlabCount.ToString() + "块板布置了荷载，可在楼层平面中查看布置的板荷载！");

        }

        //梁布置荷载
        public void RectModBeamLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {

            // Beam version of the rectangle load command. It uses structural framing tags with
            // code 3 and skips beams that are not on the level or in the rectangle.
            if (null != m_pBeamHead && null != m_pBeamHead.First)
            {
                //获取所有荷载吊
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 3);

                TLinkedListNode<TGraph> pCurBeamNode = m_pBeamHead.First;
                do
                {
                    // The same level and rectangle tests as for slabs, applied to the beam list.
                    if (pCurBeamNode.Value.IsLayerGraph(uplevel) && pCurBeamNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        pCurBeamNode.Value.FormFemLoadFromShareParam();
                        pCurBeamNode.Value.AddLoad(pFemLoad);

                        // Only beams without a tag in the list get one, so a beam keeps at most
                        // one tag from these commands.
                        if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurBeamNode.Value.m_ele))
                        {
                            //添加荷载标注
                            IndependentTag pTag = pCurBeamNode.Value.AddLoadTag(familySymbol, 3);
                            if (null != pTag)
                            {
                                //添加到链表
                                pTagList.AddLast(pTag);
                            }
                        }
                    }

                    pCurBeamNode = pCurBeamNode.Next;
                }
                while (null != pCurBeamNode);

                if (null != pTagList)
                {
                    pTagList.Clear();
                    pTagList = null;
                }

            }


        }

        //型号给定梁布置荷载
        public void AddBeamLoadForElement(IList<Element> eList, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // The element-list form for beams; elements without a beam node are skipped and not
            // counted.
            if (eList.Count <= 0)
                return;

            //获取所有荷载吊
            TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 3);

            TLinkedListNode<TGraph> pCurBeamNode;

            int iBeamCount = 0;
            foreach (Autodesk.Revit.DB.Element ele in eList)
            {
                // GetBeamNodeForEle maps the Revit element back to its beam node, and null means
                // the element is not a tracked beam.
                pCurBeamNode = GetBeamNodeForEle(ele);
                if (null != pCurBeamNode)
                {
                    pCurBeamNode.Value.FormFemLoadFromShareParam();
                    pCurBeamNode.Value.AddLoad(pFemLoad);

                    if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurBeamNode.Value.m_ele))
                    {
                        //添加荷载标注
                        IndependentTag pTag = pCurBeamNode.Value.AddLoadTag(familySymbol, 3);
                        if (null != pTag)
                        {
                            //添加到链表
                            pTagList.AddLast(pTag);
                        }
                    }
                    iBeamCount++;
                }
            }
            if (null != pTagList)
            {
                pTagList.Clear();
                pTagList = null;
            }
            // The count covers only the beams that were matched and loaded.
            if (iBeamCount > 0)
                System.Windows.Forms.MessageBox.Show(iBeamCount.ToString() + "根梁布置了荷载，可在楼层平面中查看布置的梁荷载！");

        }

        //柱布置荷载
        public void RectModColLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // Column version of the rectangle load command, using structural column tags and code
            // 1.
            if (null != m_pColHead && null != m_pColHead.First)
            {
                //获取所有荷载吊
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 1);

                TLinkedListNode<TGraph> pCurColNode = m_pColHead.First;
                do
                {
                    if (pCurColNode.Value.IsLayerGraph(uplevel) && pCurColNode.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        pCurColNode.Value.FormFemLoadFromShareParam();
                        pCurColNode.Value.AddLoad(pFemLoad);
                        // The column tag check comes after AddLoad, following the same order as
                        // the other members.
                        if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurColNode.Value.m_ele))
                        {
                            //添加荷载标注
                            IndependentTag pTag = pCurColNode.Value.AddLoadTag(familySymbol, 1);
                            if (null != pTag)
                            {
                                //添加到链表
                                pTagList.AddLast(pTag);
                            }
                        }
                    }

                    pCurColNode = pCurColNode.Next;
                }
                while (null != pCurColNode);

                if (null != pTagList)
                {
                    pTagList.Clear();
                    pTagList = null;
                }

            }


        }

        //型号给定柱布置荷载
        public void AddColLoadForElement(IList<Element> eList, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // The element-list form for columns; an empty list returns at once.
            if (eList.Count <= 0)
                return;

            //获取所有荷载吊
            TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 1);

            TLinkedListNode<TGraph> pCurColNode;

            int iColCount = 0;
            foreach (Autodesk.Revit.DB.Element ele in eList)
            {
                // Elements that map to no column node are ignored without a message.
                pCurColNode = GetColNodeForEle(ele);
                if (null != pCurColNode)
                {
                    pCurColNode.Value.FormFemLoadFromShareParam();
                    pCurColNode.Value.AddLoad(pFemLoad);
                    if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurColNode.Value.m_ele))
                    {
                        //添加荷载标注
                        IndependentTag pTag = pCurColNode.Value.AddLoadTag(familySymbol, 1);
                        if (null != pTag)
                        {
                            //添加到链表
                            pTagList.AddLast(pTag);
                        }
                    }
                    iColCount++;
                }
            }
            if (null != pTagList)
            {
                pTagList.Clear();
                pTagList = null;
            }
            // The message counts only loaded columns.
            if (iColCount > 0)
                System.Windows.Forms.MessageBox.Show(iColCount.ToString() + "根柱布置了荷载，可在楼层平面中查看布置的柱荷载！");

        }

        //墙身布置荷载
        public void RectModWallLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // Wall version of the rectangle load command, using wall tags and code 2. It excludes
            // walls whose type name contains "砖墙", which RectModBrickLoad handles instead.
            if (null != m_pWallHead && null != m_pWallHead.First)
            {
                //获取所有荷载吊
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);

                TLinkedListNode<TGraph> pCurWallNode = m_pWallHead.First;
                do
                {
                    // The null check on m_ele must come before the cast to Wall and the type name
                    // test; && evaluation order guarantees this.
                    if (pCurWallNode.Value.IsLayerGraph(uplevel) && pCurWallNode.Value.InRect(x1, y1, x2, y2, bRectCross) &&
                        null != pCurWallNode.Value.m_ele && !((Wall)pCurWallNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                    {

                        pCurWallNode.Value.FormFemLoadFromShareParam();
                        pCurWallNode.Value.AddLoad(pFemLoad);
                        // The tag handling is the same as for the other members, and brick and
                        // non-brick walls share the wall tag list.
                        if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurWallNode.Value.m_ele))
                        {
                            //添加荷载标注
                            IndependentTag pTag = pCurWallNode.Value.AddLoadTag(familySymbol, 2);
                            if (null != pTag)
                            {
                                //添加到链表
                                pTagList.AddLast(pTag);
                            }
                        }
                    }

                    pCurWallNode = pCurWallNode.Next;
                }
                while (null != pCurWallNode);

                if (null != pTagList)
                {
                    pTagList.Clear();
                    pTagList = null;
                }

            }


        }
        // 型号给定墙布置荷载
        public void AddWallLoadForElement(IList<Element> eList, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // The element-list form for non-brick walls.
            if (eList.Count <= 0)
                return;

            //获取所有荷载吊
            TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);

            TLinkedListNode<TGraph> pCurWallNode;

            int iWallCount = 0;
            foreach (Autodesk.Revit.DB.Element ele in eList)
            {
                // Elements with no wall node are skipped before the type name test.
                pCurWallNode = GetWallNodeForEle(ele);
                if (null != pCurWallNode)
                {
                    // Walls whose type name contains "砖墙" leave through continue before the
                    // increment, so they are not counted or loaded here.
                    if (((Wall)pCurWallNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                        continue;
                    pCurWallNode.Value.FormFemLoadFromShareParam();
                    pCurWallNode.Value.AddLoad(pFemLoad);
                    if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurWallNode.Value.m_ele))
                    {
                        //添加荷载标注
                        IndependentTag pTag = pCurWallNode.Value.AddLoadTag(familySymbol, 2);
                        if (null != pTag)
                        {
                            //添加到链表
                            pTagList.AddLast(pTag);
                        }
                    }
                    // Counts only non-brick walls that received the load.
                    iWallCount++;
                }
            }
            if (null != pTagList)
            {
                pTagList.Clear();
                pTagList = null;
            }
            if (iWallCount > 0)
                System.Windows.Forms.MessageBox.Show(iWallCount.ToString() + "片墙布置了荷载，可在楼层平面中查看布置的墙荷载！");

        }

        //砖墙身布置荷载
        public void RectModBrickLoad(float x1, float y1, float x2, float y2, bool bRectCross, Level uplevel, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // The exact opposite of RectModWallLoad's type filter: only walls whose type name
            // contains "砖墙" are loaded. Between the two commands, every wall with an element falls
            // into exactly one of them.
            if (null != m_pWallHead && null != m_pWallHead.First)
            {
                //获取所有荷载吊
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);

                TLinkedListNode<TGraph> pCurWallNode = m_pWallHead.First;
                do
                {
                    // The filter differs from RectModWallLoad only by the missing negation on
                    // Contains. Renaming a wall type can therefore move a wall from one command to
                    // the other.
                    if (pCurWallNode.Value.IsLayerGraph(uplevel) && pCurWallNode.Value.InRect(x1, y1, x2, y2, bRectCross) &&
                        null != pCurWallNode.Value.m_ele && ((Wall)pCurWallNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                    {

                        pCurWallNode.Value.FormFemLoadFromShareParam();
                        pCurWallNode.Value.AddLoad(pFemLoad);
                        if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurWallNode.Value.m_ele))
                        {
                            //添加荷载标注
                            IndependentTag pTag = pCurWallNode.Value.AddLoadTag(familySymbol, 2);
                            if (null != pTag)
                            {
                                //添加到链表
                                pTagList.AddLast(pTag);
                            }
                        }
                    }

                    pCurWallNode = pCurWallNode.Next;
                }
                while (null != pCurWallNode);

                if (null != pTagList)
                {
                    pTagList.Clear();
                    pTagList = null;
                }

            }


        }
        // 型号给定砖墙布置荷载
        public void AddBrickLoadForElement(IList<Element> eList, CFemLoad pFemLoad, FamilySymbol familySymbol)
        {
            // The element-list form for brick walls.
            if (eList.Count <= 0)
                return;

            //获取所有荷载吊
            TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);

            TLinkedListNode<TGraph> pCurWallNode;

            int iWallCount = 0;
            foreach (Autodesk.Revit.DB.Element ele in eList)
            {
                pCurWallNode = GetWallNodeForEle(ele);
                if (null != pCurWallNode)
                {
                    // Non-brick walls are skipped before the load is applied and before counting.
                    if (!((Wall)pCurWallNode.Value.m_ele).WallType.Name.Contains("砖墙"))
                        continue;
                    pCurWallNode.Value.FormFemLoadFromShareParam();
                    pCurWallNode.Value.AddLoad(pFemLoad);
                    if (null == TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pCurWallNode.Value.m_ele))
                    {
                        //添加荷载标注
                        IndependentTag pTag = pCurWallNode.Value.AddLoadTag(familySymbol, 2);
                        if (null != pTag)
                        {
                            //添加到链表
                            pTagList.AddLast(pTag);
                        }
                    }
                    // The count and the message refer only to brick walls.
                    iWallCount++;
                }
            }
            if (null != pTagList)
            {
                pTagList.Clear();
                pTagList = null;
            }
            if (iWallCount > 0)
                System.Windows.Forms.MessageBox.Show(iWallCount.ToString() + "片砖墙布置了荷载，可在楼层平面中查看布置的砖墙荷载！");

        }

        //添加结构有限元荷载
        public void AddFemLoad(CFemLoad pFemLoad, TLinkedList<CFemLoad> pLoadHead, Element pEle)
        {
            // Stores pFemLoad in an element's "荷载N" parameter and records it in pLoadHead.
            // Depending on the load type, it first tries to replace or merge with an existing
            // load, and only then takes a new free slot. A null element returns with no change.
            if (null == pEle)
                return;

            IList<Parameter> para_list;
            string cLoadSharePara;
            Parameter pLoadPara;

            //得到要布置的荷载名称
            String sFamilyName = pFemLoad.GetFamilySymabolName();

            // The runtime type decides the path. CFemConForce and CFemConMoment may merge,
            // CFemLocTrapeForce always takes a new slot, and any other type may replace an
            // existing load.
            Type type = pFemLoad.GetType();

            // For the replace path, a matching load means the same case number, the same
            // coordinate flag and the same runtime type.
            if (type != typeof(CFemConForce) && type != typeof(CFemConMoment) && type != typeof(CFemLocTrapeForce))
            {
                //如果不是可以简化的荷载
                //如果该荷载已经存在，则将其直接替换
                if (null != pLoadHead && null != pLoadHead.First)
                {
                    TLinkedListNode<CFemLoad> pCurLoadNode = pLoadHead.First;
                    do
                    {
                        // The first list entry that matches on case, coordinate and type is the
                        // one replaced.
                        if (pFemLoad.m_oCaseNo == pCurLoadNode.Value.m_oCaseNo &&
                            pFemLoad.m_chCoord == pCurLoadNode.Value.m_chCoord &&
                            pFemLoad.GetType() == pCurLoadNode.Value.GetType())
                        {
                            // The parameter name is built from the slot number of the matched
                            // load. Example: m_oNum 3 gives "荷载3".
                            cLoadSharePara = ("荷载" + pCurLoadNode.Value.m_oNum.ToString());
                            para_list = pEle.GetParameters(cLoadSharePara);
                            if (para_list.Count > 0)
                            {
                                pLoadPara = para_list[0];
                                if (null != pLoadPara)
                                {
                                    // Only the parameter is rewritten. The list entry keeps its
                                    // old object and pFemLoad is not added. If the parameter is
                                    // missing, the search goes on and may end in a new slot.
                                    pLoadPara.Set(sFamilyName);
                                    return;
                                }
                            }
                        }
                        pCurLoadNode = pCurLoadNode.Next;
                    }
                    while (null != pCurLoadNode);
                }
            }
            // Point forces and point moments merge with an existing load of the same case,
            // coordinate and type when their positions are close.
            if (type == typeof(CFemConForce) || type == typeof(CFemConMoment))
            {
                //对于集中力或集中弯矩，如果类型、组号、位置一样则可以简化
                if (null != pLoadHead && null != pLoadHead.First)
                {
                    TLinkedListNode<CFemLoad> pCurLoadNode = pLoadHead.First;
                    Boolean bChangeName;
                    do
                    {
                        // The same three-way match as the replace path, checked for each node in
                        // turn.
                        if (pFemLoad.m_oCaseNo == pCurLoadNode.Value.m_oCaseNo &&
                            pFemLoad.m_chCoord == pCurLoadNode.Value.m_chCoord &&
                            pFemLoad.GetType() == pCurLoadNode.Value.GetType())
                        {
                            bChangeName = false;
                            if (type == typeof(CFemConForce))
                            {

                                // Positions closer than 0.1 count as one point. Example: a force
                                // of 5 at 2.05 merges into a force of 10 at 2.00, giving 15; at
                                // 2.20 the gap is 0.2, so no merge happens.
                                if (System.Math.Abs(((CFemConForce)pFemLoad).m_fL - ((CFemConForce)pCurLoadNode.Value).m_fL) < 0.1)
                                {
                                    ((CFemConForce)pCurLoadNode.Value).m_fF += ((CFemConForce)pFemLoad).m_fF;
                                    // The family name is taken from the existing load after its
                                    // magnitude has been summed, so the parameter reflects the
                                    // merged value.
                                    sFamilyName = pCurLoadNode.Value.GetFamilySymabolName();
                                    bChangeName = true;

                                }
                            }
                            else if (type == typeof(CFemConMoment))
                            {
                                // Moments merge by adding m_fM, using the same 0.1 position rule
                                // as forces.
                                if (System.Math.Abs(((CFemConMoment)pFemLoad).m_fL - ((CFemConMoment)pCurLoadNode.Value).m_fL) < 0.1)
                                {
                                    ((CFemConMoment)pCurLoadNode.Value).m_fM += ((CFemConMoment)pFemLoad).m_fM;
                                    sFamilyName = pCurLoadNode.Value.GetFamilySymabolName();
                                    bChangeName = true;

                                }
                            }
                            // If no position matched, the loop moves to the next node. After the
                            // last node, control falls through to slot allocation.
                            if (bChangeName)
                            {
                                cLoadSharePara = "荷载" + pCurLoadNode.Value.m_oNum.ToString();
                                para_list = pEle.GetParameters(cLoadSharePara);
                                if (para_list.Count > 0)
                                {
                                    pLoadPara = para_list[0];
                                    if (null != pLoadPara)
                                    {
                                        pLoadPara.Set(sFamilyName);
                                        return;
                                    }
                                }
                            }
                        }
                        pCurLoadNode = pCurLoadNode.Next;
                    }
                    while (null != pCurLoadNode);
                }
            }
            //如果该荷载是另外的情况
            //获取最低可用荷载号
            Boolean bNumFind, bAvailable;
            // bAvailable stays false unless some slot from 1 to 9 is unused.
            bNumFind = bAvailable = false;
            short i;
            // Searches slots 1 to 9 for the lowest number not used by any m_oNum in the list.
            // Example: used numbers {1, 2, 4} give slot 3.
            for (i = 1; i < 10; i++)
            {
                bNumFind = false;
                if (null != pLoadHead && null != pLoadHead.First)
                {
                    TLinkedListNode<CFemLoad> pCurLoadNode = pLoadHead.First;
                    do
                    {
                        // The break leaves only the inner walk; the outer loop then moves to the
                        // next number.
                        if (pCurLoadNode.Value.m_oNum == i)
                        {
                            bNumFind = true;
                            break;
                        }

                        pCurLoadNode = pCurLoadNode.Next;
                    }
                    while (null != pCurLoadNode);

                }
                // The first unused number ends the search, and i keeps that value for use below.
                if (!bNumFind)
                {
                    bAvailable = true;
                    break;
                }

            }
            // With all nine slots taken, the user is told there are too many loads, and nothing is
            // written.
            if (!bAvailable)
            {
                System.Windows.Forms.MessageBox.Show("布置的荷载太多!");
                return;
            }

            // The parameter is looked up by name on the element. If no such parameter exists,
            // nothing is written and the load is not recorded.
            cLoadSharePara = ("荷载" + i.ToString());
            para_list = pEle.GetParameters(cLoadSharePara);
            // Only the first parameter with this name is used.
            if (para_list.Count > 0)
            {
                pLoadPara = para_list[0];
                if (null != pLoadPara)
                {
                    pLoadPara.Set(sFamilyName);
                    //添加到链表中
                    if (null != pLoadHead)
                    {
                        // The load is recorded only after its parameter is set, and then gets its
                        // element and slot number. With a null pLoadHead, the parameter is written
                        // but no record is kept.
                        pLoadHead.AddLast(pFemLoad);
                        pLoadHead.Last.Value.m_ele = pEle;
                        pLoadHead.Last.Value.m_oNum = i;
                    }
                }
            }
        }

        /// <summary>
        /// Writes pFemLoad's family symbol name directly into slot i, with no merging, no search
        /// for a free slot and no list update. The caller chooses the slot number.
        /// </summary>
        public void AddFemLoad(CFemLoad pFemLoad, short i, Element pEle)
        {
            // A null element returns with no change.
            if (null == pEle)
                return;

            IList<Parameter> para_list;
            string cLoadSharePara;
            Parameter pLoadPara;

            //得到要布置的荷载名称
            String sFamilyName = pFemLoad.GetFamilySymabolName();

            // No range check is made on i. A slot number with no matching parameter on the element
            // simply writes nothing.
            cLoadSharePara = ("荷载" + i.ToString());
            para_list = pEle.GetParameters(cLoadSharePara);
            if (para_list.Count > 0)
            {
                pLoadPara = para_list[0];
                // Only the first parameter with the slot name is set.
                if (null != pLoadPara)
                    pLoadPara.Set(sFamilyName);
            }
        }
        #endregion


    }
}
