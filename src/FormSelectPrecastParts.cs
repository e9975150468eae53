/*
 * A modal WinForms dialog that collects the settings for importing parts libraries into a set of
 * Revit elements. When it loads, it copies the static import flags from TEleInputPreLib into the
 * check boxes, fills six per-category directory boxes through GetPartsLibDir, and adds one grid
 * row for each element in the list passed to the constructor. Clicking a row's button cell picks
 * an .rvt file for that row. OK writes the flags back, saves the directories through
 * SetPartsLibDirToINI, and appends each row's file path to m_sPartsPaths in row order. Cancel
 * changes none of these.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
	public class FormSelectPrecastParts : Form
	{
		/// <summary>
		/// The directory fields are filled by GetPartsLibDir and overwritten from the text boxes on
		/// OK, so typed edits are kept too.
		/// </summary>
		public string m_sPartsLibDirSlab = "";

		public string m_sPartsLibDirBeam = "";

		public string m_sPartsLibDirColumn = "";

		public string m_sPartsLibDirWall = "";

		public string m_sPartsLibDirStair = "";

		public string m_sPartsLibDirOther = "";

		/// <summary>
		/// Filled only by btnOk_Click, with one entry per grid row in m_sPartsPaths order matching
		/// m_listElements. A row with no chosen file gives an empty string. The list is appended
		/// to, never cleared.
		/// </summary>
		public List<string> m_sPartsPaths = new List<string>();

		/// <summary>
		/// Supplies the grid rows in Load, so it must be non-null by the time the form is shown.
		/// </summary>
		private TLinkedList<Autodesk.Revit.DB.Element> m_listElements;

		private IContainer components;

		private GroupBox groupBox1;

		private CheckBox cbxRotate180;

		private TextBox tbxEmbededPart;

		private Label label1;

		private CheckBox cbxEmbededPart;

		private CheckBox cbxSteel;

		private CheckBox cbxSize;

		private GroupBox groupBox2;

		private TextBox tbxOther;

		private Label label7;

		private TextBox tbxPrecastStair;

		private Label label6;

		private TextBox tbxPrecastCol;

		private Label label5;

		private TextBox tbxPrecastWall;

		private Label label4;

		private TextBox tbxPrecastBeam;

		private Label label3;

		private TextBox tbxSlabDB;

		private Label label2;

		private GroupBox groupBox3;

		private DataGridView dgviewParts;

		private Button btnCancel;

		private Button btnOk;

		private Button btnBrowseSlab;

		private Button btnBrowseOther;

		private Button btnBrowseStair;

		private Button btnBrowseColumn;

		private Button btnBrowseWall;

		private Button btnBrowseBeam;

		private DataGridViewTextBoxColumn ParamName;

		private DataGridViewTextBoxColumn ParamValue;

		private DataGridViewButtonColumn ColumnBrowse;

		private Button btnDefault;

		public FormSelectPrecastParts(TLinkedList<Autodesk.Revit.DB.Element> listElements)
		{
			this.m_listElements = listElements;
			this.InitializeComponent();
		}

		/// <summary>
		/// Builds each cell by cloning its column's CellTemplate, so the row gets two text cells
		/// and one button cell matching the columns. It returns the row read back from the grid at
		/// rowIndex.
		/// </summary>
		private DataGridViewRow InsertABlankRow(int rowIndex)
		{
			DataGridViewRow dataGridViewRow = new DataGridViewRow();
			for (int i = 0; i < this.dgviewParts.ColumnCount; i++)
			{
				DataGridViewColumn dataGridViewColumn = this.dgviewParts.Columns[i];
				dataGridViewRow.Cells.Add(dataGridViewColumn.CellTemplate.Clone() as DataGridViewCell);
			}
			this.dgviewParts.Rows.Insert(rowIndex, dataGridViewRow);
			return this.dgviewParts.Rows[rowIndex];
		}

		/// <summary>
		/// The dialog opens at the current path. On cancel it returns false and leaves
		/// sDirectoryPath unchanged.
		/// </summary>
		private bool BrowseDirectoryPath(ref string sDirectoryPath)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = sDirectoryPath;
			folderBrowserDialog.Description = "请选择部品库文件所在的文件夹";
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			sDirectoryPath = folderBrowserDialog.SelectedPath;
			return true;
		}

		private bool BrowseFilePath(ref string sFilePath)
		{
			string text = "";
			if (sFilePath != null && sFilePath.Length > 0)
			{
				// Takes the folder part of the current file path, e.g. "C:\lib\a.rvt" gives
				// "C:\lib". An empty path or one with no backslash falls back to the application's
				// PartsLibDir.
				int num = sFilePath.LastIndexOf('\\');
				if (num >= 0)
				{
					text = sFilePath.Substring(0, num);
				}
			}
			if (text.Length == 0)
			{
				text = TGsGlobal.Application.PartsLibDir;
			}
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.InitialDirectory = text;
			openFileDialog.Multiselect = false;
			openFileDialog.DefaultExt = "rvt";
			openFileDialog.Filter = "RVT文件 (*.rvt)|*.rvt";
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			// The extension check is case-insensitive, so ".RVT" is accepted. Any other extension
			// shows a notice and returns false.
			if (System.IO.Path.GetExtension(openFileDialog.FileName).ToLower() != ".rvt")
			{
				MessageBox.Show("部品库文件应该是后缀名为rvt的文件!", "提示");
				return false;
			}
			sFilePath = openFileDialog.FileName;
			return true;
		}

		/// <summary>
		/// Reads and writes the member fields directly. Callers pass those same fields, so the
		/// result is the same either way. bDefault is true only from btnDefault_Click.
		/// </summary>
		public void GetPartsLibDir(ref string sPartsLibDirSlab, ref string sPartsLibDirBeam, ref string sPartsLibDirColumn, ref string sPartsLibDirWall, ref string sPartsLibDirStair, ref string sPartsLibDirOther, bool bDefault)
		{
			TGsGlobal.Application.GetPartsLibDir(ref this.m_sPartsLibDirSlab, ref this.m_sPartsLibDirBeam, ref this.m_sPartsLibDirColumn, ref this.m_sPartsLibDirWall, ref this.m_sPartsLibDirStair, ref this.m_sPartsLibDirOther, bDefault);
			this.tbxSlabDB.Text = this.m_sPartsLibDirSlab;
			this.tbxPrecastBeam.Text = this.m_sPartsLibDirBeam;
			this.tbxPrecastCol.Text = this.m_sPartsLibDirColumn;
			this.tbxPrecastWall.Text = this.m_sPartsLibDirWall;
			this.tbxPrecastStair.Text = this.m_sPartsLibDirStair;
			this.tbxOther.Text = this.m_sPartsLibDirOther;
			// Setting SelectionStart to the text length moves the caret to the end, so the tail of
			// a long path stays visible in each box.
			this.tbxSlabDB.SelectionStart = this.tbxSlabDB.Text.Length;
			this.tbxPrecastBeam.SelectionStart = this.tbxPrecastBeam.Text.Length;
			this.tbxPrecastCol.SelectionStart = this.tbxPrecastCol.Text.Length;
			this.tbxPrecastWall.SelectionStart = this.tbxPrecastWall.Text.Length;
			this.tbxPrecastStair.SelectionStart = this.tbxPrecastStair.Text.Length;
			this.tbxOther.SelectionStart = this.tbxOther.Text.Length;
		}

		private void FormSelectPrecastParts_Load(object sender, EventArgs e)
		{
			this.cbxSize.Checked = TEleInputPreLib.m_bConcrete;
			this.cbxSteel.Checked = TEleInputPreLib.m_bSteel;
			this.cbxEmbededPart.Checked = TEleInputPreLib.m_bEmbededPart;
			this.tbxEmbededPart.Text = TEleInputPreLib.m_szEmbededPartName;
			this.cbxRotate180.Checked = TEleInputPreLib.m_bRot180;
			this.GetPartsLibDir(ref this.m_sPartsLibDirSlab, ref this.m_sPartsLibDirBeam, ref this.m_sPartsLibDirColumn, ref this.m_sPartsLibDirWall, ref this.m_sPartsLibDirStair, ref this.m_sPartsLibDirOther, false);
			// num is the insert index, so the rows appear in the same order as the linked list.
			int num = 0;
			TLinkedListNode<Autodesk.Revit.DB.Element> first = this.m_listElements.First;
			while (first != null)
			{
				Autodesk.Revit.DB.Element value = first.Value;
				DataGridViewRow dataGridViewRow = this.InsertABlankRow(num);
				dataGridViewRow.Cells[0].Value = value.Name;
				// An empty string rather than null, because btnOk_Click and dgviewParts_CellClick
				// call Value.ToString() on this cell.
				dataGridViewRow.Cells[1].Value = "";
				(dataGridViewRow.Cells[2] as DataGridViewButtonCell).Value = "浏览...";
				num++;
				first = first.Next;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			TEleInputPreLib.m_bConcrete = this.cbxSize.Checked;
			TEleInputPreLib.m_bSteel = this.cbxSteel.Checked;
			TEleInputPreLib.m_bEmbededPart = this.cbxEmbededPart.Checked;
			TEleInputPreLib.m_szEmbededPartName = this.tbxEmbededPart.Text;
			TEleInputPreLib.m_bRot180 = this.cbxRotate180.Checked;
			// Paths come from the text boxes, not the fields, so text typed without browsing is
			// also saved.
			this.m_sPartsLibDirSlab = this.tbxSlabDB.Text;
			this.m_sPartsLibDirBeam = this.tbxPrecastBeam.Text;
			this.m_sPartsLibDirColumn = this.tbxPrecastCol.Text;
			this.m_sPartsLibDirWall = this.tbxPrecastWall.Text;
			this.m_sPartsLibDirStair = this.tbxPrecastStair.Text;
			this.m_sPartsLibDirOther = this.tbxOther.Text;
			TGsGlobal.Application.SetPartsLibDirToINI(this.m_sPartsLibDirSlab, this.m_sPartsLibDirBeam, this.m_sPartsLibDirColumn, this.m_sPartsLibDirWall, this.m_sPartsLibDirStair, this.m_sPartsLibDirOther);
			// Row i corresponds to the i-th element of m_listElements, since rows are only added
			// in Load (the grid disallows user-added rows).
			for (int i = 0; i < this.dgviewParts.RowCount; i++)
			{
				this.m_sPartsPaths.Add(this.dgviewParts.Rows[i].Cells[1].Value.ToString());
			}
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		private void dgviewParts_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Column 2 is the button column. RowIndex is -1 for a header click, and the check
			// excludes it.
			if (e.ColumnIndex == 2 && e.RowIndex >= 0)
			{
				string sFilePath = this.dgviewParts.Rows[e.RowIndex].Cells[1].Value.ToString();
				if (this.BrowseFilePath(ref sFilePath))
				{
					// The cell is updated only when a file with an .rvt extension was chosen.
					// Otherwise the old value stays.
					this.dgviewParts.Rows[e.RowIndex].Cells[1].Value = sFilePath;
				}
			}
		}

		/// <summary>
		/// Each browse handler follows the same pattern: it seeds the dialog with its text box and
		/// writes back only when the dialog returns OK.
		/// </summary>
		private void btnBrowseSlab_Click(object sender, EventArgs e)
		{
			string text = this.tbxSlabDB.Text;
			if (this.BrowseDirectoryPath(ref text))
			{
				this.tbxSlabDB.Text = text;
			}
		}

		private void btnBrowseBeam_Click(object sender, EventArgs e)
		{
			string text = this.tbxPrecastBeam.Text;
			if (this.BrowseDirectoryPath(ref text))
			{
				this.tbxPrecastBeam.Text = text;
			}
		}

		private void btnBrowseWall_Click(object sender, EventArgs e)
		{
			string text = this.tbxPrecastWall.Text;
			if (this.BrowseDirectoryPath(ref text))
			{
				this.tbxPrecastWall.Text = text;
			}
		}

		private void btnBrowseColumn_Click(object sender, EventArgs e)
		{
			string text = this.tbxPrecastCol.Text;
			if (this.BrowseDirectoryPath(ref text))
			{
				this.tbxPrecastCol.Text = text;
			}
		}

		private void btnBrowseStair_Click(object sender, EventArgs e)
		{
			string text = this.tbxPrecastStair.Text;
			if (this.BrowseDirectoryPath(ref text))
			{
				this.tbxPrecastStair.Text = text;
			}
		}

		private void btnBrowseOther_Click(object sender, EventArgs e)
		{
			string text = this.tbxOther.Text;
			if (this.BrowseDirectoryPath(ref text))
			{
				this.tbxOther.Text = text;
			}
		}

		/// <summary>
		/// Overwrites all six text boxes with default directories. Nothing is saved until OK.
		/// </summary>
		private void btnDefault_Click(object sender, EventArgs e)
		{
			this.GetPartsLibDir(ref this.m_sPartsLibDirSlab, ref this.m_sPartsLibDirBeam, ref this.m_sPartsLibDirColumn, ref this.m_sPartsLibDirWall, ref this.m_sPartsLibDirStair, ref this.m_sPartsLibDirOther, true);
		}

		/// <summary>
		/// components is null unless the designer created components needing disposal, hence the
		/// check.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the fixed-size dialog. The grid is read-only and forbids adding or deleting rows,
		/// so Load alone decides its rows. This method also wires the Load, button and CellClick
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			this.groupBox1 = new GroupBox();
			this.cbxRotate180 = new CheckBox();
			this.tbxEmbededPart = new TextBox();
			this.label1 = new Label();
			this.cbxEmbededPart = new CheckBox();
			this.cbxSteel = new CheckBox();
			this.cbxSize = new CheckBox();
			this.groupBox2 = new GroupBox();
			this.btnDefault = new Button();
			this.btnBrowseOther = new Button();
			this.btnBrowseStair = new Button();
			this.btnBrowseColumn = new Button();
			this.btnBrowseWall = new Button();
			this.btnBrowseBeam = new Button();
			this.btnBrowseSlab = new Button();
			this.tbxOther = new TextBox();
			this.label7 = new Label();
			this.tbxPrecastStair = new TextBox();
			this.label6 = new Label();
			this.tbxPrecastCol = new TextBox();
			this.label5 = new Label();
			this.tbxPrecastWall = new TextBox();
			this.label4 = new Label();
			this.tbxPrecastBeam = new TextBox();
			this.label3 = new Label();
			this.tbxSlabDB = new TextBox();
			this.label2 = new Label();
			this.groupBox3 = new GroupBox();
			this.dgviewParts = new DataGridView();
			this.ParamName = new DataGridViewTextBoxColumn();
			this.ParamValue = new DataGridViewTextBoxColumn();
			this.ColumnBrowse = new DataGridViewButtonColumn();
			this.btnCancel = new Button();
			this.btnOk = new Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.dgviewParts).BeginInit();
			base.SuspendLayout();
			this.groupBox1.Controls.Add(this.cbxRotate180);
			this.groupBox1.Controls.Add(this.tbxEmbededPart);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.cbxEmbededPart);
			this.groupBox1.Controls.Add(this.cbxSteel);
			this.groupBox1.Controls.Add(this.cbxSize);
			this.groupBox1.Location = new Point(12, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(186, 217);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "导入内容";
			this.cbxRotate180.AutoSize = true;
			this.cbxRotate180.Location = new Point(11, 132);
			this.cbxRotate180.Name = "cbxRotate180";
			this.cbxRotate180.Size = new Size(150, 16);
			this.cbxRotate180.TabIndex = 5;
			this.cbxRotate180.Text = "钢筋和预埋件旋转180度";
			this.cbxRotate180.UseVisualStyleBackColor = true;
			this.tbxEmbededPart.Location = new Point(105, 103);
			this.tbxEmbededPart.Name = "tbxEmbededPart";
			this.tbxEmbededPart.Size = new Size(66, 21);
			this.tbxEmbededPart.TabIndex = 4;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(9, 106);
			this.label1.Name = "label1";
			this.label1.Size = new Size(89, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "预埋件类型名称";
			this.cbxEmbededPart.AutoSize = true;
			this.cbxEmbededPart.Location = new Point(11, 78);
			this.cbxEmbededPart.Name = "cbxEmbededPart";
			this.cbxEmbededPart.Size = new Size(60, 16);
			this.cbxEmbededPart.TabIndex = 2;
			this.cbxEmbededPart.Text = "预埋件";
			this.cbxEmbededPart.UseVisualStyleBackColor = true;
			this.cbxSteel.AutoSize = true;
			this.cbxSteel.Location = new Point(11, 51);
			this.cbxSteel.Name = "cbxSteel";
			this.cbxSteel.Size = new Size(48, 16);
			this.cbxSteel.TabIndex = 1;
			this.cbxSteel.Text = "钢筋";
			this.cbxSteel.UseVisualStyleBackColor = true;
			this.cbxSize.AutoSize = true;
			this.cbxSize.Location = new Point(11, 24);
			this.cbxSize.Name = "cbxSize";
			this.cbxSize.Size = new Size(96, 16);
			this.cbxSize.TabIndex = 0;
			this.cbxSize.Text = "预制构件尺寸";
			this.cbxSize.UseVisualStyleBackColor = true;
			this.groupBox2.Controls.Add(this.btnDefault);
			this.groupBox2.Controls.Add(this.btnBrowseOther);
			this.groupBox2.Controls.Add(this.btnBrowseStair);
			this.groupBox2.Controls.Add(this.btnBrowseColumn);
			this.groupBox2.Controls.Add(this.btnBrowseWall);
			this.groupBox2.Controls.Add(this.btnBrowseBeam);
			this.groupBox2.Controls.Add(this.btnBrowseSlab);
			this.groupBox2.Controls.Add(this.tbxOther);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.tbxPrecastStair);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.tbxPrecastCol);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.tbxPrecastWall);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.tbxPrecastBeam);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.tbxSlabDB);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new Point(210, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(453, 217);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "部品库目录";
			this.btnDefault.Location = new Point(355, 184);
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Size = new Size(91, 23);
			this.btnDefault.TabIndex = 18;
			this.btnDefault.Text = "恢复缺省目录";
			this.btnDefault.UseVisualStyleBackColor = true;
			this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
			this.btnBrowseOther.Location = new Point(372, 155);
			this.btnBrowseOther.Name = "btnBrowseOther";
			this.btnBrowseOther.Size = new Size(75, 23);
			this.btnBrowseOther.TabIndex = 17;
			this.btnBrowseOther.Text = "浏览...";
			this.btnBrowseOther.UseVisualStyleBackColor = true;
			this.btnBrowseOther.Click += new EventHandler(this.btnBrowseOther_Click);
			this.btnBrowseStair.Location = new Point(371, 128);
			this.btnBrowseStair.Name = "btnBrowseStair";
			this.btnBrowseStair.Size = new Size(75, 23);
			this.btnBrowseStair.TabIndex = 16;
			this.btnBrowseStair.Text = "浏览...";
			this.btnBrowseStair.UseVisualStyleBackColor = true;
			this.btnBrowseStair.Click += new EventHandler(this.btnBrowseStair_Click);
			this.btnBrowseColumn.Location = new Point(372, 101);
			this.btnBrowseColumn.Name = "btnBrowseColumn";
			this.btnBrowseColumn.Size = new Size(75, 23);
			this.btnBrowseColumn.TabIndex = 15;
			this.btnBrowseColumn.Text = "浏览...";
			this.btnBrowseColumn.UseVisualStyleBackColor = true;
			this.btnBrowseColumn.Click += new EventHandler(this.btnBrowseColumn_Click);
			this.btnBrowseWall.Location = new Point(371, 74);
			this.btnBrowseWall.Name = "btnBrowseWall";
			this.btnBrowseWall.Size = new Size(75, 23);
			this.btnBrowseWall.TabIndex = 14;
			this.btnBrowseWall.Text = "浏览...";
			this.btnBrowseWall.UseVisualStyleBackColor = true;
			this.btnBrowseWall.Click += new EventHandler(this.btnBrowseWall_Click);
			this.btnBrowseBeam.Location = new Point(371, 47);
			this.btnBrowseBeam.Name = "btnBrowseBeam";
			this.btnBrowseBeam.Size = new Size(75, 23);
			this.btnBrowseBeam.TabIndex = 13;
			this.btnBrowseBeam.Text = "浏览...";
			this.btnBrowseBeam.UseVisualStyleBackColor = true;
			this.btnBrowseBeam.Click += new EventHandler(this.btnBrowseBeam_Click);
			this.btnBrowseSlab.Location = new Point(372, 20);
			this.btnBrowseSlab.Name = "btnBrowseSlab";
			this.btnBrowseSlab.Size = new Size(75, 23);
			this.btnBrowseSlab.TabIndex = 12;
			this.btnBrowseSlab.Text = "浏览...";
			this.btnBrowseSlab.UseVisualStyleBackColor = true;
			this.btnBrowseSlab.Click += new EventHandler(this.btnBrowseSlab_Click);
			this.tbxOther.Location = new Point(77, 157);
			this.tbxOther.Name = "tbxOther";
			this.tbxOther.Size = new Size(288, 21);
			this.tbxOther.TabIndex = 11;
			this.label7.AutoSize = true;
			this.label7.Location = new Point(17, 160);
			this.label7.Name = "label7";
			this.label7.Size = new Size(53, 12);
			this.label7.TabIndex = 10;
			this.label7.Text = "其他构件";
			this.tbxPrecastStair.Location = new Point(77, 130);
			this.tbxPrecastStair.Name = "tbxPrecastStair";
			this.tbxPrecastStair.Size = new Size(288, 21);
			this.tbxPrecastStair.TabIndex = 9;
			this.label6.AutoSize = true;
			this.label6.Location = new Point(17, 133);
			this.label6.Name = "label6";
			this.label6.Size = new Size(29, 12);
			this.label6.TabIndex = 8;
			this.label6.Text = "楼梯";
			this.tbxPrecastCol.Location = new Point(77, 103);
			this.tbxPrecastCol.Name = "tbxPrecastCol";
			this.tbxPrecastCol.Size = new Size(288, 21);
			this.tbxPrecastCol.TabIndex = 7;
			this.label5.AutoSize = true;
			this.label5.Location = new Point(17, 106);
			this.label5.Name = "label5";
			this.label5.Size = new Size(17, 12);
			this.label5.TabIndex = 6;
			this.label5.Text = "柱";
			this.tbxPrecastWall.Location = new Point(77, 76);
			this.tbxPrecastWall.Name = "tbxPrecastWall";
			this.tbxPrecastWall.Size = new Size(288, 21);
			this.tbxPrecastWall.TabIndex = 5;
			this.label4.AutoSize = true;
			this.label4.Location = new Point(17, 79);
			this.label4.Name = "label4";
			this.label4.Size = new Size(17, 12);
			this.label4.TabIndex = 4;
			this.label4.Text = "墙";
			this.tbxPrecastBeam.Location = new Point(77, 49);
			this.tbxPrecastBeam.Name = "tbxPrecastBeam";
			this.tbxPrecastBeam.Size = new Size(288, 21);
			this.tbxPrecastBeam.TabIndex = 3;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(17, 52);
			this.label3.Name = "label3";
			this.label3.Size = new Size(17, 12);
			this.label3.TabIndex = 2;
			this.label3.Text = "梁";
			this.tbxSlabDB.Location = new Point(77, 22);
			this.tbxSlabDB.Name = "tbxSlabDB";
			this.tbxSlabDB.Size = new Size(288, 21);
			this.tbxSlabDB.TabIndex = 1;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(17, 25);
			this.label2.Name = "label2";
			this.label2.Size = new Size(17, 12);
			this.label2.TabIndex = 0;
			this.label2.Text = "板";
			this.groupBox3.Controls.Add(this.dgviewParts);
			this.groupBox3.Location = new Point(12, 232);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(651, 207);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "构件对应的部品文件";
			this.dgviewParts.AllowUserToAddRows = false;
			this.dgviewParts.AllowUserToDeleteRows = false;
			this.dgviewParts.AllowUserToResizeColumns = false;
			this.dgviewParts.AllowUserToResizeRows = false;
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.dgviewParts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.dgviewParts.ColumnHeadersHeight = 26;
			this.dgviewParts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dgviewParts.Columns.AddRange(new DataGridViewColumn[]
			{
				this.ParamName,
				this.ParamValue,
				this.ColumnBrowse
			});
			this.dgviewParts.Location = new Point(6, 20);
			this.dgviewParts.Name = "dgviewParts";
			this.dgviewParts.ReadOnly = true;
			this.dgviewParts.RightToLeft = RightToLeft.No;
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Control;
			dataGridViewCellStyle2.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle2.Format = "N0";
			dataGridViewCellStyle2.NullValue = "1";
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
			this.dgviewParts.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dgviewParts.RowHeadersWidth = 4;
			this.dgviewParts.RowTemplate.Height = 23;
			this.dgviewParts.RowTemplate.Resizable = DataGridViewTriState.False;
			this.dgviewParts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgviewParts.Size = new Size(639, 181);
			this.dgviewParts.TabIndex = 31;
			this.dgviewParts.CellClick += new DataGridViewCellEventHandler(this.dgviewParts_CellClick);
			this.ParamName.HeaderText = "构件名称";
			this.ParamName.Name = "ParamName";
			this.ParamName.ReadOnly = true;
			this.ParamValue.HeaderText = "部品文件";
			this.ParamValue.Name = "ParamValue";
			this.ParamValue.ReadOnly = true;
			this.ParamValue.Width = 460;
			this.ColumnBrowse.HeaderText = "";
			this.ColumnBrowse.Name = "ColumnBrowse";
			this.ColumnBrowse.ReadOnly = true;
			this.ColumnBrowse.Width = 60;
			this.btnCancel.Location = new Point(370, 450);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOk.Location = new Point(225, 450);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(676, 485);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.groupBox3);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormSelectPrecastParts";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "导入部品库";
			base.Load += new EventHandler(this.FormSelectPrecastParts_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.dgviewParts).EndInit();
			base.ResumeLayout(false);
		}
	}
}
