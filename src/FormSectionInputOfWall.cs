using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 墙截面输入: material and thickness; OK makes sure the wall type "GS-混凝土墙-200" (or
    /// "GS-砖墙-...") exists in the "基本墙" family and returns its names.
    /// </summary>
    public class FormSectionInputOfWall : Form
    {
        public string m_retSysFamilyName;
        public string m_retWallTypeName;
        private ParameterTable m_paramTable;
        private string m_lastFamilyName, m_lastWallTypeName;
        private bool m_bModified;
        private ComboBox cbxMaterial;
        private TextBox tbxThick;

        public FormSectionInputOfWall(ParameterTable paramTable, string lastFamilyName, string lastWallTypeName, bool bModified)
        {
            m_paramTable = paramTable;
            m_lastFamilyName = lastFamilyName;
            m_lastWallTypeName = lastWallTypeName;
            m_bModified = bModified;
            Text = "墙截面";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "材料", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "墙厚(mm)", Location = new Point(12, 45), AutoSize = true });
            cbxMaterial = new ComboBox { Location = new Point(90, 12), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            cbxMaterial.Items.AddRange(new object[] { "混凝土墙", "砖墙" });
            cbxMaterial.SelectedIndex = lastWallTypeName != null && lastWallTypeName.Contains("砖") ? 1 : 0;
            Match match = Regex.Match(lastWallTypeName ?? "", @"(\d+(\.\d+)?)\s*(mm)?$");
            tbxThick = new TextBox { Location = new Point(90, 42), Width = 120, Text = match.Success ? match.Groups[1].Value : "200" };
            Button btnOk = new Button { Text = "确定", Location = new Point(54, 80), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(135, 80), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { cbxMaterial, tbxThick, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(225, 118);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float fThick;
            if (!float.TryParse(tbxThick.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fThick) || fThick < 10 || fThick > 10000)
            {
                MessageBox.Show("墙厚取值范围[10,10000]mm");
                tbxThick.Focus();
                return;
            }
            string sFamilyName = "基本墙";
            string sTypeName = "GS-" + cbxMaterial.Text + "-" + fThick.ToString("0.#", CultureInfo.InvariantCulture);
            int index = m_paramTable.Find(sFamilyName, sTypeName);
            if (index >= 0 && index < m_paramTable.GetRecordCount())
            {
                if (!m_bModified)
                {
                    MessageBox.Show("当前参数表中已存在这个截面，请修改!");
                    return;
                }
                if ((sFamilyName != m_lastFamilyName || sTypeName != m_lastWallTypeName)
                    && MessageBox.Show("当前参数表中已存在这个截面，需要将参数表中当前选中行对应的墙实例截面全部替换为这个截面吗？\n如您选择[确定]，则除替换截面外，当前选中行将被删除。", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
            }
            if (TGsGlobal.States.GraphGroup.GetWallType(TGsGlobal.GetDocument(), "", sTypeName, fThick * 0.001f, cbxMaterial.SelectedIndex) == null)
            {
                MessageBox.Show("无法创建墙类型" + sTypeName);
                return;
            }
            m_retSysFamilyName = sFamilyName;
            m_retWallTypeName = sTypeName;
            DialogResult = DialogResult.OK;
        }
    }
}
