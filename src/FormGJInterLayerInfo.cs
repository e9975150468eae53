/*
 * Dialog that edits the interlayer settings of the template window's current span on a working
 * copy, m_cInterLayerInfo. On Load it copies the span's own object into that copy. GetData then
 * fills the boxes, converting metres to millimetres, and RefreshControlsEnabled enables the boxes
 * that belong to the stored style. Radio-button clicks change only the copy's style. OK runs
 * CheckData, which validates heights, comma-separated column spacings against the span length, and
 * both loads; only then does SetData write every box back into the copy and set DialogResult. The
 * span's own object is never written by this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GsNetTools;

namespace PrivoNia
{
    /// <summary>
    /// 钢结构模板夹层信息窗口
    /// </summary>
    public class FormGJInterLayerInfo : Form
    {
        /// <summary>
        /// 模板窗口
        /// </summary>
        public FormGJTemplate m_formGJTemplate = null;
        /// <summary>
        /// 设置的夹层信息
        /// </summary>
        public CGJInterLayerInfo m_cInterLayerInfo = new CGJInterLayerInfo();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="form">模板窗口</param>
        public FormGJInterLayerInfo(FormGJTemplate form)
        {
            // The template form must be stored before Load, because both the Load handler and
            // CheckData call its GetCurSpanInfo.
            m_formGJTemplate = form;
            InitializeComponent();
        }

        /// <summary>
        /// 数据有效性检测
        /// </summary>
        /// <returns>是否有效</returns>
        private bool CheckData()
        {
            // 夹层形式
            bool bNeedLeft = true;
            bool bNeedRight = true;
            // The style is read from the working copy, which rbnStyle_CheckedChanged keeps in step
            // with the radio buttons, not from the buttons themselves.
            InterLayerStyle eStyle = m_cInterLayerInfo.m_eStyle;
            double dSpanLength = m_formGJTemplate.GetCurSpanInfo().m_dSpanLength;
            // Picks which side's boxes are validated; the flags match the boxes
            // RefreshControlsEnabled enables for each style. Any field reset here is overwritten
            // by SetData if validation passes, since SetData reads every box.
            switch (eStyle)
            {
                case InterLayerStyle.LeftOnly:
                    bNeedLeft = true;
                    bNeedRight = false;
                    m_cInterLayerInfo.m_dLeftHeight = 0.000;
                    m_cInterLayerInfo.m_dLeftIntervals = new List<double>() { 0.000 };
                    break;
                case InterLayerStyle.RightOnly:
                    bNeedLeft = false;
                    bNeedRight = true;
                    m_cInterLayerInfo.m_dRightHeight = 0.000;
                    m_cInterLayerInfo.m_dRightIntervals = new List<double>() { 0.000 };
                    break;
                case InterLayerStyle.LeftAndRight:
                    bNeedLeft = true;
                    bNeedRight = true;
                    break;
                case InterLayerStyle.Filled:
                    bNeedLeft = true;
                    bNeedRight = false;
                    m_cInterLayerInfo.m_dLeftHeight = 0.000;
                    m_cInterLayerInfo.m_dLeftIntervals = new List<double>() { 0.000 };
                    break;
            }

            string strText;
            double dValue;
            // Parse buffer shared by the left and right spacing checks.
            List<double> dDoubles = new List<double>();
            // 夹层左侧：高度、柱间距
            List<double> dLeftIntervals = new List<double>();
            if (bNeedLeft == true)
            {
                strText = tbxLeftHeight.Text;
                if (GsNetTools.String.IsRealNumber(strText) == false)
                {
                    MessageBox.Show("夹层柱高度H不是有效数值");
                    tbxLeftHeight.Focus();
                    return false;
                }
                // The text is taken as millimetres and converted, so "2500" becomes 2.5; the
                // 0.0001..1000.0001 bounds are the metre form of the (0,1000000] mm range in the
                // message, with a small tolerance.
                dValue = GsMaths.MMToM_d(GsMaths.StringToDouble(strText.Trim()));
                if (dValue < 0.0001 || dValue > 1000.0001)
                {
                    MessageBox.Show("夹层柱高度H取值范围(0,1000000]mm");
                    tbxLeftHeight.Focus();
                    return false;
                }

                // Each comma-separated spacing is converted and range-checked on its own; the
                // message numbers them from 1, so the first bad entry reports d1.
                GsNetTools.String.ParseDatas(tbxLeftIntervals.Text, ref dDoubles, ",");
                for (int i = 0; i < dDoubles.Count; ++i)
                {
                    double dValue2 = GsMaths.MMToM_d(dDoubles[i]);
                    if (dValue2 < 0.0001 || dValue2 > 1000.0001)
                    {
                        MessageBox.Show(string.Format("请检查柱间距d{0}的有效性、取值范围(0,1000000]mm", i + 1));
                        tbxLeftIntervals.Focus();
                        return false;
                    }
                    dLeftIntervals.Add(dValue2);
                }
                // 左侧柱间距的和 应在跨度范围内
                if (!CheckIntervals(dLeftIntervals, dSpanLength))
                {
                    MessageBox.Show(string.Format("柱间距d1...dn总和超过当前跨度{0}mm", GsMaths.MToMM_d(dSpanLength)));
                    tbxLeftIntervals.Focus();
                    return false;
                }
            }

            // 夹层右侧：高度、柱间距
            List<double> dRightIntervals = new List<double>();
            if (bNeedRight == true)
            {
                strText = tbxRightHeight.Text;
                if (GsNetTools.String.IsRealNumber(strText) == false)
                {
                    MessageBox.Show("夹层柱高度H1不是有效数值");
                    tbxRightHeight.Focus();
                    return false;
                }
                dValue = GsMaths.MMToM_d(GsMaths.StringToDouble(strText.Trim()));
                if (dValue < 0.0001 || dValue > 1000.0001)
                {
                    MessageBox.Show("夹层柱高度H1取值范围(0,1000000]mm");
                    tbxRightHeight.Focus();
                    return false;
                }

                GsNetTools.String.ParseDatas(tbxRightIntervals.Text, ref dDoubles, ",");
                for (int i = 0; i < dDoubles.Count; ++i)
                {
                    // Same per-entry rule as the left side; errors are labelled s1..sn to match
                    // the right-side box caption.
                    double dValue2 = GsMaths.MMToM_d(dDoubles[i]);
                    if (dValue2 < 0.0001 || dValue2 > 1000.0001)
                    {
                        MessageBox.Show(string.Format("请检查柱间距s{0}的有效性、取值范围(0,1000000]mm", i + 1));
                        tbxRightIntervals.Focus();
                        return false;
                    }
                    dRightIntervals.Add(dValue2);
                }
                // 右侧柱间距的和 应在跨度范围内
                if (!CheckIntervals(dRightIntervals, dSpanLength))
                {
                    MessageBox.Show(string.Format("柱间距s1...sn总和超过当前跨度{0}mm", GsMaths.MToMM_d(dSpanLength)));
                    tbxRightIntervals.Focus();
                    return false;
                }
            }
            // 两侧均有柱时，左侧和右侧的跨度距离和应小于跨度
            if (eStyle == InterLayerStyle.LeftAndRight)
            {
                // Appends the right spacings to the left list so one sum covers both sides; the
                // left list is not used after this, so changing it is harmless. Focus is not moved
                // here because the fault may lie in either box.
                dLeftIntervals.AddRange(dRightIntervals);
                if (!CheckIntervals(dLeftIntervals, dSpanLength))
                {
                    MessageBox.Show(string.Format("柱间距s1...sn、和柱间距d1...dn的总和超过当前跨度{0}", GsMaths.MToMM_d(dSpanLength)));
                    return false;
                }
            }

            // 恒载
            strText = tbxDeadLoad.Text;
            if (GsNetTools.String.IsRealNumber(strText) == false)
            {
                MessageBox.Show("恒载不是有效数值");
                tbxDeadLoad.Focus();
                return false;
            }
            // Loads are kept in kN/m2 exactly as typed, with no unit conversion. Zero is accepted
            // and negatives are rejected.
            dValue = GsMaths.StringToDouble(strText.Trim());
            if (dValue < 0.000 || dValue > 100000.0001)
            {
                MessageBox.Show("恒载取值范围[0,100000]kN/m2");
                tbxDeadLoad.Focus();
                return false;
            }

            // 活载
            strText = tbxLiveLoad.Text;
            if (GsNetTools.String.IsRealNumber(strText) == false)
            {
                MessageBox.Show("活载不是有效数值");
                tbxLiveLoad.Focus();
                return false;
            }
            dValue = GsMaths.StringToDouble(strText.Trim());
            if (dValue < 0.000 || dValue > 100000.0001)
            {
                MessageBox.Show("活载取值范围[0,100000]kN/m2");
                tbxLiveLoad.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 柱间距有效性检测
        /// </summary>
        /// <param name="intervals">柱间距</param>
        /// <param name="spanLength">跨跨度</param>
        /// <returns>是否有效</returns>
        private bool CheckIntervals(List<double> intervals, double spanLength)
        {
            // Sums the spacings in metres. An empty list sums to 0 and passes whenever the span is
            // longer than 0.0001.
            double dSum = 0.000;
            foreach (double dValue in intervals)
            {
                dSum += dValue;
            }
            // Rejects a sum that reaches the span, within a 0.0001 m tolerance. With a 12 m span,
            // spacings 6000,6000 mm give 12 ≥ 11.9999 and fail, while 6000,5000 give 11 and pass.
            if (dSum >= spanLength - 0.0001)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置
        /// </summary>
        private void SetData()
        {
            // Alias to the working copy; every field is changed in place. The method is reached
            // only after CheckData succeeds.
            CGJInterLayerInfo cInterLayerInfo = m_cInterLayerInfo;

            // 左侧高度
            cInterLayerInfo.m_dLeftHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(tbxLeftHeight.Text));
            // 右侧高度
            cInterLayerInfo.m_dRightHeight = GsMaths.MMToM_d(GsMaths.StringToDouble(tbxRightHeight.Text));
            // 荷载
            cInterLayerInfo.m_dDeadLoad = GsMaths.StringToDouble(tbxDeadLoad.Text);
            cInterLayerInfo.m_dLiveLoad = GsMaths.StringToDouble(tbxLiveLoad.Text);
            // 左侧柱间距
            List<double> dDoubles = new List<double>();
            // The spacing lists are cleared and refilled in place, so they must already exist; on
            // Load they come from Copy. The same buffer is reused for the right side below.
            GsNetTools.String.ParseDatas(tbxLeftIntervals.Text, ref dDoubles, ",");
            cInterLayerInfo.m_dLeftIntervals.Clear();
            foreach (double dValue in dDoubles)
            {
                cInterLayerInfo.m_dLeftIntervals.Add(GsMaths.MMToM_d(dValue));
            }
            // 右侧柱间距
            GsNetTools.String.ParseDatas(tbxRightIntervals.Text, ref dDoubles, ",");
            cInterLayerInfo.m_dRightIntervals.Clear();
            foreach (double dValue in dDoubles)
            {
                cInterLayerInfo.m_dRightIntervals.Add(GsMaths.MMToM_d(dValue));
            }
            // 夹层形式
            if (rbnLeftOnly.Checked)
            {
                // The style is taken from the radio buttons again, matching what
                // rbnStyle_CheckedChanged stored; if none is checked, the earlier style stays.
                cInterLayerInfo.m_eStyle = InterLayerStyle.LeftOnly;
            }
            else if (rbnRightOnly.Checked)
            {
                cInterLayerInfo.m_eStyle = InterLayerStyle.RightOnly;
            }
            else if (rbnLeftAndRight.Checked)
            {
                cInterLayerInfo.m_eStyle = InterLayerStyle.LeftAndRight;
            }
            else if (rbnFilled.Checked)
            {
                cInterLayerInfo.m_eStyle = InterLayerStyle.Filled;
            }
        }

        /// <summary>
        /// 获取
        /// </summary>
        private void GetData()
        {
            // Read-only reference labels. The span length is converted to millimetres, while the
            // column heights are copied verbatim from the template form's text boxes.
            double dSpanLength = m_formGJTemplate.GetCurSpanInfo().m_dSpanLength;
            lblCurrentSpanLength.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(dSpanLength));
            lblLeftColumnHeight.Text = m_formGJTemplate.tbxLeftColumnHeight.Text;
            lblRightColumnHeight.Text = m_formGJTemplate.tbxRightColumnHeight.Text;

            CGJInterLayerInfo cInterLayerInfo = m_cInterLayerInfo;
            // Stored metres are shown as millimetres with up to three decimals, so 2.5 becomes
            // 2500.
            tbxLeftHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(cInterLayerInfo.m_dLeftHeight));
            tbxRightHeight.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", GsMaths.MToMM_d(cInterLayerInfo.m_dRightHeight));
            tbxDeadLoad.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", cInterLayerInfo.m_dDeadLoad);
            tbxLiveLoad.Text = GsNetTools.String.FormatADoubleNoTailZero("{0:F3}", cInterLayerInfo.m_dLiveLoad);
            List<double> dDoubles = new List<double>();
            foreach (double dValue in cInterLayerInfo.m_dLeftIntervals)
            {
                dDoubles.Add(GsMaths.MToMM_d(dValue));
            }
            tbxLeftIntervals.Text = GsNetTools.String.DoubleListToAStringNoTailZero(dDoubles, "{0:F3}", ",");
            // The buffer is emptied and reused for the right-side spacings.
            dDoubles.Clear();
            foreach (double dValue in cInterLayerInfo.m_dRightIntervals)
            {
                dDoubles.Add(GsMaths.MToMM_d(dValue));
            }
            tbxRightIntervals.Text = GsNetTools.String.DoubleListToAStringNoTailZero(dDoubles, "{0:F3}", ",");

            // Runs last so the checked radio button and the enabled boxes reflect the loaded
            // style. It is also the first call that attaches the radio handlers.
            RefreshControlsEnabled(cInterLayerInfo.m_eStyle);
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        private void LoadPicture()
        {
            // The four pictureBoxes sit left to right above the radio buttons LeftOnly, RightOnly,
            // LeftAndRight and Filled, one image per style.
            pictureBox1.Image = PrivoNia.Properties.Resources.GJInterLayer_LeftOnly;
            pictureBox2.Image = PrivoNia.Properties.Resources.GJInterLayer_RightOnly;
            pictureBox3.Image = PrivoNia.Properties.Resources.GJInterLayer_LeftAndRight;
            pictureBox4.Image = PrivoNia.Properties.Resources.GJInterLayer_Filled;
        }

        #region 控件状态

        /// <summary>
        /// 刷新控件状态
        /// </summary>
        /// <param name="style">夹层形式</param>
        private void RefreshControlsEnabled(InterLayerStyle style)
        {
            // Detaches the handlers before setting Checked. Otherwise rbnStyle_CheckedChanged
            // would fire and call back into this method. They are reattached at the end.
            RadioButtonEvent(false);
            switch (style)
            {
                // Each style enables the boxes for the sides CheckData validates; Filled uses only
                // the left-side boxes, like LeftOnly.
                case InterLayerStyle.LeftOnly:
                    rbnLeftOnly.Checked = true;
                    tbxLeftHeight.Enabled = true;
                    tbxLeftIntervals.Enabled = true;
                    tbxRightHeight.Enabled = false;
                    tbxRightIntervals.Enabled = false;
                    break;
                case InterLayerStyle.RightOnly:
                    rbnRightOnly.Checked = true;
                    tbxLeftHeight.Enabled = false;
                    tbxLeftIntervals.Enabled = false;
                    tbxRightHeight.Enabled = true;
                    tbxRightIntervals.Enabled = true;
                    break;
                case InterLayerStyle.LeftAndRight:
                    rbnLeftAndRight.Checked = true;
                    tbxLeftHeight.Enabled = true;
                    tbxLeftIntervals.Enabled = true;
                    tbxRightHeight.Enabled = true;
                    tbxRightIntervals.Enabled = true;
                    break;
                case InterLayerStyle.Filled:
                    rbnFilled.Checked = true;
                    tbxLeftHeight.Enabled = true;
                    tbxLeftIntervals.Enabled = true;
                    tbxRightHeight.Enabled = false;
                    tbxRightIntervals.Enabled = false;
                    break;
            }
            RadioButtonEvent(true);
        }

        /// <summary>
        /// Subscribes or unsubscribes the shared style handler on all four radio buttons. Removing
        /// a handler that is not attached does nothing, so the first call (false) is harmless.
        /// Calls must stay paired, false then true, so each button holds only one subscription.
        /// </summary>
        private void RadioButtonEvent(bool bBind)
        {
            if (bBind)
            {
                rbnLeftOnly.CheckedChanged += rbnStyle_CheckedChanged;
                rbnRightOnly.CheckedChanged += rbnStyle_CheckedChanged;
                rbnLeftAndRight.CheckedChanged += rbnStyle_CheckedChanged;
                rbnFilled.CheckedChanged += rbnStyle_CheckedChanged;
            }
            else
            {
                rbnLeftOnly.CheckedChanged -= rbnStyle_CheckedChanged;
                rbnRightOnly.CheckedChanged -= rbnStyle_CheckedChanged;
                rbnLeftAndRight.CheckedChanged -= rbnStyle_CheckedChanged;
                rbnFilled.CheckedChanged -= rbnStyle_CheckedChanged;
            }
        }
        #endregion

        #region Event

        /// <summary>
        /// Copying into the working copy first means Cancel leaves the span's object unchanged.
        /// GetData must follow the copy because it displays the copy's values.
        /// </summary>
        private void FormInterLayerInfo_Load(object sender, EventArgs e)
        {
            m_cInterLayerInfo.Copy(m_formGJTemplate.GetCurSpanInfo().m_cInterLayerInfo);
            GetData();
            LoadPicture();
        }

        /// <summary>
        /// Checking one button unchecks another, so this fires twice per click. Because it reads
        /// whichever button is now checked, both calls store the same style.
        /// </summary>
        private void rbnStyle_CheckedChanged(object sender, EventArgs e)
        {
            if (rbnLeftOnly.Checked)
            {
                m_cInterLayerInfo.m_eStyle = InterLayerStyle.LeftOnly;
            }
            else if (rbnRightOnly.Checked)
            {
                m_cInterLayerInfo.m_eStyle = InterLayerStyle.RightOnly;
            }
            else if (rbnLeftAndRight.Checked)
            {
                m_cInterLayerInfo.m_eStyle = InterLayerStyle.LeftAndRight;
            }
            else if (rbnFilled.Checked)
            {
                m_cInterLayerInfo.m_eStyle = InterLayerStyle.Filled;
            }
            // Re-enables the boxes for the new style. RefreshControlsEnabled detaches this handler
            // while it sets Checked, so this does not recurse.
            RefreshControlsEnabled(m_cInterLayerInfo.m_eStyle);
        }

        /// <summary>
        /// On a failed check the dialog stays open with focus on the faulty box. On success the
        /// copy is updated first, then DialogResult is set, which closes the form when it is shown
        /// modally.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if(!CheckData())
            {
                return;
            }
            SetData();
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Style changes made by the radio buttons remain in m_cInterLayerInfo, but the span's
            // own object is untouched.
            DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Controls are created in InitializeComponent. The radio buttons' CheckedChanged is not
        /// wired there; RadioButtonEvent attaches it once GetData has run on Load.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.TextBox tbxLeftHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxLeftIntervals;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox21;
        private System.Windows.Forms.RadioButton rbnLeftOnly;
        private System.Windows.Forms.RadioButton rbnFilled;
        private System.Windows.Forms.RadioButton rbnLeftAndRight;
        private System.Windows.Forms.RadioButton rbnRightOnly;
        private System.Windows.Forms.TextBox tbxDeadLoad;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbxLiveLoad;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbxRightHeight;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.TextBox tbxRightIntervals;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblCurrentSpanLength;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblRightColumnHeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblLeftColumnHeight;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container's components, then lets the base Form dispose the
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.rbnFilled = new System.Windows.Forms.RadioButton();
            this.rbnLeftAndRight = new System.Windows.Forms.RadioButton();
            this.rbnRightOnly = new System.Windows.Forms.RadioButton();
            this.rbnLeftOnly = new System.Windows.Forms.RadioButton();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.tbxRightHeight = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.tbxRightIntervals = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblCurrentSpanLength = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblRightColumnHeight = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblLeftColumnHeight = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbxLeftHeight = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxLeftIntervals = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.tbxLiveLoad = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbxDeadLoad = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.groupBox20.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(544, 263);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(464, 263);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.pictureBox4);
            this.groupBox20.Controls.Add(this.pictureBox3);
            this.groupBox20.Controls.Add(this.pictureBox2);
            this.groupBox20.Controls.Add(this.pictureBox1);
            this.groupBox20.Controls.Add(this.rbnFilled);
            this.groupBox20.Controls.Add(this.rbnLeftAndRight);
            this.groupBox20.Controls.Add(this.rbnRightOnly);
            this.groupBox20.Controls.Add(this.rbnLeftOnly);
            this.groupBox20.Location = new System.Drawing.Point(7, 11);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(610, 158);
            this.groupBox20.TabIndex = 0;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "夹层形式";
            // 
            // rbnFilled
            // 
            this.rbnFilled.AutoSize = true;
            this.rbnFilled.Location = new System.Drawing.Point(503, 134);
            this.rbnFilled.Name = "rbnFilled";
            this.rbnFilled.Size = new System.Drawing.Size(53, 16);
            this.rbnFilled.TabIndex = 3;
            this.rbnFilled.TabStop = true;
            this.rbnFilled.Text = "形式4";
            this.rbnFilled.UseVisualStyleBackColor = true;
            // 
            // rbnLeftAndRight
            // 
            this.rbnLeftAndRight.AutoSize = true;
            this.rbnLeftAndRight.Location = new System.Drawing.Point(353, 134);
            this.rbnLeftAndRight.Name = "rbnLeftAndRight";
            this.rbnLeftAndRight.Size = new System.Drawing.Size(53, 16);
            this.rbnLeftAndRight.TabIndex = 2;
            this.rbnLeftAndRight.TabStop = true;
            this.rbnLeftAndRight.Text = "形式3";
            this.rbnLeftAndRight.UseVisualStyleBackColor = true;
            // 
            // rbnRightOnly
            // 
            this.rbnRightOnly.AutoSize = true;
            this.rbnRightOnly.Location = new System.Drawing.Point(203, 134);
            this.rbnRightOnly.Name = "rbnRightOnly";
            this.rbnRightOnly.Size = new System.Drawing.Size(53, 16);
            this.rbnRightOnly.TabIndex = 1;
            this.rbnRightOnly.TabStop = true;
            this.rbnRightOnly.Text = "形式2";
            this.rbnRightOnly.UseVisualStyleBackColor = true;
            // 
            // rbnLeftOnly
            // 
            this.rbnLeftOnly.AutoSize = true;
            this.rbnLeftOnly.Location = new System.Drawing.Point(48, 134);
            this.rbnLeftOnly.Name = "rbnLeftOnly";
            this.rbnLeftOnly.Size = new System.Drawing.Size(53, 16);
            this.rbnLeftOnly.TabIndex = 0;
            this.rbnLeftOnly.TabStop = true;
            this.rbnLeftOnly.Text = "形式1";
            this.rbnLeftOnly.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.tbxRightHeight);
            this.groupBox18.Controls.Add(this.label);
            this.groupBox18.Controls.Add(this.tbxRightIntervals);
            this.groupBox18.Controls.Add(this.label8);
            this.groupBox18.Controls.Add(this.lblCurrentSpanLength);
            this.groupBox18.Controls.Add(this.label6);
            this.groupBox18.Controls.Add(this.lblRightColumnHeight);
            this.groupBox18.Controls.Add(this.label4);
            this.groupBox18.Controls.Add(this.lblLeftColumnHeight);
            this.groupBox18.Controls.Add(this.label12);
            this.groupBox18.Controls.Add(this.tbxLeftHeight);
            this.groupBox18.Controls.Add(this.label1);
            this.groupBox18.Controls.Add(this.tbxLeftIntervals);
            this.groupBox18.Controls.Add(this.label2);
            this.groupBox18.Location = new System.Drawing.Point(7, 175);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(451, 112);
            this.groupBox18.TabIndex = 1;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "夹层几何信息";
            // 
            // tbxRightHeight
            // 
            this.tbxRightHeight.Location = new System.Drawing.Point(116, 85);
            this.tbxRightHeight.Name = "tbxRightHeight";
            this.tbxRightHeight.Size = new System.Drawing.Size(56, 21);
            this.tbxRightHeight.TabIndex = 11;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(6, 89);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(89, 12);
            this.label.TabIndex = 10;
            this.label.Text = "夹层高度H1(mm)";
            // 
            // tbxRightIntervals
            // 
            this.tbxRightIntervals.Location = new System.Drawing.Point(296, 85);
            this.tbxRightIntervals.Name = "tbxRightIntervals";
            this.tbxRightIntervals.Size = new System.Drawing.Size(146, 21);
            this.tbxRightIntervals.TabIndex = 13;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(186, 89);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 12);
            this.label8.TabIndex = 12;
            this.label8.Text = "柱间距s1..si(mm)";
            // 
            // lblCurrentSpanLength
            // 
            this.lblCurrentSpanLength.AutoSize = true;
            this.lblCurrentSpanLength.Location = new System.Drawing.Point(114, 22);
            this.lblCurrentSpanLength.Name = "lblCurrentSpanLength";
            this.lblCurrentSpanLength.Size = new System.Drawing.Size(107, 12);
            this.lblCurrentSpanLength.TabIndex = 1;
            this.lblCurrentSpanLength.Text = "CurrentSpanLength";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "当前跨跨度(mm)";
            // 
            // lblRightColumnHeight
            // 
            this.lblRightColumnHeight.AutoSize = true;
            this.lblRightColumnHeight.Location = new System.Drawing.Point(295, 44);
            this.lblRightColumnHeight.Name = "lblRightColumnHeight";
            this.lblRightColumnHeight.Size = new System.Drawing.Size(107, 12);
            this.lblRightColumnHeight.TabIndex = 9;
            this.lblRightColumnHeight.Text = "RightColumnHeight";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(186, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "当前右柱高度(mm)";
            // 
            // lblLeftColumnHeight
            // 
            this.lblLeftColumnHeight.AutoSize = true;
            this.lblLeftColumnHeight.Location = new System.Drawing.Point(114, 44);
            this.lblLeftColumnHeight.Name = "lblLeftColumnHeight";
            this.lblLeftColumnHeight.Size = new System.Drawing.Size(101, 12);
            this.lblLeftColumnHeight.TabIndex = 3;
            this.lblLeftColumnHeight.Text = "LeftColumnHeight";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 44);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(101, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "当前左柱高度(mm)";
            // 
            // tbxLeftHeight
            // 
            this.tbxLeftHeight.Location = new System.Drawing.Point(116, 61);
            this.tbxLeftHeight.Name = "tbxLeftHeight";
            this.tbxLeftHeight.Size = new System.Drawing.Size(56, 21);
            this.tbxLeftHeight.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "夹层高度H(mm)";
            // 
            // tbxLeftIntervals
            // 
            this.tbxLeftIntervals.Location = new System.Drawing.Point(296, 61);
            this.tbxLeftIntervals.Name = "tbxLeftIntervals";
            this.tbxLeftIntervals.Size = new System.Drawing.Size(146, 21);
            this.tbxLeftIntervals.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(186, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "柱间距d1..di(mm)";
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.tbxLiveLoad);
            this.groupBox21.Controls.Add(this.label10);
            this.groupBox21.Controls.Add(this.tbxDeadLoad);
            this.groupBox21.Controls.Add(this.label9);
            this.groupBox21.Location = new System.Drawing.Point(464, 175);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(153, 77);
            this.groupBox21.TabIndex = 2;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "夹层荷载信息";
            // 
            // tbxLiveLoad
            // 
            this.tbxLiveLoad.Location = new System.Drawing.Point(83, 44);
            this.tbxLiveLoad.Name = "tbxLiveLoad";
            this.tbxLiveLoad.Size = new System.Drawing.Size(56, 21);
            this.tbxLiveLoad.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(71, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "活载(kN/m2)";
            // 
            // tbxDeadLoad
            // 
            this.tbxDeadLoad.Location = new System.Drawing.Point(83, 20);
            this.tbxDeadLoad.Name = "tbxDeadLoad";
            this.tbxDeadLoad.Size = new System.Drawing.Size(56, 21);
            this.tbxDeadLoad.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "恒载(kN/m2)";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(7, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(144, 108);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(157, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(144, 108);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 6;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(307, 20);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(144, 108);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 7;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Location = new System.Drawing.Point(457, 20);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(144, 108);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox4.TabIndex = 8;
            this.pictureBox4.TabStop = false;
            // 
            // FormGJInterLayerInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(623, 296);
            this.Controls.Add(this.groupBox21);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox18);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox20);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGJInterLayerInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "夹层信息";
            this.Load += new System.EventHandler(this.FormInterLayerInfo_Load);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
