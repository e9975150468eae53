/*
 * Builds a Revit section view through the left pier of a precast wall that has two openings, then
 * adds dimension marks and rebar tags to it. Each method reads the wall, outer-layer and hole
 * sizes from the shared GraphGroup state and orders the two holes by left offset plus bottom. It
 * returns false before creating any view when the first hole's left offset is under 0.44.
 * Otherwise it snaps a cut height dh to the reinforcement spacing grid and places a section box
 * mapped through the wall transform. It creates the view, holds it in CanvasWin.m_pView while
 * MarkInter and AddATag run, and resets that field to null before returning true. The second
 * method runs only for spacings under 130, raises the cut by one spacing and adds fewer marks and
 * tags.
 */
using Autodesk.Revit.DB;
using GsNetObjects;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		/// <summary>
		/// Returns false when the element is not exactly a FamilyInstance, when the wall size
		/// lookup fails, or when the first hole's left offset is under 0.44. Otherwise it creates
		/// the section view numbered iSectNo and returns true.
		/// </summary>
		public bool DrawWallLeftSectViewForTwoHole(Element pEle, int iSectNo)
		{
			// This compares exact runtime types, so a subclass of FamilyInstance is rejected as
			// well.
			if (pEle.GetType() != typeof(FamilyInstance))
			{
				return false;
			}
			FamilyInstance pWall = (FamilyInstance)pEle;
			float fLeftWid = 0.0f;
			float fWallWid, fWallThk, fWallNor;
			fWallThk = fWallNor = fWallWid = fLeftWid;
			// Only this lookup can abort the method. The outer-layer and hole getters below have
			// their return values ignored.
			if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pWall, out fWallThk, out fWallWid, out fWallNor))
			{
				return false;
			}
			float fOutWid = 0.0f;
			float fOutR, fOutL, fOutT, fOutB, fOutW, fOutH, fOutD;
			fOutW = fOutB = fOutT = fOutL = fOutR = fOutH = fOutD = fOutWid;
			TGsGlobal.States.GraphGroup.GetPreOutWallSize(pWall, out fOutW, out fOutH, out fOutD, out fOutR, out fOutL, out fOutT, out fOutB);
			float fHoleWid = 0.0f;
			float fHoleL, fHoleH, fHoleB, fHoleW;
			fHoleW = fHoleB = fHoleH = fHoleL = fHoleWid;
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pWall, out fHoleL, out fHoleH, out fHoleB, out fHoleW);
			float fSecondHoleWid = 0.0f;
			float fSecondHoleL, fSecondHoleH, fSecondHoleB, fSecondHoleW;
			fSecondHoleW = fSecondHoleB = fSecondHoleH = fSecondHoleL = fSecondHoleWid;
			TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pWall, out fSecondHoleL, out fSecondHoleH,
																						out fSecondHoleB, out fSecondHoleW);
			// After the swap, "first hole" means the one with the smaller fHoleL + fHoleB.
			// Example: first L=1.2, B=0.9 (sum 2.1) and second L=0.5, B=0.9 (sum 1.4) swap, so
			// fHoleL becomes 0.5. All four sizes move together so each hole's values stay paired.
			if (fHoleL + fHoleB > (fSecondHoleL + fSecondHoleB))
			{
				float fTemp = fHoleL;
				fHoleL = fSecondHoleL;
				fSecondHoleL = fTemp;

				fTemp = fHoleH;
				fHoleH = fSecondHoleH;
				fSecondHoleH = fTemp;

				fTemp = fHoleW;
				fHoleW = fSecondHoleW;
				fSecondHoleW = fTemp;

				fTemp = fHoleB;
				fHoleB = fSecondHoleB;
				fSecondHoleB = fTemp;
			}
			// Nothing has been created yet, so returning here leaves the document and CanvasWin
			// untouched.
			if (fHoleL < 0.44f)
			{
				return false;
			}

			string strMark = "";
			// The proportion is fixed at 20 before fDisp is derived from it, giving fDisp = 0.02,
			// the unit offset used for every mark and tag below.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			strMark = iSectNo.ToString();
			BoundingBoxXYZ pBox = new BoundingBoxXYZ();
			Transform pWallTrans = pWall.GetTransform();
			Transform pBoxTrans = Transform.Identity;
			// The box keeps the wall's X axis and reverses Y and Z. Reversing two axes keeps the
			// frame right-handed, since X × (−Y) = −Z.
			pBoxTrans.BasisX = new XYZ(pWallTrans.BasisX.X, pWallTrans.BasisX.Y, pWallTrans.BasisX.Z);
			pBoxTrans.BasisZ = new XYZ(-pWallTrans.BasisZ.X, -pWallTrans.BasisZ.Y, -pWallTrans.BasisZ.Z);
			pBoxTrans.BasisY = new XYZ(-pWallTrans.BasisY.X, -pWallTrans.BasisY.Y, -pWallTrans.BasisY.Z);

			//获取剖面图上预留孔洞四周加强筋间距
			short sAColSteelType = 2;
			TCell cell = null;
			TCell cellTag;
			cellTag = null;
			short sInter = 200;
			sbyte sDen = 8;
			// The defaults 200 and 8 stay in place unless TransDensity succeeds and yields a cell
			// of the expected type. SizeToStates must run first because it fills
			// Parameter.Density, which is read on the next lines.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, out cell, out cellTag, ref sAColSteelType))
			{
				if (cell != null)
				{
					if (cell.GetCellType() == TYPE.大样钢筋)
					{
						cell.SizeToStates();
						sDen = TGsGlobal.WStates.Parameter.Density.diameter;
						sInter = TGsGlobal.WStates.Parameter.Density.interval;
					}
				}
			}

			//--------------------
			#region
			//求出预留孔洞四周加强筋的最大直径
			float fA3Width = GetSteelDiam(sDen, 3);

			// dw is the midpoint between the wall end extended by m_fLeftRightLen and the first
			// hole's left edge. Example: W=3, len=0.4, L=1.0 gives ends −1.9 and −0.5, so dw =
			// −1.2.
			float dw = 0.5f * (-0.5f * fWallWid - TEleSteelWall.m_fLeftRightLen - 0.5f * fWallWid + fHoleL);

			float dd = 0.0f;
			float dh = fHoleH + fHoleW / 4f;

			//剖面图尺寸调整
			int num;
			// fCellSize is fWallNor less fixed offsets totalling 0.655. The −0.001 keeps an exact
			// multiple from counting one extra interval: 2.0 / 0.2 = 10 gives num = 9. fD is then
			// half of what remains after num−1 intervals, 0.5 × (2.0 − 1.6) = 0.2.
			float fCellSize = fWallNor - 0.055f - 0.08f - 0.12f - 0.4f;
			num = (int)(fCellSize / (sInter * 0.001f) - 0.001f);
			if (num < 1)
			{
				num = 1;
			}
			float fD = 0.5f * (fCellSize - sInter * 0.001f * (num - 1));

			// The number of whole spacings between the start height and the top (less 2·fD and
			// 0.055) is rounded to nearest and clamped to at least 1.
			int iCount = (int)((fWallNor - dh - 2f * fD - 0.055f) / (0.001f * sInter) + 0.5f);
			if (iCount < 1)
			{
				iCount = 1;
			}

			// Spacings under 130 round the count down to an even number.
			if (sInter < 130)
			{
				iCount = (iCount / 2) * 2;
			}

			// Example: fWallNor=2.655, spacing 200, fD=0.2, start dh=1.1. (2.655 − 1.1 − 0.4 −
			// 0.055) / 0.2 + 0.5 = 6, so dh = 2.655 − (0.055 + 0.4 + 1.2) = 1.0.
			dh = fWallNor - (0.055f + 2f * fD + iCount * 0.001f * sInter);

			XYZ pOrg;

			double dx, dy;
			double dz = 0;
			// The origin is built in wall-local coordinates from (dw, 0, dh) and then mapped to
			// model space by the wall transform.
			UserToDevice(dw, dd, out dx, out dy);
			UserToDevice(dh, out dz);
			pOrg = new XYZ(dx, dy, dz);
			if (pWallTrans != null)
			{
				pOrg = pWallTrans.OfPoint(pOrg);
			}
			pBoxTrans.Origin = pOrg;

			pBox.Transform = pBoxTrans;

			float fDisp = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

			// The X half-extent (L + len)/2 around the centre dw spans from the extended wall end
			// to the hole's left edge, plus a 6·fDisp margin. The Y half-extent covers half the
			// thickness plus the outer layers. The cut depth is ±0.06.
			UserToDevice(0.5f * (fHoleL + TEleSteelWall.m_fLeftRightLen) + 6f * fDisp,
									 0.5f * fWallThk + fOutW + fOutL + 6f * fDisp, out dx, out dy);
			UserToDevice(0.06f, out dz);
			pBox.Min = new XYZ(-dx, -dy, -dz);
			pBox.Max = new XYZ(dx, dy, dz);
			// The view must be stored in m_pView before any marking, and that field is cleared
			// only at the final return.
			View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", strMark, pBox);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
			pView.DisplayStyle = DisplayStyle.HLR;
			Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
			if (pPara != null)
			{
				// The crop parameter is written as "n-n" from the section number only when the
				// view exposes it.
				pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
			}
			this.SetSteelShowInView(pEle, pView, false);

			#region
			//标记指北针

			float fY = fWallWid * 0.5f + fDisp + TEleSteelWall.m_fLeftRightLen + 10f * fDisp;
			// Each MarkInter call passes one coordinate set and a copy shifted by 6·fDisp along
			// the mark's offset axis.
			float fXMin, fXMax, fZ, fYMin, fYMax;
			fXMin = -0.5f * fWallThk;
			fXMax = dh;
			fYMin = fY;
			fYMax = 0.5f * fWallThk;
			fZ = fXMax;
			MarkInter(pWallTrans, pEle, fY, fXMin, fXMax, fYMin, fYMax, fZ,
							fY + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);
			#endregion
			#region
			#region //加强筋标记

			// The diameter defaults to 16 unless TransSteel yields a cell of the expected type.
			// Here SizeToStates runs before the type check.
			sbyte sSteelType = 16;
			if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, out cell, true))
			{
				if (cell != null)
				{
					cell.SizeToStates();
					if (cell.GetCellType() == TYPE.暗柱金属加强筋)
					{
						sSteelType = TGsGlobal.WStates.Parameter.Steel.diameter;
					}
				}
			}
			//求出加强筋的直径
			float fA1Width = GetSteelDiam(sSteelType, 3);
			//根据平面图暗柱加强筋保护层规则拟定
			float fWallCol = TEleSteelWall.m_fDistToEdge;

			//第一根偏移量按保护层相同偏移
			float fX = -0.5f * fWallWid + fHoleL + fDisp;
			fXMax = dh;
			fYMin = fX;
			fZ = fXMax;
			fXMin = -0.5f * fWallThk;
			// The inner limit sits m_fDistToEdge in from the face, less half of each of two bar
			// diameters. The diameters are scaled by 0.001, the same factor that converts sInter
			// into model units.
			fYMax = -0.5f * fWallThk + fWallCol - 0.5f * fA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
			//加强筋1标记
			MarkInter(pWallTrans, pEle, fX, fXMin, fXMax, fYMin, fYMax, fZ,
							fX + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);

			//加强筋2标记
			fXMin = 0.5f * fWallThk - fWallCol + 0.5f * fA1Width * 0.001f + 0.5f * fA3Width * 0.001f;
			// This mirrors the first mark onto the opposite face of the wall thickness.
			fYMax = 0.5f * fWallThk;
			MarkInter(pWallTrans, pEle, fX, fXMin, fXMax, fYMin, fYMax, fZ,
							fX + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);

			//第二个标记
			fX = -0.5f * fWallWid + fHoleL + fDisp + 4f * fDisp;
			fXMin = -0.5f * fWallThk;
			fXMax = dh;
			fYMin = fX;
			fYMax = 0.5f * fWallThk;
			fZ = fXMax;
			MarkInter(pWallTrans, pEle, fX, fXMin, fXMax, fYMin, fYMax, fZ,
							fX + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);

			#endregion

			#region///钢筋定义

			//预留孔洞四周加强筋
			sbyte sXinDielectricTieinDiam = 6;
			// The pull-bar diameter defaults to 6 and is overridden only by a detail-type cell
			// from m_sPullSteel.
			float fXinDielectricTieinWidth;
			//钢筋1的直径
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, out cell, out cellTag, ref sAColSteelType))
			{
				if (cell != null)
				{
					if (cell.GetCellType() == TYPE.大样钢筋)
					{
						cell.SizeToStates();
						sXinDielectricTieinDiam = TGsGlobal.WStates.Parameter.Density.diameter;
					}
				}
			}
			fXinDielectricTieinWidth = GetSteelDiam(sXinDielectricTieinDiam, 3);

			#endregion
			// These fixed widths for sizes 10 and 12 are chosen between by bLarge below.
			float fDispA1Width = GetSteelDiam(10, 3);

			float fDispA1Width10 = GetSteelDiam(12, 3);

			bool bLarge = false;

			//洞口左侧距离不小于0.99米
			if (fHoleL >= 0.99f)
			{
				bLarge = true;
			}
			//洞口左侧墙柱的第一行钢筋
			fXMin = -0.5f * fWallThk - fDisp;
			fXMax = -fDisp;
			fYMax = fXMin;
			fX = fXMax;
			// This condition holds here because smaller fHoleL returned early. Each mark after the
			// first starts where the previous one ended (fZ and fYMin are handed on), forming a
			// continuous dimension string across the pier.
			if (fHoleL >= 0.44f)
			{
				//洞口左侧墙柱的第一行钢筋
				fZ = -0.5f * fWallWid - TEleSteelWall.m_fLeftRightLen;
				fYMin = -0.5f * fWallWid;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin, fYMax - 6f * fDisp, fX);

				fZ = -0.5f * fWallWid;
				if (!bLarge)
				{
					fYMin = -0.5f * fWallWid + 0.03f - 0.5f * fDispA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
				}
				else
				{
					// With fHoleL ≥ 0.99, the size-12 width and the pull-bar width replace the
					// size-10 and density-bar widths.
					fYMin = -0.5f * fWallWid + 0.03f - 0.5f * fDispA1Width10 * 0.001f - 0.5f * fXinDielectricTieinWidth * 0.001f;
				}
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);

				// This point sits 0.35 left of the first hole's edge, at −0.5W + L − 0.35.
				float fHoleRight = -0.5f * fWallWid + fHoleL - 0.05f - 0.3f;
				fZ = fYMin;
				fYMin = fHoleRight - 0.5f * fA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);

				fYMin = -0.5f * fWallWid + fHoleL;
				fZ = -0.5f * fWallWid + fHoleL - 0.05f + 0.5f * fA1Width * 0.001f + 0.5f * fA3Width * 0.001f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);

				fYMin = fZ;
				fZ = -0.5f * fWallWid + fHoleL - 0.05f - 0.15f - 0.5f * fA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);

				fYMin = fZ;
				fZ = fYMin - 0.15f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);
			}
			///钢筋血缘
			//左侧小孔上部钢筋血缘
			if (TEleSteelWall.m_pAColDensitySteels[5] != null)
			{
				float fX1, fY1, fZ1;
				fX1 = -0.5f * fWallWid + 0.03f - 0.008f;
				fY1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
				fZ1 = dh;
				AddATag(pWallTrans, pView, TEleSteelWall.m_pAColDensitySteels[5], fX1, fY1, fZ1, 810);
			}
			//右侧小孔上部钢筋血缘
			if (TEleSteelWall.m_pPullSteels[1] != null)
			{
				float fX1, fY1, fZ1;
				fX1 = -0.5f * fWallWid + 0.03f - 0.008f;
				fY1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
				fZ1 = dh;
				AddATag(pWallTrans, pView, TEleSteelWall.m_pPullSteels[1], fX1, fY1, fZ1, 810);
			}
			//大孔下部左侧钢筋血缘
			if (TEleSteelWall.m_pAColDensitySteels[4] != null)
			{
				float fX1, fY1, fZ1;
				fX1 = -0.5f * fWallWid + fHoleL - 0.05f - 0.15f - 0.012f;
				fY1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
				fZ1 = dh;
				AddATag(pWallTrans, pView, TEleSteelWall.m_pAColDensitySteels[4], fX1, fY1, fZ1, 810);
			}
			#endregion

			//暗柱箍筋的标注
			#region
			if (fHoleL >= 0.44f)
			{
				//获取竖向钢筋的间距
				short sInter1 = 300;
				if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, out cell, out cellTag, ref sAColSteelType))
				{
					if (cell != null)
					{
						if (cell.GetCellType() == TYPE.大样钢筋)
						{
							cell.SizeToStates();
							sInter1 = TGsGlobal.WStates.Parameter.Density.interval;
						}
					}
				}
				float fN;
				fXMax = -0.5f * fWallWid + fHoleL - 0.05f - 0.3f;
				int i = 0;
				// The tags step (i+1) spacings left from fXMax but are clamped when less than 0.07
				// would remain. Example: L=1.0, spacing 300, i=0 gives 0.32 (no clamp) and fN =
				// fXMax − 0.3. i=1 gives 0.02 < 0.07, so fN = fXMax − 0.58 = −0.5W + 0.07.
				if (fHoleL - 0.03f - 0.05f - 0.3f - 0.001f * sInter1 * (i + 1) < 0.07f)
				{
					fN = fXMax - (fHoleL - 0.05f - 0.3f - 0.07f);
				}
				else
				{
					fN = fXMax - 0.001f * sInter1 * (i + 1);
				}
				if (TEleSteelWall.m_pVertSteels[0] != null)
				{
					float fXVert1 = fN;
					float fYVert1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
					float fZVert1 = dh;
					AddATag(pWallTrans, pView, TEleSteelWall.m_pVertSteels[0], fXVert1, fYVert1, fZVert1, 810);
				}
				i = 1;
				if (fHoleL - 0.03f - 0.05f - 0.3f - 0.001f * sInter1 * (i + 1) < 0.07f)
				{
					fN = fXMax - (fHoleL - 0.05f - 0.3f - 0.07f);
				}
				else
				{
					fN = fXMax - 0.001f * sInter1 * (i + 1);
				}
				if (TEleSteelWall.m_pVertSteels[1] != null)
				{
					float fXVert1 = fN;
					float fYVert1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
					float fZVert1 = dh;
					AddATag(pWallTrans, pView, TEleSteelWall.m_pVertSteels[1], fXVert1, fYVert1, fZVert1, 810);
				}
			}
			#endregion
			//左侧墙暗柱端节点水平钢筋
			#region
			if (TEleSteelWall.m_pAColDensitySteels[1] != null)
			{
				float fX1, fZ1, fY1;
				fX1 = -0.5f * fWallWid + fHoleL - 0.05f - 0.15f - 0.15f;

				// Piers wider than 0.55 move this tag 0.03 left, and narrower ones move it 0.03
				// right.
				if (fHoleL > 0.55f)
				{
					fX1 -= 0.03f;
				}
				else
				{
					fX1 += 0.03f;
				}

				fY1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
				fZ1 = dh;
				AddATag(pWallTrans, pView, TEleSteelWall.m_pAColDensitySteels[1], fX1, fY1, fZ1, 810);
			}
			// This uses the same position rule as the previous tag, applied to the first horn
			// steel slot.
			if (TEleSteelWall.m_pHornSteels[0] != null)
			{
				float fX1, fZ1, fY1;
				fX1 = -0.5f * fWallWid + fHoleL - 0.05f - 0.15f - 0.15f;

				if (fHoleL > 0.55f)
				{
					fX1 -= 0.03f;
				}
				else
				{
					fX1 += 0.03f;
				}

				fY1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
				fZ1 = dh;
				AddATag(pWallTrans, pView, TEleSteelWall.m_pHornSteels[0], fX1, fY1, fZ1, 810);
			}
			#endregion
			#endregion
			// The shared view field is cleared so later drawing does not target this view.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
			return true;
		}

		//生成二墙暗柱剖面图
		public bool DrawWallLeftAColDensitySectViewForTwoHole(Element pEle, int iSectNo)
		{
			// This variant rejects the same cases as the previous method and also any
			// reinforcement spacing of 130 or more.
			if (pEle.GetType() != typeof(FamilyInstance))
			{
				return false;
			}
			FamilyInstance pWall = (FamilyInstance)pEle;
			float fLeftWid = 0.0f;
			float fWallWid, fWallThk, fWallNor;
			fWallThk = fWallNor = fWallWid = fLeftWid;
			if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pWall, out fWallThk, out fWallWid, out fWallNor))
			{
				return false;
			}
			float fOutWid = 0.0f;
			float fOutR, fOutL, fOutT, fOutB, fOutW, fOutH, fOutD;
			fOutW = fOutB = fOutT = fOutL = fOutR = fOutH = fOutD = fOutWid;
			TGsGlobal.States.GraphGroup.GetPreOutWallSize(pWall, out fOutW, out fOutH, out fOutD, out fOutR, out fOutL, out fOutT, out fOutB);
			float fHoleWid = 0.0f;
			float fHoleL, fHoleH, fHoleB, fHoleW;
			fHoleW = fHoleB = fHoleH = fHoleL = fHoleWid;
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pWall, out fHoleL, out fHoleH, out fHoleB, out fHoleW);
			float fSecondHoleWid = 0.0f;
			float fSecondHoleL, fSecondHoleH, fSecondHoleB, fSecondHoleW;
			fSecondHoleW = fSecondHoleB = fSecondHoleH = fSecondHoleL = fSecondHoleWid;
			TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(pWall, out fSecondHoleL, out fSecondHoleH,
																						out fSecondHoleB, out fSecondHoleW);
			if (fHoleL + fHoleB > (fSecondHoleL + fSecondHoleB))
			{
				float fTemp = fHoleL;
				fHoleL = fSecondHoleL;
				fSecondHoleL = fTemp;

				fTemp = fHoleH;
				fHoleH = fSecondHoleH;
				fSecondHoleH = fTemp;

				fTemp = fHoleW;
				fHoleW = fSecondHoleW;
				fSecondHoleW = fTemp;

				fTemp = fHoleB;
				fHoleB = fSecondHoleB;
				fSecondHoleB = fTemp;

			}
			if (fHoleL < 0.44f)
			{
				return false;
			}
			//获取剖面图上预留孔洞四周加强筋间距
			short sAColSteelType = 2;
			TCell cell = null;
			TCell cellTag;
			cellTag = null;
			short sInter = 200;
			sbyte sDen = 8;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, out cell, out cellTag, ref sAColSteelType))
			{
				if (cell != null)
				{
					if (cell.GetCellType() == TYPE.大样钢筋)
					{
						cell.SizeToStates();
						sDen = TGsGlobal.WStates.Parameter.Density.diameter;
						sInter = TGsGlobal.WStates.Parameter.Density.interval;
					}
				}
			}

			//--------------------
			#region
			//求出预留孔洞四周加强筋的最大直径
			float fA3Width = GetSteelDiam(sDen, 3);
			// This exit happens before any view is created. As a result, every view from this
			// method uses the even-count rounding below.
			if (sInter >= 130)
			{
				return false;
			}
			//获取相关参数
			string strMark = "";
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			strMark = iSectNo.ToString();
			BoundingBoxXYZ pBox = new BoundingBoxXYZ();
			Transform pWallTrans = pWall.GetTransform();
			Transform pBoxTrans = Transform.Identity;
			pBoxTrans.BasisX = new XYZ(pWallTrans.BasisX.X, pWallTrans.BasisX.Y, pWallTrans.BasisX.Z);
			pBoxTrans.BasisZ = new XYZ(-pWallTrans.BasisZ.X, -pWallTrans.BasisZ.Y, -pWallTrans.BasisZ.Z);
			pBoxTrans.BasisY = new XYZ(-pWallTrans.BasisY.X, -pWallTrans.BasisY.Y, -pWallTrans.BasisY.Z);

			float dw = 0.5f * (-0.5f * fWallWid - TEleSteelWall.m_fLeftRightLen - 0.5f * fWallWid + fHoleL);

			float dd = 0.0f;
			// The starting height uses half of fHoleW rather than a quarter.
			float dh = fHoleH + fHoleW / 2f;

			//剖面图尺寸调整
			int num;
			float fCellSize = fWallNor - 0.055f - 0.08f - 0.12f - 0.4f;
			num = (int)(fCellSize / (sInter * 0.001f) - 0.001f);
			if (num < 1)
			{
				num = 1;
			}
			float fD = 0.5f * (fCellSize - sInter * 0.001f * (num - 1));

			int iCount = (int)((fWallNor - dh - 2f * fD - 0.055f) / (0.001f * sInter) + 0.5f);
			if (iCount < 1)
			{
				iCount = 1;
			}

			if (sInter < 130)
			{
				iCount = (iCount / 2) * 2;
			}

			// Dropping one spacing raises dh by one interval. Example: fWallNor=2.655, spacing
			// 100, fD=0.1, start 1.3 give count 11, even 10, then 9, so dh = 2.655 − (0.055 + 0.2
			// + 0.9) = 1.5.
			iCount--;

			dh = fWallNor - (0.055f + 2f * fD + iCount * 0.001f * sInter);

			XYZ pOrg;

			double dx, dy;
			double dz = 0;
			UserToDevice(dw, dd, out dx, out dy);
			UserToDevice(dh, out dz);
			pOrg = new XYZ(dx, dy, dz);
			if (pWallTrans != null)
			{
				pOrg = pWallTrans.OfPoint(pOrg);
			}
			pBoxTrans.Origin = pOrg;

			pBox.Transform = pBoxTrans;

			float fDisp = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;

			UserToDevice(0.5f * (fHoleL + TEleSteelWall.m_fLeftRightLen) + 6f * fDisp,
									 0.5f * fWallThk + fOutW + fOutL + 6f * fDisp, out dx, out dy);
			UserToDevice(0.06f, out dz);
			pBox.Min = new XYZ(-dx, -dy, -dz);
			pBox.Max = new XYZ(dx, dy, dz);
			// The box, origin mapping and crop setup match the previous method, so only dh differs
			// in the view's placement.
			View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制墙剖面图", strMark, pBox);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
			pView.DisplayStyle = DisplayStyle.HLR;
			Parameter pPara = pView.get_Parameter(BuiltInParameter.VIEWER_VOLUME_OF_INTEREST_CROP);
			if (pPara != null)
			{
				pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
			}
			this.SetSteelShowInView(pEle, pView, false);

			#region
			//标记指北针

			float fY = fWallWid * 0.5f + fDisp + TEleSteelWall.m_fLeftRightLen + 10f * fDisp;
			float fXMin, fXMax, fZ, fYMin, fYMax;
			fXMin = -0.5f * fWallThk;
			fXMax = dh;
			fYMin = fY;
			fYMax = 0.5f * fWallThk;
			fZ = fXMax;
			MarkInter(pWallTrans, pEle, fY, fXMin, fXMax, fYMin, fYMax, fZ,
							fY + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);
			#endregion
			#region
			#region //加强筋标记

			sbyte sSteelType = 16;
			if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, out cell, true))
			{
				if (cell != null)
				{
					cell.SizeToStates();
					if (cell.GetCellType() == TYPE.暗柱金属加强筋)
					{
						sSteelType = TGsGlobal.WStates.Parameter.Steel.diameter;
					}
				}
			}
			//求出加强筋的直径
			float fA1Width = GetSteelDiam(sSteelType, 3);
			//根据平面图暗柱加强筋保护层规则拟定
			float fWallCol = TEleSteelWall.m_fDistToEdge;

			//第一根偏移量按保护层相同偏移
			float fX = -0.5f * fWallWid + fHoleL + fDisp;
			fXMax = dh;
			fYMin = fX;
			fZ = fXMax;
			fXMin = -0.5f * fWallThk;
			fYMax = -0.5f * fWallThk + fWallCol - 0.5f * fA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
			//加强筋1标记
			MarkInter(pWallTrans, pEle, fX, fXMin, fXMax, fYMin, fYMax, fZ,
							fX + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);

			//加强筋2标记
			fXMin = 0.5f * fWallThk - fWallCol + 0.5f * fA1Width * 0.001f + 0.5f * fA3Width * 0.001f;
			fYMax = 0.5f * fWallThk;
			MarkInter(pWallTrans, pEle, fX, fXMin, fXMax, fYMin, fYMax, fZ,
							fX + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);

			//第二个标记
			fX = -0.5f * fWallWid + fHoleL + fDisp + 4f * fDisp;
			fXMin = -0.5f * fWallThk;
			fXMax = dh;
			fYMin = fX;
			fYMax = 0.5f * fWallThk;
			fZ = fXMax;
			MarkInter(pWallTrans, pEle, fX, fXMin, fXMax, fYMin, fYMax, fZ,
							fX + 6f * fDisp, fXMin, fXMax, fYMin + 6f * fDisp, fYMax, fZ);

			#endregion

			#region///钢筋定义

			//预留孔洞四周加强筋
			sbyte sXinDielectricTieinDiam = 6;
			//钢筋2的直径
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, out cell, out cellTag, ref sAColSteelType))
			{
				if (cell != null)
				{
					if (cell.GetCellType() == TYPE.大样钢筋)
					{
						cell.SizeToStates();
						sXinDielectricTieinDiam = TGsGlobal.WStates.Parameter.Density.diameter;
					}
				}
			}
			GetSteelDiam(sXinDielectricTieinDiam, 3);

			#endregion

			GetSteelDiam(10, 3);

			//洞口左侧墙柱的第一行钢筋
			fXMin = -0.5f * fWallThk - fDisp;
			fXMax = -fDisp;
			fYMax = fXMin;
			fX = fXMax;
			if (fHoleL >= 0.44f)
			{
				// The dimension string starts at the point 0.35 left of the hole edge, skipping
				// the wall-end segments the previous method marks.
				fYMin = -0.5f * fWallWid;
				float fHoleRight = -0.5f * fWallWid + fHoleL - 0.05f - 0.3f;
				fZ = fYMin;
				fYMin = fHoleRight - 0.5f * fA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin, fYMax - 6f * fDisp, fX);

				fYMin = -0.5f * fWallWid + fHoleL;
				fZ = -0.5f * fWallWid + fHoleL - 0.05f + 0.5f * fA1Width * 0.001f + 0.5f * fA3Width * 0.001f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin, fYMax - 6f * fDisp, fX);

				fYMin = fZ;
				fZ = -0.5f * fWallWid + fHoleL - 0.05f - 0.15f - 0.5f * fA1Width * 0.001f - 0.5f * fA3Width * 0.001f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);

				fYMin = fZ;
				fZ = fYMin - 0.15f;
				MarkInter(pWallTrans, pEle, fZ, fXMin, fXMax, fYMin, fYMax, fX,
					fZ, fXMin - 6f * fDisp, fXMax, fYMin,
					fYMax - 6f * fDisp, fX);
				///钢筋血缘
				//左侧小孔四周加强筋
				if (TEleSteelWall.m_pAColDensitySteels[0] != null)
				{
					float fX1, fY1, fZ1;
					fX1 = -0.5f * fWallWid + fHoleL - 0.05f - 0.15f - 0.075f;
					fY1 = 0.5f * fWallThk + fOutW + fOutL + 4f * fDisp;
					fZ1 = dh;
					AddATag(pWallTrans, pView, TEleSteelWall.m_pAColDensitySteels[0], fX1, fY1, fZ1, 810);
				}
			}
			#endregion
			#endregion
			// As in the previous method, m_pView is cleared only on this successful path.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
			return true;
		}
	}
}
