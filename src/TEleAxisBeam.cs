/*
 * Places beams along picked axis lines in Revit. BeforeSelect opens a section-size table and a
 * beam parameter form. SingleProcess turns a clicked point into beams, and RectProcess does the
 * same for a rectangle. AfterSelect hides and disposes both forms. Each placement reads the
 * current family type from the table, activates it if needed, and hands the geometry to the shared
 * GraphGroup. The processing methods read m_formParamTable without a null check, so BeforeSelect
 * must have run first. GraphGroup's cross list m_pCrossHead is shared state: SingleProcess creates
 * it before an axis is processed, then clears it and sets it to null afterwards.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Events;

namespace PrivoNia
{
    // TEleAxisBeam
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.UsingCommandData)]
    class TEleAxisBeam : TSelectPointElement
    {
        /// <summary>
        /// Family type of the table's current record, re-read from the table at the start of every
        /// placement.
        /// </summary>
        private FamilySymbol m_familySymbol;
        /// <summary>
        /// Static, so the offset and both end heights are shared by all instances and keep their
        /// values between runs of the command; they are passed unchanged to every beam-forming
        /// call.
        /// </summary>
        public static float m_fOffset = 0;
        public static float m_fLeftDownHeigh = 0f;
        /// <summary>
        /// Overwritten with m_fLeftDownHeigh at the start of SingleProcess and RectProcess, so both
        /// beam ends get the same height.
        /// </summary>
        public static float m_fRighUpHeigh = 0f;
        /// <summary>
        /// Both forms are created in BeforeSelect and disposed and nulled in AfterSelect; the
        /// parameter form is constructed from the table form.
        /// </summary>
        private FormParamBeam m_formParam;
        private FormParamTable m_formParamTable;
        public TEleAxisBeam()
        {
            // Command name and one prompt for each pick mode, in the order point, window,
            // crossing; one warning text is also added to the base class's warning list.
            m_sCommandName = "轴线建梁";
            m_sPrompts.Add("点选轴线[按ESC键退出]");
            m_sPrompts.Add("窗选轴线[按ESC键退出]");
            m_sPrompts.Add("交选轴线[按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");
            // Base-class read flags: axes, walls, columns and beams on, slabs off.
            m_bReadAxis = true;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = false;
        }
        /// <summary>
        /// WinForms windows must be closed on the thread that owns them, and a finalizer runs on
        /// the finalizer thread, so any form still alive is closed through
        /// TGsGlobal.CloseOnUiThread; after AfterSelect both fields are null and nothing happens
        /// here.
        /// </summary>
        ~TEleAxisBeam()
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
                // The table is bound to the rectangular concrete frame family file under the
                // family library directory, and that file's folder is passed with it.
                String cFamilyFile = TGsGlobal.Application.FamilyLibDir + "\\框架\\混凝土\\GS-矩形框架-混凝土.rfa";
                String cDir = System.IO.Path.GetDirectoryName(cFamilyFile);
                m_formParamTable = new FormParamTable(EParameterTableType.Beam, "梁截面尺寸表", cFamilyFile, cDir, null);
                // Shown modeless with the MDI client window as owner, so sizes can be edited while
                // picking continues.
                m_formParamTable.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            // Forms kept from an earlier call may be hidden, so they are made visible again rather
            // than recreated.
            if (!m_formParamTable.Visible)
            {
                m_formParamTable.Visible = true;
            }
            if (m_formParam == null)
            {
                m_formParam = new FormParamBeam(m_formParamTable);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
            {
                m_formParam.Visible = true;
            }
            CyriLin.WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            // Registers the design shared parameters and material shared parameters 1 and 2
            // through GraphGroup before any beam is placed.
            TGsGlobal.States.GraphGroup.AddDesignShareParams();
            TGsGlobal.States.GraphGroup.AddMatShareParams(1);
            TGsGlobal.States.GraphGroup.AddMatShareParams(2);
            return Result.Succeeded;
        }
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Expects BeforeSelect to have created both forms, since neither field is checked for
            // null; nulling them afterwards makes the next BeforeSelect build fresh ones.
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
            // Removes structural framing tags through GraphGroup.DeleteTag with the code 43.
            TGsGlobal.States.GraphGroup.DeleteTag(BuiltInCategory.OST_StructuralFramingTags, 43);
            return Result.Succeeded;
        }
        protected override Result AfterSelect()
        {
            // Takes no command data and only switches tag types through GraphGroup with a fixed
            // set of flags.
            TGsGlobal.States.GraphGroup.ChangeTagType(true, true, false, false, true, true, false, false, null);
            return Result.Succeeded;
        }
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            // With no axis graphs loaded there is nothing to pick, so a message is shown and
            // Succeeded is returned rather than an error result.
            if (TGsGlobal.States.GraphGroup.m_pGraphHead == null)
            {
                System.Windows.Forms.MessageBox.Show("先布置轴线才能点选轴线布置梁");
                return Result.Succeeded;
            }
            m_fRighUpHeigh = m_fLeftDownHeigh;
            Result eResult = Result.Succeeded;
            // An empty table, or a record whose family type could not be produced, stops this
            // placement with a message; each of these checks still returns Succeeded.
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
            // Revit only places instances of a family type once that type is active.
            if (!m_familySymbol.IsActive)
            {
                m_familySymbol.Activate();
            }
            // Looks up the axis graph node under the picked point on the upper level; a null
            // result places nothing.
            TLinkedListNode<TGraph> node = TGsGlobal.States.GraphGroup.OnAxis(x, y, uplevel);
            if (node != null)
            {
                float paramL1, paramL2;
                paramL1 = paramL2 = 0;
                // Section size from the family type's bounding box: the Y extent and Z extent are
                // converted into user units as paramL1 and paramL2, and only paramL1 is used
                // below.
                BoundingBoxXYZ bbox = m_familySymbol.get_BoundingBox(null);
                if (bbox != null)
                {
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref paramL1, ref paramL2,
                        Math.Abs(bbox.Max.Y - bbox.Min.Y), Math.Abs(bbox.Max.Z - bbox.Min.Z));
                }
                else
                {
                    // Fallback section of 200 by 500 user units when the type has no bounding box.
                    paramL1 = 200.0f;
                    paramL2 = 500.0f;
                }
                // Tolerances derived from the section width: with paramL1 = 200, fOffs1 = 101
                // (half width plus one) goes to GetCrossMajorColWall and fOffsTol = 201 (full
                // width plus one) to DisassembleForMajor.
                float fOffs1 = 0.5f * paramL1 + 1.0f;
                float fOffsTol = paramL1 + 1.0f;
                // Exact type tests with GetType(), so subclasses of TLineSeg or TArcSeg and any
                // other node type place nothing.
                if (node.Value.GetType() == typeof(TLineSeg))
                {
                    // A fresh cross list must exist before GetCrossMajorColWall fills it from the
                    // segment's end points; LeftCrossBetween, DisassembleForMajor and
                    // FormMajorBeam then work on it in that order, and it is cleared and dropped
                    // so no later call sees stale crossings.
                    TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
                    TLineSeg lineSeg = (TLineSeg)node.Value;
                    float x1, y1, x2, y2;
                    x1 = lineSeg.m_End1.x;
                    y1 = lineSeg.m_End1.y;
                    x2 = lineSeg.m_End2.x;
                    y2 = lineSeg.m_End2.y;
                    TGsGlobal.States.GraphGroup.GetCrossMajorColWall(x1, y1, x2, y2, uplevel, fOffs1, true, true);
                    TGsGlobal.States.GraphGroup.LeftCrossBetween(x, y, 2);
                    TGsGlobal.States.GraphGroup.DisassembleForMajor(false, fOffsTol, false, true);
                    TGsGlobal.States.GraphGroup.FormMajorBeam(m_familySymbol, uplevel, m_fOffset, m_fLeftDownHeigh, m_fRighUpHeigh);
                    TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
                    TGsGlobal.States.GraphGroup.m_pCrossHead = null;
                    return eResult;
                }
                else if (node.Value.GetType() == typeof(TArcSeg))
                {
                    TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();
                    TArcSeg arc = (TArcSeg)node.Value;
                    float fCenterX, fCenterY, fRadius, fAngle1, fAngle2;
                    fCenterX = arc.m_fCenterX;
                    fCenterY = arc.m_fCenterY;
                    fRadius = arc.m_fRadius;
                    fAngle1 = arc.m_fAngle1;
                    fAngle2 = arc.m_fAngle2;
                    TGsGlobal.States.GraphGroup.GetCrossMajorColWall(fCenterX, fCenterY, fRadius,  fAngle1, fAngle2, uplevel, fOffs1, true, true);
                    // Picked point's angle about the arc centre, made relative to the arc start
                    // and wrapped into 0..360; with fAngle1 = 350 and a pick at 10, 10 - 350 =
                    // -340 becomes 20.
                    float fTemp = TGsGlobal.GetAngle(fCenterX, fCenterY, x, y);
                    fTemp -= fAngle1;
                    if (fTemp < 0)
                    {
                        fTemp += 360;
                    }
                    TGsGlobal.States.GraphGroup.LeftCrossBetween(fTemp, 2);
                    TGsGlobal.States.GraphGroup.DisassembleForMajor(false, fOffsTol, false, true);//断开交点与主段墙之间的青非主墙
                    // Arcs with a radius of 150 or more go through the same FormMajorBeam as
                    // straight axes; smaller radii use FormCMajorBeam, which also receives the
                    // centre and radius.
                    if (fRadius >= 150)
                    {
                        TGsGlobal.States.GraphGroup.FormMajorBeam(m_familySymbol, uplevel, m_fOffset, m_fLeftDownHeigh, m_fRighUpHeigh);
                    }
                    else
                    {
                        TGsGlobal.States.GraphGroup.FormCMajorBeam(fCenterX, fCenterY, fRadius, m_familySymbol, uplevel, m_fOffset, m_fLeftDownHeigh, m_fRighUpHeigh);
                    }
                     TGsGlobal.States.GraphGroup.m_pCrossHead.Clear();
                    TGsGlobal.States.GraphGroup.m_pCrossHead = null;
                }
            }
            return eResult;
        }
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            // Same preconditions as SingleProcess; bRectCross only picks between the
            // crossing-selection and window-selection message texts.
            if (TGsGlobal.States.GraphGroup.m_pGraphHead == null)
            {
                if (bRectCross)
                {
                    System.Windows.Forms.MessageBox.Show("先布置轴线才能交选轴线布置梁");
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("先布置轴线才能窗选轴先布置梁");
                }
                return Result.Succeeded;
            }
            m_fRighUpHeigh = m_fLeftDownHeigh;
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
            // No cross list is set up here; the rectangle and bRectCross go straight to
            // CreateMajor with the same family type, offset and heights.
            TGsGlobal.States.GraphGroup.CreateMajor(x1, y1, x2, y2, bRectCross,m_familySymbol, uplevel, m_fOffset, m_fLeftDownHeigh, m_fRighUpHeigh);
            return eResult;
        }
        public override void SetSelFilter()
        {
            // Picking in this command is limited by TBeamSelectionFilter.
            m_selFilter = new TBeamSelectionFilter();
        }
    }
}
