/*
 * Builds one Revit section view through a precast beam wall beside one of its openings, then
 * places dimension chains and rebar tags in it. The wall, opening and window sizes are read
 * through TGsGlobal.States.GraphGroup, and a section box is built from the instance transform. A
 * drawing scale of 20 is set on the shared canvas. Rebar diameters, spacings and counts are parsed
 * from TEleSteelBeamWall strings through TransDensity, TransData and TransSteel, which fill
 * TGsGlobal.WStates.Parameter. The method then marks the horn-bar zones, the window recess, the
 * longitudinal rows and the waist bars, and tags any vertical and span bars that are present. The
 * new view is the canvas's current view only from its creation until just before the final return.
 */
using System;

using Autodesk.Revit.DB;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		/// <summary>
		/// 根据某个洞口绘制预制梁墙剖面图
		/// </summary>
		public bool DrawBeamWallVertSectForOneHole(Element pEle, int iSectNo)
		{
			// Anything that is not exactly a FamilyInstance is rejected before any state is
			// touched, so no view is created for it.
			if (pEle.GetType() != typeof(FamilyInstance)) return false;
			FamilyInstance pInst = (FamilyInstance)pEle;

			// All sizes here are floats in the same user units as the 0.1, 0.025 and 0.04
			// constants below, where 0.001 times a millimetre value gives a length.
			float fLength = 0, fWidth = 0, fHeight = 0;
			//预制梁墙的尺寸
			if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInst, ref fLength, ref fWidth, ref fHeight)) return false;

			//其他参数
			float fProtectF = (float)0.1;
			float fProtectC = (float)0.060;
			float fHeightP = (float)0.1;
			float fSectWidthP = (float)0.1;
			float fBeamSpanP = (float)0.1;
			float fDeviation = (float)0.37;
			// These literals are only starting values passed by ref, and the call's return value
			// is ignored, so whatever it leaves in them is used as is.
			TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pInst, ref fProtectF, ref fProtectC, ref fHeightP, ref fSectWidthP, ref fBeamSpanP, ref fDeviation);

			//预制梁墙洞口尺寸
			float fHoleLeft = 0, fHoleTop = 0, fHoleRight = 0, fHoleBottom = 0;
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInst, ref fHoleLeft, ref fHoleTop, ref fHoleRight, ref fHoleBottom);
			// The section needs 0.1 of wall on either the left of the opening or the right of it.
			// For example, fHeight 3, fHoleLeft 0 and fHoleRight 2.95 leaves 0.05 on the right, so
			// the method returns false.
			if (fHoleLeft < 0.1f && fHeight - fHoleLeft - fHoleRight < 0.1f) return false;

			//窗口参数
			float fWinTop = (float)0.065;
			float fWinBottom = (float)0.15;
			float fWinHeight = (float)0.26;
			float fWinWidth = (float)0.17;
			// bHasWin later decides whether the section box is extended by fWinHeight and whether
			// the window recess is dimensioned.
			bool bHasWin = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(pInst, ref fWinTop, ref fWinBottom, ref fWinHeight, ref fWinWidth);

			string strSectName = "";
			// The proportion is set here, before fMyProportion is derived from it below, so every
			// offset in this method is built on 20.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			strSectName = iSectNo.ToString();
			//创建剖面视图
			BoundingBoxXYZ BoundingBox = new BoundingBoxXYZ();

			Transform inst = pInst.GetTransform();
			Transform Tr = Transform.Identity;
			// The section frame is built from the instance axes: view depth runs along the
			// negative instance X, up along instance Z, and right along the negative instance Y,
			// so the cut is taken across the wall length.
			Tr.BasisZ = new XYZ(-inst.BasisX.X, -inst.BasisX.Y, -inst.BasisX.Z);
			Tr.BasisY = new XYZ(inst.BasisZ.X, inst.BasisZ.Y, inst.BasisZ.Z);
			Tr.BasisX = new XYZ(-inst.BasisY.X, -inst.BasisY.Y, -inst.BasisY.Z);

			float fDistW, fDistH, fDistD;
			// The section slice is the window width plus 0.01, but never under 0.1. For example,
			// 0.17 gives 0.18.
			float fSectWidth = fWinWidth + 0.01f; if (fSectWidth < 0.1f) fSectWidth = (float)0.1;
			// With room on the left, the section centre sits half a slice before the opening's
			// left edge: fHeight 3, fHoleLeft 1 and slice 0.18 give -1.5 + 1 - 0.09 = -0.59.
			// Otherwise it sits half a slice past fHoleLeft + fHoleRight.
			if (fHoleLeft >= 0.1f)
			{
				fDistW = -0.5f * fHeight + fHoleLeft - 0.5f * fSectWidth;
			}
			else fDistW = -0.5f * fHeight + fHoleLeft + fHoleRight + 0.5f * fSectWidth;
			fDistH = 0;
			// The depth offset puts the origin halfway through the wall thickness plus the beam
			// height above it.
			fDistD = 0.5f * (fWidth + TEleSteelBeamWall.m_fBeamH);

			double dRealDistX = 0, dRealDistY = 0, dRealDistZ = 0;
			XYZ xyz;
			// UserToDevice converts the local offsets before inst.OfPoint maps them into model
			// space as the section origin.
			UserToDevice(fDistW, fDistH, ref dRealDistX, ref dRealDistY);
			UserToDevice(fDistD, ref dRealDistZ);
			xyz = new XYZ(dRealDistX, dRealDistY, dRealDistZ);
			if (inst != null) xyz = inst.OfPoint(xyz);
			Tr.Origin = xyz;

			BoundingBox.Transform = Tr;

			// fMyProportion is 0.001 × 20 = 0.02. Every text offset below is a multiple of it, for
			// example 6 × 0.02 = 0.12 for dimension-line offsets.
			float fMyProportion = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			if (bHasWin)
			{
				// The output order is deliberate here: the first value fills dRealDistZ (half
				// slice thickness) and the second fills dRealDistX (half length plus 0.2 margin,
				// plus fWinHeight when a window exists, since the recess extends below -0.5 ×
				// fLength).
				UserToDevice(0.5f * fSectWidth, 0.5f * fLength + fWinHeight + 10 * fMyProportion, ref dRealDistZ, ref dRealDistX);
			}
			else UserToDevice(0.5f * fSectWidth, 0.5f * fLength + 10 * fMyProportion, ref dRealDistZ, ref dRealDistX);

			UserToDevice(0.5f * (fWidth + TEleSteelBeamWall.m_fBeamH) + 8 * fMyProportion, ref dRealDistY);

			// The box is symmetric about the origin set above, so each Max component is the
			// half-extent and each Min is its negative.
			BoundingBox.Min = new XYZ(-dRealDistX, -dRealDistY, -dRealDistZ);
			BoundingBox.Max = new XYZ(dRealDistX, dRealDistY, dRealDistZ);

			// The new view becomes the canvas's current view on the next line and stays so until
			// the end. The three early returns above all come before this, so they never leave it
			// set.
			View pNewView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", strSectName, BoundingBox);

			//设定当前视图
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pNewView;	//设定当前绘图视图
			// The view parameter with this numeric built-in id is set to the number twice, for
			// example "3-3" for iSectNo 3, when the view exposes it.
			Parameter pPar = pNewView.get_Parameter((BuiltInParameter)(-1005114));
			if (pPar != null) pPar.Set(iSectNo.ToString() + "-" + iSectNo.ToString());


			sbyte bVertSteelDiam = 16;
			short wVertSteelDensityType = 2;
			TCell pCellDensity1 = null, pCellDensity2 = null;		//定义需要的Cell
			// The diameter is only taken when the first parsed cell has type 9; SizeToStates loads
			// it into Parameter.Density. Otherwise the default of 16 stays. The ref cells and
			// density type are reused by the later parse calls.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCellDensity1, ref pCellDensity2, ref wVertSteelDensityType))
			{
				if (pCellDensity1 != null && pCellDensity1.GetCellType() == 9)
				{
					pCellDensity1.SizeToStates();
					bVertSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
				}
			}

			//喇叭口钢筋
			short wHornSteelInterval = 200;
			sbyte bHornSteelDiam = 8;
			// Same parse for the horn bars; on success both diameter and spacing come from
			// Parameter.Density, otherwise the defaults of 8 and 200 stay.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref pCellDensity1, ref pCellDensity2, ref wVertSteelDensityType))
			{
				if (pCellDensity1 != null && pCellDensity1.GetCellType() == 9)
				{
					pCellDensity1.SizeToStates();
					bHornSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
					wHornSteelInterval = TGsGlobal.WStates.Parameter.Density.interval;
				}
			}

			//立筋钢筋直径
			float fVertSteelDiam = GetSteelDiam(bVertSteelDiam, 3); float fTempDiam = GetSteelDiam(12, 3);

			// Vertical dimension chains sit just beyond the +Y end of the section, with their
			// lines drawn 6 × fMyProportion further out.
			float fX = fDistW, fY = 0.5f * fLength + fMyProportion, fZ;

			float fStartX = fX, fStartY = fY, fStartZ;
			fStartZ = 0;
			const float fProtectSize = 0.04f;
			float fEndX = fStartX, fEndY = fStartY, fEndZ;
			fEndZ = 0.025f;
			// The chain first marks 0 to 0.025 and then the next fBeamSpanP. After that the start
			// is reset to fWidth, so the later chains begin at the wall top, not where this one
			// ended.
			MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6 * fMyProportion,
				fStartZ, fEndX, fEndY + 6 * fMyProportion, fEndZ);
			fStartZ = fEndZ; fEndZ = fStartZ + fBeamSpanP;
			MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6 * fMyProportion,
				fStartZ, fEndX, fEndY + 6 * fMyProportion, fEndZ);
			//固定计算值
			fStartZ = fEndZ = fWidth;

			float fPreHornSteelDiam = 0;
			int iNumHornSteel;
			float[] fHornSpace = null;
			// The upper horn zone is laid out only when more than 0.2 of wall remains above the
			// opening.
			if (fWidth - fHoleTop - fHoleBottom > 0.2f)
			{
				fTempDiam = fWidth - fHoleTop - fHoleBottom - fProtectSize - 0.025f;
				iNumHornSteel = (int)(fTempDiam / (wHornSteelInterval * 0.001f) - 0.001f); if (iNumHornSteel < 1) iNumHornSteel = 1;
				fHornSpace = new float[iNumHornSteel + 1];
				// Spacing layout: iNumHornSteel is floor(T/I − 0.001) with a minimum of 1, and the
				// leftover length is split equally into two end spaces. For T 0.9 and I 0.2, that
				// is 4 bars, end spaces of 0.15 and 0.15, then three of 0.2, summing to 0.9. For T
				// 0.15, the count is 1 and the half space of 0.075 is ≤ 0.1, so it becomes one
				// space of 0.15 and the count drops to 0.
				fHornSpace[0] = 0.5f * (fTempDiam - wHornSteelInterval * 0.001f * (iNumHornSteel - 1));
				if (fHornSpace[0] <= 0.5f * wHornSteelInterval * 0.001f)
				{
					fHornSpace[0] = 2 * fHornSpace[0]; iNumHornSteel--;
					for (int j = 1; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				else
				{
					fHornSpace[1] = fHornSpace[0];
					for (int j = 2; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				fX = fWidth - fProtectSize;
				fStartZ = fEndZ; fEndZ = fX;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
					fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
				//---标注
				for (int i = 0; i < iNumHornSteel - 1 + 2; i++)
				{
					// The spaces sum to fTempDiam, so this chain steps down from fWidth − 0.04 to
					// fHoleTop + fHoleBottom + 0.025.
					fX -= fHornSpace[i];
					fStartZ = fEndZ; fEndZ = fX;
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
						fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
				}
			}

			if (fHoleBottom > 0.2f)
			{
				// The lower end of this zone is at least fBeamSpanP, or fHoleTop if that is
				// larger. The clearance taken is 0.025 when there is no top part and 0.05
				// otherwise.
				fPreHornSteelDiam = fBeamSpanP; if (fPreHornSteelDiam < fHoleTop) fPreHornSteelDiam = fHoleTop;
				if (fHoleTop < 0.001f) fTempDiam = fHoleTop + fHoleBottom - fProtectSize - 0.025f - fPreHornSteelDiam;
				else fTempDiam = fHoleTop + fHoleBottom - fProtectSize - 0.05f - fPreHornSteelDiam;
				iNumHornSteel = (int)(fTempDiam / (wHornSteelInterval * 0.001f) - 0.001f); if (iNumHornSteel < 1) iNumHornSteel = 1;
				fHornSpace = new float[iNumHornSteel + 1];
				fHornSpace[0] = 0.5f * (fTempDiam - wHornSteelInterval * 0.001f * (iNumHornSteel - 1));
				if (fHornSpace[0] <= 0.5f * wHornSteelInterval * 0.001f)
				{
					fHornSpace[0] = 2 * fHornSpace[0]; iNumHornSteel--;
					for (int j = 1; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				else
				{
					fHornSpace[1] = fHornSpace[0];
					for (int j = 2; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				fStartZ = fEndZ; fX = fHoleTop + fHoleBottom - fProtectSize; fEndZ = fX;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
					fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
				// This loop runs iNumHornSteel + 2 passes and marks to fX before stepping it. The
				// last pass skips the subtraction, so fHornSpace is read only up to its last
				// index.
				for (int i = 0; i <= iNumHornSteel - 1 + 2; i++)
				{
					fEndZ = fX;
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
						fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
					fStartZ = fEndZ;
					if (i == iNumHornSteel - 1 + 2) continue;
					fX = fX - fHornSpace[i];
				}
				// Only when fHoleTop is about zero does the chain close down to 0.025 here;
				// otherwise the block below closes it.
				fX = 0.025f;
				if (fHoleTop < 0.001f)
				{
					fEndZ = fX;
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
						fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
				}
			}

			if (fHoleTop > 0.2f)
			{
				// The span between the beam span plus 0.025 and fHoleTop − 0.025 is spaced with
				// the same layout, then the chain closes at 0.025.
				fTempDiam = fHoleTop - fBeamSpanP - 0.025f - 0.025f;
				iNumHornSteel = (int)(fTempDiam / (wHornSteelInterval * 0.001f) - 0.001f); if (iNumHornSteel < 1) iNumHornSteel = 1;
				fHornSpace = new float[iNumHornSteel + 1];
				fHornSpace[0] = 0.5f * (fTempDiam - wHornSteelInterval * 0.001f * (iNumHornSteel - 1));
				if (fHornSpace[0] <= 0.5f * wHornSteelInterval * 0.001f)
				{
					fHornSpace[0] = 2 * fHornSpace[0]; iNumHornSteel--;
					for (int j = 1; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				else
				{
					fHornSpace[1] = fHornSpace[0];
					for (int j = 2; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				fX = fHoleTop - 0.025f;
				fStartZ = fEndZ; fEndZ = fX;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
					fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
				//---标注
				for (int i = 0; i < iNumHornSteel - 1 + 2; i++)
				{
					fX = fX - fHornSpace[i];
					fStartZ = fEndZ; fEndZ = fX;
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
						fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
				}
				fX = 0.025f;
				fStartZ = fEndZ; fEndZ = fX;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6.0f * fMyProportion,
					fStartZ, fEndX, fEndY + 6.0f * fMyProportion, fEndZ);
			}
			//----窥口部分
			if (bHasWin && fWinHeight > 0.001f)
			{
				// The window recess uses fixed 8 and 6 diameters and spacing 200, overwriting the
				// parsed values from here on.
				bVertSteelDiam = 8; fVertSteelDiam = GetSteelDiam(bVertSteelDiam, 3); wHornSteelInterval = 200; bHornSteelDiam = 6;
				fTempDiam = GetSteelDiam(bHornSteelDiam, 3);
				fStartX = fEndX = fDistW;
				fStartZ = fEndZ = fHoleTop - fWinTop - fMyProportion;
				// The recess length minus 0.05 at each end is spaced. The chain is 0.05, the
				// spaces, then the last segment to −0.5 × fLength − fWinHeight, which is again
				// 0.05 because the spaces sum to fWinHeight − 0.1.
				fX = fWinHeight - 0.05f - 0.05f;
				iNumHornSteel = (int)(fX / (wHornSteelInterval * 0.001f) - 0.001f); if (iNumHornSteel < 1) iNumHornSteel = 1;
				fHornSpace = new float[iNumHornSteel + 1];
				fHornSpace[0] = 0.5f * (fX - wHornSteelInterval * 0.001f * (iNumHornSteel - 1));
				if (fHornSpace[0] <= 0.5f * wHornSteelInterval * 0.001f)
				{
					fHornSpace[0] = 2 * fHornSpace[0]; iNumHornSteel--;
					for (int j = 1; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				else
				{
					fHornSpace[1] = fHornSpace[0];
					for (int j = 2; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				// These horizontal chains run along −Y below the length end, offset down in Z by 6
				// × fMyProportion, at the upper window edge level.
				fStartY = fEndY = -0.5f * fLength;
				fEndY = -0.5f * fLength - 0.05f;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY,
					fStartZ - 6.0f * fMyProportion, fEndX, fEndY, fEndZ - 6.0f * fMyProportion);
				for (int i = 0; i < iNumHornSteel - 1 + 2; i++)
				{
					fStartY = fEndY;
					fEndY = fStartY - fHornSpace[i];
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY,
						fStartZ - 6.0f * fMyProportion, fEndX, fEndY, fEndZ - 6.0f * fMyProportion);
				}
				fStartY = fEndY;
				fEndY = -0.5f * fLength - fWinHeight;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY,
					fStartZ - 6.0f * fMyProportion, fEndX, fEndY, fEndZ - 6.0f * fMyProportion);
				// A short vertical chain follows just past the recess end: the 15 mm cover plus
				// half a bar, and a closing segment up to fHoleTop.
				fStartY = fEndY = -0.5f * fLength - fWinHeight - fMyProportion;
				fStartX = fEndX = fDistW;
				float fTmpD = 0.015f * 1;		//留15mm的保护层
				fStartZ = fHoleTop - fWinTop; fEndZ = fStartZ + fTmpD + 0.5f * fVertSteelDiam * 0.001f;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY - 6 * fMyProportion,
					fStartZ, fEndX, fEndY - 6 * fMyProportion, fEndZ);
				fStartZ = fEndZ; fEndZ = fHoleTop - fTmpD - 0.5f * fVertSteelDiam * 0.001f;
				fStartZ = fEndZ; fEndZ = fHoleTop;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY - 6 * fMyProportion,
					fStartZ, fEndX, fEndY - 6 * fMyProportion, fEndZ);
				fStartX = fEndX = fDistW;
				// The same recess chains are repeated at the level of the lower window edge,
				// fHoleTop + fHoleBottom.
				fStartZ = fEndZ = fHoleTop + fHoleBottom - fMyProportion;
				fX = fWinHeight - 0.05f - 0.05f;
				iNumHornSteel = (int)(fX / (wHornSteelInterval * 0.001f) - 0.001f); if (iNumHornSteel < 1) iNumHornSteel = 1;
				fHornSpace = new float[iNumHornSteel + 1];
				fHornSpace[0] = 0.5f * (fX - wHornSteelInterval * 0.001f * (iNumHornSteel - 1));
				if (fHornSpace[0] <= 0.5f * wHornSteelInterval * 0.001f)
				{
					fHornSpace[0] = 2 * fHornSpace[0]; iNumHornSteel--;
					for (int j = 1; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				else
				{
					fHornSpace[1] = fHornSpace[0];
					for (int j = 2; j < iNumHornSteel - 1 + 2; j++) fHornSpace[j] = wHornSteelInterval * 0.001f;
				}
				fStartY = fEndY = -0.5f * fLength;
				fEndY = -0.5f * fLength - 0.05f;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY,
					fStartZ - 6.0f * fMyProportion, fEndX, fEndY, fEndZ - 6.0f * fMyProportion);
				for (int i = 0; i < iNumHornSteel - 1 + 2; i++)
				{
					fStartY = fEndY;
					fEndY = fStartY - fHornSpace[i];
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY,
						fStartZ - 6.0f * fMyProportion, fEndX, fEndY, fEndZ - 6.0f * fMyProportion);
				}
				fStartY = fEndY;
				fEndY = -0.5f * fLength - fWinHeight;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY,
					fStartZ - 6.0f * fMyProportion, fEndX, fEndY, fEndZ - 6.0f * fMyProportion);
				fStartY = fEndY = -0.5f * fLength - fWinHeight - fMyProportion;
				fStartX = fEndX = fDistW;
				// The vertical chain here starts at fHoleTop + fHoleBottom and closes at that plus
				// fWinBottom.
				fStartZ = fHoleTop + fHoleBottom; fEndZ = fStartZ + fTmpD + 0.5f * fVertSteelDiam * 0.001f;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY - 6 * fMyProportion,
					fStartZ, fEndX, fEndY - 6 * fMyProportion, fEndZ);
				fStartZ = fEndZ; fEndZ = fHoleTop + fHoleBottom + fWinBottom - fTmpD - 0.5f * fVertSteelDiam * 0.001f;
				fStartZ = fEndZ; fEndZ = fHoleTop + fHoleBottom + fWinBottom;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY - 6 * fMyProportion,
					fStartZ, fEndX, fEndY - 6 * fMyProportion, fEndZ);
			}

			//构件纵向钢筋直径
			sbyte bIndependentDiam = 8;
			// The longitudinal bar diameter comes from cell type 9 of the first parsed cell. The
			// second cell is also sized, but nothing is read from it here.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref pCellDensity1, ref pCellDensity2, ref wVertSteelDensityType))
			{
				if (pCellDensity1 != null && pCellDensity1.GetCellType() == 9)
				{
					pCellDensity1.SizeToStates();
					bIndependentDiam = TGsGlobal.WStates.Parameter.Density.diameter;
				}
				if (pCellDensity2 != null && pCellDensity2.GetCellType() == 9)
				{
					pCellDensity2.SizeToStates();
				}
			}
			// fBDiam is multiplied by 0.001 wherever it is added to a length below.
			float fBDiam = GetSteelDiam(bIndependentDiam, 3);		//绘制的钢筋的直径


			float fProtect = TEleSteelBeamWall.m_fProtect, fBeamH = TEleSteelBeamWall.m_fBeamH;
			//直接绘制
			fX = fDistW;
			// Three undimensioned segments (flag false) trace the top bar line along Y: from each
			// end, the cover plus half a bar, and the run between them.
			fStartX = fX; fStartY = -0.5f * fLength; fStartZ = fWidth + fBeamH - fProtect + fMyProportion;
			fEndX = fX; fEndY = -0.5f * fLength + fProtect + 0.5f * fBDiam * 0.001f; fEndZ = fStartZ; MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, false);
			fStartY = -0.5f * fLength + fProtect + 0.5f * fBDiam * 0.001f;
			fEndY = 0.5f * fLength - fProtect - 0.5f * fBDiam * 0.001f;
			MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, false);
			fStartY = 0.5f * fLength - fProtect - 0.5f * fBDiam * 0.001f;
			fEndY = 0.5f * fLength;
			MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, false);

			//根据配筋确定钢筋个数
			sbyte bSteel1Num, bSteel1Diam, bSteel2Num, bSteel2Diam, bSteel3Num, bSteel3Diam;
			bSteel1Num = bSteel2Num = bSteel3Num = 0;
			//默认分12的
			bSteel1Diam = bSteel2Diam = bSteel3Diam = 12;
			// The bottom-steel string fills up to three rows. Counts stay 0 and diameters stay 12
			// when parsing fails or the cell type is not one of the four handled.
			if (TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref pCellDensity1, true) && pCellDensity1 != null)
			{
				pCellDensity1.SizeToStates();
				// Each cell type reads a different parameter group. Type 30 maps its third row
				// into row 2, and type 32 maps its fourth row into row 3.
				switch (pCellDensity1.GetCellType())
				{
					case 8:
						bSteel1Num = TGsGlobal.WStates.Parameter.Steel.number; bSteel1Diam = TGsGlobal.WStates.Parameter.Steel.diameter;
						break;
					case 16:
						bSteel1Num = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
						bSteel2Num = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
						bSteel1Diam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
						bSteel2Diam = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
						break;
					case 30:
						bSteel1Num = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
						bSteel2Num = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
						bSteel1Diam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
						bSteel2Diam = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
						break;
					case 32:
						bSteel1Num = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
						bSteel2Num = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
						bSteel3Num = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
						bSteel1Diam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
						bSteel2Diam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
						bSteel3Diam = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
						break;
				}
			}
			//---确定标注的部分
			float fSteelDiam1 = GetSteelDiam(bSteel1Diam, 3);
			// Row centres stack from the wall top: cover, the longitudinal bar, then half of row
			// 1. Each following row adds half of each diameter and a gap.
			fX = fWidth + fProtect + fBDiam * 0.001f + 0.5f * fSteelDiam1 * 0.001f;
			float fMarkSteelTop = fWidth;
			if (bSteel1Num > 1) fMarkSteelTop = fX;
			fX += 0.5f * bSteel1Diam * 0.001f;
			// The gap between rows is the larger diameter when either exceeds 25, else 0.025. For
			// example, 28 and 20 give 0.028, while 20 and 20 give 0.025.
			if (bSteel2Diam > 25 || bSteel1Diam > 25)
			{
				if (bSteel1Diam > bSteel2Diam) fX += bSteel1Diam * 0.001f;
				else fX += bSteel2Diam * 0.001f;
			}
			else fX += 0.025f;
			fX += 0.5f * bSteel2Diam * 0.001f;
			if (bSteel2Num > 1) fMarkSteelTop = fX;
			fX += 0.5f * bSteel2Diam * 0.001f;
			if (bSteel2Diam > 25 || bSteel3Diam > 25)
			{
				if (bSteel2Diam > bSteel3Diam) fX += bSteel2Diam * 0.001f;
				else fX += bSteel3Diam * 0.001f;
			}
			else fX += 0.025f;
			fX += 0.5f * bSteel3Diam * 0.001f;
			// fMarkSteelTop ends at the centre of the highest row holding more than one bar, or
			// fWidth if none does.
			if (bSteel3Num > 1) fMarkSteelTop = fX;

			// This chain marks from the wall top to the first row centre and continues from there.
			fStartX = fDistW; fStartY = 0.5f * fLength + fMyProportion; fStartZ = fWidth;
			fEndX = fStartX; fEndY = fStartY; fEndZ = fWidth + fProtect + fBDiam * 0.001f + 0.5f * fSteelDiam1 * 0.001f;
			MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6 * fMyProportion,
				fStartZ, fEndX, fEndY + 6 * fMyProportion, fEndZ);
			fStartZ = fEndZ;
			float fMarkBeamBottom = fWidth + fBeamH - fProtect;
			bSteel1Num = 0;
			bSteel1Diam = 12;
			// Math.Abs makes a negative parsed count positive. If parsing fails, the count stays 0
			// and no waist marks are made.
			if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeamWall.m_sWaistSteel, ref pCellDensity1, true) && pCellDensity1 != null)
			{
				pCellDensity1.SizeToStates();
				if (pCellDensity1.GetCellType() == 8)
				{
					bSteel1Num = (sbyte)Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
					bSteel1Diam = TGsGlobal.WStates.Parameter.Steel.diameter;
				}
			}
			// Half the waist count is spread between fMarkSteelTop and fMarkBeamBottom: iSteelNum
			// = bSteel1Num / 2, so a count of 1 gives none.
			int iSteelNum = bSteel1Num / 2;
			if (iSteelNum > 0)
			{
				fZ = fMarkBeamBottom - fMarkSteelTop; if (fZ < 0.1f) fZ = (float)0.1;
				fX = 0.5f * (fMarkBeamBottom + fMarkSteelTop);
				for (int i = 0; i < iSteelNum; i++)
				{
					// The marks are evenly spread over a band of at least 0.1, centred between the
					// two limits. For limits 0.25 and 0.75 and 2 bars, they fall at 0.25 + 0.5/3 ≈
					// 0.417 and 0.583.
					fEndZ = fX - 0.5f * fZ + fZ / (iSteelNum + 1) * (i + 1);
					MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6 * fMyProportion,
						fStartZ, fEndX, fEndY + 6 * fMyProportion, fEndZ);
					fStartZ = fEndZ;
				}
			}
			// The chain is closed at fWidth + fDeviation only if it has not already reached that
			// height.
			if (fStartZ < fWidth + fDeviation)
			{
				fEndZ = fWidth + fDeviation;
				MarkInter(inst, pEle, fStartX, fStartY, fStartZ, fEndX, fEndY, fEndZ, fStartX, fStartY + 6 * fMyProportion,
					fStartZ, fEndX, fEndY + 6 * fMyProportion, fEndZ);
			}

			// A tag is placed for each bar object that exists. The two vertical bars are tagged on
			// opposite Y sides at two thirds of fWidth, all with the same final argument 810.
			if (TEleSteelBeamWall.m_pVertSteels[0] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - 4 * fMyProportion; fDistD = fWidth * 2f / 3f;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pVertSteels[0], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pVertSteels[1] != null)
			{
				fDistW = fDistW; fDistH = 0.5f * fLength + 4 * fMyProportion; fDistD = fWidth * 2f / 3f;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pVertSteels[1], fDistW, fDistH, fDistD, 810);
			}
			// Upper span bars are tagged along the recess at thirds of fWinHeight or past its end,
			// just above fHoleTop + fHoleBottom + fWinBottom. Index 3 sits just below fHoleTop +
			// fHoleBottom.
			if (TEleSteelBeamWall.m_pUpSpanSteels[0] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight / 3f; fDistD = fHoleTop + fHoleBottom + fWinBottom + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pUpSpanSteels[0], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pUpSpanSteels[1] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight * 2f / 3f; fDistD = fHoleTop + fHoleBottom + fWinBottom + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pUpSpanSteels[1], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pUpSpanSteels[2] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight - 2 * fMyProportion; fDistD = fHoleTop + fHoleBottom + fWinBottom + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pUpSpanSteels[2], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pUpSpanSteels[3] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight - 2 * fMyProportion; fDistD = fHoleTop + fHoleBottom - 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pUpSpanSteels[3], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pUpSpanSteels[4] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight / 3f; fDistD = fHoleTop + fHoleBottom + fWinBottom + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pUpSpanSteels[4], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pUpSpanSteels[5] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight * 2f / 3f; fDistD = fHoleTop + fHoleBottom + fWinBottom + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pUpSpanSteels[5], fDistW, fDistH, fDistD, 810);
			}
			// Lower span bars are tagged the same way, just above fHoleTop. Index 3 sits just
			// below fHoleTop − fWinTop.
			if (TEleSteelBeamWall.m_pDownSpanSteels[0] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight / 3f; fDistD = fHoleTop + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pDownSpanSteels[0], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pDownSpanSteels[1] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight * 2f / 3f; fDistD = fHoleTop + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pDownSpanSteels[1], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pDownSpanSteels[2] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight - 2 * fMyProportion; fDistD = fHoleTop + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pDownSpanSteels[2], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pDownSpanSteels[3] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight - 2 * fMyProportion; fDistD = fHoleTop - fWinTop - 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pDownSpanSteels[3], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pDownSpanSteels[4] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight / 3f; fDistD = fHoleTop + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pDownSpanSteels[4], fDistW, fDistH, fDistD, 810);
			}
			if (TEleSteelBeamWall.m_pDownSpanSteels[5] != null)
			{
				fDistW = fDistW; fDistH = -0.5f * fLength - fWinHeight * 2f / 3f; fDistD = fHoleTop + 4 * fMyProportion;
				AddATag(inst, pNewView, TEleSteelBeamWall.m_pDownSpanSteels[5], fDistW, fDistH, fDistD, 810);
			}

			//清除当前视图
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

			// True is returned whenever a view was created, whether or not any tags were added.
			return true;
		}
	}
}
