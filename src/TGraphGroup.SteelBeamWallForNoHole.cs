/*
 * Generates the rebar and embedded family instances of one precast element. It treats the element
 * as a band of height ui_t resting on level c above a lower zone, placed in the element's own
 * frame from GetTransform. Bar specifications are text fields on TEleSteelBeamWall; TransDensity,
 * TransData and TransSteel parse them into cells, and each cell's SizeToStates fills the shared
 * TGs.WStates.Parameter, which is read straight afterwards. Drawing runs in a fixed order:
 * stirrups, bottom rows, waist bars, lower-zone horizontal and vertical bars, then hanger, support
 * and link inserts on element faces. Lengths are in metres, and millimetre inputs are scaled by
 * 0.001.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace PrivoNia
{
    using TGs = TGsGlobal;
    public partial class TGraphGroup
    {
		#region create SteelBeamWall
		/// <summary>
		/// 绘制梁/墙钢筋无过人洞成品钢筋
		/// </summary>
		/// <param name="pEle">构建模型</param>
		public void SteelBeamWallForNoHole(Element pEle) 
        {
			// get basic data
			FamilyInstance preBeamWall = (FamilyInstance)pEle;
			// Below, b acts as the width across the element (d1 offsets), d as the length along it
			// (d0 offsets) and c as the level where the ui_t band starts. If the sizes cannot be
			// read, the method returns before clearing or deleting anything, so the model and the
			// static arrays stay as they were.
			float b = 0.0f, c = 0.0f, d = 0.0f;
			if (!TGs.States.GraphGroup.GetPreBeamWallSize(preBeamWall, ref b, ref c, ref d))
			{
				return;
			}
			// Defaults in metres (100, 60, 100, 100, 100 and 370 mm) that the ref call may
			// overwrite. Later, e and g trim the link grid in height and length. i raises the
			// lowest horizontal bar and the bottom of the +b/2 vertical bars. j is subtracted in
			// ui_cp and sets the hanger height above c.
			float e = 100.0f * 0.001f, f = 60.0f * 0.001f, g = 100.0f * 0.001f, h = 100.0f * 0.001f, i = 100.0f * 0.001f, j = 370.0f * 0.001f;
			TGs.States.GraphGroup.GetPreBeamWallOtherSize(preBeamWall, ref e, ref f, ref g, ref h, ref i, ref j);
			int j0, j1;
			#region clear
			// Emptying the static result slots first means any slot this run does not refill reads
			// null rather than a rebar from an earlier run; for example, m_pHornSteels is refilled
			// only at index 0.
			for (j0 = 0; j0 < TEleSteelBeamWall.m_pBeamSteels.Length; j0++)
			{
				TEleSteelBeamWall.m_pBeamSteels[j0] = null;
			}
			for (j0 = 0; j0 < TEleSteelBeamWall.m_pVertSteels.Length; j0++)
			{
				TEleSteelBeamWall.m_pVertSteels[j0] = null;
			}
			for (j0 = 0; j0 < TEleSteelBeamWall.m_pHornSteels.Length; j0++)
			{
				TEleSteelBeamWall.m_pHornSteels[j0] = null;
			}
			#endregion // clear
			#region modify precast prestoired element
			// The element goes to DelSteelOnPrecast, wrapped in a one-item list, and to
			// DelBuildInOnPrecast before any new rebar or insert is created, so whatever those
			// calls remove cannot include what this run draws.
			TLinkedList<Element> bricks = new TLinkedList<Element>();
			bricks.AddLast(pEle);
			DelSteelOnPrecast(bricks);
            bricks.Clear();
			DelBuildInOnPrecast(pEle, null);
			#endregion // modify precast prestoired element
            float d0, d1, d2, tempX, tempY, aiZ;
            // mt maps the local coordinates used below (x along d, y across b, z up) into the
            // model, and every drawing call receives it.
            Transform mt = preBeamWall.GetTransform();
            Rebar pReBar;
            IEnumerable<Element> ieSteel = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType));
            RebarBarType sSteelType = ieSteel.FirstOrDefault<Element>(t => t.Name == "8 HPB300") as RebarBarType;
            // Shape "01" is the straight shape used by every Create_reber_Byline call below.
            // sSteelType is replaced by GetRebarBarType before each bar group is drawn.
            RebarShape sReBarShape = TGs.GetReBarShape(m_activeUIDocument.Document, "01");
            #region define initial parameter
            // Cover ui_p0, end extension ui_t0, band height ui_t and the stirrup form
            // m_chDensityClose come from TEleSteelBeamWall. The short and sbyte values after them
            // are millimetre spacings and diameters plus type codes, kept whenever the density
            // text does not give a type-9 cell.
            float ui_p0 = TEleSteelBeamWall.m_fProtect;
            float ui_t0 = TEleSteelBeamWall.m_fBottomStretchLen;
            sbyte m_chDensityClose = TEleSteelBeamWall.m_chDensityClose;
            float ui_t = TEleSteelBeamWall.m_fBeamH;
            short ui_d = 100;
            sbyte fD0 = 8;
            sbyte iType0 = 3;
            short ui_dt = 200;
            sbyte fD1 = 8;
            sbyte iType1 = 3;
            short density = 2;
            #endregion // define initial parameter

            #region PreBeam/Wall
            #region 底筋箍筋
            TCell xCell;
            TCell xCell0 = null;
            xCell = null;
            // TransDensity splits m_sDensitySteel into two cells. xCell feeds the end-zone
            // stirrups (fD0, ui_d, iType0) and xCell0 the middle zone (fD1, ui_dt, iType1). Only
            // type-9 cells are read, and each read must follow its own SizeToStates because both
            // cells write into the same TGs.WStates.Parameter.Density.
            if (TGs.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sDensitySteel, ref xCell, ref xCell0, ref density))
            {
                if (xCell != null)
                {
                    if (xCell.GetCellType() == 9)
                    {
                        xCell.SizeToStates();
                        fD0 = TGs.WStates.Parameter.Density.diameter;
                        ui_d = TGs.WStates.Parameter.Density.interval;
                        iType0 = TGs.WStates.Parameter.Density.type;
                    }
                }
                if (xCell0 != null)
                {
                    if (xCell0.GetCellType() == 9)
                    {
                        xCell0.SizeToStates();
                        fD1 = TGs.WStates.Parameter.Density.diameter;
                        ui_dt = TGs.WStates.Parameter.Density.interval;
                        iType1 = TGs.WStates.Parameter.Density.type;
                    }
                }
            }

            float fDb = GetSteelDiam(fD0, 3);
            #region deal with beam/wall size values
            // beamWallWidth and beamWallHeight give the stirrup centreline box: the section less
            // cover on both sides, less one stirrup diameter. Example: b = 0.3, ui_p0 = 0.025 and
            // an 8 mm stirrup give 0.3 - 0.05 - 0.008 = 0.242 m.
            float beamWallWidth = b - 2.0f * ui_p0 - 0.001f * fDb;
            float beamWallHeight = ui_t - 2.0f * ui_p0 - 0.001f * fDb;
            #endregion // deal with beam/wall size values
            double dX1 = 0.0, dX0 = 0.0, x2 = 0.0;
            sbyte j4 = 0, j5 = 0, j6 = 0, j7 = 0;
            sbyte j8 = 3, j9 = 3, j10 = 3;
            sbyte j44 = 12, j45 = 12, j46 = 12;
            // The bottom-bar text is parsed here only to learn j4, j7 and j44, which position the
            // inner stirrup legs; it is parsed again later to draw the bars. Type 8 is one row and
            // type 16 is two rows (j4, j5). Type 30 adds j7, and type 32 adds j7 and a third row
            // j6.
            if (TGs.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref xCell, true))
            {
                if (xCell != null)
                {
                    xCell.SizeToStates();
                    sbyte mType = xCell.GetCellType();
                    if (mType == 8)
                    { // general parameter
                        j4 = TGs.WStates.Parameter.Steel.number;
                        j8 = TGs.WStates.Parameter.Steel.type;
                        j44 = TGs.WStates.Parameter.Steel.diameter;
                    }
                    else if (mType == 16)
                    { // double row's row parameter
                        j4 = TGs.WStates.Parameter.TwoRowSteel.number1;
                        j5 = TGs.WStates.Parameter.TwoRowSteel.number2;
                        j8 = TGs.WStates.Parameter.TwoRowSteel.type1;
                        j9 = TGs.WStates.Parameter.TwoRowSteel.type2;
                        j44 = TGs.WStates.Parameter.TwoRowSteel.diameter1;
                        j45 = TGs.WStates.Parameter.TwoRowSteel.diameter2;
                    }
                    else if (mType == 30)
                    { // two row plus
                        j4 = TGs.WStates.Parameter.PlusTwoRow.number1;
                        j7 = TGs.WStates.Parameter.PlusTwoRow.number2;
                        j5 = TGs.WStates.Parameter.PlusTwoRow.number3;
                        j8 = TGs.WStates.Parameter.PlusTwoRow.type1;
                        j9 = TGs.WStates.Parameter.PlusTwoRow.type3;
                        j44 = TGs.WStates.Parameter.PlusTwoRow.diameter1;
                        j45 = TGs.WStates.Parameter.PlusTwoRow.diameter3;
                    }
                    else if (mType == 32) // three row
                    {
                        j4 = TGs.WStates.Parameter.PlusThreeRow.number1;
                        j7 = TGs.WStates.Parameter.PlusThreeRow.number3;
                        j5 = TGs.WStates.Parameter.PlusThreeRow.number2;
                        j6 = TGs.WStates.Parameter.PlusThreeRow.number4;
                        j8 = TGs.WStates.Parameter.PlusThreeRow.type1;
                        j9 = TGs.WStates.Parameter.PlusThreeRow.type2;
                        j10 = TGs.WStates.Parameter.PlusThreeRow.type4;
                        j44 = TGs.WStates.Parameter.PlusThreeRow.diameter1;
                        j45 = TGs.WStates.Parameter.PlusThreeRow.diameter2;
                        j46 = TGs.WStates.Parameter.PlusThreeRow.diameter4;
                    }
                }
            }
            float fSteelDiam = GetSteelDiam(j44, 3);
            // i3column is the number of inner stirrup legs, that is density less the two outer
            // legs. ijustify is the number of interior bar positions, since j4 + j7 bars leave j4
            // + j7 - 2 between the two corner bars.
            short i3column = (short)(density - 2);
            short ijustify = (short)(j4 + j7 - 2);
            #region deal with places on steel
            TCoord[] xPreQ, xSufQ;
            xPreQ = null;
            xSufQ = null;
            short j20;
            float fk;
            // Inner legs are laid out only when both counts are positive; otherwise xPreQ and
            // xSufQ stay null.
            if (i3column > 0 && ijustify > 0)
            {
                // spanWidth is the distance between the centres of the two corner bars: the
                // stirrup box width less one bottom bar diameter and one stirrup diameter.
                float spanWidth = beamWallWidth - 0.001f * fSteelDiam - 0.001f * fDb;
                #region open up steel number space
                xPreQ = new TCoord[i3column];
                xSufQ = new TCoord[i3column];
                if (xPreQ != null && xSufQ != null)
                {
                    for (j0 = 0; j0 < i3column; j0++)
                    {
                        // Each inner leg is snapped to one of the ijustify + 1 equal gaps, and fk
                        // is its ideal fractional index. The first half rounds with +0.49 and the
                        // rest with +0.51, so ties go outward and the layout stays symmetric.
                        // Example: ijustify = 4 and i3column = 2 give fk = 1.67 and 3.33, rounded
                        // to 2 and 3, so the legs sit at -0.1 and +0.1 of spanWidth.
                        fk = (ijustify + 1) * (j0 + 1) / (i3column + 1.0f);
                        if (j0 >= i3column / 2)
                        {
                            j20 = (short)(fk + 0.51f);
                        }
                        else
                        {
                            j20 = (short)(fk + 0.49f);
                        }
                        // xSufQ holds the lower end of each leg and xPreQ the upper end, at half
                        // the stirrup box height below and above the band centre.
                        xSufQ[j0].x = -0.5f * spanWidth + (spanWidth / (ijustify + 1)) * j20;
                        xSufQ[j0].y = -0.5f * beamWallHeight;
                        xPreQ[j0].x = xSufQ[j0].x;
                        xPreQ[j0].y = 0.5f * beamWallHeight;
                    }
                }
                #endregion // open up steel number space
            }
            #endregion // deal with places on steel
            #endregion // 底筋箍筋
            #region PrestoiredBeamWall
            // End-zone stirrups start 50 mm in from the -d/2 end. tempY = 0 centres them across
            // the width, and z3 is the band's mid-height, c + ui_t/2.
            d0 = -0.5f * d + 50.0f * 0.001f;
            tempY = 0.0f;
            float z3 = c + 0.5f * ui_t;
            #region for BeamSteel
            // ui_q is the length of each end zone: 1.5 times the band height, capped at half the
            // length so the two zones do not overlap. j1 is rounded up from (ui_q - 50 mm) / ui_d,
            // with a minimum of 2, and the loop draws j1 + 1 stirrups. Example: d = 6.1, ui_t =
            // 0.6 and ui_d = 100 give ui_q = 0.9 and j1 = 9, so 10 stirrups run from -3.0 to -2.1.
            float ui_q = 1.5f * ui_t; if (ui_q > 0.5f * d) ui_q = 0.5f * d;
            j1 = (int)((ui_q - 50.0f * 0.001f) / ((float)ui_d * 0.001f) + 0.99f);
            if (j1 < 2) j1 = 2;
            // End-zone stirrups use the bar type for iType0 and fD0; the middle zone switches to
            // iType1 and fD1 at its own GetRebarBarType call.
            sSteelType = GetRebarBarType(iType0, fD0);
            // ui_cp is the band height less cover, half a stirrup and j, clamped at zero. When it
            // exceeds 1 mm, it is converted by TGs.mTomm and written into a split-line parameter
            // of each stirrup.
            float ui_cp = ui_t - ui_p0 - 0.001f * fDb * 0.5f - j;
            if (ui_cp < 0) ui_cp = 0;
            for (j0 = 0; j0 <= j1; j0++)
            {
                // m_chDensityClose selects the stirrup form. A value of 0 calls Draw3DCloseDensity
                // and sets 右分割线. A value of 1 calls Draw3DDoubleHookDensity, and any other value
                // calls Draw3DSingleHookDensity; both of these set 左分割线. The same three-way branch
                // repeats in all three stirrup loops, so a change to one must be made in each.
                if (m_chDensityClose == 0)
                {
                    pReBar = Draw3DCloseDensity(mt, fD0, d0, tempY, z3, beamWallWidth, beamWallHeight,
                        pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", 5);
                    if (pReBar != null)
                    {
                        if (ui_cp > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                        }
                    }
                }
                else if (m_chDensityClose == 1)
                {
                    pReBar = Draw3DDoubleHookDensity(mt, fD0, d0, tempY, z3, beamWallWidth, beamWallHeight,
                        pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", true, 5);
                    if (pReBar != null)
                    {
                        if (ui_cp > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                        }
                    }
                }
                else
                {
                    pReBar = Draw3DSingleHookDensity(mt, fD0, d0, tempY, z3, beamWallWidth, beamWallHeight,
                        pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", 5);
                    if (pReBar != null)
                    {
                        if (ui_cp > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                        }
                    }
                }
                // The inner legs for this stirrup are drawn at the same d0, shifted by half a
                // stirrup diameter, using the leg positions and ui_cp computed above.
                if (i3column > 0)
                {
                    DrawBeamDensity(xPreQ, xSufQ, i3column, j44, fD0, mt, d0 + 0.5f * fDb * 0.001f, tempY, z3, pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", ui_cp, 5);
                }
                d0 += (ui_d * 0.001f);
            }
            // The mirrored end zone starts 50 mm in from +d/2 and walks back toward the middle
            // with the same count. It also stops once d0 falls below one spacing, which matters
            // only when the zone reaches near the centre, as on short elements where ui_q is
            // capped at d/2.
            d0 = 0.5f * d - 50.0f * 0.001f;
            for (j0 = 0; j0 <= j1; j0++)
            {
                if (m_chDensityClose == 0)
                {
                    pReBar = Draw3DCloseDensity(mt, fD0, d0, tempY, z3, beamWallWidth, beamWallHeight,
                        pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", 5);
                    if (pReBar != null)
                    {
                        if (ui_cp > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                        }
                    }
                }
                else if (m_chDensityClose == 1)
                {
                    pReBar = Draw3DDoubleHookDensity(mt, fD0, d0, tempY, z3, beamWallWidth, beamWallHeight,
                        pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", true, 5);
                    if (pReBar != null)
                    {
                        if (ui_cp > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                        }
                    }
                }
                else
                {
                    pReBar = Draw3DSingleHookDensity(mt, fD0, d0, tempY, z3, beamWallWidth, beamWallHeight,
                        pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", 5);
                    if (pReBar != null)
                    {
                        if (ui_cp > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                        }
                    }
                }
                // The stirrup nearest the +d/2 end is kept in m_pBeamSteels[2]; it is null if the
                // draw call returned none.
                if (j0 == 0)
                {
                    TEleSteelBeamWall.m_pBeamSteels[2] = pReBar;
                }
                if (i3column > 0)
                {
                    DrawBeamDensity(xPreQ, xSufQ, i3column, j44, fD0, mt, d0 + 0.5f * fDb * 0.001f, tempY, z3, pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", ui_cp, 5);
                }
                d0 -= (ui_d * 0.001f);
                if (d0 < ui_d * 0.001f) break;
            }
            // 中间
            fk = d - ui_q * 2.0f;
            // fk is the length left between the two end zones, and the middle zone is drawn only
            // when fk exceeds one middle spacing. j1 = (int)(fk / ui_dt) - 1, at least 1, gives
            // the number of stirrups, centred on the element. Example: d = 6.1, ui_q = 0.9 and
            // ui_dt = 200 give fk = 4.3 and j1 = 20, with stirrups from -1.9 to +1.9 at 0.2.
            if (fk > 0.001f * ui_dt)
            {
                sSteelType = GetRebarBarType(iType1, fD1);
                j1 = (int)(fk / (0.001f * ui_dt)) - 1;
                if (j1 < 1)
                {
                    j1 = 1;
                }
                for (j0 = 0; j0 < j1; j0++)
                {
                    d0 = -0.5f * (j1 - 1) * (0.001f * ui_dt) + 0.001f * ui_dt * j0;
                    if (m_chDensityClose == 0)
                    {
                        pReBar = Draw3DCloseDensity(mt, fD1, d0, tempY, z3, beamWallWidth, beamWallHeight,
                             pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", 5);
                        if (pReBar != null)
                        {
                            if (ui_cp > 0.001f)
                            {
                                Parameter uP = pReBar.LookupParameter("右分割线");
                                if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                            }
                        }
                    }
                    else if (m_chDensityClose == 1)
                    {
                        pReBar = Draw3DDoubleHookDensity(mt, fD1, d0, tempY, z3, beamWallWidth, beamWallHeight,
                             pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", true, 5);
                        if (pReBar != null)
                        {
                            if (ui_cp > 0.001f)
                            {
                                Parameter uP = pReBar.LookupParameter("左分割线");
                                if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                            }
                        }
                    }
                    else
                    {
                        pReBar = Draw3DSingleHookDensity(mt, fD1, d0, tempY, z3, beamWallWidth, beamWallHeight,
                             pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", 5);
                        if (pReBar != null)
                        {
                            if (ui_cp > 0.001f)
                            {
                                Parameter uP = pReBar.LookupParameter("左分割线");
                                if (uP != null) uP.Set(TGs.mTomm(ui_cp).ToString());
                            }
                        }
                    }
                    if (i3column > 0)
                    {
                        DrawBeamDensity(xPreQ, xSufQ, i3column, j44, fD1, mt, d0 + 0.5f * fDb * 0.001f, tempY, z3, pEle, m_activeUIDocument.Document, sSteelType, "箍筋", "1Ga", ui_cp, 5);
                    }
                }
            }
            #endregion // for BeamSteel
            #region for BottomSteel
            // z1 is the top of the band less cover; it later bounds the waist-bar zone from above.
            float z1 = c + ui_t - ui_p0;
            // Row counts default to 0, so any row the parsed cell does not set is skipped by its
            // count > 1 test below.
            j4 = 0;
            j5 = 0;
            j6 = 0;
            j7 = 0;
            j8 = 3;
            j9 = 3;
            j10 = 3;
            j44 = 12;
            j45 = 12;
            j46 = 12;
            if (TGs.WStates.GraphGroup.TransData(TEleSteelBeamWall.m_sBottomSteel, ref xCell, true))
            {
                if (xCell != null)
                {
                    xCell.SizeToStates();
                    sbyte mType = xCell.GetCellType();
                    if (mType == 8)
                    {
                        j4 = TGs.WStates.Parameter.Steel.number;
                        j8 = TGs.WStates.Parameter.Steel.type;
                        j44 = TGs.WStates.Parameter.Steel.diameter;
                    }
                    else if (mType == 16)
                    { // double row's row parameter
                        j4 = TGs.WStates.Parameter.TwoRowSteel.number1;
                        j5 = TGs.WStates.Parameter.TwoRowSteel.number2;
                        j8 = TGs.WStates.Parameter.TwoRowSteel.type1;
                        j9 = TGs.WStates.Parameter.TwoRowSteel.type2;
                        j44 = TGs.WStates.Parameter.TwoRowSteel.diameter1;
                        j45 = TGs.WStates.Parameter.TwoRowSteel.diameter2;
                    }
                    else if (mType == 30)
                    { // two row plus
                        j4 = TGs.WStates.Parameter.PlusTwoRow.number1;
                        j7 = TGs.WStates.Parameter.PlusTwoRow.number2;
                        j5 = TGs.WStates.Parameter.PlusTwoRow.number3;
                        j8 = TGs.WStates.Parameter.PlusTwoRow.type1;
                        j9 = TGs.WStates.Parameter.PlusTwoRow.type3;
                        j44 = TGs.WStates.Parameter.PlusTwoRow.diameter1;
                        j45 = TGs.WStates.Parameter.PlusTwoRow.diameter3;
                    }
                    else if (mType == 32) // three row
                    {
                        j4 = TGs.WStates.Parameter.PlusThreeRow.number1;
                        j7 = TGs.WStates.Parameter.PlusThreeRow.number3;
                        j5 = TGs.WStates.Parameter.PlusThreeRow.number2;
                        j6 = TGs.WStates.Parameter.PlusThreeRow.number4;
                        j8 = TGs.WStates.Parameter.PlusThreeRow.type1;
                        j9 = TGs.WStates.Parameter.PlusThreeRow.type2;
                        j10 = TGs.WStates.Parameter.PlusThreeRow.type4;
                        j44 = TGs.WStates.Parameter.PlusThreeRow.diameter1;
                        j45 = TGs.WStates.Parameter.PlusThreeRow.diameter2;
                        j46 = TGs.WStates.Parameter.PlusThreeRow.diameter4;
                    }
                }
            }
            // These are the diameters of up to three rows in millimetres; from here on, fSteelDiam
            // refers to the first bottom row.
            fSteelDiam = GetSteelDiam(j44, 3);
            float ifxSteelDiam;
            ifxSteelDiam = GetSteelDiam(j45, 3);
            float fjSteelDiam = GetSteelDiam(j46, 3);
            // z3 is the centre height of the first bottom row: c plus cover, one stirrup and half
            // a bar. z2 starts at c and moves up to each row actually drawn, so it ends at the
            // highest drawn row and becomes the lower limit of the waist bars.
            z3 = c + ui_p0 + fDb * 0.001f + 0.5f * fSteelDiam * 0.001f;
            float z2 = c;
            List<XYZ> firstpt4 = new List<XYZ>();
            // A row is drawn only with at least two bars, because the bars are spread across with
            // j4 - 1 gaps. Each bar runs from -d/2 - ui_t0 to +d/2 + ui_t0, so it projects ui_t0
            // past both ends.
            if (j4 > 1)
            {
                sSteelType = GetRebarBarType(j8, j44);
                beamWallWidth = b - 2.0f * ui_p0 - 2.0f * fDb * 0.001f - fSteelDiam * 0.001f;
                for (j0 = 0; j0 < j4; j0++)
                {
                    d0 = -0.5f * d - ui_t0;
                    // The first bar centre sits at cover plus a stirrup plus half a bar from the
                    // -b/2 face, and beamWallWidth now spans the outermost bar centres. Example: b
                    // = 0.3, cover 0.025, 8 mm stirrup, 20 mm bars and j4 = 4 give a width of
                    // 0.214 and bars at -0.107, -0.036, 0.036 and 0.107.
                    d1 = -0.5f * b + ui_p0 + fDb * 0.001f + 0.5f * fSteelDiam * 0.001f + (beamWallWidth / (j4 - 1)) * j0;
                    d2 = z3;
                    tempX = 0.5f * d + ui_t0;
                    tempY = d1;
                    aiZ = d2;
                    pReBar = Create_reber_Byline(mt, d0, d1, d2, tempX, tempY, aiZ, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType, null, null, "底筋", "1Za");
                    if (pReBar != null)
                    {
                        Parameter uP;
                        // With a positive end extension, both split lines are set to ui_t0. In
                        // this first row only, the hook type from GetRebarHookType(90, 5) is also
                        // put on both ends when one is found.
                        if (ui_t0 > 0.001f)
                        {
                            uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                            uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                            RebarHookType hookType;
                            hookType = GetRebarHookType(90, 5);
                            if (hookType != null)
                            {
                                pReBar.SetHookTypeId(0, hookType.Id);
                            }
                            if (hookType != null)
                            {
                                pReBar.SetHookTypeId(1, hookType.Id);
                            }
                        }
                    }
                    // The first bar of the first row is kept in m_pBeamSteels[0].
                    if (j0 == 0)
                    {
                        TEleSteelBeamWall.m_pBeamSteels[0] = pReBar;
                    }
                }
                z2 = z3;
            }
            // Rows are stacked by clear spacing: half the lower bar, then the larger diameter when
            // either exceeds 25 mm (else 25 mm), then half the upper bar. Example: 20 mm bars in
            // both rows give 10 + 25 + 10 = 45 mm between centres, while 28 and 20 mm give 14 + 28
            // + 10 = 52 mm. z3 advances even when the next row is not drawn, but z2 moves only for
            // drawn rows.
            z3 += 0.5f * j44 * 0.001f;
            if (j45 > 25 || j44 > 25)
            {
                if (j44 > j45)
                {
                    z3 += j44 * 0.001f;
                }
                else
                {
                    z3 += j45 * 0.001f;
                }
            }
            else
            {
                z3 += 25.0f * 0.001f;
            }
            z3 += (0.5f * j45 * 0.001f);
            if (j5 > 1)
            {
                sSteelType = GetRebarBarType(j9, j45);
                beamWallWidth = b - 2.0f * ui_p0 - 2.0f * fDb * 0.001f - ifxSteelDiam * 0.001f;
                for (j0 = 0; j0 < j5; j0++)
                {
                    d0 = -0.5f * d - ui_t0;
                    d1 = -0.5f * b + ui_p0 + fDb * 0.001f + 0.5f * ifxSteelDiam * 0.001f + (beamWallWidth / (j5 - 1)) * j0;
                    d2 = z3;
                    tempX = 0.5f * d + ui_t0;
                    tempY = d1;
                    aiZ = d2;
                    pReBar = Create_reber_Byline(mt, d0, d1, d2, tempX, tempY, aiZ, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType, null, null, "底筋", "1Za");
                    if (pReBar != null)
                    {
                        Parameter uP;
                        if (ui_t0 > 0.001f)
                        {
                            uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                            uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                        }
                    }
                }
                z2 = z3;
            }
            // The same stacking rule places the third row above the second, using the second and
            // third row diameters.
            z3 += 0.5f * j45 * 0.001f;
            if (j45 > 25 || j46 > 25)
            {
                if (j45 > j46)
                {
                    z3 += j45 * 0.001f;
                }
                else
                {
                    z3 += j46 * 0.001f;
                }
            }
            else
            {
                z3 += 25.0f * 0.001f;
            }
            z3 += (0.5f * j46 * 0.001f);
            if (j6 > 1)
            {
                sSteelType = GetRebarBarType(j10, j46);
                beamWallWidth = b - 2.0f * ui_p0 - 2.0f * fDb * 0.001f - fjSteelDiam * 0.001f;
                for (j0 = 0; j0 < j6; j0++)
                {
                    d0 = -0.5f * d - ui_t0;
                    d1 = -0.5f * b + ui_p0 + fDb * 0.001f + 0.5f * fjSteelDiam * 0.001f + (beamWallWidth / (j6 - 1)) * j0;
                    d2 = z3;
                    tempX = 0.5f * d + ui_t0;
                    tempY = d1;
                    aiZ = d2;
                    pReBar = Create_reber_Byline(mt, d0, d1, d2, tempX, tempY, aiZ, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType, null, null, "底筋", "1Za");
                    if (pReBar != null)
                    {
                        Parameter uP;
                        if (ui_t0 > 0.001f)
                        {
                            uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                            uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                        }
                    }
                }
                z2 = z3;
            }
            #endregion // for BottomSteel
            #region for WaistSteel
            j4 = 0;
            j8 = 3;
            j44 = 12;
            // Waist bars read only a type-8 cell. The count is taken as an absolute value and
            // halved, one half per side face; integer division drops the remainder, so 5 gives 2
            // per face.
            if (TGs.WStates.GraphGroup.TransSteel(TEleSteelBeamWall.m_sWaistSteel, ref xCell, true))
            {
                if (xCell != null)
                {
                    xCell.SizeToStates();
                    if (xCell.GetCellType() == 8)
                    {
                        j4 = Math.Abs(TGs.WStates.Parameter.Steel.number);
                        j8 = TGs.WStates.Parameter.Steel.type;
                        j44 = TGs.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            j1 = j4 / 2;
            if (j1 > 0)
            {
                fSteelDiam = GetSteelDiam(j44, 3);
                sSteelType = GetRebarBarType(j8, j44);
                // The waist zone runs from z2 up to z1, with a floor of 0.1 m. The bars divide it
                // into j1 + 1 equal parts, so with j1 = 2 they sit one third and two thirds of the
                // way above z2.
                beamWallHeight = z1 - z2;
                if (beamWallHeight < 0.1f) beamWallHeight = 0.1f;
                z3 = 0.5f * (z1 + z2);
                for (j0 = 0; j0 < j1; j0++)
                {
                    d0 = -0.5f * d - ui_t0;
                    // d1 puts the bar centre at cover plus stirrup plus half a bar inside the -b/2
                    // face; negating it further down gives the matching bar at the +b/2 face.
                    d1 = -0.5f * b + ui_p0 + fDb * 0.001f + 0.5f * fSteelDiam * 0.001f;
                    d2 = z3 - 0.5f * beamWallHeight + (beamWallHeight / (j1 + 1)) * (j0 + 1);
                    tempX = 0.5f * d + ui_t0;
                    tempY = d1;
                    aiZ = d2;
                    pReBar = Create_reber_Byline(mt, d0, d1, d2, tempX, tempY, aiZ, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType,
                         null, null, "腰筋", "1Zb");
                    if (pReBar != null)
                    {
                        Parameter uP;
                        if (ui_t0 > 0.001f)
                        {
                            uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                            uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                        }
                    }
                    // Only the first bar on the -b/2 face is kept, in m_pBeamSteels[1].
                    if (j0 == 0)
                    {
                        TEleSteelBeamWall.m_pBeamSteels[1] = pReBar;
                    }
                    d1 = -d1;
                    tempY = d1;
                    pReBar = Create_reber_Byline(mt, d0, d1, d2, tempX, tempY, aiZ, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType,
                         null, null, "腰筋", "1Zb");
                    if (pReBar != null)
                    {
                        Parameter uP;
                        if (ui_t0 > 0.001f)
                        {
                            uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                            uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(ui_t0).ToString());
                        }
                    }
                }
            }
            #endregion // for WaistSteel
            #region for HornSteel
            {
                // Horizontal bars of the lower zone default to 8 mm at 200 mm spacing, type 3,
                // unless m_sHornSteel gives a type-9 cell. density is passed by ref again here,
                // after the stirrup legs were already laid out from its earlier value.
                short m_cHornDensity;
                sbyte m_cHornDiam;
                sbyte j49;
                m_cHornDensity = 200;
                m_cHornDiam = 8;
                j49 = 3;
                if (TGs.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sHornSteel, ref xCell, ref xCell0, ref density))
                {
                    if (xCell != null && xCell.GetCellType() == 9)
                    {
                        xCell.SizeToStates();
                        m_cHornDiam = TGs.WStates.Parameter.Density.diameter;
                        m_cHornDensity = TGs.WStates.Parameter.Density.interval;
                        j49 = TGs.WStates.Parameter.Density.type;
                    }
                }
                float m_cHornDiamDistance;
                m_cHornDiamDistance = GetSteelDiam(m_cHornDiam, 3);
                #region 计算节点
                // The horizontal bars span from 40 mm below c down to 25 mm plus i above the
                // bottom. z5 is the number of spacings that fit, at least 1, and z6 holds the
                // downward steps between successive bars.
                float hornHeight = c - 0.04f - 0.025f - i;
                int z5;
                z5 = (int)(hornHeight / ((float)m_cHornDensity * 0.001f) - 0.001f);
                if (z5 < 1)
                {
                    z5 = 1;
                }
                float[] z6 = new float[z5 + 1];
                // The remainder is split into two equal end gaps, z6[0]. If one gap is no more
                // than half a spacing, it is doubled into a single first step and one step is
                // dropped; otherwise the top two steps are both z6[0]. Either way, the steps add
                // up to hornHeight. Example: c = 3.0, i = 0.1 and 200 mm give hornHeight = 2.835,
                // z5 = 14 and z6[0] = 0.1175, hence steps of 0.1175, 0.1175 and thirteen of 0.2.
                z6[0] = 0.5f * (hornHeight - m_cHornDensity * 0.001f * (z5 - 1));
                if (z6[0] <= 0.5f * m_cHornDensity * 0.001f)
                {
                    z6[0] *= 2.0f;
                    z5--;
                    for (j0 = 1; j0 < z5 + 1; j0++)
                    {
                        z6[j0] = m_cHornDensity * 0.001f;
                    }
                }
                else
                {
                    z6[1] = z6[0];
                    for (j0 = 2; j0 < z5 + 1; j0++)
                    {
                        z6[j0] = m_cHornDensity * 0.001f;
                    }
                }
                #endregion // 计算节点
                // Each horizontal bar extends m_fLeftRightLen beyond both ends and lies 30 mm
                // inside the -b/2 face. The second call in each pass mirrors it to the +b/2 face
                // by negating y.
                d0 = -0.5f * d - TEleSteelBeamWall.m_fLeftRightLen;
                tempX = 0.5f * d + TEleSteelBeamWall.m_fLeftRightLen;
                d1 = -0.5f * b + 0.03f;
                tempY = d1;
                z3 = c - 0.04f;
                sSteelType = GetRebarBarType(j49, m_cHornDiam);
                // The loop runs z5 + 2 times and steps down after every pass but the last, so the
                // final pair lies at c - 0.04 - hornHeight, which equals 0.025 + i. In the example
                // above, 16 pairs end at 0.125.
                for (j0 = 0; j0 <= z5 + 1; j0++)
                {
                    pReBar = Create_reber_Byline(mt, d0, d1, z3, tempX, tempY, z3, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType, null, null, "水平筋", "2c");
                    if (pReBar != null)
                    {
                        if (TEleSteelBeamWall.m_fLeftRightLen > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(TEleSteelBeamWall.m_fLeftRightLen).ToString());
                        }
                    }
                    if (pReBar != null)
                    {
                        if (TEleSteelBeamWall.m_fLeftRightLen > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(TEleSteelBeamWall.m_fLeftRightLen).ToString());
                        }
                    }
                    // The bar from the final pass on the -b/2 face is stored in m_pHornSteels[0].
                    if (j0 == z5 + 1)
                    {
                        TEleSteelBeamWall.m_pHornSteels[0] = pReBar;
                    }
                    pReBar = Create_reber_Byline(mt, d0, -d1, z3, tempX, -tempY, z3, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType, null, null, "水平筋", "2c");
                    if (pReBar != null)
                    {
                        if (TEleSteelBeamWall.m_fLeftRightLen > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("左分割线");
                            if (uP != null) uP.Set(TGs.mTomm(TEleSteelBeamWall.m_fLeftRightLen).ToString());
                        }
                    }
                    if (pReBar != null)
                    {
                        if (TEleSteelBeamWall.m_fLeftRightLen > 0.001f)
                        {
                            Parameter uP = pReBar.LookupParameter("右分割线");
                            if (uP != null) uP.Set(TGs.mTomm(TEleSteelBeamWall.m_fLeftRightLen).ToString());
                        }
                    }
                    if (j0 != z5 + 1)
                    {
                        z3 -= z6[j0];
                    }
                }
                // One more horizontal bar is added on the -b/2 face only, 25 mm above the bottom.
                z3 = 0.025f;
                pReBar = Create_reber_Byline(mt, d0, d1, z3, tempX, tempY, z3, pEle, mt.BasisY, m_activeUIDocument.Document, sReBarShape, sSteelType, null, null, "水平筋", "2c");
                #region for vertical steel
                // Vertical bars default to 16 mm at 300 mm spacing, type 3, unless m_sVertSteel
                // gives a type-9 cell. m_cHornDiamDistance still holds the horizontal bar diameter
                // and is used in d1, so each vertical bar centre touches the inner side of the
                // horizontal bars.
                m_cHornDensity = 300;
                m_cHornDiam = 16;
                j49 = 3;
                if (TGs.WStates.GraphGroup.TransDensity(TEleSteelBeamWall.m_sVertSteel, ref xCell, ref xCell0, ref density))
                {
                    if (xCell != null && xCell.GetCellType() == 9)
                    {
                        xCell.SizeToStates();
                        m_cHornDiam = TGs.WStates.Parameter.Density.diameter;
                        m_cHornDensity = TGs.WStates.Parameter.Density.interval;
                        j49 = TGs.WStates.Parameter.Density.type;
                    }
                }
                float vertDiamDistance = GetSteelDiam(m_cHornDiam, 3);
                sSteelType = GetRebarBarType(j49, m_cHornDiam);
                // j1 vertical bars are centred on the length at the given spacing, filling d less
                // 50 mm. Example: d = 6.1 at 300 mm gives j1 = 20 and bars from +2.85 to -2.85.
                j1 = (int)((d - 50.0f * 0.001f) / (0.001f * m_cHornDensity) - 0.001f);
                if (j1 < 1) j1 = 1;
                d2 = 0.025f;
                d1 = -0.5f * b + 0.03f + 0.5f * m_cHornDiamDistance * 0.001f + 0.5f * vertDiamDistance * 0.001f;
                for (j0 = 0; j0 < j1; j0++)
                {
                    d0 = 0.5f * (j1 - 1) * 0.001f * m_cHornDensity - 0.001f * m_cHornDensity * j0;
                    UserToDevice(d0, d1, ref dX1, ref dX0);
                    #region first
                    // Each vertical bar is a four-point polyline converted through UserToDevice.
                    // It rises from d2 to 70 mm below c, is cranked 35 mm toward the centre by 30
                    // mm above c, then runs straight to 200 mm above c. firstpt4 is cleared after
                    // every Create_reber_Bylines call; otherwise the next bar would include the
                    // previous points.
                    UserToDevice(d2, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    UserToDevice(c - 0.07f, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    UserToDevice(d0, d1 + 0.035f, ref dX1, ref dX0);
                    UserToDevice(c + 0.03f, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    UserToDevice(c + 0.03f + 0.17f, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    #region draw vertical steel
                    #region 公共绘制钢筋的方法，绘制直线形钢筋
                    pReBar = Create_reber_Bylines(mt, firstpt4, pEle, m_activeUIDocument.Document, sSteelType, "垂直分布筋", "2a");
                    #endregion // 公共绘制钢筋的方法，绘制直线形钢筋
                    #endregion // draw vertical steel
                    firstpt4.Clear();
                    #endregion // first
                    #region second
                    UserToDevice(d0, -d1, ref dX1, ref dX0);
                    // The bar on the +b/2 face starts i higher, at d2 + i, level with the lowest
                    // horizontal bar on that face.
                    UserToDevice(d2 + i, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    UserToDevice(c - 0.07f, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    UserToDevice(d0, -(d1 + 0.035f), ref dX1, ref dX0);
                    UserToDevice(c + 0.03f, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    UserToDevice(c + 0.03f + 0.17f, ref x2);
                    firstpt4.Add(new XYZ(dX1, dX0, x2));
                    #region draw vertical steel
                    #region 公共绘制钢筋的方法，绘制直线形钢筋
                    pReBar = Create_reber_Bylines(mt, firstpt4, pEle, m_activeUIDocument.Document, sSteelType, "垂直分布筋", "2b");
                    #endregion // 公共绘制钢筋的方法，绘制直线形钢筋
                    #endregion // draw vertical steel
                    firstpt4.Clear();
                    #endregion // second
                }
                #region draw extremely
                // After the evenly spaced bars, an extra bar is placed 25 mm in from each end on
                // both faces, with the same point pattern.
                d0 = -0.5f * d + 0.025f;
                UserToDevice(d0, d1, ref dX1, ref dX0);
                #region first
                UserToDevice(d2, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c - 0.07f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(d0, d1 + 0.035f, ref dX1, ref dX0);
                UserToDevice(c + 0.03f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c + 0.03f + 0.17f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                #region draw vertical steel
                #region 公共绘制钢筋的方法，绘制直线形钢筋
                pReBar = Create_reber_Bylines(mt, firstpt4, pEle, m_activeUIDocument.Document, sSteelType, "垂直分布筋", "2a");
                #endregion // 公共绘制钢筋的方法，绘制直线形钢筋
                #endregion // draw vertical steel
                firstpt4.Clear();
                #endregion // first
                #region third
                // m_pVertSteels[0] keeps the -d/2 end bar on the -b/2 face, and m_pVertSteels[1]
                // keeps the one on the +b/2 face.
                TEleSteelBeamWall.m_pVertSteels[0] = pReBar;
                UserToDevice(d0, -d1, ref dX1, ref dX0);
                UserToDevice(d2 + i, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c - 0.07f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(d0, -(d1 + 0.035f), ref dX1, ref dX0);
                UserToDevice(c + 0.03f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c + 0.03f + 0.17f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                #region draw vertical steel
                #region 公共绘制钢筋的方法，绘制直线形钢筋
                pReBar = Create_reber_Bylines(mt, firstpt4, pEle, m_activeUIDocument.Document, sSteelType, "垂直分布筋", "2b");
                #endregion // 公共绘制钢筋的方法，绘制直线形钢筋
                #endregion // draw vertical steel
                firstpt4.Clear();
                TEleSteelBeamWall.m_pVertSteels[1] = pReBar;
                #endregion // third
                d0 = 0.5f * d - 0.025f;
                UserToDevice(d0, d1, ref dX1, ref dX0);
                #region fourth
                UserToDevice(d2, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c - 0.07f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(d0, d1 + 0.035f, ref dX1, ref dX0);
                UserToDevice(c + 0.03f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c + 0.03f + 0.17f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                #region draw vertical steel
                #region 公共绘制钢筋的方法，绘制直线形钢筋
                pReBar = Create_reber_Bylines(mt, firstpt4, pEle, m_activeUIDocument.Document, sSteelType, "垂直分布筋", "2a");
                #endregion // 公共绘制钢筋的方法，绘制直线形钢筋
                #endregion // draw vertical steel
                firstpt4.Clear();
                #endregion // fourth
                #region fifth
                UserToDevice(d0, -d1, ref dX1, ref dX0);
                UserToDevice(d2 + i, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c - 0.07f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(d0, -(d1 + 0.035f), ref dX1, ref dX0);
                UserToDevice(c + 0.03f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                UserToDevice(c + 0.03f + 0.17f, ref x2);
                firstpt4.Add(new XYZ(dX1, dX0, x2));
                #region draw vertical steel
                #region 公共绘制钢筋的方法，绘制直线形钢筋
                pReBar = Create_reber_Bylines(mt, firstpt4, pEle, m_activeUIDocument.Document, sSteelType, "垂直分布筋", "2b");
                #endregion // 公共绘制钢筋的方法，绘制直线形钢筋
                #endregion // draw vertical steel
                firstpt4.Clear();
                #endregion // fifth
                #endregion // draw extremely
                #endregion // for vertical steel
            }
            #endregion // for HornSteel
            float distance_x;
            Face slotFucial;
            Face slotEast;
            Face slotSouth;
            float xMin, xMax, yMin, yMax;
            XYZ xv3;
            FamilySymbol s3Smbol;
            FamilySymbol s1Smbol;
            FamilySymbol s2Smbol;
            #region PlateCut
            // Each insert family is looked up only when its name on TEleSteelBeamWall is
            // non-empty; a null symbol or a missing face skips that whole group.
            if (TEleSteelBeamWall.m_bHangerName != null && TEleSteelBeamWall.m_bHangerName.Length > 0)
            {
                s3Smbol = TGs.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bHangerFamilyName, TEleSteelBeamWall.m_bHangerName);
            }
            else
            {
                s3Smbol = null;
            }
            slotFucial = null;
            slotEast = null;
            slotSouth = null;
            xMin = -0.5f * b;
            xMax = 0.5f * b;
            yMin = -0.5f * d;
            yMax = 0.5f * d;
            // GetPrecastWallFace receives the element's extents in local coordinates and returns
            // faces through refs. Hangers are placed on slotEast, and supports and links on
            // slotSouth.
            GetPrecastWallFace(pEle, mt, yMin, yMax, xMin, xMax, ref slotFucial, ref slotEast, ref slotSouth);
            // The insert slots are cleared before placing, so a skipped group leaves nulls rather
            // than instances from an earlier run.
            for (j0 = 0; j0 < TEleSteelBeamWall.m_pMJ1s.Length; j0++)
            {
                TEleSteelBeamWall.m_pMJ1s[j0] = null;
            }
            for (j0 = 0; j0 < TEleSteelBeamWall.m_pMJ2s.Length; j0++)
            {
                TEleSteelBeamWall.m_pMJ2s[j0] = null;
            }
            xv3 = mt.BasisX;
            if (slotEast != null && s3Smbol != null)
            {
                // Two hangers sit 500 mm in from each end, or 0.4 d when the element is shorter
                // than 1.25 m. They are placed at height c + j on slotEast and oriented by the
                // local x axis.
                distance_x = 0.5f;
                if (distance_x > 0.4f * d)
                {
                    distance_x = 0.4f * d;
                }
                TEleSteelBeamWall.m_pMJ1s[0] = AddBuildIn(mt, -0.5f * d + distance_x, 0, c + j, slotEast, xv3, s3Smbol, "吊件");
                TEleSteelBeamWall.m_pMJ1s[1] = AddBuildIn(mt, 0.5f * d - distance_x, 0, c + j, slotEast, xv3, s3Smbol, "吊件");
            }
            if (TEleSteelBeamWall.m_bSupportName != null && TEleSteelBeamWall.m_bSupportName.Length > 0)
            {
                s1Smbol = TGs.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bSupportFamilyName, TEleSteelBeamWall.m_bSupportName);
            }
            else
            {
                s1Smbol = null;
            }
            if (slotSouth != null && s1Smbol != null)
            {
                // Support nuts go on the -b/2 face, 350 mm in from each end (at most 0.25 d), in
                // two rows 1.39 m apart. The lower +x nut uses 0.55 when c < 2.8, and the lower -x
                // nut (index 2) uses 0.55 when c < 2.7. For example, c = 2.75 gives 0.55 for index
                // 0 and 0.65 for index 2. Slot 3 is filled before slot 2.
                if (c < 2.8f)
                    aiZ = 0.55f;
                else
                    aiZ = 0.65f;
                distance_x = 0.35f;
                if (distance_x > 0.25f * d)
                {
                    distance_x = 0.25f * d;
                }
                TEleSteelBeamWall.m_pMJ2s[0] = AddBuildIn(mt, 0.5f * d - distance_x, -0.5f * b, aiZ, slotSouth, xv3, s1Smbol, "零时支撑预埋螺母");
                TEleSteelBeamWall.m_pMJ2s[1] = AddBuildIn(mt, 0.5f * d - distance_x, -0.5f * b, aiZ + 1.39f, slotSouth, xv3, s1Smbol, "零时支撑预埋螺母");
                TEleSteelBeamWall.m_pMJ2s[3] = AddBuildIn(mt, -(0.5f * d - distance_x), -0.5f * b, aiZ + 1.39f, slotSouth, xv3, s1Smbol, "零时支撑预埋螺母");
                if (c < 2.7f)
                    aiZ = 0.55f;
                else
                    aiZ = 0.65f;
                TEleSteelBeamWall.m_pMJ2s[2] = AddBuildIn(mt, -(0.5f * d - distance_x), -0.5f * b, aiZ, slotSouth, xv3, s1Smbol, "零时支撑预埋螺母");
            }
            if (TEleSteelBeamWall.m_bLinkName != null && TEleSteelBeamWall.m_bLinkName.Length > 0)
            {
                s2Smbol = TGs.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bLinkFamilyName, TEleSteelBeamWall.m_bLinkName);
            }
            else
            {
                s2Smbol = null;
            }
            if (slotSouth != null && s2Smbol != null)
            {
                // Links form a 300 mm grid on the -b/2 face, centred on the length and on c/2, and
                // j1 is reused as the row index. linkCountX fits d less 2g and adds one, while
                // linkCountZ fits c less 2e without adding one; both are at least 1. Example: d =
                // 6.1 and g = 0.1 give 20 columns from +2.85 to -2.85, while c = 3.0 and e = 0.1
                // give 9 rows from 2.7 down to 0.3.
                distance_x = 300.0f * 0.001f;
                int linkCountX = (int)((d - g * 2.0f) / distance_x - 0.001f) + 1;
                if (linkCountX < 1)
                {
                    linkCountX = 1;
                }
                int linkCountZ = (int)((c - e * 2.0f) / distance_x - 0.001f);
                if (linkCountZ < 1)
                {
                    linkCountZ = 1;
                }
                for (j0 = 0; j0 < linkCountX; j0++)
                {
                    d0 = 0.5f * (linkCountX - 1) * distance_x - distance_x * j0;
                    for (j1 = 0; j1 < linkCountZ; j1++)
                    {
                        d1 = 0.5f * c + 0.5f * (linkCountZ - 1) * distance_x - distance_x * j1;
                        AddBuildIn(mt, d0, -0.5f * b, d1, slotSouth, xv3, s2Smbol, "纤维拉结筋");
                    }
                }
            }
            #endregion // PlateCut
            #endregion // PrestoiredBeamWall

            #endregion // PreBeam/Wall
        }
        #endregion // create SteelBeamWall
    }
}
