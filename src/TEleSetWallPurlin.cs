/*
 * Places wall purlins, with optional knee bracing, at a pick between two columns. Two parameter
 * classes hold defaults, and the command keeps one static instance of each. BeforeSelect opens
 * FormParamWallPurlin modeless. Each pick in SingleProcessForLM first asks the form to check and
 * apply its data, then derives an angle from the active view's sketch plane and passes both
 * parameter sets to SetWallPurlin. AfterSelect hides and disposes the form.
 */
using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using CyriLin;

namespace PrivoNia
{
    //墙檩的参数
    public class CSetWallPurlinParam
    {
        /// <summary>
        /// No initializer, so the mode starts at 0.
        /// </summary>
        public sbyte chWallPurlinMode;

        public string sWallPurlinMatName = "Q235";
        public string sWallPurlinSectLibName = "薄壁卷边槽钢";
        public string sWallPurlinSectName = "C160x60x20x2.5";

        public int iBackGuyNum = 1;
        public int iBackGuyDiam = 12;
        public string sBushingSectLibName = "圆钢";
        public string sBushingSectName = "D12";
        public string sLiningTubeSectLibName = "热轧无缝钢管";
        public string sLiningTubeSectName = "D32X3.0";
        public float fLeftShortDist = 0.01f;
        public float fRightShortDist = 0.01f;
        /// <summary>
        /// Six intervals of 1.0 by default, in a list created per instance.
        /// </summary>
        public System.Collections.Generic.List<double> dWallPurlinIntervals = new List<double>(new double[] { 1.0, 1.0, 1.0, 1.0, 1.0, 1.0 });
        public bool bTopBackGuy = true;
        public bool bDoorWinTopBackGuy = true;

        /// <summary>
        /// The end-wall outward setting is paired with the left and right distances below, both
        /// 0.20 by default.
        /// </summary>
        public bool bSetEndWallPurlinOut = true;
        public float fLeftOutDist = 0.20f;
        public float fRightOutDist = 0.20f;
    }

    //斜拉条的参数
    public class CSetKneeBracingParam
    {
        /// <summary>
        /// Starts at 0; chKneeBracingType below starts at 1.
        /// </summary>
        public sbyte chKneeBracingMode;

        public bool bSetKneeBracing = true;
        public string sKneeBracingMatName = "Q235";
        public string sKneeBracingSectLibName = "薄壁卷边槽钢";
        public string sKneeBracingSectName = "C160x60x20x2.5";
        public sbyte chKneeBracingType = 1;
        public bool bFor45 = true;
        public float fHoleEndDist = 0.18f;
        public float fHoleInterval = 0.06f;
        public int iBoltDiam = 8;
    }

    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleSetWallPurlin : TSectionPickPointElement
    {
        /// <summary>
        /// Static, so both parameter sets are shared by every instance and persist between runs in
        /// the same session.
        /// </summary>
        public static CSetWallPurlinParam m_cSetWallPurlinParam = new CSetWallPurlinParam();
        public static CSetKneeBracingParam m_cSetKneeBracingParam = new CSetKneeBracingParam();

        /// <summary>
        /// Public here, unlike the private form field of the other pick commands; it exists only
        /// between BeforeSelect and AfterSelect.
        /// </summary>
        public FormParamWallPurlin m_formParam;

        public TEleSetWallPurlin()
        {
            m_sCommandName = "布置墙檩";
            m_sPrompts.Add("点选要布置墙檩的轴线 [按ESC键退出]");
            m_sPrompts.Add("点选要布置墙檩两柱之间的一点 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            m_bNeedDefaultView = false;
        }

        /// <summary>
        /// Runs on the GC thread, so the form is passed to CloseOnUiThread instead of being closed
        /// directly.
        /// </summary>
        ~TEleSetWallPurlin()
        {
            if (m_formParam != null)
            {
                TGsGlobal.CloseOnUiThread(m_formParam);
                m_formParam = null;
            }
        }


        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            // Creates the form only once per command instance; later calls just make it visible
            // again.
            if (m_formParam == null)
            {
                m_formParam = new FormParamWallPurlin();
                m_formParam.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (m_formParam.Visible != true)
            {
                m_formParam.Visible = true;
            }

            // Focus goes back to the main MDI client after the form appears, so picks reach the
            // view.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Result.Succeeded;
        }

        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // Hides, disposes and nulls the form so the finalizer finds nothing left to close.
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
            // Requires the form created in BeforeSelect. When the check fails, the pick places
            // nothing and still returns Succeeded.
            if (!m_formParam.CheckAndSetData())
            {
                return Result.Succeeded;
            }

            // The active view needs a sketch plane, or this chain throws.
            XYZ normalXYZ = TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView.SketchPlane.GetPlane().Normal;
            float fAngle = TGsGlobal.GetAngle(0, 0, (float)normalXYZ.X, (float)normalXYZ.Y);
            // Adds 90 and wraps once: 300 becomes 390 and then 30; exactly 360 stays 360.
            if ((fAngle += 90.0f) > 360.0f)
            {
                fAngle -= 360.0f;
            }

            // Both the purlin and the knee-bracing parameters are passed, so bracing settings
            // travel with every purlin pick.
            TGsGlobal.States.GraphGroup.SetWallPurlin(x, y, z, fAngle, m_cSetWallPurlinParam, m_cSetKneeBracingParam);
            return Result.Succeeded;
        }
    }
}
