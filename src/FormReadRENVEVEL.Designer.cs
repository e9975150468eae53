namespace PrivoNia
{
    partial class FormReadRENVEVEL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.label1 = new System.Windows.Forms.Label();
            this.tBxLayer = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxPrjFileName = new System.Windows.Forms.TextBox();
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tbxLayerZ = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.gBxLayerInfo = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dgvLayerInfo = new System.Windows.Forms.DataGridView();
            this.ColumnSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnLayerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLayerZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLayerHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gBxGraphInfo = new System.Windows.Forms.GroupBox();
            this.cbxGraphWall = new System.Windows.Forms.CheckBox();
            this.cbxGraphSlab = new System.Windows.Forms.CheckBox();
            this.cbxGraphWallHole = new System.Windows.Forms.CheckBox();
            this.cbxGraphSecondBeam = new System.Windows.Forms.CheckBox();
            this.cbxGraphBeam = new System.Windows.Forms.CheckBox();
            this.cbxGraphCol = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip_DbGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.全选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全清ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单数选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.双数选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.范围选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LabProcessInfo = new System.Windows.Forms.Label();
            this.ProgressBarInfo = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.gBxLayerInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLayerInfo)).BeginInit();
            this.gBxGraphInfo.SuspendLayout();
            this.contextMenuStrip_DbGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "地下室层数:";
            // 
            // tBxLayer
            // 
            this.tBxLayer.Location = new System.Drawing.Point(210, 12);
            this.tBxLayer.Name = "tBxLayer";
            this.tBxLayer.Size = new System.Drawing.Size(62, 21);
            this.tBxLayer.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(239, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 12);
            this.label2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 320);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(161, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "广厦录入数据路径和工程名：";
            // 
            // tbxPrjFileName
            // 
            this.tbxPrjFileName.Location = new System.Drawing.Point(12, 344);
            this.tbxPrjFileName.Name = "tbxPrjFileName";
            this.tbxPrjFileName.Size = new System.Drawing.Size(522, 21);
            this.tbxPrjFileName.TabIndex = 4;
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.Location = new System.Drawing.Point(459, 315);
            this.BtnBrowse.Name = "BtnBrowse";
            this.BtnBrowse.Size = new System.Drawing.Size(75, 23);
            this.BtnBrowse.TabIndex = 5;
            this.BtnBrowse.Text = "浏览(&B)";
            this.BtnBrowse.UseVisualStyleBackColor = true;
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(191, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "建筑一层平面相对水平面的标高(m)";
            // 
            // tbxLayerZ
            // 
            this.tbxLayerZ.Location = new System.Drawing.Point(210, 40);
            this.tbxLayerZ.Name = "tbxLayerZ";
            this.tbxLayerZ.Size = new System.Drawing.Size(62, 21);
            this.tbxLayerZ.TabIndex = 7;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(176, 426);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 8;
            this.btn_OK.Text = "转换";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(295, 426);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 9;
            this.btn_Cancel.Text = "退出";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // gBxLayerInfo
            // 
            this.gBxLayerInfo.Controls.Add(this.label5);
            this.gBxLayerInfo.Controls.Add(this.dgvLayerInfo);
            this.gBxLayerInfo.Location = new System.Drawing.Point(12, 112);
            this.gBxLayerInfo.Name = "gBxLayerInfo";
            this.gBxLayerInfo.Size = new System.Drawing.Size(522, 198);
            this.gBxLayerInfo.TabIndex = 10;
            this.gBxLayerInfo.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 176);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(341, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "提示:右键菜单可快速选择楼层,双击楼层层高表格可修改层高。";
            // 
            // dgvLayerInfo
            // 
            this.dgvLayerInfo.AllowUserToAddRows = false;
            this.dgvLayerInfo.AllowUserToDeleteRows = false;
            this.dgvLayerInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLayerInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnSelected,
            this.ColumnLayerName,
            this.ColumnLayerZ,
            this.ColumnLayerHeight});
            this.dgvLayerInfo.Location = new System.Drawing.Point(3, 13);
            this.dgvLayerInfo.Name = "dgvLayerInfo";
            this.dgvLayerInfo.RowTemplate.Height = 23;
            this.dgvLayerInfo.Size = new System.Drawing.Size(516, 157);
            this.dgvLayerInfo.TabIndex = 0;
            this.dgvLayerInfo.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvLayerInfo_CellMouseDown);
            // 
            // ColumnSelected
            // 
            this.ColumnSelected.HeaderText = "楼层选择";
            this.ColumnSelected.Name = "ColumnSelected";
            this.ColumnSelected.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnSelected.Width = 80;
            // 
            // ColumnLayerName
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnLayerName.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnLayerName.HeaderText = "楼层名称";
            this.ColumnLayerName.Name = "ColumnLayerName";
            this.ColumnLayerName.ReadOnly = true;
            this.ColumnLayerName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnLayerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnLayerName.Width = 120;
            // 
            // ColumnLayerZ
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnLayerZ.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnLayerZ.HeaderText = "楼层底标高(m)";
            this.ColumnLayerZ.Name = "ColumnLayerZ";
            this.ColumnLayerZ.ReadOnly = true;
            this.ColumnLayerZ.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnLayerZ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnLayerZ.Width = 120;
            // 
            // ColumnLayerHeight
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnLayerHeight.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnLayerHeight.HeaderText = "楼层层高(mm)";
            this.ColumnLayerHeight.Name = "ColumnLayerHeight";
            this.ColumnLayerHeight.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnLayerHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnLayerHeight.Width = 120;
            // 
            // gBxGraphInfo
            // 
            this.gBxGraphInfo.Controls.Add(this.cbxGraphWall);
            this.gBxGraphInfo.Controls.Add(this.cbxGraphSlab);
            this.gBxGraphInfo.Controls.Add(this.cbxGraphWallHole);
            this.gBxGraphInfo.Controls.Add(this.cbxGraphSecondBeam);
            this.gBxGraphInfo.Controls.Add(this.cbxGraphBeam);
            this.gBxGraphInfo.Controls.Add(this.cbxGraphCol);
            this.gBxGraphInfo.Location = new System.Drawing.Point(12, 69);
            this.gBxGraphInfo.Name = "gBxGraphInfo";
            this.gBxGraphInfo.Size = new System.Drawing.Size(521, 46);
            this.gBxGraphInfo.TabIndex = 11;
            this.gBxGraphInfo.TabStop = false;
            this.gBxGraphInfo.Text = "选择要读入的基本构件";
            // 
            // cbxGraphWall
            // 
            this.cbxGraphWall.AutoSize = true;
            this.cbxGraphWall.Location = new System.Drawing.Point(286, 20);
            this.cbxGraphWall.Name = "cbxGraphWall";
            this.cbxGraphWall.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphWall.TabIndex = 5;
            this.cbxGraphWall.Text = "墙";
            this.cbxGraphWall.UseVisualStyleBackColor = true;
            // 
            // cbxGraphSlab
            // 
            this.cbxGraphSlab.AutoSize = true;
            this.cbxGraphSlab.Location = new System.Drawing.Point(466, 20);
            this.cbxGraphSlab.Name = "cbxGraphSlab";
            this.cbxGraphSlab.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphSlab.TabIndex = 4;
            this.cbxGraphSlab.Text = "板";
            this.cbxGraphSlab.UseVisualStyleBackColor = true;
            // 
            // cbxGraphWallHole
            // 
            this.cbxGraphWallHole.AutoSize = true;
            this.cbxGraphWallHole.Location = new System.Drawing.Point(370, 20);
            this.cbxGraphWallHole.Name = "cbxGraphWallHole";
            this.cbxGraphWallHole.Size = new System.Drawing.Size(48, 16);
            this.cbxGraphWallHole.TabIndex = 3;
            this.cbxGraphWallHole.Text = "墙洞";
            this.cbxGraphWallHole.UseVisualStyleBackColor = true;
            // 
            // cbxGraphSecondBeam
            // 
            this.cbxGraphSecondBeam.AutoSize = true;
            this.cbxGraphSecondBeam.Location = new System.Drawing.Point(190, 20);
            this.cbxGraphSecondBeam.Name = "cbxGraphSecondBeam";
            this.cbxGraphSecondBeam.Size = new System.Drawing.Size(48, 16);
            this.cbxGraphSecondBeam.TabIndex = 2;
            this.cbxGraphSecondBeam.Text = "次梁";
            this.cbxGraphSecondBeam.UseVisualStyleBackColor = true;
            // 
            // cbxGraphBeam
            // 
            this.cbxGraphBeam.AutoSize = true;
            this.cbxGraphBeam.Location = new System.Drawing.Point(106, 20);
            this.cbxGraphBeam.Name = "cbxGraphBeam";
            this.cbxGraphBeam.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphBeam.TabIndex = 1;
            this.cbxGraphBeam.Text = "梁";
            this.cbxGraphBeam.UseVisualStyleBackColor = true;
            // 
            // cbxGraphCol
            // 
            this.cbxGraphCol.AutoSize = true;
            this.cbxGraphCol.Location = new System.Drawing.Point(22, 20);
            this.cbxGraphCol.Name = "cbxGraphCol";
            this.cbxGraphCol.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphCol.TabIndex = 0;
            this.cbxGraphCol.Text = "柱";
            this.cbxGraphCol.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip_DbGrid
            // 
            this.contextMenuStrip_DbGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全选ToolStripMenuItem,
            this.全清ToolStripMenuItem,
            this.单数选ToolStripMenuItem,
            this.双数选ToolStripMenuItem,
            this.范围选ToolStripMenuItem});
            this.contextMenuStrip_DbGrid.Name = "contextMenuStrip_DbGrid";
            this.contextMenuStrip_DbGrid.Size = new System.Drawing.Size(113, 114);
            // 
            // 全选ToolStripMenuItem
            // 
            this.全选ToolStripMenuItem.Name = "全选ToolStripMenuItem";
            this.全选ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.全选ToolStripMenuItem.Text = "全选";
            this.全选ToolStripMenuItem.Click += new System.EventHandler(this.全选ToolStripMenuItem_Click);
            // 
            // 全清ToolStripMenuItem
            // 
            this.全清ToolStripMenuItem.Name = "全清ToolStripMenuItem";
            this.全清ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.全清ToolStripMenuItem.Text = "全清";
            this.全清ToolStripMenuItem.Click += new System.EventHandler(this.全清ToolStripMenuItem_Click);
            // 
            // 单数选ToolStripMenuItem
            // 
            this.单数选ToolStripMenuItem.Name = "单数选ToolStripMenuItem";
            this.单数选ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.单数选ToolStripMenuItem.Text = "单数选";
            this.单数选ToolStripMenuItem.Click += new System.EventHandler(this.单数选ToolStripMenuItem_Click);
            // 
            // 双数选ToolStripMenuItem
            // 
            this.双数选ToolStripMenuItem.Name = "双数选ToolStripMenuItem";
            this.双数选ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.双数选ToolStripMenuItem.Text = "双数选";
            this.双数选ToolStripMenuItem.Click += new System.EventHandler(this.双数选ToolStripMenuItem_Click);
            // 
            // 范围选ToolStripMenuItem
            // 
            this.范围选ToolStripMenuItem.Name = "范围选ToolStripMenuItem";
            this.范围选ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.范围选ToolStripMenuItem.Text = "范围选";
            this.范围选ToolStripMenuItem.Click += new System.EventHandler(this.范围选ToolStripMenuItem_Click);
            // 
            // LabProcessInfo
            // 
            this.LabProcessInfo.AutoSize = true;
            this.LabProcessInfo.Location = new System.Drawing.Point(12, 377);
            this.LabProcessInfo.Name = "LabProcessInfo";
            this.LabProcessInfo.Size = new System.Drawing.Size(53, 12);
            this.LabProcessInfo.TabIndex = 12;
            this.LabProcessInfo.Text = "进度信息";
            // 
            // ProgressBarInfo
            // 
            this.ProgressBarInfo.Location = new System.Drawing.Point(12, 395);
            this.ProgressBarInfo.Name = "ProgressBarInfo";
            this.ProgressBarInfo.Size = new System.Drawing.Size(522, 23);
            this.ProgressBarInfo.TabIndex = 13;
            // 
            // FormReadRENVEVEL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(546, 458);
            this.Controls.Add(this.ProgressBarInfo);
            this.Controls.Add(this.LabProcessInfo);
            this.Controls.Add(this.gBxGraphInfo);
            this.Controls.Add(this.gBxLayerInfo);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.tbxLayerZ);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BtnBrowse);
            this.Controls.Add(this.tbxPrjFileName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tBxLayer);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReadRENVEVEL";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "读入广厦模型";
            this.Load += new System.EventHandler(this.FormReadRENVEVEL_Load);
            this.SizeChanged += new System.EventHandler(this.FormReadRENVEVEL_SizeChanged);
            this.gBxLayerInfo.ResumeLayout(false);
            this.gBxLayerInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLayerInfo)).EndInit();
            this.gBxGraphInfo.ResumeLayout(false);
            this.gBxGraphInfo.PerformLayout();
            this.contextMenuStrip_DbGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tBxLayer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxPrjFileName;
        private System.Windows.Forms.Button BtnBrowse;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbxLayerZ;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.GroupBox gBxLayerInfo;
        private System.Windows.Forms.GroupBox gBxGraphInfo;
        private System.Windows.Forms.CheckBox cbxGraphWall;
        private System.Windows.Forms.CheckBox cbxGraphSlab;
        private System.Windows.Forms.CheckBox cbxGraphWallHole;
        private System.Windows.Forms.CheckBox cbxGraphSecondBeam;
        private System.Windows.Forms.CheckBox cbxGraphBeam;
        private System.Windows.Forms.CheckBox cbxGraphCol;
        private System.Windows.Forms.DataGridView dgvLayerInfo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLayerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLayerZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLayerHeight;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_DbGrid;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全清ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 单数选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 双数选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 范围选ToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label LabProcessInfo;
        private System.Windows.Forms.ProgressBar ProgressBarInfo;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
    }
}
