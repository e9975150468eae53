/*
 * Edits the left and right overhanging beam data of the main form's current span. On Load the
 * span's beam info is copied into m_cSuspensionBeamInfo, shown in the text boxes in millimetres,
 * and the two diagrams are loaded. The checkboxes can fill a height or slope box from the current
 * span's column height or beam slope and lock that box. OK runs CheckData, and only if every
 * checked box passes does SetData write the boxes back into m_cSuspensionBeamInfo, in metres, and
 * set DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 悬挑梁信息表单
    /// </summary>
    public partial class FormGJSuspensionBeamInfo : Form
    {
        /// <summary>
        /// Must be set before the form loads, because Load and all four checkbox handlers call
        /// GetCurSpanInfo on it.
        /// </summary>
        public FormGJTemplate m_formGJTemplate = null;//主界面
        /// <summary>
        /// The dialog's own working instance, which is separate from the span's object. Load fills
        /// it by Copy, and only SetData changes it after that. Lengths and heights are held in
        /// metres.
        /// </summary>
        public CGJSuspensionBeamInfo m_cSuspensionBeamInfo = new CGJSuspensionBeamInfo();//悬挑梁信息

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="form">钢结构构件库表单对象</param>
        public FormGJSuspensionBeamInfo( FormGJTemplate form )
        {
            m_formGJTemplate = form;

            InitializeComponent();
        }

        /// <summary>
        /// 检查数据
        /// </summary>
        /// <returns></returns>
        bool CheckData()
        {
            // Validates the boxes in a fixed order: left length, right length, then the left
            // height and slope, then the right height and slope. The first failure shows a
            // message, moves focus to that box and returns false. No value is stored here, and
            // SetData parses the text again.
            string strText;
            double dDataLeftBeamLength, dDataRightBeamLength;//左右悬挑长度
            bool bExistLeftBeam, bExistRightBeam;//是否存在左右悬挑梁

            //悬挑长度数据转换。
            strText = tbxLeftLength.Text;
            if (GsNetTools.String.IsRealNumber(strText) == false) {
                System.Windows.Forms.MessageBox.Show("左悬挑长度不是有效数值");
                tbxLeftLength.Focus();
                return false;
            }
            // The millimetre input is converted to metres before the range test, so the 1000.0001
            // limit matches the 1000000 mm in the message. For example, 2500 mm becomes 2.5 and
            // passes; 1000001 mm becomes 1000.001 and fails.
            dDataLeftBeamLength = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(strText.Trim()));
            if (dDataLeftBeamLength < 0 || dDataLeftBeamLength > 1000.0001) {
                System.Windows.Forms.MessageBox.Show("左悬挑长度取值范围[0,1000000]mm");
                tbxLeftLength.Focus();
                return false;
            }

            strText = tbxRightLength.Text;
            if (GsNetTools.String.IsRealNumber(strText) == false) {
                System.Windows.Forms.MessageBox.Show("右悬挑高度不是有效数值");
                tbxRightLength.Focus();
                return false;
            }
            dDataRightBeamLength = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(strText.Trim()));
            if (dDataRightBeamLength < 0 || dDataRightBeamLength > 1000.0001) {
                System.Windows.Forms.MessageBox.Show("右悬挑高度取值范围[0,1000000]mm");
                tbxRightLength.Focus();
                return false;
            }

            //是否存在悬挑梁
            bExistLeftBeam = dDataLeftBeamLength > 0 ? true : false;
            bExistRightBeam = dDataRightBeamLength > 0 ? true : false;

            // Reused as a scratch value for both the height and the slope checks.
            double dDataDist;
            if( bExistLeftBeam ) {
                //悬挑梁端部高度数据转换
                strText = tbxLeftHeight.Text;
                if (GsNetTools.String.IsRealNumber(strText) == false) {
                    System.Windows.Forms.MessageBox.Show("左悬挑标高H不是有效数值");
                    tbxLeftHeight.Focus();
                    return false;
                }
                dDataDist = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(strText.Trim()));
                if (dDataDist < 0 || dDataDist > 1000.0001) {
                    System.Windows.Forms.MessageBox.Show("左悬挑标高H取值范围[0,1000000]mm");
                    tbxLeftHeight.Focus();
                    return false;
                }
                
                //悬挑梁坡比数据转换
                strText = tbxLeftSlope.Text;
                if (GsNetTools.String.IsRealNumber(strText) == false) {
                    System.Windows.Forms.MessageBox.Show("左悬挑坡比不是有效数值");
                    tbxLeftSlope.Focus();
                    return false;
                }
                // The slope has no unit and is not converted. The 0.0001 tolerance lets 10.00005
                // through but rejects 10.001.
                dDataDist = GsNetTools.GsMaths.StringToDouble(strText.Trim());
                if (dDataDist < -10.0001 || dDataDist > 10.0001) {
                    System.Windows.Forms.MessageBox.Show("左悬挑坡比取值范围[-10,10]");
                    tbxLeftSlope.Focus();
                    return false;
                }
            }

            if( bExistRightBeam ) {
                //悬挑梁端部高度数据转换
                strText = tbxRightHeight.Text;
                if (GsNetTools.String.IsRealNumber(strText) == false) {
                    System.Windows.Forms.MessageBox.Show("右悬挑标高H不是有效数值");
                    tbxRightHeight.Focus();
                    return false;
                }
                dDataDist = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(strText.Trim()));
                if (dDataDist < 0 || dDataDist > 1000.0001) {
                    System.Windows.Forms.MessageBox.Show("右悬挑标高H取值范围(0,1000000]mm");
                    tbxRightHeight.Focus();
                    return false;
                }

                //悬挑梁坡比数据转换
                strText = tbxRightSlope.Text;
                if (GsNetTools.String.IsRealNumber(strText) == false) {
                    System.Windows.Forms.MessageBox.Show("右悬挑坡比不是有效数值");
                    tbxRightSlope.Focus();
                    return false;
                }
                dDataDist = GsNetTools.GsMaths.StringToDouble(strText.Trim());
                if ( dDataDist < -10.0001 || dDataDist > 10.0001) {
                    System.Windows.Forms.MessageBox.Show("右悬挑坡比取值范围[-10,10]");
                    tbxRightSlope.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 获取对话框数据
        /// </summary>
        void GetData()
        {
            // Fills the text boxes from the object, the reverse of what SetData does. Lengths and
            // heights go from metres to millimetres and are formatted with three decimals. Slopes
            // are formatted without conversion.
            CGJSuspensionBeamInfo info = m_cSuspensionBeamInfo;
            //左悬挑梁信息
            tbxLeftLength.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dLeftBeamLength));
            tbxLeftHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dLeftDistOfBeamEndToGround));
            tbxLeftSlope.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", info.m_dLeftBeamSlopeRatio);
            //右悬挑梁信息
            tbxRightLength.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dRightBeamLength));
            tbxRightHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(info.m_dRightDistOfBeamEndToGround));
            tbxRightSlope.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", info.m_dRightBeamSlopeRatio);
        }

        /// <summary>
        /// 设置对话框数据
        /// </summary>
        void SetData()
        {
            // Writes the box text into the object and converts millimetres back to metres. It does
            // no checking of its own, so it relies on CheckData running first, as btnOk_Click
            // does.
            CGJSuspensionBeamInfo info = m_cSuspensionBeamInfo;
            //左悬挑梁信息
            info.m_dLeftBeamLength = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxLeftLength.Text));
            info.m_dLeftBeamSlopeRatio = GsNetTools.GsMaths.StringToDouble(tbxLeftSlope.Text);
            info.m_dLeftDistOfBeamEndToGround = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxLeftHeight.Text));
            
            //右悬挑梁信息
            info.m_dRightBeamLength = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxRightLength.Text));
            info.m_dRightBeamSlopeRatio = GsNetTools.GsMaths.StringToDouble(tbxRightSlope.Text);
            info.m_dRightDistOfBeamEndToGround = GsNetTools.GsMaths.MMToM_d(GsNetTools.GsMaths.StringToDouble(tbxRightHeight.Text));
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        void LoadPicture()
        {
            // Both picture boxes use Zoom, so the images scale to the 208x117 boxes.
            pictureBox1.Image = Properties.Resources.GJSuspensionBeam_Left;
            pictureBox2.Image = Properties.Resources.GJSuspensionBeam_Right;
        }

        /// <summary>
        /// GetData has to come after Copy so that the boxes show the span's stored values. The
        /// checkboxes start unchecked, so every box starts out editable.
        /// </summary>
        private void FormGJSuspensionBeamInfo_Load(object sender, EventArgs e)
        {
            //当前跨信息
            CGJSpanInfo cSpanInfo = m_formGJTemplate.GetCurSpanInfo();
            //悬挑梁信息
            m_cSuspensionBeamInfo.Copy(cSpanInfo.m_cSuspensionBeamInfo);
            //获取数据
            GetData();
            //加载图片
            LoadPicture();
        }

        /// <summary>
        /// Checking reads the span's left beam slope at that moment, writes it into the box and
        /// disables the box. Unchecking re-enables the box but keeps the copied text. The disabled
        /// box is still read by CheckData and SetData.
        /// </summary>
        private void cbxSameAsLeftSlope_CheckedChanged(object sender, EventArgs e)
        {
            //按梁坡比
            if (cbxSameAsLeftSlope.Checked) {
                //梁坡比
                double dRatio = m_formGJTemplate.GetCurSpanInfo().m_dLeftSlopeRatio;
                //梁坡比文本框
                tbxLeftSlope.Enabled = false;
                //梁坡比文本
                tbxLeftSlope.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", dRatio);
            }
            else {
                //梁坡比文本框
                tbxLeftSlope.Enabled = true;
            }
        }

        /// <summary>
        /// Same as the left slope handler, but uses the span's right beam slope and the right slope
        /// box.
        /// </summary>
        private void cbxSameAsRightSlope_CheckedChanged(object sender, EventArgs e)
        {
            //按梁坡比
            if (cbxSameAsRightSlope.Checked) {
                //梁坡比
                double dRatio = m_formGJTemplate.GetCurSpanInfo().m_dRightSlopeRatio;
                //梁坡比文本框
                tbxRightSlope.Enabled = false;
                //梁坡比文本
                tbxRightSlope.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", dRatio);
            }
            else {
                //梁坡比文本框
                tbxRightSlope.Enabled = true;
            }
        }

        /// <summary>
        /// The span's right column height is stored in metres, so it is converted to millimetres
        /// for display. The value is read only when the box is checked and is not refreshed
        /// afterwards.
        /// </summary>
        private void cbxHeightAsRightColumn_CheckedChanged(object sender, EventArgs e)
        {
            //按柱标高
            if( cbxHeightAsRightColumn.Checked ) {
                //标高
                double dHeight = m_formGJTemplate.GetCurSpanInfo().m_dRightColumnHeight;
                //标高文本框
                tbxRightHeight.Enabled = false;
                //标高文本
                tbxRightHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d( dHeight));
            }
            else {
                //标高文本框
                tbxRightHeight.Enabled = true;
            }
        }

        /// <summary>
        /// Same as the right height handler, but uses the span's left column height and the left
        /// height box.
        /// </summary>
        private void cbxHeightAsLeftColumn_CheckedChanged(object sender, EventArgs e)
        {
            //按柱标高
            if (cbxHeightAsLeftColumn.Checked) {
                //标高
                double dHeight = m_formGJTemplate.GetCurSpanInfo().m_dLeftColumnHeight;
                //标高文本框
                tbxLeftHeight.Enabled = false;
                //标高文本
                tbxLeftHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsNetTools.GsMaths.MToMM_d(dHeight));
            }
            else {
                //标高文本框
                tbxLeftHeight.Enabled = true;
            }
        }

        /// <summary>
        /// If a check fails, the dialog stays open with focus on the bad box, and
        /// m_cSuspensionBeamInfo is left untouched. Setting DialogResult closes the dialog when it
        /// was shown modally.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if ( CheckData() == false ) {
                return;
            }
            SetData();
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Nothing is written here, so m_cSuspensionBeamInfo keeps the values copied in during
        /// Load.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
