/*
 * Runs a Revit drawing command as a fixed sequence. Execute checks the module flag and the command
 * name, then stores the command data and active document in both global state objects. It opens a
 * transaction named after the command and calls BeforeSelect, then the virtual Do that derived
 * commands override, then AfterSelect. The transaction is committed or rolled back depending on
 * Do's result. Last, it clears the cached element lists and releases WStates' active document;
 * FormGraphListNode fills those lists according to the m_bRead flags.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using GsNetControlLibrary;

namespace PrivoNia
{
  /// <summary>
  /// 处理一个Revit命令必须继承的基类
  /// 作图命令， 各种dwg命令都是此基类， 流程化
  /// </summary>
  public class TElementWorkDraw : Autodesk.Revit.UI.IExternalCommand
  {

    /// <summary>
    /// 构造函数
    /// </summary>
    public TElementWorkDraw()
    {
    }
    /// <summary>
    /// The finalizer runs at a time chosen by the garbage collector, and it stops the progress bar
    /// only if one is still running.
    /// </summary>
    ~TElementWorkDraw()
    {
      if (m_progressBar != null && m_progressBar.IsRun())
      {
        m_progressBar.AbortCommand();
        m_progressBar = null;
      }
    }
    /// <summary>
    /// 判定是否是平面图
    /// </summary>
    /// <returns>是：true;否：false</returns>
    public static bool IsPlanView()
    {
      // Returns true only for FloorPlan and EngineeringPlan views. It reads WStates' active
      // document, which Execute sets at its start and resets to null before returning, so this
      // must be called while a command is running.
      if (TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.ActiveView.ViewType == ViewType.FloorPlan || TGsGlobal.WStates.GraphGroup.m_activeUIDocument.Document.ActiveView.ViewType == ViewType.EngineeringPlan)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// 处理Revit制图命令
    /// </summary>
    /// <param name="commandData">从Revit提交来的制图的命令数据</param>
    /// <returns>命令返回状态</returns>
    public virtual Autodesk.Revit.UI.Result Do(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
    {
      // If a command does not override Do, the base version only sets the message and returns
      // Succeeded, so Execute commits a transaction with no changes.
      message = "不能调用TElement基类，而要从TElement继承命令!";
      return Autodesk.Revit.UI.Result.Succeeded;
    }

    /// <summary>
    /// 执行PrivoNia制图的步骤
    /// </summary>
    /// <param name="commandData">来自Revit的传递过来的命令数据，已经是选择状态了，这点在Revit语言中，最先选择后命令</param>
    /// <returns>Revit的对应命令返回类型,完成是：成功</returns>
    public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements )
    {
      // The module check comes before any global state is written, so a Failed return here leaves
      // the global state unchanged.
      if (!TGsGlobal.Application.m_RW)
      {
        message = "没有购买广厦Revit施工图模块";
        return Autodesk.Revit.UI.Result.Failed;
      }

      // With no name, the command returns Succeeded without opening a transaction, because Start
      // below uses the name as the transaction name.
      if (m_sCommandName == null)
      {
        message = "命令名不能为空";
        return Autodesk.Revit.UI.Result.Succeeded;
      }
      // Both state objects are given the same data because different methods read from different
      // objects: IsPlanView reads WStates, and FormGraphListNode reads States.
      TGsGlobal.WStates.GraphGroup.m_commandData = commandData;
      TGsGlobal.WStates.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;

      TGsGlobal.States.GraphGroup.m_commandData = commandData;
      TGsGlobal.States.GraphGroup.m_activeUIDocument = commandData.Application.ActiveUIDocument;

      TGsGlobal.Application.SetDocument(commandData.Application.ActiveUIDocument.Document);
      TGsGlobal.States.GetLayerInformFromHeigh();

      TGsGlobal.States.m_ptransAction = new Transaction(commandData.Application.ActiveUIDocument.Document);
      // If the transaction does not reach Started, the command returns Failed before BeforeSelect
      // or Do runs.
      if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
      {
        return Autodesk.Revit.UI.Result.Failed;
      }

      // The failure preprocessor is attached before any model changes are made.
      // SetClearAfterRollback(true) clears the collected failures after a rollback.
      FailureHandlingOptions failOpt = TGsGlobal.States.m_ptransAction.GetFailureHandlingOptions();
      FailureHandler failureHl = new FailureHandler();
      failOpt.SetFailuresPreprocessor(failureHl);
      failOpt.SetClearAfterRollback(true);
      TGsGlobal.States.m_ptransAction.SetFailureHandlingOptions(failOpt);

      Autodesk.Revit.UI.Result rc = Autodesk.Revit.UI.Result.Succeeded;
      // If BeforeSelect returns Cancelled, Do is skipped but rc stays Succeeded, so the empty
      // transaction is still committed.
      if (BeforeSelect(commandData, ref message) != Autodesk.Revit.UI.Result.Cancelled)
      {
        rc = Do(commandData, ref message, elements);
      }

      // If the shared transaction field has been set to null, both AfterSelect and the commit or
      // rollback are skipped.
      if (TGsGlobal.States.m_ptransAction != null)
      {
        AfterSelect(commandData, ref message);

        // Only Succeeded commits. Failed or Cancelled from Do rolls back, and the value returned
        // by AfterSelect is ignored.
        if (rc == Autodesk.Revit.UI.Result.Succeeded)
        {
          TGsGlobal.States.m_ptransAction.Commit();
        }
        else
        {
          TGsGlobal.States.m_ptransAction.RollBack();
        }
        TGsGlobal.States.m_ptransAction = null;
      }

      // This step runs after both commit and rollback. Only WStates' document is cleared; States
      // keeps its reference.
      DeleteGraphListNode();

      TGsGlobal.WStates.GraphGroup.m_activeUIDocument = null;

      return rc;
    }


    /// <summary>
    /// 选择之前的派生类用此函数
    /// </summary>
    /// <returns></returns>
    protected virtual Autodesk.Revit.UI.Result BeforeSelect(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message)
    {
      return Autodesk.Revit.UI.Result.Succeeded;
    }

    protected virtual Autodesk.Revit.UI.Result BeforeSelect(Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel)
    {
      return Autodesk.Revit.UI.Result.Succeeded;
    }


    /// <summary>
    /// 选择之后的派生类使用次函数
    /// </summary>
    /// <returns></returns>
    protected virtual Autodesk.Revit.UI.Result AfterSelect(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message)
    {
      return Autodesk.Revit.UI.Result.Succeeded;
    }

    protected virtual Autodesk.Revit.UI.Result AfterSelect()
    {
      return Autodesk.Revit.UI.Result.Succeeded;
    }

    protected virtual Autodesk.Revit.UI.Result AfterDoRealJob()
    {
      return Autodesk.Revit.UI.Result.Succeeded;
    }
    /// <summary>
    /// 抓一张结构平面图
    /// </summary>
    protected virtual void FormGraphListNode(Autodesk.Revit.UI.ExternalCommandData commandData)
    {
      // This does nothing when States has no active document. Each flag chooses one element list
      // to read from Revit. By default walls, columns, beams and slabs are read, and axes are not.
      if (TGsGlobal.States.GraphGroup.m_activeUIDocument != null)
      {
        if (m_bReadWall) TGsGlobal.States.GraphGroup.GetWallHeadFromRevit(null);
        if (m_bReadCol) TGsGlobal.States.GraphGroup.GetColHeadFromRevit(null);
        if (m_bReadBeam) TGsGlobal.States.GraphGroup.GetBeamHeadFromRevit(null);
        if (m_bReadSlab) TGsGlobal.States.GraphGroup.GetSlabHeadFromRevit(null);
        if (m_bReadAxis) TGsGlobal.States.GraphGroup.GetAxisHeadFromRevit(null);
      }
    }
    /// <summary>
    /// 删除GraphListNode链表
    /// </summary>
    protected virtual void DeleteGraphListNode()
    {
      // Each list is emptied and its head set to null, so the next command starts with no cached
      // elements.
      if (TGsGlobal.States.GraphGroup.m_pGraphHead != null)
      {
        TGsGlobal.States.GraphGroup.m_pGraphHead.Clear();
        TGsGlobal.States.GraphGroup.m_pGraphHead = null;
      }

      if (TGsGlobal.States.GraphGroup.m_pColHead != null)
      {
        TGsGlobal.States.GraphGroup.m_pColHead.Clear();
        TGsGlobal.States.GraphGroup.m_pColHead = null;
      }

      if (TGsGlobal.States.GraphGroup.m_pWallHead != null)
      {
        TGsGlobal.States.GraphGroup.m_pWallHead.Clear();
        TGsGlobal.States.GraphGroup.m_pWallHead = null;
      }

      if (TGsGlobal.States.GraphGroup.m_pBeamHead != null)
      {
        TGsGlobal.States.GraphGroup.m_pBeamHead.Clear();
        TGsGlobal.States.GraphGroup.m_pBeamHead = null;
      }

      if (TGsGlobal.States.GraphGroup.m_pSlabHead != null)
      {
        TGsGlobal.States.GraphGroup.m_pSlabHead.Clear();
        TGsGlobal.States.GraphGroup.m_pSlabHead = null;
      }
    }



    /// <summary>
    /// 命令的名字， 派生类必须赋值
    /// </summary>
    public string m_sCommandName;

    /// <summary>
    /// This defaults to false, unlike the other read flags, so a command must set it to have axes
    /// read.
    /// </summary>
    public bool m_bReadAxis;

    public bool m_bReadWall = true;
    public bool m_bReadCol = true;
    public bool m_bReadBeam = true;
    public bool m_bReadSlab = true;

    /// <summary>
    /// The finalizer aborts this progress bar if it is still running.
    /// </summary>
    protected GsProgressBar m_progressBar;
  }
}
