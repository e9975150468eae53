/*
 * Runs a modal editor for frame templates, where each template holds an ordered list of spans. One
 * list box picks the template and another picks its span, while the text boxes and check boxes
 * edit the picked span. The Load handler builds the template manager from the template folder, and
 * every later method expects it to exist. GetDataFromSpanInfo copies a span into the controls with
 * their change handlers detached, and SetDataToSpanInfo copies the controls back into
 * m_unsavedSpanInfo once CheckData accepts them. Each switch of template or span first validates
 * and saves the span being left, or puts the old selection back, and each change ends by redrawing
 * the template with the selected span highlighted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using GsNetTools;

namespace PrivoNia
{
    using String = GsNetTools.String;
    public partial class FormGJTemplate : System.Windows.Forms.Form
    {
        #region 获取数据
        /// <summary>
        /// 当前的模板
        /// </summary>
        public CGJTemplate GetCurTemplate()
        {
            // A value of -1 means nothing is selected in the template list. Any other index is
            // passed straight to the manager, so the list box must keep the manager's Templates
            // order, which RefreshTemplateListBox does.
            int curIndex = GetCurTemplateIndex();
            if (-1 == curIndex ) 
            {
                return null;
            }
            // The cast holds for the templates this form adds itself, which are always
            // CGJTemplate; the manager is also created in Load with that type name.
            return (CGJTemplate)this.m_gjTemplateManager.GetTemplate(curIndex); 
        } 

        /// <summary>
        /// 当前的单跨信息
        /// </summary>
        public CGJSpanInfo GetCurSpanInfo() 
        {
            // This index is used directly into the current template's span list. lbxSpan must
            // therefore mirror that list item for item, and RefreshSpanListBox rebuilds it in the
            // same order.
            int curSpanIndex = GetCurSpanIndex();
            if (-1 == curSpanIndex) 
            {
                return null;
            }
            return this.GetCurSpanInfos()[curSpanIndex];
        }

        /// <summary>
        /// 当前模板的单跨信息
        /// </summary>
        public List<CGJSpanInfo> GetCurSpanInfos() 
        {
            // With no template selected this returns null. Callers such as btnDelSpan_Click read
            // Count on the result directly, so they need a template to be selected.
            CGJTemplate cGJTemplate = this.GetCurTemplate();
            if (null == cGJTemplate) 
            {
                return null;
            }

            return cGJTemplate.GetSpanInfos();
        }

        /// <summary>
        /// 当前的模板编号
        /// </summary>
        public int GetCurTemplateIndex()
        {
            return this.lbxTemplage.SelectedIndex;
        }

        /// <summary>
        /// 当前的单跨编号
        /// </summary>
        public int GetCurSpanIndex() 
        {
            // SelectedIndex is -1 when no span is selected, and GetCurSpanInfo turns that into
            // null.
            return this.lbxSpan.SelectedIndex;
        }
        #endregion

        #region 数据、控件设置
        /// <summary>
        /// 从文本获取单跨信息
        /// </summary>
        private void SetDataToSpanInfo(ref CGJSpanInfo spanInfo)
        {
            // Lengths are typed in millimetres and stored converted by MMToM_d, so "12000" is
            // stored as 12. The slope ratios below are unitless and are stored without conversion.
            spanInfo.m_dSpanLength = GsMaths.MMToM_d(GsMaths.StringToDouble(this.tbxSpanLength.Text));

            // Both bracket entries are indexed directly, so the span must already hold at least
            // two of them. GetDataFromSpanInfo checks the count before reading, but this method
            // does not.
            spanInfo.m_cBracketInfos[0].m_dElevation = GsMaths.MMToM_d(GsMaths.StringToDouble(this.tbxBracketHeight1.Text));
            // When the second bracket is unchecked, its elevation is stored as 0 whatever text is
            // in its box.
            spanInfo.m_cBracketInfos[1].m_dElevation = this.cbxBracket2.Checked? GsMaths.MMToM_d(GsMaths.StringToDouble(this.tbxBracketHeight2.Text)):0;
            spanInfo.m_cBracketInfos[0].m_sNo = "牛腿1";
            spanInfo.m_cBracketInfos[1].m_sNo = "牛腿2";

            spanInfo.m_dLeftColumnHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(this.tbxLeftColumnHeight.Text));
            spanInfo.m_dRightColumnHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(this.tbxRightColumnHeight.Text));
            spanInfo.m_dLeftSlopeRatio = GsMaths.StringToDouble(this.tbxLeftSlopeRatio.Text);
            spanInfo.m_dRightSlopeRatio = GsMaths.StringToDouble(this.tbxRightSlopeRatio.Text);
            // Each ratio list is parsed from comma-separated text, for example "1,2,1".
            String.ParseDatas(this.tbxLeftBeamProjLenRatios.Text, ref spanInfo.m_dLeftBeamProjLenRatios, ",");
            String.ParseDatas(this.tbxRightBeamProjLenRatios.Text, ref spanInfo.m_dRightBeamProjLenRatios, ",");

            spanInfo.m_bHasInterLayer = this.cbxInterLayerInfo.Checked ? true : false;
            spanInfo.m_bHasWindResistingColumn = this.cbxWindResistingColumnInfo.Checked ? true : false;
            spanInfo.m_bHasSuspensionBeam = this.cbxSuspensionBeamInfo.Checked ? true : false;
            spanInfo.m_bHasSkyLight = this.cbxSkyLightInfo.Checked ? true : false;
            spanInfo.m_bHasParapetWallColumn = this.cbxParapetWallColumnInfo.Checked ? true : false;
            spanInfo.m_bSymmetry = this.cbxSymmetry.Checked ? true : false;
            // The stored flag is the inverse of the check box: a checked double-slope box stores
            // m_bSingleSlope as false.
            spanInfo.m_bSingleSlope = this.cbxDoubleSlope.Checked ? false : true;
        }

        /// <summary>
        /// 从数据到文本
        /// </summary>
        private void GetDataFromSpanInfo(CGJSpanInfo spanInfo)
        {
            // The handlers are detached so that each Text or Checked assignment below does not
            // trigger RefreshText, a save or a redraw on a half-filled span. They are attached
            // again at the end, and the two calls must stay paired.
            ComboBoxEvent(false);
            TextBoxEvent(false);


            List<CGJBracketInfo> bracketInfos = spanInfo.m_cBracketInfos;

            this.tbxSpanLength.Text = String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(spanInfo.m_dSpanLength));
            // A bracket box is filled only when the matching entry exists; otherwise it keeps its
            // previous text.
            if (bracketInfos.Count > 0)
            {
                this.tbxBracketHeight1.Text = String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(bracketInfos[0].m_dElevation));
            }
            if (bracketInfos.Count > 1)
            {
                this.tbxBracketHeight2.Text = String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(bracketInfos[1].m_dElevation));
            }

            this.tbxLeftColumnHeight.Text = String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(spanInfo.m_dLeftColumnHeight));
            this.tbxRightColumnHeight.Text = String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(spanInfo.m_dRightColumnHeight));
            this.tbxLeftSlopeRatio.Text = String.FormatADoubleNoTailZero("{0:F3}", spanInfo.m_dLeftSlopeRatio);
            this.tbxRightSlopeRatio.Text = String.FormatADoubleNoTailZero("{0:F3}", spanInfo.m_dRightSlopeRatio);
            this.tbxLeftBeamProjLenRatios.Text = String.DoubleListToAStringNoTailZero( spanInfo.m_dLeftBeamProjLenRatios, "{0:F3}", ",");
            this.tbxRightBeamProjLenRatios.Text = String.DoubleListToAStringNoTailZero( spanInfo.m_dRightBeamProjLenRatios, "{0:F3}", ",");

            // The symmetry box is checked only for a symmetric double-slope span, which keeps it
            // consistent with the rule applied in RefreshChecked.
            this.cbxDoubleSlope.Checked = (spanInfo.IsSingleSlope()? false:true);

            this.cbxSymmetry.Checked = spanInfo.IsDoubleSlopeSpanAndSymmetry();

            // This chained assignment sets both the check box and the enabled state of the second
            // bracket text box from HasBracket2.
            tbxBracketHeight2.Enabled = cbxBracket2.Checked = spanInfo.HasBracket2();

            this.btnInterLayerInfo.Enabled = this.cbxInterLayerInfo.Checked = spanInfo.m_bHasInterLayer;
            this.btnWindResistingColumnInfo.Enabled = this.cbxWindResistingColumnInfo.Checked = spanInfo.m_bHasWindResistingColumn;
            this.btnSuspensionBeamInfo.Enabled = this.cbxSuspensionBeamInfo.Checked = spanInfo.m_bHasSuspensionBeam;
            this.btnSkyLightInfo.Enabled = this.cbxSkyLightInfo.Checked = spanInfo.m_bHasSkyLight;
            this.btnParapetWallColumnInfo.Enabled = this.cbxParapetWallColumnInfo.Checked = spanInfo.m_bHasParapetWallColumn;

            // RefreshChecked runs first because it clears symmetry for a single slope, and
            // RefreshEnablility and RefreshText both read that box. RefreshText then derives the
            // right-side values. Because the handlers are detached, none of these writes triggers
            // a redraw.
            this.RefreshChecked();
            this.RefreshEnablility();
            this.RefreshText();

            ComboBoxEvent(true);
            TextBoxEvent(true);
        }

        /// <summary>
        /// Adds or removes cbx_CheckedChanged on the eight check boxes. The designer code does not
        /// wire these events, so they only become live after the first GetDataFromSpanInfo.
        /// Removing a handler that is not attached does nothing, but adding it twice would make it
        /// fire twice, so each detach needs exactly one matching attach.
        /// </summary>
        private void ComboBoxEvent(bool bBind) 
        {
            if (bBind)
            {
                this.cbxInterLayerInfo.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);
                this.cbxWindResistingColumnInfo.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);
                this.cbxSkyLightInfo.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);
                this.cbxSuspensionBeamInfo.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);
                this.cbxParapetWallColumnInfo.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);

                this.cbxBracket2.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);

                this.cbxSymmetry.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);
                this.cbxDoubleSlope.CheckedChanged += new System.EventHandler(cbx_CheckedChanged);
            }
            else 
            {
                this.cbxInterLayerInfo.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);
                this.cbxWindResistingColumnInfo.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);
                this.cbxSkyLightInfo.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);
                this.cbxSuspensionBeamInfo.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);
                this.cbxParapetWallColumnInfo.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);

                this.cbxBracket2.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);

                this.cbxSymmetry.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);
                this.cbxDoubleSlope.CheckedChanged -= new System.EventHandler(cbx_CheckedChanged);
            }
        }

        /// <summary>
        /// Does the same for the numeric text boxes. The two beam ratio boxes are not on this list,
        /// so typing in them does not redraw the canvas until some other event does.
        /// </summary>
        private void TextBoxEvent(bool bBind) 
        {
            if (bBind)
            {
                this.tbxLeftColumnHeight.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxRightColumnHeight.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxLeftSlopeRatio.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxRightSlopeRatio.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxSpanLength.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxBracketHeight1.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxBracketHeight2.TextChanged += new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
            }
            else 
            {
                this.tbxLeftColumnHeight.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxRightColumnHeight.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxLeftSlopeRatio.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxRightSlopeRatio.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxSpanLength.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxBracketHeight1.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
                this.tbxBracketHeight2.TextChanged -= new System.EventHandler(this.tbxTextToDrawOnCanvas_TextChanged);
            }
        }

        /// <summary>
        /// 用户输入是否满足要求
        /// </summary>
        /// <returns>true满足。false不满足</returns>
        private bool CheckData(bool bWarning)
        {
            #region 单跨信息
            //检查[0，1000]
            string text = this.tbxSpanLength.Text;
            // Each field is checked first for being a real number and then for its range, and the
            // first failure stops the check. When bWarning is false, the check runs silently for
            // the change handlers. When it is true, a message is shown and the offending box gets
            // focus.
            if (!String.IsRealNumber(text))
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("跨度不是有效数值");
                    this.tbxSpanLength.Focus();
                }
                return false;
            }
            // For example, "12000" becomes 12 m and passes, while "0" gives 0, which is below
            // 0.0001 and fails. The upper limit of 1000.0001 m allows inputs up to 1000000 mm.
            double spanLength = GsMaths.MMToM_d(GsMaths.StringToDouble(text.Trim()));
            if (spanLength < 0.0001 || spanLength > 1000.0001)
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("跨度取值范围(0,1000000]mm");
                    this.tbxSpanLength.Focus();
                }
                return false;
            }

            //检查[0.0001，1000]
            text = this.tbxLeftColumnHeight.Text;
            if (!String.IsRealNumber(text))
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("左柱高度不是有效数值");
                    this.tbxLeftColumnHeight.Focus();
                }
                return false;
            }
            double leftColumnHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(text.Trim()));
            if (leftColumnHeight < 0.0001 || leftColumnHeight > 1000.0001)
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("左柱高度取值范围(0,1000000]mm");
                    this.tbxLeftColumnHeight.Focus();
                }
                return false;
            }

            //检查[-10,10]
            text = this.tbxLeftSlopeRatio.Text;
            if (!String.IsRealNumber(text))
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("左坡度比不是有效数值");
                    this.tbxLeftSlopeRatio.Focus();
                }
                return false;
            }
            // The slope ratio is unitless, with a tolerance of 0.0001 at both ends of [-10,10].
            double leftSlopeRatio =GsMaths.StringToDouble(text.Trim());
            if (leftSlopeRatio < -10.0001 || leftSlopeRatio > 10.0001)
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("左坡度比取值范围[-10,10]");
                    this.tbxLeftSlopeRatio.Focus();
                }
                return false;
            }

            //检查各段投影梁长比.(0,10000]
            List<double> leftBeamProjLenRatios = new List<double>();
            // Empty text gives an empty list, which passes. Otherwise every value must lie in
            // (0,10000].
            String.ParseDatas(this.tbxLeftBeamProjLenRatios.Text, ref leftBeamProjLenRatios, ",");
            for (int i = 0; i < leftBeamProjLenRatios.Count; i++)
            {
                if (leftBeamProjLenRatios[i] < 0.0001 || leftBeamProjLenRatios[i] > 10000.0001)
                {
                    if (bWarning)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("请检查第{0}个左梁各段投影长度比的有效性、取值范围为(0,10000]", i+1));
                        this.tbxLeftBeamProjLenRatios.Focus();
                    }
                    return false;
                }
            }

            //检查[0.0001，1000]
            text = this.tbxRightColumnHeight.Text;
            if (!String.IsRealNumber(text))
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("右柱高度不是有效数值");
                    this.tbxRightColumnHeight.Focus();
                }
                return false;
            }
            double rightColumnHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(text.Trim()));
            if (rightColumnHeight < 0.0001 || rightColumnHeight > 1000.0001)
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("右柱高度取值范围(0,1000000]mm");
                    this.tbxRightColumnHeight.Focus();
                }
                return false;
            }

            //检查[0, min(左柱、右柱)高]
            text = this.tbxBracketHeight1.Text;
            if (!String.IsRealNumber(text))
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("牛腿1标高不是有效数值");
                    this.tbxBracketHeight1.Focus();
                }
                return false;
            }
            double bracketHeight1 = GsMaths.MMToM_d(GsMaths.StringToDouble(text.Trim()));
            // Brackets must sit below the lower of the two columns. With a left column of 6000 and
            // a right column of 5000, the minimum is 5 m: a bracket at 5000 fails because it
            // exceeds 4.9999, while 4999 passes and 0 is allowed.
            double minColumnHeight = Math.Min(leftColumnHeight, rightColumnHeight);
            if (bracketHeight1 < 0 || bracketHeight1 > minColumnHeight - 0.0001)
            {
                if (bWarning)
                {
                    System.Windows.Forms.MessageBox.Show("牛腿1标高取值范围[0," + String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(minColumnHeight)) + ")mm。注意：标高不能超过本跨最小柱高！");
                    this.tbxBracketHeight1.Focus();
                }
                return false;
            }

            // The second bracket is checked only while its check box is ticked.
            if (this.cbxBracket2.Checked)
            {
                text = this.tbxBracketHeight2.Text;
                if (!String.IsRealNumber(text))
                {
                    if (bWarning)
                    {
                        System.Windows.Forms.MessageBox.Show("牛腿2标高不是有效数值");
                        this.tbxBracketHeight2.Focus();
                    }
                    return false;
                }
                double bracketHeight2 = GsMaths.MMToM_d(GsMaths.StringToDouble(text.Trim()));
                if (bracketHeight2 < 0 || bracketHeight2 > minColumnHeight - 0.0001)
                {
                    if (bWarning)
                    {
                        System.Windows.Forms.MessageBox.Show("牛腿2标高取值范围[0," + String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(minColumnHeight)) + ")mm。注意：标高不能超过本跨最小柱高！");
                        this.tbxBracketHeight2.Focus();
                    }
                    return false;
                }
            }

            // The right slope and right ratios are checked only for a double slope, because for a
            // single slope RefreshText fills them in.
            if (this.cbxDoubleSlope.Checked)
            {
                //检查[-10,10]
                text = this.tbxRightSlopeRatio.Text;
                if (!String.IsRealNumber(text))
                {
                    if (bWarning)
                    {
                        System.Windows.Forms.MessageBox.Show("右坡度比不是有效数值");
                        this.tbxRightSlopeRatio.Focus();
                    }
                    return false;
                }
                double rightSlopeRatio = GsMaths.StringToDouble(text.Trim());
                if (rightSlopeRatio < -10.0001 || rightSlopeRatio > 10.0001)
                {
                    if (bWarning)
                    {
                        System.Windows.Forms.MessageBox.Show("右坡度比取值范围[-10,10]");
                        this.tbxRightSlopeRatio.Focus();
                    }
                    return false;
                }

                //检查各段投影梁长比.(0,10000]
                leftBeamProjLenRatios.Clear();
                // The same list variable is cleared and reused here for the right beam ratios.
                String.ParseDatas(this.tbxRightBeamProjLenRatios.Text, ref leftBeamProjLenRatios, ",");
                for (int i = 0; i < leftBeamProjLenRatios.Count; i++)
                {
                    if (leftBeamProjLenRatios[i] < 0.0001 || leftBeamProjLenRatios[i] > 10000.0001)
                    {
                        if (bWarning)
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format("请检查第{0}个右梁各段投影长度比的有效性、取值范围为(0,10000]", i + 1));
                            this.tbxRightBeamProjLenRatios.Focus();
                        }
                        return false;
                    }
                }
            }
            #endregion

            #region 附加信息
            // These checks compare the sub-dialog data stored on m_unsavedSpanInfo with the span
            // length and column heights. They run only when warnings are on, so the silent checks
            // from the change handlers skip them. On failure, the matching settings button turns
            // red, and that button's click handler sets it back to black.
            if (bWarning)
            {
                //抗风柱不为空
                if (this.m_unsavedSpanInfo.m_bHasWindResistingColumn)
                {
                    //检查抗风柱间距
                    if (!this.CheckIntervals(this.m_unsavedSpanInfo.m_cWindResistingColumnInfo.m_dIntervals, spanLength))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("抗风柱间距总和超过当前跨度{0}mm，请返回参数设置对话框修改。", GsMaths.MToMM_d(spanLength)));
                        this.btnWindResistingColumnInfo.ForeColor = Color.Red;
                        return false;
                    }
                }

                //夹层不为空
                if (this.m_unsavedSpanInfo.m_bHasInterLayer)
                {
                    bool bLeft = false;
                    bool bRight = false;
                    // The layout style decides which sides are checked. Filled counts as left
                    // only, so only the left intervals are checked. Any style not listed leaves
                    // both flags false, and nothing is checked.
                    switch (this.m_unsavedSpanInfo.m_cInterLayerInfo.m_eStyle)
                    {
                        case InterLayerStyle.LeftOnly:
                            bLeft = true;
                            bRight = false;
                            break;
                        case InterLayerStyle.RightOnly:
                            bLeft = false;
                            bRight = true;
                            break;
                        case InterLayerStyle.LeftAndRight:
                            bLeft = true;
                            bRight = true;
                            break;
                        case InterLayerStyle.Filled:
                            bLeft = true;
                            bRight = false;
                            break;
                    }
                    if (bLeft)
                    {
                        if (!this.CheckIntervals(this.m_unsavedSpanInfo.m_cInterLayerInfo.m_dLeftIntervals, spanLength))
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format("夹层柱间距总和超过当前跨度{0}mm，请返回参数设置对话框修改。", GsMaths.MToMM_d(spanLength)));
                            this.btnInterLayerInfo.ForeColor = Color.Red;
                            return false;
                        }
                    }
                    if (bRight)
                    {
                        if (!this.CheckIntervals(this.m_unsavedSpanInfo.m_cInterLayerInfo.m_dRightIntervals, spanLength))
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format("夹层柱间距总和超过当前跨度{0}mm，请返回参数设置对话框修改。", GsMaths.MToMM_d(spanLength)));
                            this.btnInterLayerInfo.ForeColor = Color.Red;
                            return false;
                        }
                    }
                    // With both sides in use, the combined sum must also fit. For a 12 m span,
                    // left intervals of 7 and right intervals of 4 each pass on their own, but
                    // together they make 11, which is below 11.9999 and passes. Left 7 and right 6
                    // would give 13 and fail.
                    if (bLeft && bRight)
                    {
                        List<double> dists = new List<double>();
                        dists.AddRange(this.m_unsavedSpanInfo.m_cInterLayerInfo.m_dRightIntervals);
                        dists.AddRange(this.m_unsavedSpanInfo.m_cInterLayerInfo.m_dLeftIntervals);
                        if (!this.CheckIntervals(dists, spanLength))
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format("夹层柱间距总和超过当前跨度{0}mm，请返回参数设置对话框修改。", GsMaths.MToMM_d(spanLength)));
                            this.btnInterLayerInfo.ForeColor = Color.Red;
                            return false;
                        }
                    }
                }

                //悬挑标高不能超过柱高
                if (this.m_unsavedSpanInfo.m_bHasSuspensionBeam)
                {
                    if (this.m_unsavedSpanInfo.m_cSuspensionBeamInfo.IsLeftBeamValid())
                    {
                        double height = this.m_unsavedSpanInfo.m_cSuspensionBeamInfo.m_dLeftDistOfBeamEndToGround;
                        // Suspension heights are compared with the column heights in metres, and
                        // the upper bound includes a 0.0001 tolerance.
                        if (height < 0 || height > leftColumnHeight + 0.0001)
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format("左悬挑标高H取值范围[0,{0}]mm，请返回参数设置对话框修改。", GsMaths.MToMM_d(leftColumnHeight)));
                            this.btnSuspensionBeamInfo.ForeColor = Color.Red;
                            return false;
                        }
                    }
                    if (this.m_unsavedSpanInfo.m_cSuspensionBeamInfo.IsRightBeamValid())
                    {
                        double height = this.m_unsavedSpanInfo.m_cSuspensionBeamInfo.m_dRightDistOfBeamEndToGround;
                        if (height < 0 || height > rightColumnHeight + 0.0001)
                        {
                            System.Windows.Forms.MessageBox.Show(string.Format("右悬挑标高H取值范围[0,{0}]mm，请返回参数设置对话框修改。", GsMaths.MToMM_d(rightColumnHeight)));
                            this.btnSuspensionBeamInfo.ForeColor = Color.Red;
                            return false;
                        }
                    }
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// The sum must be strictly below the span minus 0.0001, so intervals that add up exactly
        /// to the span fail; for example, 6 and 6 on a 12 m span fail. An empty list sums to 0 and
        /// passes. Intervals are compared in the same unit as spanLength, which is metres.
        /// </summary>
        private bool CheckIntervals(List<double> intervals, double spanLength) 
        {
            double total = 0;
            foreach (var interval in intervals)
            {
                total += interval;
            }
            return total < spanLength - 0.0001;
        }

        /// <summary>
        /// The list is cleared and refilled, so each list index equals the manager index that
        /// GetCurTemplate relies on. Clearing also drops the selection, so callers select again
        /// through ListBoxsSetSelected.
        /// </summary>
        private void RefreshTemplateListBox()
        {
            //刷新模板列表
            List<SSTemplate> templates = this.m_gjTemplateManager.Templates;
            this.lbxTemplage.Items.Clear();
            foreach (SSTemplate template in templates)
            {
                this.lbxTemplage.Items.Add(template.Name);
            }
        }

        private void RefreshSpanListBox(List<CGJSpanInfo> spanInfos)
        {
            // When there is no list, the span list box is left as it is.
            if (null == spanInfos)
            {
                return;
            }

            //刷新当前模板单跨列表框
            this.lbxSpan.Items.Clear();
            foreach (CGJSpanInfo span in spanInfos)
            {
                this.lbxSpan.Items.Add(span.m_sNo);
            }
        }

        /// <summary>
        /// 根据cbx刷新控件使能状态
        /// </summary>
        private void RefreshEnablility()
        {
            bool bSingleSlope = !this.cbxDoubleSlope.Checked;
            bool bSymmetry = this.cbxSymmetry.Checked;

            //单坡不显示对称坡
            if (bSingleSlope) 
            {
                // In single slope the right column height box keeps whatever enabled state it
                // already had; only the symmetry box and the right slope and ratio boxes are
                // disabled.
                this.cbxSymmetry.Enabled = false;
                this.tbxRightSlopeRatio.Enabled = false;
                this.tbxRightBeamProjLenRatios.Enabled = false;
            } 

            if (bSymmetry && !bSingleSlope)//双坡、对称前提下右侧不可更改
            {
                this.cbxSymmetry.Enabled = true;
                this.tbxLeftSlopeRatio.Enabled = true;
                this.tbxRightSlopeRatio.Enabled = false;
                this.tbxRightColumnHeight.Enabled = false;
                this.tbxRightBeamProjLenRatios.Enabled = false;
            }
            else if(!bSymmetry && !bSingleSlope)//双坡、非对称下右侧可编辑
            {
                this.cbxSymmetry.Enabled = true;
                this.tbxLeftSlopeRatio.Enabled = true;
                this.tbxRightSlopeRatio.Enabled = true;
                this.tbxRightColumnHeight.Enabled = true;
                this.tbxRightBeamProjLenRatios.Enabled = true;
            }

            // Each settings button is enabled only while its feature check box is ticked.
            this.btnSkyLightInfo.Enabled = this.cbxSkyLightInfo.Checked ?true:false;
            this.btnSuspensionBeamInfo.Enabled = this.cbxSuspensionBeamInfo.Checked ? true : false;
            this.btnParapetWallColumnInfo.Enabled = this.cbxParapetWallColumnInfo.Checked ? true : false;
            this.btnWindResistingColumnInfo.Enabled = this.cbxWindResistingColumnInfo.Checked ? true : false;
            this.btnInterLayerInfo.Enabled = this.cbxInterLayerInfo.Checked ? true : false;

            this.tbxBracketHeight2.Enabled = this.cbxBracket2.Checked ? true : false;
        }

        private void RefreshChecked() 
        {
            // A single slope forces symmetry off. If the check box handlers are attached and the
            // value actually changes, this raises CheckedChanged, and cbx_CheckedChanged runs once
            // more, nested inside the current call.
            if (!this.cbxDoubleSlope.Checked) 
            {
                this.cbxSymmetry.Checked = false;
                return;
            }
        }

        /// <summary>
        /// 根据复选框和坡度比控制文本显示
        /// </summary>
        private void RefreshText()
        {
            bool bSingleSlope = !this.cbxDoubleSlope.Checked;
            bool bSymmetry = this.cbxSymmetry.Checked;

            //刷新单坡右柱高
            if (bSingleSlope) 
            {
                // In single slope the right column height is recomputed from the left side. The -1
                // result, returned when no span is selected, leaves the box unchanged.
                double rightHeight = SingleSlopeCalRightColumnHeight();
                if (-1 != rightHeight) 
                {
                    this.tbxRightColumnHeight.Text = String.FormatADoubleNoTailZero("{0:F3}", rightHeight);
                }
                // A single slope has no right beam, so its ratio text is set to "0".
                this.tbxRightBeamProjLenRatios.Text = "0";
            }

            //双坡、对称，左右等价
            if (bSymmetry && !bSingleSlope)
            {
                // In a symmetric double slope, the left side is copied to the right. While the
                // text handlers are attached, the changes to the right height and slope boxes each
                // raise tbxTextToDrawOnCanvas_TextChanged.
                this.tbxRightBeamProjLenRatios.Text = this.tbxLeftBeamProjLenRatios.Text;
                this.tbxRightSlopeRatio.Text = this.tbxLeftSlopeRatio.Text;
                this.tbxRightColumnHeight.Text = this.tbxLeftColumnHeight.Text;
            }

            if (!this.cbxBracket2.Checked) 
            {
                // An unticked second bracket shows 0, which matches the 0 stored by
                // SetDataToSpanInfo.
                this.tbxBracketHeight2.Text = "0";
            }
        }

        /// <summary>
        /// 单坡时由左柱高、左坡度比和跨度计算右柱高
        /// </summary>
        /// <returns>无当前单跨时返回-1</returns>
        private double SingleSlopeCalRightColumnHeight()
        {
            // The calculation works on the raw millimetre text without unit conversion, so the
            // result is also in millimetres. For example, a left height of 6000, a span of 12000
            // and a ratio of 0.1 give 7200; a negative ratio makes the right column lower.
            if (null != this.GetCurSpanInfo())
            {
                double leftColumnHeight = GsMaths.StringToDouble(this.tbxLeftColumnHeight.Text);
                double leftSlopeRatio = GsMaths.StringToDouble(this.tbxLeftSlopeRatio.Text);
                double spanLength = GsMaths.StringToDouble(this.tbxSpanLength.Text);
                return leftColumnHeight + spanLength * leftSlopeRatio;
            }
            return -1;
        }

        private string GetIncStringTemplateName(string prefix) 
        {
            List<SSTemplate> templates = m_gjTemplateManager.Templates;
            string id = prefix + "1";

            // Collects the numeric suffix of each template name that starts with the prefix and
            // whose suffix parses to a non-zero number. The Contains test guarantees the name is
            // at least as long as the prefix, so Substring is in range. For example, 刚架模板1 and
            // 刚架模板3 give [1,3].
            List<int> ids = templates
                .Where(x => x.Name.Contains(prefix) &&
                            x.Name.Substring(0, prefix.Length) == prefix &&
                            GsMaths.StringToInt(x.Name.Substring(prefix.Length)) != 0)
                .Select(x => GsMaths.StringToInt(x.Name.Substring(prefix.Length)))
                .ToList();
            if (ids.Count > 0)
            {
                // After an ascending sort, the last element is the largest, so the example above
                // yields 刚架模板4. With no matching names, the default prefix plus "1" is kept.
                ids.Sort();
                id = prefix + (ids.ElementAt(ids.Count-1) + 1).ToString();
            }

            return id;
        }

        private string GetNoRepeatedName(string name) 
        {
            List<SSTemplate> templates = this.m_gjTemplateManager.Templates;

            bool bRepeated = true;
            // Appends "1" until no template has exactly this name, rescanning the whole list after
            // each append. If A and A1 both exist, A becomes A11.
            while (bRepeated)
            {
                bRepeated = false;
                foreach (SSTemplate template in templates)
                {
                    if (template.Name.Equals(name))
                    {
                        name += "1";
                        bRepeated = true;
                        break;
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// 刷新单跨编号
        /// </summary>
        private void RenameSpans(List<CGJSpanInfo> spans)
        {
            // Span numbers start again from the seed and are generated in list order, so they stay
            // consecutive after a deletion. m_sNo is also what FindSpan looks up when a selection
            // is restored.
            string prefix = "跨号0";
            foreach (CGJSpanInfo span in spans)
            {
                span.m_sNo = String.IncStringNumber(prefix);
                prefix = span.m_sNo;
            }
        }
        #endregion

        #region 绘制
        /// <summary>
        /// 绘制选中模板、指定选中框架颜色
        /// </summary>
        /// <param name="template"></param>
        /// <param name="indexOfHighlightSpan">高亮的单跨编号</param>
        public void Draw(CGJTemplate template,int indexOfHighlightSpan) 
        {
            // The highlight is set before member info and graphs are formed, so the drawn graphs
            // include it. The template must not be null.
            template.SetLightingSpan(indexOfHighlightSpan);
            template.FormMemberInfo();
            template.FormDrawingGraphs();
            template.Draw(this.gsCanvas1);
        }

        /// <summary>
        /// 模板编辑区与单跨编辑区连动
        /// </summary>
        /// <param name="pos1">刷新模板</param>
        /// <param name="pos2">刷新单跨</param>
        private void ListBoxsSetSelected(int pos1, int pos2) 
        {
            // Both selection handlers are detached so that selecting items from code does not run
            // validation, saving and reloading again. They are reattached afterwards. Each
            // position must lie within its list.
            this.lbxTemplage.SelectedIndexChanged -= new System.EventHandler(lbxCreator_SelectedIndexChanged);//取消lbx1响应
            this.lbxSpan.SelectedIndexChanged -= new System.EventHandler(lbxSpan_SelectedIndexChanged);//取消lbx2响应

            this.lbxTemplage.SetSelected(pos1, true);
            this.lbxSpan.SetSelected(pos2, true);

            this.lbxTemplage.SelectedIndexChanged += new System.EventHandler(lbxCreator_SelectedIndexChanged);
            this.lbxSpan.SelectedIndexChanged += new System.EventHandler(lbxSpan_SelectedIndexChanged);
        }
        #endregion

        /// <summary>
        /// The span currently shown in the editing area. SetDataToSpanInfo writes into it, and
        /// CheckData reads its sub-infos. The selection handlers use its template back-reference
        /// and number to restore the previous selection.
        /// </summary>
        public CGJSpanInfo m_unsavedSpanInfo;
        
        private SSTemplateManager m_gjTemplateManager;//用来管理刚架模板的对象

        /// <summary>
        /// Created the first time the multi-span generator is used and kept for the form's
        /// lifetime, so the generator dialog receives the same object each time it opens.
        /// </summary>
        public CGJDoubleSlopeTemplateInfo m_cGJDoubleSlopeTemplateInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FormGJTemplate()
        {
            // The template manager is created only in the Load handler, so every other method
            // needs Load to have run first.
            InitializeComponent();
        }

        #region 操作模板 [删除、新增]

        /// <summary>
        /// 响应增加新模板按钮
        /// </summary>
        private void btnAddTemplate_Click(object sender, EventArgs e)
        {
            // A new template cannot be made while the current edits are invalid, because those
            // edits are copied into it.
            if (!CheckData(true)) 
                return;

            string defaultName = GetIncStringTemplateName("刚架模板");

            FormInputAParameter formInput =
                new FormInputAParameter(
                    "请输入模板名称:",
                    defaultName,
                    new FormInputAParameter.RenameChecker());

            // Cancelling returns before anything has changed.
            if (System.Windows.Forms.DialogResult.Cancel == formInput.ShowDialog())
                return;

            // A typed name that clashes with an existing one gets "1" appended until it is unique.
            string id = GetNoRepeatedName(formInput.m_sValue);

            #region 保存当前编辑区数据
            // The editor's values are saved into the current span first, so that the copy below
            // carries them.
            CGJSpanInfo cCurChgJSpane = this.GetCurSpanInfo();
            this.SetDataToSpanInfo(ref cCurChgJSpane);
            #endregion

            #region 涉及数据刷新
            CGJTemplate gjTemplate = new CGJTemplate();
            CGJTemplate channelTemplate_cur = this.GetCurTemplate();
            // The new template starts as a copy of the current one, with only its name changed.
            gjTemplate.Copy(channelTemplate_cur);
            gjTemplate.Name = id;

            this.m_gjTemplateManager.Add(gjTemplate);

            this.RefreshTemplateListBox();
            this.RefreshSpanListBox(gjTemplate.GetSpanInfos());//根据当前模板刷新单跨信息列表
            // Selects the appended template, which is last in the list, and its first span.
            this.ListBoxsSetSelected(this.lbxTemplage.Items.Count - 1, 0);

            //从单跨信息刷新编辑区
            this.GetDataFromSpanInfo(gjTemplate.GetSpanInfos()[0]);
            // The new template's first span becomes the one that later saves write into.
            this.m_unsavedSpanInfo = this.GetCurSpanInfo();
            #endregion

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnDelTemplate_Click(object sender, EventArgs e)
        {
            // The last template cannot be deleted, so the template list never becomes empty.
            if (1 == m_gjTemplateManager.Templates.Count)
            {
                System.Windows.Forms.MessageBox.Show("已是最后一个刚架模板！");
                return;
            }

            int index = this.GetCurTemplateIndex();
            this.m_gjTemplateManager.Remove(index);
            this.RefreshTemplateListBox();

            // The selection moves to the previous template, or stays at 0. Deleting index 2 of 3
            // selects 1, and deleting index 0 selects the former index 1, which is now 0.
            int templatePos_new = (0 == index)? 0:index-1;
            // This first call selects the template so that GetCurTemplate returns the new one. At
            // this point the span list still shows the deleted template's spans.
            this.ListBoxsSetSelected(templatePos_new,0);//刷新模板所选项

            //从当前模板获取单跨信息刷新
            this.RefreshSpanListBox(this.GetCurTemplate().GetSpanInfos());
            // The second call, made after the span list has been rebuilt, selects the first span
            // of the new list.
            this.ListBoxsSetSelected(templatePos_new, 0);//刷新单跨所选项

            this.m_unsavedSpanInfo = this.GetCurSpanInfo();
            this.GetDataFromSpanInfo(this.m_unsavedSpanInfo);

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }
        #endregion

        #region 操作单跨信息 [删除、新增]
        private void btnAddSpan_Click(object sender, EventArgs e)
        {
            if (!CheckData(true)) 
                return;

            // The new span is tied to the current template and then overwritten by copying the
            // current span.
            CGJSpanInfo newCGJSpaneInfo = new CGJSpanInfo(this.GetCurTemplate());
            CGJSpanInfo curCGJSpanInfo = this.GetCurSpanInfo();
            List<CGJSpanInfo> curCGJSpanInfos = this.GetCurSpanInfos();

            //编辑区数据保存
            this.SetDataToSpanInfo(ref curCGJSpanInfo);

            //拷贝一份从当前查看信息替换到新单跨信息中
            newCGJSpaneInfo.Copy(curCGJSpanInfo);
            // The number is seeded with the current count before being incremented; with two
            // existing spans, the seed is 跨号2.
            newCGJSpaneInfo.m_sNo = String.IncStringNumber("跨号" + curCGJSpanInfos.Count.ToString());
            //添加到列表中
            curCGJSpanInfos.Add(newCGJSpaneInfo);

            RefreshSpanListBox(this.GetCurSpanInfos());

            // Selects the span just appended. The editor is not reloaded, because it still shows
            // the values that were copied into that span.
            this.ListBoxsSetSelected(this.GetCurTemplateIndex(),this.lbxSpan.Items.Count - 1);

            this.m_unsavedSpanInfo = this.GetCurSpanInfo();

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnDelSpan_Click(object sender, EventArgs e)
        {
            // The last span cannot be deleted, so every template keeps at least one span, and
            // index [0] always exists.
            if (1 == this.GetCurSpanInfos().Count)
            {
                System.Windows.Forms.MessageBox.Show("已是最后一个单跨信息！");
                return;
            }

            int index = this.GetCurSpanIndex();
            // After the removal, the remaining spans are renumbered so that their numbers still
            // follow list order.
            this.GetCurSpanInfos().RemoveAt(index);
            this.RenameSpans(this.GetCurSpanInfos());

            this.RefreshSpanListBox(this.GetCurSpanInfos());
            // Works like template deletion: the previous span is selected, or 0 when the first
            // span was removed.
            int procPos = (0 == index) ? 0 : index - 1;
            this.ListBoxsSetSelected(this.GetCurTemplateIndex(),procPos);

            this.m_unsavedSpanInfo = this.GetCurSpanInfo();
            this.GetDataFromSpanInfo(this.m_unsavedSpanInfo);

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnDoubleSlopeGabledFrameCreator_Click(object sender, EventArgs e)
        {
            if (!this.CheckData(true)) 
            { 
                return; 
            }
            // The current edits are saved before the generator dialog opens.
            this.SetDataToSpanInfo(ref this.m_unsavedSpanInfo);

            if (null == this.m_cGJDoubleSlopeTemplateInfo)
            {
                this.m_cGJDoubleSlopeTemplateInfo = new CGJDoubleSlopeTemplateInfo();
            }
            FormDoubleSlopeGJTemp formDoubleSlopeGabledFrameTemplate = new FormDoubleSlopeGJTemp(this.m_cGJDoubleSlopeTemplateInfo);
            
            // Only OK adds a template. The redraw below runs in either case.
            if (System.Windows.Forms.DialogResult.OK == formDoubleSlopeGabledFrameTemplate.ShowDialog()) 
            {
                CGJTemplate gjTemplate = formDoubleSlopeGabledFrameTemplate.m_gjTemplate;
                // The generated template is named from the fixed base name, with "1" appended
                // while that name is taken.
                gjTemplate.Name = this.GetNoRepeatedName("多跨刚架模板");

                // The generated spans are renumbered consecutively before the template is added.
                this.RenameSpans(gjTemplate.GetSpanInfos());

                this.m_gjTemplateManager.Add(gjTemplate);
                this.RefreshTemplateListBox();
                this.RefreshSpanListBox(gjTemplate.GetSpanInfos());
                this.ListBoxsSetSelected(this.lbxTemplage.Items.Count - 1, 0);

                //从单跨信息刷新编辑区
                this.GetDataFromSpanInfo(gjTemplate.GetSpanInfos()[0]);
                this.m_unsavedSpanInfo = this.GetCurSpanInfo();
            }

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }
        #endregion

        #region 附加信息
        private void btnSkyLightInfo_Click(object sender, EventArgs e)
        {
            // The dialog is given this form. On OK, the current span's skylight info is
            // overwritten by copying from the dialog's result.
            FormGJSkyLightInfo formChgJSkyLightInfo = new FormGJSkyLightInfo(this);
            if (DialogResult.OK == formChgJSkyLightInfo.ShowDialog())
            {
                //保存
                this.GetCurSpanInfo().m_cSkyLightInfo.Copy(formChgJSkyLightInfo.m_cSkyLightInfo);
            }
            // The red marker that CheckData may have set is cleared after the dialog closes,
            // whether it returned OK or Cancel.
            btnSkyLightInfo.ForeColor = Color.Black;

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnParapetWallColumnInfo_Click(object sender, EventArgs e)
        {
            // Follows the same pattern as the skylight button: on OK the parapet wall column info
            // is copied into the current span, and the button colour is reset.
            FormGJParapetWallColumnInfo formGJParapetWallColumnInfo = new FormGJParapetWallColumnInfo(this);
            if (DialogResult.OK == formGJParapetWallColumnInfo.ShowDialog())
            {
                //保存
                this.GetCurSpanInfo().m_cParapetWallColumnInfo.Copy(formGJParapetWallColumnInfo.m_cParapetWallColumnInfo);
            }
            btnParapetWallColumnInfo.ForeColor = Color.Black;

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnSuspensionBeamInfo_Click(object sender, EventArgs e)
        {
            // On OK the suspension beam info is copied into the current span. CheckData later
            // checks its heights against the column heights.
            FormGJSuspensionBeamInfo formChgJSuspensionBeamInfo = new FormGJSuspensionBeamInfo(this);
            if (DialogResult.OK == formChgJSuspensionBeamInfo.ShowDialog())
            {
                this.GetCurSpanInfo().m_cSuspensionBeamInfo.Copy(formChgJSuspensionBeamInfo.m_cSuspensionBeamInfo);
            }
            btnSuspensionBeamInfo.ForeColor = Color.Black;

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnInterLayerInfo_Click(object sender, EventArgs e)
        {
            // On OK the interlayer info is copied into the current span. CheckData later checks
            // its interval sums against the span.
            FormGJInterLayerInfo formChgJInterLayerInfo = new FormGJInterLayerInfo(this);
            if (DialogResult.OK == formChgJInterLayerInfo.ShowDialog())
            {
                this.GetCurSpanInfo().m_cInterLayerInfo.Copy(formChgJInterLayerInfo.m_cInterLayerInfo);
            }
            btnInterLayerInfo.ForeColor = Color.Black;

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        private void btnWindResistingColumnInfo_Click(object sender, EventArgs e)
        {
            // On OK the wind-resisting column info is copied into the current span. CheckData
            // later checks its interval sum against the span.
            FormGJWindResistingColumnInfo formChgJWindResistingColumnInfo = new FormGJWindResistingColumnInfo(this);
            if (DialogResult.OK == formChgJWindResistingColumnInfo.ShowDialog())
            {
                this.GetCurSpanInfo().m_cWindResistingColumnInfo.Copy(formChgJWindResistingColumnInfo.m_cWindResistingColumnInfo);
            }
            btnWindResistingColumnInfo.ForeColor = Color.Black;

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }
        #endregion

        #region 触发响应
        /// <summary>
        /// 双坡、对称、附加信息、牛腿复选框状态改变
        /// </summary>
        private void cbx_CheckedChanged(object sender, EventArgs e)
        {
            // The order matters for the same reason as in GetDataFromSpanInfo: symmetry is settled
            // first, and the other two methods read it.
            this.RefreshChecked();
            this.RefreshEnablility();
            this.RefreshText();

            // The check runs silently. Invalid input is not saved, but the redraw still happens
            // and shows the last saved values.
            if (CheckData(false)) 
            {
                this.SetDataToSpanInfo(ref this.m_unsavedSpanInfo);
            }

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        /// <summary>
        /// 模板列表标签页改变
        /// </summary>
        private void lbxCreator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // By the time this runs, SelectedIndex already points to the newly clicked template.
            // On invalid input, the old position is found through m_unsavedSpanInfo's template
            // name and span number and selected again.
            if (!CheckData(true))
            {
                CGJTemplate channelTemplate_old = this.m_unsavedSpanInfo.m_cGJTemplate;

                int oldTemplatePos = m_gjTemplateManager.Find(channelTemplate_old.Name);
                int oldSpanPos = channelTemplate_old.FindSpan(this.m_unsavedSpanInfo.m_sNo);

                ListBoxsSetSelected(oldTemplatePos, oldSpanPos);

                return;
            }

            // The span being left is saved before anything is loaded from the new template.
            SetDataToSpanInfo(ref this.m_unsavedSpanInfo);
          
            // The index is captured before the span list is rebuilt and reselected.
            int index = this.lbxTemplage.SelectedIndex;
            
            this.RefreshSpanListBox(this.GetCurSpanInfos());
            // The template is reselected together with the first span of its rebuilt list.
            this.ListBoxsSetSelected(index,0);
           
            this.GetDataFromSpanInfo(this.GetCurSpanInfo());
            this.m_unsavedSpanInfo = this.GetCurSpanInfo();

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        /// <summary>
        /// 单跨列表标签页改变
        /// </summary>
        private void lbxSpan_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Works like the template handler but within a single template. On invalid input, the
            // old span is selected again without saving.
            if (!this.CheckData(true))
            {
                CGJTemplate channelTemplate_old = this.m_unsavedSpanInfo.m_cGJTemplate;
                int oldTemplatePos = m_gjTemplateManager.Find(channelTemplate_old.Name);
                int oldSpanPos = channelTemplate_old.FindSpan(this.m_unsavedSpanInfo.m_sNo);

                ListBoxsSetSelected(oldTemplatePos, oldSpanPos);

                return;
            }

            // The old span is saved before the newly selected span is loaded into the editor.
            SetDataToSpanInfo(ref this.m_unsavedSpanInfo);

            //获取当前单跨信息刷新编辑区
            this.GetDataFromSpanInfo(this.GetCurSpanInfo());
            this.m_unsavedSpanInfo = this.GetCurSpanInfo();

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }

        /// <summary>
        /// 取消修改
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without calling the manager's Save.
            this.Close();
        }

        /// <summary>
        /// 保存修改
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!CheckData(true)) 
                return;

            SetDataToSpanInfo(ref this.m_unsavedSpanInfo);
            // The manager's Save is called for all templates, after the current edits have been
            // written into the span.
            this.m_gjTemplateManager.Save();

            this.Close();
        }

        private void tbxTextToDrawOnCanvas_TextChanged(object sender, EventArgs e)
        {
            // The text handlers are detached so that the box writes in RefreshText do not re-enter
            // this handler.
            TextBoxEvent(false);
            RefreshText();
            TextBoxEvent(true);

            // The check runs silently; as in cbx_CheckedChanged, only valid input is saved, and
            // the canvas is redrawn in any case.
            if (CheckData(false))
            {
                SetDataToSpanInfo(ref this.m_unsavedSpanInfo);
            }

            Draw(this.GetCurTemplate(), this.GetCurSpanIndex());
        }
        #endregion

        private void FormGabledFrameCreator_Load(object sender, EventArgs e)
        {
            // Templates are kept as .gjmb.xml files in a Template folder under RenveVelDir, which is
            // created if absent.
            string savedDir = TGsGlobal.Application.RenveVelDir + "\\Template";
            if (!Directory.Exists(savedDir))
            {
                Directory.CreateDirectory(savedDir);
            }

            //获取模板列表
            this.m_gjTemplateManager = new SSTemplateManager("PrivoNia.CGJTemplate", savedDir, ".gjmb.xml");
            // Loads the existing templates from the folder, using the file extension given to the
            // manager.
            this.m_gjTemplateManager.Load();//装载模板

            // An empty folder gets one default template, so the lists and index [0] below always
            // exist.
            if (0 == m_gjTemplateManager.Templates.Count)
            {
                this.m_gjTemplateManager.Add(new CGJTemplate());//添加默认模板
                this.m_gjTemplateManager.CurIndex = 0;//设置当前索引为默认模板
            }

            //获取当前模板的单跨信息列表
            List<CGJSpanInfo> spanInfos = ((CGJTemplate)this.m_gjTemplateManager.CurTemplate).GetSpanInfos();

            this.RefreshTemplateListBox();
            this.RefreshSpanListBox(spanInfos);//单跨列表

            // Selects the first template and its first span, with the selection handlers
            // suppressed.
            this.ListBoxsSetSelected(0, 0);

            this.GetDataFromSpanInfo(spanInfos[0]);//将当前单跨信息填入编辑区
            // This span becomes the target of later saves.
            this.m_unsavedSpanInfo = spanInfos[0];//保存

            // The first span, at index 0, is highlighted on the canvas.
            Draw(this.GetCurTemplate(), 0);
        }    

    }
}
