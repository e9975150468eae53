using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 截面输入 of a system family (楼板, 基本墙): OK makes sure the type of the typed thickness exists
    /// and returns its names.
    /// </summary>
    public abstract class FormSectionInput : FormDialog
    {
        public string m_retSysFamilyName;
        protected string m_retTypeName;
        private ParameterTable m_paramTable;
        private string m_lastFamilyName, m_lastTypeName, m_sFamilyName, m_sPart, m_sKind;
        private bool m_bModified;
        private TextBox tbxThick;

        /// <summary>
        /// sPart names the part in messages (板, 墙), sKind the type (楼板, 墙).
        /// </summary>
        protected FormSectionInput(string sPart, string sKind, string sFamilyName, ParameterTable paramTable, string lastFamilyName, string lastTypeName, bool bModified)
            : base(sPart + "截面")
        {
            m_sPart = sPart;
            m_sKind = sKind;
            m_sFamilyName = sFamilyName;
            m_paramTable = paramTable;
            m_lastFamilyName = lastFamilyName;
            m_lastTypeName = lastTypeName;
            m_bModified = bModified;
        }

        /// <summary>
        /// The thickness row at y (its value read from the end of the last type name), then OK and Cancel.
        /// </summary>
        protected void AddThickRow(int y, string sDefault)
        {
            Match match = Regex.Match(m_lastTypeName ?? "", @"(\d+(\.\d+)?)\s*(mm)?$");
            tbxThick = AddTextRow(m_sPart + "厚(mm)", match.Success ? match.Groups[1].Value : sDefault, 90, y, 120);
            AddOkCancel(54, y + 38, new Size(225, y + 76), btnOk_Click);
        }

        protected abstract string TypeName(string sThick);

        /// <summary>
        /// The type of that name and thickness (m), made when missing; null when it cannot be made.
        /// </summary>
        protected abstract object MakeType(string sTypeName, float fThick);

        private void btnOk_Click(object sender, EventArgs e)
        {
            float fThick;
            if (!float.TryParse(tbxThick.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out fThick) || fThick < 10 || fThick > 10000)
            {
                MessageBox.Show(m_sPart + "厚取值范围[10,10000]mm");
                tbxThick.Focus();
                return;
            }
            string sTypeName = TypeName(fThick.ToString("0.#", CultureInfo.InvariantCulture));
            int index = m_paramTable.Find(m_sFamilyName, sTypeName);
            if (index >= 0 && index < m_paramTable.GetRecordCount())
            {
                if (!m_bModified)
                {
                    MessageBox.Show("当前参数表中已存在这个截面，请修改!");
                    return;
                }
                if ((m_sFamilyName != m_lastFamilyName || sTypeName != m_lastTypeName)
                    && MessageBox.Show("当前参数表中已存在这个截面，需要将参数表中当前选中行对应的" + m_sPart + "实例截面全部替换为这个截面吗？\n如您选择[确定]，则除替换截面外，当前选中行将被删除。", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
            }
            if (MakeType(sTypeName, fThick * 0.001f) == null)
            {
                MessageBox.Show("无法创建" + m_sKind + "类型" + sTypeName);
                return;
            }
            m_retSysFamilyName = m_sFamilyName;
            m_retTypeName = sTypeName;
            DialogResult = DialogResult.OK;
        }
    }
}
