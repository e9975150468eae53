/*
 * A load-placement command for structural columns on top of TSelectPointElement. BeforeSelect
 * opens the column load table and its load form, fetches the column tag symbol, adds load shared
 * parameters, shows column tags and commits. Point, rectangle and 3D pick paths each check the
 * table and symbol, parse the current table entry through FormColumnLoadFromStr and apply it with
 * a tag of index 1. AfterSelect disposes the forms, hides the tags and deletes model lines, so the
 * forms exist only between BeforeSelect and AfterSelect.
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
  class TEleColLoad : TSelectPointElement
  {
    /// <summary>
    /// Static, so the tag family symbol looked up once is reused by every later run of this command
    /// on the same document; it is looked up again when it is null or of another document.
    /// </summary>
    public static FamilySymbol m_familySymbol = null;
    /// <summary>
    /// Static; each new instance resets it to a concentrated force with m_fF 10.0 and m_fL 3.0 in
    /// load case 1, coordinate code 6, and every pick path replaces it with the parsed table load.
    /// </summary>
    public static CFemLoad m_pFemLoad = null;
    //非模态对话框操作相关
    private FormParamLoad m_formParam = null;
    /// <summary>
    /// Built in BeforeSelect and disposed in AfterSelect; every pick path reads it unguarded, so
    /// BeforeSelect must come first.
    /// </summary>
    private FormParamTable m_formParamTable = null;

    //构造函数
    public TEleColLoad()
    {
      m_sCommandName = "柱荷载";
      m_sPrompts.Add("点选要布置荷载的柱[按ESC键退出]");
      m_sPrompts.Add("窗选要布置荷载的柱[按ESC键退出]");
      m_sPrompts.Add("交选要布置荷载的柱[按ESC键退出]");
      m_bAllWindow = true;
      m_bReadAxis = false;
      m_bReadWall = false;
      m_bReadCol = true;
      m_bReadBeam = false;
      m_bReadSlab = false;
      //固定荷载
      m_pFemLoad = new CFemConForce();
      m_pFemLoad.m_oCaseNo = 1;	//恒载
      m_pFemLoad.m_chCoord = 6; //总体坐标系X向
      ((CFemConForce)m_pFemLoad).m_fF = 10.0f;
      ((CFemConForce)m_pFemLoad).m_fL = 3.0f;
    }

    //析构函数
    ~TEleColLoad()
    {
      // The finalizer runs on the finalizer thread, not the UI thread, so the forms are closed
      // on the thread that created them.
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
        m_formParamTable = new FormParamTable(EParameterTableType.ColumnLoad, "柱荷载表",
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

      // Any exception while fetching the symbol, adding parameters or showing tags returns
      // Result.Failed with its text in message, before the commit below.
      try
      {
        // Looked up when null or when it does not belong to the active document.
        if (!TGsGlobal.IsValidIn(m_familySymbol, commandData.Application.ActiveUIDocument.Document))
          m_familySymbol = TGsGlobal.States.GraphGroup.GetLoadFamilySymbol(BuiltInCategory.OST_StructuralColumnTags);
        TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_StructuralColumnTags);
        TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralColumnTags, 1);
      }
      catch (Exception ex)
      {
        message = ex.Message;
        return Result.Failed;
      }
      // Naming and committing keeps the shared-parameter and tag changes; a fresh transaction is
      // then started for the picks, and the step is skipped when none is held.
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
      // The tag type switch, display and named commit run only when AddAllColLoadTag returns true
      // for uplevel.
      if (TGsGlobal.States.GraphGroup.AddAllColLoadTag(uplevel))
      {
        // Only the eighth flag is true here, where the wall commands set the sixth.
        TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, false, true, null);
        TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralColumnTags, 1);
        if (TGsGlobal.States.m_ptransAction != null)
        {
          TGsGlobal.States.m_ptransAction.SetName("增加柱荷载标记");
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
      // Disposing and nulling the forms makes the next BeforeSelect create new ones; tags are
      // hidden with index 1, as shown, and DelModelLine gets 11 where the wall commands pass 12.
      m_formParamTable.Dispose();
      m_formParamTable = null;
      m_formParam.Dispose();
      m_formParam = null;
      TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralColumnTags, 1, null);
      TGsGlobal.States.GraphGroup.DelModelLine(11);
      return Result.Succeeded;
    }
    protected override Result AfterSelect()
    {
      TGsGlobal.States.GraphGroup.ChangeTagType(false, false, false, false, false, false, false, true, null);
      return Result.Succeeded;
    }
    protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
    {
      Result rlt = Result.Succeeded;
      // With no table records or no symbol a message is shown and Succeeded returned, so the pick
      // is skipped rather than the command failing.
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
      // A null parse result means there is no load to place and the pick is dropped.
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormColumnLoadFromStr);
      if (m_pFemLoad == null)
        return Result.Succeeded;

      //布置柱荷载
      TLinkedListNode<TGraph> on;
      // Unlike the wall commands, any column that OnColumn returns gets the load, with no
      // type-name test.
      if ((on = TGsGlobal.States.GraphGroup.OnColumn(x, y, uplevel)) != null)
      {
        on.Value.FormFemLoadFromShareParam();
        on.Value.AddLoad(m_pFemLoad);
        //添加标记
        TLinkedList<Autodesk.Revit.DB.IndependentTag> arrTag = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_StructuralColumnTags, 1);
        // A new tag is made only when none of the column tags with index 1 belongs to this
        // element, so a second pick on the same column creates no second tag.
        if (TGsGlobal.States.GraphGroup.GetTagForGraph(arrTag, on.Value.m_ele, null) == null)
        {
          Autodesk.Revit.DB.IndependentTag tag = on.Value.AddLoadTag(m_familySymbol, 1);
          if (tag != null)
            arrTag.AddLast(tag);
        }
        // The tag list is used only for this lookup and is cleared afterwards.
        if (arrTag != null)
        {
          arrTag.Clear();
          arrTag = null;
        }
      }
      return rlt;
    }


    /// <summary>
    /// bRectCross picks window or crossing mode; RectModColLoad finds the columns, loads and tags
    /// them.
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
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormColumnLoadFromStr);
      if (m_pFemLoad == null)
        return Result.Succeeded;

      //组合修改
      TGsGlobal.States.GraphGroup.RectModColLoad(x1, y1, x2, y2, bRectCross, uplevel,
          m_pFemLoad, m_familySymbol);

      return rlt;
    }
    public override void SetSelFilter()
    {
      m_selFilter = new TColSelectionFilter();
    }
    //3D捕捉块后处理选出项进行构件的布置
    protected override Result ProcessFor3D(IList<Element> eList)
    {
      // Here the symbol is tested before the table, so with both missing only the symbol message
      // appears.
      if (m_familySymbol == null)
      {
        MessageBox.Show("标记族为空!");
        return Result.Succeeded;
      }
      // Like the pick paths, this path checks the table and parses its current load.
      if (m_formParamTable.GetRecordCount() == 0)
      {
        MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
        return Result.Succeeded;
      }
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormColumnLoadFromStr);
      if (m_pFemLoad == null)
        return Result.Succeeded;
      // The whole 3D selection is handed to AddColLoadForElement with the parsed load and symbol.
      TGsGlobal.States.GraphGroup.AddColLoadForElement(eList, m_pFemLoad, m_familySymbol);
      return Result.Succeeded;
    }
  }
}
