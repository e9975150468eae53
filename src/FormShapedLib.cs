/*
 * A section library picker. The constructor lists each library whose file name matches the pattern
 * and for which GraphGroup returns a steel column or beam family name, and selecting a library
 * fills the size list from its file. OK requires both selections and copies them to CurLibName and
 * CurSizeName before closing with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 型钢库: picks a section library (the files RenveVelDir\sectionlib\???_库名.prn that have a
    /// column or beam family) and a section of it (the first item of each line of the file).
    /// </summary>
    public class FormShapedLib : FormDialog
    {
        public string CurLibName = "";
        public string CurSizeName = "";
        private ListBox lbxLibs, lbxSizes;
        private string m_sSectionPath;

        /// <param name="bAtPoint">place the window at (x, y) of the parent's client area</param>
        public FormShapedLib(bool bIsColumn, Form parent, bool bAtPoint, int x, int y)
            : base("型钢库")
        {
            ShowInTaskbar = false;
            if (bAtPoint && parent != null)
            {
                StartPosition = FormStartPosition.Manual;
                Location = parent.PointToScreen(new Point(x, y));
            }
            lbxLibs = new ListBox { Location = new Point(12, 12), Size = new Size(200, 250) };
            lbxSizes = new ListBox { Location = new Point(220, 12), Size = new Size(150, 250) };
            m_sSectionPath = TGsGlobal.Application.RenveVelDir + "\\sectionlib";
            if (Directory.Exists(m_sSectionPath))
            {
                foreach (FileInfo file in new DirectoryInfo(m_sSectionPath).GetFiles("???_*.prn"))
                {
                    // Substring(4) drops the three-character prefix and its underscore, so
                    // abc_Lib.prn gives Lib; a name found under two prefixes is listed once.
                    string sLibName = Path.GetFileNameWithoutExtension(file.Name).Substring(4);
                    string sFamilyName = bIsColumn ? TGsGlobal.States.GraphGroup.GetSteelColFamilyName(sLibName, "")
                        : TGsGlobal.States.GraphGroup.GetSteelBeamFamilyName(sLibName, "");
                    if (!string.IsNullOrEmpty(sFamilyName) && !lbxLibs.Items.Contains(sLibName))
                        lbxLibs.Items.Add(sLibName);
                }
            }
            lbxLibs.SelectedIndexChanged += delegate { FillSizes(); };
            Controls.AddRange(new Control[] { lbxLibs, lbxSizes });
            AddOkCancel(214, 272, new Size(385, 308), delegate
            {
                if (lbxLibs.SelectedIndex < 0 || lbxSizes.SelectedIndex < 0)
                {
                    MessageBox.Show("请选择型钢截面");
                    return;
                }
                CurLibName = (string)lbxLibs.SelectedItem;
                CurSizeName = (string)lbxSizes.SelectedItem;
                DialogResult = DialogResult.OK;
            });
            // Selecting the first library fires SelectedIndexChanged, so the size list is filled
            // before the window shows.
            if (lbxLibs.Items.Count > 0)
                lbxLibs.SelectedIndex = 0;
        }

        private void FillSizes()
        {
            lbxSizes.Items.Clear();
            string sLibName = (string)lbxLibs.SelectedItem;
            // When several prefixes carry the same library name, only the first file returned is
            // read.
            string[] files = Directory.GetFiles(m_sSectionPath, "???_" + sLibName + ".prn");
            if (files.Length == 0)
                return;
            foreach (string sLine in File.ReadAllLines(files[0], Encoding.Default))
            {
                string[] items = sLine.Split(new char[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                // A line counts when splitting on spaces, tabs and commas gives at least two items
                // and its first character is not ;, # or /. For example, "H200x100 0.2" adds
                // H200x100, while "; note" is skipped.
                if (items.Length > 1 && ";#/".IndexOf(items[0][0]) < 0 && !lbxSizes.Items.Contains(items[0]))
                    lbxSizes.Items.Add(items[0]);
            }
            if (lbxSizes.Items.Count > 0)
                lbxSizes.SelectedIndex = 0;
        }
    }
}
