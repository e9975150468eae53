/*
 * A load-placement command for walls whose type name does not contain the brick-wall literal, the
 * complement of TEleBrickLoad. BeforeSelect opens the wall load table and its load form, fetches
 * the wall tag symbol, adds load shared parameters, shows wall tags and commits. Point, rectangle
 * and 3D pick paths check the table and symbol, parse the current entry with FormWallLoadFromStr
 * and apply the load with a tag of index 2. AfterSelect disposes both forms and hides the tags, so
 * the forms exist only between the two.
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
  [Transaction(TransactionMode.Manual)]
  [Regeneration(RegenerationOption.Manual)]
  [Journaling(JournalingMode.NoCommandData)]
  //命令：墙布置线荷载，墙布置面荷载
  class TEleWallLoad : TSelectPointElement
  {
    /// <summary>
    /// Static and shared across runs; filled in BeforeSelect when null or from another document.
    /// </summary>
    public static FamilySymbol m_familySymbol = null;
    /// <summary>
    /// Static; each new instance resets it to a CFemPlainUniForce with no fields set, and every
    /// pick path replaces it with the load parsed from the table.
    /// </summary>
    public static CFemLoad m_pFemLoad = null;
    //非模态对话框操作相关
    private FormParamLoad m_formParam = null;
    /// <summary>
    /// Lives from BeforeSelect to AfterSelect; pick paths read it without a null check, so
    /// BeforeSelect must run first.
    /// </summary>
    private FormParamTable m_formParamTable = null;

    //构造函数
    public TEleWallLoad()
    {
      m_sCommandName = "墙荷载";
      m_sPrompts.Add("点选要布置荷载的墙[按ESC键退出]");
      m_sPrompts.Add("窗选要布置荷载的墙[按ESC键退出]");
      m_sPrompts.Add("交选要布置荷载的墙[按ESC键退出]");
      m_bAllWindow = true;
      m_bReadAxis = false;
      m_bReadWall = true;
      m_bReadCol = false;
      m_bReadBeam = false;
      m_bReadSlab = false;
      //初始固定荷载为面荷载
      m_pFemLoad = new CFemPlainUniForce();
    }

    //析构函数
    ~TEleWallLoad()
    {
      // Still-open forms are closed via CloseOnUiThread because the finalizer runs off the thread
      // that owns them.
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

    protected override Result BeforeSelect(
        ExternalCommandData commandData, ref string message)
    {
      //增加一个非模态对话框 －1－
      if (m_formParamTable == null)
      {
        string strCptTable = "";		//标准构件表
        string strDir = TGsGlobal.Application.FamilyLibDir;				//族库路径
        m_formParamTable = new FormParamTable(EParameterTableType.WallLoad, "墙荷载表",
          strCptTable, strDir, null);
        m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
      }
      if (!m_formParamTable.Visible)
        m_formParamTable.Visible = true;
      //增加一个非模态对话框 －2－
      if (m_formParam == null)
      {
        m_formParam = new FormParamLoad(m_formParamTable);
        m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
      }
      if (!m_formParam.Visible)
        m_formParam.Visible = true;
      CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

      // A failure fetching the symbol, adding the shared parameters or showing tags returns
      // Result.Failed with the exception text in message and skips the commit.
      try
      {
        if (!TGsGlobal.IsValidIn(m_familySymbol, commandData.Application.ActiveUIDocument.Document))
          m_familySymbol = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_WallTags);
        TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_WallTags);
        TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_WallTags, 2);
      }
      catch (Exception ex)
      {
        message = ex.Message;
        return Result.Failed;
      }
      // Committing under a name keeps the parameter and tag changes, and a new transaction under
      // the command name is opened for the picks; skipped when none is held.
      if (TGsGlobal.States.m_ptransAction != null)
      {
        TGsGlobal.States.m_ptransAction.SetName("墙柱梁板加荷载共享参数");
        TGsGlobal.States.m_ptransAction.Commit();
        TGsGlobal.States.Start(m_sCommandName, false);
      }
      return Result.Succeeded;
    }

    protected override Result BeforeSelect(Level downlevel, Level uplevel)
    {
      // The tag switch, display and named commit happen only when AddAllWallLoadTag returns true
      // for uplevel.
      if (TGsGlobal.States.GraphGroup.AddAllWallLoadTag(uplevel))
      {
        TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, true, false, false, null);
        TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_WallTags, 2);
        if (TGsGlobal.States.m_ptransAction != null)
        {
          TGsGlobal.States.m_ptransAction.SetName("增加墙荷载标记");
          TGsGlobal.States.m_ptransAction.Commit();
          TGsGlobal.States.Start(m_sCommandName, false);
        }
      }
      return Result.Succeeded;
    }

    protected override Result AfterSelect(
        ExternalCommandData commandData, ref string message)
    {
      if (m_formParamTable.Visible)
        m_formParamTable.Visible = false;
      if (m_formParam.Visible)
        m_formParam.Visible = false;
      // Forms are disposed and nulled so the next BeforeSelect builds new ones; tags are hidden
      // with the same index 2 used to show them.
      m_formParamTable.Dispose();
      m_formParamTable = null;
      m_formParam.Dispose();
      m_formParam = null;
      TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, 2, null);
      TGsGlobal.States.GraphGroup.DelModelLine(12);
      return Result.Succeeded;
    }
    protected override Result AfterSelect()
    {
      TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, true, false, false, null);
      return Result.Succeeded;
    }

    protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
    {
      Result rlt = Result.Succeeded;
      // An empty table or missing symbol shows a message and returns Succeeded, so the pick is
      // skipped without failing the command.
      if (m_formParamTable.GetRecordCount() == 0)
      {
        MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
        return Result.Succeeded;
      }
      if (m_familySymbol == null)
      {
        MessageBox.Show("标记族为空!");
        return rlt;
      }
      // The lambda fixes the third argument of FormWallLoadFromStr at 1 so it fits ReadTableLoad's
      // two-argument callback; a null result drops the pick.
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, (s, l) => TGsGlobal.States.GraphGroup.FormWallLoadFromStr(s, l, 1));
      if (m_pFemLoad == null)
        return Result.Succeeded;

      //布置墙荷载 
      TLinkedListNode<TGraph> on;
      if ((on = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel, null)) != null)
      {
        TLinkedListNode<TGraph> on_Item = on as TLinkedListNode<TGraph>;
        // The negated type-name test leaves brick walls to TEleBrickLoad, so this command never
        // loads a wall that command would load.
        if (on_Item != null && !((Autodesk.Revit.DB.Wall)on_Item.Value.m_ele).WallType.Name.Contains("砖墙"))
        {
          on_Item.Value.FormFemLoadFromShareParam();
          on_Item.Value.AddLoad(m_pFemLoad);
          //添加标记
          TLinkedList<Autodesk.Revit.DB.IndependentTag> arrTag = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);
          // A tag is added only when no wall tag of index 2 already belongs to this element, so
          // repeated picks on one wall add no extra tag.
          if (TGsGlobal.States.GraphGroup.GetTagForGraph(arrTag, on_Item.Value.m_ele, null) == null)
          {
            Autodesk.Revit.DB.IndependentTag tag = on_Item.Value.AddLoadTag(m_familySymbol, 2);
            if (tag != null)
              arrTag.AddLast(tag);
          }
          if (arrTag != null)
          {
            arrTag.Clear();
            arrTag = null;
          }
        }
      }
      return rlt;
    }
    /// <summary>
    /// bRectCross selects window or crossing mode; RectModWallLoad finds, loads and tags the walls
    /// in the rectangle.
    /// </summary>
    protected override Result RectProcess(
        float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
    {
      Result rlt = Result.Succeeded;
      if (m_formParamTable.GetRecordCount() == 0)
      {
        MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
        return Result.Succeeded;
      }
      if (m_familySymbol == null)
      {
        MessageBox.Show("标记族为空!");
        return rlt;
      }
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, (s, l) => TGsGlobal.States.GraphGroup.FormWallLoadFromStr(s, l, 1));
      if (m_pFemLoad == null)
        return Result.Succeeded;
      //组合修改
      TGsGlobal.States.GraphGroup.RectModWallLoad(x1, y1, x2, y2, bRectCross, uplevel,
          m_pFemLoad, m_familySymbol);

      return rlt;
    }

    public override void SetSelFilter()
    {
      m_selFilter = new TWallSelectionFilter();
    }
    //3D捕捉块后处理选出项进行构件的布置
    protected override Result ProcessFor3D(IList<Element> eList)
    {
      // Unlike the other two commands' 3D paths, the table is checked before the symbol, matching
      // the point and rectangle paths here.
      if (m_formParamTable.GetRecordCount() == 0)
      {
        MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
        return Result.Succeeded;
      }
      if (m_familySymbol == null)
      {
        MessageBox.Show("标记族为空!");
        return Result.Succeeded;
      }
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, (s, l) => TGsGlobal.States.GraphGroup.FormWallLoadFromStr(s, l, 1));
      if (m_pFemLoad == null)
        return Result.Succeeded;
      // The load parsed from the current table entry is applied.
      TGsGlobal.States.GraphGroup.AddWallLoadForElement(eList, m_pFemLoad, m_familySymbol);
      return Result.Succeeded;
    }
  }
}
