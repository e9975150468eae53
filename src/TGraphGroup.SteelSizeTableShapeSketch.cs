/*
 * Draws a small dimensioned sketch of one Revit rebar's shape into a schedule cell, using the
 * shared canvas TGsGlobal.WStates.DrawWindow.CanvasWin. DrawSteelJGSize turns the bar's lines and
 * arcs into TLineSeg and TArcSeg objects and builds a matching list of label lengths from
 * GetSteelLengths. It corrects those lengths by hook and bar-diameter rules, then reads optional
 * split-label text parameters from the rebar. Next it resizes each segment from the digit count of
 * its label, chains the segments end to end, adds small fillet arcs at corners and centres the
 * result on the cell point. Finally it draws the lines, arcs, labels and hooks, and looks hook
 * types up in the active document held by TGsGlobal.States.GraphGroup. The segment list and the
 * length list must stay index-aligned throughout, and each pen or font set on the canvas is
 * removed again after the shape or text it serves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Media;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.Visitors;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;

using PrivoNia;
using GsNetControlLibrary;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws one rebar's shape as a dimensioned sketch centred on (x, y) in a schedule cell.
        /// Segment lengths follow the digit count of each label, not the real geometry. fS holds
        /// the lengths in metres, and labels show them in millimetres. iMaxLengthNo indexes the
        /// segment that may carry the split labels and must be valid for l_pGraph after merging.
        /// </summary>
        public void DrawSteelJGSize(float x, float y, float z, float fCellH,
        Autodesk.Revit.DB.Transform pTransform, List<Autodesk.Revit.DB.Curve> _curves,
         Autodesk.Revit.DB.Structure.Rebar pRebar, int iMaxLengthNo)
        {
            // Shapes with more than 10 curves are skipped, and nothing is drawn for them.
            if (_curves.Count > 10)
            {
                return;
            }

            // Keeps the caller's y. The bDrawCircle shift below moves y, but label placement
            // compares against this original baseline.
            float fBaseY = y;

            // Index 0 is the bar's start and index 1 its end. These orientations are local copies,
            // so the single-bar flip below changes only what is drawn and never writes anything
            // back to the rebar.
            var hook_orientation_start = pRebar.GetHookOrientation(0);
            var hook_orientation_end = pRebar.GetHookOrientation(1);
            // A hook type id equal to ElementId.InvalidElementId marks an end with no hook. The
            // later branches test these two ids to choose between the unhooked and hooked length
            // rules, the closing fillet and the hook drawing.
            var pathReinH_start = pRebar.GetHookTypeId(0);
            var pathReinH_end = pRebar.GetHookTypeId(1);
            // A single straight hooked bar has its orientation flipped to match the view.
            // vectorhook is the bar normal crossed with the view X axis. When its Z sign disagrees
            // with a matching Left/Left or Right/Right pair, both ends flip, so hooks point the
            // same way on screen. The 0.001 band leaves near-zero Z unchanged.
            if (_curves.Count == 1)
            {
                // The flip is considered only when at least one end carries a hook. A mixed pair
                // such as Left/Right is never changed, because both tests below require the two
                // orientations to match.
                if (pathReinH_start != ElementId.InvalidElementId || pathReinH_end != ElementId.InvalidElementId)
                {
                    // Only the Z component of this cross product is read. Its sign tells which way
                    // the bar's plane normal turns against pTransform's X axis, and that sign
                    // picks the direction of the flip.
                    var vectorhook = pRebar.Normal.CrossProduct(pTransform.BasisX);
                    if (vectorhook.Z < -0.001 && hook_orientation_start == RebarHookOrientation.Right && hook_orientation_end == RebarHookOrientation.Right)
                    {
                        hook_orientation_start = RebarHookOrientation.Left;
                        hook_orientation_end = RebarHookOrientation.Left;
                    }
                    if (vectorhook.Z > 0.001 && hook_orientation_start == RebarHookOrientation.Left && hook_orientation_end == RebarHookOrientation.Left)
                    {
                        hook_orientation_start = RebarHookOrientation.Right;
                        hook_orientation_end = RebarHookOrientation.Right;
                    }
                }
            }

            // fS holds lengths in metres, and its values become the text of the length labels
            // through mTomm. It is first filled by GetSteelLengths, and then either overwritten or
            // corrected by the hook rules below.
            List<float> fS;
            // fS gets one length per curve and must stay index-aligned with l_pGraph. Every merge
            // or removal below updates both lists together.
            GetSteelLengths(pRebar, _curves.Count, out fS);

            List<TGraph> l_pGraph = null;
            TLineSeg ls = null;
            TLineSeg ls1 = null;
            TLineSeg ls2 = null;
            TArcSeg arcs = null;
            // These scratch values are reused across unrelated steps. fx and fy also serve as out
            // targets of the label-drawing calls, so their values only matter right after each
            // assignment.
            float fx = 0, fy = 0, fx1 = 0, fy1 = 0, fx2 = 0, fy2 = 0, fLen = 0;
            float fAngle = 0, fAngle1 = 0, fAngle2 = 0;
            // fDownInterval is the small overshoot added at both ends of each split-label tick, so
            // the tick crosses the line instead of stopping on it.
            float fDownInterval = 0.001f;

            // l_pGraph gets one TLineSeg or TArcSeg per Line or Arc curve, in curve order, so
            // index t matches the curve index and the fS index.
            l_pGraph = new List<TGraph>();
            int t = 0, i = 0;
            // Curves are mapped into sketch coordinates through pTransform and DeviceToUser. Only
            // Line and Arc are handled. Any other curve type adds no graph, which would break the
            // alignment with fS.
            foreach (var curve in _curves)
            {
                // The exact runtime type is compared, so only objects whose type is exactly Line
                // or Arc take these branches.
                if (curve.GetType() == typeof(Line))
                {
                    ls = new TLineSeg();
                    l_pGraph.Add(ls);

                    // The endpoints are model coordinates. pTransform maps them first, then
                    // DeviceToUser converts only X and Y into sketch units, so Z plays no part in
                    // the sketch.
                    Line pLine = curve as Line;
                    XYZ SP = pLine.GetEndPoint(0);
                    SP = pTransform.OfPoint(SP);
                    // DeviceToUser writes straight into the segment's end fields by reference. The
                    // segment is already in l_pGraph, so no copy back is needed.
                    DeviceToUser(ref ls.m_End1.x, ref ls.m_End1.y, SP.X, SP.Y);
                    XYZ EP = pLine.GetEndPoint(1);
                    EP = pTransform.OfPoint(EP);
                    DeviceToUser(ref ls.m_End2.x, ref ls.m_End2.y, EP.X, EP.Y);
                }
                else if (curve.GetType() == typeof(Arc))
                {
                    arcs = new TArcSeg();
                    l_pGraph.Add(arcs);

                    Arc pArc = curve as Arc;

                    // The centre also skips pTransform and goes through DeviceToUser on its raw X
                    // and Y. The radius uses the one-value overload.
                    XYZ CP = pArc.Center;
                    DeviceToUser(ref arcs.m_fCenterX, ref arcs.m_fCenterY, CP.X, CP.Y);
                    DeviceToUser(ref arcs.m_fRadius, pArc.Radius);

                    // Bound arcs take their start and end angles from their endpoints. An unbound
                    // arc is treated as a full circle, 0 to 359.
                    if (pArc.IsBound)
                    {
                        XYZ SP = pArc.GetEndPoint(0);
                        XYZ EP = pArc.GetEndPoint(1);

                        // The endpoints go through DeviceToUser without pTransform, unlike line
                        // endpoints.
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref fx, ref fy, SP.X, SP.Y);
                        // GetAngle gives the direction from the arc centre to the converted
                        // endpoint, in degrees. The later checks compare this value against 0, 90,
                        // 180 and 360.
                        arcs.m_fAngle1 = TGsGlobal.GetAngle(arcs.m_fCenterX, arcs.m_fCenterY, fx, fy);
                        TGsGlobal.States.GraphGroup.DeviceToUser(ref fx, ref fy, EP.X, EP.Y);
                        arcs.m_fAngle2 = TGsGlobal.GetAngle(arcs.m_fCenterX, arcs.m_fCenterY, fx, fy);

                        // XDirection and YDirection span the arc's plane. Only their X and Y parts
                        // enter the signed-area test below, so the test reads the arc's turning
                        // sense as seen from above.
                        XYZ XDir = pArc.XDirection;
                        XYZ YDir = pArc.YDirection;
                        // A negative signed area of XDirection and YDirection means the arc runs
                        // clockwise in this plane. The angles are swapped so that Angle1 to Angle2
                        // always runs counter-clockwise.
                        if (TGsGlobal.Area(0, 0, (float)XDir.X, (float)XDir.Y,
                         (float)YDir.X, (float)YDir.Y) < 0)
                        {
                            // Swapping the two angles leaves the same arc but flips the direction
                            // in which it is traversed.
                            float fOldAngle = arcs.m_fAngle1;
                            arcs.m_fAngle1 = arcs.m_fAngle2;
                            arcs.m_fAngle2 = fOldAngle;
                        }
                    }
                    else
                    {
                        arcs.m_fAngle1 = 0;
                        arcs.m_fAngle2 = 359;
                    }
                }
                t++;
            }

            {
                // A closed shape whose first and last lines meet at the start point and are
                // collinear (angle difference near 0, 180 or 360) is one straight run split in
                // two. The last line is folded into the first, and their lengths are added. For
                // example, 300 + 200 becomes one 500 segment.
                if (l_pGraph[0].GetType() == typeof(TLineSeg) && l_pGraph[l_pGraph.Count - 1].GetType() == typeof(TLineSeg))
                {
                    // ls1 is the first segment and ls2 the last. The test compares ls1's start
                    // with ls2's end, which is the point where a closed loop would join back on
                    // itself.
                    ls1 = l_pGraph[0] as TLineSeg;
                    ls2 = l_pGraph[l_pGraph.Count - 1] as TLineSeg;

                    // The 1e-3 tolerance is in sketch units, because both endpoints are already
                    // DeviceToUser results.
                    if (Math.Abs(ls1.m_End1.x - ls2.m_End2.x) < 1e-3 &&
                     Math.Abs(ls1.m_End1.y - ls2.m_End2.y) < 1e-3)
                    {
                        fAngle1 = TGsGlobal.GetAngle(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y);
                        fAngle2 = TGsGlobal.GetAngle(ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y);
                        // This is the absolute difference of two directions in 0..360. A value of
                        // 0 means the same direction, 180 means the opposite direction, and 360
                        // means the same direction across the 0/360 wrap, for example 359.95
                        // against 0.
                        fAngle2 = (float)Math.Abs(fAngle1 - fAngle2);
                        if (fAngle2 < 0.1 || Math.Abs(fAngle2 - 180.0f) < 0.1 || Math.Abs(fAngle2 - 360.0f) < 0.1)
                        {
                            // ls1 now starts at ls2's start, so one line spans both pieces. The
                            // join point tested above is dropped from the geometry.
                            ls1.m_End1.x = ls2.m_End1.x;
                            ls1.m_End1.y = ls2.m_End1.y;
                            l_pGraph.RemoveAt(l_pGraph.Count - 1);

                            // fS is merged in the same way, folding its last entry into its first,
                            // so fS and l_pGraph keep equal counts after the RemoveAt calls.
                            fS[0] = fS[0] + fS[fS.Count - 1];
                            fS.RemoveAt(fS.Count - 1);
                        }
                    }
                }
            }

            // With no hooks, each label is simply the sketch-geometry length of its segment,
            // replacing the lengths from GetSteelLengths.
            if (pathReinH_start == ElementId.InvalidElementId && pathReinH_end == ElementId.InvalidElementId)
            {
                t = 0;
                foreach (var g in l_pGraph)
                {
                    if (g.GetType() == typeof(TLineSeg))
                    {
                        // The sketch-geometry length is stored as if it were metres, the same unit
                        // as GetSteelLengths output, and mTomm later formats it in millimetres.
                        fS[t] = (g as TLineSeg).GetLength();
                    }
                    else if (g.GetType() == typeof(TArcSeg))
                    {
                        fS[t] = (g as TArcSeg).GetLength();
                    }
                    t++;
                }
            }
            else
            {
                // With hooks, labels are corrected by the bar diameter. fDiam is in millimetres,
                // and the 0.001 factor converts it to metres. For example, a 20 mm bar gives half
                // a diameter of 0.01.
                sbyte type_rebar, barType;
                // GetTypeAndDiamRebarBarType derives two codes from the rebar's Name, and
                // GetSteelDiam maps them to fDiam in millimetres. The hooked-bar corrections below
                // all scale by this value.
                GetTypeAndDiamRebarBarType(pRebar.Name, out type_rebar, out barType);
                float fDiam = GetSteelDiam(barType, type_rebar);

                t = 0;
                foreach (var g in l_pGraph)
                {
                    // Each straight line next to a bend arc is first reset to its geometric length
                    // plus half a diameter.
                    if (g.GetType() == typeof(TArcSeg))
                    {
                        // The t != 0 test keeps l_pGraph[t - 1] in range for a leading arc. The
                        // next test does the same for a trailing arc with t + 1.
                        if (t != 0 && l_pGraph[t - 1].GetType() == typeof(TLineSeg))
                        {
                            // This assignment replaces the GetSteelLengths value rather than
                            // adding to it. A line between two arcs gets the same reset twice,
                            // with the same result both times.
                            fS[t - 1] = (l_pGraph[t - 1] as TLineSeg).GetLength() + 0.5f * fDiam * 0.001f;
                        }
                        if (t != l_pGraph.Count - 1 && l_pGraph[t + 1].GetType() == typeof(TLineSeg))
                        {
                            fS[t + 1] = (l_pGraph[t + 1] as TLineSeg).GetLength() + 0.5f * fDiam * 0.001f;
                        }
                    }
                    t++;
                }

                {
                    bool bFlag = false;

                    // A closed outline whose first and last lines meet at a real corner (more than
                    // 5° off straight) loses half a diameter at each of those ends, and bFlag is
                    // set.
                    if (l_pGraph[0].GetType() == typeof(TLineSeg) && l_pGraph[l_pGraph.Count - 1].GetType() == typeof(TLineSeg))
                    {
                        ls1 = l_pGraph[0] as TLineSeg;
                        ls2 = l_pGraph[l_pGraph.Count - 1] as TLineSeg;

                        // The tolerance here is 1e-2, looser than the 1e-3 used for the collinear
                        // merge, so near-closures that were not merged can still take this corner
                        // correction.
                        if (Math.Abs(ls1.m_End1.x - ls2.m_End2.x) < 1e-2 &&
                         Math.Abs(ls1.m_End1.y - ls2.m_End2.y) < 1e-2)
                        {
                            fAngle1 = TGsGlobal.GetAngle(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y);
                            fAngle2 = TGsGlobal.GetAngle(ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y);
                            fAngle2 = (float)Math.Abs(fAngle1 - fAngle2);
                            if (fAngle2 > 5 && Math.Abs(fAngle2 - 180.0f) > 5 && Math.Abs(fAngle2 - 360.0f) > 5)
                            {
                                // l_pGraph.Count - 1 indexes fS safely here, because both lists
                                // lost the same entry in the merge step and still have equal
                                // counts.
                                fS[0] = fS[0] - 0.5f * fDiam * 0.001f;
                                fS[l_pGraph.Count - 1] = fS[l_pGraph.Count - 1] - 0.5f * fDiam * 0.001f;
                                bFlag = true;
                            }
                        }
                    }

                    // Otherwise, a hooked end that is a straight line loses a full diameter.
                    if (!bFlag)
                    {
                        if (l_pGraph[0].GetType() == typeof(TLineSeg) && pathReinH_start != ElementId.InvalidElementId)
                        {
                            // For example, a 20 mm bar takes 0.02 off, so a 0.50 start line
                            // becomes 0.48 before the neighbour deductions below. A hooked end
                            // that is an arc is not changed by this rule.
                            fS[0] = fS[0] - fDiam * 0.001f;
                        }
                        if (l_pGraph[l_pGraph.Count - 1].GetType() == typeof(TLineSeg) && pathReinH_end != ElementId.InvalidElementId)
                        {
                            fS[l_pGraph.Count - 1] = fS[l_pGraph.Count - 1] - fDiam * 0.001f;
                        }
                    }

                    // Every segment then loses half a diameter for each neighbour: one at the
                    // ends, two inside. A line beside a single arc nets zero from the +0.5d above.
                    t = 0;
                    // Example with d = 20 mm on a line, arc, line shape, ignoring hook deductions:
                    // each line was reset to L + 0.01, and this loop takes 0.01 from each end line
                    // and 0.02 from the arc. The lines end at L, and the arc ends at its
                    // GetSteelLengths value minus 0.02.
                    while (t < l_pGraph.Count)
                    {
                        if (t != 0)
                        {
                            fS[t] = fS[t] - 0.5f * fDiam * 0.001f;
                        }
                        if (t != l_pGraph.Count - 1)
                        {
                            fS[t] = fS[t] - 0.5f * fDiam * 0.001f;
                        }
                        t++;
                    }
                }
            }

            {
                // The split labels are text parameters holding millimetres. Text that is missing
                // or non-numeric leaves the label at 0, meaning not shown. Parsed values are
                // converted to metres.
                float fLeftLabel = 0, fRightLabel = 0, fLabelTmp;
                // LookupParameter returns null when the rebar has no parameter with this name. In
                // that case the left label stays 0 and counts as absent.
                Parameter rLeft = pRebar.LookupParameter("左分割线");

                if (rLeft != null)
                {
                    // AsString text is parsed with float.TryParse and then scaled to metres. For
                    // example, text 150 becomes 0.15, and text that does not parse leaves 0.
                    if (float.TryParse(rLeft.AsString(), out fLabelTmp))
                    {
                        fLeftLabel = 0.001f * fLabelTmp;
                    }
                }
                // The right label follows exactly the same rules as the left one, and the two are
                // independent.
                Parameter rRight = pRebar.LookupParameter("右分割线");
                if (rRight != null)
                {
                    if (float.TryParse(rRight.AsString(), out fLabelTmp))
                    {
                        fRightLabel = 0.001f * fLabelTmp;
                    }
                }

                // bLenExt becomes true once the chosen segment receives at least one split label.
                // It later enables the tick extension and the reuse of the chosen segment's drawn
                // length by its hidden twins.
                bool bLenExt = false;
                float fLenExt = 0;
                // fDownLen is the per-digit length used for a vertical label, and it is also the
                // unit for the tick extension fLenExt.
                float fDownLen = 0.001f;

                // iMaxLengthNo is used directly as an index, so it must be below l_pGraph.Count
                // after the merge. If that entry is an arc, this whole block is skipped, so there
                // are no split labels and no hidden twins.
                if (l_pGraph[iMaxLengthNo].GetType() == typeof(TLineSeg))
                {
                    ls1 = l_pGraph[iMaxLengthNo] as TLineSeg;
                    // fLen is the chosen line's sketch length at this point, taken from geometry
                    // before any rescaling. The labels are compared against this value.
                    fLen = ls1.GetLength();
                    // Split labels are applied only when together they are shorter than the chosen
                    // segment. Values of 0.001 or less count as absent.
                    if (fLeftLabel + fRightLabel < fLen)
                    {
                        // Each side is set separately. For example, left 0.15 and right 0 on a 0.7
                        // line sets only m_fStartLen, because 0.15 is below 0.7 and the right
                        // value fails the 0.001 test.
                        if (fLeftLabel > 0.001)
                        {
                            ls1.m_fStartLen = fLeftLabel;
                            bLenExt = true;
                        }
                        if (fRightLabel > 0.001)
                        {
                            ls1.m_fEndLen = fRightLabel;
                            bLenExt = true;
                        }
                    }

                    // fAngle1 is the chosen line's direction, and it is the reference for the
                    // parallel test in the loop below.
                    fAngle1 = TGsGlobal.GetAngle(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y);

                    // Any other line parallel to the chosen segment within 2°, covering the same
                    // x-span within 0.01 in either direction, repeats the same dimension. Its
                    // label is hidden and its length copied. When split labels exist, fLenExt
                    // makes their tick marks three units long so they reach across to the hidden
                    // twin.
                    t = 0;
                    foreach (var g in l_pGraph)
                    {
                        if (t != iMaxLengthNo && g.GetType() == typeof(TLineSeg))
                        {
                            ls2 = g as TLineSeg;
                            fAngle2 = TGsGlobal.GetAngle(ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y);
                            fAngle2 = (float)Math.Abs(fAngle1 - fAngle2);

                            if (fAngle2 < 2 || Math.Abs(fAngle2 - 180.0f) < 2 || Math.Abs(fAngle2 - 360.0f) < 2)
                            {
                                if ((Math.Abs(ls1.m_End1.x - ls2.m_End1.x) < 1e-2 &&
                                 Math.Abs(ls1.m_End2.x - ls2.m_End2.x) < 1e-2) ||
                                 (Math.Abs(ls1.m_End1.x - ls2.m_End2.x) < 1e-2 &&
                                  Math.Abs(ls1.m_End2.x - ls2.m_End1.x) < 1e-2))
                                {
                                    // Hiding the label also takes this line out of the text-size
                                    // count below, because that count looks only at lines that
                                    // still show their length.
                                    ls2.m_bShowLen = false;

                                    if (bLenExt)
                                    {
                                        // fLenExt becomes 0.003 whenever a twin exists and split
                                        // labels are set. It stays 0 otherwise, and the ticks then
                                        // only span the fDownInterval overshoot.
                                        fLenExt = 3 * fDownLen;
                                    }
                                    // Copying fS gives the twin the same digit count. When there
                                    // are no split labels, its digit-based drawn length then comes
                                    // out from the same formula as the chosen segment's.
                                    fS[t] = fS[iMaxLengthNo];
                                }
                            }
                        }
                        t++;
                    }
                }

                // fCharSize is the per-digit length for ordinary labels. fCharSize1 is the smaller
                // per-digit size used for the chosen segment when it carries split labels and for
                // dividing it among its texts.
                float fCharSize = 0.003f;
                float fCharSize1 = 0.0015f;
                t = i = 0;
                // Counts labelled lines, other than the chosen one, that lie within 45° of
                // horizontal. More such labels shrink the text: 1 gives ×0.8, 2 gives ×0.6, 3
                // gives ×0.5, and 4 or more gives ×0.4.
                foreach (var g in l_pGraph)
                {
                    if (t != iMaxLengthNo && g.GetType() == typeof(TLineSeg))
                    {
                        ls = g as TLineSeg;
                        if (ls.m_bShowLen)
                        {
                            fAngle2 = TGsGlobal.GetAngle(ls.m_End1.x, ls.m_End1.y, ls.m_End2.x, ls.m_End2.y);
                            // Testing against 0, 180 and 360 counts both running directions of a
                            // line. For example, 200° is 20° from 180 and counts, while 100° does
                            // not.
                            if (fAngle2 < 45 || Math.Abs(fAngle2 - 180.0f) < 45 || Math.Abs(fAngle2 - 360.0f) < 45)
                            {
                                i++;
                            }
                        }
                    }
                    t++;
                }
                // Example: two shown labels on near-horizontal lines give i = 2, so fCharSize
                // becomes 0.0018 and fCharSize1 becomes 0.0009.
                if (i >= 4)
                {
                    fCharSize *= 0.4f;
                    fCharSize1 *= 0.4f;
                }
                else if (i >= 3)
                {
                    fCharSize *= 0.5f;
                    fCharSize1 *= 0.5f;
                }
                else if (i >= 2)
                {
                    fCharSize *= 0.6f;
                    fCharSize1 *= 0.6f;
                }
                else if (i >= 1)
                {
                    fCharSize *= 0.8f;
                    fCharSize1 *= 0.8f;
                }

                // bDrawCircle starts true and is cleared by any bar arc or any real line-to-line
                // corner. Only a shape that still has it true gets the quarter-cell vertical shift
                // before drawing.
                bool bDrawCircle = true;

                t = 0;
                // prePoint carries the end of the previous resized segment. The first line keeps
                // its own start and ignores it, but an arc that comes first is attached to 0,0.
                TCoord3D prePoint = new TCoord3D();
                prePoint.x = 0;
                prePoint.y = 0;
                // fPreValue holds the drawn length of the chosen split-label segment, so that its
                // hidden twins, which come later in the list, can reuse it.
                float fPreValue = 0;
                foreach (TGraph g in l_pGraph)
                {
                    if (g.GetType() == typeof(TLineSeg))
                    {
                        ls = g as TLineSeg;

                        // Digit count of the label in millimetres, clamped to 1..4. For example,
                        // 0.25 m is 250 mm, which gives 3. Split labels add their own digit
                        // counts, because the line must fit all of the texts.
                        int fLenNum = (int)Math.Log10(TGsGlobal.mTomm(fS[t] - ls.m_fStartLen - ls.m_fEndLen)) + 1;
                        // The clamp keeps the count between 1 and 4. For example, 12000 mm gives 5
                        // and is capped to 4, and 0.05 mm gives 0 and is raised to 1.
                        if (fLenNum < 1)
                        {
                            fLenNum = 1;
                        }
                        else if (fLenNum > 4)
                        {
                            fLenNum = 4;
                        }

                        if (ls.m_fStartLen > 0.001f)
                        {
                            int fLenNum2 = (int)Math.Log10(TGsGlobal.mTomm(ls.m_fStartLen)) + 1;
                            if (fLenNum2 < 1)
                            {
                                fLenNum2 = 1;
                            }
                            else if (fLenNum2 > 4)
                            {
                                fLenNum2 = 4;
                            }
                            // For example, a 700 mm main part with 150 and 200 split labels adds
                            // up to 3 + 3 + 3 = 9 digits, so the line gets room for nine
                            // characters.
                            fLenNum += fLenNum2;
                        }
                        if (ls.m_fEndLen > 0.001f)
                        {
                            int fLenNum2 = (int)Math.Log10(TGsGlobal.mTomm(ls.m_fEndLen)) + 1;
                            if (fLenNum2 < 1)
                            {
                                fLenNum2 = 1;
                            }
                            else if (fLenNum2 > 4)
                            {
                                fLenNum2 = 4;
                            }
                            fLenNum += fLenNum2;
                        }

                        // Folds the direction into 0..90°, where 0 is horizontal and 90 is
                        // vertical.
                        fAngle = TGsGlobal.GetAngle(ls.m_End1.x, ls.m_End1.y, ls.m_End2.x, ls.m_End2.y);
                        if (fAngle >= 180)
                        {
                            fAngle = 360 - fAngle;
                        }
                        // For example, 250° becomes 110° and then 70°, so the line counts as
                        // closer to vertical than to horizontal.
                        if (fAngle > 90)
                        {
                            fAngle = 180 - fAngle;
                        }

                        // Hidden parallel twins reuse the drawn length of the chosen segment, so
                        // both lines come out equally long. This depends on the chosen segment
                        // coming earlier in the list.
                        if (!ls.m_bShowLen && bLenExt != false)
                        {
                            fLen = fPreValue;
                        }
                        else if (bLenExt && iMaxLengthNo == t)
                        {
                            // Length interpolates from per-digit text width when horizontal to
                            // fDownLen when vertical, because vertical labels sit beside the line.
                            // For example, 3 digits at 0° with fCharSize1 0.0015 gives 0.0045.
                            fLen = fLenNum * (fCharSize1 + (fDownLen - fCharSize1) * fAngle / 90);
                            fPreValue = fLen;
                        }
                        else
                        {
                            // Example with the unscaled fCharSize of 0.003: 3 digits at 0° give
                            // 0.009. At 90° the per-digit size becomes fDownLen, giving 0.003, and
                            // 45° lands halfway at 0.006.
                            fLen = fLenNum * (fCharSize + (fDownLen - fCharSize) * fAngle / 90);
                        }

                        // Rescales the line to the new length, keeping its start and direction.
                        // Degenerate lines of 0.001 or less are left as they are.
                        float fR = ls.GetLength();
                        if (fR > 0.001)
                        {
                            // Only End2 moves, scaled by fLen / fR. For example, a line of
                            // geometric length 0.4 resized to 0.009 keeps End1 and its angle.
                            ls.m_End2.x = ls.m_End1.x + (ls.m_End2.x - ls.m_End1.x) * fLen / fR;
                            ls.m_End2.y = ls.m_End1.y + (ls.m_End2.y - ls.m_End1.y) * fLen / fR;
                        }

                        // Every segment after the first is translated so that it starts where the
                        // previous one ended, keeping the sketch continuous.
                        if (t != 0)
                        {
                            // End2 is shifted first, using the old End1, so the line keeps its new
                            // length and direction. If End1 were moved first, the offset would be
                            // zero and the line would stretch.
                            ls.m_End2.x += prePoint.x - ls.m_End1.x;
                            ls.m_End2.y += prePoint.y - ls.m_End1.y;

                            ls.m_End1.x = prePoint.x;
                            ls.m_End1.y = prePoint.y;
                        }

                        // prePoint is updated for hidden and shown lines alike, so hidden twins
                        // still take part in the chain.
                        prePoint.x = ls.m_End2.x;
                        prePoint.y = ls.m_End2.y;
                    }
                    else if (g.GetType() == typeof(TArcSeg))
                    {
                        arcs = g as TArcSeg;

                        int fLenNum = (int)Math.Log10(TGsGlobal.mTomm(fS[t])) + 1;
                        if (fLenNum < 1)
                        {
                            fLenNum = 1;
                        }
                        else if (fLenNum > 4)
                        {
                            fLenNum = 4;
                        }
                        // The arc's mid angle plus 90° is its chord direction there, folded to
                        // 0..90° like the lines. This makes arc size follow its label orientation
                        // too. The radius is half that length.
                        fAngle = arcs.m_fAngle2 - arcs.m_fAngle1;
                        // Example: Angle1 300 and Angle2 60 give a sweep of 120 and a mid angle of
                        // 360. After adding 90 and folding, the value is 90, so the arc is sized
                        // like a vertical label.
                        if (fAngle < 0)
                        {
                            fAngle = fAngle + 360;
                        }
                        fAngle = fAngle * 0.5f;
                        fAngle = fAngle + arcs.m_fAngle1;
                        if (fAngle > 360)
                        {
                            fAngle = fAngle - 360;
                        }
                        fAngle = fAngle + 90;
                        if (fAngle > 360)
                        {
                            fAngle = fAngle - 360;
                        }
                        if (fAngle >= 180)
                        {
                            fAngle = 360 - fAngle;
                        }
                        if (fAngle > 90)
                        {
                            fAngle = 180 - fAngle;
                        }

                        // Example with the unscaled fCharSize: 3 digits at a folded 0° give 0.009,
                        // so the radius becomes 0.0045 and the arc's diameter matches a horizontal
                        // label's length.
                        fLen = fLenNum * (fCharSize + (fDownLen - fCharSize) * fAngle / 90);
                        fLen = 0.5f * fLen;
                        arcs.m_fRadius = fLen;

                        // Decides which end of the arc the chain arrives at, within 5°. The centre
                        // is placed so that this end touches prePoint, and prePoint then moves to
                        // the other end.
                        fAngle2 = TGsGlobal.GetAngle(arcs.m_fCenterX, arcs.m_fCenterY, prePoint.x, prePoint.y);
                        // The comparison uses the arc's old centre, from the geometry, to decide
                        // which end the chain reaches. The centre is only replaced after that
                        // decision.
                        fAngle2 = (float)Math.Abs(fAngle2 - arcs.m_fAngle1);
                        if (fAngle2 < 5 || Math.Abs(fAngle2 - 360.0f) < 5)
                        {
                            float ang = arcs.m_fAngle1 * (float)Math.PI / 180.0f;
                            // The centre is prePoint stepped back by the radius along the arriving
                            // end's angle. With angle 0 and radius 0.0045, the centre sits 0.0045
                            // to the left of prePoint.
                            arcs.m_fCenterX = prePoint.x - fLen * (float)Math.Cos(ang);
                            arcs.m_fCenterY = prePoint.y - fLen * (float)Math.Sin(ang);

                            ang = arcs.m_fAngle2 * (float)Math.PI / 180.0f;
                            prePoint.x = arcs.m_fCenterX + fLen * (float)Math.Cos(ang);
                            prePoint.y = arcs.m_fCenterY + fLen * (float)Math.Sin(ang);
                        }
                        else
                        {
                            float ang = arcs.m_fAngle2 * (float)Math.PI / 180.0f;
                            arcs.m_fCenterX = prePoint.x - fLen * (float)Math.Cos(ang);
                            arcs.m_fCenterY = prePoint.y - fLen * (float)Math.Sin(ang);

                            ang = arcs.m_fAngle1 * (float)Math.PI / 180.0f;
                            prePoint.x = arcs.m_fCenterX + fLen * (float)Math.Cos(ang);
                            prePoint.y = arcs.m_fCenterY + fLen * (float)Math.Sin(ang);
                        }
                        // Any bar arc means the shape is not a plain straight bar, so the vertical
                        // cell offset is not applied.
                        bDrawCircle = false;
                    }
                    t++;
                }

                // l_pGraph2 is the list that gets drawn. It is l_pGraph with small fillet arcs of
                // radius fGap inserted at sharp line-to-line corners. Those arcs carry m_bSteelLen
                // false, so they take no entry in fS.
                List<TGraph> l_pGraph2 = new List<TGraph>();
                // l_pGraph2 holds the same segment objects as l_pGraph, so trimming ls1 and ls2
                // below changes both lists. The first element is added here, and each loop step
                // adds an optional fillet followed by element t, which keeps the order.
                l_pGraph2.Add(l_pGraph[0]);

                // fGap is the fillet radius. It is also the bend radius of the hooks drawn at the
                // end of the method.
                float fGap = 0.0006f;

                t = 1;
                while (t < l_pGraph.Count)
                {
                    // Only two consecutive lines can get a fillet. Line-to-arc and arc-to-line
                    // joins are drawn exactly as chained.
                    if (l_pGraph[t - 1].GetType() == typeof(TLineSeg) && l_pGraph[t].GetType() == typeof(TLineSeg))
                    {
                        ls1 = l_pGraph[t - 1] as TLineSeg;
                        ls2 = l_pGraph[t] as TLineSeg;
                        fAngle1 = TGsGlobal.GetAngle(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y);
                        fAngle2 = TGsGlobal.GetAngle(ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y);
                        fAngle = (float)Math.Abs(fAngle1 - fAngle2);
                        // Corners within 10° of straight are left sharp. A fillet is added only
                        // when GetArcParam succeeds and its sweep exceeds 70°, but any real corner
                        // still cancels the vertical cell offset.
                        if (fAngle > 10 && Math.Abs(fAngle - 180.0f) > 10 && Math.Abs(fAngle - 360.0f) > 10)
                        {
                            float x0, y0, x1, y1, cx, cy, ang1, ang2;
                            // GetArcParam's outputs become ls1's new end, ls2's new start, and the
                            // fillet's centre and angles. When it returns false, the corner stays
                            // sharp and nothing is trimmed.
                            if (GetArcParam(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y, ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y, fGap,
                             out x0, out y0, out x1, out y1, out cx, out cy, out ang1, out ang2))
                            {
                                // The sweep runs counter-clockwise from ang1 to ang2. For example,
                                // 300 to 20 gives 80, which is over 70, so the fillet is added.
                                fAngle = ang2 - ang1;
                                if (fAngle < 0)
                                {
                                    fAngle = fAngle + 360;
                                }
                                // A sweep of 70° or less leaves both lines untrimmed and adds no
                                // arc, but bDrawCircle is still cleared after this block.
                                if (fAngle > 70)
                                {
                                    ls1.m_End2.x = x0;
                                    ls1.m_End2.y = y0;

                                    ls2.m_End1.x = x1;
                                    ls2.m_End1.y = y1;

                                    // The cut amounts let the split-label tick marks below be
                                    // pulled back by the fillet size.
                                    ls1.m_fEndCut = fGap;
                                    ls2.m_fStartCut = fGap;

                                    arcs = new TArcSeg();
                                    arcs.m_fCenterX = cx;
                                    arcs.m_fCenterY = cy;
                                    arcs.m_fRadius = fGap;
                                    arcs.m_fAngle1 = ang1;
                                    arcs.m_fAngle2 = ang2;
                                    arcs.m_bSteelLen = false;
                                    l_pGraph2.Add(arcs);
                                }
                            }
                            bDrawCircle = false;
                        }
                    }
                    // Element t is appended whether or not a fillet was inserted before it, so
                    // every entry of l_pGraph appears in l_pGraph2.
                    l_pGraph2.Add(l_pGraph[t]);
                    t++;
                }

                // A closed, unhooked outline also rounds the corner where the last line returns to
                // the first. That fillet is appended at the end of l_pGraph2.
                if (l_pGraph.Count > 2 && pathReinH_start == ElementId.InvalidElementId && pathReinH_end == ElementId.InvalidElementId)
                {
                    // Unlike the inner corners, this fillet has no 70° sweep check. The closure
                    // test also compares the last line's end with the first line's start.
                    t = l_pGraph.Count - 1;
                    if (l_pGraph[0].GetType() == typeof(TLineSeg) && l_pGraph[t].GetType() == typeof(TLineSeg))
                    {
                        ls1 = l_pGraph[t] as TLineSeg;
                        ls2 = l_pGraph[0] as TLineSeg;
                        if (Math.Abs(ls1.m_End2.x - ls2.m_End1.x) < 1e-3 &&
                         Math.Abs(ls1.m_End2.y - ls2.m_End1.y) < 1e-3)
                        {
                            fAngle = (float)Math.Abs(TGsGlobal.GetAngle(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y) -
                             TGsGlobal.GetAngle(ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y));
                            if (fAngle > 10 && Math.Abs(fAngle - 180.0f) > 10 && Math.Abs(fAngle - 360.0f) > 10)
                            {
                                float x0, y0, x1, y1, cx, cy, ang1, ang2;
                                if (GetArcParam(ls1.m_End1.x, ls1.m_End1.y, ls1.m_End2.x, ls1.m_End2.y, ls2.m_End1.x, ls2.m_End1.y, ls2.m_End2.x, ls2.m_End2.y, fGap,
                                 out x0, out y0, out x1, out y1, out cx, out cy, out ang1, out ang2))
                                {
                                    ls1.m_End2.x = x0;
                                    ls1.m_End2.y = y0;

                                    ls2.m_End1.x = x1;
                                    ls2.m_End1.y = y1;

                                    ls1.m_fEndCut = fGap;
                                    ls2.m_fStartCut = fGap;

                                    arcs = new TArcSeg();
                                    arcs.m_fCenterX = cx;
                                    arcs.m_fCenterY = cy;
                                    arcs.m_fRadius = fGap;
                                    arcs.m_fAngle1 = ang1;
                                    arcs.m_fAngle2 = ang2;
                                    arcs.m_bSteelLen = false;
                                    l_pGraph2.Add(arcs);

                                    bDrawCircle = false;
                                }
                            }
                        }
                    }
                }

                // The bounding box uses line endpoints and the centres of bar arcs only. Fillet
                // arcs are ignored. Its midpoint becomes the origin, so the sketch centres on (x,
                // y).
                float x_max = 0, y_max = 0, x_min = 0, y_min = 0;
                // bFlag1 stays true until the first line or bar arc seeds all four bounds, so the
                // 0 starting values do not pull the box toward the origin.
                bool bFlag1 = true;
                t = 0;
                while (t < l_pGraph2.Count)
                {
                    if (l_pGraph2[t].GetType() == typeof(TLineSeg))
                    {
                        ls = l_pGraph2[t] as TLineSeg;
                        if (bFlag1)
                        {
                            x_min = ls.m_End1.x;
                            y_min = ls.m_End1.y;
                            x_max = ls.m_End1.x;
                            y_max = ls.m_End1.y;
                            bFlag1 = false;
                        }
                        else
                        {
                            if (x_min > ls.m_End1.x)
                            {
                                x_min = ls.m_End1.x;
                            }
                            if (y_min > ls.m_End1.y)
                            {
                                y_min = ls.m_End1.y;
                            }
                            if (x_max < ls.m_End1.x)
                            {
                                x_max = ls.m_End1.x;
                            }
                            if (y_max < ls.m_End1.y)
                            {
                                y_max = ls.m_End1.y;
                            }
                        }
                        // End2 is checked for every line, including the line that seeded the
                        // bounds from its End1.
                        if (x_min > ls.m_End2.x)
                        {
                            x_min = ls.m_End2.x;
                        }
                        if (y_min > ls.m_End2.y)
                        {
                            y_min = ls.m_End2.y;
                        }
                        if (x_max < ls.m_End2.x)
                        {
                            x_max = ls.m_End2.x;
                        }
                        if (y_max < ls.m_End2.y)
                        {
                            y_max = ls.m_End2.y;
                        }
                    }
                    else if (l_pGraph2[t].GetType() == typeof(TArcSeg))
                    {
                        arcs = l_pGraph2[t] as TArcSeg;
                        if (arcs.m_bSteelLen)
                        {
                            if (bFlag1)
                            {
                                x_min = arcs.m_fCenterX;
                                y_min = arcs.m_fCenterY;
                                x_max = arcs.m_fCenterX;
                                y_max = arcs.m_fCenterY;
                                bFlag1 = false;
                            }
                            else
                            {
                                if (x_min > arcs.m_fCenterX)
                                {
                                    x_min = arcs.m_fCenterX;
                                }
                                if (y_min > arcs.m_fCenterY)
                                {
                                    y_min = arcs.m_fCenterY;
                                }
                                if (x_max < arcs.m_fCenterX)
                                {
                                    x_max = arcs.m_fCenterX;
                                }
                                if (y_max < arcs.m_fCenterY)
                                {
                                    y_max = arcs.m_fCenterY;
                                }
                            }
                        }
                    }
                    t++;
                }

                // cx0, cy0 is subtracted from every drawn point and x, y is added, so this box
                // midpoint lands exactly on the cell point.
                float cx0 = (x_max + x_min) * 0.5f;
                float cy0 = (y_max + y_min) * 0.5f;

                // For a straight bar only, the sketch moves a quarter cell up when either hooked
                // end is Right, and down otherwise, leaving room for the hook on the opposite
                // side.
                if (bDrawCircle)
                {
                    // && binds tighter than ||, so this reads as start hooked and Right, or end
                    // hooked and Right. An unhooked end's orientation is ignored.
                    if (pathReinH_start != ElementId.InvalidElementId && hook_orientation_start == RebarHookOrientation.Right ||
                     pathReinH_end != ElementId.InvalidElementId && hook_orientation_end == RebarHookOrientation.Right)
                    {
                        // For example, with fCellH 0.01 the sketch moves by 0.0025. Label
                        // placement still compares against fBaseY, the unshifted baseline.
                        y = y + 0.25f * fCellH;
                    }
                    else
                    {
                        y = y - 0.25f * fCellH;
                    }
                }

                // These three Z values are never reassigned, so all lines, tails and ticks are
                // drawn at Z 0.
                float fDrawZ = 0, fDrawZ1 = 0, fDrawZ2 = 0;
                t = 0;
                i = 0;
                while (t < l_pGraph2.Count)
                {
                    if (l_pGraph2[t].GetType() == typeof(TLineSeg))
                    {
                        ls = l_pGraph2[t] as TLineSeg;
                        // Each drawn coordinate is the sketch point minus the box centre plus the
                        // cell point, including the bDrawCircle shift in y.
                        float fDrawX = ls.m_End1.x - cx0 + x;
                        float fDrawY = ls.m_End1.y - cy0 + y;
                        float fDrawX0 = ls.m_End2.x - cx0 + x;
                        float fDrawY0 = ls.m_End2.y - cy0 + y;

                        // Every SetPen in this method is matched by a DelPen(false) once the shape
                        // it serves has been drawn.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.BLACK);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX, fDrawY, fDrawZ1,
                         fDrawX0, fDrawY0, fDrawZ2, 256);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

                        // The label angle comes from the final drawn coordinates. Centring and
                        // shifting do not rotate a line, so this equals its sketch direction.
                        fAngle = TGsGlobal.GetAngle(fDrawX, fDrawY, fDrawX0, fDrawY0);
                        if (ls.m_bShowLen)
                        {
                            // Lines within 10° of vertical get an upright label beside their
                            // midpoint. The label goes on the side facing away from the cell
                            // centre x.
                            if (Math.Abs(fAngle - 90.0f) < 10 || Math.Abs(fAngle - 270.0f) < 10)
                            {
                                // The upright label passes angle 0 to SetFont. Non-vertical lines
                                // pass fAngle instead, so their text follows the line.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont(
                                 "仿宋体", 0, 0.0025f, 0, TGsGlobal.WStates.BLACK, "GS_Rein");
                                if (0.5 * (fDrawX + fDrawX0) >= x)
                                {
                                    // mTomm turns the metre value in fS into millimetres, and its
                                    // ToString is the label text. i, not t, selects the fS entry.
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMLeft(0.5f * (fDrawX + fDrawX0), 0.5f * (fDrawY + fDrawY0),
                                    TGsGlobal.mTomm(fS[i]).ToString(), out fx, out fy, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnMRight(0.5f * (fDrawX + fDrawX0), 0.5f * (fDrawY + fDrawY0),
                                    TGsGlobal.mTomm(fS[i]).ToString(), out fx, out fy, 256);
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont(
                                 "仿宋体", 0, 0.0025f, fAngle, TGsGlobal.WStates.BLACK, "GS_Rein");

                                // With split labels, the line is divided in proportion to each
                                // text's digit count. fx2/fy2 end the start-label part, and
                                // fx1/fy1 begin the end-label part. For example, 2+3+2 digits put
                                // the main label over the middle 3/7.
                                if (ls.m_fStartLen > 0.001f || ls.m_fEndLen > 0.001f)
                                {
                                    float fL, fL0, fL1;
                                    fL0 = fL1 = 0;

                                    // The digit counts are recomputed with fCharSize1 alone, so
                                    // the split points follow each text's share of digits rather
                                    // than the line's drawn length.
                                    int fLenNum = (int)Math.Log10(TGsGlobal.mTomm(fS[i] - ls.m_fStartLen - ls.m_fEndLen)) + 1;
                                    if (fLenNum < 1)
                                    {
                                        fLenNum = 1;
                                    }
                                    else if (fLenNum > 4)
                                    {
                                        fLenNum = 4;
                                    }
                                    // fL starts as the main label's share. fL0 and fL1 stay 0 when
                                    // the matching side has no split label, so that side takes no
                                    // room.
                                    fL = fLenNum * fCharSize1;

                                    if (ls.m_fStartLen > 0.001f)
                                    {
                                        int fLenNum2 = (int)Math.Log10(TGsGlobal.mTomm(ls.m_fStartLen)) + 1;
                                        if (fLenNum2 < 1)
                                        {
                                            fLenNum2 = 1;
                                        }
                                        else if (fLenNum2 > 4)
                                        {
                                            fLenNum2 = 4;
                                        }
                                        fL0 = fLenNum2 * fCharSize1;
                                    }
                                    if (ls.m_fEndLen > 0.001f)
                                    {
                                        int fLenNum2 = (int)Math.Log10(TGsGlobal.mTomm(ls.m_fEndLen)) + 1;
                                        if (fLenNum2 < 1)
                                        {
                                            fLenNum2 = 1;
                                        }
                                        else if (fLenNum2 > 4)
                                        {
                                            fLenNum2 = 4;
                                        }
                                        fL1 = fLenNum2 * fCharSize1;
                                    }

                                    fL = fL + fL0 + fL1;

                                    // fx2 equals fDrawX plus fL0/fL of the run. For example, with
                                    // shares 2, 3, 2 on a line from 0 to 0.007, fx2 is 0.002 and
                                    // fx1 is 0.005.
                                    fx2 = (fL0 * fDrawX0 + (fL - fL0) * fDrawX) / fL;
                                    fy2 = (fL0 * fDrawY0 + (fL - fL0) * fDrawY) / fL;
                                    fx1 = (fL1 * fDrawX + (fL - fL1) * fDrawX0) / fL;
                                    fy1 = (fL1 * fDrawY + (fL - fL1) * fDrawY0) / fL;

                                    // Labels whose anchor lies below the original baseline are
                                    // placed under the line, and others are placed above it.
                                    if (0.5f * (fy2 + fy1) < fBaseY + 1e-4f)
                                    {
                                        // The main label is anchored at the midpoint between fx2
                                        // and fx1, the middle of its own share, and it shows fS
                                        // minus both split lengths.
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (fx2 + fx1), 0.5f * (fy2 + fy1),
                                         TGsGlobal.mTomm(fS[i] - ls.m_fStartLen - ls.m_fEndLen).ToString(), out fx, out fy, 256);
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnUMiddle(0.5f * (fx2 + fx1), 0.5f * (fy2 + fy1),
                                         TGsGlobal.mTomm(fS[i] - ls.m_fStartLen - ls.m_fEndLen).ToString(), out fx, out fy, 256);
                                    }

                                    if (ls.m_fStartLen > 0.001f)
                                    {
                                        if (0.5f * (fDrawY + fy2) < fBaseY + 1e-4f)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (fDrawX + fx2), 0.5f * (fDrawY + fy2),
                                             TGsGlobal.mTomm(ls.m_fStartLen).ToString(), out fx, out fy, 256);
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnUMiddle(0.5f * (fDrawX + fx2), 0.5f * (fDrawY + fy2),
                                             TGsGlobal.mTomm(ls.m_fStartLen).ToString(), out fx, out fy, 256);
                                        }

                                        // A tick marks each split point, drawn across the line
                                        // toward the inside of the sketch and lengthened by
                                        // fLenExt when a twin line exists.
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.BLACK);

                                        int fLenNum2 = (int)Math.Log10(TGsGlobal.mTomm(ls.m_fStartLen)) + 1;
                                        if (fLenNum2 < 1)
                                        {
                                            fLenNum2 = 1;
                                        }
                                        else if (fLenNum2 > 4)
                                        {
                                            fLenNum2 = 4;
                                        }
                                        // The tick sits one start-label width along x from the
                                        // line start, less m_fStartCut, so a filleted corner pulls
                                        // the tick back by fGap.
                                        fL = fLenNum2 * fCharSize1;
                                        fL -= ls.m_fStartCut;

                                        // Below the baseline, the tick runs from fDownInterval
                                        // under the line up to fLenExt plus fDownInterval above
                                        // it. Above the baseline, it mirrors downward.
                                        if (fDrawY < fBaseY + 1e-4f)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX + fL, fDrawY - fDownInterval, fDrawZ1, fDrawX + fL, fDrawY + fLenExt + fDownInterval, fDrawZ1, 256);
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX + fL, fDrawY + fDownInterval, fDrawZ1, fDrawX + fL, fDrawY - fLenExt - fDownInterval, fDrawZ1, 256);
                                        }
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                                    }
                                    if (ls.m_fEndLen > 0.001f)
                                    {
                                        if (0.5f * (fy1 + fDrawY0) < fBaseY + 1e-4f)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (fx1 + fDrawX0), 0.5f * (fy1 + fDrawY0),
                                             TGsGlobal.mTomm(ls.m_fEndLen).ToString(), out fx, out fy, 256);
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnUMiddle(0.5f * (fx1 + fDrawX0), 0.5f * (fy1 + fDrawY0),
                                             TGsGlobal.mTomm(ls.m_fEndLen).ToString(), out fx, out fy, 256);
                                        }

                                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.BLACK);

                                        int fLenNum2 = (int)Math.Log10(TGsGlobal.mTomm(ls.m_fEndLen)) + 1;
                                        if (fLenNum2 < 1)
                                        {
                                            fLenNum2 = 1;
                                        }
                                        else if (fLenNum2 > 4)
                                        {
                                            fLenNum2 = 4;
                                        }
                                        fL = fLenNum2 * fCharSize1;
                                        // The end tick is measured back from the line's end by the
                                        // end label's width less m_fEndCut, and it uses the same
                                        // up-or-down rule as the start tick.
                                        fL -= ls.m_fEndCut;

                                        if (fDrawY0 < fBaseY + 1e-4f)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX0 - fL, fDrawY0 - fDownInterval, fDrawZ2, fDrawX0 - fL, fDrawY0 + fLenExt + fDownInterval, fDrawZ2, 256);
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX0 - fL, fDrawY0 + fDownInterval, fDrawZ2, fDrawX0 - fL, fDrawY0 - fLenExt - fDownInterval, fDrawZ2, 256);
                                        }
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                                    }
                                }
                                else if (0.5f * (fDrawY + fDrawY0) < fBaseY + 1e-4f)
                                {
                                    // Without split labels, the value is centred on the line's
                                    // midpoint and placed below or above the line by the same
                                    // baseline test.
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(0.5f * (fDrawX + fDrawX0), 0.5f * (fDrawY + fDrawY0),
                                     TGsGlobal.mTomm(fS[i] - ls.m_fStartLen - ls.m_fEndLen).ToString(), out fx, out fy, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnUMiddle(0.5f * (fDrawX + fDrawX0), 0.5f * (fDrawY + fDrawY0),
                                     TGsGlobal.mTomm(fS[i] - ls.m_fStartLen - ls.m_fEndLen).ToString(), out fx, out fy, 256);
                                }

                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                            }
                        }
                        // i indexes fS and advances only for lines and bar arcs, so inserted
                        // fillets do not shift the labels.
                        i++;
                    }
                    else if (l_pGraph2[t].GetType() == typeof(TArcSeg))
                    {
                        arcs = l_pGraph2[t] as TArcSeg;
                        float fDrawX = arcs.m_fCenterX - cx0 + x;
                        float fDrawY = arcs.m_fCenterY - cy0 + y;

                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.BLACK);
                        float fa1, fa2;
                        // YHArc is given the start angle fa2 and the counter-clockwise sweep fa1.
                        // When Angle2 is below Angle1 the sweep crosses 0, so 300 to 60 gives a
                        // sweep of 120 starting at 300.
                        if (arcs.m_fAngle2 >= arcs.m_fAngle1)
                        {
                            fa1 = arcs.m_fAngle2 - arcs.m_fAngle1;
                            fa2 = arcs.m_fAngle1;
                        }
                        else
                        {
                            fa1 = 360.0f - arcs.m_fAngle1 + arcs.m_fAngle2;
                            fa2 = arcs.m_fAngle1;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fa2, fa1, arcs.m_fRadius,
                        fDrawX, fDrawY);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

                        if (arcs.m_bSteelLen)
                        {
                            i++;
                        }
                    }
                    t++;
                }

                // gy is the length of the hook tails and of the straight stubs drawn on closed
                // outlines.
                float gy = 0.001f;
                bool bArc = false;
                // A closed outline, where the first line starts where the last ends, draws hooks
                // as a short straight tail of length gy instead of a bent hook.
                if (l_pGraph2[0].GetType() == typeof(TLineSeg) && l_pGraph2[l_pGraph2.Count - 1].GetType() == typeof(TLineSeg))
                {
                    // When a closing fillet was appended, the last entry of l_pGraph2 is that arc,
                    // so this closure test fails and bArc stays false.
                    ls1 = l_pGraph2[0] as TLineSeg;
                    ls2 = l_pGraph2[l_pGraph2.Count - 1] as TLineSeg;

                    if (Math.Abs(ls1.m_End1.x - ls2.m_End2.x) < 1e-3 &&
                     Math.Abs(ls1.m_End1.y - ls2.m_End2.y) < 1e-3)
                    {
                        bArc = true;
                    }
                }
                if (pathReinH_start != ElementId.InvalidElementId && l_pGraph2[0].GetType() == typeof(TLineSeg))
                {
                    if (bArc)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.BLACK);

                        ls = l_pGraph2[0] as TLineSeg;
                        float fDrawX = ls.m_End1.x - cx0 + x;
                        float fDrawY = ls.m_End1.y - cy0 + y;
                        float fDrawX0 = ls.m_End2.x - cx0 + x;
                        float fDrawY0 = ls.m_End2.y - cy0 + y;

                        fAngle = TGsGlobal.GetAngle(fDrawX, fDrawY, fDrawX0, fDrawY0);
                        // The stub runs backward from the line's start, continuing the line gy
                        // beyond its first point.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX, fDrawY, fDrawZ,
                         fDrawX - gy * (float)Math.Cos(fAngle * Math.PI / 180), fDrawY - gy * (float)Math.Sin(fAngle * Math.PI / 180), fDrawZ, 256);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                    }
                    else
                    {
                        // The hook element is drawn only when it really is a RebarHookType. The
                        // label shows the straight-length multiplier followed by "d".
                        Autodesk.Revit.DB.Element pRebarHook = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pathReinH_start);
                        // An element of any other runtime type is skipped, so this end gets no
                        // hook and no multiplier label.
                        if (pRebarHook.GetType() == typeof(RebarHookType))
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.BLACK);
                            RebarHookType pReinH = pRebarHook as RebarHookType;
                            // HookAngle is in radians, as Revit stores angles, and it becomes the
                            // bend sweep in degrees.
                            fAngle1 = (float)(pReinH.HookAngle / Math.PI * 180);

                            ls = l_pGraph2[0] as TLineSeg;
                            float fDrawX = ls.m_End1.x - cx0 + x;
                            float fDrawY = ls.m_End1.y - cy0 + y;
                            float fDrawX0 = ls.m_End2.x - cx0 + x;
                            float fDrawY0 = ls.m_End2.y - cy0 + y;

                            fAngle = TGsGlobal.GetAngle(fDrawX, fDrawY, fDrawX0, fDrawY0);

                            if (hook_orientation_start == RebarHookOrientation.Right)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, fAngle, TGsGlobal.WStates.BLACK, "GS_Rein");
                                // The label is anchored 0.0005 before the line start, along the
                                // line direction. The int cast truncates the multiplier, so 2.5
                                // shows as 2d.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnURight(fDrawX - 0.0005f * (float)Math.Cos(fAngle * Math.PI / 180), fDrawY - 0.0005f * (float)Math.Sin(fAngle * Math.PI / 180), ((int)pReinH.StraightLineMultiplier).ToString() + "d",
                                 out fx, out fy, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                // The hook bend centre sits fGap off the line's start,
                                // perpendicular to its direction. The bend sweeps the hook angle,
                                // and a tail of length gy runs from the bend's far end at right
                                // angles to its radius.
                                fx = fDrawX + fGap * (float)Math.Sin(fAngle * Math.PI / 180);
                                fy = fDrawY - fGap * (float)Math.Cos(fAngle * Math.PI / 180);
                                // After adding 90, fAngle points from the bend centre back to the
                                // line start, so the bend begins there and sweeps fAngle1
                                // counter-clockwise.
                                if ((fAngle = fAngle + 90) >= 360)
                                {
                                    fAngle = fAngle - 360;
                                }

                                TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, fAngle1, fGap,
                                 fx, fy);

                                // fx1, fy1 is the bend's far end. For a 90° hook on a line at 0°,
                                // the bend runs from 90° to 180° about a centre fGap below the
                                // start, and the tail then points straight down.
                                fx1 = fx + fGap * (float)Math.Cos((fAngle + fAngle1) * Math.PI / 180);
                                fy1 = fy + fGap * (float)Math.Sin((fAngle + fAngle1) * Math.PI / 180);

                                fx2 = fx1 + gy * (float)Math.Cos((fAngle + fAngle1 + 90) * Math.PI / 180);
                                fy2 = fy1 + gy * (float)Math.Sin((fAngle + fAngle1 + 90) * Math.PI / 180);

                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx1, fy1, fDrawZ, fx2, fy2, fDrawZ, 256);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, fAngle, TGsGlobal.WStates.BLACK, "GS_Rein");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDRight(fDrawX - 0.0005f * (float)Math.Cos(fAngle * Math.PI / 180), fDrawY - 0.0005f * (float)Math.Sin(fAngle * Math.PI / 180), ((int)pReinH.StraightLineMultiplier).ToString() + "d",
                                 out fx, out fy, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                                // A Left hook mirrors the construction. The centre lies on the
                                // other side, and the start angle is moved back by the hook angle,
                                // so the sweep ends at the line start and the tail leaves from the
                                // sweep's start.
                                fx = fDrawX - fGap * (float)Math.Sin(fAngle * Math.PI / 180);
                                fy = fDrawY + fGap * (float)Math.Cos(fAngle * Math.PI / 180);
                                if ((fAngle = fAngle - 90) < 0)
                                {
                                    fAngle = fAngle + 360;
                                }
                                if ((fAngle = fAngle - fAngle1) < 0)
                                {
                                    fAngle = fAngle + 360;
                                }

                                TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, fAngle1, fGap,
                                 fx, fy);

                                fx1 = fx + fGap * (float)Math.Cos(fAngle * Math.PI / 180);
                                fy1 = fy + fGap * (float)Math.Sin(fAngle * Math.PI / 180);

                                fx2 = fx1 + gy * (float)Math.Cos((fAngle - 90) * Math.PI / 180);
                                fy2 = fy1 + gy * (float)Math.Sin((fAngle - 90) * Math.PI / 180);

                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx1, fy1, fDrawZ, fx2, fy2, fDrawZ, 256);
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        }
                    }
                }
                // The end hook repeats the start-hook logic at the last line's End2, with the
                // sweep placements of Right and Left swapped so that each bend turns off the far
                // end.
                if (pathReinH_end != ElementId.InvalidElementId && l_pGraph2[l_pGraph2.Count - 1].GetType() == typeof(TLineSeg))
                {
                    if (bArc)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.BLACK);

                        ls = l_pGraph2[l_pGraph2.Count - 1] as TLineSeg;
                        float fDrawX = ls.m_End1.x - cx0 + x;
                        float fDrawY = ls.m_End1.y - cy0 + y;
                        float fDrawX0 = ls.m_End2.x - cx0 + x;
                        float fDrawY0 = ls.m_End2.y - cy0 + y;

                        fAngle = TGsGlobal.GetAngle(fDrawX, fDrawY, fDrawX0, fDrawY0);
                        // The stub continues the last line forward, gy beyond its end.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fDrawX0, fDrawY0, fDrawZ,
                         (float)(fDrawX0 + gy * Math.Cos(fAngle * Math.PI / 180)), (float)(fDrawY0 + gy * Math.Sin(fAngle * Math.PI / 180)), fDrawZ, 256);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                    }
                    else
                    {
                        Autodesk.Revit.DB.Element pRebarHook = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.GetElement(pathReinH_end);
                        if (pRebarHook.GetType() == typeof(RebarHookType))
                        {
                            RebarHookType pReinH = pRebarHook as RebarHookType;
                            fAngle1 = (float)(pReinH.HookAngle / Math.PI * 180);

                            ls = l_pGraph2[l_pGraph2.Count - 1] as TLineSeg;
                            float fDrawX = ls.m_End1.x - cx0 + x;
                            float fDrawY = ls.m_End1.y - cy0 + y;
                            float fDrawX0 = ls.m_End2.x - cx0 + x;
                            float fDrawY0 = ls.m_End2.y - cy0 + y;

                            fAngle = TGsGlobal.GetAngle(fDrawX, fDrawY, fDrawX0, fDrawY0);

                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.BLACK);
                            if (hook_orientation_end == RebarHookOrientation.Right)
                            {
                                // The end hook's multiplier label is written only when the bar
                                // ends to the right of the cell centre.
                                if (fDrawX0 > x)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, fAngle, TGsGlobal.WStates.BLACK, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnULeft(fDrawX0 + 0.0005f * (float)Math.Cos(fAngle * Math.PI / 180), fDrawY0 + 0.0005f * (float)Math.Sin(fAngle * Math.PI / 180), ((int)pReinH.StraightLineMultiplier).ToString() + "d",
                                     out fx, out fy, 256);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                }

                                // The centre is on the same side as the start's Right case, but
                                // the sweep is placed to finish at the line's end point, because
                                // the bend turns off the far end.
                                fx = fDrawX0 + fGap * (float)Math.Sin(fAngle * Math.PI / 180);
                                fy = fDrawY0 - fGap * (float)Math.Cos(fAngle * Math.PI / 180);
                                if ((fAngle = fAngle + 90) >= 360)
                                {
                                    fAngle = fAngle - 360;
                                }
                                if ((fAngle = fAngle - fAngle1) < 0)
                                {
                                    fAngle = fAngle + 360;
                                }

                                TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, fAngle1, fGap,
                                 fx, fy);

                                fx1 = fx + fGap * (float)Math.Cos(fAngle * Math.PI / 180);
                                fy1 = fy + fGap * (float)Math.Sin(fAngle * Math.PI / 180);

                                fx2 = fx1 + gy * (float)Math.Cos((fAngle - 90) * Math.PI / 180);
                                fy2 = fy1 + gy * (float)Math.Sin((fAngle - 90) * Math.PI / 180);

                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx1, fy1, fDrawZ, fx2, fy2, fDrawZ, 256);
                            }
                            else
                            {
                                if (fDrawX0 > x)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 0.0025f, fAngle, TGsGlobal.WStates.BLACK, "GS_Rein");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDLeft(fDrawX0 + 0.0005f * (float)Math.Cos(fAngle * Math.PI / 180), fDrawY0 + 0.0005f * (float)Math.Sin(fAngle * Math.PI / 180), ((int)pReinH.StraightLineMultiplier).ToString() + "d",
                                     out fx, out fy, 256);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                }
                                fx = fDrawX0 - fGap * (float)Math.Sin(fAngle * Math.PI / 180);
                                fy = fDrawY0 + fGap * (float)Math.Cos(fAngle * Math.PI / 180);
                                // For a Left end hook, the sweep starts at the line end, in
                                // direction fAngle, and the tail leaves from its far end at fAngle
                                // plus fAngle1 plus 90.
                                if ((fAngle = fAngle - 90) < 0)
                                {
                                    fAngle = fAngle + 360;
                                }

                                TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, fAngle1, fGap,
                                 fx, fy);

                                fx1 = fx + fGap * (float)Math.Cos((fAngle + fAngle1) * Math.PI / 180);
                                fy1 = fy + fGap * (float)Math.Sin((fAngle + fAngle1) * Math.PI / 180);

                                fx2 = fx1 + gy * (float)Math.Cos((fAngle + fAngle1 + 90) * Math.PI / 180);
                                fy2 = fy1 + gy * (float)Math.Sin((fAngle + fAngle1 + 90) * Math.PI / 180);

                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx1, fy1, fDrawZ, fx2, fy2, fDrawZ, 256);
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        }
                    }
                }
            }
        }
    }
}
