/*
 * Collision tests between a label's text box and walls, columns, beams, dimensions, axes, slab
 * bars, force marks and slab numbers. Most tests first turn the anchor into the box's top-left
 * corner with GetStrLeftUp. They then walk one or more element lists and return true at the first
 * hit. Line-like items and beam bodies are reduced to strips through OverLapStrip.
 */
using System;

namespace PrivoNia
{
    // 标注文字框与墙、柱、梁、钢筋等图形的碰撞检查。文字框(x,y,h,l)方向为(cosangle,sinangle),
    // flag为定位点在框上的位置(1上左 2上中 3上右 4中 5下左 6下中 7下右)。
    public partial class TWGraphGroup
    {
        // 把flag定位点换成框的左上角
        public static void GetStrLeftUp(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag,
            out float x2, out float y2)
        {
            // u is the anchor's distance along the text from the left edge, and v its offset
            // across it (negative downward); the offset is rotated by the angle and subtracted.
            float u = 0, v = 0;                 //定位点相对左上角
            if (flag == 2 || flag == 4 || flag == 6) u = 0.5f * l;
            else if (flag == 3 || flag == 7) u = l;
            if (flag == 4) v = -0.5f * h;
            else if (flag >= 5 && flag <= 7) v = -h;
            // For example, flag 6 at angle 0 with anchor (10,5), h 2 and l 8 gives u 4 and v -2,
            // so the corner is (6,7). A flag outside 1..7 leaves the anchor as the corner.
            x2 = x - u * cosangle + v * sinangle;
            y2 = y - u * sinangle - v * cosangle;
        }

        // 与墙柱、梁和其它图形上已有的标注碰撞; strpos为正在放的标注, 不和自己比
        public bool OverLap(TStrPos strpos, float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            float xx, yy;
            // Every check below takes the top-left corner, so it is computed once.
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            if (ColWallHead != null)
                foreach (TColumnWall cw in ColWallHead)
                    if (cw.OverLap(strpos, xx, yy, h, l, cosangle, sinangle)) return true;
            // Continuous beams with an empty span list are passed over before their own OverLap is
            // asked.
            if (ContBeamHead != null)
                foreach (TContBeam cb in ContBeamHead)
                    if (cb.BeamHead != null && cb.BeamHead.First != null && cb.OverLap(strpos, xx, yy, h, l, cosangle, sinangle)) return true;
            if (GraphHead != null)
                foreach (TWGraph g in GraphHead)
                    if (g.OverLap(strpos, xx, yy, h, l, cosangle, sinangle)) return true;
            return false;
        }

        // 两个标注(各自的角度和定位方式)是否重叠
        public bool OverLap(TStrPos pos1, float angle1, sbyte flag1, TStrPos pos2, float angle2, sbyte flag2)
        {
            // Only the second label is turned into a corner and cos/sin here. The first label goes
            // in with its own angle and flag, and its OverLap does the comparison.
            float a = angle2 * 3.1415925f / 180f, c = (float)Math.Cos(a), s = (float)Math.Sin(a), xx, yy;
            GetStrLeftUp(pos2.x, pos2.y, pos2.h, pos2.l, c, s, flag2, out xx, out yy);
            return pos1.OverLap(angle1, flag1, xx, yy, pos2.h, pos2.l, c, s);
        }

        // 中心线(x1,y1)-(x2,y2)、宽wide的条形与左上角在(xx,yy)的文字框碰撞
        public bool OverLapStrip(float x1, float y1, float x2, float y2, float wide,
            float xx, float yy, float hh, float ll, float cosangle, float sinangle)
        {
            float len = (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
            // Segments shorter than 0.001 are treated as having no body and never collide.
            if (len < 0.001f) return false;
            // The strip is passed as a box centred on the segment midpoint (flag 4), with the
            // strip width as height and the segment length as length.
            return OverLap(0.5f * (x1 + x2), 0.5f * (y1 + y2), wide, len, TGsGlobal.GetAngle(x1, y1, x2, y2), 4,
                xx, yy, hh, ll, cosangle, sinangle);
        }

        // 与墙肢、柱身碰撞; bNoBeam为假时也查梁身(含连梁)
        public bool OverLapWall(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag, bool bNoBeam)
        {
            // Beams are checked with bLLBeam true, so coupling beams also count here.
            if (!bNoBeam && OverLapBeam(x, y, h, l, cosangle, sinangle, flag, true)) return true;
            if (ColWallHead == null) return false;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TColumnWall cw in ColWallHead)
            {
                // A wall is tested through each TBranch in its line list, as a strip of that
                // branch's width. Something that is a TWColumn uses the column's own box test, and
                // any other type is passed over.
                if (cw is TWWall wall && wall.LineHead != null)
                {
                    foreach (TLine line in wall.LineHead)
                    {
                        if (line is TBranch br && OverLapStrip(br.x1, br.y1, br.x2, br.y2, br.GetWide(), xx, yy, h, l, cosangle, sinangle))
                            return true;
                    }
                }
                else if (cw is TWColumn col && col.OverLap(xx, yy, h, l, cosangle, sinangle))
                    return true;
            }
            return false;
        }

        static bool IsLLBeam(TContBeam cb)
        {
            // The first span alone decides whether the whole continuous beam is a coupling beam;
            // callers check beforehand that a first span exists.
            TWBeam b = cb.BeamHead.First.Value;
            return b.GBBeam != null && b.GBBeam.GBContBeam != null && b.GBBeam.GBContBeam.m_chBeamType == TConst.LLB;
        }

        // 梁身(直梁按两边线的中线和梁宽)与文字框碰撞
        bool OverLapBeamBody(TContBeam cb, float xx, float yy, float h, float l, float cosangle, float sinangle)
        {
            foreach (TWBeam b in cb.BeamHead)
            {
                // A span needs two points on each side line to form a centre line; otherwise it is
                // skipped.
                if (b.innerpoint1 == null || b.innerpoint2 == null || b.innerpoint1.Length < 2 || b.innerpoint2.Length < 2)
                    continue;
                // Spans whose first line reports type 3 are left out of this body test.
                if (b.LineHead != null && b.LineHead.First != null && b.LineHead.First.Value.GetLineType() == 3)
                    continue;
                // The centre line joins the midpoints of the side lines' first points and second
                // points. For example, sides (0,0)-(10,0) and (0,0.3)-(10,0.3) give
                // (0,0.15)-(10,0.15), with GetWidth() as the strip width.
                if (OverLapStrip(0.5f * (b.innerpoint1[0].x + b.innerpoint2[0].x), 0.5f * (b.innerpoint1[0].y + b.innerpoint2[0].y),
                    0.5f * (b.innerpoint1[1].x + b.innerpoint2[1].x), 0.5f * (b.innerpoint1[1].y + b.innerpoint2[1].y),
                    b.GetWidth(), xx, yy, h, l, cosangle, sinangle))
                    return true;
            }
            return false;
        }

        // 与梁碰撞; 连梁在墙内, 只在bLLBeam时查
        public bool OverLapBeam(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag, bool bLLBeam)
        {
            if (ContBeamHead == null) return false;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TContBeam cb in ContBeamHead)
            {
                if (cb.BeamHead == null || cb.BeamHead.First == null) continue;
                // Coupling beams are left out unless bLLBeam is set.
                if (!bLLBeam && IsLLBeam(cb)) continue;
                if (OverLapBeamBody(cb, xx, yy, h, l, cosangle, sinangle)) return true;
            }
            return false;
        }

        // 只与连梁碰撞; bWithNo时也查连梁的编号标注
        public bool OverLapLLBeam(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag, bool bWithNo)
        {
            if (ContBeamHead == null) return false;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TContBeam cb in ContBeamHead)
            {
                // Only coupling beams are examined. With bWithNo, their own labels are checked
                // passing null as the label being placed, so none is excluded.
                if (cb.BeamHead == null || cb.BeamHead.First == null || !IsLLBeam(cb)) continue;
                if (OverLapBeamBody(cb, xx, yy, h, l, cosangle, sinangle)) return true;
                if (bWithNo && cb.OverLap(null, xx, yy, h, l, cosangle, sinangle)) return true;
            }
            return false;
        }

        // 与墙柱本身及其标注、尺寸标注和轴线碰撞; spos为正在放的标注, 不和自己比
        public bool OverLapColWallAndInter(TStrPos spos, float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            // Walls and columns are tested first, with beams left out (bNoBeam true).
            if (OverLapWall(x, y, h, l, cosangle, sinangle, flag, true)) return true;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            if (ColWallHead != null)
            {
                foreach (TColumnWall cw in ColWallHead)
                    if (cw.OverLap(spos, xx, yy, h, l, cosangle, sinangle)) return true;
            }
            if (GraphHead == null) return false;
            // Dimension and axis lines are tested as thin strips, 0.001 times the canvas
            // proportion wide.
            float fLine = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            foreach (TWGraph g in GraphHead)
            {
                if (g is TWLineInterval li)
                {
                    // A dimension's text is skipped when it is the label being placed. Otherwise
                    // it is tested at the line's angle, anchored bottom-centre (flag 6).
                    if (li.charpos != spos && li.charpos.OverLap(TGsGlobal.GetAngle(li.x1, li.y1, li.x2, li.y2), 6, xx, yy, h, l, cosangle, sinangle))
                        return true;
                    if (OverLapStrip(li.x1, li.y1, li.x2, li.y2, fLine, xx, yy, h, l, cosangle, sinangle)) return true;
                }
                else if (g is TEdgeAxis ax && OverLapStrip(ax.x1, ax.y1, ax.x2, ax.y2, fLine, xx, yy, h, l, cosangle, sinangle))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same test with no label excluded.
        /// </summary>
        public bool OverLapColWallAndInter(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            return OverLapColWallAndInter(null, x, y, h, l, cosangle, sinangle, flag);
        }

        // 与板钢筋(板面筋6、板底筋7)及其标注碰撞
        public bool OverLapReinf(TStrPos spos, float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            if (GraphHead == null) return false;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TWGraph g in GraphHead)
            {
                sbyte t = g.GetGraphType();
                // Only graph types 6 and 7 are tested, and spos is handed on to the graph's own
                // OverLap.
                if ((t == 6 || t == 7) && g.OverLap(spos, xx, yy, h, l, cosangle, sinangle)) return true;
            }
            return false;
        }

        // 与吊筋、密箍(TConForce)的图形及其标注碰撞
        public bool OverLapDJMG(TStrPos spos, float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            if (GraphHead == null) return false;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TWGraph g in GraphHead)
            {
                if (!(g is TConForce cf)) continue;
                // The force's label is skipped when it is spos; otherwise it is tested at the
                // force angle, anchored bottom-centre.
                if (cf.steelpos != spos && cf.steelpos.OverLap(cf.angle, 6, xx, yy, h, l, cosangle, sinangle)) return true;
                // The force body is tested as an h by b box at the force angle, centred (flag 4)
                // on (x0,y0).
                if (OverLap(cf.x0, cf.y0, cf.h, cf.b, cf.angle, 4, xx, yy, h, l, cosangle, sinangle)) return true;
            }
            return false;
        }

        // 与板号、叠合底板编号碰撞
        public bool OverLapSlabNo(float x, float y, float h, float l, float cosangle, float sinangle, sbyte flag)
        {
            if (ContSlabHead == null) return false;
            float xx, yy;
            GetStrLeftUp(x, y, h, l, cosangle, sinangle, flag, out xx, out yy);
            foreach (TContSlab cs in ContSlabHead)
            {
                if (cs.SlabHead == null) continue;
                foreach (TWSlab s in cs.SlabHead)
                {
                    // Slab and laminated-base numbers are tested only when the slab shows them, at
                    // angle 0 and anchored at the centre.
                    if (s.HaveNumberShow() && s.numpos.OverLap(0, 4, xx, yy, h, l, cosangle, sinangle)) return true;
                    if (s.HaveDBNumberShow() && s.m_pDBNumPos.OverLap(0, 4, xx, yy, h, l, cosangle, sinangle)) return true;
                }
            }
            return false;
        }
    }
}
