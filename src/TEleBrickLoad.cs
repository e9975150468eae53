/*
 * A load-placement command for brick walls on top of TSelectPointElement. BeforeSelect opens two
 * modeless forms, a load table and a load form bound to it, then fetches the wall tag family
 * symbol, adds load shared parameters, shows wall tags and commits. Each pick path (point,
 * rectangle, 3D element list) checks the table and symbol, parses the table's current entry into
 * m_pFemLoad through FormBrickLoadFromStr and applies it with a tag. AfterSelect disposes both
 * forms and hides the tags, so BeforeSelect must run before any pick path.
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

  class TEleBrickLoad : TSelectPointElement
  {
    /// <summary>
    /// Static, so the tag symbol is shared with later runs and looked up again while null or from another document.
    /// </summary>
    public static FamilySymbol m_familySymbol = null;
    /// <summary>
    /// Static, so each new instance resets it in the constructor to a uniform force of 3.0 in load
    /// case 1, coordinate code 6; every pick path then overwrites it with the load parsed from the
    /// table.
    /// </summary>
    public static CFemLoad m_pFemLoad = null;
    //非模态对话框操作相关
    private FormParamLoad m_formParam = null;
    /// <summary>
    /// Both forms live from BeforeSelect to AfterSelect; the pick paths call GetRecordCount on the
    /// table without a null check, so they rely on BeforeSelect having run.
    /// </summary>
    private FormParamTable m_formParamTable = null;

    //构造函数
    public TEleBrickLoad()
    {
      m_sCommandName = "砖墙荷载";
      m_sPrompts.Add("点选要布置荷载的砖墙[按ESC键退出]");
      m_sPrompts.Add("窗选要布置荷载的砖墙[按ESC键退出]");
      m_sPrompts.Add("交选要布置荷载的砖墙[按ESC键退出]");
      m_bAllWindow = true;
      m_bReadAxis = false;
      m_bReadWall = true;
      m_bReadCol = false;
      m_bReadBeam = false;
      m_bReadSlab = false;
      m_pFemLoad = new CFemUniForce();
      m_pFemLoad.m_oCaseNo = 1;	//恒载
      m_pFemLoad.m_chCoord = 6; //总体坐标系X向
      ((CFemUniForce)m_pFemLoad).m_fF = 3.0f;
    }

    //析构函数
    ~TEleBrickLoad()
    {
      // Forms still open at finalization are closed through CloseOnUiThread, since a finalizer
      // does not run on the thread that owns them.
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
        m_formParamTable = new FormParamTable(EParameterTableType.BrickLoad, "砖墙荷载表",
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

      // A failure while fetching the symbol, adding the shared parameters or showing tags ends the
      // command with Result.Failed and the exception text in message, before anything is
      // committed.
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
      // The open transaction is named and committed so the shared-parameter and tag changes are
      // kept, then a new one is started under the command name for the picks; skipped when no
      // transaction is held.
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
      // Switching the tag type, showing tags and a separately named commit happen only when
      // AddAllWallLoadTag returns true for uplevel.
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
      // Forms are hidden, disposed and nulled so the next BeforeSelect builds fresh ones; tags are
      // hidden with the same index 2 used to show them.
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
      // An empty table or a missing symbol shows a message and returns Succeeded rather than
      // Failed, so the pick is simply skipped.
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
      // A null parse result means nothing to place, and the pick is ignored.
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormBrickLoadFromStr);
      if (m_pFemLoad == null)
        return Result.Succeeded;

      //布置砖墙荷载 
      TLinkedListNode<TGraph> on;
      if ((on = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel, null)) != null)
      {
        TLinkedListNode<TGraph> on_Item = on as TLinkedListNode<TGraph>;
        // Only walls whose type name contains the brick-wall literal get the load; TEleWallLoad
        // tests the same literal negated, so each wall falls to exactly one of the two commands.
        if (on_Item != null && ((Autodesk.Revit.DB.Wall)on_Item.Value.m_ele).WallType.Name.Contains("砖墙"))
        {
          on_Item.Value.FormFemLoadFromShareParam();
          on_Item.Value.AddLoad(m_pFemLoad);
          //添加标记
          TLinkedList<Autodesk.Revit.DB.IndependentTag> arrTag = TGsGlobal.States.GraphGroup.GetAllTag(BuiltInCategory.OST_WallTags, 2);
          // A tag is created only when GetTagForGraph finds none for this element among the wall
          // tags of index 2, so a second pick on a tagged wall adds no tag.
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
    /// bRectCross chooses window or crossing selection; finding the walls in the rectangle, loading
    /// and tagging them are left to RectModBrickLoad.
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
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormBrickLoadFromStr);
      if (m_pFemLoad == null)
        return Result.Succeeded;

      //组合修改
      TGsGlobal.States.GraphGroup.RectModBrickLoad(x1, y1, x2, y2, bRectCross, uplevel,
          m_pFemLoad, m_familySymbol);

      return rlt;
    }

    public override void SetSelFilter()
    {
      m_selFilter = new TBrickSelectionFilter();
    }
    //3D捕捉块后处理选出项进行构件的布置
    protected override Result ProcessFor3D(IList<Element> eList)
    {
      // The symbol is checked before the table here, the reverse of the other paths, so with both
      // missing only the symbol message shows.
      if (m_familySymbol == null)
      {
        MessageBox.Show("标记族为空!");
        return Result.Succeeded;
      }
      if (m_formParamTable.GetRecordCount() == 0)
      {
        MessageBox.Show("当前荷载表中没有荷载，请先增加荷载!");
        return Result.Succeeded;
      }
      m_pFemLoad = TGsGlobal.ReadTableLoad(m_formParamTable, TGsGlobal.States.GraphGroup.FormBrickLoadFromStr);
      if (m_pFemLoad == null)
        return Result.Succeeded;
      TGsGlobal.States.GraphGroup.AddBrickLoadForElement(eList, m_pFemLoad, m_familySymbol);
      return Result.Succeeded;
    }
  }
}
