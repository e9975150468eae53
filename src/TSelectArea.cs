/*
 * Defines four Revit commands built on TSelectPointElement. Three of them replace the type of
 * columns, walls or floors with the type currently chosen in a section-size table window, and the
 * fourth adjusts wall lengths against crossing beams. Each section command opens a table form and
 * a modify form in BeforeSelect, passing the table to the modify form. It re-reads the chosen type
 * from the table on every point pick, rectangle pick or 3D element list, and hands the change to
 * TGsGlobal.States.GraphGroup. AfterSelect disposes both forms and deletes the tags of that
 * category, and the finalizers close any forms still alive on the UI thread.
 */
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using PrivoNiaTools;

namespace PrivoNia
{
    /// <summary>
    /// Column section command: only columns are read, and the filter set in SetSelFilter limits 3D
    /// picking to columns.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    // 定义带有几乎5个3D通用点选命令的类
    class TEleModCol : TSelectPointElement
    {
        /// <summary>
        /// Modify dialog created in BeforeSelect with the table below as its source, and disposed
        /// in AfterSelect.
        /// </summary>
        private FormParamModify m_formParam = null;
        /// <summary>
        /// Section-size table window whose current record supplies the symbol on every pick; null
        /// outside a BeforeSelect/AfterSelect pair.
        /// </summary>
        private FormParamTable m_formParamTable = null;
        /// <summary>
        /// Public and static, so the symbol last chosen by any column command stays readable from
        /// elsewhere until the next pick overwrites it.
        /// </summary>
        public static FamilySymbol m_familySymbol = null;
        public TEleModCol()
        {
            // The command name is set first, then the three prompt texts in point, window and
            // crossing order.
            m_sCommandName = "改柱截面";
            m_sPrompts.Add("点选要改截面的柱[按ESC键退出]");
            m_sPrompts.Add("窗选要改截面的柱[按ESC键退出]");
            m_sPrompts.Add("交选要改截面的柱[按ESC键退出]");

            m_bAllWindow = true;
            //--------------------------------------------------------
            // 轴网不选，墙，梁，板，柱，选
            m_bReadAxis = false;
            m_bReadWall = false;
            // Of the five read flags only the column flag is true, so walls, beams, slabs and axes
            // are not read for this command.
            m_bReadCol = true;
            m_bReadBeam = false;
            m_bReadSlab = false;
            //--------------------------------------------------------
        }
        /// <summary>
        /// The finalizer runs off the UI thread, so forms are closed through CloseOnUiThread. It
        /// does anything only if AfterSelect did not already dispose and null the fields.
        /// </summary>
        ~TEleModCol()
        {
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
        // 选择之前做的事情
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //判断截面尺寸表是否存在
            if (m_formParamTable == null)
            {
                // The table is opened on the rectangular concrete column family file under the
                // family library, and mPath is that file's own folder.
                string mFam = TGsGlobal.Application.FamilyLibDir + "\\柱\\混凝土\\GS-矩形柱-混凝土.rfa";
                string mPath = System.IO.Path.GetDirectoryName(mFam);
                // The table is created only once per command instance. It is shown modeless with
                // Revit's MDI client window as owner, so it stays over the view while picking.
                m_formParamTable = new FormParamTable(
                    EParameterTableType.Column, "柱截面尺寸表", mFam, mPath);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }

            // If the table already exists but was hidden, it is made visible again rather than
            // rebuilt.
            if (!m_formParamTable.Visible) m_formParamTable.Visible = true;

            //判断参数修改窗口是否存在
            if (m_formParam == null)
            {
                // The modify form is built after the table because it takes the table as its
                // argument.
                m_formParam = new FormParamModify(m_formParamTable, 
                    FormParamModify.TParamModifyType.eColumn);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible) m_formParam.Visible = true;

            // Focus goes back to the MDI client so the next clicks reach the Revit view, not the
            // forms just shown.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Result.Succeeded;
        }

        // 选择之后做的事情
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            //删除截面尺寸表
            if (m_formParamTable != null)
            {
                // Each form is hidden, disposed and nulled. The next BeforeSelect then builds
                // fresh forms, and the finalizer finds nothing to close.
                if (m_formParamTable.Visible) m_formParamTable.Visible = false;
                m_formParamTable.Dispose();
                m_formParamTable = null;
            }
            //删除参数修改对话框
            if (m_formParam != null)
            {
                if (m_formParam.Visible) m_formParam.Visible = false;
                m_formParam.Dispose();
                m_formParam = null;
            }
            //删除作为标记的文本
             TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_StructuralColumnTags,TParamCol.m_Type);

             return Result.Succeeded;
        }

        // 选择后进行的单一处理
        protected override Result SingleProcess(
            float x, float y, Level downlevel, Level uplevel)
        {
            // downlevel is not used: the hit test and the change both work on uplevel.
            Result mRe = Result.Succeeded;

            // With an empty table the pick is skipped with a message, and Succeeded is still
            // returned, so the command keeps running.
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            // The symbol is read afresh on each pick, so choosing another record between clicks
            // changes what the next click applies.
            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Result.Succeeded;            
            }
            // An inactive symbol is activated before it is assigned, so Revit can use it for
            // instances.
            if (!m_familySymbol.IsActive) m_familySymbol.Activate();

            // 判断是否有该柱
            TLinkedListNode<TGraph> pnode;
            // OnColumn returns the graph node under (x, y) on the upper level, or null when
            // nothing is hit, and then nothing changes.
            if ((pnode = TGsGlobal.States.GraphGroup.OnColumn(x,y,uplevel)) != null)
            {
                // m_ele of the found node holds the Revit element. Replacing its Symbol swaps the
                // column to the chosen section family type.
                FamilyInstance mInstance = (FamilyInstance)pnode.Value.m_ele;
                if (mInstance!=null)
                    mInstance.Symbol = m_familySymbol;

            }
            return mRe;
        }

        // 选择后进行的矩形处理
        protected override Result RectProcess(
            float x1, float y1, float x2, float y2,
            Level downlevel, Level uplevel, bool bRectCross)
        {
            // This method has the same guards as SingleProcess, but the hit test and change for
            // every column in the rectangle are done by RectModCol.
            Result mRe = Result.Succeeded;

            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Result.Succeeded;            
            }
            if (!m_familySymbol.IsActive) m_familySymbol.Activate();

            // bRectCross selects crossing versus window selection, and uplevel is the level
            // searched.
            TGsGlobal.States.GraphGroup.RectModCol(x1, y1, x2, y2, bRectCross,
                uplevel, m_familySymbol);

            return mRe;
        }

        // 设置选择过滤器
        public override void SetSelFilter()
        {
            // Restricts picks made in 3D views to columns, and their element list arrives in
            // ProcessFor3D.
            m_selFilter = new TColSelectionFilter();
        }
        // 对选中元素进行的处理
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // The empty-table and no-symbol guards repeat here because 3D picks bypass
            // SingleProcess and RectProcess.
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Result.Succeeded;            
            }
            if (!m_familySymbol.IsActive) m_familySymbol.Activate();

            // Every element in the list is changed to the one chosen symbol in a single call.
            TGsGlobal.States.GraphGroup.ModColForElement(eList, m_familySymbol);

            return Result.Succeeded;
        }

    }

    
    /// <summary>
    /// Wall section command: same flow as the column command, but the table yields a WallType
    /// instead of a family symbol.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    // 定义带有几乎5个3D通用点选命令的类
    class TEleModWall : TSelectPointElement
    {
        private FormParamModify m_formParam = null;
        private FormParamTable m_formParamTable = null;

        /// <summary>
        /// The wall type is read from the table on each pick, and the last one read is kept here.
        /// </summary>
        private WallType m_wallType = null;
        public TEleModWall()
        {
            // The wall command's name and its three prompts use the same point, window, crossing
            // order.
            m_sCommandName = "改墙截面";
            m_sPrompts.Add("点选要改截面的墙[按ESC键退出]");
            m_sPrompts.Add("窗选要改截面的墙[按ESC键退出]");
            m_sPrompts.Add("交选要改截面的墙[按ESC键退出]");

            m_bAllWindow = true;
            //--------------------------------------------------------
            // 轴网不选，墙，梁，板，柱，选
            m_bReadAxis = false;
            // Only walls are read for this command.
            m_bReadWall = true;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            //--------------------------------------------------------
        }
        /// <summary>
        /// The finalizer closes leftover forms on the UI thread, just as the column command does.
        /// </summary>
        ~TEleModWall()
        {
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
        // 选择之前做的事情
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //判断截面尺寸表是否存在
            if (m_formParamTable == null)
            {
                // The wall table is opened with no family file and the library root as its folder,
                // unlike the column table.
                string mFam = "";
                string mPath = TGsGlobal.Application.FamilyLibDir;
                // The Wall table type makes the table produce wall types, which GetCurWallType
                // later returns.
                m_formParamTable = new FormParamTable(
                    EParameterTableType.Wall, "墙截面尺寸表", mFam, mPath);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }

            if (!m_formParamTable.Visible) m_formParamTable.Visible = true;

            //判断参数修改窗口是否存在
            if (m_formParam == null)
            {
                // The modify form is bound to the wall table in wall mode.
                m_formParam = new FormParamModify(m_formParamTable, 
                    FormParamModify.TParamModifyType.eWall);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible) m_formParam.Visible = true;

            // Focus returns to the drawing area so picking can start at once.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // Wall-tag family symbols are fetched before picking. Wall tags of TParamWall.m_Type
            // are then removed in AfterSelect.
            TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_WallTags);

            return Result.Succeeded;
        }

        // 选择之后做的事情
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            //删除截面尺寸表
            if (m_formParamTable != null)
            {
                // Teardown mirrors the column command: hide, dispose, null, then delete the wall
                // tags.
                if (m_formParamTable.Visible) m_formParamTable.Visible = false;
                m_formParamTable.Dispose();
                m_formParamTable = null;
            }
            //删除参数修改对话框
            if (m_formParam != null)
            {
                if (m_formParam.Visible) m_formParam.Visible = false;
                m_formParam.Dispose();
                m_formParam = null;
            }
            //删除作为标记的文本
            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_WallTags,TParamWall.m_Type);

            return Result.Succeeded;
        }

        // 选择后进行的单一处理
        protected override Result SingleProcess(
            float x, float y, Level downlevel, Level uplevel)
        {
            Result mRe = Result.Succeeded;

            // An empty table shows a message and makes the click do nothing.
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            // A null wall type means no record is selected in the table, so the pick is skipped.
            m_wallType = m_formParamTable.GetCurWallType();
            if (m_wallType == null)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;            
            }

            // 判断是否有该墙
            TLinkedListNode<TGraph> pnode;
            // OnWall finds the wall graph under the point on the upper level, and a null result
            // changes nothing.
            if ((pnode = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel)) != null)
            {
                // The node's element is cast to Wall and given the chosen type, which changes its
                // thickness/section in Revit.
                Wall mWall = (Wall)pnode.Value.m_ele;

                mWall.WallType = m_wallType;
            }
            return mRe;
        }

        // 选择后进行的矩形处理
        protected override Result RectProcess(
            float x1, float y1, float x2, float y2,
            Level downlevel, Level uplevel, bool bRectCross)
        {
            // The rectangle variant delegates to RectModWall with the same wall type for every
            // wall caught.
            Result mRe = Result.Succeeded;

            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            m_wallType = m_formParamTable.GetCurWallType();
            if (m_wallType == null)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;            
            }

            TGsGlobal.States.GraphGroup.RectModWall(x1, y1, x2, y2, bRectCross,
                uplevel, m_wallType);

            return mRe;
        }

        // 设置选择过滤器
        public override void SetSelFilter()
        {
            // The wall command and the wall-length command below share this filter for 3D picks.
            m_selFilter = new TWallAndBrickSelectionFilter();
        }

        /// <summary>
        /// Handles elements picked in a 3D view, applying the chosen wall type to each one through
        /// ModWallForElement.
        /// </summary>
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            m_wallType = m_formParamTable.GetCurWallType();
            if (m_wallType == null)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;            
            }

            TGsGlobal.States.GraphGroup.ModWallForElement(eList, m_wallType);

            return Result.Succeeded;
        }

    }



    /// <summary>
    /// Slab section command: same flow again, with FloorType from the table. It also adds slab
    /// thickness tags on the active level before picking.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    // 定义带有几乎5个3D通用点选命令的类
    class TEleModSlab : TSelectPointElement
    {
        private FormParamModify m_formParam = null;
        private FormParamTable m_formParamTable = null;
        /// <summary>
        /// The floor type taken from the table on the latest pick.
        /// </summary>
        private FloorType m_floorType = null;
        
        public TEleModSlab()
        {
            // The slab command's name and prompts are set in the same order as the other section
            // commands.
            m_sCommandName = "改板截面";
            m_sPrompts.Add("点选要改截面的板[按ESC键退出]");
            m_sPrompts.Add("窗选要改截面的板[按ESC键退出]");
            m_sPrompts.Add("交选要改截面的板[按ESC键退出]");

            m_bAllWindow = true;
            //--------------------------------------------------------
            // 轴网不选，墙，梁，板，柱，选
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            // Only slabs are read for this command.
            m_bReadSlab = true;
            //--------------------------------------------------------
        }
        /// <summary>
        /// The finalizer closes both forms on the UI thread if AfterSelect did not.
        /// </summary>
        ~TEleModSlab()
        {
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
        // 选择之前做的事情
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //判断截面尺寸表是否存在
            if (m_formParamTable == null)
            {
                // The slab table has no family file and is rooted at the family library.
                string mFam = "";
                string mPath = TGsGlobal.Application.FamilyLibDir;
                // The Slab table type makes the table produce floor types for GetCurFloorType.
                m_formParamTable = new FormParamTable(
                    EParameterTableType.Slab, "板截面尺寸表", mFam, mPath);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }

            if (!m_formParamTable.Visible) m_formParamTable.Visible = true;

            //判断参数修改窗口是否存在
            if (m_formParam == null)
            {
                // The modify form is bound to the slab table in slab mode.
                m_formParam = new FormParamModify(m_formParamTable, 
                    FormParamModify.TParamModifyType.eSlab);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible) m_formParam.Visible = true;

            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // Floor-tag family symbols are prepared, and AfterSelect later removes the floor tags
            // of TParamSlab.m_Type.
            TGsGlobal.States.GraphGroup.GetSizeFamilySymbol(BuiltInCategory.OST_FloorTags);

            return Result.Succeeded;
        }

        /// <summary>
        /// This level-based hook adds slab size tags only when the upper level equals the level of
        /// the active view. Other levels get no tags.
        /// </summary>
        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // 如果是再当前层做修改，需要产生板厚度标记
            if (uplevel.Id == TGsGlobal.States.GraphGroup.m_commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel.Id)
            {
                // 先修改板厚度标记，之后修改当前层标高。再先修改当前层标高之后修改板厚度标记，产生未知异常。
                if (TGsGlobal.States.GraphGroup.FormSlabSizeTag(uplevel))
                {
                    // When tags were created, the running transaction is committed under a tag
                    // name and a new one is started with the command name. The tags then form
                    // their own committed step, and later slab changes go into a fresh
                    // transaction.
                    if (TGsGlobal.States.m_ptransAction != null)
                    {
                        TGsGlobal.States.m_ptransAction.SetName("增加板截面名称标记");
                        TGsGlobal.States.m_ptransAction.Commit();
                        TGsGlobal.States.Start(m_sCommandName, false);
                    }

                }

            }

            return Result.Succeeded;
        }

        // 选择之后做的事情
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            //删除截面尺寸表
            if (m_formParamTable != null)
            {
                // Closes the forms, then deletes the floor tags made for this command.
                if (m_formParamTable.Visible) m_formParamTable.Visible = false;
                m_formParamTable.Dispose();
                m_formParamTable = null;
            }
            //删除参数修改对话框
            if (m_formParam != null)
            {
                if (m_formParam.Visible) m_formParam.Visible = false;
                m_formParam.Dispose();
                m_formParam = null;
            }
            //删除作为标记的文本
            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_FloorTags,TParamSlab.m_Type);

            return Result.Succeeded;
        }

        // 选择后进行的单一处理
        protected override Result SingleProcess(
            float x, float y, Level downlevel, Level uplevel)
        {
            // downlevel is ignored, and the hit test uses the upper level.
            Result mRe = Result.Succeeded;

            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            // The floor type is re-read per pick, and null means no record is selected.
            m_floorType = m_formParamTable.GetCurFloorType();
            if (m_floorType == null)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;            
            }

            // 判断是否有该板
            TLinkedListNode<TGraph> pnode;
            // OnSlab returns the slab node containing the point on the upper level, or null when
            // there is none.
            if ((pnode = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel)) != null)
            {
                // The Revit Floor is taken from the node and its FloorType replaced.
                Floor mFloor = (Floor)pnode.Value.m_ele;

                mFloor.FloorType = m_floorType;
            }
            return mRe;
        }

        // 选择后进行的矩形处理
        protected override Result RectProcess(
            float x1, float y1, float x2, float y2,
            Level downlevel, Level uplevel, bool bRectCross)
        {
            // The window or crossing choice and the level are passed on to RectModSlab with the
            // chosen floor type.
            Result mRe = Result.Succeeded;

            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            m_floorType = m_formParamTable.GetCurFloorType();
            if (m_floorType == null)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;            
            }

            TGsGlobal.States.GraphGroup.RectModSlab(x1, y1, x2, y2, bRectCross,
                uplevel, m_floorType);

            return mRe;
        }

        // 设置选择过滤器
        public override void SetSelFilter()
        {
            // Limits 3D picking to slabs.
            m_selFilter = new TSlabSelectionFilter();
        }

        /// <summary>
        /// Applies the current floor type to all 3D-picked elements after the same two guards.
        /// </summary>
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            if (m_formParamTable.GetRecordCount() == 0)
            {
                MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;            
            }

            m_floorType = m_formParamTable.GetCurFloorType();
            if (m_floorType == null)
            {
                MessageBox.Show("没有选中截面!");
                return Result.Succeeded;            
            }

            TGsGlobal.States.GraphGroup.ModSlabForElement(eList, m_floorType);

            return Result.Succeeded;
        }

    }




    /// <summary>
    /// Wall-length command: changes no types. It adjusts wall ends against crossing beams, reading
    /// walls and beams, either per pick or for a whole level.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    // 定义带有几乎5个3D通用点选命令的类
    class TEleBeamModWallLen : TSelectPointElement
    {
        /// <summary>
        /// A single dialog with no section table, created with a null argument.
        /// </summary>
        private FormParamModifyWallLen m_formParam = null;
        public TEleBeamModWallLen()
        {
            // The prompts refer to wall ends, because each picked wall has both of its ends
            // processed.
            m_sCommandName = "交叉梁修改墙长";
            m_sPrompts.Add("点选要改墙长的墙端[按ESC键退出]");
            m_sPrompts.Add("窗选要改墙长的墙端[按ESC键退出]");
            m_sPrompts.Add("交选要改墙长的墙端[按ESC键退出]");

            //--------------------------------------------------------
            // 轴网不选，墙，梁，板，柱，选
            m_bReadAxis = false;
            // Walls and beams are both read, since wall ends are adjusted against beams.
            m_bReadWall = true;
            m_bReadCol = false;
            m_bReadBeam = true;
            m_bReadSlab = false;
            //--------------------------------------------------------
        }
        /// <summary>
        /// The finalizer closes the dialog on the UI thread if it is still open.
        /// </summary>
        ~TEleBeamModWallLen()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        // 选择之前做的事情
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            //判断参数修改窗口是否存在
            if (m_formParam == null)
            {
                // The dialog is created once and shown modeless over the MDI client.
                m_formParam = new FormParamModifyWallLen(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible) m_formParam.Visible = true;

            // Focus returns to the view for picking.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Result.Succeeded;
        }

        // 选择之后做的事情
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            //删除参数修改对话框
            if (m_formParam.Visible) m_formParam.Visible = false;
            // Disposing and nulling lets the next BeforeSelect build a new dialog. No tags are
            // removed by this command.
            m_formParam.Dispose();
            m_formParam = null;
            return Result.Succeeded;
        }

        // 选择后进行的单一处理
        protected override Result SingleProcess(
            float x, float y, Level downlevel, Level uplevel)
        {
            Result mRe = Result.Succeeded;

            // 判断是否有该墙
            TLinkedListNode<TGraph> pnode;
            // Only nodes whose exact runtime type is TLineWall are handled, and any other wall
            // graph under the point is ignored.
            if (((pnode = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel)) != null ) && (pnode.Value.GetType() == typeof(TLineWall)))
            {
                // End indices 0 and 1 are passed in turn to BeforeSelect's companion
                // BeamModWallLen, so both ends of the one wall are adjusted on the upper level.
                TLineWall mWall = (TLineWall)pnode.Value;
              
                // 处理一个墙的两端
                TGsGlobal.States.GraphGroup.BeamModWallLen(uplevel,mWall,0);
                TGsGlobal.States.GraphGroup.BeamModWallLen(uplevel,mWall,1);
            }
            return mRe;
        }

        // 选择后进行的矩形处理
        protected override Result RectProcess(
            float x1, float y1, float x2, float y2,
            Level downlevel, Level uplevel, bool bRectCross)
        {
            Result mRe = Result.Succeeded;

            // The rectangle variant passes only the corners, crossing flag and level. The length
            // changes need no table value.
            TGsGlobal.States.GraphGroup.RectModWallLenForCrossBeam(x1, y1, x2, y2, bRectCross,
                uplevel);

            return mRe;
        }

        // 设置选择过滤器
        public override void SetSelFilter()
        {
            // 3D picks use the shared wall filter.
            m_selFilter = new TWallAndBrickSelectionFilter();
 
        }
        /// <summary>
        /// Runs the job without any picking, and only in a plan view. It calls DoAJob with a null
        /// element set and then commits the result as its own transaction.
        /// </summary>
        public void DoAJobInDlg()
        {
            if (!TElement.IsPlanView()) return;

            // 不点选修改
            ExternalCommandData commandData = TGsGlobal.States.GraphGroup.m_commandData;
            string message = "";
            ElementSet elements = null;
            // message and elements are local placeholders, so anything DoAJob writes to message is
            // discarded.
            DoAJob(commandData, ref message, elements);

            //////////////////////////////////////////////////////////////
            // 底层模式，一个命令一个事务 
            if (TGsGlobal.States.m_ptransAction != null)
            {
                // This local holds the current transaction's name, and it is used to restart a
                // transaction after the commit.
                string m_sCommandName = TGsGlobal.States.m_ptransAction.GetName();
                TGsGlobal.States.m_ptransAction.SetName("交叉梁修正所有墙长");
                TGsGlobal.States.m_ptransAction.Commit();

                // If the new transaction cannot be started, the stored transaction is cleared so
                // later code does not use a dead one.
                if (TGsGlobal.States.Start(m_sCommandName, false) != TransactionStatus.Started)
                {
                    TGsGlobal.States.m_ptransAction = null;
                }
            }
            //////////////////////////////////////////////////////////////
        }
        /// <summary>
        /// The whole-level job: every wall on the upper level is adjusted against crossing beams in
        /// one call.
        /// </summary>
        protected override void DoARealJob(Level downlevel, Level uplevel)
        {
           TGsGlobal.States.GraphGroup.ModWallLenForCrossBeam(uplevel);
        }

    }


}
