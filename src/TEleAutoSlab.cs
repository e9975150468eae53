/*
 * Lays cast-in-place slabs in Revit as an interactive command built on TSelectPointElement. The
 * section table form and slab parameter form are created in BeforeSelect(commandData) and disposed
 * in AfterSelect(commandData). SingleProcess, RectProcess and DoAJobInDlg all read the table's
 * current floor type into m_floorType, so they only work between those two calls. Every
 * slab-forming path runs the same sequence on the shared TGsGlobal.States.GraphGroup: link walls
 * and beams to columns, break members against columns, walls and beams, call
 * FormWallAndBeamLinkTN, form edges along beams then walls, and finish with DelAllTN. The static
 * height settings feed each edge-forming call, and the open transaction is committed and restarted
 * through TGsGlobal.States.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;

using CyriLin;
using GsNetTools;

using GsNetObjects;

namespace PrivoNia
{
    /// <summary>
    /// In manual transaction mode Revit opens no transaction for the command. The code works
    /// through TGsGlobal.States.m_ptransAction instead, committing and restarting it in
    /// BeforeSelect(Level, Level) and DoAJobInDlg.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]

    class TEleAutoSlab : TSelectPointElement
    {
        /// <summary>
        /// Static, so the setting is shared by all instances and kept between runs of the command.
        /// It is passed, together with m_fHeigh, to every AutoFormEdgeForBeam and
        /// AutoFormEdgeForWall call in this class.
        /// </summary>
        public static bool m_bAutoHeighAsBeamWall = true;//是否自动以梁、墙最大面为用户标高
        /// <summary>
        /// Slab height in user units, static like the flag above. The edge-forming calls receive it
        /// as is, while SingleProcess converts it with UserToDevice before writing it to an
        /// existing floor.
        /// </summary>
        public static float m_fHeigh = 0;

        /// <summary>
        /// Set from the table's current row each time SingleProcess, RectProcess or DoAJobInDlg
        /// passes its checks, and read by DoARealJob. It therefore holds the type from the last run
        /// that passed those checks.
        /// </summary>
        Autodesk.Revit.DB.FloorType m_floorType = null;
        FormParamSlab m_formParam = null;
        FormParamTable m_formParamTable = null;
        /// <summary>
        /// Exists only while DoARealJob runs: it is created at the start and set to null after
        /// Finish. A non-null bar outside that method means the job stopped before Finish.
        /// </summary>
        protected GsProgressBar m_progressBar = null;

        /// <summary>
        /// Sets the command name and the prompts for point, window and crossing selection. It turns
        /// on the read flags for walls, columns, beams and slabs and turns off the one for axes.
        /// </summary>
        public TEleAutoSlab()
        {
            m_sCommandName = "布现浇板";
            m_sPrompts.Add("点选要布置现浇板的开间[按ESC键退出]");
            m_sPrompts.Add("窗选要布置现浇板的开间[按ESC键退出]");
            m_sPrompts.Add("交选要布置现浇板的开间[按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = true;
        }
        /// <summary>
        /// A finalizer runs on the garbage collector's finalizer thread, so the forms are closed
        /// through CloseOnUiThread rather than directly. A leftover progress bar is aborted only
        /// when it is still running.
        /// </summary>
        ~TEleAutoSlab()
        {
            if (null != m_formParamTable)
            {
                TGsGlobal.CloseOnUiThread(m_formParamTable);
                m_formParamTable = null;
            }
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
            if (null != m_progressBar)
            {
                if (m_progressBar.IsRun())
                {
                    m_progressBar.AbortCommand();
                    m_progressBar = null;
                }
            }
        }
        /// <summary>
        /// Each form is built once and reused on later calls, and shown again if it was hidden. The
        /// parameter form receives the table form, so the table has to exist first, which this
        /// order ensures.
        /// </summary>
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (null == m_formParamTable)
            {
                string sFileName = "";
                string sTitle = TGsGlobal.Application.FamilyLibDir;
                m_formParamTable = new FormParamTable(EParameterTableType.Slab, "板截面尺寸表", sFileName, sTitle, null);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParamTable.Visible)
            {
                m_formParamTable.Visible = true;
            }
            if (null == m_formParam)
            {
                m_formParam = new FormParamSlab(m_formParamTable);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }

            // Showing the forms can move keyboard focus into them, so focus is handed back to the
            // MDI client window.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);//将修改过的文件所在窗体设置焦点

            // Shared parameters are added before any slab is formed: design, concrete and steel
            // material, and load parameters for floor tags. After that, the size family symbol for
            // floor tags is fetched.
            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            TGsGlobal.States.GraphGroup.AddMatShareParams((int)EMaterialType.Concrete);
            TGsGlobal.States.GraphGroup.AddMatShareParams((int)EMaterialType.Steel);
            TGsGlobal.States.GraphGroup.AddLoadShareParams(BuiltInCategory.OST_FloorTags);
            TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_FloorTags);

            return Result.Succeeded;
        }

        /// <summary>
        /// Acts only when uplevel is the level of the active view. If FormSlabSizeTag returns true,
        /// the open transaction is committed under its own name and a new one is started under the
        /// command name. The tags therefore become a separate undo step from the slabs that follow.
        /// </summary>
        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            if(uplevel.Id == TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel.Id)
            {
                if(TGsGlobal.States.GraphGroup.FormSlabSizeTag(uplevel))//板截面尺寸点
                {
                    if (null != TGsGlobal.States.m_ptransAction)
                    {
                        TGsGlobal.States.m_ptransAction.SetName("增加板截面名称标记");
                        TGsGlobal.States.m_ptransAction.Commit();
                        TGsGlobal.States.Start(m_sCommandName, false);
                    }
                }
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// Hides, disposes and nulls both forms, so the next BeforeSelect(commandData) builds new
        /// ones. It then deletes floor tags of the cast-in-situ break-floor style.
        /// </summary>
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParamTable.Visible)
            {
                m_formParamTable.Visible = false;
            }
            if (m_formParam.Visible)
            {
                m_formParam.Visible = false;
            }
            m_formParamTable.Dispose();
            m_formParamTable = null;
            m_formParam.Dispose();
            m_formParam = null;

            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_FloorTags, (int)((int)EFloorStyle.GS_FloorStyle_BreakFloor_CastInSituFloor));
            return Result.Succeeded;
        }

        /// <summary>
        /// Switches tag types with ChangeTagType, then hides the true, virtual and flat-side level
        /// tags on structural framing and the three matching grid styles on wall tags.
        /// AfterSelect() has the same body, so keep the two in step.
        /// </summary>
        protected override Result AfterDoRealJob()//所有开间自动布现浇板
        {
            TGsGlobal.States.GraphGroup.ChangeTagType(true, true,
                false, false, true, true,
                false, false, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, (int)ELevelStyle.GS_LevelStyle_StrucTrueLevel, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, (int)ELevelStyle.GS_LevelStyle_StrucVirtualLevel, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, (int)ELevelStyle.GS_LevelStyle_StrucFlatSideLevel, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, (int)EGridStyle.GS_GridStyle_StrucTrueGrid, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, (int)EGridStyle.GS_GridStyle_StrucVirtualGrid, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, (int)EGridStyle.GS_GridStyle_StrucFlatSideGrid, null);

            return Result.Succeeded;
        }

        /// <summary>
        /// Body is identical to AfterDoRealJob.
        /// </summary>
        protected override Result AfterSelect() //布现浇板时关闭部分辅助设计点的显示
        {
            TGsGlobal.States.GraphGroup.ChangeTagType(true, true,
                false, false, true, true,
                false, false, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, (int)ELevelStyle.GS_LevelStyle_StrucTrueLevel, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, (int)ELevelStyle.GS_LevelStyle_StrucVirtualLevel, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, (int)ELevelStyle.GS_LevelStyle_StrucFlatSideLevel, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, (int)EGridStyle.GS_GridStyle_StrucTrueGrid, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, (int)EGridStyle.GS_GridStyle_StrucVirtualGrid, null);
            TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, (int)EGridStyle.GS_GridStyle_StrucFlatSideGrid, null);

            return Result.Succeeded;
        }
        /// <summary>
        /// Guards run in the same order as in SingleProcess (plan view, non-empty table, selected
        /// floor type); outside a plan view the method leaves silently. After DoAJob, the open
        /// transaction is committed under a fixed name and a new one is started under the old name.
        /// This makes the layout its own undo step while the command keeps a transaction open.
        /// </summary>
        public void DoAJobInDlg()//所有开间自动布现浇板
        {
            //在位显示对话框情况下，调用自动布置按钮。
            if (!TElement.IsPlanView())
            {
                return;
            }
            if (0 == m_formParamTable.GetRecordCount())
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return;
            }
            // DoARealJob reads m_floorType rather than the table, so the field is filled here
            // before DoAJob.
            m_floorType = m_formParamTable.GetCurFloorType();
            if (null == m_floorType)
            {
                MessageBox.Show("没有选中截面!");
                return;
            }
            ExternalCommandData commandData = TGsGlobal.States.GraphGroup.m_commandData;
            string sMessage = "";
            ElementSet elementSet = null;
            DoAJob(commandData, ref sMessage, elementSet);
            if (null != TGsGlobal.States.m_ptransAction)
            {
                String acName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("所有开间自动布板");
                TGsGlobal.States.m_ptransAction.Commit();//提交这个事务
                // If the restart does not return Started, m_ptransAction is set to null so that
                // later null checks skip it.
                if (TransactionStatus.Started != TGsGlobal.States.Start(acName, false))//新建一个事务
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }
        }
        /// <summary>
        /// Plan views go to DoForPM and all other views go to DoFor3D. rst starts as Failed, but
        /// both branches overwrite it.
        /// </summary>
        public override Result Do(ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            //当前视图是平面视图时执行DoForPM()，否则执行DoFor3D()

            Result rst = Result.Failed;
            if (TElement.IsPlanView())
            {
                rst = DoForPM(commandData, ref message, elements);
            }
            else
            {
                rst = DoFor3D(commandData, ref message, elements);
            }
            return rst;
        }
        /// <summary>
        /// Rebuilds the slabs of uplevel. Existing slabs on that level are deleted first; then
        /// members are broken and linked, and slabs are formed along beams and then walls.
        /// </summary>
        protected override void DoARealJob(Level downlevel,
            Level uplevel)
        {//以楼板所在位置将墙、梁、柱切割断开，连成一整块区域，围拢成板
            IntPtr HANDLE=RenveVelApplication.GetRevitMainHandle();
            m_progressBar = new GsProgressBar(HANDLE, "开始生成板...", false);
            m_progressBar.Start();

            // Progress is split into FACTOR = 5 equal steps, so iPos = 100 / 5 = 20. The four
            // stages report 20, 40, 60 and 80, and the final message sets 100. The clamps cap
            // iAllPos at 100 if more stages are added than FACTOR allows.
            const int FACTOR = 4 + 1;
            int iPos = FACTOR != 0 ? 100 / FACTOR : 100;
            if (iPos < 1) iPos = 1;
            int iAllPos = 0;

            if ((iAllPos += iPos) > 100) iAllPos = 100;
            String msg = String.Format("删除已有板---{0}...", uplevel.Name);
            m_progressBar.SetProgress(msg, iAllPos);
            TGsGlobal.States.GraphGroup.DeleteAllSlab(uplevel);

            if ((iAllPos += iPos) > 100) iAllPos = 100;
            msg = String.Format("墙梁柱互相打断形成连接关系---{0}...", uplevel.Name);
            m_progressBar.SetProgress(msg, iAllPos); 
            // Every break and link call here gets null as its second argument, where RectProcess
            // passes its two corner points.
            TGsGlobal.States.GraphGroup.FormWallAndBeamLinkCol(uplevel, null);
            TGsGlobal.States.GraphGroup.BreakWallAndBeamForAllColumn(uplevel, null);
            TGsGlobal.States.GraphGroup.BreakWallAndBeamForAllWall(uplevel, null);
            TGsGlobal.States.GraphGroup.BreakBeamAndBeamForAllBeam(uplevel, null);
            
            TGsGlobal.States.GraphGroup.FormWallAndBeamLinkTN(uplevel, null);
            // No target points are passed here, whereas SingleProcess passes the picked point and
            // RectProcess the two corners. Only EClosedMode.Uplevel is given as the closing mode.
            TLinkedList<TCoord3D> pPoints = null; //整个底层布置
            if ((iAllPos += iPos) > 100) iAllPos = 100;
            msg = String.Format("沿梁围成板---{0}...", uplevel.Name);
            m_progressBar.SetProgress(msg, iAllPos);
            // Slabs are formed along beams before walls. Both calls get the same floor type,
            // closing mode, points and height settings.
            TGsGlobal.States.GraphGroup.AutoFormEdgeForBeam(m_floorType, uplevel, (sbyte)EClosedMode.Uplevel, pPoints, m_bAutoHeighAsBeamWall, m_fHeigh);


            if ((iAllPos += iPos) > 100) iAllPos = 100;
            msg = String.Format("沿墙围成板---{0}...", uplevel.Name);
            m_progressBar.SetProgress(msg, iAllPos); 
            TGsGlobal.States.GraphGroup.AutoFormEdgeForWall(m_floorType, uplevel, (sbyte)EClosedMode.Uplevel, pPoints, m_bAutoHeighAsBeamWall, m_fHeigh);

            m_progressBar.SetProgress("生成完成，正在进行本层最后的扫尾工作...", 100);
            // DelAllTN follows both edge-forming calls, pairing with the earlier
            // FormWallAndBeamLinkTN call. Size tags are redrawn only when uplevel is the level
            // shown in the active view.
            TGsGlobal.States.GraphGroup.DelAllTN();
            if (uplevel.Id == TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel.Id)
            {
                TGsGlobal.States.GraphGroup.FormSlabSizeTag(uplevel);//板截面尺寸点
            }
            // The bar is cleared after Finish so the finalizer does not abort a finished bar.
            m_progressBar.Finish();
            m_progressBar = null;
        }
        /// <summary>
        /// A point on an existing slab changes that slab in place instead of forming a new one. An
        /// empty table or no selected type shows a message but still returns Succeeded rather than
        /// Failed.
        /// </summary>
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {//点选布现浇板，参数x,y是用户坐标
            Result rrt = Result.Succeeded;

            if (0 == m_formParamTable.GetRecordCount())
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;
            }
            m_floorType = m_formParamTable.GetCurFloorType();
            if (null == m_floorType)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;
            }

            TLinkedListNode<TGraph> pNode = null;
            pNode = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel);
             if (null != pNode)//点在楼板上
            {//修改已有现浇板的截面和标高
                Floor pSlabNew = null;
                    // The node's m_ele is cast straight to Floor, so OnSlab must return nodes
                    // whose element is a Floor; any other element type throws InvalidCastException
                    // here.
                    pSlabNew = (Floor)pNode.Value.m_ele;

                if (null != pSlabNew)
                {
                    pSlabNew.FloorType = m_floorType;
                    if (null != pSlabNew)
                    {
                        Autodesk.Revit.DB.Parameter para = pSlabNew.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM);
                        if (null != para)
                        {
                            double temp = 0;
                            // m_fHeigh is converted from user to device units before being written
                            // as the height offset from the level. Results with a magnitude below
                            // 0.001 are written as exactly 0; for example, a converted 0.0004 is
                            // stored as 0.
                            TGsGlobal.States.GraphGroup.UserToDevice(m_fHeigh, ref temp);
                            if (Math.Abs(temp) < 0.001f)
                            {
                                temp = 0;
                            }
                            para.Set(temp);
                        }
                    }
                }

            }
             else//点未在楼板上
             {
                 // Not on a slab: the same break-and-link sequence as DoARealJob runs with a null
                 // point list. The picked point is then passed as a one-element list to both
                 // edge-forming calls, with the Downlevel, Currlevel and Uplevel flags combined by
                 // bitwise OR.
                 TGsGlobal.States.GraphGroup.FormWallAndBeamLinkCol(uplevel, null);
                TGsGlobal.States.GraphGroup.BreakWallAndBeamForAllColumn(uplevel, null);
                TGsGlobal.States.GraphGroup.BreakWallAndBeamForAllWall(uplevel, null);
                TGsGlobal.States.GraphGroup.BreakBeamAndBeamForAllBeam(uplevel, null);

                 TGsGlobal.States.GraphGroup.FormWallAndBeamLinkTN(uplevel, null);
                 TLinkedList<TCoord3D> pPoints = new TLinkedList<TCoord3D>();
                 TCoord3D coord = new TCoord3D();
                 coord.x = x;
                 coord.y = y;
                 pPoints.AddLast(coord);

                 TGsGlobal.States.GraphGroup.AutoFormEdgeForBeam(m_floorType, uplevel,
                     (sbyte)EClosedMode.Downlevel | (sbyte)EClosedMode.Currlevel | (sbyte)EClosedMode.Uplevel,
                     pPoints, m_bAutoHeighAsBeamWall, m_fHeigh); //点集为目标区域
                 TGsGlobal.States.GraphGroup.AutoFormEdgeForWall(m_floorType, uplevel,
                     (sbyte)EClosedMode.Downlevel | (sbyte)EClosedMode.Currlevel | (sbyte)EClosedMode.Uplevel,
                     pPoints, m_bAutoHeighAsBeamWall, m_fHeigh);
                 TGsGlobal.States.GraphGroup.DelAllTN();

             }
            return rrt;
        }
        /// <summary>
        /// Existing slabs in the rectangle first get the current type and height through
        /// RectModSlab. The break, link and edge-forming sequence then runs with the two corner
        /// points passed to every call. Window selection passes 2 and crossing selection passes 4
        /// as the closing-mode argument, where the other paths pass EClosedMode flags.
        /// </summary>
        protected override Result RectProcess(float x1, float y1, float x2, float y2,Level downlevel, Level uplevel, bool bRectCross)
        {//窗选修改板的类型和标高，参数x,y是用户坐标
            Result rrt = Result.Succeeded;

            if (0 == m_formParamTable.GetRecordCount())
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;
            }
            m_floorType = m_formParamTable.GetCurFloorType();
            if (null == m_floorType)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;
            }

            TGsGlobal.States.GraphGroup.RectModSlab(x1, y1, x2, y2, bRectCross, uplevel, m_floorType, m_fHeigh);

            TLinkedList<TCoord3D> pPoints = new TLinkedList<TCoord3D>();
            TCoord3D coord = new TCoord3D();
            coord.x = x1;
            coord.y = y1;
            pPoints.AddLast(coord);
            coord.x = x2;
            coord.y = y2;
            pPoints.AddLast(coord);
            TGsGlobal.States.GraphGroup.FormWallAndBeamLinkCol(uplevel, pPoints);
            TGsGlobal.States.GraphGroup.BreakWallAndBeamForAllColumn(uplevel, pPoints);
            TGsGlobal.States.GraphGroup.BreakWallAndBeamForAllWall(uplevel, pPoints);
            TGsGlobal.States.GraphGroup.BreakBeamAndBeamForAllBeam(uplevel, pPoints);
            TGsGlobal.States.GraphGroup.FormWallAndBeamLinkTN(uplevel, pPoints);
            sbyte disableControlLevel = 2;
            if (bRectCross)
            {
                disableControlLevel = 4;
            }
            TGsGlobal.States.GraphGroup.AutoFormEdgeForBeam(m_floorType, uplevel,
                disableControlLevel,
                pPoints, m_bAutoHeighAsBeamWall, m_fHeigh);
            TGsGlobal.States.GraphGroup.AutoFormEdgeForWall(m_floorType, uplevel,
                disableControlLevel,
                pPoints, m_bAutoHeighAsBeamWall, m_fHeigh);//点集为目标区域
            TGsGlobal.States.GraphGroup.DelAllTN();


            return rrt;
        }


        /// <summary>
        /// Picks are filtered with TSlabSelectionFilter.
        /// </summary>
        public override void SetSelFilter()
        {
            m_selFilter = new TSlabSelectionFilter();
        }

    }
}
