/*
 * Runs as a Revit external command. Execute hands over to the virtual Do, which clears the issue
 * list, runs ConvertGSFromRevit and shows a completion message only when it succeeded with nothing
 * to report. The conversion fills the dialog with column and framing family types, then takes the
 * project path and layers from it. It initialises CssCadInterface, and for each checked layer it
 * adds walls, columns, beams, slabs and grids through a Command_ReadFromRevitForTunnel before
 * writing that layer. Problems collect in m_ErrInfos without stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrivoNia;

namespace GsNetTools
{
    /// <summary>
    /// Revit模型转换为GS数据(墙、柱、梁、板、轴线, 逐建层写入GS工程), 整体制作/计算等命令的基类
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.UsingCommandData)]
    public class Command_ReadFromRevit : IExternalCommand
    {
        /// <summary>
        /// GS工程文件名(对话框确认后的.prj路径)
        /// </summary>
        public string m_sPath = "";
        /// <summary>
        /// 转换中出现的问题(不中断转换), 由CheckResult报告
        /// </summary>
        protected List<string> m_ErrInfos = new List<string>();

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            return Do(commandData);
        }

        public virtual Result Do(ExternalCommandData commandData)
        {
            // Issues from an earlier run are dropped, so CheckResult reports only this one.
            ClearErrInfo();
            bool bNoError = true;
            Result rslt = ConvertGSFromRevit(commandData, ref bNoError);
            // When bNoError is false the conversion has already shown its issues, and the short
            // circuit keeps them from being shown twice. When there are issues but no failure,
            // CheckResult shows them in place of the completion message.
            if (rslt == Result.Succeeded && bNoError && !CheckResult())
            {
                MessageBox.Show("模型转换完成!");
            }
            return rslt;
        }

        public void ClearErrInfo()
        {
            m_ErrInfos.Clear();
        }

        /// <summary>
        /// 有问题时列出并返回true
        /// </summary>
        public bool CheckResult()
        {
            if (m_ErrInfos.Count == 0)
            {
                return false;
            }
            StringBuilder sb = new StringBuilder();
            // At most 30 issues are listed. With 45 issues the box shows the first 30 and a line
            // giving the total of 45.
            foreach (string sErr in m_ErrInfos.Take(30))
            {
                sb.AppendLine(sErr);
            }
            if (m_ErrInfos.Count > 30)
            {
                sb.AppendLine("...(共" + m_ErrInfos.Count + "条)");
            }
            MessageBox.Show(sb.ToString(), "转换提示");
            return true;
        }

        /// <summary>
        /// Keeps only elements that are both of the given class and in the given category, such as
        /// family instances that are structural columns.
        /// </summary>
        private static FilteredElementCollector Collect(Document doc, Type type, BuiltInCategory category)
        {
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.WherePasses(new LogicalAndFilter(new ElementClassFilter(type), new ElementCategoryFilter(category)));
            return collector;
        }

        /// <summary>
        /// 打开转换对话框(工程、建层、构件和截面), 把选中的建层逐层写入GS工程;
        /// 不能转换时bNoError为false
        /// </summary>
        public Result ConvertGSFromRevit(ExternalCommandData commandData, ref bool bNoError)
        {
            UIApplication revit = commandData.Application;
            Document doc = revit.ActiveUIDocument.Document;
            // The command data and the active document go into the shared global state before the
            // dialog is created.
            TGsGlobal.States.GraphGroup.m_commandData = commandData;
            TGsGlobal.States.GraphGroup.m_activeUIDocument = revit.ActiveUIDocument;

            FormWriteRENVEVEL dlg = new FormWriteRENVEVEL();
            dlg.m_revit = revit;
            dlg.m_document = doc;
            // The dialog's column and beam family symbol lists and section data are filled from
            // the model before Initialize and ShowDialog.
            RENVEVEL.GetAllFamilyTypes(ref dlg.m_colGsSectData, ref dlg.m_colFamilyies, ref dlg.m_colFamilySymbols,
                Collect(doc, typeof(FamilyInstance), BuiltInCategory.OST_StructuralColumns));
            RENVEVEL.GetAllFamilyTypes(ref dlg.m_beamGsSectData, ref dlg.m_beamFamilies, ref dlg.m_beamFamilySymbols,
                Collect(doc, typeof(FamilyInstance), BuiltInCategory.OST_StructuralFraming));
            if (!dlg.Initialize() || dlg.ShowDialog() != DialogResult.OK)
            {
                return Result.Cancelled;
            }
            m_sPath = dlg.m_sPrjFileName;

            // 楼层: 构件的"结构标识"与层名相同
            List<LayerInfo> layerInfos = new List<LayerInfo>();
            foreach (LayerInfo info in dlg.m_LayerInfos)
            {
                LayerInfo layerInfo = info;
                layerInfo.sTopLayerName = info.sLayerName;
                layerInfos.Add(layerInfo);
            }
            // With no layer checked the issue is reported at once and the command still returns
            // Succeeded. Because bNoError is false, Do does not show the completion message.
            if (!layerInfos.Any(l => l.bChecked))
            {
                m_ErrInfos.Add("没有选择要转换的楼层");
                bNoError = false;
                CheckResult();
                return Result.Succeeded;
            }

            Command_ReadFromRevitForTunnel cConvert = new Command_ReadFromRevitForTunnel();
            cConvert.SetExportData(revit, layerInfos, dlg.m_colFamilySymbols, dlg.m_colGsSectData, dlg.m_beamFamilySymbols, dlg.m_beamGsSectData);

            // 去掉扩展名的工程名
            string sPrjName = m_sPath.Length > 4 && m_sPath[m_sPath.Length - 4] == '.' ? m_sPath.Substring(0, m_sPath.Length - 4) : m_sPath;
            // sPrjName drops a four-character extension: "model.prj" gives "model", while "model"
            // and "a.gsprj" stay as they are. CssCadInterface is initialised before the layer info
            // is set and before any layer is written.
            CssCadInterface.InitRENVEVEL(sPrjName);
            cConvert.SetGSLayerInfo();

            FilteredElementCollector collectorWall = Collect(doc, typeof(Wall), BuiltInCategory.OST_Walls);
            FilteredElementCollector collectorCol = Collect(doc, typeof(FamilyInstance), BuiltInCategory.OST_StructuralColumns);
            FilteredElementCollector collectorBeam = Collect(doc, typeof(FamilyInstance), BuiltInCategory.OST_StructuralFraming);
            FilteredElementCollector collectorSlab = Collect(doc, typeof(Floor), BuiltInCategory.OST_Floors);
            FilteredElementCollector collectorAxis = new FilteredElementCollector(doc).OfClass(typeof(Grid));
            // Both parameter objects are created once and passed by reference to every layer and
            // member kind, so whatever one Add call leaves in them carries over to the next.
            CssCadInterface.CGSIOParam GSIOParam = new CssCadInterface.CGSIOParam();
            CssCadInterface.CGSIOParamAxisNo GSIOParamAxisNo = new CssCadInterface.CGSIOParamAxisNo();

            for (int i = 0; i < layerInfos.Count; i++)
            {
                if (!layerInfos[i].bChecked)
                {
                    continue;
                }
                int iStdLayerNo;
                string sStd = layerInfos[i].sStdLayerName ?? "";
                // The standard layer number is the integer after the first three characters, so
                // "ABC12" gives 12. A name of three characters or fewer, or one with a non-integer
                // rest, is reported and the layer is skipped without setting bNoError false.
                if (sStd.Length <= 3 || !int.TryParse(sStd.Substring(3), out iStdLayerNo))
                {
                    m_ErrInfos.Add(layerInfos[i].sLayerName + ": 标准层名\"" + sStd + "\"不对, 未转换");
                    continue;
                }
                // An exception from any Add call is recorded with the layer name and skips the
                // remaining member kinds of that layer, but the layer is still written below. The
                // index i also counts unchecked layers.
                try
                {
                    if (dlg.m_bReadWall)
                    {
                        cConvert.AddGsWall(collectorWall, ref GSIOParam, i);
                    }
                    if (dlg.m_bReadCol)
                    {
                        cConvert.AddGsColumn(collectorCol, ref GSIOParam, i);
                    }
                    if (dlg.m_bReadBeam)
                    {
                        cConvert.AddGsBeam(collectorBeam, ref GSIOParam, i);
                    }
                    if (dlg.m_bReadSlab)
                    {
                        cConvert.AddGsSlab(collectorSlab, ref GSIOParam, i);
                    }
                    if (dlg.m_bReadAxis)
                    {
                        cConvert.AddGsAxis(collectorAxis, ref GSIOParam, ref GSIOParamAxisNo, i);
                    }
                }
                catch (Exception ex)
                {
                    m_ErrInfos.Add(layerInfos[i].sLayerName + ": " + ex.Message);
                }
                // A failed write marks the run as failed, but the loop goes on with the remaining
                // layers.
                if (!CssCadInterface.WriteGSData(iStdLayerNo))
                {
                    m_ErrInfos.Add(layerInfos[i].sLayerName + ": 写入标准层" + iStdLayerNo + "失败");
                    bNoError = false;
                }
            }
            // 不能继续时在此报告, 调用者随即返回
            if (!bNoError)
            {
                CheckResult();
            }
            return Result.Succeeded;
        }
    }
}
