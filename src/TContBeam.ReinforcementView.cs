/*
 * Picks one of four shared reinforcement views for this beam: it reads the label anchor for the
 * current numbering mode, finds the beam direction there, then sorts by number text into major or
 * secondary views and by angle into X or Y.
 */
using System;
using System.Linq;
using Autodesk.Revit.DB;
using WD = System.Windows;
using System.Drawing;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;
using System.Windows.Media;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;

namespace PrivoNia
{
    #region //平面图梁
    public partial class TContBeam : TWGraph
    {
        #region//GetBeamView 获取梁视图
        public View GetBeamView()
        {
            float m_x, m_y;
            float m_z;
            float m_Angle = 0;
            float zup = 0, zdown = 0, width = 0, height = 0, angle = 0;

            // Zero selects the simnumpos anchor; any other value selects connumpos.
            if (numshow == 0)
            {
                m_x = simnumpos.x;
                m_y = simnumpos.y;
                m_z = simnumpos.l;
            }
            else
            {
                m_x = connumpos.x;
                m_y = connumpos.y;
                m_z = connumpos.l;
            }

            // Only the angle output is used below.
            FindAPosOnBeam(m_z, ref m_x, ref m_y, ref zup, ref zdown,
                             ref angle, ref width, ref height, ref m_Angle);

            string bStr = GetBeamNumber(angle);

            // This is a substring match, so any number containing one of these codes counts as
            // major.
            if (bStr.Contains("KL") || bStr.Contains("LL") || bStr.Contains("KZL") ||
                bStr.Contains("TZL") || bStr.Contains("XL"))
            {
                // Bounds are exclusive: 90 or 270 go to Y, while exactly 45, 135, 225 or 315 fall
                // to X.
                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                    return TGsGlobal.WStates.GraphGroup.m_pMajorYBeamSteelView;
                else
                    return TGsGlobal.WStates.GraphGroup.m_pMajorXBeamSteelView;
            }

            if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                return TGsGlobal.WStates.GraphGroup.m_pSecondYBeamSteelView;
            else
                return TGsGlobal.WStates.GraphGroup.m_pSecondXBeamSteelView;
        }
        #endregion
    }
    #endregion
}
