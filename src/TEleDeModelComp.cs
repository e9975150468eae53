/*
 * Three Revit external commands built on TSelectPointElement work on precast generic-model family
 * instances. Two of them, demoulding and lifting, show a parameter form in BeforeSelect. They turn
 * point or rectangle picks into device coordinates, hand those to GraphGroup routines, and dispose
 * the form in AfterSelect. Each keeps its parameters and component-kind switches in public static
 * fields, which its pick handlers and its nested selection filter both read. The ratio command
 * asks for building levels, then fills per-level arrays by looping through DoARealJob with a
 * shared index. It writes per-level rows, totals and two scores to a text report and opens the
 * report in the configured editor.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
  /// <summary>
  /// Demoulding command: its static switches are shared by every instance, and the nested filter
  /// reads them, so changing one changes what both the picks and the 3D filter accept.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual),
  RegenerationAttribute(RegenerationOption.Manual),
  JournalingAttribute(JournalingMode.UsingCommandData)]
  class TEleDeModelComp: TSelectPointElement
  {
    /*脱模计算变量*/
    public static bool m_bCol = true;               //是否计算预制柱
    public static bool m_bWall = true;              //是否计算预制墙
    public static bool m_bBeam = true;              //是否计算预制梁
    public static bool m_bSlab = true;              //是否计算预制板
    public static bool m_bGraph = true;             //是否计算其它预制构件
    public static bool m_bStair = true;             //是否计算预制楼梯

    public static float m_fCeof = 1.2f;             //动力系数
    public static float m_fAtractiveForce = 1.5f;   //粘结力(MPa)
    public static float m_fConcreteRou = 25f;       //混凝土密度(kN/m3)
    public static float m_fBearingForAHange = 11f;	//每个吊环允许的拉力(kN)
    public static int m_iHangeNum = 3;              //吊点的个数

    public static float m_fXBLLeftLength = 1f;      //吊环左边伸出剪力筋长度
    public static float m_fXBLRightLength = 1f;     //吊环右边伸出剪力筋长度
    public static float m_fLength1 = 2.5f;          //同时使用两个脱模装置时距端头长度
    public static float m_fLength2 = 0f;            //距端头的长度,缺省距端头为0,用前一个脱模长度参数
    public static float m_fConcrete = 15;           //混凝土的强度等级
    /*脱模计算变量*/

    private FormParamDemoulding m_formParam = null;

    //构造函数
    public TEleDeModelComp()
    {
      // The three prompts cover single, window and crossing selection; the read flags are all
      // false here, whereas TEleZPRatio sets wall, column, beam and slab to true.
      m_sCommandName = "脱模计算";
      m_sPrompts.Add("单选要脱模计算的预制构件[按ESC键退出]");
      m_sPrompts.Add("窗选要脱模计算的预制构件[按ESC键退出]");
      m_sPrompts.Add("交选要脱模计算的预制构件[按ESC键退出]");
      m_bAllWindow = true;
      m_bReadAxis = false;
      m_bReadWall = false;
      m_bReadCol = false;
      m_bReadBeam = false;
      m_bReadSlab = false;
    }

    //析构函数
    ~TEleDeModelComp()
    {
      // Finalizers run on a separate thread from the one that created the form, which is why the
      // close goes through CloseOnUiThread rather than calling the form directly.
      if (m_formParam != null)
      {
        TGsGlobal.CloseOnUiThread(m_formParam);
        m_formParam = null;
      }
    }

    protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
    {
      // The form is created on first use and shown modeless with the MDI client window as owner;
      // on later calls the existing form is only made visible again.
      if (m_formParam == null)
      {
        m_formParam = new FormParamDemoulding(null);
        m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
      }
      if (!m_formParam.Visible)
      {
        m_formParam.Visible = true;
      }
      // Keyboard focus goes back to the MDI client window after the form is shown, so the form
      // does not keep focus during picking.
      CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
      return Result.Succeeded;
    }

    protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
    {
      // Requires BeforeSelect to have run first: m_formParam is dereferenced without a null check.
      if (m_formParam.Visible)
      {
        m_formParam.Visible = false;
      }
      m_formParam.Dispose();
      // Clearing the field makes the next BeforeSelect build a new form and makes the finalizer
      // skip the close.
      m_formParam = null;
      return Result.Succeeded;
    }

    protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
    {
      Result res = Result.Succeeded;
      // Every generic-model family instance in the active document is collected; choosing among
      // them by kind and position is left to SinglePMDeModelComp.
      FilteredElementCollector ec = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
      ec.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

      double dCurrentX = 0;
      double dCurrentY = 0;

      // The picked point arrives in user coordinates and is converted to the device coordinates
      // the GraphGroup routines take.
      TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dCurrentX, ref dCurrentY);

      // The do/while(false) exists only so that break can skip the remaining kinds: the first
      // enabled kind whose call returns true ends the search. The order is column, wall, beam, the
      // three slab-like kinds (all gated by m_bSlab), stair, then other. For example, with m_bCol
      // and m_bWall on and a hit on a column, walls are never tried.
      do
      {
        if (m_bCol)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "预制柱")) break;
        }
        if (m_bWall)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "预制墙")) break;
        }
        if (m_bBeam)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "预制梁")) break;
        }
        if (m_bSlab)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "叠合底板")) break;
        }
        if (m_bSlab)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "预制阳台")) break;
        }
        if (m_bSlab)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "预制空调板")) break;
        }
        if (m_bStair)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "预制楼梯")) break;
        }
        if (m_bGraph)
        {
          // The other-precast attempt is last and its return value is ignored, since nothing
          // follows it.
          TGsGlobal.States.GraphGroup.SinglePMDeModelComp(ec, dCurrentX, dCurrentY, uplevel, "其它预制构件");
        }
      } while (false);
      return res;
    }

    protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
    {
      FilteredElementCollector ec = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
      ec.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

      double iX1 = 0;
      double iY1 = 0;
      double iX2 = 0;
      double iY2 = 0;

      // Both rectangle corners are converted separately; the kind switches are passed through, so
      // kind filtering for window picks happens inside RectPMDeModelComp.
      TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref iX1, ref iY1);
      TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref iX2, ref iY2);

      TGsGlobal.States.GraphGroup.RectPMDeModelComp(ec, iX1, iY1, iX2, iY2,
        uplevel, bRectCross, m_bCol, m_bWall, m_bBeam, m_bSlab, m_bStair, m_bGraph);

      return Result.Succeeded;
    }

    public override void SetSelFilter()
    {
      // Installs the name-based filter below as this command's selection filter.
      m_selFilter = new TInputPrecastSelectionFilter();
    }

    protected override Result ProcessFor3D(IList<Element> eList)
    {
      // The 3D path gets an already selected element list and processes it in one call, with no
      // per-kind loop.
      TGsGlobal.States.GraphGroup.DeModelComp(eList);
      return Result.Succeeded;
    }

    /// <summary>
    /// Accepts an element only when its exact runtime type is FamilyInstance and its family name
    /// contains a keyword for an enabled kind. The other-precast rule accepts any name containing
    /// the precast prefix but none of the beam, column, wall or stair keywords. So a precast
    /// balcony family still passes as other when m_bSlab is off and m_bGraph is on. A composite
    /// bottom slab name lacks the prefix and is rejected once m_bSlab is off.
    /// </summary>
    public class TInputPrecastSelectionFilter : ISelectionFilter
    {
      public bool AllowElement(Element ele)
      {
        if (ele.GetType() == typeof(FamilyInstance))
        {
          FamilyInstance fi = (FamilyInstance)ele;
          if (TEleDeModelComp.m_bSlab)
          {
            if (fi.Symbol.Family.Name.Contains("叠合底板") ||
              fi.Symbol.Family.Name.Contains("预制阳台") ||
              fi.Symbol.Family.Name.Contains("预制空调板"))
            {
              return true;
            }
          }
          if (TEleDeModelComp.m_bBeam)
          {
            if (fi.Symbol.Family.Name.Contains("预制梁"))
            {
              return true;
            }
          }
          if (TEleDeModelComp.m_bCol)
          {
            if (fi.Symbol.Family.Name.Contains("预制柱"))
            {
              return true;
            }
          }
          if (TEleDeModelComp.m_bWall)
          {
            if (fi.Symbol.Family.Name.Contains("预制墙"))
            {
              return true;
            }
          }
          if (TEleDeModelComp.m_bStair)
          {
            if (fi.Symbol.Family.Name.Contains("预制楼梯"))
            {
              return true;
            }
          }
          if (TEleDeModelComp.m_bGraph)
          {
            if (!fi.Symbol.Family.Name.Contains("预制梁") &&
                !fi.Symbol.Family.Name.Contains("预制柱") &&
                !fi.Symbol.Family.Name.Contains("预制墙") &&
                !fi.Symbol.Family.Name.Contains("预制楼梯") &&
                fi.Symbol.Family.Name.Contains("预制"))
            {
              return true;
            }
          }
        }
        return false;
      }

      public bool AllowReference(Reference refer, XYZ point)
      {
        // Returning false means no sub-element reference, such as a face or edge, can be picked;
        // only whole elements pass.
        return false;
      }
    }
  }

  /// <summary>
  /// Lifting command: same flow as the demoulding command but with FormParamHanging and the Lift
  /// routines, and its own static switches, which are independent of TEleDeModelComp's.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual),
  RegenerationAttribute(RegenerationOption.Manual),
  JournalingAttribute(JournalingMode.UsingCommandData)]
  class TEleLiftComp : TSelectPointElement
  {
    /*吊装计算变量*/
    public static bool m_bCol = true;              //单选的时候,是否计算预制柱
    public static bool m_bWall = true;              //单选的时候,是否计算预制墙
    public static bool m_bBeam = true;              //单选的时候,是否计算预制梁
    public static bool m_bSlab = true;              //单选的时候,是否计算预制板
    public static bool m_bGraph = true;             //是否计算其它预制构件
    public static bool m_bStair = true;             //是否计算预制楼梯

    public static float m_fCeof = 1.5f;          //动力系数
    public static float m_fConcreteRou = 25f;       //混凝土密度(kN/m3)
    public static float m_fBearingForAHange = 11f;  //每个吊环允许的拉力(kN)
    public static int m_iHangeNum = 3;              //吊点的个数

    public static float m_fXBLLeftLength = 1f;      //吊环左边伸出剪力筋长度
    public static float m_fXBLRightLength = 1f;     //吊环右边伸出剪力筋长度
    public static float m_fLength1 = 2.5f;          //同时使用两个脱模装置时距端头长度
    public static float m_fLength2 = 0f;            //距端头的长度,缺省距端头为0,用前一个脱模长度参数
    public static sbyte m_chConcrete = 25;          //混凝土强度等级
    /*吊装计算变量*/

    private FormParamHanging m_formParam = null;

    //构造函数
    public TEleLiftComp()
    {
      m_sCommandName = "脱模计算";
      m_sPrompts.Add("单选要脱模计算的预制构件[按ESC键退出]");
      m_sPrompts.Add("窗选要脱模计算的预制构件[按ESC键退出]");
      m_sPrompts.Add("交选要脱模计算的预制构件[按ESC键退出]");
      m_bAllWindow = true;
      m_bReadAxis = false;
      m_bReadWall = false;
      m_bReadCol = false;
      m_bReadBeam = false;
      m_bReadSlab = false;
    }

    //析构函数
    ~TEleLiftComp()
    {
      // As in the demoulding command, the form is closed through CloseOnUiThread because the
      // finalizer does not run on the form's thread.
      if (m_formParam != null)
      {
        TGsGlobal.CloseOnUiThread(m_formParam);
        m_formParam = null;
      }
    }

    protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
    {
      // Lazily creates and shows the hanging-parameter form, then returns focus to the MDI client
      // window.
      if (m_formParam == null)
      {
        m_formParam = new FormParamHanging(null);
        m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
      }
      if (!m_formParam.Visible)
      {
        m_formParam.Visible = true;
      }
      CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
      return Result.Succeeded;
    }

    protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
    {
      // Needs m_formParam set by BeforeSelect; nulling it lets the next run create a fresh form.
      if (m_formParam.Visible)
      {
        m_formParam.Visible = false;
      }
      m_formParam.Dispose();
      m_formParam = null;
      return Result.Succeeded;
    }

    protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
    {
      Result res = Result.Succeeded;
      FilteredElementCollector ec = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
      ec.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

      double dCurrentX = 0;
      double dCurrentY = 0;

      TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dCurrentX, ref dCurrentY);

      // The first enabled kind whose SinglePMLiftComp call returns true stops the search; the
      // order is column, wall, beam, slab kinds, stair, then other.
      do
      {
        if (m_bCol)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "预制柱")) break;
        }
        if (m_bWall)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "预制墙")) break;
        }
        if (m_bBeam)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "预制梁")) break;
        }
        if (m_bSlab)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "叠合底板")) break;
        }
        if (m_bSlab)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "预制阳台")) break;
        }
        if (m_bSlab)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "预制空调板")) break;
        }
        if (m_bStair)
        {
          if (TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "预制楼梯")) break;
        }
        if (m_bGraph)
        {
          TGsGlobal.States.GraphGroup.SinglePMLiftComp(ec, dCurrentX, dCurrentY, uplevel, "其它预制构件");
        }
      } while (false);
      return res;
    }

    protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
    {
      FilteredElementCollector ec = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
      ec.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

      double iX1 = 0;
      double iY1 = 0;
      double iX2 = 0;
      double iY2 = 0;

      TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref iX1, ref iY1);
      TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref iX2, ref iY2);

      // Kind switches are passed through so RectPMLiftComp does the per-kind filtering for
      // rectangle picks.
      TGsGlobal.States.GraphGroup.RectPMLiftComp(ec, iX1, iY1, iX2, iY2,
        uplevel, bRectCross, m_bCol, m_bWall, m_bBeam, m_bSlab, m_bStair, m_bGraph);

      return Result.Succeeded;
    }

    public override void SetSelFilter()
    {
      m_selFilter = new TInputPrecastSelectionFilter();
    }

    protected override Result ProcessFor3D(IList<Element> eList)
    {
      // Selected 3D elements go to LiftComp in a single call.
      TGsGlobal.States.GraphGroup.LiftComp(eList);
      return Result.Succeeded;
    }

    /// <summary>
    /// Same name rules as the demoulding filter, but reads TEleLiftComp's switches, so the two
    /// commands can accept different kinds.
    /// </summary>
    public class TInputPrecastSelectionFilter : ISelectionFilter
    {
      public bool AllowElement(Element ele)
      {
        if (ele.GetType() == typeof(FamilyInstance))
        {
          FamilyInstance fi = (FamilyInstance)ele;
          if (TEleLiftComp.m_bSlab)
          {
            if (fi.Symbol.Family.Name.Contains("叠合底板") ||
              fi.Symbol.Family.Name.Contains("预制阳台") ||
              fi.Symbol.Family.Name.Contains("预制空调板"))
            {
              return true;
            }
          }
          if (TEleLiftComp.m_bBeam)
          {
            if (fi.Symbol.Family.Name.Contains("预制梁"))
            {
              return true;
            }
          }
          if (TEleLiftComp.m_bCol)
          {
            if (fi.Symbol.Family.Name.Contains("预制柱"))
            {
              return true;
            }
          }
          if (TEleLiftComp.m_bWall)
          {
            if (fi.Symbol.Family.Name.Contains("预制墙"))
            {
              return true;
            }
          }
          if (TEleLiftComp.m_bStair)
          {
            if (fi.Symbol.Family.Name.Contains("预制楼梯"))
            {
              return true;
            }
          }
          if (TEleLiftComp.m_bGraph)
          {
            if (!fi.Symbol.Family.Name.Contains("预制梁") &&
                !fi.Symbol.Family.Name.Contains("预制柱") &&
                !fi.Symbol.Family.Name.Contains("预制墙") &&
                !fi.Symbol.Family.Name.Contains("预制楼梯") &&
                fi.Symbol.Family.Name.Contains("预制"))
            {
              return true;
            }
          }
        }
        return false;
      }

      public bool AllowReference(Reference refer, XYZ point)
      {
        // Only whole elements are pickable; every reference is refused.
        return false;
      }
    }
  }

  /// <summary>
  /// Assembly-ratio report command: Do opens the report file, DoAJob loops over the chosen levels,
  /// and DoARealJob adds each level's figures into the slot picked by m_iGeoLayerNo.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual),
  RegenerationAttribute(RegenerationOption.Manual),
  JournalingAttribute(JournalingMode.UsingCommandData)]
  class TEleZPRatio : TSelectPointElement
  {
    /// <summary>
    /// Opened and closed in Do; DoAJob and DoARealJob only write to it, so they rely on Do having
    /// opened it first.
    /// </summary>
    System.IO.StreamWriter m_streamWriter = null;        //计算书
    private float[] m_fLayerVs = null;                   //各个建筑层体积统计
    private float[] m_fLayerPrecastVs = null;            //各个建筑层预制体积统计
    private float[] m_fLayerSs = null;                   //各个建筑层投影面积统计
    private float[] m_fLayerPrecastSs = null;            //各个建筑层预制投影面积统计
    /// <summary>
    /// Index shared by the loop in DoAJob and by DoARealJob, which uses it to choose the array
    /// slot; it is reset to 0 before each pass.
    /// </summary>
    private int m_iGeoLayerNo;                           //能接的建筑层个数计数器
    private List<string> m_sToLayerNames = null;         //所能接的建筑层建简称

    //构造函数
    public TEleZPRatio()
    {
      m_sCommandName = "装配率计算书";
      m_sPrompts.Add("装配率计算书[按ESC键退出]");
      m_bAllWindow = true;
      m_bReadAxis = false;
      m_bReadWall = true;
      m_bReadCol = true;
      m_bReadBeam = true;
      m_bReadSlab = true;
      // Fixed 300 slots per array: a 301st selected level would index past the end, and DoAJob's
      // catch would turn that into Result.Failed.
      m_fLayerVs = new float[300];
      m_fLayerPrecastVs = new float[300];
      m_fLayerSs = new float[300];
      m_fLayerPrecastSs = new float[300];
    }
    //析构函数
    ~TEleZPRatio()
    {
      m_fLayerVs = null;
      m_fLayerPrecastVs = null;
      m_fLayerSs = null;
      m_fLayerPrecastSs = null;
      m_sToLayerNames = null;
    }

    public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Cancelling the dialog, or confirming with no levels, returns Succeeded without creating a
      // report.
      FormLayerCopy dlg = new FormLayerCopy("选择要统计的建筑层：", "装配率统计");
    
      //选择能接的建筑层
      if(dlg.ShowDialog()!=System.Windows.Forms.DialogResult.OK)
      {
        return Result.Succeeded;
      }
      m_sToLayerNames = dlg.GetCopyToLayerJianNames();
      if(m_sToLayerNames==null || m_sToLayerNames.Count<=0)
      {
        return Result.Succeeded;
      }
      
      // This default path is used only when GetCurrentGsPrjPath returns false. Otherwise the
      // project path's last extension is replaced, so X.abc becomes X_结构装配率.txt. A project path
      // with no dot returns without a report.
      string sPath = @"C:\renvevel\renvevel_结构装配率.txt";
      if (TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref sPath))
      {
        int iFind = sPath.LastIndexOf(@".");
        if (iFind < 0) return Result.Succeeded;
        sPath = sPath.Substring(0, iFind);
        sPath += "_结构装配率.txt";
      }
      // The target folder is created if missing; the writer's false argument overwrites any
      // earlier report.
      System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(sPath));
      m_streamWriter = new System.IO.StreamWriter(sPath, false);
      // WriteLine already ends each line, so the embedded \n adds a blank line after every header
      // line.
      m_streamWriter.WriteLine("====================================================================\n");
      m_streamWriter.WriteLine("                       装配率计算书\n");
      m_streamWriter.WriteLine("====================================================================\n");
      m_streamWriter.WriteLine("  计算程序:  Revit结构BIM正向设计系统PrivoNia\n");
      m_streamWriter.WriteLine("  开发单位:  示例软件工作室\n");
      DateTime currentDate = DateTime.Now;
      string sDate = String.Format("  计算时间:  {0:F}\n", currentDate);
      m_streamWriter.WriteLine(sDate);
      m_streamWriter.WriteLine("--------------------------------------------------------------------\n");
      m_streamWriter.WriteLine("  项目名称:\n");
      m_streamWriter.WriteLine("  设计单位:\n");
      m_streamWriter.WriteLine("  设计:\n");
      m_streamWriter.WriteLine("  审核:\n");
      m_streamWriter.WriteLine("  审定:\n");
      m_streamWriter.WriteLine("--------------------------------------------------------------------\n");

      // DoAJob catches its own exceptions, so the writer is still closed and the partly written
      // report still opened when it returns Failed.
      Result res = DoAJob(commandData, ref message, elements);

      m_streamWriter.Close();

      // Opens the report with the configured editor executable, passing the report path as its
      // argument.
      CyriLin.WinAPI.ShellExecute(System.IntPtr.Zero, "open", TGsGlobal.Application.Editor, sPath, null, CyriLin.WinAPI.SHOWWINDOW.SW_SHOWNORMAL);

      return res;
    }

    public override Result DoAJob(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      // Without an active transaction nothing is computed, and the report keeps only its header.
      if (TGsGlobal.States.m_ptransAction == null) return Result.Succeeded;

      Level uplevel = null;
      Level downlevel = null;
      try
      {
        // First pass: each level's slot is zeroed, its level and the level below are looked up by
        // short name, and the graph node list is rebuilt for the upper level before DoARealJob
        // accumulates into the slot.
        m_iGeoLayerNo = 0;
        foreach (string sName in m_sToLayerNames)
        {
          m_fLayerVs[m_iGeoLayerNo] = 0;
          m_fLayerPrecastVs[m_iGeoLayerNo] = 0;
          m_fLayerSs[m_iGeoLayerNo] = 0;
          m_fLayerPrecastSs[m_iGeoLayerNo] = 0;
          //获取上下的建筑层
          TLayerInform info = TGsGlobal.States.GetLayerInformForJianName(sName);
          TLayerInform infoDown = TGsGlobal.States.GetDownLayerInform(info);

          uplevel = (Level)info.m_ele;
          downlevel = (Level)infoDown.m_ele;
          DeleteGraphListNode();

          FormGraphListNode(commandData, uplevel);
          DoARealJob(downlevel, uplevel);

          ++m_iGeoLayerNo;
        }

        //计算体积比，面积比
        m_iGeoLayerNo = 0;
        float fAllV = 0, fAllPreV = 0;
        float fAllS = 0, fAllPreS = 0;
        m_streamWriter.WriteLine("\n");
        m_streamWriter.WriteLine("各建筑层体积和面积统计:\n");
        m_streamWriter.WriteLine("  序 号        建筑层号    体积(m3)  预制体积(m3)    投影面积(m2)  预制投影面积(m2)\n");
        foreach(string sName in m_sToLayerNames)
        {
          uplevel = (Level)TGsGlobal.States.GetLayerInformForJianName(sName).m_ele;
          // Column widths match the header above: index, level name, then four values with three
          // decimals.
          string sLineText = string.Format("  {0,5}{1,14}{2,12:F3}{3,14:F3}{4,16:F3}{5,18:F3}\n",
            m_iGeoLayerNo + 1, uplevel.Name, m_fLayerVs[m_iGeoLayerNo], m_fLayerPrecastVs[m_iGeoLayerNo],
            m_fLayerSs[m_iGeoLayerNo], m_fLayerPrecastSs[m_iGeoLayerNo]);
          m_streamWriter.WriteLine(sLineText);
          fAllV += m_fLayerVs[m_iGeoLayerNo];
          fAllPreV += m_fLayerPrecastVs[m_iGeoLayerNo];
          fAllS += m_fLayerSs[m_iGeoLayerNo];
          fAllPreS += m_fLayerPrecastSs[m_iGeoLayerNo];
          ++m_iGeoLayerNo;
        }

        m_streamWriter.WriteLine("---------------------------------------------------------------\n");
        string sLine;
        sLine = string.Format("  合计:                {0,12:F3}{1,14:F3}{2,16:F3}{3,18:F3}\n",
          fAllV, fAllPreV, fAllS, fAllPreS);
        m_streamWriter.WriteLine(sLine);
        m_streamWriter.WriteLine("\n");

        // Volume score: the ratio is clamped to 0.35..0.8 and mapped linearly onto 20..30. For
        // example, 70 of 100 m3 precast gives 0.7, and 20 + 10 × 0.35 / 0.45 = 27.78. Any ratio
        // below 0.35 scores 20. If precast volume is at most 0.001, the ratio is still printed but
        // the score stays 0.
        float fRatio = 0.0f;
        float fScore = 0.0f;
        if (fAllV > 1e-3f)
        {
          fRatio = fAllPreV / fAllV;
          if (fAllPreV > 1e-3f)
          {
            float fTemp = fRatio;
            if (fTemp < 0.35f) fTemp = 0.35f;
            else if (fTemp > 0.8f) fTemp = 0.8f;
            fScore = 20 + 10.0f * (fTemp - 0.35f) / (0.8f - 0.35f);
          }
        }
        else fRatio = 0.0f;

        sLine = string.Format("  体积比例:{0:P2}    评价分值:{1:F2}\n", fRatio, fScore);
        m_streamWriter.WriteLine(sLine);

        // Area score: the ratio is clamped to 0.7..0.8 and mapped onto 10..20, so 0.75 gives 15
        // and anything below 0.7 gives 10. The else branch resets fRatio so the volume ratio is
        // not printed as the area ratio.
        fScore = 0.0f;
        if (fAllS > 1e-3f)
        {
          fRatio = fAllPreS / fAllS;
          if (fAllPreS > 1e-3f)
          {
            float fTemp = fRatio;
            if (fTemp < 0.7f) fTemp = 0.7f;
            else if (fTemp > 0.8f) fTemp = 0.8f;
            fScore = 10 + 10.0f * (fTemp - 0.7f) / (0.8f - 0.7f);
          }
        }
        else fRatio = 0.0f;
        sLine = string.Format("  面积比例:{0:P2}    评价分值:{1:F2}\n", fRatio, fScore);
        m_streamWriter.WriteLine(sLine);
        // The level list is emptied once the report body is written; the next Do fills it again
        // from the dialog.
        m_sToLayerNames.Clear();
        //调用基类代表计算完成时所要实现的操作
        AfterDoRealJob();
      }
      catch (System.Exception er)
      {
        // The exception text is returned through message; Do still closes the writer and opens
        // whatever was written.
        message = er.Message;
        return Result.Failed;
      }
      return Result.Succeeded;
    }

    protected override void DoARealJob(Level downlevel, Level uplevel)
    {
      // Slab link ordering is switched on only around GetZPRatioInform and switched off after it.
      // That call writes its detail lines to the report and adds into the current level's four
      // slots through ref.
      TGsGlobal.States.GraphGroup.ChangeSlabLinkOrderOfConnection(uplevel, true);
      //计算某一层的体积属性
      TGsGlobal.States.GraphGroup.GetZPRatioInform(uplevel, m_streamWriter,
        ref m_fLayerVs[m_iGeoLayerNo], ref m_fLayerPrecastVs[m_iGeoLayerNo],
        ref m_fLayerSs[m_iGeoLayerNo], ref m_fLayerPrecastSs[m_iGeoLayerNo]);
      TGsGlobal.States.GraphGroup.ChangeSlabLinkOrderOfConnection(uplevel, false);
    }
  }
}
