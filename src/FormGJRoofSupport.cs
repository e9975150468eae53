/*
 * Builds a tool window of labelled rows that write straight into
 * TEleSetRoofSupport.m_cSetRoofSupportParam as the user types. There is no OK or Cancel, so each
 * accepted edit takes effect at once. AddRow places each row at m_y and ties a checking setter to
 * TextChanged; AddFloat wraps it for non-negative numbers. Rejected text only turns red, and the
 * last accepted value stays in the parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 屋面支撑参数: a modeless panel that edits TEleSetRoofSupport.m_cSetRoofSupportParam; each
    /// value is taken as soon as it is valid.
    /// </summary>
    public class FormGJRoofSupport : Form
    {
        /// <summary>
        /// Top of the next row. Every row moves it down, and its final value sets the client
        /// height.
        /// </summary>
        private int m_y = 12;

        public FormGJRoofSupport()
        {
            CSetRoofSupportParam p = TEleSetRoofSupport.m_cSetRoofSupportParam;
            Text = "屋面支撑";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "支撑布置形式", Location = new Point(12, m_y + 3), AutoSize = true });
            ComboBox cbxType = new ComboBox { Location = new Point(120, m_y), Width = 130, DropDownStyle = ComboBoxStyle.DropDownList };
            cbxType.Items.AddRange(new object[] { "形式1", "形式2", "形式3" });
            // Clamped into 0..2 because setting SelectedIndex out of range would throw; a stored
            // value of 5 selects form 3.
            cbxType.SelectedIndex = Math.Max(0, Math.Min(2, (int)p.chSupportPosType));
            // Attached after the first index is set, so opening the form does not write the
            // clamped value back.
            cbxType.SelectedIndexChanged += delegate { p.chSupportPosType = (sbyte)cbxType.SelectedIndex; };
            Controls.Add(cbxType);
            m_y += 28;
            AddFloat("形式1 L1", p.fL1ForType0, v => p.fL1ForType0 = v);
            AddFloat("形式1 L2", p.fL2ForType0, v => p.fL2ForType0 = v);
            AddFloat("形式1 L3", p.fL3ForType0, v => p.fL3ForType0 = v);
            // The support count must be a whole number of at least 1.
            AddRow("形式2 支撑数", p.iSupportNum.ToString(), s => { int n; if (!int.TryParse(s, out n) || n < 1) return false; p.iSupportNum = n; return true; });
            AddFloat("形式2 L1", p.fL1ForType1, v => p.fL1ForType1 = v);
            AddFloat("形式2 L2", p.fL2ForType1, v => p.fL2ForType1 = v);
            AddFloat("形式2 L3", p.fL3ForType1, v => p.fL3ForType1 = v);
            AddFloat("形式2 L4", p.fL4ForType1, v => p.fL4ForType1 = v);
            AddFloat("形式3 L1", p.fL1ForType2, v => p.fL1ForType2 = v);
            AddFloat("形式3 L2", p.fL2ForType2, v => p.fL2ForType2 = v);
            AddFloat("形式3 L4", p.fL4ForType2, v => p.fL4ForType2 = v);
            List<string> sIntervals = new List<string>();
            foreach (double d in p.dSupportIntervals)
                sIntervals.Add(d.ToString(CultureInfo.InvariantCulture));
            // Shown comma-joined. Text such as "6, 7.5" yields 6 and 7.5, and a blank box gives an
            // empty list. Any value not above 0 refuses the whole entry and keeps the old list.
            AddRow("支撑间距", string.Join(",", sIntervals), s =>
            {
                List<double> dValues = new List<double>();
                foreach (string sItem in s.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    double d;
                    if (!double.TryParse(sItem, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || d <= 0)
                        return false;
                    dValues.Add(d);
                }
                p.dSupportIntervals = dValues;
                return true;
            });
            // Names may not be empty; the trimmed text is stored.
            AddRow("支撑材料", p.sSupportMatName, s => { if (s.Length == 0) return false; p.sSupportMatName = s; return true; });
            AddRow("支撑截面库", p.sSupportSectLibName, s => { if (s.Length == 0) return false; p.sSupportSectLibName = s; return true; });
            AddRow("支撑截面", p.sSupportSectName, s => { if (s.Length == 0) return false; p.sSupportSectName = s; return true; });
            CheckBox cbxTieBar = new CheckBox { Text = "布置系杆", Location = new Point(12, m_y), AutoSize = true, Checked = p.bSetTieBar };
            // Unlike the text rows, the checkbox has no check and writes on every change.
            cbxTieBar.CheckedChanged += delegate { p.bSetTieBar = cbxTieBar.Checked; };
            Controls.Add(cbxTieBar);
            m_y += 26;
            AddRow("系杆材料", p.sTieBarMatName, s => { if (s.Length == 0) return false; p.sTieBarMatName = s; return true; });
            AddRow("系杆截面库", p.sTieBarSectLibName, s => { if (s.Length == 0) return false; p.sTieBarSectLibName = s; return true; });
            AddRow("系杆截面", p.sTieBarSectName, s => { if (s.Length == 0) return false; p.sTieBarSectName = s; return true; });
            AddFloat("系杆 L5", p.fL5, v => p.fL5 = v);
            ClientSize = new Size(265, m_y + 6);
        }

        private void AddFloat(string sLabel, float fValue, Action<float> setter)
        {
            AddRow(sLabel, fValue.ToString(CultureInfo.InvariantCulture), s =>
            {
                float f;
                // Only non-negative numbers in invariant culture pass, so 0 is taken but "1,5" is
                // refused.
                if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) || f < 0)
                    return false;
                setter(f);
                return true;
            });
        }

        /// <summary>
        /// A text row; the text turns red while the setter refuses it.
        /// </summary>
        private void AddRow(string sLabel, string sValue, Func<string, bool> setter)
        {
            Controls.Add(new Label { Text = sLabel, Location = new Point(12, m_y + 3), AutoSize = true });
            TextBox tbx = new TextBox { Text = sValue, Location = new Point(120, m_y), Width = 130 };
            // The setter runs on every change of text with the trimmed text. An emptied box turns
            // red while the old value stays stored.
            tbx.TextChanged += delegate { tbx.ForeColor = setter(tbx.Text.Trim()) ? Color.Black : Color.Red; };
            Controls.Add(tbx);
            m_y += 26;
        }
    }
}
