namespace PrivoNia
{
    partial class FormLayerInform
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgViewLayerInform = new System.Windows.Forms.DataGridView();
            this.ColumnStructureNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnArchiName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBelowLayerArchiName = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnBelowLayerHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnJianHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnColWallConcreteClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBeamConcreteClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSlabConcreteClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSandClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBricklayingClass = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTowerNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStandardLayerNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRevitLevel = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnTotalLayerNum = new System.Windows.Forms.Button();
            this.btnInsertLayer = new System.Windows.Forms.Button();
            this.btnDelLayer = new System.Windows.Forms.Button();
            this.btnRenameArchiName = new System.Windows.Forms.Button();
            this.btnCheck = new System.Windows.Forms.Button();
            this.contextMenuStripCell = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemModify = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemModifyInc = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemModifyOdd = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemModifyEven = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemModifyJianName = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripRow = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemCutRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopyRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPasteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemInsertRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPasteOddRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPasteEvenRow = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbxJianHeight = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgViewLayerInform)).BeginInit();
            this.contextMenuStripCell.SuspendLayout();
            this.contextMenuStripRow.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgViewLayerInform
            // 
            this.dgViewLayerInform.AllowUserToAddRows = false;
            this.dgViewLayerInform.AllowUserToDeleteRows = false;
            this.dgViewLayerInform.AllowUserToResizeColumns = false;
            this.dgViewLayerInform.AllowUserToResizeRows = false;
            this.dgViewLayerInform.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewLayerInform.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgViewLayerInform.ColumnHeadersHeight = 46;
            this.dgViewLayerInform.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgViewLayerInform.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnStructureNo,
            this.ColumnArchiName,
            this.ColumnBelowLayerArchiName,
            this.ColumnBelowLayerHeight,
            this.ColumnJianHeight,
            this.ColumnColWallConcreteClass,
            this.ColumnBeamConcreteClass,
            this.ColumnSlabConcreteClass,
            this.ColumnSandClass,
            this.ColumnBricklayingClass,
            this.ColumnTowerNo,
            this.ColumnStandardLayerNo,
            this.ColumnRevitLevel});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgViewLayerInform.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgViewLayerInform.Location = new System.Drawing.Point(0, 0);
            this.dgViewLayerInform.Name = "dgViewLayerInform";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgViewLayerInform.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgViewLayerInform.RowHeadersWidth = 40;
            this.dgViewLayerInform.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgViewLayerInform.RowTemplate.Height = 23;
            this.dgViewLayerInform.Size = new System.Drawing.Size(925, 365);
            this.dgViewLayerInform.TabIndex = 6;
            this.dgViewLayerInform.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewLayerInform_CellEndEdit);
            this.dgViewLayerInform.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewLayerInform_CellEnter);
            this.dgViewLayerInform.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgViewLayerInform_CellValueChanged);
            this.dgViewLayerInform.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgViewLayerInform_DataError);
            this.dgViewLayerInform.SelectionChanged += new System.EventHandler(this.dgViewLayerInform_SelectionChanged);
            this.dgViewLayerInform.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgViewLayerInform_KeyDown);
            this.dgViewLayerInform.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgViewLayerInform_MouseUp);
            // 
            // ColumnStructureNo
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColumnStructureNo.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnStructureNo.HeaderText = "结构层号";
            this.ColumnStructureNo.Name = "ColumnStructureNo";
            this.ColumnStructureNo.ReadOnly = true;
            this.ColumnStructureNo.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnStructureNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnStructureNo.Width = 40;
            // 
            // ColumnArchiName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnArchiName.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnArchiName.HeaderText = "建筑层名";
            this.ColumnArchiName.Name = "ColumnArchiName";
            this.ColumnArchiName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnArchiName.Width = 105;
            // 
            // ColumnBelowLayerArchiName
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnBelowLayerArchiName.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnBelowLayerArchiName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.ColumnBelowLayerArchiName.DisplayStyleForCurrentCellOnly = true;
            this.ColumnBelowLayerArchiName.DropDownWidth = 100;
            this.ColumnBelowLayerArchiName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnBelowLayerArchiName.HeaderText = "下层建筑层名";
            this.ColumnBelowLayerArchiName.Name = "ColumnBelowLayerArchiName";
            this.ColumnBelowLayerArchiName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnBelowLayerArchiName.Width = 105;
            // 
            // ColumnBelowLayerHeight
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnBelowLayerHeight.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnBelowLayerHeight.HeaderText = "相对下层层顶高度(m)";
            this.ColumnBelowLayerHeight.Name = "ColumnBelowLayerHeight";
            this.ColumnBelowLayerHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnBelowLayerHeight.Width = 60;
            // 
            // ColumnJianHeight
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.ForeColor = System.Drawing.Color.DarkGray;
            this.ColumnJianHeight.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnJianHeight.HeaderText = "建筑高度(m)";
            this.ColumnJianHeight.Name = "ColumnJianHeight";
            this.ColumnJianHeight.ReadOnly = true;
            this.ColumnJianHeight.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnJianHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnJianHeight.Width = 60;
            // 
            // ColumnColWallConcreteClass
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnColWallConcreteClass.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColumnColWallConcreteClass.HeaderText = "墙柱混凝土等级";
            this.ColumnColWallConcreteClass.Name = "ColumnColWallConcreteClass";
            this.ColumnColWallConcreteClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnColWallConcreteClass.Width = 60;
            // 
            // ColumnBeamConcreteClass
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnBeamConcreteClass.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColumnBeamConcreteClass.HeaderText = "梁混凝土等级";
            this.ColumnBeamConcreteClass.Name = "ColumnBeamConcreteClass";
            this.ColumnBeamConcreteClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnBeamConcreteClass.Width = 60;
            // 
            // ColumnSlabConcreteClass
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnSlabConcreteClass.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColumnSlabConcreteClass.HeaderText = "板混凝土等级";
            this.ColumnSlabConcreteClass.Name = "ColumnSlabConcreteClass";
            this.ColumnSlabConcreteClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnSlabConcreteClass.Width = 60;
            // 
            // ColumnSandClass
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnSandClass.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColumnSandClass.HeaderText = "砂浆强度等级";
            this.ColumnSandClass.Name = "ColumnSandClass";
            this.ColumnSandClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnSandClass.Width = 60;
            // 
            // ColumnBricklayingClass
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnBricklayingClass.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColumnBricklayingClass.HeaderText = "砌块强度等级";
            this.ColumnBricklayingClass.Name = "ColumnBricklayingClass";
            this.ColumnBricklayingClass.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnBricklayingClass.Width = 60;
            // 
            // ColumnTowerNo
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnTowerNo.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColumnTowerNo.HeaderText = "竖向塔块号";
            this.ColumnTowerNo.Name = "ColumnTowerNo";
            this.ColumnTowerNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnTowerNo.Width = 50;
            // 
            // ColumnStandardLayerNo
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnStandardLayerNo.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColumnStandardLayerNo.HeaderText = "标准层号";
            this.ColumnStandardLayerNo.Name = "ColumnStandardLayerNo";
            this.ColumnStandardLayerNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnStandardLayerNo.Width = 40;
            // 
            // ColumnRevitLevel
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnRevitLevel.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColumnRevitLevel.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.ColumnRevitLevel.DisplayStyleForCurrentCellOnly = true;
            this.ColumnRevitLevel.DropDownWidth = 100;
            this.ColumnRevitLevel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ColumnRevitLevel.HeaderText = "对应的Revit中原有的标高";
            this.ColumnRevitLevel.Name = "ColumnRevitLevel";
            this.ColumnRevitLevel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnRevitLevel.Width = 105;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(538, 482);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(312, 482);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnTotalLayerNum
            // 
            this.btnTotalLayerNum.Location = new System.Drawing.Point(6, 371);
            this.btnTotalLayerNum.Name = "btnTotalLayerNum";
            this.btnTotalLayerNum.Size = new System.Drawing.Size(121, 23);
            this.btnTotalLayerNum.TabIndex = 2;
            this.btnTotalLayerNum.Text = "输入建筑总层数(&Z)";
            this.btnTotalLayerNum.UseVisualStyleBackColor = true;
            this.btnTotalLayerNum.Click += new System.EventHandler(this.btnTotalLayerNum_Click);
            // 
            // btnInsertLayer
            // 
            this.btnInsertLayer.Location = new System.Drawing.Point(129, 371);
            this.btnInsertLayer.Name = "btnInsertLayer";
            this.btnInsertLayer.Size = new System.Drawing.Size(99, 23);
            this.btnInsertLayer.TabIndex = 3;
            this.btnInsertLayer.Text = "插入建筑层(&A)";
            this.btnInsertLayer.UseVisualStyleBackColor = true;
            this.btnInsertLayer.Click += new System.EventHandler(this.btnInsertLayer_Click);
            // 
            // btnDelLayer
            // 
            this.btnDelLayer.Location = new System.Drawing.Point(230, 371);
            this.btnDelLayer.Name = "btnDelLayer";
            this.btnDelLayer.Size = new System.Drawing.Size(97, 23);
            this.btnDelLayer.TabIndex = 4;
            this.btnDelLayer.Text = "删除建筑层(&D)";
            this.btnDelLayer.UseVisualStyleBackColor = true;
            this.btnDelLayer.Click += new System.EventHandler(this.btnDelLayer_Click);
            // 
            // btnRenameArchiName
            // 
            this.btnRenameArchiName.Location = new System.Drawing.Point(329, 371);
            this.btnRenameArchiName.Name = "btnRenameArchiName";
            this.btnRenameArchiName.Size = new System.Drawing.Size(133, 23);
            this.btnRenameArchiName.TabIndex = 5;
            this.btnRenameArchiName.Text = "批量命名建筑层名(&R)";
            this.btnRenameArchiName.UseVisualStyleBackColor = true;
            this.btnRenameArchiName.Click += new System.EventHandler(this.btnRenameArchiName_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(463, 371);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(113, 23);
            this.btnCheck.TabIndex = 7;
            this.btnCheck.Text = "检查表格错误(C)";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // contextMenuStripCell
            // 
            this.contextMenuStripCell.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCut,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste,
            this.ToolStripMenuItemDelete,
            this.ToolStripMenuItemModify,
            this.ToolStripMenuItemModifyInc,
            this.ToolStripMenuItemModifyOdd,
            this.ToolStripMenuItemModifyEven,
            this.ToolStripMenuItemModifyJianName});
            this.contextMenuStripCell.Name = "contextMenuStripCell";
            this.contextMenuStripCell.Size = new System.Drawing.Size(173, 202);
            // 
            // ToolStripMenuItemCut
            // 
            this.ToolStripMenuItemCut.Name = "ToolStripMenuItemCut";
            this.ToolStripMenuItemCut.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemCut.Text = "剪切 (&T)";
            this.ToolStripMenuItemCut.Click += new System.EventHandler(this.ToolStripMenuItemCut_Click);
            // 
            // ToolStripMenuItemCopy
            // 
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemCopy.Text = "复制 (&C)";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste
            // 
            this.ToolStripMenuItemPaste.Name = "ToolStripMenuItemPaste";
            this.ToolStripMenuItemPaste.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemPaste.Text = "粘贴 (&P)";
            this.ToolStripMenuItemPaste.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemDelete.Text = "删除 (&D)";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.ToolStripMenuItemDelete_Click);
            // 
            // ToolStripMenuItemModify
            // 
            this.ToolStripMenuItemModify.Name = "ToolStripMenuItemModify";
            this.ToolStripMenuItemModify.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemModify.Text = "修改数据...";
            this.ToolStripMenuItemModify.Click += new System.EventHandler(this.ToolStripMenuItemModify_Click);
            // 
            // ToolStripMenuItemModifyInc
            // 
            this.ToolStripMenuItemModifyInc.Name = "ToolStripMenuItemModifyInc";
            this.ToolStripMenuItemModifyInc.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemModifyInc.Text = "递增修改...";
            this.ToolStripMenuItemModifyInc.Click += new System.EventHandler(this.ToolStripMenuItemModifyInc_Click);
            // 
            // ToolStripMenuItemModifyOdd
            // 
            this.ToolStripMenuItemModifyOdd.Name = "ToolStripMenuItemModifyOdd";
            this.ToolStripMenuItemModifyOdd.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemModifyOdd.Text = "奇行修改...";
            this.ToolStripMenuItemModifyOdd.Click += new System.EventHandler(this.ToolStripMenuItemModifyOdd_Click);
            // 
            // ToolStripMenuItemModifyEven
            // 
            this.ToolStripMenuItemModifyEven.Name = "ToolStripMenuItemModifyEven";
            this.ToolStripMenuItemModifyEven.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemModifyEven.Text = "偶行修改...";
            this.ToolStripMenuItemModifyEven.Click += new System.EventHandler(this.ToolStripMenuItemModifyEven_Click);
            // 
            // ToolStripMenuItemModifyJianName
            // 
            this.ToolStripMenuItemModifyJianName.Name = "ToolStripMenuItemModifyJianName";
            this.ToolStripMenuItemModifyJianName.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenuItemModifyJianName.Text = "递增修改建筑层名";
            this.ToolStripMenuItemModifyJianName.Click += new System.EventHandler(this.ToolStripMenuItemModifyJianName_Click);
            // 
            // contextMenuStripRow
            // 
            this.contextMenuStripRow.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCutRow,
            this.ToolStripMenuItemCopyRow,
            this.ToolStripMenuItemPasteRow,
            this.ToolStripMenuItemInsertRow,
            this.ToolStripMenuItemDeleteRow,
            this.ToolStripMenuItemPasteOddRow,
            this.ToolStripMenuItemPasteEvenRow});
            this.contextMenuStripRow.Name = "contextMenuStripRow";
            this.contextMenuStripRow.Size = new System.Drawing.Size(233, 158);
            // 
            // ToolStripMenuItemCutRow
            // 
            this.ToolStripMenuItemCutRow.Name = "ToolStripMenuItemCutRow";
            this.ToolStripMenuItemCutRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemCutRow.Text = "剪切行 (&T)";
            this.ToolStripMenuItemCutRow.Click += new System.EventHandler(this.ToolStripMenuItemCutRow_Click);
            // 
            // ToolStripMenuItemCopyRow
            // 
            this.ToolStripMenuItemCopyRow.Name = "ToolStripMenuItemCopyRow";
            this.ToolStripMenuItemCopyRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemCopyRow.Text = "复制行 (&C)";
            this.ToolStripMenuItemCopyRow.Click += new System.EventHandler(this.ToolStripMenuItemCopyRow_Click);
            // 
            // ToolStripMenuItemPasteRow
            // 
            this.ToolStripMenuItemPasteRow.Name = "ToolStripMenuItemPasteRow";
            this.ToolStripMenuItemPasteRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemPasteRow.Text = "粘贴行 (&P)";
            this.ToolStripMenuItemPasteRow.Click += new System.EventHandler(this.ToolStripMenuItemPasteRow_Click);
            // 
            // ToolStripMenuItemInsertRow
            // 
            this.ToolStripMenuItemInsertRow.Name = "ToolStripMenuItemInsertRow";
            this.ToolStripMenuItemInsertRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemInsertRow.Text = "插入行 (&I)";
            this.ToolStripMenuItemInsertRow.Click += new System.EventHandler(this.ToolStripMenuItemInsertRow_Click);
            // 
            // ToolStripMenuItemDeleteRow
            // 
            this.ToolStripMenuItemDeleteRow.Name = "ToolStripMenuItemDeleteRow";
            this.ToolStripMenuItemDeleteRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemDeleteRow.Text = "删除行 (&D)";
            this.ToolStripMenuItemDeleteRow.Click += new System.EventHandler(this.ToolStripMenuItemDeleteRow_Click);
            // 
            // ToolStripMenuItemPasteOddRow
            // 
            this.ToolStripMenuItemPasteOddRow.Name = "ToolStripMenuItemPasteOddRow";
            this.ToolStripMenuItemPasteOddRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemPasteOddRow.Text = "将复制的行内容粘贴到奇数行";
            this.ToolStripMenuItemPasteOddRow.Click += new System.EventHandler(this.ToolStripMenuItemPasteOddRow_Click);
            // 
            // ToolStripMenuItemPasteEvenRow
            // 
            this.ToolStripMenuItemPasteEvenRow.Name = "ToolStripMenuItemPasteEvenRow";
            this.ToolStripMenuItemPasteEvenRow.Size = new System.Drawing.Size(232, 22);
            this.ToolStripMenuItemPasteEvenRow.Text = "将复制的行内容粘贴到偶数行";
            this.ToolStripMenuItemPasteEvenRow.Click += new System.EventHandler(this.ToolStripMenuItemPasteEvenRow_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 422);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "提示：";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 440);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(850, 39);
            this.label2.TabIndex = 9;
            this.label2.Text = "    右键菜单有更多编辑方法：鼠标点击行头弹出行编辑菜单，鼠标点击表格弹出表格编辑菜单；支持快捷键Ctrl+C(复制),Ctrl+V(粘贴),Ctrl+X(剪切),Ctrl+D(删除)，同样，若鼠标在行头，是行编辑，若鼠标在表格，是表格编辑；若编辑最后一行，将自动增加新行。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 402);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "表中第0结构层建筑高度(m)";
            // 
            // tbxJianHeight
            // 
            this.tbxJianHeight.Location = new System.Drawing.Point(167, 399);
            this.tbxJianHeight.Name = "tbxJianHeight";
            this.tbxJianHeight.Size = new System.Drawing.Size(61, 21);
            this.tbxJianHeight.TabIndex = 11;
            this.tbxJianHeight.Text = "0";
            this.tbxJianHeight.TextChanged += new System.EventHandler(this.tbxJianHeight_TextChanged);
            // 
            // FormLayerInform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 512);
            this.Controls.Add(this.tbxJianHeight);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnRenameArchiName);
            this.Controls.Add(this.btnDelLayer);
            this.Controls.Add(this.btnInsertLayer);
            this.Controls.Add(this.btnTotalLayerNum);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.dgViewLayerInform);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLayerInform";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "各层信息";
            this.Load += new System.EventHandler(this.FormLayerInform_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgViewLayerInform)).EndInit();
            this.contextMenuStripCell.ResumeLayout(false);
            this.contextMenuStripRow.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgViewLayerInform;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnTotalLayerNum;
        private System.Windows.Forms.Button btnInsertLayer;
        private System.Windows.Forms.Button btnDelLayer;
        private System.Windows.Forms.Button btnRenameArchiName;
        private System.Windows.Forms.Button btnCheck;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCell;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemModify;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemModifyInc;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemModifyOdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemModifyEven;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCutRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopyRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPasteRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemInsertRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDeleteRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPasteOddRow;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPasteEvenRow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStructureNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnArchiName;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnBelowLayerArchiName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBelowLayerHeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnJianHeight;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnColWallConcreteClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBeamConcreteClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSlabConcreteClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSandClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBricklayingClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTowerNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStandardLayerNo;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnRevitLevel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbxJianHeight;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemModifyJianName;
    }
}
