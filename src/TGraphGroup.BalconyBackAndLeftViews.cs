/*
 * Builds two annotated drawing views of a balcony family instance: a back elevation and a left
 * side elevation. Each method reads the instance's overall size and edge sizes and orients a
 * section box from the instance transform. It creates the view and stores it on the canvas in
 * m_pView, adds two dimensions with MarkInter, and places surface-symbol detail instances at
 * offsets around the outline. Every point is built in the instance's local frame through
 * UserToDevice and mapped to model space with the instance transform. Both methods set the canvas
 * proportion to 20 and reset m_pView to null as their last step.
 */
using System;
using System.Xml.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Microsoft.Win32;

namespace PrivoNia
{
	public partial class TGraphGroup : TGraph
	{
		public void DrawBalconyBackView(Element pEle)
		{
			// GetType is compared for exact equality, so only an element whose runtime type is
			// exactly FamilyInstance goes on; anything else returns with no view created.
			if (pEle.GetType() != typeof(FamilyInstance))
			{
				return;
			}
			FamilyInstance pFamIns = (FamilyInstance)pEle;
			float width = 0;
			float height = 0;
			float thick = 0;
			// Fills width, height and thick. A false result returns before the canvas proportion
			// or m_pView is touched.
			if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamIns, ref width, ref height, ref thick))
			{
				return;
			}
			// These defaults are the starting values passed by ref; GetPreBalconyEdgeSize may
			// overwrite them, and a false result ends the method with nothing drawn.
			float LpLeTh = 0.2f;
			float LpRiTh = 0.2f;
			float SteLaH = 0.5f;
			float SteCoH = 0.11f;
			float LpHaH = 0.33f;
			if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pFamIns, ref LpLeTh, ref LpRiTh, ref SteLaH, ref SteCoH, ref LpHaH))
			{
				return;
			}
			String name = "";
			// The proportion feeds lenthPro below: 0.001 * 20 = 0.02. So margins such as 6 *
			// lenthPro = 0.12 and 8 * lenthPro = 0.16 are in the same units as width and height.
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			name = "背立面图";
			BoundingBoxXYZ pBoundingBoxXYZ = new BoundingBoxXYZ();
			Transform trsf = pFamIns.GetTransform();
			Transform transform = Transform.Identity;
			// The view's BasisY follows the instance Z, so up in the view is the instance's up.
			// BasisX and BasisZ come from the instance X and Y, with opposite signs chosen
			// depending on whether the instance is mirrored.
			transform.BasisY = new XYZ(trsf.BasisZ.X, trsf.BasisZ.Y, trsf.BasisZ.Z);
			if (pFamIns.Mirrored)
			{
				transform.BasisX = new XYZ(-trsf.BasisX.X, -trsf.BasisX.Y, -trsf.BasisX.Z);
				transform.BasisZ = new XYZ(trsf.BasisY.X, trsf.BasisY.Y, trsf.BasisY.Z);
			}
			else
			{
				transform.BasisX = new XYZ(trsf.BasisX.X, trsf.BasisX.Y, trsf.BasisX.Z);
				transform.BasisZ = new XYZ(-trsf.BasisY.X, -trsf.BasisY.Y, -trsf.BasisY.Z);
			}
			float userX = 0;
			float userY = 0;
			double vx = 0, vy = 0, vz = 0;
			// The box origin is the local point for (userX, userY) with vz 0, mapped into model
			// space by the instance transform.
			UserToDevice(userX, userY, ref vx, ref vy);
			vz = 0;
			XYZ xyz = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				xyz = trsf.OfPoint(xyz);
			}
			transform.Origin = xyz;
			pBoundingBoxXYZ.Transform = transform;
			float lenthPro = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			// The second output goes into vz, so vx is the half width plus an 8 * lenthPro margin
			// and vz is half the height. For width 1.2 and height 1.5 that gives 0.76 and 0.75
			// before conversion.
			UserToDevice(0.5f * width + 8 * lenthPro, 0.5f * height, ref vx, ref vz);
			// The vertical half extent is the larger of the top (SteCoH + thick) and the depth
			// LpHaH. Example: 0.11 + 0.13 = 0.24 < 0.33, so 0.33, and adding 10 * lenthPro gives
			// 0.53.
			float eleVsectH = SteCoH + thick;
			if (eleVsectH < LpHaH)
			{
				eleVsectH = LpHaH;
			}
			UserToDevice(eleVsectH + 10 * lenthPro, ref vy);
			// Min is the negation of Max, so the box is symmetric about the origin set above.
			pBoundingBoxXYZ.Min = new XYZ(-vx, -vy, -vz);
			pBoundingBoxXYZ.Max = new XYZ(vx, vy, vz);
			View pView = TGsGlobal.States.GraphGroup.FormPartElevationView("预制阳台剖面图", name, pBoundingBoxXYZ, true);
			// The canvas holds this view only while the method runs; it is set back to null at the
			// end.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
			pView.DisplayStyle = DisplayStyle.HLR;
			#region 
			Parameter pros = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
			if (pros != null)
			{
				pros.Set("背立面图");
			}
			#endregion
			SetSteelShowInView(pEle, pView, false);
			#region 尺寸标注
			// First dimension: vertical, at x = half width + lenthPro, from z = -LpHaH up to
			// SteCoH + thick. The next six coordinates repeat both ends shifted 6 * lenthPro
			// further out in x.
			float LeX = 0.5f * width + lenthPro, LeY = userY, LeZ = -LpHaH, RiX = LeX, RiY = LeY, RiZ = SteCoH + thick;
			MarkInter(trsf, pEle, LeX, LeY, LeZ, RiX, RiY, RiZ, LeX + 6 * lenthPro, LeY, LeZ, RiX + 6 * lenthPro, RiY, RiZ, null);
			// Second dimension: across the full width, just above the top at SteCoH + thick +
			// lenthPro, with its repeated ends raised by 6 * lenthPro.
			LeX = 0.5f * width;
			LeZ = SteCoH + thick + lenthPro;
			RiZ = LeZ;
			RiX = -0.5f * width;
			MarkInter(trsf, pEle, LeX, LeY, LeZ, RiX, RiY, RiZ, LeX, LeY, LeZ + 6 * lenthPro, RiX, RiY, RiZ + 6 * lenthPro, null);
			#endregion
			Element pTag;
			FamilySymbol LpSteFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-光面符号");
			FamilySymbol LpRouFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-粗面符号");
			// Symbol 0.07 outside the left face, halfway between z = -LpHaH and the top. Example:
			// 0.5 * (0.11 + 0.13 - 0.33) = -0.045.
			UserToDevice(-0.5f * width - 0.07f, userY, ref vx, ref vy);
			UserToDevice(0.5f * (SteCoH + thick - LpHaH), ref vz);
			XYZ ptXZ = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ = trsf.OfPoint(ptXZ);
			}
			// The left-side symbol is "GS-光面符号" when height - LpLeTh - SteLaH exceeds 0.05, else
			// "GS-粗面符号". With height 1.2 and the defaults, 1.2 - 0.2 - 0.5 = 0.5, so the first is
			// used.
			if (height - LpLeTh - SteLaH > 0.05f)
			{
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ, LpSteFam, pView);
			}
			else
			{
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ, LpRouFam, pView);
			}
			// Exactly one of the four direction parameters is set true on each symbol placed in
			// this file.
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			// A second point one unit along local Y forms an axis through the symbol. The symbol
			// is then turned 180° about it, with the angle converted by dToHudu.
			UserToDevice(-0.5f * width - 0.07f, userY + 1, ref vx, ref vy);
			UserToDevice(0.5f * (SteCoH + thick - LpHaH), ref vz);
			XYZ ptXZ1 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ1 = trsf.OfPoint(ptXZ1);
			}
			Line li = Line.CreateBound(ptXZ, ptXZ1);
			ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			// An inner symbol is added only when LpHaH exceeds 0.05 and the right-side length test
			// passes. It sits 0.07 inside x = width/2 - SteLaH, halfway down LpHaH.
			if (LpHaH > 0.05 && height - LpRiTh - SteLaH > 0.05f)
			{
				UserToDevice(0.5f * width - SteLaH - 0.07f, userY, ref vx, ref vy);
				UserToDevice(-0.5f * LpHaH, ref vz);
				XYZ ptXZ2 = new XYZ(vx, vy, vz);
				if (trsf != null)
				{
					ptXZ2 = trsf.OfPoint(ptXZ2);
				}
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ2, LpSteFam, pView);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", true);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
				UserToDevice(0.5f * width - SteLaH - 0.07f, userY + 1, ref vx, ref vy);
				UserToDevice(-0.5f * LpHaH, ref vz);
				XYZ ptXZ3 = new XYZ(vx, vy, vz);
				if (trsf != null)
				{
					ptXZ3 = trsf.OfPoint(ptXZ3);
				}
				li = Line.CreateBound(ptXZ2, ptXZ3);
				ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			}
			// Mirror of the left-edge symbol on the right face, using LpRiTh in the test and the
			// "-90度方向" direction.
			UserToDevice(0.5f * width + 0.07f, userY, ref vx, ref vy);
			UserToDevice(0.5f * (SteCoH + thick - LpHaH), ref vz);
			XYZ ptXZ4 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ4 = trsf.OfPoint(ptXZ4);
			}
			if (height - LpRiTh - SteLaH > 0.05f)
			{
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ4, LpSteFam, pView);
			}
			else
			{
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ4, LpRouFam, pView);
			}
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", true);
			UserToDevice(0.5f * width + 0.07f, userY + 1, ref vx, ref vy);
			UserToDevice(0.5f * (SteCoH + thick - LpHaH), ref vz);
			XYZ ptXZ5 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ5 = trsf.OfPoint(ptXZ5);
			}
			li = Line.CreateBound(ptXZ4, ptXZ5);
			ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			// Mirror of the inner symbol above, 0.07 past x = -width/2 + SteLaH, gated on LpLeTh
			// instead of LpRiTh.
			if (LpHaH > 0.05 && height - LpLeTh - SteLaH > 0.05f)
			{
				UserToDevice(-0.5f * width + SteLaH + 0.07f, userY, ref vx, ref vy);
				UserToDevice(-0.5f * LpHaH, ref vz);
				XYZ ptXZ6 = new XYZ(vx, vy, vz);
				if (trsf != null)
				{
					ptXZ6 = trsf.OfPoint(ptXZ6);
				}
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ6, LpSteFam, pView);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", true);
				UserToDevice(-0.5f * width + SteLaH + 0.07f, userY + 1, ref vx, ref vy);
				UserToDevice(-0.5f * LpHaH, ref vz);
				XYZ ptXZ7 = new XYZ(vx, vy, vz);
				if (trsf != null)
				{
					ptXZ7 = trsf.OfPoint(ptXZ7);
				}
				li = Line.CreateBound(ptXZ6, ptXZ7);
				ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			}
			// Two smooth symbols below the outline with "0度方向": one at x = 0.3, 0.07 below -LpHaH,
			// and one at the centre, 0.07 below z = 0. Both are placed regardless of sizes.
			UserToDevice(0.3f, 0, ref vx, ref vy);
			UserToDevice(-LpHaH - 0.07f, ref vz);
			XYZ ptXZ8 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ8 = trsf.OfPoint(ptXZ8);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ8, LpSteFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			UserToDevice(0.3f, 1, ref vx, ref vy);
			UserToDevice(-LpHaH - 0.07f, ref vz);
			XYZ ptXZ9 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ9 = trsf.OfPoint(ptXZ9);
			}
			li = Line.CreateBound(ptXZ8, ptXZ9);
			ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			UserToDevice(0, 0, ref vx, ref vy);
			UserToDevice(-0.07f, ref vz);
			XYZ ptXZ10 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ10 = trsf.OfPoint(ptXZ10);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ10, LpSteFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			UserToDevice(0, 1, ref vx, ref vy);
			UserToDevice(-0.07f, ref vz);
			XYZ ptXZ11 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ11 = trsf.OfPoint(ptXZ11);
			}
			li = Line.CreateBound(ptXZ10, ptXZ11);
			ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			// LpRouFam is reassigned here to "GS-压光面符号" for a symbol 0.07 above the top at x =
			// 0.3. It is reassigned again below to "GS-粗面符号" for a symbol 0.07 above z = thick at
			// the centre.
			LpRouFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-压光面符号");
			UserToDevice(0.3f, 0, ref vx, ref vy);
			UserToDevice(SteCoH + thick + 0.07f, ref vz);
			XYZ ptXZ12 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ12 = trsf.OfPoint(ptXZ12);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ12, LpRouFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			UserToDevice(0.3f, 1, ref vx, ref vy);
			UserToDevice(SteCoH + thick + 0.07f, ref vz);
			XYZ ptXZ13 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ13 = trsf.OfPoint(ptXZ13);
			}
			li = Line.CreateBound(ptXZ12, ptXZ13);
			ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			LpRouFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-粗面符号");
			UserToDevice(0, 0, ref vx, ref vy);
			UserToDevice(thick + 0.07f, ref vz);
			XYZ ptXZ14 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ14 = trsf.OfPoint(ptXZ14);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ14, LpRouFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			UserToDevice(0, 1, ref vx, ref vy);
			UserToDevice(thick + 0.07f, ref vz);
			XYZ ptXZ15 = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				ptXZ15 = trsf.OfPoint(ptXZ15);
			}
			li = Line.CreateBound(ptXZ14, ptXZ15);
			ElementTransformUtils.RotateElement(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, pTag.Id, li, TGsGlobal.dToHudu(180));
			// Clears the canvas view so later drawing does not target this view.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
		}
		public void DrawBalconyLeftView(Element pEle)
		{
			if (pEle.GetType() != typeof(FamilyInstance))
			{
				return;
			}
			FamilyInstance pFamIns = (FamilyInstance)pEle;
			float width = 0;
			float height = 0;
			float thick = 0;
			if (!TGsGlobal.States.GraphGroup.GetPreBalconySize(pFamIns, ref width, ref height, ref thick))
			{
				return;
			}
			float LpLeTh = 0.2f;
			float LpRiTh = 0.2f;
			float SteLaH = 0.5f;
			float SteCoH = 0.11f;
			float LpHaH = 0.33f;
			if (!TGsGlobal.States.GraphGroup.GetPreBalconyEdgeSize(pFamIns, ref LpLeTh, ref LpRiTh, ref SteLaH, ref SteCoH, ref LpHaH))
			{
				return;
			}
			String name = "";
			TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
			name = "左侧立面图";
			BoundingBoxXYZ pBoundingBoxXYZ = new BoundingBoxXYZ();
			Transform trsf = pFamIns.GetTransform();
			Transform transform = Transform.Identity;
			// Here the view's BasisZ follows the instance X, negated when mirrored, and BasisX
			// follows the instance Y. So this view looks along the balcony's X axis with the same
			// up direction as the back view.
			if (pFamIns.Mirrored)
			{
				transform.BasisZ = new XYZ(-trsf.BasisX.X, -trsf.BasisX.Y, -trsf.BasisX.Z);
				transform.BasisX = new XYZ(-trsf.BasisY.X, -trsf.BasisY.Y, -trsf.BasisY.Z);
			}
			else
			{
				transform.BasisZ = new XYZ(trsf.BasisX.X, trsf.BasisX.Y, trsf.BasisX.Z);
				transform.BasisX = new XYZ(trsf.BasisY.X, trsf.BasisY.Y, trsf.BasisY.Z);
			}
			transform.BasisY = new XYZ(trsf.BasisZ.X, trsf.BasisZ.Y, trsf.BasisZ.Z);
			float userX = 0;
			float userY = 0;
			float userV = 0;
			double vx = 0, vy = 0, vz = 0;
			UserToDevice(userX, userY, ref vx, ref vy);
			UserToDevice(userV, ref vz);
			XYZ xyz = new XYZ(vx, vy, vz);
			if (trsf != null)
			{
				xyz = trsf.OfPoint(xyz);
			}
			transform.Origin = xyz;
			pBoundingBoxXYZ.Transform = transform;
			float lenthPro = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
			// The output order is swapped relative to the back view. Half width + 5 * lenthPro
			// goes to vz (depth) and half height + 10 * lenthPro to vx (across the view). Width
			// 1.2 and height 1.5 give 0.7 and 0.95.
			UserToDevice(0.5f * width + 5 * lenthPro, 0.5f * height + 10 * lenthPro, ref vz, ref vx);
			float eleVsectH = SteCoH + thick;
			if (eleVsectH < LpHaH)
			{
				eleVsectH = LpHaH;
			}
			UserToDevice(eleVsectH + 10 * lenthPro, ref vy);
			pBoundingBoxXYZ.Min = new XYZ(-vx, -vy, -vz);
			pBoundingBoxXYZ.Max = new XYZ(vx, vy, vz);
			// This view comes from FormPartSectView, not the elevation builder used for the back
			// view.
			View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制阳台剖面图", name, pBoundingBoxXYZ);
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;
			#region 
			Parameter pros = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
			if (pros != null)
			{
				pros.Set("左侧立面图");
			}
			#endregion
			pView.DisplayStyle = DisplayStyle.HLR;
			SetSteelShowInView(pEle, pView, false);
			#region 尺寸标注
			// First dimension spans the full height along local Y at z just above the top. The
			// second runs from the top down to -LpHaH at y = height/2 + 0.1 + lenthPro, its
			// repeated ends shifted 6 * lenthPro in y.
			float LeX = userX, LeY = 0.5f * height, LeZ = SteCoH + thick + lenthPro,
				RiX = userX, RiY = -0.5f * height, RiZ = LeZ;
			MarkInter(trsf, pEle, LeX, LeY, LeZ, RiX, RiY, RiZ, LeX, LeY, LeZ + 6 * lenthPro, RiX, RiY, RiZ + 6 * lenthPro, null);
			LeX = userX; LeY = 0.5f * height + 0.1f + lenthPro; LeZ = SteCoH + thick;
			RiX = userX; RiY = 0.5f * height + 0.1f + lenthPro; RiZ = -LpHaH;
			MarkInter(trsf, pEle, LeX, LeY, LeZ, RiX, RiY, RiZ, LeX, LeY + 6 * lenthPro, LeZ, RiX, RiY + 6 * lenthPro, RiZ, null);
			#endregion
			FamilySymbol LpSteFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-光面符号");
			// Outputs land in vz, vy and vx, and the point is built as (vz, vy, vx). So the
			// two-value call gives local X and Y, and the one-value call gives local Z. Symbols in
			// this view are not rotated after placement.
			UserToDevice(userX, -0.5f * height - 0.07f, ref vz, ref vy);
			UserToDevice(0.5f * (SteCoH + thick - LpHaH), ref vx);
			XYZ ptXZ = new XYZ(vz, vy, vx);
			if (trsf != null)
			{
				ptXZ = trsf.OfPoint(ptXZ);
			}
			FamilyInstance pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ, LpSteFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			// minPro is the smaller of LpLeTh and LpRiTh. The y expression below reduces to -0.5 *
			// minPro, so minPro 0.2 puts the symbol at y = -0.1, 0.07 below -LpHaH.
			float minPro = LpLeTh;
			if (minPro > LpRiTh)
			{
				minPro = LpRiTh;
			}
			UserToDevice(0, 0.5f * (0.5f * height - minPro - 0.5f * height), ref vz, ref vy);
			UserToDevice(-LpHaH - 0.07f, ref vx);
			XYZ ptXZ1 = new XYZ(vz, vy, vx);
			if (trsf != null)
			{
				ptXZ1 = trsf.OfPoint(ptXZ1);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ1, LpSteFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			// Placed only when LpLeTh exceeds 0.05: centred on that strip at y = height/2 -
			// LpLeTh/2, 0.07 below z = 0.
			if (LpLeTh > 0.05f)
			{
				UserToDevice(0, 0.5f * height - 0.5f * LpLeTh, ref vz, ref vy);
				UserToDevice(-0.07f, ref vx);
				XYZ ptXZ2 = new XYZ(vz, vy, vx);
				if (trsf != null)
				{
					ptXZ2 = trsf.OfPoint(ptXZ2);
				}
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ2, LpSteFam, pView);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", true);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			}
			// When height - SteLaH - LpLeTh exceeds 0.05, a symbol goes 0.07 past y = height/2 -
			// LpLeTh, halfway down LpHaH, facing "-90度方向".
			if (height - SteLaH - LpLeTh > 0.05f)
			{
				UserToDevice(userX, 0.5f * height - LpLeTh + 0.07f, ref vz, ref vy);
				UserToDevice(-0.5f * LpHaH, ref vx);
				XYZ ptXZ3 = new XYZ(vz, vy, vx);
				if (trsf != null)
				{
					ptXZ3 = trsf.OfPoint(ptXZ3);
				}
				pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ3, LpSteFam, pView);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
				TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", true);
			}
			// "GS-压光面符号" at the same y as the bottom symbol (-0.5 * minPro), 0.07 above the top at
			// SteCoH + thick.
			FamilySymbol LpRouFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-压光面符号");
			UserToDevice(userX, 0.5f * (0.5f * height - minPro - 0.5f * height), ref vz, ref vy);
			UserToDevice(SteCoH + thick + 0.07f, ref vx);
			XYZ ptXZ4 = new XYZ(vz, vy, vx);
			if (trsf != null)
			{
				ptXZ4 = trsf.OfPoint(ptXZ4);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ4, LpRouFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", true);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", false);
			// LpRouFam is reassigned to "GS-粗面符号" for a symbol 0.07 beyond y = height/2 at z = 0.
			LpRouFam = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, @"\装配",
				"GS-部品特殊面符号", "GS-粗面符号");
			UserToDevice(userX, 0.5f * height + 0.07f, ref vz, ref vy);
			UserToDevice(0, ref vx);
			XYZ ptXZ5 = new XYZ(vz, vy, vx);
			if (trsf != null)
			{
				ptXZ5 = trsf.OfPoint(ptXZ5);
			}
			pTag = m_activeUIDocument.Document.Create.NewFamilyInstance(ptXZ5, LpRouFam, pView);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "90度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "180度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "0度方向", false);
			TGsGlobal.States.GraphGroup.ModEleProperty(pTag, "-90度方向", true);
			// Clears the canvas view, as at the end of the back view.
			TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
		}
	}
}
