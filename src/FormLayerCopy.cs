/*
 * Lists the storey names from the global layer list as check boxes. A select-all box sets every
 * item to its own state, and the caller reads the checked names after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 选择建筑层: a checked list of the storeys of TGsGlobal.States.m_pLayerInformHead.
    /// </summary>
    public class FormLayerCopy : FormDialog
    {
        private CheckedListBox m_clbLayers;

        public FormLayerCopy(string sPrompt, string sTitle)
            : base(sTitle)
        {
            Controls.Add(new Label { Text = sPrompt, Location = new Point(12, 10), AutoSize = true });
            m_clbLayers = new CheckedListBox { Location = new Point(12, 32), Size = new Size(220, 220), CheckOnClick = true };
            // With no layer list the box stays empty, and GetCopyToLayerJianNames returns an empty
            // list.
            if (TGsGlobal.States.m_pLayerInformHead != null)
            {
                foreach (TLayerInform layerInform in TGsGlobal.States.m_pLayerInformHead)
                    m_clbLayers.Items.Add(layerInform.m_sJianName);
            }
            CheckBox cbxAll = new CheckBox { Text = "全选", Location = new Point(12, 262), AutoSize = true };
            // Unchecking 全选 also clears every item, including ones the user checked by hand.
            cbxAll.CheckedChanged += delegate
            {
                for (int i = 0; i < m_clbLayers.Items.Count; i++)
                    m_clbLayers.SetItemChecked(i, cbxAll.Checked);
            };
            Controls.AddRange(new Control[] { m_clbLayers, cbxAll });
            AddOkCancel(76, 290, new Size(245, 325), null);
        }

        /// <summary>
        /// The checked storey names, in storey order.
        /// </summary>
        public List<string> GetCopyToLayerJianNames()
        {
            List<string> names = new List<string>();
            // Only m_sJianName values are added as items, so each checked item is cast back to
            // that name string.
            foreach (object item in m_clbLayers.CheckedItems)
                names.Add((string)item);
            return names;
        }
    }
}
