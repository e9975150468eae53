using System.Drawing;
using System.Windows.Forms;
using PrivoNia;

namespace GsNetTools
{
    /// <summary>
    /// 属性窗口: a modeless window around a PropertyGrid that the designs fill with their
    /// CPropertyManager; it reports the row the user selected.
    /// </summary>
    public class TorneNoProperty : Form
    {
        private PropertyGrid m_propertyGrid;

        public TorneNoProperty(Form owner)
        {
            Owner = owner;
            Text = "属性";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(20, 120);
            ClientSize = new Size(280, 420);
            m_propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = true };
            Controls.Add(m_propertyGrid);
            Button bt = new Button { Text = "修改属性", Dock = DockStyle.Bottom };
            // Ends the display pick of 计算属性; the command goes on to modify the selected property.
            bt.Click += delegate { if (TEleProperty.m_bPickAElement) { TEleProperty.m_bChangingSelectMethod1 = true; CyriLin.WinAPI.PostMessage(TGsGlobal.Application.MdiClientWindowHandle.Handle, 256, 27, 0); } };
            Controls.Add(bt);
        }

        public PropertyGrid GetPropertyGrid()
        {
            return m_propertyGrid;
        }

        /// <summary>
        /// Names, values and defaults of the selected top-level property (one entry per child for a
        /// grouped property). False, with empty arrays, when no property of the manager is selected.
        /// </summary>
        public bool GetCurSelPropertyInfo(ref string[] sPropertyNames, ref string[] sPropertyValues, ref string[] sPropertyDefaultValues)
        {
            sPropertyNames = new string[0];
            sPropertyValues = new string[0];
            sPropertyDefaultValues = new string[0];
            CPropertyManager manager = m_propertyGrid.SelectedObject as CPropertyManager;
            GridItem item = m_propertyGrid.SelectedGridItem;
            if (manager == null || item == null)
                return false;
            while (item.Parent != null && item.Parent.GridItemType == GridItemType.Property)
                item = item.Parent;
            if (item.GridItemType != GridItemType.Property || item.PropertyDescriptor == null)
                return false;
            CProperty property = manager.Get(item.PropertyDescriptor.Name) ?? manager.GetFromDisplayName(item.Label);
            if (property == null)
                return false;
            property.GetPropertyInfo(ref sPropertyNames, ref sPropertyValues, ref sPropertyDefaultValues);
            return true;
        }

        /// <summary>
        /// Closing only hides the window; the command that made it disposes it.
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
