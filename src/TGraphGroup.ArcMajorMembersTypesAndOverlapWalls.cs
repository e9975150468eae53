/*
 * Finds where an arc crosses columns, walls, beams and other graphs on a level, and turns cross
 * points along selected segments into major beams. It also finds or creates Revit wall, floor and
 * area-load types, and detects or retypes walls and arc beams that overlap a given line or arc.
 * The cross-point steps share the m_pCrossHead list. GetCrossMajorColWall fills, normalizes, sorts
 * and merges it, and LeftCrossPointInRect trims it to a rectangle. CreateMajor runs this sequence
 * for each selected segment, passes the list on to the beam-forming calls, then sets it back to
 * null. The type getters return an existing type by name, or else duplicate a template and rewrite
 * its structure layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using MODEL = Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region

        /// <summary>
        /// Scans the beam list for the first arc beam on uplevel whose arc overlaps the given arc.
        /// It switches that beam's family instance to familySymbol and returns true; it returns
        /// false when none is found. Changing Symbol edits the Revit model, so the call must run
        /// inside an open transaction.
        /// </summary>
        public bool DelOverLapBeam(FamilySymbol familySymbol, Level uplevel, float fCenterX, float fCenterY, float fCenterZ, float fRadius, ref float fAngle1, ref float fAngle2)
        {
            bool res = false;

            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TArcBeam pArc;
                TLinkedListNode<TGraph> node;
                bool bLonger = false;
                float fHeigh = 1f, fOffset = 0f;
                float fAngle1Tmp = fAngle1;
                float fAngle2Tmp = fAngle2;

                fOffset = fHeigh = 0f;

                for (node = m_pBeamHead.First;
                    node != null;
                    node = node.Next)
                {
                    // Only arc nodes on uplevel are checked, and the cast assumes every arc node
                    // in the beam list is a TArcBeam.
                    if (node.Value.IsArc() && node.Value.IsLayerGraph(uplevel))
                    {
                        pArc = (TArcBeam)node.Value;

                        // GetBH fills fHeigh, which JudgeOverLap below receives as its last
                        // argument, the overlap tolerance.
                        pArc.GetBH(ref fHeigh, ref fOffset);
                        // Beams of length 0.1 or less are skipped before the overlap test, so they
                        // never match.
                        if (pArc.GetBeamLength() > 0.1f && TGsGlobal.JudgeOverLap(fCenterX, fCenterY, fRadius, fAngle1Tmp, fAngle2Tmp,
                                pArc.m_fCenterX, pArc.m_fCenterY, pArc.m_fRadius, pArc.m_fAngle1, pArc.m_fAngle2, fHeigh))
                        {

                            // The cast requires a matching node's m_ele to be a Revit
                            // FamilyInstance; any other non-null element type would throw
                            // InvalidCastException here.
                            FamilyInstance modifyObj = (FamilyInstance)node.Value.m_ele;
                            if (modifyObj != null)
                            {
                                modifyObj.Symbol = familySymbol;
                            }

                            res = true;
                            // Stopping at the first match means at most one beam is retyped per
                            // call, even when several arc beams overlap.
                            break;
                        }
                    }
                }

                if (bLonger)
                {
                    res = false;
                }
            }

            return res;
        }

        #endregion

        #region
        /*输入圆弧，找出与所有主要构件的交点*/
        public void GetCrossMajorColWall(float xcen, float ycen, float r, float a1, float a2, Level uplevel, float fStretchLen = 0.1f,
                                bool bTwoEndStretch = true, bool bAddEnd = true)
        {
            // Computes the arc endpoints from the center, the radius and the degree angles, using
            // an approximation of pi to convert to radians. With center (0,0), r=10, a1=0 and
            // a2=90, end 1 is (10,0) and end 2 is about (0,10).
            float x1 = xcen + r * (float)Math.Cos(a1 * 3.1415925f / 180f);
            float y1 = ycen + r * (float)Math.Sin(a1 * 3.1415925f / 180f);
            float x2 = xcen + r * (float)Math.Cos(a2 * 3.1415925f / 180f);
            float y2 = ycen + r * (float)Math.Sin(a2 * 3.1415925f / 180f);

            float x3, y3;
            x3 = y3 = 0;
            float fStretchTmpLen;

            bool isFind;

            TGraph pEndCol1 = null;
            TGraph pEndCol2 = null;

            TLinkedListNode<TGraph> graph;
            TLinkedListNode<TGraph> graphBeam;
            TCrossPoint pCross;

            // An end lying on a column or wall keeps its coordinates and records that member. An
            // end lying on a beam is moved to the crossing found by GetCrossPointForEnd, which
            // uses the other end as its direction point. Columns are tested before walls, and
            // walls before beams.
            if ((graph = OnColumn(x1, y1, uplevel)) != null || (graph = OnWall(x1, y1, uplevel)) != null)
            {
                pEndCol1 = graph.Value;
            }
            else if ((graphBeam = OnBeam(x1, y1, uplevel)) != null)
            {
                ((TBeam)graphBeam.Value).GetCrossPointForEnd(x1, y1, x2, y2, ref x3, ref y3);
                x1 = x3;
                y1 = y3;

                pEndCol1 = graphBeam.Value;
            }

            if ((graph = OnColumn(x2, y2, uplevel)) != null || (graph = OnWall(x2, y2, uplevel)) != null)
            {
                pEndCol2 = graph.Value;
            }
            else if ((graphBeam = OnBeam(x2, y2, uplevel)) != null)
            {
                ((TBeam)graphBeam.Value).GetCrossPointForEnd(x2, y2, x1, y1, ref x3, ref y3);
                // End 2's beam crossing is aimed at end 1 after any move made above, and it reuses
                // the shared x3 and y3.
                x2 = x3;
                y2 = y3;

                pEndCol2 = graphBeam.Value;
            }

            // With bAddEnd false, an end point enters the list only if a member was found there,
            // so a bare end is dropped. CreateMajor passes false for grid lines. Entries with a
            // null graph mark free ends.
            if (bAddEnd || pEndCol1 != null)
            {
                pCross = new TCrossPoint();
                if (pCross == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return;
                }

                pCross.graph = pEndCol1;
                pCross.x = x1;
                pCross.y = y1;
                this.m_pCrossHead.AddLast(pCross);				 //主构件相连
            }

            if (bAddEnd || pEndCol2 != null)
            {
                pCross = new TCrossPoint();
                if (pCross == null)
                {
                    System.Windows.Forms.MessageBox.Show("内存不够!");
                    return;
                }

                pCross.graph = pEndCol2;
                pCross.x = x2;
                pCross.y = y2;
                this.m_pCrossHead.AddLast(pCross);				 //主构件相连
            }

            // Converts the stretch from a distance along the arc to degrees, capped at 30% of the
            // gap outside the arc so that the two stretched ends cannot meet. Example: r=10,
            // fStretchLen=0.1, a1=30 and a2=120 give about 0.573°. The span is 90 and the gap 270,
            // so the cap is 81 and the stretch stays 0.573. a1 becomes about 29.427 and a2 about
            // 120.573.
            fStretchTmpLen = fStretchLen / r * 180 / 3.1415925f;
            float fStretchAngle = a2 - a1;
            if (fStretchAngle < 0)
                fStretchAngle += 360;

            fStretchAngle = 360 - fStretchAngle;

            if (fStretchTmpLen > 0.3f * fStretchAngle)
            {
                fStretchTmpLen = 0.3f * fStretchAngle;
            }
            // Both stretched angles are wrapped back into [0,360). For example, an arc starting at
            // 0.2° with a 0.573° stretch now starts at about 359.627°.
            if ((a1 = a1 - fStretchTmpLen) < 0)
            {
                a1 += 360;
            }
            if ((a2 = a2 + fStretchTmpLen) >= 360)
            {
                a2 -= 360;
            }

            // The three collectors and the per-graph GetCrossPoint calls all use the stretched
            // angle range, so members just past either original end can still be found. The
            // collectors also receive both recorded end members.
            GetCrossColumn(xcen, ycen, r, a1, a2, uplevel, fStretchLen, pEndCol1, pEndCol2);
            GetCrossWall(xcen, ycen, r, a1, a2, uplevel, fStretchLen, pEndCol1, pEndCol2);
            GetCrossBeam(xcen, ycen, r, a1, a2, uplevel, fStretchLen, pEndCol1, pEndCol2);

            if (this.m_pGraphHead != null && this.m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> m_pGraph = this.m_pGraphHead.First;
                do
                {
                    // Every graph in m_pGraphHead is asked for its crossings with the stretched
                    // arc, whatever its type; no level test is made before the call.
                    m_pGraph.Value.GetCrossPoint(xcen, ycen, r, a1, a2, fStretchLen);
                    m_pGraph = m_pGraph.Next;
                } while (m_pGraph != null);
            }

            TLinkedListNode<TCrossPoint> pCrossNode, pCrossTmp;
            if (this.m_pCrossHead != null && this.m_pCrossHead.First != null)
            {
                pCrossNode = this.m_pCrossHead.First;
                do
                {
                    // Turns each point's polar angle into an offset from the stretched a1, so
                    // points can be ordered along the arc even when it passes 0°. Angles above a1
                    // minus the stretch get angle − a1; the rest wrap by adding 360. Example: with
                    // a1≈29.427 and stretch≈0.573, a point at 100° gets ≈70.573 and one at 10°
                    // gets ≈340.573.
                    pCrossNode.Value.angle = TGsGlobal.GetAngle(xcen, ycen, pCrossNode.Value.x, pCrossNode.Value.y);

                    if (pCrossNode.Value.angle > (a1 - fStretchTmpLen))
                    {
                        pCrossNode.Value.angle -= a1;
                    }
                    else
                    {
                        pCrossNode.Value.angle = 360 + pCrossNode.Value.angle - (a1);
                    }
                    pCrossNode = pCrossNode.Next;
                } while (pCrossNode != null);
            }

            // The merge below compares only neighbouring entries, so coincident points are merged
            // only if SortCrossPoint has placed them next to each other.
            SortCrossPoint();

            //删除已添加的轴交点一样的主构件交点
            if (this.m_pCrossHead != null && this.m_pCrossHead.First != null)
            {
                pCrossNode = this.m_pCrossHead.First;
                // Merges neighbouring points no more than 0.2901 apart into one entry. After a
                // removal the loop stays on the same node, so a run of three close points
                // collapses to one. The loop ends when the current node is the last entry.
                while (pCrossNode != this.m_pCrossHead.Last)
                {
                    isFind = false;
                    if (Math.Sqrt((pCrossNode.Value.x - pCrossNode.Next.Value.x) * (pCrossNode.Value.x - pCrossNode.Next.Value.x) + (pCrossNode.Value.y - pCrossNode.Next.Value.y) * (pCrossNode.Value.y - pCrossNode.Next.Value.y)) <= 0.2901f)
                    {
                        isFind = true;
                    }
                    if (isFind)
                    {
                        bool bDiff = false;
                        // Decides which of two close points survives. The later one wins if it has
                        // a member and the earlier has none. It also wins if both have members of
                        // different types and the later ranks higher: segments 1, beams 2, walls
                        // 3, TO 4, any other type 0. In every other case the earlier point is
                        // kept, including when both have no member or share a type.
                        if (pCrossNode.Value.graph == null && pCrossNode.Next.Value.graph != null)
                        {
                            bDiff = true;
                        }
                        else if (pCrossNode.Value.graph != null && pCrossNode.Next.Value.graph != null && pCrossNode.Value.graph.GetType() != pCrossNode.Next.Value.graph.GetType())
                        {
                            int res = 0;
                            sbyte iFirstFlag = (sbyte)res;
                            sbyte iSecondFlag = (sbyte)res;

                            if (pCrossNode.Value.graph.GetType() == typeof(TLineSeg) || pCrossNode.Value.graph.GetType() == typeof(TArcSeg))
                            {
                                iFirstFlag = 1;
                            }
                            else if (pCrossNode.Value.graph.GetType() == typeof(TLineBeam) || pCrossNode.Value.graph.GetType() == typeof(TArcBeam))
                            {
                                iFirstFlag = 2;
                            }
                            else if (pCrossNode.Value.graph.GetType() == typeof(TLineWall) || pCrossNode.Value.graph.GetType() == typeof(TArcWall))
                            {
                                iFirstFlag = 3;
                            }
                            else if (pCrossNode.Value.graph.GetType() == typeof(TO))
                            {
                                iFirstFlag = 4;
                            }

                            if (pCrossNode.Next.Value.graph.GetType() == typeof(TLineSeg) || pCrossNode.Next.Value.graph.GetType() == typeof(TArcSeg))
                            {
                                iSecondFlag = 1;
                            }
                            else if (pCrossNode.Next.Value.graph.GetType() == typeof(TLineBeam) || pCrossNode.Next.Value.graph.GetType() == typeof(TArcBeam))
                            {
                                iSecondFlag = 2;
                            }
                            else if (pCrossNode.Next.Value.graph.GetType() == typeof(TLineWall) || pCrossNode.Next.Value.graph.GetType() == typeof(TArcWall))
                            {
                                iSecondFlag = 3;
                            }
                            else if (pCrossNode.Next.Value.graph.GetType() == typeof(TO))
                            {
                                iSecondFlag = 4;
                            }

                            if (iSecondFlag > iFirstFlag)
                            {
                                bDiff = true;
                            }
                        }

                        if (bDiff)
                        {
                            // Swapping puts the winner in front of the loser and makes it the
                            // current node, so the removal below always deletes the node after
                            // pCrossNode, which is the loser. Example: A,B with B winning becomes
                            // B,A, and A is removed.
                            pCrossTmp = pCrossNode.Next;
                            this.m_pCrossHead.Remove(pCrossTmp);
                            this.m_pCrossHead.AddBefore(pCrossNode, pCrossTmp);
                            pCrossNode = pCrossTmp;

                        }

                        // Both branches remove the next node. When that node was the last, the
                        // current node becomes the last and the loop stops.
                        if (pCrossNode.Next != this.m_pCrossHead.Last)
                        {
                            this.m_pCrossHead.Remove(pCrossNode.Next);
                        }
                        else
                        {
                            this.m_pCrossHead.Remove(pCrossNode.Next);
                            break;
                        }
                    }
                    else
                    {
                        pCrossNode = pCrossNode.Next;
                    }
                }
            }
        }

        /*创建主构件*/
        public void CreateMajor(float xx1, float yy1, float xx2, float yy2,
            bool bRectCross, FamilySymbol familySymbol, Level uplevel, float fOffset, float fLeftDownHeigh, float fRighUpHeigh)
        {
            // For each TLineSeg or TArcSeg in m_pGraphHead that lies on uplevel and inside the
            // selection rectangle, it builds a fresh cross-point list on the global graph group.
            // It then trims and cleans that list, splits it, forms beams from it and drops it.
            // Nothing happens when m_pGraphHead is empty.
            if (this.m_pGraphHead != null && this.m_pGraphHead.First != null)
            {
                // The default 0.2 by 0.5 section is used when the family symbol has no bounding
                // box. Otherwise DeviceToUser converts the box's Y and Z extents into width and
                // height, and the width is raised to at least 0.1.
                float fWidth = 0.2f;
                float fHigh = 0.5f;

                BoundingBoxXYZ box = familySymbol.get_BoundingBox(null);
                if (box != null)
                {
                    TGsGlobal.States.GraphGroup.DeviceToUser(ref fWidth, ref fHigh, Math.Abs(box.Max.Y - box.Min.Y), Math.Abs(box.Max.Z - box.Min.Z));
                    if (fWidth < 0.1f)
                    {
                        fWidth = 0.1f;
                    }
                }

                // The width plus a margin of 0.001 is the overlap width passed to
                // DisassembleForMajor.
                float fOverLapWidth = fWidth + 0.001f;

                bool bTwoEnd;
                TLinkedListNode<TGraph> graph = this.m_pGraphHead.First;
                do
                {
                    // Graphs of other types that pass the level and rectangle tests fall through
                    // both branches and are left alone.
                    if (graph.Value.IsLayerGraph(uplevel) && graph.Value.InRect(xx1, yy1, xx2, yy2, true) && graph.Value != null)
                    {
                        if (graph.Value.GetType() == typeof(TLineSeg))
                        {
                            // The list is created on the global graph group, which the following
                            // calls fill and read. It is set back to null once the beams are
                            // formed, so no crossings carry over to the next segment.
                            TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();

                            TLineSeg pLineSeg = (TLineSeg)graph.Value;
                            float x1 = pLineSeg.m_End1.x;
                            float y1 = pLineSeg.m_End1.y;
                            float x = pLineSeg.m_End2.x;
                            float y = pLineSeg.m_End2.y;
                            //如果是轴线，两端不延伸
                            if (graph.Value.m_ele.GetType() == typeof(Grid))
                                bTwoEnd = false;
                            else
                                bTwoEnd = true;

                            // A grid line starts without bare ends. If that leaves one cross point
                            // or none, the list is cleared and the pass is repeated once with ends
                            // added. Non-grid segments always make a single pass.
                            while (true)
                            {
                                // Uses the overload that takes both line endpoints instead of a
                                // center and angles.
                                TGsGlobal.States.GraphGroup.GetCrossMajorColWall(x1, y1, x, y, uplevel, 0.1f, true, bTwoEnd);
                                TGsGlobal.States.GraphGroup.LeftCrossPointInRect(xx1, yy1, xx2, yy2, bRectCross);
                                TGsGlobal.States.GraphGroup.DelMoreAxisCrossPoint();
                                if (bTwoEnd || m_pCrossHead.Count > 1)
                                {
                                    break;
                                }
                                m_pCrossHead.Clear();
                                bTwoEnd = true;
                            }
                            TGsGlobal.States.GraphGroup.DisassembleForMajor(false, fOverLapWidth, false, true);
                            TGsGlobal.States.GraphGroup.FormMajorBeam(familySymbol, uplevel, fOffset, fLeftDownHeigh, fRighUpHeigh);

                            TGsGlobal.States.GraphGroup.m_pCrossHead = null;
                        }
                        else if (graph.Value.GetType() == typeof(TArcSeg))
                        {
                            TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();

                            TArcSeg pArcSeg = (TArcSeg)graph.Value;
                            float xcen = pArcSeg.m_fCenterX;
                            float ycen = pArcSeg.m_fCenterY;
                            float r = pArcSeg.m_fRadius;
                            float a1 = pArcSeg.m_fAngle1;
                            float a2 = pArcSeg.m_fAngle2;
                            //如果是轴线，两端不延伸
                            if (graph.Value.m_ele.GetType() == typeof(Grid))
                                bTwoEnd = false;
                            else
                                bTwoEnd = true;

                            // Arcs make one pass only, so a grid arc gets no bare ends and no
                            // retry, unlike a straight grid line.
                            TGsGlobal.States.GraphGroup.GetCrossMajorColWall(xcen, ycen, r, a1, a2, uplevel, 0.1f, true, bTwoEnd);
                            TGsGlobal.States.GraphGroup.LeftCrossPointInRect(xx1, yy1, xx2, yy2, bRectCross);
                            TGsGlobal.States.GraphGroup.DelMoreAxisCrossPoint();
                            TGsGlobal.States.GraphGroup.DisassembleForMajor(false, fOverLapWidth, false, true);
                            // Arcs with a radius of 150 or more are formed by FormMajorBeam.
                            // Smaller ones go to FormCMajorBeam, which also receives the center
                            // and radius.
                            if (r >= 150)
                            {
                                TGsGlobal.States.GraphGroup.FormMajorBeam(familySymbol, uplevel, fOffset, fLeftDownHeigh, fRighUpHeigh);
                            }
                            else
                            {
                                TGsGlobal.States.GraphGroup.FormCMajorBeam(xcen, ycen, r, familySymbol, uplevel, fOffset, fLeftDownHeigh, fRighUpHeigh);
                            }

                            TGsGlobal.States.GraphGroup.m_pCrossHead = null;
                        }
                    }

                    graph = graph.Next;
                } while (graph != null);
            }
        }

        /*去掉矩形范围外的交点*/
        public void LeftCrossPointInRect(float xx1, float yy1, float xx2, float yy2, bool bRectCross)
        {
            // Removes cross points outside the rectangle xx1..xx2 by yy1..yy2, bounds included.
            // The test assumes xx1 <= xx2 and yy1 <= yy2; otherwise every point counts as outside.
            // With bRectCross true, an outside point is kept if RectCaptureLine accepts the chord
            // to its next or previous point, so a member running into the area keeps its outer
            // end.
            if (this.m_pCrossHead != null && this.m_pCrossHead.First != null)
            {
                TLinkedListNode<TCrossPoint> lstCross = this.m_pCrossHead.First;
                do
                {
                    if (lstCross.Value.x < xx1 || lstCross.Value.x > xx2 || lstCross.Value.y < yy1 || lstCross.Value.y > yy2)
                    {
                        // Neighbours are read from the list as already trimmed in this pass, so an
                        // earlier removed point is no longer considered. The first node gets no
                        // previous check and the last node no next check.
                        if (bRectCross && ((lstCross.Next != null && TGsGlobal.RectCaptureLine(lstCross.Value.x, lstCross.Value.y, lstCross.Next.Value.x, lstCross.Next.Value.y, xx1, yy1, xx2, yy2))
                            || (lstCross != this.m_pCrossHead.First && TGsGlobal.RectCaptureLine(lstCross.Value.x, lstCross.Value.y, lstCross.Previous.Value.x, lstCross.Previous.Value.y, xx1, yy1, xx2, yy2))))
                        {
                            lstCross = lstCross.Next;
                        }
                        else
                        {
                            // The successor is taken before the node is removed, so the walk
                            // continues from it.
                            TLinkedListNode<TCrossPoint> lstNode = lstCross;
                            lstCross = lstCross.Next;
                            this.m_pCrossHead.Remove(lstNode);
                        }
                    }
                    else
                    {
                        lstCross = lstCross.Next;
                    }
                } while (lstCross != null);
            }
        }

        /*根据选取的梁构件，得到新的头部坐标，align方式*/
        public bool GetNewHeadCoord(TGraph pBranch, ref float xx1, ref float yy1, float xx2, float yy2)
        {
            // Moves the head point (xx1, yy1) onto a TLineSeg that lies across the line toward
            // (xx2, yy2) and that pBranch passes, then returns true. Otherwise it returns false
            // with the point unchanged. Only TO and TLineWall branches are handled, and the first
            // matching segment in list order wins.
            if (pBranch == null)
            {
                return false;
            }

            if (pBranch.GetType() != typeof(TO) && pBranch.GetType() != typeof(TLineWall))
            {
                return false;
            }

            if (this.m_pGraphHead != null && this.m_pGraphHead.First != null)
            {
                float fW, fH;
                fW = fH = 0;
                // GetBH fills fH and fW, and their sum becomes the search reach around the head
                // point.
                pBranch.GetBH(ref fH, ref fW);

                fW = fW + fH;
                float fAngleL = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
                float fJing = 0;
                float fAngle, fAngleT;
                float fR = fJing;
                float fY2 = fJing;
                float fX2 = fJing;
                float fY1 = fJing;
                float ratio;

                TLinkedListNode<TGraph> lstGraph = this.m_pGraphHead.First;
                do
                {
                    if (lstGraph.Value.GetType() == typeof(TLineSeg))
                    {
                        ((TLineSeg)lstGraph.Value).GetTwoEnd(ref fY1, ref fX2, ref fY2, ref fR);
                        // GetTwoEnd fills fY1 and fX2 as the first end and fY2 and fR as the
                        // second, as their use against xx1 and yy1 shows. These nested tests skip
                        // a segment whose two ends both lie more than fW to the left of, right of,
                        // below or above the head point.
                        if (!(fY1 < xx1 - fW && fY2 < xx1 - fW))
                        {
                            if (!(fY1 > xx1 + fW && fY2 > xx1 + fW))
                            {
                                if (!(fX2 < yy1 - fW && fR < yy1 - fW))
                                {
                                    if (!(fX2 > yy1 + fW && fR > yy1 + fW))
                                    {
                                        fAngle = TGsGlobal.GetAngle(fY1, fX2, fY2, fR);
                                        // The segment angle is turned by 90° and compared with the
                                        // line angle. Within 5° of 0, 180 or 360, the segment runs
                                        // across the line. Example: a segment at 0° gives 90, and
                                        // a line at 90° or 270° yields a difference of 0 or 180,
                                        // so both pass.
                                        if ((fAngleT = fAngle + 90) >= 360)
                                        {
                                            fAngleT -= 360;
                                        }
                                        fAngleT = Math.Abs(fAngleT - fAngleL);
                                        if (fAngleT < 5 || Math.Abs(fAngleT - 180) < 5 || Math.Abs(fAngleT - 360) < 5)
                                        {
                                            // Through receives the segment's first end and its
                                            // angle. The GetRatio result is used as a parameter
                                            // along the segment: 0 gives the first end, 1 the
                                            // second and 0.5 the midpoint.
                                            if (pBranch.Through(fY1, fX2, fAngle))  //经过此交点
                                            {
                                                ratio = TGsGlobal.GetRatio(fY1, fX2, fY2, fR, xx1, yy1, xx2, yy2);
                                                if (ratio > -0.00001)
                                                {
                                                    // Ratios down to -0.00001 count as on the segment.
                                                    // There is no upper limit, so a ratio above 1 puts
                                                    // the head beyond the second end.
                                                    xx1 = fY1 + (fY2 - fY1) * ratio;
                                                    yy1 = fX2 + (fR - fX2) * ratio;
                                                    return true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    lstGraph = lstGraph.Next;
                } while (lstGraph != null);
            }

            return false;
        }

        /*得到默认的墙对象*/
        public Autodesk.Revit.DB.WallType GetWallType(Autodesk.Revit.DB.Document Doc, string szCopiedWallType, string szWallTypeName, float fWidth, int iFlagWallType)
        {
            // Returns the wall type named szWallTypeName unchanged if it exists. Otherwise it
            // duplicates a template and rewrites its structure. The template is the type named
            // szCopiedWallType or, failing that, the first type whose family name parameter equals
            // a fixed name. It returns null when no template is found. Duplicate creates an
            // element, so the call needs an open transaction.
            var wallTypes = new Autodesk.Revit.DB.FilteredElementCollector(Doc).OfClass(typeof(Autodesk.Revit.DB.WallType));

            Autodesk.Revit.DB.WallType defaultWallType = null;
            Autodesk.Revit.DB.WallType wallType = null;

            foreach (Autodesk.Revit.DB.Element e in wallTypes)
            {
                if (e.Name == szWallTypeName)
                {
                    defaultWallType = e as Autodesk.Revit.DB.WallType;
                    return defaultWallType;
                }
            }

            foreach (Autodesk.Revit.DB.Element e in wallTypes)
            {
                if (e.Name == szCopiedWallType)
                {
                    defaultWallType = e as Autodesk.Revit.DB.WallType;
                    break;
                }
            }

            if (defaultWallType == null)
            {
                foreach (Autodesk.Revit.DB.Element e in wallTypes)
                {
                    Autodesk.Revit.DB.WallType next = e as Autodesk.Revit.DB.WallType;

                    if (next.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString() == "基本墙")
                    {
                        defaultWallType = next;
                        break;
                    }
                }
            }

            if (defaultWallType != null)
            {
                Autodesk.Revit.DB.Material pMatTmp = null;
                // The copy takes szWallTypeName, so a later call with the same name finds it in
                // the first loop and returns it without rebuilding.
                wallType = (Autodesk.Revit.DB.WallType)defaultWallType.Duplicate(szWallTypeName);
                if (wallType != null)
                {
                    Autodesk.Revit.DB.CompoundStructure cs = wallType.GetCompoundStructure();
                    List<Autodesk.Revit.DB.CompoundStructureLayer> csLayers = (List<Autodesk.Revit.DB.CompoundStructureLayer>)cs.GetLayers();
                    List<Autodesk.Revit.DB.CompoundStructureLayer> listLayers = new List<Autodesk.Revit.DB.CompoundStructureLayer>();

                    // Only layers with the Structure function are kept, each set to fWidth
                    // converted by UserToDevice; every other layer is dropped from the new type.
                    // iFlagWallType 0 and 1 choose between two fixed material names. Any other
                    // flag, or a name not found in the document, leaves the copied material.
                    foreach (Autodesk.Revit.DB.CompoundStructureLayer layer in csLayers)
                    {
                        if (layer.Function == Autodesk.Revit.DB.MaterialFunctionAssignment.Structure)
                        {
                            double fStructWidthRevit = 0;
                            TGsGlobal.States.GraphGroup.UserToDevice(fWidth, ref fStructWidthRevit);
                            layer.Width = fStructWidthRevit;

                            if (iFlagWallType == 0)
                            {
                                pMatTmp = GetMaterial(Doc, "混凝土，现场浇注灰色");
                            }
                            else if (iFlagWallType == 1)
                            {
                                pMatTmp = GetMaterial(Doc, "砖，普通");
                            }

                            if (pMatTmp != null)
                            {
                                layer.MaterialId = pMatTmp.Id;
                            }

                            listLayers.Add(layer);
                        }
                    }

                    // If the template had no structure layer, the copied compound structure is
                    // left as it was. Otherwise the new layer list is applied only when IsValid
                    // accepts it, and is discarded without notice when it does not.
                    if (listLayers.Count > 0)
                    {
                        cs.SetLayers(listLayers);

                        IDictionary<int, CompoundStructureError> errors;
                        IDictionary<int, int> referencesToKeep;
                        if (cs.IsValid(Doc, out errors, out referencesToKeep))
                            wallType.SetCompoundStructure(cs);
                    }
                }
            }

            return wallType;
        }

        /*得到默认的楼板类型*/
        public Autodesk.Revit.DB.FloorType GetFloorType(Autodesk.Revit.DB.Document Doc, string szCopiedFoolrType, string szFloorTypeName, float fWidth)
        {
            // Works like GetWallType but for floor types. The fallback template is the first type
            // with a fixed family name, and the new name is szFloorTypeName. Structure layers get
            // fWidth, and all other layers are dropped.
            var wallTypes = new Autodesk.Revit.DB.FilteredElementCollector(Doc).OfClass(typeof(Autodesk.Revit.DB.FloorType));

            Autodesk.Revit.DB.FloorType defaultWallType = null;
            Autodesk.Revit.DB.FloorType wallType = null;

            foreach (Autodesk.Revit.DB.Element e in wallTypes)
            {
                if (e.Name == szFloorTypeName)
                {
                    defaultWallType = e as Autodesk.Revit.DB.FloorType;
                    return defaultWallType;
                }
            }

            foreach (Autodesk.Revit.DB.Element e in wallTypes)
            {
                if (e.Name == szCopiedFoolrType)
                {
                    defaultWallType = e as Autodesk.Revit.DB.FloorType;
                    break;
                }
            }

            if (defaultWallType == null)
            {
                foreach (Autodesk.Revit.DB.Element e in wallTypes)
                {
                    Autodesk.Revit.DB.FloorType next = e as Autodesk.Revit.DB.FloorType;

                    if (next.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM).AsString() == "楼板")
                    {
                        defaultWallType = next;
                        break;
                    }
                }
            }

            if (defaultWallType != null)
            {
                Autodesk.Revit.DB.Material pMatTmp = null;
                wallType = (Autodesk.Revit.DB.FloorType)defaultWallType.Duplicate(szFloorTypeName);
                if (wallType != null)
                {
                    Autodesk.Revit.DB.CompoundStructure cs = wallType.GetCompoundStructure();
                    List<Autodesk.Revit.DB.CompoundStructureLayer> csLayers = (List<Autodesk.Revit.DB.CompoundStructureLayer>)cs.GetLayers();
                    List<Autodesk.Revit.DB.CompoundStructureLayer> listLayers = new List<Autodesk.Revit.DB.CompoundStructureLayer>();

                    foreach (Autodesk.Revit.DB.CompoundStructureLayer layer in csLayers)
                    {
                        if (layer.Function == Autodesk.Revit.DB.MaterialFunctionAssignment.Structure)
                        {
                            double fStructWidthRevit = 0;
                            TGsGlobal.States.GraphGroup.UserToDevice(fWidth, ref fStructWidthRevit);
                            layer.Width = fStructWidthRevit;

                            // Floors always try the same material name that GetWallType uses for
                            // flag 0; if that material is missing, the layer keeps its copied
                            // material.
                            pMatTmp = GetMaterial(Doc, "混凝土，现场浇注灰色");

                            if (pMatTmp != null)
                            {
                                layer.MaterialId = pMatTmp.Id;
                            }

                            listLayers.Add(layer);
                        }
                    }

                    if (listLayers.Count > 0)
                    {
                        cs.SetLayers(listLayers);

                        IDictionary<int, CompoundStructureError> errors;
                        IDictionary<int, int> referencesToKeep;
                        // As with walls, a layer list that IsValid rejects leaves the duplicated
                        // type with the template's structure.
                        if (cs.IsValid(Doc, out errors, out referencesToKeep))
                            wallType.SetCompoundStructure(cs);
                    }
                }
            }

            return wallType;
        }

        /*得到默认的面荷载类型*/
        public AreaLoadType GetAreaLoadType(Document Doc, CFemLoad pFemLoad)
        {
            // Looks up an area load type named after pFemLoad's family symbol name. If none
            // exists, it duplicates a template found by a fixed type name or, failing that, the
            // first type whose category name equals another fixed string. The copy takes that name
            // and no load values are changed on it. It returns null when no template is found.
            var areaLoadTypes = new FilteredElementCollector(Doc).OfClass(typeof(AreaLoadType));


            AreaLoadType defaultAreaLoadType = null;
            AreaLoadType areaLoadType = null;

            string strName = pFemLoad.GetFamilySymabolName();

            foreach (Element e in areaLoadTypes)
            {
                if (e.Name == strName)
                {
                    defaultAreaLoadType = e as AreaLoadType;
                    return defaultAreaLoadType;
                }
            }


            string szCopiedAreaLoad = "面荷载 1";
            foreach (Element e in areaLoadTypes)
            {
                if (e.Name == szCopiedAreaLoad)
                {
                    defaultAreaLoadType = e as AreaLoadType;
                    break;
                }
            }

            if (defaultAreaLoadType == null)
            {
                foreach (Element e in areaLoadTypes)
                {
                    if (e.Category.Name == "面荷载1")
                    {
                        defaultAreaLoadType = e as AreaLoadType;
                        break;
                    }
                }
            }

            if (defaultAreaLoadType != null)
            {
                areaLoadType = (AreaLoadType)defaultAreaLoadType.Duplicate(strName);
            }

            return areaLoadType;
        }

        #endregion

        #region 静态方法
        /// <summary>
        /// Returns the first element in the materials category whose name exactly equals name, cast
        /// to Material, or null when nothing matches. The query runs twice, once for Count and once
        /// for First.
        /// </summary>
        public static Material GetMaterial(Document Doc, string name)
        {
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            collector.WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_Materials));
            var provider = collector.Where(element => element.Name == name);
            if (provider.Count() == 0)
            {
                return null;
            }
            return provider.First() as Material;
        }

        #endregion

        #region 墙和梁的比较和删除

        /// <summary>
        /// Reports whether any straight wall on uplevel overlaps the segment End1–End2, using the
        /// wall's GetB value as the tolerance. Arc walls are skipped here and handled by the arc
        /// overload.
        /// </summary>
        public bool OverLapWall(Autodesk.Revit.DB.Level uplevel,
              TCoord3D End1, TCoord3D End2)
        {
            bool res = false;

            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLineWall pLine;
                TLinkedListNode<TGraph> node;
                float fHeigh = 1f;

                fHeigh = 0f;

                for (node = m_pWallHead.First;
                    node != null;
                    node = node.Next)
                {
                    if (!node.Value.IsArc() && node.Value.IsLayerGraph(uplevel))
                    {
                        pLine = (TLineWall)node.Value;

                        fHeigh = pLine.GetB();

                        // A quick rejection before JudgeOverLap: a wall is skipped when both
                        // segment ends lie more than the tolerance beyond both of its upper
                        // coordinates on the same side in x or y. Example: with tolerance 0.2, a
                        // wall spanning x from 5 to 8 and a segment spanning x from 1 to 4, both
                        // ends are below 4.8, so the wall is skipped.
                        if (End1.x < pLine.m_cUpCoord1.x - fHeigh && End2.x < pLine.m_cUpCoord1.x - fHeigh
                            && End1.x < pLine.m_cUpCoord2.x - fHeigh && End2.x < pLine.m_cUpCoord2.x - fHeigh)
                        {
                            continue;
                        }

                        if (End1.x > pLine.m_cUpCoord1.x + fHeigh && End2.x > pLine.m_cUpCoord1.x + fHeigh
                            && End1.x > pLine.m_cUpCoord2.x + fHeigh && End2.x > pLine.m_cUpCoord2.x + fHeigh)
                        {
                            continue;
                        }

                        if (End1.y < pLine.m_cUpCoord1.y - fHeigh && End2.y < pLine.m_cUpCoord1.y - fHeigh
                            && End1.y < pLine.m_cUpCoord2.y - fHeigh && End2.y < pLine.m_cUpCoord2.y - fHeigh)
                        {
                            continue;
                        }

                        if (End1.y > pLine.m_cUpCoord1.y + fHeigh && End2.y > pLine.m_cUpCoord1.y + fHeigh
                            && End1.y > pLine.m_cUpCoord2.y + fHeigh && End2.y > pLine.m_cUpCoord2.y + fHeigh)
                        {
                            continue;
                        }

                        // Walls of length 0.1 or less never count as overlapping.
                        if (pLine.GetWallLength() > 0.1f && TGsGlobal.JudgeOverLap(pLine.m_cUpCoord1.x, pLine.m_cUpCoord1.y,
                            pLine.m_cUpCoord2.x, pLine.m_cUpCoord2.y,
                            End1.x, End1.y, End2.x, End2.y, fHeigh))
                        {
                            return true;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// The arc counterpart reports whether any arc wall on uplevel overlaps the given arc, with
        /// the wall's GetB value as the tolerance. There is no bounding pre-check, so every arc
        /// wall on the level goes to JudgeOverLap.
        /// </summary>
        public bool OverLapWall(Autodesk.Revit.DB.Level uplevel,
            float fCenterX, float fCenterY, float fCenterZ, float fRadius, float fAngle1, float fAngle2)
        {
            bool res = false;

            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TArcWall pArc;
                TLinkedListNode<TGraph> node;
                float fHeigh = 1f;
                float fAngle1Tmp = fAngle1;
                float fAngle2Tmp = fAngle2;

                fHeigh = 0f;

                for (node = m_pWallHead.First;
                    node != null;
                    node = node.Next)
                {
                    if (node.Value.IsArc() && node.Value.IsLayerGraph(uplevel))
                    {
                        pArc = (TArcWall)node.Value;

                        fHeigh = pArc.GetB();
                        if (pArc.GetWallLength() > 0.1f && TGsGlobal.JudgeOverLap(fCenterX, fCenterY, fRadius, fAngle1Tmp, fAngle2Tmp,
                             pArc.m_fCenterX, pArc.m_fCenterY, pArc.m_fRadius, pArc.m_fAngle1, pArc.m_fAngle2, fHeigh))
                        {
                            return true;
                        }
                    }
                }


            }

            return res;
        }

        /// <summary>
        /// Finds the first straight wall on uplevel that overlaps End1–End2, by the same tests as
        /// OverLapWall, and assigns it wallType. It returns true when such a wall is found. The
        /// wall is retyped, not deleted, and at most one wall changes per call. The assignment
        /// needs an open transaction.
        /// </summary>
        public bool DelOverLapWall(Autodesk.Revit.DB.WallType wallType, Autodesk.Revit.DB.Level uplevel,
            ref TCoord3D End1, ref TCoord3D End2)
        {
            bool res = false;

            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLineWall pLine;
                TLinkedListNode<TGraph> node;
                float fHeigh = 1f;
                bool bLonger = false;

                fHeigh = 0f;

                for (node = m_pWallHead.First;
                    node != null;
                    node = node.Next)
                {
                    if (!node.Value.IsArc() && node.Value.IsLayerGraph(uplevel))
                    {
                        pLine = (TLineWall)node.Value;

                        fHeigh = pLine.GetB();

                        if (End1.x < pLine.m_cUpCoord1.x - fHeigh && End2.x < pLine.m_cUpCoord1.x - fHeigh
                            && End1.x < pLine.m_cUpCoord2.x - fHeigh && End2.x < pLine.m_cUpCoord2.x - fHeigh)
                        {
                            continue;
                        }

                        if (End1.x > pLine.m_cUpCoord1.x + fHeigh && End2.x > pLine.m_cUpCoord1.x + fHeigh
                            && End1.x > pLine.m_cUpCoord2.x + fHeigh && End2.x > pLine.m_cUpCoord2.x + fHeigh)
                        {
                            continue;
                        }

                        if (End1.y < pLine.m_cUpCoord1.y - fHeigh && End2.y < pLine.m_cUpCoord1.y - fHeigh
                            && End1.y < pLine.m_cUpCoord2.y - fHeigh && End2.y < pLine.m_cUpCoord2.y - fHeigh)
                        {
                            continue;
                        }

                        if (End1.y > pLine.m_cUpCoord1.y + fHeigh && End2.y > pLine.m_cUpCoord1.y + fHeigh
                            && End1.y > pLine.m_cUpCoord2.y + fHeigh && End2.y > pLine.m_cUpCoord2.y + fHeigh)
                        {
                            continue;
                        }

                        if (pLine.GetWallLength() > 0.1f && TGsGlobal.JudgeOverLap(pLine.m_cUpCoord1.x, pLine.m_cUpCoord1.y,
                            pLine.m_cUpCoord2.x, pLine.m_cUpCoord2.y,
                            End1.x, End1.y, End2.x, End2.y, fHeigh))
                        {
                            // The cast requires the matching node's m_ele to be a Revit Wall.
                            Wall modifyWall = (Wall)node.Value.m_ele;
                            if (modifyWall != null)
                            {
                                modifyWall.WallType = wallType;
                            }

                            res = true;
                            break;
                        }
                    }
                }

                if (bLonger)
                {
                    res = false;
                }
            }

            return res;
        }

        /// <summary>
        /// The arc counterpart of the method above gives wallType to the first arc wall on uplevel
        /// that overlaps the given arc and returns true.
        /// </summary>
        public bool DelOverLapWall(Autodesk.Revit.DB.WallType wallType, Autodesk.Revit.DB.Level uplevel,
            float fCenterX, float fCenterY, float fCenterZ, float fRadius, ref float fAngle1, ref float fAngle2)
        {
            bool res = false;

            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TArcWall pArc;
                TLinkedListNode<TGraph> node;
                bool bLonger = false;
                float fHeigh = 1f;
                float fAngle1Tmp = fAngle1;
                float fAngle2Tmp = fAngle2;

                fHeigh = 0f;

                for (node = m_pWallHead.First;
                    node != null;
                    node = node.Next)
                {
                    if (node.Value.IsArc() && node.Value.IsLayerGraph(uplevel))
                    {
                        pArc = (TArcWall)node.Value;

                        fHeigh = pArc.GetB();
                        if (pArc.GetWallLength() > 0.1f && TGsGlobal.JudgeOverLap(fCenterX, fCenterY, fRadius, fAngle1Tmp, fAngle2Tmp,
                                 pArc.m_fCenterX, pArc.m_fCenterY, pArc.m_fRadius, pArc.m_fAngle1, pArc.m_fAngle2, fHeigh))
                        {
                            Wall modifyWall = (Wall)node.Value.m_ele;
                            if (modifyWall != null)
                            {
                                modifyWall.WallType = wallType;
                            }

                            res = true;
                            // Breaking here limits the change to one wall even when several arc
                            // walls overlap.
                            break;
                        }
                    }
                }
                if (bLonger)
                {
                    res = false;
                }
            }

            return res;
        }
        #endregion
    }
}
