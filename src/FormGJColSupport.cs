/*
 * Lets the user pick one of six column bracing layouts and edit that layout's settings, which are
 * held in static per-layout parameter objects on TEleSetColSupport rather than in the form.
 * Choosing a tile hides every editor, shows only those the layout uses, records the choice in
 * TEleSetColSupport.m_chColSupport and copies the stored values into the controls. After that,
 * every change event on an editor calls SetDialogToParam, which writes all of that layout's fields
 * back. The bSaveParam flag stays false while values load, so those loads are not written back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;


namespace PrivoNia
{
    public partial class FormGJColSupport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gate for SetDialogToParam. It is false by default, so nothing is saved before the first
        /// layout loads. listView1_ItemSelectionChanged clears it around SetParamToDialog because
        /// each assignment there raises a change event. Without the gate, the first such event
        /// would save controls still holding the previous layout's text into the new layout's
        /// parameters.
        /// </summary>
        bool bSaveParam;

        /// <summary>
        /// Images are added in the same order as the items, so item i shows image i. That order
        /// also fixes the item Index that SetControl, SetParamToDialog and SetDialogToParam switch
        /// on: 0 cross bracing, 1 portal bracing, 2 to 4 the three double-tier variants, 5
        /// multi-tier bracing.
        /// </summary>
        public FormGJColSupport()
            :base()
        {
            InitializeComponent();

            imageList1.Images.Add(PrivoNia.Properties.Resources.ColSupport_SingleCross);
            imageList1.Images.Add(PrivoNia.Properties.Resources.ColSupport_DoorType);
            imageList1.Images.Add(PrivoNia.Properties.Resources.ColSupport_DoubleCross1);
            imageList1.Images.Add(PrivoNia.Properties.Resources.ColSupport_DoubleCross2);
            imageList1.Images.Add(PrivoNia.Properties.Resources.ColSupport_DoubleCross3);
            imageList1.Images.Add(PrivoNia.Properties.Resources.ColSupport_MultiCross);
            // Tile view draws each item with its image from LargeImageList, at the 160 by 160 size
            // set on imageList1.
            this.listView1.View = System.Windows.Forms.View.Tile;
            this.listView1.LargeImageList = imageList1;
            this.listView1.Items.Add("交叉支撑");
            this.listView1.Items[0].ImageIndex = 0;
            this.listView1.Items.Add("门形支撑");
            this.listView1.Items[1].ImageIndex = 1;
            this.listView1.Items.Add("双层支撑1");
            this.listView1.Items[2].ImageIndex = 2;
            this.listView1.Items.Add("双层支撑2");
            this.listView1.Items[3].ImageIndex = 3;
            this.listView1.Items.Add("双层支撑3");
            this.listView1.Items[4].ImageIndex = 4;
            this.listView1.Items.Add("多层支撑");
            this.listView1.Items[5].ImageIndex = 5;
        }

        /// <summary>
        /// Hides every layout-specific editor so SetControl, which only turns controls on, starts
        /// from a blank panel. label1 and labelHei are never hidden. cmbSupportMat and tbxHeight1
        /// are hidden here only to be shown again for every layout.
        /// </summary>
        private void DisableControl()
        {
            this.cmbSupportMat.Visible = false;
            this.tbxHeight1.Visible = false;
            this.labelHei2.Visible = false;
            this.tbxHeight2.Visible = false;
            this.labelRatio.Visible = false;
            this.tbxHeightRatio.Visible = false;
            this.labelSegNo.Visible = false;
            this.cmbSegNo.Visible = false;
            this.cbxUpperOnly.Visible = false;
            this.cbxHornRod.Visible = false;
            this.tbxUpperSect.Visible = false;
            this.btnUpperSect.Visible = false;
            this.tbxHornSect.Visible = false;
            this.btnHornSect.Visible = false;
            this.tbxBottomSect.Visible = false;
            this.btnBottomSect.Visible = false;
            this.tbxTiltSect.Visible = false;
            this.btnTiltSect.Visible = false;
        }

        /// <summary>
        /// Reads SelectedItems[0], so it needs a selection, which its one caller checks first.
        /// Material and first height are shown for all layouts. Layout 0 adds the second height and
        /// the tilt section. Layout 1 adds the second height, the n count and the upper, horizontal
        /// and lower sections. Layouts 2 to 4 add the second height, the upper-only box and the
        /// same three sections. Layout 5 adds the ratio list, the horizontal-rod box and the
        /// horizontal and tilt sections, with no second height.
        /// </summary>
        private void SetControl()
        {
            this.cmbSupportMat.Visible = true;
            this.tbxHeight1.Visible = true;
            switch (this.listView1.SelectedItems[0].Index)
            {
                case 0:
                    this.labelHei2.Visible = true;
                    this.tbxHeight2.Visible = true;
                    this.tbxTiltSect.Visible = true;
                    this.btnTiltSect.Visible = true;
                    break;
                case 1:
                    this.labelHei2.Visible = true;
                    this.tbxHeight2.Visible = true;
                    this.labelSegNo.Visible = true;
                    this.cmbSegNo.Visible = true;
                    this.tbxUpperSect.Visible = true;
                    this.btnUpperSect.Visible = true;
                    this.tbxHornSect.Visible = true;
                    this.btnHornSect.Visible = true;
                    this.tbxBottomSect.Visible = true;
                    this.btnBottomSect.Visible = true;
                    break;
                case 2:
                case 3:
                case 4:
                    this.labelHei2.Visible = true;
                    this.tbxHeight2.Visible = true;
                    this.cbxUpperOnly.Visible = true;
                    this.tbxUpperSect.Visible = true;
                    this.btnUpperSect.Visible = true;
                    this.tbxHornSect.Visible = true;
                    this.btnHornSect.Visible = true;
                    this.tbxBottomSect.Visible = true;
                    this.btnBottomSect.Visible = true;
                    break;
                case 5:
                    this.labelRatio.Visible = true;
                    this.tbxHeightRatio.Visible = true;
                    this.cbxHornRod.Visible = true;
                    this.tbxHornSect.Visible = true;
                    this.btnHornSect.Visible = true;
                    this.tbxTiltSect.Visible = true;
                    this.btnTiltSect.Visible = true;
                    break;
            }           
        }

        /// <summary>
        /// Fills only the editors the selected layout uses, so hidden ones keep older text. Heights
        /// pass through CyriLin.MToMM_d and are shown with no decimals ("f0"), matching the mm
        /// labels. Each library and section name pair is joined with one space.
        /// </summary>
        private void SetParamToDialog()
        {
            // With no selection there is no layout to load, and the switch would index an empty
            // SelectedItems.
            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }

            switch (this.listView1.SelectedItems[0].Index)
            {
                case 0:
                    {
                        // IndexOf gives -1 when the stored material is not one of the four
                        // entries, and SelectedIndex -1 leaves the combo with nothing selected.
                        this.cmbSupportMat.SelectedIndex = this.cmbSupportMat.Items.IndexOf(TEleSetColSupport.m_cSetColSupport0Param.sSupportMatName);
                        this.tbxHeight1.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport0Param.fH1).ToString("f0");
                        this.tbxHeight2.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport0Param.fH2).ToString("f0");
                        this.tbxTiltSect.Text = TEleSetColSupport.m_cSetColSupport0Param.sSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport0Param.sSupportSectName;
                    }
                    break;
                case 1:
                    {
                        this.cmbSupportMat.SelectedIndex = this.cmbSupportMat.Items.IndexOf(TEleSetColSupport.m_cSetColSupport1Param.sSupportMatName);
                        this.tbxHeight1.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport1Param.fH1).ToString("f0");
                        this.tbxHeight2.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport1Param.fH2).ToString("f0");
                        // The count is matched as text against the entries 4, 6 and 8; any other
                        // stored value leaves the combo empty.
                        this.cmbSegNo.SelectedIndex = this.cmbSegNo.Items.IndexOf(TEleSetColSupport.m_cSetColSupport1Param.iN.ToString());
                        this.tbxUpperSect.Text = TEleSetColSupport.m_cSetColSupport1Param.sUpSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport1Param.sUpSupportSectName;
                        this.tbxHornSect.Text = TEleSetColSupport.m_cSetColSupport1Param.sHornSupportSectLibName+" "+TEleSetColSupport.m_cSetColSupport1Param.sHornSupportSectName;
                        this.tbxBottomSect.Text = TEleSetColSupport.m_cSetColSupport1Param.sDownSupportSectLibName + " " +TEleSetColSupport.m_cSetColSupport1Param.sDownSupportSectName;
                    }
                    break;
                case 2:
                    {
                        this.cmbSupportMat.SelectedIndex = this.cmbSupportMat.Items.IndexOf(TEleSetColSupport.m_cSetColSupport2Param.sSupportMatName);
                        this.tbxHeight1.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport2Param.fH1).ToString("f0");
                        this.tbxHeight2.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport2Param.fH2).ToString("f0");
                        this.cbxUpperOnly.Checked = TEleSetColSupport.m_cSetColSupport2Param.bOnlyUpSupport;
                        this.tbxUpperSect.Text = TEleSetColSupport.m_cSetColSupport2Param.sUpSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport2Param.sUpSupportSectName;
                        this.tbxHornSect.Text = TEleSetColSupport.m_cSetColSupport2Param.sHornSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport2Param.sHornSupportSectName;
                        this.tbxBottomSect.Text = TEleSetColSupport.m_cSetColSupport2Param.sDownSupportSectLibName + " "+TEleSetColSupport.m_cSetColSupport2Param.sDownSupportSectName;
                    }
                    break;
                case 3:
                    {
                        this.cmbSupportMat.SelectedIndex = this.cmbSupportMat.Items.IndexOf(TEleSetColSupport.m_cSetColSupport3Param.sSupportMatName);
                        this.tbxHeight1.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport3Param.fH1).ToString("f0");
                        this.tbxHeight2.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport3Param.fH2).ToString("f0");
                        this.cbxUpperOnly.Checked = TEleSetColSupport.m_cSetColSupport3Param.bOnlyUpSupport;
                        this.tbxUpperSect.Text = TEleSetColSupport.m_cSetColSupport3Param.sUpSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport3Param.sUpSupportSectName;
                        this.tbxHornSect.Text = TEleSetColSupport.m_cSetColSupport3Param.sHornSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport3Param.sHornSupportSectName;
                        this.tbxBottomSect.Text = TEleSetColSupport.m_cSetColSupport3Param.sDownSupportSectLibName + " "+ TEleSetColSupport.m_cSetColSupport3Param.sDownSupportSectName;
                    }
                    break;
                case 4:
                    {
                        this.cmbSupportMat.SelectedIndex = this.cmbSupportMat.Items.IndexOf(TEleSetColSupport.m_cSetColSupport4Param.sSupportMatName);
                        this.tbxHeight1.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport4Param.fH1).ToString("f0");
                        this.tbxHeight2.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport4Param.fH2).ToString("f0");
                        this.cbxUpperOnly.Checked = TEleSetColSupport.m_cSetColSupport4Param.bOnlyUpSupport;
                        this.tbxUpperSect.Text = TEleSetColSupport.m_cSetColSupport4Param.sUpSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport4Param.sUpSupportSectName;
                        this.tbxHornSect.Text = TEleSetColSupport.m_cSetColSupport4Param.sHornSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport4Param.sHornSupportSectName;
                        this.tbxBottomSect.Text = TEleSetColSupport.m_cSetColSupport4Param.sDownSupportSectLibName + " "+TEleSetColSupport.m_cSetColSupport4Param.sDownSupportSectName;
                    }
                    break;
                case 5:
                    {
                        this.cmbSupportMat.SelectedIndex = this.cmbSupportMat.Items.IndexOf(TEleSetColSupport.m_cSetColSupport5Param.sSupportMatName);
                        // Layout 5 keeps one height, fH, shown in the first height box whose label
                        // has already been switched to H.
                        this.tbxHeight1.Text = CyriLin.MToMM_d(TEleSetColSupport.m_cSetColSupport5Param.fH).ToString("f0");
                        // The integer ratios are written out with a comma separator, the same
                        // character SetDialogToParam splits on when reading them back.
                        this.tbxHeightRatio.Text = CyriLin.String.ArrayToString<int>(TEleSetColSupport.m_cSetColSupport5Param.fHRatios.Length, TEleSetColSupport.m_cSetColSupport5Param.fHRatios, ",");
                        this.cbxHornRod.Checked = TEleSetColSupport.m_cSetColSupport5Param.bSetHornSupport;
                        this.tbxHornSect.Text = TEleSetColSupport.m_cSetColSupport5Param.sHornSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport5Param.sHornSupportSectName;
                        this.tbxTiltSect.Text = TEleSetColSupport.m_cSetColSupport5Param.sSupportSectLibName + " " + TEleSetColSupport.m_cSetColSupport5Param.sSupportSectName;
                    }
                    break;
            }         
        }

        /// <summary>
        /// Saves every editor of the selected layout, whichever single control changed. Heights are
        /// trimmed, parsed with CyriLin.StringToFloat and passed through CyriLin.MMToM, the reverse
        /// of the loading path. Section boxes are split on spaces, with s[0] taken as the library
        /// name and s[1] as the section name. Each box is therefore expected to hold at least one
        /// space, as the text built by SetParamToDialog and btnSectSize_Click does.
        /// </summary>
        private void SetDialogToParam()
        {
            // Skips saving while SetParamToDialog fills the editors, and before any layout has
            // loaded.
            if (bSaveParam == false)
            {
                return;
            }

            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }

            // Holds the pieces of one split text box at a time and is reused for each split below.
            string[] s;

            switch (this.listView1.SelectedItems[0].Index)
            {
                case 0:
                    {
                        // For a DropDownList combo, Text is the selected entry, or empty when
                        // nothing is selected.
                        TEleSetColSupport.m_cSetColSupport0Param.sSupportMatName=this.cmbSupportMat.Text;
                        TEleSetColSupport.m_cSetColSupport0Param.fH1 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight1.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport0Param.fH2 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight2.Text.Trim()));
                        s = this.tbxTiltSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport0Param.sSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport0Param.sSupportSectName = s[1];
                    }
                    break;
                case 1:
                    {
                        TEleSetColSupport.m_cSetColSupport1Param.sSupportMatName = this.cmbSupportMat.Text;
                        TEleSetColSupport.m_cSetColSupport1Param.fH1 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight1.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport1Param.fH2 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight2.Text.Trim()));
                        // cmbSegNo offers only 4, 6 and 8, so when an entry is selected one of
                        // those is parsed here.
                        TEleSetColSupport.m_cSetColSupport1Param.iN = CyriLin.StringToInt(this.cmbSegNo.Text);
                        s = this.tbxUpperSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport1Param.sUpSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport1Param.sUpSupportSectName = s[1];

                        s = this.tbxHornSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport1Param.sHornSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport1Param.sHornSupportSectName = s[1];

                        s = this.tbxBottomSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport1Param.sDownSupportSectLibName = s[0]; ;
                        TEleSetColSupport.m_cSetColSupport1Param.sDownSupportSectName = s[1]; 
                    }
                    break;
                // Cases 2, 3 and 4 write the same fields, but each into its own parameter object,
                // so the three double-tier variants keep separate settings.
                case 2:
                    {
                        TEleSetColSupport.m_cSetColSupport2Param.sSupportMatName = this.cmbSupportMat.Text;
                        TEleSetColSupport.m_cSetColSupport2Param.fH1 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight1.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport2Param.fH2 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight2.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport2Param.bOnlyUpSupport = this.cbxUpperOnly.Checked;
                        s = this.tbxUpperSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport2Param.sUpSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport2Param.sUpSupportSectName = s[1];

                        s = this.tbxHornSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport2Param.sHornSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport2Param.sHornSupportSectName = s[1];

                        s = this.tbxBottomSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport2Param.sDownSupportSectLibName = s[0]; ;
                        TEleSetColSupport.m_cSetColSupport2Param.sDownSupportSectName = s[1]; 
                    }
                    break;
                case 3:
                    {
                        TEleSetColSupport.m_cSetColSupport3Param.sSupportMatName = this.cmbSupportMat.Text;
                        TEleSetColSupport.m_cSetColSupport3Param.fH1 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight1.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport3Param.fH2 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight2.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport3Param.bOnlyUpSupport = this.cbxUpperOnly.Checked;
                        s = this.tbxUpperSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport3Param.sUpSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport3Param.sUpSupportSectName = s[1];

                        s = this.tbxHornSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport3Param.sHornSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport3Param.sHornSupportSectName = s[1];

                        s = this.tbxBottomSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport3Param.sDownSupportSectLibName = s[0]; ;
                        TEleSetColSupport.m_cSetColSupport3Param.sDownSupportSectName = s[1]; 
                    }
                    break;
                case 4:
                    {
                        TEleSetColSupport.m_cSetColSupport4Param.sSupportMatName = this.cmbSupportMat.Text;
                        TEleSetColSupport.m_cSetColSupport4Param.fH1 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight1.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport4Param.fH2 = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight2.Text.Trim()));
                        TEleSetColSupport.m_cSetColSupport4Param.bOnlyUpSupport = this.cbxUpperOnly.Checked;
                        s = this.tbxUpperSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport4Param.sUpSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport4Param.sUpSupportSectName = s[1];

                        s = this.tbxHornSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport4Param.sHornSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport4Param.sHornSupportSectName = s[1];

                        s = this.tbxBottomSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport4Param.sDownSupportSectLibName = s[0]; ;
                        TEleSetColSupport.m_cSetColSupport4Param.sDownSupportSectName = s[1]; 
                    }
                    break;
                case 5:
                    {
                        TEleSetColSupport.m_cSetColSupport5Param.sSupportMatName = this.cmbSupportMat.Text;
                        // Layout 5 reads its single height from the first height box.
                        TEleSetColSupport.m_cSetColSupport5Param.fH = CyriLin.MMToM(CyriLin.StringToFloat(this.tbxHeight1.Text.Trim()));

                        // The text is trimmed and stripped of trailing commas before splitting, so
                        // the piece count equals the number of ratios. For example, "1,2,1,"
                        // becomes "1,2,1" and gives three pieces. The array is sized to that count
                        // before StringToArray fills it by ref from the same trimmed text.
                        s = this.tbxHeightRatio.Text.Trim().TrimEnd(',').Split(',');
                        TEleSetColSupport.m_cSetColSupport5Param.fHRatios = new int[s.Length];
                        CyriLin.String.StringToArray<int>(this.tbxHeightRatio.Text.Trim().TrimEnd(','), ref TEleSetColSupport.m_cSetColSupport5Param.fHRatios, ",");
                        TEleSetColSupport.m_cSetColSupport5Param.bSetHornSupport = this.cbxHornRod.Checked;

                        s = this.tbxHornSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport5Param.sHornSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport5Param.sHornSupportSectName = s[1];

                        s = this.tbxTiltSect.Text.Split(' ');
                        TEleSetColSupport.m_cSetColSupport5Param.sSupportSectLibName = s[0];
                        TEleSetColSupport.m_cSetColSupport5Param.sSupportSectName = s[1];
                    }
                    break;
            }    
         
        }

        /// <summary>
        /// Setting Selected raises ItemSelectionChanged, which shows the editors and loads the
        /// values, so the form opens on the layout stored in m_chColSupport. That value is used as
        /// an item index and must lie in 0 to 5.
        /// </summary>
        private void FormGJColSupport_Load(object sender, EventArgs e)
        {
            this.listView1.Items[(int)TEleSetColSupport.m_chColSupport].Focused = true;
            this.listView1.Items[(int)TEleSetColSupport.m_chColSupport].Selected = true;
        }

        /// <summary>
        /// If the event leaves nothing selected, it returns early without changing the editors or
        /// the stored choice.
        /// </summary>
        private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }
            // Only layout 5 uses a single height, so the first height label switches between the H
            // and H1 captions.
            if (this.listView1.SelectedItems[0].Index == 5)
            {
                this.labelHei.Text = "标高H(mm)";
            }
            else
            {
                this.labelHei.Text = "标高H1(mm)";
            }
            // Hide first, then show: SetControl only sets Visible to true, so without
            // DisableControl the previous layout's editors would stay on screen.
            this.DisableControl();
            this.SetControl();
            // Saving is off while the editors are filled and back on afterwards, so later user
            // edits go to this layout.
            bSaveParam = false;
            // Recorded before loading so the choice persists on TEleSetColSupport; an index from 0
            // to 5 fits in an sbyte.
            TEleSetColSupport.m_chColSupport = (sbyte)this.listView1.SelectedItems[0].Index;
            this.SetParamToDialog();
            bSaveParam = true;
        }

        /// <summary>
        /// Each change handler from here down only calls SetDialogToParam, which saves all of the
        /// current layout's fields. The section box handlers are also how a pick from
        /// btnSectSize_Click gets saved.
        /// </summary>
        private void cmbTexture_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxHeight1_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxHeight2_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxHeightRatio_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void cmbSegNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void cbxUpperOnly_CheckedChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void cbxHorizonRod_CheckedChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxUpperSize_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxMiddleSize_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxDownSize_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        private void tbxTiltSize_TextChanged(object sender, EventArgs e)
        {
            this.SetDialogToParam();
        }

        /// <summary>
        /// Shared Click handler of the four section buttons. It takes a point just under the
        /// clicked button's lower-left corner, in the coordinates of groupBox2, which holds the
        /// buttons. For example, btnUpperSect at (130, 174) with height 23 gives (130, 197). That
        /// point and this form are passed to SelectShapedLibSize.
        /// </summary>
        private void btnSectSize_Click(object sender, EventArgs e)
        {
            string strLibName, strSectName;
            System.Drawing.Point pt;
            System.Windows.Forms.Button b = (System.Windows.Forms.Button)sender;
            pt = b.Location;
            pt.Y = pt.Y + b.Height;
            // Nothing changes when the call returns false. Writing Text to the read-only box
            // raises its TextChanged, which saves the pick through SetDialogToParam.
            if (TGsGlobal.States.GraphGroup.SelectShapedLibSize(out strLibName, out strSectName, true, this, true, pt.X, pt.Y))
            {
                // The cases must match the Name values set in the designer file; a button whose
                // Name matches no case updates nothing.
                switch (b.Name)
                {
                    case "btnUpperSect":
                        this.tbxUpperSect.Text = strLibName + " " + strSectName;
                        break;
                    case "btnHornSect":
                        this.tbxHornSect.Text = strLibName + " " + strSectName;
                        break;
                    case "btnBottomSect":
                        this.tbxBottomSect.Text = strLibName + " " + strSectName;
                        break;
                    case "btnTiltSect":
                        this.tbxTiltSect.Text = strLibName + " " + strSectName;
                        break;
                }
            }
        }
    }
}
