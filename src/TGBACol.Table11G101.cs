/*
 * Draws one boundary-column entry of the table. It stacks five rows inside the cell bounded by the
 * m_fShowUpLeft and m_fShowDownRight fields, then draws the grid and the text on their own layers.
 * Finally it sizes and places the section drawing. The section scale and position are stored in
 * the scaler, offset_x and offset_y fields before ShowACol and the per-type rebar routine run, and
 * neither of those calls takes placement arguments.
 */
using System;

namespace PrivoNia
{
	public partial class TGBACol
	{
		/// <summary>
		/// Draws this column of the 11G101 boundary-column table in its cell m_fShowUpLeftX/Y to
		/// m_fShowDownRightX, rows from the top: section, name, height range, bars, stirrups. The
		/// section is scaled to 60% of its row and snapped to the table ratios as in the column
		/// table.
		/// </summary>
		public void ShowAGBACol()
		{
			TCanvasWin cw = TGsGlobal.WStates.DrawWindow.CanvasWin;
			float p = cw.proportion;
			float left = m_fShowUpLeftX, right = m_fShowDownRightX, top = m_fShowUpLeftY;
			// Row boundaries run downward from top. Each row is its DDWidth height times the
			// canvas proportion p, so top 100, sect 40 and p 0.5 give y1 = 80.
			float y1 = top - TGsGlobal.WStates.Width.DDWidth.sect * p;
			float y2 = y1 - TGsGlobal.WStates.Width.DDWidth.acolnumber * p;
			float y3 = y2 - TGsGlobal.WStates.Width.DDWidth.heigh * p;
			float y4 = y3 - TGsGlobal.WStates.Width.DDWidth.steel * p;
			float y5 = y4 - TGsGlobal.WStates.Width.DDWidth.density * p;
			TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱表");
			cw.SetPen(1, 1, TGsGlobal.WStates.GraphColor.BeamTable);
			TCoord[] pt = new TCoord[4];
			pt[0].x = left; pt[0].y = y5;
			pt[1].x = right; pt[1].y = y5;
			pt[2].x = right; pt[2].y = top;
			pt[3].x = left; pt[3].y = top;
			cw.DrawHollowPolygon(pt, 4);
			cw.Line(left, y1, right, y1, 0x100);
			cw.Line(left, y2, right, y2, 0x100);
			cw.Line(left, y3, right, y3, 0x100);
			cw.Line(left, y4, right, y4, 0x100);
			cw.DelPen(false);

			TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱表字串");
			cw.SetFont("仿宋体", 0, 0.00375f, 0f, TGsGlobal.WStates.GraphColor.ColWall, "GS_Rein");
			cw.DrawRevitOnMMiddle(left, y1, right, y2, GetAColName());
			// Both heights print with three decimals, so 0 and 3 give "0.000~3.000".
			cw.DrawRevitOnMMiddle(left, y2, right, y3, string.Format("{0:F3}~{1:F3}", m_fFromHeigh, m_fToHeigh));
			// A null Cell entry leaves its row blank, but the row's grid lines are still drawn.
			if (Cell[0] != null) cw.DrawRevitOnMMiddle(left, y3, right, y4, Cell[0].GetCellStr());
			if (Cell[1] != null) cw.DrawRevitOnMMiddle(left, y4, right, y5, Cell[1].GetCellStr());
			cw.DelFont();

			// Section extent as in Show: B x H for type 1, H x H1 for type 2, the corner box for
			// type 5, H1 x H otherwise; at least 0.4 each way.
			float m = 0.4f, n = 0.4f;
			if (type == 1) { m = B; n = H; }
			else if (type == 2) { m = H; n = H1; }
			else if (type == 5)
			{
				if (m_oCornerNum > 0)
				{
					// The corner box is the bounding box of the first m_oCornerNum corner points.
					// With no corners, the 0.4 defaults stay.
					float minx = m_pCorner[0].x, maxx = minx, miny = m_pCorner[0].y, maxy = miny;
					for (short i = 1; i < m_oCornerNum; i++)
					{
						minx = Math.Min(minx, m_pCorner[i].x); maxx = Math.Max(maxx, m_pCorner[i].x);
						miny = Math.Min(miny, m_pCorner[i].y); maxy = Math.Max(maxy, m_pCorner[i].y);
					}
					m = maxx - minx; n = maxy - miny;
				}
			}
			else { m = H1; n = H; }
			if (m < 0.4f) m = 0.4f;
			if (n < 0.4f) n = 0.4f;
			// The scale is the smaller of two fits, each filling 60%: the section row height
			// against n, and the cell width against m. The width is divided by p because the cell
			// coordinates already include the proportion, while DDWidth.sect does not.
			scaler = Math.Min(0.6f * TGsGlobal.WStates.Width.DDWidth.sect / n, 0.6f * (right - left) / m / p);
			// Snapped down to the first table ratio (at least 1:10) it exceeds, else 1:20..1:40.
			var ratios = TGsGlobal.WStates.ShowParameter.oAColPorportions;
			if (ratios[0] < 10)
			{
				if (scaler > 0.05f) scaler = 0.05f;
				else if (scaler > 0.04f) scaler = 0.04f;
				else if (scaler > 0.0333f) scaler = 0.0333f;
				else if (scaler > 0.025f) scaler = 0.025f;
			}
			else
			{
				bool bFound = false;
				// Example with ratios 20, 25, 30, 50: a fit of 0.045 is not above 1/20 but is
				// above 1/25, so scaler becomes 0.04. Entries below 10 are passed over.
				for (int j = 0; j < 4 && !bFound; j++)
				{
					if (ratios[j] >= 10 && scaler > 1f / ratios[j]) { scaler = 1f / ratios[j]; bFound = true; }
				}
				if (!bFound)
				{
					float fMin = 1f / ratios[0];
					for (int k = 1; k < 4; k++)
					{
						if (ratios[k] >= 10 && fMin > 1f / ratios[k]) { fMin = 1f / ratios[k]; break; }
					}
					scaler = fMin;
				}
			}
			scaler *= p;
			offset_x = -0.5f * (left + right);
			// The base offset is the negated centre of the section row: the cell midpoint
			// horizontally, and half the sect height below top vertically. The per-type terms
			// below shift it by shape dimensions times scaler.
			offset_y = -(top - 0.5f * TGsGlobal.WStates.Width.DDWidth.sect * p);
			if (type == 2)
			{
				offset_x += 0.5f * (H - B1) * scaler;
				offset_y += 0.5f * (H1 - B) * scaler;
			}
			else if (type == 3)
			{
				offset_x -= (0.5f * (H1 - B) - T2) * scaler;
				offset_y -= 0.5f * (H - B1) * scaler;
			}
			else if (type == 4)
			{
				offset_x -= (0.5f * (H1 - B) - T2) * scaler;
				offset_y -= (0.5f * (H - B1) - T1) * scaler;
			}
			else if (type == 5 && m_oCornerNum > 0)
			{
				float cx = 0f, cy = 0f;
				for (short i = 0; i < m_oCornerNum; i++) { cx += m_pCorner[i].x; cy += m_pCorner[i].y; }
				// Type 5 is shifted by the mean of its corner points, scaled like the other terms.
				offset_x += cx / m_oCornerNum * scaler;
				offset_y += cy / m_oCornerNum * scaler;
			}
			ShowACol();
			TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
			cw.SetBrush(TGsGlobal.WStates.GraphColor.ColWall);
			cw.SetPen(1, TGsGlobal.WStates.ShowParameter.chPolyNoWidth == 1 ? 0 : (int)TGsGlobal.WStates.ShowParameter.chAColDensityWide, TGsGlobal.WStates.RED);
			// Types outside 1 to 5 get no rebar drawing from this method.
			if (type == 1) ShowRecColDensity(true, false, false);
			else if (type == 2) ShowLDensity(true, false, false);
			else if (type == 3) ShowTDensity(true, false, false);
			else if (type == 4) ShowXDensity(true, false, false);
			else if (type == 5) ShowYXDensity(true, false, false);
			cw.DelBrush();
			cw.DelPen(false);
		}
	}
}
