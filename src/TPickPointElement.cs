/*
 * Base for commands that repeat a point pick until Esc, with behaviour chosen by the active view:
 * plan views go to DoForPM, section views go to DoForLM, and any other view is refused. Each pass
 * picks a point, converts it through GraphGroup.DeviceToUser and passes it to the overridable
 * SingleProcess or SingleProcessForLM. It then calls AfterSelect, commits the shared transaction
 * in TGsGlobal.States and starts a new one named m_sCommandName, so every point becomes a separate
 * undo step. Derived classes override the per-point hooks and supply the plan prompt at index 0
 * and the section prompt at index 1.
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
    public class TPickPointElement : TElement
    {
        public TPickPointElement() : base()
        { }

        //预处理函数，派生类定制具体实现
        protected override Result BeforeSelect(ExternalCommandData commandData,
                                          ref string message)
        {
            // The default does nothing and succeeds; derived classes override it for work needed
            // before picking.
            return Result.Succeeded;
        }

        //后处理函数，派生类定制具体实现
        protected override Result AfterSelect(ExternalCommandData commandData,
                                      ref string message)
        {
            return Result.Succeeded;
        }
        /// <summary>
        /// This parameterless overload is called after every point in both loops, and the loops do
        /// not check its result.
        /// </summary>
        protected override Result AfterSelect()
        {
            return Result.Succeeded;
        }

        //pick一个点后的处理，由派生类进一步实现
        protected virtual Result SingleProcess(float x, float y, Level pCurrentViewLevel)
        {
            // Plan-view point hook; x and y are user coordinates and the level is the active
            // view's GenLevel. The loop ignores the return value and commits either way.
            return Result.Succeeded;
        }
        protected virtual Result SingleProcessForLM(float x, float y, float z)
        {
            // Section-view counterpart that also receives a converted Z but no level; by default
            // it does nothing.
            return Result.Succeeded;
        }

        //导出函数用于指定不同的视图操作
        public override Result Do(ExternalCommandData commandData,
                                  ref string message,
                                  ElementSet elements)
        {
            // Plan views are checked before section views; any other view returns Cancelled with a
            // message.
            if (IsPlanView())
                return DoForPM(commandData, ref message, elements);
            if (IsSectionView())
                return DoForLM(commandData, ref message, elements);
            message = "请在平面图上操作本命令";
            return Result.Cancelled;
        }

        //三个不同子类下的具体实现，派生类仅需要实现SingleProcess等函数
        public virtual Result DoForPM(ExternalCommandData commandData,
                          ref string message,
                          ElementSet elements)
        {
            //事务为空
            if (TGsGlobal.States.m_ptransAction == null)
                return Result.Succeeded;

            //基本例行检测
            Level pCurrentViewLevel = null;
            // Every SingleProcess call in this loop receives this level; a view without a GenLevel
            // ends the command after a message box.
            pCurrentViewLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            if (pCurrentViewLevel == null)
            {
                System.Windows.Forms.MessageBox.Show("当前没有视图!");
                return Result.Succeeded;
            }

            // A level with no layer information stops the command, unless m_bAllWindow is set, in
            // which case the loop runs anyway.
            if (TGsGlobal.States.GetLayerInformForLevel(pCurrentViewLevel) == null && m_bAllWindow == false)
            {
                System.Windows.Forms.MessageBox.Show("当前没有楼层可操作!");
                return Result.Succeeded;
            }

            //循环控制中的首次进入，返回一点选中的空间位置点
            Selection pSel = commandData.Application.ActiveUIDocument.Selection;
            // One point per pass. The loop ends when a pick is cancelled or fails, when the
            // transaction is missing, when a hook throws, or when the next transaction fails to
            // start.
            while (true)
            {
                XYZ pPtPoint = null;
                try
                {
                    //首次请求选点，即循环的入口点
                    pPtPoint = pSel.PickPoint(m_sPrompts.ElementAt(0));
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {

                    // Changes from earlier passes were already committed, so ending here with
                    // Succeeded keeps them.
                    return Result.Succeeded;
                }
                catch (Exception)
                {
                    // Any other failure during the pick also ends the command quietly instead of
                    // reporting an error.
                    return Result.Succeeded;
                }
                //添加于2020-12-29
                if (TGsGlobal.States.m_ptransAction == null)
                    return Result.Succeeded;/*避免后面的操作引起程序异常退出*/

                //将选点的坐标转化为平面用户坐标
                float devX = 0, devY = 0;
                // Only X and Y go to DoForPM's hook; the picked point's Z is dropped in plan work.
                TGsGlobal.States.GraphGroup.DeviceToUser(ref devX, ref devY, pPtPoint.X, pPtPoint.Y);

                //循环控制中对于每一次的复合内容的处理，派生类需要实现SingleProcess函数
                try
                {
                    //对选点的继续操作，由派生类进一步定制具体功能
                    SingleProcess(devX, devY, pCurrentViewLevel);
                    // An exception from either call returns Failed with its text in message and
                    // skips the commit for this point; the points before it stay committed.
                    AfterSelect();
                }
                catch (Exception e)
                {
                    message = e.Message;
                    return Result.Failed;
                }

                if (TGsGlobal.States.m_ptransAction != null)
                {
                    // Committing keeps this point's changes, and a new transaction is opened
                    // straight away so the next point has one. If it does not start, the loop
                    // breaks and the method returns Cancelled.
                    TGsGlobal.States.m_ptransAction.Commit();
                    if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                        break;
                }
            }

            // Reached only through the break, when a new transaction could not be started.
            return Result.Cancelled;
        }
        //三个不同子类下的具体实现，派生类仅需要实现SingleProcess等函数
        public virtual Result DoForLM(ExternalCommandData commandData,
                          ref string message,
                          ElementSet elements)
        {
            //事务为空
            if (TGsGlobal.States.m_ptransAction == null)
                return Result.Succeeded;

            Level pCurrentViewLevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;

            //立面视图的处理，如果未设置工作平面，则设置当前视图的中间为工作平面
            Autodesk.Revit.DB.View pView = commandData.Application.ActiveUIDocument.Document.ActiveView;
            // Picking a point in a section needs an active work plane. When the view has none, a
            // plane through the crop box centre facing the view direction is created and shown.
            if (pView.SketchPlane == null)
            {
                XYZ viewDir = pView.ViewDirection;
                // Each crop box corner is mapped to model space through the box's Transform before
                // the two are averaged; for example, mapped corners (0,0,0) and (10,20,4) give a
                // centre of (5,10,2).
                XYZ viewCenter = 0.5 * (pView.CropBox.Transform.OfPoint(pView.CropBox.Min) + pView.CropBox.Transform.OfPoint(pView.CropBox.Max));
                Plane geomPlane = Plane.CreateByNormalAndOrigin(viewDir, viewCenter);
                // SketchPlane.Create adds an element to the document, which relies on the shared
                // transaction checked at the top being open.
                SketchPlane sketch = SketchPlane.Create(commandData.Application.ActiveUIDocument.Document, geomPlane);
                pView.SketchPlane = sketch;
                pView.ShowActiveWorkPlane();
            }

            //循环控制中的首次进入，返回一点选中的空间位置点
            Selection pSel = commandData.Application.ActiveUIDocument.Selection;
            while (true)
            {
                XYZ pPtPoint = null;
                try
                {
                    // Section picks use the prompt at index 1. With fewer than two prompts,
                    // ElementAt throws inside this try and the generic catch ends the command as
                    // Succeeded.
                    pPtPoint = pSel.PickPoint(m_sPrompts.ElementAt(1));
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {

                    return Result.Succeeded;
                }
                catch (Exception)
                {
                    return Result.Succeeded;
                }

                //添加于2020-12-29
                if (TGsGlobal.States.m_ptransAction == null)
                    return Result.Succeeded;/*避免后面的操作引起程序异常退出*/

                //将选点的坐标转化为平面用户坐标(
                float devX = 0, devY = 0, devZ = 0;
                TGsGlobal.States.GraphGroup.DeviceToUser(ref devX, ref devY, pPtPoint.X, pPtPoint.Y);
                // Z is converted separately through the single-value overload and written into
                // devZ.
                TGsGlobal.States.GraphGroup.DeviceToUser(ref devZ, pPtPoint.Z);

                //循环控制中对于每一次的复合内容的处理，派生类需要实现SingleProcess函数
                try
                {
                    // Receives all three converted coordinates; no level is passed in section
                    // views.
                    SingleProcessForLM(devX, devY, devZ);
                    AfterSelect();
                }
                catch (Exception e)
                {
                    message = e.Message;
                    return Result.Failed;
                }

                if (TGsGlobal.States.m_ptransAction != null)
                {
                    TGsGlobal.States.m_ptransAction.Commit();
                    if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                        break;
                }
            }

            return Result.Cancelled;
        }
    }
}
