/*
 * A test window that uses reflection to list every non-abstract SSTemplate subclass in
 * SSTemplate's own assembly that has a public parameterless constructor. When one is picked, it
 * builds an instance, prepares it and draws it on a GsCanvas.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GsNetControlLibrary;

namespace PrivoNia
{
    /// <summary>
    /// 模板测试: lists the template classes (SSTemplate subclasses) and draws the default one picked.
    /// </summary>
    public class FormTester : Form
    {
        private ListBox lbxTemplates;
        private GsCanvas gsCanvas1;

        public FormTester()
        {
            Text = "模板测试";
            ClientSize = new Size(700, 450);
            lbxTemplates = new ListBox { Dock = DockStyle.Left, Width = 180 };
            gsCanvas1 = new GsCanvas { Dock = DockStyle.Fill, BackgroundColor = Color.Black, CanvasMargin = new Size(10, 10), CanZoomed = true, CanPaned = true, ViewDirection = GsCanvas.EViewDirection.ZX };
            foreach (Type type in typeof(SSTemplate).Assembly.GetTypes())
            {
                // The constructor check makes sure Activator.CreateInstance can later build the
                // listed type without arguments.
                if (type.IsSubclassOf(typeof(SSTemplate)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                    lbxTemplates.Items.Add(type.FullName);
            }
            lbxTemplates.SelectedIndexChanged += lbxTemplates_SelectedIndexChanged;
            Controls.Add(gsCanvas1);
            Controls.Add(lbxTemplates);
        }

        private void lbxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection also raises SelectedIndexChanged and gives -1, so nothing is
            // built then.
            if (lbxTemplates.SelectedIndex < 0)
                return;
            try
            {
                // The stored full name is looked up again in the same assembly it came from.
                SSTemplate template = (SSTemplate)Activator.CreateInstance(typeof(SSTemplate).Assembly.GetType((string)lbxTemplates.SelectedItem));
                // The calls run in this order: member info is formed, then the drawing graphs, and
                // only then is the template drawn.
                template.FormMemberInfo();
                template.FormDrawingGraphs();
                template.Draw(gsCanvas1);
                Text = "模板测试 - " + template.Name;
            }
            catch (Exception ex)
            {
                // Any exception while building or drawing is shown in a message box, and the
                // window stays open.
                MessageBox.Show(ex.Message, Text);
            }
        }
    }
}
