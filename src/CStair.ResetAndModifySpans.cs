/*
 * Adjusts the spans of a CStair after its stair room outline or floor height changes.
 * ResetStairSpan clones the stair, rebuilds the spans through Init from the new corners, then
 * copies nine design fields of each span back from the clone by index, so loads, slab thickness,
 * concrete and steel values carry over. ModifyStairSpan keeps the existing spans and rescales them
 * in place. It walks the old and new room outlines in step with GetNextNo, compares matching edge
 * lengths, and scales each span's positions and heights by new-to-old ratios. m_chType decides how
 * many spans are touched and which edges measure them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GsNetTools;

namespace PrivoNia
{
    public partial class CStair :ICloneable
    {

        /// <summary>
        /// 对楼梯进行重新计算
        /// </summary>
        /// <param name="pStairRoomCorner">楼梯房间角点</param>
        /// <param name="iStartNo">起始角点编号</param>
        /// <param name="fPlainSlabThick">平台板厚度</param>
        /// <param name="bClockWise">是否顺时针录入</param>
        /// <param name="fCurFloorHeight">楼层高度</param>
        /// <returns></returns>
        public bool ResetStairSpan(List<CFloat3DPoint> pStairRoomCorner, int iStartNo, bool bClockWise,
            float fPlainSlabThick, float fCurFloorHeight)
        {
            // The clone is taken before Init runs so that the span values Init may replace can
            // still be read from tmpOrgStair afterwards.
            CStair tmpOrgStair = (CStair)this.Clone();

            bool b = true;
            // Init rebuilds the stair, including m_cStairSpans, from the new corners, start
            // corner, winding direction, landing slab thickness and floor height. The true
            // assigned just above is always overwritten by its result.
            b = Init(pStairRoomCorner, iStartNo,
                   bClockWise, fPlainSlabThick, fCurFloorHeight);
            // On failure the method returns false before anything is copied back, so the stair
            // keeps whatever state Init left it in.
            if (!b)
            {
                return false;
            }

            // Spans are matched by position, so span i of the rebuilt stair takes its values from
            // span i of the clone. Only the nine fields below are carried over; every other span
            // field keeps the value Init gave it.
            for (int i = 0; i < m_cStairSpans.Count; i++)
            {
                m_cStairSpans[i].m_fStairDeadLoad = tmpOrgStair.m_cStairSpans[i].m_fStairDeadLoad;
                m_cStairSpans[i].m_fStairLiveLoad = tmpOrgStair.m_cStairSpans[i].m_fStairLiveLoad;
                m_cStairSpans[i].m_fStairSlabThick = tmpOrgStair.m_cStairSpans[i].m_fStairSlabThick;
                m_cStairSpans[i].m_chConcreteClass = tmpOrgStair.m_cStairSpans[i].m_chConcreteClass;
                m_cStairSpans[i].m_fMainSteel = tmpOrgStair.m_cStairSpans[i].m_fMainSteel;
                m_cStairSpans[i].m_fHoopSteel = tmpOrgStair.m_cStairSpans[i].m_fHoopSteel;
                m_cStairSpans[i].m_fProtectThick = tmpOrgStair.m_cStairSpans[i].m_fProtectThick;
                m_cStairSpans[i].m_fConcreteRou = tmpOrgStair.m_cStairSpans[i].m_fConcreteRou;
                m_cStairSpans[i].m_fConcreteThermalDilatation = tmpOrgStair.m_cStairSpans[i].m_fConcreteThermalDilatation;
            }

            // b is always true here, because the false case has already returned.
            return b;
        }


        /// <summary>
        /// 修改跨
        /// </summary>
        /// <param name="pOldStairInfo"></param>
        /// <param name="pNewStairInfo"></param>
        /// <param name="iCurStairRoomStartNo"></param>
        /// <returns></returns>
        public Boolean ModifyStairSpan(SStairInfo pOldStairInfo,SStairInfo pNewStairInfo,int iCurStairRoomStartNo)
        {


            // The new outline's indices (iStartNo, iNextNo) and the old outline's indices
            // (iOrgStartNo, iOrgNextNo) are advanced together. That way the k-th edge measured in
            // the new room is always compared with the k-th edge of the old room, each counted
            // from its own start corner.
            int iStartNo, iNextNo, iOrgStartNo, iOrgNextNo;
            // m_chType selects how many spans are rescaled and which room edges measure them.
            // Every branch applies the same two rules. Positions scale by the edge length ratio
            // only when the new edge is shorter than the span's start plus end positions. Heights
            // scale by the floor height ratio only when the floor height changed by more than
            // 0.01.
            switch (m_chType)
            {
                //0-单跑直线楼梯
                case 0:
                    // The new outline starts at the caller's corner and the old one at the start
                    // corner stored in the old info, so the two outlines may be numbered
                    // differently.
                    iStartNo = iCurStairRoomStartNo;
                    iOrgStartNo = pOldStairInfo.m_iStartNo;
                    iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                    iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                    //构件尺寸调整
                    float curStairSideLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                        pNewStairInfo.m_stairRoomCornerPts[iNextNo]);
                    // The single span is measured against the edge from the start corner to the
                    // following corner in each outline.
                    float orgStairSideLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                        pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);
                    // An old edge of 0.01 or less is treated as degenerate and skips position
                    // scaling, which also avoids dividing by a near-zero length.
                    if (orgStairSideLength > 0.01)
                    {

                        float fScale = curStairSideLength / orgStairSideLength;
                        // Example: start 300, end 3300, old edge 3900, new edge 3000. Since 3000 <
                        // 3600, fScale ≈ 0.769 and the positions become about 230.8 and 2538.5. A
                        // new edge of 4200 is not below 3600, so the positions stay as they are
                        // even though the room grew.
                        if (curStairSideLength < m_cStairSpans[0].m_fStartPos +
                            m_cStairSpans[0].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                        {
                            // Both offsets are multiplied by the same factor, so their proportion
                            // to each other is kept.
                            m_cStairSpans[0].m_fStartPos *= fScale;
                            m_cStairSpans[0].m_fEndPos *= fScale;
                        }

                    }

                    // Example: a floor height going from 3000 to 3300 gives fkScale 1.1, so
                    // m_fStartH and m_fHeight of 1500 each become 1650. A change of 0.01 or less
                    // leaves both untouched.
                    if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                    {
                        float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                        m_cStairSpans[0].m_fStartH *= fkScale;
                        m_cStairSpans[0].m_fHeight *= fkScale;
                    }
                    break;
                case 1:
                    {
                        // curStairSideLength and orgStairSideLength are declared in case 0.
                        // Because all switch sections share one scope, they are only assigned here
                        // and in cases 2 to 7, and those cases depend on that declaration staying
                        // in case 0.
                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                        //构件尺寸调整
                        curStairSideLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                            pNewStairInfo.m_stairRoomCornerPts[iNextNo]);
                        orgStairSideLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);
                        if (orgStairSideLength > 0.01)
                        {
                            float fScale = curStairSideLength / orgStairSideLength;
                            // Both spans lie along the one measured edge. The new edge is compared
                            // with span 0's start plus the gap up to span 1's start plus span 1's
                            // end, and if it is shorter, all four positions are scaled by one
                            // ratio. For example, with ratio 0.8, a span 1 start of 4000 becomes
                            // 3200.
                            if (curStairSideLength < m_cStairSpans[0].m_fStartPos +
                                (m_cStairSpans[1].m_fStartPos - m_cStairSpans[0].m_fEndPos) +
                                m_cStairSpans[1].m_fEndPos)
                            {
                                m_cStairSpans[0].m_fStartPos *= fScale;
                                m_cStairSpans[0].m_fEndPos *= fScale;
                                m_cStairSpans[1].m_fStartPos *= fScale;
                                m_cStairSpans[1].m_fEndPos *= fScale;
                            }
                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            // In this branch the height ratio is applied to every span in
                            // m_cStairSpans, not only the two whose positions were checked.
                            for (int i = 0; i < m_cStairSpans.Count; i++)
                            {
                                m_cStairSpans[i].m_fStartH *= fkScale;
                                m_cStairSpans[i].m_fHeight *= fkScale;
                            }
                        }
                        break;
                    }
                case 2:
                case 3:
                case 4://双跑L型楼梯
                    {
                        // iLoop begins at 2 and is then set from m_chType, so types 2, 3 and 4
                        // rescale 2, 3 and 4 spans.
                        int iLoop = 2;
                        if (m_chType == 2)
                        {
                            iLoop = 2;
                        }
                        else if (m_chType == 3)
                        {
                            iLoop = 3;
                        }
                        else if (m_chType == 4)
                        {
                            iLoop = 4;
                        }
                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);



                        // i counts iterations and j indexes the span; they rise together, so span
                        // j is always paired with the j-th measured edge.
                        for (int i = 0, j = 0; i < iLoop; i++)
                        {
                            //构件尺寸调整
                            curStairSideLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                                pNewStairInfo.m_stairRoomCornerPts[iNextNo]);
                            orgStairSideLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                                pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);
                            // The rule is the same as for the single span: degenerate old edges
                            // are skipped, and positions shrink only when the new edge is below
                            // the span's start plus end positions.
                            if (orgStairSideLength > 0.01)
                            {

                                float fScale = curStairSideLength / orgStairSideLength;
                                if (curStairSideLength < m_cStairSpans[j].m_fStartPos +
                                    m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                                {
                                    m_cStairSpans[j].m_fStartPos *= fScale;
                                    m_cStairSpans[j].m_fEndPos *= fScale;
                                }

                            }

                            // The height ratio is recomputed on each pass but is the same value
                            // for every span, so all rescaled spans change height by one factor.
                            if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                            {
                                float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                                m_cStairSpans[j].m_fStartH *= fkScale;
                                m_cStairSpans[j].m_fHeight *= fkScale;
                            }
                            // The next start is the corner after the current edge's end, so one
                            // edge is skipped between spans. If GetNextNo steps by one, span 0
                            // uses edge 0–1 and span 1 uses edge 2–3.
                            iStartNo = pNewStairInfo.GetNextNo(iNextNo);
                            iOrgStartNo = pOldStairInfo.GetNextNo(iOrgNextNo);

                            iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                            iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);

                            j += 1;
                        }
                        break;
                    }
                case 5:
                case 6:
                case 7://三跑U型楼梯
                    {
                        // As for types 2 to 4, iLoop becomes 2, 3 or 4 for types 5, 6 and 7.
                        int iLoop = 2;
                        if (m_chType == 5)
                        {
                            iLoop = 2;
                        }
                        else if (m_chType == 6)
                        {
                            iLoop = 3;
                        }
                        else if (m_chType == 7)
                        {
                            iLoop = 4;
                        }

                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                        // This loop matches the one for types 2 to 4 except in how the corners
                        // advance after each span.
                        for (int i = 0, j = 0; i < iLoop; i++)
                        {
                            //构件尺寸调整
                            curStairSideLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                               pNewStairInfo.m_stairRoomCornerPts[iNextNo]);
                            orgStairSideLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                                pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);
                            if (orgStairSideLength > 0.01)
                            {


                                float fScale = curStairSideLength / orgStairSideLength;
                                if (curStairSideLength < m_cStairSpans[j].m_fStartPos +
                                    m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                                {
                                    m_cStairSpans[j].m_fStartPos *= fScale;
                                    m_cStairSpans[j].m_fEndPos *= fScale;
                                }

                            }

                            if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                            {
                                float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                                m_cStairSpans[j].m_fStartH *= fkScale;
                                m_cStairSpans[j].m_fHeight *= fkScale;
                            }
                            // Here the next edge starts where the current one ended, so successive
                            // spans are measured on consecutive edges rather than every other one.
                            iStartNo = iNextNo;
                            iNextNo = pNewStairInfo.GetNextNo(iStartNo);

                            iOrgStartNo = iOrgNextNo;
                            iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                            j += 1;
                        }
                        break;
                    }
                case 8://合跑Y型
                    {
                        // Type 8 rescales three spans. Spans 0 and 1 both use the ratio of the
                        // first edge, and span 2 uses the edge that starts two corners after that
                        // edge's end.
                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                        int j = 0;
                        float curStairLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        float orgStairLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }
                        // Span 1 reuses curStairLength and orgStairLength unchanged, so it gets
                        // the same ratio as span 0 but is tested against its own start and end
                        // positions.
                        j += 1;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }
                        j += 1;
                        // Both outlines jump past the edge that follows the first one, and the
                        // third span's edge is measured only after this.
                        iStartNo = pNewStairInfo.GetNextNo(iNextNo);
                        iOrgStartNo = pOldStairInfo.GetNextNo(iOrgNextNo);

                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);

                        // Span 2 gets freshly measured lengths, so its ratio can differ from that
                        // of spans 0 and 1.
                        curStairLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        orgStairLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }
                        break;
                    }
                case 9:
                    {
                        // Type 9 rescales three spans. Span 0 is measured on the first edge, and
                        // span 2 on the edge that begins four GetNextNo steps after the start
                        // corner.
                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);

                        float curStairLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        float orgStairLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        int j = 0;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }

                        // The indices move on two corners here, but the lengths are not measured
                        // again before span 1. Span 1 is therefore tested with the same edge
                        // lengths and ratio as span 0.
                        iStartNo = pNewStairInfo.GetNextNo(iNextNo);
                        iOrgStartNo = pOldStairInfo.GetNextNo(iOrgNextNo);

                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                        j += 1;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }

                        // A second two-corner step follows, and only after it are new lengths
                        // taken for span 2.
                        j += 1;
                        iStartNo = pNewStairInfo.GetNextNo(iNextNo);
                        iOrgStartNo = pOldStairInfo.GetNextNo(iOrgNextNo);

                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);

                        curStairLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        orgStairLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }
                        break;
                    }
                case 10://合跑ㄇ型
                    {
                        // Type 10 uses the full first edge for span 0, then half of the next
                        // consecutive edge for each of spans 1 and 2.
                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);

                        float curStairLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        float orgStairLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        int j = 0;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }

                        // Advances by one corner, so the next edge shares its first corner with
                        // the end of the previous edge.
                        iStartNo = iNextNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgStartNo = iOrgNextNo;
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);


                        // Halving both sides leaves the ratio unchanged but halves the value
                        // compared with start plus end. For example, new 6000 and old 5000 give
                        // 3000 and 2500, ratio 1.2, and span 1 is rescaled only if 3000 is below
                        // its start plus end.
                        curStairLength = 0.5f * CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        orgStairLength = 0.5f * CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                             pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        // The 0.01 threshold now applies to half the edge, so the full old edge
                        // must exceed 0.02.
                        j += 1;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;

                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }
                        }



                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }

                        // Span 2 reuses the halved lengths from span 1, so both get the same
                        // ratio.
                        j += 1;
                        if (orgStairLength > 0.01)
                        {

                            float fScale = curStairLength / orgStairLength;

                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }
                        break;
                    }
                case 11:
                    {
                        // Type 11 is the reverse of type 10: spans 0 and 1 share half of the first
                        // edge, and span 2 uses the full length of the next consecutive edge.
                        iStartNo = iCurStairRoomStartNo;
                        iOrgStartNo = pOldStairInfo.m_iStartNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);

                        // As in type 10, halving keeps the ratio but halves the length tested
                        // against each span's start plus end positions.
                        float curStairLength = 0.5f * CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        float orgStairLength = 0.5f * CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        int j = 0;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }
                        // Span 1 is checked with the same halved lengths as span 0.
                        j += 1;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;
                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }

                        // The walk moves to the consecutive edge, which is measured at full length
                        // for span 2.
                        iStartNo = iNextNo;
                        iNextNo = pNewStairInfo.GetNextNo(iStartNo);
                        iOrgStartNo = iOrgNextNo;
                        iOrgNextNo = pOldStairInfo.GetNextNo(iOrgStartNo);
                        curStairLength = CyriLin.GetLength(pNewStairInfo.m_stairRoomCornerPts[iStartNo],
                              pNewStairInfo.m_stairRoomCornerPts[iNextNo]);//楼梯厅长
                        orgStairLength = CyriLin.GetLength(pOldStairInfo.m_stairRoomCornerPts[iOrgStartNo],
                            pOldStairInfo.m_stairRoomCornerPts[iOrgNextNo]);//原楼梯厅长
                        j += 1;
                        if (orgStairLength > 0.01)
                        {
                            float fScale = curStairLength / orgStairLength;

                            if (curStairLength < m_cStairSpans[j].m_fStartPos +
                                m_cStairSpans[j].m_fEndPos)//梯段长度小于起始宽度，投影长度、实际长度保持不变
                            {
                                m_cStairSpans[j].m_fStartPos *= fScale;
                                m_cStairSpans[j].m_fEndPos *= fScale;
                            }

                        }

                        if (Math.Abs(pNewStairInfo.m_fLayerHeigh - pOldStairInfo.m_fLayerHeigh) > 0.01)
                        {
                            float fkScale = pNewStairInfo.m_fLayerHeigh / pOldStairInfo.m_fLayerHeigh;
                            m_cStairSpans[j].m_fStartH *= fkScale;
                            m_cStairSpans[j].m_fHeight *= fkScale;
                        }

                        break;

                    }
                // Any other type leaves every span unchanged.
                default:

                    // MessageBox.Show is modal, so this call blocks until the user dismisses the
                    // warning.
                    MessageBox.Show("未知的楼梯类型", "提示");
                    break;
            }

            // True is returned for every type, including an unknown one after the warning, so the
            // result does not show whether any span was changed.
            return true;
        }

    }
}
