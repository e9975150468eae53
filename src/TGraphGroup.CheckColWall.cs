using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		public short m_oMessNo;                 //校核信息序号
		private HashSet<string> m_pCheckedColNos = new HashSet<string>();

		/// <summary>
		/// 墙柱钢筋校核. The drawn bars kept in the shared parameters of the columns of pLevel are
		/// checked against the design areas stored beside them (cm²), once per column number:
		/// check 0 one corner bar against 柱角筋计算面积, 1 one B side (two corner bars and the
		/// middle bars) against the larger of 柱B边钢筋计算面积(上/下), 2 the same for the H side.
		/// Checks 3 and 4 report columns and walls whose number is drawn with other bars
		/// elsewhere on the level. Each finding is numbered and located in pView.
		/// </summary>
		public void CheckColWall(Level pLevel, View pView)
		{
			bool[] bChecks = TGsGlobal.States.m_bChecks;
			m_pCheckedColNos.Clear();
			Dictionary<string, string> pSteels = new Dictionary<string, string>();
			GetColHeadFromRevit(pLevel);
			if (m_pColHead != null)
			{
				foreach (TGraph pGraph in m_pColHead)
				{
					TO pCol = pGraph as TO;
					if (pCol == null) continue;
					string sNo = "", sCorner = "", sBSteel = "", sHSteel = "", sDensity = "", sSect = "";
					GetValueFromString(pCol.m_ele, "柱编号", "", ref sNo);
					if (sNo.Length <= 0) continue;
					GetValueFromString(pCol.m_ele, "柱截面", "", ref sSect);
					GetValueFromString(pCol.m_ele, "柱角筋", "", ref sCorner);
					GetValueFromString(pCol.m_ele, "柱B边中部筋", "", ref sBSteel);
					GetValueFromString(pCol.m_ele, "柱H边中部筋", "", ref sHSteel);
					GetValueFromString(pCol.m_ele, "柱箍筋", "", ref sDensity);
					float x = pCol.m_DownCoord.x, y = pCol.m_DownCoord.y;
					string sSteels = string.Join(" ", sSect, sCorner, sBSteel, sHSteel, sDensity);
					string sFirst;
					if (!pSteels.TryGetValue(sNo, out sFirst))
						pSteels[sNo] = sSteels;
					else if (bChecks[3] && sFirst != sSteels)
						AddCheckMess(x, y, pView, string.Format("柱{0}与同编号柱配筋不同: {1}", sNo, sSteels));
					if (!CheckThisCol(pLevel, pCol.m_ele, pView, sNo)) continue;

					// One corner bar, and one side's middle bars, in mm².
					float fCorner = 0f, fB = 0f, fH = 0f;
					TCell pCell = null;
					if (TGsGlobal.WStates.GraphGroup.TransSteel(sCorner, ref pCell, false) && pCell is TSteel && ((TSteel)pCell).number != 0)
						fCorner = TGsGlobal.WStates.GraphGroup.GetAs(pCell) / Math.Abs(((TSteel)pCell).number);
					if (TGsGlobal.WStates.GraphGroup.TransSteel(sBSteel, ref pCell, false) && pCell != null)
						fB = TGsGlobal.WStates.GraphGroup.GetAs(pCell);
					if (TGsGlobal.WStates.GraphGroup.TransSteel(sHSteel, ref pCell, false) && pCell != null)
						fH = TGsGlobal.WStates.GraphGroup.GetAs(pCell);
					float f1 = 0f, f2 = 0f;
					GetValueFromString(pCol.m_ele, "柱角筋计算面积", 0f, ref f1);
					if (bChecks[0] && fCorner < 100f * f1)
						AddCheckMess(x, y, pView, string.Format("柱{0}角筋{1}实配{2:F1}cm2<计算{3:F1}cm2", sNo, sCorner, 0.01f * fCorner, f1));
					GetValueFromString(pCol.m_ele, "柱B边钢筋计算面积(上)", 0f, ref f1);
					GetValueFromString(pCol.m_ele, "柱B边钢筋计算面积(下)", 0f, ref f2);
					if (bChecks[1] && 2f * fCorner + fB < 100f * Math.Max(f1, f2))
						AddCheckMess(x, y, pView, string.Format("柱{0}B边单侧实配{1:F1}cm2<计算{2:F1}cm2", sNo, 0.01f * (2f * fCorner + fB), Math.Max(f1, f2)));
					GetValueFromString(pCol.m_ele, "柱H边钢筋计算面积(左)", 0f, ref f1);
					GetValueFromString(pCol.m_ele, "柱H边钢筋计算面积(右)", 0f, ref f2);
					if (bChecks[2] && 2f * fCorner + fH < 100f * Math.Max(f1, f2))
						AddCheckMess(x, y, pView, string.Format("柱{0}H边单侧实配{1:F1}cm2<计算{2:F1}cm2", sNo, 0.01f * (2f * fCorner + fH), Math.Max(f1, f2)));
				}
			}
			if (!bChecks[4]) return;
			pSteels.Clear();
			GetWallHeadFromRevit(pLevel);
			if (m_pWallHead == null) return;
			foreach (TGraph pGraph in m_pWallHead)
			{
				TWall pWall = pGraph as TWall;
				if (pWall == null) continue;
				string sNo = "", sThick = "", sRow = "", sHorn = "", sVert = "", sPull = "";
				GetValueFromString(pWall.m_ele, "墙身编号", "", ref sNo);
				if (sNo.Length <= 0) continue;
				GetValueFromString(pWall.m_ele, "墙身厚", "", ref sThick);
				GetValueFromString(pWall.m_ele, "墙身分布筋排数", "", ref sRow);
				GetValueFromString(pWall.m_ele, "墙身水平分布筋", "", ref sHorn);
				GetValueFromString(pWall.m_ele, "墙身垂直分布筋", "", ref sVert);
				GetValueFromString(pWall.m_ele, "墙身拉筋", "", ref sPull);
				string sSteels = string.Join(" ", sThick, sRow, sHorn, sVert, sPull);
				string sFirst;
				if (!pSteels.TryGetValue(sNo, out sFirst))
					pSteels[sNo] = sSteels;
				else if (sFirst != sSteels)
					AddCheckMess(0.5f * (pWall.m_cDownCoord1.x + pWall.m_cDownCoord2.x), 0.5f * (pWall.m_cDownCoord1.y + pWall.m_cDownCoord2.y),
						pView, string.Format("墙身{0}与同编号墙身配筋不同: {1}", sNo, sSteels));
			}
		}

		/// <summary>
		/// True for the first column numbered sColNo, since columns of one number
		/// carry the same bars and results; CheckColWall reads the columns of pLevel and starts the
		/// list anew.
		/// </summary>
		public bool CheckThisCol(Level pLevel, Element pEle, View pView, string sColNo)
		{
			if (pEle == null) return false;
			return m_pCheckedColNos.Add(sColNo);
		}

		// Writes a numbered finding at the user point (x, y) of pView.
		private void AddCheckMess(float x, float y, View pView, string sMess)
		{
			TGsGlobal.m_Mess.Add(x, y, pView, string.Format("{0}. {1}", m_oMessNo, sMess));
			m_oMessNo++;
		}
	}
}
