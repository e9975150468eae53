/*
 * Sets up the rebar clash check on TEleCrashSteel: the precision, two switches and two colors.
 * Each color button opens a modal color dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using C = PrivoNia.TEleCrashSteel;

namespace PrivoNia
{
    public class FormParamCrashRebar : FormParamBase
    {
        public FormParamCrashRebar()
            : base(null, "钢筋碰撞")
        {
            AddSelectMethod();
            AddFloat("碰撞精度", C.m_precsion, f => C.m_precsion = f);
            AddCheck("忽略同一构件内的钢筋", C.m_bIgnoreSelf, b => C.m_bIgnoreSelf = b);
            AddCheck("恢复钢筋颜色", C.m_bResetColor, b => C.m_bResetColor = b);
            // Only a confirmed dialog stores the color and calls SetDefaultDisplayColorBackup,
            // while the clash color button stores its color alone.
            AddButton("钢筋颜色...", delegate
            {
                Color color;
                if (PickColor(C.m_defaultColor, out color))
                {
                    C.m_defaultColor = color;
                    C.SetDefaultDisplayColorBackup();
                }
            });
            AddButton("碰撞钢筋颜色...", delegate
            {
                Color color;
                if (PickColor(C.m_warningColor, out color))
                {
                    C.m_warningColor = color;
                }
            });
        }

        /// <summary>
        /// Shows the color dialog starting at old. It returns true only on OK, and on any other
        /// result it hands back old unchanged.
        /// </summary>
        private static bool PickColor(Color old, out Color color)
        {
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = old;
                bool bOK = dlg.ShowDialog() == DialogResult.OK;
                color = bOK ? dlg.Color : old;
                return bOK;
            }
        }
    }
}
