/*
 * Builds the number text for a continuous beam made of several segments, refills and checks the
 * segments' reinforcement content, and tests whether another text box collides with the beam's
 * number label, its leader line or the segments. FindAPosOnBeam is the shared geometric step: from
 * a label position and length it finds the beam angle and a point on or near the beam, and reports
 * whether the label lies alongside, before the start or past the end. FillBeamNumberParam,
 * OverLap, OverLapNoBeamNo and GetBeamNoLine all call it. Each of them picks simnumpos when
 * numshow is zero and connumpos otherwise. Several steps call SizeToStates on a cell and then read
 * the result from the shared TGsGlobal.WStates.Parameter, so that call must come first.
 */
using Autodesk.Revit.DB;
using System;
using System.Linq;

namespace PrivoNia
{
    public partial class TContBeam : TWGraph
    {
        //填写连续梁图纸参数
        public string FillBeamNumberParam(Element pEle = null)
        {
            // Builds the number text, stores it in BeamNum, writes it and related marks to pEle
            // through ModEleProperty, and returns it. It returns an empty string when no segment
            // has a GBBeam or the continuous beam has no number cell. From FindAPosOnBeam only the
            // angle is used later, to choose the x or y letter.
            float x0, y0;
            float x1 = 0;
            float y1 = 0;
            float angle = 0;
            float XOnBeam = 0;
            float YOnBeam = 0;
            float BeamB = 0;
            float strl;

            // A numshow of zero takes position and length from simnumpos; any other value takes
            // them from connumpos.
            if (numshow == 0)
            {
                x0 = simnumpos.x;
                y0 = simnumpos.y;
                strl = simnumpos.l;
            }
            else
            {
                x0 = connumpos.x;
                y0 = connumpos.y;
                strl = connumpos.l;
            }

            // x0 and y0 are passed by reference and can come back moved along the beam when the
            // label lies before its start; this method ignores them and uses only angle.
            FindAPosOnBeam(strl, ref x0, ref y0,
                ref x1, ref y1, ref angle, ref XOnBeam, ref YOnBeam, ref BeamB);

            // BeamNum is cleared first, so an early return leaves it empty rather than holding an
            // earlier number.
            BeamNum = "";
            String temp;
            SByte cellType;
            TGBBeam gb = null;
            TLinkedListNode<TWBeam> tBeam = null;
            gb = null;
            // The scan stops at the first segment whose GBBeam is set. tBeam stays on that node
            // and is read again by both mirror checks below, so the break matters. If no segment
            // has one, the method returns before those checks.
            if ((BeamHead != null) && (BeamHead.First != null))
            {
                tBeam = BeamHead.First;
                do
                {//找到一个不是虚端的有板有次梁的梁段，用该梁段编号
                    if (tBeam.Value.GBBeam != null)
                    {
                        gb = tBeam.Value.GBBeam;
                        break;
                    }
                    tBeam = tBeam.Next;
                }
                while (tBeam != null);
            }
            if (gb == null)
            {
                return BeamNum;
            }
            // bXL is set only when all of these hold: Cell[0] of the continuous beam is of type 2,
            // the number cell is of type 3, 20 or 22, the text loaded from Cell[0] contains "A",
            // and BeamHead has exactly one segment. It turns the KL letters into XL, can restart
            // numbering at oXLBeamFirstNo, and suppresses both mirror marks and the span property.
            Boolean bXL = false;
            if (gb.GBContBeam != null && gb.GBContBeam.Cell[0] != null)
                if (gb.GBContBeam.Cell[0].GetCellType() == 2)
                {
                    // Without a number cell the method returns "" before the prefix or any
                    // property is written.
                    if (gb.GBContBeam.number == null)
                    {
                        return "";
                    }
                    cellType = gb.GBContBeam.number.GetCellType();
                    if (cellType == 3 || cellType == 20 || cellType == 22)
                    {
                        // SizeToStates loads the cell into TGsGlobal.WStates.Parameter, and the
                        // next line reads that text through MyString.str, so the call must come
                        // first.
                        gb.GBContBeam.Cell[0].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.MyString.str.Contains("A") && BeamHead.Count == 1)
                        {
                            bXL = true;
                        }
                    }
                }
            //梁镜像处理
            if (!bXL
                && tBeam.Value.leftright == 0  //左端
                && TGsGlobal.WStates.ShowParameter.szMirrorBeamNo.Length > 0)
            {
                // The mark before the number is written only as an element property, not into
                // BeamNum. This happens only when the segment found above is a left end (leftright
                // 0) and szMirrorBeamNo is not empty.
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁对称标记(编号前)", TGsGlobal.WStates.ShowParameter.szMirrorBeamNo, "");
            }

            // The prefix is added for every beam type. The LL and XL branches below reset BeamNum
            // back to this prefix for a type-22 cell, which drops the "W" just added.
            BeamNum += TGsGlobal.WStates.ShowParameter.szBeamNoBefore;

            // bLLLineNoHasHeng records whether a "-" was written after the letters. When it is
            // set, the padding step below adds no leading zero.
            bool bLLLineNoHasHeng = false;
            if (gb != null && gb.GBContBeam != null)
            {
                if (gb.GBContBeam.number == null)
                {
                    return "";
                }
                cellType = gb.GBContBeam.number.GetCellType();
                // Number cells of type 3, 20 and 22 get the letters and counters read through
                // MajorNum, JKMajorNum and WMajorNum. Type 22 adds "W" and type 20 adds "J" before
                // the letters. Types 14, 21 and 23 are handled further down.
                if (cellType == 3 || cellType == 20 || cellType == 22)
                {
                    // SizeToStates on the number cell is called before the counters in Parameter
                    // are read below.
                    gb.GBContBeam.number.SizeToStates();

                    if (cellType == 22)
                        BeamNum += "W";
                    else if (cellType == 20)
                        BeamNum += "J";

                    // m_chBeamType picks the letters: 1 gives "LL", 2 "KZL", 3 "TZL", and any
                    // other value "XL" when bXL holds and "KL" otherwise. Because of the reset, a
                    // type-22 LL beam reads prefix+"LL", while a type-22 KL beam keeps its W and
                    // reads prefix+"WKL".
                    if (gb.GBContBeam.m_chBeamType == 1)
                    {//连连梁
                        if (cellType == 22)
                            BeamNum = TGsGlobal.WStates.ShowParameter.szBeamNoBefore;
                        BeamNum += "LL";
                    }
                    else if (gb.GBContBeam.m_chBeamType == 2)
                    {//框支梁
                        BeamNum += "KZL";
                    }
                    else if (gb.GBContBeam.m_chBeamType == 3)
                    {//托柱梁
                        BeamNum += "TZL";
                    }
                    else
                    {//次连连
                        if (bXL)
                        {
                            if (cellType == 22)
                                BeamNum = TGsGlobal.WStates.ShowParameter.szBeamNoBefore;
                            BeamNum += "XL";
                        }
                        else
                        {
                            BeamNum += "KL";
                        }
                    }
                    // When chBeamNoForAxisNo is 1, the numeric part is replaced by "-" followed by
                    // the text of Cell[14] and then Cell[15]. Each cell is added only when it
                    // exists and is of type 2, so with neither present the text ends in a bare
                    // "-".
                    if (TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 1)
                    {
                        BeamNum += "-";
                        if (gb.Cell[14] != null && gb.Cell[14].GetCellType() == 2)
                        {
                            gb.Cell[14].SizeToStates();
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                        if (gb.Cell[15] != null && gb.Cell[15].GetCellType() == 2)
                        {
                            gb.Cell[15].SizeToStates();
                            BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                        }
                    }
                    else
                    {
                        // Otherwise the numeric part is built in order: an optional layer name, an
                        // optional "-", an optional x or y letter, then a sequence number taken
                        // from the Parameter counters and the FromNumber offsets.
                        int num = 0;
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                        {
                            String layername = "";
                            // GetFromJLayerName fills layername for the current stdlayer, and its
                            // text is appended unchanged.
                            TGsGlobal.WStates.GraphGroup.GetFromJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref layername, false);
                            BeamNum += layername;
                        }
                        if (gb.GBContBeam.m_chBeamType == 1)
                        {//连连梁
                            if (TGsGlobal.WStates.ShowParameter.chLBeamNoAddHeng == 1)
                            {
                                BeamNum += "-";
                                bLLLineNoHasHeng = true;
                            }
                            // LL beams count from oLLBeamFirstNo. For example, MajorNum.number 5
                            // and oLLBeamFirstNo 3 give 5 - 3 + 1 = 3. The outer check admits only
                            // types 3, 20 and 22, so one of the three branches always sets num.
                            if (cellType == 3)
                                num = TGsGlobal.WStates.Parameter.MajorNum.number - TGsGlobal.WStates.FromNumber.oLLBeamFirstNo + 1;
                            else if (cellType == 20)
                                num = TGsGlobal.WStates.Parameter.JKMajorNum.number - TGsGlobal.WStates.FromNumber.oLLBeamFirstNo + 1;
                            else if (cellType == 22)
                                num = TGsGlobal.WStates.Parameter.WMajorNum.number - TGsGlobal.WStates.FromNumber.oLLBeamFirstNo + 1;
                        }
                        else
                        {
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddHeng == 1)
                            {
                                bLLLineNoHasHeng = true;
                                BeamNum += "-";
                            }
                            // The letter follows the angle from FindAPosOnBeam. An angle strictly
                            // between 45 and 135 degrees, or strictly between 225 and 315, gives
                            // "y". Everything else gives "x", including exactly 45 or 135. For
                            // example, 90 gives "y" and 180 gives "x".
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddxy == 1)
                            {
                                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                                {
                                    BeamNum += "y";
                                }
                                else
                                {
                                    BeamNum += "x";
                                }
                            }
                            // XL beams restart from oXLBeamFirstNo only when chXBLNoFrom1 is 1.
                            // Otherwise they use the majorbeam offset like the other major beams:
                            // number 4 with majorbeam 1 gives 4, and with majorbeam 101 it gives
                            // 104.
                            if (TGsGlobal.WStates.ShowParameter.chXBLNoFrom1 == 1 && bXL != false)
                            {
                                if (cellType == 3)
                                    num = TGsGlobal.WStates.Parameter.MajorNum.number - TGsGlobal.WStates.FromNumber.oXLBeamFirstNo + 1;
                                else if (cellType == 20)
                                    num = TGsGlobal.WStates.Parameter.JKMajorNum.number - TGsGlobal.WStates.FromNumber.oXLBeamFirstNo + 1;
                                else if (cellType == 22)
                                    num = TGsGlobal.WStates.Parameter.WMajorNum.number - TGsGlobal.WStates.FromNumber.oXLBeamFirstNo + 1;
                            }
                            else
                            {
                                if (cellType == 3)
                                    num = TGsGlobal.WStates.Parameter.MajorNum.number + TGsGlobal.WStates.FromNumber.majorbeam - 1;
                                else if (cellType == 20)
                                    num = TGsGlobal.WStates.Parameter.JKMajorNum.number + TGsGlobal.WStates.FromNumber.majorbeam - 1;
                                else if (cellType == 22)
                                    num = TGsGlobal.WStates.Parameter.WMajorNum.number + TGsGlobal.WStates.FromNumber.majorbeam - 1;
                            }
                        }
                        // A leading zero is added only when the layer name was added and no "-"
                        // was written: num 7 becomes "07", so layer "3" gives "...307". Both other
                        // branches give plain num.ToString(), so 12 stays "12" and a dash
                        // suppresses the zero.
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                        {
                            if (num < 10 && !bLLLineNoHasHeng)
                            {
                                temp = "0";
                                temp += num.ToString();
                            }
                            else if (num < 100 && !bLLLineNoHasHeng)
                            {
                                temp = num.ToString();
                            }
                            else
                            {
                                temp = num.ToString();
                            }
                        }
                        else
                        {
                            temp = num.ToString();
                        }

                        BeamNum += temp;
                    }
                }
                // This check runs whether or not the major branch matched, and it reads the number
                // cell again. Types 14, 21 and 23 add the secondary letters: 21 gives "JL", while
                // 14 and 23 give just "L". The same axis-number, layer, dash and direction options
                // then apply as for major beams.
                if (gb.GBContBeam.number != null)
                {
                    cellType = gb.GBContBeam.number.GetCellType();
                    if (cellType == 14 || cellType == 21 || cellType == 23)
                    {
                        gb.GBContBeam.number.SizeToStates();

                        if (cellType != 23)
                        {
                            if (cellType == 21)
                                BeamNum += "J";
                        }

                        BeamNum += "L";
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoForAxisNo == 1)
                        {
                            BeamNum += "-";
                            if (gb.Cell[14] != null && gb.Cell[14].GetCellType() == 2)
                            {
                                gb.Cell[14].SizeToStates();
                                BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                            }
                            if (gb.Cell[15] != null && gb.Cell[15].GetCellType() == 2)
                            {
                                gb.Cell[15].SizeToStates();
                                BeamNum += TGsGlobal.WStates.Parameter.MyString.str;
                            }
                        }
                        else
                        {
                            int num;
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                            {
                                String layername = "";
                                TGsGlobal.WStates.GraphGroup.GetFromJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref layername, false);
                                BeamNum += layername;
                            }
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddHeng == 1)
                            {
                                bLLLineNoHasHeng = true;
                                BeamNum += "-";
                            }
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddxy == 1)
                            {
                                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                                {
                                    BeamNum += "y";
                                }
                                else
                                {
                                    BeamNum += "x";
                                }
                            }
                            // Secondary numbers always use the secondbeam offset. For example,
                            // SecondNum.number 2 with secondbeam 1 gives 2.
                            num = 0;
                            if (cellType == 14)
                                num = TGsGlobal.WStates.Parameter.SecondNum.number + TGsGlobal.WStates.FromNumber.secondbeam - 1;
                            else if (cellType == 21)
                                num = TGsGlobal.WStates.Parameter.JKSecondNum.number + TGsGlobal.WStates.FromNumber.secondbeam - 1;
                            else if (cellType == 23)
                                num = TGsGlobal.WStates.Parameter.WSecondNum.number + TGsGlobal.WStates.FromNumber.secondbeam - 1;

                            if (TGsGlobal.WStates.ShowParameter.chBeamNoAddLayerNo == 1)
                            {
                                if (num < 10 && !bLLLineNoHasHeng)
                                {
                                    temp = "0";
                                    temp += num.ToString();
                                }
                                else if (num < 100 && !bLLLineNoHasHeng)
                                {
                                    temp = num.ToString();
                                }
                                else
                                {
                                    temp = num.ToString();
                                }
                            }
                            else
                            {
                                temp = num.ToString();
                            }
                            BeamNum += temp;
                        }
                    }
                    // Unless bXL holds, the text loaded from Cell[0] is written as the "连续梁跨数"
                    // property. For LL beams (m_chBeamType 1) this is skipped when the second
                    // character of that text is '1'.
                    if (!bXL && gb.GBContBeam.Cell[0] != null && gb.GBContBeam.Cell[0].GetCellType() == 2)
                    {
                        gb.GBContBeam.Cell[0].SizeToStates();

                        if (!(gb.GBContBeam.m_chBeamType == 1 && TGsGlobal.WStates.Parameter.MyString.str[1] == '1'))
                            TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁跨数", TGsGlobal.WStates.Parameter.MyString.str, "");
                    }
                }
            }

            // Like the mark before the number, the mark after it only becomes a property, for a
            // left-end segment and a non-empty szMirrorBeamNoAfter. BeamNum is unchanged.
            if (!bXL && tBeam.Value.leftright == 0  //左端
                && TGsGlobal.WStates.ShowParameter.szMirrorBeamNoAfter.Length > 0)
            {
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁对称标记(编号后)", TGsGlobal.WStates.ShowParameter.szMirrorBeamNoAfter, "");
            }

            { //图上编号文字替换0
                // The finished text is written to pEle as "连续梁编号" on every path that reaches here,
                // even when BeamNum holds only the prefix.
                TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "连续梁编号", BeamNum, "");
            }
            return BeamNum;
        }


        /// <summary>
        /// Refills reinforcement content for all segments, using the GBBeam of the first segment
        /// that has one; without such a segment nothing happens. First it clears Cell[24] and
        /// Cell[27] on every GBBeam of the continuous beam. Next each segment fills its own
        /// content, then steel is checked. The three passes run one after another, so
        /// CheckBeamSteel never runs before every segment has been filled.
        /// </summary>
        public void FillContent(SByte num45, SByte type45, SByte diam45)
        {
            if ((BeamHead != null) && (BeamHead.First != null))
            {
                TLinkedListNode<TWBeam> tBeam;
                TGBBeam gb = null;
                tBeam = BeamHead.First;
                do
                {//找到一个不是虚端的有板有次梁的梁段，用该梁段编号
                    if (tBeam.Value.GBBeam != null)
                    {
                        gb = tBeam.Value.GBBeam;
                        break;
                    }
                    tBeam = tBeam.Next;
                }
                while (tBeam != null);
                if (gb == null)
                {
                    return;
                }
                // This needs the found GBBeam to have a GBContBeam whose GBBeamHead has at least
                // one node, because the do/while reads First before testing for null.
                TLinkedListNode<TGBBeam> tgbBeam = gb.GBContBeam.GBBeamHead.First;
                do
                {
                    if (tgbBeam.Value.Cell[24] != null)
                    {
                        tgbBeam.Value.Cell[24] = null;
                    }
                    if (tgbBeam.Value.Cell[27] != null)
                    {
                        tgbBeam.Value.Cell[27] = null;
                    }
                    tgbBeam = tgbBeam.Next;
                }
                while (tgbBeam != null);
                tBeam = BeamHead.First;
                do
                {
                    // Each segment receives the three settings together with the full BeamHead
                    // list and its own node in that list.
                    tBeam.Value.FillContent(num45, type45, diam45, BeamHead, tBeam);
                    tBeam = tBeam.Next;
                }
                while (tBeam != null);
                tBeam = BeamHead.First;
                do
                {
                    // Steel is checked only on segments that have a GBBeam and an isbeam of zero
                    // or more; segments with a negative isbeam are skipped.
                    if (tBeam.Value.GBBeam != null && tBeam.Value.isbeam >= 0)
                    {
                        tBeam.Value.GBBeam.CheckBeamSteel(tBeam.Value, 0);
                    }
                    tBeam = tBeam.Next;
                }
                while (tBeam != null);
            }
        }

        /// <summary>
        /// Every segment whose GBBeam equals gbb1 is pointed at gbb2 instead. Segments holding any
        /// other value are left as they are.
        /// </summary>
        public void ChangeGBBeam(TGBBeam gbb1, TGBBeam gbb2)
        {
            if ((BeamHead != null) && (BeamHead.First != null))
            {
                TLinkedListNode<TWBeam> tBeam = BeamHead.First;
                do
                {
                    if (tBeam.Value.GBBeam == gbb1)
                        tBeam.Value.GBBeam = gbb2;
                    tBeam = tBeam.Next;
                }
                while (tBeam != null);
            }
        }

        /// <summary>
        /// On entry x1,y1 hold the label position and fStrLen its length. On return x2,y2 and
        /// fXOnBeam,fYOnBeam hold points on or near the beam, ang holds the beam angle in degrees,
        /// and fBeamB a segment width. The result is 0 when the label lies alongside the beam or no
        /// case applies. It is 1 when the label lies before the start, in which case x1,y1 have
        /// been pushed forward along the beam. It is 2 when the label lies past the end.
        /// </summary>
        public SByte FindAPosOnBeam(float fStrLen, ref float x1, ref float y1, ref float x2, ref float y2, ref float ang,
            ref float fXOnBeam, ref float fYOnBeam, ref float fBeamB)
        {
            TLinkedListNode<TWBeam> tBeam;
            float tempx, tempy;
            float ang1;
            float tempfangle;
            float temp;
            float x, y;
            SByte flag;
            flag = 3;
            // The defaults are width 0.2, angle 0, and both output points equal to the label
            // position; they stand wherever no later step overwrites them. A length below 0.5 is
            // raised to 0.5.
            fBeamB = 0.2f;
            if (fStrLen < 0.5)
                fStrLen = 0.5f;
            x2 = x1;
            y2 = y1;
            ang = 0;
            tempfangle = 0;
            ang1 = tempfangle;
            tempy = ang1;
            tempx = tempy;
            fXOnBeam = x1;
            fYOnBeam = y1;
            tBeam = BeamHead.First;
            // BeamHead must have a first node here. The first segment whose CrossBeam accepts the
            // label point supplies the point, angle and width, and later segments are not asked.
            do
            {
                if (tBeam.Value.CrossBeam(x1, y1, ref tempx, ref tempy, ref ang1))
                {
                    x2 = tempx;
                    y2 = tempy;
                    fXOnBeam = x2; fYOnBeam = y2;
                    ang = ang1;
                    flag = 0;
                    fBeamB = tBeam.Value.GetWidth();
                    break;
                }
                tBeam = tBeam.Next;
            }
            while (tBeam != null);
            // When no segment crosses, the beam is treated as one straight axis through the outer
            // ends of its first and last segments. This only happens when neither of those
            // segments' first line is of type 3; otherwise the defaults stand and 0 is returned.
            if (flag == 3)
            {
                {
                    fBeamB = BeamHead.First.Value.GetWidth();
                    SByte htype, tptype;
                    htype = BeamHead.First.Value.LineHead.First.Value.GetLineType();
                    tptype = BeamHead.Last.Value.LineHead.First.Value.GetLineType();
                    if (htype != 3 && tptype != 3)
                    {
                        float hx1, hy1, hx2, hy2;
                        float tx1, ty1, tx2, ty2;
                        float firstx, firsty, lastx, lasty;
                        float fangle;
                        // Each end point is the midpoint of innerpoint1 and innerpoint2 at index 0
                        // or 1. This gives the centreline ends of the first segment (h) and the
                        // last segment (t).
                        hx1 = 0.5f * (BeamHead.First.Value.innerpoint1[0].x + BeamHead.First.Value.innerpoint2[0].x);
                        hy1 = 0.5f * (BeamHead.First.Value.innerpoint1[0].y + BeamHead.First.Value.innerpoint2[0].y);
                        hx2 = 0.5f * (BeamHead.First.Value.innerpoint1[1].x + BeamHead.First.Value.innerpoint2[1].x);
                        hy2 = 0.5f * (BeamHead.First.Value.innerpoint1[1].y + BeamHead.First.Value.innerpoint2[1].y);
                        fangle = TGsGlobal.GetAngle(hx1, hy1, hx2, hy2);
                        tx1 = 0.5f * (BeamHead.Last.Value.innerpoint1[0].x + BeamHead.Last.Value.innerpoint2[0].x);
                        ty1 = 0.5f * (BeamHead.Last.Value.innerpoint1[0].y + BeamHead.Last.Value.innerpoint2[0].y);
                        tx2 = 0.5f * (BeamHead.Last.Value.innerpoint1[1].x + BeamHead.Last.Value.innerpoint2[1].x);
                        ty2 = 0.5f * (BeamHead.Last.Value.innerpoint1[1].y + BeamHead.Last.Value.innerpoint2[1].y);
                        firstx = hx1;
                        firsty = hy1;
                        lastx = hx1;
                        lasty = hy1;

                        // The first segment's angle decides how the outer ends are chosen. Within
                        // 45 degrees of 0, 180 or 360, the smallest and largest x win; otherwise
                        // the smallest and largest y. For example, at 10 degrees, ends at x 0, 4,
                        // 6 and 10 give first x 0 and last x 10.
                        if ((Math.Abs(fangle) < 45)
                            || (Math.Abs(fangle - 180) < 45)
                            || (Math.Abs(fangle - 360) < 45))
                        {
                            if (firstx > hx2)
                            {
                                firstx = hx2;
                                firsty = hy2;
                            }
                            if (firstx > tx1)
                            {
                                firstx = tx1;
                                firsty = ty1;
                            }
                            if (firstx > tx2)
                            {
                                firstx = tx2;
                                firsty = ty2;
                            }

                            if (lastx < hx2)
                            {
                                lastx = hx2;
                                lasty = hy2;
                            }
                            if (lastx < tx1)
                            {
                                lastx = tx1;
                                lasty = ty1;
                            }
                            if (lastx < tx2)
                            {
                                lastx = tx2;
                                lasty = ty2;
                            }
                        }
                        else
                        {
                            if (firsty > hy2)
                            {
                                firstx = hx2;
                                firsty = hy2;
                            }
                            if (firsty > ty1)
                            {
                                firstx = tx1;
                                firsty = ty1;
                            }
                            if (firsty > ty2)
                            {
                                firstx = tx2;
                                firsty = ty2;
                            }

                            if (lasty < hy2)
                            {
                                lastx = hx2;
                                lasty = hy2;
                            }
                            if (lasty < ty1)
                            {
                                lastx = tx1;
                                lasty = ty1;
                            }
                            if (lasty < ty2)
                            {
                                lastx = tx2;
                                lasty = ty2;
                            }
                        }

                        // tx1,ty1 is one unit from the label at right angles to the axis. Together
                        // with the label it defines the perpendicular that GetRatio drops onto the
                        // axis.
                        fangle = TGsGlobal.GetAngle(firstx, firsty, lastx, lasty);
                        tx1 = x1 + (float)Math.Cos((fangle + 90) * 3.1415925f / 180f);
                        ty1 = y1 + (float)Math.Sin((fangle + 90) * 3.1415925f / 180f);
                        // Angles above 92 and up to 272 are turned by 180 degrees and the two ends
                        // swapped. The axis angle therefore ends in 0 to 92, or above 272 and
                        // below 360. For example, 180 becomes 0, and 100 becomes -80 and then 280.
                        if (fangle > 92 && fangle <= 272)
                        {
                            fangle = fangle - 180;
                            if (fangle < 0)
                                fangle += 360;
                            tx2 = firstx;
                            ty2 = firsty;
                            firstx = lastx;
                            firsty = lasty;
                            lastx = tx2;
                            lasty = ty2;
                        }

                        ang = fangle;
                        // A ratio from zero to one, with a small tolerance at each end, means the
                        // foot lies between the two ends. It is then taken as the point on the
                        // beam at that ratio.
                        if ((temp = TGsGlobal.GetRatio(firstx, firsty, lastx, lasty,
                             tx1, ty1, x1, y1)) > -0.00001 && temp < 1.00001)
                        {
                            x2 = firstx + temp * (lastx - firstx);
                            y2 = firsty + temp * (lasty - firsty);
                            fXOnBeam = x2; fYOnBeam = y2;
                            flag = 0;
                        }
                        else
                        {
                            // Outside the ends, x,y is the unit direction of the axis, tempx is
                            // the label's signed distance along it from the first end, and tempy
                            // below is the axis length.
                            x = (float)Math.Cos(ang * 3.1415925f / 180f);
                            y = (float)Math.Sin(ang * 3.1415925f / 180f);
                            tempx = (x1 - firstx) * x +
                             (y1 - firsty) * y;
                            // A label at or before the start is pushed forward by fStrLen and flag
                            // 1 is returned. For example, with the axis from (0,0) to (10,0),
                            // label (-1,1) and fStrLen 2, the label moves to (1,1). Then tempx +
                            // fStrLen = 1 lies inside 0..10, so the point on the beam is (1,0).
                            if (tempx <= 0)
                            {
                                flag = 1;
                                x1 += fStrLen * x;
                                y1 += fStrLen * y;

                                tempy = (lastx - firstx) * x + (lasty - firsty) * y;
                                if (tempx + fStrLen > 0 &&
                                  tempx + fStrLen < tempy)
                                {
                                    x2 = firstx + (tempx + fStrLen) * x;
                                    y2 = firsty + (tempx + fStrLen) * y;
                                    fXOnBeam = x2; fYOnBeam = y2;
                                }
                                else
                                {
                                    // If the pushed label is still outside the axis, the returned
                                    // point is the pushed label itself. The point on the beam is
                                    // the axis midpoint when the axis is shorter than
                                    // 0.01*proportion in both x and y. Otherwise it lies
                                    // 0.004*proportion past the first end. For example, label
                                    // (-3,1) in the example above gives x 0.004*proportion.
                                    x2 = x1;
                                    y2 = y1;
                                    if (Math.Abs(lastx - firstx) < 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                                        && Math.Abs(lasty - firsty) < 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion)
                                    {
                                        fXOnBeam = 0.5f * (firstx + lastx);
                                        fYOnBeam = 0.5f * (firsty + lasty);
                                    }
                                    else
                                    {
                                        fXOnBeam = firstx + 0.004f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * x;
                                        fYOnBeam = firsty + 0.004f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * y;
                                    }
                                }

                            }
                            else
                            {
                                // A label at or beyond the axis length gives flag 2 and the last
                                // segment's width. The point on the beam is 0.004*proportion back
                                // from the last end, or the midpoint for a tiny axis. A distance
                                // strictly between 0 and the length leaves flag at 3.
                                tempy = (lastx - firstx) * x + (lasty - firsty) * y;
                                if (tempx >= tempy)
                                {
                                    flag = 2;
                                    fBeamB = BeamHead.Last.Value.GetWidth();
                                    if (Math.Abs(lastx - firstx) < 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                                        && Math.Abs(lasty - firsty) < 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion)
                                    {
                                        fXOnBeam = 0.5f * (firstx + lastx);
                                        fYOnBeam = 0.5f * (firsty + lasty);
                                    }
                                    else
                                    {
                                        fXOnBeam = lastx - 0.004f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * x;
                                        fYOnBeam = lasty - 0.004f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * y;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Flag 3 means no case matched and is reported as 0, so callers only ever see 0, 1 or
            // 2.
            if (flag == 3)
            {
                flag = 0;
            }
            return flag;
        }

        /// <summary>
        /// Forwards the hide request to every segment; a missing or empty list does nothing.
        /// </summary>
        public void HideSect()
        {
            if ((BeamHead != null) && (BeamHead.First != null))
            {
                foreach (TWBeam tBeam in BeamHead)
                {
                    tBeam.HideSect();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any segment says the box at x,y with height h and length l needs
        /// an overlap test, and false for a missing or empty list. Both overlap methods below
        /// return false early when this is false.
        /// </summary>
        public bool NeedJudgeOverLap(float x, float y, float h, float l)
        {
            if ((BeamHead != null) && (BeamHead.First != null))
            {
                foreach (TWBeam tBeam in BeamHead)
                {
                    if (tBeam.NeedJudgeOverLap(x, y, h, l))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests whether a text box collides with this beam's number label, its leader line or any
        /// segment. The box is at x,y with height h, length l and direction cosangle, sinangle.
        /// Nothing overlaps when the first segment has no GBBeam, or when the layer for the beam's
        /// class and direction is hidden.
        /// </summary>
        public override bool OverLap(TStrPos tempp, float x, float y, float h, float l,
                                     float cosangle, float sinangle)
        {
            float x0, y0, x1 = 0, y1 = 0;
            TWBeam wb;
            SByte flag;
            float angle = 0, xOnBeam = 0, yOnBeam = 0, beamw = 0;
            float tx, ty;
            String bnumber;
            TLinkedListNode<TWBeam> tWB;
            float fLineX1 = 0, fLineY1 = 0, fLineX2 = 0, fLineY2 = 0;
            SByte type;
            float fStrLen;
            // BeamHead must have a first node here, and only that segment's GBBeam is checked.
            tWB = BeamHead.First;
            wb = tWB.Value;
            if (wb.GBBeam == null)
                return false;
            if (!NeedJudgeOverLap(x, y, h, l))
                return false;

            if (numshow == 0)
            {
                x0 = simnumpos.x;
                y0 = simnumpos.y;
                fStrLen = simnumpos.l;
            }
            else
            {
                x0 = connumpos.x;
                y0 = connumpos.y;
                fStrLen = connumpos.l;
            }
            //连连次连分别判断
            flag = FindAPosOnBeam(fStrLen, ref x0, ref y0,
                ref x1, ref y1, ref angle, ref xOnBeam, ref yOnBeam, ref beamw);
            // The flag and the possibly pushed x0,y0 from FindAPosOnBeam are kept for the
            // connumpos test below. The beam is classed by the text from GetBeamNumber: text
            // containing KL, LL, KZL, TZL or XL counts as major, anything else as secondary.
            bnumber = GetBeamNumber(0f);
            if (bnumber.Contains("KL") || bnumber.Contains("LL") || bnumber.Contains("KZL") || bnumber.Contains("TZL") || bnumber.Contains("XL"))
            {//主梁
                // This is the same angle test as the x/y letter and picks the y layer. When the
                // layer for this class and direction has bShow unset, the method returns false.
                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                {//y向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow)
                        return false;
                }
                else
                {//x向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow)
                        return false;
                }
            }
            else
            {
                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                {//y向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow)
                        return false;
                }
                else
                {//x向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow)
                        return false;
                }
            }
            // When tempp is simnumpos itself, the answer is false without further checks.
            // Otherwise simnumpos is tested with type 2.
            if (numshow == 0)
            {
                if (tempp == simnumpos)
                    return false;
                if (simnumpos.OverLap(angle, 2, x, y, h, l, cosangle, sinangle))
                {
                    return true;
                }
            }
            else if (tempp != connumpos)
            {
                // For flag 1, connumpos is moved to the pushed x0,y0 for a type-3 test and
                // restored on both outcomes, so its stored position is unchanged when the method
                // returns. Other flags test the stored position with type 1.
                if (flag == 1)
                {
                    tx = connumpos.x;
                    ty = connumpos.y;
                    connumpos.x = x0;
                    connumpos.y = y0;
                    type = 3;
                }
                else
                {
                    type = 1;
                    tx = 0;
                    ty = 0;
                }
                if (connumpos.OverLap(angle, type, x, y, h, l, cosangle, sinangle))
                {
                    if (type == 3)
                    {
                        connumpos.x = tx;
                        connumpos.y = ty;
                    }
                    return true;
                }
                if (type == 3)
                {
                    connumpos.x = tx;
                    connumpos.y = ty;
                }
                // The leader line is tested only when GetBeamNoLine returns 1. It is treated as a
                // strip 0.02 wide, of length a and angle an, centred on the line's midpoint, with
                // type 4.
                if (GetBeamNoLine(connumpos.x, connumpos.y, ref fLineX1, ref fLineY1,
                    ref fLineX2, ref fLineY2) == 1)
                {
                    float a = (float)Math.Sqrt((fLineX1 - fLineX2) * (fLineX1 - fLineX2) +
                        (fLineY1 - fLineY2) * (fLineY1 - fLineY2));
                    float an = TGsGlobal.GetAngle(fLineX1, fLineY1, fLineX2, fLineY2);
                    if (TGsGlobal.WStates.GraphGroup.OverLap(0.5f * (fLineX1 + fLineX2),
                        0.5f * (fLineY1 + fLineY2),
                        0.02f, a, an,
                        4, x, y, h, l, cosangle, sinangle))
                    {
                        return true;
                    }
                }
            }

            // When connumpos is in use, every segment is asked as well, even when tempp is
            // connumpos itself. In simnumpos mode the segments are not checked.
            if ((numshow != 0) && (BeamHead != null) && (BeamHead.First != null))
            {
                foreach (TWBeam tBeam in BeamHead)
                {
                    if (tBeam.OverLap(tempp, x, y, h, l, cosangle, sinangle))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Computes the leader line between the label at x,y and the beam, returning its ends in
        /// fLineX1..fLineY2. The result is 0 for no line, which happens in simnumpos mode when
        /// chAllBeamNoHasLine is 0. It is 1 for simnumpos lines, for flag 0 and for a label away
        /// from the beam point. It is 2 for the remaining connumpos cases, whose line starts at
        /// fXOnBeam. OverLap tests the line only when the result is 1.
        /// </summary>
        public SByte GetBeamNoLine(float x, float y, ref float fLineX1, ref float fLineY1, ref float fLineX2, ref float fLineY2)
        {
            float x0, y0;

            float x1 = 0;
            float y1 = 0;
            float x2, y2;

            float angle = 0;
            float xOnBeam = 0;
            float yOnBeam = 0;
            float beamw = 0;
            float strl;

            float tempx, tempy;
            SByte flag;

            float oblique;
            float pos;

            // inter (fStringLineInter) is multiplied by CanvasWin.proportion wherever it is used
            // below.
            float inter = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            if (numshow == 0)
            {
                x0 = x;
                y0 = y;
                strl = simnumpos.l;
            }
            else
            {
                x0 = x;
                y0 = y;
                strl = connumpos.l;
            }
            //连连梁，个别超长的，被倒换了，需重新判断
            flag = FindAPosOnBeam(strl, ref x0, ref y0,
                ref x1, ref y1, ref angle, ref xOnBeam, ref yOnBeam, ref beamw);

            // Only the length comes from the stored label; the position is the x,y passed in, and
            // FindAPosOnBeam may push x0,y0 forward when it returns flag 1.
            if (numshow == 0)
            {
                if (TGsGlobal.WStates.ShowParameter.chAllBeamNoHasLine == 0)
                {
                    return 0;
                }
                // oblique and pos hold the cosine and sine of the beam angle. The point on the
                // beam returned in x1,y1 becomes the base of the beam line.
                oblique = (float)Math.Cos(angle * 3.1415925f / 180f);
                pos = (float)Math.Sin(angle * 3.1415925f / 180f);
                xOnBeam = x1;
                yOnBeam = y1;

                // tempx,tempy is the label position moved along the beam by half the label length
                // plus the gap: forwards for flag 1, backwards otherwise. x1,y1 is then that point
                // shifted by the label height at the angle minus 90 degrees.
                if (flag == 1)
                {//在梁左侧
                    tempx = x + (0.5f * simnumpos.l + inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * oblique;
                    tempy = y + (0.5f * simnumpos.l + inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * pos;
                }
                else
                {//在梁右侧
                    tempx = x - (0.5f * simnumpos.l + inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * oblique;
                    tempy = y - (0.5f * simnumpos.l + inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * pos;
                }
                x1 = tempx + simnumpos.h * pos;
                y1 = tempy - simnumpos.h * oblique;

                fLineX2 = 0; fLineY2 = 0;
                //求交点
                TGsGlobal.LineCrossPoint(tempx, tempy, tempx - pos, tempy + oblique,
                    xOnBeam, yOnBeam, xOnBeam + oblique, yOnBeam + pos,
                    ref fLineX2, ref fLineY2);
                // The perpendicular through tempx,tempy is crossed with the beam line to get the
                // foot fLineX2,fLineY2. The line then runs from that foot to whichever of
                // tempx,tempy and x1,y1 is farther from it. For example, with the foot 1 from
                // tempx and 1.5 from x1, the line ends at x1.
                if ((fLineX2 - tempx) * (fLineX2 - tempx)
                + (fLineY2 - tempy) * (fLineY2 - tempy) >
                (fLineX2 - x1) * (fLineX2 - x1)
                + (fLineY2 - y1) * (fLineY2 - y1))
                {
                    fLineX1 = fLineX2; fLineY1 = fLineY2; fLineX2 = tempx; fLineY2 = tempy;
                }
                else
                {
                    fLineX1 = fLineX2; fLineY1 = fLineY2; fLineX2 = x1; fLineY2 = y1;
                }
                return 1;
            }
            else
            {
                // In connumpos mode, tempx,tempy starts at the possibly pushed label and moves one
                // gap along the beam: backwards for flag 1, forwards otherwise.
                tempx = x0;
                tempy = y0;
                oblique = inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                      * (float)Math.Cos(angle * 3.1415925f / 180f);
                pos = inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                      * (float)Math.Sin(angle * 3.1415925f / 180f);
                if (flag == 1)
                {//左侧有梁，数字横向空间右移
                    tempx -= oblique;
                    tempy -= pos;
                }
                else
                {//右侧有梁，数字横向空间左移
                    tempx += oblique;
                    tempy += pos;
                }
                // The next steps move tempx,tempy across the beam, at the angle minus 90 degrees,
                // past all m_chLineNum text lines. Each line takes a font height beamAg plus a
                // gap. For example, 3 lines with beamAg 0.3, gap 0.1 and proportion 1 give a shift
                // of 2 × 0.4 + 0.3 = 1.1.
                oblique = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                      * (float)Math.Cos((angle - 90) * 3.1415925f / 180f);
                x2 = inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                    * (float)Math.Cos((angle - 90) * 3.1415925f / 180f);
                pos = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                      * (float)Math.Sin((angle - 90) * 3.1415925f / 180f);
                y2 = inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                    * (float)Math.Sin((angle - 90) * 3.1415925f / 180f);

                tempx += (connumpos.m_chLineNum - 1) * (oblique + x2);
                tempy += (connumpos.m_chLineNum - 1) * (pos + y2);
                tempx += oblique;
                tempy += pos;


                // oblique and pos are reused as a step of one gap backwards along the beam, so
                // subtracting them moves forwards.
                oblique = -inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                          * (float)Math.Cos(angle * 3.1415925f / 180f);
                pos = -inter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion
                      * (float)Math.Sin(angle * 3.1415925f / 180f);
                // With flag 0 the line starts at the point on the beam, x1,y1. It ends at
                // whichever of the text end and the label x0,y0 is farther from that point. When
                // the text end is chosen, it is taken one gap back along the beam.
                if (flag == 0)
                {//下侧有梁，应画弯折线
                    if ((x1 - tempx) * (x1 - tempx)
                    + (y1 - tempy) * (y1 - tempy) >
                    (x0 - x1) * (x0 - x1)
                    + (y0 - y1) * (y0 - y1))
                    {
                        fLineX1 = x1;
                        fLineY1 = y1;
                        fLineX2 = tempx + oblique;
                        fLineY2 = tempy + pos;
                    }
                    else
                    {
                        fLineX1 = x1;
                        fLineY1 = y1;
                        fLineX2 = x0;
                        fLineY2 = y0;
                    }

                    return 1;
                }
                else if (Math.Abs(x0 - x1) > 0.01f || Math.Abs(y0 - y1) > 0.01f)
                {//有箭头				
                    // A label more than 0.01 from the point on the beam in x or y uses the same
                    // farther-point choice. The difference is that for flag 1 the text end is
                    // taken one gap forwards instead of back.
                    if ((x1 - tempx) * (x1 - tempx)
                    + (y1 - tempy) * (y1 - tempy) >
                    (x0 - x1) * (x0 - x1)
                    + (y0 - y1) * (y0 - y1))
                    {
                        if (flag == 1)
                        {
                            fLineX1 = x1;
                            fLineY1 = y1;
                            fLineX2 = tempx - oblique;
                            fLineY2 = tempy - pos;
                        }
                        else
                        {
                            fLineX1 = x1;
                            fLineY1 = y1;
                            fLineX2 = tempx + oblique;
                            fLineY2 = tempy + pos;
                        }

                        return 1;
                    }
                    else
                    {
                        fLineX1 = x1;
                        fLineY1 = y1;
                        fLineX2 = x0;
                        fLineY2 = y0;
                        return 1;
                    }

                }
                //无箭头
                float tempx2, tempy2;
                // Here x0,y0 is within 0.01 of x1,y1. The line from x1,y1 towards the text end is
                // crossed with the beam line through fXOnBeam, and the crossing overwrites x0,y0.
                if (flag == 1)
                {
                    TGsGlobal.LineCrossPoint(x1, y1, tempx - oblique, tempy - pos,
                        xOnBeam, yOnBeam, xOnBeam + oblique, yOnBeam + pos,
                        ref x0, ref y0);
                }
                else
                {
                    TGsGlobal.LineCrossPoint(x1, y1, tempx + oblique, tempy + pos,
                        xOnBeam, yOnBeam, xOnBeam + oblique, yOnBeam + pos,
                        ref x0, ref y0);
                }
                // With chBeamNoOutStraightLine 0, the line runs from fXOnBeam to x1,y1 when the
                // crossing is nearer to x1,y1 than to tempx,tempy. Otherwise it runs to the text
                // end, shifted one gap along the beam.
                if (TGsGlobal.WStates.ShowParameter.chBeamNoOutStraightLine == 0)
                {
                    if ((x0 - tempx) * (x0 - tempx)
                    + (y0 - tempy) * (y0 - tempy) >
                    (x0 - x1) * (x0 - x1)
                    + (y0 - y1) * (y0 - y1))
                    {
                        fLineX1 = xOnBeam;
                        fLineY1 = yOnBeam;
                        fLineX2 = x1; fLineY2 = y1;
                        return 2;
                    }
                    else
                    {
                        if (flag == 1)
                        {
                            fLineX1 = xOnBeam;
                            fLineY1 = yOnBeam;
                            fLineX2 = tempx - oblique;
                            fLineY2 = tempy - pos;
                        }
                        else
                        {
                            fLineX1 = xOnBeam;
                            fLineY1 = yOnBeam;
                            fLineX2 = tempx + oblique;
                            fLineY2 = tempy + pos;
                        }
                        return 2;
                    }
                }
                else
                {
                    // Otherwise the line is kept at right angles to the beam. The end chosen the
                    // same way, tempx2, is crossed along the beam direction with the perpendicular
                    // through fXOnBeam, and the line runs from fXOnBeam to that crossing.
                    if ((x0 - tempx) * (x0 - tempx)
                    + (y0 - tempy) * (y0 - tempy) >
                    (x0 - x1) * (x0 - x1)
                    + (y0 - y1) * (y0 - y1))
                    {
                        tempx2 = x1;
                        tempy2 = y1;
                    }
                    else if (flag == 1)
                    {
                        tempx2 = tempx - oblique;
                        tempy2 = tempy - pos;
                    }
                    else
                    {
                        tempx2 = tempx + oblique;
                        tempy2 = tempy + pos;
                    }
                    TGsGlobal.LineCrossPoint(tempx2, tempy2, tempx2 + oblique, tempy2 + pos,
                        xOnBeam, yOnBeam, xOnBeam + pos, yOnBeam - oblique,
                        ref x0, ref y0);

                    fLineX1 = xOnBeam;
                    fLineY1 = yOnBeam;
                    fLineX2 = x0;
                    fLineY2 = y0;
                    return 2;
                }
            }
        }

        /// <summary>
        /// Applies the same visibility and simnumpos tests as OverLap, but leaves out the connumpos
        /// label and its leader line, so in connumpos mode only the segments are asked.
        /// NeedJudgeOverLap is checked here before BeamHead.First is read.
        /// </summary>
        public bool OverLapNoBeamNo(TStrPos tempp, float x, float y, float h, float l,
                                      float cosangle, float sinangle)
        {
            if (!NeedJudgeOverLap(x, y, h, l))
                return false;

            float angle = 0;
            float x0, y0, x1 = 0, y1 = 0;
            TWBeam wb;
            TLinkedListNode<TWBeam> tWB;
            float xOnBeam = 0, yOnBeam = 0, beamw = 0;
            float fStrLen;
            tWB = BeamHead.First;
            wb = tWB.Value;
            if (wb.GBBeam == null)
                return false;
            if (numshow == 0)
            {
                x0 = simnumpos.x;
                y0 = simnumpos.y;
                fStrLen = simnumpos.l;
            }
            else
            {
                x0 = connumpos.x;
                y0 = connumpos.y;
                fStrLen = connumpos.l;
            }
            // Only the angle from FindAPosOnBeam is used here; the returned flag and any pushed
            // position are ignored.
            FindAPosOnBeam(fStrLen, ref x0, ref y0,
                ref x1, ref y1, ref angle, ref xOnBeam, ref yOnBeam, ref beamw);
            string s = GetBeamNumber(0f);
            if (s.Contains("KL") || s.Contains("LL") || s.Contains("KZL") || s.Contains("TZL") || s.Contains("XL"))
            {//主梁
                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                {//y向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow)
                        return false;
                }
                else
                {//x向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow)
                        return false;
                }
            }
            else
            {
                if ((angle > 45 && angle < 135) || (angle > 225 && angle < 315))
                {//y向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow)
                        return false;
                }
                else
                {//x向
                    if (!TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow)
                        return false;
                }
            }
            if (numshow == 0)
            {
                if (tempp == simnumpos)
                    return false;
                if (simnumpos.OverLap(angle, 2, x, y, h, l, cosangle, sinangle))
                {
                    return true;
                }
            }

            if ((numshow != 0) && (BeamHead != null) && (BeamHead.First != null))
            {
                foreach (TWBeam tBeam in BeamHead)
                {
                    if (tBeam.OverLap(tempp, x, y, h, l, cosangle, sinangle))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
    }
}
