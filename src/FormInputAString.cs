using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 输入一个字符串; the checker, when given, must accept the text before OK closes the dialog.
    /// </summary>
    public class FormInputAString : Form
    {
        public string Value;
        private IADataChecker m_checker;
        private TextBox m_tbxValue;

        public FormInputAString(string sPrompt, string sDefault, IADataChecker checker)
        {
            m_checker = checker;
            Value = sDefault;
            Text = "输入";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = sPrompt, Location = new Point(12, 12), AutoSize = true });
            m_tbxValue = new TextBox { Text = sDefault, Location = new Point(12, 35), Width = 260 };
            Button btnOk = new Button { Text = "确定", Location = new Point(116, 70), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(197, 70), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { m_tbxValue, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(285, 105);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string sValue = m_tbxValue.Text.Trim();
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
