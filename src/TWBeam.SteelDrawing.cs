/*
 * Draws the reinforcement annotations of one beam span on the shared canvas and, when a Revit beam
 * is passed, places a matching tag in the given view for each drawn text. ShowSteel first derives
 * the reading direction from the first segment and folds it so text is never upside down. It then
 * draws in turn the top end bars, the bottom-left bars, the bottom bars with the member name, the
 * end densification ranges, the end stirrup texts, the middle block of section, elevation and
 * middle stirrups, and finally a separator line. The steps pass layout on through the anchors
 * pfstrpos, m_pUpStrPos and m_pDownStrPos, whose h and l are overwritten with drawn text sizes,
 * and through the shared Parameter state that every SizeToStates call refills. The canvas line
 * offset, the foundation flag and the selected font are global state that the method changes on
 * the way and puts back before it returns.
 */
using System;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;

namespace PrivoNia
{
    //平面细部节点信息
    public partial class TWBeam : PrivoNia.TWGraph
    {
        //绘制当前梁
        public void ShowSteel(TStrPos strpos = null, TBeam pBeam = null, Autodesk.Revit.DB.View pView=null)
        {
            // tx2/ty2 receive every tag anchor computed below. They are only read when a Revit
            // beam is supplied.
            float tx2, ty2;
            // The tag-info list exists only when a Revit beam is given. Every use of it further
            // down sits under a pBeam != null check.
            TLinkedList<STagInform> pTagInformHead = null;
            // All three parameters are optional. A null pBeam draws on the canvas only, while a
            // non-null one also places tags in pView through AddATag and FormTags. strpos is
            // tested with == against each anchor, and the matching block is drawn in the Picked
            // colour only when picked is also true.
            if (pBeam != null)
                pTagInformHead = new TLinkedList<STagInform>();
            // Nothing is drawn for a continuous beam whose show count is zero.
            if (m_pContBeam != null && m_pContBeam.numshow == 0)
                return;
            // Beams whose continuous beam has type 1 are skipped unless the global switch for them
            // is on.
            if (!TGsGlobal.WStates.bShowLLBeam && GBBeam != null && GBBeam.GBContBeam != null && GBBeam.GBContBeam.m_chBeamType == 1)
                return;

            // TagInform only holds the entry being built. Each use assigns a new STagInform before
            // filling it, so entries already added to the list are not overwritten.
            STagInform TagInform;
            // Save the canvas line offset and the global foundation flag, because this method
            // overwrites both and puts them back at the very end. The early returns above happen
            // before anything is changed, so they need no restore.
            float fLineOff = TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF;
            bool bShowFoundSteel = TGsGlobal.WStates.bShowFoundSteel;
            // isbeam == -1 switches the shared flag to the foundation layout, which stacks the
            // lower text the other way. The flag is read again by the middle-text block below.
            if (isbeam == -1)
                TGsGlobal.WStates.bShowFoundSteel = true;
            else
                TGsGlobal.WStates.bShowFoundSteel = false;
            // fw2 and fh2 are scratch measurements. In the bottom-bar tag formulas fh2 is the
            // distance along the beam and fw2 the distance across it, and in those formulas every
            // part is measured again right before its tag is placed.
            float fw2, fh2;
            // Measuring a blank string gives fw2/fh2 a defined value before any branch reads them.
            // The bottom-bar branches overwrite both with the size of the real text.
            TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth((" "), out fw2, out fh2);
            // With GBBeam null nothing is drawn or tagged; the method only sets the foundation
            // flag and then restores it, together with the line offset, at the end.
            if (GBBeam != null)
            {
                // angle1 is the text direction in degrees. It is folded into the readable range
                // below and then used as the font rotation in every SetFont call, for
                // fTemp1/fTemp2, and for every offset computed across the beam.
                float angle1;
                // Line type 3 is an arc segment. Its text direction comes from the chord between
                // two points on a unit circle around the arc centre, not from the end points
                // themselves.
                if (LineHead.First.Value.GetLineType() == 3)
                {
                    // GetCPara fills xc, yc with the arc centre. The cast requires a type-3 first
                    // segment to be a TCBeamSeg.
                    float xc, yc;
                    float sbAng21, stAng21, stc1x, stc1y, stc2x, stc2y;
                    ((TCBeamSeg)LineHead.First.Value).GetCPara(out xc, out yc);
                    // Here innerpoint1[i].y holds an angle in degrees, and 3.1415925f/180 converts
                    // it to radians. For example, angles 0 and 90 give the points (xc+1, yc) and
                    // (xc, yc+1), so the chord direction is 135 degrees.
                    stAng21 = innerpoint1[0].y * 3.1415925f / 180.0f;
                    stc1x = xc + (float)Math.Cos(stAng21);
                    stc1y = yc + (float)Math.Sin(stAng21);
                    sbAng21 = innerpoint1[1].y * 3.1415925f / 180.0f;
                    stc2x = xc + (float)Math.Cos(sbAng21);
                    stc2y = yc + (float)Math.Sin(sbAng21);

                    // GetAngle is given the chord from the start-angle point to the end-angle
                    // point, so the order of innerpoint1[0] and innerpoint1[1] decides which of
                    // the two opposite directions comes out before the fold below.
                    angle1 = TGsGlobal.GetAngle(stc1x, stc1y, stc2x, stc2y);
                }
                else
                {
                    // For a straight segment the direction runs from innerpoint1[0] to
                    // innerpoint1[1]. These are the same two points the densification block later
                    // takes in reverse order when the direction has been turned.
                    angle1 = TGsGlobal.GetAngle(innerpoint1[0].x, innerpoint1[0].y, innerpoint1[1].x, innerpoint1[1].y);
                }
                bool bRighttoLeft = false;
                // Directions in (92, 272] are turned by 180 degrees so the text never reads upside
                // down. For example, 180 becomes 0 and 272 becomes 92, while 92 itself stays 92.
                // The 2-degree margin keeps near-vertical beams from flipping back and forth.
                // bRighttoLeft records the turn so the end-point order can be swapped later.
                if (angle1 > 92.0f && angle1 <= 272.0f)
                {
                    bRighttoLeft = true;
                    angle1 -= 180.0f;
                }
                float fTemp1, fTemp2;
                // fTemp1/fTemp2 are the cosine and sine of the final text angle. Every tag
                // position below moves along (fTemp1, fTemp2) for the reading direction and along
                // (fTemp2, -fTemp1) for the side of the line.
                fTemp1 = (float)Math.Cos(angle1 * 3.1415925f / 180.0f);
                fTemp2 = (float)Math.Sin(angle1 * 3.1415925f / 180.0f);
                // This font stays selected for all text in the block. A highlighted item swaps in
                // the Picked colour and must swap back to Text before the next item, and the final
                // DelFont releases it.
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                // At most two cells are ever gathered into this array, so its four slots are never
                // exceeded. vecnum is how many of them are filled.
                TCell[] ppCell = new TCell[4];
                // vecnum counts the cells gathered for the current group and is set to 0 before
                // each one. The count left by the bottom-bar group is read again by the
                // member-name block, and from the middle block on vecnum counts the section and
                // elevation items instead.
                short vecnum;
                //绘制梁箍筋信息
                bool bShowXZ = false;
                // The branch-number test runs only when cell 0 is type 4. SizeToStates copies the
                // cell into the shared Parameter state that the next line reads.
                if (GBBeam != null && GBBeam.Cell[0] != null && GBBeam.Cell[0].GetCellType() == 4)
                {
                    GBBeam.Cell[0].SizeToStates();
                    // bShowXZ turns on when the branch number contains "P" in either case. It
                    // selects the layouts that lead the text out to one side.
                    if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") || TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                        bShowXZ = true;
                }
                bool bSingleBeam = false;
                // bSingleBeam means the continuous beam holds exactly one span. In that case the
                // led-out layouts are skipped and the centred ones are used.
                if (bShowXZ && GBBeam.GBContBeam != null && GBBeam.GBContBeam.GBBeamHead != null && GBBeam.GBContBeam.GBBeamHead.First != null && GBBeam.GBContBeam.GBBeamHead.Count == 1)
                    bSingleBeam = true;
                //绘制左上部钢筋信息
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0.00001f * TGsGlobal.WStates.ShowParameter.chBeamAbutSteelDistToLine * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                vecnum = 0;
                // Only a cell whose show flag is 1 is drawn. vecnum stays 0 otherwise, and the
                // whole top-left block is skipped.
                if (GBBeam.Cell[24] != null && GBBeam.Cell[24].GetCellShow() == 1)
                {
                    // ppCell is not cleared between groups. Each group writes from slot 0 and
                    // passes its own vecnum as the count, so a slot left over from an earlier
                    // group is never part of the count.
                    ppCell[vecnum] = GBBeam.Cell[24];
                    vecnum++;
                }
                // For these top groups the two codes passed to ShowSteels are passed unchanged to
                // GetTagXY, so the drawn text and its tag use the same layout. A change to one
                // call of such a pair has to be made to its partner too.
                if (vecnum>0)
                {
                    // The led-out position (code 2) is used only when the outside-steel setting is
                    // 0, the segment is not an arc and bShowXZ holds. Otherwise the text goes to
                    // the end side (code 1 or 3).
                    if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0 && LineHead.First.Value.GetLineType() != 3 && bShowXZ != false)
                    {
                        // leftright decides which end anchor holds this span's left end. With 1
                        // the left bars go to pfstrpos[0] with tag 220; otherwise they go to
                        // pfstrpos[2] with tag 222.
                        if (leftright == 1)
                        {
                            // Highlight, draw, then restore. If the restore step is removed, every
                            // later text in the span is drawn in the Picked colour.
                            if (picked && strpos == pfstrpos[0])
                            {
                                // Every colour swap releases the current font and selects a new
                                // one with the same face, size, rotation and style name, changing
                                // only the colour. DelFont always comes first in each pair.
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");

                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[0], 2, 1);
                            if (pBeam != null)
                            {
                                // The tag anchor uses the same position codes that ShowSteels just
                                // used, so the Revit tag lands on the drawn text.
                                pfstrpos[0].GetTagXY(2, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 220);
                            }
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                        else
                        {

                            // The highlight test names the same anchor that the text is drawn at,
                            // here pfstrpos[2]. Picking pfstrpos[0] therefore leaves this text in
                            // the Text colour, and picking pfstrpos[2] highlights it.
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            // The led-out codes (2, 1) are the same for both orientations; only
                            // the anchor and the tag type change with leftright.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[2], 2, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[2].GetTagXY(2, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 222);
                            }
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                    }
                    else
                    {
                        // In the end-side layout the code follows the anchor: text at pfstrpos[0]
                        // is drawn with code 1 and text at pfstrpos[2] with code 3. The same rule
                        // holds for the top-right group below, whichever end the bars belong to.
                        if (leftright == 1)
                        {
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            // For example, with leftright == 1 the left bars are drawn here at
                            // pfstrpos[0] with code 1; with any other leftright the same cell goes
                            // to pfstrpos[2] with code 3 in the branch below.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[0], 1, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[0].GetTagXY(1, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 220);
                            }
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                        else
                        {

                            // This branch differs from the led-out one above only in the code, 3
                            // instead of 2, both in ShowSteels and in GetTagXY.
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[2], 3, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[2].GetTagXY(3, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 222);
                            }
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                    }
                }
                //绘制右上部钢筋信息
                vecnum = 0;
                // The right top bars mirror the left ones: for leftright == 1 they go to
                // pfstrpos[2], otherwise to pfstrpos[0]. The tag type always follows the anchor
                // used, 222 or 220.
                if (GBBeam.Cell[27] != null && GBBeam.Cell[27].GetCellShow() == 1)
                {
                    // Each top group has one source cell, so vecnum is 0 or 1 here and only
                    // ppCell[0] is used.
                    ppCell[vecnum] = GBBeam.Cell[27];
                    vecnum++;
                }
                if (vecnum>0)
                {
                    // The layout test uses the same three conditions as the top-left group, so
                    // when both top cells show, their texts are laid out with the same kind of
                    // code.
                    if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0 && LineHead.First.Value.GetLineType() != 3 && bShowXZ != false)
                    {
                        if (leftright == 1)
                        {
                            // With leftright == 1 the right end is pfstrpos[2]. Picking
                            // pfstrpos[2] thus highlights the right top bars in this orientation
                            // and the left top bars in the other one.
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[2], 2, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[2].GetTagXY(2, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 222);
                            }
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                        else
                        {
                            // With leftright other than 1 the right bars take pfstrpos[0], the
                            // anchor the left bars use in the other orientation, and tag 220 goes
                            // with it.
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[0], 2, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[0].GetTagXY(2, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 220);
                            }
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                    }
                    else
                    {
                        if (leftright == 1)
                        {
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            // Code 3 at pfstrpos[2], the same pairing that the top-left group uses
                            // for this anchor in its end-side branch.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[2], 3, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[2].GetTagXY(3, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 222);
                            }
                            if (picked && strpos == pfstrpos[2])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                        else
                        {
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                            }
                            // Code 1 at pfstrpos[0], again following the anchor rather than which
                            // end's bars are drawn.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[0], 1, 1);
                            if (pBeam != null)
                            {
                                pfstrpos[0].GetTagXY(1, 1, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 220);
                            }
                            if (picked && strpos == pfstrpos[0])
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                            }
                        }
                    }
                }
                //绘制左下部钢筋信息
                vecnum = 0;
                // The bottom-left bars always use pfstrpos[1] and tag 221, whatever leftright is.
                if (GBBeam.Cell[33] != null && GBBeam.Cell[33].GetCellShow() == 1)
                {
                    ppCell[vecnum] = GBBeam.Cell[33];
                    vecnum++;
                }
                if (vecnum>0)
                {
                    // Neither bShowXZ nor the led-out setting affects this group: it is always
                    // drawn with codes (2, 1) at pfstrpos[1], and the tag uses the same pair.
                    if (picked && strpos == pfstrpos[1])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                    }
                    TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[1], 2, 1);
                    if (pBeam != null)
                    {
                        pfstrpos[1].GetTagXY(2, 1, fTemp1, fTemp2, out tx2, out ty2);
                        // Tag 221 belongs to pfstrpos[1], so tags 220, 221 and 222 follow anchors
                        // 0, 1 and 2 across the three end groups.
                        pBeam.AddATag(pView, tx2, ty2, 221);
                    }
                    if (picked && strpos == pfstrpos[1])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    }
                }
                //绘制下钢筋信息
                TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF =0.00001f * TGsGlobal.WStates.ShowParameter.chBeamBottomSteelDistToLine * 0.01f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                vecnum = 0;
                // bXBLHead is true whenever cell 47 shows, even when cell 13 does not. vecnum then
                // tells the cases apart: 2 for both parts, 1 with bXBLHead for cell 47 alone, and
                // 1 without it for cell 13 alone.
                bool bXBLHead = false;
                if (GBBeam.Cell[13] != null && GBBeam.Cell[13].GetCellShow() == 1)
                {
                    ppCell[vecnum] = GBBeam.Cell[13];
                    vecnum++;
                }
                // Cell 47 is added after cell 13, so when both show, ppCell[0] is 13 and ppCell[1]
                // is 47. bXBLHead marks that the cell-47 part is present and switches to style 3.
                if (GBBeam.Cell[47] != null && GBBeam.Cell[47].GetCellShow() == 1)
                {
                    ppCell[vecnum] = GBBeam.Cell[47];
                    bXBLHead = true;
                    vecnum++;
                }
                // vecnum is 0, 1 or 2 here. With 0 nothing in this group runs, and pfstrpos[4] is
                // left for the name block to reset.
                if (vecnum>0)
                {
                    // The Picked colour set here stays on through every layout branch of the
                    // bottom group and is restored only after all of them, at the end of the
                    // group.
                    if (picked && strpos == pfstrpos[4])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                    }
                    //不旋转集中标注后不显示
                    if (LineHead.First.Value.GetLineType() != 3 && bShowXZ != false && !bSingleBeam)
                    {
                        // Led-out layouts are used only for straight segments of a multi-span beam
                        // with bShowXZ. Arcs, single spans and beams without bShowXZ take the
                        // centred branch at the end of this group.
                        if (!bSingleBeam)
                        {
                            // The bottom group uses the led-out text when chXBLOutShowSteel is 1,
                            // while the top groups use their led-out code when it is 0.
                            if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                            {
                                // xblhead picks the side the led-out text grows toward. With 1 the
                                // text is anchored at its left and extends forward along the beam;
                                // otherwise it is anchored at its right and extends backward.
                                if (xblhead == 1)
                                {
                                    // Cell 13 alone is drawn with the second code 2 and gets one
                                    // tag 223; its GetTagXY call uses side code 3 although
                                    // ShowSteels received 2.
                                    if (!bXBLHead)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 1, 2);
                                        if (pBeam != null)
                                        {
                                            pfstrpos[4].GetTagXY(1, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 223);
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 1, 3);
                                        if (pBeam != null)
                                        {
                                            // Here vecnum == 1 can only mean cell 47 alone, so a
                                            // single tag 224 is enough. With two cells, each part
                                            // gets its own tag, 223 and 224.
                                            if (vecnum == 1)
                                            {
                                                pfstrpos[4].GetTagXY(1, 3, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 224);
                                            }
                                            else
                                            {
                                                // chBottomEveryLine == 0 puts both parts on one
                                                // line. Their tags then sit at the two ends of the
                                                // line length l, offset sideways by half the line
                                                // height plus the line offset. Otherwise the parts
                                                // are stacked, and the second tag steps 1.5 times
                                                // the text width and offset sideways instead of 0.5.
                                                if (TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0)
                                                {
                                                    // Measuring each part's own string sets fh2 before
                                                    // the position is computed. The order of measure,
                                                    // compute, add tag must be kept for each part.
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                                    // Along the line: 0.5*fh2 from the anchor. Across
                                                    // it: 0.5*h + LINEOFF*proportion along (sin, -cos).
                                                    // For example, at angle 0 with fh2 = 2, h = 4 and an
                                                    // offset of 1, the tag lands at (x+1, y-3).
                                                    tx2 = pfstrpos[4].x + 0.5f * fh2 * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y + 0.5f * fh2 * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 223);
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                                    // The second tag sits at the far end of the line, l
                                                    // minus half of cell 47's fh2 along the beam. For
                                                    // example, with l = 10 and fh2 = 2 it is 9 units
                                                    // from the anchor, with the same sideways offset as
                                                    // the first tag.
                                                    tx2 = pfstrpos[4].x + (pfstrpos[4].l - 0.5f * fh2) * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y + (pfstrpos[4].l - 0.5f * fh2) * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 224);
                                                }
                                                else
                                                {
                                                    // Stacked variant: the sideways offset is half the
                                                    // part's own width fw2 plus the line offset, instead
                                                    // of half the block height h.
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                                    tx2 = pfstrpos[4].x + 0.5f * fh2 * fTemp1 + (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y + 0.5f * fh2 * fTemp2 - (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 223);
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                                    // For example, with fw2 = 2 and fh2 = 2 for both
                                                    // parts and LINEOFF*proportion = 1, the first tag
                                                    // lands 1 along and 2 across the beam, and the
                                                    // second 2 along and 4.5 across.
                                                    tx2 = pfstrpos[4].x + fh2 * fTemp1 + (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y + fh2 * fTemp2 - (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 224);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // With xblhead other than 1 the choices are the same as above
                                    // but use code 3, and every along-beam term is subtracted, so
                                    // the tags lie behind the anchor.
                                    if (!bXBLHead)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 3, 2);
                                        if (pBeam != null)
                                        {
                                            pfstrpos[4].GetTagXY(3, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 223);
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 3, 3);
                                        if (pBeam != null)
                                        {
                                            if (vecnum == 1)
                                            {
                                                // Cell 47 alone, drawn backward: one tag 224, placed
                                                // with the same codes (3, 3) that ShowSteels
                                                // received.
                                                pfstrpos[4].GetTagXY(3, 3, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 224);
                                            }
                                            else
                                            {
                                                if (TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0)
                                                {
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                                    // Backward one-line case: cell 13's part is now the
                                                    // far one, l - 0.5*fh2 behind the anchor, and cell
                                                    // 47's part lies 0.5*fh2 behind it. For example, l =
                                                    // 10 and fh2 = 2 put them 9 and 1 units back.
                                                    tx2 = pfstrpos[4].x - (pfstrpos[4].l - 0.5f * fh2) * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y - (pfstrpos[4].l - 0.5f * fh2) * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 223);
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                                    tx2 = pfstrpos[4].x - 0.5f * fh2 * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y - 0.5f * fh2 * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 224);
                                                }
                                                else
                                                {
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                                    // Backward stacked case: both tags step back by
                                                    // 0.5*fh2 of their own part, and only the sideways
                                                    // offset, 0.5 or 1.5 times the width plus the
                                                    // matching LINEOFF term, tells them apart.
                                                    tx2 = pfstrpos[4].x - 0.5f * fh2 * fTemp1 + (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y - 0.5f * fh2 * fTemp2 - (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 223);
                                                    TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                                    tx2 = pfstrpos[4].x - 0.5f * fh2 * fTemp1 + (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                    ty2 = pfstrpos[4].y - 0.5f * fh2 * fTemp2 - (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                    pBeam.AddATag(pView, tx2, ty2, 224);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A led-out-eligible beam with chXBLOutShowSteel other than 1 is
                                // drawn centred, with exactly the same calls and tag rules as the
                                // non-led-out branch further down.
                                if (!bXBLHead)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 2, 2);
                                    if (pBeam != null)
                                    {
                                        pfstrpos[4].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 223);
                                    }
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 2, 3);
                                    if (pBeam != null)
                                    {
                                        if (vecnum == 1)
                                        {
                                            pfstrpos[4].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 224);
                                        }
                                        else
                                        {
                                            if (TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0)
                                            {
                                                TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                                // In the centred layout the anchor is the middle of
                                                // the text, so the two tags sit at plus and minus
                                                // half of (l - fh2) from it.
                                                tx2 = pfstrpos[4].x - 0.5f * (pfstrpos[4].l - fh2) * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                ty2 = pfstrpos[4].y - 0.5f * (pfstrpos[4].l - fh2) * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                pBeam.AddATag(pView, tx2, ty2, 223);
                                                TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                                // For example, with l = 10 and fh2 = 2 the two tags
                                                // sit 4 units either side of the anchor, cell 13's
                                                // behind and cell 47's ahead.
                                                tx2 = pfstrpos[4].x + 0.5f * (pfstrpos[4].l - fh2) * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                ty2 = pfstrpos[4].y + 0.5f * (pfstrpos[4].l - fh2) * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                pBeam.AddATag(pView, tx2, ty2, 224);
                                            }
                                            else
                                            {
                                                TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                                // The 0.0f terms keep the formula the same shape as
                                                // the other branches. Stacked centred tags have no
                                                // along-line shift.
                                                tx2 = pfstrpos[4].x - 0.0f * fTemp1 + (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                ty2 = pfstrpos[4].y - 0.0f * fTemp2 - (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                pBeam.AddATag(pView, tx2, ty2, 223);
                                                TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                                tx2 = pfstrpos[4].x + 0.0f * fTemp1 + (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                                ty2 = pfstrpos[4].y + 0.0f * fTemp2 - (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                                pBeam.AddATag(pView, tx2, ty2, 224);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Arcs, single spans and beams without bShowXZ are always drawn centred
                        // with code 2; the tag rules match the centred branch above.
                        if (!bXBLHead)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 2, 2);
                            if (pBeam != null)
                            {
                                pfstrpos[4].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                pBeam.AddATag(pView, tx2, ty2, 223);
                            }
                        }
                        else
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.ShowSteels(ppCell, vecnum, pfstrpos[4], 2, 3);
                            if (pBeam != null)
                            {
                                if (vecnum == 1)
                                {
                                    pfstrpos[4].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                    pBeam.AddATag(pView, tx2, ty2, 224);
                                }
                                else
                                {
                                    if (TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                        tx2 = pfstrpos[4].x - 0.5f * (pfstrpos[4].l - fh2) * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                        ty2 = pfstrpos[4].y - 0.5f * (pfstrpos[4].l - fh2) * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                        pBeam.AddATag(pView, tx2, ty2, 223);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                        tx2 = pfstrpos[4].x + 0.5f * (pfstrpos[4].l - fh2) * fTemp1 + (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                        ty2 = pfstrpos[4].y + 0.5f * (pfstrpos[4].l - fh2) * fTemp2 - (0.5f * pfstrpos[4].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                        pBeam.AddATag(pView, tx2, ty2, 224);
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[13].GetCellStr(false), out fw2, out fh2);
                                        tx2 = pfstrpos[4].x - 0.0f * fTemp1 + (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                        ty2 = pfstrpos[4].y - 0.0f * fTemp2 - (0.5f * fw2 + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                        pBeam.AddATag(pView, tx2, ty2, 223);
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.getGsTextStrWidth(GBBeam.Cell[47].GetCellStr(false), out fw2, out fh2);
                                        tx2 = pfstrpos[4].x + 0.0f * fTemp1 + (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                        ty2 = pfstrpos[4].y + 0.0f * fTemp2 - (1.5f * fw2 + 1.5f * TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                        pBeam.AddATag(pView, tx2, ty2, 224);
                                    }
                                }
                            }
                        }
                    }
                    // Keyed to the same test as the highlight at the start of the group, so the
                    // Text colour is selected again only when it was swapped out.
                    if (picked && strpos == pfstrpos[4])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    }
                }
                //绘制构件名称
                if (m_chYZNames.Length > 0)
                {
                    // Everything from "叠合" onward is cut from the name, so for example "ABC叠合X" is
                    // shown as "ABC". A name that starts with it becomes empty but is still drawn.
                    string strYZName = m_chYZNames;
                    int nNameIndex = strYZName.IndexOf("叠合");
                    if (nNameIndex >= 0)
                        strYZName = strYZName.Substring(0, nNameIndex);
                    // With no bottom bars drawn, pfstrpos[4] is cleared so the name starts at the
                    // anchor itself. Otherwise the name follows the bottom-bar text.
                    if (vecnum == 0)
                    {
                        // Zeroing l makes the name start after the fixed gap alone, and zeroing h
                        // lets the name's own height become the block height below.
                        pfstrpos[4].h = 0.0f;
                        pfstrpos[4].l = 0.0f;
                    }
                    // fNameH and fNameL receive the height and length of the drawn name, which
                    // then feed its tag and the growth of pfstrpos[4].
                    float fNameH, fNameL;
                    // fNameCos and fNameSin have the same values as fTemp1 and fTemp2; the name
                    // position is computed from these and its tag from fTemp1 and fTemp2.
                    float fNameCos = (float)Math.Cos(angle1 * 3.1415925f / 180.0f);
                    float fNameSin = (float)Math.Sin(angle1 * 3.1415925f / 180.0f);
                    // The name is highlighted through the same anchor as the bottom bars, so
                    // picking pfstrpos[4] highlights bars and name together.
                    if (picked && strpos == pfstrpos[4])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                    }
                    float fNameX, fNameY;
                    // The same layout test as the bottom bars, so the name always follows
                    // whichever layout the bars used.
                    if (LineHead.First.Value.GetLineType() != 3 && bShowXZ != false && !bSingleBeam)
                    {
                        if (!bSingleBeam)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                            {
                                if (xblhead == 1)
                                {
                                    // The name starts past the bottom-bar text by its length l
                                    // plus a gap of 0.0008*proportion. For xblhead == 1 that is
                                    // forward along the beam; the else branch goes backward.
                                    fNameX = pfstrpos[4].x + (pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameCos;
                                    // For example, with l = 10 and proportion 1000 the gap is 0.8,
                                    // so the name starts 10.8 units along the beam from the
                                    // anchor.
                                    fNameY = pfstrpos[4].y + (pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameSin;
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(fNameX, fNameY, strYZName, out fNameH, out fNameL);
                                    if (pBeam != null)
                                    {
                                        // The name tag is at the middle of the name: half its
                                        // length along the beam from its start, and half its
                                        // height plus the line offset to the side.
                                        tx2 = fNameX + 0.5f * fNameL * fTemp1 + (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                        ty2 = fNameY + 0.5f * fNameL * fTemp2 - (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                        pBeam.AddATag(pView, tx2, ty2, 230);
                                    }
                                    // The name becomes part of pfstrpos[4]'s extent, so picking
                                    // and later layout see bars and name as one block. Its height
                                    // is taken only when there were no bars to set one.
                                    if (vecnum == 0)
                                        pfstrpos[4].h = fNameH;
                                    pfstrpos[4].l += fNameL;
                                }
                                else
                                {
                                    // Backward case: the name starts l plus the gap behind the
                                    // anchor and is drawn with DrawOnURight, and its tag steps
                                    // back by half the name length.
                                    fNameX = pfstrpos[4].x - (pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameCos;
                                    fNameY = pfstrpos[4].y - (pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameSin;
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(fNameX, fNameY, strYZName, out fNameH, out fNameL);
                                    if (pBeam != null)
                                    {
                                        tx2 = fNameX - 0.5f * fNameL * fTemp1 + (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                        ty2 = fNameY - 0.5f * fNameL * fTemp2 - (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                        pBeam.AddATag(pView, tx2, ty2, 230);
                                    }
                                    if (vecnum == 0)
                                        pfstrpos[4].h = fNameH;
                                    pfstrpos[4].l += fNameL;
                                }
                            }
                            else
                            {
                                // In the centred layouts the name starts half the bar length past
                                // the middle, just after the centred bar text.
                                fNameX = pfstrpos[4].x + (0.5f * pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameCos;
                                // For example, with l = 10 and proportion 1000 the name starts 5 +
                                // 0.8 = 5.8 units from the middle anchor.
                                fNameY = pfstrpos[4].y + (0.5f * pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameSin;
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(fNameX, fNameY, strYZName, out fNameH, out fNameL);
                                if (pBeam != null)
                                {
                                    tx2 = fNameX + 0.5f * fNameL * fTemp1 + (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                                    ty2 = fNameY + 0.5f * fNameL * fTemp2 - (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                                    pBeam.AddATag(pView, tx2, ty2, 230);
                                }
                                if (vecnum == 0)
                                    pfstrpos[4].h = fNameH;
                                // In the centred layouts the extent grows by twice the name
                                // length, against once in the led-out layouts.
                                pfstrpos[4].l += 2.0f * fNameL;
                            }
                        }
                    }
                    else
                    {
                        // Non-led-out layouts place, tag and measure the name exactly as the
                        // centred led-out branch does.
                        fNameX = pfstrpos[4].x + (0.5f * pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameCos;
                        fNameY = pfstrpos[4].y + (0.5f * pfstrpos[4].l + 0.0008f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fNameSin;
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(fNameX, fNameY, strYZName, out fNameH, out fNameL);
                        if (pBeam != null)
                        {
                            tx2 = fNameX + 0.5f * fNameL * fTemp1 + (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp2;
                            ty2 = fNameY + 0.5f * fNameL * fTemp2 - (0.5f * fNameH + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fTemp1;
                            pBeam.AddATag(pView, tx2, ty2, 230);
                        }
                        if (vecnum == 0)
                            pfstrpos[4].h = fNameH;
                        // For example, l = 10 and fNameL = 3 give a new l of 16.
                        pfstrpos[4].l += 2.0f * fNameL;
                    }
                    if (picked && strpos == pfstrpos[4])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    }
                }
                // str and str2 are scratch strings reused by every text built below; each block
                // assigns them before reading them.
                string str, str2;
                // The bHas flags record that a zone passed the length test and is drawn. The
                // bRight flags record that an end stirrup text was written, and the middle block
                // reads them to decide how much to print.
                bool bHasFirstDensity, bRightFirstDensity,bHasSecondDensity,bRightSecondDensity;
                //绘制梁端加密信息
                bHasFirstDensity = bRightFirstDensity = false;
                bHasSecondDensity = bRightSecondDensity = false;
                // fWidth1 and fWidth2 are the zone lengths of the span's first and second end
                // after the 0.001 scale. They stay 0 when the matching cell is missing or of
                // another type.
                float fWidth1=0.0f, fWidth2 = 0.0f;
                // End densification zones are only considered for non-XBL beams whose cell 3 is a
                // section (type 7). nBaseWidth is the section h.
                if (!GBBeam.IsXBL() && GBBeam.Cell[3] != null && GBBeam.Cell[3].GetCellType() == 7)
                {
                    // Cell 3 is loaded first so nBaseWidth is copied before cells 11 and 12
                    // overwrite the shared Parameter state.
                    GBBeam.Cell[3].SizeToStates();
                    int nBaseWidth = TGsGlobal.WStates.Parameter.WSect.h;
                    if(GBBeam.Cell[11] != null && GBBeam.Cell[11].GetCellType() == 1)
                    {
                        GBBeam.Cell[11].SizeToStates();
                        // A zone is drawn only when its length is more than 1.5 times the section
                        // h. For example, with h = 600 the length must exceed 900. The length is
                        // kept scaled by 0.001 either way, so 1200 becomes 1.2.
                        if(TGsGlobal.WStates.Parameter.Integer.i> 1.5f * nBaseWidth)
                            bHasFirstDensity = true;
                        fWidth1 = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                    }
                    if (GBBeam.Cell[12] != null && GBBeam.Cell[12].GetCellType() == 1)
                    {
                        // Cell 12 gets the same 1.5*h test for the second end, against the same
                        // nBaseWidth.
                        GBBeam.Cell[12].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.Integer.i > 1.5f * nBaseWidth)
                            bHasSecondDensity = true;
                        fWidth2 = 0.001f * TGsGlobal.WStates.Parameter.Integer.i;
                    }
                }
                if (bHasFirstDensity || bHasSecondDensity)
                {
                    // In both zones fx2, fy2 is the zone end at the span end and fx1, fy1 the end
                    // inside the span; txr1/tyr1 and txr2/tyr2 receive the points where those ends
                    // meet the offset line.
                    float fx1, fy1, fx2, fy2;
                    // They start at 0 because they are passed by ref, and C# requires ref
                    // arguments to be assigned before the call.
                    float txr1 = 0, tyr1 = 0, txr2 = 0, tyr2 = 0;
                    bool bLeftFirstDensity, bLeftSecondDensity;
                    float fWidth3, fWidth4;
                    // One pos is shared by both zones; each zone sets x and y before drawing, and
                    // the text calls write the label size into h and l.
                    TStrPos pos = new TStrPos();

                    // With leftright other than 1, the span's first and second ends are swapped so
                    // that the "left" zone is always drawn at the left end as read.
                    if (leftright == 1)
                    {
                        // For example, leftright 0 with only the second end long enough makes the
                        // left zone the one drawn, using fWidth2.
                        bLeftFirstDensity = bHasFirstDensity;
                        fWidth3 = fWidth1;
                        bLeftSecondDensity = bHasSecondDensity;
                        fWidth4 = fWidth2;
                    }
                    else
                    {
                        bLeftFirstDensity = bHasSecondDensity;
                        fWidth3 = fWidth2;
                        bLeftSecondDensity = bHasFirstDensity;
                        fWidth4 = fWidth1;
                    }
                    float ax1, ay1, ax2, ay2;
                    // After the 180-degree turn the inner points of side 1 are used in reverse
                    // order. This keeps ax1/ay1 at the left end in reading direction.
                    if (!bRighttoLeft)
                    {
                        // Without the turn, side 2's inner points keep their own order: [0] is the
                        // left end and [1] the right end as read.
                        ax1 = innerpoint2[0].x;
                        ay1 = innerpoint2[0].y;
                        ax2 = innerpoint2[1].x;
                        ay2 = innerpoint2[1].y;
                    }
                    else
                    {
                        ax1 = innerpoint1[1].x;
                        ay1 = innerpoint1[1].y;
                        ax2 = innerpoint1[0].x;
                        ay2 = innerpoint1[0].y;
                    }
                    //生成左侧加密区域
                    if (bLeftFirstDensity)
                    {
                        // ftx and fty have the same values as fTemp1 and fTemp2, recomputed from
                        // the same angle1.
                        float ftx, fty;
                        ftx = (float)Math.Cos(angle1 * 3.1415925f / 180.0f);
                        fty = (float)Math.Sin(angle1 * 3.1415925f / 180.0f);

                        // These move the dimension line below the beam line by the font height
                        // plus the line offset plus 0.00045, scaled by the proportion, in the
                        // (sin, -cos) direction.
                        float fLineTemp1 = (TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF + 0.00045f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fty;
                        // For example, at angle 0 with beamAg 0.003, LINEOFF 0.0003 and proportion
                        // 1000, fLineTemp1 = 0 and fLineTemp2 = -3.75, so the line lies 3.75 units
                        // below the anchor in y.
                        float fLineTemp2 = -(TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF + 0.00045f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * ftx;
                        fx2 = ax1;
                        fy2 = ay1;
                        // The left zone runs from the left end forward by its length. The right
                        // zone further down runs from the right end backward.
                        fx1 = fx2 + fWidth3 * ftx;
                        fy1 = fy2 + fWidth3 * fty;
                        // Each zone end is projected, along the normal to the beam, onto the
                        // offset line through m_pDownStrPos[3]. The label is placed midway between
                        // the two projections.
                        TGsGlobal.LineCrossPoint(fx2, fy2, fx2 - fty, fy2 + ftx, m_pDownStrPos[3].x + fLineTemp1, m_pDownStrPos[3].y + fLineTemp2, m_pDownStrPos[3].x + ftx + fLineTemp1, m_pDownStrPos[3].y + fty + fLineTemp2, ref txr1, ref tyr1);
                        // At angle 0 the lines passed here are a vertical through each zone end
                        // and a horizontal at the anchor's y + fLineTemp2, so they meet at x = fx1
                        // or fx2 on that horizontal.
                        TGsGlobal.LineCrossPoint(fx1, fy1, fx1 - fty, fy1 + ftx, m_pDownStrPos[3].x + fLineTemp1, m_pDownStrPos[3].y + fLineTemp2, m_pDownStrPos[3].x + ftx + fLineTemp1, m_pDownStrPos[3].y + fty + fLineTemp2, ref txr2, ref tyr2);
                        pos.x = 0.5f * (txr1 + txr2);
                        pos.y = 0.5f * (tyr1 + tyr2);
                        // The zone carries the end-density text only when both ends are the same
                        // or cell 39 is hidden. Otherwise only the range is drawn, with a single
                        // blank as its text, and the actual value is written by the end-density
                        // block below.
                        if (GBBeam.SameEndDensity() || (GBBeam.Cell[39] != null
                            && GBBeam.Cell[39].GetCellType() == 9 &&
                            GBBeam.Cell[39].GetCellShow() == 0))
                        {
                            str = TGsGlobal.WStates.ShowParameter.szBeamEndDensityBefore;
                            str += "加密";
                            // A setting of 1 passes both zone ends and their offset-line points to
                            // DrawLineInterval with the label; any other setting writes the label
                            // alone, centred at pos.
                            if (TGsGlobal.WStates.ShowParameter.chMarkBeamEndDensityRange == 1)
                            {
                                // A Revit beam selects the overload with two leading nulls and the
                                // Revit text call, so tags can be placed for this output.
                                if (pBeam != null)
                                {
                                    // The ends are passed in the same order as their offset-line
                                    // points, here the span end first to match txr1/tyr1. The
                                    // right zone below passes the inner end first for the same
                                    // reason.
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(null, null, fx2, fy2, fx1, fy1, txr1, tyr1, txr2, tyr2, pos, str, 1, 1.0f);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(fx2, fy2, fx1, fy1, txr1, tyr1, txr2, tyr2, pos, str, 1, 1.0f);
                                }
                            }
                            else
                            {
                                if (pBeam != null)
                                {
                                    // With a Revit beam the Revit text call is used for the label
                                    // too, with the same position and the same size outputs.
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(pos.x, pos.y, str, out pos.h, out pos.l);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(pos.x, pos.y, str, out pos.h, out pos.l);
                                }
                            }
                        }
                        else
                        {
                            // Without range marking nothing is drawn for this case, because the
                            // only output would be the blank label.
                            if (TGsGlobal.WStates.ShowParameter.chMarkBeamEndDensityRange == 1)
                            {
                                if (pBeam != null)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(null, null, fx2, fy2, fx1, fy1, txr1, tyr1, txr2, tyr2, pos, " ", 1, 1.0f);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(fx2, fy2, fx1, fy1, txr1, tyr1, txr2, tyr2, pos, " ", 1, 1.0f);
                                }
                            }
                        }
                    }
                    //生成右侧侧加密区域
                    if (bLeftSecondDensity)
                    {
                        float ftx, fty;
                        ftx = (float)Math.Cos(angle1 * 3.1415925f / 180.0f);
                        fty = (float)Math.Sin(angle1 * 3.1415925f / 180.0f);

                        float fLineTemp1 = (TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF + 0.00045f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fty;
                        float fLineTemp2 = -(TGsGlobal.WStates.ShowFont.beamAg + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF + 0.00045f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * ftx;
                        fx2 = ax2;
                        fy2 = ay2;
                        // The right zone runs back from the span's right end by fWidth4. For
                        // example, ax2 = 20 at angle 0 with fWidth4 = 1.2 gives fx1 = 18.8.
                        fx1 = fx2 - fWidth4 * ftx;
                        fy1 = fy2 - fWidth4 * fty;
                        // It is measured against the line through m_pDownStrPos[4], the anchor
                        // used for the right end just as m_pDownStrPos[3] is used for the left.
                        TGsGlobal.LineCrossPoint(fx1, fy1, fx1 - fty, fy1 + ftx, m_pDownStrPos[4].x + fLineTemp1, m_pDownStrPos[4].y + fLineTemp2, m_pDownStrPos[4].x + ftx + fLineTemp1, m_pDownStrPos[4].y + fty + fLineTemp2, ref txr1, ref tyr1);
                        TGsGlobal.LineCrossPoint(fx2, fy2, fx2 - fty, fy2 + ftx, m_pDownStrPos[4].x + fLineTemp1, m_pDownStrPos[4].y + fLineTemp2, m_pDownStrPos[4].x + ftx + fLineTemp1, m_pDownStrPos[4].y + fty + fLineTemp2, ref txr2, ref tyr2);
                        pos.x = 0.5f * (txr1 + txr2);
                        pos.y = 0.5f * (tyr1 + tyr2);
                        // The right end checks cell 21 first and falls back to cell 39 only when
                        // cell 21 is null.
                        if (GBBeam.SameEndDensity() || (GBBeam.Cell[21] != null
                            && GBBeam.Cell[21].GetCellType() == 9 &&
                            GBBeam.Cell[21].GetCellShow() == 0) || (GBBeam.Cell[21] == null &&
                            GBBeam.Cell[39] != null
                            && GBBeam.Cell[39].GetCellType() == 9 &&
                            GBBeam.Cell[39].GetCellShow() == 0))
                        {
                            str = TGsGlobal.WStates.ShowParameter.szBeamEndDensityBefore;
                            str += "加密";
                            if (TGsGlobal.WStates.ShowParameter.chMarkBeamEndDensityRange == 1)
                            {
                                if (pBeam != null)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(null, null, fx1, fy1, fx2, fy2, txr1, tyr1, txr2, tyr2, pos, str, 1, 1.0f);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(fx1, fy1, fx2, fy2, txr1, tyr1, txr2, tyr2, pos, str, 1, 1.0f);
                                }
                            }
                            else
                            {
                                if (pBeam != null)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawRevitOnDMiddle(pos.x, pos.y, str, out pos.h, out pos.l);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(pos.x, pos.y, str, out pos.h, out pos.l);
                                }
                            }
                        }
                        else
                        {
                            if (TGsGlobal.WStates.ShowParameter.chMarkBeamEndDensityRange == 1)
                            {
                                if (pBeam != null)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(null, null, fx1, fy1, fx2, fy2, txr1, tyr1, txr2, tyr2, pos, " ", 1, 1.0f);
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawLineInterval(fx1, fy1, fx2, fy2, txr1, tyr1, txr2, tyr2, pos, " ", 1, 1.0f);
                                }
                            }
                        }
                    }
                }

                // When the two ends differ, each end's stirrup text is built and written at its
                // own end.
                if (!GBBeam.SameEndDensity())
                {
                    // Both end texts need cell 39 as a density cell. Cell 9 is the optional second
                    // interval of the first end and cell 10 that of the second end.
                    if (GBBeam.Cell[39] != null && GBBeam.Cell[39].GetCellType() == 9)
                    {
                        // A null cell 9 gives the single-interval form. A cell 9 of type 9 adds a
                        // second interval after a slash.
                        if (GBBeam.Cell[9] == null || (GBBeam.Cell[9] != null && GBBeam.Cell[9].GetCellType() == 9))
                        {
                            // The first end text also needs cell 41 as an integer cell and cell 39
                            // shown; cell 41's integer is the count printed in parentheses.
                            if (GBBeam.Cell[41] != null && GBBeam.Cell[41].GetCellType() == 1 && GBBeam.Cell[39].GetCellShow() == 1)
                            {
                                if (GBBeam.Cell[9] != null && GBBeam.Cell[9].GetCellType() == 9)
                                {
                                    // SizeToStates writes into the one shared Parameter state, so
                                    // each interval is copied right after its own call. The type,
                                    // diameter and leg count used in the text are read only after
                                    // the cell-41 call.
                                    GBBeam.Cell[39].SizeToStates();
                                    short uDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                                    GBBeam.Cell[9].SizeToStates();
                                    short dDensity2 = TGsGlobal.WStates.Parameter.Density.interval;
                                    GBBeam.Cell[41].SizeToStates();
                                    // With chShow65 set, diameter 6 is printed as 6.5. For
                                    // example, the text reads "<steel no>6.5@100/200(2)" for
                                    // intervals 100 and 200 with 2 legs.
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        // Equal intervals print once, so 100 and 100 give @100 and
                                        // not @100/100.
                                        if (uDensity1 == dDensity2)
                                        {
                                            // string.Format prints 6.50f as 6.5 using the current
                                            // culture, so the decimal separator follows the
                                            // culture settings.
                                            str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                        else
                                        {
                                            str = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, dDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                    }
                                    else
                                    {
                                        if (uDensity1 == dDensity2)
                                        {
                                            // Without the 6.5 rule the diameter prints as stored;
                                            // for example, diameter 8, intervals 100 and 200 and
                                            // count 2 give <steel no>8@100/200(2).
                                            str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                        else
                                        {
                                            str = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, dDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                    }
                                    
                                }
                                else
                                {
                                    // Without cell 9 only cell 39's interval is used, so the first
                                    // end prints a single interval.
                                    GBBeam.Cell[39].SizeToStates();
                                    short uDensity2 = TGsGlobal.WStates.Parameter.Density.interval;
                                    GBBeam.Cell[41].SizeToStates();
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }

                                // The "before" prefix is added only when a densification zone was
                                // drawn for this end. bRightFirstDensity records that the end text
                                // exists, which the middle block checks.
                                if (bHasFirstDensity)
                                {
                                    str2 = TGsGlobal.WStates.ShowParameter.szBeamEndDensityBefore;
                                }
                                else
                                {
                                    str2 = "";
                                }
                                str2 += str;
                                bRightFirstDensity = true;
                                //只有一侧需要加密
                                if (!bHasFirstDensity)
                                {
                                    // With no drawn zone at this end the text goes to the
                                    // m_pUpStrPos anchors: [3] when leftright is 1 and [4]
                                    // otherwise, the same swap as for the zones.
                                    if (leftright == 1)
                                    {
                                        // The drawn size is written back into m_pUpStrPos[3], so
                                        // that anchor then describes the end text.
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(m_pUpStrPos[3].x, m_pUpStrPos[3].y, str2, out m_pUpStrPos[3].h, out m_pUpStrPos[3].l);
                                        if (pBeam != null)
                                        {
                                            m_pUpStrPos[3].GetTagXY(1, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 228);
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(m_pUpStrPos[4].x, m_pUpStrPos[4].y, str2, out m_pUpStrPos[4].h, out m_pUpStrPos[4].l);
                                        if (pBeam != null)
                                        {
                                            m_pUpStrPos[4].GetTagXY(3, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 229);
                                        }
                                    }
                                }
                                else
                                {
                                    // When a zone was drawn, the text is centred at that zone's
                                    // m_pDownStrPos anchor, [3] or [4] by leftright, and the drawn
                                    // size is written back into it.
                                    if (leftright == 1)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(m_pDownStrPos[3].x, m_pDownStrPos[3].y, str2, out m_pDownStrPos[3].h, out m_pDownStrPos[3].l);
                                        if (pBeam != null)
                                        {
                                            m_pUpStrPos[3].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 228);
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(m_pDownStrPos[4].x, m_pDownStrPos[4].y, str2, out m_pDownStrPos[4].h, out m_pDownStrPos[4].l);
                                        if (pBeam != null)
                                        {
                                            m_pUpStrPos[4].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 229);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The second end is evaluated independently of the first; both end texts can
                    // be written, and both bRight flags then become true.
                    if (GBBeam.Cell[39] != null && GBBeam.Cell[39].GetCellType() == 9)
                    {

                        // Cell 10 follows the same rule for the second end that cell 9 follows for
                        // the first: null gives one interval, a density cell a possible second.
                        if (GBBeam.Cell[10] == null || (GBBeam.Cell[10] != null && GBBeam.Cell[10].GetCellType() == 9))
                        {
                            if (GBBeam.Cell[41] != null && GBBeam.Cell[41].GetCellType() == 1)
                            {
                                // The second end uses cell 21 when it exists and shows; otherwise
                                // it uses cell 39's show flag.
                                if ((GBBeam.Cell[21] != null && GBBeam.Cell[21].GetCellType() == 9 && GBBeam.Cell[21].GetCellShow() == 1) || (GBBeam.Cell[21] == null && GBBeam.Cell[39].GetCellShow() == 1))
                                {

                                    if (GBBeam.Cell[10] != null && GBBeam.Cell[10].GetCellType() == 9)
                                    {
                                        // Cell 21, when present, gives the second end its own
                                        // first interval; without it cell 39 serves both ends.
                                        if (GBBeam.Cell[21] == null)
                                        {
                                            GBBeam.Cell[39].SizeToStates();
                                        }
                                        else
                                        {
                                            GBBeam.Cell[21].SizeToStates();

                                        }
                                        // Copied right after whichever SizeToStates ran, before
                                        // cell 10 overwrites the shared interval.
                                        short uDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                                        GBBeam.Cell[10].SizeToStates();
                                        short uDensity2 = TGsGlobal.WStates.Parameter.Density.interval;
                                        GBBeam.Cell[41].SizeToStates();
                                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                        {
                                            if (uDensity1 == uDensity2)
                                            {
                                                str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                            }
                                            else
                                            {
                                                str = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                            }
                                        }
                                        else
                                        {
                                            if (uDensity1 == uDensity2)
                                            {
                                                str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                            }
                                            else
                                            {
                                                str = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (GBBeam.Cell[21] == null)
                                        {
                                            GBBeam.Cell[39].SizeToStates();
                                        }
                                        else
                                        {
                                            GBBeam.Cell[21].SizeToStates();

                                        }
                                        // Only one interval here, copied before cell 41 overwrites
                                        // the shared state.
                                        short uDensity = TGsGlobal.WStates.Parameter.Density.interval;
                                        GBBeam.Cell[41].SizeToStates();
                                        if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                        {
                                            str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                        else
                                        {
                                            str = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                    }

                                    // The prefix and placement below use bHasSecondDensity, the
                                    // span's own second end, not the left/right flags swapped by
                                    // leftright.
                                    if (bHasSecondDensity)
                                    {
                                        str2 = TGsGlobal.WStates.ShowParameter.szBeamEndDensityBefore;
                                        
                                    }
                                    else
                                    {
                                        str2 = "";
                                    }
                                    str2 += str;
                                    bRightSecondDensity = true;
                                    if (!bHasSecondDensity)
                                    {
                                        
                                        // With leftright == 1 the second end is the right end, so
                                        // the text goes to m_pUpStrPos[4]; otherwise it goes to
                                        // m_pUpStrPos[3].
                                        if (leftright == 1) 
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(m_pUpStrPos[4].x, m_pUpStrPos[4].y, str2, out m_pUpStrPos[4].h, out m_pUpStrPos[4].l);
                                            if (pBeam != null)
                                            {
                                                m_pUpStrPos[4].GetTagXY(3, 3, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 229);
                                            }
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(m_pUpStrPos[3].x, m_pUpStrPos[3].y, str2, out m_pUpStrPos[3].h, out m_pUpStrPos[3].l);
                                            if (pBeam != null)
                                            {
                                                m_pUpStrPos[3].GetTagXY(1, 3, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 229);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The centred text goes to m_pDownStrPos[4] for leftright
                                        // == 1 and to [3] otherwise, the anchor where this end's
                                        // zone label was placed.
                                        if (leftright == 1)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(m_pDownStrPos[4].x, m_pDownStrPos[4].y, str2, out m_pDownStrPos[4].h, out m_pDownStrPos[4].l);
                                            if (pBeam != null)
                                            {
                                                m_pUpStrPos[4].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 229);
                                            }
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(m_pDownStrPos[3].x, m_pDownStrPos[3].y, str2, out m_pDownStrPos[3].h, out m_pDownStrPos[3].l);
                                            if (pBeam != null)
                                            {
                                                m_pUpStrPos[3].GetTagXY(2, 3, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 229);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // strMidoleSpan and strMiddleSpan are different strings. The first holds the
                // middle density when it goes on its own line; the second holds the elevation
                // text.
                string strMiddleDensity = "";
                string strMidoleSpan = "";
                // str collects the one-line middle text: section, then elevation, then density
                // when it shares the line, joined by single spaces.
                str = "";
                // vecnum now counts the section and elevation items; the density code below tests
                // it to decide between one line and two.
                vecnum = 0;
                // Set only when the density goes on its own second line in the led-out path.
                bool bWriteMidoleDensity = false;
                // strBXZ keeps the section text alone, for tag 225 and for its own line in the
                // every-line layout.
                string strBXZ = "";
                string strMiddleSpan = "";

                if (GBBeam.Cell[3] != null && GBBeam.Cell[3].GetCellType() == 7)
                {
                    bool bShowBaseWidthHeight = false;
                    // The base width is shown after a slash only when a led-out, multi-span beam
                    // has a cell 9 integer that differs from the section h.
                    if (bShowXZ && !bSingleBeam && GBBeam.Cell[9] != null && GBBeam.Cell[9].GetCellType() == 1)
                    {
                        GBBeam.Cell[3].SizeToStates();
                        // nBaseWidth is copied before cell 9 is loaded, because cell 9 overwrites
                        // the shared Parameter state.
                        short nBaseWidth = TGsGlobal.WStates.Parameter.WSect.h;
                        GBBeam.Cell[9].SizeToStates();
                        // Any nonzero difference counts: h = 600 with a cell 9 value of 500 turns
                        // the flag on, and 600 leaves it off.
                        if(Math.Abs(nBaseWidth - TGsGlobal.WStates.Parameter.Integer.i)>0)
                        {
                            bShowBaseWidthHeight = true;
                        }
                    }
                    // A hidden section is still written when the base width must be shown, so the
                    // slash value never appears without its section.
                    if(GBBeam.Cell[3].GetCellShow()==1 || bShowBaseWidthHeight)
                    {
                        // Cell 3 is loaded again here because cell 9 may have overwritten the
                        // shared state in the test above.
                        GBBeam.Cell[3].SizeToStates();
                        str2 = string.Format("{0}x{1}", TGsGlobal.WStates.Parameter.WSect.b, TGsGlobal.WStates.Parameter.WSect.h);
                        str += str2;
                        vecnum++;
                        if (bShowBaseWidthHeight && GBBeam.Cell[9] != null && GBBeam.Cell[9].GetCellType() == 1)
                        {
                            GBBeam.Cell[9].SizeToStates();
                            // For example, b = 300, h = 600 and a cell 9 value of 500 give
                            // 300x600/500.
                            str2 = string.Format("/{0}", TGsGlobal.WStates.Parameter.Integer.i);
                            str += str2;
                        }
                        strBXZ = str;
                    }
                    
                }
                //梁截面高
                TCell hcell;
                // The cell is chosen even when it is hidden; the type and show test below then
                // decide whether it prints.
                if (m_pHeightCell != null)
                    hcell = m_pHeightCell;
                else
                    hcell = GBBeam.Cell[1];
                // m_pHeightCell, when set, takes the place of cell 1 as the elevation cell.
                if (hcell != null && hcell.GetCellType() == 15 && hcell.GetCellShow() == 1)
                {
                    hcell.SizeToStates();
                    // fTableValue is the elevation read from the shared state right after hcell is
                    // loaded, printed with default float formatting.
                    float fTableValue = TGsGlobal.WStates.Parameter.Heigh.heigh;
                    // Values within 0.001 of zero print as "(0.0)". Any other value prints in
                    // parentheses as it stands.
                    if (Math.Abs(fTableValue) < 0.001)
                        str2 = "(0.0)";
                    else if (fTableValue < 0.0)
                        str2 = string.Format("({0})", fTableValue);
                    else
                        str2 = string.Format("({0})", fTableValue);
                    // The elevation follows the section after one space, for example 300x600
                    // (-0.05).
                    if (str.Length > 0)
                        str = str + (" " + str2);
                    else
                        str = str2;
                    // strMiddleSpan keeps the elevation alone, for tag 226 and the every-line
                    // layout.
                    strMiddleSpan = str2;
                    vecnum++;
                }
                //绘制中间加密区信息
                //1、梁截面
                //2、、梁跨中高
                //3、中间加密区
                if (GBBeam.SameEndDensity() || (GBBeam.Cell[40] != null && GBBeam.Cell[40].GetCellType() == 9 && GBBeam.Cell[40].GetCellShow() == 1))
                {
                    // Without bShowXZ, or with no section or elevation text, the middle density
                    // joins the same line. Otherwise it is kept in strMidoleSpan and written on a
                    // second line.
                    if (!bShowXZ || vecnum < 1)
                    {
                        // All three cells must exist with the expected types, but only one of them
                        // has to be shown for the density text to be built.
                        if (GBBeam.Cell[39] != null && GBBeam.Cell[39].GetCellType() == 9
                           && GBBeam.Cell[40] != null && GBBeam.Cell[40].GetCellType() == 9
                           && GBBeam.Cell[41] != null && GBBeam.Cell[41].GetCellType() == 1
                           && (GBBeam.Cell[39].GetCellShow() == 1 || GBBeam.Cell[40].GetCellShow() == 1 || GBBeam.Cell[41].GetCellShow() == 1))
                        {
                            // Same order as the end texts: each interval is copied right after its
                            // own SizeToStates, and cell 41 is loaded last.
                            GBBeam.Cell[39].SizeToStates();
                            short uDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                            GBBeam.Cell[40].SizeToStates();
                            short uDensity2 = TGsGlobal.WStates.Parameter.Density.interval;
                            GBBeam.Cell[41].SizeToStates();
                            // When both ends already have their own text, only the middle interval
                            // is printed.
                            if (bRightFirstDensity && bRightSecondDensity != false)
                            {
                                // For example, with intervals 100 and 200 and both end texts
                                // written, only @200 is printed here.
                                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                {
                                    str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                }
                                else
                                {
                                    str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                }
                            }
                            else
                            {
                                // Otherwise both intervals appear, joined by a slash unless they
                                // are equal; for example, 100 and 200 give @100/200.
                                if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                {
                                    if (uDensity1 == uDensity2)
                                    {
                                        str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        str2 = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                                else
                                {
                                    if (uDensity1 == uDensity2)
                                    {
                                        str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        str2 = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                            }
                            // The density joins str after one space, and strMiddleDensity keeps it
                            // alone for tag 227 and the every-line layout.
                            if (str.Length > 0)
                                str = str + (" " + str2);
                            else
                                str = str2;
                            strMiddleDensity = str2;
                        }
                    }
                    else
                    {
                        // Second-line path: the same checks and formatting as above, but the
                        // result is kept out of str.
                        if (GBBeam.Cell[39] != null && GBBeam.Cell[39].GetCellType() == 9
                           && GBBeam.Cell[40] != null && GBBeam.Cell[40].GetCellType() == 9
                           && GBBeam.Cell[41] != null && GBBeam.Cell[41].GetCellType() == 1)
                        {
                            if ((GBBeam.Cell[39].GetCellShow() == 1 || GBBeam.Cell[40].GetCellShow() == 1 || GBBeam.Cell[41].GetCellShow() == 1))
                            {
                                GBBeam.Cell[39].SizeToStates();
                                short uDensity1 = TGsGlobal.WStates.Parameter.Density.interval;
                                GBBeam.Cell[40].SizeToStates();
                                short uDensity2 = TGsGlobal.WStates.Parameter.Density.interval;
                                GBBeam.Cell[41].SizeToStates();
                                if (bRightFirstDensity && bRightSecondDensity != false)
                                {
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                    else
                                    {
                                        str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                    }
                                }
                                else
                                {
                                    if (TGsGlobal.WStates.ShowParameter.chShow65 == 1 && TGsGlobal.WStates.Parameter.Density.diameter == 6)
                                    {
                                        if (uDensity1 == uDensity2)
                                        {
                                            str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                        else
                                        {
                                            str2 = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), 6.50f, uDensity1, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                    }
                                    else
                                    {
                                        if (uDensity1 == uDensity2)
                                        {
                                            str2 = string.Format("{0}{1}@{2}({3})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                        else
                                        {
                                            str2 = string.Format("{0}{1}@{2}/{3}({4})", TGsGlobal.WStates.GraphGroup.GetSteelNo(TGsGlobal.WStates.Parameter.Density.type), TGsGlobal.WStates.Parameter.Density.diameter, uDensity1, uDensity2, TGsGlobal.WStates.Parameter.Integer.i);
                                        }
                                    }
                                }
                                // strMidoleSpan is drawn as the second line, while
                                // strMiddleDensity feeds the tag lists and the every-line layout.
                                strMidoleSpan = str2;
                                strMiddleDensity = str2;
                                bWriteMidoleDensity = true;
                            }
                        }
                    }
                }
                //绘制箍筋、截面高和跨中高信息(横着对齐)
                if (str.Length > 0 || strMidoleSpan.Length > 0)
                {
                    float fTempx, fTempy;

                    // The second line steps one font height plus 0.0003 across the beam. The
                    // foundation flag set at the top flips the side.
                    if (TGsGlobal.WStates.bShowFoundSteel)
                    {
                        // (angle1 - 90) points across the beam. At angle 0 with beamAg 0.003 and
                        // proportion 1000 the step is 3.3 units, so the normal layout puts the
                        // second line at y - 3.3 and the foundation layout at y + 3.3.
                        fTempx = pfstrpos[6].x - (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((angle1 - 90) * 3.1415925f / 180.0f);
                        fTempy = pfstrpos[6].y - (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((angle1 - 90) * 3.1415925f / 180.0f);
                    }
                    else
                    {
                        fTempx = pfstrpos[6].x + (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((angle1 - 90) * 3.1415925f / 180.0f);
                        fTempy = pfstrpos[6].y + (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((angle1 - 90) * 3.1415925f / 180.0f);
                    }
                    // The middle block is highlighted when pfstrpos[6] was picked, and the colour
                    // holds for both lines until the restore at the end.
                    if (picked && strpos == pfstrpos[6])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Picked, "GS_Rein");
                    }
                    // tx1 and ty1 receive the height and length of a second line from the draw
                    // calls, not a position; they are added into pfstrpos[6].h and compared with
                    // its l.
                    float tx1, ty1;
                    
                    if (LineHead.First.Value.GetLineType() != 3 && bShowXZ != false && !bSingleBeam)
                    {
                        if (!bSingleBeam)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                            {

                                // The parts of the first line are listed before it is drawn, so
                                // that GetTagXY gets the list together with the drawn size and
                                // places each part's tag.
                                if (pBeam != null)
                                {
                                    // Each part is listed only when its text is non-empty, in the
                                    // order section, elevation, density, the same order in which
                                    // they appear in str.
                                    if (strBXZ.Length > 0)
                                    {
                                        TagInform = new STagInform();
                                        TagInform.sTagStr = strBXZ;
                                        TagInform.iTagType = 225;
                                        // The collected tag infos are laid out against the drawn
                                        // block by GetTagXY, turned into tags by FormTags, and
                                        // then cleared so the next block starts empty.
                                        pTagInformHead.AddLast(TagInform);
                                    }
                                    if(strMiddleSpan.Length>0)
                                    {
                                        TagInform = new STagInform();
                                        TagInform.sTagStr = strMiddleSpan;
                                        TagInform.iTagType = 226;
                                        pTagInformHead.AddLast(TagInform);
                                    }
                                    // The density is tagged as part of the first line only when it
                                    // is in str; a second-line density gets its own tag 227 once
                                    // drawn.
                                    if (!bWriteMidoleDensity && strMiddleDensity.Length > 0)
                                    {
                                        TagInform = new STagInform();
                                        TagInform.sTagStr = strMiddleDensity;
                                        TagInform.iTagType = 227;
                                        pTagInformHead.AddLast(TagInform);
                                    }
                                }
                                if (xblhead == 1)
                                {
                                     // bShowFoundSteel selects the Down draw calls with side code
                                     // 1; otherwise the Up calls with code 3 are used.
                                     if (TGsGlobal.WStates.bShowFoundSteel)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                        if (pBeam != null)
                                        {
                                            // The codes mirror the draw call: the first is 1, 2 or
                                            // 3 for Left, Middle or Right, and the second is 1
                                            // next to a Down call and 3 next to an Up call, as
                                            // every pair in this block shows.
                                            TGsGlobal.States.GraphGroup.GetTagXY(1, 1, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                            TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                            pTagInformHead.Clear();
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                        if (pBeam != null)
                                        {
                                            TGsGlobal.States.GraphGroup.GetTagXY(1, 3, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                            TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                            pTagInformHead.Clear();
                                        }
                                    }

                                    // m_pfHs/m_pfLs hold each line's height and length, with
                                    // m_chLineNum - 1 as the index. The block height sums the line
                                    // heights, and the length is the longest line.
                                    pfstrpos[6].m_chLineNum = 1;
                                    pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].h;
                                    pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].l;

                                    if (bWriteMidoleDensity)
                                    {
                                        if (TGsGlobal.WStates.bShowFoundSteel)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDLeft(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                            if (pBeam != null)
                                            {
                                                // This GetTagXY overload takes the second line's own
                                                // anchor and size and returns one point, since that
                                                // line holds a single part.
                                                TGsGlobal.States.GraphGroup.GetTagXY(1, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 227);
                                            }
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnULeft(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                            if (pBeam != null)
                                            {
                                                TGsGlobal.States.GraphGroup.GetTagXY(1, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 227);
                                            }
                                        }
                                        pfstrpos[6].h += tx1;
                                        if (ty1 > pfstrpos[6].l)
                                            pfstrpos[6].l = ty1;

                                        pfstrpos[6].m_chLineNum = 2;
                                        pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = tx1;
                                        pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = ty1;
                                    }
                                }
                                else
                                {
                                    // xblhead other than 1: the same sequence with the Right calls
                                    // and code 3.
                                    if (TGsGlobal.WStates.bShowFoundSteel)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                        if (pBeam != null)
                                        {
                                            TGsGlobal.States.GraphGroup.GetTagXY(3, 1, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                            TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                            pTagInformHead.Clear();
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                        if (pBeam != null)
                                        {
                                            TGsGlobal.States.GraphGroup.GetTagXY(3, 3, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                            TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                            pTagInformHead.Clear();
                                        }
                                    }

                                    pfstrpos[6].m_chLineNum = 1;
                                    pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].h;
                                    pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].l;
                                    if (bWriteMidoleDensity)
                                    {
                                        if (TGsGlobal.WStates.bShowFoundSteel)
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDRight(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                            if (pBeam != null)
                                            {
                                                TGsGlobal.States.GraphGroup.GetTagXY(3, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 227);
                                            }
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnURight(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                            if (pBeam != null)
                                            {
                                                TGsGlobal.States.GraphGroup.GetTagXY(3, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                                pBeam.AddATag(pView, tx2, ty2, 227);
                                            }
                                        }
                                        pfstrpos[6].h += tx1;
                                        if (ty1 > pfstrpos[6].l)
                                            pfstrpos[6].l = ty1;
                                    }
                                }

                            }
                            else
                            {
                                // Led-out-eligible beam with chXBLOutShowSteel other than 1: the
                                // block is centred at pfstrpos[6].
                                if (pBeam != null)
                                {
                                    if (strBXZ.Length > 0)
                                    {
                                        TagInform = new STagInform();
                                        TagInform.sTagStr = strBXZ;
                                        TagInform.iTagType = 225;
                                        pTagInformHead.AddLast(TagInform);
                                    }
                                    if (strMiddleSpan.Length > 0)
                                    {
                                        TagInform = new STagInform();
                                        TagInform.sTagStr = strMiddleSpan;
                                        TagInform.iTagType = 226;
                                        pTagInformHead.AddLast(TagInform);
                                    }
                                    // strMidoleSpan is non-empty exactly when bWriteMidoleDensity
                                    // was set, so this is the same test as in the led-out branch:
                                    // the density is tagged with the first line only when it
                                    // shares that line.
                                    if (strMidoleSpan.Length <= 0 && strMiddleDensity.Length > 0)
                                    {
                                        TagInform = new STagInform();
                                        TagInform.sTagStr = strMiddleDensity;
                                        TagInform.iTagType = 227;
                                        pTagInformHead.AddLast(TagInform);
                                    }
                                }

                                // Same Down/Up choice as the led-out path, with the Middle calls
                                // and code 2.
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                        TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                        pTagInformHead.Clear();
                                    }
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                        TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                        pTagInformHead.Clear();
                                    }
                                }
                                pfstrpos[6].m_chLineNum = 1;
                                pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].h;
                                pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].l;
                                // A non-empty strMidoleSpan becomes the second line, centred one
                                // step across the beam at fTempx, fTempy.
                                if (strMidoleSpan.Length > 0)
                                {
                                    if (TGsGlobal.WStates.bShowFoundSteel)
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                        if (pBeam != null)
                                        {
                                            TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 227);
                                        }
                                    }
                                    else
                                    {
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                        if (pBeam != null)
                                        {
                                            TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                            pBeam.AddATag(pView, tx2, ty2, 227);
                                        }
                                    }
                                    pfstrpos[6].h += tx1;
                                    if (ty1 > pfstrpos[6].l)
                                        pfstrpos[6].l = ty1;
                                    pfstrpos[6].m_chLineNum = 2;
                                    pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = tx1;
                                    pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = ty1;
                                }
                                
                            }
                        }

                    }
                    else
                    {
                        // For non-led-out layouts chBottomEveryLine == 0 writes one combined line
                        // with an optional second one, and any other value gives one line per
                        // item.
                        if (TGsGlobal.WStates.ShowParameter.chBottomEveryLine == 0)
                        {
                            if (pBeam != null)
                            {
                                if (strBXZ.Length > 0)
                                {
                                    TagInform = new STagInform();
                                    TagInform.sTagStr = strBXZ;
                                    TagInform.iTagType = 225;
                                    pTagInformHead.AddLast(TagInform);
                                }
                                if (strMiddleSpan.Length > 0)
                                {
                                    TagInform = new STagInform();
                                    TagInform.sTagStr = strMiddleSpan;
                                    TagInform.iTagType = 226;
                                    pTagInformHead.AddLast(TagInform);
                                }
                                if (strMidoleSpan.Length <= 0 && strMiddleDensity.Length > 0)
                                {
                                    TagInform = new STagInform();
                                    TagInform.sTagStr = strMiddleDensity;
                                    TagInform.iTagType = 227;
                                    pTagInformHead.AddLast(TagInform);
                                }
                            }
                            if(TGsGlobal.WStates.bShowFoundSteel)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                if (pBeam != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                    TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                    pTagInformHead.Clear();
                                }
                            }
                            else
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(pfstrpos[6].x, pfstrpos[6].y, str, out pfstrpos[6].h, out pfstrpos[6].l);
                                if (pBeam != null)
                                {
                                    TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTemp1, fTemp2, pfstrpos[6].x, pfstrpos[6].y, pfstrpos[6].h, pfstrpos[6].l, pTagInformHead);
                                    TGsGlobal.States.GraphGroup.FormTags(pTagInformHead, pBeam, pView);
                                    pTagInformHead.Clear();
                                }
                            }
                            // The first line's height and length go into slot 0 before the
                            // optional second line is added.
                            pfstrpos[6].m_chLineNum = 1;
                            pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].h;
                            pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = pfstrpos[6].l;
                            if (strMidoleSpan.Length > 0)
                            {
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 227);
                                    }
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(fTempx, fTempy, strMidoleSpan, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 227);
                                    }
                                }
                                pfstrpos[6].h += tx1;
                                if (ty1 > pfstrpos[6].l)
                                    pfstrpos[6].l = ty1;
                                pfstrpos[6].m_chLineNum = 2;
                                pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = tx1;
                                pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = ty1;
                            }
                        }
                        else
                        {
                            // The every-line layout starts from empty and stacks section,
                            // elevation and density in that order, one step across the beam each.
                            // Each present item adds one line.
                            pfstrpos[6].h = pfstrpos[6].l = 0;
                            pfstrpos[6].m_chLineNum = 0;
                            fTempx = pfstrpos[6].x;
                            fTempy = pfstrpos[6].y;
                            if (strBXZ.Length > 0)
                            {
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fTempx, fTempy, strBXZ, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 225);
                                    }
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(fTempx, fTempy, strBXZ, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 225);
                                    }
                                }
                                pfstrpos[6].h += tx1;
                                if (ty1 > pfstrpos[6].l)
                                    pfstrpos[6].l = ty1;
                                // m_chLineNum counts the lines drawn so far, so each item's height
                                // and length go into the next free slot and a missing item leaves
                                // no gap. With all three items present, slots 0, 1 and 2 are
                                // filled.
                                pfstrpos[6].m_chLineNum+=1;
                                pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = tx1;
                                pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = ty1;
                                // The step is the same one used for the second line above:
                                // subtracted in the foundation layout, added otherwise.
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    fTempx -= (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((angle1 - 90) * 3.1415925f / 180.0f);
                                    fTempy -= (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((angle1 - 90) * 3.1415925f / 180.0f);
                                }
                                else
                                {
                                    fTempx += (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((angle1 - 90) * 3.1415925f / 180.0f);
                                    fTempy += (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((angle1 - 90) * 3.1415925f / 180.0f);
                                }
                            }
                            if (strMiddleSpan.Length > 0)
                            {
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fTempx, fTempy, strMiddleSpan, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 226);
                                    }
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(fTempx, fTempy, strMiddleSpan, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 226);
                                    }
                                }
                                pfstrpos[6].h += tx1;
                                if (ty1 > pfstrpos[6].l)
                                    pfstrpos[6].l = ty1;
                                pfstrpos[6].m_chLineNum += 1;
                                pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = tx1;
                                pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = ty1;
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    fTempx -= (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((angle1 - 90) * 3.1415925f / 180.0f);
                                    fTempy -= (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((angle1 - 90) * 3.1415925f / 180.0f);
                                }
                                else
                                {
                                    fTempx += (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Cos((angle1 - 90) * 3.1415925f / 180.0f);
                                    fTempy += (TGsGlobal.WStates.ShowFont.beamAg + 0.0003f) * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * (float)Math.Sin((angle1 - 90) * 3.1415925f / 180.0f);
                                }
                            }
                            // strMiddleDensity is used here even when the density was meant for a
                            // second line, so in this layout it always gets its own line and tag
                            // 227.
                            if (strMiddleDensity.Length > 0)
                            {
                                if (TGsGlobal.WStates.bShowFoundSteel)
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(fTempx, fTempy, strMiddleDensity, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 1, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 227);
                                    }
                                }
                                else
                                {
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnUMiddle(fTempx, fTempy, strMiddleDensity, out tx1, out ty1);
                                    if (pBeam != null)
                                    {
                                        TGsGlobal.States.GraphGroup.GetTagXY(2, 3, fTempx, fTempy, tx1, ty1, fTemp1, fTemp2, out tx2, out ty2);
                                        pBeam.AddATag(pView, tx2, ty2, 227);
                                    }
                                }
                                pfstrpos[6].h += tx1;
                                if (ty1 > pfstrpos[6].l)
                                    pfstrpos[6].l = ty1;
                                pfstrpos[6].m_chLineNum++;
                                pfstrpos[6].m_pfHs[pfstrpos[6].m_chLineNum - 1] = tx1;
                                pfstrpos[6].m_pfLs[pfstrpos[6].m_chLineNum - 1] = ty1;
                            }
                        }
                    }
                    // Restores the Text colour only when the middle block was highlighted.
                    if (picked && strpos == pfstrpos[6])
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, TGsGlobal.WStates.ShowFont.beamAg, angle1, TGsGlobal.WStates.GraphColor.Text, "GS_Rein");
                    }
                }
                //绘制分割线
                if (!bSingleBeam && LineHead.First.Value.GetLineType() != 3)
                {
                    // The separator is drawn only for the led-out layout, under the same
                    // conditions as the led-out bottom and middle texts.
                    if (bShowXZ != false)
                    {
                        if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                        {
                            
                            // The separator runs from pfstrpos[0] to pfstrpos[3], plus a tail of
                            // 13 * 0.001 * proportion along the beam toward the led-out side.
                            float fTempLineLength = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            // fTempx and fTempy here are the unit direction of the beam, not the
                            // second-line anchor of the middle block.
                            float fTempx = (float)Math.Cos((angle1) * 3.1415925f / 180.0f);
                            float fTempy = (float)Math.Sin((angle1) * 3.1415925f / 180.0f);
                            float fLineEnd1, fLineEnd2;
                            if (xblhead == 1)
                            {
                                // For example, proportion 1000 makes the tail 13 units long, ahead
                                // of pfstrpos[0] for xblhead == 1 and behind it otherwise.
                                fLineEnd1 = pfstrpos[0].x + 13 * fTempLineLength * fTempx;
                                fLineEnd2 = pfstrpos[0].y + 13 * fTempLineLength * fTempy;
                            }
                            else
                            {
                                fLineEnd1 = pfstrpos[0].x - 13 * fTempLineLength * fTempx;
                                fLineEnd2 = pfstrpos[0].y - 13 * fTempLineLength * fTempy;
                            }
                            // The pen is set for these two lines only and released right after
                            // them.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.Beam);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pfstrpos[0].x, pfstrpos[0].y, pfstrpos[3].x, pfstrpos[3].y);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(pfstrpos[0].x, pfstrpos[0].y, fLineEnd1, fLineEnd2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
                        }
                    }
                }
                // This releases the font selected at the start of the block.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }
            // Restoring here keeps the shared offset and foundation flag from leaking into the
            // next beam drawn.
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = fLineOff;
            TGsGlobal.WStates.bShowFoundSteel = bShowFoundSteel;
        }
    }
}
