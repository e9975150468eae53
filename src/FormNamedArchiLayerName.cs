using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 批量命名建筑层名: names are prefix + number + suffix, numbered upward from the start number.
    /// </summary>
    public class FormNamedArchiLayerName : Form
    {
        private int m_nLayerCount;
        private TextBox m_tbxPrefix, m_tbxStart, m_tbxSuffix;

        public FormNamedArchiLayerName(int nLayerCount)
        {
            m_nLayerCount = nLayerCount;
            Text = "批量命名建筑层名";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "前缀:", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "起始层号:", Location = new Point(12, 45), AutoSize = true });
            Controls.Add(new Label { Text = "后缀:", Location = new Point(12, 75), AutoSize = true });
            m_tbxPrefix = new TextBox { Text = "F", Location = new Point(90, 12), Width = 120 };
            m_tbxStart = new TextBox { Text = "0", Location = new Point(90, 42), Width = 120 };
            m_tbxSuffix = new TextBox { Text = "", Location = new Point(90, 72), Width = 120 };
            Button btnOk = new Button { Text = "确定", Location = new Point(54, 108), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(135, 108), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += delegate
            {
                int nStart;
                if (!int.TryParse(m_tbxStart.Text.Trim(), out nStart))
                {
                    MessageBox.Show("起始层号应为整数");
                    return;
                }
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { m_tbxPrefix, m_tbxStart, m_tbxSuffix, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(225, 145);
        }

        /// <summary>
        /// One name per storey row.
        /// </summary>
        public List<string> GetLayerNames()
        {
            int nStart;
            int.TryParse(m_tbxStart.Text.Trim(), out nStart);
            List<string> names = new List<string>();
            for (int i = 0; i < m_nLayerCount; i++)
                names.Add(m_tbxPrefix.Text.Trim() + (nStart + i) + m_tbxSuffix.Text.Trim());
            return names;
        }
    }
}
