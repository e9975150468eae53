/*
 * Places the side-wall rebar of a prefabricated bay window and builds its outside and inside
 * elevation views with dimension chains. The rebar method reads bar diameter, spacing and grade
 * through TransDensity, keeping built-in defaults when no type-9 cell is found. It then creates
 * vertical bars, a stack of closed stirrups and anchor bars in the instance's local coordinates
 * through the Create_reber_* and Draw3DColCloseDensity helpers. Chosen bars are stored in
 * TEleSteelBayWindow.m_pLateralSteels slots. Each view method reads the window, hole and span
 * sizes and opens a cropped elevation view. It sets that view as the shared canvas view so the
 * MarkInter calls draw into it, then clears it at the end.
 */
using Autodesk.Revit.UI;
using GsNetTools;


using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 钢筋定位提取
        /// <summary>
        /// 飘窗侧面钢筋定位
        /// </summary>
        /// <param name="fZ1">洞口底</param>
        /// <param name="fZ2">洞口顶</param>
        /// <param name="fX1">洞口左</param>
        /// <param name="fX2">洞口右</param>
        /// <param name="fY1">洞口外</param>
        /// <param name="fY2">洞口内</param>
        /// <param name="fDH1">窗台底到最外钢筋中心</param>
        /// <param name="fH1">窗台厚度</param>
        /// <param name="fBottomSlabT">底板厚度（键厚）</param>
        /// <param name="fTopSlabT">顶板厚度（键厚）</param>
        public void SteelWindowLateralSpanForBayWindow(Element pEle, float fZ1, float fZ2,
            float fX1, float fX2, float fY1, float fY2,
            float fDH1, float fH1, float fBottomSlabT, float fTopSlabT, string sPost = "", bool bLeftFlag = true)
        {
            // Returns without creating anything when the opening is under 0.01 in height, width or
            // depth.
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle; if (fZ2 - fZ1 < 0.01f) return; if (fX2 - fX1 < 0.01f) return; if (fY2 - fY1 < 0.01f) return;

            Transform tFrom = pFamilyInstance.GetTransform();
            // Shape "01" is used only for the straight vertical bars below.
            RebarShape rebarShape1 = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            short nposition = 2;
            TCell pCell; TCell pCell1 = null; pCell = null;
            // Default vertical bars are spacing 200, diameter code 8 and grade code 3. Spacing is
            // in millimetres, since it is scaled by 0.001 wherever it enters a coordinate.
            short nInterval = 200;
            sbyte ntype = 8;
            sbyte nSteelType = 3;
            // Only when the lookup succeeds and returns a cell of type 9 is SizeToStates called on
            // it; diameter, spacing and grade are then read from the shared Density parameter.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sVertSteelForLateral, ref pCell, ref pCell1, ref nposition))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    ntype = TGsGlobal.WStates.Parameter.Density.diameter;
                    nInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    nSteelType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Diameters from GetSteelDiam are treated as millimetres and multiplied by 0.001
            // before they enter a coordinate.
            float fv = GetSteelDiam(ntype);

            short nHornInterval = 200;
            sbyte nHornIType = 6;
            sbyte nHornIType2 = 3;
            // Same lookup for the stirrup bars, with defaults of spacing 200, diameter code 6 and
            // grade code 3.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sHornSteelForLateral, ref pCell, ref pCell1, ref nposition))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    nHornIType = TGsGlobal.WStates.Parameter.Density.diameter;
                    nHornInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    nHornIType2 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fh = GetSteelDiam(nHornIType);

            float fProtect = TEleSteelBayWindow.m_fProtect;

            // Vertical bars spread over the depth less 0.035 at the fY1 face and 0.04 at the fY2
            // face.
            float fDH = fY2 - fY1 - 0.035f - 0.04f;
            // Rounds the gap count up unless the fraction is under 0.1, with at least one gap. A
            // span of 0.65 with spacing 200 gives 3.25 + 0.9, so 4 gaps of 0.1625. A span of 0.6
            // gives 3.9, so 3 gaps of 0.2.
            int n = (int)(fDH / (nInterval * 0.001f) + 0.9f); if (n < 1) n = 1;
            float fD = fDH / n;

            // Insets bars from each side by the cover, the stirrup diameter and half the vertical
            // bar diameter, which places them inside the stirrups.
            float fx = fX1 + fProtect + (fh + 0.5f * fv) * 0.001f;
            float fx1 = fX2 - (fProtect + (fh + 0.5f * fv) * 0.001f);
            // Bars run from height fProtect up to fProtect below fZ2.
            float fz = fProtect;
            float fz1 = fZ2 - fProtect;
            RebarBarType rebarBType = GetRebarBarType(nSteelType, ntype);
            float fy; Rebar re;
            int i = 0;
            // The inclusive loop gives n + 1 pairs, one bar on each side at the same depth; the
            // last pair lands at fY2 - 0.04.
            for (; i <= n; i++)
            {
                fy = fY1 + 0.035f + fD * i;
                re = Create_reber_Byline(tFrom, fx, fy, fz, fx, fy, fz1, pEle, tFrom.BasisY,
                    m_activeUIDocument.Document, rebarShape1, rebarBType, null, null, "纵筋", "8");
                // Only the left-side call records a bar: the fx-side bar of the last pair goes
                // into slot 0.
                if (bLeftFlag && i == n) TEleSteelBayWindow.m_pLateralSteels[0] = re;
                re = Create_reber_Byline(tFrom, fx1, fy, fz, fx1, fy, fz1, pEle, tFrom.BasisY,
                    m_activeUIDocument.Document, rebarShape1, rebarBType, null, null, "纵筋", "8");
            }

            RebarBarType rebarBType1 = GetRebarBarType(nHornIType2, nHornIType);
            // The stirrup outline is the opening less the cover on both sides and one stirrup
            // diameter, centred on the opening in plan.
            float fBaseW = fX2 - fX1 - 2 * fProtect - 0.001f * fh;
            float fBaseH = fY2 - fY1 - 2 * fProtect - 0.001f * fh;
            float fcenx = 0.5f * (fX1 + fX2);
            float fceny = 0.5f * (fY1 + fY2);
            float fcenz = 0.5f;
            float fProtect_Slab = 0.015f;
            // Splits the stirrup height into three segments (down, up, window). Their lengths
            // always sum to fZ2 - fZ1 - 0.1, whatever the slab and sill sizes. This first one runs
            // from the top down to the slab zone.
            fDH = fZ2 - fZ1 - fDH1 - fH1 - 0.5f * fTopSlabT - 0.05f - fProtect_Slab;
            // Takes the floor of length over spacing minus a small tolerance, at least 1, as the
            // gap count. It keeps nDown - 1 full spacings and splits the remainder into two equal
            // leading gaps. For example, length 0.9 with spacing 0.2 gives nDown 4 and gaps 0.15,
            // 0.15, 0.2, 0.2, 0.2.
            int nDown = (int)(fDH / (nHornInterval * 0.001f) - 0.001f); if (nDown < 1) nDown = 1;
            float[] fDowns = new float[nDown + 1];
            fDowns[0] = 0.5f * (fDH - nHornInterval * 0.001f * (nDown - 1));
            // When half the remainder is at most half a spacing, the two short gaps merge and the
            // count drops by one. For example, length 0.15 gives nDown 1 and a half of 0.075, so
            // one gap of 0.15 and nDown 0. Either way the gaps fill indexes 0 to nDown and sum to
            // the length.
            if (fDowns[0] <= 0.5f * nHornInterval * 0.001f)
            {
                fDowns[0] *= 2;
                nDown -= 1;
                for (i = 1; i < nDown - 1 + 2; i++)
                    fDowns[i] = nHornInterval * 0.001f;
            }
            else
            {
                fDowns[1] = fDowns[0];
                for (i = 2; i < nDown - 1 + 2; i++)
                    fDowns[i] = nHornInterval * 0.001f;
            }

            // The middle segment covers the sill and half of each slab plus clearances and is
            // split the same way. nqk records whether it starts with one merged gap or two short
            // ones.
            fDH = fH1 + 0.5f * fTopSlabT + 0.5f * fBottomSlabT + 0.005f + fProtect_Slab * 2;
            int nqk, nUp = (int)(fDH / (nHornInterval * 0.001f) - 0.001f); if (nUp < 1) nUp = 1;
            float[] fUps = new float[nUp + 1];
            fUps[0] = 0.5f * (fDH - nHornInterval * 0.001f * (nUp - 1));
            if (fUps[0] <= 0.5f * nHornInterval * 0.001f)
            {
                nqk = 1;
                fUps[0] *= 2;
                nUp -= 1;
                for (i = 1; i < nUp - 1 + 2; i++)
                    fUps[i] = nHornInterval * 0.001f;
            }
            else
            {
                nqk = 2;
                fUps[1] = fUps[0];
                for (i = 2; i < nUp - 1 + 2; i++)
                    fUps[i] = nHornInterval * 0.001f;
            }
            // The lower segment, below the sill, is split by the same rule.
            fDH = fDH1 - 0.5f * fBottomSlabT - 0.005f - 0.05f - fProtect_Slab;
            int nWin = (int)(fDH / (nHornInterval * 0.001f) - 0.001f); if (nWin < 1) nWin = 1;
            float[] fWins = new float[nWin + 1];
            fWins[0] = 0.5f * (fDH - nHornInterval * 0.001f * (nWin - 1));
            if (fWins[0] <= 0.5f * nHornInterval * 0.001f)
            {
                fWins[0] *= 2;
                nWin -= 1;
                for (i = 1; i < nWin - 1 + 2; i++)
                    fWins[i] = nHornInterval * 0.001f;
            }
            else
            {
                fWins[1] = fWins[0];
                for (i = 2; i < nWin - 1 + 2; i++)
                    fWins[i] = nHornInterval * 0.001f;
            }

            // Joins the gaps of all three segments (nDown + 1, nUp + 1 and nWin + 1 entries) top
            // to bottom into fDowns1.
            int nSize = nDown + nUp + nWin + 3;
            float[] fDowns1 = new float[nSize + 1];
            for (i = 0; i <= nDown; i++)
                fDowns1[i] = fDowns[i];
            int nSize1 = nDown + 1;
            // Reorders the middle segment: the first (nUp + 1) / 2 full gaps come first, then the
            // nqk short gaps, then the rest. This moves the short gaps from the segment's top to
            // its middle; for example, nUp 3 and nqk 2 give fUps[2], fUps[3], fUps[0], fUps[1].
            for (i = nqk; i < nqk + (nUp + 1) / 2 && i <= nUp; i++)
            {
                fDowns1[nSize1] = fUps[i];
                nSize1 += 1;
            }
            for (i = 0; i < nqk; i++)
            {
                fDowns1[nSize1] = fUps[i];
                nSize1 += 1;
            }
            for (i = nqk + (nUp + 1) / 2; i <= nUp; i++)
            {
                fDowns1[nSize1] = fUps[i];
                nSize1 += 1;
            }
            // Appends the lower segment in reverse so its short gaps end up at the bottom.
            for (i = nWin; i >= 0; i--)
            {
                fDowns1[nSize1] = fWins[i];
                nSize1 += 1;
            }

            // The first stirrup sits 0.05 below fZ2; after stepping down through every gap the
            // last one lands 0.05 above fZ1.
            fcenz = fZ2 - 0.05f;

            Rebar re1 = Draw3DColCloseDensity(tFrom, fcenx, fceny, fcenz, fBaseW, fBaseH, pEle, m_activeUIDocument.Document,
                rebarBType1, "箍筋", "9"+sPost);
            // Draws one stirrup per gap after the first, so nSize + 1 in total, each at the
            // running height.
            for (i = 0; i < nSize; i++)
            {
                fcenz = fcenz - fDowns1[i];

                re1 = Draw3DColCloseDensity(tFrom, fcenx, fceny, fcenz, fBaseW, fBaseH, pEle, m_activeUIDocument.Document,
                    rebarBType1, "箍筋", "9" + sPost);

                // The left side records the bottom stirrup in slot 1.
                if (bLeftFlag && i == nSize - 1) 
                    TEleSteelBayWindow.m_pLateralSteels[1] = re1;

                // Records the stirrup at gap index nDown + (nUp + 1) / 2, just before the
                // relocated short middle gaps: slot 10 for the left side, slot 11 otherwise. The
                // else belongs to the inner if.
                if (i == nDown + (nUp + 1) / 2)
                    if (bLeftFlag) TEleSteelBayWindow.m_pLateralSteels[10] = re1;
                    else TEleSteelBayWindow.m_pLateralSteels[11] = re1;
            }

            //锚固筋
            nSteelType = 3; ntype = 8;
            // Grade and diameter are reset to 3 and 8 before this lookup so the stirrup values do
            // not carry over into the anchor bars.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBayWindow.m_sUpSteelForTop, ref pCell, ref pCell1, ref nposition))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    ntype = TGsGlobal.WStates.Parameter.Density.diameter;
                    nInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    nSteelType = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float fv1 = GetSteelDiam(ntype);
            List<XYZ> xyzs = new List<XYZ>();
            RebarBarType rebarBType2 = GetRebarBarType(nSteelType, ntype);
            // Anchor bars sit inside the chosen side's vertical bars, at cover plus stirrup
            // diameter plus full vertical diameter plus half their own diameter from the face.
            if (bLeftFlag) fx = fX1 + fProtect + (fh + fv + 0.5f * fv1) * 0.001f;
            else fx = fX2 - (fProtect + (fh + fv + 0.5f * fv1) * 0.001f);
            // The top bar starts 0.06 below fZ2 and 0.4 inside fY2, runs to 0.155 beyond fY2, then
            // bends down by 0.225; fz1 is used here as a depth.
            fz = fZ2 - 0.06f;
            fy = fY2 - 0.4f;
            fz1 = fY2 + 0.155f;
            double x = 0, x1, y1; double z = x; y1 = x; x1 = x;
            // Every point passes through UserToDevice; the bend point reuses x1 and y1 from the
            // previous conversion and changes only z.
            UserToDevice(fx, fy, ref x1, ref y1); UserToDevice(fz, ref z);
            xyzs.Add(new XYZ(x1, y1, z));
            UserToDevice(fx, fz1, ref x1, ref y1); xyzs.Add(new XYZ(x1, y1, z));
            UserToDevice(fz - 0.225f, ref z); xyzs.Add(new XYZ(x1, y1, z));
            re = Create_reber_Bylines(tFrom, xyzs, pEle, m_activeUIDocument.Document, rebarBType2, "水平锚固筋", "10");
            xyzs.Clear();
            // The left side records the top anchor bar in slot 2.
            if (bLeftFlag) TEleSteelBayWindow.m_pLateralSteels[2] = re;
            // The second bar is set at the sill top plus half the top slab, with the same run but
            // bending up by 0.225. It is not recorded.
            fDH = fDH1 + fH1 + 0.5f * fTopSlabT;
            UserToDevice(fx, fy, ref x1, ref y1); UserToDevice(fDH, ref z);
            xyzs.Add(new XYZ(x1, y1, z));
            UserToDevice(fx, fz1, ref x1, ref y1); xyzs.Add(new XYZ(x1, y1, z));
            UserToDevice(fDH + 0.225f, ref z); xyzs.Add(new XYZ(x1, y1, z));
            re = Create_reber_Bylines(tFrom, xyzs, pEle, m_activeUIDocument.Document, rebarBType2, "水平锚固筋", "10");
            xyzs.Clear();

            // Replays the stirrup heights from the first stirrup; these bars start 0.3 inside fY2.
            fz = fZ2 - 0.05f; bool bCross = false;
            fy = fY2 - 0.3f;
            for (i = 0; i < nSize - 1; i++)
            {
                fz = fz - fDowns1[i];
                // From the first gap past the down segment, bCross alternates, so a bar is drawn
                // at every second stirrup: i = nDown, nDown + 2, and so on up to nSize - 2.
                if (i >= nDown && !bCross)
                {
                    bCross = true;
                    // Near the bottom the bar sits three quarters of the next gap below this
                    // stirrup and bends up 0.155. Elsewhere it sits midway to the next stirrup and
                    // bends down 0.155. Both use the stirrup bar type.
                    if (i >= nSize - 3)
                    {
                        fDH = fz - 0.75f * fDowns1[i + 1];
                        UserToDevice(fx, fy, ref x1, ref y1); UserToDevice(fDH, ref z);
                        xyzs.Add(new XYZ(x1, y1, z));
                        UserToDevice(fx, fz1, ref x1, ref y1); xyzs.Add(new XYZ(x1, y1, z));
                        UserToDevice(fDH + 0.155f, ref z); xyzs.Add(new XYZ(x1, y1, z));
                        re = Create_reber_Bylines(tFrom, xyzs, pEle, m_activeUIDocument.Document, rebarBType1, "水平锚固筋", "11");
                        xyzs.Clear();
                    }
                    else
                    {
                        fDH = fz - 0.5f * fDowns1[i + 1];
                        UserToDevice(fx, fy, ref x1, ref y1); UserToDevice(fDH, ref z);
                        xyzs.Add(new XYZ(x1, y1, z));
                        UserToDevice(fx, fz1, ref x1, ref y1); xyzs.Add(new XYZ(x1, y1, z));
                        UserToDevice(fDH - 0.155f, ref z); xyzs.Add(new XYZ(x1, y1, z));
                        re = Create_reber_Bylines(tFrom, xyzs, pEle, m_activeUIDocument.Document, rebarBType1, "水平锚固筋", "11");
                        xyzs.Clear();
                        // Fills slot 3 only while it is still empty.
                        if (bLeftFlag && TEleSteelBayWindow.m_pLateralSteels[3] == null)
                            TEleSteelBayWindow.m_pLateralSteels[3] = re;
                    }
                }
                else
                {
                    bCross = false;
                }
            }
        }
        #endregion


        #region 凸窗模板视图
        /// <summary>
        /// Builds the outside elevation of one bay window and dimensions it with several chains.
        /// These are overall heights on both sides, a vertical chain through the sill and hole
        /// levels, the overall width below, and the span split above.
        /// </summary>
        public void DrawBayWindowOutTemplateForOneHole(Element pEle)
        {
            // Requires the exact type, so a subclass of FamilyInstance is rejected too.
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            float ff = 0; float fKuandu = ff, fChang = ff, fhou = ff;
            // Stops when the window size cannot be read. The hole lookup's return value is not
            // checked, and the span sizes keep the defaults below unless the call writes them.
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pFamilyInstance, ref fKuandu, ref fChang, ref fhou)) return;
            float fff = 0;
            float fx = fff, fqk, fz, fz1;
            fqk = fff; fz1 = fff; fz = fff; fx = fff;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInstance, ref fx, ref fqk, ref fz, ref fz1);
            float f1 = 0.115f, f2 = 0.12f, fTopSlabH = 0.525f,
                fLeftSpanLen = 0.2f, fRightSpanLen = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pFamilyInstance, ref f1, ref f2, ref fTopSlabH,
                ref fLeftSpanLen, ref fRightSpanLen);

            string s1 = "";
            // Proportion must be set before fgg is derived: fgg = 0.001 * 20 = 0.02, the unit for
            // every margin and dimension offset.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            s1 = "室外视图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();

            Transform tFrom = pFamilyInstance.GetTransform();
            Transform tTo = Transform.Identity;

            // View up is the instance's Z. View X and view direction come from the instance's X
            // and Y, and both signs swap for a mirrored instance.
            tTo.BasisY = new XYZ(tFrom.BasisZ.X, tFrom.BasisZ.Y, tFrom.BasisZ.Z);
            if (!pFamilyInstance.Mirrored)
            {
                tTo.BasisX = new XYZ(-tFrom.BasisX.X, -tFrom.BasisX.Y, -tFrom.BasisX.Z);
                tTo.BasisZ = new XYZ(tFrom.BasisY.X, tFrom.BasisY.Y, tFrom.BasisY.Z);
            }
            else
            {
                tTo.BasisX = new XYZ(tFrom.BasisX.X, tFrom.BasisX.Y, tFrom.BasisX.Z);
                tTo.BasisZ = new XYZ(-tFrom.BasisY.X, -tFrom.BasisY.Y, -tFrom.BasisY.Z);
            }

            // The box centre is the local point at half fChang along Z, mapped to model space by
            // the instance transform.
            float fx0 = 0f, fy0 = 0.5f * fChang; double x = 0, x1, y1; double z = x; y1 = x; x1 = x;
            UserToDevice(fy0, ref z); XYZ xyzcen = new XYZ(x1, y1, z);
            if (tFrom != null)
                xyzcen = tFrom.OfPoint(xyzcen);
            tTo.Origin = xyzcen;
            bb.Transform = tTo;
            float fgg = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // Half extents are half fhou plus 5 fgg across, half fKuandu plus fTopSlabH in depth,
            // and half fChang plus 8 fgg in height, symmetric about the centre.
            UserToDevice(0.5f * fhou + 5 * fgg, 0.5f * fKuandu + fTopSlabH, ref x1, ref z);
            UserToDevice(0.5f * fChang + 8 * fgg, ref y1);
            bb.Min = new XYZ(-x1, -y1, -z); bb.Max = new XYZ(x1, y1, z);
            // The canvas view must be set before the MarkInter calls, which draw into it.
            View view3d = TGsGlobal.States.GraphGroup.FormPartElevationView("预制凸窗剖面图", s1, bb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view3d;
            view3d.DisplayStyle = DisplayStyle.HLR;

            Parameter pp = view3d.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pp != null) pp.Set("室外视图");
            // Passes false for this element's rebar display in the new view.
            SetSteelShowInView(pEle, view3d, false);

            // The last six arguments of each MarkInter call repeat the first six shifted 6 fgg
            // away from the panel. This one is the overall height on the left.
            float fx00 = -(0.5f * fhou + fgg), fy = fx0, fz0 = 0f;
            float fx11 = fx00, fy1 = fy, fz11 = fChang;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);

            // The central chain runs from 0 to fChang, with breaks at fqk - f1 - 0.035, fqk - f1 -
            // 0.005, fqk, fqk + fz1, fqk + fz1 + f2 and that plus 0.03. Each segment starts where
            // the last ended.
            fx00 = 0f; fy = fx0; fx11 = fx00; fy1 = fy;
            fz0 = 0f; fz11 = fqk - f1 - 0.03f - 0.005f;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);
            fz0 = fz11; fz11 = fqk - f1 - 0.005f;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);
            fz0 = fz11; fz11 = fqk;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);
            fz0 = fz11; fz11 = fqk + fz1;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);
            fz0 = fz11; fz11 = fqk + fz1 + f2;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);
            fz0 = fz11; fz11 = fqk + fz1 + f2 + 0.03f;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);
            fz0 = fz11; fz11 = fChang;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz0, fx11 - 6 * fgg, fy1, fz11);

            // Overall height on the right, offset outward to the right.
            fx00 = 0.5f * fhou + fgg; fy = fx0; fx11 = fx00; fy1 = fy;
            fz0 = 0f; fz11 = fChang;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00 + 6 * fgg, fy, fz0, fx11 + 6 * fgg, fy1, fz11);

            // Overall width just below the panel, offset downward.
            fz0 = -fgg; fz11 = fz0;
            fx00 = -0.5f * fhou; fx11 = 0.5f * fhou;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00, fy, fz0 - 6 * fgg, fx11, fy1, fz11 - 6 * fgg);

            // The chain above the panel splits at fLeftSpanLen from the left edge and
            // fRightSpanLen from the right edge.
            fz0 = fChang + fgg; fz11 = fz0;
            fx00 = -0.5f * fhou; fx11 = -0.5f * fhou + fLeftSpanLen;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00, fy, fz0 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);
            fx00 = fx11; fx11 = 0.5f * fhou - fRightSpanLen;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00, fy, fz0 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);
            fx00 = fx11; fx11 = 0.5f * fhou;
            MarkInter(tFrom, pEle, fx00, fy, fz0, fx11, fy1, fz11, fx00, fy, fz0 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);

            // Resets the shared canvas view once this view's dimensions are drawn.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }

        /// <summary>
        /// Builds the inside elevation of the same window: overall heights, a hole-level chain,
        /// widths below and above, and a horizontal chain locating the hole.
        /// </summary>
        public void DrawBayWindowInnerTemplateForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            float ff = 0; float fKuandu = ff, fChang = ff, fhou = ff;
            if (!TGsGlobal.States.GraphGroup.GetPreBayWindowSize(pFamilyInstance, ref fKuandu, ref fChang, ref fhou)) return;
            float f1 = 0.115f, f2 = 0.12f, fTopSlabH = 0.525f,
                fLeftSpanLen = 0.2f, fRightSpanLen = 0.2f;
            TGsGlobal.States.GraphGroup.GetPreBayWindowSpanSize(pFamilyInstance, ref f1, ref f2, ref fTopSlabH,
                ref fLeftSpanLen, ref fRightSpanLen);
            float fff = 0;
            float fx = fff, fqk, fz, fz1;
            fqk = fff; fz1 = fff; fz = fff; fx = fff;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pFamilyInstance, ref fx, ref fqk, ref fz, ref fz1);

            string s1 = "";
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            s1 = "室内视图";

            BoundingBoxXYZ bb = new BoundingBoxXYZ();

            Transform tFrom = pFamilyInstance.GetTransform();
            Transform tTo = Transform.Identity;

            tTo.BasisY = new XYZ(tFrom.BasisZ.X, tFrom.BasisZ.Y, tFrom.BasisZ.Z);
            // Bases are the negation of the outside view's for the same mirror state, so this view
            // looks at the opposite face.
            if (!pFamilyInstance.Mirrored)
            {
                tTo.BasisX = new XYZ(tFrom.BasisX.X, tFrom.BasisX.Y, tFrom.BasisX.Z);
                tTo.BasisZ = new XYZ(-tFrom.BasisY.X, -tFrom.BasisY.Y, -tFrom.BasisY.Z);
            }
            else
            {
                tTo.BasisX = new XYZ(-tFrom.BasisX.X, -tFrom.BasisX.Y, -tFrom.BasisX.Z);
                tTo.BasisZ = new XYZ(tFrom.BasisY.X, tFrom.BasisY.Y, tFrom.BasisY.Z);
            }

            // Centre is the local point (0, 0, half fChang), with x1 and y1 set explicitly through
            // UserToDevice.
            float fx0 = 0f, fy0 = 0f, fz0 = 0.5f * fChang; double x = 0, x1, y1; double z = x; y1 = x; x1 = x;
            UserToDevice(fx0, fy0, ref x1, ref y1); UserToDevice(fz0, ref z);
            XYZ xyzcen = new XYZ(x1, y1, z);
            if (tFrom != null)
                xyzcen = tFrom.OfPoint(xyzcen);
            tTo.Origin = xyzcen;
            bb.Transform = tTo;
            float fgg = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            UserToDevice(0.5f * fhou + 5 * fgg, 0.5f * fKuandu + fTopSlabH, ref x1, ref z);
            // The height margin here is 5 fgg, against 8 fgg in the outside view.
            UserToDevice(0.5f * fChang + 5 * fgg, ref y1);
            bb.Min = new XYZ(-x1, -y1, -z); bb.Max = new XYZ(x1, y1, z);
            View view3d = TGsGlobal.States.GraphGroup.FormPartElevationView("预制凸窗剖面图", s1, bb, true);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = view3d;
            view3d.DisplayStyle = DisplayStyle.HLR;

            Parameter pp = view3d.get_Parameter(BuiltInParameter.VIEW_DESCRIPTION);
            if (pp != null) pp.Set("室内视图");
            SetSteelShowInView(pEle, view3d, false);

            float fx00 = -(0.5f * fhou + fgg), fy = fy0, fz00 = 0f;
            float fx11 = fx00, fy1 = fy, fz11 = fChang;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00 - 6 * fgg, fy, fz00, fx11 - 6 * fgg, fy1, fz11);

            fx00 = 0.5f * fhou + fgg; fy = fy0; fx11 = fx00; fy1 = fy;
            fz00 = 0f; fz11 = fChang;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00 + 6 * fgg, fy, fz00, fx11 + 6 * fgg, fy1, fz11);

            // The hole chain sits 4 fgg left of the centre line, offset to the right: 0 to fqk,
            // fqk to fqk + fz1, then up to fChang.
            fx00 = 0f * fhou - 4 * fgg; fy = fy0; fx11 = fx00; fy1 = fy;
            fz00 = 0f; fz11 = fqk;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00 + 6 * fgg, fy, fz00, fx11 + 6 * fgg, fy1, fz11);
            fz00 = fz11; fz11 = fqk + fz1;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00 + 6 * fgg, fy, fz00, fx11 + 6 * fgg, fy1, fz11);
            fz00 = fz11; fz11 = fChang;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00 + 6 * fgg, fy, fz00, fx11 + 6 * fgg, fy1, fz11);

            // Overall width 4 fgg below the panel, offset downward.
            fz00 = fz11 = -4 * fgg; fy = fy1 = fy0; fx00 = -0.5f * fhou; fx11 = 0.5f * fhou;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00, fy, fz00 - 6 * fgg, fx11, fy1, fz11 - 6 * fgg);

            // The same overall width again, fgg above the panel and offset upward.
            fz00 = fz11 = fChang + fgg; fy = fy1 = fy0; fx00 = -0.5f * fhou; fx11 = 0.5f * fhou;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00, fy, fz00 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);

            // The horizontal chain sits 4 fgg above the hole's mid-height. It runs from the left
            // edge for fx, then fz further, then to the right edge; the offset copy is 6 fgg
            // higher.
            fz00 = fz11 = fqk + 0.5f * fz1 + 4 * fgg; fy = fy1 = fy0;
            fx00 = -0.5f * fhou; fx11 = -0.5f * fhou + fx;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00, fy, fz00 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);

            fx00 = fx11; fx11 = -0.5f * fhou + fx + fz;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00, fy, fz00 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);

            fx00 = fx11; fx11 = 0.5f * fhou;
            MarkInter(tFrom, pEle, fx00, fy, fz00, fx11, fy1, fz11, fx00, fy, fz00 + 6 * fgg, fx11, fy1, fz11 + 6 * fgg);

            // Resets the shared canvas view after the last dimension.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pView = null;
        }
        #endregion
    }
}
