namespace PrivoNia
{
    partial class FormGJSuspensionBeamInfo
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.tbxLeftSlope = new System.Windows.Forms.TextBox();
            this.cbxSameAsLeftSlope = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxHeightAsLeftColumn = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxLeftHeight = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxLeftLength = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbxRightSlope = new System.Windows.Forms.TextBox();
            this.cbxSameAsRightSlope = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxHeightAsRightColumn = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbxRightHeight = new System.Windows.Forms.TextBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbxRightLength = new System.Windows.Forms.TextBox();
            this.groupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(240, 243);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(152, 243);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.tbxLeftSlope);
            this.groupBox20.Controls.Add(this.cbxSameAsLeftSlope);
            this.groupBox20.Controls.Add(this.label3);
            this.groupBox20.Controls.Add(this.cbxHeightAsLeftColumn);
            this.groupBox20.Controls.Add(this.label2);
            this.groupBox20.Controls.Add(this.tbxLeftHeight);
            this.groupBox20.Controls.Add(this.pictureBox1);
            this.groupBox20.Controls.Add(this.label1);
            this.groupBox20.Controls.Add(this.tbxLeftLength);
            this.groupBox20.Location = new System.Drawing.Point(7, 11);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(223, 226);
            this.groupBox20.TabIndex = 0;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "左悬挑";
            // 
            // tbxLeftSlope
            // 
            this.tbxLeftSlope.Location = new System.Drawing.Point(153, 194);
            this.tbxLeftSlope.Name = "tbxLeftSlope";
            this.tbxLeftSlope.Size = new System.Drawing.Size(61, 21);
            this.tbxLeftSlope.TabIndex = 7;
            // 
            // cbxSameAsLeftSlope
            // 
            this.cbxSameAsLeftSlope.AutoSize = true;
            this.cbxSameAsLeftSlope.Location = new System.Drawing.Point(11, 197);
            this.cbxSameAsLeftSlope.Name = "cbxSameAsLeftSlope";
            this.cbxSameAsLeftSlope.Size = new System.Drawing.Size(72, 16);
            this.cbxSameAsLeftSlope.TabIndex = 5;
            this.cbxSameAsLeftSlope.Text = "按梁坡比";
            this.cbxSameAsLeftSlope.UseVisualStyleBackColor = true;
            this.cbxSameAsLeftSlope.CheckedChanged += new System.EventHandler(this.cbxSameAsLeftSlope_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(89, 198);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "坡比";
            // 
            // cbxHeightAsLeftColumn
            // 
            this.cbxHeightAsLeftColumn.AutoSize = true;
            this.cbxHeightAsLeftColumn.Location = new System.Drawing.Point(11, 173);
            this.cbxHeightAsLeftColumn.Name = "cbxHeightAsLeftColumn";
            this.cbxHeightAsLeftColumn.Size = new System.Drawing.Size(72, 16);
            this.cbxHeightAsLeftColumn.TabIndex = 2;
            this.cbxHeightAsLeftColumn.Text = "按柱标高";
            this.cbxHeightAsLeftColumn.UseVisualStyleBackColor = true;
            this.cbxHeightAsLeftColumn.CheckedChanged += new System.EventHandler(this.cbxHeightAsLeftColumn_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(88, 174);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "标高H(mm)";
            // 
            // tbxLeftHeight
            // 
            this.tbxLeftHeight.Location = new System.Drawing.Point(153, 170);
            this.tbxLeftHeight.Name = "tbxLeftHeight";
            this.tbxLeftHeight.Size = new System.Drawing.Size(61, 21);
            this.tbxLeftHeight.TabIndex = 4;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(11, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(208, 117);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "悬挑长度d(mm)";
            // 
            // tbxLeftLength
            // 
            this.tbxLeftLength.Location = new System.Drawing.Point(105, 145);
            this.tbxLeftLength.Name = "tbxLeftLength";
            this.tbxLeftLength.Size = new System.Drawing.Size(109, 21);
            this.tbxLeftLength.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbxRightSlope);
            this.groupBox1.Controls.Add(this.cbxSameAsRightSlope);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cbxHeightAsRightColumn);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.tbxRightHeight);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbxRightLength);
            this.groupBox1.Location = new System.Drawing.Point(236, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(223, 225);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "右悬挑";
            // 
            // tbxRightSlope
            // 
            this.tbxRightSlope.Location = new System.Drawing.Point(153, 194);
            this.tbxRightSlope.Name = "tbxRightSlope";
            this.tbxRightSlope.Size = new System.Drawing.Size(61, 21);
            this.tbxRightSlope.TabIndex = 7;
            // 
            // cbxSameAsRightSlope
            // 
            this.cbxSameAsRightSlope.AutoSize = true;
            this.cbxSameAsRightSlope.Location = new System.Drawing.Point(11, 197);
            this.cbxSameAsRightSlope.Name = "cbxSameAsRightSlope";
            this.cbxSameAsRightSlope.Size = new System.Drawing.Size(72, 16);
            this.cbxSameAsRightSlope.TabIndex = 5;
            this.cbxSameAsRightSlope.Text = "按梁坡比";
            this.cbxSameAsRightSlope.UseVisualStyleBackColor = true;
            this.cbxSameAsRightSlope.CheckedChanged += new System.EventHandler(this.cbxSameAsRightSlope_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(89, 198);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "坡比";
            // 
            // cbxHeightAsRightColumn
            // 
            this.cbxHeightAsRightColumn.AutoSize = true;
            this.cbxHeightAsRightColumn.Location = new System.Drawing.Point(11, 173);
            this.cbxHeightAsRightColumn.Name = "cbxHeightAsRightColumn";
            this.cbxHeightAsRightColumn.Size = new System.Drawing.Size(72, 16);
            this.cbxHeightAsRightColumn.TabIndex = 2;
            this.cbxHeightAsRightColumn.Text = "按柱标高";
            this.cbxHeightAsRightColumn.UseVisualStyleBackColor = true;
            this.cbxHeightAsRightColumn.CheckedChanged += new System.EventHandler(this.cbxHeightAsRightColumn_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(88, 174);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 3;
            this.label6.Text = "标高H(mm)";
            // 
            // tbxRightHeight
            // 
            this.tbxRightHeight.Location = new System.Drawing.Point(153, 170);
            this.tbxRightHeight.Name = "tbxRightHeight";
            this.tbxRightHeight.Size = new System.Drawing.Size(61, 21);
            this.tbxRightHeight.TabIndex = 4;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(11, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(208, 117);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(9, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "悬挑长度d(mm)";
            // 
            // tbxRightLength
            // 
            this.tbxRightLength.Location = new System.Drawing.Point(105, 145);
            this.tbxRightLength.Name = "tbxRightLength";
            this.tbxRightLength.Size = new System.Drawing.Size(109, 21);
            this.tbxRightLength.TabIndex = 1;
            // 
            // FormGJSuspensionBeamInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 273);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox20);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGJSuspensionBeamInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "悬挑梁信息";
            this.Load += new System.EventHandler(this.FormGJSuspensionBeamInfo_Load);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.TextBox tbxLeftLength;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox tbxLeftSlope;
        private System.Windows.Forms.CheckBox cbxSameAsLeftSlope;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbxHeightAsLeftColumn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxLeftHeight;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox tbxRightSlope;
        private System.Windows.Forms.CheckBox cbxSameAsRightSlope;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbxHeightAsRightColumn;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbxRightHeight;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbxRightLength;
    }
}
