/*
 * Places columns at picked points in Revit. BeforeSelect opens a column section table and
 * parameter form, and AfterSelect hides and disposes them. The processing methods read the current
 * family type from the table without a null check, so BeforeSelect must run first. SingleProcess
 * puts a column at the clicked point, while RectProcess fills the cross list from the rectangle's
 * corners through GetAxidCrossPointForTwoPoint. Both set up GraphGroup's shared cross list and
 * call FormColForCrossPoint with the static offsets, angle and heights. They then call
 * LinkNewColumnAndArchWall for the upper level and set the list back to null.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;
using CyriLin;

namespace PrivoNia
{
    // TEleRectColumn
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    public class TEleRectColumn : TSelectPointElement
    {
        /// <summary>
        /// Family type of the table's current record, re-read from the table before each placement.
        /// </summary>
        public FamilySymbol m_familySymbol;
        /// <summary>
        /// Static placement settings shared by all instances and passed unchanged to every
        /// FormColForCrossPoint call: X and Y offset, rotation angle, and top and bottom heights.
        /// </summary>
        public static float m_fOffsetX = 0;
        public static float m_fOffsetY = 0;
        public static float m_fAngle = 0;
        public static float m_fTopHeigh = 0;
        public static float m_fBottomHeigh = 0;
        private FormParamColumn m_formParam;
        private FormParamTable m_formParamTable;

        public TEleRectColumn()
        {
            m_sCommandName = "轴点建柱";
            // One prompt for each pick mode, in the order point, window, crossing.
            m_sPrompts.Add("点选轴线交点或轴线[按ESC键退出]");
            m_sPrompts.Add("窗选轴线交点[按ESC键退出]");
            m_sPrompts.Add("窗选轴线交点[按ESC键退出]");
            m_bReadAxis = true;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = false;
        }
        /// <summary>
        /// Forms must be closed on their owning UI thread, not the finalizer thread, so any form
        /// still alive goes through TGsGlobal.CloseOnUiThread; after AfterSelect both fields are
        /// null.
        /// </summary>
        ~TEleRectColumn()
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
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_formParamTable == null)
            {
                // The table is bound to the rectangular concrete column family file under the
                // family library directory.
                String cFamilyFile = TGsGlobal.Application.FamilyLibDir + "\\柱\\混凝土\\GS-矩形柱-混凝土.rfa";
                String cDir = System.IO.Path.GetDirectoryName(cFamilyFile);
                m_formParamTable = new FormParamTable(EParameterTableType.Column, "柱截面尺寸表", cFamilyFile, cDir, null);
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            // Hidden forms from an earlier call are shown again rather than recreated.
            if (!m_formParamTable.Visible)
            {
                m_formParamTable.Visible = true;
            }
            if (m_formParam == null)
            {
                m_formParam = new FormParamColumn(m_formParamTable);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }
            // Focus goes back to the MDI client window after the forms are shown.
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            TGsGlobal.States.GraphGroup.AddMatShareParams(1);
            TGsGlobal.States.GraphGroup.AddMatShareParams(2);
            // Registers design shared parameters and material shared parameters 1, 2 and 3 before
            // any column is placed.
            TGsGlobal.States.GraphGroup.AddMatShareParams(3);
            return Result.Succeeded;
        }
        /// <summary>
        /// Expects BeforeSelect to have created both forms. It hides and disposes them, then nulls
        /// the fields so the next BeforeSelect recreates them. Finally it removes structural column
        /// tags through DeleteTag with code 41.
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
            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_StructuralColumnTags, 41);
            return Result.Succeeded;
        }
        protected override Result AfterSelect()
        {
            TGsGlobal.States.GraphGroup.ChangeTagType(true, true, false, false, true, true, false, false, null);
            return Result.Succeeded;
        }
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // A column spans from the lower level to the upper one, so when both are the same
            // level a message naming it is shown and nothing is placed.
            if (downlevel.Id == uplevel.Id)
            {
                System.Windows.Forms.MessageBox.Show(uplevel.Name + "不能布置柱!");
                return Result.Succeeded;
            }
            if (m_formParamTable.GetRecordCount() == 0)
            {
                System.Windows.Forms.MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;
            }
            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                System.Windows.Forms.MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Result.Succeeded;
            }
            if (!m_familySymbol.IsActive)
            {
                m_familySymbol.Activate();
            }
            // No axis lookup or loaded-axis check happens here: the clicked point itself becomes
            // the only crossing, with no graph attached, so a column goes wherever the user
            // clicks. The list is replaced by null afterwards rather than cleared.
            TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
            TGraph graph = null;
            TCrossPoint cross = new TCrossPoint();
            cross.graph = null;
            cross.x = x;
            cross.y = y;
            TGsGlobal.States.GraphGroup.m_pCrossHead.AddLast(cross);
            TGsGlobal.States.GraphGroup.FormColForCrossPoint(m_familySymbol, downlevel, uplevel, graph, m_fOffsetX, m_fOffsetY, m_fAngle, m_fTopHeigh, m_fBottomHeigh);
            TGsGlobal.States.GraphGroup.LinkNewColumnAndArchWall(uplevel);
            TGsGlobal.States.GraphGroup.m_pCrossHead = null;

            return Result.Succeeded;
        }
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            // bRectCross only chooses the message text; it is not passed on to the crossing
            // search.
            if (TGsGlobal.States.GraphGroup.m_pGraphHead == null)
            {
                if (bRectCross)
                {
                    System.Windows.Forms.MessageBox.Show("先布置轴线才能交选轴点布置柱");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("先布置轴线才能窗选轴点布置柱");
                }
                return Result.Succeeded;
            }
            if (downlevel.Id == uplevel.Id)
            {
                System.Windows.Forms.MessageBox.Show(uplevel.Name + "不能布置柱!");
                return Result.Succeeded;
            }
            Result eResult = Result.Succeeded;
            if (m_formParamTable.GetRecordCount() == 0)
            {
                System.Windows.Forms.MessageBox.Show("当前截面尺寸表中没有截面，请先增加截面!");
                return Result.Succeeded;
            }
            m_familySymbol = m_formParamTable.GetCurFamilySymbol();
            if (m_familySymbol == null)
            {
                System.Windows.Forms.MessageBox.Show("没有选中记录或者未能创建记录对应的族!");
                return Result.Succeeded;
            }
            if (!m_familySymbol.IsActive)
            {
                m_familySymbol.Activate();
            }
            // The cross list must exist before GetAxidCrossPointForTwoPoint fills it from the two
            // rectangle corners on the upper level; FormColForCrossPoint then reads it with a null
            // graph, as in SingleProcess.
            TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
            TGsGlobal.States.GraphGroup.GetAxidCrossPointForTwoPoint(x1, y1, x2, y2, uplevel);
            TGsGlobal.States.GraphGroup.FormColForCrossPoint(m_familySymbol, downlevel, uplevel, null, m_fOffsetX, m_fOffsetY, m_fAngle, m_fTopHeigh, m_fBottomHeigh);
            TGsGlobal.States.GraphGroup.LinkNewColumnAndArchWall(uplevel);
            TGsGlobal.States.GraphGroup.m_pCrossHead = null;
            return eResult;
        }
        public override void SetSelFilter()
        {
            // Picking in this command is limited by TColSelectionFilter.
            m_selFilter = new TColSelectionFilter();
        }
    }

}
