/*
 * Places column-to-column bracing at a picked point in one of six layouts. Six parameter classes
 * hold the per-layout defaults, and the command keeps one static instance of each plus a static
 * selector. BeforeSelect opens the parameter form modeless. Each pick arrives in
 * SingleProcessForLM as x, y, z, which derives an angle from the active view's sketch plane and
 * passes point, angle and the selected layout's parameters to the graph group. AfterSelect closes
 * the form.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using CyriLin;


namespace PrivoNia
{
    /////////////////////////////柱间布置的参数
    //柱间支撑类型0参数
    public class CSetColSupport0Param
    {
        /// <summary>
        /// Has no initializer, so it starts at 0, unlike the 4.5 default of the other layouts' fH1.
        /// </summary>
        public float fH1;
        public string sSupportMatName = "Q235";
        public float fH2 = 6.0f;
        public string sSupportSectLibName = "热轧等边角钢";
        public string sSupportSectName = "L90x6";
    }
    //柱间支撑类型1参数
    public class CSetColSupport1Param
    {
        public string sSupportMatName = "Q235";
        public float fH1 = 4.5f;
        public float fH2 = 6.0f;
        /// <summary>
        /// iN appears only in layout 1 among the six classes; its default is 4.
        /// </summary>
        public int iN = 4;
        public string sUpSupportSectLibName = "热轧等边角钢";
        public string sUpSupportSectName = "L90x6";

        public string sHornSupportSectLibName = "热轧等边角钢";
        public string sHornSupportSectName = "L90x6";

        public string sDownSupportSectLibName = "热轧等边角钢";
        public string sDownSupportSectName = "L90x6";
    }
    //柱间支撑类型2参数
    public class CSetColSupport2Param
    {
        /// <summary>
        /// Layouts 2, 3 and 4 have identical fields and defaults; being separate classes with
        /// separate static instances, each layout keeps its own values.
        /// </summary>
        public bool bOnlyUpSupport = false;
        public string sSupportMatName = "Q235";
        public float fH1 = 4.5f;
        public float fH2 = 6.0f;
        public string sUpSupportSectLibName = "热轧等边角钢";
        public string sUpSupportSectName = "L90x6";

        public string sHornSupportSectLibName = "热轧等边角钢";
        public string sHornSupportSectName = "L90x6";

        public string sDownSupportSectLibName = "热轧等边角钢";
        public string sDownSupportSectName = "L90x6";
    }
    //柱间支撑类型3参数
    public class CSetColSupport3Param
    {
        public bool bOnlyUpSupport = false;
        public string sSupportMatName = "Q235";
        public float fH1 = 4.5f;
        public float fH2 = 6.0f;
        public string sUpSupportSectLibName = "热轧等边角钢";
        public string sUpSupportSectName = "L90x6";

        public string sHornSupportSectLibName = "热轧等边角钢";
        public string sHornSupportSectName = "L90x6";

        public string sDownSupportSectLibName = "热轧等边角钢";
        public string sDownSupportSectName = "L90x6";
    }
    //柱间支撑类型4参数
    public class CSetColSupport4Param
    {
        public bool bOnlyUpSupport = false;
        public string sSupportMatName = "Q235";
        public float fH1 = 4.5f;
        public float fH2 = 6.0f;
        public string sUpSupportSectLibName = "热轧等边角钢";
        public string sUpSupportSectName = "L90x6";

        public string sHornSupportSectLibName = "热轧等边角钢";
        public string sHornSupportSectName = "L90x6";

        public string sDownSupportSectLibName = "热轧等边角钢";
        public string sDownSupportSectName = "L90x6";
    }
    //柱间支撑类型5参数
    public class CSetColSupport5Param
    {
        public string sSupportMatName = "Q235";
        public float fH = 4.5f;
        /// <summary>
        /// An int array with two entries of 1 by default; every instance gets its own array from
        /// the initializer.
        /// </summary>
        public int[] fHRatios = new int[] { 1, 1 };
        public bool bSetHornSupport = true;

        public string sSupportSectLibName = "热轧等边角钢";
        public string sSupportSectName = "L90x6";

        public string sHornSupportSectLibName = "热轧等边角钢";
        public string sHornSupportSectName = "L90x6";
    }

    //布置柱间支撑
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleSetColSupport : TSectionPickPointElement
    {
        /// <summary>
        /// Selector for SingleProcessForLM: 0 to 5 pick the matching parameter object and
        /// SetColSupport call. Any other value places nothing, yet the pick still returns
        /// Succeeded.
        /// </summary>
        public static sbyte m_chColSupport = 0;

        /// <summary>
        /// Static, so these objects are shared by every instance of the command and outlive each
        /// run; a layout's values stay as they were when the user switches layouts and back.
        /// </summary>
        public static CSetColSupport0Param m_cSetColSupport0Param = new CSetColSupport0Param();
        public static CSetColSupport1Param m_cSetColSupport1Param = new CSetColSupport1Param();
        public static CSetColSupport2Param m_cSetColSupport2Param = new CSetColSupport2Param();
        public static CSetColSupport3Param m_cSetColSupport3Param = new CSetColSupport3Param();
        public static CSetColSupport4Param m_cSetColSupport4Param = new CSetColSupport4Param();
        public static CSetColSupport5Param m_cSetColSupport5Param = new CSetColSupport5Param();

        /// <summary>
        /// Owned per command instance: created in BeforeSelect, hidden, disposed and nulled in
        /// AfterSelect, with the finalizer covering the case where AfterSelect never ran.
        /// </summary>
        private FormGJColSupport m_formParam;

        public TEleSetColSupport()
        {
            m_sCommandName = "布置柱间支撑";
            // Two prompts are queued, one for the axis pick and one for the point between two
            // columns.
            m_sPrompts.Add("点选要布置柱间支撑的轴线 [按ESC键退出]");
            m_sPrompts.Add("点选要布置柱间支撑两柱之间的一点 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            m_bNeedDefaultView = false;
        }

        /// <summary>
        /// Finalizers run on the GC thread, and WinForms controls belong to the thread that made
        /// them, so the form is handed to TGsGlobal.CloseOnUiThread rather than closed here.
        /// </summary>
        ~TEleSetColSupport()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // Lazy creation means a second BeforeSelect on the same instance reuses the existing
            // form instead of opening another window.
            if (m_formParam == null)
            {
                m_formParam = new FormGJColSupport();
                // Show with an owner handle is modeless: it returns at once, so picking can
                // proceed while the form stays over the main window.
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (m_formParam.Visible != true)
            {
                m_formParam.Visible = true;
            }

            // After the form is shown, focus is put back on the main MDI client window so the
            // picks that follow go to the view.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);
            return Result.Succeeded;
        }

        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // The null check lets AfterSelect run even if no form exists; hiding, disposing and
            // nulling leave the finalizer nothing to do.
            if (m_formParam != null)
            {
                if (m_formParam.Visible == true)
                {
                    m_formParam.Visible = false;
                }
                m_formParam.Dispose();
                m_formParam = null;
            }

            return Result.Succeeded;
        }

        protected override Result SingleProcessForLM(float x, float y, float z)
        {
            // The active view must have a sketch plane; if it has none, this chain throws before
            // anything is placed.
            XYZ normalXYZ = TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView.SketchPlane.GetPlane().Normal;
            // The angle comes from the X and Y components of the plane's normal, measured from the
            // origin; Z is ignored.
            float fAngle = TGsGlobal.GetAngle(0, 0, (float)normalXYZ.X, (float)normalXYZ.Y);
            // The +90 turns the normal's direction to run along the plane in plan, wrapping once.
            // For example, 300 becomes 390 and then 30. A result of exactly 360 stays 360, because
            // the test is strict.
            if ((fAngle += 90.0f) > 360.0f)
            {
                fAngle -= 360.0f;
            }

            // Only one branch runs per pick, chosen by the static selector at the moment of the
            // click.
            if (m_chColSupport == 0)
            {
                TGsGlobal.States.GraphGroup.SetColSupport0(x, y, z, fAngle, m_cSetColSupport0Param);
            }
            else if (m_chColSupport == 1)
            {
                TGsGlobal.States.GraphGroup.SetColSupport1(x, y, z, fAngle, m_cSetColSupport1Param);
            }
            else if (m_chColSupport == 2)
            {
                TGsGlobal.States.GraphGroup.SetColSupport2(x, y, z, fAngle, m_cSetColSupport2Param);
            }
            else if (m_chColSupport == 3)
            {
                TGsGlobal.States.GraphGroup.SetColSupport3(x, y, z, fAngle, m_cSetColSupport3Param);
            }
            else if (m_chColSupport == 4)
            {
                TGsGlobal.States.GraphGroup.SetColSupport4(x, y, z, fAngle, m_cSetColSupport4Param);
            }
            else if (m_chColSupport == 5)
            {
                TGsGlobal.States.GraphGroup.SetColSupport5(x, y, z, fAngle, m_cSetColSupport5Param);
            }

            return Result.Succeeded;
        }
    }
}
