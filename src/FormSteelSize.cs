/*
 * A dialog that lists the given schedules by name and preselects the first one. It closes with the
 * chosen index in m_curIndex, which the caller can then use to index the same list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Form = System.Windows.Forms.Form;
using Point = System.Drawing.Point;

namespace PrivoNia
{
    /// <summary>
    /// 钢筋加工尺寸表: picks one of the given bar schedules; m_curIndex is its index in the list.
    /// </summary>
    public class FormSteelSize : FormDialog
    {
        /// <summary>
        /// Stays -1 when nothing was chosen, and it is only set by the handler passed to
        /// AddOkCancel.
        /// </summary>
        public int m_curIndex = -1;
        private ListBox lbxTables;

        public FormSteelSize(List<ViewSchedule> sizeTables)
            : base("钢筋加工尺寸表")
        {
            Controls.Add(new Label { Text = "选择要填写尺寸的钢筋表:", Location = new Point(12, 10), AutoSize = true });
            lbxTables = new ListBox { Location = new Point(12, 32), Size = new Size(260, 200) };
            foreach (ViewSchedule table in sizeTables)
                lbxTables.Items.Add(table.Name);
            if (lbxTables.Items.Count > 0)
                lbxTables.SelectedIndex = 0;
            Controls.Add(lbxTables);
            // With an empty list SelectedIndex stays -1, so this handler sets Cancel and leaves
            // m_curIndex at -1.
            AddOkCancel(116, 242, new Size(285, 278), delegate { m_curIndex = lbxTables.SelectedIndex; DialogResult = m_curIndex < 0 ? DialogResult.Cancel : DialogResult.OK; });
        }
    }
}
