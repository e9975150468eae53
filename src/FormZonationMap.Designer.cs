using System;
using System.Windows.Forms;
using PrivoNiaTools;

namespace PrivoNia
{
    partial class FormZonationMap
    {
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbSubdistrict;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbCounty;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbCity;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbProvince;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.TextBox tbxSearch;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox tbxQuakeLevel;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAcceleration;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPeriod;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnAfaMax;
        private System.Windows.Forms.TextBox tbxEigenPeriodAddValue;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cmbKd;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbNer;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbNaf;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox tbxQLevel3Scale;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbxQLevel1Scale;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbxBeta;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbBaseEigenPeriod;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cmbBaseAcc;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnSearch2;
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSearch2 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbSubdistrict = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbCounty = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbCity = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbProvince = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.tbxSearch = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tbxQLevel3Scale = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbxQLevel1Scale = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tbxBeta = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbBaseEigenPeriod = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbBaseAcc = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbxQuakeLevel = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.ColumnAcceleration = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnAfaMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbxEigenPeriodAddValue = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbKd = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbNer = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbNaf = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(397, 450);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(252, 450);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSearch2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbSubdistrict);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cmbCounty);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cmbCity);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.cmbProvince);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(12, 151);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(282, 288);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "行政区名称搜索";
            // 
            // btnSearch2
            // 
            this.btnSearch2.Location = new System.Drawing.Point(197, 129);
            this.btnSearch2.Name = "btnSearch2";
            this.btnSearch2.Size = new System.Drawing.Size(75, 23);
            this.btnSearch2.TabIndex = 8;
            this.btnSearch2.Text = "搜索(&S)";
            this.btnSearch2.UseVisualStyleBackColor = true;
            this.btnSearch2.Click += new System.EventHandler(this.btnSearch2_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(11, 189);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(243, 27);
            this.label6.TabIndex = 9;
            this.label6.Text = "提示：搜索结果将直接填入右方地震计算参数中。";
            // 
            // cmbSubdistrict
            // 
            this.cmbSubdistrict.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubdistrict.FormattingEnabled = true;
            this.cmbSubdistrict.Location = new System.Drawing.Point(99, 98);
            this.cmbSubdistrict.Name = "cmbSubdistrict";
            this.cmbSubdistrict.Size = new System.Drawing.Size(173, 20);
            this.cmbSubdistrict.TabIndex = 7;
            this.cmbSubdistrict.SelectedIndexChanged += new System.EventHandler(this.cmbSubdistrict_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(11, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "乡镇(街道)";
            // 
            // cmbCounty
            // 
            this.cmbCounty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCounty.FormattingEnabled = true;
            this.cmbCounty.Location = new System.Drawing.Point(99, 72);
            this.cmbCounty.Name = "cmbCounty";
            this.cmbCounty.Size = new System.Drawing.Size(173, 20);
            this.cmbCounty.TabIndex = 5;
            this.cmbCounty.SelectedIndexChanged += new System.EventHandler(this.cmbCounty_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "县(区)";
            // 
            // cmbCity
            // 
            this.cmbCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCity.FormattingEnabled = true;
            this.cmbCity.Location = new System.Drawing.Point(99, 46);
            this.cmbCity.Name = "cmbCity";
            this.cmbCity.Size = new System.Drawing.Size(173, 20);
            this.cmbCity.TabIndex = 3;
            this.cmbCity.SelectedIndexChanged += new System.EventHandler(this.cmbCity_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "市";
            // 
            // cmbProvince
            // 
            this.cmbProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProvince.FormattingEnabled = true;
            this.cmbProvince.Location = new System.Drawing.Point(99, 20);
            this.cmbProvince.Name = "cmbProvince";
            this.cmbProvince.Size = new System.Drawing.Size(173, 20);
            this.cmbProvince.TabIndex = 1;
            this.cmbProvince.SelectedIndexChanged += new System.EventHandler(this.cmbProvince_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "省份";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnSearch);
            this.groupBox1.Controls.Add(this.tbxSearch);
            this.groupBox1.Location = new System.Drawing.Point(12, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(282, 136);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "关键词搜索";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "多个请用空格分开。";
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(197, 104);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "搜索(&S)";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // tbxSearch
            // 
            this.tbxSearch.Location = new System.Drawing.Point(11, 20);
            this.tbxSearch.Multiline = true;
            this.tbxSearch.Name = "tbxSearch";
            this.tbxSearch.Size = new System.Drawing.Size(261, 75);
            this.tbxSearch.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tbxQLevel3Scale);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.tbxQLevel1Scale);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.tbxBeta);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.cmbBaseEigenPeriod);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.cmbBaseAcc);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.tbxQuakeLevel);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.groupBox4);
            this.groupBox3.Controls.Add(this.tbxEigenPeriodAddValue);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.cmbKd);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.cmbNer);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cmbNaf);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Location = new System.Drawing.Point(300, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(415, 430);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "地震参数计算(带星号的参数将输出)";
            // 
            // tbxQLevel3Scale
            // 
            this.tbxQLevel3Scale.Location = new System.Drawing.Point(304, 231);
            this.tbxQLevel3Scale.Name = "tbxQLevel3Scale";
            this.tbxQLevel3Scale.Size = new System.Drawing.Size(100, 21);
            this.tbxQLevel3Scale.TabIndex = 17;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(7, 230);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(207, 27);
            this.label16.TabIndex = 16;
            this.label16.Text = "罕遇地震动峰值加速度与基本地震动峰值加速度的比例系数(1.6～2.3)";
            // 
            // tbxQLevel1Scale
            // 
            this.tbxQLevel1Scale.Location = new System.Drawing.Point(304, 204);
            this.tbxQLevel1Scale.Name = "tbxQLevel1Scale";
            this.tbxQLevel1Scale.Size = new System.Drawing.Size(100, 21);
            this.tbxQLevel1Scale.TabIndex = 15;
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(7, 202);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(207, 27);
            this.label15.TabIndex = 14;
            this.label15.Text = "多遇地震动峰值加速度与基本地震动峰值加速度的比例系数(≥1/3)";
            // 
            // tbxBeta
            // 
            this.tbxBeta.Location = new System.Drawing.Point(304, 177);
            this.tbxBeta.Name = "tbxBeta";
            this.tbxBeta.Size = new System.Drawing.Size(100, 21);
            this.tbxBeta.TabIndex = 13;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 180);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(89, 12);
            this.label12.TabIndex = 12;
            this.label12.Text = "动力放大系数β";
            // 
            // cmbBaseEigenPeriod
            // 
            this.cmbBaseEigenPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseEigenPeriod.FormattingEnabled = true;
            this.cmbBaseEigenPeriod.Items.AddRange(new object[] {
            "0.35",
            "0.40",
            "0.45"});
            this.cmbBaseEigenPeriod.Location = new System.Drawing.Point(304, 151);
            this.cmbBaseEigenPeriod.Name = "cmbBaseEigenPeriod";
            this.cmbBaseEigenPeriod.Size = new System.Drawing.Size(100, 20);
            this.cmbBaseEigenPeriod.TabIndex = 11;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 154);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(251, 12);
            this.label13.TabIndex = 10;
            this.label13.Text = "Ⅱ类场地基本地震动加速度反应谱特征周期(s)";
            // 
            // cmbBaseAcc
            // 
            this.cmbBaseAcc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseAcc.FormattingEnabled = true;
            this.cmbBaseAcc.Items.AddRange(new object[] {
            "0.05g",
            "0.10g",
            "0.15g",
            "0.20g",
            "0.30g",
            "0.40g"});
            this.cmbBaseAcc.Location = new System.Drawing.Point(304, 125);
            this.cmbBaseAcc.Name = "cmbBaseAcc";
            this.cmbBaseAcc.Size = new System.Drawing.Size(100, 20);
            this.cmbBaseAcc.TabIndex = 9;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(7, 128);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(191, 12);
            this.label14.TabIndex = 8;
            this.label14.Text = "Ⅱ类场地基本地震动峰值加速度(g)";
            // 
            // tbxQuakeLevel
            // 
            this.tbxQuakeLevel.Location = new System.Drawing.Point(141, 399);
            this.tbxQuakeLevel.Name = "tbxQuakeLevel";
            this.tbxQuakeLevel.ReadOnly = true;
            this.tbxQuakeLevel.Size = new System.Drawing.Size(100, 21);
            this.tbxQuakeLevel.TabIndex = 20;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(7, 402);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(113, 12);
            this.label11.TabIndex = 19;
            this.label11.Text = "当前使用地震水准：";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dgvResult);
            this.groupBox4.Location = new System.Drawing.Point(9, 258);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(398, 131);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "计算结果";
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AllowUserToResizeColumns = false;
            this.dgvResult.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnAcceleration,
            this.ColumnPeriod,
            this.ColumnAfaMax});
            this.dgvResult.Location = new System.Drawing.Point(3, 20);
            this.dgvResult.MultiSelect = false;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResult.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvResult.RowHeadersWidth = 80;
            this.dgvResult.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dgvResult.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvResult.RowTemplate.Height = 23;
            this.dgvResult.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvResult.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvResult.ShowCellErrors = false;
            this.dgvResult.ShowCellToolTips = false;
            this.dgvResult.ShowEditingIcon = false;
            this.dgvResult.ShowRowErrors = false;
            this.dgvResult.Size = new System.Drawing.Size(392, 106);
            this.dgvResult.TabIndex = 0;
            // 
            // ColumnAcceleration
            // 
            this.ColumnAcceleration.HeaderText = "设计地震加速度(g)";
            this.ColumnAcceleration.Name = "ColumnAcceleration";
            this.ColumnAcceleration.ReadOnly = true;
            this.ColumnAcceleration.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnAcceleration.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnAcceleration.Width = 120;
            // 
            // ColumnPeriod
            // 
            this.ColumnPeriod.HeaderText = "*特征周期Tg(s)";
            this.ColumnPeriod.Name = "ColumnPeriod";
            this.ColumnPeriod.ReadOnly = true;
            this.ColumnPeriod.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnPeriod.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnPeriod.Width = 110;
            // 
            // ColumnAfaMax
            // 
            this.ColumnAfaMax.HeaderText = "*αmax";
            this.ColumnAfaMax.Name = "ColumnAfaMax";
            this.ColumnAfaMax.ReadOnly = true;
            this.ColumnAfaMax.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnAfaMax.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnAfaMax.Width = 80;
            // 
            // tbxEigenPeriodAddValue
            // 
            this.tbxEigenPeriodAddValue.Location = new System.Drawing.Point(304, 98);
            this.tbxEigenPeriodAddValue.Name = "tbxEigenPeriodAddValue";
            this.tbxEigenPeriodAddValue.Size = new System.Drawing.Size(100, 21);
            this.tbxEigenPeriodAddValue.TabIndex = 7;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 101);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(137, 12);
            this.label10.TabIndex = 6;
            this.label10.Text = "罕遇地震特征周期增加值";
            // 
            // cmbKd
            // 
            this.cmbKd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKd.FormattingEnabled = true;
            this.cmbKd.Items.AddRange(new object[] {
            "Ⅰ0",
            "Ⅰ1",
            "Ⅱ",
            "Ⅲ",
            "Ⅳ"});
            this.cmbKd.Location = new System.Drawing.Point(304, 72);
            this.cmbKd.Name = "cmbKd";
            this.cmbKd.Size = new System.Drawing.Size(100, 20);
            this.cmbKd.TabIndex = 5;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(7, 75);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 12);
            this.label9.TabIndex = 4;
            this.label9.Text = "*场地类别";
            // 
            // cmbNer
            // 
            this.cmbNer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNer.Enabled = false;
            this.cmbNer.FormattingEnabled = true;
            this.cmbNer.Items.AddRange(new object[] {
            "第一组",
            "第二组",
            "第三组"});
            this.cmbNer.Location = new System.Drawing.Point(304, 46);
            this.cmbNer.Name = "cmbNer";
            this.cmbNer.Size = new System.Drawing.Size(100, 20);
            this.cmbNer.TabIndex = 3;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(7, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(59, 12);
            this.label8.TabIndex = 2;
            this.label8.Text = "*设计分组";
            // 
            // cmbNaf
            // 
            this.cmbNaf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNaf.Enabled = false;
            this.cmbNaf.FormattingEnabled = true;
            this.cmbNaf.Items.AddRange(new object[] {
            "6(0.05g)",
            "7(0.10g)",
            "7(0.15g)",
            "8(0.20g)",
            "8(0.30g)",
            "9(0.40g)"});
            this.cmbNaf.Location = new System.Drawing.Point(304, 20);
            this.cmbNaf.Name = "cmbNaf";
            this.cmbNaf.Size = new System.Drawing.Size(100, 20);
            this.cmbNaf.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 23);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "*设防烈度";
            // 
            // FormZonationMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 485);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormZonationMap";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "中国地震动参数区划图（GB18306-2015）检索及参数计算工具";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormZonationMap_FormClosed);
            this.Load += new System.EventHandler(this.FormZonationMap_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
