/*
 * Takes a chosen YJK folder and a GS project name, turns them into a GS .prj path beside the YJK
 * files, and drives the conversion to a Revit model. Each button handler first runs CheckData,
 * then saves the choice to a recent-projects list in the temp folder. It then rewrites the fixed
 * .pat file with the project path and a mode parameter, runs sscad.exe and blocks until it exits,
 * and finally calls Command_WriteToRevit. The steps run either one after another or one at a time.
 * On load, the recent list fills the folder combo and project name, so Load must set the list path
 * before GetRecentFile reads it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Newtonsoft.Json;
using CyriLin;
using System.Collections.Generic;

using static PrivoNia.TGsGlobal;

using PrivoNiaTools;


namespace PrivoNia
{
    public partial class FormReadYJK : System.Windows.Forms.Form
    {
        /// <summary>
        /// Recent-list file under the temp folder, set in Load. One .prj path per line, and the
        /// first line is the most recent.
        /// </summary>
        private string m_sFilePathOfRecentFile;
        /// <summary>
        /// Full path of sscad.exe in the global program directory, set in Load.
        /// </summary>
        private string m_sSSCadPath;

        /// <summary>
        /// Created before InitializeComponent, so it exists before any button handler can run.
        /// </summary>
        private Command_WriteToRevit m_command;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnBrowse2;
        private System.Windows.Forms.Button btnBrowse1;
        private System.Windows.Forms.TextBox tbxGsPrj;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnRevit;
        private System.Windows.Forms.Button btnSSCad;
        private System.Windows.Forms.Button btnOneKeytoRevit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnExit;
        private PictureBox pictureBox1;
        private Label label5;
        private ComboBox cmbYjk;

        public FormReadYJK()
        {
            m_command = new Command_WriteToRevit();
            InitializeComponent();
        }

        /// <summary>
        /// Reads the recent list into the combo. Each line becomes its directory part, so
        /// "D:\Yjk\Tower.prj" gives "D:\Yjk", and a line with no backslash adds an empty item. Only
        /// the first line also fills the project name ("Tower"), taken between the last backslash
        /// and the last dot. A missing or unreadable file returns silently and leaves the combo
        /// unchanged.
        /// </summary>
        private void GetRecentFile()
        {
            List<string> aRecentFile = new List<string>();

            //从缓存中读入
            StreamReader pRead = null;
            try { pRead = new StreamReader(m_sFilePathOfRecentFile, Encoding.Default, true); }
            catch
            {
                return;
            }
            try
            {
                while (!pRead.EndOfStream)
                {
                    string sln = pRead.ReadLine();
                    if (sln == null)
                        sln = "";
                    else
                        sln = sln.Trim();
                    if (sln.Length > 0)
                        aRecentFile.Add(sln);
                }
            }
            catch (Exception) { }
            pRead.Close();

            // Cleared only after the file opened, so a failed open keeps any items already
            // present.
            cmbYjk.Items.Clear();
            for (int i = 0; i < aRecentFile.Count; i++)
            {
                string sPath = "";
                int nIndex = aRecentFile[i].LastIndexOf('\\');
                if (nIndex >= 0)
                    sPath = aRecentFile[i].Substring(0, nIndex);

                cmbYjk.Items.Add(sPath);
            }

            if (cmbYjk.Items.Count > 0)
            {
                cmbYjk.SelectedIndex = 0;
                string sPrjName = "";
                int j = aRecentFile[0].LastIndexOf('\\');
                int k = aRecentFile[0].LastIndexOf('.');
                if(j>=0 && k>=j)
                {
                    sPrjName = aRecentFile[0].Substring(j+1,k-j-1);
                }
                tbxGsPrj.Text = sPrjName;
            }
        }

        /// <summary>
        /// Rewrites the whole list with the current folder first. Every other combo folder is then
        /// paired with the same current project name. Example: items "D:\A","D:\B", text "D:\B",
        /// name "P" gives lines "D:\B\P.prj" then "D:\A\P.prj". The case-insensitive compare keeps
        /// the current path from being listed twice.
        /// </summary>
        private void WriteRecentFile()
        {
            StreamWriter pWrite = null;
            try { pWrite = new StreamWriter(m_sFilePathOfRecentFile, false, Encoding.Default); }
            catch (Exception) { return; }
            try
            {
                string sPath = cmbYjk.Text.Trim() + "\\" + tbxGsPrj.Text.Trim()+".prj";
                pWrite.WriteLine(sPath);

                for (int i = 0; i < cmbYjk.Items.Count; i++)
                {
                    string sFilePath = cmbYjk.Items[i].ToString() + "\\" + tbxGsPrj.Text.Trim() + ".prj";
                    if (string.Compare(sFilePath, sPath, true) == 0)
                        continue;
                    pWrite.WriteLine(sFilePath);
                }
            }
            catch (Exception) { }
            pWrite.Close();
        }

        /// <summary>
        /// Must pass before GetYjkPrjDir or GetGsPrjPath run, since those index the last character
        /// and would throw on empty text. It requires an existing folder holding exactly one *.yjk
        /// file at the top level, plus a non-blank project name. Only one trailing backslash is
        /// removed.
        /// </summary>
        private bool CheckData()
        {
            string sYjkPath = cmbYjk.Text.Trim();
            if(sYjkPath.Length==0)
            {
                MessageBox.Show("YJK工程路径不能为空!");
                return false;
            }
            //去掉末尾的'\'号
            if (sYjkPath[sYjkPath.Length - 1] == '\\')
                sYjkPath = sYjkPath.Substring(0, sYjkPath.Length - 1);
            if(!Directory.Exists(sYjkPath))
            {
                MessageBox.Show("YJK工程路径：" + sYjkPath + " 不存在!");
                return false;
            }

            //搜索Yjk工程文件
            DirectoryInfo dir = new DirectoryInfo(sYjkPath);
            FileInfo[] fileInfos = dir.GetFiles("*.yjk", SearchOption.TopDirectoryOnly);
            if(fileInfos.Length==0)
            {
                MessageBox.Show("YJK工程路径中找不到PK工程!");
                return false;
            }
            if(fileInfos.Length>1)
            {
                MessageBox.Show("YJK工程路径中有多个PK工程(后缀名为.yjk)，请确保只有一个");
                return false;
            }

            //广厦工程名称
            if(tbxGsPrj.Text.Trim().Length==0)
            {
                MessageBox.Show("广厦工程名称不能为空!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Puts the .prj beside the YJK files. Folder "D:\Yjk\" and name "Tower" give
        /// "D:\Yjk\Tower.prj".
        /// </summary>
        private string GetGsPrjPath()
        {
            string sGsPrj = tbxGsPrj.Text.Trim();
            
            string sPath = GetYjkPrjDir() + "\\" + sGsPrj + ".prj";

            return sPath;
        }

        private string GetYjkPrjDir()
        {
            string sYjkPath = cmbYjk.Text.Trim();

            //去掉末尾的'\'号
            if (sYjkPath[sYjkPath.Length - 1] == '\\')
                sYjkPath = sYjkPath.Substring(0, sYjkPath.Length - 1);

            return sYjkPath;
        }

        private string GetPk_JwsPath()
        {
            string sYjkPath = GetYjkPrjDir();
            DirectoryInfo dir = new DirectoryInfo(sYjkPath + "\\*.jws");
            FileInfo[] fileInfos = dir.GetFiles();


            return fileInfos[0].ToString();
        }

        private void CreateGsPrj()
        {
            WriteGsPrjPathToPatFile();
        }

        /// <summary>
        /// Overwrites the .pat file with just the project path and no parameter line. Failures to
        /// open or write are swallowed.
        /// </summary>
        private void WriteGsPrjPathToPatFile()
        {
            string sPrjPath = GetGsPrjPath();
            //写Pat文件
            StreamWriter pWrite = null;
            try
            {
                pWrite = new StreamWriter("c:\\renvevel\\renvevel.pat", false, Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                pWrite.Write(sPrjPath);
            }
            catch (Exception) { }
            pWrite.Close();
        }

        /// <summary>
        /// Overwrites the .pat file with two CRLF-terminated lines: the GS project path, then
        /// param. An empty param still writes an empty second line.
        /// </summary>
        private void WriteParamToPatFile(string param)
        {
            string sPrjPath = GetGsPrjPath();
            //写Pat文件
            StreamWriter pWrite = null;
            try
            {
                pWrite = new StreamWriter("c:\\renvevel\\renvevel.pat", false, Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                pWrite.Write(sPrjPath);
                pWrite.Write("\r\n");
                pWrite.Write(param);
                pWrite.Write("\r\n");
            }
            catch (Exception) { }
            pWrite.Close();
        }

        /// <summary>
        /// Returns the second line of the .pat file, the first line if there is only one, or "" if
        /// the file is missing or empty.
        /// </summary>
        private string GetCalcFlagFromPatFile()
        {
            string sCalcFlag = "";


            StreamReader pRead = null;
            try { pRead = new StreamReader("c:\\renvevel\\renvevel.pat", Encoding.Default, true); }
            catch
            {
                return sCalcFlag;
            }
            try
            {
                if (!pRead.EndOfStream)
                {
                    //工程路径
                    sCalcFlag = pRead.ReadLine();
                    if (!pRead.EndOfStream)
                    {
                        //计算参数
                        sCalcFlag = pRead.ReadLine();
                        //去掉最后的回车
                        if (sCalcFlag.Length > 0 && sCalcFlag[sCalcFlag.Length - 1] == '\n')
                            sCalcFlag = sCalcFlag.Substring(0, sCalcFlag.Length - 1); //去掉末尾的"\n"
                    }
                }
            }
            catch (Exception) { }
            pRead.Close();

            return sCalcFlag;
        }
        /// <summary>
        /// Blocks the UI thread until the launched program exits, so the following Revit step sees
        /// its output. Start or file-not-found errors show a message box and return normally, so
        /// callers carry on to their next step.
        /// </summary>
        private void RunProcess(string sPath)
        {
            try
            {
                Process proc = Process.Start(sPath);
                if (proc != null)
                    proc.WaitForExit();
            }
            catch (System.ArgumentException err)
            {
                MessageBox.Show(err.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (System.ComponentModel.Win32Exception err)
            {
                MessageBox.Show(err.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Passes the shared command data from global state to the command. The result is always
        /// true.
        /// </summary>
        private bool ConvertGSToRevit(bool autoRun)
        {
            m_command.ConvertGSToRevit(TGsGlobal.States.GraphGroup.m_commandData);

            return true;
        }

        private void FormReadYJK_Load(object sender, System.EventArgs e)
        {
            // GetTempPath already ends in a backslash, so the joined path contains a doubled
            // separator.
            m_sFilePathOfRecentFile = Path.GetTempPath() + "\\YjkRecentPrj.lst";
            m_sSSCadPath = TGsGlobal.Application.RenveVelDir + "\\sscad.exe";
            GetRecentFile();
        }

        /// <summary>
        /// Handler for a button the designer keeps hidden. It treats the combo text as a file path
        /// and offers to create the missing folder. It then strips the chosen file name to its bare
        /// name, so "D:\Yjk\Tower.prj" becomes "Tower".
        /// </summary>
        private void btnBrowse1_Click(object sender, System.EventArgs e)
        {
            // 弹出对话框
            string sPath = cmbYjk.Text.ToString();
            string sDir = OS.GetDirectoryOfFilePath(sPath);
            string sFile = OS.GetShortPathOfFilePath(sPath);

            if (sPath.Length > 0 && !Directory.Exists(sDir))
            {
                if (MessageBox.Show("当前文件所在文件夹并不存在，需要创建吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try { Directory.CreateDirectory(sDir); }
                    catch (Exception) { MessageBox.Show("路径：" + sPath + " 不合法，将按缺省路径打开!", "提示"); }
                }
            }

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = sDir;
            dlg.DefaultExt = "prj";
            dlg.FileName = sFile;
            dlg.Filter = "广厦工程文件|*.prj";
            dlg.RestoreDirectory = true;
            dlg.FilterIndex = 1;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string sName = dlg.FileName;
                int nIndex = sName.LastIndexOf('.');
                if (nIndex >= 0)
                    sName = sName.Substring(0, nIndex);
                nIndex = sName.LastIndexOf('\\');
                if (nIndex >= 0)
                    sName = sName.Substring(nIndex + 1);

                tbxGsPrj.Text = sName;
            }
        }

        /// <summary>
        /// Selects a matching folder if the combo already has it, ignoring case. Otherwise it
        /// appends the folder and selects the new last item, so no duplicate entry is added.
        /// </summary>
        private void btnBrowse2_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog folderBrowserDlg = new FolderBrowserDialog();
            if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                string sPath = folderBrowserDlg.SelectedPath;
                string sPath_low = sPath.ToLower();
                int i, nIndex = -1;
                for (i = 0; i < cmbYjk.Items.Count; i++)
                {
                    if (string.Compare(cmbYjk.Items[i].ToString().ToLower(), sPath_low, true) == 0)
                    {
                        nIndex = i;
                        break;
                    }
                }

                if (nIndex >= 0)
                {//存在这条记录
                    cmbYjk.SelectedIndex = nIndex;
                    return;
                }

                cmbYjk.Items.Add(sPath);
                cmbYjk.SelectedIndex = cmbYjk.Items.Count - 1;
            }
        }

        private void FormReadYJK_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        /// <summary>
        /// Validates, records, then writes "YJK" as the parameter before launching sscad.exe. It
        /// waits for that program, builds the Revit model, and at the end writes an empty parameter
        /// line so the .pat file no longer carries "YJK".
        /// </summary>
        private void btnOneKeytoRevit_Click(object sender, EventArgs e)
        {
            if (!CheckData())
                return;

            //写入缓存文件
            WriteRecentFile();

            //创建一个新工程
            CreateGsPrj();

            //第一个导入
            WriteParamToPatFile("YJK");

            //启动广厦设计系统
            RunProcess(m_sSSCadPath);

            //第二个导出
            ConvertGSToRevit(false);

            //写初始计算标志
            WriteParamToPatFile("");
        }

        /// <summary>
        /// Step-by-step mode, first step: launches sscad.exe with an empty parameter line and does
        /// no Revit conversion.
        /// </summary>
        private void btnSSCad_Click(object sender, EventArgs e)
        {
            if (!CheckData())
                return;

            //写入缓存文件
            WriteRecentFile();

            //创建一个新工程
            CreateGsPrj();

            //第一个导入
            WriteParamToPatFile("");


            //启动广厦设计系统
            RunProcess(m_sSSCadPath);
        }

        /// <summary>
        /// Step-by-step mode, second step: leaves only the project path in the .pat file and
        /// converts to Revit without launching sscad.exe.
        /// </summary>
        private void btnRevit_Click(object sender, EventArgs e)
        {
            if (!CheckData())
                return;

            //写入缓存文件
            WriteRecentFile();

            //创建一个新工程
            CreateGsPrj();

            //第二个导出
            ConvertGSToRevit(false);
        }



        /// <summary>
        /// Sets OK before Close so a caller using ShowDialog receives OK.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
