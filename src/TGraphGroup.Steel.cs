/*
 * Works on the member lists of one level for steel drawings: it clears slab steel parameters,
 * hides near-zero slabs and beams in a view, cuts walls and beams at their crossings, picks a
 * section from the steel section library, and writes and tags beam and column-wall steel. Members
 * come from m_pSlabHead, m_pBeamHead, m_pColHead and m_pWallHead and are filtered by IsLayerGraph.
 * The design-side continuous beams and column-walls come from TGsGlobal.WStates.GraphGroup. Both
 * hide methods collect element ids and send them through HideElementsInView. FormBeamSteel and
 * FormColWallSteel resolve the level from a layer number and do nothing when no level matches.
 */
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
            // With no slab list nothing is cleared; otherwise only the slabs on pLevel are
            // touched.
            if (m_pSlabHead == null) return;
            // These must match the names bound by AddSlabSteelShareParams so that exactly those
            // parameters are emptied.
            string[] szTitles = { "板底钢筋字串", "板面钢筋字串" };
            foreach (TGraph pSlab in m_pSlabHead)
                if (pSlab.IsLayerGraph(pLevel))
                    SetElePropertyNull(pSlab.m_ele, szTitles);
        }

        //在视图中隐藏本层虚板(板厚为0)
        public void HideVirtualSlab(Level pLevel, View pView)
        {
            // The thickness is compared with 0.001 in the parameter's own units. A slab without
            // the thickness parameter, or without an element, stays visible.
            List<ElementId> pIds = new List<ElementId>();
            if (m_pSlabHead != null)
                foreach (TGraph pSlab in m_pSlabHead)
                {
                    if (pSlab.m_ele == null || !pSlab.IsLayerGraph(pLevel)) continue;
                    Parameter pThick = pSlab.m_ele.get_Parameter(PrivoNiaSlab.FLOORATTR_THICKNESS_PARAM);
                    if (pThick != null && Math.Abs(pThick.AsDouble()) < 0.001)
                        pIds.Add(pSlab.m_ele.Id);
                }
            // This runs even when no slab qualified; the helper skips the call to HideElements for
            // an empty list.
            HideElementsInView(pIds, pView);
        }

        //在视图中隐藏本层虚梁(梁宽不大于0.1)
        public void HideVirtualBeam(Level pLevel, View pView)
        {
            List<ElementId> pIds = new List<ElementId>();
            // A beam counts as virtual when GetB() is at most 0.1 in member units. For example, a
            // width of 0.1 is hidden and a width of 0.12 is not.
            if (m_pBeamHead != null)
                foreach (TGraph pBeam in m_pBeamHead)
                    if (pBeam.m_ele != null && pBeam.IsLayerGraph(pLevel) && pBeam.GetB() <= 0.1f)
                        pIds.Add(pBeam.m_ele.Id);
            HideElementsInView(pIds, pView);
        }

        /// <summary>
        /// With a null view the document's active view is used. HideElements is called only when
        /// there is at least one id and a view to hide them in.
        /// </summary>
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
            // The three Get calls load the level's columns, walls and beams from Revit into the
            // member lists. The link and break steps that follow then walk those lists in this
            // order: link walls and beams to columns, cut at columns, cut at walls, and finally
            // cut beams at beams.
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
            // Both out values are reset first, so a cancelled dialog leaves empty names.
            sLibName = sSectName = "";
            using (FormShapedLib pForm = new FormShapedLib(bIsColumn, parent, bAtPoint, x, y))
            {
                // Any dialog result other than OK returns false and keeps the names empty.
                if (pForm.ShowDialog(parent) != DialogResult.OK) return false;
                sLibName = pForm.CurLibName;
                sSectName = pForm.CurSizeName;
            }
            // A pick counts only when both the library name and the section name are non-empty.
            return sLibName.Length > 0 && sSectName.Length > 0;
        }
        /// <summary>
        /// 梁钢筋施工图: every span bound to a beam of the level (FormOnBeam) writes its notation
        /// into the beam's parameters and, with a view, tags the continuous beam number and the span
        /// steel on it. Virtual beams are hidden in the view and in the template view.
        /// </summary>
        public void FormBeamSteel(View pView, short oGeolayerNo, bool bGraphTemplate, bool bGraphSteelWorkingDrawing)
        {
            // An unknown layer number returns before anything is written or hidden.
            Level level = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (level == null) return;
            // Both the Revit beam list and the design-side continuous beam list are needed; if
            // either is missing, only the hiding at the end runs.
            TLinkedList<TContBeam> pContHead = TGsGlobal.WStates.GraphGroup.ContBeamHead;
            if (m_pBeamHead != null && pContHead != null)
            {
                foreach (TContBeam pContBeam in pContHead)
                {
                    // Continuous beams with no spans are skipped.
                    if (pContBeam.BeamHead == null || pContBeam.BeamHead.First == null) continue;
                    // oSpanNo numbers the spans from 1 in BeamHead order. bNumbered makes the
                    // continuous-beam number appear only once for the whole beam.
                    short oSpanNo = 0;
                    bool bNumbered = false;
                    foreach (TWBeam pWBeam in pContBeam.BeamHead)
                    {
                        oSpanNo++;
                        // The flag is 1 for the first span, 2 for the last and 0 for an inner
                        // span. A single-span beam is both first and last, so it gets 1 + 2 = 3.
                        sbyte chHeadTailFlag = (sbyte)((pWBeam == pContBeam.BeamHead.First.Value ? 1 : 0) + (pWBeam == pContBeam.BeamHead.Last.Value ? 2 : 0));
                        float fWAngle = pWBeam.GetBeamAngle();
                        bool bTagged = false;
                        foreach (TGraph pGraph in m_pBeamHead)
                        {
                            TBeam pBeam = pGraph as TBeam;
                            // Every Revit beam on this level that is bound to this span is
                            // processed, so a span split into several pieces writes parameters on
                            // each piece.
                            if (pBeam == null || pBeam.m_pWBeam != pWBeam || !pBeam.IsLayerGraph(level)) continue;
                            // The absolute angle difference is taken modulo 360. A result under 90
                            // or over 270 means the member and the span point the same way. For
                            // example, 350 and 5 give 345, which is left to right; 10 and 190 give
                            // 180, which is not.
                            float fDelt = Math.Abs(pBeam.GetEndAngle() - fWAngle) % 360.0f;
                            bool bLeftToRight = fDelt < 90.0f || fDelt > 270.0f;
                            if (pWBeam.GBBeam != null)
                                pWBeam.GBBeam.FillShareParam(pBeam, pWBeam, false, bLeftToRight, chHeadTailFlag, oSpanNo);
                            pContBeam.FillBeamNumberParam(pBeam.m_ele);
                            // Without a view, or with the working-drawing flag off, only the
                            // parameters are written and no tags are placed.
                            if (pView == null || !bGraphSteelWorkingDrawing) continue;
                            // The number is drawn only on the first matching piece of the whole
                            // continuous beam.
                            if (!bNumbered)
                            {
                                // LINEOFF is set to zero only while ShowNumber runs and is then
                                // put back, so other drawing keeps its offset.
                                float fLineOff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
                                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0;
                                pContBeam.ShowNumber(pView, pBeam);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = fLineOff;
                                bNumbered = true;
                            }
                            // The steel tag is placed once per span, on its first matching piece.
                            if (!bTagged)
                            {
                                pWBeam.ShowSteel(null, pBeam, pView);
                                bTagged = true;
                            }
                        }
                    }
                }
            }
            // Virtual beams are hidden whenever a view is given, even when the working-drawing
            // flag is off.
            if (pView != null)
                HideVirtualBeam(level, pView);
            // The template view gets the same hiding only when bGraphTemplate is set and a
            // template view exists.
            if (bGraphTemplate && m_pTemplateView != null)
                HideVirtualBeam(level, m_pTemplateView);
        }

        /// <summary>
        /// 墙柱钢筋施工图: each column of the level writes its design and bars into its parameters
        /// and, with a view, is tagged with its number and steel; the hidden columns of the walls
        /// are drawn as filled regions and each bound wall gets its branch number.
        /// </summary>
        public void FormColWallSteel(View pView, short oGeolayerNo)
        {
            // An unknown layer number returns before anything is written.
            Level level = TGsGlobal.States.GetLevelForLayerNo(oGeolayerNo);
            if (level == null) return;
            TWGraphGroup pWGroup = TGsGlobal.WStates.GraphGroup;
            if (m_pColHead != null)
                foreach (TGraph pGraph in m_pColHead)
                {
                    // Only members of type TO are processed, and only those on this level.
                    TO pCol = pGraph as TO;
                    if (pCol == null || !pCol.IsLayerGraph(level)) continue;
                    // The design column is found at the member's top coordinate; a column with no
                    // match is skipped.
                    TLinkedListNode<TColumnWall> pNode = pWGroup.OnColumn(pCol.m_UpCoord.x, pCol.m_UpCoord.y);
                    if (pNode == null) continue;
                    // The node value is cast through object to TWColumn.
                    TWColumn pWCol = (TWColumn)(object)pNode.Value;
                    pWCol.FillShareParam(pCol);
                    // Without a view only the parameters are filled and no tags are placed.
                    if (pView == null) continue;
                    pWCol.ShowNumber(pCol, pView);
                    pWCol.ShowSteel(pCol, pView);
                }
            if (pView == null) return;
            // Every item whose GetGraphType is not 2 is cast to TWWall and numbered with no member
            // and branch -1.
            if (pWGroup.ColWallHead != null)
                foreach (TColumnWall pItem in pWGroup.ColWallHead)
                    if (pItem.GetGraphType() != 2)
                        ((TWWall)(object)pItem).ShowWallNumber(null, -1, pView);
            if (m_pWallHead != null)
                foreach (TGraph pGraph in m_pWallHead)
                {
                    // Walls with a design wall and a branch number of 0 or more are numbered per
                    // branch on this level.
                    TWall pWall = pGraph as TWall;
                    if (pWall != null && pWall.m_pWWall != null && pWall.m_pBranchNo >= 0 && pWall.IsLayerGraph(level))
                        pWall.m_pWWall.ShowWallNumber(pWall, pWall.m_pBranchNo, pView);
                }
        }
    }
}
