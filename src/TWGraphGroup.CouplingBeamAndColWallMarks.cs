/*
 * Computes mark placement for beams and column/wall items in a drawing group and shows dimension
 * graphs in a Revit view. SetLLBeamMarkInform and FormLcMark work in a wall segment's local frame
 * (origin, angle, left and right widths) to tag touching beams with a mark side and offset and to
 * form length dimension marks. GetThroughLine and LineThrough search the group's line segments for
 * one lying along a given direction. The Order, Show and Short methods walk the shared linked
 * lists GraphHead, ColWallHead, ContBeamHead and ColumnTableHead and delegate to each item,
 * several of them setting global flags in TGsGlobal.WStates around those calls. The two
 * ShowLineInterval methods gather grid and curve references from the active Revit document, then
 * resolve references for every matching dimension graph before showing any of them.
 */
using System;
using GsNetObjects;
using PrivoNiaTools;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;
using System.Windows;
using System.Windows.Interop;

namespace PrivoNia
{
    public partial class TWGraphGroup : TWGraph
    {
        /// <summary>
        /// Tags every beam whose mark side is still unset (m_chMarkLeftRight == 0), whose
        /// continuous beam has type 1 and whose first line is not type 3, when one of its
        /// centreline ends meets an end of the segment (x1,y1)-(x2,y2) within 0.1 and its direction
        /// is within 5 degrees of angl or of angl+180. A beam already tagged keeps its value, so
        /// the first segment to reach it wins.
        /// </summary>
        public void SetLLBeamMarkInform(float x1, float y1, float x2, float y2, float angl, float fLeftB, float fRightB, 
                                          float fLeftL, float fRightL, bool bMoveWallMark)
        {
            // Side choice: a left length under 0.1 picks left, else a right length under 0.1 picks
            // right, else the shorter side wins with ties going right. Example: fLeftL=3,
            // fRightL=2 gives right; fLeftL=2, fRightL=3 gives left.
            bool bLeft = true;
            if (fLeftL < 0.1f) bLeft = true;
            else if (fRightL < 0.1f) bLeft = false;
            else if (fRightL <= fLeftL) bLeft = false;

            float fMarkHeight, fh, fh1, fh2;
            float fx1, fx2, fy1, fy2;
	        // The mark height is one text row scaled by the canvas proportion, plus a second row
	        // when bMoveWallMark is set. Example: colAs=0.003 and proportion=100 give
	        // fFontSize=0.004 and fMarkHeight=0.75, rising to 1.35 with the extra row.
	        float fFontSize = TGsGlobal.WStates.ShowFont.colAs + 0.001f;
	        fMarkHeight = (fFontSize + 0.0035f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
	        if( bMoveWallMark ) fMarkHeight = fMarkHeight + (fFontSize + 0.002f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
	        // The right edge lies on the negative side of the local axis, so its width is negated.
	        // fh is measured from the chosen edge outward, less a 0.002 gap: fLeftB=0.1 with
	        // fMarkHeight=1.35 and proportion=100 gives fh=1.25.
	        fh2 = -fRightB;
            fh1 = fLeftB;
            if( bLeft ) fh = fh1 + fMarkHeight - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            else fh = fh2 - fMarkHeight + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            float fAngle;
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> AAA = ContBeamHead.First;
                do
                {
                    if (AAA.Value.BeamHead != null && AAA.Value.BeamHead.First != null)
                    {
                        TLinkedListNode<TWBeam> BBB = AAA.Value.BeamHead.First;
                        do
                        {
                            if (BBB.Value.m_chMarkLeftRight == 0 && BBB.Value.GBBeam != null
                                 && BBB.Value.GBBeam.GBContBeam != null
                                 && BBB.Value.GBBeam.GBContBeam.m_chBeamType == 1 )
                            {
                                if (BBB.Value.LineHead != null && BBB.Value.LineHead.First != null
                                     && BBB.Value.LineHead.First.Value.GetLineType() != 3)
                                {
                                    // Each beam's centreline endpoints are the midpoints of its
                                    // two inner point pairs; index 0 and index 1 are the two ends.
                                    fx1 = 0.5f * (BBB.Value.innerpoint1[0].x + BBB.Value.innerpoint2[0].x);
                                    fy1 = 0.5f * (BBB.Value.innerpoint1[0].y + BBB.Value.innerpoint2[0].y);
                                    fx2 = 0.5f * (BBB.Value.innerpoint1[1].x + BBB.Value.innerpoint2[1].x);
                                    fy2 = 0.5f * (BBB.Value.innerpoint1[1].y + BBB.Value.innerpoint2[1].y);
                                    fAngle = TGsGlobal.GetAngle(fx1, fy1, fx2, fy2);
                                    // fAngle is the absolute difference of the two directions, so
                                    // same direction shows as near 0 or near 360 and opposite
                                    // direction as near 180. Example: beam at 2 and angl at 359
                                    // give 357, within 5 of 360, which counts as the same
                                    // direction.
                                    fAngle = (float)Math.Abs(fAngle - angl);
                                    // The segment's end meets the beam's start, or the segment's
                                    // start meets the beam's end. In this head-to-tail case, the
                                    // same direction keeps the side mapping and the opposite
                                    // direction swaps it.
                                    if ((float)Math.Abs(x2 - fx1) < 0.1f && (float)Math.Abs(y2 - fy1) < 0.1f || (float)Math.Abs(x1 - fx2) < 0.1f && (float)Math.Abs(y1 - fy2) < 0.1f)
                                    {
                                        if (fAngle < 5f || (float)Math.Abs(fAngle - 360.0f) < 5.0f)
                                        {
                                            if (bLeft) BBB.Value.m_chMarkLeftRight = 1;
                                            else BBB.Value.m_chMarkLeftRight = 2;
                                            BBB.Value.m_fMarkDist = fh;
                                        }
                                        else if ((float)Math.Abs(fAngle - 180.0f) < 5.0f)
                                        {
                                            if (bLeft) BBB.Value.m_chMarkLeftRight = 2;
                                            else BBB.Value.m_chMarkLeftRight = 1;
                                            BBB.Value.m_fMarkDist = fh;
                                        }
                                    }
                                    // Both starts coincide or both ends coincide. In this case the
                                    // mapping is the reverse of the head-to-tail case above. Both
                                    // tests run, so a beam matching both ends takes the values set
                                    // by this second block.
                                    if ((float)Math.Abs(x1 - fx1) < 0.1f && (float)Math.Abs(y1 - fy1) < 0.1f || (float)Math.Abs(x2 - fx2) < 0.1f && (float)Math.Abs(y2 - fy2) < 0.1f)
                                    {
                                        if (fAngle < 5f || (float)Math.Abs(fAngle - 360.0f) < 5.0f)
                                        {
                                            if (bLeft) BBB.Value.m_chMarkLeftRight = 2;
                                            else BBB.Value.m_chMarkLeftRight = 1;
                                            BBB.Value.m_fMarkDist = fh;
                                        }
                                        else if ((float)Math.Abs(fAngle - 180.0f) < 5.0f)
                                        {
                                            if (bLeft) BBB.Value.m_chMarkLeftRight = 1;
                                            else BBB.Value.m_chMarkLeftRight = 2;
                                            BBB.Value.m_fMarkDist = fh;
                                        }
                                    }
                                }
                            }
                            BBB = BBB.Next;
                        } while (BBB != null);
                    }

                    AAA = AAA.Next;
                } while (AAA != null);
            }
        }

        /// <summary>
        /// Returns the first column/wall node of graph type 2 whose OnGraph accepts the point, or
        /// null when the list is empty or nothing matches. Items of other types are never tested.
        /// </summary>
        public TLinkedListNode<TColumnWall> OnColumn(float x, float y)
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                TLinkedListNode<TColumnWall> AAA = ColWallHead.First;
                do
                {
                    if ( AAA.Value.GetGraphType() == 2 && AAA.Value.OnGraph(x, y))
                    {
                        return AAA;
                    }
                    AAA = AAA.Next;
                } while (AAA != null);
            }
            return null;
        }

        /// <summary>
        /// Tells whether the segment (x1,y1)-(x2,y2) runs along direction fAngle and passes within
        /// half of fB of the point (x,y). The optional box test first rejects the point when it
        /// lies more than 2.0 beyond both ends on either axis.
        /// </summary>
        public bool LineThrough(float x, float y, float fAngle, float fB, float x1, float y1,
                                  float x2, float y2, bool bJudgeRange = true)
        {
            float range = 2.0f;
            if (bJudgeRange)
            {
                if (x < x1 - range && x < x2 - range) return false;
                if (x > x1 + range && x > x2 + range) return false;
                if (y < y1 - range && y < y2 - range) return false;
                if (y > y1 + range && y > y2 + range) return false;
            }

            float fAngle1 = TGsGlobal.GetAngle(x1, y1, x2, y2);
            fAngle1 = (float)Math.Abs(fAngle - fAngle1);
            // Parallel within 2 degrees in either direction, with wrap at 360. The absolute
            // PointToLine1 value is compared with 0.5*fB: fB=0.4 accepts values under 0.2.
            if (fAngle1 < 2.0f || (float)Math.Abs(fAngle1 - 180) < 2.0f || (float)Math.Abs(fAngle1 - 360) < 2.0f)
            {
                if ((float)Math.Abs(PointToLine1(x, y, x1, y1, x2, y2)) < 0.5f * fB)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the first type 9 graph (handled as TWLineSeg) on either of the two named layers
        /// that runs along fAn through the midpoint of (x1,y1)-(x2,y2) and overlaps it along that
        /// direction. It returns its ends in the outs and true, or false with all outs left at
        /// zero.
        /// </summary>
        public bool GetThroughLine(float fAn, float x1, float y1, float x2, float y2, float fB,
                                     out float fLineX1, out float fLineY1, out float fLineX2, out float fLineY2)
        {
            fLineX1 = fLineX2 = fLineY1 = fLineY2 = 0.0f;
            if (GraphHead != null && GraphHead.First != null)
            {
                TLinkedListNode<TWGraph> AAA;
                float fHeadX1, fHeadY1, fHeadX2, fHeadY2;
                float fx1, fx2, fy1, fy2;
                float fcosA, fsinA;
                float fInterval1, fInterval2, fInterval3, fInterval4;

                // cos and sin of fAn project points onto the direction line, so each fInterval
                // value is a position along fAn.
                fcosA = (float)Math.Cos(fAn * 3.1415925f / 180.0f);
                fsinA = (float)Math.Sin(fAn * 3.1415925f / 180.0f);
                AAA = GraphHead.First;
                do
                {
                    if (AAA.Value.GetGraphType() == 9)
                    {
                        if (AAA.Value.m_szGraphLayerName == "轴线" || AAA.Value.m_szGraphLayerName == "次梁轴线")
                        {
                            fx1 = 0.5f * (x1 + x2);
                            fy1 = 0.5f * (y1 + y2);
                            ((TWLineSeg)AAA.Value).GetTwoHeadCoord(out fHeadX1, out fHeadY1, out fHeadX2, out fHeadY2);
                            // Zero-length segments are skipped because they have no direction for
                            // LineThrough to compare.
                            if ((float)Math.Abs(fHeadX1 - fHeadX2) > 0.1f || (float)Math.Abs(fHeadY1 - fHeadY2) > 0.1f)
                            {
                                if (LineThrough(fx1, fy1, fAn, fB, fHeadX1, fHeadY1, fHeadX2, fHeadY2))
                                {
                                    fInterval1 = x1 * fcosA + y1 * fsinA;
                                    fInterval2 = x2 * fcosA + y2 * fsinA;
                                    fInterval3 = fHeadX1 * fcosA + fHeadY1 * fsinA;
                                    fInterval4 = fHeadX2 * fcosA + fHeadY2 * fsinA;
                                    bool bOutside;
                                    // The candidate is outside only when both of its projected
                                    // ends fall past the same end of the given segment. Example:
                                    // fAn=0 projects to x alone; segment x 0..5 against candidate
                                    // x 6..10 is outside, against candidate x -1..3 it overlaps.
                                    if (fInterval1 > fInterval2)
                                    {
                                        bOutside = (fInterval3 > fInterval1 && fInterval4 > fInterval1)
                                                   || (fInterval3 < fInterval2 && fInterval4 < fInterval2);
                                    }
                                    else
                                    {
                                        bOutside = (fInterval3 < fInterval1 && fInterval4 < fInterval1)
                                                   || (fInterval3 > fInterval2 && fInterval4 > fInterval2);
                                    }
                                    if (!bOutside)
                                    {
                                        // fAn is reused for the found segment's own angle. Angles
                                        // in (92, 272] reverse the returned ends so the line
                                        // always points roughly rightward, with a 2 degree margin
                                        // at vertical.
                                        fAn = TGsGlobal.GetAngle(fHeadX1, fHeadY1, fHeadX2, fHeadY2);
                                        if (fAn > 92f && fAn <= 272f)
                                        {
                                            fLineX1 = fHeadX2;
                                            fLineY1 = fHeadY2;
                                            fLineX2 = fHeadX1;
                                            fLineY2 = fHeadY1;
                                        }
                                        else
                                        {
                                            fLineX1 = fHeadX1;
                                            fLineY1 = fHeadY1;
                                            fLineX2 = fHeadX2;
                                            fLineY2 = fHeadY2;
                                        }
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    AAA = AAA.Next;
                } while (AAA != null);
            }
            return false;
        }

        /// <summary>
        /// Forms one Lc dimension mark per interval pair in XYLc, laid on one side of a wall in the
        /// frame centred at (x0,y0) and rotated by angl. It returns true straight away with fewer
        /// than two points in XY or XYLc, false as soon as FormLineInterval yields null (marks
        /// already formed stay), and true otherwise. It also sets bMoveWallMark, which the
        /// same-named flag in SetLLBeamMarkInform turns into an extra text row.
        /// </summary>
        public bool FormLcMark(float x0, float y0, float fLeftB, float fRightB, short numxy, float[] XY,
                                float angl, float fLeftL, float fRightL, float fMarkRatio, TColumnWall pColWall,
                                sbyte[] chFlags, short numxyLc, float[] XYLc, sbyte[] chFlagsLc,
                                 float fLeftLEnd1, float fRightLEnd1, float fLeftLEnd2, float fRightLEnd2, ref bool bMoveWallMark)
        {
            if (numxy < 2) return true;
            if (numxyLc < 2) return true;
            bMoveWallMark = false;
            bool bLeft = true, bLcLeft;
            bool bShowLcLeft = true;
            bool bShowLcRight = true;
            // Same left/right rule as SetLLBeamMarkInform, so both methods choose the same side
            // for the same lengths.
            if (fLeftL < 0.1f) bLeft = true;
            else if (fRightL < 0.1f) bLeft = false;
            else if (fRightL <= fLeftL) bLeft = false;
            // Each end's show flag ends up set by whether that end's left and right lengths differ
            // by at least 0.1. On the left-chosen path a difference gives true; on the
            // right-chosen path a near-equal pair gives true.
            if (bLeft)
            {
                if (fRightLEnd1 < 0.2f) bShowLcLeft = false;
                if ((float)Math.Abs(fLeftLEnd1 - fRightLEnd1) < 0.1f) bShowLcLeft = false;
                else bShowLcLeft = true;
                if (fRightLEnd2 < 0.2f) bShowLcRight = false;
                if ((float)Math.Abs(fLeftLEnd2 - fRightLEnd2) < 0.1f) bShowLcRight = false;
                else bShowLcRight = true;
            }
            else
            {
                if (fLeftLEnd1 < 0.2f) bShowLcLeft = true;
                if ((float)Math.Abs(fLeftLEnd1 - fRightLEnd1) < 0.1f) bShowLcLeft = true;
                else bShowLcLeft = false;
                if (fLeftLEnd2 < 0.2f) bShowLcRight = true;
                if ((float)Math.Abs(fLeftLEnd2 - fRightLEnd2) < 0.1f) bShowLcRight = true;
                else bShowLcRight = false;
            }
            string strLayerName;
            // The layer name picks which of the two dimension layers the marks go to;
            // OrderColWallInterval and the ShowLineInterval methods select graphs by the same two
            // names.
            if (m_chFormWallSteelSize == 1) strLayerName = "剪力墙柱钢筋尺寸";
            else strLayerName = "剪力墙柱尺寸";

            float x1, y1, x2, y2, x12, y12, x22, y22, fTextHeight;
            float fcosA, fsinA;
            float fCoordY_Left, fCoordY_Right;
            float fBaseY;
	        // The text height here is colAs plus 0.004, scaled by the canvas proportion.
	        float fFontSize = TGsGlobal.WStates.ShowFont.colAs + 0.001f + 0.003f;
	        fTextHeight = fFontSize * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            short j;
            long lShow;
            string szTemp;
            sbyte chLineType = 0;

            fcosA = (float)Math.Cos(angl * 3.1415925f / 180.0f);
            fsinA = (float)Math.Sin(angl * 3.1415925f / 180.0f);
            // The Lc side starts opposite to the main mark side and changes at most once in the
            // loop below.
            if (bLeft) bLcLeft = false;
            else bLcLeft = true;

            // Each interval is XYLc[j-1]..XYLc[j]. Its midpoint is tested against the first and
            // last thirds of the XY span: XY from 0 to 3 gives limits 1 and 2. A midpoint of 0.5
            // takes the first end's flag, 2.5 the second end's flag, and 1.5 falls back to the
            // main side. The loop stops at the first change; an interval whose flag already
            // matches leaves the side as is and moves on.
            for (j = 1; j < numxyLc; j = (short)(j + 2))
            {
                fBaseY = 0.5f * (XYLc[j] + XYLc[j - 1]);
                if (fBaseY < XY[0] + 0.33f * (XY[numxy - 1] - XY[0]))
                {
                    if (bLcLeft != bShowLcLeft)
                    {
                        bLcLeft = bShowLcLeft;
                        break;
                    }
                }
                else if (fBaseY > XY[numxy - 1] - 0.33f * (XY[numxy - 1] - XY[0]))
                {
                    if (bLcLeft != bShowLcRight)
                    {
                        bLcLeft = bShowLcRight;
                        break;
                    }
                }
                else
                {
                    bLcLeft = bLeft;
                    break;
                }
            }
            // When the Lc marks share the main mark's side, the flag tells callers to push the
            // other mark one row further out.
            if (bLcLeft == bLeft)
            {
                bMoveWallMark = true;
            }

            for (j = 1; j < numxyLc; j = (short)(j + 2))
            {
                fCoordY_Right = -fRightB;
                fCoordY_Left = fLeftB;
                // fBaseY is the wall edge on the chosen side. fCoordY_Left becomes the dimension
                // line, one text height out from that edge less a 0.002 gap, on the positive side
                // for left and the negative side for right.
                if (bLcLeft)
                {
                    fBaseY = fCoordY_Left;
                    fCoordY_Right = fCoordY_Left + fTextHeight;
                    fCoordY_Left = fCoordY_Right - 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                else
                {
                    fBaseY = fCoordY_Right;
                    fCoordY_Right = fCoordY_Right - fTextHeight;
                    fCoordY_Left = fCoordY_Right + 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                }
                // Local (u, v) maps to world (u*cos - v*sin + x0, u*sin + v*cos + y0). With
                // angl=90 this is (x0 - v, y0 + u). Points 1 and 12 lie on the wall edge; points 2
                // and 22 lie on the dimension line.
                x1 = XYLc[j - 1] * fcosA - fBaseY * fsinA + x0;
                y1 = XYLc[j - 1] * fsinA + fBaseY * fcosA + y0;
                x2 = XYLc[j - 1] * fcosA - fCoordY_Left * fsinA + x0;
                y2 = XYLc[j - 1] * fsinA + fCoordY_Left * fcosA + y0;
                x12 = XYLc[j] * fcosA - fBaseY * fsinA + x0;
                y12 = XYLc[j] * fsinA + fBaseY * fcosA + y0;
                x22 = XYLc[j] * fcosA - fCoordY_Left * fsinA + x0;
                y22 = XYLc[j] * fsinA + fCoordY_Left * fcosA + y0;
                // The shown length is the interval divided by fMarkRatio, in thousandths, rounded
                // half up: 0.45 with ratio 1 gives 450.5 and then 450, before OrderInterval
                // adjusts it by reference.
                lShow = (long)((XYLc[j] - XYLc[j - 1]) * 1000.0f / fMarkRatio + 0.5f);
                OrderInterval(ref lShow);
                szTemp = string.Format("Lc={0}", lShow);

                // 形成标记
                if (TGsGlobal.WStates.GraphGroup.FormLineInterval(x2, y2, x22, y22, x1, y1,
                             x12, y12, 0.5f * (x2 + x22), 0.5f * (y2 + y22), chLineType, szTemp, strLayerName,
                            false, false) == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Calls ShowAllSteel for each continuous beam whose first beam belongs to a continuous
        /// beam of type 1; only the first beam of each is checked.
        /// </summary>
        public void ShowAllLLBeam()
        {
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                foreach(TContBeam AAA in ContBeamHead)
                {
                    if (AAA.BeamHead != null && AAA.BeamHead.First != null
                          && AAA.BeamHead.First.Value.GBBeam != null
                          && AAA.BeamHead.First.Value.GBBeam.GBContBeam != null
                          && AAA.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                    {
                        AAA.ShowAllSteel();
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to TWWall.ShortAColNoPos for each column/wall of graph type 1 and skips all
        /// other types.
        /// </summary>
        public void ShortAColNoPos()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach(TColumnWall AAA in ColWallHead)
                {
                    if (AAA.GetGraphType() == 1)
                    {
                        ((TWWall)AAA).ShortAColNoPos();
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to TWWall.ShortBranchNoPos for each column/wall of graph type 1 and skips all
        /// other types.
        /// </summary>
        public void ShortBranchNoPos()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach(TColumnWall AAA in ColWallHead)
                {
                    if (AAA.GetGraphType() == 1)
                    {
                        ((TWWall)AAA).ShortBranchNoPos();
                    }
                }
            }
        }

        /// <summary>
        /// Runs Order(1) on the type 11 graphs on either wall-column dimension layer. The project
        /// is marked modified when any graph on those layers is found, whether or not its type is
        /// 11.
        /// </summary>
        public void OrderColWallInterval()
        {
            if (GraphHead != null && GraphHead.First != null)
            {
                TLinkedListNode<TWGraph> AAA = GraphHead.First;
                do
                {
                    if (AAA.Value.m_szGraphLayerName == "剪力墙柱钢筋尺寸" || AAA.Value.m_szGraphLayerName == "剪力墙柱尺寸")
                    {
                        if (AAA.Value.GetGraphType() == 11)
                        {
                            AAA.Value.Order(1);
                        }
                        TGsGlobal.WStates.Prj.ModWD = true;
                    }
                    AAA = AAA.Next;
                } while (AAA != null);
            }
        }

        /// <summary>
        /// Three passes over continuous beams whose first beam is type 3 and belongs to a type 1
        /// continuous beam. The first pass marks both number positions movable. The second orders
        /// positions with the global overlap check on. The third orders them again with the check
        /// off. The flag is left true at the end, whatever it held before. Each pass reads
        /// BeamHead.First directly, so every continuous beam in the list needs at least one beam.
        /// </summary>
        public void OrderLLBeamConcentratePos()
        {
            if (ContBeamHead != null && ContBeamHead.First != null)
            {
                TLinkedListNode<TContBeam> AAA = ContBeamHead.First;
                do
                {
                    if (AAA.Value.BeamHead.First.Value.GetGraphType() == 3
                            && AAA.Value.BeamHead.First.Value.GBBeam != null
                            && AAA.Value.BeamHead.First.Value.GBBeam.GBContBeam != null
                            && AAA.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                    {
                        AAA.Value.simnumpos.m_bMove = true;
                        AAA.Value.connumpos.m_bMove = true;
                    }
                    AAA = AAA.Next;
                } while (AAA != null);
                TGsGlobal.WStates.bJudgeBeamNoLineOverLap = true;
                bool bJudgeBeamNoLineOverLap = false;
                AAA = ContBeamHead.First;
                do
                {
                    if (AAA.Value.BeamHead.First.Value.GetGraphType() == 3
                         && AAA.Value.BeamHead.First.Value.GBBeam != null
                         && AAA.Value.BeamHead.First.Value.GBBeam.GBContBeam != null
                         && AAA.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                    {
                        // For a beam with numshow == 1, the overlap check is turned off only
                        // around its own OrderConcentratePos call and then given back its saved
                        // value.
                        if (AAA.Value.numshow == 1)
                        {
                            bJudgeBeamNoLineOverLap = TGsGlobal.WStates.bJudgeBeamNoLineOverLap;
                            TGsGlobal.WStates.bJudgeBeamNoLineOverLap = false;
                        }
                        AAA.Value.OrderConcentratePos(4, false);
                        if (AAA.Value.numshow == 1) TGsGlobal.WStates.bJudgeBeamNoLineOverLap = bJudgeBeamNoLineOverLap;
                    }
                    AAA = AAA.Next;
                } while (AAA != null);
                TGsGlobal.WStates.bJudgeBeamNoLineOverLap = false;
                AAA = ContBeamHead.First;
                do
                {
                    if (AAA.Value.BeamHead.First.Value.GetGraphType() == 3
                         && AAA.Value.BeamHead.First.Value.GBBeam != null
                         && AAA.Value.BeamHead.First.Value.GBBeam.GBContBeam != null
                         && AAA.Value.BeamHead.First.Value.GBBeam.GBContBeam.m_chBeamType == 1)
                    {
                        AAA.Value.OrderConcentratePos(4, false);
                    }
                    AAA = AAA.Next;
                } while (AAA != null);
                TGsGlobal.WStates.bJudgeBeamNoLineOverLap = true;
            }
        }

        /// <summary>
        /// Calls Order(2) on every column/wall with no filter on type.
        /// </summary>
        public void OrderColWall()
        {
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach(TColumnWall AAA in ColWallHead)
                {
                    AAA.Order(2);
                }
            }
        }

        /// <summary>
        /// Does nothing when wall section marks are off; otherwise it passes chOverLap to
        /// OrderCJDensity on each column/wall of graph type 1.
        /// </summary>
        public void OrderWallCJ(sbyte chOverLap = 2)
        {
            if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 0) return;
            if (ColWallHead != null && ColWallHead.First != null)
            {
                foreach(TColumnWall AAA in ColWallHead)
                {
                    if (AAA.GetGraphType() == 1)
                    {
                        ((TWWall)AAA).OrderCJDensity(chOverLap);
                    }
                }
            }
        }

        /// <summary>
        /// With a column table shown, every column/wall is hidden (SetShow 0) and the method
        /// returns. Otherwise all are shown first, and then for each table column only the first
        /// referencing column/wall, along with those that share its number, stays shown.
        /// </summary>
        public void SetColSimShow()
        {
            if (TGsGlobal.WStates.ShowParameter.chColTable != 0)
            {
                TLinkedListNode<TColumnWall> CCC;
                if (ColWallHead != null && ColWallHead.First != null)
                {
                    CCC = ColWallHead.First;
                    do
                    {
                        CCC.Value.SetShow((sbyte)0);
                        CCC = CCC.Next;
                    } while (CCC != null);
                }
                return;
            }

            bool bShowed;
            short num = 0;
            TLinkedListNode<TColumnWall> CCC1;
            if (ColWallHead != null && ColWallHead.First != null)
            {
                CCC1 = ColWallHead.First;
                do
                {
                    CCC1.Value.SetShow(1);
                    CCC1 = CCC1.Next;
                } while (CCC1 != null);
            }

            TLinkedListNode<TGBContColumn> AAA1;
            TLinkedListNode<TGBColumn> BBB1;
            TLinkedListNode<TColumnWall> CCC2;
            if (ColumnTableHead != null && ColumnTableHead.First != null)
            {
                AAA1 = ColumnTableHead.First;
                do
                {
                    if (AAA1.Value.GBColumnHead != null && AAA1.Value.GBColumnHead.First != null)
                    {
                        BBB1 = AAA1.Value.GBColumnHead.First;
                        do
                        {
                            // bShowed resets for each table column, while num keeps the number of
                            // the first match. Example: three items referencing one column with
                            // numbers 5, 5 and 7 leave the first two shown and hide the third.
                            bShowed = false;
                            if (ColWallHead != null && ColWallHead.First != null)
                            {
                                CCC2 = ColWallHead.First;
                                do
                                {
                                    if (CCC2.Value.GBColumn != null && CCC2.Value.GBColumn == BBB1.Value)
                                    {
                                        if (bShowed && num != CCC2.Value.number)
                                        {
                                            CCC2.Value.SetShow(0);
                                        }
                                        else
                                        {
                                            bShowed = true;
                                            num = CCC2.Value.number;
                                        }
                                    }
                                    CCC2 = CCC2.Next;
                                } while (CCC2 != null);
                            }
                            BBB1 = BBB1.Next;
                        } while (BBB1 != null);
                    }
                    AAA1 = AAA1.Next;
                } while (AAA1 != null);
            }
        }

        /// <summary>
        /// Builds a list of Grid and CurveElement references from the active document for pView. It
        /// then runs GetReference on every type 11 graph on the steel dimension layer, collecting
        /// column/wall elements into pColWallHead, before showing them at dDeviceZ. Resolving every
        /// reference before any Show call keeps the two steps in order across all graphs.
        /// </summary>
        public void ShowLineIntervalOnColWallSteel( Autodesk.Revit.DB.View pView, Autodesk.Revit.DB.Level pLevel,  double dDeviceZ)
        {
            if (GraphHead == null || GraphHead.First == null) return;

	        TLinkedList<TGraph> pLineHead = new TLinkedList<TGraph>();

	        FilteredElementCollector collec_Grid = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
	        collec_Grid.OfClass(typeof(Autodesk.Revit.DB.Grid));
	        TGsGlobal.States.GraphGroup.GetLinkFromCollector(pView, collec_Grid, ref pLineHead);

            FilteredElementCollector collec_CurveElement = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collec_CurveElement.OfClass(typeof(Autodesk.Revit.DB.CurveElement));
            TGsGlobal.States.GraphGroup.GetLinkFromCollector(pView, collec_CurveElement, ref pLineHead);

            TLinkedList<Autodesk.Revit.DB.Element> pColWallHead = new TLinkedList<Autodesk.Revit.DB.Element>();

	        sbyte chMarkAColSize = TGsGlobal.WStates.ShowParameter.chMarkAColSize;
            foreach (TWGraph pGraph in GraphHead)
            {
                if (pGraph.GetGraphType() == 11 && pGraph.m_szGraphLayerName == "剪力墙柱钢筋尺寸")
                {
                    ((TWLineInterval)pGraph).GetReference(pLevel, pLineHead, pColWallHead);
                }
            }

            foreach (TWGraph pGraph in GraphHead)
            {
                if (pGraph.GetGraphType() == 11 && pGraph.m_szGraphLayerName == "剪力墙柱钢筋尺寸")
                {
                    ((TWLineInterval)pGraph).Show(pView, dDeviceZ);
                }
            }

            // The reference list is cleared once all graphs are shown, since it only serves this
            // call.
            if (pLineHead != null)
            {
                pLineHead.Clear();
                pLineHead = null;
            }
        }

        /// <summary>
        /// Same two-pass pattern as ShowLineIntervalOnColWallSteel, but for the plain dimension
        /// layer, with grids only and no column/wall list passed to GetReference.
        /// </summary>
        public void ShowLineIntervalOnColWallTemplate(Autodesk.Revit.DB.View pView, Autodesk.Revit.DB.Level pLevel, double dDeviceZ)
        {
            if (GraphHead == null || GraphHead.First == null) return;
            TLinkedList<TGraph> pLineHead = new TLinkedList<TGraph>();

            FilteredElementCollector collec_Grid = new FilteredElementCollector(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document);
            collec_Grid.OfClass(typeof(Autodesk.Revit.DB.Grid));
            TGsGlobal.States.GraphGroup.GetLinkFromCollector(pView, collec_Grid, ref pLineHead);

            int i = 1;
            foreach (TWGraph pGraph in GraphHead)
            {
                if (pGraph.GetGraphType() == 11 && pGraph.m_szGraphLayerName == "剪力墙柱尺寸")
                {
                    ((TWLineInterval)pGraph).GetReference(pLevel, pLineHead, null);
                    ++i;
                }
            }

            i = 1;
            foreach (TWGraph pGraph in GraphHead)
            {
                if (pGraph.GetGraphType() == 11 && pGraph.m_szGraphLayerName == "剪力墙柱尺寸")
                {
                    ((TWLineInterval)pGraph).Show(pView, dDeviceZ);
                    ++i;
                }
            }

            if (pLineHead != null)
            {
                pLineHead.Clear();
                pLineHead = null;
            }
        }

        /// <summary>
        /// Yields the through-bar grade, diameter and spacing for a standard layer and tells
        /// whether any configured through-bar layer falls in its floor range. A layer number of 0
        /// or less returns false with 3, 8 and 200. Otherwise the grade comes from the slab steel
        /// class, with diameter 6 for grade 3 and above and 8 below.
        /// </summary>
        public bool GetThroughSteel(short oStdLayerNo, out sbyte chThroughType, out sbyte chThroughDiam,
                                      out short oThroughInterval)
        {
            chThroughType = 3;
            chThroughDiam = 8;
            oThroughInterval = 200;
            if (oStdLayerNo <= 0) return false;

            chThroughType = TGsGlobal.WStates.GraphGroup.GetSteelLevel(TGsGlobal.WStates.GeneralInform.slabsteelclass);
	        if( chThroughType >= 3 ) chThroughDiam = 6;
	        else chThroughDiam = 8;
	        oThroughInterval = 200;

            // geostdfloor holds each standard layer's top floor, so layer j covers floors from
            // geostdfloor[j-2]+1 up to geostdfloor[j-1], and layer 1 starts at floor 1. Example:
            // {3, 7} gives floors 4 to 7 for layer 2.
            int oBotFloor;
            short j = oStdLayerNo;
            if (j == 1)
            {
                oBotFloor = 1;
            }
            else
                oBotFloor = (short)(TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[j - 2] + 1);
            int oTopFloor = TGsGlobal.WStates.GeneralInform.StdFloor.geostdfloor[j - 1];
	        j = 0;
	        for (; j < TGsGlobal.WStates.WorkDrawCtrl.oSlabThroughLayerNum; j ++)
            {
                // An entry with all three values positive overwrites the outputs before its floor
                // is checked. The result is therefore the last complete entry up to and including
                // the first one whose layer number lies in the range. When no entry matches, false
                // is returned with the last complete entry's values.
                if (TGsGlobal.WStates.WorkDrawCtrl.chThroughTypes[j] > 0
                     && TGsGlobal.WStates.WorkDrawCtrl.chThroughDiams[j] > 0
                     && TGsGlobal.WStates.WorkDrawCtrl.oThroughIntervals[j] > 0)
                {
                    chThroughType = TGsGlobal.WStates.WorkDrawCtrl.chThroughTypes[j];
                    chThroughDiam = TGsGlobal.WStates.WorkDrawCtrl.chThroughDiams[j];
                    oThroughInterval = TGsGlobal.WStates.WorkDrawCtrl.oThroughIntervals[j];
                }
                if (TGsGlobal.WStates.WorkDrawCtrl.oThroughLayerNos[j] >= oBotFloor
                     && TGsGlobal.WStates.WorkDrawCtrl.oThroughLayerNos[j] <= oTopFloor) return true;
            }
            return false;
        }
    }
}
