/*
 * Runs an interactive command that lays out rebar in precast column family instances. BeforeSelect
 * requires the TGsGlobal.Application.m_RG flag, shows a modeless parameter form and prepares tag
 * family symbols and rebar shared parameters. AfterSelect disposes the form, so it has to follow a
 * successful BeforeSelect. Point picks, rectangle picks and 3D element lists each go to a
 * GraphGroup column routine, which receives both the upper and the lower level. Static fields keep
 * cover, lengths, bar specifications, branch counts and socket, hanger and support family names
 * for every instance and across runs.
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
        internal class TEleSteelCol : TSelectPointElement
    {
        /// <summary>
        /// Set in BeforeSelect and cleared in AfterSelect; if it is still set when the object is
        /// collected, the finalizer closes it.
        /// </summary>
        private FormParamArrangeColumnRebar m_formParam;

        //是否放置扣筋模板
        public static bool m_bAutoFormWorkDraw = true;
        // 保护层
        public static float m_fProtect = 0.055F;
        // 底部进入叠合板长度
        public static float m_fUpLen = 0.29F;
        // 上部进入预制梁长度
        public static float m_fDownLen = 0.15F;

        //四个角筋
        public static string m_sCornerSteel = @"4&20";
        // 短边内侧钢筋
        public static string m_sBSteel = @"1&20";
        // 长边内侧钢筋
        public static string m_sHSteel = @"1&20";
        //箍筋
        public static string m_sDensitySteel = @"&8@100/200";
        //短边分肢数
        public static sbyte m_chBBranchNum = 1;
        //长边分肢数
        public static sbyte m_chHBranchNum = 1;

        //锁筋长度
        public static short m_oJMRange = 500;

        //灌浆套筒族
        public static string m_sSocketFamilyName = "GS-灌浆套筒TT1";
        public static string m_sHangerFamilyName = "GS-吊杆";
        public static string m_sSupportFamilyName = "GS-临时支撑预埋螺母";
        public static string m_sSocketName = "TT1";
        public static string m_sHangerName = "MJ1";
        public static string m_sSupportName = "MJ2";
        /// <summary>
        /// Static slots, two for sockets, two for hangers and four for supports, each null until
        /// something assigns it.
        /// </summary>
        public static FamilyInstance[] m_pTTs = new FamilyInstance[2];
        public static FamilyInstance[] m_pMJ1s = new FamilyInstance[2];
        public static FamilyInstance[] m_pMJ2s = new FamilyInstance[4];

        public TEleSteelCol()
        {
            m_sCommandName = "排布柱筋";

            m_sPrompts.Add("单选预制柱[按ESC键退出]");
            m_sPrompts.Add("窗选预制柱[按ESC键退出]");
            m_sPrompts.Add("交选预制柱[按ESC键退出]");

            // Same picking setup as the beam and slab commands: window selection is on and every
            // level-wide read flag is off.
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
        }//TEleSteelCol

        /// <summary>
        /// Runs on the finalizer thread, so closing goes through CloseOnUiThread and never touches
        /// the form directly from this thread.
        /// </summary>
        ~TEleSteelCol()
        {
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // A false m_RG flag fails the command with a message before any form is created.
            if (!TGsGlobal.Application.m_RG)
            {
                message = "没有购买示例Revit加工图模块";
                return Result.Failed;
            }
            //预处理
            if (null == m_formParam)
            {
                // Creating the form only when the field is null means that repeated BeforeSelect
                // calls reuse one modeless window instead of stacking several.
                m_formParam = new FormParamArrangeColumnRebar(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            // Returns keyboard focus to the MDI client window after the form is shown.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // These document preparations run every time, on the active document, after the form
            // check.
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
            // m_formParam must be non-null here, which only holds after BeforeSelect has run past
            // its m_RG check.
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
            // Only generic-model family instances are offered to the column routine.
            FilteredElementCollector collector = new FilteredElementCollector(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_GenericModel);
            double dx = 0.0, dy = 0.0;
            // Columns get both uplevel and downlevel, where the beam and slab versions pass only
            // uplevel.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
            TGsGlobal.States.GraphGroup.SingleSteelPMPrecastCol(collector,
                dx, dy, uplevel, downlevel);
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
            // The second corner is converted separately; both corners, both levels and the
            // crossing flag go to RectSteelPMPrecastCol.
            TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref dx2, ref dy2);
            TGsGlobal.States.GraphGroup.RectSteelPMPrecastCol(collector,
                dx1, dy1, dx2, dy2, uplevel, downlevel, bRectCross);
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
                // The exact-type test runs first, so the as-cast after && never yields null here;
                // any family name that contains 预制柱 passes.
                if (ele.GetType() == typeof(FamilyInstance)
                    && (ele as FamilyInstance).Symbol.Family.Name.Contains("预制柱"))
                    return true;
                return false;
            }

            public bool AllowReference(Reference refer, XYZ point)
            {
                // Always false, so references such as faces or edges cannot be selected.
                return false;
            }
        }//TDelPrecastSelectionFilter

        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // The 3D-view element list is handed over as is, and Succeeded is returned whatever
            // ElementSteelCol does.
            TGsGlobal.States.GraphGroup.ElementSteelCol(eList);
            return Result.Succeeded;
        }//ProcessFor3D

    }//class TEleSteelCol
}//namespace PrivoNia
