/*
 * Edits the wind-resisting column settings of the template's current span. The constructor loads
 * the span's values into this dialog's own CGJWindResistingColumnInfo and shows lengths in mm. The
 * OK handler parses the text back to metres, checks the intervals against the span length and
 * writes the result into that same object. The span's own info is not written here, so the caller
 * reads m_cWindResistingColumnInfo after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 钢结构模板抗风柱信息窗口. Intervals and offset are kept in m and shown in mm.
    /// </summary>
    public class FormGJWindResistingColumnInfo : FormDialog
    {
        public FormGJTemplate m_formGJTemplate = null;
        public CGJWindResistingColumnInfo m_cWindResistingColumnInfo = new CGJWindResistingColumnInfo();
        private TextBox tbxIntervals, tbxOffset;
        private CheckBox cbxTransferVerticalForce;

        public FormGJWindResistingColumnInfo(FormGJTemplate form)
            : base("抗风柱信息")
        {
            m_formGJTemplate = form;
            m_cWindResistingColumnInfo.Copy(form.GetCurSpanInfo().m_cWindResistingColumnInfo);
            ShowInTaskbar = false;
            List<string> sIntervals = new List<string>();
            foreach (double dValue in m_cWindResistingColumnInfo.m_dIntervals)
                sIntervals.Add((dValue * 1000).ToString("0.###", CultureInfo.InvariantCulture));
            Controls.Add(new Label { Text = "当前跨跨度(mm)  " + (form.GetCurSpanInfo().m_dSpanLength * 1000).ToString("0.###", CultureInfo.InvariantCulture), Location = new Point(12, 12), AutoSize = true });
            tbxIntervals = AddTextRow("柱间距d1,..,dn(mm)", string.Join(",", sIntervals), 130, 37, 150);
            tbxOffset = AddTextRow("偏心(mm)", (m_cWindResistingColumnInfo.m_dOffset * 1000).ToString("0.###", CultureInfo.InvariantCulture), 130, 67, 150);
            cbxTransferVerticalForce = new CheckBox { Text = "抗风柱承受竖向力", Location = new Point(12, 97), AutoSize = true, Checked = m_cWindResistingColumnInfo.m_bTransferVerticalForce };
            Controls.Add(cbxTransferVerticalForce);
            AddOkCancel(70, 130, new Size(300, 165), btnOk_Click);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            List<double> dIntervals = new List<double>();
            double dSum = 0, dValue;
            // Splits on ASCII comma, full-width comma and space and drops empty pieces, so "3000,
            // 4500" and "3000,,4500" both give two values, and an empty box gives none.
            foreach (string sItem in tbxIntervals.Text.Split(new char[] { ',', '，', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each interval must parse and lie in (0, 1000000] mm. The message numbers the bad
                // item from 1, so a bad second item is reported as d2.
                if (!double.TryParse(sItem, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue) || dValue <= 0 || dValue > 1000000)
                {
                    MessageBox.Show(string.Format("请检查柱间距d{0}的有效性、取值范围(0,1000000]mm", dIntervals.Count + 1));
                    tbxIntervals.Focus();
                    return;
                }
                dIntervals.Add(dValue * 0.001);
                dSum += dValue * 0.001;
            }
            double dSpanLength = m_formGJTemplate.GetCurSpanInfo().m_dSpanLength;
            // The sum must stay below the span, with a 0.0001 m tolerance. For a 12 m span,
            // "6000,6000" sums to 12, which is at least 11.9999, so it is rejected; "6000,5999"
            // passes.
            if (dSum >= dSpanLength - 0.0001)
            {
                MessageBox.Show(string.Format("柱间距d1...dn总和超过当前跨度{0}mm", dSpanLength * 1000));
                tbxIntervals.Focus();
                return;
            }
            // The offset has no range check, so zero and negative values are kept.
            if (!double.TryParse(tbxOffset.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                MessageBox.Show("偏心不是有效数值");
                tbxOffset.Focus();
                return;
            }
            // Fields are assigned only after every check passes, so a rejected entry leaves the
            // object as it was.
            m_cWindResistingColumnInfo.m_dIntervals = dIntervals;
            m_cWindResistingColumnInfo.m_dOffset = dValue * 0.001;
            m_cWindResistingColumnInfo.m_bTransferVerticalForce = cbxTransferVerticalForce.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
