/*
 * Lets the user pick polygon corners one at a time and draws the outline as model lines while
 * picking, then hands the polygon to level-based jobs. Each picked corner is raised along Z by
 * m_fHeigh after conversion through GraphGroup.UserToDevice. Do repeats a cycle: when more than
 * two corners exist, it runs the plan-view or 3D job path and then calls PickCornerPoint for a new
 * polygon. The plan-view path finds the active view's level and the level below it, rebuilds the
 * graph node for each level and calls the overridable DoARealJob; it can repeat this for every
 * other layer flagged as sharing the same model. Drawn lines are kept in m_pELeFromSel so they can
 * be deleted when picking ends. The shared transaction in TGsGlobal.States is committed and
 * restarted after each drawn edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.IO;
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
    ///  多边形选择图元类，通过拾取工作平面上的多边形的顶点，围成的区域进行管道的选择
    /// </summary>
    public class TPolygonSelElement : TElement
    {
        //围选左槽点的线性表
        public TLinkedList<Point> m_pSelCornerpoint = null;
        //选择的元素
        public TLinkedList<Element> m_pELeFromSel = null;
        //丢弃围选角点信息
        public bool m_bDelELeFromSel = true;
        //选择方式是否交换
        public static bool m_bChangingSelectMethod = false;
        //多边形围选中点处理的最主要的部分
        public List<Point> m_pCornerPoints = null;
        //空隙影响的高度，该值是设备坐标值
        public static float m_fHeigh;

        //构造函数
        public TPolygonSelElement()
        {
            //围选左槽点的线性表
            m_pSelCornerpoint = new TLinkedList<Point>();
            //选择的元素
            m_pELeFromSel = new TLinkedList<Element>();
        }
        //析构函数
        ~TPolygonSelElement()
        {
            //围选左槽点的线性表
            if (m_pSelCornerpoint != null)
            {
                // The finalizer empties each list before dropping its reference. The null checks
                // matter because m_pCornerPoints is never created by the constructor.
                m_pSelCornerpoint.Clear();
                m_pSelCornerpoint = null;
            }
            //选择的元素
            if (m_pELeFromSel != null)
            {
                m_pELeFromSel.Clear();
                m_pELeFromSel = null;
            }
            //选择的元素
            if (m_pCornerPoints != null)
            {
                m_pCornerPoints.Clear();
                m_pCornerPoints = null;
            }
        }
        /// <summary>
        /// 拾取用户的选择点形成多边形
        /// </summary>
        /// <param name="commandData"></param>
        /// <returns></returns>
        public Result PickCornerPoint(ExternalCommandData commandData)
        {
            Selection sel = commandData.Application.ActiveUIDocument.Selection;
            // Each call starts a new polygon by discarding earlier corners. Lines already drawn
            // stay in m_pELeFromSel until the pick ends.
            m_pSelCornerpoint.Clear();
            // The loop ends only when PickPoint throws, and every exit clears m_pELeFromSel and
            // returns Succeeded.
            for (; ; )
            {
                //当前点
                int np = m_pSelCornerpoint.Count + 1;
                string strPrompt;
                // While the first three corners are being picked, ESC quits. From the fourth
                // corner on, a closed triangle is already drawn, so ESC finishes the polygon
                // instead.
                if (np <= 3)
                {
                    strPrompt = "请选择第" + np.ToString() + "角点[按ESC键退出]";
                }
                else
                {
                    strPrompt = "请选择第" + np.ToString() + "角点[按ESC键结束]";
                }


                Point pickPoint = null;
                try
                {
                    pickPoint = sel.PickPoint(strPrompt);
                }
                //选择被取消 ,基本结束选择了
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // A cancel raised by switching the selection method is absorbed once: the flag
                    // is reset and picking continues with the corners gathered so far.
                    if (m_bChangingSelectMethod)
                    {
                        m_bChangingSelectMethod = false;
                        continue;
                    }
                    // np == 3 means only two corners were picked, so the single edge is removed
                    // even when m_bDelELeFromSel is false. With three or more corners, the outline
                    // stays only if m_bDelELeFromSel is false.
                    if (m_bDelELeFromSel || np == 3)
                    {
                        foreach (Element ele in m_pELeFromSel)
                        {
                            // The list can hold lines that DrawElement already deleted from the
                            // document, because it removes the old closing edge from the document
                            // but not from the list; IsValidObject skips those.
                            if (ele.IsValidObject)
                                commandData.Application.ActiveUIDocument.Document.Delete(ele.Id);
                        }
                    }
                    m_pELeFromSel.Clear();
                    return Result.Succeeded;
                }
                //选择失败
                catch (System.Exception)
                {
                    // Any other pick failure deletes every stored line without the validity check
                    // and still reports success.
                    foreach (Element ele in m_pELeFromSel)
                    {
                        commandData.Application.ActiveUIDocument.Document.Delete(ele.Id);
                    }
                    m_pELeFromSel.Clear();
                    return Result.Succeeded;
                }

                double fheigh = 0;
                TGsGlobal.States.GraphGroup.UserToDevice(m_fHeigh, ref fheigh);
                // X and Y are kept as picked; only Z is lifted by the converted height.
                Point pNew = new Point(pickPoint.X, pickPoint.Y, pickPoint.Z + fheigh);
                m_pSelCornerpoint.AddLast(pNew);
                //绘出线，
                DrawElement(commandData);
            }
        }
        /// <summary>
        /// 绘制线条
        /// </summary>
        /// <param name="commandData"></param>
        public virtual void DrawElement(ExternalCommandData commandData)
        {
            //当前点的数量
            int np = m_pSelCornerpoint.Count;
            // Nothing is drawn for the first corner. From the second corner on, the edge from the
            // previous corner to the newest one is added.
            if (np > 1)
            {
                //如果点数大于3
                if (np > 3)
                {
                    // With more than three corners, the last stored line is the closing edge to
                    // the first corner drawn on the previous call, and it is deleted from the
                    // document first. Example with corners A, B, C, D: the list held AB, BC, CA;
                    // CA is deleted, and CD and DA are added.
                    commandData.Application.ActiveUIDocument.Document.Delete(m_pELeFromSel.Last.Value.Id);
                }

                //当前的平面是无法知道的，只有根据辅助线的方向进行判断，
                Plane pPlane;
                SketchPlane pSketchPlane;
                Point pTe = m_pSelCornerpoint.Last.Previous.Value;
                // The sketch plane is built at the previous corner, with a normal from
                // TGsGlobal.GetANormDir for the two edge ends, so that the model line lies in its
                // plane.
                pPlane = Plane.CreateByNormalAndOrigin(TGsGlobal.GetANormDir(pTe, m_pSelCornerpoint.Last.Value), pTe);
                pSketchPlane = SketchPlane.Create(commandData.Application.ActiveUIDocument.Document, pPlane);
                Line pline = Line.CreateBound(m_pSelCornerpoint.Last.Previous.Value, m_pSelCornerpoint.Last.Value);
                ModelLine pModelLine = commandData.Application.ActiveUIDocument.Document.Create.NewModelCurve(pline, pSketchPlane) as ModelLine;
                //找到的最新元素存之
                m_pELeFromSel.AddLast(pModelLine);

                //第三点之后补充线条
                if (np >= 3)
                {
                    pTe = m_pSelCornerpoint.Last.Value;
                    // From the third corner on, a closing edge from the newest corner back to the
                    // first is added, so the outline always appears closed. At corners A, B, C the
                    // list holds AB, BC, CA.
                    pPlane = Plane.CreateByNormalAndOrigin(TGsGlobal.GetANormDir(pTe, m_pSelCornerpoint.First.Value), pTe);
                    pSketchPlane = SketchPlane.Create(commandData.Application.ActiveUIDocument.Document, pPlane);
                    pline = Line.CreateBound(m_pSelCornerpoint.Last.Value, m_pSelCornerpoint.First.Value);
                    pModelLine = commandData.Application.ActiveUIDocument.Document.Create.NewModelCurve(pline, pSketchPlane) as ModelLine;
                    //找到的最新元素存之
                    m_pELeFromSel.AddLast(pModelLine);
                }

                // The shared transaction is committed after each drawing step so the lines become
                // part of the model. It is then restarted under m_sCommandName for the next step;
                // with no open transaction nothing is committed here.
                if(TGsGlobal.States.m_ptransAction!=null)
                    {
                    TGsGlobal.States.m_ptransAction.SetName("选择边线");
                    TGsGlobal.States.m_ptransAction.Commit();
                    TGsGlobal.States.Start(m_sCommandName, false);
                    }


            }
        }

        /// <summary>
        /// 执行过程，这个运行函数的执行过程是，先获取多边形的围成顶点，然后进去无界面模式的任务处理
        /// 如果是三维情形，则进去三维的相应处理
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The first pass uses corners gathered before Do is called; with two or fewer corners
            // the loop ends without running any job.
            do
            {
                if (m_pSelCornerpoint.Count <= 2)
                {
                    break;
                }

                // m_pCornerPoints is not filled here, and the job runs only when it holds more
                // than two points.
                if (m_pCornerPoints.Count > 2)
                {
                    //如果为平面视图，直接进入平面视图处理函数
                    if (TElement.IsPlanView())
                    {
                        DoAJob(commandData, ref message, elements);
                    }
                    else
                    {
                        //如果是3D视图，进入3D选择模式
                        FormGraphListNode(commandData, null);
                        // In 3D the graph node is formed with no level and released right after
                        // the 3D job.
                        DoAJobFor3D(commandData, ref message, elements);
                        DeleteGraphListNode();
                    }
                }

                // The count is checked again after the job. Otherwise PickCornerPoint collects a
                // new polygon, and the cycle repeats while it does not return Cancelled.
                if (m_pSelCornerpoint.Count <= 2)
                {
                    break;
                }


            } while (PickCornerPoint(commandData) != Result.Cancelled);
            return Result.Succeeded;
        }



        public Result DoAJob(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Without an open transaction nothing is processed.
            if (TGsGlobal.States.m_ptransAction == null)
            {
                return Result.Succeeded;
            }
            Level uplevel = null;
            Level downlevel = null;
            TLayerInform UpLayerInform = null;
            TLayerInform DownLayerInform = null;
            //这部分是查找当前层的层数据以及，当前层的下一层数据
            uplevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            // A message box is shown and Succeeded returned when the view has no level, the level
            // has no layer record, or no lower layer or lower level can be found.
            if (uplevel == null)
            {
                MessageBox.Show("当前没有视图!");
                return Result.Succeeded;
            }
            UpLayerInform = TGsGlobal.States.GetLayerInformForLevel(uplevel);
            if (UpLayerInform == null)
            {
                MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }
            DownLayerInform = TGsGlobal.States.GetDownLayerInform(UpLayerInform);
            if (DownLayerInform == null)
            {
                MessageBox.Show("当前楼层没有找到下层楼层!");
                return Result.Succeeded;
            }
            // The lower level is the layer record's m_ele cast to Level.
            downlevel = (Level)DownLayerInform.m_ele;
            if (downlevel == null)
            {
                MessageBox.Show("当前楼层没有找到下层楼层!");
                return Result.Succeeded;
            }




            //这一部分是进行选择操作
            Selection sel = commandData.Application.ActiveUIDocument.Selection;
            try
            {

                // The current level is processed only when m_bDelELeFromSel is set. Its graph node
                // is rebuilt for uplevel before DoARealJob runs.
                if (m_bDelELeFromSel)
                {
                    //形成一个层节点
                    DeleteGraphListNode();
                    FormGraphListNode(commandData, uplevel);
                    DoARealJob(downlevel, uplevel);
                }


                //如果是多层处理，分给界面个处理部分
                if (TElement.m_bMultiLayer)
                {
                    if (m_bIsMultiLayerable && UpLayerInform != null)
                    {
                        if (TGsGlobal.States.m_pLayerInformHead.First != null)
                        {
                            // Walks the global layer list, skipping the head node and the current
                            // layer. DoARealJob reruns for each m_bSameMod layer, using that layer
                            // as the upper level and its own lower neighbour as the lower one,
                            // with the graph node rebuilt before each run.
                            TLinkedListNode<TLayerInform> pNode = TGsGlobal.States.m_pLayerInformHead.First;
                            do
                            {
                                //如果缺省层表不是当前层，从第二层开始，其实这个第一层也可以去比较
                                if (pNode != TGsGlobal.States.m_pLayerInformHead.First)
                                {
                                    //如果缺省层表不是当前层，同时该缺省层表可相同模型操作
                                    if ((pNode.Value != UpLayerInform) && pNode.Value.m_bSameMod)
                                    {
                                        //当前视图的层节点
                                        Level otherLevel = (Level)pNode.Value.m_ele;
                                        DownLayerInform = TGsGlobal.States.GetDownLayerInform(pNode.Value);
                                        downlevel = (Level)DownLayerInform.m_ele;
                                        DeleteGraphListNode();
                                        FormGraphListNode(commandData, otherLevel);
                                        DoARealJob(downlevel, otherLevel);
                                    }
                                }
                                pNode = pNode.Next;
                            }
                            while (pNode != null);
                        }
                    }
                }
                // AfterDoRealJob runs once, after all levels have been processed.
                AfterDoRealJob();

            }
            catch (System.Exception ex)
            {
                // Any exception from the per-level work ends the job with Failed and its message.
                message = ex.Message;
                return Result.Failed;

            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Hook for derived classes; it receives the lower level first and the upper level second.
        /// </summary>
        protected virtual void DoARealJob(Level downlevel, Level uplevel)
        {

        }
        /// <summary>
        /// Only checks for an open transaction, then calls the 3D hook with both levels null.
        /// </summary>
        public Result DoAJobFor3D(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (TGsGlobal.States.m_ptransAction == null)
            {
                return Result.Succeeded;
            }
            Level uplevel = null;
            Level downlevel = null;
            uplevel = null;
            downlevel = null;
            DoARealJobFor3D(uplevel, downlevel);
            return Result.Succeeded;
        }

        protected virtual void DoARealJobFor3D(Level downlevel, Level uplevel)
        {

        }
    }
}
