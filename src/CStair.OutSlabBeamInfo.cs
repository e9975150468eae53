/*
 * Turns a stair description, held as a list of spans on a CStair, into structural input for a
 * stair room: slab outlines with thickness, loads and material values, plus pairs of beam and
 * column end points. OutSlabBeamInfo switches on the stair type and walks the room's corner list
 * from a start corner in the chosen winding. Each flight is laid along a wall, and landings fill
 * the room corners between flights. Every outline is built as edge lines in shared scratch lists
 * and passed to GetAPlantCorner for level landings or GetAStairSpanCorner for sloped flights; the
 * newest slab then gets its axis, thickness, loads and materials. GetBeamAndColEnd adds beams and
 * columns at each flight's start and end edges. Split layouts cut the room in two and run a helper
 * on each half with cloned spans; the shared flight's slabs are merged through Merge2Slab, and the
 * remaining slabs, beams and chosen columns are copied into the caller's lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;


namespace PrivoNia
{
    public partial class CStair : ICloneable
    {
        /// <summary>
        /// Builds slab outlines, beam ends and column ends for the stair kind in m_chType, inside
        /// the room outline _pStairRoomCorner, starting from corner iStartNo. All six output lists
        /// are cleared first and then only appended to. Landings take thickness and loads from
        /// fPlainSlabThick, fPlainDeadLoad and fPlainLiveLoad. Flights take thickness and loads
        /// from their own span. Both take concrete class, steel, cover, density and thermal
        /// expansion from a span. Every path returns true, including an unknown m_chType.
        /// </summary>
        public bool OutSlabBeamInfo(List<CFloat3DPoint> _pStairRoomCorner, bool bClockWise, int iStartNo, float fPlainSlabThick, float fPlainDeadLoad,float fPlainLiveLoad,
            float fLayerHeigh, ref List<CSlabInfoAboutStair> pSlabInfo, ref List<CFloat3DPoint> pBeamEnd1, ref List<CFloat3DPoint> pBeamEnd2,
            ref List<CFloat3DPoint> pColEnd1, ref List<CFloat3DPoint> pColEnd2, ref List<float> pfColAngle)
        {
            // Clearing here lets the caller pass reused lists; nothing from an earlier call
            // survives.
            pSlabInfo.Clear();
            // The beam lists are filled in step, so index i of pBeamEnd1 and index i of pBeamEnd2
            // are the two ends of one beam. Likewise index i of pColEnd1, pColEnd2 and pfColAngle
            // describe one column. The split cases below copy these lists index by index on that
            // basis, so they must stay the same length.
            pBeamEnd1.Clear();
            pBeamEnd2.Clear();
            pColEnd1.Clear();
            pColEnd2.Clear();
            pfColAngle.Clear();
            // Scratch edge lines shared by every slab built below. Index i holds two points,
            // pTmpCorner1[i] and pTmpCorner2[i], on one edge line of the slab being built, and
            // pfTmpH[i] is the height paired with that index for flights. Because the lists are
            // reused, a value written for one slab is often read by the next one, so the order of
            // the blocks matters.
            List<CFloat2DPoint> pTmpCorner1 = new List<CFloat2DPoint>();
            List<CFloat2DPoint> pTmpCorner2 = new List<CFloat2DPoint>();
            List<float> pfTmpH = new List<float>();

            // All 100 slots are filled up front so any index can be assigned directly without Add;
            // the code here writes only indexes 0 to 5.
            for (int i = 0; i < 100; i++)
            {
                // A new point object is created for every slot, so each index owns its own
                // instance. If one shared instance were added a hundred times, writing index 0
                // would also change every other index, and all edge lines would collapse onto the
                // last one written.
                pTmpCorner1.Add(new CFloat2DPoint());
                pTmpCorner2.Add(new CFloat2DPoint());
                // Heights start at 0. Only flights read pfTmpH, and each flight writes indexes 0
                // to 3 before its builder call, so these zeros are never used as real heights.
                pfTmpH.Add(0.0f);
            }
            // cornerNo1 is the corner where the current wall starts and cornerNo2 its neighbour
            // along that wall. cornerNo3 is cornerNo1's other neighbour, cornerNo4 the next corner
            // beyond cornerNo2, and cornerNo5 the next corner beyond cornerNo3.
            int cornerNo1 = 0, cornerNo2 = 0, cornerNo3 = 0, cornerNo4 = 0, cornerNo5 = 0;
            // The direction variables are set from CyriLin.GetAngle before any outline reads them.
            // GetBeamAndColEnd is handed fAngle itself, so it sees the run direction in degrees,
            // while the outline code works only with the cosine and sine.
            float fAngle = 0.0f, fCosAngle = 0.0f, fSinAngle = 0.0f;
            // These scalars are reused with different meanings in different cases. In case 0,
            // fRangeWidth2 is the flight's end offset from cornerNo1; in cases 2 to 4 it carries
            // the previous span's m_fEndPos; in case 1 it is span 0's end offset. fRangeHeight1 is
            // only ever a landing height, and fRangeHeight3 only an offset along the wall in case
            // 1. Check a case's own assignments before reading one of these somewhere new.
            float fStartH = 0.0f, fStairSlabThick = 0.0f, fRangeWidth1 = 0.0f, fRangeWidth2 = 0.0f, fRangeWidth3 = 0.0f, fRangeHeight1 = 0.0f, fRangeHeight3 = 0.0f;
            // fLastCosAngle and fLastSinAngle carry the previous flight's direction from one pass
            // to the next in cases 2 to 7. fPortalWidth carries a width: flight 2's width in case
            // 1, the previous span's width in cases 2 to 7. In cases 5 to 7, fPortalHeight carries
            // the previous span's m_fEndPos.
            float fLastCosAngle = 0.0f, fLastSinAngle = 0.0f, fPortalHeight = 0.0f, fPortalWidth = 0.0f;
            // Width of the flight being laid, measured across the run from the wall. Every start
            // and end edge of that flight is this long, and the inner side lies this far from the
            // wall.
            float fStairSlabWidth = 0.0f;
            // pointCount tells the builder how many leading indexes of the scratch lists make up
            // the outline. It is 4 for plain landings and flights, and 6 for the landings that
            // wrap round two walls.
            int pointCount = 4;
            // Corner indexes of the most recent span, saved at the end of each pass in cases 2 to
            // 7. By the time the closing landing is laid after the loop, cornerNo1 has already
            // stepped past the last span, so these are the only record of that span's corners.
            int iLastCornerNo1 = 0, iLastCornerNo2 = 0, iLastCornerNo4 = 0;
            // Zeroed here and again at the start of cases 2 to 7. The loops in those cases always
            // run at least once, so the closing landing never reads these zeros.
            float fTmpY = 0.0f, fColx = 0.0f, fColy = 0.0f;
            // Base height passed to every beam and column call: span 0's start height, or 0 when
            // there are no spans, so an empty span list does not throw here.
            float fFirstSpanStartH = m_cStairSpans.Count > 0 ? m_cStairSpans[0].m_fStartH : 0.0f;
            // Span count rules per case. Cases 0 and 2 to 7 loop over the spans, so an empty list
            // adds nothing. Case 1 reads m_cStairSpans[0] and [1] without a check, so it needs at
            // least two spans. Cases 8 to 11 read indexes 0, 1 and 2, so they need at least three.
            switch (m_chType)
            {
                // Case 0: each span is one flight with a flat landing below and above it.
                // cornerNo1 is set once and never moved inside the loop, so every span is laid
                // along the same wall, from iStartNo to its neighbour.
                case 0:                                        //平行直跑楼梯1跑
                    // iStartNo must already lie in the range 0 to Count − 1. The wrap code below
                    // handles only a step one past either end, so any other start value reaches
                    // the indexer unchanged and throws.
                    cornerNo1 = iStartNo;
                    // If every builder succeeds, each pass appends three slabs in a fixed order
                    // (lower landing, flight, upper landing) and makes two GetBeamAndColEnd calls.
                    // n spans therefore give 3n slabs. Because cornerNo1 never moves, a second
                    // span's lower landing lies on the same wall as the first span's upper
                    // landing, at its own start height.
                    for(int iOutloop=0;iOutloop< m_cStairSpans.Count;iOutloop++)
                    {
                        // Neighbour indexes wrap round the outline: -1 becomes Count − 1 and Count
                        // becomes 0. Example with 4 corners and iStartNo 0. Clockwise gives
                        // cornerNo2 3, cornerNo3 1, cornerNo4 2. Counterclockwise gives cornerNo2
                        // 1, cornerNo3 3, cornerNo4 2. With fewer than four corners some of these
                        // indexes coincide.
                        if (bClockWise == true)
                        {
                            // In the clockwise branch the walk moves to the next lower index; the
                            // else branch moves to the next higher one. Every case below uses this
                            // same convention, so bClockWise fixes both the direction along the
                            // outline and the side of the wall the flights are laid on.
                            cornerNo2 = cornerNo1 - 1;
                            if (cornerNo2 < 0)
                            {
                                cornerNo2 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo3 = cornerNo1 + 1;
                            if (cornerNo3 == _pStairRoomCorner.Count)
                            {
                                cornerNo3 = 0;
                            }
                            // cornerNo4 is two steps from cornerNo1 in the walking direction. It
                            // is used only as the far end of the wall that the upper landing meets
                            // at cornerNo2.
                            cornerNo4 = cornerNo2 - 1;
                            if (cornerNo4 < 0)
                            {
                                cornerNo4 = _pStairRoomCorner.Count - 1;
                            }
                        }
                        else
                        {
                            cornerNo2 = cornerNo1 + 1;
                            if (cornerNo2 == _pStairRoomCorner.Count)
                            {
                                cornerNo2 = 0;
                            }
                            cornerNo3 = cornerNo1 - 1;
                            if (cornerNo3 < 0)
                            {
                                cornerNo3 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo4 = cornerNo2 + 1;
                            if (cornerNo4 == _pStairRoomCorner.Count)
                            {
                                cornerNo4 = 0;
                            }
                        }
                        // Direction of the wall from cornerNo1 to cornerNo2, treated as degrees.
                        // Its cosine and sine form the unit run vector and are also stored as each
                        // slab's m_cAxis1Vect. Example: 90 gives (0, 1).
                        fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y);
                        // Math.Cos and Math.Sin take radians, hence the π/180 factor. The results
                        // are narrowed to float, so a 90° wall gives a cosine near 0 rather than
                        // exactly 0; the outline points are off by that tiny amount.
                        fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                        fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                        // Offsets along the wall are measured from cornerNo1. The flight starts at
                        // m_fStartPos and ends at wall length minus m_fEndPos. Example: wall 6000,
                        // StartPos 1200, EndPos 1500 put the flight between 1200 and 4500.
                        fRangeHeight1 = m_cStairSpans[iOutloop].m_fStartH;
                        // Start offset of the flight along the wall. With StartPos 0 the start
                        // edge passes through cornerNo1 itself, so the lower landing has no depth
                        // along the wall, and it is still passed to GetAPlantCorner.
                        fRangeWidth1 = m_cStairSpans[iOutloop].m_fStartPos;
                        // The wall length comes from CyriLin.GetLength between the two corners.
                        // fRangeWidth2 is not clamped: an end offset longer than the wall gives a
                        // negative distance and an end edge behind cornerNo1.
                        fRangeWidth2 = CyriLin.GetLength(_pStairRoomCorner[cornerNo1], _pStairRoomCorner[cornerNo2]) - m_cStairSpans[iOutloop].m_fEndPos;
                        fStairSlabWidth = m_cStairSpans[iOutloop].m_fStairSlabWidth;
                        // Start point on the wall line: cornerNo1 moved fRangeWidth1 along the
                        // unit run vector. Example: cornerNo1 (0, 0), fAngle 0 and StartPos 1200
                        // give (1200, 0), and the clockwise inner start point is then (1200,
                        // −width).
                        pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                        pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                        // The slab width is laid off perpendicular to the wall: rotated -90° when
                        // bClockWise, +90° otherwise. Example: fAngle 0 and width 1200 give an
                        // offset of (0, -1200) for clockwise and (0, 1200) for counterclockwise.
                        if (bClockWise)
                        {
                            // (sin, −cos) is the run vector turned −90°, which points to the right
                            // of someone facing along the run. The counterclockwise branch uses
                            // (−sin, cos), which points to the left, so flights always lie on the
                            // room side of the wall for the given winding.
                            pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                        }
                        else
                        {
                            pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                        }


                        // Lower landing, four edge lines. Index 0 is the flight's start edge
                        // across its width, index 1 the wall cornerNo2–cornerNo1, index 2 the wall
                        // cornerNo1–cornerNo3, and index 3 the inner side of the flight carried
                        // back past its start.
                        pTmpCorner1[1].x = _pStairRoomCorner[cornerNo2].x;
                        // Index 1 runs from cornerNo2 to cornerNo1, the reverse of the flight's
                        // own index 1 set further down. Only this landing uses that order.
                        pTmpCorner1[1].y = _pStairRoomCorner[cornerNo2].y;
                        pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                        pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;
                        // Index 2 is the neighbouring wall leaving cornerNo1 the other way.
                        // Together with index 1 it closes the landing at the room corner at
                        // cornerNo1.
                        pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                        pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                        pTmpCorner2[2].x = _pStairRoomCorner[cornerNo3].x;
                        pTmpCorner2[2].y = _pStairRoomCorner[cornerNo3].y;
                        // Index 3 needs only a direction. Its second point sits one unit behind
                        // the first along the wall, so the line runs parallel to the wall through
                        // the flight's inner start point.
                        pTmpCorner1[3].x = pTmpCorner2[0].x;
                        pTmpCorner1[3].y = pTmpCorner2[0].y;
                        if (bClockWise)
                        {
                            // Subtracting the run vector puts the second point one unit back
                            // toward cornerNo1 from the inner start point. Both branches do the
                            // same because the sideways offset is already contained in the first
                            // point.
                            pTmpCorner2[3].x = pTmpCorner1[3].x - fCosAngle;
                            pTmpCorner2[3].y = pTmpCorner1[3].y - fSinAngle;
                        }
                        else
                        {
                            pTmpCorner2[3].x = pTmpCorner1[3].x - fCosAngle;
                            pTmpCorner2[3].y = pTmpCorner1[3].y - fSinAngle;
                        }

                        // pointCount 4 tells the builder to read indexes 0 to 3 of both scratch
                        // lists; whatever is still held at higher indexes is ignored.
                        pointCount = 4;
                        // A true return is taken to mean exactly one slab was appended, so the
                        // last entry is treated as the new landing. On false, nothing is set and
                        // the slab is simply missing from the output. This landing lies flat at
                        // the span's start height.
                        if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fRangeHeight1, ref pSlabInfo))
                        {
                            // Only this call site checks for an empty list; the other call sites
                            // rely on the true return alone.
                            int iLast = pSlabInfo.Count - 1;
                            if (iLast >= 0)
                            {
                                // m_cAxis1Vect is the unit run vector of the wall. The landing
                                // gets the same axis as the flight laid from it, so landing and
                                // flight slabs of one pass line up along the run.
                                pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                // Landings take the plain-slab thickness and loads passed in by
                                // the caller, not the span's stair values; only flights read
                                // m_fStairSlabThick, m_fStairDeadLoad and m_fStairLiveLoad.
                                pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                // Material values still come from the span that owns the landing.
                                // A landing below span i therefore matches flight i in concrete
                                // class, steel, cover, density and thermal expansion.
                                pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                            }
                        }


                        // fStairSlabThick holds the top elevation of the flight here: start height
                        // plus rise, not a thickness. Example: start 0 and rise 1650 give 1650.
                        fStartH = m_cStairSpans[iOutloop].m_fStartH;
                        fStairSlabThick = m_cStairSpans[iOutloop].m_fStartH + m_cStairSpans[iOutloop].m_fHeight;
                        //板，第一跑
                        pfTmpH[0] = fStartH;

                        // Flight outline. Index 0 still holds the start edge written for the lower
                        // landing, so the flight and that landing share one edge; do not overwrite
                        // index 0 between the two. Index 1 is the wall, index 2 the end edge and
                        // index 3 the inner side. pfTmpH uses the same index order; with start 0
                        // and rise 1650 it is {0, 1650, 1650, 0}.
                        pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                        // The flight's index 1 runs from cornerNo1 to cornerNo2, along the wall in
                        // the direction of the run, which is the reverse of the lower landing's
                        // index 1.
                        pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                        pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                        pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;
                        pfTmpH[1] = fStairSlabThick;
                        // The flight's end edge lies fRangeWidth2 from cornerNo1, laid across the
                        // same width as the start edge.
                        pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth2 * fCosAngle;
                        // End point on the wall, fRangeWidth2 along the run from cornerNo1.
                        // Example: cornerNo1 (0, 0), fAngle 0 and fRangeWidth2 4500 give (4500,
                        // 0).
                        pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth2 * fSinAngle;
                        if (bClockWise)
                        {
                            pTmpCorner2[2].x = pTmpCorner1[2].x + fStairSlabWidth * fSinAngle;
                            pTmpCorner2[2].y = pTmpCorner1[2].y - fStairSlabWidth * fCosAngle;
                        }
                        else
                        {
                            pTmpCorner2[2].x = pTmpCorner1[2].x - fStairSlabWidth * fSinAngle;
                            pTmpCorner2[2].y = pTmpCorner1[2].y + fStairSlabWidth * fCosAngle;
                        }
                        // The end edge gets the top elevation, the counterpart of the start edge's
                        // start height; the builder receives a height for each edge line in the
                        // same index order.
                        pfTmpH[2] = fStairSlabThick;
                        // The inner side joins the inner start point to the inner end point; both
                        // are one width off the wall, so this edge is parallel to the wall.
                        pTmpCorner1[3].x = pTmpCorner2[0].x;
                        pTmpCorner1[3].y = pTmpCorner2[0].y;
                        pTmpCorner2[3].x = pTmpCorner2[2].x;
                        pTmpCorner2[3].y = pTmpCorner2[2].y;
                        // The inner side gets the start height, the same as index 0. Only indexes
                        // 1 and 2 carry the top elevation.
                        pfTmpH[3] = fStartH;
                        pointCount = 4;
                        // Unlike the landings, the flight takes thickness and loads from its span.
                        if (GetAStairSpanCorner(pointCount, pTmpCorner1, pTmpCorner2, pfTmpH, ref pSlabInfo))
                        {
                            int iLast = pSlabInfo.Count - 1;
                            // Axis and values are written only when the builder reports success. A
                            // failed flight leaves no new entry, and pSlabInfo.Count − 1 would
                            // otherwise point at the landing added just before.
                            pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                            pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                            // m_fThick takes the span's own m_fStairSlabThick field, a real
                            // thickness, unlike the local fStairSlabThick, which at this point
                            // holds an elevation.
                            pSlabInfo[iLast].m_fThick = m_cStairSpans[iOutloop].m_fStairSlabThick;
                            pSlabInfo[iLast].m_fStairDeadLoad = m_cStairSpans[iOutloop].m_fStairDeadLoad;
                            pSlabInfo[iLast].m_fStairLiveLoad = m_cStairSpans[iOutloop].m_fStairLiveLoad;
                            pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                            pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                            pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                            pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                            pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                            pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                        }

                        //梁和柱
                        GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1,pTmpCorner1[0],pTmpCorner2[0], fStartH, fFirstSpanStartH,fLayerHeigh, fAngle,ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1,ref pColEnd2, ref pfColAngle);
                        // This call and the one before it make the beams and columns at the
                        // flight's start edge (at the start height) and at its end edge (at the
                        // top height). Both read edges still held at indexes 0 and 2, so they must
                        // stay before index 0 is rewritten for the upper landing.
                        GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[2], pTmpCorner2[2], fStairSlabThick, fFirstSpanStartH, fLayerHeigh, fAngle,ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);

                        //板，第二跑
                        fStairSlabThick = m_cStairSpans[iOutloop].m_fStartH + m_cStairSpans[iOutloop].m_fHeight;
                        // Upper landing. Its first edge, m_fEndPos back from cornerNo2, is the
                        // same line as the flight's end edge above. With a wall of 6000 and an end
                        // offset of 1500, both lie 4500 from cornerNo1.
                        fRangeWidth3 = m_cStairSpans[iOutloop].m_fEndPos;
                        // The edge point on the wall is cornerNo2 moved back by m_fEndPos against
                        // the run vector. Example: cornerNo2 (6000, 0), fAngle 0 and EndPos 1500
                        // give (4500, 0), the same point the flight's end edge reached from
                        // cornerNo1.
                        pTmpCorner1[0].x = _pStairRoomCorner[cornerNo2].x - fRangeWidth3 * fCosAngle;
                        pTmpCorner1[0].y = _pStairRoomCorner[cornerNo2].y - fRangeWidth3 * fSinAngle;
                        if (bClockWise)
                        {
                            // Inner end point of that edge, one slab width off the wall on the
                            // same side as the flight.
                            pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                        }
                        else
                        {
                            pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                        }
                        // Edge lines of the upper landing. Index 0 is the flight's end edge, index
                        // 1 the wall, and index 2 the wall cornerNo2–cornerNo4. Index 3 is the
                        // inner side carried on past the end, one unit ahead along the wall.
                        pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                        // Index 1 is the same wall as the flight's index 1, in the same direction,
                        // from cornerNo1 to cornerNo2.
                        pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                        pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                        pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;

                        // Index 2 leaves cornerNo2 toward cornerNo4, so the upper landing fills
                        // the room corner at cornerNo2 the way the lower landing filled the corner
                        // at cornerNo1.
                        pTmpCorner1[2].x = _pStairRoomCorner[cornerNo2].x;
                        pTmpCorner1[2].y = _pStairRoomCorner[cornerNo2].y;
                        pTmpCorner2[2].x = _pStairRoomCorner[cornerNo4].x;
                        pTmpCorner2[2].y = _pStairRoomCorner[cornerNo4].y;
                        pTmpCorner1[3].x = pTmpCorner2[0].x;
                        pTmpCorner1[3].y = pTmpCorner2[0].y;
                        if (bClockWise)
                        {
                            pTmpCorner2[3].x = pTmpCorner1[3].x + fCosAngle;
                            pTmpCorner2[3].y = pTmpCorner1[3].y + fSinAngle;
                        }
                        else
                        {
                            pTmpCorner2[3].x = pTmpCorner1[3].x + fCosAngle;
                            pTmpCorner2[3].y = pTmpCorner1[3].y + fSinAngle;
                        }


                        pointCount = 4;
                        // The upper landing lies flat at the flight's top elevation.
                        if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStairSlabThick, ref pSlabInfo))
                        {
                            int iLast = pSlabInfo.Count - 1;
                            // The upper landing also takes the flight's axis, so all three slabs
                            // of one pass share one m_cAxis1Vect.
                            pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                            pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                            // Plain thickness and loads from the caller, as for the lower landing.
                            pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                            pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                            pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                            // Material values again come from the current span, so the upper
                            // landing matches the flight below it.
                            pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                            pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                            pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                            pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                            pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                            pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                        }
                    }
                    // After the loop the scratch lists hold the last span's upper landing; nothing
                    // reads them again before the method returns.
                    break;
                // Case 1: two flights along the same wall cornerNo1–cornerNo2 with a landing
                // between them. Slab order is lower landing, flight 1, middle landing, flight 2,
                // upper landing; a slab is left out whenever its builder returns false.
                case 1:  //平行直跑楼梯两跑
                    // Case 1 lays both flights along the one wall that leaves iStartNo, so a
                    // single direction and axis vector serve all five slabs.
                    cornerNo1 = iStartNo;

                    // Same corner walk as case 0, done once because this case has no loop over
                    // spans.
                    if (bClockWise == true)
                    {
                        cornerNo2 = cornerNo1 - 1;
                        if (cornerNo2 < 0)
                        {
                            cornerNo2 = _pStairRoomCorner.Count - 1;
                        }
                        cornerNo3 = cornerNo1 + 1;
                        if (cornerNo3 == _pStairRoomCorner.Count)
                        {
                            cornerNo3 = 0;
                        }
                        cornerNo4 = cornerNo2 - 1;
                        if (cornerNo4 < 0)
                        {
                            cornerNo4 = _pStairRoomCorner.Count - 1;
                        }
                    }
                    else
                    {
                        cornerNo2 = cornerNo1 + 1;
                        if (cornerNo2 == _pStairRoomCorner.Count)
                        {
                            cornerNo2 = 0;
                        }
                        cornerNo3 = cornerNo1 - 1;
                        if (cornerNo3 < 0)
                        {
                            cornerNo3 = _pStairRoomCorner.Count - 1;
                        }
                        cornerNo4 = cornerNo2 + 1;
                        if (cornerNo4 == _pStairRoomCorner.Count)
                        {
                            cornerNo4 = 0;
                        }
                    }
                    // The run direction is computed once here and reused by all five slabs and all
                    // four GetBeamAndColEnd calls.
                    fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y);
                    fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                    fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                    // The lower landing lies at span 0's start height.
                    fRangeHeight1 = m_cStairSpans[0].m_fStartH;
                    fRangeWidth2 = CyriLin.GetLength(_pStairRoomCorner[cornerNo1], _pStairRoomCorner[cornerNo2]);
                    // Flight 1 starts span 0's m_fStartPos from cornerNo1, as in case 0.
                    fRangeWidth1 = m_cStairSpans[0].m_fStartPos;
                    // In this case span 0's m_fEndPos is the end of flight 1 measured from
                    // cornerNo1, not a distance back from cornerNo2. Span 1's m_fEndPos, held in
                    // fRangeHeight3, is measured back from cornerNo2. fRangeWidth3 is span 1's
                    // start measured from cornerNo1.
                    fRangeWidth2 = m_cStairSpans[0].m_fEndPos;
                    fRangeWidth3 = m_cStairSpans[1].m_fStartPos;
                    fRangeHeight3 = m_cStairSpans[1].m_fEndPos;
                    // fStairSlabWidth is flight 1's width and fPortalWidth flight 2's width; the
                    // middle landing uses both.
                    fStairSlabWidth = m_cStairSpans[0].m_fStairSlabWidth;
                    fPortalHeight = m_cStairSpans[1].m_fStairSlabWidth;
                    fPortalWidth = m_cStairSpans[1].m_fStairSlabWidth;
                    //板，第一跑
                    pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                    pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                    if (bClockWise)
                    {
                        pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                        pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                    }
                    else
                    {
                        pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                        pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                    }
                    // Lower landing edge lines in case 0's order: start edge, wall
                    // cornerNo2–cornerNo1, wall cornerNo1–cornerNo3, and the inner side carried
                    // back toward cornerNo1.
                    pTmpCorner1[1].x = _pStairRoomCorner[cornerNo2].x;
                    pTmpCorner1[1].y = _pStairRoomCorner[cornerNo2].y;
                    pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                    pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;
                    pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                    pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                    pTmpCorner2[2].x = _pStairRoomCorner[cornerNo3].x;
                    pTmpCorner2[2].y = _pStairRoomCorner[cornerNo3].y;
                    pTmpCorner1[3].x = pTmpCorner2[0].x;
                    pTmpCorner1[3].y = pTmpCorner2[0].y;
                    if (bClockWise)
                    {
                        // As in case 0, one unit back along the wall from the inner start point,
                        // in both windings.
                        pTmpCorner2[3].x = pTmpCorner1[3].x - fCosAngle;
                        pTmpCorner2[3].y = pTmpCorner1[3].y - fSinAngle;
                    }
                    else
                    {
                        pTmpCorner2[3].x = pTmpCorner1[3].x - fCosAngle;
                        pTmpCorner2[3].y = pTmpCorner1[3].y - fSinAngle;
                    }
                    pointCount = 4;
                    // The lower landing is flat at span 0's start height and takes material from
                    // span 0.
                    if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fRangeHeight1, ref pSlabInfo))
                    {
                        int iLast = pSlabInfo.Count - 1;
                        pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                        pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                        // Plain thickness and loads from the caller, as for every landing.
                        pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                        pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                        pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                        pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                        pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                        pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                        pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                        pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                        pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                    }
                    //梯段板，第一跑
                    fStartH = m_cStairSpans[0].m_fStartH;
                    // As in case 0, fStairSlabThick is the top elevation of span 0: start height
                    // plus rise.
                    fStairSlabThick = m_cStairSpans[0].m_fStartH + m_cStairSpans[0].m_fHeight;
                    // Flight 1 reuses index 0, still the lower landing's start edge, so the two
                    // slabs share that edge.
                    pfTmpH[0] = fStartH;
                    pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                    pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                    pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                    pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;
                    pfTmpH[1] = fStairSlabThick;
                    // Flight 1's end point on the wall is span 0's m_fEndPos measured from
                    // cornerNo1. Example: cornerNo1 (0, 0), fAngle 0 and EndPos 2700 give (2700,
                    // 0).
                    pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth2 * fCosAngle;
                    pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth2 * fSinAngle;
                    if (bClockWise)
                    {
                        pTmpCorner2[2].x = pTmpCorner1[2].x + fStairSlabWidth * fSinAngle;
                        pTmpCorner2[2].y = pTmpCorner1[2].y - fStairSlabWidth * fCosAngle;
                    }
                    else
                    {
                        pTmpCorner2[2].x = pTmpCorner1[2].x - fStairSlabWidth * fSinAngle;
                        pTmpCorner2[2].y = pTmpCorner1[2].y + fStairSlabWidth * fCosAngle;
                    }
                    // Top elevation for the end edge.
                    pfTmpH[2] = fStairSlabThick;
                    // Inner side from the inner start point to the inner end point, parallel to
                    // the wall.
                    pTmpCorner1[3].x = pTmpCorner2[0].x;
                    pTmpCorner1[3].y = pTmpCorner2[0].y;
                    pTmpCorner2[3].x = pTmpCorner2[2].x;
                    pTmpCorner2[3].y = pTmpCorner2[2].y;
                    pfTmpH[3] = fStartH;
                    pointCount = 4;
                    // Flight 1 takes thickness, loads and material from span 0.
                    if (GetAStairSpanCorner(pointCount, pTmpCorner1, pTmpCorner2, pfTmpH, ref pSlabInfo))
                    {
                        int iLast = pSlabInfo.Count - 1;
                        pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                        pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                        // A real thickness from the span, as in case 0.
                        pSlabInfo[iLast].m_fThick = m_cStairSpans[0].m_fStairSlabThick;
                        pSlabInfo[iLast].m_fStairDeadLoad = m_cStairSpans[0].m_fStairDeadLoad;
                        pSlabInfo[iLast].m_fStairLiveLoad = m_cStairSpans[0].m_fStairLiveLoad;
                        pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                        pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                        pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                        pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                        pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                        pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                    }

                    // Beams and columns at flight 1's start edge (start height) and end edge (top
                    // height), read before index 0 is rewritten for the middle landing.
                    GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[0], pTmpCorner2[0], fStartH, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                    //板，第二跑
                    GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[2], pTmpCorner2[2], fStairSlabThick, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                    // Middle landing at span 0's top elevation. Index 0 is flight 2's start edge
                    // (at fRangeWidth3, span 1's width). Index 2 is flight 1's end edge (at
                    // fRangeWidth2, span 0's width). Indexes 1 and 3 join the wall points and the
                    // inner points of those two edges.
                    fStairSlabThick = m_cStairSpans[0].m_fStartH + m_cStairSpans[0].m_fHeight;
                    // Middle landing index 0: flight 2's start point on the wall, span 1's
                    // m_fStartPos from cornerNo1. Example: cornerNo1 (0, 0), fAngle 0 and StartPos
                    // 3900 give (3900, 0).
                    pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth3 * fCosAngle;
                    pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth3 * fSinAngle;
                    if (bClockWise)
                    {
                        // The offset across uses span 1's width, fPortalWidth, so this edge
                        // matches flight 2's start edge rather than flight 1's.
                        pTmpCorner2[0].x = pTmpCorner1[0].x + fPortalWidth * fSinAngle;
                        pTmpCorner2[0].y = pTmpCorner1[0].y - fPortalWidth * fCosAngle;
                    }
                    else
                    {
                        pTmpCorner2[0].x = pTmpCorner1[0].x - fPortalWidth * fSinAngle;
                        pTmpCorner2[0].y = pTmpCorner1[0].y + fPortalWidth * fCosAngle;
                    }
                    // Index 2 is built from the same inputs as flight 1's end edge, so it holds
                    // the same points as before.
                    pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth2 * fCosAngle;
                    pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth2 * fSinAngle;
                    if (bClockWise)
                    {
                        pTmpCorner2[2].x = pTmpCorner1[2].x + fStairSlabWidth * fSinAngle;
                        pTmpCorner2[2].y = pTmpCorner1[2].y - fStairSlabWidth * fCosAngle;
                    }
                    else
                    {
                        pTmpCorner2[2].x = pTmpCorner1[2].x - fStairSlabWidth * fSinAngle;
                        pTmpCorner2[2].y = pTmpCorner1[2].y + fStairSlabWidth * fCosAngle;
                    }
                    // Indexes 1 and 3 copy points from indexes 0 and 2, so they must be set after
                    // both edges are computed.
                    pTmpCorner1[1].x = pTmpCorner1[0].x;
                    pTmpCorner1[1].y = pTmpCorner1[0].y;
                    pTmpCorner2[1].x = pTmpCorner1[2].x;
                    pTmpCorner2[1].y = pTmpCorner1[2].y;
                    pTmpCorner1[3].x = pTmpCorner2[0].x;
                    pTmpCorner1[3].y = pTmpCorner2[0].y;
                    pTmpCorner2[3].x = pTmpCorner2[2].x;
                    pTmpCorner2[3].y = pTmpCorner2[2].y;
                    pointCount = 4;
                    // The middle landing uses span 0's top elevation. Flight 2 rises from span 1's
                    // own m_fStartH, and nothing here compares the two values.
                    if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStairSlabThick, ref pSlabInfo))
                    {
                        int iLast = pSlabInfo.Count - 1;
                        pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                        pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                        // Plain thickness and loads, as for every landing.
                        pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                        pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                        pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                        // The middle landing takes material from span 0, not span 1.
                        pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                        pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                        pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                        pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                        pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                        pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                    }
                    //梯段板，第二跑
                    fStartH = m_cStairSpans[1].m_fStartH;
                    // Flight 2 rises from span 1's start height; all four pfTmpH entries are
                    // rewritten because none of flight 1's values apply.
                    fStairSlabThick = m_cStairSpans[1].m_fStartH + m_cStairSpans[1].m_fHeight;
                    pfTmpH[0] = fStartH;
                    pfTmpH[1] = fStairSlabThick;
                    pfTmpH[2] = fStairSlabThick;
                    pfTmpH[3] = fStartH;
                    // Flight 2 outline. Index 0 keeps the start edge written for the middle
                    // landing, so the two share that edge. Index 2 is the end edge, span 1's
                    // m_fEndPos back from cornerNo2. Index 3 joins the inner end point to the
                    // inner start point.
                    pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                    pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                    pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                    pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;

                    // Flight 2's end point on the wall, fRangeHeight3 (span 1's m_fEndPos) back
                    // from cornerNo2. Example: cornerNo2 (6000, 0), fAngle 0 and EndPos 1200 give
                    // (4800, 0).
                    pTmpCorner1[2].x = _pStairRoomCorner[cornerNo2].x - fRangeHeight3 * fCosAngle;
                    pTmpCorner1[2].y = _pStairRoomCorner[cornerNo2].y - fRangeHeight3 * fSinAngle;
                    if (bClockWise)
                    {
                        // Offset across by flight 2's width.
                        pTmpCorner2[2].x = pTmpCorner1[2].x + fPortalWidth * fSinAngle;
                        pTmpCorner2[2].y = pTmpCorner1[2].y - fPortalWidth * fCosAngle;
                    }
                    else
                    {
                        pTmpCorner2[2].x = pTmpCorner1[2].x - fPortalWidth * fSinAngle;
                        pTmpCorner2[2].y = pTmpCorner1[2].y + fPortalWidth * fCosAngle;
                    }
                    // Index 3 here runs from the inner end point to the inner start point, the
                    // reverse of flight 1's order.
                    pTmpCorner1[3].x = pTmpCorner2[2].x;
                    pTmpCorner1[3].y = pTmpCorner2[2].y;
                    pTmpCorner2[3].x = pTmpCorner2[0].x;
                    pTmpCorner2[3].y = pTmpCorner2[0].y;
                    pointCount = 4;
                    // Flight 2 takes thickness, loads and material from span 1.
                    if (GetAStairSpanCorner(pointCount, pTmpCorner1, pTmpCorner2, pfTmpH, ref pSlabInfo))
                    {
                        int iLast = pSlabInfo.Count - 1;
                        pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                        pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                        pSlabInfo[iLast].m_fThick = m_cStairSpans[1].m_fStairSlabThick;
                        pSlabInfo[iLast].m_fStairDeadLoad = m_cStairSpans[1].m_fStairDeadLoad;
                        pSlabInfo[iLast].m_fStairLiveLoad = m_cStairSpans[1].m_fStairLiveLoad;
                        pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[1].m_chConcreteClass;
                        pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[1].m_fMainSteel;
                        pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[1].m_fHoopSteel;
                        pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[1].m_fProtectThick;
                        pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[1].m_fConcreteRou;
                        pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[1].m_fConcreteThermalDilatation;
                    }
                    //梁和柱
                    GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[0], pTmpCorner2[0], fStartH, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                    // Beams for flight 2 at its start and end edges, taken before index 0 is
                    // rewritten for the upper landing.
                    GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[2], pTmpCorner2[2], fStairSlabThick, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                    // Computed from the same span 1 values as before, so it still holds flight 2's
                    // top elevation for the upper landing.
                    fStairSlabThick = m_cStairSpans[1].m_fStartH + m_cStairSpans[1].m_fHeight;



                    // Upper landing at span 1's top elevation, laid like case 0's upper landing
                    // from flight 2's end edge.
                    pTmpCorner1[0].x = _pStairRoomCorner[cornerNo2].x - fRangeHeight3 * fCosAngle;
                    // Index 0 repeats flight 2's end edge: fRangeHeight3 back from cornerNo2,
                    // across fPortalWidth.
                    pTmpCorner1[0].y = _pStairRoomCorner[cornerNo2].y - fRangeHeight3 * fSinAngle;
                    if (bClockWise)
                    {
                        pTmpCorner2[0].x = pTmpCorner1[0].x + fPortalWidth * fSinAngle;
                        pTmpCorner2[0].y = pTmpCorner1[0].y - fPortalWidth * fCosAngle;
                    }
                    else
                    {
                        pTmpCorner2[0].x = pTmpCorner1[0].x - fPortalWidth * fSinAngle;
                        pTmpCorner2[0].y = pTmpCorner1[0].y + fPortalWidth * fCosAngle;
                    }
                    // Walls at indexes 1 and 2 match case 0's upper landing: the run wall, then
                    // the wall cornerNo2–cornerNo4.
                    pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                    pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                    pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                    pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;
                    pTmpCorner1[2].x = _pStairRoomCorner[cornerNo2].x;
                    pTmpCorner1[2].y = _pStairRoomCorner[cornerNo2].y;
                    pTmpCorner2[2].x = _pStairRoomCorner[cornerNo4].x;
                    pTmpCorner2[2].y = _pStairRoomCorner[cornerNo4].y;
                    // Inner side carried on past the end, one unit ahead along the run.
                    pTmpCorner1[3].x = pTmpCorner2[0].x;
                    pTmpCorner1[3].y = pTmpCorner2[0].y;
                    if (bClockWise)
                    {
                        pTmpCorner2[3].x = pTmpCorner1[3].x + fCosAngle;
                        pTmpCorner2[3].y = pTmpCorner1[3].y + fSinAngle;
                    }
                    else
                    {
                        pTmpCorner2[3].x = pTmpCorner1[3].x + fCosAngle;
                        pTmpCorner2[3].y = pTmpCorner1[3].y + fSinAngle;
                    }
                    pointCount = 4;
                    // The upper landing is flat at span 1's top elevation, with material from span
                    // 1.
                    if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStairSlabThick, ref pSlabInfo))
                    {
                        int iLast = pSlabInfo.Count - 1;
                        pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                        pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                        pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                        pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                        pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                        pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[1].m_chConcreteClass;
                        pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[1].m_fMainSteel;
                        pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[1].m_fHoopSteel;
                        pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[1].m_fProtectThick;
                        pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[1].m_fConcreteRou;
                        pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[1].m_fConcreteThermalDilatation;
                    }
                    // If every builder succeeds, case 1 appends five slabs and makes four
                    // GetBeamAndColEnd calls.
                    break;
                // Cases 2 to 4: one flight per span, each on a new wall. After each span cornerNo1
                // steps two corners on. Between flights, the branch that builds the landing
                // depends on two things: whether this span starts at its corner, and whether the
                // previous span stopped short of its corner.
                case 2:                                        //平行直跑楼梯多跑，多次拐弯
                // Cases 2, 3 and 4 share one code path. Nothing below reads m_chType again, so for
                // the same spans and outline these three types give identical output.
                case 3:
                case 4:
                    // With no spans this case adds nothing. The check also keeps the reads of
                    // m_cStairSpans[0] and of m_cStairSpans[Count − 1] in the closing landing
                    // valid.
                    if (m_cStairSpans.Count > 0)
                    {
                        // Seeds for the previous-span values: fRangeWidth2 is the previous
                        // m_fEndPos, fPortalWidth the previous width, and the -90° angle the
                        // previous direction. The first pass never reads them. With fRangeWidth2
                        // at 0, only the branch for a span that starts away from its corner can
                        // run, and its first-time path uses the current direction.
                        fRangeWidth2 = 0.0f;
                        fPortalWidth = 1.0f;
                        // Seeded with span 0's start height; each pass sets it again before
                        // anything reads it.
                        fStairSlabThick = m_cStairSpans[0].m_fStartH;
                        float fRevolveAngle = -90.0f;
                        // cos(-90°) comes out as a tiny float rather than exactly 0, and sin(-90°)
                        // as -1.
                        fLastCosAngle = (float)Math.Cos(fRevolveAngle * Math.PI / 180.0);
                        fLastSinAngle = (float)Math.Sin(fRevolveAngle * Math.PI / 180.0);
                        // Every pass recomputes cornerNo2 to cornerNo5 from cornerNo1, so
                        // cornerNo1 is the only corner index that carries position from one pass
                        // to the next.
                        cornerNo1 = iStartNo;
                        // The saved corner indexes start at 0. The loop always runs at least once
                        // here, so the closing landing never sees these seeds.
                        iLastCornerNo4 = 0;
                        iLastCornerNo2 = iLastCornerNo4;
                        iLastCornerNo1 = iLastCornerNo4;
                        fTmpY = 0.0f;
                        fColx = fTmpY;
                        fColy = fTmpY;

                        // isFirst is cleared only in the branch for a span that starts away from
                        // its corner. It therefore marks the first span to reach that branch,
                        // which need not be span 0.
                        bool isFirst = true;
                        // Each pass appends at most one landing and one flight, makes two
                        // GetBeamAndColEnd calls, then steps cornerNo1 two corners on. The top
                        // landing of the last flight is added once, after the loop.
                        for (int iOutloop = 0; iOutloop < m_cStairSpans.Count; iOutloop++)
                        {
                            if (bClockWise == true)
                            {
                                // Same walk as case 0, with cornerNo5 added one step further on
                                // the side away from the run.
                                cornerNo2 = cornerNo1 - 1;
                                if (cornerNo2 < 0)
                                {
                                    cornerNo2 = _pStairRoomCorner.Count - 1;
                                }
                                cornerNo3 = cornerNo1 + 1;
                                if (cornerNo3 == _pStairRoomCorner.Count)
                                {
                                    cornerNo3 = 0;
                                }
                                cornerNo4 = cornerNo2 - 1;
                                if (cornerNo4 < 0)
                                {
                                    cornerNo4 = _pStairRoomCorner.Count - 1;
                                }
                                // cornerNo5 is one step beyond cornerNo3 on the side away from the
                                // run. It is the far end of the wall that reaches cornerNo1
                                // through cornerNo3.
                                cornerNo5 = cornerNo3 + 1;
                                if (cornerNo5 == _pStairRoomCorner.Count)
                                {
                                    cornerNo5 = 0;
                                }
                            }
                            else
                            {
                                cornerNo2 = cornerNo1 + 1;
                                if (cornerNo2 == _pStairRoomCorner.Count)
                                {
                                    cornerNo2 = 0;
                                }
                                cornerNo3 = cornerNo1 - 1;
                                if (cornerNo3 < 0)
                                {
                                    cornerNo3 = _pStairRoomCorner.Count - 1;
                                }
                                cornerNo4 = cornerNo2 + 1;
                                if (cornerNo4 == _pStairRoomCorner.Count)
                                {
                                    cornerNo4 = 0;
                                }
                                cornerNo5 = cornerNo3 - 1;
                                if (cornerNo5 < 0)
                                {
                                    cornerNo5 = _pStairRoomCorner.Count - 1;
                                }
                            }
                            // This span's start offset. Together with the previous span's
                            // m_fEndPos in fRangeWidth2, it selects which landing branch runs.
                            fRangeWidth1 = m_cStairSpans[iOutloop].m_fStartPos;
                            fStartH = m_cStairSpans[iOutloop].m_fStartH;
                            // Width of this flight; the previous flight's width is held separately
                            // in fPortalWidth.
                            fStairSlabWidth = m_cStairSpans[iOutloop].m_fStairSlabWidth;
                            //先计算角点
                            fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y);
                            // Degrees to radians, as in the other cases.
                            fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                            fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                            // fRangeWidth3 is where this flight ends, measured from cornerNo1:
                            // wall length minus m_fEndPos.
                            fRangeWidth3 = CyriLin.GetLength(_pStairRoomCorner[cornerNo1], _pStairRoomCorner[cornerNo2]) - m_cStairSpans[iOutloop].m_fEndPos;
                            // The tolerance 0.00001 treats a tiny offset as zero. This branch is
                            // for a span that starts at its corner after a previous flight that
                            // stopped short of its own corner. When both offsets are zero, none of
                            // the three branches runs and no landing is added for this span.
                            if (fRangeWidth1 <= 0.00001 && fRangeWidth2 > 0.00001)
                            {

                                // Index 5 holds this span's start edge only as a helper for index
                                // 3; with pointCount 4 the outline is built from indexes 0 to 3.
                                pTmpCorner1[5].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                                // With fRangeWidth1 at most 0.00001, this point lies on cornerNo1
                                // or within that tolerance of it.
                                pTmpCorner1[5].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                                if (bClockWise)
                                {
                                    // Inner start point, one span width off the wall on the
                                    // flight's side.
                                    pTmpCorner2[5].x = pTmpCorner1[5].x + fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[5].y = pTmpCorner1[5].y - fStairSlabWidth * fCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[5].x = pTmpCorner1[5].x - fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[5].y = pTmpCorner1[5].y + fStairSlabWidth * fCosAngle;
                                }


                                // After the two-corner step, cornerNo3 is the previous span's
                                // cornerNo2 and cornerNo5 its cornerNo1. The previous flight's end
                                // edge therefore lies fRangeWidth2 back from cornerNo3 along the
                                // previous direction, across the previous width.
                                pTmpCorner1[0].x = _pStairRoomCorner[cornerNo3].x - fRangeWidth2 * fLastCosAngle;
                                // A point on the previous wall, fRangeWidth2 back from cornerNo3
                                // along the previous direction. Example: cornerNo3 (6000, 0),
                                // previous direction 0° and fRangeWidth2 1500 give (4500, 0).
                                pTmpCorner1[0].y = _pStairRoomCorner[cornerNo3].y - fRangeWidth2 * fLastSinAngle;
                                if (bClockWise)
                                {
                                    // The offset across uses the previous width fPortalWidth,
                                    // turned by the previous direction, so this edge coincides
                                    // with the previous flight's end edge.
                                    pTmpCorner2[0].x = pTmpCorner1[0].x + fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y - fPortalWidth * fLastCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x - fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y + fPortalWidth * fLastCosAngle;
                                }

                                // Edge lines. Index 0 is the previous flight's end edge, index 1
                                // that flight's wall cornerNo5–cornerNo3, and index 2 the wall
                                // cornerNo3–cornerNo1 between the two flights. Index 3 joins this
                                // span's inner start point to the previous flight's inner end
                                // point.
                                pTmpCorner1[1].x = _pStairRoomCorner[cornerNo5].x;
                                // Index 1 runs from cornerNo5 to cornerNo3, along the previous
                                // flight's wall.
                                pTmpCorner1[1].y = _pStairRoomCorner[cornerNo5].y;
                                pTmpCorner2[1].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner2[1].y = _pStairRoomCorner[cornerNo3].y;

                                // Index 2 is the short wall joining the previous wall's end at
                                // cornerNo3 to this wall's start at cornerNo1.
                                pTmpCorner1[2].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner1[2].y = _pStairRoomCorner[cornerNo3].y;
                                pTmpCorner2[2].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner2[2].y = _pStairRoomCorner[cornerNo1].y;

                                pTmpCorner1[3].x = pTmpCorner2[5].x;
                                pTmpCorner1[3].y = pTmpCorner2[5].y;
                                pTmpCorner2[3].x = pTmpCorner2[0].x;
                                pTmpCorner2[3].y = pTmpCorner2[0].y;
                                // Four edge lines; indexes 4 and 5 are ignored.
                                pointCount = 4;
                                // This landing lies flat at this span's start height.
                                if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStartH, ref pSlabInfo))
                                {
                                    // The landing gets the current direction as its axis and
                                    // material from the current span, even though its first edge
                                    // belongs to the previous flight.
                                    int iLast = pSlabInfo.Count - 1;
                                    pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                    pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                    // Plain thickness and loads from the caller.
                                    pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                    pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                    pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                    pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                    pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                    pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                    pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                    pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                    pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                                }
                            }
                            else if (fRangeWidth1 > 0.00001 && fRangeWidth2 <= 0.00001)
                            {
                                // Second branch: this span starts away from its corner, while the
                                // previous flight reached its own corner or no previous flight
                                // exists yet. The landing runs from this span's start edge back to
                                // cornerNo1. Example: StartPos 1200 puts index 0 at 1200 along the
                                // wall from cornerNo1.
                                pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                                pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                                if (bClockWise)
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                                }


                                // Index 1 is this wall from cornerNo2 back to cornerNo1, and index
                                // 2 is the wall cornerNo1–cornerNo3, as in case 0's lower landing.
                                pTmpCorner1[1].x = _pStairRoomCorner[cornerNo2].x;
                                pTmpCorner1[1].y = _pStairRoomCorner[cornerNo2].y;
                                pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner2[2].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner2[2].y = _pStairRoomCorner[cornerNo3].y;
                                // First time in this branch: the helper edge at index 5 sits at
                                // cornerNo1 itself, so index 3 runs parallel to the wall to this
                                // span's inner start point.
                                if (isFirst)
                                {
                                    // Cleared here so that later passes through this branch build
                                    // index 3 from the previous flight's geometry instead.
                                    isFirst = false;
                                    pTmpCorner1[5].x = _pStairRoomCorner[cornerNo1].x;
                                    pTmpCorner1[5].y = _pStairRoomCorner[cornerNo1].y;
                                    if (bClockWise)
                                    {
                                        pTmpCorner2[5].x = pTmpCorner1[5].x + fStairSlabWidth * fSinAngle;
                                        pTmpCorner2[5].y = pTmpCorner1[5].y - fStairSlabWidth * fCosAngle;
                                    }
                                    else
                                    {
                                        pTmpCorner2[5].x = pTmpCorner1[5].x - fStairSlabWidth * fSinAngle;
                                        pTmpCorner2[5].y = pTmpCorner1[5].y + fStairSlabWidth * fCosAngle;
                                    }
                                    // Index 3 therefore joins the inner point at cornerNo1 to this
                                    // span's inner start point; both lie one width off the same
                                    // wall.
                                    pTmpCorner1[3].x = pTmpCorner2[5].x;
                                    pTmpCorner1[3].y = pTmpCorner2[5].y;
                                    pTmpCorner2[3].x = pTmpCorner2[0].x;
                                    pTmpCorner2[3].y = pTmpCorner2[0].y;
                                }
                                else
                                {
                                    // Later spans: the previous flight ended at cornerNo3. Index 3
                                    // therefore runs from the inner end of that flight's edge
                                    // (previous width, previous direction) to this span's inner
                                    // start point.
                                    pTmpCorner1[5].x = _pStairRoomCorner[cornerNo3].x;
                                    pTmpCorner1[5].y = _pStairRoomCorner[cornerNo3].y;
                                    if (bClockWise)
                                    {
                                        // Offset by the previous width, turned by the previous
                                        // direction, which gives the inner point at the end of the
                                        // previous wall.
                                        pTmpCorner2[5].x = pTmpCorner1[5].x + fPortalWidth * fLastSinAngle;
                                        pTmpCorner2[5].y = pTmpCorner1[5].y - fPortalWidth * fLastCosAngle;
                                    }
                                    else
                                    {
                                        pTmpCorner2[5].x = pTmpCorner1[5].x - fPortalWidth * fLastSinAngle;
                                        pTmpCorner2[5].y = pTmpCorner1[5].y + fPortalWidth * fLastCosAngle;
                                    }
                                    pTmpCorner1[3].x = pTmpCorner2[5].x;
                                    pTmpCorner1[3].y = pTmpCorner2[5].y;
                                    pTmpCorner2[3].x = pTmpCorner2[0].x;
                                    pTmpCorner2[3].y = pTmpCorner2[0].y;
                                }
                                // Four edge lines, as in the first branch.
                                pointCount = 4;
                                // The landing is flat at this span's start height, with material
                                // from the current span.
                                if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStartH, ref pSlabInfo))
                                {
                                    int iLast = pSlabInfo.Count - 1;
                                    pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                    pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                    pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                    pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                    pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                    pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                    pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                    pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                    pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                    pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                    pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                                }
                            }
                            else if (fRangeWidth1 > 0.00001 && fRangeWidth2 > 0.00001)
                            {
                                // Third branch: this span starts away from its corner and the
                                // previous span ended away from its corner. The landing wraps
                                // round the connecting wall and needs six edge lines.
                                pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                                pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                                if (bClockWise)
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                                }

                                // Index 1 is the current wall, from cornerNo2 back to cornerNo1.
                                pTmpCorner1[1].x = _pStairRoomCorner[cornerNo2].x;
                                pTmpCorner1[1].y = _pStairRoomCorner[cornerNo2].y;
                                pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;

                                // Index 2 is the connecting wall from cornerNo1 to cornerNo3.
                                pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner2[2].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner2[2].y = _pStairRoomCorner[cornerNo3].y;

                                // The previous end edge is built in the same way as in the first
                                // branch, but at index 4 so that index 0 stays this span's start
                                // edge.
                                pTmpCorner1[4].x = _pStairRoomCorner[cornerNo3].x - fRangeWidth2 * fLastCosAngle;
                                // Example: cornerNo3 (6000, 0), previous direction 0° and
                                // fRangeWidth2 900 give (5100, 0).
                                pTmpCorner1[4].y = _pStairRoomCorner[cornerNo3].y - fRangeWidth2 * fLastSinAngle;
                                if (bClockWise)
                                {
                                    pTmpCorner2[4].x = pTmpCorner1[4].x + fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[4].y = pTmpCorner1[4].y - fPortalWidth * fLastCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[4].x = pTmpCorner1[4].x - fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[4].y = pTmpCorner1[4].y + fPortalWidth * fLastCosAngle;
                                }

                                // Index 3 is the previous wall from cornerNo5 to cornerNo3. The
                                // outline thus runs: this start edge, current wall, connecting
                                // wall, previous wall, previous end edge, then index 5.
                                pTmpCorner1[3].x = _pStairRoomCorner[cornerNo5].x;
                                pTmpCorner1[3].y = _pStairRoomCorner[cornerNo5].y;
                                pTmpCorner2[3].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner2[3].y = _pStairRoomCorner[cornerNo3].y;

                                // Index 5 joins the previous flight's inner end point to this
                                // span's inner start point and closes the six-line outline.
                                pTmpCorner1[5].x = pTmpCorner2[4].x;
                                pTmpCorner1[5].y = pTmpCorner2[4].y;
                                pTmpCorner2[5].x = pTmpCorner2[0].x;
                                pTmpCorner2[5].y = pTmpCorner2[0].y;

                                pointCount = 6;
                                // pointCount 6 makes indexes 4 and 5 part of this outline.
                                if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStartH, ref pSlabInfo))
                                {
                                    // The same plain values and current-span material as the other
                                    // two branches.
                                    int iLast = pSlabInfo.Count - 1;
                                    pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                    pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                    pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                    pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                    pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                    pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                    pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                    pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                    pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                    pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                    pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                                }

                            }

                            // The flight's start edge is recomputed at index 0 because the first
                            // landing branch left the previous flight's end edge there.
                            fStartH = m_cStairSpans[iOutloop].m_fStartH;
                            // fStairSlabThick is again the top elevation: start height plus rise.
                            fStairSlabThick = m_cStairSpans[iOutloop].m_fStartH + m_cStairSpans[iOutloop].m_fHeight;
                            //计算板
                            pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                            // Example: cornerNo1 (0, 0), fAngle 90 and StartPos 1000 give a wall
                            // point of about (0, 1000), since the float cosine of 90° is tiny but
                            // not zero.
                            pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                            if (bClockWise)
                            {
                                pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                                pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                            }
                            else
                            {
                                pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                                pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                            }
                            // Start height for the start edge, as in case 0.
                            pfTmpH[0] = fStartH;
                            // Flight outline in case 0's index order: start edge, wall, end edge,
                            // inner side.
                            pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                            pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                            pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                            pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;
                            pfTmpH[1] = fStairSlabThick;
                            // The end edge lies fRangeWidth3 from cornerNo1, that is, m_fEndPos
                            // short of cornerNo2. Example: wall 5000 and EndPos 1200 put it 3800
                            // from cornerNo1.
                            pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth3 * fCosAngle;
                            pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth3 * fSinAngle;
                            if (bClockWise)
                            {
                                pTmpCorner2[2].x = pTmpCorner1[2].x + fStairSlabWidth * fSinAngle;
                                pTmpCorner2[2].y = pTmpCorner1[2].y - fStairSlabWidth * fCosAngle;
                            }
                            else
                            {
                                pTmpCorner2[2].x = pTmpCorner1[2].x - fStairSlabWidth * fSinAngle;
                                pTmpCorner2[2].y = pTmpCorner1[2].y + fStairSlabWidth * fCosAngle;
                            }
                            // Top elevation for the end edge.
                            pfTmpH[2] = fStairSlabThick;
                            // Inner side from the inner start point to the inner end point,
                            // parallel to the wall.
                            pTmpCorner1[3].x = pTmpCorner2[0].x;
                            pTmpCorner1[3].y = pTmpCorner2[0].y;
                            pTmpCorner2[3].x = pTmpCorner2[2].x;
                            pTmpCorner2[3].y = pTmpCorner2[2].y;
                            pfTmpH[3] = fStartH;
                            pointCount = 4;
                            // The flight takes thickness, loads and material from its own span.
                            if (GetAStairSpanCorner(pointCount, pTmpCorner1, pTmpCorner2, pfTmpH, ref pSlabInfo))
                            {
                                int iLast = pSlabInfo.Count - 1;
                                pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                pSlabInfo[iLast].m_fThick = m_cStairSpans[iOutloop].m_fStairSlabThick;
                                pSlabInfo[iLast].m_fStairDeadLoad = m_cStairSpans[iOutloop].m_fStairDeadLoad;
                                pSlabInfo[iLast].m_fStairLiveLoad = m_cStairSpans[iOutloop].m_fStairLiveLoad;
                                pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                            }
                            //计算梁和柱
                            GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[0], pTmpCorner2[0], fStartH, fFirstSpanStartH, fLayerHeigh, fAngle,ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                            // The second call reads the end edge at index 2 with the top
                            // elevation. Both calls must run before the next pass rewrites the
                            // scratch lists.
                            GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[2], pTmpCorner2[2],  fStairSlabThick, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);

                            // Carried to the next pass and to the closing landing: this span's
                            // corners, top elevation, m_fEndPos, width, start height and
                            // direction.
                            iLastCornerNo1 = cornerNo1;
                            iLastCornerNo2 = cornerNo2;
                            iLastCornerNo4 = cornerNo4;
                            fTmpY = m_cStairSpans[iOutloop].m_fStartH + m_cStairSpans[iOutloop].m_fHeight;
                            // fColx and fRangeWidth2 both receive m_fEndPos. fRangeWidth2 is read
                            // by the next pass's landing branches, and fColx only by the closing
                            // landing.
                            fColx = m_cStairSpans[iOutloop].m_fEndPos;
                            fColy = fStairSlabWidth;
                            fRangeWidth2 = m_cStairSpans[iOutloop].m_fEndPos;
                            // fPortalWidth and fColy both receive this width, split the same way:
                            // fPortalWidth for the next pass, fColy for the closing landing.
                            fPortalWidth = fStairSlabWidth;
                            fStairSlabThick = m_cStairSpans[iOutloop].m_fStartH;
                            // Previous direction for the next pass's landing. The −90° seed is
                            // replaced here at the end of the first pass.
                            fLastCosAngle = fCosAngle;
                            fLastSinAngle = fSinAngle;
                            // Step two corners along the outline, so the next cornerNo1 is this
                            // span's cornerNo4. Example with 8 corners, clockwise from iStartNo 7:
                            // passes start at 7, 5, 3. On the second pass cornerNo3 is 6 and
                            // cornerNo5 is 7, which were the first pass's cornerNo2 and cornerNo1.
                            if (bClockWise == true)
                            {
                                // Two single steps, each wrapped on its own. Example with 8
                                // corners, clockwise from 1: the steps give 0, then 7.
                                cornerNo1 = cornerNo1 - 1;
                                if (cornerNo1 < 0)
                                {
                                    cornerNo1 = _pStairRoomCorner.Count - 1;
                                }
                                cornerNo1 = cornerNo1 - 1;
                                if (cornerNo1 < 0)
                                {
                                    cornerNo1 = _pStairRoomCorner.Count - 1;
                                }
                            }
                            else
                            {
                                // Example with 8 corners, counterclockwise from 6: the steps give
                                // 7, then 0.
                                cornerNo1 = cornerNo1 + 1;
                                if (cornerNo1 == _pStairRoomCorner.Count)
                                {
                                    cornerNo1 = 0;
                                }
                                cornerNo1 = cornerNo1 + 1;
                                if (cornerNo1 == _pStairRoomCorner.Count)
                                {
                                    cornerNo1 = 0;
                                }
                            }
                        }

                        // Closing landing at the top of the last flight, laid like case 0's upper
                        // landing. The cosine and sine still hold the last span's direction, and
                        // fColx, fColy and fTmpY hold its m_fEndPos, width and top elevation.
                        // Example: EndPos 1200 puts the edge 1200 back from the last cornerNo2.
                        pTmpCorner1[0].x = _pStairRoomCorner[iLastCornerNo2].x - fColx * fCosAngle;
                        pTmpCorner1[0].y = _pStairRoomCorner[iLastCornerNo2].y - fColx * fSinAngle;
                        if (bClockWise)
                        {
                            // Inner point, one last-span width (fColy) off the wall on the
                            // flight's side.
                            pTmpCorner2[0].x = pTmpCorner1[0].x + fColy * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y - fColy * fCosAngle;
                        }
                        else
                        {
                            pTmpCorner2[0].x = pTmpCorner1[0].x - fColy * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y + fColy * fCosAngle;
                        }
                        // Index 1 is the last span's wall, from iLastCornerNo1 to iLastCornerNo2.
                        pTmpCorner1[1].x = _pStairRoomCorner[iLastCornerNo1].x;
                        pTmpCorner1[1].y = _pStairRoomCorner[iLastCornerNo1].y;
                        pTmpCorner2[1].x = _pStairRoomCorner[iLastCornerNo2].x;
                        pTmpCorner2[1].y = _pStairRoomCorner[iLastCornerNo2].y;
                        // Index 2 leaves iLastCornerNo2 toward iLastCornerNo4, the wall beyond the
                        // last flight's end.
                        pTmpCorner1[2].x = _pStairRoomCorner[iLastCornerNo2].x;
                        pTmpCorner1[2].y = _pStairRoomCorner[iLastCornerNo2].y;
                        pTmpCorner2[2].x = _pStairRoomCorner[iLastCornerNo4].x;
                        pTmpCorner2[2].y = _pStairRoomCorner[iLastCornerNo4].y;
                        pTmpCorner1[3].x = pTmpCorner2[0].x;
                        pTmpCorner1[3].y = pTmpCorner2[0].y;
                        // There is no winding split here. The line runs one unit ahead along the
                        // last direction, which is the result case 0's two branches also give.
                        pTmpCorner2[3].x = pTmpCorner1[3].x + fCosAngle;
                        pTmpCorner2[3].y = pTmpCorner1[3].y + fSinAngle;
                        pointCount = 4;
                        // The closing landing is flat at fTmpY, the last span's top elevation.
                        if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fTmpY, ref pSlabInfo))
                        {
                            int iLast = pSlabInfo.Count - 1;
                            pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                            pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                            // Plain thickness and loads, as for every landing.
                            pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                            pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                            pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                            // The closing landing takes concrete and steel from the last span.
                            pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[m_cStairSpans.Count - 1].m_chConcreteClass;
                            // Count − 1 is valid because the enclosing check guarantees at least
                            // one span.
                            pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[m_cStairSpans.Count - 1].m_fMainSteel;
                            pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[m_cStairSpans.Count - 1].m_fHoopSteel;
                            pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[m_cStairSpans.Count - 1].m_fProtectThick;
                            pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[m_cStairSpans.Count - 1].m_fConcreteRou;
                            pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[m_cStairSpans.Count - 1].m_fConcreteThermalDilatation;
                        }
                    }
                    // When every builder succeeds and every span takes a landing branch, cases 2
                    // to 4 append two slabs per span plus the closing landing. A span that takes
                    // no branch adds only its flight.
                    break;
                // Cases 5 to 7: one flight per span, with cornerNo1 stepping one corner on after
                // each span. The next flight therefore starts at the previous cornerNo2, and its
                // cornerNo3 is the previous cornerNo1.
                case 5:                                        //平行直跑楼梯多跑，回折一次
                case 6:
                case 7:
                    // As in cases 2 to 4, this check keeps the reads of span 0 and of the closing
                    // landing's Count − 1 index valid.
                    if (m_cStairSpans.Count > 0)
                    {

                        // fPortalHeight starts as span 0's width, so the first pass always takes
                        // the first branch below. The -90° direction and the fPortalWidth of 1 are
                        // overwritten before anything reads them. From then on fPortalHeight holds
                        // the previous span's m_fEndPos and fPortalWidth its width.
                        fStairSlabThick = m_cStairSpans[0].m_fStartH;
                        fPortalHeight = m_cStairSpans[0].m_fStairSlabWidth;
                        fPortalWidth = 1.0f;
                        float fRevolveAngle = -90.0f;
                        fLastCosAngle = (float)Math.Cos(fRevolveAngle * Math.PI / 180.0);
                        fLastSinAngle = (float)Math.Sin(fRevolveAngle * Math.PI / 180.0);

                        // The walk starts at the caller's start corner, which must be a valid
                        // index.
                        cornerNo1 = iStartNo;
                        iLastCornerNo4 = 0;
                        iLastCornerNo2 = iLastCornerNo4;
                        iLastCornerNo1 = iLastCornerNo4;
                        fTmpY = 0.0f;
                        fColx = fTmpY;
                        fColy = fTmpY;
                        // Each pass appends exactly one landing, because the three branches form
                        // an if, else-if, else chain, and one flight. It then steps cornerNo1 one
                        // corner on.
                        for (int iOutloop = 0; iOutloop < m_cStairSpans.Count; iOutloop++)
                        {
                            if (bClockWise == true)
                            {
                                cornerNo2 = cornerNo1 - 1;
                                if (cornerNo2 < 0)
                                {
                                    cornerNo2 = _pStairRoomCorner.Count - 1;
                                }
                                cornerNo3 = cornerNo1 + 1;
                                if (cornerNo3 == _pStairRoomCorner.Count)
                                {
                                    cornerNo3 = 0;
                                }
                                cornerNo4 = cornerNo2 - 1;
                                if (cornerNo4 < 0)
                                {
                                    cornerNo4 = _pStairRoomCorner.Count - 1;
                                }
                                cornerNo5 = cornerNo3 + 1;
                                if (cornerNo5 == _pStairRoomCorner.Count)
                                {
                                    cornerNo5 = 0;
                                }
                            }
                            else
                            {
                                cornerNo2 = cornerNo1 + 1;
                                if (cornerNo2 == _pStairRoomCorner.Count)
                                {
                                    cornerNo2 = 0;
                                }
                                cornerNo3 = cornerNo1 - 1;
                                if (cornerNo3 < 0)
                                {
                                    cornerNo3 = _pStairRoomCorner.Count - 1;
                                }
                                cornerNo4 = cornerNo2 + 1;
                                if (cornerNo4 == _pStairRoomCorner.Count)
                                {
                                    cornerNo4 = 0;
                                }
                                cornerNo5 = cornerNo3 - 1;
                                if (cornerNo5 < 0)
                                {
                                    cornerNo5 = _pStairRoomCorner.Count - 1;
                                }
                            }
                            // The start offset also feeds the second branch test, which compares
                            // it with the previous width.
                            fRangeWidth1 = m_cStairSpans[iOutloop].m_fStartPos;
                            fStartH = m_cStairSpans[iOutloop].m_fStartH;
                            fStairSlabWidth = m_cStairSpans[iOutloop].m_fStairSlabWidth;

                            //先计算角点
                            fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y);
                            // Degrees to radians.
                            fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                            fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);
                            // fRangeWidth3 is this flight's end measured from cornerNo1: wall
                            // length minus m_fEndPos.
                            fRangeWidth3 = CyriLin.GetLength(_pStairRoomCorner[cornerNo1], _pStairRoomCorner[cornerNo2]) - m_cStairSpans[iOutloop].m_fEndPos;
                            // Taken when the previous m_fEndPos equals this span's width within
                            // 0.00001, and always on the first pass. The landing is laid as in
                            // case 0, from this span's start edge back to the corner, at this
                            // span's start height.
                            if (Math.Abs(fPortalHeight - fStairSlabWidth) < 0.00001)
                            {
                                pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                                pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                                if (bClockWise)
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                                }

                                // Edge lines: the start edge, this wall back to cornerNo1, the
                                // wall cornerNo1–cornerNo3, and the inner side.
                                pTmpCorner1[1].x = _pStairRoomCorner[cornerNo2].x;
                                pTmpCorner1[1].y = _pStairRoomCorner[cornerNo2].y;
                                pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;
                                // Because cornerNo1 steps one corner per pass, cornerNo3 is the
                                // previous span's cornerNo1, so after the first pass index 2 runs
                                // along the previous flight's wall.
                                pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner2[2].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner2[2].y = _pStairRoomCorner[cornerNo3].y;
                                pTmpCorner1[3].x = pTmpCorner2[0].x;
                                pTmpCorner1[3].y = pTmpCorner2[0].y;
                                // Index 3 runs parallel to the wall through the inner start point,
                                // one unit back.
                                pTmpCorner2[3].x = pTmpCorner1[3].x - fCosAngle;
                                pTmpCorner2[3].y = pTmpCorner1[3].y - fSinAngle;

                                // Example for the branch test: a previous EndPos of 1200 with this
                                // width 1200 takes this branch, while EndPos 1500 with width 1200
                                // does not.
                                pointCount = 4;
                                if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStartH, ref pSlabInfo))
                                {
                                    // Material from the current span, plain thickness and loads
                                    // from the caller.
                                    int iLast = pSlabInfo.Count - 1;
                                    pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                    pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                    pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                    pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                    pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                    pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                    pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                    pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                    pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                    pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                    pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                                }
                            }
                            else if (Math.Abs(fRangeWidth1 - fPortalWidth) < 0.00001)
                            {
                                // Second branch: taken when this span's start offset equals the
                                // previous width within 0.00001. Index 0 is the previous flight's
                                // end edge, fPortalHeight (its m_fEndPos) back from cornerNo1
                                // along the previous direction. Example: cornerNo1 (6000, 0),
                                // previous direction 0° and EndPos 1500 give (4500, 0).
                                pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x - fPortalHeight * fLastCosAngle;
                                pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y - fPortalHeight * fLastSinAngle;
                                if (bClockWise)
                                {
                                    // Offset across by the previous width, turned by the previous
                                    // direction.
                                    pTmpCorner2[0].x = pTmpCorner1[0].x + fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y - fPortalWidth * fLastCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x - fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y + fPortalWidth * fLastCosAngle;
                                }

                                // Index 1 is the previous wall from cornerNo3 to cornerNo1, and
                                // index 2 this wall from cornerNo1 to cornerNo2; the landing sits
                                // in the corner between them.
                                pTmpCorner1[1].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner1[1].y = _pStairRoomCorner[cornerNo3].y;
                                pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner2[2].x = _pStairRoomCorner[cornerNo2].x;
                                pTmpCorner2[2].y = _pStairRoomCorner[cornerNo2].y;
                                // Index 3 runs through the previous flight's inner end point, one
                                // unit back along the previous direction, so it is parallel to the
                                // previous wall.
                                pTmpCorner1[3].x = pTmpCorner2[0].x;
                                pTmpCorner1[3].y = pTmpCorner2[0].y;
                                pTmpCorner2[3].x = pTmpCorner1[3].x - fLastCosAngle;
                                pTmpCorner2[3].y = pTmpCorner1[3].y - fLastSinAngle;

                                pointCount = 4;
                                // This landing lies flat at this span's start height.
                                if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStartH, ref pSlabInfo))
                                {
                                    // The axis is the current direction even though the landing's
                                    // edges come from the previous flight.
                                    int iLast = pSlabInfo.Count - 1;
                                    pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                    pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                    pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                    pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                    pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                    pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                    pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                    pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                    pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                    pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                    pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                                }

                            }
                            else
                            {
                                // Otherwise the landing has six edge lines. Index 0 is this span's
                                // start edge, and indexes 1 and 2 are the walls meeting at
                                // cornerNo1. Index 3 is the previous flight's end edge. Indexes 4
                                // and 5 run from that edge's inner point to the crossing of the
                                // two flights' inner sides, then on to this span's inner start
                                // point.
                                pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                                // Index 0 is this span's start edge, as in the first branch.
                                pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                                if (bClockWise)
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                                    pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                                }


                                // Index 1 is this wall back to cornerNo1, and index 2 the previous
                                // wall from cornerNo1 to cornerNo3.
                                pTmpCorner1[1].x = _pStairRoomCorner[cornerNo2].x;
                                pTmpCorner1[1].y = _pStairRoomCorner[cornerNo2].y;
                                pTmpCorner2[1].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner2[1].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x;
                                pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y;
                                pTmpCorner2[2].x = _pStairRoomCorner[cornerNo3].x;
                                pTmpCorner2[2].y = _pStairRoomCorner[cornerNo3].y;
                                // Index 3 is the previous end edge: fPortalHeight back from
                                // cornerNo1 along the previous direction, across the previous
                                // width.
                                pTmpCorner1[3].x = _pStairRoomCorner[cornerNo1].x - fPortalHeight * fLastCosAngle;
                                pTmpCorner1[3].y = _pStairRoomCorner[cornerNo1].y - fPortalHeight * fLastSinAngle;
                                if (bClockWise)
                                {
                                    pTmpCorner2[3].x = pTmpCorner1[3].x + fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[3].y = pTmpCorner1[3].y - fPortalWidth * fLastCosAngle;
                                }
                                else
                                {
                                    pTmpCorner2[3].x = pTmpCorner1[3].x - fPortalWidth * fLastSinAngle;
                                    pTmpCorner2[3].y = pTmpCorner1[3].y + fPortalWidth * fLastCosAngle;
                                }

                                // The crossing is found on two lines. The first passes through
                                // this span's inner start point along the current direction; the
                                // second through the previous inner end point along the previous
                                // direction. A crossing exists only if the two directions are not
                                // parallel.
                                float fCrossX = 0.0f;
                                // Both start at 0 and are passed by ref to
                                // TGsGlobal.LineCrossPoint, which supplies the crossing used by
                                // indexes 4 and 5.
                                float fCrossY = 0.0f;
                                TGsGlobal.LineCrossPoint(pTmpCorner2[0].x, pTmpCorner2[0].y, pTmpCorner2[0].x - fCosAngle, pTmpCorner2[0].y - fSinAngle,
                               pTmpCorner2[3].x, pTmpCorner2[3].y, pTmpCorner2[3].x - fLastCosAngle, pTmpCorner2[3].y - fLastSinAngle, ref fCrossX, ref fCrossY);
                                // Index 4 runs from the previous inner end point to the crossing.
                                pTmpCorner1[4].x = pTmpCorner2[3].x;
                                pTmpCorner1[4].y = pTmpCorner2[3].y;
                                pTmpCorner2[4].x = fCrossX;
                                pTmpCorner2[4].y = fCrossY;

                                // Index 5 continues from the crossing to this span's inner start
                                // point, so indexes 4 and 5 share the crossing point.
                                pTmpCorner1[5].x = fCrossX;
                                pTmpCorner1[5].y = fCrossY;
                                pTmpCorner2[5].x = pTmpCorner2[0].x;
                                pTmpCorner2[5].y = pTmpCorner2[0].y;

                                // pointCount 6 makes the builder read indexes 0 to 5.
                                pointCount = 6;
                                if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fStartH, ref pSlabInfo))
                                {
                                    // The same plain values and current-span material as the other
                                    // branches.
                                    int iLast = pSlabInfo.Count - 1;
                                    pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                    pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                    pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                                    pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                                    pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                                    pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                    pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                    pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                    pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                    pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                    pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                                }

                            }

                            // Index 0 is rebuilt as this flight's start edge because the middle
                            // branch left the previous flight's end edge there.
                            fStartH = m_cStairSpans[iOutloop].m_fStartH;
                            // Top elevation of this flight: start height plus rise.
                            fStairSlabThick = m_cStairSpans[iOutloop].m_fStartH + m_cStairSpans[iOutloop].m_fHeight;
                            //计算板
                            pTmpCorner1[0].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth1 * fCosAngle;
                            // Example: cornerNo1 (6000, 0), fAngle 90 and StartPos 1200 give a
                            // wall point of about (6000, 1200).
                            pTmpCorner1[0].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth1 * fSinAngle;
                            if (bClockWise)
                            {
                                pTmpCorner2[0].x = pTmpCorner1[0].x + fStairSlabWidth * fSinAngle;
                                pTmpCorner2[0].y = pTmpCorner1[0].y - fStairSlabWidth * fCosAngle;
                            }
                            else
                            {
                                pTmpCorner2[0].x = pTmpCorner1[0].x - fStairSlabWidth * fSinAngle;
                                pTmpCorner2[0].y = pTmpCorner1[0].y + fStairSlabWidth * fCosAngle;
                            }
                            // Start height for the start edge.
                            pfTmpH[0] = fStartH;
                            pTmpCorner1[1].x = _pStairRoomCorner[cornerNo1].x;
                            pTmpCorner1[1].y = _pStairRoomCorner[cornerNo1].y;
                            pTmpCorner2[1].x = _pStairRoomCorner[cornerNo2].x;
                            pTmpCorner2[1].y = _pStairRoomCorner[cornerNo2].y;
                            pfTmpH[1] = fStairSlabThick;
                            // End edge, fRangeWidth3 from cornerNo1, which is m_fEndPos short of
                            // cornerNo2.
                            pTmpCorner1[2].x = _pStairRoomCorner[cornerNo1].x + fRangeWidth3 * fCosAngle;
                            pTmpCorner1[2].y = _pStairRoomCorner[cornerNo1].y + fRangeWidth3 * fSinAngle;
                            if (bClockWise)
                            {
                                pTmpCorner2[2].x = pTmpCorner1[2].x + fStairSlabWidth * fSinAngle;
                                pTmpCorner2[2].y = pTmpCorner1[2].y - fStairSlabWidth * fCosAngle;
                            }
                            else
                            {
                                pTmpCorner2[2].x = pTmpCorner1[2].x - fStairSlabWidth * fSinAngle;
                                pTmpCorner2[2].y = pTmpCorner1[2].y + fStairSlabWidth * fCosAngle;
                            }
                            pfTmpH[2] = fStairSlabThick;
                            // Inner side joining the inner start and end points, parallel to the
                            // wall.
                            pTmpCorner1[3].x = pTmpCorner2[0].x;
                            pTmpCorner1[3].y = pTmpCorner2[0].y;
                            pTmpCorner2[3].x = pTmpCorner2[2].x;
                            pTmpCorner2[3].y = pTmpCorner2[2].y;
                            pfTmpH[3] = fStartH;
                            pointCount = 4;
                            // Thickness, loads and material from the span.
                            if (GetAStairSpanCorner(pointCount, pTmpCorner1, pTmpCorner2, pfTmpH, ref pSlabInfo))
                            {
                                int iLast = pSlabInfo.Count - 1;
                                pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                                pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                                pSlabInfo[iLast].m_fThick = m_cStairSpans[iOutloop].m_fStairSlabThick;
                                pSlabInfo[iLast].m_fStairDeadLoad = m_cStairSpans[iOutloop].m_fStairDeadLoad;
                                pSlabInfo[iLast].m_fStairLiveLoad = m_cStairSpans[iOutloop].m_fStairLiveLoad;
                                pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[iOutloop].m_chConcreteClass;
                                pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[iOutloop].m_fMainSteel;
                                pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[iOutloop].m_fHoopSteel;
                                pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[iOutloop].m_fProtectThick;
                                pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[iOutloop].m_fConcreteRou;
                                pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[iOutloop].m_fConcreteThermalDilatation;
                            }
                            //计算梁和柱
                            GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[0], pTmpCorner2[0], fStartH, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);
                            // The second call covers the end edge at the top elevation. Both calls
                            // run before the scratch lists are rewritten on the next pass.
                            GetBeamAndColEnd(_pStairRoomCorner, bClockWise, cornerNo1, pTmpCorner1[2], pTmpCorner2[2], fStairSlabThick, fFirstSpanStartH, fLayerHeigh, fAngle, ref pBeamEnd1, ref pBeamEnd2, ref pColEnd1, ref pColEnd2, ref pfColAngle);

                            // Saved for the closing landing after the loop.
                            iLastCornerNo1 = cornerNo1;
                            iLastCornerNo2 = cornerNo2;
                            iLastCornerNo4 = cornerNo4;
                            // Top elevation of this flight; only the closing landing reads fTmpY.
                            fTmpY = m_cStairSpans[iOutloop].m_fStartH + m_cStairSpans[iOutloop].m_fHeight;
                            fColx = m_cStairSpans[iOutloop].m_fEndPos;
                            fColy = fStairSlabWidth;
                            // fPortalHeight takes this span's m_fEndPos for the next pass's branch
                            // test and edge; fColx holds the same value for the closing landing.
                            fPortalHeight = m_cStairSpans[iOutloop].m_fEndPos;
                            // fPortalWidth takes this width, so the next pass compares its own
                            // start offset against it in the second branch test.
                            fPortalWidth = fStairSlabWidth;
                            fStairSlabThick = m_cStairSpans[iOutloop].m_fStartH;
                            // Previous direction for the next landing's second and third branches.
                            fLastCosAngle = fCosAngle;
                            fLastSinAngle = fSinAngle;
                            // Step one corner, so the next cornerNo1 is this span's cornerNo2.
                            // Example with 6 corners, clockwise from iStartNo 2: passes start at
                            // 2, 1, 0, 5.
                            if (bClockWise == true)
                            {
                                // A single wrapped step; the next pass starts at this span's
                                // cornerNo2.
                                cornerNo1 = cornerNo1 - 1;
                                if (cornerNo1 < 0)
                                {
                                    cornerNo1 = _pStairRoomCorner.Count - 1;
                                }

                            }
                            else
                            {
                                // Counterclockwise example: with 6 corners, a step from 5 wraps to
                                // 0.
                                cornerNo1 = cornerNo1 + 1;
                                if (cornerNo1 == _pStairRoomCorner.Count)
                                {
                                    cornerNo1 = 0;
                                }
                            }
                        }
                        // Closing landing at the top of the last flight, built as in cases 2 to 4
                        // from the last span's corners, direction, m_fEndPos and width.
                        pTmpCorner1[0].x = _pStairRoomCorner[iLastCornerNo2].x - fColx * fCosAngle;
                        // Closing landing edge, fColx (the last m_fEndPos) back from
                        // iLastCornerNo2 along the last direction.
                        pTmpCorner1[0].y = _pStairRoomCorner[iLastCornerNo2].y - fColx * fSinAngle;
                        if (bClockWise)
                        {
                            // Inner point, fColy (the last width) across.
                            pTmpCorner2[0].x = pTmpCorner1[0].x + fColy * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y - fColy * fCosAngle;
                        }
                        else
                        {
                            pTmpCorner2[0].x = pTmpCorner1[0].x - fColy * fSinAngle;
                            pTmpCorner2[0].y = pTmpCorner1[0].y + fColy * fCosAngle;
                        }
                        // Index 1 is the last wall, from iLastCornerNo1 to iLastCornerNo2.
                        pTmpCorner1[1].x = _pStairRoomCorner[iLastCornerNo1].x;
                        pTmpCorner1[1].y = _pStairRoomCorner[iLastCornerNo1].y;
                        pTmpCorner2[1].x = _pStairRoomCorner[iLastCornerNo2].x;
                        pTmpCorner2[1].y = _pStairRoomCorner[iLastCornerNo2].y;
                        // Index 2 is the wall beyond, from iLastCornerNo2 to iLastCornerNo4.
                        pTmpCorner1[2].x = _pStairRoomCorner[iLastCornerNo2].x;
                        pTmpCorner1[2].y = _pStairRoomCorner[iLastCornerNo2].y;
                        pTmpCorner2[2].x = _pStairRoomCorner[iLastCornerNo4].x;
                        pTmpCorner2[2].y = _pStairRoomCorner[iLastCornerNo4].y;
                        pTmpCorner1[3].x = pTmpCorner2[0].x;
                        pTmpCorner1[3].y = pTmpCorner2[0].y;
                        // One unit ahead along the last direction, in both windings.
                        pTmpCorner2[3].x = pTmpCorner1[3].x + fCosAngle;
                        pTmpCorner2[3].y = pTmpCorner1[3].y + fSinAngle;
                        pointCount = 4;
                        // The closing landing is flat at the last span's top elevation.
                        if (GetAPlantCorner(pointCount, pTmpCorner1, pTmpCorner2, fTmpY, ref pSlabInfo))
                        {
                            int iLast = pSlabInfo.Count - 1;
                            pSlabInfo[iLast].m_cAxis1Vect.x = fCosAngle;
                            pSlabInfo[iLast].m_cAxis1Vect.y = fSinAngle;
                            pSlabInfo[iLast].m_fThick = fPlainSlabThick;
                            pSlabInfo[iLast].m_fStairDeadLoad = fPlainDeadLoad;
                            pSlabInfo[iLast].m_fStairLiveLoad = fPlainLiveLoad;
                            // Material from the last span; Count − 1 is valid inside the enclosing
                            // check.
                            pSlabInfo[iLast].m_chConcreteClass = m_cStairSpans[m_cStairSpans.Count - 1].m_chConcreteClass;
                            pSlabInfo[iLast].m_fMainSteel = m_cStairSpans[m_cStairSpans.Count - 1].m_fMainSteel;
                            pSlabInfo[iLast].m_fHoopSteel = m_cStairSpans[m_cStairSpans.Count - 1].m_fHoopSteel;
                            pSlabInfo[iLast].m_fProtectThick = m_cStairSpans[m_cStairSpans.Count - 1].m_fProtectThick;
                            pSlabInfo[iLast].m_fConcreteRou = m_cStairSpans[m_cStairSpans.Count - 1].m_fConcreteRou;
                            pSlabInfo[iLast].m_fConcreteThermalDilatation = m_cStairSpans[m_cStairSpans.Count - 1].m_fConcreteThermalDilatation;
                        }
                    }
                    // When the builders succeed, cases 5 to 7 add one landing and one flight per
                    // span plus the closing landing, so n spans give 2n + 1 slabs.
                    break;
                // Case 8: the room is cut in two along a line from the middle of wall
                // cornerNo2–cornerNo4 across to the line through cornerNo1 and cornerNo1Old. Each
                // half is built as a two-flight stair. Span 0 becomes one half-width flight in
                // each half, followed by span 1 in half 14 and span 2 in half 36. The slabs of
                // span 0 from both halves are then merged back into single slabs.
                case 8:                                        //平行直跑长短跑配双分平行
                    {
                        // The corner walk runs four steps from cornerNo1. Example with 6 corners,
                        // clockwise from 0: cornerNo2 5, cornerNo3 1, cornerNo4 4, cornerNo1Old 3,
                        // cornerNo4Old 2.
                        cornerNo1 = iStartNo;
                        // cornerNo1Old and cornerNo4Old exist only inside this block; the braces
                        // after the case label give each split case its own locals.
                        int cornerNo1Old, cornerNo4Old;
                        if (bClockWise == true)
                        {
                            cornerNo2 = cornerNo1 - 1;
                            if (cornerNo2 < 0)
                            {
                                cornerNo2 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo3 = cornerNo1 + 1;
                            if (cornerNo3 == _pStairRoomCorner.Count)
                            {
                                cornerNo3 = 0;
                            }
                            cornerNo4 = cornerNo2 - 1;
                            if (cornerNo4 < 0)
                            {
                                cornerNo4 = _pStairRoomCorner.Count - 1;
                            }
                            // cornerNo1Old and cornerNo4Old continue the same walk one and two
                            // corners past cornerNo4.
                            cornerNo1Old = cornerNo4 - 1;
                            // Wrapped like the other steps.
                            if (cornerNo1Old < 0)
                            {
                                cornerNo1Old = _pStairRoomCorner.Count - 1;
                            }

                            cornerNo4Old = cornerNo1Old - 1;
                            if (cornerNo4Old < 0)
                            {
                                cornerNo4Old = _pStairRoomCorner.Count - 1;
                            }
                        }
                        else
                        {
                            // Counterclockwise example with 6 corners from 0: cornerNo2 1,
                            // cornerNo3 5, cornerNo4 2, cornerNo1Old 3, cornerNo4Old 4.
                            cornerNo2 = cornerNo1 + 1;
                            if (cornerNo2 == _pStairRoomCorner.Count)
                            {
                                cornerNo2 = 0;
                            }
                            cornerNo3 = cornerNo1 - 1;
                            if (cornerNo3 < 0)
                            {
                                cornerNo3 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo4 = cornerNo2 + 1;
                            if (cornerNo4 == _pStairRoomCorner.Count)
                            {
                                cornerNo4 = 0;
                            }
                            cornerNo1Old = cornerNo4 + 1;
                            if (cornerNo1Old == _pStairRoomCorner.Count)
                            {
                                cornerNo1Old = 0;
                            }

                            cornerNo4Old = cornerNo1Old + 1;
                            if (cornerNo4Old == _pStairRoomCorner.Count)
                            {
                                cornerNo4Old = 0;
                            }
                        }
                        // Two points on the cutting line: the wall midpoint and a point one unit
                        // across that wall.
                        CFloat3DPoint pBarrierCorner1 = new CFloat3DPoint();
                        CFloat3DPoint pBarrierCorner2 = new CFloat3DPoint();
                        // Midpoint of the wall cornerNo2–cornerNo4, including z. Example: corners
                        // (0, 0) and (4000, 0) give (2000, 0).
                        pBarrierCorner1.x = 0.5f * (_pStairRoomCorner[cornerNo2].x + _pStairRoomCorner[cornerNo4].x);
                        // Midpoint of the far wall; it becomes a point of both half outlines.
                        pBarrierCorner1.y = 0.5f * (_pStairRoomCorner[cornerNo2].y + _pStairRoomCorner[cornerNo4].y);
                        pBarrierCorner1.z = 0.5f * (_pStairRoomCorner[cornerNo2].z + _pStairRoomCorner[cornerNo4].z);
                        // pMid and pMidTop22 are separate objects set to the same values; each
                        // half's outline copies from its own one.
                        CFloat3DPoint pMid = new CFloat3DPoint();
                        CFloat3DPoint pMidTop22 = new CFloat3DPoint();
                        // Direction of wall cornerNo2–cornerNo4 in degrees. Only its cosine and
                        // sine are used, to turn the cutting line across that wall.
                        fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y, _pStairRoomCorner[cornerNo4].x, _pStairRoomCorner[cornerNo4].y);
                        fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                        fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                        // The second point is one unit off the midpoint, perpendicular to that
                        // wall (direction rotated +90°), so the two points define the cutting
                        // line. Example: fAngle 0 gives (2000, 1).
                        pBarrierCorner2.x = pBarrierCorner1.x - fSinAngle;
                        pBarrierCorner2.y = pBarrierCorner1.y + fCosAngle;
                        // The second point keeps the midpoint's z.
                        pBarrierCorner2.z = pBarrierCorner1.z;
                        float fCrossX = 0.0f;
                        float fCrossY = 0.0f;
                        // pMid is where the cutting line meets the line through cornerNo1 and
                        // cornerNo1Old; it takes the midpoint's z.
                        TGsGlobal.LineCrossPoint(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo1Old].x, _pStairRoomCorner[cornerNo1Old].y,
                            pBarrierCorner1.x, pBarrierCorner1.y, pBarrierCorner2.x, pBarrierCorner2.y, ref fCrossX, ref fCrossY);
                        // The crossing becomes the cut point shared by both halves.
                        pMid.x = fCrossX;
                        pMid.y = fCrossY;
                        // z comes from the wall midpoint, not from LineCrossPoint, which returns
                        // only x and y.
                        pMid.z = pBarrierCorner1.z;
                        // pMidTop22 has the same coordinates as pMid and is used for half 36's
                        // outline.
                        pMidTop22.x = fCrossX;
                        pMidTop22.y = fCrossY;
                        pMidTop22.z = pBarrierCorner1.z;



                        // cornerNo12 and cornerNo36 are other names for cornerNo1 and
                        // cornerNo1Old.
                        int cornerNo12 = cornerNo1;
                        int cornerNo36 = cornerNo1Old;
                        // Both start indexes are 0 in every branch, so each helper begins at its
                        // outline's first point.
                        int iStartNo14, iStartNo36;
                        // The half outlines hold new point objects, so the helper calls receive
                        // points of their own rather than the room's.
                        List<CFloat3DPoint> pPlantTmpCorner14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pPlantTmpCorner36 = new List<CFloat3DPoint>();
                        bool bClockWise2;
                        // Half 14 is passed with the opposite winding flag and half 36 with
                        // bClockWise. For each half the two listing orders are reverses of each
                        // other after the first point, so each list follows the flag it is passed
                        // with. Both lists start at the cut point, which is why iStartNo14 and
                        // iStartNo36 are 0.
                        if (bClockWise)
                        {
                            // bClockWise2 is the opposite of bClockWise.
                            bClockWise2 = false;
                        }
                        else
                        {
                            bClockWise2 = true;
                        }
                           
                        if (bClockWise2)
                        {
                            // Half 14 with the flag true: cut point, cornerNo12, cornerNo3,
                            // cornerNo1, cornerNo2, then the wall midpoint. The first and last
                            // points both lie on the cutting line.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo3]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            iStartNo14 = 0;
                        }
                        else
                        {
                            // The same points in the other order after the cut point.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo3]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            iStartNo14 = 0;
                        }

                        // Half 36 keeps the caller's winding flag.
                        Boolean bIsClockWise4 = bClockWise;
                        if (bIsClockWise4)
                        {
                            // Half 36 with the flag true: cut point, cornerNo36, cornerNo4Old,
                            // cornerNo1Old, cornerNo4, wall midpoint. Again the first and last
                            // points lie on the cutting line.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            iStartNo36 = 0;
                        }
                        else
                        {
                            // The same points in the other order after the cut point.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            iStartNo36 = 0;
                        }
                        // Per-half output lists. The helpers fill them; the code below then merges
                        // or copies their entries into the caller's lists.
                        List<CSlabInfoAboutStair> pSlabInfo14 = new List<CSlabInfoAboutStair>();
                        List<CSlabInfoAboutStair> pSlabInfo36 = new List<CSlabInfoAboutStair>();
           
                        List<CFloat3DPoint> pBeamEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_36 = new List<CFloat3DPoint>();
                        // Column angles per half, index-aligned with that half's column end lists.
                        List<float> pfColAngle14 = new List<float>();
                        List<float> pfColAngle36 = new List<float>();

                        // st2 is how many leading slabs of each half are taken as belonging to the
                        // shared span 0; that many pairs are merged. Both offsets non-zero gives 3
                        // (st1 0). Only m_fEndPos non-zero gives 2 (st1 1). Only m_fStartPos
                        // non-zero gives 2 (st1 2). Both zero gives 1 (st1 3).
                        int st1 = 0;
                        // The st1 and st2 test uses span 0's offsets because span 0 is the flight
                        // split across both halves.
                        int st2 = 0;
                        if (m_cStairSpans[0].m_fStartPos < 0.00001 && m_cStairSpans[0].m_fEndPos >= 0.00001)
                        {
                            st1 = 1;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[0].m_fStartPos >= 0.00001 && m_cStairSpans[0].m_fEndPos < 0.00001)
                        {
                            // Only the start offset is set.
                            st1 = 2;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[0].m_fStartPos < 0.00001 && m_cStairSpans[0].m_fEndPos < 0.00001)
                        {
                            // Neither offset is set.
                            st1 = 3;
                            st2 = 1;
                        }
                        else
                        {
                            st1 = 0;
                            st2 = 3;
                        }
                        // Spans are cloned before the width is halved so m_cStairSpans keeps its
                        // own values. Example: width 2400 gives a 1200 flight in each half.
                        List<CStairSpan> cSpans14 = new List<CStairSpan>();
                        CStairSpan css=(CStairSpan)m_cStairSpans[0].Clone();
                        css.m_fStairSlabWidth = m_cStairSpans[0].m_fStairSlabWidth * 0.5f;
                        // cSpans14 holds the halved span 0, then span 1, in that order.
                        cSpans14.Add(css);
                        // Span 1 is cloned at full width.
                        css = (CStairSpan)m_cStairSpans[1].Clone();
                        cSpans14.Add(css);
                        // cSpans36 holds a second clone of span 0, also halved, then span 2.
                        List<CStairSpan> cSpans36 = new List<CStairSpan>();
                        css = (CStairSpan)m_cStairSpans[0].Clone();
                        css.m_fStairSlabWidth = m_cStairSpans[0].m_fStairSlabWidth * 0.5f;
                        cSpans36.Add(css);
                        css = (CStairSpan)m_cStairSpans[2].Clone();
                        cSpans36.Add(css);
                        // Half 14 is built with bClockWise2 and its own six-point outline;
                        // fFirstSpanStartH and fLayerHeigh go unchanged to both halves. The
                        // helper's bool result is not checked, so what follows depends only on how
                        // many entries each list received.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenPinXin(pPlantTmpCorner14, iStartNo14, bClockWise2, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                            fFirstSpanStartH, fLayerHeigh, cSpans14, ref pSlabInfo14, ref pBeamEnd1_14, ref pBeamEnd2_14, ref pColEnd1_14, ref pColEnd2_14, ref pfColAngle14);
                        // Half 36 is built with the caller's winding, its own outline and spans.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenPinXin(pPlantTmpCorner36, iStartNo36, bIsClockWise4, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                            fFirstSpanStartH, fLayerHeigh, cSpans36, ref pSlabInfo36, ref pBeamEnd1_36, ref pBeamEnd2_36, ref pColEnd1_36, ref pColEnd2_36, ref pfColAngle36);
                     
                        // Merged slabs take axis, thickness and loads from half 36's slab, and
                        // concrete and steel from span 0; Merge2Slab joins the two halves' corner
                        // lists. Indexes 0 to st2 − 1 of both halves are read without count
                        // checks, so each helper call must have produced at least that many slabs.
                        if (st1 == 0)
                        {
                            // First merged slab: axis, thickness and loads come from half 36's
                            // slab at the same index, and half 14's slab contributes only its
                            // corners.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[0].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[0].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[0].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[0].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[0].m_fStairLiveLoad;
                            // Merged slabs take material from span 0, the shared flight.
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Merge2Slab receives the two halves' corner lists and returns the
                            // combined corners into the new slab's pCorners through ref.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[0].pCorners, pSlabInfo36[0].pCorners);
                            // Merged slabs go into pSlabInfo before any of the halves' own slabs.
                            pSlabInfo.Add(pSlabAddTmp);
                            // Second merged slab, from index 1 of each half.
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 1's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[1].pCorners, pSlabInfo36[1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[2].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[2].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[2].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[2].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[2].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Third merged slab, from index 2 of each half.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[2].pCorners, pSlabInfo36[2].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 1 || st1 == 2)
                        {
                            // st1 1 or 2: two merged slabs, from indexes 0 and 1 of each half.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[0].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[0].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[0].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[0].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[0].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 0's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[0].pCorners, pSlabInfo36[0].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[1].pCorners, pSlabInfo36[1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 3)
                        {
                            // st1 3: only one merged slab, since span 0 starts and ends at its
                            // corners.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[0].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[0].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[0].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[0].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[0].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 0's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[0].pCorners, pSlabInfo36[0].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }

                        // The remaining slabs of each half are copied with new point objects. Half
                        // 14's take concrete and steel from span 1, half 36's from span 2.
                        for (int l = st2; l < pSlabInfo14.Count; l++)
                        {
                            // Half 14's remaining slabs, from index st2 on. Example: st2 3 and
                            // eight slabs in half 14 copy indexes 3 to 7.
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo14[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo14[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo14[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo14[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo14[l].m_fStairLiveLoad;
                            // Material comes from span 1, whatever the helper wrote into the slab.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[1].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[1].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[1].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[1].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[1].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[1].m_fConcreteThermalDilatation;
                            // A new corner list for the copy, filled with new point objects built
                            // from the half's points.
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo14[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo14[l].pCorners[j]));
                            }
                            // Appended after the merged slabs.
                            pSlabInfo.Add(pTmpSlab);
                        }
                        // Half 36's remaining slabs follow, after all of half 14's.
                        for (int l = st2; l < pSlabInfo36.Count; l++)
                        {
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo36[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo36[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo36[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo36[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo36[l].m_fStairLiveLoad;
                            // Material from span 2.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo36[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo36[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }

                        // All beams of both halves are kept, half 14's first.
                        for (int l = 0; l < pBeamEnd1_14.Count; l++)
                        {
                            // Beam pairs are copied with new point objects. Index l is read from
                            // both end lists, so each half's two beam lists must be the same
                            // length.
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_14[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_14[l]));
                        }
                        // Half 36's beams follow half 14's.
                        for (int l = 0; l < pBeamEnd1_36.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_36[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_36[l]));
                        }
                        // Only columns at indexes 1, 3, 4 and 6 of each half are kept, alternating
                        // half 14 then half 36. Each of the three column lists is guarded by its
                        // own count.
                        if(pColEnd1_14.Count>1)
                        {
                            // Index 1 of half 14. Each of the three column lists is appended only
                            // if it is long enough, so the caller's three lists stay aligned only
                            // while a half's three lists have equal length.
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[1]));
                        }
                        if (pColEnd2_14.Count > 1)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[1]));
                        }
                        if (pfColAngle14.Count > 1)
                        {
                            pfColAngle.Add(pfColAngle14[1]);
                        }
                        // Then index 1 of half 36.
                        if (pColEnd1_36.Count > 1)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[1]));
                        }
                        if (pColEnd2_36.Count > 1)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[1]));
                        }
                        if (pfColAngle36.Count > 1)
                        {
                            pfColAngle.Add(pfColAngle36[1]);
                        }
                        // Index 3 of each half.
                        if (pColEnd1_14.Count > 3)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[3]));
                        }
                        if (pColEnd2_14.Count > 3)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[3]));
                        }
                        if (pfColAngle14.Count > 3)
                        {
                            pfColAngle.Add(pfColAngle14[3]);
                        }
                        if (pColEnd1_36.Count > 3)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[3]));
                        }
                        if (pColEnd2_36.Count > 3)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[3]));
                        }
                        if (pfColAngle36.Count > 3)
                        {
                            pfColAngle.Add(pfColAngle36[3]);
                        }


                        // Index 4 of each half.
                        if (pColEnd1_14.Count > 4)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[4]));
                        }
                        if (pColEnd2_14.Count > 4)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[4]));
                        }
                        if (pfColAngle14.Count > 4)
                        {
                            pfColAngle.Add(pfColAngle14[4]);
                        }
                        if (pColEnd1_36.Count > 4)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[4]));
                        }
                        if (pColEnd2_36.Count > 4)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[4]));
                        }
                        if (pfColAngle36.Count > 4)
                        {
                            pfColAngle.Add(pfColAngle36[4]);
                        }

                        // Index 6 of each half. Columns at indexes 0, 2 and 5, and any beyond 6,
                        // are not copied in this case.
                        if (pColEnd1_14.Count > 6)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[6]));
                        }
                        if (pColEnd2_14.Count > 6)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[6]));
                        }
                        if (pfColAngle14.Count > 6)
                        {
                            pfColAngle.Add(pfColAngle14[6]);
                        }
                        if (pColEnd1_36.Count > 6)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[6]));
                        }
                        if (pColEnd2_36.Count > 6)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[6]));
                        }
                        if (pfColAngle36.Count > 6)
                        {
                            pfColAngle.Add(pfColAngle36[6]);
                        }
                        // Clear receives the two clone lists once the helpers and copies are done;
                        // m_cStairSpans is never passed to it.
                        Clear(ref cSpans14);
                        Clear(ref cSpans36);
                    }
                    // Slab order for case 8: merged span 0 slabs, then half 14's, then half 36's.
                    break;
                // Case 9: same cut as case 8, but the shared span is span 2, the last one. Half 14
                // runs span 0 then half of span 2, and half 36 runs span 1 then half of span 2.
                // The merged slabs are therefore the last st2 of each half, and the copied slabs
                // are the leading ones.
                case 9://平行L型直跑楼梯+平行
                    {
                        // The same four-step corner walk as case 8.
                        cornerNo1 = iStartNo;
                        // Locals of this block only.
                        int cornerNo1Old, cornerNo4Old;
                        if (bClockWise == true)
                        {
                            cornerNo2 = cornerNo1 - 1;
                            if (cornerNo2 < 0)
                            {
                                cornerNo2 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo3 = cornerNo1 + 1;
                            if (cornerNo3 == _pStairRoomCorner.Count)
                            {
                                cornerNo3 = 0;
                            }
                            cornerNo4 = cornerNo2 - 1;
                            if (cornerNo4 < 0)
                            {
                                cornerNo4 = _pStairRoomCorner.Count - 1;
                            }
                            // cornerNo1Old is one step past cornerNo4, as in case 8.
                            cornerNo1Old = cornerNo4 - 1;
                            if (cornerNo1Old < 0)
                            {
                                cornerNo1Old = _pStairRoomCorner.Count - 1;
                            }

                            cornerNo4Old = cornerNo1Old - 1;
                            if (cornerNo4Old < 0)
                            {
                                cornerNo4Old = _pStairRoomCorner.Count - 1;
                            }
                        }
                        else
                        {
                            cornerNo2 = cornerNo1 + 1;
                            if (cornerNo2 == _pStairRoomCorner.Count)
                            {
                                cornerNo2 = 0;
                            }
                            cornerNo3 = cornerNo1 - 1;
                            if (cornerNo3 < 0)
                            {
                                cornerNo3 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo4 = cornerNo2 + 1;
                            if (cornerNo4 == _pStairRoomCorner.Count)
                            {
                                cornerNo4 = 0;
                            }
                            cornerNo1Old = cornerNo4 + 1;
                            if (cornerNo1Old == _pStairRoomCorner.Count)
                            {
                                cornerNo1Old = 0;
                            }

                            cornerNo4Old = cornerNo1Old + 1;
                            if (cornerNo4Old == _pStairRoomCorner.Count)
                            {
                                cornerNo4Old = 0;
                            }
                        }
                        // The cut is laid exactly as in case 8.
                        CFloat3DPoint pBarrierCorner1 = new CFloat3DPoint();
                        CFloat3DPoint pBarrierCorner2 = new CFloat3DPoint();
                        // Midpoint of wall cornerNo2–cornerNo4, including z.
                        pBarrierCorner1.x = 0.5f * (_pStairRoomCorner[cornerNo2].x + _pStairRoomCorner[cornerNo4].x);
                        pBarrierCorner1.y = 0.5f * (_pStairRoomCorner[cornerNo2].y + _pStairRoomCorner[cornerNo4].y);
                        pBarrierCorner1.z = 0.5f * (_pStairRoomCorner[cornerNo2].z + _pStairRoomCorner[cornerNo4].z);
                        CFloat3DPoint pMid = new CFloat3DPoint();
                        CFloat3DPoint pMidTop22 = new CFloat3DPoint();
                        // Direction of that wall, used only to turn the cutting line across it.
                        fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y, _pStairRoomCorner[cornerNo4].x, _pStairRoomCorner[cornerNo4].y);
                        fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                        fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                        // One unit across the wall from the midpoint.
                        pBarrierCorner2.x = pBarrierCorner1.x - fSinAngle;
                        pBarrierCorner2.y = pBarrierCorner1.y + fCosAngle;
                        pBarrierCorner2.z = pBarrierCorner1.z;
                        float fCrossX = 0.0f;
                        float fCrossY = 0.0f;
                        // Crossing with the line through cornerNo1 and cornerNo1Old.
                        TGsGlobal.LineCrossPoint(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo1Old].x, _pStairRoomCorner[cornerNo1Old].y,
                            pBarrierCorner1.x, pBarrierCorner1.y, pBarrierCorner2.x, pBarrierCorner2.y, ref fCrossX, ref fCrossY);
                        // The cut point takes the midpoint's z.
                        pMid.x = fCrossX;
                        pMid.y = fCrossY;
                        pMid.z = pBarrierCorner1.z;
                        // A second object with the same values, for half 36.
                        pMidTop22.x = fCrossX;
                        pMidTop22.y = fCrossY;
                        pMidTop22.z = pBarrierCorner1.z;


                        // Other names for cornerNo1 and cornerNo1Old, as in case 8.
                        int cornerNo12 = cornerNo1;
                        int cornerNo36 = cornerNo1Old;
                        int iStartNo14, iStartNo36;
                        // Half outlines of new point objects.
                        List<CFloat3DPoint> pPlantTmpCorner14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pPlantTmpCorner36 = new List<CFloat3DPoint>();
                        // Half 14 keeps the caller's winding flag here.
                        Boolean bIsClockWise = bClockWise;
                        // Both half outlines start at a room corner (cornerNo1 or cornerNo1Old)
                        // rather than the cut point. Here half 14 gets bClockWise and half 36 the
                        // opposite flag, the reverse of case 8.
                        if (bIsClockWise)
                        {
                            // Half 14 with the flag true: cornerNo1, cornerNo3, cornerNo12, cut
                            // point, wall midpoint, cornerNo2. It starts at cornerNo1, so
                            // iStartNo14 0 names a room corner.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo3]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            iStartNo14 = 0;
                        }
                        else
                        {
                            // The same points in the other order after cornerNo1.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo3]));
                            iStartNo14 = 0;
                        }
                        // Half 36 gets the flag opposite to bClockWise.
                        bool bClockWise2;
                        // Half 36 gets the opposite flag.
                        if (bClockWise)
                        {
                            bClockWise2 = false;
                        }
                        else
                        {
                            bClockWise2 = true;
                        }
                        // Half 36 with the flag true: cornerNo1Old, cornerNo4Old, cornerNo36, cut
                        // point, wall midpoint, cornerNo4.
                        if (bClockWise2)
                        {
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            iStartNo36 = 0;
                        }
                        else
                        {
                            // The same points in the other order after cornerNo1Old.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4Old]));
                            iStartNo36 = 0;
                        }
                        // Per-half output lists, filled by the helpers.
                        List<CSlabInfoAboutStair> pSlabInfo14 = new List<CSlabInfoAboutStair>();
                        List<CSlabInfoAboutStair> pSlabInfo36 = new List<CSlabInfoAboutStair>();
                        List<CFloat3DPoint> pBeamEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_36 = new List<CFloat3DPoint>();
                        List<float> pfColAngle14 = new List<float>();
                        List<float> pfColAngle36 = new List<float>();

                        // The same st1 and st2 mapping as case 8, keyed on span 2's offsets
                        // because span 2 is the shared one.
                        int st1 = 0;
                        // Keyed on span 2, the shared flight.
                        int st2 = 0;
                        if (m_cStairSpans[2].m_fStartPos < 0.00001 && m_cStairSpans[2].m_fEndPos >= 0.00001)
                        {
                            st1 = 1;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[2].m_fStartPos >= 0.00001 && m_cStairSpans[2].m_fEndPos < 0.00001)
                        {
                            st1 = 2;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[2].m_fStartPos < 0.00001 && m_cStairSpans[2].m_fEndPos < 0.00001)
                        {
                            st1 = 3;
                            st2 = 1;
                        }
                        else
                        {
                            st1 = 0;
                            st2 = 3;
                        }

                        // Only the shared span 2 is halved; spans 0 and 1 keep their full width.
                        // Example: span 2 width 2400 gives 1200 in each half.
                        List<CStairSpan> cSpans14 = new List<CStairSpan>();
                        // Half 14: span 0 at full width, then the halved span 2.
                        CStairSpan cspantemp=(CStairSpan)m_cStairSpans[0].Clone();
                        cSpans14.Add(cspantemp);
                        cspantemp = (CStairSpan)m_cStairSpans[2].Clone();
                        // Half of span 2's width, on a clone.
                        cspantemp.m_fStairSlabWidth = m_cStairSpans[2].m_fStairSlabWidth * 0.5f;
                        cSpans14.Add(cspantemp);
                        List<CStairSpan> cSpans36 = new List<CStairSpan>();
                        // Half 36: span 1 at full width, then the halved span 2.
                        cspantemp = (CStairSpan)m_cStairSpans[1].Clone();
                        cSpans36.Add(cspantemp);
                        cspantemp = (CStairSpan)m_cStairSpans[2].Clone();
                        cspantemp.m_fStairSlabWidth = m_cStairSpans[2].m_fStairSlabWidth * 0.5f;
                        cSpans36.Add(cspantemp);
                        // The same helper as case 8. Half 14 gets bIsClockWise and half 36
                        // bClockWise2.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenPinXin(pPlantTmpCorner14, iStartNo14, bIsClockWise, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                                   fFirstSpanStartH, fLayerHeigh, cSpans14, ref pSlabInfo14, ref pBeamEnd1_14, ref pBeamEnd2_14, ref pColEnd1_14, ref pColEnd2_14, ref pfColAngle14);
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenPinXin(pPlantTmpCorner36, iStartNo36, bClockWise2, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                            fFirstSpanStartH, fLayerHeigh, cSpans36, ref pSlabInfo36, ref pBeamEnd1_36, ref pBeamEnd2_36, ref pColEnd1_36, ref pColEnd2_36, ref pfColAngle36);
                       
                        // Copies all but the last st2 slabs of each half. Half 14's take material
                        // from span 0, half 36's from span 1.
                        for (int l = 0; l < pSlabInfo14.Count - st2; l++)
                        {
                            // Example: st2 2 and five slabs in half 14 copy indexes 0 to 2. The
                            // bound Count − st2 is negative when a half has fewer than st2 slabs,
                            // and the loop then copies nothing.
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo14[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo14[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo14[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo14[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo14[l].m_fStairLiveLoad;
                            // Half 14's own slabs take material from span 0.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // New point objects for the copy.
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo14[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo14[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }
                        // Half 36's leading slabs, with span 1's material.
                        for (int l = 0; l < pSlabInfo36.Count - st2; l++)
                        {
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo36[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo36[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo36[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo36[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo36[l].m_fStairLiveLoad;
                            // Material from span 1.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[1].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[1].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[1].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[1].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[1].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[1].m_fConcreteThermalDilatation;
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo36[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo36[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }



                        // Merges the trailing slabs counted from the end (Count − 3 to Count − 1,
                        // as st1 requires); each half must hold at least st2 slabs.
                        if (st1 == 0)
                        {
                            // Merged slabs come after all copied ones here, the reverse of case
                            // 8's order.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            // The axis, thickness and loads come from half 36's slab at Count − 3.
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 3].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 3].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 3].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 3].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 3].m_fStairLiveLoad;
                            // Material from span 2, the shared flight.
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the two halves' slabs at Count − 3.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 3].pCorners, pSlabInfo36[pSlabInfo36.Count - 3].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            // Merged slab from Count − 2.
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 2].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the slabs at Count − 2.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 2].pCorners, pSlabInfo36[pSlabInfo36.Count - 2].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the slabs at Count − 1.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 1].pCorners, pSlabInfo36[pSlabInfo36.Count - 1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 1 || st1 == 2)
                        {
                            // st1 1 or 2: the last two slabs of each half are merged.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 2].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the slabs at Count − 2.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 2].pCorners, pSlabInfo36[pSlabInfo36.Count - 2].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 1].pCorners, pSlabInfo36[pSlabInfo36.Count - 1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 3)
                        {
                            // st1 3: only the last slab of each half is merged.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the last slabs.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 1].pCorners, pSlabInfo36[pSlabInfo36.Count - 1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        // All beams of half 14 with new point objects, then all of half 36's.
                        for (int l = 0; l < pBeamEnd1_14.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_14[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_14[l]));
                        }
                        for (int l = 0; l < pBeamEnd1_36.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_36[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_36[l]));
                        }
                        // Columns kept: indexes 0, 2, 5 and 7 of each half, alternating half 14
                        // then half 36.
                        if (pColEnd1_14.Count > 0)
                        {
                            // Columns at index 0 of each half come first. Unlike case 8, index 0
                            // is kept and index 1 is not.
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[0]));
                        }
                        if (pColEnd2_14.Count > 0)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[0]));
                        }
                        if (pfColAngle14.Count > 0)
                        {
                            pfColAngle.Add(pfColAngle14[0]);
                        }


                        // Index 0 of half 36.
                        if (pColEnd1_36.Count > 0)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[0]));
                        }
                        if (pColEnd2_36.Count > 0)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[0]));
                        }
                        if (pfColAngle36.Count > 0)
                        {
                            pfColAngle.Add(pfColAngle36[0]);
                        }


                        // Index 2 of each half.
                        if (pColEnd1_14.Count > 2)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[2]));
                        }
                        if (pColEnd2_14.Count > 2)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[2]));
                        }
                        if (pfColAngle14.Count > 2)
                        {
                            pfColAngle.Add(pfColAngle14[2]);
                        }

                        if (pColEnd1_36.Count > 2)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[2]));
                        }
                        if (pColEnd2_36.Count > 2)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[2]));
                        }
                        if (pfColAngle36.Count > 2)
                        {
                            pfColAngle.Add(pfColAngle36[2]);
                        }

                        // Index 5 of each half.
                        if (pColEnd1_14.Count > 5)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[5]));
                        }
                        if (pColEnd2_14.Count > 5)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[5]));
                        }
                        if (pfColAngle14.Count > 5)
                        {
                            pfColAngle.Add(pfColAngle14[5]);
                        }

                        if (pColEnd1_36.Count > 5)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[5]));
                        }
                        if (pColEnd2_36.Count > 5)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[5]));
                        }
                        if (pfColAngle36.Count > 5)
                        {
                            pfColAngle.Add(pfColAngle36[5]);
                        }


                        // Index 7 of each half. Indexes 1, 3, 4, 6 and any beyond 7 are not
                        // copied.
                        if (pColEnd1_14.Count > 7)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[7]));
                        }
                        if (pColEnd2_14.Count > 7)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[7]));
                        }
                        if (pfColAngle14.Count > 7)
                        {
                            pfColAngle.Add(pfColAngle14[7]);
                        }

                        if (pColEnd1_36.Count > 7)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[7]));
                        }
                        if (pColEnd2_36.Count > 7)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[7]));
                        }
                        if (pfColAngle36.Count > 7)
                        {
                            pfColAngle.Add(pfColAngle36[7]);
                        }
                        // The clone lists go to Clear after use.
                        Clear(ref cSpans14);
                        Clear(ref cSpans36);
                    }
                    // Slab order for case 9: half 14's leading slabs, half 36's leading slabs,
                    // then the merged span 2 slabs.
                    break;
                // Case 10: same cut as case 8, with the shared span 0 leading and merged first.
                // The halves use five-point outlines (no cornerNo4Old) and the
                // ForShuangFenZhuangJiao helper. Half 14 runs half of span 0 then span 1; half 36
                // runs half of span 0 then span 2.
                case 10://平行三梯段直跑楼梯+平行
                    {
                        // The walk stops at cornerNo1Old. Case 10 has no cornerNo4Old, so its half
                        // outlines have five points.
                        cornerNo1 = iStartNo;
                        // Local to this block.
                        int cornerNo1Old;
                        if (bClockWise == true)
                        {
                            cornerNo2 = cornerNo1 - 1;
                            if (cornerNo2 < 0)
                            {
                                cornerNo2 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo3 = cornerNo1 + 1;
                            if (cornerNo3 == _pStairRoomCorner.Count)
                            {
                                cornerNo3 = 0;
                            }
                            cornerNo4 = cornerNo2 - 1;
                            if (cornerNo4 < 0)
                            {
                                cornerNo4 = _pStairRoomCorner.Count - 1;
                            }
                            // One step past cornerNo4, wrapped.
                            cornerNo1Old = cornerNo4 - 1;
                            if (cornerNo1Old < 0)
                            {
                                cornerNo1Old = _pStairRoomCorner.Count - 1;
                            }

                        }
                        else
                        {
                            cornerNo2 = cornerNo1 + 1;
                            if (cornerNo2 == _pStairRoomCorner.Count)
                            {
                                cornerNo2 = 0;
                            }
                            cornerNo3 = cornerNo1 - 1;
                            if (cornerNo3 < 0)
                            {
                                cornerNo3 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo4 = cornerNo2 + 1;
                            if (cornerNo4 == _pStairRoomCorner.Count)
                            {
                                cornerNo4 = 0;
                            }
                            cornerNo1Old = cornerNo4 + 1;
                            if (cornerNo1Old == _pStairRoomCorner.Count)
                            {
                                cornerNo1Old = 0;
                            }

                        }
                        // The cut is laid as in case 8.
                        CFloat3DPoint pBarrierCorner1 = new CFloat3DPoint();
                        CFloat3DPoint pBarrierCorner2 = new CFloat3DPoint();
                        // Midpoint of wall cornerNo2–cornerNo4.
                        pBarrierCorner1.x = 0.5f * (_pStairRoomCorner[cornerNo2].x + _pStairRoomCorner[cornerNo4].x);
                        pBarrierCorner1.y = 0.5f * (_pStairRoomCorner[cornerNo2].y + _pStairRoomCorner[cornerNo4].y);
                        pBarrierCorner1.z = 0.5f * (_pStairRoomCorner[cornerNo2].z + _pStairRoomCorner[cornerNo4].z);
                        CFloat3DPoint pMid = new CFloat3DPoint();
                        CFloat3DPoint pMidTop22 = new CFloat3DPoint();
                        // Its direction turns the cutting line.
                        fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y, _pStairRoomCorner[cornerNo4].x, _pStairRoomCorner[cornerNo4].y);
                        fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                        fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                        // One unit across the wall.
                        pBarrierCorner2.x = pBarrierCorner1.x - fSinAngle;
                        pBarrierCorner2.y = pBarrierCorner1.y + fCosAngle;
                        pBarrierCorner2.z = pBarrierCorner1.z;
                        float fCrossX = 0.0f;
                        float fCrossY = 0.0f;
                        // Crossing with the line through cornerNo1 and cornerNo1Old.
                        TGsGlobal.LineCrossPoint(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo1Old].x, _pStairRoomCorner[cornerNo1Old].y,
                            pBarrierCorner1.x, pBarrierCorner1.y, pBarrierCorner2.x, pBarrierCorner2.y, ref fCrossX, ref fCrossY);
                        pMid.x = fCrossX;
                        pMid.y = fCrossY;
                        pMid.z = pBarrierCorner1.z;
                        pMidTop22.x = fCrossX;
                        pMidTop22.y = fCrossY;
                        pMidTop22.z = pBarrierCorner1.z;


                        // Other names for cornerNo1 and cornerNo1Old.
                        int cornerNo12 = cornerNo1;
                        int cornerNo36 = cornerNo1Old;
                        int iStartNo14, iStartNo36;
                        List<CFloat3DPoint> pPlantTmpCorner14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pPlantTmpCorner36 = new List<CFloat3DPoint>();
                        // Half 14 gets the opposite flag.
                        bool bClockWise2;
                        if (bClockWise)
                        {
                            bClockWise2 = false;
                        }
                        else
                        {
                            bClockWise2 = true;
                        }
                        // As in case 8, half 14 gets the opposite winding flag and both outlines
                        // start at the cut point.
                        if (bClockWise2)
                        {
                            // Half 14 with the flag true: cut point, cornerNo12, cornerNo1,
                            // cornerNo2, wall midpoint.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            iStartNo14 = 0;
                        }
                        else
                        {
                            // The same points in the other order after the cut point.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            iStartNo14 = 0;
                        }
                        // Half 36 keeps the caller's flag.
                        Boolean bIsClockWise = bClockWise;
                        if (bIsClockWise)
                        {
                            // Half 36 with the flag true: cut point, cornerNo36, cornerNo1Old,
                            // cornerNo4, wall midpoint.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            iStartNo36 = 0;
                        }
                        else
                        {
                            // The same points in the other order after the cut point.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1Old]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            iStartNo36 = 0;
                        }
                        // Per-half outputs for the ForShuangFenZhuangJiao helper.
                        List<CSlabInfoAboutStair> pSlabInfo14 = new List<CSlabInfoAboutStair>();
                        List<CSlabInfoAboutStair> pSlabInfo36 = new List<CSlabInfoAboutStair>();
                        List<CFloat3DPoint> pBeamEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_36 = new List<CFloat3DPoint>();
                        List<float> pfColAngle14 = new List<float>();
                        List<float> pfColAngle36 = new List<float>();

                        // Same st1 and st2 mapping as case 8, keyed on span 0's offsets.
                        int st1 = 0;
                        int st2 = 0;
                        // Keyed on span 0, the shared flight.
                        if (m_cStairSpans[0].m_fStartPos < 0.00001 && m_cStairSpans[0].m_fEndPos >= 0.00001)
                        {
                            st1 = 1;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[0].m_fStartPos >= 0.00001 && m_cStairSpans[0].m_fEndPos < 0.00001)
                        {
                            st1 = 2;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[0].m_fStartPos < 0.00001 && m_cStairSpans[0].m_fEndPos < 0.00001)
                        {
                            st1 = 3;
                            st2 = 1;
                        }
                        else
                        {
                            st1 = 0;
                            st2 = 3;
                        }

                        // Span 0 is cloned and halved for each half; spans 1 and 2 are cloned
                        // unchanged.
                        List<CStairSpan> cSpans14 = new List<CStairSpan>();
                        CStairSpan cspantemp = (CStairSpan)m_cStairSpans[0].Clone();
                        // Half of span 0's width on a clone. Example: width 3000 gives 1500 in
                        // each half.
                        cspantemp.m_fStairSlabWidth = m_cStairSpans[0].m_fStairSlabWidth * 0.5f;
                        cSpans14.Add(cspantemp);
                        // Span 1 at full width for half 14.
                        cspantemp = (CStairSpan)m_cStairSpans[1].Clone();
                        cSpans14.Add(cspantemp);
                        List<CStairSpan> cSpans36 = new List<CStairSpan>();
                        // A second clone of span 0, halved, for half 36.
                        cspantemp = (CStairSpan)m_cStairSpans[0].Clone();
                        cspantemp.m_fStairSlabWidth = m_cStairSpans[0].m_fStairSlabWidth * 0.5f;
                        cSpans36.Add(cspantemp);
                        cspantemp = (CStairSpan)m_cStairSpans[2].Clone();
                        cSpans36.Add(cspantemp);

                        // Each half is built with its own spans and output lists; their results
                        // are combined only after both calls return.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenZhuangJiao(pPlantTmpCorner14, iStartNo14, bClockWise2, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                                   fFirstSpanStartH, fLayerHeigh, cSpans14, ref pSlabInfo14, ref pBeamEnd1_14, ref pBeamEnd2_14, ref pColEnd1_14, ref pColEnd2_14, ref pfColAngle14);
                        // Half 36 gets bIsClockWise, the caller's flag, as in case 8.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenZhuangJiao(pPlantTmpCorner36, iStartNo36, bIsClockWise, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                            fFirstSpanStartH, fLayerHeigh, cSpans36, ref pSlabInfo36, ref pBeamEnd1_36, ref pBeamEnd2_36, ref pColEnd1_36, ref pColEnd2_36, ref pfColAngle36);
                       
                        // Merged slabs come first, as in case 8.
                        if (st1 == 0)
                        {
                            // Axis, thickness and loads from half 36's first slab.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[0].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[0].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[0].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[0].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[0].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 0's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[0].pCorners, pSlabInfo36[0].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            // Merged slab from index 1.
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 1's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[1].pCorners, pSlabInfo36[1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            // The third merged slab is added only when both halves produced more
                            // than two slabs.
                            if (pSlabInfo14.Count > 2 && pSlabInfo36.Count > 2)
                            {
                                // If either half has two or fewer slabs, this third merge is
                                // skipped. The copy loops below still start at st2 3, so no slab
                                // at index 2 is copied either.
                                pSlabAddTmp = new CSlabInfoAboutStair();
                                pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[2].m_cAxis1Vect.x;
                                pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[2].m_cAxis1Vect.y;
                                pSlabAddTmp.m_fThick = pSlabInfo36[2].m_fThick;
                                pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[2].m_fStairDeadLoad;
                                pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[2].m_fStairLiveLoad;
                                pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                                pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                                pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                                pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                                pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                                pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                                // Combines index 2's corners.
                                Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[2].pCorners, pSlabInfo36[2].pCorners);
                                pSlabInfo.Add(pSlabAddTmp);
                            }
                        }
                        else if (st1 == 1 || st1 == 2)
                        {
                            // st1 1 or 2: two merged slabs.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[0].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[0].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[0].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[0].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[0].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 0's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[0].pCorners, pSlabInfo36[0].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[1].pCorners, pSlabInfo36[1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 3)
                        {
                            // st1 3: one merged slab.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[0].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[0].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[0].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[0].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[0].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            // Combines index 0's corners.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[0].pCorners, pSlabInfo36[0].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }

                        // Half 14's remaining slabs, with span 1's material.
                        for (int l = st2; l < pSlabInfo14.Count; l++)
                        {
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo14[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo14[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo14[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo14[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo14[l].m_fStairLiveLoad;
                            // Material from span 1.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[1].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[1].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[1].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[1].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[1].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[1].m_fConcreteThermalDilatation;
                            // New point objects for the copy.
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo14[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo14[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }
                        // Half 36's remaining slabs, with span 2's material.
                        for (int l = st2; l < pSlabInfo36.Count; l++)
                        {
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo36[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo36[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo36[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo36[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo36[l].m_fStairLiveLoad;
                            // Material from span 2.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo36[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo36[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }

                        // All beams, half 14 first, with new point objects.
                        for (int l = 0; l < pBeamEnd1_14.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_14[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_14[l]));
                        }
                        // Then half 36's beams.
                        for (int l = 0; l < pBeamEnd1_36.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_36[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_36[l]));
                        }
                        // Columns kept: indexes 1 and 3 of each half, then every column from index
                        // 4 on, with all of half 14's before half 36's.
                        if (pColEnd1_14.Count > 1)
                        {
                            // Index 1 of each half, each list guarded by its own count.
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[1]));
                        }
                        if (pColEnd2_14.Count > 1)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[1]));
                        }
                        if (pfColAngle14.Count > 1)
                        {
                            pfColAngle.Add(pfColAngle14[1]);
                        }

                        // Index 1 of half 36.
                        if (pColEnd1_36.Count > 1)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[1]));
                        }
                        if (pColEnd2_36.Count > 1)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[1]));
                        }
                        if (pfColAngle36.Count > 1)
                        {
                            pfColAngle.Add(pfColAngle36[1]);
                        }

                        // Index 3 of each half.
                        if (pColEnd1_14.Count > 3)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[3]));
                        }
                        if (pColEnd2_14.Count > 3)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[3]));
                        }
                        if (pfColAngle14.Count > 3)
                        {
                            pfColAngle.Add(pfColAngle14[3]);
                        }

                        // Index 3 of half 36.
                        if (pColEnd1_36.Count > 3)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[3]));
                        }
                        if (pColEnd2_36.Count > 3)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[3]));
                        }
                        if (pfColAngle36.Count > 3)
                        {
                            pfColAngle.Add(pfColAngle36[3]);
                        }

                        // This loop reads pColEnd2_14 and pfColAngle14 with pColEnd1_14's count as
                        // the bound, so the helper's three column lists must have equal length;
                        // the next loop relies on the same for half 36.
                        for (int l = 4; l < pColEnd1_14.Count; l++)
                        {
                            // Example: seven columns in half 14 copy indexes 4, 5 and 6 here.
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[l]));
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[l]));
                            pfColAngle.Add(pfColAngle14[l]);
                        }

                        // Half 36's columns from index 4 on follow half 14's.
                        for (int l = 4; l < pColEnd1_36.Count; l++)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[l]));
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[l]));
                            pfColAngle.Add(pfColAngle36[l]);
                        }

                        // The clone lists go to Clear after use.
                        Clear(ref cSpans14);
                        Clear(ref cSpans36);
                    }
                    // Slab order for case 10: merged span 0 slabs, then half 14's, then half 36's.
                    break;
                // Case 11: the cut runs from the middle of wall cornerNo1–cornerNo2 across to the
                // line through cornerNo3 and cornerNo4. Half 14 runs span 0 then span 2, and half
                // 36 runs span 1 then span 2. The shared span 2 comes last and is merged back as
                // in case 9.
                case 11://平行三梯段直跑楼梯+平行
                    {
                        // Only cornerNo1 to cornerNo4 are needed, because the cut runs across the
                        // start wall rather than a far wall.
                        cornerNo1 = iStartNo;
                        // The same walk as case 0.
                        if (bClockWise == true)
                        {
                            cornerNo2 = cornerNo1 - 1;
                            if (cornerNo2 < 0)
                            {
                                cornerNo2 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo3 = cornerNo1 + 1;
                            if (cornerNo3 == _pStairRoomCorner.Count)
                            {
                                cornerNo3 = 0;
                            }
                            // Two steps from cornerNo1, wrapped.
                            cornerNo4 = cornerNo2 - 1;
                            if (cornerNo4 < 0)
                            {
                                cornerNo4 = _pStairRoomCorner.Count - 1;
                            }
                        }
                        else
                        {
                            cornerNo2 = cornerNo1 + 1;
                            if (cornerNo2 == _pStairRoomCorner.Count)
                            {
                                cornerNo2 = 0;
                            }
                            cornerNo3 = cornerNo1 - 1;
                            if (cornerNo3 < 0)
                            {
                                cornerNo3 = _pStairRoomCorner.Count - 1;
                            }
                            cornerNo4 = cornerNo2 + 1;
                            if (cornerNo4 == _pStairRoomCorner.Count)
                            {
                                cornerNo4 = 0;
                            }
                        }
                        // Two points on the cutting line, as in case 8.
                        CFloat3DPoint pBarrierCorner1 = new CFloat3DPoint();
                        CFloat3DPoint pBarrierCorner2 = new CFloat3DPoint();
                        // Midpoint of the wall cornerNo1–cornerNo2, including z; the cutting line
                        // starts here.
                        pBarrierCorner1.x = 0.5f * (_pStairRoomCorner[cornerNo1].x + _pStairRoomCorner[cornerNo2].x);
                        pBarrierCorner1.y = 0.5f * (_pStairRoomCorner[cornerNo1].y + _pStairRoomCorner[cornerNo2].y);
                        pBarrierCorner1.z = 0.5f * (_pStairRoomCorner[cornerNo1].z + _pStairRoomCorner[cornerNo2].z);
                        CFloat3DPoint pMid = new CFloat3DPoint();
                        CFloat3DPoint pMidTop22 = new CFloat3DPoint();
                        // Direction of the start wall cornerNo1–cornerNo2; its cosine and sine
                        // turn the cutting line across it.
                        fAngle = CyriLin.GetAngle(_pStairRoomCorner[cornerNo1].x, _pStairRoomCorner[cornerNo1].y, _pStairRoomCorner[cornerNo2].x, _pStairRoomCorner[cornerNo2].y);
                        fCosAngle = (float)Math.Cos(fAngle * Math.PI / 180.0);
                        fSinAngle = (float)Math.Sin(fAngle * Math.PI / 180.0);

                        // One unit across the start wall from its midpoint. Example: corners (0,
                        // 0) and (4000, 0) give a midpoint of (2000, 0) and a second point of
                        // (2000, 1).
                        pBarrierCorner2.x = pBarrierCorner1.x - fSinAngle;
                        pBarrierCorner2.y = pBarrierCorner1.y + fCosAngle;
                        pBarrierCorner2.z = pBarrierCorner1.z;
                        float fCrossX = 0.0f;
                        float fCrossY = 0.0f;
                        // pMid is where the cutting line meets the line through cornerNo3 and
                        // cornerNo4.
                        TGsGlobal.LineCrossPoint(_pStairRoomCorner[cornerNo3].x, _pStairRoomCorner[cornerNo3].y, _pStairRoomCorner[cornerNo4].x, _pStairRoomCorner[cornerNo4].y,
                            pBarrierCorner1.x, pBarrierCorner1.y, pBarrierCorner2.x, pBarrierCorner2.y, ref fCrossX, ref fCrossY);
                        // The cut point takes the midpoint's z.
                        pMid.x = fCrossX;
                        pMid.y = fCrossY;
                        pMid.z = pBarrierCorner1.z;
                        // A second object with the same values, for half 36.
                        pMidTop22.x = fCrossX;
                        pMidTop22.y = fCrossY;
                        pMidTop22.z = pBarrierCorner1.z;


                        // Here cornerNo12 and cornerNo36 are cornerNo3 and cornerNo4, not
                        // cornerNo1 and cornerNo1Old as in cases 8 to 10.
                        int cornerNo12 = cornerNo3;
                        int cornerNo36 = cornerNo4;
                        // Both start indexes end up 0.
                        int iStartNo14, iStartNo36;
                        List<CFloat3DPoint> pPlantTmpCorner14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pPlantTmpCorner36 = new List<CFloat3DPoint>();
                        // Half 14 keeps the caller's flag, as in case 9.
                        Boolean bIsClockWise = bClockWise;
                        if (bIsClockWise)
                        {
                            // Half 14 with the flag true: cornerNo1, cornerNo3, cornerNo12, cut
                            // point, wall midpoint. It starts at cornerNo1 and ends on the middle
                            // of the start wall.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo3]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            iStartNo14 = 0;
                        }
                        else
                        {
                            // The same points in the other order after cornerNo1.
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo1]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(pMid));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo12]));
                            pPlantTmpCorner14.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo3]));
                            iStartNo14 = 0;
                        }
                        // Half 36 gets the opposite flag.
                        bool bClockWise2;
                        if (bClockWise)
                        {
                            bClockWise2 = false;
                        }
                        else
                        {
                            bClockWise2 = true;
                        }
                        if (bClockWise2)
                        {
                            // Half 36 with the flag true: cornerNo2, cornerNo4, cornerNo36, cut
                            // point, wall midpoint, starting from the other end of the start wall.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            iStartNo36 = 0;
                        }
                        else
                        {
                            // The same points in the other order after cornerNo2.
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo2]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pBarrierCorner1));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(pMidTop22));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo36]));
                            pPlantTmpCorner36.Add(new CFloat3DPoint(_pStairRoomCorner[cornerNo4]));
                            iStartNo36 = 0;
                        }
                        // Per-half output lists.
                        List<CSlabInfoAboutStair> pSlabInfo14 = new List<CSlabInfoAboutStair>();
                        List<CSlabInfoAboutStair> pSlabInfo36 = new List<CSlabInfoAboutStair>();
                        List<CFloat3DPoint> pBeamEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pBeamEnd2_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_14 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd1_36 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> pColEnd2_36 = new List<CFloat3DPoint>();
                        List<float> pfColAngle14 = new List<float>();
                        List<float> pfColAngle36 = new List<float>();

                        // Same st1 and st2 mapping as case 8, keyed on span 2's offsets.
                        int st1 = 0;
                        int st2 = 0;
                        // Keyed on span 2, the shared flight.
                        if (m_cStairSpans[2].m_fStartPos < 0.00001 && m_cStairSpans[2].m_fEndPos >= 0.00001)
                        {
                            st1 = 1;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[2].m_fStartPos >= 0.00001 && m_cStairSpans[2].m_fEndPos < 0.00001)
                        {
                            st1 = 2;
                            st2 = 2;
                        }
                        else if (m_cStairSpans[2].m_fStartPos < 0.00001 && m_cStairSpans[2].m_fEndPos < 0.00001)
                        {
                            st1 = 3;
                            st2 = 1;
                        }
                        else
                        {
                            st1 = 0;
                            st2 = 3;
                        }

                        // Span 0 goes to half 14 and span 1 to half 36 at full width; only the
                        // shared span 2 is narrowed.
                        List<CStairSpan> cSpans14 = new List<CStairSpan>();
                        CStairSpan cspantemp = (CStairSpan)m_cStairSpans[0].Clone();
                        // Span 0 at full width for half 14.
                        cSpans14.Add(cspantemp);
                        cspantemp = (CStairSpan)m_cStairSpans[2].Clone();
                        // The shared flight's width in each half is half of span 2's width.
                        // Example: span 2 width 2000 gives 1000 in each half.
                        cspantemp.m_fStairSlabWidth = m_cStairSpans[2].m_fStairSlabWidth * 0.5f;
                        // The halved span 2 follows span 0 in half 14.
                        cSpans14.Add(cspantemp);
                        List<CStairSpan> cSpans36 = new List<CStairSpan>();
                        // Span 1 at full width for half 36.
                        cspantemp = (CStairSpan)m_cStairSpans[1].Clone();
                        cSpans36.Add(cspantemp);
                        cspantemp = (CStairSpan)m_cStairSpans[2].Clone();
                        cspantemp.m_fStairSlabWidth = m_cStairSpans[2].m_fStairSlabWidth * 0.5f;
                        // The halved span 2 follows span 1 in half 36.
                        cSpans36.Add(cspantemp);

                        // Half 14 with the caller's flag, through the ForShuangFenZhuangJiao
                        // helper.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenZhuangJiao(pPlantTmpCorner14, iStartNo14, bIsClockWise, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                                   fFirstSpanStartH, fLayerHeigh, cSpans14, ref pSlabInfo14, ref pBeamEnd1_14, ref pBeamEnd2_14, ref pColEnd1_14, ref pColEnd2_14, ref pfColAngle14);
                        // Half 36 with the opposite flag.
                        OutSlabBeamInfo_A_PingXinLiangPao_ForShuangFenZhuangJiao(pPlantTmpCorner36, iStartNo36, bClockWise2, fPlainSlabThick, fPlainDeadLoad, fPlainLiveLoad,
                            fFirstSpanStartH, fLayerHeigh, cSpans36, ref pSlabInfo36, ref pBeamEnd1_36, ref pBeamEnd2_36, ref pColEnd1_36, ref pColEnd2_36, ref pfColAngle36);
                        

                        // Half 14's leading slabs, with span 0's material; the loop copies nothing
                        // if the half has fewer than st2 slabs.
                        for (int l = 0; l < pSlabInfo14.Count - st2; l++)
                        {
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo14[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo14[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo14[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo14[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo14[l].m_fStairLiveLoad;
                            // Material from span 0.
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[0].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[0].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[0].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[0].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[0].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[0].m_fConcreteThermalDilatation;
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo14[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo14[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }
                        // Half 36's leading slabs, with span 1's material.
                        for (int l = 0; l < pSlabInfo36.Count - st2; l++)
                        {
                            CSlabInfoAboutStair pTmpSlab = new CSlabInfoAboutStair();
                            pTmpSlab.m_cAxis1Vect.x = pSlabInfo36[l].m_cAxis1Vect.x;
                            pTmpSlab.m_cAxis1Vect.y = pSlabInfo36[l].m_cAxis1Vect.y;
                            pTmpSlab.m_fThick = pSlabInfo36[l].m_fThick;
                            pTmpSlab.m_fStairDeadLoad = pSlabInfo36[l].m_fStairDeadLoad;
                            pTmpSlab.m_fStairLiveLoad = pSlabInfo36[l].m_fStairLiveLoad;
                            pTmpSlab.m_chConcreteClass = m_cStairSpans[1].m_chConcreteClass;
                            pTmpSlab.m_fMainSteel = m_cStairSpans[1].m_fMainSteel;
                            pTmpSlab.m_fHoopSteel = m_cStairSpans[1].m_fHoopSteel;
                            pTmpSlab.m_fProtectThick = m_cStairSpans[1].m_fProtectThick;
                            pTmpSlab.m_fConcreteRou = m_cStairSpans[1].m_fConcreteRou;
                            pTmpSlab.m_fConcreteThermalDilatation = m_cStairSpans[1].m_fConcreteThermalDilatation;
                            pTmpSlab.pCorners = new List<CFloat3DPoint>();
                            for (int j = 0; j < pSlabInfo36[l].pCorners.Count; j++)
                            {
                                pTmpSlab.pCorners.Add(new CFloat3DPoint(pSlabInfo36[l].pCorners[j]));
                            }
                            pSlabInfo.Add(pTmpSlab);
                        }

                        // Merged slabs come after the copied ones, as in case 9.
                        if (st1 == 0)
                        {
                            // Axis, thickness and loads from half 36's slab at Count − 3.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 3].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 3].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 3].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 3].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 3].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the slabs at Count − 3.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 3].pCorners, pSlabInfo36[pSlabInfo36.Count - 3].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            // Merged slab from Count − 2.
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 2].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 2].pCorners, pSlabInfo36[pSlabInfo36.Count - 2].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);

                            // Merged slab from Count − 1.
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 1].pCorners, pSlabInfo36[pSlabInfo36.Count - 1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 1 || st1 == 2)
                        {
                            // st1 1 or 2: the last two slabs of each half are merged.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 2].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 2].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 2].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the slabs at Count − 2.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 2].pCorners, pSlabInfo36[pSlabInfo36.Count - 2].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                            pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 1].pCorners, pSlabInfo36[pSlabInfo36.Count - 1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);
                        }
                        else if (st1 == 3)
                        {
                            // st1 3: only the last slab of each half is merged.
                            CSlabInfoAboutStair pSlabAddTmp = new CSlabInfoAboutStair();
                            pSlabAddTmp.m_cAxis1Vect.x = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.x;
                            pSlabAddTmp.m_cAxis1Vect.y = pSlabInfo36[pSlabInfo36.Count - 1].m_cAxis1Vect.y;
                            pSlabAddTmp.m_fThick = pSlabInfo36[pSlabInfo36.Count - 1].m_fThick;
                            pSlabAddTmp.m_fStairDeadLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairDeadLoad;
                            pSlabAddTmp.m_fStairLiveLoad = pSlabInfo36[pSlabInfo36.Count - 1].m_fStairLiveLoad;
                            pSlabAddTmp.m_chConcreteClass = m_cStairSpans[2].m_chConcreteClass;
                            pSlabAddTmp.m_fMainSteel = m_cStairSpans[2].m_fMainSteel;
                            pSlabAddTmp.m_fHoopSteel = m_cStairSpans[2].m_fHoopSteel;
                            pSlabAddTmp.m_fProtectThick = m_cStairSpans[2].m_fProtectThick;
                            pSlabAddTmp.m_fConcreteRou = m_cStairSpans[2].m_fConcreteRou;
                            pSlabAddTmp.m_fConcreteThermalDilatation = m_cStairSpans[2].m_fConcreteThermalDilatation;
                            // Combines the last slabs.
                            Merge2Slab(ref pSlabAddTmp.pCorners, pSlabInfo14[pSlabInfo14.Count - 1].pCorners, pSlabInfo36[pSlabInfo36.Count - 1].pCorners);
                            pSlabInfo.Add(pSlabAddTmp);

                        }
                        // All beams, half 14 first.
                        for (int l = 0; l < pBeamEnd1_14.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_14[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_14[l]));
                        }
                        // Then half 36's beams.
                        for (int l = 0; l < pBeamEnd1_36.Count; l++)
                        {
                            pBeamEnd1.Add(new CFloat3DPoint(pBeamEnd1_36[l]));
                            pBeamEnd2.Add(new CFloat3DPoint(pBeamEnd2_36[l]));
                        }

                        // Columns kept: indexes 0 to 3 of half 14, then 0 to 3 of half 36, then
                        // indexes 5 and 7 of each half, alternating halves.
                        for (int l = 0; l < 4; l++)
                        {
                            // Example: half 14 with three columns contributes indexes 0 to 2 here
                            // and nothing at index 3.
                            if (pColEnd1_14.Count > l)
                            {
                                pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[l]));
                            }
                            if (pColEnd2_14.Count > l)
                            {
                                pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[l]));
                            }
                            if (pfColAngle14.Count > l)
                            {
                                pfColAngle.Add(pfColAngle14[l]);
                            }
                        }
                        // Indexes 0 to 3 of half 36 follow all four of half 14's.
                        for (int l = 0; l < 4; l++)
                        {
                            if (pColEnd1_36.Count > l)
                            {
                                pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[l]));
                            }
                            if (pColEnd2_36.Count > l)
                            {
                                pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[l]));
                            }
                            if (pfColAngle36.Count > l)
                            {
                                pfColAngle.Add(pfColAngle36[l]);
                            }
                        }

                        // Index 5 of each half.
                        if (pColEnd1_14.Count > 5)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[5]));
                        }
                        if (pColEnd2_14.Count > 5)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[5]));
                        }
                        if (pfColAngle14.Count > 5)
                        {
                            pfColAngle.Add(pfColAngle14[5]);
                        }

                        if (pColEnd1_36.Count > 5)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[5]));
                        }
                        if (pColEnd2_36.Count > 5)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[5]));
                        }
                        if (pfColAngle36.Count > 5)
                        {
                            pfColAngle.Add(pfColAngle36[5]);
                        }


                        // Index 7 of each half. Index 4, index 6 and any beyond 7 are not copied.
                        if (pColEnd1_14.Count > 7)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_14[7]));
                        }
                        if (pColEnd2_14.Count > 7)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_14[7]) );
                        }
                        if (pfColAngle14.Count > 7)
                        {
                            pfColAngle.Add(pfColAngle14[7]);
                        }

                        if (pColEnd1_36.Count > 7)
                        {
                            pColEnd1.Add(new CFloat3DPoint(pColEnd1_36[7]));
                        }
                        if (pColEnd2_36.Count > 7)
                        {
                            pColEnd2.Add(new CFloat3DPoint(pColEnd2_36[7]));
                        }
                        if (pfColAngle36.Count > 7)
                        {
                            pfColAngle.Add(pfColAngle36[7]);
                        }
                        // The clone lists go to Clear after use.
                        Clear(ref cSpans14);
                        Clear(ref cSpans36);
                    }
                    // Slab order for case 11: half 14's leading slabs, half 36's leading slabs,
                    // then the merged span 2 slabs.
                    break;
                // An unknown type shows a message box, adds nothing to the cleared outputs, and
                // still returns true.
                default:
                    // The message box is modal, so the call waits until the user closes it; the
                    // caller then gets true and the six emptied lists.
                    System.Windows.Forms.MessageBox.Show("未知的楼梯类型","提示");
                    // Falls through to the shared return with nothing appended.
                    break;
            }

            // The return value does not report whether any slab was produced; callers have to look
            // at pSlabInfo.
            return true;
        }
    }
}
