namespace PrivoNia
{
    public partial class TorneNoSapInf : System.Windows.Forms.Form
    {

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageGenInform = new System.Windows.Forms.TabPage();
            this.tbxHornDivideLen = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tbxVertDivideLen = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmbGdTallbuilding = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cmbTallBuilding = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cmbYXCol = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cmbPrecast = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cmbAllStiffSlab = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cmbFillWall = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.cmbSlabAffectBeamreinf = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbPresAffectBeamReinf = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbColLength = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbNstc = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbMbcm = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbPDelt = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbMvec = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbxSsaft = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbMsme = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbST = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbxEnhanceNos = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbxWeakNos = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxNtrans = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tbxAnnexLayerNum = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbxBuildingInMaxNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxNFix = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbxNBase = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageQuakeInform = new System.Windows.Forms.TabPage();
            this.gbxAutoNMode = new System.Windows.Forms.GroupBox();
            this.label120 = new System.Windows.Forms.Label();
            this.tbxMaxNMode = new System.Windows.Forms.TextBox();
            this.label116 = new System.Windows.Forms.Label();
            this.tbxMassRatio = new System.Windows.Forms.TextBox();
            this.cbxAutoNMode = new System.Windows.Forms.CheckBox();
            this.cmbYield = new System.Windows.Forms.ComboBox();
            this.label78 = new System.Windows.Forms.Label();
            this.cmbTwoEq = new System.Windows.Forms.ComboBox();
            this.label77 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label76 = new System.Windows.Forms.Label();
            this.tbxMassOffsets = new System.Windows.Forms.TextBox();
            this.cmbPx = new System.Windows.Forms.ComboBox();
            this.label75 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label74 = new System.Windows.Forms.Label();
            this.tbxMaxKZColMag = new System.Windows.Forms.TextBox();
            this.label73 = new System.Windows.Forms.Label();
            this.tbxMaxV0Mag = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.tbxVolayer = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.tbxNumVolayer = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label70 = new System.Windows.Forms.Label();
            this.tbxRt1 = new System.Windows.Forms.TextBox();
            this.label69 = new System.Windows.Forms.Label();
            this.tbxLittleAtticFloorNo = new System.Windows.Forms.TextBox();
            this.label68 = new System.Windows.Forms.Label();
            this.tbxLittLeatticNum = new System.Windows.Forms.TextBox();
            this.label67 = new System.Windows.Forms.Label();
            this.tbxNMode = new System.Windows.Forms.TextBox();
            this.cmbModeMethod = new System.Windows.Forms.ComboBox();
            this.label66 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.tbxEqAngle = new System.Windows.Forms.TextBox();
            this.btnQuake2016 = new System.Windows.Forms.Button();
            this.btnZonationMap = new System.Windows.Forms.Button();
            this.label64 = new System.Windows.Forms.Label();
            this.tbxGam = new System.Windows.Forms.TextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.tbxGss = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.tbxPeriod = new System.Windows.Forms.TextBox();
            this.cmbNer = new System.Windows.Forms.ComboBox();
            this.label61 = new System.Windows.Forms.Label();
            this.label60 = new System.Windows.Forms.Label();
            this.tbxEm = new System.Windows.Forms.TextBox();
            this.cmbKd = new System.Windows.Forms.ComboBox();
            this.label59 = new System.Windows.Forms.Label();
            this.cmbNaf = new System.Windows.Forms.ComboBox();
            this.label58 = new System.Windows.Forms.Label();
            this.cmbDetailQuake = new System.Windows.Forms.ComboBox();
            this.cmbQuakeLevel = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.cmbNw = new System.Windows.Forms.ComboBox();
            this.cmbVertQuake = new System.Windows.Forms.ComboBox();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.cmbNf = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.cmbMear = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbxTc = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbxHornQuakeMaxValue = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tabPageWindInform = new System.Windows.Forms.TabPage();
            this.tbxWindMagCoef = new System.Windows.Forms.TextBox();
            this.label96 = new System.Windows.Forms.Label();
            this.tbxGssConfort = new System.Windows.Forms.TextBox();
            this.label93 = new System.Windows.Forms.Label();
            this.tbxMbwlConfort = new System.Windows.Forms.TextBox();
            this.label95 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.tbxSt = new System.Windows.Forms.TextBox();
            this.label92 = new System.Windows.Forms.Label();
            this.cmbTortWind = new System.Windows.Forms.ComboBox();
            this.label94 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.tbxBbs = new System.Windows.Forms.TextBox();
            this.label91 = new System.Windows.Forms.Label();
            this.cmbStructSectType = new System.Windows.Forms.ComboBox();
            this.label90 = new System.Windows.Forms.Label();
            this.cmbCrossWind = new System.Windows.Forms.ComboBox();
            this.label89 = new System.Windows.Forms.Label();
            this.tbxWindAngle = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tbxWindT = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbxSc3 = new System.Windows.Forms.TextBox();
            this.label87 = new System.Windows.Forms.Label();
            this.tbxHf3 = new System.Windows.Forms.TextBox();
            this.label88 = new System.Windows.Forms.Label();
            this.tbxSc2 = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.tbxHf2 = new System.Windows.Forms.TextBox();
            this.label86 = new System.Windows.Forms.Label();
            this.tbxSc1 = new System.Windows.Forms.TextBox();
            this.label84 = new System.Windows.Forms.Label();
            this.tbxHf1 = new System.Windows.Forms.TextBox();
            this.label83 = new System.Windows.Forms.Label();
            this.tbxNdss = new System.Windows.Forms.TextBox();
            this.label82 = new System.Windows.Forms.Label();
            this.cmbSrg = new System.Windows.Forms.ComboBox();
            this.label81 = new System.Windows.Forms.Label();
            this.tbxGssWind = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.tbxHeight = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cmbMWin = new System.Windows.Forms.ComboBox();
            this.label79 = new System.Windows.Forms.Label();
            this.tbxMbwl = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.tabPageCoefInform = new System.Windows.Forms.TabPage();
            this.label139 = new System.Windows.Forms.Label();
            this.dgViewForceCoef = new System.Windows.Forms.DataGridView();
            this.ColumnCoef = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbxLiveMagCoef = new System.Windows.Forms.TextBox();
            this.label110 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.tbxBm = new System.Windows.Forms.TextBox();
            this.label109 = new System.Windows.Forms.Label();
            this.cmbMaxArange = new System.Windows.Forms.ComboBox();
            this.label108 = new System.Windows.Forms.Label();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.tbxLiveDiscount6 = new System.Windows.Forms.TextBox();
            this.label106 = new System.Windows.Forms.Label();
            this.tbxLiveDiscount3 = new System.Windows.Forms.TextBox();
            this.label107 = new System.Windows.Forms.Label();
            this.tbxLiveDiscount5 = new System.Windows.Forms.TextBox();
            this.label104 = new System.Windows.Forms.Label();
            this.tbxLiveDiscount2 = new System.Windows.Forms.TextBox();
            this.label105 = new System.Windows.Forms.Label();
            this.tbxLiveDiscount4 = new System.Windows.Forms.TextBox();
            this.label103 = new System.Windows.Forms.Label();
            this.tbxLiveDiscount1 = new System.Windows.Forms.TextBox();
            this.label102 = new System.Windows.Forms.Label();
            this.cmbLive = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.tbxCastColWallMagCoef = new System.Windows.Forms.TextBox();
            this.label101 = new System.Windows.Forms.Label();
            this.tbxTb = new System.Windows.Forms.TextBox();
            this.label100 = new System.Windows.Forms.Label();
            this.tbxBt = new System.Windows.Forms.TextBox();
            this.label99 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.tbxBk800 = new System.Windows.Forms.TextBox();
            this.label98 = new System.Windows.Forms.Label();
            this.tbxBk = new System.Windows.Forms.TextBox();
            this.label97 = new System.Windows.Forms.Label();
            this.tbxBlz = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.tbxBeamEqMag = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.tabPageMaterialInform = new System.Windows.Forms.TabPage();
            this.label138 = new System.Windows.Forms.Label();
            this.tbxCncThermdilatation = new System.Windows.Forms.TextBox();
            this.label137 = new System.Windows.Forms.Label();
            this.tbxSteelThermdilatation = new System.Windows.Forms.TextBox();
            this.label136 = new System.Windows.Forms.Label();
            this.tbxRn = new System.Windows.Forms.TextBox();
            this.label135 = new System.Windows.Forms.Label();
            this.cmbSectionSteelNo = new System.Windows.Forms.ComboBox();
            this.label134 = new System.Windows.Forms.Label();
            this.tbxSlabProtect = new System.Windows.Forms.TextBox();
            this.label132 = new System.Windows.Forms.Label();
            this.tbxWallProtect = new System.Windows.Forms.TextBox();
            this.label133 = new System.Windows.Forms.Label();
            this.tbxAca = new System.Windows.Forms.TextBox();
            this.label130 = new System.Windows.Forms.Label();
            this.tbxBcb = new System.Windows.Forms.TextBox();
            this.label131 = new System.Windows.Forms.Label();
            this.tbxSlabSteel = new System.Windows.Forms.TextBox();
            this.label129 = new System.Windows.Forms.Label();
            this.tbxHiddenColHoop = new System.Windows.Forms.TextBox();
            this.label128 = new System.Windows.Forms.Label();
            this.tbxJw = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.tbxIw = new System.Windows.Forms.TextBox();
            this.label127 = new System.Windows.Forms.Label();
            this.tbxJc = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.tbxIc = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.tbxJb = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.tbxIb = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.cmbSteelNo = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.tbxGs = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.tbxGc = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.tabPageBaseInform = new System.Windows.Forms.TabPage();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.tbxWaterHeight = new System.Windows.Forms.TextBox();
            this.label163 = new System.Windows.Forms.Label();
            this.tbxGroundHeight = new System.Windows.Forms.TextBox();
            this.label170 = new System.Windows.Forms.Label();
            this.tbxMuz = new System.Windows.Forms.TextBox();
            this.tbxUnderMaxCrack = new System.Windows.Forms.TextBox();
            this.label156 = new System.Windows.Forms.Label();
            this.label141 = new System.Windows.Forms.Label();
            this.tbxBackfillPressRatio = new System.Windows.Forms.TextBox();
            this.label157 = new System.Windows.Forms.Label();
            this.tbxOutHeight = new System.Windows.Forms.TextBox();
            this.label154 = new System.Windows.Forms.Label();
            this.tbxBackfillWeight = new System.Windows.Forms.TextBox();
            this.label155 = new System.Windows.Forms.Label();
            this.tbxOutwallProtect = new System.Windows.Forms.TextBox();
            this.label153 = new System.Windows.Forms.Label();
            this.tbxBackfillRigidtyRatio = new System.Windows.Forms.TextBox();
            this.label152 = new System.Windows.Forms.Label();
            this.tbxWallDefenceLoad = new System.Windows.Forms.TextBox();
            this.label149 = new System.Windows.Forms.Label();
            this.tbxSlabDefenceLoad = new System.Windows.Forms.TextBox();
            this.label150 = new System.Windows.Forms.Label();
            this.tbxTunnelWallDefenceLoad = new System.Windows.Forms.TextBox();
            this.label151 = new System.Windows.Forms.Label();
            this.tbxTunnelSlabDefenceLoad = new System.Windows.Forms.TextBox();
            this.label145 = new System.Windows.Forms.Label();
            this.tbxInnerwallLiveLoad = new System.Windows.Forms.TextBox();
            this.label146 = new System.Windows.Forms.Label();
            this.tbxLiveLoadOnTunnelTop = new System.Windows.Forms.TextBox();
            this.label147 = new System.Windows.Forms.Label();
            this.tbxLiveLoadOnTunnelBottom = new System.Windows.Forms.TextBox();
            this.label148 = new System.Windows.Forms.Label();
            this.tbxOutwallFloorLoad = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.tbxFloorLoad = new System.Windows.Forms.TextBox();
            this.label144 = new System.Windows.Forms.Label();
            this.tbxEarthSelfWeight = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.tbxBaseMaxPress = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.tbxDefenceFloors = new System.Windows.Forms.TextBox();
            this.label143 = new System.Windows.Forms.Label();
            this.tbxDefenceClass = new System.Windows.Forms.TextBox();
            this.label142 = new System.Windows.Forms.Label();
            this.tbxMuy = new System.Windows.Forms.TextBox();
            this.label140 = new System.Windows.Forms.Label();
            this.tbxMux = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.tabPageEqWave = new System.Windows.Forms.TabPage();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.panelEqWaveWin = new System.Windows.Forms.Panel();
            this.cbxEqWave = new System.Windows.Forms.CheckBox();
            this.tbxWaveVelocity = new System.Windows.Forms.TextBox();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.label117 = new System.Windows.Forms.Label();
            this.tbxCalcVertical = new System.Windows.Forms.TextBox();
            this.label118 = new System.Windows.Forms.Label();
            this.tbxCalcSecond = new System.Windows.Forms.TextBox();
            this.label119 = new System.Windows.Forms.Label();
            this.tbxCalcMain = new System.Windows.Forms.TextBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.label114 = new System.Windows.Forms.Label();
            this.tbxStep = new System.Windows.Forms.TextBox();
            this.label115 = new System.Windows.Forms.Label();
            this.tbxVertical = new System.Windows.Forms.TextBox();
            this.label112 = new System.Windows.Forms.Label();
            this.tbxSecond = new System.Windows.Forms.TextBox();
            this.label113 = new System.Windows.Forms.Label();
            this.tbxMain = new System.Windows.Forms.TextBox();
            this.rbnSpectrum = new System.Windows.Forms.RadioButton();
            this.rbnVertical = new System.Windows.Forms.RadioButton();
            this.rbnSecond = new System.Windows.Forms.RadioButton();
            this.rbnMain = new System.Windows.Forms.RadioButton();
            this.label124 = new System.Windows.Forms.Label();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.btnDeleteAll = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.label34 = new System.Windows.Forms.Label();
            this.btnSelected = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.lbxEqWaveSelected = new System.Windows.Forms.ListBox();
            this.lbxEqWaveSelecting = new System.Windows.Forms.ListBox();
            this.cmbEqWave = new System.Windows.Forms.ComboBox();
            this.label111 = new System.Windows.Forms.Label();
            this.tabPageBrick = new System.Windows.Forms.TabPage();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.label164 = new System.Windows.Forms.Label();
            this.tbxBeamDis2 = new System.Windows.Forms.TextBox();
            this.label165 = new System.Windows.Forms.Label();
            this.tbxBeamDis1 = new System.Windows.Forms.TextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.tbxXblToSameAngleBrick = new System.Windows.Forms.TextBox();
            this.label169 = new System.Windows.Forms.Label();
            this.label168 = new System.Windows.Forms.Label();
            this.tbxXblToCol = new System.Windows.Forms.TextBox();
            this.label162 = new System.Windows.Forms.Label();
            this.tbxXblToSide = new System.Windows.Forms.TextBox();
            this.label167 = new System.Windows.Forms.Label();
            this.tbxHollowRat = new System.Windows.Forms.TextBox();
            this.cmbConMortar = new System.Windows.Forms.ComboBox();
            this.label166 = new System.Windows.Forms.Label();
            this.cmbColAffect = new System.Windows.Forms.ComboBox();
            this.label160 = new System.Windows.Forms.Label();
            this.cmbBrickMaterial = new System.Windows.Forms.ComboBox();
            this.label161 = new System.Windows.Forms.Label();
            this.label159 = new System.Windows.Forms.Label();
            this.tbxBrickWeight = new System.Windows.Forms.TextBox();
            this.cmbFloorStiffType = new System.Windows.Forms.ComboBox();
            this.label158 = new System.Windows.Forms.Label();
            this.cmbSplitLevel = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.cmbFrameComp = new System.Windows.Forms.ComboBox();
            this.label50 = new System.Windows.Forms.Label();
            this.cmbStructType = new System.Windows.Forms.ComboBox();
            this.label51 = new System.Windows.Forms.Label();
            this.tbxNumFrame = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.cmbGroup = new System.Windows.Forms.ComboBox();
            this.tabControl.SuspendLayout();
            this.tabPageGenInform.SuspendLayout();
            this.tabPageQuakeInform.SuspendLayout();
            this.gbxAutoNMode.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageWindInform.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tabPageCoefInform.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewForceCoef)).BeginInit();
            this.groupBox9.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPageMaterialInform.SuspendLayout();
            this.tabPageBaseInform.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPageEqWave.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.tabPageBrick.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageGenInform);
            this.tabControl.Controls.Add(this.tabPageQuakeInform);
            this.tabControl.Controls.Add(this.tabPageWindInform);
            this.tabControl.Controls.Add(this.tabPageCoefInform);
            this.tabControl.Controls.Add(this.tabPageMaterialInform);
            this.tabControl.Controls.Add(this.tabPageBaseInform);
            this.tabControl.Controls.Add(this.tabPageEqWave);
            this.tabControl.Controls.Add(this.tabPageBrick);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(621, 499);
            this.tabControl.TabIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageGenInform
            // 
            this.tabPageGenInform.Controls.Add(this.tbxHornDivideLen);
            this.tabPageGenInform.Controls.Add(this.label24);
            this.tabPageGenInform.Controls.Add(this.tbxVertDivideLen);
            this.tabPageGenInform.Controls.Add(this.label25);
            this.tabPageGenInform.Controls.Add(this.cmbGdTallbuilding);
            this.tabPageGenInform.Controls.Add(this.label22);
            this.tabPageGenInform.Controls.Add(this.cmbTallBuilding);
            this.tabPageGenInform.Controls.Add(this.label23);
            this.tabPageGenInform.Controls.Add(this.cmbYXCol);
            this.tabPageGenInform.Controls.Add(this.label21);
            this.tabPageGenInform.Controls.Add(this.cmbPrecast);
            this.tabPageGenInform.Controls.Add(this.label20);
            this.tabPageGenInform.Controls.Add(this.cmbAllStiffSlab);
            this.tabPageGenInform.Controls.Add(this.label19);
            this.tabPageGenInform.Controls.Add(this.cmbFillWall);
            this.tabPageGenInform.Controls.Add(this.label18);
            this.tabPageGenInform.Controls.Add(this.cmbSlabAffectBeamreinf);
            this.tabPageGenInform.Controls.Add(this.label16);
            this.tabPageGenInform.Controls.Add(this.cmbPresAffectBeamReinf);
            this.tabPageGenInform.Controls.Add(this.label17);
            this.tabPageGenInform.Controls.Add(this.cmbColLength);
            this.tabPageGenInform.Controls.Add(this.label15);
            this.tabPageGenInform.Controls.Add(this.cmbNstc);
            this.tabPageGenInform.Controls.Add(this.label14);
            this.tabPageGenInform.Controls.Add(this.cmbMbcm);
            this.tabPageGenInform.Controls.Add(this.label13);
            this.tabPageGenInform.Controls.Add(this.cmbPDelt);
            this.tabPageGenInform.Controls.Add(this.label12);
            this.tabPageGenInform.Controls.Add(this.cmbMvec);
            this.tabPageGenInform.Controls.Add(this.label11);
            this.tabPageGenInform.Controls.Add(this.tbxSsaft);
            this.tabPageGenInform.Controls.Add(this.label10);
            this.tabPageGenInform.Controls.Add(this.cmbMsme);
            this.tabPageGenInform.Controls.Add(this.label9);
            this.tabPageGenInform.Controls.Add(this.cmbST);
            this.tabPageGenInform.Controls.Add(this.label8);
            this.tabPageGenInform.Controls.Add(this.tbxEnhanceNos);
            this.tabPageGenInform.Controls.Add(this.label7);
            this.tabPageGenInform.Controls.Add(this.tbxWeakNos);
            this.tabPageGenInform.Controls.Add(this.label4);
            this.tabPageGenInform.Controls.Add(this.tbxNtrans);
            this.tabPageGenInform.Controls.Add(this.label5);
            this.tabPageGenInform.Controls.Add(this.tbxAnnexLayerNum);
            this.tabPageGenInform.Controls.Add(this.label6);
            this.tabPageGenInform.Controls.Add(this.tbxBuildingInMaxNo);
            this.tabPageGenInform.Controls.Add(this.label3);
            this.tabPageGenInform.Controls.Add(this.tbxNFix);
            this.tabPageGenInform.Controls.Add(this.label2);
            this.tabPageGenInform.Controls.Add(this.tbxNBase);
            this.tabPageGenInform.Controls.Add(this.label1);
            this.tabPageGenInform.Location = new System.Drawing.Point(4, 22);
            this.tabPageGenInform.Name = "tabPageGenInform";
            this.tabPageGenInform.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGenInform.Size = new System.Drawing.Size(613, 473);
            this.tabPageGenInform.TabIndex = 0;
            this.tabPageGenInform.Text = "总信息";
            this.tabPageGenInform.UseVisualStyleBackColor = true;
            // 
            // tbxHornDivideLen
            // 
            this.tbxHornDivideLen.Location = new System.Drawing.Point(317, 326);
            this.tbxHornDivideLen.Name = "tbxHornDivideLen";
            this.tbxHornDivideLen.Size = new System.Drawing.Size(100, 21);
            this.tbxHornDivideLen.TabIndex = 49;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(12, 329);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(203, 12);
            this.label24.TabIndex = 48;
            this.label24.Text = "墙梁板水平细分最大尺寸(0.25-5.0m)";
            // 
            // tbxVertDivideLen
            // 
            this.tbxVertDivideLen.Location = new System.Drawing.Point(317, 300);
            this.tbxVertDivideLen.Name = "tbxVertDivideLen";
            this.tbxVertDivideLen.Size = new System.Drawing.Size(100, 21);
            this.tbxVertDivideLen.TabIndex = 47;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(12, 303);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(179, 12);
            this.label25.TabIndex = 46;
            this.label25.Text = "墙竖向细分最大尺寸(0.25-5.0m)";
            // 
            // cmbGdTallbuilding
            // 
            this.cmbGdTallbuilding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGdTallbuilding.FormattingEnabled = true;
            this.cmbGdTallbuilding.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbGdTallbuilding.Location = new System.Drawing.Point(499, 274);
            this.cmbGdTallbuilding.Name = "cmbGdTallbuilding";
            this.cmbGdTallbuilding.Size = new System.Drawing.Size(100, 20);
            this.cmbGdTallbuilding.TabIndex = 45;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(315, 275);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(101, 12);
            this.label22.TabIndex = 44;
            this.label22.Text = "满足广东高规2013";
            // 
            // cmbTallBuilding
            // 
            this.cmbTallBuilding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTallBuilding.FormattingEnabled = true;
            this.cmbTallBuilding.Items.AddRange(new object[] {
            "自动判断",
            "高层结构",
            "多层结构"});
            this.cmbTallBuilding.Location = new System.Drawing.Point(499, 248);
            this.cmbTallBuilding.Name = "cmbTallBuilding";
            this.cmbTallBuilding.Size = new System.Drawing.Size(100, 20);
            this.cmbTallBuilding.TabIndex = 43;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(315, 251);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(77, 12);
            this.label23.TabIndex = 42;
            this.label23.Text = "是否高层结构";
            // 
            // cmbYXCol
            // 
            this.cmbYXCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYXCol.FormattingEnabled = true;
            this.cmbYXCol.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbYXCol.Location = new System.Drawing.Point(170, 272);
            this.cmbYXCol.Name = "cmbYXCol";
            this.cmbYXCol.Size = new System.Drawing.Size(100, 20);
            this.cmbYXCol.TabIndex = 41;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(12, 275);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(65, 12);
            this.label21.TabIndex = 40;
            this.label21.Text = "异形柱结构";
            // 
            // cmbPrecast
            // 
            this.cmbPrecast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrecast.FormattingEnabled = true;
            this.cmbPrecast.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbPrecast.Location = new System.Drawing.Point(170, 246);
            this.cmbPrecast.Name = "cmbPrecast";
            this.cmbPrecast.Size = new System.Drawing.Size(100, 20);
            this.cmbPrecast.TabIndex = 39;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(12, 249);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 12);
            this.label20.TabIndex = 38;
            this.label20.Text = "装配式结构";
            // 
            // cmbAllStiffSlab
            // 
            this.cmbAllStiffSlab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAllStiffSlab.FormattingEnabled = true;
            this.cmbAllStiffSlab.Items.AddRange(new object[] {
            "实际",
            "刚性"});
            this.cmbAllStiffSlab.Location = new System.Drawing.Point(317, 352);
            this.cmbAllStiffSlab.Name = "cmbAllStiffSlab";
            this.cmbAllStiffSlab.Size = new System.Drawing.Size(100, 20);
            this.cmbAllStiffSlab.TabIndex = 37;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(12, 355);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(197, 12);
            this.label19.TabIndex = 36;
            this.label19.Text = "所有楼层分区强制采用刚性楼板假定";
            // 
            // cmbFillWall
            // 
            this.cmbFillWall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFillWall.FormattingEnabled = true;
            this.cmbFillWall.Items.AddRange(new object[] {
            "按周期折减考虑",
            "考虑且根据梁荷自动求填充墙",
            "考虑但不自动求填充墙"});
            this.cmbFillWall.Location = new System.Drawing.Point(403, 222);
            this.cmbFillWall.Name = "cmbFillWall";
            this.cmbFillWall.Size = new System.Drawing.Size(196, 20);
            this.cmbFillWall.TabIndex = 35;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(315, 223);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 12);
            this.label18.TabIndex = 34;
            this.label18.Text = "填充墙刚度";
            // 
            // cmbSlabAffectBeamreinf
            // 
            this.cmbSlabAffectBeamreinf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlabAffectBeamreinf.FormattingEnabled = true;
            this.cmbSlabAffectBeamreinf.Items.AddRange(new object[] {
            "考虑",
            "不考虑"});
            this.cmbSlabAffectBeamreinf.Location = new System.Drawing.Point(499, 196);
            this.cmbSlabAffectBeamreinf.Name = "cmbSlabAffectBeamreinf";
            this.cmbSlabAffectBeamreinf.Size = new System.Drawing.Size(100, 20);
            this.cmbSlabAffectBeamreinf.TabIndex = 33;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(315, 197);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(137, 12);
            this.label16.TabIndex = 32;
            this.label16.Text = "梁配筋计算考虑板的影响";
            // 
            // cmbPresAffectBeamReinf
            // 
            this.cmbPresAffectBeamReinf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPresAffectBeamReinf.FormattingEnabled = true;
            this.cmbPresAffectBeamReinf.Items.AddRange(new object[] {
            "考虑",
            "不考虑"});
            this.cmbPresAffectBeamReinf.Location = new System.Drawing.Point(499, 170);
            this.cmbPresAffectBeamReinf.Name = "cmbPresAffectBeamReinf";
            this.cmbPresAffectBeamReinf.Size = new System.Drawing.Size(100, 20);
            this.cmbPresAffectBeamReinf.TabIndex = 31;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(315, 171);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(149, 12);
            this.label17.TabIndex = 30;
            this.label17.Text = "梁配筋计算考虑压筋的影响";
            // 
            // cmbColLength
            // 
            this.cmbColLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColLength.FormattingEnabled = true;
            this.cmbColLength.Items.AddRange(new object[] {
            "按层计算",
            "按梁柱刚度计算"});
            this.cmbColLength.Location = new System.Drawing.Point(170, 220);
            this.cmbColLength.Name = "cmbColLength";
            this.cmbColLength.Size = new System.Drawing.Size(100, 20);
            this.cmbColLength.TabIndex = 29;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 223);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(149, 12);
            this.label15.TabIndex = 28;
            this.label15.Text = "砼柱计算长度系数计算原则";
            // 
            // cmbNstc
            // 
            this.cmbNstc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNstc.FormattingEnabled = true;
            this.cmbNstc.Items.AddRange(new object[] {
            "考虑",
            "不考虑"});
            this.cmbNstc.Location = new System.Drawing.Point(170, 194);
            this.cmbNstc.Name = "cmbNstc";
            this.cmbNstc.Size = new System.Drawing.Size(100, 20);
            this.cmbNstc.TabIndex = 27;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 197);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(149, 12);
            this.label14.TabIndex = 26;
            this.label14.Text = "钢柱计算长度系数考虑侧移";
            // 
            // cmbMbcm
            // 
            this.cmbMbcm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMbcm.FormattingEnabled = true;
            this.cmbMbcm.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbMbcm.Location = new System.Drawing.Point(170, 168);
            this.cmbMbcm.Name = "cmbMbcm";
            this.cmbMbcm.Size = new System.Drawing.Size(100, 20);
            this.cmbMbcm.TabIndex = 25;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(12, 171);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(137, 12);
            this.label13.TabIndex = 24;
            this.label13.Text = "梁柱重叠部分简化为刚域";
            // 
            // cmbPDelt
            // 
            this.cmbPDelt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPDelt.FormattingEnabled = true;
            this.cmbPDelt.Items.AddRange(new object[] {
            "不考虑",
            "放大系数法",
            "修正总刚法"});
            this.cmbPDelt.Location = new System.Drawing.Point(499, 144);
            this.cmbPDelt.Name = "cmbPDelt";
            this.cmbPDelt.Size = new System.Drawing.Size(100, 20);
            this.cmbPDelt.TabIndex = 23;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(315, 145);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(101, 12);
            this.label12.TabIndex = 22;
            this.label12.Text = "考虑重力二阶效应";
            // 
            // cmbMvec
            // 
            this.cmbMvec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMvec.FormattingEnabled = true;
            this.cmbMvec.Items.AddRange(new object[] {
            "不算",
            "一次性加载",
            "模拟施工"});
            this.cmbMvec.Location = new System.Drawing.Point(170, 142);
            this.cmbMvec.Name = "cmbMvec";
            this.cmbMvec.Size = new System.Drawing.Size(100, 20);
            this.cmbMvec.TabIndex = 21;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 145);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(101, 12);
            this.label11.TabIndex = 20;
            this.label11.Text = "竖向荷载计算标志";
            // 
            // tbxSsaft
            // 
            this.tbxSsaft.Location = new System.Drawing.Point(499, 118);
            this.tbxSsaft.Name = "tbxSsaft";
            this.tbxSsaft.Size = new System.Drawing.Size(100, 21);
            this.tbxSsaft.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(315, 120);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(143, 12);
            this.label10.TabIndex = 18;
            this.label10.Text = "结构重要性系数(0.8-1.5)";
            // 
            // cmbMsme
            // 
            this.cmbMsme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMsme.FormattingEnabled = true;
            this.cmbMsme.Items.AddRange(new object[] {
            "砼结构",
            "钢结构",
            "钢砼混合"});
            this.cmbMsme.Location = new System.Drawing.Point(170, 116);
            this.cmbMsme.Name = "cmbMsme";
            this.cmbMsme.Size = new System.Drawing.Size(100, 20);
            this.cmbMsme.TabIndex = 17;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 120);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(77, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "结构材料信息";
            // 
            // cmbST
            // 
            this.cmbST.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbST.FormattingEnabled = true;
            this.cmbST.Items.AddRange(new object[] {
            "框架",
            "框剪",
            "墙",
            "核心筒",
            "筒中筒",
            "巨框筒",
            "复杂",
            "板柱墙",
            "管廊",
            "排架"});
            this.cmbST.Location = new System.Drawing.Point(170, 90);
            this.cmbST.Name = "cmbST";
            this.cmbST.Size = new System.Drawing.Size(100, 20);
            this.cmbST.TabIndex = 15;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 93);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 14;
            this.label8.Text = "结构形式";
            // 
            // tbxEnhanceNos
            // 
            this.tbxEnhanceNos.Location = new System.Drawing.Point(499, 92);
            this.tbxEnhanceNos.Name = "tbxEnhanceNos";
            this.tbxEnhanceNos.Size = new System.Drawing.Size(100, 21);
            this.tbxEnhanceNos.TabIndex = 13;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(315, 93);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(125, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "加强层所在的结构层号";
            // 
            // tbxWeakNos
            // 
            this.tbxWeakNos.Location = new System.Drawing.Point(499, 64);
            this.tbxWeakNos.Name = "tbxWeakNos";
            this.tbxWeakNos.Size = new System.Drawing.Size(100, 21);
            this.tbxWeakNos.TabIndex = 11;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(315, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "薄弱的结构层号";
            // 
            // tbxNtrans
            // 
            this.tbxNtrans.Location = new System.Drawing.Point(499, 37);
            this.tbxNtrans.Name = "tbxNtrans";
            this.tbxNtrans.Size = new System.Drawing.Size(100, 21);
            this.tbxNtrans.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(315, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(125, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "转换层所在的结构层号";
            // 
            // tbxAnnexLayerNum
            // 
            this.tbxAnnexLayerNum.Location = new System.Drawing.Point(499, 11);
            this.tbxAnnexLayerNum.Name = "tbxAnnexLayerNum";
            this.tbxAnnexLayerNum.Size = new System.Drawing.Size(100, 21);
            this.tbxAnnexLayerNum.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(315, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(149, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "裙房层数(包括地下室层数)";
            // 
            // tbxBuildingInMaxNo
            // 
            this.tbxBuildingInMaxNo.Location = new System.Drawing.Point(170, 64);
            this.tbxBuildingInMaxNo.Name = "tbxBuildingInMaxNo";
            this.tbxBuildingInMaxNo.Size = new System.Drawing.Size(100, 21);
            this.tbxBuildingInMaxNo.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "最大嵌固结构层号";
            // 
            // tbxNFix
            // 
            this.tbxNFix.Location = new System.Drawing.Point(170, 37);
            this.tbxNFix.Name = "tbxNFix";
            this.tbxNFix.Size = new System.Drawing.Size(100, 21);
            this.tbxNFix.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "有侧约束的地下室层数";
            // 
            // tbxNBase
            // 
            this.tbxNBase.Location = new System.Drawing.Point(170, 11);
            this.tbxNBase.Name = "tbxNBase";
            this.tbxNBase.Size = new System.Drawing.Size(100, 21);
            this.tbxNBase.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "地下室层数";
            // 
            // tabPageQuakeInform
            // 
            this.tabPageQuakeInform.Controls.Add(this.gbxAutoNMode);
            this.tabPageQuakeInform.Controls.Add(this.cbxAutoNMode);
            this.tabPageQuakeInform.Controls.Add(this.cmbYield);
            this.tabPageQuakeInform.Controls.Add(this.label78);
            this.tabPageQuakeInform.Controls.Add(this.cmbTwoEq);
            this.tabPageQuakeInform.Controls.Add(this.label77);
            this.tabPageQuakeInform.Controls.Add(this.groupBox3);
            this.tabPageQuakeInform.Controls.Add(this.groupBox2);
            this.tabPageQuakeInform.Controls.Add(this.groupBox1);
            this.tabPageQuakeInform.Controls.Add(this.label67);
            this.tabPageQuakeInform.Controls.Add(this.tbxNMode);
            this.tabPageQuakeInform.Controls.Add(this.cmbModeMethod);
            this.tabPageQuakeInform.Controls.Add(this.label66);
            this.tabPageQuakeInform.Controls.Add(this.label65);
            this.tabPageQuakeInform.Controls.Add(this.tbxEqAngle);
            this.tabPageQuakeInform.Controls.Add(this.btnQuake2016);
            this.tabPageQuakeInform.Controls.Add(this.btnZonationMap);
            this.tabPageQuakeInform.Controls.Add(this.label64);
            this.tabPageQuakeInform.Controls.Add(this.tbxGam);
            this.tabPageQuakeInform.Controls.Add(this.label63);
            this.tabPageQuakeInform.Controls.Add(this.tbxGss);
            this.tabPageQuakeInform.Controls.Add(this.label62);
            this.tabPageQuakeInform.Controls.Add(this.tbxPeriod);
            this.tabPageQuakeInform.Controls.Add(this.cmbNer);
            this.tabPageQuakeInform.Controls.Add(this.label61);
            this.tabPageQuakeInform.Controls.Add(this.label60);
            this.tabPageQuakeInform.Controls.Add(this.tbxEm);
            this.tabPageQuakeInform.Controls.Add(this.cmbKd);
            this.tabPageQuakeInform.Controls.Add(this.label59);
            this.tabPageQuakeInform.Controls.Add(this.cmbNaf);
            this.tabPageQuakeInform.Controls.Add(this.label58);
            this.tabPageQuakeInform.Controls.Add(this.cmbDetailQuake);
            this.tabPageQuakeInform.Controls.Add(this.cmbQuakeLevel);
            this.tabPageQuakeInform.Controls.Add(this.label56);
            this.tabPageQuakeInform.Controls.Add(this.label57);
            this.tabPageQuakeInform.Controls.Add(this.cmbNw);
            this.tabPageQuakeInform.Controls.Add(this.cmbVertQuake);
            this.tabPageQuakeInform.Controls.Add(this.label54);
            this.tabPageQuakeInform.Controls.Add(this.label55);
            this.tabPageQuakeInform.Controls.Add(this.cmbNf);
            this.tabPageQuakeInform.Controls.Add(this.label26);
            this.tabPageQuakeInform.Controls.Add(this.cmbMear);
            this.tabPageQuakeInform.Controls.Add(this.label27);
            this.tabPageQuakeInform.Controls.Add(this.tbxTc);
            this.tabPageQuakeInform.Controls.Add(this.label28);
            this.tabPageQuakeInform.Controls.Add(this.tbxHornQuakeMaxValue);
            this.tabPageQuakeInform.Controls.Add(this.label29);
            this.tabPageQuakeInform.Location = new System.Drawing.Point(4, 22);
            this.tabPageQuakeInform.Name = "tabPageQuakeInform";
            this.tabPageQuakeInform.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageQuakeInform.Size = new System.Drawing.Size(613, 473);
            this.tabPageQuakeInform.TabIndex = 1;
            this.tabPageQuakeInform.Text = "地震信息";
            this.tabPageQuakeInform.UseVisualStyleBackColor = true;
            // 
            // gbxAutoNMode
            // 
            this.gbxAutoNMode.Controls.Add(this.label120);
            this.gbxAutoNMode.Controls.Add(this.tbxMaxNMode);
            this.gbxAutoNMode.Controls.Add(this.label116);
            this.gbxAutoNMode.Controls.Add(this.tbxMassRatio);
            this.gbxAutoNMode.Location = new System.Drawing.Point(0, 418);
            this.gbxAutoNMode.Name = "gbxAutoNMode";
            this.gbxAutoNMode.Size = new System.Drawing.Size(290, 53);
            this.gbxAutoNMode.TabIndex = 31;
            this.gbxAutoNMode.TabStop = false;
            this.gbxAutoNMode.Text = "自动计算振型数的收敛条件";
            // 
            // label120
            // 
            this.label120.AutoSize = true;
            this.label120.Location = new System.Drawing.Point(170, 26);
            this.label120.Name = "label120";
            this.label120.Size = new System.Drawing.Size(65, 12);
            this.label120.TabIndex = 2;
            this.label120.Text = "最大振型数";
            // 
            // tbxMaxNMode
            // 
            this.tbxMaxNMode.Location = new System.Drawing.Point(239, 22);
            this.tbxMaxNMode.Name = "tbxMaxNMode";
            this.tbxMaxNMode.Size = new System.Drawing.Size(42, 21);
            this.tbxMaxNMode.TabIndex = 3;
            // 
            // label116
            // 
            this.label116.AutoSize = true;
            this.label116.Location = new System.Drawing.Point(6, 26);
            this.label116.Name = "label116";
            this.label116.Size = new System.Drawing.Size(107, 12);
            this.label116.TabIndex = 0;
            this.label116.Text = "质量参与系数和(%)";
            // 
            // tbxMassRatio
            // 
            this.tbxMassRatio.Location = new System.Drawing.Point(120, 22);
            this.tbxMassRatio.Name = "tbxMassRatio";
            this.tbxMassRatio.Size = new System.Drawing.Size(42, 21);
            this.tbxMassRatio.TabIndex = 1;
            // 
            // cbxAutoNMode
            // 
            this.cbxAutoNMode.AutoSize = true;
            this.cbxAutoNMode.Location = new System.Drawing.Point(14, 391);
            this.cbxAutoNMode.Name = "cbxAutoNMode";
            this.cbxAutoNMode.Size = new System.Drawing.Size(108, 16);
            this.cbxAutoNMode.TabIndex = 28;
            this.cbxAutoNMode.Text = "自动计算振型数";
            this.cbxAutoNMode.UseVisualStyleBackColor = true;
            this.cbxAutoNMode.CheckedChanged += new System.EventHandler(this.cbxAutoNMode_CheckedChanged);
            // 
            // cmbYield
            // 
            this.cmbYield.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYield.FormattingEnabled = true;
            this.cmbYield.Items.AddRange(new object[] {
            "性能1",
            "性能2",
            "性能3",
            "性能4",
            "性能1(广东高规)",
            "性能2(广东高规)",
            "性能3(广东高规)",
            "性能4(广东高规)"});
            this.cmbYield.Location = new System.Drawing.Point(190, 64);
            this.cmbYield.Name = "cmbYield";
            this.cmbYield.Size = new System.Drawing.Size(100, 20);
            this.cmbYield.TabIndex = 5;
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(12, 67);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(53, 12);
            this.label78.TabIndex = 4;
            this.label78.Text = "性能要求";
            // 
            // cmbTwoEq
            // 
            this.cmbTwoEq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTwoEq.FormattingEnabled = true;
            this.cmbTwoEq.Items.AddRange(new object[] {
            "单向",
            "双向"});
            this.cmbTwoEq.Location = new System.Drawing.Point(499, 444);
            this.cmbTwoEq.Name = "cmbTwoEq";
            this.cmbTwoEq.Size = new System.Drawing.Size(100, 20);
            this.cmbTwoEq.TabIndex = 46;
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(317, 447);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(113, 12);
            this.label77.TabIndex = 45;
            this.label77.Text = "计算扭转的地震方向";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label76);
            this.groupBox3.Controls.Add(this.tbxMassOffsets);
            this.groupBox3.Controls.Add(this.cmbPx);
            this.groupBox3.Controls.Add(this.label75);
            this.groupBox3.Location = new System.Drawing.Point(321, 363);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(278, 75);
            this.groupBox3.TabIndex = 44;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "偶然偏心";
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(5, 45);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(95, 12);
            this.label76.TabIndex = 2;
            this.label76.Text = "指定质量偏心(%)";
            // 
            // tbxMassOffsets
            // 
            this.tbxMassOffsets.Location = new System.Drawing.Point(113, 42);
            this.tbxMassOffsets.Name = "tbxMassOffsets";
            this.tbxMassOffsets.Size = new System.Drawing.Size(155, 21);
            this.tbxMassOffsets.TabIndex = 3;
            // 
            // cmbPx
            // 
            this.cmbPx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPx.FormattingEnabled = true;
            this.cmbPx.Items.AddRange(new object[] {
            "不考虑",
            "按以下指定偏心值考虑",
            "按回转半径自动求解偏心值"});
            this.cmbPx.Location = new System.Drawing.Point(113, 17);
            this.cmbPx.Name = "cmbPx";
            this.cmbPx.Size = new System.Drawing.Size(155, 20);
            this.cmbPx.TabIndex = 1;
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(6, 20);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(101, 12);
            this.label75.TabIndex = 0;
            this.label75.Text = "是否考虑偶然偏心";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label74);
            this.groupBox2.Controls.Add(this.tbxMaxKZColMag);
            this.groupBox2.Controls.Add(this.label73);
            this.groupBox2.Controls.Add(this.tbxMaxV0Mag);
            this.groupBox2.Controls.Add(this.label72);
            this.groupBox2.Controls.Add(this.tbxVolayer);
            this.groupBox2.Controls.Add(this.label71);
            this.groupBox2.Controls.Add(this.tbxNumVolayer);
            this.groupBox2.Location = new System.Drawing.Point(319, 225);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 129);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "框架剪力调整";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(7, 101);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(113, 12);
            this.label74.TabIndex = 6;
            this.label74.Text = "框支柱调整系数上限";
            // 
            // tbxMaxKZColMag
            // 
            this.tbxMaxKZColMag.Location = new System.Drawing.Point(170, 98);
            this.tbxMaxKZColMag.Name = "tbxMaxKZColMag";
            this.tbxMaxKZColMag.Size = new System.Drawing.Size(100, 21);
            this.tbxMaxKZColMag.TabIndex = 7;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(6, 75);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(107, 12);
            this.label73.TabIndex = 4;
            this.label73.Text = "0.2V0调整系数上限";
            // 
            // tbxMaxV0Mag
            // 
            this.tbxMaxV0Mag.Location = new System.Drawing.Point(170, 72);
            this.tbxMaxV0Mag.Name = "tbxMaxV0Mag";
            this.tbxMaxV0Mag.Size = new System.Drawing.Size(100, 21);
            this.tbxMaxV0Mag.TabIndex = 5;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(6, 49);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(125, 12);
            this.label72.TabIndex = 2;
            this.label72.Text = "剪力调整Vo所在的层号";
            // 
            // tbxVolayer
            // 
            this.tbxVolayer.Location = new System.Drawing.Point(170, 46);
            this.tbxVolayer.Name = "tbxVolayer";
            this.tbxVolayer.Size = new System.Drawing.Size(100, 21);
            this.tbxVolayer.TabIndex = 3;
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(6, 23);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(53, 12);
            this.label71.TabIndex = 0;
            this.label71.Text = "调整段数";
            // 
            // tbxNumVolayer
            // 
            this.tbxNumVolayer.Location = new System.Drawing.Point(170, 20);
            this.tbxNumVolayer.Name = "tbxNumVolayer";
            this.tbxNumVolayer.Size = new System.Drawing.Size(100, 21);
            this.tbxNumVolayer.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label70);
            this.groupBox1.Controls.Add(this.tbxRt1);
            this.groupBox1.Controls.Add(this.label69);
            this.groupBox1.Controls.Add(this.tbxLittleAtticFloorNo);
            this.groupBox1.Controls.Add(this.label68);
            this.groupBox1.Controls.Add(this.tbxLittLeatticNum);
            this.groupBox1.Location = new System.Drawing.Point(319, 139);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 80);
            this.groupBox1.TabIndex = 42;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "顶部小塔楼考虑鞭梢效应";
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(150, 25);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(53, 12);
            this.label70.TabIndex = 2;
            this.label70.Text = "放大系数";
            // 
            // tbxRt1
            // 
            this.tbxRt1.Location = new System.Drawing.Point(218, 22);
            this.tbxRt1.Name = "tbxRt1";
            this.tbxRt1.Size = new System.Drawing.Size(52, 21);
            this.tbxRt1.TabIndex = 3;
            // 
            // label69
            // 
            this.label69.AutoSize = true;
            this.label69.Location = new System.Drawing.Point(6, 53);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(65, 12);
            this.label69.TabIndex = 4;
            this.label69.Text = "小塔楼层号";
            // 
            // tbxLittleAtticFloorNo
            // 
            this.tbxLittleAtticFloorNo.Location = new System.Drawing.Point(79, 50);
            this.tbxLittleAtticFloorNo.Name = "tbxLittleAtticFloorNo";
            this.tbxLittleAtticFloorNo.Size = new System.Drawing.Size(191, 21);
            this.tbxLittleAtticFloorNo.TabIndex = 5;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Location = new System.Drawing.Point(6, 25);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(65, 12);
            this.label68.TabIndex = 0;
            this.label68.Text = "小塔楼层数";
            // 
            // tbxLittLeatticNum
            // 
            this.tbxLittLeatticNum.Location = new System.Drawing.Point(79, 22);
            this.tbxLittLeatticNum.Name = "tbxLittLeatticNum";
            this.tbxLittLeatticNum.Size = new System.Drawing.Size(52, 21);
            this.tbxLittLeatticNum.TabIndex = 1;
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(150, 394);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(41, 12);
            this.label67.TabIndex = 29;
            this.label67.Text = "振型数";
            // 
            // tbxNMode
            // 
            this.tbxNMode.Location = new System.Drawing.Point(229, 391);
            this.tbxNMode.Name = "tbxNMode";
            this.tbxNMode.Size = new System.Drawing.Size(61, 21);
            this.tbxNMode.TabIndex = 30;
            // 
            // cmbModeMethod
            // 
            this.cmbModeMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModeMethod.FormattingEnabled = true;
            this.cmbModeMethod.Items.AddRange(new object[] {
            "子空间迭代法",
            "Ritz向量法",
            "Lanczos法"});
            this.cmbModeMethod.Location = new System.Drawing.Point(190, 366);
            this.cmbModeMethod.Name = "cmbModeMethod";
            this.cmbModeMethod.Size = new System.Drawing.Size(100, 20);
            this.cmbModeMethod.TabIndex = 27;
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(12, 369);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(77, 12);
            this.label66.TabIndex = 26;
            this.label66.Text = "振型计算方法";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(12, 342);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(77, 12);
            this.label65.TabIndex = 24;
            this.label65.Text = "地震作用方向";
            // 
            // tbxEqAngle
            // 
            this.tbxEqAngle.Location = new System.Drawing.Point(115, 339);
            this.tbxEqAngle.Name = "tbxEqAngle";
            this.tbxEqAngle.Size = new System.Drawing.Size(175, 21);
            this.tbxEqAngle.TabIndex = 25;
            // 
            // btnQuake2016
            // 
            this.btnQuake2016.Location = new System.Drawing.Point(180, 310);
            this.btnQuake2016.Name = "btnQuake2016";
            this.btnQuake2016.Size = new System.Drawing.Size(110, 23);
            this.btnQuake2016.TabIndex = 23;
            this.btnQuake2016.Text = "抗震(修订)";
            this.btnQuake2016.UseVisualStyleBackColor = true;
            this.btnQuake2016.Click += new System.EventHandler(this.btnQuake2016_Click);
            // 
            // btnZonationMap
            // 
            this.btnZonationMap.Location = new System.Drawing.Point(12, 310);
            this.btnZonationMap.Name = "btnZonationMap";
            this.btnZonationMap.Size = new System.Drawing.Size(110, 23);
            this.btnZonationMap.TabIndex = 22;
            this.btnZonationMap.Text = "区划图(2015)";
            this.btnZonationMap.UseVisualStyleBackColor = true;
            this.btnZonationMap.Click += new System.EventHandler(this.btnZonationMap_Click);
            // 
            // label64
            // 
            this.label64.Location = new System.Drawing.Point(12, 279);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(179, 28);
            this.label64.TabIndex = 20;
            this.label64.Text = "影响系数曲线下降段的衰减指数(0按规范-1.5)";
            // 
            // tbxGam
            // 
            this.tbxGam.Location = new System.Drawing.Point(229, 283);
            this.tbxGam.Name = "tbxGam";
            this.tbxGam.Size = new System.Drawing.Size(61, 21);
            this.tbxGam.TabIndex = 21;
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(12, 256);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(185, 12);
            this.label63.TabIndex = 18;
            this.label63.Text = "计算地震作用的阻尼比(0.01-0.1)";
            // 
            // tbxGss
            // 
            this.tbxGss.Location = new System.Drawing.Point(229, 253);
            this.tbxGss.Name = "tbxGss";
            this.tbxGss.Size = new System.Drawing.Size(61, 21);
            this.tbxGss.TabIndex = 19;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(12, 229);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(137, 12);
            this.label62.TabIndex = 16;
            this.label62.Text = "特征周期(0按规范-6.0s)";
            // 
            // tbxPeriod
            // 
            this.tbxPeriod.Location = new System.Drawing.Point(190, 226);
            this.tbxPeriod.Name = "tbxPeriod";
            this.tbxPeriod.Size = new System.Drawing.Size(100, 21);
            this.tbxPeriod.TabIndex = 17;
            // 
            // cmbNer
            // 
            this.cmbNer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNer.FormattingEnabled = true;
            this.cmbNer.Items.AddRange(new object[] {
            "第一组",
            "第二组",
            "第三组"});
            this.cmbNer.Location = new System.Drawing.Point(190, 169);
            this.cmbNer.Name = "cmbNer";
            this.cmbNer.Size = new System.Drawing.Size(100, 20);
            this.cmbNer.TabIndex = 13;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(12, 172);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(77, 12);
            this.label61.TabIndex = 12;
            this.label61.Text = "地震设计分组";
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(317, 118);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(113, 12);
            this.label60.TabIndex = 40;
            this.label60.Text = "全楼地震力放大系数";
            // 
            // tbxEm
            // 
            this.tbxEm.Location = new System.Drawing.Point(499, 115);
            this.tbxEm.Name = "tbxEm";
            this.tbxEm.Size = new System.Drawing.Size(100, 21);
            this.tbxEm.TabIndex = 41;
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
            this.cmbKd.Location = new System.Drawing.Point(190, 143);
            this.cmbKd.Name = "cmbKd";
            this.cmbKd.Size = new System.Drawing.Size(100, 20);
            this.cmbKd.TabIndex = 11;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(12, 146);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(53, 12);
            this.label59.TabIndex = 10;
            this.label59.Text = "场地类别";
            // 
            // cmbNaf
            // 
            this.cmbNaf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNaf.FormattingEnabled = true;
            this.cmbNaf.Items.AddRange(new object[] {
            "6(0.05g)",
            "7(0.10g)",
            "7(0.15g)",
            "8(0.20g)",
            "8(0.30g)",
            "9(0.40g)"});
            this.cmbNaf.Location = new System.Drawing.Point(190, 117);
            this.cmbNaf.Name = "cmbNaf";
            this.cmbNaf.Size = new System.Drawing.Size(100, 20);
            this.cmbNaf.TabIndex = 9;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(12, 120);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(77, 12);
            this.label58.TabIndex = 8;
            this.label58.Text = "地震设防烈度";
            // 
            // cmbDetailQuake
            // 
            this.cmbDetailQuake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDetailQuake.FormattingEnabled = true;
            this.cmbDetailQuake.Items.AddRange(new object[] {
            "同抗震等级",
            "提高一级",
            "降低一级"});
            this.cmbDetailQuake.Location = new System.Drawing.Point(499, 63);
            this.cmbDetailQuake.Name = "cmbDetailQuake";
            this.cmbDetailQuake.Size = new System.Drawing.Size(100, 20);
            this.cmbDetailQuake.TabIndex = 37;
            // 
            // cmbQuakeLevel
            // 
            this.cmbQuakeLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuakeLevel.FormattingEnabled = true;
            this.cmbQuakeLevel.Items.AddRange(new object[] {
            "多遇",
            "设防",
            "罕遇"});
            this.cmbQuakeLevel.Location = new System.Drawing.Point(190, 91);
            this.cmbQuakeLevel.Name = "cmbQuakeLevel";
            this.cmbQuakeLevel.Size = new System.Drawing.Size(100, 20);
            this.cmbQuakeLevel.TabIndex = 7;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(317, 66);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(77, 12);
            this.label56.TabIndex = 36;
            this.label56.Text = "构造抗震等级";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(12, 94);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(53, 12);
            this.label57.TabIndex = 6;
            this.label57.Text = "地震水准";
            // 
            // cmbNw
            // 
            this.cmbNw.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNw.FormattingEnabled = true;
            this.cmbNw.Items.AddRange(new object[] {
            "特一级",
            "一级",
            "二级",
            "三级",
            "四级",
            "非抗震"});
            this.cmbNw.Location = new System.Drawing.Point(499, 37);
            this.cmbNw.Name = "cmbNw";
            this.cmbNw.Size = new System.Drawing.Size(100, 20);
            this.cmbNw.TabIndex = 35;
            // 
            // cmbVertQuake
            // 
            this.cmbVertQuake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVertQuake.FormattingEnabled = true;
            this.cmbVertQuake.Items.AddRange(new object[] {
            "不计算",
            "计算"});
            this.cmbVertQuake.Location = new System.Drawing.Point(190, 37);
            this.cmbVertQuake.Name = "cmbVertQuake";
            this.cmbVertQuake.Size = new System.Drawing.Size(100, 20);
            this.cmbVertQuake.TabIndex = 3;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(317, 40);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(89, 12);
            this.label54.TabIndex = 34;
            this.label54.Text = "剪力墙抗震等级";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(12, 40);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(101, 12);
            this.label55.TabIndex = 2;
            this.label55.Text = "是否计算竖向振型";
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
            this.cmbNf.Location = new System.Drawing.Point(499, 11);
            this.cmbNf.Name = "cmbNf";
            this.cmbNf.Size = new System.Drawing.Size(100, 20);
            this.cmbNf.TabIndex = 33;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(317, 92);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(77, 12);
            this.label26.TabIndex = 38;
            this.label26.Text = "周期折减系数";
            // 
            // cmbMear
            // 
            this.cmbMear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMear.FormattingEnabled = true;
            this.cmbMear.Items.AddRange(new object[] {
            "不计算",
            "只计算水平地震",
            "计算水平和竖向地震"});
            this.cmbMear.Location = new System.Drawing.Point(142, 11);
            this.cmbMear.Name = "cmbMear";
            this.cmbMear.Size = new System.Drawing.Size(148, 20);
            this.cmbMear.TabIndex = 1;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(12, 199);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(191, 12);
            this.label27.TabIndex = 14;
            this.label27.Text = "地震影响系数最大值(0按规范-2.0)";
            // 
            // tbxTc
            // 
            this.tbxTc.Location = new System.Drawing.Point(499, 89);
            this.tbxTc.Name = "tbxTc";
            this.tbxTc.Size = new System.Drawing.Size(100, 21);
            this.tbxTc.TabIndex = 39;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(317, 14);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(77, 12);
            this.label28.TabIndex = 32;
            this.label28.Text = "框架抗震等级";
            // 
            // tbxHornQuakeMaxValue
            // 
            this.tbxHornQuakeMaxValue.Location = new System.Drawing.Point(229, 196);
            this.tbxHornQuakeMaxValue.Name = "tbxHornQuakeMaxValue";
            this.tbxHornQuakeMaxValue.Size = new System.Drawing.Size(61, 21);
            this.tbxHornQuakeMaxValue.TabIndex = 15;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(12, 14);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(77, 12);
            this.label29.TabIndex = 0;
            this.label29.Text = "是否计算地震";
            // 
            // tabPageWindInform
            // 
            this.tabPageWindInform.Controls.Add(this.tbxWindMagCoef);
            this.tabPageWindInform.Controls.Add(this.label96);
            this.tabPageWindInform.Controls.Add(this.tbxGssConfort);
            this.tabPageWindInform.Controls.Add(this.label93);
            this.tabPageWindInform.Controls.Add(this.tbxMbwlConfort);
            this.tabPageWindInform.Controls.Add(this.label95);
            this.tabPageWindInform.Controls.Add(this.groupBox6);
            this.tabPageWindInform.Controls.Add(this.groupBox5);
            this.tabPageWindInform.Controls.Add(this.tbxWindAngle);
            this.tabPageWindInform.Controls.Add(this.label30);
            this.tabPageWindInform.Controls.Add(this.tbxWindT);
            this.tabPageWindInform.Controls.Add(this.label31);
            this.tabPageWindInform.Controls.Add(this.groupBox4);
            this.tabPageWindInform.Controls.Add(this.cmbSrg);
            this.tabPageWindInform.Controls.Add(this.label81);
            this.tabPageWindInform.Controls.Add(this.tbxGssWind);
            this.tabPageWindInform.Controls.Add(this.label80);
            this.tabPageWindInform.Controls.Add(this.tbxHeight);
            this.tabPageWindInform.Controls.Add(this.label32);
            this.tabPageWindInform.Controls.Add(this.cmbMWin);
            this.tabPageWindInform.Controls.Add(this.label79);
            this.tabPageWindInform.Controls.Add(this.tbxMbwl);
            this.tabPageWindInform.Controls.Add(this.label33);
            this.tabPageWindInform.Location = new System.Drawing.Point(4, 22);
            this.tabPageWindInform.Name = "tabPageWindInform";
            this.tabPageWindInform.Size = new System.Drawing.Size(613, 473);
            this.tabPageWindInform.TabIndex = 2;
            this.tabPageWindInform.Text = "风计算信息";
            this.tabPageWindInform.UseVisualStyleBackColor = true;
            // 
            // tbxWindMagCoef
            // 
            this.tbxWindMagCoef.Location = new System.Drawing.Point(238, 414);
            this.tbxWindMagCoef.Name = "tbxWindMagCoef";
            this.tbxWindMagCoef.Size = new System.Drawing.Size(102, 21);
            this.tbxWindMagCoef.TabIndex = 22;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Location = new System.Drawing.Point(12, 417);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(185, 12);
            this.label96.TabIndex = 21;
            this.label96.Text = "承载力设计时风荷载效应放大系数";
            // 
            // tbxGssConfort
            // 
            this.tbxGssConfort.Location = new System.Drawing.Point(489, 388);
            this.tbxGssConfort.Name = "tbxGssConfort";
            this.tbxGssConfort.Size = new System.Drawing.Size(110, 21);
            this.tbxGssConfort.TabIndex = 20;
            // 
            // label93
            // 
            this.label93.Location = new System.Drawing.Point(382, 386);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(105, 29);
            this.label93.TabIndex = 19;
            this.label93.Text = "计算舒适度的结构阻尼比(0.01-0.1)";
            // 
            // tbxMbwlConfort
            // 
            this.tbxMbwlConfort.Location = new System.Drawing.Point(129, 388);
            this.tbxMbwlConfort.Name = "tbxMbwlConfort";
            this.tbxMbwlConfort.Size = new System.Drawing.Size(211, 21);
            this.tbxMbwlConfort.TabIndex = 18;
            // 
            // label95
            // 
            this.label95.Location = new System.Drawing.Point(12, 386);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(101, 29);
            this.label95.TabIndex = 17;
            this.label95.Text = "计算舒适度的基本风压(kN/m2)";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tbxSt);
            this.groupBox6.Controls.Add(this.label92);
            this.groupBox6.Controls.Add(this.cmbTortWind);
            this.groupBox6.Controls.Add(this.label94);
            this.groupBox6.Location = new System.Drawing.Point(14, 332);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(585, 48);
            this.groupBox6.TabIndex = 16;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "扭转风振效应";
            // 
            // tbxSt
            // 
            this.tbxSt.Location = new System.Drawing.Point(475, 18);
            this.tbxSt.Name = "tbxSt";
            this.tbxSt.Size = new System.Drawing.Size(101, 21);
            this.tbxSt.TabIndex = 3;
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Location = new System.Drawing.Point(368, 21);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(101, 12);
            this.label92.TabIndex = 2;
            this.label92.Text = "第1阶扭转周期(s)";
            // 
            // cmbTortWind
            // 
            this.cmbTortWind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTortWind.FormattingEnabled = true;
            this.cmbTortWind.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbTortWind.Location = new System.Drawing.Point(224, 18);
            this.cmbTortWind.Name = "cmbTortWind";
            this.cmbTortWind.Size = new System.Drawing.Size(102, 20);
            this.cmbTortWind.TabIndex = 1;
            // 
            // label94
            // 
            this.label94.AutoSize = true;
            this.label94.Location = new System.Drawing.Point(6, 21);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(125, 12);
            this.label94.TabIndex = 0;
            this.label94.Text = "是否考虑扭转风振影响";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.tbxBbs);
            this.groupBox5.Controls.Add(this.label91);
            this.groupBox5.Controls.Add(this.cmbStructSectType);
            this.groupBox5.Controls.Add(this.label90);
            this.groupBox5.Controls.Add(this.cmbCrossWind);
            this.groupBox5.Controls.Add(this.label89);
            this.groupBox5.Location = new System.Drawing.Point(14, 255);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(585, 73);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "横风振效应";
            // 
            // tbxBbs
            // 
            this.tbxBbs.Location = new System.Drawing.Point(224, 42);
            this.tbxBbs.Name = "tbxBbs";
            this.tbxBbs.Size = new System.Drawing.Size(352, 21);
            this.tbxBbs.TabIndex = 5;
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Location = new System.Drawing.Point(6, 45);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(197, 12);
            this.label91.TabIndex = 4;
            this.label91.Text = "角沿修正比例b/B(+为削角,-为凹角)";
            // 
            // cmbStructSectType
            // 
            this.cmbStructSectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStructSectType.FormattingEnabled = true;
            this.cmbStructSectType.Items.AddRange(new object[] {
            "矩形",
            "圆形"});
            this.cmbStructSectType.Location = new System.Drawing.Point(475, 16);
            this.cmbStructSectType.Name = "cmbStructSectType";
            this.cmbStructSectType.Size = new System.Drawing.Size(101, 20);
            this.cmbStructSectType.TabIndex = 3;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Location = new System.Drawing.Point(368, 19);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(77, 12);
            this.label90.TabIndex = 2;
            this.label90.Text = "结构截面类型";
            // 
            // cmbCrossWind
            // 
            this.cmbCrossWind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCrossWind.FormattingEnabled = true;
            this.cmbCrossWind.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbCrossWind.Location = new System.Drawing.Point(224, 16);
            this.cmbCrossWind.Name = "cmbCrossWind";
            this.cmbCrossWind.Size = new System.Drawing.Size(102, 20);
            this.cmbCrossWind.TabIndex = 1;
            // 
            // label89
            // 
            this.label89.AutoSize = true;
            this.label89.Location = new System.Drawing.Point(6, 19);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(137, 12);
            this.label89.TabIndex = 0;
            this.label89.Text = "是否考虑横风向风振影响";
            // 
            // tbxWindAngle
            // 
            this.tbxWindAngle.Location = new System.Drawing.Point(59, 228);
            this.tbxWindAngle.Name = "tbxWindAngle";
            this.tbxWindAngle.Size = new System.Drawing.Size(192, 21);
            this.tbxWindAngle.TabIndex = 12;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(12, 234);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(41, 12);
            this.label30.TabIndex = 11;
            this.label30.Text = "风方向";
            // 
            // tbxWindT
            // 
            this.tbxWindT.Location = new System.Drawing.Point(390, 228);
            this.tbxWindT.Name = "tbxWindT";
            this.tbxWindT.Size = new System.Drawing.Size(209, 21);
            this.tbxWindT.TabIndex = 14;
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(267, 227);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(125, 27);
            this.label31.TabIndex = 13;
            this.label31.Text = "结构自振基本周期(s) (填0按经验公式计算)";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbxSc3);
            this.groupBox4.Controls.Add(this.label87);
            this.groupBox4.Controls.Add(this.tbxHf3);
            this.groupBox4.Controls.Add(this.label88);
            this.groupBox4.Controls.Add(this.tbxSc2);
            this.groupBox4.Controls.Add(this.label85);
            this.groupBox4.Controls.Add(this.tbxHf2);
            this.groupBox4.Controls.Add(this.label86);
            this.groupBox4.Controls.Add(this.tbxSc1);
            this.groupBox4.Controls.Add(this.label84);
            this.groupBox4.Controls.Add(this.tbxHf1);
            this.groupBox4.Controls.Add(this.label83);
            this.groupBox4.Controls.Add(this.tbxNdss);
            this.groupBox4.Controls.Add(this.label82);
            this.groupBox4.Location = new System.Drawing.Point(14, 91);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(585, 129);
            this.groupBox4.TabIndex = 10;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "风体型系数(结构体型沿高度方向变化时可分段输入)";
            // 
            // tbxSc3
            // 
            this.tbxSc3.Location = new System.Drawing.Point(376, 98);
            this.tbxSc3.Name = "tbxSc3";
            this.tbxSc3.Size = new System.Drawing.Size(200, 21);
            this.tbxSc3.TabIndex = 13;
            // 
            // label87
            // 
            this.label87.AutoSize = true;
            this.label87.Location = new System.Drawing.Point(253, 101);
            this.label87.Name = "label87";
            this.label87.Size = new System.Drawing.Size(83, 12);
            this.label87.TabIndex = 12;
            this.label87.Text = "第3段体型系数";
            // 
            // tbxHf3
            // 
            this.tbxHf3.Location = new System.Drawing.Point(154, 98);
            this.tbxHf3.Name = "tbxHf3";
            this.tbxHf3.Size = new System.Drawing.Size(83, 21);
            this.tbxHf3.TabIndex = 11;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Location = new System.Drawing.Point(9, 101);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(131, 12);
            this.label88.TabIndex = 10;
            this.label88.Text = "第3段体型系数最高层号";
            // 
            // tbxSc2
            // 
            this.tbxSc2.Location = new System.Drawing.Point(376, 72);
            this.tbxSc2.Name = "tbxSc2";
            this.tbxSc2.Size = new System.Drawing.Size(200, 21);
            this.tbxSc2.TabIndex = 9;
            // 
            // label85
            // 
            this.label85.AutoSize = true;
            this.label85.Location = new System.Drawing.Point(253, 75);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(83, 12);
            this.label85.TabIndex = 8;
            this.label85.Text = "第2段体型系数";
            // 
            // tbxHf2
            // 
            this.tbxHf2.Location = new System.Drawing.Point(154, 72);
            this.tbxHf2.Name = "tbxHf2";
            this.tbxHf2.Size = new System.Drawing.Size(83, 21);
            this.tbxHf2.TabIndex = 7;
            // 
            // label86
            // 
            this.label86.AutoSize = true;
            this.label86.Location = new System.Drawing.Point(9, 75);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(131, 12);
            this.label86.TabIndex = 6;
            this.label86.Text = "第2段体型系数最高层号";
            // 
            // tbxSc1
            // 
            this.tbxSc1.Location = new System.Drawing.Point(376, 46);
            this.tbxSc1.Name = "tbxSc1";
            this.tbxSc1.Size = new System.Drawing.Size(200, 21);
            this.tbxSc1.TabIndex = 5;
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(253, 49);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(83, 12);
            this.label84.TabIndex = 4;
            this.label84.Text = "第1段体型系数";
            // 
            // tbxHf1
            // 
            this.tbxHf1.Location = new System.Drawing.Point(154, 46);
            this.tbxHf1.Name = "tbxHf1";
            this.tbxHf1.Size = new System.Drawing.Size(83, 21);
            this.tbxHf1.TabIndex = 3;
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(9, 49);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(131, 12);
            this.label83.TabIndex = 2;
            this.label83.Text = "第1段体型系数最高层号";
            // 
            // tbxNdss
            // 
            this.tbxNdss.Location = new System.Drawing.Point(154, 20);
            this.tbxNdss.Name = "tbxNdss";
            this.tbxNdss.Size = new System.Drawing.Size(83, 21);
            this.tbxNdss.TabIndex = 1;
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Location = new System.Drawing.Point(9, 23);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(71, 12);
            this.label82.TabIndex = 0;
            this.label82.Text = "分段数(≤3)";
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
            this.cmbSrg.Location = new System.Drawing.Point(129, 63);
            this.cmbSrg.Name = "cmbSrg";
            this.cmbSrg.Size = new System.Drawing.Size(122, 20);
            this.cmbSrg.TabIndex = 7;
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(12, 66);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(65, 12);
            this.label81.TabIndex = 6;
            this.label81.Text = "地面粗糙度";
            // 
            // tbxGssWind
            // 
            this.tbxGssWind.Location = new System.Drawing.Point(489, 37);
            this.tbxGssWind.Name = "tbxGssWind";
            this.tbxGssWind.Size = new System.Drawing.Size(110, 21);
            this.tbxGssWind.TabIndex = 5;
            // 
            // label80
            // 
            this.label80.Location = new System.Drawing.Point(382, 34);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(105, 29);
            this.label80.TabIndex = 4;
            this.label80.Text = "计算风荷载的结构阻尼比(0.01-0.1)";
            // 
            // tbxHeight
            // 
            this.tbxHeight.Location = new System.Drawing.Point(489, 63);
            this.tbxHeight.Name = "tbxHeight";
            this.tbxHeight.Size = new System.Drawing.Size(110, 21);
            this.tbxHeight.TabIndex = 9;
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(274, 66);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(209, 12);
            this.label32.TabIndex = 8;
            this.label32.Text = "坡地建筑1层相对风为0处的标高(m)";
            // 
            // cmbMWin
            // 
            this.cmbMWin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMWin.FormattingEnabled = true;
            this.cmbMWin.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbMWin.Location = new System.Drawing.Point(129, 11);
            this.cmbMWin.Name = "cmbMWin";
            this.cmbMWin.Size = new System.Drawing.Size(122, 20);
            this.cmbMWin.TabIndex = 1;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(12, 14);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(101, 12);
            this.label79.TabIndex = 0;
            this.label79.Text = "是否自动导算风力";
            // 
            // tbxMbwl
            // 
            this.tbxMbwl.Location = new System.Drawing.Point(129, 37);
            this.tbxMbwl.Name = "tbxMbwl";
            this.tbxMbwl.Size = new System.Drawing.Size(211, 21);
            this.tbxMbwl.TabIndex = 3;
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(12, 34);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(101, 29);
            this.label33.TabIndex = 2;
            this.label33.Text = "计算风荷载的基本风压(kN/m2)";
            // 
            // tabPageCoefInform
            // 
            this.tabPageCoefInform.Controls.Add(this.label139);
            this.tabPageCoefInform.Controls.Add(this.dgViewForceCoef);
            this.tabPageCoefInform.Controls.Add(this.tbxLiveMagCoef);
            this.tabPageCoefInform.Controls.Add(this.label110);
            this.tabPageCoefInform.Controls.Add(this.groupBox9);
            this.tabPageCoefInform.Controls.Add(this.groupBox8);
            this.tabPageCoefInform.Controls.Add(this.tbxCastColWallMagCoef);
            this.tabPageCoefInform.Controls.Add(this.label101);
            this.tabPageCoefInform.Controls.Add(this.tbxTb);
            this.tabPageCoefInform.Controls.Add(this.label100);
            this.tabPageCoefInform.Controls.Add(this.tbxBt);
            this.tabPageCoefInform.Controls.Add(this.label99);
            this.tabPageCoefInform.Controls.Add(this.groupBox7);
            this.tabPageCoefInform.Controls.Add(this.tbxBlz);
            this.tabPageCoefInform.Controls.Add(this.label36);
            this.tabPageCoefInform.Controls.Add(this.tbxBeamEqMag);
            this.tabPageCoefInform.Controls.Add(this.label37);
            this.tabPageCoefInform.Location = new System.Drawing.Point(4, 22);
            this.tabPageCoefInform.Name = "tabPageCoefInform";
            this.tabPageCoefInform.Size = new System.Drawing.Size(613, 473);
            this.tabPageCoefInform.TabIndex = 3;
            this.tabPageCoefInform.Text = "调整信息";
            this.tabPageCoefInform.UseVisualStyleBackColor = true;
            // 
            // label139
            // 
            this.label139.AutoSize = true;
            this.label139.Location = new System.Drawing.Point(321, 425);
            this.label139.Name = "label139";
            this.label139.Size = new System.Drawing.Size(281, 12);
            this.label139.TabIndex = 16;
            this.label139.Text = "注意：GSSAP自动考虑(1.35恒载+ψLγL活载)的组合";
            this.label139.Visible = false;
            // 
            // dgViewForceCoef
            // 
            this.dgViewForceCoef.AllowUserToAddRows = false;
            this.dgViewForceCoef.AllowUserToDeleteRows = false;
            this.dgViewForceCoef.AllowUserToResizeColumns = false;
            this.dgViewForceCoef.AllowUserToResizeRows = false;
            this.dgViewForceCoef.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgViewForceCoef.ColumnHeadersVisible = false;
            this.dgViewForceCoef.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCoef});
            this.dgViewForceCoef.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgViewForceCoef.Location = new System.Drawing.Point(323, 11);
            this.dgViewForceCoef.MultiSelect = false;
            this.dgViewForceCoef.Name = "dgViewForceCoef";
            this.dgViewForceCoef.RowHeadersWidth = 182;
            this.dgViewForceCoef.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dgViewForceCoef.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewForceCoef.RowTemplate.Height = 23;
            this.dgViewForceCoef.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgViewForceCoef.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgViewForceCoef.ShowCellErrors = false;
            this.dgViewForceCoef.ShowCellToolTips = false;
            this.dgViewForceCoef.ShowEditingIcon = false;
            this.dgViewForceCoef.ShowRowErrors = false;
            this.dgViewForceCoef.Size = new System.Drawing.Size(277, 404);
            this.dgViewForceCoef.TabIndex = 15;
            // 
            // ColumnCoef
            // 
            this.ColumnCoef.HeaderText = "系数";
            this.ColumnCoef.Name = "ColumnCoef";
            this.ColumnCoef.Width = 90;
            // 
            // tbxLiveMagCoef
            // 
            this.tbxLiveMagCoef.Location = new System.Drawing.Point(209, 115);
            this.tbxLiveMagCoef.Name = "tbxLiveMagCoef";
            this.tbxLiveMagCoef.Size = new System.Drawing.Size(100, 21);
            this.tbxLiveMagCoef.TabIndex = 9;
            // 
            // label110
            // 
            this.label110.AutoSize = true;
            this.label110.Location = new System.Drawing.Point(12, 118);
            this.label110.Name = "label110";
            this.label110.Size = new System.Drawing.Size(185, 12);
            this.label110.TabIndex = 8;
            this.label110.Text = "考虑结构使用年限的活载调整系数";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.tbxBm);
            this.groupBox9.Controls.Add(this.label109);
            this.groupBox9.Controls.Add(this.cmbMaxArange);
            this.groupBox9.Controls.Add(this.label108);
            this.groupBox9.Location = new System.Drawing.Point(12, 224);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(297, 74);
            this.groupBox9.TabIndex = 13;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "活荷载不利布置";
            // 
            // tbxBm
            // 
            this.tbxBm.Location = new System.Drawing.Point(197, 43);
            this.tbxBm.Name = "tbxBm";
            this.tbxBm.Size = new System.Drawing.Size(91, 21);
            this.tbxBm.TabIndex = 3;
            // 
            // label109
            // 
            this.label109.AutoSize = true;
            this.label109.Location = new System.Drawing.Point(9, 46);
            this.label109.Name = "label109";
            this.label109.Size = new System.Drawing.Size(167, 12);
            this.label109.TabIndex = 2;
            this.label109.Text = "梁跨中弯矩放大系数(1.0-1.5)";
            // 
            // cmbMaxArange
            // 
            this.cmbMaxArange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMaxArange.FormattingEnabled = true;
            this.cmbMaxArange.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbMaxArange.Location = new System.Drawing.Point(197, 17);
            this.cmbMaxArange.Name = "cmbMaxArange";
            this.cmbMaxArange.Size = new System.Drawing.Size(91, 20);
            this.cmbMaxArange.TabIndex = 1;
            // 
            // label108
            // 
            this.label108.AutoSize = true;
            this.label108.Location = new System.Drawing.Point(9, 20);
            this.label108.Name = "label108";
            this.label108.Size = new System.Drawing.Size(101, 12);
            this.label108.TabIndex = 0;
            this.label108.Text = "考虑荷载不利布置";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.tbxLiveDiscount6);
            this.groupBox8.Controls.Add(this.label106);
            this.groupBox8.Controls.Add(this.tbxLiveDiscount3);
            this.groupBox8.Controls.Add(this.label107);
            this.groupBox8.Controls.Add(this.tbxLiveDiscount5);
            this.groupBox8.Controls.Add(this.label104);
            this.groupBox8.Controls.Add(this.tbxLiveDiscount2);
            this.groupBox8.Controls.Add(this.label105);
            this.groupBox8.Controls.Add(this.tbxLiveDiscount4);
            this.groupBox8.Controls.Add(this.label103);
            this.groupBox8.Controls.Add(this.tbxLiveDiscount1);
            this.groupBox8.Controls.Add(this.label102);
            this.groupBox8.Controls.Add(this.cmbLive);
            this.groupBox8.Controls.Add(this.label35);
            this.groupBox8.Location = new System.Drawing.Point(14, 304);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(295, 130);
            this.groupBox8.TabIndex = 14;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "墙柱活荷载折减时计算截面以上层数及其折减系数";
            // 
            // tbxLiveDiscount6
            // 
            this.tbxLiveDiscount6.Location = new System.Drawing.Point(213, 98);
            this.tbxLiveDiscount6.Name = "tbxLiveDiscount6";
            this.tbxLiveDiscount6.Size = new System.Drawing.Size(73, 21);
            this.tbxLiveDiscount6.TabIndex = 13;
            // 
            // label106
            // 
            this.label106.AutoSize = true;
            this.label106.Location = new System.Drawing.Point(156, 101);
            this.label106.Name = "label106";
            this.label106.Size = new System.Drawing.Size(41, 12);
            this.label106.TabIndex = 12;
            this.label106.Text = " >20层";
            // 
            // tbxLiveDiscount3
            // 
            this.tbxLiveDiscount3.Location = new System.Drawing.Point(80, 98);
            this.tbxLiveDiscount3.Name = "tbxLiveDiscount3";
            this.tbxLiveDiscount3.Size = new System.Drawing.Size(73, 21);
            this.tbxLiveDiscount3.TabIndex = 7;
            // 
            // label107
            // 
            this.label107.AutoSize = true;
            this.label107.Location = new System.Drawing.Point(6, 101);
            this.label107.Name = "label107";
            this.label107.Size = new System.Drawing.Size(35, 12);
            this.label107.TabIndex = 6;
            this.label107.Text = "4-5层";
            // 
            // tbxLiveDiscount5
            // 
            this.tbxLiveDiscount5.Location = new System.Drawing.Point(213, 72);
            this.tbxLiveDiscount5.Name = "tbxLiveDiscount5";
            this.tbxLiveDiscount5.Size = new System.Drawing.Size(73, 21);
            this.tbxLiveDiscount5.TabIndex = 11;
            // 
            // label104
            // 
            this.label104.AutoSize = true;
            this.label104.Location = new System.Drawing.Point(162, 75);
            this.label104.Name = "label104";
            this.label104.Size = new System.Drawing.Size(41, 12);
            this.label104.TabIndex = 10;
            this.label104.Text = "9-20层";
            // 
            // tbxLiveDiscount2
            // 
            this.tbxLiveDiscount2.Location = new System.Drawing.Point(80, 72);
            this.tbxLiveDiscount2.Name = "tbxLiveDiscount2";
            this.tbxLiveDiscount2.Size = new System.Drawing.Size(73, 21);
            this.tbxLiveDiscount2.TabIndex = 5;
            // 
            // label105
            // 
            this.label105.AutoSize = true;
            this.label105.Location = new System.Drawing.Point(6, 75);
            this.label105.Name = "label105";
            this.label105.Size = new System.Drawing.Size(35, 12);
            this.label105.TabIndex = 4;
            this.label105.Text = "2-3层";
            // 
            // tbxLiveDiscount4
            // 
            this.tbxLiveDiscount4.Location = new System.Drawing.Point(213, 46);
            this.tbxLiveDiscount4.Name = "tbxLiveDiscount4";
            this.tbxLiveDiscount4.Size = new System.Drawing.Size(73, 21);
            this.tbxLiveDiscount4.TabIndex = 9;
            // 
            // label103
            // 
            this.label103.AutoSize = true;
            this.label103.Location = new System.Drawing.Point(162, 49);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(35, 12);
            this.label103.TabIndex = 8;
            this.label103.Text = "6-8层";
            // 
            // tbxLiveDiscount1
            // 
            this.tbxLiveDiscount1.Location = new System.Drawing.Point(80, 46);
            this.tbxLiveDiscount1.Name = "tbxLiveDiscount1";
            this.tbxLiveDiscount1.Size = new System.Drawing.Size(73, 21);
            this.tbxLiveDiscount1.TabIndex = 3;
            // 
            // label102
            // 
            this.label102.AutoSize = true;
            this.label102.Location = new System.Drawing.Point(6, 49);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(23, 12);
            this.label102.TabIndex = 2;
            this.label102.Text = "1层";
            // 
            // cmbLive
            // 
            this.cmbLive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLive.FormattingEnabled = true;
            this.cmbLive.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbLive.Location = new System.Drawing.Point(80, 20);
            this.cmbLive.Name = "cmbLive";
            this.cmbLive.Size = new System.Drawing.Size(73, 20);
            this.cmbLive.TabIndex = 1;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(6, 23);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(53, 12);
            this.label35.TabIndex = 0;
            this.label35.Text = "是否折减";
            // 
            // tbxCastColWallMagCoef
            // 
            this.tbxCastColWallMagCoef.Location = new System.Drawing.Point(240, 141);
            this.tbxCastColWallMagCoef.Name = "tbxCastColWallMagCoef";
            this.tbxCastColWallMagCoef.Size = new System.Drawing.Size(69, 21);
            this.tbxCastColWallMagCoef.TabIndex = 11;
            // 
            // label101
            // 
            this.label101.AutoSize = true;
            this.label101.Location = new System.Drawing.Point(12, 144);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(227, 12);
            this.label101.TabIndex = 10;
            this.label101.Text = "装配式现浇墙柱地震内力放大系数(1-1.5)";
            // 
            // tbxTb
            // 
            this.tbxTb.Location = new System.Drawing.Point(209, 89);
            this.tbxTb.Name = "tbxTb";
            this.tbxTb.Size = new System.Drawing.Size(100, 21);
            this.tbxTb.TabIndex = 7;
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Location = new System.Drawing.Point(12, 92);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(143, 12);
            this.label100.TabIndex = 6;
            this.label100.Text = "梁扭矩折减系数(0.4-1.0)";
            // 
            // tbxBt
            // 
            this.tbxBt.Location = new System.Drawing.Point(209, 63);
            this.tbxBt.Name = "tbxBt";
            this.tbxBt.Size = new System.Drawing.Size(100, 21);
            this.tbxBt.TabIndex = 5;
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Location = new System.Drawing.Point(12, 66);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(155, 12);
            this.label99.TabIndex = 4;
            this.label99.Text = "梁端弯矩调幅系数(0.7-1.0)";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tbxBk800);
            this.groupBox7.Controls.Add(this.label98);
            this.groupBox7.Controls.Add(this.tbxBk);
            this.groupBox7.Controls.Add(this.label97);
            this.groupBox7.Location = new System.Drawing.Point(12, 166);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(297, 52);
            this.groupBox7.TabIndex = 12;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "中梁刚度放大系数(1.0-2.0)";
            // 
            // tbxBk800
            // 
            this.tbxBk800.Location = new System.Drawing.Point(228, 19);
            this.tbxBk800.Name = "tbxBk800";
            this.tbxBk800.Size = new System.Drawing.Size(60, 21);
            this.tbxBk800.TabIndex = 3;
            // 
            // label98
            // 
            this.label98.AutoSize = true;
            this.label98.Location = new System.Drawing.Point(173, 22);
            this.label98.Name = "label98";
            this.label98.Size = new System.Drawing.Size(47, 12);
            this.label98.TabIndex = 2;
            this.label98.Text = "≥800时";
            // 
            // tbxBk
            // 
            this.tbxBk.Location = new System.Drawing.Point(82, 19);
            this.tbxBk.Name = "tbxBk";
            this.tbxBk.Size = new System.Drawing.Size(73, 21);
            this.tbxBk.TabIndex = 1;
            // 
            // label97
            // 
            this.label97.AutoSize = true;
            this.label97.Location = new System.Drawing.Point(9, 22);
            this.label97.Name = "label97";
            this.label97.Size = new System.Drawing.Size(65, 12);
            this.label97.TabIndex = 0;
            this.label97.Text = "梁高<800时";
            // 
            // tbxBlz
            // 
            this.tbxBlz.Location = new System.Drawing.Point(209, 37);
            this.tbxBlz.Name = "tbxBlz";
            this.tbxBlz.Size = new System.Drawing.Size(100, 21);
            this.tbxBlz.TabIndex = 3;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(12, 40);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(179, 12);
            this.label36.TabIndex = 2;
            this.label36.Text = "地震连梁刚度折减系数(0.3-1.0)";
            // 
            // tbxBeamEqMag
            // 
            this.tbxBeamEqMag.Location = new System.Drawing.Point(209, 11);
            this.tbxBeamEqMag.Name = "tbxBeamEqMag";
            this.tbxBeamEqMag.Size = new System.Drawing.Size(100, 21);
            this.tbxBeamEqMag.TabIndex = 1;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(12, 14);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(191, 12);
            this.label37.TabIndex = 0;
            this.label37.Text = "转换梁地震内力增大系数(1.0-2.0)";
            // 
            // tabPageMaterialInform
            // 
            this.tabPageMaterialInform.Controls.Add(this.label138);
            this.tabPageMaterialInform.Controls.Add(this.tbxCncThermdilatation);
            this.tabPageMaterialInform.Controls.Add(this.label137);
            this.tabPageMaterialInform.Controls.Add(this.tbxSteelThermdilatation);
            this.tabPageMaterialInform.Controls.Add(this.label136);
            this.tabPageMaterialInform.Controls.Add(this.tbxRn);
            this.tabPageMaterialInform.Controls.Add(this.label135);
            this.tabPageMaterialInform.Controls.Add(this.cmbSectionSteelNo);
            this.tabPageMaterialInform.Controls.Add(this.label134);
            this.tabPageMaterialInform.Controls.Add(this.tbxSlabProtect);
            this.tabPageMaterialInform.Controls.Add(this.label132);
            this.tabPageMaterialInform.Controls.Add(this.tbxWallProtect);
            this.tabPageMaterialInform.Controls.Add(this.label133);
            this.tabPageMaterialInform.Controls.Add(this.tbxAca);
            this.tabPageMaterialInform.Controls.Add(this.label130);
            this.tabPageMaterialInform.Controls.Add(this.tbxBcb);
            this.tabPageMaterialInform.Controls.Add(this.label131);
            this.tabPageMaterialInform.Controls.Add(this.tbxSlabSteel);
            this.tabPageMaterialInform.Controls.Add(this.label129);
            this.tabPageMaterialInform.Controls.Add(this.tbxHiddenColHoop);
            this.tabPageMaterialInform.Controls.Add(this.label128);
            this.tabPageMaterialInform.Controls.Add(this.tbxJw);
            this.tabPageMaterialInform.Controls.Add(this.label49);
            this.tabPageMaterialInform.Controls.Add(this.tbxIw);
            this.tabPageMaterialInform.Controls.Add(this.label127);
            this.tabPageMaterialInform.Controls.Add(this.tbxJc);
            this.tabPageMaterialInform.Controls.Add(this.label39);
            this.tabPageMaterialInform.Controls.Add(this.tbxIc);
            this.tabPageMaterialInform.Controls.Add(this.label48);
            this.tabPageMaterialInform.Controls.Add(this.tbxJb);
            this.tabPageMaterialInform.Controls.Add(this.label47);
            this.tabPageMaterialInform.Controls.Add(this.tbxIb);
            this.tabPageMaterialInform.Controls.Add(this.label46);
            this.tabPageMaterialInform.Controls.Add(this.cmbSteelNo);
            this.tabPageMaterialInform.Controls.Add(this.label38);
            this.tabPageMaterialInform.Controls.Add(this.tbxGs);
            this.tabPageMaterialInform.Controls.Add(this.label40);
            this.tabPageMaterialInform.Controls.Add(this.tbxGc);
            this.tabPageMaterialInform.Controls.Add(this.label41);
            this.tabPageMaterialInform.Location = new System.Drawing.Point(4, 22);
            this.tabPageMaterialInform.Name = "tabPageMaterialInform";
            this.tabPageMaterialInform.Size = new System.Drawing.Size(613, 473);
            this.tabPageMaterialInform.TabIndex = 4;
            this.tabPageMaterialInform.Text = "材料信息";
            this.tabPageMaterialInform.UseVisualStyleBackColor = true;
            // 
            // label138
            // 
            this.label138.AutoSize = true;
            this.label138.Location = new System.Drawing.Point(12, 395);
            this.label138.Name = "label138";
            this.label138.Size = new System.Drawing.Size(233, 12);
            this.label138.TabIndex = 80;
            this.label138.Text = "注意：本版本保护层厚度应按2010混规输入";
            // 
            // tbxCncThermdilatation
            // 
            this.tbxCncThermdilatation.Location = new System.Drawing.Point(211, 349);
            this.tbxCncThermdilatation.Name = "tbxCncThermdilatation";
            this.tbxCncThermdilatation.Size = new System.Drawing.Size(100, 21);
            this.tbxCncThermdilatation.TabIndex = 27;
            // 
            // label137
            // 
            this.label137.AutoSize = true;
            this.label137.Location = new System.Drawing.Point(12, 352);
            this.label137.Name = "label137";
            this.label137.Size = new System.Drawing.Size(137, 12);
            this.label137.TabIndex = 26;
            this.label137.Text = "混凝土热膨胀系数(1/℃)";
            // 
            // tbxSteelThermdilatation
            // 
            this.tbxSteelThermdilatation.Location = new System.Drawing.Point(499, 115);
            this.tbxSteelThermdilatation.Name = "tbxSteelThermdilatation";
            this.tbxSteelThermdilatation.Size = new System.Drawing.Size(100, 21);
            this.tbxSteelThermdilatation.TabIndex = 37;
            // 
            // label136
            // 
            this.label136.AutoSize = true;
            this.label136.Location = new System.Drawing.Point(317, 118);
            this.label136.Name = "label136";
            this.label136.Size = new System.Drawing.Size(113, 12);
            this.label136.TabIndex = 36;
            this.label136.Text = "钢热膨胀系数(1/℃)";
            // 
            // tbxRn
            // 
            this.tbxRn.Location = new System.Drawing.Point(499, 89);
            this.tbxRn.Name = "tbxRn";
            this.tbxRn.Size = new System.Drawing.Size(100, 21);
            this.tbxRn.TabIndex = 35;
            // 
            // label135
            // 
            this.label135.AutoSize = true;
            this.label135.Location = new System.Drawing.Point(317, 92);
            this.label135.Name = "label135";
            this.label135.Size = new System.Drawing.Size(179, 12);
            this.label135.TabIndex = 34;
            this.label135.Text = "钢构件净截面和毛截面比值(≤1)";
            // 
            // cmbSectionSteelNo
            // 
            this.cmbSectionSteelNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSectionSteelNo.FormattingEnabled = true;
            this.cmbSectionSteelNo.Items.AddRange(new object[] {
            "Q235",
            "Q345",
            "Q390",
            "Q420",
            "Q460"});
            this.cmbSectionSteelNo.Location = new System.Drawing.Point(499, 63);
            this.cmbSectionSteelNo.Name = "cmbSectionSteelNo";
            this.cmbSectionSteelNo.Size = new System.Drawing.Size(100, 20);
            this.cmbSectionSteelNo.TabIndex = 33;
            // 
            // label134
            // 
            this.label134.AutoSize = true;
            this.label134.Location = new System.Drawing.Point(317, 64);
            this.label134.Name = "label134";
            this.label134.Size = new System.Drawing.Size(77, 12);
            this.label134.TabIndex = 32;
            this.label134.Text = "型钢构件牌号";
            // 
            // tbxSlabProtect
            // 
            this.tbxSlabProtect.Location = new System.Drawing.Point(211, 323);
            this.tbxSlabProtect.Name = "tbxSlabProtect";
            this.tbxSlabProtect.Size = new System.Drawing.Size(100, 21);
            this.tbxSlabProtect.TabIndex = 25;
            // 
            // label132
            // 
            this.label132.AutoSize = true;
            this.label132.Location = new System.Drawing.Point(12, 326);
            this.label132.Name = "label132";
            this.label132.Size = new System.Drawing.Size(101, 12);
            this.label132.TabIndex = 24;
            this.label132.Text = "板保护层厚度(mm)";
            // 
            // tbxWallProtect
            // 
            this.tbxWallProtect.Location = new System.Drawing.Point(211, 297);
            this.tbxWallProtect.Name = "tbxWallProtect";
            this.tbxWallProtect.Size = new System.Drawing.Size(100, 21);
            this.tbxWallProtect.TabIndex = 23;
            // 
            // label133
            // 
            this.label133.AutoSize = true;
            this.label133.Location = new System.Drawing.Point(12, 300);
            this.label133.Name = "label133";
            this.label133.Size = new System.Drawing.Size(101, 12);
            this.label133.TabIndex = 22;
            this.label133.Text = "墙保护层厚度(mm)";
            // 
            // tbxAca
            // 
            this.tbxAca.Location = new System.Drawing.Point(211, 271);
            this.tbxAca.Name = "tbxAca";
            this.tbxAca.Size = new System.Drawing.Size(100, 21);
            this.tbxAca.TabIndex = 21;
            // 
            // label130
            // 
            this.label130.AutoSize = true;
            this.label130.Location = new System.Drawing.Point(12, 274);
            this.label130.Name = "label130";
            this.label130.Size = new System.Drawing.Size(101, 12);
            this.label130.TabIndex = 20;
            this.label130.Text = "柱保护层厚度(mm)";
            // 
            // tbxBcb
            // 
            this.tbxBcb.Location = new System.Drawing.Point(211, 245);
            this.tbxBcb.Name = "tbxBcb";
            this.tbxBcb.Size = new System.Drawing.Size(100, 21);
            this.tbxBcb.TabIndex = 19;
            // 
            // label131
            // 
            this.label131.AutoSize = true;
            this.label131.Location = new System.Drawing.Point(12, 248);
            this.label131.Name = "label131";
            this.label131.Size = new System.Drawing.Size(101, 12);
            this.label131.TabIndex = 18;
            this.label131.Text = "梁保护层厚度(mm)";
            // 
            // tbxSlabSteel
            // 
            this.tbxSlabSteel.Location = new System.Drawing.Point(211, 219);
            this.tbxSlabSteel.Name = "tbxSlabSteel";
            this.tbxSlabSteel.Size = new System.Drawing.Size(100, 21);
            this.tbxSlabSteel.TabIndex = 17;
            // 
            // label129
            // 
            this.label129.Location = new System.Drawing.Point(12, 217);
            this.label129.Name = "label129";
            this.label129.Size = new System.Drawing.Size(173, 28);
            this.label129.TabIndex = 16;
            this.label129.Text = "板钢筋级别(1,2,3,4冷轧带肋)或强度(N/mm2)";
            // 
            // tbxHiddenColHoop
            // 
            this.tbxHiddenColHoop.Location = new System.Drawing.Point(211, 193);
            this.tbxHiddenColHoop.Name = "tbxHiddenColHoop";
            this.tbxHiddenColHoop.Size = new System.Drawing.Size(100, 21);
            this.tbxHiddenColHoop.TabIndex = 15;
            // 
            // label128
            // 
            this.label128.Location = new System.Drawing.Point(12, 191);
            this.label128.Name = "label128";
            this.label128.Size = new System.Drawing.Size(191, 28);
            this.label128.TabIndex = 14;
            this.label128.Text = "墙暗柱箍筋级别(1,2,3,4冷轧带肋)或强度(N/mm2)";
            // 
            // tbxJw
            // 
            this.tbxJw.Location = new System.Drawing.Point(211, 167);
            this.tbxJw.Name = "tbxJw";
            this.tbxJw.Size = new System.Drawing.Size(100, 21);
            this.tbxJw.TabIndex = 13;
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(12, 165);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(191, 28);
            this.label49.TabIndex = 12;
            this.label49.Text = "墙水平分布筋级别(1,2,3,4冷轧带肋)或强度(N/mm2)";
            // 
            // tbxIw
            // 
            this.tbxIw.Location = new System.Drawing.Point(211, 141);
            this.tbxIw.Name = "tbxIw";
            this.tbxIw.Size = new System.Drawing.Size(100, 21);
            this.tbxIw.TabIndex = 11;
            // 
            // label127
            // 
            this.label127.AutoSize = true;
            this.label127.Location = new System.Drawing.Point(12, 144);
            this.label127.Name = "label127";
            this.label127.Size = new System.Drawing.Size(197, 12);
            this.label127.TabIndex = 10;
            this.label127.Text = "墙暗柱主筋级别(2,3)或强度(N/mm2)";
            // 
            // tbxJc
            // 
            this.tbxJc.Location = new System.Drawing.Point(211, 115);
            this.tbxJc.Name = "tbxJc";
            this.tbxJc.Size = new System.Drawing.Size(100, 21);
            this.tbxJc.TabIndex = 9;
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(12, 113);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(173, 28);
            this.label39.TabIndex = 8;
            this.label39.Text = "柱箍筋级别(1,2,3,4冷轧带肋)或强度(N/mm2)";
            // 
            // tbxIc
            // 
            this.tbxIc.Location = new System.Drawing.Point(211, 89);
            this.tbxIc.Name = "tbxIc";
            this.tbxIc.Size = new System.Drawing.Size(100, 21);
            this.tbxIc.TabIndex = 7;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(12, 92);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(173, 12);
            this.label48.TabIndex = 6;
            this.label48.Text = "柱主筋级别(2,3)或强度(N/mm2)";
            // 
            // tbxJb
            // 
            this.tbxJb.Location = new System.Drawing.Point(211, 63);
            this.tbxJb.Name = "tbxJb";
            this.tbxJb.Size = new System.Drawing.Size(100, 21);
            this.tbxJb.TabIndex = 5;
            // 
            // label47
            // 
            this.label47.Location = new System.Drawing.Point(12, 61);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(173, 28);
            this.label47.TabIndex = 4;
            this.label47.Text = "梁箍筋级别(1,2,3,4冷轧带肋)或强度(N/mm2)";
            // 
            // tbxIb
            // 
            this.tbxIb.Location = new System.Drawing.Point(211, 37);
            this.tbxIb.Name = "tbxIb";
            this.tbxIb.Size = new System.Drawing.Size(100, 21);
            this.tbxIb.TabIndex = 3;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(12, 40);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(173, 12);
            this.label46.TabIndex = 2;
            this.label46.Text = "梁主筋级别(2,3)或强度(N/mm2)";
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
            this.cmbSteelNo.Location = new System.Drawing.Point(499, 37);
            this.cmbSteelNo.Name = "cmbSteelNo";
            this.cmbSteelNo.Size = new System.Drawing.Size(100, 20);
            this.cmbSteelNo.TabIndex = 31;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(317, 40);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(65, 12);
            this.label38.TabIndex = 30;
            this.label38.Text = "钢构件牌号";
            // 
            // tbxGs
            // 
            this.tbxGs.Location = new System.Drawing.Point(499, 11);
            this.tbxGs.Name = "tbxGs";
            this.tbxGs.Size = new System.Drawing.Size(100, 21);
            this.tbxGs.TabIndex = 29;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(317, 14);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(107, 12);
            this.label40.TabIndex = 28;
            this.label40.Text = "钢构件容重(kN/m3)";
            // 
            // tbxGc
            // 
            this.tbxGc.Location = new System.Drawing.Point(211, 11);
            this.tbxGc.Name = "tbxGc";
            this.tbxGc.Size = new System.Drawing.Size(100, 21);
            this.tbxGc.TabIndex = 1;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(12, 14);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(143, 12);
            this.label41.TabIndex = 0;
            this.label41.Text = "混凝土构件的容重(kN/m3)";
            // 
            // tabPageBaseInform
            // 
            this.tabPageBaseInform.Controls.Add(this.groupBox10);
            this.tabPageBaseInform.Controls.Add(this.tbxDefenceFloors);
            this.tabPageBaseInform.Controls.Add(this.label143);
            this.tabPageBaseInform.Controls.Add(this.tbxDefenceClass);
            this.tabPageBaseInform.Controls.Add(this.label142);
            this.tabPageBaseInform.Controls.Add(this.tbxMuy);
            this.tabPageBaseInform.Controls.Add(this.label140);
            this.tabPageBaseInform.Controls.Add(this.tbxMux);
            this.tabPageBaseInform.Controls.Add(this.label45);
            this.tabPageBaseInform.Location = new System.Drawing.Point(4, 22);
            this.tabPageBaseInform.Name = "tabPageBaseInform";
            this.tabPageBaseInform.Size = new System.Drawing.Size(613, 473);
            this.tabPageBaseInform.TabIndex = 5;
            this.tabPageBaseInform.Text = "地下室信息";
            this.tabPageBaseInform.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.tbxWaterHeight);
            this.groupBox10.Controls.Add(this.label163);
            this.groupBox10.Controls.Add(this.tbxGroundHeight);
            this.groupBox10.Controls.Add(this.label170);
            this.groupBox10.Controls.Add(this.tbxMuz);
            this.groupBox10.Controls.Add(this.tbxUnderMaxCrack);
            this.groupBox10.Controls.Add(this.label156);
            this.groupBox10.Controls.Add(this.label141);
            this.groupBox10.Controls.Add(this.tbxBackfillPressRatio);
            this.groupBox10.Controls.Add(this.label157);
            this.groupBox10.Controls.Add(this.tbxOutHeight);
            this.groupBox10.Controls.Add(this.label154);
            this.groupBox10.Controls.Add(this.tbxBackfillWeight);
            this.groupBox10.Controls.Add(this.label155);
            this.groupBox10.Controls.Add(this.tbxOutwallProtect);
            this.groupBox10.Controls.Add(this.label153);
            this.groupBox10.Controls.Add(this.tbxBackfillRigidtyRatio);
            this.groupBox10.Controls.Add(this.label152);
            this.groupBox10.Controls.Add(this.tbxWallDefenceLoad);
            this.groupBox10.Controls.Add(this.label149);
            this.groupBox10.Controls.Add(this.tbxSlabDefenceLoad);
            this.groupBox10.Controls.Add(this.label150);
            this.groupBox10.Controls.Add(this.tbxTunnelWallDefenceLoad);
            this.groupBox10.Controls.Add(this.label151);
            this.groupBox10.Controls.Add(this.tbxTunnelSlabDefenceLoad);
            this.groupBox10.Controls.Add(this.label145);
            this.groupBox10.Controls.Add(this.tbxInnerwallLiveLoad);
            this.groupBox10.Controls.Add(this.label146);
            this.groupBox10.Controls.Add(this.tbxLiveLoadOnTunnelTop);
            this.groupBox10.Controls.Add(this.label147);
            this.groupBox10.Controls.Add(this.tbxLiveLoadOnTunnelBottom);
            this.groupBox10.Controls.Add(this.label148);
            this.groupBox10.Controls.Add(this.tbxOutwallFloorLoad);
            this.groupBox10.Controls.Add(this.label44);
            this.groupBox10.Controls.Add(this.tbxFloorLoad);
            this.groupBox10.Controls.Add(this.label144);
            this.groupBox10.Controls.Add(this.tbxEarthSelfWeight);
            this.groupBox10.Controls.Add(this.label43);
            this.groupBox10.Controls.Add(this.tbxBaseMaxPress);
            this.groupBox10.Controls.Add(this.label42);
            this.groupBox10.Location = new System.Drawing.Point(14, 64);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(585, 342);
            this.groupBox10.TabIndex = 10;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "管廊设计专有参数";
            // 
            // tbxWaterHeight
            // 
            this.tbxWaterHeight.Location = new System.Drawing.Point(227, 42);
            this.tbxWaterHeight.Name = "tbxWaterHeight";
            this.tbxWaterHeight.Size = new System.Drawing.Size(68, 21);
            this.tbxWaterHeight.TabIndex = 3;
            // 
            // label163
            // 
            this.label163.AutoSize = true;
            this.label163.Location = new System.Drawing.Point(9, 45);
            this.label163.Name = "label163";
            this.label163.Size = new System.Drawing.Size(167, 12);
            this.label163.TabIndex = 2;
            this.label163.Text = "相对管廊最高点的水位标高(m)";
            // 
            // tbxGroundHeight
            // 
            this.tbxGroundHeight.Location = new System.Drawing.Point(227, 16);
            this.tbxGroundHeight.Name = "tbxGroundHeight";
            this.tbxGroundHeight.Size = new System.Drawing.Size(68, 21);
            this.tbxGroundHeight.TabIndex = 1;
            // 
            // label170
            // 
            this.label170.AutoSize = true;
            this.label170.Location = new System.Drawing.Point(9, 19);
            this.label170.Name = "label170";
            this.label170.Size = new System.Drawing.Size(167, 12);
            this.label170.TabIndex = 0;
            this.label170.Text = "相对管廊最高点的地面标高(m)";
            // 
            // tbxMuz
            // 
            this.tbxMuz.Location = new System.Drawing.Point(509, 68);
            this.tbxMuz.Name = "tbxMuz";
            this.tbxMuz.Size = new System.Drawing.Size(68, 21);
            this.tbxMuz.TabIndex = 27;
            // 
            // tbxUnderMaxCrack
            // 
            this.tbxUnderMaxCrack.Location = new System.Drawing.Point(508, 224);
            this.tbxUnderMaxCrack.Name = "tbxUnderMaxCrack";
            this.tbxUnderMaxCrack.Size = new System.Drawing.Size(68, 21);
            this.tbxUnderMaxCrack.TabIndex = 39;
            // 
            // label156
            // 
            this.label156.AutoSize = true;
            this.label156.Location = new System.Drawing.Point(305, 71);
            this.label156.Name = "label156";
            this.label156.Size = new System.Drawing.Size(155, 12);
            this.label156.TabIndex = 26;
            this.label156.Text = "Z向土基床反力系数K(kN/m3)";
            // 
            // label141
            // 
            this.label141.AutoSize = true;
            this.label141.Location = new System.Drawing.Point(305, 227);
            this.label141.Name = "label141";
            this.label141.Size = new System.Drawing.Size(137, 12);
            this.label141.TabIndex = 38;
            this.label141.Text = "地下墙梁板最大裂缝(mm)";
            // 
            // tbxBackfillPressRatio
            // 
            this.tbxBackfillPressRatio.Location = new System.Drawing.Point(509, 172);
            this.tbxBackfillPressRatio.Name = "tbxBackfillPressRatio";
            this.tbxBackfillPressRatio.Size = new System.Drawing.Size(68, 21);
            this.tbxBackfillPressRatio.TabIndex = 35;
            // 
            // label157
            // 
            this.label157.AutoSize = true;
            this.label157.Location = new System.Drawing.Point(305, 175);
            this.label157.Name = "label157";
            this.label157.Size = new System.Drawing.Size(89, 12);
            this.label157.TabIndex = 34;
            this.label157.Text = "回填土侧压系数";
            // 
            // tbxOutHeight
            // 
            this.tbxOutHeight.Location = new System.Drawing.Point(509, 120);
            this.tbxOutHeight.Name = "tbxOutHeight";
            this.tbxOutHeight.Size = new System.Drawing.Size(68, 21);
            this.tbxOutHeight.TabIndex = 31;
            // 
            // label154
            // 
            this.label154.AutoSize = true;
            this.label154.Location = new System.Drawing.Point(305, 123);
            this.label154.Name = "label154";
            this.label154.Size = new System.Drawing.Size(95, 12);
            this.label154.TabIndex = 30;
            this.label154.Text = "室外地坪标高(m)";
            // 
            // tbxBackfillWeight
            // 
            this.tbxBackfillWeight.Location = new System.Drawing.Point(509, 146);
            this.tbxBackfillWeight.Name = "tbxBackfillWeight";
            this.tbxBackfillWeight.Size = new System.Drawing.Size(68, 21);
            this.tbxBackfillWeight.TabIndex = 33;
            // 
            // label155
            // 
            this.label155.AutoSize = true;
            this.label155.Location = new System.Drawing.Point(305, 149);
            this.label155.Name = "label155";
            this.label155.Size = new System.Drawing.Size(107, 12);
            this.label155.TabIndex = 32;
            this.label155.Text = "回填土容重(kN/m3)";
            // 
            // tbxOutwallProtect
            // 
            this.tbxOutwallProtect.Location = new System.Drawing.Point(509, 94);
            this.tbxOutwallProtect.Name = "tbxOutwallProtect";
            this.tbxOutwallProtect.Size = new System.Drawing.Size(68, 21);
            this.tbxOutwallProtect.TabIndex = 29;
            // 
            // label153
            // 
            this.label153.AutoSize = true;
            this.label153.Location = new System.Drawing.Point(305, 97);
            this.label153.Name = "label153";
            this.label153.Size = new System.Drawing.Size(149, 12);
            this.label153.TabIndex = 28;
            this.label153.Text = "外墙分布筋保护层厚度(mm)";
            // 
            // tbxBackfillRigidtyRatio
            // 
            this.tbxBackfillRigidtyRatio.Location = new System.Drawing.Point(509, 198);
            this.tbxBackfillRigidtyRatio.Name = "tbxBackfillRigidtyRatio";
            this.tbxBackfillRigidtyRatio.Size = new System.Drawing.Size(68, 21);
            this.tbxBackfillRigidtyRatio.TabIndex = 37;
            // 
            // label152
            // 
            this.label152.AutoSize = true;
            this.label152.Location = new System.Drawing.Point(305, 201);
            this.label152.Name = "label152";
            this.label152.Size = new System.Drawing.Size(173, 12);
            this.label152.TabIndex = 36;
            this.label152.Text = "回填土对地下室约束相对刚度比";
            // 
            // tbxWallDefenceLoad
            // 
            this.tbxWallDefenceLoad.Location = new System.Drawing.Point(227, 276);
            this.tbxWallDefenceLoad.Name = "tbxWallDefenceLoad";
            this.tbxWallDefenceLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxWallDefenceLoad.TabIndex = 21;
            // 
            // label149
            // 
            this.label149.AutoSize = true;
            this.label149.Location = new System.Drawing.Point(9, 279);
            this.label149.Name = "label149";
            this.label149.Size = new System.Drawing.Size(143, 12);
            this.label149.TabIndex = 20;
            this.label149.Text = "外墙人防等效荷载(kN/m2)";
            // 
            // tbxSlabDefenceLoad
            // 
            this.tbxSlabDefenceLoad.Location = new System.Drawing.Point(227, 250);
            this.tbxSlabDefenceLoad.Name = "tbxSlabDefenceLoad";
            this.tbxSlabDefenceLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxSlabDefenceLoad.TabIndex = 19;
            // 
            // label150
            // 
            this.label150.AutoSize = true;
            this.label150.Location = new System.Drawing.Point(9, 253);
            this.label150.Name = "label150";
            this.label150.Size = new System.Drawing.Size(143, 12);
            this.label150.TabIndex = 18;
            this.label150.Text = "顶板人防等效荷载(kN/m2)";
            // 
            // tbxTunnelWallDefenceLoad
            // 
            this.tbxTunnelWallDefenceLoad.Location = new System.Drawing.Point(227, 224);
            this.tbxTunnelWallDefenceLoad.Name = "tbxTunnelWallDefenceLoad";
            this.tbxTunnelWallDefenceLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxTunnelWallDefenceLoad.TabIndex = 17;
            // 
            // label151
            // 
            this.label151.AutoSize = true;
            this.label151.Location = new System.Drawing.Point(9, 227);
            this.label151.Name = "label151";
            this.label151.Size = new System.Drawing.Size(167, 12);
            this.label151.TabIndex = 16;
            this.label151.Text = "管廊外墙人防等效荷载(kN/m2)";
            // 
            // tbxTunnelSlabDefenceLoad
            // 
            this.tbxTunnelSlabDefenceLoad.Location = new System.Drawing.Point(227, 198);
            this.tbxTunnelSlabDefenceLoad.Name = "tbxTunnelSlabDefenceLoad";
            this.tbxTunnelSlabDefenceLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxTunnelSlabDefenceLoad.TabIndex = 15;
            // 
            // label145
            // 
            this.label145.AutoSize = true;
            this.label145.Location = new System.Drawing.Point(9, 201);
            this.label145.Name = "label145";
            this.label145.Size = new System.Drawing.Size(179, 12);
            this.label145.TabIndex = 14;
            this.label145.Text = "管廊顶底板人防等效荷载(kN/m2)";
            // 
            // tbxInnerwallLiveLoad
            // 
            this.tbxInnerwallLiveLoad.Location = new System.Drawing.Point(227, 172);
            this.tbxInnerwallLiveLoad.Name = "tbxInnerwallLiveLoad";
            this.tbxInnerwallLiveLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxInnerwallLiveLoad.TabIndex = 13;
            // 
            // label146
            // 
            this.label146.AutoSize = true;
            this.label146.Location = new System.Drawing.Point(9, 175);
            this.label146.Name = "label146";
            this.label146.Size = new System.Drawing.Size(155, 12);
            this.label146.TabIndex = 12;
            this.label146.Text = "内墙面每侧设备荷载(kN/m2)";
            // 
            // tbxLiveLoadOnTunnelTop
            // 
            this.tbxLiveLoadOnTunnelTop.Location = new System.Drawing.Point(227, 146);
            this.tbxLiveLoadOnTunnelTop.Name = "tbxLiveLoadOnTunnelTop";
            this.tbxLiveLoadOnTunnelTop.Size = new System.Drawing.Size(68, 21);
            this.tbxLiveLoadOnTunnelTop.TabIndex = 11;
            // 
            // label147
            // 
            this.label147.AutoSize = true;
            this.label147.Location = new System.Drawing.Point(9, 149);
            this.label147.Name = "label147";
            this.label147.Size = new System.Drawing.Size(143, 12);
            this.label147.TabIndex = 10;
            this.label147.Text = "舱室顶吊钩的荷载(kN/m2)";
            // 
            // tbxLiveLoadOnTunnelBottom
            // 
            this.tbxLiveLoadOnTunnelBottom.Location = new System.Drawing.Point(227, 120);
            this.tbxLiveLoadOnTunnelBottom.Name = "tbxLiveLoadOnTunnelBottom";
            this.tbxLiveLoadOnTunnelBottom.Size = new System.Drawing.Size(68, 21);
            this.tbxLiveLoadOnTunnelBottom.TabIndex = 9;
            // 
            // label148
            // 
            this.label148.AutoSize = true;
            this.label148.Location = new System.Drawing.Point(9, 123);
            this.label148.Name = "label148";
            this.label148.Size = new System.Drawing.Size(203, 12);
            this.label148.TabIndex = 8;
            this.label148.Text = "舱室底管道和人工检修的荷载(kN/m2)";
            // 
            // tbxOutwallFloorLoad
            // 
            this.tbxOutwallFloorLoad.Location = new System.Drawing.Point(227, 94);
            this.tbxOutwallFloorLoad.Name = "tbxOutwallFloorLoad";
            this.tbxOutwallFloorLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxOutwallFloorLoad.TabIndex = 7;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(9, 97);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(215, 12);
            this.label44.TabIndex = 6;
            this.label44.Text = "作用于管廊外墙的地面附加活载(kN/m2)";
            // 
            // tbxFloorLoad
            // 
            this.tbxFloorLoad.Location = new System.Drawing.Point(227, 68);
            this.tbxFloorLoad.Name = "tbxFloorLoad";
            this.tbxFloorLoad.Size = new System.Drawing.Size(68, 21);
            this.tbxFloorLoad.TabIndex = 5;
            // 
            // label144
            // 
            this.label144.AutoSize = true;
            this.label144.Location = new System.Drawing.Point(9, 71);
            this.label144.Name = "label144";
            this.label144.Size = new System.Drawing.Size(203, 12);
            this.label144.TabIndex = 4;
            this.label144.Text = "作用于管廊顶的地面附加活载(kN/m2)";
            // 
            // tbxEarthSelfWeight
            // 
            this.tbxEarthSelfWeight.Location = new System.Drawing.Point(509, 42);
            this.tbxEarthSelfWeight.Name = "tbxEarthSelfWeight";
            this.tbxEarthSelfWeight.Size = new System.Drawing.Size(68, 21);
            this.tbxEarthSelfWeight.TabIndex = 25;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(305, 45);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(95, 12);
            this.label43.TabIndex = 24;
            this.label43.Text = "土的容重(kN/m3)";
            // 
            // tbxBaseMaxPress
            // 
            this.tbxBaseMaxPress.Location = new System.Drawing.Point(509, 16);
            this.tbxBaseMaxPress.Name = "tbxBaseMaxPress";
            this.tbxBaseMaxPress.Size = new System.Drawing.Size(68, 21);
            this.tbxBaseMaxPress.TabIndex = 23;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(305, 19);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(143, 12);
            this.label42.TabIndex = 22;
            this.label42.Text = "地基承载力特征值(kN/m2)";
            // 
            // tbxDefenceFloors
            // 
            this.tbxDefenceFloors.Enabled = false;
            this.tbxDefenceFloors.Location = new System.Drawing.Point(499, 37);
            this.tbxDefenceFloors.Name = "tbxDefenceFloors";
            this.tbxDefenceFloors.Size = new System.Drawing.Size(100, 21);
            this.tbxDefenceFloors.TabIndex = 9;
            this.tbxDefenceFloors.Visible = false;
            // 
            // label143
            // 
            this.label143.AutoSize = true;
            this.label143.Location = new System.Drawing.Point(317, 40);
            this.label143.Name = "label143";
            this.label143.Size = new System.Drawing.Size(173, 12);
            this.label143.TabIndex = 8;
            this.label143.Text = "人防地下室层数(<=地下室层数)";
            this.label143.Visible = false;
            // 
            // tbxDefenceClass
            // 
            this.tbxDefenceClass.Location = new System.Drawing.Point(499, 11);
            this.tbxDefenceClass.Name = "tbxDefenceClass";
            this.tbxDefenceClass.Size = new System.Drawing.Size(100, 21);
            this.tbxDefenceClass.TabIndex = 7;
            this.tbxDefenceClass.Visible = false;
            // 
            // label142
            // 
            this.label142.AutoSize = true;
            this.label142.Location = new System.Drawing.Point(317, 14);
            this.label142.Name = "label142";
            this.label142.Size = new System.Drawing.Size(131, 12);
            this.label142.TabIndex = 6;
            this.label142.Text = "人防设计等级(0,4,5,6)";
            this.label142.Visible = false;
            // 
            // tbxMuy
            // 
            this.tbxMuy.Location = new System.Drawing.Point(215, 37);
            this.tbxMuy.Name = "tbxMuy";
            this.tbxMuy.Size = new System.Drawing.Size(94, 21);
            this.tbxMuy.TabIndex = 3;
            // 
            // label140
            // 
            this.label140.AutoSize = true;
            this.label140.Location = new System.Drawing.Point(12, 40);
            this.label140.Name = "label140";
            this.label140.Size = new System.Drawing.Size(179, 12);
            this.label140.TabIndex = 2;
            this.label140.Text = "Y向侧向土基床反力系数K(kN/m3)";
            // 
            // tbxMux
            // 
            this.tbxMux.Location = new System.Drawing.Point(215, 11);
            this.tbxMux.Name = "tbxMux";
            this.tbxMux.Size = new System.Drawing.Size(94, 21);
            this.tbxMux.TabIndex = 1;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(12, 14);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(179, 12);
            this.label45.TabIndex = 0;
            this.label45.Text = "X向侧向土基床反力系数K(kN/m3)";
            // 
            // tabPageEqWave
            // 
            this.tabPageEqWave.Controls.Add(this.groupBox14);
            this.tabPageEqWave.Controls.Add(this.groupBox13);
            this.tabPageEqWave.Location = new System.Drawing.Point(4, 22);
            this.tabPageEqWave.Name = "tabPageEqWave";
            this.tabPageEqWave.Size = new System.Drawing.Size(613, 473);
            this.tabPageEqWave.TabIndex = 6;
            this.tabPageEqWave.Text = "时程分析信息";
            this.tabPageEqWave.UseVisualStyleBackColor = true;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.panelEqWaveWin);
            this.groupBox14.Controls.Add(this.cbxEqWave);
            this.groupBox14.Controls.Add(this.tbxWaveVelocity);
            this.groupBox14.Controls.Add(this.groupBox16);
            this.groupBox14.Controls.Add(this.groupBox15);
            this.groupBox14.Controls.Add(this.rbnSpectrum);
            this.groupBox14.Controls.Add(this.rbnVertical);
            this.groupBox14.Controls.Add(this.rbnSecond);
            this.groupBox14.Controls.Add(this.rbnMain);
            this.groupBox14.Controls.Add(this.label124);
            this.groupBox14.Location = new System.Drawing.Point(12, 239);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(588, 224);
            this.groupBox14.TabIndex = 1;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "地震波信息";
            // 
            // panelEqWaveWin
            // 
            this.panelEqWaveWin.BackColor = System.Drawing.Color.Transparent;
            this.panelEqWaveWin.Location = new System.Drawing.Point(11, 20);
            this.panelEqWaveWin.Name = "panelEqWaveWin";
            this.panelEqWaveWin.Size = new System.Drawing.Size(305, 165);
            this.panelEqWaveWin.TabIndex = 0;
            this.panelEqWaveWin.Paint += new System.Windows.Forms.PaintEventHandler(this.panelEqWaveWin_Paint);
            // 
            // cbxEqWave
            // 
            this.cbxEqWave.AutoSize = true;
            this.cbxEqWave.Location = new System.Drawing.Point(490, 202);
            this.cbxEqWave.Name = "cbxEqWave";
            this.cbxEqWave.Size = new System.Drawing.Size(96, 16);
            this.cbxEqWave.TabIndex = 9;
            this.cbxEqWave.Text = "进行时程分析";
            this.cbxEqWave.UseVisualStyleBackColor = true;
            // 
            // tbxWaveVelocity
            // 
            this.tbxWaveVelocity.Location = new System.Drawing.Point(508, 169);
            this.tbxWaveVelocity.Name = "tbxWaveVelocity";
            this.tbxWaveVelocity.Size = new System.Drawing.Size(71, 21);
            this.tbxWaveVelocity.TabIndex = 8;
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.label117);
            this.groupBox16.Controls.Add(this.tbxCalcVertical);
            this.groupBox16.Controls.Add(this.label118);
            this.groupBox16.Controls.Add(this.tbxCalcSecond);
            this.groupBox16.Controls.Add(this.label119);
            this.groupBox16.Controls.Add(this.tbxCalcMain);
            this.groupBox16.Location = new System.Drawing.Point(325, 92);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(254, 74);
            this.groupBox16.TabIndex = 6;
            this.groupBox16.TabStop = false;
            this.groupBox16.Text = "计算峰值加速度(cm/s2)";
            // 
            // label117
            // 
            this.label117.AutoSize = true;
            this.label117.Location = new System.Drawing.Point(6, 46);
            this.label117.Name = "label117";
            this.label117.Size = new System.Drawing.Size(29, 12);
            this.label117.TabIndex = 4;
            this.label117.Text = "竖向";
            // 
            // tbxCalcVertical
            // 
            this.tbxCalcVertical.Location = new System.Drawing.Point(60, 43);
            this.tbxCalcVertical.Name = "tbxCalcVertical";
            this.tbxCalcVertical.Size = new System.Drawing.Size(60, 21);
            this.tbxCalcVertical.TabIndex = 5;
            // 
            // label118
            // 
            this.label118.AutoSize = true;
            this.label118.Location = new System.Drawing.Point(126, 20);
            this.label118.Name = "label118";
            this.label118.Size = new System.Drawing.Size(41, 12);
            this.label118.TabIndex = 2;
            this.label118.Text = "次方向";
            // 
            // tbxCalcSecond
            // 
            this.tbxCalcSecond.Location = new System.Drawing.Point(183, 17);
            this.tbxCalcSecond.Name = "tbxCalcSecond";
            this.tbxCalcSecond.Size = new System.Drawing.Size(60, 21);
            this.tbxCalcSecond.TabIndex = 3;
            // 
            // label119
            // 
            this.label119.AutoSize = true;
            this.label119.Location = new System.Drawing.Point(6, 20);
            this.label119.Name = "label119";
            this.label119.Size = new System.Drawing.Size(41, 12);
            this.label119.TabIndex = 0;
            this.label119.Text = "主方向";
            // 
            // tbxCalcMain
            // 
            this.tbxCalcMain.Location = new System.Drawing.Point(60, 17);
            this.tbxCalcMain.Name = "tbxCalcMain";
            this.tbxCalcMain.Size = new System.Drawing.Size(60, 21);
            this.tbxCalcMain.TabIndex = 1;
            // 
            // groupBox15
            // 
            this.groupBox15.Controls.Add(this.label114);
            this.groupBox15.Controls.Add(this.tbxStep);
            this.groupBox15.Controls.Add(this.label115);
            this.groupBox15.Controls.Add(this.tbxVertical);
            this.groupBox15.Controls.Add(this.label112);
            this.groupBox15.Controls.Add(this.tbxSecond);
            this.groupBox15.Controls.Add(this.label113);
            this.groupBox15.Controls.Add(this.tbxMain);
            this.groupBox15.Location = new System.Drawing.Point(325, 12);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(254, 74);
            this.groupBox15.TabIndex = 5;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "当前波峰值加速度(cm/s2)";
            // 
            // label114
            // 
            this.label114.AutoSize = true;
            this.label114.Location = new System.Drawing.Point(126, 46);
            this.label114.Name = "label114";
            this.label114.Size = new System.Drawing.Size(53, 12);
            this.label114.TabIndex = 6;
            this.label114.Text = "步长(秒)";
            // 
            // tbxStep
            // 
            this.tbxStep.Location = new System.Drawing.Point(183, 43);
            this.tbxStep.Name = "tbxStep";
            this.tbxStep.ReadOnly = true;
            this.tbxStep.Size = new System.Drawing.Size(60, 21);
            this.tbxStep.TabIndex = 7;
            // 
            // label115
            // 
            this.label115.AutoSize = true;
            this.label115.Location = new System.Drawing.Point(6, 46);
            this.label115.Name = "label115";
            this.label115.Size = new System.Drawing.Size(29, 12);
            this.label115.TabIndex = 4;
            this.label115.Text = "竖向";
            // 
            // tbxVertical
            // 
            this.tbxVertical.Location = new System.Drawing.Point(60, 43);
            this.tbxVertical.Name = "tbxVertical";
            this.tbxVertical.ReadOnly = true;
            this.tbxVertical.Size = new System.Drawing.Size(60, 21);
            this.tbxVertical.TabIndex = 5;
            // 
            // label112
            // 
            this.label112.AutoSize = true;
            this.label112.Location = new System.Drawing.Point(126, 20);
            this.label112.Name = "label112";
            this.label112.Size = new System.Drawing.Size(41, 12);
            this.label112.TabIndex = 2;
            this.label112.Text = "次方向";
            // 
            // tbxSecond
            // 
            this.tbxSecond.Location = new System.Drawing.Point(183, 17);
            this.tbxSecond.Name = "tbxSecond";
            this.tbxSecond.ReadOnly = true;
            this.tbxSecond.Size = new System.Drawing.Size(60, 21);
            this.tbxSecond.TabIndex = 3;
            // 
            // label113
            // 
            this.label113.AutoSize = true;
            this.label113.Location = new System.Drawing.Point(6, 20);
            this.label113.Name = "label113";
            this.label113.Size = new System.Drawing.Size(41, 12);
            this.label113.TabIndex = 0;
            this.label113.Text = "主方向";
            // 
            // tbxMain
            // 
            this.tbxMain.Location = new System.Drawing.Point(60, 17);
            this.tbxMain.Name = "tbxMain";
            this.tbxMain.ReadOnly = true;
            this.tbxMain.Size = new System.Drawing.Size(60, 21);
            this.tbxMain.TabIndex = 1;
            // 
            // rbnSpectrum
            // 
            this.rbnSpectrum.AutoSize = true;
            this.rbnSpectrum.Location = new System.Drawing.Point(221, 194);
            this.rbnSpectrum.Name = "rbnSpectrum";
            this.rbnSpectrum.Size = new System.Drawing.Size(95, 16);
            this.rbnSpectrum.TabIndex = 4;
            this.rbnSpectrum.Text = "主方向反应谱";
            this.rbnSpectrum.UseVisualStyleBackColor = true;
            // 
            // rbnVertical
            // 
            this.rbnVertical.AutoSize = true;
            this.rbnVertical.Location = new System.Drawing.Point(159, 194);
            this.rbnVertical.Name = "rbnVertical";
            this.rbnVertical.Size = new System.Drawing.Size(47, 16);
            this.rbnVertical.TabIndex = 3;
            this.rbnVertical.Text = "竖向";
            this.rbnVertical.UseVisualStyleBackColor = true;
            // 
            // rbnSecond
            // 
            this.rbnSecond.AutoSize = true;
            this.rbnSecond.Location = new System.Drawing.Point(85, 194);
            this.rbnSecond.Name = "rbnSecond";
            this.rbnSecond.Size = new System.Drawing.Size(59, 16);
            this.rbnSecond.TabIndex = 2;
            this.rbnSecond.Text = "次方向";
            this.rbnSecond.UseVisualStyleBackColor = true;
            // 
            // rbnMain
            // 
            this.rbnMain.AutoSize = true;
            this.rbnMain.Checked = true;
            this.rbnMain.Location = new System.Drawing.Point(11, 194);
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Size = new System.Drawing.Size(59, 16);
            this.rbnMain.TabIndex = 1;
            this.rbnMain.TabStop = true;
            this.rbnMain.Text = "主方向";
            this.rbnMain.UseVisualStyleBackColor = true;
            // 
            // label124
            // 
            this.label124.Location = new System.Drawing.Point(331, 169);
            this.label124.Name = "label124";
            this.label124.Size = new System.Drawing.Size(126, 28);
            this.label124.TabIndex = 7;
            this.label124.Text = "地震波传播速度(m/s) (0不考虑波速影响)";
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.cmbGroup);
            this.groupBox13.Controls.Add(this.btnDeleteAll);
            this.groupBox13.Controls.Add(this.btnDelete);
            this.groupBox13.Controls.Add(this.label34);
            this.groupBox13.Controls.Add(this.btnSelected);
            this.groupBox13.Controls.Add(this.btnSelectAll);
            this.groupBox13.Controls.Add(this.lbxEqWaveSelected);
            this.groupBox13.Controls.Add(this.lbxEqWaveSelecting);
            this.groupBox13.Controls.Add(this.cmbEqWave);
            this.groupBox13.Controls.Add(this.label111);
            this.groupBox13.Location = new System.Drawing.Point(12, 8);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(588, 225);
            this.groupBox13.TabIndex = 0;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "选择地震波";
            // 
            // btnDeleteAll
            // 
            this.btnDeleteAll.Location = new System.Drawing.Point(268, 176);
            this.btnDeleteAll.Name = "btnDeleteAll";
            this.btnDeleteAll.Size = new System.Drawing.Size(50, 23);
            this.btnDeleteAll.TabIndex = 8;
            this.btnDeleteAll.Text = "全删";
            this.btnDeleteAll.UseVisualStyleBackColor = true;
            this.btnDeleteAll.Click += new System.EventHandler(this.btnDeleteAll_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(268, 147);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(50, 23);
            this.btnDelete.TabIndex = 7;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(323, 23);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(77, 12);
            this.label34.TabIndex = 3;
            this.label34.Text = "已选地震波：";
            // 
            // btnSelected
            // 
            this.btnSelected.Location = new System.Drawing.Point(268, 118);
            this.btnSelected.Name = "btnSelected";
            this.btnSelected.Size = new System.Drawing.Size(50, 23);
            this.btnSelected.TabIndex = 6;
            this.btnSelected.Text = "选择";
            this.btnSelected.UseVisualStyleBackColor = true;
            this.btnSelected.Click += new System.EventHandler(this.btnSelected_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(268, 89);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(50, 23);
            this.btnSelectAll.TabIndex = 5;
            this.btnSelectAll.Text = "全选";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lbxEqWaveSelected
            // 
            this.lbxEqWaveSelected.FormattingEnabled = true;
            this.lbxEqWaveSelected.ItemHeight = 12;
            this.lbxEqWaveSelected.Location = new System.Drawing.Point(325, 66);
            this.lbxEqWaveSelected.Name = "lbxEqWaveSelected";
            this.lbxEqWaveSelected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxEqWaveSelected.Size = new System.Drawing.Size(250, 148);
            this.lbxEqWaveSelected.TabIndex = 4;
            this.lbxEqWaveSelected.MouseLeave += new System.EventHandler(this.lbxEqWave_MouseLeave);
            this.lbxEqWaveSelected.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbxEqWave_MouseMove);
            // 
            // lbxEqWaveSelecting
            // 
            this.lbxEqWaveSelecting.FormattingEnabled = true;
            this.lbxEqWaveSelecting.ItemHeight = 12;
            this.lbxEqWaveSelecting.Location = new System.Drawing.Point(11, 66);
            this.lbxEqWaveSelecting.Name = "lbxEqWaveSelecting";
            this.lbxEqWaveSelecting.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbxEqWaveSelecting.Size = new System.Drawing.Size(250, 148);
            this.lbxEqWaveSelecting.TabIndex = 2;
            this.lbxEqWaveSelecting.MouseLeave += new System.EventHandler(this.lbxEqWave_MouseLeave);
            this.lbxEqWaveSelecting.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbxEqWave_MouseMove);
            // 
            // cmbEqWave
            // 
            this.cmbEqWave.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEqWave.FormattingEnabled = true;
            this.cmbEqWave.Location = new System.Drawing.Point(159, 43);
            this.cmbEqWave.Name = "cmbEqWave";
            this.cmbEqWave.Size = new System.Drawing.Size(102, 20);
            this.cmbEqWave.TabIndex = 1;
            // 
            // label111
            // 
            this.label111.AutoSize = true;
            this.label111.Location = new System.Drawing.Point(9, 23);
            this.label111.Name = "label111";
            this.label111.Size = new System.Drawing.Size(77, 12);
            this.label111.TabIndex = 0;
            this.label111.Text = "备选地震波：";
            // 
            // tabPageBrick
            // 
            this.tabPageBrick.Controls.Add(this.groupBox12);
            this.tabPageBrick.Controls.Add(this.groupBox11);
            this.tabPageBrick.Controls.Add(this.label167);
            this.tabPageBrick.Controls.Add(this.tbxHollowRat);
            this.tabPageBrick.Controls.Add(this.cmbConMortar);
            this.tabPageBrick.Controls.Add(this.label166);
            this.tabPageBrick.Controls.Add(this.cmbColAffect);
            this.tabPageBrick.Controls.Add(this.label160);
            this.tabPageBrick.Controls.Add(this.cmbBrickMaterial);
            this.tabPageBrick.Controls.Add(this.label161);
            this.tabPageBrick.Controls.Add(this.label159);
            this.tabPageBrick.Controls.Add(this.tbxBrickWeight);
            this.tabPageBrick.Controls.Add(this.cmbFloorStiffType);
            this.tabPageBrick.Controls.Add(this.label158);
            this.tabPageBrick.Controls.Add(this.cmbSplitLevel);
            this.tabPageBrick.Controls.Add(this.label52);
            this.tabPageBrick.Controls.Add(this.cmbFrameComp);
            this.tabPageBrick.Controls.Add(this.label50);
            this.tabPageBrick.Controls.Add(this.cmbStructType);
            this.tabPageBrick.Controls.Add(this.label51);
            this.tabPageBrick.Controls.Add(this.tbxNumFrame);
            this.tabPageBrick.Controls.Add(this.label53);
            this.tabPageBrick.Location = new System.Drawing.Point(4, 22);
            this.tabPageBrick.Name = "tabPageBrick";
            this.tabPageBrick.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBrick.Size = new System.Drawing.Size(613, 473);
            this.tabPageBrick.TabIndex = 7;
            this.tabPageBrick.Text = "砖混信息";
            this.tabPageBrick.UseVisualStyleBackColor = true;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.label164);
            this.groupBox12.Controls.Add(this.tbxBeamDis2);
            this.groupBox12.Controls.Add(this.label165);
            this.groupBox12.Controls.Add(this.tbxBeamDis1);
            this.groupBox12.Location = new System.Drawing.Point(14, 280);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(463, 52);
            this.groupBox12.TabIndex = 17;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "考虑墙梁作用，梁上部砌体恒、活载传递给梁时采用的折减系数";
            // 
            // label164
            // 
            this.label164.AutoSize = true;
            this.label164.Location = new System.Drawing.Point(246, 23);
            this.label164.Name = "label164";
            this.label164.Size = new System.Drawing.Size(65, 12);
            this.label164.TabIndex = 2;
            this.label164.Text = "有洞口墙梁";
            // 
            // tbxBeamDis2
            // 
            this.tbxBeamDis2.Location = new System.Drawing.Point(317, 20);
            this.tbxBeamDis2.Name = "tbxBeamDis2";
            this.tbxBeamDis2.Size = new System.Drawing.Size(135, 21);
            this.tbxBeamDis2.TabIndex = 3;
            // 
            // label165
            // 
            this.label165.AutoSize = true;
            this.label165.Location = new System.Drawing.Point(6, 23);
            this.label165.Name = "label165";
            this.label165.Size = new System.Drawing.Size(65, 12);
            this.label165.TabIndex = 0;
            this.label165.Text = "无洞口墙梁";
            // 
            // tbxBeamDis1
            // 
            this.tbxBeamDis1.Location = new System.Drawing.Point(77, 20);
            this.tbxBeamDis1.Name = "tbxBeamDis1";
            this.tbxBeamDis1.Size = new System.Drawing.Size(135, 21);
            this.tbxBeamDis1.TabIndex = 1;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.tbxXblToSameAngleBrick);
            this.groupBox11.Controls.Add(this.label169);
            this.groupBox11.Controls.Add(this.label168);
            this.groupBox11.Controls.Add(this.tbxXblToCol);
            this.groupBox11.Controls.Add(this.label162);
            this.groupBox11.Controls.Add(this.tbxXblToSide);
            this.groupBox11.Location = new System.Drawing.Point(14, 220);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(463, 52);
            this.groupBox11.TabIndex = 16;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "悬臂梁荷载导荷到悬臂端各砖墙/构造柱的比例(%)";
            // 
            // tbxXblToSameAngleBrick
            // 
            this.tbxXblToSameAngleBrick.Enabled = false;
            this.tbxXblToSameAngleBrick.Location = new System.Drawing.Point(77, 20);
            this.tbxXblToSameAngleBrick.Name = "tbxXblToSameAngleBrick";
            this.tbxXblToSameAngleBrick.ReadOnly = true;
            this.tbxXblToSameAngleBrick.Size = new System.Drawing.Size(60, 21);
            this.tbxXblToSameAngleBrick.TabIndex = 1;
            // 
            // label169
            // 
            this.label169.AutoSize = true;
            this.label169.Location = new System.Drawing.Point(6, 23);
            this.label169.Name = "label169";
            this.label169.Size = new System.Drawing.Size(53, 12);
            this.label169.TabIndex = 0;
            this.label169.Text = "同向砖墙";
            // 
            // label168
            // 
            this.label168.AutoSize = true;
            this.label168.Location = new System.Drawing.Point(317, 23);
            this.label168.Name = "label168";
            this.label168.Size = new System.Drawing.Size(41, 12);
            this.label168.TabIndex = 4;
            this.label168.Text = "构造柱";
            // 
            // tbxXblToCol
            // 
            this.tbxXblToCol.Location = new System.Drawing.Point(375, 20);
            this.tbxXblToCol.Name = "tbxXblToCol";
            this.tbxXblToCol.Size = new System.Drawing.Size(77, 21);
            this.tbxXblToCol.TabIndex = 5;
            // 
            // label162
            // 
            this.label162.AutoSize = true;
            this.label162.Location = new System.Drawing.Point(156, 23);
            this.label162.Name = "label162";
            this.label162.Size = new System.Drawing.Size(53, 12);
            this.label162.TabIndex = 2;
            this.label162.Text = "两侧砖墙";
            // 
            // tbxXblToSide
            // 
            this.tbxXblToSide.Location = new System.Drawing.Point(226, 20);
            this.tbxXblToSide.Name = "tbxXblToSide";
            this.tbxXblToSide.Size = new System.Drawing.Size(60, 21);
            this.tbxXblToSide.TabIndex = 3;
            // 
            // label167
            // 
            this.label167.AutoSize = true;
            this.label167.Location = new System.Drawing.Point(12, 367);
            this.label167.Name = "label167";
            this.label167.Size = new System.Drawing.Size(179, 12);
            this.label167.TabIndex = 20;
            this.label167.Text = "多孔砌体材料的孔洞率(%)(0-90)";
            // 
            // tbxHollowRat
            // 
            this.tbxHollowRat.Location = new System.Drawing.Point(330, 364);
            this.tbxHollowRat.Name = "tbxHollowRat";
            this.tbxHollowRat.Size = new System.Drawing.Size(147, 21);
            this.tbxHollowRat.TabIndex = 21;
            // 
            // cmbConMortar
            // 
            this.cmbConMortar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConMortar.FormattingEnabled = true;
            this.cmbConMortar.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbConMortar.Location = new System.Drawing.Point(330, 338);
            this.cmbConMortar.Name = "cmbConMortar";
            this.cmbConMortar.Size = new System.Drawing.Size(147, 20);
            this.cmbConMortar.TabIndex = 19;
            // 
            // label166
            // 
            this.label166.AutoSize = true;
            this.label166.Location = new System.Drawing.Point(12, 341);
            this.label166.Name = "label166";
            this.label166.Size = new System.Drawing.Size(125, 12);
            this.label166.TabIndex = 18;
            this.label166.Text = "采用水泥砂浆砌筑砌体";
            // 
            // cmbColAffect
            // 
            this.cmbColAffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColAffect.FormattingEnabled = true;
            this.cmbColAffect.Items.AddRange(new object[] {
            "是",
            "否"});
            this.cmbColAffect.Location = new System.Drawing.Point(330, 167);
            this.cmbColAffect.Name = "cmbColAffect";
            this.cmbColAffect.Size = new System.Drawing.Size(147, 20);
            this.cmbColAffect.TabIndex = 13;
            // 
            // label160
            // 
            this.label160.AutoSize = true;
            this.label160.Location = new System.Drawing.Point(12, 170);
            this.label160.Name = "label160";
            this.label160.Size = new System.Drawing.Size(113, 12);
            this.label160.TabIndex = 12;
            this.label160.Text = "构造柱是否参与工作";
            // 
            // cmbBrickMaterial
            // 
            this.cmbBrickMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBrickMaterial.FormattingEnabled = true;
            this.cmbBrickMaterial.Items.AddRange(new object[] {
            "烧结砖或砼普通",
            "蒸压砖",
            "砼砌砖",
            "多孔砖"});
            this.cmbBrickMaterial.Location = new System.Drawing.Point(330, 141);
            this.cmbBrickMaterial.Name = "cmbBrickMaterial";
            this.cmbBrickMaterial.Size = new System.Drawing.Size(147, 20);
            this.cmbBrickMaterial.TabIndex = 11;
            // 
            // label161
            // 
            this.label161.AutoSize = true;
            this.label161.Location = new System.Drawing.Point(12, 144);
            this.label161.Name = "label161";
            this.label161.Size = new System.Drawing.Size(77, 12);
            this.label161.TabIndex = 10;
            this.label161.Text = "砌体材料类型";
            // 
            // label159
            // 
            this.label159.AutoSize = true;
            this.label159.Location = new System.Drawing.Point(12, 196);
            this.label159.Name = "label159";
            this.label159.Size = new System.Drawing.Size(107, 12);
            this.label159.TabIndex = 14;
            this.label159.Text = "砌体墙容重(kN/m3)";
            // 
            // tbxBrickWeight
            // 
            this.tbxBrickWeight.Location = new System.Drawing.Point(331, 193);
            this.tbxBrickWeight.Name = "tbxBrickWeight";
            this.tbxBrickWeight.Size = new System.Drawing.Size(147, 21);
            this.tbxBrickWeight.TabIndex = 15;
            // 
            // cmbFloorStiffType
            // 
            this.cmbFloorStiffType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFloorStiffType.FormattingEnabled = true;
            this.cmbFloorStiffType.Items.AddRange(new object[] {
            "刚性",
            "刚柔性",
            "柔性"});
            this.cmbFloorStiffType.Location = new System.Drawing.Point(331, 115);
            this.cmbFloorStiffType.Name = "cmbFloorStiffType";
            this.cmbFloorStiffType.Size = new System.Drawing.Size(147, 20);
            this.cmbFloorStiffType.TabIndex = 9;
            // 
            // label158
            // 
            this.label158.AutoSize = true;
            this.label158.Location = new System.Drawing.Point(12, 118);
            this.label158.Name = "label158";
            this.label158.Size = new System.Drawing.Size(77, 12);
            this.label158.TabIndex = 8;
            this.label158.Text = "楼面刚度类别";
            // 
            // cmbSplitLevel
            // 
            this.cmbSplitLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSplitLevel.FormattingEnabled = true;
            this.cmbSplitLevel.Items.AddRange(new object[] {
            "6(0.05g)",
            "7(0.10g)",
            "7(0.15g)",
            "8(0.20g)",
            "8(0.30g)",
            "9(0.40g)"});
            this.cmbSplitLevel.Location = new System.Drawing.Point(331, 89);
            this.cmbSplitLevel.Name = "cmbSplitLevel";
            this.cmbSplitLevel.Size = new System.Drawing.Size(147, 20);
            this.cmbSplitLevel.TabIndex = 7;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(12, 92);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(185, 12);
            this.label52.TabIndex = 6;
            this.label52.Text = "计算砖混结构用到的地震设防烈度";
            // 
            // cmbFrameComp
            // 
            this.cmbFrameComp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrameComp.FormattingEnabled = true;
            this.cmbFrameComp.Items.AddRange(new object[] {
            "SS",
            "GSSAP"});
            this.cmbFrameComp.Location = new System.Drawing.Point(331, 63);
            this.cmbFrameComp.Name = "cmbFrameComp";
            this.cmbFrameComp.Size = new System.Drawing.Size(147, 20);
            this.cmbFrameComp.TabIndex = 5;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(12, 66);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(305, 12);
            this.label50.TabIndex = 4;
            this.label50.Text = "计算底框中框架层或混合结构中混合层采用的有限元模型";
            // 
            // cmbStructType
            // 
            this.cmbStructType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStructType.FormattingEnabled = true;
            this.cmbStructType.Items.AddRange(new object[] {
            "非砖混结构",
            "纯砖混结构",
            "底框结构",
            "砖混框架混合结构"});
            this.cmbStructType.Location = new System.Drawing.Point(331, 11);
            this.cmbStructType.Name = "cmbStructType";
            this.cmbStructType.Size = new System.Drawing.Size(147, 20);
            this.cmbStructType.TabIndex = 1;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(12, 39);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(281, 12);
            this.label51.TabIndex = 2;
            this.label51.Text = "底框中的框架层数或混合结构中含有框架的混合层数";
            // 
            // tbxNumFrame
            // 
            this.tbxNumFrame.Location = new System.Drawing.Point(331, 36);
            this.tbxNumFrame.Name = "tbxNumFrame";
            this.tbxNumFrame.Size = new System.Drawing.Size(147, 21);
            this.tbxNumFrame.TabIndex = 3;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(12, 14);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(77, 12);
            this.label53.TabIndex = 0;
            this.label53.Text = "砖混结构形式";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(347, 517);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(202, 517);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // cmbGroup
            // 
            this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroup.FormattingEnabled = true;
            this.cmbGroup.Location = new System.Drawing.Point(11, 43);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.Size = new System.Drawing.Size(118, 20);
            this.cmbGroup.TabIndex = 9;
            // 
            // TorneNoSapInf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(645, 549);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TorneNoSapInf";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "计算总体信息";
            this.Load += new System.EventHandler(this.TorneNoSapInf_Load);
            this.tabControl.ResumeLayout(false);
            this.tabPageGenInform.ResumeLayout(false);
            this.tabPageGenInform.PerformLayout();
            this.tabPageQuakeInform.ResumeLayout(false);
            this.tabPageQuakeInform.PerformLayout();
            this.gbxAutoNMode.ResumeLayout(false);
            this.gbxAutoNMode.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageWindInform.ResumeLayout(false);
            this.tabPageWindInform.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.tabPageCoefInform.ResumeLayout(false);
            this.tabPageCoefInform.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewForceCoef)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPageMaterialInform.ResumeLayout(false);
            this.tabPageMaterialInform.PerformLayout();
            this.tabPageBaseInform.ResumeLayout(false);
            this.tabPageBaseInform.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPageEqWave.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.tabPageBrick.ResumeLayout(false);
            this.tabPageBrick.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
