using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 多层操作: a small modeless window that switches TElement.m_bMultiLayer, i.e. whether plan
    /// picks are repeated on the other storeys flagged as the same model.
    /// </summary>
    public class FormMultiLayerControl : Form
    {
        private CheckBox m_cbxMultiLayer;

        public FormMultiLayerControl()
        {
            Text = "多层";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            m_cbxMultiLayer = new CheckBox { Text = "多层同时操作", Location = new Point(10, 10), AutoSize = true, Checked = TElement.m_bMultiLayer };
            m_cbxMultiLayer.CheckedChanged += delegate { TElement.m_bMultiLayer = m_cbxMultiLayer.Checked; };
            Controls.Add(m_cbxMultiLayer);
            ClientSize = new Size(130, 38);
            VisibleChanged += delegate { if (Visible) m_cbxMultiLayer.Checked = TElement.m_bMultiLayer; };
        }

        /// <summary>
        /// Puts the window's top-left corner at the screen point (x, y).
        /// </summary>
        public void MoveWindow(int x, int y)
        {
            Location = new Point(x, y);
        }

        /// <summary>
        /// Closing only hides the window, since one instance is shared by all commands.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Visible = false;
            }
            base.OnFormClosing(e);
        }
    }
}
