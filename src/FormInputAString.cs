/*
 * Shows a prompt and one text box. OK trims the text and lets the optional checker accept or
 * reject it; only then does it store the text in Value and close with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 输入一个字符串; the checker, when given, must accept the text before OK closes the dialog.
    /// </summary>
    public class FormInputAString : FormDialog
    {
        public string Value;
        private IADataChecker m_checker;
        private TextBox m_tbxValue;

        public FormInputAString(string sPrompt, string sDefault, IADataChecker checker)
            : base("输入")
        {
            m_checker = checker;
            // Value starts as the default, so a caller that reads it after Cancel gets sDefault
            // back.
            Value = sDefault;
            Controls.Add(new Label { Text = sPrompt, Location = new Point(12, 12), AutoSize = true });
            m_tbxValue = new TextBox { Text = sDefault, Location = new Point(12, 35), Width = 260 };
            Controls.Add(m_tbxValue);
            AddOkCancel(116, 70, new Size(285, 105), btnOk_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string sValue = m_tbxValue.Text.Trim();
            // With no checker, any text is accepted, even an empty one, and a failed check keeps
            // the dialog open with focus on the box.
            if (m_checker != null && !m_checker.Check(sValue))
            {
                MessageBox.Show(m_checker.ErrorInfo);
                m_tbxValue.Focus();
                return;
            }
            Value = sValue;
            DialogResult = DialogResult.OK;
        }
    }
}
