/*
 * Lets the user edit the four starting numbers held in TGsGlobal.WStates.m_sStartNumber. On Load
 * the global values are copied into the m_i fields and shown in the text boxes. OK parses and
 * range-checks each box, and only when all four pass writes them back to the global object and
 * hands it to GraphGroup.SetStartNumber, then closes with DialogResult.OK. Cancel closes without
 * touching the global values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
	public class FormStartNum : Form
	{
		private IContainer components = null;

		private TextBox tbxColNumber;

		private Label label2;

		private TextBox tbxSecondBeamNumber;

		private Label label1;

		private TextBox tbxMajorBeamNumber;

		private Label label3;

		private TextBox tbxSlabNumber;

		private Label label4;

		private Button btnCancel;

		private Button btnOk;

		/// <summary>
		/// Working copies of the four numbers; the constructor sets them to 1, but Load replaces
		/// them from the global state before the user sees them.
		/// </summary>
		private int m_iCol;

		private int m_iSBeam;

		private int m_iMBeam;

		private int m_iSlab;

		public FormStartNum()
		{
			this.InitializeComponent();
			this.m_iCol = (this.m_iSBeam = (this.m_iMBeam = (this.m_iSlab = 1)));
		}

		/// <summary>
		/// Copies from the argument into the form's fields; GetStartNumber copies in the opposite
		/// direction.
		/// </summary>
		private void SetStartNumber(CStartNumber StartNumber)
		{
			this.m_iCol = StartNumber.m_iCol;
			this.m_iSBeam = StartNumber.m_iSBeam;
			this.m_iMBeam = StartNumber.m_iMBeam;
			this.m_iSlab = StartNumber.m_iSlab;
		}

		private void GetStartNumber(CStartNumber StartNumber)
		{
			StartNumber.m_iCol = this.m_iCol;
			StartNumber.m_iSBeam = this.m_iSBeam;
			StartNumber.m_iMBeam = this.m_iMBeam;
			StartNumber.m_iSlab = this.m_iSlab;
		}

		/// <summary>
		/// Parses and checks the boxes in the order column, secondary beam, frame beam, slab,
		/// accepting 1 to 10000 inclusive. It stops at the first failure: with "0" in the column
		/// box it shows a message and returns false before later boxes are read, while fields
		/// already parsed keep their new values.
		/// </summary>
		private bool CheckData()
		{
			this.m_iCol = CyriLin.StringToInt(this.tbxColNumber.Text);
			if (this.m_iCol < 1 || this.m_iCol > 10000)
			{
				MessageBox.Show("1<柱起始编号<10000", "提示", MessageBoxButtons.OK);
				return false;
			}
			this.m_iSBeam = CyriLin.StringToInt(this.tbxSecondBeamNumber.Text);
			if (this.m_iSBeam < 1 || this.m_iSBeam > 10000)
			{
				MessageBox.Show("1<次梁起始编号<10000", "提示", MessageBoxButtons.OK);
				return false;
			}
			this.m_iMBeam = CyriLin.StringToInt(this.tbxMajorBeamNumber.Text);
			if (this.m_iMBeam < 1 || this.m_iMBeam > 10000)
			{
				MessageBox.Show("1<框梁起始编号<10000", "提示", MessageBoxButtons.OK);
				return false;
			}
			this.m_iSlab = CyriLin.StringToInt(this.tbxSlabNumber.Text);
			if (this.m_iSlab < 1 || this.m_iSlab > 10000)
			{
				MessageBox.Show("1<板起始编号<10000", "提示", MessageBoxButtons.OK);
				return false;
			}
			return true;
		}

		private void FormStartNum_Load(object sender, EventArgs e)
		{
			this.SetStartNumber(TGsGlobal.WStates.m_sStartNumber);
			this.tbxColNumber.Text = this.m_iCol.ToString();
			this.tbxSecondBeamNumber.Text = this.m_iSBeam.ToString();
			this.tbxMajorBeamNumber.Text = this.m_iMBeam.ToString();
			this.tbxSlabNumber.Text = this.m_iSlab.ToString();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!this.CheckData())
			{
				return;
			}
			// Reached only after all four checks pass, so this handler never writes a partial or
			// out-of-range set to the global numbers.
			this.GetStartNumber(TGsGlobal.WStates.m_sStartNumber);
			TGsGlobal.WStates.GraphGroup.SetStartNumber(TGsGlobal.WStates.m_sStartNumber);
			this.DialogResult = DialogResult.OK;
			base.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tbxColNumber = new TextBox();
			this.label2 = new Label();
			this.tbxSecondBeamNumber = new TextBox();
			this.label1 = new Label();
			this.tbxMajorBeamNumber = new TextBox();
			this.label3 = new Label();
			this.tbxSlabNumber = new TextBox();
			this.label4 = new Label();
			this.btnCancel = new Button();
			this.btnOk = new Button();
			base.SuspendLayout();
			this.tbxColNumber.Location = new Point(169, 26);
			this.tbxColNumber.Name = "tbxColNumber";
			this.tbxColNumber.Size = new Size(92, 21);
			this.tbxColNumber.TabIndex = 12;
			this.label2.AutoSize = true;
			this.label2.Location = new Point(46, 30);
			this.label2.Name = "label2";
			this.label2.Size = new Size(65, 12);
			this.label2.TabIndex = 11;
			this.label2.Text = "柱起始编号";
			this.tbxSecondBeamNumber.Location = new Point(169, 59);
			this.tbxSecondBeamNumber.Name = "tbxSecondBeamNumber";
			this.tbxSecondBeamNumber.Size = new Size(92, 21);
			this.tbxSecondBeamNumber.TabIndex = 14;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(46, 63);
			this.label1.Name = "label1";
			this.label1.Size = new Size(77, 12);
			this.label1.TabIndex = 13;
			this.label1.Text = "次梁起始编号";
			this.tbxMajorBeamNumber.Location = new Point(169, 92);
			this.tbxMajorBeamNumber.Name = "tbxMajorBeamNumber";
			this.tbxMajorBeamNumber.Size = new Size(92, 21);
			this.tbxMajorBeamNumber.TabIndex = 16;
			this.label3.AutoSize = true;
			this.label3.Location = new Point(46, 96);
			this.label3.Name = "label3";
			this.label3.Size = new Size(77, 12);
			this.label3.TabIndex = 15;
			this.label3.Text = "框梁起始编号";
			this.tbxSlabNumber.Location = new Point(169, 125);
			this.tbxSlabNumber.Name = "tbxSlabNumber";
			this.tbxSlabNumber.Size = new Size(92, 21);
			this.tbxSlabNumber.TabIndex = 18;
			this.label4.AutoSize = true;
			this.label4.Location = new Point(46, 129);
			this.label4.Name = "label4";
			this.label4.Size = new Size(65, 12);
			this.label4.TabIndex = 17;
			this.label4.Text = "板起始编号";
			this.btnCancel.Location = new Point(186, 172);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 20;
			this.btnCancel.Text = "取消";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += this.btnCancel_Click;
			this.btnOk.Location = new Point(48, 172);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = 19;
			this.btnOk.Text = "确定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += this.btnOk_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(322, 207);
			base.Controls.Add(this.btnCancel);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.tbxSlabNumber);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.tbxMajorBeamNumber);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.tbxSecondBeamNumber);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.tbxColNumber);
			base.Controls.Add(this.label2);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormStartNum";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "设置施工图起始编号";
			this.Load += this.FormStartNum_Load;
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
