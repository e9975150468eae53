/*
 * Builds a section view cut through one beam-wall family instance with a single embedded hole,
 * then dimensions it and tags one steel. Sizes come from GraphGroup getters, and steel spacing
 * comes from density strings. The row spacing fixes the cut height fCertY4, and the same value is
 * reused as the height of every dimension and the tag. A box in the instance's frame, with Y and Z
 * reversed, defines the view. CanvasWin.m_pView points at the new view while MarkInter and AddATag
 * run, and it is cleared before returning.
 */
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Form = System.Windows.Forms;
using System.Windows.Media;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.SqlTypes;
using System.Xml.Linq;
using MessageBox = System.Windows.MessageBox;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		public bool DrawBeamWallRightSectViewForOneHole(Element pEle, int iSectNo)
		{
			// This is an exact type match, so subclasses of FamilyInstance are rejected too.
			if (pEle.GetType() != typeof(FamilyInstance))
				return false;

			var pInstance = (FamilyInstance)pEle;
			float fHeight = 0;
			float fLeftRightSteel = 0;
			float fBeamWidth = 0;

			if (TGsGlobal.States.GraphGroup.GetPreBeamWallSize(pInstance, ref fHeight, ref fLeftRightSteel, ref fBeamWidth) == false)
				return false;

			// 获取墙板其他尺寸参数
			float fCDZDDHZJ = 0.1f, fDBHoleDHoleDist = 0.06f, fDBHoleDistX = 0.1f;
			float fDBHoleDistB = 0.1f, fTaFangDB = 0.1f, fWallWidth = 0.37f;
			// Its return value is not checked, unlike the base-size call above; only fTaFangDB is
			// used below.
			TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(pInstance, ref fCDZDDHZJ, ref fDBHoleDHoleDist, ref fDBHoleDistX, ref fDBHoleDistB, ref fTaFangDB, ref fWallWidth);

			// 获取预埋洞口的尺寸

			float fHoleHeight = 0, fHoleWidth = 0, fHoleDistX = 0, fHoleDistZ = 0;

			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pInstance, ref fHoleWidth, ref fHoleDistZ, ref fHoleDistX, ref fHoleHeight);

			short nType = 2;
			TCell pLCell = null;
			TCell pCell = null;
			// r is a spacing in millimetres (it is later scaled by 0.001). It keeps 200 unless the
			// horn-steel density parses to a float cell.
			short r = 200;

			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref pCell, ref pLCell, ref nType))
			{
				if (pCell != null && pCell.GetCellType() == CellType.CELL_FLOAT)
				{
					pCell.SizeToStates();
					r = TGsGlobal.WStates.Parameter.Density.interval;
				}
			}

			int iSteelNum = 0, i;
			// wallWidth becomes the larger of fTaFangDB and fHoleDistZ.
			float wallWidth = fTaFangDB;

			if (wallWidth < fHoleDistZ)
			{
				wallWidth = fHoleDistZ;
			}

			// Starts from the hole top, takes off 0.04, then 0.025 if the hole sits on the base or
			// 0.05 otherwise, then wallWidth. Example: hole top 1.0, wallWidth 0.1, on base gives
			// 0.835.
			float height = fHoleDistZ < 0.001f
				? (fHoleDistZ + fHoleHeight - 0.04f - 0.025f - wallWidth)
				: (fHoleDistZ + fHoleHeight - 0.04f - 0.05f - wallWidth);

			// The cast truncates and the 0.001 keeps an exact multiple from adding a row.
			// 0.835/0.2 gives 4; a negative height gives 0, which is then clamped to 1.
			iSteelNum = (int)(height / (r * 0.001f) - 0.001f);

			if (iSteelNum < 1)
				iSteelNum = 1;

			var fSteelY = new float[iSteelNum + 1];
			// fSteelY holds successive gaps downward from the top row, and the leftover height is
			// split equally at both ends. Example: 0.5*(0.835-0.6)=0.1175.
			fSteelY[0] = 0.5f * ((float)height - r * 1.0f * 0.001f * (iSteelNum - 1));

			// An end gap of at most half a spacing is merged into one double gap at the top, with
			// one fewer row. Otherwise, as with 0.1175 > 0.1, both end gaps are kept: 0.1175,
			// 0.1175, 0.2, 0.2, 0.2, which sums to 0.835.
			if (fSteelY[0] <= 0.5f * r * 1.0f * 0.001f)
			{
				fSteelY[0] *= 2;
				iSteelNum--;

				for (i = 1; i <= iSteelNum - 1 + 1; ++i)
				{
					fSteelY[i] = r * 0.001f;
				}
			}
			else
			{
				fSteelY[1] = fSteelY[0];

				for (i = 2; i <= iSteelNum - 1 + 1; ++i)
				{
					fSteelY[i] = r * 0.001f;
				}
			}

			float fCertY4 = fHoleDistZ + fHoleHeight - 0.04f;

			// Steps down (iSteelNum+1)/2 gaps from the top row. In the example that is 2 gaps, so
			// 0.96-0.235 gives 0.725, a row near mid-height where the cut is placed.
			for (i = 0; i < (iSteelNum - 1 + 2) / 2; ++i)
			{
				fCertY4 -= fSteelY[i];
			}

			var pStr = "";
			// This fixes fViewWidth at 0.02, the unit for every annotation offset below.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			pStr = iSectNo.ToString();

			var pBoxXYZ = new BoundingBoxXYZ();
			var pTransXYZ = pInstance.GetTransform();
			var pTransXYZNew = Autodesk.Revit.DB.Transform.Identity;

			pTransXYZNew.BasisX = new XYZ(pTransXYZ.BasisX.X, pTransXYZ.BasisX.Y, pTransXYZ.BasisX.Z);
			// Keeping X and reversing both Y and Z leaves the frame right-handed while viewing
			// from the opposite side.
			pTransXYZNew.BasisZ = new XYZ(-pTransXYZ.BasisZ.X, -pTransXYZ.BasisZ.Y, -pTransXYZ.BasisZ.Z);
			pTransXYZNew.BasisY = new XYZ(-pTransXYZ.BasisY.X, -pTransXYZ.BasisY.Y, -pTransXYZ.BasisY.Z);

			float fOriginX = 0;
			float fOriginY = 0;

			// The beam-width terms cancel, leaving the midpoint between the hole's right edge and
			// the end of m_fLeftRightLen.
			fOriginX = 0.5f * (0.5f * fBeamWidth + TEleSteelBeamWall.m_fLeftRightLen - 0.5f * fBeamWidth + fHoleWidth + fHoleDistX);

			double fPosX4 = 0;
			double fPosY4 = 0;
			double fPosZ4 = 0;

			UserToDevice(fOriginX, fOriginY, ref fPosX4, ref fPosY4);
			UserToDevice(fCertY4, ref fPosZ4);

			var pOriginXYZ = new XYZ(fPosX4, fPosY4, fPosZ4);

			if (pTransXYZ != null)
				pOriginXYZ = pTransXYZ.OfPoint(pOriginXYZ);

			pTransXYZNew.Origin = pOriginXYZ;
			pBoxXYZ.Transform = pTransXYZNew;

			float fViewWidth = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			float fWelRightLen = TEleSteelBeamWall.m_fLeftRightLen;

			if (fWelRightLen < TEleSteelBeamWall.m_fBottomStretchLen)
				fWelRightLen = TEleSteelBeamWall.m_fBottomStretchLen;

			// The half extents cover from the hole edge to the longer of the two end lengths plus
			// 8 margins, and half the height plus 10 margins. The depth is half of r, so the box
			// is one steel spacing thick.
			UserToDevice(0.5f * (fBeamWidth - fHoleWidth - fHoleDistX + fWelRightLen) + 8 * fViewWidth,
				0.5f * fHeight + 10 * fViewWidth, ref fPosX4, ref fPosY4);

			UserToDevice(0.5f * (r * 0.001f), ref fPosZ4);

			pBoxXYZ.Min = new XYZ(-fPosX4, -fPosY4, -fPosZ4);
			pBoxXYZ.Max = new XYZ(fPosX4, fPosY4, fPosZ4);

			var pTempView = TGsGlobal.States.GraphGroup.FormPartSectView("预制梁墙剖面图", pStr, pBoxXYZ);

			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pTempView;

			pTempView.DisplayStyle = DisplayStyle.Wireframe;

			// When this parameter exists on the view, it is set to "n-n" for section n.
			Parameter pPara = pTempView.get_Parameter((BuiltInParameter)(-1005114));

			if (pPara != null)
			{
				pPara.Set(iSectNo.ToString() + "-" + iSectNo.ToString());
			}

			SetSteelShowInView(pEle, pTempView, false);

			// The overall height dimension is stepped 4 fViewWidth farther out than the split chain
			// below it.
			float fAxisStart = 0.5f * fBeamWidth + fViewWidth + TEleSteelBeamWall.m_fLeftRightLen + 4 * fViewWidth;
			float fAxisStartY = -0.5f * fHeight;
			float fAxisStartZ = fCertY4;
			float fAxisEnd = fAxisStart;
			float fAxisEndY = 0.5f * fHeight;
			float fAxisEndZ = fAxisStartZ;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart + 6 * fViewWidth, fAxisStartY, fAxisStartZ, fAxisEnd + 6 * fViewWidth, fAxisEndY, fAxisEndZ, null);

			// A chain of three parts (0.03 at the bottom, the middle, 0.03 at the top) that
			// together equal fHeight.
			fAxisStart = 0.5f * fBeamWidth + fViewWidth + TEleSteelBeamWall.m_fLeftRightLen;
			fAxisStartZ = fCertY4;
			fAxisEnd = fAxisStart;
			fAxisEndZ = fAxisStartZ;
			fAxisStartY = -0.5f * fHeight;
			fAxisEndY = -0.5f * fHeight + 0.03f;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart + 6 * fViewWidth, fAxisStartY, fAxisStartZ, fAxisEnd + 6 * fViewWidth, fAxisEndY, fAxisEndZ, null);

			fAxisStartY = fAxisEndY;
			fAxisEndY = 0.5f * fHeight - 0.03f;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart + 6 * fViewWidth, fAxisStartY, fAxisStartZ, fAxisEnd + 6 * fViewWidth, fAxisEndY, fAxisEndZ, null);

			fAxisStartY = fAxisEndY;
			fAxisEndY = 0.5f * fHeight;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart + 6 * fViewWidth, fAxisStartY, fAxisStartZ, fAxisEnd + 6 * fViewWidth, fAxisEndY, fAxisEndZ, null);

			if (TEleSteelBeamWall.m_pHornSteels[3] != null)
			{
				float fTempX = -0.5f * fBeamWidth + 0.1f;
				float fTempY = 0.5f * fHeight + 4 * fViewWidth;

				// X is negated, so the tag sits at 0.5B-0.1, above the top face.
				AddATag(pTransXYZ, pTempView, TEleSteelBeamWall.m_pHornSteels[3], -fTempX, fTempY, fCertY4, 810);
			}

			short r2 = 300;

			// pCell and nType are reused from the first lookup; r2 keeps 300 unless this density
			// parses to a float cell.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref pCell, ref pLCell, ref nType))
			{
				if (pCell != null && pCell.GetCellType() == CellType.CELL_FLOAT)
				{
					pCell.SizeToStates();
					r2 = TGsGlobal.WStates.Parameter.Density.interval;
				}
			}

			// Counts vertical spacings across the width right of the hole, less 0.025 and 0.05.
			// Example: B 0.4 with no hole width gives 0.325/0.3, which is 1.
			int iSteelNum2 = (int)((fBeamWidth - fHoleWidth - fHoleDistX - 0.025f - 0.05f) / (r2 * 0.001f) - 0.001f);

			if (iSteelNum2 < 1)
				iSteelNum2 = 1;

			// A horizontal chain 6 fViewWidth below the bottom face. Each MarkInter after the
			// first links the previous point to a new one, moving leftward.
			fAxisStartY = fAxisEndY = -(0.5f * fHeight + fViewWidth);
			fAxisStartZ = fAxisEndZ = fCertY4;
			fAxisEnd = 0.5f * fBeamWidth + TEleSteelBeamWall.m_fLeftRightLen;
			fAxisStart = 0.5f * fBeamWidth;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart, fAxisStartY - 6 * fViewWidth, fAxisStartZ, fAxisEnd, fAxisEndY - 6 * fViewWidth, fAxisEndZ, null);

			fAxisEnd = fAxisStart;
			fAxisStart = 0.5f * fBeamWidth - 0.025f;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart, fAxisStartY - 6 * fViewWidth, fAxisStartZ, fAxisEnd, fAxisEndY - 6 * fViewWidth, fAxisEndZ, null);

			for (i = 0; i < iSteelNum2; i++)
			{
				fAxisEnd = fAxisStart;
				// Positions are centred between 0.5B-0.025 and the hole edge+0.05, spaced r2
				// apart. Example: one steel at B=0.4 lands at 0.0125.
				fAxisStart = 0.5f * (0.5f * fBeamWidth - 0.025f - 0.5f * fBeamWidth + fHoleWidth + fHoleDistX + 0.05f) +
					0.5f * (iSteelNum2 - 1) * 0.001f * r2 - 0.001f * r2 * i;

				MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
					fAxisStart, fAxisStartY - 6 * fViewWidth, fAxisStartZ, fAxisEnd, fAxisEndY - 6 * fViewWidth, fAxisEndZ, null);
			}

			fAxisEnd = fAxisStart;
			fAxisStart = -0.5f * fBeamWidth + fHoleWidth + fHoleDistX + 0.05f;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart, fAxisStartY - 6 * fViewWidth, fAxisStartZ, fAxisEnd, fAxisEndY - 6 * fViewWidth, fAxisEndZ, null);

			fAxisEnd = fAxisStart;
			fAxisStart = -0.5f * fBeamWidth + fHoleWidth + fHoleDistX;

			MarkInter(pTransXYZ, pEle, fAxisStart, fAxisStartY, fAxisStartZ, fAxisEnd, fAxisEndY, fAxisEndZ,
				fAxisStart, fAxisStartY - 6 * fViewWidth, fAxisStartZ, fAxisEnd, fAxisEndY - 6 * fViewWidth, fAxisEndZ, null);

			// The view reference is cleared only on this path; the early returns above happen
			// before it is set.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

			return true;
		}
	}
}
