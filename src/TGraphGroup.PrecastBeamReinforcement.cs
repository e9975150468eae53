/*
 * Generates the reinforcement model for one precast beam element. It reads the beam's size, then
 * deletes the rebar and embedded items already hosted on it so that a rerun does not stack
 * duplicates. It builds three stirrup zones (a dense run from each end and an evenly spaced middle
 * run), then straight top bars, bottom bars and paired side bars, and finally places two lifting
 * inserts. Bar layouts are read from strings held in static TEleSteelBeam fields. Each string is
 * decoded by a TGsGlobal.WStates.GraphGroup call into a TCell, and SizeToStates copies that cell
 * into the shared TGsGlobal.WStates.Parameter fields. Each such call must come before those fields
 * are read, and each decode overwrites what the previous one left there.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using System;
using System.Linq;
using System.Windows.Controls;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
        //工字梁
        public void SteelBeam(Element pEle)//工字梁
        {
            // The cast assumes the element is a FamilyInstance. Its transform, taken below, maps
            // every local coordinate used in this method into model space.
            FamilyInstance pGJL = (FamilyInstance)pEle;
            float ftemp = 0;
            float OldB, OldH;
            float OldL = ftemp;
            OldH = ftemp;
            OldB = ftemp;
            // Fills width, height and length in metres from the instance. If the size can't be
            // read, the method returns before deleting anything, so the beam keeps its current
            // reinforcement.
            if (!TGsGlobal.States.GraphGroup.GetPreBeamSize(pGJL, ref OldB, ref OldH, ref OldL))
            {
                return;
            }
            float steel_protect_thickness = .06f;
            float steel_protect_thickness_vertical = .16f;
            float steel_protect_thickness_web = .08f;
            float b1a = .14f;
            float hd = .06f;
            float hb = .06f;
            float hends = .06f;
            TGsGlobal.States.GraphGroup.GetPreBeamProoveSize(pGJL, ref steel_protect_thickness, ref steel_protect_thickness_vertical, ref steel_protect_thickness_web, ref b1a, ref hd, ref hb, ref hends);
            TLinkedList<Element> pActiveList = new TLinkedList<Element>();
            pActiveList.AddLast(pEle);

            // Existing rebar and embedded items on this beam are removed before anything is
            // created. Without this, each run would add a second full set on top of the first. The
            // list only carries the element into the delete call and is emptied straight after.
            DelSteelOnPrecast(pActiveList);
            pActiveList.Clear();
            DelBuildInOnPrecast(pEle, null);

            float fDiamRebar;
            float x1, y1, z1, x2;
            int i;
            int n;
            // All positions below are local to the family instance: x runs along the beam, centred
            // on its midpoint, y runs across the width, centred, and the vertical value is passed
            // as the third coordinate.
            Transform trans = pGJL.GetTransform();
            Rebar pReBar;
            RebarBarType pRebarBarType = (from t in new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)) where t.Name == "8 HPB300" select t).FirstOrDefault() as RebarBarType;
            // Shape "01" is reused for every straight longitudinal bar created later; only the bar
            // type changes per row.
            RebarShape pRebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            // Cover and the other beam settings are read from static TEleSteelBeam fields rather
            // than from the element. They must be set for this beam before the call.
            float jgl_fl = TEleSteelBeam.m_fProtect;//保护层厚度(m)
            // Bottom bars are extended by this length past each beam end, and the same length is
            // written to both of their split-line parameters.
            float L2 = TEleSteelBeam.m_fBottomStretchLen;//下部加腋筋长度
            // Selects the stirrup family for all three zones: 0 gives closed stirrups, 1 gives
            // double-hook stirrups, and any other value gives single-hook stirrups.
            sbyte Close_Or_Double = TEleSteelBeam.m_chDensityClose;
            float H = TEleSteelBeam.m_fBeamH;
            short jj_jx = 100;//加密区间距(mm)
            sbyte jj_d = 8;//加密区直径(mm)
            sbyte jj_fl = 3;//保护层厚度(cm)
            short jm_jx = 200;//非加密区间距(mm)
            sbyte jm_d = 8;//非加密区直径(mm)
            sbyte jm_fl = 3;//非加密区保护层厚度(cm)
            short jmj_ns = 2;//加密区两端非加密骨数
            TCell pCell, pCell1;
            pCell1 = null;
            pCell = null;
            // Decodes the stirrup string into a dense-zone cell, a middle-zone cell and a count
            // held in jmj_ns. A cell is only read when it is of type 9. Otherwise the defaults
            // above stay: 8 mm at 100 mm in the dense zone and 8 mm at 200 mm in the middle zone.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelBeam.m_sDensitySteel, ref pCell, ref pCell1, ref jmj_ns) == true)
            {
                // SizeToStates must run before the Density fields are read, because those shared
                // fields hold whatever cell was sized last. The "type" value is later passed with
                // the diameter to pick the bar type.
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    jj_d = TGsGlobal.WStates.Parameter.Density.diameter;
                    jj_jx = TGsGlobal.WStates.Parameter.Density.interval;
                    jj_fl = TGsGlobal.WStates.Parameter.Density.type;
                }
                if (pCell1 != null && pCell1.GetCellType() == 9)
                {
                    pCell1.SizeToStates();
                    jm_d = TGsGlobal.WStates.Parameter.Density.diameter;
                    jm_jx = TGsGlobal.WStates.Parameter.Density.interval;
                    jm_fl = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // Stirrup bar size. Every later use scales it by 0.001, so the returned value is
            // treated as millimetres.
            float fgt_d = GetSteelDiam(jj_d, 3);//暗柱直径(m)
            //歪筋3DPoints
            float BLJD_Y = OldB - 2.0f * jgl_fl - 0.001f * fgt_d;//暗柱宽范围
            float BLJG_Z = H - 2.0f * jgl_fl - 0.001f * fgt_d;//暗柱高范围
            sbyte eltopRow1X = 0, eltopRow2X = 0, eltopRow3X = 0, eltopRowMidX = 0;
            sbyte eltopRow1Count = 3, eltopRow2Count = 3, eltopRow3Count = 3;
            sbyte eltopRow1Dia = 12, eltopRow2Dia = 12, eltopRow3Dia = 12;

            //以下是初始化
            float spawn_z = 0.0f;
            float spawn_y = 0.0f;

            // The bottom-bar string is decoded here only to learn the first-row count, the middle
            // count and the diameter. These decide where interior ties go across the width. The
            // same string is decoded again later for the bottom bars themselves.
            if ((TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeam.m_sBottomSteel, ref pCell, true) == true) && pCell != null)
            {
                pCell.SizeToStates();
                switch (pCell.GetCellType())
                {
                    // Each cell type fills a different set of shared fields. Type 8 fills a single
                    // row. Type 16 fills two rows. Types 30 and 32 fill three or four groups,
                    // where the second or third group feeds eltopRowMidX and is only counted for
                    // interior-tie spacing. The tmp reads do not affect any later value.
                    case 8:
                        eltopRow1X = TGsGlobal.WStates.Parameter.Steel.number;
                        eltopRow1Count = TGsGlobal.WStates.Parameter.Steel.type;
                        eltopRow1Dia = TGsGlobal.WStates.Parameter.Steel.diameter;
                        break;
                    case 16:
                        eltopRow1X = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                        eltopRow2X = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                        eltopRow1Count = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                        eltopRow2Count = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                        eltopRow1Dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                        eltopRow2Dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                        break;
                    case 30:
                        eltopRow1X = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                        eltopRowMidX = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                        eltopRow2X = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                        eltopRow1Count = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                        var tmp = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                        eltopRow2Count = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                        eltopRow1Dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                        tmp = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                        eltopRow2Dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                        break;
                    case 32:
                        eltopRow1X = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                        eltopRowMidX = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                        eltopRow2X = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                        eltopRow3X = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                        eltopRow1Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                        tmp = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                        eltopRow2Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                        eltopRow3Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                        eltopRow1Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                        tmp = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                        eltopRow2Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                        eltopRow3Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                        break;
                }
            }

            // Diameter of the first bottom row. It narrows the interior-tie span, because the ties
            // wrap around the bars rather than passing through them.
            fDiamRebar = GetSteelDiam(eltopRow1Dia, 3);

            // Interior tie count is two less than the count from the stirrup string. A count of 2
            // or less gives none, and then both point arrays stay null and no DrawBeamDensity call
            // is made.
            short midX = (short)(jmj_ns - 2);//暗柱加密区根数
            // Number of bar positions strictly between the two corner bars. The ties are snapped
            // onto these positions.
            short midY = (short)(eltopRow1X + eltopRowMidX - 2);
            TCoord[] points1 = null, points2 = null;
            // Interior ties need both a positive tie count and at least one inner bar position to
            // snap to.
            if ((midX > 0) && (midY > 0))//需要布置暗点
            {
                float BLJG_Y = BLJD_Y - 0.001f * fDiamRebar - 0.001f * fgt_d;
                points1 = new TCoord[midX]; points2 = new TCoord[midX];
                if ((points1 != null) && (points2 != null))
                {
                    for (i = 0; i < midX; i++)
                    {
                        // r is the ideal position of tie i among midY+1 equal gaps. For example,
                        // midY = 3 and midX = 2 give r = 4/3 ≈ 1.33 and r = 8/3 ≈ 2.67.
                        float r = (midY + 1) * (i + 1) / (midX + 1.0f);
                        // Ties in the first half round a .5 fraction down and ties in the second
                        // half round it up, so the layout stays mirror-symmetric. In the example,
                        // n becomes (1.33 + 0.49) → 1 and (2.67 + 0.51) → 3, which places ties at
                        // the 1/4 and 3/4 bar positions.
                        if (i >= midX / 2)
                        {
                            n = (short)(r + 0.51f);
                        }
                        else
                        {
                            n = (short)(r + 0.49f);
                        }
                        // Converts the snapped index into a y offset across the tie span:
                        // −BLJG_Y/2 + BLJG_Y·n/(midY+1). Each tie is a vertical segment from
                        // points2 (bottom, −BLJG_Z/2) to points1 (top, +BLJG_Z/2).
                        points2[i].x = -0.5f * BLJG_Y + BLJG_Y / (midY + 1) * n;
                        points2[i].y = -0.5f * BLJG_Z;
                        points1[i].x = points2[i].x;
                        points1[i].y = 0.5f * BLJG_Z;
                    }
                }
            }
            //各层暗柱筋创建
            float x = -0.5f * OldL + 0.05f;//第一根箍筋定位
            float y = 0.0f;
            // Vertical reference for the stirrups: −H/2 shifted up by H − OldH. H comes from
            // TEleSteelBeam, OldH from the element, so the two heights may differ.
            float z = -0.5f * H + (H - OldH);//x,x+H
            // Each dense zone is 1.5·H long, capped at half the beam so the two end zones can't
            // overlap. For example, H = 0.6 and L = 6 give h2 = 0.9, while L = 1.5 caps it at
            // 0.75.
            float h2 = 1.5f * H;
            if (h2 > 0.5f * OldL)
            {
                h2 = 0.5f * OldL;
            }
            //加密区
            n = (int)((h2 - 0.05f) / ((float)jj_jx * .001f) + 0.99f);
            // At least two spacings are used, so even a very short zone gets three stirrups.
            if (n < 2)
            {
                n = 2;
            }
            //箍筋类型
            pRebarBarType = GetRebarBarType(jj_fl, jj_d);
            //箍筋右分割线
            float length1 = H - jgl_fl - 0.001f * fgt_d * 0.5f - OldH;//右分割线要去大头
            if (length1 < 0) { length1 = 0; }
            //布置加密区箍筋
            for (i = 0; i <= n; i++)
            {
                // Closed stirrups take the value in "右分割线", while both hooked variants take it in
                // "左分割线". Changing the family must keep this parameter pairing.
                if (Close_Or_Double == 0)
                {
                    //封闭式箍筋
                    pReBar = Draw3DCloseDensity(trans, jj_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", 5);
                    // Parameters are set as text in millimetres. A null rebar or a missing
                    // parameter is skipped silently, so a family without the parameter still gets
                    // its bar.
                    if (pReBar != null && length1 > 0.001f)
                    {
                        Parameter pPoint = pReBar.LookupParameter("右分割线");
                        if (pPoint != null)
                        {
                            pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                        }
                    }
                }
                else if (Close_Or_Double == 1)
                {//双肢箍
                    pReBar = Draw3DDoubleHookDensity(trans, jj_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", true, 5);
                    if (pReBar != null && length1 > 0.001f)
                    {
                        Parameter pPoint = pReBar.LookupParameter("左分割线");
                        if (pPoint != null)
                        {
                            pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                        }
                    }
                }
                else
                {//单肢箍
                    pReBar = Draw3DSingleHookDensity(trans, jj_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", 5);
                    if (pReBar != null && length1 > 0.001f)
                    {
                        Parameter pPoint = pReBar.LookupParameter("左分割线");
                        if (pPoint != null)
                        {
                            pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                        }
                    }
                }
                // Interior ties are placed half a stirrup diameter further along x than the outer
                // stirrup. This puts them beside the stirrup bar rather than in the same plane.
                if (midX > 0)
                {
                    DrawBeamDensity(points1, points2, midX, eltopRow1Dia, jj_d, trans, x + 0.5f * fgt_d * .001f, y, z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", length1, 5);
                }
                // Steps toward midspan by one dense spacing, converted from millimetres to metres.
                x += (float)jj_jx * .001f;
            }

            //另一端加密区
            x = 0.5f * OldL - 0.05f;
            // Mirror of the first end: it starts 50 mm inside the far end and steps back toward
            // midspan with the same count n.
            for (i = 0; i <= n; i++)
            {
                if (Close_Or_Double == 0)
                {
                    //封闭式箍筋
                    pReBar = Draw3DCloseDensity(trans, jj_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", 5);
                    if (pReBar != null && length1 > 0.001f)
                    {
                        Parameter pPoint = pReBar.LookupParameter("右分割线");
                        if (pPoint != null)
                        {
                            pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                        }
                    }
                }
                else if (Close_Or_Double == 1)
                {//双肢箍
                    pReBar = Draw3DDoubleHookDensity(trans, jj_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", true, 5);
                    if (pReBar != null && length1 > 0.001f)
                    {
                        Parameter pPoint = pReBar.LookupParameter("左分割线");
                        if (pPoint != null)
                        {
                            pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                        }
                    }
                }
                else
                {//单肢箍
                    pReBar = Draw3DSingleHookDensity(trans, jj_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", 5);
                    if (pReBar != null && length1 > 0.001f)
                    {
                        Parameter pPoint = pReBar.LookupParameter("左分割线");
                        if (pPoint != null)
                        {
                            pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                        }
                    }
                }

                if (midX > 0)
                {
                    DrawBeamDensity(points1, points2, midX, eltopRow1Dia, jj_d, trans, x + 0.5f * fgt_d * .001f, y, z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", length1, 5);
                }
                x -= (float)jj_jx * .001f;
                // Unlike the first end, this run also stops once x falls below one spacing from
                // the centre. On a short beam this keeps it from running past midspan.
                if (x < (float)jj_jx * .001f)
                {
                    break;
                }
            }
            //中间
            float w = OldL - h2 * 2.0f;
            // The middle zone is the length left between the two dense zones. It is filled only
            // when at least one non-dense spacing fits; for example, L = 6 and h2 = 0.9 leave w =
            // 4.2 m.
            if (w > 0.001f * jm_jx)
            {
                pRebarBarType = GetRebarBarType(jm_fl, jm_d);
                // Uses one less than the number of whole spacings, with a minimum of 1. For
                // example, 4.2/0.2 = 21 gives 20 stirrups.
                n = (int)(w / (0.001f * jm_jx)) - 1;
                if (n < 1) { n = 1; }
                for (i = 0; i < n; i++)
                {
                    // Centres the run on midspan: the first stirrup sits at −(n−1)/2 spacings. For
                    // n = 20 at 200 mm, stirrups run from −1.9 m to +1.9 m. They don't line up
                    // with the last dense-zone stirrup.
                    x = -0.5f * (n - 1) * (0.001f * jm_jx) + 0.001f * jm_jx * i;

                    if (Close_Or_Double == 0)
                    {
                        //封闭式箍筋
                        pReBar = Draw3DCloseDensity(trans, jm_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", 5);
                        if (pReBar != null && length1 > 0.001f)
                        {
                            Parameter pPoint = pReBar.LookupParameter("右分割线");
                            if (pPoint != null)
                            {
                                pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                            }
                        }
                    }
                    else if (Close_Or_Double == 1)
                    {//双肢箍
                        pReBar = Draw3DDoubleHookDensity(trans, jm_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", true, 5);
                        if (pReBar != null && length1 > 0.001f)
                        {
                            Parameter pPoint = pReBar.LookupParameter("左分割线");
                            if (pPoint != null)
                            {
                                pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                            }
                        }
                    }
                    else
                    {//单肢箍
                        pReBar = Draw3DSingleHookDensity(trans, jm_d, x, y, z, BLJD_Y, BLJG_Z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", 5);
                        if (pReBar != null && length1 > 0.001f)
                        {
                            Parameter pPoint = pReBar.LookupParameter("左分割线");
                            if (pPoint != null)
                            {
                                pPoint.Set(TGsGlobal.mTomm(length1).ToString());
                            }
                        }
                    }
                    if (midX > 0)
                    {
                        DrawBeamDensity(points1, points2, midX, eltopRow1Dia, jm_d, trans, x + 0.5f * fgt_d * .001f, y, z, pEle, m_activeUIDocument.Document, pRebarBarType, "箍筋", "箍筋", length1, 5);
                    }
                }
            }

            //上筋
            eltopRowMidX = 0;
            // Row settings are reset to defaults before the top string is decoded. Without this,
            // values left by the earlier bottom decode would leak into any row the top string does
            // not set.
            eltopRow3X = 0;
            eltopRow2X = 0;
            eltopRow1X = 0;
            eltopRow3Count = 3;
            eltopRow2Count = 3;
            eltopRow1Count = 3;
            eltopRow3Dia = 12;
            eltopRow2Dia = 12;
            eltopRow1Dia = 12;
            // Decodes the top-bar string. It uses the same cell-type layouts as the bottom decode
            // above, and each row that is filled sets its count, bar-type selector and diameter.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeam.m_sUpSteel, ref pCell, false) == true)
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    switch (pCell.GetCellType())
                    {
                        case 8:
                            eltopRow1X = TGsGlobal.WStates.Parameter.Steel.number;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.Steel.type;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                        case 16:
                            eltopRow1X = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                            eltopRow2X = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            eltopRow2Count = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            eltopRow2Dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            break;
                        case 30:
                            eltopRow1X = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                            eltopRowMidX = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                            eltopRow2X = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            var tmp = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                            eltopRow2Count = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            tmp = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            eltopRow2Dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            break;
                        case 32:
                            eltopRow1X = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                            eltopRowMidX = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                            eltopRow2X = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                            eltopRow3X = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            tmp = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                            eltopRow2Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                            eltopRow3Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            tmp = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            eltopRow2Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            eltopRow3Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            break;
                    }
                }
            }

            // Diameters of all three rows are converted once here and used to place the rows and
            // space bars across the width.
            fDiamRebar = GetSteelDiam(eltopRow1Dia, 3);
            float tdi2 = GetSteelDiam(eltopRow2Dia, 3);
            float tdji3 = GetSteelDiam(eltopRow3Dia, 3);
            // Vertical centre of the first top row. It is measured downward from 0, as cover plus
            // half a bar below the top. The stirrup diameter is not subtracted here, though the
            // bottom rows do subtract it.
            x = -jgl_fl - 0.5f * fDiamRebar * .001f;
            float maxY = 0.0f;
            //第一排
            if (eltopRow1X > 1)//布置上层筋
            {
                pRebarBarType = GetRebarBarType(eltopRow1Count, eltopRow1Dia);
                // Centre-to-centre width available for the row: beam width minus cover, stirrup
                // and one bar diameter on both sides. For example, 0.3 − 0.05 − 0.016 − 0.02 =
                // 0.214 m for 20 mm bars.
                z = OldB - 2.0f * jgl_fl - 2.0f * fgt_d * .001f - fDiamRebar * .001f;
                for (i = 0; i < eltopRow1X; i++)
                {
                    x1 = -0.5f * OldL;
                    // Bars are spread evenly from one side to the other. Continuing the example,
                    // the first bar sits at y = −0.15 + 0.025 + 0.008 + 0.01 = −0.107 and the last
                    // at +0.107. A row needs at least two bars, which also keeps the division by
                    // count − 1 from dividing by zero.
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + 0.5f * fDiamRebar * .001f + z / (eltopRow1X - 1) * i;//上层筋
                    z1 = x;
                    x2 = 0.5f * OldL;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "上部筋", "上部筋");
                }
                // Records the lowest filled top row. The side-bar span below runs between this
                // level and the highest filled bottom row.
                maxY = x;
            }
            //第二排
            x -= 0.5f * eltopRow1Dia * .001f;
            // Moves down to the next row by half the previous bar, a clear gap and half the next
            // bar. The gap is the larger diameter when either bar is over 25 mm, otherwise 25 mm.
            // For example, 20 mm and 20 mm bars give 0.01 + 0.025 + 0.01 = 0.045 m.
            if (eltopRow2Dia > 25 || eltopRow1Dia > 25)
            {
                if (eltopRow1Dia > eltopRow2Dia)
                {
                    x -= eltopRow1Dia * .001f;
                }
                else
                {
                    x -= eltopRow2Dia * .001f;
                }
            }
            else
            {
                x -= 0.025f;
            }
            x -= 0.5f * eltopRow2Dia * .001f;
            // The row offset is advanced even when this row is empty. A third row then still sits
            // below the position the second row would have taken.
            if (eltopRow2X > 1)
            {
                pRebarBarType = GetRebarBarType(eltopRow2Count, eltopRow2Dia);
                z = OldB - 2.0f * jgl_fl - 2.0f * fgt_d * .001f - tdi2 * .001f;
                for (i = 0; i < eltopRow2X; i++)
                {
                    x1 = -0.5f * OldL;
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + 0.5f * tdi2 * .001f + z / (eltopRow2X - 1) * i;
                    z1 = x;
                    x2 = 0.5f * OldL;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "上部筋", "上部筋");
                }
                maxY = x;
            }
            //第三排
            x -= 0.5f * eltopRow2Dia * .001f;
            if (eltopRow2Dia > 25 || eltopRow3Dia > 25)
            {
                if (eltopRow2Dia > eltopRow3Dia)
                {
                    x -= eltopRow2Dia * .001f;
                }
                else
                {
                    x -= eltopRow3Dia * .001f;
                }
            }
            else
            {
                x -= 0.025f;
            }
            x -= 0.5f * eltopRow3Dia * .001f;
            if (eltopRow3X > 1)
            {
                pRebarBarType = GetRebarBarType(eltopRow3Count, eltopRow3Dia);
                z = OldB - 2.0f * jgl_fl - 2.0f * fgt_d * .001f - tdji3 * .001f;
                for (i = 0; i < eltopRow3X; i++)
                {
                    x1 = -0.5f * OldL;
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + 0.5f * tdji3 * .001f + z / (eltopRow3X - 1) * i;
                    z1 = x;
                    x2 = 0.5f * OldL;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "上部筋", "上部筋");
                }
                maxY = x;
            }

            //下部筋
            eltopRowMidX = 0;
            eltopRow3X = 0;
            eltopRow2X = 0;
            eltopRow1X = 0;
            eltopRow3Count = 3;
            eltopRow2Count = 3;
            eltopRow1Count = 3;
            eltopRow3Dia = 12;
            eltopRow2Dia = 12;
            eltopRow1Dia = 12;

            // Decodes the bottom-bar string again, now for the bars themselves, after the same
            // reset to defaults.
            if ((TGsGlobal.WStates.GraphGroup.TransData(TEleSteelBeam.m_sBottomSteel, ref pCell, true) == true) && pCell != null)
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    switch (pCell.GetCellType())
                    {
                        case 8:
                            eltopRow1X = TGsGlobal.WStates.Parameter.Steel.number;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.Steel.type;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.Steel.diameter;
                            break;
                        case 16:
                            eltopRow1X = TGsGlobal.WStates.Parameter.TwoRowSteel.number1;
                            eltopRow2X = TGsGlobal.WStates.Parameter.TwoRowSteel.number2;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                            eltopRow2Count = TGsGlobal.WStates.Parameter.TwoRowSteel.type2;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                            eltopRow2Dia = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2;
                            break;
                        case 30:
                            eltopRow1X = TGsGlobal.WStates.Parameter.PlusTwoRow.number1;
                            eltopRowMidX = TGsGlobal.WStates.Parameter.PlusTwoRow.number2;
                            eltopRow2X = TGsGlobal.WStates.Parameter.PlusTwoRow.number3;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.PlusTwoRow.type1;
                            var tmp = TGsGlobal.WStates.Parameter.PlusTwoRow.type2;
                            eltopRow2Count = TGsGlobal.WStates.Parameter.PlusTwoRow.type3;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter1;
                            tmp = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter2;
                            eltopRow2Dia = TGsGlobal.WStates.Parameter.PlusTwoRow.diameter3;
                            break;
                        case 32:
                            eltopRow1X = TGsGlobal.WStates.Parameter.PlusThreeRow.number1;
                            eltopRowMidX = TGsGlobal.WStates.Parameter.PlusThreeRow.number3;
                            eltopRow2X = TGsGlobal.WStates.Parameter.PlusThreeRow.number2;
                            eltopRow3X = TGsGlobal.WStates.Parameter.PlusThreeRow.number4;
                            eltopRow1Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type1;
                            tmp = TGsGlobal.WStates.Parameter.PlusThreeRow.type3;
                            eltopRow2Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type2;
                            eltopRow3Count = TGsGlobal.WStates.Parameter.PlusThreeRow.type4;
                            eltopRow1Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter1;
                            tmp = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter3;
                            eltopRow2Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter2;
                            eltopRow3Dia = TGsGlobal.WStates.Parameter.PlusThreeRow.diameter4;
                            break;
                    }
                }
            }

            fDiamRebar = GetSteelDiam(eltopRow1Dia, 3);
            tdi2 = GetSteelDiam(eltopRow2Dia, 3);
            tdji3 = GetSteelDiam(eltopRow3Dia, 3);
            // First bottom row centre: up from the soffit at −OldH by cover, one stirrup diameter
            // and half a bar.
            x = -OldH + jgl_fl + fgt_d * .001f + 0.5f * fDiamRebar * .001f;
            //第一排
            float minY = -OldH;
            // If no bottom row is filled, minY stays at the soffit and the side-bar span reaches
            // down to it.
            if (eltopRow1X > 1)
            {
                pRebarBarType = GetRebarBarType(eltopRow1Count, eltopRow1Dia);
                z = OldB - 2.0f * jgl_fl - 2.0f * fgt_d * .001f - fDiamRebar * .001f;
                for (i = 0; i < eltopRow1X; i++)
                {
                    // Bottom bars run past each beam end by L2. With L2 = 0 they run the beam
                    // length exactly.
                    x1 = -0.5f * OldL - L2;
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + 0.5f * fDiamRebar * .001f + z / (eltopRow1X - 1) * i;
                    z1 = x;
                    x2 = 0.5f * OldL + L2;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "底筋", "底筋");
                    // When the extension is used, both split-line parameters are set to L2 in
                    // millimetres, so the bar is marked as divided at each end of the extension.
                    if (pReBar != null && L2 > 0.001f)
                    {
                        Parameter pCanshu = pReBar.LookupParameter("左分割线");
                        if (pCanshu != null)
                        {
                            pCanshu.Set(TGsGlobal.mTomm(L2).ToString());
                        }
                        pCanshu = pReBar.LookupParameter("右分割线");
                        if (pCanshu != null)
                        {
                            pCanshu.Set(TGsGlobal.mTomm(L2).ToString());
                        }
                    }
                }
                minY = x;
            }
            //第二排
            x += 0.5f * eltopRow1Dia * .001f;
            // Rows stack upward, using the same clear-gap rule as the top rows but with the sign
            // reversed.
            if (eltopRow2Dia > 25 || eltopRow1Dia > 25)
            {
                if (eltopRow1Dia > eltopRow2Dia)
                {
                    x += eltopRow1Dia * .001f;
                }
                else
                {
                    x += eltopRow2Dia * .001f;
                }
            }
            else
            {
                x += 0.025f;
            }
            x += 0.5f * eltopRow2Dia * .001f;
            if (eltopRow2X > 1)
            {
                pRebarBarType = GetRebarBarType(eltopRow2Count, eltopRow2Dia);
                z = OldB - 2.0f * jgl_fl - 2.0f * fgt_d * .001f - tdi2 * .001f;
                for (i = 0; i < eltopRow2X; i++)
                {
                    x1 = -0.5f * OldL - L2;
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + 0.5f * tdi2 * .001f + z / (eltopRow2X - 1) * i;
                    z1 = x;
                    x2 = 0.5f * OldL + L2;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "底筋", "底筋");
                    if (pReBar != null && L2 > 0.001f)
                    {
                        Parameter pCanshu = pReBar.LookupParameter("左分割线");
                        if (pCanshu != null)
                        {
                            pCanshu.Set(TGsGlobal.mTomm(L2).ToString());
                        }
                        pCanshu = pReBar.LookupParameter("右分割线");
                        if (pCanshu != null)
                        {
                            pCanshu.Set(TGsGlobal.mTomm(L2).ToString());
                        }
                    }
                }
                minY = x;
            }
            //第三排
            x += 0.5f * eltopRow2Dia * .001f;
            if (eltopRow2Dia > 25 || eltopRow3Dia > 25)
            {
                if (eltopRow2Dia > eltopRow3Dia)
                {
                    x += eltopRow2Dia * .001f;
                }
                else
                {
                    x += eltopRow3Dia * .001f;
                }
            }
            else
            {
                x += 0.025f;
            }
            x += 0.5f * eltopRow3Dia * .001f;
            if (eltopRow3X > 1)
            {
                pRebarBarType = GetRebarBarType(eltopRow3Count, eltopRow3Dia);
                z = OldB - 2.0f * jgl_fl - 2.0f * fgt_d * .001f - tdji3 * .001f;
                for (i = 0; i < eltopRow3X; i++)
                {
                    x1 = -0.5f * OldL - L2;
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + 0.5f * tdji3 * .001f + z / (eltopRow3X - 1) * i;
                    z1 = x;
                    x2 = 0.5f * OldL + L2;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "底筋", "底筋");
                    if (pReBar != null && L2 > 0.001f)
                    {
                        Parameter pCanshu = pReBar.LookupParameter("左分割线");
                        if (pCanshu != null)
                        {
                            pCanshu.Set(TGsGlobal.mTomm(L2).ToString());
                        }
                        pCanshu = pReBar.LookupParameter("右分割线");
                        if (pCanshu != null)
                        {
                            pCanshu.Set(TGsGlobal.mTomm(L2).ToString());
                        }
                    }
                }
                minY = x;
            }

            //腰筋
            sbyte WaistSteel = 0;
            // Side bars default to none. Only a type-8 (single-row) cell changes that.
            sbyte WaistSteelType = 3;
            sbyte WaistSteelDiameter = 12;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelBeam.m_sWaistSteel, ref pCell, true) == true)
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        // The count is taken as an absolute value, so a negative number in the
                        // string still yields bars.
                        WaistSteel = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number);
                        WaistSteelType = TGsGlobal.WStates.Parameter.Steel.type;
                        WaistSteelDiameter = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            // The count is for both faces together, so half go on each side. An odd count drops
            // one bar, and a count of 1 gives none.
            int WaistSteelAN = WaistSteel / 2;
            if (WaistSteelAN > 0)
            {//腰筋专有点
                fDiamRebar = GetSteelDiam(WaistSteelDiameter, 3);
                pRebarBarType = GetRebarBarType(WaistSteelType, WaistSteelDiameter);
                // Vertical span between the lowest top row and the highest bottom row, with a
                // minimum of 0.1 m.
                float LQ = maxY - minY;
                if (LQ < .1f) { LQ = .1f; }
                z = 0.5f * (maxY + minY);
                //布置根数
                for (i = 0; i < WaistSteelAN; i++)
                {
                    x1 = -0.5f * OldL;
                    y1 = -0.5f * OldB + jgl_fl + fgt_d * .001f + .5f * fDiamRebar * .001f;
                    // Bars divide the span into count + 1 equal gaps. For example, 4 bars give 2
                    // per side, placed at 1/3 and 2/3 of the span above minY.
                    z1 = z - 0.5f * LQ + LQ / (WaistSteelAN + 1) * (i + 1);
                    x2 = 0.5f * OldL;
                    spawn_y = y1;
                    spawn_z = z1;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "腰筋", "腰筋");
                    // The second bar of each pair is the first one reflected across the beam
                    // centreline (y → −y), placing matching bars on both faces.
                    spawn_y = -spawn_y;
                    y1 = spawn_y;
                    pReBar = Create_reber_Byline(trans, x1, y1, z1, x2, spawn_y, spawn_z, pEle, trans.BasisY, m_activeUIDocument.Document, pRebarShape, pRebarBarType, null, null, "腰筋", "腰筋");
                }
            }
            //吊件布局  预埋吊桩
            FamilySymbol pFamSymbol;
            pFamSymbol = null;
            // A lifting insert symbol is looked up only when a type name is set. An empty or null
            // name means no inserts are placed.
            if (TEleSteelBeam.m_bHangerName != null && TEleSteelBeam.m_bHangerName.Length > 0)
            {
                pFamSymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeam.m_bHangerFamilyName, TEleSteelBeam.m_bHangerName);
            }
            // Every stored insert slot is cleared first. This runs even when no symbol is found,
            // so no slot keeps a reference to an insert deleted earlier by DelBuildInOnPrecast.
            for (i = 0; i < TEleSteelBeam.m_pMJ1s.Length; i++)
            {
                TEleSteelBeam.m_pMJ1s[i] = null;
            }
            if (pFamSymbol != null)
            {
                // Inserts sit 0.5 m in from each end, but never more than 40% of the length. For
                // example, a 1.0 m beam gives 0.4 m, so the inserts land at x = ±0.1.
                float do_e = 0.5f;
                if (do_e > 0.4f * OldL)
                {
                    do_e = 0.4f * OldL;
                }
                // Only the first two slots are filled, one near each end on the beam's centreline.
                TEleSteelBeam.m_pMJ1s[0] = AddBuildIn(trans, -0.5f * OldL + do_e, 0, 0, pFamSymbol, "吊件");
                TEleSteelBeam.m_pMJ1s[1] = AddBuildIn(trans, 0.5f * OldL - do_e, 0, 0, pFamSymbol, "吊件");
            }
        }

    }
}
