using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 输入一个参数(模板名称等); the checker must accept the text before OK closes the dialog.
    /// </summary>
    public class FormInputAParameter : Form
    {
        /// <summary>
        /// A name must not be empty and must be usable as a file name, since templates are saved by name.
        /// </summary>
        public class RenameChecker : IADataChecker
        {
            public override bool Check(string sValue)
            {
                if (string.IsNullOrEmpty(sValue))
                {
                    this.ErrorInfo = "名称不能为空";
                    return false;
                }
                if (sValue.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || sValue.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
                {
                    this.ErrorInfo = "名称中不能含有\\/:*?\"<>|等字符";
                    return false;
                }
                return true;
            }
        }

        public string m_sValue;
        private IADataChecker m_checker;
        private TextBox m_tbxValue;

        public FormInputAParameter(string sPrompt, string sDefault, IADataChecker checker)
        {
            m_checker = checker;
            m_sValue = sDefault;
            Text = "输入参数";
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
            m_sValue = sValue;
            DialogResult = DialogResult.OK;
        }
    }
}
