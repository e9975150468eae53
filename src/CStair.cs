/*
 * Builds stair geometry: closed corner polygons for landing and flight slabs, the beam and columns
 * that run from a point to the stair room outline, and the two flights of two stair layouts. The
 * two corner methods intersect each boundary segment with the next one in cyclic order and drop
 * near duplicates. They pass the points to CanFormSlab, put them through PolygonClockWise and
 * PolygonChangeWise, and append a slab only when more than two corners remain. The beam method
 * walks the room outline from iStartNo in the chosen direction and stops at the first edge the
 * beam line reaches. The two init methods clear the span list and add two spans, each half the
 * floor height, on corners two steps apart. Equality tests use a fixed 1e-05 tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GsNetTools;

namespace PrivoNia
{
    public partial class CStair : ICloneable
    {
        
        /// <summary>
        /// 根据平台的起始与终止，得到平台板的各个边
        /// </summary>
        /// <param name="iPlateBoundNum"></param>
        /// <param name="pEnd1"></param>
        /// <param name="pEnd2"></param>
        /// <param name="fZ"></param>
        /// <param name="pSlabInfo"></param>
        /// <returns></returns>
        private bool GetAPlantCorner(int iPlateBoundNum, List<CFloat2DPoint> pEnd1, List<CFloat2DPoint> pEnd2, float fZ, ref List<CSlabInfoAboutStair> pSlabInfo)
        {
            // The crossing coordinates and newPoint are reused across iterations, so each accepted
            // corner must be copied before it is stored.
            float fCrossX = 0.0f, fCrossY = 0.0f;
            int i, j, k;
            CFloat3DPoint newPoint = new CFloat3DPoint();

            // Collects the distinct corners found so far. CanFormSlab may rewrite it through ref
            // before it becomes a slab.
            List<CFloat3DPoint> pTmpCorners = new List<CFloat3DPoint>();

            // Segment i joins segment j = i + 1, and the last segment wraps to the first. With 4
            // segments the pairs are 0-1, 1-2, 2-3 and 3-0, so at most 4 corners come out.
            for (i = 0; i < iPlateBoundNum; i++)
            {
                j = i + 1;
                if (j == iPlateBoundNum)
                    j = 0;

                // 得到平板交叉点
                if (!TGsGlobal.LineCrossPoint(pEnd1[i].x, pEnd1[i].y,
                                     pEnd2[i].x, pEnd2[i].y,
                                     pEnd1[j].x, pEnd1[j].y,
                                     pEnd2[j].x, pEnd2[j].y,
                                    ref fCrossX, ref fCrossY))
                {
                    // When LineCrossPoint reports no crossing (for example, collinear segments), a
                    // shared endpoint stands in for the corner. The four end pairings are tested
                    // in order and the first match wins.
                    if ((Math.Abs(pEnd1[i].x - pEnd1[j].x) < 1e-05) &&
                        (Math.Abs(pEnd1[i].y - pEnd1[j].y) < 1e-05))
                    {
                        fCrossX = pEnd1[i].x;
                        fCrossY = pEnd1[i].y;
                    }
                    else if ((Math.Abs(pEnd1[i].x - pEnd2[j].x) < 1e-05) &&
                             (Math.Abs(pEnd1[i].y - pEnd2[j].y) < 1e-05))
                    {
                        fCrossX = pEnd1[i].x;
                        fCrossY = pEnd1[i].y;
                    }
                    else if ((Math.Abs(pEnd2[i].x - pEnd1[j].x) < 1e-05) &&
                             (Math.Abs(pEnd2[i].y - pEnd1[j].y) < 1e-05))
                    {
                        fCrossX = pEnd2[i].x;
                        fCrossY = pEnd2[i].y;
                    }
                    else if ((Math.Abs(pEnd2[i].x - pEnd2[j].x) < 1e-05) &&
                             (Math.Abs(pEnd2[i].y - pEnd2[j].y) < 1e-05))
                    {
                        fCrossX = pEnd2[i].x;
                        fCrossY = pEnd2[i].y;
                    }
                    else
                    {
                        // Segments that neither cross nor touch add no corner for this pair. That
                        // can leave fewer than three points and make the method return false.
                        continue;
                    }
                }

                // All corners of a landing share the single height fZ, so the slab is flat.
                newPoint.x = fCrossX;
                newPoint.y = fCrossY;
                newPoint.z = fZ;

                // Linear scan for a stored corner within 1e-05 on x, y and z. If the loop ends
                // without a break, k equals Count, which the next test uses to detect a new point.
                for (k = 0; k < pTmpCorners.Count; k++)
                {
                    if ((Math.Abs(pTmpCorners[k].x - newPoint.x) < 1e-05) &&
                        (Math.Abs(pTmpCorners[k].y - newPoint.y) < 1e-05) &&
                        (Math.Abs(pTmpCorners[k].z - newPoint.z) < 1e-05))
                        break;
                }
                if (k >= pTmpCorners.Count)
                {
                    // A separate copy is added so that later changes to newPoint cannot alter
                    // stored corners.
                    pTmpCorners.Add(new CFloat3DPoint(newPoint));
                }
            }

            // 将梯台板的四个角点计算出来并存储
            if (!CanFormSlab(ref pTmpCorners))
                return false;

            // Fewer than three corners cannot bound an area, so nothing is appended and false is
            // returned.
            if (pTmpCorners.Count > 2)
            {
                // 形成房间
                CSlabInfoAboutStair slabInfo = new CSlabInfoAboutStair();
                for (i = 0; i < pTmpCorners.Count; i++)
                    slabInfo.pCorners.Add(new CFloat3DPoint(pTmpCorners[i]));

                // Orientation is normalised before storing: a polygon that PolygonClockWise
                // reports as clockwise goes through PolygonChangeWise first.
                if (PolygonClockWise(slabInfo.pCorners))
                    PolygonChangeWise(ref slabInfo.pCorners);

                // Slabs accumulate in the caller's list. The method never clears it, so repeated
                // calls append more slabs.
                pSlabInfo.Add(slabInfo);

                return true;
            }

            return false;
        }

        /// <summary>
        /// 根据楼梯跨的起始与终止，得到一个楼梯跨楼梯板的各个边
        /// </summary>
        /// <param name="iStairSpanBoundNum"></param>
        /// <param name="pEnd1"></param>
        /// <param name="pEnd2"></param>
        /// <param name="fEndZs"></param>
        /// <param name="pSlabInfo"></param>
        /// <returns></returns>
        private bool GetAStairSpanCorner(int iStairSpanBoundNum, List<CFloat2DPoint> pEnd1, List<CFloat2DPoint> pEnd2, List<float> fEndZs, ref List<CSlabInfoAboutStair> pSlabInfo)
        {
            // Same as GetAPlantCorner, except each corner takes its height from fEndZs[i], which
            // gives a sloped flight slab.
            float fCrossX = 0.0f, fCrossY = 0.0f;
            int i, j, k;
            CFloat3DPoint newPoint = new CFloat3DPoint();

            List<CFloat3DPoint> pTmpCorners = new List<CFloat3DPoint>();
            
            // fEndZs must hold at least iStairSpanBoundNum entries, because each segment i
            // supplies the z of the corner it shares with segment i + 1.
            for (i = 0; i < iStairSpanBoundNum; i++)
            {
                j = i + 1;
                if (j == iStairSpanBoundNum)
                    j = 0;

                // 得到平板交叉点
                if (TGsGlobal.LineCrossPoint(pEnd1[i].x, pEnd1[i].y,
                                    pEnd2[i].x, pEnd2[i].y,
                                    pEnd1[j].x, pEnd1[j].y,
                                    pEnd2[j].x, pEnd2[j].y,
                                    ref fCrossX, ref fCrossY))
                {
                    newPoint.x = fCrossX;
                    newPoint.y = fCrossY;
                    // The height comes from segment i, not segment j. The same x, y with a
                    // different z therefore counts as a distinct corner in the duplicate check
                    // below.
                    newPoint.z = fEndZs[i];

                    for (k = 0; k < pTmpCorners.Count; k++)
                    {
                        if ((Math.Abs(pTmpCorners[k].x - newPoint.x) < 1e-05) &&
                            (Math.Abs(pTmpCorners[k].y - newPoint.y) < 1e-05) &&
                            (Math.Abs(pTmpCorners[k].z - newPoint.z) < 1e-05))
                            break;
                    }
                    if (k >= pTmpCorners.Count)
                    {
                        pTmpCorners.Add(new CFloat3DPoint(newPoint));
                    }
                }
            }

            // 将梯台板的四个角点计算出来并存储
            if (!CanFormSlab(ref pTmpCorners))
                return false;

            // Unlike the landing version, segment pairs that do not cross add no corner, even when
            // they share an endpoint.
            if (pTmpCorners.Count > 2)
            {
                // 形成房间
                CSlabInfoAboutStair slabInfo = new CSlabInfoAboutStair();
                for (i = 0; i < pTmpCorners.Count; i++)
                    slabInfo.pCorners.Add(new CFloat3DPoint(pTmpCorners[i]));

                if (PolygonClockWise(slabInfo.pCorners))
                    PolygonChangeWise(ref slabInfo.pCorners);

                pSlabInfo.Add(slabInfo);

                return true;
            }

            return false;
        }
        /// <summary>
        /// 得到梁和暗柱的初始信息用于创建梁暗柱
        /// </summary>
        /// <param name="_pStairRoomCorner"></param>
        /// <param name="bClockWise"></param>
        /// <param name="iStartNo"></param>
        /// <param name="_End1"></param>
        /// <param name="_End2"></param>
        /// <param name="fZ"></param>
        /// <param name="fStartZ"></param>
        /// <param name="fLayerHeigh"></param>
        /// <param name="fEdgeAngle"></param>
        /// <param name="pBeamEnd1"></param>
        /// <param name="pBeamEnd2"></param>
        /// <param name="pColEnd1"></param>
        /// <param name="pColEnd2"></param>
        /// <param name="pfColAngle"></param>
        /// <returns></returns>
        public bool GetBeamAndColEnd(List<CFloat3DPoint> _pStairRoomCorner, bool bClockWise,
                             int iStartNo, CFloat2DPoint _End1, CFloat2DPoint _End2, float fZ, float fStartZ,
                             float fLayerHeigh, float fEdgeAngle,
                             ref List<CFloat3DPoint> pBeamEnd1, ref List<CFloat3DPoint> pBeamEnd2,
                             ref List<CFloat3DPoint> pColEnd1, ref List<CFloat3DPoint> pColEnd2, ref List<float> pfColAngle)
        {
            // iStart begins one corner past iStartNo in the walk direction, and iEnd one corner
            // further. The loop then tests iCount - 1 edges. Example with 4 corners, iStartNo 0,
            // counter-clockwise: edges 1-2, 2-3 and 3-0 are tested, and edge 0-1 is not.
            int iCount = _pStairRoomCorner.Count;
            int iStart;
            int iEnd;

            iStart = iStartNo;
            if (bClockWise)
            {
                iStart = (iStart - 1 < 0) ? (iCount - 1) : iStart - 1;
            }
            else
            {
                iStart = (iStart + 1 == iCount) ? 0 : iStart + 1;
            }
            if (bClockWise)
            {
                iEnd = (iStart - 1 < 0) ? (iCount - 1) : iStart - 1;
            }
            else
            {
                iEnd = (iStart + 1 == iCount) ? 0 : iStart + 1;
            }

            // Each pass tests one outline edge against the line _End1-_End2 and returns on the
            // first edge the line reaches.
            for (int i = 1; i < iCount; i++)
            {
                float fRatio, fAngle;

                float fCrossX = 0.0f, fCrossY = 0.0f;

                // fRatio is taken as the position along edge iStart to iEnd where the beam line
                // meets it. Zero is the start corner, and the next lines interpolate with it.
                fRatio = TGsGlobal.GetRatio(_pStairRoomCorner[iStart].x, _pStairRoomCorner[iStart].y,
                                                    _pStairRoomCorner[iEnd].x, _pStairRoomCorner[iEnd].y,
                                                    _End1.x, _End1.y, _End2.x, _End2.y);

                // Any ratio not below -1e-05 is accepted. No upper bound is checked, so a crossing
                // beyond iEnd also counts. Example: start (0,0), end (4,0), ratio 0.5 gives the
                // crossing (2,0).
                if (fRatio > -1e-05)//大于0
                {
                    fCrossX = _pStairRoomCorner[iStart].x + (_pStairRoomCorner[iEnd].x - _pStairRoomCorner[iStart].x) * fRatio;
                    fCrossY = _pStairRoomCorner[iStart].y + (_pStairRoomCorner[iEnd].y - _pStairRoomCorner[iStart].y) * fRatio;

                    // The beam runs from _End1 to the crossing at height fZ. One beam is added per
                    // successful call.
                    pBeamEnd1.Add(new CFloat3DPoint(_End1.x, _End1.y, fZ));
                    pBeamEnd2.Add(new CFloat3DPoint(fCrossX, fCrossY, fZ));

                    // Columns are added only when fZ differs from fLayerHeigh. Each column runs
                    // vertically from fStartZ up to fZ.
                    if (Math.Abs(fLayerHeigh - fZ) > 1e-05)	//!= 0
                    {
                        pColEnd1.Add(new CFloat3DPoint(_End1.x, _End1.y, fStartZ));
                        pColEnd2.Add(new CFloat3DPoint(_End1.x, _End1.y, fZ));
                        pfColAngle.Add(fEdgeAngle);

                        // Second column, at the crossing point. The column lists and pfColAngle
                        // stay index-aligned: two entries each per call.
                        pColEnd1.Add(new CFloat3DPoint(fCrossX, fCrossY, fStartZ));
                        pColEnd2.Add(new CFloat3DPoint(fCrossX, fCrossY, fZ));

                        // The second column's angle is the beam direction plus 90 degrees, so it
                        // lies across the beam. The 360 wrap applies only when fEdgeAngle is also
                        // larger than the result.
                        fAngle = CyriLin.GetAngle(_End1.x, _End1.y, fCrossX, fCrossY);
                        fAngle += 90;

                        if (fEdgeAngle > fAngle && fAngle >= 360)
                            fAngle -= 360;

                        pfColAngle.Add(fAngle);
                    }

                    // The output lists are appended to, never cleared, so callers see entries from
                    // earlier calls too.
                    return true;
                }
                // Step one edge on: the old end becomes the new start, and the end moves one
                // more corner in the walk direction.
                iStart = iEnd;
                if (bClockWise)
                {
                    iEnd = (iEnd - 1 < 0) ? (iCount - 1) : iEnd - 1;
                }
                else
                {
                    iEnd = (iEnd + 1 == iCount) ? 0 : iEnd + 1;
                }
            }
            // Reached when no tested edge gives a ratio of at least -1e-05. The output lists are
            // then left unchanged.
            return false;
        }
        /// <summary>
        /// 初始化平行两跑（用于双分平行）
        /// </summary>
        /// <param name="pStairRoomCorner"></param>
        /// <param name="iStartNo"></param>
        /// <param name="bClockWise"></param>
        /// <param name="fPlainSlabThick"></param>
        /// <param name="fCurFloorHeight"></param>
        /// <param name="fStairSlabThick"></param>
        /// <param name="fStairSlabWidth1"></param>
        /// <param name="fStairSlabWidth2"></param>
        /// <param name="fStairDeadLoad"></param>
        /// <param name="fStairLiveLoad"></param>
        /// <param name="fDefaultStartPos"></param>
        /// <param name="fDefaultEndPos"></param>
        /// <param name="stairSpans"></param>
        /// <returns></returns>
        private bool Init_A_PingXinLiangPao_ForShuangFenPinXin(List<CFloat3DPoint> pStairRoomCorner,
                                              int iStartNo, bool bClockWise,
                                              float fPlainSlabThick, float fCurFloorHeight,
                                              float fStairSlabThick, float fStairSlabWidth1, float fStairSlabWidth2,
                                              float fStairDeadLoad, float fStairLiveLoad,float fDefaultStartPos,float fDefaultEndPos,
                                              ref List<CStairSpan> stairSpans)
        {
            // Builds exactly two flights that split the floor height evenly. Example:
            // fCurFloorHeight 3.0 gives flights of 1.5 starting at heights 0 and 1.5.
            Clear(ref stairSpans);
            float fStartPos = 0.0f;
            float fEndPos = 0.0f;
            int iCurCorner, iLastCorner;
            int i;
            int iCount = 2;
            iCurCorner = iStartNo;
            float fStairH = fCurFloorHeight / iCount;
            for (i = 0; i < iCount; i++)
            {
                // The flight edge runs from iCurCorner to its neighbour in the walk direction,
                // wrapping at either end of the corner list.
                if (bClockWise)
                {
                    iLastCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iLastCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }

                // The default start and end offsets are kept only if the edge is strictly longer
                // than their sum. Otherwise both fall back to 0 rather than being shortened.
                // Example: edge 2.0 with defaults 1.0 and 1.0 gives 0 and 0.
                if (CyriLin.GetLength(pStairRoomCorner[iCurCorner], pStairRoomCorner[iLastCorner]) - fDefaultStartPos - fDefaultEndPos > 0)
                {
                    fStartPos = fDefaultStartPos;
                    fEndPos = fDefaultEndPos;
                }
                else
                {
                    fStartPos = 0;
                    fEndPos = 0;
                }


                CStairSpan stairSpan = new CStairSpan();
                stairSpan.m_sName = (i + 1).ToString();
                stairSpan.m_fStairSlabThick = fStairSlabThick;
                // The first flight takes fStairSlabWidth1, and the second takes fStairSlabWidth2.
                if (i == 0)
                {
                    stairSpan.m_fStairSlabWidth = fStairSlabWidth1;

                }
                else
                {
                    stairSpan.m_fStairSlabWidth = fStairSlabWidth2;
                }

                stairSpan.m_fHeight = fStairH;
                stairSpan.m_fStartPos = fStartPos;
                stairSpan.m_fEndPos = fEndPos;
                // m_fStartH stacks the flights: the second begins where the first ends.
                stairSpan.m_fStartH = fStairH * i;

                stairSpan.m_fStairDeadLoad = fStairDeadLoad;
                stairSpan.m_fStairLiveLoad = fStairLiveLoad;

                stairSpans.Add(stairSpan);

                // iCurCorner moves two corners per flight, so the second flight lies on the edge
                // two steps on. On a four-corner room that is the opposite side.
                if (bClockWise)
                {
                    iCurCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iCurCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }
                if (bClockWise)
                {
                    iCurCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iCurCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }
            }

            return true;
        }
        /// <summary>
        /// 初始化平行两跑（用于双分转角）
        /// </summary>
        /// <param name="pStairRoomCorner"></param>
        /// <param name="iStartNo"></param>
        /// <param name="bClockWise"></param>
        /// <param name="fPlainSlabThick"></param>
        /// <param name="fCurFloorHeight"></param>
        /// <param name="fStairSlabThick"></param>
        /// <param name="fStairSlabWidth1"></param>
        /// <param name="fStairSlabWidth2"></param>
        /// <param name="fStairDeadLoad"></param>
        /// <param name="fStairLiveLoad"></param>
        /// <param name="fDefaultStartPos"></param>
        /// <param name="fDefaultEndPos"></param>
        /// <param name="stairSpans"></param>
        /// <returns></returns>
        private bool Init_A_PingXinLiangPao_ForShuangFenZhuangJiao(List<CFloat3DPoint> pStairRoomCorner,
                                              int iStartNo, bool bClockWise,
                                              float fPlainSlabThick, float fCurFloorHeight,
                                              float fStairSlabThick, float fStairSlabWidth1, float fStairSlabWidth2,
                                              float fStairDeadLoad, float fStairLiveLoad, float fDefaultStartPos, float fDefaultEndPos,
                                              ref List<CStairSpan> stairSpans)
        {
            // Two flights again, but the offsets are shrunk to fit the edge instead of being
            // dropped, and the slab widths are recalculated from them.
            Clear(ref stairSpans);
            float fStartPos = 0.0f;
            float fEndPos = 0.0f;
            fStartPos = fEndPos = 0;
            int iCurCorner, iLastCorner;
            int i;

            var len = 0f;
            int iCount = 2;
            iCurCorner = iStartNo;
            float fStairH = fCurFloorHeight / iCount;
            // The incoming default offsets are replaced with 1.2 here, so the caller's values
            // never reach the spans.
            fDefaultStartPos = fDefaultEndPos = 1.2f;
            var val = 1f;
            var flag = false;

            // The first pass only sizes the offsets and widths. It never moves iCurCorner, so the
            // edge it measures starts at iStartNo.
            for (i = 0; i < iCount; i++)
            {
                if (bClockWise)
                {
                    iLastCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iLastCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }

                len = CyriLin.GetLength(pStairRoomCorner[iCurCorner], pStairRoomCorner[iLastCorner]);
                // While the edge is shorter than two offsets, the offset drops by 0.1 and the
                // width becomes offset minus 0.2. Example: length 1.9 steps 1.2 to 1.1, 1.0 and
                // then 0.9, leaving a width of about 0.7. The shrinking offset carries over to the
                // next span.
                while (len < fDefaultStartPos * 2)
                {
                    fDefaultStartPos -= 0.1f;
                    fDefaultEndPos = fDefaultStartPos;
                    //寻找初始长度
                    if (i == 0)
                    {
                        val = fStairSlabWidth1;
                    }
                    else
                    {
                        val = fStairSlabWidth2;
                    }

                    //梯板宽度一秒
                    val = fDefaultStartPos - 0.2f;

                    // Negative offsets and widths are clamped to 0.
                    if (fDefaultStartPos < 0)
                        fDefaultStartPos = 0;
                    if (fDefaultEndPos < 0)
                        fDefaultEndPos = 0;
                    if (val < 0)
                        val = 0;

                    // The recalculated width overwrites the incoming width for this flight only. A
                    // flight whose loop never runs keeps the caller's width.
                    if (i == 0)
                    {
                        fStairSlabWidth1 = val;
                    }
                    else
                    {
                        fStairSlabWidth2 = val;
                    }
                    // Once the width falls below 0.01, both loops stop. That happens by an offset
                    // of about 0.2, so the while loop cannot run forever. The spans are still
                    // built below.
                    if (val < 0.01f)
                    {
                        flag = true;
                        break;
                    }
                }
                if (flag)
                {
                    break;
                }
            }
            // Second pass: iCurCorner still equals iStartNo, and both flights get the same
            // shrunken offsets.
            for (var k = 0; k < iCount; k++)
            {
                if (bClockWise)
                {
                    iLastCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iLastCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }

                len = CyriLin.GetLength(pStairRoomCorner[iCurCorner], pStairRoomCorner[iLastCorner]);

                // Unlike the parallel variant, the offsets are used as shrunk, with no fallback to
                // 0.
                fStartPos = fDefaultStartPos;
                fEndPos = fDefaultEndPos;


                CStairSpan stairSpan = new CStairSpan();
                stairSpan.m_sName = (k + 1).ToString();
                stairSpan.m_fStairSlabThick = fStairSlabThick;
                if (k == 0)
                {
                    stairSpan.m_fStairSlabWidth = fStairSlabWidth1;

                }
                else
                {
                    stairSpan.m_fStairSlabWidth = fStairSlabWidth2;
                }

                stairSpan.m_fHeight = fStairH;
                stairSpan.m_fStartPos = fStartPos;
                stairSpan.m_fEndPos = fEndPos;
                // Each flight has height fCurFloorHeight / 2, and the second starts at that
                // height.
                stairSpan.m_fStartH = fStairH * k;

                stairSpan.m_fStairDeadLoad = fStairDeadLoad;
                stairSpan.m_fStairLiveLoad = fStairLiveLoad;

                stairSpans.Add(stairSpan);

                // Moves two corners per flight, as in the parallel variant.
                if (bClockWise)
                {
                    iCurCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iCurCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }
                if (bClockWise)
                {
                    iCurCorner = (iCurCorner - 1 < 0) ? (pStairRoomCorner.Count - 1) : iCurCorner - 1;
                }
                else
                {
                    iCurCorner = (iCurCorner + 1 >= pStairRoomCorner.Count) ? 0 : iCurCorner + 1;
                }
            }

            // Always returns true, even when the width shrink stopped early.
            return true;
        }
    }
}
