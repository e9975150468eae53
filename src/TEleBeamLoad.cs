/*
 * Runs an interactive Revit command that takes a load from a beam load table, applies it to picked
 * beams and makes sure each loaded beam has a tag. BeforeSelect(commandData) opens the table
 * window and the load definition window, resolves the beam tag family symbol and commits the
 * shared-parameter setup. After that, each point, window or 3D pick reads the table's current row
 * into m_pFemLoad and hands it, with the symbol, to TGsGlobal.States.GraphGroup.
 * AfterSelect(commandData) disposes both windows and hides the tags. The pick handlers dereference
 * the table window, so BeforeSelect(commandData) must run before them and AfterSelect(commandData)
 * must not have run yet.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;

namespace PrivoNia
{
    /// <summary>
    /// Transactions are manual: the open transaction lives in TGsGlobal.States.m_ptransAction, and
    /// the hooks below commit it and start a new one under the command name.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
    class TEleBeamLoad : TSelectPointElement
    {
        /// <summary>
        /// Static, so it outlives one run of the command; BeforeSelect(commandData) looks it up
        /// again only when IsValidIn says the cached symbol is not valid in the active document.
        /// </summary>
        public static FamilySymbol m_familySymbol;							// 加载的族
        /// <summary>
        /// Static and shared across instances; each point, window or 3D pick overwrites it.
        /// </summary>
        public static CFemLoad m_pFemLoad;							// 恒活载
        /// <summary>
        /// Built in BeforeSelect(commandData) on top of the table window, then disposed and set to
        /// null in AfterSelect(commandData).
        /// </summary>
        private FormParamLoad m_formParam = null;                   // 荷载定义窗口
        /// <summary>
        /// Its record count and current row are read by every pick handler, so it must exist
        /// whenever a pick is processed.
        /// </summary>
        private FormParamTable m_formParamTable = null;             // 荷载表窗口，辅助提取荷载
        
        // 构造函数
        public TEleBeamLoad()
            : base()
        {
            m_sCommandName = "梁荷载";
            m_sPrompts.Add("点选要布置荷载的梁[按ESC键退出]");
            m_sPrompts.Add("窗选要布置荷载的梁[按ESC键退出]");
            m_sPrompts.Add("交选要布置荷载的梁[按ESC键退出]");
            m_bAllWindow = true;
            
            // Only the beam read flag is set; axes, walls, columns and slabs are switched off for
            // this command.
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol  = false;
            m_bReadBeam = true;
            m_bReadSlab = false;                         
            
            // Default beam load; every pick replaces it with the one parsed from the table.
            m_pFemLoad = new CFemUniForce();
        }
        /// <summary>
        /// Finalizers run on the finalizer thread, not on the thread that owns the forms, so any
        /// window still open is closed through TGsGlobal.CloseOnUiThread.
        /// </summary>
        ~TEleBeamLoad()
        {
            if (m_formParamTable != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParamTable);
                m_formParamTable = null;
            }
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }       
        // 前处理
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // 显示参数窗口
            if (m_formParamTable == null)
            {
                // The table is opened with an empty file string and the application's family
                // library directory.
                String filestr = "";
                String tbparadir = TGsGlobal.Application.FamilyLibDir;

                // Created only once per run; later calls just show it again, until
                // AfterSelect(commandData) disposes it.
                m_formParamTable = new FormParamTable(EParameterTableType.BeamLoad, "梁荷载表", filestr, tbparadir, null);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            // 显示窗口
            if (m_formParamTable.Visible == false)
            {
                m_formParamTable.Visible = true;
            }
            // 显示参数窗口
            if (m_formParam == null)
            {
                // The definition window is given the table window, so the table must be created
                // first.
                m_formParam = new FormParamLoad(m_formParamTable);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            // 显示窗口
            if (m_formParam.Visible == false)
            {
                m_formParam.Visible = true;
            }
           
            // 将焦点设置到RevitAPPMainFrame            
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            // 获得族符号
            try
            {
                // A symbol cached from an earlier document fails IsValidIn and is replaced by the
                // beam tag symbol from GetLoadFamilySymbol.
                if (!TGsGlobal.IsValidIn(m_familySymbol, commandData.Application.ActiveUIDocument.Document))
                {
                    m_familySymbol = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_StructuralFramingTags);
                }

                // 给共享变量设初值
                TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_StructuralFramingTags);
                // 显示Tag
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralFramingTags, 3);
            }
            catch (Exception e)
            {
                // If resolving the symbol, adding shared parameters or showing tags throws, the
                // command fails and the exception text goes back through message.
                message = e.Message;
                return Result.Failed;
            }
            // 提交布置标记元素事务
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // The commit keeps the shared-parameter and tag setup; Start then opens a new
                // transaction under the command name for the picks that follow.
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加荷载共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }
            return Result.Succeeded;
        }
        // 选择前处理
        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // 增加梁荷载标记
            if (TGsGlobal.States.GraphGroup.AddAllBeamLoadTag(uplevel) == true)
            {
                // 改变标记族类型
                TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, true, false, false, false, null);
                // 显示Tag
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralFramingTags, 3);            
                // 提交增加标记事务
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    // The commit and restart happen only when AddAllBeamLoadTag reports that it
                    // added tags for uplevel; otherwise this pass commits nothing.
                    TGsGlobal.States.m_ptransAction.SetName("增加梁荷载标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }
            }
            return Result.Succeeded;
        }

        // 后处理
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // 隐藏参数窗口
            if (m_formParamTable.Visible == true)
            {
                m_formParamTable.Visible = false;
            }
            // 隐藏参数窗口
            if (m_formParam.Visible == true)
            {
                m_formParam.Visible = false;
            }
            // Disposing and nulling both windows means the next BeforeSelect(commandData) builds
            // them from scratch.
            m_formParamTable.Dispose();
            m_formParamTable = null;
            m_formParam.Dispose();
            m_formParam = null;
            // Hides the beam tags shown in BeforeSelect with category code 3, then calls
            // DelModelLine with the value 13 as it stands.
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, 3, null);
            TGsGlobal.States.GraphGroup.DelModelLine(13);
            return Result.Succeeded;
        }
        // 选择后处理
        protected override Result AfterSelect()
        {
            // 改变标记族类型
            TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, true, false, false, false, null);
            return Result.Succeeded;
        }

       
        // 选择点处理
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // Every early exit returns Succeeded, so an empty table, a null symbol or an unparsed
            // load ends only this pick and not the whole command.
            Result nRes = Result.Succeeded;
            // 检查是否能当前是否有元素
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
                return Result.Succeeded;
            }

            // 检查族符号变量是否为空，否 则提示加载族                       
            if (m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
                return nRes;
            }
            // FormBeamLoadFromStr parses the table's current row into the shared static field,
            // replacing the previous load; if the result is null, the pick is skipped without a
            // message.
            m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormBeamLoadFromStr);
            if (m_pFemLoad == null)
                return Result.Succeeded;
            // OnBeam looks for a beam on uplevel at x, y; if none is found, nothing is changed and
            // Succeeded is returned.
            TLinkedListNode<TGraph> pNode;
            // 查找选择处是否存在相应构件
            if ((pNode = TGsGlobal.States.GraphGroup.OnBeam(x, y, uplevel,null)) != null)
            // 判断当前位置是否存在相应构件                   
            {
                // 添加荷载
                pNode.Value.FormFemLoadFromShareParam();
                // FormFemLoadFromShareParam runs on the same graph just before AddLoad, and the
                // new load is then added to that graph.
                pNode.Value.AddLoad(m_pFemLoad);
                // 查找标记构件的标记是否已经存在                    
                IndependentTag vTag;
                // All beam tags (code 3) are fetched to see whether this beam already has one;
                // picking the same beam twice adds the load twice but places only one tag.
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralFramingTags, 3);
                vTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pNode.Value.m_ele, null);
                
                // 如果标记存在则不布置，否 则布置标记
                if (vTag == null)
                {
                    // A tag is added only for an untagged beam; if AddLoadTag returns null, the
                    // list is left unchanged.
                    vTag = pNode.Value.AddLoadTag(m_familySymbol, 3);

                    if (vTag != null)
                        pTagList.AddLast(vTag);
                }
                if (pTagList != null)
                {
                    // The list is needed only for this lookup, so it is cleared right after and no
                    // fetched tags are kept once the pick is done.
                    pTagList.Clear();
                    pTagList = null;
                }
            }

            return nRes;
        }

        // 选择框处理
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, Boolean bRectCross)
        {
            // Runs the same guards as the point pick, then parses the load once and passes the
            // rectangle corners, bRectCross, uplevel, the load and the symbol to RectModBeamLoad.
            Result nRes = Result.Succeeded;
            // 检查是否能当前是否有元素
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
                return Result.Succeeded;
            }

            // 检查族符号变量是否为空，否 则提示加载族                       
            if (m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
                return nRes;
            }
            m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormBeamLoadFromStr);
            if (m_pFemLoad == null)
                return Result.Succeeded;

            // 遍历图元添加荷载
            TGsGlobal.States.GraphGroup.RectModBeamLoad(x1, y1, x2, y2, bRectCross, uplevel, m_pFemLoad, m_familySymbol);

            return nRes;
        }

        // 创建选择过滤器
        public override void SetSelFilter()
        {
            // 3D picking is limited to elements that TBeamSelectionFilter accepts.
            m_selFilter = new TBeamSelectionFilter();
        }
        // 3D中布置信息                      
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // 检查族符号变量是否为空，否 则提示加载族                       
            if (m_familySymbol == null)
            {
                // The symbol is checked before the table here, the reverse of the 2D handlers;
                // either failure shows its message and returns Succeeded.
                MessageBox.Show("标记族为空!");
                return Result.Succeeded;
            }
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
                return Result.Succeeded;
            }
            m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormBeamLoadFromStr);
            if (m_pFemLoad == null)
                return Result.Succeeded;

            // 遍历图元添加荷载
            TGsGlobal.States.GraphGroup.AddBeamLoadForElement(eList, m_pFemLoad, m_familySymbol);

            // The load read from the table is handed to AddBeamLoadForElement together with the
            // symbol and all picked elements.
            return Result.Succeeded;
        }
    }  
}
