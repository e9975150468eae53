using System;

namespace PrivoNia
{
	public partial class TWGraphGroup : TWGraph
	{
		//*******************************************************************
		//板处理成Revit钢筋施工图整体输出
		public void AllSlabRevitOut(bool bGraphTemplate, bool bGraphSteelWorkingDrawing, short oSaveGeoLayerNo)
		{
			FormSlabCharSize();
			// 板筋碰撞排序: 不碰墙和梁
			if (TGsGlobal.WStates.ShowParameter.bAutoMoveSlabStr && GraphHead != null && GraphHead.First != null)
			{
				foreach (TWGraph pwg in GraphHead)
				{
					if (pwg.GetGraphType() == 6 || pwg.GetGraphType() == 7)
						pwg.Order(2);
				}
			}
			m_pSlabteelView = null;
			if (bGraphSteelWorkingDrawing)
			{
				string szAddStr = "";
				GetJLayerName(TGsGlobal.WStates.DrawWindow.stdlayer, ref szAddStr, false);
				m_pSlabteelView = TGsGlobal.States.GraphGroup.FormASteelView("板钢筋图", szAddStr + "板钢筋图", oSaveGeoLayerNo);
			}
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = m_pSlabteelView;
			TGsGlobal.States.GraphGroup.FormSlabSteel(m_pSlabteelView, oSaveGeoLayerNo, bGraphTemplate, bGraphSteelWorkingDrawing);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
		}

		/// <summary>
		/// Joins each stirrup quad of column A that ends on A's joint edge (x1,y1)-(x2,y2) with the
		/// quad of column B that ends facing it on B's joint edge (x3,y3)-(x4,y4): the merged quad
		/// takes the two far corners of each. The joint-side corners stay as bars along its long
		/// sides; where A's and B's coincide only one bar is kept.
		/// </summary>
		public void MergeEnd4Steel(ref short oDensityNum, ref TCoord[,] pDensityCorner, ref sbyte[] pchFHDensitys,
			float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, float fProtect,
			ref short oSteelNum, ref TCoord[] pSteelPos)
		{
			float fDist = 1.5f * fProtect;
			float fLen = (float)Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
			if (fLen < 0.001f) return;
			float ux = (x2 - x1) / fLen, uy = (y2 - y1) / fLen;
			bool bMerged = true;
			while (bMerged)
			{
				bMerged = false;
				for (short i = 0; i < oDensityNum && !bMerged; i++)
				{
					short s = GetDensityEndSide(i, pDensityCorner, x1, y1, x2, y2, fDist);
					if (s < 0) continue;
					for (short j = 0; j < oDensityNum && !bMerged; j++)
					{
						short t = j == i ? (short)-1 : GetDensityEndSide(j, pDensityCorner, x3, y3, x4, y4, fDist);
						if (t < 0) continue;
						TCoord p0 = pDensityCorner[s, i], p1 = pDensityCorner[(s + 1) % 4, i];
						TCoord q0 = pDensityCorner[t, j], q1 = pDensityCorner[(t + 1) % 4, j];
						bool bSame = Math.Abs((q0.x - p0.x) * ux + (q0.y - p0.y) * uy) < fDist && Math.Abs((q1.x - p1.x) * ux + (q1.y - p1.y) * uy) < fDist;
						bool bCross = Math.Abs((q1.x - p0.x) * ux + (q1.y - p0.y) * uy) < fDist && Math.Abs((q0.x - p1.x) * ux + (q0.y - p1.y) * uy) < fDist;
						if (!bSame && !bCross) continue;
						// Far corner of B next to the partner of p0 (f0) and of p1 (f1).
						int f0 = bSame ? (t + 3) % 4 : (t + 2) % 4;
						int f1 = bSame ? (t + 2) % 4 : (t + 3) % 4;
						TCoord c0 = pDensityCorner[(s + 2) % 4, i], c1 = pDensityCorner[(s + 3) % 4, i];
						TCoord c2 = pDensityCorner[f0, j], c3 = pDensityCorner[f1, j];
						pDensityCorner[0, i] = c0;
						pDensityCorner[1, i] = c1;
						pDensityCorner[2, i] = c2;
						pDensityCorner[3, i] = c3;
						pchFHDensitys[i] = 0;
						for (short k = j; k < oDensityNum - 1; k++)
						{
							for (short m = 0; m < 4; m++)
								pDensityCorner[m, k] = pDensityCorner[m, k + 1];
							pchFHDensitys[k] = pchFHDensitys[k + 1];
						}
						oDensityNum--;
						DelDupSteelPos(bSame ? q0 : q1, p0, ref oSteelNum, ref pSteelPos);
						DelDupSteelPos(bSame ? q1 : q0, p1, ref oSteelNum, ref pSteelPos);
						bMerged = true;
					}
				}
			}
		}

		// Side k (corner k to k+1) of stirrup quad i lying within fDist of the line, or -1; tie
		// lines (corners 0 and 1 equal) have no such side.
		private short GetDensityEndSide(short i, TCoord[,] pDensityCorner, float x1, float y1, float x2, float y2, float fDist)
		{
			if (Math.Abs(pDensityCorner[0, i].x - pDensityCorner[1, i].x) < 0.001 && Math.Abs(pDensityCorner[0, i].y - pDensityCorner[1, i].y) < 0.001)
				return -1;
			for (short k = 0; k < 4; k++)
			{
				int n = (k + 1) % 4;
				if (Math.Abs(PointToLine1(pDensityCorner[k, i].x, pDensityCorner[k, i].y, x1, y1, x2, y2)) <= fDist
					&& Math.Abs(PointToLine1(pDensityCorner[n, i].x, pDensityCorner[n, i].y, x1, y1, x2, y2)) <= fDist)
					return k;
			}
			return -1;
		}

		// Removes the bar at b when a bar at a is within 0.001 of it.
		private void DelDupSteelPos(TCoord b, TCoord a, ref short oSteelNum, ref TCoord[] pSteelPos)
		{
			if (Math.Abs(a.x - b.x) >= 0.001 || Math.Abs(a.y - b.y) >= 0.001) return;
			short n = 0;
			for (short i = 0; i < oSteelNum; i++)
			{
				if (Math.Abs(pSteelPos[i].x - b.x) < 0.001 && Math.Abs(pSteelPos[i].y - b.y) < 0.001 && ++n > 1)
				{
					for (short j = i; j < oSteelNum - 1; j++)
						pSteelPos[j] = pSteelPos[j + 1];
					oSteelNum--;
					return;
				}
			}
		}

		/// <summary>
		/// Counts the bars sitting on a corner of a stirrup quad (tie lines excluded) within 0.001;
		/// pchFBFlag, when given, gets 1 for those bars and 0 for the others.
		/// </summary>
		public short GetCornerSteelNum(short oSteelNum, TCoord[] pSteelPos, short oDensityNum, TCoord[,] pDensityCorner,
			sbyte[] pchFHDensitys, sbyte[] pchFBFlag)
		{
			short total = 0;
			for (short i = 0; i < oSteelNum; i++)
			{
				bool bCorner = false;
				for (short j = 0; j < oDensityNum && !bCorner; j++)
				{
					if (Math.Abs(pDensityCorner[0, j].x - pDensityCorner[1, j].x) < 0.001 && Math.Abs(pDensityCorner[0, j].y - pDensityCorner[1, j].y) < 0.001)
						continue;
					for (short k = 0; k < 4 && !bCorner; k++)
						bCorner = Math.Abs(pSteelPos[i].x - pDensityCorner[k, j].x) < 0.001 && Math.Abs(pSteelPos[i].y - pDensityCorner[k, j].y) < 0.001;
				}
				if (pchFBFlag != null) pchFBFlag[i] = (sbyte)(bCorner ? 1 : 0);
				if (bCorner) total++;
			}
			return total;
		}
	}
}
