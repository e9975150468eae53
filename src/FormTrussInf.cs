/*
 * An abstract dialog whose subclasses add one float row per value in AddRows. The rows and the
 * OK/Cancel buttons are built on Load from the shared general-info object. OK writes the values
 * back only when ApplyFloats succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 桁架总体信息: one number row a load value of TGsGlobal.States.m_cGeneralInform, saved on OK.
    /// </summary>
    public abstract class FormTrussInf : FormDialog
    {
        private int m_nRows;

        protected FormTrussInf(string sTitle)
            : base(sTitle)
        {
            Load += delegate
            {
                TGeneralInform inform = TGsGlobal.States.m_cGeneralInform;
                inform.GetGeneralInformSchemaData();
                AddRows(inform);
                // The buttons go below the last row. For example, 3 rows give y = 12 + 84 = 96.
                int y = 12 + 28 * m_nRows;
                AddOkCancel(96, y, new Size(265, y + 37), delegate
                {
                    if (!ApplyFloats())
                        return;
                    inform.SetGeneralInformSchemaData();
                    DialogResult = DialogResult.OK;
                });
            };
        }

        protected abstract void AddRows(TGeneralInform inform);

        protected void AddRow(string sLabel, float fValue, Action<float> setter)
        {
            // The post-increment places the first row at y 12 and the second at 40, and it counts
            // rows for the button position.
            AddFloatRow(sLabel, fValue, setter, 132, 12 + 28 * m_nRows++, 120);
        }
    }
}
