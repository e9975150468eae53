/*
 * Places the reinforcement for one end zone of a precast wall, running from x = 0.5 × wall length
 * back by fDL1. It reads the wall size from the family instance and resolves bar specs from the
 * TEleSteelWall spec strings through WStates. It then draws the vertical bars with their sleeves,
 * six column bars, and two end bars. Last it draws a top-down stack of closed loops and ties, one
 * set per level. Static fields on TEleSteelWall supply settings such as edge distance, extension
 * lengths and socket names, and receive one chosen bar of many groups in fixed array slots. Work
 * is done only by creating Revit elements and setting their parameters; nothing is returned.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup:TGraph
    {
		/// <summary>
		/// Draws every bar for an end zone of length fDL1 at the +x end of the wall.
		/// pWallLateralFace may be null; then no sleeve is placed. bMirror and bAnotherWallBranch
		/// only decide whether loop tags get an R suffix. fDH1 and fH1 set two heights that pick
		/// which loop iterations are recorded. fHoleTopH sets the height from which shorter loops
		/// replace the long ones.
		/// </summary>
		public void DrawWallRightSteel(Element pEle, float fDL1, float fDH1, float fH1, float fHoleTopH, Face pWallLateralFace, bool bMirror, bool bAnotherWallBranch)
		{
			// The hard cast throws if pEle is not a FamilyInstance. The same element supplies the
			// transform and is passed as host to every bar.
			FamilyInstance familyInstance = (FamilyInstance)pEle;
			float fInit = 0f;
			float fWallHeight = fInit;
			float fWallLength = fInit;
			float fWallThick = fInit;
			// If the wall size cannot be read, the method returns before creating anything.
			if (!TGsGlobal.States.GraphGroup.GetPreWallSize(familyInstance, ref fWallThick, ref fWallLength, ref fWallHeight))
			{
				return;
			}
			Rebar rebar = null;
			FamilyInstance sleeve = null;
			FamilySymbol socketSymbol1 = null;
			// A socket symbol is looked up only when its name is set. A null symbol later
			// suppresses every sleeve on the face that uses it: socket 1 serves one face and
			// socket 2 the other.
			if (TEleSteelWall.m_bSocketName1 != null && TEleSteelWall.m_bSocketName1.Length > 0)
			{
				socketSymbol1 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSocketFamilyName1, TEleSteelWall.m_bSocketName1);
			}
			FamilySymbol socketSymbol2 = null;
			if (TEleSteelWall.m_bSocketName2 != null && TEleSteelWall.m_bSocketName2.Length > 0)
			{
				socketSymbol2 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelWall.m_bSocketFamilyName2, TEleSteelWall.m_bSocketName2);
			}
			// All coordinates below are handed to the helpers together with this transform. x runs
			// in [-0.5·length, 0.5·length] along the wall, y runs across the thickness with 0 at
			// mid-thickness, and z rises from 0 at the wall bottom.
			Transform transform = familyInstance.GetTransform();
			float fDistToEdge = 0.055f;
			// The literal is replaced at once by the configured edge distance. Column bar centres
			// sit at y = ±(0.5·thickness − fDistToEdge).
			fDistToEdge = TEleSteelWall.m_fDistToEdge;
			float fSleeveShift = 0.055f;
			XYZ sleeveDir;
			// A mirrored instance points sleeves along −BasisX, and the second-face sleeves shift
			// by −0.055 along x instead of +0.055.
			if (!familyInstance.Mirrored)
			{
				sleeveDir = transform.BasisX;
			}
			else
			{
				sleeveDir = -transform.BasisX;
				fSleeveShift = -0.055f;
			}
			// This one straight shape is reused for every bar made by Create_reber_Byline and is
			// also passed to the tie helpers.
			RebarShape rebarShape = TGsGlobal.GetReBarShape(this.m_activeUIDocument.Document, "01");
			short cellCount = 2;
			TCell tCell;
			// Both cells start null and are passed by ref to each TransSteel/TransDensity call
			// below, so each parse overwrites the previous result.
			TCell tCell2 = (tCell = null);
			sbyte colDiam = 16;
			sbyte colType = 3;
			// The column bar defaults to 16 mm, type 3. It is overridden only when the spec string
			// parses and the cell type check passes; SizeToStates pushes the cell into
			// WStates.Parameter, which is read right after.
			if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref tCell, true) && tCell != null)
			{
				tCell.SizeToStates();
				if (tCell.GetCellType() == 8)
				{
					colType = TGsGlobal.WStates.Parameter.Steel.type;
					colDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
				}
			}
			// Diameters are multiplied by 0.001 wherever they enter a coordinate, so a 16 mm bar
			// adds 0.016.
			float fColDiam = GetSteelDiam(colDiam, 3);
			float fBar10Diam = GetSteelDiam(10, 3);
			float fGap = 0.04f;
			float fSleeveHeight;
			// Sleeve height grows with column diameter: 12 or less gives 0.144, up to 14 gives
			// 0.159, anything larger 0.174. Sleeves sit 0.04 below this, and threaded bars start
			// 1.5 diameters below it.
			if (colDiam <= 12)
			{
				fSleeveHeight = 0.144f;
			}
			else if (colDiam <= 14)
			{
				fSleeveHeight = 0.159f;
			}
			else
			{
				fSleeveHeight = 0.174f;
			}
			RebarBarType colBarType = GetRebarBarType(colType, colDiam);
			// The 10 mm type takes the column bar's type code. It is used for the default inner
			// bars and the narrow-edge end bars.
			RebarBarType bar10Type = GetRebarBarType(colType, 10);
			// The density, horn, pull and vertical specs all follow one pattern: set defaults,
			// then override them only when TransDensity succeeds and the cell type check passes. A
			// failed parse keeps the defaults without any message.
			short densityInterval = 200;
			sbyte densityDiam = 8;
			sbyte densityType = 3;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref tCell, ref tCell2, ref cellCount) && tCell != null && tCell.GetCellType() == 9)
			{
				tCell.SizeToStates();
				densityDiam = TGsGlobal.WStates.Parameter.Density.diameter;
				densityInterval = TGsGlobal.WStates.Parameter.Density.interval;
				densityType = TGsGlobal.WStates.Parameter.Density.type;
			}
			float fDensityDiam = GetSteelDiam(densityDiam, 3);
			RebarBarType densityBarType = GetRebarBarType(densityType, densityDiam);
			short hornInterval = 200;
			sbyte hornDiam = 8;
			sbyte hornType = 3;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sHornSteel, ref tCell, ref tCell2, ref cellCount) && tCell != null && tCell.GetCellType() == 9)
			{
				tCell.SizeToStates();
				hornDiam = TGsGlobal.WStates.Parameter.Density.diameter;
				hornInterval = TGsGlobal.WStates.Parameter.Density.interval;
				hornType = TGsGlobal.WStates.Parameter.Density.type;
			}
			float fHornDiam = GetSteelDiam(hornDiam, 3);
			RebarBarType hornBarType = GetRebarBarType(hornType, hornDiam);
			// Only diameter and type are read for the pull spec; its interval is ignored.
			sbyte pullDiam = 6;
			sbyte pullType = 3;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sPullSteel, ref tCell, ref tCell2, ref cellCount) && tCell != null && tCell.GetCellType() == 9)
			{
				tCell.SizeToStates();
				pullDiam = TGsGlobal.WStates.Parameter.Density.diameter;
				pullType = TGsGlobal.WStates.Parameter.Density.type;
			}
			float fPullDiam = GetSteelDiam(pullDiam, 3);
			RebarBarType pullBarType = GetRebarBarType(pullType, pullDiam);
			// The vertical spec defaults to 16 mm at 300 spacing. A narrow edge replaces these
			// values further down anyway.
			short vertInterval = 300;
			sbyte vertDiam = 16;
			sbyte vertType = 3;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sVertSteel, ref tCell, ref tCell2, ref cellCount) && tCell != null && tCell.GetCellType() == 9)
			{
				tCell.SizeToStates();
				vertDiam = TGsGlobal.WStates.Parameter.Density.diameter;
				vertInterval = TGsGlobal.WStates.Parameter.Density.interval;
				vertType = TGsGlobal.WStates.Parameter.Density.type;
			}
			float fVertDiam = GetSteelDiam(vertDiam, 3);
			// Inner face bars default to 10 mm; a wide edge swaps them to 6 mm.
			RebarBarType innerBarType = bar10Type;
			float fInnerDiam = fBar10Diam;
			string sOuterTag;
			string sInnerTag;
			bool bWideEdge = false;
			// A fDL1 of 1.01 or less counts as a narrow edge. There the threaded vertical bars
			// copy the column bar's diameter and type at a fixed 300 spacing, whatever the
			// vertical spec said, and take the 2Za/2Zb tags. For example, fDL1 = 0.8 stays here
			// and 1.2 takes the other branch.
			if (fDL1 <= 1.01f)
			{
				vertInterval = 300;
				vertDiam = colDiam;
				fVertDiam = GetSteelDiam(vertDiam, 3);
				vertType = colType;
				sOuterTag = "2Za";
				sInnerTag = "2Zb";
			}
			else
			{
				// On a wide edge the inner bars become 6 mm of the vertical type, and tags switch
				// to the 3a/3b series. hornDiam, hornInterval, hornType and fHornDiam take the
				// density values. bWideEdge later selects 12 mm end bars and the second loop
				// variant.
				innerBarType = GetRebarBarType(vertType, 6);
				fInnerDiam = GetSteelDiam(6, 3);
				bWideEdge = true;
				hornDiam = densityDiam;
				hornInterval = densityInterval;
				hornType = densityType;
				fHornDiam = GetSteelDiam(hornDiam, 3);
				sOuterTag = "3a";
				sInnerTag = "3b";
			}
			// This is built after the branch so that it follows the narrow-edge override of
			// vertDiam and vertType.
			RebarBarType vertBarType = GetRebarBarType(vertType, vertDiam);
			// Nothing at all is drawn for an end zone shorter than 0.44.
			if (fDL1 >= 0.44f)
			{
				// vertCount counts the intermediate vertical positions between the column group
				// and the wall end. Example with fDL1 = 1.0 and interval 300: (1.0 − 0.38) / 0.3 +
				// 0.001 = 2.07, truncated to 2. At fDL1 = 0.44 with 300 spacing the count is 0 and
				// the loop is skipped.
				int vertCount = (int)((fDL1 - 0.03f - 0.05f - 0.3f) / (0.001f * (float)vertInterval) + 0.001f);
				bool bOuter = true;
				// fStartX is the column bar nearest the wall end; the other two column bars sit
				// 0.15 and 0.3 further in. Example with length 3.0 and fDL1 1.0: 1.5 − 1.0 + 0.35
				// = 0.85.
				float fStartX = 0.5f * fWallLength - fDL1 + 0.05f + 0.3f;
				// The thread length is 1.5 bar diameters, so 16 mm gives 0.024.
				float fThreadLen = 1.5f * (float)vertDiam * 0.001f;
				float fX1, fY1, fZ1, fX2, fY2, fZ2;
				// Positions step outward from fStartX by the vertical interval. The first pass
				// takes the else branch because bOuter starts true. Even i put the long threaded
				// bar on the +y face and the short inner bar on −y; odd i swap faces. Mirrored
				// flips both signs.
				for (int i = 0; i < vertCount; i++)
				{
					// The last bar is clamped when less than 0.07 would remain, which puts it at
					// 0.5·length − 0.07. Example with length 3.0, fDL1 1.0 and interval 300: i = 0
					// gives 1.15. For i = 1, 0.62 − 0.6 = 0.02 < 0.07, so x = 0.85 + 0.58 = 1.43
					// instead of 1.45.
					if (fDL1 - 0.03f - 0.05f - 0.3f - 0.001f * (float)vertInterval * (float)(i + 1) < 0.07f)
					{
						fX1 = fStartX + (fDL1 - 0.05f - 0.3f - 0.07f);
					}
					else
					{
						fX1 = fStartX + 0.001f * (float)vertInterval * (float)(i + 1);
					}
					fX2 = fX1;
					if (!bOuter)
					{
						// The long bar on the −y face is placed so that its face-side edge lines
						// up with the column bars' face-side edge: face offset, minus half the
						// column diameter, plus half its own. Example with thickness 0.2, edge
						// distance 0.055 and 16 mm for both: −0.1 + 0.055 − 0.008 + 0.008 =
						// −0.045.
						fY1 = -0.5f * fWallThick + fDistToEdge - 0.5f * fColDiam * 0.001f + 0.5f * fVertDiam * 0.001f;
						if (familyInstance.Mirrored)
						{
							fY1 = -fY1;
						}
						// Threaded bars start 1.5 of their own diameters below the sleeve height
						// and run m_fUpLen above the wall top.
						fZ1 = fSleeveHeight - 1.5f * (float)vertDiam * 0.001f;
						fY2 = fY1;
						fZ2 = fWallHeight + TEleSteelWall.m_fUpLen;
						rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, vertBarType, null, null, "\u7ad6\u5411\u7b4b", sOuterTag);
						// Three named parameters are set only when the rebar exists and has them.
						// The first gets the thread length, the second gets m_fUpLen, and the
						// third gets a fixed text prefix plus the thread length. Each value goes
						// through TGsGlobal.mTomm and ToString. The same block repeats for every
						// threaded bar below.
						if (rebar != null && fThreadLen > 0.001f)
						{
							Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
							if (leftLine != null)
							{
								leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
							}
						}
						if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
						{
							Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
							if (rightLine != null)
							{
								rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
							}
						}
						if (rebar != null && fThreadLen > 0.001f)
						{
							Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
							if (remark != null)
							{
								remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
							}
						}
						// A sleeve is placed 0.04 below the sleeve height only when a face was
						// supplied and socket 1 resolved. The sleeve variable keeps only the
						// latest instance.
						if (pWallLateralFace != null && socketSymbol1 != null)
						{
							sleeve = AddBuildIn(transform, fX1, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol1, "\u5957\u7b52\u7ec4\u4ef6");
						}
						// The short bar on the opposite face has its edge aligned with the column
						// bars' inner edge. It runs from 0.015 above the bottom to 0.015 below the
						// top and has no thread.
						fY1 = 0.5f * fWallThick - fDistToEdge + 0.5f * fColDiam * 0.001f - 0.5f * fInnerDiam * 0.001f;
						if (familyInstance.Mirrored)
						{
							fY1 = -fY1;
						}
						fZ1 = 0.015f;
						fY2 = fY1;
						fZ2 = fWallHeight - 0.015f;
						rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, innerBarType, null, null, "\u7ad6\u5411\u7b4b", sInnerTag);
						// Only the inner bar from i == 1 is stored, so with vertCount below 2 slot
						// 11 keeps whatever it held before.
						if (i == 1)
						{
							TEleSteelWall.m_pVertSteels[11] = rebar;
						}
						bOuter = true;
					}
					else
					{
						fY1 = -(-0.5f * fWallThick + fDistToEdge - 0.5f * fColDiam * 0.001f + 0.5f * fVertDiam * 0.001f);
						if (familyInstance.Mirrored)
						{
							fY1 = -fY1;
						}
						fZ1 = fSleeveHeight - 1.5f * (float)vertDiam * 0.001f;
						fY2 = fY1;
						fZ2 = fWallHeight + TEleSteelWall.m_fUpLen;
						rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, vertBarType, null, null, "\u7ad6\u5411\u7b4b", sOuterTag);
						// The long bar from the first position is stored in slot 10. It is
						// overwritten only when vertCount is at least 1.
						if (i == 0)
						{
							TEleSteelWall.m_pVertSteels[10] = rebar;
						}
						if (rebar != null && fThreadLen > 0.001f)
						{
							Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
							if (leftLine != null)
							{
								leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
							}
						}
						if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
						{
							Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
							if (rightLine != null)
							{
								rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
							}
						}
						if (rebar != null && fThreadLen > 0.001f)
						{
							Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
							if (remark != null)
							{
								remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
							}
						}
						if (pWallLateralFace != null && socketSymbol2 != null)
						{
							// Sleeves on this face use socket 2 and are shifted along x by
							// fSleeveShift.
							sleeve = AddBuildIn(transform, fX1 + fSleeveShift, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol2, "\u5957\u7b52\u7ec4\u4ef6");
						}
						fY1 = -(0.5f * fWallThick - fDistToEdge + 0.5f * fColDiam * 0.001f - 0.5f * fInnerDiam * 0.001f);
						if (familyInstance.Mirrored)
						{
							fY1 = -fY1;
						}
						fZ1 = 0.015f;
						fY2 = fY1;
						fZ2 = fWallHeight - 0.015f;
						rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, innerBarType, null, null, "\u7ad6\u5411\u7b4b", sInnerTag);
						bOuter = false;
					}
				}
				// The column group has three bars per face at fStartX, fStartX − 0.15 and fStartX
				// − 0.3, centred exactly fDistToEdge in from the face. The thread length and start
				// height now come from the column diameter instead of the vertical one.
				fY1 = -0.5f * fWallThick + fDistToEdge;
				fThreadLen = 1.5f * (float)colDiam * 0.001f;
				fZ1 = fSleeveHeight - 1.5f * (float)colDiam * 0.001f;
				fY2 = fY1;
				fZ2 = fWallHeight + TEleSteelWall.m_fUpLen;
				fX1 = fX2 = fStartX;
				rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, colBarType, null, null, "\u7ad6\u5411\u7b4b", "2Za");
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
					if (leftLine != null)
					{
						leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
				{
					Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
					if (rightLine != null)
					{
						rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
					}
				}
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
					if (remark != null)
					{
						remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (pWallLateralFace != null && socketSymbol1 != null)
				{
					sleeve = AddBuildIn(transform, fX1, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol1, "\u5957\u7b52\u7ec4\u4ef6");
				}
				// The middle bar of the −y face.
				fX1 = fX2 = fStartX - 0.15f;
				rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, colBarType, null, null, "\u7ad6\u5411\u7b4b", "2Za");
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
					if (leftLine != null)
					{
						leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
				{
					Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
					if (rightLine != null)
					{
						rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
					}
				}
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
					if (remark != null)
					{
						remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				// The −y middle column bar is kept in slot 10, overwriting the earlier value.
				TEleSteelWall.m_pAColSteels[10] = rebar;
				if (pWallLateralFace != null && socketSymbol1 != null)
				{
					sleeve = AddBuildIn(transform, fX1, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol1, "\u5957\u7b52\u7ec4\u4ef6");
					// A non-null slot is never overwritten here, so only the first sleeve stored
					// in it stays.
					if (TEleSteelWall.m_pTTs[2] == null)
					{
						TEleSteelWall.m_pTTs[2] = sleeve;
					}
				}
				fX1 = fX2 = fStartX - 0.3f;
				rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, colBarType, null, null, "\u7ad6\u5411\u7b4b", "2Za");
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
					if (leftLine != null)
					{
						leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
				{
					Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
					if (rightLine != null)
					{
						rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
					}
				}
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
					if (remark != null)
					{
						remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (pWallLateralFace != null && socketSymbol1 != null)
				{
					sleeve = AddBuildIn(transform, fX1, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol1, "\u5957\u7b52\u7ec4\u4ef6");
				}
				// The +y face column bars use the same three x positions and the same thread
				// values, with socket 2 sleeves shifted by fSleeveShift.
				fY1 = -(-0.5f * fWallThick + fDistToEdge);
				fZ1 = fSleeveHeight - 1.5f * (float)colDiam * 0.001f;
				fY2 = fY1;
				fZ2 = fWallHeight + TEleSteelWall.m_fUpLen;
				fX1 = fX2 = fStartX;
				rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, colBarType, null, null, "\u7ad6\u5411\u7b4b", "2Za");
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
					if (leftLine != null)
					{
						leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
				{
					Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
					if (rightLine != null)
					{
						rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
					}
				}
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
					if (remark != null)
					{
						remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (pWallLateralFace != null && socketSymbol2 != null)
				{
					sleeve = AddBuildIn(transform, fX1 + fSleeveShift, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol2, "\u5957\u7b52\u7ec4\u4ef6");
					// This slot is likewise filled only while it is still empty.
					if (TEleSteelWall.m_pTTs[3] == null)
					{
						TEleSteelWall.m_pTTs[3] = sleeve;
					}
				}
				fX1 = fX2 = fStartX - 0.15f;
				rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, colBarType, null, null, "\u7ad6\u5411\u7b4b", "2Za");
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
					if (leftLine != null)
					{
						leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
				{
					Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
					if (rightLine != null)
					{
						rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
					}
				}
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
					if (remark != null)
					{
						remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (pWallLateralFace != null && socketSymbol2 != null)
				{
					sleeve = AddBuildIn(transform, fX1 + fSleeveShift, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol2, "\u5957\u7b52\u7ec4\u4ef6");
				}
				fX1 = fX2 = fStartX - 0.3f;
				rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, colBarType, null, null, "\u7ad6\u5411\u7b4b", "2Za");
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter leftLine = rebar.LookupParameter("\u5de6\u5206\u5272\u7ebf");
					if (leftLine != null)
					{
						leftLine.Set(TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (rebar != null && TEleSteelWall.m_fUpLen > 0.001f)
				{
					Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
					if (rightLine != null)
					{
						rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fUpLen).ToString());
					}
				}
				if (rebar != null && fThreadLen > 0.001f)
				{
					Parameter remark = rebar.LookupParameter("\u5907\u6ce8");
					if (remark != null)
					{
						remark.Set("\u4e00\u7aef\u8f66\u4e1d\u957f\u5ea6" + TGsGlobal.mTomm(fThreadLen).ToString());
					}
				}
				if (pWallLateralFace != null && socketSymbol2 != null)
				{
					sleeve = AddBuildIn(transform, fX1 + fSleeveShift, fY1, fSleeveHeight - 0.04f, pWallLateralFace, sleeveDir, socketSymbol2, "\u5957\u7b52\u7ec4\u4ef6");
				}
				// The 12 mm diameter is also used for the wide-edge end ties further down.
				float fBar12Diam = GetSteelDiam(12, 3);
				// Two end bars stand at x = 0.5·length − 0.03, one per face, with their inner
				// edges aligned like the inner bars. A narrow edge uses 10 mm bars tagged 2Zb and
				// a wide edge 12 mm bars tagged 3c. Only the second, −y bar is stored.
				if (!bWideEdge)
				{
					fX1 = 0.5f * fWallLength - 0.03f;
					fX2 = fX1;
					fY1 = 0.5f * fWallThick - fDistToEdge + 0.5f * fColDiam * 0.001f - 0.5f * fBar10Diam * 0.001f;
					fZ1 = 0.015f;
					fY2 = fY1;
					fZ2 = fWallHeight - 0.015f;
					rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, bar10Type, null, null, "\u7ad6\u5411\u7b4b", "2Zb");
					fY1 = -(0.5f * fWallThick - fDistToEdge + 0.5f * fColDiam * 0.001f - 0.5f * fBar10Diam * 0.001f);
					fY2 = fY1;
					rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, bar10Type, null, null, "\u7ad6\u5411\u7b4b", "2Zb");
					TEleSteelWall.m_pAColSteels[11] = rebar;
				}
				else
				{
					RebarBarType bar12Type = GetRebarBarType(vertType, 12);
					fX1 = 0.5f * fWallLength - 0.03f;
					fX2 = fX1;
					fY1 = 0.5f * fWallThick - fDistToEdge + 0.5f * fColDiam * 0.001f - 0.5f * fBar12Diam * 0.001f;
					fZ1 = 0.015f;
					fY2 = fY1;
					fZ2 = fWallHeight - 0.015f;
					rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, bar12Type, null, null, "\u7ad6\u5411\u7b4b", "3c");
					fY1 = -(0.5f * fWallThick - fDistToEdge + 0.5f * fColDiam * 0.001f - 0.5f * fBar12Diam * 0.001f);
					fY2 = fY1;
					rebar = Create_reber_Byline(transform, fX1, fY1, fZ1, fX2, fY2, fZ2, pEle, transform.BasisY, this.m_activeUIDocument.Document, rebarShape, bar12Type, null, null, "\u7ad6\u5411\u7b4b", "3c");
					TEleSteelWall.m_pVertSteels[12] = rebar;
				}
				// This is the height spanned by the loop levels. It is the wall height less 0.055
				// at the top, 0.08 at the bottom, and 0.4 + 0.12 taken by the five fixed levels
				// drawn after the loop. Example: height 2.8 gives 2.145.
				float fDensityHeight = fWallHeight - 0.055f - 0.08f - 0.12f - 0.4f;
				// Example: 2.145 / 0.2 − 0.001 = 10.72, truncated to 10. A result below 1 is
				// raised to 1.
				int densityCount = (int)(fDensityHeight / ((float)densityInterval * 0.001f) - 0.001f);
				if (densityCount < 1)
				{
					densityCount = 1;
				}
				// steps[i] is the drop after level i. The first two drops split the remainder
				// equally and the rest equal the interval, so the steps always add up to
				// fDensityHeight. Example: 0.5 × (2.145 − 0.2 × 9) = 0.1725 twice, then nine steps
				// of 0.2.
				float[] steps = new float[densityCount + 1];
				steps[0] = 0.5f * (fDensityHeight - (float)densityInterval * 0.001f * (float)(densityCount - 1));
				steps[1] = steps[0];
				for (int i = 2; i < densityCount - 1 + 2; i++)
				{
					steps[i] = (float)densityInterval * 0.001f;
				}
				// A tie row across the whole vertical group is added whenever the run since the
				// last such row would pass 0.6. fPullAcc holds that run.
				float fMaxPullInterval = 0.6f;
				float fPullAcc = 0f;
				float fCenterY = 0f;
				// Long loops run from just inside the column zone (0.5·length − fDL1 + 0.05, less
				// half a column and half a loop diameter) to m_fLeftRightLen beyond the wall end.
				// Example with length 3.0, fDL1 1.0, 16 mm columns, 8 mm loops and m_fLeftRightLen
				// 0.2: 0.538 to 1.7, length 1.162, middle 1.119.
				float fLongMidX = 0.5f * (0.5f * fWallLength + TEleSteelWall.m_fLeftRightLen + (0.5f * fWallLength - fDL1 + 0.05f - 0.5f * fColDiam * 0.001f - 0.5f * fDensityDiam * 0.001f));
				float fLongLen = Math.Abs(0.5f * fWallLength - fDL1 + 0.05f - 0.5f * fColDiam * 0.001f - 0.5f * fDensityDiam * 0.001f - (0.5f * fWallLength + TEleSteelWall.m_fLeftRightLen));
				// Hole loops are written in negated x and flipped back by the leading minus in
				// fHoleMidX. They run from the same inner point to past the end bar's outer edge
				// at 0.5·length − 0.03. In the same example with 10 mm end bars: 0.538 to 1.479,
				// length 0.941, middle 1.0085.
				float fHoleLen = Math.Abs(-0.5f * fWallLength + fDL1 - 0.05f + 0.5f * fColDiam * 0.001f + 0.5f * fDensityDiam * 0.001f - (-0.5f * fWallLength + 0.03f - 0.5f * fBar10Diam * 0.001f - 0.5f * fDensityDiam * 0.001f));
				float fHoleMidX = -0.5f * (-0.5f * fWallLength + fDL1 - 0.05f + 0.5f * fColDiam * 0.001f + 0.5f * fDensityDiam * 0.001f + (-0.5f * fWallLength + 0.03f - 0.5f * fBar10Diam * 0.001f - 0.5f * fDensityDiam * 0.001f));
				// Inner loops close around the column group, from the same inner point to fStartX
				// plus half a column and half a loop diameter. In the example: 0.538 to 0.862,
				// length 0.324, middle 0.7.
				float fInnerLen = Math.Abs(0.5f * fWallLength - fDL1 + 0.05f - 0.5f * fColDiam * 0.001f - 0.5f * fDensityDiam * 0.001f - (fStartX + 0.5f * fColDiam * 0.001f + 0.5f * fDensityDiam * 0.001f));
				float fInnerMidX = 0.5f * (0.5f * fWallLength - fDL1 + 0.05f - 0.5f * fColDiam * 0.001f - 0.5f * fDensityDiam * 0.001f + (fStartX + 0.5f * fColDiam * 0.001f + 0.5f * fDensityDiam * 0.001f));
				// End loops for the lowest level start at 0.5·length − fDL1 + 0.05 − 0.02 − 0.005,
				// which is 0.525 in the example. They also reach m_fLeftRightLen past the end,
				// giving length 1.175 and middle 1.1125.
				float fEndLen = Math.Abs(0.5f * fWallLength - fDL1 + 0.05f - 0.5f * fGap - 0.005f - (0.5f * fWallLength + TEleSteelWall.m_fLeftRightLen));
				float fEndMidX = 0.5f * (0.5f * fWallLength + TEleSteelWall.m_fLeftRightLen + (0.5f * fWallLength - fDL1 + 0.05f - 0.5f * fGap - 0.005f));
				// The loop width spans the column bar centres plus one column and one loop
				// diameter: 0.2 − 0.11 + 0.016 + 0.008 = 0.114 in the example.
				float fTieWidth = fWallThick - 2f * fDistToEdge + fColDiam * 0.001f + fDensityDiam * 0.001f;
				// This equals steps[0], the first short drop.
				float fEndStep = 0.5f * (fDensityHeight - (float)densityInterval * 0.001f * (float)(densityCount - 1));
				// markIndexA and markIndexB choose which loop iterations have their bars recorded.
				// Each counts the intervals that fit between a height and the wall top after the
				// two short drops and the top offset. Example with height 2.8, fDH1 0.9, fH1 1.2
				// and interval 200: (2.8 − 1.5 − 0.345 − 0.055) / 0.2 + 0.5 = 5, decremented to 4,
				// so markIndexA = 6.
				float fZ = fDH1 + fH1 / 2f;
				int stepCount = (int)((fWallHeight - fZ - 2f * fEndStep - 0.055f) / (0.001f * (float)densityInterval) + 0.5f);
				if (stepCount < 1)
				{
					stepCount = 1;
				}
				// Below 130 the count is rounded down to even. This makes markIndexA odd and
				// markIndexB even. Where levels alternate (intervals of 120 or less), odd
				// iterations draw the inner loop, where markIndexA is checked, and even ones the
				// long loop, where markIndexB is checked.
				if (densityInterval < 130)
				{
					stepCount = stepCount / 2 * 2;
				}
				stepCount--;
				int markIndexA = stepCount + 2;
				fZ = fDH1 + fH1 / 4f;
				// Same example at fDH1 + fH1/4 = 1.2: (2.8 − 1.2 − 0.4) / 0.2 + 0.5 = 6.5,
				// truncated to 6, so markIndexB = 8. There is no decrement on this one.
				stepCount = (int)((fWallHeight - fZ - 2f * fEndStep - 0.055f) / (0.001f * (float)densityInterval) + 0.5f);
				if (stepCount < 1)
				{
					stepCount = 1;
				}
				if (densityInterval < 130)
				{
					stepCount = stepCount / 2 * 2;
				}
				int markIndexB = stepCount + 2;
				// Levels start 0.055 below the top. bOuter starts false, so iteration 0 never
				// draws the inner loop.
				fZ = fWallHeight - 0.055f;
				bOuter = false;
				string sMirrorTag = "";
				if (!bWideEdge)
				{
					// Narrow-edge loop tags get an R suffix unless bMirror is set.
					if (!bMirror)
					{
						sMirrorTag = "R";
					}
					// The loop covers densityCount + 2 levels. In the example that is 12 levels
					// from 2.745 down to 0.6.
					for (int i = 0; i <= densityCount - 1 + 2; i++)
					{
						// With intervals of 120 or less, every other level draws only the short
						// inner loop and one tie at the middle column bar. Those levels skip the
						// group tie check but still add to fPullAcc.
						if (densityInterval <= 120 && bOuter)
						{
							rebar = Draw3DWallCloseDensity(transform, fInnerMidX, fCenterY, fZ, fInnerLen, fTieWidth, pEle, this.m_activeUIDocument.Document, densityBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Ga");
							if (i == markIndexA)
							{
								TEleSteelWall.m_pAColDensitySteels[10] = rebar;
							}
							rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
						}
						else
						{
							// At or above 0.05 below fHoleTopH, a narrow edge draws the shorter
							// hole loop and no end tie. Otherwise it draws the long loop, and the
							// end tie is added further down.
							if (fZ >= fHoleTopH - 0.05f && fDL1 <= 1.01f)
							{
								rebar = Draw3DWallCloseDensity(transform, fHoleMidX, fCenterY, fZ, fHoleLen, fTieWidth, pEle, this.m_activeUIDocument.Document, densityBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gd" + sMirrorTag);
							}
							else
							{
								rebar = Draw3DWallCloseDensity(transform, fLongMidX, fCenterY, fZ, fLongLen, fTieWidth, pEle, this.m_activeUIDocument.Document, densityBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gb" + sMirrorTag);
								// The second split parameter gets m_fLeftRightLen only when that
								// length exceeds 0.001 and the parameter exists.
								if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
								{
									Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
									if (rightLine != null)
									{
										rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
									}
								}
								if (i == markIndexB)
								{
									TEleSteelWall.m_pAColDensitySteels[11] = rebar;
								}
							}
							if (fZ < fHoleTopH - 0.05f || fDL1 > 1.01f)
							{
								// The end tie sits at the end bars' x and passes the 10 mm
								// diameter as the bar it wraps.
								rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar10Diam, fDensityDiam, fPullDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "2Lb", 5, pCloseEnd: false, pExBarEnd: false);
								if (i == markIndexB)
								{
									TEleSteelWall.m_pAColDensitySteels[15] = rebar;
								}
							}
							// Every full level ties the outer and middle column bars; only the
							// middle tie is recorded.
							rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
							rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
							if (i == markIndexB)
							{
								TEleSteelWall.m_pAColDensitySteels[14] = rebar;
							}
							// Example at interval 200: group ties are drawn at i = 0, then
							// whenever another 0.2 would pass 0.601, which happens at i = 3, 6 and
							// 9, so every 0.6.
							if (i == 0 || fPullAcc + 0.001f * (float)densityInterval > fMaxPullInterval + 0.001f)
							{
								Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "2Lb", 5, false, -1);
								fPullAcc = 0f;
							}
						}
						bOuter = !bOuter;
						// The accumulator advances by the stirrup interval.
						fPullAcc += 0.001f * (float)densityInterval;
						// The last level has no drop after it, which also keeps the index inside
						// steps.
						if (i != densityCount - 1 + 2)
						{
							fZ -= steps[i];
						}
					}
				}
				else
				{
					// Wide-edge tags get R only when bMirror is false and bAnotherWallBranch is
					// true.
					if (!bMirror && bAnotherWallBranch)
					{
						sMirrorTag = "R";
					}
					for (int i = 0; i <= densityCount - 1 + 2; i++)
					{
						if (densityInterval <= 120 && bOuter)
						{
							rebar = Draw3DWallCloseDensity(transform, fInnerMidX, fCenterY, fZ, fInnerLen, fTieWidth, pEle, this.m_activeUIDocument.Document, densityBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Ga");
							if (i == markIndexA)
							{
								TEleSteelWall.m_pAColDensitySteels[10] = rebar;
							}
							rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
						}
						else
						{
							if (fZ >= fHoleTopH - 0.05f && fDL1 <= 1.01f)
							{
								rebar = Draw3DWallCloseDensity(transform, fHoleMidX, fCenterY, fZ, fHoleLen, fTieWidth, pEle, this.m_activeUIDocument.Document, densityBarType, "\u6697\u67f1\u7b8d\u7b4b", "3f" + sMirrorTag);
							}
							else
							{
								// The wide-edge long loop is recorded in the horn slots rather
								// than the density slots.
								rebar = Draw3DWallCloseDensity(transform, fLongMidX, fCenterY, fZ, fLongLen, fTieWidth, pEle, this.m_activeUIDocument.Document, densityBarType, "\u6c34\u5e73\u5206\u5e03\u7b4b", "3d" + sMirrorTag);
								if (i == markIndexB)
								{
									TEleSteelWall.m_pHornSteels[10] = rebar;
								}
								if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
								{
									Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
									if (rightLine != null)
									{
										rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
									}
								}
							}
							if (fZ < fHoleTopH - 0.05f || fDL1 > 1.01f)
							{
								// The wide-edge end tie is recorded in m_pPullSteels[11] at
								// markIndexB.
								rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar10Diam, fDensityDiam, fPullDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "3Lb", 5, pCloseEnd: false, pExBarEnd: false);
								if (i == markIndexB)
								{
									TEleSteelWall.m_pPullSteels[11] = rebar;
								}
							}
							rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
							rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
							if (i == markIndexB)
							{
								TEleSteelWall.m_pAColDensitySteels[14] = rebar;
							}
							if (i == 0 || fPullAcc + 0.001f * (float)densityInterval > fMaxPullInterval + 0.001f)
							{
								Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "3La", 5, false, 10);
								fPullAcc = 0f;
							}
						}
						bOuter = !bOuter;
						// In this branch hornInterval equals densityInterval, so the run advances
						// by the same step as the levels.
						fPullAcc += 0.001f * (float)hornInterval;
						if (i != densityCount - 1 + 2)
						{
							fZ -= steps[i];
						}
					}
				}
				// Five fixed levels follow the loop: four 0.1 apart and a last one 0.12 lower. In
				// the example they sit at 0.5, 0.4, 0.3, 0.2 and 0.08. They alternate hole loop,
				// long loop, hole loop, long loop and end loop.
				fZ -= 0.1f;
				if (!bWideEdge)
				{
					rebar = Draw3DWallCloseDensity(transform, fHoleMidX, fCenterY, fZ, fHoleLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gd" + sMirrorTag);
				}
				else
				{
					rebar = Draw3DWallCloseDensity(transform, fHoleMidX, fCenterY, fZ, fHoleLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6c34\u5e73\u5206\u5e03\u7b4b", "3f" + sMirrorTag);
				}
				rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				// Each fixed level adds its 0.1 to the run and draws a group tie row if the next
				// 0.1 would pass 0.6.
				fPullAcc += 0.1f;
				if (fPullAcc + 0.1f > fMaxPullInterval + 0.001f)
				{
					if (!bWideEdge)
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "2Lb", 5, false, -1);
					}
					else
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "3La", 5, false, -1);
					}
					fPullAcc = 0f;
				}
				fZ -= 0.1f;
				if (!bWideEdge)
				{
					rebar = Draw3DWallCloseDensity(transform, fLongMidX, fCenterY, fZ, fLongLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gb" + sMirrorTag);
					if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
					{
						Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
						if (rightLine != null)
						{
							rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
						}
					}
					// On the fixed levels the end tie takes fHornDiam for the loop diameter
					// instead of fDensityDiam.
					rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar10Diam, fHornDiam, fPullDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "2Lb", 5, pCloseEnd: false, pExBarEnd: false);
				}
				else
				{
					rebar = Draw3DWallCloseDensity(transform, fLongMidX, fCenterY, fZ, fLongLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6c34\u5e73\u5206\u5e03\u7b4b", "3d" + sMirrorTag);
					if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
					{
						Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
						if (rightLine != null)
						{
							rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
						}
					}
					// The wide-edge end tie wraps the 12 mm end bars.
					rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar12Diam, fHornDiam, fPullDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "3Lb", 5, pCloseEnd: false, pExBarEnd: false);
				}
				rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				fPullAcc += 0.1f;
				if (fPullAcc + 0.1f > fMaxPullInterval + 0.001f)
				{
					if (!bWideEdge)
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "2Lb", 5, false, -1);
					}
					else
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "3La", 5, false, -1);
					}
					fPullAcc = 0f;
				}
				fZ -= 0.1f;
				if (!bWideEdge)
				{
					rebar = Draw3DWallCloseDensity(transform, fHoleMidX, fCenterY, fZ, fHoleLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gd" + sMirrorTag);
					// The third fixed level's hole loop is recorded: in m_pAColDensitySteels[13]
					// for a narrow edge, or in m_pHornSteels[12] for a wide one.
					TEleSteelWall.m_pAColDensitySteels[13] = rebar;
				}
				else
				{
					rebar = Draw3DWallCloseDensity(transform, fHoleMidX, fCenterY, fZ, fHoleLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6c34\u5e73\u5206\u5e03\u7b4b", "3f" + sMirrorTag);
					TEleSteelWall.m_pHornSteels[12] = rebar;
				}
				rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				fPullAcc += 0.1f;
				if (fPullAcc + 0.1f > fMaxPullInterval + 0.001f)
				{
					if (!bWideEdge)
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "2Lb", 5, false, -1);
					}
					else
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "3La", 5, false, -1);
					}
					fPullAcc = 0f;
				}
				fZ -= 0.1f;
				if (!bWideEdge)
				{
					rebar = Draw3DWallCloseDensity(transform, fLongMidX, fCenterY, fZ, fLongLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gb" + sMirrorTag);
					if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
					{
						Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
						if (rightLine != null)
						{
							rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
						}
					}
					rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar10Diam, fHornDiam, fPullDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "2Lb", 5, pCloseEnd: false, pExBarEnd: false);
				}
				else
				{
					rebar = Draw3DWallCloseDensity(transform, fLongMidX, fCenterY, fZ, fLongLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6c34\u5e73\u5206\u5e03\u7b4b", "3d" + sMirrorTag);
					if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
					{
						Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
						if (rightLine != null)
						{
							rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
						}
					}
					rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar12Diam, fHornDiam, fPullDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "3Lb", 5, pCloseEnd: false, pExBarEnd: false);
				}
				rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2La", 10, pCloseEnd: false, pExBarEnd: false);
				fPullAcc += 0.1f;
				// The check uses 0.12 because the last fixed level lies 0.12 lower.
				if (fPullAcc + 0.12f > fMaxPullInterval + 0.001f)
				{
					if (!bWideEdge)
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "2Lb", 5, false, -1);
					}
					else
					{
						Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fPullDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "3La", 5, false, -1);
					}
					fPullAcc = 0f;
				}
				fZ -= 0.12f;
				// The bottom level uses a wider loop that adds fGap instead of the column
				// diameter: 0.2 − 0.11 + 0.04 + 0.008 = 0.138 in the example.
				fTieWidth = fWallThick - 2f * fDistToEdge + fGap + fDensityDiam * 0.001f;
				if (!bWideEdge)
				{
					rebar = Draw3DWallCloseDensity(transform, fEndMidX, fCenterY, fZ, fEndLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6697\u67f1\u7b8d\u7b4b", "2Gc" + sMirrorTag);
					if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
					{
						Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
						if (rightLine != null)
						{
							rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
						}
					}
					// The bottom end loop is recorded here for a narrow edge, and in
					// m_pHornSteels[11] for a wide one.
					TEleSteelWall.m_pAColDensitySteels[12] = rebar;
					// The narrow-edge bottom end tie uses the density bar type with tag 2Lc. The
					// wide edge below uses the pull bar type and records the tie in
					// m_pPullSteels[12].
					rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar10Diam, fHornDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2Lc", 10, pCloseEnd: false, pExBarEnd: false);
				}
				else
				{
					rebar = Draw3DWallCloseDensity(transform, fEndMidX, fCenterY, fZ, fEndLen, fTieWidth, pEle, this.m_activeUIDocument.Document, hornBarType, "\u6c34\u5e73\u5206\u5e03\u7b4b", "3e" + sMirrorTag);
					if (rebar != null && TEleSteelWall.m_fLeftRightLen > 0.001f)
					{
						Parameter rightLine = rebar.LookupParameter("\u53f3\u5206\u5272\u7ebf");
						if (rightLine != null)
						{
							rightLine.Set(TGsGlobal.mTomm(TEleSteelWall.m_fLeftRightLen).ToString());
						}
					}
					TEleSteelWall.m_pHornSteels[11] = rebar;
					rebar = Draw3DWallPullSteel(transform, 0.5f * fWallLength - 0.03f, 0f, fZ, fTieWidth, fBar12Diam, fHornDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, pullBarType, null, null, "\u62c9\u7b4b", "3Lc", 5, pCloseEnd: false, pExBarEnd: false);
					TEleSteelWall.m_pPullSteels[12] = rebar;
				}
				// Bottom ties at the two column positions are the only ones drawn with both end
				// flags set; the middle one is recorded in slot 16.
				rebar = Draw3DWallPullSteel(transform, fStartX, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2Lc", 10, pCloseEnd: true, pExBarEnd: true);
				rebar = Draw3DWallPullSteel(transform, fStartX - 0.15f, 0f, fZ, fTieWidth, fColDiam, fDensityDiam, fDensityDiam, pEle, -transform.BasisZ + transform.BasisX, this.m_activeUIDocument.Document, rebarShape, densityBarType, null, null, "\u62c9\u7b4b", "2Lc", 10, pCloseEnd: true, pExBarEnd: true);
				TEleSteelWall.m_pAColDensitySteels[16] = rebar;
				// A final group tie row is always drawn at the bottom, whatever fPullAcc holds. It
				// uses the density diameter for both bar sizes.
				if (!bWideEdge)
				{
					Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fDensityDiam, pEle, rebarShape, densityBarType, "\u62c9\u7b4b", "2Lc", 10, true, -1);
				}
				else
				{
					Draw3DWallPullSteelForMaxInterval(false, fStartX, transform, fZ, fTieWidth, vertCount, fMaxPullInterval, fColDiam, vertInterval, fDensityDiam, fDensityDiam, pEle, rebarShape, pullBarType, "\u62c9\u7b4b", "3Lc", 5, true, -1);
				}
			}
		}
	}
}
