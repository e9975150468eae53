/*
 * Builds walls along axis segments, links wall and beam ends to columns or to shared junction
 * nodes (TN), and traces closed loops from beams to create floor slabs. CreateWall fills the
 * global group's m_pCrossHead list with crossing points for one axis, filters and splits it, then
 * hands it to FormLineWalls or FormArcWalls and clears it again. FormWallAndBeamLinkCol sets end
 * links from columns, and FormWallAndBeamLinkTN fills the ends still open through
 * OnNearWallOrBeam. AutoFormEdgeForBeam then uses those links, together with the side flags reset
 * by InitBiSide, to trace slab outlines. Created elements go into the shared lists m_pWallHead,
 * m_pColHead and m_pSlabHead of TGsGlobal.States.GraphGroup.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrivoNia
{
    public partial class TGraphGroup: TGraph
    {
        /// <summary>
        /// Turns the crossing-point list m_pCrossHead into straight walls, one for each pair of
        /// neighbouring points whose owning elements differ, and appends each created wall to the
        /// global group's m_pWallHead. It reads m_pCrossHead of the object it is called on, which
        /// is why CreateWall fills that list on the same global group first. The Revit wall gets
        /// averaged bottom and top heights, while the stored TLineWall keeps the separate end
        /// heights in its four corner coordinates.
        /// </summary>
        public void FormLineWalls(Autodesk.Revit.DB.WallType wallType, Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel, float fOffset, float fBottomLeftDownHeigh,
            float fBottomRighUpHeigh, float fTopLeftDownHeigh, float fTopRighUpHeigh)
        //根据相交点队列生成墙wallType,底层，顶层，中心线偏移，底部左点高度值，底部右点高度值，顶部左点高度值，顶部右点高度值
        {
            // A null or empty list makes no walls, and a list with a single point makes none
            // either, because the loop below stops at the last node.
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                // The Revit wall takes one bottom and one top height, so the two end values are
                // averaged: bottom heights 0 and 200 give 100.
                float BottomHeigh = 0.5f * (fBottomLeftDownHeigh + fBottomRighUpHeigh);
                float TopHeig = 0.5f * (fTopLeftDownHeigh + fTopRighUpHeigh);

                float x1 = 0;
                float y1 = 0;
                float x2 = 0;
                float y2 = 0;

                TCoord3D Upcoord1;
                TCoord3D UpCoord2;
                TCoord3D DowncCoord1;
                TCoord3D DownCoord2;
                float angle;
                float dx;
                float dy;
                TLineWall pWall;

                TLinkedListNode<TCrossPoint> Node = m_pCrossHead.First;
                Autodesk.Revit.DB.Element pLine;

                float Ubase = 0;
                float Dbase = 0;
                // Level elevations are converted by DeviceToUser into the units of the point
                // coordinates, then used as the z base of the up and down corners.
                DeviceToUser(ref Ubase, uplevel.Elevation);
                DeviceToUser(ref Dbase, downlevel.Elevation);


                x1 = Node.Value.x;
                y1 = Node.Value.y;
                TLinkedListNode<TGraph> pN;
                TGraph pG1 = Node.Value.graph;//前一个端点的所属图层块
                // The condition holds when the point has no graph or its graph is an axis segment
                // (TLineSeg or TArcSeg). Only then is a real owner looked up at the point on
                // uplevel: a column first, then a beam, then a wall, and the first hit wins. If
                // none is found, pG1 stays the point's own graph, which may be null.
                if (!((Node.Value.graph != null) && !(Node.Value.graph.GetType() == typeof(TLineSeg) || Node.Value.graph.GetType() == typeof(TArcSeg))))
                {
                    pN = OnColumn(x1, y1, uplevel);
                    if (pN != null)
                    {
                        pG1 = pN.Value;
                    }
                    else
                    {
                        pN = OnBeam(x1, y1, uplevel);
                        if (pN != null)
                        {
                            pG1 = pN.Value;
                        }
                        else
                        {
                            pN = OnWall(x1, y1, uplevel);
                            if (pN != null)
                            {
                                pG1 = pN.Value;
                            }
                        }
                    }
                }

                // Each pass handles the segment from Node to Node.Next. Only the next point is
                // resolved inside the loop, and its owner is passed on through pG1 = pG2, so every
                // point is resolved once.
                while (Node != m_pCrossHead.Last)
                {
                    x1 = Node.Value.x;
                    y1 = Node.Value.y;
                    x2 = Node.Next.Value.x;
                    y2 = Node.Next.Value.y;

                    TGraph pG2 = Node.Next.Value.graph;//后一个端点的所属图层块
                    // This is the same test as for the first point, written without the double
                    // negation: no graph, or an axis segment, triggers the column, beam, wall
                    // lookup.
                    if ((Node.Next.Value.graph == null) || (Node.Next.Value.graph.GetType() == typeof(TLineSeg) || Node.Next.Value.graph.GetType() == typeof(TArcSeg)))
                    {
                        pN = OnColumn(x2, y2, uplevel);
                        if (pN != null)
                        {
                            pG2 = pN.Value;
                        }
                        else
                        {
                            pN = OnBeam(x2, y2, uplevel);
                            if (pN != null)
                            {
                                pG2 = pN.Value;
                            }
                            else
                            {
                                pN = OnWall(x2, y2, uplevel);
                                if (pN != null )
                                {
                                    pG2 = pN.Value;
                                }
                            }
                        }
                    }

                    // Two neighbouring points owned by the same non-null graph lie on one element,
                    // so no wall is made between them. This includes two points on the same axis
                    // segment when neither found a column, beam or wall. A null owner on either
                    // side never counts as a match.
                    if (!(pG1 != null && pG1 == pG2))
                    {
                        // Each end is passed to GetNewHeadCoord with its own graph and the other
                        // end as reference, and the call may move x1, y1 or x2, y2 through ref.
                        // The angle below is still taken from the unmoved crossing points.
                        GetNewHeadCoord(Node.Value.graph, ref x1, ref y1, x2, y2);
                        GetNewHeadCoord(Node.Next.Value.graph, ref x2, ref y2, x1, y1);

                        angle = TGsGlobal.GetAngle(Node.Value.x, Node.Value.y, Node.Next.Value.x, Node.Next.Value.y);
                        // The offset is split along the segment direction into dx and dy, with the
                        // degree angle converted to radians. The ends are then shifted by a
                        // perpendicular vector built from those two values. Offsets within 0.001
                        // of zero count as none.
                        if (Math.Abs(fOffset) > 0.001f)
                        {
                            dx = fOffset * (float)Math.Cos(angle * 3.1415925f / 180f);
                            dy = fOffset * (float)Math.Sin(angle * 3.1415925f / 180f);
                        }
                        else
                        {
                            dx = dy = 0;
                        }

                        // Segments running leftwards, with an angle above 92 and up to 272
                        // degrees, are stored reversed, so the wall always runs from Upcoord1 to
                        // UpCoord2 in a rightward or upward sense. The shift goes to the left of
                        // that stored direction. For example, from (10,0) to (0,0) the angle is
                        // 180, and an offset of 1 gives dx -1 and dy 0, so Upcoord1 becomes (0,1)
                        // and UpCoord2 becomes (10,1).
                        if ((angle > 92) && (angle <= 272))
                        {
                            Upcoord1.x = x2 + dy;
                            Upcoord1.y = y2 - dx;
                            // Heights follow the crossing-point order, not the stored order. In
                            // both branches the Next point gets the right/up heights and the
                            // current point gets the left/down heights.
                            Upcoord1.z = Ubase + fTopRighUpHeigh;
                            UpCoord2.x = x1 + dy;
                            UpCoord2.y = y1 - dx;
                            UpCoord2.z = Ubase + fTopLeftDownHeigh;
                            // The down corners share the plan position of the up corners and
                            // differ only in z, which is built from the lower level's base.
                            DowncCoord1 = Upcoord1;
                            DownCoord2 = UpCoord2;
                            DowncCoord1.z = Dbase + fBottomRighUpHeigh;
                            DownCoord2.z = Dbase + fBottomLeftDownHeigh;
                        }
                        else
                        {
                            Upcoord1.x = x1 - dy;
                            Upcoord1.y = y1 + dx;
                            Upcoord1.z = Ubase + fTopLeftDownHeigh;
                            UpCoord2.x = x2 - dy;
                            UpCoord2.y = y2 + dx;
                            UpCoord2.z = Ubase + fTopRighUpHeigh;
                            DowncCoord1 = Upcoord1;
                            DownCoord2 = UpCoord2;
                            DowncCoord1.z = Dbase + fBottomLeftDownHeigh;
                            DownCoord2.z = Dbase + fBottomRighUpHeigh;
                        }

                        // A wall is made only if neither overlap helper reports true.
                        // DelOverLapWall may also adjust the up corners through ref before that
                        // decision. OverLapBeam is not called when DelOverLapWall already returned
                        // true.
                        if (!(DelOverLapWall(wallType, uplevel, ref Upcoord1, ref UpCoord2) || OverLapBeam(uplevel, Upcoord1, UpCoord2)))
                        {
                            // FormALineWall makes the Revit element from the up plan coordinates
                            // and the averaged heights. A TLineWall is recorded only when an
                            // element comes back, so each wall added here is backed by a Revit
                            // element.
                            pLine = FormALineWall(wallType, downlevel, uplevel, Upcoord1.x, Upcoord1.y, UpCoord2.x, UpCoord2.y, BottomHeigh, TopHeig);
                            pWall = new TLineWall();

                            if (pWall != null && pLine != null)
                            {
                                pWall.m_cUpCoord1 = Upcoord1;
                                pWall.m_cUpCoord2 = UpCoord2;
                                pWall.m_cDownCoord1 = DowncCoord1;
                                pWall.m_cDownCoord2 = DownCoord2;
                                pWall.m_ele = pLine;
                                pWall.m_pBottomLevel = downlevel;
                                pWall.m_pTopLevel = uplevel;

                                // The wall goes to the global group's list, which is not
                                // necessarily this instance's list.
                                TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pWall);
                            }
                        }
                    }

                    Node = Node.Next;
                    pG1 = pG2;
                }
            }
        }
        /// <summary>
        /// Follows the same walk over m_pCrossHead as FormLineWalls, but each kept segment becomes
        /// an arc wall on the circle around (fCenterX, fCenterY). The end angles are measured from
        /// the centre to the two crossing points, and the radius is fRadius plus fOffset, so a
        /// positive offset moves the wall outward. No GetNewHeadCoord trimming is done for arcs.
        /// </summary>
        public void FormArcWalls(float fCenterX, float fCenterY, float fRadius, Autodesk.Revit.DB.WallType wallType, Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel, float fOffset,
            float fBottomLeftDownHeigh, float fBottomRighUpHeigh, float fTopLeftDownHeigh, float fTopRighUpHeigh)
        //根据相交点队列生成弧形墙（圆心，半径，墙wallType,底层，顶层，中心线偏移，底部左点高度值，底部右点高度值，顶部左点高度值，顶部右点高度值)
        {
            if (m_pCrossHead != null && m_pCrossHead.First != null)
            {
                float BottomHeigh = 0.5f * (fBottomLeftDownHeigh + fBottomRighUpHeigh);
                float TopHeig = 0.5f * (fTopLeftDownHeigh + fTopRighUpHeigh);

                float angle1 = 0;
                float angle2 = 0;
                float r = 0;

                TCoord3D Upcoord1;
                TCoord3D UpCoord2;
                TCoord3D DowncCoord1;
                TCoord3D DownCoord2;
                TArcWall pWall;
                Autodesk.Revit.DB.Element pLine;
                float Ubase = 0;
                float Dbase = 0;
                DeviceToUser(ref Ubase, uplevel.Elevation);
                DeviceToUser(ref Dbase, downlevel.Elevation);

                // height is the averaged top height above the upper level. It serves only as the z
                // value for the two arc overlap checks.
                float height = Ubase + TopHeig;


                TLinkedListNode<TCrossPoint> Node = m_pCrossHead.First;
                float x = Node.Value.x;
                float y = Node.Value.y;

                float x2;
                float y2;

                TLinkedListNode<TGraph> pN;
                TGraph pG1 = Node.Value.graph;//前一个端点的所属图层块
                // This is the same owner lookup as in FormLineWalls: a column, then a beam, then a
                // wall, when the point has no graph or lies on an axis segment.
                if (!((Node.Value.graph != null) && !(Node.Value.graph.GetType() == typeof(TLineSeg) || Node.Value.graph.GetType() == typeof(TArcSeg))))
                {
                    pN = OnColumn(x, y, uplevel);
                    if (pN != null)
                    {
                        pG1 = pN.Value;
                    }
                    else
                    {
                        pN = OnBeam(x, y, uplevel);
                        if (pN != null)
                        {
                            pG1 = pN.Value;
                        }
                        else
                        {
                            pN = OnWall(x, y, uplevel);
                            if (pN != null)
                            {
                                pG1 = pN.Value;
                            }
                        }
                    }
                }

                // Each pass covers the arc between Node and Node.Next, and the resolved owner of
                // Next is carried forward through pG1 = pG2.
                while (Node != m_pCrossHead.Last)
                {
                    TGraph pG2 = Node.Next.Value.graph;//后一个端点的所属图层块
                    if (!((Node.Next.Value.graph != null) && !(Node.Next.Value.graph.GetType() == typeof(TLineSeg) || Node.Next.Value.graph.GetType() == typeof(TArcSeg))))
                    {
                        x2 = Node.Next.Value.x;
                        y2 = Node.Next.Value.y;
                        pN = OnColumn(x2, y2, uplevel);
                        if (pN != null)
                        {
                            pG2 = pN.Value;
                        }
                        else
                        {
                            pN = OnBeam(x2, y2, uplevel);
                            if (pN != null)
                            {
                                pG2 = pN.Value;
                            }
                            else
                            {
                                pN = OnWall(x2, y2, uplevel);
                                if (pN != null)
                                {
                                    pG2 = pN.Value;
                                }
                            }
                        }
                    }

                    // Neighbouring points with the same non-null owner lie on one element and get
                    // no wall.
                    if (!(pG1 != null && pG1 == pG2))
                    {

                        angle1 = TGsGlobal.GetAngle(fCenterX, fCenterY, Node.Value.x, Node.Value.y);
                        angle2 = TGsGlobal.GetAngle(fCenterX, fCenterY, Node.Next.Value.x, Node.Next.Value.y);
                        // For example, fRadius 100 with fOffset -5 gives r = 95, an arc 5 inside
                        // the axis.
                        r = fRadius + fOffset;

                        // DelOverLapWall may change angle1 and angle2 through ref. The corner
                        // coordinates below are computed after the check, so they use any adjusted
                        // angles.
                        if (!(DelOverLapWall(wallType, uplevel, fCenterX, fCenterY, height, r, ref angle1, ref angle2) || OverLapBeam(uplevel, fCenterX, fCenterY, height, r, angle1, angle2)))
                        {
                            // The corners are the points on the circle of radius r at angle1 and
                            // angle2. The first end gets the left/down heights and the second end
                            // gets the right/up heights.
                            Upcoord1.x = fCenterX + r * (float)Math.Cos(angle1 * 3.1415925f / 180f);
                            Upcoord1.y = fCenterY + r * (float)Math.Sin(angle1 * 3.1415925f / 180f);
                            Upcoord1.z = Ubase + fTopLeftDownHeigh;
                            UpCoord2.x = fCenterX + r * (float)Math.Cos(angle2 * 3.1415925f / 180f);
                            UpCoord2.y = fCenterY + r * (float)Math.Sin(angle2 * 3.1415925f / 180f);
                            UpCoord2.z = Ubase + fTopRighUpHeigh;
                            DowncCoord1 = Upcoord1;
                            DownCoord2 = UpCoord2;
                            DowncCoord1.z = Dbase + fBottomLeftDownHeigh;
                            DownCoord2.z = Dbase + fBottomRighUpHeigh;

                            // The Revit arc wall is built through the global group with the
                            // averaged heights. The stored TArcWall also keeps the centre, the
                            // radius and both angles.
                            pLine = TGsGlobal.States.GraphGroup.FormAnArcWall(wallType, downlevel, uplevel, fCenterX, fCenterY, r, angle1, angle2, BottomHeigh, TopHeig);
                            pWall = new TArcWall();

                            if (pWall != null && pLine != null)
                            {
                                pWall.m_cUpCoord1 = Upcoord1;
                                pWall.m_cUpCoord2 = UpCoord2;
                                pWall.m_cDownCoord1 = DowncCoord1;
                                pWall.m_cDownCoord2 = DownCoord2;
                                pWall.m_fCenterX = fCenterX;
                                pWall.m_fCenterY = fCenterY;
                                pWall.m_fRadius = r;
                                pWall.m_fAngle1 = angle1;
                                pWall.m_fAngle2 = angle2;
                                pWall.m_ele = pLine;
                                pWall.m_pBottomLevel = downlevel;
                                pWall.m_pTopLevel = uplevel;

                                TGsGlobal.States.GraphGroup.m_pWallHead.AddLast(pWall);
                            }
                        }
                    }

                    Node = Node.Next;
                    pG1 = pG2;
                }
            }
        }
        /// <summary>
        /// Builds walls along every axis segment on uplevel that InRect accepts for the rectangle
        /// with corners (xx1, yy1) and (xx2, yy2). For each segment a fresh crossing list is made
        /// on the global group, filled, filtered and split, then turned into walls. The list is
        /// then dropped so no later call reuses stale points. Graphs other than TLineSeg and
        /// TArcSeg are passed over.
        /// </summary>
        public void CreateWall(float xx1, float yy1, float xx2, float yy2, bool bRectCross, Autodesk.Revit.DB.WallType wallType, Autodesk.Revit.DB.Level downlevel, Autodesk.Revit.DB.Level uplevel, float fOffset, float fBottomLeftDownHeigh, float fBottomRighUpHeigh, float fTopLeftDownHeigh, float fTopRighUpHeigh)
        //根据辅轴线生成墙wallType,底层，顶层，相交矩形左下角点坐标,相交矩形右上坐标，中心线偏移，底部左点高度值，底部右点高度值，顶部左点高度值，顶部右点高度值
        {
            if (m_pGraphHead != null && m_pGraphHead.First != null)
            {
                TLinkedListNode<TGraph> Node;
                // LeftW is the wall type's width from GetBFromEle plus 0.001, and it is handed to
                // DisassembleForMajor for both straight and arc axes.
                float LeftW = TGsGlobal.States.GraphGroup.GetBFromEle(wallType) + 0.001f;//两侧范围线变窄，允许相交
                Node = m_pGraphHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))//顶层符合
                    {
                        if (Node.Value.InRect(xx1, yy1, xx2, yy2, true))
                        {
                            if (Node.Value != null)
                            {
                                if (Node.Value.GetType() == typeof(TLineSeg))
                                {
                                    bool bMajorFlag;
                                    TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();

                                    TLineSeg pCurve = (TLineSeg)Node.Value;
                                    float x1 = pCurve.m_End1.x;
                                    float y1 = pCurve.m_End1.y;
                                    float x2 = pCurve.m_End2.x;
                                    float y2 = pCurve.m_End2.y;

                                    // Axes that come from Revit Grid elements get bMajorFlag
                                    // false, and any other axis element gets true. The flag goes
                                    // to GetCrossMajorColWall. m_ele is dereferenced here, so the
                                    // segment must carry an element.
                                    if (Node.Value.m_ele.GetType() == typeof(Autodesk.Revit.DB.Grid))
                                    {
                                        bMajorFlag = false;
                                    }
                                    else
                                    {
                                        bMajorFlag = true;
                                    }

                                    // 0.1f is the tolerance passed to the crossing search. The
                                    // four calls from here all work on the same global
                                    // m_pCrossHead, each reading what the previous one left. Their
                                    // order is therefore part of the result: collect the
                                    // crossings, keep those allowed by the bRectCross rectangle
                                    // rule, remove extra axis crossings, then split for major
                                    // elements.
                                    TGsGlobal.States.GraphGroup.GetCrossMajorColWall(x1, y1, x2, y2, uplevel, 0.1f, true, bMajorFlag);

                                    TGsGlobal.States.GraphGroup.LeftCrossPointInRect(xx1, yy1, xx2, yy2, bRectCross);

                                    TGsGlobal.States.GraphGroup.DelMoreAxisCrossPoint();
                                    TGsGlobal.States.GraphGroup.DisassembleForMajor(false, LeftW, true, true);

                                    TGsGlobal.States.GraphGroup.FormLineWalls(wallType, downlevel, uplevel, fOffset, fBottomLeftDownHeigh, fBottomRighUpHeigh, fTopLeftDownHeigh, fTopRighUpHeigh);

                                    TGsGlobal.States.GraphGroup.m_pCrossHead = null;
                                }
                                else if (Node.Value.GetType() == typeof(TArcSeg))
                                {
                                    bool bMajorFlag;
                                    TGsGlobal.States.GraphGroup.m_pCrossHead = new TLinkedList<TCrossPoint>();

                                    TArcSeg pCurve = (TArcSeg)Node.Value;
                                    float centerx = pCurve.m_fCenterX;
                                    float centery = pCurve.m_fCenterY;
                                    float r = pCurve.m_fRadius;
                                    float angle1 = pCurve.m_fAngle1;
                                    float angle2 = pCurve.m_fAngle2;

                                    if (Node.Value.m_ele.GetType() == typeof(Autodesk.Revit.DB.Grid))
                                    {
                                        bMajorFlag = false;
                                    }
                                    else
                                    {
                                        bMajorFlag = true;
                                    }

                                    // The arc version of the crossing search takes the centre, the
                                    // radius and both end angles of the axis arc, with the same
                                    // tolerance and flags as the straight case.
                                    TGsGlobal.States.GraphGroup.GetCrossMajorColWall(centerx, centery, r, angle1, angle2, uplevel, 0.1f, true, bMajorFlag);

                                    TGsGlobal.States.GraphGroup.LeftCrossPointInRect(xx1, yy1, xx2, yy2, bRectCross);

                                    TGsGlobal.States.GraphGroup.DelMoreAxisCrossPoint();
                                    TGsGlobal.States.GraphGroup.DisassembleForMajor(false, LeftW, true, true);

                                    // Arcs with a radius of 150 or more are built as straight
                                    // walls between the crossing points, that is, as chords.
                                    // Smaller radii get true arc walls that use the arc's own
                                    // centre and radius. An axis with radius 149 is therefore
                                    // built curved, and one with radius 150 straight.
                                    if (r >= 150f)
                                    {
                                        TGsGlobal.States.GraphGroup.FormLineWalls(wallType, downlevel, uplevel, fOffset, fBottomLeftDownHeigh, fBottomRighUpHeigh, fTopLeftDownHeigh, fTopRighUpHeigh);
                                    }
                                    else
                                    {
                                        TGsGlobal.States.GraphGroup.FormArcWalls(centerx, centery, r, wallType, downlevel, uplevel, fOffset, fBottomLeftDownHeigh, fBottomRighUpHeigh, fTopLeftDownHeigh, fTopRighUpHeigh);
                                    }
                                    // Clearing the list keeps the next segment's wall building
                                    // from seeing this segment's points.
                                    TGsGlobal.States.GraphGroup.m_pCrossHead = null;
                                }
                            }
                        }
                    }
                    Node = Node.Next;
                } while (Node != null);
            }
        }
        /// <summary>
        /// For walls and beams on uplevel, sets each end link, m_pCB1 and m_pCB2, to the column
        /// that OnColumn finds at that end. An end with no column keeps whatever link it had, and
        /// an existing link is replaced when a column is found. When pCornerpoint is given, only
        /// elements that InRect accepts for its first two points are touched, so the list must then
        /// hold at least two points.
        /// </summary>
        public void FormWallAndBeamLinkCol(Autodesk.Revit.DB.Level uplevel, TLinkedList<TCoord3D> pCornerpoint = null)//将没有头TN的墙，梁根据底图辅助柱子生成头TN
        {
            TLinkedListNode<TGraph> pNode;
            float x1 = 0;
            float y1 = 0;
            float x2 = 0;
            float y2 = 0;
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> Node = m_pWallHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))//顶层符合
                    {
                        if (pCornerpoint == null || Node.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))//在范围内
                        {
                            // GetTwoEnd supplies the end coordinates: the first end maps to m_pCB1
                            // and the second to m_pCB2.
                            Node.Value.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                            pNode = OnColumn(x1, y1, uplevel);
                            if (pNode != null)
                            {
                                Node.Value.m_pCB1 = pNode.Value;
                            }
                            pNode = OnColumn(x2, y2, uplevel);
                            if (pNode != null)
                            {
                                Node.Value.m_pCB2 = pNode.Value;
                            }
                        }
                    }
                    Node = Node.Next;
                } while (Node != null);
            }
            // Beams get the same column linking as the walls in the block above.
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> Node = m_pBeamHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))//顶层符合
                    {
                        if (pCornerpoint == null || Node.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))//在范围内
                        {
                            Node.Value.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                            pNode = OnColumn(x1, y1, uplevel);
                            if (pNode != null)
                            {
                                Node.Value.m_pCB1 = pNode.Value;
                            }
                            pNode = OnColumn(x2, y2, uplevel);
                            if (pNode != null)
                            {
                                Node.Value.m_pCB2 = pNode.Value;
                            }
                        }
                    }
                    Node = Node.Next;
                } while (Node != null);
            }
        }
        /// <summary>
        /// Fills the end links still null after column linking by using OnNearWallOrBeam to find a
        /// nearby end of another wall or beam. Links that are already set are never changed here,
        /// so running FormWallAndBeamLinkCol first lets columns take precedence. The returned node
        /// is the same one held by the other element's matched end, so both elements end up sharing
        /// one junction.
        /// </summary>
        public void FormWallAndBeamLinkTN(Autodesk.Revit.DB.Level uplevel, TLinkedList<TCoord3D> pCornerpoint = null)//将没有头TN的墙，梁根据底图辅助生成头TN
        {
            float x2 = 0;
            float y2 = 0;
            float x1 = 0;
            float y1 = 0;
            TGraph pN;
            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                TLinkedListNode<TGraph> Node = m_pWallHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))//顶层符合
                    {
                        // Elements with both ends already linked are skipped.
                        if (Node.Value.m_pCB1 == null || Node.Value.m_pCB2 == null)
                        {
                            if (pCornerpoint == null || Node.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))//在范围内
                            {
                                Node.Value.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                                // The tolerances come from the element itself: fErrB is its width
                                // plus 0.001, and fErrL is half its length minus 0.01. A wall 6
                                // long and 0.2 wide gives fErrB 0.201 and fErrL 2.99. The cast to
                                // TWall requires every entry of m_pWallHead to be a TWall.
                                float fErrB = Node.Value.GetB() + 0.001f;
                                float fErrL = 0.5f * ((TWall)Node.Value).GetWallLength() - 0.01f;
                                if (Node.Value.m_pCB1 == null)
                                {
                                    pN = OnNearWallOrBeam(Node.Value, x1, y1, uplevel, fErrB, fErrL);
                                    if (pN != null)
                                    {
                                        Node.Value.m_pCB1 = pN;
                                    }
                                }
                                if (Node.Value.m_pCB2 == null)
                                {
                                    pN = OnNearWallOrBeam(Node.Value, x2, y2, uplevel, fErrB, fErrL);
                                    if (pN != null)
                                    {
                                        Node.Value.m_pCB2 = pN;
                                    }
                                }
                            }
                        }
                    }
                    Node = Node.Next;
                } while (Node != null);
            }
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                float fErrB;
                float fErrL;
                TLinkedListNode<TGraph> Node;
                // Beams follow the same rules in a for loop, with lengths taken from
                // TBeam.GetBeamLength, so every entry of m_pBeamHead must be a TBeam.
                for (Node = m_pBeamHead.First; Node != null; Node = Node.Next)
                {
                    if (Node.Value.IsLayerGraph(uplevel))//顶层符合
                    {
                        if (Node.Value.m_pCB1 == null || Node.Value.m_pCB2 == null)
                        {
                            if (pCornerpoint == null || Node.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true))//在范围内
                            {
                                Node.Value.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                                fErrB = Node.Value.GetB() + 0.001f;
                                fErrL = 0.5f * ((TBeam)Node.Value).GetBeamLength() - 0.01f;
                                if (Node.Value.m_pCB1 == null)
                                {
                                    pN = OnNearWallOrBeam(Node.Value, x1, y1, uplevel, fErrB, fErrL);
                                    if (pN != null)
                                    {
                                        Node.Value.m_pCB1 = pN;
                                    }
                                }
                                if (Node.Value.m_pCB2 == null)
                                {
                                    pN = OnNearWallOrBeam(Node.Value, x2, y2, uplevel, fErrB, fErrL);
                                    if (pN != null)
                                    {
                                        Node.Value.m_pCB2 = pN;
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Looks for an end of another wall or beam on uplevel within a gap of (x, y) and returns
        /// the node at that end. If the matched end already has a link, that link is returned.
        /// Otherwise a new TN is created at (x, y), stored as that end's link and appended to the
        /// global m_pColHead. The search covers walls before beams and the first end before the
        /// second, and the first match wins. The result is null when nothing is in range after both
        /// passes.
        /// </summary>
        public TGraph OnNearWallOrBeam(TGraph pGraph, float x, float y, Autodesk.Revit.DB.Level uplevel, float fErrB, float fErrL)
        //返回非自身附近的一个端点墙或梁的TN点，在容错范围内;Graph图元；x,y坐标（用于端点是弧时的查找）；uplevel层；fErrB包大小，fErrL最小边长
        {
            TLinkedListNode<TGraph> Node;
            float x1 = 0;
            float y1 = 0;
            float x2 = 0;
            float y2 = 0;
            TN pNewTN;

            // bFlag marks the first, stricter pass. If that pass finds nothing, a second pass runs
            // with bFlag false. In the second pass the wall tests drop both the length caps and
            // the cap by the existing node's width, while the beam tests keep their caps in both
            // passes.
            bool bFlag = true; //微调标记

            do
            {
                if (m_pWallHead != null && m_pWallHead.First != null)
                {
                    for (Node = m_pWallHead.First; Node != null; Node = Node.Next)
                    {
                        // The element being linked is excluded by reference, so its own ends never
                        // match.
                        if (Node.Value.IsLayerGraph(uplevel) && Node.Value != pGraph)
                        {
                            Node.Value.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                            // fCB starts as the other element's width plus 0.001 and is raised to
                            // at least fErrB, so the wider of the two elements sets the base gap.
                            float fCB = Node.Value.GetB() + 0.001f;
                            if (fCB < fErrB)
                            {
                                fCB = fErrB;
                            }
                            // In the strict pass the gap is capped by fErrL and by half the other
                            // wall's length minus 0.01, so a match cannot reach past the middle of
                            // either element. For example, fCB 0.3 with fErrL 2.99 and another
                            // wall of length 0.5 gives fw 0.24, so fCB becomes 0.24.
                            if (bFlag)
                            {
                                if (fCB > fErrL)
                                {
                                    fCB = fErrL;
                                }
                                float fw = 0.5f * ((TWall)Node.Value).GetWallLength() - 0.01f;
                                if (fCB > fw)
                                {
                                    fCB = fw; //碰到墙体中心线附近，加大endgap
                                }
                            }
                            float fb;
                            float fGap = fCB;
                            // When this end already has a node, the strict pass also caps the gap
                            // at that node's width.
                            if (Node.Value.m_pCB1 != null)
                            {
                                if (bFlag)
                                {
                                    fb = Node.Value.m_pCB1.GetB();
                                    if (fGap > fb)
                                    {
                                        fGap = fb;//不压盖
                                    }
                                }
                            }

                            // Squared distances are compared to avoid a square root. With fGap
                            // 0.201, a point 0.15 away gives 0.0225 < 0.0404 and matches.
                            if ((x - x1) * (x - x1) + (y - y1) * (y - y1) < fGap * fGap)
                            {
                                if (Node.Value.m_pCB1 != null)
                                {
                                    return Node.Value.m_pCB1;//有了头TN
                                }

                                //没有头TN处
                                pNewTN = new TN();
                                // The new node is placed at the query point, not at the matched
                                // end, and its width m_fB is the gap that produced the match.
                                pNewTN.m_UpCoord.x = x;
                                pNewTN.m_UpCoord.y = y;
                                pNewTN.m_fB = fGap;  //这里用fgap不坏
                                Node.Value.m_pCB1 = pNewTN;  //是否要加入此点赋给墙或梁
                                // The node is kept in the global column list alongside real
                                // columns. DelAllTN removes every entry of type TN from that list.
                                TGsGlobal.States.GraphGroup.m_pColHead.AddLast(pNewTN);

                                return pNewTN;
                            }
                            // The gap is recomputed from fCB for the second end, so the first
                            // end's node width does not carry over.
                            fGap = fCB;
                            if (Node.Value.m_pCB2 != null)
                            {
                                if (bFlag)
                                {
                                    fb = Node.Value.m_pCB2.GetB();
                                    if (fGap > fb)
                                    {
                                        fGap = fb;
                                    }
                                }
                            }
                            if ((x - x2) * (x - x2) + (y - y2) * (y - y2) < fGap * fGap)
                            {
                                if (Node.Value.m_pCB2 != null)
                                {
                                    return Node.Value.m_pCB2;//有了头TN
                                }

                                //没有头TN处
                                pNewTN = new TN();
                                pNewTN.m_UpCoord.x = x;
                                pNewTN.m_UpCoord.y = y;
                                pNewTN.m_fB = fGap;
                                Node.Value.m_pCB2 = pNewTN;
                                TGsGlobal.States.GraphGroup.m_pColHead.AddLast(pNewTN);
                                return pNewTN;
                            }
                        }
                    }
                }

                // For beams, the caps by fErrL, by half the beam length minus 0.01 and by the end
                // node's width apply in both passes.
                if (m_pBeamHead != null && m_pBeamHead.First != null)
                {
                    for (Node = m_pBeamHead.First; Node != null; Node = Node.Next)
                    {
                        if (Node.Value.IsLayerGraph(uplevel) && Node.Value != pGraph)
                        {
                            Node.Value.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);
                            float fCB = Node.Value.GetB() + 0.001f;
                            if (fCB < fErrB)
                            {
                                fCB = fErrB;
                            }
                            if (fCB > fErrL)
                            {
                                fCB = fErrL;
                            }
                            float fw = 0.5f * ((TBeam)Node.Value).GetBeamLength() - 0.01f;  //0.01为点gap
                            if (fCB > fw)
                            {
                                fCB = fw;
                            }
                            float fb;
                            float fGap = fCB;
                            if (Node.Value.m_pCB1 != null)
                            {
                                fb = Node.Value.m_pCB1.GetB();
                                if (fGap > fb)
                                {
                                    fGap = fb;
                                }
                            }
                            if ((x - x1) * (x - x1) + (y - y1) * (y - y1) < fGap * fGap)
                            {
                                if (Node.Value.m_pCB1 != null)
                                {
                                    return Node.Value.m_pCB1;//有了头TN
                                }

                                //没有头TN处
                                pNewTN = new TN();
                                pNewTN.m_UpCoord.x = x;
                                pNewTN.m_UpCoord.y = y;
                                pNewTN.m_fB = fGap;
                                Node.Value.m_pCB1 = pNewTN;//是否要加入此点赋给墙或梁
                                TGsGlobal.States.GraphGroup.m_pColHead.AddLast(pNewTN);
                                return pNewTN;
                            }

                            fGap = fCB;
                            if (Node.Value.m_pCB2 != null)
                            {
                                fb = Node.Value.m_pCB2.GetB();
                                if (fGap > fb)
                                {
                                    fGap = fb;
                                }
                            }
                            if ((x - x2) * (x - x2) + (y - y2) * (y - y2) < fGap * fGap)
                            {
                                if (Node.Value.m_pCB2 != null)
                                {
                                    return Node.Value.m_pCB2;//有了头TN
                                }

                                //没有头TN处
                                pNewTN = new TN();
                                pNewTN.m_UpCoord.x = x;
                                pNewTN.m_UpCoord.y = y;
                                pNewTN.m_fB = fGap;
                                Node.Value.m_pCB2 = pNewTN;
                                TGsGlobal.States.GraphGroup.m_pColHead.AddLast(pNewTN);
                                return pNewTN;
                            }
                        }
                    }
                }

                // After a failed strict pass the loop runs once more with bFlag false. After that
                // second pass it ends and null is returned.
                if (!bFlag)
                {
                    break;
                }
                else
                {
                    bFlag = false;
                }
            } while (true);

            return null;
        }
        /// <summary>
        /// Removes every entry of exact type TN from m_pColHead and keeps all other column graphs.
        /// The next node is saved before Remove so the walk can continue. End links on walls and
        /// beams that point to removed nodes are not changed here.
        /// </summary>
        public void DelAllTN()
        {

            TLinkedListNode<TGraph> Node;
            if (m_pColHead != null && m_pColHead.First != null)
            {
                Node = m_pColHead.First;
                do
                {
                    if (Node.Value.GetType() == typeof(TN))
                    {
                        TLinkedListNode<TGraph> temp = Node;
                        Node = Node.Next;
                        m_pColHead.Remove(temp);
                    }
                    else
                    {
                        Node = Node.Next;
                    }
                }
                while (Node != null);
            }
        }
        /// <summary>
        /// Deletes the slabs on uplevel from both the Revit document and m_pSlabHead, and leaves
        /// slabs on other levels in place. Revit requires an open transaction for Document.Delete,
        /// so callers must provide one. A slab without an element is only removed from the list.
        /// </summary>
        public void DeleteAllSlab(Autodesk.Revit.DB.Level uplevel)
        {
            TLinkedListNode<TGraph> Node;
            if (m_pSlabHead != null && m_pSlabHead.First != null)
            {
                Node = m_pSlabHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))
                    {
                        TLinkedListNode<TGraph> pTemp = Node;
                        // The next node is taken before the current one is removed, so the walk
                        // continues past the deleted entry.
                        Node = Node.Next;

                        if (pTemp.Value.m_ele != null)
                        {
                            m_activeUIDocument.Document.Delete(pTemp.Value.m_ele.Id);
                        }
                        m_pSlabHead.Remove(pTemp);
                    }
                    else
                    {
                        Node = Node.Next;
                    }
                }
                while (Node != null);
            }
        }
        /// <summary>
        /// Clears m_bLeft and m_bRight on the walls and beams of uplevel. AutoFormEdgeForBeam skips
        /// a beam side whose flag is set, so clearing the flags allows every side to be traced in a
        /// new pass.
        /// </summary>
        public void InitBiSide(Autodesk.Revit.DB.Level uplevel)//初始化墙，梁 左侧右侧为非已访问
        {
            TLinkedListNode<TGraph> Node;

            if (m_pWallHead != null && m_pWallHead.First != null)
            {
                Node = m_pWallHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))
                    {
                        Node.Value.m_bLeft = Node.Value.m_bRight = false;
                    }
                    Node = Node.Next;
                } while (Node != null);
            }
            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                Node = m_pBeamHead.First;
                do
                {
                    if (Node.Value.IsLayerGraph(uplevel))
                    {
                        Node.Value.m_bLeft = Node.Value.m_bRight = false;
                    }
                    Node = Node.Next;
                } while (Node != null);
            }

        }

        /// <summary>
        /// Traces closed loops starting from each beam on uplevel and turns the accepted loops into
        /// floor slabs. For each beam it tries up to two sides. FindNext gives the next element and
        /// the turn angle, and FormEdge follows the loop and collects corners into a TSlab. The
        /// slab is then checked by angle total, corner count and the fflag rules before FormASlab
        /// builds it. Only fflag values 2, 3, 4 and 6 change behaviour here, and only those read
        /// pCornerpoint.
        /// </summary>
        public void AutoFormEdgeForBeam(Autodesk.Revit.DB.FloorType floorType, Autodesk.Revit.DB.Level uplevel, sbyte fflag, TLinkedList<TCoord3D> pCornerpoint, bool bAutoHeighAsBeamWall, float fHeigh)
        //fflag=0 ingore curve, 1 need ingore curve,2 need rect cross,3 in or out rect cross,4 in rect cross outcurve,5 in or out rect cross curve,6 in or out rect cross for edge
        {
            // angle starts at 400, and any value of 360 or more after FindNext ends the trace for
            // that beam.
            float angle = 400f;
            float t;
            TGraph pNext;
            float a1, a2, a3, a4, x1, y1, x2, y2;

            x1 = y1 = x2 = y2 = a1 = a2 = a3 = a4 = 0;

            if (m_pBeamHead != null && m_pBeamHead.First != null)
            {
                TLinkedListNode<TGraph> Node;
                Node = m_pBeamHead.First;
                do
                {
                    // Beams whose two end links are the same object, including both null, are
                    // skipped, so the end linking methods need to run first.
                    if (Node.Value.IsLayerGraph(uplevel) && (Node.Value.m_pCB1 != Node.Value.m_pCB2))
                    {
                        // With fflag 2 or 4, beams that InRect rejects for pCornerpoint's first
                        // two points are skipped. Other modes take every beam.
                        if (!((fflag == 2 || fflag == 4) && !Node.Value.InRect(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y, pCornerpoint.First.Next.Value.x, pCornerpoint.First.Next.Value.y, true)))
                        {
                            TBeam p;
                            p = (TBeam)Node.Value;
                            // A beam for which EndInSameBranch holds is not traced.
                            if (!p.EndInSameBranch())
                            {
                                bool bIfChangeDir = false;
                                bool bIfChanged = false;
                                bool bNoNext = false;

                                // There are two passes, one for each side. The first needs m_bLeft
                                // clear, and the second, with bIfChanged true, needs m_bRight
                                // clear. bIfChanged also goes to FindNext, and its inverse goes to
                                // FormEdge.
                                for (int i = 0; i < 2; i++)
                                {
                                    if (!(bIfChanged && p.m_bRight))
                                    {
                                        if (!(!bIfChanged && p.m_bLeft))
                                        {
                                            bool bflag0 = true;
                                            do
                                            {
                                                pNext = null;
                                                pNext = FindNext(uplevel, p, ref angle, bIfChanged);

                                                // With no next element, bNoNext is set. After the
                                                // loop this flips p back if needed and leaves the
                                                // side loop, so the other side is not tried.
                                                if (angle >= 360f)
                                                {
                                                    bNoNext = true;
                                                    break;
                                                }
                                                else if (180f - angle > 5f && 180f - angle < 175f)//一定要小于175度，否则让位第4个函数
                                                {
                                                    // t carries the running angle total into FormEdge,
                                                    // starting with this first turn.
                                                    t = angle;
                                                    // p is flipped before tracing. bIfChangeDir records
                                                    // whether p has been flipped an odd number of times,
                                                    // and where it is set p is flipped once more after
                                                    // the loop.
                                                    p.ChangeDir();
                                                    bIfChangeDir = !bIfChangeDir;


                                                    TGraph pLast = pNext;

                                                    TSlab pSlab = new TSlab();
                                                    if (pSlab == null)
                                                    {
                                                        System.Windows.Forms.MessageBox.Show("内存不够!");
                                                        return;
                                                    }

                                                    pNext.GetTwoEnd(ref a1, ref a2, ref a3, ref a4);
                                                    p.GetTwoEnd(ref x1, ref y1, ref x2, ref y2);

                                                    float x = 0;
                                                    float y = 0;

                                                    // The first corner is where the lines of p and pNext
                                                    // cross. If LineCrossPoint finds no crossing, the
                                                    // midpoint of their first ends is used instead.
                                                    if (!TGsGlobal.LineCrossPoint(x1, y1, x2, y2, a1, a2, a3, a4, ref x, ref y))
                                                    {
                                                        x = 0.5f * (a1 + x1);
                                                        y = 0.5f * (a2 + y1);
                                                    }

                                                    TCoord3D temp = new TCoord3D();
                                                    temp.x = x;
                                                    temp.y = y;
                                                    pSlab.m_pCornerpoint.AddLast(temp);

                                                    TSlabEdgeFlag edgeFlag = new TSlabEdgeFlag();
                                                    // Each edge gets a flag for the travel direction. A
                                                    // straight beam gets 0. An arc beam gets 1 when
                                                    // EndAndLineSameDir holds and 2 otherwise, together
                                                    // with the arc's centre and radius, so p must be a
                                                    // TArcBeam whenever IsArc is true.
                                                    if (p.IsArc())//flag对应前进方向
                                                    {
                                                        if (p.EndAndLineSameDir())
                                                        {
                                                            edgeFlag.chFlag = 1;
                                                        }
                                                        else
                                                        {
                                                            edgeFlag.chFlag = 2;
                                                        }


                                                        edgeFlag.fCenterX = ((TArcBeam)p).m_fCenterX;
                                                        edgeFlag.fCenterY = ((TArcBeam)p).m_fCenterY;
                                                        edgeFlag.fRadius = ((TArcBeam)p).m_fRadius;
                                                    }
                                                    else
                                                    {
                                                        edgeFlag.chFlag = 0;
                                                    }
                                                    pSlab.m_pSlabEdgeFlag.AddLast(edgeFlag);//第2个也加上函数标记

                                                    // FormEdge continues the loop from pLast and p,
                                                    // adding corners and edge flags and updating t. A
                                                    // false return drops this slab and ends the attempt
                                                    // on this side.
                                                    if (!(FormEdge(uplevel, pSlab, ref t, pLast, p, !bIfChanged)))
                                                    {
                                                        pSlab = null;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (pSlab != null)
                                                        {
                                                            // A loop with n corners is rejected when t exceeds
                                                            // (n − 1) × 180. With 4 corners the limit is 540, so
                                                            // a total of 360 passes while 1080 does not.
                                                            if (t > (pSlab.m_pCornerpoint.Count * 180f - 180f))
                                                            {
                                                                pSlab = null;
                                                            }
                                                            else
                                                            {
                                                                // Near-duplicate corners are removed first, and
                                                                // fewer than three remaining corners cannot form a
                                                                // slab.
                                                                pSlab.DeleteNearCornerPoint();

                                                                if (pSlab.m_pCornerpoint.Count < 3)
                                                                {
                                                                    pSlab = null;
                                                                }
                                                            }
                                                        }
                                                        if (pSlab != null)
                                                        {
                                                            // A clockwise outline is reversed, so stored slabs
                                                            // never run clockwise.
                                                            if (pSlab.ClockWise())
                                                            {
                                                                pSlab.ChangeWise();
                                                            }

                                                            // For fflag 2 and 4, the slab is judged by the first
                                                            // centroid of three consecutive corners that lies on
                                                            // it. The slab is kept only if that centroid is
                                                            // strictly inside the pCornerpoint rectangle and
                                                            // OnSlab finds no existing slab there. If no such
                                                            // centroid lies on the slab, it is dropped. For
                                                            // example, corners (0,0), (10,0) and (10,10) give a
                                                            // centroid of about (6.67, 3.33).
                                                            if (fflag == 2 || fflag == 4)
                                                            {
                                                                bool bFlag = false;
                                                                float xx;
                                                                float yy;
                                                                TLinkedListNode<TCoord3D> pCur;
                                                                if (pSlab.m_pCornerpoint != null && pSlab.m_pCornerpoint.First != null && pSlab.m_pCornerpoint.First.Next != null)
                                                                {
                                                                    for (pCur = pSlab.m_pCornerpoint.First.Next; pCur.Next != null; pCur = pCur.Next)
                                                                    {
                                                                        xx = (pCur.Value.x + pCur.Previous.Value.x + pCur.Next.Value.x) / 3f;
                                                                        yy = (pCur.Value.y + pCur.Previous.Value.y + pCur.Next.Value.y) / 3f;
                                                                        if (pSlab.OnGraph(xx, yy))
                                                                        {
                                                                            if (xx > pCornerpoint.First.Value.x && xx < pCornerpoint.First.Next.Value.x && yy > pCornerpoint.First.Value.y && yy < pCornerpoint.First.Next.Value.y && OnSlab(xx, yy, uplevel) == null)
                                                                            {
                                                                                bFlag = true;
                                                                                break;
                                                                            } 
                                                                            // The first centroid that lies on the slab decides
                                                                            // the result, whether it passes or fails.
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                if (!bFlag)
                                                                {
                                                                    pSlab = null;
                                                                }
                                                            }
                                                            else if (fflag == 3 || fflag == 6)
                                                            {
                                                                // For fflag 3 and 6 the slab is kept only if it
                                                                // contains pCornerpoint's first point, so the loop
                                                                // chosen is the one around that point.
                                                                if (!pSlab.OnGraph(pCornerpoint.First.Value.x, pCornerpoint.First.Value.y))//fflag == 3
                                                                {
                                                                    pSlab = null;
                                                                }
                                                            }
                                                        }

                                                        if (pSlab == null)
                                                        {
                                                            break;
                                                        }
                                                        // With fflag 6 nothing is built. pCornerpoint is
                                                        // overwritten with the slab's corners (x and y only)
                                                        // and the method returns, which gives the caller the
                                                        // outline around its point.
                                                        if (fflag == 6)
                                                        {
                                                            pCornerpoint.Clear();
                                                            TCoord3D corner;
                                                            TLinkedListNode<TCoord3D> pPoint;
                                                            if (pSlab.m_pCornerpoint != null && pSlab.m_pCornerpoint.First != null)
                                                            {
                                                                pPoint = pSlab.m_pCornerpoint.First;
                                                                do
                                                                {
                                                                    corner = new TCoord3D();
                                                                    corner.x = pPoint.Value.x;
                                                                    corner.y = pPoint.Value.y;
                                                                    pCornerpoint.AddLast(corner);
                                                                    pPoint = pPoint.Next;
                                                                } while (pPoint != null);
                                                            }

                                                            pSlab = null;
                                                            return;
                                                        }

                                                        // FormASlab makes the floor at fHeigh from the
                                                        // corners and edge flags. Only a slab that has a
                                                        // Revit element is added to the global slab list
                                                        // with uplevel as its top level.
                                                        Autodesk.Revit.DB.Element pEle = FormASlab(floorType, uplevel, pSlab.m_pCornerpoint, pSlab.m_pSlabEdgeFlag, fHeigh);//生成板
                                                        if (pEle != null)
                                                        {
                                                            pSlab.m_ele = pEle;
                                                            TGsGlobal.States.GraphGroup.m_pSlabHead.AddLast(pSlab);
                                                            pSlab.m_pTopLevel = uplevel;
                                                        }

                                                        // When bAutoHeighAsBeamWall is set,
                                                        // InvalidateSlabHeigh is run on the slab after this
                                                        // step.
                                                        if (bAutoHeighAsBeamWall)
                                                        {
                                                            pSlab.InvalidateSlabHeigh();
                                                        }
                                                    }
                                                    // fflag 3 stops the whole method after the first
                                                    // slab that passed its checks. A rejected slab
                                                    // leaves through the break above instead, so the
                                                    // search continues with later sides and beams.
                                                    if (fflag == 3)
                                                    {
                                                        return;
                                                    }

                                                    // Once a turn in the slab range has been handled,
                                                    // built or not, this side is finished.
                                                    break;
                                                }//end 平坦
                                                else //非平坦,方向向外 
                                                {
                                                    // A nearly straight continuation, within 5 degrees
                                                    // of 180, is allowed once: p is flipped, bIfChanged
                                                    // is set and FindNext is tried again. Any other
                                                    // angle, or a second straight one, ends this side.
                                                    if (bflag0 && Math.Abs(180f - angle) <= 5)
                                                    {
                                                        bflag0 = false;
                                                        p.ChangeDir();
                                                        bIfChangeDir = !bIfChangeDir;//对应换向方向
                                                        bIfChanged = true;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            } while (true);
                                        }
                                    }

                                    // With no next element, p is returned to its direction and
                                    // neither side is traced further.
                                    if (bNoNext)
                                    {
                                        if (bIfChangeDir)
                                        {
                                            p.ChangeDir();
                                        }
                                        break;
                                    }

                                    if (bIfChangeDir)
                                    {
                                        p.ChangeDir();
                                    }
                                    // After the first side, bIfChanged is true, so the second pass
                                    // checks m_bRight and traces the other way.
                                    bIfChanged = true;
                                }//end for2
                            }

                        }
                    }
                    Node = Node.Next;
                } while (Node != null);
            }
        }
    }
}
