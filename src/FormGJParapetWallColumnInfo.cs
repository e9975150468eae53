using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 钢结构模板女儿墙柱信息窗口. Heights are kept in m and shown in mm; 0 means no column on that side.
    /// </summary>
    public class FormGJParapetWallColumnInfo : Form
    {
        public FormGJTemplate m_formGJTemplate = null;
        public CGJParapetWallColumnInfo m_cParapetWallColumnInfo = new CGJParapetWallColumnInfo();
        private TextBox tbxLeftHeight, tbxRightHeight;

        public FormGJParapetWallColumnInfo(FormGJTemplate form)
        {
            m_formGJTemplate = form;
            m_cParapetWallColumnInfo.Copy(form.GetCurSpanInfo().m_cParapetWallColumnInfo);
            Text = "女儿墙柱信息";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "左柱高度(mm)", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "右柱高度(mm)", Location = new Point(12, 45), AutoSize = true });
            tbxLeftHeight = new TextBox { Location = new Point(110, 12), Width = 100, Text = (m_cParapetWallColumnInfo.m_dLeftColumnheight * 1000).ToString("0.###", CultureInfo.InvariantCulture) };
            tbxRightHeight = new TextBox { Location = new Point(110, 42), Width = 100, Text = (m_cParapetWallColumnInfo.m_dRightColumnheight * 1000).ToString("0.###", CultureInfo.InvariantCulture) };
            Button btnOk = new Button { Text = "确定", Location = new Point(40, 80), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(125, 80), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { tbxLeftHeight, tbxRightHeight, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(230, 115);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            double dLeft, dRight;
            if (!double.TryParse(tbxLeftHeight.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dLeft) || dLeft < 0 || dLeft > 1000000)
            {
                MessageBox.Show("左柱高度取值范围[0,1000000]mm");
                tbxLeftHeight.Focus();
                return;
            }
            if (!double.TryParse(tbxRightHeight.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dRight) || dRight < 0 || dRight > 1000000)
            {
                MessageBox.Show("右柱高度取值范围[0,1000000]mm");
                tbxRightHeight.Focus();
                return;
            }
            m_cParapetWallColumnInfo.m_dLeftColumnheight = dLeft * 0.001;
            m_cParapetWallColumnInfo.m_dRightColumnheight = dRight * 0.001;
            DialogResult = DialogResult.OK;
        }
    }
}
