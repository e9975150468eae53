/*
 * Collects the points where a straight or arc axis on one level crosses the columns, walls, beams
 * and other graphs held in this group. It orders those points along the axis, merges near
 * duplicates, and can trim them to a chosen span. It then uses consecutive points to split the
 * crossed elements or to create new straight or arc beams between them. Shared state is the node
 * lists m_pColHead, m_pWallHead, m_pBeamHead and m_pGraphHead, plus the crossing list
 * m_pCrossHead. The trimming, splitting and beam-forming methods read m_pCrossHead in list order,
 * so it must be filled and sorted before they run. Each new beam is appended to m_pBeamHead, so
 * overlap checks for later spans see beams created earlier in the same pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;

namespace PrivoNia
{
    // 图元链表组
    public partial class TGraphGroup : TGraph
    {
        // 跟据轴线局部坐标求得柱\梁\墙与轴线交点链表
        public void GetCrossWall(float x1, float y1, float x2, float y2,   // 轴线局部坐标(总坐标)
                          Level uplevel,   // 图元层
                          float fStretchLen = 1.0f / 10, // 长度延伸
                          TGraph cb1 = null, TGraph cb2 = null)   // 第一对象
        {


            // The First check matters because the do-while below reads pNode.Value before any null
            // test. A null or empty wall list therefore asks no graph for crossings.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pWallHead.First;
                do
                {
                    // Only graphs on uplevel are tested. cb1 and cb2 are the graphs
                    // GetCrossMajorColWall found at the two axis ends, and their points are
                    // already stored as endpoints, so they are skipped here.
                    if (pNode.Value.IsLayerGraph(uplevel)
                        && pNode.Value != cb1 && pNode.Value != cb2)
                    {
                        // The axis coordinates arriving here have already been lengthened by
                        // GetCrossMajorColWall. fStretchLen is handed on to each graph's own
                        // GetCrossPoint as well.
                        pNode.Value.GetCrossPoint(x1, y1, x2, y2, fStretchLen * 1);
                    }

                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }


        // 跟据轴线局部坐标求得柱\梁\墙与轴线交点链表
        public void GetCrossBeam(float x1, float y1, float x2, float y2,   // 轴线局部坐标(总坐标)
                          Level uplevel,   // 图元层
                          float fStretchLen = 1.0f / 10, // 长度延伸
                          TGraph cb1 = null, TGraph cb2 = null)   // 第一对象
        {
            // This is the same walk as the straight wall version, over the beam list. Beams under
            // cb1 or cb2 are skipped, because a beam the axis starts or ends on already supplied a
            // snapped endpoint.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pBeamHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel)
                        && pNode.Value != cb1 && pNode.Value != cb2)
                    {
                        // GetCrossMajorColWall sorts and thins m_pCrossHead directly after these
                        // calls, so the order in which beams are visited does not matter.
                        pNode.Value.GetCrossPoint(x1, y1, x2, y2, fStretchLen);
                    }

                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }


        // 跟据轴线局部坐标求得柱\梁\墙与弧线交点链表
        public void GetCrossColumn(float xcen, float ycen, float r,    //弧线局部坐标(总坐标)
                      float a1, float a2,
                      Level uplevel,   // 图元层
                      float fStretchLen = 1.0f / 10, // 长度延伸
                      TGraph cb1 = null, TGraph cb2 = null)   // 第一对象
        {
            // This is the same walk as the straight versions, but each column graph is asked for
            // crossings with the arc of centre (xcen, ycen) and radius r, running from angle a1 to
            // a2.
            if (m_pColHead != null && m_pColHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pColHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel)
                        && pNode.Value != cb1 && pNode.Value != cb2)
                    {
                        // The arc overload of GetCrossPoint receives the centre, radius and both
                        // angles unchanged. SortCrossPoint() later orders the results by their
                        // angle field.
                        pNode.Value.GetCrossPoint(xcen, ycen, r, a1, a2, fStretchLen);
                    }

                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }
        // 跟据轴线局部坐标求得柱\梁\墙与弧线交点链表
        public void GetCrossWall(float xcen, float ycen, float r,    //弧线局部坐标(总坐标)
                              float a1, float a2,
                              Level uplevel,   // 图元层
                              float fStretchLen = 1.0f / 10, // 长度延伸
                              TGraph cb1 = null, TGraph cb2 = null)   // 第一对象
        {
            // Arc counterpart of the straight wall walk. An empty or null list is skipped for the
            // same reason as above.
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pWallHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel)
                        && pNode.Value != cb1 && pNode.Value != cb2)
                    {
                        // cb1 and cb2 default to null, so a caller that passes neither tests every
                        // wall on the level.
                        pNode.Value.GetCrossPoint(xcen, ycen, r, a1, a2, fStretchLen);
                    }

                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }
        // 跟据轴线局部坐标求得柱\梁\墙与弧线交点链表
        public void GetCrossBeam(float xcen, float ycen, float r,    //弧线局部坐标(总坐标)
                              float a1, float a2,
                              Level uplevel,   // 图元层
                              float fStretchLen = 1.0f / 10, // 长度延伸
                              TGraph cb1 = null, TGraph cb2 = null)   // 第一对象
        {
            // Arc counterpart of the straight beam walk, with the same level and end-graph
            // filters.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> pNode = m_pBeamHead.First;
                do
                {
                    if (pNode.Value.IsLayerGraph(uplevel)
                        && pNode.Value != cb1 && pNode.Value != cb2)
                    {
                        // Beams are asked for arc crossings exactly like columns and walls, so all
                        // three lists feed the same m_pCrossHead.
                        pNode.Value.GetCrossPoint(xcen, ycen, r, a1, a2, fStretchLen);
                    }

                    pNode = pNode.Next;
                } while (pNode != null);
            }
        }
        // 重点交点冒泡
        public void SortCrossPoint(float x1, float y1, float x2, float y2)
        {
            // bXDir picks the coordinate to sort on. bFind marks a node that beats the current
            // minimum during one scan.
            bool bXDir, bFind;
            bool bReverse = false;
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                // The sort key follows the axis direction. It uses x when the ends differ by at
                // least 0.15 in x, and y otherwise. For example, (0,0)-(10,0.1) sorts by x, while
                // (2,0)-(2.1,8) sorts by y, so near-vertical axes do not get sorted on an almost
                // constant x.
                if (Math.Abs(x1 - x2) >= 0.15f)
                {
                    bXDir = true;
                    // bReverse makes the order run from the first end to the second. With x1 = 10
                    // and x2 = 0, the largest x comes first and the scan below looks for larger
                    // values instead of smaller ones.
                    if (x1 > x2)
                        bReverse = true;
                }
                else
                {
                    bXDir = false;
                    if (y1 > y2)
                        bReverse = true;
                }
                TLinkedListNode<TCrossPoint> pNode = m_pCrossHead.First;
                // This is a selection sort on the linked list. Trace for keys [5,3,1,4]: pNode=5
                // finds 1 and moves it in front, giving [1,5,3,4]. pNode stays on 5 and finds 3,
                // giving [1,3,5,4]. Then it finds 4, giving [1,3,4,5]. Now pNode is Last and the
                // loop ends.
                while (pNode != m_pCrossHead.Last)
                {
                    TLinkedListNode<TCrossPoint> curNode, minNode = pNode;
                    curNode = pNode;
                    bool bOne = false;
                    // A do-while is safe here because pNode is never Last inside the outer loop,
                    // so curNode.Next always exists on the first step.
                    do
                    {
                        curNode = curNode.Next;
                        bFind = false;
                        if (bXDir)
                        {
                            // A node counts as better only when it wins by more than 0.001. Points
                            // that are equal within rounding keep their current relative order,
                            // and no needless moves are made.
                            if (bReverse && curNode.Value.x > minNode.Value.x + 0.001f)// 距离放大，防止计算时候的近似问题
                                bFind = true;
                            else
                                if (!bReverse && curNode.Value.x + 0.001f < minNode.Value.x)
                                bFind = true;
                        }
                        else
                        {
                            // The y branch uses the same 0.001 margin and the same reversal rule
                            // as the x branch.
                            if (bReverse && curNode.Value.y > minNode.Value.y + 0.001f)   // 距离放大，防止计算时候的近似问题
                                bFind = true;
                            else
                                if (!bReverse && curNode.Value.y + 0.001f < minNode.Value.y)
                                bFind = true;
                        }
                        if (bFind)
                        {
                            minNode = curNode;
                            bOne = true;
                        }
                    } while (curNode != m_pCrossHead.Last);
                    // Moving the winner in front of pNode leaves pNode where it was. minNode.Next
                    // below therefore points back at pNode, and the same position is scanned
                    // again. Only a scan that finds nothing better lets pNode advance.
                    if (bOne)
                    {
                        m_pCrossHead.Remove(minNode);
                        m_pCrossHead.AddBefore(pNode, minNode);
                    }
                    // When bOne is false, minNode is still pNode, so this simply steps to the next
                    // node.
                    pNode = minNode.Next;
                }
            }
        }
        // 重弧面交点冒泡
        public void SortCrossPoint()
        {
            // Orders the crossings by ascending angle, for arc axes. The node moves are the same
            // as in the straight overload above.
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                TLinkedListNode<TCrossPoint> pNode = m_pCrossHead.First;
                while (pNode != m_pCrossHead.Last)
                {
                    TLinkedListNode<TCrossPoint> curNode, minNode = pNode;
                    curNode = pNode;
                    bool bOne = false;
                    do
                    {
                        curNode = curNode.Next;
                        // The 0.001 margin means angles equal within rounding are left in place.
                        // For example, 30.0004 does not move in front of 30.0.
                        if (curNode.Value.angle + 0.001f < minNode.Value.angle)
                        {
                            minNode = curNode;
                            bOne = true;
                        }
                    } while (curNode != m_pCrossHead.Last);
                    if (bOne)
                    {
                        // The smallest angle found after pNode is placed in front of it, and pNode
                        // is rescanned until nothing smaller remains.
                        m_pCrossHead.Remove(minNode);
                        m_pCrossHead.AddBefore(pNode, minNode);
                    }
                    pNode = minNode.Next;
                }
            }
        }

        // 重点得大跨度柱\梁\墙与轴线的交点链表
        public void GetCrossMajorColWall(float x1, float y1,    // 轴线局部坐标(总坐标)
                          float x2, float y2,
                          Level uplevel,   // 图元层
                          float fStretchLen = 1.0f / 10,// 长度延伸
                          bool bTwoEndStretch = true,// 两端延长线是否冲断
                          bool bAddEnd = true)   // 是否添加端点
        {
            // tempCoordX and tempCoordY receive the snapped end position when an endpoint sits on
            // a beam that crosses the axis.
            float tempCoordX = 0, tempCoordY = 0;
            float fDelta, fAngle;
            // cb1 and cb2 hold the graphs lying under the first and second axis ends. They stay
            // null when an end touches nothing.
            TGraph cb1 = null, cb2 = null;  // 作为对比的得第一对象和第二对象
            // Each endpoint is tested against columns first, then walls, and only then beams. The
            // first hit becomes cb1 or cb2.
            TLinkedListNode<TGraph> pNode;
                                   // 判断第一端点在柱\梁\墙体的哪里，及其角度
            fAngle = TGsGlobal.GetAngle(x1, y1, x2, y2);
            // 先判断第一端点
            if ((pNode = OnColumn(x1, y1, uplevel)) != null
                 || (pNode = OnWall(x1, y1, uplevel)) != null)
            {
                // An end on a column or wall is kept as given. Only beam ends are moved.
                cb1 = (TGraph)pNode.Value;
            }
            else

                if ((pNode = OnBeam(x1, y1, uplevel)) != null)
            {
                // fDelta is the angle between axis and beam in degrees. An axis at 90 and a beam
                // at 270 give 180; |180-180| < 2 counts as parallel, so the end is not moved. An
                // axis at 90 and a beam at 0 give 90, so the end is snapped onto the beam.
                fDelta = (float)Math.Abs(fAngle - ((TBeam)pNode.Value).GetAngle());
                if (((TBeam)pNode.Value).IsArc() || (fDelta >= 2.0f && Math.Abs(fDelta - 180) >= 2.0f
                            && Math.Abs(fDelta - 360) >= 2.0f))
                {//弧线和不同角度的直线求交点
                    ((TBeam)pNode.Value).GetCrossPointForEnd(x1, y1, x2, y2, ref tempCoordX, ref tempCoordY); // 求与轴线的交点
                    // The first end is replaced by the crossing of the axis with the beam found by
                    // GetCrossPointForEnd. The axis then starts on the beam rather than somewhere
                    // inside its width.
                    x1 = tempCoordX;
                    y1 = tempCoordY;
                }
                // The beam is recorded as cb1 even when it is parallel and the end was not moved.
                cb1 = (TGraph)pNode.Value;
            }

            // 判断第二端点
            if ((pNode = OnColumn(x2, y2, uplevel)) != null
                || (pNode = OnWall(x2, y2, uplevel)) != null)
            {
                cb2 = (TGraph)pNode.Value;
            }
            else
            if ((pNode = OnBeam(x2, y2, uplevel)) != null)
            {
                // Same parallel test for the second end. fAngle was taken before the first end was
                // snapped.
                fDelta = (float)Math.Abs(fAngle - ((TBeam)pNode.Value).GetAngle());
                if (((TBeam)pNode.Value).IsArc() || (fDelta >= 2.0f && Math.Abs(fDelta - 180) >= 2.0f
                            && Math.Abs(fDelta - 360) >= 2.0f))
                {

                    ((TBeam)pNode.Value).GetCrossPointForEnd(x2, y2, x1, y1, ref tempCoordX, ref tempCoordY);  // 求与轴线的交点
                    x2 = tempCoordX;
                    y2 = tempCoordY;
                }
                cb2 = (TGraph)pNode.Value;
            }


            // 下面求交点(先把两端点求出来)
            TCrossPoint pCrossPoint;

            // An endpoint is stored when bAddEnd asks for it, or whenever it lies on a graph. With
            // bAddEnd false, a free end is dropped but an end on a column, wall or beam is kept.
            if (bAddEnd || cb1 != null)  // 判断是否添加端点
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null)
                {
                    MessageBox.Show("内存不够!");
                    return;
                }
                // The endpoint keeps its graph, which may be null. The merge step below ranks
                // points by that graph.
                pCrossPoint.graph = cb1;
                pCrossPoint.x = x1;
                pCrossPoint.y = y1;
                m_pCrossHead.AddLast(pCrossPoint);
            }

            if (bAddEnd || cb2 != null)  // 判断是否添加端点
            {
                pCrossPoint = new TCrossPoint();
                if (pCrossPoint == null)
                {
                    MessageBox.Show("内存不够!");
                    return;
                }
                // The second endpoint is appended after the first; the sort below fixes its place
                // among the other crossings.
                pCrossPoint.graph = cb2;
                pCrossPoint.x = x2;
                pCrossPoint.y = y2;
                m_pCrossHead.AddLast(pCrossPoint);
            }

            // The angle is taken again because either end may have been snapped onto a beam above.
            float fAngleDegree = TGsGlobal.GetAngle(x1, y1, x2, y2);

            // Converts degrees to radians for Math.Cos and Math.Sin.
            float fAngleRadian = fAngleDegree * 3.1415925f / 180;  // 弧度
            float deltax, deltay;
            // The axis is lengthened along its own direction before crossings are collected. With
            // fStretchLen = 0.1 and angle 0, deltax = 0.1 and deltay = 0, so (0,0)-(10,0) becomes
            // (-0.1,0)-(10.1,0).
            if (bTwoEndStretch)  // 判断是否向两端做延伸
            {
                deltax = fStretchLen * (float)Math.Cos(fAngleRadian);
                deltay = fStretchLen * (float)Math.Sin(fAngleRadian);
            }
            else
            {
                // Without two-end stretching, the axis is still lengthened by 0.001, so crossings
                // exactly at an end are not lost to rounding.
                deltax = 0.001f * (float)Math.Cos(fAngleRadian);
                deltay = 0.001f * (float)Math.Sin(fAngleRadian);
            }
            // The start moves backwards and the end moves forwards. The stored endpoint crossings
            // keep the unstretched coordinates.
            x1 -= deltax;
            y1 -= deltay;
            x2 += deltax;
            y2 += deltay;
            // Columns, walls and beams are queried with cb1 and cb2 excluded. Their crossings are
            // gathered into m_pCrossHead for the sort that follows.
            GetCrossColumn(x1, y1, x2, y2, uplevel, fStretchLen, cb1, cb2);
            GetCrossWall(x1, y1, x2, y2, uplevel, fStretchLen, cb1, cb2);
            GetCrossBeam(x1, y1, x2, y2, uplevel, fStretchLen, cb1, cb2);
            // The general graph list is queried without the cb1 and cb2 exclusion, only filtered
            // by level.
            if (m_pGraphHead != null && m_pGraphHead.First != null)   // 判断总链表是否存在，是否有值(尤其是窗体图元)
            {
                TLinkedListNode<TGraph> pNode1 = m_pGraphHead.First;
                do
                {
                    if (pNode1.Value.IsLayerGraph(uplevel))
                    {
                        pNode1.Value.GetCrossPoint(x1, y1, x2, y2, fStretchLen);
                    }
                    pNode1 = pNode1.Next;
                } while (pNode1 != null);
            }
            // Sorting uses the stretched ends. They point the same way as the original ends, so
            // the direction choice is unchanged.
            SortCrossPoint(x1, y1, x2, y2);

            // 删除 近似交点问题
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                // This merges runs of sorted crossings that lie within 0.2001 of each other,
                // keeping one point per run.
                TLinkedListNode<TCrossPoint> pNode1 = m_pCrossHead.First;
                TLinkedListNode<TCrossPoint> pNextNode;
                // pNode1 only advances when its neighbour is far enough away. After a deletion the
                // same node is compared with its new neighbour, so a run of three close points
                // collapses to one.
                while (pNode1 != m_pCrossHead.Last)
                {
                    bool bDel = false;
                    float dis = (float)Math.Sqrt((pNode1.Value.x - pNode1.Next.Value.x)
                            * (pNode1.Value.x - pNode1.Next.Value.x)
                            + (pNode1.Value.y - pNode1.Next.Value.y)
                            * (pNode1.Value.y - pNode1.Next.Value.y));
                    // Points 0.2 apart, such as (5,0) and (5.2,0), count as one crossing; points
                    // 0.21 apart do not.
                    if (dis <= 0.2001f) // 近似点就删掉
                    {
                        bDel = true;
                    }

                    // 先判断
                    if (bDel)
                    {
                        // Of two close points, the one with a graph wins over one without. When
                        // both have no graph, the later one is deleted.
                        bool bDelBefore = false;
                        if (pNode1.Value.graph == null)
                        {
                            if (pNode1.Next.Value.graph != null)   // 下一点不为空
                                bDelBefore = true;
                        }
                        else
                        {
                            // Ranks are compared only when both points have graphs of different
                            // types. With equal types, or with a null next graph, the current
                            // point is kept.
                            if ((pNode1.Next.Value.graph != null)
                                && (pNode1.Value.graph.GetType() != pNode1.Next.Value.graph.GetType()))  // 下一点不为空
                            {
                                // 柱梁墙依次加大(当结点不为空且类型不同时)
                                sbyte nCurValue1 = 0, nNextValue = 0;
                                // The rank order is segments 1, beams 2, walls 3, and TO 4. A type
                                // matching none of these keeps rank 0.
                                if( // 当前结点类型为线段时
                                    pNode1.Value.graph.GetType() == typeof(TLineSeg) 
                                    || pNode1.Value.graph.GetType() == typeof(TArcSeg))
                                {
                                    nCurValue1 = 1;
                                }
                                else// 当前结点类型为梁时
                                    if (pNode1.Value.graph.GetType() == typeof(TLineBeam)
                                        || pNode1.Value.graph.GetType() == typeof(TArcBeam))
                                {
                                    nCurValue1 = 2;
                                }
                                else// 当前结点类型为墙时
                                    if (pNode1.Value.graph.GetType() == typeof(TLineWall)
                                        || pNode1.Value.graph.GetType() == typeof(TArcWall))
                                {
                                    nCurValue1 = 3;
                                }
                                else// 当前结点类型为柱时
                                    if (pNode1.Value.graph.GetType() == typeof(TO))
                                {
                                    // TO gets the highest rank, so it is never replaced by a close
                                    // point of another type.
                                    nCurValue1 = 4;
                                }

                                if (// 下一个结点类型为线段时
                                    pNode1.Next.Value.graph.GetType() == typeof(TLineSeg)
                                    || pNode1.Next.Value.graph.GetType() == typeof(TArcSeg))
                                {
                                    nNextValue = 1;
                                }
                                else// 下一个结点类型为梁时
                                    if (pNode1.Next.Value.graph.GetType() == typeof(TLineBeam)
                                        || pNode1.Next.Value.graph.GetType() == typeof(TArcBeam))
                                {
                                    nNextValue = 2;
                                }
                                else// 下一个结点类型为墙时
                                    if (pNode1.Next.Value.graph.GetType() == typeof(TLineWall)
                                        || pNode1.Next.Value.graph.GetType() == typeof(TArcWall))
                                {
                                    nNextValue = 3;
                                }
                                else// 下一个结点类型为柱时
                                    if (pNode1.Next.Value.graph.GetType() == typeof(TO))
                                {
                                    nNextValue = 4;
                                }
                                // Only a strictly higher rank for the next point triggers the
                                // swap. For example, a wall (3) next to a beam (2) keeps the wall.
                                if (nNextValue > nCurValue1)  // 判断大小
                                {
                                    bDelBefore = true;
                                }
                            }
                        }

                        // The winner is moved in front so that the single deletion below always
                        // removes the node after pNode1.
                        if (bDelBefore)  // 互换
                        {
                            pNextNode = pNode1.Next;   // 防止在下面赋值问题
                            m_pCrossHead.Remove(pNextNode);
                            m_pCrossHead.AddBefore(pNode1, pNextNode);
                            // pNode1 now refers to the winner, which sits before the loser in the
                            // list.
                            pNode1 = pNextNode;   // 防止在下面赋值问题
                        }

                        // The loser is the node right after pNode1 and is removed. pNode1 is not
                        // advanced, so it is tested against the following point next.
                        TLinkedListNode<TCrossPoint> pDelNode = pNode1.Next;
                        if (pDelNode != m_pCrossHead.Last)
                        {
                            m_pCrossHead.Remove(pDelNode);
                        }
                        else
                        {
                            // Deleting Last makes pNode1 the new Last, and the loop would stop
                            // anyway; the break ends it at once.
                            m_pCrossHead.Remove(pDelNode);
                            break;
                        }
                    }
                    else
                    {
                        // Far-apart neighbours are both kept and the scan moves on.
                        pNode1 = pNode1.Next;
                    }
                }

            }
        }

        /// <summary>
        /// Reduces m_pCrossHead to the two crossings around point (x, y). With chFlag = 2, the span
        /// is widened outward to the nearest column, wall or beam crossing on each side when one
        /// exists on both sides. Any other chFlag keeps just the two neighbours.
        /// </summary>
        public void LeftCrossBetween(float x, float y, sbyte chFlag = 2)    // chFlag = 1左侧交点，
        {                                                                  // chFlag = 2左右交点
            // At least two crossings are needed to form a span; with fewer, the list is left as it
            // is.
            if (m_pCrossHead != null && m_pCrossHead.First != null &&
                m_pCrossHead.First.Next != null)   // 链表至少有两个值
            {
                float dis1, dis2, dis3;
                TLinkedListNode<TCrossPoint> curNode, firstNode = null, lastNode;
                lastNode = null;
                curNode = m_pCrossHead.First;
                // dis1 carries the distance from (x, y) to the current node into the next loop
                // pass as its previous dis3, so each distance is computed once.
                dis1 = (float)Math.Sqrt((x - curNode.Value.x) * (x - curNode.Value.x)
                        + (y - curNode.Value.y) * (y - curNode.Value.y));
                do
                {
                    dis2 = (float)Math.Sqrt((curNode.Value.x - curNode.Next.Value.x)
                            * (curNode.Value.x - curNode.Next.Value.x)
                            + (curNode.Value.y - curNode.Next.Value.y)
                            * (curNode.Value.y - curNode.Next.Value.y));

                    dis3 = (float)Math.Sqrt((x - curNode.Next.Value.x) * (x - curNode.Next.Value.x)
                            +(y - curNode.Next.Value.y) * (y - curNode.Next.Value.y));

                    // The point lies between two neighbours when the detour through it is within
                    // 0.2 of their spacing. For crossings at x = 0, 3, 6, 9 and a query at x = 4,
                    // the pair (0,3) gives 4 + 1 - 3 = 2, but the pair (3,6) gives 1 + 2 - 3 = 0,
                    // so the node at 3 is chosen.
                    if (Math.Abs(dis1 + dis3 - dis2) < 0.2f)// 说明在中间位置
                    {
                        lastNode = curNode;  // 设置左侧交点
                        break;
                    }

                    dis1 = dis3;
                    curNode = curNode.Next;

                } while (curNode != m_pCrossHead.Last);

                // A point lying between no pair leaves the list untouched.
                if (lastNode == null)
                    return;

                // 对左侧交点进行分析
                TLinkedListNode<TCrossPoint> backupNode1;
                TLinkedListNode<TCrossPoint> curNode1;
                // backupNode1 keeps the plain neighbour pair so it can be restored if widening
                // fails.
                backupNode1 = lastNode;
                bool bHaveLeftColWallBeam = false;    // 仅当两侧都有柱墙梁时才进行区间统一
                bool bHaveRightColWallBeam = false;    // 仅当两侧都有柱墙梁时才进行区间统一
                // The forward search starts at the right neighbour and stops at the first crossing
                // whose graph is present and is neither a TLineSeg nor a TArcSeg. If none is
                // found, firstNode ends on the last node and the flag stays false.
                if (chFlag == 2)
                {
                    firstNode = lastNode.Next;   // 右侧交点
                    curNode1 = firstNode;
                    while (curNode1 != null)
                    {
                        firstNode = curNode1;
                        if (curNode1.Value.graph != null 
                            && curNode1.Value.graph.GetType() != typeof(TLineSeg)
                            && curNode1.Value.graph.GetType() != typeof(TArcSeg))
                        {
                            bHaveLeftColWallBeam = true;
                            break;
                        }
                        curNode1 = curNode1.Next;
                    }
                    curNode1 = lastNode;
                    // The backward search starts at the left neighbour itself and walks toward
                    // First with the same test.
                    while (true)
                    {
                        lastNode = curNode1;
                        if (curNode1.Value.graph != null  
                            && curNode1.Value.graph.GetType() != typeof(TLineSeg)
                            && curNode1.Value.graph.GetType() != typeof(TArcSeg))// 左侧存在柱墙梁结束
                        {
                            bHaveRightColWallBeam = true;
                            break;
                        }

                        if (curNode1 == m_pCrossHead.First)
                        {
                            break;
                        }
                        curNode1 = curNode1.Previous;
                    }
                }
                // Widening is used only when both searches succeeded. Otherwise, including every
                // chFlag other than 2, the span falls back to the two plain neighbours.
                if (!bHaveLeftColWallBeam || !bHaveRightColWallBeam)
                {
                    lastNode = backupNode1;
                    firstNode = backupNode1.Next;
                }

                if (lastNode != null && firstNode != null)
                {
                    // The list is emptied and refilled with just the span's two ends, left first.
                    m_pCrossHead.Clear();
                    m_pCrossHead.AddLast(lastNode);
                    m_pCrossHead.AddLast(firstNode);
                }
            }
        }
        /// <summary>
        /// Angle-based counterpart for arc axes. A span is located by the angle field, and the same
        /// widening rules as the point version are applied.
        /// </summary>
        public void LeftCrossBetween(float ang, sbyte chFlag = 2)    // chFlag = 1左侧交点，
        {								   // chFlag = 2左右交点
            if (m_pCrossHead != null && m_pCrossHead.First != null
                    && m_pCrossHead.First.Next != null)   // 链表至少有两个值
            {
                float dis1, dis2, dis3;
                TLinkedListNode<TCrossPoint> curNode, firstNode = null, lastNode;
                lastNode = null;
                curNode = m_pCrossHead.First;
                // Angle differences stand in for the distances of the point version.
                dis1 = (float)Math.Abs(ang - curNode.Value.angle);
                do
                {
                    dis2 = (float)Math.Abs(curNode.Next.Value.angle - curNode.Value.angle);

                    dis3 = (float)Math.Abs(curNode.Next.Value.angle - ang);

                    // Here the tolerance is 0.001 degrees. For crossings at 10, 40 and 70 and ang
                    // = 25, the pair (10,40) gives 15 + 15 - 30 = 0, so the node at 10 is chosen.
                    if (Math.Abs(dis1 + dis3 - dis2) < 0.001f)// 说明在中间位置
                    {
                        lastNode = curNode;  // 设置左侧交点
                        break;
                    }

                    dis1 = dis3;
                    curNode = curNode.Next;
                } while (curNode != m_pCrossHead.Last);

                // An angle outside every pair leaves the list as it was.
                if (lastNode == null)
                    return;

                // 对左侧交点进行分析
                TLinkedListNode<TCrossPoint> curNode1;
                TLinkedListNode<TCrossPoint> backupNode1;
                backupNode1 = lastNode;
                bool bHaveLeftColWallBeam = false;    // 仅当两侧都有柱墙梁时才进行区间统一
                bool bHaveRightColWallBeam = false;    // 仅当两侧都有柱墙梁时才进行区间统一
                // The same forward and backward searches for a crossing with a graph other than a
                // segment are made, now along the arc order.
                if (chFlag == 2)
                {
                    firstNode = lastNode.Next;   // 右侧交点
                    curNode1 = firstNode;
                    while (curNode1 != null)
                    {
                        firstNode = curNode1;
                        if (curNode1.Value.graph != null
                            && curNode1.Value.graph.GetType() != typeof(TLineSeg)
                            && curNode1.Value.graph.GetType() != typeof(TArcSeg))
                        {
                            bHaveLeftColWallBeam = true;
                            break;
                        }
                        curNode1 = curNode1.Next;
                    }
                    curNode1 = lastNode;
                    while (true)
                    {
                        lastNode = curNode1;
                        if (curNode1.Value.graph != null
                            && curNode1.Value.graph.GetType() != typeof(TLineSeg)
                            && curNode1.Value.graph.GetType() != typeof(TArcSeg))// 左侧存在柱墙梁结束
                        {
                            bHaveRightColWallBeam = true;
                            break;
                        }

                        if (curNode1 == m_pCrossHead.First)
                        {
                            break;
                        }
                        curNode1 = curNode1.Previous;
                    }
                }
                // Both searches must succeed, or the plain neighbours found above are used.
                if (!bHaveLeftColWallBeam || !bHaveRightColWallBeam)
                {
                    lastNode = backupNode1;
                    firstNode = backupNode1.Next;
                }

                if (lastNode != null && firstNode != null)
                {
                    // As in the point version, only the two span ends remain in m_pCrossHead.
                    m_pCrossHead.Clear();
                    m_pCrossHead.AddLast(lastNode);
                    m_pCrossHead.AddLast(firstNode);
                }
            }
        }

        // 删除轴线交点链表中的多余交点
        public void DelMoreAxisCrossPoint()
        {
            // With exactly two crossings the loop below starts on Last and removes nothing. The
            // first and last crossings are never touched.
            if (m_pCrossHead != null && m_pCrossHead.First != null &&
                m_pCrossHead.First.Next != null)// 至少要有三个交点
            {
                // Only interior crossings are examined. The two ends stay even when they have no
                // graph.
                TLinkedListNode<TCrossPoint> curNode = m_pCrossHead.First.Next;
                while (curNode != m_pCrossHead.Last)  // 判断中间所有端点
                {
                    // A crossing with no graph, or one on a TLineSeg or TArcSeg, is removed. What
                    // remains between the ends are crossings on other graph types.
                    if (curNode.Value.graph == null || 
                        curNode.Value.graph.GetType() == typeof(TLineSeg)
                        || curNode.Value.graph.GetType() == typeof(TArcSeg))  // 删除轴线交点
                    {
                        TLinkedListNode<TCrossPoint> backupNode1 = curNode;
                        // The next node is taken before the removal, so the walk continues from
                        // the right place after the current node is unlinked.
                        curNode = curNode.Next;
                        m_pCrossHead.Remove(backupNode1);
                    }
                    else
                    {
                        curNode = curNode.Next;
                    }
                }
            }
        }


        // 重点交点拆分为大跨度
        // bBreakOne---是否把只有一个交点的对象进行拆分
        // fErrB 误差标准，相隔小于此距离则不拆分
        // bDisAllBeamWall  指定为对所有则重叠断开
        public void DisassembleForMajor(bool bBreakOne = false,
                                                float fErrB = 0.21f,
                                                bool bDisAllBeamWall = true,
                                                bool bDisEle = true)
        {

            // A null or empty crossing list leaves every element as it is.
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                // A single crossing is split only when bBreakOne asks for it; otherwise at least
                // two crossings are needed.
                if (bBreakOne || m_pCrossHead.First.Next != null)
                {
                    TGraph firstPart;
                    TLinkedListNode<TCrossPoint> curNode;
                    curNode = m_pCrossHead.First;
                    do
                    {
                        // A crossing is split only when it has a graph and NearInnerpoint reports
                        // false for its position with tolerance fErrB.
                        if (curNode.Value.graph != null &&
                            !curNode.Value.graph.NearInnerpoint(curNode.Value.x, curNode.Value.y, fErrB))
                        {
                            // OneToTwo divides the graph at the crossing. A null result means no
                            // split took place, and the list entries are left alone.
                            if ((firstPart = curNode.Value.graph.OneToTwo(curNode.Value.x,
                                                                curNode.Value.y,
                                                                bDisAllBeamWall,
                                                                bDisEle)) != null)
                            {// 非空则将原来的删除，将之后的一部分替换原来的链表结点值
                                // The old model element is deleted from the active document only
                                // when both the old graph and the returned part have model
                                // elements.
                                if (firstPart.m_ele != null && curNode.Value.graph.m_ele != null)
                                {
                                    m_activeUIDocument.Document.Delete(curNode.Value.graph.m_ele.Id);
                                }
                                // The later crossings that referred to the split graph are pointed
                                // at the last two entries of the matching list. The old graph is
                                // then removed from that list, and the branch depends on the
                                // graph's exact type.
                                if (curNode.Value.graph.GetType() == typeof(TO))
                                {
                                    // For TO the column list supplies the two replacement
                                    // candidates: its last and next-to-last entries.
                                    ChangeCrossSameCB(curNode, curNode.Value.graph, m_pColHead.Last.Value, m_pColHead.Last.Previous.Value);
                                    m_pColHead.Remove(curNode.Value.graph);
                                }
                                else
                                    if (curNode.Value.graph.GetType() == typeof(TLineWall))
                                {
                                    ChangeCrossSameCB(curNode, curNode.Value.graph, m_pWallHead.Last.Value, m_pWallHead.Last.Previous.Value);
                                    m_pWallHead.Remove(curNode.Value.graph);
                                }
                                else
                                        if (curNode.Value.graph.GetType() == typeof(TArcWall))
                                {
                                    ChangeCrossSameCB(curNode, curNode.Value.graph, m_pWallHead.Last.Value, m_pWallHead.Last.Previous.Value);
                                    m_pWallHead.Remove(curNode.Value.graph);
                                }
                                else
                                            if (curNode.Value.graph.GetType() == typeof(TLineBeam))
                                {
                                    ChangeCrossSameCB(curNode, curNode.Value.graph, m_pBeamHead.Last.Value, m_pBeamHead.Last.Previous.Value);
                                    m_pBeamHead.Remove(curNode.Value.graph);
                                }
                                else
                                                if (curNode.Value.graph.GetType() == typeof(TArcBeam))
                                {
                                    ChangeCrossSameCB(curNode, curNode.Value.graph, m_pBeamHead.Last.Value, m_pBeamHead.Last.Previous.Value);
                                    m_pBeamHead.Remove(curNode.Value.graph);
                                }

                                // This crossing itself now refers to the part returned by
                                // OneToTwo.
                                curNode.Value.graph = firstPart;
                            }
                        }
                        // The walk continues after the crossing just handled. Later crossings
                        // already carry their updated graphs from ChangeCrossSameCB.
                        curNode = curNode.Next;

                    } while (curNode != null);  // 仅链表至少有两个值
                }
            }
        }

        // 同一图元的切换跟换
        public void ChangeCrossSameCB(TLinkedListNode<TCrossPoint> pCrossNode, TGraph pOldCB, TGraph pNewCB1, TGraph pNewCB2)
        {
            // Only crossings after pCrossNode are updated. The node itself is reassigned by
            // DisassembleForMajor.
            if (pCrossNode != null && pCrossNode.Next != null)
            {
                TLinkedListNode<TCrossPoint> pCurNode;
                for (pCurNode = pCrossNode.Next; pCurNode != null; pCurNode = pCurNode.Next)
                {
                    if (pCurNode.Value.graph == pOldCB)
                    {
                        // For a straight old graph, every later reference goes to pNewCB1.
                        if (!pOldCB.IsArc())
                        {
                            pCurNode.Value.graph = pNewCB1;
                        }
                        else
                        {
                            // For an arc old graph, each later crossing picks the piece it lies
                            // on: pNewCB1 when its OnGraph accepts the point, and pNewCB2
                            // otherwise.
                            if (pNewCB1.OnGraph(pCurNode.Value.x, pCurNode.Value.y))   // 在对象上侧
                            {
                                pCurNode.Value.graph = pNewCB1;
                            }
                            else  // 下侧
                            {
                                pCurNode.Value.graph = pNewCB2;
                            }
                        }
                    }
                }
            }
        }
        // 形成重要的梁(直线)(偏移量是坐标量，高度量是Z坐标)
        // 参数：fOffset---偏移量
        //             fLeftDownHeigh指的是左侧(下侧)高度
        //             fRighUpHeigh指的是右侧(上侧)高度
        public void FormMajorBeam(FamilySymbol familySymbol,
                                              Level uplevel,
                                              float fOffset,
                                              float fLeftDownHeigh,
                                              float fRighUpHeigh)
        {
            // Beams are created between consecutive crossings. A single crossing makes the loop
            // below run zero times.
            if (m_pCrossHead != null && m_pCrossHead.First != null)   // 好至少得有两个交点
            {
                TCoord3D p1, p2;
                float del_x, del_y, fAngle, fBase = 0;
                // fBase converts the level elevation into the working units; every beam end height
                // is fBase plus the given height.
                DeviceToUser(ref fBase, uplevel.Elevation);
                TLinkedListNode<TCrossPoint> curNode = m_pCrossHead.First;
                float x1 = curNode.Value.x, y1 = curNode.Value.y, x2, y2;
                TLinkedListNode<TGraph> col, beam, wall;
                TGraph pFirstGraph = curNode.Value.graph;
                // A crossing whose graph is present and is not a line or arc segment is used
                // directly as the graph at the start.
                if (curNode.Value.graph != null 
                    && curNode.Value.graph.GetType() != typeof(TLineSeg)
                    && curNode.Value.graph.GetType() != typeof(TArcSeg))// 如果是柱墙
                {
                    ; // 什么都不做
                }
                else
                {
                    // 查看第一个结点的第一个交点是否是柱墙
                    if ((col = OnColumn(x1, y1, uplevel)) != null)
                    {
                        pFirstGraph = col.Value;
                    }
                    else
                        if ((beam = OnBeam(x1, y1, uplevel)) != null)
                    {
                        pFirstGraph = beam.Value;
                    }
                    else
                            if ((wall = OnWall(x1, y1, uplevel)) != null)
                    {
                        pFirstGraph = wall.Value;
                    }
                }


                // Each pass handles the span from curNode to the next crossing. pFirstGraph
                // carries the previous span's far-end graph forward.
                while (curNode != m_pCrossHead.Last)
                {
                    x1 = curNode.Value.x;
                    y1 = curNode.Value.y;
                    x2 = curNode.Next.Value.x;
                    y2 = curNode.Next.Value.y;
                    // The far end's graph is resolved the same way: taken directly, or looked up
                    // by position among columns, then beams, then walls.
                    TGraph pSecondGraph = curNode.Next.Value.graph;
                    if (curNode.Next.Value.graph != null  && 
                        curNode.Next.Value.graph.GetType() != typeof(TLineSeg)
                        && curNode.Next.Value.graph.GetType() != typeof(TArcSeg))
                    {
                        ; // 什么都不做
                    }
                    else
                    {
                        // 查看一个节点的第二个交点是否是柱墙
                        if ((col = OnColumn(x2, y2, uplevel)) != null)
                        {
                            pSecondGraph = col.Value;
                        }
                        else
                            if ((beam = OnBeam(x2, y2, uplevel)) != null)
                        {
                            pSecondGraph = beam.Value;
                        }
                        else
                                if ((wall = OnWall(x2, y2, uplevel)) != null)
                        {
                            pSecondGraph = wall.Value;
                        }
                    }
                    // When both ends resolve to the same element, no beam is created for the span,
                    // because it would lie inside that one element.
                    if (pFirstGraph != null && pFirstGraph == pSecondGraph)     // 在同一对象上就不添加梁了
                    {
                        pFirstGraph = pSecondGraph;
                    }
                    else
                    {
                        // 跟据两侧图形设定梁的长度
                        GetNewHeadCoord(curNode.Value.graph, ref x1, ref y1, x2, y2);
                        // Both ends are adjusted by GetNewHeadCoord using the graphs stored in the
                        // crossing list. The second call sees the already adjusted start point.
                        GetNewHeadCoord(curNode.Next.Value.graph, ref x2, ref y2, x1, y1);

                        // The angle comes from the unadjusted crossing coordinates, so end
                        // adjustments do not tilt the offset direction.
                        fAngle = TGsGlobal.GetAngle(curNode.Value.x, curNode.Value.y,
                               curNode.Next.Value.x, curNode.Next.Value.y);
                        // The offset is applied along the left normal of the span direction.
                        // Offsets within 0.001 of zero are skipped.
                        if ((float)Math.Abs(fOffset) > 0.001f)
                        {
                            del_x = fOffset * (float)Math.Cos(fAngle * 3.1415925f / 180);
                            del_y = fOffset * (float)Math.Sin(fAngle * 3.1415925f / 180);
                        }
                        else
                        {
                            del_x = del_y = 0.0f;
                        }

                        // Spans pointing leftward are reversed, so the offset lands on the same
                        // side either way. With offset 0.5, angle 0 moves (x1, y1) to (x1, y1 +
                        // 0.5). With angle 180, del_x = -0.5, so p1 = (x2, y2 + 0.5). Both shift
                        // toward +y.
                        if (fAngle > 92.0f && fAngle <= 272.0f)
                        {
                            p1.x = x2 + del_y;
                            p1.y = y2 - del_x;
                            // In the reversed case p1 comes from the far crossing, so it takes
                            // fRighUpHeigh while p2 takes fLeftDownHeigh.
                            p1.z = fBase + fRighUpHeigh;
                            p2.x = x1 + del_y;
                            p2.y = y1 - del_x;
                            p2.z = fBase + fLeftDownHeigh;
                        }
                        else
                        {
                            p1.x = x1 - del_y;
                            p1.y = y1 + del_x;
                            p1.z = fBase + fLeftDownHeigh;
                            p2.x = x2 - del_y;
                            p2.y = y2 + del_x;
                            p2.z = fBase + fRighUpHeigh;
                        }
                        // 判断是否重叠
                        if (false == DelOverLapBeam(familySymbol, uplevel, ref p1, ref p2)
                            && false == OverLapWall(uplevel, p1, p2))
                        {
                            // A beam is built only when no overlapping straight beam on the level
                            // was found and no wall overlaps the span. A found overlapping beam
                            // gets the family symbol changed instead.
                            Element pNewMaterialBeam = FormALineBeam(familySymbol, uplevel, p1, p2, 0.0f);
                            // 添加图元 
                            TLineBeam pLineBeam = new TLineBeam();
                            // The new beam is recorded only when the model element was created.
                            if (pLineBeam != null && pNewMaterialBeam != null)
                            {
                                pLineBeam.m_End1 = p1;
                                pLineBeam.m_End2 = p2;
                                pLineBeam.m_ele = pNewMaterialBeam;
                                pLineBeam.m_pTopLevel = uplevel;

                                // Appending to m_pBeamHead makes this beam visible to
                                // DelOverLapBeam for the remaining spans, so a later identical
                                // span is not built twice.
                                m_pBeamHead.AddLast(pLineBeam);
                            }
                        }
                    }
                    curNode = curNode.Next;
                    // The far end's graph becomes the start graph of the next span.
                    pFirstGraph = pSecondGraph;
                }
            }
        }
        // 形成重要的大弧形梁(设定立柱中心坐标,半径)(偏移量是坐标量，高度量是Z坐标)
        // 参数：fOffset---偏移量
        //             fLeftDownHeigh指的是左侧(下侧)高度
        //             fRighUpHeigh指的是右侧(上侧)高度
        public void FormCMajorBeam(float fCenterX, float fCenterY, float fRadius,
                                                FamilySymbol familySymbol,
                                                Level uplevel,
                                                float fOffset,
                                                float fLeftDownHeigh,
                                                float fRighUpHeigh)
        {
            // Arc counterpart of FormMajorBeam. Each span becomes an arc around (fCenterX,
            // fCenterY), and a single crossing produces nothing.
            if (m_pCrossHead != null && m_pCrossHead.First != null)   // 好至少得有两个交点
            {
                float fAngle1, fAngle2, fRadius1, fBase = 0;
                DeviceToUser(ref fBase, uplevel.Elevation);
                // The arc is placed at one height, the mean of the two given heights. For example,
                // base 3 with heights 0 and 1 gives 3.5.
                float fHeigh = fBase + 0.5f * (fLeftDownHeigh + fRighUpHeigh);
                TLinkedListNode<TCrossPoint> curNode = m_pCrossHead.First;
                float x1, y1, x2, y2;
                x1 = curNode.Value.x;
                y1 = curNode.Value.y;
                TLinkedListNode<TGraph> col, beam, wall;
                TGraph pFirstGraph = curNode.Value.graph;

                // The start graph is resolved as in the straight version: taken directly if it is
                // neither a TLineSeg nor a TArcSeg, otherwise looked up among columns, beams and
                // walls.
                if (curNode.Value.graph != null
                    && curNode.Value.graph.GetType() != typeof(TLineSeg)
                    && curNode.Value.graph.GetType() != typeof(TArcSeg))// 如果是柱墙
                {
                    ; // 什么都不做
                }
                else
                {
                    // 查看第一个结点的第一个交点是否是柱墙
                    if ((col = OnColumn(x1, y1, uplevel)) != null)
                    {
                        pFirstGraph = col.Value;
                    }
                    else
                        if ((beam = OnBeam(x1, y1, uplevel)) != null)
                    {
                        pFirstGraph = beam.Value;
                    }
                    else
                            if ((wall = OnWall(x1, y1, uplevel)) != null)
                    {
                        pFirstGraph = wall.Value;
                    }
                }

                // pFirstGraph and pSecondGraph are compared for every span; a span inside one
                // element is skipped.
                while (curNode != m_pCrossHead.Last)
                {
                    TGraph pSecondGraph = curNode.Next.Value.graph;
                    if (curNode.Next.Value.graph != null
                        && curNode.Next.Value.graph.GetType() != typeof(TLineSeg)
                        && curNode.Next.Value.graph.GetType() != typeof(TArcSeg))
                    {
                        ; // 什么都不做
                    }
                    else
                    {
                        // The far-end coordinates are needed only for the position lookups in this
                        // branch.
                        x2 = curNode.Next.Value.x;
                        y2 = curNode.Next.Value.y;
                        // 查看一个节点的第二个交点是否是柱墙
                        if ((col = OnColumn(x2, y2, uplevel)) != null)
                        {
                            pSecondGraph = col.Value;
                        }
                        else
                            if ((beam = OnBeam(x2, y2, uplevel)) != null)
                        {
                            pSecondGraph = beam.Value;
                        }
                        else
                                if ((wall = OnWall(x2, y2, uplevel)) != null)
                        {
                            pSecondGraph = wall.Value;
                        }
                    }
                    // The same rule as the straight version: both ends on one element give no
                    // beam.
                    if (pFirstGraph != null && pFirstGraph == pSecondGraph)     // 在同一对象上就不添加梁了
                    {
                        pFirstGraph = pSecondGraph;
                    }
                    else
                    {
                        // The span's angles are measured from the arc centre to each crossing, not
                        // from the stored angle field.
                        fAngle1 = TGsGlobal.GetAngle(fCenterX, fCenterY,
                                    curNode.Value.x, curNode.Value.y);
                        fAngle2 = TGsGlobal.GetAngle(fCenterX, fCenterY,
                                    curNode.Next.Value.x, curNode.Next.Value.y);

                        // The offset changes the radius. For example, radius 10 and offset 0.5
                        // place the beam on radius 10.5.
                        fRadius1 = fRadius + fOffset;
                        // Both angles go to DelOverLapBeam by reference. The wall check and
                        // FormAnArcBeam receive whatever values it leaves there.
                        if (false == DelOverLapBeam(familySymbol, uplevel, fCenterX, fCenterY, fHeigh,
                                            fRadius1, ref fAngle1, ref fAngle2)
                            && false == OverLapWall(uplevel, fCenterX, fCenterY, fHeigh, fRadius1, fAngle1, fAngle2))
                        {
                            Element pNewMaterialBeam = FormAnArcBeam(familySymbol, uplevel, fCenterX,
                                                                    fCenterY, fHeigh, fRadius1, fAngle1, fAngle2);
                            // 添加图元 
                            TArcBeam pArcBeam = new TArcBeam();
                            // The stored arc repeats exactly the centre, height, radius and angles
                            // used to create the model element.
                            if (pArcBeam != null && pNewMaterialBeam != null)
                            {
                                pArcBeam.m_fCenterX = fCenterX;
                                pArcBeam.m_fCenterY = fCenterY;
                                pArcBeam.m_fCenterZ = fHeigh;
                                pArcBeam.m_fRadius = fRadius1;
                                pArcBeam.m_fAngle1 = fAngle1;
                                pArcBeam.m_fAngle2 = fAngle2;
                                pArcBeam.m_ele = pNewMaterialBeam;
                                pArcBeam.m_pTopLevel = uplevel;
                                // Appending makes this arc beam visible to the overlap checks of
                                // the remaining spans.
                                m_pBeamHead.AddLast(pArcBeam);
                            }
                        }
                    }
                    // The far end's graph becomes the start graph of the next span.
                    pFirstGraph = pSecondGraph;
                    curNode = curNode.Next;

                }
            }
        }


        // 是否会与已经生成的梁重叠
        public bool OverLapBeam(Level uplevel,
                                            TCoord3D End1,
                                            TCoord3D End2)
        {
            // Returns true on the first straight beam of the same level that overlaps End1-End2,
            // and false otherwise or when there are no beams.
            bool bOver = false;
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLineBeam pBeam;
                TLinkedListNode<TGraph> curNode = m_pBeamHead.First;
                float fxPDis, fyPDis;
                fxPDis = fyPDis = 0;
                do
                {

                    // Arc beams are skipped; only straight beams on uplevel are compared.
                    if (!curNode.Value.IsArc() && curNode.Value.IsLayerGraph(uplevel))  // 找梁，并且在同一层
                    {
                        pBeam = (TLineBeam)curNode.Value;
                        // GetBH fills fxPDis, which serves as the tolerance for the box test and
                        // for JudgeOverLap below.
                        pBeam.GetBH(ref fxPDis, ref fyPDis);
                        // 分析其所在的范围
                        if (!((End1.x < pBeam.m_End1.x - fxPDis)
                            && (End2.x < pBeam.m_End1.x - fxPDis)
                            && (End1.x < pBeam.m_End2.x - fxPDis)
                            && (End2.x < pBeam.m_End2.x - fxPDis))
                            && !((End1.x > pBeam.m_End1.x + fxPDis)
                            && (End2.x > pBeam.m_End1.x + fxPDis)
                            && (End1.x > pBeam.m_End2.x + fxPDis)
                            && (End2.x > pBeam.m_End2.x + fxPDis))
                            && !((End1.y < pBeam.m_End1.y - fxPDis)
                            && (End2.y < pBeam.m_End1.y - fxPDis)
                            && (End1.y < pBeam.m_End2.y - fxPDis)
                            && (End2.y < pBeam.m_End2.y - fxPDis))
                            && !((End1.y > pBeam.m_End1.y + fxPDis)
                            && (End2.y > pBeam.m_End1.y + fxPDis)
                            && (End1.y > pBeam.m_End2.y + fxPDis)
                            && (End2.y > pBeam.m_End2.y + fxPDis)))
                        {
                            // 调用重叠问题
                            if (pBeam.GetBeamLength() > 0.1f &&
                                TGsGlobal.JudgeOverLap(pBeam.m_End1.x, pBeam.m_End1.y, pBeam.m_End2.x, pBeam.m_End2.y,
                                            End1.x, End1.y, End2.x, End2.y, fxPDis))
                            {
                                // 这是重叠
                                bOver = true;
                                // The first overlap ends the search; the remaining beams are not
                                // examined.
                                return bOver;
                            }
                        }
                    }

                    curNode = curNode.Next;
                } while (curNode != null);
            }
            return bOver;
        }

        // 是否会与已经生成的梁重叠
        public bool OverLapBeam(Level uplevel,
                            float fCenterX, float fCenterY, float fCenterZ,
                            float fRadius, float fAngle1, float fAngle2)
        {
            // Arc counterpart: only arc beams on the same level are compared, with no box
            // pre-test.
            bool bOver = false;
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TArcBeam pBeam;
                TLinkedListNode<TGraph> curNode = m_pBeamHead.First;
                float fxPDis, fyPDis;
                fxPDis = fyPDis = 0;
                do
                {

                    // Straight beams are ignored here, because an arc can only be compared with
                    // other arcs by JudgeOverLap.
                    if (curNode.Value.IsArc() && curNode.Value.IsLayerGraph(uplevel))  // 找梁，并且在同一层
                    {
                        pBeam = (TArcBeam)curNode.Value;
                        pBeam.GetBH(ref fxPDis, ref fyPDis);

                        // 调用重叠问题
                        if (pBeam.GetBeamLength() > 0.1f &&
                            TGsGlobal.JudgeOverLap(fCenterX, fCenterY, fRadius, fAngle1, fAngle2,
                                        pBeam.m_fCenterX, pBeam.m_fCenterY, pBeam.m_fRadius,
                                        pBeam.m_fAngle1, pBeam.m_fAngle2, fxPDis))
                        {   // 这是重叠
                            // Beams no longer than 0.1 are never treated as overlapping.
                            return true;
                        }
                    }

                    curNode = curNode.Next;
                } while (curNode != null);
            }
            return bOver;
        }



        // 是否会与已经生成的梁重叠
        public bool DelOverLapBeam(FamilySymbol familySymbol,
                                                Level uplevel,
                                                ref TCoord3D End1,
                                                ref TCoord3D End2)
        {
            // This works like the straight OverLapBeam, but on the first overlap it changes the
            // existing beam's family symbol to familySymbol. FormMajorBeam then skips creating a
            // duplicate.
            bool bOver = false;
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLineBeam pBeam;
                TLinkedListNode<TGraph> curNode = m_pBeamHead.First;
                float xpdis, ypdis;
                xpdis = ypdis = 0;
                do
                {

                    // Only straight beams on uplevel are compared, as in OverLapBeam.
                    if (!curNode.Value.IsArc() && curNode.Value.IsLayerGraph(uplevel))  // 找梁，并且在同一层
                    {
                        pBeam = (TLineBeam)curNode.Value;
                        // GetBH fills xpdis, which serves as the tolerance for the box test and
                        // for JudgeOverLap.
                        pBeam.GetBH(ref xpdis, ref ypdis);
                        // 分析其所在的范围
                        if (!((End1.x < pBeam.m_End1.x - xpdis)
                            && (End2.x < pBeam.m_End1.x - xpdis)
                            && (End1.x < pBeam.m_End2.x - xpdis)
                            && (End2.x < pBeam.m_End2.x - xpdis))
                            && !((End1.x > pBeam.m_End1.x + xpdis)
                            && (End2.x > pBeam.m_End1.x + xpdis)
                            && (End1.x > pBeam.m_End2.x + xpdis)
                            && (End2.x > pBeam.m_End2.x + xpdis))
                            && !((End1.y < pBeam.m_End1.y - xpdis)
                            && (End2.y < pBeam.m_End1.y - xpdis)
                            && (End1.y < pBeam.m_End2.y - xpdis)
                            && (End2.y < pBeam.m_End2.y - xpdis))
                            && !((End1.y > pBeam.m_End1.y + xpdis)
                            && (End2.y > pBeam.m_End1.y + xpdis)
                            && (End1.y > pBeam.m_End2.y + xpdis)
                            && (End2.y > pBeam.m_End2.y + xpdis)))
                        { // 调用重叠问题
                            // Old beams no longer than 0.1 are never treated as overlapping.
                            if (pBeam.GetBeamLength() > 0.1f &&
                                TGsGlobal.JudgeOverLap(pBeam.m_End1.x, pBeam.m_End1.y, pBeam.m_End2.x, pBeam.m_End2.y,

                                            End1.x, End1.y, End2.x, End2.y, xpdis))
                            {   // 这是重叠
                                // The stored model element is cast to FamilyInstance so its symbol
                                // can be replaced.
                                FamilyInstance inst = (FamilyInstance)curNode.Value.m_ele;
                                if (inst != null)
                                {
                                    inst.Symbol = familySymbol;
                                }
                                bOver = true;// 只要存在相同，即我们只有一种梁
                                // Only the first overlapping beam is updated; any others are left
                                // as they are.
                                break;
                            }
                        }
                    }

                    curNode = curNode.Next;

                } while (curNode != null);
            }
            return bOver;
        }
    }
}
