/*
 * Runs an interactive command that lays out rebar in precast composite floor plates and similar
 * slabs. BeforeSelect requires the TGsGlobal.Application.m_RG flag, then shows a modeless
 * parameter form and prepares tag family symbols and rebar shared parameters on the active
 * document. AfterSelect disposes the form, so the two calls must pair up in that order. A point
 * pick, a rectangle pick or an element list from the 3D view is routed to the GraphGroup slab
 * routines, and a family-name filter decides what is pickable. The many static fields carry cover,
 * bar, diameter, spacing and hanger settings shared process-wide, along with static arrays of
 * rebars and hanger instances.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using CyriLin;

namespace PrivoNia
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
        internal class TEleSteelSlab : TSelectPointElement
    {
        /// <summary>
        /// The single parameter form for this command, created in BeforeSelect and disposed in
        /// AfterSelect.
        /// </summary>
        private FormParamArrangeSlabRebar m_formParam;

        //叠合板参数
        //是否放置扣筋模板
        public static bool m_bAutoFormWorkDraw = true;
        //保护层
        public static float m_fProtect = 0.015F;
        //板长方向钢筋
        public static string m_sBreinForSpan = @"&8@200";
        //左边离梁边长度
        public static float m_fLeftLen = 0.09F;
        //右边离梁边长度
        public static float m_fRightLen = 0.09F;
        //板宽方向钢筋
        public static string m_sBreinForWide = @"&8@200";
        //板下部离梁边长度
        public static float m_fDownLen = 0.29F;
        //板上部离梁边长度
        public static float m_fUpLen = 0.29F;
        //钢筋偏移量
        public static float m_fOffsetForWideSteel = 0.000F;
        //吊筋间距
        public static float m_fInterval = 0.6F;
        //正筋直径
        public static sbyte m_chUpDiam = 8;
        public static sbyte m_chDownDiam = 8;
        //中间钢筋直径
        public static sbyte m_chMidDiam = 6;
        //上下吊筋下部水平段的长度
        public static float m_fUpDownH = 0.08F;
        //板上吊筋竖直长度
        public static float m_fDownWide = 0.08F;
        //板上吊筋间距
        public static float m_fUpInterval = 0.2F;
        //板端离梁边距离
        public static float m_fEndDist = 0.05F;
        //钢筋截断
        public static bool m_bCutSteel = true;

        //吊钉型号
        public static string m_bHangerFamilyName = "GS-临时支撑预埋螺母";
        public static string m_bHangerName = "MJ2";
        public static string m_bHangerFamilyNameForCTB = "GS-吊环-1";
        public static string m_bHangerNameForCTB = "MJ1";
        //安装吊钉型号
        public static string m_bInstallFamilyNameForCTB = "GS-安装预埋件";
        public static string m_bInstallNameForCTB = "MJ2";

        //钢筋引擎
        public static Rebar[] m_pSteels = new Rebar[17];
        /// <summary>
        /// A static float that starts at zero alongside the seventeen-slot static Rebar array
        /// declared just before it.
        /// </summary>
        public static float m_fSteel11Z = 0.0f;

        //吊钉族
        public static FamilyInstance[] m_pMJ1s = new FamilyInstance[2];
        /// <summary>
        /// Hanger instance slots, two and four of them, each null at start and shared by every
        /// instance because they are static.
        /// </summary>
        public static FamilyInstance[] m_pMJ2s = new FamilyInstance[4];

        public TEleSteelSlab()
        {
            m_sCommandName = "排布板筋";

            m_sPrompts.Add("单选预制叠合板或阳台板[按ESC键退出]");
            m_sPrompts.Add("窗选预制叠合板或阳台板[按ESC键退出]");
            m_sPrompts.Add("交选预制叠合板或阳台板[按ESC键退出]");

            // Window selection is on while axis, wall, column, beam and slab reading stay off.
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
        }//TEleSteelSlab

        /// <summary>
        /// Runs only when the form was never released by AfterSelect; closing is marshalled with
        /// CloseOnUiThread because finalizers do not run on the UI thread.
        /// </summary>
        ~TEleSteelSlab()
        {
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // Without the m_RG flag the command fails with a message and no form is shown.
            if (!TGsGlobal.Application.m_RG)
            {
                message = "没有购买示例Revit加工图模块";
                return Result.Failed;
            }
            //预处理
            if (null == m_formParam)
            {
                // Passing null to the form constructor and showing it modelessly under the MDI
                // client window keeps it usable during picking; later calls only re-show it.
                m_formParam = new FormParamArrangeSlabRebar(null);
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            // Focus returns to the MDI client window after the form appears.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            // Runs whether the form was just created or reused: ZeroConcreteProtect on the active
            // document, the multi-category and rebar tag symbol lookups under \装配, then
            // AddRebarShareParams.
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
            // Assumes BeforeSelect already created the form; once disposed, the field is nulled so
            // the finalizer has nothing left to close.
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
            // Restricts the collector to generic-model family instances before the slab routine
            // searches it around the pick point.
            FilteredElementCollector collector = new FilteredElementCollector(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_GenericModel);
            double dx = 0.0, dy = 0.0;
            // The pick point is converted through ref doubles, and only uplevel is forwarded to
            // the slab routine.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref dx, ref dy);
            TGsGlobal.States.GraphGroup.SingleSteelPMPrecastSlab(collector,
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
            TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref dx2, ref dy2);
            // Both converted corners, uplevel and the crossing flag go to RectSteelPMPrecastSlab;
            // downlevel is not used.
            TGsGlobal.States.GraphGroup.RectSteelPMPrecastSlab(collector,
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
                // Only elements whose runtime type is exactly FamilyInstance are checked further.
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance pCurFamIns = ele as FamilyInstance;
                    // A family passes if its name contains 叠合底板 or 空调板, or contains both 叠合 and 板;
                    // for example, 叠合楼板 passes by the third test, while a name that contains 板 but
                    // not 叠合 or 空调板 is rejected.
                    if (pCurFamIns.Symbol.Family.Name.Contains("叠合底板")
                        || pCurFamIns.Symbol.Family.Name.Contains("空调板")
                        || (pCurFamIns.Symbol.Family.Name.Contains("叠合")
                            && pCurFamIns.Symbol.Family.Name.Contains("板")))
                        return true;
                }
                return false;
            }

            public bool AllowReference(Reference refer, XYZ point)
            {
                // No reference is ever allowed, so picking works on whole elements only.
                return false;
            }
        }//TDelPrecastSelectionFilter

        protected override Result ProcessFor3D(IList<Element> eList)
        {
            // Elements picked in the 3D view are passed to ElementSteelSlab directly, and the
            // command always reports success.
            TGsGlobal.States.GraphGroup.ElementSteelSlab(eList);
            return Result.Succeeded;
        }//ProcessFor3D

    }//class TEleSteelSlab
}//namespace PrivoNia
