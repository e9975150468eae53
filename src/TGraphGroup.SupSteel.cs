/*
 * Builds the reinforcement and embedded lifting parts for a single precast parapet wall family
 * instance in a Revit document. It reads the wall's thickness, height and length and stops if that
 * fails. It then hands the element to the existing steel and built-in removal helpers and resets
 * the static part arrays on TEleSteelParapetWall. Next it places four lifting embeds on the outer
 * face and resolves bar diameter, spacing and type from three density settings. Finally it lays
 * out vertical bars, horizontal bar layers and tie bars, with all positions given in the
 * instance's local frame through its transform.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Macros;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using System.Runtime;
using Microsoft.Win32.SafeHandles;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Expects pEle to be a FamilyInstance; the cast throws for any other element type.
        /// </summary>
        public void SteelParapetWallForSlab(Element pEle)
        {
            FamilyInstance pInstance = (FamilyInstance)pEle;

            float ii = 0f;
            float thickness;
            float height;
            float length;
            length = height = thickness = ii;
            // The three sizes start at zero and are filled by reference; on failure the method
            // returns before any existing steel or embeds are touched.
            bool bOk = TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pInstance, ref thickness, ref height, ref length);
            if (!bOk)
            {
                return;
            }

            TLinkedList<Element> plist = new TLinkedList<Element>();
            plist.AddLast(pEle);
            // The single-element list is only a carrier for DelSteelOnPrecast and is cleared
            // straight after, so it holds nothing afterwards.
            DelSteelOnPrecast(plist);
            plist.Clear();
            DelBuildInOnPrecast(pEle, null);

            // All later offsets are local to this transform, so bars and embeds follow the
            // instance's position and rotation.
            Transform trans = pInstance.GetTransform();

            int k;
            // The part arrays are static on TEleSteelParapetWall and shared between calls, so they
            // are nulled first so that slots not refilled for this wall do not keep parts from an
            // earlier one.
            for (k = 0; k < TEleSteelParapetWall.m_pTTs.Length; k++)
            {
                TEleSteelParapetWall.m_pTTs[k] = null;
            }
            for (k = 0; k < TEleSteelParapetWall.m_pM1s.Length; k++)
            {
                TEleSteelParapetWall.m_pM1s[k] = null;
            }
            for (k = 0; k < TEleSteelParapetWall.m_pM2s.Length; k++)
            {
                TEleSteelParapetWall.m_pM2s[k] = null;
            }
            for (k = 0; k < TEleSteelParapetWall.m_pM3s.Length; k++)
            {
                TEleSteelParapetWall.m_pM3s[k] = null;
            }
            for (k = 0; k < TEleSteelParapetWall.m_pVertSteels.Length; k++)
            {
                TEleSteelParapetWall.m_pVertSteels[k] = null;
            }
            for (k = 0; k < TEleSteelParapetWall.m_pHornSteels.Length; k++)
            {
                TEleSteelParapetWall.m_pHornSteels[k] = null;
            }
            for (k = 0; k < TEleSteelParapetWall.m_pPullSteels.Length; k++)
            {
                TEleSteelParapetWall.m_pPullSteels[k] = null;
            }


            FamilySymbol pSppSymbol = null;
            // With no support family name, pSppSymbol stays null and the lifting embeds below are
            // skipped.
            if (TEleSteelParapetWall.m_bSupportFamilyName != null &&
                TEleSteelParapetWall.m_bSupportFamilyName.Length > 0)
            {
                pSppSymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                    BuiltInCategory.OST_StructuralFraming, TEleSteelParapetWall.m_bSupportFamilyName,
                    TEleSteelParapetWall.m_bSupportName);
            }
            if (TEleSteelParapetWall.m_bSocketFamilyName != null &&
                TEleSteelParapetWall.m_bSocketFamilyName.Length > 0)
            {
                TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(
                    BuiltInCategory.OST_StructuralFraming, TEleSteelParapetWall.m_bSocketFamilyName,
                    TEleSteelParapetWall.m_bSocketName);
            }


            Face pEin;
            Face pEout;
            Face pEside;
            pEside = null;
            pEout = null;
            pEin = null;
            // The local box is centred on the instance origin in length and thickness, and runs
            // from 0 up to height, e.g. length 3.0 gives x from -1.5 to 1.5.
            float minY = -0.5f * thickness;
            float maxY = 0.5f * thickness;
            float minX = -0.5f * length;
            float maxX = 0.5f * length;
            float minZ = 0f;
            float maxZ = height;
            // pEin, pEout and pEside start as null and stay null unless the face lookup fills
            // them; only pEout is used below.
            GetPrecastParapetWallFace(pEle, trans, minX, maxX, minY, maxY, minZ, maxZ, ref pEin, ref pEout, ref pEside);

            {
                XYZ vecX = trans.BasisX;
                // Rounds one fifth of the length to the nearest 50 mm and adds 500 mm, e.g. length
                // 3.0: 3.0/5 = 0.6 m = 12 steps of 50 mm, so 0.6 + 0.5 = 1.1 m from each end.
                float minDis = (int)((length / 5.0f * 1000.0f / 50.0f + 0.5f)) * 50 * 0.001f + 0.500f;
                float LiftSteelSpacing =  0.12f;        //脱模吊装筋间距=120mm

                if (pEout != null && pSppSymbol != null)
                {
                    // Two embeds per end, 120 mm apart, mirrored about the centre; with length 3.0
                    // they sit at x = -0.40, -0.28, 0.40 and 0.28.
                    TEleSteelParapetWall.m_pM2s[0] = AddBuildIn(trans, -0.5f * length + minDis, -0.010f, height, pEout, vecX, pSppSymbol, "脱模吊装用埋件");
                    TEleSteelParapetWall.m_pM2s[1] = AddBuildIn(trans, -0.5f * length + minDis + LiftSteelSpacing, -0.010f, height, pEout, vecX, pSppSymbol, "脱模吊装用埋件");

                    TEleSteelParapetWall.m_pM2s[2] = AddBuildIn(trans, 0.5f * length - minDis, -0.010f, height, pEout, vecX, pSppSymbol, "脱模吊装用埋件");
                    TEleSteelParapetWall.m_pM2s[3] = AddBuildIn(trans, 0.5f * length - minDis - LiftSteelSpacing, -0.010f, height, pEout, vecX, pSppSymbol, "脱模吊装用埋件");
                }
                // Runs over the whole array, so slots left null when pEout or the symbol is
                // missing are skipped safely.
                for (k = 0; k < TEleSteelParapetWall.m_pM2s.Length; k++)
                {
                    if (TEleSteelParapetWall.m_pM2s[k] != null)
                    {
                        // The 0.1 value is passed through Utils.mToFeet before being written to
                        // parameter h, since Revit stores lengths in feet.
                        TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pM2s[k], "h",
                        Utils.mToFeet(Convert.ToDouble(0.100f)));
                    }
                }

                //添加 垂直分布筋、水平分布筋、拉结筋
                short KKeyFindDataBoard = 2;
                TCell plData = null;
                TCell plBoard = null;

                short vertIntervalStepInit = 200;     //200mm
                sbyte vertDiameter = 6;
                sbyte vertType = 3;
                // Defaults of diameter 6, type 3 and the given interval are kept unless
                // TransDensity succeeds and yields a density cell; plData, plBoard and
                // KKeyFindDataBoard are reused by reference across all three lookups.
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabVertSteel, ref plData,
                    ref plBoard, ref KKeyFindDataBoard) &&
                    plData != null && plData.GetCellType() == TVarType.VAR_DPM_DENSITY)
                {
                    // SizeToStates runs before the Density fields are read, so those fields
                    // reflect this cell rather than a previous lookup.
                    plData.SizeToStates();
                    vertDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    vertIntervalStepInit = TGsGlobal.WStates.Parameter.Density.interval;
                    vertType = TGsGlobal.WStates.Parameter.Density.type;
                }
                float vertSteelDiam = GetSteelDiam(vertDiameter, 3);


                short hornIntervalStepInit = 200;
                sbyte hornDiameter = 6;
                sbyte hornType = 3;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabHornSteel, ref plData,
                    ref plBoard, ref KKeyFindDataBoard) &&
                    plData != null && plData.GetCellType() == TVarType.VAR_DPM_DENSITY)
                {
                    plData.SizeToStates();
                    hornDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    hornIntervalStepInit = TGsGlobal.WStates.Parameter.Density.interval;
                    hornType = TGsGlobal.WStates.Parameter.Density.type;
                }
                float hornSteelDiam = GetSteelDiam(hornDiameter, 3);

                // Tie bars default to an 800 mm spacing, wider than the 200 mm used for the
                // distribution bars.
                short pullIntervalStepInit = 800;
                sbyte pullDiameter = 6;
                sbyte pullType = 3;
                if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sSlabPullSteel, ref plData,
                    ref plBoard, ref KKeyFindDataBoard) &&
                    plData != null && plData.GetCellType() == TVarType.VAR_DPM_DENSITY)
                {
                    plData.SizeToStates();
                    pullDiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                    pullIntervalStepInit = TGsGlobal.WStates.Parameter.Density.interval;
                    pullType = TGsGlobal.WStates.Parameter.Density.type;
                }
                float pullSteelDiam = GetSteelDiam(pullDiameter, 3);

                float minDataX;
                float minDataY;
                float minDataZ;
                float maxDataX;
                float maxDataY;

                // One rebar shape, named "01", is used for every bar created below.
                RebarShape ps = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
                Rebar pr;
                minDataX = -0.5f * thickness;
                maxDataX = 0.5f * thickness;

                // The vertical bars stop 20 mm short of each thickness face.
                minDataY = minDataX + 0.020f; //混凝土保护层厚度为20mm
                maxDataY = maxDataX - 0.020f;
                // The two bar levels sit 30 mm above the base and 40 mm below the top, each moved
                // inward by half of both bar diameters; diameters are scaled by 0.001, so 6 and 6
                // give 0.030 + 0.003 + 0.003 = 0.036.
                float stelY1 = 0.030f + 0.5f * vertSteelDiam * 0.001f + 0.5f * hornSteelDiam * 0.001f;
                float stelY2 = (height - 0.040f) - 0.5f * vertSteelDiam * 0.001f - 0.5f * hornSteelDiam * 0.001f;
                // Vertical spacing is set to 200 mm here, so the interval read for
                // m_sSlabVertSteel does not change the bar count.
                vertIntervalStepInit = 200;
                float totalLineDisZ = length - 0.080f;
                // Uses the length less 40 mm at each end; the 0.001 keeps an exact multiple from
                // adding a bar, e.g. length 3.0: 2.92/0.2 = 14.6, so 14 positions, clamped to at
                // least 1.
                int lineCountZ = (int)(totalLineDisZ / (vertIntervalStepInit * 0.001f) - 0.001f);
                if (lineCountZ < 1)
                {
                    lineCountZ = 1;
                }
                RebarBarType pbt1 = GetRebarBarType(vertType, vertDiameter);
                for (k = 0; k < lineCountZ; k++)
                {
                    // Positions are symmetric about the centre: with 14 bars they run from +1.3
                    // down to -1.3 in 0.2 steps.
                    minDataZ = 0.5f * (lineCountZ - 1) * vertIntervalStepInit * 0.001f -
                               k * vertIntervalStepInit * 0.001f;
                    // Each position gets a pair of bars across the thickness, one at each level,
                    // both measured along the length by minDataZ.
                    pr = Create_reber_Byline(trans, minDataZ, minDataY, stelY1, minDataZ, maxDataY, stelY1, pEle,
                        trans.BasisX, m_activeUIDocument.Document, ps, pbt1, null, null, "垂直分布筋", "2");
                    pr = Create_reber_Byline(trans, minDataZ, minDataY, stelY2, minDataZ, maxDataY, stelY2, pEle,
                        trans.BasisX, m_activeUIDocument.Document, ps, pbt1, null, null, "垂直分布筋", "2");
                }

                // Extra pairs at 40 mm from each end close the ends of the trimmed span outside
                // the evenly spaced run.
                minDataZ = 0.5f * length - 0.040f;
                pr = Create_reber_Byline(trans, minDataZ, minDataY, stelY1, minDataZ, maxDataY, stelY1, pEle,
                    trans.BasisX, m_activeUIDocument.Document, ps, pbt1, null, null, "垂直分布筋", "2");
                pr = Create_reber_Byline(trans, minDataZ, minDataY, stelY2, minDataZ, maxDataY, stelY2, pEle,
                    trans.BasisX, m_activeUIDocument.Document, ps, pbt1, null, null, "垂直分布筋", "2");

                minDataZ = -0.5f * length + 0.040f;
                pr = Create_reber_Byline(trans, minDataZ, minDataY, stelY1, minDataZ, maxDataY, stelY1, pEle,
                    trans.BasisX, m_activeUIDocument.Document, ps, pbt1, null, null, "垂直分布筋", "2");
                pr = Create_reber_Byline(trans, minDataZ, minDataY, stelY2, minDataZ, maxDataY, stelY2, pEle,
                    trans.BasisX, m_activeUIDocument.Document, ps, pbt1, null, null, "垂直分布筋", "2");
                // Only the last bar created, the upper one at the negative end, is kept in the
                // array.
                TEleSteelParapetWall.m_pVertSteels[0] = pr;

                // The horizontal bars use the plain 30 mm and height-minus-40 mm levels, without
                // the diameter offsets.
                stelY1 = 0.030f;
                stelY2 = height - 0.040f;

                // The number of inner horizontal layers comes from the thickness less 80 mm, e.g.
                // thickness 0.2 with 200 mm spacing gives 0.12/0.2 = 0.6, so 0, clamped to 1 layer
                // on the centre line.
                int lineCountY = (int)((maxDataX - minDataX - 0.080f) / (hornIntervalStepInit * 0.001f) - 0.001f);
                if (lineCountY < 1)
                {
                    lineCountY = 1;
                }
                float pullStepY = pullIntervalStepInit * 0.001f;
                RebarBarType pbt2 = GetRebarBarType(hornType, hornDiameter);
                RebarBarType pbt3 = GetRebarBarType(pullType, pullDiameter);
                // These mid-height levels, shifted by half the horizontal bar diameter, are passed
                // to the tie-bar routine.
                float stelY22 = 0.5f * height - 0.040f + 0.5f * hornSteelDiam * 0.001f;
                float stelY12 = 0.5f * height - 0.030f + 0.5f * hornSteelDiam * 0.001f;
                // Half of what the span leaves past the outermost spaced bars, e.g. length 3.0:
                // (2.92 - 13*0.2)/2 = 0.16.
                float halfDisVert = (float)(totalLineDisZ - (lineCountZ - 1) * 0.001f * vertIntervalStepInit) / 2.0f;
                //底层
                minDataY = maxDataY = maxDataX - 0.040f;
                pr = Create_reber_Byline(trans, -0.5f * length + 0.020f, minDataY, stelY1, 0.5f * length - 0.020f,
                    minDataY, stelY1, pEle, trans.BasisY, m_activeUIDocument.Document, ps, pbt2, null, null, "水平分布筋",
                    "1");
                pr = Create_reber_Byline(trans, -0.5f * length + 0.020f, minDataY, stelY2, 0.5f * length - 0.020f,
                    minDataY, stelY2, pEle, trans.BasisY, m_activeUIDocument.Document, ps, pbt2, null, null, "水平分布筋",
                    "1");
                // Tie bars are placed along this layer; the three calls differ only in their layer
                // position and two flag arguments near the end.
                Draw3DWallPullSteelForMaxIntervalForVert(trans, minDataY, 0.5f * height, stelY12, stelY22,
                    halfDisVert, lineCountZ, pullStepY, vertSteelDiam, vertIntervalStepInit, hornSteelDiam,
                    pullSteelDiam, pEle, ps, pbt3, "拉筋", "3", 5, false, -1, true, -2, 0);
                for (k = 0; k < lineCountY; k++)
                {
                    // Inner layers are centred on the mid-thickness and stepped by the horizontal
                    // interval, as for the vertical bars.
                    minDataY = maxDataY = 0.5f * (minDataX + maxDataX) + 0.5f * (lineCountY - 1) *
                                          hornIntervalStepInit * 0.001f - k * hornIntervalStepInit * 0.001f;
                    pr = Create_reber_Byline(trans, -0.5f * length + 0.020f, minDataY, stelY1, 0.5f * length - 0.020f,
                        minDataY, stelY1, pEle, trans.BasisY, m_activeUIDocument.Document, ps, pbt2, null, null,
                        "水平分布筋", "1");
                    pr = Create_reber_Byline(trans, -0.5f * length + 0.020f, minDataY, stelY2, 0.5f * length - 0.020f,
                        minDataY, stelY2, pEle, trans.BasisY, m_activeUIDocument.Document, ps, pbt2, null, null,
                        "水平分布筋", "1");
                    Draw3DWallPullSteelForMaxIntervalForVert(trans, minDataY, 0.5f * height, stelY12, stelY22,
                        halfDisVert, lineCountZ, pullStepY, vertSteelDiam, vertIntervalStepInit, hornSteelDiam,
                        pullSteelDiam, pEle, ps, pbt3, "拉筋", "3", 5, false, -1, false, -2, 0);
                }
                // Closing outer layer, 40 mm inside the negative thickness face.
                minDataY = maxDataY = minDataX + 0.040f;
                pr = Create_reber_Byline(trans, -0.5f * length + 0.020f, minDataY, stelY1, 0.5f * length - 0.020f,
                    minDataY, stelY1, pEle, trans.BasisY, m_activeUIDocument.Document, ps, pbt2, null, null, "水平分布筋",
                    "1");
                pr = Create_reber_Byline(trans, -0.5f * length + 0.020f, minDataY, stelY2, 0.5f * length - 0.020f,
                    minDataY, stelY2, pEle, trans.BasisY, m_activeUIDocument.Document, ps, pbt2, null, null, "水平分布筋",
                    "1");
                // Only the last horizontal bar of this closing layer is stored.
                TEleSteelParapetWall.m_pHornSteels[0] = pr;
                Draw3DWallPullSteelForMaxIntervalForVert(trans, minDataY, 0.5f * height, stelY12, stelY22,
                    halfDisVert, lineCountZ, pullStepY, vertSteelDiam, vertIntervalStepInit, hornSteelDiam,
                    pullSteelDiam, pEle, ps, pbt3, "拉筋", "3", 5, false, 0, true, -2, 0);


            }
        }
    }
}
