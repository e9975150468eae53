/*
 * Plan-only base for commands that act on two different picked elements, which are grids by
 * default. DoForPM installs a filter through the overridable SetSelFilter and then loops on
 * PickObject. The first element picked becomes pEle1, and a later element with a different Id
 * becomes pEle2. Once both are set, DoForObjects receives the pair on every pass, and Esc ends the
 * loop with Succeeded.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Linq;

namespace PrivoNia
{

    /// <summary>
    /// 点选两根不同的轴线，交由派生类处理
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class TPlanePickTwoAxisElement : TPickPointElement
    {
        /// <summary>
        /// Used by every PickObject call; if a SetSelFilter override leaves this null, DoForPM
        /// returns before any pick.
        /// </summary>
        public ISelectionFilter m_selFilter = null;

        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Only plan views are accepted; unlike the base class, this class has no section
            // branch.
            if (TElement.IsPlanView())
                return DoForPM(commandData, ref message, elements);

            message = "请在平面图上操作本命令";
            return Result.Cancelled;
        }
        //三个不同子类下的具体实现，派生类仅需要实现SingleProcess等函数
        public override Result DoForPM(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //事务为空
            if (TGsGlobal.States.m_ptransAction == null)
                return Result.Succeeded;

            //设置选择过滤器，默认选择轴线，可以重载选择需要的图元
            SetSelFilter();
            if (m_selFilter == null)
                return Result.Succeeded;


            //基本例行检测
            Level pCurrentViewLevel = null;
            pCurrentViewLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (pCurrentViewLevel == null)
            {
                System.Windows.Forms.MessageBox.Show("当前没有视图!");
                return Result.Succeeded;
            }

            //while循环前面的首次进入，可以返回一个空间位置点，没有选中轴线则反回
            Selection pSel = commandData.Application.ActiveUIDocument.Selection;
            Reference pRef = null;


            //循环控制中的首次进入，返回一点选中的空间位置点
            Element pEle1 = null, pEle2 = null;
            while (true)
            {
                Element pEle = null;
                try
                {
                    // The prompt switches from index 0 to index 1 once the first element is held,
                    // so derived classes need two prompts.
                    pRef = pSel.PickObject(ObjectType.Element, m_selFilter,
                                                   m_sPrompts.ElementAt(pEle1 == null ? 0 : 1));
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    return Result.Succeeded;
                }

                if (TGsGlobal.States.m_ptransAction == null)
                    return Result.Succeeded;/*避免后面的操作引起程序异常退出*/

                if (pRef != null)
                    pEle = commandData.Application.ActiveUIDocument.Document.GetElement(pRef);
                //设置命令的状态
                if (pEle1 == null)
                {
                    if (pEle != null)
                        pEle1 = pEle;
                }
                else
                {
                    if (pEle != null)
                    {
                        // The Id comparison stops one element from becoming both pEle1 and pEle2.
                        if (pEle1.Id != pEle.Id)
                        {
                            pEle2 = pEle; ;
                        }
                    }
                }

                if (pEle1 != null)
                {
                    // pEle2 stays set once assigned, so every later pick calls DoForObjects again.
                    // A new distinct pick replaces pEle2, while pEle1 remains the first element
                    // picked.
                    if (pEle2 != null)
                        DoForObjects(commandData, ref message, pCurrentViewLevel, pEle1, pEle2);
                }
            }
        }

        public TPlanePickTwoAxisElement() : base()
        { m_bWinPM = true; }

        ~TPlanePickTwoAxisElement() { }




        public virtual Result DoForObjects(ExternalCommandData commandData, ref string message,
                                   Level pCurrentViewLevel, Element pEle1, Element pEle2)
        {
            // The default ignores both elements and succeeds. DoForPM does not check this result,
            // and no commit happens between picks in this class.
            return Result.Succeeded;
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
                // The exact type comparison accepts Grid itself and no subclass of it.
                if (ele.GetType() == typeof(Autodesk.Revit.DB.Grid))
                {
                    return true;
                }
                else
                    return false;
            }

            public bool AllowReference(Reference refer, XYZ point)
            {
                // Rejecting every reference limits picks to whole elements accepted by
                // AllowElement.
                return false;
            }
        }
    }
}
