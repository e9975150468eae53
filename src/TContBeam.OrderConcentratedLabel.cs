/*
 * Finds a place for a continuous beam's number label: the concentrated label in connumpos, or the
 * in-situ label in simnumpos, chosen by numshow. It first tries the point FindAPosOnBeam gives. It
 * keeps that point if the checks against the beam's own connection area, walls, other beams,
 * columns and axes all pass. Failing that, and unless chType is 4, it looks for a slab lying along
 * one of the beam's members and lets that slab's GetConcentratePos place the label; slabs whose
 * LargeSlab() is 1 are tried before those where it is 2. When chType is 4 it instead tries spans
 * along the beam's centre line, for in-situ labels only if chLLBeamOnColWall is CTRUE. Each
 * success writes the coordinates into the chosen position and clears its m_bMove flag; if every
 * attempt fails the flag stays set.
 */
using System;

using PrivoNiaTools;

namespace PrivoNia
{
    /// <summary>
    /// 连续承梁类
    /// 0.连续承梁类的成员: BeamHead
    /// 1.连续承梁类的属性: 
    /// connumpos 连续梁的编号、集中标注位置
    /// simnumpos 连续梁的编号、原位标注位置
    /// numshow 集中或原位标注的显示次数
    /// </summary>
    public partial class TContBeam : TWGraph
    {
        /// <summary>
        /// 连续梁编号和截面高度集中标注
        /// </summary>
        public void OrderConcentratePos(sbyte chType = 4, bool bOverLapBeam = true)
        {
            // x1,y1 start as the stored label position and are replaced by the point
            // FindAPosOnBeam finds. x4..x6 and y4..y6 are reused later as beam centre-line ends,
            // so their meaning changes from section to section.
            float x1, y1;//编号计算坐标
            float x2 = 0, y2 = 0;//一对平行钢筋线中心线 起始坐标
            float x4 = 0, y4 = 0;//中心线紧邻墙左上角
            float x5 = 0, y5 = 0;//中心线紧邻墙右下角
            float x6 = 0, y6 = 0;//编号初始坐标
            TStrPos spos;//编号区
            string sNum;//编号
            // Stays 1 for the concentrated label, becomes 2 for the in-situ label and 3 for the
            // shifted try before the first member. It is passed to the overlap and placement calls
            // as a mode.
            sbyte moveType = 1;//梁宽方向和连接区不越界
            float dk = 0;//宽度
            float dl = 0;//延伸长度
            float ang = 0;//角度
            float CosA, SinA;//辅助量
            float L0;//长度

            // Nothing is placed when the first member has no GBBeam, or when its first line is
            // type 3, the arc segment type that is cast to TCBeamSeg further down.
            if (BeamHead.First.Value.GBBeam == null)
                return;
            if (BeamHead.First.Value.LineHead.First.Value.GetLineType() == 3)
                return;

            // numshow equal to CFALSE selects the in-situ position simnumpos; any other value
            // selects the concentrated connumpos.
            if (numshow == EConst.CFALSE)
            {
                // m_bMove is the flag this method clears after a successful placement; when it is
                // already clear, the method does nothing.
                if (!simnumpos.m_bMove)
                    return;
                x1 = simnumpos.x;
                y1 = simnumpos.y;
                dk = simnumpos.h;
                dl = simnumpos.l;
                spos = simnumpos;
                moveType = 2;
                // L0, the label length, is handed to FindAPosOnBeam and later sets the step for
                // the shifted searches.
                L0 = simnumpos.l;
            }
            else
            {
                if (!connumpos.m_bMove)
                    return;
                x1 = connumpos.x;
                y1 = connumpos.y;
                dk = connumpos.h;
                dl = connumpos.l;
                spos = connumpos;
                L0 = connumpos.l;
            }
            // The beam number is used here only to pick which layer flags decide whether the label
            // is shown.
            sNum = GetBeamNumber(0);//获取梁编号
            // FindAPosOnBeam updates x1,y1 and sets ang, x4, y4 and x6. Its result chIndex decides
            // below whether the found point is written into spos for the checks.
            sbyte chIndex = FindAPosOnBeam(L0, ref x1, ref y1, ref x2, ref y2, ref ang, ref x4, ref y4, ref x6);//得到标注初始坐标
            // Numbers containing one of these codes are gated by the major-beam layers; all others
            // are gated by the secondary-beam layers.
            if (sNum.Contains("KL") || sNum.Contains("LL") || sNum.Contains("KZL")
                || sNum.Contains("TZL") || sNum.Contains("XL"))//框架主梁或井字架主梁
            {
                // Angles strictly between 45 and 135 or between 225 and 315 degrees use the Y
                // layer, and all others, including exactly 45 and 135, use the X layer. For
                // example 90 uses Y, while 30 or 180 use X. A hidden layer returns at once with
                // m_bMove still set.
                if ((ang > 45f && ang < 135f) || (ang > 225f && ang < 315f))
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow)
                        return;
                }
                else
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow)
                        return;
                }
            }
            else
            {
                if ((ang > 45f && ang < 135f) || (ang > 225f && ang < 315f))//标准梁
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow)
                        return;
                }
                else
                {
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow)
                        return;
                }
            }
            // CosA and SinA give the unit direction along the beam. 3.1415925 serves as pi here
            // and in every later degree-to-radian conversion.
            CosA = (float)Math.Cos(ang * 3.1415925f / 180f);//标识方向
            SinA = (float)Math.Sin(ang * 3.1415925f / 180f);
            // btemp carries the mode into the overlap checks without changing moveType, which the
            // later placement calls still read.
            sbyte btemp = moveType;
            // The found point is written into spos temporarily so the overlap checks see it, with
            // btemp 3. The old spos coordinates are kept in x5,y5 and must be put back on the
            // rejected path below, before anything else reads spos.
            if (chIndex == EConst.CTRUE && numshow != 0)
            {
                x5 = spos.x;//保存数值
                y5 = spos.y;
                spos.x = x1;
                spos.y = y1;
                btemp = 3;
            }
            else
            {
                // Even when the found point is not tried, x5,y5 keep the stored coordinates,
                // because BeamNoLineOverLap is given these rather than x1,y1.
                x5 = spos.x;
                y5 = spos.y;
            }

            // All conditions must hold to accept the point. There must be no overlap with the
            // connection area, the beam's number line or walls, nor, when bOverLapBeam is true,
            // with other beams. The column, wall and axis test runs only when chLLBeamOnColWall is
            // non-zero. With bOverLapBeam, the point x4,y4 must also pass SameSectAndDensity.
            // Evaluation stops at the first failing test.
            if (!TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(this, spos, x1, y1, dk, dl, CosA, SinA, btemp, chType)//标注不与其连接区重叠
                && !BeamNoLineOverLap(this, x5, y5, chType) && !TGsGlobal.WStates.GraphGroup.OverLapWall(x1, y1, dk, dl, CosA, SinA, btemp, true)//标注不与墙重叠
                && (!bOverLapBeam || !TGsGlobal.WStates.GraphGroup.OverLapBeam(x1, y1, dk, dl, CosA, SinA, btemp, false)) //标注不与梁线、梁重叠
                && (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 0 ||
                !TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(spos, x1, y1, dk, dl, CosA, SinA, btemp))//标注不与墙或柱或轴网等重叠//门垛与墙或柱或轴网重叠的情况不在考虑之列
                && (!bOverLapBeam || SameSectAndDensity(x4, y4, CosA, SinA)))//两次标注同截面
            {
                // On acceptance the found point is written again. m_bMove is cleared in both
                // cases, so when chIndex is not CTRUE the stored coordinates are accepted
                // unchanged.
                if (chIndex == EConst.CTRUE && numshow != 0)
                {
                    spos.x = x1;
                    spos.y = y1;
                }
                spos.m_bMove = false;
                return;
            }
            // On rejection the coordinates saved above are put back, so the slab and column
            // searches start from the stored position.
            if (chIndex == EConst.CTRUE && numshow != 0)
            {
                spos.x = x5;
                spos.y = y5;
            }
            //移动位置后,原位标注的搜索范围要扩大
            //先调整标注竖线位置
            float dColmnX = 0;
            float dColmnY = 0;
            float dSlabX = 0;
            float dSlabY = 0;
            float x;//柱钢筋线或墙钢筋线中心线横坐标
            float y;//柱钢筋线或墙钢筋线中心线纵坐标
            float din;//判断墙、柱位置的辅助量

            #region 板平行于选择梁的中心线位置查找
            //从集合中查找标注的平行板
            if (TGsGlobal.WStates.GraphGroup.ContSlabHead != null && TGsGlobal.WStates.GraphGroup.ContSlabHead.First != null &&
                chType != 4)
            {
                // The do-while loops read First before testing, so each is guarded by a check that
                // its list is not empty.
                TLinkedListNode<TContSlab> pContSlab = TGsGlobal.WStates.GraphGroup.ContSlabHead.First;//当前连续板
                do
                {
                    if (pContSlab.Value.SlabHead != null && pContSlab.Value.SlabHead.First != null)
                    {
                        TLinkedListNode<TWSlab> pSlab = pContSlab.Value.SlabHead.First;//当前板
                        do
                        {
                            if (pSlab.Value.LargeSlab() == 1)
                            {
                                bool bb = false;//板的中心线到连梁的中心线距离小于一半梁宽度
                                if (BeamHead != null && BeamHead.First != null)
                                {
                                    TLinkedListNode<TWBeam> pBeam = BeamHead.First;//当前梁
                                    do
                                    {
                                        // A member is compared with the slab only if bOverLapBeam
                                        // is false, a GBBeam link is missing, or CompCell matches
                                        // all of these: its cell 3 to the continuous beam's cell
                                        // 1, 39 to 2, 40 to 3, 41 to 4, and 21 to 2 when cell 21
                                        // is not null. The second pass drops this filter.
                                        if (!bOverLapBeam || BeamHead.First.Value.GBBeam.GBContBeam == null || pBeam.Value.GBBeam == null ||
                                            (TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[1], pBeam.Value.GBBeam.Cell[3], false)
                                            && TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[2], pBeam.Value.GBBeam.Cell[39], false)
                                            && (pBeam.Value.GBBeam.Cell[21] == null ||
                                            TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[2], pBeam.Value.GBBeam.Cell[21], false))
                                            && TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[3], pBeam.Value.GBBeam.Cell[40], false)
                                            && TGsGlobal.WStates.GraphGroup.CompCell(BeamHead.First.Value.GBBeam.GBContBeam.Cell[4], pBeam.Value.GBBeam.Cell[41], false)))
                                        {
                                            // For an arc member, the averaged .y values of
                                            // innerpoint1 and innerpoint2 at index 0 and 1 are
                                            // used as angles in degrees. x5,y5 and x6,y6 become
                                            // points one unit from the GetCPara centre in those
                                            // directions.
                                            if (pBeam.Value.LineHead.First.Value.GetLineType() == 3)
                                            {
                                                ((TCBeamSeg)pBeam.Value.LineHead.First.Value).GetCPara(out x, out y);
                                                din = 0.5f * (pBeam.Value.innerpoint1[0].y + pBeam.Value.innerpoint2[0].y) * 3.1415925f / 180f;
                                                x5 = x + (float)Math.Cos(din);
                                                y5 = y + (float)Math.Sin(din);
                                                din = 0.5f * (pBeam.Value.innerpoint1[1].y + pBeam.Value.innerpoint2[1].y) * 3.1415925f / 180f;
                                                x6 = x + (float)Math.Cos(din);
                                                y6 = y + (float)Math.Sin(din);
                                            }
                                            else
                                            {
                                                // For a straight member, the centre-line ends are
                                                // midpoints of innerpoint1 and innerpoint2; for
                                                // example innerpoint1[0]=(0,0) and
                                                // innerpoint2[0]=(0,2) give the end (0,1).
                                                x5 = 0.5f * (pBeam.Value.innerpoint1[0].x + pBeam.Value.innerpoint2[0].x);//长直梁
                                                y5 = 0.5f * (pBeam.Value.innerpoint1[0].y + pBeam.Value.innerpoint2[0].y);//坐标轴中1(5,6)2(7,8)是梁中心线坐标
                                                x6 = 0.5f * (pBeam.Value.innerpoint1[1].x + pBeam.Value.innerpoint2[1].x);
                                                y6 = 0.5f * (pBeam.Value.innerpoint1[1].y + pBeam.Value.innerpoint2[1].y);
                                            }
                                            // The first member found near this slab ends the
                                            // member loop and leaves x5..y6 at that member's ends,
                                            // which GetConcentratePos then uses.
                                            if (pSlab.Value.NearSlab(x5, y5, x6, y6))//同一板
                                            {
                                                bb = true;
                                                break;
                                            }
                                        }
                                        pBeam = pBeam.Next;
                                    }
                                    while (pBeam != null);
                                }
                                // bb is true only if some member of this beam lies along the slab;
                                // otherwise the slab is skipped.
                                if (bb)
                                {
                                    // The slab chooses the final position into dSlabX,dSlabY. If
                                    // it fails, the search moves on to the next slab instead of
                                    // returning.
                                    if (pSlab.Value.GetConcentratePos(this, chType, spos, x5, y5, x6, y6, dk, dl, numshow, ref dSlabX, ref dSlabY, true))//原位标注输出查标注是否与图形重叠
                                    {
                                        spos.m_bMove = false;
                                        if (numshow == EConst.CFALSE)
                                        {
                                            simnumpos.x = dSlabX;
                                            simnumpos.y = dSlabY;
                                        }
                                        else
                                        {
                                            connumpos.x = dSlabX;
                                            connumpos.y = dSlabY;
                                        }
                                        return;
                                    }
                                }
                            }
                            pSlab = pSlab.Next;
                        }
                        while (pSlab != null);
                    }
                    pContSlab = pContSlab.Next;
                }
                while (pContSlab != null);
                //查与标准层标识的变化处于同一房间区域目的是满足房间梁钢筋标注优先选择与其同区域的板
                pContSlab = TGsGlobal.WStates.GraphGroup.ContSlabHead.First;//当前连续板
                // The second pass repeats the first for room slabs, LargeSlab() 2, without the
                // cell filter, so any member of the beam may match.
                do
                {
                    if (pContSlab.Value.SlabHead != null && pContSlab.Value.SlabHead.First != null)
                    {
                        TLinkedListNode<TWSlab> pSlab = pContSlab.Value.SlabHead.First;//当前板
                        do
                        {
                            if (pSlab.Value.LargeSlab() == 2)//房间板
                            {
                                bool bb = false;//板的中心线到连梁的中心线距离小于一半梁宽度
                                if (BeamHead != null && BeamHead.First != null)
                                {
                                    TLinkedListNode<TWBeam> pBeam = BeamHead.First;//当前梁
                                    do
                                    {
                                        if (pBeam.Value.LineHead.First.Value.GetLineType() == 3)
                                        {
                                            ((TCBeamSeg)pBeam.Value.LineHead.First.Value).GetCPara(out x, out y);
                                            din = 0.5f * (pBeam.Value.innerpoint1[0].y + pBeam.Value.innerpoint2[0].y) * 3.1415925f / 180f;
                                            x5 = x + (float)Math.Cos(din);
                                            y5 = y + (float)Math.Sin(din);
                                            din = 0.5f * (pBeam.Value.innerpoint1[1].y + pBeam.Value.innerpoint2[1].y) * 3.1415925f / 180f;
                                            x6 = x + (float)Math.Cos(din);
                                            y6 = y + (float)Math.Sin(din);
                                        }
                                        else
                                        {
                                            x5 = 0.5f * (pBeam.Value.innerpoint1[0].x + pBeam.Value.innerpoint2[0].x);//长直梁
                                            y5 = 0.5f * (pBeam.Value.innerpoint1[0].y + pBeam.Value.innerpoint2[0].y);//坐标轴中1(5,6)2(7,8)是梁中心线坐标
                                            x6 = 0.5f * (pBeam.Value.innerpoint1[1].x + pBeam.Value.innerpoint2[1].x);
                                            y6 = 0.5f * (pBeam.Value.innerpoint1[1].y + pBeam.Value.innerpoint2[1].y);
                                        }
                                        if (pSlab.Value.NearSlab(x5, y5, x6, y6))//同一板
                                        {
                                            bb = true;
                                            break;
                                        }
                                        pBeam = pBeam.Next;
                                    }
                                    while (pBeam != null);
                                }
                                if (bb)
                                {
                                    // As in the first pass, a successful slab placement is copied
                                    // into the chosen position and ends the method.
                                    if (pSlab.Value.GetConcentratePos(this, chType, spos, x5, y5, x6, y6, dk, dl, numshow, ref dSlabX, ref dSlabY, true))//原位标注输出查标注是否与图形重叠
                                    {
                                        if (numshow == EConst.CFALSE)
                                        {
                                            simnumpos.x = dSlabX;
                                            simnumpos.y = dSlabY;
                                        }
                                        else
                                        {
                                            connumpos.x = dSlabX;
                                            connumpos.y = dSlabY;
                                        }
                                        spos.m_bMove = false;
                                        return;
                                    }
                                }
                            }
                            pSlab = pSlab.Next;
                        }
                        while (pSlab != null);
                    }
                    pContSlab = pContSlab.Next;
                }
                while (pContSlab != null);
            }
            #endregion

            #region 梁的钢筋线中心线通过墙、柱的中心位置
            if (BeamHead != null && BeamHead.First != null)
            {
                // This search runs only for chType 4: always for concentrated labels, and for
                // in-situ labels only when chLLBeamOnColWall equals CTRUE.
                if (numshow != EConst.CFALSE || TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == EConst.CTRUE)
                {
                    if (chType == 4)
                    {
                        sbyte n1 = BeamHead.First.Value.LineHead.First.Value.GetLineType();
                        sbyte n2 = BeamHead.Last.Value.LineHead.First.Value.GetLineType();
                        // The search is skipped when the first or last member starts with an arc
                        // line, because the span below is built from innerpoint midpoints taken as
                        // straight centre-line ends.
                        if (n1 != 3 && n2 != 3)
                        {
                            float Ax1 = 0.5f * (BeamHead.First.Value.innerpoint1[0].x + BeamHead.First.Value.innerpoint2[0].x);
                            float Ay1 = 0.5f * (BeamHead.First.Value.innerpoint1[0].y + BeamHead.First.Value.innerpoint2[0].y);
                            float Ax2 = 0.5f * (BeamHead.First.Value.innerpoint1[1].x + BeamHead.First.Value.innerpoint2[1].x);
                            float Ay2 = 0.5f * (BeamHead.First.Value.innerpoint1[1].y + BeamHead.First.Value.innerpoint2[1].y);
                            // dAng keeps the angle from FindAPosOnBeam. ang is recomputed below,
                            // but the shifted tries and their step directions use dAng.
                            float dAng = ang;
                            float Bx1 = 0.5f * (BeamHead.Last.Value.innerpoint1[0].x + BeamHead.Last.Value.innerpoint2[0].x);
                            float By1 = 0.5f * (BeamHead.Last.Value.innerpoint1[0].y + BeamHead.Last.Value.innerpoint2[0].y);
                            float Bx2 = 0.5f * (BeamHead.Last.Value.innerpoint1[1].x + BeamHead.Last.Value.innerpoint2[1].x);
                            float By2 = 0.5f * (BeamHead.Last.Value.innerpoint1[1].y + BeamHead.Last.Value.innerpoint2[1].y);
                            // x4,y4 and x5,y5 both start at the first member's start point. They
                            // end up as the two extreme ends among the four centre-line ends of
                            // the first and last members.
                            x4 = Ax1;
                            y4 = Ay1;
                            x5 = Ax1;
                            y5 = Ay1;
                            // Beams within 45 degrees of 0, 180 or 360 take the ends with the
                            // least and greatest x. For A1=(0,0), A2=(4,0), B1=(8,0), B2=(12,0),
                            // the span runs from (0,0) to (12,0).
                            if (Math.Abs(ang) < 45 || Math.Abs(ang - 180) < 45 || Math.Abs(ang - 360) < 45)//取小x值
                            {
                                if (x4 > Ax2)
                                {
                                    x4 = Ax2;
                                    y4 = Ay2;
                                }
                                if (x4 > Bx1)
                                {
                                    x4 = Bx1;
                                    y4 = By1;
                                }
                                if (x4 > Bx2)
                                {
                                    x4 = Bx2;
                                    y4 = By2;
                                }
                                //取大x值
                                if (x5 < Ax2)
                                {
                                    x5 = Ax2;
                                    y5 = Ay2;
                                }
                                if (x5 < Bx1)
                                {
                                    x5 = Bx1;
                                    y5 = By1;
                                }
                                if (x5 < Bx2)
                                {
                                    x5 = Bx2;
                                    y5 = By2;
                                }
                            }
                            else
                            {
                                // Steeper beams compare by y instead. Because the comparisons are
                                // strict, on equal values the earlier end is kept.
                                if (y4 > Ay2)
                                {
                                    x4 = Ax2;
                                    y4 = Ay2;
                                }
                                if (y4 > By1)
                                {
                                    x4 = Bx1;
                                    y4 = By1;
                                }
                                if (y4 > By2)
                                {
                                    x4 = Bx2;
                                    y4 = By2;
                                }
                                //取大y值
                                if (y5 < Ay2)
                                {
                                    x5 = Ax2;
                                    y5 = Ay2;
                                }
                                if (y5 < By1)
                                {
                                    x5 = Bx1;
                                    y5 = By1;
                                }
                                if (y5 < By2)
                                {
                                    x5 = Bx2;
                                    y5 = By2;
                                }
                            }
                            // An angle in (92, 272] is turned by 180 degrees and the ends are
                            // swapped, so the text is not written upside down. For example 180
                            // becomes 0 and 270 becomes 90, with x4,y4 taking the former x5,y5.
                            ang = TGsGlobal.GetAngle(x4, y4, x5, y5);
                            if (ang > 92 && ang <= 272)//文字应水平书写
                            {
                                if ((ang = ang - 180) < 0)
                                    ang = ang + 360;
                                float ftemp = x4;
                                x4 = x5;
                                x5 = ftemp;
                                ftemp = y4;
                                y4 = y5;
                                y5 = ftemp;
                            }

                            // First try: place the label on the span between the two extreme ends,
                            // using the mode set at the top (1 or 2).
                            if (GetConcentratePos(this, moveType, spos, x4, y4, x5, y5, dk, dl, ref dColmnX, ref dColmnY, bOverLapBeam))
                            {
                                if (numshow == EConst.CFALSE)
                                {
                                    simnumpos.x = dColmnX;
                                    simnumpos.y = dColmnY;
                                }
                                else
                                {
                                    connumpos.x = dColmnX;
                                    connumpos.y = dColmnY;
                                }
                                spos.m_bMove = false;
                                return;
                            }
                            // dstep is the length of the extra segment tried before the span.
                            // In-situ labels use L0 with a floor of 0.5; concentrated labels use
                            // L0 plus 1, or 1.5 when that sum is below 1. For example, L0 of 2
                            // gives 3 for a concentrated label, and L0 of 0.3 gives 0.5 for an
                            // in-situ one.
                            float dstep = L0;
                            if (numshow == EConst.CFALSE)//原位标注
                            {
                                if (dstep < 0.5)
                                    dstep = 0.5f;
                            }
                            else//集中标注
                            {
                                dstep = dstep + 1f;
                                if (dstep < 1)
                                    dstep = 1.5f;
                            }

                            // Mode 3 is used for the segment before the span; btemp keeps the
                            // earlier mode so the try after the span can restore it.
                            btemp = moveType;
                            moveType = 3;
                            float dCosAlpha = (float)Math.Cos(dAng * 3.1415925f / 180f);
                            float dSinAlpha = (float)Math.Sin(dAng * 3.1415925f / 180f);
                            // din is the span length projected on direction dAng. When L0 reaches
                            // it, x4,y4 is pushed back by the difference: with L0 5 and din 3 on a
                            // beam at 0 degrees, x4 moves 2 units toward smaller x.
                            din = (x5 - x4) * dCosAlpha + (y5 - y4) * dSinAlpha;//水平或垂直时为梁长度
                            if (L0 >= din)
                            {
                                x4 = x4 - (L0 - din) * dCosAlpha;
                                y4 = y4 - (L0 - din) * dSinAlpha;
                            }
                            //竖线应已更改坐标 如果不变 标注线会出现压柱、墙线的情况
                            if (GetConcentratePos(this, moveType, spos, x4 - dstep * dCosAlpha, y4 - dstep * dSinAlpha, x4, y4, dk, dl, ref dColmnX, ref dColmnY, bOverLapBeam))
                            {
                                // Second try: a segment of length dstep ending at x4,y4, just
                                // before the span. On success the result is stored the same way as
                                // before.
                                if (numshow == EConst.CFALSE)
                                {
                                    simnumpos.x = dColmnX;
                                    simnumpos.y = dColmnY;
                                }
                                else
                                {
                                    connumpos.x = dColmnX;
                                    connumpos.y = dColmnY;
                                }
                                spos.m_bMove = false;
                                return;
                            }

                            // Concentrated labels get a third try after the span: a 1.5-unit
                            // segment from x5,y5 along dAng, with the earlier mode restored.
                            if (numshow == EConst.CTRUE)//集中标注
                            {
                                moveType = btemp;
                                dstep = 1.5f;
                                if (GetConcentratePos(this, moveType, spos, x5, y5, x5 + dstep * (float)Math.Cos(dAng * 3.1415925f / 180f), y5 + dstep * (float)Math.Sin(dAng * 3.1415925f / 180f), dk, dl, ref dColmnX, ref dColmnY, bOverLapBeam))
                                {
                                    if (numshow == EConst.CFALSE)
                                    {
                                        simnumpos.x = dColmnX;
                                        simnumpos.y = dColmnY;
                                    }
                                    else
                                    {
                                        connumpos.x = dColmnX;
                                        connumpos.y = dColmnY;
                                    }
                                    // If this try also fails, the method ends with m_bMove still
                                    // set and spos at its restored coordinates.
                                    spos.m_bMove = false;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }
    }
}
