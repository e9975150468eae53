/*
 * Fills a Windows Forms form from the shared settings object TGsGlobal.States.m_cGeneralInform.
 * ReadGenInfo copies its Gen section into the general-information controls, and ReadQuakeInfo
 * copies its Quake section into the earthquake controls. Numbers reach text boxes through ToString
 * or fixed significant-digit formats, and count-plus-array pairs are joined by CyriLin.String
 * helpers with a comma separator. Stored codes become combo box indices in one of three ways: a
 * direct cast, subtracting one, or folding 1 to index 0 and every other value to index 1. Every
 * assignment in the two methods runs from the settings to a control, so the controls must already
 * exist when either method is called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TorneNoSapInf : Form
    {
        /// <summary>
        /// Four name lists, created empty with each form instance; neither ReadGenInfo nor
        /// ReadQuakeInfo reads or changes them.
        /// </summary>
        List<string> m_sRHNames = new List<string>();
        List<string> m_sTHNames = new List<string>();
        List<string> m_sOldNames = new List<string>();
        List<string> m_sUserNames = new List<string>();	//用户自定义的地震波        

        /// <summary>
        /// Starts null. ReadQuakeInfo works from the float Quake.Naf through cmbNaf and neither
        /// reads nor sets this string.
        /// </summary>
        private string m_sNaf;
        /// <summary>
        /// Allocated together with the form, so it is non-null from construction onward,
        /// independent of whether any wave has been chosen.
        /// </summary>
        EqWaveInfo m_eqWaveInfo = new EqWaveInfo();     //地震波信息
        
        ToolTip m_tip = new ToolTip();                  //窗体中label标签文字解释工具
        /// <summary>
        /// Null until something assigns it, so any use must either follow that assignment or check
        /// for null.
        /// </summary>
        private DlgParamWin m_pParaWin;                 //可切换地震波窗口
        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it work before a
        /// wave window title has been set.
        /// </summary>
        private string m_sShowTextOnParaWin = "";       //地震波窗口名称
        /// <summary>
        /// Also starts empty rather than null, for the same reason as the window title above.
        /// </summary>
        private string m_sWaveNameOfTip = "";           //显示地震波文件名提示

        //特殊地震波的路径和常规地震波不同，要在这里保存下来
        List<string> m_sEqWaveDataNames = new List<string>();
        List<string> m_sEqWaveDataFilePaths = new List<string>();

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These control fields have no initializer here, so each stays null until something
        /// assigns it. ReadGenInfo and ReadQuakeInfo dereference many of them, so they depend on
        /// that assignment having happened first.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageGenInform;
        private System.Windows.Forms.TabPage tabPageQuakeInform;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabPage tabPageWindInform;
        private System.Windows.Forms.TabPage tabPageCoefInform;
        private System.Windows.Forms.TabPage tabPageMaterialInform;
        private System.Windows.Forms.TabPage tabPageBaseInform;
        private System.Windows.Forms.TabPage tabPageEqWave;
        private System.Windows.Forms.TabPage tabPageBrick;
        private System.Windows.Forms.TextBox tbxNBase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxNFix;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxBuildingInMaxNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxWeakNos;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxNtrans;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbxAnnexLayerNum;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbxEnhanceNos;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbST;
        private System.Windows.Forms.ComboBox cmbMsme;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbxSsaft;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbMvec;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbPDelt;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbMbcm;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbNstc;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbColLength;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbSlabAffectBeamreinf;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbPresAffectBeamReinf;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbFillWall;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbAllStiffSlab;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cmbYXCol;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cmbPrecast;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cmbGdTallbuilding;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cmbTallBuilding;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox tbxHornDivideLen;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tbxVertDivideLen;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox cmbNf;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cmbMear;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox tbxTc;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox tbxHornQuakeMaxValue;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox tbxMbwl;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox tbxBlz;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox tbxBeamEqMag;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.ComboBox cmbSteelNo;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox tbxGs;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox tbxGc;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox tbxMux;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox cmbFrameComp;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.ComboBox cmbStructType;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox tbxNumFrame;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.ComboBox cmbNw;
        private System.Windows.Forms.ComboBox cmbVertQuake;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.ComboBox cmbDetailQuake;
        private System.Windows.Forms.ComboBox cmbQuakeLevel;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.ComboBox cmbNaf;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.ComboBox cmbKd;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.TextBox tbxEm;
        private System.Windows.Forms.ComboBox cmbNer;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.TextBox tbxPeriod;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.TextBox tbxGss;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.TextBox tbxEqAngle;
        private System.Windows.Forms.Button btnQuake2016;
        private System.Windows.Forms.Button btnZonationMap;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.TextBox tbxGam;
        private System.Windows.Forms.ComboBox cmbModeMethod;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.TextBox tbxNMode;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbPx;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.TextBox tbxMaxKZColMag;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.TextBox tbxMaxV0Mag;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.TextBox tbxVolayer;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.TextBox tbxNumVolayer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.TextBox tbxRt1;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.TextBox tbxLittleAtticFloorNo;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.TextBox tbxLittLeatticNum;
        private System.Windows.Forms.ComboBox cmbTwoEq;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.TextBox tbxMassOffsets;
        private System.Windows.Forms.ComboBox cmbYield;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.ComboBox cmbMWin;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.ComboBox cmbSrg;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.TextBox tbxGssWind;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.TextBox tbxHeight;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox tbxNdss;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.TextBox tbxSc1;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.TextBox tbxHf1;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.TextBox tbxSc3;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.TextBox tbxHf3;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.TextBox tbxSc2;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.TextBox tbxHf2;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ComboBox cmbStructSectType;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.ComboBox cmbCrossWind;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.TextBox tbxWindAngle;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox tbxWindT;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox tbxBbs;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox tbxSt;
        private System.Windows.Forms.Label label92;
        private System.Windows.Forms.ComboBox cmbTortWind;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.TextBox tbxGssConfort;
        private System.Windows.Forms.Label label93;
        private System.Windows.Forms.TextBox tbxMbwlConfort;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.TextBox tbxWindMagCoef;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox tbxBk800;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.TextBox tbxBk;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.TextBox tbxCastColWallMagCoef;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.TextBox tbxTb;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.TextBox tbxBt;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.ComboBox cmbLive;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox tbxLiveDiscount6;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.TextBox tbxLiveDiscount3;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.TextBox tbxLiveDiscount5;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.TextBox tbxLiveDiscount2;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.TextBox tbxLiveDiscount4;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.TextBox tbxLiveDiscount1;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.TextBox tbxBm;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.ComboBox cmbMaxArange;
        private System.Windows.Forms.Label label108;
        private System.Windows.Forms.TextBox tbxLiveMagCoef;
        private System.Windows.Forms.Label label110;
        private System.Windows.Forms.Label label34;
        /// <summary>
        /// A grid, unlike the text boxes and combo boxes around it. Neither Read method fills it.
        /// </summary>
        private System.Windows.Forms.DataGridView dgViewForceCoef;
        private System.Windows.Forms.TextBox tbxJc;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox tbxIc;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.TextBox tbxJb;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox tbxIb;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox tbxSlabSteel;
        private System.Windows.Forms.Label label129;
        private System.Windows.Forms.TextBox tbxHiddenColHoop;
        private System.Windows.Forms.Label label128;
        private System.Windows.Forms.TextBox tbxJw;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox tbxIw;
        private System.Windows.Forms.Label label127;
        private System.Windows.Forms.TextBox tbxSlabProtect;
        private System.Windows.Forms.Label label132;
        private System.Windows.Forms.TextBox tbxWallProtect;
        private System.Windows.Forms.Label label133;
        private System.Windows.Forms.TextBox tbxAca;
        private System.Windows.Forms.Label label130;
        private System.Windows.Forms.TextBox tbxBcb;
        private System.Windows.Forms.Label label131;
        private System.Windows.Forms.TextBox tbxCncThermdilatation;
        private System.Windows.Forms.Label label137;
        private System.Windows.Forms.TextBox tbxSteelThermdilatation;
        private System.Windows.Forms.Label label136;
        private System.Windows.Forms.TextBox tbxRn;
        private System.Windows.Forms.Label label135;
        private System.Windows.Forms.ComboBox cmbSectionSteelNo;
        private System.Windows.Forms.Label label134;
        private System.Windows.Forms.Label label138;
        private System.Windows.Forms.Label label139;
        private System.Windows.Forms.TextBox tbxMuy;
        private System.Windows.Forms.Label label140;
        private System.Windows.Forms.TextBox tbxUnderMaxCrack;
        private System.Windows.Forms.Label label141;
        private System.Windows.Forms.TextBox tbxDefenceFloors;
        private System.Windows.Forms.Label label143;
        private System.Windows.Forms.TextBox tbxDefenceClass;
        private System.Windows.Forms.Label label142;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.TextBox tbxBaseMaxPress;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox tbxEarthSelfWeight;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox tbxTunnelSlabDefenceLoad;
        private System.Windows.Forms.Label label145;
        private System.Windows.Forms.TextBox tbxInnerwallLiveLoad;
        private System.Windows.Forms.Label label146;
        private System.Windows.Forms.TextBox tbxLiveLoadOnTunnelTop;
        private System.Windows.Forms.Label label147;
        private System.Windows.Forms.TextBox tbxLiveLoadOnTunnelBottom;
        private System.Windows.Forms.Label label148;
        private System.Windows.Forms.TextBox tbxOutwallFloorLoad;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox tbxFloorLoad;
        private System.Windows.Forms.Label label144;
        private System.Windows.Forms.TextBox tbxWallDefenceLoad;
        private System.Windows.Forms.Label label149;
        private System.Windows.Forms.TextBox tbxSlabDefenceLoad;
        private System.Windows.Forms.Label label150;
        private System.Windows.Forms.TextBox tbxTunnelWallDefenceLoad;
        private System.Windows.Forms.Label label151;
        private System.Windows.Forms.TextBox tbxMuz;
        private System.Windows.Forms.Label label156;
        private System.Windows.Forms.TextBox tbxBackfillPressRatio;
        private System.Windows.Forms.Label label157;
        private System.Windows.Forms.TextBox tbxOutHeight;
        private System.Windows.Forms.Label label154;
        private System.Windows.Forms.TextBox tbxBackfillWeight;
        private System.Windows.Forms.Label label155;
        private System.Windows.Forms.TextBox tbxOutwallProtect;
        private System.Windows.Forms.Label label153;
        private System.Windows.Forms.TextBox tbxBackfillRigidtyRatio;
        private System.Windows.Forms.Label label152;
        private System.Windows.Forms.ComboBox cmbColAffect;
        private System.Windows.Forms.Label label160;
        private System.Windows.Forms.ComboBox cmbBrickMaterial;
        private System.Windows.Forms.Label label161;
        private System.Windows.Forms.Label label159;
        private System.Windows.Forms.TextBox tbxBrickWeight;
        private System.Windows.Forms.ComboBox cmbFloorStiffType;
        private System.Windows.Forms.Label label158;
        private System.Windows.Forms.ComboBox cmbSplitLevel;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.ComboBox cmbConMortar;
        private System.Windows.Forms.Label label166;
        private System.Windows.Forms.Label label167;
        private System.Windows.Forms.TextBox tbxHollowRat;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.TextBox tbxXblToSameAngleBrick;
        private System.Windows.Forms.Label label169;
        private System.Windows.Forms.Label label168;
        private System.Windows.Forms.TextBox tbxXblToCol;
        private System.Windows.Forms.Label label162;
        private System.Windows.Forms.TextBox tbxXblToSide;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.Label label164;
        private System.Windows.Forms.TextBox tbxBeamDis2;
        private System.Windows.Forms.Label label165;
        private System.Windows.Forms.TextBox tbxBeamDis1;
        private System.Windows.Forms.TextBox tbxWaterHeight;
        private System.Windows.Forms.Label label163;
        private System.Windows.Forms.TextBox tbxGroundHeight;
        private System.Windows.Forms.Label label170;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.ComboBox cmbEqWave;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.Button btnDeleteAll;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSelected;
        private System.Windows.Forms.Button btnSelectAll;
        /// <summary>
        /// This list box and lbxEqWaveSelecting below are not filled by either Read method.
        /// </summary>
        private System.Windows.Forms.ListBox lbxEqWaveSelected;
        private System.Windows.Forms.ListBox lbxEqWaveSelecting;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.Label label124;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.Label label117;
        private System.Windows.Forms.TextBox tbxCalcVertical;
        private System.Windows.Forms.Label label118;
        private System.Windows.Forms.TextBox tbxCalcSecond;
        private System.Windows.Forms.Label label119;
        private System.Windows.Forms.TextBox tbxCalcMain;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.Label label114;
        private System.Windows.Forms.TextBox tbxStep;
        private System.Windows.Forms.Label label115;
        private System.Windows.Forms.TextBox tbxVertical;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.TextBox tbxSecond;
        private System.Windows.Forms.Label label113;
        private System.Windows.Forms.TextBox tbxMain;
        private System.Windows.Forms.RadioButton rbnSpectrum;
        private System.Windows.Forms.RadioButton rbnVertical;
        private System.Windows.Forms.RadioButton rbnSecond;
        private System.Windows.Forms.RadioButton rbnMain;
        private System.Windows.Forms.TextBox tbxWaveVelocity;
        private System.Windows.Forms.CheckBox cbxEqWave;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCoef;
        private System.Windows.Forms.Panel panelEqWaveWin;
        private System.Windows.Forms.GroupBox gbxAutoNMode;
        private System.Windows.Forms.Label label120;
        private System.Windows.Forms.TextBox tbxMaxNMode;
        private System.Windows.Forms.Label label116;
        private System.Windows.Forms.TextBox tbxMassRatio;
        private System.Windows.Forms.CheckBox cbxAutoNMode;
        private System.Windows.Forms.ComboBox cmbGroup;

        /// <summary>
        /// The controls the Read methods write to must exist before those methods run. This
        /// constructor only calls InitializeComponent and loads no settings, so filling the form
        /// takes a separate call to ReadGenInfo or ReadQuakeInfo.
        /// </summary>
        public TorneNoSapInf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies the Gen section of the shared settings into the general-information controls, one
        /// control per field. Combo boxes follow three patterns: a direct cast of the stored value,
        /// stored value minus one, or a 1-versus-anything-else fold. SelectedIndex accepts -1 (no
        /// selection) up to Items.Count - 1 and throws ArgumentOutOfRangeException for anything
        /// else. A stored value outside a combo's range therefore stops the method part-way,
        /// leaving the earlier controls filled and the later ones unchanged.
        /// </summary>
        private void ReadGenInfo()
        {
            // Plain ToString uses the current culture, so the digits and any decimal separator in
            // these boxes follow the user's regional settings.
            tbxNBase.Text = TGsGlobal.States.m_cGeneralInform.Gen.Nbase.ToString();
            tbxNFix.Text = TGsGlobal.States.m_cGeneralInform.Gen.nfix.ToString();
            tbxBuildingInMaxNo.Text = TGsGlobal.States.m_cGeneralInform.Gen.oBuildingInMaxNo.ToString();


            // Shows only the count, while the three boxes below show comma-joined lists built from
            // a count field and its matching array.
            tbxAnnexLayerNum.Text = TGsGlobal.States.m_cGeneralInform.Gen.oAnnexLayerNum.ToString();
            // The transfer-layer count oTransLayerNum is passed alongside the poTransLayerNo
            // array, so the text depends on both fields of the same record.
            tbxNtrans.Text = CyriLin.String.ArrayToString<short>(TGsGlobal.States.m_cGeneralInform.Gen.oTransLayerNum, TGsGlobal.States.m_cGeneralInform.Gen.poTransLayerNo, ",");
            // The weak-layer list is built the same way from oWeakNum and oWeakNos.
            tbxWeakNos.Text = CyriLin.String.ArrayToString<short>(TGsGlobal.States.m_cGeneralInform.Gen.oWeakNum, TGsGlobal.States.m_cGeneralInform.Gen.oWeakNos, ",");
            // The enhanced-layer list is built the same way from oEnhanceNum and oEnhanceNos.
            tbxEnhanceNos.Text = CyriLin.String.ArrayToString<short>(TGsGlobal.States.m_cGeneralInform.Gen.oEnhanceNum, TGsGlobal.States.m_cGeneralInform.Gen.oEnhanceNos, ",");
            tbxSsaft.Text = TGsGlobal.States.m_cGeneralInform.Gen.Ssaft.ToString();

            
            // Float ToString gives the shortest text that round-trips, so 2.5 shows as "2.5" and 2
            // shows as "2", with the current culture's decimal separator.
            tbxVertDivideLen.Text = TGsGlobal.States.m_cGeneralInform.Gen.fVertDivideLen.ToString();
            tbxHornDivideLen.Text = TGsGlobal.States.m_cGeneralInform.Gen.fHornDivideLen.ToString();
            // A stored St of n in 1..10 selects index n - 1, and 0 is sent to index 9. Stored 3
            // therefore selects index 2, while both 0 and 10 select index 9.
            cmbST.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.St == 0 ? 9 : TGsGlobal.States.m_cGeneralInform.Gen.St - 1;
            // Cast straight to an index, so a stored value of 2 selects the third item. The same
            // holds for every direct cast in this method.
            cmbMsme.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Gen.Msme;
            cmbMvec.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Gen.Mvec;
            // Two-way fold: a stored 1 selects index 0, and any other value (0, 2, -1 and so on)
            // selects index 1. Nstc, the two reinforcement flags, chGDTallBuilding, chPrecast and
            // chYXCol below use the same fold.
            cmbMbcm.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.Mbcm == 1 ? 0 : 1;
            cmbNstc.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.Nstc == 1 ? 0 : 1;
            // chColLength is cast straight to an index, as are pdelt, chFillWall and
            // chAllStiffSlab further down.
            cmbColLength.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Gen.chColLength;
            cmbPDelt.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Gen.pdelt;
            cmbPresAffectBeamReinf.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.chPressAffectBeamReinf == 1 ? 0 : 1;
            cmbSlabAffectBeamreinf.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.chSlabAffectBeamReinf == 1 ? 0 : 1;
            cmbFillWall.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Gen.chFillWall;
            // Stored 1-based, so 1 selects index 0 and 2 selects index 1. A stored 0 gives -1,
            // which clears the selection and leaves the combo blank.
            cmbTallBuilding.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.chTallBuilding - 1;
            cmbGdTallbuilding.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.chGDTallBuilding == 1 ? 0 : 1;
            cmbPrecast.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.chPrecast == 1 ? 0 : 1;
            cmbYXCol.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Gen.chYXCol == 1 ? 0 : 1;
            cmbAllStiffSlab.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Gen.chAllStiffSlab;
        }

        /// <summary>
        /// Copies the Quake section of the shared settings into the earthquake controls, using the
        /// same index patterns as ReadGenInfo plus two special mappings. chYield is split three
        /// ways by its sign, and the float Naf is matched against a short list of values. The
        /// auto-mode checkbox and the three mode text boxes are all filled before AutoNModeChecked
        /// is called.
        /// </summary>
        private void ReadQuakeInfo()
        {
            // Mear and chVertQuake are cast straight to indices.
            cmbMear.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.Mear;
            cmbVertQuake.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.chVertQuake;
            // Three-way split on chYield. Zero selects index 0, and a positive k selects k - 1, so
            // 1 also lands on index 0 and 4 lands on 3. A negative value v selects 3 + |v|, so
            // these indices start right after the positive range.
            if (TGsGlobal.States.m_cGeneralInform.Quake.chYield == 0)   //仅考虑地震作用
            {
                cmbYield.SelectedIndex = 0;
            }
            else if (TGsGlobal.States.m_cGeneralInform.Quake.chYield > 0)   //p322,液化土0；不液化土1
            {
                cmbYield.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.chYield - 1;
            }
            else    //抗震等级-1~-6级、特一级-7
            {
                // Worked values: chYield -1 gives 3 + 1 = 4, and -7 gives 3 + 7 = 10.
                cmbYield.SelectedIndex = 3 + Math.Abs(TGsGlobal.States.m_cGeneralInform.Quake.chYield);
            }
            // Stored 1-based, so a level of 1 selects index 0. A stored 0 gives -1 and clears the
            // selection.
            cmbQuakeLevel.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.chQuakeLevel - 1;    //地震烈度
            // The default of 1 also covers any Naf that matches none of the six values tested
            // below. For example, Naf 6.9 leaves index 1.
            cmbNaf.SelectedIndex = 1;   //避免出现TGsGlobal.States.m_cGeneralInform.Quake.Naf为0的时候，出现空白项
            // Each branch compares the float Naf with one value, passing a 1e-05 tolerance
            // argument. The values 6, 7, 7.5, 8, 8.5 and 9 map in order to indices 0 through 5, so
            // Naf 7.5 selects index 2 and Naf 9 selects index 5.
            if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 6F, 1e-05))
            {
                cmbNaf.SelectedIndex = 0;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 7F, 1e-05))
            {
                // Matches the default set above, so an Naf of 7 ends on the same index as an
                // unmatched value.
                cmbNaf.SelectedIndex = 1;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 7.5F, 1e-05))
            {
                cmbNaf.SelectedIndex = 2;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 8F, 1e-05))
            {
                cmbNaf.SelectedIndex = 3;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 8.5F, 1e-05))
            {
                cmbNaf.SelectedIndex = 4;
            }
            else if (CyriLin.FloatNumberIsEqual(TGsGlobal.States.m_cGeneralInform.Quake.Naf, 9F, 1e-05))
            {
                cmbNaf.SelectedIndex = 5;
            }

            // Kd is cast straight to an index, as are Nf, Nw and chDetailQuake below.
            cmbKd.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.Kd;
            // Ner and TwoEq are stored 1-based, so 1 selects index 0 and 2 selects index 1.
            cmbNer.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.Ner - 1;
            cmbTwoEq.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.TwoEq - 1;
            cmbNf.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.Nf;
            cmbNw.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.Nw;
            cmbDetailQuake.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.chDetailQuake;
            // G5 keeps five significant digits, so 0.123456 shows as "0.12346" and 0.08 shows as
            // "0.08". string.Format without a provider uses the current culture.
            tbxHornQuakeMaxValue.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Quake.fHornQuakeMaxValue);
            // G7 keeps seven significant digits for the period, so 1.23456789 shows as "1.234568".
            tbxPeriod.Text = string.Format("{0:G7}", TGsGlobal.States.m_cGeneralInform.Quake.fPeriod);
            tbxGss.Text = TGsGlobal.States.m_cGeneralInform.Quake.Gss.ToString();
            tbxGam.Text = TGsGlobal.States.m_cGeneralInform.Quake.fGam.ToString();
            // The angle list pairs the count numangle with the angle array. The same numangle is
            // passed again when the mass offsets are shown at the end of this method.
            tbxEqAngle.Text = CyriLin.String.ArrayToString<float>(TGsGlobal.States.m_cGeneralInform.Quake.numangle, TGsGlobal.States.m_cGeneralInform.Quake.angle, ",");
            // Stored 1-based like the earthquake level: a chModeMethod of 1 selects index 0.
            cmbModeMethod.SelectedIndex = TGsGlobal.States.m_cGeneralInform.Quake.chModeMethod - 1;
            // Any positive chAutoNMode checks the box, while 0 or a negative value leaves it
            // unchecked.
            cbxAutoNMode.Checked = (TGsGlobal.States.m_cGeneralInform.Quake.chAutoNMode > 0) ? true : false;
            tbxNMode.Text = TGsGlobal.States.m_cGeneralInform.Quake.Nmode.ToString();
            // Shown with five significant digits, so a ratio of 0.900001 shows as "0.9".
            tbxMassRatio.Text = string.Format("{0:G5}", TGsGlobal.States.m_cGeneralInform.Quake.fMassRatio);
            tbxMaxNMode.Text = TGsGlobal.States.m_cGeneralInform.Quake.chMaxNmode.ToString();
            AutoNModeChecked(cbxAutoNMode.Checked);
            tbxTc.Text = TGsGlobal.States.m_cGeneralInform.Quake.Tc.ToString();
            tbxEm.Text = TGsGlobal.States.m_cGeneralInform.Quake.Em.ToString();
            // The count littleatticnum is shown on its own here and is also the count passed with
            // the floor-number array on the next line, so both boxes come from the same field.
            tbxLittLeatticNum.Text = TGsGlobal.States.m_cGeneralInform.Quake.littleatticnum.ToString();
            tbxLittleAtticFloorNo.Text = CyriLin.String.ArrayToString<short>(TGsGlobal.States.m_cGeneralInform.Quake.littleatticnum, TGsGlobal.States.m_cGeneralInform.Quake.littleatticfloorNo, ",");
            tbxRt1.Text = TGsGlobal.States.m_cGeneralInform.Quake.Rt1.ToString();
            // Same pairing as above: iNumVoLayer is shown alone and then used as the count for the
            // iVoLayer list.
            tbxNumVolayer.Text = TGsGlobal.States.m_cGeneralInform.Quake.iNumVoLayer.ToString();
            tbxVolayer.Text = CyriLin.String.ArrayToString<short>(TGsGlobal.States.m_cGeneralInform.Quake.iNumVoLayer, TGsGlobal.States.m_cGeneralInform.Quake.iVoLayer, ",");
            // The two maximum magnification values go through plain float ToString, so they show
            // without a fixed digit count.
            tbxMaxV0Mag.Text = TGsGlobal.States.m_cGeneralInform.Quake.fMaxV0Mag.ToString();
            tbxMaxKZColMag.Text = TGsGlobal.States.m_cGeneralInform.Quake.fMaxKzColMag.ToString();
            cmbPx.SelectedIndex = (int)TGsGlobal.States.m_cGeneralInform.Quake.px;
            tbxMassOffsets.Text = CyriLin.String.FloatArrayToSimplyString(TGsGlobal.States.m_cGeneralInform.Quake.numangle, TGsGlobal.States.m_cGeneralInform.Quake.fMassOffsets, 1e-05, ",");
        }
    }
}
