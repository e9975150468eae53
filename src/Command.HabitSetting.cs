/*
 * Builds a fixed-size dialog with four tabs (system, slab, beam, wall/column) of drawing-habit
 * controls, and wires the form Load, OK, Cancel, import, export and grid CellEndEdit events to
 * their handlers.
 */
namespace PrivoNia
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Autodesk.Revit.ApplicationServices;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Events;
    using Autodesk.Revit.UI.Selection;
    using PrivoNiaTools;
    using Newtonsoft.Json;

    public partial class FormHabitSetting : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Layout on each container is suspended before children are added and resumed only at the
        /// end, with the grid bracketed by BeginInit/EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageSystem = new System.Windows.Forms.TabPage();
            this.cbxShow65 = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cmbStairShadowFill = new System.Windows.Forms.ComboBox();
            this.label50 = new System.Windows.Forms.Label();
            this.cmbHoleShadowFill = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.tbxAColTableShadowFill = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.tbxAColShadowFill = new System.Windows.Forms.TextBox();
            this.tbxGLShadowFill = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.tbxBranchShadowFill = new System.Windows.Forms.TextBox();
            this.tbxAColNotShadowFill = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.gbxResultShowType = new System.Windows.Forms.GroupBox();
            this.rbnResultShowType2 = new System.Windows.Forms.RadioButton();
            this.rbnResultShowType1 = new System.Windows.Forms.RadioButton();
            this.gbxAColTable = new System.Windows.Forms.GroupBox();
            this.tbxCDWidthWidth = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxCDWidthSect = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxDDWidthWidth = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxDDWidthSect = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageSlab = new System.Windows.Forms.TabPage();
            this.tbxSlabTFills = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.tbxSlabTsForFill = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.tbxSlabFills = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.tbxSlabHsForFill = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label55 = new System.Windows.Forms.Label();
            this.dgViewSimpleSteel = new System.Windows.Forms.DataGridView();
            this.ColumnSteel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSimpleName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbxKENTG = new System.Windows.Forms.CheckBox();
            this.tbxSlabDiamStrs = new System.Windows.Forms.TextBox();
            this.tbxSlabInterStrs = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.tbxIntervalInteger = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tbxLittleSlabSpan = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbxSlabBottomSteels = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxSlabThicks = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbLenFromEdge = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbSlabSizeHornShow = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbSlabNoType = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbSlabThickFrame = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbxSlabDil = new System.Windows.Forms.CheckBox();
            this.cbxSlabDl = new System.Windows.Forms.CheckBox();
            this.cbxSlabDi = new System.Windows.Forms.CheckBox();
            this.cbxColNoOnSlab = new System.Windows.Forms.CheckBox();
            this.cbxNoMergeSlab = new System.Windows.Forms.CheckBox();
            this.cbxSteel3Hook = new System.Windows.Forms.CheckBox();
            this.cbxNoDrawBrein = new System.Windows.Forms.CheckBox();
            this.cmbSameLenTwoShow = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbxNoThroughSlabBrein = new System.Windows.Forms.CheckBox();
            this.cbx11G101SlabHook = new System.Windows.Forms.CheckBox();
            this.cbxSlabInterval = new System.Windows.Forms.CheckBox();
            this.cbxNoSingleDouble = new System.Windows.Forms.CheckBox();
            this.cbxOnlyReinf = new System.Windows.Forms.CheckBox();
            this.cbx11G101Slab = new System.Windows.Forms.CheckBox();
            this.tabPageBeam = new System.Windows.Forms.TabPage();
            this.cbxBeamSteelShowMirror = new System.Windows.Forms.CheckBox();
            this.cbxNoShowConSameBeamBottomSteel = new System.Windows.Forms.CheckBox();
            this.cbxMarkBeamEndDensityRange = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cbxLLBeamFromPKPMHole = new System.Windows.Forms.CheckBox();
            this.cbxLLBeamNoCross = new System.Windows.Forms.CheckBox();
            this.cbxLBeamNoAddHeng = new System.Windows.Forms.CheckBox();
            this.cbxLBeamTwoSameDirWall = new System.Windows.Forms.CheckBox();
            this.cbxWaistInBeamTable = new System.Windows.Forms.CheckBox();
            this.cbxLLWaistSameHorn = new System.Windows.Forms.CheckBox();
            this.cmbLBeamTable = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.cbxLLBeamOnColWall = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbxDensitayNumDiffLink = new System.Windows.Forms.CheckBox();
            this.tbxLinkBeamDeltAngle = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.tbxLinkBeamWallMinLen = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.tbxAbutThroughSteelDist = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.tbxAbutThroughBeamLength = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbxBeamEndDensityBefore = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.tbxSecondDensityDiam = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tbxMajorDensityDiam = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbxGBBeamSpanErr = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tbxLittleBeam = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tbxBeamNoBefore = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbxMirrorBeamNoAfter = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tbxMirrorBeamNo = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbxXBLNoFrom1 = new System.Windows.Forms.CheckBox();
            this.cmbLinkWallBeamJudge = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cbxNoMarkWaist = new System.Windows.Forms.CheckBox();
            this.cbxBeamNoAddHeng = new System.Windows.Forms.CheckBox();
            this.cbxBeamNoAddxy = new System.Windows.Forms.CheckBox();
            this.cbxBeamNoAddLayerNo = new System.Windows.Forms.CheckBox();
            this.cbxNoShowJLSteel = new System.Windows.Forms.CheckBox();
            this.cmbBeamNoLineDot = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbBeamNoLineFromBeamEdge = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbxAllBeamNoHasLine = new System.Windows.Forms.CheckBox();
            this.cbxBottomCut = new System.Windows.Forms.CheckBox();
            this.cbxMJSameBeamNoShow = new System.Windows.Forms.CheckBox();
            this.cbxNoShowConSameBeamSteel = new System.Windows.Forms.CheckBox();
            this.cbxNoShowConSameAbutBeamSteel = new System.Windows.Forms.CheckBox();
            this.cbxBeamMajorOrSecond = new System.Windows.Forms.CheckBox();
            this.cbxBeamXYOverlap = new System.Windows.Forms.CheckBox();
            this.cbxBottomEveryLine = new System.Windows.Forms.CheckBox();
            this.tabPageColWall = new System.Windows.Forms.TabPage();
            this.label43 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.cbxShowRestSteelInAColTable = new System.Windows.Forms.CheckBox();
            this.cbxAColNoFromSimple = new System.Windows.Forms.CheckBox();
            this.tbxMaxAColNum = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.tbxCJRatio = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.tbxAColPorportions = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cbxNonShadow = new System.Windows.Forms.CheckBox();
            this.cbxNoShowDiscut = new System.Windows.Forms.CheckBox();
            this.cbxBoundSameDensity = new System.Windows.Forms.CheckBox();
            this.cbxAColTableShadowHasLc = new System.Windows.Forms.CheckBox();
            this.cbxAColTableDrawSteelStr = new System.Windows.Forms.CheckBox();
            this.cbxColSteelInACol = new System.Windows.Forms.CheckBox();
            this.cbxAColTableDrawLc = new System.Windows.Forms.CheckBox();
            this.cbxCJSingleLine = new System.Windows.Forms.CheckBox();
            this.cbxSPullSteel = new System.Windows.Forms.CheckBox();
            this.cbx135Hook = new System.Windows.Forms.CheckBox();
            this.cbxGZAColFHDensity = new System.Windows.Forms.CheckBox();
            this.cbxAColFHDensity = new System.Windows.Forms.CheckBox();
            this.cbxCornerSteelDisColor = new System.Windows.Forms.CheckBox();
            this.cbxHollowAColCornerSteel = new System.Windows.Forms.CheckBox();
            this.cbxShadowColWall = new System.Windows.Forms.CheckBox();
            this.cbxProofFill = new System.Windows.Forms.CheckBox();
            this.cbxUpDownAColNo = new System.Windows.Forms.CheckBox();
            this.cbxAColNoFor11G101 = new System.Windows.Forms.CheckBox();
            this.cbxBranchNoAddHeng = new System.Windows.Forms.CheckBox();
            this.cbxAColNoAddHeng = new System.Windows.Forms.CheckBox();
            this.cbxBranchNoParallel = new System.Windows.Forms.CheckBox();
            this.cbxBranchNoNoLine = new System.Windows.Forms.CheckBox();
            this.cbxAColNoNoLine = new System.Windows.Forms.CheckBox();
            this.cbxNoMarkBranchNoIsQ1 = new System.Windows.Forms.CheckBox();
            this.cbxNoDrawBranchSize = new System.Windows.Forms.CheckBox();
            this.cbxMarkLcLength = new System.Windows.Forms.CheckBox();
            this.cbxNoMarkSymOnWallSteel = new System.Windows.Forms.CheckBox();
            this.cbxWallMarkSym = new System.Windows.Forms.CheckBox();
            this.cbxMarkAColSize = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.tbxColumnPorportion = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.cmbColGBInTheLayer = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.cbxColNoAddHeng = new System.Windows.Forms.CheckBox();
            this.cbxColShowInAColTable = new System.Windows.Forms.CheckBox();
            this.cbxColNoLineFromCorner = new System.Windows.Forms.CheckBox();
            this.cmbColTable = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.cbxAllColumnNoHasLine = new System.Windows.Forms.CheckBox();
            this.cbxWallSectMark = new System.Windows.Forms.CheckBox();
            this.cbxBranchSectMark = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnOutHabit = new System.Windows.Forms.Button();
            this.btnInHabit = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageSystem.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.gbxResultShowType.SuspendLayout();
            this.gbxAColTable.SuspendLayout();
            this.tabPageSlab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewSimpleSteel)).BeginInit();
            this.tabPageBeam.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPageColWall.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageSystem);
            this.tabControl.Controls.Add(this.tabPageSlab);
            this.tabControl.Controls.Add(this.tabPageBeam);
            this.tabControl.Controls.Add(this.tabPageColWall);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(630, 498);
            this.tabControl.TabIndex = 0;
            // 
            // tabPageSystem
            // 
            this.tabPageSystem.Controls.Add(this.cbxShow65);
            this.tabPageSystem.Controls.Add(this.groupBox5);
            this.tabPageSystem.Controls.Add(this.gbxResultShowType);
            this.tabPageSystem.Controls.Add(this.gbxAColTable);
            this.tabPageSystem.Location = new System.Drawing.Point(4, 22);
            this.tabPageSystem.Name = "tabPageSystem";
            this.tabPageSystem.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSystem.Size = new System.Drawing.Size(622, 472);
            this.tabPageSystem.TabIndex = 0;
            this.tabPageSystem.Text = "系统";
            this.tabPageSystem.UseVisualStyleBackColor = true;
            // 
            // cbxShow65
            // 
            this.cbxShow65.AutoSize = true;
            this.cbxShow65.Location = new System.Drawing.Point(313, 86);
            this.cbxShow65.Name = "cbxShow65";
            this.cbxShow65.Size = new System.Drawing.Size(96, 16);
            this.cbxShow65.TabIndex = 4;
            this.cbxShow65.Text = "钢筋6显示6.5";
            this.cbxShow65.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cmbStairShadowFill);
            this.groupBox5.Controls.Add(this.label50);
            this.groupBox5.Controls.Add(this.cmbHoleShadowFill);
            this.groupBox5.Controls.Add(this.label49);
            this.groupBox5.Controls.Add(this.tbxAColTableShadowFill);
            this.groupBox5.Controls.Add(this.label48);
            this.groupBox5.Controls.Add(this.tbxAColShadowFill);
            this.groupBox5.Controls.Add(this.tbxGLShadowFill);
            this.groupBox5.Controls.Add(this.label47);
            this.groupBox5.Controls.Add(this.label44);
            this.groupBox5.Controls.Add(this.label46);
            this.groupBox5.Controls.Add(this.tbxBranchShadowFill);
            this.groupBox5.Controls.Add(this.tbxAColNotShadowFill);
            this.groupBox5.Controls.Add(this.label45);
            this.groupBox5.Location = new System.Drawing.Point(12, 140);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(599, 148);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "填充图案设置";
            // 
            // cmbStairShadowFill
            // 
            this.cmbStairShadowFill.FormattingEnabled = true;
            this.cmbStairShadowFill.Location = new System.Drawing.Point(513, 69);
            this.cmbStairShadowFill.Name = "cmbStairShadowFill";
            this.cmbStairShadowFill.Size = new System.Drawing.Size(78, 20);
            this.cmbStairShadowFill.TabIndex = 14;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(320, 77);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(101, 12);
            this.label50.TabIndex = 12;
            this.label50.Text = "楼梯间填充图案名";
            // 
            // cmbHoleShadowFill
            // 
            this.cmbHoleShadowFill.FormattingEnabled = true;
            this.cmbHoleShadowFill.Location = new System.Drawing.Point(513, 42);
            this.cmbHoleShadowFill.Name = "cmbHoleShadowFill";
            this.cmbHoleShadowFill.Size = new System.Drawing.Size(78, 20);
            this.cmbHoleShadowFill.TabIndex = 11;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(320, 49);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(89, 12);
            this.label49.TabIndex = 10;
            this.label49.Text = "洞口填充图案名";
            // 
            // tbxAColTableShadowFill
            // 
            this.tbxAColTableShadowFill.Location = new System.Drawing.Point(513, 16);
            this.tbxAColTableShadowFill.Name = "tbxAColTableShadowFill";
            this.tbxAColTableShadowFill.Size = new System.Drawing.Size(78, 21);
            this.tbxAColTableShadowFill.TabIndex = 9;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(320, 23);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(149, 12);
            this.label48.TabIndex = 8;
            this.label48.Text = "暗柱表中阴影区填充图案名";
            // 
            // tbxAColShadowFill
            // 
            this.tbxAColShadowFill.Location = new System.Drawing.Point(220, 20);
            this.tbxAColShadowFill.Name = "tbxAColShadowFill";
            this.tbxAColShadowFill.Size = new System.Drawing.Size(78, 21);
            this.tbxAColShadowFill.TabIndex = 1;
            // 
            // tbxGLShadowFill
            // 
            this.tbxGLShadowFill.Location = new System.Drawing.Point(220, 98);
            this.tbxGLShadowFill.Name = "tbxGLShadowFill";
            this.tbxGLShadowFill.Size = new System.Drawing.Size(78, 21);
            this.tbxGLShadowFill.TabIndex = 7;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(9, 25);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(185, 12);
            this.label47.TabIndex = 0;
            this.label47.Text = "墙平面图中暗柱阴影区填充图案名";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(9, 103);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(89, 12);
            this.label44.TabIndex = 6;
            this.label44.Text = "过梁填充图案名";
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(9, 50);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(197, 12);
            this.label46.TabIndex = 0;
            this.label46.Text = "墙平面图中暗柱非阴影区填充图案名";
            // 
            // tbxBranchShadowFill
            // 
            this.tbxBranchShadowFill.Location = new System.Drawing.Point(220, 72);
            this.tbxBranchShadowFill.Name = "tbxBranchShadowFill";
            this.tbxBranchShadowFill.Size = new System.Drawing.Size(78, 21);
            this.tbxBranchShadowFill.TabIndex = 5;
            // 
            // tbxAColNotShadowFill
            // 
            this.tbxAColNotShadowFill.Location = new System.Drawing.Point(220, 46);
            this.tbxAColNotShadowFill.Name = "tbxAColNotShadowFill";
            this.tbxAColNotShadowFill.Size = new System.Drawing.Size(78, 21);
            this.tbxAColNotShadowFill.TabIndex = 3;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(9, 77);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(149, 12);
            this.label45.TabIndex = 4;
            this.label45.Text = "墙平面图中墙身填充图案名";
            // 
            // gbxResultShowType
            // 
            this.gbxResultShowType.Controls.Add(this.rbnResultShowType2);
            this.gbxResultShowType.Controls.Add(this.rbnResultShowType1);
            this.gbxResultShowType.Location = new System.Drawing.Point(305, 6);
            this.gbxResultShowType.Name = "gbxResultShowType";
            this.gbxResultShowType.Size = new System.Drawing.Size(200, 71);
            this.gbxResultShowType.TabIndex = 1;
            this.gbxResultShowType.TabStop = false;
            this.gbxResultShowType.Text = "计算书显示习惯";
            // 
            // rbnResultShowType2
            // 
            this.rbnResultShowType2.AutoSize = true;
            this.rbnResultShowType2.Location = new System.Drawing.Point(13, 42);
            this.rbnResultShowType2.Name = "rbnResultShowType2";
            this.rbnResultShowType2.Size = new System.Drawing.Size(71, 16);
            this.rbnResultShowType2.TabIndex = 1;
            this.rbnResultShowType2.TabStop = true;
            this.rbnResultShowType2.Text = "PKPM习惯";
            this.rbnResultShowType2.UseVisualStyleBackColor = true;
            // 
            // rbnResultShowType1
            // 
            this.rbnResultShowType1.AutoSize = true;
            this.rbnResultShowType1.Checked = true;
            this.rbnResultShowType1.Location = new System.Drawing.Point(13, 20);
            this.rbnResultShowType1.Name = "rbnResultShowType1";
            this.rbnResultShowType1.Size = new System.Drawing.Size(71, 16);
            this.rbnResultShowType1.TabIndex = 0;
            this.rbnResultShowType1.TabStop = true;
            this.rbnResultShowType1.Text = "广厦习惯";
            this.rbnResultShowType1.UseVisualStyleBackColor = true;
            // 
            // gbxAColTable
            // 
            this.gbxAColTable.Controls.Add(this.tbxCDWidthWidth);
            this.gbxAColTable.Controls.Add(this.label3);
            this.gbxAColTable.Controls.Add(this.tbxCDWidthSect);
            this.gbxAColTable.Controls.Add(this.label4);
            this.gbxAColTable.Controls.Add(this.tbxDDWidthWidth);
            this.gbxAColTable.Controls.Add(this.label2);
            this.gbxAColTable.Controls.Add(this.tbxDDWidthSect);
            this.gbxAColTable.Controls.Add(this.label1);
            this.gbxAColTable.Location = new System.Drawing.Point(12, 6);
            this.gbxAColTable.Name = "gbxAColTable";
            this.gbxAColTable.Size = new System.Drawing.Size(269, 128);
            this.gbxAColTable.TabIndex = 0;
            this.gbxAColTable.TabStop = false;
            this.gbxAColTable.Text = "暗柱表尺寸设置(单位:mm)";
            // 
            // tbxCDWidthWidth
            // 
            this.tbxCDWidthWidth.Location = new System.Drawing.Point(157, 95);
            this.tbxCDWidthWidth.Name = "tbxCDWidthWidth";
            this.tbxCDWidthWidth.Size = new System.Drawing.Size(100, 21);
            this.tbxCDWidthWidth.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "柱表大样单元格宽度";
            // 
            // tbxCDWidthSect
            // 
            this.tbxCDWidthSect.Location = new System.Drawing.Point(157, 69);
            this.tbxCDWidthSect.Name = "tbxCDWidthSect";
            this.tbxCDWidthSect.Size = new System.Drawing.Size(100, 21);
            this.tbxCDWidthSect.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "柱表大样单元格高度";
            // 
            // tbxDDWidthWidth
            // 
            this.tbxDDWidthWidth.Location = new System.Drawing.Point(157, 43);
            this.tbxDDWidthWidth.Name = "tbxDDWidthWidth";
            this.tbxDDWidthWidth.Size = new System.Drawing.Size(100, 21);
            this.tbxDDWidthWidth.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "暗柱表大样单元格宽度";
            // 
            // tbxDDWidthSect
            // 
            this.tbxDDWidthSect.Location = new System.Drawing.Point(157, 17);
            this.tbxDDWidthSect.Name = "tbxDDWidthSect";
            this.tbxDDWidthSect.Size = new System.Drawing.Size(100, 21);
            this.tbxDDWidthSect.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "暗柱表大样单元格高度";
            // 
            // tabPageSlab
            // 
            this.tabPageSlab.Controls.Add(this.tbxSlabTFills);
            this.tabPageSlab.Controls.Add(this.label51);
            this.tabPageSlab.Controls.Add(this.tbxSlabTsForFill);
            this.tabPageSlab.Controls.Add(this.label52);
            this.tabPageSlab.Controls.Add(this.tbxSlabFills);
            this.tabPageSlab.Controls.Add(this.label53);
            this.tabPageSlab.Controls.Add(this.tbxSlabHsForFill);
            this.tabPageSlab.Controls.Add(this.label54);
            this.tabPageSlab.Controls.Add(this.groupBox1);
            this.tabPageSlab.Controls.Add(this.tbxIntervalInteger);
            this.tabPageSlab.Controls.Add(this.label13);
            this.tabPageSlab.Controls.Add(this.tbxLittleSlabSpan);
            this.tabPageSlab.Controls.Add(this.label12);
            this.tabPageSlab.Controls.Add(this.tbxSlabBottomSteels);
            this.tabPageSlab.Controls.Add(this.label11);
            this.tabPageSlab.Controls.Add(this.tbxSlabThicks);
            this.tabPageSlab.Controls.Add(this.label10);
            this.tabPageSlab.Controls.Add(this.cmbLenFromEdge);
            this.tabPageSlab.Controls.Add(this.label9);
            this.tabPageSlab.Controls.Add(this.cmbSlabSizeHornShow);
            this.tabPageSlab.Controls.Add(this.label8);
            this.tabPageSlab.Controls.Add(this.cmbSlabNoType);
            this.tabPageSlab.Controls.Add(this.label7);
            this.tabPageSlab.Controls.Add(this.cmbSlabThickFrame);
            this.tabPageSlab.Controls.Add(this.label6);
            this.tabPageSlab.Controls.Add(this.cbxSlabDil);
            this.tabPageSlab.Controls.Add(this.cbxSlabDl);
            this.tabPageSlab.Controls.Add(this.cbxSlabDi);
            this.tabPageSlab.Controls.Add(this.cbxColNoOnSlab);
            this.tabPageSlab.Controls.Add(this.cbxNoMergeSlab);
            this.tabPageSlab.Controls.Add(this.cbxSteel3Hook);
            this.tabPageSlab.Controls.Add(this.cbxNoDrawBrein);
            this.tabPageSlab.Controls.Add(this.cmbSameLenTwoShow);
            this.tabPageSlab.Controls.Add(this.label5);
            this.tabPageSlab.Controls.Add(this.cbxNoThroughSlabBrein);
            this.tabPageSlab.Controls.Add(this.cbx11G101SlabHook);
            this.tabPageSlab.Controls.Add(this.cbxSlabInterval);
            this.tabPageSlab.Controls.Add(this.cbxNoSingleDouble);
            this.tabPageSlab.Controls.Add(this.cbxOnlyReinf);
            this.tabPageSlab.Controls.Add(this.cbx11G101Slab);
            this.tabPageSlab.Location = new System.Drawing.Point(4, 22);
            this.tabPageSlab.Name = "tabPageSlab";
            this.tabPageSlab.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSlab.Size = new System.Drawing.Size(622, 472);
            this.tabPageSlab.TabIndex = 1;
            this.tabPageSlab.Text = "板";
            this.tabPageSlab.UseVisualStyleBackColor = true;
            // 
            // tbxSlabTFills
            // 
            this.tbxSlabTFills.Location = new System.Drawing.Point(187, 419);
            this.tbxSlabTFills.Name = "tbxSlabTFills";
            this.tbxSlabTFills.Size = new System.Drawing.Size(171, 21);
            this.tbxSlabTFills.TabIndex = 38;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(12, 424);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(125, 12);
            this.label51.TabIndex = 37;
            this.label51.Text = "板厚度对应的填充图案";
            // 
            // tbxSlabTsForFill
            // 
            this.tbxSlabTsForFill.Location = new System.Drawing.Point(187, 393);
            this.tbxSlabTsForFill.Name = "tbxSlabTsForFill";
            this.tbxSlabTsForFill.Size = new System.Drawing.Size(171, 21);
            this.tbxSlabTsForFill.TabIndex = 36;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(12, 398);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(113, 12);
            this.label52.TabIndex = 35;
            this.label52.Text = "要填充的板厚度(mm)";
            // 
            // tbxSlabFills
            // 
            this.tbxSlabFills.Location = new System.Drawing.Point(187, 367);
            this.tbxSlabFills.Name = "tbxSlabFills";
            this.tbxSlabFills.Size = new System.Drawing.Size(171, 21);
            this.tbxSlabFills.TabIndex = 34;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(12, 372);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(125, 12);
            this.label53.TabIndex = 33;
            this.label53.Text = "板标高对应的填充图案";
            // 
            // tbxSlabHsForFill
            // 
            this.tbxSlabHsForFill.Location = new System.Drawing.Point(187, 341);
            this.tbxSlabHsForFill.Name = "tbxSlabHsForFill";
            this.tbxSlabHsForFill.Size = new System.Drawing.Size(171, 21);
            this.tbxSlabHsForFill.TabIndex = 32;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(12, 346);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(107, 12);
            this.label54.TabIndex = 31;
            this.label54.Text = "要填充的板标高(m)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label55);
            this.groupBox1.Controls.Add(this.dgViewSimpleSteel);
            this.groupBox1.Controls.Add(this.cbxKENTG);
            this.groupBox1.Controls.Add(this.tbxSlabDiamStrs);
            this.groupBox1.Controls.Add(this.tbxSlabInterStrs);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Location = new System.Drawing.Point(374, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(236, 432);
            this.groupBox1.TabIndex = 39;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "板钢筋简化表示";
            // 
            // label55
            // 
            this.label55.Location = new System.Drawing.Point(10, 376);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(216, 52);
            this.label55.TabIndex = 18;
            this.label55.Text = "注意：未输入简化表示的钢筋为说明中的未注明的钢筋，钢筋输入时d、D、F和f分别表示一、二、三和四级钢符号。";
            // 
            // dgViewSimpleSteel
            // 
            this.dgViewSimpleSteel.AllowUserToAddRows = false;
            this.dgViewSimpleSteel.AllowUserToDeleteRows = false;
            this.dgViewSimpleSteel.AllowUserToResizeColumns = false;
            this.dgViewSimpleSteel.AllowUserToResizeRows = false;
            this.dgViewSimpleSteel.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewSimpleSteel.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewSimpleSteel.ColumnHeadersHeight = 28;
            this.dgViewSimpleSteel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgViewSimpleSteel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSteel,
            this.ColumnSimpleName});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgViewSimpleSteel.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgViewSimpleSteel.Location = new System.Drawing.Point(11, 104);
            this.dgViewSimpleSteel.Name = "dgViewSimpleSteel";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewSimpleSteel.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgViewSimpleSteel.RowHeadersVisible = false;
            this.dgViewSimpleSteel.RowHeadersWidth = 40;
            this.dgViewSimpleSteel.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgViewSimpleSteel.RowTemplate.Height = 23;
            this.dgViewSimpleSteel.Size = new System.Drawing.Size(214, 262);
            this.dgViewSimpleSteel.TabIndex = 5;
            this.dgViewSimpleSteel.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewSimpleSteel_CellEndEdit);
            // 
            // ColumnSteel
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnSteel.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnSteel.HeaderText = "钢筋";
            this.ColumnSteel.Name = "ColumnSteel";
            this.ColumnSteel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSteel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnSimpleName
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnSimpleName.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnSimpleName.HeaderText = "简化表示";
            this.ColumnSimpleName.Name = "ColumnSimpleName";
            this.ColumnSimpleName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnSimpleName.Width = 92;
            // 
            // cbxKENTG
            // 
            this.cbxKENTG.AutoSize = true;
            this.cbxKENTG.Location = new System.Drawing.Point(10, 20);
            this.cbxKENTG.Name = "cbxKENTG";
            this.cbxKENTG.Size = new System.Drawing.Size(216, 16);
            this.cbxKENTG.TabIndex = 0;
            this.cbxKENTG.Text = "采用K200E180N150T120G100表示间距";
            this.cbxKENTG.UseVisualStyleBackColor = true;
            // 
            // tbxSlabDiamStrs
            // 
            this.tbxSlabDiamStrs.Location = new System.Drawing.Point(96, 72);
            this.tbxSlabDiamStrs.Name = "tbxSlabDiamStrs";
            this.tbxSlabDiamStrs.Size = new System.Drawing.Size(129, 21);
            this.tbxSlabDiamStrs.TabIndex = 4;
            // 
            // tbxSlabInterStrs
            // 
            this.tbxSlabInterStrs.Location = new System.Drawing.Point(96, 42);
            this.tbxSlabInterStrs.Name = "tbxSlabInterStrs";
            this.tbxSlabInterStrs.Size = new System.Drawing.Size(129, 21);
            this.tbxSlabInterStrs.TabIndex = 2;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(10, 77);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(77, 12);
            this.label14.TabIndex = 3;
            this.label14.Text = "字母表示直径";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(10, 47);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 12);
            this.label15.TabIndex = 1;
            this.label15.Text = "字母表示间距";
            // 
            // tbxIntervalInteger
            // 
            this.tbxIntervalInteger.Location = new System.Drawing.Point(187, 315);
            this.tbxIntervalInteger.Name = "tbxIntervalInteger";
            this.tbxIntervalInteger.Size = new System.Drawing.Size(171, 21);
            this.tbxIntervalInteger.TabIndex = 30;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 320);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(149, 12);
            this.label13.TabIndex = 29;
            this.label13.Text = "面筋显示长度取整模数(mm)";
            // 
            // tbxLittleSlabSpan
            // 
            this.tbxLittleSlabSpan.Location = new System.Drawing.Point(187, 289);
            this.tbxLittleSlabSpan.Name = "tbxLittleSlabSpan";
            this.tbxLittleSlabSpan.Size = new System.Drawing.Size(171, 21);
            this.tbxLittleSlabSpan.TabIndex = 28;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 294);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(167, 12);
            this.label12.TabIndex = 27;
            this.label12.Text = "不需注明板筋的最大板跨度(m)";
            // 
            // tbxSlabBottomSteels
            // 
            this.tbxSlabBottomSteels.Location = new System.Drawing.Point(187, 263);
            this.tbxSlabBottomSteels.Name = "tbxSlabBottomSteels";
            this.tbxSlabBottomSteels.Size = new System.Drawing.Size(171, 21);
            this.tbxSlabBottomSteels.TabIndex = 26;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 268);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(101, 12);
            this.label11.TabIndex = 25;
            this.label11.Text = "不需注明的板底筋";
            // 
            // tbxSlabThicks
            // 
            this.tbxSlabThicks.Location = new System.Drawing.Point(187, 237);
            this.tbxSlabThicks.Name = "tbxSlabThicks";
            this.tbxSlabThicks.Size = new System.Drawing.Size(171, 21);
            this.tbxSlabThicks.TabIndex = 24;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 242);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(137, 12);
            this.label10.TabIndex = 23;
            this.label10.Text = "不需注明底筋的板厚(mm)";
            // 
            // cmbLenFromEdge
            // 
            this.cmbLenFromEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLenFromEdge.FormattingEnabled = true;
            this.cmbLenFromEdge.Items.AddRange(new object[] {
            "梁墙保护层到弯勾处",
            "梁墙边到弯勾处",
            "梁墙中到弯勾处"});
            this.cmbLenFromEdge.Location = new System.Drawing.Point(188, 211);
            this.cmbLenFromEdge.Name = "cmbLenFromEdge";
            this.cmbLenFromEdge.Size = new System.Drawing.Size(170, 20);
            this.cmbLenFromEdge.TabIndex = 20;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 214);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "面筋显示长度从";
            // 
            // cmbSlabSizeHornShow
            // 
            this.cmbSlabSizeHornShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlabSizeHornShow.FormattingEnabled = true;
            this.cmbSlabSizeHornShow.Items.AddRange(new object[] {
            "板方向",
            "水平方向"});
            this.cmbSlabSizeHornShow.Location = new System.Drawing.Point(277, 164);
            this.cmbSlabSizeHornShow.Name = "cmbSlabSizeHornShow";
            this.cmbSlabSizeHornShow.Size = new System.Drawing.Size(82, 20);
            this.cmbSlabSizeHornShow.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(186, 159);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(85, 26);
            this.label8.TabIndex = 17;
            this.label8.Text = "板厚和板标高字串显示方向";
            // 
            // cmbSlabNoType
            // 
            this.cmbSlabNoType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlabNoType.FormattingEnabled = true;
            this.cmbSlabNoType.Items.AddRange(new object[] {
            "B1",
            "LB1",
            "①"});
            this.cmbSlabNoType.Location = new System.Drawing.Point(277, 142);
            this.cmbSlabNoType.Name = "cmbSlabNoType";
            this.cmbSlabNoType.Size = new System.Drawing.Size(82, 20);
            this.cmbSlabNoType.TabIndex = 16;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(186, 143);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "板编号形式";
            // 
            // cmbSlabThickFrame
            // 
            this.cmbSlabThickFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlabThickFrame.FormattingEnabled = true;
            this.cmbSlabThickFrame.Items.AddRange(new object[] {
            "不加",
            "矩形",
            "圆形",
            "下划线"});
            this.cmbSlabThickFrame.Location = new System.Drawing.Point(277, 120);
            this.cmbSlabThickFrame.Name = "cmbSlabThickFrame";
            this.cmbSlabThickFrame.Size = new System.Drawing.Size(82, 20);
            this.cmbSlabThickFrame.TabIndex = 14;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(186, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 12);
            this.label6.TabIndex = 13;
            this.label6.Text = "板厚字串加外框";
            // 
            // cbxSlabDil
            // 
            this.cbxSlabDil.AutoSize = true;
            this.cbxSlabDil.Location = new System.Drawing.Point(186, 100);
            this.cbxSlabDil.Name = "cbxSlabDil";
            this.cbxSlabDil.Size = new System.Drawing.Size(180, 16);
            this.cbxSlabDil.TabIndex = 12;
            this.cbxSlabDil.Text = "钢筋按直径、间距和长度编号";
            this.cbxSlabDil.UseVisualStyleBackColor = true;
            // 
            // cbxSlabDl
            // 
            this.cbxSlabDl.AutoSize = true;
            this.cbxSlabDl.Location = new System.Drawing.Point(186, 78);
            this.cbxSlabDl.Name = "cbxSlabDl";
            this.cbxSlabDl.Size = new System.Drawing.Size(144, 16);
            this.cbxSlabDl.TabIndex = 11;
            this.cbxSlabDl.Text = "钢筋按直径和长度编号";
            this.cbxSlabDl.UseVisualStyleBackColor = true;
            // 
            // cbxSlabDi
            // 
            this.cbxSlabDi.AutoSize = true;
            this.cbxSlabDi.Location = new System.Drawing.Point(186, 56);
            this.cbxSlabDi.Name = "cbxSlabDi";
            this.cbxSlabDi.Size = new System.Drawing.Size(144, 16);
            this.cbxSlabDi.TabIndex = 10;
            this.cbxSlabDi.Text = "钢筋按直径和间距编号";
            this.cbxSlabDi.UseVisualStyleBackColor = true;
            // 
            // cbxColNoOnSlab
            // 
            this.cbxColNoOnSlab.AutoSize = true;
            this.cbxColNoOnSlab.Location = new System.Drawing.Point(186, 34);
            this.cbxColNoOnSlab.Name = "cbxColNoOnSlab";
            this.cbxColNoOnSlab.Size = new System.Drawing.Size(132, 16);
            this.cbxColNoOnSlab.TabIndex = 9;
            this.cbxColNoOnSlab.Text = "板施工图上注明柱号";
            this.cbxColNoOnSlab.UseVisualStyleBackColor = true;
            // 
            // cbxNoMergeSlab
            // 
            this.cbxNoMergeSlab.AutoSize = true;
            this.cbxNoMergeSlab.Location = new System.Drawing.Point(186, 12);
            this.cbxNoMergeSlab.Name = "cbxNoMergeSlab";
            this.cbxNoMergeSlab.Size = new System.Drawing.Size(144, 16);
            this.cbxNoMergeSlab.TabIndex = 8;
            this.cbxNoMergeSlab.Text = "不归并板且板号不显示";
            this.cbxNoMergeSlab.UseVisualStyleBackColor = true;
            // 
            // cbxSteel3Hook
            // 
            this.cbxSteel3Hook.AutoSize = true;
            this.cbxSteel3Hook.Location = new System.Drawing.Point(12, 166);
            this.cbxSteel3Hook.Name = "cbxSteel3Hook";
            this.cbxSteel3Hook.Size = new System.Drawing.Size(168, 16);
            this.cbxSteel3Hook.TabIndex = 7;
            this.cbxSteel3Hook.Text = "三、四级钢板的底筋加尖钩";
            this.cbxSteel3Hook.UseVisualStyleBackColor = true;
            // 
            // cbxNoDrawBrein
            // 
            this.cbxNoDrawBrein.AutoSize = true;
            this.cbxNoDrawBrein.Location = new System.Drawing.Point(12, 144);
            this.cbxNoDrawBrein.Name = "cbxNoDrawBrein";
            this.cbxNoDrawBrein.Size = new System.Drawing.Size(144, 16);
            this.cbxNoDrawBrein.TabIndex = 6;
            this.cbxNoDrawBrein.Text = "未注明钢筋的底筋不画";
            this.cbxNoDrawBrein.UseVisualStyleBackColor = true;
            // 
            // cmbSameLenTwoShow
            // 
            this.cmbSameLenTwoShow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSameLenTwoShow.FormattingEnabled = true;
            this.cmbSameLenTwoShow.Items.AddRange(new object[] {
            "显示总长度",
            "两侧相等时分开显示",
            "两侧相等时显示一边"});
            this.cmbSameLenTwoShow.Location = new System.Drawing.Point(188, 187);
            this.cmbSameLenTwoShow.Name = "cmbSameLenTwoShow";
            this.cmbSameLenTwoShow.Size = new System.Drawing.Size(171, 20);
            this.cmbSameLenTwoShow.TabIndex = 22;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "面筋长度";
            // 
            // cbxNoThroughSlabBrein
            // 
            this.cbxNoThroughSlabBrein.AutoSize = true;
            this.cbxNoThroughSlabBrein.Location = new System.Drawing.Point(12, 122);
            this.cbxNoThroughSlabBrein.Name = "cbxNoThroughSlabBrein";
            this.cbxNoThroughSlabBrein.Size = new System.Drawing.Size(96, 16);
            this.cbxNoThroughSlabBrein.TabIndex = 5;
            this.cbxNoThroughSlabBrein.Text = "不贯通板底筋";
            this.cbxNoThroughSlabBrein.UseVisualStyleBackColor = true;
            // 
            // cbx11G101SlabHook
            // 
            this.cbx11G101SlabHook.AutoSize = true;
            this.cbx11G101SlabHook.Location = new System.Drawing.Point(12, 100);
            this.cbx11G101SlabHook.Name = "cbx11G101SlabHook";
            this.cbx11G101SlabHook.Size = new System.Drawing.Size(156, 16);
            this.cbx11G101SlabHook.TabIndex = 4;
            this.cbx11G101SlabHook.Text = "板平法表示中面筋带弯钩";
            this.cbx11G101SlabHook.UseVisualStyleBackColor = true;
            // 
            // cbxSlabInterval
            // 
            this.cbxSlabInterval.AutoSize = true;
            this.cbxSlabInterval.Location = new System.Drawing.Point(12, 78);
            this.cbxSlabInterval.Name = "cbxSlabInterval";
            this.cbxSlabInterval.Size = new System.Drawing.Size(120, 16);
            this.cbxSlabInterval.TabIndex = 3;
            this.cbxSlabInterval.Text = "面筋底下拉尺寸线";
            this.cbxSlabInterval.UseVisualStyleBackColor = true;
            // 
            // cbxNoSingleDouble
            // 
            this.cbxNoSingleDouble.AutoSize = true;
            this.cbxNoSingleDouble.Location = new System.Drawing.Point(12, 56);
            this.cbxNoSingleDouble.Name = "cbxNoSingleDouble";
            this.cbxNoSingleDouble.Size = new System.Drawing.Size(168, 16);
            this.cbxNoSingleDouble.TabIndex = 2;
            this.cbxNoSingleDouble.Text = "板号不带单双向板箭头标志";
            this.cbxNoSingleDouble.UseVisualStyleBackColor = true;
            // 
            // cbxOnlyReinf
            // 
            this.cbxOnlyReinf.AutoSize = true;
            this.cbxOnlyReinf.Location = new System.Drawing.Point(12, 34);
            this.cbxOnlyReinf.Name = "cbxOnlyReinf";
            this.cbxOnlyReinf.Size = new System.Drawing.Size(144, 16);
            this.cbxOnlyReinf.TabIndex = 1;
            this.cbxOnlyReinf.Text = "未归并双向板不显板号";
            this.cbxOnlyReinf.UseVisualStyleBackColor = true;
            // 
            // cbx11G101Slab
            // 
            this.cbx11G101Slab.AutoSize = true;
            this.cbx11G101Slab.Location = new System.Drawing.Point(12, 12);
            this.cbx11G101Slab.Name = "cbx11G101Slab";
            this.cbx11G101Slab.Size = new System.Drawing.Size(120, 16);
            this.cbx11G101Slab.TabIndex = 0;
            this.cbx11G101Slab.Text = "16G101板平法表示";
            this.cbx11G101Slab.UseVisualStyleBackColor = true;
            // 
            // tabPageBeam
            // 
            this.tabPageBeam.Controls.Add(this.cbxBeamSteelShowMirror);
            this.tabPageBeam.Controls.Add(this.cbxNoShowConSameBeamBottomSteel);
            this.tabPageBeam.Controls.Add(this.cbxMarkBeamEndDensityRange);
            this.tabPageBeam.Controls.Add(this.groupBox3);
            this.tabPageBeam.Controls.Add(this.groupBox2);
            this.tabPageBeam.Controls.Add(this.label29);
            this.tabPageBeam.Controls.Add(this.tbxAbutThroughSteelDist);
            this.tabPageBeam.Controls.Add(this.label30);
            this.tabPageBeam.Controls.Add(this.label28);
            this.tabPageBeam.Controls.Add(this.tbxAbutThroughBeamLength);
            this.tabPageBeam.Controls.Add(this.label27);
            this.tabPageBeam.Controls.Add(this.tbxBeamEndDensityBefore);
            this.tabPageBeam.Controls.Add(this.label26);
            this.tabPageBeam.Controls.Add(this.tbxSecondDensityDiam);
            this.tabPageBeam.Controls.Add(this.label24);
            this.tabPageBeam.Controls.Add(this.tbxMajorDensityDiam);
            this.tabPageBeam.Controls.Add(this.label25);
            this.tabPageBeam.Controls.Add(this.tbxGBBeamSpanErr);
            this.tabPageBeam.Controls.Add(this.label23);
            this.tabPageBeam.Controls.Add(this.tbxLittleBeam);
            this.tabPageBeam.Controls.Add(this.label19);
            this.tabPageBeam.Controls.Add(this.tbxBeamNoBefore);
            this.tabPageBeam.Controls.Add(this.label20);
            this.tabPageBeam.Controls.Add(this.tbxMirrorBeamNoAfter);
            this.tabPageBeam.Controls.Add(this.label21);
            this.tabPageBeam.Controls.Add(this.tbxMirrorBeamNo);
            this.tabPageBeam.Controls.Add(this.label22);
            this.tabPageBeam.Controls.Add(this.cbxXBLNoFrom1);
            this.tabPageBeam.Controls.Add(this.cmbLinkWallBeamJudge);
            this.tabPageBeam.Controls.Add(this.label18);
            this.tabPageBeam.Controls.Add(this.cbxNoMarkWaist);
            this.tabPageBeam.Controls.Add(this.cbxBeamNoAddHeng);
            this.tabPageBeam.Controls.Add(this.cbxBeamNoAddxy);
            this.tabPageBeam.Controls.Add(this.cbxBeamNoAddLayerNo);
            this.tabPageBeam.Controls.Add(this.cbxNoShowJLSteel);
            this.tabPageBeam.Controls.Add(this.cmbBeamNoLineDot);
            this.tabPageBeam.Controls.Add(this.label17);
            this.tabPageBeam.Controls.Add(this.cmbBeamNoLineFromBeamEdge);
            this.tabPageBeam.Controls.Add(this.label16);
            this.tabPageBeam.Controls.Add(this.cbxAllBeamNoHasLine);
            this.tabPageBeam.Controls.Add(this.cbxBottomCut);
            this.tabPageBeam.Controls.Add(this.cbxMJSameBeamNoShow);
            this.tabPageBeam.Controls.Add(this.cbxNoShowConSameBeamSteel);
            this.tabPageBeam.Controls.Add(this.cbxNoShowConSameAbutBeamSteel);
            this.tabPageBeam.Controls.Add(this.cbxBeamMajorOrSecond);
            this.tabPageBeam.Controls.Add(this.cbxBeamXYOverlap);
            this.tabPageBeam.Controls.Add(this.cbxBottomEveryLine);
            this.tabPageBeam.Location = new System.Drawing.Point(4, 22);
            this.tabPageBeam.Name = "tabPageBeam";
            this.tabPageBeam.Size = new System.Drawing.Size(622, 472);
            this.tabPageBeam.TabIndex = 2;
            this.tabPageBeam.Text = "梁";
            this.tabPageBeam.UseVisualStyleBackColor = true;
            // 
            // cbxBeamSteelShowMirror
            // 
            this.cbxBeamSteelShowMirror.AutoSize = true;
            this.cbxBeamSteelShowMirror.Location = new System.Drawing.Point(12, 287);
            this.cbxBeamSteelShowMirror.Name = "cbxBeamSteelShowMirror";
            this.cbxBeamSteelShowMirror.Size = new System.Drawing.Size(144, 16);
            this.cbxBeamSteelShowMirror.TabIndex = 48;
            this.cbxBeamSteelShowMirror.Text = "主次梁钢筋显示同一边";
            this.cbxBeamSteelShowMirror.UseVisualStyleBackColor = true;
            // 
            // cbxNoShowConSameBeamBottomSteel
            // 
            this.cbxNoShowConSameBeamBottomSteel.AutoSize = true;
            this.cbxNoShowConSameBeamBottomSteel.Location = new System.Drawing.Point(12, 107);
            this.cbxNoShowConSameBeamBottomSteel.Name = "cbxNoShowConSameBeamBottomSteel";
            this.cbxNoShowConSameBeamBottomSteel.Size = new System.Drawing.Size(192, 16);
            this.cbxNoShowConSameBeamBottomSteel.TabIndex = 47;
            this.cbxNoShowConSameBeamBottomSteel.Text = "与集中标注相同的梁底筋不显示";
            this.cbxNoShowConSameBeamBottomSteel.UseVisualStyleBackColor = true;
            // 
            // cbxMarkBeamEndDensityRange
            // 
            this.cbxMarkBeamEndDensityRange.AutoSize = true;
            this.cbxMarkBeamEndDensityRange.Location = new System.Drawing.Point(291, 138);
            this.cbxMarkBeamEndDensityRange.Name = "cbxMarkBeamEndDensityRange";
            this.cbxMarkBeamEndDensityRange.Size = new System.Drawing.Size(180, 16);
            this.cbxMarkBeamEndDensityRange.TabIndex = 38;
            this.cbxMarkBeamEndDensityRange.Text = "尺寸标注梁非标准加密区范围";
            this.cbxMarkBeamEndDensityRange.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbxLLBeamFromPKPMHole);
            this.groupBox3.Controls.Add(this.cbxLLBeamNoCross);
            this.groupBox3.Controls.Add(this.cbxLBeamNoAddHeng);
            this.groupBox3.Controls.Add(this.cbxLBeamTwoSameDirWall);
            this.groupBox3.Controls.Add(this.cbxWaistInBeamTable);
            this.groupBox3.Controls.Add(this.cbxLLWaistSameHorn);
            this.groupBox3.Controls.Add(this.cmbLBeamTable);
            this.groupBox3.Controls.Add(this.label34);
            this.groupBox3.Controls.Add(this.cbxLLBeamOnColWall);
            this.groupBox3.Location = new System.Drawing.Point(289, 315);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(323, 148);
            this.groupBox3.TabIndex = 46;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "连梁";
            // 
            // cbxLLBeamFromPKPMHole
            // 
            this.cbxLLBeamFromPKPMHole.AutoSize = true;
            this.cbxLLBeamFromPKPMHole.Location = new System.Drawing.Point(13, 94);
            this.cbxLLBeamFromPKPMHole.Name = "cbxLLBeamFromPKPMHole";
            this.cbxLLBeamFromPKPMHole.Size = new System.Drawing.Size(222, 16);
            this.cbxLLBeamFromPKPMHole.TabIndex = 8;
            this.cbxLLBeamFromPKPMHole.Text = "接力SATWE时开洞形成的梁才能为连梁";
            this.cbxLLBeamFromPKPMHole.UseVisualStyleBackColor = true;
            // 
            // cbxLLBeamNoCross
            // 
            this.cbxLLBeamNoCross.AutoSize = true;
            this.cbxLLBeamNoCross.Location = new System.Drawing.Point(13, 75);
            this.cbxLLBeamNoCross.Name = "cbxLLBeamNoCross";
            this.cbxLLBeamNoCross.Size = new System.Drawing.Size(210, 16);
            this.cbxLLBeamNoCross.TabIndex = 7;
            this.cbxLLBeamNoCross.Text = "连梁上搭接其它的梁,此梁为非连梁";
            this.cbxLLBeamNoCross.UseVisualStyleBackColor = true;
            // 
            // cbxLBeamNoAddHeng
            // 
            this.cbxLBeamNoAddHeng.AutoSize = true;
            this.cbxLBeamNoAddHeng.Location = new System.Drawing.Point(167, 18);
            this.cbxLBeamNoAddHeng.Name = "cbxLBeamNoAddHeng";
            this.cbxLBeamNoAddHeng.Size = new System.Drawing.Size(90, 16);
            this.cbxLBeamNoAddHeng.TabIndex = 4;
            this.cbxLBeamNoAddHeng.Text = "连梁编号加-";
            this.cbxLBeamNoAddHeng.UseVisualStyleBackColor = true;
            // 
            // cbxLBeamTwoSameDirWall
            // 
            this.cbxLBeamTwoSameDirWall.AutoSize = true;
            this.cbxLBeamTwoSameDirWall.Location = new System.Drawing.Point(167, 37);
            this.cbxLBeamTwoSameDirWall.Name = "cbxLBeamTwoSameDirWall";
            this.cbxLBeamTwoSameDirWall.Size = new System.Drawing.Size(156, 16);
            this.cbxLBeamTwoSameDirWall.TabIndex = 5;
            this.cbxLBeamTwoSameDirWall.Text = "连梁两端墙方向都要一致";
            this.cbxLBeamTwoSameDirWall.UseVisualStyleBackColor = true;
            // 
            // cbxWaistInBeamTable
            // 
            this.cbxWaistInBeamTable.AutoSize = true;
            this.cbxWaistInBeamTable.Location = new System.Drawing.Point(167, 56);
            this.cbxWaistInBeamTable.Name = "cbxWaistInBeamTable";
            this.cbxWaistInBeamTable.Size = new System.Drawing.Size(108, 16);
            this.cbxWaistInBeamTable.TabIndex = 6;
            this.cbxWaistInBeamTable.Text = "梁表中显示腰筋";
            this.cbxWaistInBeamTable.UseVisualStyleBackColor = true;
            // 
            // cbxLLWaistSameHorn
            // 
            this.cbxLLWaistSameHorn.AutoSize = true;
            this.cbxLLWaistSameHorn.Location = new System.Drawing.Point(13, 56);
            this.cbxLLWaistSameHorn.Name = "cbxLLWaistSameHorn";
            this.cbxLLWaistSameHorn.Size = new System.Drawing.Size(144, 16);
            this.cbxLLWaistSameHorn.TabIndex = 3;
            this.cbxLLWaistSameHorn.Text = "未注明腰筋同墙水平筋";
            this.cbxLLWaistSameHorn.UseVisualStyleBackColor = true;
            // 
            // cmbLBeamTable
            // 
            this.cmbLBeamTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLBeamTable.FormattingEnabled = true;
            this.cmbLBeamTable.Items.AddRange(new object[] {
            "平法",
            "连梁表"});
            this.cmbLBeamTable.Location = new System.Drawing.Point(58, 14);
            this.cmbLBeamTable.Name = "cmbLBeamTable";
            this.cmbLBeamTable.Size = new System.Drawing.Size(91, 20);
            this.cmbLBeamTable.TabIndex = 1;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(11, 19);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(41, 12);
            this.label34.TabIndex = 0;
            this.label34.Text = "表示法";
            // 
            // cbxLLBeamOnColWall
            // 
            this.cbxLLBeamOnColWall.AutoSize = true;
            this.cbxLLBeamOnColWall.Location = new System.Drawing.Point(13, 37);
            this.cbxLLBeamOnColWall.Name = "cbxLLBeamOnColWall";
            this.cbxLLBeamOnColWall.Size = new System.Drawing.Size(132, 16);
            this.cbxLLBeamOnColWall.TabIndex = 2;
            this.cbxLLBeamOnColWall.Text = "在墙柱钢筋图上显示";
            this.cbxLLBeamOnColWall.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbxDensitayNumDiffLink);
            this.groupBox2.Controls.Add(this.tbxLinkBeamDeltAngle);
            this.groupBox2.Controls.Add(this.label33);
            this.groupBox2.Controls.Add(this.label31);
            this.groupBox2.Controls.Add(this.tbxLinkBeamWallMinLen);
            this.groupBox2.Controls.Add(this.label32);
            this.groupBox2.Location = new System.Drawing.Point(289, 214);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(323, 95);
            this.groupBox2.TabIndex = 45;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "连续梁条件";
            // 
            // cbxDensitayNumDiffLink
            // 
            this.cbxDensitayNumDiffLink.AutoSize = true;
            this.cbxDensitayNumDiffLink.Location = new System.Drawing.Point(13, 71);
            this.cbxDensitayNumDiffLink.Name = "cbxDensitayNumDiffLink";
            this.cbxDensitayNumDiffLink.Size = new System.Drawing.Size(156, 16);
            this.cbxDensitayNumDiffLink.TabIndex = 5;
            this.cbxDensitayNumDiffLink.Text = "箍筋肢数不同的梁可连续";
            this.cbxDensitayNumDiffLink.UseVisualStyleBackColor = true;
            // 
            // tbxLinkBeamDeltAngle
            // 
            this.tbxLinkBeamDeltAngle.Location = new System.Drawing.Point(167, 44);
            this.tbxLinkBeamDeltAngle.Name = "tbxLinkBeamDeltAngle";
            this.tbxLinkBeamDeltAngle.Size = new System.Drawing.Size(74, 21);
            this.tbxLinkBeamDeltAngle.TabIndex = 4;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(11, 48);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(125, 12);
            this.label33.TabIndex = 3;
            this.label33.Text = "连续梁两梁的最大夹角";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(165, 20);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(137, 12);
            this.label31.TabIndex = 2;
            this.label31.Text = "(mm)时两端的梁为连续梁";
            // 
            // tbxLinkBeamWallMinLen
            // 
            this.tbxLinkBeamWallMinLen.Location = new System.Drawing.Point(59, 18);
            this.tbxLinkBeamWallMinLen.Name = "tbxLinkBeamWallMinLen";
            this.tbxLinkBeamWallMinLen.Size = new System.Drawing.Size(74, 21);
            this.tbxLinkBeamWallMinLen.TabIndex = 1;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(11, 22);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(41, 12);
            this.label32.TabIndex = 0;
            this.label32.Text = "墙长≤";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(558, 190);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(53, 12);
            this.label29.TabIndex = 44;
            this.label29.Text = "(mm)贯通";
            // 
            // tbxAbutThroughSteelDist
            // 
            this.tbxAbutThroughSteelDist.Location = new System.Drawing.Point(449, 186);
            this.tbxAbutThroughSteelDist.Name = "tbxAbutThroughSteelDist";
            this.tbxAbutThroughSteelDist.Size = new System.Drawing.Size(102, 21);
            this.tbxAbutThroughSteelDist.TabIndex = 43;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(289, 190);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(149, 12);
            this.label30.TabIndex = 42;
            this.label30.Text = "梁两端支座钢筋端部距离≤";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(462, 163);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(101, 12);
            this.label28.TabIndex = 41;
            this.label28.Text = "(mm)支座钢筋贯通";
            // 
            // tbxAbutThroughBeamLength
            // 
            this.tbxAbutThroughBeamLength.Location = new System.Drawing.Point(348, 159);
            this.tbxAbutThroughBeamLength.Name = "tbxAbutThroughBeamLength";
            this.tbxAbutThroughBeamLength.Size = new System.Drawing.Size(108, 21);
            this.tbxAbutThroughBeamLength.TabIndex = 40;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(289, 163);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(53, 12);
            this.label27.TabIndex = 39;
            this.label27.Text = "梁跨长≤";
            // 
            // tbxBeamEndDensityBefore
            // 
            this.tbxBeamEndDensityBefore.Location = new System.Drawing.Point(464, 111);
            this.tbxBeamEndDensityBefore.Name = "tbxBeamEndDensityBefore";
            this.tbxBeamEndDensityBefore.Size = new System.Drawing.Size(149, 21);
            this.tbxBeamEndDensityBefore.TabIndex = 37;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(289, 116);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(149, 12);
            this.label26.TabIndex = 36;
            this.label26.Text = "梁非标准加密箍筋前加符号";
            // 
            // tbxSecondDensityDiam
            // 
            this.tbxSecondDensityDiam.Location = new System.Drawing.Point(464, 85);
            this.tbxSecondDensityDiam.Name = "tbxSecondDensityDiam";
            this.tbxSecondDensityDiam.Size = new System.Drawing.Size(149, 21);
            this.tbxSecondDensityDiam.TabIndex = 35;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(289, 90);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(89, 12);
            this.label24.TabIndex = 34;
            this.label24.Text = "未注明次梁箍筋";
            // 
            // tbxMajorDensityDiam
            // 
            this.tbxMajorDensityDiam.Location = new System.Drawing.Point(464, 59);
            this.tbxMajorDensityDiam.Name = "tbxMajorDensityDiam";
            this.tbxMajorDensityDiam.Size = new System.Drawing.Size(149, 21);
            this.tbxMajorDensityDiam.TabIndex = 33;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(289, 64);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(101, 12);
            this.label25.TabIndex = 32;
            this.label25.Text = "未注明框架梁箍筋";
            // 
            // tbxGBBeamSpanErr
            // 
            this.tbxGBBeamSpanErr.Location = new System.Drawing.Point(169, 378);
            this.tbxGBBeamSpanErr.Name = "tbxGBBeamSpanErr";
            this.tbxGBBeamSpanErr.Size = new System.Drawing.Size(98, 21);
            this.tbxGBBeamSpanErr.TabIndex = 23;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(12, 383);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(101, 12);
            this.label23.TabIndex = 22;
            this.label23.Text = "归并梁跨误差(mm)";
            // 
            // tbxLittleBeam
            // 
            this.tbxLittleBeam.Location = new System.Drawing.Point(464, 33);
            this.tbxLittleBeam.Name = "tbxLittleBeam";
            this.tbxLittleBeam.Size = new System.Drawing.Size(149, 21);
            this.tbxLittleBeam.TabIndex = 31;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(289, 38);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(155, 12);
            this.label19.TabIndex = 30;
            this.label19.Text = "采用梁表表示的小梁跨度(m)";
            // 
            // tbxBeamNoBefore
            // 
            this.tbxBeamNoBefore.Location = new System.Drawing.Point(464, 7);
            this.tbxBeamNoBefore.Name = "tbxBeamNoBefore";
            this.tbxBeamNoBefore.Size = new System.Drawing.Size(149, 21);
            this.tbxBeamNoBefore.TabIndex = 29;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(289, 12);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(113, 12);
            this.label20.TabIndex = 28;
            this.label20.Text = "梁编号前添加的字串";
            // 
            // tbxMirrorBeamNoAfter
            // 
            this.tbxMirrorBeamNoAfter.Location = new System.Drawing.Point(169, 430);
            this.tbxMirrorBeamNoAfter.Name = "tbxMirrorBeamNoAfter";
            this.tbxMirrorBeamNoAfter.Size = new System.Drawing.Size(98, 21);
            this.tbxMirrorBeamNoAfter.TabIndex = 27;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 435);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(149, 12);
            this.label21.TabIndex = 26;
            this.label21.Text = "镜像归并的梁编号后加符号";
            // 
            // tbxMirrorBeamNo
            // 
            this.tbxMirrorBeamNo.Location = new System.Drawing.Point(169, 404);
            this.tbxMirrorBeamNo.Name = "tbxMirrorBeamNo";
            this.tbxMirrorBeamNo.Size = new System.Drawing.Size(98, 21);
            this.tbxMirrorBeamNo.TabIndex = 25;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(12, 408);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(149, 12);
            this.label22.TabIndex = 24;
            this.label22.Text = "镜像归并的梁编号前加符号";
            // 
            // cbxXBLNoFrom1
            // 
            this.cbxXBLNoFrom1.AutoSize = true;
            this.cbxXBLNoFrom1.Location = new System.Drawing.Point(12, 306);
            this.cbxXBLNoFrom1.Name = "cbxXBLNoFrom1";
            this.cbxXBLNoFrom1.Size = new System.Drawing.Size(126, 16);
            this.cbxXBLNoFrom1.TabIndex = 21;
            this.cbxXBLNoFrom1.Text = "悬臂梁从1开始编号";
            this.cbxXBLNoFrom1.UseVisualStyleBackColor = true;
            // 
            // cmbLinkWallBeamJudge
            // 
            this.cmbLinkWallBeamJudge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinkWallBeamJudge.FormattingEnabled = true;
            this.cmbLinkWallBeamJudge.Items.AddRange(new object[] {
            "一端垂直墙的梁为框架梁",
            "一端或两端垂直墙的梁为次梁",
            "一端与墙方向垂直的梁为次梁",
            "一端与墙方向一致另一端搭梁的梁为次梁",
            "一端与墙方向一致的梁为次梁"});
            this.cmbLinkWallBeamJudge.Location = new System.Drawing.Point(12, 348);
            this.cmbLinkWallBeamJudge.Name = "cmbLinkWallBeamJudge";
            this.cmbLinkWallBeamJudge.Size = new System.Drawing.Size(255, 20);
            this.cmbLinkWallBeamJudge.TabIndex = 20;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 329);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(209, 12);
            this.label18.TabIndex = 19;
            this.label18.Text = "与墙搭接的梁为框架梁或次梁的判据：";
            // 
            // cbxNoMarkWaist
            // 
            this.cbxNoMarkWaist.AutoSize = true;
            this.cbxNoMarkWaist.Location = new System.Drawing.Point(12, 249);
            this.cbxNoMarkWaist.Name = "cbxNoMarkWaist";
            this.cbxNoMarkWaist.Size = new System.Drawing.Size(168, 16);
            this.cbxNoMarkWaist.TabIndex = 14;
            this.cbxNoMarkWaist.Text = "构造腰筋统一说明不需标注";
            this.cbxNoMarkWaist.UseVisualStyleBackColor = true;
            // 
            // cbxBeamNoAddHeng
            // 
            this.cbxBeamNoAddHeng.AutoSize = true;
            this.cbxBeamNoAddHeng.Location = new System.Drawing.Point(12, 268);
            this.cbxBeamNoAddHeng.Name = "cbxBeamNoAddHeng";
            this.cbxBeamNoAddHeng.Size = new System.Drawing.Size(78, 16);
            this.cbxBeamNoAddHeng.TabIndex = 15;
            this.cbxBeamNoAddHeng.Text = "梁编号加-";
            this.cbxBeamNoAddHeng.UseVisualStyleBackColor = true;
            // 
            // cbxBeamNoAddxy
            // 
            this.cbxBeamNoAddxy.AutoSize = true;
            this.cbxBeamNoAddxy.Location = new System.Drawing.Point(92, 268);
            this.cbxBeamNoAddxy.Name = "cbxBeamNoAddxy";
            this.cbxBeamNoAddxy.Size = new System.Drawing.Size(84, 16);
            this.cbxBeamNoAddxy.TabIndex = 16;
            this.cbxBeamNoAddxy.Text = "梁编号加xy";
            this.cbxBeamNoAddxy.UseVisualStyleBackColor = true;
            // 
            // cbxBeamNoAddLayerNo
            // 
            this.cbxBeamNoAddLayerNo.AutoSize = true;
            this.cbxBeamNoAddLayerNo.Location = new System.Drawing.Point(179, 268);
            this.cbxBeamNoAddLayerNo.Name = "cbxBeamNoAddLayerNo";
            this.cbxBeamNoAddLayerNo.Size = new System.Drawing.Size(96, 16);
            this.cbxBeamNoAddLayerNo.TabIndex = 17;
            this.cbxBeamNoAddLayerNo.Text = "梁编号加层号";
            this.cbxBeamNoAddLayerNo.UseVisualStyleBackColor = true;
            // 
            // cbxNoShowJLSteel
            // 
            this.cbxNoShowJLSteel.AutoSize = true;
            this.cbxNoShowJLSteel.Location = new System.Drawing.Point(12, 230);
            this.cbxNoShowJLSteel.Name = "cbxNoShowJLSteel";
            this.cbxNoShowJLSteel.Size = new System.Drawing.Size(108, 16);
            this.cbxNoShowJLSteel.TabIndex = 13;
            this.cbxNoShowJLSteel.Text = "统一说明架立筋";
            this.cbxNoShowJLSteel.UseVisualStyleBackColor = true;
            // 
            // cmbBeamNoLineDot
            // 
            this.cmbBeamNoLineDot.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBeamNoLineDot.FormattingEnabled = true;
            this.cmbBeamNoLineDot.Items.AddRange(new object[] {
            "拐弯带圆点",
            "全带圆点",
            "不带圆点"});
            this.cmbBeamNoLineDot.Location = new System.Drawing.Point(93, 183);
            this.cmbBeamNoLineDot.Name = "cmbBeamNoLineDot";
            this.cmbBeamNoLineDot.Size = new System.Drawing.Size(111, 20);
            this.cmbBeamNoLineDot.TabIndex = 10;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 188);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(53, 12);
            this.label17.TabIndex = 9;
            this.label17.Text = "梁号引线";
            // 
            // cmbBeamNoLineFromBeamEdge
            // 
            this.cmbBeamNoLineFromBeamEdge.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBeamNoLineFromBeamEdge.FormattingEnabled = true;
            this.cmbBeamNoLineFromBeamEdge.Items.AddRange(new object[] {
            "从梁中引出",
            "从梁边引出",
            "从梁底引出"});
            this.cmbBeamNoLineFromBeamEdge.Location = new System.Drawing.Point(93, 206);
            this.cmbBeamNoLineFromBeamEdge.Name = "cmbBeamNoLineFromBeamEdge";
            this.cmbBeamNoLineFromBeamEdge.Size = new System.Drawing.Size(111, 20);
            this.cmbBeamNoLineFromBeamEdge.TabIndex = 12;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 210);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(77, 12);
            this.label16.TabIndex = 11;
            this.label16.Text = "梁号引线位置";
            // 
            // cbxAllBeamNoHasLine
            // 
            this.cbxAllBeamNoHasLine.AutoSize = true;
            this.cbxAllBeamNoHasLine.Location = new System.Drawing.Point(12, 164);
            this.cbxAllBeamNoHasLine.Name = "cbxAllBeamNoHasLine";
            this.cbxAllBeamNoHasLine.Size = new System.Drawing.Size(144, 16);
            this.cbxAllBeamNoHasLine.TabIndex = 8;
            this.cbxAllBeamNoHasLine.Text = "归并了的梁梁号加引线";
            this.cbxAllBeamNoHasLine.UseVisualStyleBackColor = true;
            // 
            // cbxBottomCut
            // 
            this.cbxBottomCut.AutoSize = true;
            this.cbxBottomCut.Location = new System.Drawing.Point(12, 145);
            this.cbxBottomCut.Name = "cbxBottomCut";
            this.cbxBottomCut.Size = new System.Drawing.Size(240, 16);
            this.cbxBottomCut.TabIndex = 7;
            this.cbxBottomCut.Text = "梁底筋不全部伸入支座(1/10净长处断开)";
            this.cbxBottomCut.UseVisualStyleBackColor = true;
            // 
            // cbxMJSameBeamNoShow
            // 
            this.cbxMJSameBeamNoShow.AutoSize = true;
            this.cbxMJSameBeamNoShow.Location = new System.Drawing.Point(12, 126);
            this.cbxMJSameBeamNoShow.Name = "cbxMJSameBeamNoShow";
            this.cbxMJSameBeamNoShow.Size = new System.Drawing.Size(192, 16);
            this.cbxMJSameBeamNoShow.TabIndex = 6;
            this.cbxMJSameBeamNoShow.Text = "密箍直径与梁箍筋相同时不显示";
            this.cbxMJSameBeamNoShow.UseVisualStyleBackColor = true;
            // 
            // cbxNoShowConSameBeamSteel
            // 
            this.cbxNoShowConSameBeamSteel.AutoSize = true;
            this.cbxNoShowConSameBeamSteel.Location = new System.Drawing.Point(12, 69);
            this.cbxNoShowConSameBeamSteel.Name = "cbxNoShowConSameBeamSteel";
            this.cbxNoShowConSameBeamSteel.Size = new System.Drawing.Size(216, 16);
            this.cbxNoShowConSameBeamSteel.TabIndex = 4;
            this.cbxNoShowConSameBeamSteel.Text = "梁底筋各跨相同时只在集中标注显示";
            this.cbxNoShowConSameBeamSteel.UseVisualStyleBackColor = true;
            // 
            // cbxNoShowConSameAbutBeamSteel
            // 
            this.cbxNoShowConSameAbutBeamSteel.AutoSize = true;
            this.cbxNoShowConSameAbutBeamSteel.Location = new System.Drawing.Point(12, 88);
            this.cbxNoShowConSameAbutBeamSteel.Name = "cbxNoShowConSameAbutBeamSteel";
            this.cbxNoShowConSameAbutBeamSteel.Size = new System.Drawing.Size(192, 16);
            this.cbxNoShowConSameAbutBeamSteel.TabIndex = 5;
            this.cbxNoShowConSameAbutBeamSteel.Text = "与贯通筋相同的支座钢筋不显示";
            this.cbxNoShowConSameAbutBeamSteel.UseVisualStyleBackColor = true;
            // 
            // cbxBeamMajorOrSecond
            // 
            this.cbxBeamMajorOrSecond.AutoSize = true;
            this.cbxBeamMajorOrSecond.Location = new System.Drawing.Point(12, 50);
            this.cbxBeamMajorOrSecond.Name = "cbxBeamMajorOrSecond";
            this.cbxBeamMajorOrSecond.Size = new System.Drawing.Size(192, 16);
            this.cbxBeamMajorOrSecond.TabIndex = 3;
            this.cbxBeamMajorOrSecond.Text = "框架梁和次梁分别调整字符重叠";
            this.cbxBeamMajorOrSecond.UseVisualStyleBackColor = true;
            // 
            // cbxBeamXYOverlap
            // 
            this.cbxBeamXYOverlap.AutoSize = true;
            this.cbxBeamXYOverlap.Location = new System.Drawing.Point(12, 31);
            this.cbxBeamXYOverlap.Name = "cbxBeamXYOverlap";
            this.cbxBeamXYOverlap.Size = new System.Drawing.Size(168, 16);
            this.cbxBeamXYOverlap.TabIndex = 2;
            this.cbxBeamXYOverlap.Text = "梁X和Y向分别调整字符重叠";
            this.cbxBeamXYOverlap.UseVisualStyleBackColor = true;
            // 
            // cbxBottomEveryLine
            // 
            this.cbxBottomEveryLine.AutoSize = true;
            this.cbxBottomEveryLine.Location = new System.Drawing.Point(12, 12);
            this.cbxBottomEveryLine.Name = "cbxBottomEveryLine";
            this.cbxBottomEveryLine.Size = new System.Drawing.Size(252, 16);
            this.cbxBottomEveryLine.TabIndex = 1;
            this.cbxBottomEveryLine.Text = "梁底筋、腰筋、截面、标高、箍筋分行显示";
            this.cbxBottomEveryLine.UseVisualStyleBackColor = true;
            // 
            // tabPageColWall
            // 
            this.tabPageColWall.Controls.Add(this.label43);
            this.tabPageColWall.Controls.Add(this.label42);
            this.tabPageColWall.Controls.Add(this.cbxShowRestSteelInAColTable);
            this.tabPageColWall.Controls.Add(this.cbxAColNoFromSimple);
            this.tabPageColWall.Controls.Add(this.tbxMaxAColNum);
            this.tabPageColWall.Controls.Add(this.label41);
            this.tabPageColWall.Controls.Add(this.tbxCJRatio);
            this.tabPageColWall.Controls.Add(this.label40);
            this.tabPageColWall.Controls.Add(this.tbxAColPorportions);
            this.tabPageColWall.Controls.Add(this.label39);
            this.tabPageColWall.Controls.Add(this.cbxNonShadow);
            this.tabPageColWall.Controls.Add(this.cbxNoShowDiscut);
            this.tabPageColWall.Controls.Add(this.cbxBoundSameDensity);
            this.tabPageColWall.Controls.Add(this.cbxAColTableShadowHasLc);
            this.tabPageColWall.Controls.Add(this.cbxAColTableDrawSteelStr);
            this.tabPageColWall.Controls.Add(this.cbxColSteelInACol);
            this.tabPageColWall.Controls.Add(this.cbxAColTableDrawLc);
            this.tabPageColWall.Controls.Add(this.cbxCJSingleLine);
            this.tabPageColWall.Controls.Add(this.cbxSPullSteel);
            this.tabPageColWall.Controls.Add(this.cbx135Hook);
            this.tabPageColWall.Controls.Add(this.cbxGZAColFHDensity);
            this.tabPageColWall.Controls.Add(this.cbxAColFHDensity);
            this.tabPageColWall.Controls.Add(this.cbxCornerSteelDisColor);
            this.tabPageColWall.Controls.Add(this.cbxHollowAColCornerSteel);
            this.tabPageColWall.Controls.Add(this.cbxShadowColWall);
            this.tabPageColWall.Controls.Add(this.cbxProofFill);
            this.tabPageColWall.Controls.Add(this.cbxUpDownAColNo);
            this.tabPageColWall.Controls.Add(this.cbxAColNoFor11G101);
            this.tabPageColWall.Controls.Add(this.cbxBranchNoAddHeng);
            this.tabPageColWall.Controls.Add(this.cbxAColNoAddHeng);
            this.tabPageColWall.Controls.Add(this.cbxBranchNoParallel);
            this.tabPageColWall.Controls.Add(this.cbxBranchNoNoLine);
            this.tabPageColWall.Controls.Add(this.cbxAColNoNoLine);
            this.tabPageColWall.Controls.Add(this.cbxNoMarkBranchNoIsQ1);
            this.tabPageColWall.Controls.Add(this.cbxNoDrawBranchSize);
            this.tabPageColWall.Controls.Add(this.cbxMarkLcLength);
            this.tabPageColWall.Controls.Add(this.cbxNoMarkSymOnWallSteel);
            this.tabPageColWall.Controls.Add(this.cbxWallMarkSym);
            this.tabPageColWall.Controls.Add(this.cbxMarkAColSize);
            this.tabPageColWall.Controls.Add(this.groupBox4);
            this.tabPageColWall.Controls.Add(this.cbxWallSectMark);
            this.tabPageColWall.Controls.Add(this.cbxBranchSectMark);
            this.tabPageColWall.Location = new System.Drawing.Point(4, 22);
            this.tabPageColWall.Name = "tabPageColWall";
            this.tabPageColWall.Size = new System.Drawing.Size(622, 472);
            this.tabPageColWall.TabIndex = 3;
            this.tabPageColWall.Text = "墙柱";
            this.tabPageColWall.UseVisualStyleBackColor = true;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(445, 341);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(23, 12);
            this.label43.TabIndex = 39;
            this.label43.Text = "1：";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(445, 315);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(23, 12);
            this.label42.TabIndex = 36;
            this.label42.Text = "1：";
            // 
            // cbxShowRestSteelInAColTable
            // 
            this.cbxShowRestSteelInAColTable.AutoSize = true;
            this.cbxShowRestSteelInAColTable.Location = new System.Drawing.Point(312, 286);
            this.cbxShowRestSteelInAColTable.Name = "cbxShowRestSteelInAColTable";
            this.cbxShowRestSteelInAColTable.Size = new System.Drawing.Size(264, 16);
            this.cbxShowRestSteelInAColTable.TabIndex = 34;
            this.cbxShowRestSteelInAColTable.Text = "暗柱有单独标注纵筋时纵筋字串显示剩下纵筋";
            this.cbxShowRestSteelInAColTable.UseVisualStyleBackColor = true;
            // 
            // cbxAColNoFromSimple
            // 
            this.cbxAColNoFromSimple.AutoSize = true;
            this.cbxAColNoFromSimple.Location = new System.Drawing.Point(312, 267);
            this.cbxAColNoFromSimple.Name = "cbxAColNoFromSimple";
            this.cbxAColNoFromSimple.Size = new System.Drawing.Size(120, 16);
            this.cbxAColNoFromSimple.TabIndex = 33;
            this.cbxAColNoFromSimple.Text = "暗柱编号从简到繁";
            this.cbxAColNoFromSimple.UseVisualStyleBackColor = true;
            // 
            // tbxMaxAColNum
            // 
            this.tbxMaxAColNum.Location = new System.Drawing.Point(468, 362);
            this.tbxMaxAColNum.Name = "tbxMaxAColNum";
            this.tbxMaxAColNum.Size = new System.Drawing.Size(108, 21);
            this.tbxMaxAColNum.TabIndex = 42;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(312, 367);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(113, 12);
            this.label41.TabIndex = 41;
            this.label41.Text = "暗柱表每行暗柱个数";
            // 
            // tbxCJRatio
            // 
            this.tbxCJRatio.Location = new System.Drawing.Point(468, 336);
            this.tbxCJRatio.Name = "tbxCJRatio";
            this.tbxCJRatio.Size = new System.Drawing.Size(108, 21);
            this.tbxCJRatio.TabIndex = 40;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(312, 341);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(89, 12);
            this.label40.TabIndex = 38;
            this.label40.Text = "抽筋图缩小比例";
            // 
            // tbxAColPorportions
            // 
            this.tbxAColPorportions.Location = new System.Drawing.Point(468, 310);
            this.tbxAColPorportions.Name = "tbxAColPorportions";
            this.tbxAColPorportions.Size = new System.Drawing.Size(108, 21);
            this.tbxAColPorportions.TabIndex = 37;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(312, 315);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(89, 12);
            this.label39.TabIndex = 35;
            this.label39.Text = "暗柱常用比例尺";
            // 
            // cbxNonShadow
            // 
            this.cbxNonShadow.AutoSize = true;
            this.cbxNonShadow.Location = new System.Drawing.Point(312, 248);
            this.cbxNonShadow.Name = "cbxNonShadow";
            this.cbxNonShadow.Size = new System.Drawing.Size(108, 16);
            this.cbxNonShadow.TabIndex = 32;
            this.cbxNonShadow.Text = "非阴影区加斜线";
            this.cbxNonShadow.UseVisualStyleBackColor = true;
            // 
            // cbxNoShowDiscut
            // 
            this.cbxNoShowDiscut.AutoSize = true;
            this.cbxNoShowDiscut.Location = new System.Drawing.Point(312, 229);
            this.cbxNoShowDiscut.Name = "cbxNoShowDiscut";
            this.cbxNoShowDiscut.Size = new System.Drawing.Size(144, 16);
            this.cbxNoShowDiscut.TabIndex = 31;
            this.cbxNoShowDiscut.Text = "暗柱大样不显示剖断线";
            this.cbxNoShowDiscut.UseVisualStyleBackColor = true;
            // 
            // cbxBoundSameDensity
            // 
            this.cbxBoundSameDensity.AutoSize = true;
            this.cbxBoundSameDensity.Location = new System.Drawing.Point(312, 210);
            this.cbxBoundSameDensity.Name = "cbxBoundSameDensity";
            this.cbxBoundSameDensity.Size = new System.Drawing.Size(180, 16);
            this.cbxBoundSameDensity.TabIndex = 30;
            this.cbxBoundSameDensity.Text = "剖断处的暗柱边线与箍筋重叠";
            this.cbxBoundSameDensity.UseVisualStyleBackColor = true;
            // 
            // cbxAColTableShadowHasLc
            // 
            this.cbxAColTableShadowHasLc.AutoSize = true;
            this.cbxAColTableShadowHasLc.Location = new System.Drawing.Point(312, 191);
            this.cbxAColTableShadowHasLc.Name = "cbxAColTableShadowHasLc";
            this.cbxAColTableShadowHasLc.Size = new System.Drawing.Size(168, 16);
            this.cbxAColTableShadowHasLc.TabIndex = 29;
            this.cbxAColTableShadowHasLc.Text = "暗柱表只填充有Lc的阴影区";
            this.cbxAColTableShadowHasLc.UseVisualStyleBackColor = true;
            // 
            // cbxAColTableDrawSteelStr
            // 
            this.cbxAColTableDrawSteelStr.AutoSize = true;
            this.cbxAColTableDrawSteelStr.Location = new System.Drawing.Point(312, 172);
            this.cbxAColTableDrawSteelStr.Name = "cbxAColTableDrawSteelStr";
            this.cbxAColTableDrawSteelStr.Size = new System.Drawing.Size(156, 16);
            this.cbxAColTableDrawSteelStr.TabIndex = 28;
            this.cbxAColTableDrawSteelStr.Text = "暗柱表大样显示钢筋字串";
            this.cbxAColTableDrawSteelStr.UseVisualStyleBackColor = true;
            // 
            // cbxColSteelInACol
            // 
            this.cbxColSteelInACol.AutoSize = true;
            this.cbxColSteelInACol.Location = new System.Drawing.Point(487, 61);
            this.cbxColSteelInACol.Name = "cbxColSteelInACol";
            this.cbxColSteelInACol.Size = new System.Drawing.Size(120, 16);
            this.cbxColSteelInACol.TabIndex = 27;
            this.cbxColSteelInACol.Text = "端柱纵筋单独显示";
            this.cbxColSteelInACol.UseVisualStyleBackColor = true;
            this.cbxColSteelInACol.Visible = false;
            // 
            // cbxAColTableDrawLc
            // 
            this.cbxAColTableDrawLc.AutoSize = true;
            this.cbxAColTableDrawLc.Location = new System.Drawing.Point(312, 153);
            this.cbxAColTableDrawLc.Name = "cbxAColTableDrawLc";
            this.cbxAColTableDrawLc.Size = new System.Drawing.Size(96, 16);
            this.cbxAColTableDrawLc.TabIndex = 26;
            this.cbxAColTableDrawLc.Text = "暗柱表绘制Lc";
            this.cbxAColTableDrawLc.UseVisualStyleBackColor = true;
            // 
            // cbxCJSingleLine
            // 
            this.cbxCJSingleLine.AutoSize = true;
            this.cbxCJSingleLine.Location = new System.Drawing.Point(312, 134);
            this.cbxCJSingleLine.Name = "cbxCJSingleLine";
            this.cbxCJSingleLine.Size = new System.Drawing.Size(108, 16);
            this.cbxCJSingleLine.TabIndex = 25;
            this.cbxCJSingleLine.Text = "抽筋图单线绘制";
            this.cbxCJSingleLine.UseVisualStyleBackColor = true;
            // 
            // cbxSPullSteel
            // 
            this.cbxSPullSteel.AutoSize = true;
            this.cbxSPullSteel.Location = new System.Drawing.Point(312, 115);
            this.cbxSPullSteel.Name = "cbxSPullSteel";
            this.cbxSPullSteel.Size = new System.Drawing.Size(90, 16);
            this.cbxSPullSteel.TabIndex = 24;
            this.cbxSPullSteel.Text = "拉筋采用S筋";
            this.cbxSPullSteel.UseVisualStyleBackColor = true;
            // 
            // cbx135Hook
            // 
            this.cbx135Hook.AutoSize = true;
            this.cbx135Hook.Location = new System.Drawing.Point(312, 96);
            this.cbx135Hook.Name = "cbx135Hook";
            this.cbx135Hook.Size = new System.Drawing.Size(126, 16);
            this.cbx135Hook.TabIndex = 23;
            this.cbx135Hook.Text = "拉筋采用135度弯钩";
            this.cbx135Hook.UseVisualStyleBackColor = true;
            // 
            // cbxGZAColFHDensity
            // 
            this.cbxGZAColFHDensity.AutoSize = true;
            this.cbxGZAColFHDensity.Location = new System.Drawing.Point(312, 77);
            this.cbxGZAColFHDensity.Name = "cbxGZAColFHDensity";
            this.cbxGZAColFHDensity.Size = new System.Drawing.Size(156, 16);
            this.cbxGZAColFHDensity.TabIndex = 22;
            this.cbxGZAColFHDensity.Text = "构造边缘构件采用复合箍";
            this.cbxGZAColFHDensity.UseVisualStyleBackColor = true;
            // 
            // cbxAColFHDensity
            // 
            this.cbxAColFHDensity.AutoSize = true;
            this.cbxAColFHDensity.Location = new System.Drawing.Point(312, 58);
            this.cbxAColFHDensity.Name = "cbxAColFHDensity";
            this.cbxAColFHDensity.Size = new System.Drawing.Size(156, 16);
            this.cbxAColFHDensity.TabIndex = 21;
            this.cbxAColFHDensity.Text = "约束边缘构件采用复合箍";
            this.cbxAColFHDensity.UseVisualStyleBackColor = true;
            // 
            // cbxCornerSteelDisColor
            // 
            this.cbxCornerSteelDisColor.AutoSize = true;
            this.cbxCornerSteelDisColor.Location = new System.Drawing.Point(312, 39);
            this.cbxCornerSteelDisColor.Name = "cbxCornerSteelDisColor";
            this.cbxCornerSteelDisColor.Size = new System.Drawing.Size(132, 16);
            this.cbxCornerSteelDisColor.TabIndex = 20;
            this.cbxCornerSteelDisColor.Text = "不同颜色显示加强筋";
            this.cbxCornerSteelDisColor.UseVisualStyleBackColor = true;
            // 
            // cbxHollowAColCornerSteel
            // 
            this.cbxHollowAColCornerSteel.AutoSize = true;
            this.cbxHollowAColCornerSteel.Location = new System.Drawing.Point(312, 20);
            this.cbxHollowAColCornerSteel.Name = "cbxHollowAColCornerSteel";
            this.cbxHollowAColCornerSteel.Size = new System.Drawing.Size(132, 16);
            this.cbxHollowAColCornerSteel.TabIndex = 19;
            this.cbxHollowAColCornerSteel.Text = "空心显示暗柱加强筋";
            this.cbxHollowAColCornerSteel.UseVisualStyleBackColor = true;
            // 
            // cbxShadowColWall
            // 
            this.cbxShadowColWall.AutoSize = true;
            this.cbxShadowColWall.Location = new System.Drawing.Point(511, 20);
            this.cbxShadowColWall.Name = "cbxShadowColWall";
            this.cbxShadowColWall.Size = new System.Drawing.Size(108, 16);
            this.cbxShadowColWall.TabIndex = 17;
            this.cbxShadowColWall.Text = "非屋面墙柱填充";
            this.cbxShadowColWall.UseVisualStyleBackColor = true;
            this.cbxShadowColWall.Visible = false;
            // 
            // cbxProofFill
            // 
            this.cbxProofFill.AutoSize = true;
            this.cbxProofFill.Location = new System.Drawing.Point(511, 39);
            this.cbxProofFill.Name = "cbxProofFill";
            this.cbxProofFill.Size = new System.Drawing.Size(96, 16);
            this.cbxProofFill.TabIndex = 18;
            this.cbxProofFill.Text = "天面墙柱填充";
            this.cbxProofFill.UseVisualStyleBackColor = true;
            this.cbxProofFill.Visible = false;
            // 
            // cbxUpDownAColNo
            // 
            this.cbxUpDownAColNo.AutoSize = true;
            this.cbxUpDownAColNo.Location = new System.Drawing.Point(12, 447);
            this.cbxUpDownAColNo.Name = "cbxUpDownAColNo";
            this.cbxUpDownAColNo.Size = new System.Drawing.Size(120, 16);
            this.cbxUpDownAColNo.TabIndex = 16;
            this.cbxUpDownAColNo.Text = "上下对齐暗柱编号";
            this.cbxUpDownAColNo.UseVisualStyleBackColor = true;
            // 
            // cbxAColNoFor11G101
            // 
            this.cbxAColNoFor11G101.AutoSize = true;
            this.cbxAColNoFor11G101.Location = new System.Drawing.Point(12, 428);
            this.cbxAColNoFor11G101.Name = "cbxAColNoFor11G101";
            this.cbxAColNoFor11G101.Size = new System.Drawing.Size(120, 16);
            this.cbxAColNoFor11G101.TabIndex = 15;
            this.cbxAColNoFor11G101.Text = "暗柱按16G101编号";
            this.cbxAColNoFor11G101.UseVisualStyleBackColor = true;
            // 
            // cbxBranchNoAddHeng
            // 
            this.cbxBranchNoAddHeng.AutoSize = true;
            this.cbxBranchNoAddHeng.Location = new System.Drawing.Point(12, 409);
            this.cbxBranchNoAddHeng.Name = "cbxBranchNoAddHeng";
            this.cbxBranchNoAddHeng.Size = new System.Drawing.Size(90, 16);
            this.cbxBranchNoAddHeng.TabIndex = 14;
            this.cbxBranchNoAddHeng.Text = "墙身编号加-";
            this.cbxBranchNoAddHeng.UseVisualStyleBackColor = true;
            // 
            // cbxAColNoAddHeng
            // 
            this.cbxAColNoAddHeng.AutoSize = true;
            this.cbxAColNoAddHeng.Location = new System.Drawing.Point(12, 390);
            this.cbxAColNoAddHeng.Name = "cbxAColNoAddHeng";
            this.cbxAColNoAddHeng.Size = new System.Drawing.Size(90, 16);
            this.cbxAColNoAddHeng.TabIndex = 13;
            this.cbxAColNoAddHeng.Text = "暗柱编号加-";
            this.cbxAColNoAddHeng.UseVisualStyleBackColor = true;
            // 
            // cbxBranchNoParallel
            // 
            this.cbxBranchNoParallel.AutoSize = true;
            this.cbxBranchNoParallel.Location = new System.Drawing.Point(12, 371);
            this.cbxBranchNoParallel.Name = "cbxBranchNoParallel";
            this.cbxBranchNoParallel.Size = new System.Drawing.Size(108, 16);
            this.cbxBranchNoParallel.TabIndex = 12;
            this.cbxBranchNoParallel.Text = "墙身号平行墙身";
            this.cbxBranchNoParallel.UseVisualStyleBackColor = true;
            // 
            // cbxBranchNoNoLine
            // 
            this.cbxBranchNoNoLine.AutoSize = true;
            this.cbxBranchNoNoLine.Location = new System.Drawing.Point(12, 352);
            this.cbxBranchNoNoLine.Name = "cbxBranchNoNoLine";
            this.cbxBranchNoNoLine.Size = new System.Drawing.Size(120, 16);
            this.cbxBranchNoNoLine.TabIndex = 10;
            this.cbxBranchNoNoLine.Text = "墙身编号不带引线";
            this.cbxBranchNoNoLine.UseVisualStyleBackColor = true;
            // 
            // cbxAColNoNoLine
            // 
            this.cbxAColNoNoLine.AutoSize = true;
            this.cbxAColNoNoLine.Location = new System.Drawing.Point(12, 333);
            this.cbxAColNoNoLine.Name = "cbxAColNoNoLine";
            this.cbxAColNoNoLine.Size = new System.Drawing.Size(120, 16);
            this.cbxAColNoNoLine.TabIndex = 9;
            this.cbxAColNoNoLine.Text = "暗柱编号不带引线";
            this.cbxAColNoNoLine.UseVisualStyleBackColor = true;
            // 
            // cbxNoMarkBranchNoIsQ1
            // 
            this.cbxNoMarkBranchNoIsQ1.AutoSize = true;
            this.cbxNoMarkBranchNoIsQ1.Location = new System.Drawing.Point(12, 314);
            this.cbxNoMarkBranchNoIsQ1.Name = "cbxNoMarkBranchNoIsQ1";
            this.cbxNoMarkBranchNoIsQ1.Size = new System.Drawing.Size(144, 16);
            this.cbxNoMarkBranchNoIsQ1.TabIndex = 8;
            this.cbxNoMarkBranchNoIsQ1.Text = "未注明的墙身编号为Q1";
            this.cbxNoMarkBranchNoIsQ1.UseVisualStyleBackColor = true;
            // 
            // cbxNoDrawBranchSize
            // 
            this.cbxNoDrawBranchSize.AutoSize = true;
            this.cbxNoDrawBranchSize.Location = new System.Drawing.Point(12, 295);
            this.cbxNoDrawBranchSize.Name = "cbxNoDrawBranchSize";
            this.cbxNoDrawBranchSize.Size = new System.Drawing.Size(108, 16);
            this.cbxNoDrawBranchSize.TabIndex = 7;
            this.cbxNoDrawBranchSize.Text = "不标注墙身尺寸";
            this.cbxNoDrawBranchSize.UseVisualStyleBackColor = true;
            // 
            // cbxMarkLcLength
            // 
            this.cbxMarkLcLength.AutoSize = true;
            this.cbxMarkLcLength.Location = new System.Drawing.Point(12, 276);
            this.cbxMarkLcLength.Name = "cbxMarkLcLength";
            this.cbxMarkLcLength.Size = new System.Drawing.Size(108, 16);
            this.cbxMarkLcLength.TabIndex = 6;
            this.cbxMarkLcLength.Text = "单独标注Lc长度";
            this.cbxMarkLcLength.UseVisualStyleBackColor = true;
            // 
            // cbxNoMarkSymOnWallSteel
            // 
            this.cbxNoMarkSymOnWallSteel.AutoSize = true;
            this.cbxNoMarkSymOnWallSteel.Location = new System.Drawing.Point(12, 257);
            this.cbxNoMarkSymOnWallSteel.Name = "cbxNoMarkSymOnWallSteel";
            this.cbxNoMarkSymOnWallSteel.Size = new System.Drawing.Size(216, 16);
            this.cbxNoMarkSymOnWallSteel.TabIndex = 5;
            this.cbxNoMarkSymOnWallSteel.Text = "墙钢筋平面图上墙无偏心时不用标注";
            this.cbxNoMarkSymOnWallSteel.UseVisualStyleBackColor = true;
            // 
            // cbxWallMarkSym
            // 
            this.cbxWallMarkSym.AutoSize = true;
            this.cbxWallMarkSym.Location = new System.Drawing.Point(12, 238);
            this.cbxWallMarkSym.Name = "cbxWallMarkSym";
            this.cbxWallMarkSym.Size = new System.Drawing.Size(180, 16);
            this.cbxWallMarkSym.TabIndex = 4;
            this.cbxWallMarkSym.Text = "墙无偏心时分开标注墙厚尺寸";
            this.cbxWallMarkSym.UseVisualStyleBackColor = true;
            // 
            // cbxMarkAColSize
            // 
            this.cbxMarkAColSize.AutoSize = true;
            this.cbxMarkAColSize.Location = new System.Drawing.Point(12, 219);
            this.cbxMarkAColSize.Name = "cbxMarkAColSize";
            this.cbxMarkAColSize.Size = new System.Drawing.Size(228, 16);
            this.cbxMarkAColSize.TabIndex = 3;
            this.cbxMarkAColSize.Text = "墙钢筋平面图上标注墙暗柱阴影区尺寸";
            this.cbxMarkAColSize.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label38);
            this.groupBox4.Controls.Add(this.tbxColumnPorportion);
            this.groupBox4.Controls.Add(this.label37);
            this.groupBox4.Controls.Add(this.cmbColGBInTheLayer);
            this.groupBox4.Controls.Add(this.label36);
            this.groupBox4.Controls.Add(this.cbxColNoAddHeng);
            this.groupBox4.Controls.Add(this.cbxColShowInAColTable);
            this.groupBox4.Controls.Add(this.cbxColNoLineFromCorner);
            this.groupBox4.Controls.Add(this.cmbColTable);
            this.groupBox4.Controls.Add(this.label35);
            this.groupBox4.Controls.Add(this.cbxAllColumnNoHasLine);
            this.groupBox4.Location = new System.Drawing.Point(12, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(266, 169);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "柱";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(128, 68);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(23, 12);
            this.label38.TabIndex = 5;
            this.label38.Text = "1：";
            // 
            // tbxColumnPorportion
            // 
            this.tbxColumnPorportion.Location = new System.Drawing.Point(151, 63);
            this.tbxColumnPorportion.Name = "tbxColumnPorportion";
            this.tbxColumnPorportion.Size = new System.Drawing.Size(108, 21);
            this.tbxColumnPorportion.TabIndex = 6;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(9, 68);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(101, 12);
            this.label37.TabIndex = 4;
            this.label37.Text = "柱原位大样比例尺";
            // 
            // cmbColGBInTheLayer
            // 
            this.cmbColGBInTheLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColGBInTheLayer.FormattingEnabled = true;
            this.cmbColGBInTheLayer.Items.AddRange(new object[] {
            "按全楼归并",
            "按本层归并"});
            this.cmbColGBInTheLayer.Location = new System.Drawing.Point(151, 38);
            this.cmbColGBInTheLayer.Name = "cmbColGBInTheLayer";
            this.cmbColGBInTheLayer.Size = new System.Drawing.Size(108, 20);
            this.cmbColGBInTheLayer.TabIndex = 3;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(9, 41);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(65, 12);
            this.label36.TabIndex = 2;
            this.label36.Text = "柱归并方法";
            // 
            // cbxColNoAddHeng
            // 
            this.cbxColNoAddHeng.AutoSize = true;
            this.cbxColNoAddHeng.Location = new System.Drawing.Point(11, 90);
            this.cbxColNoAddHeng.Name = "cbxColNoAddHeng";
            this.cbxColNoAddHeng.Size = new System.Drawing.Size(78, 16);
            this.cbxColNoAddHeng.TabIndex = 8;
            this.cbxColNoAddHeng.Text = "柱编号加-";
            this.cbxColNoAddHeng.UseVisualStyleBackColor = true;
            // 
            // cbxColShowInAColTable
            // 
            this.cbxColShowInAColTable.AutoSize = true;
            this.cbxColShowInAColTable.Location = new System.Drawing.Point(110, 153);
            this.cbxColShowInAColTable.Name = "cbxColShowInAColTable";
            this.cbxColShowInAColTable.Size = new System.Drawing.Size(144, 16);
            this.cbxColShowInAColTable.TabIndex = 7;
            this.cbxColShowInAColTable.Text = "柱大样显示在暗柱表中";
            this.cbxColShowInAColTable.UseVisualStyleBackColor = true;
            this.cbxColShowInAColTable.Visible = false;
            // 
            // cbxColNoLineFromCorner
            // 
            this.cbxColNoLineFromCorner.AutoSize = true;
            this.cbxColNoLineFromCorner.Location = new System.Drawing.Point(11, 109);
            this.cbxColNoLineFromCorner.Name = "cbxColNoLineFromCorner";
            this.cbxColNoLineFromCorner.Size = new System.Drawing.Size(144, 16);
            this.cbxColNoLineFromCorner.TabIndex = 9;
            this.cbxColNoLineFromCorner.Text = "柱号引线从柱角点绘制";
            this.cbxColNoLineFromCorner.UseVisualStyleBackColor = true;
            // 
            // cmbColTable
            // 
            this.cmbColTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColTable.FormattingEnabled = true;
            this.cmbColTable.Items.AddRange(new object[] {
            "平法",
            "国标柱表",
            "广东柱表",
            "大样表"});
            this.cmbColTable.Location = new System.Drawing.Point(151, 14);
            this.cmbColTable.Name = "cmbColTable";
            this.cmbColTable.Size = new System.Drawing.Size(108, 20);
            this.cmbColTable.TabIndex = 1;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(9, 18);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(41, 12);
            this.label35.TabIndex = 0;
            this.label35.Text = "表示法";
            // 
            // cbxAllColumnNoHasLine
            // 
            this.cbxAllColumnNoHasLine.AutoSize = true;
            this.cbxAllColumnNoHasLine.Location = new System.Drawing.Point(11, 128);
            this.cbxAllColumnNoHasLine.Name = "cbxAllColumnNoHasLine";
            this.cbxAllColumnNoHasLine.Size = new System.Drawing.Size(144, 16);
            this.cbxAllColumnNoHasLine.TabIndex = 10;
            this.cbxAllColumnNoHasLine.Text = "归并了的柱柱号加引线";
            this.cbxAllColumnNoHasLine.UseVisualStyleBackColor = true;
            // 
            // cbxWallSectMark
            // 
            this.cbxWallSectMark.AutoSize = true;
            this.cbxWallSectMark.Location = new System.Drawing.Point(12, 181);
            this.cbxWallSectMark.Name = "cbxWallSectMark";
            this.cbxWallSectMark.Size = new System.Drawing.Size(144, 16);
            this.cbxWallSectMark.TabIndex = 1;
            this.cbxWallSectMark.Text = "暗柱采用截面注写方式";
            this.cbxWallSectMark.UseVisualStyleBackColor = true;
            // 
            // cbxBranchSectMark
            // 
            this.cbxBranchSectMark.AutoSize = true;
            this.cbxBranchSectMark.Location = new System.Drawing.Point(12, 200);
            this.cbxBranchSectMark.Name = "cbxBranchSectMark";
            this.cbxBranchSectMark.Size = new System.Drawing.Size(168, 16);
            this.cbxBranchSectMark.TabIndex = 2;
            this.cbxBranchSectMark.Text = "剪力墙身采用截面注写方式";
            this.cbxBranchSectMark.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(362, 533);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(217, 533);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnOutHabit
            // 
            this.btnOutHabit.Location = new System.Drawing.Point(104, 516);
            this.btnOutHabit.Name = "btnOutHabit";
            this.btnOutHabit.Size = new System.Drawing.Size(87, 23);
            this.btnOutHabit.TabIndex = 3;
            this.btnOutHabit.Text = "导出出图习惯";
            this.btnOutHabit.UseVisualStyleBackColor = true;
            this.btnOutHabit.Click += new System.EventHandler(this.btnOutHabit_Click);
            // 
            // btnInHabit
            // 
            this.btnInHabit.Location = new System.Drawing.Point(16, 516);
            this.btnInHabit.Name = "btnInHabit";
            this.btnInHabit.Size = new System.Drawing.Size(87, 23);
            this.btnInHabit.TabIndex = 2;
            this.btnInHabit.Text = "导入出图习惯";
            this.btnInHabit.UseVisualStyleBackColor = true;
            this.btnInHabit.Click += new System.EventHandler(this.btnInHabit_Click);
            // 
            // FormHabitSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 570);
            this.Controls.Add(this.btnOutHabit);
            this.Controls.Add(this.btnInHabit);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormHabitSetting";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "出图习惯设置";
            this.Load += new System.EventHandler(this.FormHabitSetting_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageSystem.ResumeLayout(false);
            this.tabPageSystem.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.gbxResultShowType.ResumeLayout(false);
            this.gbxResultShowType.PerformLayout();
            this.gbxAColTable.ResumeLayout(false);
            this.gbxAColTable.PerformLayout();
            this.tabPageSlab.ResumeLayout(false);
            this.tabPageSlab.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewSimpleSteel)).EndInit();
            this.tabPageBeam.ResumeLayout(false);
            this.tabPageBeam.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPageColWall.ResumeLayout(false);
            this.tabPageColWall.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }


}
