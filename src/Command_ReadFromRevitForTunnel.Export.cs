/*
 * Prepares this command so the general structure conversion can call its wall, column, beam, slab
 * and axis conversion functions. It stores the application, the active document, the floor list,
 * and the column and beam family types with their section data, and these must be set before those
 * functions run. The lists are kept by reference, not copied.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel
    {
        /// <summary>
        /// 一般结构的转换(GsNetTools.Command_ReadFromRevit)借用本类的墙柱梁板轴线转换函数:
        /// 先设好文档、楼层信息和梁柱族类型及其截面数据
        /// </summary>
        internal void SetExportData(UIApplication revit, List<LayerInfo> layerInfos,
            List<FamilySymbol> colSymbols, List<GsSectData> colSectData, List<FamilySymbol> beamSymbols, List<GsSectData> beamSectData)
        {
            m_revit = revit;
            m_Doc = revit.ActiveUIDocument.Document;
            m_LayerInfo = layerInfos;
            // The floor count is taken from the list itself, so the two always agree.
            m_FloorNum = layerInfos.Count;
            m_ColFamilySymbolsList = colSymbols;
            m_ColGsSectData = colSectData;
            m_BeamFamilySymbolsList = beamSymbols;
            m_BeamGsSectData = beamSectData;
        }
    }
}
