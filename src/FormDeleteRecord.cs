using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 删除参数表记录: the first choice deletes only the members, the second also their type and row.
    /// </summary>
    public class FormDeleteRecord : Form
    {
        public bool m_bOnlyDeleteFamilyInstance = true;
        private RadioButton m_rbnOnlyInstance;

        public FormDeleteRecord(string sTitle, string sOnlyInstance, string sWithType)
        {
            Text = string.IsNullOrEmpty(sTitle) ? "删除" : sTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            m_rbnOnlyInstance = new RadioButton { Text = string.IsNullOrEmpty(sOnlyInstance) ? "只删除构件" : sOnlyInstance, Location = new Point(15, 12), AutoSize = true, Checked = true };
            RadioButton rbnWithType = new RadioButton { Text = string.IsNullOrEmpty(sWithType) ? "同时删除构件和截面" : sWithType, Location = new Point(15, 40), AutoSize = true };
            Button btnOk = new Button { Text = "确定", Location = new Point(60, 75), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Location = new Point(145, 75), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += delegate { m_bOnlyDeleteFamilyInstance = m_rbnOnlyInstance.Checked; };
            Controls.AddRange(new Control[] { m_rbnOnlyInstance, rbnWithType, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(240, 110);
        }
    }
}
