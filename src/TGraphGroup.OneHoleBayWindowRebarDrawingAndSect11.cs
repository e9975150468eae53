/*
 * Each method reads the instance's overall, hole and span sizes, builds a section box in the
 * instance's frame, has a view formed from it, and then lays MarkInter segments along chains of
 * coordinates in the instance's local user units. Before any marking, the new view is stored in
 * CanvasWin.m_pView and the canvas proportion is forced to 20; m_pView is set back to null at the
 * end. Bar diameters and spacings come from TransDensity: when it yields a cell of type 9,
 * SizeToStates is called and the values are then read from WStates.Parameter.Density, otherwise
 * hard-coded defaults stay. The first method makes a vertical view whose left chain splits the
 * height into three spacing zones; the second makes a thin horizontal slice at 0.051 with evenly
 * divided bars and a bottom row centred on the span.
 */
using Autodesk.Revit.DB;
using GsNetTools;
using PrivoNiaTools;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		public void DrawBayWindowSteelWorkDrawForOneHole(Element pEle)
		{
			// Anything but an exact FamilyInstance is ignored, and nothing is drawn when
			// GetPreBayWindowSize reports failure.
			if (pEle.GetType() != typeof(FamilyInstance))
			{
				return;
			}
			FamilyInstance familyInstance = (FamilyInstance)pEle;
			float width = 0f;
			float height = width;
			float depth = width;
			if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(familyInstance, ref width, ref height, ref depth))
			{
				return;
			}
			float holeWidth = 0f;
			float holeBottom = holeWidth;
			float holeHeight = holeWidth;
			float holeOffset = holeWidth;
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(familyInstance, ref holeWidth, ref holeBottom, ref holeHeight, ref holeOffset);
			// These are defaults that GetPreBayWindowSpanSize may overwrite through its ref
			// arguments; the hole sizes above start at zero instead.
			float sillThick = 0.115f;
			float boardThick = 0.12f;
			float projection = 0.525f;
			float leftLen = 0.2f;
			float rightLen = 0.2f;
			TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(familyInstance, ref sillThick, ref boardThick, ref projection, ref leftLen, ref rightLen);
			string mark = "";
			// Proportion 20 makes scale below 0.02, so each 6*scale mark offset is 0.12 and each
			// 8*scale margin is 0.16.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			mark = "配筋图";
			BoundingBoxXYZ boundingBoxXYZ = new BoundingBoxXYZ();
			Transform transform = familyInstance.GetTransform();
			Transform identity = Transform.Identity;
			// The box's X is the instance X reversed, its Y is the instance Z and its Z is the
			// instance Y, so instance height runs up the box's Y.
			identity.BasisX = new XYZ(-transform.BasisX.X, -transform.BasisX.Y, -transform.BasisX.Z);
			identity.BasisY = new XYZ(transform.BasisZ.X, transform.BasisZ.Y, transform.BasisZ.Z);
			identity.BasisZ = new XYZ(transform.BasisY.X, transform.BasisY.Y, transform.BasisY.Z);
			float originX = 0f;
			// The origin sits centred in X, at mid-height and at sectionY, half a projection
			// beyond -0.5*width. UserToDevice converts it before transform.OfPoint places it in
			// the model.
			float sectionY = -0.5f * width - 0.5f * projection;
			float originZ = 0.5f * height;
			double devX = 0.0;
			double devY = devX;
			double devZ = devX;
			UserToDevice(originX, sectionY, ref devX, ref devY);
			UserToDevice(originZ, ref devZ);
			XYZ xYZ = new XYZ(devX, devY, devZ);
			if (transform != null)
			{
				xYZ = transform.OfPoint(xYZ);
			}
			identity.Origin = xYZ;
			boundingBoxXYZ.Transform = identity;
			float scale = 0.001f * (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			// Half-extents are half the depth plus 8*scale across, half the height plus 5*scale
			// up, and half the projection plus 0.001 in depth, so the box reaches from -0.5*width
			// - projection to -0.5*width with a 0.001 margin.
			UserToDevice(0.5f * depth + 8f * scale, 0.5f * projection + 0.001f, ref devX, ref devZ);
			UserToDevice(0.5f * height + 5f * scale, ref devY);
			boundingBoxXYZ.Min = new XYZ(0f - devX, 0f - devY, 0f - devZ);
			boundingBoxXYZ.Max = new XYZ(devX, devY, devZ);
			View view = TGsGlobal.States.GraphGroup.FormPartElevationView("预制凸窗剖面图", mark, boundingBoxXYZ, false);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view;
			view.DisplayStyle = DisplayStyle.HLR;
			Parameter parameter = view.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
			parameter?.Set("配筋图");
			short cellCount = 2;
			TCell cell = null;
			TCell cell2 = null;
			sbyte diameter = 8;
			// Only a type-9 cell is pushed into the shared Density state by SizeToStates, and only
			// then is its diameter read.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref cell, ref cell2, ref cellCount) && cell != null && cell.GetCellType() == 9)
			{
				cell.SizeToStates();
				diameter = TGsGlobal.WStates.Parameter.Density.diameter;
			}
			GetSteelDiam(diameter, 3);
			short interval = 200;
			sbyte hornDiameter = 6;
			// This lookup supplies both a diameter and the interval used by all three zones below.
			// Intervals are multiplied by 0.001 wherever used, so 200 becomes 0.2.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForLateral, ref cell, ref cell2, ref cellCount) && cell != null && cell.GetCellType() == 9)
			{
				cell.SizeToStates();
				hornDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
				interval = TGsGlobal.WStates.Parameter.Density.interval;
			}
			GetSteelDiam(hornDiameter, 3);
			float gap = 0.015f;
			float offset = 0f;
			float topLevel = height;
			int idx;
			// Upper zone: from 0.05 plus gap below the top down to holeBottom + holeOffset + half
			// a board thickness.
			float length = topLevel - offset - holeBottom - holeOffset - 0.5f * boardThick - 0.05f - gap;
			// Subtracting 0.001 before truncating makes an exact fit count one step fewer: 1.0/0.2
			// gives 4, not 5. The count is then clamped to at least 1.
			int upperCount = (int)(length / (interval * 0.001f) - 0.001f);
			if (upperCount < 1)
			{
				upperCount = 1;
			}
			float[] upperSpaces = new float[upperCount + 1];
			// Example: length 0.9 at interval 0.2 gives count 4, and the remainder 0.9 - 0.6 = 0.3
			// is split into 0.15 at [0] and [1], with [2..4] set to 0.2. That totals 0.9.
			upperSpaces[0] = 0.5f * (length - interval * 0.001f * (upperCount - 1));
			// Example: length 0.15 clamps count to 1 and gives [0] = 0.075. That is at most 0.1,
			// so it is doubled back to 0.15 and count drops to 0, leaving the zone as one piece.
			if (upperSpaces[0] <= 0.5f * interval * 0.001f)
			{
				upperSpaces[0] *= 2f;
				upperCount--;
				for (idx = 1; idx < upperCount + 1; idx++)
				{
					upperSpaces[idx] = interval * 0.001f;
				}
			}
			else
			{
				upperSpaces[1] = upperSpaces[0];
				for (idx = 2; idx < upperCount + 1; idx++)
				{
					upperSpaces[idx] = interval * 0.001f;
				}
			}
			// Middle zone length: holeOffset, half a board, half a sill, 0.005 and two gaps. The
			// same rule applies as for the upper zone.
			length = holeOffset + 0.5f * boardThick + 0.5f * sillThick + 0.005f + gap * 2f;
			int middleStart;
			int middleCount = (int)(length / (interval * 0.001f) - 0.001f);
			if (middleCount < 1)
			{
				middleCount = 1;
			}
			float[] middleSpaces = new float[middleCount + 1];
			middleSpaces[0] = 0.5f * (length - interval * 0.001f * (middleCount - 1));
			if (middleSpaces[0] <= 0.5f * interval * 0.001f)
			{
				// middleStart is the index of the first full interval: 1 when the remainder stays
				// whole, 2 when it is split over [0] and [1].
				middleStart = 1;
				middleSpaces[0] *= 2f;
				middleCount--;
				for (idx = 1; idx < middleCount + 1; idx++)
				{
					middleSpaces[idx] = interval * 0.001f;
				}
			}
			else
			{
				middleStart = 2;
				middleSpaces[1] = middleSpaces[0];
				for (idx = 2; idx < middleCount + 1; idx++)
				{
					middleSpaces[idx] = interval * 0.001f;
				}
			}
			// Lower zone: from holeBottom less half a sill, 0.005 and gap down to 0.05 above 0,
			// spaced by the same rule.
			length = holeBottom - 0.5f * sillThick - 0.005f - 0.05f - gap;
			int lowerCount = (int)(length / (interval * 0.001f) - 0.001f);
			if (lowerCount < 1)
			{
				lowerCount = 1;
			}
			float[] lowerSpaces = new float[lowerCount + 1];
			lowerSpaces[0] = 0.5f * (length - interval * 0.001f * (lowerCount - 1));
			if (lowerSpaces[0] <= 0.5f * interval * 0.001f)
			{
				lowerSpaces[0] *= 2f;
				lowerCount--;
				for (idx = 1; idx < lowerCount + 1; idx++)
				{
					lowerSpaces[idx] = interval * 0.001f;
				}
			}
			else
			{
				lowerSpaces[1] = lowerSpaces[0];
				for (idx = 2; idx < lowerCount + 1; idx++)
				{
					lowerSpaces[idx] = interval * 0.001f;
				}
			}
			// Each zone contributes its count plus one entries, which accounts for the +3. The
			// array keeps one spare slot, and the drawing loop reads only the first total.
			int total = upperCount + middleCount + lowerCount + 3;
			float[] spaces = new float[total + 1];
			for (idx = 0; idx <= upperCount; idx++)
			{
				spaces[idx] = upperSpaces[idx];
			}
			int index = upperCount + 1;
			// The middle zone is copied as the first half of its full intervals, then its
			// remainder pieces, then the rest. With middleCount 4 and middleStart 2 the order is
			// [2],[3],[0],[1],[4].
			for (idx = middleStart; idx < middleStart + (middleCount + 1) / 2 && idx <= middleCount; idx++)
			{
				spaces[index] = middleSpaces[idx];
				index++;
			}
			for (idx = 0; idx < middleStart; idx++)
			{
				spaces[index] = middleSpaces[idx];
				index++;
			}
			for (idx = middleStart + (middleCount + 1) / 2; idx <= middleCount; idx++)
			{
				spaces[index] = middleSpaces[idx];
				index++;
			}
			// Copying the lower zone backwards puts its remainder pieces last, nearest the bottom.
			for (idx = lowerCount; idx >= 0; idx--)
			{
				spaces[index] = lowerSpaces[idx];
				index++;
			}
			// Left chain just outside -0.5*depth, shifted further out. It starts with a 0.05 piece
			// from the top, then one segment per spaces entry walking down from topLevel - 0.05,
			// then a closing segment to 0.
			float x1 = -0.5f * depth - scale;
			float y1 = sectionY;
			float x2 = x1;
			float y2 = y1;
			float z1 = height;
			float z2 = z1 - 0.05f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * scale, y1, z1, x2 - 6f * scale, y2, z2);
			float level = topLevel - 0.05f;
			for (idx = 0; idx < total; idx++)
			{
				level -= spaces[idx];
				z1 = z2;
				z2 = level;
				MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * scale, y1, z1, x2 - 6f * scale, y2, z2);
			}
			z1 = z2;
			z2 = 0f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * scale, y1, z1, x2 - 6f * scale, y2, z2);
			// Right chain: a single full-height segment just outside +0.5*depth, shifted outward.
			x1 = 0.5f * depth + scale;
			y1 = sectionY;
			x2 = x1;
			y2 = y1;
			z1 = height;
			z2 = 0f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			// Centre chain at x = 2*scale. Breakpoints are 0, 0.035 and 0.005 below holeBottom -
			// sillThick, holeBottom, holeBottom + holeOffset, one board thickness higher, 0.03
			// higher again, and the full height.
			x1 = scale * 2f;
			y1 = sectionY;
			x2 = x1;
			y2 = y1;
			z1 = 0f;
			z2 = holeBottom - sillThick - 0.03f - 0.005f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = z2;
			z2 = holeBottom - sillThick - 0.005f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = z2;
			z2 = holeBottom;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = z2;
			z2 = holeBottom + holeOffset;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = z2;
			z2 = holeBottom + holeOffset + boardThick;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = z2;
			z2 = holeBottom + holeOffset + boardThick + 0.03f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = z2;
			z2 = height;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			// Below the base, one segment spans the full depth, shifted down. Above the top, the
			// chain is split into leftLen, the middle and rightLen, shifted up.
			y1 = sectionY;
			z1 = 0f - scale;
			y2 = y1;
			z2 = z1;
			x1 = -0.5f * depth;
			x2 = 0.5f * depth;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 - 6f * scale, x2, y2, z2 - 6f * scale);
			y1 = sectionY;
			z1 = height + scale;
			y2 = y1;
			z2 = z1;
			x1 = -0.5f * depth;
			x2 = -0.5f * depth + leftLen;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6f * scale, x2, y2, z2 + 6f * scale);
			x1 = x2;
			x2 = 0.5f * depth - rightLen;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6f * scale, x2, y2, z2 + 6f * scale);
			x1 = x2;
			x2 = 0.5f * depth;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1, z1 + 6f * scale, x2, y2, z2 + 6f * scale);
			// The shared canvas no longer refers to this view after this.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
		}

		public void DrawBayWindow11ViewForOneHole(Element pEle)
		{
			// Same guards as the elevation method: exact FamilyInstance type and a successful size
			// read.
			if (pEle.GetType() != typeof(FamilyInstance))
			{
				return;
			}
			FamilyInstance familyInstance = (FamilyInstance)pEle;
			float width = 0f;
			float height = width;
			float depth = width;
			if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(familyInstance, ref width, ref height, ref depth))
			{
				return;
			}
			float holeWidth = 0f;
			float holeBottom = holeWidth;
			float holeHeight = holeWidth;
			float holeOffset = holeWidth;
			TGsGlobal.States.GraphGroup.GetPreWallHoleSize(familyInstance, ref holeWidth, ref holeBottom, ref holeHeight, ref holeOffset);
			float sillThick = 0.115f;
			float boardThick = 0.12f;
			float projection = 0.525f;
			float leftLen = 0.2f;
			float rightLen = 0.2f;
			TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(familyInstance, ref sillThick, ref boardThick, ref projection, ref leftLen, ref rightLen);
			string mark = "";
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			mark = "1";
			BoundingBoxXYZ boundingBoxXYZ = new BoundingBoxXYZ();
			Transform transform = familyInstance.GetTransform();
			Transform identity = Transform.Identity;
			// X is kept while Y and Z are reversed, so the box's depth runs along instance -Z and
			// the cut is horizontal.
			identity.BasisX = new XYZ(transform.BasisX.X, transform.BasisX.Y, transform.BasisX.Z);
			identity.BasisZ = new XYZ(-transform.BasisZ.X, -transform.BasisZ.Y, -transform.BasisZ.Z);
			identity.BasisY = new XYZ(-transform.BasisY.X, -transform.BasisY.Y, -transform.BasisY.Z);
			double devX = 0.0;
			double devY = devX;
			double devZ = devX;
			// The cut height is 0.051. The box Z half-extent of 0.05 set below makes the slice
			// cover instance heights 0.001 to 0.101.
			float sectionZ = 0.051f;
			UserToDevice(sectionZ, ref devZ);
			XYZ xYZ = new XYZ(devX, devY, devZ);
			if (transform != null)
			{
				xYZ = transform.OfPoint(xYZ);
			}
			identity.Origin = xYZ;
			boundingBoxXYZ.Transform = identity;
			float scale = 0.001f * (float)TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			// Y is symmetric about 0, so it must reach half the width plus the full projection,
			// because the projection lies only on the -y side.
			UserToDevice(0.5f * depth + 8f * scale, 0.5f * width + projection + 8f * scale, ref devX, ref devY);
			UserToDevice(0.05f, ref devZ);
			boundingBoxXYZ.Min = new XYZ(0f - devX, 0f - devY, 0f - devZ);
			boundingBoxXYZ.Max = new XYZ(devX, devY, devZ);
			View view = TGsGlobal.States.GraphGroup.FormPartSectView("预制凸窗剖面图", mark, boundingBoxXYZ);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view;
			view.DisplayStyle = DisplayStyle.HLR;
			Parameter parameter = view.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
			parameter?.Set("1-1");
			SetSteelShowInView(pEle, view, false);
			// This chain is pushed outside the wall-beam reinforcement legs by
			// TEleSteelBeamWall.m_fLeftRightLen, so it does not overlap them.
			float x1 = 0.5f * depth + scale + TEleSteelBeamWall.m_fLeftRightLen;
			float y1 = -0.5f * width;
			float z1 = sectionZ;
			float x2 = x1;
			float y2 = 0.5f * width;
			float z2 = z1;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			short cellCount = 2;
			TCell cell = null;
			TCell cell2 = null;
			short interval = 200;
			sbyte diameter = 8;
			// Unlike the elevation, here the vertical steel setting supplies the interval as well
			// as the diameter.
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref cell, ref cell2, ref cellCount) && cell != null && cell.GetCellType() == 9)
			{
				cell.SizeToStates();
				diameter = TGsGlobal.WStates.Parameter.Density.diameter;
				interval = TGsGlobal.WStates.Parameter.Density.interval;
			}
			GetSteelDiam(diameter, 3);
			float right = 0.5f * width;
			float left = -0.5f * width - projection;
			float length = right - left - 0.035f - 0.04f;
			// Adding 0.9 before truncating rounds up unless the fraction is under 0.1. Example:
			// width 1.2 and projection 0.525 give length 1.65, so 8.25 + 0.9 truncates to 9 and
			// step is about 0.1833.
			int count = (int)(length / (interval * 0.001f) + 0.9f);
			if (count < 1)
			{
				count = 1;
			}
			float step = length / count;
			x1 = 0f - (0.5f * depth + scale);
			z1 = sectionZ;
			x2 = x1;
			z2 = z1;
			y1 = (y2 = -0.5f * width - projection);
			// The first pass marks the 0.035 piece from left, and the last ends at right - 0.04.
			// The segment after the loop closes the final 0.04, giving count + 2 segments.
			for (int i = 0; i <= count; i++)
			{
				y1 = y2;
				y2 = left + 0.035f + step * i;
				MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * scale, y1, z1, x2 - 6f * scale, y2, z2);
			}
			y1 = y2;
			y2 = 0.5f * width;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 - 6f * scale, y1, z1, x2 - 6f * scale, y2, z2);
			// Right chain covers the whole y range. The centre chain at x = scale breaks at
			// -0.5*width. The chain just below left is split into leftLen, the middle and
			// rightLen.
			x1 = 0.5f * depth + scale;
			z1 = sectionZ;
			x2 = x1;
			z2 = z1;
			y1 = -0.5f * width - projection;
			y2 = 0.5f * width;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			x1 = scale;
			z1 = sectionZ;
			x2 = x1;
			z2 = z1;
			y1 = -0.5f * width - projection;
			y2 = -0.5f * width;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			y1 = y2;
			y2 = 0.5f * width;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1 + 6f * scale, y1, z1, x2 + 6f * scale, y2, z2);
			z1 = sectionZ;
			z2 = z1;
			y1 = -0.5f * width - projection - scale;
			y2 = y1;
			x1 = -0.5f * depth;
			x2 = x1 + leftLen;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6f * scale, z1, x2, y2 - 6f * scale, z2);
			x1 = x2;
			x2 = 0.5f * depth - rightLen;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6f * scale, z1, x2, y2 - 6f * scale, z2);
			x1 = x2;
			x2 = 0.5f * depth;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 - 6f * scale, z1, x2, y2 - 6f * scale, z2);
			// bottomInterval comes only from the up-steel setting; the down-steel setting supplies
			// only a diameter.
			short bottomInterval = 200;
			sbyte upDiameter = 8;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForBottom, ref cell, ref cell2, ref cellCount) && cell != null && cell.GetCellType() == 9)
			{
				cell.SizeToStates();
				upDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
				bottomInterval = TGsGlobal.WStates.Parameter.Density.interval;
			}
			float upDiam = GetSteelDiam(upDiameter, 3);
			sbyte downDiameter = 8;
			if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sDownSteelForBottom, ref cell, ref cell2, ref cellCount) && cell != null && cell.GetCellType() == 9)
			{
				cell.SizeToStates();
				downDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
			}
			float downDiam = GetSteelDiam(downDiameter, 3);
			float spanStart = -0.5f * depth + leftLen;
			float spanEnd = 0.5f * depth - rightLen;
			// This counts full intervals in the span after leaving 0.1 at each end, with an exact
			// fit again giving one fewer. Example: depth 2.4 with leftLen and rightLen of 0.2
			// gives span 2.0, and 1.8/0.2 gives 8 points at spanMid ±0.7 in 0.2 steps.
			count = (int)((spanEnd - spanStart - 0.2f) / (0.001f * bottomInterval) - 0.001f);
			z1 = sectionZ;
			z2 = z1;
			y1 = 0.5f * width + scale;
			y2 = y1;
			x1 = -0.5f * depth + leftLen;
			// Half the sum of both diameters, scaled by 0.001, shifts the first inner point, the
			// centre and the last inner point, but not spanStart or spanEnd.
			x2 = x1 + 0.1f + 0.5f * (upDiam + downDiam) * 0.001f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6f * scale, z1, x2, y2 + 6f * scale, z2);
			float spanMid = 0.5f * (spanStart + spanEnd) + 0.5f * (upDiam + downDiam) * 0.001f;
			// A count of zero or less skips the loop, so the two end pieces then meet directly.
			for (int j = 0; j < count; j++)
			{
				x1 = x2;
				x2 = spanMid - 0.5f * (count - 1) * 0.001f * bottomInterval + 0.001f * bottomInterval * j;
				MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6f * scale, z1, x2, y2 + 6f * scale, z2);
			}
			x1 = x2;
			x2 = 0.5f * depth - rightLen - 0.1f + 0.5f * (upDiam + downDiam) * 0.001f;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6f * scale, z1, x2, y2 + 6f * scale, z2);
			x1 = x2;
			x2 = 0.5f * depth - rightLen;
			MarkInter(transform, pEle, x1, y1, z1, x2, y2, z2, x1, y1 + 6f * scale, z1, x2, y2 + 6f * scale, z2);
			if (TEleSteelBayWindow.m_pDownSpanSteels[4] != null)
			{
				// The tag sits halfway between the first two centred points, 6*scale beyond
				// -0.5*width, and is drawn only when slot 4 of m_pDownSpanSteels is filled.
				float tagX = spanMid - 0.5f * (count - 1) * 0.001f * bottomInterval + 0.001f * bottomInterval * 0.5f;
				float tagY = -0.5f * width - 6f * scale;
				float tagZ = sectionZ;
				AddATag(transform, view, TEleSteelBayWindow.m_pDownSpanSteels[4], tagX, tagY, tagZ, 810);
			}
			// The canvas view is cleared just as in the elevation method.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
		}
	}
}
