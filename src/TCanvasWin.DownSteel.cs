/*
 * Builds and draws the text label for the bottom (下) longitudinal bars of a member, as part of
 * TCanvasWin. All three methods take up to three rows of bars: row 1 has an n11/d11 group and an
 * optional n12/d12 group, and then there are rows 2 and 3. Each group is written as its count,
 * then the text from GraphGroup.GetSteelNo(type), then its diameter, with "(-nn)" added when the
 * matching nn value is positive. When all rows share one diameter they collapse into a total
 * followed by the per-row counts; otherwise each group is written out in full. The finished string
 * goes to an anchored canvas draw call chosen by flag, whose height and length outputs land in
 * strpos.h and strpos.l. DrawDownSteel and DrawDownWaistSteel list rows 3, 2, 1 and use the
 * DrawOnU* calls, while DrawDownSteelForFound lists rows 1, 2, 3 and uses the DrawOnD* calls.
 */
using Autodesk.Revit.DB;
using System;
using System.Data.SQLite;
using System.Windows;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TCanvasWin
    {
        /// <summary>
        /// Builds the label with rows in the order row 3, row 2, row 1 and draws it with
        /// DrawOnULeft, DrawOnUMiddle or DrawOnURight for flag 1, 2 or 3. Any other flag builds the
        /// string but draws nothing, and strpos.h and strpos.l keep their previous values.
        /// </summary>
        public void DrawDownSteel(sbyte n11, sbyte d11, sbyte n12, sbyte d12, sbyte n2, sbyte d2,
                                  sbyte n3, sbyte d3,
                                  sbyte nn11, sbyte nn12, sbyte nn2, sbyte nn3,
                                  TStrPos strpos, sbyte flag, sbyte type)
        {
            // An empty row 1 means no label at all, even when n2 or n3 are nonzero. Nothing is
            // drawn and strpos is not written.
            if (n11 == 0)//下第1排钢筋为0
            {
                return;
            }
            //3排纵向钢筋
            string temp1 = "";
            string str;
            // n3 alone picks the layout. 0 means two rows, and any other value, negative ones
            // included, takes the three-row branch. nn3 and d3 are not read on this side.
            if (n3 == 0)//只有2排纵向钢筋
            {
                // Collapsing needs a single group in row 1 (n12 is 0), a nonzero row 2 and equal
                // diameters. d12 is not compared because n12 is 0. Writing S for the GetSteelNo
                // text, n11=4, d11=25, n2=2, d2=25 with every nn at 0 gives "6S25 2/4". The total
                // is int arithmetic because the sbyte operands are promoted, so 127+127 prints 254
                // rather than wrapping.
                if ((n12 == 0) && (n11 != 0) && (n2 != 0) && (d11 == d2))//2排相同
                {
                    // Four variants so that "(-nn)" follows only those counts whose nn is
                    // positive; zero or negative nn values print nothing. With nn2=1 and nn11=0
                    // the example becomes "6S25 2(-1)/4", and with both at 1 it becomes "6S25
                    // 2(-1)/4(-1)".
                    if ((nn2 > 0) && (nn11 > 0))
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                             n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                             d11, n2, nn2, n11, nn11);
                    else if (nn2 > 0)
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                              d11, n2, nn2, n11);
                    else if (nn11 > 0)
                        str = string.Format("{0}{1}{2} {3}/{4}(-{5})", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                              d11, n2, n11, nn11);
                    else
                        str = string.Format("{0}{1}{2} {3}/{4}", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                              d11, n2, n11);
                }
                else//不相同
                {
                    // This path is taken for mixed diameters, for a second row-1 group, or for an
                    // empty row 2. Each group is written out in full, with row 2 first when it is
                    // present.
                    if (n2 != 0)
                    {
                        if (nn2 > 0)
                            str = string.Format("{0}{1}{2}(-{3})", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d2, nn2);
                        else
                            str = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d2);
                        // The slash is added only after a printed row 2, so a missing row 2 leaves
                        // no leading separator.
                        str += "/";
                    }
                    else
                        str = "";
                    // Row 1's first group is always printed here, because n11 is known to be
                    // nonzero.
                    if (nn11 > 0)
                        temp1 = string.Format("{0}{1}{2}(-{3})", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11, nn11);
                    else
                        temp1 = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11);
                    str += temp1;
                    // The second row-1 group is joined with "+". For example, n11=3, d11=20,
                    // n12=2, d12=16, n2=0 gives "3S20+2S16", and adding n2=2, d2=25 gives
                    // "2S25/3S20+2S16".
                    if (n12 != 0)
                    {
                        str += "+";
                        if (nn12 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12, nn12);
                        else
                            temp1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12);
                        str += temp1;
                    }
                }
            }
            else//有3排纵向钢筋
            {
                // Three rows collapse only if d3 also matches d11. The counts are listed
                // n3/n2/n11, so n11=4, n2=2, n3=2, all d=25 and no nn gives "8S25 2/2/4".
                if ((n12 == 0) && (n11 != 0) && (n2 != 0) && (d11 == d2) && (d11 == d3))//3排相同
                {
                    // nn3 decides which set of four formats is used. A positive nn3 adds "(-nn3)"
                    // after the row 3 count, so nn3=1 in the example gives "8S25 2(-1)/2/4".
                    // Within each set, nn2 and nn11 choose the variant as in the two-row case.
                    if (nn3 <= 0)
                    {
                        if ((nn2 > 0) && (nn11 > 0))
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}(-{7})",
                                                 n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, n2, nn2, n11, nn11);
                        else if (nn2 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, n2, nn2, n11);
                        else if (nn11 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}/{5}(-{6})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, n2, n11, nn11);
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}/{5}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d11, n3, n2, n11);
                    }
                    else
                    {
                        if ((nn2 > 0) && (nn11 > 0))
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}(-{8})",
                                                 n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, nn3, n2, nn2, n11, nn11);
                        else if (nn2 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, nn3, n2, nn2, n11);
                        else if (nn11 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}(-{7})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, nn3, n2, n11, nn11);
                        else
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n3, nn3, n2, n11);
                    }
                }
                else//不相同
                {
                    // Mixed three-row layout. Row 3 is always printed, since n3 is nonzero in this
                    // branch, and it is always followed by "/" because row 1 comes after it.
                    str = "";
                    
                    if (nn3 > 0)
                        temp1 = string.Format("{0}{1}{2}(-{3})", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d3, nn3);
                    else
                        temp1 = string.Format("{0}{1}{2}", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d3);
                    str += temp1;
                    str += "/";
                    // An empty row 2 is skipped along with its slash, so n3=2, d3=20, n2=0, n11=4,
                    // d11=25 gives "2S20/4S25".
                    if (n2 != 0)
                    {
                        if (nn2 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d2, nn2);
                        else
                            temp1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d2);
                        temp1 += "/";
                        str += temp1;
                    }
                    if (nn11 > 0)
                        temp1 = string.Format("{0}{1}{2}(-{3})", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11, nn11);
                    else
                        temp1 = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11);
                    str += temp1;
                    // The second row-1 group is appended with "+" at the end, after row 1's first
                    // group, in the same way as the two-row case.
                    if (n12 != 0)
                    {
                        str += "+";
                        if (nn12 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12, nn12);
                        else
                            temp1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12);
                        str += temp1;
                    }
                }
            }
            // flag selects the left, middle or right U anchor, and 256 is passed unchanged to
            // every call. The drawn height and length come back through strpos.h and strpos.l.
            if (flag == 1)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            else if (flag == 2)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            else if (flag == 3)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
        }
        /// <summary>
        /// Takes the same inputs and follows the same branch structure as DrawDownSteel, but lists
        /// the rows in the order row 1, row 2, row 3. It draws through DrawOnDLeft, DrawOnDMiddle
        /// or DrawOnDRight; any flag other than 1, 2 or 3 draws nothing.
        /// </summary>
        public void DrawDownSteelForFound(sbyte n11, sbyte d11, sbyte n12, sbyte d12, sbyte n2, sbyte d2,
                                 sbyte n3, sbyte d3,
                                 sbyte nn11, sbyte nn12, sbyte nn2, sbyte nn3,
                                 TStrPos strpos, sbyte flag, sbyte type)
        {
            // Same early exit as DrawDownSteel: with an empty row 1 nothing is built or drawn.
            if (n11 == 0)//下第1排钢筋为0
            {
                return;
            }
            //3排纵向钢筋
            string temp1 = "";
            string str;
            // As before, only n3 being exactly 0 selects the two-row layout, and nn3 is not read
            // on this side.
            if (n3 == 0)//只有2排纵向钢筋
            {
                // Same collapse test, but the counts follow row 1 first. n11=4, n2=2, both d=25,
                // gives "6S25 4/2" here, where DrawDownSteel gives "6S25 2/4".
                if ((n12 == 0) && (n11 != 0) && (n2 != 0) && (d11 == d2))//2排相同
                {
                    // Each "(-nn)" stays attached to its own row's count, so nn11=1 and nn2=0
                    // gives "6S25 4(-1)/2".
                    if ((nn2 > 0) && (nn11 > 0))
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                             n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                             d11, n11, nn11, n2, nn2);
                    else if (nn2 > 0)
                        str = string.Format("{0}{1}{2} {3}/{4}(-{5})", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                              d11, n11, n2, nn2);
                    else if (nn11 > 0)
                        str = string.Format("{0}{1}{2} {3}(-{4})/{5}", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                              d11, n11, nn11, n2);
                    else
                        str = string.Format("{0}{1}{2} {3}/{4}", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                              d11, n11, n2);
                }
                else//不相同
                {

                    // Mixed two-row text is built in the order row 1, then the optional "+" group,
                    // then the optional "/" row 2. For example: "3S20+2S16/2S25".
                    str = "";
                    if (nn11 > 0)
                        temp1 = string.Format("{0}{1}{2}(-{3})", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11, nn11);
                    else
                        temp1 = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11);
                    str += temp1;
                    // The "+" group goes directly after row 1's first group and before any row 2
                    // text.
                    if (n12 != 0)
                    {
                        str += "+";
                        if (nn12 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12, nn12);
                        else
                            temp1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12);
                        str += temp1;
                    }
                    // Row 2 is optional here. When n2 is 0, the label ends with row 1 and has no
                    // trailing slash.
                    if (n2 != 0)
                    {
                        str += "/";
                        if (nn2 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d2, nn2);
                        else
                            temp1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d2);
                        str += temp1;
                    }
                }
            }
            else//有3排纵向钢筋
            {
                // Collapsed three-row text lists n11/n2/n3, so n11=4, n2=2, n3=2, all d=25 gives
                // "8S25 4/2/2".
                if ((n12 == 0) && (n11 != 0) && (n2 != 0) && (d11 == d2) && (d11 == d3))//3排相同
                {
                    // A positive nn3 chooses the formats that end with "(-nn3)"; nn3=1 gives "8S25
                    // 4/2/2(-1)".
                    if (nn3 <= 0)
                    {
                        if ((nn2 > 0) && (nn11 > 0))
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}",
                                                 n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, nn11, n2, nn2,n3);
                        else if (nn2 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, n2, nn2, n3);
                        else if (nn11 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, nn11, n2, n3);
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}/{5}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d11, n11, n2, n3);
                    }
                    else
                    {
                        if ((nn2 > 0) && (nn11 > 0))
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}(-{8})",
                                                 n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, nn11, n2, nn2, n3,nn3);
                        else if (nn2 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}(-{7})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, n2, nn2, n3, nn3);
                        else if (nn11 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}(-{7})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, nn11, n2, n3,nn3);
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}/{5}(-{6})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n11, n2, n3, nn3);
                    }
                }
                else//不相同
                {

                    // Mixed three-row text is row 1, the optional "+" group, the optional "/" row
                    // 2, and then "/" row 3. Row 3 is always present because n3 is nonzero here.
                    str = "";
                    if (nn11 > 0)
                        temp1 = string.Format("{0}{1}{2}(-{3})", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11, nn11);
                    else
                        temp1 = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d11);
                    str += temp1;
                    if (n12 != 0)
                    {
                        str += "+";
                        if (nn12 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12, nn12);
                        else
                            temp1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d12);
                        str += temp1;
                    }
                    if (n2 != 0)
                    {
                        if (nn2 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d2, nn2);
                        else
                            temp1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d2);

                        // The slash is added before the row 2 text, so it separates row 2 from the
                        // row 1 part that precedes it.
                        str += "/";
                        str += temp1;
                    }
                    if (nn3 > 0)
                        temp1 = string.Format("{0}{1}{2}(-{3})", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d3, nn3);
                    else
                        temp1 = string.Format("{0}{1}{2}", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                               d3);
                    // Row 3 always closes the label. An empty row 2 therefore gives "row1/row3",
                    // for example "4S25/2S20".
                    str += "/";
                    str += temp1;
                }
            }
            // These are the D-anchored counterparts of DrawDownSteel's calls, with the same 256
            // argument and the same outputs into strpos.h and strpos.l.
            if (flag == 1)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            else if (flag == 2)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            else if (flag == 3)
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
        }
        /// <summary>
        /// Builds the same bar text as DrawDownSteel and then adds the waist string. Waist is
        /// either appended on the same line or drawn as a separate second line below it, depending
        /// on ShowParameter.chBottomEveryLine. Unlike the other two methods, an empty row 1 does
        /// not return early.
        /// </summary>
        public void DrawDownWaistSteel(sbyte n11, sbyte d11, sbyte n12, sbyte d12, sbyte n2, sbyte d2,
                                      sbyte n3, sbyte d3,
                                      sbyte nn11, sbyte nn12, sbyte nn2, sbyte nn3,
                                      string waist,
                                      TStrPos strpos, sbyte flag, sbyte type)
        {
            float a;
            // a is read from ShowParameter.fStringLineInter. It is used both in the offset of the
            // second line and as the gap added to the combined height.
            a = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            string str = "";
            string temp1 = "";
            // When n11 is 0 the bar text stays empty. The empty-text check further on then sends
            // control down the single-line path, so only waist is drawn.
            if (n11 != 0)//下第1排钢筋不为0
            {
                if (n3 == 0)//只有2排纵向钢筋
                {
                    // The two-row collapse uses the same formats and count order as DrawDownSteel,
                    // with row 2's count before row 1's.
                    if ((n12 == 0) && (n11 != 0) && (n2 != 0) && (d11 == d2))//2排相同
                    {
                        if ((nn2 > 0) && (nn11 > 0))
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})",
                                                 n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                 d11, n2, nn2, n11, nn11);
                        else if (nn2 > 0)
                            str = string.Format("{0}{1}{2} {3}(-{4})/{5}", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                  d11, n2, nn2, n11);
                        else if (nn11 > 0)
                            str = string.Format("{0}{1}{2} {3}/{4}(-{5})", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                  d11, n2, n11, nn11);
                        else
                            str = string.Format("{0}{1}{2} {3}/{4}", n11 + n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                  d11, n2, n11);
                    }
                    else//不相同
                    {

                        // The mixed two-row layout matches DrawDownSteel: the optional row 2 with
                        // "/", then row 1, then the optional "+" group.
                        if (n2 != 0)
                        {
                            if (nn2 > 0)
                                str = string.Format("{0}{1}{2}(-{3})", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d2, nn2);
                            else
                                str = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d2);
                            str += "/";

                        }
                        else
                            str = "";

                        if (nn11 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d11, nn11);
                        else
                            temp1 = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d11);
                        str += temp1;
                        if (n12 != 0)
                        {
                            str += "+";
                            if (nn12 > 0)
                                temp1 = string.Format("{0}{1}{2}(-{3})", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d12, nn12);
                            else
                                temp1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d12);
                            str += temp1;
                        }




                    }
                }
                else//有3排纵向钢筋
                {
                    // The three-row collapse matches DrawDownSteel, listing n3/n2/n11, and nn3
                    // picks between the two sets of formats.
                    if ((n12 == 0) && (n11 != 0) && (n2 != 0) && (d11 == d2) && (d11 == d3))//3排相同
                    {
                        if (nn3 <= 0)
                        {
                            if ((nn2 > 0) && (nn11 > 0))
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}(-{7})",
                                                     n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, n2, nn2, n11, nn11);
                            else if (nn2 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}(-{5})/{6}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, n2, nn2, n11);
                            else if (nn11 > 0)
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}(-{6})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, n2, n11, nn11);
                            else
                                str = string.Format("{0}{1}{2} {3}/{4}/{5}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d11, n3, n2, n11);
                        }
                        else
                        {
                            if ((nn2 > 0) && (nn11 > 0))
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}(-{8})",
                                                     n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, nn3, n2, nn2, n11, nn11);
                            else if (nn2 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})/{7}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, nn3, n2, nn2, n11);
                            else if (nn11 > 0)
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}(-{7})", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, nn3, n2, n11, nn11);
                            else
                                str = string.Format("{0}{1}{2} {3}(-{4})/{5}/{6}", n11 + n2 + n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                     d11, n3, nn3, n2, n11);
                        }
                    }
                    else//不相同
                    {
                        // The mixed three-row text builds on the empty str from the declaration:
                        // row 3 and "/", then the optional row 2 and "/", then row 1 and the
                        // optional "+" group.
                        if (nn3 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d3, nn3);
                        else
                            temp1 = string.Format("{0}{1}{2}", n3, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d3);
                        str += temp1;
                        str += "/";
                        if (n2 != 0)
                        {
                            if (nn2 > 0)
                                temp1 = string.Format("{0}{1}{2}(-{3})", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d2, nn2);
                            else
                                temp1 = string.Format("{0}{1}{2}", n2, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d2);
                            temp1 += "/";
                            str += temp1;
                        }
                        if (nn11 > 0)
                            temp1 = string.Format("{0}{1}{2}(-{3})", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d11, nn11);
                        else
                            temp1 = string.Format("{0}{1}{2}", n11, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                   d11);
                        str += temp1;
                        if (n12 != 0)
                        {
                            str += "+";
                            if (nn12 > 0)
                                temp1 = string.Format("{0}{1}{2}(-{3})", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d12, nn12);
                            else
                                temp1 = string.Format("{0}{1}{2}", n12, TGsGlobal.WStates.GraphGroup.GetSteelNo(type),
                                                       d12);
                            str += temp1;
                        }


                    }
                }
            }
            // The single-line path is taken when chBottomEveryLine is 0 or when there is no bar
            // text. Waist is appended with no separator, so "6S25 2/4" and waist W give "6S25
            // 2/4W". This path never updates m_chLineNum, m_pfHs or m_pfLs.
            if ((TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0) || (str.Length <= 0))//每行单独书写标识
            {
                str += waist;
                if (flag == 1)
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                else if (flag == 2)
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                else if (flag == 3)
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
            }
            else
            {
                // Two-line path: the first line carries only the bar text and is drawn at the
                // strpos anchor.
                if (flag == 1)
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                else if (flag == 2)
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                else if (flag == 3)
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(strpos.x, strpos.y, str, out strpos.h, out strpos.l, 256);
                strpos.m_chLineNum = 1;
                strpos.m_pfHs[strpos.m_chLineNum - 1] = strpos.h;
                strpos.m_pfLs[strpos.m_chLineNum - 1] = strpos.l;
                // An empty waist leaves one recorded line, with strpos.h and strpos.l exactly as
                // the first draw returned them.
                if (waist.Length > 0)
                {
                    float xx, yy;
                    float hh = 0;
                    float ll = 0;
                    // The waist line is shifted from the first anchor by (a + fsize) * proportion,
                    // in direction fangle - 90 degrees converted to radians. With fangle 90 the
                    // angle is 0, giving xx = x + (a + fsize) * proportion and yy = y. With fangle
                    // 180 the shift is entirely along y.
                    xx = strpos.x + (a + fsize) * proportion * (float)System.Math.Cos((fangle - 90f) * 3.1415925f / 180f);
                    yy = strpos.y + (a + fsize) * proportion * (float)System.Math.Sin((fangle - 90f) * 3.1415925f / 180f);
                    // m_oShowNo2 is raised by 50 each time a separate waist line is drawn, before
                    // the draw call.
                    m_oShowNo2 += 50;
                    // The waist line uses the same anchor choice as the bar line. If flag is not
                    // 1, 2 or 3, hh and ll stay at their initial 0.
                    if (flag == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(xx, yy, waist, out hh, out ll, 256);
                    else if (flag == 2)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(xx, yy, waist, out hh, out ll, 256);
                    else if (flag == 3)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(xx, yy, waist, out hh, out ll, 256);
                    // The combined height is both lines plus one gap of a * proportion, and the
                    // length is the wider line. For example, h=10, hh=8, a=2 and proportion=1 give
                    // h=20.
                    strpos.h += (hh + a * proportion);
                    if (strpos.l < ll)
                        strpos.l = ll;
                    // The line count becomes 2, and the waist line's own height and length go into
                    // slot 1 for later use per line.
                    strpos.m_chLineNum++;
                    strpos.m_pfHs[strpos.m_chLineNum - 1] = hh;
                    strpos.m_pfLs[strpos.m_chLineNum - 1] = ll;

                }



            }
        }




    }
}
