/*
 * Draws the reinforcement of a T-shaped boundary column section on the canvas: corner and
 * intermediate longitudinal bars as donuts, plus cross ties and two closed hoops. With bDrawACol
 * these go onto the bar and tie drawing layers; otherwise they go into the scaled detail drawing
 * through DrawColCJDensity. Ten corner points of the T are built in user units from B, H, B1, H1
 * and T2, inset by cover plus bar radius, and converted once by UserToDevice. Every later bar and
 * tie position is interpolated from those device points. When the quantity window is active, steel
 * and tie settings are read from Cell[0] and Cell[1] and pushed to the canvas before the matching
 * drawing calls.
 */
using System;
using GsNetTools;
using GsNetObjects;
using PrivoNiaTools;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PrivoNia
{
	public partial class TGBACol
	{
		//--------------------------------------------------------------------
		//  方法
		//--------------------------------------------------------------------
		public void ShowTFHDensity(bool bDrawACol, bool bHollowCornerSteel, bool bSym)
		{
			// bSym mirrors the flange offset by replacing T2 with H1 - T2 - B. Applying the same
			// formula twice gives back the original value, so the identical statement at the end
			// of the method restores the field.
			if( bSym )
				T2 = H1 - T2 - B;

			if( bDrawACol)
				TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");

			// fRatio scales device-size offsets: 1 for the main drawing and 1/fCJRatio for the
			// detail drawing.
			float fRatio=(float)1.0;
			if(! bDrawACol)
				fRatio= (float)( 1.0/TGsGlobal.WStates.ShowParameter.fCJRatio);   // CJ图纸比一般图大

			// Extra shift added to one tie offset in the detail drawing. On a rotated canvas it is
			// derived from the canvas proportion instead of being the fixed 0.175.
			float fIntevalShitRatio=(float)0.175;
			if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot==1)
			{
				// 纵筋 横向旋转
				fIntevalShitRatio=(float)0.003*TGsGlobal.WStates.DrawWindow.CanvasWin.proportion*fRatio;
			}

			// temp holds the ten corner points of the inset T. tCoord is reused for single
			// two-point ties and for the two four-point hoops.
			TCoord[] temp=new TCoord[10];
			TCoord[] tCoord = new TCoord[4];
			float sitePeelRatioX;
			float sitePeelRatioY;
			float xTemp;
			float yTemp;
			float newH1;
			float newH;
			float newB;
			float newB1;
			float newT2;
			float steelDelta;
			float yDelta;  
			float fSieeRadius;
			short k;
			// p1, p2 and p3 flag whether the web end, the right flange end or the left flange end
			// coincides with a stretched corner. They can only become true when chBoundSameDensity
			// is 1.
			bool p1 = false;
			bool p2 = false; 
			bool p3 = false;

			if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity==1)
			{
				// This is the web end point. It matches a corner only if that corner's stretch
				// flag is positive and both coordinates lie within 0.001.
				xTemp = -(float)0.5*B;
				yTemp = -((float)1.0*H - (float)0.5*B1);
				for(k=0;k<m_oCornerNum;k++)
				{
					if (m_pchStretch[k]>0 &&
						Math.Abs(m_pCorner[k].x-xTemp)<(float)0.001 &&
						Math.Abs(m_pCorner[k].y-yTemp)<(float)0.001)
					{
						p1 = true;
						break;
					}
				}

				// This is the right flange end, T2 beyond the web face.
				xTemp = (float)0.5*B + T2;
				yTemp = -((float)0.5*B1);
				for(k=0;k<m_oCornerNum;k++)
				{
					if (m_pchStretch[k]>0 &&
						Math.Abs(m_pCorner[k].x-xTemp)<(float)0.001 &&
						Math.Abs(m_pCorner[k].y-yTemp)<(float)0.001)
					{
						p2 = true;
						break;
					}
				}

				// This is the left flange end, H1 - (B/2 + T2) from the web centre line.
				xTemp = -((float)1.0*H1-((float)0.5*B+T2));
				yTemp = ((float)0.5*B1);
				for(k=0;k<m_oCornerNum;k++)
				{
					if (m_pchStretch[k]>0 &&
						Math.Abs(m_pCorner[k].x-xTemp)<(float)0.001 &&
						Math.Abs(m_pCorner[k].y-yTemp)<(float)0.001)
					{
						p3 = true;
						break;
					}
				}
			}

			// These defaults are used unless the quantity window supplies values from the cells
			// below.
			sbyte m_chQCType	= 3;
			sbyte m_chQCGJType	= 3;
			short m_oQCMaxJgJ	= 100;

			//-----------------------------------------
			// use default--------------2011-9-13------
			//-----------------------------------------
			int mjj = 14;
			sbyte m_chMainSteelDia1  = (sbyte)mjj;
			sbyte m_chMainSteelDia2  = (sbyte)mjj;
			int mkk = 8;
			sbyte m_chQCDensityDiameter = (sbyte)mkk;
			sbyte m_chQCGJDiaOffset = (sbyte)mkk;

			//  修改纵筋时，取纵筋和拉筋的当前设置
			if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
			{
				// Cell[0] is the longitudinal steel cell. A single-steel cell gives one diameter,
				// with its sign dropped, for both sets. A plus-steel cell gives two diameters. A
				// multi-steel cell uses its second diameter only when its second count is
				// non-zero.
				TCell pCell = Cell[0];
				if (pCell != null)
				{
					if (pCell.GetCellType() == TCellKind.TCKST 
						|| pCell.GetCellType() == TCellKind.TCKPS  
						|| pCell.GetCellType() == TCellKind.TCKPSS )	// GS 钢丝对象处理 (2017.03.01)
					{
						if (pCell.GetCellType() == TCellKind.TCKST)
						{
							m_chMainSteelDia1 = m_chMainSteelDia2  = 
								Math.Abs(((TSteel)pCell).diameter);
							m_chQCType = ((TSteel)pCell).type;
						}
						else if (pCell.GetCellType() == TCellKind.TCKPS)
						{
							m_chMainSteelDia1 = ((TPlusSteel)pCell).diameter1;
							m_chMainSteelDia2 = ((TPlusSteel)pCell).diameter2;
							m_chQCType = ((TPlusSteel)pCell).type1;
						}
						else if (pCell.GetCellType() == TCellKind.TCKPSS)
						{
							m_chMainSteelDia1 = ((TPlusSteels)pCell).diameter[0];
							m_chQCType = ((TPlusSteels)pCell).type[0];

							if( ((TPlusSteels)pCell).number[1] != 0 )
								m_chMainSteelDia2 = ((TPlusSteels)pCell).diameter[1];
							else
								m_chMainSteelDia2 = m_chMainSteelDia1;
						}
					}
				}
			
				// Cell[1] is the tie cell. SizeToStates copies its values into
				// WStates.Parameter.Density, and the following lines read them from there.
				pCell = Cell[1];
				if(pCell != null && pCell.GetCellType() == TCellKind.TCKDENSITY)
				{
					pCell.SizeToStates();
					m_chQCGJType = TGsGlobal.WStates.Parameter.Density.type;
					m_chQCDensityDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
					m_chQCGJDiaOffset = TGsGlobal.WStates.Parameter.Density.diameter;
					m_oQCMaxJgJ = TGsGlobal.WStates.Parameter.Density.interval;

					// A negative count with a positive interval carries a separate tie diameter as
					// its magnitude; for example, a count of -6 gives an offset diameter of 6.
					if(((TDensity)pCell).number < 0 && ((TDensity)pCell).interval > 0)
						m_chQCGJDiaOffset = Math.Abs(((TDensity)pCell).number);

					// With chWallHornToDensity set, a negative count instead keeps the main tie
					// diameter and halves the maximum spacing, for example from 100 to 50.
					if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity==1 
						&& ((TDensity)pCell).number<0)
					{
						m_chQCGJDiaOffset = m_chQCDensityDiameter;
						m_oQCMaxJgJ /= (short)2.0;
					}
				}
			}

			// Nothing is drawn unless Cell[0] is one of the three steel kinds; in every other case
			// only the T2 mirror runs.
			if (Cell[0]!=null)
			{
				if(Cell[0].GetCellType() == TCellKind.TCKST 
					|| Cell[0].GetCellType() == TCellKind.TCKPS  
					|| Cell[0].GetCellType()==TCellKind.TCKPSS )	// GS 钢丝对象处理 (2017.03.01)
				{
					// The inset from the outline to a bar centre is half the bar width plus the
					// tie width plus the cover. The integer show parameters are scaled by 0.00001.
					steelDelta =((float)0.5*TGsGlobal.WStates.ShowParameter.chAColSteelWide 
						+  TGsGlobal.WStates.ShowParameter.chAColDensityWide 
						+  TGsGlobal.WStates.ShowParameter.chWallProtect)*(float)0.00001;

					yDelta	   =((float)0.5*TGsGlobal.WStates.ShowParameter.chAColDensityWide 
						+ TGsGlobal.WStates.ShowParameter.chWallProtect)*(float)0.00001;
							
					// fSieeRadius is that inset in user units (divided by scaler).
					// fSieeRadiusShowRatio leaves out the bar half-width and is applied in device
					// units after conversion.
					fSieeRadius = steelDelta*TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/scaler*fRatio;
					float fSieeRadiusShowRatio=yDelta*TGsGlobal.WStates.DrawWindow.CanvasWin.proportion*fRatio;
					float fColSteelWide=(float)((0.000005)*(float)(TGsGlobal.WStates.ShowParameter.chAColSteelWide));  // 暗柱箍筋半径 （纵筋半径相同）

					// Each outer dimension shrinks by the inset on both sides. T2 is not shrunk.
					newB =B  -(float)2.0*fSieeRadius;
					newH =H  -(float)2.0*fSieeRadius;
					newB1=B1 -(float)2.0*fSieeRadius;
					newH1=H1 -(float)2.0*fSieeRadius;
					newT2=T2;

					// Points 1-2 close the web end. Points 0, 3, 6 and 7 lie on the web faces at
					// the flange edges. Points 4-5 close the right flange end and points 8-9 the
					// left one. The web spans x = ±newB/2 and the flange spans y = ±newB1/2.
					temp[0].x = (float)-0.5*newB;
					temp[0].y = (float)-0.5*newB1;
					temp[1].x = (float)-0.5*newB;
					temp[1].y = -(newH -(float)0.5*newB1);
					temp[2].x = (float)0.5*newB;
					temp[2].y = -(newH -(float)0.5*newB1);
					temp[3].x = (float)0.5*newB;
					temp[3].y = (float)-0.5*newB1;
					temp[4].x = (float)0.5*newB + newT2;
					temp[4].y = (float)-0.5*newB1;   
					temp[5].x = (float)0.5*newB + newT2;
					temp[5].y = (float)0.5*newB1; 
					temp[6].x = (float)0.5*newB;
					temp[6].y = (float)0.5*newB1;
					temp[7].x = (float)-0.5*newB;
					temp[7].y = (float)0.5*newB1;
					temp[8].x = -(newH1 -newT2
						- (float)0.5*newB);
					temp[8].y = (float)0.5*newB1;
					temp[9].x = -(newH1 -newT2
						-(float)0.5*newB);
					temp[9].y = (float)-0.5*newB1;

					// The bars at a stretched end move outward by the full user-unit inset here.
					// After conversion they move back by the device-unit fSieeRadiusShowRatio.
					if (p1)
					{
						temp[1].y-=fSieeRadius;
						temp[2].y-=fSieeRadius;
					}
					if (p2)
					{
						temp[4].x+=fSieeRadius;
						temp[5].x+=fSieeRadius;
					}
					if (p3)
					{
						temp[8].x-=fSieeRadius;
						temp[9].x-=fSieeRadius;
					}

					// All later spacings are computed from these converted points, so this
					// conversion must come before any of them.
					for(k=0; k<10; k++)
					{
						UserToDevice(temp[k].x, temp[k].y, out xTemp, out yTemp);
						temp[k].x=xTemp;
						temp[k].y=yTemp;
					}					

					if (p1)
					{
						temp[1].y+=fSieeRadiusShowRatio;
						temp[2].y+=fSieeRadiusShowRatio;
					}
					if (p2)
					{
						temp[4].x-=fSieeRadiusShowRatio;
						temp[5].x-=fSieeRadiusShowRatio;
					}
					if (p3)
					{
						temp[8].x+=fSieeRadiusShowRatio;
						temp[9].x+=fSieeRadiusShowRatio;
					}

					// The ten corner bars use the first diameter. The block below switches the
					// quantity window to the second diameter and the offset tie diameter for
					// everything drawn after it.
					if(bDrawACol)
					{
						if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
							TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(m_chQCType, m_chMainSteelDia1);   // 修改纵筋

						for(k = 0; k < 10; k ++)
						{
							TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, (float)fColSteelWide,
								temp[k].x, temp[k].y, bHollowCornerSteel);
						}
					}

					if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(m_chQCType, m_chMainSteelDia2);   // 修改纵筋
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(m_chQCGJType, m_chQCGJDiaOffset,
							m_oQCMaxJgJ, m_oQCMaxJgJ);   // 修改拉筋
					}

					// Bar counts across the web follow these thresholds: B below 0.29 gives 2
					// (corners only), below 0.41 gives 3, below 0.71 gives 4, otherwise 5. For
					// example, B = 0.5 gives 4, which means 2 intermediate bars on each row.
					short xSteelNum;
					// 计算x方向纵筋数目
					if (B < 0.29)
						xSteelNum = (short)2;
					else if (B < 0.41)
						xSteelNum = (short)3;
					else if (B < 0.71)
						xSteelNum = (short)4;
					else
						xSteelNum = (short)5;

					// 画水平方向拉筋
					if (xSteelNum > 2)
					{
						// The two end bars already exist, so only n - 2 positions are stored.
						short steelNum = (short)(xSteelNum - 2);
						TCoord[] tCoord1 = new TCoord[(int)steelNum];
						TCoord[] tCoord2 = new TCoord[(int)steelNum];

						if (tCoord1 != null && tCoord2 != null)
						{
							// newH is reused as the signed step (temp[2].x - temp[1].x)/(n - 1).
							// With n = 4 the bars sit at 1/3 and 2/3 of the span, paired on the
							// web end row and on the row through temp[7].
							newH=(temp[2].x - temp[1].x)/(xSteelNum-1.0f);

							xTemp = temp[1].x;
							yTemp = temp[1].y;
							sitePeelRatioX = temp[7].x;
							sitePeelRatioY = temp[7].y;
							for (k=0; k<xSteelNum - 2; k++)  
							{
								xTemp+=newH;
								sitePeelRatioX+=newH;

								if(bDrawACol)
								{
									// The bar layer is reselected here because ties drawn earlier
									// may have left the tie layer active.
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, (float)fColSteelWide,
										xTemp, yTemp, false);  // 上下方向
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, (float)fColSteelWide,
										sitePeelRatioX, sitePeelRatioY, false);  // 上下方向
								}

								// Ties are only collected when B exceeds 0.34, or when both
								// m_chYSBY and chStraitDensityForWide300 are 1. For B between 0.29
								// and 0.34 the middle bar is otherwise drawn without a tie.
								if (B > 0.34 || (m_chYSBY == 1 
									&& TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
								{
									tCoord1[k].x=xTemp;
									tCoord1[k].y=yTemp;
									tCoord2[k].x=sitePeelRatioX;
									tCoord2[k].y=sitePeelRatioY;
								}
							}

							if (B > 0.34 ||
								(m_chYSBY == 1 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
							{
								if (bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(tCoord1, tCoord2, steelNum,(float)(1.0));	// 上下方向
									//----内存释放-----2010-1-15
									tCoord1	 = null;
									tCoord2	 = null;
								}
								else
								{
									// In the detail drawing this set is shifted by the extra
									// offset in y. The set across the flange below is shifted in
									// x.
									DrawColCJDensity(tCoord1, tCoord2, steelNum, 
										m_fDensityDeltX, m_fDensityDeltY + fIntevalShitRatio);
									//----内存释放-----2010-1-15
									tCoord1	 = null;
									tCoord2	 = null;
								}
							}
						}
					}

					// The same thresholds as for B are applied to the flange depth B1.
					short ySteelNum;
					// 计算y方向纵筋数目
					if (B1 < 0.29)
						ySteelNum = (short)2;
					else if (B1 < 0.41)
						ySteelNum = (short)3;
					else if (B1 < 0.71)
						ySteelNum = (short)4;
					else
						ySteelNum = (short)5;

					// 画竖向拉筋
					if (ySteelNum > 2)
					{
						short steelNum = (short)(ySteelNum - 2);
						TCoord[] tCoord1 = new TCoord[(int)steelNum];
						TCoord[] tCoord2 = new TCoord[(int)steelNum];

						if (tCoord1 != null && tCoord2 != null)
						{
							// The step runs along the flange depth between the left-end points.
							// Each pair has one bar at the left end and one at the right end
							// (temp[4]).
							newH=(temp[8].y - temp[9].y)/(ySteelNum-1.0f);   // 类似一般柱子处理

							xTemp = temp[9].x;
							yTemp = temp[9].y;
							sitePeelRatioX = temp[4].x;
							sitePeelRatioY = temp[4].y;
							for (k=0; k<(ySteelNum - 2); k++)  
							{
								yTemp+=newH;
								sitePeelRatioY+=newH;

								if(bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, (float)fColSteelWide,
										xTemp, yTemp, false);
									TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, (float)fColSteelWide,
										sitePeelRatioX, sitePeelRatioY, false);
								}

								if (B1 > 0.34 || (m_chYSBY == 1 
									&& TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
								{
									// These ties are stored from the right end to the left end.
									tCoord1[k].x=sitePeelRatioX;
									tCoord1[k].y=sitePeelRatioY;
									tCoord2[k].x=xTemp;
									tCoord2[k].y=yTemp;
								}
							}

							if (B1 > 0.34 || (m_chYSBY == 1
								&& TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
							{
								if (bDrawACol)
								{
									TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
									DrawColDensity(tCoord1,tCoord2, steelNum,(float)(1.0));	// 内部钢筋特殊处里
									//----内存释放-----2010-1-15
									tCoord1	 = null;
									tCoord2	 = null;
								}
								else
								{
									DrawColCJDensity(tCoord1, tCoord2, steelNum, 
										m_fDensityDeltX + fIntevalShitRatio, m_fDensityDeltY);
									//----内存释放-----2010-1-15
									tCoord1	 = null;
									tCoord2	 = null;
								}
							}
						}
					}

					// 计算肢部筋数目
					Cell[0].SizeToStates();
					// The bars left for the three limbs are half the cell total minus both width
					// counts minus one. For example, a total of 40 with width counts 4 and 3
					// leaves 40/2 - 4 - 3 - 1 = 12. The result overwrites xSteelNum.
					if (Cell[0].GetCellType() == TCellKind.TCKST)
						xSteelNum = (short)(Math.Abs(TGsGlobal.WStates.Parameter.Steel.number)/2-xSteelNum-ySteelNum-1);		
					else if (Cell[0].GetCellType() == TCellKind.TCKPS)
						xSteelNum =  (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1 
							+ TGsGlobal.WStates.Parameter.PlusSteel.number2)/2-xSteelNum-ySteelNum-1);
					else
						xSteelNum =  (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum()/2-xSteelNum-ySteelNum-1);  // GS 多钢筋对象修改纵筋时，也修改暗柱钢筋

					if (xSteelNum > 0)
					{
						// The maximum bar spacing is an integer setting scaled by 0.001. When
						// m_chYSBY is 1 the other limit is used instead.
						float fManualSteelDist = (float)0.001 * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
						if (m_chYSBY == 1)
							fManualSteelDist = (float)0.001 *
								TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;

						short nTempHSteel;
						short nTempSSteel;
						short nTempXSteel;

						// Each limb gets a minimum count of (length - 0.015)/spacing + 0.99 - 1,
						// truncated. For example, a 0.6 web segment at 0.2 spacing gives 2.915, so
						// 2. Negative results become 0. The segments are the web (H - B1), the
						// right flange (T2) and the left flange (H1 - B - T2).
						if ((nTempXSteel = (short)((H-B1-(float)0.015)/fManualSteelDist+(float)0.99-1)) < 0)
							nTempXSteel = 0;
						if ((nTempSSteel = (short)((T2-(float)0.015)/fManualSteelDist+(float)0.99-1)) < 0)
							nTempSSteel = 0;
						if ((nTempHSteel = (short)((H1-B-T2-(float)0.015)/fManualSteelDist+(float)0.99-1)) < 0)
							nTempHSteel = 0;
							
						short ySteelNum1;
						short ySteelNum2;
						short xSteelNum1;

						// If the remainder covers all three minima, they are set aside, the
						// surplus is split by length, and the minima are added back. Otherwise the
						// whole remainder is split by length and no minimum is kept.
						if (xSteelNum >= (nTempXSteel + nTempSSteel + nTempHSteel))
						{
							xSteelNum -= (short)(nTempXSteel + nTempSSteel + nTempHSteel);
							// Example: a surplus of 8 with H - B1 = 0.6, H1 - B = 0.9 and T2 =
							// 0.3. The web gets 8*0.6/1.5 + 0.7 = 3.9, so 3. The right flange gets
							// 5*0.3/0.9 + 0.5 = 2.17, so 2. The left flange takes the remaining 3.
							ySteelNum1 = (short)(xSteelNum*(H - B1)/(H - B1 + H1 - B) + (float)0.7);
							ySteelNum2 = (short)((xSteelNum - ySteelNum1)*T2/(H1 - B) + (float)0.5);
							xSteelNum1 = (short)(xSteelNum - ySteelNum1 - ySteelNum2);
							ySteelNum1 += nTempXSteel;
							ySteelNum2 += nTempSSteel;
							xSteelNum1 += nTempHSteel;
						}
						else
						{
							ySteelNum1 = (short)(xSteelNum*(H - B1)/(H - B1 + H1 - B) + (float)0.7);
							ySteelNum2 = (short)((xSteelNum - ySteelNum1)*T2/(H1 - B) + (float)0.5);
							xSteelNum1 = (short)(xSteelNum - ySteelNum1 - ySteelNum2);
						}

						// 画竖向拉筋
						
						if (ySteelNum1 > 0)
						{
							short steelNum = ySteelNum1;
							TCoord[] tCoord1 = new TCoord[(int)steelNum];
							TCoord[] tCoord2 = new TCoord[(int)steelNum];

							if (tCoord1 != null && tCoord2 != null)
							{
								// Web-side bars are placed at equal steps between the web end
								// (temp[1]) and the flange edge (temp[0]). The span is divided by
								// n + 1 because both end points already hold bars.
								newH=(temp[0].y - temp[1].y)/(ySteelNum1 + (float)1.0);

								xTemp = temp[1].x;
								yTemp = temp[1].y;
								sitePeelRatioX = temp[2].x;
								sitePeelRatioY = temp[2].y;

								bool flag = false;
								bool flagExceedMaxDensity = false;
								// When m_chYSBY is -1 and twice the signed step exceeds
								// fNoDensityMaxDist * scaler, every pair must be tied.
								if (m_chYSBY == -1 && (float)2.0*newH 
									> TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist*scaler)
								{
									flagExceedMaxDensity = true;
								}

								for (k=0; k<ySteelNum1; k++)  // ySteelNum1 + up * 2 = xSteelNum
								{
									yTemp+=newH;
									sitePeelRatioY+=newH;
									
									if(bDrawACol)
									{
										// The bar layer is reselected on each pass because a tie
										// drawn in the previous pass switched to the tie layer.
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, fColSteelWide,
											xTemp, yTemp, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, fColSteelWide,
											sitePeelRatioX, sitePeelRatioY, false);
									}

									// In the default mode flag alternates, so the first pair is
									// skipped and every second pair after it gets its own tie
									// drawn at once. When m_chYSBY >= 1 or the spacing limit is
									// exceeded, every pair is stored instead and drawn as one
									// batch after the loop.
									if (flag || m_chYSBY >= 1 || flagExceedMaxDensity)   			  // yes
									{
										if( m_chYSBY >= 1 || flagExceedMaxDensity )
										{
											tCoord1[k].x = sitePeelRatioX;
											tCoord1[k].y = sitePeelRatioY;
											tCoord2[k].x = xTemp;
											tCoord2[k].y = yTemp;
										}
										else
										{
											// Only the first two entries of tCoord are used here,
											// forming a single tie across the web.
											tCoord[0].x = xTemp;
											tCoord[0].y = yTemp;
											tCoord[1].x = sitePeelRatioX;
											tCoord[1].y = sitePeelRatioY;

											if (bDrawACol)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(tCoord, 2, false, (float)(1.0), null);
											}
											else
											{
												DrawColCJDensity(tCoord, 2, 
													m_fDensityDeltX + fIntevalShitRatio,
													m_fDensityDeltY, null);
											}
										}
										flag=false;
									}
									else    				// no
									{ 
										flag = true; // 符合要求
									}
								}

								if(m_chYSBY >= 1 || flagExceedMaxDensity)
								{
									if (bDrawACol)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(tCoord1, tCoord2, steelNum, (float)(1.0));	// 内部钢筋特殊处里
										//----内存释放-----2010-1-15
										tCoord1	 = null;
										tCoord2	 = null;
									}
									else
									{
										DrawColCJDensity(tCoord1,tCoord2, steelNum,
											m_fDensityDeltX + fIntevalShitRatio, m_fDensityDeltY);
										//----内存释放-----2010-1-15
										tCoord1	 = null;
										tCoord2	 = null;
									}
								}
							}
						}

						// 画水平拉筋
						if (ySteelNum2 > 0)
						{
							short steelNum = ySteelNum2;
							TCoord[] tCoord1 = new TCoord[(int)steelNum];
							TCoord[] tCoord2 = new TCoord[(int)steelNum];

							if (tCoord1 != null && tCoord2 != null)
							{
								// Right flange bars step by (temp[4].x - temp[3].x)/(n + 1). They
								// are placed from the flange end pair (temp[5], temp[4]) towards
								// the web.
								newH = (temp[4].x - temp[3].x)/(ySteelNum2 + (float)1.0);

								xTemp = temp[5].x;
								yTemp = temp[5].y;
								sitePeelRatioX = temp[4].x;
								sitePeelRatioY = temp[4].y;

								bool flag = false;
								bool flagExceedMaxDensity = false;
								if (m_chYSBY == -1 && (float)2.0*newH 
									> TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist*scaler)
								{
									flagExceedMaxDensity = true;
								}

								for (k=0; k<ySteelNum2; k++)  // ySteelNum2 + side*2 = xSteelNum
								{
									xTemp-=newH;
									sitePeelRatioX-=newH;
									
									if(bDrawACol)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, fColSteelWide,
											xTemp, yTemp, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, fColSteelWide,
											sitePeelRatioX, sitePeelRatioY, false);
									}

									if (flag || m_chYSBY >= 1 || flagExceedMaxDensity)   // yes
									{
										if( m_chYSBY >= 1 || flagExceedMaxDensity )
										{
											tCoord1[k].x = xTemp;
											tCoord1[k].y = yTemp;
											tCoord2[k].x = sitePeelRatioX;
											tCoord2[k].y = sitePeelRatioY;
										}
										else
										{
											tCoord[0].x = xTemp;
											tCoord[0].y = yTemp;
											tCoord[1].x = sitePeelRatioX;
											tCoord[1].y = sitePeelRatioY;

											if (bDrawACol)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(tCoord, 2, false, (float)(1.0), null);
											}
											else
											{
												// Ties along the flange shift in y in the detail
												// drawing, unlike the web ties, which shift in x.
												DrawColCJDensity(tCoord, 2, m_fDensityDeltX,
													m_fDensityDeltY + fIntevalShitRatio, null);
											}
										}
										flag=false;
										}
										else    				// no
									{ 
										flag = true; // 符合要求
									}
								}

								if(m_chYSBY >= 1 || flagExceedMaxDensity)
								{
									if (bDrawACol)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(tCoord1, tCoord2, steelNum, (float)(1.0));	// 内部钢筋特殊处里		
										//----内存释放-----2010-1-15
										tCoord1	 = null;
										tCoord2	 = null;
									}
									else
									{
										DrawColCJDensity(tCoord1, tCoord2, steelNum, 
											m_fDensityDeltX, m_fDensityDeltY + fIntevalShitRatio);
										//----内存释放-----2010-1-15
										tCoord1	 = null;
										tCoord2	 = null;
									}
								}
							}
						}

						// 横向内部筋
						if (xSteelNum1 > 0)
						{
							short steelNum = xSteelNum1;
							TCoord[] tCoord1 = new TCoord[(int)steelNum];
							TCoord[] tCoord2 = new TCoord[(int)steelNum];

							if (tCoord1 != null && tCoord2 != null)
							{
								// Left flange bars step from the end pair (temp[8], temp[9])
								// towards the web face at temp[7].
								newH=(temp[7].x - temp[8].x)/(xSteelNum1 + (float)1.0);

								xTemp = temp[8].x;
								yTemp = temp[8].y;
								sitePeelRatioX = temp[9].x;
								sitePeelRatioY = temp[9].y;

								bool flagExceedMaxDensity = false;
								if (m_chYSBY == -1 && (float)2.0*newH 
									> TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist*scaler)
								{
									flagExceedMaxDensity = true;
								}

								bool flag = false;
								for (k=0; k<xSteelNum1; k++)  // xSteelNum1 + up * 2 = xSteelNum
								{
									xTemp+=newH;
									sitePeelRatioX+=newH;
									
									if(bDrawACol)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, fColSteelWide,
											xTemp, yTemp, false);
										TGsGlobal.WStates.DrawWindow.CanvasWin.Donut((float)0.0, fColSteelWide,
											sitePeelRatioX, sitePeelRatioY, false);
									}

									if (flag || m_chYSBY >= 1 || flagExceedMaxDensity)   			  // yes
									{
										if( m_chYSBY >= 1 || flagExceedMaxDensity )
										{
											tCoord1[k].x = sitePeelRatioX;
											tCoord1[k].y = sitePeelRatioY;
											tCoord2[k].x = xTemp;
											tCoord2[k].y = yTemp;
										}
										else
										{
											tCoord[0].x = xTemp;
											tCoord[0].y = yTemp;
											tCoord[1].x = sitePeelRatioX;
											tCoord[1].y = sitePeelRatioY;

											if (bDrawACol)
											{
												TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
												DrawColDensity(tCoord, 2, false, (float)(1.0), null);
											}
											else
											{
												DrawColCJDensity(tCoord, 2, m_fDensityDeltX, 
													m_fDensityDeltY + fIntevalShitRatio, null);
											}
										}
										flag=false;
									}
									else    				// no
									{ 
										flag = true; // 符合要求
									}
								}

								if(m_chYSBY >= 1 || flagExceedMaxDensity)
								{
									if (bDrawACol)
									{
										TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
										DrawColDensity(tCoord1, tCoord2,steelNum, (float)(1.0));	// 内部钢筋特殊处里
										//----内存释放-----2010-1-15
										tCoord1	 = null;
										tCoord2	 = null;
									}
									else
									{
										DrawColCJDensity(tCoord1, tCoord2, steelNum,
											m_fDensityDeltX, m_fDensityDeltY + fIntevalShitRatio);
										//----内存释放-----2010-1-15
										tCoord1	 = null;
										tCoord2	 = null;
									}
								}
							}
						}
					}

					// 修改拉筋时，修改截面处和暗柱内部暗柱拉筋
					if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)		
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(m_chQCGJType, m_chQCDensityDiameter,
							m_oQCMaxJgJ, m_oQCMaxJgJ);   // 修改拉筋

					// 临界截面拉筋
					tCoord[0].x = temp[1].x;
					// The block above switches the quantity window back to the main tie diameter,
					// not the offset one, before the hoops are drawn. The first hoop runs through
					// points 1, 2, 6 and 7, enclosing the web from its end through the full flange
					// depth.
					tCoord[0].y = temp[1].y;
					tCoord[1].x = temp[2].x;
					tCoord[1].y = temp[2].y;
					tCoord[2].x = temp[6].x;
					tCoord[2].y = temp[6].y;
					tCoord[3].x = temp[7].x;
					tCoord[3].y = temp[7].y;

					if (bDrawACol)
					{
						TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
						DrawColDensity(tCoord, (short)4, false, (float)(1.0), null);
					}
					else
					{
						// The web hoop in the detail drawing is shifted by half the extra offset
						// in the opposite y direction.
						DrawColCJDensity(tCoord, 4, m_fDensityDeltX, 
							m_fDensityDeltY - (float)0.5 * fIntevalShitRatio, null);
					}

					// The second hoop runs through points 8, 9, 4 and 5, enclosing the whole
					// flange from end to end.
					tCoord[0].x = temp[8].x;
					tCoord[0].y = temp[8].y;
					tCoord[1].x = temp[9].x;
					tCoord[1].y = temp[9].y;
					tCoord[2].x = temp[4].x;
					tCoord[2].y = temp[4].y;
					tCoord[3].x = temp[5].x;
					tCoord[3].y = temp[5].y;

					if (bDrawACol)
					{
						TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
						DrawColDensity(tCoord, (short)4, false, (float)(1.0), null);
					}
					else
					{
						DrawColCJDensity(tCoord, 4,  
							m_fDensityDeltX, m_fDensityDeltY, null);
					}
				}
			}

			// This applies the same mirror again, which restores the caller's T2.
			if( bSym )
				T2 = H1 - T2 - B;
		}
	}
}
