/*
 * Layout helpers for the tunnel export form. Place names, positions and sizes a control and adds
 * it to a parent, and MenuItem builds a context-menu item wired to its click handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormWriteRENVEVELTunnel
    {
        //控件的名称、位置、大小和文字, 并放入父控件
        private static T Place<T>(T c, Control parent, string sName, int x, int y, int w, int h, string sText = null) where T : Control
        {
            c.Name = sName;
            c.Location = new Point(x, y);
            c.Size = new Size(w, h);
            // A null text leaves the control's existing text unchanged.
            if (sText != null) c.Text = sText;
            // A null parent creates the control without adding it anywhere.
            if (parent != null) parent.Controls.Add(c);
            return c;
        }

        private static ToolStripMenuItem MenuItem(ref ToolStripMenuItem item, string sText, EventHandler onClick)
        {
            // The item is stored through ref into the form field and also returned, so it can go
            // straight into an item array.
            item = new ToolStripMenuItem { Name = sText + "ToolStripMenuItem", Size = new Size(112, 22), Text = sText };
            item.Click += onClick;
            return item;
        }

        //导出设置、隧道参数、截面匹配三页, 下方转换和退出
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            Place(this.tabControl1 = new TabControl(), this, "tabControl1", 12, 12, 609, 521);
            Place(this.导出设置 = new TabPage(), this.tabControl1, "导出设置", 4, 22, 601, 495, "导出选项").Padding = new Padding(3);
            Place(this.tabParameters = new TabPage(), this.tabControl1, "tabParameters", 4, 22, 601, 495, "隧道参数").Padding = new Padding(3);
            Place(this.截面匹配 = new TabPage(), this.tabControl1, "截面匹配", 4, 22, 601, 495, "截面匹配").Padding = new Padding(3);

            //导出设置
            Place(this.groupBox1 = new GroupBox(), this.导出设置, "groupBox1", 21, 15, 562, 64, "导出工程路径");
            Place(this.label1 = new Label(), this.groupBox1, "label1", 25, 27, 65, 12, "导出路径：").AutoSize = true;
            Place(this.tbxPrjFileName = new TextBox(), this.groupBox1, "tbxPrjFileName", 99, 23, 374, 21);
            Place(this.BtnBrowse = new Button(), this.groupBox1, "BtnBrowse", 486, 23, 66, 23, "浏览(&B)").Click += this.BtnBrowse_Click;
            Place(this.导出构件 = new GroupBox(), this.导出设置, "导出构件", 21, 89, 115, 331, "导出构件");
            CheckBox[] cbxs = { this.cbxGraphAxis = new CheckBox(), this.cbxGraphCol = new CheckBox(), this.cbxGraphBeam = new CheckBox(),
                                this.cbxGraphWall = new CheckBox(), this.cbxGraphWallHole = new CheckBox(), this.cbxGraphSlab = new CheckBox() };
            string[] szCbxNames = { "cbxGraphAxis", "cbxGraphCol", "cbxGraphBeam", "cbxGraphWall", "cbxGraphWallHole", "cbxGraphSlab" };
            string[] szCbxTexts = { "轴网", "柱", "梁", "墙", "墙洞", "楼板" };
            for (int i = 0; i < cbxs.Length; i++)
                Place(cbxs[i], this.导出构件, szCbxNames[i], 18, 29 + 40 * i, 48, 16, szCbxTexts[i]).AutoSize = true;
            Place(this.groupBox3 = new GroupBox(), this.导出设置, "groupBox3", 144, 89, 439, 331, "楼层信息");
            Place(this.dgvLayerInfo = new DataGridView(), this.groupBox3, "dgvLayerInfo", 16, 29, 413, 261);
            Place(this.label5 = new Label(), this.groupBox3, "label5", 14, 304, 395, 24, "提示:右键菜单可快速选择楼层。如果要删掉不想生成的楼层，请选择相应\r\n楼层右键删除。").AutoSize = true;
            this.楼层选择 = new DataGridViewCheckBoxColumn { Name = "楼层选择", HeaderText = "楼层选择", ToolTipText = "生成该标高至往下一标高间的构件", Width = 60 };
            this.楼层名称 = new DataGridViewTextBoxColumn { Name = "楼层名称", HeaderText = "楼层名称", ReadOnly = true, Width = 80 };
            this.标准层号 = new DataGridViewTextBoxColumn { Name = "标准层号", HeaderText = "标准层号", ReadOnly = true, Width = 80 };
            this.层高 = new DataGridViewTextBoxColumn { Name = "层高", HeaderText = "楼层层高(mm)", Width = 70 };
            this.层底标高 = new DataGridViewTextBoxColumn { Name = "层底标高", HeaderText = "楼层底标高(m)", ReadOnly = true, Width = 70 };
            this.层底标高.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvLayerInfo.AllowUserToAddRows = this.dgvLayerInfo.AllowUserToDeleteRows = false;
            this.dgvLayerInfo.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dgvLayerInfo.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvLayerInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLayerInfo.Columns.AddRange(new DataGridViewColumn[] { this.楼层选择, this.楼层名称, this.标准层号, this.层高, this.层底标高 });
            this.dgvLayerInfo.RowHeadersWidth = 30;
            this.dgvLayerInfo.CellMouseDown += this.dgvLayerInfo_CellMouseDown;
            Place(this.LabProcessInfo = new Label(), this.导出设置, "LabProcessInfo", 20, 428, 53, 12, "进度信息").AutoSize = true;
            Place(this.ProgressBarInfo = new ProgressBar(), this.导出设置, "ProgressBarInfo", 28, 447, 545, 23);
            this.contextMenuStrip_DbGrid = new ContextMenuStrip(this.components) { Name = "contextMenuStrip_DbGrid", Size = new Size(113, 136) };
            this.contextMenuStrip_DbGrid.Items.AddRange(new ToolStripItem[] {
                MenuItem(ref this.全选ToolStripMenuItem, "全选", this.全选ToolStripMenuItem_Click), MenuItem(ref this.全清ToolStripMenuItem, "全清", this.全清ToolStripMenuItem_Click),
                MenuItem(ref this.单数选ToolStripMenuItem, "单数选", this.单数选ToolStripMenuItem_Click), MenuItem(ref this.双数选ToolStripMenuItem, "双数选", this.双数选ToolStripMenuItem_Click),
                MenuItem(ref this.范围选ToolStripMenuItem, "范围选", this.范围选ToolStripMenuItem_Click), MenuItem(ref this.删除ToolStripMenuItem, "删除", this.删除ToolStripMenuItem_Click) });

            //隧道参数: 每行一个说明和输入框, 输入框名与校验处理按名称对应
            Place(this.groupBox9 = new GroupBox(), this.tabParameters, "groupBox9", 16, 16, 280, 364, "地震与材料");
            Place(this.groupBox10 = new GroupBox(), this.tabParameters, "groupBox10", 305, 16, 280, 196, "荷载(kN/m2)");
            Place(this.groupBox11 = new GroupBox(), this.tabParameters, "groupBox11", 305, 218, 280, 244, "土层与地基");
            Label[] labs = { this.label2 = new Label(), this.label3 = new Label(), this.label4 = new Label(), this.label6 = new Label(), this.label7 = new Label(),
                             this.label8 = new Label(), this.label9 = new Label(), this.label10 = new Label(), this.label11 = new Label(), this.label12 = new Label(),
                             this.label13 = new Label(), this.label14 = new Label(), this.label15 = new Label(), this.label16 = new Label(), this.label17 = new Label(),
                             this.label18 = new Label(), this.label19 = new Label(), this.label20 = new Label(), this.label21 = new Label(), this.label22 = new Label(),
                             this.label23 = new Label(), this.label24 = new Label(), this.label25 = new Label(), this.label26 = new Label(), this.label27 = new Label(),
                             this.label28 = new Label(), this.label29 = new Label(), this.label30 = new Label(), this.label31 = new Label(), this.label32 = new Label() };
            CancelEventHandler onGrade = this.tbNf_Validating, onStrength = this.tbFIb_Validating, onPositive = this.tbfMuy_Validating,
                onLoad = this.tbLiveLoadOnTunnelBottom_Validating, onList = this.tbEarthThick_Validating, onLevel = this.tbSoilLevel_Validating;
            var rows = new (TextBox tb, string sName, string sCaption, GroupBox grp, CancelEventHandler onCheck)[] {
                (this.tbNaf = new TextBox(), "tbNaf", "地震设防烈度", this.groupBox9, this.tbNaf_Validating),
                (this.tbKd = new TextBox(), "tbKd", "场地类别", this.groupBox9, this.tbKd_Validating),
                (this.tbNer = new TextBox(), "tbNer", "设计地震分组", this.groupBox9, this.tbNer_Validating),
                (this.tbNf = new TextBox(), "tbNf", "框架抗震等级", this.groupBox9, onGrade),
                (this.tbNw = new TextBox(), "tbNw", "剪力墙抗震等级", this.groupBox9, onGrade),
                (this.tbMear = new TextBox(), "tbMear", "地震力计算", this.groupBox9, this.tbMear_Validating),
                (this.tbFIb = new TextBox(), "tbFIb", "梁主筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFJb = new TextBox(), "tbFJb", "梁箍筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFIc = new TextBox(), "tbFIc", "柱主筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFJc = new TextBox(), "tbFJc", "柱箍筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFIw = new TextBox(), "tbFIw", "墙主筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFJwh = new TextBox(), "tbFJwh", "墙水平分布筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFJw = new TextBox(), "tbFJw", "墙竖向分布筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbfSlabSteel = new TextBox(), "tbfSlabSteel", "板钢筋强度(N/mm2)", this.groupBox9, onStrength),
                (this.tbFloorLoad = new TextBox(), "tbFloorLoad", "楼面活载", this.groupBox10, onPositive),
                (this.tbLiveLoadOnTunnelTop = new TextBox(), "tbLiveLoadOnTunnelTop", "顶板活载", this.groupBox10, onLoad),
                (this.tbLiveLoadOnTunnelBottom = new TextBox(), "tbLiveLoadOnTunnelBottom", "底板活载", this.groupBox10, onLoad),
                (this.tbInnerWallLiveLoad = new TextBox(), "tbInnerWallLiveLoad", "内墙活载", this.groupBox10, onLoad),
                (this.tbOutWallFloorLoad = new TextBox(), "tbOutWallFloorLoad", "外墙侧地面活载", this.groupBox10, onLoad),
                (this.tbSlabGuardLoad = new TextBox(), "tbSlabGuardLoad", "顶板人防荷载", this.groupBox10, onLoad),
                (this.tbWallGuardLoad = new TextBox(), "tbWallGuardLoad", "外墙人防荷载", this.groupBox10, onLoad),
                (this.tbEarthHeight = new TextBox(), "tbEarthHeight", "室外地面标高(m)", this.groupBox11, onLevel),
                (this.tbWaterHeight = new TextBox(), "tbWaterHeight", "地下水位标高(m)", this.groupBox11, onLevel),
                (this.tbEarthThick = new TextBox(), "tbEarthThick", "各土层厚度(mm)", this.groupBox11, onList),
                (this.tbEs = new TextBox(), "tbEs", "各土层压缩模量(MPa)", this.groupBox11, onList),
                (this.tbEarthSelfWeight = new TextBox(), "tbEarthSelfWeight", "土重度(kN/m3)", this.groupBox11, this.tbEarthSelfWeight_Validating),
                (this.tbBaseMaxPress = new TextBox(), "tbBaseMaxPress", "地基承载力特征值(kPa)", this.groupBox11, onPositive),
                (this.tbfMux = new TextBox(), "tbfMux", "基床反力系数X(kN/m3)", this.groupBox11, onPositive),
                (this.tbfMuy = new TextBox(), "tbfMuy", "基床反力系数Y(kN/m3)", this.groupBox11, onPositive),
                (this.tbfMuz = new TextBox(), "tbfMuz", "基床反力系数Z(kN/m3)", this.groupBox11, onPositive) };
            for (int i = 0, nRow = 0; i < rows.Length; i++, nRow++)
            {
                if (i > 0 && rows[i].grp != rows[i - 1].grp) nRow = 0;
                Place(labs[i], rows[i].grp, "label" + (i < 3 ? i + 2 : i + 3), 10, 26 + 24 * nRow, 150, 12, rows[i].sCaption).AutoSize = true;
                Place(rows[i].tb, rows[i].grp, rows[i].sName, 165, 22 + 24 * nRow, 105, 21).Validating += rows[i].onCheck;
            }
            this.toolTip1.SetToolTip(this.tbMear, "0不算, 1水平, 2水平竖向");
            this.toolTip1.SetToolTip(this.tbKd, "-4, 0, 1, 2, 3, 4");
            this.toolTip1.SetToolTip(this.tbEarthThick, "自上而下各土层, 逗号分隔, 不超过15层");
            this.toolTip1.SetToolTip(this.tbEs, "自上而下各土层, 逗号分隔, 不超过15层");

            //截面匹配
            Place(this.groupBox2 = new GroupBox(), this.截面匹配, "groupBox2", 16, 16, 180, 468, "Revit族类型");
            Place(this.treeView1 = new TreeView(), this.groupBox2, "treeView1", 5, 20, 171, 448);
            this.treeView1.Nodes.AddRange(new TreeNode[] { new TreeNode("梁") { Name = "梁" }, new TreeNode("柱") { Name = "柱" } });
            this.treeView1.BeforeSelect += this.treeView1_BeforeSelect;
            this.treeView1.AfterSelect += this.treeView1_AfterSelect;
            Place(this.groupBox4 = new GroupBox(), this.截面匹配, "groupBox4", 202, 16, 187, 291, "Revit族参数");
            Place(this.dataGridView3 = new DataGridView(), this.groupBox4, "dataGridView3", 9, 20, 173, 265);
            this.Column3 = new DataGridViewTextBoxColumn { Name = "Column3", HeaderText = "名称", Width = 87 };
            this.Column4 = new DataGridViewTextBoxColumn { Name = "Column4", HeaderText = "属性值", ReadOnly = true, Width = 80 };
            this.dataGridView3.Columns.AddRange(new DataGridViewColumn[] { this.Column3, this.Column4 });
            Place(this.groupBox5 = new GroupBox(), this.截面匹配, "groupBox5", 395, 16, 187, 291, "广厦构件定义参数");
            Place(this.dataGridView2 = new DataGridView(), this.groupBox5, "dataGridView2", 7, 20, 173, 265);
            this.Column1 = new DataGridViewTextBoxColumn { Name = "Column1", HeaderText = "名称", ReadOnly = true, SortMode = DataGridViewColumnSortMode.NotSortable, Width = 87 };
            //值列按名称Column2取可编辑下拉框(dataGridView2_EditingControlShowing)
            this.parameterValue = new DataGridViewComboBoxColumn { Name = "Column2", HeaderText = "属性值", Resizable = DataGridViewTriState.True, Width = 80 };
            this.dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn { Name = "dataGridViewComboBoxColumn1", HeaderText = "属性值", Resizable = DataGridViewTriState.True, Width = 80 };
            this.dataGridView2.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.parameterValue });
            this.dataGridView2.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dataGridView2.RowsAdded += this.dataGridView2_RowsAdded;
            this.dataGridView2.EditingControlShowing += this.dataGridView2_EditingControlShowing;
            foreach (DataGridView dgv in new[] { this.dataGridView2, this.dataGridView3 })
            {
                dgv.AllowUserToAddRows = dgv.AllowUserToDeleteRows = false;
                dgv.BackgroundColor = SystemColors.Window;
                dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                dgv.RowHeadersWidth = 4;
            }
            Place(this.sectComboBox = new ComboBox(), this.groupBox5, "sectComboBox", 122, 47, 48, 20);
            this.sectComboBox.Items.AddRange(new object[] { "未知", "矩形", "工字形", "圆形", "正多边形", "槽形", "十字形钢", "箱形", "圆管", "双槽", "十字工",
                "梯形", "钢管混凝土", "工形劲", "箱形劲", "十字劲", "圆形劲", "L形", "T形", "十字形砼" });
            this.sectComboBox.SelectedIndexChanged += this.sectComboBox_SelectedIndexChanged;
            Place(this.materialCombox = new ComboBox(), this.groupBox5, "materialCombox", 122, 73, 48, 20);
            this.materialCombox.Items.AddRange(new object[] { "混凝土", "钢" });
            foreach (ComboBox cbx in new[] { this.sectComboBox, this.materialCombox })
            {
                cbx.DropDownStyle = ComboBoxStyle.DropDownList;
                cbx.Visible = false;
            }
            Place(this.groupBox6 = new GroupBox(), this.截面匹配, "groupBox6", 202, 313, 187, 171, "Revit 族预览图");
            Place(this.pictureBox1 = new PictureBox(), this.groupBox6, "pictureBox1", 21, 20, 145, 145);
            Place(this.groupBox7 = new GroupBox(), this.截面匹配, "groupBox7", 394, 313, 188, 171, "广厦构件截面定义");
            Place(this.pictureBox2 = new PictureBox(), this.groupBox7, "pictureBox2", 20, 20, 145, 145).SizeMode = PictureBoxSizeMode.Zoom;

            Place(this.btn_OK = new Button(), this, "btn_OK", 202, 547, 75, 23, "转换").Click += this.btn_OK_Click;
            Place(this.btn_Cancel = new Button(), this, "btn_Cancel", 314, 547, 75, 23, "退出").Click += this.btn_Cancel_Click;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(633, 584);
            this.Name = "FormWriteRENVEVELTunnel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "生成广厦隧道模型";
            this.Load += this.FormWriteRENVEVEL_Load;
            this.ResumeLayout(false);
        }
    }
}
