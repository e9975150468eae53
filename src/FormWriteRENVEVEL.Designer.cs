namespace PrivoNia
{
    partial class FormWriteRENVEVEL
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("梁");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("柱");
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.导出设置 = new System.Windows.Forms.TabPage();
            this.ProgressBarInfo = new System.Windows.Forms.ProgressBar();
            this.LabProcessInfo = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dgvLayerInfo = new System.Windows.Forms.DataGridView();
            this.楼层选择 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.楼层名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.标准层号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.层高 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.层底标高 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.导出构件 = new System.Windows.Forms.GroupBox();
            this.cbxGraphSlab = new System.Windows.Forms.CheckBox();
            this.cbxGraphWallHole = new System.Windows.Forms.CheckBox();
            this.cbxGraphWall = new System.Windows.Forms.CheckBox();
            this.cbxGraphBeam = new System.Windows.Forms.CheckBox();
            this.cbxGraphCol = new System.Windows.Forms.CheckBox();
            this.cbxGraphAxis = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxPrjFileName = new System.Windows.Forms.TextBox();
            this.截面匹配 = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.materialCombox = new System.Windows.Forms.ComboBox();
            this.sectComboBox = new System.Windows.Forms.ComboBox();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewComboEditBoxColumn();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.contextMenuStrip_DbGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.全选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全清ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.单数选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.双数选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.范围选ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewComboEditBoxColumn1 = new DataGridViewComboEditBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tabControl1.SuspendLayout();
            this.导出设置.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLayerInfo)).BeginInit();
            this.导出构件.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.截面匹配.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.contextMenuStrip_DbGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.导出设置);
            this.tabControl1.Controls.Add(this.截面匹配);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(609, 521);
            this.tabControl1.TabIndex = 0;
            // 
            // 导出设置
            // 
            this.导出设置.Controls.Add(this.ProgressBarInfo);
            this.导出设置.Controls.Add(this.LabProcessInfo);
            this.导出设置.Controls.Add(this.groupBox3);
            this.导出设置.Controls.Add(this.导出构件);
            this.导出设置.Controls.Add(this.groupBox1);
            this.导出设置.Location = new System.Drawing.Point(4, 22);
            this.导出设置.Name = "导出设置";
            this.导出设置.Padding = new System.Windows.Forms.Padding(3);
            this.导出设置.Size = new System.Drawing.Size(601, 495);
            this.导出设置.TabIndex = 0;
            this.导出设置.Text = "导出选项";
            this.导出设置.UseVisualStyleBackColor = true;
            // 
            // ProgressBarInfo
            // 
            this.ProgressBarInfo.Location = new System.Drawing.Point(28, 447);
            this.ProgressBarInfo.Name = "ProgressBarInfo";
            this.ProgressBarInfo.Size = new System.Drawing.Size(545, 23);
            this.ProgressBarInfo.TabIndex = 15;
            // 
            // LabProcessInfo
            // 
            this.LabProcessInfo.AutoSize = true;
            this.LabProcessInfo.Location = new System.Drawing.Point(20, 428);
            this.LabProcessInfo.Name = "LabProcessInfo";
            this.LabProcessInfo.Size = new System.Drawing.Size(53, 12);
            this.LabProcessInfo.TabIndex = 14;
            this.LabProcessInfo.Text = "进度信息";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.dgvLayerInfo);
            this.groupBox3.Location = new System.Drawing.Point(144, 89);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(439, 331);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "楼层信息";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 304);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(395, 24);
            this.label5.TabIndex = 2;
            this.label5.Text = "提示:右键菜单可快速选择楼层。如果要删掉不想生成的楼层，请选择相应\r\n楼层右键删除。";
            // 
            // dgvLayerInfo
            // 
            this.dgvLayerInfo.AllowUserToAddRows = false;
            this.dgvLayerInfo.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvLayerInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvLayerInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLayerInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.楼层选择,
            this.楼层名称,
            this.标准层号,
            this.层高,
            this.层底标高});
            this.dgvLayerInfo.Location = new System.Drawing.Point(16, 29);
            this.dgvLayerInfo.Name = "dgvLayerInfo";
            this.dgvLayerInfo.RowHeadersWidth = 30;
            this.dgvLayerInfo.RowTemplate.Height = 23;
            this.dgvLayerInfo.Size = new System.Drawing.Size(413, 261);
            this.dgvLayerInfo.TabIndex = 0;
            this.dgvLayerInfo.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvLayerInfo_CellMouseDown);
            // 
            // 楼层选择
            // 
            this.楼层选择.HeaderText = "楼层选择";
            this.楼层选择.Name = "楼层选择";
            this.楼层选择.ToolTipText = "生成该标高至往下一标高间的构件";
            this.楼层选择.Width = 60;
            // 
            // 楼层名称
            // 
            this.楼层名称.HeaderText = "楼层名称";
            this.楼层名称.Name = "楼层名称";
            this.楼层名称.ReadOnly = true;
            this.楼层名称.Width = 80;
            // 
            // 标准层号
            // 
            this.标准层号.HeaderText = "标准层号";
            this.标准层号.Name = "标准层号";
            this.标准层号.ReadOnly = true;
            this.标准层号.Width = 80;
            // 
            // 层高
            // 
            this.层高.HeaderText = "楼层层高(mm)";
            this.层高.Name = "层高";
            this.层高.Width = 70;
            // 
            // 层底标高
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.层底标高.DefaultCellStyle = dataGridViewCellStyle2;
            this.层底标高.HeaderText = "楼层底标高(m)";
            this.层底标高.Name = "层底标高";
            this.层底标高.ReadOnly = true;
            this.层底标高.Width = 70;
            // 
            // 导出构件
            // 
            this.导出构件.Controls.Add(this.cbxGraphSlab);
            this.导出构件.Controls.Add(this.cbxGraphWallHole);
            this.导出构件.Controls.Add(this.cbxGraphWall);
            this.导出构件.Controls.Add(this.cbxGraphBeam);
            this.导出构件.Controls.Add(this.cbxGraphCol);
            this.导出构件.Controls.Add(this.cbxGraphAxis);
            this.导出构件.Location = new System.Drawing.Point(21, 89);
            this.导出构件.Name = "导出构件";
            this.导出构件.Size = new System.Drawing.Size(115, 331);
            this.导出构件.TabIndex = 2;
            this.导出构件.TabStop = false;
            this.导出构件.Text = "导出构件";
            // 
            // cbxGraphSlab
            // 
            this.cbxGraphSlab.AutoSize = true;
            this.cbxGraphSlab.Location = new System.Drawing.Point(18, 229);
            this.cbxGraphSlab.Name = "cbxGraphSlab";
            this.cbxGraphSlab.Size = new System.Drawing.Size(48, 16);
            this.cbxGraphSlab.TabIndex = 0;
            this.cbxGraphSlab.Text = "楼板";
            this.cbxGraphSlab.UseVisualStyleBackColor = true;
            // 
            // cbxGraphWallHole
            // 
            this.cbxGraphWallHole.AutoSize = true;
            this.cbxGraphWallHole.Location = new System.Drawing.Point(18, 189);
            this.cbxGraphWallHole.Name = "cbxGraphWallHole";
            this.cbxGraphWallHole.Size = new System.Drawing.Size(48, 16);
            this.cbxGraphWallHole.TabIndex = 0;
            this.cbxGraphWallHole.Text = "墙洞";
            this.cbxGraphWallHole.UseVisualStyleBackColor = true;
            // 
            // cbxGraphWall
            // 
            this.cbxGraphWall.AutoSize = true;
            this.cbxGraphWall.Location = new System.Drawing.Point(18, 149);
            this.cbxGraphWall.Name = "cbxGraphWall";
            this.cbxGraphWall.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphWall.TabIndex = 0;
            this.cbxGraphWall.Text = "墙";
            this.cbxGraphWall.UseVisualStyleBackColor = true;
            // 
            // cbxGraphBeam
            // 
            this.cbxGraphBeam.AutoSize = true;
            this.cbxGraphBeam.Location = new System.Drawing.Point(18, 109);
            this.cbxGraphBeam.Name = "cbxGraphBeam";
            this.cbxGraphBeam.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphBeam.TabIndex = 0;
            this.cbxGraphBeam.Text = "梁";
            this.cbxGraphBeam.UseVisualStyleBackColor = true;
            // 
            // cbxGraphCol
            // 
            this.cbxGraphCol.AutoSize = true;
            this.cbxGraphCol.Location = new System.Drawing.Point(18, 69);
            this.cbxGraphCol.Name = "cbxGraphCol";
            this.cbxGraphCol.Size = new System.Drawing.Size(36, 16);
            this.cbxGraphCol.TabIndex = 0;
            this.cbxGraphCol.Text = "柱";
            this.cbxGraphCol.UseVisualStyleBackColor = true;
            // 
            // cbxGraphAxis
            // 
            this.cbxGraphAxis.AutoSize = true;
            this.cbxGraphAxis.Location = new System.Drawing.Point(18, 29);
            this.cbxGraphAxis.Name = "cbxGraphAxis";
            this.cbxGraphAxis.Size = new System.Drawing.Size(48, 16);
            this.cbxGraphAxis.TabIndex = 0;
            this.cbxGraphAxis.Text = "轴网";
            this.cbxGraphAxis.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BtnBrowse);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbxPrjFileName);
            this.groupBox1.Location = new System.Drawing.Point(21, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(562, 64);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "导出工程路径";
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.Location = new System.Drawing.Point(486, 23);
            this.BtnBrowse.Name = "BtnBrowse";
            this.BtnBrowse.Size = new System.Drawing.Size(66, 23);
            this.BtnBrowse.TabIndex = 2;
            this.BtnBrowse.Text = "浏览(&B)";
            this.BtnBrowse.UseVisualStyleBackColor = true;
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "导出路径：";
            // 
            // tbxPrjFileName
            // 
            this.tbxPrjFileName.Location = new System.Drawing.Point(99, 23);
            this.tbxPrjFileName.Name = "tbxPrjFileName";
            this.tbxPrjFileName.Size = new System.Drawing.Size(374, 21);
            this.tbxPrjFileName.TabIndex = 0;
            // 
            // 截面匹配
            // 
            this.截面匹配.Controls.Add(this.groupBox7);
            this.截面匹配.Controls.Add(this.groupBox6);
            this.截面匹配.Controls.Add(this.groupBox5);
            this.截面匹配.Controls.Add(this.groupBox4);
            this.截面匹配.Controls.Add(this.groupBox2);
            this.截面匹配.Location = new System.Drawing.Point(4, 22);
            this.截面匹配.Name = "截面匹配";
            this.截面匹配.Padding = new System.Windows.Forms.Padding(3);
            this.截面匹配.Size = new System.Drawing.Size(601, 495);
            this.截面匹配.TabIndex = 1;
            this.截面匹配.Text = "截面匹配";
            this.截面匹配.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.pictureBox2);
            this.groupBox7.Location = new System.Drawing.Point(394, 313);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(188, 171);
            this.groupBox7.TabIndex = 0;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "广厦构件截面定义";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Location = new System.Drawing.Point(20, 20);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(145, 145);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.pictureBox1);
            this.groupBox6.Location = new System.Drawing.Point(202, 313);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(187, 171);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Revit 族预览图";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(21, 20);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(145, 145);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.materialCombox);
            this.groupBox5.Controls.Add(this.sectComboBox);
            this.groupBox5.Controls.Add(this.dataGridView2);
            this.groupBox5.Location = new System.Drawing.Point(395, 16);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(187, 291);
            this.groupBox5.TabIndex = 0;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "广厦构件定义参数";
            // 
            // materialCombox
            // 
            this.materialCombox.BackColor = System.Drawing.SystemColors.Window;
            this.materialCombox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.materialCombox.FormattingEnabled = true;
            this.materialCombox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.materialCombox.Items.AddRange(new object[] {
            "混凝土",
            "钢"});
            this.materialCombox.Location = new System.Drawing.Point(122, 73);
            this.materialCombox.Name = "materialCombox";
            this.materialCombox.Size = new System.Drawing.Size(48, 20);
            this.materialCombox.TabIndex = 1;
            this.materialCombox.Visible = false;
            // 
            // sectComboBox
            // 
            this.sectComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.sectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sectComboBox.FormattingEnabled = true;
            this.sectComboBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sectComboBox.Items.AddRange(new object[] {
            "未知",
            "矩形",
            "工字形",
            "圆形",
            "正多边形",
            "槽形",
            "十字形钢",
            "箱形",
            "圆管",
            "双槽",
            "十字工",
            "梯形",
            "钢管混凝土",
            "工形劲",
            "箱形劲",
            "十字劲",
            "圆形劲",
            "L形",
            "T形",
            "十字形砼"});
            this.sectComboBox.Location = new System.Drawing.Point(122, 47);
            this.sectComboBox.Name = "sectComboBox";
            this.sectComboBox.Size = new System.Drawing.Size(48, 20);
            this.sectComboBox.TabIndex = 1;
            this.sectComboBox.Visible = false;
            this.sectComboBox.SelectedIndexChanged += new System.EventHandler(this.sectComboBox_SelectedIndexChanged);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            this.dataGridView2.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridView2.Location = new System.Drawing.Point(7, 20);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersWidth = 4;
            this.dataGridView2.RowTemplate.Height = 23;
            this.dataGridView2.Size = new System.Drawing.Size(173, 265);
            this.dataGridView2.TabIndex = 0;
            this.dataGridView2.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView2_RowsAdded);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "名称";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 87;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "属性值";
            this.Column2.Name = "Column2";
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Column2.Width = 80;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dataGridView3);
            this.groupBox4.Location = new System.Drawing.Point(202, 16);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(187, 291);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Revit族参数";
            // 
            // dataGridView3
            // 
            this.dataGridView3.AllowUserToAddRows = false;
            this.dataGridView3.AllowUserToDeleteRows = false;
            this.dataGridView3.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column4});
            this.dataGridView3.Location = new System.Drawing.Point(9, 20);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.RowHeadersWidth = 4;
            this.dataGridView3.RowTemplate.Height = 23;
            this.dataGridView3.Size = new System.Drawing.Size(173, 265);
            this.dataGridView3.TabIndex = 0;
            // 
            // Column3
            // 
            this.Column3.HeaderText = "名称";
            this.Column3.Name = "Column3";
            this.Column3.Width = 87;
            // 
            // Column4
            // 
            this.Column4.HeaderText = "属性值";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 80;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.treeView1);
            this.groupBox2.Location = new System.Drawing.Point(16, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(180, 468);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Revit族类型";
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(5, 20);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "梁";
            treeNode1.Text = "梁";
            treeNode2.Name = "柱";
            treeNode2.Text = "柱";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.treeView1.Size = new System.Drawing.Size(171, 448);
            this.treeView1.TabIndex = 0;
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(314, 547);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 11;
            this.btn_Cancel.Text = "退出";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(202, 547);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 10;
            this.btn_OK.Text = "转换";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // contextMenuStrip_DbGrid
            // 
            this.contextMenuStrip_DbGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全选ToolStripMenuItem,
            this.全清ToolStripMenuItem,
            this.单数选ToolStripMenuItem,
            this.双数选ToolStripMenuItem,
            this.范围选ToolStripMenuItem,
            this.删除ToolStripMenuItem});
            this.contextMenuStrip_DbGrid.Name = "contextMenuStrip_DbGrid";
            this.contextMenuStrip_DbGrid.Size = new System.Drawing.Size(113, 136);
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
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(112, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // dataGridViewComboEditBoxColumn1
            // 
            this.dataGridViewComboEditBoxColumn1.HeaderText = "属性值";
            this.dataGridViewComboEditBoxColumn1.Name = "dataGridViewComboEditBoxColumn1";
            this.dataGridViewComboEditBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboEditBoxColumn1.Width = 80;
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.HeaderText = "属性值";
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewComboBoxColumn1.Width = 80;
            // 
            // FormWriteRENVEVEL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 584);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Name = "FormWriteRENVEVEL";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "生成广厦模型";
            this.Load += new System.EventHandler(this.FormWriteRENVEVEL_Load);
            this.tabControl1.ResumeLayout(false);
            this.导出设置.ResumeLayout(false);
            this.导出设置.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLayerInfo)).EndInit();
            this.导出构件.ResumeLayout(false);
            this.导出构件.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.截面匹配.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.contextMenuStrip_DbGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage 导出设置;
        private System.Windows.Forms.TabPage 截面匹配;
        private System.Windows.Forms.TextBox tbxPrjFileName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button BtnBrowse;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox 导出构件;
        private System.Windows.Forms.CheckBox cbxGraphWallHole;
        private System.Windows.Forms.CheckBox cbxGraphWall;
        private System.Windows.Forms.CheckBox cbxGraphBeam;
        private System.Windows.Forms.CheckBox cbxGraphCol;
        private System.Windows.Forms.CheckBox cbxGraphAxis;
        private System.Windows.Forms.CheckBox cbxGraphSlab;
        private System.Windows.Forms.DataGridView dgvLayerInfo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.ProgressBar ProgressBarInfo;
        private System.Windows.Forms.Label LabProcessInfo;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DataGridView dataGridView3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ComboBox sectComboBox;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private DataGridViewComboEditBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.ComboBox materialCombox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_DbGrid;
        private System.Windows.Forms.ToolStripMenuItem 全选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全清ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 单数选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 双数选ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 范围选ToolStripMenuItem;
        private DataGridViewComboEditBoxColumn dataGridViewComboEditBoxColumn1;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn 楼层选择;
        private System.Windows.Forms.DataGridViewTextBoxColumn 楼层名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn 标准层号;
        private System.Windows.Forms.DataGridViewTextBoxColumn 层高;
        private System.Windows.Forms.DataGridViewTextBoxColumn 层底标高;
    }
}
