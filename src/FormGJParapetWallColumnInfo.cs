/*
 * Edits the left and right parapet column heights of the template's current span. It works on its
 * own object, loaded through Copy, which the caller reads after OK.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 钢结构模板女儿墙柱信息窗口. Heights are kept in m and shown in mm; 0 means no column on that side.
    /// </summary>
    public class FormGJParapetWallColumnInfo : FormDialog
    {
        public FormGJTemplate m_formGJTemplate = null;
        public CGJParapetWallColumnInfo m_cParapetWallColumnInfo = new CGJParapetWallColumnInfo();
        private TextBox tbxLeftHeight, tbxRightHeight;

        public FormGJParapetWallColumnInfo(FormGJTemplate form)
            : base("女儿墙柱信息")
        {
            m_formGJTemplate = form;
            m_cParapetWallColumnInfo.Copy(form.GetCurSpanInfo().m_cParapetWallColumnInfo);
            ShowInTaskbar = false;
            // Heights are stored in metres and shown in mm with up to three decimals, so 3.2 is
            // shown as 3200.
            tbxLeftHeight = AddTextRow("左柱高度(mm)", (m_cParapetWallColumnInfo.m_dLeftColumnheight * 1000).ToString("0.###", CultureInfo.InvariantCulture), 110, 12, 100);
            tbxRightHeight = AddTextRow("右柱高度(mm)", (m_cParapetWallColumnInfo.m_dRightColumnheight * 1000).ToString("0.###", CultureInfo.InvariantCulture), 110, 42, 100);
            AddOkCancel(40, 80, new Size(230, 115), btnOk_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            double dLeft, dRight;
            // Accepts 0 to 1000000 mm; the box that holds the bad value gets focus.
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
            // Converted back to metres only after both values pass, so a failed check leaves both
            // fields unchanged.
            m_cParapetWallColumnInfo.m_dLeftColumnheight = dLeft * 0.001;
            m_cParapetWallColumnInfo.m_dRightColumnheight = dRight * 0.001;
            DialogResult = DialogResult.OK;
        }
    }
}
