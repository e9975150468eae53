/*
 * Runs a modal dialog for editing a skylight frame's type, height, span and per-slope segment
 * count for the current span of a steel-structure template. On load, the current span's skylight
 * info is copied into the dialog's own m_cSkyLightInfo and pushed into the controls by GetData.
 * Radio changes write the type straight into that object and refresh the enabled state and the
 * picture. OK validates with CheckData and then writes the text boxes back with SetData. Whenever
 * code sets a radio's Checked itself, the CheckedChanged handlers are detached first so the
 * handler does not re-enter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GsNetTools;
using PrivoNia.Properties;

namespace PrivoNia
{
    /// <summary>
    /// 钢结构模板中的天窗架信息界面
    /// </summary>
    public partial class FormGJSkyLightInfo : Form
    {
        /// <summary>
        /// Must be non-null: both the Load handler and GetData call GetCurSpanInfo on it.
        /// </summary>
        public FormGJTemplate m_formGJTemplate;             //钢结构模板窗体
        /// <summary>
        /// Working object for the dialog. The radio handler writes m_eType into it immediately,
        /// while height, length and segment count are written only by SetData when OK passes
        /// validation.
        /// </summary>
        public CGJSkyLightInfo m_cSkyLightInfo = new CGJSkyLightInfo();//天窗架信息

        /// <summary>
        /// 钢结构模板中的天窗架信息界面构造函数
        /// </summary>
        /// <param name="form">钢结构模板窗体</param>
        /// <returns>null</returns>
        public FormGJSkyLightInfo(FormGJTemplate form)
        {
            m_formGJTemplate = form;
            InitializeComponent();
        }

        /// <summary>
        /// 检验界面输入数据
        /// </summary>
        /// <returns>true-输入正确；false-输入不正确</returns>
        private bool CheckData()
        {
            string sInput = tbxHeight.Text;
            if (!GsNetTools.String.IsRealNumber(sInput))
            {
                MessageBox.Show("天窗架高度H不是有效数值");
                tbxHeight.Focus();
                return false;
            }
            // The bounds 0.0001 and 1000.0001 are compared against the value after MMToM_d, not
            // against the millimetres typed.
            double dTest = GsMaths.MMToM_d(GsMaths.StringToDouble(sInput.Trim()));
            if ((dTest < 0.0001) || (dTest > 1000.0001))
            {
                MessageBox.Show("天窗架高度H取值范围(0,1000000]mm");
                tbxHeight.Focus();
                return false;
            }

            sInput = tbxLength.Text;
            if (!GsNetTools.String.IsRealNumber(sInput))
            {
                MessageBox.Show("天窗架跨度L不是有效数值");
                tbxLength.Focus();
                return false;
            }
            dTest = GsMaths.MMToM_d(GsMaths.StringToDouble(sInput.Trim()));
            if ((dTest < 0.0001) || (dTest > 1000.0001))
            {
                MessageBox.Show("天窗架跨度L取值范围(0,1000000]mm");
                tbxLength.Focus();
                return false;
            }
            // The segment count is validated only for the two supported types. With no support,
            // the box is disabled and holds "0", which this check would reject.
            if (rbnThreeRigidDisk.Checked || rbnTwoRigidDisk.Checked)
            {
                sInput = tbxSlopeSegment.Text;
                if (!GsNetTools.String.IsRealNumber(sInput))
                {
                    MessageBox.Show("单坡分段数不是有效数值");
                    tbxSlopeSegment.Focus();
                    return false;
                }
                // The int is compared against double bounds, so 0 fails, 1 through 1000 pass, and
                // 1001 fails; in practice the valid range is 1 to 1000.
                int iTest = GsMaths.StringToInt(sInput.Trim());
                if ((iTest < 0.0001) || (iTest > 1000.0001))
                {
                    MessageBox.Show("单坡分段数取值范围(0,1000]的整数");
                    tbxSlopeSegment.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 设置天窗架信息数据
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void SetData()
        {
            CGJSkyLightInfo item = m_cSkyLightInfo;

            item.m_dHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(tbxHeight.Text));
            item.m_dLength = GsMaths.MMToM_d(GsMaths.StringToDouble(tbxLength.Text));
            // If no radio is checked, m_eType keeps whatever value it already had.
            if (rbnNoSupport.Checked)
            {
                item.m_eType = SkyLightType.NoSupport;
            }
            else if (rbnTwoRigidDisk.Checked)
            {
                item.m_eType = SkyLightType.TwoRigidDisk;
            }
            else if (rbnThreeRigidDisk.Checked)
            {
                item.m_eType = SkyLightType.ThreeRigidDisk;
            }
            // Forces the count to 0 for the no-support type, which matches the "0" that
            // RefreshControlsEnabled puts in the disabled box.
            if (item.m_eType != SkyLightType.NoSupport)
            {
                item.m_iSlopeSegment = GsMaths.StringToInt(tbxSlopeSegment.Text);
            }
            else
            {
                item.m_iSlopeSegment = 0;
            }
        }

        /// <summary>
        /// 提取数据到界面
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void GetData()
        {
            // Detaches the radio handlers so that RefreshControlsEnabled setting Checked does not
            // run rbnType_CheckedChanged while the controls are still half filled. Detaching when
            // nothing is attached is a harmless no-op.
            RadioButtonEvent(false);

            // The span length comes from the template form's current span, not from
            // m_cSkyLightInfo. It is shown read-only, converted back with MToMM_d.
            double dSpanLength = m_formGJTemplate.GetCurSpanInfo().m_dSpanLength;
            lblCurrentSpanLength.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(dSpanLength));

            CGJSkyLightInfo item = m_cSkyLightInfo;

            tbxHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(item.m_dHeight));
            tbxLength.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(item.m_dLength));
            tbxSlopeSegment.Text = item.m_iSlopeSegment.ToString();

            // Runs after the segment text is set, so for NoSupport its "0" overwrites the stored
            // count in the box.
            RefreshControlsEnabled(item.m_eType);
            RefreshPicture();
            RadioButtonEvent(true);
        }

        /// <summary>
        /// 刷新控件激活状态
        /// </summary>
        /// <param name="type">支撑形式</param>
        /// <returns>null</returns>
        private void RefreshControlsEnabled(SkyLightType type)
        {
            // A type outside these three cases leaves the radios and the segment box unchanged.
            switch (type)
            {
                case SkyLightType.NoSupport:
                    rbnNoSupport.Checked = true;
                    tbxSlopeSegment.Enabled = false;
                    tbxSlopeSegment.Text = "0";
                    break;
                case SkyLightType.ThreeRigidDisk:
                    rbnThreeRigidDisk.Checked = true;
                    tbxSlopeSegment.Enabled = true;
                    break;
                case SkyLightType.TwoRigidDisk:
                    rbnTwoRigidDisk.Checked = true;
                    tbxSlopeSegment.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// 天窗架单选按钮绑定或解除绑定
        /// </summary>
        /// <param name="bBind">true-绑定；false-解除绑定</param>
        /// <returns>null</returns>
        private void RadioButtonEvent(bool bBind)
        {
            // Calls must alternate detach then attach, because attaching twice would make the
            // handler run twice per change. Every caller detaches first and reattaches at the end.
            if (bBind)
            {
                rbnNoSupport.CheckedChanged += new System.EventHandler(rbnType_CheckedChanged);
                rbnTwoRigidDisk.CheckedChanged += new System.EventHandler(rbnType_CheckedChanged);
                rbnThreeRigidDisk.CheckedChanged += new System.EventHandler(rbnType_CheckedChanged);
            }
            else
            {
                rbnNoSupport.CheckedChanged -= new System.EventHandler(rbnType_CheckedChanged);
                rbnTwoRigidDisk.CheckedChanged -= new System.EventHandler(rbnType_CheckedChanged);
                rbnThreeRigidDisk.CheckedChanged -= new System.EventHandler(rbnType_CheckedChanged);
            }
        }

        /// <summary>
        /// 刷新图片
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void RefreshPicture()
        {
            // If no radio is checked, the previous image stays.
            if (rbnNoSupport.Checked)
            {
                pictureBox1.Image = Resources.GJSkyLight_NoSupport;
            }
            else if (rbnThreeRigidDisk.Checked)
            {
                pictureBox1.Image = Resources.GJSkyLight_ThreeRigidDisk;
            }
            else if (rbnTwoRigidDisk.Checked)
            {
                pictureBox1.Image = Resources.GJSkyLight_TwoRigidDisk;
            }
        }

        /// <summary>
        /// 窗体载入事件
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void FormGJSkyLightInfo_Load(object sender, EventArgs e)
        {
            // Must run before GetData, which reads m_cSkyLightInfo to fill the controls.
            m_cSkyLightInfo.Copy(m_formGJTemplate.GetCurSpanInfo().m_cSkyLightInfo);
            GetData();
        }

        /// <summary>
        /// 支撑形式单选按钮事件
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void rbnType_CheckedChanged(object sender, EventArgs e)
        {
            // Checked changes fire for both the radio that clears and the one that sets. Detaching
            // stops the Checked assignment inside RefreshControlsEnabled from calling this handler
            // again.
            RadioButtonEvent(false);
            if (rbnNoSupport.Checked)
            {
                m_cSkyLightInfo.m_eType = SkyLightType.NoSupport;
            }
            else if (rbnTwoRigidDisk.Checked)
            {
                m_cSkyLightInfo.m_eType = SkyLightType.TwoRigidDisk;
            }
            else if (rbnThreeRigidDisk.Checked)
            {
                m_cSkyLightInfo.m_eType = SkyLightType.ThreeRigidDisk;
            }
            RefreshControlsEnabled(m_cSkyLightInfo.m_eType);
            RefreshPicture();
            RadioButtonEvent(true);
        }

        /// <summary>
        /// “确定”按钮单击处理函数
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // On invalid input the message has already been shown and focus moved, and returning
            // here keeps the dialog open with DialogResult unset.
            if (!CheckData())
            {
                return;
            }
            SetData();
            // Setting DialogResult closes a dialog that was shown with ShowDialog, and the caller
            // sees OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 取消按钮单击处理函数
        /// </summary>
        /// <param name>null</param>
        /// <returns>null</returns>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {

            // SetData is skipped, but any type change made through the radios has already been
            // stored in m_cSkyLightInfo.
            DialogResult = DialogResult.Cancel;
        }

    }
}
