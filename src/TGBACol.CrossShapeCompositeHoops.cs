/*
 * Draws the reinforcement of a column whose section is the plus-shaped outline built from B, H,
 * B1, H1, T1 and T2. Longitudinal bars are drawn as donuts and ties or hoops through
 * DrawColDensity, either for a detail drawing or, scaled by 1/fCJRatio and offset, for a plan
 * view. ShowXFHDensity first works out which arm ends are stretched and reads bar and tie sizes
 * from Cell[0] and Cell[1] into the canvas labels. It then computes the twelve bar-centre corners
 * in device coordinates, places intermediate bars on the arm ends and along the four arms, and
 * finishes with two rectangular hoops. The two static DrawColCJDensity overloads shift the given
 * points in place by the plan offsets before drawing, so callers must refill point arrays before
 * each reuse.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System;
using Autodesk.Revit.DB.Architecture;
using PrivoNiaTools;
using GsNetTools;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.DB.Events;

namespace PrivoNia
{
	public partial class TGBACol
	{
		/// <summary>
		/// 绘制暗柱加密箍钢筋密箍
		/// </summary>
		/// <param name="bDrawACol">绘列表视图，绘图；不绘，则为平面加密箍图</param>
		public void ShowXFHDensity(bool bDrawACol, bool bHollowCornerSteel, bool bSym)
		{
			// Detail drawings start on the longitudinal-bar layer; plan-view calls leave the
			// current layer as it is.
			if (bDrawACol == true)
			{
				TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
			}

			// Here fRatio only scales the inset and nudge sizes computed below. DrawColCJDensity
			// applies its own 1/fCJRatio to what it draws; e.g. with fCJRatio 2 the inset is
			// halved.
			float fRatio = 1.0f;
			if (bDrawACol == false)
			{
				fRatio = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;//平面图暗柱加密
			}

			// Extra offset added to plan-view ties along the axis joining each tie's two ends;
			// when m_chRot is 1 it is taken from the canvas proportion instead.
			float fszXFH = 3.5f * 5e-2f;
			if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
			{
				fszXFH = (0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion) * fRatio;
			}
			// Twelve corner points of the section, in order round its outline; pos1 is scratch
			// space for one two-point tie or one four-point hoop.
			TCoord[] rightPos = new TCoord[12];
			TCoord[] pos1 = new TCoord[4];
			float cornerSteelRadius;
			float B, H, B1, H1, T1, T2;
			float devX, devY;
			short i1;
			bool bYZ, bYXZ, bXZ, bXYZ;
			// Each flag marks one arm end (bottom, right, top, left) that has a stretched corner;
			// all stay false unless chBoundSameDensity is 1.
			bYZ = bYXZ = bXZ = bXYZ = false;
			if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1)
			{
				// Corner matching uses the full, uninset dimensions and a 0.001 tolerance; a
				// stretched corner at the bottom arm end's left side sets bYZ.
				devX = -0.5f * this.B;
				devY = -0.5f * this.B1 - this.T1;
				for (i1 = 0; i1 < m_oCornerNum; i1++)
				{
					if (m_pchStretch[i1] > 0 && Math.Abs(m_pCorner[i1].x - devX) < 0.001 && Math.Abs(m_pCorner[i1].y - devY) < 0.001)
					{
						bYZ = true;
						break;
					}
				}
				// Right arm end, lower corner.
				devX = 0.5f * this.B + this.T2;
				devY = -0.5f * this.B1;
				for (i1 = 0; i1 < m_oCornerNum; i1++)
				{
					if (m_pchStretch[i1] > 0 && Math.Abs(m_pCorner[i1].x - devX) < 0.001 && Math.Abs(m_pCorner[i1].y - devY) < 0.001)
					{
						bYXZ = true;
						break;
					}
				}
				// Top arm end, right corner.
				devX = 0.5f * this.B;
				devY = this.H - 0.5f * this.B1 - this.T1;
				for (i1 = 0; i1 < m_oCornerNum; i1++)
				{
					if (m_pchStretch[i1] > 0 && Math.Abs(m_pCorner[i1].x - devX) < 0.001 && Math.Abs(m_pCorner[i1].y - devY) < 0.001)
					{
						bXZ = true;
						break;
					}
				}
				// Left arm end, upper corner: -H1 + 0.5B + T2, the same x as rightPos[10] before
				// the inset.
				devX = -(this.H1 - (0.5f * this.B + this.T2));
				devY = 0.5f * this.B1;
				for (i1 = 0; i1 < m_oCornerNum; i1++)
				{
					if (m_pchStretch[i1] > 0 && Math.Abs(m_pCorner[i1].x - devX) < 0.001 && Math.Abs(m_pCorner[i1].y - devY) < 0.001)
					{
						bXYZ = true;
						break;
					}
				}
			}

			// Defaults kept when quantity labels are off, or when a cell is missing or of another
			// type.
			sbyte chType = 3, chTypeP = 3;
			short npInterval = 100;
			sbyte coreDia = 14,
			wallDia = 14;
			sbyte densityDia = 8, densityCoreDia = 8;

			//确定钢筋标注信息
			if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
			{
				// Cell[0] holds the longitudinal bars. Type 8 gives one diameter for wall and core
				// bars, type 5 separate wall and core diameters, and type 42 a list whose second
				// diameter is used for core bars only when that group has bars.
				TCell pCell = Cell[0];
				if (pCell != null)
				{
					if (pCell.GetCellType() == 8 || pCell.GetCellType() == 5 || pCell.GetCellType() == 42)
					{
						if (pCell.GetCellType() == 8)
						{
							coreDia = wallDia = (sbyte)Math.Abs(((TSteel)pCell).diameter);
							chType = ((TSteel)pCell).type;
						}
						else if (pCell.GetCellType() == 5)
						{
							wallDia = ((TPlusSteel)pCell).diameter1;
							coreDia = ((TPlusSteel)pCell).diameter2;
							chType = ((TPlusSteel)pCell).type1;
						}
						else if (pCell.GetCellType() == 42)
						{
							wallDia = ((TPlusSteels)pCell).diameter[0];
							chType = ((TPlusSteels)pCell).type[0];
							if (((TPlusSteels)pCell).number[1] != 0)
							{
								coreDia = ((TPlusSteels)pCell).diameter[1];
							}
							else
							{
								coreDia = wallDia;
							}
						}
					}
				}
				// Cell[1] of type 9 is the tie spec; SizeToStates loads it into the global Density
				// parameters that are read next.
				pCell = Cell[1];
				if (pCell != null && pCell.GetCellType() == 9)
				{
					pCell.SizeToStates();
					chTypeP = TGsGlobal.WStates.Parameter.Density.type;
					densityDia = TGsGlobal.WStates.Parameter.Density.diameter;
					densityCoreDia = TGsGlobal.WStates.Parameter.Density.diameter;
					npInterval = TGsGlobal.WStates.Parameter.Density.interval;
					// A negative number with a positive interval carries the core tie diameter as
					// its magnitude, e.g. number -10 gives 10.
					if (((TDensity)pCell).number < 0 && ((TDensity)pCell).interval > 0)
					{
						densityCoreDia = (sbyte)Math.Abs(((TDensity)pCell).number);

					}
					// With chWallHornToDensity on, the core ties revert to the main tie diameter
					// and the interval is halved by integer division, e.g. 100 becomes 50.
					if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 && ((TDensity)pCell).number < 0)
					{
						densityCoreDia = densityDia;
						npInterval /= 2;
					}
				}
			}

			// Nothing is drawn unless Cell[0] is one of the three bar types.
			if (Cell[0] != null)
			{
				if (Cell[0].GetCellType() == 8 || Cell[0].GetCellType() == 5 || Cell[0].GetCellType() == 42)
				{
					// The inset to a corner bar centre is half the bar width plus the tie width
					// plus cover, converted with 1e-5; cornerSteelRadius is that value in user
					// units. fXHPosy is half the tie width plus cover, in device units.
					float fhposy1 = 0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect;
					float fhposy2 = 0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect;
					fhposy1 = fhposy1 * 1e-5f;
					fhposy2 =fhposy2 *1e-5f;
					cornerSteelRadius = fhposy1 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fRatio;  // scaler亦应有大小
					float fXHPosy = fhposy2 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fRatio;
					// Drawn radius of every longitudinal bar donut.
					float focuradius = 0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide * 1e-5f;
					// Inset dimensions put the corners on bar centres; T1 and T2 are used
					// unchanged.
					B = this.B - 2 * cornerSteelRadius;
					H = this.H - 2 * cornerSteelRadius;
					B1 = this.B1 - 2 * cornerSteelRadius;
					H1 = this.H1 - 2 * cornerSteelRadius;
					T1 = this.T1;
					T2 = this.T2;
					// Corners 0 and 1 lie on the bottom arm's left side, 1 to 2 is the bottom arm
					// end, 4 to 5 the right arm end, 7 to 8 the top arm end and 10 to 11 the left
					// arm end; 0, 3, 6 and 9 are the inner corners.
					rightPos[0].x = -0.5f * B;
					rightPos[0].y = -0.5f * B1;
					rightPos[1].x = -0.5f * B;
					rightPos[1].y = -0.5f * B1 - T1;
					rightPos[2].x = 0.5f * B;
					rightPos[2].y = -0.5f * B1 - T1;
					rightPos[3].x = 0.5f * B;
					rightPos[3].y = -0.5f * B1;
					rightPos[4].x = 0.5f * B + T2;
					rightPos[4].y = -0.5f * B1;
					rightPos[5].x = 0.5f * B + T2;
					rightPos[5].y = 0.5f * B1;
					rightPos[6].x = 0.5f * B;
					rightPos[6].y = 0.5f * B1;
					rightPos[7].x = 0.5f * B;
					rightPos[7].y = H - 0.5f * B1 - T1;
					rightPos[8].x = -0.5f * B;
					rightPos[8].y = H - 0.5f * B1 - T1;
					rightPos[9].x = -0.5f * B;
					rightPos[9].y = 0.5f * B1;
					rightPos[10].x = -H1 + T2 + 0.5f * B;
					rightPos[10].y = 0.5f * B1;
					rightPos[11].x = -H1 + T2 + 0.5f * B;
					rightPos[11].y = -0.5f * B1;
					// For a stretched arm end, its two corners move outward by one inset before
					// conversion, then by fXHPosy on the same axis after it.
					if (bYZ == true)
					{
						rightPos[1].y -= cornerSteelRadius;
						rightPos[2].y -= cornerSteelRadius;
					}
					if (bYXZ == true)
					{
						rightPos[4].x += cornerSteelRadius;
						rightPos[5].x += cornerSteelRadius;
					}
					if (bXZ == true)
					{
						rightPos[7].y += cornerSteelRadius;
						rightPos[8].y += cornerSteelRadius;
					}
					if (bXYZ == true)
					{
						rightPos[10].x -= cornerSteelRadius;
						rightPos[11].x -= cornerSteelRadius;
					}
					// From here on every point, spacing and offset is in device coordinates.
					for (i1 = 0; i1 < 12; i1++)
					{
						UserToDevice(rightPos[i1].x, rightPos[i1].y, out devX, out devY);
						rightPos[i1].x = devX;
						rightPos[i1].y = devY;
					}
					// These device-space shifts run in the opposite numeric direction to the
					// user-space ones above; e.g. rightPos[1].y had cornerSteelRadius subtracted
					// and now gets fXHPosy added.
					if (bYZ == true)
					{
						rightPos[1].y -= -fXHPosy;
						rightPos[2].y -= -fXHPosy;
					}
					if (bYXZ == true)
					{
						rightPos[4].x += -fXHPosy;
						rightPos[5].x += -fXHPosy;

					}
					if (bXZ == true)
					{
						rightPos[7].y += -fXHPosy;
						rightPos[8].y += -fXHPosy;
					}
					if (bXYZ == true)
					{
						rightPos[10].x -= -fXHPosy;
						rightPos[11].x -= -fXHPosy;
					}
					//施工图下记
					if (bDrawACol == true)
					{
						// In a detail drawing the twelve corner bars are labelled with the wall
						// diameter and drawn, hollow when bHollowCornerSteel is set.
						if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
						{
							TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(chType, wallDia);
						}
						for (i1 = 0; i1 < 12; i1++)
						{
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, rightPos[i1].x, rightPos[i1].y, bHollowCornerSteel);
						}
					}
					//原则，在平面加密箍的时候，总是写钢筋信息
					if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
					{
						// Bars and ties placed after this are labelled with the core bar diameter
						// and the core tie diameter.
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(chType, coreDia);
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(chTypeP, densityCoreDia, npInterval, npInterval);
					}
					i1 = 0;
					short chHorNum;
					float LradiusSpace;
					float devpofx, devpoy;
					float devpofxc, devpofyc;
					// Bars across the inset width B, counting both corners: two below 0.29, three
					// below 0.41, four below 0.71, otherwise five. E.g. B 0.5 gives four, so two
					// intermediate bars sit at one third and two thirds.
					if (B < 0.29)
					{
						chHorNum = 2;
					}
					else if (B < 0.41)
					{ chHorNum = 3; }
					else if (B < 0.71)
					{ chHorNum = 4; }
					else { chHorNum = 5; }
					if (chHorNum > 2)
					{
						short chLen = (short)(chHorNum - 2);
						TCoord[] namep = new TCoord[chLen];
						TCoord[] namep2 = new TCoord[chLen];
						if (namep != null && namep2 != null)
						{
							// Intermediate bars are spaced evenly from corner 1 on the bottom arm
							// end and mirrored from corner 8 on the top arm end.
							LradiusSpace = (rightPos[2].x - rightPos[1].x) / (chHorNum - 1);
							devpofx = rightPos[1].x;
							devpoy = rightPos[1].y;
							devpofxc = rightPos[8].x;
							devpofyc = rightPos[8].y;			
							for (i1 = 0; i1 < chHorNum - 2; i1++)
							{
								devpofx += LradiusSpace;
								devpofxc += LradiusSpace;
								if (bDrawACol == true)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
									// Intermediate bars are always solid, whatever
									// bHollowCornerSteel says.
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofx, devpoy, false);
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofxc, devpofyc, false);
									//绘图
								}
								// Ties are collected only when B exceeds 0.34, or when m_chYSBY is
								// 1 and chStraitDensityForWide300 is set; e.g. B 0.32 gives three
								// bars but no tie.
								if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
								{
									namep[i1].x = devpofx;
									namep[i1].y = devpoy;
									namep2[i1].x = devpofxc;
									namep2[i1].y = devpofyc;
								}
							}
							if (B > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
							{
								if (bDrawACol == true)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									// namep and namep2 hold matching bottom and top points and go
									// to DrawColDensity together; plan ties get fszXFH on y, the
									// axis joining their ends.
									DrawColDensity(namep, namep2, chLen, 1.0f);
									namep = null;
									namep2 = null;
								}
								else
								{
									DrawColCJDensity(namep, namep2, chLen, this.m_fDensityDeltX, this.m_fDensityDeltY + fszXFH);
									namep = null;
									namep2 = null;
								}
							}
						}
					}					
					// The same count rule is applied across B1 for the right and left arm ends;
					// the pairs start from corners 11 and 4 and step up in y.
					short chHorNum2;
					if (B1 < 0.29)
					{
						chHorNum2 = 2;
					}
					else if (B1 < 0.41)
					{ chHorNum2 = 3; }
					else if (B1 < 0.71)
					{ chHorNum2 = 4; }
					else { chHorNum2 = 5; }
					if (chHorNum2 > 2)
					{
						short chLen = (short)(chHorNum2 - 2);
						TCoord[] namep = new TCoord[chLen];
						TCoord[] namep2 = new TCoord[chLen];
						if (namep != null && namep2 != null)
						{
							LradiusSpace = (rightPos[5].y - rightPos[4].y) / (chHorNum2 - 1);
							devpofx = rightPos[11].x;
							devpoy = rightPos[11].y;
							devpofxc = rightPos[4].x;
							devpofyc = rightPos[4].y;
							for (i1 = 0; i1 < chHorNum2 - 2; i1++)
							{
								devpoy += LradiusSpace;
								devpofyc += LradiusSpace;
								if (bDrawACol == true)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofx, devpoy, false);
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofxc, devpofyc, false);
									//绘图
								}
								if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
								{
									namep2[i1].x = devpofx;
									namep2[i1].y = devpoy;
									namep[i1].x = devpofxc;
									namep[i1].y = devpofyc;
								}
							}
							if (B1 > 0.34 || (m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
							{
								if (bDrawACol == true)  //原则，所有加密箍的是否在平面加密或施工图下进行Density的绘图
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(namep, namep2, chLen, 1.0f);
									namep = null;
									namep2 = null;
								}
								else
								{
									// Plan ties here join left to right, so fszXFH goes on x.
									DrawColCJDensity(namep, namep2, chLen, this.m_fDensityDeltX + fszXFH, this.m_fDensityDeltY);
									namep = null;
									namep2 = null;
								}
							}
						}
					}
					// SizeToStates fills the global parameters read for types 8 and 5. Half the
					// total bar count, less the bars already placed, is chHorNum + chHorNum2 + 2,
					// since 12 corners plus 2(chHorNum-2) plus 2(chHorNum2-2) halved gives that.
					// Each later step draws two mirrored bars, so the result counts pairs; e.g. 32
					// bars with chHorNum 4 and chHorNum2 3 leave 16-4-3-2 = 7 pairs.
					Cell[0].SizeToStates();
					if (Cell[0].GetCellType() == 8)
					{ chHorNum = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number / 2) - chHorNum - chHorNum2 - 2); }
					else if (Cell[0].GetCellType() == 5)
					{ chHorNum = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - chHorNum - chHorNum2 - 2); }
					else
					{ chHorNum = (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - chHorNum - chHorNum2 - 2); }
					if (chHorNum > 0)
					{
						short chSY1, chSY2, chSY3, chSY4, rgex, xgex, ygex, zgex;
						bool bXH = false;
						// devRadius is the largest allowed bar spacing, with a separate limit when
						// m_chYSBY is 1.
						float devRadius = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
						if (m_chYSBY == 1)
						{
							devRadius = 0.001f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
						}
						// Minimum pairs per arm: the arm length less 0.015, divided by devRadius,
						// plus 0.99 less 1, truncated and floored at zero. E.g. T1 0.3 and
						// devRadius 0.2 give 1.425 - 0.01, so one pair. The arms are bottom T1,
						// top H-B1-T1, right T2 and left H1-B-T2.
						if ((chSY1 = (short)((T1 - 1.5f * 0.01f) / devRadius + 0.99f - 1.0f)) < 0)
						{
							chSY1 = 0;
						}
						if ((chSY2 = (short)((H - B1 - T1 - 1.5f * 0.01f) / devRadius + 0.99f - 1.0f)) < 0)
						{
							chSY2 = 0;
						}
						if ((chSY3 = (short)((T2 - 1.5f * 0.01f) / devRadius + 0.99f - 1.0f)) < 0)
						{
							chSY3 = 0;
						}
						if ((chSY4 = (short)((H1 - B - T2 - 1.5f * 0.01f) / devRadius + 0.99f - 1.0f)) < 0)
						{
							chSY4 = 0;
						}
						// When the pairs cover every minimum, only the surplus is shared out and
						// the minimums are added back; otherwise all pairs are shared with no
						// minimum.
						if (chHorNum >= chSY1 + chSY2 + chSY3 + chSY4)
						{
							chHorNum = (short)(chHorNum - (chSY1 + chSY2 + chSY3 + chSY4));
							// The vertical strip gets chHorNum*(H-B1)/(H-B1+H1-B), rounded; the
							// bottom arm takes T1/(H-B1) of that, rounded with +0.6, and the top
							// keeps the rest. The right arm takes T2/(H1-B) of what is left and
							// the left arm the remainder. E.g. 6 pairs with H-B1 = H1-B = 1 and T1
							// = T2 = 0.4 give rgex 1, xgex 2, ygex 1, zgex 2.
							xgex = (short)(chHorNum * (H - B1) / (H - B1 + H1 - B) + 0.5f);
							rgex = (short)(xgex * T1 / (H - B1) + 0.6f);
							xgex -= rgex;
							ygex = (short)((chHorNum - rgex - xgex) * T2 / (H1 - B) + 0.6f);
							zgex = (short)(chHorNum - ygex - rgex - xgex);
							rgex += chSY1;
							xgex += chSY2;
							ygex += chSY3;
							zgex += chSY4;
						}
						else
						{
							xgex = (short)(chHorNum * (H - B1) / (H - B1 + H1 - B) + 0.5f);
							rgex = (short)(xgex * T1 / (H - B1) + 0.6f);
							xgex -= rgex;
							ygex = (short)((chHorNum - rgex - xgex) * T2 / (H1 - B) + 0.6f);
							zgex = (short)(chHorNum - ygex - rgex - xgex);
						}
						// Bottom arm: pairs span its two long sides, stepping from end corners 1
						// and 2 toward the inner corners at spacing (rightPos[0].y -
						// rightPos[1].y)/(rgex+1).
						if (rgex > 0)
						{
							short chSetx = rgex;
							TCoord[] namep = new TCoord[chSetx];
							TCoord[] namep2 = new TCoord[chSetx];
							if (namep != null && namep2 != null)
							{
								LradiusSpace = (rightPos[0].y - rightPos[1].y) / (rgex + 1);//更正t
								devpofx = rightPos[1].x;
								devpoy = rightPos[1].y;
								devpofxc = rightPos[2].x;
								devpofyc = rightPos[2].y;
								bXH = false;
								bool bJM = false;
								// When m_chYSBY is -1, every pair is tied if skipping alternate
								// pairs would leave ties more than fNoDensityMaxDist*scaler apart.
								if (m_chYSBY == -1 && 2 * LradiusSpace > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) //对于非约束边缘构件
								{
									bJM = true;
								}
								for (i1 = 0; i1 < rgex; i1++)
								{
									devpoy += LradiusSpace;
									devpofyc += LradiusSpace;
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofx, devpoy, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofxc, devpofyc, false);
										//绘图
									}
									// Unless m_chYSBY is at least 1 or bJM is set, bXH alternates,
									// so every second pair, starting with the second, gets its own
									// two-point tie at once. Otherwise every pair is collected and
									// drawn together after the loop.
									if ((bXH == true) || m_chYSBY >= 1 || bJM == true)
									{
										if (m_chYSBY >= 1 || bJM == true)
										{
											namep2[i1].x = devpofx;
											namep2[i1].y = devpoy;
											namep[i1].x = devpofxc;
											namep[i1].y = devpofyc;
										}
										else
										{
											pos1[0].x = devpofx;
											pos1[0].y = devpoy;
											pos1[1].x = devpofxc;
											pos1[1].y = devpofyc;
											if (bDrawACol == true)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(pos1, 2, false, 1.0f);
											}
											else
											{
												// pos1 is refilled before each call because the plan
												// overload shifts it in place.
												DrawColCJDensity(pos1, 2, this.m_fDensityDeltX + fszXFH, this.m_fDensityDeltY, null);
											}
										}
										bXH = false;
									}
									else { bXH = true; }
								}
								if (m_chYSBY >= 1 || bJM == true)
								{
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(namep, namep2, chSetx, 1.0f);
										namep = null;
										namep2 = null;
									}
									else
									{
										DrawColCJDensity(namep, namep2, chSetx, this.m_fDensityDeltX + fszXFH, this.m_fDensityDeltY);
										namep = null;
										namep2 = null;
									}
								}
							}
						}
						// Top arm: same scheme from corners 6 and 9 upward; here namep holds the
						// right side, the reverse of the bottom arm.
						if (xgex > 0)
						{
							short chSetx = xgex;
							TCoord[] namep = new TCoord[chSetx];
							TCoord[] namep2 = new TCoord[chSetx];
							if (namep != null && namep2 != null)
							{
								LradiusSpace = (rightPos[7].y - rightPos[6].y) / (xgex + 1);//更正t
								devpofx = rightPos[6].x;
								devpoy = rightPos[6].y;
								devpofxc = rightPos[9].x;
								devpofyc = rightPos[9].y;
								bXH = false;
								bool bJM = false;
								if (m_chYSBY == -1 && 2 * LradiusSpace > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) //对于非约束边缘构件
								{
									bJM = true;
								}
								for (i1 = 0; i1 < xgex; i1++)
								{
									devpoy += LradiusSpace;
									devpofyc += LradiusSpace;
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofx, devpoy, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofxc, devpofyc, false);
										//绘图
									}
									if ((bXH == true) || m_chYSBY >= 1 || bJM == true)
									{
										if (m_chYSBY >= 1 || bJM == true)
										{
											namep[i1].x = devpofx;
											namep[i1].y = devpoy;
											namep2[i1].x = devpofxc;
											namep2[i1].y = devpofyc;
										}
										else
										{
											pos1[0].x = devpofx;
											pos1[0].y = devpoy;
											pos1[1].x = devpofxc;
											pos1[1].y = devpofyc;
											if (bDrawACol == true)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(pos1, 2, false, 1.0f);
											}
											else
											{
												DrawColCJDensity(pos1, 2, this.m_fDensityDeltX + fszXFH, this.m_fDensityDeltY, null);
											}
										}
										bXH = false;
									}
									else { bXH = true; }
								}
								if (m_chYSBY >= 1 || bJM == true)
								{
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(namep, namep2, chSetx, 1.0f);
										namep = null;
										namep2 = null;
									}
									else
									{
										DrawColCJDensity(namep, namep2, chSetx, this.m_fDensityDeltX + fszXFH, this.m_fDensityDeltY);
										namep = null;
										namep2 = null;
									}
								}
							}
						}
						// Right arm: pairs start at end corners 5 and 4 and step inward in -x;
						// plan ties join top to bottom, so fszXFH goes on y.
						if (ygex > 0)
						{
							short chSetx = ygex;
							TCoord[] namep = new TCoord[chSetx];
							TCoord[] namep2 = new TCoord[chSetx];
							if (namep != null && namep2 != null)
							{
								LradiusSpace = (rightPos[4].x - rightPos[3].x) / (ygex + 1);
								devpofx = rightPos[5].x;
								devpoy = rightPos[5].y;
								devpofxc = rightPos[4].x;
								devpofyc = rightPos[4].y;
								bXH = false;
								bool bJM = false;
								if (m_chYSBY == -1 && 2 * LradiusSpace > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) //对于非约束边缘构件
								{
									bJM = true;
								}
								for (i1 = 0; i1 < ygex; i1++)
								{
									devpofx -= LradiusSpace;
									devpofxc -= LradiusSpace;
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofx, devpoy, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofxc, devpofyc, false);
										//绘图
									}
									if ((bXH == true) || m_chYSBY >= 1 || bJM == true)
									{
										if (m_chYSBY >= 1 || bJM == true)
										{
											namep[i1].x = devpofx;
											namep[i1].y = devpoy;
											namep2[i1].x = devpofxc;
											namep2[i1].y = devpofyc;
										}
										else
										{
											pos1[0].x = devpofx;
											pos1[0].y = devpoy;
											pos1[1].x = devpofxc;
											pos1[1].y = devpofyc;
											if (bDrawACol == true)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(pos1, 2, false, 1.0f);
											}
											else
											{
												DrawColCJDensity(pos1, 2, this.m_fDensityDeltX, this.m_fDensityDeltY + fszXFH, null);
											}
										}
										bXH = false;
									}
									else { bXH = true; }
								}
								if (m_chYSBY >= 1 || bJM == true)
								{
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(namep, namep2, chSetx, 1.0f);

										namep = null;
										namep2 = null;
									}
									else
									{
										DrawColCJDensity(namep, namep2, chSetx, this.m_fDensityDeltX, this.m_fDensityDeltY + fszXFH);
										namep = null;
										namep2 = null;
									}
								}
							}
						}
						// Left arm: pairs start at end corners 10 and 11 and step in +x toward the
						// inner corners.
						if (zgex > 0)
						{
							short chSetx = zgex;
							TCoord[] namep = new TCoord[chSetx];
							TCoord[] namep2 = new TCoord[chSetx];
							if (namep != null && namep2 != null)
							{
								LradiusSpace = (rightPos[0].x - rightPos[11].x) / (zgex + 1);//更正
								devpofx = rightPos[10].x;
								devpoy = rightPos[10].y;
								devpofxc = rightPos[11].x;
								devpofyc = rightPos[11].y;
								bXH = false;
								bool bJM = false;
								if (m_chYSBY == -1 && 2 * LradiusSpace > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler) //对于非约束边缘构件
								{
									bJM = true;
								}
								for (i1 = 0; i1 < zgex; i1++)
								{
									devpofx += LradiusSpace;
									devpofxc += LradiusSpace;
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofx, devpoy, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, focuradius, devpofxc, devpofyc, false);
										//绘图
									}
									if ((bXH == true) || m_chYSBY >= 1 || bJM == true)
									{
										if (m_chYSBY >= 1 || bJM == true)
										{
											namep2[i1].x = devpofx;
											namep2[i1].y = devpoy;
											namep[i1].x = devpofxc;
											namep[i1].y = devpofyc;
										}
										else
										{
											pos1[0].x = devpofx;
											pos1[0].y = devpoy;
											pos1[1].x = devpofxc;
											pos1[1].y = devpofyc;
											if (bDrawACol == true)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(pos1, 2, false, 1.0f);
											}
											else
											{
												DrawColCJDensity(pos1, 2, this.m_fDensityDeltX, this.m_fDensityDeltY + fszXFH, null);
											}
										}
										bXH = false;
									}
									else { bXH = true; }
								}
								if (m_chYSBY >= 1 || bJM == true)
								{
									if (bDrawACol == true)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(namep, namep2, chSetx, 1.0f);
										namep = null;
										namep2 = null;
									}
									else
									{
										DrawColCJDensity(namep, namep2, chSetx, this.m_fDensityDeltX, this.m_fDensityDeltY + fszXFH);
										namep = null;
										namep2 = null;
									}
								}
							}
						}
					}
					//加密箍以及原来的纵筋绘制之后的系列
					
					//数值暗柱绘制加密筋
					if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
					{
						// The two closing hoops are labelled with the main tie diameter, not the
						// core one.
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(chTypeP, densityDia, npInterval, npInterval);
					}
					// First hoop: the rectangle of the vertical strip, through corners 1, 2, 7 and
					// 8.
					pos1[0].x = rightPos[1].x;
					pos1[0].y = rightPos[1].y;
					pos1[1].x = rightPos[2].x;
					pos1[1].y = rightPos[2].y;
					pos1[2].x = rightPos[7].x;
					pos1[2].y = rightPos[7].y;
					pos1[3].x = rightPos[8].x;
					pos1[3].y = rightPos[8].y;
					if (bDrawACol == true)
					{
						TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
						DrawColDensity(pos1, 4, false, 1.0f);
					}
					else
					{
						DrawColCJDensity(pos1, 4, this.m_fDensityDeltX, this.m_fDensityDeltY, null);
					}
					// Second hoop: the rectangle of the horizontal strip, through corners 10, 11,
					// 4 and 5.
					pos1[0].x = rightPos[10].x;
					pos1[0].y = rightPos[10].y;
					pos1[1].x = rightPos[11].x;
					pos1[1].y = rightPos[11].y;
					pos1[2].x = rightPos[4].x;
					pos1[2].y = rightPos[4].y;
					pos1[3].x = rightPos[5].x;
					pos1[3].y = rightPos[5].y;
					if (bDrawACol == true)
					{
						TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
						DrawColDensity(pos1, 4, false, 1.0f);
					}
					else
					{
						DrawColCJDensity(pos1, 4, this.m_fDensityDeltX, this.m_fDensityDeltY, null);
					}
				}
			}
		}

		/// <summary>
		/// Plan-view form for a single point list: adds the offsets to the first numpos points of
		/// pos in place, changing the caller's array, then draws with ratio 1/fCJRatio; a null
		/// array draws nothing.
		/// </summary>
		public static void DrawColCJDensity(TCoord[] pos, short numpos, float fDensityDeltX, float fDensityDeltY, bool[] bHorn = null)
		{
			if (pos == null)
			{
				return;
			}
			short i1;
			for (i1 = 0; i1 < numpos; i1++)
			{
				pos[i1].x += fDensityDeltX;
				pos[i1].y += fDensityDeltY;
			}
			float fRatio = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
			DrawColDensity(pos, numpos, false, fRatio, bHorn);//平面加密箍暗柱
		}

		/// <summary>
		/// Pair form: shifts both arrays in place by the same offsets and passes them, with ratio
		/// 1/fCJRatio, to the four-argument DrawColDensity; if either array is null nothing is
		/// drawn.
		/// </summary>
		public static void DrawColCJDensity(TCoord[] pos11, TCoord[] pos22, short numpos, float fDensityDeltX, float fDensityDeltY)
		{
			if (pos11 == null || pos22 == null)
			{
				return;
			}
			short i1;
			for (i1 = 0; i1 < numpos; i1++)
			{
				pos11[i1].x += fDensityDeltX;
				pos11[i1].y += fDensityDeltY;
				pos22[i1].x += fDensityDeltX;
				pos22[i1].y += fDensityDeltY;
			}
			float fRatio = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
			DrawColDensity(pos11, pos22, numpos, fRatio);
		}
	}
}
