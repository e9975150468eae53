/*
 * Builds views and drawing marks for one family instance: three section views labelled 1-1, 3-3
 * and 4-4, a plan reinforcement view, and the shared canvas setup for a steel size table. Each
 * drawing method accepts only an element whose runtime type is exactly FamilyInstance and reads
 * length, width and height through GetCTBSize. It creates a view through the States graph group
 * and holds that view in the shared CanvasWin.m_pView while it places measurement chains, tags and
 * symbols, then sets m_pView back to null. Points are built in the instance's local frame,
 * converted with UserToDevice and mapped to model space with the instance transform. Bar diameters
 * come from the span and width density strings on TEleSteelSlab, falling back to 8. SteelSizeTable
 * replaces the shared CanvasWin and sets the document's default text and dimension types before
 * drawing the table.
 */
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.UI;
using System.Collections.Generic;

using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Creates section view 1, cut across the length 0.1 inside the +X end. It hides the
        /// element's steel, chains the full height and full width, and places four surface symbols
        /// just outside the -Y, bottom, +Y and top faces.
        /// </summary>
        public void DrawCTBSect11(Element pEle)
        {
            // The exact type test rejects subclasses of FamilyInstance as well as other elements,
            // and nothing is drawn for them.
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pFamilyIns = (FamilyInstance)pEle;
            Parameter pPara = null;

            float fLength = 0;
            float fWide = 0;
            float fHeigth = 0;
            // Returns before any view exists when the size cannot be read, so a failed read leaves
            // no empty view behind.
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pFamilyIns, out fLength, out fWide, out fHeigth))
            {
                return;
            }

            string sViewname = "";
            // proportion drives fMargin below. At 20, one margin unit is 0.001 * 20 = 0.02, so a
            // 10-margin crop padding is 0.2 and a 6-margin chain offset is 0.12.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewname = "1";
            BoundingBoxXYZ boundingBox = new BoundingBoxXYZ();
            Transform thePf = pFamilyIns.GetTransform();
            Transform theT = Transform.Identity;
            // Section frame in instance axes: view X = -instance Y, view Y = instance Z, and view
            // Z (the viewing depth) = -instance X. (-Y) cross Z = -X, which equals view Z, so the
            // frame is right-handed.
            theT.BasisZ = new XYZ(-thePf.BasisX.X, -thePf.BasisX.Y, -thePf.BasisX.Z);
            theT.BasisY = new XYZ(+thePf.BasisZ.X, +thePf.BasisZ.Y, +thePf.BasisZ.Z);
            theT.BasisX = new XYZ(-thePf.BasisY.X, -thePf.BasisY.Y, -thePf.BasisY.Z);

            //剖面位置 
            float fX = 0.5f * fLength - 0.1f;
            float fY = 0.5f * fHeigth;
            float fZ = 0;
            double ddX = 0, ddY = 0, ddZ = 0;
            // fZ (0) is passed as the second plan coordinate and fY (half the height) as the
            // elevation, so the local cut origin is (0.5L - 0.1, 0, 0.5H). For L = 1.2 that is X =
            // 0.5.
            UserToDevice(fX, fZ, out ddX, out ddY);
            UserToDevice(fY, out ddZ);
            XYZ pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            // The origin is in model coordinates, while Min and Max below are measured from it in
            // the section frame.
            theT.Origin = pt1;

            boundingBox.Transform = theT;
            float fMargin = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Min and Max are symmetric about the origin. Across the view they reach half the
            // width plus 10 margins, upward half the height plus 10 margins, and in depth 0.025
            // each way. For a width of 0.6 the across half-extent is 0.3 + 0.2 = 0.5 before
            // conversion.
            UserToDevice(0.5f * fWide + 10 * fMargin, 0.025f, out ddX, out ddZ);
            UserToDevice(0.5f * fHeigth + 10 * fMargin, out ddY);
            boundingBox.Min = new XYZ(-ddX, -ddY, -ddZ);
            boundingBox.Max = new XYZ(ddX, ddY, ddZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制空调板剖面图", sViewname, boundingBox);
            // The view stays in CanvasWin.m_pView for the rest of the method and is cleared at its
            // end.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("1-1");
            }
            pView.DisplayStyle = DisplayStyle.Wireframe;

            // Here the element's steel is set not to show and its rebar is hidden. Sections 3 and
            // 4 instead hide entries of TEleSteelSlab.m_pMJ1s.
            SetSteelShowInView(pEle, pView, false);

            HideEleRebarInView(pEle, pView);//隐藏钢筋

            float fx1 = fX;
            float fy1, fz1;
            float fx2 = fx1;
            fy1 = -(0.5f * fWide + 3 * fMargin);
            float fy2 = fy1;
            fz1 = 0;
            float fz2 = fHeigth;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 - 6 * fMargin, fz1, fx2, fy2 - 6 * fMargin, fz2);

            // Width chain from the +Y edge to the -Y edge, 3 margins below the bottom face, with
            // its second pair 6 margins lower.
            fz1 = -fMargin * 3;
            fz2 = fz1;
            fy1 = 0.5f * fWide;
            fy2 = -0.5f * fWide;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * fMargin, fx2, fy2, fz2 - 6 * fMargin);
            #region 符号
            // Each symbol is placed 0.07 outside a face and gets exactly one of its four direction
            // flags set true. Element creation needs an open Revit transaction, which the caller
            // must provide.
            FamilySymbol pSym = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-光面符号");
            // Symbol on the -Y face at mid-height, at local (fX, -0.5W - 0.07, 0.5H), with the -90
            // direction on.
            UserToDevice(fX, -0.5f * fWide - 0.07f, out ddX, out ddY);
            UserToDevice(0.5f * fHeigth, out ddZ);
            pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            FamilyInstance pMarkIns = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pt1, pSym, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "-90度方向", true);

            // Symbol centred under the bottom face at local (0, 0, -0.07), with the 0 direction
            // on.
            UserToDevice(0, 0, out ddX, out ddY);
            UserToDevice(-0.07f, out ddZ);
            pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            pMarkIns = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pt1, pSym, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "0度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "-90度方向", false);

            // Symbol outside the +Y face at mid-height, with the 90 direction on.
            pSym = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-粗面符号");
            UserToDevice(0, 0.5f * fWide + 0.07f, out ddX, out ddY);
            UserToDevice(0.5f * fHeigth, out ddZ);
            pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            pMarkIns = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pt1, pSym, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "90度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "180度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "-90度方向", false);

            // Symbol 0.07 above the top face, with the 180 direction on.
            pSym = TGsGlobal.States.GraphGroup.GetTagFamilySymbol(BuiltInCategory.OST_DetailComponents, "\\装配", "GS-部品特殊面符号", "GS-压光面符号");
            UserToDevice(0, 0, out ddX, out ddY);
            UserToDevice(fHeigth + 0.07f, out ddZ);
            pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            pMarkIns = TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.Create.NewFamilyInstance(pt1, pSym, pView);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "90度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "180度方向", true);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "0度方向", false);
            TGsGlobal.States.GraphGroup.ModEleProperty(pMarkIns, "-90度方向", false);
            #endregion
            // Cleared so CanvasWin no longer refers to this view after the method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Creates section view 3, cut 0.2 plus the 0.02 cover inside the +X end. It chains the bar
        /// cover, the width-bar positions and the projection wan1 beyond the +Y face, then tags the
        /// first steel entry.
        /// </summary>
        public void DrawCTBSect33(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }

            FamilyInstance pFamilyIns = (FamilyInstance)pEle;

            Parameter pPara = null;
            float fLength = 0;
            float fWide = 0;
            float fHeight = 0;
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pFamilyIns, out fLength, out fWide, out fHeight))
            {
                return;
            }

            string sViewname = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewname = "3";
            BoundingBoxXYZ boundingBox = new BoundingBoxXYZ();
            Transform thePf = pFamilyIns.GetTransform();
            Transform theT = Transform.Identity;
            theT.BasisZ = new XYZ(-thePf.BasisX.X, -thePf.BasisX.Y, -thePf.BasisX.Z);
            theT.BasisY = new XYZ(+thePf.BasisZ.X, +thePf.BasisZ.Y, +thePf.BasisZ.Z);
            theT.BasisX = new XYZ(-thePf.BasisY.X, -thePf.BasisY.Y, -thePf.BasisY.Z);

            // Fallback bar data: diameter 8, and 3 for both interval and type. These are used when
            // the span density string does not yield a density cell.
            sbyte cDia = (sbyte)8;
            sbyte cInterval = (sbyte)3;
            sbyte cType = (sbyte)3;
            short nDataformat = 0;

            TCell pBrein1 = null;
            TCell pBrein2 = null;
            pBrein1 = null;
            // TransDensity parses the span density string into pBrein1. Only a cell of density
            // type is used; SizeToStates copies its values into the shared
            // WStates.Parameter.Density, and the diameter, interval and type are read from there.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pBrein1, ref pBrein2, ref nDataformat)
                && pBrein1 != null && pBrein1.GetCellType() == (short)CellNames.CELLTYPE_DEN)
            {
                pBrein1.SizeToStates();
                cDia = (sbyte)TGsGlobal.WStates.Parameter.Density.diameter;
                cInterval = (sbyte)TGsGlobal.WStates.Parameter.Density.interval;
                cType = (sbyte)TGsGlobal.WStates.Parameter.Density.type;
            }

            sbyte cDiad = (sbyte)8;
            // The width-direction string reuses the same cell variables, and only its diameter is
            // taken, falling back to 8.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pBrein1, ref pBrein2, ref nDataformat)
    && pBrein1 != null && pBrein1.GetCellType() == (short)CellNames.CELLTYPE_DEN)
            {
                pBrein1.SizeToStates();
                cDiad = (sbyte)TGsGlobal.WStates.Parameter.Density.diameter;
            }

            // GetSteelDiam results are multiplied by 0.001 wherever they enter a length.
            float x = GetSteelDiam(cDia, 3);
            float y = GetSteelDiam(cDiad, 3);
            // 0.02 is the distance from a face to the nearest bar, as used by every chain below.
            float fProectSpan = 0.02f;
            float wan1;
            float fy = GetFy(cType);
            float fc = GetFt(30);
            float fZw = 0.14f * fy / fc;
            // wan1 = 1.1 * 0.14 * fy / fc * cDia * 0.001. For fy / fc = 200 and cDia = 8 it is 1.1
            // * 28 * 0.008 = 0.2464. It is the reach past the +Y face that the crop box, the top
            // chain and the tag all add.
            wan1 = 1.1f * fZw * cDia * 0.001f;

            //剖面位置 
            float fX = 0.5f * fLength - 0.2f - fProectSpan;
            float fY = 0.5f * fHeight;
            float fZ = 0;
            double ddX = 0, ddY = 0, ddZ = 0;
            // Local cut origin is (0.5L - 0.22, 0, 0.5H). For L = 1.2 that is X = 0.38.
            UserToDevice(fX, fZ, out ddX, out ddY);
            UserToDevice(fY, out ddZ);
            XYZ pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            theT.Origin = pt1;

            boundingBox.Transform = theT;
            float fMargin = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The crop across the view reaches 0.5W + wan1 + 5 margins so the projection past +Y
            // stays inside. Its depth is 0.05 each way, twice that of section 1.
            UserToDevice(0.5f * fWide + wan1 + 5 * fMargin, 0.05f, out ddX, out ddZ);
            UserToDevice(0.5f * fHeight + 10 * fMargin, out ddY);
            boundingBox.Min = new XYZ(-ddX, -ddY, -ddZ);
            boundingBox.Max = new XYZ(ddX, ddY, ddZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制空调板剖面图", sViewname, boundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("3-3");
            }

            // Only the second m_pMJ1s entry is hidden here; section 4 hides both.
            HideEleInView(TEleSteelSlab.m_pMJ1s[1], pView);

            float fx1 = fX;
            float fy1, fz1;
            float fx2 = fx1;
            // Vertical chain 1 margin outside -Y. It runs from the top face down to the bar centre
            // (cover plus half the span-bar diameter), then a further 0.04. With x = 8 the first
            // step ends 0.02 + 0.004 = 0.024 below the top.
            fy1 = -(0.5f * fWide + fMargin);
            float fy2 = fy1;
            fz1 = fHeight;
            float fz2 = fHeight - fProectSpan - 0.5f * x * 0.001f;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 - 6 * fMargin, fz1, fx2, fy2 - 6 * fMargin, fz2);
            fz1 = fz2;
            fz2 = fz1 - 0.04f;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1 - 6 * fMargin, fz1, fx2, fy2 - 6 * fMargin, fz2);

            // Top chain 1 margin above the top face, drawn 6 margins higher. It runs from the -Y
            // edge to the bar centre, across to the +Y edge, then out by wan1. Each segment starts
            // where the previous one ended, so the pieces form one continuous chain.
            fz1 = fHeight + fMargin;
            fz2 = fz1;
            fy1 = -0.5f * fWide;
            fy2 = fy1 + fProectSpan + 0.5f * x * 0.001f;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 + 6 * fMargin, fx2, fy2, fz2 + 6 * fMargin);
            fy1 = fy2;
            fy2 = 0.5f * fWide;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 + 6 * fMargin, fx2, fy2, fz2 + 6 * fMargin);

            fy1 = fy2;
            fy2 = 0.5f * fWide + wan1;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 + 6 * fMargin, fx2, fy2, fz2 + 6 * fMargin);
            List<float> arrPos = new List<float>();
            // Bottom chain through the width-bar positions. Each segment runs from the previous
            // point to the next position, and the last segment closes at +Y. With no positions it
            // is a single segment across the full width.
            GetCTBWideSteelPos(fWide, arrPos);
            fz1 = -1 * fMargin;
            fz2 = fz1;
            fy1 = -0.5f * fWide;
            if (arrPos.Count > 0)
            {
                for (int i = 0; i < arrPos.Count; i++)
                {
                    fy2 = arrPos[i];
                    MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * fMargin, fx2, fy2, fz2 - 6 * fMargin);
                    fy1 = fy2;
                }
            }
            arrPos.Clear();
            fy2 = 0.5f * fWide;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * fMargin, fx2, fy2, fz2 - 6 * fMargin);

            // When the first steel entry exists, its tag sits over the middle of the wan1
            // projection, 4 margins above the top face. Otherwise no tag is added.
            if (TEleSteelSlab.m_pSteels[0] != null)
            {
                float fXP = fX;
                float fYP = 0.5f * fWide + 0.5f * wan1;
                float fZP = fHeight + 4 * fMargin;
                AddATag(thePf, pView, TEleSteelSlab.m_pSteels[0], fXP, fYP, fZP, 810);
            }
            // Cleared so CanvasWin no longer refers to this view after the method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Creates section view 4, cut across the width so that the view shows the length. It
        /// chains the vertical bar layers, the horizontal extent with cover to the bar centre at
        /// both ends, and the span-bar positions, then tags the second steel entry.
        /// </summary>
        public void DrawCTBSect44(Element pEle)
        {
            //横剖面图
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pFamilyIns = (FamilyInstance)pEle;
            Parameter pPara = null;

            float fLength = 0;
            float fWide = 0;
            float fHeigth = 0;
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pFamilyIns, out fLength, out fWide, out fHeigth))
            {
                return;
            }

            string sViewname = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewname = "4";
            BoundingBoxXYZ boundingBox = new BoundingBoxXYZ();
            Transform thePf = pFamilyIns.GetTransform();
            Transform theT = Transform.Identity;
            // Frame: view X = -instance X, view Y = instance Z, and view Z = instance Y. (-X)
            // cross Z = Y, so the frame is right-handed and the view looks along the width.
            theT.BasisZ = new XYZ(thePf.BasisY.X, thePf.BasisY.Y, thePf.BasisY.Z);
            theT.BasisY = new XYZ(thePf.BasisZ.X, thePf.BasisZ.Y, thePf.BasisZ.Z);

            theT.BasisX = new XYZ(-thePf.BasisX.X, -thePf.BasisX.Y, -thePf.BasisX.Z);

            // Only the two diameters are read here; interval and type are not needed.
            sbyte cDia = (sbyte)8;
            short nDataformat = 0;

            TCell pBrein1 = null;
            TCell pBrein2 = null;
            pBrein1 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pBrein1, ref pBrein2, ref nDataformat)
                && pBrein1 != null && pBrein1.GetCellType() == (short)CellNames.CELLTYPE_DEN)
            {
                pBrein1.SizeToStates();
                cDia = (sbyte)TGsGlobal.WStates.Parameter.Density.diameter;
            }

            sbyte cDiad = (sbyte)8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pBrein1, ref pBrein2, ref nDataformat)
    && pBrein1 != null && pBrein1.GetCellType() == (short)CellNames.CELLTYPE_DEN)
            {
                pBrein1.SizeToStates();
                cDiad = (sbyte)TGsGlobal.WStates.Parameter.Density.diameter;
            }

            float x = GetSteelDiam(cDia, 3);
            float y = GetSteelDiam(cDiad, 3);
            float fProectSpan = 0.02f;

            List<float> arrPos = new List<float>();
            GetCTBWideSteelPos(fWide, arrPos);
            //剖面位置 
            float fX = 0;
            float fY = 0.5f * fWide;
            float fZ = 0;
            // The cut sits on the second width-bar position when at least two exist, and otherwise
            // 0.2 inside the -Y edge. For W = 0.6 with fewer than two positions, fY = -0.1.
            fY = -0.5f * fWide + 0.2f;
            fZ = 0.5f * fHeigth;
            if (arrPos.Count > 1)
            {
                fY = arrPos[1];
            }
            // Cleared so the list can later hold only span positions.
            arrPos.Clear();
            double ddX = 0, ddY = 0, ddZ = 0;
            // fY is the second plan coordinate and fZ the elevation, giving local origin (0, fY,
            // 0.5H).
            UserToDevice(fX, fY, out ddX, out ddY);
            UserToDevice(fZ, out ddZ);
            XYZ pt1 = new XYZ(ddX, ddY, ddZ);
            if (thePf != null)
            {
                pt1 = thePf.OfPoint(pt1);
            }
            theT.Origin = pt1;

            boundingBox.Transform = theT;
            float fMargin = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The crop covers the whole length plus 10 margins at each end. With L = 1.2 that is
            // 0.6 + 0.2 = 0.8 either side of the origin.
            UserToDevice(0.5f * fLength + 10 * fMargin, 0.05f, out ddX, out ddZ);
            UserToDevice(0.5f * fHeigth + 10 * fMargin, out ddY);
            boundingBox.Min = new XYZ(-ddX, -ddY, -ddZ);
            boundingBox.Max = new XYZ(ddX, ddY, ddZ);

            View pView = TGsGlobal.States.GraphGroup.FormPartSectView("预制空调板剖面图", sViewname, boundingBox);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("4-4");
            }

            HideEleInView(TEleSteelSlab.m_pMJ1s[0], pView);
            HideEleInView(TEleSteelSlab.m_pMJ1s[1], pView);

            float fx1, fy1, fz1;
            // The chain line sits 1 margin beyond the -X end and is drawn 6 margins further out.
            // With x = y = 8 the first step ends 0.02 + 0.008 + 0.004 = 0.032 below the top.
            fx1 = -(0.5f * fLength + fMargin);
            fy1 = fY;
            fz1 = fHeigth;
            float fx2 = fx1;
            float fy2 = fy1;
            // Vertical chain measures from top face to the centre of the lower bar layer: cover
            // plus full span-bar diameter plus half the width-bar diameter.
            float fz2 = fHeigth - fProectSpan - x * 0.001f - 0.5f * y * 0.001f;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1 - 6 * fMargin, fy1, fz1, fx2 - 6 * fMargin, fy2, fz2);

            // A second step of 0.04 continues from the bar centre.
            fz1 = fz2;
            fz2 = fz1 - 0.04f;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1 - 6 * fMargin, fy1, fz1, fx2 - 6 * fMargin, fy2, fz2);

            //横剖面图--水平筋
            fy1 = fY;
            fy2 = fy1;
            fz1 = -fMargin;
            fz2 = fz1;
            // Bottom chain in three pieces: cover plus half the width-bar diameter at each end,
            // and the remainder between. With L = 1.2 and y = 8 the joints fall at -0.576 and
            // 0.576.
            fx1 = -0.5f * fLength;
            fx2 = fx1 + fProectSpan + 0.5f * y * 0.001f;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * fMargin, fx2, fy2, fz2 - 6 * fMargin);

            fx1 = fx2;
            fx2 = 0.5f * fLength - (fProectSpan + 0.5f * y * 0.001f);
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * fMargin, fx2, fy2, fz2 - 6 * fMargin);


            fx1 = fx2;
            fx2 = 0.5f * fLength;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 - 6 * fMargin, fx2, fy2, fz2 - 6 * fMargin);

            //横剖面图--圆筋
            GetCTBSpanSteelPos(fLength, arrPos);

            // Top chain through the span-bar positions, 1 margin above and drawn 6 margins higher.
            // With no positions it is a single segment over the whole length.
            fz1 = fHeigth + fMargin;
            fz2 = fz1;
            fx1 = -0.5f * fLength;
            if (arrPos.Count > 0)
            {
                for (int i = 0; i < arrPos.Count; i++)
                {
                    fx2 = arrPos[i];
                    MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 + 6 * fMargin, fx2, fy2, fz2 + 6 * fMargin);
                    fx1 = fx2;
                }
            }
            fx2 = 0.5f * fLength;
            MarkInter(thePf, pEle, fx1, fy1, fz1, fx2, fy2, fz2, fx1, fy1, fz1 + 6 * fMargin, fx2, fy2, fz2 + 6 * fMargin);

            if (TEleSteelSlab.m_pSteels[1] != null)
            {
                float fXP = 0;
                if (arrPos.Count > 0)
                {
                    // nInd is half the count, rounded down. The tag moves midway between
                    // arrPos[nInd - 1] and arrPos[nInd] only when nInd exceeds 1, which needs at
                    // least 4 positions. Five positions give nInd 2 and the midpoint of arrPos[1]
                    // and arrPos[2]; three give nInd 1, so the tag stays at x = 0.
                    int nInd = (int)(arrPos.Count / 2);
                    if (nInd > 1)
                    {
                        fXP = 0.5f * (arrPos[nInd - 1] + arrPos[nInd]);
                    }
                }
                float fYP = fY;
                float fZP = fHeigth + 4 * fMargin;
                AddATag(thePf, pView, TEleSteelSlab.m_pSteels[1], fXP, fYP, fZP, 810);
            }
            // Cleared so CanvasWin no longer refers to this view once the method returns.
            arrPos.Clear();
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;

        }
        /// <summary>
        /// Creates a plan view named after the family type. It chains the plan outline: the length
        /// past the +Y side, the width-bar positions and wan1 on the +X side, the full width on the
        /// -X side, and the span-bar positions below the -Y side.
        /// </summary>
        public void DrawCTBSteel(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance))
            {
                return;
            }
            FamilyInstance pFamilyIns = (FamilyInstance)pEle;
            Parameter pPara = null;

            float fLength = 0;
            float fWide = 0;
            float fHeigth = 0;
            if (!TGsGlobal.States.GraphGroup.GetCTBSize(pFamilyIns, out fLength, out fWide, out fHeigth))
            {
                return;
            }
            Transform thePf = pFamilyIns.GetTransform();
            string sViewname = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            sViewname = pFamilyIns.Symbol.Name + "配筋图";

            // The instance elevation is converted to user units by DeviceToUser and passed to
            // FormPartPMView. A missing parameter leaves it at 0.
            pPara = pEle.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
            float fZ = 0;
            if (pPara != null)
            {
                double dd = pPara.AsDouble();
                TGsGlobal.States.GraphGroup.DeviceToUser(out fZ, dd);
            }
            View pView = TGsGlobal.States.GraphGroup.FormPartPMView("预制空调板平面图", sViewname, pFamilyIns.LevelId, fZ, fHeigth + 1, fHeigth + 1, 0, true);
            pView.DetailLevel = ViewDetailLevel.Medium;
            pView.DisplayStyle = DisplayStyle.Wireframe;
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = pView;

            pPara = pView.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pPara != null)
            {
                pPara.Set("配筋图");
            }

            // Same fallbacks and density parsing as in section 3.
            sbyte cDia = (sbyte)8;
            sbyte cInterval = (sbyte)3;
            sbyte cType = (sbyte)3;
            short nDataformat = 0;

            TCell pBrein1 = null;
            TCell pBrein2 = null;
            pBrein1 = null;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pBrein1, ref pBrein2, ref nDataformat)
                && pBrein1 != null && pBrein1.GetCellType() == (short)CellNames.CELLTYPE_DEN)
            {
                pBrein1.SizeToStates();
                cDia = (sbyte)TGsGlobal.WStates.Parameter.Density.diameter;
                cInterval = (sbyte)TGsGlobal.WStates.Parameter.Density.interval;
                cType = (sbyte)TGsGlobal.WStates.Parameter.Density.type;
            }

            sbyte cDiad = (sbyte)8;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pBrein1, ref pBrein2, ref nDataformat)
    && pBrein1 != null && pBrein1.GetCellType() == (short)CellNames.CELLTYPE_DEN)
            {
                pBrein1.SizeToStates();
                cDiad = (sbyte)TGsGlobal.WStates.Parameter.Density.diameter;
            }

            float x = GetSteelDiam(cDia, 3);
            float y = GetSteelDiam(cDiad, 3);
            float wan1;
            float fy = GetFy(cType);
            float fc = GetFt(30);
            float fZw = 0.14f * fy / fc;
            // Same wan1 formula as in section 3, which places the length chain outside the
            // projection.
            wan1 = 1.1f * fZw * cDia * 0.001f;
            float fx1 = 0, fy1 = 0;
            float fx2 = 0;
            float fy2 = 0;
            float fMargin = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The length chain lies 1 margin beyond 0.5W + wan1 and runs from the +X end to the -X
            // end. This MarkInter overload takes plan coordinates only.
            fy1 = 0.5f * fWide + wan1 + fMargin;
            fy2 = fy1;
            fx2 = -0.5f * fLength;
            fx1 = 0.5f * fLength;
            MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);

            List<float> arrPos = new List<float>();
            GetCTBWideSteelPos(fWide, arrPos);
            // Chain 1 margin past the +X end, running from -Y through each width-bar position to
            // the +Y edge, then on by wan1.
            fx2 = 0.5f * fLength + fMargin;
            fx1 = fx2;
            fy1 = -0.5f * fWide;
            if (arrPos.Count > 0)
            {
                for (int i = 0; i < arrPos.Count; i++)
                {
                    fy2 = arrPos[i];
                    MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);
                    fy1 = fy2;
                }
            }
            // Cleared before the list is reused for span positions.
            arrPos.Clear();
            fy2 = 0.5f * fWide;
            MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);
            fy1 = fy2;
            fy2 = 0.5f * fWide + wan1;
            MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);
            // Overall width chain 1 margin past the -X end.
            fx2 = -0.5f * fLength - fMargin;
            fx1 = fx2;
            fy1 = 0.5f * fWide;
            fy2 = -0.5f * fWide;
            MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);

            GetCTBSpanSteelPos(fLength, arrPos);
            // Chain 1 margin below the -Y edge, running from the -X end through each span-bar
            // position to the +X end.
            fy1 = -0.5f * fWide - fMargin;
            fy2 = fy1;
            fx1 = -0.5f * fLength;
            if (arrPos.Count > 0)
            {
                for (int i = 0; i < arrPos.Count; i++)
                {
                    fx2 = arrPos[i];
                    MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);
                    fx1 = fx2;
                }
            }
            fx2 = 0.5f * fLength;
            MarkInter(thePf, pEle, fx1, fy1, fx2, fy2);
            arrPos.Clear();
            // Cleared so CanvasWin no longer refers to this view after the method returns.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        /// <summary>
        /// Copies the command data and active document from the States graph group into the WStates
        /// one. It then replaces the shared canvas with a new TCanvasWin, so earlier canvas
        /// settings do not carry over, and makes a 0.0025 text type and a matching dimension style
        /// the document defaults before DrawSteelSizeTable runs.
        /// </summary>
        public void SteelSizeTable(string sScheduleName)
        {
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.LINEOFF = 0.0004f;
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            float fTextH = 0.0025f;
            TextNoteType pTNType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fTextH);
            ElementId pTNTypeId = pTNType.Id;
            // Made the document's default text note type.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pTNTypeId);
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            // proportion must be set before the style name below, which uses it.
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;
            // 0.0025 * 1000 * 20 = 50, so the name ends in -50. The added 0.001 stops a float
            // result just under 50 from truncating to 49 in the cast to short.
            string sDimStyleName = string.Format("TELSALIA-{0}", (short)(fTextH * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            // The cast to short truncates 2.501 to 2, so ddSize is 2.
            double ddSize = (short)(fTextH * 1000 + 0.001);
            ElementType pDimEleType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sDimStyleName, 0.8, 4, 1, 4, 1, "Revit", ddSize,
               new Color(0, 0, 0), 1);
            // Kept on the canvas and also set as the document's default dimension type.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimEleType;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.DimensionType, pDimEleType.Id);

            TGsGlobal.States.GraphGroup.DrawSteelSizeTable(sScheduleName);
        }
    }
}
