/*
 * Runs an interactive Revit command that takes a load from a slab load table, applies it to picked
 * slabs and makes sure each loaded slab has a floor tag. BeforeSelect(commandData) opens the table
 * window and the load definition window, resolves the floor tag symbol and commits the
 * shared-parameter setup. Each point, window or 3D pick then parses the table's current row into
 * m_pFemLoad and adds it to the slab, or hands it with the symbol to TGsGlobal.States.GraphGroup.
 * AfterSelect(commandData) disposes both windows and hides the tags, so the pick handlers only
 * work between the two BeforeSelect/AfterSelect calls that take commandData.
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
    /// Transactions are manual: the open transaction is TGsGlobal.States.m_ptransAction, which the
    /// hooks commit and start again under the command name.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
        class TEleSlabLoad : TSelectPointElement
    {
        /// <summary>
        /// Static, so it outlives one run; BeforeSelect(commandData) replaces it only when
        /// IsValidIn says it is not valid in the active document.
        /// </summary>
        public static FamilySymbol m_familySymbol;							// 加载的族
        /// <summary>
        /// Static and shared by all instances; each pick handler overwrites it with the load read
        /// from the table.
        /// </summary>
        public static CFemLoad m_pFemLoad;							// 恒活载        
        /// <summary>
        /// Built on top of the table window in BeforeSelect(commandData), then disposed and set to
        /// null in AfterSelect(commandData).
        /// </summary>
        private FormParamLoad m_formParam;                          // 荷载定义窗口
        /// <summary>
        /// Its record count and current row are read by every pick handler, so it must exist while
        /// picks are processed.
        /// </summary>
        private FormParamTable m_formParamTable;                    // 荷载表窗口，辅助提取荷载
        
        // 构造函数
        public TEleSlabLoad()
            : base()
        {
            m_sCommandName = "板荷载";
            m_sPrompts.Add("点选要布置荷载的板[按ESC键退出]");
            m_sPrompts.Add("窗选要布置荷载的板[按ESC键退出]");
            m_sPrompts.Add("交选要布置荷载的板[按ESC键退出]");
            m_bAllWindow = true;

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            // Only the slab read flag is set; axes, walls, columns and beams are switched off.
            m_bReadSlab = true;

            // Default load; point, window and 3D picks replace it from the table before use.
            m_pFemLoad = new CFemPlainUniForce();
        }
        /// <summary>
        /// Finalizers run on the finalizer thread, so any window still open is closed through
        /// TGsGlobal.CloseOnUiThread.
        /// </summary>
        ~TEleSlabLoad()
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
            // 显示参数表窗口
            if (m_formParamTable == null)
            {
                string filestr = "";
                // The table opens with an empty file string and the application's family library
                // directory.
                string tbparadir = TGsGlobal.Application.FamilyLibDir;
                
                // Created only once per run; later calls just show it again, until
                // AfterSelect(commandData) disposes it.
                m_formParamTable = new FormParamTable(EParameterTableType.SlabLoad, "板荷载表",filestr, tbparadir,null);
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
                // A symbol cached from another document fails IsValidIn and is replaced by the
                // floor tag symbol.
                if (!TGsGlobal.IsValidIn(m_familySymbol, commandData.Application.ActiveUIDocument.Document))
                {
                    m_familySymbol = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_FloorTags);
                }
                
                // 给共享变量设初值
                TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_FloorTags);
                // 显示Tag
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_FloorTags, 4);
            }
            catch (Exception e)
            {
                // If the lookup, the shared-parameter setup or showing tags throws, the command
                // fails and the exception text goes back through message.
                message = e.Message;
                return Result.Failed;
            }
            // 提交布置标记元素事务
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // The commit keeps the shared-parameter and tag setup, and Start opens a new
                // transaction for the picks.
                TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加荷载共享参数");
                TGsGlobal.States.m_ptransAction.Commit();
                TGsGlobal.States.Start(m_sCommandName, false);
            }
            return Result.Succeeded;
        }
        // 选择前处理
        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // 增加板荷载标记
            if (TGsGlobal.States.GraphGroup.AddAllSlabLoadTag(uplevel, TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.ActiveView) == true)
            {
                // 改变标记族类型
                TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, true, false, null);
                // 显示Tag
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_FloorTags, 4);            
                // 提交增加标记事务
                if (TGsGlobal.States.m_ptransAction != null)
                {
                    // AddAllSlabLoadTag gets uplevel and the active view; the commit and restart
                    // happen only when it reports added tags.
                    TGsGlobal.States.m_ptransAction.SetName("增加板荷载标记");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                }
            }
            return Result.Succeeded;
        }

        // 后处理
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // 隐藏参数表窗口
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
            // them again.
            m_formParamTable.Dispose();
            m_formParamTable = null;
            m_formParam.Dispose();
            m_formParam = null;
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_FloorTags, 4, null);
            // Hides the floor tags shown with code 4, then calls DelModelLine with the value 14 as
            // it stands.
            TGsGlobal.States.GraphGroup.DelModelLine(14);
            return Result.Succeeded;
        }
        // 选择后处理
        protected override Result AfterSelect()
        {
            // 改变标记族类型
            TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, true, false, null);
            return Result.Succeeded;
        }

        // 选择点处理
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // Every early exit returns Succeeded, so a failed guard ends only this pick and not
            // the command.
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

            // FormSlabLoadFromStr parses the table's current row into the static field; if the
            // result is null, the pick is skipped without a message.
            m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormSlabLoadFromStr);
            if (m_pFemLoad == null)
                return Result.Succeeded;
            // OnSlab looks for a slab on uplevel at x, y; if none is found, nothing is changed.
            TLinkedListNode<TGraph> pNode;
            // 查找选择处是否存在相应构件
            if ((pNode = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel)) != null)
                // 判断当前位置是否存在相应构件                   
            {
                // 添加荷载
                pNode.Value.FormFemLoadFromShareParam();
                // FormFemLoadFromShareParam runs on the same graph just before AddLoad adds the
                // new load.
                pNode.Value.AddLoad(m_pFemLoad);

                // 查找标记构件的标记是否已经存在                    
                IndependentTag vTag;
                // All floor tags (code 4) are fetched; picking the same slab again adds the load
                // again but does not add a second tag.
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);
                vTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pNode.Value.m_ele, null);                
                // 如果标记存在则不布置，否 则布置标记
                if (vTag == null)
                {
                    // A tag is added only for an untagged slab, and a null result from AddLoadTag
                    // leaves the list unchanged.
                    vTag = pNode.Value.AddLoadTag(m_familySymbol, 4);

                    if (vTag != null)
                        pTagList.AddLast(vTag);
                }
                if (pTagList != null)
                {
                    // The list is needed only for this lookup and is cleared once the pick is
                    // done.
                    pTagList.Clear();
                    pTagList = null;
                }
                    
            }

            return nRes;
        }

        // 选择框处理
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, Boolean bRectCross)
        {
            // Runs the same guards as the point pick, then parses the load once and passes it with
            // the symbol to RectModSlabLoad for the rectangle on uplevel.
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
            m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormSlabLoadFromStr);
            if (m_pFemLoad == null)
                return Result.Succeeded;

            // 遍历图元添加荷载
            TGsGlobal.States.GraphGroup.RectModSlabLoad(x1, y1, x2, y2, bRectCross, uplevel, m_pFemLoad, m_familySymbol);

            return nRes;
        }

        // 创建选择过滤器
        public override void SetSelFilter()
        {
            // 3D picking is limited to elements that TSlabSelectionFilter accepts.
            m_selFilter = new TSlabSelectionFilter();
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
            m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormSlabLoadFromStr);
            if (m_pFemLoad == null)
                return Result.Succeeded;
            // 遍历图元添加荷载
            TGsGlobal.States.GraphGroup.AddSlabLoadForElement(eList, m_pFemLoad, m_familySymbol);

            // AddSlabLoadForElement applies the parsed load and the symbol to every picked
            // element.
            return Result.Succeeded;
        }
    }  
}
