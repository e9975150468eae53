using System;
using System.Collections.Generic;
using Form = System.Windows.Forms.Form;
using DialogResult = System.Windows.Forms.DialogResult;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //清除本层楼板的板钢筋施工图参数(AddSlabSteelShareParams所加)
        public void SetSlabSteelNull(Level pLevel)
        {
            if (m_pSlabHead == null) return;
            string[] szTitles = { "板底钢筋字串", "板面钢筋字串" };
            foreach (TGraph pSlab in m_pSlabHead)
                if (pSlab.IsLayerGraph(pLevel))
                    SetElePropertyNull(pSlab.m_ele, szTitles);
        }

        //在视图中隐藏本层虚板(板厚为0)
        public void HideVirtualSlab(Level pLevel, View pView)
        {
            List<ElementId> pIds = new List<ElementId>();
            if (m_pSlabHead != null)
                foreach (TGraph pSlab in m_pSlabHead)
                {
                    if (pSlab.m_ele == null || !pSlab.IsLayerGraph(pLevel)) continue;
                    Parameter pThick = pSlab.m_ele.get_Parameter(PrivoNiaSlab.FLOORATTR_THICKNESS_PARAM);
                    if (pThick != null && Math.Abs(pThick.AsDouble()) < 0.001)
                        pIds.Add(pSlab.m_ele.Id);
                }
            HideElementsInView(pIds, pView);
        }

        //在视图中隐藏本层虚梁(梁宽不大于0.1)
        public void HideVirtualBeam(Level pLevel, View pView)
        {
            List<ElementId> pIds = new List<ElementId>();
            if (m_pBeamHead != null)
                foreach (TGraph pBeam in m_pBeamHead)
                    if (pBeam.m_ele != null && pBeam.IsLayerGraph(pLevel) && pBeam.GetB() <= 0.1f)
                        pIds.Add(pBeam.m_ele.Id);
            HideElementsInView(pIds, pView);
        }

        private void HideElementsInView(List<ElementId> pIds, View pView)
        {
            if (pView == null)
                pView = m_activeUIDocument.Document.ActiveView;
            if (pIds.Count > 0 && pView != null)
                pView.HideElements(pIds);
        }

        /// <summary>
        /// 分段梁墙: the walls and beams of pLevel are cut at every column, wall and beam.
        /// </summary>
        public void BreakAllBeamAndWall(Level pLevel)
        {
            GetColHeadFromRevit(pLevel);
            GetWallHeadFromRevit(pLevel);
            GetBeamHeadFromRevit(pLevel);
            FormWallAndBeamLinkCol(pLevel, null);
            BreakWallAndBeamForAllColumn(pLevel, null);
            BreakWallAndBeamForAllWall(pLevel, null);
            BreakBeamAndBeamForAllBeam(pLevel, null);
        }

        //选择型钢库截面: 返回库名和截面名
        public bool SelectShapedLibSize(out string sLibName, out string sSectName, bool bIsColumn, Form parent, bool bAtPoint, int x, int y)
        {
            sLibName = sSectName = "";
            using (FormShapedLib pForm = new FormShapedLib(bIsColumn, parent, bAtPoint, x, y))
            {
                if (pForm.ShowDialog(parent) != DialogResult.OK) return false;
                sLibName = pForm.CurLibName;
                sSectName = pForm.CurSizeName;
            }
            return sLibName.Length > 0 && sSectName.Length > 0;
        }
    }
}
