namespace PrivoNia
{
    partial class FormGJSkyLightInfo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.rbnTwoRigidDisk = new System.Windows.Forms.RadioButton();
            this.rbnThreeRigidDisk = new System.Windows.Forms.RadioButton();
            this.rbnNoSupport = new System.Windows.Forms.RadioButton();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.tbxLength = new System.Windows.Forms.TextBox();
            this.label = new System.Windows.Forms.Label();
            this.tbxSlopeSegment = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.lblCurrentSpanLength = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbxHeight = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox20.SuspendLayout();
            this.groupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(184, 255);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(101, 255);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.pictureBox1);
            this.groupBox20.Controls.Add(this.rbnTwoRigidDisk);
            this.groupBox20.Controls.Add(this.rbnThreeRigidDisk);
            this.groupBox20.Controls.Add(this.rbnNoSupport);
            this.groupBox20.Location = new System.Drawing.Point(7, 11);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(339, 163);
            this.groupBox20.TabIndex = 0;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "天窗架形式";
            // 
            // rbnTwoRigidDisk
            // 
            this.rbnTwoRigidDisk.AutoSize = true;
            this.rbnTwoRigidDisk.Location = new System.Drawing.Point(7, 87);
            this.rbnTwoRigidDisk.Name = "rbnTwoRigidDisk";
            this.rbnTwoRigidDisk.Size = new System.Drawing.Size(71, 16);
            this.rbnTwoRigidDisk.TabIndex = 2;
            this.rbnTwoRigidDisk.TabStop = true;
            this.rbnTwoRigidDisk.Text = "三支点式";
            this.rbnTwoRigidDisk.UseVisualStyleBackColor = true;
            // 
            // rbnThreeRigidDisk
            // 
            this.rbnThreeRigidDisk.AutoSize = true;
            this.rbnThreeRigidDisk.Location = new System.Drawing.Point(7, 65);
            this.rbnThreeRigidDisk.Name = "rbnThreeRigidDisk";
            this.rbnThreeRigidDisk.Size = new System.Drawing.Size(71, 16);
            this.rbnThreeRigidDisk.TabIndex = 1;
            this.rbnThreeRigidDisk.TabStop = true;
            this.rbnThreeRigidDisk.Text = "三铰拱式";
            this.rbnThreeRigidDisk.UseVisualStyleBackColor = true;
            // 
            // rbnNoSupport
            // 
            this.rbnNoSupport.AutoSize = true;
            this.rbnNoSupport.Location = new System.Drawing.Point(7, 43);
            this.rbnNoSupport.Name = "rbnNoSupport";
            this.rbnNoSupport.Size = new System.Drawing.Size(59, 16);
            this.rbnNoSupport.TabIndex = 0;
            this.rbnNoSupport.TabStop = true;
            this.rbnNoSupport.Text = "无支撑";
            this.rbnNoSupport.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.tbxLength);
            this.groupBox18.Controls.Add(this.label);
            this.groupBox18.Controls.Add(this.tbxSlopeSegment);
            this.groupBox18.Controls.Add(this.label8);
            this.groupBox18.Controls.Add(this.lblCurrentSpanLength);
            this.groupBox18.Controls.Add(this.label6);
            this.groupBox18.Controls.Add(this.tbxHeight);
            this.groupBox18.Controls.Add(this.label1);
            this.groupBox18.Location = new System.Drawing.Point(7, 180);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(339, 72);
            this.groupBox18.TabIndex = 1;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "天窗架几何信息";
            // 
            // tbxLength
            // 
            this.tbxLength.Location = new System.Drawing.Point(284, 41);
            this.tbxLength.Name = "tbxLength";
            this.tbxLength.Size = new System.Drawing.Size(48, 21);
            this.tbxLength.TabIndex = 3;
            // 
            // label
            // 
            this.label.AutoSize = true;
            this.label.Location = new System.Drawing.Point(174, 45);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(95, 12);
            this.label.TabIndex = 2;
            this.label.Text = "天窗架跨度L(mm)";
            // 
            // tbxSlopeSegment
            // 
            this.tbxSlopeSegment.Location = new System.Drawing.Point(105, 41);
            this.tbxSlopeSegment.Name = "tbxSlopeSegment";
            this.tbxSlopeSegment.Size = new System.Drawing.Size(48, 21);
            this.tbxSlopeSegment.TabIndex = 7;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 45);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 6;
            this.label8.Text = "单坡分段数";
            // 
            // lblCurrentSpanLength
            // 
            this.lblCurrentSpanLength.AutoSize = true;
            this.lblCurrentSpanLength.Location = new System.Drawing.Point(103, 22);
            this.lblCurrentSpanLength.Name = "lblCurrentSpanLength";
            this.lblCurrentSpanLength.Size = new System.Drawing.Size(107, 12);
            this.lblCurrentSpanLength.TabIndex = 1;
            this.lblCurrentSpanLength.Text = "CurrentSpanLength";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "当前跨跨度(mm)";
            // 
            // tbxHeight
            // 
            this.tbxHeight.Location = new System.Drawing.Point(284, 18);
            this.tbxHeight.Name = "tbxHeight";
            this.tbxHeight.Size = new System.Drawing.Size(48, 21);
            this.tbxHeight.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(175, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "天窗架高度H(mm)";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(77, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(256, 144);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // FormGJSkyLightInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 282);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox18);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox20);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGJSkyLightInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "天窗架信息";
            this.Load += new System.EventHandler(this.FormGJSkyLightInfo_Load);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.TextBox tbxHeight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rbnNoSupport;
        private System.Windows.Forms.RadioButton rbnTwoRigidDisk;
        private System.Windows.Forms.RadioButton rbnThreeRigidDisk;
        private System.Windows.Forms.TextBox tbxLength;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.TextBox tbxSlopeSegment;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblCurrentSpanLength;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
