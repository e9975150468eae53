/*
 * Draws column tie (stirrup) symbols and collects and checks column outline geometry for dimension
 * marks and overlap tests. DrawColDensity turns a tie's points into canvas lines, arcs or a
 * polyline, with hooks sized from display parameters. InsertXY and InsertXYForWallSize rotate a
 * column's local outline into place and add the positions of outline corners lying near a
 * dimension axis to a shared coordinate list. InsertXYForWallSize uses InStretch to drop some of
 * these corners. CJOverLap switches the shared canvas into a rotated, reduced-proportion state,
 * runs the per-type overlap test, then restores the canvas, so those tests must only be called
 * through it.
 */
using System;
using PrivoNiaTools;

namespace PrivoNia
{
    public partial class TGBACol
    {
		/// <summary>
		/// The sign of numpos chooses the drawing: 2 draws a two-point tie with its hooks, -2 draws
		/// arcs and straight segments between two points, and any other positive count draws a
		/// closed polyline with a hook at each end. A negative count other than -2 draws nothing.
		/// </summary>
		public static void DrawColDensity(TCoord[] pos, Int16 numpos, bool bSmall = false, Single fScale = 1f, bool[] bHorn = null)
		{
			if (pos == null)
			{
				return;
			}
			//色块大样图
			if ((TGsGlobal.WStates.DrawWindow.CanvasWin).m_chQuantWin == 1)
			{
				// The quantity window draws its own simplified tie and skips everything below.
				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawADensity(pos, numpos);
				return;
			}
			if ((TGsGlobal.WStates.DrawWindow.CanvasWin).m_pView==null)
			{
				return;
			}
			
			// With chSPullSteel set, a two-point tie is sent to the -2 arc-and-segment branch;
			// otherwise -2 is sent to the 2 branch. So the switch, not the caller's sign, decides
			// how a two-point tie is drawn.
			if (TGsGlobal.WStates.ShowParameter.chSPullSteel == 1)
			{
				if (numpos == 2)
				{
					numpos = (short)(-(int)numpos);
				}
			}
			else
			{
				if (numpos == -2)
				{
					numpos = (Int16)(-(int)numpos);
				}
			}
			
			//施工图
			Single fDelx, fDely, fAngle, temp, angle;
			Single xx1, yy1, xx2, yy2, fW, fLen;
			Int16 i;
			// Half the sum of the steel and tie widths, scaled by canvas proportion and fScale;
			// used as the offset of each drawn line from the point path.
			Single fWTick = (TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide) *0.5f*1e-5f 
				* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fScale;
			
			// Direction in degrees from the first to the second point. It is read before the
			// branches, so pos must hold at least two points.
			temp = TGsGlobal.GetAngle(pos[0].x, pos[0].y, pos[1].x, pos[1].y);
			if (numpos == 2)
			{
				Single dwx1, dwy1;
				fW = fWTick * 2;
				angle = 3.1415925f * temp / 180;
				fDely = (Single)Math.Sin(angle);
				fDelx = (Single)Math.Cos(angle);

				Single fDxx, fDyy;
				fDxx = fWTick * fDely;
				fDyy = fWTick * fDelx;
				Single posX11, posY11, posX22, posY22;
				// (sin, -cos) is the direction rotated by -90°, so these endpoints sit fWTick to
				// the right of the pos[0]→pos[1] line.
				posX11 = pos[0].x+fWTick*fDely;
				posY11 = pos[0].y-fWTick*fDelx;
				posX22 = pos[1].x+fWTick*fDely;
				posY22 = pos[1].y-fWTick*fDelx;

				// Hook length from chArcHookLen, scaled by the same 1e-5 × proportion × fScale
				// factor as the widths.
				fLen = TGsGlobal.WStates.ShowParameter.chArcHookLen * 0.001f * 0.01f 
					* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion*fScale ;
				dwx1 = fLen*fDely;
				dwy1 = fLen*fDelx;

				
				if (TGsGlobal.WStates.ShowParameter.ch135Hook == 0)
				{
					// Subtracting twice the offset moves the points to fWTick on the left side, so
					// the tie is drawn as two parallel lines around the path.
					xx1 = posX11 - 2 * fDxx;
					yy1 = posY11 + 2 * fDyy;
					xx2 = posX22 - 2 * fDxx;
					yy2 = posY22 + 2 * fDyy;
					// With the wall-section mark on, the straight hooks are shortened to 0.6 of
					// fLen.
					if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.PBLine(temp, fW, xx1 + 0.6f * dwy1, yy1 + 0.6f * dwx1, xx1, yy1,
							posX11, posY11, posX22, posY22, xx2, yy2, xx2 - 0.6f * dwy1, yy2 - 0.6f * dwx1, 1);
					}
					else
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.PBLine(temp, fW, xx1 + dwy1, yy1 + dwx1, xx1, yy1,
							posX11, posY11, posX22, posY22, xx2, yy2, xx2 - dwy1, yy2 - dwx1, 1);
					}
				}
				else //光面135度钩
				{
					// The 135° hook starts at temp+135, wrapped into [0, 360). Example: temp=300
					// gives 435, then 75.
					fAngle = temp + 135;
					if (fAngle >= 360)
					{
						fAngle = fAngle - 360;
					}
					angle = fAngle * 3.1415925f / 180;
					fDelx = fWTick * (Single)Math.Cos(angle);
					fDely = fWTick * (Single)Math.Sin(angle);
					xx1 = pos[0].x + fDelx;
					yy1 = pos[0].y + fDely;
					// Using (fDely, -fDelx) rotates the temp+135 offset by -90°, placing the
					// second endpoint in the temp+45° direction from pos[1].
					xx2 = pos[1].x + fDely;
					yy2 = pos[1].y - fDelx;
					dwx1 = fLen * (Single)Math.Cos(angle);
					dwy1 = fLen * (Single)Math.Sin(angle);
					
					if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
					{
						// With the wall-section mark on, both the arc radius and the hook tips are
						// scaled by 0.85.
						TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, 135, 0.85f * fWTick, pos[0].x, pos[0].y);
						TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(temp - 90, 135, 0.85f * fWTick, pos[1].x, pos[1].y);
						TGsGlobal.WStates.DrawWindow.CanvasWin.Hook135PBLine(temp, fW, xx1 + 0.85f * dwy1, yy1 - 0.85f * dwx1, xx1, yy1,
							posX11, posY11, posX22, posY22, xx2, yy2, xx2 + 0.85f * dwx1, yy2 + 0.85f * dwy1, 1);
					}
					else
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, 135, fWTick, pos[0].x, pos[0].y);
						TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(temp - 90, 135, fWTick, pos[1].x, pos[1].y);
						TGsGlobal.WStates.DrawWindow.CanvasWin.Hook135PBLine(temp, fW, xx1 + dwy1, yy1 - dwx1, xx1, yy1,
							posX11, posY11, posX22, posY22, xx2, yy2, xx2 + dwx1, yy2 + dwy1, 1);
					}
				}
			}
			else if (numpos > 0)
			{
				// The fixed 250-element buffers cap the number of polygon points this branch can
				// take.
				TCoord[] pTempPos = new TCoord[250];
				Single[] fTempExt = new Single[250];
				
				for (i = 0; i < numpos; i++)
				{
					if (bSmall)
					{
						fTempExt[i] = 0.62f * fWTick;
					}
					else
					{
						fTempExt[i] = fWTick;
					}
					pTempPos[i].x = pos[i].x;
					pTempPos[i].y = pos[i].y;
				}
				// Offsets each corner of the copied points by its extension (0.62·fWTick for small
				// ties). The original pos stays untouched for the angle calculations below.
				TGsGlobal.WStates.GraphGroup.ModCornerForOutLen(numpos, ref pTempPos, fTempExt);

				// Layout: slots 0 and 1 are the start hook, slots 2..numpos+1 are the offset
				// corners, slot numpos+2 repeats the first corner to close the loop, and slots
				// numpos+3 and numpos+4 are the end hook. That gives numpos+5 points in all.
				TCoord[] pVarShowPos = new TCoord[Math.Abs(numpos) + 5];
				for (i = 0; i < numpos; i++)
				{			
					fTempExt[i] = fWTick;
					pVarShowPos[i + 2].x = pTempPos[i].x;
					pVarShowPos[i + 2].y = pTempPos[i].y;
				}
				pVarShowPos[numpos + 2].x = pTempPos[0].x;
				pVarShowPos[numpos + 2].y = pTempPos[0].y;

				// The start hook follows the direction from the first point to the last one.
				fAngle = TGsGlobal.GetAngle(
					pos[0].x, pos[0].y, pos[numpos - 1].x, pos[numpos - 1].y);
			
				angle = fAngle * 3.1415925f / 180;
				fDelx = (float)Math.Cos(angle);
				fDely = (float)Math.Sin(angle);
				// Multiplies the offset by 1 + tan(22.5°), about 1.414, so the hook stub is about
				// 1.414·fWTick long.
				fWTick += fWTick * (Single)Math.Tan(0.5f * 3.1415925f / 4);
			
				pVarShowPos[1].x = pVarShowPos[2].x + fWTick * fDelx;
				pVarShowPos[1].y = pVarShowPos[2].y + fWTick * fDely;

				fLen = (Single)(0.707f * TGsGlobal.WStates.ShowParameter.chZXHookLen * 0.001f * 0.01f 
							* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fScale);
				if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
				{
					fLen = 0.85f * fLen;
				}
				// The tip adds fLen along the direction and fLen along its -90° normal. That gives
				// a 45° tip of length fLen·√2; since fLen carries 0.707, the tip length is about
				// chZXHookLen scaled.
				pVarShowPos[0].x = pVarShowPos[1].x + fLen * fDelx + fLen * fDely;
				pVarShowPos[0].y = pVarShowPos[1].y + fLen * fDely - fLen * fDelx;


				// The end hook follows the first edge's direction (temp) and bends the other way,
				// using the +90° normal.
				angle = temp * 3.1415925f / 180;
				fDelx = (float)Math.Cos(angle);
				fDely = (float)Math.Sin(angle);
				pVarShowPos[numpos + 3].x = pVarShowPos[numpos + 2].x + fWTick * fDelx;
				pVarShowPos[numpos + 3].y = pVarShowPos[numpos + 2].y + fWTick * fDely;

				pVarShowPos[numpos + 4].x = pVarShowPos[numpos + 3].x + fLen * fDelx - fLen * fDely;
				pVarShowPos[numpos + 4].y = pVarShowPos[numpos + 3].y + fLen * fDely + fLen * fDelx;
				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawAPolyline(pVarShowPos, (Int16)(numpos + 5), 256);
			}
			else if (numpos == -2)
			{
				// -2 branch: the arcs are centred on the two points. The straight hook legs leave
				// the arc ends tangentially.
				fLen = TGsGlobal.WStates.ShowParameter.chArcHookLen * 0.001f * 0.01f 
					* TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fScale;
				fAngle = temp + 135;
				if (fAngle >= 360)
				{
					fAngle = fAngle - 360;
				}

				angle = fAngle * 3.1415925f / 180;
				fDelx = (Single)Math.Cos(angle);
				fDely = (Single)Math.Sin(angle);
				Single x1, y1, x2, y2, x3, y3;
				// Example: temp=0 gives fAngle=135, so (x1,y1) lies fWTick up and to the left of
				// pos[0], and the hook leg runs toward 45°.
				x1 = pos[0].x + fWTick*fDelx;
				y1 = pos[0].y + fWTick*fDely;
				if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
				{
					x2 = x1 + 0.85f * fLen * fDely;
					y2 = y1 - 0.85f * fLen * fDelx;
				}
				else
				{
					x2 = x1 + fLen * fDely;
					y2 = y1 - fLen * fDelx;
				}                
                TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x2, y2, x1, y1, 256);
				TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, 135, fWTick, pos[0].x, pos[0].y);

				fAngle = temp - 90;
				if (fAngle < 0.0)
				{
					fAngle += 360;
				}
				angle = fAngle * 3.1415925f / 180;
				fDelx = (Single)Math.Cos(angle);
				fDely = (Single)Math.Sin(angle);
				Single x11, y11, x22, y22;
				// Joins the point fWTick on the temp−90° side of pos[0] to the point fWTick on the
				// opposite side of pos[1].
				x11 = pos[0].x + fWTick*fDelx;
				y11 = pos[0].y + fWTick*fDely;
				x22 = pos[1].x - fWTick*fDelx;
				y22 = pos[1].y - fWTick*fDely;
				TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x11, y11, x22, y22, 256);

				fAngle = temp - 45;
				if (fAngle < 0.0)
				{
					fAngle += 360;
				}
				angle = fAngle * 3.1415925f / 180;
				fDelx = (Single)Math.Cos(angle);
				fDely = (Single)Math.Sin(angle);
				Single x33, y33;
				// The second hook starts on the arc at temp−45° around pos[1]. Its leg runs in the
				// temp−135° direction, the -90° normal of that angle.
				x33 = pos[1].x + fWTick*fDelx;
				y33 = pos[1].y + fWTick*fDely;
				if (TGsGlobal.WStates.ShowParameter.chWallSectMark == 1)
				{
					x3 = x33 + 0.85f * fLen * fDely;
					y3 = y33 - 0.85f * fLen * fDelx;
				}
				else
				{
					x3 = x33 + fLen * fDely;
					y3 = y33 - fLen * fDelx;
				}
				fAngle = temp - 90;
				if (fAngle < 0.0)
				{
					fAngle += 360;
				}
				// Both 135° arcs sweep from their start angle with radius fWTick.
				TGsGlobal.WStates.DrawWindow.CanvasWin.YHArc(fAngle, 135, fWTick, pos[1].x, pos[1].y);
				TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x33, y33, x3, y3, 256);
			}
		}

		/// <summary>
		/// Returns true. Any corner on an edge within 5° of the axis angle an, and closer than
		/// 2.1·fB to that axis through (xx0,yy0), has its along-axis position added to XY through
		/// GraphGroup.InsertXY, which updates oNumXY.
		/// </summary>
		public Boolean InsertXY(Single xx0, Single yy0, ref Int16 oNumXY, Single[] XY, Single an, Single ang, 
			Single x0, Single y0, Boolean flag, Single fB, SByte[] chFlags = null, SByte chFlag = 1)
		{
			// In wall-size mode, or when column sizes are not marked, the corner-list version
			// below takes over.
			if (TGsGlobal.WStates.GraphGroup.m_chFormWallSteelSize == 2
				|| TGsGlobal.WStates.ShowParameter.chMarkAColSize == 0)
			{
				return InsertXYForWallSize(xx0, yy0, ref oNumXY, XY, an, ang, x0, y0, flag, fB, chFlags, chFlag);
			}
			Single fCos = (Single)Math.Cos(an * 3.1415925f / 180);
			Single fSin = (Single)Math.Sin(an * 3.1415925f / 180);

			TCoord[] pos = new TCoord[250];
			TCoord[] postemp = new TCoord[250];
			Int16 i, k = 0;
			Single xx1, yy1, xx2, yy2, xxT, fP, fCs, fSn, fTemp, fExt;
			// Types 1 to 4 build the outline from B, H, B1, H1, T1 and T2, with 4, 6, 8 and 12
			// corners. Type 5 copies the stored corners. k is the corner count.
			if(type == 1)
			{
				pos[0].x = 0.5f * B;
				pos[0].y = 0.5f * H;
				pos[1].x = -0.5f * B;
				pos[1].y = 0.5f * H;
				pos[2].x = -0.5f * B;
				pos[2].y = -0.5f * H;
				pos[3].x = 0.5f * B;
				pos[3].y = -0.5f * H;
				k = 4;
			}
			else if ( type == 2 )
			{
				Single _fBX;
				Single _fBY;
				Single _B1;
				Single _H1;
				// flag swaps which pair of sizes forms the two arm lengths and which pair forms
				// the arm widths of the type 2 outline.
				if (flag == true )
				{
					_B1 = B1;
					_H1 = H1;
					_fBX = B;
					_fBY = H;
				}
				else
				{
					_fBX = B1;
					_fBY = H1;
					_B1 = B;
					_H1 = H;
				}
				pos[0].x = -0.5f * _fBX;
				pos[0].y = -0.5f * _B1;
				pos[1].x = _H1 - 0.5f * _fBX;
				pos[1].y = -0.5f * _B1;
				pos[2].x = _H1 - 0.5f * _fBX;
				pos[2].y = 0.5f * _B1;
				pos[3].x = 0.5f * _fBX;
				pos[3].y = 0.5f * _B1;
				pos[4].x = 0.5f * _fBX;
				pos[4].y = _fBY - 0.5f * _B1;
				pos[5].x = -0.5f * _fBX;
				pos[5].y = _fBY - 0.5f * _B1;
				ang += 90;
				k = 6;
			}
			else if( type == 3)
			{
				// For type 3, flag sets the offset of the cross arm to H1 − B − T2 instead of T2.
				if( flag == true)
				{
					fTemp = H1 - B - T2;
				}
				else
				{
					fTemp = T2;
				}
				pos[0].x = -0.5f * B;
				pos[0].y = -0.5f * B1;
				pos[1].x = -0.5f * B;
				pos[1].y = -H + 0.5f * B1;
				pos[2].x = 0.5f * B;
				pos[2].y = -H + 0.5f * B1;
				pos[3].x = 0.5f * B;
				pos[3].y = -0.5f * B1;
				pos[4].x = fTemp + 0.5f * B;
				pos[4].y = -0.5f * B1;
				pos[5].x = fTemp + 0.5f * B;
				pos[5].y = 0.5f * B1;
				pos[6].x = -H1 + fTemp + 0.5f * B;
				pos[6].y = 0.5f * B1;
				pos[7].x = -H1 + fTemp + 0.5f * B;
				pos[7].y = -0.5f * B1;
				k = 8;
			}
			else if( type == 4 )
			{
				pos[0].x = -0.5f * B;
				pos[0].y = -0.5f * B1;
				pos[1].x = -0.5f * B;
				pos[1].y = -T1 - 0.5f * B1;
				pos[2].x = 0.5f * B;
				pos[2].y = -T1 - 0.5f * B1;
				pos[3].x = 0.5f * B;
				pos[3].y = -0.5f * B1;
				pos[4].x = T2 + 0.5f * B;
				pos[4].y = -0.5f * B1;
				pos[5].x = T2 + 0.5f * B;
				pos[5].y = 0.5f * B1;
				pos[6].x = 0.5f * B;
				pos[6].y = 0.5f * B1;
				pos[7].x = 0.5f * B;
				pos[7].y = H - T1 - 0.5f * B1;
				pos[8].x = -0.5f * B;
				pos[8].y = H - T1 - 0.5f * B1;
				pos[9].x = -0.5f * B;
				pos[9].y = 0.5f * B1;
				pos[10].x = -H1 + T2 + 0.5f * B;
				pos[10].y = 0.5f * B1;
				pos[11].x = -H1 + T2 + 0.5f * B;
				pos[11].y = -0.5f * B1;
				k = 12;
			}
			else if (type == 5)
			{
				k = m_oCornerNum;
				for (i = 0; i < m_oCornerNum; i++)
				{
					pos[i].x = m_pCorner[i].x;
					pos[i].y = m_pCorner[i].y;
				}
                if (flag == true)
                {
                    float temp1x, temp1y;
                    // Mirroring x reverses the winding, so the order of corners 1..n−1 is reversed
                    // first, with corner 0 fixed. Example: n=5 swaps 1↔4 and 2↔3; n=4 swaps 1↔3
                    // and leaves 2 in place.
                    Int16 iN = (Int16)Math.Floor(0.5 * m_oCornerNum + 0.0001);
                    for (i = 0; i < iN; i++)
                    {
                        temp1x = pos[i + 1].x;
                        temp1y = pos[i + 1].y;
                        pos[i + 1].x = pos[m_oCornerNum - i - 1].x;
                        pos[i + 1].y = pos[m_oCornerNum - i - 1].y;
                        pos[m_oCornerNum - i - 1].x = temp1x;
                        pos[m_oCornerNum - i - 1].y = temp1y;
                    }
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        pos[i].x = -pos[i].x;
                    }
                }
			}

			// The outline is rotated by ang−90° and moved to (x0,y0), so a column angle of 90
			// leaves the local axes unrotated.
			ang = (ang - 90) * 3.1415925f / 180;
			fCs = (Single)Math.Cos(ang);
			fSn = (Single)Math.Sin(ang);
			for (i = 0; i < k; ++i)
			{
				postemp[i].x = pos[i].x * fCs - pos[i].y * fSn + x0;
				postemp[i].y = pos[i].x * fSn + pos[i].y * fCs + y0;
			}

			// Starting from the last corner makes the first edge the closing edge from corner k−1
			// to corner 0.
			xx1 = postemp[k - 1].x;
			yy1 = postemp[k - 1].y;
			fP = 2.1f * fB;
			for (i = 0; i < k; ++i)
			{
				xx2 = postemp[i].x;
				yy2 = postemp[i].y;

				// The edge counts as parallel to the axis when its angle differs from an by under
				// 5°, 180° or 360°. Example: an=90 and an edge at 272° gives 182, which is within
				// 5 of 180.
				fExt = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
				fExt = Math.Abs(fExt - an);
				if (fExt < 5 || Math.Abs(fExt-180)<5 || Math.Abs(fExt-360)<5)
				{
					// xxT is the corner's position along the axis. The tested expression is its
					// perpendicular distance from the axis.
					xxT = (xx1 - xx0) * fCos + (yy1 - yy0) * fSin;
					if (Math.Abs(-(xx1 - xx0) * fSin + (yy1 - yy0) * fCos) < fP)
					{
						TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
					}
					xxT = (xx2 - xx0) * fCos + (yy2 - yy0) * fSin;
					if (Math.Abs(-(xx2 - xx0) * fSin + (yy2 - yy0) * fCos) < fP)
					{
						TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
					}
				}

				xx1 = xx2;
				yy1 = yy2;
			}
			return true;
		}

		/// <summary>
		/// Same projection as InsertXY, but it always uses the stored corner list. Corners
		/// adjoining stretch edges are filtered, and the method returns true.
		/// </summary>
		public Boolean InsertXYForWallSize(Single xx0, Single yy0, ref Int16 oNumXY, Single[] XY, Single an, Single ang
			, Single x0, Single y0, Boolean flag, Single fB, SByte[] chFlags = null, SByte chFlag = 1)
		{
			Single fCos = (Single)Math.Cos(an * 3.1415925f / 180);
			Single fSin = (Single)Math.Sin(an * 3.1415925f / 180);
			TCoord[] pos = new TCoord[250];
			TCoord[] postemp = new TCoord[250];
			Int16 i, j, j2, k = 0, t;
			Single xx1, yy1, xx2, yy2, xxT, fP, fCs, fSn, fAngle, fExt, fAngle2;
			if (type == 2)
			{
				ang += 90;
			}
			k = m_oCornerNum;
			for (i = 0; i < m_oCornerNum; i++)
			{
				pos[i].x = m_pCorner[i].x;
				pos[i].y = m_pCorner[i].y;
			}
			// With flag set, type 2 swaps each corner's x and y, and type 3 mirrors x. Type 5
			// mirrors x after reversing the order to keep the winding.
			if (type == 2 && flag == true)
			{
				for (i = 0; i < m_oCornerNum; i++)
				{
					xx1 = pos[i].x;
					pos[i].x = pos[i].y;
					pos[i].y = xx1;
				}
			}
			else if (type == 3 && flag == true)
			{
				for (i = 0; i < m_oCornerNum; i++)
				{
					pos[i].x = -pos[i].x;
				}
			}
			else if (type == 5 && flag == true)
			{
				if (flag == true)
                {
                    float temp1x, temp1y;
                    Int16 iN = (Int16)Math.Floor(0.5 * m_oCornerNum + 0.0001);
                    for (i = 0; i < iN; i++)
                    {
                        temp1x = pos[i + 1].x;
                        temp1y = pos[i + 1].y;
                        pos[i + 1].x = pos[m_oCornerNum - i - 1].x;
                        pos[i + 1].y = pos[m_oCornerNum - i - 1].y;
                        pos[m_oCornerNum - i - 1].x = temp1x;
                        pos[m_oCornerNum - i - 1].y = temp1y;
                    }
                    for (i = 0; i < m_oCornerNum; i++)
                    {
                        pos[i].x = -pos[i].x;
                    }
                }
			}

			ang = (ang - 90) * 3.1415925f / 180;
			fCs = (Single)Math.Cos(ang);
			fSn = (Single)Math.Sin(ang);
			for (i = 0; i < k; ++i)
			{
				postemp[i].x = pos[i].x * fCs - pos[i].y * fSn + x0;
				postemp[i].y = pos[i].x * fSn + pos[i].y * fCs + y0;
			}

			xx1 = postemp[k - 1].x;
			yy1 = postemp[k - 1].y;
			fP = 2.1f * fB;
			for (i = 0; i < k; ++i)
			{
				// t is the index of the previous corner, so the current edge runs from corner t to
				// corner i and is numbered t for InStretch.
				t = (Int16)(i - 1);
				if (t < 0)
				{
					t = (Int16)(k - 1);
				}

				xx2 = postemp[i].x;
				yy2 = postemp[i].y;

				fAngle2 = TGsGlobal.GetAngle(xx1, yy1, xx2, yy2);
				fExt = Math.Abs(fAngle2 - an);
				if (fExt < 5 || Math.Abs(fExt - 180) < 5 || Math.Abs(fExt - 360) < 5)
				{
					xxT = (xx1 - xx0) * fCos + (yy1 - yy0) * fSin;
					if (Math.Abs(-(xx1 - xx0) * fSin + (yy1 - yy0) * fCos) < fP)
					{
						// Start corner rule: insert if this edge or the edge before it is not a
						// stretch edge. Otherwise insert only when that stretch edge is not at a
						// right angle, or when the edge before it is not parallel to the current
						// edge.
						if (InStretch(t))
						{
							TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
						}
						else
						{
							j = (Int16)(t - 1);
							if (j < 0)
							{
								j = (Int16)(k - 1);
							}
							if (!InStretch(j))
							{
								TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
							}
							else
							{
								// The angle relative to the current edge is brought into [0, 360)
								// by one +360, since both angles lie in that range.
								fAngle = TGsGlobal.GetAngle(xx1, yy1, postemp[j].x, postemp[j].y);
								fAngle = fAngle - fAngle2;
								if (fAngle < 0)
								{
									fAngle += 360;
								}
								if (Math.Abs(fAngle - 90) < 5 || Math.Abs(fAngle - 270) < 5)
								{
									j2 = (Int16)(j - 1);
									if (j2 < 0)
									{
										j2 = (Int16)(k - 1);
									}
									fAngle = TGsGlobal.GetAngle(postemp[j].x, postemp[j].y, postemp[j2].x, postemp[j2].y);
									fAngle = fAngle - fAngle2;
									if (fAngle < 0)
									{
										fAngle += 360;
									}
									// A right-angled stretch edge between two parallel edges marks
									// a step in the outline. Its corner is left out of the list.
									if (Math.Abs(fAngle) < 5 || Math.Abs(fAngle - 180) < 5 || Math.Abs(fAngle - 360) < 5)
									{
										//不插入
									}
									else
									{
										TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
									}
								}
								else
								{
									TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
								}
							}
						}
					}
					xxT = (xx2 - xx0) * fCos + (yy2 - yy0) * fSin;
					if (Math.Abs(-(xx2 - xx0) * fSin + (yy2 - yy0) * fCos) < fP)
					{
						// End corner: the same rule is mirrored forward, using edge i and the
						// edges after corner i. The first test still uses the current edge t.
						if (InStretch(t))
						{
							TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
						}
						else
						{
							j = (Int16)(i + 1);
							if (j >= k)
							{
								j = 0;
							}
							if (!InStretch(i))
							{
								TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
							}
							else
							{							
								fAngle = TGsGlobal.GetAngle(xx2, yy2, postemp[j].x, postemp[j].y);
								fAngle = fAngle - fAngle2;
								if (fAngle < 0)
								{
									fAngle += 360;
								}
								if (Math.Abs(fAngle - 90) < 5 || Math.Abs(fAngle - 270) < 5)
								{
									j2 = (Int16)(j + 1);
									if (j2 >= k)
									{
										j2 = 0;
									}
									fAngle = TGsGlobal.GetAngle(postemp[j].x, postemp[j].y, postemp[j2].x, postemp[j2].y);
									fAngle = fAngle - fAngle2;
									if (fAngle < 0)
									{
										fAngle += 360;
									}
									if (Math.Abs(fAngle) < 5 || Math.Abs(fAngle - 180) < 5 || Math.Abs(fAngle - 360) < 5)
									{
										//不插入
									}
									else
									{
										TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
									}
								}
								else
								{
									TGsGlobal.WStates.GraphGroup.InsertXY(xxT, ref oNumXY, XY, chFlags, chFlag, 0.01f);
								}
							}
						}					
					}
				}

				xx1 = xx2;
				yy1 = yy2;
			}
			return true;
		}

		/// <summary>
		/// Stretch runs start at a corner i with m_pchStretch[i] ≥ 1 and cover edges i up to
		/// i+m_pchStretch[i]−1, cut off at the last edge. Example: 6 corners with m_pchStretch[4]=3
		/// covers edges 4 and 5 only.
		/// </summary>
		public Boolean InStretch(Int16 oEdgeNo)
		{
			Int16 k;

			for (Int16 i = 0; i < m_oCornerNum; i++)
			{
				if (m_pchStretch[i] >= 1)
				{
					k = (Int16)(i + m_pchStretch[i]);
					if (k >= m_oCornerNum)
					{
						k = m_oCornerNum;
					}
					if (k > i)
					{
						if (oEdgeNo >= i && oEdgeNo < k)
						{
							return true;
						}
					}
					else
					{
						if (oEdgeNo >= i && oEdgeNo < m_oCornerNum)
						{
							return true;
						}
						else
						{
							if (oEdgeNo < k)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Gives the smallest size above 0.1 among the type's widths or, for other types, the
		/// outline edge lengths including the closing edge.
		/// </summary>
		public Single GetMinB()
		{
			Single v;
			// Starting at 1 caps the result at 1. Example: B=0.4 and H=0.6 give 0.4, while B=1.2
			// and H=1.5 give 1.
			Single fMinB = 1;

			if(type == 1 )
			{
				if(B > 0.1f && fMinB > B)
				{
					fMinB = B;
				}
				if(H > 0.1f && fMinB > H)
				{
					fMinB = H;
				}
			}
			else if(type == 2 || type == 3 || type == 4 )
			{
				if (B > 0.1f && fMinB > B)
				{
					fMinB = B;
				}
				if (B1 > 0.1f && fMinB > B1)
				{
					fMinB = B1;
				}
			}
			else
			{
				Int16 i, j;
				for(i=0; i < m_oCornerNum; i++)
				{
					if(i == 0)
					{
						j = (Int16)(m_oCornerNum - 1);
					}
					else
					{
						j = (Int16)(i - 1);
					}
					v = (Single)Math.Sqrt((m_pCorner[i].x - m_pCorner[j].x) * (m_pCorner[i].x - m_pCorner[j].x) 
						   + (m_pCorner[i].y - m_pCorner[j].y) * (m_pCorner[i].y - m_pCorner[j].y) );
					if(v > 0.1f && fMinB > v)
					{
						fMinB = v;
					}
				}
			}
			return fMinB;		
		}

		/// <summary>
		/// Returns true when the column's tie area overlaps other drawn items. Types outside 1 to 5
		/// give false.
		/// </summary>
		public Boolean CJOverLap(Single ang, Single x0, Single y0,bool flag)
		{
			// Example: proportion 50 sets scaler to 0.5; 150 or more clamps it to 1.
			if(TGsGlobal.WStates.DrawWindow.CanvasWin.proportion >= 100)
			{
				scaler = 1;
			}
			else
			{
				scaler = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * 1.0f / 100;
			}

			// The type 2 outline is turned 90° further, as in the InsertXY methods, and the angle
			// is kept in [0, 360).
			if(type == 2)
			{
				ang += 90;
				if( ang >= 360)
				{
					ang -= 360;
				}
			}
			Single _ang = ang - 90 ;
			if ( _ang < 0 )
			{
				_ang += 360 ;
			}
			// These settings make the canvas rotate by _ang about the local origin and then shift
			// by (x0,y0). The overlap tests can then pass local column coordinates to
			// UserToDevice.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 1;
			TGsGlobal.WStates.DrawWindow.CanvasWin.xrot = 0;
			TGsGlobal.WStates.DrawWindow.CanvasWin.yrot = 0;
			TGsGlobal.WStates.DrawWindow.CanvasWin.arot = _ang;
			TGsGlobal.WStates.DrawWindow.CanvasWin.delxrot = x0;
			TGsGlobal.WStates.DrawWindow.CanvasWin.delyrot = y0;

            Int16 tempPro = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Proportion is reduced to 30% for the tests and truncated to Int16. Example: 150
            // becomes 45. The saved value is restored below.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = (Int16)(0.3f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
			Boolean bReadValue = false;
			switch(type)
			{
				case 1:
					bReadValue = OverLapRecColDensity();
					break;
				case 2:
					bReadValue = OverLapLDensity();
                    break;
				case 3:
                    bReadValue = OverLapTDensity();
					break;
				case 4:
                    bReadValue = OverLapXDensity();
					break;
				case 5:
                    bReadValue = OverLapYXDensity();
					break;
			}

            // Restoring proportion and turning rotation off must happen after the dispatch,
            // because the per-type tests depend on both being set.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = tempPro;
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 0;
              
			return bReadValue;
		}

		/// <summary>
		/// Only cells of type 8, 5 or 42 are tested. Any other cell, or a null Cell[0], gives
		/// false.
		/// </summary>
		public bool OverLapRecColDensity()
		{
			if(Cell[0]!=null)
			{
				if(Cell[0].GetCellType() == 8 || Cell[0].GetCellType() == 5 || Cell[0].GetCellType() == 42)
				{
					Single a1,a2,b1,a1r1,a1r2;
					Single temp2x,temp2y,fscr;
					a2 = B * 0.5f;
					b1 = H * 0.5f;
					// Corner (−B/2, −H/2) goes through the active rotation into device space. It
					// becomes the base point of the checked rectangle.
					TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(-a2,-b1,out a2,out b1);

					TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(B*0.5f,-H*0.5f,out temp2x,out temp2y);
					// a1 is the device length of the B edge, and (a1r1, a1r2) is its unit
					// direction. Below 0.001 the direction falls back to (1, 0).
					a1 = (Single)Math.Sqrt((temp2x-a2)*(temp2x-a2) + (temp2y-b1)*(temp2y-b1) );
					if(a1 > 0.001)
					{
                        a1r1 = (temp2x - a2) / a1;
                        a1r2 = (temp2y - b1) / a1;
					}
					else
					{
						a1r1 = 1;
						a1r2 = 0;
					}
					// fscr is the device length of the H edge from the same corner.
					TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(-B*0.5f,H*0.5f,out temp2x,out temp2y);
					fscr = (Single)Math.Sqrt((temp2x-a2)*(temp2x-a2) + (temp2y-b1)*(temp2y-b1) );

					float newx, newy;
					// Rotation is switched off so that DeviceToUser maps back to unrotated user
					// coordinates.
					TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 0;
					TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out newx, out newy, a2, b1);
					a2 = newx;
					b1 = newy;

					// The two lengths go through DeviceToUser as a point. Subtracting the
					// converted origin then treats them as a displacement rather than a position.
					TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out newx, out newy, a1, fscr);
					a1 = newx;
					fscr = newy;

					TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out newx, out newy, 0, 0);
					a1 -= newx;
					fscr -= newy;

					// Rotation is turned back on because CJOverLap expects it to stay on until the
					// test returns.
					TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 1;
					// The checks run in order: column walls and intersections, then walls, then,
					// when beams on column walls are shown, concentrated-load marks and beams. The
					// first hit returns true.
					if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(a2,b1,fscr,a1,a1r1,a1r2,5))
					{
						return true;
					}

					if (TGsGlobal.WStates.GraphGroup.OverLapWall(a2, b1, fscr, a1, a1r1, a1r2, 5,true))
					{
						return true;
					}	
				
					if(TGsGlobal.WStates.ShowParameter.chLLBeamOnColWall == 1)
					{
						TStrPos strPos = new TStrPos();
						strPos.x = a2;
						strPos.x = a2;
						strPos.h = fscr;
						strPos.l = a1;
						strPos.m_pfHs[0] = fscr;
						strPos.m_pfLs[0] = a1;
						if(TGsGlobal.WStates.GraphGroup.ConcentrateOverLap(null,strPos,a2,b1,fscr,a1,a1r1,a1r2,5,10))
						{
							strPos = null;
							return true;
						}
                        strPos = null;
						if (TGsGlobal.WStates.GraphGroup.OverLapLLBeam(a2,b1,fscr,a1,a1r1,a1r2,5,false))
						{
							return true;
						}
					}
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Tests each stored tie polygon, using corner 0 as base, corner 0→1 as the direction and
		/// length, and corner 0→3 as the second length.
		/// </summary>
		public bool OverLapYXDensity()
		{
			Single a1,a2,b1;
			for(Int16 i=0; i < m_oDensityNum; i++)
			{
				// Ties whose corners 0 and 1 coincide within 0.001 are skipped.
				if(Math.Abs(m_pDensityCorner[0,i].x - m_pDensityCorner[1,i].x) >= 0.001 ||
					Math.Abs(m_pDensityCorner[0,i].y - m_pDensityCorner[1,i].y) >= 0.001 )
				{
                    float _x, _y;

					Single tempa1, tempb1, _temp;
					TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(m_pDensityCorner[0, i].x,m_pDensityCorner[0,i].y,out tempa1,out tempb1);
					TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(m_pDensityCorner[1, i].x,m_pDensityCorner[1,i].y,out _x,out _y);

					_temp = (Single)Math.Sqrt((_x - tempa1) * (_x - tempa1) + (_y - tempb1) * (_y - tempb1) );
					if(_temp > 0.001)
					{
						a2=(_x - tempa1)/_temp;
						b1=(_y - tempb1)/_temp;
					}
					else
					{
						a2=1;
						b1=0;
					}

					TGsGlobal.WStates.DrawWindow.CanvasWin.UserToDevice(m_pDensityCorner[3, i].x, m_pDensityCorner[3, i].y,out _x,out _y);
					a1=(Single)Math.Sqrt((_x - tempa1) * (_x - tempa1) + (_y - tempb1) * (_y - tempb1) );

					// As in the rectangle test, rotation is off only while device values are
					// converted back to user coordinates, then switched on again.
					TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 0;

					Single newTemp21, newTemp22;
					TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out newTemp21, out newTemp22, tempa1, tempb1);
					tempa1 = newTemp21;
					tempb1 = newTemp22;

					Single newTemp11, newTemp12;
					TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out newTemp12, out newTemp11, _temp, a1);
					_temp = newTemp12;
					a1 = newTemp11;

					TGsGlobal.WStates.DrawWindow.CanvasWin.DeviceToUser(out newTemp12, out newTemp11, 0, 0);
					_temp -= newTemp12;
					a1 -= newTemp11;

					TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 1;
					// Passes the corner 0→3 length before the corner 0→1 length, in the same order
					// as the rectangle test's height and width. The first overlap returns true.
					if (TGsGlobal.WStates.GraphGroup.OverLapColWallAndInter(tempa1,tempb1,a1,_temp,a2,b1,5))
					{
						return true;
					}	

					if (TGsGlobal.WStates.GraphGroup.OverLapWall(tempa1,tempb1,a1,_temp,a2,b1,5,true))
					{
						return true;
					}	
				}
			}
			return false;
		}
    }
}
