/*
 * Builds offset intervals for a wall from its force segments, each a pair of indices i1 and i2
 * into innerpoint; FormAllInterval runs the branch-direction pass before this offset pass.
 * Segments are walked in order, and each unconsumed segment seeds a group. The group absorbs every
 * other unconsumed segment that lies on the seed's through line with the same branch width and the
 * same offset from it, and the longest member becomes the representative. For the representative,
 * the code derives a centre point on its branch axis, cross offsets in ay1 with a mode value in
 * chAngleDir, column crossing values at a single-branch end when a column is found there, and end
 * extents, and passes them all to GraphGroup.FormFirstSecondInter. The flag array baBranchEnter
 * and the buffer ay1 are shared by all groups of one call, and settings under TGsGlobal.WStates
 * choose between the variants.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;


namespace PrivoNia
{
    public partial class TWWall : TColumnWall
    {
        /// <summary>
        /// Runs the direction pass and then the offset pass, discarding both results, so this
        /// always reports true to its caller.
        /// </summary>
        public override bool  FormAllInterval()
        {
            FormAllBranchDirInterval();
            FormAllBranchOffsetInterval();
            return true;
        }
        /// <summary>
        /// Returns true without doing anything when WallForce is null or has no segments; otherwise
        /// each segment is either consumed by some group or skipped, and true is returned at the
        /// end.
        /// </summary>
        public bool FormAllBranchOffsetInterval()
        {
            if (WallForce != null)
            {
                short i, chAngleDir;
                // ay1 is allocated once and reused by every group, and each group writes only its
                // leading slots: two or three offsets, or the column offset in ay1[0]. Slots past
                // those keep whatever an earlier group left there.
                float[] ay1 = new float[100];
                // Every group assigns chAngleDir on each of its paths before using it, so this
                // starting value is only carried over when nothing is emitted.
                chAngleDir = 3;
                if (WallForce.numQas > 0)
                {
                    // A marked segment is skipped both as a seed in the outer loop and as a
                    // candidate in the inner scan, so no segment is emitted by two groups.
                    bool[] baBranchEnter = new bool[WallForce.numQas];		//方向标识
                    if (baBranchEnter == null)
                    {
                        MessageBox.Show("形成墙柱尺寸时内存不够");
                        return false;
                    }
                    else
                    {

                        for (i = 0; i < WallForce.numQas; i++)
                            baBranchEnter[i] = false;

                        // Each unmarked segment seeds a group. A seed whose through line cannot be
                        // found stays unmarked, so a later seed's scan can still absorb it.
                        for (i = 0; i < WallForce.numQas; i++)
                            if (baBranchEnter[i] == false)
                            {
                                float branchwidth, deltax, angle;
                                float startx, starty, endx, endy, crossx;
                                float x2, y2, throughangle, x11, y11;
                                float x1, y1, x, y, dx1, dy1;
                                float l1, l2;
                                short lineno, kk1;
                                TLinkedListNode<TLine> pLineNode;
                                TBranch pLine;
                                short lineint, jj;
                                float[] ayLineInt = new float[100];
                                short colj;
                                // 0.2 is the width used when no branch lies under the segment
                                // midpoint.
                                branchwidth = 0.2f;
                                // Despite their names, deltax and angletemp hold the x and y of
                                // the segment midpoint, and OnBranch is probed at that point.
                                deltax = 0.5f * (innerpoint[WallForce.i1[i]].x + innerpoint[WallForce.i2[i]].x);
                                angletemp = 0.5f * (innerpoint[WallForce.i1[i]].y + innerpoint[WallForce.i2[i]].y);
                                pLineNode = OnBranch(deltax, angletemp);
                                x = innerpoint[WallForce.i1[i]].x;
                                y = innerpoint[WallForce.i1[i]].y;
                                x2 = innerpoint[WallForce.i2[i]].x;
                                y2 = innerpoint[WallForce.i2[i]].y;
                                // When a branch is found, its width replaces the default. Its own
                                // endpoints and midpoint replace the segment's only when the
                                // branch is not degenerate, meaning its ends differ by more than
                                // 0.01 in x or in y.
                                if (pLineNode != null)
                                {
                                    branchwidth = pLineNode.Value.GetWide();
                                    pLine = (TBranch)pLineNode.Value;
                                    if (Math.Abs(pLine.x1 - pLine.x2) > 0.01f || Math.Abs(pLine.y1 - pLine.y2) > 0.01f)
                                    {
                                        x = pLine.x1;
                                        y = pLine.y1;
                                        x2 = pLine.x2;
                                        y2 = pLine.y2;
                                        deltax = 0.5f * (x + x2);
                                        angletemp = 0.5f * (y + y2);
                                    }
                                }

                                // Angles are in degrees. Folding by 180 keeps the direction in
                                // [0,92] or (272,360), so opposite directions give the same
                                // through line. For example, 180 becomes 0, 100 becomes 280, 272
                                // becomes 92, and 92 itself is kept.
                                angle = TGsGlobal.GetAngle(x, y,x2,y2);
                                if (angle > 92 && angle <= 272)
                                {
                                    if ((angle += 180) >= 360)
                                        angle -= 360;
                                }
                                // When no through line is found for the seed, nothing is emitted
                                // for it and its flag stays false.
                                if (TGsGlobal.WStates.GraphGroup.GetThroughLine(angle, x, y, x2, y2, branchwidth, out startx, out starty, out endx, out endy))
                                {
                                    colj = i;
                                    // l1 is the squared length of the seed segment taken from
                                    // innerpoint, not from the branch. Squared lengths are
                                    // compared to pick the longest member, and the root is taken
                                    // only near the end. For example, ends (0,0) and (3,4) give l1
                                    // = 25.
                                    l1 = (innerpoint[WallForce.i1[i]].x - innerpoint[WallForce.i2[i]].x) * (innerpoint[WallForce.i1[i]].x - innerpoint[WallForce.i2[i]].x) +
                                                (innerpoint[WallForce.i1[i]].y - innerpoint[WallForce.i2[i]].y) * (innerpoint[WallForce.i1[i]].y - innerpoint[WallForce.i2[i]].y);
                                    // The seed is marked before the group test below, so a seed
                                    // that fails that test is consumed without output.
                                    baBranchEnter[i] = true;

                                    // crossx is the value PointToLine1 returns for the seed
                                    // midpoint against the through line. Below it is treated as an
                                    // offset: within 0.01 of zero means the midpoint is on the
                                    // line, and within 0.01 of half the width means it is on an
                                    // edge.
                                    crossx = TGsGlobal.WStates.GraphGroup.PointToLine1(deltax, angletemp, startx, starty, endx, endy);
                                    // A group is formed when the seed midpoint is away from both
                                    // the line and its edges. It is also formed regardless of the
                                    // offset when the steel-size mode is 2 or the column-size mark
                                    // setting is 0 or 1. For example, with width 0.4 and crossx
                                    // 0.2 the midpoint sits on an edge, so without those settings
                                    // the seed is dropped.
                                    if ((Math.Abs(crossx) > 0.01f && Math.Abs(Math.Abs(crossx) - 0.5f * branchwidth) > 0.01f) || (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 2 ||
                                        TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0 || TGsGlobal.WStates.ShowParameter.chMarkAColSize == 1))
                                    {
                                        // The scan covers all unmarked segments, including ones
                                        // before the seed. Each candidate gets the same midpoint,
                                        // default width and branch substitution as the seed; its
                                        // angle11 is not folded.
                                        for (lineno = 0; lineno < WallForce.numQas; lineno++)
                                            if (baBranchEnter[lineno] == false)
                                            {
                                                float branchwidth1, deltax1, angle1temp;
                                                float angle11, crossx1, cx, cy;
                                                float x21, y21;
                                                branchwidth1 = 0.2f;
                                                deltax1 = 0.5f * (innerpoint[WallForce.i1[lineno]].x + innerpoint[WallForce.i2[lineno]].x);
                                                angle1temp = 0.5f * (innerpoint[WallForce.i1[lineno]].y + innerpoint[WallForce.i2[lineno]].y);
                                                TLinkedListNode<TLine> Node1 = OnBranch(deltax1, angle1temp);
                                                cx = innerpoint[WallForce.i1[lineno]].x;
                                                cy = innerpoint[WallForce.i1[lineno]].y;
                                                x21 = innerpoint[WallForce.i2[lineno]].x;
                                                y21 = innerpoint[WallForce.i2[lineno]].y;
                                                if (Node1 != null)
                                                {
                                                    branchwidth1 = Node1.Value.GetWide();
                                                    pLine = (TBranch)Node1.Value;
                                                    if (Math.Abs(pLine.x1 - pLine.x2) > 0.01f || Math.Abs(pLine.y1 - pLine.y2) > 0.01f)
                                                    {
                                                        cx = pLine.x1;
                                                        cy = pLine.y1;
                                                        x21 = pLine.x2;
                                                        y21 = pLine.y2;
                                                        deltax1 = 0.5f * (cx + x21);
                                                        angle1temp = 0.5f * (cy + y21);
                                                    }
                                                }
                                                angle11 = TGsGlobal.GetAngle(cx, cy, x21,y21);
                                                // A candidate can join only if its branch width
                                                // equals the seed's within 0.01. LineThrough must
                                                // also accept it against the seed's through line,
                                                // using the seed's width rather than the
                                                // candidate's.
                                                if ((float)Math.Abs(branchwidth - branchwidth1) < 0.01f)
                                                    if (TGsGlobal.WStates.GraphGroup.LineThrough(deltax1, angle1temp, angle11, branchwidth, startx, starty, endx, endy, true))
                                                    {
                                                        crossx1 = TGsGlobal.WStates.GraphGroup.PointToLine1(deltax1, angle1temp, startx, starty, endx, endy);
                                                        // Membership uses a 0.001 tolerance, tighter than
                                                        // the seed's 0.01. The candidate's offset must be
                                                        // nonzero, off the edges, and equal to the seed's
                                                        // offset. A seed admitted with crossx 0 through the
                                                        // settings clause therefore gathers no members,
                                                        // since no crossx1 can be above 0.001 and also
                                                        // within 0.001 of 0.
                                                        if (Math.Abs(crossx1) > 0.001f && Math.Abs(Math.Abs(crossx1) - 0.5f * branchwidth) > 0.001f && Math.Abs(crossx - crossx1) < 0.001f)
                                                        {
                                                            // Marking here removes the member from later outer
                                                            // iterations, so the whole group is emitted once
                                                            // through its representative.
                                                            baBranchEnter[lineno] = true;													//还可以继续利用
                                                            l2 = (innerpoint[WallForce.i1[lineno]].x - innerpoint[WallForce.i2[lineno]].x) * (innerpoint[WallForce.i1[lineno]].x - innerpoint[WallForce.i2[lineno]].x) +
                                                            (innerpoint[WallForce.i1[lineno]].y - innerpoint[WallForce.i2[lineno]].y) * (innerpoint[WallForce.i1[lineno]].y - innerpoint[WallForce.i2[lineno]].y);

                                                            // The test is strict, so on equal lengths the
                                                            // earlier-scanned segment remains the
                                                            // representative.
                                                            if (l2 > l1)
                                                            {
                                                                colj = lineno;
                                                                l1 = l2;
                                                            }

                                                        }
                                                    }
                                            }

                                        // throughangle keeps the seed's folded direction, which is
                                        // used later to nudge the column lookups; angle itself is
                                        // recomputed from the representative.
                                        throughangle = angle;
                                        // From here on, the representative colj, not the seed,
                                        // supplies the midpoint, endpoints, branch and width.
                                        deltax = 0.5f * (innerpoint[WallForce.i1[colj]].x + innerpoint[WallForce.i2[colj]].x);
                                        angletemp = 0.5f * (innerpoint[WallForce.i1[colj]].y + innerpoint[WallForce.i2[colj]].y);
                                        x = innerpoint[WallForce.i1[colj]].x;
                                        y = innerpoint[WallForce.i1[colj]].y;
                                        x2 = innerpoint[WallForce.i2[colj]].x;
                                        y2 = innerpoint[WallForce.i2[colj]].y;
                                        pLineNode = OnBranch(deltax, angletemp);
                                        branchwidth = 0.2f;
                                        if (pLineNode != null)
                                        {
                                            branchwidth = pLineNode.Value.GetWide();
                                            pLine = (TBranch)pLineNode.Value;
                                            // For a non-degenerate branch, LineCrossPoint crosses
                                            // the branch axis with the line through the
                                            // representative's innerpoint midpoint along the
                                            // perpendicular (dy1, -dx1), and writes the result
                                            // back into deltax and angletemp. For example, a
                                            // branch along x at y = 1 and a midpoint of (2,3) give
                                            // (2,1).
                                            if (Math.Abs(pLine.x1 - pLine.x2) > 0.01f || Math.Abs(pLine.y1 - pLine.y2) > 0.01f)
                                            {
                                                x = pLine.x1;
                                                y = pLine.y1;
                                                x2 = pLine.x2;
                                                y2 = pLine.y2;
                                                angle = TGsGlobal.GetAngle(x, y, x2, y2);
                                                x1 = 0.5f * (x + x2);
                                                y1 = 0.5f * (y + y2);
                                                dx1 = (float)Math.Cos(angle * 3.1415925f / 180);
                                                dy1 = (float)Math.Sin(angle * 3.1415925f / 180);
                                                TGsGlobal.LineCrossPoint(x1, y1, x1 + dx1, y1 + dy1, deltax, angletemp, deltax + dy1, angletemp - dx1, ref deltax, ref angletemp);
                                            }
                                            else
                                                angle = TGsGlobal.GetAngle(x, y, x2, y2);
                                        }
                                        else
                                        {
                                            angle = TGsGlobal.GetAngle(x, y,x2,y2);
                                        }

                                        // The offsets are built from the seed's crossx and the
                                        // representative's branch width. The two-value form is
                                        // used when symmetric marking is off and crossx is within
                                        // 0.01 of zero.
                                        if ((TGsGlobal.WStates.ShowParameter.chWallMarkSym == 1 || Math.Abs(crossx) > 0.01f ))
                                        {
                                            // An interior offset gives three values with mode 3;
                                            // for example, width 0.4 and crossx 0.1 give -0.2, 0.1
                                            // and 0.2. An offset on an edge gives only the two
                                            // edges with mode 2.
                                            if (Math.Abs(Math.Abs(crossx) - 0.5f * branchwidth) > 0.01f)
                                            {
                                                ay1[0] = -0.5f * branchwidth;
                                                ay1[1] = crossx;
                                                ay1[2] = 0.5f * branchwidth;
                                                chAngleDir = 3;
                                                // In steel-size mode 1, the three-value case drops
                                                // to mode 0 only when OnlyOneBranch is false at
                                                // either end of the representative. The two-value
                                                // cases drop to 0 in that mode unconditionally.
                                                if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 && (!OnlyOneBranch(WallForce.i1[colj]) || !OnlyOneBranch(WallForce.i2[colj])))
                                                    chAngleDir = 0;
                                            }
                                            else
                                            {
                                                ay1[0] = -0.5f * branchwidth;
                                                ay1[1] = 0.5f * branchwidth;
                                                chAngleDir = 2;
                                                if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1)
                                                    chAngleDir = 0;
                                            }
                                        }
                                        else
                                        {
                                            ay1[0] = -0.5f * branchwidth;
                                            ay1[1] = 0.5f * branchwidth;
                                            chAngleDir = 2;
                                            if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1)
                                                chAngleDir = 0;
                                        }
                                        // cycrossx is a copy of the offset that follows every
                                        // later flip, while ay1[1] follows a flip only when the
                                        // mode is 3.
                                        float cycrossx = crossx;
                                        if (angle > 92 && angle <= 272)
                                        {
                                            if ((angle += 180) >= 360)
                                                angle -= 360;
                                        }

                                        // Subtracting 90 turns the axis direction into its normal,
                                        // wrapped into [0,360). The fold that follows brings it
                                        // back into [0,92] or (272,360) and negates the offset
                                        // whenever it flips. For example, axis 0 gives 270, which
                                        // folds to 90 with the signs negated; axis 45 gives 315
                                        // and keeps them.
                                        if ((angle -= 90) < 0)
                                            angle += 360;

                                        if (angle > 92 && angle <= 272)
                                        {
                                            if ((angle += 180) >= 360)
                                                angle -= 360;
                                            // In mode 0 the middle slot, if one was written, keeps
                                            // the unflipped crossx.
                                            if (chAngleDir == 3)
                                                ay1[1] = -crossx;
                                            cycrossx = -cycrossx;
                                        }
                                        // Column crossings are added only at a representative end
                                        // that has a single branch and lies on a column. The i1
                                        // end is tried first and the i2 end only when that test
                                        // fails, so at most one end contributes.
                                        if (OnlyOneBranch(WallForce.i1[colj]) && TGsGlobal.WStates.GraphGroup.OnColumn(innerpoint[WallForce.i1[colj]].x, innerpoint[WallForce.i1[colj]].y) != null)
                                        {
                                            Boolean dirline;
                                            // The lookup tries the point itself, then a point 0.1
                                            // forward and then 0.1 backward along the seed's
                                            // through direction. A negative index after all three
                                            // tries means no column, and nothing is added for that
                                            // end.
                                            kk1 = OnAColForNo(innerpoint[WallForce.i1[colj]].x, innerpoint[WallForce.i1[colj]].y);
                                            float a1 = (float)Math.Cos(throughangle * 3.1415925f / 180);
                                            float a2 = (float)Math.Sin(throughangle * 3.1415925f / 180);
                                            if (kk1 < 0)
                                                kk1 = OnAColForNo(innerpoint[WallForce.i1[colj]].x + 0.1f * a1, innerpoint[WallForce.i1[colj]].y + 0.1f * a2);
                                            if (kk1 < 0)
                                                kk1 = OnAColForNo(innerpoint[WallForce.i1[colj]].x - 0.1f * a1, innerpoint[WallForce.i1[colj]].y - 0.1f * a2);
                                            if (kk1 >= 0)
                                            {
                                                float x3 = 0, y3 = 0;
                                                int temp_for_jj = 2;
                                                // An AColdc value of 1 sets the direction flag
                                                // passed to the column's InsertXY; any other value
                                                // clears it.
                                                if (AColdc[kk1] == 1)
                                                {
                                                    dirline = true;
                                                }
                                                else
                                                {
                                                    dirline = false;
                                                }

                                                lineint = 0;									//去掉与柱中垂相交线
                                                // a1 and a2 now describe the normal direction. The
                                                // first line runs through the centre point along
                                                // (-a2, a1), which is the axis, and the second runs
                                                // through the column centre along the normal. Their
                                                // crossing x3, y3 is where the column centre
                                                // projects onto the wall axis.
                                                a1 = (float)Math.Cos(angle * 3.1415925f / 180);
                                                a2 = (float)Math.Sin(angle * 3.1415925f / 180);
                                                TGsGlobal.LineCrossPoint(deltax, angletemp, deltax - a2, angletemp + a1, AColx[kk1], AColy[kk1], AColx[kk1] + a1, AColy[kk1] + a2, ref x3, ref y3);
                                                // lineint is reset to zero just before, and the
                                                // column's InsertXY fills ayLineInt and updates
                                                // lineint by reference, using twice the branch width
                                                // as one of its arguments.
                                                GBACol[kk1].InsertXY(x3, y3, ref lineint, ayLineInt, angle, AColangle[kk1], AColx[kk1], AColy[kk1],
                                                    dirline, 2 * branchwidth, null, 1);			//在曲线及样条线上找交点
                                                // More than two results are cut down to the first
                                                // and the last, so at most two values reach the
                                                // insertion loop. For example, v0, v1, v2, v3 become
                                                // v0, v3.
                                                if (lineint > temp_for_jj)									//为防止有尖端且分再一起
                                                {
                                                    ayLineInt[1] = ayLineInt[lineint - 1];
                                                    lineint = 2;
                                                }
                                                // ay1[0] is set to the flipped offset and the mode
                                                // to 1 before insertion. Each column value then goes
                                                // to GraphGroup.InsertXY with a 0.01 tolerance,
                                                // which receives the mode by reference.
                                                ay1[0] = cycrossx;
                                                chAngleDir = 1;
                                                for (jj = 0; jj < lineint; jj++)
                                                {
                                                    TGsGlobal.WStates.GraphGroup.InsertXY(ayLineInt[jj], ref chAngleDir, ay1, null, 1, 0.01f);
                                                }

                                            }
                                        }
                                        else if (OnlyOneBranch(WallForce.i2[colj]) && TGsGlobal.WStates.GraphGroup.OnColumn(innerpoint[WallForce.i2[colj]].x, innerpoint[WallForce.i2[colj]].y) != null)
                                        {
                                            // This mirrors the i1 case at the other end, with the
                                            // same lookup nudges, two-value cut and insertion.
                                            int temp_forjj = 2;
                                            Boolean dir1line;
                                            kk1 = OnAColForNo(innerpoint[WallForce.i2[colj]].x, innerpoint[WallForce.i2[colj]].y);
                                            float a1 = (float)Math.Cos(throughangle * 3.1415925f / 180);
                                            float a2 = (float)Math.Sin(throughangle * 3.1415925f / 180);
                                            if (kk1 < 0)
                                                kk1 = OnAColForNo(innerpoint[WallForce.i2[colj]].x + 0.1f * a1, innerpoint[WallForce.i2[colj]].y + 0.1f * a2);
                                            if (kk1 < 0)
                                                kk1 = OnAColForNo(innerpoint[WallForce.i2[colj]].x - 0.1f * a1, innerpoint[WallForce.i2[colj]].y - 0.1f * a2);
                                            if (kk1 >= 0)
                                            {
                                                float x3 = 0, y3 = 0;
                                                if (AColdc[kk1] == 1)
                                                {
                                                    dir1line = true;
                                                }
                                                else
                                                {
                                                    dir1line = false;
                                                }
                                                lineint = 0;									//去掉与柱中垂相交线
                                                a1 = (float)Math.Cos(angle * 3.1415925f / 180);
                                                a2 = (float)Math.Sin(angle * 3.1415925f / 180);
                                                TGsGlobal.LineCrossPoint(deltax, angletemp, deltax - a2, angletemp + a1, AColx[kk1], AColy[kk1], AColx[kk1] + a1, AColy[kk1] + a2, ref x3, ref y3);
                                                GBACol[kk1].InsertXY(x3, y3, ref lineint, ayLineInt, angle, AColangle[kk1], AColx[kk1], AColy[kk1],
                                                    dir1line, 2 * branchwidth, null, 1);			//在曲线及样条线上找交点
                                                if (lineint > temp_forjj)									//为防止有尖端且分再一起

                                                {
                                                    ayLineInt[1] = ayLineInt[lineint - 1];
                                                    lineint = 2;
                                                }
                                                ay1[0] = cycrossx;
                                                chAngleDir = 1;
                                                for (jj = 0; jj < lineint; jj++)
                                                {
                                                    TGsGlobal.WStates.GraphGroup.InsertXY(ayLineInt[jj], ref chAngleDir, ay1, null, 1, 0.01f);


                                                }
                                            }
                                        }
                                        // branchwidth is reused here for the representative's
                                        // length, the square root of l1. For example, l1 = 25
                                        // gives a length of 5 and half-length extents of 2.5.
                                        branchwidth = (float)Math.Sqrt(l1);
                                        // lmax is the small extra added to exactly one extent on
                                        // every path below.
                                        float lmax = 0.01f;
                                        // With a single-branch i1 end, all four extents start at
                                        // half the length. A positive S for that end, against the
                                        // line through the centre point along angle, gives the
                                        // extra to y11; otherwise x11 gets it.
                                        if (OnlyOneBranch(WallForce.i1[colj]))
                                        {
                                            float d11 = 0.5f * branchwidth;
                                            x1 = d11;
                                            y1 = d11;
                                            x11 = d11;
                                            y11 = d11;
                                            if (TGsGlobal.S(innerpoint[WallForce.i1[colj]].x,innerpoint[WallForce.i1[colj]].y,
                                               deltax, angletemp, deltax + (float)Math.Cos(angle * 3.1415925f / 180), angletemp + (float)Math.Sin(angle * 3.1415925f / 180)) > 0)
                                            {
                                                y11 += lmax;
                                            }
                                            else
                                            {
                                                x11 += lmax;
                                            }
                                        }
                                        else if (OnlyOneBranch(WallForce.i2[colj]))
                                        {
                                            branchwidth = (float)Math.Sqrt(l1);
                                            float d1 = 0.5f * branchwidth;
                                            x1 = d1;
                                            y1 = d1;
                                            x11 = d1;
                                            y11 = d1;
                                            // This is the same extent rule as for i1, applied to
                                            // the i2 end when only that end has a single branch.
                                            if (TGsGlobal.S(innerpoint[WallForce.i2[colj]].x, innerpoint[WallForce.i2[colj]].y,
                                                deltax, angletemp, deltax + (float)Math.Cos(angle * 3.1415925f / 180), angletemp + (float)Math.Sin(angle * 3.1415925f / 180)) > 0)
                                            {
                                                y11 += lmax;
                                            }
                                            else
                                            {
                                                x11 += lmax;
                                            }
                                        }
                                        else
                                        {
                                            // When neither end has a single branch, the extents
                                            // start at zero instead of half the length.
                                            float d1 = 0f;
                                            x1 = d1;
                                            y1 = d1;
                                            x11 = d1;
                                            y11 = d1;
                                            if (angle > 92 && angle <= 272)
                                            {
                                                x11 += lmax;
                                                if ((angle += 180) >= 360)
                                                    angle -= 360;
                                            }
                                            else
                                                y11 += lmax;
                                        }

                                        // Both calls are identical except for one argument: the
                                        // wall itself is passed to FormFirstSecondInter unless
                                        // steel-size mode is 1 and the column-size mark setting is
                                        // also 1, in which case null goes in its place.
                                        if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 1 && TGsGlobal.WStates.ShowParameter.chMarkAColSize == 1)
                                        {
                                            TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(deltax, angletemp, x1, y1, chAngleDir, ay1,
                                            angle, x11, y11, 1, null, null, false, false);
                                        }
                                        else
                                        {
                                            TGsGlobal.WStates.GraphGroup.FormFirstSecondInter(deltax, angletemp, x1, y1, chAngleDir, ay1,
                                            angle, x11, y11, 1, this, null, false, false);
                                        }
                                    }
                                }
                            }
                    }
                    if (baBranchEnter != null)
                        baBranchEnter = null;
                }
            }
            // Every path that reaches here reports true, whether or not any group was emitted.
            return true;
        }
    }

	
}
