using System;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    public partial class TContBeam : TWGraph
    {
        //! <summary>
        //! 联系梁编号下的精确位置梁编号
        //! </summary>
        //! <param name="pView">[in]</param>
        //! <param name="pBeam">[in]</param>
        public void ShowNumber(Autodesk.Revit.DB.View pView = null, TBeam pBeam = null)
        {
            float x, y, l;
            float a = 0, b = 0, textX = 0, textY = 0, s = 0, h = 0;
            float dimH = 0, uh = 0, lineX, lineY, speciallen = 0;
            float p = 0, r = 0, markX = 0, markY = 0, offset = 0;
            // The method draws nothing unless the first beam in BeamHead carries a GBBeam. It also
            // reads BeamHead.First.Value before the null checks further down, so callers must pass
            // a non-empty BeamHead.
            if ((BeamHead.First.Value.GBBeam == null))
            {
                return;
            }
            float dirX, dirY;
            string number;/*..... 梁编号 */
            //...... 临时字符串
            string szExchange, topsteel, szBeamNumber;
            float nLineInter = TGsGlobal.WStates.ShowParameter.fStringLineInter;
            float BeamNoLineInter = TGsGlobal.WStates.ShowParameter.fBeamNoLineInter;
            sbyte isBeamWithArrow;
            float nX, nY, cosValue, sinValue;
            float tagOffset = 0.019f;
            // With simshow set, the plain beam number is drawn and tagged at simnumpos first. The
            // normal path below then runs as well, so both annotations appear.
            if (TGsGlobal.WStates.ShowParameter.simshow != false)
            {
                x = simnumpos.x;
                y = simnumpos.y;
                l = simnumpos.l;
                //.....'以 SimpNum->x, SimpNum->y, SimpNum->l 为起点,沿着钢筋方向寻找一个没有线条的点,xy 为返回值
                isBeamWithArrow = FindAPosOnBeam(l, ref x, ref y, ref a, ref b, ref s, ref p, ref r, ref offset);

                number = GetBeamNumber(s);
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamnumber, s, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chBeamNoTextStyle]);
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("梁号");
                // DrawOnUMiddle writes the height and length of the drawn text back into
                // simnumpos, and the tag placement below uses those values.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(simnumpos.x, simnumpos.y, number, out simnumpos.h, out simnumpos.l, 256);
                if (pBeam != null)
                {
                    cosValue = (float)Math.Cos(s * 3.1415925f / 180f);
                    sinValue = (float)Math.Sin(s * 3.1415925f / 180f);
                    // The tag sits at the start of the text, half its length back along the beam,
                    // and is raised perpendicular to the beam by 0.0075 times proportion minus the
                    // text height. For s = 0 this comes to nX = x - l/2 and nY = y + 0.0075 *
                    // proportion - h.
                    nX = simnumpos.x - 0.5f * simnumpos.l * cosValue - ((0.0075f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - simnumpos.h) * sinValue);
                    nY = simnumpos.y - 0.5f * simnumpos.l * sinValue + ((0.0075f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - simnumpos.h) * cosValue);
                    pBeam.AddATag(pView, nX, nY, 203);
                }
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }
            // numshow 0 takes its anchor from the simple-number position; any other value takes it
            // from the continuous-beam position and draws the full block.
            if (numshow == 0)
            {
                x = simnumpos.x;
                y = simnumpos.y;
                l = simnumpos.l;
            }
            else
            {
                x = connumpos.x;
                y = connumpos.y;
                l = connumpos.l;
            }
            //.....'以 ConNum->x, ConNum->y, ConNum->l 为起点,沿着钢筋方向寻找一个没有线条的点,xy 为返回值
            isBeamWithArrow = FindAPosOnBeam(l, ref x, ref y, ref a, ref b, ref s, ref p, ref r, ref offset);
            number = GetBeamNumber(s);
            szBeamNumber = number;
            cosValue = (float)Math.Cos(s * 3.1415925f / 180f);
            sinValue = (float)Math.Sin(s * 3.1415925f / 180f);

            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamnumber, s, TGsGlobal.WStates.GraphColor.Text, TGsGlobal.WStates.ShowParameter.szTextStyleName[TGsGlobal.WStates.ShowParameter.chBeamNoTextStyle]);
            // The beam kind is found by substring tests on the beam number. A number containing
            // any of KL, LL, KZL, TZL or XL uses the main-beam layers and visibility flags; every
            // other number uses the secondary-beam ones. Inside the main group, a number
            // containing LL goes to the coupling-beam layers. The same test is repeated before
            // every layer switch below, so a change to it has to be made everywhere.
            if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
            {
                // The beam angle s is in degrees. A beam counts as Y-direction only when s is
                // strictly inside (45,135) or (225,315). For example, s = 90 or s = 270 gives the
                // Y layers, while s = 45, 135, 225 or 315 exactly, and s = 0 or 180, fall to the X
                // layers.
                if ((s > 45 && s < 135) || (s > 225 && s < 315)) // y偏角,x偏角
                {
                    //.....'Y向主梁
                    if (TGsGlobal.WStates.cStockGLayer.pBeamMajorYSteel.bShow == false)
                    {
                        // When the layer for this direction and kind is hidden, the method returns
                        // early. The font set at line 77 and the current group name must both be
                        // released first.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        return;
                    }
                    if (szBeamNumber.Contains("LL"))
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁编号");
                    }
                    else
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁编号");
                    }
                }
                else
                {
                    if (TGsGlobal.WStates.cStockGLayer.pBeamMajorXSteel.bShow == false)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        return;
                    }
                    if (szBeamNumber.Contains("LL"))
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁编号");
                    }
                    else
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁编号");
                    }
                }
            }
            else if ((s > 45 && s < 135) || (s > 225 && s < 315))
            {
                if (TGsGlobal.WStates.cStockGLayer.pBeamSecondYSteel.bShow == false)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    return;
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁编号");
            }
            else
            {
                if (TGsGlobal.WStates.cStockGLayer.pBeamSecondXSteel.bShow == false)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                    return;
                }
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁编号");
            }
            // In the simple mode only the number is drawn, with an optional leader when
            // chAllBeamNoHasLine is 1. Nothing is recorded in connumpos.
            if (numshow == 0)
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(simnumpos.x, simnumpos.y, number, out simnumpos.h, out simnumpos.l, 256);
                if (pBeam != null)
                {
                    nX = simnumpos.x - 0.5f * simnumpos.l * cosValue - ((0.0075f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - simnumpos.h) * sinValue);
                    nY = simnumpos.y - 0.5f * simnumpos.l * sinValue + ((0.0075f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion - simnumpos.h) * cosValue);
                    pBeam.AddATag(pView, nX, nY, 203);
                }
                if (TGsGlobal.WStates.ShowParameter.chAllBeamNoHasLine == 1)
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.Beam);
                    dirX = (float)Math.Cos(s * 3.1415925f / 180f);
                    dirY = (float)Math.Sin(s * 3.1415925f / 180f);
                    // p and r keep the original point on the beam returned by FindAPosOnBeam. a
                    // and b are overwritten just below with a text-box corner, and the leader
                    // still needs the beam point.
                    p = a;
                    r = b;
                    if ((isBeamWithArrow == 1))
                    {
                        textX = simnumpos.x + ((0.5f * simnumpos.l) + BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dirX;
                        textY = simnumpos.y + ((0.5f * simnumpos.l) + BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dirY;
                    }
                    else
                    {
                        textX = simnumpos.x - ((0.5f * simnumpos.l) + BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dirX;
                        textY = simnumpos.y - ((0.5f * simnumpos.l) + BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dirY;
                    }
                    // (a, b) is the text start point moved by the text height h to the other side
                    // of the line. Together with (textX, textY) it gives both long edges of the
                    // number, so the leader can end on whichever edge faces the beam.
                    a = textX + simnumpos.h * dirY;
                    b = textY - simnumpos.h * dirX;

                    float inbeamX, inbeamY;
                    inbeamX = inbeamY = 0;
                    // This finds where the perpendicular through the text start meets the beam
                    // line through (p, r) along its direction. The result is a true intersection,
                    // not a point limited to the drawn bar.
                    TGsGlobal.LineCrossPoint(textX, textY, textX - dirY, textY + dirX, p, r, p + dirX, r + dirY, ref inbeamX, ref inbeamY); //是交点，不只是在钢筋线上
                    // The squared distances from the beam point to the two text edges are
                    // compared, and the leader goes to the nearer edge. If (textX, textY) is
                    // farther, the text lies beyond (a, b), so the line is drawn to textX and
                    // textY; otherwise it stops at (a, b).
                    if (((inbeamX - textX) * (inbeamX - textX) + (inbeamY - textY) * (inbeamY - textY) > (inbeamX - a) * (inbeamX - a) + (inbeamY - b) * (inbeamY - b)))
                    {
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                        {
                            // When chBeamNoLineFromBeamEdge is 1 or 2, the leader start moves half
                            // of offset across the beam toward one edge. The sign flips between
                            // the two branches so the start always sits on the edge facing the
                            // text. Any other value starts the leader on the beam line itself.
                            inbeamX = inbeamX - 0.5f * offset * dirY;
                            inbeamY = inbeamY + 0.5f * offset * dirX;
                        }
                        else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                        {
                            inbeamX = inbeamX + 0.5f * offset * dirY;
                            inbeamY = inbeamY - 0.5f * offset * dirX;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX, textY, 256);
                    }
                    else
                    {
                        if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                        {
                            inbeamX = inbeamX + 0.5f * offset * dirY;
                            inbeamY = inbeamY - 0.5f * offset * dirX;
                        }
                        else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                        {
                            inbeamX = inbeamX - 0.5f * offset * dirY;
                            inbeamY = inbeamY + 0.5f * offset * dirX;
                        }
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, a, b, 256);
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                }
            }
            else
            {
                //'''****************** 联系梁集中标注 ******************'''
                bool bShowBeamColonOnTop;
                // isbeam of -1 on the first beam makes the bottom and top bar strings carry B and
                // T prefixes.
                if (BeamHead.First.Value.isbeam == -1)
                {
                    bShowBeamColonOnTop = true;
                }
                else
                {
                    bShowBeamColonOnTop = false;
                }

                TGBBeam cBeam = null;
                TLinkedListNode<TWBeam> BeamHeadN;
                // The first beam in the chain that has a GBBeam supplies every cell read below. If
                // none has one, no text is drawn.
                if ((BeamHead != null) && (BeamHead.First != null))
                {
                    BeamHeadN = BeamHead.First;
                    do
                    {
                        if (BeamHeadN.Value.GBBeam != null)
                        {
                            cBeam = BeamHeadN.Value.GBBeam;
                            break;
                        }
                        BeamHeadN = BeamHeadN.Next;
                    } while (BeamHeadN != null);
                }
                // The line count is reset for each call, so m_pfHs and m_pfLs describe only this
                // block. Every drawn line writes at index m_chLineNum and then increments it.
                connumpos.m_chLineNum = 0;
                float perpX, perpY, inbeamX, inbeamY;
                if ((cBeam != null))
                {
                    TGBContBeam cContBeam = cBeam.GBContBeam;
                    //! 寻找一个无障碍的位置
                    textX = x;
                    textY = y;
                    dirX = BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(s * 3.1415925f / 180f);
                    dirY = BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(s * 3.1415925f / 180f);
                    if (isBeamWithArrow == 1)
                    {
                        textX = textX - dirX;
                        textY = textY - dirY;
                    }
                    else
                    {
                        textX = textX + dirX;
                        textY = textY + dirY;
                    }
                    // From here on, dirX and dirY point perpendicular to the beam (angle s - 90)
                    // with a length of one font height. Each new line moves textX and textY by
                    // dirX + lineX, that is, one font height plus one line gap, so the lines stack
                    // away from the beam in the order they are drawn.
                    dirX = TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((s - 90) * 3.1415925f / 180f);
                    lineX = nLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((s - 90) * 3.1415925f / 180f);
                    dirY = TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((s - 90) * 3.1415925f / 180f);
                    lineY = nLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((s - 90) * 3.1415925f / 180f);
                    speciallen = (float)Math.Abs(nLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
                    // This is the height of one annotation line: the number font height plus the
                    // gap between lines, both scaled by proportion. For example, font 3, gap 1 and
                    // proportion 100 give singleh = 400. Every drawn line records this value in
                    // m_pfHs and adds it to dimH.
                    float singleh = TGsGlobal.WStates.ShowFont.beamnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + speciallen;
                    //'''*********** 联系梁尺寸 ***********'''
                    if ((consimshow == 1) || (consimshow == 2))
                    {
                        // Cell 1 is used only when it is of type 7 and shown. SizeToStates loads
                        // its values into WStates.Parameter.WSect, which the format then reads.
                        // For example, b 300 and h 600 append " 300x600".
                        if ((consimshow == 2) && (cContBeam.Cell[1] != null) && (cContBeam.Cell[1].GetCellType() == 7) && (cContBeam.Cell[1].GetCellShow() == 1))
                        {
                            cContBeam.Cell[1].SizeToStates();
                            szExchange = string.Format(" {0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                            number += szExchange;
                        }

                        if (isBeamWithArrow == 1)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, number, out h, out l, 256);
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, number, out h, out l, 256);
                        }
                        connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                        connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                        connumpos.m_chLineNum++; //! 记录行值

                        dimH = dimH + singleh;
                        // uh keeps the longest line length, which becomes connumpos.l, the width
                        // of the block.
                        if (l > uh)
                        {
                            uh = l;
                        }

                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                        // The size and reinforcement lines use the beamAg height and the GS_Rein
                        // text style, not the beam-number font.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, s, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");

                        if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                        {
                            if ((s > 45 && s < 135) || (s > 225 && s < 315))
                            {
                                if (szBeamNumber.Contains("LL"))
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁集中尺寸");
                                }
                                else
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁集中尺寸");
                                }
                            }
                            else if (szBeamNumber.Contains("LL"))
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁集中尺寸");
                            }
                            else
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁集中尺寸");
                            }
                        }
                        else if ((s > 45 && s < 135) || (s > 225 && s < 315))
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁集中尺寸");
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁集中尺寸");
                        }

                        // This line is drawn only for consimshow 1. In mode 2 the size was already
                        // appended to the number.
                        if ((consimshow == 1) && (cContBeam.Cell[1] != null) && (cContBeam.Cell[1].GetCellType() == 7) && (cContBeam.Cell[1].GetCellShow() == 1))
                        {
                            textX = textX + dirX + lineX;
                            textY = textY + dirY + lineY;

                            cContBeam.Cell[1].SizeToStates();
                            szExchange = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                            if (isBeamWithArrow == 1)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                            }
                            connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                            connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                            connumpos.m_chLineNum++; //! 记录行值
                            dimH = dimH + singleh;
                            if (l > uh)
                            {
                                uh = l;
                            }
                            // After the size line the step switches to the beamAg font height,
                            // because the lines that follow are drawn in the reinforcement font.
                            // Lines 449, 1165 and 1166 do the same for the later lines.
                            dirX = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((s - 90) * 3.1415925f / 180f);
                            dirY = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((s - 90) * 3.1415925f / 180f);
                        }

                        // The mark is recorded before the stirrup line is drawn, so it points at
                        // the line just drawn: the size line in mode 1, or the number line in mode
                        // 2.
                        markX = textX + dirX;
                        markY = textY + dirY;

                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();

                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, s, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");

                        if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                        {
                            if ((s > 45 && s < 135) || (s > 225 && s < 315))
                            {
                                if (szBeamNumber.Contains("LL"))
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁集中标注");
                                }
                                else
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁集中标注");
                                }
                            }
                            else if (szBeamNumber.Contains("LL"))
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁集中标注");
                            }
                            else
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁集中标注");
                            }
                        }
                        else if ((s > 45 && s < 135) || (s > 225 && s < 315))
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁集中标注");
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁集中标注");
                        }

                        //! 写箍筋
                        if ((cContBeam.Cell[2] != null) && (cContBeam.Cell[2].GetCellType() == 9) && (cContBeam.Cell[2].GetCellShow() == 1) && (cContBeam.Cell[3] != null) && (cContBeam.Cell[3].GetCellType() == 9) && (cContBeam.Cell[3].GetCellShow() == 1) && (cContBeam.Cell[4] != null) && (cContBeam.Cell[4].GetCellType() == 1) && (cContBeam.Cell[4].GetCellShow() == 1))
                        {
                            //! 不标注经济箍
                            cContBeam.Cell[2].SizeToStates();
                            // Each SizeToStates call overwrites Parameter.Density, so the spacing
                            // is copied out before cell 3 is loaded. The diameter and type used
                            // afterwards come from cell 3.
                            short GradeValue = TGsGlobal.WStates.Parameter.Density.interval;
                            cContBeam.Cell[3].SizeToStates();
                            short GradeValue2 = TGsGlobal.WStates.Parameter.Density.interval;

                            bool bRevealSec = true;
                            if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                            {
                                // Main beams of m_chBeamType 1 always show their stirrups. Other
                                // main beams skip the line when NoMarkMajorDensity accepts this
                                // diameter and these spacings; secondary beams use
                                // NoMarkSecondDensity instead.
                                if (cContBeam.m_chBeamType != 1 && TGsGlobal.WStates.GraphGroup.NoMarkMajorDensity(TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, GradeValue2))
                                {
                                    bRevealSec = false;
                                }
                            }
                            else if (TGsGlobal.WStates.GraphGroup.NoMarkSecondDensity(TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, GradeValue2))
                            {
                                bRevealSec = false;
                            }

                            if (bRevealSec)
                            {
                                cContBeam.Cell[4].SizeToStates();
                                // With chShow65 set, diameter 6 is written as 6.5. For example,
                                // spacings 100 and 200 with 2 legs give "<grade>6.5@100/200(2)".
                                // When both spacings are equal, a single spacing is written, as in
                                // "<grade>6.5@100(2)".
                                if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (TGsGlobal.WStates.Parameter.Density.diameter == 6))
                                {
                                    if (GradeValue == GradeValue2)
                                    {
                                        number = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, GradeValue, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        number = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, GradeValue, GradeValue2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                                else
                                {
                                    if (GradeValue == GradeValue2)
                                    {
                                        number = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        number = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, GradeValue2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                                szExchange = number;
                                textX = textX + dirX + lineX;
                                textY = textY + dirY + lineY;
                                if (isBeamWithArrow == 1)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                                }
                                connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                                connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                                connumpos.m_chLineNum++; //! 记录行值
                                dimH = dimH + singleh;
                                if (l > uh)
                                {
                                    uh = l;
                                }
                            }
                        }
                        // The step is reset to the beamAg height here whether or not the stirrup
                        // line above was drawn, so the bottom-bar line always advances by the
                        // reinforcement font height.
                        dirX = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((s - 90) * 3.1415925f / 180f);
                        dirY = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((s - 90) * 3.1415925f / 180f);

                        //! 写底筋
                        if ((cContBeam.Cell[5] != null))
                        {
                            bool bHasShowBracket2, bSplitTopLine;
                            bHasShowBracket2 = bSplitTopLine = false;
                            szExchange = "";
                            topsteel = "";

                            TCell angel;
                            // IsBottomSteelInCon returns a cell whose bars are written as the
                            // top-bar part, after a semicolon. Types 8, 16, 5, 30 and 32 are
                            // formatted; any other type leaves topsteel empty.
                            if ((angel = cContBeam.IsBottomSteelInCon()) != null)
                            {
                                angel.SizeToStates();
                                if (angel.GetCellType() == 8)
                                {
                                    if (TGsGlobal.WStates.Parameter.Steel.m_chNum > 0)
                                    {
                                        // A positive m_chNum is written as "(-n)" after the bar
                                        // count. For example, number 4, diameter 20 and m_chNum 2
                                        // give "4<grade>20(-2)".
                                        topsteel = string.Format("{0}{1}{2}(-{3})", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter, TGsGlobal.WStates.Parameter.Steel.m_chNum);
                                    }
                                    else
                                    {
                                        topsteel = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                    }
                                }
                                else if (angel.GetCellType() == 16)
                                {
                                    // For two rows of equal diameter, the total count comes first
                                    // and the rows follow, number2 before number1. For example,
                                    // number1 2, number2 4 and diameter 25 give "6<grade>25 4/2".
                                    // The bottom-bar cell at line 608 lists number1 first.
                                    if (TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 == TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
                                    {
                                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0 && TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                                        {
                                            topsteel = string.Format("{0}{1}{2} {3}(-{4})/{5}(-{6})", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                                        }
                                        else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                                        {
                                            topsteel = string.Format("{0}{1}{2} {3}(-{4})/{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1);
                                        }
                                        else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0)
                                        {
                                            topsteel = string.Format("{0}{1}{2} {3}/{4}(-{5})", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                                        }
                                        else
                                        {
                                            topsteel = string.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1);
                                        }
                                    }
                                    else
                                    {
                                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0 && TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                                        {
                                            topsteel = string.Format("{0}{1}{2}(-{3})/{4}{5}{6}(-{7})", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                                        }
                                        else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2 > 0)
                                        {
                                            topsteel = string.Format("{0}{1}{2}(-{3})/{4}{5}{6}", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                        }
                                        else if (TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1 > 0)
                                        {
                                            topsteel = string.Format("{0}{1}{2}/{3}{4}{5}(-{6})", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.m_chNum1);
                                        }
                                        else
                                        {
                                            topsteel = string.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                        }
                                    }
                                    bHasShowBracket2 = true;
                                }
                                else if (angel.GetCellType() == 5)
                                {
                                    if (TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1 > 0 && TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 > 0)
                                    {
                                        topsteel = string.Format("{0}{1}{2}(-{3})+{4}{5}{6}(-{7})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2);
                                    }
                                    else if (TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2 > 0)
                                    {
                                        topsteel = string.Format("{0}{1}{2}+{3}{4}{5}(-{6})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum2);
                                    }
                                    else if (TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1 > 0)
                                    {
                                        topsteel = string.Format("{0}{1}{2}(-{3})+{4}{5}{6}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.m_chNum1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                                    }
                                    else
                                    {
                                        topsteel = string.Format("{0}{1}{2}+{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                                    }
                                    bHasShowBracket2 = true;
                                }
                                else if (angel.GetCellType() == 30)
                                {
                                    TGsGlobal.WStates.GraphGroup.GetBottomPlusTwoRowStr(ref topsteel);
                                    bHasShowBracket2 = true;
                                }
                                else if (angel.GetCellType() == 32)
                                {
                                    TGsGlobal.WStates.GraphGroup.GetBottomPlusThreeRowStr(ref topsteel);
                                    bHasShowBracket2 = true;
                                }
                            }
                            //! 连通筋判断
                            bool bThrough = false;
                            // CanThrough is asked only when through is 0 or the bottom cell is
                            // type 5; otherwise bThrough stays false.
                            if (through == 0 || cContBeam.Cell[5].GetCellType() == 5)
                            {
                                bThrough = cContBeam.CanThrough();
                            }
                            cContBeam.Cell[5].SizeToStates();
                            szExchange = "";
                            // The bottom bars are written when cell 5 is shown, or when only a
                            // top-bar string exists. In the second case the bottom cell's values
                            // are formatted as well.
                            if ((cContBeam.Cell[5].GetCellShow() == 1 || (topsteel.Length > 0)))
                            {
                                switch (cContBeam.Cell[5].GetCellType())
                                {
                                    case 8:
                                        {
                                            // A type 8 bottom bar is put in parentheses when
                                            // through is 0 and the bar does not run through. With
                                            // chNoShowJLSteel set and the cell hidden, the bottom
                                            // part stays empty.
                                            if (!bThrough && through == 0)
                                            {
                                                bool bShowBottomColon = true;
                                                if ((TGsGlobal.WStates.ShowParameter.chNoShowJLSteel == 1) && (cContBeam.Cell[5] != null) && (cContBeam.Cell[5].GetCellShow() == 0))
                                                {
                                                    bShowBottomColon = false;
                                                }
                                                if (!bShowBottomColon)
                                                {
                                                    break;
                                                }

                                                szExchange = string.Format("({0}{1}{2})", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                                break;
                                            }

                                            szExchange = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                            break;
                                        }

                                    case 5:
                                        {
                                            if (bThrough)
                                            {
                                                // For type 5, the second group goes in parentheses
                                                // unless the bars run through. For example,
                                                // "2<grade>25+(2<grade>22)".
                                                szExchange = string.Format("{0}{1}{2}+{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                                            }
                                            else
                                            {
                                                szExchange = string.Format("{0}{1}{2}+({3}{4}{5})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                                            }

                                            if ((topsteel.Length > 0))
                                            {
                                                bHasShowBracket2 = true;
                                            }
                                            break;
                                        }

                                    case 16:
                                        {
                                            if ((TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2))
                                            {
                                                szExchange = string.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                            }
                                            else
                                            {
                                                szExchange = string.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.number2);
                                            }
                                            if ((topsteel.Length > 0))
                                            {
                                                bHasShowBracket2 = true;
                                            }
                                            break;
                                        }

                                    case 30:
                                        {
                                            if (TGsGlobal.WStates.Parameter.PlusTwoRow.number3 > 0)
                                            {
                                                szExchange = string.Format("{0}{1}{2}+{3}{4}{5}/{6}{7}{8}", TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1, TGsGlobal.WStates.Parameter.PlusTwoRow.number3, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3, TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2);
                                            }
                                            else if ((TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1 == TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2))
                                            {
                                                szExchange = string.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.PlusTwoRow.number1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1, TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.Parameter.PlusTwoRow.number2);
                                            }
                                            else
                                            {
                                                szExchange = string.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1, TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2);
                                            }
                                            if ((topsteel.Length > 0))
                                            {
                                                bHasShowBracket2 = true;
                                            }
                                            break;
                                        }

                                    case 32:
                                        {
                                            //!上下两侧筋的数量
                                            if (TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2 && TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4
                                                && (TGsGlobal.WStates.Parameter.PlusThreeRow.number3 == 0 || TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3))
                                            {
                                                // With one diameter in every row, the rows are
                                                // merged. The total count comes first, then number1
                                                // + number3, then number2, then number4. For
                                                // example, counts 2, 3, 1 and 2 give "8<grade>25
                                                // 3/3/2". The sum is cast to short.
                                                short count;
                                                count =
                                                    (short)(TGsGlobal.WStates.Parameter.PlusThreeRow.number4 +
                                                            TGsGlobal.WStates.Parameter.PlusThreeRow.number2 +
                                                            TGsGlobal.WStates.Parameter.PlusThreeRow.number1 +
                                                            TGsGlobal.WStates.Parameter.PlusThreeRow.number3);

                                                szExchange = string.Format("{0}{1}{2} {3}/{4}/{5}", count,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(
                                                        TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number1 +
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number3,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number2,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number4);
                                            }
                                            else if ((TGsGlobal.WStates.Parameter.PlusThreeRow.number3 > 0))
                                            {
                                                szExchange = string.Format("{0}{1}{2}+{3}{4}{5}/{6}{7}{8}/{9}{10}{11}",
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number1,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number3,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number2,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number4,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4);
                                            }
                                            else
                                            {
                                                szExchange = string.Format("{0}{1}{2}/{3}{4}{5}/{6}{7}{8}",
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number1,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number2,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number4,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4);
                                            }
                                            if ((topsteel.Length > 0))
                                            {
                                                bHasShowBracket2 = true;
                                            }
                                            break;
                                        }
                                }
                            }
                            //! 判断是否标注在钢筋之上
                            if ((bShowBeamColonOnTop))
                            {
                                // The B and T prefixes are added before the two parts are joined
                                // with a semicolon, giving, for example,
                                // "B4<grade>20;T2<grade>22".
                                if ((szExchange.Length > 0))
                                {
                                    szExchange = "B" + szExchange;
                                }
                                if ((topsteel.Length > 0))
                                {
                                    topsteel = "T" + topsteel;
                                }
                            }

                            // Bottom and top bars normally share one line. The other branch writes
                            // the bottom bars ending in a semicolon, then the top bars on a line
                            // of their own.
                            if (!bHasShowBracket2 || !bSplitTopLine)
                            {
                                if ((topsteel.Length > 0))
                                {
                                    szExchange = szExchange + ";" + topsteel;
                                }
                                if ((szExchange.Length > 0))
                                {
                                    textX = textX + dirX + lineX;
                                    textY = textY + dirY + lineY;
                                    if (isBeamWithArrow == 1)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                                    }
                                    connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                                    connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                                    connumpos.m_chLineNum++; //! 记录行值

                                    dimH = dimH + singleh;
                                    if (l > uh)
                                    {
                                        uh = l;
                                    }
                                }
                            }
                            else
                            {
                                if ((szExchange.Length > 0))
                                {
                                    textX = textX + dirX + lineX;
                                    textY = textY + dirY + lineY;
                                    szExchange = szExchange + ";";
                                    if (isBeamWithArrow == 1)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                                    }
                                    connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                                    connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                                    connumpos.m_chLineNum++; //! 记录行值

                                    dimH = dimH + singleh;
                                    if (l > uh)
                                    {
                                        uh = l;
                                    }

                                    textX = textX + dirX + lineX;
                                    textY = textY + dirY + lineY;
                                    if (isBeamWithArrow == 1)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, topsteel, out h, out l, 256);
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, topsteel, out h, out l, 256);
                                    }
                                    connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                                    connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                                    connumpos.m_chLineNum++; //! 记录行值
                                    dimH = dimH + singleh;
                                    if (l > uh)
                                    {
                                        uh = l;
                                    }
                                }
                            }
                        }

                        //! 写侧筋
                        if ((cContBeam.Cell[6] != null) && (cContBeam.Cell[6].GetCellType() == 8) && (cContBeam.Cell[6].GetCellShow() == 1))
                        {
                            cContBeam.Cell[6].SizeToStates();
                            szExchange = "";
                            // A negative count on the side-bar cell writes N with the absolute
                            // count. A non-negative count writes G, and only when chNoMarkWaist is
                            // 0; otherwise the side-bar line is left out.
                            if ((TGsGlobal.WStates.Parameter.Steel.number >= 0))
                            {
                                if ((TGsGlobal.WStates.ShowParameter.chNoMarkWaist == 0))
                                {
                                    szExchange = string.Format("G{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                }
                            }
                            else
                            {
                                szExchange = string.Format("N{0}{1}{2}", Math.Abs(TGsGlobal.WStates.Parameter.Steel.number), TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                            }
                            if ((szExchange.Length > 0))
                            {
                                textX = textX + dirX + lineX;
                                textY = textY + dirY + lineY;
                                if (isBeamWithArrow == 1)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                                }
                                connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                                connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                                connumpos.m_chLineNum++; //! 记录行值
                                dimH = dimH + singleh;
                                if (l > uh)
                                {
                                    uh = l;
                                }
                            }
                        }
                        //! 写梁高
                        if ((cContBeam.Cell[7] != null) && (cContBeam.Cell[7].GetCellType() == 15) && (cContBeam.Cell[7].GetCellShow() == 1))
                        {
                            textX = textX + dirX + lineX;
                            textY = textY + dirY + lineY;
                            cContBeam.Cell[7].SizeToStates();
                            float value = TGsGlobal.WStates.Parameter.Heigh.heigh;
                            // Level offsets within 0.001 of zero print "(+0.0)". Negative values
                            // print as they are in parentheses, and positive values get a plus
                            // sign. For example, -0.05 gives "(-0.05)" and 0.1 gives "(+0.1)".
                            if ((Math.Abs(value) < 0.001))
                            {
                                szExchange = "(+0.0)";
                            }
                            else if ((value < 0))
                            {
                                szExchange = string.Format("({0})", value);
                            }
                            else
                            {
                                szExchange = string.Format("(+{0})", value);
                            }
                            if (isBeamWithArrow == 1)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                            }
                            connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                            connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                            connumpos.m_chLineNum++; //! 记录行值
                            dimH = dimH + singleh;
                            if (l > uh)
                            {
                                uh = l;
                            }
                        }
                    }
                    else
                    {
                        if ((cContBeam.Cell[1] != null) && (cContBeam.Cell[1].GetCellType() == 7) && (cContBeam.Cell[1].GetCellShow() == 1))
                        {
                            cContBeam.Cell[1].SizeToStates();
                            szExchange = string.Format(" {0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                            number += szExchange;
                        }

                        if ((isBeamWithArrow == 1))
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, number, out h, out l, 256);
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, number, out h, out l, 256);
                        }
                        connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                        connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                        connumpos.m_chLineNum++; //! 记录行值
                        dimH = dimH + singleh;
                        if ((l > uh))
                        {
                            uh = l;
                        }

                        //! 计算字符串的位置
                        markX = textX + dirX;
                        markY = textY + dirY;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, s, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");

                        if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                        {
                            if ((s > 45 && s < 135) || (s > 225 && s < 315)) // y偏角,x偏角
                            {
                                //.....'Y向主梁
                                if (szBeamNumber.Contains("LL"))
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁集中标注");
                                }
                                else
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁集中标注");
                                }
                            }
                            else if (szBeamNumber.Contains("LL"))
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁集中标注");
                            }
                            else
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁集中标注");
                            }
                        }
                        else if ((s > 45 && s < 135) || (s > 225 && s < 315))
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁集中标注");
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁集中标注");
                        }

                        //! 写箍筋
                        number = "";
                        if ((cContBeam.Cell[2] != null) && (cContBeam.Cell[2].GetCellType() == 9) && (cContBeam.Cell[2].GetCellShow() == 1) && (cContBeam.Cell[3] != null) && (cContBeam.Cell[3].GetCellType() == 9) && (cContBeam.Cell[3].GetCellShow() == 1) && (cContBeam.Cell[4] != null) && (cContBeam.Cell[4].GetCellType() == 1) && (cContBeam.Cell[4].GetCellShow() == 1))
                        {
                            //! 不标注经济箍
                            cContBeam.Cell[2].SizeToStates();
                            short GradeValue = TGsGlobal.WStates.Parameter.Density.interval;
                            cContBeam.Cell[3].SizeToStates();
                            short GradeValue2 = TGsGlobal.WStates.Parameter.Density.interval;

                            bool bRevealSec = true;
                            if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                            {
                                if (cContBeam.m_chBeamType != 1 && TGsGlobal.WStates.GraphGroup.NoMarkMajorDensity(TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, GradeValue2))
                                {
                                    bRevealSec = false;
                                }
                            }
                            else if (TGsGlobal.WStates.GraphGroup.NoMarkSecondDensity(TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, GradeValue2))
                            {
                                bRevealSec = false;
                            }

                            number = "";
                            if (bRevealSec == true)
                            {
                                cContBeam.Cell[4].SizeToStates();
                                if ((TGsGlobal.WStates.ShowParameter.chShow65 == 1) && (TGsGlobal.WStates.Parameter.Density.diameter == 6))
                                {
                                    if (GradeValue == GradeValue2)
                                    {
                                        number = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, GradeValue, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        number = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.5f, GradeValue, GradeValue2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                                else
                                {
                                    if (GradeValue == GradeValue2)
                                    {
                                        number = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        number = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, GradeValue, GradeValue2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                            }
                        }

                        //! 写底筋
                        topsteel = "";
                        szExchange = "";
                        if ((cContBeam.Cell[5] != null))
                        {
                            TCell angel;
                            if ((angel = cContBeam.IsBottomSteelInCon()) != null)
                            {
                                angel.SizeToStates();
                                if (angel.GetCellType() == 8)
                                {
                                    topsteel = string.Format("{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                }
                                else if (angel.GetCellType() == 16)
                                {
                                    if (TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 == TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2)
                                    {
                                        topsteel = string.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1);
                                    }
                                    else
                                    {
                                        topsteel = string.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                    }
                                }
                            }

                            bool bThrough = false;
                            //! 连通筋判断
                            if (through == 0 || cContBeam.Cell[5].GetCellType() == 5)
                            {
                                bThrough = cContBeam.CanThrough();
                            }
                            cContBeam.Cell[5].SizeToStates();
                            if (cContBeam.Cell[5].GetCellShow() == 1 || (topsteel.Length > 0))
                            {
                                switch (cContBeam.Cell[5].GetCellType())
                                {
                                    case 8:
                                        {
                                            if (!bThrough && through == 0)
                                            {
                                                // In this layout the bottom bars follow the stirrups
                                                // on the same line, so the type 8 text starts with a
                                                // space. The other types are joined with no space.
                                                szExchange = string.Format(" ({0}{1}{2})", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                                break;
                                            }

                                            szExchange = string.Format(" {0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                            break;
                                        }

                                    case 5:
                                        {
                                            if (!bThrough)
                                            {
                                                szExchange = string.Format("{0}{1}{2}+({3}{4}{5})", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                                                break;
                                            }

                                            szExchange = string.Format("{0}{1}{2}+{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter1, TGsGlobal.WStates.Parameter.PlusSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusSteel.type1), TGsGlobal.WStates.Parameter.PlusSteel.diameter2);
                                            break;
                                        }

                                    case 16:
                                        {
                                            if ((TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1 != TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2))
                                            {
                                                szExchange = string.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                                break;
                                            }

                                            szExchange = string.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.TwoRowSteel.number1 + TGsGlobal.WStates.Parameter.TwoRowSteel.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.TwoRowSteel.type1), TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1, TGsGlobal.WStates.Parameter.TwoRowSteel.number1, TGsGlobal.WStates.Parameter.TwoRowSteel.number2);
                                            break;
                                        }

                                    case 30:
                                        {
                                            if (TGsGlobal.WStates.Parameter.PlusTwoRow.number3 > 0)
                                            {
                                                szExchange = string.Format("{0}{1}{2}+{3}{4}{5}/{6}{7}{8}", TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1, TGsGlobal.WStates.Parameter.PlusTwoRow.number3, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3, TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2);
                                                break;
                                            }

                                            if ((TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1 == TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2))
                                            {
                                                szExchange = string.Format("{0}{1}{2} {3}/{4}", TGsGlobal.WStates.Parameter.PlusTwoRow.number1 + TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1, TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.Parameter.PlusTwoRow.number2);
                                                break;
                                            }

                                            szExchange = string.Format("{0}{1}{2}/{3}{4}{5}", TGsGlobal.WStates.Parameter.PlusTwoRow.number1, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1, TGsGlobal.WStates.Parameter.PlusTwoRow.number2, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusTwoRow.type1), TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2);
                                            break;
                                        }

                                    case 32:
                                        {
                                            //!上下两侧筋的数量
                                            if (TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2 && TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4
                                                && (TGsGlobal.WStates.Parameter.PlusThreeRow.number3 == 0 || TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1 == TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3))
                                            {
                                                short count;
                                                count =
                                                    (short)(TGsGlobal.WStates.Parameter.PlusThreeRow.number4 +
                                                            TGsGlobal.WStates.Parameter.PlusThreeRow.number2 +
                                                            TGsGlobal.WStates.Parameter.PlusThreeRow.number1 +
                                                            TGsGlobal.WStates.Parameter.PlusThreeRow.number3);

                                                szExchange = string.Format("{0}{1}{2} {3}/{4}/{5}", count,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(
                                                        TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number1 +
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number3,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number2,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number4);
                                            }
                                            else if ((TGsGlobal.WStates.Parameter.PlusThreeRow.number3 > 0))
                                            {
                                                szExchange = string.Format("{0}{1}{2}+{3}{4}{5}/{6}{7}{8}/{9}{10}{11}",
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number1,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number3,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number2,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number4,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4);
                                            }
                                            else
                                            {
                                                szExchange = string.Format("{0}{1}{2}/{3}{4}{5}/{6}{7}{8}",
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number1,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number2,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2,
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.number4,
                                                    TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.PlusThreeRow.type1),
                                                    TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4);
                                            }
                                            break;
                                        }
                                }
                            }

                            //! 判断是否标注在钢筋之上
                            if (bShowBeamColonOnTop)
                            {
                                if ((szExchange.Length > 0))
                                {
                                    szExchange = "B" + szExchange;
                                }
                                if ((topsteel.Length > 0))
                                {
                                    topsteel = "T" + topsteel;
                                }
                            }
                            // The second line is stirrups, then bottom bars, then ";" and the top
                            // bars. It is drawn only when at least one part is non-empty.
                            number = number + szExchange;
                            if ((topsteel.Length > 0))
                            {
                                number = number + ";" + topsteel;
                            }
                            if ((number.Length > 0))
                            {
                                textX = textX + dirX + lineX;  //! 一行显示，向下
                                textY = textY + dirY + lineY;
                                if ((isBeamWithArrow == 1))
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, number, out h, out l, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, number, out h, out l, 256);
                                }
                                connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                                connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                                connumpos.m_chLineNum++; //! 记录行值

                                dimH = dimH + singleh;
                                if ((l > uh))
                                {
                                    uh = l;
                                }
                            }
                        }

                        dirX = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((s - 90) * 3.1415925f / 180f);
                        dirY = TGsGlobal.WStates.ShowFont.beamAg * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((s - 90) * 3.1415925f / 180f);
                        //! 写侧筋
                        szExchange = "";
                        if ((cContBeam.Cell[6] != null) && (cContBeam.Cell[6].GetCellType() == 8) && (cContBeam.Cell[6].GetCellShow() == 1))
                        {
                            cContBeam.Cell[6].SizeToStates();
                            if ((TGsGlobal.WStates.Parameter.Steel.number >= 0))
                            {
                                if ((TGsGlobal.WStates.ShowParameter.chNoMarkWaist == 0))
                                {
                                    szExchange = string.Format("G{0}{1}{2}", TGsGlobal.WStates.Parameter.Steel.number, TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                                }
                            }
                            else
                            {
                                szExchange = string.Format("N{0}{1}{2}", Math.Abs(TGsGlobal.WStates.Parameter.Steel.number), TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Steel.type), TGsGlobal.WStates.Parameter.Steel.diameter);
                            }
                        }
                        //! 写梁高
                        if ((cContBeam.Cell[7] != null) && (cContBeam.Cell[7].GetCellType() == 15) && (cContBeam.Cell[7].GetCellShow() == 1))
                        {
                            cContBeam.Cell[7].SizeToStates();
                            float fHigh = TGsGlobal.WStates.Parameter.Heigh.heigh;
                            if ((Math.Abs(fHigh) < 0.001))
                            {
                                topsteel = "(+0.0)";
                            }
                            else if ((fHigh < 0))
                            {
                                topsteel = string.Format("({0})", fHigh);
                            }
                            else
                            {
                                topsteel = string.Format("(+{0})", fHigh);
                            }

                            szExchange = szExchange + topsteel;
                        }

                        if ((szExchange.Length > 0))
                        {
                            textX = textX + dirX + lineX;
                            textY = textY + dirY + lineY;
                            if ((isBeamWithArrow == 1))
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(textX, textY, szExchange, out h, out l, 256);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(textX, textY, szExchange, out h, out l, 256);
                            }
                            connumpos.m_pfHs[connumpos.m_chLineNum] = singleh;
                            connumpos.m_pfLs[connumpos.m_chLineNum] = l;
                            connumpos.m_chLineNum++; //! 记录行值
                            dimH = dimH + singleh;
                            if ((l > uh))
                            {
                                uh = l;
                            }
                        }
                    }
                    // The block end moves one more step past the last line. The block leader below
                    // aims at this point.
                    textX = textX + dirX;
                    textY = textY + dirY;
                }
                // The block height leaves out the trailing gap. With three lines of singleh 400
                // and gap 100, dimH is 1200, connumpos.h is 1100 and the last m_pfHs entry becomes
                // 300. The index m_chLineNum - 1 assumes at least one line was recorded above.
                connumpos.m_pfHs[connumpos.m_chLineNum - 1] -= speciallen; //! 最后一行减去一个空格
                connumpos.h = dimH - speciallen; //! 总的高度
                connumpos.l = uh; //! 总的长度
                // Leaders and tags are drawn only when a view is given.
                if ((pView != null))
                {
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.Beam);

                    // dirX and dirY are reused again here, now as a step of BeamNoLineInter times
                    // proportion pointing backwards along the beam. perp is the unit normal (sin
                    // s, -cos s), so 0.5 * offset * perp moves a point half a beam width to one
                    // side.
                    dirX = -BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos(s * 3.1415925f / 180f);
                    dirY = -BeamNoLineInter * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin(s * 3.1415925f / 180f);
                    perpX = (float)Math.Sin(s * 3.1415925f / 180f);
                    perpY = -(float)Math.Cos(s * 3.1415925f / 180f);

                    //! 集中标注
                    if (TGsGlobal.WStates.ShowParameter.chLineForBeamContSize == 1)
                    {
                        // The later LineCrossPoint calls overwrite textX, textY, x and y, but the
                        // leader for the main block below needs the untouched values. They are
                        // saved here and restored at line 1522, after the size leader has been
                        // drawn from markX and markY.
                        float oldx = textX;
                        float oldy = textY;
                        float oldPosX = x;
                        float oldPosY = y;
                        // markX and markY mark the line after the number, that is, where the size
                        // text sits. This extra leader is therefore attached to the size line, not
                        // to the whole block.
                        textX = markX;
                        textY = markY;
                        if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                        {
                            if ((s > 45 && s < 135) || (s > 225 && s < 315)) // y偏角,x偏角
                            {
                                //.....'Y向主梁
                                if (szBeamNumber.Contains("LL"))
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁集中尺寸");
                                }
                                else
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁集中尺寸");
                                }
                            }
                            else if (szBeamNumber.Contains("LL"))
                            {
                                //.....'X向主梁
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁集中尺寸");
                            }
                            else
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁集中尺寸");
                            }
                        }
                        else if ((s > 45 && s < 135) || (s > 225 && s < 315))
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁集中尺寸");
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁集中尺寸");
                        }

                        // With no arrow, the leader runs from the beam point (a, b), moved to the
                        // beam edge, to whichever end of the text is nearer. That is either one
                        // step past the text start or the free point (x, y).
                        if ((isBeamWithArrow == 0))
                        {
                            if ((a - textX) * (a - textX) + (b - textY) * (b - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                            {
                                inbeamX = a;
                                inbeamY = b;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX = inbeamX + 0.5f * offset * perpX;
                                    inbeamY = inbeamY + 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX = inbeamX - 0.5f * offset * perpX;
                                    inbeamY = inbeamY - 0.5f * offset * perpY;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX + dirX, textY + dirY, 256);
                            }
                            else
                            {
                                inbeamX = a;
                                inbeamY = b;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX -= 0.5f * offset * perpX;
                                    inbeamY -= 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX += 0.5f * offset * perpX;
                                    inbeamY += 0.5f * offset * perpY;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, x, y, 256);
                            }

                            //! 画点
                            if ((TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1))
                            {
                                // The dot needs pen width 2, and the width-1 pen is restored right
                                // after so that the leader segments that follow keep their width.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.Beam);
                            }
                        }
                        else if (((float)Math.Abs(x - a) > 0.01f) || ((float)Math.Abs(y - b) > 0.01f))
                        {
                            if ((a - textX) * (a - textX) + (b - textY) * (b - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                            {
                                inbeamX = a;
                                inbeamY = b;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX = inbeamX + 0.5f * offset * perpX;
                                    inbeamY = inbeamY + 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX = inbeamX - 0.5f * offset * perpX;
                                    inbeamY = inbeamY - 0.5f * offset * perpY;
                                }
                                //! 从钢筋位置引出
                                if ((isBeamWithArrow == 1))
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX - dirX, textY - dirY, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX + dirX, textY + dirY, 256);
                                }
                            }
                            else
                            {
                                inbeamX = a;
                                inbeamY = b;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX -= 0.5f * offset * perpX;
                                    inbeamY -= 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX += 0.5f * offset * perpX;
                                    inbeamY += 0.5f * offset * perpY;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, x, y, 256);
                            }

                            if ((TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1))
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.Beam);
                            }
                        }
                        else
                        {
                            //!获得引线与钢筋边线的交点
                            if ((isBeamWithArrow == 1))
                            {
                                // This projects the beam point onto the line through (p, r) along
                                // the beam and writes the result into x and y. That is why x and y
                                // are saved before this block.
                                TGsGlobal.LineCrossPoint(a, b, oldx - dirX, oldy - dirY, p, r, p + dirX, r + dirY, ref x, ref y);
                            }
                            else
                            {
                                TGsGlobal.LineCrossPoint(a, b, oldx + dirX, oldy + dirY, p, r, p + dirX, r + dirY, ref x, ref y);
                            }

                            // If the saved text position is no farther from the crossing than (a,
                            // b) is, the block end is used instead of the size-line mark. This
                            // keeps the leader from passing through the text.
                            if (!((x - oldx) * (x - oldx) + (y - oldy) * (y - oldy) > (x - a) * (x - a) + (y - b) * (y - b)))
                            {
                                textX = oldx;
                                textY = oldy;
                            }

                            if ((isBeamWithArrow == 1))
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(a, b, textX - dirX, textY - dirY, 256);
                                TGsGlobal.LineCrossPoint(a, b, textX - dirX, textY - dirY, p, r, p + dirX, r + dirY, ref x, ref y);
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(a, b, textX + dirX, textY + dirY, 256);
                                TGsGlobal.LineCrossPoint(a, b, textX + dirX, textY + dirY, p, r, p + dirX, r + dirY, ref x, ref y);
                            }

                            // chBeamNoOutStraightLine 0 keeps the leader straight. Any other value
                            // draws a bent leader: one segment from the beam, then a second along
                            // the text direction to a corner point.
                            if ((TGsGlobal.WStates.ShowParameter.chBeamNoOutStraightLine == 0))
                            {
                                if ((x - textX) * (x - textX) + (y - textY) * (y - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                                {
                                    inbeamX = p;
                                    inbeamY = r;
                                    if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                    {
                                        inbeamX = inbeamX + 0.5f * offset * perpX;
                                        inbeamY = inbeamY + 0.5f * offset * perpY;
                                    }
                                    else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                    {
                                        inbeamX = inbeamX - 0.5f * offset * perpX;
                                        inbeamY = inbeamY - 0.5f * offset * perpY;
                                    }
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, a, b, 256);
                                }
                                else
                                {
                                    inbeamX = p;
                                    inbeamY = r;
                                    if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                    {
                                        inbeamX -= 0.5f * offset * perpX;
                                        inbeamY -= 0.5f * offset * perpY;
                                    }
                                    else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                    {
                                        inbeamX += 0.5f * offset * perpX;
                                        inbeamY += 0.5f * offset * perpY;
                                    }
                                    if ((isBeamWithArrow == 1))
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX - dirX, textY - dirY, 256);
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX + dirX, textY + dirY, 256);
                                    }
                                }
                                //! 画点
                                if ((TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1))
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.Beam);
                                }
                            }
                            else
                            {
                                //! 引线拐弯
                                float header_offsetX, header_offsetY;
                                if ((x - textX) * (x - textX) + (y - textY) * (y - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                                {
                                    inbeamX = p;
                                    inbeamY = r;
                                    if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                    {
                                        inbeamX = inbeamX + 0.5f * offset * perpX;
                                        inbeamY = inbeamY + 0.5f * offset * perpY;
                                    }
                                    else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                    {
                                        inbeamX = inbeamX - 0.5f * offset * perpX;
                                        inbeamY = inbeamY - 0.5f * offset * perpY;
                                    }
                                    header_offsetX = a;
                                    header_offsetY = b;
                                }
                                else
                                {
                                    inbeamX = p;
                                    inbeamY = r;
                                    if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                    {
                                        inbeamX -= 0.5f * offset * perpX;
                                        inbeamY -= 0.5f * offset * perpY;
                                    }
                                    else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                    {
                                        inbeamX += 0.5f * offset * perpX;
                                        inbeamY += 0.5f * offset * perpY;
                                    }
                                    if ((isBeamWithArrow == 1))
                                    {
                                        header_offsetX = textX - dirX;
                                        header_offsetY = textY - dirY;
                                    }
                                    else
                                    {
                                        header_offsetX = textX + dirX;
                                        header_offsetY = textY + dirY;
                                    }
                                }
                                // The corner is where a line through the text end, running in the
                                // leader direction, meets the line through (p, r) perpendicular to
                                // it (direction dirY, -dirX). The two segments then meet at a
                                // right angle at (x, y).
                                TGsGlobal.LineCrossPoint(header_offsetX, header_offsetY, header_offsetX + dirX, header_offsetY + dirY, p, r, p + dirY, r - dirX, ref x, ref y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, x, y, 256);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(header_offsetX, header_offsetY, x, y, 256);
                                //! 画点
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 0 || TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 1, TGsGlobal.WStates.GraphColor.Beam);
                                }
                            }
                        }

                        textX = oldx;
                        textY = oldy;
                        x = oldPosX;
                        y = oldPosY;
                        if (szBeamNumber.Contains("KL") || szBeamNumber.Contains("LL") || szBeamNumber.Contains("KZL") || szBeamNumber.Contains("TZL") || szBeamNumber.Contains("XL"))
                        {
                            if ((s > 45 && s < 135) || (s > 225 && s < 315)) // y偏角,x偏角
                            {
                                //.....'Y向主梁
                                if (szBeamNumber.Contains("LL"))
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向连梁集中标注");
                                }
                                else
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向主梁集中标注");
                                }
                            }
                            else if (szBeamNumber.Contains("LL"))
                            {
                                //.....'X向主梁
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向连梁集中标注");
                            }
                            else
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向主梁集中标注");
                            }
                        }
                        else if ((s > 45 && s < 135) || (s > 225 && s < 315))
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("Y向次梁集中标注");
                        }
                        else
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("X向次梁集中标注");
                        }
                    }

                    // This is the main block leader. It uses the same side and edge rules as the
                    // size leader above, but its first point is the block end (textX, textY)
                    // instead of the size mark.
                    if ((isBeamWithArrow == 0))
                    {
                        if ((a - textX) * (a - textX) + (b - textY) * (b - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                        {
                            inbeamX = a;
                            inbeamY = b;
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                            {
                                inbeamX = inbeamX + 0.5f * offset * perpX;
                                inbeamY = inbeamY + 0.5f * offset * perpY;
                            }
                            else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                            {
                                inbeamX = inbeamX - 0.5f * offset * perpX;
                                inbeamY = inbeamY - 0.5f * offset * perpY;
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX + dirX, textY + dirY, 256);
                            if (pBeam != null)
                            {
                                // Each leader end also gets a view tag, placed tagOffset times
                                // proportion off the end point, perpendicular to the beam. The
                                // side of the offset follows the end: ends on the text side shift
                                // one way, and ends at (x, y) or (a, b) shift the other. The tag
                                // code differs from branch to branch.
                                nX = textX + dirX - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                nY = textY + dirY + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                pBeam.AddATag(pView, nX, nY, 213);
                            }
                        }
                        else
                        {
                            inbeamX = a;
                            inbeamY = b;
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                            {
                                inbeamX -= 0.5f * offset * perpX;
                                inbeamY -= 0.5f * offset * perpY;
                            }
                            else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                            {
                                inbeamX += 0.5f * offset * perpX;
                                inbeamY += 0.5f * offset * perpY;
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, x, y, 256);
                            if (pBeam != null)
                            {
                                nX = x + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                nY = y - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                pBeam.AddATag(pView, nX, nY, 210);
                            }
                        }

                        //! 画点
                        if ((TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1))
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                        }
                    }
                    else if ((float)Math.Abs(x - a) > 0.01f || (float)Math.Abs(y - b) > 0.01f)
                    {
                        if ((a - textX) * (a - textX) + (b - textY) * (b - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                        {
                            inbeamX = a;
                            inbeamY = b;
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                            {
                                inbeamX = inbeamX + 0.5f * offset * perpX;
                                inbeamY = inbeamY + 0.5f * offset * perpY;
                            }
                            else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                            {
                                inbeamX = inbeamX - 0.5f * offset * perpX;
                                inbeamY = inbeamY - 0.5f * offset * perpY;
                            }
                            if ((isBeamWithArrow == 1))
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX - dirX, textY - dirY, 256);
                                if (pBeam != null)
                                {
                                    nX = textX - dirX - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                    nY = textY - dirY + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                    pBeam.AddATag(pView, nX, nY, 212);
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX + dirX, textY + dirY, 256);
                                if (pBeam != null)
                                {
                                    nX = textX + dirX - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                    nY = textY + dirY + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                    pBeam.AddATag(pView, nX, nY, 213);
                                }
                            }
                        }
                        else
                        {
                            inbeamX = a;
                            inbeamY = b;
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                            {
                                inbeamX -= 0.5f * offset * perpX;
                                inbeamY -= 0.5f * offset * perpY;
                            }
                            else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                            {
                                inbeamX += 0.5f * offset * perpX;
                                inbeamY += 0.5f * offset * perpY;
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, x, y, 256);
                            if (pBeam != null)
                            {
                                if ((isBeamWithArrow == 1))
                                {
                                    nX = x + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                    nY = y - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                    pBeam.AddATag(pView, nX, nY, 211);
                                }
                                else
                                {
                                    nX = x + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                    nY = y - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                    pBeam.AddATag(pView, nX, nY, 210);
                                }
                            }
                        }

                        //! 画点
                        if ((TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1))
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                        }
                    }
                    else
                    {
                        if ((isBeamWithArrow == 1))
                        {
                            // This is the arrow case where the free point is still at (a, b). The
                            // leader is drawn from (a, b) to the text, and the crossing with the
                            // beam line is stored in x and y for the straight or bent segment
                            // drawn after it.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(a, b, textX - dirX, textY - dirY, 256);
                            TGsGlobal.LineCrossPoint(a, b, textX - dirX, textY - dirY, p, r, p + dirX, r + dirY, ref x, ref y);
                            if (pBeam != null)
                            {
                                nX = a + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                nY = b - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                pBeam.AddATag(pView, nX, nY, 211);
                            }
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(a, b, textX + dirX, textY + dirY, 256);
                            TGsGlobal.LineCrossPoint(a, b, textX + dirX, textY + dirY, p, r, p + dirX, r + dirY, ref x, ref y);
                            if (pBeam != null)
                            {
                                nX = a + tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sinValue;
                                nY = b - tagOffset * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosValue;
                                pBeam.AddATag(pView, nX, nY, 210);
                            }
                        }

                        if ((TGsGlobal.WStates.ShowParameter.chBeamNoOutStraightLine == 0))
                        {
                            if ((x - textX) * (x - textX) + (y - textY) * (y - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                            {
                                inbeamX = p;
                                inbeamY = r;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX = inbeamX + 0.5f * offset * perpX;
                                    inbeamY = inbeamY + 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX = inbeamX - 0.5f * offset * perpX;
                                    inbeamY = inbeamY - 0.5f * offset * perpY;
                                }
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, a, b, 256);
                            }
                            else
                            {
                                inbeamX = p;
                                inbeamY = r;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX -= 0.5f * offset * perpX;
                                    inbeamY -= 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX += 0.5f * offset * perpX;
                                    inbeamY += 0.5f * offset * perpY;
                                }
                                if ((isBeamWithArrow == 1))
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX - dirX, textY - dirY, 256);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, textX + dirX, textY + dirY, 256);
                                }
                            }
                            //! 画点
                            if ((TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1))
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                            }
                        }
                        else
                        {
                            float cornerX, cornerY;
                            if ((x - textX) * (x - textX) + (y - textY) * (y - textY) > (x - a) * (x - a) + (y - b) * (y - b))
                            {
                                inbeamX = p;
                                inbeamY = r;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX = inbeamX + 0.5f * offset * perpX;
                                    inbeamY = inbeamY + 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX = inbeamX - 0.5f * offset * perpX;
                                    inbeamY = inbeamY - 0.5f * offset * perpY;
                                }
                                cornerX = a;
                                cornerY = b;
                            }
                            else
                            {
                                inbeamX = p;
                                inbeamY = r;
                                if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 1)
                                {
                                    inbeamX -= 0.5f * offset * perpX;
                                    inbeamY -= 0.5f * offset * perpY;
                                }
                                else if (TGsGlobal.WStates.ShowParameter.chBeamNoLineFromBeamEdge == 2)
                                {
                                    inbeamX += 0.5f * offset * perpX;
                                    inbeamY += 0.5f * offset * perpY;
                                }
                                if ((isBeamWithArrow == 1))
                                {
                                    cornerX = textX - dirX;
                                    cornerY = textY - dirY;
                                }
                                else
                                {
                                    cornerX = textX + dirX;
                                    cornerY = textY + dirY;
                                }
                            }
                            // This is the same right-angle corner as at line 1507, this time for
                            // the block leader.
                            TGsGlobal.LineCrossPoint(cornerX, cornerY, cornerX + dirX, cornerY + dirY, p, r, p + dirY, r - dirX, ref x, ref y);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(inbeamX, inbeamY, x, y, 256);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(cornerX, cornerY, x, y, 256);
                            // The width-1 pen is released before the dot pen is set. Line 1820
                            // then releases whichever pen is left.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                            //! 画点
                            if (TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 0 || TGsGlobal.WStates.ShowParameter.chBeamNoLineDot == 1)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 2, TGsGlobal.WStates.GraphColor.Beam);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, 0.0004f, inbeamX, inbeamY, false);
                            }
                        }
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen();
                }
                // The group name is released only on the block path. The simple-number path above
                // never clears it.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelGroupName();
            }

            // This releases the number font set at line 77. The early returns release it
            // themselves.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
        }
    }
}
