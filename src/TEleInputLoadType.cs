/*
 * Runs an interactive Revit command that writes a load type string onto picked slabs and keeps
 * their floor load tags in step with it. BeforeSelect(commandData) opens the load-type window,
 * resolves the floor tag family symbol and commits the shared-parameter setup. Point, window and
 * 3D picks then apply the static m_cLoadTypeStr, and no load table is involved. A point pick can
 * also delete a slab's existing tag when the slab ends up with neither a load nor a load type.
 * AfterSelect(commandData) disposes the window, clears the cached symbol and hides the floor tags.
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
    /// Transactions are manual: the hooks below commit TGsGlobal.States.m_ptransAction and start a
    /// new one under the command name.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
    class TEleInputLoadType : TSelectPointElement
    {
        /// <summary>
        /// Static and looked up only when null; AfterSelect(commandData) sets it back to null, so
        /// each run of the command fetches it again.
        /// </summary>
        public static FamilySymbol m_familySymbol = null;							// 加载的族
        /// <summary>
        /// Static type string that every pick reads when it runs; it starts out with the
        /// initializer's value.
        /// </summary>
        public static string m_cLoadTypeStr = "双向导荷";
        /// <summary>
        /// Created with a null argument in BeforeSelect(commandData) and disposed in
        /// AfterSelect(commandData).
        /// </summary>
        private FormParamInputLoadType m_formParam = null;                          // 恒活载类型控制窗口
        
        // 构造函数
        public TEleInputLoadType()
            : base()
        {
            m_sCommandName = "楼板恒活";
            m_sPrompts.Add("点选要布置恒活的板[按ESC键退出]");
            m_sPrompts.Add("窗选要布置恒活的板[按ESC键退出]");
            m_sPrompts.Add("交选要布置恒活的板[按ESC键退出]");

            m_bAllWindow = true;

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            // Only slabs are read for this command.
            m_bReadSlab = true;
        }
        /// <summary>
        /// Finalizers run on the finalizer thread, so a window still open is closed through
        /// TGsGlobal.CloseOnUiThread.
        /// </summary>
        ~TEleInputLoadType()
        {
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
            if (m_formParam == null)
            {
                m_formParam = new FormParamInputLoadType(null);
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
                // Only a null symbol is looked up here; a non-null one is kept without any
                // document check.
                if (m_familySymbol == null)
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
                // If resolving the symbol, adding shared parameters or showing tags throws, the
                // command fails and the exception text goes back through message.
                message = e.Message;
                return Result.Failed;
            }
            // 提交布置标记元素事务
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // The commit keeps the setup, and Start opens a new transaction for the picks that
                // follow.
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
                    // AddAllSlabLoadTag gets the active view as well as uplevel; the commit and
                    // restart happen only when it reports added tags.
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
            // 隐藏参数窗口
            if (m_formParam.Visible == true)
            {
                m_formParam.Visible = false;
            }
            m_formParam.Dispose();
            m_formParam = null;

            // Clearing the static symbol makes the next BeforeSelect(commandData) fetch it again.
            m_familySymbol = null;
            // Hides the floor tags shown earlier with code 4.
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_FloorTags, 4, null);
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
            // Only a null symbol stops a pick; it shows a message and returns Succeeded.
            Result nRes = Result.Succeeded;

            // 检查族符号变量是否为空，否 则提示加载族                       
            if (m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
                return nRes;
            }

            // OnSlab finds the slab on uplevel at x, y, and ModLoadType is applied before any of
            // the tag checks below.
            TLinkedListNode<TGraph> pNode;
            // 查找选择处是否存在相应构件
            if ((pNode = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel)) != null)
                // 判断当前位置是否存在相应构件                   
            {
                ((TSlab)pNode.Value).ModLoadType(m_cLoadTypeStr);
                // 查找标记构件的标记是否已经存在                    
                IndependentTag vTag;
                // All floor tags (code 4) are fetched to check whether this slab already has one.
                TLinkedList<IndependentTag> pTagList = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_FloorTags, 4);
                vTag = TGsGlobal.States.GraphGroup.GetTagForGraph(pTagList, pNode.Value.m_ele, null);                
                // 如果标记存在则不布置，否 则布置标记
                if (vTag == null)
                {
                    // An untagged slab gets a tag only if it has a load or a load type; for
                    // example, a slab with a type but no load is tagged, and a slab with neither
                    // stays untagged.
                    if (TGsGlobal.States.GraphGroup.HasLoadInElement(pNode.Value.m_ele) == true
                        || TGsGlobal.States.GraphGroup.HasLoadTypeInElement(pNode.Value.m_ele) == true)
                    {
                        vTag = pNode.Value.AddLoadTag(m_familySymbol, 4);

                        if (vTag != null)
                            pTagList.AddLast(vTag);
                    }
                }
                else if (TGsGlobal.States.GraphGroup.HasLoadInElement(pNode.Value.m_ele) == false
                        && TGsGlobal.States.GraphGroup.HasLoadTypeInElement(pNode.Value.m_ele) == false)
                {

                    // A tagged slab that now has neither a load nor a load type has its tag
                    // deleted from the document and removed from the list.
                    TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Delete(vTag.Id);
                    pTagList.Remove(vTag);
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
            // RectModSlabLoadType applies the type string and symbol to the slabs in the
            // rectangle, with bRectCross passed on unchanged.
            Result nRes = Result.Succeeded;

            // 检查族符号变量是否为空，否 则提示加载族                       
            if (m_familySymbol == null)
            {
                MessageBox.Show("标记族为空!");
                return nRes;
            }
            // 遍历图元修改荷载类型
            TGsGlobal.States.GraphGroup.RectModSlabLoadType(x1, y1, x2, y2, bRectCross, uplevel, m_cLoadTypeStr, m_familySymbol);
             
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
                // Only the symbol is checked, because this command has no table whose records need
                // counting.
                MessageBox.Show("标记族为空!");
                return Result.Succeeded;
            }
            // 遍历图元修改荷载
            TGsGlobal.States.GraphGroup.ModSlabLoadTypeForElement(eList, m_cLoadTypeStr, m_familySymbol);

            // ModSlabLoadTypeForElement applies the same type string and symbol to every picked
            // element.
            return Result.Succeeded;
        }
    }
}
