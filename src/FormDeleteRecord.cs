/*
 * Asks whether to delete only the instances or also their type. The choice is reported in
 * m_bOnlyDeleteFamilyInstance once OK is pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 删除参数表记录: the first choice deletes only the members, the second also their type and row.
    /// </summary>
    public class FormDeleteRecord : FormDialog
    {
        /// <summary>
        /// Stays true on Cancel, because only the OK handler copies the radio state.
        /// </summary>
        public bool m_bOnlyDeleteFamilyInstance = true;
        private RadioButton m_rbnOnlyInstance;

        public FormDeleteRecord(string sTitle, string sOnlyInstance, string sWithType)
            : base(string.IsNullOrEmpty(sTitle) ? "删除" : sTitle)
        {
            m_rbnOnlyInstance = new RadioButton { Text = string.IsNullOrEmpty(sOnlyInstance) ? "只删除构件" : sOnlyInstance, Location = new Point(15, 12), AutoSize = true, Checked = true };
            RadioButton rbnWithType = new RadioButton { Text = string.IsNullOrEmpty(sWithType) ? "同时删除构件和截面" : sWithType, Location = new Point(15, 40), AutoSize = true };
            Controls.AddRange(new Control[] { m_rbnOnlyInstance, rbnWithType });
            // Both radio buttons sit directly on the form, so they form one group and checking one
            // clears the other.
            AddOkCancel(60, 75, new Size(240, 110), delegate { m_bOnlyDeleteFamilyInstance = m_rbnOnlyInstance.Checked; DialogResult = DialogResult.OK; });
        }
    }
}
