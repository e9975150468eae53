using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 板截面输入: thickness; OK makes sure the floor type "GS-楼板-120" exists in the "楼板"
    /// family and returns its names.
    /// </summary>
    public class FormSectionInputOfFloor : Form
    {
        public string m_retSysFamilyName;
        public string m_retFloorTypeName;
        private ParameterTable m_paramTable;
        private string m_lastFamilyName, m_lastFloorTypeName;
        private bool m_bModified;
        private TextBox tbxThick;

        public FormSectionInputOfFloor(ParameterTable paramTable, string lastFamilyName, string lastFloorTypeName, bool bModified)
        {
            m_paramTable = paramTable;
            m_lastFamilyName = lastFamilyName;
            m_lastFloorTypeName = lastFloorTypeName;
            m_bModified = bModified;
            Text = "板截面";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "板厚(mm)", Location = new Point(12, 15), AutoSize = true });
            Match match = Regex.Match(lastFloorTypeName ?? "", @"(\d+(\.\d+)?)\s*(mm)?$");
            tbxThick = new TextBox { Location = new Point(90, 12), Width = 120, Text = match.Success ? match.Groups[1].Value : "120" };
            Button btnOk = new Button { Text = "确定", Location = new Point(54, 50), Size = new Size(75, 25) };
            Button btnCancel = new Button { Text = "取消", Location = new Point(135, 50), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { tbxThick, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(225, 88);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            float fThick;
            if (!float.TryParse(tbxThick.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fThick) || fThick < 10 || fThick > 10000)
            {
                MessageBox.Show("板厚取值范围[10,10000]mm");
                tbxThick.Focus();
                return;
            }
            string sFamilyName = "楼板";
            string sTypeName = "GS-楼板-" + fThick.ToString("0.#", CultureInfo.InvariantCulture);
            int index = m_paramTable.Find(sFamilyName, sTypeName);
            if (index >= 0 && index < m_paramTable.GetRecordCount())
            {
                if (!m_bModified)
                {
                    MessageBox.Show("当前参数表中已存在这个截面，请修改!");
                    return;
                }
                if ((sFamilyName != m_lastFamilyName || sTypeName != m_lastFloorTypeName)
                    && MessageBox.Show("当前参数表中已存在这个截面，需要将参数表中当前选中行对应的板实例截面全部替换为这个截面吗？\n如您选择[确定]，则除替换截面外，当前选中行将被删除。", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
            }
            if (TGsGlobal.States.GraphGroup.GetFloorType(TGsGlobal.GetDocument(), "", sTypeName, fThick * 0.001f) == null)
            {
                MessageBox.Show("无法创建楼板类型" + sTypeName);
                return;
            }
            m_retSysFamilyName = sFamilyName;
            m_retFloorTypeName = sTypeName;
            DialogResult = DialogResult.OK;
        }
    }
}
