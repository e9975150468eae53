namespace PrivoNia
{
    partial class FormPlaneTrussTemplate
    {
        
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox cbxRoofTrussSym;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbStructType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxSpan;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnBotChord;
        private System.Windows.Forms.Button btnWeb;
        private System.Windows.Forms.Button btnTopChord;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxLeftSlope;
        private System.Windows.Forms.TextBox tbxLeftHei;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbxLeftSeg;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbxRightSeg;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbxRightSlope;
        private System.Windows.Forms.TextBox tbxRightHei;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbLeftSegMethod;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbRightSegMethod;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbxLeftSegRatio;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxRightSegRatio;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbxBotSegRatio;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbBotSegMethod;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tbxBotSeg;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Panel panelTrussWin;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cmbTrussType;
        private GsNetControlLibrary.GsCanvas gsCanvas1;
        private System.Windows.Forms.TextBox tbxKneeLen;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox cbxMonoTruss;
        private System.Windows.Forms.CheckBox cbxReverseTruss;
        private System.Windows.Forms.TextBox tbxCoord;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.ListBox lbxTemplage;
        private System.Windows.Forms.Button btnDelTemplate;
        private System.Windows.Forms.Button btnAddTemplate;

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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.cbxRoofTrussSym = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbStructType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxSpan = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBotChord = new System.Windows.Forms.Button();
            this.btnWeb = new System.Windows.Forms.Button();
            this.btnTopChord = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxLeftSlope = new System.Windows.Forms.TextBox();
            this.tbxLeftHei = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxLeftSeg = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxRightSeg = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbxRightSlope = new System.Windows.Forms.TextBox();
            this.tbxRightHei = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbLeftSegMethod = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbRightSegMethod = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbxLeftSegRatio = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxRightSegRatio = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbxBotSegRatio = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbBotSegMethod = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tbxBotSeg = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.panelTrussWin = new System.Windows.Forms.Panel();
            this.gsCanvas1 = new GsNetControlLibrary.GsCanvas();
            this.label19 = new System.Windows.Forms.Label();
            this.cmbTrussType = new System.Windows.Forms.ComboBox();
            this.tbxKneeLen = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cbxMonoTruss = new System.Windows.Forms.CheckBox();
            this.cbxReverseTruss = new System.Windows.Forms.CheckBox();
            this.tbxCoord = new System.Windows.Forms.TextBox();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.lbxTemplage = new System.Windows.Forms.ListBox();
            this.btnDelTemplate = new System.Windows.Forms.Button();
            this.btnAddTemplate = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panelTrussWin.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxRoofTrussSym
            // 
            this.cbxRoofTrussSym.AutoSize = true;
            this.cbxRoofTrussSym.Location = new System.Drawing.Point(384, 259);
            this.cbxRoofTrussSym.Name = "cbxRoofTrussSym";
            this.cbxRoofTrussSym.Size = new System.Drawing.Size(96, 16);
            this.cbxRoofTrussSym.TabIndex = 10;
            this.cbxRoofTrussSym.Text = "屋架左右对称";
            this.cbxRoofTrussSym.UseVisualStyleBackColor = true;
            this.cbxRoofTrussSym.CheckedChanged += new System.EventHandler(this.cbxRoofTrussSym_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(165, 233);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 25;
            this.label1.Text = "结构类型";
            // 
            // cmbStructType
            // 
            this.cmbStructType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStructType.FormattingEnabled = true;
            this.cmbStructType.Items.AddRange(new object[] {
            "梯形屋架类",
            "三角形屋架类",
            "下撑式屋架类",
            "托架类(平行弦桁架)",
            "芬克式屋架类"});
            this.cmbStructType.Location = new System.Drawing.Point(256, 228);
            this.cmbStructType.Name = "cmbStructType";
            this.cmbStructType.Size = new System.Drawing.Size(105, 20);
            this.cmbStructType.TabIndex = 0;
            this.cmbStructType.SelectedIndexChanged += new System.EventHandler(this.cmbStructType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(165, 259);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "跨度(mm)";
            // 
            // tbxSpan
            // 
            this.tbxSpan.Location = new System.Drawing.Point(256, 254);
            this.tbxSpan.Name = "tbxSpan";
            this.tbxSpan.Size = new System.Drawing.Size(105, 21);
            this.tbxSpan.TabIndex = 1;
            this.tbxSpan.TextChanged += new System.EventHandler(this.tbxSpan_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnBotChord);
            this.groupBox1.Controls.Add(this.btnWeb);
            this.groupBox1.Controls.Add(this.btnTopChord);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new System.Drawing.Point(14, 228);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(136, 100);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "截面定义";
            // 
            // btnBotChord
            // 
            this.btnBotChord.Location = new System.Drawing.Point(53, 69);
            this.btnBotChord.Name = "btnBotChord";
            this.btnBotChord.Size = new System.Drawing.Size(75, 23);
            this.btnBotChord.TabIndex = 14;
            this.btnBotChord.Text = "L20X3";
            this.btnBotChord.UseVisualStyleBackColor = true;
            // 
            // btnWeb
            // 
            this.btnWeb.Location = new System.Drawing.Point(53, 43);
            this.btnWeb.Name = "btnWeb";
            this.btnWeb.Size = new System.Drawing.Size(75, 23);
            this.btnWeb.TabIndex = 13;
            this.btnWeb.Text = "L20X3";
            this.btnWeb.UseVisualStyleBackColor = true;
            // 
            // btnTopChord
            // 
            this.btnTopChord.Location = new System.Drawing.Point(53, 16);
            this.btnTopChord.Name = "btnTopChord";
            this.btnTopChord.Size = new System.Drawing.Size(75, 23);
            this.btnTopChord.TabIndex = 12;
            this.btnTopChord.Text = "L20X3";
            this.btnTopChord.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "下弦";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "上弦";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "腹杆";
            // 
            // tbxLeftSlope
            // 
            this.tbxLeftSlope.Location = new System.Drawing.Point(187, 363);
            this.tbxLeftSlope.Name = "tbxLeftSlope";
            this.tbxLeftSlope.Size = new System.Drawing.Size(86, 21);
            this.tbxLeftSlope.TabIndex = 5;
            this.tbxLeftSlope.TextChanged += new System.EventHandler(this.tbxLeftSlope_TextChanged);
            // 
            // tbxLeftHei
            // 
            this.tbxLeftHei.Location = new System.Drawing.Point(187, 336);
            this.tbxLeftHei.Name = "tbxLeftHei";
            this.tbxLeftHei.Size = new System.Drawing.Size(86, 21);
            this.tbxLeftHei.TabIndex = 4;
            this.tbxLeftHei.TextChanged += new System.EventHandler(this.tbxLeftHei_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(96, 368);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "左坡坡比";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(96, 341);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 9;
            this.label8.Text = "左边高(mm)";
            // 
            // tbxLeftSeg
            // 
            this.tbxLeftSeg.Location = new System.Drawing.Point(187, 390);
            this.tbxLeftSeg.Name = "tbxLeftSeg";
            this.tbxLeftSeg.Size = new System.Drawing.Size(86, 21);
            this.tbxLeftSeg.TabIndex = 6;
            this.tbxLeftSeg.TextChanged += new System.EventHandler(this.tbxLeftSeg_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(96, 395);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 17;
            this.label11.Text = "左坡分段数";
            // 
            // tbxRightSeg
            // 
            this.tbxRightSeg.Location = new System.Drawing.Point(383, 390);
            this.tbxRightSeg.Name = "tbxRightSeg";
            this.tbxRightSeg.Size = new System.Drawing.Size(86, 21);
            this.tbxRightSeg.TabIndex = 15;
            this.tbxRightSeg.TextChanged += new System.EventHandler(this.tbxRightSeg_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(292, 395);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 23;
            this.label9.Text = "右坡分段数";
            // 
            // tbxRightSlope
            // 
            this.tbxRightSlope.Location = new System.Drawing.Point(383, 363);
            this.tbxRightSlope.Name = "tbxRightSlope";
            this.tbxRightSlope.Size = new System.Drawing.Size(86, 21);
            this.tbxRightSlope.TabIndex = 14;
            this.tbxRightSlope.TextChanged += new System.EventHandler(this.tbxRightSlope_TextChanged);
            // 
            // tbxRightHei
            // 
            this.tbxRightHei.Location = new System.Drawing.Point(383, 336);
            this.tbxRightHei.Name = "tbxRightHei";
            this.tbxRightHei.Size = new System.Drawing.Size(86, 21);
            this.tbxRightHei.TabIndex = 13;
            this.tbxRightHei.TextChanged += new System.EventHandler(this.tbxRightHei_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(292, 368);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 20;
            this.label10.Text = "右坡坡比";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(292, 341);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 19;
            this.label12.Text = "右边高(mm)";
            // 
            // cmbLeftSegMethod
            // 
            this.cmbLeftSegMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLeftSegMethod.FormattingEnabled = true;
            this.cmbLeftSegMethod.Items.AddRange(new object[] {
            "等分",
            "不等分"});
            this.cmbLeftSegMethod.Location = new System.Drawing.Point(187, 417);
            this.cmbLeftSegMethod.Name = "cmbLeftSegMethod";
            this.cmbLeftSegMethod.Size = new System.Drawing.Size(86, 20);
            this.cmbLeftSegMethod.TabIndex = 7;
            this.cmbLeftSegMethod.SelectedIndexChanged += new System.EventHandler(this.cmbLeftSegMethod_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(96, 422);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "左坡分段方式";
            // 
            // cmbRightSegMethod
            // 
            this.cmbRightSegMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRightSegMethod.FormattingEnabled = true;
            this.cmbRightSegMethod.Items.AddRange(new object[] {
            "等分",
            "不等分"});
            this.cmbRightSegMethod.Location = new System.Drawing.Point(383, 417);
            this.cmbRightSegMethod.Name = "cmbRightSegMethod";
            this.cmbRightSegMethod.Size = new System.Drawing.Size(86, 20);
            this.cmbRightSegMethod.TabIndex = 16;
            this.cmbRightSegMethod.SelectedIndexChanged += new System.EventHandler(this.cmbRightSegMethod_SelectedIndexChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(292, 422);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 12);
            this.label14.TabIndex = 27;
            this.label14.Text = "右坡分段方式";
            // 
            // tbxLeftSegRatio
            // 
            this.tbxLeftSegRatio.Location = new System.Drawing.Point(187, 444);
            this.tbxLeftSegRatio.Name = "tbxLeftSegRatio";
            this.tbxLeftSegRatio.Size = new System.Drawing.Size(282, 21);
            this.tbxLeftSegRatio.TabIndex = 8;
            this.tbxLeftSegRatio.TextChanged += new System.EventHandler(this.tbxLeftSegRatio_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(96, 449);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 29;
            this.label3.Text = "左坡分段比";
            // 
            // tbxRightSegRatio
            // 
            this.tbxRightSegRatio.Location = new System.Drawing.Point(187, 471);
            this.tbxRightSegRatio.Name = "tbxRightSegRatio";
            this.tbxRightSegRatio.Size = new System.Drawing.Size(282, 21);
            this.tbxRightSegRatio.TabIndex = 9;
            this.tbxRightSegRatio.TextChanged += new System.EventHandler(this.tbxRightSegRatio_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(96, 476);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 31;
            this.label15.Text = "右坡分段比";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbxBotSegRatio);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.cmbBotSegMethod);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.tbxBotSeg);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Location = new System.Drawing.Point(98, 496);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(371, 75);
            this.groupBox2.TabIndex = 33;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "下弦参数";
            // 
            // tbxBotSegRatio
            // 
            this.tbxBotSegRatio.Location = new System.Drawing.Point(91, 45);
            this.tbxBotSegRatio.Name = "tbxBotSegRatio";
            this.tbxBotSegRatio.Size = new System.Drawing.Size(274, 21);
            this.tbxBotSegRatio.TabIndex = 1;
            this.tbxBotSegRatio.TextChanged += new System.EventHandler(this.tbxBotSegRatio_TextChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(8, 50);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(41, 12);
            this.label18.TabIndex = 36;
            this.label18.Text = "分段比";
            // 
            // cmbBotSegMethod
            // 
            this.cmbBotSegMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBotSegMethod.FormattingEnabled = true;
            this.cmbBotSegMethod.Items.AddRange(new object[] {
            "等分",
            "不等分"});
            this.cmbBotSegMethod.Location = new System.Drawing.Point(285, 15);
            this.cmbBotSegMethod.Name = "cmbBotSegMethod";
            this.cmbBotSegMethod.Size = new System.Drawing.Size(80, 20);
            this.cmbBotSegMethod.TabIndex = 35;
            this.cmbBotSegMethod.SelectedIndexChanged += new System.EventHandler(this.cmbBotSegMethod_SelectedIndexChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(194, 20);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 34;
            this.label17.Text = "分段方式";
            // 
            // tbxBotSeg
            // 
            this.tbxBotSeg.Location = new System.Drawing.Point(91, 15);
            this.tbxBotSeg.Name = "tbxBotSeg";
            this.tbxBotSeg.Size = new System.Drawing.Size(86, 21);
            this.tbxBotSeg.TabIndex = 0;
            this.tbxBotSeg.TextChanged += new System.EventHandler(this.tbxBotSeg_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(8, 20);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(41, 12);
            this.label16.TabIndex = 34;
            this.label16.Text = "分段数";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(255, 577);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(72, 23);
            this.btn_Cancel.TabIndex = 35;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(156, 577);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(72, 23);
            this.btn_Ok.TabIndex = 34;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // panelTrussWin
            // 
            this.panelTrussWin.BackColor = System.Drawing.Color.Transparent;
            this.panelTrussWin.Controls.Add(this.gsCanvas1);
            this.panelTrussWin.Location = new System.Drawing.Point(12, 6);
            this.panelTrussWin.Name = "panelTrussWin";
            this.panelTrussWin.Size = new System.Drawing.Size(457, 217);
            this.panelTrussWin.TabIndex = 36;
            // 
            // gsCanvas1
            // 
            this.gsCanvas1.BackColor = System.Drawing.Color.Black;
            this.gsCanvas1.BackgroundColor = System.Drawing.Color.Black;
            this.gsCanvas1.CanPaned = true;
            this.gsCanvas1.CanRotated = true;
            this.gsCanvas1.CanvasMargin = new System.Drawing.Size(2, 2);
            this.gsCanvas1.CanZoomed = true;
            this.gsCanvas1.LocatePointColor = System.Drawing.Color.Cyan;
            this.gsCanvas1.LocatePointLineWidth = 2F;
            this.gsCanvas1.LocatePointRadius = 5F;
            this.gsCanvas1.Location = new System.Drawing.Point(0, 0);
            this.gsCanvas1.Name = "gsCanvas1";
            this.gsCanvas1.ShowLocatePoint = true;
            this.gsCanvas1.Size = new System.Drawing.Size(457, 217);
            this.gsCanvas1.TabIndex = 0;
            this.gsCanvas1.ViewDirection = GsNetControlLibrary.GsCanvas.EViewDirection.ZX;
            this.gsCanvas1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gsCanvas1_MouseClick);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(165, 286);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(53, 12);
            this.label19.TabIndex = 37;
            this.label19.Text = "腹杆形式";
            // 
            // cmbTrussType
            // 
            this.cmbTrussType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTrussType.FormattingEnabled = true;
            this.cmbTrussType.Items.AddRange(new object[] {
            "人字式",
            "单斜式",
            "对角式",
            "交叉式"});
            this.cmbTrussType.Location = new System.Drawing.Point(256, 281);
            this.cmbTrussType.Name = "cmbTrussType";
            this.cmbTrussType.Size = new System.Drawing.Size(105, 20);
            this.cmbTrussType.TabIndex = 2;
            this.cmbTrussType.SelectedIndexChanged += new System.EventHandler(this.cmbTrussType_SelectedIndexChanged);
            // 
            // tbxKneeLen
            // 
            this.tbxKneeLen.Location = new System.Drawing.Point(256, 307);
            this.tbxKneeLen.Name = "tbxKneeLen";
            this.tbxKneeLen.Size = new System.Drawing.Size(105, 21);
            this.tbxKneeLen.TabIndex = 3;
            this.tbxKneeLen.TextChanged += new System.EventHandler(this.tbxKneeLen_TextChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(165, 312);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 12);
            this.label20.TabIndex = 39;
            this.label20.Text = "下撑长度(mm)";
            // 
            // cbxMonoTruss
            // 
            this.cbxMonoTruss.AutoSize = true;
            this.cbxMonoTruss.Location = new System.Drawing.Point(384, 286);
            this.cbxMonoTruss.Name = "cbxMonoTruss";
            this.cbxMonoTruss.Size = new System.Drawing.Size(72, 16);
            this.cbxMonoTruss.TabIndex = 11;
            this.cbxMonoTruss.Text = "单边屋架";
            this.cbxMonoTruss.UseVisualStyleBackColor = true;
            this.cbxMonoTruss.CheckedChanged += new System.EventHandler(this.cbxMonoTruss_CheckedChanged);
            // 
            // cbxReverseTruss
            // 
            this.cbxReverseTruss.AutoSize = true;
            this.cbxReverseTruss.Location = new System.Drawing.Point(384, 312);
            this.cbxReverseTruss.Name = "cbxReverseTruss";
            this.cbxReverseTruss.Size = new System.Drawing.Size(72, 16);
            this.cbxReverseTruss.TabIndex = 12;
            this.cbxReverseTruss.Text = "反向腹杆";
            this.cbxReverseTruss.UseVisualStyleBackColor = true;
            this.cbxReverseTruss.CheckedChanged += new System.EventHandler(this.cbxReverseTruss_CheckedChanged);
            // 
            // tbxCoord
            // 
            this.tbxCoord.Location = new System.Drawing.Point(383, 228);
            this.tbxCoord.Name = "tbxCoord";
            this.tbxCoord.Size = new System.Drawing.Size(86, 21);
            this.tbxCoord.TabIndex = 40;
            this.tbxCoord.Enter += new System.EventHandler(this.tbxCoord_Enter);
            this.tbxCoord.Leave += new System.EventHandler(this.tbxCoord_Leave);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.lbxTemplage);
            this.groupBox17.Controls.Add(this.btnDelTemplate);
            this.groupBox17.Controls.Add(this.btnAddTemplate);
            this.groupBox17.Location = new System.Drawing.Point(14, 332);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(78, 240);
            this.groupBox17.TabIndex = 41;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "模板编号";
            // 
            // lbxTemplage
            // 
            this.lbxTemplage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbxTemplage.FormattingEnabled = true;
            this.lbxTemplage.ItemHeight = 12;
            this.lbxTemplage.Location = new System.Drawing.Point(3, 17);
            this.lbxTemplage.Name = "lbxTemplage";
            this.lbxTemplage.Size = new System.Drawing.Size(72, 172);
            this.lbxTemplage.TabIndex = 0;
            this.lbxTemplage.SelectedIndexChanged += new System.EventHandler(this.lbxTemplage_SelectedIndexChanged);
            // 
            // btnDelTemplate
            // 
            this.btnDelTemplate.Location = new System.Drawing.Point(3, 214);
            this.btnDelTemplate.Name = "btnDelTemplate";
            this.btnDelTemplate.Size = new System.Drawing.Size(72, 23);
            this.btnDelTemplate.TabIndex = 2;
            this.btnDelTemplate.Text = "删除模板";
            this.btnDelTemplate.UseVisualStyleBackColor = true;
            this.btnDelTemplate.Click += new System.EventHandler(this.btnDelTemplate_Click);
            // 
            // btnAddTemplate
            // 
            this.btnAddTemplate.Location = new System.Drawing.Point(3, 191);
            this.btnAddTemplate.Name = "btnAddTemplate";
            this.btnAddTemplate.Size = new System.Drawing.Size(72, 23);
            this.btnAddTemplate.TabIndex = 1;
            this.btnAddTemplate.Text = "增加模板";
            this.btnAddTemplate.UseVisualStyleBackColor = true;
            this.btnAddTemplate.Click += new System.EventHandler(this.btnAddTemplate_Click);
            // 
            // FormPlaneTrussTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(481, 609);
            this.Controls.Add(this.groupBox17);
            this.Controls.Add(this.tbxCoord);
            this.Controls.Add(this.cbxReverseTruss);
            this.Controls.Add(this.cbxMonoTruss);
            this.Controls.Add(this.tbxKneeLen);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.cmbTrussType);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.panelTrussWin);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.tbxRightSegRatio);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.tbxLeftSegRatio);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbRightSegMethod);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.cmbLeftSegMethod);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.tbxRightSeg);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.tbxRightSlope);
            this.Controls.Add(this.tbxRightHei);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.tbxLeftSeg);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.tbxLeftSlope);
            this.Controls.Add(this.tbxLeftHei);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbxSpan);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbStructType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbxRoofTrussSym);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPlaneTrussTemplate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "桁架模板";
            this.Load += new System.EventHandler(this.FormPlaneTrussTemplate_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panelTrussWin.ResumeLayout(false);
            this.groupBox17.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
