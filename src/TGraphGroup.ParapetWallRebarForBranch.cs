/*
 * Rebuilds the reinforcement and embedded parts of a precast parapet wall family instance. It
 * reads the wall size, deletes the steel and embedded items already on the wall, empties the
 * static slot arrays on TEleSteelParapetWall, and places lifting, demoulding and socket parts on
 * faces taken from the family geometry. It then reads three bar densities (vertical, horizontal,
 * tie), each falling back to a default. With those it creates the vertical bars, corner bars, an
 * optional centre bar, and the horizontal straight and hooked bars with tie bars level by level. A
 * few created elements are kept in the static arrays for other code to reach. The size lookup must
 * succeed before anything is deleted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data.Odbc;
using HtmlAgilityPack;

using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Visual;

using System.Windows;
using Autodesk.Revit;

using PrivoNiaTools;
using GsNetTools;
using GsNetObjects;
using PrivoNia;
using GsNetControlLibrary;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 3D

        public void SteelParapetWallForBranch(Element pEle)
        {
            // The cast throws if the element is not a FamilyInstance, so callers must pass a
            // family instance.
            FamilyInstance pFIns = (FamilyInstance)pEle;
            float width = 0.0f, height = 0.0f, thickness = 0.0f;
            // If the size lookup fails the method returns before deleting anything, so the
            // existing steel and embedded parts stay as they were.
            if (!TGsGlobal.States.GraphGroup.GetPreParapetWallSize(pFIns,
                ref thickness, ref height, ref width)) return;

            TLinkedList<Element> pWs = new TLinkedList<Element>();
            // DelSteelOnPrecast takes a list, so the single wall is wrapped in a one-item list,
            // which is cleared right after use.
            pWs.AddLast(pEle); DelSteelOnPrecast(pWs); pWs.Clear();
            DelBuildInOnPrecast(pEle);

            int i;
            Transform transform = pFIns.GetTransform();
            // Every slot is reset so no reference from an earlier wall survives. Slots this run
            // does not fill stay null, for example m_pM2s[4] to [7] when the wall is lower than
            // 0.9 m.
            for (i = 0; i < TEleSteelParapetWall.m_pTTs.Length; ++i)
                TEleSteelParapetWall.m_pTTs[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pM1s.Length; ++i)
                TEleSteelParapetWall.m_pM1s[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pM2s.Length; ++i)
                TEleSteelParapetWall.m_pM2s[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pM3s.Length; ++i)
                TEleSteelParapetWall.m_pM3s[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pVertSteels.Length; ++i)
                TEleSteelParapetWall.m_pVertSteels[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pHornSteels.Length; ++i)
                TEleSteelParapetWall.m_pHornSteels[i] = null;
            for (i = 0; i < TEleSteelParapetWall.m_pPullSteels.Length; ++i)
                TEleSteelParapetWall.m_pPullSteels[i] = null;

            FamilySymbol pFTmpS1 = null;
            // The support symbol is looked up only when a family name is set. If it stays null,
            // all lifting and demoulding parts below are skipped.
            if (TEleSteelParapetWall.m_bSupportFamilyName != null && TEleSteelParapetWall.m_bSupportFamilyName.Length > 0)
            {
                pFTmpS1 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel,
                    TEleSteelParapetWall.m_bSupportFamilyName, TEleSteelParapetWall.m_bSupportName);
            }
            FamilySymbol pFTmpS2 = null;
            // Same rule for the socket symbol: with no socket family name, no socket parts are
            // placed.
            if (TEleSteelParapetWall.m_bSocketFamilyName != null && TEleSteelParapetWall.m_bSocketFamilyName.Length > 0)
            {
                pFTmpS2 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel,
                    TEleSteelParapetWall.m_bSocketFamilyName, TEleSteelParapetWall.m_bSocketName);
            }

            Autodesk.Revit.DB.Face pTmpFace1, pTmpFace2, pTmpFace3 = null;
            pTmpFace2 = pTmpFace1 = null;
            // These values bound the face search. Along the wall they run from -width/2 to
            // +width/2, and vertically from 0 to height. length_c and width_c are reused later as
            // bar coordinates.
            float length_c = -0.06f;
            float width_c = 0.1f;
            float length_tb = -0.5f * width;
            float length_te = 0.5f * width;
            float width_tb = 0.0f;
            float width_te = height;
            // Up to three faces come back by ref. Any of them may stay null, and every placement
            // block below checks its face first.
            GetPrecastParapetWallFace(pEle, transform,
                length_tb, length_te, length_c, width_c, width_tb, width_te, ref pTmpFace1, ref pTmpFace2, ref pTmpFace3);
            XYZ transform_basis_x = transform.BasisX;
            // gap is one fifth of the width rounded to the nearest 50 mm, in metres. For width
            // 3.0: 3.0/5*1000/50 = 12, plus 0.5 truncates to 12, so gap = 0.6. For width 2.4: 9.6
            // + 0.5 = 10.1 truncates to 10, so gap = 0.5.
            float gap = ((int)(width / 5.0f * 1000 / 50 + 0.5f)) * 50 * 0.001f;

            // Four lifting parts go on the second face at the wall height, 0.020 in from the face.
            // They form two pairs 0.12 apart, each set in by gap from its end, mirrored about the
            // centre.
            if (pTmpFace2 != null && pFTmpS1 != null)
            {
                TEleSteelParapetWall.m_pM2s[0] = AddBuildIn(transform, -0.5f * width + gap,
                    0.020f, height, pTmpFace2, transform_basis_x, pFTmpS1, "吊装用埋件");
                TEleSteelParapetWall.m_pM2s[1] = AddBuildIn(transform, -0.5f * width + gap + 0.12f,
                    0.020f, height, pTmpFace2, transform_basis_x, pFTmpS1, "吊装用埋件");
                TEleSteelParapetWall.m_pM2s[2] = AddBuildIn(transform, 0.5f * width - gap,
                    0.020f, height, pTmpFace2, transform_basis_x, pFTmpS1, "吊装用埋件");
                TEleSteelParapetWall.m_pM2s[3] = AddBuildIn(transform, 0.5f * width - gap - 0.12f,
                    0.020f, height, pTmpFace2, transform_basis_x, pFTmpS1, "吊装用埋件");
            }

            if (pTmpFace3 != null && pFTmpS1 != null)
            {
                // Walls at least 0.9 m high get two rows of demoulding parts, at height - 0.3
                // (slots 4 to 7) and at 0.3 (slots 8 to 11). Lower walls get one row at mid-height
                // plus 0.01 in slots 8 to 11. For height 0.8 that row sits at 0.41.
                if (height >= 0.9f)
                {
                    TEleSteelParapetWall.m_pM2s[4] = AddBuildIn(transform, -0.5f * width + gap,
                        0.1f, height - 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[5] = AddBuildIn(transform, -0.5f * width + gap + 0.12f,
                        0.1f, height - 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[6] = AddBuildIn(transform, 0.5f * width - gap,
                        0.1f, height - 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[7] = AddBuildIn(transform, 0.5f * width - gap - 0.12f,
                        0.1f, height - 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");

                    TEleSteelParapetWall.m_pM2s[8] = AddBuildIn(transform, -0.5f * width + gap,
                        0.1f, 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[9] = AddBuildIn(transform, -0.5f * width + gap + 0.12f,
                        0.1f, 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[10] = AddBuildIn(transform, 0.5f * width - gap,
                        0.1f, 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[11] = AddBuildIn(transform, 0.5f * width - gap - 0.12f,
                        0.1f, 0.3f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                }
                else
                {
                    TEleSteelParapetWall.m_pM2s[8] = AddBuildIn(transform, -0.5f * width + gap,
                        0.1f, 0.5f * height + 0.01f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[9] = AddBuildIn(transform, -0.5f * width + gap + 0.12f,
                        0.1f, 0.5f * height + 0.01f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[10] = AddBuildIn(transform, 0.5f * width - gap,
                        0.1f, 0.5f * height + 0.01f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                    TEleSteelParapetWall.m_pM2s[11] = AddBuildIn(transform, 0.5f * width - gap - 0.12f,
                        0.1f, 0.5f * height + 0.01f, pTmpFace3, transform_basis_x, pFTmpS1, "脱模斜撑用埋件");
                }
            }

            // Each placed lifting or demoulding part gets its "h" parameter set to 0.1 m,
            // converted to feet. Empty slots are skipped.
            for (i = 0; i < TEleSteelParapetWall.m_pM2s.Length; ++i)
            {
                if (TEleSteelParapetWall.m_pM2s[i] != null)
                {
                    TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pM2s[i], "h",
                        PrivoNia.Utils.mToFeet(Convert.ToDouble(0.1f)));
                }
            }

            // The two sockets sit at fixed ±0.75 m whatever the width, 0.17 up (0.2 - 0.03), and
            // face -BasisX, unlike the other parts. Both parameters are given in metres and
            // converted to feet.
            if (pTmpFace3 != null && pFTmpS2 != null)
            {
                float labelOffset = 0.2f;
                TEleSteelParapetWall.m_pTTs[0] = AddBuildIn(transform, -0.75f, 0.1f, labelOffset - 0.03f,
                    pTmpFace3, -transform_basis_x, pFTmpS2, "套筒");
                TEleSteelParapetWall.m_pTTs[1] = AddBuildIn(transform, 0.75f, 0.1f, labelOffset - 0.03f,
                    pTmpFace3, -transform_basis_x, pFTmpS2, "套筒");
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[0], "上端延伸",
                    PrivoNia.Utils.mToFeet(Convert.ToDouble(0.03f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[0], "距离",
                    PrivoNia.Utils.mToFeet(Convert.ToDouble(0.14f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[1], "上端延伸",
                    PrivoNia.Utils.mToFeet(Convert.ToDouble(0.03f)));
                TGsGlobal.States.GraphGroup.ModEleProperty(TEleSteelParapetWall.m_pTTs[1], "距离",
                    PrivoNia.Utils.mToFeet(Convert.ToDouble(0.14f)));
            }

            // pTmpCell, pTmpCell1 and pCellIdx are shared by the three density lookups. Each
            // result is used only when that lookup succeeds, returns a cell, and the cell is of
            // type 9.
            short pCellIdx = 2;
            TCell pTmpCell = null, pTmpCell1 = null;
            short interval1 = 200;
            sbyte diameter1 = 8, type1 = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sVertSteel,
                ref pTmpCell, ref pTmpCell1, ref pCellIdx) && pTmpCell != null)
            {
                if (pTmpCell.GetCellType() == 9)
                {
                    // SizeToStates fills TGsGlobal.WStates.Parameter.Density, which is read
                    // straight after. The call must come before those three reads.
                    pTmpCell.SizeToStates();
                    diameter1 = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval1 = TGsGlobal.WStates.Parameter.Density.interval;
                    type1 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            // The vertical bars default to diameter 8, interval 200 and type 3 when the lookup
            // does not give a type 9 cell. The diam values are used as millimetres below, through
            // the factor 0.001.
            float diam1 = GetSteelDiam(diameter1, 3);

            // The horizontal bars default to diameter 8 at interval 150.
            short interval2 = 150;
            sbyte diameter2 = 8, type2 = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sHornSteel,
                ref pTmpCell, ref pTmpCell1, ref pCellIdx) && pTmpCell != null)
            {
                if (pTmpCell.GetCellType() == 9)
                {
                    pTmpCell.SizeToStates();
                    diameter2 = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval2 = TGsGlobal.WStates.Parameter.Density.interval;
                    type2 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float diam2 = GetSteelDiam(diameter2, 3);

            // The tie bars default to diameter 6 at interval 600.
            short interval3 = 600;
            sbyte diameter3 = 6, type3 = 3;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelParapetWall.m_sPullSteel,
                ref pTmpCell, ref pTmpCell1, ref pCellIdx) && pTmpCell != null)
            {
                if (pTmpCell.GetCellType() == 9)
                {
                    pTmpCell.SizeToStates();
                    diameter3 = TGsGlobal.WStates.Parameter.Density.diameter;
                    interval3 = TGsGlobal.WStates.Parameter.Density.interval;
                    type3 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            float diam3 = GetSteelDiam(diameter3, 3);

            // Shape "01" is used for every straight bar made by Create_reber_Byline below.
            RebarShape pRebarShape1 = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            float pTmpLength = 0.0f;
            // The vertical bars run from 0.02 to height - 0.02. length1 and length2 are the two
            // bar layers at -0.035 and 0.07, each moved inward by half the vertical and half the
            // horizontal bar diameter. With both diameters 8: length1 = -0.027 and length2 =
            // 0.062.
            float height1 = 0.02f;
            float height2 = height - 0.02f;
            float length1 = -0.035f + diam1 * 0.001f / 2.0f + diam2 * 0.001f / 2.0f;
            float length2 = 0.07f - diam1 * 0.001f / 2.0f - diam2 * 0.001f / 2.0f;
            //垂直梯子筋
            //左边上侧
            pTmpLength = width - 0.58f - 0.05f;
            // The count is the clear span width - 0.63 divided by the interval and truncated, with
            // at least one bar. The -0.001 drops a bar when the span divides exactly. For width
            // 3.0 at 200: 2.37/0.2 = 11.85, so 11 bars. For width 2.63: 10 - 0.001 gives 9.
            int nvertSteels = (int)(pTmpLength / (float)(interval1 * 0.001f) - 0.001f);
            if (nvertSteels < 1) nvertSteels = 1;
            RebarBarType pBarType1 = GetRebarBarType(type1, diameter1);
            Rebar pRebar1 = null, pRebar2 = null, pRebar3 = null;
            // Bar positions are centred on 0, one interval apart, running from the positive end
            // down. Eleven bars at 0.2 give 1.0, 0.8, … -1.0. Each position gets one bar in each
            // layer, and the returned rebars are not kept.
            for (i = 0; i < nvertSteels; ++i)
            {
                length_c = length_tb = 0.5f * (nvertSteels - 1) * interval1 * 0.001f -
                    i * interval1 * 0.001f;
                pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                    transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                    null, null, "垂直分布筋", "1");
                pRebar2 = Create_reber_Byline(transform, length_c, length2, height1, length_tb, length2, height2, pEle,
                    transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                    null, null, "垂直分布筋", "1");
            }

            //角筋
            //跟侧(竖)
            length_c = length_tb = 0.5f * width - 0.29f - 0.025f;
            // Corner bars at ±(width/2 - 0.315) get both layers. Only the inner-layer bar on the
            // positive side is stored in m_pVertSteels[0].
            pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");
            pRebar2 = Create_reber_Byline(transform, length_c, length2, height1, length_tb, length2, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");
            TEleSteelParapetWall.m_pVertSteels[0] = pRebar2;
            //左边下侧
            length_c = length_tb = -0.5f * width + 0.29f + 0.025f;
            pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");
            pRebar2 = Create_reber_Byline(transform, length_c, length2, height1, length_tb, length2, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");

            //左边上侧
            length_c = length_tb = 0.5f * width - 0.025f;
            // The four edge positions, ±(width/2 - 0.025) and ±(width/2 - 0.17), each get one bar,
            // in the length1 layer only.
            pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");
            length_c = length_tb = 0.5f * width - 0.025f - 0.145f;
            pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");
            length_c = length_tb = -0.5f * width + 0.025f;
            pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");
            length_c = length_tb = -0.5f * width + 0.025f + 0.145f;
            pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pBarType1,
                null, null, "垂直分布筋", "1");

            //门形梯子筋
            if (width >= 2.0f)
            {
                // The centre bar always uses diameter 20 with the vertical bar type. It runs from
                // 0.40 below the top to 0.14 above it, offset 0.02, and is stored in
                // m_pVertSteels[1].
                RebarBarType pTmpBarType = GetRebarBarType(type1, 20);
                length_c = length_tb = 0.0f;
                // Setting length1, length2, height1 and height2 here is safe because all four are
                // reassigned before the horizontal bars use them.
                length1 = length2 = 0.02f;
                height1 = height - 0.40f;
                height2 = height + 0.14f;
                pRebar1 = Create_reber_Byline(transform, length_c, length1, height1, length_tb, length1, height2, pEle,
                    transform.BasisY, m_activeUIDocument.Document, pRebarShape1, pTmpBarType, null, null,
                    "垂直分布筋", "5");//KOUZI
                TEleSteelParapetWall.m_pVertSteels[1] = pRebar1;
            }

            //水平梯子筋
            length_c = -0.5f * width + 0.09f;
            length_tb = 0.5f * width - 0.09f;
            length1 = -0.035f;
            length2 = 0.07f;
            float pTmpLength1 = height - 0.07f;
            // The horizontal levels cover height - 0.07. The count is truncated in the same way as
            // the vertical bars, with at least one.
            int nhornSteels = (int)(pTmpLength1 / (float)(interval2 * 0.001f) - 0.001f);
            if (nhornSteels < 1) nhornSteels = 1;
            float[] horn_intervals = new float[nhornSteels + 1];
            // horn_intervals[0] is half of what is left after nhornSteels - 1 full intervals, so
            // the remainder is split between the two end spaces. For height 0.9 at 150: 0.83/0.15
            // gives 5, and [0] = 0.5*(0.83 - 0.6) = 0.115.
            horn_intervals[0] = 0.5f * (pTmpLength1 - interval2 * 0.001f * (nhornSteels - 1));
            // When the remainder is half an interval or less, it is folded into one space of twice
            // that size and one level is dropped. Slots 1 to nhornSteels then all hold a full
            // interval.
            if (horn_intervals[0] <= 0.5f * interval2 * 0.001f)
            {
                horn_intervals[0] *= 2.0f;
                nhornSteels -= 1;
                for (i = 1; i < nhornSteels - 1 + 2; ++i)
                {
                    horn_intervals[i] = interval2 * 0.001f;
                }
            }
            else
            {
                // Otherwise slot 1 repeats the end space and slots 2 to nhornSteels hold full
                // intervals. For height 0.9 that is 0.115, 0.115, then four times 0.15, adding up
                // to 0.83.
                horn_intervals[1] = horn_intervals[0];
                for (i = 2; i < nhornSteels - 1 + 2; ++i)
                {
                    horn_intervals[i] = interval2 * 0.001f;
                }
            }
            // The lowest loop level sits at 0.035 + horn_intervals[0]. When that space is within
            // 20 mm of 0.135, 5 mm is moved between slots 0 and 1, away from 0.135, and the total
            // stays the same. With [0] = 0.14: 0.175 > 0.170, so [0] becomes 0.145 and [1] becomes
            // 0.135.
            if (nhornSteels > 1 && Math.Abs(0.135f - horn_intervals[0]) < 0.02)
            {
                if (0.035f + horn_intervals[0] > 0.170f)
                {
                    horn_intervals[0] += 0.005f;
                    horn_intervals[1] -= 0.005f;
                }
                else
                {
                    horn_intervals[0] -= 0.005f;
                    horn_intervals[1] += 0.005f;
                }
            }

            RebarBarType pTmpBarType2 = GetRebarBarType(type2, diameter2);
            List<XYZ> pPoints = new System.Collections.Generic.List<XYZ>();
            double x = 0.0, y = 0.0, z = 0.0;
            bool bn1 = true;
            float q1 = interval3 * 0.001f, q2 = 0.0f;
            // pull_y and pull_z place the tie bars at 0.035 and 0.075, each plus half the
            // horizontal bar diameter.
            float pull_y = 0.035f + diam2 * 0.001f / 2.0f;
            float pull_z = 0.075f + diam2 * 0.001f / 2.0f;
            // pTmpLength2 is half the span left over beyond the vertical bar group. For width 3.0
            // with 11 bars at 0.2: (2.37 - 2.0)/2 = 0.185.
            float pTmpLength2 = (pTmpLength - (nvertSteels - 1) * 0.001f * interval1) / 2.0f;
            RebarBarType pPullsType = GetRebarBarType(type3, diameter3);
            bool bright = false;
            // The top straight horizontal bar sits 0.035 below the top, 0.02 in from each end, in
            // the -0.035 layer. It is stored in m_pHornSteels[1].
            height1 = height2 = height - 0.035f;
            pRebar3 = Create_reber_Byline(transform, -0.5f * width + 0.020f, length1, height1,
                0.5f * width - 0.02f, length1, height1, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1,
                pTmpBarType2, null, null, "水平分布筋", "3");//第3根边上
            TEleSteelParapetWall.m_pHornSteels[1] = pRebar3;
            // The hooked bar is four points in the 0.07 layer: 0.12 below the level at one end, up
            // to the level, across to the other end, then 0.12 down. UserToDevice turns the
            // in-plane and height values into the x, y, z given to XYZ.
            UserToDevice(length_c, length2, ref x, ref y);
            UserToDevice(height2 - 0.12f, ref z);
            pPoints.Add(new XYZ(x, y, z));
            UserToDevice(height2, ref z);
            pPoints.Add(new XYZ(x, y, z));
            UserToDevice(length_tb, length2, ref x, ref y);
            pPoints.Add(new XYZ(x, y, z));
            UserToDevice(height2 - 0.12f, ref z);
            pPoints.Add(new XYZ(x, y, z));
            pRebar1 = Create_reber_Bylines(transform, pPoints, pEle, m_activeUIDocument.Document, pTmpBarType2,
                "水平分布筋", "2");//钩筋
            // pPoints is reused for every hooked bar, so it has to be cleared after each one.
            pPoints.Clear();
            Draw3DWallPullSteelForMaxInterval(transform, height2, pull_y, pull_z, pTmpLength2,
                nvertSteels, q1, diam1, interval1,
                diam2, diam3, pEle, pRebarShape1, pPullsType, "拉筋", "6", 5,
                false, 0, true, -2, 0.0f);
            // The loop walks down from slot nhornSteels to slot 1, lowering height2 by each space.
            // It ends at 0.035 + horn_intervals[0], above the bottom bar at 0.05.
            for (i = nhornSteels - 1 + 2 - 1; i > 0; --i)
            {
                height1 = height2 = height2 - horn_intervals[i];
                pRebar3 = Create_reber_Byline(transform, -0.5f * width + 0.020f, length1, height1,
                    0.5f * width - 0.02f, length1, height1, pEle,
                    transform.BasisY, m_activeUIDocument.Document, pRebarShape1,
                    pTmpBarType2, null, null, "水平分布筋", "3");//第3根边上
                UserToDevice(length_c, length2, ref x, ref y);
                UserToDevice(height2 - 0.12f, ref z);
                pPoints.Add(new XYZ(x, y, z));
                UserToDevice(height2, ref z);
                pPoints.Add(new XYZ(x, y, z));
                UserToDevice(length_tb, length2, ref x, ref y);
                pPoints.Add(new XYZ(x, y, z));
                UserToDevice(height2 - 0.12f, ref z);
                pPoints.Add(new XYZ(x, y, z));
                pRebar1 = Create_reber_Bylines(transform, pPoints, pEle, m_activeUIDocument.Document, pTmpBarType2,
                    "水平分布筋", "2");//钩筋
                pPoints.Clear();
                // Ties go on the second level below the top, and after that on every level that
                // follows a skipped one, since bn1 is false after a skip. With the default 150 and
                // 600 that gives every other level, and the q2 > q1 test does not trigger. bright
                // flips on each tied level.
                if ((i == nhornSteels - 1 + 2 - 2) ||
                    (q2 + 0.001f * interval2 > q1 + 0.001f) || (!bn1))
                {
                    Draw3DWallPullSteelForMaxInterval(transform, height2, pull_y, pull_z, pTmpLength2,
                        nvertSteels, q1, diam1, interval1,
                        diam2, diam3, pEle, pRebarShape1, pPullsType, "拉筋", "6", 5,
                        false, -1, bright, -2, 0.0f);
                    if (bright) bright = false;
                    else bright = true;
                    q2 = 0.0f; bn1 = true;
                }
                else bn1 = false;
                // q2 adds up the height since the last tied level. It is reset to 0 whenever ties
                // are placed, before this step adds the current interval.
                q2 += 0.001f * interval2;
            }

            // The bottom level is fixed at 0.05, and its hooks turn upward (+0.12) instead of
            // downward.
            height1 = height2 = 0.05f;
            pRebar3 = Create_reber_Byline(transform, -0.5f * width + 0.020f, length1, height1,
                0.5f * width - 0.02f, length1, height1, pEle,
                transform.BasisY, m_activeUIDocument.Document, pRebarShape1,
                pTmpBarType2, null, null, "水平分布筋", "3");//第3根边上
            UserToDevice(length_c, length2, ref x, ref y);
            UserToDevice(height2 + 0.12f, ref z);
            pPoints.Add(new XYZ(x, y, z));
            UserToDevice(height2, ref z);
            pPoints.Add(new XYZ(x, y, z));
            UserToDevice(length_tb, length2, ref x, ref y);
            pPoints.Add(new XYZ(x, y, z));
            UserToDevice(height2 + 0.12f, ref z);
            pPoints.Add(new XYZ(x, y, z));
            pRebar1 = Create_reber_Bylines(transform, pPoints, pEle, m_activeUIDocument.Document, pTmpBarType2,
                "水平分布筋", "2");//钩筋
            pPoints.Clear();
            // m_pHornSteels[0] holds the bottom hooked bar, while slot 1 holds the top straight
            // bar.
            TEleSteelParapetWall.m_pHornSteels[0] = pRebar1;
            // The bottom level always gets ties, with the same arguments as the tied loop levels
            // except that bright is fixed to true.
            Draw3DWallPullSteelForMaxInterval(transform, height2, pull_y, pull_z, pTmpLength2,
                nvertSteels, q1, diam1, interval1,
                diam2, diam3, pEle, pRebarShape1, pPullsType, "拉筋", "6", 5,
                false, -1, true, -2, 0.0f);
        }
        #endregion
    }
}
