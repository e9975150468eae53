using System;

namespace PrivoNia
{
    partial class FormReadYJK
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbYjk = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnBrowse2 = new System.Windows.Forms.Button();
            this.btnBrowse1 = new System.Windows.Forms.Button();
            this.tbxGsPrj = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSSCad = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRevit = new System.Windows.Forms.Button();
            this.btnOneKeytoRevit = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbYjk);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnBrowse2);
            this.groupBox1.Controls.Add(this.btnBrowse1);
            this.groupBox1.Controls.Add(this.tbxGsPrj);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 154);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "指定工程";
            // 
            // cmbYjk
            // 
            this.cmbYjk.FormattingEnabled = true;
            this.cmbYjk.Location = new System.Drawing.Point(102, 50);
            this.cmbYjk.Name = "cmbPkpm";
            this.cmbYjk.Size = new System.Drawing.Size(359, 20);
            this.cmbYjk.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(437, 48);
            this.label3.TabIndex = 6;
            this.label3.Text = "提示：\r\n    因为在读入YJK模型时会同时在YJK工程路径下生成广厦自有平台的工程文件，\r\n所以在上面的输入框中需同时输入广厦工程名称和YJK工程路径。\r\n    其中，广厦工程名称仅需要输入不带文件后缀的部分，例如A.prj只输入A。";
            // 
            // btnBrowse2
            // 
            this.btnBrowse2.Location = new System.Drawing.Point(467, 48);
            this.btnBrowse2.Name = "btnBrowse2";
            this.btnBrowse2.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse2.TabIndex = 5;
            this.btnBrowse2.Text = "浏览...";
            this.btnBrowse2.UseVisualStyleBackColor = true;
            this.btnBrowse2.Click += new System.EventHandler(this.btnBrowse2_Click);
            // 
            // btnBrowse1
            // 
            this.btnBrowse1.Location = new System.Drawing.Point(467, 20);
            this.btnBrowse1.Name = "btnBrowse1";
            this.btnBrowse1.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse1.TabIndex = 2;
            this.btnBrowse1.Text = "浏览...";
            this.btnBrowse1.UseVisualStyleBackColor = true;
            this.btnBrowse1.Visible = false;
            this.btnBrowse1.Click += new System.EventHandler(this.btnBrowse1_Click);
            // 
            // tbxGsPrj
            // 
            this.tbxGsPrj.Location = new System.Drawing.Point(102, 22);
            this.tbxGsPrj.Name = "tbxGsPrj";
            this.tbxGsPrj.Size = new System.Drawing.Size(112, 21);
            this.tbxGsPrj.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "YJK工程路径：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "广厦工程名称：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSSCad);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.btnRevit);
            this.groupBox2.Controls.Add(this.btnOneKeytoRevit);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.pictureBox1);
            this.groupBox2.Location = new System.Drawing.Point(12, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(554, 195);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "操作流程";
            // 
            // btnSSCad
            // 
            this.btnSSCad.Location = new System.Drawing.Point(49, 84);
            this.btnSSCad.Name = "btnSSCad";
            this.btnSSCad.Size = new System.Drawing.Size(150, 23);
            this.btnSSCad.TabIndex = 2;
            this.btnSSCad.Text = "导入YJK生成广厦模型";
            this.btnSSCad.UseVisualStyleBackColor = true;
            this.btnSSCad.Click += new System.EventHandler(this.btnSSCad_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 142);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(485, 36);
            this.label4.TabIndex = 4;
            this.label4.Text = "提示：\r\n    要导入的YJK模型必须先在YJK软件中分两次分别导出建模数据和计算结果数据；\r\n    通常情况下可选择一键导入，如果导入过程有错误，可通过分步导入模式来查找原因。";
            // 
            // btnRevit
            // 
            this.btnRevit.Location = new System.Drawing.Point(361, 84);
            this.btnRevit.Name = "btnRevit";
            this.btnRevit.Size = new System.Drawing.Size(146, 23);
            this.btnRevit.TabIndex = 3;
            this.btnRevit.Text = "生成Revit模型";
            this.btnRevit.UseVisualStyleBackColor = true;
            this.btnRevit.Click += new System.EventHandler(this.btnRevit_Click);
            // 
            // btnOneKeytoRevit
            // 
            this.btnOneKeytoRevit.Location = new System.Drawing.Point(184, 29);
            this.btnOneKeytoRevit.Name = "btnOneKeytoRevit";
            this.btnOneKeytoRevit.Size = new System.Drawing.Size(189, 23);
            this.btnOneKeytoRevit.TabIndex = 0;
            this.btnOneKeytoRevit.Text = "一键导入YJK生成Revit模型";
            this.btnOneKeytoRevit.UseVisualStyleBackColor = true;
            this.btnOneKeytoRevit.Click += new System.EventHandler(this.btnOneKeytoRevit_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(213)))), ((int)(((byte)(233)))));
            this.label5.Location = new System.Drawing.Point(67, 63);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 1;
            this.label5.Text = "分步生成";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PrivoNia.Properties.Resources.ReadPKPMFlow;
            this.pictureBox1.InitialImage = global::PrivoNia.Properties.Resources.PrecastRibbonSmall;
            this.pictureBox1.Location = new System.Drawing.Point(31, 11);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(514, 122);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(491, 369);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 2;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Visible = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FormReadYJK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 402);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormReadYJK";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "读入YJK模型";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormReadYJK_FormClosed);
            this.Load += new System.EventHandler(this.FormReadYJK_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
