/*
 * Drives the section-dimension grid and the tunnel-parameter tab of the form. Choosing a section
 * type in sectComboBox clears dataGridView2 back to its first row, shows a matching picture from
 * the family library folder, and adds one labelled row per dimension taken from
 * m_currentGsSectData. InitTabParas loads tunnelParameters, falling back to a fresh instance when
 * GetData fails, and writes each value into a text box; SaveTabParams reads the boxes back,
 * converts them to float, char or float arrays, and stores them through SetSchemaData. Validating
 * handlers check each box as focus leaves it and, on bad input, undo the edit and refocus the box.
 * The ConvertTo helpers report a parse failure as false, while the GetTextBoxData helpers let
 * conversion exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel : Form
    {
        /// <summary>
        /// Rebuilds the dimension rows for the chosen section type. The grid's first row is kept
        /// and every later row is removed, then each branch adds rows in a fixed order. That order
        /// is what ties a label to a field, so reordering a branch changes which value appears
        /// beside which label. Index 0 and any index above 18 add nothing, leaving only the first
        /// row.
        /// </summary>
        private void sectComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Captured before removal. With k = 5 the loop runs 4 times, each time deleting index
            // 1, so rows 1 to 4 go and row 0 stays; with k = 0 or 1 nothing is removed.
            int k = dataGridView2.Rows.Count;
            int LastIndex = this.sectComboBox.SelectedIndex;
            for (int i = 0; i < k - 1; i++)
            {
                this.dataGridView2.Rows.RemoveAt(1);
            }

            // The picture is updated before the rows are added. For index 0 and index 4, which
            // have no image case, the previous picture stays shown.
            ShowFamSymImage(LastIndex);
            if (this.sectComboBox.SelectedIndex == 1)
            {
                // Each row is added as a pair: m_currentArrComboxValue is set to one dimension's
                // text, then AddDataGridRow is called with the label. The assignment must
                // therefore stay directly before its call.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "截面总宽度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
            }
            else if (this.sectComboBox.SelectedIndex == 2)
            {
                // Every six-row branch (2, 5, 6, 7, 9, 13, 14, 15) reads fB, fH, fU, fT, fD, fF in
                // that order, and only the labels differ between them. Branches 2, 5 and 6 even
                // share their labels, so they differ only in the picture.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘宽度U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘厚度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘宽度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (this.sectComboBox.SelectedIndex == 3)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "圆形直径B");
            }
            else if (this.sectComboBox.SelectedIndex == 4)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "外接圆直径B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                // The same fH field that is labelled as a height in other branches is labelled
                // here as a count of sides.
                this.AddDataGridRow(dataGridView2, "多边形边数H");
            }
            else if (this.sectComboBox.SelectedIndex == 5)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘宽度U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘厚度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘宽度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (this.sectComboBox.SelectedIndex == 6)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘宽度U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘厚度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘宽度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘厚度F");
            }
            else if (this.sectComboBox.SelectedIndex == 7)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "上边缘厚度U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "左边缘厚度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "下边缘厚度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "右边缘厚度F");
            }

            else if(this.sectComboBox.SelectedIndex == 8)
            {
                // Indices 8 and 12 show the same two fields, fB then fH, under the same two
                // labels.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "外圆直径B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (this.sectComboBox.SelectedIndex == 9)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "上翼缘宽度U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "翼缘厚度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "下翼缘宽厚度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "肢尖间距F");
            }
            else if (this.sectComboBox.SelectedIndex == 10)
            {
                // Eight rows are filled from six fields in the order fB, fH, fT, fF, fU, fD, fT,
                // fF. Rows 3 and 7 therefore both show fT, and rows 4 and 8 both show fF.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "纵工腹板厚B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "纵工截面高H");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "纵工翼缘厚T");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "纵工翼缘宽F");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "横工腹板厚U");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "横工截面高D");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "横工翼缘厚L");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "横工翼缘宽P");
            }
            else if (this.sectComboBox.SelectedIndex == 11)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                // This type skips fU and fD and lists fT before fF.
                this.AddDataGridRow(dataGridView2, "底边宽度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "左上边伸出T");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "右上边伸出F");
            }
            else if (this.sectComboBox.SelectedIndex == 12)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "外圆直径B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "内圆直径H");
            }
            else if (this.sectComboBox.SelectedIndex == 13)
            {
                // Indices 13 and 15 fill the same six fields under identical labels; only the
                // picture chosen by ShowFamSymImage differs.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨腹板厚U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨总高度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨翼缘宽D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨翼缘厚F");
            }
            else if (this.sectComboBox.SelectedIndex == 14)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨总宽度U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨总高度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨上下壁厚D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨左右壁厚F");
            }
            else if (this.sectComboBox.SelectedIndex == 15)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨腹板厚U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨总高度T");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨翼缘宽D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨翼缘厚F");
            }
            else if (this.sectComboBox.SelectedIndex == 16)
            {
                // Index 16 reads fB, fH, fU and fT, and leaves fD and fF unshown.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "截面总宽度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fU.ToString();
                this.AddDataGridRow(dataGridView2, "钢管外径U");
                m_currentArrComboxValue = m_currentGsSectData.fT.ToString();
                this.AddDataGridRow(dataGridView2, "钢骨内径T");
            }
            else if(this.sectComboBox.SelectedIndex == 17)
            {
                // Indices 17 and 18 read fB, fH, fD and fF, and leave fU and fT unshown.
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "翼缘宽度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "翼缘厚度F");
            }
            else if (this.sectComboBox.SelectedIndex == 18)
            {
                m_currentArrComboxValue = m_currentGsSectData.fB.ToString();
                this.AddDataGridRow(dataGridView2, "腹板厚度B");
                m_currentArrComboxValue = m_currentGsSectData.fH.ToString();
                this.AddDataGridRow(dataGridView2, "截面总高度H");
                m_currentArrComboxValue = m_currentGsSectData.fD.ToString();
                this.AddDataGridRow(dataGridView2, "翼缘宽度D");
                m_currentArrComboxValue = m_currentGsSectData.fF.ToString();
                this.AddDataGridRow(dataGridView2, "翼缘厚度F");
            }

        }

        /// <summary>
        /// Points pictureBox2 at a PNG in a fixed subfolder of TGsGlobal.Application.FamilyLibDir,
        /// chosen by the combo index. Indices 0 and 4, and any index above 19, leave ImageLocation
        /// unchanged. Indices 6 and 19 map to the same file name.
        /// </summary>
        private void ShowFamSymImage(int iSelectedIndex)
        {

            // The path is built by concatenation with literal backslash separators, so it assumes
            // Windows-style paths.
            string dir = TGsGlobal.Application.FamilyLibDir + "\\截面类型";

            if (iSelectedIndex == 1)
            {
                pictureBox2.ImageLocation = dir + "\\矩形.png";
            }
            else if (iSelectedIndex == 2)
            {
                pictureBox2.ImageLocation = dir + "\\工字形.png";
            }
            else if (iSelectedIndex == 3)
            {
                pictureBox2.ImageLocation = dir + "\\圆形.png";
            }
            else if (iSelectedIndex == 5)
            {
                pictureBox2.ImageLocation = dir + "\\槽形.png";
            }
            else if (iSelectedIndex == 6)
            {
                pictureBox2.ImageLocation = dir + "\\十字形.png";
            }
            else if (iSelectedIndex == 7)
            {
                pictureBox2.ImageLocation = dir + "\\箱形.png";
            }
            else if (iSelectedIndex == 8)
            {
                pictureBox2.ImageLocation = dir + "\\圆管.png";
            }
            else if (iSelectedIndex == 9)
            {
                pictureBox2.ImageLocation = dir + "\\双槽.png";
            }
            else if (iSelectedIndex == 10)
            {
                pictureBox2.ImageLocation = dir + "\\十字工.png";
            }
            else if (iSelectedIndex == 11)
            {
                pictureBox2.ImageLocation = dir + "\\梯形.png";
            }
            else if (iSelectedIndex == 12)
            {
                pictureBox2.ImageLocation = dir + "\\钢管混凝土.png";
            }
            else if (iSelectedIndex == 13)
            {
                pictureBox2.ImageLocation = dir + "\\工形劲.png";
            }
            else if (iSelectedIndex == 14)
            {
                pictureBox2.ImageLocation = dir + "\\箱形劲.png";
            }
            else if (iSelectedIndex == 15)
            {
                pictureBox2.ImageLocation = dir + "\\十字劲.png";
            }
            else if (iSelectedIndex == 16)
            {
                pictureBox2.ImageLocation = dir + "\\圆形劲.png";
            }
            else if (iSelectedIndex == 17)
            {
                pictureBox2.ImageLocation = dir + "\\L形.png";
            }
            else if (iSelectedIndex == 18)
            {
                pictureBox2.ImageLocation = dir + "\\T形.png";
            }
            else if (iSelectedIndex == 19)
            {
                pictureBox2.ImageLocation = dir + "\\十字形.png";
            }
        }

        /// <summary>
        /// When the user starts editing a combo cell in Column2, switches its editing control to
        /// DropDown style. That style lets the user type text that is not in the item list, instead
        /// of only picking an item. Cells in other columns, and editors that are not combo boxes,
        /// are left as the grid created them.
        /// </summary>
        private void dataGridView2_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {

            if (e.Control is DataGridViewComboBoxEditingControl)
            {
                if (((DataGridView)sender).CurrentCell.OwningColumn.Name == "Column2")
                {
                    ((DataGridViewComboBoxEditingControl)e.Control).DropDownStyle
                                                = ComboBoxStyle.DropDown;
                }
            }

        }

        /// <summary>
        /// Fills the tunnel tab from tunnelParameters. The null-coalescing step guarantees an
        /// instance exists before GetData runs. If GetData reports failure, the instance is
        /// replaced by a newly constructed one, and the boxes then show that object's values.
        /// </summary>
        void InitTabParas()
        {
            tunnelParameters = tunnelParameters ?? new TunnelExportGsModelParameter();
            if (!GetData(GetSchemaData()))
                tunnelParameters = new TunnelExportGsModelParameter();
            tbFloorLoad.Text = tunnelParameters.FloorLoad.ToString();
            tbEarthHeight.Text = tunnelParameters.EarthHeight.ToString();
            tbWaterHeight.Text = tunnelParameters.WaterHeight.ToString();
            tbfMux.Text = tunnelParameters.FMux.ToString();
            tbfMuy.Text = tunnelParameters.FMuy.ToString();
            tbfMuz.Text = tunnelParameters.FMuz.ToString();
            tbNaf.Text = tunnelParameters.Naf.ToString();
            tbKd.Text = tunnelParameters.Kd.ToString();
            tbNer.Text = tunnelParameters.Ner.ToString();
            tbNf.Text = tunnelParameters.Nf.ToString();
            tbNw.Text = tunnelParameters.Nw.ToString();
            tbFIb.Text = tunnelParameters.FIb.ToString();
            tbFJb.Text = tunnelParameters.FJb.ToString();
            tbFIc.Text = tunnelParameters.FIc.ToString();
            tbFJc.Text = tunnelParameters.FJc.ToString();
            tbFJwh.Text = tunnelParameters.FJwh.ToString();
            tbFJw.Text = tunnelParameters.FJw.ToString();
            tbFIw.Text = tunnelParameters.FIw.ToString();
            tbfSlabSteel.Text = tunnelParameters.FSlabSteel.ToString();
            // Es and EarthThick are arrays shown as comma-separated text. EarthThick is displayed
            // multiplied by 1000 and SaveTabParams divides by 1000 on the way back, so the stored
            // and displayed values differ by that factor.
            tbEs.Text = GetFloatArrayString(tunnelParameters.Es);
            tbEarthThick.Text = GetFloatArrayStringK(tunnelParameters.EarthThick);

            tbBaseMaxPress.Text = tunnelParameters.BaseMaxPress.ToString();
            tbMear.Text = tunnelParameters.Mear.ToString();
            tbEarthSelfWeight.Text = tunnelParameters.EarthSelfWeight.ToString();
            tbOutWallFloorLoad.Text = tunnelParameters.OutWallFloorLoad.ToString();
            tbSlabGuardLoad.Text = tunnelParameters.SlabGuardLoad.ToString();
            tbLiveLoadOnTunnelBottom.Text = tunnelParameters.LiveLoadOnTunnelBottom.ToString();
            tbLiveLoadOnTunnelTop.Text = tunnelParameters.LiveLoadOnTunnelTop.ToString();
            tbWallGuardLoad.Text = tunnelParameters.WallGuardLoad.ToString();
            tbInnerWallLiveLoad.Text = tunnelParameters.InnerWallLiveLoad.ToString();

        }

        /// <summary>
        /// Joins the array with commas and no spaces, so {1.5, 2, 3} becomes "1.5,2,3". The loop
        /// stops one short of the end, and Last() appends the final element without a trailing
        /// comma. A one-element array skips the loop and yields just that value. An empty array
        /// makes Last() throw InvalidOperationException, so callers must pass at least one element.
        /// </summary>
        private string GetFloatArrayString(float[] array)
        {
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < array.Count() - 1; index++)
            {
                sb.Append(array[index] + ",");
            }
            sb.Append(array.Last());
            return sb.ToString();
        }

        /// <summary>
        /// Joins the same way as GetFloatArrayString, but each element is multiplied by 1000 first,
        /// so {1.5, 0.25} becomes "1500,250". Float multiplication can leave rounding digits in the
        /// text for values that a float cannot represent exactly.
        /// </summary>
        private string GetFloatArrayStringK(float[] array)
        {
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < array.Count() - 1; index++)
            {
                sb.Append(array[index]*1000 + ",");
            }
            sb.Append(array.Last()*1000);
            return sb.ToString();
        }

        /// <summary>
        /// Copies every box of the tab back into tunnelParameters, then calls GetProjectRange and
        /// SetSchemaData in that order. The conversions throw on text that cannot be parsed, and
        /// the method then exits by exception before SetSchemaData runs; otherwise it returns true.
        /// The Validating handlers are what keep the boxes parseable when this runs.
        /// </summary>
        bool SaveTabParams()
        {
            tunnelParameters.FloorLoad = GetTextBoxDataFloat(tbFloorLoad);
            tunnelParameters.EarthHeight = GetTextBoxDataFloat(tbEarthHeight);
            tunnelParameters.WaterHeight = GetTextBoxDataFloat(tbWaterHeight);
            tunnelParameters.FMux = GetTextBoxDataFloat(tbfMux);
            tunnelParameters.FMuy = GetTextBoxDataFloat(tbfMuy);
            tunnelParameters.FMuz = GetTextBoxDataFloat(tbfMuz);
            tunnelParameters.Naf = GetTextBoxDataFloat(tbNaf);
            // Kd, Ner, Nf, Nw and Mear are stored as char through GetTextBoxDataChar, so each
            // holds the integer code rather than a digit character.
            tunnelParameters.Kd = GetTextBoxDataChar(tbKd);
            tunnelParameters.Ner = GetTextBoxDataChar(tbNer);
            tunnelParameters.Nf = GetTextBoxDataChar(tbNf);
            tunnelParameters.Nw = GetTextBoxDataChar(tbNw);
            tunnelParameters.FIb = GetTextBoxDataFloat(tbFIb);
            tunnelParameters.FJb = GetTextBoxDataFloat(tbFJb);
            tunnelParameters.FJc = GetTextBoxDataFloat(tbFJc);
            tunnelParameters.FJw = GetTextBoxDataFloat(tbFJw);
            tunnelParameters.FJwh = GetTextBoxDataFloat(tbFJwh);
            tunnelParameters.FIc = GetTextBoxDataFloat(tbFIc);
            tunnelParameters.FSlabSteel = GetTextBoxDataFloat(tbfSlabSteel);
            tunnelParameters.FIw = GetTextBoxDataFloat(tbFIw);
            // Trimmed before splitting. More than 15 comma-separated parts yields an empty array
            // rather than an exception.
            tunnelParameters.EarthThick = GetTextBoxDataFloatArrayK(tbEarthThick.Text.Trim());
            tunnelParameters.Es = GetTextBoxDataFloatArray(tbEs.Text.Trim());
            tunnelParameters.BaseMaxPress = GetTextBoxDataFloat(tbBaseMaxPress);
            // Nbase is assigned again below from m_LayerInfos.Count, and that later value is the
            // one that remains after this method.
            tunnelParameters.Nbase = nbase;
            tunnelParameters.Mear = GetTextBoxDataChar(tbMear);
            tunnelParameters.OutWallFloorLoad = GetTextBoxDataFloat(tbOutWallFloorLoad);
            tunnelParameters.InnerWallLiveLoad = GetTextBoxDataFloat(tbInnerWallLiveLoad);
            tunnelParameters.LiveLoadOnTunnelTop = GetTextBoxDataFloat(tbLiveLoadOnTunnelTop);
            tunnelParameters.LiveLoadOnTunnelBottom = GetTextBoxDataFloat(tbLiveLoadOnTunnelBottom);
            tunnelParameters.SlabGuardLoad = GetTextBoxDataFloat(tbSlabGuardLoad);
            tunnelParameters.WallGuardLoad = GetTextBoxDataFloat(tbWallGuardLoad);
            tunnelParameters.EarthSelfWeight = GetTextBoxDataFloat(tbEarthSelfWeight);
            // Both counts come from m_LayerInfos, so each equals the number of layer entries at
            // save time.
            tunnelParameters.Nbase = m_LayerInfos.Count;
            tunnelParameters.Nfix = m_LayerInfos.Count;

            GetProjectRange();
            SetSchemaData();
            return true;
        }

        /// <summary>
        /// Accepts only the six values listed in the message, each compared with a tolerance of
        /// 1e-4, so 7.00005 passes while 7.2 fails. On any failure, including unparseable text, it
        /// shows the message, restores the earlier text with Undo and puts focus back. e.Cancel is
        /// never set by this handler.
        /// </summary>
        private void tbNaf_Validating(object sender, CancelEventArgs e)
        {
            double d = 0.0;
            if (ConvertToDouble(tbNaf.Text.Trim(), ref d))
            {
                if (Math.Abs(d - 6.0) < 1e-4
                    || Math.Abs(d - 7.0) < 1e-4
                    || Math.Abs(d - 7.5) < 1e-4
                    || Math.Abs(d - 8.0) < 1e-4
                    || Math.Abs(d - 8.5) < 1e-4
                    || Math.Abs(d - 9.0) < 1e-4)
                    return;
            }
            // Undo reverts the box's last edit, so the value that survives is the text the box
            // held before the rejected change.
            MessageBox.Show("地震设防烈度值为 (6,7,7.5,8,8.5,9)，请输入正确的值！");
            tbNaf.Undo();
            tbNaf.Focus();
        }

        /// <summary>
        /// Accepts -4 or any integer from 0 to 4. The values 5 and -1 fail, and so does 2.5,
        /// because Convert.ToInt32 rejects decimal text.
        /// </summary>
        private void tbKd_Validating(object sender, CancelEventArgs e)
        {
            // The int.MinValue start value is only a placeholder. ConvertToInt32 overwrites it on
            // success, and it is not read on failure.
            int i = int.MinValue;
            if (ConvertToInt32(tbKd.Text.Trim(), ref i))
            {
                if (i == -4 || (i >= 0 && i <= 4))
                    return;
            }
            MessageBox.Show("场地类别值为(-4,0,1,2,3,4)，请输入正确的值！");
            tbKd.Undo();
            tbKd.Focus();
        }

        /// <summary>
        /// Accepts integers 1 to 3 inclusive, with the same undo-and-refocus path on failure.
        /// </summary>
        private void tbNer_Validating(object sender, CancelEventArgs e)
        {
            int i = int.MinValue;
            if (ConvertToInt32(tbNer.Text.Trim(), ref i))
            {
                if (i >= 1 && i <= 3)
                    return;
            }
            MessageBox.Show("地震设计分组值(1,2,3)，请输入正确的值！");
            tbNer.Undo();
            tbNer.Focus();
        }

        /// <summary>
        /// Reads the box from sender rather than from a named field, so it works for whichever
        /// TextBox raised the event; it accepts integers 0 to 2. The sender must be a TextBox,
        /// because otherwise tb is null and the next line throws.
        /// </summary>
        private void tbMear_Validating(object sender, CancelEventArgs e)
        {
            TextBox tb = sender as TextBox;
            int i = int.MinValue;
            if (ConvertToInt32(tb.Text.Trim(), ref i))
            {
                if (i >= 0 && i <= 2)
                    return;
            }
            MessageBox.Show("地震力计算(0不算,1水平,2水平竖向)，请输入正确的值！");
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Accepts integers 0 to 5 from the sending box.
        /// </summary>
        private void tbNf_Validating(object sender, CancelEventArgs e)
        {
            int i = int.MinValue;
            TextBox tb = sender as TextBox;
            if (ConvertToInt32(tb.Text.Trim(), ref i))
            {
                if (i >= 0 && i <= 5)
                    return;
            }
            MessageBox.Show("抗震等级值为(0,1,2,3,4,5)，请输入正确的值！");
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Accepts any number of at least 1.0, so 1 passes and 0.99 fails; there is no upper limit.
        /// </summary>
        private void tbFIb_Validating(object sender, CancelEventArgs e)
        {
            double d = double.MinValue;
            TextBox tb = sender as TextBox;
            if (ConvertToDouble(tb.Text.Trim(), ref d))
            {
                if (d >= 1.0 )
                    return;
            }
            MessageBox.Show("强度值必须大于等于1，请输入正确的值！");
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Requires a number strictly greater than 0, so 0 itself fails. The message is picked by
        /// the box's Name. A box with any other name is still reverted and refocused, only without
        /// a message.
        /// </summary>
        private void tbfMuy_Validating(object sender, CancelEventArgs e)
        {
            double d = double.MinValue;
            TextBox tb = sender as TextBox;
            if (ConvertToDouble(tb.Text.Trim(), ref d))
            {
                if (d > 0.0)
                    return;
            }
            switch (tb.Name)
            {
                case "tbFloorLoad":
                    MessageBox.Show("楼面活载要大于0，请输入正确的值！");
                    break;
                case "tbBaseMaxPress":
                    MessageBox.Show("地基承载力特征值大于0，请输入正确数值！");
                    break;
                case "tbfMux":
                case "tbfMuy":
                case "tbfMuz":
                    MessageBox.Show("基床反力系数要大于0，请输入正确的值！");
                    break;
            }
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Accepts any text that parses as a double, with no range check; only unparseable text is
        /// reverted.
        /// </summary>
        private void tbSoilLevel_Validating(object sender, CancelEventArgs e)
        {
            double d = double.MinValue;
            TextBox tb = sender as TextBox;
            if (ConvertToDouble(tb.Text.Trim(), ref d))
            {
                return;
            }
            MessageBox.Show("请输入正确的标高值！");
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Checks a comma list of at most 15 parts, where every part must parse and be at least 0.
        /// An empty part, as in "1,,2", fails to parse and sets flag. With 16 or more parts only
        /// the count message is shown, because flag stays false, and the box is then reverted.
        /// </summary>
        private void tbEarthThick_Validating(object sender, CancelEventArgs e)
        {
            double d = double.MinValue;
            TextBox tb = sender as TextBox;
            string[] thickStr = tb.Text.Split(',', '，');
            bool flag = false;
            if (thickStr.Count() <= 15)
            {
                foreach (string s in thickStr)
                {
                    if (!ConvertToDouble(s, ref d) || d < 0.0)
                    {
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                    return;
            }
            else
            {
                MessageBox.Show("请输入少于15组数值！");
            }
            if (flag)
                MessageBox.Show("请确认输入的各组数值为正确的数字，且不小于零！！");
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Shared by several load boxes and chooses the upper bound by the sending box's Name: 50
        /// for the four live and floor load boxes, and 500 for the two guard load boxes. The range
        /// test itself is done by ValueInRange. Text that does not parse skips the switch and is
        /// reverted and refocused without a message. A box whose name matches no case returns with
        /// its text accepted.
        /// </summary>
        private void tbLiveLoadOnTunnelBottom_Validating(object sender, CancelEventArgs e)
        {
            double d = double.MinValue;
            TextBox tb = sender as TextBox;
            if (ConvertToDouble(tb.Text.Trim(), ref d))
            {
                switch (tb.Name)
                {
                    case "tbLiveLoadOnTunnelBottom":
                    case "tbLiveLoadOnTunnelTop":
                    case "tbInnerWallLiveLoad":
                    case "tbOutWallFloorLoad":
                        if(ValueInRange(d,50.0))
                            return;
                        else
                        {
                            MessageBox.Show("请输入正确的荷载值！取值范围0~50");
                        }
                        return;
                    case "tbSlabGuardLoad":
                    case "tbWallGuardLoad":
                        if (ValueInRange(d, 500.0))
                            return;
                        else
                        {
                            MessageBox.Show("请输入正确的荷载值！取值范围0~500");
                        }
                        return;
                    default:
                        return;
                }
            }
            tb.Undo();
            tb.Focus();
        }

        /// <summary>
        /// Checks the parsed value against an upper bound of 100 through ValueInRange. A value
        /// outside that range shows the range message and then falls through to Undo and refocus,
        /// the same ending that unparseable text reaches.
        /// </summary>
        private void tbEarthSelfWeight_Validating(object sender, CancelEventArgs e)
        {
            double d = double.MinValue;
            TextBox tb = sender as TextBox;
            if (ConvertToDouble(tb.Text.Trim(), ref d))
            {
                if (ValueInRange(d, 100.0))
                    return;
                else
                {
                    MessageBox.Show("请输入正确的数值！取值范围0~100");
                }
            }
            tb.Undo();
            tb.Focus();
        }

        private bool ConvertToDouble(string str, ref double d)
        {
            double result;
            try
            {
                result = Convert.ToDouble(str);
            }
            catch (Exception)
            {
                return false;
            }
            d = result;

            return true;
        }
        /// <summary>
        /// Same pattern for integers: "12" sets i to 12, while "1.5" or "3000000000" throws inside
        /// Convert.ToInt32 and returns false with i untouched.
        /// </summary>
        private bool ConvertToInt32(string str, ref int i)
        {
            int result;
            try
            {
                result = Convert.ToInt32(str);
            }
            catch (Exception)
            {
                return false;
            }
            i = result;

            return true;
        }

        /// <summary>
        /// Unlike the ConvertTo helpers, there is no catch here, so unparseable text throws out to
        /// the caller. The double is narrowed to float, so a value such as 0.1 is stored as the
        /// nearest float.
        /// </summary>
        private float GetTextBoxData(string str)
        {
            return (float)Convert.ToDouble(str);
        }

        private float GetTextBoxDataFloat(TextBox tb)
        {
            return GetTextBoxData(tb.Text.Trim());
        }

        private float[] GetTextBoxDataFloatArray(string text)
        {
            List<float> ld = new List<float>();
            string[] str = text.Split(',', '，');
            if (str.Count() <= 15)
            {
                ld.AddRange(str.ToList().Select(v=> (float)Convert.ToDouble(v)));
            }
            return ld.ToArray();
        }
        /// <summary>
        /// Inverse of the display scaling in GetFloatArrayStringK: each part is divided by 1000, so
        /// "1500,250" gives {1.5f, 0.25f}.
        /// </summary>
        private float[] GetTextBoxDataFloatArrayK(string text)
        {
            List<float> ld = new List<float>();
            string[] str = text.Split(',', '，');
            if (str.Count() <= 15)
            {
                ld.AddRange(str.ToList().Select(v=> (float)Convert.ToDouble(v)/1000.0f));
            }
            return ld.ToArray();
        }
        /// <summary>
        /// Parses a 16-bit integer and casts it to char, so the char holds the numeric code. "3"
        /// gives (char)3, not '3', and "-4" wraps to (char)65532. Text that is not an integer, or
        /// that lies outside the short range, throws.
        /// </summary>
        private char GetTextBoxDataChar(TextBox tb)
        {
            return (char)Convert.ToInt16(tb.Text.Trim());
        }

    }
}
