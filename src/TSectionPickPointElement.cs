/*
 * Picks a grid in a plan view, opens work on it and then continues with point picking in a
 * section. In a plan view, DoForPM passes the picked grid to GraphGroup.SelAxisSectView and brings
 * up a parameter window. If a section view is then active, Do goes on to the inherited DoForLM
 * point loop. In a section view the grid step is skipped, and derived classes supply the window
 * handle and may replace the grid filter.
 */
using System;
using System.Linq;                  // You need to add a reference to System.Core.dll for this using statement
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    /// <summary>
    /// 第四种交互模式，任一视图点选点开始，按ESC键结束，平面、立面、三维下扩展
    /// 即每一视图下都用鼠标取点控制，Esc退出，基类TElement下一层，三种视图下都支持
    /// 主要功能实现上：1.每种视图下基本选点功能，2.特定视图添加特殊功能，如图形标注
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    //点选一条轴线以后，弹出修改参数窗口
    public class TSectionPickPointElement : TPickPointElement
    {
        /// <summary>
        /// Win32 SetWindowPos, used only by ShowParameterForm to bring the parameter window to the
        /// top.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SetWindowPos", CharSet = System.Runtime.InteropServices.CharSet.Auto)]

        private static extern int SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int Width, int Height, int flags);
        /// <summary>
        /// Grid filter for the single plan pick, rebuilt by SetSelFilter each time DoForPM runs.
        /// </summary>
        public ISelectionFilter m_selFilter = null;

        public override Result Do(ExternalCommandData commandData,
                                  ref string message,
                                  ElementSet elements)
        {
            if (IsPlanView())
            {
                // DoForPM opens the section of the picked grid, where DoForLM then picks the
                // points; with no section opened (e.g. Esc), the plan result is returned.
                Result result = DoForPM(commandData, ref message, elements);
                if (!IsSectionView())
                    return result;
            }
            if (IsSectionView())
                return DoForLM(commandData, ref message, elements);
            message = "请在平面图上操作本命令";
            return Result.Cancelled;
        }
        //三个不同子类下的具体实现，派生类仅需要实现SingleProcess等函数
        public override Result DoForPM(ExternalCommandData commandData,
                          ref string message,
                          ElementSet elements)
        {
            //事务为空
            if (TGsGlobal.States.m_ptransAction == null)
                return Result.Succeeded;

            //设置选择过滤器，默认选择轴线，可以重载选择需要的图元
            SetSelFilter();
            if (m_selFilter == null)
                return Result.Succeeded;

            //基本例行检测
            Selection pSel = commandData.Application.ActiveUIDocument.Selection;
            Reference pRef = null;
            try
            {
                // A single grid pick at prompt index 0; DoForLM later uses index 1, so both
                // prompts are needed.
                pRef = pSel.PickObject(ObjectType.Element, m_selFilter, m_sPrompts.ElementAt(0));
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {

                return Result.Succeeded;
            }

            //添加于2020-12-29
            if (TGsGlobal.States.m_ptransAction == null)
                return Result.Succeeded;//避免后面的操作引起程序异常退出
            if (pRef != null)
            {
                Element pEle = commandData.Application.ActiveUIDocument.Document.GetElement(pRef);
                if (pEle != null)
                {
                    // The cast relies on the filter letting only grids through; a SetSelFilter
                    // override that allows other types would throw InvalidCastException here.
                    TGsGlobal.States.GraphGroup.SelAxisSectView((Autodesk.Revit.DB.Grid)pEle);
                    // Its bool result is ignored, and DoForPM returns Succeeded either way.
                    ShowParameterForm();
                }
            }

            return Result.Succeeded;
        }
        public TSectionPickPointElement() : base()
        { m_bWinLM = true; }

        ~TSectionPickPointElement()
        {
        }

        protected virtual bool ShowParameterForm()
        {
            var winHandle = GetParamWindowHandle();
            // With the default zero handle nothing changes. A real handle is moved to the top of
            // the z-order and keeps its size and position.
            if (winHandle != IntPtr.Zero)
                SetWindowPos(winHandle, -1 /*HWND_TOPMOST*/, 0, 0, 0, 0,
                                3/*SWP_NOSIZE|SWP_NOMOVE*/);
            return true;
        }
        protected virtual IntPtr GetParamWindowHandle()
        {
            // No window by default, so ShowParameterForm has no effect until a derived class
            // returns a handle.
            return IntPtr.Zero;
        }
        public virtual void SetSelFilter()
        {
            //AXIS
            m_selFilter = new TSelAxisSelectionFilter();
        }
        /// <summary>
        /// 网格轴线过滤器
        /// </summary>
        public class TSelAxisSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element ele)
            {
                // Only exact Grid instances pass, which is what keeps the cast in DoForPM valid.
                if (ele.GetType() == typeof(Autodesk.Revit.DB.Grid))
                    return true;
                else
                    return false;

            }
            public bool AllowReference(Reference refer, XYZ point)
            {
                // Subelement and face references are always refused, so the user can pick whole
                // grids only.
                return false;
            }
        }
    }
}
