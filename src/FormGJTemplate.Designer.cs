namespace PrivoNia
{
    partial class FormGJTemplate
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnDoubleSlopeGabledFrameCreator = new System.Windows.Forms.Button();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.lbxTemplage = new System.Windows.Forms.ListBox();
            this.btnDelTemplate = new System.Windows.Forms.Button();
            this.btnAddTemplate = new System.Windows.Forms.Button();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.gsCanvas1 = new GsNetControlLibrary.GsCanvas();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.cbxBracket2 = new System.Windows.Forms.CheckBox();
            this.btnSuspensionBeamInfo = new System.Windows.Forms.Button();
            this.tbxBracketHeight2 = new System.Windows.Forms.TextBox();
            this.cbxDoubleSlope = new System.Windows.Forms.CheckBox();
            this.tbxSpanLength = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxSuspensionBeamInfo = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxBracketHeight1 = new System.Windows.Forms.TextBox();
            this.tbxRightBeamProjLenRatios = new System.Windows.Forms.TextBox();
            this.btnInterLayerInfo = new System.Windows.Forms.Button();
            this.btnParapetWallColumnInfo = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cbxParapetWallColumnInfo = new System.Windows.Forms.CheckBox();
            this.tbxRightSlopeRatio = new System.Windows.Forms.TextBox();
            this.btnWindResistingColumnInfo = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnSkyLightInfo = new System.Windows.Forms.Button();
            this.tbxRightColumnHeight = new System.Windows.Forms.TextBox();
            this.cbxInterLayerInfo = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbxWindResistingColumnInfo = new System.Windows.Forms.CheckBox();
            this.tbxLeftBeamProjLenRatios = new System.Windows.Forms.TextBox();
            this.cbxSkyLightInfo = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxLeftSlopeRatio = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxLeftColumnHeight = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxSymmetry = new System.Windows.Forms.CheckBox();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.lbxSpan = new System.Windows.Forms.ListBox();
            this.btnDelSpan = new System.Windows.Forms.Button();
            this.btnAddSpan = new System.Windows.Forms.Button();
            this.groupBox17.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(294, 417);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(206, 417);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnDoubleSlopeGabledFrameCreator
            // 
            this.btnDoubleSlopeGabledFrameCreator.Location = new System.Drawing.Point(15, 417);
            this.btnDoubleSlopeGabledFrameCreator.Name = "btnDoubleSlopeGabledFrameCreator";
            this.btnDoubleSlopeGabledFrameCreator.Size = new System.Drawing.Size(152, 23);
            this.btnDoubleSlopeGabledFrameCreator.TabIndex = 3;
            this.btnDoubleSlopeGabledFrameCreator.Text = "双坡多跨模板快速生成";
            this.btnDoubleSlopeGabledFrameCreator.UseVisualStyleBackColor = true;
            this.btnDoubleSlopeGabledFrameCreator.Click += new System.EventHandler(this.btnDoubleSlopeGabledFrameCreator_Click);
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.lbxTemplage);
            this.groupBox17.Controls.Add(this.btnDelTemplate);
            this.groupBox17.Controls.Add(this.btnAddTemplate);
            this.groupBox17.Location = new System.Drawing.Point(12, 155);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(90, 256);
            this.groupBox17.TabIndex = 1;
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
            this.lbxTemplage.Size = new System.Drawing.Size(84, 160);
            this.lbxTemplage.TabIndex = 0;
            this.lbxTemplage.SelectedIndexChanged += new System.EventHandler(this.lbxCreator_SelectedIndexChanged);
            // 
            // btnDelTemplate
            // 
            this.btnDelTemplate.Location = new System.Drawing.Point(3, 216);
            this.btnDelTemplate.Name = "btnDelTemplate";
            this.btnDelTemplate.Size = new System.Drawing.Size(84, 23);
            this.btnDelTemplate.TabIndex = 2;
            this.btnDelTemplate.Text = "删除模板";
            this.btnDelTemplate.UseVisualStyleBackColor = true;
            this.btnDelTemplate.Click += new System.EventHandler(this.btnDelTemplate_Click);
            // 
            // btnAddTemplate
            // 
            this.btnAddTemplate.Location = new System.Drawing.Point(3, 187);
            this.btnAddTemplate.Name = "btnAddTemplate";
            this.btnAddTemplate.Size = new System.Drawing.Size(84, 23);
            this.btnAddTemplate.TabIndex = 1;
            this.btnAddTemplate.Text = "增加模板";
            this.btnAddTemplate.UseVisualStyleBackColor = true;
            this.btnAddTemplate.Click += new System.EventHandler(this.btnAddTemplate_Click);
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.gsCanvas1);
            this.groupBox20.Location = new System.Drawing.Point(12, 10);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(539, 139);
            this.groupBox20.TabIndex = 0;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "刚架预览";
            // 
            // gsCanvas1
            // 
            this.gsCanvas1.BackgroundColor = System.Drawing.Color.Black;
            this.gsCanvas1.CanvasMargin = new System.Drawing.Size(2, 2);
            this.gsCanvas1.CanZoomed = true;
            this.gsCanvas1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gsCanvas1.Location = new System.Drawing.Point(3, 23);
            this.gsCanvas1.Name = "gsCanvas1";
            this.gsCanvas1.Size = new System.Drawing.Size(533, 113);
            this.gsCanvas1.TabIndex = 0;
            this.gsCanvas1.ViewDirection = GsNetControlLibrary.GsCanvas.EViewDirection.VIEW_TOP_Z_POSITIVE;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.cbxBracket2);
            this.groupBox18.Controls.Add(this.btnSuspensionBeamInfo);
            this.groupBox18.Controls.Add(this.tbxBracketHeight2);
            this.groupBox18.Controls.Add(this.cbxDoubleSlope);
            this.groupBox18.Controls.Add(this.tbxSpanLength);
            this.groupBox18.Controls.Add(this.label6);
            this.groupBox18.Controls.Add(this.tbxRightBeamProjLenRatios);
            this.groupBox18.Controls.Add(this.label5);
            this.groupBox18.Controls.Add(this.cbxSuspensionBeamInfo);
            this.groupBox18.Controls.Add(this.tbxLeftBeamProjLenRatios);
            this.groupBox18.Controls.Add(this.label1);
            this.groupBox18.Controls.Add(this.label4);
            this.groupBox18.Controls.Add(this.tbxBracketHeight1);
            this.groupBox18.Controls.Add(this.btnInterLayerInfo);
            this.groupBox18.Controls.Add(this.btnParapetWallColumnInfo);
            this.groupBox18.Controls.Add(this.cbxParapetWallColumnInfo);
            this.groupBox18.Controls.Add(this.tbxRightSlopeRatio);
            this.groupBox18.Controls.Add(this.btnWindResistingColumnInfo);
            this.groupBox18.Controls.Add(this.label7);
            this.groupBox18.Controls.Add(this.btnSkyLightInfo);
            this.groupBox18.Controls.Add(this.tbxRightColumnHeight);
            this.groupBox18.Controls.Add(this.cbxInterLayerInfo);
            this.groupBox18.Controls.Add(this.label8);
            this.groupBox18.Controls.Add(this.cbxWindResistingColumnInfo);
            this.groupBox18.Controls.Add(this.cbxSkyLightInfo);
            this.groupBox18.Controls.Add(this.tbxLeftSlopeRatio);
            this.groupBox18.Controls.Add(this.label3);
            this.groupBox18.Controls.Add(this.tbxLeftColumnHeight);
            this.groupBox18.Controls.Add(this.label2);
            this.groupBox18.Controls.Add(this.cbxSymmetry);
            this.groupBox18.Controls.Add(this.groupBox19);
            this.groupBox18.Location = new System.Drawing.Point(105, 155);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(446, 256);
            this.groupBox18.TabIndex = 4;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "单跨信息";
            // 
            // cbxBracket2
            // 
            this.cbxBracket2.AutoSize = true;
            this.cbxBracket2.Location = new System.Drawing.Point(285, 44);
            this.cbxBracket2.Name = "cbxBracket2";
            this.cbxBracket2.Size = new System.Drawing.Size(102, 16);
            this.cbxBracket2.TabIndex = 21;
            this.cbxBracket2.Text = "牛腿2标高(mm)";
            this.cbxBracket2.UseVisualStyleBackColor = true;
            // 
            // btnSuspensionBeamInfo
            // 
            this.btnSuspensionBeamInfo.Location = new System.Drawing.Point(367, 134);
            this.btnSuspensionBeamInfo.Name = "btnSuspensionBeamInfo";
            this.btnSuspensionBeamInfo.Size = new System.Drawing.Size(69, 23);
            this.btnSuspensionBeamInfo.TabIndex = 3;
            this.btnSuspensionBeamInfo.Text = "参数设置";
            this.btnSuspensionBeamInfo.UseVisualStyleBackColor = true;
            this.btnSuspensionBeamInfo.Click += new System.EventHandler(this.btnSuspensionBeamInfo_Click);
            // 
            // tbxBracketHeight2
            // 
            this.tbxBracketHeight2.Location = new System.Drawing.Point(390, 42);
            this.tbxBracketHeight2.Name = "tbxBracketHeight2";
            this.tbxBracketHeight2.Size = new System.Drawing.Size(46, 21);
            this.tbxBracketHeight2.TabIndex = 20;
            // 
            // cbxDoubleSlope
            // 
            this.cbxDoubleSlope.AutoSize = true;
            this.cbxDoubleSlope.Location = new System.Drawing.Point(106, 20);
            this.cbxDoubleSlope.Name = "cbxDoubleSlope";
            this.cbxDoubleSlope.Size = new System.Drawing.Size(48, 16);
            this.cbxDoubleSlope.TabIndex = 1;
            this.cbxDoubleSlope.Text = "双坡";
            this.cbxDoubleSlope.UseVisualStyleBackColor = true;
            // 
            // tbxSpanLength
            // 
            this.tbxSpanLength.Location = new System.Drawing.Point(218, 42);
            this.tbxSpanLength.Name = "tbxSpanLength";
            this.tbxSpanLength.Size = new System.Drawing.Size(46, 21);
            this.tbxSpanLength.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(104, 70);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(83, 12);
            this.label6.TabIndex = 4;
            this.label6.Text = "牛腿1标高(mm)";
            // 
            // cbxSuspensionBeamInfo
            // 
            this.cbxSuspensionBeamInfo.AutoSize = true;
            this.cbxSuspensionBeamInfo.Location = new System.Drawing.Point(284, 137);
            this.cbxSuspensionBeamInfo.Name = "cbxSuspensionBeamInfo";
            this.cbxSuspensionBeamInfo.Size = new System.Drawing.Size(48, 16);
            this.cbxSuspensionBeamInfo.TabIndex = 2;
            this.cbxSuspensionBeamInfo.Text = "悬挑";
            this.cbxSuspensionBeamInfo.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(104, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "跨度(mm)";
            // 
            // tbxBracketHeight1
            // 
            this.tbxBracketHeight1.Location = new System.Drawing.Point(218, 66);
            this.tbxBracketHeight1.Name = "tbxBracketHeight1";
            this.tbxBracketHeight1.Size = new System.Drawing.Size(46, 21);
            this.tbxBracketHeight1.TabIndex = 5;
            // 
            // tbxRightBeamProjLenRatios
            // 
            this.tbxRightBeamProjLenRatios.Location = new System.Drawing.Point(218, 206);
            this.tbxRightBeamProjLenRatios.Name = "tbxRightBeamProjLenRatios";
            this.tbxRightBeamProjLenRatios.Size = new System.Drawing.Size(218, 21);
            this.tbxRightBeamProjLenRatios.TabIndex = 18;
            // 
            // btnInterLayerInfo
            // 
            this.btnInterLayerInfo.Location = new System.Drawing.Point(367, 85);
            this.btnInterLayerInfo.Name = "btnInterLayerInfo";
            this.btnInterLayerInfo.Size = new System.Drawing.Size(69, 23);
            this.btnInterLayerInfo.TabIndex = 20;
            this.btnInterLayerInfo.Text = "参数设置";
            this.btnInterLayerInfo.UseVisualStyleBackColor = true;
            this.btnInterLayerInfo.Click += new System.EventHandler(this.btnInterLayerInfo_Click);
            // 
            // btnParapetWallColumnInfo
            // 
            this.btnParapetWallColumnInfo.Location = new System.Drawing.Point(367, 182);
            this.btnParapetWallColumnInfo.Name = "btnParapetWallColumnInfo";
            this.btnParapetWallColumnInfo.Size = new System.Drawing.Size(69, 23);
            this.btnParapetWallColumnInfo.TabIndex = 7;
            this.btnParapetWallColumnInfo.Text = "参数设置";
            this.btnParapetWallColumnInfo.UseVisualStyleBackColor = true;
            this.btnParapetWallColumnInfo.Click += new System.EventHandler(this.btnParapetWallColumnInfo_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(104, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "右梁各段投影长度比";
            // 
            // cbxParapetWallColumnInfo
            // 
            this.cbxParapetWallColumnInfo.AutoSize = true;
            this.cbxParapetWallColumnInfo.Location = new System.Drawing.Point(284, 185);
            this.cbxParapetWallColumnInfo.Name = "cbxParapetWallColumnInfo";
            this.cbxParapetWallColumnInfo.Size = new System.Drawing.Size(72, 16);
            this.cbxParapetWallColumnInfo.TabIndex = 6;
            this.cbxParapetWallColumnInfo.Text = "女儿墙柱";
            this.cbxParapetWallColumnInfo.UseVisualStyleBackColor = true;
            // 
            // tbxRightSlopeRatio
            // 
            this.tbxRightSlopeRatio.Location = new System.Drawing.Point(218, 182);
            this.tbxRightSlopeRatio.Name = "tbxRightSlopeRatio";
            this.tbxRightSlopeRatio.Size = new System.Drawing.Size(46, 21);
            this.tbxRightSlopeRatio.TabIndex = 16;
            // 
            // btnWindResistingColumnInfo
            // 
            this.btnWindResistingColumnInfo.Location = new System.Drawing.Point(367, 109);
            this.btnWindResistingColumnInfo.Name = "btnWindResistingColumnInfo";
            this.btnWindResistingColumnInfo.Size = new System.Drawing.Size(69, 23);
            this.btnWindResistingColumnInfo.TabIndex = 22;
            this.btnWindResistingColumnInfo.Text = "参数设置";
            this.btnWindResistingColumnInfo.UseVisualStyleBackColor = true;
            this.btnWindResistingColumnInfo.Click += new System.EventHandler(this.btnWindResistingColumnInfo_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(104, 186);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "右坡度比";
            // 
            // btnSkyLightInfo
            // 
            this.btnSkyLightInfo.Location = new System.Drawing.Point(367, 158);
            this.btnSkyLightInfo.Name = "btnSkyLightInfo";
            this.btnSkyLightInfo.Size = new System.Drawing.Size(69, 23);
            this.btnSkyLightInfo.TabIndex = 5;
            this.btnSkyLightInfo.Text = "参数设置";
            this.btnSkyLightInfo.UseVisualStyleBackColor = true;
            this.btnSkyLightInfo.Click += new System.EventHandler(this.btnSkyLightInfo_Click);
            // 
            // tbxRightColumnHeight
            // 
            this.tbxRightColumnHeight.Location = new System.Drawing.Point(218, 158);
            this.tbxRightColumnHeight.Name = "tbxRightColumnHeight";
            this.tbxRightColumnHeight.Size = new System.Drawing.Size(46, 21);
            this.tbxRightColumnHeight.TabIndex = 14;
            // 
            // cbxInterLayerInfo
            // 
            this.cbxInterLayerInfo.AutoSize = true;
            this.cbxInterLayerInfo.Location = new System.Drawing.Point(284, 88);
            this.cbxInterLayerInfo.Name = "cbxInterLayerInfo";
            this.cbxInterLayerInfo.Size = new System.Drawing.Size(48, 16);
            this.cbxInterLayerInfo.TabIndex = 19;
            this.cbxInterLayerInfo.Text = "夹层";
            this.cbxInterLayerInfo.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(104, 162);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 13;
            this.label8.Text = "右柱高度(mm)";
            // 
            // cbxWindResistingColumnInfo
            // 
            this.cbxWindResistingColumnInfo.AutoSize = true;
            this.cbxWindResistingColumnInfo.Location = new System.Drawing.Point(284, 112);
            this.cbxWindResistingColumnInfo.Name = "cbxWindResistingColumnInfo";
            this.cbxWindResistingColumnInfo.Size = new System.Drawing.Size(60, 16);
            this.cbxWindResistingColumnInfo.TabIndex = 21;
            this.cbxWindResistingColumnInfo.Text = "抗风柱";
            this.cbxWindResistingColumnInfo.UseVisualStyleBackColor = true;
            // 
            // tbxLeftBeamProjLenRatios
            // 
            this.tbxLeftBeamProjLenRatios.Location = new System.Drawing.Point(218, 229);
            this.tbxLeftBeamProjLenRatios.Name = "tbxLeftBeamProjLenRatios";
            this.tbxLeftBeamProjLenRatios.Size = new System.Drawing.Size(218, 21);
            this.tbxLeftBeamProjLenRatios.TabIndex = 11;
            // 
            // cbxSkyLightInfo
            // 
            this.cbxSkyLightInfo.AutoSize = true;
            this.cbxSkyLightInfo.Location = new System.Drawing.Point(284, 161);
            this.cbxSkyLightInfo.Name = "cbxSkyLightInfo";
            this.cbxSkyLightInfo.Size = new System.Drawing.Size(48, 16);
            this.cbxSkyLightInfo.TabIndex = 4;
            this.cbxSkyLightInfo.Text = "天窗";
            this.cbxSkyLightInfo.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(104, 233);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "左梁各段投影长度比";
            // 
            // tbxLeftSlopeRatio
            // 
            this.tbxLeftSlopeRatio.Location = new System.Drawing.Point(218, 134);
            this.tbxLeftSlopeRatio.Name = "tbxLeftSlopeRatio";
            this.tbxLeftSlopeRatio.Size = new System.Drawing.Size(46, 21);
            this.tbxLeftSlopeRatio.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(104, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "左坡度比";
            // 
            // tbxLeftColumnHeight
            // 
            this.tbxLeftColumnHeight.Location = new System.Drawing.Point(218, 110);
            this.tbxLeftColumnHeight.Name = "tbxLeftColumnHeight";
            this.tbxLeftColumnHeight.Size = new System.Drawing.Size(46, 21);
            this.tbxLeftColumnHeight.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(104, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "左柱高度(mm)";
            // 
            // cbxSymmetry
            // 
            this.cbxSymmetry.AutoSize = true;
            this.cbxSymmetry.Location = new System.Drawing.Point(106, 90);
            this.cbxSymmetry.Name = "cbxSymmetry";
            this.cbxSymmetry.Size = new System.Drawing.Size(72, 16);
            this.cbxSymmetry.TabIndex = 12;
            this.cbxSymmetry.Text = "左右对称";
            this.cbxSymmetry.UseVisualStyleBackColor = true;
            // 
            // groupBox19
            // 
            this.groupBox19.Controls.Add(this.lbxSpan);
            this.groupBox19.Controls.Add(this.btnDelSpan);
            this.groupBox19.Controls.Add(this.btnAddSpan);
            this.groupBox19.Location = new System.Drawing.Point(6, 15);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(90, 230);
            this.groupBox19.TabIndex = 0;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "单跨编号";
            // 
            // lbxSpan
            // 
            this.lbxSpan.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbxSpan.FormattingEnabled = true;
            this.lbxSpan.ItemHeight = 12;
            this.lbxSpan.Location = new System.Drawing.Point(3, 17);
            this.lbxSpan.Name = "lbxSpan";
            this.lbxSpan.Size = new System.Drawing.Size(84, 148);
            this.lbxSpan.TabIndex = 0;
            this.lbxSpan.SelectedIndexChanged += new System.EventHandler(this.lbxSpan_SelectedIndexChanged);
            // 
            // btnDelSpan
            // 
            this.btnDelSpan.Location = new System.Drawing.Point(3, 201);
            this.btnDelSpan.Name = "btnDelSpan";
            this.btnDelSpan.Size = new System.Drawing.Size(84, 23);
            this.btnDelSpan.TabIndex = 2;
            this.btnDelSpan.Text = "删除单跨";
            this.btnDelSpan.UseVisualStyleBackColor = true;
            this.btnDelSpan.Click += new System.EventHandler(this.btnDelSpan_Click);
            // 
            // btnAddSpan
            // 
            this.btnAddSpan.Location = new System.Drawing.Point(3, 174);
            this.btnAddSpan.Name = "btnAddSpan";
            this.btnAddSpan.Size = new System.Drawing.Size(84, 23);
            this.btnAddSpan.TabIndex = 1;
            this.btnAddSpan.Text = "增加单跨";
            this.btnAddSpan.UseVisualStyleBackColor = true;
            this.btnAddSpan.Click += new System.EventHandler(this.btnAddSpan_Click);
            // 
            // FormGJTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 447);
            this.Controls.Add(this.groupBox18);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox20);
            this.Controls.Add(this.groupBox17);
            this.Controls.Add(this.btnDoubleSlopeGabledFrameCreator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGJTemplate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "刚架模板";
            this.Load += new System.EventHandler(this.FormGabledFrameCreator_Load);
            this.groupBox17.ResumeLayout(false);
            this.groupBox20.ResumeLayout(false);
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupBox19.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        public System.Windows.Forms.TextBox tbxSpanLength;
        public System.Windows.Forms.TextBox tbxRightColumnHeight;
        public System.Windows.Forms.TextBox tbxLeftColumnHeight;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnDoubleSlopeGabledFrameCreator;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.ListBox lbxTemplage;
        private System.Windows.Forms.Button btnDelTemplate;
        private System.Windows.Forms.Button btnAddTemplate;
        private System.Windows.Forms.GroupBox groupBox20;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnWindResistingColumnInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxBracketHeight1;
        private System.Windows.Forms.TextBox tbxRightBeamProjLenRatios;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxRightSlopeRatio;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cbxWindResistingColumnInfo;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox tbxLeftBeamProjLenRatios;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxLeftSlopeRatio;
        private System.Windows.Forms.Button btnInterLayerInfo;
        private System.Windows.Forms.CheckBox cbxInterLayerInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbxSymmetry;
        private System.Windows.Forms.GroupBox groupBox19;
        private System.Windows.Forms.ListBox lbxSpan;
        private System.Windows.Forms.Button btnDelSpan;
        private System.Windows.Forms.Button btnAddSpan;
        private System.Windows.Forms.Button btnSuspensionBeamInfo;
        private System.Windows.Forms.CheckBox cbxSuspensionBeamInfo;
        private System.Windows.Forms.CheckBox cbxSkyLightInfo;
        private System.Windows.Forms.Button btnParapetWallColumnInfo;
        private System.Windows.Forms.Button btnSkyLightInfo;
        private System.Windows.Forms.CheckBox cbxParapetWallColumnInfo;
        private System.Windows.Forms.CheckBox cbxDoubleSlope;
        private System.Windows.Forms.TextBox tbxBracketHeight2;
        private System.Windows.Forms.CheckBox cbxBracket2;
        private GsNetControlLibrary.GsCanvas gsCanvas1;
    }
}
