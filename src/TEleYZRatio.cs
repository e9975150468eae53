/*
 * Writes a structural precast-ratio report to a text file for building levels the user chooses. Do
 * asks for the levels through FormLayerCopy, opens the report file and writes the header, calls
 * DoAJob, then closes the file and opens it in the configured editor. DoAJob walks the chosen
 * levels, rebuilding the graph list for each one, and lets DoARealJob fill that level's total and
 * precast volumes into per-level arrays; it then writes the per-level table, the sums and the
 * ratio. The writer, the arrays, the level index and the name list are instance state shared by
 * these methods, so Do must run first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using CyriLin;
using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.UI;

using Autodesk.Revit.DB;

using Autodesk.Revit.Attributes;

namespace PrivoNia
{
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    [JournalingAttribute(JournalingMode.NoCommandData)]
        internal class TEleYZRatio : TSelectPointElement
    {
        public TEleYZRatio()
        {
            m_sCommandName = "预制率计算书";

            m_sPrompts.Add("预制率计算书[按ESC键退出]");

            m_bAllWindow = true;
            m_bReadAxis = false;
            m_bReadWall = true;
            m_bReadCol = true;
            m_bReadBeam = true;
            m_bReadSlab = true;

            // 300 slots each; choosing more levels than that makes DoAJob index past the end, and
            // its catch turns the exception into Result.Failed with the exception text.
            m_fLayerVs = new float[300];
            m_fLayerPrecastVs = new float[300];
        }

        ~TEleYZRatio()
        {
            m_fLayerVs = null;
            m_fLayerPrecastVs = null;
            m_sToLayerNames = null;
        }

        public override Result Do(ExternalCommandData commandData,
            ref string message, ElementSet elements)
        {
            //选择哪些层
            FormLayerCopy layerForm = new FormLayerCopy("选择要统计的建筑层：", "预制率统计");
            // Cancelling the dialog, or choosing no levels, ends with Succeeded before any file is
            // created.
            if (layerForm.ShowDialog() != DialogResult.OK)
                return Result.Succeeded;
            m_sToLayerNames = layerForm.GetCopyToLayerJianNames();
            if (null == m_sToLayerNames
                || m_sToLayerNames.Count <= 0)
            {
                return Result.Succeeded;
            }

            //打开文件
            string fileName = @"C:\renvevel\renvevel_结构预制率.txt";
            // The hard-coded default path is used only when GetCurrentGsPrjPath returns false;
            // otherwise the ref string it returns loses its extension and gains the suffix, so
            // X.prj becomes X_结构预制率.txt, and a path with no dot ends the command before anything
            // is written.
            if (TGsGlobal.WStates.GraphGroup.GetCurrentGsPrjPath(ref fileName))
            {
                int iPos = fileName.LastIndexOf(".");
                if (iPos < 0)
                    return Result.Succeeded;
                fileName = fileName.Substring(0, iPos);
                fileName += "_结构预制率.txt";
            }
            // Creating the folder first keeps the StreamWriter constructor from failing on a
            // missing directory; with append false it overwrites any earlier report.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            m_streamWriter = new StreamWriter(fileName, false);

            //表头
            m_streamWriter.WriteLine("====================================================================\n");
            m_streamWriter.WriteLine("                       预制率计算书\n");
            m_streamWriter.WriteLine("====================================================================\n");
            m_streamWriter.WriteLine("  计算程序:  Revit结构BIM正向设计系统PrivoNia\n");
            m_streamWriter.WriteLine("  开发单位:  示例软件\n");
            DateTime dtNow = DateTime.Now;
            // The F specifier prints the full date and the long time in the current culture.
            string sTemp = string.Format("  计算时间:  {0:F}\n", dtNow);
            m_streamWriter.WriteLine(sTemp);
            m_streamWriter.WriteLine("--------------------------------------------------------------------\n");
            m_streamWriter.WriteLine("  项目名称:\n");
            m_streamWriter.WriteLine("  设计单位:\n");
            m_streamWriter.WriteLine("  设计:\n");
            m_streamWriter.WriteLine("  审核:\n");
            m_streamWriter.WriteLine("  审定:\n");
            m_streamWriter.WriteLine("--------------------------------------------------------------------\n");

            // DoAJob reports errors through message instead of throwing, so the file is still
            // closed and opened below even when the result is Failed.
            Result resu = DoAJob(commandData, ref message, elements);

            m_streamWriter.Close();
            // The program named by TGsGlobal.Application.Editor is launched with the report path
            // as its argument.
            WinAPI.ShellExecute(IntPtr.Zero, "open",
                TGsGlobal.Application.Editor, fileName,
                null, WinAPI.SHOWWINDOW.SW_SHOWNORMAL);
            return resu;
        }

        public override Result DoAJob(ExternalCommandData commandData,
            ref string message, ElementSet elements)
        {
            // Without an active m_ptransAction the job returns Succeeded, and the report holds
            // only the header.
            if (null == TGsGlobal.States.m_ptransAction)
                return Result.Succeeded;

            Level uplevel = null;
            try
            {
                m_iGeoLayerNo = 0;
                foreach (string sToLayerName in m_sToLayerNames)
                {
                    // Both slots for this level are zeroed before DoARealJob fills them through
                    // ref, so values from an earlier run never carry over.
                    m_fLayerVs[m_iGeoLayerNo] = m_fLayerPrecastVs[m_iGeoLayerNo] = 0.0F;
                    TLayerInform layerInform = TGsGlobal.States.GetLayerInformForJianName(sToLayerName);
                    TLayerInform downLayerInform = TGsGlobal.States.GetDownLayerInform(layerInform);
                    uplevel = (Autodesk.Revit.DB.Level)layerInform.m_ele;
                    // Both m_ele values are cast to Level, so anything else stored there throws
                    // and ends in the catch.
                    Autodesk.Revit.DB.Level downlevel = (Autodesk.Revit.DB.Level)downLayerInform.m_ele;
                    // The graph list is cleared and formed again for each uplevel before
                    // DoARealJob works on that level.
                    DeleteGraphListNode();
                    FormGraphListNode(commandData, uplevel);
                    DoARealJob(downlevel, uplevel);
                    m_iGeoLayerNo++;
                }//foreach

                // The index restarts at zero, so this second loop reads the slots in the same
                // order the first loop filled them.
                m_iGeoLayerNo = 0;
                float fTotal = 0.0F, fPrecastTotal = 0.0F;
                string sTemp;
                m_streamWriter.WriteLine("\n");
                m_streamWriter.WriteLine("各建筑层体积和面积统计:\n");
                m_streamWriter.WriteLine("  序 号        建筑层号  总体积(m3)  预制体积(m3)\n");
                foreach (string sToLayerName in m_sToLayerNames)
                {
                    uplevel = (Autodesk.Revit.DB.Level)(TGsGlobal.States.GetLayerInformForJianName(sToLayerName)).m_ele;
                    // Right-aligned columns: the sequence number in 5 characters, the level name
                    // in 14, the volumes with three decimals in 12 and 14; for example, 12.3456
                    // total and 4.5 precast print as 12.346 and 4.500.
                    sTemp = string.Format("  {0,5}{1,14}{2,12:F3}{3,14:F3}\n",
                        m_iGeoLayerNo + 1, uplevel.Name,
                        m_fLayerVs[m_iGeoLayerNo], m_fLayerPrecastVs[m_iGeoLayerNo]);
                    m_streamWriter.WriteLine(sTemp);

                    fTotal += m_fLayerVs[m_iGeoLayerNo];
                    fPrecastTotal += m_fLayerPrecastVs[m_iGeoLayerNo];
                    m_iGeoLayerNo++;
                }//foreach

                m_streamWriter.WriteLine("---------------------------------------------------------------\n");
                sTemp = string.Format("  合计:                {0,12:F3}{1,14:F3}\n", fTotal, fPrecastTotal);
                m_streamWriter.WriteLine(sTemp);
                m_streamWriter.WriteLine("\n");
                
                float fRatio;
                // A total at or below 0.001 gives a ratio of 0 instead of dividing by a near-zero
                // value.
                if (fTotal > 0.001F)
                    fRatio = fPrecastTotal / fTotal;
                else
                    fRatio = 0.0F;
                // P2 multiplies by 100 and keeps two decimals, so 30 precast over 120 total gives
                // 0.25, printed as 25.00 with a percent sign.
                sTemp = string.Format("  预制率=预制体积/总体积={0:P2}\n", fRatio);
                m_streamWriter.WriteLine(sTemp);

                m_sToLayerNames.Clear();
                AfterDoRealJob();
            }
            catch (Exception ex)
            {
                // An exception stops the report part-way; lines already written stay in the file,
                // and the text goes back to the caller in message.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }//DoAJob

        protected override void DoARealJob(Autodesk.Revit.DB.Level downlevel,
            Autodesk.Revit.DB.Level uplevel)
        {
            // The true call before the volume query and the false call after it bracket
            // GetYZRatioInform, and both apply to this uplevel only.
            TGsGlobal.States.GraphGroup.ChangeSlabLinkOrderOfConnection(uplevel, true);
            // Writes its detail lines straight into the shared report stream and returns the
            // level's volumes through ref into the slots for the current index.
            TGsGlobal.States.GraphGroup.GetYZRatioInform(uplevel, downlevel,
                m_streamWriter, ref m_fLayerVs[m_iGeoLayerNo], ref m_fLayerPrecastVs[m_iGeoLayerNo]);
            TGsGlobal.States.GraphGroup.ChangeSlabLinkOrderOfConnection(uplevel, false);
        }//DoARealJob

        /// <summary>
        /// Assigned only in Do, so DoAJob and DoARealJob rely on Do having opened it.
        /// </summary>
        StreamWriter m_streamWriter;
        private float[] m_fLayerVs, m_fLayerPrecastVs;
        /// <summary>
        /// One index shared by both arrays, advanced once per level in each loop of DoAJob.
        /// </summary>
        private int m_iGeoLayerNo;
        private List<string> m_sToLayerNames;
    }//class TEleYZRatio
}//namespace PrivoNia
