/*
 * Builds the stair runs in m_cStairSpans for one stair from the corner polygon of its room,
 * choosing a layout by m_chType. Init starts with Clear() and then walks the corners from
 * iStartNo. It steps backward through the list when bClockWise is true and forward otherwise,
 * wrapping at either end. Edge lengths between corners decide where each run starts and ends.
 * Simple layouts create CStairSpan objects directly, while the split layouts build two
 * sub-polygons, pass each to an Init_A_PingXinLiangPao_For… helper, and merge clones of the
 * helper's first two runs into three named runs.
 */
using GsNetObjects;
using GsNetTools;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// CStair, ICloneable
    /// </summary>
    public partial class CStair : System.ICloneable
    {

        #region 重写函数

        /// <summary>
        /// Precondition: pStairRoomCorner must be non-empty and iStartNo a valid index into it.
        /// Every branch indexes the list directly, so a bad index or an empty list throws
        /// ArgumentOutOfRangeException rather than returning false. fPlainSlabThick is only
        /// forwarded to the split-layout helpers of types 9 to 12. fCurFloorHeight is shared out
        /// among the runs. Results are appended to m_cStairSpans, not returned; the bool is true on
        /// every path that completes.
        /// </summary>
        public bool Init(List<CFloat3DPoint> pStairRoomCorner, int iStartNo, bool bClockWise, float fPlainSlabThick, float fCurFloorHeight)
        {
            // Runs before any span is created; every branch below only appends to m_cStairSpans,
            // so what ends up there after Init depends on this call having run first.
            Clear();

            // Defaults for the single, two-run and three-to-five-run layouts. Types 6 to 12
            // reassign width, tread and riser before using them, so changing these values does not
            // reach those branches.
            float fStairWidth = 1.5F;//平行双跑1.3

            // Tread and riser are both 1.2 here; they are written below as the m_fStartPos and
            // m_fEndPos offsets of a run, and their sum 2.4 is the edge length a run must exceed
            // before they are applied.
            float fStairTread = 1.2F;//平行双跑0.9
            float fStairRiser = 1.2F;//平行双跑1.2
            // These two values end up in m_fStartPos and m_fEndPos of each span; they stay 0 when
            // an edge is too short.
            float fStairLeftWalkWidth = 0.0F;//剩余走道宽度
            float fStairRightWalkWidth = 0.0F;//剩余走道宽度

            // Corner indices of the current edge in the branches that use them; iEndP is the
            // neighbour of iStartP in the walking direction.
            int iStartP;
            int iEndP;
            // Dispatch on m_chType, which is set outside this method; each case appends its spans
            // and breaks.
            switch (m_chType)
            {
                // Type 0: one straight run along the edge from iStartNo to its neighbour.
                case CStair.STAIR_TYPE_SINGLE://0
                    {
                        iStartP = iStartNo;
                        // Wrap-around step to the neighbouring corner. Clockwise goes to the
                        // previous index, so 0 wraps to Count - 1; otherwise it goes to the next
                        // index and Count - 1 wraps to 0. Example with 4 corners and start 0: end
                        // is 3 clockwise and 1 otherwise.
                        if (bClockWise)
                            iEndP = (iStartNo - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartNo - 1;
                        else
                            iEndP = (iStartNo + 1 >= pStairRoomCorner.Count) ? 0 : iStartNo + 1;
                        // Offsets apply only if the edge is strictly longer than tread + riser =
                        // 2.4. An edge of 3.0 gives start and end offsets of 1.2 each; an edge of
                        // exactly 2.4 or less gives 0 for both.
                        if (CyriLin.GetLength(pStairRoomCorner[iStartP], pStairRoomCorner[iEndP]) - (fStairTread + fStairRiser) > 0)
                        {
                            fStairLeftWalkWidth = fStairTread;
                            fStairRightWalkWidth = fStairRiser;
                        }
                        else
                        {
                            fStairLeftWalkWidth = 0.0F;
                            fStairRightWalkWidth = 0.0F;
                        }
                        //单跑
                        //單跑
                        CStairSpan cStair = new CStairSpan();
                        // The single run covers the full floor height from height 0. Slab
                        // thickness 0.1, dead load 1.5 and live load 2.0 are fixed here and
                        // repeated in every branch that builds spans directly.
                        cStair.m_sName = "1";
                        cStair.m_fStairSlabThick = 0.1f;
                        cStair.m_fStairSlabWidth = fStairWidth;
                        cStair.m_fHeight = fCurFloorHeight;
                        cStair.m_fStartPos = fStairLeftWalkWidth;
                        cStair.m_fEndPos = fStairRightWalkWidth;
                        cStair.m_fStartH = 0.0F;
                        cStair.m_fStairDeadLoad = 1.5F;
                        cStair.m_fStairLiveLoad = 2.0F;
                        m_cStairSpans.Add(cStair);
                        break;
                    }
                // Two runs, each climbing half the floor height, both measured along the same edge
                // from iStartNo to its neighbour.
                case CStair.STAIR_TYPE_2://双跑 1
                                         //平行双跑
                                         //平行雙跑
                    {
                        iStartP = iStartNo;
                        if (bClockWise)
                            iEndP = (iStartNo - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartNo - 1;
                        else
                            iEndP = (iStartNo + 1 >= pStairRoomCorner.Count) ? 0 : iStartNo + 1;

                        //step1计算水平长度最大值
                        float fStairHorLength = CyriLin.GetLength(pStairRoomCorner[iStartP], pStairRoomCorner[iEndP]);
                        // The edge must hold tread + riser + tread = 3.6. If it is shorter, tread
                        // and riser drop to 0, so the remaining length computed next is the whole
                        // edge rather than a negative value.
                        if (fStairHorLength - (fStairTread + fStairRiser + fStairTread) < 0.0F)
                        {
                            fStairTread = 0.0F;
                            fStairRiser = 0.0F;
                        }
                        // Half of what is left after the end and middle allowances. Example: an
                        // edge of 6.0 gives (6.0 - 3.6) * 0.5 = 1.2. An edge of 3.0 hits the zero
                        // case above and gives 3.0 * 0.5 = 1.5.
                        float fStairHorLength_A_Timber = ((fStairHorLength - (fStairTread + fStairRiser + fStairTread)) * 0.5F);
                        float fStairHeight_A_Timber = fCurFloorHeight * 0.5F;
                        fStairLeftWalkWidth = fStairTread;
                        // For the 6.0 edge the first span starts at 1.2 and ends at 1.2 + 1.2 +
                        // 1.2 = 3.6.
                        fStairRightWalkWidth = fStairTread + fStairHorLength_A_Timber + fStairRiser;

                        CStairSpan cStair__ = new CStairSpan();
                        cStair__.m_sName = "1";
                        cStair__.m_fStairSlabThick = 0.1f;
                        cStair__.m_fStairSlabWidth = fStairWidth;
                        cStair__.m_fHeight = fStairHeight_A_Timber;
                        cStair__.m_fStartPos = fStairLeftWalkWidth;
                        cStair__.m_fEndPos = fStairRightWalkWidth;
                        cStair__.m_fStartH = 0.0F;
                        cStair__.m_fStairDeadLoad = 1.5F;
                        cStair__.m_fStairLiveLoad = 2.0F;
                        m_cStairSpans.Add(cStair__);

                        // The second span has start = tread + half + tread and end = riser; for
                        // the 6.0 edge that is 3.6 and 1.2, the first span's values swapped.
                        fStairLeftWalkWidth = fStairTread + fStairHorLength_A_Timber + fStairTread;
                        fStairRightWalkWidth = fStairRiser;

                        cStair__ = new CStairSpan();
                        cStair__.m_sName = "2";
                        cStair__.m_fStairSlabThick = 0.1f;
                        cStair__.m_fStairSlabWidth = fStairWidth;
                        cStair__.m_fHeight = fStairHeight_A_Timber;
                        cStair__.m_fStartPos = fStairLeftWalkWidth;
                        cStair__.m_fEndPos = fStairRightWalkWidth;
                        // The second run begins at the height where the first one stops, e.g. 1.5
                        // for a floor height of 3.0.
                        cStair__.m_fStartH = fStairHeight_A_Timber;
                        cStair__.m_fStairDeadLoad = 1.5F;
                        cStair__.m_fStairLiveLoad = 2.0F;
                        m_cStairSpans.Add(cStair__);
                        break;
                    }
                // Multi-run layouts placed around the room; each run gets an equal share of the
                // floor height and its own edge.
                case CStair.STAIR_TYPE_3://三跑楼梯 2
                case CStair.STAIR_TYPE_4://四跑楼梯 3
                case CStair.STAIR_TYPE_5://五跑楼梯 4
                    {
                        int i;
                        // Run count: type 3 gives 2, type 4 gives 3, type 5 gives 4. The initial 2
                        // is never kept by itself, because the case labels only let these three
                        // types in.
                        int iLauf = 2;
                        if (this.m_chType == CStair.STAIR_TYPE_3)
                            iLauf = 2;
                        else if (this.m_chType == CStair.STAIR_TYPE_4)
                            iLauf = 3;
                        else if (this.m_chType == CStair.STAIR_TYPE_5)
                            iLauf = 4;
                        iStartP = iStartNo;
                        // iLauf is promoted to float, so a 3.0 floor with 3 runs gives 1.0 per run
                        // and start heights 0, 1.0, 2.0 from fHI * i.
                        float fHI = fCurFloorHeight / iLauf;
                        // Each pass makes one span, recomputing iEndP from the current iStartP.
                        for (i = 0; i < iLauf; i++)
                        {
                            if (bClockWise)
                                iEndP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iEndP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                            // Same strict 2.4 test as the single layout, applied per edge, so a
                            // short edge gets zero offsets while a long one gets 1.2 at both ends.
                            if (CyriLin.GetLength(pStairRoomCorner[iStartP], pStairRoomCorner[iEndP]) - (fStairTread + fStairRiser) > 0.0F)
                            {
                                fStairLeftWalkWidth = fStairTread;
                                fStairRightWalkWidth = fStairRiser;
                            }
                            else
                            {
                                fStairLeftWalkWidth = 0.0F;
                                fStairRightWalkWidth = 0.0F;
                            }
                            CStairSpan cStair_ = new CStairSpan();
                            // Names are 1-based run numbers as strings.
                            cStair_.m_sName = (i + 1).ToString();
                            cStair_.m_fStairSlabThick = 0.1f;
                            cStair_.m_fStairSlabWidth = fStairWidth;
                            cStair_.m_fHeight = fHI;
                            cStair_.m_fStartPos = fStairLeftWalkWidth;
                            cStair_.m_fEndPos = fStairRightWalkWidth;
                            cStair_.m_fStartH = fHI * i;
                            cStair_.m_fStairDeadLoad = 1.5F;
                            cStair_.m_fStairLiveLoad = 2.0F;
                            m_cStairSpans.Add(cStair_);
                            // iStartP advances two corners per run, so one corner is skipped
                            // between the edges of consecutive runs. Example with 4 corners,
                            // counter-clockwise, start 0: the runs use edges 0-1, 2-3, then 0-1
                            // again for a third run, because 3 + 1 wraps to 0.
                            if (bClockWise)
                                iStartP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iStartP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                            if (bClockWise)
                                iStartP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iStartP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                        }
                        break;
                    }
                // Types 6 to 8 give 2, 3 or 4 runs with equal height shares; tread, riser and
                // width may be shrunk to fit the edge before any span is built.
                case CStair.STAIR_TYPE_6://6 双分平行楼梯
                case CStair.STAIR_TYPE_7://7 三分平行楼梯
                case CStair.STAIR_TYPE_8://8 四分平行楼梯
                    {
                        int i;
                        int iLauf_ = 2;
                        if (this.m_chType == CStair.STAIR_TYPE_6)
                            iLauf_ = 2;
                        else if (this.m_chType == CStair.STAIR_TYPE_7)
                            iLauf_ = 3;
                        else if (this.m_chType == CStair.STAIR_TYPE_8)
                            iLauf_ = 4;
                        iStartP = iStartNo;
                        float fHI_ = fCurFloorHeight / iLauf_;
                        // Restarts from tread 1.2, riser 1.2 and width 1.0, whatever the values at
                        // the top of the method.
                        fStairTread = 1.2F; fStairRiser = 1.2F; fStairWidth = 1.0F;
                        // Set when width has fallen below 0.01. It ends the sizing loop, but the
                        // building loop below still runs and adds spans with the reduced sizes.
                        bool bDelTmpStair = false;
                        // Sizing pass. It adjusts the shared tread, riser and width before any
                        // span exists, so every run of this stair gets the same values.
                        for (i = 0; i < iLauf_; i++)
                        {
                            if (bClockWise)
                                iEndP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iEndP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                            float fStairHorLen_VertCenter_ = CyriLin.GetLength(pStairRoomCorner[iStartP], pStairRoomCorner[iEndP]);
                            // Shrinks in steps of 0.1 until the edge holds two treads. Example: an
                            // edge of 2.1 fails at 1.2 and 1.1 (2.4 and 2.2), then stops at a
                            // tread of about 1.0, giving a riser of about 1.0 and a width of about
                            // 0.8.
                            while (fStairHorLen_VertCenter_ < fStairTread * 2.0F)
                            {
                                fStairTread -= 0.1F;
                                fStairRiser = fStairTread;
                                // Riser follows tread and width stays 0.2 below it, so width
                                // reaches 0.01 when tread is near 0.2. The clamps keep all three
                                // values from going negative.
                                fStairWidth = fStairTread - 0.2F;
                                if (fStairTread < 0) fStairTread = 0;
                                if (fStairRiser < 0) fStairRiser = 0;
                                if (fStairWidth < 0) fStairWidth = 0;
                                if (fStairWidth < 0.01F)
                                {
                                    bDelTmpStair = true;
                                    break;
                                }
                            }
                            // A break inside the while loop only leaves that loop; this check
                            // carries it out of the for loop too.
                            if (bDelTmpStair)
                                break;
                        }
                        // Building pass. Offsets are the sized tread and riser with no length
                        // test. iStartP is still iStartNo here, because the sizing pass does not
                        // move it.
                        for (i = 0; i < iLauf_; i++)
                        {
                            if (bClockWise)
                                iEndP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iEndP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                            float fStairHorLen_VertCenter_ = CyriLin.GetLength(pStairRoomCorner[iStartP], pStairRoomCorner[iEndP]);
                            fStairLeftWalkWidth = fStairTread;
                            fStairRightWalkWidth = fStairRiser;
                            CStairSpan cStair_ = new CStairSpan();
                            cStair_.m_sName = (i + 1).ToString();
                            cStair_.m_fStairSlabThick = 0.1f;
                            // Every run gets the same sized width, e.g. about 0.8 for the 2.1 edge
                            // above, and starts at height fHI_ * i.
                            cStair_.m_fStairSlabWidth = fStairWidth;
                            cStair_.m_fHeight = fHI_;
                            cStair_.m_fStartPos = fStairLeftWalkWidth;
                            cStair_.m_fEndPos = fStairRightWalkWidth;
                            cStair_.m_fStartH = fHI_ * i;
                            cStair_.m_fStairDeadLoad = 1.5F;
                            cStair_.m_fStairLiveLoad = 2.0F;
                            m_cStairSpans.Add(cStair_);
                            // Two-corner advance, as in types 3 to 5.
                            if (bClockWise)
                                iStartP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iStartP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                            if (bClockWise)
                                iStartP = (iStartP - 1 < (0)) ? pStairRoomCorner.Count - 1 : iStartP - 1;
                            else
                                iStartP = (iStartP + 1 >= pStairRoomCorner.Count) ? 0 : iStartP + 1;
                        }
                        break;
                    }
                // Type 9 builds two mirrored halves of the room. Each half goes through the
                // ForShuangFenPinXin helper, and the results are merged into a middle run and two
                // split runs.
                case CStair.STAIR_TYPE_9://9 双分中折楼梯
                    {
                        //双分中折楼梯
                        iStartP = iStartNo;
                        int iPS1, iPE1, iPS2, iPE2, iPS3;
                        // Five corners around iStartP. iPS1 is the neighbour in the walking
                        // direction and iPE1 the neighbour on the other side; iPS2, iPE2 and iPS3
                        // each go one step further beyond iPS1. Example with 8 corners, clockwise,
                        // start 0: iPS1 7, iPE1 1, iPS2 6, iPE2 5, iPS3 4.
                        if (bClockWise)
                        {
                            iPS1 = iStartP - 1;
                            if (iPS1 < 0) iPS1 = pStairRoomCorner.Count - 1;
                            iPE1 = iStartP + 1;
                            if (iPE1 == pStairRoomCorner.Count) iPE1 = 0;
                            iPS2 = iPS1 - 1;
                            if (iPS2 < 0) iPS2 = pStairRoomCorner.Count - 1;
                            iPE2 = iPS2 - 1;
                            if (iPE2 < 0) iPE2 = pStairRoomCorner.Count - 1;
                            iPS3 = iPE2 - 1;
                            if (iPS3 < 0) iPS3 = pStairRoomCorner.Count - 1;
                        }
                        else
                        {
                            iPS1 = iStartP + 1;
                            if (iPS1 == pStairRoomCorner.Count) iPS1 = 0;
                            iPE1 = iStartP - 1;
                            if (iPE1 < 0) iPE1 = pStairRoomCorner.Count - 1;
                            iPS2 = iPS1 + 1;
                            if (iPS2 == pStairRoomCorner.Count) iPS2 = 0;
                            iPE2 = iPS2 + 1;
                            if (iPE2 == pStairRoomCorner.Count) iPE2 = 0;
                            iPS3 = iPE2 + 1;
                            if (iPS3 == pStairRoomCorner.Count) iPS3 = 0;
                        }

                        // jiaoPT_1_2 is the midpoint of the iPS1-iPS2 edge, z included.
                        CFloat3DPoint jiaoPT_1_2 = new CFloat3DPoint(), p1_t = new CFloat3DPoint();
                        jiaoPT_1_2.x = 0.5f * (pStairRoomCorner[iPS1].x + pStairRoomCorner[iPS2].x);
                        jiaoPT_1_2.y = 0.5f * (pStairRoomCorner[iPS1].y + pStairRoomCorner[iPS2].y);
                        jiaoPT_1_2.z = 0.5f * (pStairRoomCorner[iPS1].z + pStairRoomCorner[iPS2].z);
                        // The angle is treated as degrees and converted to radians. The variable
                        // named sin receives the cosine and cos receives the sine.
                        float angle = CyriLin.GetAngle(pStairRoomCorner[iPS1].x, pStairRoomCorner[iPS1].y, pStairRoomCorner[iPS2].x, pStairRoomCorner[iPS2].y);
                        float sin = (float)Math.Cos(angle * (Math.PI / 180.0));
                        float cos = (float)Math.Sin(angle * (Math.PI / 180.0));
                        // p1_t is the midpoint moved by (-sin a, cos a), a unit step turned 90
                        // degrees from direction a. If a is the iPS1-iPS2 direction, the line from
                        // the midpoint to p1_t is the perpendicular through it.
                        p1_t.x = jiaoPT_1_2.x - cos;
                        p1_t.y = jiaoPT_1_2.y + sin;
                        p1_t.z = jiaoPT_1_2.z;
                        float jiaoPT_1_2_tmp_outX = 0.0f;
                        float jiaoPT_1_2_tmp_outY = 0.0f;
                        // Intersects the line through iStartP and iPE2 with that perpendicular;
                        // the crossing point comes back through the two ref floats, which start at
                        // 0.
                        TGsGlobal.LineCrossPoint(pStairRoomCorner[iStartP].x, pStairRoomCorner[iStartP].y, pStairRoomCorner[iPE2].x, pStairRoomCorner[iPE2].y, jiaoPT_1_2.x, jiaoPT_1_2.y, p1_t.x, p1_t.y, ref jiaoPT_1_2_tmp_outX, ref jiaoPT_1_2_tmp_outY);
                        // jiaoPT_1 and jiaoPT_1_TmpCenter hold the same crossing point as separate
                        // objects, one for each half polygon; both take z from the midpoint.
                        CFloat3DPoint jiaoPT_1 = new CFloat3DPoint();
                        CFloat3DPoint jiaoPT_1_TmpCenter = new CFloat3DPoint();
                        jiaoPT_1.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1.z = jiaoPT_1_2.z;
                        jiaoPT_1_TmpCenter.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1_TmpCenter.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1_TmpCenter.z = jiaoPT_1_2.z;
                        // i1p1 equals iStartP and i1p2 equals iPE2, so vPE1 lists the iStartP
                        // corner twice and vPE2 lists the iPE2 corner twice.
                        int i1p1, i1p2;
                        i1p1 = iStartP;//第一段楼梯起始
                        i1p2 = iPE2;//第一段楼梯结束
                        bool b1; bool b2;
                        int iVertIni1, iVertIni2;
                        List<CFloat3DPoint> vPE1 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> vPE2 = new List<CFloat3DPoint>();
                        // Half 1 is walked opposite to bClockWise and half 2 with it. In each pair
                        // of orders, the second keeps the crossing point first and reverses the
                        // other five points.
                        if (bClockWise) b1 = false; else b1 = true;
                        if (b1)
                        {
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[i1p1]));//#起始为中间时大平台
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPE1]));//#为中间时小平台
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPS1]));//#大平台
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_2));
                            iVertIni1 = 0;
                        }
                        else
                        {
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_2));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPS1]));//#大平台
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPE1]));//#为中间时小平台
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[i1p1]));
                            iVertIni1 = 0;
                        }
                        b2 = bClockWise;
                        if (b2)
                        {
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[i1p2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS3]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPE2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS2]));//#起始大平台
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_2));
                            iVertIni2 = 0;
                        }
                        else
                        {
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_2));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS2]));//#起始大平台
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPE2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS3]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[i1p2]));
                            iVertIni2 = 0;
                        }

                        // Reset to width 1.5, tread 1.2 and riser 1.2 before the helper calls. In
                        // this case the helpers receive 0.75 and 1.5 as the two width arguments,
                        // in that order.
                        fStairWidth = 1.5f;//平行双跑1.3
                        fStairTread = 1.2F;//平行双跑0.9
                        fStairRiser = 1.2F;//平行双跑1.2

                        List<CStairSpan> OutStair1 = new List<CStairSpan>();
                        List<CStairSpan> OutStair2 = new List<CStairSpan>();
                        // Both halves use the full floor height, slab thickness 0.1 and loads 1.5
                        // and 2.0; each helper fills its own list through ref.
                        Init_A_PingXinLiangPao_ForShuangFenPinXin(vPE1, iVertIni1, b1, fPlainSlabThick, fCurFloorHeight, 0.1f, fStairWidth * 0.5f, fStairWidth, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair1);
                        Init_A_PingXinLiangPao_ForShuangFenPinXin(vPE2, iVertIni2, b2, fPlainSlabThick, fCurFloorHeight, 0.1F, fStairWidth * 0.5F, fStairWidth, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair2);
                        // Merging needs at least two runs from each half; otherwise no span is
                        // added for this type, yet Init still returns true. The middle run is half
                        // 2's first run widened by half 1's first-run width, e.g. 0.75 + 0.75 =
                        // 1.5 if both came back at 0.75. The split runs come from each half's
                        // second run.
                        if (OutStair1.Count >= 2 && OutStair2.Count >= 2)
                        {
                            CStairSpan cStair__ = (CStairSpan)OutStair2[0].Clone();
                            cStair__.m_sName = "中间跑";
                            cStair__.m_fStairSlabWidth = cStair__.m_fStairSlabWidth + OutStair1[0].m_fStairSlabWidth;
                            m_cStairSpans.Add(cStair__);
                            cStair__ = (CStairSpan)OutStair1[1].Clone();
                            cStair__.m_sName = "分跑1";
                            m_cStairSpans.Add(cStair__);
                            cStair__ = (CStairSpan)OutStair2[1].Clone();
                            cStair__.m_sName = "分跑2";
                            m_cStairSpans.Add(cStair__);
                        }
                        // m_cStairSpans keeps the objects returned by Clone, not the items of
                        // these lists, before the lists are cleared.
                        Clear(ref OutStair1);
                        Clear(ref OutStair2);
                        break;
                    }
                // Type 10 uses the same corner indices, midpoint and crossing point as type 9. The
                // halves start from room corners, the direction flags are swapped, and the merge
                // order is reversed.
                case CStair.STAIR_TYPE_10://10 双分中折楼梯
                    {
                        iStartP = iStartNo;
                        int iPS1, iPE1, iPS2, iPE2, iPS3;
                        if (bClockWise)
                        {
                            iPS1 = iStartP - 1;
                            if (iPS1 < 0) iPS1 = pStairRoomCorner.Count - 1;
                            iPE1 = iStartP + 1;
                            if (iPE1 == pStairRoomCorner.Count) iPE1 = 0;
                            iPS2 = iPS1 - 1;
                            if (iPS2 < 0) iPS2 = pStairRoomCorner.Count - 1;
                            iPE2 = iPS2 - 1;
                            if (iPE2 < 0) iPE2 = pStairRoomCorner.Count - 1;
                            iPS3 = iPE2 - 1;
                            if (iPS3 < 0) iPS3 = pStairRoomCorner.Count - 1;
                        }
                        else
                        {
                            iPS1 = iStartP + 1;
                            if (iPS1 == pStairRoomCorner.Count) iPS1 = 0;
                            iPE1 = iStartP - 1;
                            if (iPE1 < 0) iPE1 = pStairRoomCorner.Count - 1;
                            iPS2 = iPS1 + 1;
                            if (iPS2 == pStairRoomCorner.Count) iPS2 = 0;
                            iPE2 = iPS2 + 1;
                            if (iPE2 == pStairRoomCorner.Count) iPE2 = 0;
                            iPS3 = iPE2 + 1;
                            if (iPS3 == pStairRoomCorner.Count) iPS3 = 0;
                        }

                        CFloat3DPoint jiaoPT_1_2 = new CFloat3DPoint(), p1_t = new CFloat3DPoint();
                        jiaoPT_1_2.x = 0.5f * (pStairRoomCorner[iPS1].x + pStairRoomCorner[iPS2].x);
                        jiaoPT_1_2.y = 0.5f * (pStairRoomCorner[iPS1].y + pStairRoomCorner[iPS2].y);
                        jiaoPT_1_2.z = 0.5f * (pStairRoomCorner[iPS1].z + pStairRoomCorner[iPS2].z);
                        // This branch takes the angle from TGsGlobal.GetAngle, where type 9 uses
                        // CyriLin.GetAngle.
                        float angle = TGsGlobal.GetAngle(pStairRoomCorner[iPS1].x, pStairRoomCorner[iPS1].y, pStairRoomCorner[iPS2].x, pStairRoomCorner[iPS2].y);
                        float sin = (float)Math.Cos(angle * (Math.PI / 180.0));
                        float cos = (float)Math.Sin(angle * (Math.PI / 180.0));
                        p1_t.x = jiaoPT_1_2.x - cos;
                        p1_t.y = jiaoPT_1_2.y + sin;
                        p1_t.z = jiaoPT_1_2.z;
                        float jiaoPT_1_2_tmp_outX = 0.0f;
                        float jiaoPT_1_2_tmp_outY = 0.0f;
                        TGsGlobal.LineCrossPoint(pStairRoomCorner[iStartP].x, pStairRoomCorner[iStartP].y, pStairRoomCorner[iPE2].x, pStairRoomCorner[iPE2].y, jiaoPT_1_2.x, jiaoPT_1_2.y, p1_t.x, p1_t.y, ref jiaoPT_1_2_tmp_outX, ref jiaoPT_1_2_tmp_outY);
                        CFloat3DPoint jiaoPT_1 = new CFloat3DPoint();
                        CFloat3DPoint jiaoPT_1_TmpCenter = new CFloat3DPoint();
                        jiaoPT_1.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1.z = jiaoPT_1_2.z;
                        jiaoPT_1_TmpCenter.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1_TmpCenter.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1_TmpCenter.z = jiaoPT_1_2.z;
                        int i1p1 = iStartP;//第一段楼梯起始
                        int i1p2 = iPE2;//第一段楼梯结束
                        bool b1; bool b2;
                        int iVertIni1, iVertIni2;
                        List<CFloat3DPoint> vPE1 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> vPE2 = new List<CFloat3DPoint>();
                        // Here half 1 follows bClockWise and half 2 runs opposite, the reverse of
                        // type 9. In each pair of orders, the second keeps the first corner and
                        // reverses the other five points.
                        b1 = bClockWise;
                        if (b1)
                        {
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPE1]));//#为中间时小平台
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[i1p1]));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_2));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPS1]));//#大平台
                            iVertIni1 = 0;
                        }
                        else
                        {
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPS1]));//#大平台
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_2));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[i1p1]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPE1]));//#为中间时小平台
                            iVertIni1 = 0;
                        }
                        if (bClockWise) b2 = false; else b2 = true;
                        if (b2)
                        {
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPE2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS3]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[i1p2]));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_2));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS2]));//#起始大平台
                            iVertIni2 = 0;
                        }
                        else
                        {
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPE2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS2]));//#起始大平台
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_2));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[i1p2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS3]));
                            iVertIni2 = 0;
                        }

                        fStairWidth = 1.5f;//平行双跑1.3
                        fStairTread = 1.2F;//平行双跑0.9
                        fStairRiser = 1.2F;//平行双跑1.2

                        List<CStairSpan> OutStair1 = new List<CStairSpan>();
                        List<CStairSpan> OutStair2 = new List<CStairSpan>();
                        // The width arguments are swapped relative to type 9: full width 1.5
                        // first, then 0.75.
                        Init_A_PingXinLiangPao_ForShuangFenPinXin(vPE1, iVertIni1, b1, fPlainSlabThick, fCurFloorHeight, 0.1f, fStairWidth, fStairWidth * 0.5f, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair1);
                        Init_A_PingXinLiangPao_ForShuangFenPinXin(vPE2, iVertIni2, b2, fPlainSlabThick, fCurFloorHeight, 0.1F, fStairWidth, fStairWidth * 0.5F, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair2);
                        // The first run of each half becomes a split run. Half 2's second run
                        // becomes the middle run, widened by half 1's second-run width. The spans
                        // are added split, split, middle.
                        if (OutStair1.Count >= 2 && OutStair2.Count >= 2)
                        {
                            CStairSpan cStair__ = (CStairSpan)OutStair1[0].Clone();
                            cStair__.m_sName = "分跑1";
                            m_cStairSpans.Add(cStair__);
                            cStair__ = (CStairSpan)OutStair2[0].Clone();
                            cStair__.m_sName = "分跑2";
                            m_cStairSpans.Add(cStair__);
                            cStair__ = (CStairSpan)OutStair2[1].Clone();
                            cStair__.m_sName = "中间跑";
                            cStair__.m_fStairSlabWidth = cStair__.m_fStairSlabWidth + OutStair1[1].m_fStairSlabWidth;
                            m_cStairSpans.Add(cStair__);
                        }
                        Clear(ref OutStair1);
                        Clear(ref OutStair2);
                        break;
                    }
                // Type 11 works from four consecutive corners starting at iStartP and builds
                // five-point halves that go through the ForShuangFenZhuangJiao helper.
                case CStair.STAIR_TYPE_11://11 双分转角楼梯
                    {
                        //双分转角楼梯
                        iStartP = iStartNo;//出口楼梯平台
                        int iPS1_S, iPE1_S, iPS2_S;
                        // iPS1_S, iPE1_S and iPS2_S are the next three corners in the walking
                        // direction. Example with 6 corners, counter-clockwise, start 4: 5, 0, 1.
                        if (bClockWise)
                        {
                            iPS1_S = iStartP - 1;
                            if (iPS1_S < 0) iPS1_S = pStairRoomCorner.Count - 1;
                            iPE1_S = iPS1_S - 1;
                            if (iPE1_S < 0) iPE1_S = pStairRoomCorner.Count - 1;
                            iPS2_S = iPE1_S - 1;
                            if (iPS2_S < 0) iPS2_S = pStairRoomCorner.Count - 1;
                        }
                        else
                        {
                            iPS1_S = iStartP + 1;
                            if (iPS1_S == pStairRoomCorner.Count) iPS1_S = 0;
                            iPE1_S = iPS1_S + 1;
                            if (iPE1_S == pStairRoomCorner.Count) iPE1_S = 0;
                            iPS2_S = iPE1_S + 1;
                            if (iPS2_S == pStairRoomCorner.Count) iPS2_S = 0;
                        }
                        // Midpoint of the iPS1_S-iPE1_S edge, with a unit offset turned 90 degrees
                        // from that edge's angle, as in type 9.
                        CFloat3DPoint jiaoPT_1_2_S = new CFloat3DPoint(), p1_t_S = new CFloat3DPoint();
                        jiaoPT_1_2_S.x = 0.5f * (pStairRoomCorner[iPS1_S].x + pStairRoomCorner[iPE1_S].x);
                        jiaoPT_1_2_S.y = 0.5f * (pStairRoomCorner[iPS1_S].y + pStairRoomCorner[iPE1_S].y);
                        jiaoPT_1_2_S.z = 0.5f * (pStairRoomCorner[iPS1_S].z + pStairRoomCorner[iPE1_S].z);
                        float angle = TGsGlobal.GetAngle(pStairRoomCorner[iPS1_S].x, pStairRoomCorner[iPS1_S].y, pStairRoomCorner[iPE1_S].x, pStairRoomCorner[iPE1_S].y);
                        float sin = (float)Math.Cos(angle * (Math.PI / 180.0));
                        float cos = (float)Math.Sin(angle * (Math.PI / 180.0));
                        p1_t_S.x = jiaoPT_1_2_S.x - cos;
                        p1_t_S.y = jiaoPT_1_2_S.y + sin;
                        p1_t_S.z = jiaoPT_1_2_S.z;
                        float jiaoPT_1_2_tmp_outX = 0.0f;
                        float jiaoPT_1_2_tmp_outY = 0.0f;
                        // The perpendicular is crossed with the line from iStartP to iPS2_S.
                        TGsGlobal.LineCrossPoint(pStairRoomCorner[iStartP].x, pStairRoomCorner[iStartP].y, pStairRoomCorner[iPS2_S].x, pStairRoomCorner[iPS2_S].y, jiaoPT_1_2_S.x, jiaoPT_1_2_S.y, p1_t_S.x, p1_t_S.y, ref jiaoPT_1_2_tmp_outX, ref jiaoPT_1_2_tmp_outY);
                        CFloat3DPoint jiaoPT_1_S = new CFloat3DPoint();
                        CFloat3DPoint jiaoPT_1_TmpCenter_S = new CFloat3DPoint();
                        jiaoPT_1_S.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1_S.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1_S.z = jiaoPT_1_2_S.z;
                        jiaoPT_1_TmpCenter_S.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1_TmpCenter_S.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1_TmpCenter_S.z = jiaoPT_1_2_S.z;
                        int i1p1_S, i1p2_S;
                        i1p1_S = iStartP;//第一段楼梯起始
                        i1p2_S = iPS2_S;//第一段楼梯结束
                        bool b1_S, b2_S;
                        int iVertIni1_S, iVertIni2_S;
                        List<CFloat3DPoint> vPE1_S = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> vPE2_S = new List<CFloat3DPoint>();
                        // Half 1 runs opposite to bClockWise and half 2 with it, as in type 9.
                        // vPE1_S names iStartP twice through i1p1_S, and vPE2_S names iPS2_S twice
                        // through i1p2_S.
                        if (bClockWise) b1_S = false; else b1_S = true;
                        if (b1_S)
                        {
                            vPE1_S.Add(new CFloat3DPoint(jiaoPT_1_S));
                            vPE1_S.Add(new CFloat3DPoint(pStairRoomCorner[i1p1_S]));
                            vPE1_S.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1_S.Add(new CFloat3DPoint(pStairRoomCorner[iPS1_S]));
                            vPE1_S.Add(new CFloat3DPoint(jiaoPT_1_2_S));
                            iVertIni1_S = 0;
                        }
                        else
                        {
                            vPE1_S.Add(new CFloat3DPoint(jiaoPT_1_S));
                            vPE1_S.Add(new CFloat3DPoint(jiaoPT_1_2_S));
                            vPE1_S.Add(new CFloat3DPoint(pStairRoomCorner[iPS1_S]));
                            vPE1_S.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1_S.Add(new CFloat3DPoint(pStairRoomCorner[i1p1_S]));
                            iVertIni1_S = 0;
                        }
                        b2_S = bClockWise;
                        if (b2_S)
                        {
                            vPE2_S.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter_S));
                            vPE2_S.Add(new CFloat3DPoint(pStairRoomCorner[i1p2_S]));
                            vPE2_S.Add(new CFloat3DPoint(pStairRoomCorner[iPS2_S]));
                            vPE2_S.Add(new CFloat3DPoint(pStairRoomCorner[iPE1_S]));
                            vPE2_S.Add(new CFloat3DPoint(jiaoPT_1_2_S));
                            iVertIni2_S = 0;
                        }
                        else
                        {
                            vPE2_S.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter_S));
                            vPE2_S.Add(new CFloat3DPoint(jiaoPT_1_2_S));
                            vPE2_S.Add(new CFloat3DPoint(pStairRoomCorner[iPE1_S]));
                            vPE2_S.Add(new CFloat3DPoint(pStairRoomCorner[iPS2_S]));
                            vPE2_S.Add(new CFloat3DPoint(pStairRoomCorner[i1p2_S]));
                            iVertIni2_S = 0;
                        }
                        // Width is 1.0 for types 11 and 12, so the helpers receive 0.5 and 1.0
                        // here.
                        fStairWidth = 1f;//平行双跑1.3
                        fStairTread = 1.2F;//平行双跑0.9
                        fStairRiser = 1.2F;//平行双跑1.2
                        List<CStairSpan> OutStair1_S = new List<CStairSpan>();
                        List<CStairSpan> OutStair2_S = new List<CStairSpan>();
                        // Both halves use the full floor height and fixed loads 1.5 and 2.0; each
                        // result list is filled through ref.
                        Init_A_PingXinLiangPao_ForShuangFenZhuangJiao(vPE1_S, iVertIni1_S, b1_S, fPlainSlabThick, fCurFloorHeight, 0.1f, fStairWidth * 0.5f, fStairWidth, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair1_S);
                        Init_A_PingXinLiangPao_ForShuangFenZhuangJiao(vPE2_S, iVertIni2_S, b2_S, fPlainSlabThick, fCurFloorHeight, 0.1f, fStairWidth * 0.5f, fStairWidth, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair2_S);
                        // Same merge as type 9: the middle run comes from half 2's first run
                        // widened by half 1's first-run width, then the two second runs become
                        // split runs.
                        if (OutStair1_S.Count >= 2 && OutStair2_S.Count >= 2)
                        {
                            CStairSpan cStair = (CStairSpan)OutStair2_S[0].Clone();
                            cStair.m_sName = "中间跑";
                            cStair.m_fStairSlabWidth = cStair.m_fStairSlabWidth + OutStair1_S[0].m_fStairSlabWidth;
                            m_cStairSpans.Add(cStair);
                            cStair = (CStairSpan)OutStair1_S[1].Clone();
                            cStair.m_sName = "分跑1";
                            m_cStairSpans.Add(cStair);
                            cStair = (CStairSpan)OutStair2_S[1].Clone();
                            cStair.m_sName = "分跑2";
                            m_cStairSpans.Add(cStair);
                        }
                        Clear(ref OutStair1_S);
                        Clear(ref OutStair2_S);
                        break;
                    }
                // Type 12 splits the room with a perpendicular through the midpoint of the edge
                // from iStartP to its neighbour in the walking direction.
                case CStair.STAIR_TYPE_12://12
                    {
                        iStartP = iStartNo;//出口楼梯平台
                        int iPS1_Z, iPE1_Z, iPS2_Z;
                        // iPS1_Z is the neighbour in the walking direction, iPE1_Z the other
                        // neighbour, and iPS2_Z one step beyond iPS1_Z. Example with 4 corners,
                        // clockwise, start 1: 0, 2, 3.
                        if (bClockWise)
                        {
                            iPS1_Z = iStartP - 1;
                            if (iPS1_Z < 0) iPS1_Z = pStairRoomCorner.Count - 1;
                            iPE1_Z = iStartP + 1;
                            if (iPE1_Z == pStairRoomCorner.Count) iPE1_Z = 0;
                            iPS2_Z = iPS1_Z - 1;
                            if (iPS2_Z < 0) iPS2_Z = pStairRoomCorner.Count - 1;
                        }
                        else
                        {
                            iPS1_Z = iStartP + 1;
                            if (iPS1_Z == pStairRoomCorner.Count) iPS1_Z = 0;
                            iPE1_Z = iStartP - 1;
                            if (iPE1_Z < 0) iPE1_Z = pStairRoomCorner.Count - 1;
                            iPS2_Z = iPS1_Z + 1;
                            if (iPS2_Z == pStairRoomCorner.Count) iPS2_Z = 0;
                        }
                        // Unlike types 9 to 11, the midpoint lies on an edge that touches iStartP.
                        CFloat3DPoint jiaoPT_1_2_Z = new CFloat3DPoint(), p1_t_Z = new CFloat3DPoint();
                        jiaoPT_1_2_Z.x = 0.5f * (pStairRoomCorner[iStartP].x + pStairRoomCorner[iPS1_Z].x);
                        jiaoPT_1_2_Z.y = 0.5f * (pStairRoomCorner[iStartP].y + pStairRoomCorner[iPS1_Z].y);
                        jiaoPT_1_2_Z.z = 0.5f * (pStairRoomCorner[iStartP].z + pStairRoomCorner[iPS1_Z].z);
                        CFloat3DPoint jiaoPT_1_Z = new CFloat3DPoint();
                        CFloat3DPoint jiaoPT_1_TmpCenter_Z = new CFloat3DPoint();
                        float angle = TGsGlobal.GetAngle(pStairRoomCorner[iStartP].x, pStairRoomCorner[iStartP].y, pStairRoomCorner[iPS1_Z].x, pStairRoomCorner[iPS1_Z].y);
                        float sin = (float)Math.Cos(angle * (Math.PI / 180.0));
                        float cos = (float)Math.Sin(angle * (Math.PI / 180.0));
                        p1_t_Z.x = jiaoPT_1_2_Z.x - cos;
                        p1_t_Z.y = jiaoPT_1_2_Z.y + sin;
                        p1_t_Z.z = jiaoPT_1_2_Z.z;
                        float jiaoPT_1_2_tmp_outX = 0.0f;
                        float jiaoPT_1_2_tmp_outY = 0.0f;
                        // The perpendicular is crossed with the line from iPE1_Z to iPS2_Z.
                        TGsGlobal.LineCrossPoint(pStairRoomCorner[iPE1_Z].x, pStairRoomCorner[iPE1_Z].y, pStairRoomCorner[iPS2_Z].x, pStairRoomCorner[iPS2_Z].y, jiaoPT_1_2_Z.x, jiaoPT_1_2_Z.y, p1_t_Z.x, p1_t_Z.y, ref jiaoPT_1_2_tmp_outX, ref jiaoPT_1_2_tmp_outY);
                        jiaoPT_1_Z.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1_Z.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1_Z.z = jiaoPT_1_2_Z.z;
                        jiaoPT_1_TmpCenter_Z.x = jiaoPT_1_2_tmp_outX;
                        jiaoPT_1_TmpCenter_Z.y = jiaoPT_1_2_tmp_outY;
                        jiaoPT_1_TmpCenter_Z.z = jiaoPT_1_2_Z.z;

                        // i1p1 repeats iPE1_Z and i1p2 repeats iPS2_Z, so each five-point list
                        // names one corner twice.
                        int i1p1 = iPE1_Z;//第一段楼梯起始
                        int i1p2 = iPS2_Z;//第一段楼梯结束
                        bool b1;
                        bool b2;
                        int iVertIni1;
                        int iVertIni2;
                        List<CFloat3DPoint> vPE1 = new List<CFloat3DPoint>();
                        List<CFloat3DPoint> vPE2 = new List<CFloat3DPoint>();
                        // The flags follow type 10: half 1 goes with bClockWise and half 2 runs
                        // opposite.
                        b1 = bClockWise;
                        if (b1)
                        {
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPE1_Z]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[i1p1]));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_Z));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_2_Z));
                            iVertIni1 = 0;
                        }
                        else
                        {
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iStartP]));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_2_Z));
                            vPE1.Add(new CFloat3DPoint(jiaoPT_1_Z));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[i1p1]));
                            vPE1.Add(new CFloat3DPoint(pStairRoomCorner[iPE1_Z]));
                            iVertIni1 = 0;
                        }

                        if (bClockWise) b2 = false; else b2 = true;
                        if (b2)
                        {
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS1_Z]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS2_Z]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[i1p2]));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter_Z));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_2_Z));
                            iVertIni2 = 0;
                        }
                        else
                        {
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS1_Z]));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_2_Z));
                            vPE2.Add(new CFloat3DPoint(jiaoPT_1_TmpCenter_Z));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[i1p2]));
                            vPE2.Add(new CFloat3DPoint(pStairRoomCorner[iPS2_Z]));
                            iVertIni2 = 0;
                        }
                        // Width 1.0, with the full width passed first and the half second, the
                        // order type 10 uses.
                        fStairWidth = 1f;//平行双跑1.3
                        fStairTread = 1.2F;//平行双跑0.9
                        fStairRiser = 1.2F;//平行双跑1.2
                        List<CStairSpan> OutStair1_Z = new List<CStairSpan>();
                        List<CStairSpan> OutStair2 = new List<CStairSpan>();
                        Init_A_PingXinLiangPao_ForShuangFenZhuangJiao(vPE1, iVertIni1, b1, fPlainSlabThick, fCurFloorHeight, 0.1f, fStairWidth, fStairWidth * 0.5f, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair1_Z);
                        Init_A_PingXinLiangPao_ForShuangFenZhuangJiao(vPE2, iVertIni2, b2, fPlainSlabThick, fCurFloorHeight, 0.1f, fStairWidth, fStairWidth * 0.5f, 1.5F, 2.0F, fStairTread, fStairRiser, ref OutStair2);
                        // Merge as in type 10: two split runs from the first runs, then the middle
                        // run from half 2's second run widened by half 1's second-run width.
                        if (OutStair1_Z.Count >= 2 && OutStair2.Count >= 2)
                        {
                            CStairSpan cStair__ = (CStairSpan)OutStair1_Z[0].Clone();
                            cStair__.m_sName = "分跑1";
                            m_cStairSpans.Add(cStair__);
                            cStair__ = (CStairSpan)OutStair2[0].Clone();
                            cStair__.m_sName = "分跑2";
                            m_cStairSpans.Add(cStair__);
                            cStair__ = (CStairSpan)OutStair2[1].Clone();
                            cStair__.m_sName = "中间跑";
                            cStair__.m_fStairSlabWidth = cStair__.m_fStairSlabWidth + OutStair1_Z[1].m_fStairSlabWidth;
                            m_cStairSpans.Add(cStair__);
                        }
                        Clear(ref OutStair1_Z);
                        Clear(ref OutStair2);
                        break;
                    }
                // Unknown m_chType: a modal message box is shown, no span is added, and execution
                // continues to return true. Callers therefore cannot tell this case from success
                // by the return value.
                default:
                    MessageBox.Show("未知的楼梯类型", "提示");
                    break;
            }
            return true;
        }
        #endregion
    }
}
