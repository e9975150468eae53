/*
 * Declares the state of a Revit external command: a path, switches for which element kinds to
 * read, column and beam family and symbol lists with their section data, and layer records that
 * sort by height.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
namespace PrivoNia
{
    public partial class Command_ReadFromRevitForTunnel : IExternalCommand
    {
        public Command_ReadFromRevitForTunnel()
        {
        }
        public string m_sPath = "";
        public bool m_bReadCol = true;
        public bool m_bReadBeam = true;
        public bool m_bReadAxis = true;
        public bool m_bReadWall = true;
        public bool m_bReadWallHole = true;
        public bool m_bReadSlab = true;

        public List<LayerInfo> m_LayerInfo = new List<LayerInfo>();

        private List<Family> m_ColFamilysList = new List<Family>();
        private List<FamilySymbol> m_ColFamilySymbolsList = new List<FamilySymbol>();
        private List<Family> m_BeamFamilysList = new List<Family>();
        private List<FamilySymbol> m_BeamFamilySymbolsList = new List<FamilySymbol>();

        private List<GsSectData> m_ColGsSectData = new List<GsSectData>();
        private List<GsSectData> m_BeamGsSectData = new List<GsSectData>();

        /// <summary>
        /// Static, so the sorted levels are shared by every instance and outlive a single command
        /// object.
        /// </summary>
        public static SortedList m_levels = new SortedList();
        public List<TRevitLayerInfo> m_RevitLayerInfos = new List<TRevitLayerInfo>();

        public class TRevitLayerInfo : IComparable
        {
            public string sJianName { get; set; }
            public float fHeight { get; set; }

            /// <summary>
            /// Returns -1 only when this height is lower and 1 otherwise, so it never returns 0:
            /// 3.0 against 3.0 gives 1. Any argument that is not a TRevitLayerInfo makes other
            /// null, and reading its fHeight then throws.
            /// </summary>
            public int CompareTo(object obj)
            {
                TRevitLayerInfo other = obj as TRevitLayerInfo;

                if (this.fHeight < other.fHeight)
                {
                    return -1;
                }
                return 1;
            }
        }
        
        private readonly string m_sParameterName = "结构标识";
    }
}
