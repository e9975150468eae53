/*
 * Holds the anchor point and rotated box of a drawn component and answers geometry questions about
 * it. It tests whether a point hits the box and which of two or three parts along its length or
 * height a point falls in. It also tests whether the box's edges are caught by a selection
 * rectangle and whether its stacked line boxes overlap another rotated rectangle. The hit, part,
 * frame and overlap methods each rebuild the box from x, y, h, l, an angle in degrees and a flag
 * from 1 to 7 that places the anchor on the box, so the same angle and flag must be passed to all
 * of them for their answers to agree. Drawing, capture and overlap tests go through the shared
 * canvas and helper in TGsGlobal. The rest of the file is data: TBH section sizes, beam and slab
 * load models that copy values to and from TGsGlobal.WStates.Parameter, and TLine segments that
 * write and read themselves with BinaryWriter and BinaryReader.
 */
using System;
using System.IO;

namespace PrivoNia
{
    /// <summary>
    /// The box lies in a local frame whose x axis points along (cos a, sin a) and whose y axis
    /// points along (-sin a, cos a), where a is the angle in degrees. The flag decides where the
    /// anchor (x, y) sits on the box, and the methods below agree on that placement.
    /// </summary>
    public class TStrPos  //的定位点算法
    {
        public bool m_bMove;         //当绘图位置限制时,是否能拖动
        public float x, y;      //定位点
        public float h, l;     //高度和长度

        /// <summary>
        /// OverLap uses entries 0 to m_chLineNum-1 of m_pfHs and m_pfLs only when m_chLineNum is
        /// above 1, so with the seven slots here m_chLineNum must stay at most 7. With one line the
        /// whole h and l are used instead.
        /// </summary>
        public sbyte m_chLineNum; //可见线的段数
        public float[] m_pfHs = new float[7]; //各线的厚度
        public float[] m_pfLs = new float[7]; //各线的长度

        public TStrPos()
        {
            // A new object has a 0.01 by 0.01 box at (-100, -100) and one line whose entry 0
            // matches that box. These sizes are above the 0.000001 that OverLap treats as empty,
            // so the default box still takes part in overlap tests.
            x = -100.0f; 
            y = -100.0f;
            h = 0.01f;
            l = 0.01f;
            m_chLineNum = 1;
            m_pfHs[0] = 0.01f;
            m_pfLs[0] = 0.01f;
            m_bMove = true;
        }

        //组件是否在图形内
        public bool OnGraph(float xx, float yy, float angle, sbyte flag)
        {
            // This is a cheap reject before any trigonometry. The point must lie in the
            // axis-aligned square of half-side h + l around the anchor, which holds the box at any
            // angle and flag, since no corner is farther than h + l from the anchor.
            float len = h + l;
            if (xx < x - len || xx > x + len || yy < y - len || yy > y + len)
                return false;     //不在范围内

            // Rotates the offset from the anchor by -angle, so xx1 runs along the box length and
            // yy1 across its height. Example: at angle 90 the point (x, y + 1) gives xx1 of about
            // 1 and yy1 of about 0.
            float F = angle * 3.1415926f / 180.0f;
            float fsina = (float)Math.Sin(F);
            float fcosa = (float)Math.Cos(F);
            float xx1 = (xx - x) * fcosa + (yy - y) * fsina;
            float yy1 = -(xx - x) * fsina + (yy - y) * fcosa;
            // Local extents per flag are: 1 x in [0,l], y in [-h,0]; 2 x in [-l/2,l/2], y in
            // [-h,0]; 3 x in [-l,0], y in [-h,0]; 4 x in [-l/2,l/2], y in [-h/2,h/2]; 5 x in
            // [0,l], y in [0,h]; 6 x in [-l/2,l/2], y in [0,h]; 7 x in [-l,0], y in [0,h]. Points
            // on an edge count as inside.
            if (flag == 1)          //上左图
            {
                if (xx1 < 0 || xx1 > l || yy1 > 0 || yy1 < -h)  //不在范围内
                    return false;
            }
            else if (flag == 2)     //上中图
            {
                if (xx1 < -0.5f * l || xx1 > 0.5f * l || yy1 > 0 || yy1 < -h)    //不在范围内
                    return false;
            }
            else if (flag == 3)     //上右图
            {
                if (xx1 < -l || xx1 > 0 || yy1 > 0 || yy1 < -h)    //不在范围内
                    return false;
            }
            else if (flag == 4)     //中左图
            {
                if (xx1 < -0.5f * l || xx1 > 0.5f * l || yy1 < -0.5f * h || yy1 > 0.5f * h)    //不在范围内
                    return false;
            }
            else if (flag == 5)     //中右图
            {
                if (xx1 < 0 || xx1 > l || yy1 < 0 || yy1 > h)    //不在范围内
                    return false;
            }
            else if (flag == 6)
            {
                if (xx1 < -0.5f * l || xx1 > 0.5f * l || yy1 < 0 || yy1 > h) //不在范围内
                    return false;
            }
            else if (flag == 7)
            {
                if (xx1 < -l || xx1 > 0 || yy1 < 0 || yy1 > h)   //不在范围内
                    return false;
            }
            // A flag outside 1 to 7 skips the box test, so any point that passed the square check
            // counts as a hit.
            return true;                 //在范围内
        }
        //物体外部框位置判断
        public sbyte OnWhichSegInTwo(float xx, float yy, float angle, sbyte flag, float fLen1)
        {
            // Splits the box along its length into a first part of length fLen1 and a second part
            // covering the rest. It returns 0 outside the h + l square, 1 for the first part and 2
            // for the second. Only the square is checked, so a point beside the box but inside the
            // square still gets 1 or 2.
            float len = h + l;
            if (xx < x - len || xx > x + len || yy < y - len || yy > y + len)
                return 0;   //在外部框
            // The variable len is reused here and now holds the split distance, measured from the
            // box's low-x edge rather than from the anchor.
            len = fLen1;

            float F = angle * 3.1415926f / 180.0f;
            float fsina = (float)Math.Sin(F);
            float fcosa = (float)Math.Cos(F);

            // Only the coordinate along the length matters for this split, so the across
            // coordinate is not computed.
            float xx1 = (xx - x) * fcosa + (yy - y) * fsina;

            // The low-x edge is at 0 for flags 1 and 5, at -l/2 for flags 2, 4 and 6, and at -l
            // for flags 3 and 7. Example: with flag 2, l = 4 and fLen1 = 1.5 the cut is at -0.5,
            // so xx1 = -1 gives 1 and xx1 = 0 gives 2.
            if (flag == 1)          //上左图
            {
                if (xx1 < len)
                    return 1;
                return 2;
            }
            else if (flag == 2)     //上中图
            {
                if (xx1 < -0.5f * l + len)
                    return 1;
                return 2;
            }
            else if (flag == 3)     //上右图
            {
                if (xx1 < -l + len)
                    return 1;
                return 2;
            }
            else if (flag == 4)     //中左图
            {
                if (xx1 < -0.5f * l + len)
                    return 1;
                return 2;
            }
            else if (flag == 5)     //中右图
            {
                if (xx1 < len)
                    return 1;
                return 2;
            }
            else if (flag == 6)
            {
                if (xx1 < -0.5f * l + len)
                    return 1;
                return 2;
            }
            else if (flag == 7)
            {
                if (xx1 < -l + len)
                    return 1;
                return 2;
            }
            // A flag outside 1 to 7 puts every point inside the square in part 1.
            return 1;
        }
        //物体外部框位置判断
        public sbyte OnWhichSegInTwo(float xx, float yy, float angle, sbyte flag)
        {
            // Splits the box across its height into an upper half (1) and a lower half (2),
            // measured along local y. Outside the h + l square the result is 0.
            float len = h + l;
            if (xx < x - len || xx > x + len || yy < y - len || yy > y + len)
                return 0;   //在外部框
            // With one line, or a count of zero or less, there is nothing to split, so the whole
            // box is part 1.
            if (m_chLineNum <= 1)
                return 1;

            float F = angle * 3.1415926f / 180.0f;
            float fsina = (float)Math.Sin(F);
            float fcosa = (float)Math.Cos(F);
            float y1 = -(xx - x) * fsina + (yy - y) * fcosa;

            // The cut is at the middle of the box height: -h/2 for flags 1 to 3, where the box
            // spans [-h,0]; 0 for flag 4; and h/2 for flags 5 to 7, where it spans [0,h]. A point
            // exactly on the cut counts as upper.
            if (flag == 1)          //上左图
            {
                if (y1 >= -0.5f * h)
                    return 1;
                else
                    return 2;
            }
            else if (flag == 2)     //上中图
            {
                if (y1 >= -0.5f * h)
                    return 1;
                else
                    return 2;
            }
            else if (flag == 3)     //上右图
            {
                if (y1 >= -0.5f * h)
                    return 1;
                else
                    return 2;
            }
            else if (flag == 4)     //中左图
            {
                if (y1 >= 0)
                    return 1;
                else
                    return 2;
            }
            else if (flag == 5)     //中右图
            {
                if (y1 >= 0.5f * h)
                    return 1;
                else
                    return 2;
            }
            else if (flag == 6)
            {
                if (y1 >= 0.5f * h)
                    return 1;
                else
                    return 2;
            }
            else if (flag == 7)
            {
                if (y1 >= 0.5f * h)
                    return 1;
                else
                    return 2;
            }

            // A flag outside 1 to 7 gives part 1 for any point inside the square.
            return 1;
        }

        //物体外部框位置判断
        public sbyte OnWhichSegInThree(float xx, float yy, float angle, sbyte flag, float fLen1, float fLen2)
        {
            // This is the three-part version of the length split. Part 1 runs from the low-x edge
            // for fLen1, part 2 for the next fLen2, and part 3 covers everything beyond. The
            // result is 0 outside the h + l square.
            float len = h + l;
            if (xx < x - len || xx > x + len || yy < y - len || yy > y + len)
                return 0;   //在外部框
            len = fLen1;

            float F = angle * 3.1415926f / 180.0f;
            float fsina = (float)Math.Sin(F);
            float fcosa = (float)Math.Cos(F);
            float xx1 = (xx - x) * fcosa + (yy - y) * fsina;

            // Example with flag 1, fLen1 = 1 and fLen2 = 2: xx1 = 0.5 gives 1, xx1 = 2.5 gives 2
            // and xx1 = 3.5 gives 3. Points before the low-x edge still count as part 1.
            if (flag == 1)          //上左图
            {
                if (xx1 < len)
                    return 1;
                else if (xx1 < len + fLen2)
                    return 2;
                return 3;
            }
            else if (flag == 2)     //上中图
            {
                if (xx1 < -0.5f * l + len)
                    return 1;
                else if (xx1 < -0.5f * l + len + fLen2)
                    return 2;
                return 3;
            }
            else if (flag == 3)     //上右图
            {
                if (xx1 < -l + len)
                    return 1;
                else if (xx1 < -l + len + fLen2)
                    return 2;
                return 3;
            }
            else if (flag == 4)     //中左图
            {
                if (xx1 < -0.5f * l + len)
                    return 1;
                else if (xx1 < -0.5f * l + len + fLen2)
                    return 2;
                return 3;
            }
            else if (flag == 5)     //中右图
            {
                if (xx1 < len)
                    return 1;
                else if (xx1 < len + fLen2)
                    return 2;
                return 3;
            }
            else if (flag == 6)
            {
                if (xx1 < -0.5f * l + len)
                    return 1;
                else if (xx1 < -0.5f * l + len + fLen2)
                    return 2;
                return 3;
            }
            else if (flag == 7)
            {
                if (xx1 < -l + len)
                    return 1;
                else if (xx1 < -l + len + fLen2)
                    return 2;
                return 3;
            }
            return 1;
        }

        //物体外部框位置判断
        public sbyte OnWhichSegInThree(float xx, float yy, float angle, sbyte flag)
        {
            // Splits the box height into m_chLineNum equal bands, numbered from 1 at the top
            // (largest local y) downward. The result is 0 outside the h + l square and 1 when
            // there are not two or more lines. The per-line thicknesses in m_pfHs are not used
            // here, so the bands are always of equal size.
            float len = h + l;
            if (xx < x - len || xx > x + len || yy < y - len || yy > y + len)
                return 0;   //在外部框
            if (m_chLineNum <= 1)
                return 1;

            float F = angle * 3.1415926f / 180.0f;
            float fsina = (float)Math.Sin(F);
            float fcosa = (float)Math.Cos(F);
            float y1 = -(xx - x) * fsina + (yy - y) * fcosa;

            // Each band is ff thick. For example, h = 0.6 with three lines gives ff = 0.2.
            float ff = h / m_chLineNum;

            sbyte i;
            // The loop walks down from the top edge and returns the first band whose lower bound
            // y1 reaches. For flags 1 to 3 the top is at 0, so with ff = 0.2 a y1 of -0.3 fails
            // -0.2 and meets -0.4, giving band 2.
            if (flag == 1)          //上左图
            {
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= -ff * i)
                        return i;
                }
            }
            else if (flag == 2)     //上中图
            {
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= -ff * i)
                        return i;
                }
            }
            else if (flag == 3)     //上右图
            {
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= -ff * i)
                        return i;
                }
            }
            else if (flag == 4)     //中左图
            {
                // For flag 4 the box is centred on the anchor, so its top is at h/2.
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= 0.5f * h - ff * i)
                        return i;
                }

            }
            else if (flag == 5)     //中右图
            {
                // For flags 5 and 7 as well as 6, the box sits on the anchor, so its top is at h.
                // Example: with h = 0.6 and three lines, y1 = 0.35 fails 0.4 and meets 0.2, giving
                // band 2.
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= h - ff * i)
                        return i;
                }
            }
            else if (flag == 6)
            {
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= h - ff * i)
                        return i;
                }
            }
            else if (flag == 7)
            {
                for (i = 1; i <= m_chLineNum; i++)
                {
                    if (y1 >= h - ff * i)
                        return i;
                }
            }
            // This is reached when y1 lies below the bottom edge or the flag is outside 1 to 7.
            // Such points are put in the lowest band.
            return m_chLineNum;
        }

        //由组件的定位点和角度绘出组件的外部框
        public void DrawStrFrame(float xx, float yy, float angle, sbyte flag)
        {
            // Draws the box outline with its anchor moved by (xx, yy), so a caller can show the
            // box at a displaced position without changing x and y.
            float fx1, fx2, fx3, fx4, fy1, fy2, fy3, fy4, fox, foy, fsina, fcosa;

            float fxx = 0;
            float fyy = 0;

            float F = angle * 3.1415926f / 180.0f;
            fsina = (float)Math.Sin(F);
            fcosa = (float)Math.Cos(F);
            // Corner 1 is the local origin, corner 2 is l along the length, corner 4 is h along
            // the height, and corner 3 is their sum. All are relative vectors before placement.
            fx1 = 0;
            fy1 = 0;
            fx2 = l * fcosa;
            fy2 = l * fsina;
            fx4 = -h * fsina;
            fy4 = h * fcosa;
            fx3 = fx2 + fx4;
            fy3 = fy2 + fy4;

            // The displacement is added to the anchor only for drawing; the stored x and y are
            // unchanged.
            float fXX = x + xx;
            float fYY = y + yy;

            // The offset is the point of the unplaced box that must land on the anchor.
            // Subtracting it gives the same extents per flag as OnGraph; for example, flag 1 takes
            // corner 4, which pulls the box down to y in [-h,0].
            if (flag == 1)      //左上
            {
                fxx = fx4;
                fyy = fy4;
            }
            else if (flag == 2) //中上
            {
                fxx = 0.5f * (fx4 + fx3);
                fyy = 0.5f * (fy4 + fy3);
            }
            else if (flag == 3) //右上
            {
                fxx = fx3;
                fyy = fy3;
            }
            else if (flag == 4)//左中
            {
                fxx = 0.5f * (fx1 + fx3);
                fyy = 0.5f * (fy1 + fy3);
            }
            else if (flag == 5)//右中
            {
                // Flag 5, and any flag outside 1 to 7 since the offset starts at zero, puts corner
                // 1 on the anchor.
                fxx = 0;
                fyy = 0;
            }
            else if (flag == 6)//左下
            {
                fxx = 0.5f * (fx1 + fx2);
                fyy = 0.5f * (fy1 + fy2);
            }
            else if (flag == 7)//右下
            {
                fxx = fx2;
                fyy = fy2;
            }

            // Each corner becomes anchor plus its relative vector minus the offset. The four Line
            // calls then join 1-2, 1-4, 2-3 and 3-4.
            fox = fxx; foy = fyy;
            fx1 = fXX - fox;
            fy1 = fYY - foy;
            fx2 = fXX + fx2 - fox;
            fy2 = fYY + fy2 - foy;
            fx3 = fXX + fx3 - fox;
            fy3 = fYY + fy3 - foy;
            fx4 = fXX + fx4 - fox;
            fy4 = fYY + fy4 - foy;
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx1, fy1, fx2, fy2, 256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx1, fy1, fx4, fy4, 256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx3, fy3, fx2, fy2, 256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(fx4, fy4, fx3, fy3, 256);
        }

        //组件是否在矩形框中
        public bool InRect(float xx1, float yy1, float xx2, float yy2, float angle, sbyte flag, bool bRectCross)
        {
            // Builds the same four corners as DrawStrFrame, but with no displacement. It then
            // passes each edge to TGsGlobal.RectCaptureLine with the selection rectangle (xx1,
            // yy1)-(xx2, yy2) and the bRectCross mode.
            float fx1, fx2, fx3, fx4, fy1, fy2, fy3, fy4, fox, foy, fsina, fcosa;
            float fxx = 0;
            float fyy = 0;

            float F = angle * 3.1415926f / 180.0f;
            fsina = (float)Math.Sin(F);
            fcosa = (float)Math.Cos(F);
            fx1 = 0;
            fy1 = 0;
            fx2 = l * fcosa;
            fy2 = l * fsina;
            fx4 = -h * fsina;
            fy4 = h * fcosa;
            fx3 = fx2 + fx4;
            fy3 = fy2 + fy4;
            // The stored anchor is used as is, so the tested box is where the object sits rather
            // than a dragged preview.
            float fXX = x;
            float fYY = y;

            if (flag == 1)      //左上
            {
                fxx = fx4;
                fyy = fy4;
            }
            else if (flag == 2) //中上
            {
                fxx = 0.5f * (fx4 + fx3);
                fyy = 0.5f * (fy4 + fy3);
            }
            else if (flag == 3) //右上
            {
                fxx = fx3;
                fyy = fy3;
            }
            else if (flag == 4)//左中
            {
                fxx = 0.5f * (fx1 + fx3);
                fyy = 0.5f * (fy1 + fy3);
            }
            else if (flag == 5)//右中
            {
                fxx = 0;
                fyy = 0;
            }
            else if (flag == 6)//左下
            {
                fxx = 0.5f * (fx1 + fx2);
                fyy = 0.5f * (fy1 + fy2);
            }
            else if (flag == 7)//右下
            {
                fxx = fx2;
                fyy = fy2;
            }

            fox = fxx; foy = fyy;
            fx1 = fXX - fox;
            fy1 = fYY - foy;
            fx2 = fXX + fx2 - fox;
            fy2 = fYY + fy2 - foy;
            fx3 = fXX + fx3 - fox;
            fy3 = fYY + fy3 - foy;
            fx4 = fXX + fx4 - fox;
            fy4 = fYY + fy4 - foy;

            //实线
            if (TGsGlobal.RectCaptureLine(fx1, fy1, fx2, fy2, xx1, yy1, xx2, yy2, bRectCross))
                return true;
            else if (TGsGlobal.RectCaptureLine(fx1, fy1, fx4, fy4, xx1, yy1, xx2, yy2, bRectCross))
                return true;
            else if (TGsGlobal.RectCaptureLine(fx3, fy3, fx2, fy2, xx1, yy1, xx2, yy2, bRectCross))
                return true;
            else if (TGsGlobal.RectCaptureLine(fx4, fy4, fx3, fy3, xx1, yy1, xx2, yy2, bRectCross))
                return true;

            // This is reached only when RectCaptureLine accepted none of the four edges. The first
            // accepted edge ends the test with true.
            return false;
        }

        //组件包络检查
        public bool OverLap(float angle, sbyte flag, float xx, float yy, float hh, float ll, float cosangle, float sinangle)
        {
            // A box thinner or shorter than 0.000001, on either side, is treated as having no
            // area, so nothing overlaps it.
            if (Math.Abs(hh) < 0.000001) return false;
            if (Math.Abs(ll) < 0.000001) return false;
            if (Math.Abs(h) < 0.000001) return false;
            if (Math.Abs(l) < 0.000001) return false;
            // This is a coarse reject before the exact test. If the anchors differ by more than hh
            // + ll + h + l on either axis, the boxes cannot meet; for example, h = 0.5, l = 2, hh
            // = 0.3 and ll = 1 give 3.8, so an x gap of 4 returns false.
            if (Math.Abs(x - xx) > Math.Abs(hh + ll + h + l)) return false;
            if (Math.Abs(y - yy) > Math.Abs(hh + ll + h + l)) return false;
            float fx1, fx2, fx3, fx4, fy1, fy2, fy3, fy4, fox, foy, fsina, fcosa;
            float fxx = 0;
            float fyy = 0;

            float F = angle * 3.1415926f / 180.0f;
            fsina = (float)Math.Sin(F);
            fcosa = (float)Math.Cos(F);
            float fLocalX = x;
            float fLocalY = y;
            float hh1 = h;
            float ll1 = l;
            // With several lines, the start point moves so that the first line's box has its top
            // where the whole box's top would be. For flag 4 it moves by (h - m_pfHs[0]) / 2 along
            // local +y, and for flags 5 to 7 by h - m_pfHs[0]. Flags 1 to 3 need no shift because
            // their top is already at the anchor.
            if (m_chLineNum > 1)
            {
                if (flag == 4)
                {
                    fLocalX -= 0.5f * h * fsina;
                    fLocalY += 0.5f * h * fcosa;
                    fLocalX += 0.5f * m_pfHs[0] * fsina;
                    fLocalY -= 0.5f * m_pfHs[0] * fcosa;
                }
                else if (flag == 5 || flag == 6 || flag == 7)
                {
                    fLocalX -= h * fsina;
                    fLocalY += h * fcosa;
                    fLocalX += m_pfHs[0] * fsina;
                    fLocalY -= m_pfHs[0] * fcosa;
                }
            }

            // foff is the canvas gap LINEOFF scaled by ratio and proportion. It pushes each line
            // box away from the anchor: below it for flags 1 to 3 and above it for flags 5 to 7,
            // while flag 4 gets no gap.
            float foff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF
                * TGsGlobal.WStates.DrawWindow.CanvasWin.ratio
                * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            sbyte kk;
            // Each line is tested as its own rectangle, and the first line that overlaps returns
            // true. With m_chLineNum of zero or less the loop does not run and the result is
            // false.
            for (kk = 0; kk < m_chLineNum; kk++)
            {
                // A single line uses the whole h and l set before the loop, ignoring the arrays.
                if (m_chLineNum != 1)
                {
                    hh1 = m_pfHs[kk]; ll1 = m_pfLs[kk];
                }

                fx1 = 0;
                fy1 = 0;
                fx2 = ll1 * fcosa;
                fy2 = ll1 * fsina;
                fx4 = -hh1 * fsina;
                fy4 = hh1 * fcosa;
                fx3 = fx2 + fx4;
                fy3 = fy2 + fy4; ;
                // The base offset matches DrawStrFrame. The extra foff term along local +y, once
                // subtracted, moves the box a further foff down for flags 1 to 3.
                if (flag == 1)      //左上
                {
                    fxx = fx4;
                    fyy = fy4;
                    fxx += -foff * fsina;
                    fyy += foff * fcosa;
                }
                else if (flag == 2) //中上
                {
                    fxx = 0.5f * (fx4 + fx3);
                    fyy = 0.5f * (fy4 + fy3);
                    fxx += -foff * fsina;
                    fyy += foff * fcosa;
                }
                else if (flag == 3) //右上
                {
                    fxx = fx3;
                    fyy = fy3;
                    fxx += -foff * fsina;
                    fyy += foff * fcosa;
                }
                else if (flag == 4)//左中
                {
                    fxx = 0.5f * (fx1 + fx3);
                    fyy = 0.5f * (fy1 + fy3);
                }
                else if (flag == 5)//右中
                {
                    fxx = 0;
                    fyy = 0;
                    fxx += foff * fsina;
                    fyy += -foff * fcosa;
                }
                else if (flag == 6)//左下
                {
                    fxx = 0.5f * (fx1 + fx2);
                    fyy = 0.5f * (fy1 + fy2);
                    fxx += foff * fsina;
                    fyy += -foff * fcosa;
                }
                else if (flag == 7)//右下
                {
                    fxx = fx2;
                    fyy = fy2;
                    fxx += foff * fsina;
                    fyy += -foff * fcosa;
                }

                // The corners are placed at the current line's start point, not at the stored
                // anchor.
                fox = fxx; foy = fyy;
                fx1 = fLocalX - fox;
                fy1 = fLocalY - foy;
                fx2 = fLocalX + fx2 - fox;
                fy2 = fLocalY + fy2 - foy;
                fx3 = fLocalX + fx3 - fox;
                fy3 = fLocalY + fy3 - foy;
                fx4 = fLocalX + fx4 - fox;
                fy4 = fLocalY + fy4 - foy;

                // The next line's start moves down by this line's thickness. Example with flag 5,
                // h = 0.6 and three lines of 0.2: the boxes span local y [0.4,0.6], [0.2,0.4] and
                // [0,0.2], each raised by foff.
                fLocalX += hh1 * fsina;
                fLocalY -= hh1 * fcosa;

                // Puts this line's corners into the other rectangle's frame, with origin (xx, yy)
                // and axes from cosangle and sinangle. In that frame the other rectangle spans X
                // in [0,ll] and Y in [-hh,0].
                float fLocalXX1 = (fx1 - xx) * cosangle + (fy1 - yy) * sinangle;
                float fLocalYY1 = -(fx1 - xx) * sinangle + (fy1 - yy) * cosangle;
                float fLocalXX2 = (fx2 - xx) * cosangle + (fy2 - yy) * sinangle;
                float fLocalYY2 = -(fx2 - xx) * sinangle + (fy2 - yy) * cosangle;
                float fLocalXX3 = (fx3 - xx) * cosangle + (fy3 - yy) * sinangle;
                float fLocalYY3 = -(fx3 - xx) * sinangle + (fy3 - yy) * cosangle;
                float fLocalXX4 = (fx4 - xx) * cosangle + (fy4 - yy) * sinangle;
                float fLocalYY4 = -(fx4 - xx) * sinangle + (fy4 - yy) * cosangle;

                // If all four corners lie on one side of any edge of the other rectangle, that
                // edge separates them and this line cannot overlap it. Corners exactly on the edge
                // also count as separated.
                if (fLocalXX1 >= ll && fLocalXX2 >= ll && fLocalXX3 >= ll && fLocalXX4 >= ll)
                    continue;
                if (fLocalXX1 <= 0 && fLocalXX2 <= 0 && fLocalXX3 <= 0 && fLocalXX4 <= 0)
                    continue;

                if (fLocalYY1 <= -hh && fLocalYY2 <= -hh && fLocalYY3 <= -hh && fLocalYY4 <= -hh)
                    continue;
                if (fLocalYY1 >= 0 && fLocalYY2 >= 0 && fLocalYY3 >= 0 && fLocalYY4 >= 0)
                    continue;

                // This is the second half of the separating-axis check. The other rectangle's four
                // corners are put into this line's frame, with origin at corner 1, where the line
                // box spans X in [0,ll1] and Y in [0,hh1].
                fLocalXX1 = (xx - fx1) * fcosa + (yy - fy1) * fsina;
                fLocalYY1 = -(xx - fx1) * fsina + (yy - fy1) * fcosa;
                fLocalXX2 = (xx + ll * cosangle - fx1) * fcosa + (yy + ll * sinangle - fy1) * fsina;
                fLocalYY2 = -(xx + ll * cosangle - fx1) * fsina + (yy + ll * sinangle - fy1) * fcosa;
                fLocalXX3 = (xx + hh * sinangle - fx1) * fcosa + (yy - hh * cosangle - fy1) * fsina;
                fLocalYY3 = -(xx + hh * sinangle - fx1) * fsina + (yy - hh * cosangle - fy1) * fcosa;
                fLocalXX4 = (xx + ll * cosangle + hh * sinangle - fx1) * fcosa + (yy + ll * sinangle - hh * cosangle - fy1) * fsina;
                fLocalYY4 = -(xx + ll * cosangle + hh * sinangle - fx1) * fsina + (yy + ll * sinangle - hh * cosangle - fy1) * fcosa;

                if (fLocalXX1 >= ll1 && fLocalXX2 >= ll1 && fLocalXX3 >= ll1 && fLocalXX4 >= ll1)
                    continue;
                if (fLocalXX1 <= 0 && fLocalXX2 <= 0 && fLocalXX3 <= 0 && fLocalXX4 <= 0)
                    continue;

                if (fLocalYY1 >= hh1 && fLocalYY2 >= hh1 && fLocalYY3 >= hh1 && fLocalYY4 >= hh1)
                    continue;
                if (fLocalYY1 <= 0 && fLocalYY2 <= 0 && fLocalYY3 <= 0 && fLocalYY4 <= 0)
                    continue;
                // No axis from either rectangle separates them, so the two rotated rectangles
                // overlap.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Places a tag point relative to the anchor along the direction given by fTagCosangle and
        /// fTagSinangle rather than the object's angle. Horizontal type 1 moves forward by l/2 and
        /// type 3 moves back by l/2. Vertical type 1 moves along (-sin, cos) by h/2 plus half the
        /// scaled LINEOFF, and type 3 moves the other way by h/2 plus the full scaled LINEOFF.
        /// Other type values leave that axis unchanged.
        /// </summary>
        public void GetTagXY(sbyte chHornType, sbyte chVertType, float fTagCosangle, float fTagSinangle, out float fTagX, out float fTagY)
        {
            fTagX = x;
            fTagY = y;
            if (chHornType == 1)//左上
            {
                fTagX = fTagX + 0.5f * l * fTagCosangle;
                fTagY = fTagY + 0.5f * l * fTagSinangle;
            }
            else if (chHornType == 3)//右上
            {
                fTagX = fTagX - 0.5f * l * fTagCosangle;
                fTagY = fTagY - 0.5f * l * fTagSinangle;
            }

            if (chVertType == 1)//上下
            {
                // The canvas gap here is scaled by proportion only, unlike OverLap, which also
                // multiplies by ratio.
                fTagX = fTagX - (0.5f * h + 0.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF
                    * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTagSinangle;
                fTagY = fTagY + (0.5f * h + 0.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF
                    * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTagCosangle;
            }
            else if (chVertType == 3)//下上
            {
                fTagX = fTagX + (0.5f * h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF
                    * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTagSinangle;
                fTagY = fTagY - (0.5f * h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF
                    * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTagCosangle;
            }
        }
    }

    /// <summary>
    /// Holds a tag's text, its kind and the point at which it is placed.
    /// </summary>
    public class STagInform
    {
        public string sTagStr;
        public int iTagType;   //=0等效内螺旋箍筋 >0正常
        public float fTagX;
        public float fTagY;
    }

    /// <summary>
    /// Holds cross-section sizes whose meaning depends on type. GetB and GetH turn them into a
    /// width and height, clamped so that neither returns zero or less.
    /// </summary>
    public class TBH
    {
        public float B, H;			//横截面的B、H
        public float U, T, D, F;
        public sbyte type;

        /// <summary>
        /// U, T, D and F start at 0, so types that read them give zero-based sizes until they are
        /// set.
        /// </summary>
        public TBH(float b = 0.2f, float h = 0.5f)
        {
            type = 1;
            B = b;
            H = h;
        }
        //对矩形和圆，有B、H，对工字钢和槽钢，B、H分别为区域宽度和高度
        public float GetB()        //得到横截面的宽度
        {
            // Types not named below keep this 0.2 width.
            float fSize = 0.2f;
            if (type == 0)//圆形
            {
                // For type 0, B is read as an area, and the result is sqrt(|B|/pi), the radius of
                // a circle of that area.
                fSize = (float)Math.Sqrt(Math.Abs(B / 3.1415926f));
            }
            else if (type == 1 || type == 3 || type == 4 || type == 7 || type == 8
                || type == 12 || type == 13 || type == 14 || type == 15 || type == 16)
            {
                fSize = Math.Abs(B);
            }
            else if (type == 2)//圆锥
            {
                // For type 2 the width is the larger of U and D, compared with their signs.
                if (U > D)
                    fSize = U;
                else
                    fSize = D;
            }
            else if (type == 5)
            {
                // When U and D have the same sign, or either is zero, the width is the larger
                // magnitude plus B; otherwise both magnitudes add. Example: U = 0.1, D = -0.2 and
                // B = 0.3 give 0.6.
                if (U * D >= 0)//上下判断
                {
                    if (Math.Abs(U) > Math.Abs(D))
                        fSize = Math.Abs(U) + B;
                    else
                        fSize = Math.Abs(D) + B;
                }
                else
                    fSize = Math.Abs(U) + Math.Abs(D) + B;
            }
            else if (type == 6)
            {
                fSize = B;
            }
            else if (type == 9)
            {
                // For type 9 the width is twice the larger magnitude plus B, plus F. Example: U =
                // 0.1, D = 0.2, B = 0.3 and F = 0.05 give 1.05.
                if (Math.Abs(U) > Math.Abs(D))
                    fSize = (Math.Abs(U) + B) * 2 + F;
                else
                    fSize = (Math.Abs(D) + B) * 2 + F;
            }
            else if (type == 10)
            {
                fSize = H;
            }
            else if (type == 11)
            {
                fSize = B + Math.Abs(T) + Math.Abs(F);
            }
            // The width is clamped to at least 0.0001, so callers never get zero or a negative
            // width, even from a negative B under type 6.
            if (fSize < 0.0001f)
                fSize = 0.0001f;
            return fSize;
        }

        public float GetH()        //得到横截面的高度
        {
            float fSize = 0.2f;
            if (type == 0)
            {
                // For type 0 the height is the same radius as the width, so the section is square
                // in extent.
                fSize = (float)Math.Sqrt(Math.Abs(B / 3.1415926f));
            }
            else if (type == 1 || type == 2 || type == 5 || type == 6 || type == 7
                || type == 9 || type == 10 || type == 11
                || type == 13 || type == 14 || type == 15)
            {
                fSize = Math.Abs(H);
            }
            else if (type == 3 || type == 4 || type == 8 || type == 12 || type == 16)
            {
                // For these types the height equals B, not |B|. For most of them GetB returns |B|,
                // so width and height match.
                fSize = B;
            }
            // The height has a larger floor (0.01) than the width (0.0001).
            if (fSize < 0.01f)
                fSize = 0.01f;
            return fSize;
        }
    }

    //梁的荷载模型
    public class TBeamLoad
    {
        /// <summary>
        /// Subclasses set model in their constructors, and GetLoadType returns it.
        /// </summary>
        public sbyte model; //1234类型
        public TBeamLoad()
        {
        }

        public sbyte GetLoadType()
        {
            return model;
        }

        /// <summary>
        /// The base LoadToStates and StatesToLoad do nothing. Each subclass copies its own fields
        /// to or from the matching entry in TGsGlobal.WStates.Parameter, so calling one and then
        /// the other round-trips the values.
        /// </summary>
        public virtual void LoadToStates()
        {
        }

        public virtual void StatesToLoad()
        {
        }
    }
    
    /// <summary>
    /// Carries a single load value Q and writes it to or reads it from Parameter.Model1BeamLoad.
    /// </summary>
    public class TModel1BeamLoad : TBeamLoad
    {
        public float Q = 5.0f;   //均布荷载标准值
        public TModel1BeamLoad()
        {
            model = 1;
        }

        public override void LoadToStates()
        {
            TGsGlobal.WStates.Parameter.Model1BeamLoad.Q = Q;
        }

        public override void StatesToLoad()
        {
            Q = TGsGlobal.WStates.Parameter.Model1BeamLoad.Q;
        }
    }
    
    /// <summary>
    /// Carries Q and a length L, and transfers both with Parameter.Model2BeamLoad.
    /// </summary>
    public class TModel2BeamLoad : TBeamLoad
    {
        public float Q = 5.0f;   //均布荷载标准值
        public float L;          //均布荷载长度
        public TModel2BeamLoad()
        {
            model = 2;
        }

        public override void LoadToStates()
        {
            TGsGlobal.WStates.Parameter.Model2BeamLoad.Q = Q;
            TGsGlobal.WStates.Parameter.Model2BeamLoad.L = L;
        }

        public override void StatesToLoad()
        {
            Q = TGsGlobal.WStates.Parameter.Model2BeamLoad.Q;
            L = TGsGlobal.WStates.Parameter.Model2BeamLoad.L;
        }
    }
    
    /// <summary>
    /// Carries two load and length pairs, and transfers all four with Parameter.Model3BeamLoad.
    /// </summary>
    public class TModel3BeamLoad : TBeamLoad
    {
        public float Q1 = 5.0f;  //均布荷载标准值1
        public float L1;         //均布荷载长度1
        public float Q2 = 5.0f;  //均布荷载标准值2
        public float L2 = 0.2f;  //均布荷载长度2
        public TModel3BeamLoad()
        {
            model = 3;
        }

        public override void LoadToStates()
        {
            TGsGlobal.WStates.Parameter.Model3BeamLoad.Q1 = Q1;
            TGsGlobal.WStates.Parameter.Model3BeamLoad.L1 = L1;
            TGsGlobal.WStates.Parameter.Model3BeamLoad.Q2 = Q2;
            TGsGlobal.WStates.Parameter.Model3BeamLoad.L2 = L2;
        }

        public override void StatesToLoad()
        {
            Q1 = TGsGlobal.WStates.Parameter.Model3BeamLoad.Q1;
            L1 = TGsGlobal.WStates.Parameter.Model3BeamLoad.L1;
            Q2 = TGsGlobal.WStates.Parameter.Model3BeamLoad.Q2;
            L2 = TGsGlobal.WStates.Parameter.Model3BeamLoad.L2;
        }
    }

    /// <summary>
    /// Carries one design value QD, and transfers it with Parameter.Model4BeamLoad.
    /// </summary>
    public class TModel4BeamLoad : TBeamLoad
    {
        public float QD = 5.0f;  //均布荷载设计值
        public TModel4BeamLoad()
        {
            model = 4;
        }
        public override void LoadToStates()
        {
            TGsGlobal.WStates.Parameter.Model4BeamLoad.QD = QD;
        }
        public override void StatesToLoad()
        {
            QD = TGsGlobal.WStates.Parameter.Model4BeamLoad.QD;
        }
    }

    /// <summary>
    /// Carries QD and a length L, and transfers both with Parameter.Model5BeamLoad.
    /// </summary>
    public class TModel5BeamLoad : TBeamLoad
    {
        public float QD = 5.0f;  //均布荷载设计值
        public float L;          //均布荷载长度
        public TModel5BeamLoad()
        {
            model = 5;
        }

        public override void LoadToStates()
        {
            TGsGlobal.WStates.Parameter.Model5BeamLoad.QD = QD;
            TGsGlobal.WStates.Parameter.Model5BeamLoad.L = L;
        }

        public override void StatesToLoad()
        {
            QD = TGsGlobal.WStates.Parameter.Model5BeamLoad.QD;
            L = TGsGlobal.WStates.Parameter.Model5BeamLoad.L;
        }
    }

    /// <summary>
    /// Carries two design value and length pairs, and transfers all four with
    /// Parameter.Model6BeamLoad.
    /// </summary>
    public class TModel6BeamLoad : TBeamLoad
    {
        public float QD1 = 5.0f;   //均布荷载设计值1
        public float L1;           //均布荷载长度1
        public float QD2 = 5.0f;   //均布荷载设计值2
        public float L2 = 0.2f;    //均布荷载长度2
        public TModel6BeamLoad()
        {
            model = 6;
        }

        public override void LoadToStates()
        {
            TGsGlobal.WStates.Parameter.Model6BeamLoad.QD1 = QD1;
            TGsGlobal.WStates.Parameter.Model6BeamLoad.L1 = L1;
            TGsGlobal.WStates.Parameter.Model6BeamLoad.QD2 = QD2;
            TGsGlobal.WStates.Parameter.Model6BeamLoad.L2 = L2;
        }

        public override void StatesToLoad()
        {
            QD1 = TGsGlobal.WStates.Parameter.Model6BeamLoad.QD1;
            L1 = TGsGlobal.WStates.Parameter.Model6BeamLoad.L1;
            QD2 = TGsGlobal.WStates.Parameter.Model6BeamLoad.QD2;
            L2 = TGsGlobal.WStates.Parameter.Model6BeamLoad.L2;
        }
    }

    //板的荷载模型
    public class TSlabLoad
    {
        /// <summary>
        /// Slab loads carry only the model number and two values. They have no transfer methods
        /// like the beam loads.
        /// </summary>
        public sbyte model;
        public float QC, QD;
        public TSlabLoad()
        {
        }

        public sbyte GetLoadType()
        {
            return model;
        }
    }
    
    //模型1
    public class TModel1SlabLoad : TSlabLoad
    {
        public TModel1SlabLoad()
        {
            model = 1;
        }
    }

    //模型2
    public class TModel2SlabLoad : TSlabLoad
    {
        public TModel2SlabLoad()
        {
            model = 2;
        }
    }
    
    //模型3
    public class TModel3SlabLoad : TSlabLoad
    {
        public TModel3SlabLoad()
        {
            model = 3;
        }
    }

    //模型4
    public class TModel4SlabLoad : TSlabLoad
    {
        public TModel4SlabLoad()
        {
            model = 4;
        }
    }
   
    //模型5
    public class TModel5SlabLoad : TSlabLoad
    {
        public TModel5SlabLoad()
        {
            model = 5;
        }
    }

    // 线的定义
    public class TLine
    {
        /// <summary>
        /// Subclasses set type (2 and 3 here), and Write puts it first in the stream.
        /// </summary>
        public sbyte type; //类型
        public Int16 number;  //个数 节点计算
        public Int16 num1, num2;  //点1 点2 序号
        public bool left, right;  //表示是否有截面变化;
        public TLine()
        {
            // -1 marks both point indexes as unset until Read or a caller fills them.
            num1 = -1; num2 = -1; number = 0;
        }
        /// <summary>
        /// The base Write writes nothing and the base Read consumes nothing while reporting
        /// success, so only subclasses have a stream format.
        /// </summary>
        public virtual void Write(BinaryWriter stream)
        { }

        public virtual bool Read(BinaryReader stream)
        { return true; }

        public sbyte GetLineType()
        {
            return type;
        }

        public virtual bool OnLine(float x, float y)
        { return false; }

        public virtual bool OnLine(float x, float y, float fAn)
        { return false; }

        /// <summary>
        /// The base gives a (0, 0) centre, a 0.2 by 0.5 section, a 0.2 width and no beam.
        /// Subclasses override only the members they support.
        /// </summary>
        public virtual void GetCPara(out float xcen, out float ycen)
        {
            xcen = 0.0f; ycen = 0.0f;
        }

        public virtual void GetBH(out float b, out float h)
        {
            b = 0.2f; h = 0.5f;
        }

        public virtual void SetBeam(TWBeam bm)
        { }

        public virtual float GetWide()
        {
            return 0.2f;
        }

        public virtual TWBeam GetBeam()
        {
            return null;
        }
    }

    //墙梁的段数据
    public class TBeamSeg : TLine
    {
        /// <summary>
        /// The segment refers to a beam through the beam field. GetWide falls back to 0.2 when no
        /// beam is set.
        /// </summary>
        public TWBeam beam;
        public TBeamSeg()
        {
            type = 2;
        }
        /// <summary>
        /// The layout is the type sbyte, the left and right flags as sbyte 1 or 0, and then num1
        /// and num2 as Int16. number is not written.
        /// </summary>
        public override void Write(BinaryWriter stream)
        {
            stream.Write(type);

            sbyte bl, br;
            if (left) bl = 1; else bl = 0;
            if (right) br = 1; else br = 0;
            stream.Write(bl);
            stream.Write(br);
            stream.Write(num1);
            stream.Write(num2);
        }

        /// <summary>
        /// Read starts at the left flag, not at the type byte Write put first. The caller must
        /// therefore have read the type already, and the stream must be positioned just after it.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            sbyte left1 = stream.ReadSByte();
            sbyte right1 = stream.ReadSByte();

            // Only the value 1 gives true, so any other stored flag value reads back as false.
            if (left1 == 1)
                left = true;
            else
                left = false;
            if (right1 == 1)
                right = true;
            else
                right = false;
            num1 = stream.ReadInt16();
            num2 = stream.ReadInt16();
            return true;
        }

        public override TWBeam GetBeam()
        {
            return beam;
        }
        public override void SetBeam(TWBeam bm)
        {
            beam = bm;
        }

        public override float GetWide()
        {
            if (beam != null)
                return beam.GetWidth();
            return 0.2f;
        }
    }

    /// <summary>
    /// Has the same fields and stream layout as TBeamSeg plus a centre point, which is written
    /// after the indexes as two 4-byte floats.
    /// </summary>
    public class TCBeamSeg : TLine
    {
        public float xcenter, ycenter;
        public TWBeam beam;
        public TCBeamSeg()
        {
            type = 3;
        }
        public override void Write(BinaryWriter stream)
        {
            stream.Write(type);

            sbyte bl, br;
            if (left) bl = 1; else bl = 0;
            if (right) br = 1; else br = 0;
            stream.Write(bl);
            stream.Write(br);
            stream.Write(num1);
            stream.Write(num2);

            stream.Write(xcenter);
            stream.Write(ycenter);
        }
        /// <summary>
        /// As with TBeamSeg, the type byte must already be consumed. The two centre floats are read
        /// last, matching Write's order.
        /// </summary>
        public override bool Read(BinaryReader stream)
        {
            sbyte left1 = stream.ReadSByte();
            sbyte right1 = stream.ReadSByte();

            if (left1 == 1)
                left = true;
            else
                left = false;
            if (right1 == 1)
                right = true;
            else
                right = false;
            num1 = stream.ReadInt16();
            num2 = stream.ReadInt16();

            xcenter = stream.ReadSingle();
            ycenter = stream.ReadSingle();
            return true;
        }
        /// <summary>
        /// Returns the stored centre. The base TLine returns (0, 0).
        /// </summary>
        public override void GetCPara(out float xcen, out float ycen)
        {
            xcen = xcenter; ycen = ycenter;
        }

        public override TWBeam GetBeam()
        {
            return beam;
        }

        public override void SetBeam(TWBeam bm)
        {
            beam = bm;
        }
        public override float GetWide()
        {
            if (beam != null)
                return beam.GetWidth();
            return 0.2f;
        }
    }
}
