using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 选择建筑层平面: lists the storeys of TGsGlobal.States.m_pLayerInformHead by level name.
    /// </summary>
    public class FormSelectJianLayer : FormDialog
    {
        private ListBox m_lbxLayers;

        /// <param name="sCurJianName">storey selected at first; null selects the first one</param>
        public FormSelectJianLayer(string sCurJianName)
            : base("选择建筑层")
        {
            Controls.Add(new Label { Text = "当前视图不是建筑层平面, 请选择建筑层:", Location = new Point(12, 10), AutoSize = true });
            m_lbxLayers = new ListBox { Location = new Point(12, 32), Size = new Size(240, 200) };
            if (TGsGlobal.States.m_pLayerInformHead != null)
            {
                foreach (TLayerInform layerInform in TGsGlobal.States.m_pLayerInformHead)
                    m_lbxLayers.Items.Add(layerInform.GetJianName());
            }
            int index = sCurJianName == null ? -1 : m_lbxLayers.Items.IndexOf(sCurJianName);
            if (index < 0 && m_lbxLayers.Items.Count > 0)
                index = 0;
            m_lbxLayers.SelectedIndex = index;
            m_lbxLayers.DoubleClick += delegate { if (m_lbxLayers.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
            Controls.Add(m_lbxLayers);
            AddOkCancel(96, 242, new Size(265, 278), null);
        }

        /// <summary>
        /// The chosen storey's level name, or "" when none is selected.
        /// </summary>
        public string GetCurJianLayer()
        {
            return m_lbxLayers.SelectedIndex >= 0 ? (string)m_lbxLayers.SelectedItem : "";
        }
    }
}
