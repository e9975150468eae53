/*
 * Base for commands that select elements once and then edit them in a single transaction. Do asks
 * derived classes for object types and filters, calls BeforeSelect, and picks one or many
 * references depending on the static m_selectMethod. It then runs DoForObjects inside a new
 * Transaction named m_sCommandName. A result other than Succeeded, or an exception, rolls the
 * transaction back; otherwise it commits and AfterSelect runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    /// <summary>
    /// 选择一些图元对象进行处理，按Esc键中断并退出命令
    /// 基类TElement的导出函数；
    /// 实现多个命令用到的选择对象方式，和在选择之前预处理图元对象的功能；
    /// </summary>
    public class TSelectObjectElement : TElement
    {
        /// <summary>
        /// Because it is static, single or multiple picking is shared by every instance and every
        /// derived command, so it must be set before Do runs.
        /// </summary>
        public static TSelectMethod m_selectMethod;
        /// <summary>
        /// Only the first entry is read, so SetSelectedObjectType must add at least one type or
        /// ElementAt(0) throws.
        /// </summary>
        protected List<ObjectType> m_objectTypes = new List<ObjectType>();
        /// <summary>
        /// Only the first entry is read here too. It may stay empty only while m_sPrompts is also
        /// empty, because prompted picks always pass the filter.
        /// </summary>
        protected List<ISelectionFilter> m_selectionFilter = new List<ISelectionFilter>();

        public TSelectObjectElement() : base() { }

        //由派生类确定如何处理选取的图元，设置不同的选取对象类型和方式
        protected virtual void SetSelectedObjectType()
        {

        }

        //由派生类设置选择过滤器类型
        protected virtual void SetSelectionFilter()
        {

        }

        /// <summary>
        /// 作为多个命令的基类，本函数由具体的命令来实现
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="graphs"></param>
        /// <returns></returns>
        public virtual Result DoForObjects(ExternalCommandData commandData, ref string message, ElementSet elements, ref List<object> graphs)
        {
            // Receives the picked references as objects in graphs while the transaction is open;
            // returning anything but Succeeded undoes all of its changes.
            return Result.Succeeded;
        }

        //对单体对象可能要预处理
        //点选或创建一个图形对象(梁,墙,地板,柱,半径标注等)：
        //选取图元：1)SetSelectedObjectType(); 2)BeforeSelect(); 3)PickObject
        public override Result Do(ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            // Both setters run before BeforeSelect, so the pre-selection hook already sees the
            // chosen types and filters.
            SetSelectedObjectType();
            SetSelectionFilter();

            //本身方法为空，由派生类处理
            //后处理函数一般随着功能完成，前处理函数需要随着具体功能
            BeforeSelect(commandData, ref message);

            List<object> graphs = new List<object>();
            Selection pSel = commandData.Application.ActiveUIDocument.Selection;

            // Any value other than Single takes the multiple-pick branch below.
            if (m_selectMethod == TSelectMethod.Single)
            {
                Reference pRefer = null;
                //获取用户的一次选择对象，由具体功能确定选择的内容或提示内容
                if (m_sPrompts.Count() == 0)
                {
                    if (m_selectionFilter.Count() == 0)
                        pRefer = pSel.PickObject(m_objectTypes.ElementAt(0));
                    else
                        pRefer = pSel.PickObject(m_objectTypes.ElementAt(0), m_selectionFilter.ElementAt(0));
                }
                else
                {
                    //因为选择过滤器的类型不同，才有下面的链接函数
                    pRefer = pSel.PickObject(m_objectTypes.ElementAt(0), m_selectionFilter.ElementAt(0), m_sPrompts.ElementAt(0));
                }

                if (pRefer == null)
                    return Result.Cancelled;
                // A single pick is still placed in the graphs list, so DoForObjects handles both
                // branches the same way.
                graphs.Add(pRefer);
            }
            else
            {
                IList<Reference> pReferList = null;
                if (m_sPrompts.Count() == 0)
                {
                    if (m_selectionFilter.Count() == 0)
                        pReferList = pSel.PickObjects(m_objectTypes.ElementAt(0));
                    else
                        pReferList = pSel.PickObjects(m_objectTypes.ElementAt(0), m_selectionFilter.ElementAt(0));
                }
                else
                {
                    pReferList = pSel.PickObjects(m_objectTypes.ElementAt(0), m_selectionFilter.ElementAt(0), m_sPrompts.ElementAt(0));
                }


                if (pReferList == null)
                    return Result.Cancelled;
                // Each Reference is stored as an object; DoForObjects has to cast the items back
                // to Reference.
                foreach (Reference rf in pReferList)
                    graphs.Add(rf);
            }

            // A separate transaction is opened here instead of the shared one in TGsGlobal.States,
            // so all edits from DoForObjects form one undo step.
            Transaction transaction = new Transaction(commandData.Application.ActiveUIDocument.Document);
            if (transaction.Start(m_sCommandName) != TransactionStatus.Started)
                return Result.Failed;
            try
            {
                Result result = DoForObjects(commandData, ref message, elements, ref graphs);
                if (result != Result.Succeeded)
                {
                    // The transaction is rolled back so a failed or cancelled DoForObjects leaves
                    // the document unchanged, and its own result is passed on to the caller.
                    transaction.RollBack();
                    return result;
                }
            }
            catch (Exception e)
            {
                message = e.Message;
                transaction.RollBack();
                return Result.Failed;
            }

            transaction.Commit();
            // Runs only after a successful commit, outside the transaction; its result is not
            // checked.
            AfterSelect(commandData, ref message);

            return Result.Succeeded;
        }
    }
}
