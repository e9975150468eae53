/*
 * Four Revit external commands share one flow. Each calls ConvertGSFromRevit with a ref error flag
 * and stops early if it fails or reports errors. Otherwise it hands the work to executables in
 * TGsGlobal.Application.RenveVelDir through one fixed exchange file, c:\renvevel\renvevel.pat.
 * Before sscad.exe is launched, the file holds the project path from m_sPath plus a mode word
 * ("GSSAP", "YJModel" or "ShenTuModel"); after the tools exit it is rewritten with the path alone.
 * Every launch blocks until the child exits, and TEleCalc adds an "AutoClose" mode and two more
 * executables before CheckResult is consulted.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using GsNetObjects;
using GsNetControlLibrary;
using PrivoNiaTools;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Diagnostics;

namespace PrivoNia
{
    /// <summary>
    ///  整体制作
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleGssapOut : Command_ReadFromRevit
    {

        /// <summary>
        /// Converts the model and writes the project path with the "GSSAP" mode word. It then
        /// launches sscad.exe and blocks until it exits, resets the file to the path alone, and
        /// shows the success message depending on CheckResult.
        /// </summary>
        public override Autodesk.Revit.UI.Result Do(ExternalCommandData commandData)
        {
            ClearErrInfo();

            //  转换
            bool bNoError = true;
            // The flag is passed by ref so conversion can report errors through it separately from
            // the Result it returns; any Result other than Succeeded goes straight back to Revit.
            Autodesk.Revit.UI.Result rslt = ConvertGSFromRevit(commandData, ref bNoError);
            if (rslt != Autodesk.Revit.UI.Result.Succeeded)
            {
                return rslt;
            }
            // Errors reported through the flag end the command with Succeeded, so no external
            // program runs and the exchange file is not touched.
            if (!bNoError)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            WriteGsPrjPathToPatFile();
            // Both writers open the file for overwrite, so this call replaces the path-only text
            // just written with two CRLF-terminated lines. For example, with m_sPath "P" the file
            // becomes "P\r\nGSSAP\r\n".
            WriteParamToPatFile("GSSAP");

            //  打开GSCAD
            string cmdStr = TGsGlobal.Application.RenveVelDir + "\\sscad.exe";
            // RunProcess waits for sscad.exe to exit, so the rewrite below happens only after that
            // program has finished.
            RunProcess(cmdStr);

            // Once sscad.exe has exited, this drops the mode word and leaves the file holding just
            // the project path, with no trailing newline.
            WriteGsPrjPathToPatFile();

            //  检查计算结果
            if (!CheckResult())
            {
                // Shown only when CheckResult returns false; a true result ends the command
                // without a message.
                MessageBox.Show("成功生成GSSAP计算数据");
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        /// Returns m_sPath as is, and both writers read it on every call; a null path makes
        /// StreamWriter.Write write nothing, leaving an empty first line.
        /// </summary>
        private string GetGsPrjPath()
        {
            return m_sPath;
        }
        /// <summary>
        /// Replaces the whole exchange file with the project path alone, with no newline after it.
        /// </summary>
        private void WriteGsPrjPathToPatFile()
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                // Passing false for append discards any earlier content. If the file cannot be
                // opened, for example because the folder is missing, the method returns without
                // writing anything or showing an error.
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
            }
            catch (Exception)
            {
            }

            // Close flushes the buffered text to disk. It still runs when Write threw, because
            // that exception is swallowed above.
            file.Close();
        }

        /// <summary>
        /// Does the same overwrite as WriteGsPrjPathToPatFile but writes two lines, the path and
        /// then param, each ending in CRLF.
        /// </summary>
        private void WriteParamToPatFile(string param)
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
                file.Write("\r\n");
                file.Write(param);
                file.Write("\r\n");
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        /// <summary>
        /// Starts sPath and blocks the calling thread until that process exits. A launch failure is
        /// shown in an error box captioned for this command and then ignored, so Do carries on with
        /// its next steps.
        /// </summary>
        private void RunProcess(string sPath)
        {
            string exeName = sPath;

            try
            {
                // Process.Start returns null when no new process is started, and then there is
                // nothing to wait for.
                Process exep = Process.Start(exeName);
                if (exep != null)
                {
                    exep.WaitForExit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "生成GSSAP数据",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    ///  整体计算
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleCalc : Command_ReadFromRevit
    {

        /// <summary>
        /// Runs the same conversion and sscad.exe step as the GSSAP command, followed by a chain of
        /// blocking launches. After sscad.exe exits, the file is rewritten with "AutoClose",
        /// NSSLAB.exe runs, and then GSSap64.exe runs with fixed arguments. Only after all three is
        /// the file reset to the path alone.
        /// </summary>
        public override Autodesk.Revit.UI.Result Do(ExternalCommandData commandData)
        {
            ClearErrInfo();

            //  转换
            bool bNoError = true;
            Autodesk.Revit.UI.Result rslt = ConvertGSFromRevit(commandData, ref bNoError);
            if (rslt != Autodesk.Revit.UI.Result.Succeeded)
            {
                return rslt;
            }
            if (!bNoError)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            WriteGsPrjPathToPatFile();
            WriteParamToPatFile("GSSAP");

            //  打开GSCAD
            string cmdStr = TGsGlobal.Application.RenveVelDir + "\\sscad.exe";
            RunProcess(cmdStr);

            // Replaces the "GSSAP" mode left from the sscad.exe step, so NSSLAB.exe starts with
            // the path plus "AutoClose" in the file.
            WriteParamToPatFile("AutoClose");
            string cal = TGsGlobal.Application.RenveVelDir + "\\NSSLAB.exe";
            // Uses the single-argument overload, so NSSLAB.exe starts with no command-line
            // arguments and must exit before GSSap64.exe is launched.
            RunProcess(cal);

            string cal2 = TGsGlobal.Application.RenveVelDir + "\\GSSap64.exe";
            // The argument string is passed verbatim. The exchange file still holds the
            // "AutoClose" content while GSSap64.exe runs.
            RunProcess(cal2, "/c 1 /a close");

            // Runs only after all three executables have exited or failed to start.
            WriteGsPrjPathToPatFile();

            //  检查计算结果
            if (!CheckResult())
            {
                // As in the other commands, this message appears only when CheckResult returns
                // false.
                MessageBox.Show("计算完毕!");
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private string GetGsPrjPath()
        {
            return m_sPath;
        }
        private void WriteGsPrjPathToPatFile()
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        private void WriteParamToPatFile(string param)
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
                file.Write("\r\n");
                file.Write(param);
                file.Write("\r\n");
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        private void RunProcess(string sPath)
        {
            string exeName = sPath;

            try
            {
                Process exep = Process.Start(exeName);
                if (exep != null)
                {
                    exep.WaitForExit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "计算",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Works like the single-argument overload, but passes arguments to the process.
        /// </summary>
        private void RunProcess(string sPath, string arguments)
        {
            string exeName = sPath;

            try
            {
                Process exep = Process.Start(exeName, arguments);
                if (exep != null)
                {
                    exep.WaitForExit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "计算",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    ///  整体制作
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleYjkOut : Command_ReadFromRevit
    {

        /// <summary>
        /// Identical to the GSSAP command except that the mode word written before sscad.exe is
        /// "YJModel", and the message and error caption differ.
        /// </summary>
        public override Autodesk.Revit.UI.Result Do(ExternalCommandData commandData)
        {
            ClearErrInfo();

            //  转换
            bool bNoError = true;
            Autodesk.Revit.UI.Result rslt = ConvertGSFromRevit(commandData, ref bNoError);
            if (rslt != Autodesk.Revit.UI.Result.Succeeded)
            {
                return rslt;
            }
            if (!bNoError)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            WriteGsPrjPathToPatFile();
            // The second line of the file is "YJModel" while sscad.exe runs.
            WriteParamToPatFile("YJModel");

            //  打开GSCAD
            string cmdStr = TGsGlobal.Application.RenveVelDir + "\\sscad.exe";
            RunProcess(cmdStr);

            // Drops "YJModel" once sscad.exe has exited, leaving only the path.
            WriteGsPrjPathToPatFile();

            //  检查计算结果
            if (!CheckResult())
            {
                MessageBox.Show("成功生成YJK计算数据");
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private string GetGsPrjPath()
        {
            return m_sPath;
        }
        private void WriteGsPrjPathToPatFile()
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                // All four commands write this same fixed path, so whichever command ran last
                // decides the file's content.
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        private void WriteParamToPatFile(string param)
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
                file.Write("\r\n");
                file.Write(param);
                file.Write("\r\n");
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        private void RunProcess(string sPath)
        {
            string exeName = sPath;

            try
            {
                // Blocks Revit's command until sscad.exe exits, because Do keeps no handle to the
                // process after this call.
                Process exep = Process.Start(exeName);
                if (exep != null)
                {
                    exep.WaitForExit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "生成YJK模型",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    ///  审图协提资料制作
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class TEleShenTuOut : Command_ReadFromRevit
    {

        /// <summary>
        /// Identical to the GSSAP command except that the mode word is "ShenTuModel", and the
        /// message and caption refer to review data.
        /// </summary>
        public override Autodesk.Revit.UI.Result Do(ExternalCommandData commandData)
        {
            ClearErrInfo();

            //  转换
            bool bNoError = true;
            Autodesk.Revit.UI.Result rslt = ConvertGSFromRevit(commandData, ref bNoError);
            if (rslt != Autodesk.Revit.UI.Result.Succeeded)
            {
                return rslt;
            }
            if (!bNoError)
            {
                return Autodesk.Revit.UI.Result.Succeeded;
            }

            WriteGsPrjPathToPatFile();
            // The second line of the file is "ShenTuModel" while sscad.exe runs.
            WriteParamToPatFile("ShenTuModel");

            //  打开GSCAD
            string cmdStr = TGsGlobal.Application.RenveVelDir + "\\sscad.exe";
            RunProcess(cmdStr);

            // Runs after sscad.exe has exited or failed to start, since a launch error is only
            // shown and does not stop Do.
            WriteGsPrjPathToPatFile();

            //  检查计算结果
            if (!CheckResult())
            {
                MessageBox.Show("成功生成审图数据");
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

        private string GetGsPrjPath()
        {
            return m_sPath;
        }
        private void WriteGsPrjPathToPatFile()
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        private void WriteParamToPatFile(string param)
        {
            string sFile = GetGsPrjPath();

            System.IO.StreamWriter file = null;
            try
            {
                // Uses the system's default ANSI code page through Encoding.Default, the same
                // encoding as the other commands, so a path with non-ASCII characters is written
                // in that code page.
                file = new System.IO.StreamWriter("c:\\renvevel\\renvevel.pat", false, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                return;
            }

            try
            {
                file.Write(sFile);
                file.Write("\r\n");
                file.Write(param);
                file.Write("\r\n");
            }
            catch (Exception)
            {
            }

            file.Close();
        }

        private void RunProcess(string sPath)
        {
            string exeName = sPath;

            try
            {
                // A process that exits immediately still returns here without error, and the next
                // step runs at once.
                Process exep = Process.Start(exeName);
                if (exep != null)
                {
                    exep.WaitForExit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "生成审图数据",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
