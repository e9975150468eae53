/*
 * Generates rebar and embedded parts for a precast beam-wall family instance that has two
 * openings, handing off to the no-hole or one-hole routines when either opening is missing or has
 * zero size. SteelBeamWallForTwoHole reads the wall, opening and span sizes and orders the
 * openings so the first is the left one. It then clears the element's existing steel and embeds
 * and resets the TEleSteelBeamWall static slot arrays. Next it places lifting, support and tie
 * inserts, and finally calls the beam, pier, window and span helpers region by region.
 * GetPreWallSecondHoleSize supplies the second opening's sizes. SteelWindowMidForBeamWall lays
 * horizontal bars in the strip between the openings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		/// <summary>
		/// In element-local coordinates, X runs from -0.5*fDH to 0.5*fDH. Opening one spans x from
		/// -0.5*fDH+fHL to that plus fHW and z from fHL2 to fHL2+fHH. Opening two uses fHL3, fHW2,
		/// fHL4 and fHH3 the same way, and fDL is the thickness across Y.
		/// </summary>
		public void SteelBeamWallForTwoHole(Element pEle)
		{
			FamilyInstance familyInstance = (FamilyInstance)pEle;
			float fDL = 0f;
			float fDL2 = fDL;
			float fDH = fDL2;
			// Without the overall wall size nothing can be placed, so the method stops before
			// deleting anything.
			if (!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(familyInstance, ref fDL, ref fDL2, ref fDH))
			{
				return;
			}
			float fSteelMidHeight = 0.1f;
			float fDS = 0.06f;
			float fSteelMidVerDist = 0.1f;
			float fSMVerDist = 0.1f;
			float fSteelEndHorDist = 0.1f;
			float fSpanHeight = 0.37f;
			// The defaults above stay in force for any value the element does not supply.
			TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(familyInstance, ref fSteelMidHeight, ref fDS, ref fSteelMidVerDist, ref fSMVerDist, ref fSteelEndHorDist, ref fSpanHeight);
			float fHL = 0f;
			float fHL2 = fHL;
			float fHW = fHL2;
			float fHH = fHL;
			// An opening under 1 mm wide or high counts as absent, so the wall is handled as a
			// wall without openings.
			if (!TGsGlobal.States.GraphGroup.GetPreWallHoleSize(familyInstance, ref fHL, ref fHL2, ref fHW, ref fHH) || Math.Abs(fHW) < 0.001 || Math.Abs(fHH) < 0.001)
			{
				SteelBeamWallForNoHole(pEle);
				return;
			}
			float fHL3 = 0f;
			float fHL4 = fHL3;
			float fHW2 = fHL4;
			float fHH3 = fHL3;
			// The second opening is checked only after the first is known to be valid; a missing
			// second opening selects the one-hole layout.
			if (!TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(familyInstance, ref fHL3, ref fHL4, ref fHW2, ref fHH3) || Math.Abs(fHW2) < 0.001 || Math.Abs(fHH3) < 0.001)
			{
				SteelBeamWallForOneHole(pEle);
				return;
			}
			float fDeltLeft = 0.065f;
			float fHTopDist = 0.15f;
			float fDHUp = 0.26f;
			float fSpLen = 0.17f;
			float fDeltRight = 0.065f;
			float fHBotDist = 0.15f;
			float fDHDn = 0.26f;
			float fSLng = 0.17f;
			bool bUpSpan = false;
			bool bDnSpan = false;
			// A shared span size applies to both openings, so its values are copied to the second
			// set.
			bUpSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(familyInstance, ref fDeltLeft, ref fHTopDist, ref fDHUp, ref fSpLen);
			if (bUpSpan)
			{
				fDeltRight = fDeltLeft;
				fHBotDist = fHTopDist;
				fDHDn = fDHUp;
				fSLng = fSpLen;
				bDnSpan = bUpSpan;
			}
			// Only when no shared span size exists are separate first and second span sizes read.
			if (!bUpSpan)
			{
				bUpSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallFirstWindowSpanSize(familyInstance, ref fDeltLeft, ref fHTopDist, ref fDHUp, ref fSpLen);
				bDnSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallSecondWindowSpanSize(familyInstance, ref fDeltRight, ref fHBotDist, ref fDHDn, ref fSLng);
			}
			// If opening one's right edge lies further right than opening two's, every per-opening
			// value and span flag is exchanged. This keeps opening one on the left, which all
			// region formulas below assume.
			if (fHL + fHW > fHL3 + fHW2)
			{
				float fSwap = fHL;
				fHL = fHL3;
				fHL3 = fSwap;
				fSwap = fHL2;
				fHL2 = fHL4;
				fHL4 = fSwap;
				fSwap = fHW;
				fHW = fHW2;
				fHW2 = fSwap;
				fSwap = fHH;
				fHH = fHH3;
				fHH3 = fSwap;
				fSwap = fDeltLeft;
				fDeltLeft = fDeltRight;
				fDeltRight = fSwap;
				fSwap = fHTopDist;
				fHTopDist = fHBotDist;
				fHBotDist = fSwap;
				fSwap = fDHUp;
				fDHUp = fDHDn;
				fDHDn = fSwap;
				fSwap = fSpLen;
				fSpLen = fSLng;
				fSLng = fSwap;
				bool bSwap = bUpSpan;
				bUpSpan = bDnSpan;
				bDnSpan = bSwap;
			}
			TLinkedList<Element> list = new TLinkedList<Element>();
			list.AddLast(pEle);
			DelSteelOnPrecast(list);
			list.Clear();
			DelBuildInOnPrecast(pEle, null);
			Transform transform = ((Instance)familyInstance).GetTransform();
			// The slots are refilled below only when the matching symbol or face exists, so
			// clearing first keeps entries from an earlier element out of this one.
			for (int i = 0; i < TEleSteelBeamWall.m_pMJ1s.Length; i++)
			{
				TEleSteelBeamWall.m_pMJ1s[i] = null;
			}
			for (int i = 0; i < TEleSteelBeamWall.m_pMJ2s.Length; i++)
			{
				TEleSteelBeamWall.m_pMJ2s[i] = null;
			}
			for (int i = 0; i < TEleSteelBeamWall.m_pVertSteels.Length; i++)
			{
				TEleSteelBeamWall.m_pVertSteels[i] = null;
			}
			for (int i = 0; i < TEleSteelBeamWall.m_pHornSteels.Length; i++)
			{
				TEleSteelBeamWall.m_pHornSteels[i] = null;
			}
			for (int i = 0; i < TEleSteelBeamWall.m_pBeamSteels.Length; i++)
			{
				TEleSteelBeamWall.m_pBeamSteels[i] = null;
			}
			for (int i = 0; i < TEleSteelBeamWall.m_pUpSpanSteels.Length; i++)
			{
				TEleSteelBeamWall.m_pUpSpanSteels[i] = null;
			}
			for (int i = 0; i < TEleSteelBeamWall.m_pDownSpanSteels.Length; i++)
			{
				TEleSteelBeamWall.m_pDownSpanSteels[i] = null;
			}
			new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)).FirstOrDefault((Element t) => t.Name == "8 HPB300");
			TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
			FamilySymbol familySymbol = null;
			// An empty or null name leaves the symbol null, which skips the hanger block below;
			// the support and link symbols follow the same rule.
			if (TEleSteelBeamWall.m_bHangerName != null && TEleSteelBeamWall.m_bHangerName.Length > 0)
			{
				familySymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bHangerFamilyName, TEleSteelBeamWall.m_bHangerName);
			}
			FamilySymbol familySymbol2 = null;
			if (TEleSteelBeamWall.m_bSupportName != null && TEleSteelBeamWall.m_bSupportName.Length > 0)
			{
				familySymbol2 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bSupportFamilyName, TEleSteelBeamWall.m_bSupportName);
			}
			Face brepFace = null;
			Face faceBot = null;
			Face faceTop = null;
			// The bounds passed are ±0.5*fDH along X and ±0.5*fDL along Y, the element's footprint
			// in local coordinates.
			float minVal = -0.5f * fDL;
			float maxVal = 0.5f * fDL;
			float minVal2 = -0.5f * fDH;
			float maxVal2 = 0.5f * fDH;
			GetPrecastWallFace(pEle, transform, minVal2, maxVal2, minVal, maxVal, ref faceBot, ref faceTop, ref brepFace);
			XYZ bOrientation = transform.BasisX;
			// Gives the X centroid of the fDH by (fDL2+fSpanHeight) rectangle with both openings
			// removed. The full rectangle's centroid is at x=0, so only the openings'
			// area-weighted centres appear, negated, over the net area. An opening left of centre
			// pushes the result right.
			float fMJ1Dist = (-fHH * fHW * (-0.5f * fDH + fHL + 0.5f * fHW) - fHH3 * fHW2 * (-0.5f * fDH + fHL3 + 0.5f * fHW2)) / (fDL2 * fDH + fSpanHeight * fDH - fHW * fHH - fHW2 * fHH3);
			if (faceTop != null && familySymbol != null)
			{
				float fLeftHanger;
				float fRightHanger;
				// When the left pier is wider than 0.2 and the centroid is not right of centre,
				// the left hanger sits half the left pier in from the opening. Otherwise the right
				// hanger sits half the right pier in, and the other hanger is solved so both
				// straddle the centroid.
				if (fHL > 0.2f && fMJ1Dist < 0.001f)
				{
					fLeftHanger = 0.5f * fHL;
					// Rounds a non-negative distance to the nearest 0.05. For example, 0.37 gives
					// 7.4+0.5=7.9, truncated to 7, then 0.35. The int cast truncates toward zero,
					// so negative values do not round symmetrically.
					fLeftHanger = (float)(int)((double)fLeftHanger * 1000.0 / 50.0 + 0.5) * 50f * 0.001f;
					fRightHanger = 2f * fMJ1Dist - (-0.5f * fDH + fHL - fLeftHanger) - (-0.5f * fDH + fHL3 + fHW2);
					fRightHanger = (float)(int)((double)fRightHanger * 1000.0 / 50.0 + 0.5) * 50f * 0.001f;
				}
				else
				{
					fRightHanger = 0.5f * (fDH - fHL3 - fHW2);
					fRightHanger = (float)(int)((double)fRightHanger * 1000.0 / 50.0 + 0.5) * 50f * 0.001f;
					fLeftHanger = -(2f * fMJ1Dist - (-0.5f * fDH + fHL3 + fHW2 + fRightHanger) - (-0.5f * fDH + fHL));
					fLeftHanger = (float)(int)((double)fLeftHanger * 1000.0 / 50.0 + 0.5) * 50f * 0.001f;
				}
				// Turns the edge distances into X positions: left of opening one's left edge and
				// right of opening two's right edge. Before rounding, xRight = 2*fMJ1Dist - xLeft.
				fLeftHanger = -0.5f * fDH + fHL - fLeftHanger;
				fRightHanger = -0.5f * fDH + fHL3 + fHW2 + fRightHanger;
				TEleSteelBeamWall.m_pMJ1s[0] = AddBuildIn(transform, fLeftHanger, 0f, fDL2 + fSpanHeight, faceTop, bOrientation, familySymbol, "吊件");
				TEleSteelBeamWall.m_pMJ1s[1] = AddBuildIn(transform, fRightHanger, 0f, fDL2 + fSpanHeight, faceTop, bOrientation, familySymbol, "吊件");
			}
			if (brepFace != null && familySymbol2 != null)
			{
				float fSupportZ = 0.55f;
				float fSupportDist;
				float fSupportRest;
				// The right pier's support nuts are placed only if it is wider than 0.2, at half
				// the pier plus 0.05 from the wall's right end, at two heights on brepFace. For
				// example, a 0.8 pier puts them 0.45 from the end.
				if (fDH - fHL3 - fHW2 > 0.2f)
				{
					fSupportDist = 0.5f * (fDH - fHL3 - fHW2) + 0.05f;
					fSupportRest = fDH - fHL3 - fHW2 - fSupportDist;
					fSupportDist = fDH - fHL3 - fHW2 - fSupportRest;
					TEleSteelBeamWall.m_pMJ2s[0] = AddBuildIn(transform, 0.5f * fDH - fSupportDist, -0.5f * fDL, fSupportZ, brepFace, bOrientation, familySymbol2, "零时支撑预埋螺母");
					TEleSteelBeamWall.m_pMJ2s[1] = AddBuildIn(transform, 0.5f * fDH - fSupportDist, -0.5f * fDL, fSupportZ + 1.39f - fSpanHeight, brepFace, bOrientation, familySymbol2, "零时支撑预埋螺母");
				}
				// The left pier is mirrored into slots 2 and 3 using fHL as the pier width.
				if (fHL > 0.2f)
				{
					fSupportDist = 0.5f * fHL + 0.05f;
					fSupportRest = fHL - fSupportDist;
					fSupportDist = fHL - fSupportRest;
					TEleSteelBeamWall.m_pMJ2s[3] = AddBuildIn(transform, -(0.5f * fDH - fSupportDist), -0.5f * fDL, fSupportZ + 1.39f - fSpanHeight, brepFace, bOrientation, familySymbol2, "零时支撑预埋螺母");
					TEleSteelBeamWall.m_pMJ2s[2] = AddBuildIn(transform, -(0.5f * fDH - fSupportDist), -0.5f * fDL, fSupportZ, brepFace, bOrientation, familySymbol2, "零时支撑预埋螺母");
				}
			}
			FamilySymbol familySymbol3 = null;
			if (TEleSteelBeamWall.m_bLinkName != null && TEleSteelBeamWall.m_bLinkName.Length > 0)
			{
				familySymbol3 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bLinkFamilyName, TEleSteelBeamWall.m_bLinkName);
			}
			if (brepFace != null && familySymbol3 != null)
			{
				float fLinkStep = 0.3f;
				// Tie inserts in the left pier use a 0.3 grid clear of fSteelMidVerDist at each
				// side. For example, fHL=1.0 with 0.1 gives (0.8/0.3-0.001)=2.66, so 2 rows, at
				// the pier centre ±0.15.
				if (fHL > fSteelMidVerDist * 2f + 0.1f)
				{
					int nRows = (int)((fHL - fSteelMidVerDist * 2f) / fLinkStep - 0.001f);
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fDL2 - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						// Rows are centred on the region's midpoint: the first sits half the grid
						// span above it and each next one is one step lower; columns centre on
						// 0.5*fDL2 the same way.
						float fLinkX = 0.5f * (-0.5f * fDH - 0.5f * fDH + fHL) + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * fDL2 + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
				// Right pier: the region runs from opening two's right edge to the wall end at
				// 0.5*fDH.
				if (fDH - fHL3 - fHW2 > fSteelMidVerDist * 2f + 0.1f)
				{
					int nRows = (int)((fDH - fHL3 - fHW2 - fSteelMidVerDist * 2f) / fLinkStep - 0.001f);
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fDL2 - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						float fLinkX = 0.5f * (-0.5f * fDH + fHL3 + fHW2 + 0.5f * fDH) + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * fDL2 + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
				// Strip between the openings, from opening one's right edge to opening two's left
				// edge.
				if (fHL3 - fHL - fHW > fSteelMidVerDist * 2f + 0.1f)
				{
					int nRows = (int)((fHL3 - fHL - fHW - fSteelMidVerDist * 2f) / fLinkStep - 0.001f);
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fDL2 - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						float fLinkX = 0.5f * (-0.5f * fDH + fHL + fHW - 0.5f * fDH + fHL3) + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * fDL2 + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
				// Below opening one the rows span the opening width. For example, fHW=1.0 gives
				// (int)(3.33)+1=4 rows, and since 4*0.3 > 1.0 no row is added, so the rows span
				// 0.9 centred on the opening.
				if (fHL2 > fSteelMidHeight * 2f + 0.1f)
				{
					int nRows = (int)(fHW / fLinkStep - 0.001f) + 1;
					if ((float)nRows * fLinkStep <= fHW)
					{
						nRows++;
					}
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fHL2 - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						float fLinkX = -0.5f * fDH + fHL + 0.5f * fHW + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * fHL2 + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
				if (fHL4 > fSteelMidHeight * 2f + 0.1f)
				{
					int nRows = (int)(fHW2 / fLinkStep - 0.001f) + 1;
					if ((float)nRows * fLinkStep <= fHW2)
					{
						nRows++;
					}
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fHL4 - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						float fLinkX = -0.5f * fDH + fHL3 + 0.5f * fHW2 + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * fHL4 + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
				// Above opening one the columns are centred on the middle of the band between the
				// opening top and fDL2.
				if (fDL2 - fHL2 - fHH > fSteelMidHeight * 2f + 0.1f)
				{
					int nRows = (int)(fHW / fLinkStep - 0.001f) + 1;
					if ((float)nRows * fLinkStep <= fHW)
					{
						nRows++;
					}
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fDL2 - fHL2 - fHH - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						float fLinkX = -0.5f * fDH + fHL + 0.5f * fHW + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * (fHL2 + fHH + fDL2) + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
				if (fDL2 - fHL4 - fHH3 > fSteelMidHeight * 2f + 0.1f)
				{
					int nRows = (int)(fHW2 / fLinkStep - 0.001f) + 1;
					if ((float)nRows * fLinkStep <= fHW2)
					{
						nRows++;
					}
					if (nRows < 1)
					{
						nRows = 1;
					}
					int nCols = (int)((fDL2 - fHL4 - fHH3 - fSteelMidHeight) / fLinkStep - 0.001f);
					if (nCols < 1)
					{
						nCols = 1;
					}
					for (int i = 0; i < nRows; i++)
					{
						float fLinkX = -0.5f * fDH + fHL3 + 0.5f * fHW2 + 0.5f * (float)(nRows - 1) * fLinkStep - fLinkStep * (float)i;
						for (int j = 0; j < nCols; j++)
						{
							float fLinkZ = 0.5f * (fHL4 + fHH3 + fDL2) + 0.5f * (float)(nCols - 1) * fLinkStep - fLinkStep * (float)j;
							AddBuildIn(transform, fLinkX, -0.5f * fDL, fLinkZ, brepFace, bOrientation, familySymbol3, "纤维拉结筋");
						}
					}
				}
			}
			// Beam steel is laid across the full wall before the pier and window steel.
			SteelBeamForBeamWall(pEle, fDL, fDL2, fDH, fSpanHeight);
			bool bLeftAth = false;
			// bLeftAth is set only when both piers are equal within 1 mm.
			if (Math.Abs(fHL - (fDH - fHL3 - fHW2)) < 0.001)
			{
				bLeftAth = true;
			}
			bool bLeftShort = false;
			bool bRightShort = false;
			// Each flag marks a pier wider than 1.01. Each pier routine receives the opposite
			// pier's flag.
			if (!(fHL <= 1.01f))
			{
				bLeftShort = true;
			}
			if (!(fDH - fHL3 - fHW2 <= 1.01f))
			{
				bRightShort = true;
			}
			// Piers 0.2 wide or narrower get no pier steel.
			if (fHL > 0.2f)
			{
				DrawWallLeftSteelForBeamWall(pEle, fHL, fHL2, fHH, bLeftAth, bRightShort, 0, "a", 0);
			}
			if (fDH - fHL3 - fHW2 > 0.2f)
			{
				DrawWallRightSteelForBeamWall(pEle, fDH - fHL3 - fHW2, fHL4, fHH3, bLeftAth, bLeftShort, 0, "a", 0);
			}
			float fZ1;
			// The band above both openings starts at the higher opening top.
			if (fHL2 + fHH >= fHL4 + fHH3)
			{
				fZ1 = fHL2 + fHH;
			}
			else
			{
				fZ1 = fHL4 + fHH3;
			}
			float fZ2 = fDL2;
			float fX1;
			// A left pier of 0.05 or less is treated as absent, so the band runs to the wall's
			// left end; the right side does the same with 0.5*fDH.
			if (fHL > 0.05f)
			{
				fX1 = -0.5f * fDH + fHL;
			}
			else
			{
				fX1 = -0.5f * fDH;
			}
			float fX2;
			if (fDH - fHL3 - fHW2 > 0.05f)
			{
				fX2 = -0.5f * fDH + fHL3 + fHW2;
			}
			else
			{
				fX2 = 0.5f * fDH;
			}
			// Mode 2 covers the full band over both openings and the strip between them.
			SteelWindowUpForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 2);
			// When the opening tops differ by over 0.05, pier steel fills the step between them. A
			// lower left top uses fHL3 as the width from the left end; otherwise the width runs
			// from opening one's right edge to the right end.
			if (Math.Abs(fHL2 + fHH - fHL4 - fHH3) > 0.05)
			{
				bLeftAth = false;
				bRightShort = false;
				if (fHL2 + fHH < fHL4 + fHH3)
				{
					DrawWallLeftSteelForBeamWall(pEle, fHL3, fHL2 + fHH, fHL4 + fHH3 - (fHL2 + fHH), bLeftAth, bRightShort, 2, "b", 1);
				}
				else
				{
					DrawWallRightSteelForBeamWall(pEle, fDH - fHL - fHW, fHL4 + fHH3, fHL2 + fHH - (fHL4 + fHH3), bLeftAth, bLeftShort, 2, "b", 1);
				}
			}
			string fLSplitSide = "";
			// "L" is passed only when the tops differ and wall remains above opening two.
			if (Math.Abs(fHL2 + fHH - fHL4 - fHH3) > 0.01 && fDL2 - fHL4 - fHH3 > 0.01)
			{
				fLSplitSide = "L";
			}
			fZ1 = fHL2 + fHH;
			fZ2 = fDL2;
			if (fHL > 0.05f)
			{
				fX1 = -0.5f * fDH + fHL;
			}
			else
			{
				fX1 = -0.5f * fDH;
			}
			fX2 = -0.5f * fDH + fHL + fHW;
			// Mode 1 covers the band above opening one alone, from its top to fDL2.
			SteelWindowUpForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 1, fLSplitSide);
			fLSplitSide = "";
			if (Math.Abs(fHL2 + fHH - fHL4 - fHH3) > 0.01 && fDL2 - fHL2 - fHH > 0.01)
			{
				fLSplitSide = "R";
			}
			fZ1 = fHL4 + fHH3;
			fX1 = -0.5f * fDH + fHL3;
			if (fDH - fHL3 - fHW2 > 0.05f)
			{
				fX2 = -0.5f * fDH + fHL3 + fHW2;
			}
			else
			{
				fX2 = 0.5f * fDH;
			}
			// The same band above opening two; "R" applies when the tops differ and wall remains
			// above opening one.
			SteelWindowUpForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 1, fLSplitSide, false);
			fZ1 = 0f;
			fZ2 = fDL2;
			fX1 = -0.5f * fDH + fHL + fHW;
			fX2 = -0.5f * fDH + fHL3;
			// Mode 3 covers the strip between the openings over the full height from 0 to fDL2.
			SteelWindowUpForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 3);
			fZ1 = 0f;
			// The band below both openings ends at the lower sill.
			if (fHL2 >= fHL4)
			{
				fZ2 = fHL4;
			}
			else
			{
				fZ2 = fHL2;
			}
			if (fHL > 0.05f)
			{
				fX1 = -0.5f * fDH + fHL;
			}
			else
			{
				fX1 = -0.5f * fDH;
			}
			if (fDH - fHL3 - fHW2 > 0.05f)
			{
				fX2 = -0.5f * fDH + fHL3 + fHW2;
			}
			else
			{
				fX2 = 0.5f * fDH;
			}
			SteelWindowDownForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 2);
			// A sill difference over 0.05 gets step pier steel, mirroring the top-step case.
			if (Math.Abs(fHL2 - fHL4) > 0.05)
			{
				bLeftAth = false;
				bRightShort = false;
				if (fHL2 > fHL4)
				{
					DrawWallLeftSteelForBeamWall(pEle, fHL3, fHL4, fHL2 - fHL4, bLeftAth, bRightShort, 2, "b", 2);
				}
				else
				{
					DrawWallRightSteelForBeamWall(pEle, fDH - fHL - fHW, fHL2, fHL4 - fHL2, bLeftAth, bLeftShort, 2, "b", 2);
				}
			}
			if (fHL2 > fHL4)
			{
				fZ1 = fHL2;
			}
			else
			{
				fZ1 = fHL4;
			}
			if (fHL2 + fHH > fHL4 + fHH3)
			{
				fZ2 = fHL4 + fHH3;
			}
			else
			{
				fZ2 = fHL2 + fHH;
			}
			fX1 = -0.5f * fDH + fHL + fHW;
			fX2 = -0.5f * fDH + fHL3;
			// Between the openings, horizontal bars fill only the height both openings share: from
			// the higher sill to the lower top.
			SteelWindowMidForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2);
			fLSplitSide = "";
			if (Math.Abs(fHL2 - fHL4) > 0.01 && fHL4 > 0.01)
			{
				fLSplitSide = "L";
			}
			fZ1 = 0f;
			fZ2 = fHL2;
			if (fHL > 0.05f)
			{
				fX1 = -0.5f * fDH + fHL;
			}
			else
			{
				fX1 = -0.5f * fDH;
			}
			fX2 = -0.5f * fDH + fHL + fHW;
			// Below opening one, from 0 to its sill.
			SteelWindowDownForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 1, fLSplitSide);
			fLSplitSide = "";
			if (Math.Abs(fHL2 - fHL4) > 0.01 && fHL2 > 0.01)
			{
				fLSplitSide = "R";
			}
			fZ2 = fHL4;
			fX1 = -0.5f * fDH + fHL3;
			if (fDH - fHL3 - fHW2 > 0.05f)
			{
				fX2 = -0.5f * fDH + fHL3 + fHW2;
			}
			else
			{
				fX2 = 0.5f * fDH;
			}
			// Below opening two, from 0 to its sill.
			SteelWindowDownForBeamWall(pEle, fDL, fZ1, fZ2, fX1, fX2, fDH, 1, fLSplitSide, false);
			bool bLocateCenter = true;
			// Span steel frames opening one from fSpLen beyond each side. It sits above the top by
			// fHTopDist and below the sill by fDeltLeft, through Y from -0.5*fDL-fDHUp to 0.5*fDL.
			if (bUpSpan)
			{
				// "R" is set only when both openings have span steel and their widths differ by 1
				// mm or more.
				fLSplitSide = ((!bDnSpan || Math.Abs(fHW - fHW2) < 0.001) ? "" : "R");
				bLocateCenter = true;
				fX1 = -0.5f * fDH + fHL - fSpLen;
				fX2 = -0.5f * fDH + fHL + fHW + fSpLen;
				fZ1 = fHL2 + fHH;
				fZ2 = fZ1 + fHTopDist;
				float bStart = -0.5f * fDL - fDHUp;
				float bEnd = 0.5f * fDL;
				SteelWindowUpSpanForBeamWall(pEle, fZ1, fZ2, fX1, fX2, bStart, bEnd, fDL, fLSplitSide, bLocateCenter);
				fZ2 = fHL2;
				fZ1 = fZ2 - fDeltLeft;
				SteelWindowDownSpanForBeamWall(pEle, fZ1, fZ2, fX1, fX2, bStart, bEnd, fDL, fLSplitSide, bLocateCenter);
			}
			// Opening two gets the same framing from its own span values, with bLocateCenter
			// false.
			if (bDnSpan)
			{
				fLSplitSide = ((!bUpSpan || Math.Abs(fHW - fHW2) < 0.001) ? "" : "L");
				bLocateCenter = false;
				fX1 = -0.5f * fDH + fHL3 - fSLng;
				fX2 = -0.5f * fDH + fHL3 + fHW2 + fSLng;
				fZ1 = fHL4 + fHH3;
				fZ2 = fZ1 + fHBotDist;
				float bStart = -0.5f * fDL - fDHDn;
				float bEnd = 0.5f * fDL;
				SteelWindowUpSpanForBeamWall(pEle, fZ1, fZ2, fX1, fX2, bStart, bEnd, fDL, fLSplitSide, bLocateCenter);
				fZ2 = fHL4;
				fZ1 = fZ2 - fDeltRight;
				SteelWindowDownSpanForBeamWall(pEle, fZ1, fZ2, fX1, fX2, bStart, bEnd, fDL, fLSplitSide, bLocateCenter);
			}
		}

		/// <summary>
		/// Reads the type parameters DL2, DH2, L2 and H2, each converted by Utils.FeetTom. Each
		/// uses the first match if one exists; any not found leaves the caller's value unchanged.
		/// Returns true if at least one was read.
		/// </summary>
		public bool GetPreWallSecondHoleSize(FamilySymbol familySymbol, ref float fDL2, ref float fDH2, ref float fL2, ref float fH2)
		{
			bool result = false;
			Parameter parameter = null;
			IList<Parameter> parameters = ((Element)familySymbol).GetParameters("DL2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fDL2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			parameters = ((Element)familySymbol).GetParameters("DH2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fDH2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			parameters = ((Element)familySymbol).GetParameters("L2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fL2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			parameters = ((Element)familySymbol).GetParameters("H2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fH2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Type values take precedence. If the type yields any of the four, the instance's own
		/// parameters are not read at all, even for values the type lacks.
		/// </summary>
		public bool GetPreWallSecondHoleSize(Element pEle, ref float fDL2, ref float fDH2, ref float fL2, ref float fH2)
		{
			FamilyInstance familyInstance = (FamilyInstance)pEle;
			if (TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(familyInstance.Symbol, ref fDL2, ref fDH2, ref fL2, ref fH2))
			{
				return true;
			}
			bool result = false;
			Parameter parameter = null;
			IList<Parameter> parameters = pEle.GetParameters("DL2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fDL2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			parameters = pEle.GetParameters("DH2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fDH2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			parameters = pEle.GetParameters("L2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fL2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			parameters = pEle.GetParameters("H2");
			if (parameters.Count > 0)
			{
				parameter = parameters[0];
				if (parameter != null)
				{
					fH2 = (float)Utils.FeetTom(parameter.AsDouble());
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Places pairs of horizontal bars, one 0.03 inside each face, across x from fX1+0.025 to
		/// fX2-0.025. The bars step down from 0.04 below fZ2 to the bottom of the range.
		/// </summary>
		public void SteelWindowMidForBeamWall(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2)
		{
			FamilyInstance familyInstance = (FamilyInstance)pEle;
			float fSteelMidHeight = 0.1f;
			float fDS = 0.06f;
			float fSteelMidVerDist = 0.1f;
			float fSMVerDist = 0.1f;
			float fSteelEndHorDist = 0.1f;
			float fSpanHeight = 0.37f;
			// Of these sizes only fSteelEndHorDist is used here.
			TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(familyInstance, ref fSteelMidHeight, ref fDS, ref fSteelMidVerDist, ref fSMVerDist, ref fSteelEndHorDist, ref fSpanHeight);
			float fWidth = fWallB;
			float fHeight = fZ2 - fZ1;
			// Regions narrower or lower than 0.01 get no bars.
			if (fX2 - fX1 < 0.01f)
			{
				return;
			}
			if (fHeight < 0.01f)
			{
				return;
			}
			Rebar rebar;
			Transform transform = ((Instance)familyInstance).GetTransform();
			RebarShape rebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
			short nBarCodeIndex = 2;
			TCell dbCell = null;
			TCell trfCell = null;
			short fInterval = 300;
			sbyte diameter = 8;
			sbyte type = 3;
			// Bar diameter, spacing in millimetres and type come from the m_sHornSteel density
			// when it converts to a cell of type 9; otherwise 8, 300 and 3 are used.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref dbCell, ref trfCell, ref nBarCodeIndex) && dbCell != null && dbCell.GetCellType() == 9)
			{
				dbCell.SizeToStates();
				diameter = TGsGlobal.WStates.Parameter.Density.diameter;
				fInterval = TGsGlobal.WStates.Parameter.Density.interval;
				type = TGsGlobal.WStates.Parameter.Density.type;
			}
			GetSteelDiam(diameter, 3);
			// Bars never go lower than fSteelEndHorDist or fZ1, whichever is higher.
			float fBottom = fSteelEndHorDist;
			if (fBottom < fZ1)
			{
				fBottom = fZ1;
			}
			float fRange;
			// A region starting at the wall bottom keeps 0.025 clear above the lowest bar, and
			// other regions keep 0.05.
			if (fZ1 < 0.001f)
			{
				fRange = fZ2 - 0.04f - 0.025f - fBottom;
			}
			else
			{
				fRange = fZ2 - 0.04f - 0.05f - fBottom;
			}
			// For example, fZ2=1.5 and fZ1=0.6 give fRange=0.81, and 0.81/0.3-0.001 gives 2
			// intervals. Anything under one interval still gets 1.
			int nCount = (int)(fRange / (fInterval * 0.001f) - 0.001f);
			if (nCount < 1)
			{
				nCount = 1;
			}
			float[] fSteps = new float[nCount + 1];
			fSteps[0] = 0.5f * (fRange - fInterval * 0.001f * (float)(nCount - 1));
			// When the leftover is no more than one interval, as when fRange is under one
			// interval, the leftover becomes a single first step. Otherwise it is split into two
			// equal first steps; in the example, 0.255, 0.255 and 0.3 sum to 0.81.
			if (fSteps[0] <= 0.5f * fInterval * 0.001f)
			{
				fSteps[0] *= 2f;
				nCount--;
				for (int i = 1; i < nCount - 1 + 2; i++)
				{
					fSteps[i] = fInterval * 0.001f;
				}
			}
			else
			{
				fSteps[1] = fSteps[0];
				for (int i = 2; i < nCount - 1 + 2; i++)
				{
					fSteps[i] = fInterval * 0.001f;
				}
			}
			// The first pair sits 0.04 below the top, before the stepped pairs.
			float fZ = fZ2 - 0.04f;
			RebarBarType bTyp = GetRebarBarType(type, diameter);
			float fSideLeft = -0.5f * fWidth + 0.03f;
			float fSideRight = 0.5f * fWidth - 0.03f;
			rebar = Create_reber_Byline(transform, fX1 + 0.025f, fSideLeft, fZ, fX2 - 0.025f, fSideLeft, fZ, pEle, transform.BasisY, m_activeUIDocument.Document, rebarShape, bTyp, null, null, "水平分布筋", "2gM");
			rebar = Create_reber_Byline(transform, fX1 + 0.025f, fSideRight, fZ, fX2 - 0.025f, fSideRight, fZ, pEle, transform.BasisY, m_activeUIDocument.Document, rebarShape, bTyp, null, null, "水平分布筋", "2gM");
			// The steps add up to fRange, so the last pair lands at fBottom plus the clearance
			// chosen above.
			for (int j = 0; j < nCount - 1 + 2; j++)
			{
				fZ -= fSteps[j];
				rebar = Create_reber_Byline(transform, fX1 + 0.025f, fSideLeft, fZ, fX2 - 0.025f, fSideLeft, fZ, pEle, transform.BasisY, m_activeUIDocument.Document, rebarShape, bTyp, null, null, "水平分布筋", "2gM");
				rebar = Create_reber_Byline(transform, fX1 + 0.025f, fSideRight, fZ, fX2 - 0.025f, fSideRight, fZ, pEle, transform.BasisY, m_activeUIDocument.Document, rebarShape, bTyp, null, null, "水平分布筋", "2gM");
				// The right-side bar at about two thirds of the way down is kept in slot 6.
				if (j == (nCount - 1 + 2) * 2 / 3 - 1)
				{
					TEleSteelBeamWall.m_pHornSteels[6] = rebar;
				}
			}
			// A region from the wall bottom gets one more bar at z=0.025 on the fSideLeft line.
			if (fZ1 < 0.001f)
			{
				fZ = 0.025f;
				rebar = Create_reber_Byline(transform, fX1 + 0.025f, fSideLeft, fZ, fX2 - 0.025f, fSideLeft, fZ, pEle, transform.BasisY, m_activeUIDocument.Document, rebarShape, bTyp, null, null, "水平分布筋", "2gM");
			}
		}
	}
}
