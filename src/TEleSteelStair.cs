/*
 * Arranges reinforcement in precast stair family instances picked by point, by rectangle or in 3D,
 * and hands the work to the shared TGraphGroup in TGsGlobal.States. BeforeSelect shows the
 * parameter form, calls ZeroConcreteProtect, loads the rebar tag and then the multi-category tag,
 * and adds the rebar shared parameters. Point and rectangle picks are converted to device
 * coordinates and matched against every generic-model family instance. 3D picks go straight to
 * ElementSteelStair. AfterSelect disposes the form, and the static settings persist between runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using System.Windows.Forms;
using CyriLin;
using PrivoNiaTools;

namespace PrivoNia
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class TEleSteelStair : TSelectPointElement
    {
        //是否自动绘制模板
        static public bool m_bAutoFormWorkDraw = true;
        //保护层厚
        static public float m_fProtect = 0.02f;
        //配筋
        static public string m_sBreinForSpan = "&14@150";
        /// <summary>
        /// Spec strings for span, edge, width, start and end rebar; this class stores them but
        /// never reads them.
        /// </summary>
        static public string m_sSreinForSpan = "&10@200";
        static public string m_sEdgeSteelForSpan = "4&18";
        static public string m_sSteelForWide = "&8@200";
        static public string m_sStartSteel = "6&12";
        static public string m_sStartDensity = "&12@150";
        static public string m_sEndSteel = "6&12";
        static public string m_sEndDensity = "&12@150";
        //吊装构件族
        static public string m_bSupportFamilyName = "GS-临时支撑预埋螺母";
        /// <summary>
        /// Unlike the bay-window command, the support and hanger parts use different families here.
        /// </summary>
        static public string m_bHangerFamilyName = "GS-吊环";
        //临时支撑构件名称
        static public string m_bSupportName = "M1";
        //吊环构件名称
        static public string m_bHangerName = "M2";

        /// <summary>
        /// m_pM1s has four slots and m_pM2s two; both are shared by every instance and only
        /// allocated here.
        /// </summary>
        static public FamilyInstance[] m_pM1s = new FamilyInstance[4];
        static public FamilyInstance[] m_pM2s = new FamilyInstance[2];
        //设置钢筋
        static public Rebar[] m_pSteels = new Rebar[12];
        /// <summary>
        /// Created in BeforeSelect and disposed and cleared in AfterSelect.
        /// </summary>
        FormParamArrangeStairRebar m_formParam = null;
        //删除预制构件过滤器
        public class TDelPrecastSelectionFilter : ISelectionFilter
        {
            /// <summary>
            /// Accepts only elements whose exact type is FamilyInstance and whose family name
            /// contains the fixed stair marker; references are never accepted.
            /// </summary>
            public bool AllowElement(Element ele)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    if (((FamilyInstance)ele).Symbol.Family.Name.Contains("预制楼梯"))
                        return true;
                    return false;
                }
                return false;
            }
            public bool AllowReference(Reference refer, XYZ point)
            {
                return false;
            }

        }
        /// <summary>
        /// Registers the three selection prompts and turns off reading of axes, walls, columns,
        /// beams and slabs.
        /// </summary>
        public TEleSteelStair()
        {
            m_sCommandName = "排布梯筋";
            m_sPrompts.Add("单选预制楼梯[按ESC键退出]");
            m_sPrompts.Add("窗选预制楼梯[按ESC键退出]");
            m_sPrompts.Add("交选预制楼梯[按ESC键退出]");
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
        }
        /// <summary>
        /// The finalizer has the form hidden and disposed on the UI thread if AfterSelect never
        /// ran; it runs on the finalizer thread itself.
        /// </summary>
        ~TEleSteelStair()
        {
            if (null != m_formParam)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }
        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (!TGsGlobal.Application.m_RG)
            {
                message = "没有购买广厦Revit加工图模块";
                return Result.Failed;
            }

            // A form left from an earlier run is reused and only shown again if it is hidden.
            if (null == m_formParam)
            {
                m_formParam = new FormParamArrangeStairRebar();
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            // Works on the graph group's stored UI document, not on commandData, so that document
            // must already be set.
            TGsGlobal.States.GraphGroup.ZeroConcreteProtect(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            //载入标记
            TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_RebarTags, "\\装配", "GS-钢筋编号");
            TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_MultiCategoryTags, "\\装配", "GS-多类别类型名称标记");
            TGsGlobal.States.GraphGroup.AddRebarShareParams();
            return Result.Succeeded;
        }
        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Assumes BeforeSelect created the form; a null form makes this throw.
            if (m_formParam.Visible)
                m_formParam.Visible = false;
            m_formParam.Dispose();
            m_formParam = null;
            return Result.Succeeded;
        }
        protected override Result SingleProcess(float x, float y, Level downlevel, Level uplevel)
        {
            Result result = Result.Succeeded;
            // The collector holds every generic-model family instance, so the graph group must
            // find the stair under the point.
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

            double xx, yy;
            xx = yy = 0;
            // Converts the pick from user to device coordinates; downlevel is not used, and only
            // uplevel is passed on.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref xx, ref yy);
            TGsGlobal.States.GraphGroup.SingleSteelPMPrecastStair(collector, xx, yy, uplevel);

            return result;
        }
        protected override Result RectProcess(float x1, float y1, float x2, float y2, Level downlevel, Level uplevel, bool bRectCross)
        {
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

            double xx1, yy1, xx2, yy2;
            xx1 = yy1 = xx2 = yy2 = 0;
            TGsGlobal.States.GraphGroup.UserToDevice(x1, y1, ref xx1, ref yy1);
            TGsGlobal.States.GraphGroup.UserToDevice(x2, y2, ref xx2, ref yy2);
            // Both corners are converted separately; bRectCross is passed on unchanged to choose
            // crossing or window matching.
            TGsGlobal.States.GraphGroup.RectSteelPMPrecastStair(collector, xx1, yy1, xx2, yy2, uplevel, bRectCross);
            return Result.Succeeded;
        }
        override public void SetSelFilter()
        {
            // Installs the stair filter used while picking.
            m_selFilter = new TDelPrecastSelectionFilter();
        }
        protected override Result ProcessFor3D(IList<Element> eList)
        {

            // 3D picks pass the selected elements on with no coordinate conversion.
            TGsGlobal.States.GraphGroup.ElementSteelStair(eList);
            return Result.Succeeded;
        }
    }
}
