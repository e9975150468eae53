/*
 * A dialog that checks a model folder and a project name, writes them to a fixed hand-off file,
 * runs an external program from the application directory, waits for it, and then converts the
 * result into Revit. The hand-off file is written twice: with the parameter line before the
 * program runs, and with a blank one after conversion. Only the one-key button does work; 退出
 * closes the dialog as OK and also serves as the cancel button.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// PKPM导入: the GS design program (sscad.exe) reads the PKPM model of a folder into a GS project
    /// named by the user, then the project is converted into Revit. The hand-off file
    /// c:\renvevel\renvevel.pat holds the project path and the "PKPM" parameter line.
    /// </summary>
    public class FormReadPKPM : FormDialog
    {
        private TextBox tbxPkpmDir, tbxGsPrj;

        public FormReadPKPM()
            : base("读取PKPM数据")
        {
            StartPosition = FormStartPosition.CenterScreen;
            tbxPkpmDir = AddTextRow("PKPM工程路径", "", 100, 12, 220);
            tbxGsPrj = AddTextRow("广厦工程名称", "", 100, 44, 220);
            Button btnBrowse = new Button { Text = "...", Location = new Point(326, 11), Size = new Size(30, 23) };
            btnBrowse.Click += delegate
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                if (dlg.ShowDialog() == DialogResult.OK)
                    tbxPkpmDir.Text = dlg.SelectedPath;
            };
            Button btnOneKey = new Button { Text = "一键导入Revit", Location = new Point(100, 82), Size = new Size(120, 25) };
            Button btnExit = new Button { Text = "退出", Location = new Point(236, 82), Size = new Size(84, 25), DialogResult = DialogResult.OK };
            btnOneKey.Click += btnOneKey_Click;
            Controls.AddRange(new Control[] { btnBrowse, btnOneKey, btnExit });
            CancelButton = btnExit;
            ClientSize = new Size(370, 120);
        }

        private string GetPkpmDir()
        {
            // Surrounding spaces and trailing backslashes are removed, so a folder typed with a
            // final backslash gives the same path, and WritePatFile then joins it with exactly one
            // separator.
            return tbxPkpmDir.Text.Trim().TrimEnd('\\');
        }

        private bool CheckData()
        {
            string sDir = GetPkpmDir();
            if (sDir.Length == 0)
            {
                MessageBox.Show("PKPM工程路径不能为空!");
                return false;
            }
            if (!Directory.Exists(sDir))
            {
                MessageBox.Show("PKPM工程路径：" + sDir + " 不存在!");
                return false;
            }
            // Only the folder's top level is searched; a .jws file in a subfolder does not count.
            if (new DirectoryInfo(sDir).GetFiles("*.jws", SearchOption.TopDirectoryOnly).Length == 0)
            {
                MessageBox.Show("PKPM工程路径中找不到PK工程(后缀名为.jws)!");
                return false;
            }
            if (tbxGsPrj.Text.Trim().Length == 0)
            {
                MessageBox.Show("广厦工程名称不能为空!");
                return false;
            }
            return true;
        }

        private void WritePatFile(string sParam)
        {
            try
            {
                // The file is overwritten each time in the system's default ANSI code page. Its
                // first line is the project file inside the model folder, e.g. folder\name.prj,
                // and its second line is the parameter.
                using (StreamWriter pWrite = new StreamWriter("c:\\renvevel\\renvevel.pat", false, Encoding.Default))
                {
                    pWrite.Write(GetPkpmDir() + "\\" + tbxGsPrj.Text.Trim() + ".prj");
                    pWrite.Write("\r\n");
                    pWrite.Write(sParam);
                    pWrite.Write("\r\n");
                }
            }
            catch (Exception) { }
        }

        private void btnOneKey_Click(object sender, EventArgs e)
        {
            if (!CheckData())
                return;
            WritePatFile("PKPM");
            try
            {
                // WaitForExit blocks this dialog until the program ends, so conversion starts only
                // after that. Process.Start can return null, hence the check.
                Process proc = Process.Start(TGsGlobal.Application.RenveVelDir + "\\sscad.exe");
                if (proc != null)
                    proc.WaitForExit();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            new Command_WriteToRevit().ConvertGSToRevit(TGsGlobal.States.GraphGroup.m_commandData);
            WritePatFile("");
        }
    }
}
