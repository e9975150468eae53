namespace PrivoNia
{
    partial class FormGJColSupport
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnTiltSect = new System.Windows.Forms.Button();
            this.tbxTiltSect = new System.Windows.Forms.TextBox();
            this.tbxHeightRatio = new System.Windows.Forms.TextBox();
            this.labelRatio = new System.Windows.Forms.Label();
            this.cbxUpperOnly = new System.Windows.Forms.CheckBox();
            this.cbxHornRod = new System.Windows.Forms.CheckBox();
            this.labelSegNo = new System.Windows.Forms.Label();
            this.btnBottomSect = new System.Windows.Forms.Button();
            this.btnHornSect = new System.Windows.Forms.Button();
            this.btnUpperSect = new System.Windows.Forms.Button();
            this.tbxHeight2 = new System.Windows.Forms.TextBox();
            this.tbxHeight1 = new System.Windows.Forms.TextBox();
            this.tbxBottomSect = new System.Windows.Forms.TextBox();
            this.tbxHornSect = new System.Windows.Forms.TextBox();
            this.tbxUpperSect = new System.Windows.Forms.TextBox();
            this.cmbSegNo = new System.Windows.Forms.ComboBox();
            this.cmbSupportMat = new System.Windows.Forms.ComboBox();
            this.labelHei2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelHei = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listView1);
            this.groupBox1.Location = new System.Drawing.Point(6, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(253, 361);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "支撑类型";
            // 
            // listView1
            // 
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(6, 20);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(241, 335);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnTiltSect);
            this.groupBox2.Controls.Add(this.tbxTiltSect);
            this.groupBox2.Controls.Add(this.tbxHeightRatio);
            this.groupBox2.Controls.Add(this.labelRatio);
            this.groupBox2.Controls.Add(this.cbxUpperOnly);
            this.groupBox2.Controls.Add(this.cbxHornRod);
            this.groupBox2.Controls.Add(this.labelSegNo);
            this.groupBox2.Controls.Add(this.btnBottomSect);
            this.groupBox2.Controls.Add(this.btnHornSect);
            this.groupBox2.Controls.Add(this.btnUpperSect);
            this.groupBox2.Controls.Add(this.tbxHeight2);
            this.groupBox2.Controls.Add(this.tbxHeight1);
            this.groupBox2.Controls.Add(this.tbxBottomSect);
            this.groupBox2.Controls.Add(this.tbxHornSect);
            this.groupBox2.Controls.Add(this.tbxUpperSect);
            this.groupBox2.Controls.Add(this.cmbSegNo);
            this.groupBox2.Controls.Add(this.cmbSupportMat);
            this.groupBox2.Controls.Add(this.labelHei2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.labelHei);
            this.groupBox2.Location = new System.Drawing.Point(265, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(213, 361);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "支撑信息";
            // 
            // btnTiltSect
            // 
            this.btnTiltSect.Location = new System.Drawing.Point(130, 330);
            this.btnTiltSect.Name = "btnTiltSect";
            this.btnTiltSect.Size = new System.Drawing.Size(77, 23);
            this.btnTiltSect.TabIndex = 46;
            this.btnTiltSect.Text = "斜杆截面";
            this.btnTiltSect.UseVisualStyleBackColor = true;
            this.btnTiltSect.Click += new System.EventHandler(this.btnSectSize_Click);
            // 
            // tbxTiltSect
            // 
            this.tbxTiltSect.Location = new System.Drawing.Point(8, 305);
            this.tbxTiltSect.Name = "tbxTiltSect";
            this.tbxTiltSect.ReadOnly = true;
            this.tbxTiltSect.Size = new System.Drawing.Size(198, 21);
            this.tbxTiltSect.TabIndex = 45;
            this.tbxTiltSect.TextChanged += new System.EventHandler(this.tbxTiltSize_TextChanged);
            // 
            // tbxHeightRatio
            // 
            this.tbxHeightRatio.Location = new System.Drawing.Point(77, 98);
            this.tbxHeightRatio.Name = "tbxHeightRatio";
            this.tbxHeightRatio.Size = new System.Drawing.Size(130, 21);
            this.tbxHeightRatio.TabIndex = 44;
            this.tbxHeightRatio.TextChanged += new System.EventHandler(this.tbxHeightRatio_TextChanged);
            // 
            // labelRatio
            // 
            this.labelRatio.AutoSize = true;
            this.labelRatio.Location = new System.Drawing.Point(6, 103);
            this.labelRatio.Name = "labelRatio";
            this.labelRatio.Size = new System.Drawing.Size(53, 12);
            this.labelRatio.TabIndex = 43;
            this.labelRatio.Text = "组高度比";
            // 
            // cbxUpperOnly
            // 
            this.cbxUpperOnly.AutoSize = true;
            this.cbxUpperOnly.Location = new System.Drawing.Point(8, 128);
            this.cbxUpperOnly.Name = "cbxUpperOnly";
            this.cbxUpperOnly.Size = new System.Drawing.Size(108, 16);
            this.cbxUpperOnly.TabIndex = 42;
            this.cbxUpperOnly.Text = "只布置上层支撑";
            this.cbxUpperOnly.UseVisualStyleBackColor = true;
            this.cbxUpperOnly.CheckedChanged += new System.EventHandler(this.cbxUpperOnly_CheckedChanged);
            // 
            // cbxHornRod
            // 
            this.cbxHornRod.AutoSize = true;
            this.cbxHornRod.Location = new System.Drawing.Point(122, 128);
            this.cbxHornRod.Name = "cbxHornRod";
            this.cbxHornRod.Size = new System.Drawing.Size(84, 16);
            this.cbxHornRod.TabIndex = 41;
            this.cbxHornRod.Text = "设置水平杆";
            this.cbxHornRod.UseVisualStyleBackColor = true;
            this.cbxHornRod.CheckedChanged += new System.EventHandler(this.cbxHorizonRod_CheckedChanged);
            // 
            // labelSegNo
            // 
            this.labelSegNo.AutoSize = true;
            this.labelSegNo.Location = new System.Drawing.Point(142, 22);
            this.labelSegNo.Name = "labelSegNo";
            this.labelSegNo.Size = new System.Drawing.Size(23, 12);
            this.labelSegNo.TabIndex = 40;
            this.labelSegNo.Text = "n =";
            // 
            // btnBottomSect
            // 
            this.btnBottomSect.Location = new System.Drawing.Point(130, 278);
            this.btnBottomSect.Name = "btnBottomSect";
            this.btnBottomSect.Size = new System.Drawing.Size(77, 23);
            this.btnBottomSect.TabIndex = 39;
            this.btnBottomSect.Text = "下斜杆截面";
            this.btnBottomSect.UseVisualStyleBackColor = true;
            this.btnBottomSect.Click += new System.EventHandler(this.btnSectSize_Click);
            // 
            // btnHornSect
            // 
            this.btnHornSect.Location = new System.Drawing.Point(130, 226);
            this.btnHornSect.Name = "btnHornSect";
            this.btnHornSect.Size = new System.Drawing.Size(77, 23);
            this.btnHornSect.TabIndex = 38;
            this.btnHornSect.Text = "水平杆截面";
            this.btnHornSect.UseVisualStyleBackColor = true;
            this.btnHornSect.Click += new System.EventHandler(this.btnSectSize_Click);
            // 
            // btnUpperSect
            // 
            this.btnUpperSect.Location = new System.Drawing.Point(130, 174);
            this.btnUpperSect.Name = "btnUpperSect";
            this.btnUpperSect.Size = new System.Drawing.Size(77, 23);
            this.btnUpperSect.TabIndex = 37;
            this.btnUpperSect.Text = "上斜杆截面";
            this.btnUpperSect.UseVisualStyleBackColor = true;
            this.btnUpperSect.Click += new System.EventHandler(this.btnSectSize_Click);
            // 
            // tbxHeight2
            // 
            this.tbxHeight2.Location = new System.Drawing.Point(77, 71);
            this.tbxHeight2.Name = "tbxHeight2";
            this.tbxHeight2.Size = new System.Drawing.Size(130, 21);
            this.tbxHeight2.TabIndex = 10;
            this.tbxHeight2.TextChanged += new System.EventHandler(this.tbxHeight2_TextChanged);
            // 
            // tbxHeight1
            // 
            this.tbxHeight1.Location = new System.Drawing.Point(77, 44);
            this.tbxHeight1.Name = "tbxHeight1";
            this.tbxHeight1.Size = new System.Drawing.Size(130, 21);
            this.tbxHeight1.TabIndex = 9;
            this.tbxHeight1.TextChanged += new System.EventHandler(this.tbxHeight1_TextChanged);
            // 
            // tbxBottomSect
            // 
            this.tbxBottomSect.Location = new System.Drawing.Point(8, 253);
            this.tbxBottomSect.Name = "tbxBottomSect";
            this.tbxBottomSect.ReadOnly = true;
            this.tbxBottomSect.Size = new System.Drawing.Size(199, 21);
            this.tbxBottomSect.TabIndex = 8;
            this.tbxBottomSect.TextChanged += new System.EventHandler(this.tbxDownSize_TextChanged);
            // 
            // tbxHornSect
            // 
            this.tbxHornSect.Location = new System.Drawing.Point(8, 201);
            this.tbxHornSect.Name = "tbxHornSect";
            this.tbxHornSect.ReadOnly = true;
            this.tbxHornSect.Size = new System.Drawing.Size(199, 21);
            this.tbxHornSect.TabIndex = 7;
            this.tbxHornSect.TextChanged += new System.EventHandler(this.tbxMiddleSize_TextChanged);
            // 
            // tbxUpperSect
            // 
            this.tbxUpperSect.Location = new System.Drawing.Point(8, 149);
            this.tbxUpperSect.Name = "tbxUpperSect";
            this.tbxUpperSect.ReadOnly = true;
            this.tbxUpperSect.Size = new System.Drawing.Size(199, 21);
            this.tbxUpperSect.TabIndex = 6;
            this.tbxUpperSect.TextChanged += new System.EventHandler(this.tbxUpperSize_TextChanged);
            // 
            // cmbSegNo
            // 
            this.cmbSegNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSegNo.FormattingEnabled = true;
            this.cmbSegNo.Items.AddRange(new object[] {
            "4",
            "6",
            "8"});
            this.cmbSegNo.Location = new System.Drawing.Point(171, 17);
            this.cmbSegNo.Name = "cmbSegNo";
            this.cmbSegNo.Size = new System.Drawing.Size(36, 20);
            this.cmbSegNo.TabIndex = 5;
            this.cmbSegNo.SelectedIndexChanged += new System.EventHandler(this.cmbSegNo_SelectedIndexChanged);
            // 
            // cmbSupportMat
            // 
            this.cmbSupportMat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSupportMat.FormattingEnabled = true;
            this.cmbSupportMat.Items.AddRange(new object[] {
            "Q235",
            "Q345",
            "Q390",
            "Q420"});
            this.cmbSupportMat.Location = new System.Drawing.Point(77, 17);
            this.cmbSupportMat.Name = "cmbSupportMat";
            this.cmbSupportMat.Size = new System.Drawing.Size(59, 20);
            this.cmbSupportMat.TabIndex = 4;
            this.cmbSupportMat.SelectedIndexChanged += new System.EventHandler(this.cmbTexture_SelectedIndexChanged);
            // 
            // labelHei2
            // 
            this.labelHei2.AutoSize = true;
            this.labelHei2.Location = new System.Drawing.Point(6, 76);
            this.labelHei2.Name = "labelHei2";
            this.labelHei2.Size = new System.Drawing.Size(65, 12);
            this.labelHei2.TabIndex = 3;
            this.labelHei2.Text = "标高H2(mm)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "支撑材质";
            // 
            // labelHei
            // 
            this.labelHei.AutoSize = true;
            this.labelHei.Location = new System.Drawing.Point(6, 49);
            this.labelHei.Name = "labelHei";
            this.labelHei.Size = new System.Drawing.Size(65, 12);
            this.labelHei.TabIndex = 2;
            this.labelHei.Text = "标高H1(mm)";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(160, 160);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FormGJColSupport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 371);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGJColSupport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "布置柱间支撑";
            this.Load += new System.EventHandler(this.FormGJColSupport_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbxUpperOnly;
        private System.Windows.Forms.CheckBox cbxHornRod;
        private System.Windows.Forms.Label labelSegNo;
        private System.Windows.Forms.Button btnBottomSect;
        private System.Windows.Forms.Button btnHornSect;
        private System.Windows.Forms.Button btnUpperSect;
        private System.Windows.Forms.TextBox tbxHeight2;
        private System.Windows.Forms.TextBox tbxHeight1;
        private System.Windows.Forms.TextBox tbxBottomSect;
        private System.Windows.Forms.TextBox tbxHornSect;
        private System.Windows.Forms.TextBox tbxUpperSect;
        private System.Windows.Forms.ComboBox cmbSegNo;
        private System.Windows.Forms.ComboBox cmbSupportMat;
        private System.Windows.Forms.Label labelHei2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelHei;
        private System.Windows.Forms.TextBox tbxHeightRatio;
        private System.Windows.Forms.Label labelRatio;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnTiltSect;
        private System.Windows.Forms.TextBox tbxTiltSect;
    }
}
