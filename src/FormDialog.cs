using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// Fixed modal dialog laid out by hand, with OK and Cancel; OK runs the subclass's check, which
    /// closes the dialog when the input is taken.
    /// </summary>
    public class FormDialog : Form
    {
        private List<TextBox> m_tbxFloats = new List<TextBox>();
        private List<Action<float>> m_floatSetters = new List<Action<float>>();

        public FormDialog(string sTitle)
        {
            Text = sTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// A label at the left and its text box at x, y (the box right after the label in Controls).
        /// </summary>
        protected TextBox AddTextRow(string sLabel, string sValue, int x, int y, int nWidth)
        {
            Controls.Add(new Label { Text = sLabel, Location = new Point(12, y + 3), AutoSize = true });
            TextBox tbx = new TextBox { Text = sValue, Location = new Point(x, y), Width = nWidth };
            Controls.Add(tbx);
            return tbx;
        }

        protected void AddFloatRow(string sLabel, float fValue, Action<float> setter, int x, int y, int nWidth)
        {
            m_tbxFloats.Add(AddTextRow(sLabel, fValue.ToString(CultureInfo.InvariantCulture), x, y, nWidth));
            m_floatSetters.Add(setter);
        }

        /// <summary>
        /// The number rows take their values only when every one holds a number not below 0.
        /// </summary>
        protected bool ApplyFloats()
        {
            float[] fValues = new float[m_tbxFloats.Count];
            for (int i = 0; i < m_tbxFloats.Count; i++)
            {
                if (!float.TryParse(m_tbxFloats[i].Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValues[i]) || fValues[i] < 0)
                {
                    MessageBox.Show("请输入不小于0的数值");
                    m_tbxFloats[i].Focus();
                    return false;
                }
            }
            for (int i = 0; i < fValues.Length; i++)
                m_floatSetters[i](fValues[i]);
            return true;
        }

        /// <summary>
        /// OK at x, y and Cancel beside it; the client area is sized to clientSize. Without onOk, OK just closes.
        /// </summary>
        protected void AddOkCancel(int x, int y, Size clientSize, EventHandler onOk)
        {
            Button btnOk = new Button { Text = "确定", Location = new Point(x, y), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(x + 81, y), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            if (onOk == null)
                btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += onOk;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = clientSize;
        }
    }
}
