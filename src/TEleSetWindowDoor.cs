/*
 * Places a door or window frame at a pick between two columns, choosing between them with a static
 * flag. One parameter class holds door, window and wall-purlin section defaults, kept in a single
 * static instance. BeforeSelect opens FormParamWindowDoor modeless. Each pick in
 * SingleProcessForLM refuses to place if the form holds an error message; otherwise it derives an
 * angle from the sketch plane and calls SetDoorWinCol. AfterSelect disposes the form, and
 * GetParamWindowHandle exposes the form's handle.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
using CyriLin;

namespace PrivoNia
{
    //布置门窗的参数
    public class CSetWindowDoorParam
    {

        public bool bDoorMiddle = true;
        /// <summary>
        /// No initializer, so the door bottom height starts at 0, while the window's starts at 2.0.
        /// </summary>
        public float fDoorBottomH;

        public float fDoorB = 3.0f;
        public float fDoorH = 5.0f;
        public float fDoorB1 = 1.5f;
        public string sDoorSectLibName = "薄壁卷边槽钢";
        public string sDoorSectName = "C80x40x15x2.0";

        public bool bWindowMiddle = true;
        public bool bBarTypeWindow = false;
        public float fWindowB = 3.0f;
        public float fWindowH = 2.0f;
        public float fWindowB1 = 1.5f;
        public float fWindowBottomH = 2.0f;
        public string sWindowSectLibName = "薄壁卷边槽钢";
        public string sWindowSectName = "C80x40x15x2.0";


        public string sWallPurlinSectLibName = "薄壁卷边槽钢";
        public string sWallPurlinSectName = "C80x40x15x2.0";
    }

    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleSetWindowDoor : TSectionPickPointElement
    {
        /// <summary>
        /// Static flag passed to SetDoorWinCol to choose door or window; it keeps its value between
        /// runs.
        /// </summary>
        public static bool m_bIsDoor = true;

        /// <summary>
        /// One static parameter object serves both doors and windows, shared by all instances of
        /// the command.
        /// </summary>
        public static CSetWindowDoorParam m_cSetWindowDoorParam = new CSetWindowDoorParam();

        /// <summary>
        /// Public; set in BeforeSelect and cleared in AfterSelect, so it is only valid between
        /// them.
        /// </summary>
        public FormParamWindowDoor m_cFormParamWindowDoor;

        public TEleSetWindowDoor()
        {
            m_sCommandName = "布置门窗";
            m_sPrompts.Add("点选要布置门窗的轴线 [按ESC键退出]");
            m_sPrompts.Add("点选要布置门窗两柱之间的一点 [按ESC键退出]");
            m_sDelWarnings.Add("稍微偏离了轴");

            m_bReadAxis = false;
            m_bReadWall = false;
            m_bReadCol = false;
            m_bReadBeam = false;
            m_bReadSlab = false;
            m_bNeedDefaultView = false;
        }

        /// <summary>
        /// Finalizer on the GC thread; it defers closing to CloseOnUiThread rather than touching
        /// the form.
        /// </summary>
        ~TEleSetWindowDoor()
        {
            if (m_cFormParamWindowDoor != null)
            {
                TGsGlobal.CloseOnUiThread(m_cFormParamWindowDoor);
                m_cFormParamWindowDoor = null;
            }
        }

        protected override Result BeforeSelect(ExternalCommandData commandData, ref string message)
        {
            if (m_cFormParamWindowDoor == null)
            {
                m_cFormParamWindowDoor = new FormParamWindowDoor();
                m_cFormParamWindowDoor.Show(TGsGlobal.Application.MdiClientWindowHandle);
            }
            if (m_cFormParamWindowDoor.Visible != true)
            {
                m_cFormParamWindowDoor.Visible = true;
            }

            // Returns focus to the main MDI client so the picks go to the view rather than the
            // form.
            WinAPI.SetFocus(TGsGlobal.Application.MdiClientWindowHandle.Handle);

            return Result.Succeeded;
        }

        protected override Result AfterSelect(ExternalCommandData commandData, ref string message)
        {
            // The null check makes AfterSelect safe to call when no form was created.
            if (m_cFormParamWindowDoor != null)
            {
                if (m_cFormParamWindowDoor.Visible == true)
                {
                    m_cFormParamWindowDoor.Visible = false;
                }
                m_cFormParamWindowDoor.Dispose();
                m_cFormParamWindowDoor = null;
            }

            return Result.Succeeded;
        }

        protected override Result SingleProcessForLM(float x, float y, float z)
        {
            // A non-null message means the form's data check failed; the message is shown and the
            // pick is skipped. Null means placement goes ahead.
            string sErrorMessage = m_cFormParamWindowDoor.m_sCheckDataErrorMessage;
            if (sErrorMessage != null)
            {
                System.Windows.Forms.MessageBox.Show(sErrorMessage);
                return Result.Succeeded;
            }

            // Needs a sketch plane on the active view; without one this line throws.
            XYZ normalXYZ = TGsGlobal.States.GraphGroup.m_activeUIDocument.ActiveView.SketchPlane.GetPlane().Normal;
            float fAngle = TGsGlobal.GetAngle(0, 0, (float)normalXYZ.X, (float)normalXYZ.Y);
            // Wraps once after adding 90: 300 gives 30, and exactly 360 is kept.
            if ((fAngle += 90.0f) > 360.0f)
            {
                fAngle -= 360.0f;
            }

            TGsGlobal.States.GraphGroup.SetDoorWinCol(x, y, z, fAngle, m_bIsDoor, m_cSetWindowDoorParam);
            return Result.Succeeded;
        }

        /// <summary>
        /// Dereferences the form, so it can only be called while the form exists, between
        /// BeforeSelect and AfterSelect.
        /// </summary>
        protected override IntPtr GetParamWindowHandle()
        {
            return m_cFormParamWindowDoor.Handle;
        }
    }
}
