/*
 * Lists the messages of a TMess in a tool window and ties list selection to a TEleWarnCommand.
 * Load records the window's screen rectangle. Shown moves the window to the right edge of the
 * FormParamTable when one is given, keeping its recorded size, and then fills the list from
 * m_sMessages. Choosing an item asks the command to locate that warning, and a button opens the
 * info file in TGsGlobal.Application.Editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PrivoNia
{
	public class FormWarningInfo : Form
	{
		private CyriLin.WinAPI.RECT m_windowRect;

		private FormParamTable m_formParamTable;

		private TEleWarnCommand m_command;

		private TMess m_mess;

		private string m_sInfoFilePath;

		private IContainer components;

		private Label label1;

		private Button buttonOpenFile;

		private Button buttonClose;

		private ListBox lbxWarn;

		public FormWarningInfo(FormParamTable formParamTable, TMess mess, string sInfoFilePath, TEleWarnCommand command)
		{
			this.InitializeComponent();
			this.m_formParamTable = formParamTable;
			this.m_mess = mess;
			this.m_sInfoFilePath = sInfoFilePath;
			this.m_command = command;
		}

		private void FormWarningInfo_Load(object sender, EventArgs e)
		{
			CyriLin.WinAPI.GetWindowRect(base.Handle, ref this.m_windowRect);
		}

		private void FormWarningInfo_Shown(object sender, EventArgs e)
		{
			// Docks beside the table when there is one (the warning commands pass none)
			if (this.m_formParamTable != null) {
			// Width and height come from the rectangle captured in Load. For example, Left 50 and
			// Right 425 give a width of 375, and with the table's Right at 800 and Top at 100 the
			// window moves to x 800, y 100.
			CyriLin.WinAPI.RECT rECT = default(CyriLin.WinAPI.RECT);
			CyriLin.WinAPI.GetWindowRect(this.m_formParamTable.Handle, ref rECT);
			int num = this.m_windowRect.Right - this.m_windowRect.Left;
			int num2 = this.m_windowRect.Bottom - this.m_windowRect.Top;
			int right = rECT.Right;
			int top = rECT.Top;
			CyriLin.WinAPI.MoveWindow(base.Handle, right, top, num, num2, true);
			// Keeps m_windowRect matching the window's new position.
			this.m_windowRect.Left = right;
			this.m_windowRect.Top = top;
			this.m_windowRect.Right = this.m_windowRect.Left + num;
			this.m_windowRect.Bottom = this.m_windowRect.Top + num2;
			}
			this.lbxWarn.Items.Clear();
			for (int i = 0; i < this.m_mess.m_sMessages.Count; i++)
			{
				this.lbxWarn.Items.Add(this.m_mess.m_sMessages[i]);
			}
		}

		/// <summary>
		/// Escape here and the Close button post the same message to the MDI client window rather
		/// than closing this form directly.
		/// </summary>
		private void FormWarningInfo_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				CyriLin.WinAPI.PostMessage(TGsGlobal.Application.MdiClientWindowHandle.Handle, 256, 27, 0);
			}
		}

		private void buttonOpenFile_Click(object sender, EventArgs e)
		{
			if (!File.Exists(this.m_sInfoFilePath))
			{
				MessageBox.Show(this.m_sInfoFilePath + "不存在!", "提示");
				return;
			}
			CyriLin.WinAPI.ShellExecute(IntPtr.Zero, "open", TGsGlobal.Application.Editor, this.m_sInfoFilePath, null, CyriLin.WinAPI.SHOWWINDOW.SW_SHOWNORMAL);
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			CyriLin.WinAPI.PostMessage(TGsGlobal.Application.MdiClientWindowHandle.Handle, 256, 27, 0);
		}

		/// <summary>
		/// Items are added in m_sMessages order, so the selected index is also the message index.
		/// </summary>
		private void lbxWarn_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_command.LocateWarningObject(this.lbxWarn.SelectedIndex);
		}

		/// <summary>
		/// The form owns the table passed to it: it hides and disposes the table and then clears
		/// the field.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.m_formParamTable != null)
			{
				if (this.m_formParamTable.Visible)
				{
					this.m_formParamTable.Visible = false;
				}
				this.m_formParamTable.Dispose();
				this.m_formParamTable = null;
			}
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbxWarn = new ListBox();
			this.label1 = new Label();
			this.buttonOpenFile = new Button();
			this.buttonClose = new Button();
			base.SuspendLayout();
			this.lbxWarn.FormattingEnabled = true;
			this.lbxWarn.ItemHeight = 12;
			this.lbxWarn.Location = new Point(12, 12);
			this.lbxWarn.Name = "lbxWarn";
			this.lbxWarn.Size = new Size(351, 508);
			this.lbxWarn.TabIndex = 0;
			this.lbxWarn.SelectedIndexChanged += this.lbxWarn_SelectedIndexChanged;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(10, 540);
			this.label1.Name = "label1";
			this.label1.Size = new Size(257, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "注：双击条目可以标记该条警告是否已经修改。";
			this.buttonOpenFile.Location = new Point(12, 573);
			this.buttonOpenFile.Name = "buttonOpenFile";
			this.buttonOpenFile.Size = new Size(132, 23);
			this.buttonOpenFile.TabIndex = 2;
			this.buttonOpenFile.Text = "打开警告信息文件";
			this.buttonOpenFile.UseVisualStyleBackColor = true;
			this.buttonOpenFile.Click += this.buttonOpenFile_Click;
			this.buttonClose.Location = new Point(288, 573);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.TabIndex = 3;
			this.buttonClose.Text = "关闭";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += this.buttonClose_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(375, 617);
			base.Controls.Add(this.buttonClose);
			base.Controls.Add(this.buttonOpenFile);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.lbxWarn);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormWarningInfo";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			this.Text = "警告信息";
			base.Load += this.FormWarningInfo_Load;
			base.Shown += this.FormWarningInfo_Shown;
			base.KeyUp += this.FormWarningInfo_KeyUp;
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
