/*
 * Edits a CGJDoubleSlopeTemplateInfo in a modal dialog, then asks that object to build a template.
 * On Load, GetData copies the info's values into the text boxes, span radio buttons and symmetry
 * check box. While the user edits, RefreshEnablility, RefreshText and RefreshPicture keep the
 * enabled boxes, the mirrored right-hand values and the preview image in line with the chosen span
 * count and symmetry. On OK, CheckData validates the boxes that are in use, SetData writes every
 * box back into the same info object, and CreateTemplate stores the result in m_gjTemplate.
 * Handlers are detached whenever the code itself sets Text or Checked, so those writes don't run
 * the refresh logic again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    public class FormDoubleSlopeGJTemp : Form
    {
        #region 成员变量

        /// <summary>
        /// Set only by CreateTemplate after a successful OK; until then it keeps whatever value it
        /// had before. A caller reads it after the dialog returns DialogResult.OK.
        /// </summary>
        public CGJTemplate m_gjTemplate;
        /// <summary>
        /// Both the source that GetData displays and the target that SetData and rbn_CheckedChanged
        /// write into. The dialog edits the caller's object in place, so changes made before Cancel
        /// are not undone.
        /// </summary>
        public CGJDoubleSlopeTemplateInfo m_cGJDoubleSlopeTemplateInfo;
        #endregion

        #region 初始化与析构

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormDoubleSlopeGJTemp(CGJDoubleSlopeTemplateInfo info)
        {
            // Stored before InitializeComponent runs. Its values are read only later, when the
            // Load event (wired in InitializeComponent) calls GetData.
            m_cGJDoubleSlopeTemplateInfo = info;

            InitializeComponent();
        }
        #endregion

        #region 成员函数

        /// <summary>
        /// 检查数据
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            // Each field is checked in screen order, and the first failure shows a message, moves
            // focus to that box and returns false. This leaves the dialog open at the faulty
            // input. D3/L3 are checked only for three or four spans, and D4/L4 only for four.
            string s = tbxLeftColumnHeight.Text;
            if (!GsNetTools.String.IsRealNumber(s))
            {
                MessageBox.Show("左柱高度不是有效数值");
                tbxLeftColumnHeight.Focus();
                return false;
            }
            double value = GsNetTools.GsMaths.StringToDouble(s.Trim());
            // The bounds carry a 0.0001 tolerance, but only on the upper side. For example, 0 and
            // 0.00005 are rejected, while 100000 and 100000.00005 pass and 100000.0002 fails. This
            // matches the message's (0,100000] range.
            if (0.0001 > value 
                ||
                value > 100000 + 0.0001)
            {
                MessageBox.Show("左柱高度取值范围(0,100000]mm");
                tbxLeftColumnHeight.Focus();
                return false;
            }

            s = tbxRightColumnHeight.Text;
            if (!GsNetTools.String.IsRealNumber(s))
            {
                MessageBox.Show("右柱高度不是有效数值");
                tbxRightColumnHeight.Focus();
                return false;
            }
            value = GsNetTools.GsMaths.StringToDouble(s.Trim());
            if (0.0001 > value
                ||
                value > 100000 + 0.0001)
            {
                MessageBox.Show("右柱高度取值范围(0,100000]mm");
                tbxRightColumnHeight.Focus();
                return false;
            }

            s = tbxLeftSlopeRatio.Text;
            if (!GsNetTools.String.IsRealNumber(s))
            {
                MessageBox.Show("左坡度比不是有效数值");
                tbxLeftSlopeRatio.Focus();
                return false;
            }
            value = GsNetTools.GsMaths.StringToDouble(s.Trim());
            // Slope ratios use the same scheme with an upper bound of 10. So 10 passes, 10.0002
            // fails, and anything below 0.0001 fails.
            if (0.0001 > value 
                ||
                value > 10+0.0001)
            {
                MessageBox.Show("左坡度比取值范围(0,10]");
                tbxLeftSlopeRatio.Focus();
                return false;
            }

            s = tbxRightSlopeRatio.Text;
            if (!GsNetTools.String.IsRealNumber(s))
            {
                MessageBox.Show("右坡度比不是有效数值");
                tbxRightSlopeRatio.Focus();
                return false;
            }
            value = GsNetTools.GsMaths.StringToDouble(s.Trim());
            if (0.0001 > value 
                ||
                value > 10 + 0.0001)
            {
                MessageBox.Show("右坡度比取值范围(0,10]");
                tbxRightSlopeRatio.Focus();
                return false;
            }

            s = tbxSpanLenghtD1.Text;
            if (!GsNetTools.String.IsRealNumber(s))
            {
                MessageBox.Show("跨度D1不是有效数值");
                tbxSpanLenghtD1.Focus();
                return false;
            }
            value = GsNetTools.GsMaths.StringToDouble(s.Trim());
            if (0.0001 > value 
                ||
                value > 100000 + 0.0001)
            {
                MessageBox.Show("跨度D1取值范围(0,100000]mm");
                tbxSpanLenghtD1.Focus();
                return false;
            }

            // ParseDatas splits the text on commas into ds, and only the parsed values are
            // range-checked. If it yields no values, the loop never runs and the list passes. The
            // reported position is 1-based: a bad third item gives "第3个".
            List<double> ds = new List<double>();
            GsNetTools.String.ParseDatas(tbxL1ProjLenRatios.Text, ref ds, ",");
            for (int i = 0; i < ds.Count; i++)
            {
                if (0.0001 > ds[i] 
                    ||
                    ds[i] > 100000 + 0.0001)
                {
                    MessageBox.Show(
                                    string.Format(
                                                    "请检查L1段投影长度比第{0}个数据的有效性、取值范围(0,100000]mm", 
                                                    (i + 1)
                                                 )
                                   );
                    tbxL1ProjLenRatios.Focus();
                    return false;
                }
            }

            s = tbxSpanLenghtD2.Text;
            if (!GsNetTools.String.IsRealNumber(s))
            {
                MessageBox.Show("跨度D2不是有效数值");
                tbxSpanLenghtD2.Focus();
                return false;
            }
            value = GsNetTools.GsMaths.StringToDouble(s.Trim());
            if (0.0001 > value
                ||
                value > 100000 + 0.0001)
            {
                MessageBox.Show("跨度D2取值范围(0,100000]mm");
                tbxSpanLenghtD2.Focus();
                return false;
            }

            // ds is reused for each ratio list. Clearing it keeps the previous list's values out
            // of this check and keeps the reported positions counting from this list's first item.
            ds.Clear();
            GsNetTools.String.ParseDatas(tbxL2ProjLenRatios.Text, ref ds, ",");
            for (int i = 0; i < ds.Count; i++)
            {
                if (0.0001 > ds[i]
                    ||
                    ds[i] > 100000 + 0.0001)
                {
                    MessageBox.Show(
                                    string.Format(
                                                    "请检查L2段投影长度比第{0}个数据的有效性、取值范围(0,100000]mm",
                                                    (i + 1)
                                                 )
                                   );
                    tbxL2ProjLenRatios.Focus();
                    return false;
                }
            }

            // D3 and L3 are validated only when the third span is in use. In symmetric mode they
            // are still checked, even though their boxes are disabled and filled from D1/L1 or
            // D2/L2.
            if (rbnThreeSpans.Checked
                ||
                rbnFourSpans.Checked)
            {
                s = tbxSpanLenghtD3.Text;
                if (!GsNetTools.String.IsRealNumber(s))
                {
                    MessageBox.Show("跨度D3不是有效数值");
                    tbxSpanLenghtD3.Focus();
                    return false;
                }
                value = GsNetTools.GsMaths.StringToDouble(s.Trim());
                if (0.0001 > value
                    ||
                    value > 100000 + 0.0001)
                {
                    MessageBox.Show("跨度D3取值范围(0,100000]mm");
                    tbxSpanLenghtD3.Focus();
                    return false;
                }

                ds.Clear();
                GsNetTools.String.ParseDatas(tbxL3ProjLenRatios.Text, ref ds, ",");
                for (int i = 0; i < ds.Count; i++)
                {
                    if (0.0001 > ds[i]
                        ||
                        ds[i] > 100000 + 0.0001)
                    {
                        MessageBox.Show(
                                        string.Format(
                                                        "请检查L3段投影长度比第{0}个数据的有效性、取值范围(0,100000]mm",
                                                        (i + 1)
                                                     )
                                       );
                        tbxL3ProjLenRatios.Focus();
                        return false;
                    }
                }
            }

            if (rbnFourSpans.Checked)
            {
                s = tbxSpanLenghtD4.Text;
                if (!GsNetTools.String.IsRealNumber(s))
                {
                    MessageBox.Show("跨度D4不是有效数值");
                    tbxSpanLenghtD4.Focus();
                    return false;
                }
                value = GsNetTools.GsMaths.StringToDouble(s.Trim());
                if (0.0001 > value
                    ||
                    value > 100000 + 0.0001)
                {
                    MessageBox.Show("跨度D4取值范围(0,100000]mm");
                    tbxSpanLenghtD4.Focus();
                    return false;
                }

                ds.Clear();
                GsNetTools.String.ParseDatas(tbxL4ProjLenRatios.Text, ref ds, ",");
                for (int i = 0; i < ds.Count; i++)
                {
                    if (0.0001 > ds[i]
                        ||
                        ds[i] > 100000 + 0.0001)
                    {
                        MessageBox.Show(
                                        string.Format(
                                                    "请检查L4段投影长度比第{0}个数据的有效性、取值范围(0,100000]mm",
                                                    (i + 1)
                                                 )
                                       );
                        tbxL4ProjLenRatios.Focus();
                        return false;
                    }
                }
            }

            // Every check relevant to the current span count has passed.
            return true;
        }

        /// <summary>
        /// 创建模板
        /// </summary>
        private void CreateTemplate()
        {
            // m_gjTemplate is assigned the object returned by CreateGJDoubleSlopeTemplate, built
            // from the values SetData has just stored.
            if (m_cGJDoubleSlopeTemplateInfo != null)
            {
                m_gjTemplate = m_cGJDoubleSlopeTemplateInfo.CreateGJDoubleSlopeTemplate();
            }
        }

        /// <summary>
        /// 界面数据转换为模板参数数据
        /// </summary>
        private void SetData()
        {
            // Writes every box into the shared info, including D3/D4 and L3/L4 for styles that
            // don't use them. Heights and spans are typed in millimetres, per the labels, and go
            // through MMToM_d. GetData reverses this with MToMM_d for display. Slope ratios and
            // projection-length ratios are stored exactly as typed.
            CGJDoubleSlopeTemplateInfo info = m_cGJDoubleSlopeTemplateInfo;
            info.m_dLeftColumnHeight = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxLeftColumnHeight.Text));
            info.m_dLeftBeamSlopeRatio = GsNetTools.GsMaths.StringToDouble(tbxLeftSlopeRatio.Text);
            info.m_dRightColumnHeight = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxRightColumnHeight.Text));
            info.m_dRightBeamSlopeRatio = GsNetTools.GsMaths.StringToDouble(tbxRightSlopeRatio.Text);
            info.m_dSpan_D1 = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxSpanLenghtD1.Text));
            info.m_dSpan_D2 = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxSpanLenghtD2.Text));
            info.m_dSpan_D3 = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxSpanLenghtD3.Text));
            info.m_dSpan_D4 = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxSpanLenghtD4.Text));

            // Each ratio list is passed by ref, so ParseDatas fills the info's own list field
            // directly from the comma-separated text.
            GsNetTools.String.ParseDatas(tbxL1ProjLenRatios.Text, ref info.m_dL1BeamProjLenRatios, ",");
            GsNetTools.String.ParseDatas(tbxL2ProjLenRatios.Text, ref info.m_dL2BeamProjLenRatios, ",");
            GsNetTools.String.ParseDatas(tbxL3ProjLenRatios.Text, ref info.m_dL3BeamProjLenRatios, ",");
            GsNetTools.String.ParseDatas(tbxL4ProjLenRatios.Text, ref info.m_dL4BeamProjLenRatios, ",");

            info.m_bSymmetry = cbxSymmetry.Checked ? true : false;

            // If no radio button is checked, m_eStyle keeps its previous value.
            if (rbnTwoSpans.Checked)
            {
                info.m_eStyle = CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanTwo;
            }
            else if (rbnThreeSpans.Checked)
            {
                info.m_eStyle = CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanThree;
            }
            else if (rbnFourSpans.Checked)
            {
                info.m_eStyle = CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanFour;
            }
        }

        /// <summary>
        /// 获取数据，控件赋值
        /// </summary>
        private void GetData()
        {
            #region 取消相关事件
            // Detached first so that setting Checked and Text below doesn't fire the refresh
            // handlers mid-load. Removing a handler that isn't attached does nothing, which
            // matters on the first call: the radio and TextChanged handlers have never been added
            // at that point.
            cbxSymmetry.CheckedChanged -= new EventHandler(cbxSymmetry_CheckedChanged);
            rbnTwoSpans.CheckedChanged -= new EventHandler(rbn_CheckedChanged);
            rbnThreeSpans.CheckedChanged -= new EventHandler(rbn_CheckedChanged);
            rbnFourSpans.CheckedChanged -= new EventHandler(rbn_CheckedChanged);
            this.TextBoxEvent(false);
            #endregion

            CGJDoubleSlopeTemplateInfo info = m_cGJDoubleSlopeTemplateInfo;

            // Heights and spans are shown in millimetres via MToMM_d with {0:F3}, i.e. three
            // decimals. Ratios are formatted the same way but without unit conversion.
            tbxLeftColumnHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dLeftColumnHeight));
            tbxLeftSlopeRatio.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", info.m_dLeftBeamSlopeRatio);
            tbxRightColumnHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dRightColumnHeight));
            tbxRightSlopeRatio.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", info.m_dRightBeamSlopeRatio);

            tbxSpanLenghtD1.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dSpan_D1));
            tbxSpanLenghtD2.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dSpan_D2));
            tbxSpanLenghtD3.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dSpan_D3));
            tbxSpanLenghtD4.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dSpan_D4));

            // Each ratio list is turned back into one comma-separated string, the same form
            // ParseDatas reads in SetData and CheckData.
            tbxL1ProjLenRatios.Text = GsNetTools.String.DoubleListToAStringNoTailZero(info.m_dL1BeamProjLenRatios, "{0:F3}", ",");
            tbxL2ProjLenRatios.Text = GsNetTools.String.DoubleListToAStringNoTailZero(info.m_dL2BeamProjLenRatios, "{0:F3}", ",");
            tbxL3ProjLenRatios.Text = GsNetTools.String.DoubleListToAStringNoTailZero(info.m_dL3BeamProjLenRatios, "{0:F3}", ",");
            tbxL4ProjLenRatios.Text = GsNetTools.String.DoubleListToAStringNoTailZero(info.m_dL4BeamProjLenRatios, "{0:F3}", ",");

            cbxSymmetry.Checked = info.m_bSymmetry ? true : false;

            // No radio button starts checked in InitializeComponent. So if m_eStyle matches none
            // of these cases, none gets checked: the picture stays empty and the span-specific
            // boxes all stay enabled.
            switch (info.m_eStyle)
            {
                case CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanTwo:
                    {
                        rbnTwoSpans.Checked = true;
                    }
                    break;
                case CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanThree:
                    {
                        rbnThreeSpans.Checked = true;
                    }
                    break;
                case CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanFour:
                    {
                        rbnFourSpans.Checked = true;
                    }
                    break;
            }


            // The refreshes run while the handlers are still detached, so the text RefreshText
            // mirrors into right-side boxes raises no tbx_TextChanged.
            RefreshEnablility();
            RefreshText();
            RefreshPicture();

            #region 绑定相关事件
            // rbn_CheckedChanged and the TextChanged handlers are attached only here, after load.
            // cbxSymmetry_CheckedChanged is re-added after being removed above, so it stays
            // attached exactly once.
            cbxSymmetry.CheckedChanged += new EventHandler(cbxSymmetry_CheckedChanged);
            rbnTwoSpans.CheckedChanged += new EventHandler(rbn_CheckedChanged);
            rbnThreeSpans.CheckedChanged += new EventHandler(rbn_CheckedChanged);
            rbnFourSpans.CheckedChanged += new EventHandler(rbn_CheckedChanged);
            this.TextBoxEvent(true);
            #endregion
        }

        /// <summary>
        /// 刷新文本框的显示，主要处理"对称布置"使之数据显示匹配
        /// </summary>
        private void RefreshText()
        {
            // Symmetry mirrors the layout about its centre by copying left-side text into the
            // right-side boxes. With two spans, D2 takes D1's value. With three, D3 takes D1's and
            // D2 stays as typed as the middle span. With four, D4 takes D1's and D3 takes D2's.
            // Each span's Ln ratio list is copied along with it.
            if (cbxSymmetry.Checked)
            {
                tbxRightColumnHeight.Text = tbxLeftColumnHeight.Text;
                tbxRightSlopeRatio.Text = tbxLeftSlopeRatio.Text;
                if (rbnTwoSpans.Checked)
                {
                    tbxL2ProjLenRatios.Text = tbxL1ProjLenRatios.Text;
                    tbxSpanLenghtD2.Text = tbxSpanLenghtD1.Text;
                }
                else if (rbnThreeSpans.Checked)
                {
                    tbxL3ProjLenRatios.Text = tbxL1ProjLenRatios.Text;
                    tbxSpanLenghtD3.Text = tbxSpanLenghtD1.Text;
                }
                else if (rbnFourSpans.Checked)
                {
                    // Example: four spans with D1=6000 and D2=9000 end up as 6000, 9000, 9000,
                    // 6000.
                    tbxL3ProjLenRatios.Text = tbxL2ProjLenRatios.Text;
                    tbxSpanLenghtD3.Text = tbxSpanLenghtD2.Text;
                    tbxL4ProjLenRatios.Text = tbxL1ProjLenRatios.Text;
                    tbxSpanLenghtD4.Text = tbxSpanLenghtD1.Text;
                }
            }

            return;
        }

        /// <summary>
        /// 刷新相关控件使用性
        /// </summary>
        private void RefreshEnablility()
        {
            // Everything is enabled first and then selectively disabled, so no box stays disabled
            // from an earlier mode.
            tbxLeftColumnHeight.Enabled = true;
            tbxLeftSlopeRatio.Enabled = true;
            tbxRightColumnHeight.Enabled = true;
            tbxRightSlopeRatio.Enabled = true;
            tbxSpanLenghtD1.Enabled = true;
            tbxSpanLenghtD2.Enabled = true;
            tbxSpanLenghtD3.Enabled = true;
            tbxSpanLenghtD4.Enabled = true;
            tbxL1ProjLenRatios.Enabled = true;
            tbxL2ProjLenRatios.Enabled = true;
            tbxL3ProjLenRatios.Enabled = true;
            tbxL4ProjLenRatios.Enabled = true;

            // When symmetric, the right column and slope boxes are disabled because RefreshText
            // fills them. Mirrored span boxes and unused span boxes are disabled too. In every
            // symmetric style, D3/D4 and L3/L4 end up disabled. D2/L2 stay editable except with
            // two spans.
            if (cbxSymmetry.Checked)
            {
                tbxRightColumnHeight.Enabled = false;
                tbxRightSlopeRatio.Enabled = false;

                if (rbnTwoSpans.Checked)
                {
                    tbxL2ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD2.Enabled = false;

                    tbxL3ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD3.Enabled = false;

                    tbxL4ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD4.Enabled = false;
                }
                else if (rbnThreeSpans.Checked)
                {
                    tbxL3ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD3.Enabled = false;

                    tbxL4ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD4.Enabled = false;
                }
                else if (rbnFourSpans.Checked)
                {
                    tbxL3ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD3.Enabled = false;

                    tbxL4ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD4.Enabled = false;
                }
            }
            else
            {
                // When not symmetric, only the boxes for spans beyond the chosen count are
                // disabled. Four spans, or no selection, leaves all boxes enabled.
                if (rbnTwoSpans.Checked)
                {
                    tbxL3ProjLenRatios.Enabled = false;
                    tbxL4ProjLenRatios.Enabled = false;

                    tbxSpanLenghtD3.Enabled = false;
                    tbxSpanLenghtD4.Enabled = false;
                }
                else if (rbnThreeSpans.Checked)
                {
                    tbxL4ProjLenRatios.Enabled = false;
                    tbxSpanLenghtD4.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 刷新picturebox的图片显示
        /// </summary>
        private void RefreshPicture()
        {
            // If no radio button is checked, the current image is left as it is.
            if (rbnTwoSpans.Checked)
            {
                pictureBox1.Image = Properties.Resources.GJDoubleSlopeTemplate_TwoSpans;
            }
            else if (rbnThreeSpans.Checked)
            {
                pictureBox1.Image = Properties.Resources.GJDoubleSlopeTemplate_ThreeSpans;
            }
            else if (rbnFourSpans.Checked)
            {
                pictureBox1.Image = Properties.Resources.GJDoubleSlopeTemplate_FourSpans;
            }
        }

        /// <summary>
        /// 绑定与解绑文本框的TextChanged事件
        /// </summary>
        /// <param name="bBind"></param>
        private void TextBoxEvent(bool bBind)
        {
            // Only the span and ratio boxes are wired. Typing in a column height or slope box
            // doesn't call RefreshText; the right side picks up those values the next time
            // RefreshText runs, on a span, ratio, symmetry or span-count change. Calls must come
            // in detach/attach pairs, because adding the same delegate twice would make it fire
            // twice.
            if (bBind)
            {
                tbxSpanLenghtD1.TextChanged += new EventHandler(tbx_TextChanged);
                tbxSpanLenghtD2.TextChanged += new EventHandler(tbx_TextChanged);
                tbxSpanLenghtD3.TextChanged += new EventHandler(tbx_TextChanged);
                tbxSpanLenghtD4.TextChanged += new EventHandler(tbx_TextChanged);

                tbxL1ProjLenRatios.TextChanged += new EventHandler(tbx_TextChanged);
                tbxL2ProjLenRatios.TextChanged += new EventHandler(tbx_TextChanged);
                tbxL3ProjLenRatios.TextChanged += new EventHandler(tbx_TextChanged);
                tbxL4ProjLenRatios.TextChanged += new EventHandler(tbx_TextChanged);
            }
            else
            {
                tbxSpanLenghtD1.TextChanged -= new EventHandler(tbx_TextChanged);
                tbxSpanLenghtD2.TextChanged -= new EventHandler(tbx_TextChanged);
                tbxSpanLenghtD3.TextChanged -= new EventHandler(tbx_TextChanged);
                tbxSpanLenghtD4.TextChanged -= new EventHandler(tbx_TextChanged);

                tbxL1ProjLenRatios.TextChanged -= new EventHandler(tbx_TextChanged);
                tbxL2ProjLenRatios.TextChanged -= new EventHandler(tbx_TextChanged);
                tbxL3ProjLenRatios.TextChanged -= new EventHandler(tbx_TextChanged);
                tbxL4ProjLenRatios.TextChanged -= new EventHandler(tbx_TextChanged);
            }
        }
        #endregion

        #region 事件响应

        private void FormDoubleSlopeGJTemp_Load(object sender, EventArgs e)
        {
            // Fills the controls from m_cGJDoubleSlopeTemplateInfo. GetData also attaches the
            // radio and TextChanged handlers, so it must run once and before any user input.
            GetData();
        }
        private void tbx_TextChanged(object sender, EventArgs e)
        {
            // Detaching around RefreshText stops its writes from re-entering this handler. For
            // example, with four symmetric spans, typing in D1 writes D4, which would otherwise
            // raise TextChanged again.
            TextBoxEvent(false);
            RefreshText();
            TextBoxEvent(true);
        }
        private void rbn_CheckedChanged(object sender, EventArgs e)
        {
            // Writes the new style straight into the shared info rather than waiting for OK. When
            // the selection moves, both the radio losing its check and the one gaining it raise
            // this event.
            if (rbnTwoSpans.Checked)
            {
                m_cGJDoubleSlopeTemplateInfo.m_eStyle = CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanTwo;
            }
            else if (rbnThreeSpans.Checked)
            {
                m_cGJDoubleSlopeTemplateInfo.m_eStyle = CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanThree;
            }
            else if (rbnFourSpans.Checked)
            {
                m_cGJDoubleSlopeTemplateInfo.m_eStyle = CGJDoubleSlopeTemplateInfo.GJDoubleSlopeStyle.SpanFour;
            }

            // Enablement is refreshed before text so that RefreshText fills the boxes that have
            // just been disabled.
            RefreshEnablility();
            RefreshText();
            RefreshPicture();
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // On invalid input the dialog stays open and nothing is written to the info.
            if (!CheckData())
            {
                return;
            }

            // Values reach the info object before CreateTemplate, which builds from them.
            SetData();

            CreateTemplate();

            // Setting DialogResult closes a form shown with ShowDialog and returns OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only closes the dialog. Any style change made by rbn_CheckedChanged has already been
            // written to the info.
            this.DialogResult = DialogResult.Cancel;
        }
        private void cbxSymmetry_CheckedChanged(object sender, EventArgs e)
        {
            // Same order as rbn_CheckedChanged, but the picture depends only on the span count, so
            // it isn't refreshed here.
            RefreshEnablility();
            RefreshText();
        }
        #endregion

        #region 控件变量
        /// <summary>
        /// No code here assigns this field, so the components.Dispose branch in Dispose is skipped
        /// while it stays null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.RadioButton rbnTwoSpans;
        private System.Windows.Forms.RadioButton rbnFourSpans;
        private System.Windows.Forms.RadioButton rbnThreeSpans;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox tbxRightSlopeRatio;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbxRightColumnHeight;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbxL1ProjLenRatios;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxLeftSlopeRatio;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxLeftColumnHeight;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbxSymmetry;
        private System.Windows.Forms.TextBox tbxSpanLenghtD1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbxL2ProjLenRatios;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbxL3ProjLenRatios;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbxL4ProjLenRatios;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxSpanLenghtD2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxSpanLenghtD3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbxSpanLenghtD4;
        private System.Windows.Forms.Label label12;
        #endregion

        #region Designer生成代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires the button Click handlers, the symmetry
        /// CheckedChanged handler and Load. Radio and TextChanged handlers are left to GetData. No
        /// radio button is set as checked here.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.rbnFourSpans = new System.Windows.Forms.RadioButton();
            this.rbnThreeSpans = new System.Windows.Forms.RadioButton();
            this.rbnTwoSpans = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbxRightSlopeRatio = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbxRightColumnHeight = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxL1ProjLenRatios = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxLeftSlopeRatio = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxLeftColumnHeight = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxSymmetry = new System.Windows.Forms.CheckBox();
            this.tbxSpanLenghtD1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbxL2ProjLenRatios = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbxL3ProjLenRatios = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbxL4ProjLenRatios = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxSpanLenghtD2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxSpanLenghtD3 = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxSpanLenghtD4 = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.groupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(198, 341);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(113, 341);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 26;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.rbnFourSpans);
            this.groupBox20.Controls.Add(this.rbnThreeSpans);
            this.groupBox20.Controls.Add(this.rbnTwoSpans);
            this.groupBox20.Location = new System.Drawing.Point(8, 18);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(81, 104);
            this.groupBox20.TabIndex = 0;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "刚架形式";
            // 
            // rbnFourSpans
            // 
            this.rbnFourSpans.AutoSize = true;
            this.rbnFourSpans.Location = new System.Drawing.Point(3, 74);
            this.rbnFourSpans.Name = "rbnFourSpans";
            this.rbnFourSpans.Size = new System.Drawing.Size(71, 16);
            this.rbnFourSpans.TabIndex = 2;
            this.rbnFourSpans.TabStop = true;
            this.rbnFourSpans.Text = "双坡四跨";
            this.rbnFourSpans.UseVisualStyleBackColor = true;
            // 
            // rbnThreeSpans
            // 
            this.rbnThreeSpans.AutoSize = true;
            this.rbnThreeSpans.Location = new System.Drawing.Point(3, 47);
            this.rbnThreeSpans.Name = "rbnThreeSpans";
            this.rbnThreeSpans.Size = new System.Drawing.Size(71, 16);
            this.rbnThreeSpans.TabIndex = 1;
            this.rbnThreeSpans.TabStop = true;
            this.rbnThreeSpans.Text = "双坡三跨";
            this.rbnThreeSpans.UseVisualStyleBackColor = true;
            // 
            // rbnTwoSpans
            // 
            this.rbnTwoSpans.AutoSize = true;
            this.rbnTwoSpans.Location = new System.Drawing.Point(3, 20);
            this.rbnTwoSpans.Name = "rbnTwoSpans";
            this.rbnTwoSpans.Size = new System.Drawing.Size(71, 16);
            this.rbnTwoSpans.TabIndex = 0;
            this.rbnTwoSpans.TabStop = true;
            this.rbnTwoSpans.Text = "双坡两跨";
            this.rbnTwoSpans.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(91, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(256, 144);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // tbxRightSlopeRatio
            // 
            this.tbxRightSlopeRatio.Location = new System.Drawing.Point(296, 176);
            this.tbxRightSlopeRatio.Name = "tbxRightSlopeRatio";
            this.tbxRightSlopeRatio.Size = new System.Drawing.Size(41, 21);
            this.tbxRightSlopeRatio.TabIndex = 17;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(194, 180);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 16;
            this.label7.Text = "右坡度比";
            // 
            // tbxRightColumnHeight
            // 
            this.tbxRightColumnHeight.Location = new System.Drawing.Point(296, 153);
            this.tbxRightColumnHeight.Name = "tbxRightColumnHeight";
            this.tbxRightColumnHeight.Size = new System.Drawing.Size(41, 21);
            this.tbxRightColumnHeight.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(194, 157);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "右柱高度(mm)";
            // 
            // tbxL1ProjLenRatios
            // 
            this.tbxL1ProjLenRatios.Location = new System.Drawing.Point(114, 245);
            this.tbxL1ProjLenRatios.Name = "tbxL1ProjLenRatios";
            this.tbxL1ProjLenRatios.Size = new System.Drawing.Size(223, 21);
            this.tbxL1ProjLenRatios.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 249);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 18;
            this.label5.Text = "L1段投影长度比";
            // 
            // tbxLeftSlopeRatio
            // 
            this.tbxLeftSlopeRatio.Location = new System.Drawing.Point(114, 176);
            this.tbxLeftSlopeRatio.Name = "tbxLeftSlopeRatio";
            this.tbxLeftSlopeRatio.Size = new System.Drawing.Size(41, 21);
            this.tbxLeftSlopeRatio.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 180);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "左坡度比";
            // 
            // tbxLeftColumnHeight
            // 
            this.tbxLeftColumnHeight.Location = new System.Drawing.Point(114, 153);
            this.tbxLeftColumnHeight.Name = "tbxLeftColumnHeight";
            this.tbxLeftColumnHeight.Size = new System.Drawing.Size(41, 21);
            this.tbxLeftColumnHeight.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 157);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "左柱高度(mm)";
            // 
            // cbxSymmetry
            // 
            this.cbxSymmetry.AutoSize = true;
            this.cbxSymmetry.Location = new System.Drawing.Point(14, 132);
            this.cbxSymmetry.Name = "cbxSymmetry";
            this.cbxSymmetry.Size = new System.Drawing.Size(48, 16);
            this.cbxSymmetry.TabIndex = 1;
            this.cbxSymmetry.Text = "对称";
            this.cbxSymmetry.UseVisualStyleBackColor = true;
            this.cbxSymmetry.CheckedChanged += new System.EventHandler(this.cbxSymmetry_CheckedChanged);
            // 
            // tbxSpanLenghtD1
            // 
            this.tbxSpanLenghtD1.Location = new System.Drawing.Point(114, 199);
            this.tbxSpanLenghtD1.Name = "tbxSpanLenghtD1";
            this.tbxSpanLenghtD1.Size = new System.Drawing.Size(41, 21);
            this.tbxSpanLenghtD1.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 203);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "跨度D1(mm)";
            // 
            // tbxL2ProjLenRatios
            // 
            this.tbxL2ProjLenRatios.Location = new System.Drawing.Point(114, 268);
            this.tbxL2ProjLenRatios.Name = "tbxL2ProjLenRatios";
            this.tbxL2ProjLenRatios.Size = new System.Drawing.Size(223, 21);
            this.tbxL2ProjLenRatios.TabIndex = 21;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 272);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 20;
            this.label9.Text = "L2段投影长度比";
            // 
            // tbxL3ProjLenRatios
            // 
            this.tbxL3ProjLenRatios.Location = new System.Drawing.Point(114, 291);
            this.tbxL3ProjLenRatios.Name = "tbxL3ProjLenRatios";
            this.tbxL3ProjLenRatios.Size = new System.Drawing.Size(223, 21);
            this.tbxL3ProjLenRatios.TabIndex = 23;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 295);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 12);
            this.label10.TabIndex = 22;
            this.label10.Text = "L3段投影长度比";
            // 
            // tbxL4ProjLenRatios
            // 
            this.tbxL4ProjLenRatios.Location = new System.Drawing.Point(114, 314);
            this.tbxL4ProjLenRatios.Name = "tbxL4ProjLenRatios";
            this.tbxL4ProjLenRatios.Size = new System.Drawing.Size(223, 21);
            this.tbxL4ProjLenRatios.TabIndex = 25;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 318);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "L4段投影长度比";
            // 
            // tbxSpanLenghtD2
            // 
            this.tbxSpanLenghtD2.Location = new System.Drawing.Point(114, 222);
            this.tbxSpanLenghtD2.Name = "tbxSpanLenghtD2";
            this.tbxSpanLenghtD2.Size = new System.Drawing.Size(41, 21);
            this.tbxSpanLenghtD2.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 226);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "跨度D2(mm)";
            // 
            // tbxSpanLenghtD3
            // 
            this.tbxSpanLenghtD3.Location = new System.Drawing.Point(296, 199);
            this.tbxSpanLenghtD3.Name = "tbxSpanLenghtD3";
            this.tbxSpanLenghtD3.Size = new System.Drawing.Size(41, 21);
            this.tbxSpanLenghtD3.TabIndex = 11;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(194, 203);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 10;
            this.label11.Text = "跨度D3(mm)";
            // 
            // tbxSpanLenghtD4
            // 
            this.tbxSpanLenghtD4.Location = new System.Drawing.Point(296, 222);
            this.tbxSpanLenghtD4.Name = "tbxSpanLenghtD4";
            this.tbxSpanLenghtD4.Size = new System.Drawing.Size(41, 21);
            this.tbxSpanLenghtD4.TabIndex = 13;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(194, 226);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 12;
            this.label12.Text = "跨度D4(mm)";
            // 
            // FormDoubleSlopeGJTemp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 369);
            this.Controls.Add(this.tbxSpanLenghtD4);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbxSpanLenghtD3);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbxSpanLenghtD2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbxL4ProjLenRatios);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbxL3ProjLenRatios);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.tbxL2ProjLenRatios);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbxSpanLenghtD1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbxRightSlopeRatio);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tbxRightColumnHeight);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tbxL1ProjLenRatios);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tbxLeftSlopeRatio);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbxLeftColumnHeight);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxSymmetry);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox20);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDoubleSlopeGJTemp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "双坡多跨模板快速生成";
            this.Load += new System.EventHandler(this.FormDoubleSlopeGJTemp_Load);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
