/*
 * Runs an interactive command that lays out rebar in precast beam family instances. BeforeSelect
 * stops unless the TGsGlobal.Application.m_RG flag is set, shows a modeless parameter form and
 * prepares tag family symbols and rebar shared parameters on the active document. AfterSelect
 * hides and disposes that form, so it depends on BeforeSelect having created it. Point picks,
 * rectangle picks and element lists from the 3D view each go to a matching GraphGroup routine, and
 * a name-based selection filter limits what can be picked. The public static fields hold layout
 * parameters that every instance shares and that persist between runs of the command.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CyriLin;

namespace PrivoNia
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
        internal class TEleSteelBeam : TSelectPointElement
    {
        /// <summary>
        /// Created on first use in BeforeSelect and released either in AfterSelect or, if it is
        /// still alive, in the finalizer.
        /// </summary>
        private FormParamArrangeBeamRebar m_formParam;

        //自动放置模板
        public static bool m_bAutoFormWorkDraw = true;
        //梁截面尺寸
        public static float m_fBeamH = 0.6F;
        //保护层
        public static float m_fProtect = 0.025F;
        public static float m_fBottomStretchLen = 0.29F;
        public static string m_sUpSteel = "2&12";
        public static string m_sBottomSteel = "2&20";
        public static string m_sDensitySteel = "&8@100/200(2)";
        public static string m_sWaistSteel = "2&12";
        public static sbyte m_chDensityClose = 1;

        public static string m_bHangerFamilyName = "GS-吊钉";
        public static string m_bHangerName = "MJ1";

        /// <summary>
        /// A fixed two-slot static array whose entries start as null.
        /// </summary>
        public static FamilyInstance[] m_pMJ1s = new FamilyInstance[2];

        public TEleSteelBeam()
        {
            m_sCommandName = "排布梁筋";

            m_sPrompts.Add("单选预制梁[按ESC键退出]");
            m_sPrompts.Add("窗选预制梁[按ESC键退出]");
            m_sPrompts.Add("交选预制梁[按ESC键退出]");

            // Window picking is allowed and every m_bRead flag is off, unlike the ratio command,
            // which turns the wall, column, beam and slab flags on.
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
        }//TEleSteelBeam

        /// <summary>
        /// A finalizer runs on the finalizer thread, so the form is closed through CloseOnUiThread
        /// instead of directly; this matters only when AfterSelect never released it.
        /// </summary>
        ~TEleSteelBeam()
        {
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // Returns Result.Failed with a user message when the m_RG flag is false, before any
            // form or document work is done.
            if (!TGsGlobal.Application.m_RG)
            {
                message = "没有购买示例Revit加工图模块";
                return Result.Failed;
            }
            //预处理
            if (null == m_formParam)
            {
                // The form is built once and shown modelessly, owned by the MDI client window, so
                // it stays open while the user picks; a later call only makes it visible again.
                m_formParam = new FormParamArrangeBeamRebar(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            // Gives focus back to the MDI client window so that keyboard input does not stay in
            // the form that was just shown.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // ZeroConcreteProtect, both GetTagFamilySymbol lookups and AddRebarShareParams run on
            // every call, whether the form is new or reused.
            TGsGlobal.States.GraphGroup.ZeroConcreteProtect(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);

            //标记
            TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_MultiCategoryTags,
                @"\装配", "GS-多类别类型名称标记", null);
            TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_RebarTags,
                @"\装配", "GS-钢筋编号", null);
            TGsGlobal.States.GraphGroup.AddRebarShareParams();
            return Result.Succeeded;
        }//BeforeSelect

        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Relies on BeforeSelect having set m_formParam; the field is nulled after disposal,
            // so the next BeforeSelect builds a fresh form and the finalizer skips it.
            if (m_formParam.Visible)
                m_formParam.Visible = false;
            m_formParam.Dispose();
            m_formParam = null;

            return Result.Succeeded;
        }//AfterSelect

        protected override Result SingleProcess(float x, float y,
            Level downlevel, Level uplevel)
        {
            Result resu = Result.Succeeded;
            // The collector is narrowed to generic-model family instances and passed unexecuted,
            // together with the converted pick point.
            FilteredElementCollector collector = new FilteredElementCollector(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_GenericModel);
            double dx = 0.0, dy = 0.0;
            // UserToDevice returns the float pick as doubles through its ref outputs; only uplevel
            // is passed on, and downlevel goes unused for beams.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
            TGsGlobal.States.GraphGroup.SingleSteelPMPrecastBeam(collector,
                dx, dy, uplevel);
            return resu;
        }//SingleProcess

        protected override Result RectProcess(float x1, float y1,
            float x2, float y2, Level downlevel, Level uplevel,
            bool bRectCross)
        {
            FilteredElementCollector collector = new FilteredElementCollector(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_GenericModel);
            double dx1 = 0.0, dy1 = 0.0, dx2 = 0.0, dy2 = 0.0;
            TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref dx1, ref dy1);
            // Each corner is converted on its own, and bRectCross is passed through unchanged.
            TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref dx2, ref dy2);
            TGsGlobal.States.GraphGroup.RectSteelPMPrecastBeam(collector,
                dx1, dy1, dx2, dy2, uplevel, bRectCross);
            return Result.Succeeded;
        }//RectProcess

        public override void SetSelFilter()
        {
            m_selFilter = new TDelPrecastSelectionFilter();
        }

        public class TDelPrecastSelectionFilter : ISelectionFilter
        {
            public bool AllowElement(Element ele)
            {
                // Exact type comparison, so only elements whose runtime type is FamilyInstance
                // reach the family-name test.
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pCurFamIns = ele as FamilyInstance;
                    // The family name must contain 预制梁 but not 预制梁墙; a family named 预制梁墙A is
                    // rejected even though it contains 预制梁.
                    if (pCurFamIns.Symbol.Family.Name.Contains("预制梁")
                        && !pCurFamIns.Symbol.Family.Name.Contains("预制梁墙"))
                        return true;
                }
                return false;
            }

            public bool AllowReference(Reference refer, XYZ point)
            {
                // Rejecting every reference means only whole elements can be picked through this
                // filter, not faces or edges.
                return false;
            }
        }//TDelPrecastSelectionFilter

        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // Elements chosen in the 3D view go straight to ElementSteelBeam without any
            // coordinate conversion, and the result is always Succeeded.
            TGsGlobal.States.GraphGroup.ElementSteelBeam(eList);
            return Result.Succeeded;
        }//ProcessFor3D

    }//class TEleSteelBeam
}//namespace PrivoNia
