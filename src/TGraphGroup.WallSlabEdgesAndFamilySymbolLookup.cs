/*
 * Traces closed slab outlines through the wall and beam network on one level, and resolves Revit
 * family types for beams, tags and precast parts. AutoFormEdgeForWall uses each wall as a seed and
 * calls FindNext to find the member meeting the wall's end with the smallest turning angle. It
 * then hands off to FormEdge, which keeps calling FindNext around the loop and collects edges,
 * corner points and arc flags until it reaches the starting member again. The m_bLeft/m_bRight
 * flags that FormEdge sets, and the ChangeDir reversals that FindNext applies, stay on the members
 * after these calls return. The remaining methods map section types or tag categories to family
 * and type names and look them up in the document; several create the type when the first lookup
 * misses.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using PrivoNia;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        //自动形成楼板边界
        public void AutoFormEdgeForWall(FloorType floorType, Level uplevel, sbyte fflag, TLinkedList<TCoord3D> pCornerpoint, Boolean bAutoHeighAsBeamWall, float fHeigh)
        {
            // bTwost marks the second pass, or the retry from the wall's other end, and is handed
            // to FindNext as its turning sense; bFrist tracks whether the wall has been reversed
            // an odd number of times, so each pass can turn it back.
            Boolean bTwost,bFrist;
            // step receives FindNext's turning angle; FindNext resets it to 400 and leaves it
            // there when nothing connects, so any value of 360 or more means no neighbour.
            float step = 400;
            float endangle;
            TGraph pEndline;
            // Scratch end coordinates of the closing member (fTo*, fFrom*) and of the wall
            // (x1..y2); Px/Py hold their computed intersection.
            float fToX = 0, fToY = 0, fFromX = 0, fFromY = 0;
            float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            float Px = (float)0.0;
            float Py = (float)0.0;
            // Nothing to do when the wall list is missing or empty.
            if (m_pWallHead == null)
                return;
            if (m_pWallHead.First == null)
                return;
            for (TLinkedListNode<TGraph> pNext = m_pWallHead.First; pNext != null; pNext = pNext.Next)
            {
                // Skips members not on uplevel and degenerate members whose two end nodes are the
                // same. In region modes 2 and 4 it also skips walls outside the rectangle given by
                // the first two points of pCornerpoint; && binds tighter than ||, so the rectangle
                // test applies only in those modes.
                if (!(pNext.Value.IsLayerGraph(uplevel))
                        || pNext.Value.m_pCB1 == pNext.Value.m_pCB2
                        || (fflag == 2 || fflag == 4)
                        && !pNext.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true)
                   )
                    continue;


                // Entries of m_pWallHead are cast to TWall; any other runtime type here would
                // throw InvalidCastException.
                TWall pWall = (TWall)pNext.Value;

                // Walls for which EndInSameBranch holds never seed an outline.
                if (pWall.EndInSameBranch())
                {
                    continue;
                }
                bFrist = false;
                bTwost = false;
                // bNextWall is set when the wall end has no connecting member; it ends both passes
                // for this wall.
                Boolean bNextWall = false;
                //对墙两个端点，都要形成由墙构成的楼板边界
                int over = 0;
                // Two passes, one per wall end: pass 0 starts with bTwost false and pass 1 runs
                // with bTwost true.
                for (over = 0; over < 2; over++)
                {
                    // Pass 0 proceeds only if the wall's m_bLeft flag is clear, and pass 1 only if
                    // m_bRight is clear. FormEdge sets these flags as it walks, so a side already
                    // included in a traced outline does not seed another.
                    if ((!bTwost || !pWall.m_bRight) && (bTwost || !pWall.m_bLeft))
                    {
                        //仅在一个端点上构建边界线
                        Boolean bFirstTimes = true;
                        // Runs at most twice: once normally, and once more after the wall is
                        // reversed when the first attempt finds only a near-straight continuation.
                        while (true)
                        {
                            //重头开始寻找边界线
                            pEndline = null;
                            // Finds the member joined at the wall's current end node with the
                            // smallest turning angle, measured in the bTwost sense.
                            pEndline = FindNext(uplevel, pWall, ref step, bTwost);
                            //找到边界线端头
                            if (step >= 360)
                            {
                                // No connecting member at this end, so the wall is abandoned.
                                bNextWall = true;
                                break;
                            }
                            // Accepts only a real corner: 180 - step must lie strictly between 5
                            // and 175, so step must be between 5 and 175 degrees. For example,
                            // step 90 starts a slab, while 178 (almost straight) or 2 (folding
                            // back) does not.
                            if (180 - step > 5 && 180 - step < 175)
                            {
                                endangle = step;
                                // Reverses the wall so the trace starts from its other end;
                                // FormEdge then walks the loop until it reaches pEndline, which
                                // closes the outline at the corner computed below.
                                pWall.ChangeDir();
                                bFrist = !bFrist;
                                //构建一块楼板
                                TSlab pSlab = new TSlab();
                                if (null == pSlab)
                                {
                                    MessageBox.Show("内存不够!");
                                    return;
                                }
                                // The first corner is where the wall's line meets pEndline's line.
                                pEndline.GetTwoEnd(ref fToX, ref fToY, ref fFromX, ref fFromY);
                                //求两线交点作为楼板角点
                                pWall.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);

                                // When LineCrossPoint reports no intersection, the corner falls
                                // back to the midpoint between pEndline's first end (fToX, fToY)
                                // and the wall's first end (x1, y1).
                                if (!TGsGlobal.LineCrossPoint(x1, y1, x2, y2, fToX, fToY, fFromX, fFromY, ref Px, ref Py))
                                {
                                    Px = (float)0.5 * (fToX + x1);
                                    Py = (float)0.5 * (fToY + y1);
                                }
                                TCoord3D pCorner = new TCoord3D();

                                //楼板角点
                                pCorner.x = Px;
                                pCorner.y = Py;

                                // Corner points and edge flags are kept as parallel lists: each
                                // corner gets one TSlabEdgeFlag describing the member that leaves
                                // that corner in walk order.
                                pSlab.m_pCornerpoint.AddLast(pCorner);
                                TSlabEdgeFlag pFlag = new TSlabEdgeFlag();

                                //该角点的边界线情况
                                //弧墙
                                if (pWall.IsArc())
                                {
                                    // Arc walls get chFlag 1 when EndAndLineSameDir holds and 2
                                    // otherwise, and their centre and radius are stored for
                                    // FormASlab; straight walls get 0.
                                    if (pWall.EndAndLineSameDir())
                                        pFlag.chFlag = 1;       //顺
                                    else
                                        pFlag.chFlag = 2;       //逆
                                    //记录弧线弧度的信息
                                    pFlag.fCenterX = ((TArcWall)pWall).m_fCenterX;
                                    pFlag.fCenterY = ((TArcWall)pWall).m_fCenterY;
                                    pFlag.fRadius = ((TArcWall)pWall).m_fRadius;
                                }
                                else
                                    pFlag.chFlag = 0;        //直

                                // The FormEdge call below receives !bTwost because the wall has
                                // just been reversed; it adds further turning angles to endangle
                                // and appends corners, flags and edges to pSlab.
                                pSlab.m_pSlabEdgeFlag.AddLast(pFlag);
                                //开始形成楼板边界
                                if (FormEdge(uplevel, pSlab, ref endangle, pEndline, pWall, !bTwost))
                                {
                                    //形成了一块楼板
                                    if (pSlab != null)
                                    {
                                        // endangle is the sum of the turning angles at the kept
                                        // corners, one angle per corner. For a rectangle traced on
                                        // the inside, 4 x 90 = 360 stays within the limit 4 x 180
                                        // - 180 = 540. The same rectangle traced on the outside
                                        // gives 4 x 270 = 1080, so that slab is dropped.
                                        if (endangle > pSlab.m_pCornerpoint.Count * 180 - 180)
                                        {
                                            //内部不能形成楼板
                                            pSlab = null;
                                        }
                                        else
                                        {
                                            // After DeleteNearCornerPoint runs, fewer than three
                                            // remaining corners cannot bound an area.
                                            pSlab.DeleteNearCornerPoint();
                                            if (pSlab.m_pCornerpoint.Count < 3)
                                            {
                                                //节点离的太近,回退
                                                pSlab = null;
                                            }
                                        }
                                    }
                                    if (pSlab != null)
                                    {
                                        //判断楼板方向是否正确
                                        if (pSlab.ClockWise())
                                            //是顺项,逆一下才是楼板的点连接方向
                                            pSlab.ChangeWise();
                                        // Region modes 2 and 4 keep the slab only if a sample
                                        // point inside it lies within the selection rectangle and
                                        // no existing slab on uplevel covers that point (OnSlab
                                        // returns null).
                                        if (fflag == 2 || fflag == 4)
                                        {
                                            //区域选择
                                            Boolean bChoose = false;
                                            //必须与传进来的点组成的矩形有交集
                                            if (pSlab.m_pCornerpoint != null && pSlab.m_pCornerpoint.First != null && pSlab.m_pCornerpoint.First.Next != null)
                                            {
                                                // Walks the interior corners, from the second to the
                                                // second-to-last, and takes the centroid of the
                                                // triangle each one forms with its two neighbours.
                                                // Only the first centroid inside the slab decides
                                                // the outcome; centroids outside it, as at a concave
                                                // corner, are passed over.
                                                for (TLinkedListNode<TCoord3D> pos = pSlab.m_pCornerpoint.First.Next; pos.Next != null; pos = pos.Next)
                                                {
                                                    float x, y;
                                                    x = (pos.Value.x + pos.Previous.Value.x + pos.Next.Value.x) / 3;
                                                    y = (pos.Value.y + pos.Previous.Value.y + pos.Next.Value.y) / 3;
                                                    if (pSlab.OnGraph(x, y))
                                                    {
                                                        // The comparisons are strict, with the first point
                                                        // as minimum and the second as maximum; a rectangle
                                                        // whose corners are given in another order never
                                                        // matches.
                                                        if (x > pCornerpoint.First.Value.x && x < pCornerpoint.First.Next.Value.x
                                                            && y > pCornerpoint.First.Value.y && y < pCornerpoint.First.Next.Value.y
                                                            //施工图中不应是现状已有的楼板内外围
                                                            && OnSlab(x, y, uplevel) == null
                                                            )
                                                        {
                                                            bChoose = true;
                                                            break;
                                                        }
                                                        else
                                                            break;
                                                    }
                                                }
                                            }
                                            if (!bChoose)
                                                //需要清除该楼板
                                                pSlab = null;
                                        }
                                        else if (fflag == 3 || fflag == 6)
                                        {
                                            // Modes 3 and 6 are point picks: the slab is kept only
                                            // if it contains the first point of pCornerpoint.
                                            if (!pSlab.OnGraph(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y))
                                            {
                                                //需要清除该楼板
                                                pSlab = null;
                                            }
                                        }

                                    }
                                    //楼板构建失败
                                    if (pSlab == null)
                                        break;

                                    // Mode 6 only reports the outline. It overwrites pCornerpoint
                                    // with the slab's corner x and y values and returns without
                                    // creating a Revit element or recording the slab.
                                    if (fflag == 6)
                                    {
                                        pCornerpoint.Clear();
                                        if (pSlab.m_pCornerpoint != null && pSlab.m_pCornerpoint.First != null)
                                        {
                                            TLinkedListNode<TCoord3D> pos = pSlab.m_pCornerpoint.First;
                                            do
                                            {
                                                TCoord3D pCoord;
                                                pCoord = new TCoord3D();
                                                pCoord.x = pos.Value.x;
                                                pCoord.y = pos.Value.y;
                                                pCornerpoint.AddLast(pCoord);
                                                pos = pos.Next;
                                            }
                                            while (pos != null);
                                        }
                                        pSlab = null;
                                        return;
                                    }

                                    Element pSlabNormal = null;

                                    //创建一个自建框架

                                    pSlabNormal = FormASlab(floorType, uplevel, pSlab.m_pCornerpoint, pSlab.m_pSlabEdgeFlag, fHeigh);



                                    // FormASlab builds the floor element. The slab is linked to
                                    // it, added to the global slab list and given uplevel as its
                                    // top level only when an element comes back.
                                    if (pSlabNormal != null)
                                    {
                                        //生成一个新的图形子类运行库楼板部件(加入到Model)
                                        pSlab.m_ele = pSlabNormal;
                                        TGsGlobal.States.GraphGroup.m_pSlabHead.AddLast(pSlab);
                                        pSlab.m_pTopLevel = uplevel;
                                    }
                                    // Height invalidation runs on the traced slab whether or not
                                    // FormASlab produced an element.
                                    if (bAutoHeighAsBeamWall)
                                    {
                                        pSlab.InvalidateSlabHeigh();

                                    }
                                    // Mode 3 returns after the first slab it creates.
                                    if (fflag == 3)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // FormEdge could not close the loop, so this wall end yields
                                    // no slab.
                                    pSlab = null;
                                }
                                // Whether or not a slab was formed, this wall end is finished once
                                // a real corner has been tried.
                                break;
                            }


                            // A near-straight continuation (within 5 degrees of 180) on the first
                            // attempt triggers one retry with the wall reversed and bTwost set, so
                            // the trace starts from the other end. bTwost then stays true for the
                            // rest of this wall.
                            if (bFirstTimes && System.Math.Abs(180 - step) <= 5)
                            {
                                bFirstTimes = false;
                                pWall.ChangeDir();
                                bFrist = !bFrist;
                                bTwost = true;
                                continue;
                            }
                            // Any other angle, such as folding back or still straight on the
                            // retry, ends this wall end without a slab.
                            break;
                        }

                        if (bNextWall)
                            break;
                    }

                    // Undoes an odd number of reversals, so the next pass and later callers see
                    // the wall in its original direction.
                    if (bFrist)
                    {
                        pWall.ChangeDir();
                    }
                    // The second pass always runs with bTwost true.
                    bTwost = true;
                }
            }
        }
        //////////////////////////////////////////////////////////////
        //	功能:	搜索边界，对于墙板情况
        private Boolean FormEdge(Level uplevel, TSlab pSlab, ref float totalangle, TGraph endline, TGraph line, Boolean direction)
        {
            // Walks from line to successive members via FindNext until it reaches endline,
            // returning true on closure. It returns false when a member is revisited in this
            // direction, no neighbour exists, or the turn is 360 or more. Each visited member is
            // appended to m_pEdge. A corner, an edge flag and a turn added to totalangle are
            // appended only where an arc is involved or the turn differs from 180 by more than 5
            // degrees.
            TGraph pGraph = null;
            float endangle = (float)0;
            //如果找到了边界
            float fToX = 0, fToY = 0, fFromX = 0, fFromY = 0;
            float x1 = 0, x2 = 0, y1 = 0, y2 = 0;
            float Px = (float)0.0;
            float Py = (float)0.0;
            while (true)
            {
                //搜索终止点
                if (line == endline)
                {
                    //保存下
                    pSlab.m_pEdge.AddLast(line);
                    // endline itself is recorded as the final edge with no corner, because the
                    // caller has already placed the corner where endline meets the starting wall.
                    return true;
                }
                //continue搜索新的构件编组边界
                if (direction)
                {
                    //访问过了的不要访问
                    if (line.m_bRight)
                    {
                        // Once set, a flag makes every later walk through this member in the same
                        // direction fail; AutoFormEdgeForWall checks the same flags before
                        // seeding.
                        return false;
                    }
                    // direction true marks m_bRight and false marks m_bLeft. The flag is set
                    // before FindNext runs, so it stays set even if this walk later fails.
                    line.m_bRight = true;
                }
                else
                {
                    //访问过了的不要访问
                    if (line.m_bLeft)
                    {
                        return false;
                    }
                    line.m_bLeft = true;
                }


                //需要重新找
                //访问邻线数组，找到下一条边界线
                pGraph = FindNext(uplevel, line, ref endangle, direction);
                //访问失败，没有找到下一个图形子类，或是夹角太大
                //无法形成已知边界
                if (pGraph == null || endangle >= 360)
                    return false;
                //加入到图形数组
                pSlab.m_pEdge.AddLast(line);
                //如果接近180度，且不是弧线，就将其删除
                if (System.Math.Abs(180 - endangle) <= 5 && !line.IsArc() && !pGraph.IsArc())
                {

                }
                else
                {
                    // Two straight members meeting within 5 degrees of straight get no corner and
                    // add nothing to totalangle, so they merge into one side. Every other junction
                    // adds its turn here for the caller's inside/outside test.
                    totalangle += endangle;
                    //求两线交点作为楼板角点
                    line.GetTwoEnd(ref fToX, ref fToY, ref fFromX, ref fFromY);
                    pGraph.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                    // Without an intersection, the corner falls back to the midpoint of line's
                    // (fFromX, fFromY) and pGraph's (x1, y1).
                    if (!TGsGlobal.LineCrossPoint(x1, y1, x2, y2, fToX, fToY, fFromX, fFromY, ref Px, ref Py))
                    {
                        Px = (float)0.5 * (fFromX + x1);
                        Py = (float)0.5 * (fFromY + y1);
                    }
                    TCoord3D pCorner = new TCoord3D();

                    //楼板角点
                    pCorner.x = Px;
                    pCorner.y = Py;

                    pSlab.m_pCornerpoint.AddLast(pCorner);

                    TSlabEdgeFlag pFlag = new TSlabEdgeFlag();

                    //该角点的边界线情况
                    if (pGraph.IsArc())
                    {
                        //弧墙
                        if (pGraph.EndAndLineSameDir())
                            pFlag.chFlag = 1;       //顺
                        else
                            pFlag.chFlag = 2;       //逆
                        // Arc data is read from TArcBeam only when the exact runtime type is
                        // TArcBeam, and from TArcWall for every other arc; GetType equality does
                        // not match subclasses.
                        if (pGraph.GetType() == typeof(TArcBeam))
                        {
                            //记录弧线弧度的信息
                            pFlag.fCenterX = ((TArcBeam)pGraph).m_fCenterX;
                            pFlag.fCenterY = ((TArcBeam)pGraph).m_fCenterY;
                            pFlag.fRadius = ((TArcBeam)pGraph).m_fRadius;
                        }
                        else
                        {
                            //记录弧线弧度的信息
                            pFlag.fCenterX = ((TArcWall)pGraph).m_fCenterX;
                            pFlag.fCenterY = ((TArcWall)pGraph).m_fCenterY;
                            pFlag.fRadius = ((TArcWall)pGraph).m_fRadius;
                        }
                    }
                    else
                        //直
                        pFlag.chFlag = 0;
                    pSlab.m_pSlabEdgeFlag.AddLast(pFlag);
                }
                // The chosen neighbour becomes the current member; FindNext has already reversed
                // it if needed, so it starts at the shared node.
                line = pGraph;
            }
        }
        //////////////////////////////////////////////////////////////
        //	功能:	找编组下一根与之最接近的图形构件
        private TGraph FindNext(Level uplevel, TGraph line, ref float angle, Boolean direction)
        {
            // Among beams and walls on uplevel that share line's end node m_pCB2, returns the one
            // with the smallest turning angle in the sense given by direction, and writes that
            // angle to angle. Beams are scanned first, then walls. A candidate wins on angle >= d,
            // so a later member with an equal angle replaces an earlier one, and walls therefore
            // win ties against beams.
            TGraph pGraph = null;
            // 400 is the no-result value; it remains when line has no end node or no candidate
            // qualifies, and callers treat any value of 360 or more as failure.
            angle = 400;
            //找直露部分的起始点
            TGraph pCB2 = line.m_pCB2;
            if (pCB2 == null)
                return null;
            Boolean bChoosed;
            //求构件线的起始方向
            float d1 = line.GetEndAngle();
            float d;
            //搜索内存中的所有梁
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                for (TLinkedListNode<TGraph> pNext = m_pBeamHead.First; pNext != null; pNext = pNext.Next)
                {
                    if (!(pNext.Value.IsLayerGraph(uplevel)))
                        continue;
                    //相同的构件不要
                    if (line == pNext.Value)
                        continue;
                    //不是线的不要
                    if (pNext.Value.m_pCB1 == pNext.Value.m_pCB2)
                        continue;
                    bChoosed = false;
                    // A candidate qualifies if either of its end nodes is the shared node; one
                    // that ends there is reversed with ChangeDir so that it starts there. The
                    // reversal stays on the member even when it is not chosen.
                    if (pNext.Value.m_pCB1 == pCB2)
                    {
                        bChoosed = true;
                    }
                    else if (pNext.Value.m_pCB2 == pCB2)
                    {
                        pNext.Value.ChangeDir();
                        bChoosed = true;
                    }
                    if (!bChoosed)
                        continue;
                    if (direction)
                    {
                        // With raw = candidate angle - d1, d is 180 + raw folded into 0..360: raw
                        // in [-180, 180] gives 180 + raw, raw > 180 gives raw - 180, and raw <
                        // -180 gives 540 + raw. For example, raw = -90 gives 90, raw = 90 gives
                        // 270, and raw = 270 (the same direction as -90) gives 90.
                        d = pNext.Value.GetEndAngle() - d1;
                        if (d > 180)
                            d -= 180;
                        else if (d < (float)-180.0)
                            d = (float)540.0 + d;
                        else
                            d = 180 + d;
                        // Keeps the smallest d so far and ignores d within 5 degrees of 0 or 360,
                        // where the candidate would run back along line.
                        if (angle >= d && System.Math.Abs(d) > 5 && System.Math.Abs(d - 360) > 5)
                        {
                            angle = d;
                            pGraph = pNext.Value;
                        }
                    }
                    else
                    {
                        // Mirrors the case above: d is 180 - raw folded into 0..360 (raw > 180
                        // gives 540 - raw, raw < -180 gives -raw - 180), so turns are measured the
                        // other way round. For example, raw = -90 gives 270 and raw = 90 gives 90.
                        d = pNext.Value.GetEndAngle() - d1;
                        if (d > 180)
                            d = 540 - d;
                        else if (d < (float)-180.0)
                            d = (float)-d - 180;
                        else
                            d = 180 - d;
                        if (angle >= d && System.Math.Abs(d) > 5 && System.Math.Abs(d - 360) > 5)
                        {
                            angle = d;
                            pGraph = pNext.Value;
                        }
                    }
                }
            }

            //搜索内存中的所有墙
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                // Applies the same test to walls, after the beams.
                for (TLinkedListNode<TGraph> pNext = m_pWallHead.First; pNext != null; pNext = pNext.Next)
                {
                    if (!(pNext.Value.IsLayerGraph(uplevel)))
                        continue;
                    //相同的构件不要
                    if (line == pNext.Value)
                        continue;
                    //不是线的不要
                    if (pNext.Value.m_pCB1 == pNext.Value.m_pCB2)
                        continue;
                    bChoosed = false;
                    if (pNext.Value.m_pCB1 == pCB2)
                    {
                        bChoosed = true;
                    }
                    else if (pNext.Value.m_pCB2 == pCB2)
                    {
                        pNext.Value.ChangeDir();
                        bChoosed = true;
                    }
                    if (!bChoosed)
                        continue;
                    if (direction)
                    {
                        d = pNext.Value.GetEndAngle() - d1;
                        if (d > 180)
                            d -= 180;
                        else if (d < (float)-180.0)
                            d = (float)540.0 + d;
                        else
                            d = 180 + d;
                        if (angle >= d && System.Math.Abs(d) > 5 && System.Math.Abs(d - 360) > 5)
                        {
                            angle = d;
                            pGraph = pNext.Value;
                        }
                    }
                    else
                    {
                        d = pNext.Value.GetEndAngle() - d1;
                        if (d > 180)
                            d = 540 - d;
                        else if (d < (float)-180.0)
                            d = (float)-d - 180;
                        else
                            d = 180 - d;
                        if (angle >= d && System.Math.Abs(d) > 5 && System.Math.Abs(d - 360) > 5)
                        {
                            angle = d;
                            pGraph = pNext.Value;
                        }
                    }
                }
            }
            return pGraph;
        }

        /// <summary>
        /// Builds a type name from the section dimensions in pParam and a family name from its
        /// section type chSectType, then asks GetFamilySymbolByTypeAndName for the matching
        /// FamilySymbol, passing pParam and btransAction through. When that returns null, it falls
        /// back to the 300x600 type of the concrete rectangular beam family, which can also be
        /// null.
        /// </summary>
        public FamilySymbol GetBeamFamilySymbol(TSect pParam, bool btransAction = true)
        {
            BuiltInCategory category = BuiltInCategory.OST_StructuralFraming;
            FamilySymbol pSymbol = null;
            string szBeamName = string.Empty;
            byte DataType = 1;
            float vB = 0;
            float vH = 0;
            float vU = 0;
            float vD = 0;
            float vT = 0;
            float vF = 0;
            float vU1 = 0;
            float vD1 = 0;
            float vT1 = 0;
            float vF1 = 0;
            DataType = pParam.chSectType;
            vB = pParam.B;
            vH = pParam.H;
            vU = pParam.U;
            vD = pParam.D;
            vT = pParam.T;
            vF = pParam.F;
            vU1 = pParam.U1;
            vD1 = pParam.D1;
            vT1 = pParam.T1;
            vF1 = pParam.F1;
            switch (DataType)
            {
                case 1:
                case 8:
                case 12:
                    // A type-1 section with width under 0.1 returns null before any lookup,
                    // fallback included.
                    if ((vB < 0.1) && (DataType == 1))
                        return pSymbol;
                    // Dimensions are converted with Utils.mTommModel and joined with "x";
                    // converted values of 300 and 600 give "300x600".
                    szBeamName = Utils.mTommModel(vB).ToString();
                    szBeamName += "x";
                    szBeamName += Utils.mTommModel(vH).ToString();
                    break;
                case 3:
                    // Section type 3 names the type by its width alone.
                    szBeamName = Utils.mTommModel(vB).ToString();
                    break;
            }
            // Type 4 repeats the width, so a converted width of 400 gives "400x400".
            if (DataType == 4)
            {
                //老模型使用代表两个值的参数
                {
                    string sBaEach = Utils.mTommModel(vB).ToString();
                    szBeamName = sBaEach;
                    szBeamName += "x";
                    szBeamName += sBaEach;
                }
            }
            else
                switch (DataType)
                {
                    // These types join six values in the order B, H, U, T, D, F, with T placed
                    // before D.
                    case 2:
                    case 5:
                    case 6:
                    case 7:
                    case 9:
                    case 13:
                    case 14:
                        szBeamName = Utils.mTommModel(vB).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vH).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vU).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vT).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vD).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vF).ToString();
                        break;
                    // Type 15 appends U1, T1, D1 and F1 in the same pattern, ten values in all.
                    case 15:
                        szBeamName = Utils.mTommModel(vB).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vH).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vU).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vT).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vD).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vF).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vU1).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vT1).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vD1).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vF1).ToString();
                        break;
                    // Types 10, 11 and 16 join the four values B, H, T and F.
                    case 10:
                    case 11:
                    case 16:
                        szBeamName = Utils.mTommModel(vB).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vH).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vT).ToString();
                        szBeamName += "x";
                        szBeamName += Utils.mTommModel(vF).ToString();
                        break;
                }

            // Each section type from 1 to 16 maps to one family name, and type 4 shares type 1's
            // family. Any other type leaves both the family name and the type name empty.
            string sCategoryName = "结构框架";
            string sFamilyName = string.Empty;
            if (DataType == 1)
            {
                sFamilyName = "GS-矩形框架-混凝土";
            }
            else if (DataType == 2)
            {
                sFamilyName = "GS-工形框架-钢";
            }
            else if (DataType == 3)
            {
                sFamilyName = "GS-圆形框架-混凝土";
            }
            else if (DataType == 4)
            {
                sFamilyName = "GS-矩形框架-混凝土";
            }
            else if (DataType == 5)
            {
                sFamilyName = "GS-槽形框架-钢";
            }
            else if (DataType == 6)
            {
                sFamilyName = "GS-十字形框架-钢";
            }
            else if (DataType == 7)
            {
                sFamilyName = "GS-箱形框架-钢";
            }
            else if (DataType == 8)
            {
                sFamilyName = "GS-圆管框架-钢";
            }
            else if (DataType == 9)
            {
                sFamilyName = "GS-双槽形框架-钢";
            }
            else if (DataType == 10)
            {
                sFamilyName = "GS-十字工框架-钢";
            }
            else if (DataType == 11)
            {
                sFamilyName = "GS-梯形框架-混凝土";
            }
            else if (DataType == 12)
            {
                sFamilyName = "GS-钢管混凝土框架-混凝土";
            }
            else if (DataType == 13)
            {
                sFamilyName = "GS-工形劲框架-混凝土";
            }
            else if (DataType == 14)
            {
                sFamilyName = "GS-箱形劲框架-混凝土";
            }
            else if (DataType == 15)
            {
                sFamilyName = "GS-不对称十字劲框架-混凝土";
            }
            else if (DataType == 16)
            {
                sFamilyName = "GS-矩形内圆钢管框架-混凝土";
            }
            pSymbol = this.GetFamilySymbolByTypeAndName(m_activeUIDocument.Document, m_commandData.Application, sCategoryName, sFamilyName, szBeamName, pParam, category, btransAction);
            if (pSymbol == null)
            {
                // The fallback uses the FindSystemFamilyType overload that matches both family and
                // type names and returns a single element.
                pSymbol = (FamilySymbol)FindSystemFamilyType(m_activeUIDocument.Document, typeof(FamilySymbol), "混凝土-矩形梁", "300x600", BuiltInCategory.OST_StructuralFraming);
            }
            return pSymbol;
        }

        /// <summary>
        /// Maps a tag category to a property-tag family under the annotation category name. The
        /// type name equals the family name, and categories other than the four listed use the wall
        /// family.
        /// </summary>
        public FamilySymbol GetPropertyFamilySymbol(BuiltInCategory category)
        {
            string fName = "注释符号";
            string fsName;
            if (category == BuiltInCategory.OST_FloorTags)
            {
                fsName = "GS-板属性";
            }
            else if (category == BuiltInCategory.OST_StructuralFramingTags)
            {
                fsName = "GS-梁属性";
            }
            else if (category == BuiltInCategory.OST_StructuralColumnTags)
            {
                fsName = "GS-柱属性";
            }
            else if (category == BuiltInCategory.OST_WallTags)
            {
                fsName = "GS-墙属性";
            }
            else
            {
                fsName = "GS-墙属性";
            }
            string fsalName = fsName;
            return GetFamilySymbolByNameForProperty(m_activeUIDocument.Document, m_commandData.Application, fName, fsName, fsalName, category);
        }
        /// <summary>
        /// Uses the same mapping as GetPropertyFamilySymbol but to load-tag families, resolved
        /// through GetFamilySymbolByNameForLoad, which creates the type when it is absent.
        /// </summary>
        public FamilySymbol GetLoadFamilySymbol(BuiltInCategory category)
        {
            string fName = "注释符号";
            string fsName;
            if (category == BuiltInCategory.OST_FloorTags)
            {
                fsName = "GS-板荷";
            }
            else if (category == BuiltInCategory.OST_StructuralFramingTags)
            {
                fsName = "GS-梁荷";
            }
            else if (category == BuiltInCategory.OST_StructuralColumnTags)
            {
                fsName = "GS-柱荷";
            }
            else if (category == BuiltInCategory.OST_WallTags)
            {
                fsName = "GS-墙荷";
            }
            else
            {
                fsName = "GS-墙荷";
            }
            string fsalName = fsName;
            return GetFamilySymbolByNameForLoad(m_activeUIDocument.Document, m_commandData.Application, fName, fsName, fsalName, category);
        }
        /// <summary>
        /// The type name defaults to FamilyName when szFamilySymabolName is null. sDir goes to the
        /// tag lookup, which shows a message and returns null if the type is still missing.
        /// </summary>
        public FamilySymbol GetTagFamilySymbol(BuiltInCategory category, string sDir, string FamilyName, string szFamilySymabolName = null)
        {
            string fName = "注释符号";
            string fsalName;
            if (szFamilySymabolName != null)
                fsalName = szFamilySymabolName;
            else
                fsalName = FamilyName;
            return GetFamilySymbolByNameForTag(m_activeUIDocument.Document, m_commandData.Application, fName, FamilyName, fsalName, category, sDir);
        }
        /// <summary>
        /// Returns every FamilySymbol in category whose family name equals FamilyName; the list is
        /// empty, not null, when none match.
        /// </summary>
        public List<FamilySymbol> GetPrecastFamilySymbol(BuiltInCategory category, string FamilyName)
        {
            List<FamilySymbol> fs = null;

            fs = FindSystemFamilyType(m_activeUIDocument.Document, typeof(FamilySymbol), FamilyName, category);
            return fs;
        }
        /// <summary>
        /// Like GetPrecastFamilySymbol, but matches family names that contain FamilyName.
        /// </summary>
        public List<FamilySymbol> GetPrecastFamilySymbolContain(BuiltInCategory category, string FamilyName)
        {
            List<FamilySymbol> fs = null;

            fs = FindSystemFamilyTypeContain(m_activeUIDocument.Document, typeof(FamilySymbol), FamilyName, category);
            return fs;
        }
        /// <summary>
        /// Collects elements of targetType in catagory and keeps those whose family name matches
        /// exactly. Each element is converted with as to FamilySymbol, so targetType must be
        /// FamilySymbol, as every caller here passes; other elements would become null and reading
        /// Family would throw NullReferenceException.
        /// </summary>
        public List<FamilySymbol> FindSystemFamilyType(Document Doc, Type targetType, string familyName, BuiltInCategory catagory)
        {
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            collector.OfClass(targetType);
            if (collector != null)
                collector.OfCategory(catagory);
            IList<Element> elements = collector.ToElements();
            FamilySymbol sys;
            List<FamilySymbol> symbol = new List<FamilySymbol>();
            foreach (Element e in elements)
            {
                sys = (FamilySymbol)(e as FamilySymbol);
                if (sys.Family.Name == familyName)
                {
                    symbol.Add(sys);
                }
            }
            return symbol;
        }
        public List<FamilySymbol> FindSystemFamilyTypeContain(Document Doc, Type targetType, string familyName, BuiltInCategory catagory)
        {
            FilteredElementCollector collector = new FilteredElementCollector(Doc);
            collector.OfClass(targetType);
            if (collector != null)
                collector.OfCategory(catagory);
            IList<Element> elements = collector.ToElements();
            FamilySymbol sys;
            List<FamilySymbol> symbol = new List<FamilySymbol>();
            foreach (Element e in elements)
            {
                sys = (FamilySymbol)(e as FamilySymbol);
                // This is a substring match, so a FamilyName that occurs in several family names
                // returns types from all of them, except families whose name also contains "可拖动".
                if (sys.Family.Name.Contains(familyName) && !sys.Family.Name.Contains("可拖动"))
                {
                    symbol.Add(sys);
                }
            }
            return symbol;
        }
        /// <summary>
        /// String overload for precast parts: a null or empty FamilyName returns null. Otherwise
        /// the type is resolved under the "常规模型" category name via GetFamilySymbolByNameForPrecast,
        /// with the type name defaulting to FamilyName.
        /// </summary>
        public FamilySymbol GetPrecastFamilySymbol(BuiltInCategory category, string FamilyName, string szFamilySymabolName = null)
        {
            if (FamilyName == null || FamilyName.Length <= 0)
                return null;
            string fName = "常规模型";
            string fsalName;
            if (szFamilySymabolName != null)
                fsalName = szFamilySymabolName;
            else
                fsalName = FamilyName;
            return GetFamilySymbolByNameForPrecast(m_activeUIDocument.Document, m_commandData.Application, fName, FamilyName, fsalName, category);
        }
        /// <summary>
        /// A variant that passes a rotation iAngle to the tag lookup; the type name is always
        /// FamilyName.
        /// </summary>
        public FamilySymbol GetTagFamilySymbol(BuiltInCategory category, string sDir, string FamilyName, int iAngle)
        {
            string fName = "注释符号";
            string fsalName = FamilyName;
            return GetFamilySymbolByNameForTag(m_activeUIDocument.Document, m_commandData.Application, fName, FamilyName, fsalName, category, sDir, iAngle);
        }
        /// <summary>
        /// Section-name tag families per category, with the wall family for any other category,
        /// resolved through GetFamilySymbolByNameForSize.
        /// </summary>
        public FamilySymbol GetSizeFamilySymbol(BuiltInCategory category)
        {
            string fName = "注释符号";
            string fsName;
            if (category == BuiltInCategory.OST_FloorTags)
            {
                fsName = "GS-板截面名称";
            }
            else if (category == BuiltInCategory.OST_StructuralFramingTags)
            {
                fsName = "GS-梁截面名称";
            }
            else if (category == BuiltInCategory.OST_StructuralColumnTags)
            {
                fsName = "GS-柱截面名称";
            }
            else if (category == BuiltInCategory.OST_WallTags)
            {
                fsName = "GS-墙截面名称";
            }
            else
            {
                fsName = "GS-墙截面名称";
            }
            string fsalName = fsName;
            return GetFamilySymbolByNameForSize(m_activeUIDocument.Document, m_commandData.Application, fName, fsName, fsalName, category);
        }
        /// <summary>
        /// Numbering tag families per category; unlisted categories fall back to the wall numbering
        /// family.
        /// </summary>
        public FamilySymbol GetNumFamilySymbol(BuiltInCategory category)
        {
            string fName = "注释符号";
            string fsName;
            if (category == BuiltInCategory.OST_FloorTags)
            {
                fsName = "GS-叠合板编号";
            }
            else if (category == BuiltInCategory.OST_StructuralFramingTags)
            {
                fsName = "GS-叠合梁编号";
            }
            else if (category == BuiltInCategory.OST_StructuralColumnTags)
            {
                fsName = "GS-预制柱编号";
            }
            else if (category == BuiltInCategory.OST_WallTags)
            {
                fsName = "GS-预制墙编号";
            }
            else
            {
                fsName = "GS-预制墙编号";
            }
            string fsalName = fsName;
            return GetFamilySymbolByNameForNum(m_activeUIDocument.Document, m_commandData.Application, fName, fsName, fsalName, category);
        }
        /// <summary>
        /// Elevation tag families per category, resolved via GetFamilySymbolByNameForHeigh.
        /// </summary>
        public FamilySymbol GetHeighFamilySymbol(BuiltInCategory category)
        {
            string fName = "注释符号";
            string fsName;
            if (category == BuiltInCategory.OST_FloorTags)
            {
                fsName = "GS-板形心处的标高";
            }
            else if (category == BuiltInCategory.OST_StructuralFramingTags)
            {
                fsName = "GS-梁形心处的标高";
            }
            else if (category == BuiltInCategory.OST_StructuralColumnTags)
            {
                fsName = "GS-柱形心处的标高";
            }
            else if (category == BuiltInCategory.OST_WallTags)
            {
                fsName = "GS-墙形心处的标高";
            }
            else
            {
                fsName = "GS-墙形心处的标高";
            }
            string fsalName = fsName;
            return GetFamilySymbolByNameForHeigh(m_activeUIDocument.Document, m_commandData.Application, fName, fsName, fsalName, category);
        }
        /// <summary>
        /// Local-coordinate tag families per category. The lookup goes through
        /// GetFamilySymbolByNameForLoad, so a missing type is created by
        /// CreatANewFamilySymbolForLoad.
        /// </summary>
        public FamilySymbol GetLocalCoordFamilySymbol(BuiltInCategory category)
        {
            string fName = "注释符号";
            string fsName;
            if (category == BuiltInCategory.OST_FloorTags)
            {
                fsName = "GS-板局部坐标";
            }
            else if (category == BuiltInCategory.OST_StructuralFramingTags)
            {
                fsName = "GS-梁局部坐标";
            }
            else if (category == BuiltInCategory.OST_StructuralColumnTags)
            {
                fsName = "GS-柱局部坐标";
            }
            else if (category == BuiltInCategory.OST_WallTags)
            {
                fsName = "GS-墙局部坐标";
            }
            else
            {
                fsName = "GS-墙局部坐标";
            }
            string fsalName = fsName;
            return GetFamilySymbolByNameForLoad(m_activeUIDocument.Document, m_commandData.Application, fName, fsName, fsalName, category);
        }
        /// <summary>
        /// 在Revit的项目中寻找预制构件族类型
        /// </summary>
        /// <param name="Doc">dochost</param>
        /// <param name="m_revit"></param>
        /// <param name="FamilyCategory">族类别</param>
        /// <param name="FamilyName">族名(空字符则只用参数)</param>
        /// <param name="FamilySymabolName">编号(族类型名)</param>
        /// <param name="category">载荷族所属的类别</param>
        /// <returns>得到的与上述信息相关的类型</returns>
        public FamilySymbol GetFamilySymbolByNameForLoad(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category)
        {

            // Looks for a type named FamilySymabolName in family FamilyName within category. If it
            // is absent, CreatANewFamilySymbolForLoad is asked to add it and the search runs
            // again; a false result from the creator leaves null. Unlike the tag and precast
            // versions, this method neither activates the type nor shows a message.
            FamilySymbol pSymbol = null;
            //没有发现
            pSymbol = (FamilySymbol)FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category);
            if (pSymbol == null)
            {
                if (CreatANewFamilySymbolForLoad(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category))
                {
                    pSymbol = (FamilySymbol)FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category);
                }
            }
            return pSymbol;
        }
        /// <summary>
        /// 在Revit的项目中寻找预制构件族类型
        /// </summary>
        /// <param name="Doc">dochost</param>
        /// <param name="m_revit"></param>
        /// <param name="FamilyCategory">族类别</param>
        /// <param name="FamilyName">族名(空字符则只用参数)</param>
        /// <param name="FamilySymabolName">编号(族类型名)</param>
        /// <param name="category">标注族所属的类别</param>
        /// <returns>得到的与上述信息相关的类型</returns>
        public FamilySymbol GetFamilySymbolByNameForTag(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category, string sDir)
        {

            // Follows the same find, create, find-again sequence, with sDir handed to the creator.
            FamilySymbol pSymbol = null;
            //没有发现
            pSymbol = (FamilySymbol)FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category);
            if (pSymbol == null)
            {
                if (CreatANewFamilySymbolForTag(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category, sDir))
                {
                    pSymbol = (FamilySymbol)FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category);
                }
            }
            if (pSymbol == null)
            {
                // A type that is still missing is reported in a message box, and null is returned.
                MessageBox.Show("找不到族" + FamilySymabolName);
            }
            else
            {
                // An inactive type is activated before it is returned; Activate modifies the
                // document, so it needs an open transaction when it runs.
                if (pSymbol.IsActive == false)
                    pSymbol.Activate();
            }
            return pSymbol;
        }
        /// <summary>
        /// 在Revit的项目中寻找预制构件族类型
        /// </summary>
        /// <param name="Doc">dochost</param>
        /// <param name="m_revit"></param>
        /// <param name="FamilyCategory">族类别</param>
        /// <param name="FamilyName">族名(空字符则只用参数)</param>
        /// <param name="FamilySymabolName">编号(族类型名)</param>
        /// <param name="category">构件族所属的类别</param>
        /// <returns>得到的与上述信息相关的类型</returns>
        public FamilySymbol GetFamilySymbolByNameForPrecast(Document Doc, UIApplication m_revit, string FamilyCategoryName, string FamilyName, string FamilySymabolName, BuiltInCategory category)
        {

            // Follows the same sequence as the tag lookup but creates the type through
            // CreatANewFamilySymbolForPrecast.
            FamilySymbol pSymbol = null;
            //没有发现
            pSymbol = (FamilySymbol)FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category);
            if (pSymbol == null)
            {
                if (CreatANewFamilySymbolForPrecast(Doc, m_revit, FamilyCategoryName, FamilyName, FamilySymabolName, category))
                {
                    pSymbol = (FamilySymbol)FindSystemFamilyType(Doc, typeof(FamilySymbol), FamilyName, FamilySymabolName, category);
                }
            }
            if (pSymbol == null)
            {
                MessageBox.Show("找不到族" + FamilySymabolName);
            }
            else
            {
                if (pSymbol.IsActive == false)
                    pSymbol.Activate();
            }
            return pSymbol;
        }
    }
}
