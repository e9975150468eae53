/*
 * Moves column labels (AColnum) and branch labels (branchpos) so that they do not overlap columns,
 * walls, beams or their own leader lines, and writes a column's shared parameters onto a Revit
 * filled region. Order handles each label the same way. It keeps the current spot if that spot is
 * already clear. Otherwise it tries a mirrored spot, then a widening search of candidate spots,
 * and takes the first clear one. AColNoLineOverLap and BranchNoLineOverLap test a candidate's
 * leader line as a thin rotated rectangle. Order sets the shared GraphGroup mirror fields xmirror,
 * ymirror and amirror just before each MirrorCoord call that reads them.
 */
using System;

namespace PrivoNia
{
	public partial class TWWall : TColumnWall
	{
		/// <summary>
		/// Changes AColnum[w] and branchpos[w] x and y in place and returns nothing. A label that
		/// finds no clear candidate keeps the position it had on entry, so repeated calls only move
		/// labels that still collide.
		/// </summary>
		public override void Order(sbyte chOverLap = 1)
		{
			//////////////////////////////////////////////////////////////////////////开始暗柱编号定位
			//选择暗柱手动添加其他暗柱后编号定位
			short w;
			// Column labels are searched over k = 1..19. linenostep pushes every candidate further
			// out: it is 5 when leader lines are drawn (chAColNoNoLine == 0) and 2 when they are
			// not. So with a leader line, k = 1 lands at 6 steps from the column point.
			short numberstep = 20;
			short linenostep;
			if (TGsGlobal.WStates.ShowParameter.chAColNoNoLine == 0)
				linenostep = 5;
			else
				linenostep = 2;

			float deltax, deltay;
			// One search step scales with font size and canvas proportion. For example, colnumber
			// 3 and proportion 100 give 0.2*3*100 = 60 units per step on both axes.
			deltax = deltay = 0.2f * TGsGlobal.WStates.ShowFont.colnumber * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			float x, y;
			float ang;
			for (w = 0; w < numacol; w++)
			{
				// Null entries in GBACol are skipped, and their labels are never touched.
				if (GBACol[w] != null)
				{
					// The label moves only if its current spot fails one of four tests:
					// column/wall/internal overlap, its own leader line, beam or concentrated
					// marks (checked only when chLLBeamOnColWall is nonzero), or wall overlap.
					// Every candidate below must pass the negation of these same tests, with cos 1
					// and sin 0, so the box stays axis-aligned.
					if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], AColnum[w].x, AColnum[w].y, AColnum[w].h, AColnum[w].l, 1, 0,
						    5)
					    || AColNoLineOverLap(w, AColnum[w].x, AColnum[w].y)
					    || (TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
						    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(AColnum[w].x, AColnum[w].y, AColnum[w].h, AColnum[w].l, 1, 0, 5,
							    false)
						        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], AColnum[w].x, AColnum[w].y, AColnum[w].h,
							        AColnum[w].l, 1, 0, 5, 10)))
					    || TGsGlobal.WStates.GraphGroup.OverLapWall(AColnum[w].x, AColnum[w].y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
					{
						// For type 1 columns whose angle is within 30 degrees of 90 or 270, the
						// first try mirrors the label across the line through the column point at
						// the column angle. The result is shifted left by the label length l. If
						// that spot is clear, continue skips the ring search.
						if (GBACol[w].type == 1)
						{
							ang = AColangle[w];
							if ((Math.Abs(ang - 90) < 30) || (Math.Abs(ang - 270) < 30))
							{
								TGsGlobal.WStates.GraphGroup.xmirror = AColx[w];
								TGsGlobal.WStates.GraphGroup.ymirror = AColy[w];
								TGsGlobal.WStates.GraphGroup.amirror = ang;
								TGsGlobal.WStates.GraphGroup.MirrorCoord(AColnum[w].x, AColnum[w].y, out x, out y);
								if ((Math.Abs(ang - 90) < 30) || (Math.Abs(ang - 270) < 30))
									x -= AColnum[w].l;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									continue;
								}
							}
						}

						short k;
						// Ring search. For each k the candidates are tried in a fixed order, and
						// break on the first clear one ends the k loop. If all 19 rings fail, the
						// label stays where it was.
						for (k = 1; k < numberstep; k++)
						{
							// Near-horizontal columns (angle below 45 or within 45 of 180) try the
							// diagonal corners in the order upper-right, upper-left, lower-left,
							// lower-right. Other angles use the order upper-left, upper-right,
							// lower-right, lower-left. On the negative side, l or h is also
							// subtracted, so the box is shifted back by its own size.
							if ((AColangle[w] < 45) || (Math.Abs(AColangle[w] - 180) < 45))
							{
								x = AColx[w] + (k + linenostep) * deltax;
								y = AColy[w] + (k + linenostep) * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}

								x = AColx[w] - (k + linenostep) * deltax - AColnum[w].l;
								y = AColy[w] + (k + linenostep) * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}

								x = AColx[w] - (k + linenostep) * deltax - AColnum[w].l;
								y = AColy[w] - (k + linenostep) * deltay - AColnum[w].h;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}

								x = AColx[w] + (k + linenostep) * deltax;
								y = AColy[w] - (k + linenostep) * deltay - AColnum[w].h;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}
							}
							else
							{
								x = AColx[w] - (k + linenostep) * deltax - AColnum[w].l;
								y = AColy[w] + (k + linenostep) * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}

								x = AColx[w] + (k + linenostep) * deltax;
								y = AColy[w] + (k + linenostep) * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}

								x = AColx[w] + (k + linenostep) * deltax;
								y = AColy[w] - (k + linenostep) * deltay - AColnum[w].h;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}

								x = AColx[w] - (k + linenostep) * deltax - AColnum[w].l;
								y = AColy[w] - (k + linenostep) * deltay - AColnum[w].h;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
								    && !AColNoLineOverLap(w, x, y)
								    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
									    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
									        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l,
										        1, 0, 5, 10)))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
								{
									AColnum[w].x = x;
									AColnum[w].y = y;
									break;
								}
							}

							// When all four diagonals at this k fail, the axis directions right,
							// left, above and below are tried at the same distance before k grows.
							x = AColx[w] + (k + linenostep) * deltax;
							y = AColy[w];
							if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
							    && !AColNoLineOverLap(w, x, y)
							    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
								    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
								        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0,
									        5, 10)))
							    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
							{
								AColnum[w].x = x;
								AColnum[w].y = y;
								break;
							}

							x = AColx[w] - (k + linenostep) * deltax - AColnum[w].l;
							y = AColy[w];
							if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
							    && !AColNoLineOverLap(w, x, y)
							    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
								    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
								        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0,
									        5, 10)))
							    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
							{
								AColnum[w].x = x;
								AColnum[w].y = y;
								break;
							}

							x = AColx[w];
							y = AColy[w] + (k + linenostep) * deltay;
							if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
							    && !AColNoLineOverLap(w, x, y)
							    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
								    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
								        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0,
									        5, 10)))
							    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
							{
								AColnum[w].x = x;
								AColnum[w].y = y;
								break;
							}

							x = AColx[w];
							y = AColy[w] - (k + linenostep) * deltay - AColnum[w].h;
							if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5)
							    && !AColNoLineOverLap(w, x, y)
							    && !(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall != 0
								    && (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, false)
								        || TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null, AColnum[w], x, y, AColnum[w].h, AColnum[w].l, 1, 0,
									        5, 10)))
							    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, AColnum[w].h, AColnum[w].l, 1, 0, 5, true))
							{
								AColnum[w].x = x;
								AColnum[w].y = y;
								break;
							}
						}
					}
				}
			}

			//开始分支梁编号定位
			float x1 = 0, y1 = 0;
			float xs;
			float sina, cosa;
			float linesin, linecos;
			// numberstep is reused here as the branch search length. It is reset per branch below
			// to 100 or 30.
			numberstep = 100;
			float x2 = 0, y2 = 0;
			float xx1 = 0, yy1 = 0;

			// Branch leader lines use the same rule: 5 steps when drawn (chBranchNoNoLine == 0),
			// otherwise 2.
			if (TGsGlobal.WStates.ShowParameter.chBranchNoNoLine == 0)
				linenostep = 5;
			else
				linenostep = 2;

			for (w = 0; w < numqas; w++)
			{
				if (GBBranch[w] != null)
				{
					// A branch is processed when the no-mark-branch-is-Q1 option is off, or its
					// number is not 1, or it is number 1 with section marking on and
					// m_pchShowGBBranch[w] == 1.
					if ((TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1 && GBBranch[w].number == 1 && m_pchShowGBBranch[w] == 1)
					    || TGsGlobal.WStates.ShowParameter.chNoMarkBranchNoIsQ1 == 0 || GBBranch[w].number != 1)
					{
						// Section-marked, shown branches get a longer search of 100 steps. All
						// others get 30.
						if (TGsGlobal.WStates.ShowParameter.chBranchSectMark == 1 && m_pchShowGBBranch[w] == 1)
							numberstep = 100;
						else
							numberstep = 30;
						// The do-loop runs at most twice. The first pass honours leader-line
						// overlap and the configured linenostep. The second pass (first == false)
						// ignores leader-line overlap and starts 2 steps out, which gives a looser
						// fallback.
						bool first = true;
						bool placed = false;
						do
						{
							if (first)
							{
								if (TGsGlobal.WStates.ShowParameter.chBranchNoNoLine == 0)
									linenostep = 5;
								else
									linenostep = 2;
							}
							else
								linenostep = 2;
							// The branch line runs between innerpoint[node1[w]] and
							// innerpoint[node2[w]]. It is recomputed on each pass, and x1..y2 may
							// be swapped below.
							x1 = innerpoint[node1[w]].x;
							y1 = innerpoint[node1[w]].y;
							x2 = innerpoint[node2[w]].x;
							y2 = innerpoint[node2[w]].y;
							ang = TGsGlobal.GetAngle(innerpoint[node1[w]].x, innerpoint[node1[w]].y, innerpoint[node2[w]].x,
								innerpoint[node2[w]].y);
							// Angles in (92, 272] are turned by 180 and the endpoints swapped, so
							// the direction used afterwards lies in [0, 92] or (272, 360). For
							// example, 200 becomes 20, and 92.5 becomes -87.5 + 360 = 272.5.
							if ((ang > 92) && (ang <= 272))
							{
								ang = ang - 180;
								if (ang < 0)
									ang += 360;
								float tempx, tempy;
								tempx = x1;
								tempy = y1;
								x1 = x2;
								y1 = y2;
								x2 = tempx;
								y2 = tempy;
							}

							// With chBranchNoParallel == 1 the label box is rotated to the branch
							// direction. Otherwise it stays axis-aligned with cos 1 and sin 0.
							if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
							{
								cosa = (float)Math.Cos(ang * 3.1415926f / 180);
								sina = (float)Math.Sin(ang * 3.1415926f / 180);
							}
							else
							{
								cosa = 1;
								sina = 0;
							}

							// If the current spot is clear, the label is kept as is. The
							// leader-line test is applied only on the first pass.
							if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[w], branchpos[w].x, branchpos[w].y,
								    branchpos[w].h, branchpos[w].l, cosa, sina, 5)
							    && (!first || !BranchNoLineOverLap(w, branchpos[w].x, branchpos[w].y))
							    && !TGsGlobal.WStates.GraphGroup.OverLapWall(branchpos[w].x, branchpos[w].y, branchpos[w].h, branchpos[w].l, cosa,
								    sina, 5, true))
							{
								break;
							}

							// The second try mirrors the label across the line through the branch
							// midpoint at the branch angle. For a rotated box, the mirrored anchor
							// is moved along the normal by h. For an axis-aligned box, it is moved
							// left by l near 90/270, or down by h plus the scaled LINEOFF near
							// 0/180/360. Angles in the 30-60 degree bands get no shift.
							xs = ang;
							TGsGlobal.WStates.GraphGroup.xmirror = 0.5f * (x1 + x2);
							TGsGlobal.WStates.GraphGroup.ymirror = 0.5f * (y1 + y2);
							TGsGlobal.WStates.GraphGroup.amirror = xs;
							TGsGlobal.WStates.GraphGroup.MirrorCoord(branchpos[w].x, branchpos[w].y, out x, out y);
							if (TGsGlobal.WStates.ShowParameter.chBranchNoParallel == 1)
							{
								x -= -branchpos[w].h * sina;
								y -= branchpos[w].h * cosa;
							}
							else if ((Math.Abs(xs - 90) < 30) || (Math.Abs(xs - 270) < 30))
								x -= branchpos[w].l;
							else if ((Math.Abs(xs - 0) < 30) || (Math.Abs(xs - 180) < 30) || (Math.Abs(xs - 360) < 30))
								y -= branchpos[w].h + TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

							if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[w], x, y, branchpos[w].h, branchpos[w].l, cosa, sina,
								    5)
							    && (!first || !BranchNoLineOverLap(w, x, y))
							    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, branchpos[w].h, branchpos[w].l, cosa, sina, 5, true))
							{
								branchpos[w].x = x;
								branchpos[w].y = y;
								break;
							}

							// LineCrossPoint yields in xx1, yy1 where the branch line meets the
							// line through the label point along the normal (-sin, cos). If it
							// returns false, the search for this branch stops and the label stays
							// put.
							linecos = (float)Math.Cos(ang * 3.1415926f / 180);
							linesin = (float)Math.Sin(ang * 3.1415926f / 180);
							if (!TGsGlobal.LineCrossPoint(x1, y1, x2, y2, branchpos[w].x, branchpos[w].y, branchpos[w].x - linesin,
								    branchpos[w].y + linecos, ref xx1, ref yy1))
								break;

							// One step runs along the branch normal. Its length is
							// 0.2*colnumber*proportion, the same size as the column step, but
							// rotated.
							deltax = -0.2f * TGsGlobal.WStates.ShowFont.colnumber * linesin * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
							deltay = 0.2f * TGsGlobal.WStates.ShowFont.colnumber * linecos * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
							// Four sweeps run in order: near range on the + side, near range on
							// the - side, far range on the + side, far range on the - side. With
							// numberstep 30 and linenostep 5, the near range is k = 5..14 and the
							// far range is k = 15..29. With 100 and 2 they are 2..49 and 50..99.
							for (short k = linenostep; k < numberstep / 2; k++)
							{
								x = xx1 + k * deltax;
								y = yy1 + k * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[w], x, y, branchpos[w].h, branchpos[w].l,
									    cosa, sina, 5)
								    && !(first && BranchNoLineOverLap(w, x, y))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, branchpos[w].h, branchpos[w].l, cosa, sina, 5, true))
								{
									branchpos[w].x = x;
									branchpos[w].y = y;
									placed = true;
									break;
								}
							}

							// placed carries a success out of the inner for loop, because the
							// break there leaves only that loop and not the do-loop.
							if (placed)
								break;

							for (short k = linenostep; k < numberstep / 2; k++)
							{
								x = xx1 - k * deltax;
								y = yy1 - k * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[w], x, y, branchpos[w].h, branchpos[w].l,
									    cosa, sina, 5)
								    && !(first && BranchNoLineOverLap(w, x, y))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, branchpos[w].h, branchpos[w].l, cosa, sina, 5, true))
								{
									branchpos[w].x = x;
									branchpos[w].y = y;
									placed = true;
									break;
								}
							}

							if (placed)
								break;

							for (short k = (short)(numberstep / 2); k < numberstep; k++)
							{
								x = xx1 + k * deltax;
								y = yy1 + k * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[w], x, y, branchpos[w].h, branchpos[w].l,
									    cosa, sina, 5)
								    && !(first && BranchNoLineOverLap(w, x, y))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, branchpos[w].h, branchpos[w].l, cosa, sina, 5, true))
								{
									branchpos[w].x = x;
									branchpos[w].y = y;
									placed = true;
									break;
								}
							}

							if (placed)
								break;

							for (short k = (short)(numberstep / 2); k < numberstep; k++)
							{
								x = xx1 - k * deltax;
								y = yy1 - k * deltay;
								if (!TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[w], x, y, branchpos[w].h, branchpos[w].l,
									    cosa, sina, 5)
								    && !(first && BranchNoLineOverLap(w, x, y))
								    && !TGsGlobal.WStates.GraphGroup.OverLapWall(x, y, branchpos[w].h, branchpos[w].l, cosa, sina, 5, true))
								{
									branchpos[w].x = x;
									branchpos[w].y = y;
									placed = true;
									break;
								}
							}

							if (placed)
								break;

							// After a failed first pass the loop repeats once with first == false.
							// If the second pass also fails, the label keeps its entry position.
							if (!first)
								break;
							first = false;
						} while (true);
					}
				}
			}
		}

		/// <summary>
		/// Tests whether the leader line from column i to a label at (x, y) would hit existing
		/// graphics. It returns false without testing when leader lines are off (chAColNoNoLine ==
		/// 1) or when NeedJudgeOverLap(x, y, 10, 10) returns false.
		/// </summary>
		public bool AColNoLineOverLap(short i, float x, float y)
		{
			float x1 = 0f, y1 = 0f, x2 = 0f, y2 = 0f;
			float ang;
			float cosa, sina;
			float x0, y0;
			float len;
			float delta1 = 0.01f;
			sbyte chLineNum;

			if (TGsGlobal.WStates.ShowParameter.chAColNoNoLine == 1) return false;
			if (!NeedJudgeOverLap(x, y, 10, 10)) return false;
			GetAColNoLine(i, x, y, ref x1, ref y1, ref x2, ref y2);
			// The line is tested as a rectangle centred on the segment midpoint. It is len long,
			// delta1 = 0.01 thick, and rotated by the segment angle, using mode 4.
			ang = TGsGlobal.GetAngle(x1, y1, x2, y2) * 3.1415926f / 180;
			cosa = (float)Math.Cos(ang);
			sina = (float)Math.Sin(ang);
			// The start point is moved 0.001*proportion toward the end before the midpoint and
			// length are taken. For example, (0,0)-(100,0) at proportion 100 gives start 0.1,
			// midpoint 50.05 and len 99.9.
			x1 = x1 + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * cosa;
			y1 = y1 + 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * sina;
			x0 = 0.5f * (x1 + x2);
			y0 = 0.5f * (y1 + y2);
			len = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
			chLineNum = AColnum[i].m_chLineNum;
			// m_chLineNum is set to 1 only for the duration of the overlap call and then restored,
			// so the label's stored value is the same after the test.
			AColnum[i].m_chLineNum = 1;
			bool ret = TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(AColnum[i], x0, y0, delta1, len, cosa, sina, 4);
			AColnum[i].m_chLineNum = chLineNum;
			return ret;
		}

		/// <summary>
		/// Same idea for branch i. The leader line is tested only when GetBranchNoLine returns 1,
		/// and any other return counts as no overlap. The rectangle is 0.02 thick, and the start
		/// point is not moved.
		/// </summary>
		public bool BranchNoLineOverLap(short i, float x, float y)
		{
			float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
			if (GetBranchNoLine(i, x, y, ref x1, ref y1, ref x2, ref y2) == 1)
			{
				float len = (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
				float ang = TGsGlobal.GetAngle(x1, y1, x2, y2) * 3.1415926f / 180;
				float cosa = (float)Math.Cos(ang);
				float sina = (float)Math.Sin(ang);
				sbyte chLineNum;
				chLineNum = branchpos[i].m_chLineNum;
				branchpos[i].m_chLineNum = 1;
				// m_chLineNum is restored on both the overlap and no-overlap paths before
				// returning.
				if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(branchpos[i], 0.5f * (x1 + x2), 0.5f * (y1 + y2), 0.02f, len, cosa,
					    sina, 4))
				{
					branchpos[i].m_chLineNum = chLineNum;
					return true;
				}

				branchpos[i].m_chLineNum = chLineNum;
			}

			return false;
		}

		/// <summary>
		/// Writes four named properties onto the filled region through
		/// TGsGlobal.States.GraphGroup.ModEleProperty: the column name, the elevation range, and
		/// the strings from Cell[0] and Cell[1]. A null cell leaves its property unwritten.
		/// </summary>
		public void FillShareParam(Autodesk.Revit.DB.FilledRegion pEle, TGBACol pGBACol)
		{
			string pName = pGBACol.GetAColName();
			TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "暗柱编号", pName, "");
			// The elevation is formatted as from~to with three decimals. For example, 1.5 and 4.2
			// give "1.500~4.200".
			pName = $"{pGBACol.m_fFromHeigh:F3}~{pGBACol.m_fToHeigh:F3}";
			TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "暗柱标高", pName, "");
			if (pGBACol.Cell[0] != null)
			{
				pName = pGBACol.Cell[0].GetCellStr(false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "暗柱纵筋", pName, "");
			}

			if (pGBACol.Cell[1] != null)
			{
				pName = pGBACol.Cell[1].GetCellStr(false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pEle, "暗柱箍筋", pName, "");
			}
		}
	}
}
