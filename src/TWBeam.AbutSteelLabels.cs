/*
 * Moves a beam's annotation text positions, held in pfstrpos, so they stop overlapping
 * reinforcement drawings and other beams on the drawing canvas. OrderAbutSteel first works out the
 * beam direction (Ag, dx, dy) and a search limit dk from the first line segment. It then handles
 * the labels for Cell[24] and Cell[27], then the pfstrpos[4] group shown for Cell[13]/[47], and
 * finally the pfstrpos[6] height group. For each one it tries stepped offsets until the overlap
 * tests on TGsGlobal.WStates.GraphGroup report no overlap. Most accepted shifts go through
 * ModBeamStrPos, which moves either one position or, on non-arc P beams, five positions together,
 * so earlier moves change where later groups start.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TWBeam : TWGraph
    {
        /// <summary>
        /// 梁符号与钢筋重叠外移
        /// </summary>
        public void OrderAbutSteel(bool bMoveXBL)
        {
            // Without the linked GBBeam there is nothing to place, and later code indexes
            // GBBeam.Cell directly and would throw on null.
            if (this.GBBeam == null) return;


            // c is the line type of the first segment. 3 marks an arc, which changes how the
            // direction is computed here and, further down, turns off every rule that applies only
            // to non-arc P beams (the c != 3 && beamFlag tests).
            SByte c = this.LineHead.First.Value.GetLineType();
            // Ag is an angle in degrees, (dx, dy) is the unit vector at that angle, and dk is the
            // furthest distance a label may be pushed along the beam in one search.
            float Ag, x1, y1, x2, y2, dx, dy, dk;
            float fk, fh, fx1, fy1;
            // k counts search steps inside each while loop and is reset to 0 before every search.
            Int16 k;
            SByte intType;

            if (c == 3)//弧线
            {
                float cx, cy;
                ((TCBeamSeg)this.LineHead.First.Value).GetCPara(out cx, out cy);
                // For an arc, innerpoint1[0].y and innerpoint1[1].y are converted from degrees to
                // radians. Each gives a point one unit from the centre (cx, cy), and the chord
                // between the two points sets the direction.
                Ag = this.innerpoint1[0].y * 3.1415926F / 180.0F;
                x1 = cx + (float)Math.Cos(Ag);
                y1 = cy + (float)Math.Sin(Ag);
                Ag = this.innerpoint1[1].y * 3.1415926F / 180.0F;
                x2 = cx + (float)Math.Cos(Ag);
                y2 = cy + (float)Math.Sin(Ag);

                Ag = TGsGlobal.GetAngle(x1, y1, x2, y2);

                // dk is 0.2 times that chord. Two angles a quarter turn apart give a chord of
                // about 1.414, so dk is about 0.283.
                dk = 0.2F * (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));

            }
            else
            {
                // A straight segment takes its direction from innerpoint1[0] to innerpoint1[1]
                // directly.
                Ag = TGsGlobal.GetAngle(this.innerpoint1[0].x, this.innerpoint1[0].y,
                    this.innerpoint1[1].x, this.innerpoint1[1].y);

                // dk is a third of the segment length, so a 30-unit segment allows shifts up to
                // 9.9.
                dk = 0.33F * (float)Math.Sqrt((this.innerpoint1[1].x - this.innerpoint1[0].x) * (this.innerpoint1[1].x - this.innerpoint1[0].x) +
                    (this.innerpoint1[1].y - this.innerpoint1[0].y) * (this.innerpoint1[1].y - this.innerpoint1[0].y));
            }
            // dk is capped at 0.012 times the canvas proportion. With proportion 1000 the cap is
            // 12, so 9.9 stays while a 100-unit segment (dk 33) is cut to 12.
            if (dk > 0.012F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion)
                dk = 0.012F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            // Angles in (92, 272] are turned by 180 degrees: 180 becomes 0 and 250 becomes 70,
            // while 92 and 300 are kept. dx and dy below are built from the folded angle.
            if (Ag > 92.0F && Ag <= 272.0F)
                Ag = Ag - 180.0F;

            TCell[] pcell = new TCell[4];
            Int16 i;

            // beamFlag is true only when Cell[0] has cell type 4 and the shared BranchNum text
            // contains P or p. SizeToStates runs on that cell before the text is read.
            // ModBeamStrPos repeats the same test on every call.
            bool beamFlag = false;
            if (this.GBBeam != null && this.GBBeam.Cell[0] != null && this.GBBeam.Cell[0].GetCellType() == 4)
            {
                this.GBBeam.Cell[0].SizeToStates();
                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") ||
                    TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                {
                    beamFlag = true;
                }
            }
            // The method only acts when bMoveXBL equals beamFlag. With true it handles only P
            // beams, and with false only the others.
            if (bMoveXBL != beamFlag)
                return;


            //虚拟
            bool flag = false;
            // flag marks a P beam whose GBContBeam head list holds exactly one entry. On a non-arc
            // beam this skips the pfstrpos[4] search, returns before any pfstrpos[6] move, and
            // makes ModBeamStrPos leave all five label positions unchanged.
            if (beamFlag && GBBeam.GBContBeam != null && GBBeam.GBContBeam.GBBeamHead != null && GBBeam.GBContBeam.GBBeamHead.First != null && GBBeam.GBContBeam.GBBeamHead.Count == 1)
                flag = true;

            int beamFlag2;
            // beamFlag2 is 1 when isbeam is -1 and 0 otherwise. It chooses between the paired
            // overlap type codes (1/5, 2/6, 3/7) and flips the side of every sideways offset.
            if (isbeam == -1)
                beamFlag2 = 1;
            else beamFlag2 = 0;

            //梁侧宽度/梁间距宽度/跨板受力钢筋/吊筋锚固侧面/锚固侧面
            dx = (float)Math.Cos(Ag * 3.1415926F / 180.0F);
            // A point moved fk along the beam and fh across it lands at (x + fk*dx - fh*dy, y +
            // fk*dy + fh*dx). With Ag 0 that is simply (x + fk, y + fh).
            dy = (float)Math.Sin(Ag * 3.1415926F / 180.0F);
            i = 0;


            // Cell[24] is handled only when it exists and is shown. i counts it, and i > 0 gates
            // the whole block.
            if (this.GBBeam.Cell[24] != null && this.GBBeam.Cell[24].GetCellShow() == 1)
            {
                pcell[i] = this.GBBeam.Cell[24];
                i++;
            }

            if (i > 0)
            {

                // With leftright 1, the Cell[24] label tested is pfstrpos[0], and its candidates
                // move forward along (dx, dy). Otherwise pfstrpos[2] is tested and moved backward.
                // The Cell[27] block below uses the opposite pairing.
                if (this.leftright == 1)
                {
                    // A non-arc P beam with chXBLOutShowSteel 0 uses code 2 or 6. Every other beam
                    // uses 1 or 5 here. beamFlag2 picks which of each pair.
                    if (beamFlag && TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0
                        && c != 3 && beamFlag != false)
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 2;
                        else
                            intType = 6;
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 1;
                        else
                            intType = 5;
                    }
                    // The current spot is tested first, so a label that overlaps nothing is never
                    // moved.
                    if (TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[0],
                            this.pfstrpos[0].x, this.pfstrpos[0].y,
                            this.pfstrpos[0].h, this.pfstrpos[0].l,
                            dx, dy, intType))
                    {
                        bool bMoved = false;
                        // The search makes two passes. Pass j 0 stays on the label's own line (fh
                        // 0). Pass j 1 shifts one text line sideways: font height plus line
                        // spacing, times proportion, on the negative side when beamFlag2 is 1.
                        // With beamAg 3.5, spacing 1.5 and proportion 100 that shift is 500. The
                        // loop ends once a clear spot is taken.
                        for (Int16 j = 0; j < 2 && !bMoved; j++)
                        {
                            if (beamFlag2 == 1)		//逆
                                fh = -j * ((TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            else
                                fh = j * ((TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                            // fk and k are reset for each pass, so the second pass searches from
                            // the original position again.
                            fk = 0.0F;
                            k = 0;

                            // fk is recomputed inside the loop before it is tested, so the last
                            // candidate can reach or pass dk. With beamAg 3.5 and proportion 100 a
                            // step is 87.5. With dk 12, pass 0 tries only fk 87.5, while pass 1
                            // tries 0 and then 87.5, so its first candidate is the pure sideways
                            // shift.
                            while (fk < dk)
                            {
                                if (j == 0)  //向左下
                                    fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                else   //向右下
                                    fk = 0.25F * k * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                                // Forward candidate: fk along the beam plus fh across it, measured
                                // from the unchanged pfstrpos[0].
                                x1 = this.pfstrpos[0].x + fk * dx - fh * dy;
                                y1 = this.pfstrpos[0].y + fk * dy + fh * dx;
                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[0],
                                        x1, y1,
                                        this.pfstrpos[0].h, this.pfstrpos[0].l,
                                        dx, dy, intType))
                                {
                                    // The shift is passed as a delta from the current spot. On a
                                    // non-arc P beam with chXBLOutShowSteel 1, ModBeamStrPos moves
                                    // pfstrpos[0], [1], [2], [4] and [6] together, so later groups
                                    // start from moved positions. bMoved is set even when
                                    // ModBeamStrPos leaves positions unchanged because flag is
                                    // set.
                                    this.ModBeamStrPos(x1 - this.pfstrpos[0].x, y1 - this.pfstrpos[0].y, ref this.pfstrpos[0]);
                                    bMoved = true;
                                    break;
                                }
                                k++;
                            }
                        }
                    }
                }
                else
                {
                    // Same choice as in the leftright 1 branch, except that the fallback codes
                    // here are 3 or 7.
                    if (beamFlag && TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0
                        && c != 3 && beamFlag != false)
                    {
                        if (beamFlag2 == 1)
                            intType = 2;
                        else
                            intType = 6;
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 3;
                        else
                            intType = 7;
                    }
                    // pfstrpos[2] is tested in place before any search.
                    if (TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[2],
                        this.pfstrpos[2].x, this.pfstrpos[2].y,
                        this.pfstrpos[2].h, this.pfstrpos[2].l,
                        dx, dy, intType))
                    {
                        bool bMoved = false;
                        for (Int16 j = 0; j < 2 && !bMoved; j++)
                        {
                            if (beamFlag2 == 1)
                                fh = -j * ((TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            else
                                fh = j * ((TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            // Same two-pass search, again restarting from the unmoved spot each
                            // pass.
                            fk = 0.0F;
                            k = 0;

                            while (fk < dk)
                            {
                                if (j == 0)  //向左下
                                    fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                else   //向右下
                                    fk = 0.25F * k * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                                // Backward candidate: fk is subtracted along the beam, while the
                                // sideways term keeps the same sign as in the forward case.
                                x1 = this.pfstrpos[2].x - fk * dx - fh * dy;
                                y1 = this.pfstrpos[2].y - fk * dy + fh * dx;
                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[2],
                                        x1, y1,
                                        this.pfstrpos[2].h, this.pfstrpos[2].l,
                                        dx, dy, intType))
                                {
                                    // The delta is negative along the beam here. For grouped
                                    // P-beam positions it is applied to all five positions as in
                                    // the forward case.
                                    this.ModBeamStrPos(x1 - this.pfstrpos[2].x, y1 - this.pfstrpos[2].y, ref this.pfstrpos[2]);
                                    bMoved = true;
                                    break;
                                }
                                k++;
                            }
                        }
                    }
                }

            }

            // i is reset so that Cell[27] is counted on its own.
            i = 0;

            // Cell[27] gets the same treatment with the sides swapped. leftright 1 moves
            // pfstrpos[2] backward with codes 3/7, and any other value moves pfstrpos[0] forward
            // with codes 1/5.
            if (this.GBBeam.Cell[27] != null && this.GBBeam.Cell[27].GetCellShow() == 1)
            {
                pcell[i] = this.GBBeam.Cell[27];
                i++;
            }

            if (i > 0)
            {

                if (this.leftright == 1)
                {
                    if (beamFlag && TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0
                        && c != 3 && beamFlag != false)
                    {
                        if (beamFlag2 == 1)
                            intType = 2;
                        else
                            intType = 6;
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 3;
                        else
                            intType = 7;
                    }

                    // The test starts from wherever pfstrpos[2] now sits, which may already
                    // include a shift made for Cell[24].
                    if (TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[2],
                        this.pfstrpos[2].x, this.pfstrpos[2].y,
                        this.pfstrpos[2].h, this.pfstrpos[2].l,
                        dx, dy, intType))
                    {
                        bool bMoved = false;
                        for (Int16 j = 0; j < 2 && !bMoved; j++)
                        {
                            // Here fh is (j*beamAg + fStringLineInter)*proportion, so pass 0
                            // already sits one line spacing to the side and pass 1 adds a font
                            // height on top. With beamAg 3.5, spacing 1.5 and proportion 100, pass
                            // 0 uses 150 and pass 1 uses 500, negated when beamFlag2 is 1.
                            if (beamFlag2 == 1)   //逆
                                fh = -(j * (TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            else
                                fh = (j * (TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                            fk = 0.0F;
                            k = 0;
                            // Pass 0 begins one step out along the beam and pass 1 begins at fk 0,
                            // the same as in the Cell[24] search.
                            while (fk < dk)
                            {
                                if (j == 0)  //向左下
                                    fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                else   //向右下
                                    fk = 0.25F * k * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                                x1 = this.pfstrpos[2].x - fk * dx - fh * dy;
                                y1 = this.pfstrpos[2].y - fk * dy + fh * dx;
                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[2],
                                        x1, y1,
                                        this.pfstrpos[2].h, this.pfstrpos[2].l,
                                        dx, dy, intType))
                                {
                                    this.ModBeamStrPos(x1 - this.pfstrpos[2].x, y1 - this.pfstrpos[2].y, ref this.pfstrpos[2]);
                                    bMoved = true;
                                    break;
                                }
                                k++;
                            }
                        }
                    }
                }
                else
                {
                    if (beamFlag && TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 0
                        && c != 3 && beamFlag != false)
                    {
                        if (beamFlag2 == 1)
                            intType = 2;
                        else
                            intType = 6;
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 1;
                        else
                            intType = 5;
                    }

                    // pfstrpos[0] is tested from its current spot, which a Cell[24] move may
                    // already have shifted.
                    if (TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[0],
                        this.pfstrpos[0].x, this.pfstrpos[0].y,
                        this.pfstrpos[0].h, this.pfstrpos[0].l,
                        dx, dy, intType))
                    {
                        bool bMoved = false;
                        for (Int16 j = 0; j < 2 && !bMoved; j++)
                        {
                            // Same sideways formula as the pfstrpos[2] case above: pass 0 is
                            // offset by the line spacing alone.
                            if (beamFlag2 == 1)
                                fh = -(j * (TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            else
                                fh = (j * (TGsGlobal.WStates.ShowFont.beamAg) + TGsGlobal.WStates.ShowParameter.fStringLineInter) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                            fk = 0.0F;
                            k = 0;

                            while (fk < dk)
                            {
                                if (j == 0)  //向左下
                                    fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                                else   //向右下
                                    fk = 0.25F * k * (TGsGlobal.WStates.ShowFont.beamAg) *
                                        TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

                                x1 = this.pfstrpos[0].x + fk * dx - fh * dy;
                                y1 = this.pfstrpos[0].y + fk * dy + fh * dx;
                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[0],
                                        x1, y1,
                                        this.pfstrpos[0].h, this.pfstrpos[0].l,
                                        dx, dy, intType))
                                {
                                    this.ModBeamStrPos(x1 - this.pfstrpos[0].x, y1 - this.pfstrpos[0].y, ref this.pfstrpos[0]);
                                    bMoved = true;
                                    break;
                                }
                                k++;
                            }
                        }
                    }
                }

            }

            //以下文本置位
            bool contxFlag = false;
            // contxFlag records whether Cell[13] or Cell[47] is shown. Later it lets pfstrpos[6]
            // accept a spot even where other beams overlap it.
            if ((GBBeam.Cell[13] != null && GBBeam.Cell[13].GetCellShow() == 1) ||
                (GBBeam.Cell[47] != null && GBBeam.Cell[47].GetCellShow() == 1))
            {
                contxFlag = true;
            }
            TStrPos strPosTemp = null;
            TCell cellTmp;
            // The height cell is m_pHeightCell when set and Cell[1] otherwise. The same choice is
            // made again before the pfstrpos[6] block.
            if (this.m_pHeightCell != null) cellTmp = this.m_pHeightCell;
            else cellTmp = GBBeam.Cell[1];
            // strPosTemp refers to the pfstrpos[6] object when any cell of that group is shown.
            // Moves of pfstrpos[4] on the non-P path can then carry pfstrpos[6] along by the same
            // delta.
            if ((GBBeam.Cell[3] != null && GBBeam.Cell[3].GetCellShow() == 1)
                || (cellTmp != null && cellTmp.GetCellShow() == 1)
                || (GBBeam.Cell[39] != null && GBBeam.Cell[39].GetCellShow() == 1)
                || (GBBeam.Cell[40] != null && GBBeam.Cell[40].GetCellShow() == 1)
                || (GBBeam.Cell[41] != null && GBBeam.Cell[41].GetCellShow() == 1))
            {
                strPosTemp = this.pfstrpos[6];
            }

            // dk is widened to at least three font heights before the text searches. With beamAg
            // 3.5 and proportion 100 that is 1050, searched in steps of 87.5, giving up to 12
            // spots per direction with the last at exactly 1050.
            if (dk < 3.0F * (TGsGlobal.WStates.ShowFont.beamAg) *
                             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion)
                dk = 3.0F * (TGsGlobal.WStates.ShowFont.beamAg) *
                             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // For P beams dk is replaced by one font height, whatever the steps above produced:
            // 350 in that example, giving 4 candidates each way (87.5, 175, 262.5, 350).
            if (beamFlag) //选择梁为贯通筋的处理方式
                dk = (TGsGlobal.WStates.ShowFont.beamAg) *
                             TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

            if ((GBBeam.Cell[13] != null && GBBeam.Cell[13].GetCellShow() == 1) ||
                (GBBeam.Cell[47] != null && GBBeam.Cell[47].GetCellShow() == 1))
            {
                // The pairwise check between pfstrpos[4] and pfstrpos[6] uses code 6 or 2 and
                // passes Ag for both labels.
                if (beamFlag2 == 1)        //逆
                    intType = 6;
                else
                    intType = 2;
                //设置标注位置
                if (TGsGlobal.WStates.GraphGroup.OverLap(this.pfstrpos[4],
                    Ag, 2, this.pfstrpos[6],
                    Ag, intType))
                {
                    // When the two labels overlap, pfstrpos[6] is set directly rather than through
                    // ModBeamStrPos. It is placed beside pfstrpos[4], across the beam by
                    // pfstrpos[4].h plus the scaled line spacing. With Ag 0, h 350, spacing 1.5
                    // and proportion 100 it lands at pfstrpos[4].y + 500 when beamFlag2 is 1, and
                    // at pfstrpos[4].y - 500 otherwise.
                    float space = TGsGlobal.WStates.ShowParameter.fStringLineInter;
                    //有重叠
                    //沿连线移动距离
                    if (beamFlag2 == 1)  //逆
                    {
                        this.pfstrpos[6].x = this.pfstrpos[4].x - (this.pfstrpos[4].h + space *
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dy;
                        this.pfstrpos[6].y = this.pfstrpos[4].y + (this.pfstrpos[4].h + space *
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dx;
                    }
                    else
                    {
                        this.pfstrpos[6].x = this.pfstrpos[4].x + (this.pfstrpos[4].h + space *
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dy;
                        this.pfstrpos[6].y = this.pfstrpos[4].y - (this.pfstrpos[4].h + space *
                                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * dx;
                    }
                }

                // bSearch decides whether pfstrpos[4] must move. On a non-arc P beam, flag skips
                // the search. With chXBLOutShowSteel 1 only AbutSteelOverLap is tested, and
                // otherwise that test or OverLapDJMG starts the search. Other beams search unless
                // the spot clears AbutSteelOverLap, OverLapDJMG and, when required, OverLapBeam.
                bool bSearch = true;
                if (c != 3 && beamFlag != false)
                {
                    //虚拟
                    if (flag)
                    {
                        bSearch = false;
                    }
                    else if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                    {
                        // xblhead 1 goes with codes 1/5 and any other value with 3/7, the same
                        // pairs used for pfstrpos[0] and pfstrpos[2] above.
                        if (this.xblhead == 1)
                        {

                            if (beamFlag2 == 1)  //逆
                                intType = 5;
                            else
                                intType = 1;

                            bSearch = TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                this.pfstrpos[4].x, this.pfstrpos[4].y,
                                this.pfstrpos[4].h, this.pfstrpos[4].l,
                                dx, dy, intType);
                        }
                        else
                        {
                            if (beamFlag2 == 1)
                                intType = 7;
                            else
                                intType = 3;
                            bSearch = TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                this.pfstrpos[4].x, this.pfstrpos[4].y,
                                this.pfstrpos[4].h, this.pfstrpos[4].l,
                                dx, dy, intType);
                        }
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 6;
                        else
                            intType = 2;

                        // Either overlap test reporting true is enough to start the search.
                        bSearch = TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                            this.pfstrpos[4].x, this.pfstrpos[4].y,
                            this.pfstrpos[4].h, this.pfstrpos[4].l,
                            dx, dy, intType)
                            || TGsGlobal.WStates.GraphGroup.OverLapDJMG(this.pfstrpos[4],
                            this.pfstrpos[4].x, this.pfstrpos[4].y,
                            this.pfstrpos[4].h, this.pfstrpos[4].l,
                            dx, dy, intType);
                    }
                }
                else
                {
                    if (beamFlag2 == 1)      //逆
                        intType = 6;
                    else
                        intType = 2;

                    // Because of the short circuit, OverLapBeam is called only when bMoveXBL is
                    // false, and after the guard at the top that means beamFlag is false too.
                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                            this.pfstrpos[4].x, this.pfstrpos[4].y,
                            this.pfstrpos[4].h, this.pfstrpos[4].l,
                            dx, dy, intType)
                        && !TGsGlobal.WStates.GraphGroup.OverLapDJMG(this.pfstrpos[4],
                            this.pfstrpos[4].x, this.pfstrpos[4].y,
                            this.pfstrpos[4].h, this.pfstrpos[4].l,
                            dx, dy, intType)
                        && (bMoveXBL || !TGsGlobal.WStates.GraphGroup.OverLapBeam(this.pfstrpos[4].x, this.pfstrpos[4].y,
                            this.pfstrpos[4].h, this.pfstrpos[4].l,
                            dx, dy, intType, true)))
                    {
                        bSearch = false;
                    }
                }

                if (bSearch)
                {
                    // The search first runs forward from pfstrpos[4] along the beam in
                    // quarter-font steps up to dk, with no sideways offset. bDone records success,
                    // so the backward search runs only when the forward one fails.
                    bool bDone = false;
                    fk = 0.0F;
                    k = 0;
                    while (fk < dk)
                    {
                        fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                        // Candidates are measured from pfstrpos[4] as it stood when the loop
                        // started, because pfstrpos[4] changes only when a spot is taken and the
                        // loop then breaks.
                        fx1 = this.pfstrpos[4].x + fk * dx;
                        fy1 = this.pfstrpos[4].y + fk * dy;

                        // The acceptance tests inside the loop match those that set bSearch, but
                        // are evaluated at the candidate (fx1, fy1).
                        if (c != 3 && beamFlag != false)
                        {
                            if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                            {
                                if (this.xblhead == 1)
                                {
                                    if (beamFlag2 == 1)  //逆
                                        intType = 5;
                                    else
                                        intType = 1;
                                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                        fx1, fy1,
                                        this.pfstrpos[4].h, this.pfstrpos[4].l,
                                        dx, dy, intType))
                                    {
                                        // On a P beam with chXBLOutShowSteel 1 this moves
                                        // pfstrpos[0], [1], [2] and [6] along with pfstrpos[4].
                                        this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                        bDone = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (beamFlag2 == 1)  //逆
                                        intType = 7;
                                    else
                                        intType = 3;
                                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                    fx1, fy1,
                                    this.pfstrpos[4].h, this.pfstrpos[4].l,
                                    dx, dy, intType))
                                    {
                                        this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                        bDone = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 6;
                                else
                                    intType = 2;
                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                    fx1, fy1,
                                    this.pfstrpos[4].h, this.pfstrpos[4].l,
                                    dx, dy, intType)
                                    && !TGsGlobal.WStates.GraphGroup.OverLapDJMG(this.pfstrpos[4],
                                    fx1, fy1,
                                    this.pfstrpos[4].h, this.pfstrpos[4].l,
                                    dx, dy, intType))
                                {
                                    // With chXBLOutShowSteel not 1, ModBeamStrPos moves only
                                    // pfstrpos[4], so pfstrpos[6] is not carried along on this
                                    // path.
                                    this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                    bDone = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if (beamFlag2 == 1)     //逆
                                intType = 6;
                            else
                                intType = 2;
                            if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                fx1, fy1,
                                this.pfstrpos[4].h, this.pfstrpos[4].l,
                                dx, dy, intType)
                                && !TGsGlobal.WStates.GraphGroup.OverLapDJMG(this.pfstrpos[4],
                                fx1, fy1,
                                this.pfstrpos[4].h, this.pfstrpos[4].l,
                                dx, dy, intType)
                                && (bMoveXBL || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fx1, fy1,
                                this.pfstrpos[4].h, this.pfstrpos[4].l,
                                dx, dy, intType, true)))
                            {
                                // The delta is saved before the call because ModBeamStrPos changes
                                // pfstrpos[4].x and .y, after which the same subtraction would
                                // give 0. On this path (beamFlag false or an arc) ModBeamStrPos
                                // moves only pfstrpos[4], so strPosTemp, the pfstrpos[6] object,
                                // is shifted by hand to keep the two labels together.
                                float tempfx1 = fx1 - this.pfstrpos[4].x;
                                float tempfy1 = fy1 - this.pfstrpos[4].y;
                                this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                if (strPosTemp != null)
                                {
                                    strPosTemp.x += tempfx1;
                                    strPosTemp.y += tempfy1;
                                }
                                bDone = true;
                                break;
                            }
                        }
                        k++;
                    }

                    // The backward search mirrors the forward one with fk subtracted. If it also
                    // finds nothing, pfstrpos[4] stays where it was.
                    if (!bDone)
                    {
                        fk = 0.0F;
                        k = 0;

                        while (fk < dk)
                        {
                            fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                                TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                            // Backward candidate, measured from the position the forward search
                            // left unchanged.
                            fx1 = this.pfstrpos[4].x - fk * dx;
                            fy1 = this.pfstrpos[4].y - fk * dy;

                            if (c != 3 && beamFlag != false)
                            {
                                if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                                {
                                    if (this.xblhead == 1)
                                    {
                                        if (beamFlag2 == 1)  //逆
                                            intType = 5;
                                        else
                                            intType = 1;
                                        if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                            fx1, fy1,
                                            this.pfstrpos[4].h, this.pfstrpos[4].l,
                                            dx, dy, intType))
                                        {
                                            // Taking a spot ends this loop. There is no bDone here
                                            // because nothing after the loop depends on the
                                            // outcome.
                                            this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (beamFlag2 == 1)  //逆
                                            intType = 7;
                                        else
                                            intType = 3;
                                        if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                        fx1, fy1,
                                        this.pfstrpos[4].h, this.pfstrpos[4].l,
                                        dx, dy, intType))
                                        {
                                            this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    if (beamFlag2 == 1)  //逆
                                        intType = 6;
                                    else
                                        intType = 2;
                                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                        fx1, fy1,
                                        this.pfstrpos[4].h, this.pfstrpos[4].l,
                                        dx, dy, intType)
                                        && !TGsGlobal.WStates.GraphGroup.OverLapDJMG(this.pfstrpos[4],
                                        fx1, fy1,
                                        this.pfstrpos[4].h, this.pfstrpos[4].l,
                                        dx, dy, intType))
                                    {
                                        this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 6;
                                else
                                    intType = 2;

                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[4],
                                    fx1, fy1,
                                    this.pfstrpos[4].h, this.pfstrpos[4].l,
                                    dx, dy, intType)
                                    && !TGsGlobal.WStates.GraphGroup.OverLapDJMG(this.pfstrpos[4],
                                    fx1, fy1,
                                    this.pfstrpos[4].h, this.pfstrpos[4].l,
                                    dx, dy, intType)
                                    && (bMoveXBL || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fx1, fy1,
                                    this.pfstrpos[4].h, this.pfstrpos[4].l,
                                    dx, dy, intType, true)))
                                {
                                    float tempfx1 = fx1 - this.pfstrpos[4].x;
                                    float tempfy1 = fy1 - this.pfstrpos[4].y;
                                    // As in the forward loop, pfstrpos[6] is moved by the saved
                                    // delta when its group is shown.
                                    this.ModBeamStrPos(fx1 - this.pfstrpos[4].x, fy1 - this.pfstrpos[4].y, ref this.pfstrpos[4]);
                                    if (strPosTemp != null)
                                    {
                                        strPosTemp.x += tempfx1;
                                        strPosTemp.y += tempfy1;
                                    }
                                    break;
                                }
                            }
                            k++;
                        }
                    }
                }
            }

            // The pfstrpos[6] group is handled last. Every exit from this block is a return, so
            // the method ends once a spot is taken or both directions run out.
            if (this.m_pHeightCell != null) cellTmp = this.m_pHeightCell;
            else cellTmp = GBBeam.Cell[1];
            if ((GBBeam.Cell[3] != null && GBBeam.Cell[3].GetCellShow() == 1)
                || (cellTmp != null && cellTmp.GetCellShow() == 1)
                || (GBBeam.Cell[39] != null && GBBeam.Cell[39].GetCellShow() == 1)
                || (GBBeam.Cell[40] != null && GBBeam.Cell[40].GetCellShow() == 1)
                || (GBBeam.Cell[41] != null && GBBeam.Cell[41].GetCellShow() == 1))
            {
                // On a non-arc P beam, flag returns at once. Otherwise the current spot is kept
                // when AbutSteelOverLap reports no overlap, using codes chosen by
                // chXBLOutShowSteel and xblhead.
                if (c != 3 && beamFlag != false)
                {
                    if (!flag)
                    {
                        if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                        {
                            if (this.xblhead == 1)
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 5;
                                else
                                    intType = 1;
                            }
                            else
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 7;
                                else
                                    intType = 3;
                            }

                            if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                this.pfstrpos[6].x, this.pfstrpos[6].y,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                dx, dy, intType))
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (beamFlag2 == 1)  //逆
                                intType = 6;
                            else
                                intType = 2;

                            if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                this.pfstrpos[6].x, this.pfstrpos[6].y,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                dx, dy, intType))
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    if (beamFlag2 == 1)  //逆
                        intType = 6;
                    else
                        intType = 2;

                    // Other beams keep the current spot when AbutSteelOverLap reports no overlap
                    // and either beam overlap is ignored (bMoveXBL or contxFlag) or OverLapBeam
                    // also reports none. If only another beam overlaps, the search still runs.
                    if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                        this.pfstrpos[6].x, this.pfstrpos[6].y,
                        this.pfstrpos[6].h, this.pfstrpos[6].l,
                        dx, dy, intType))
                    {
                        if (bMoveXBL || contxFlag
                            || !TGsGlobal.WStates.GraphGroup.OverLapBeam(this.pfstrpos[6].x, this.pfstrpos[6].y,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                dx, dy, intType, true))
                            return;
                    }
                }

                fk = 0.0F;
                k = 0;
                // The forward search for pfstrpos[6] uses the same dk and step as pfstrpos[4], so
                // on P beams it covers only one font height.
                while (fk < dk)
                {
                    fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    // Candidates start from where pfstrpos[6] now sits, which may include the
                    // direct placement beside pfstrpos[4] or a carried move.
                    fx1 = this.pfstrpos[6].x + fk * dx;
                    fy1 = this.pfstrpos[6].y + fk * dy;

                    if (c != 3 && beamFlag != false)
                    {
                        if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                        {
                            if (this.xblhead == 1)
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 5;
                                else
                                    intType = 1;

                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                    fx1, fy1,
                                    this.pfstrpos[6].h, this.pfstrpos[6].l,
                                        dx, dy, intType))
                                {
                                    // Moving through ModBeamStrPos here also shifts pfstrpos[0],
                                    // [1], [2] and [4] on a non-arc P beam with chXBLOutShowSteel
                                    // 1.
                                    this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                        ref this.pfstrpos[6]);
                                    return;
                                }
                            }
                            else
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 7;
                                else
                                    intType = 3;

                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                    fx1, fy1,
                                    this.pfstrpos[6].h, this.pfstrpos[6].l,
                                        dx, dy, intType))
                                {
                                    this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                        ref this.pfstrpos[6]);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (beamFlag2 == 1)  //逆
                                intType = 6;
                            else
                                intType = 2;

                            // With chXBLOutShowSteel not 1, only the AbutSteelOverLap test is
                            // applied to P-beam candidates. OverLapDJMG is not consulted for
                            // pfstrpos[6].
                            if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                fx1, fy1,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                    dx, dy, intType))
                            {
                                this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                    ref this.pfstrpos[6]);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 6;
                        else
                            intType = 2;
                        if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                               fx1, fy1,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                    dx, dy, intType))
                        {
                            // This is the same acceptance rule as the in-place test above, applied
                            // at the candidate spot.
                            if (bMoveXBL || contxFlag
                                || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fx1, fy1,
                                    this.pfstrpos[6].h, this.pfstrpos[6].l,
                                    dx, dy, intType, true))
                            {
                                this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                    ref this.pfstrpos[6]);
                                return;
                            }
                        }
                    }
                    k++;
                }
                fk = 0.0F;
                k = 0;
                // The backward search is reached only when no forward spot was taken, since every
                // accepted spot returns. If none clears, pfstrpos[6] keeps its position.
                while (fk < dk)
                {
                    fk = 0.25F * (k + 1) * (TGsGlobal.WStates.ShowFont.beamAg) *
                    TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
                    // fk is subtracted here, stepping back along the beam from the unmoved
                    // pfstrpos[6].
                    fx1 = this.pfstrpos[6].x - fk * dx;
                    fy1 = this.pfstrpos[6].y - fk * dy;

                    if (c != 3 && beamFlag != false)
                    {
                        if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                        {
                            if (this.xblhead == 1)
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 5;
                                else
                                    intType = 1;

                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                    fx1, fy1,
                                    this.pfstrpos[6].h, this.pfstrpos[6].l,
                                        dx, dy, intType))
                                {
                                    this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                        ref this.pfstrpos[6]);
                                    return;
                                }
                            }
                            else
                            {
                                if (beamFlag2 == 1)  //逆
                                    intType = 7;
                                else
                                    intType = 3;

                                if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                    fx1, fy1,
                                    this.pfstrpos[6].h, this.pfstrpos[6].l,
                                        dx, dy, intType))
                                {
                                    this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                        ref this.pfstrpos[6]);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (beamFlag2 == 1)  //逆
                                intType = 6;
                            else
                                intType = 2;

                            if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                                fx1, fy1,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                    dx, dy, intType))
                            {
                                this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                    ref this.pfstrpos[6]);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (beamFlag2 == 1)  //逆
                            intType = 6;
                        else
                            intType = 2;

                        // Non-P or arc beams again need AbutSteelOverLap to clear, with beam
                        // overlap checked only when neither bMoveXBL nor contxFlag is set.
                        if (!TGsGlobal.WStates.GraphGroup.AbutSteelOverLap(this.pfstrpos[6],
                             fx1, fy1,
                                this.pfstrpos[6].h, this.pfstrpos[6].l,
                                    dx, dy, intType))
                        {
                            if (bMoveXBL || contxFlag
                                || !TGsGlobal.WStates.GraphGroup.OverLapBeam(fx1, fy1,
                                    this.pfstrpos[6].h, this.pfstrpos[6].l,
                                    dx, dy, intType, true))
                            {
                                this.ModBeamStrPos(fx1 - this.pfstrpos[6].x, fy1 - this.pfstrpos[6].y,
                                    ref this.pfstrpos[6]);
                                return;
                            }
                        }
                    }
                    k++;
                }
            }
        }

        /// <summary>
        /// ModBeamStrPos adds (x, y) to strpos, except on non-arc P beams where strpos is one of
        /// pfstrpos[0], [1], [2], [4] or [6] (compared with ==). There, flag leaves everything
        /// unchanged, and chXBLOutShowSteel 1 moves all five positions as a block. For example,
        /// moving pfstrpos[4] by (87.5, 0) on such a beam also shifts [0], [1], [2] and [6] by
        /// 87.5.
        /// </summary>
        public void ModBeamStrPos(float x, float y, ref TStrPos strpos)
        {
            // The line type is stored in intType here. Type 3 (arc) bypasses the block rule, so
            // only strpos moves.
            SByte intType = this.LineHead.First.Value.GetLineType();

            // beamFlag and flag are recomputed with the same tests as in OrderAbutSteel, including
            // the SizeToStates call, so the two methods agree for the same beam.
            bool beamFlag = false;
            if (this.GBBeam != null && this.GBBeam.Cell[0] != null && this.GBBeam.Cell[0].GetCellType() == 4)
            {
                this.GBBeam.Cell[0].SizeToStates();
                if (TGsGlobal.WStates.Parameter.BranchNum.number.Contains("P") || TGsGlobal.WStates.Parameter.BranchNum.number.Contains("p"))
                {
                    beamFlag = true;
                }
            }

            bool flag = false;
            if (beamFlag && GBBeam.GBContBeam != null && GBBeam.GBContBeam.GBBeamHead != null && GBBeam.GBContBeam.GBBeamHead.First != null && GBBeam.GBContBeam.GBBeamHead.Count == 1)
                flag = true;

            if (intType != 3)
            {
                // A strpos outside these five entries, such as pfstrpos[3] or pfstrpos[5], always
                // takes the single-position path.
                if (beamFlag && (strpos == this.pfstrpos[0] || strpos == this.pfstrpos[1]
                    || strpos == this.pfstrpos[2] || strpos == this.pfstrpos[4] || strpos == this.pfstrpos[6]))
                {
                    if (flag)
                    {
                        return;
                    }
                    // With chXBLOutShowSteel other than 1, a listed position on a P beam falls
                    // through and moves alone.
                    if (TGsGlobal.WStates.ShowParameter.chXBLOutShowSteel == 1)
                    {
                        this.pfstrpos[0].x += x;
                        this.pfstrpos[0].y += y;

                        this.pfstrpos[1].x += x;
                        this.pfstrpos[1].y += y;

                        this.pfstrpos[2].x += x;
                        this.pfstrpos[2].y += y;

                        this.pfstrpos[4].x += x;
                        this.pfstrpos[4].y += y;

                        this.pfstrpos[6].x += x;
                        this.pfstrpos[6].y += y;

                        // The return stops strpos from being moved twice, because it is one of the
                        // five entries already shifted.
                        return;
                    }
                }
            }
            // Default path: only the given position moves by (x, y).
            strpos.x += x;
            strpos.y += y;
        }
    }
}
