/*
 * Runs an interactive loop in which the user picks either a single point or a box, and hands each
 * pick to overridable hooks that derived commands fill in. In plan views, DoForPM finds the active
 * level and the level below it, and converts the pick to user coordinates through
 * TGsGlobal.States.GraphGroup. It then rebuilds the graph node and calls SingleProcess or
 * RectProcess. When multi-layer mode is on, it repeats those calls for every other layer flagged
 * as sharing the same model while driving a progress bar. After each pick it commits the shared
 * transaction and starts a new one. In 3D views, DoFor3D picks elements through m_selFilter and
 * passes them to ProcessFor3D. A cancel raised while m_bChangingSelectMethod is set restarts the
 * pick under the method in the static m_selectMethod; any other cancel ends the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Data.SQLite;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.IFC;

using System.Drawing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Exceptions;
using PrivoNiaTools;
using Point = Autodesk.Revit.DB.XYZ;


using PrivoNia;


namespace PrivoNia
{
    /// <summary>
    ///  点选图元类，点选元素并进行相应的处理
    /// </summary>
    public class TSelectPointElement : TElement
    {
        //选择过滤器
        public ISelectionFilter m_selFilter = null;
        //选择元素的方式，缺省为矩形选择，
        public static TSelectMethod m_selectMethod = TSelectMethod.Rectangle;
        //选择方式是否交换
        public static Boolean m_bChangingSelectMethod = false;
        //构造函数
        public TSelectPointElement()
        {

        }
        //析构函数
        ~TSelectPointElement()
        {
            // The finalizer only drops the filter reference.
            m_selFilter = null;
        }
        /// <summary>
        /// 选择图元前进行的操作，由具体命令带来进行操作
        /// </summary>
        /// <param name="commandData"></param>
        /// <returns></returns>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //空实现
            return Result.Succeeded;
        }
        /// <summary>
        /// 选择图元后进行的操作，由具体命令带来进行操作
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            //空实现
            return Result.Succeeded;
        }
        /// <summary>
        /// 平面视图中根据当前楼层和下一层楼层对选择点的单一处理
        /// </summary>
        /// <param name="x">选择点的横坐标</param>
        /// <param name="y">选择点的纵坐标</param>
        /// <param name="downlevel">当前楼层的下一层</param>
        /// <param name="uplevel">当前楼层</param>
        /// <returns></returns>
        protected virtual Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // The default does nothing. x and y arrive in user coordinates, converted by DoForPM
            // from the picked point's X and Y, and downlevel may be null when m_bAllWindow allowed
            // a level without a lower neighbour.
            return Result.Succeeded;
        }
        /// <summary>
        /// 平面视图中根据当前楼层和下一层楼层对选择点的单一处理
        /// </summary>
        /// <param name="x1">选择点的横坐标</param>
        /// <param name="y1">选择点的纵坐标</param>
        /// <param name="x2">选择点的横坐标</param>
        /// <param name="y2">选择点的纵坐标</param>
        /// <param name="downlevel">当前楼层的下一层</param>
        /// <param name="uplevel">当前楼层</param>
        /// <param name="bRectCross">是否窗交</param>
        /// <returns></returns>
        protected virtual Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            // The default does nothing. DoForPM passes x1 <= x2 and y1 <= y2 after sorting.
            // bRectCross is true for crossing picks, and also for a Rectangle pick whose converted
            // X values came in reverse order.
            return Result.Succeeded;
        }
        /// <summary>
        /// 三维视图中的选择点的处理，可以多个元素
        /// </summary>
        /// <param name="eList">选择的构件</param>
        /// <returns></returns>
        protected virtual Result ProcessFor3D(IList<Element> eList)
        {
            // The default does nothing. eList holds the rectangle pick's elements, or at most one
            // element for a single pick, and it stays null when that pick gave no reference.
            return Result.Succeeded;
        }
        /// <summary>
        /// 执行过程，这是一个运行函数，运行的时候分成二部分，
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //如果为平面视图，直接进入平面视图处理函数
            if (TElement.IsPlanView())
            {
                // Plan views return straight from DoForPM, which forms and replaces its own graph
                // nodes per level.
                return DoForPM(commandData, ref message, elements);
            }


            //如果为3D视图，进入3D选择模式
            FormGraphListNode(commandData, null);
            // The 3D graph node is formed without a level and released after DoFor3D returns.
            Result ret = DoFor3D(commandData, ref message, elements);
            DeleteGraphListNode();
            return ret;
        }


        /// <summary>
        /// 平面工作平面的处理方法，主要两部分，
        /// 第一部分，
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public Result DoForPM(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Level uplevel = null;
            Level downlevel = null;
            TLayerInform UpLayerInform = null;
            TLayerInform DownLayerInform = null;
            //这部分是查找当前层的层数据以及，当前层的下一层数据
            uplevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (uplevel == null)
            {
                MessageBox.Show("当前没有视图!");
                return Result.Succeeded;
            }
            UpLayerInform = TGsGlobal.States.GetLayerInformForLevel(uplevel);
            // With m_bAllWindow set, a level with no layer record or no lower level is still
            // processed, and downlevel then stays null for the hooks.
            if (UpLayerInform == null && !m_bAllWindow)
            {
                MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }
            if (UpLayerInform != null)
            {
                DownLayerInform = TGsGlobal.States.GetDownLayerInform(UpLayerInform);
                if (DownLayerInform == null && !m_bAllWindow)
                {
                    MessageBox.Show("当前楼层没有找到下层楼层!");
                    return Result.Succeeded;
                }
                // DownLayerInform can still be null here when m_bAllWindow is set, and then
                // downlevel stays null.
                downlevel = DownLayerInform != null ? (Level)DownLayerInform.m_ele : null;
                if (downlevel == null && !m_bAllWindow)
                {
                    MessageBox.Show("当前楼层没有找到下层楼层!");
                    return Result.Succeeded;
                }
            }

            //这一部分是进行选择操作
            Selection sel = commandData.Application.ActiveUIDocument.Selection;
            // bForward false marks a pass that follows a method switch, so the existing graph node
            // is reused instead of rebuilt.
            bool bForward = true;
            int nalllayers = 0;
            int nprogress = 0;
            string strCaption;

            // The loop continues pick after pick and exits only by returning. That happens on a
            // plain cancel, a pick failure, a missing transaction, a processing exception or a
            // transaction that fails to restart.
            while (true)
            {
                //形成一个层节点
                if (bForward)
                {
                    DeleteGraphListNode();
                    FormGraphListNode(commandData, uplevel);
                }
                bForward = true;
                //重设供处理的楼层，
                if (UpLayerInform != null)
                {
                    // The lower level is looked up again on every pass because the multi-layer
                    // walk below overwrites downlevel with another layer's neighbour.
                    DownLayerInform = TGsGlobal.States.GetDownLayerInform(UpLayerInform);
                    if (DownLayerInform != null)
                    {
                        downlevel = (Level)DownLayerInform.m_ele;
                    }
                    else
                    {
                        downlevel = null;
                    }
                    // This two-level BeforeSelect runs only when the current level has a layer
                    // record; it is a different overload from the commandData override in this
                    // class.
                    BeforeSelect(downlevel, uplevel);
                }
                //如果选择一个点
                if (m_selectMethod == TSelectMethod.One)
                {
                    Point pickPoint = null;
                    try
                    {
                        // The prompt list is indexed by pick kind: 0 for a single point, 1 for a
                        // directional box and 2 for a crossing box.
                        pickPoint = sel.PickPoint(m_sPrompts.ElementAt(0));
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // A cancel caused by switching the selection method restarts the loop
                        // without rebuilding the graph node. The next pass then picks with
                        // whatever m_selectMethod holds at that point.
                        if (m_bChangingSelectMethod)
                        {
                            m_bChangingSelectMethod = false;
                            bForward = false;
                            continue;
                        }
                        return Result.Succeeded;
                    }
                    catch (System.Exception)
                    {
                        // Any other pick failure ends the command quietly with Succeeded.
                        return Result.Succeeded;
                    }
                    //这个GIS处理函数不可没有
                    if (TGsGlobal.States.m_ptransAction == null)
                    {
                        return Result.Succeeded;
                    }

                    float x_alt = 0;
                    float y_alt = 0;
                    //将设备坐标变成用户坐标，这是一个核心转换
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref x_alt, ref y_alt, pickPoint.X, pickPoint.Y);

                    try
                    {
                        //如果是多层处理，分给界面个处理部分
                        if (TElement.m_bMultiLayer)
                        {
                            if (m_bIsMultiLayerable && UpLayerInform != null)
                            {
                                TGsGlobal.States.m_progressBar.Start();
                                // The layer count starts at 2 and adds one for each same-model
                                // layer after the head, other than the current one. The progress
                                // step is 100 divided by that count, but never below 1.
                                nalllayers = 2;
                                if (TGsGlobal.States.m_pLayerInformHead.First != null)
                                {
                                    TLinkedListNode<TLayerInform> pNode = TGsGlobal.States.m_pLayerInformHead.First;
                                    do
                                    {
                                        if (pNode != TGsGlobal.States.m_pLayerInformHead.First && pNode.Value != UpLayerInform && pNode.Value.m_bSameMod)
                                        {
                                            nalllayers++;
                                        }
                                        pNode = pNode.Next;
                                    }
                                    while (pNode != null);
                                }
                                if (nalllayers != 0)
                                {
                                    nalllayers = 100 / (nalllayers);
                                    if (nalllayers < 1)
                                    {
                                        nalllayers = 1;
                                    }
                                }
                                else
                                {
                                    nalllayers = 100;
                                }
                                // Example: two other layers give a count of 4 and a step of 25.
                                // The bar shows 25 for the current layer, then 50 and 75 for the
                                // others, and the refresh message sets 100.
                                nprogress = 0;
                                if ((nprogress += nalllayers) > 100)
                                {
                                    nprogress = 100;
                                }
                                // The caption is the command name followed by the layer's
                                // m_sJianName.
                                strCaption = m_sCommandName + string.Format("---{0}...", UpLayerInform.m_sJianName);
                                TGsGlobal.States.m_progressBar.SetProgress(strCaption, nprogress);
                            }
                        }
                        //执行
                        SingleProcess(x_alt, y_alt, downlevel, uplevel);

                        if (TElement.m_bMultiLayer)
                        {
                            if (m_bIsMultiLayerable && UpLayerInform != null)
                            {
                                if (TGsGlobal.States.m_pLayerInformHead.First != null)
                                {
                                    // Same traversal as the count above. For each same-model
                                    // layer, the graph node is rebuilt for its level, then
                                    // BeforeSelect and SingleProcess run with the same user point
                                    // and that layer's own lower level.
                                    TLinkedListNode<TLayerInform> pNode = TGsGlobal.States.m_pLayerInformHead.First;
                                    do
                                    {
                                        //如果缺省层表不是当前层，其实这个第一层也可以去比较
                                        if (pNode != TGsGlobal.States.m_pLayerInformHead.First)
                                        {
                                            //如果缺省层表不是当前层，同时该缺省层表可相同模型操作
                                            if ((pNode.Value != UpLayerInform) && pNode.Value.m_bSameMod)
                                            {
                                                if ((nprogress += nalllayers) > 100)
                                                {
                                                    nprogress = 100;
                                                }
                                                strCaption = m_sCommandName + string.Format("---{0}...", pNode.Value.m_sJianName);
                                                TGsGlobal.States.m_progressBar.SetProgress(strCaption, nprogress);
                                                Level otherLevel = (Level)pNode.Value.m_ele;
                                                DeleteGraphListNode();
                                                FormGraphListNode(commandData, otherLevel);

                                                DownLayerInform = TGsGlobal.States.GetDownLayerInform(pNode.Value);
                                                downlevel = (Level)DownLayerInform.m_ele;
                                                BeforeSelect(downlevel, otherLevel);
                                                SingleProcess(x_alt, y_alt, downlevel, otherLevel);

                                            }
                                        }
                                        pNode = pNode.Next;
                                    }
                                    while (pNode != null);
                                }
                            }
                        }
                        // The parameterless AfterSelect runs once after every layer has been
                        // processed; it is not the commandData override defined in this class.
                        AfterSelect();
                    }
                    catch (System.Exception ex)
                    {
                        // This branch reports the exception's stack trace in message, not its
                        // text.
                        message = ex.StackTrace.ToString();
                        return Result.Failed;
                    }

                    if (TElement.m_bMultiLayer)
                    {
                        if (m_bIsMultiLayerable && UpLayerInform != null)
                        {
                            TGsGlobal.States.m_progressBar.SetProgress("正在刷新Revit...", 100);
                        }
                    }

                    if (TGsGlobal.States.m_ptransAction != null)
                    {
                        // Commits the work of this pick and restarts the transaction under the
                        // command name for the next pick. If it cannot be restarted, the command
                        // returns Cancelled.
                        TGsGlobal.States.m_ptransAction.Commit();
                        if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                        {
                            return Result.Cancelled;
                        }
                    }
                    if (TElement.m_bMultiLayer)
                    {
                        if (m_bIsMultiLayerable)
                        {
                            if (UpLayerInform != null)
                            {
                                // The progress bar is finished only under the same conditions that
                                // started it.
                                TGsGlobal.States.m_progressBar.Finish();
                            }
                        }
                    }
                }
                //如果选择多个点，
                else
                {
                    PickedBox pickbox = null;
                    bool bCross = false;
                    try
                    {
                        //如果是矩形
                        if (m_selectMethod == TSelectMethod.Rectangle)
                        {
                            // Rectangle mode picks a directional box with bCross false. Any other
                            // method except One picks a crossing box with bCross true.
                            bCross = false;
                            pickbox = sel.PickBox(PickBoxStyle.Directional, m_sPrompts.ElementAt(1));
                        }
                        else
                        {
                            bCross = true;
                            pickbox = sel.PickBox(PickBoxStyle.Crossing, m_sPrompts.ElementAt(2));
                        }
                    }
                    //如果命令被取消
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        if (m_bChangingSelectMethod)
                        {
                            m_bChangingSelectMethod = false;
                            bForward = false;
                            continue;
                        }
                        return Result.Succeeded;
                    }
                    //如果命令失败
                    catch (System.Exception ex)
                    {
                        message = ex.StackTrace.ToString();
                        return Result.Failed;
                    }

                    //这个GIS处理函数不可没有
                    if (TGsGlobal.States.m_ptransAction == null)
                    {
                        return Result.Succeeded;
                    }

                    float x_alt1 = 0;
                    float y_alt1 = 0;
                    float x_alt2 = 0;
                    float y_alt2 = 0;
                    // The Y outputs are crossed between the two calls: the box minimum's Y lands
                    // in y_alt2 and the maximum's Y in y_alt1. The sort below puts both axes in
                    // ascending order regardless.
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref x_alt1, ref y_alt2, pickbox.Min.X, pickbox.Min.Y);
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref x_alt2, ref y_alt1, pickbox.Max.X, pickbox.Max.Y);
                    //判断如果都相等，（判断考虑GIS坐标换算，选择点的精度对应的是0.01米，不可判断是否有选中的
                    if (Math.Abs(x_alt1 - x_alt2) > 0.2 || Math.Abs(y_alt1 - y_alt2) > 0.2)
                    {
                        // Converted X values in reverse order turn a Rectangle pick into a
                        // crossing selection. Y values are only swapped into order.
                        if (x_alt1 > x_alt2)
                        {
                            float x_alt_t = x_alt1;
                            x_alt1 = x_alt2;
                            x_alt2 = x_alt_t;
                            if (m_selectMethod == TSelectMethod.Rectangle)
                                bCross = true;
                        }
                        if (y_alt1 > y_alt2)
                        {
                            float y_alt_t = y_alt1;
                            y_alt1 = y_alt2;
                            y_alt2 = y_alt_t;
                        }
                        try
                        {
                            //如果是多层处理，分给界面个处理部分
                            if (TElement.m_bMultiLayer)
                            {
                                // The same progress setup as the single-point branch, with the
                                // step based on the number of same-model layers.
                                if (m_bIsMultiLayerable && UpLayerInform != null)
                                {
                                    TGsGlobal.States.m_progressBar.Start();
                                    nalllayers = 2;
                                    if (TGsGlobal.States.m_pLayerInformHead.First != null)
                                    {
                                        TLinkedListNode<TLayerInform> pNode = TGsGlobal.States.m_pLayerInformHead.First;
                                        do
                                        {
                                            if (pNode != TGsGlobal.States.m_pLayerInformHead.First && pNode.Value != UpLayerInform && pNode.Value.m_bSameMod)
                                            {
                                                nalllayers++;
                                            }
                                            pNode = pNode.Next;
                                        }
                                        while (pNode != null);
                                    }
                                    if (nalllayers != 0)
                                    {
                                        nalllayers = 100 / (nalllayers);
                                        if (nalllayers < 1)
                                        {
                                            nalllayers = 1;
                                        }
                                    }
                                    else
                                    {
                                        nalllayers = 100;
                                    }
                                    nprogress = 0;
                                    if ((nprogress += nalllayers) > 100)
                                    {
                                        nprogress = 100;
                                    }
                                    strCaption = m_sCommandName + string.Format("---{0}...", UpLayerInform.m_sJianName);
                                    TGsGlobal.States.m_progressBar.SetProgress(strCaption, nprogress);
                                }
                            }
                            //处理
                            RectProcess(x_alt1, y_alt1, x_alt2, y_alt2, downlevel, uplevel, bCross);

                            if (TElement.m_bMultiLayer)
                            {
                                if (m_bIsMultiLayerable && UpLayerInform != null)
                                {
                                    if (TGsGlobal.States.m_pLayerInformHead.First != null)
                                    {
                                        // Each other same-model layer gets the same box, with its
                                        // graph node rebuilt and its own lower level. Unlike the
                                        // single-point branch, BeforeSelect is not called for
                                        // these layers.
                                        TLinkedListNode<TLayerInform> pNode = TGsGlobal.States.m_pLayerInformHead.First;
                                        do
                                        {
                                            //如果缺省层表不是当前层，从第二层开始，其实这个第一层也可以去比较
                                            if (pNode != TGsGlobal.States.m_pLayerInformHead.First)
                                            {
                                                //如果缺省层表不是当前层，同时该缺省层表可相同模型操作
                                                if ((pNode.Value != UpLayerInform) && pNode.Value.m_bSameMod)
                                                {
                                                    if ((nprogress += nalllayers) > 100)
                                                    {
                                                        nprogress = 100;
                                                    }
                                                    strCaption = m_sCommandName + string.Format("---{0}...", pNode.Value.m_sJianName);
                                                    TGsGlobal.States.m_progressBar.SetProgress(strCaption, nprogress);
                                                    //当前视图的层节点
                                                    Level otherLevel = (Level)pNode.Value.m_ele;
                                                    DeleteGraphListNode();
                                                    FormGraphListNode(commandData, otherLevel);
                                                    DownLayerInform = TGsGlobal.States.GetDownLayerInform(pNode.Value);
                                                    downlevel = (Level)DownLayerInform.m_ele;
                                                    RectProcess(x_alt1, y_alt1, x_alt2, y_alt2, downlevel, otherLevel, bCross);
                                                }
                                            }
                                            pNode = pNode.Next;
                                        }
                                        while (pNode != null);
                                    }
                                }
                            }
                            // AfterSelect runs once after all layers, even if there was only one.
                            AfterSelect();

                        }
                        catch (System.Exception ex)
                        {
                            // This branch reports the exception's text in message, not the stack
                            // trace.
                            message = ex.Message;
                            return Result.Failed;

                        }
                    }
                    if (TElement.m_bMultiLayer)
                    {
                        if (m_bIsMultiLayerable && UpLayerInform != null)
                        {
                            TGsGlobal.States.m_progressBar.SetProgress("正在刷新Revit...", 100);
                        }
                    }
                    //提交Revit事务处理
                    if (TGsGlobal.States.m_ptransAction != null)
                    {
                        // Runs even when the box was too small, closing this pick's transaction
                        // and opening the next. The command returns Cancelled if the restart
                        // fails.
                        TGsGlobal.States.m_ptransAction.Commit();
                        if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                        {
                            return Result.Cancelled;
                        }
                    }
                    if (TElement.m_bMultiLayer)
                    {
                        if (m_bIsMultiLayerable)
                        {
                            if (UpLayerInform != null)
                            {
                                TGsGlobal.States.m_progressBar.Finish();
                            }
                        }
                    }
                }
            }
        }




        /// <summary>
        /// Hook for derived classes to assign m_selFilter before a 3D pick.
        /// </summary>
        public virtual void SetSelFilter()
        {

        }

        /// <summary>
        /// 三维操作选择的相应处理，
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public Result DoFor3D(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            SetSelFilter();
            // With no filter set, the 3D pick is skipped entirely and Succeeded returned.
            if (m_selFilter == null)
            {
                return Result.Succeeded;
            }
            Selection sel = commandData.Application.ActiveUIDocument.Selection;
            bool bForward = true;
            while (true)
            {
                //形成一个层节点
                if (bForward)
                {
                    // Each pass rebuilds the level-less graph node unless the previous pass ended
                    // in a method switch.
                    DeleteGraphListNode();
                    FormGraphListNode(commandData, null);
                }
                bForward = true;
                IList<Element> eSel = null;
                //如果选择一个点
                if (m_selectMethod == TSelectMethod.One)
                {
                    // Only a cancel is caught around the pick, so any other exception from
                    // PickObject propagates out of DoFor3D.
                    Reference refer = null;
                    try
                    {
                        // Single mode picks one element through the filter. Both box methods use
                        // PickElementsByRectangle, so crossing has no separate 3D form.
                        refer = sel.PickObject(ObjectType.Element, m_selFilter, m_sPrompts.ElementAt(0));
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        if (m_bChangingSelectMethod)
                        {
                            m_bChangingSelectMethod = false;
                            bForward = false;
                            continue;
                        }
                        return Result.Succeeded;
                    }

                    //这个GIS处理函数不可没有
                    if (TGsGlobal.States.m_ptransAction == null)
                    {
                        // Without an open transaction the pick is discarded and the command ends
                        // with Succeeded.
                        return Result.Succeeded;
                    }
                    if (refer != null)
                    {
                        eSel = new List<Element>();
                        // The reference is resolved against the active document, and a null
                        // element leaves eSel empty rather than null.
                        Element pele = commandData.Application.ActiveUIDocument.Document.GetElement(refer);
                        if (pele != null)
                        {
                            eSel.Add(pele);
                        }
                    }
                }
                //如果选择多个点，
                else
                {

                    try
                    {
                        // Rectangle and crossing modes share prompt index 1 here.
                        eSel = sel.PickElementsByRectangle(m_selFilter, m_sPrompts.ElementAt(1));
                    }
                    //如果命令被取消
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        if (m_bChangingSelectMethod)
                        {
                            m_bChangingSelectMethod = false;
                            bForward = false;
                            continue;
                        }
                        return Result.Succeeded;
                    }

                    //这个GIS处理函数不可没有
                    if (TGsGlobal.States.m_ptransAction == null)
                    {
                        return Result.Succeeded;
                    }

                }

                try
                {
                    // ProcessFor3D receives the picked elements, and eSel is cleared before the
                    // parameterless AfterSelect runs.
                    ProcessFor3D(eSel);
                    eSel = null;
                    AfterSelect();
                }
                catch (System.Exception ex)
                {
                    // Processing failures report the stack trace and end the command with Failed.
                    message = ex.StackTrace.ToString();
                    return Result.Failed;
                }

                if (TGsGlobal.States.m_ptransAction != null)
                {
                    // The loop leaves through this break only when the transaction cannot be
                    // restarted. That path returns Cancelled, while every other exit returns from
                    // inside the loop.
                    TGsGlobal.States.m_ptransAction.Commit();
                    if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                    {
                        break;
                    }
                }
            }
            return Result.Cancelled;
        }

        /// <summary>
        /// 无界面执行该命令
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public virtual Result DoAJob(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Runs without a pick: the level lookups are the same as in DoForPM but without the
            // m_bAllWindow exceptions, and each missing lookup shows a message and returns
            // Succeeded.
            if (TGsGlobal.States.m_ptransAction == null)
            {
                return Result.Succeeded;
            }
            //查找当前层以及下一层
            Level uplevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (uplevel == null)
            {
                MessageBox.Show("当前没有视图!");
                return Result.Succeeded;
            }
            TLayerInform UpLayerInform = TGsGlobal.States.GetLayerInformForLevel(uplevel);
            if (UpLayerInform == null)
            {
                MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }
            TLayerInform DownLayerInform = TGsGlobal.States.GetDownLayerInform(UpLayerInform);
            if (DownLayerInform == null)
            {
                MessageBox.Show("当前楼层没有找到下层楼层!");
                return Result.Succeeded;
            }
            Level downlevel = (Level)DownLayerInform.m_ele;
            if (downlevel == null)
            {
                MessageBox.Show("当前楼层没有找到下层楼层!");
                return Result.Succeeded;
            }

            // The current level is always processed first, with its graph node rebuilt. Other
            // same-model layers follow only in multi-layer mode when this command allows it.
            try
            {
                //先处理当前层
                DeleteGraphListNode();
                FormGraphListNode(commandData, uplevel);
                DoARealJob(downlevel, uplevel);

                //多层处理时，依次处理其它相同模型的楼层
                if (TElement.m_bMultiLayer && m_bIsMultiLayerable && TGsGlobal.States.m_pLayerInformHead.First != null)
                {
                    TLinkedListNode<TLayerInform> pNode = TGsGlobal.States.m_pLayerInformHead.First;
                    do
                    {
                        // A layer qualifies when it is not the head node, not the current layer
                        // and flagged m_bSameMod.
                        bool bOther = pNode != TGsGlobal.States.m_pLayerInformHead.First
                            && pNode.Value != UpLayerInform
                            && pNode.Value.m_bSameMod;
                        if (bOther)
                        {
                            Level otherLevel = (Level)pNode.Value.m_ele;
                            // Each qualifying layer is processed as the upper level with its own
                            // lower neighbour, after its graph node is rebuilt.
                            DownLayerInform = TGsGlobal.States.GetDownLayerInform(pNode.Value);
                            downlevel = (Level)DownLayerInform.m_ele;
                            DeleteGraphListNode();
                            FormGraphListNode(commandData, otherLevel);
                            DoARealJob(downlevel, otherLevel);
                        }
                        pNode = pNode.Next;
                    }
                    while (pNode != null);
                }
                // AfterDoRealJob runs once after every level has been processed; any exception
                // before then returns Failed with the exception's text.
                AfterDoRealJob();
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Hook for derived classes; the lower level is the first argument and the upper level the
        /// second.
        /// </summary>
        protected virtual void DoARealJob(Level downlevel, Level uplevel)
        {

        }
    }
}
