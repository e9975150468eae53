/*
 * Lets the user view drawing habit settings held in the shared TGsGlobal.WStates object, and turns
 * typed strings back into setting values. ReadSetting first reloads WStates from the ini file,
 * sets the window title, then fills each tab's controls. ReadSystemSetting shows widths in
 * millimetres, the result display mode, and fill patterns written as NAME or NAME(scale). In the
 * other direction, DisFillNameAndScale splits NAME(scale), and SetHoopteel and SetDistributeSteel
 * decode rebar strings such as d8@100/200 into type codes, diameters and spacings. Small helpers
 * add, insert and read rows of the dgViewSimpleSteel grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using PrivoNiaTools;

namespace PrivoNia
{
    public partial class FormHabitSetting : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageSystem;
        private System.Windows.Forms.TabPage tabPageSlab;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabPage tabPageBeam;
        private System.Windows.Forms.TabPage tabPageColWall;
        private System.Windows.Forms.GroupBox gbxAColTable;
        /// <summary>
        /// ReadSystemSetting fills this box and tbxDDWidthSect, tbxCDWidthSect and tbxCDWidthWidth
        /// with the DDWidth and CDWidth values after TGsGlobal.mTomm, formatted as whole numbers.
        /// </summary>
        private System.Windows.Forms.TextBox tbxDDWidthWidth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbxDDWidthSect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbxCDWidthWidth;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxCDWidthSect;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox gbxResultShowType;
        /// <summary>
        /// ReadSystemSetting checks rbnResultShowType1 when GeneralInform.chResultShowType is 0 and
        /// checks this button for any other value.
        /// </summary>
        private System.Windows.Forms.RadioButton rbnResultShowType2;
        private System.Windows.Forms.RadioButton rbnResultShowType1;
        private System.Windows.Forms.CheckBox cbx11G101Slab;
        private System.Windows.Forms.CheckBox cbxNoThroughSlabBrein;
        private System.Windows.Forms.CheckBox cbx11G101SlabHook;
        private System.Windows.Forms.CheckBox cbxSlabInterval;
        private System.Windows.Forms.CheckBox cbxNoSingleDouble;
        private System.Windows.Forms.CheckBox cbxOnlyReinf;
        private System.Windows.Forms.ComboBox cmbSameLenTwoShow;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox cbxSlabDl;
        private System.Windows.Forms.CheckBox cbxSlabDi;
        private System.Windows.Forms.CheckBox cbxColNoOnSlab;
        private System.Windows.Forms.CheckBox cbxNoMergeSlab;
        private System.Windows.Forms.CheckBox cbxSteel3Hook;
        private System.Windows.Forms.CheckBox cbxNoDrawBrein;
        private System.Windows.Forms.CheckBox cbxSlabDil;
        private System.Windows.Forms.ComboBox cmbSlabThickFrame;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbSlabNoType;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbSlabSizeHornShow;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbLenFromEdge;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbxLittleSlabSpan;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbxSlabBottomSteels;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbxSlabThicks;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbxIntervalInteger;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox cbxKENTG;
        private System.Windows.Forms.TextBox tbxSlabDiamStrs;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbxSlabInterStrs;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridView dgViewSimpleSteel;
        private System.Windows.Forms.ComboBox cmbBeamNoLineFromBeamEdge;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbBeamNoLineDot;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox cbxNoMarkWaist;
        private System.Windows.Forms.CheckBox cbxBeamNoAddHeng;
        private System.Windows.Forms.CheckBox cbxBeamNoAddxy;
        private System.Windows.Forms.CheckBox cbxBeamNoAddLayerNo;
        private System.Windows.Forms.CheckBox cbxNoShowJLSteel;
        private System.Windows.Forms.ComboBox cmbLinkWallBeamJudge;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox cbxXBLNoFrom1;
        private System.Windows.Forms.TextBox tbxGBBeamSpanErr;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox tbxLittleBeam;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox tbxBeamNoBefore;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox tbxMirrorBeamNoAfter;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox tbxMirrorBeamNo;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox tbxSecondDensityDiam;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tbxMajorDensityDiam;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox tbxBeamEndDensityBefore;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox tbxAbutThroughBeamLength;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox tbxAbutThroughSteelDist;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.TextBox tbxLinkBeamWallMinLen;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox tbxLinkBeamDeltAngle;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox cbxDensitayNumDiffLink;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbLBeamTable;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.CheckBox cbxLLBeamOnColWall;
        private System.Windows.Forms.CheckBox cbxLLWaistSameHorn;
        private System.Windows.Forms.CheckBox cbxWaistInBeamTable;
        private System.Windows.Forms.CheckBox cbxLBeamTwoSameDirWall;
        private System.Windows.Forms.CheckBox cbxLBeamNoAddHeng;
        private System.Windows.Forms.CheckBox cbxLLBeamFromPKPMHole;
        private System.Windows.Forms.CheckBox cbxLLBeamNoCross;
        private System.Windows.Forms.CheckBox cbxAllBeamNoHasLine;
        private System.Windows.Forms.CheckBox cbxBottomCut;
        private System.Windows.Forms.CheckBox cbxMJSameBeamNoShow;
        private System.Windows.Forms.CheckBox cbxNoShowConSameBeamSteel;
        private System.Windows.Forms.CheckBox cbxNoShowConSameAbutBeamSteel;
        private System.Windows.Forms.CheckBox cbxBeamMajorOrSecond;
        private System.Windows.Forms.CheckBox cbxBeamXYOverlap;
        private System.Windows.Forms.CheckBox cbxBottomEveryLine;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox cbxColNoAddHeng;
        private System.Windows.Forms.CheckBox cbxColShowInAColTable;
        private System.Windows.Forms.CheckBox cbxColNoLineFromCorner;
        private System.Windows.Forms.CheckBox cbxWallSectMark;
        private System.Windows.Forms.CheckBox cbxBranchSectMark;
        private System.Windows.Forms.ComboBox cmbColTable;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.ComboBox cmbColGBInTheLayer;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox tbxColumnPorportion;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.CheckBox cbxNoDrawBranchSize;
        private System.Windows.Forms.CheckBox cbxMarkLcLength;
        private System.Windows.Forms.CheckBox cbxNoMarkSymOnWallSteel;
        private System.Windows.Forms.CheckBox cbxWallMarkSym;
        private System.Windows.Forms.CheckBox cbxMarkAColSize;
        private System.Windows.Forms.CheckBox cbxBranchNoAddHeng;
        private System.Windows.Forms.CheckBox cbxAColNoAddHeng;
        private System.Windows.Forms.CheckBox cbxBranchNoParallel;
        private System.Windows.Forms.CheckBox cbxAllColumnNoHasLine;
        private System.Windows.Forms.CheckBox cbxBranchNoNoLine;
        private System.Windows.Forms.CheckBox cbxAColNoNoLine;
        private System.Windows.Forms.CheckBox cbxNoMarkBranchNoIsQ1;
        private System.Windows.Forms.CheckBox cbxUpDownAColNo;
        private System.Windows.Forms.CheckBox cbxAColNoFor11G101;
        private System.Windows.Forms.CheckBox cbxNonShadow;
        private System.Windows.Forms.CheckBox cbxNoShowDiscut;
        private System.Windows.Forms.CheckBox cbxBoundSameDensity;
        private System.Windows.Forms.CheckBox cbxAColTableShadowHasLc;
        private System.Windows.Forms.CheckBox cbxAColTableDrawSteelStr;
        private System.Windows.Forms.CheckBox cbxColSteelInACol;
        private System.Windows.Forms.CheckBox cbxAColTableDrawLc;
        private System.Windows.Forms.CheckBox cbxCJSingleLine;
        private System.Windows.Forms.CheckBox cbxSPullSteel;
        private System.Windows.Forms.CheckBox cbx135Hook;
        private System.Windows.Forms.CheckBox cbxGZAColFHDensity;
        private System.Windows.Forms.CheckBox cbxAColFHDensity;
        private System.Windows.Forms.CheckBox cbxCornerSteelDisColor;
        private System.Windows.Forms.CheckBox cbxHollowAColCornerSteel;
        private System.Windows.Forms.CheckBox cbxShadowColWall;
        private System.Windows.Forms.CheckBox cbxProofFill;
        private System.Windows.Forms.TextBox tbxMaxAColNum;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox tbxCJRatio;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox tbxAColPorportions;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.CheckBox cbxShowRestSteelInAColTable;
        private System.Windows.Forms.CheckBox cbxAColNoFromSimple;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        /// <summary>
        /// This box, tbxBranchShadowFill, tbxAColNotShadowFill, tbxAColShadowFill and
        /// tbxAColTableShadowFill each show an upper-case fill name. The name is followed by
        /// (scale) only when WStates.IsDefaultFillScale reports that the scale is not the default.
        /// </summary>
        private System.Windows.Forms.TextBox tbxGLShadowFill;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox tbxBranchShadowFill;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox tbxAColNotShadowFill;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox tbxAColShadowFill;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox tbxAColTableShadowFill;
        private System.Windows.Forms.Label label48;
        /// <summary>
        /// ReadSystemSetting appends three fixed choices to this combo box at runtime, plus a
        /// fourth entry for any other stored fill; cmbStairShadowFill is filled the same way.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbHoleShadowFill;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox tbxSlabTFills;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox tbxSlabTsForFill;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox tbxSlabFills;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.TextBox tbxSlabHsForFill;
        private System.Windows.Forms.Label label54;
        /// <summary>
        /// Checked by ReadSystemSetting when ShowParameter.chShow65 is above zero.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxShow65;
        private System.Windows.Forms.ComboBox cmbStairShadowFill;
        private System.Windows.Forms.CheckBox cbxMarkBeamEndDensityRange;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSteel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSimpleName;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.CheckBox cbxNoShowConSameBeamBottomSteel;
        private System.Windows.Forms.CheckBox cbxBeamSteelShowMirror;
        private System.Windows.Forms.Button btnOutHabit;
        private System.Windows.Forms.Button btnInHabit;

        /// <summary>
        /// Builds the controls. It must run before any method that reads or writes them, such as
        /// ReadSetting or the grid helpers.
        /// </summary>
        public FormHabitSetting()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

        /// <summary>
        /// Splits a fill string of the form NAME(scale), as ReadSystemSetting writes it, into the
        /// name and a scale converted by CyriLin.StringToShort. It returns false, leaving both ref
        /// values unchanged, when there is no '(' or no ')' after it, so a plain NAME, which is
        /// shown for default scales, returns false. Example: " ANSI31(20) " trims to "ANSI31(20)",
        /// p1 is 6 and p2 is 9, so the name is "ANSI31" and the scale comes from "20".
        /// </summary>
        private bool DisFillNameAndScale(string sFillString, ref string sFillName, ref short oScale)
        {
            // Trimming first keeps outer blanks out of the bracket positions and out of the name.
            // A blank just before '(' inside the text still stays in the name.
            sFillString = sFillString.Trim();
            int p1 = sFillString.IndexOf('(');
            if (p1 < 0)
                return false;

            // The search for ')' starts at p1, so a ')' placed before '(' is never matched and p2
            // < p1 only means no closing bracket was found. Any text after ')' is ignored.
            int p2 = sFillString.IndexOf(')', p1);
            if (p1 < 0 || p2 < p1)
                return false;

            sFillName = sFillString.Substring(0, p1);
            // Whatever lies between the brackets goes to CyriLin.StringToShort, so "ANSI31()"
            // still returns true and the scale is whatever that call gives for an empty string.
            oScale = CyriLin.StringToShort(sFillString.Substring(p1 + 1, p2 - p1 - 1));
            return true;
        }

        /// <summary>
        /// Decodes a hoop rebar string of the form &lt;type
        /// letter&gt;&lt;diameter&gt;@&lt;spacing&gt;[/&lt;spacing&gt;] into a type code, a
        /// diameter and two spacings. Example: "d8@100/200" gives type 1, a diameter from "8",
        /// steelInterval1 from "100" and steelInterval2 from "200". "D10@150" gives type 2, with
        /// both spacings taken from "150".
        /// </summary>
        private void SetHoopteel(string steelString, out sbyte steelType, out sbyte steelDiameter, out short steelInterval1, out short steelInterval2)
        {
            // Outputs start at zero. The spacings go through the interval1/interval2 locals so
            // that each early return can still assign them, because C# requires every out
            // parameter to be set before returning.
            steelType = 0;
            short interval1 = 0;
            short interval2 = 0;
            steelDiameter = 0;

            // Without '@' nothing is parsed, and every output stays zero, including steelType.
            int split = steelString.IndexOf("@");
            if (split < 0)
            {
                steelInterval2 = interval2;
                steelInterval1 = interval1;
                return;
            }
            string s1 = steelString.Substring(0, split);
            string s2 = steelString.Substring(split + 1);
            //
            if (s1.Length < 2)
            {
                // A prefix shorter than two characters cannot hold both a type letter and a
                // diameter, so zeros are returned and the text after '@' is never read.
                steelInterval2 = interval2;
                steelInterval1 = interval1;
                return;
            }
            string sSteelType = s1.Substring(0, 1);
            string sSteelDia = s1.Substring(1);
            // The letter match is case-sensitive: d→1, D→2, F→3, f→4. Any other letter falls back
            // to 1 instead of failing, so "x8@100" decodes the same as "d8@100".
            if (sSteelType == "d")
                steelType = 1;
            else if (sSteelType == "D")
                steelType = 2;
            else if (sSteelType == "F")
                steelType = 3;
            else if (sSteelType == "f")
                steelType = 4;
            else
                steelType = 1;
            // Everything between the first character and '@' goes to CyriLin.StringToSByte, so a
            // multi-digit diameter such as "12" is read as a whole.
            steelDiameter = CyriLin.StringToSByte(sSteelDia);

            // Only the first '/' splits the spacing. Without one, both outputs get the same value,
            // so steelInterval2 is always filled when '@' and a valid prefix exist.
            split = s2.IndexOf("/");
            if (split < 0)
            {
                steelInterval1 = steelInterval2 = CyriLin.StringToShort(s2);
            }
            else
            {
                steelInterval1 = CyriLin.StringToShort(s2.Substring(0, split));
                steelInterval2 = CyriLin.StringToShort(s2.Substring(split + 1));
            }
        }

        /// <summary>
        /// Decodes a comma-separated list of rebar entries such as "d8@200,D10@150" into three
        /// parallel arrays, then clears the slots after the last decoded one up to number.
        /// steelDiameters and steelIntervals must be at least as long as steelTypes, because one
        /// index writes to all three. Example with number 3: slot 0 gets type 1 with values from
        /// "8" and "200", slot 1 gets type 2 with values from "10" and "150", and slot 2 is zeroed.
        /// </summary>
        private void SetDistributeSteel(string steelString, int number, sbyte[] steelTypes, sbyte[] steelDiameters, short[] steelIntervals)
        {
            List<string> subStrings = new List<string>();
            CyriLin.String.Split(steelString, ref subStrings, ",");
            // num2 counts only the entries actually decoded, so a skipped entry leaves no gap: for
            // "bad,d8@200" the d8 entry lands in slot 0.
            int num2 = 0;
            // i limits the input entries read to the array length, not the number decoded. With a
            // two-slot array and an invalid first entry, the third entry is never read even though
            // slot 1 stays free.
            for (int i = 0; i < subStrings.Count && i < steelTypes.Count(); ++i)
            {
                // Entries without '@', or with a prefix under two characters, are skipped rather
                // than stored as zeros.
                int split = subStrings[i].IndexOf('@');
                if (split < 0)
                    continue;
                string s1 = subStrings[i].Substring(0, split);
                string s2 = subStrings[i].Substring(split + 1);
                if (s1.Length < 2)
                    continue;

                // Uses the same case-sensitive letter mapping as SetHoopteel, with 1 for unknown
                // letters.
                string sSteelType = s1.Substring(0, 1);
                string sSteelDia = s1.Substring(1);
                sbyte steelType;
                if (sSteelType == "d")
                    steelType = 1;
                else if (sSteelType == "D")
                    steelType = 2;
                else if (sSteelType == "F")
                    steelType = 3;
                else if (sSteelType == "f")
                    steelType = 4;
                else
                    steelType = 1;
                sbyte steelDiamter = CyriLin.StringToSByte(sSteelDia);

                // Unlike SetHoopteel, there is no '/' split here: the whole text after '@' goes to
                // CyriLin.StringToShort as one spacing.
                short steelValue = CyriLin.StringToShort(s2);
                steelTypes[num2] = steelType;
                steelDiameters[num2] = steelDiamter;
                steelIntervals[num2] = steelValue;
                num2++;
            }
            // Zeroes the slots from num2 up to number, limited by the array length, so old
            // contents there are overwritten. Slots at or beyond number are not touched.
            for (int i = num2; i < number && i < steelTypes.Count(); ++i)
            {
                steelTypes[i] = 0;
                steelDiameters[i] = 0;
                steelIntervals[i] = 0;
            }
        }

        /// <summary>
        /// Appends an empty row to dgViewSimpleSteel built from one clone of each column's
        /// CellTemplate, in column order, so the row's cell count and cell types match the grid's
        /// columns.
        /// </summary>
        private DataGridViewRow AddABlankRow()
        {
            DataGridViewRow row = new DataGridViewRow();
            for (int i = 0; i < this.dgViewSimpleSteel.ColumnCount; ++i)
            {
                DataGridViewColumn column = this.dgViewSimpleSteel.Columns[i];
                // Each row gets fresh cell objects from Clone, and the template stays with its
                // column.
                row.Cells.Add(column.CellTemplate.Clone() as DataGridViewCell);
            }
            this.dgViewSimpleSteel.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Builds cells the same way as AddABlankRow, but inserts the row at rowIndex and returns
        /// the row read back from Rows at that index rather than the local object. rowIndex must be
        /// between 0 and the current row count, as DataGridViewRowCollection.Insert requires.
        /// </summary>
        private DataGridViewRow InsertABlankRow(int rowIndex)
        {
            DataGridViewRow row = new DataGridViewRow();
            for (int i = 0; i < this.dgViewSimpleSteel.ColumnCount; ++i)
            {
                DataGridViewColumn column = this.dgViewSimpleSteel.Columns[i];
                row.Cells.Add(column.CellTemplate.Clone() as DataGridViewCell);
            }
            this.dgViewSimpleSteel.Rows.Insert(rowIndex, row);
            return this.dgViewSimpleSteel.Rows[rowIndex];
        }

        /// <summary>
        /// Returns null instead of throwing when the row or column index is negative or past the
        /// end of the grid.
        /// </summary>
        private DataGridViewCell GetCell(int row, int col)
        {
            if (row < 0 || row >= this.dgViewSimpleSteel.RowCount)
                return null;
            if (col < 0 || col >= this.dgViewSimpleSteel.ColumnCount)
                return null;
            return this.dgViewSimpleSteel.Rows[row].Cells[col];
        }

        /// <summary>
        /// Returns the cell value as trimmed text, or an empty string when the cell holds null, so
        /// an untouched blank row reads as "". The indices must lie inside the grid, because .Value
        /// is read straight from GetCell's result.
        /// </summary>
        private string GetValue(int row, int col)
        {
            object value = this.GetCell(row, col).Value;
            if (value == null)
                return "";
            return value.ToString().Trim();
        }

        /// <summary>
        /// 读取设置
        /// </summary>
        private void ReadSetting()
        {
            // Reloads TGsGlobal.WStates from the ini file first. The four Read*Setting calls below
            // copy from WStates into the controls, so they must come after this call.
            TGsGlobal.WStates.ReadHabitFromIni();

            // An empty habit name leaves the base title "出图习惯设置" alone; otherwise the name is
            // added after a colon, e.g. a habit named A gives "出图习惯设置:A".
            if (TGsGlobal.WStates.ShowParameter.sHabitName.Length == 0)
                this.Text = "出图习惯设置";
            else
                this.Text = "出图习惯设置:" + TGsGlobal.WStates.ShowParameter.sHabitName;

            ReadSystemSetting();
            ReadSlabSetting();
            ReadBeamSetting();
            ReadColWallSetting();
        }

        /// <summary>
        /// 设置界面上的具体参数
        /// </summary>
        private void ReadSystemSetting()
        {
            // Each width is converted with TGsGlobal.mTomm and shown with the D format. D accepts
            // only integral values, so mTomm must return an integer type here or string.Format
            // throws FormatException.
            tbxDDWidthSect.Text = string.Format("{0:D}", TGsGlobal.mTomm(TGsGlobal.WStates.Width.DDWidth.sect));
            tbxDDWidthWidth.Text = string.Format("{0:D}", TGsGlobal.mTomm(TGsGlobal.WStates.Width.DDWidth.width));
            tbxCDWidthSect.Text = string.Format("{0:D}", TGsGlobal.mTomm(TGsGlobal.WStates.Width.CDWidth.sect));
            tbxCDWidthWidth.Text = string.Format("{0:D}", TGsGlobal.mTomm(TGsGlobal.WStates.Width.CDWidth.width));

            // A value of 0 selects the first radio button, and every other value, not just 1,
            // selects the second. Both Checked flags are set explicitly so the pair stays
            // consistent.
            if (TGsGlobal.WStates.GeneralInform.chResultShowType == 0)
            {
                rbnResultShowType1.Checked = true;
                rbnResultShowType2.Checked = false;
            }
            else
            {
                rbnResultShowType1.Checked = false;
                rbnResultShowType2.Checked = true;
            }
            // Any positive chShow65 counts as on; zero leaves the box unchecked.
            cbxShow65.Checked = (TGsGlobal.WStates.ShowParameter.chShow65 > 0) ? true : false;

            // Each fill box shows just the name when IsDefaultFillScale reports the stored scale
            // as the default for that fill, and NAME(scale) otherwise, upper-cased. Example: fill
            // "ansi31" with a non-default scale of 20 shows "ANSI31(20)", which
            // DisFillNameAndScale can split back.
            string s;
            if (TGsGlobal.WStates.IsDefaultFillScale(TGsGlobal.WStates.ShowParameter.szAColShadowFill, TGsGlobal.WStates.ShowParameter.oAColShadowFillScale))
                s = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szAColShadowFill).ToUpper();
            else
                s = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szAColShadowFill, TGsGlobal.WStates.ShowParameter.oAColShadowFillScale).ToUpper();
            tbxAColShadowFill.Text = s;

            if (TGsGlobal.WStates.IsDefaultFillScale(TGsGlobal.WStates.ShowParameter.szAColNotShadowFill, TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale))
                s = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szAColNotShadowFill).ToUpper();
            else
                s = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szAColNotShadowFill, TGsGlobal.WStates.ShowParameter.oAColNotShadowFillScale).ToUpper();
            tbxAColNotShadowFill.Text = s;

            if (TGsGlobal.WStates.IsDefaultFillScale(TGsGlobal.WStates.ShowParameter.szBranchShadowFill, TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale))
                s = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szBranchShadowFill).ToUpper();
            else
                s = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szBranchShadowFill, TGsGlobal.WStates.ShowParameter.oBranchShadowFillScale).ToUpper();
            tbxBranchShadowFill.Text = s;

            if (TGsGlobal.WStates.IsDefaultFillScale(TGsGlobal.WStates.ShowParameter.szGLShadowFill, TGsGlobal.WStates.ShowParameter.oGLShadowFillScale))
                s = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szGLShadowFill).ToUpper();
            else
                s = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szGLShadowFill, TGsGlobal.WStates.ShowParameter.oGLShadowFillScale).ToUpper();
            tbxGLShadowFill.Text = s;

            if (TGsGlobal.WStates.IsDefaultFillScale(TGsGlobal.WStates.ShowParameter.szAColTableShadowFill, TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale))
                s = string.Format("{0}", TGsGlobal.WStates.ShowParameter.szAColTableShadowFill).ToUpper();
            else
                s = string.Format("{0}({1:D})", TGsGlobal.WStates.ShowParameter.szAColTableShadowFill, TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale).ToUpper();
            tbxAColTableShadowFill.Text = s;

            // The three fixed entries take indexes 0 to 2: no fill, polyline and cross lines. The
            // stored value for no fill is "NULL" rather than the displayed text, so index 0 is
            // matched against "NULL".
            cmbHoleShadowFill.Items.Add("不填充");
            cmbHoleShadowFill.Items.Add("折线");
            cmbHoleShadowFill.Items.Add("交叉线");
            // A stored fill that matches none of the three values, ignoring case, is appended as a
            // fourth item and selected. For example, "ANSI31" gives the items no fill, polyline,
            // cross lines and ANSI31, with index 3 selected. The chain below then matches nothing
            // and keeps that selection.
            if (String.Compare(TGsGlobal.WStates.ShowParameter.szHoleShadowFill, "NULL", true) != 0
                && String.Compare(TGsGlobal.WStates.ShowParameter.szHoleShadowFill, "折线", true) != 0
                && String.Compare(TGsGlobal.WStates.ShowParameter.szHoleShadowFill, "交叉线", true) != 0)
            {
                cmbHoleShadowFill.Items.Add(TGsGlobal.WStates.ShowParameter.szHoleShadowFill);
                cmbHoleShadowFill.SelectedIndex = 3;
            }
            // The comparison ignores case, so "null" or "Null" also selects index 0.
            if (String.Compare(TGsGlobal.WStates.ShowParameter.szHoleShadowFill, "NULL", true) == 0)
                cmbHoleShadowFill.SelectedIndex = 0;
            else if (String.Compare(TGsGlobal.WStates.ShowParameter.szHoleShadowFill, "折线", true) == 0)
                cmbHoleShadowFill.SelectedIndex = 1;
            else if (String.Compare(TGsGlobal.WStates.ShowParameter.szHoleShadowFill, "交叉线", true) == 0)
                cmbHoleShadowFill.SelectedIndex = 2;

            // The stair fill uses the same three fixed entries and the same rules as the hole fill
            // above, but reads ShowParameter.szStairShadowFill.
            cmbStairShadowFill.Items.Add("不填充");
            cmbStairShadowFill.Items.Add("折线");
            cmbStairShadowFill.Items.Add("交叉线");
            if (String.Compare(TGsGlobal.WStates.ShowParameter.szStairShadowFill, "NULL", true) != 0
                && String.Compare(TGsGlobal.WStates.ShowParameter.szStairShadowFill, "折线", true) != 0
                && String.Compare(TGsGlobal.WStates.ShowParameter.szStairShadowFill, "交叉线", true) != 0)
            {
                cmbStairShadowFill.Items.Add(TGsGlobal.WStates.ShowParameter.szStairShadowFill);
                cmbStairShadowFill.SelectedIndex = 3;
            }
            if (String.Compare(TGsGlobal.WStates.ShowParameter.szStairShadowFill, "NULL", true) == 0)
                cmbStairShadowFill.SelectedIndex = 0;
            else if (String.Compare(TGsGlobal.WStates.ShowParameter.szStairShadowFill, "折线", true) == 0)
                cmbStairShadowFill.SelectedIndex = 1;
            else if (String.Compare(TGsGlobal.WStates.ShowParameter.szStairShadowFill, "交叉线", true) == 0)
                cmbStairShadowFill.SelectedIndex = 2;
        }
    }
}
