/*
 * Arranges reinforcement in precast bay-window family instances picked by point, by rectangle or
 * in 3D, and hands the work to the shared TGraphGroup held in TGsGlobal.States. Before any pick is
 * processed, BeforeSelect shows the parameter form, calls ZeroConcreteProtect, loads two tag
 * family symbols and adds the rebar shared parameters. Point and rectangle picks are converted
 * from user to device coordinates and matched against every generic-model family instance in the
 * document. 3D picks go directly to ElementSteelBayWindow. AfterSelect hides and disposes the
 * form, and the static settings persist between runs.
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
    class TEleSteelBayWindow : TSelectPointElement
    {
       //是否自动绘制模板
        static public bool m_bAutoFormWorkDraw = true;
        //保护层厚
        static public float m_fProtect = 0.02f;
        //配筋
        static public string m_sHornSteel = "&8@100";

        /// <summary>
        /// Rebar spec strings for the bottom, top and lateral parts; this class stores them but
        /// never reads them.
        /// </summary>
        static public string m_sUpSteelForBottom = "&10@200";
        static public string m_sDownSteelForBottom = "&8@200";
        static public string m_sHornSteelForBottom = "&8@100";

        static public string m_sUpSteelForTop = "&10@200";
        static public string m_sDownSteelForTop = "&8@200";
        static public string m_sHornSteelForTop = "&8@100";

        static public string m_sHornSteelForLateral = "&8@200";
        static public string m_sVertSteelForLateral = "&8@200";
        //吊装构件族
        static public string m_bHangerFamilyName = "GS-临时支撑预埋螺母";
        /// <summary>
        /// Family and type names for the hanger and support parts; both pairs default to the same
        /// family and type.
        /// </summary>
        static public string m_bHangerName = "MJ2";
        static public string m_bSupportFamilyName = "GS-临时支撑预埋螺母";
        static public string m_bSupportName = "MJ2";


        /// <summary>
        /// Four slots in each array, allocated once and shared by every instance; this class never
        /// fills them.
        /// </summary>
        static public FamilyInstance[] m_pMJ1s = new FamilyInstance[4];
        static public FamilyInstance[] m_pMJ2s = new FamilyInstance[4];

        //设置钢筋
        static public Rebar[] m_pUpSpanSteels = new Rebar[12];
        /// <summary>
        /// Twelve slots each for upper and lower span rebar and twenty for lateral rebar, only
        /// allocated here.
        /// </summary>
        static public Rebar[] m_pDownSpanSteels = new Rebar[12];
        static public Rebar[] m_pLateralSteels = new Rebar[20];

        /// <summary>
        /// Created in BeforeSelect and disposed in AfterSelect; the finalizer closes it if it is
        /// still set.
        /// </summary>
        FormParamArrangeBayWindowRebar m_formParam = null;
        //删除预制构件过滤器
        public class TDelPrecastSelectionFilter : ISelectionFilter
        {
            /// <summary>
            /// Accepts only elements whose exact type is FamilyInstance and whose family name
            /// contains the fixed bay-window marker; references are never accepted.
            /// </summary>
            public bool AllowElement(Element ele)
            {
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    if (((FamilyInstance)ele).Symbol.Family.Name.Contains("预制凸窗"))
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
        public TEleSteelBayWindow()
        {
            m_sCommandName = "排布凸窗筋";
            m_sPrompts.Add("单选预制凸窗[按ESC键退出]");
            m_sPrompts.Add("窗选预制凸窗[按ESC键退出]");
            m_sPrompts.Add("交选预制凸窗[按ESC键退出]");
            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
        }
        ~TEleSteelBayWindow()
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
                m_formParam = new FormParamArrangeBayWindowRebar();
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (!m_formParam.Visible)
                m_formParam.Visible = true;
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            // Works on the graph group's stored UI document rather than on commandData, so that
            // document must already be set when this runs.
            TGsGlobal.States.GraphGroup.ZeroConcreteProtect(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            //载入标记
            TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_MultiCategoryTags, "\\装配", "GS-多类别类型名称标记");
            // Loads the rebar tag symbol; the multi-category tag above is loaded first, and then
            // the shared rebar parameters are added.
            TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_RebarTags, "\\装配", "GS-钢筋编号");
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
            // The collector holds every generic-model family instance, not only bay windows, so
            // the graph group must find the instance under the point.
            FilteredElementCollector collector = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

            double xx, yy;
            xx = yy = 0;
            // The pick arrives in user coordinates and is converted before use; downlevel is not
            // used, and only uplevel is passed on.
            TGsGlobal.States.GraphGroup.UserToDevice(x, y, ref xx, ref yy);
            TGsGlobal.States.GraphGroup.SingleSteelPMPrecastBayWindow(collector, xx, yy, uplevel);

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
            TGsGlobal.States.GraphGroup.RectSteelPMPrecastBayWindow(collector, xx1, yy1, xx2, yy2, uplevel, bRectCross);
            return Result.Succeeded;
        }
        override public void SetSelFilter()
        {
            // Installs the bay-window filter used while picking.
            m_selFilter = new TDelPrecastSelectionFilter();
        }
        protected override Result ProcessFor3D(IList<Element> eList)
        {
            
            // 3D picks skip coordinate conversion and pass the selected elements as they are.
            TGsGlobal.States.GraphGroup.ElementSteelBayWindow(eList);
            return Result.Succeeded;
        }
    }
}
