/*
 * Hit-tests and deletes structural items held in per-kind linked lists (walls, beams, slabs,
 * columns and axis segments) of a TGraphGroup, and keeps the matching Revit elements in step.
 * Point queries (On...) and rectangle queries (...InRect) walk a list from its head and return the
 * first node that passes a level filter and the item's own OnGraph or InRect test. Delete methods
 * call those queries, delete the node's Revit element through m_activeUIDocument.Document and then
 * remove the node from its list; rectangle deletes repeat the query until it finds nothing. Other
 * methods split beams and walls at a column, change slab type and height, and gather axis crossing
 * points into m_pCrossHead. Document.Delete and parameter writes need a Revit transaction opened
 * by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using GsNetTools;
using GsNetObjects;
using GsNetControlLibrary;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        // Hit函数

        public TLinkedListNode<TGraph> OnAllWall(float x, float y, Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel)
        {
            // Returns null at once for a missing or empty wall list; otherwise walks from the head
            // and returns the first wall that passes the level rule below and is hit at (x, y).
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pWallHead.First;
                do
                {
                    // A wall matches when its top level is uplevel, or, when it has no top level,
                    // when its bottom level is downlevel. In that second case m_pBottomLevel must
                    // be non-null, or the Id access throws.
                    if ((p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id) ||
                        (p.Value.m_pTopLevel == null && p.Value.m_pBottomLevel.Id == downlevel.Id))
                    {
                        if (p.Value.OnGraph(x, y))
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        /// <summary>
        /// Finds the first wall on uplevel (by IsLayerGraph) under (x, y) whose end angle runs
        /// along fAn in either direction, so a caller can find a wall lying parallel to a given
        /// direction at a point.
        /// </summary>
        public TLinkedListNode<TGraph> OnSameDirWall(float x, float y, Autodesk.Revit.DB.Level uplevel, float fAn)
        {
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pWallHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.OnGraph(x, y))
                    {
                        float fWallAn = p.Value.GetEndAngle();
                        fWallAn = (float)Math.Abs(fAn - fWallAn);
                        // The absolute difference is accepted within 5 of 0, 180 or 360, so
                        // same-direction, opposite-direction and wrap-around cases all match. For
                        // example fAn = 10 and a wall angle of 188 give 178, which is 2 from 180
                        // and matches; 10 and 100 give 90 and are skipped.
                        if (fWallAn < 5 || Math.Abs(fWallAn - 180) < 5 ||
                            Math.Abs(fWallAn - 360) < 5)
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }


        /// <summary>
        /// Same head-to-tail walk over beams on uplevel, but a beam equal to cb is passed over, so
        /// a caller can look for another beam at a point on the beam it already holds. With cb left
        /// null every beam can match.
        /// </summary>
        public TLinkedListNode<TGraph> OnBeam(float x, float y, Autodesk.Revit.DB.Level uplevel,
            TGraph cb = null)
        {
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pBeamHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value != cb && p.Value.OnGraph(x, y))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        /// <summary>
        /// Beam counterpart of OnSameDirWall, with the same 5-unit tolerance around 0, 180 and 360
        /// on the absolute difference between fAn and GetEndAngle.
        /// </summary>
        public TLinkedListNode<TGraph> OnSameDirBeam(float x, float y, Autodesk.Revit.DB.Level uplevel, float fAn)
        {
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pBeamHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.OnGraph(x, y))
                    {
                        float fHoriAn = p.Value.GetEndAngle();
                        fHoriAn = (float)Math.Abs(fAn - fHoriAn);
                        if (fHoriAn < 5 || Math.Abs(fHoriAn - 180) < 5 ||
                            Math.Abs(fHoriAn - 360) < 5)
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }


        /// <summary>
        /// Unlike OnBeam, this matches by exact top-level identity rather than IsLayerGraph, so a
        /// beam whose m_pTopLevel is null never matches here. SingleDelPMBeam picks its target with
        /// this query.
        /// </summary>
        public TLinkedListNode<TGraph> OnAllBeam(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pBeamHead.First;
                do
                {
                    if (p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id &&
                        p.Value.OnGraph(x, y))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }



        /// <summary>
        /// First slab under (x, y) that passes IsLayerGraph for uplevel; null when the list is
        /// missing, empty or nothing is hit.
        /// </summary>
        public TLinkedListNode<TGraph> OnSlab(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pSlabHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.OnGraph(x, y))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        /// <summary>
        /// Matches by the slab's m_pTopLevel Id equal to uplevel's, so slabs without a top level
        /// are never returned; SingleDelPMSlab picks its target with this query.
        /// </summary>
        public TLinkedListNode<TGraph> OnAllSlab(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pSlabHead.First;
                do
                {
                    if (p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id &&
                        p.Value.OnGraph(x, y))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }


        /// <summary>
        /// Hit-tests m_pGraphHead, the list of line and arc segments that
        /// GetAxidCrossPointForTwoPoint intersects, filtered by IsLayerGraph.
        /// </summary>
        public TLinkedListNode<TGraph> OnAxis(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            if (m_pGraphHead != null && m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pGraphHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.OnGraph(x, y))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }


        /// <summary>
        /// Applies floorType to every slab on uplevel that InRect accepts for the rectangle, and
        /// sets each one's height-above-level parameter from fHeigh. Unlike the ...InRect finders
        /// it keeps walking after a match, so all slabs in the rectangle are changed. Nodes whose
        /// m_ele is null are skipped.
        /// </summary>
        public void RectModSlab(float x1, float y1, float x2, float y2,
          bool bRectCross, Autodesk.Revit.DB.Level uplevel,
          Autodesk.Revit.DB.FloorType floorType, float fHeigh)
        {
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                Autodesk.Revit.DB.Floor eFloor = null;
                TLinkedListNode<TGraph> q = m_pSlabHead.First;
                do
                {
                    if (q.Value.IsLayerGraph(uplevel) &&
                      q.Value.InRect(x1, y1, x2, y2, bRectCross))
                    {
                        // The explicit cast throws if m_ele holds an element that is not a Floor,
                        // so the slab list must only carry floors.
                        eFloor = (Autodesk.Revit.DB.Floor)q.Value.m_ele;
                        if (eFloor != null)
                        {
                            eFloor.FloorType = floorType;
                            if (eFloor != null)
                            {
                                double dHeigh;
                                Autodesk.Revit.DB.Parameter pParameter;
                                // Floors without this parameter still get the new type; only the
                                // height step is skipped for them.
                                pParameter = eFloor.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.
                                  FLOOR_HEIGHTABOVELEVEL_PARAM);
                                if (pParameter != null)
                                {
                                    dHeigh = 0.0;
                                    // 设定板标高
                                    TGsGlobal.States.GraphGroup.UserToDevice(fHeigh, ref dHeigh);
                                    if (Math.Abs(dHeigh) < TGlobal.m_fAppFuzz)
                                        dHeigh = 0.0;
                                    pParameter.Set(dHeigh);
                                }
                            }
                        }
                    }
                    q = q.Next;
                } while (q != null);
            }
        }

        /// <summary>
        /// Splits beams crossed by column to at the crossing point. Only beams on the column's
        /// level that are not already attached to it through m_pCB1 or m_pCB2 are checked. When
        /// OneToTwo returns non-null for a beam, the original beam's Revit element is deleted and
        /// its node removed. Returns false only when the column has no level; an empty beam list or
        /// no crossing still gives true.
        /// </summary>
        public Boolean BreakBeamForCol(TColumn to) 
        {
            if (m_pBeamHead != null && m_pBeamHead.Last != null)
            {
                Autodesk.Revit.DB.Level uplevel = to.GetEleLevel();
                if (uplevel == null)
                    return false;
                float cx = 0.0f, cy = 0.0f;
                float fx1, fy1, fx2, fy2;
                fx1 = fy1 = fx2 = fy2 = 0.0f;
                TLinkedListNode<TGraph> p = m_pBeamHead.First;
                TLineBeam tlb;
                TArcBeam tab;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) &&
                      p.Value.m_pCB1 != to && p.Value.m_pCB2 != to)
                    {
                        // IsArc decides which concrete type the node holds; the casts to TLineBeam
                        // and TArcBeam throw if the list holds some other type.
                        if (!p.Value.IsArc())
                        {
                            tlb = (TLineBeam)p.Value;
                            // 拉伸判断
                            if (to.GetCrossPoint(tlb.m_End1.x, tlb.m_End1.y,
                              tlb.m_End2.x, tlb.m_End2.y,
                              ref cx, ref cy, 0.1f) && !to.OnGraph(tlb.m_End1.x, tlb.m_End1.y) &&
                              !to.OnGraph(tlb.m_End2.x, tlb.m_End2.y))
                            {
                                // A cut happens only when the column meets the segment from m_End1
                                // to m_End2 (with a 0.1 stretch, giving the point cx, cy) and
                                // neither end lies on the column, so a beam that already ends at
                                // the column is left whole.
                                if (p.Value.OneToTwo(cx, cy, true, true) != null)
                                {
                                    // The successor is saved before Remove unlinks p. In a
                                    // do-while, continue jumps to the while test, so the loop ends
                                    // if p was the last node and otherwise resumes at the saved
                                    // successor without a second p.Next.
                                    TLinkedListNode<TGraph> ptemp = p.Next;
                                    m_activeUIDocument.Document.Delete(tlb.m_ele.Id);
                                    m_pBeamHead.Remove(p);
                                    p = ptemp;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            tab = (TArcBeam)p.Value;
                            // Arc beams are tested by center, radius and the two angles; the end
                            // points from GetTwoEnd then get the same not-on-column check as line
                            // beams.
                            if (to.GetCrossPoint(tab.m_fCenterX, tab.m_fCenterY,
                              tab.m_fRadius, tab.m_fAngle1, tab.m_fAngle2, ref cx, ref cy, 0.1f))
                            {
                                tab.GetTwoEnd(ref fx1, ref fy1, ref fx2, ref fy2);
                                if (!to.OnGraph(fx1, fy1) && !to.OnGraph(fx2, fy2))
                                {
                                    if (p.Value.OneToTwo(cx, cy, true, true) != null)
                                    {
                                        TLinkedListNode<TGraph> ptemp = p.Next;
                                        m_activeUIDocument.Document.Delete(tab.m_ele.Id);
                                        m_pBeamHead.Remove(p);
                                        p = ptemp;
                                        continue;
                                    }
                                }
                            }

                        }
                    }
                    p = p.Next;
                } while (p != null);
            }
            return true;
        }


        /// <summary>
        /// Wall counterpart of BreakBeamForCol with the same level, attachment, end-point and
        /// return rules; line walls are tested along m_cUpCoord1 to m_cUpCoord2.
        /// </summary>
        public Boolean BreakWallForCol(TColumn to)
        {
            if (m_pWallHead != null && m_pWallHead.Last != null)
            {
                Autodesk.Revit.DB.Level uplevel = to.GetEleLevel();
                if (uplevel == null)
                    return false;
                float cx = 0.0f, cy = 0.0f;
                float fx1, fy1, fx2, fy2;
                fx1 = fy1 = fx2 = fy2 = 0.0f;
                TLinkedListNode<TGraph> p = m_pWallHead.First;
                TLineWall tlb;
                TArcWall tab;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) &&
                      p.Value.m_pCB1 != to && p.Value.m_pCB2 != to)
                    {
                        if (!p.Value.IsArc())
                        {
                            tlb = (TLineWall)p.Value;
                            // 拉伸判断
                            if (to.GetCrossPoint(tlb.m_cUpCoord1.x, tlb.m_cUpCoord1.y,
                              tlb.m_cUpCoord2.x, tlb.m_cUpCoord2.y,
                              ref cx, ref cy, 0.1f) && !to.OnGraph(tlb.m_cUpCoord1.x, tlb.m_cUpCoord1.y) &&
                              !to.OnGraph(tlb.m_cUpCoord2.x, tlb.m_cUpCoord2.y))
                            {
                                if (p.Value.OneToTwo(cx, cy, true, true) != null)
                                {
                                    // Same save-successor-then-remove step as in BreakBeamForCol,
                                    // keeping the walk valid after the node is unlinked.
                                    TLinkedListNode<TGraph> ptemp = p.Next;
                                    m_activeUIDocument.Document.Delete(tlb.m_ele.Id);
                                    m_pWallHead.Remove(p);
                                    p = ptemp;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            tab = (TArcWall)p.Value;
                            if (to.GetCrossPoint(tab.m_fCenterX, tab.m_fCenterY,
                              tab.m_fRadius, tab.m_fAngle1, tab.m_fAngle2, ref cx, ref cy, 0.1f))
                            {
                                tab.GetTwoEnd(ref fx1, ref fy1, ref fx2, ref fy2);
                                if (!to.OnGraph(fx1, fy1) && !to.OnGraph(fx2, fy2))
                                {
                                    if (p.Value.OneToTwo(cx, cy, true, true) != null)
                                    {
                                        TLinkedListNode<TGraph> ptemp = p.Next;
                                        m_activeUIDocument.Document.Delete(tab.m_ele.Id);
                                        m_pWallHead.Remove(p);
                                        p = ptemp;
                                        continue;
                                    }
                                }
                            }

                        }
                    }
                    p = p.Next;
                } while (p != null);
            }

            return true;
        }


        /// <summary>
        /// Collects crossing points among the axis segments that touch the rectangle (x1, y1)-(x2,
        /// y2), then trims m_pCrossHead to that rectangle and drops near duplicates. Each
        /// qualifying segment is paired only with nodes after it, so each unordered pair is tested
        /// once. The GetCrossPoint overloads without ref outputs are called for their effect; the
        /// steps below then work on m_pCrossHead. Returns true when crossing points remain after
        /// trimming, false otherwise.
        /// </summary>
        public Boolean GetAxidCrossPointForTwoPoint(float x1, float y1,float x2, float y2, Autodesk.Revit.DB.Level uplevel)
        {
            if (m_pGraphHead != null && m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> pG1, pG2;
                TLineSeg tls;
                TArcSeg tas;
                pG1 = m_pGraphHead.First;
                do
                {
                    if (pG1.Value.IsLayerGraph(uplevel) &&
                      pG1.Value.InRect(x1, y1, x2, y2, true))
                    {
                        pG2 = pG1.Next;
                        if (!pG1.Value.IsArc())
                        {
                            tls = (TLineSeg)pG1.Value;
                            while (pG2 != null)
                            {
                                if (pG2.Value.InRect(x1, y1, x2, y2, true))
                                {
                                    // 0.11 is the stretch tolerance passed for axis crossings,
                                    // slightly wider than the 0.1 used when columns cut beams and
                                    // walls.
                                    pG2.Value.GetCrossPoint(tls.m_End1.x, tls.m_End1.y,
                                      tls.m_End2.x, tls.m_End2.y, 0.11f);
                                }
                                pG2 = pG2.Next;
                            }
                        }
                        else
                        {
                            tas = (TArcSeg)pG1.Value;
                            while (pG2 != null)
                            {
                                if (pG2.Value.InRect(x1, y1, x2, y2, true))
                                {
                                    pG2.Value.GetCrossPoint(tas.m_fCenterX, tas.m_fCenterY,
                                      tas.m_fRadius, tas.m_fAngle1, tas.m_fAngle2, 0.11f);
                                }
                                pG2 = pG2.Next;
                            }
                        }
                    }
                    pG1 = pG1.Next;
                } while (pG1 != null);

                // 先去除两个方向轴网不在辅助范围内的交点
                if (m_pCrossHead != null && m_pCrossHead.First != null)
                {
                    // The bounds test assumes x1 <= x2 and y1 <= y2; points lying on the border
                    // are kept. The successor is saved before each Remove so the walk continues
                    // past the removed node.
                    TLinkedListNode<TCrossPoint> pCross1, pTemp1;
                    pCross1 = m_pCrossHead.First;
                    do
                    {
                        if (pCross1.Value.x < x1 || pCross1.Value.x > x2 ||
                          pCross1.Value.y < y1 || pCross1.Value.y > y2)
                        {
                            pTemp1 = pCross1.Next;
                            m_pCrossHead.Remove(pCross1);
                            pCross1 = pTemp1;
                        }
                        else
                            pCross1 = pCross1.Next;
                    } while (pCross1 != null);
                }

                // 遍历交点，去除相近的点
                if (m_pCrossHead != null && m_pCrossHead.First != null)
                {
                    TLinkedListNode<TCrossPoint> pCross1, pCross2, p2temp;
                    // Points closer than 0.2 are merged by keeping the earlier one; comparing
                    // squared distance with 0.2 * 0.2 avoids a square root. For example (1.0, 1.0)
                    // and (1.1, 1.1) are 0.02 apart squared, below 0.04, so the second is removed,
                    // while (1.0, 1.0) and (1.3, 1.0) give 0.09 and both stay.
                    float fSpace = 0.2f * 0.2f;
                    pCross1 = m_pCrossHead.First;
                    do
                    {
                        pCross2 = pCross1.Next;
                        while (pCross2 != null)
                        {
                            if (((pCross2.Value.x - pCross1.Value.x) * (pCross2.Value.x - pCross1.Value.x) +
                              (pCross2.Value.y - pCross1.Value.y) * (pCross2.Value.y - pCross1.Value.y)) < fSpace)
                            {
                                p2temp = pCross2.Next;
                                m_pCrossHead.Remove(pCross2);
                                pCross2 = p2temp;
                            }
                            else
                                pCross2 = pCross2.Next;
                        }
                        pCross1 = pCross1.Next;
                    } while (pCross1 != null);
                    // The first point is never removed by this pass, so reaching here means at
                    // least one crossing point remains; a list emptied by trimming falls through
                    // to false.
                    return true;
                }
            }
            return false;
        }


        //	单一删除

        public void DelElement(IList<Autodesk.Revit.DB.Element> eList)
        {
            // Deletes each listed element from the Revit document by Id only; none of the
            // TGraphGroup lists are touched, so nodes that referenced these elements stay in
            // place.
            foreach (Autodesk.Revit.DB.Element el in eList)
            {
                m_activeUIDocument.Document.Delete(el.Id);
            }
        }

        /// <summary>
        /// Deletes the column hit at (x, y) if its kind is enabled: CT_STAIRCOL and CT_SPECSTAIRCOL
        /// columns need bDelStair, all others need bDelCol. Returns false at once when both flags
        /// are off, and also when nothing is hit, the hit node has no Revit element, or its kind is
        /// not enabled.
        /// </summary>
        public Boolean SingleDelPMCol(float x, float y, Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel,
          Boolean bDelCol, Boolean bDelStair)
        {
            if (!bDelCol && !bDelStair)
                return false;
            // 删除实体
            TLinkedListNode<TGraph> pNode = OnAllColumn(x, y, downlevel, uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                bool bCan;
                TO to = (TO)pNode.Value;
                bCan = false;
                if (to.m_cProperty.m_chDesignType == (int)TO.Design.CT_STAIRCOL ||
                  to.m_cProperty.m_chDesignType == (int)TO.Design.CT_SPECSTAIRCOL)
                {
                    if (bDelStair)
                        bCan = true;
                }
                else
                {
                    if (bDelCol)
                        bCan = true;
                }
                if (bCan)
                {
                    // Only the first hit is deleted; a second column at the same point needs
                    // another call.
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                    m_pColHead.Remove(pNode);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike the column, beam and slab versions, a wall node is removed even when it has no
        /// Revit element, and there is no kind filter. Returns true whenever a wall was hit.
        /// </summary>
        public Boolean SingleDelPMWall(float x, float y, Autodesk.Revit.DB.Level downlevel,
        Autodesk.Revit.DB.Level uplevel)

        {
            TLinkedListNode<TGraph> pNode = OnAllWall(x, y, downlevel, uplevel);
            if (pNode != null)
            {
                if (pNode.Value.m_ele != null)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                }
                m_pWallHead.Remove(pNode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Beam version of SingleDelPMCol: TE_STAIRSBEAM beams need bDelStair, others bDelBeam. The
        /// hit comes from OnAllBeam, so only beams whose top level is uplevel can be deleted.
        /// </summary>
        public Boolean SingleDelPMBeam(float x, float y, Autodesk.Revit.DB.Level uplevel,
          Boolean bDelBeam, Boolean bDelStair)
        {
            if (!bDelBeam && !bDelStair)
                return false;
            // 删除实体
            TLinkedListNode<TGraph> pNode = OnAllBeam(x, y, uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                // Every node in the beam list must be a TBeam, or this cast throws.
                TBeam tb = (TBeam)pNode.Value;
                bool bCan = false;
                if (tb.m_cProperty.m_chDesignType == (int)TBeam.Design.TE_STAIRSBEAM)
                {
                    if (bDelStair)
                        bCan = true;
                }
                else
                {
                    if (bDelBeam)
                        bCan = true;
                }
                if (bCan)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                    m_pBeamHead.Remove(pNode);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Slab version of SingleDelPMCol: SLABS_STAIRS slabs need bDelStair, others bDelSlab. The
        /// hit comes from OnAllSlab, which matches the top level only.
        /// </summary>
        public Boolean SingleDelPMSlab(float x, float y, Autodesk.Revit.DB.Level uplevel,
          Boolean bDelSlab, Boolean bDelStair)
        {
            if (!bDelSlab && !bDelStair)
                return false;
            // 删除实体
            TLinkedListNode<TGraph> pNode = OnAllSlab(x, y, uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                TSlab ts = (TSlab)pNode.Value;
                bool bCan = false;
                if (ts.m_cProperty.m_chDesignType == (int)TSlab.Design.SLABS_STAIRS)
                {
                    if (bDelStair)
                        bCan = true;
                }
                else
                {
                    if (bDelSlab)
                        bCan = true;
                }
                if (bCan)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                    m_pSlabHead.Remove(pNode);
                    return true;
                }
            }
            return false;
        }


        //	单一删除
        public Boolean SingleDelPMGraph(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            // Deletes the first axis hit at (x, y) on uplevel; a hit node without a Revit element
            // is neither deleted nor removed, and false is returned for it.
            TLinkedListNode<TGraph> pNode = OnAxis(x, y, uplevel);
            if (pNode != null && pNode.Value.m_ele != null)
            {
                m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                m_pGraphHead.Remove(pNode);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works on Revit Stairs elements directly rather than on a TGraphGroup list. It scans
        /// every stair whose base-level parameter names uplevel, converts its model bounding box
        /// corners to user coordinates with DeviceToUser, and picks the first one whose box
        /// strictly contains (x, y). At most one stair is deleted, and true is returned whether or
        /// not one was found.
        /// </summary>
        public Boolean SingleDelPMRevitStair(float x, float y, Autodesk.Revit.DB.Level uplevel)
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            collector.OfClass(typeof(Stairs)).OfCategory(BuiltInCategory.OST_Stairs);
            Autodesk.Revit.DB.Parameter pPara;
            Autodesk.Revit.DB.Level pLevel;
            float x1, y1, x2, y2;
            x1 = y1 = x2 = y2 = 0;
            TLinkedList<Autodesk.Revit.DB.ElementId> pIDHead = new TLinkedList<Autodesk.Revit.DB.ElementId>();
            foreach (Autodesk.Revit.DB.Architecture.Stairs es in collector)
            {
                pPara = es.get_Parameter(BuiltInParameter.STAIRS_BASE_LEVEL_PARAM);
                if (pPara != null)
                {
                    // The base level parameter holds an ElementId; the as cast yields null when it
                    // does not resolve to a Level, and such stairs are skipped.
                    pLevel = m_activeUIDocument.Document.GetElement(pPara.AsElementId()) as Autodesk.Revit.DB.Level;
                    if (pLevel != null && pLevel.Id == uplevel.Id)
                    {
                        BoundingBoxXYZ cBound = es.get_BoundingBox(null);
                        if (cBound != null)
                        {
                            // Only X and Y of the box are used, so the pick ignores height; a
                            // point exactly on the box edge is not a hit.
                            DeviceToUser(ref x1, ref y1, cBound.Min.X, cBound.Min.Y);
                            DeviceToUser(ref x2, ref y2, cBound.Max.X, cBound.Max.Y);
                            if (x > x1 && y > y1 && x < x2 && y < y2)
                            {
                                pIDHead.AddLast(es.Id);
                                // Stops at the first matching stair, so overlapping stairs at the
                                // same point are removed one per call.
                                break;
                            }
                        }
                    }
                }
            }
            if (pIDHead.Count > 0)
            {
                // Delete runs only when a stair was found; the ID list is kept so the collector is
                // not iterated while the document changes.
                m_activeUIDocument.Document.Delete(pIDHead);
            }
            if (pIDHead != null)
            {
                pIDHead.Clear();
                pIDHead = null;
            }
            return true;
        }

        // 获得位于矩形区域内的构件操作
        public TLinkedListNode<TGraph> ColumnInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // Returns the first column on uplevel (IsLayerGraph) that InRect accepts; bRectCross
            // is passed through to InRect unchanged.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pColHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        public TLinkedListNode<TGraph> WallInRect(float x1, float y1, float x2, float y2,
            Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // Same as ColumnInRect over the wall list; it filters with IsLayerGraph, unlike
            // AllWallInRect, which uses the top-or-bottom level rule.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pWallHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel)
                      && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        // 获得位于矩形区域内的构件操作（上层）
        public TLinkedListNode<TGraph> AllColumnInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel,
          Boolean bCol, Boolean bStair, Boolean bRectCross)
        {
            // Finder behind RectDelPMCol. A column qualifies when its level matches as in
            // OnAllWall, its kind is enabled by bStair or bCol as in SingleDelPMCol, and InRect
            // accepts it. With both flags false nothing is returned.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                bool bCan;
                TO to;
                TLinkedListNode<TGraph> p = m_pColHead.First;
                do
                {
                    // && binds tighter than ||, so this groups into the same two alternatives
                    // written with parentheses in AllWallInRect.
                    if (p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id ||
                        p.Value.m_pTopLevel == null && p.Value.m_pBottomLevel.Id == downlevel.Id)
                    {
                        // Every node in the column list must be a TO, or this cast throws.
                        to = (TO)p.Value;
                        bCan = false;
                        if (to.m_cProperty.m_chDesignType == (int)TO.Design.CT_STAIRCOL ||
                          to.m_cProperty.m_chDesignType == (int)TO.Design.CT_SPECSTAIRCOL)
                        {
                            if (bStair)
                                bCan = true;
                        }
                        else
                        {
                            if (bCol)
                                bCan = true;
                        }
                        if (bCan && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        public TLinkedListNode<TGraph> AllWallInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level downlevel,
          Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // Finder behind RectDelPMWall, using the top-or-bottom level rule of OnAllWall and no
            // kind filter.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pWallHead.First;
                do
                {
                    if ((p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id) ||
                      (p.Value.m_pTopLevel == null && p.Value.m_pBottomLevel.Id == downlevel.Id))
                    {
                        if (p.Value.InRect(x1, y1, x2, y2, bRectCross))
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }




        public TLinkedListNode<TGraph> AllAxisInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // Finder behind RectDelPMGraph: the first axis node on uplevel that InRect accepts.
            if (m_pGraphHead != null && m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pGraphHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        public TLinkedListNode<TGraph> BeamInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // First beam on uplevel by IsLayerGraph inside the rectangle, with no kind filter.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pBeamHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }




        public TLinkedListNode<TGraph> SlabInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // First slab on uplevel by IsLayerGraph inside the rectangle, with no kind filter.
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                TLinkedListNode<TGraph> p = m_pSlabHead.First;
                do
                {
                    if (p.Value.IsLayerGraph(uplevel) && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                        return p;
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }


        public TLinkedListNode<TGraph> AllBeamInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel, Boolean bBeam, Boolean bStair,
          Boolean bRectCross)
        {
            // Finder behind RectDelPMBeam: the top level must be uplevel, and TE_STAIRSBEAM beams
            // need bStair while others need bBeam before InRect is tried.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                bool bCan;
                TLinkedListNode<TGraph> p = m_pBeamHead.First;
                do
                {
                    if (p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id)
                    {
                        TBeam tb = (TBeam)p.Value;
                        bCan = false;
                        if (tb.m_cProperty.m_chDesignType == (int)TBeam.Design.TE_STAIRSBEAM)
                        {
                            if (bStair)
                                bCan = true;
                        }
                        else
                        {
                            if (bBeam)
                                bCan = true;
                        }
                        if (bCan && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        public TLinkedListNode<TGraph> AllSlabInRect(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel,
          Boolean bSlab, Boolean bStair, Boolean bRectCross)
        {
            // Finder behind RectDelPMSlab: the top level must be uplevel, and SLABS_STAIRS slabs
            // need bStair while others need bSlab before InRect is tried.
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                bool bCan;
                TLinkedListNode<TGraph> p = m_pSlabHead.First;
                do
                {
                    if (p.Value.m_pTopLevel != null && p.Value.m_pTopLevel.Id == uplevel.Id)
                    {
                        TSlab ts = (TSlab)p.Value;
                        bCan = false;
                        if (ts.m_cProperty.m_chDesignType == (int)TSlab.Design.SLABS_STAIRS)
                        {
                            if (bStair)
                                bCan = true;
                        }
                        else
                        {
                            if (bSlab)
                                bCan = true;
                        }
                        if (bCan && p.Value.InRect(x1, y1, x2, y2, bRectCross))
                            return p;
                    }
                    p = p.Next;
                } while (p != null);
            }
            return null;
        }

        public void RectDelPMCol(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel,
          Boolean bDelCol, Boolean bDelStair, Boolean bRectCross)
        {
            // Deletes every matching column by asking AllColumnInRect again from the head after
            // each removal, so no node is used after Remove unlinks it. Each round removes one
            // node, so the loop ends once no column qualifies; n matches cost n + 1 scans. Nodes
            // without a Revit element are still removed from the list.
            while (true)
            {
                TLinkedListNode<TGraph> pNode = AllColumnInRect(x1, y1, x2, y2, downlevel, uplevel,
                  bDelCol, bDelStair, bRectCross);
                if (pNode == null)
                    break;
                if (pNode.Value.m_ele != null)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                }
                m_pColHead.Remove(pNode);
            }
        }

        public void RectDelPMWall(float x1, float y1, float x2, float y2,
            Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel, Boolean bRectCross)
        {
            // Same repeat-until-null pattern as RectDelPMCol, driven by AllWallInRect.
            while (true)
            {
                TLinkedListNode<TGraph> pNode = AllWallInRect(x1, y1, x2, y2, downlevel, uplevel, bRectCross);
                if (pNode == null)
                    break;
                if (pNode.Value.m_ele != null)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                }
                m_pWallHead.Remove(pNode);
            }
        }

        public void RectDelPMBeam(float x1, float y1,
            float x2, float y2, Autodesk.Revit.DB.Level uplevel,
            Boolean bDelBeam, Boolean bDelStair, Boolean bRectCross)
        {
            // Same repeat-until-null pattern, driven by AllBeamInRect with its stair and beam
            // flags.
            while (true)
            {
                TLinkedListNode<TGraph> pNode = AllBeamInRect(x1, y1,
                  x2, y2, uplevel, bDelBeam, bDelStair, bRectCross);
                if (pNode == null)
                    break;
                if (pNode.Value.m_ele != null)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                }
                m_pBeamHead.Remove(pNode);
            }
        }

        public void RectDelPMSlab(float x1, float y1,
            float x2, float y2, Autodesk.Revit.DB.Level uplevel,
            Boolean bDelSlab, Boolean bDelStair, Boolean bRectCross)
        {
            // Same repeat-until-null pattern, driven by AllSlabInRect with its stair and slab
            // flags.
            while (true)
            {
                TLinkedListNode<TGraph> pNode = AllSlabInRect(x1, y1,
                  x2, y2, uplevel, bDelSlab, bDelStair, bRectCross);
                if (pNode == null)
                    break;
                if (pNode.Value.m_ele != null)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                }
                m_pSlabHead.Remove(pNode);
            }
        }

        public void RectDelPMGraph(float x1, float y1,
          float x2, float y2, Autodesk.Revit.DB.Level uplevel,
          Boolean bRectCross)
        {
            // Same repeat-until-null pattern, driven by AllAxisInRect over m_pGraphHead.
            while (true)
            {
                TLinkedListNode<TGraph> pNode = AllAxisInRect(x1, y1,
                  x2, y2, uplevel, bRectCross);
                if (pNode == null)
                    break;
                if (pNode.Value.m_ele != null)
                {
                    m_activeUIDocument.Document.Delete(pNode.Value.m_ele.Id);
                }
                m_pGraphHead.Remove(pNode);
            }
        }

        public void RectDelPMRevitStair(float x1, float y1,
            float x2, float y2, Autodesk.Revit.DB.Level uplevel,
            Boolean bRectCross)
        {
            // Rectangle version of SingleDelPMRevitStair: every stair on uplevel whose bounding
            // box lies strictly inside the rectangle is collected, then all are deleted in one
            // call after the collector loop. Unlike the single pick, there is no break, so every
            // qualifying stair is gathered.
            FilteredElementCollector collector = new FilteredElementCollector(m_activeUIDocument.Document);
            collector.OfClass(typeof(Stairs)).OfCategory(BuiltInCategory.OST_Stairs);
            Autodesk.Revit.DB.Parameter pPara;
            Autodesk.Revit.DB.Level pLevel;
            float ex1, ey1, ex2, ey2;
            ex1 = ey1 = ex2 = ey2 = 0;
            TLinkedList<Autodesk.Revit.DB.ElementId> pIDHead = new TLinkedList<Autodesk.Revit.DB.ElementId>();
            foreach (Autodesk.Revit.DB.Architecture.Stairs es in collector)
            {
                pPara = es.get_Parameter(BuiltInParameter.STAIRS_BASE_LEVEL_PARAM);
                if (pPara != null)
                {
                    pLevel = m_activeUIDocument.Document.GetElement(pPara.AsElementId()) as Autodesk.Revit.DB.Level;
                    if (pLevel != null && pLevel.Id == uplevel.Id)
                    {
                        BoundingBoxXYZ cBound = es.get_BoundingBox(null);
                        if (cBound != null)
                        {
                            DeviceToUser(ref ex1, ref ey1, cBound.Min.X, cBound.Min.Y);
                            DeviceToUser(ref ex2, ref ey2, cBound.Max.X, cBound.Max.Y);
                            // Both converted corners must lie strictly inside, which puts the
                            // whole box inside and needs x1 < x2 and y1 < y2. For example, with
                            // the rectangle (0, 0)-(10, 10) a box from (2, 2) to (12, 5) is
                            // skipped because 12 is not below 10.
                            if (ex1 > x1 && ex1 < x2 && ey1 > y1 && ey1 < y2 &&
                              ex2 > x1 && ex2 < x2 && ey2 > y1 && ey2 < y2)
                            {
                                pIDHead.AddLast(es.Id);
                            }
                        }
                    }
                }
            }
            if (pIDHead.Count > 0)
            {
                m_activeUIDocument.Document.Delete(pIDHead);
            }
            if (pIDHead != null)
            {
                pIDHead.Clear();
                pIDHead = null;
            }
        }

        // 获得范围内交点
        public void GetCrossColumn(float x1, float y1, float x2, float y2,
          Autodesk.Revit.DB.Level uplevel, float fStretchLen = 0.1f,
          TGraph cb1 = null, TGraph cb2 = null)
        {
            // Asks each column on uplevel, except cb1 and cb2, for its crossing with the segment
            // (x1, y1)-(x2, y2) using stretch length fStretchLen; nothing is returned here, the
            // results are left to GetCrossPoint. cb1 and cb2 let a caller exclude up to two
            // columns; null excludes none.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pG = m_pColHead.First;
                do
                {
                    if (pG.Value.IsLayerGraph(uplevel) && 
                      pG.Value != cb1 && pG.Value != cb2)
                    {
                        pG.Value.GetCrossPoint(x1, y1, x2, y2, fStretchLen);
                    }
                    pG = pG.Next;
                } while (pG != null);
            }
        }
    }
}
