/*
 * Holds the plug-in's shared state: status and progress bars, the ordered list of storey records
 * built from Revit levels, the section and load parameter tables, and the transaction that
 * commands share. GetLayerInformFromHeigh gathers layer records from the document's levels, and
 * InitLayerInform numbers them and writes them back. Records are then looked up by level, short
 * name, down short name or geometric number. ModLayerInform applies an edited list of records: it
 * creates or renames levels and plan views, sets view ranges and category overrides, then deletes
 * the old levels together with their members. Most members reach the active document through
 * TGsGlobal.States.GraphGroup, which must hold a document before they run.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// 全局状态类
    /// </summary>
    public class TStates
    {
        public TGsStatusBar GsStatusBar;                            //状态条指针

        /// <summary>
        /// 当前层信息链表
        /// </summary>
        public TLinkedList<TLayerInform> m_pLayerInformHead;

        /// <summary>
        /// GetLayerInformFromHeigh resets its m_iFloorNum and recounts it.
        /// </summary>
        public TGeneralInform m_cGeneralInform;                     //通用信息

        /// <summary>
        /// Supplies the active UI document and the command data that most methods here reach
        /// through TGsGlobal.States.
        /// </summary>
        public TGraphGroup GraphGroup;                              //图形分类类

        /// <summary>
        /// Start and ModLayerInform use this through TGsGlobal.States, and neither creates it, so
        /// it must already exist before either is called.
        /// </summary>
        public Transaction m_ptransAction;                          //图形操作

        public TElement m_pCurrentElement;                          //当前选择的线框指针

        /// <summary>
        /// Parented to the Revit main window in the constructor; BreakAllLayerBeamAndWall reports
        /// per-layer progress through it.
        /// </summary>
        public GsProgressBar m_progressBar = null;                  //进度条窗口

        public SStairInfo pCurStairInfo;                            //当前楼梯信息

        #region 构件对象类参数截面类型

        /// <summary>
        /// 柱截面参数
        /// </summary>
        public CParamTable m_tableColumnSection = new CParamTable("柱截面参数", "结构柱", (BuiltInCategory)ECategory.COLUMNS);

        /// <summary>
        /// 梁截面参数
        /// </summary>
        public CParamTable m_tableBeamSection = new CParamTable("梁截面参数", "结构框架", (BuiltInCategory)ECategory.BEAM);

        /// <summary>
        /// 墙截面参数
        /// </summary>
        public CParamTable m_tableWallSection = new CParamTable("墙截面参数", "", (BuiltInCategory)ECategory.BEAM);

        /// <summary>
        /// 板截面参数
        /// </summary>
        public CParamTable m_tableSlabSection = new CParamTable("板截面参数", "", (BuiltInCategory)ECategory.BEAM);

        /// <summary>
        /// 柱荷载参数
        /// </summary>
        public CParamTable m_tableColumnLoad = new CParamTable("柱荷载参数", "", (BuiltInCategory)ECategory.BEAM);

        /// <summary>
        /// 梁荷载参数
        /// </summary>

        public CParamTable m_tableBeamLoad = new CParamTable("梁荷载参数", "", (BuiltInCategory)ECategory.BEAM);
        /// <summary>
        /// 墙荷载参数
        /// </summary>

        public CParamTable m_tableWallLoad = new CParamTable("墙荷载参数", "", (BuiltInCategory)ECategory.BEAM);
        /// <summary>
        /// 板荷载参数
        /// </summary>
        public CParamTable m_tableSlabLoad = new CParamTable("板荷载参数", "", (BuiltInCategory)ECategory.BEAM);

        #endregion

        /// <summary>
        /// 合并删除偏差值(点与线间距离偏差)
        /// </summary>
        public float m_fErr = -(float)0.02; // -0.02m=-20mm

        public bool[] m_bChecks = new bool[12]; // 12个phase  phase和checks相当于如果有12种checks的那种类 相当于分12个组件

        
        /// <summary>
        /// Builds the general info, graph group, status bar, progress bar and stair info; the layer
        /// list stays null until GetLayerInformFromHeigh or an assignment fills it.
        /// </summary>
        public TStates()
        {
            m_cGeneralInform = new TGeneralInform();
            GraphGroup = new TGraphGroup();
            GsStatusBar = new TGsStatusBar();
            m_pCurrentElement = null;

            IntPtr hwnd = RenveVelApplication.GetRevitMainHandle();
            m_progressBar = new GsProgressBar(hwnd, "进度条...", false);

            pCurStairInfo = new SStairInfo();
        }    
        /// <summary>
        /// Drops its references; the progress bar's command is aborted only if the bar is still
        /// running, and a bar that is not running stays referenced.
        /// </summary>
        ~TStates()
        {
            m_pLayerInformHead = null;
            m_cGeneralInform = null;
            GraphGroup = null;
            m_pCurrentElement = null;
            
            if (m_progressBar != null && m_progressBar.IsRun())
            {
                m_progressBar.AbortCommand();
                m_progressBar = null;
            }
            pCurStairInfo = null;
        }


        #region 对 层信息类的操作

        /// <summary>
        /// 从标高中获得层信息
        /// </summary>
        /// <returns></returns>
        public bool GetLayerInformFromHeigh()
        {
            // An existing list is cleared in place rather than replaced, so every holder of the
            // same reference sees the rebuilt contents.
            if (m_pLayerInformHead == null)
            {
                m_pLayerInformHead = new TLinkedList<TLayerInform>();
            }
            else
            {
                m_pLayerInformHead.Clear();
            }

            // Every Level in the active document, sorted by ascending elevation, so list order
            // runs from the lowest level to the highest.
            IEnumerable<Level> filter_levels =
                from element in new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document).WherePasses(new ElementClassFilter(typeof(Level)))
                let category = element as Level
                orderby category.Elevation
                select category;

            // The floor count restarts at zero on each call and counts only the records added
            // below.
            m_cGeneralInform.m_iFloorNum = 0;
            foreach(Level lLevel in filter_levels)
            {
                // In this first pass only levels with a non-empty 结构层号 string parameter become
                // records; a missing, null or empty value skips the level.
                IList<Parameter> pParameter = lLevel.GetParameters("结构层号");
                if (pParameter.Count > 0 && pParameter[0] != null)
                {
                    string sParaValue = pParameter[0].AsString();
                    if (sParaValue != null && sParaValue.Length > 0)
                    {
                        TLayerInform pLayerInform = new TLayerInform();
                        pLayerInform.m_ele = lLevel;
                        pLayerInform.GetParamFromElement(null);
                        m_pLayerInformHead.AddLast(pLayerInform);
                        m_cGeneralInform.m_iFloorNum++;
                    }
                }
            }

            // If any level already carried a layer number, the method returns here without calling
            // InitLayerInform, so those records keep the numbers they had.
            if (m_cGeneralInform.m_iFloorNum > 0)
            {
                return true;
            }

            // Fallback when no level carries the number: take the levels from
            // TGsGlobal.GetStruLayerLevel in the order it returns them, then number them and write
            // them back. The method returns true even if this yields no records.
            IEnumerable<Level> struLevels = TGsGlobal.GetStruLayerLevel();
            foreach (Level level in struLevels)
            {
                TLayerInform pLayerInform = new TLayerInform();
                pLayerInform.m_ele = level;
                pLayerInform.GetParamFromElement(null);
                m_pLayerInformHead.AddLast(pLayerInform);
                m_cGeneralInform.m_iFloorNum++;
            }
            InitLayerInform();
            return true;
        }


        /// <summary>
        /// 初始化各层信息数据
        /// </summary>
        public void InitLayerInform()
        {
            // A rewrite is needed when the list is null or empty, or when any record still has
            // m_iGeoNo equal to -1.
            bool bModify = false;

            if (m_pLayerInformHead == null)     //对层信息链表的判断
            {
                bModify = true;
            }
            else if (m_pLayerInformHead.Count == 0)
            {
                bModify = true;
            }
            else
            {
                foreach (TLayerInform layerInfo in m_pLayerInformHead)
                {
                    if (layerInfo.m_iGeoNo == -1)
                    {
                        bModify = true;
                        break;
                    }

                }
            }

            if (bModify)
            {
                // Runs its own transaction; if Start does not report Started, the method returns
                // and nothing is numbered or written.
                Transaction trans = new Transaction(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                if (trans.Start("初始化标高各层信息") != TransactionStatus.Started)
                {
                    return;
                }

                // The shared height parameters are added before any record writes its values
                // through SetParamToElement.
                TGsGlobal.States.GraphGroup.AddHeighShareParams();

                // Numbers the records 0, 1, 2 and so on in list order, which is elevation order
                // when GetLayerInformFromHeigh built the list.
                int iLayerNo = 0;
                TLayerInform pPreLayerInform = null;
                foreach (TLayerInform layerInfo in m_pLayerInformHead)
                {
                    layerInfo.m_iGeoNo = iLayerNo;
                    // An empty down short name defaults to the previous record's short name, and
                    // record 0 points at itself. For example, records A, B and C with empty down
                    // names end up as A→A, B→A and C→B.
                    if (layerInfo.m_sDownJianName.Length <= 0)
                    {
                        if (iLayerNo == 0)
                        {
                            layerInfo.m_sDownJianName = layerInfo.m_sJianName;
                        }
                        else
                        {
                            layerInfo.m_sDownJianName = pPreLayerInform.m_sJianName;
                        }
                    }
                    layerInfo.SetParamToElement();
                    iLayerNo++;
                    pPreLayerInform = layerInfo;
                }
                // InitPrivoNia runs inside the same transaction after all records are written, so
                // one commit covers both.
                TGsGlobal.States.GraphGroup.InitPrivoNia();
                trans.Commit();
            }
           
        }


        /// <summary>
        /// 通过标高得到的层信息
        /// </summary>
        /// <param name="pLevel"></param>
        /// <returns></returns>
        public TLayerInform GetLayerInformForLevel(Level pLevel)
        {
            // Linear match on the level's ElementId; each record's m_ele is cast to Level, and
            // null is returned when no record holds pLevel.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (((Level)layerInfo.m_ele).Id == pLevel.Id)
                {
                    return layerInfo;
                }
            }
            return null;
        }


        /// <summary>
        /// 获得本层上一层层信息
        /// </summary>
        /// <param name="pTempLayerInform"></param>
        /// <returns></returns>
        public TLayerInform GetUpLayerInform(TLayerInform pTempLayerInform)
        {
            // Returns the record after the given one in list order, matched by reference and not
            // by name; null if the given record is last or not in the list.
            bool bFind = false;
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (bFind)
                {
                    return layerInfo;
                }
                if (layerInfo == pTempLayerInform)
                {
                    bFind = true;
                }
            }
            return null;
        }


        /// <summary>
        /// 获得本层下一层层信息
        /// </summary>
        /// <param name="pTempLayerInform"></param>
        /// <returns></returns>
        public TLayerInform GetDownLayerInform(TLayerInform pTempLayerInform)
        {
            // A null down name falls back to the previous record in list order, or null for the
            // first record. Any other value is looked up by short name, so an empty string gives
            // null and not the previous record.
            if (pTempLayerInform.m_sDownJianName == null)//先前的底层为null的判断
            {
                TLayerInform pLastLayerInform = null;
                foreach (TLayerInform layerInfo in m_pLayerInformHead)
                {
                    if (layerInfo == pTempLayerInform)
                    {
                        return pLastLayerInform;
                    }
                    pLastLayerInform = layerInfo;
                }
            }
            else
            {
                return GetLayerInformForJianName(pTempLayerInform.m_sDownJianName);
            }
            return null;
        }


        /// <summary>
        /// 通过简名得到的层信息
        /// </summary>
        /// <param name="sJianName"></param>
        /// <returns></returns>
        public TLayerInform GetLayerInformForJianName(string sJianName)
        {
            // Null or empty names return null without scanning; otherwise the first record whose
            // short name is equal (ordinal, case-sensitive) is returned.
            if (sJianName == null || sJianName.Length <= 0)
            {
                return null;
            }

            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (object.Equals(layerInfo.m_sJianName, sJianName))
                {
                    return layerInfo;
                }
            }

            return null;
        }


        /// <summary>
        /// 通过底层（down）简名得到的层信息
        /// </summary>
        /// <param name="sDownJianName"></param>
        /// <returns></returns>
        public TLayerInform GetLayerInformForDownJianName(string sDownJianName)
        {
            if (sDownJianName == null || sDownJianName.Length <= 0)
            {
                return null;
            }

            if (m_pLayerInformHead == null)
            {
                return null;
            }

            // The first record is skipped, because after InitLayerInform its down name equals its
            // own name. For example, with A→A and B→A, searching for A returns B and not A.
            bool bFirst = true;
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (!bFirst && object.Equals(layerInfo.m_sDownJianName, sDownJianName))
                {
                    return layerInfo;
                }
                bFirst = false;
            }

            return null;
        }


        /// <summary>
        /// 通过简名得到的层信息<sd>2016-05-06</sd>
        /// </summary>
        /// <param name="sJianName"></param>
        /// <param name="pLayerInformHead"></param>
        /// <returns></returns>
        public TLayerInform GetLayerInformForJianName(string sJianName, TLinkedList<TLayerInform> pLayerInformHead)
        {
            // Same search as the one-argument overload, but over the list the caller passes
            // instead of m_pLayerInformHead.
            if (sJianName == null || sJianName.Length <= 0)
            {
                return null;
            }

            foreach (TLayerInform layerInfo in pLayerInformHead)
            {
                if (object.Equals(layerInfo.m_sJianName, sJianName))
                {
                    return layerInfo;
                }
            }
            return null;
        }


        /// <summary>
        /// 获得各层的材料等级数据
        /// </summary>
        /// <param name="pchColConcreteClass"></param>
        /// <param name="pchBeamConcreteClass"></param>
        /// <param name="pchSlabConcreteClass"></param>
        /// <param name="pfMortarIntensityClass"></param>
        /// <param name="pfBrickIntensityClass"></param>
        /// <param name="piTowerNo"></param>
        public void GetLayerMatInform(sbyte[] pchColConcreteClass, sbyte[] pchBeamConcreteClass, sbyte[] pchSlabConcreteClass, float[] pfMortarIntensityClass, float[] pfBrickIntensityClass, int[] piTowerNo)
        {
            // Record 0 is skipped, and record k is written to index k-1 of every output array, so
            // each array needs at least Count-1 slots. For example, four records fill indices 0 to
            // 2.
            int iFloorNum = 0;
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (iFloorNum == 0) //第0层无用
                {
                    iFloorNum++;
                    continue;
                }
                // Reloads each record from its level before copying, so the arrays get values read
                // from the model and not the record's earlier field values.
                layerInfo.GetParamFromElement(null);

                //类型码    0 C15   1 C20   2 C25   3 C30   4 C35   5 C40   6 C45   7 C50   8 C55
                pchColConcreteClass[iFloorNum - 1] = layerInfo.m_chColConcreteClass;
                pchBeamConcreteClass[iFloorNum - 1] = layerInfo.m_chBeamConcreteClass;
                pchSlabConcreteClass[iFloorNum - 1] = layerInfo.m_chSlabConcreteClass;

                pfMortarIntensityClass[iFloorNum - 1] = layerInfo.m_fMortarIntensityClass;

                //类型码  0 MU30 1 MU25 2 MU20 3 MU15 4 MU10 5 MU7.5 6 MU5 7 MU3.5
                pfBrickIntensityClass[iFloorNum - 1] = layerInfo.m_fBrickIntensityClass;

                piTowerNo[iFloorNum - 1] = layerInfo.m_iTowerNo; //层的特殊记录号

                iFloorNum++;
            }
        }


        /// <summary>
        /// 指定层名的层指针
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public Level OnALevel(string Name)
        {
            // An empty name returns null; otherwise the first record whose level name matches
            // exactly is returned.
            if (Name.Length < 1)
            {
                return null;
            }

            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (object.Equals(((Level)layerInfo.m_ele).Name, Name))
                {
                    return (Level)layerInfo.m_ele;
                }
            }

            return null;
        }


        /// <summary>
        /// Finds the record with geometric number oLayerNo and reports its level plus z measured
        /// from that layer's height. For example, z 6.3 against a layer height of 6.0 gives an
        /// offset of 0.3 in the same units. With no match it returns false and leaves both ref
        /// arguments unchanged.
        /// </summary>
        public bool GetJianLayerAndHeight(short oLayerNo, float z, ref Level topLevel, ref double dTopOffset)
        {

            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (layerInfo.m_iGeoNo == oLayerNo)
                {
                    topLevel = layerInfo.m_ele as Level;
                    dTopOffset = z - layerInfo.m_fJianHeigh;
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// 获得本图层下图层的标高和与图层基面的相对标高
        /// </summary>
        /// <param name="oLayerNo"></param>
        /// <param name="z"></param>
        /// <param name="topLevel"></param>
        /// <param name="dTopOffset"></param>
        /// <returns></returns>
        public bool GetDownJianLayerAndHeight(short oLayerNo, float z, ref Level topLevel, ref double dTopOffset)
        {

            // Same as GetJianLayerAndHeight, but it measures from the layer below the match
            // through GetDownLayerInform. If that layer is null the loop keeps going, so the
            // result is false unless another record shares the number.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (layerInfo.m_iGeoNo == oLayerNo)  
                {
                    TLayerInform pLayerInform = GetDownLayerInform(layerInfo);
                    if (pLayerInform != null)
                    {
                        topLevel = pLayerInform.m_ele as Level;
                        dTopOffset = z - pLayerInform.m_fJianHeigh;
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// 通过层得到层信息
        /// </summary>
        /// <param name="oLayerNo"></param>
        /// <returns></returns>
        public Level GetLevelForLayerNo(short oLayerNo)
        {

            // Returns the level of the first record whose geometric number matches; null when none
            // matches.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (layerInfo.m_iGeoNo == oLayerNo)
                {
                    return layerInfo.m_ele as Level;
                }
            }

            return null;
        }

        /// <summary>
        /// 通过层得到层信息类
        /// </summary>
        /// <param name="oLayerNo"></param>
        /// <returns></returns>
        public TLayerInform GetLayerInformForLayerNo(short oLayerNo)
        {

            // Returns the record itself, not its level; null when no record has that number.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {

                if (layerInfo.m_iGeoNo == oLayerNo)
                {
                    return layerInfo;
                }

            }

            return null;
        }

        /// <summary>
        /// 通过层得到底层信息
        /// </summary>
        /// <param name="oLayerNo"></param>
        /// <returns></returns>
        public Level GetDownLevelForLayerNo(short oLayerNo)
        {

            // Resolves the layer below the numbered one through GetDownLayerInform, so the down
            // short name takes priority over list order; null if there is no match or no layer
            // below.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {

                if (layerInfo.m_iGeoNo == oLayerNo)
                {
                    TLayerInform pLayerInform = GetDownLayerInform(layerInfo);
                    if (pLayerInform != null)
                    {
                        return pLayerInform.m_ele as Level;
                    }
                }
            }
            return null;
        }

        #endregion

        #region  其他操作

        /// <summary>
        /// 得到本标高所在的视图
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="pLevel"></param>
        /// <returns></returns>
        public View GetViewForLevel(Document doc, Level pLevel)
        {
            // A null level returns null before any document query.
            if (pLevel == null)
            {
                return null;
            }

            // All View elements are gathered up front, and an empty collection returns null.
            IList<Element> views = new FilteredElementCollector(doc).OfClass(typeof(View)).ToElements();

            if (views.Count <= 0)
            {
                return null;
            }

            // The active view wins when it was generated from this level. Note that it is read
            // from m_commandData's active document, not from the doc argument.
            if (TGsGlobal.States.GraphGroup.m_commandData != null) 
            {
                if (TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView != null
                    && TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel != null
                    && pLevel.Id == TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel.Id)
                {
                    return TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView;
                }
            }

           

            // Otherwise the first ViewPlan whose cut plane is tied to this level is returned, in
            // the collector's order; views that are not plans are ignored.
            foreach (Element view in views)
            {
                View pView = view as View;
                if (pView != null && pView is ViewPlan)
                {
                    ViewPlan pViewPlan = pView as ViewPlan;
                    PlanViewRange pPlanViewRange = pViewPlan.GetViewRange();
                    if (pLevel.Id == pPlanViewRange.GetLevelId(PlanViewPlane.CutPlane))
                    {
                        return pView;
                    }
                }
                
            }

            return null;
        }

        /// <summary>
        /// 得到当前文档的所有标高名称
        /// </summary>
        /// <param name="pLayerInformHead"></param>
        /// <returns></returns>
        public List<string> GetCurDocLevelNames(TLinkedList<TLayerInform> pLayerInformHead = null)
        {
            // Names come only from the supplied list, in its order; with no list the result is an
            // empty list.
            List<string> SLevelNames = new List<string>();

            if (pLayerInformHead != null)
            {
                foreach (TLayerInform layerInfo in pLayerInformHead)
                {
                    Level pLevel = layerInfo.m_ele as Level;
                    SLevelNames.Add(pLevel.Name);
                }

                return SLevelNames;
            }

            return SLevelNames;
        }

        #endregion

        /// <summary>
        /// 修改层信息
        /// </summary>
        /// <param name="pLayerInformHead"></param>
        public void ModLayerInform(TLinkedList<TLayerInform> pLayerInformHead)
        {
            //修改成全黑的背景色
            TGsGlobal.States.GraphGroup.m_commandData.Application.Application.BackgroundColor = new Color(0, 0, 0);

            //关闭结构分析以便创建楼板
            TGsGlobal.States.GraphGroup.m_commandData.Application.Application.IsStructuralAnalysisEnabled = false;

            //改变缺省视图族类别为结构
            TGsGlobal.States.GraphGroup.m_commandData.Application.Application.DefaultViewDiscipline = ViewDiscipline.Structural;

            // Every exception is caught and passed on to the caller below, so a failure part way
            // leaves whatever work already succeeded in the open transaction for the caller to
            // roll back.
            try
            {
                // Set when any level is created or reused by name; at the end it triggers the grid
                // extent update.
                bool bChangLevel = false;
                //改变标高
                foreach (TLayerInform layerInfo in pLayerInformHead)
                {
                    // A record whose old short name matches a current layer is treated as an edit
                    // of that layer; otherwise it is treated as a new layer.
                    TLayerInform pFindLayerInform = GetLayerInformForJianName(layerInfo.m_sOldJianName);
                    if (pFindLayerInform == null)
                    {
                        Level pLevel = null;
                        // With the name unchanged, an existing level of that name is reused. With
                        // the name changed, any level already using the new name is renamed first,
                        // then a level is created at the layer height converted from metres to
                        // feet.
                        if (layerInfo.m_sJianName.Equals(layerInfo.m_sOldJianName))
                        {
                            pLevel = TGsGlobal.GetLevel(layerInfo.m_sJianName) as Level;
                        }
                        else
                        {
                            TGsGlobal.RenameSameNameLevel(layerInfo.m_sJianName);
                            pLevel = (Level)RENVEVEL.CreteLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, layerInfo.m_sJianName, Utils.mToFeet(layerInfo.m_fJianHeigh));
                        }

                        // When a level is obtained, the record points at it, writes its
                        // parameters, and gets a plan view named after its short name.
                        if (pLevel != null)
                        {
                            layerInfo.m_ele = pLevel; //层对象指针指向标高了
                            layerInfo.SetParamToElement(); //修改了 层的 结构层号 和 标高

                            bChangLevel = true;//用谫定层变化标识，2017-09-04

                            //创建关联平面视图
                            RENVEVEL.CreateViewPlan(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, (Level)layerInfo.m_ele, layerInfo.m_sJianName, -0.05);
                        }
                    }
                    else
                    {
                        //属性修改层时用这个(也包括隔层导入第一层之后的层也是由这里修改标高名和层简名)
                        layerInfo.m_ele = pFindLayerInform.m_ele;

                        //先在视图里找到视图
                        List<ViewPlan> views = TGsGlobal.GetStructViews(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                        // Searches only the structural plans from GetStructViews for a plan named
                        // with the old short name.
                        ViewPlan pFindView = null;
                        foreach (ViewPlan view in views)
                        {
                            if (view.Name.Equals(layerInfo.m_sOldJianName))
                            {
                                pFindView = view;
                                break;
                            }
                        }

                        // Revit view names must be unique, so a plan already using the new name
                        // gets the 临时 prefix first. For example, when two layers swap names, plan
                        // B becomes 临时B, then plan A becomes B.
                        if (pFindView != null && pFindView.Name != layerInfo.m_sJianName)
                        {
                            //被覆盖名称的层需要重新命名
                            ViewPlan pDiPlan = null;
                            foreach (ViewPlan view in views)
                            {
                                if (view.Name.Equals(layerInfo.m_sJianName))
                                {
                                    pDiPlan = view;
                                    break;
                                }
                            }

                            if (pDiPlan != null)
                            {
                                pDiPlan.Name = "临时" + pDiPlan.Name;
                            }

                            //编辑层时修改层简名
                            pFindView.Name = layerInfo.m_sJianName;
                        }

                        //在Level 修改里对应需要修改层简名(层头参数)
                        layerInfo.SetParamToElement(); 
                        // The plan view is requested again for the reused level after its
                        // parameters are written.
                        RENVEVEL.CreateViewPlan(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, (Level)layerInfo.m_ele, layerInfo.m_sJianName, -0.05);
                        
                     
                    }
                }


                //改变每层视图Q层范围并显示所有墙
                foreach (TLayerInform layerInfo in pLayerInformHead)
                {
                    // Second pass, after every record has a level: each layer's plan view gets its
                    // view range and category graphics adjusted.
                    View pView = GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, (Level)layerInfo.m_ele);

                    if (pView != null && pView is ViewPlan)
                    {
                        ViewPlan pViewPlan = pView as ViewPlan;


                        //设置视图范围
                        PlanViewRange pPlanViewRange = pViewPlan.GetViewRange();
                        double offset = 0;
                        // The cut plane offset is +0.05 for layer 0 and -0.09 for the others,
                        // converted to internal units by UserToDevice.
                        if (layerInfo.m_iGeoNo == 0)
                        {
                            TGsGlobal.States.GraphGroup.UserToDevice((float)(0.05), ref offset);
                        }
                        else
                        {
                            TGsGlobal.States.GraphGroup.UserToDevice((float)(-0.09), ref offset); //采样间距要大于50mm,否则采样点会不准确,造成自动墙板梁是画不连续
                        }
                        pPlanViewRange.SetOffset(PlanViewPlane.CutPlane, offset); // 下视图剖切面高度
  

                        TLayerInform pPreLayerInform = GetDownLayerInform(layerInfo);
                        if (pPreLayerInform != null) //如果下一层存在
                        {
                            // For example, this layer at 6.0 and the one below at 3.0 give
                            // fElevation 3.0, so the bottom clip and view depth planes are both
                            // set 1.5 below the level after conversion.
                            float fElevation = layerInfo.m_fJianHeigh - pPreLayerInform.m_fJianHeigh;
                            if (fElevation > 0.1) //标高间距大于10cm时底部剪裁面和视图深度下移半个层高
                            {
                                offset = 0;
                                TGsGlobal.States.GraphGroup.UserToDevice((float)(fElevation * 0.5), ref offset);
                                pPlanViewRange.SetOffset(PlanViewPlane.BottomClipPlane, -offset);
                                pPlanViewRange.SetOffset(PlanViewPlane.ViewDepthPlane, -offset);
                            }
                        }

                        // The edited range takes effect only once it is written back with
                        // SetViewRange.
                        pViewPlan.SetViewRange(pPlanViewRange);


                        FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

                        collector.OfClass(typeof(FillPatternElement));

                        // Picks the first solid fill pattern in the document; First throws if none
                        // exists, and the outer catch passes that exception on.
                        FillPatternElement pFillPatternElement = collector.First<Element>(m => (m as FillPatternElement).GetFillPattern().IsSolidFill) as FillPatternElement;
                        //修改墙体中截面部分的实体填充

                        ElementId pSolidTargetId = new ElementId((int)BuiltInCategory.OST_Walls);
                        // Wall overrides start from the view's current settings, take the solid
                        // pattern for cut and projection fill with yellow fill and line colours,
                        // and are written back. Columns below get the same treatment.
                        OverrideGraphicSettings pOverrideGraphicSettings = pViewPlan.GetCategoryOverrides(pSolidTargetId);

                        TGsGlobal.GS_SetProjectionFillPatternId(ref pFillPatternElement, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetCutFillPatternId(ref pFillPatternElement, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetProjectionFillColor(TGsGlobal.WStates.YELLOW, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetCutFillColor(TGsGlobal.WStates.YELLOW, ref pOverrideGraphicSettings);
                        pOverrideGraphicSettings.SetCutLineColor(TGsGlobal.WStates.YELLOW);
                        pOverrideGraphicSettings.SetProjectionLineColor(TGsGlobal.WStates.YELLOW);

                        pViewPlan.SetCategoryOverrides(pSolidTargetId, pOverrideGraphicSettings);


                        //修改结构柱中截面部分的实体填充
                        ElementId pElementId = new ElementId((int)BuiltInCategory.OST_StructuralColumns);
                        pOverrideGraphicSettings = pViewPlan.GetCategoryOverrides(pElementId);

                        TGsGlobal.GS_SetProjectionFillPatternId(ref pFillPatternElement, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetCutFillPatternId(ref pFillPatternElement, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetProjectionFillColor(TGsGlobal.WStates.YELLOW, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetCutFillColor(TGsGlobal.WStates.YELLOW, ref pOverrideGraphicSettings);
                        pOverrideGraphicSettings.SetCutLineColor(TGsGlobal.WStates.YELLOW);
                        pOverrideGraphicSettings.SetProjectionLineColor(TGsGlobal.WStates.YELLOW);

                        pViewPlan.SetCategoryOverrides(pElementId, pOverrideGraphicSettings);


                        //修改构架(框架)的显示:绿色线、透明、不显示填充
                        ElementId pStructFramingID = new ElementId((int)BuiltInCategory.OST_StructuralFraming);
                        pOverrideGraphicSettings = pViewPlan.GetCategoryOverrides(pStructFramingID);

                        pOverrideGraphicSettings.SetCutLineColor(TGsGlobal.WStates.GREEN);
                        pOverrideGraphicSettings.SetProjectionLineColor(TGsGlobal.WStates.GREEN);
                        // A transparency of 100 is the fully transparent end of
                        // SetSurfaceTransparency's 0–100 range.
                        pOverrideGraphicSettings.SetSurfaceTransparency(100);
                        TGsGlobal.GS_SetCutFillPatternVisible(false, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetProjectionFillPatternVisible(false, ref pOverrideGraphicSettings);

                        pViewPlan.SetCategoryOverrides(pStructFramingID, pOverrideGraphicSettings);


                        //修改该类别的线颜色
                        ElementId pStructFootID = new ElementId(-2001329);
                        pOverrideGraphicSettings = pViewPlan.GetCategoryOverrides(pStructFootID);

                        pOverrideGraphicSettings.SetCutLineColor(TGsGlobal.WStates.GREEN);
                        pOverrideGraphicSettings.SetProjectionLineColor(TGsGlobal.WStates.GREEN);

                        pViewPlan.SetCategoryOverrides(pStructFootID, pOverrideGraphicSettings);


                        //修改楼板中截面部分的实体填充
                        ElementId pFloorsID = new ElementId((int)BuiltInCategory.OST_Floors);
                        pOverrideGraphicSettings = pViewPlan.GetCategoryOverrides(pFloorsID);
                        // The named line pattern, white colour and weight 1 are applied to floors
                        // only when the pattern is found; floor fill is hidden either way.
                        LinePatternElement pLinePatternElement = TGsGlobal.States.GraphGroup.GetLinePatternElementFromName(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, "圆点 10000mm");
                        if (pLinePatternElement != null)
                        {
                            pOverrideGraphicSettings.SetProjectionLinePatternId(pLinePatternElement.Id);
                            pOverrideGraphicSettings.SetProjectionLineColor(TGsGlobal.WStates.WHITE);
                            pOverrideGraphicSettings.SetProjectionLineWeight(1);
                            pOverrideGraphicSettings.SetCutLinePatternId(pLinePatternElement.Id);
                            pOverrideGraphicSettings.SetCutLineColor(TGsGlobal.WStates.WHITE);
                            pOverrideGraphicSettings.SetCutLineWeight(1);
                        }

                        TGsGlobal.GS_SetCutFillPatternVisible(false, ref pOverrideGraphicSettings);
                        TGsGlobal.GS_SetProjectionFillPatternVisible(false, ref pOverrideGraphicSettings);

                        pViewPlan.SetCategoryOverrides(pFloorsID, pOverrideGraphicSettings);
                    }
                }

                // 修改了层信息再修改需要的类型
                foreach (TLayerInform layerInfo in pLayerInformHead)
                {
                    // Third pass: each edited record whose old short name matches a current record
                    // passes its values, along with the whole edited list, to that record's
                    // ModLayerInform.
                    TLayerInform pFindLayerInform = GetLayerInformForJianName(layerInfo.m_sOldJianName);
                    if (pFindLayerInform != null)
                    {
                        pFindLayerInform.ModLayerInform(layerInfo, pLayerInformHead);
                    }
                }


                // The base level is read before the loop below clears the records' level
                // references, since GetLevelForLayerNo would then return null.
                Level pBaseLevel = TGsGlobal.States.GetLevelForLayerNo(0);


                //取消所有保存的标高对象
                foreach (TLayerInform layerInfo in pLayerInformHead)
                {
                    // Edited layers give up their level here, so the deletion loop keeps their
                    // levels and views. Only levels of current layers with no edited counterpart
                    // are deleted.
                    TLayerInform pFindLayerInform = GetLayerInformForJianName(layerInfo.m_sOldJianName);
                    if (pFindLayerInform != null)
                    {
                        pFindLayerInform.m_ele = null;
                    }
                }
                //删除所有标高
                foreach (TLayerInform layerInfo in TGsGlobal.States.m_pLayerInformHead)
                {
                    if (layerInfo != null)
                    {
                        if (layerInfo.m_ele != null)
                        {
                            // Columns, walls, beams and slabs on the level are deleted before the
                            // level itself.
                            TGsGlobal.States.GraphGroup.DelAllCol((Level)layerInfo.m_ele);
                            TGsGlobal.States.GraphGroup.DelAllWall((Level)layerInfo.m_ele);
                            TGsGlobal.States.GraphGroup.DelAllBeam((Level)layerInfo.m_ele);
                            TGsGlobal.States.GraphGroup.DelAllSlab((Level)layerInfo.m_ele);

                            View pView = GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, (Level)layerInfo.m_ele);

                            // When the view to delete is active and a base level exists, the
                            // shared transaction is committed, the base level's view is made
                            // active, and a transaction with the same name is restarted through
                            // Start. The deletions so far are therefore already committed.
                            if (pView != null && TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView.Id == pView.Id)
                            {
                                if (pBaseLevel != null)
                                {
                                    string sCommandName = TGsGlobal.States.m_ptransAction.GetName();
                                    TGsGlobal.States.m_ptransAction.Commit();

                                    TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pBaseLevel);

                                    TGsGlobal.States.Start(sCommandName);
                                }
                            }

                            // Any exception from the view delete is swallowed, for example a null
                            // view or one already removed with its level. The record still loses
                            // its level reference either way.
                            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(layerInfo.m_ele.Id);

                            try
                            {
                                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(pView.Id);
                            }
                            catch (Exception ex)
                            {
                                string s = ex.Message;
                                layerInfo.m_ele = null;
                                continue;
                            }
                            layerInfo.m_ele = null;
                        }
                    }
                }
                // On success the caller's edited list is emptied.
                pLayerInformHead.Clear(); // 中间会又一个修改层信息的操作

                //如果修改了层的标高则网格要重绘
                if (bChangLevel)
                {
                    // When any level was created or reused, every grid in the document has its 3D
                    // extents maximized.
                    FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
                    collector.OfClass(typeof(Grid));
                    foreach (Element pEle in collector)
                    {
                        ((DatumPlane)(Grid)pEle).Maximize3DExtents();
                    }
                }

            }
            catch (Exception ex)
            {
                string s = ex.Message;
                throw;
            }


        }


        /// <summary>
        /// 隐藏所有标注符号
        /// </summary>
        public void HideAllTag()
        {
            // Hides tags in each layer's plan view; GetViewForLevel can return null for a layer
            // with no plan, and that null is passed on to HideAllTag.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                Level pLevel = (Level)layerInfo.m_ele;
                View pView = GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                TGsGlobal.States.GraphGroup.HideAllTag(pView);
            }
        }

        /// <summary>
        /// Starts the shared transaction. Unless bWarn is true, a successful start installs a
        /// FailureHandler preprocessor and clears failures after rollback; with true, Revit's
        /// default failure handling stays. The status is returned so callers can check for Started.
        /// </summary>
        public TransactionStatus Start(string sCommandName, bool bWarn = false)
        {
            TransactionStatus transactionStatus = TGsGlobal.States.m_ptransAction.Start(sCommandName);
            if (TransactionStatus.Started == transactionStatus && !bWarn)
            {
                //下面这段代码是为了启动revit提示对话框
                FailureHandlingOptions failOpt = TGsGlobal.States.m_ptransAction.GetFailureHandlingOptions();
                FailureHandler fh = new FailureHandler();
                failOpt.SetFailuresPreprocessor(fh);
                failOpt.SetClearAfterRollback(true);
                TGsGlobal.States.m_ptransAction.SetFailureHandlingOptions(failOpt);
            }
            return transactionStatus;
        }

        /// <summary>
        /// 根据各层分割的参数打断梁
        /// </summary>
        /// <param name="m_LayerInfo"></param>
        /// <param name="iProgressStep"></param>
        public void BreakAllLayerBeamAndWall(List<LayerInfo> m_LayerInfo, int iProgressStep)
        {
            // Layer k (k ≥ 1) is processed only when m_LayerInfo[k-1] is checked, so m_LayerInfo
            // needs at least as many entries as the highest layer number; layer 0 is never
            // processed.
            int iProgressPos = 0;
            string sInformation;

            bool bBreakedBeam = false;
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (layerInfo.m_iGeoNo >= 1 && m_LayerInfo[layerInfo.m_iGeoNo - 1].bChecked)
                {
                    Level pLevel = (Level)layerInfo.m_ele;

                    // Progress rises by iProgressStep for each processed layer and is capped at
                    // 100. For example, a step of 30 over four layers reports 30, 60, 90 and 100.
                    iProgressPos += iProgressStep;
                    if (iProgressPos > 100)
                    {
                        iProgressPos = 100;
                    }
                    sInformation = String.Format("分段梁墙---{0}...", pLevel.Name);
                    TGsGlobal.States.m_progressBar.SetProgress(sInformation, iProgressPos);


                    TGsGlobal.States.GraphGroup.BreakAllBeamAndWall(pLevel);
                    bBreakedBeam = true;
                }
            }

            // Tag types are changed once, after all breaking, and only if at least one layer was
            // processed.
            if (bBreakedBeam)
            {
                TGsGlobal.States.GraphGroup.ChangeTagType(true, true, false, false, true, true, false, false, null);
            }


            // Second pass over the same checked layers hides the frame and section tags in each
            // layer's plan view; layers without a plan view are skipped.
            foreach (TLayerInform layerInfo in m_pLayerInformHead)
            {
                if (layerInfo.m_iGeoNo >= 1 && m_LayerInfo[layerInfo.m_iGeoNo - 1].bChecked)
                {
                    Level pLevel = (Level)layerInfo.m_ele;
                    View pView = TGsGlobal.States.GetViewForLevel(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pLevel);
                    if (pView != null)
                    {
                        TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)ECategory.STRUCT_FRAME_TAGS, (int)EElement.STRUC_FRAME_TAG_TOP, pView);
                        TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)ECategory.STRUCT_FRAME_TAGS, (int)EElement.STRUC_FRAME_TAG_BACK, pView);
                        TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)ECategory.STRUCT_FRAME_TAGS, (int)EElement.STRUC_FRAME_TAG_HORIZONTAL, pView);
                        TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)ECategory.OST_STRUCTURAL_SECTIONS_TAG, (int)EElement.SECTION_TAG_LEFT, pView);
                        TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)ECategory.OST_STRUCTURAL_SECTIONS_TAG, (int)EElement.SECTION_TAG_RIGHT, pView);
                        TGsGlobal.States.GraphGroup.HideTag((BuiltInCategory)ECategory.OST_STRUCTURAL_SECTIONS_TAG, (int)EElement.SECTION_TAVS_VERTICAL, pView);
                    }
                }
            }
        }
    }
}
