/*
 * Draws the longitudinal bars and the hoops and ties for a cross-shaped hidden column, either in
 * the main column view or in the CJ view, which is scaled by 1/fCJRatio. The method reads the bar
 * and stirrup specification from Cell[0] and Cell[1]. It builds the twelve inset outline corners
 * of the cross and places the corner bars. It then adds intermediate bars across each arm tip and
 * spreads the remaining bars along the four arms. Ties join opposite bars, and two hoops close the
 * vertical and horizontal arms. Layer selection and SetSteelInform/SetDensityInform calls are
 * interleaved with drawing, so the current layer and quantity info apply to whatever is drawn
 * next.
 */
using System;

namespace PrivoNia
{
	public partial class TGBACol
	{
		/// <summary>
		/// bDrawACol true draws bars and uses DrawColDensity; false skips the bars and draws only
		/// CJ stirrups through DrawColCJDensity with the m_fDensityDeltX/Y offsets.
		/// bHollowCornerSteel affects only the twelve outline-corner donuts. bSym is only forwarded
		/// to ShowXFHDensity.
		/// </summary>
		public void ShowXDensity(bool bDrawACol = true, bool bHollowCornerSteel = false, bool bSym = false)
		{
			// && binds tighter than ||, so the FH variant is chosen when the general FH switch is
			// on and m_chYSBY is not 1, or when the hidden-column FH switch is on and m_chYSBY is
			// 1.
			if (TGsGlobal.WStates.ShowParameter.chGZAColFHDensity == 1 && m_chYSBY != 1 || TGsGlobal.WStates.ShowParameter.chAColFHDensity == 1 && m_chYSBY == 1)
			{
				ShowXFHDensity(bDrawACol, bHollowCornerSteel, bSym);
				return;
			}
			if (bDrawACol)
			{
				TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
			}
			// num is the length scale for CJ drawing; it multiplies the cover offsets and num2, so
			// CJ geometry shrinks by fCJRatio.
			float num = 1f;
			if (!bDrawACol)
			{
				num = 1f / TGsGlobal.WStates.ShowParameter.fCJRatio;
			}
			// num2 is the extra shift added to one axis of each CJ tie offset. It is fixed unless
			// the canvas is rotated, where it follows the canvas proportion.
			float num2 = 0.17500001f;
			if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
			{
				num2 = 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * num;
			}
			TCoord[] p = new TCoord[12];
			TCoord[] array = new TCoord[4];
			short num3 = 0;
			float num4 = 0f;
			float num5 = 0f;
			float num6 = 0f;
			float num7 = 0f;
			float num9 = 0f;
			float num10 = 0f;
			float num11 = 0f;
			float num12 = 0f;
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			// With matching boundary density, each flag records whether one arm-tip corner of the
			// cross coincides with a stretched outline corner (m_pchStretch > 0) within 0.001.
			// That arm end is later moved back out to the concrete edge.
			if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1)
			{
				num11 = -0.5f * B;
				num12 = -0.5f * B1 - T1;
				num3 = 0;
				// This corner is the left tip of the bottom arm, at (-B/2, -B1/2 - T1). The cross
				// spans H vertically and H1 horizontally.
				while (num3 < m_oCornerNum)
				{
					if (m_pchStretch[num3] > 0 && (float)Math.Abs(m_pCorner[num3].x - num11) < 0.001f && (float)Math.Abs(m_pCorner[num3].y - num12) < 0.001f)
					{
						flag = true;
						break;
					}
					num3++;
				}
				// Right arm tip, lower corner.
				num11 = 0.5f * B + T2;
				num12 = -0.5f * B1;
				num3 = 0;
				while (num3 < m_oCornerNum)
				{
					if (m_pchStretch[num3] > 0 && (float)Math.Abs(m_pCorner[num3].x - num11) < 0.001f && (float)Math.Abs(m_pCorner[num3].y - num12) < 0.001f)
					{
						flag2 = true;
						break;
					}
					num3++;
				}
				// Top arm tip, right corner; the top arm length is H - B1 - T1.
				num11 = 0.5f * B;
				num12 = H - 0.5f * B1 - T1;
				num3 = 0;
				while (num3 < m_oCornerNum)
				{
					if (m_pchStretch[num3] > 0 && (float)Math.Abs(m_pCorner[num3].x - num11) < 0.001f && (float)Math.Abs(m_pCorner[num3].y - num12) < 0.001f)
					{
						flag3 = true;
						break;
					}
					num3++;
				}
				// Left arm tip, upper corner; the left arm length is H1 - B - T2.
				num11 = -(H1 - (0.5f * B + T2));
				num12 = 0.5f * B1;
				num3 = 0;
				while (num3 < m_oCornerNum)
				{
					if (m_pchStretch[num3] > 0 && (float)Math.Abs(m_pCorner[num3].x - num11) < 0.001f && (float)Math.Abs(m_pCorner[num3].y - num12) < 0.001f)
					{
						flag4 = true;
						break;
					}
					num3++;
				}
			}
			// Defaults used when no quantity window is active: b3 and b4 are the corner and other
			// bar diameters, and b5 and b6 are the hoop and tie diameters.
			sbyte b = 3;
			sbyte type2 = 3;
			short interval = 100;
			sbyte b3 = 14;
			sbyte b4 = 14;
			sbyte b5 = 8;
			sbyte b6 = 8;
			// In the quantity window the real specification replaces the defaults. Cell type 8 is
			// TSteel, 5 is TPlusSteel, 42 is TPlusSteels and 9 is TDensity.
			if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
			{
				TCell tCell = Cell[0];
				if (tCell != null && (tCell.GetCellType() == 8 || tCell.GetCellType() == 5 || tCell.GetCellType() == 42))
				{
					if (tCell.GetCellType() == 8)
					{
						b3 = (b4 = Math.Abs(((TSteel)tCell).diameter));
						b = ((TSteel)tCell).type;
					}
					else if (tCell.GetCellType() == 5)
					{
						b3 = ((TPlusSteel)tCell).diameter1;
						b4 = ((TPlusSteel)tCell).diameter2;
						b = ((TPlusSteel)tCell).type1;
					}
					else if (tCell.GetCellType() == 42)
					{
						// When the second group of a TPlusSteels has no bars, the non-corner bars
						// take the corner diameter.
						b3 = ((TPlusSteels)tCell).diameter[0];
						b = ((TPlusSteels)tCell).type[0];
						if (((TPlusSteels)tCell).number[1] != 0)
						{
							b4 = ((TPlusSteels)tCell).diameter[1];
						}
						else
						{
							b4 = b3;
						}
					}
				}
				tCell = Cell[1];
				if (tCell != null && tCell.GetCellType() == 9)
				{
					tCell.SizeToStates();
					type2 = TGsGlobal.WStates.Parameter.Density.type;
					b5 = (b6 = TGsGlobal.WStates.Parameter.Density.diameter);
					interval = TGsGlobal.WStates.Parameter.Density.interval;
					// A negative density number paired with a positive interval carries the tie
					// diameter as its absolute value.
					if (((TDensity)tCell).number < 0 && ((TDensity)tCell).interval > 0)
					{
						b6 = Math.Abs(((TDensity)tCell).number);
					}
					// With this switch on, ties take the hoop diameter and the reported interval
					// is halved. For example, 100 becomes 50.
					if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 && ((TDensity)tCell).number < 0)
					{
						b6 = b5;
						interval /= 2;
					}
				}
			}
			// All geometry below needs a bar cell; without one nothing is drawn after the layer
			// setup.
			if (Cell[0] != null && (Cell[0].GetCellType() == 8 || Cell[0].GetCellType() == 5 || Cell[0].GetCellType() == 42))
			{
				// num13 is the inset from the concrete edge to the bar centres: half the bar width
				// plus the stirrup width plus cover. num14 is the same inset without the bar term.
				// Both are converted to drawing units, num7 in user units divided by scaler and
				// num8 in device units.
				float num13 = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1E-05f;
				float num14 = (0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1E-05f;
				num7 = num13 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * num;
				float num8 = num14 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * num;
				float num15 = 5E-06f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;
				// The insets shrink every dimension by 2*num7. p[0..11] then trace the inner cross
				// counterclockwise from the bottom-left re-entrant corner, so each arm is a
				// rectangle between a corner pair.
				num4 = B - 2f * num7;
				num5 = H - 2f * num7;
				num6 = B1 - 2f * num7;
				num10 = H1 - 2f * num7;
				num11 = T1;
				num12 = T2;
				p[0].x = -0.5f * num4;
				p[0].y = -0.5f * num6;
				p[1].x = -0.5f * num4;
				p[1].y = -0.5f * num6 - num11;
				p[2].x = 0.5f * num4;
				p[2].y = -0.5f * num6 - num11;
				p[3].x = 0.5f * num4;
				p[3].y = -0.5f * num6;
				p[4].x = 0.5f * num4 + num12;
				p[4].y = -0.5f * num6;
				p[5].x = 0.5f * num4 + num12;
				p[5].y = 0.5f * num6;
				p[6].x = 0.5f * num4;
				p[6].y = 0.5f * num6;
				p[7].x = 0.5f * num4;
				p[7].y = num5 - 0.5f * num6 - num11;
				p[8].x = -0.5f * num4;
				p[8].y = num5 - 0.5f * num6 - num11;
				p[9].x = -0.5f * num4;
				p[9].y = 0.5f * num6;
				p[10].x = (0f - num10) + num12 + 0.5f * num4;
				p[10].y = 0.5f * num6;
				p[11].x = (0f - num10) + num12 + 0.5f * num4;
				p[11].y = -0.5f * num6;
				// For a flagged arm the user-space inset is undone, putting that tip edge back on
				// the concrete outline.
				if (flag)
				{
					p[1].y -= num7;
					p[2].y -= num7;
				}
				if (flag2)
				{
					p[4].x += num7;
					p[5].x += num7;
				}
				if (flag3)
				{
					p[7].y += num7;
					p[8].y += num7;
				}
				if (flag4)
				{
					p[10].x -= num7;
					p[11].x -= num7;
				}
				num3 = 0;
				while (num3 < 12)
				{
					// Points are converted to device coordinates in place. From here on every
					// offset and spacing is in device units.
					UserToDevice(p[num3].x, p[num3].y, out num11, out num12);
					p[num3].x = num11;
					p[num3].y = num12;
					num3++;
				}
				// Flagged tips are then pulled back inward by num8 in device units, leaving room
				// for cover and stirrup but not for the bar radius.
				if (flag)
				{
					p[1].y -= -num8;
					p[2].y -= -num8;
				}
				if (flag2)
				{
					p[4].x += -num8;
					p[5].x += -num8;
				}
				if (flag3)
				{
					p[7].y += -num8;
					p[8].y += -num8;
				}
				if (flag4)
				{
					p[10].x -= -num8;
					p[11].x -= -num8;
				}
				if (bDrawACol)
				{
					if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(b, b3);
					}
					num3 = 0;
					while (num3 < 12)
					{
						// The twelve outline corners always receive bars when bars are drawn.
						// Later quantity info switches to diameter b4 for every other bar.
						TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, p[num3].x, p[num3].y, bHollowCornerSteel);
						num3++;
					}
				}
				if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
				{
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(b, b4);
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(type2, b6, interval, interval);
				}
				// The bar count across the vertical arm's tip, corners included, steps with width
				// B. For example, B = 0.5 gives 4: two corners plus two bars spaced a third of the
				// tip width apart.
				short num16;
				if (B < 0.29)
				{
					num16 = 2;
				}
				else if (B < 0.41)
				{
					num16 = 3;
				}
				else if (B < 0.71)
				{
					num16 = 4;
				}
				else
				{
					num16 = 5;
				}
				if (num16 > 2)
				{
					// Intermediate bars are placed in pairs, one on the bottom tip edge from p[1]
					// and one on the top tip edge from p[8]. Each pair shares the same x.
					num9 = (p[2].x - p[1].x) / (float)(num16 - 1);
					num11 = p[1].x;
					num12 = p[1].y;
					num4 = p[8].x;
					num5 = p[8].y;
					num3 = 0;
					while (num3 < num16 - 2)
					{
						num11 += num9;
						num4 += num9;
						if (bDrawACol)
						{
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num11, num12);
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num4, num5);
						}
						// A vertical tie joins each bottom/top pair only for arms wider than 0.34
						// or under the m_chYSBY override, so it spans the whole vertical arm.
						if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
						{
							array[0].x = num11;
							array[0].y = num12;
							array[1].x = num4;
							array[1].y = num5;
							if (bDrawACol)
							{
								DrawColDensity(array, 2, false, 1f, null);
							}
							else
							{
								DrawColCJDensity(array, 2, m_fDensityDeltX, m_fDensityDeltY + num2);
							}
						}
						num3++;
					}
				}
				// The same width rule applied to B1 sets the bar count across the horizontal arm's
				// tips. Pairs run up the left tip from p[11] and the right tip from p[4].
				short num17;
				if (B1 < 0.29)
				{
					num17 = 2;
				}
				else if (B1 < 0.41)
				{
					num17 = 3;
				}
				else if (B1 < 0.71)
				{
					num17 = 4;
				}
				else
				{
					num17 = 5;
				}
				if (num17 > 2)
				{
					num9 = (p[5].y - p[4].y) / (float)(num17 - 1);
					num11 = p[11].x;
					num12 = p[11].y;
					num4 = p[4].x;
					num5 = p[4].y;
					num3 = 0;
					while (num3 < num17 - 2)
					{
						num12 += num9;
						num5 += num9;
						if (bDrawACol)
						{
							TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num11, num12);
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num4, num5);
						}
						if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
						{
							array[0].x = num11;
							array[0].y = num12;
							array[1].x = num4;
							array[1].y = num5;
							if (bDrawACol)
							{
								TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
								DrawColDensity(array, 2, false, 1f, null);
							}
							else
							{
								DrawColCJDensity(array, 2, m_fDensityDeltX + num2, m_fDensityDeltY);
							}
						}
						num3++;
					}
				}
				// SizeToStates loads the bar cell into global parameters before the totals are
				// read.
				Cell[0].SizeToStates();
				if (Cell[0].GetCellType() == 8)
				{
					// The tip rows account for num16 + num17 bars, corners included, plus the two
					// re-entrant corners on one side. Subtracting them from half the total bar
					// count leaves the pairs to spread along the arms.
					num16 = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2 - num16 - num17 - 2);
				}
				else if (Cell[0].GetCellType() == 5)
				{
					num16 = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - num16 - num17 - 2);
				}
				else
				{
					num16 = (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - num16 - num17 - 2);
				}
				if (num16 > 0)
				{
					// num18 is the maximum bar spacing in metres. The YSBY value 1 uses its own
					// limit.
					float num18 = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
					if (m_chYSBY == 1)
					{
						num18 = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
					}
					short num19;
					// Each minimum is floor(length/num18 - 0.01) after subtracting 0.015, clamped
					// at 0. For example, T1 = 0.3 and num18 = 0.2 give 1.415, so 1 bar.
					if ((num19 = (short)((T1 - 0.015f) / num18 + 0.99f - 1f)) < 0)
					{
						num19 = 0;
					}
					short num20;
					if ((num20 = (short)((H - B1 - T1 - 0.015f) / num18 + 0.99f - 1f)) < 0)
					{
						num20 = 0;
					}
					short num21;
					if ((num21 = (short)((T2 - 0.015f) / num18 + 0.99f - 1f)) < 0)
					{
						num21 = 0;
					}
					short num22;
					if ((num22 = (short)((H1 - B - T2 - 0.015f) / num18 + 0.99f - 1f)) < 0)
					{
						num22 = 0;
					}
					short num23;
					short num24;
					short num25;
					short num28;
					// If the remaining bars cover the minima, only the surplus is split by length
					// and the minima are added back. Otherwise all remaining bars are split by
					// length with no minima.
					if (num16 >= num19 + num20 + num21 + num22)
					{
						num16 = (short)(num16 - (num19 + num20 + num21 + num22));
						// The split works as follows. For n = 10 with both arm-pair lengths 1.0,
						// T1 = 0.4 and T2 = 0.6, num24 becomes 5. Bottom gets (5*0.4 + 0.6) = 2
						// and top 3. Right gets (5*0.6 + 0.6) = 3, and left keeps the last 2, so
						// the total is exact.
						num24 = (short)(num16 * (H - B1) / (H - B1 + H1 - B) + 0.5f);
						num23 = (short)(num24 * T1 / (H - B1) + 0.6);
						num24 -= num23;
						num25 = (short)((num16 - num23 - num24) * T2 / (H1 - B) + 0.6);
						num28 = (short)(num16 - num25 - num23 - num24);
						num23 += num19;
						num24 += num20;
						num25 += num21;
						num28 += num22;
					}
					else
					{
						num24 = (short)(num16 * (H - B1) / (H - B1 + H1 - B) + 0.5f);
						num23 = (short)(num24 * T1 / (H - B1) + 0.6);
						num24 -= num23;
						num25 = (short)((num16 - num23 - num24) * T2 / (H1 - B) + 0.6);
						num28 = (short)(num16 - num25 - num23 - num24);
					}
					if (num23 > 0)
					{
						// Bottom-arm bars are spaced evenly between the tip edge and the
						// re-entrant corner row, with pairs mirrored on both long sides of the
						// arm.
						num9 = (p[0].y - p[1].y) / (float)(num23 + 1);
						num11 = p[1].x;
						num12 = p[1].y;
						num4 = p[2].x;
						num5 = p[2].y;
						bool flag5 = false;
						bool flag6 = false;
						// For YSBY -1, ties go on every bar when a two-bar gap would exceed
						// fNoDensityMaxDist.
						if (m_chYSBY == -1 && 2f * num9 > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
						{
							flag6 = true;
						}
						num3 = 0;
						while (num3 < num23)
						{
							num12 += num9;
							num5 += num9;
							if (bDrawACol)
							{
								TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num11, num12);
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num4, num5);
							}
							// flag5 alternates, so normally the 2nd, 4th and later bars get ties.
							// YSBY values of 1 or more, or flag6, tie every bar.
							if (flag5 || m_chYSBY >= 1 || flag6)
							{
								array[0].x = num11;
								array[0].y = num12;
								array[1].x = num4;
								array[1].y = num5;
								if (bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(array, 2, false, 1f, null);
								}
								else
								{
									DrawColCJDensity(array, 2, m_fDensityDeltX + num2, m_fDensityDeltY, (bool[])null);
								}
								flag5 = false;
							}
							else
							{
								flag5 = true;
							}
							num3++;
						}
					}
					if (num24 > 0)
					{
						// Top arm bars step from the re-entrant corners p[6] and p[9] toward the
						// top tip.
						num9 = (p[7].y - p[6].y) / (float)(num24 + 1);
						num11 = p[6].x;
						num12 = p[6].y;
						num4 = p[9].x;
						num5 = p[9].y;
						bool flag5 = false;
						bool flag6 = false;
						if (m_chYSBY == -1 && 2f * num9 > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
						{
							flag6 = true;
						}
						num3 = 0;
						while (num3 < num24)
						{
							num12 += num9;
							num5 += num9;
							if (bDrawACol)
							{
								TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num11, num12);
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num4, num5);
							}
							if (flag5 || m_chYSBY >= 1 || flag6)
							{
								array[0].x = num11;
								array[0].y = num12;
								array[1].x = num4;
								array[1].y = num5;
								if (bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(array, 2, false, 1f, null);
								}
								else
								{
									DrawColCJDensity(array, 2, m_fDensityDeltX + num2, m_fDensityDeltY, (bool[])null);
								}
								flag5 = false;
							}
							else
							{
								flag5 = true;
							}
							num3++;
						}
					}
					if (num25 > 0)
					{
						// Right arm bars step inward from the tip corners p[5] and p[4] toward the
						// re-entrant corners.
						num9 = (p[4].x - p[3].x) / (float)(num25 + 1);
						num11 = p[5].x;
						num12 = p[5].y;
						num4 = p[4].x;
						num5 = p[4].y;
						bool flag5 = false;
						bool flag6 = false;
						if (m_chYSBY == -1 && 2f * num9 > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
						{
							flag6 = true;
						}
						num3 = 0;
						while (num3 < num25)
						{
							num11 -= num9;
							num4 -= num9;
							if (bDrawACol)
							{
								TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num11, num12);
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num4, num5);
							}
							if (flag5 || m_chYSBY >= 1 || flag6)
							{
								array[0].x = num11;
								array[0].y = num12;
								array[1].x = num4;
								array[1].y = num5;
								if (bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(array, 2, false, 1f, null);
								}
								else
								{
									DrawColCJDensity(array, 2, m_fDensityDeltX, m_fDensityDeltY + num2, (bool[])null);
								}
								flag5 = false;
							}
							else
							{
								flag5 = true;
							}
							num3++;
						}
					}
					if (num28 > 0)
					{
						// p[11] lies left of p[0], so num9 is negative and subtracting it moves
						// right from the left tip; Math.Abs keeps the gap test positive.
						num9 = (p[11].x - p[0].x) / (float)(num28 + 1);
						num11 = p[10].x;
						num12 = p[10].y;
						num4 = p[11].x;
						num5 = p[11].y;
						bool flag5 = false;
						bool flag6 = false;
						if (m_chYSBY == -1 && 2f * Math.Abs(num9) > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
						{
							flag6 = true;
						}
						num3 = 0;
						while (num3 < num28)
						{
							num11 -= num9;
							num4 -= num9;
							if (bDrawACol)
							{
								TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num11, num12);
								TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0f, num15, num4, num5);
							}
							if (flag5 || m_chYSBY >= 1 || flag6)
							{
								array[0].x = num11;
								array[0].y = num12;
								array[1].x = num4;
								array[1].y = num5;
								if (bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(array, 2, false, 1f, null);
								}
								else
								{
									DrawColCJDensity(array, 2, m_fDensityDeltX, m_fDensityDeltY + num2, (bool[])null);
								}
								flag5 = false;
							}
							else
							{
								flag5 = true;
							}
							num3++;
						}
					}
				}
				// Hoops are reported with the hoop diameter b5 rather than the tie diameter b6 set
				// earlier.
				if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
				{
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(type2, b5, interval, interval);
				}
				// The first hoop encloses the full vertical arm through its four tip corners.
				array[0].x = p[1].x;
				array[0].y = p[1].y;
				array[1].x = p[2].x;
				array[1].y = p[2].y;
				array[2].x = p[7].x;
				array[2].y = p[7].y;
				array[3].x = p[8].x;
				array[3].y = p[8].y;
				if (bDrawACol)
				{
					TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
					DrawColDensity(array, 4, false, 1f, null);
				}
				else
				{
					DrawColCJDensity(array, 4, m_fDensityDeltX, m_fDensityDeltY);
				}
				// The second hoop encloses the full horizontal arm through its four tip corners.
				array[0].x = p[10].x;
				array[0].y = p[10].y;
				array[1].x = p[11].x;
				array[1].y = p[11].y;
				array[2].x = p[4].x;
				array[2].y = p[4].y;
				array[3].x = p[5].x;
				array[3].y = p[5].y;
				if (bDrawACol)
				{
					TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
					DrawColDensity(array, 4, false, 1f, null);
				}
				else
				{
					DrawColCJDensity(array, 4, m_fDensityDeltX, m_fDensityDeltY);
				}
			}
		}
	}
}
