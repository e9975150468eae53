/*
 * Runs the 计算属性 command, which lets the user pick floors, beams, columns and walls and view or
 * change their properties in a floating TorneNoProperty window. BeforeSelect opens that window and
 * calls PickAGJ, which loops on single picks. For each pick it narrows the static category flags
 * to the element's kind, swaps the displayed property tags when that kind changes, and fills the
 * property grid. SingleProcess, RectProcess and ProcessFor3D copy the values chosen in the window
 * onto elements hit by a point, a rectangle or a 3D element list. AfterSelect closes the windows
 * and hides the tags. The static flags and m_pEle are shared by every instance and by the filter
 * built in SetSelFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using System.Windows.Forms;

using System.Collections;
using PrivoNia;
using GsNetTools;
using CyriLin;

// 计算属性
namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    internal class TEleProperty : TSelectPointElement
    {
        #region 自己的数据
        /// <summary>
        /// Tag family symbols passed to the GraphGroup Add*PropertyTag calls in AddPropertyTag;
        /// being static, they are shared by every instance of the command.
        /// </summary>
        public static FamilySymbol   m_FloorTagfamilySymbol = null;
        public static FamilySymbol   m_BeamTagfamilySymbol = null;
        public static FamilySymbol   m_ColTagfamilySymbol = null;
        public static FamilySymbol   m_WallTagfamilySymbol = null;

        TorneNoProperty      m_torneNoProperty = null;
        FormParamProperty    m_formParam = null;

        /// <summary>
        /// Category flags: PickAGJ sets the four non-brick flags before picking so any category can
        /// be chosen, then clears them and sets only the one matching the picked element;
        /// SetSelFilter, AddPropertyTag and the Process methods read them.
        /// </summary>
        public static bool m_bSlabPrp = false;
        public static bool m_bBeamPrp = false;
        public static bool m_bWallPrp = false;
        public static bool m_bColPrp = false;
        public static bool m_bBrickPrp = false; // 是否是砖墙属性

        public static bool m_bModPrp = true; // 修改属性
        public static bool m_bModToShowPrp = false; // 由修改属性改为显示属性
        /// <summary>
        /// Holds the last element whose properties were shown; comparing a new pick's category
        /// against it decides whether tags are hidden and redrawn.
        /// </summary>
        public static Element  m_pEle = null; // 属性修改的构件
        /// <summary>
        /// Read when a pick is cancelled: if set, the cancel counts as a switch of selection method
        /// rather than an exit, and the flag is cleared.
        /// </summary>
        public static bool m_bChangingSelectMethod1 = false;
        /// <summary>
        /// True while PickAGJ waits in PickObject; set back to false on both paths that leave the
        /// pick loop.
        /// </summary>
        public static bool m_bPickAElement = false;
        #endregion

        #region 构造
        public TEleProperty() : base()
        {
            // Prompt order matters: PickAGJ passes index 3, the show-property prompt, to
            // PickObject. The read flags enable walls, columns, beams and slabs but not axes.
            m_sCommandName = "计算属性";
            m_sPrompts.Add("点选要修改属性的构件[按ESC键退出]");
            m_sPrompts.Add("窗选要修改属性的构件[按ESC键退出]");
            m_sPrompts.Add("交选要修改属性的构件[按ESC键退出]");
            m_sPrompts.Add("点选要显示属性的构件[按ESC键退出]");
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = true;
        }
        ~TEleProperty()
        {
            // Finalizers run on the runtime's finalizer thread, not the thread that owns the
            // forms, so both are handed to TGsGlobal.CloseOnUiThread instead of being closed
            // directly.
            if (m_torneNoProperty != null)
            {
                TGsGlobal.CloseOnUiThread(m_torneNoProperty);
                m_torneNoProperty = null;
            }
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        #endregion

        /// <summary>
        /// Each pass edits in plan view through DoForPM, or elsewhere through DoFor3D between
        /// building and deleting the graph list nodes. If m_bModToShowPrp is set after the pass, it
        /// is cleared and PickAGJ runs again, and a Cancelled pick ends the loop. Succeeded is
        /// returned on every path.
        /// </summary>
        public override Result Do(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            do
            {
                // With m_bModPrp false nothing runs and the method returns at once.
                if (!m_bModPrp)
                    break;
                if (TElement.IsPlanView())
                    DoForPM(commandData, ref message, elements); // 平面
                else
                {
                    // FormGraphListNode gets a null level here, whereas the plan path in PickAGJ
                    // passes the view's level.
                    FormGraphListNode(commandData, null);
                    DoFor3D(commandData, ref message, elements); // 三维
                    DeleteGraphListNode();
                }
                if (!m_bModToShowPrp)
                    break;
                m_bModToShowPrp = false;
            } while (PickAGJ(commandData) != Result.Cancelled);
            return Result.Succeeded;
        }

        #region 计算属性修改构件的属性
        // 点选构件
        public Result PickAGJ(ExternalCommandData commandData)
        {
            // Lets the user pick elements one after another and shows each one's properties.
            // Returns Succeeded when a cancel comes with m_bChangingSelectMethod1 set and
            // m_bModPrp true, and Cancelled on a plain cancel; any other failure just repeats the
            // prompt.
            Autodesk.Revit.UI.Selection.Selection sel = commandData.Application.ActiveUIDocument.Selection;

            // All four categories are enabled before the filter is built so the first pick may be
            // any of them; the flags are narrowed after each pick, but the filter built here keeps
            // these values until SetSelFilter runs again.
            m_bSlabPrp = true;
            m_bBeamPrp = true;
            m_bWallPrp = true;
            m_bColPrp = true;
            SetSelFilter();

            // uplevel stays null outside plan views, so the bRedis block adds no property tags
            // there.
            Level uplevel = null;
            if (TElement.IsPlanView())
                uplevel = commandData.Application.ActiveUIDocument.Document.ActiveView.GenLevel;
            FormGraphListNode(commandData, uplevel); // 平面

            // 选择某一构件
            Reference r;
            while (true)
            {
                m_bPickAElement = true;
                r = null;
                try
                {
                    r = sel.PickObject(ObjectType.Element, m_selFilter, m_sPrompts.ElementAt(3));
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    if (m_bChangingSelectMethod1)
                    { // 改变选择方式
                        // A cancel while switching selection method calls SetSelFilter with the
                        // narrowed flags, so the next selection accepts only the last picked
                        // category. If m_bModPrp is false, the flag is only cleared and the loop
                        // prompts again.
                        m_bChangingSelectMethod1 = false;
                        if (m_bModPrp)
                        {
                            m_bPickAElement = false;
                            SetSelFilter();
                            DeleteGraphListNode();
                            return Result.Succeeded;
                        }
                    }
                    else
                    {
                        DeleteGraphListNode();
                        m_bPickAElement = false;
                        return Result.Cancelled;
                    }
                }
                catch (System.Exception)
                {
                    // Any other PickObject failure is swallowed and the loop prompts again.
                    r = null;
                }

                if (null != r)
                {
                    // Reset before classifying, so afterwards at most one flag is set. A
                    // FamilyInstance that is neither beam nor column, or any other element type,
                    // leaves all of them false and m_pEle unchanged, and no property table is
                    // filled.
                    m_bSlabPrp = false;
                    m_bBeamPrp = false;
                    m_bWallPrp = false;
                    m_bColPrp = false;
                    m_bBrickPrp = false;

                    Element pElement = commandData.Application.ActiveUIDocument.Document.GetElement(r);
                    if (pElement != null)
                    {
                        // bRedis means tags must be redrawn. It is set on the first pick after
                        // BeforeSelect clears m_pEle, and whenever the new category differs from
                        // m_pEle's, in which case the old category's tags are hidden first. A beam
                        // picked after a beam keeps the current tags.
                        bool bRedis = false;
                        if (m_pEle == null)
                        {
                            bRedis = true;
                        }

                        // Matches by exact runtime type with GetType(), not with is.
                        if (pElement.GetType() == typeof(Floor))
                        { // 楼板
                            if (m_pEle != null && m_pEle.GetType() != typeof(Floor))
                            {
                                HideTag(m_pEle);
                                bRedis = true;
                            }
                            m_bSlabPrp = true;
                            m_pEle = pElement;
                        }
                        else if (pElement.GetType() == typeof(FamilyInstance))
                        {
                            FamilyInstance pFmlyIns = (FamilyInstance)pElement;
                            if (pFmlyIns.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                            { // 梁
                                if (m_pEle != null)
                                {
                                    if (m_pEle.GetType() != typeof(FamilyInstance) || ((FamilyInstance)m_pEle).StructuralType != Autodesk.Revit.DB.Structure.StructuralType.Beam)
                                    {
                                        HideTag(m_pEle);
                                        bRedis = true;
                                    }
                                }
                                m_bBeamPrp = true;
                                m_pEle = pElement;
                            }
                            else if (pFmlyIns.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                            { // 柱
                                if (m_pEle != null)
                                {
                                    if (m_pEle.GetType() != typeof(FamilyInstance) || ((FamilyInstance)m_pEle).StructuralType != Autodesk.Revit.DB.Structure.StructuralType.Column)
                                    {
                                        HideTag(m_pEle);
                                        bRedis = true;
                                    }
                                }
                                m_bColPrp = true;
                                m_pEle = pElement;
                            }
                        }
                        else if (pElement.GetType() == typeof(Wall))
                        { // 墙
                            if (m_pEle != null && m_pEle.GetType() != typeof(Wall))
                            {
                                HideTag(m_pEle);
                                bRedis = true;
                            }
                            // Walls whose type name contains "砖墙" are treated as brick and get
                            // m_bBrickPrp, not m_bWallPrp. The wall table branch below handles
                            // both.
                            if (((Wall)pElement).WallType.Name.Contains("砖墙"))
                                m_bBrickPrp = true;
                            else
                                m_bWallPrp = true;
                            m_pEle = pElement;
                        }
                        
                        if (bRedis)
                        {
                            // In plan view, tags for the picked category are added on the view's
                            // level before being shown; the open transaction is then committed
                            // under the name 显示属性 and a new one started with the command name, so
                            // the tag changes are committed before any later edits.
                            if (TElement.IsPlanView() && uplevel != null)
                            {
                                AddPropertyTag(uplevel);
                            }
                            ShowTag(m_pEle);
                            if (null != TGsGlobal.States.m_ptransAction)
                            {
                                TGsGlobal.States.m_ptransAction.SetName("显示属性");
                                TGsGlobal.States.m_ptransAction.Commit();
                                TGsGlobal.States.Start(m_sCommandName, false);
                            }
                        }

                        // 显示属性
                        if (m_bSlabPrp)
                        { // 板属性
                            // pElement, not m_pEle, is read here. Each branch builds a design
                            // object from the element's parameters, writes them into the grid of
                            // m_torneNoProperty, then calls Invalidate to repaint; the wall branch
                            // serves both plain and brick walls.
                            SSlabDesign slabDesign = new SSlabDesign();
                            slabDesign.GetParamFromElement(pElement);
                            // This assumes m_torneNoProperty was created by BeforeSelect; reaching
                            // this from Do without it would throw.
                            slabDesign.FillPropertyTable(m_torneNoProperty.GetPropertyGrid());
                            m_torneNoProperty.Invalidate();
                        }
                        else if (m_bBeamPrp)
                        { // 梁属性
                            SBeamDesign beamDesign = new SBeamDesign();
                            beamDesign.GetParamFromElement(pElement);
                            beamDesign.FillPropertyTable(m_torneNoProperty.GetPropertyGrid());
                            m_torneNoProperty.Invalidate();
                        }
                        else if (m_bColPrp)
                        { // 柱属性
                            SColDesign colDesign = new SColDesign();
                            colDesign.GetParamFromElement(pElement);
                            colDesign.FillPropertyTable(m_torneNoProperty.GetPropertyGrid());
                            m_torneNoProperty.Invalidate();
                        }
                        else if (m_bWallPrp || m_bBrickPrp)
                        { // 墙属性
                            SWallDesign wallDesign = new SWallDesign();
                            wallDesign.GetParamFromElement(pElement);
                            wallDesign.FillPropertyTable(m_torneNoProperty.GetPropertyGrid());
                            m_torneNoProperty.Invalidate();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shows the tags of the element's category, each paired with a fixed number (floors 24,
        /// beams 23, columns 21, walls 22). Null, other types, and family instances that are
        /// neither beams nor columns do nothing.
        /// </summary>
        public void ShowTag(Element pELement)
        {
            if (pELement == null)
                return;
            if (pELement.GetType() == typeof(Floor))
            { // 板
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_FloorTags, 24);
            }
            else if (pELement.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance pFamilyInstance = (FamilyInstance)pELement;
                if (pFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                { // 梁
                    TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralFramingTags, 23);
                }
                else if (pFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                { // 柱
                    TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_StructuralColumnTags, 21);
                }
            }
            else if (pELement.GetType() == typeof(Wall))
            { // 墙
                TGsGlobal.States.GraphGroup.ShowTag(BuiltInCategory.OST_WallTags, 22); // 面墙属性
            }
        }
        /// <summary>
        /// Mirrors ShowTag with the same category and number pairs, passing null as the third
        /// argument; called when the picked category changes and from AfterSelect.
        /// </summary>
        public void HideTag(Element pELement)
        {
            if (pELement == null)
                return;
            if (pELement.GetType() == typeof(Floor))
            { // 板
                TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_FloorTags, 24, null);
            }
            else if (pELement.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance pFamilyInstance = (FamilyInstance)pELement;
                if (pFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Beam)
                { // 梁
                    TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralFramingTags, 23, null);
                }
                else if (pFamilyInstance.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Column)
                { // 柱
                    TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_StructuralColumnTags, 21, null);
                }
            }
            else if (pELement.GetType() == typeof(Wall))
            { // 墙
                TGsGlobal.States.GraphGroup.HideTag(BuiltInCategory.OST_WallTags, 22, null); // 面墙属性
            }
        }
        #endregion

        /// <summary>
        /// Opens the property window once, owned by the MDI client window; m_bModPrp is forced back
        /// to true only when that window is created. It then fetches the floor and wall tag family
        /// symbols and clears m_pEle so the first pick redraws tags before PickAGJ runs.
        /// </summary>
        protected override Result BeforeSelect(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message)
        {
            if (m_torneNoProperty == null)
            {
                m_bModPrp = true;
                m_torneNoProperty = new TorneNoProperty(null);
                m_torneNoProperty.Show((IWin32Window)TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_torneNoProperty.Visible)
                m_torneNoProperty.Visible = true;

            TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_FloorTags);
            TGsGlobal.States.GraphGroup.GetPropertyFamilySymbol(BuiltInCategory.OST_WallTags);

            m_pEle = null; // 属性修改的构件
            Result res = PickAGJ(commandData);
            // Succeeded from PickAGJ means the user switched to choosing elements to modify, so
            // the FormParamProperty window is opened, built on the property window, and focus goes
            // back to the MDI client. Cancelled is returned as is.
            if (res == Result.Succeeded)
            {
                if (m_formParam == null)
                {
                    m_formParam = new FormParamProperty(m_torneNoProperty);
                    m_formParam.Show((IWin32Window)TGsGlobal.Application.MdiClientWindowHandle);
                }
                if (!m_formParam.Visible)
                    m_formParam.Visible = true;
                WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            }
            return res;
        }

        protected override Result AfterSelect(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message)
        {
            // Hides and disposes both windows and nulls the fields so the next BeforeSelect
            // creates fresh ones, then hides the tags of the last shown element. Expects
            // m_torneNoProperty to exist, as BeforeSelect ensures.
            if (m_torneNoProperty.Visible)
                m_torneNoProperty.Visible = false;
            if (m_formParam != null && m_formParam.Visible)
                m_formParam.Visible = false;
            m_torneNoProperty.Dispose();
            m_torneNoProperty = null;
            if (m_formParam != null)
            {
                m_formParam.Dispose();
                m_formParam = null;
            }

            HideTag(m_pEle);
            return Result.Succeeded;
        }

        protected override Result AfterSelect()
        {
            // Brick and plain walls share one wall argument in the tag type switch.
            bool bWallOrBrick = false;
            if (m_bWallPrp || m_bBrickPrp)
                bWallOrBrick = true;
            // The argument order here is beam, wall, slab, column, as in AddPropertyTag.
            TGsGlobal.States.GraphGroup.ChangeTagType(m_bBeamPrp, bWallOrBrick, m_bSlabPrp, m_bColPrp, false, 
                false, false, false, null);
            return Result.Succeeded;
        }

        protected void AddPropertyTag(Level uplevel)
        {
            // Adds property tags on uplevel for each set flag, using the static tag family
            // symbols, and calls ChangeTagType only if at least one add returned true. Example:
            // with only m_bBeamPrp set, AddBeamPropertyTag returning true gives
            // ChangeTagType(true, false, false, false, ...); if it returns false, ChangeTagType is
            // skipped.
            bool bSlab = false;
            bool bBeam = false;
            bool bCol = false;
            bool bWall = false;
            if (m_bColPrp)
            {
                bCol = TGsGlobal.States.GraphGroup.AddColPropertyTag(uplevel, m_ColTagfamilySymbol);
            }
            if (m_bBeamPrp)
            {
                bBeam = TGsGlobal.States.GraphGroup.AddBeamPropertyTag(uplevel, m_BeamTagfamilySymbol);
            }
            if (m_bWallPrp || m_bBrickPrp)
            {
                bWall = TGsGlobal.States.GraphGroup.AddWallPropertyTag(uplevel, m_WallTagfamilySymbol);
            }
            if (m_bSlabPrp)
            {
                bSlab = TGsGlobal.States.GraphGroup.AddSlabPropertyTag(uplevel, m_FloorTagfamilySymbol);
            }
            if (bBeam || bSlab || bWall || bCol)
            {
                TGsGlobal.States.GraphGroup.ChangeTagType(bBeam, bWall, bSlab, bCol, false, false, false, false, null);
            }
        }

        protected override Result BeforeSelect(Level downlevel, Level uplevel)
        {
            // This level-based overload does nothing and always lets selection proceed.
            return Result.Succeeded;
        }

        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // Finds the element at (x, y) on uplevel, trying columns, then walls (plain or brick),
            // then beams, then slabs, each only when its flag is set; the first hit wins. The
            // branches are empty because the assignment happens inside each condition. With column
            // and wall flags both set, a point on a column selects the column.
            Result res = Result.Succeeded;
            TLinkedListNode<TGraph> selected = null;
            if (m_bColPrp && (selected = TGsGlobal.States.GraphGroup.OnColumn(x, y, uplevel)) != null)
            {
            }
            else if ((m_bWallPrp || m_bBrickPrp) && (selected = TGsGlobal.States.GraphGroup.OnWall(x, y, uplevel, null)) != null)
            {
            }
            else if (m_bBeamPrp && (selected = TGsGlobal.States.GraphGroup.OnBeam(x, y, uplevel, null)) != null)
            {
            }
            else if (m_bSlabPrp && (selected = TGsGlobal.States.GraphGroup.OnSlab(x, y, uplevel)) != null)
            {
            }
            if (selected != null)
            {
                string[] arrStringProperty = null;
                string[] arrDoubleProperty = null;
                string[] arrComments = null;
                // Properties are applied only when the window reports a current selection; a miss
                // at (x, y) changes nothing.
                if (m_torneNoProperty.GetCurSelPropertyInfo(ref arrStringProperty, ref arrDoubleProperty, ref arrComments))
                {
                    TGsGlobal.States.GraphGroup.ModGraphProperty(selected.Value, arrStringProperty, arrDoubleProperty, arrComments, null, null);
                }
            }

            return res;
        }
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            Result res = Result.Succeeded;
            string[] arrStringProperty = null;
            string[] arrDoubleProperty = null;
            string[] arrComments = null;
            // Here the outcome is judged by the string property array: with no entries, nothing is
            // modified.
            m_torneNoProperty.GetCurSelPropertyInfo(ref arrStringProperty, ref arrDoubleProperty, ref arrComments);
            if (arrStringProperty.Length == 0)
            {
                return res;
            }
            // Each set flag runs its own rectangle edit with the same property arrays, and
            // bRectCross is passed through unchanged.
            if (m_bSlabPrp)
            {
                TGsGlobal.States.GraphGroup.RectModSlabProperty(x1, y1, x2, y2, bRectCross, uplevel,
                    arrStringProperty, arrDoubleProperty, arrComments);
            }
            if (m_bBeamPrp)
            {
                TGsGlobal.States.GraphGroup.RectModBeamProperty(x1, y1, x2, y2, bRectCross, uplevel,
                    arrStringProperty, arrDoubleProperty, arrComments);
            }
            if (m_bColPrp)
            {
                TGsGlobal.States.GraphGroup.RectModColProperty(x1, y1, x2, y2, bRectCross, uplevel,
                    arrStringProperty, arrDoubleProperty, arrComments);
            }
            if (m_bWallPrp)
            {
                TGsGlobal.States.GraphGroup.RectModWallProperty(x1, y1, x2, y2, bRectCross, uplevel,
                    arrStringProperty, arrDoubleProperty, arrComments);
            }

            return res;
        }
        public override void SetSelFilter()
        {
            // Builds a new filter on each call holding copies of the current flags, so later
            // changes to the static flags do not reach it until this runs again.
            TGraphSelectionFilter selFilter = new TGraphSelectionFilter();
            selFilter.m_bSlab = m_bSlabPrp;
            selFilter.m_bBeam = m_bBeamPrp;
            selFilter.m_bWall = m_bWallPrp;
            selFilter.m_bCol = m_bColPrp;
            selFilter.m_bBrick = m_bBrickPrp;
            m_selFilter = selFilter;
        }

        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // The 3D counterpart of RectProcess: it reads the values chosen in the window and
            // passes them with eList to ModPropertyForElement, or returns Succeeded without
            // changes when there are no string properties.
            string[] arrStringProperty = null;
            string[] arrDoubleProperty = null;
            string[] arrComments = null;
            m_torneNoProperty.GetCurSelPropertyInfo(ref arrStringProperty, ref arrDoubleProperty, ref arrComments);
            if (arrStringProperty.Length == 0)
            {
                return Result.Succeeded;
            }
            TGsGlobal.States.GraphGroup.ModPropertyForElement(eList, arrStringProperty, arrDoubleProperty, arrComments);
            return Result.Succeeded;
        }
    }
}
