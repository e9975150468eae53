namespace PrivoNia
{
    partial class FormGabledFrameInf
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbSteelNo = new System.Windows.Forms.ComboBox();
            this.tbxSSaft = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tbxWallDeadLoad = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbxSnowLoad = new System.Windows.Forms.TextBox();
            this.tbxDustLoad = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbxRoofDeadLoad = new System.Windows.Forms.TextBox();
            this.tbxPurlinLiveLoad = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tbxLiveLoad = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbxPeriod = new System.Windows.Forms.TextBox();
            this.tbxHornQuakeMaxValue = new System.Windows.Forms.TextBox();
            this.tbxQuakeGss = new System.Windows.Forms.TextBox();
            this.cmbDetailQuake = new System.Windows.Forms.ComboBox();
            this.cmbNf = new System.Windows.Forms.ComboBox();
            this.cmbNer = new System.Windows.Forms.ComboBox();
            this.cmbKd = new System.Windows.Forms.ComboBox();
            this.cmbNaf = new System.Windows.Forms.ComboBox();
            this.cmbMear = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.tbxNmode = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbxWindCoeff = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbByGuifan = new System.Windows.Forms.ComboBox();
            this.cmbBuildType = new System.Windows.Forms.ComboBox();
            this.cmbSrg = new System.Windows.Forms.ComboBox();
            this.tbxHeigh = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cmbMwin = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.tbxWindGss = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tbxMbwl = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(252, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "刚架材料";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "结构重要性系数";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbSteelNo);
            this.groupBox1.Controls.Add(this.tbxSSaft);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(486, 49);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "总信息";
            // 
            // cmbSteelNo
            // 
            this.cmbSteelNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSteelNo.FormattingEnabled = true;
            this.cmbSteelNo.Items.AddRange(new object[] {
            "Q235",
            "Q345",
            "Q390",
            "Q420",
            "Q460"});
            this.cmbSteelNo.Location = new System.Drawing.Point(405, 18);
            this.cmbSteelNo.Name = "cmbSteelNo";
            this.cmbSteelNo.Size = new System.Drawing.Size(73, 20);
            this.cmbSteelNo.TabIndex = 3;
            // 
            // tbxSSaft
            // 
            this.tbxSSaft.Location = new System.Drawing.Point(154, 18);
            this.tbxSSaft.Name = "tbxSSaft";
            this.tbxSSaft.Size = new System.Drawing.Size(72, 21);
            this.tbxSSaft.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbxWallDeadLoad);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.tbxSnowLoad);
            this.groupBox2.Controls.Add(this.tbxDustLoad);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.tbxRoofDeadLoad);
            this.groupBox2.Controls.Add(this.tbxPurlinLiveLoad);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.tbxLiveLoad);
            this.groupBox2.Location = new System.Drawing.Point(12, 63);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(238, 274);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "刚架荷载";
            // 
            // tbxWallDeadLoad
            // 
            this.tbxWallDeadLoad.Location = new System.Drawing.Point(154, 50);
            this.tbxWallDeadLoad.Name = "tbxWallDeadLoad";
            this.tbxWallDeadLoad.Size = new System.Drawing.Size(72, 21);
            this.tbxWallDeadLoad.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "屋面恒载(kN/m2)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 183);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(95, 12);
            this.label11.TabIndex = 10;
            this.label11.Text = "积灰荷载(kN/m2)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 55);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(95, 12);
            this.label12.TabIndex = 2;
            this.label12.Text = "墙面恒载(kN/m2)";
            // 
            // tbxSnowLoad
            // 
            this.tbxSnowLoad.Location = new System.Drawing.Point(154, 146);
            this.tbxSnowLoad.Name = "tbxSnowLoad";
            this.tbxSnowLoad.Size = new System.Drawing.Size(72, 21);
            this.tbxSnowLoad.TabIndex = 9;
            // 
            // tbxDustLoad
            // 
            this.tbxDustLoad.Location = new System.Drawing.Point(154, 178);
            this.tbxDustLoad.Name = "tbxDustLoad";
            this.tbxDustLoad.Size = new System.Drawing.Size(72, 21);
            this.tbxDustLoad.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 151);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(95, 12);
            this.label13.TabIndex = 8;
            this.label13.Text = "基本雪压(kN/m2)";
            // 
            // tbxRoofDeadLoad
            // 
            this.tbxRoofDeadLoad.Location = new System.Drawing.Point(154, 18);
            this.tbxRoofDeadLoad.Name = "tbxRoofDeadLoad";
            this.tbxRoofDeadLoad.Size = new System.Drawing.Size(72, 21);
            this.tbxRoofDeadLoad.TabIndex = 1;
            // 
            // tbxPurlinLiveLoad
            // 
            this.tbxPurlinLiveLoad.Location = new System.Drawing.Point(154, 114);
            this.tbxPurlinLiveLoad.Name = "tbxPurlinLiveLoad";
            this.tbxPurlinLiveLoad.Size = new System.Drawing.Size(72, 21);
            this.tbxPurlinLiveLoad.TabIndex = 7;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 87);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(119, 12);
            this.label16.TabIndex = 4;
            this.label16.Text = "计算刚架活载(kN/m2)";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 119);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(119, 12);
            this.label17.TabIndex = 6;
            this.label17.Text = "计算檩条活载(kN/m2)";
            // 
            // tbxLiveLoad
            // 
            this.tbxLiveLoad.Location = new System.Drawing.Point(154, 82);
            this.tbxLiveLoad.Name = "tbxLiveLoad";
            this.tbxLiveLoad.Size = new System.Drawing.Size(72, 21);
            this.tbxLiveLoad.TabIndex = 5;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbxPeriod);
            this.groupBox3.Controls.Add(this.tbxHornQuakeMaxValue);
            this.groupBox3.Controls.Add(this.tbxQuakeGss);
            this.groupBox3.Controls.Add(this.cmbDetailQuake);
            this.groupBox3.Controls.Add(this.cmbNf);
            this.groupBox3.Controls.Add(this.cmbNer);
            this.groupBox3.Controls.Add(this.cmbKd);
            this.groupBox3.Controls.Add(this.cmbNaf);
            this.groupBox3.Controls.Add(this.cmbMear);
            this.groupBox3.Controls.Add(this.label31);
            this.groupBox3.Controls.Add(this.label30);
            this.groupBox3.Controls.Add(this.label29);
            this.groupBox3.Controls.Add(this.tbxNmode);
            this.groupBox3.Controls.Add(this.label28);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label18);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Location = new System.Drawing.Point(12, 344);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(486, 178);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "地震信息";
            // 
            // tbxPeriod
            // 
            this.tbxPeriod.Location = new System.Drawing.Point(405, 18);
            this.tbxPeriod.Name = "tbxPeriod";
            this.tbxPeriod.Size = new System.Drawing.Size(72, 21);
            this.tbxPeriod.TabIndex = 10;
            // 
            // tbxHornQuakeMaxValue
            // 
            this.tbxHornQuakeMaxValue.Location = new System.Drawing.Point(154, 146);
            this.tbxHornQuakeMaxValue.Name = "tbxHornQuakeMaxValue";
            this.tbxHornQuakeMaxValue.Size = new System.Drawing.Size(72, 21);
            this.tbxHornQuakeMaxValue.TabIndex = 9;
            // 
            // tbxQuakeGss
            // 
            this.tbxQuakeGss.Location = new System.Drawing.Point(405, 50);
            this.tbxQuakeGss.Name = "tbxQuakeGss";
            this.tbxQuakeGss.Size = new System.Drawing.Size(72, 21);
            this.tbxQuakeGss.TabIndex = 12;
            // 
            // cmbDetailQuake
            // 
            this.cmbDetailQuake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetailQuake.FormattingEnabled = true;
            this.cmbDetailQuake.Items.AddRange(new object[] {
            "同抗震等级",
            "提高一级",
            "降低一级"});
            this.cmbDetailQuake.Location = new System.Drawing.Point(382, 146);
            this.cmbDetailQuake.Name = "cmbDetailQuake";
            this.cmbDetailQuake.Size = new System.Drawing.Size(95, 20);
            this.cmbDetailQuake.TabIndex = 18;
            // 
            // cmbNf
            // 
            this.cmbNf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNf.FormattingEnabled = true;
            this.cmbNf.Items.AddRange(new object[] {
            "特一级",
            "一级",
            "二级",
            "三级",
            "四级",
            "非抗震"});
            this.cmbNf.Location = new System.Drawing.Point(405, 114);
            this.cmbNf.Name = "cmbNf";
            this.cmbNf.Size = new System.Drawing.Size(72, 20);
            this.cmbNf.TabIndex = 16;
            // 
            // cmbNer
            // 
            this.cmbNer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNer.FormattingEnabled = true;
            this.cmbNer.Items.AddRange(new object[] {
            "第一组",
            "第二组",
            "第三组"});
            this.cmbNer.Location = new System.Drawing.Point(154, 114);
            this.cmbNer.Name = "cmbNer";
            this.cmbNer.Size = new System.Drawing.Size(72, 20);
            this.cmbNer.TabIndex = 7;
            // 
            // cmbKd
            // 
            this.cmbKd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKd.FormattingEnabled = true;
            this.cmbKd.Items.AddRange(new object[] {
            "Ⅰ0",
            "Ⅰ1",
            "Ⅱ",
            "Ⅲ",
            "Ⅳ"});
            this.cmbKd.Location = new System.Drawing.Point(154, 82);
            this.cmbKd.Name = "cmbKd";
            this.cmbKd.Size = new System.Drawing.Size(72, 20);
            this.cmbKd.TabIndex = 5;
            // 
            // cmbNaf
            // 
            this.cmbNaf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNaf.FormattingEnabled = true;
            this.cmbNaf.Items.AddRange(new object[] {
            "6",
            "7",
            "7.5",
            "8",
            "8.5",
            "9"});
            this.cmbNaf.Location = new System.Drawing.Point(154, 50);
            this.cmbNaf.Name = "cmbNaf";
            this.cmbNaf.Size = new System.Drawing.Size(72, 20);
            this.cmbNaf.TabIndex = 3;
            // 
            // cmbMear
            // 
            this.cmbMear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMear.FormattingEnabled = true;
            this.cmbMear.Items.AddRange(new object[] {
            "不计算",
            "只计算水平地震",
            "计算水平和竖向地震"});
            this.cmbMear.Location = new System.Drawing.Point(91, 18);
            this.cmbMear.Name = "cmbMear";
            this.cmbMear.Size = new System.Drawing.Size(135, 20);
            this.cmbMear.TabIndex = 1;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(252, 151);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(77, 12);
            this.label31.TabIndex = 17;
            this.label31.Text = "构造抗震等级";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(252, 119);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(77, 12);
            this.label30.TabIndex = 15;
            this.label30.Text = "框架抗震等级";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(252, 87);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(41, 12);
            this.label29.TabIndex = 13;
            this.label29.Text = "振型数";
            // 
            // tbxNmode
            // 
            this.tbxNmode.Location = new System.Drawing.Point(405, 82);
            this.tbxNmode.Name = "tbxNmode";
            this.tbxNmode.Size = new System.Drawing.Size(72, 21);
            this.tbxNmode.TabIndex = 14;
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(252, 47);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(125, 28);
            this.label28.TabIndex = 11;
            this.label28.Text = "计算地震的结构阻尼比(0.01-0.1)";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 23);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 0;
            this.label14.Text = "地震力计算";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(252, 23);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(137, 12);
            this.label15.TabIndex = 15;
            this.label15.Text = "特征周期(0按规范-6.0s)";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 55);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(77, 12);
            this.label18.TabIndex = 2;
            this.label18.Text = "地震设防烈度";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 145);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(119, 30);
            this.label19.TabIndex = 8;
            this.label19.Text = "地震影响系数最大值(0按规范)";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 87);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(53, 12);
            this.label20.TabIndex = 4;
            this.label20.Text = "场地类别";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 119);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(77, 12);
            this.label21.TabIndex = 6;
            this.label21.Text = "地震设计分组";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbxWindCoeff);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.cmbByGuifan);
            this.groupBox4.Controls.Add(this.cmbBuildType);
            this.groupBox4.Controls.Add(this.cmbSrg);
            this.groupBox4.Controls.Add(this.tbxHeigh);
            this.groupBox4.Controls.Add(this.label33);
            this.groupBox4.Controls.Add(this.cmbMwin);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.label23);
            this.groupBox4.Controls.Add(this.tbxWindGss);
            this.groupBox4.Controls.Add(this.label22);
            this.groupBox4.Controls.Add(this.label24);
            this.groupBox4.Controls.Add(this.tbxMbwl);
            this.groupBox4.Controls.Add(this.label26);
            this.groupBox4.Controls.Add(this.label27);
            this.groupBox4.Location = new System.Drawing.Point(256, 63);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(242, 274);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "风荷载";
            // 
            // tbxWindCoeff
            // 
            this.tbxWindCoeff.Location = new System.Drawing.Point(161, 146);
            this.tbxWindCoeff.Name = "tbxWindCoeff";
            this.tbxWindCoeff.Size = new System.Drawing.Size(72, 21);
            this.tbxWindCoeff.TabIndex = 17;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 151);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 16;
            this.label1.Text = "风压调整系数";
            // 
            // cmbByGuifan
            // 
            this.cmbByGuifan.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbByGuifan.FormattingEnabled = true;
            this.cmbByGuifan.Items.AddRange(new object[] {
            "门式刚架规范",
            "荷载规范"});
            this.cmbByGuifan.Location = new System.Drawing.Point(138, 50);
            this.cmbByGuifan.Name = "cmbByGuifan";
            this.cmbByGuifan.Size = new System.Drawing.Size(95, 20);
            this.cmbByGuifan.TabIndex = 15;
            // 
            // cmbBuildType
            // 
            this.cmbBuildType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBuildType.FormattingEnabled = true;
            this.cmbBuildType.Items.AddRange(new object[] {
            "封闭式",
            "半敞开式",
            "敞开式"});
            this.cmbBuildType.Location = new System.Drawing.Point(161, 82);
            this.cmbBuildType.Name = "cmbBuildType";
            this.cmbBuildType.Size = new System.Drawing.Size(72, 20);
            this.cmbBuildType.TabIndex = 14;
            // 
            // cmbSrg
            // 
            this.cmbSrg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSrg.FormattingEnabled = true;
            this.cmbSrg.Items.AddRange(new object[] {
            "A",
            "B",
            "C",
            "D"});
            this.cmbSrg.Location = new System.Drawing.Point(161, 242);
            this.cmbSrg.Name = "cmbSrg";
            this.cmbSrg.Size = new System.Drawing.Size(72, 20);
            this.cmbSrg.TabIndex = 13;
            // 
            // tbxHeigh
            // 
            this.tbxHeigh.Location = new System.Drawing.Point(161, 178);
            this.tbxHeigh.Name = "tbxHeigh";
            this.tbxHeigh.Size = new System.Drawing.Size(72, 21);
            this.tbxHeigh.TabIndex = 9;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(8, 178);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(147, 26);
            this.label33.TabIndex = 8;
            this.label33.Text = "门式刚架柱底相对风0处的标高(m)";
            // 
            // cmbMwin
            // 
            this.cmbMwin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMwin.FormattingEnabled = true;
            this.cmbMwin.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbMwin.Location = new System.Drawing.Point(161, 18);
            this.cmbMwin.Name = "cmbMwin";
            this.cmbMwin.Size = new System.Drawing.Size(72, 20);
            this.cmbMwin.TabIndex = 1;
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(8, 210);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(147, 27);
            this.label32.TabIndex = 10;
            this.label32.Text = "计算风荷载的结构阻尼比(0.01-0.1)";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 23);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(77, 12);
            this.label23.TabIndex = 0;
            this.label23.Text = "自动导算风力";
            // 
            // tbxWindGss
            // 
            this.tbxWindGss.Location = new System.Drawing.Point(161, 210);
            this.tbxWindGss.Name = "tbxWindGss";
            this.tbxWindGss.Size = new System.Drawing.Size(72, 21);
            this.tbxWindGss.TabIndex = 11;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(8, 55);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(77, 12);
            this.label22.TabIndex = 2;
            this.label22.Text = "风载取值规范";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 87);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(53, 12);
            this.label24.TabIndex = 4;
            this.label24.Text = "建筑类型";
            // 
            // tbxMbwl
            // 
            this.tbxMbwl.Location = new System.Drawing.Point(161, 114);
            this.tbxMbwl.Name = "tbxMbwl";
            this.tbxMbwl.Size = new System.Drawing.Size(72, 21);
            this.tbxMbwl.TabIndex = 7;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 247);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(65, 12);
            this.label26.TabIndex = 12;
            this.label26.Text = "地面粗糙度";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 114);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(147, 27);
            this.label27.TabIndex = 6;
            this.label27.Text = "计算风荷载的基本风压(kN/m2)";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(266, 530);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(72, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(166, 530);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(72, 23);
            this.btn_Ok.TabIndex = 4;
            this.btn_Ok.Text = "确定";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // FormGabledFrameInf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 563);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGabledFrameInf";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "门式刚架总体信息";
            this.Load += new System.EventHandler(this.FormGabledFrameInf_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox tbxWallDeadLoad;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbxSnowLoad;
        private System.Windows.Forms.TextBox tbxDustLoad;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tbxRoofDeadLoad;
        private System.Windows.Forms.TextBox tbxPurlinLiveLoad;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tbxLiveLoad;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox tbxQuakeGss;
        private System.Windows.Forms.ComboBox cmbDetailQuake;
        private System.Windows.Forms.ComboBox cmbNf;
        private System.Windows.Forms.ComboBox cmbNer;
        private System.Windows.Forms.ComboBox cmbKd;
        private System.Windows.Forms.ComboBox cmbNaf;
        private System.Windows.Forms.ComboBox cmbMear;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox tbxNmode;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox tbxWindGss;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tbxMbwl;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox cmbMwin;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox tbxHornQuakeMaxValue;
        private System.Windows.Forms.TextBox tbxPeriod;
        private System.Windows.Forms.TextBox tbxSSaft;
        private System.Windows.Forms.ComboBox cmbSteelNo;
        private System.Windows.Forms.TextBox tbxHeigh;
        private System.Windows.Forms.ComboBox cmbSrg;
        private System.Windows.Forms.ComboBox cmbBuildType;
        private System.Windows.Forms.ComboBox cmbByGuifan;
        private System.Windows.Forms.TextBox tbxWindCoeff;
        private System.Windows.Forms.Label label1;
    }
}
