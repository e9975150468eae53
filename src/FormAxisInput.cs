/*
 * Collects grid axis input for the orthogonal or the arc type and leaves the parsed results in
 * public fields for the caller. The constructor stacks one text row per value through AddRow.
 * btnOk_Click parses the spacing lists with ParseIntervals and the single numbers with ParseFloat.
 * It sets DialogResult only when every check passes, so on any failure the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 轴网输入: 0 正交轴网, 1 圆弧轴网. Spacings are typed in mm (angles in degrees) as "3*6000 4500".
    /// </summary>
    public class FormAxisInput : FormDialog
    {
        /// <summary>
        /// Rotation angle, or the start angle for the arc type, in degrees; it may be negative.
        /// </summary>
        public float m_fAngle;
        /// <summary>
        /// Inner radius for the arc type; it stays 0 for the orthogonal type.
        /// </summary>
        public float m_fDistance;
        public float m_fOriginOffsetX, m_fOriginOffsetY;
        /// <summary>
        /// Expanded spacing lists: "3*6000 4500" gives 6000, 6000, 6000, 4500.
        /// </summary>
        public List<float> m_fXInterval = new List<float>();
        public List<float> m_fYInterval = new List<float>();
        /// <summary>
        /// Start axis labels, or null when left blank.
        /// </summary>
        public string m_sXAxisNo, m_sYAxisNo;

        private int m_nType;
        private TextBox m_tbxX, m_tbxY, m_tbxAngle, m_tbxDistance, m_tbxXNo, m_tbxYNo, m_tbxOffX, m_tbxOffY;

        public FormAxisInput(int nType)
            : base(nType == 1 ? "圆弧轴网" : "正交轴网")
        {
            m_nType = nType;
            bool bArc = nType == 1;
            StartPosition = FormStartPosition.CenterScreen;
            int y = 10;
            m_tbxX = AddRow(bArc ? "进深(mm):" : "开间(mm):", bArc ? "3*6000" : "3*6000", ref y);
            m_tbxY = AddRow(bArc ? "开间角度(度):" : "进深(mm):", bArc ? "4*15" : "2*6000", ref y);
            m_tbxAngle = AddRow(bArc ? "起始角(度):" : "转角(度):", "0", ref y);
            // Only the arc type has this row, so m_tbxDistance stays null otherwise and
            // btnOk_Click reads it only when m_nType is 1.
            if (bArc)
                m_tbxDistance = AddRow("内半径(mm):", "6000", ref y);
            m_tbxXNo = AddRow(bArc ? "环向起始轴号:" : "纵向起始轴号:", bArc ? "A" : "1", ref y);
            m_tbxYNo = AddRow(bArc ? "径向起始轴号:" : "横向起始轴号:", bArc ? "1" : "A", ref y);
            m_tbxOffX = AddRow("基点偏移X(mm):", "0", ref y);
            m_tbxOffY = AddRow("基点偏移Y(mm):", "0", ref y);
            Label lbl = new Label { Text = "格式: 3*6000 4500", Location = new Point(10, y), AutoSize = true };
            Controls.Add(lbl);
            y += 26;
            // The client height follows the last row, so the arc dialog is taller by its extra
            // row.
            AddOkCancel(110, y, new Size(290, y + 35), btnOk_Click);
        }

        private TextBox AddRow(string sLabel, string sValue, ref int y)
        {
            TextBox tbx = AddTextRow(sLabel, sValue, 110, y, 160);
            y += 28;
            return tbx;
        }

        /// <summary>
        /// Splits at blanks or commas; "n*v" stands for n spacings of v.
        /// </summary>
        private static bool ParseIntervals(string sText, List<float> list)
        {
            list.Clear();
            // A full-width comma also separates items. Empty pieces are dropped, so blank text
            // gives an empty list and true.
            foreach (string sItem in sText.Split(new char[] { ' ', ',', '，', '\t' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int nCount = 1;
                string sValue = sItem;
                int iPos = sItem.IndexOf('*');
                if (iPos >= 0)
                {
                    // A count that is not a positive integer rejects the whole text, as with
                    // "0*6000" or "a*6000".
                    if (!int.TryParse(sItem.Substring(0, iPos), out nCount) || nCount <= 0)
                        return false;
                    sValue = sItem.Substring(iPos + 1);
                }
                float fValue;
                // Invariant culture means the decimal point is always '.'; zero and negative
                // spacings are refused.
                if (!float.TryParse(sValue, NumberStyles.Float, CultureInfo.InvariantCulture, out fValue) || fValue <= 0)
                    return false;
                for (int i = 0; i < nCount; i++)
                    list.Add(fValue);
            }
            return true;
        }

        private static bool ParseFloat(TextBox tbx, out float fValue)
        {
            return float.TryParse(tbx.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!ParseIntervals(m_tbxX.Text, m_fXInterval) || !ParseIntervals(m_tbxY.Text, m_fYInterval))
            {
                MessageBox.Show("轴线间距输入有误");
                return;
            }
            // One direction may be empty, but not both.
            if (m_fXInterval.Count + m_fYInterval.Count == 0)
            {
                MessageBox.Show("请输入轴线间距");
                return;
            }
            m_fDistance = 0;
            // The || chain stops at the first failure. The radius is parsed only for the arc type
            // and may be 0, unlike the spacings.
            if (!ParseFloat(m_tbxAngle, out m_fAngle) || !ParseFloat(m_tbxOffX, out m_fOriginOffsetX) || !ParseFloat(m_tbxOffY, out m_fOriginOffsetY)
                || (m_nType == 1 && (!ParseFloat(m_tbxDistance, out m_fDistance) || m_fDistance < 0)))
            {
                MessageBox.Show("数值输入有误");
                return;
            }
            m_sXAxisNo = m_tbxXNo.Text.Trim().Length > 0 ? m_tbxXNo.Text.Trim() : null;
            m_sYAxisNo = m_tbxYNo.Text.Trim().Length > 0 ? m_tbxYNo.Text.Trim() : null;
            // Setting DialogResult closes the modal dialog with OK; the earlier returns keep it
            // open for correction.
            DialogResult = DialogResult.OK;
        }
    }
}
