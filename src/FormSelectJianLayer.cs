using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 选择建筑层平面: lists the storeys of TGsGlobal.States.m_pLayerInformHead by level name.
    /// </summary>
    public class FormSelectJianLayer : Form
    {
        private ListBox m_lbxLayers;

        /// <param name="sCurJianName">storey selected at first; null selects the first one</param>
        public FormSelectJianLayer(string sCurJianName)
        {
            Text = "选择建筑层";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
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
            Button btnOk = new Button { Text = "确定", Location = new Point(96, 242), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Location = new Point(177, 242), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            m_lbxLayers.DoubleClick += delegate { if (m_lbxLayers.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { m_lbxLayers, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(265, 278);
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
