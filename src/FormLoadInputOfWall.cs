/*
 * Runs a modal dialog for entering or editing one load on a wall. The user picks one of seven load
 * types and a direction, types one or two values and chooses a load case; on OK the form returns a
 * load-type name and a parameter string. The constructor stores the type/parameter pair the form
 * opens with, or a default plain uniform force. The Load handler fills the case list, restores
 * type and direction, then calls OnRbnType, which updates direction buttons, picture, captions,
 * visible boxes and the case, and then fills the boxes from the saved pair or with defaults.
 * btnOk_Click validates with CheckData, builds a CFemLoad with MakeLoad, checks the parameter
 * table for duplicates and sets the m_ret fields.
 */
namespace PrivoNia
{
    using GsNetObjects;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps all load state in its radio buttons, text boxes and case combo; the numeric type and
    /// direction codes are read back from the radios each time instead of being cached.
    /// </summary>
    public class FormLoadInputOfWall : Form

    {
        /// <summary>
        /// Table of existing load records that btnOk_Click searches for the same type name and
        /// parameter string.
        /// </summary>
        private ParameterTable m_paramTable;
        /// <summary>
        /// Chooses duplicate handling in btnOk_Click. When false, any match in m_paramTable is
        /// rejected; when true, a match is accepted, with a confirmation prompt if the new pair
        /// differs from the one the form opened with.
        /// </summary>
        private bool m_bModified;
        private IContainer components;
        private ImageList m_imgListCommonSection = new ImageList();
        /// <summary>
        /// Load type name the form opened with. OnRbnType compares its numeric type with the
        /// checked one to choose saved values or defaults, and btnOk_Click compares the new name
        /// against it.
        /// </summary>
        private string m_lastLoadType;
        /// <summary>
        /// Parameter string paired with m_lastLoadType; TGsGlobal.ParseGsLoadString turns it back
        /// into a CFemLoad to restore the direction, values and case.
        /// </summary>
        private string m_lastLoadParameter;
        /// <summary>
        /// Result pair, assigned in this class only in btnOk_Click, right before DialogResult
        /// becomes OK.
        /// </summary>
        public string m_retLoadType;
        public string m_retLoadParameter;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RadioButton rbnDirZ;
        private RadioButton rbnDirY;
        private RadioButton rbnDirX;
        private RadioButton rbnDir3;
        private RadioButton rbnDir2;
        private RadioButton rbnDir1;
        private PictureBox pbxLoad;
        private TextBox tbxPara00;
        private TextBox tbxPara01;
        private TextBox tbxPara02;
        private TextBox tbxPara03;
        private Label labPara00;
        private Label labPara01;
        private Label labPara02;
        private Label labPara03;
        private Label labCaseNo;
        private ComboBox cbxCaseNo;
        private Button btnCancel;
        private Button btnOk;
        /// <summary>
        /// One-based number of the last accepted case, so cbxCaseNo.SelectedIndex + 1.
        /// cbxCaseNo_SelectedIndexChanged uses it to restore the selection when a non-wind case is
        /// picked for a wind load.
        /// </summary>
        private int m_lastCaseNo;
        private RadioButton rbnLoadTypeLineUni;
        private RadioButton rbnLoadTypePlainTrape;
        private RadioButton rbnLoadTypePlainUni;
        private RadioButton rbnLoadTypeLineCon;
        private RadioButton rbnLoadTypeWindUni;
        private RadioButton rbnLoadTypeGradT;
        private RadioButton rbnLoadTypeDeltT;

        public FormLoadInputOfWall(ParameterTable paramTable, string lastLoadType, string lastLoadParameter, bool bModified)
        {
            this.m_paramTable = paramTable;
            // A missing value means there is no saved load. A default plain uniform force is built
            // (case 1, coord 6, value 2), and its own GetFamilySymabolName text is used as the
            // parameter string, so the type and parameter strings agree when the Load handler
            // parses them.
            if ((lastLoadType == null) || (lastLoadParameter == null))
            {
                CFemPlainUniForce name = new CFemPlainUniForce();
                name.m_oCaseNo = 1;
                name.m_chCoord = 6;
                name.m_chPlainNo = 0;
                // The value 2 matches the "2" that GetDefaultEditTextLoad writes for type 51.
                name.m_fF = 2f;
                this.m_lastLoadType = "面均布力";
                this.m_lastLoadParameter = name.GetFamilySymabolName();
            }
            else
            {
                this.m_lastLoadType = lastLoadType;
                this.m_lastLoadParameter = lastLoadParameter;
            }
            this.m_bModified = bModified;
            // InitializeComponent only builds the controls; the saved pair is applied later in the
            // Load handler, once cbxCaseNo has been filled.
            this.InitializeComponent();
        }

        /// <summary>
        /// Maps the checked type radio to its load-type code, named in the trailing comments.
        /// </summary>
        private int GetLoadType()
        {
            if (this.rbnLoadTypeLineUni.Checked)
            {
                return 41;//CFemLoad.FemLoadType_LineUniForce;
            }
            else if (this.rbnLoadTypeLineCon.Checked)
            {
                return 42;//CFemLoad.FemLoadType_LineConForce;
            }
            else if (this.rbnLoadTypePlainUni.Checked)
            {
                return 51;//CFemLoad.FemLoadType_PlainUniForce;
            }
            else if (this.rbnLoadTypePlainTrape.Checked)
            {
                return 52;//CFemLoad.FemLoadType_PlainDisForce;
            }
            else if (this.rbnLoadTypeDeltT.Checked)
            {
                return 10;//CFemLoad.FemLoadType_DeltT;
            }
            else if (this.rbnLoadTypeGradT.Checked)
            {
                return 81;//CFemLoad.FemLoadType_GradT;
            }
            else if (this.rbnLoadTypeWindUni.Checked)
            {
                return 53;//CFemLoad.FemLoadType_PlainWindUni;
            }
            // Fallback when no type radio is checked: plain uniform force.
            return 51;
        }

        /// <summary>
        /// Inverse of GetLoadType: checks exactly one type radio for the code given. An unlisted
        /// code selects line uniform (41), so GetLoadType would then return 41, not its own
        /// fallback of 51.
        /// </summary>
        private void SetLoadType(int loadType)
        {
            switch (loadType)
            {
                case 41://CFemLoad.FemLoadType_LineUniForce:
                    this.rbnLoadTypeLineUni.Checked = true;
                    this.rbnLoadTypeLineCon.Checked = false;
                    this.rbnLoadTypePlainUni.Checked = false;
                    this.rbnLoadTypePlainTrape.Checked = false;
                    this.rbnLoadTypeDeltT.Checked = false;
                    this.rbnLoadTypeGradT.Checked = false;
                    this.rbnLoadTypeWindUni.Checked = false;
                    return;

                case 42://CFemLoad.FemLoadType_LineConForce:
                    this.rbnLoadTypeLineUni.Checked = false;
                    this.rbnLoadTypeLineCon.Checked = true;
                    this.rbnLoadTypePlainUni.Checked = false;
                    this.rbnLoadTypePlainTrape.Checked = false;
                    this.rbnLoadTypeDeltT.Checked = false;
                    this.rbnLoadTypeGradT.Checked = false;
                    this.rbnLoadTypeWindUni.Checked = false;
                    return;

                case 51://CFemLoad.FemLoadType_PlainUniForce:
                    this.rbnLoadTypeLineUni.Checked = false;
                    this.rbnLoadTypeLineCon.Checked = false;
                    this.rbnLoadTypePlainUni.Checked = true;
                    this.rbnLoadTypePlainTrape.Checked = false;
                    this.rbnLoadTypeDeltT.Checked = false;
                    this.rbnLoadTypeGradT.Checked = false;
                    this.rbnLoadTypeWindUni.Checked = false;
                    return;

                case 52://CFemLoad.FemLoadType_PlainDisForce:
                    this.rbnLoadTypeLineUni.Checked = false;
                    this.rbnLoadTypeLineCon.Checked = false;
                    this.rbnLoadTypePlainUni.Checked = false;
                    this.rbnLoadTypePlainTrape.Checked = true;
                    this.rbnLoadTypeDeltT.Checked = false;
                    this.rbnLoadTypeGradT.Checked = false;
                    this.rbnLoadTypeWindUni.Checked = false;
                    return;
                case 10://CFemLoad.FemLoadType_DeltT:
                    this.rbnLoadTypeLineUni.Checked = false;
                    this.rbnLoadTypeLineCon.Checked = false;
                    this.rbnLoadTypePlainUni.Checked = false;
                    this.rbnLoadTypePlainTrape.Checked = false;
                    this.rbnLoadTypeDeltT.Checked = true;
                    this.rbnLoadTypeGradT.Checked = false;
                    this.rbnLoadTypeWindUni.Checked = false;
                    return;

                case 81://CFemLoad.FemLoadType_GradT:
                    this.rbnLoadTypeLineUni.Checked = false;
                    this.rbnLoadTypeLineCon.Checked = false;
                    this.rbnLoadTypePlainUni.Checked = false;
                    this.rbnLoadTypePlainTrape.Checked = false;
                    this.rbnLoadTypeDeltT.Checked = false;
                    this.rbnLoadTypeGradT.Checked = true;
                    this.rbnLoadTypeWindUni.Checked = false;
                    return;

                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.rbnLoadTypeLineUni.Checked = false;
                    this.rbnLoadTypeLineCon.Checked = false;
                    this.rbnLoadTypePlainUni.Checked = false;
                    this.rbnLoadTypePlainTrape.Checked = false;
                    this.rbnLoadTypeDeltT.Checked = false;
                    this.rbnLoadTypeGradT.Checked = false;
                    this.rbnLoadTypeWindUni.Checked = true;
                    return;
            }
            // Fallback for codes not listed above.
            this.rbnLoadTypeLineUni.Checked = true;
            this.rbnLoadTypeLineCon.Checked = false;
            this.rbnLoadTypePlainUni.Checked = false;
            this.rbnLoadTypePlainTrape.Checked = false;
            this.rbnLoadTypeDeltT.Checked = false;
            this.rbnLoadTypeGradT.Checked = false;
            this.rbnLoadTypeWindUni.Checked = false;
        }

        /// <summary>
        /// Temperature change (10) and wind (53) take no direction, so this forces local direction
        /// 1 and GetLoadCoord then returns 1. Other types, or a direction already at 1, leave the
        /// buttons untouched. Switching back to a directional type therefore keeps direction 1
        /// rather than the earlier choice.
        /// </summary>
        public void SetRbxLoadDir(int loadType)
        {
            int localCoord = this.GetLoadCoord();
            if (((loadType == 10)// CFemLoad.FemLoadType_DeltT
                 || (loadType == 53))//CFemLoad.FemLoadType_PlainWindUni
                && (localCoord != 1))
            {
                this.rbnDir1.Checked = true;
                this.rbnDir2.Checked = false;
                this.rbnDir3.Checked = false;
                this.rbnDirX.Checked = false;
                this.rbnDirY.Checked = false;
                this.rbnDirZ.Checked = false;
            }
        }

        /// <summary>
        /// Maps the checked direction radio to coord 1..6: local 1 to 3, then global X, Y and Z,
        /// per the trailing comments.
        /// </summary>
        private sbyte GetLoadCoord()
        {
            if (this.rbnDir1.Checked)
            {
                return 1;// enumReferCoord.LocalCoord1;
            }
            else if (this.rbnDir2.Checked)
            {
                return 2;// enumReferCoord.LocalCoord2;
            }
            else if (this.rbnDir3.Checked)
            {
                return 3;// enumReferCoord.LocalCoord3;
            }
            else if (this.rbnDirX.Checked)
            {
                return 4;// enumReferCoord.GlobalCoordX;
            }
            else if (this.rbnDirY.Checked)
            {
                return 5;// enumReferCoord.GlobalCoordY;
            }
            else if (this.rbnDirZ.Checked)
            {
                return 6;// enumReferCoord.GlobalCoordZ;
            }
            // Fallback when no direction is checked: 6.
            return 6;
        }

        /// <summary>
        /// Checks exactly one direction radio. Codes outside 1..6 select local direction 1, unlike
        /// GetLoadCoord, whose fallback is 6.
        /// </summary>
        private void SetLoadCoord(sbyte coord)
        {
            switch (coord)
            {
                case 1:// enumReferCoord.LocalCoord1:
                    this.rbnDir1.Checked = true;
                    this.rbnDir2.Checked = false;
                    this.rbnDir3.Checked = false;
                    this.rbnDirX.Checked = false;
                    this.rbnDirY.Checked = false;
                    this.rbnDirZ.Checked = false;
                    return;

                case 2:// enumReferCoord.LocalCoord2:
                    this.rbnDir1.Checked = false;
                    this.rbnDir2.Checked = true;
                    this.rbnDir3.Checked = false;
                    this.rbnDirX.Checked = false;
                    this.rbnDirY.Checked = false;
                    this.rbnDirZ.Checked = false;
                    return;

                case 3:// enumReferCoord.LocalCoord3:
                    this.rbnDir1.Checked = false;
                    this.rbnDir2.Checked = false;
                    this.rbnDir3.Checked = true;
                    this.rbnDirX.Checked = false;
                    this.rbnDirY.Checked = false;
                    this.rbnDirZ.Checked = false;
                    return;

                case 4:// enumReferCoord.GlobalCoordX:
                    this.rbnDir1.Checked = false;
                    this.rbnDir2.Checked = false;
                    this.rbnDir3.Checked = false;
                    this.rbnDirX.Checked = true;
                    this.rbnDirY.Checked = false;
                    this.rbnDirZ.Checked = false;
                    return;

                case 5:// enumReferCoord.GlobalCoordY:
                    this.rbnDir1.Checked = false;
                    this.rbnDir2.Checked = false;
                    this.rbnDir3.Checked = false;
                    this.rbnDirX.Checked = false;
                    this.rbnDirY.Checked = true;
                    this.rbnDirZ.Checked = false;
                    return;

                case 6:// enumReferCoord.GlobalCoordZ:
                    this.rbnDir1.Checked = false;
                    this.rbnDir2.Checked = false;
                    this.rbnDir3.Checked = false;
                    this.rbnDirX.Checked = false;
                    this.rbnDirY.Checked = false;
                    this.rbnDirZ.Checked = true;
                    return;
            }
            this.rbnDir1.Checked = true;
            this.rbnDir2.Checked = false;
            this.rbnDir3.Checked = false;
            this.rbnDirX.Checked = false;
            this.rbnDirY.Checked = false;
            this.rbnDirZ.Checked = false;
        }

        /// <summary>
        /// Picks the preview picture from type and direction. The default label shares case 41, so
        /// an unknown type shows the line-uniform pictures. Each inner default shares case 1, so an
        /// unknown coord shows the local-1 picture.
        /// </summary>
        private void SetLoadImage(int loadType, sbyte coord)
        {
            switch (loadType)
            {
                default:
                case 41://CFemLoad.FemLoadType_LineUniForce:
                    switch (coord)
                    {
                        default:
                        case 1:// enumReferCoord.LocalCoord1:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Uni_1;
                            break;

                        case 2:// enumReferCoord.LocalCoord2:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Uni_2;
                            break;

                        case 3:// enumReferCoord.LocalCoord3:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Uni_3;
                            break;

                        case 4:// enumReferCoord.GlobalCoordX:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Uni_X;
                            break;

                        case 5:// enumReferCoord.GlobalCoordY:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Uni_Y;
                            break;

                        case 6:// enumReferCoord.GlobalCoordZ:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Uni_Z;
                            break;
                    }
                    return;

                case 42://CFemLoad.FemLoadType_LineConForce:
                    switch (coord)
                    {
                        default:
                        case 1:// enumReferCoord.LocalCoord1:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Con_1;
                            break;

                        case 2://enumReferCoord.LocalCoord2:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Con_2;
                            break;

                        case 3:// enumReferCoord.LocalCoord3:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Con_3;
                            break;

                        case 4:// enumReferCoord.GlobalCoordX:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Con_X;
                            break;

                        case 5:// enumReferCoord.GlobalCoordY:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Con_Y;
                            break;

                        case 6:// enumReferCoord.GlobalCoordZ:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Line_3_Con_Z;
                            break;
                    }
                    return;

                case 51://CFemLoad.FemLoadType_PlainUniForce:
                    switch (coord)
                    {
                        default:
                        case 1:// enumReferCoord.LocalCoord1:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_1;
                            break;

                        case 2:// enumReferCoord.LocalCoord2:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_2;
                            break;

                        case 3:// enumReferCoord.LocalCoord3:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_3;
                            break;

                        case 4://enumReferCoord.GlobalCoordX:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_X;
                            break;

                        case 5:// enumReferCoord.GlobalCoordY:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_Y;
                            break;

                        case 6://enumReferCoord.GlobalCoordZ:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_Z;
                            break;
                    }
                    return;

                case 52://CFemLoad.FemLoadType_PlainDisForce:
                    switch (coord)
                    {
                        default:
                        case 1:// enumReferCoord.LocalCoord1:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Trape_1;
                            break;

                        case 2:// enumReferCoord.LocalCoord2:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Trape_2;
                            break;

                        case 3:// enumReferCoord.LocalCoord3:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Trape_3;
                            break;

                        case 4:// enumReferCoord.GlobalCoordX:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Trape_X;
                            break;

                        case 5:// enumReferCoord.GlobalCoordY:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Trape_Y;
                            break;

                        case 6:// enumReferCoord.GlobalCoordZ:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Trape_Z;
                            break;
                    }
                    return;
                // Temperature change uses one picture whatever the coord, as does wind below.
                case 10://CFemLoad.FemLoadType_DeltT:
                    this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_DeltT_123;
                    return;

                case 81://CFemLoad.FemLoadType_GradT:
                    switch (coord)
                    {
                        default:
                        case 1:// enumReferCoord.LocalCoord1:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_GradT_1;
                            break;

                        case 2:// enumReferCoord.LocalCoord2:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_GradT_2;
                            break;

                        case 3:// enumReferCoord.LocalCoord3:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_GradT_3;
                            break;

                        case 4:// enumReferCoord.GlobalCoordX:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_GradT_X;
                            break;

                        case 5:// enumReferCoord.GlobalCoordY:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_GradT_Y;
                            break;

                        case 6://enumReferCoord.GlobalCoordZ:
                            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_GradT_Z;
                            break;
                    }
                    return;

                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Wind_Uni_123;
                    return;
            }
        }

        /// <summary>
        /// For wind loads only: if the selected case name lacks the character 风, it selects the
        /// first case whose name contains it and records that case as one-based m_lastCaseNo. If no
        /// name contains it, the selection stays as it was. A case must already be selected,
        /// because Items[SelectedIndex] is read first.
        /// </summary>
        private void SetCaseNo(int loadType)
        {
            if ((loadType == 53//CFemLoad.FemLoadType_PlainWindUni 
                 ) && (this.cbxCaseNo.Items[this.cbxCaseNo.SelectedIndex].ToString().IndexOf("风") < 0))
            {
                for (int i = 0; i < this.cbxCaseNo.Items.Count; i++)
                {
                    if (this.cbxCaseNo.Items[i].ToString().IndexOf("风") >= 0)
                    {
                        // Setting SelectedIndex raises cbxCaseNo_SelectedIndexChanged, which
                        // accepts this wind case and records the same m_lastCaseNo.
                        this.cbxCaseNo.SelectedIndex = i;
                        this.m_lastCaseNo = i + 1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// For the directionless types (10, 53), only rbnDir1 is relabelled. The other five keep
        /// their captions but are hidden by SwitchRbxLoadDir. All other codes restore all six
        /// captions.
        /// </summary>
        private void SetLabelTextLoadDir(int loadType)
        {
            switch (loadType)
            {
                case 10://CFemLoad.FemLoadType_DeltT:
                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.rbnDir1.Text = "无方向";
                    return;
            }
            this.rbnDir1.Text = "局部1";
            this.rbnDir2.Text = "局部2";
            this.rbnDir3.Text = "局部3";
            this.rbnDirX.Text = "总体X";
            this.rbnDirY.Text = "总体Y";
            this.rbnDirZ.Text = "重力方向";
        }

        /// <summary>
        /// Hides every direction button except rbnDir1 for types 10 and 53; shows all six for every
        /// other code.
        /// </summary>
        private void SwitchRbxLoadDir(int loadType)
        {
            switch (loadType)
            {
                case 10://CFemLoad.FemLoadType_DeltT:
                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.rbnDir1.Visible = true;
                    this.rbnDir2.Visible = false;
                    this.rbnDir3.Visible = false;
                    this.rbnDirX.Visible = false;
                    this.rbnDirY.Visible = false;
                    this.rbnDirZ.Visible = false;
                    return;
            }
            this.rbnDir1.Visible = true;
            this.rbnDir2.Visible = true;
            this.rbnDir3.Visible = true;
            this.rbnDirX.Visible = true;
            this.rbnDirY.Visible = true;
            this.rbnDirZ.Visible = true;
        }

        /// <summary>
        /// Sets captions only for the labels the type uses. labPara01 may keep a caption from an
        /// earlier type when a one-value type is chosen; SwitchEditOrLabelLoad hides it then. Type
        /// 51 and unknown codes fall through to "q(kN/m2)".
        /// </summary>
        private void SetLabelTextLoad(int loadType)
        {
            switch (loadType)
            {
                case 41://CFemLoad.FemLoadType_LineUniForce:
                    this.labPara00.Text = "q(kN/m)";
                    return;

                case 42://CFemLoad.FemLoadType_LineConForce:
                    this.labPara00.Text = "Q(kN)";
                    this.labPara01.Text = "L(mm)";
                    return;

                case 10://CFemLoad.FemLoadType_DeltT:
                    this.labPara00.Text = "T(℃)";
                    return;

                case 81://CFemLoad.FemLoadType_GradT:
                    this.labPara00.Text = "△T(℃/m)";
                    return;

                case 52://CFemLoad.FemLoadType_PlainDisForce:
                    this.labPara00.Text = "Q1(kN/m2)";
                    this.labPara01.Text = "Q2(kN/m2)";
                    return;

                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.labPara00.Text = "体型系数μs";
                    this.labPara01.Text = "迎风面积A(m2)";
                    return;
            }
            this.labPara00.Text = "q(kN/m2)";
        }

        /// <summary>
        /// Shows label/box pair 00 plus pair 01 for the two-value types (42, 52, 53), and only pair
        /// 00 for the rest. Pairs 02 and 03 stay hidden for every code.
        /// </summary>
        private void SwitchEditOrLabelLoad(int loadType)
        {
            switch (loadType)
            {
                case 41://CFemLoad.FemLoadType_LineUniForce:
                    this.labPara00.Visible = true;
                    this.labPara01.Visible = false;
                    this.labPara02.Visible = false;
                    this.labPara03.Visible = false;
                    this.tbxPara00.Visible = true;
                    this.tbxPara01.Visible = false;
                    this.tbxPara02.Visible = false;
                    this.tbxPara03.Visible = false;
                    return;

                case 42://CFemLoad.FemLoadType_LineConForce:
                    this.labPara00.Visible = true;
                    this.labPara01.Visible = true;
                    this.labPara02.Visible = false;
                    this.labPara03.Visible = false;
                    this.tbxPara00.Visible = true;
                    this.tbxPara01.Visible = true;
                    this.tbxPara02.Visible = false;
                    this.tbxPara03.Visible = false;
                    return;

                case 51://CFemLoad.FemLoadType_PlainUniForce:
                case 81://CFemLoad.FemLoadType_GradT:
                case 10://CFemLoad.FemLoadType_DeltT:
                    this.labPara00.Visible = true;
                    this.labPara01.Visible = false;
                    this.labPara02.Visible = false;
                    this.labPara03.Visible = false;
                    this.tbxPara00.Visible = true;
                    this.tbxPara01.Visible = false;
                    this.tbxPara02.Visible = false;
                    this.tbxPara03.Visible = false;
                    return;

                case 52://CFemLoad.FemLoadType_PlainDisForce:
                    this.labPara00.Visible = true;
                    this.labPara01.Visible = true;
                    this.labPara02.Visible = false;
                    this.labPara03.Visible = false;
                    this.tbxPara00.Visible = true;
                    this.tbxPara01.Visible = true;
                    this.tbxPara02.Visible = false;
                    this.tbxPara03.Visible = false;
                    return;

                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.labPara00.Visible = true;
                    this.labPara01.Visible = true;
                    this.labPara02.Visible = false;
                    this.labPara03.Visible = false;
                    this.tbxPara00.Visible = true;
                    this.tbxPara01.Visible = true;
                    this.tbxPara02.Visible = false;
                    this.tbxPara03.Visible = false;
                    return;
            }
            this.labPara00.Visible = true;
            this.labPara01.Visible = false;
            this.labPara02.Visible = false;
            this.labPara03.Visible = false;
            this.tbxPara00.Visible = true;
            this.tbxPara01.Visible = false;
            this.tbxPara02.Visible = false;
            this.tbxPara03.Visible = false;
        }

        /// <summary>
        /// Runs before the boxes are refilled, so a value typed for one type does not linger in a
        /// box the next type reuses.
        /// </summary>
        private void ClearAllLoadEdit()
        {
            this.tbxPara00.Text = "";
            this.tbxPara01.Text = "";
            this.tbxPara02.Text = "";
            this.tbxPara03.Text = "";
        }

        private void SetLastSavedLoadDataToEdit()
        {
            this.SetLoadDataToEdit(this.m_lastLoadType, this.m_lastLoadParameter);
        }

        /// <summary>
        /// Parses the type name and parameter string, writes the load's values into the boxes, then
        /// selects the load's case. A null parse result leaves both boxes and case unchanged. A
        /// type code with no case in the switch still updates the case.
        /// </summary>
        private void SetLoadDataToEdit(string lastLoadType, string lastLoadParameter)
        {
            string name;
            int loadTypeNum = TGsGlobal.GetLoadType(lastLoadType);
            // Passed unchanged to ParseGsLoadString, here and in the Load handler.
            int resultType = 2;
            CFemLoad load = TGsGlobal.ParseGsLoadString(loadTypeNum, resultType, lastLoadParameter);
            if (load != null)
            {
                switch (loadTypeNum)
                {
                    case 41://CFemLoad.FemLoadType_LineUniForce:
                        {
                            CFemUniForce force = (CFemUniForce)load;
                            // "{0:0.#}" keeps at most one decimal and rounds, so 12.34 becomes
                            // "12.3" and 5 stays "5". The text then goes through TrimEndDecimal0.
                            name = string.Format("{0:0.#}", force.m_fF);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            break;
                        }
                    case 42://CFemLoad.FemLoadType_LineConForce:
                        {
                            CFemConForce force2 = (CFemConForce)load;
                            name = string.Format("{0:0.#}", force2.m_fF);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            // m_fL goes through CyriLin.MToMM_d before formatting, because
                            // MakeLoad stores the millimetre entry multiplied by 0.001.
                            name = string.Format("{0:0.#}", CyriLin.MToMM_d(force2.m_fL));
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara01.Text = name;
                            break;
                        }
                    case 51://CFemLoad.FemLoadType_PlainUniForce:
                        {
                            CFemPlainUniForce force3 = (CFemPlainUniForce)load;
                            name = string.Format("{0:0.#}", force3.m_fF);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            break;
                        }
                    case 52://CFemLoad.FemLoadType_PlainDisForce:
                        {
                            CFemPlainDisForce force4 = (CFemPlainDisForce)load;
                            // MakeLoad stores Q1 in m_fF[0] and [1] and Q2 in [2] and [3], so
                            // reading [0] and [2] recovers the two entered values.
                            name = string.Format("{0:0.#}", force4.m_fF[0]);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            name = string.Format("{0:0.#}", force4.m_fF[2]);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara01.Text = name;
                            break;
                        }
                    case 10://CFemLoad.FemLoadType_DeltT:
                        {
                            CFemDeltT ht = (CFemDeltT)load;
                            name = string.Format("{0:0.#}", ht.m_fDeltT);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            break;
                        }
                    case 81://CFemLoad.FemLoadType_GradT:
                        {
                            CFemGradT gt = (CFemGradT)load;
                            name = string.Format("{0:0.#}", gt.m_fDeltT);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            break;
                        }
                    case 53://CFemLoad.FemLoadType_PlainWindUni:
                        {
                            CFemPlainWindUni ru = (CFemPlainWindUni)load;
                            name = string.Format("{0:0.#}", ru.m_fTxCoef);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara00.Text = name;
                            name = string.Format("{0:0.#}", ru.m_fArea);
                            name = CyriLin.String.TrimEndDecimal0(name);
                            this.tbxPara01.Text = name;
                            break;
                        }
                }
                // Case numbers are one-based and combo indexes zero-based, so case 3 selects index
                // 2. SelectedIndex accepts only -1 up to Count-1, so m_oCaseNo must lie in 1..item
                // count; 0 gives -1, which clears the selection. The change also raises
                // cbxCaseNo_SelectedIndexChanged.
                this.cbxCaseNo.SelectedIndex = load.m_oCaseNo - 1;
                this.m_lastCaseNo = load.m_oCaseNo;
            }
        }

        /// <summary>
        /// Writes default entries for the type, filling only the boxes that type shows. The default
        /// label shares case 41, so unknown codes get "13".
        /// </summary>
        private void GetDefaultEditTextLoad(int loadType)
        {
            switch (loadType)
            {
                default:
                case 41://CFemLoad.FemLoadType_LineUniForce:
                    this.tbxPara00.Text = "13";
                    return;

                case 42://CFemLoad.FemLoadType_LineConForce:
                    this.tbxPara00.Text = "20";
                    this.tbxPara01.Text = "0";
                    return;

                case 51://CFemLoad.FemLoadType_PlainUniForce:
                    this.tbxPara00.Text = "2";
                    return;

                case 52://CFemLoad.FemLoadType_PlainDisForce:
                    this.tbxPara00.Text = "13";
                    this.tbxPara01.Text = "0";
                    return;

                case 10://CFemLoad.FemLoadType_DeltT:
                    this.tbxPara00.Text = "10";
                    return;

                case 81://CFemLoad.FemLoadType_GradT:
                    this.tbxPara00.Text = "5";
                    return;

                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    this.tbxPara00.Text = "0.8";
                    this.tbxPara01.Text = "0";
                    return;
            }
        }

        /// <summary>
        /// Fills the case list in the order of the global work-name list, so index i stands for
        /// case i+1 as SetLoadDataToEdit and m_lastCaseNo assume. The first case is selected. With
        /// an empty list nothing is selected, yet the Items[SelectedIndex] lookups elsewhere need a
        /// selection.
        /// </summary>
        private void InitCaseNo()
        {
            this.cbxCaseNo.Items.Clear();
            for (int i = 0; i < TGsGlobal.States.m_cGeneralInform.szWorkNameList.Count; i++)
            {
                this.cbxCaseNo.Items.Add(TGsGlobal.States.m_cGeneralInform.szWorkNameList[i].szWorkName);
            }
            if (this.cbxCaseNo.Items.Count > 0)
            {
                this.cbxCaseNo.SelectedIndex = 0;
                this.m_lastCaseNo = 1;
            }
        }

        /// <summary>
        /// Returns the caption of a direction button according to the checked radio, or "" when
        /// none is checked.
        /// </summary>
        private string GetDirName()
        {
            if (this.rbnDir1.Checked)
            {
                return this.rbnDir1.Text;
            }
            else if (this.rbnDir2.Checked)
            {
                return this.rbnDir2.Text;
            }
            else if (this.rbnDir3.Checked)
            {
                return this.rbnDir3.Text;
            }
            else if (this.rbnDirX.Checked)
            {
                return this.rbnDir1.Text;
            }
            else if (this.rbnDirY.Checked)
            {
                return this.rbnDir2.Text;
            }
            else if (this.rbnDirZ.Checked)
            {
                return this.rbnDir3.Text;
            }
            return "";
        }

        /// <summary>
        /// Builds a new CFemLoad from the checked type, direction, case and box texts. CheckData is
        /// run first in btnOk_Click, so the values here are already range-checked.
        /// </summary>
        private CFemLoad MakeLoad()
        {
            int loadType = this.GetLoadType();
            sbyte coord = this.GetLoadCoord();
            // The case number is parsed from the selected item's text by GetLoadCaseNoFromString,
            // not derived from the index.
            short caseNo = TGsGlobal.GetLoadCaseNoFromString(this.cbxCaseNo.Items[this.cbxCaseNo.SelectedIndex].ToString());
            switch (loadType)
            {
                case 41://CFemLoad.FemLoadType_LineUniForce:
                    {
                        float FUniForceConstValue00 = CyriLin.StringToFloat(this.tbxPara00.Text);
                        // Both line-load types set m_chEdgeNo to 3.
                        return new CFemUniForce { m_fF = FUniForceConstValue00, m_chCoord = coord, m_chEdgeNo = 3, m_oCaseNo = caseNo };
                    }
                case 42://CFemLoad.FemLoadType_LineConForce:
                    {
                        float FConForceConstValue0 = CyriLin.StringToFloat(this.tbxPara00.Text);
                        // Length is typed in millimetres and stored multiplied by 0.001, so 250
                        // becomes 0.25.
                        float FConForceEccen = CyriLin.StringToFloat(this.tbxPara01.Text) * 0.001f;
                        return new CFemConForce { m_fF = FConForceConstValue0, m_fL = FConForceEccen, m_chCoord = coord, m_chEdgeNo = 3, m_oCaseNo = caseNo };
                    }
                case 51://CFemLoad.FemLoadType_PlainUniForce:
                    {
                        float FPlainUniForceConstValue00 = CyriLin.StringToFloat(this.tbxPara00.Text);
                        return new CFemPlainUniForce { m_fF = FPlainUniForceConstValue00, m_chPlainNo = 0, m_chCoord = coord, m_oCaseNo = caseNo };
                    }
                case 52://CFemLoad.FemLoadType_PlainDisForce:
                    {
                        float FPlainDisForceConstValue0 = CyriLin.StringToFloat(this.tbxPara00.Text);
                        float FPlainDisForceConstValue1 = CyriLin.StringToFloat(this.tbxPara01.Text);
                        // Each entered value fills two slots: Q1 goes into [0] and [1], Q2 into
                        // [2] and [3]. SetLoadDataToEdit reads back [0] and [2].
                        CFemPlainDisForce o = new CFemPlainDisForce();
                        o.m_fF[0] = FPlainDisForceConstValue0;
                        o.m_fF[1] = FPlainDisForceConstValue0;
                        o.m_fF[2] = FPlainDisForceConstValue1;
                        o.m_fF[3] = FPlainDisForceConstValue1;
                        o.m_chPlainNo = 0; //m_chPlainNo
                        o.m_chCoord = coord;
                        o.m_oCaseNo = caseNo;
                        return o;
                    }
                case 10://CFemLoad.FemLoadType_DeltT:
                    {
                        float FDeltTConstValue = CyriLin.StringToFloat(this.tbxPara00.Text);
                        return new CFemDeltT { m_fDeltT = FDeltTConstValue, m_chCoord = coord, m_oCaseNo = caseNo };
                    }
                case 81://CFemLoad.FemLoadType_GradT:
                    {
                        float FGradTConstValue = CyriLin.StringToFloat(this.tbxPara00.Text);
                        return new CFemGradT { m_fDeltT = FGradTConstValue, m_chCoord = coord, m_oCaseNo = caseNo };
                    }
                case 53://CFemLoad.FemLoadType_PlainWindUni:
                    float FPlainWindUniA = CyriLin.StringToFloat(this.tbxPara00.Text);
                    float FPlainWindUniAri = CyriLin.StringToFloat(this.tbxPara01.Text);
                    // Wind loads store coord 6 whatever the direction buttons show; on screen
                    // SetRbxLoadDir forces rbnDir1, which is coord 1.
                    return new CFemPlainWindUni { m_fTxCoef = FPlainWindUniA, m_fArea = FPlainWindUniAri, m_chCoord = 6, m_oCaseNo = caseNo };
            }
            return null;
        }

        /// <summary>
        /// Checks the box values for the checked type. It shows a message and returns false at the
        /// first value out of range, and returns true otherwise. Bounds carry a 1e-5 tolerance: |q|
        /// = 10000.00001 passes, 10000.01 fails.
        /// </summary>
        private bool CheckData()
        {
            int loadType = this.GetLoadType();
            int num2 = loadType;

            if (num2 == 41)// CFemLoad.FemLoadType_LineUniForce)
            {
                if (Math.Abs(CyriLin.StringToFloat(this.tbxPara00.Text)) > 10000.00001)
                {
                    MessageBox.Show("q取值范围[-10000,10000]kN/m");
                    return false;
                }
            }

            if (num2 == 42)// CFemLoad.FemLoadType_LineConForce)
            {
                float FUniForceConstValue0 = CyriLin.StringToFloat(this.tbxPara00.Text);
                // The length check uses the value after the 0.001 scaling, so the bound 100.00001
                // matches the message's 100000 mm. For example, 100000 passes, 100001 (100.001)
                // fails, and -1 mm (-0.001) fails the lower bound of -1e-5.
                float FUniForceEccen = CyriLin.StringToFloat(this.tbxPara01.Text) * 0.001f;
                if (Math.Abs(FUniForceConstValue0) > 10000.00001)
                {
                    MessageBox.Show("Q取值范围[-10000,10000]kN");
                    return false;
                }
                if ((FUniForceEccen < -1E-05) || (FUniForceEccen > 100.00001))
                {
                    MessageBox.Show("L取值范围[0,100000]mm");
                    return false;
                }
            }

            if (num2 == 51)// CFemLoad.FemLoadType_PlainUniForce)
            {
                if (Math.Abs(CyriLin.StringToFloat(this.tbxPara00.Text)) > 10000.00001)
                {
                    MessageBox.Show("q取值范围[-10000,10000]kN/m2");
                    return false;
                }
            }
            if (num2 == 52)// CFemLoad.FemLoadType_PlainDisForce)
            {
                if (Math.Abs(CyriLin.StringToFloat(this.tbxPara00.Text)) > 10000.00001)
                {
                    MessageBox.Show("Q1取值范围[-10000,10000]kN/m2");
                    return false;
                }
                if (Math.Abs(CyriLin.StringToFloat(this.tbxPara01.Text)) > 10000.00001)
                {
                    MessageBox.Show("Q2取值范围[-10000,10000]kN/m2");
                    return false;
                }
            }
            if (num2 == 10)// CFemLoad.FemLoadType_DeltT)
            {
                if (Math.Abs(CyriLin.StringToFloat(this.tbxPara00.Text)) > 10000.00001)
                {
                    MessageBox.Show("均匀升温T[-10000,10000]℃");
                    return false;
                }
            }
            if (num2 == 81)// CFemLoad.FemLoadType_GradT)
            {
                if (Math.Abs(CyriLin.StringToFloat(this.tbxPara00.Text)) > 10000.00001)
                {
                    MessageBox.Show("温度梯度△T[-10000,10000]℃/m");
                    return false;
                }
            }
            if (num2 == 53)// CFemLoad.FemLoadType_PlainWindUni)
            {
                float FPlainWindUniA = CyriLin.StringToFloat(this.tbxPara00.Text);
                float FPlainWindUniAri = CyriLin.StringToFloat(this.tbxPara01.Text);
                // The wind coefficient and area allow no tolerance below zero, unlike the other
                // bounds, so -0.0001 fails.
                if ((FPlainWindUniA < 0f) || (FPlainWindUniA > 10.00001))
                {
                    MessageBox.Show("体型系数μs取值范围[0,10]");
                    return false;
                }
                if ((FPlainWindUniAri < 0f) || (FPlainWindUniAri > 100.00001))
                {
                    MessageBox.Show("迎风面积A取值范围[0,100]m2");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Load handler, wired in InitializeComponent. InitCaseNo must run first so later steps can
        /// index and select cases. The saved type and direction are then restored before OnRbnType
        /// updates the rest.
        /// </summary>
        private void FormLoadInputOfFloor_Load(object sender, EventArgs e)
        {
            this.InitCaseNo();
            int loadType = TGsGlobal.GetLoadType(this.m_lastLoadType);
            this.SetLoadType(loadType);
            int resultType = 2;
            CFemLoad load = TGsGlobal.ParseGsLoadString(loadType, resultType, this.m_lastLoadParameter);
            // If the saved parameter cannot be parsed, the direction defaults to 6.
            sbyte coord = 6;
            if (load != null)
            {
                coord = load.m_chCoord;
            }
            this.SetLoadCoord(coord);
            this.OnRbnType();
        }

        private void rbnType_Click(object sender, EventArgs e)
        {
            this.OnRbnType();
        }

        /// <summary>
        /// SetRbxLoadDir runs before GetLoadCoord, so the picture uses the forced direction for
        /// types 10 and 53. SetCaseNo runs before the boxes are filled, so when the saved type
        /// matches, the case selected by SetLoadDataToEdit overrides it. ClearAllLoadEdit runs
        /// before filling so no stale text survives.
        /// </summary>
        private void OnRbnType()
        {
            int loadType = this.GetLoadType();
            this.SetRbxLoadDir(loadType);
            sbyte coord = this.GetLoadCoord();
            this.SetLoadImage(loadType, coord);
            this.SetCaseNo(loadType);
            this.SetLabelTextLoadDir(loadType);
            this.SwitchRbxLoadDir(loadType);
            this.SetLabelTextLoad(loadType);
            this.SwitchEditOrLabelLoad(loadType);
            this.ClearAllLoadEdit();
            // Saved values are shown only when the checked type equals the type the form opened
            // with; any other type gets the defaults. Switching away and back therefore restores
            // the saved values, not values typed in between.
            if (TGsGlobal.GetLoadType(this.m_lastLoadType) == loadType)
            {
                this.SetLastSavedLoadDataToEdit();
            }
            else
            {
                this.GetDefaultEditTextLoad(loadType);
            }
            // Focus returns to the first value box after each type change.
            if (!this.tbxPara00.Focused)
            {
                this.tbxPara00.Focus();
            }
        }

        /// <summary>
        /// A direction change only swaps the picture. Values and case stay as they are, and focus
        /// goes back to the first box.
        /// </summary>
        private void rbnDir_OnClick(object sender, EventArgs e)
        {
            int loadType = this.GetLoadType();
            sbyte coord = this.GetLoadCoord();
            this.SetLoadImage(loadType, coord);
            if (!this.tbxPara00.Focused)
            {
                this.tbxPara00.Focus();
            }
        }
        /// <summary>
        /// While the wind type is checked, a case whose name lacks 风 is refused: a warning is shown
        /// and the previous case is restored from m_lastCaseNo. Otherwise the new choice is
        /// recorded as one-based m_lastCaseNo.
        /// </summary>
        private void cbxCaseNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int loadType = this.GetLoadType();
            if ((loadType == 53)// CFemLoad.FemLoadType_PlainWindUni
                && (this.cbxCaseNo.Items[this.cbxCaseNo.SelectedIndex].ToString().IndexOf("风") < 0))
            {
                MessageBox.Show("风荷载只能设置风荷载工况!", "警告");
                // Restoring the index raises this handler again for the restored case.
                this.cbxCaseNo.SelectedIndex = this.m_lastCaseNo - 1;
            }
            else
            {
                this.m_lastCaseNo = this.cbxCaseNo.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Validates, builds the load and turns it into a type name and parameter string for the
        /// table lookup. A match is rejected when not modifying. When modifying, a match equal to
        /// the opening pair passes silently, and a different one needs OK in a confirmation box. On
        /// success the pair goes into the m_ret fields and the dialog closes with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.CheckData())
            {
                CFemLoad obj = this.MakeLoad();
                if (obj != null)
                {
                    string loadTypeStr = TGsGlobal.GetLoadTypeName(this.GetLoadType());
                    string loadParamStr = obj.GetFamilySymabolName();
                    int num = this.m_paramTable.Find(loadTypeStr, loadParamStr);
                    // Find's result counts as a match only inside [0, record count); a negative
                    // result means no match was found.
                    if ((num >= 0) && (num < this.m_paramTable.GetRecordCount()))
                    {
                        if (!this.m_bModified)
                        {
                            MessageBox.Show("当前参数表中已存在这个荷载，请修改!");
                            return;
                        }
                        // When both strings equal the pair the form opened with, nothing changed,
                        // so the form goes on without a prompt. Any answer but OK leaves the
                        // dialog open.
                        if (((loadTypeStr != this.m_lastLoadType) || (loadParamStr != this.m_lastLoadParameter))
                            && (MessageBox.Show("当前参数表中已存在这个荷载，需要将参数表中当前选中行对应的荷载实例全部替换为这个荷载吗？\n如您选择[确定]，则除替换荷载实例外，当前选中行将被删除。", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK))
                        {
                            return;
                        }
                    }
                    // The results are assigned before DialogResult, so they are set by the time
                    // the modal call returns OK.
                    this.m_retLoadType = loadTypeStr;
                    this.m_retLoadParameter = loadParamStr;
                    base.DialogResult = DialogResult.OK;
                    base.Close();
                }
            }
        }

        /// <summary>
        /// Cancel closes without assigning the m_ret fields.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Disposes the component container if one exists, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates, places and wires the controls: type radios go to rbnType_Click, direction
        /// radios to rbnDir_OnClick, the combo to its change handler, and Load to
        /// FormLoadInputOfFloor_Load. The checked radios, picture and captions set here are
        /// overwritten when the Load handler runs SetLoadType, SetLoadCoord and OnRbnType.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.rbnLoadTypeWindUni = new RadioButton();
            this.rbnLoadTypeGradT = new RadioButton();
            this.rbnLoadTypeDeltT = new RadioButton();
            this.rbnLoadTypePlainTrape = new RadioButton();
            this.rbnLoadTypePlainUni = new RadioButton();
            this.rbnLoadTypeLineCon = new RadioButton();
            this.rbnLoadTypeLineUni = new RadioButton();
            this.groupBox2 = new GroupBox();
            this.rbnDirZ = new RadioButton();
            this.rbnDirY = new RadioButton();
            this.rbnDirX = new RadioButton();
            this.rbnDir3 = new RadioButton();
            this.rbnDir2 = new RadioButton();
            this.rbnDir1 = new RadioButton();
            this.pbxLoad = new PictureBox();
            this.tbxPara00 = new TextBox();
            this.tbxPara01 = new TextBox();
            this.tbxPara02 = new TextBox();
            this.tbxPara03 = new TextBox();
            this.labPara00 = new Label();
            this.labPara01 = new Label();
            this.labPara02 = new Label();
            this.labPara03 = new Label();
            this.labCaseNo = new Label();
            this.cbxCaseNo = new ComboBox();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)this.pbxLoad).BeginInit();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.rbnLoadTypeWindUni);
            this.groupBox1.Controls.Add(this.rbnLoadTypeGradT);
            this.groupBox1.Controls.Add(this.rbnLoadTypeDeltT);
            this.groupBox1.Controls.Add(this.rbnLoadTypePlainTrape);
            this.groupBox1.Controls.Add(this.rbnLoadTypePlainUni);
            this.groupBox1.Controls.Add(this.rbnLoadTypeLineCon);
            this.groupBox1.Controls.Add(this.rbnLoadTypeLineUni);
            this.groupBox1.Location = new Point(12, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(252, 0xff);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "荷载类型";
            this.rbnLoadTypeWindUni.Image = Properties.Resources.Btn_PlainLoad_Wind_Uni;
            this.rbnLoadTypeWindUni.Location = new Point(0x88, 0x42);
            this.rbnLoadTypeWindUni.Name = "rbnLoadTypeWindUni";
            this.rbnLoadTypeWindUni.Size = new Size(0x5c, 0x2a);
            this.rbnLoadTypeWindUni.TabIndex = 9;
            this.rbnLoadTypeWindUni.UseVisualStyleBackColor = true;
            this.rbnLoadTypeWindUni.Click += new EventHandler(this.rbnType_Click);
            this.rbnLoadTypeGradT.Image = Properties.Resources.Btn_PlainLoad_GradT;
            this.rbnLoadTypeGradT.Location = new Point(0x88, 0x13);
            this.rbnLoadTypeGradT.Name = "rbnLoadTypeGradT";
            this.rbnLoadTypeGradT.Size = new Size(0x5c, 0x2a);
            this.rbnLoadTypeGradT.TabIndex = 6;
            this.rbnLoadTypeGradT.UseVisualStyleBackColor = true;
            this.rbnLoadTypeGradT.Click += new EventHandler(this.rbnType_Click);
            this.rbnLoadTypeDeltT.Image = Properties.Resources.Btn_PlainLoad_DeltT;
            this.rbnLoadTypeDeltT.Location = new Point(0x16, 0xcf);
            this.rbnLoadTypeDeltT.Name = "rbnLoadTypeDeltT";
            this.rbnLoadTypeDeltT.Size = new Size(0x5c, 0x2a);
            this.rbnLoadTypeDeltT.TabIndex = 5;
            this.rbnLoadTypeDeltT.UseVisualStyleBackColor = true;
            this.rbnLoadTypeDeltT.Click += new EventHandler(this.rbnType_Click);
            this.rbnLoadTypePlainTrape.Image = Properties.Resources.Btn_PlainLoad_Trape;
            this.rbnLoadTypePlainTrape.Location = new Point(0x16, 160);
            this.rbnLoadTypePlainTrape.Name = "rbnLoadTypePlainTrape";
            this.rbnLoadTypePlainTrape.Size = new Size(0x5c, 0x2c);
            this.rbnLoadTypePlainTrape.TabIndex = 3;
            this.rbnLoadTypePlainTrape.UseVisualStyleBackColor = true;
            this.rbnLoadTypePlainTrape.Click += new EventHandler(this.rbnType_Click);
            this.rbnLoadTypePlainUni.Image = Properties.Resources.Btn_PlainLoad_Uni;
            this.rbnLoadTypePlainUni.Location = new Point(0x16, 0x71);
            this.rbnLoadTypePlainUni.Name = "rbnLoadTypePlainUni";
            this.rbnLoadTypePlainUni.Size = new Size(0x5c, 0x2a);
            this.rbnLoadTypePlainUni.TabIndex = 2;
            this.rbnLoadTypePlainUni.UseVisualStyleBackColor = true;
            this.rbnLoadTypePlainUni.Click += new EventHandler(this.rbnType_Click);
            this.rbnLoadTypeLineCon.Image = Properties.Resources.Btn_PlainLoad_Line_Con;
            this.rbnLoadTypeLineCon.Location = new Point(0x16, 0x42);
            this.rbnLoadTypeLineCon.Name = "rbnLoadTypeLineCon";
            this.rbnLoadTypeLineCon.Size = new Size(0x5c, 0x2a);
            this.rbnLoadTypeLineCon.TabIndex = 1;
            this.rbnLoadTypeLineCon.UseVisualStyleBackColor = true;
            this.rbnLoadTypeLineCon.Click += new EventHandler(this.rbnType_Click);
            this.rbnLoadTypeLineUni.Checked = true;
            this.rbnLoadTypeLineUni.Image = Properties.Resources.Btn_PlainLoad_Line_Uni;
            this.rbnLoadTypeLineUni.Location = new Point(0x16, 0x13);
            this.rbnLoadTypeLineUni.Name = "rbnLoadTypeLineUni";
            this.rbnLoadTypeLineUni.Size = new Size(0x5c, 0x2a);
            this.rbnLoadTypeLineUni.TabIndex = 0;
            this.rbnLoadTypeLineUni.TabStop = true;
            this.rbnLoadTypeLineUni.UseVisualStyleBackColor = true;
            this.rbnLoadTypeLineUni.Click += new EventHandler(this.rbnType_Click);
            this.groupBox2.Controls.Add(this.rbnDirZ);
            this.groupBox2.Controls.Add(this.rbnDirY);
            this.groupBox2.Controls.Add(this.rbnDirX);
            this.groupBox2.Controls.Add(this.rbnDir3);
            this.groupBox2.Controls.Add(this.rbnDir2);
            this.groupBox2.Controls.Add(this.rbnDir1);
            this.groupBox2.Location = new Point(12, 270);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0xfc, 0x7f);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "荷载方向";
            this.rbnDirZ.AutoSize = true;
            this.rbnDirZ.Location = new Point(0x73, 0x57);
            this.rbnDirZ.Name = "rbnDirZ";
            this.rbnDirZ.Size = new Size(0x47, 0x10);
            this.rbnDirZ.TabIndex = 5;
            this.rbnDirZ.Text = "重力方向";
            this.rbnDirZ.UseVisualStyleBackColor = true;
            this.rbnDirZ.Click += new EventHandler(this.rbnDir_OnClick);
            this.rbnDirY.AutoSize = true;
            this.rbnDirY.Location = new Point(0x73, 0x38);
            this.rbnDirY.Name = "rbnDirY";
            this.rbnDirY.Size = new Size(0x35, 0x10);
            this.rbnDirY.TabIndex = 4;
            this.rbnDirY.Text = "总体Y";
            this.rbnDirY.UseVisualStyleBackColor = true;
            this.rbnDirY.Click += new EventHandler(this.rbnDir_OnClick);
            this.rbnDirX.AutoSize = true;
            this.rbnDirX.Location = new Point(0x73, 0x19);
            this.rbnDirX.Name = "rbnDirX";
            this.rbnDirX.Size = new Size(0x35, 0x10);
            this.rbnDirX.TabIndex = 3;
            this.rbnDirX.Text = "总体X";
            this.rbnDirX.UseVisualStyleBackColor = true;
            this.rbnDirX.Click += new EventHandler(this.rbnDir_OnClick);
            this.rbnDir3.AutoSize = true;
            this.rbnDir3.Location = new Point(0x16, 0x57);
            this.rbnDir3.Name = "rbnDir3";
            this.rbnDir3.Size = new Size(0x35, 0x10);
            this.rbnDir3.TabIndex = 2;
            this.rbnDir3.Text = "局部3";
            this.rbnDir3.UseVisualStyleBackColor = true;
            this.rbnDir3.Click += new EventHandler(this.rbnDir_OnClick);
            this.rbnDir2.AutoSize = true;
            this.rbnDir2.Location = new Point(0x16, 0x38);
            this.rbnDir2.Name = "rbnDir2";
            this.rbnDir2.Size = new Size(0x35, 0x10);
            this.rbnDir2.TabIndex = 1;
            this.rbnDir2.Text = "局部2";
            this.rbnDir2.UseVisualStyleBackColor = true;
            this.rbnDir2.Click += new EventHandler(this.rbnDir_OnClick);
            this.rbnDir1.AutoSize = true;
            this.rbnDir1.Checked = true;
            this.rbnDir1.Location = new Point(0x16, 0x19);
            this.rbnDir1.Name = "rbnDir1";
            this.rbnDir1.Size = new Size(0x35, 0x10);
            this.rbnDir1.TabIndex = 0;
            this.rbnDir1.TabStop = true;
            this.rbnDir1.Text = "局部1";
            this.rbnDir1.UseVisualStyleBackColor = true;
            this.rbnDir1.Click += new EventHandler(this.rbnDir_OnClick);
            this.pbxLoad.Image = Properties.Resources.PlainLoad_Wall_Uni_Z;
            this.pbxLoad.Location = new Point(0x110, 14);
            this.pbxLoad.Name = "pbxLoad";
            this.pbxLoad.Size = new Size(0xf1, 0xf7);
            this.pbxLoad.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pbxLoad.TabIndex = 2;
            this.pbxLoad.TabStop = false;
            this.tbxPara00.Location = new Point(0x183, 0x10d);
            this.tbxPara00.Name = "tbxPara00";
            this.tbxPara00.Size = new Size(0x7e, 0x15);
            this.tbxPara00.TabIndex = 3;
            this.tbxPara01.Location = new Point(0x183, 0x128);
            this.tbxPara01.Name = "tbxPara01";
            this.tbxPara01.Size = new Size(0x7e, 0x15);
            this.tbxPara01.TabIndex = 5;
            this.tbxPara02.Location = new Point(0x183, 0x143);
            this.tbxPara02.Name = "tbxPara02";
            this.tbxPara02.Size = new Size(0x7e, 0x15);
            this.tbxPara02.TabIndex = 7;
            this.tbxPara03.Location = new Point(0x183, 350);
            this.tbxPara03.Name = "tbxPara03";
            this.tbxPara03.Size = new Size(0x7e, 0x15);
            this.tbxPara03.TabIndex = 9;
            this.labPara00.AutoSize = true;
            this.labPara00.Location = new Point(0x115, 0x10d);
            this.labPara00.Name = "labPara00";
            this.labPara00.Size = new Size(0x29, 12);
            this.labPara00.TabIndex = 2;
            this.labPara00.Text = "F1(kN)";
            this.labPara01.AutoSize = true;
            this.labPara01.Location = new Point(0x115, 0x128);
            this.labPara01.Name = "labPara01";
            this.labPara01.Size = new Size(0x29, 12);
            this.labPara01.TabIndex = 4;
            this.labPara01.Text = "L1(mm)";
            this.labPara02.AutoSize = true;
            this.labPara02.Location = new Point(0x115, 0x143);
            this.labPara02.Name = "labPara02";
            this.labPara02.Size = new Size(0x29, 12);
            this.labPara02.TabIndex = 6;
            this.labPara02.Text = "F2(kN)";
            this.labPara03.AutoSize = true;
            this.labPara03.Location = new Point(0x115, 350);
            this.labPara03.Name = "labPara03";
            this.labPara03.Size = new Size(0x29, 12);
            this.labPara03.TabIndex = 8;
            this.labPara03.Text = "L2(mm)";
            this.labCaseNo.AutoSize = true;
            this.labCaseNo.Location = new Point(0x115, 0x179);
            this.labCaseNo.Name = "labCaseNo";
            this.labCaseNo.Size = new Size(0x1d, 12);
            this.labCaseNo.TabIndex = 10;
            this.labCaseNo.Text = "工况";
            this.cbxCaseNo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxCaseNo.FormattingEnabled = true;
            this.cbxCaseNo.Location = new Point(0x183, 0x179);
            this.cbxCaseNo.Name = "cbxCaseNo";
            this.cbxCaseNo.Size = new Size(0x7e, 20);
            this.cbxCaseNo.TabIndex = 11;
            this.cbxCaseNo.SelectedIndexChanged += new EventHandler(this.cbxCaseNo_SelectedIndexChanged);
            this.btnCancel.Location = new Point(0x11b, 0x197);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 0xd;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnOk.Location = new Point(0x8a, 0x197);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x20e, 0x1bb);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.cbxCaseNo);
            base.Controls.Add(this.labCaseNo);
            base.Controls.Add(this.labPara03);
            base.Controls.Add(this.labPara02);
            base.Controls.Add(this.labPara01);
            base.Controls.Add(this.labPara00);
            base.Controls.Add(this.tbxPara03);
            base.Controls.Add(this.tbxPara02);
            base.Controls.Add(this.tbxPara01);
            base.Controls.Add(this.tbxPara00);
            base.Controls.Add(this.pbxLoad);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormLoadInputOfWall";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            this.Text = "墙荷载输入";
            base.Load += new EventHandler(this.FormLoadInputOfFloor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)this.pbxLoad).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
