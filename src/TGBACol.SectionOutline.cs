/*
 * Draws one section outline for a table on the shared canvas. ShowACol picks one of five shapes by
 * `type`, maps its corner points through UserToDevice, strokes the outline and adds dimension
 * marks through MarkInter. It then walks the stored corners (m_pCorner) and, on edges whose
 * m_pchStretch entry is at least 1, draws an Lc frame with DrawLcFrame and a stretch symbol with
 * DrawStretchSymbol. Last, it hatches the outline with ShadowPoly. Pens, layers and display
 * options all come from the global TGsGlobal.WStates, and every SetPen is paired with a DelPen
 * before the next pen is set.
 */
using System;
using System.Windows.Forms;


namespace PrivoNia
{
	/// <summary>
	/// TGBACol.显示暗柱表的构件。
	/// </summary>
	public partial class TGBACol
	{
		#region public void ShowACol()
		/// <summary>
		/// Type 5 returns early after its own hatching. Types 1 to 4 fall through to the shared
		/// edge loop and hatch Coor with the point count n set by their branch. A type outside 1 to
		/// 5 leaves n at zero, so no outline or dimension mark is drawn before the edge loop.
		/// </summary>
		public void ShowACol()
		{
			// Twelve slots cover the largest fixed outline, the type 4 cross; types 1 to 3 fill
			// only their first n entries.
			TCoord[] Coor = new TCoord[12];
			
			short i;
			short n = 0;
			// The outline and MarkInter marks drawn before the next layer switch land on this
			// layer.
			TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱尺寸");
			
			float hh;
			// hh is the gap by which a dimension mark steps away from an edge whose stretch query
			// is set; the code shifts by 2*hh. It is zero when chNoShowDiscut is 1 and otherwise
			// scales with the canvas proportion, e.g. proportion 500 gives hh = 1 and a shift of
			// 2.
			if (TGsGlobal.WStates.ShowParameter.chNoShowDiscut == 1)
				hh = 0.0f;
			else
				hh = 0.002f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			
			float X, Y, ObjX, ObjY, X1, Y1, sXOrg, sYOrg, sXEnd, sYEnd;
			
			// Type 1 is a B by H rectangle centred on the origin: Coor[0] is (+B/2, +H/2) and the
			// rest run counterclockwise, so Coor[2]-Coor[3] is the bottom edge and Coor[1]-Coor[2]
			// the left edge.
			if (this.type == 1)
			{
				UserToDevice(0.5f * this.B, 0.5f * this.H, out Coor[0].x, out Coor[0].y);
				UserToDevice(-0.5f * this.B, 0.5f * this.H, out Coor[1].x, out Coor[1].y);
				UserToDevice(-0.5f * this.B, -0.5f * this.H, out Coor[2].x, out Coor[2].y);
				UserToDevice(0.5f * this.B, -0.5f * this.H, out Coor[3].x, out Coor[3].y);
				n = 4;
				
				// The outline pen takes the table line thickness when that is at least 1,
				// otherwise 0; the same choice repeats before every outline, Lc frame and hatch
				// below.
				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
				
				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(Coor, n);
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
				
				// The B mark drops by 2*hh only when more than two corners are stored and
				// GetYStretch(0, false) returns at least 1; otherwise it lies on the bottom edge
				// itself.
				if (this.m_oCornerNum > 2 && this.GetYStretch(0.0f, false) >= 1)
					this.MarkInter(Coor[2].x, Coor[2].y - 2.0f * hh, Coor[3].x, Coor[3].y - 2.0f * hh, "B");
				else
					this.MarkInter(Coor[2].x, Coor[2].y, Coor[3].x, Coor[3].y, "B");
				
				if (this.m_oCornerNum > 1 && this.GetXStretch(0.0f, false) >= 1)
					this.MarkInter(Coor[1].x - 2.0f * hh, Coor[1].y, Coor[2].x - 2.0f * hh, Coor[2].y, "H");
				else
					this.MarkInter(Coor[1].x, Coor[1].y, Coor[2].x, Coor[2].y, "H");
				
				// In non-tip mode with Lc drawing on, the first corner found at (+B/2, +H/2) with
				// a length over 0.001 gets an unlabelled mark from the point Lc above the top-left
				// corner down to Coor[1]; break stops after that one match.
				if ((TGsGlobal.WStates.bShowAColTip == false) && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
				{
					ObjX = 0.5f * this.B;
					ObjY = 0.5f * this.H;
					for (i = 0; i < this.m_oCornerNum; i++)
					{
						// Corner positions are floats, so they are matched within 0.0001 instead
						// of exactly.
						if (this.m_pfLcLen[i] > 0.001f && Math.Abs(this.m_pCorner[i].x - ObjX) < 0.0001 && Math.Abs(this.m_pCorner[i].y - ObjY) < 0.0001)
						{
							UserToDevice(-0.5f * this.B, 0.5f * this.H + this.m_pfLcLen[i], out X, out Y);
							MarkInter(X, Y, Coor[1].x, Coor[1].y, null);
							break;
						}
					}
				}
			}
			else if (this.type == 2)
			{
				// Type 2 is an L: a leg of length H and width B along +x, and a leg of length H1
				// and width B1 along +y. Coor[0] is the outer corner, Coor[1]-Coor[2] the end of
				// the x leg, Coor[3] the inner corner and Coor[4]-Coor[5] the end of the y leg.
				UserToDevice(-0.5f * B1, -0.5f * B, out Coor[0].x, out Coor[0].y);
				UserToDevice(H - 0.5f * B1, -0.5f * B, out Coor[1].x, out Coor[1].y);
				UserToDevice(H - 0.5f * B1, 0.5f * B, out Coor[2].x, out Coor[2].y);
				UserToDevice(0.5f * B1, 0.5f * B, out Coor[3].x, out Coor[3].y);
				UserToDevice(0.5f * B1, H1 - 0.5f * B, out Coor[4].x, out Coor[4].y);
				UserToDevice(-0.5f * B1, H1 - 0.5f * B, out Coor[5].x, out Coor[5].y);
				n = 6;
				
				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
				
				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(Coor, n);
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
				
				// Without the tip flag, sizes appear as unlabelled chained marks split at the
				// inner corner: along the bottom from Coor[0] to Coor[3].x to Coor[1], and along
				// the left from Coor[5] to Coor[3].y to Coor[0].
				if (TGsGlobal.WStates.bShowAColTip == false)
				{
					ObjX = -0.5f * B1;
					ObjY = -0.5f * B;
					
					// Each chain moves outward by 2*hh as a whole when its stretch query returns
					// at least 1.
					if (this.GetYStretch(0.0f, false) >= 1)
					{
						this.MarkInter(Coor[0].x, Coor[0].y - 2.0f * hh, Coor[3].x, Coor[0].y - 2.0f * hh, null);
						this.MarkInter(Coor[3].x, Coor[0].y - 2.0f * hh, Coor[1].x, Coor[1].y - 2.0f * hh, null);
					}
					else
					{
						this.MarkInter(Coor[0].x, Coor[0].y, Coor[3].x, Coor[0].y, null);
						this.MarkInter(Coor[3].x, Coor[0].y, Coor[1].x, Coor[1].y, null);
					}
					
					if (this.GetXStretch(0.0f, false) >= 1)
					{
						this.MarkInter(Coor[5].x - 2.0f * hh, Coor[5].y, Coor[5].x - 2.0f * hh, Coor[3].y, null);
						this.MarkInter(Coor[5].x - 2.0f * hh, Coor[3].y, Coor[0].x - 2.0f * hh, Coor[0].y, null);
					}
					else
					{
						this.MarkInter(Coor[5].x, Coor[5].y, Coor[5].x, Coor[3].y, null);
						this.MarkInter(Coor[5].x, Coor[3].y, Coor[0].x, Coor[0].y, null);
					}
				}
				else
				{
					// With the tip flag, each overall size gets one labelled mark instead. B1 and
					// B sit at the leg ends and move up or right when the stretch query at 0.5*H1
					// or 0.5*H returns at least 1.
					MarkInter(Coor[0].x, Coor[0].y, Coor[1].x, Coor[1].y, "H");
					if (GetYStretch(0.5f * H1, true) >= 1)
						MarkInter(Coor[4].x, Coor[4].y + 2.0f * hh, Coor[5].x, Coor[5].y + 2.0f * hh, "B1");
					else
						MarkInter(Coor[4].x, Coor[4].y, Coor[5].x, Coor[5].y, "B1");
					MarkInter(Coor[5].x, Coor[5].y, Coor[0].x, Coor[0].y, "H1");
					if (GetXStretch(0.5f * H, true) >= 1)
						MarkInter(Coor[1].x + 2.0f * hh, Coor[1].y, Coor[2].x + 2.0f * hh, Coor[2].y, "B");
					else
						MarkInter(Coor[1].x, Coor[1].y, Coor[2].x, Coor[2].y, "B");
				}
				
				// A corner stored at Coor[1]'s position gets a mark running Lc further along +x
				// from Coor[1]. One at Coor[4]'s position gets a mark from Lc above Coor[5] down
				// to Coor[5]. sXOrg and sYOrg serve here only as the second target point.
				if ((TGsGlobal.WStates.bShowAColTip == false) && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
				{
					ObjX = H - 0.5f * B1;
					ObjY = -0.5f * B;
					sXOrg = 0.5f * B1;
					sYOrg = H1 - 0.5f * B;
					for (i = 0; i < this.m_oCornerNum; i++)
					{
						if (this.m_pfLcLen[i] > 0.001f)
						{
							if (Math.Abs(this.m_pCorner[i].x - ObjX) < 0.0001 && Math.Abs(this.m_pCorner[i].y - ObjY) < 0.0001)
							{
								UserToDevice(ObjX + this.m_pfLcLen[i], ObjY, out X, out Y);
								MarkInter(Coor[1].x, Coor[1].y, X, Y, null);
							}
							else if (Math.Abs(this.m_pCorner[i].x - sXOrg) < 0.0001 && Math.Abs(this.m_pCorner[i].y - sYOrg) < 0.0001)
							{
								UserToDevice(-0.5f * B1, H1 - 0.5f * B + this.m_pfLcLen[i], out X, out Y);
								MarkInter(X, Y, Coor[5].x, Coor[5].y, null);
							}
						}
					}
				}
			}
			else if (this.type == 3)
			{
				// Type 3 is a T: a bar of width B1 and length H1 along x, from Coor[6].x to
				// Coor[4].x, and a stem of width B down to y = -H + B1/2, so H runs from the bar's
				// top edge to the stem foot. T2 is how far the bar reaches past the stem's right
				// side.
				UserToDevice(-0.5f * B, -0.5f * B1, out Coor[0].x, out Coor[0].y);
				UserToDevice(-0.5f * B, -H + 0.5f * B1, out Coor[1].x, out Coor[1].y);
				UserToDevice(0.5f * B, -H + 0.5f * B1, out Coor[2].x, out Coor[2].y);
				UserToDevice(0.5f * B, -0.5f * B1, out Coor[3].x, out Coor[3].y);
				UserToDevice(T2 + 0.5f * B, -0.5f * B1, out Coor[4].x, out Coor[4].y);
				UserToDevice(T2 + 0.5f * B, 0.5f * B1, out Coor[5].x, out Coor[5].y);
				UserToDevice(-H1 + T2 + 0.5f * B, 0.5f * B1, out Coor[6].x, out Coor[6].y);
				UserToDevice(-H1 + T2 + 0.5f * B, -0.5f * B1, out Coor[7].x, out Coor[7].y);
				n = 8;
				
				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
				
				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(Coor, n);
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
				
				// Top chain at the bar's top edge (Coor[5].y): right part to the stem, stem width
				// between Coor[3].x and Coor[0].x, then left part to Coor[6].
				if (TGsGlobal.WStates.bShowAColTip == false)
				{
					if (GetYStretch(0.0f, true) >= 1)
					{
						MarkInter(Coor[5].x, Coor[5].y + 2.0f * hh, Coor[3].x, Coor[6].y + 2.0f * hh, null);
						MarkInter(Coor[3].x, Coor[5].y + 2.0f * hh, Coor[0].x, Coor[5].y + 2.0f * hh, null);
						MarkInter(Coor[0].x, Coor[5].y + 2.0f * hh, Coor[6].x, Coor[6].y + 2.0f * hh, null);
					}
					else
					{
						MarkInter(Coor[5].x, Coor[5].y, Coor[3].x, Coor[6].y, null);
						MarkInter(Coor[3].x, Coor[5].y, Coor[0].x, Coor[5].y, null);
						MarkInter(Coor[0].x, Coor[5].y, Coor[6].x, Coor[6].y, null);
					}
					
					// The left chain at Coor[6].x gives bar width then stem depth. When it must
					// clear a stretch symbol and Lc drawing is on, it also moves left by ttt, the
					// canvas length of the Lc on the corner at Coor[6]'s position, so it sits
					// beyond that corner's Lc mark.
					if (GetXStretch(0.5f * (-H1 + T2 + B), false) >= 1)
					{
						float ttt = 0;
						if ((TGsGlobal.WStates.bShowAColTip == false) && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
						{
							X1 = -H1 + T2 + 0.5f * B;
							Y1 = 0.5f * B1;
							for (i = 0; i < this.m_oCornerNum; i++)
								if (this.m_pfLcLen[i] > 0.001f && Math.Abs(this.m_pCorner[i].x - X1) < 0.0001 && Math.Abs(this.m_pCorner[i].y - Y1) < 0.0001)
								{
									// Mapping (0, 0) and (Lc, 0) and taking the x difference turns
									// Lc into a canvas length; e.g. images at x 100 and 140 give
									// ttt = 40.
									UserToDevice(0, 0, out sXOrg, out sYOrg);
									UserToDevice(this.m_pfLcLen[i], 0.0f, out sXEnd, out sYEnd);
									ttt = sXEnd - sXOrg;
									break;
								}
							MarkInter(Coor[6].x - 2.0f * hh - ttt, Coor[6].y, Coor[7].x - 2.0f * hh - ttt, Coor[0].y, null);
							MarkInter(Coor[6].x - 2.0f * hh - ttt, Coor[0].y, Coor[7].x - 2.0f * hh - ttt, Coor[1].y, null);
						}
						else
						{
							MarkInter(Coor[6].x - 2.0f * hh, Coor[6].y, Coor[7].x - 2.0f * hh, Coor[0].y, null);
							MarkInter(Coor[6].x - 2.0f * hh, Coor[0].y, Coor[7].x - 2.0f * hh, Coor[1].y, null);
						}
					}
					else
					{
						MarkInter(Coor[6].x, Coor[6].y, Coor[7].x, Coor[0].y, null);
						MarkInter(Coor[6].x, Coor[0].y, Coor[7].x, Coor[1].y, null);
					}
				}
				else
				{
					// Tip mode labels H1 on the bar top, B at the stem foot, H on the left and B1
					// at the bar's right end. B, H and B1 are pushed out by 2*hh when m_pchStretch
					// at index 1, 6 or 4 is 1. The m_oCornerNum test keeps each index within the
					// stored corners.
					MarkInter(Coor[5].x, Coor[5].y, Coor[6].x, Coor[6].y, "H1");
					if (this.m_oCornerNum > 1 && this.m_pchStretch[1] == 1)
						MarkInter(Coor[1].x, Coor[1].y - 2.0f * hh, Coor[2].x, Coor[2].y - 2.0f * hh, "B");
					else
						MarkInter(Coor[1].x, Coor[1].y, Coor[2].x, Coor[2].y, "B");
					if (this.m_oCornerNum > 6 && this.m_pchStretch[6] == 1)
						MarkInter(Coor[6].x - 2.0f * hh, Coor[6].y, Coor[7].x - 2.0f * hh, Coor[1].y, "H");
					else
						MarkInter(Coor[6].x, Coor[6].y, Coor[7].x, Coor[1].y, "H");
					if (this.m_oCornerNum > 4 && this.m_pchStretch[4] == 1)
						MarkInter(Coor[4].x + 2.0f * hh, Coor[4].y, Coor[5].x + 2.0f * hh, Coor[5].y, "B1");
					else
						MarkInter(Coor[4].x, Coor[4].y, Coor[5].x, Coor[5].y, "B1");
					
					// T2 is marked only when the stem is off-centre. The stem is centred when T2 =
					// H1/2 - B/2, e.g. H1 = 600 and B = 200 give T2 = 200 and no T2 mark.
					if (Math.Abs(T2 - 0.5f * H1 + 0.5f * B) > 0.001)
						MarkInter(Coor[2].x, Coor[2].y, Coor[4].x, Coor[2].y, "T2");
				}
				
				// Three corners can carry Lc. The stem foot at Coor[1]'s position gets a vertical
				// mark at Coor[7].x from the foot level down by Lc. The bar's right corner at
				// Coor[4] gets one from Lc beyond the right end to Coor[5]. The bar's left corner
				// at Coor[6] gets one from Coor[6] to Lc further left.
				if ((TGsGlobal.WStates.bShowAColTip == false) && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
				{
					ObjX = -0.5f * B;
					ObjY = -H + 0.5f * B1;
					sXOrg = T2 + 0.5f * B;
					sYOrg = -0.5f * B1;
					X1 = -H1 + T2 + 0.5f * B;
					Y1 = 0.5f * B1;
					for (i = 0; i < this.m_oCornerNum; i++)
					{
						if (this.m_pfLcLen[i] > 0.001f)
						{
							if (Math.Abs(this.m_pCorner[i].x - ObjX) < 0.0001 && Math.Abs(this.m_pCorner[i].y - ObjY) < 0.0001)
							{
								UserToDevice(-H1 + T2 + 0.5f * B, ObjY - this.m_pfLcLen[i], out X, out Y);
								MarkInter(Coor[7].x, Coor[1].y, X, Y, null);
							}
							else if (Math.Abs(this.m_pCorner[i].x - sXOrg) < 0.0001 && Math.Abs(this.m_pCorner[i].y - sYOrg) < 0.0001)
							{
								UserToDevice(T2 + 0.5f * B + this.m_pfLcLen[i], 0.5f * B1, out X, out Y);
								MarkInter(X, Y, Coor[5].x, Coor[5].y, null);
							}
							else if (Math.Abs(this.m_pCorner[i].x - X1) < 0.0001 && Math.Abs(this.m_pCorner[i].y - Y1) < 0.0001)
							{
								UserToDevice(-H1 + T2 + 0.5f * B - this.m_pfLcLen[i], 0.5f * B1, out X, out Y);
								MarkInter(Coor[6].x, Coor[6].y, X, Y, null);
							}
						}
					}
				}
			}
			else if (this.type == 4)
			{
				// Type 4 is a cross. A stem of width B spans length H along y, from Coor[1].y =
				// -T1 - B1/2 up to Coor[8].y. An arm of width B1 spans length H1 along x, from
				// Coor[11].x to Coor[4].x. T1 is the stem's reach below the arm and T2 the arm's
				// reach right of the stem; this branch draws no Lc marks.
				UserToDevice(-0.5f * B, -0.5f * B1, out Coor[0].x, out Coor[0].y);
				UserToDevice(-0.5f * B, -T1 - 0.5f * B1, out Coor[1].x, out Coor[1].y);
				UserToDevice(0.5f * B, -T1 - 0.5f * B1, out Coor[2].x, out Coor[2].y);
				UserToDevice(0.5f * B, -0.5f * B1, out Coor[3].x, out Coor[3].y);
				UserToDevice(T2 + 0.5f * B, -0.5f * B1, out Coor[4].x, out Coor[4].y);
				UserToDevice(T2 + 0.5f * B, 0.5f * B1, out Coor[5].x, out Coor[5].y);
				UserToDevice(0.5f * B, 0.5f * B1, out Coor[6].x, out Coor[6].y);
				UserToDevice(0.5f * B, H - T1 - 0.5f * B1, out Coor[7].x, out Coor[7].y);
				UserToDevice(-0.5f * B, H - T1 - 0.5f * B1, out Coor[8].x, out Coor[8].y);
				UserToDevice(-0.5f * B, 0.5f * B1, out Coor[9].x, out Coor[9].y);
				UserToDevice(-H1 + T2 + 0.5f * B, 0.5f * B1, out Coor[10].x, out Coor[10].y);
				UserToDevice(-H1 + T2 + 0.5f * B, -0.5f * B1, out Coor[11].x, out Coor[11].y);
				n = 12;
				
				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
				
				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(Coor, n);
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
				
				if (TGsGlobal.WStates.bShowAColTip == false)
				{
					// Unlabelled bottom chain: left arm, stem width, right arm. A part whose
					// length is within 0.001 of zero is skipped; the left arm is H1 - T2 - B,
					// tested through its negation.
					if (GetYStretch(0.5f * (-T1 - B1), false) >= 1)
					{
						if (Math.Abs(-H1 + T2 + B) > 0.001)
							MarkInter(Coor[11].x, Coor[2].y - 2.0f * hh, Coor[1].x, Coor[2].y - 2.0f * hh, null);
						MarkInter(Coor[1].x, Coor[1].y - 2.0f * hh, Coor[2].x, Coor[2].y - 2.0f * hh, null);
						if (Math.Abs(T2) > 0.001)
							MarkInter(Coor[2].x, Coor[2].y - 2.0f * hh, Coor[4].x, Coor[2].y - 2.0f * hh, null);
					}
					else
					{
						if (Math.Abs(-H1 + T2 + B) > 0.001)
							MarkInter(Coor[11].x, Coor[2].y, Coor[1].x, Coor[2].y, null);
						MarkInter(Coor[1].x, Coor[1].y, Coor[2].x, Coor[2].y, null);
						if (Math.Abs(T2) > 0.001)
							MarkInter(Coor[2].x, Coor[2].y, Coor[4].x, Coor[2].y, null);
					}
					
					// Left chain at Coor[11].x from top to bottom: stem above the arm (H - T1 -
					// B1), arm width B1, stem below the arm (T1), again skipping zero-length
					// parts.
					if (GetXStretch(0.5f * (-H1 + T2 + B), false) >= 1)
					{
						if (Math.Abs(H - T1 - B1) > 0.001)
							MarkInter(Coor[11].x - 2.0f * hh, Coor[8].y, Coor[11].x - 2.0f * hh, Coor[9].y, null);
						MarkInter(Coor[11].x - 2.0f * hh, Coor[10].y, Coor[11].x - 2.0f * hh, Coor[11].y, null);
						if (Math.Abs(T1) > 0.001)
							MarkInter(Coor[11].x - 2.0f * hh, Coor[4].y, Coor[11].x - 2.0f * hh, Coor[2].y, null);
					}
					else
					{
						if (Math.Abs(H - T1 - B1) > 0.001)
							MarkInter(Coor[11].x, Coor[8].y, Coor[11].x, Coor[9].y, null);
						MarkInter(Coor[11].x, Coor[10].y, Coor[11].x, Coor[11].y, null);
						if (Math.Abs(T1) > 0.001)
							MarkInter(Coor[11].x, Coor[4].y, Coor[11].x, Coor[2].y, null);
					}
				}
				else
				{
					// Tip mode gives one labelled mark per size. T2 and T1 appear only when
					// off-centre; e.g. with H = 800 and B1 = 200 the stem is centred at T1 = 300,
					// so no T1 mark.
					if (GetYStretch(0.5f * (H - T1), true) >= 1)
						MarkInter(Coor[5].x, Coor[8].y + 2.0f * hh, Coor[10].x, Coor[8].y + 2.0f * hh, "H1");
					else
						MarkInter(Coor[5].x, Coor[8].y, Coor[10].x, Coor[8].y, "H1");
					if (GetYStretch(0.5f * (-T1 - B1), false) >= 1)
					{
						MarkInter(Coor[1].x, Coor[1].y - 2.0f * hh, Coor[2].x, Coor[2].y - 2.0f * hh, "B");
						if (Math.Abs(T2 - 0.5f * H1 + 0.5f * B) > 0.001)
							MarkInter(Coor[2].x, Coor[2].y - 2.0f * hh, Coor[4].x, Coor[2].y - 2.0f * hh, "T2");
					}
					else
					{
						MarkInter(Coor[1].x, Coor[1].y, Coor[2].x, Coor[2].y, "B");
						if (Math.Abs(T2 - 0.5f * H1 + 0.5f * B) > 0.001)
							MarkInter(Coor[2].x, Coor[2].y, Coor[4].x, Coor[2].y, "T2");
					}
					if (GetXStretch(0.5f * (-H1 + T2 + B), false) >= 1)
						MarkInter(Coor[11].x - 2.0f * hh, Coor[8].y, Coor[11].x - 2.0f * hh, Coor[1].y, "H");
					else
						MarkInter(Coor[11].x, Coor[8].y, Coor[11].x, Coor[1].y, "H");
					
					if (GetXStretch(0.5f * (T2 + B), true) >= 1)
					{
						MarkInter(Coor[4].x + 2.0f * hh, Coor[4].y, Coor[5].x + 2.0f * hh, Coor[5].y, "B1");
						if (Math.Abs(T1 - 0.5f * H + 0.5f * B1) > 0.001)
							MarkInter(Coor[4].x + 2.0f * hh, Coor[2].y, Coor[4].x + 2.0f * hh, Coor[4].y, "T1");
					}
					else
					{
						MarkInter(Coor[4].x, Coor[4].y, Coor[5].x, Coor[5].y, "B1");
						if (Math.Abs(T1 - 0.5f * H + 0.5f * B1) > 0.001)
							MarkInter(Coor[4].x, Coor[2].y, Coor[4].x, Coor[4].y, "T1");
					}
				}
			}
			else if (this.type == 5)
			{
				// Type 5 is any polygon: the stored corners are mapped in order and the closed
				// outline is stroked, then ShowZJMark adds its marks.
				TCoord[] pDevPt = new TCoord[this.m_oCornerNum];
				
				for (i = 0; i < this.m_oCornerNum; i++)
				{
					UserToDevice(this.m_pCorner[i].x, this.m_pCorner[i].y, out X, out Y);
					pDevPt[i].x = X;
					pDevPt[i].y = Y;
					
				}

				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);

				TGsGlobal.WStates.DrawWindow.CanvasWin.DrawHollowPolygon(pDevPt, m_oCornerNum);
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);

				ShowZJMark();
			}
			// Lc frames and stretch symbols drawn from here go on this layer until the hatch
			// switches layers.
			TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱外框线");
			
			// hasLc becomes true when any edge taking the stretch branch below has an Lc over
			// 0.001. It decides hatching when chAColTableShadowHasLc is 1.
			bool hasLc = false;
			if (this.type == 5)
			{
				TCoord[] pDevPt = new TCoord[this.m_oCornerNum];
				if (pDevPt == null)
					return;
				
				// The walk starts with the last corner as the previous point, so for i = 0 the
				// edge into corner 0 closes the polygon.
				UserToDevice(this.m_pCorner[this.m_oCornerNum - 1].x,
					this.m_pCorner[this.m_oCornerNum - 1].y, out sXOrg, out sYOrg);
				for (i = 0; i < this.m_oCornerNum; i++)
				{
					UserToDevice(this.m_pCorner[i].x, this.m_pCorner[i].y, out X, out Y);
					pDevPt[i].x = X;
					pDevPt[i].y = Y;				

					short ii;
					// ii is the previous corner, wrapping to the last one, so the edge examined
					// runs from corner ii to corner i.
					ii = (short)(i - 1);
					if (ii < 0)
						ii = (short)(this.m_oCornerNum - 1);
					// A value k >= 1 makes the symbol span from corner ii to corner ii + k
					// (wrapped), across k edges. X and Y hold corner i and get overwritten, so
					// they are saved in ObjX and ObjY and restored afterwards.
					if (this.m_pchStretch[ii] >= 1)
					{
						ObjX = X;
						ObjY = Y;
						short j;
						if ((j = (short)(ii + this.m_pchStretch[ii])) >= this.m_oCornerNum)
							j -= this.m_oCornerNum;
						{
							float maxH;
							short j1;
							maxH = 0;
							// For k > 1 the symbol is set on the chord from the previous corner to
							// corner j. maxH is the farthest any skipped corner lies past the
							// chord midpoint along the direction at angle jang - 90 plus
							// m_pfStretchAngle[ii], e.g. (0, -1) for jang 0 and angle 0. It starts
							// at 0, so it is never negative.
							if (this.m_pchStretch[ii] > 1)
							{
								UserToDevice(this.m_pCorner[j].x, this.m_pCorner[j].y, out X, out Y);
								float jang;
								float o1, o2, cco1;
								jang = TGsGlobal.GetAngle(sXOrg, sYOrg, X, Y);
								o1 = (float)Math.Cos((double)((jang - 90.0f + this.m_pfStretchAngle[ii]) * 3.1415925f / 180.0f));
								o2 = (float)Math.Sin((double)((jang - 90.0f + this.m_pfStretchAngle[ii]) * 3.1415925f / 180.0f));
								float ccx, ccy;
								ccx = 0.5f * (sXOrg + X);
								ccy = 0.5f * (sYOrg + Y);
								for (j1 = 1; j1 < this.m_pchStretch[ii]; j1++)
								{
									short j2;
									if ((j2 = (short)(ii + j1)) >= this.m_oCornerNum)
										j2 -= this.m_oCornerNum;
									UserToDevice(this.m_pCorner[j2].x, this.m_pCorner[j2].y, out X1, out Y1);
									cco1 = ((X1 - ccx) * o1 + (Y1 - ccy) * o2);
									if (maxH < cco1)
										maxH = cco1;
								}
							}
							// The chord ends are now sXEnd, sYEnd (previous corner) and sXOrg,
							// sYOrg (corner j, or corner i when k is 1). From here hh holds the
							// stretch angle, not the dimension offset.
							sXEnd = sXOrg;
							sYEnd = sYOrg;
							sXOrg = X;
							sYOrg = Y;
							
							hh = this.m_pfStretchAngle[ii];

							float fdist;
							fdist = 0.0f;
							// With Lc drawing on, the edge gets an Lc frame of canvas length
							// fdist. The ends pass by ref, so the stretch symbol goes on the ends
							// DrawLcFrame leaves, with angle and bulge reset to 0.
							if ((TGsGlobal.WStates.bShowAColTip == false) && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
							{
								if (this.m_pfLcLen[ii] > 0.001f)
								{
									UserToDevice(0, 0, out X, out Y1);
									UserToDevice(this.m_pfLcLen[ii], 0.0f, out fdist, out Y1);
									fdist -= X;
									if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
										TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
									else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
									DrawLcFrame(ref sXEnd, ref sYEnd, ref sXOrg, ref sYOrg, hh, fdist);
									TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
									hh = 0;
									maxH = 0;
								}
							}
							if (this.m_pfLcLen[ii] > 0.001f)
								hasLc = true;
							// Stretch symbols use a thickness-0 pen and are drawn only while
							// chNoShowDiscut is 0, the same switch that made the offset hh zero.
							if (TGsGlobal.WStates.ShowParameter.chNoShowDiscut == 0)
							{
								TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
								DrawStretchSymbol(sXEnd, sYEnd, sXOrg, sYOrg, hh, maxH);
								TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
							}
							// Restoring corner i makes it the next iteration's previous point,
							// even when the symbol reached past it to corner j.
							X = ObjX;
							Y = ObjY;
						}
					}
					sXOrg = X;
					sYOrg = Y;
				}

				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
				
				// The hatch is drawn when chAColTableShadowHasLc is 0, or when it is 1 and some
				// stretch edge had an Lc; any other value never hatches.
				if (TGsGlobal.WStates.ShowParameter.chAColTableShadowHasLc == 0 ||
					(TGsGlobal.WStates.ShowParameter.chAColTableShadowHasLc == 1 &&
						hasLc != false))
				{
					TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱阴影区");
					
					TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(0.0f, this.m_oCornerNum, pDevPt,
						TGsGlobal.WStates.ShowParameter.szAColTableShadowFill,
						TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale,
						TGsGlobal.WStates.BLACK);
				}
				
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
				pDevPt = null;
				// Returning here keeps type 5 out of the edge loop and Coor hatch used by types 1
				// to 4.
				return;
			}
			
			if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
				TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
			else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
			
			TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
			
			
			// Types 1 to 4 walk the stored corners edge by edge, from i to i + 1, with the last
			// edge wrapping to corner 0. Only whether the stretch value is at least 1 matters
			// here, and no bulge is passed (maxH is 0).
			for (i = 0; i < this.m_oCornerNum; i++)
			{
				short i1;
				i1 = (short)(i + 1);
				if (i1 == this.m_oCornerNum)
					i1 = 0;
				
				UserToDevice(this.m_pCorner[i].x, this.m_pCorner[i].y, out sXOrg, out sYOrg);
				UserToDevice(this.m_pCorner[i1].x, this.m_pCorner[i1].y, out sXEnd, out sYEnd);
				
				if (this.m_pchStretch[i] >= 1)
				{
					hh = this.m_pfStretchAngle[i];

					float fdist;
					fdist = 0.0f;
					if ((TGsGlobal.WStates.bShowAColTip == false) && TGsGlobal.WStates.ShowParameter.chAColTableDrawLc == 1)
					{
						if (this.m_pfLcLen[i] > 0.001f)
						{
							UserToDevice(0, 0, out X, out Y1);
							UserToDevice(this.m_pfLcLen[i], 0.0f, out fdist, out Y1);
							fdist -= X;
							if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
								TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
							else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
							// Lc frame first, then the stretch symbol on the possibly moved ends
							// with angle 0, as for type 5.
							DrawLcFrame(ref sXOrg, ref sYOrg, ref sXEnd, ref sYEnd, hh, fdist);
							TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
							hh = 0;
						}
					}
					if (this.m_pfLcLen[i] > 0.001f)
						hasLc = true;
					
					if (TGsGlobal.WStates.ShowParameter.chNoShowDiscut == 0)
					{
						TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
						DrawStretchSymbol(sXOrg, sYOrg, sXEnd, sYEnd, hh, 0);
						
						TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
					}
				}
			}
			// Same hatch rule as type 5, but it fills the n-point Coor outline built by the type
			// branch rather than m_pCorner.
			if (TGsGlobal.WStates.ShowParameter.chAColTableShadowHasLc == 0 ||
				(TGsGlobal.WStates.ShowParameter.chAColTableShadowHasLc == 1 &&
					hasLc != false))
			{
				if (TGsGlobal.WStates.ShowParameter.chThickAColLineInTable >= 1)
					TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, TGsGlobal.WStates.ShowParameter.chThickAColLineInTable, TGsGlobal.WStates.GraphColor.ColWall);
				else TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, 0, TGsGlobal.WStates.GraphColor.ColWall);
				
				
				TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱阴影区");
				TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(0.0f, n, Coor,
					TGsGlobal.WStates.ShowParameter.szAColTableShadowFill,
					TGsGlobal.WStates.ShowParameter.oAColTableShadowFillScale,
					TGsGlobal.WStates.BLACK);
				TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
			}
		}
		#endregion
	}
}
