/*
 * Creates the reinforcing bars around wall openings in a Revit family instance, and runs the full
 * drawing set for a precast wall with two openings. The four SteelWindow methods each take an
 * opening band as X and Z ranges plus the wall thickness. Each lays out bar positions on a 0.2
 * step and creates bars through Create_reber_Byline, Create_reber_Bylines or
 * Draw3DWallPullSteelForMaxInterval. Some also store chosen bars in the static
 * TEleSteelWall.m_pDownWindowSteels slots, or the last tie height in TEleSteelWall.m_fHornZ.
 * PreWallWorkDrawForTwoHole checks the instance and orders the two holes left to right. It then
 * sets text and dimension defaults and calls the view, schedule and section routines in a fixed
 * order. Each section that succeeds gets a number, and these numbers go to the final sheet step.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

using PrivoNiaTools;
using GsNetTools;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;
using Microsoft.Win32;
using System.Data.SQLite;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Draws pairs of straight bars along X, one bar on each face of the wall, at every level
        /// of the band except its bottom edge. The bars run from fX1 minus fLeftStretchLen to fX2
        /// plus fRightStretchLen, so the stretch lengths let them run past the opening into the
        /// wall. One bar is kept in m_pDownWindowSteels[4].
        /// </summary>
        public void SteelWindowMidForHorn(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2, float fLeftStretchLen = 0, float fRightStretchLen = 0)
        {
            FamilyInstance inst = (FamilyInstance)pEle;
            float fWid = fWallB;
            float fLen;
            float fHig = fZ2 - fZ1;
            fLen = fX2 - fX1;
            // A band narrower or lower than 0.01 yields no bars; both checks come before any
            // document work.
            if (fLen < 0.01f)
                return;
            if (fHig < 0.01f)
                return;
            float fCenX = 0.5f * (fX1 + fX2);
            float fMinZ = fZ1;
            Rebar tmpRebar;
            float fRebarCY, fRebarCY2;
            int i;
            Transform trans = inst.GetTransform();
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            float fDist = TEleSteelWall.m_fDistToEdge;
            //水平分布筋
            //暗柱加强筋
            short sInterval;
            sbyte iType;
            sbyte eDiam, iDiam = 0;
            TCell pCell = null;
            iType = 8;
            // fAColWallSize is a bar diameter, read later with a 0.001 scale, and it shifts the
            // face bars outward by half its value.
            float fAColWallSize = GetSteelDiam(iType, 3);
            eDiam = 16;
            // The m_sAColSteel setting is parsed into a cell. Only a type-8 cell updates eDiam,
            // from the shared steel parameters; otherwise eDiam stays 16.
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        SteelType stType = TGsGlobal.WStates.Parameter.Steel.type;
                        eDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(eDiam, 3);
            //水平筋
            float fRebarSpace;
            sInterval = 200;
            iType = 8;
            iDiam = 3;
            float fRebarD = GetSteelDiam(iType, 3);
            eDiam = 6;
            float fRebarEPT = GetSteelDiam(eDiam, 3);
            int itmpNum;
            float fLengthISectNum = fHig;
            // Counts the 0.2 steps that fit in the height, with 0.001 taken off so an exact
            // multiple is not rounded up, and at least one is kept. For a height of 1.0 this gives
            // (int)(4.999) = 4.
            itmpNum = (int)(fLengthISectNum / (sInterval * 0.001f) - 0.001f);
            if (itmpNum < 1)
                itmpNum = 1;
            float[] fLengthISect;
            fLengthISect = new float[itmpNum + 1];
            // Half of what is left after itmpNum-1 full steps becomes the top margin. For a height
            // of 1.0 with itmpNum 4 this is 0.5 × (1.0 − 0.6) = 0.2.
            fLengthISect[0] = 0.5f * (fLengthISectNum - sInterval * 0.001f * (itmpNum - 1));
            // This branch is only reached for low bands where the count was clamped to 1. For a
            // height of 0.15 the margin 0.075 is doubled to 0.15 and the count drops to 0, so the
            // loop below draws no bars. In both branches the entries 0..itmpNum sum to the full
            // height.
            if (fLengthISect[0] <= 0.5f * sInterval * 0.001f)
            {
                fLengthISect[0] *= 2;
                itmpNum--;
                for (i = 1; i < itmpNum - 1 + 2; i++)
                    fLengthISect[i] = sInterval * 0.001f;
            }
            else
            {
                // The second step repeats the margin, and the rest are full steps. For a height of
                // 1.1: itmpNum 5 and steps [0.15, 0.15, 0.2, 0.2, 0.2, 0.2], which total 1.1.
                fLengthISect[1] = fLengthISect[0];
                for (i = 2; i < itmpNum - 1 + 2; i++)
                    fLengthISect[i] = sInterval * 0.001f;
            }
            float fzhongXian = 0;
            fRebarSpace = fzhongXian;
            RebarBarType tmpRebarBarType = GetRebarBarType(iDiam, 10);
            RebarBarType drzRebarBarType = GetRebarBarType(iDiam, iType);
            {
                // The two face offsets are mirror images about the wall centre line at 0. Each
                // sits 0.035 in from a face, pushed out by half of each of the two diameters.
                // fRebarCY2 − fRebarCY is fWid − 0.07 plus both diameters scaled by 0.001.
                fRebarCY = fzhongXian - 0.5f * fWid + 0.035f - 0.5f * fAColWallSize * 0.001f
                    - 0.5f * fRebarD * 0.001f;
                fRebarCY2 = fzhongXian + 0.5f * fWid - 0.035f + 0.5f * fAColWallSize * 0.001f
                    + 0.5f * fRebarD * 0.001f;
                // Levels are reached by stepping down from the top of the band (fZ1 + height) by
                // each step in turn.
                fRebarSpace = fMinZ + fHig;
                // The loop runs itmpNum times and leaves out the final step, so no bar is placed
                // at fZ1. For a height of 1.0 the levels are 0.8, 0.6, 0.4 and 0.2 above fZ1.
                for (i = 0; i < itmpNum - 1 + 2 - 1; i++)
                {
                    fRebarSpace -= fLengthISect[i];
                        tmpRebar = Create_reber_Byline(trans, fCenX
                            - 0.5f * fLen - fLeftStretchLen, fRebarCY, fRebarSpace,
                        fCenX + 0.5f * fLen + fRightStretchLen, fRebarCY, fRebarSpace, pEle, trans.BasisY,
                        m_activeUIDocument.Document, shape, drzRebarBarType, null, null, "水平分布筋", "3bM");
                    // The index (itmpNum + 1) × 2 / 3 − 1 uses integer division. With itmpNum 4
                    // this is 10 / 3 − 1 = 2, the third level down. The stored bar is the one on
                    // the fRebarCY face, because the assignment comes before the second bar is
                    // created.
                    if (i == (itmpNum - 1 + 2) * 2 / 3 - 1)
                        TEleSteelWall.m_pDownWindowSteels[4] = tmpRebar;
                        tmpRebar = Create_reber_Byline(trans, fCenX
                            - 0.5f * fLen - fLeftStretchLen, fRebarCY2, fRebarSpace,
                        fCenX + 0.5f * fLen + fRightStretchLen, fRebarCY2, fRebarSpace, pEle, trans.BasisY,
                        m_activeUIDocument.Document, shape, drzRebarBarType, null, null, "水平分布筋", "3bM");
                }
            }
        }

        /// <summary>
        /// Places ties across the band through Draw3DWallPullSteelForMaxInterval, on every other
        /// level of the same vertical step scheme as the Horn methods. The X positions go in as a
        /// list of gaps between nodes. m_fHornZ ends up holding the height of the last ties drawn.
        /// </summary>
        public void SteelWindowMidForPull(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2)
        {
            FamilyInstance inst = (FamilyInstance)pEle;
            float fWid = fWallB;
            float fLen;
            float fHig = fZ2 - fZ1;
            fLen = fX2 - fX1;
            if (fLen < 0.01f)
                return;
            if (fHig < 0.01f)
                return;
            float fCenX = 0.5f * (fX1 + fX2);
            float fMinZ = fZ1;
            int i;
            int itmpNum;
            Transform trans = inst.GetTransform();
            float fDist = TEleSteelWall.m_fDistToEdge;
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            TCell pCell = null;
            //暗柱加强筋
            short sInterval;
            sbyte iType;
            sbyte eDiam;
            sInterval = 200;
            iType = 8;
            float fAColWallSize = GetSteelDiam(iType, 3);
            eDiam = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        SteelType stType = TGsGlobal.WStates.Parameter.Steel.type;
                        eDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(eDiam, 3);
            //水平筋
            short sInterval2;
            int itmpDianNum;
            float fDistISect;
            {
                sInterval2 = sInterval;
                // Counts the 0.2 X nodes that fit in the width. For fX1 0 and fX2 1.0 this is 4.
                itmpDianNum = (int)(fLen / (0.001f * sInterval2) - 0.001f);
                float[] fLengthISect2 = new float[itmpDianNum + 1 + 2];
                int jsj = 0;
                float fDistCur = fX1;
                fCenX = 0.5f * (fX1 + fX2);
                // fLengthISect2 holds gaps, not positions: a leading 0, then the gap from fX1 to
                // each node centred on fCenX, then the gap to fX2. The array has room for
                // itmpDianNum + 3 entries.
                fLengthISect2[jsj] = 0;
                jsj++;
                for (i = 0; i < itmpDianNum; i++)
                {
                    // Nodes are symmetric about fCenX. For width 1.0 they sit at 0.2, 0.4, 0.6 and
                    // 0.8, so the gaps are [0, 0.2, 0.2, 0.2, 0.2, 0.2] and jsj ends at 6.
                    fDistISect = fCenX - 0.5f * (itmpDianNum - 1) * 0.001f * sInterval2
                        + 0.001f * sInterval2 * i;
                    fLengthISect2[jsj] = fDistISect - fDistCur;
                    jsj++;
                    fDistCur = fDistISect;
                }
                fDistISect = fX2;
                fLengthISect2[jsj] = fDistISect - fDistCur;
                jsj++;
                // The node count is changed to about half the gap count, rounded. For jsj 6 this
                // is (int)(3.6) = 3. It is passed together with jsj and the gaps.
                itmpDianNum = (int)(0.5f * jsj + 0.6); //固定是拉筋
                sbyte iType2 = 8;
                sbyte iDiam2 = 3;
                float fRebarD = GetSteelDiam(iType2, iDiam2);
                short sUDInterval = 200;
                short sInterval1 = 600;
                sbyte iType3 = 6;
                sbyte iDiam3 = 3;
                float fRebarEPT = GetSteelDiam(iType3, iDiam3);
                float fLengthISectNum2 = fHig;
                // The vertical levels use the same count, margin and step rule as the Horn
                // methods, with sUDInterval as the step.
                itmpNum = (int)(fLengthISectNum2 / (sUDInterval * 0.001f) - 0.001f);
                if (itmpNum < 1)
                    itmpNum = 1;
                float[] fLengthISect;
                fLengthISect = new float[itmpNum + 1];
                fLengthISect[0] = 0.5f * (fLengthISectNum2 - sUDInterval * 0.001f * (itmpNum - 1));
                if (fLengthISect[0] <= 0.5f * sUDInterval * 0.001f)
                {
                    fLengthISect[0] *= 2;
                    itmpNum--;
                    for (i = 1; i < itmpNum - 1 + 2; i++)
                        fLengthISect[i] = sUDInterval * 0.001f;
                }
                else
                {
                    fLengthISect[1] = fLengthISect[0];
                    for (i = 2; i < itmpNum - 1 + 2; i++)
                        fLengthISect[i] = sUDInterval * 0.001f;
                }
                float fValue1 = sInterval1 * 0.001f;
                float fVal = 0;
                float fRebarSpace = 0;
                RebarBarType tmpRebarBarType = GetRebarBarType(iDiam2, 10);
                RebarBarType HrzRebarBarType = GetRebarBarType(iDiam2, iType2);
                RebarBarType tRebarBarType = GetRebarBarType(iDiam3, iType3);
                float fLeftCX = fX1;
                float fRightCX = fX2;
                fRebarSpace = fMinZ + fHig;
                // m_fHornZ starts at the top of the band, in case no ties are drawn.
                TEleSteelWall.m_fHornZ = fRebarSpace;
                // fPushY equals the spacing between the two face layers in the Horn methods:
                // fWallB − 0.07 plus the two diameters scaled by 0.001.
                float fPushY = fWallB - 0.07f + fAColWallSize * 0.001f
                    + fRebarD * 0.001f;
                bool bShow = true;
                for (i = 0; i < itmpNum - 1 + 2 - 1; i++)
                {
                    fRebarSpace -= fLengthISect[i];
                    // bShow starts true, so i = 0 skips drawing and clears bShow; i = 1 then
                    // draws. After that the !bShow test fires on every other level, giving ties at
                    // i = 1, 3, 5 and so on. For a height of 1.0 these are 0.6 and 0.2 above fZ1.
                    if (i == 1 || fVal + 0.001f * sUDInterval > fValue1 + 0.001f || !bShow)
                    {
                        Draw3DWallPullSteelForMaxInterval(fLeftCX, fRightCX, trans, fRebarSpace, fPushY, jsj, itmpDianNum, fLengthISect2, fValue1, fAColWallSize, sInterval2,
                           fRebarD, fRebarEPT, pEle, shape, tRebarBarType, "拉筋", "3L", 5);
                        TEleSteelWall.m_fHornZ = fRebarSpace;
                        fVal = 0;
                        bShow = true;
                    }
                    else
                        bShow = false;
                        // This increment sits outside the else and runs on every pass, so after a
                        // draw fVal restarts at one step.
                        fVal += 0.001f * sUDInterval;
                }
                // i now equals itmpNum, so the last step takes the height to fZ1. No ties are
                // drawn at that level.
                fRebarSpace -= fLengthISect[i];
                fVal += fLengthISect[i];
            }
        }

        /// <summary>
        /// Draws pairs of vertical bars, one on each face, spaced 0.2 along X and centred in the
        /// span. Each bar runs up from fZ1 and is cranked 0.03 toward the wall centre near fZ2. The
        /// second bar of the first column is kept in m_pDownWindowSteels[9].
        /// </summary>
        public void SteelWindowUpForVert(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2)
        {
            FamilyInstance inst = (FamilyInstance)pEle;
            float fWid = fWallB;
            float fLen;
            float fHig = fZ2 - fZ1;
            fLen = fX2 - fX1;
            if (fLen < 0.01f)
                return;
            if (fHig < 0.01f)
                return;
            float fCenX = 0.5f * (fX1 + fX2);
            Rebar tmpRebar;
            int i, j;
            Transform trans = inst.GetTransform();
            float fDist = TEleSteelWall.m_fDistToEdge;
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            TCell pCell = null;
            //暗柱加强筋
            short sInterval;
            sbyte iType;
            sbyte eDiam, iDiam = 0;
            sInterval = 200;
            iType = 8;
            iDiam = 3;
            GetSteelDiam(iType, 3);
            eDiam = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        SteelType stType = TGsGlobal.WStates.Parameter.Steel.type;
                        eDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(eDiam, 3);
            //垂直筋
            int itmpNum;
            float fLengthISectNum = fLen;
            // No minimum is applied here, so a span shorter than about 0.2 gives a count of 0 and
            // no bars.
            itmpNum = (int)(fLengthISectNum / (sInterval * 0.001f) - 0.001f);
            float fRebarSpace;
            // The two faces sit at ±0.5 × fRebarVertCY, that is 0.035 in from each face of a wall
            // fWallB thick.
            float fRebarVertCY = fWallB - 0.07f;
            RebarBarType tmpRebarBarType = GetRebarBarType(iDiam, iType);
            List<XYZ> pts = new List<XYZ>();
            double ftmpX = 0;
            double ftmpXL, ftmpYL;
            double ftmpYH = ftmpX;
            ftmpYL = ftmpX;
            ftmpXL = ftmpX;
            for (i = 0; i < itmpNum; i++)
            {
                //生成准备
                fRebarSpace = fCenX - 0.5f * (itmpNum - 1) * 0.001f * sInterval
                    + 0.001f * sInterval * i;
                // Each UserToDevice call fills the ref values in place. The XY pair stays set
                // while the Z overload is called again, so each point mixes the latest XY with the
                // latest Z.
                UserToDevice(fRebarSpace, 0.5f * fRebarVertCY, ref ftmpXL, ref ftmpYL);
                UserToDevice(fZ1, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                // The straight leg stops 0.25 below fZ2. The bar then shifts 0.03 inward by fZ2 −
                // 0.15 and runs straight to fZ2.
                UserToDevice(fZ2 - 0.25f, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                UserToDevice(fRebarSpace, 0.5f * fRebarVertCY - 0.03f, ref ftmpXL, ref ftmpYL);
                UserToDevice(fZ2 - 0.15f, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                UserToDevice(fZ2, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                //第一根垂直筋
                tmpRebar = Create_reber_Bylines
                    (trans, pts, pEle, m_activeUIDocument.Document, tmpRebarBarType, "垂直分布筋", "3cU");
                // The point list is reused, so it must be cleared before the next bar. Otherwise
                // the next bar would carry all eight points.
                pts.Clear();
                // Mirror of the first bar on the negative face. Here the crank is +0.03, which
                // also points toward the centre line.
                UserToDevice(fRebarSpace, -0.5f * fRebarVertCY, ref ftmpXL, ref ftmpYL);
                UserToDevice(fZ1, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                UserToDevice(fZ2 - 0.25f, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                UserToDevice(fRebarSpace, -0.5f * fRebarVertCY + 0.03f, ref ftmpXL, ref ftmpYL);
                UserToDevice(fZ2 - 0.15f, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                UserToDevice(fZ2, ref ftmpYH);
                pts.Add(new XYZ(ftmpXL, ftmpYL, ftmpYH));
                tmpRebar = Create_reber_Bylines
                    (trans, pts, pEle, m_activeUIDocument.Document, tmpRebarBarType, "垂直分布筋", "3cU");
                pts.Clear();
                // Only the first column's negative-face bar is kept, because tmpRebar is
                // overwritten for every bar.
                if (i == 0)
                    TEleSteelWall.m_pDownWindowSteels[9] = tmpRebar;
            }
        }

        /// <summary>
        /// Works like SteelWindowMidForHorn, but after the loop it also draws a pair at the last
        /// level, which is fZ1 because the steps sum to the height. So this method always draws at
        /// least that bottom pair, and the bottom bar on the fRebarCY2 face goes to
        /// m_pDownWindowSteels[7]. Marks here are 3bU instead of 3bM.
        /// </summary>
        public void SteelWindowUpForHorn(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2, float fLeftStretchLen = 0, float fRightStretchLen = 0)
        {
            FamilyInstance inst = (FamilyInstance)pEle;
            float fWid = fWallB;
            float fLen;
            float fHig = fZ2 - fZ1;
            fLen = fX2 - fX1;
            if (fLen < 0.01f)
                return;
            if (fHig < 0.01f)
                return;
            float fCenX = 0.5f * (fX1 + fX2);
            float fMinZ = fZ1;
            Rebar tmpRebar;
            float fRebarCY, fRebarCY2;
            int i;
            Transform trans = inst.GetTransform();
            float fDist = TEleSteelWall.m_fDistToEdge;
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            //水平分布筋
            //暗柱加强筋
            TCell pCell = null;
            short sInterval;
            sbyte iType;
            sbyte eDiam, iDiam = 0;
            sInterval = 200;
            iType = 8;
            iDiam = 3;
            float fAColWallSize = GetSteelDiam(iType, iDiam);
            eDiam = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        SteelType stType = TGsGlobal.WStates.Parameter.Steel.type;
                        eDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(eDiam, 3);
            //水平筋
            float fRebarSpace;
            sInterval = 200;
            iType = 8;
            iDiam = 3;
            float fRebarD = GetSteelDiam(iType, iDiam);
            eDiam = 6;
            float fRebarEPT = GetSteelDiam(eDiam, iDiam);
            int itmpNum;
            float fLengthISectNum = fHig;
            itmpNum = (int)(fLengthISectNum / (sInterval * 0.001f) - 0.001f);
            if (itmpNum < 1)
                itmpNum = 1;
            float[] fLengthISect;
            fLengthISect = new float[itmpNum + 1];
            fLengthISect[0] = 0.5f * (fLengthISectNum - sInterval * 0.001f * (itmpNum - 1));
            if (fLengthISect[0] <= 0.5f * sInterval * 0.001f)
            {
                fLengthISect[0] *= 2;
                itmpNum--;
                for (i = 1; i < itmpNum - 1 + 2; i++)
                    fLengthISect[i] = sInterval * 0.001f;
            }
            else
            {
                fLengthISect[1] = fLengthISect[0];
                for (i = 2; i < itmpNum - 1 + 2; i++)
                    fLengthISect[i] = sInterval * 0.001f;
            }
            float fzhongXian = 0;
            fRebarSpace = fzhongXian;
            RebarBarType tmpRebarBarType = GetRebarBarType(iDiam, 10);
            RebarBarType drzRebarBarType = GetRebarBarType(iDiam, iType);
            {
                fRebarCY = fzhongXian - 0.5f * fWid + 0.035f - 0.5f * fAColWallSize * 0.001f
                    - 0.5f * fRebarD * 0.001f;
                fRebarCY2 = fzhongXian + 0.5f * fWid - 0.035f + 0.5f * fAColWallSize * 0.001f
                    + 0.5f * fRebarD * 0.001f;
                fRebarSpace = fMinZ + fHig;
                // For a height of 1.0 the loop draws at 0.8, 0.6, 0.4 and 0.2 above fZ1, and the
                // pair after the loop is drawn at 0.
                for (i = 0; i < itmpNum - 1 + 2 - 1; i++)
                {
                    fRebarSpace -= fLengthISect[i];
                    tmpRebar = Create_reber_Byline(trans, fCenX - 0.5f * fLen - fLeftStretchLen, fRebarCY
                        , fRebarSpace, fCenX + 0.5f * fLen + fRightStretchLen, fRebarCY, fRebarSpace, pEle, trans.BasisY,
                        m_activeUIDocument.Document, shape, drzRebarBarType, null, null, "水平分布筋", "3bU");
                    tmpRebar = Create_reber_Byline(trans, fCenX - 0.5f * fLen - fLeftStretchLen, fRebarCY2
                        , fRebarSpace, fCenX + 0.5f * fLen + fRightStretchLen, fRebarCY2, fRebarSpace, pEle, trans.BasisY,
                        m_activeUIDocument.Document, shape, drzRebarBarType, null, null, "水平分布筋", "3bU");
                }
                // i equals itmpNum here. In the clamped branch itmpNum was reduced, so this still
                // reads a step that was filled.
                fRebarSpace -= fLengthISect[i];
                tmpRebar = Create_reber_Byline(trans, fCenX - 0.5f * fLen - fLeftStretchLen, fRebarCY
                    , fRebarSpace, fCenX + 0.5f * fLen + fRightStretchLen, fRebarCY, fRebarSpace, pEle, trans.BasisY,
                    m_activeUIDocument.Document, shape, drzRebarBarType, null, null, "水平分布筋", "3bU");
                tmpRebar = Create_reber_Byline(trans, fCenX - 0.5f * fLen - fLeftStretchLen, fRebarCY2
                    , fRebarSpace, fCenX + 0.5f * fLen + fRightStretchLen, fRebarCY2, fRebarSpace, pEle, trans.BasisY,
                    m_activeUIDocument.Document, shape, drzRebarBarType, null, null, "水平分布筋", "3bU");
                // Only the last bar created is kept: the fRebarCY2 bar at fZ1.
                TEleSteelWall.m_pDownWindowSteels[7] = tmpRebar;
            }
        }

        /// <summary>
        /// Draws ties for a band that spans two openings' X ranges, [fX1,fX2] and [fXX1,fXX2]. The
        /// gaps between 0.2-spaced nodes for both ranges are built into one list, ordered by which
        /// range lies further left. Ties go on every other level, starting at the top level, with a
        /// possible extra row at fZ1.
        /// </summary>
        public void SteelWindowUpForPull(Element pEle, float fWallB, float fZ1, float fZ2,
            float fX1, float fX2, float fXX1, float fXX2)
        {
            FamilyInstance inst = (FamilyInstance)pEle;
            float fWid = fWallB;
            float fHig = fZ2 - fZ1;
            // Only the first range's width is checked. A second range with no room simply adds no
            // nodes.
            if(fX2-fX1<0.01f)
                return;
            if (fHig < 0.01f)
                return;
            float fCenX = 0.5f * (fX1 + fX2);
            float fMinZ = fZ1;
            int i,j;
            Transform trans = inst.GetTransform();
            float fDist = TEleSteelWall.m_fDistToEdge;
            RebarShape shape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            TCell pCell = null;
            //暗柱加强筋
            short sInterval;
            sbyte iType;
            sbyte eDiam, iDiam = 0;
            sInterval = 200;
            iType = 8;
            iDiam = 3;
            float fAColWallSize = GetSteelDiam(iType, 3);
            eDiam = 16;
            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pCell, true))
            {
                if (pCell != null)
                {
                    pCell.SizeToStates();
                    if (pCell.GetCellType() == 8)
                    {
                        SteelType stType = TGsGlobal.WStates.Parameter.Steel.type;
                        eDiam = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(eDiam, 3);
            //水平筋
            int itmpDianNum1,itmpDianNum11,itmpDianNum2;
            int jsj = 0;
            int itmpDianNum;
            float fDistISect;
            // Node counts per range, each centred in its range. For a width of 0.6 this is
            // (int)(2.999) = 2.
            itmpDianNum1 = (int)((fX2 - fX1) / (0.001f * sInterval) - 0.001f);
            itmpDianNum11 = jsj + itmpDianNum1;
            itmpDianNum2 = (int)((fXX2 - fXX1) / (0.001f * sInterval) - 0.001f);
            // The list holds n1 + n2 + 3 gaps (a leading 0, each range's nodes, and two range
            // ends), so the size n1 + n2 + 5 has room to spare.
            float[] fLengthISect2 = new float[itmpDianNum11 + itmpDianNum2 + 1 + 2 + 2];
            jsj = 0;
            float fRebarD = 0.5f * (0.03f + fHig - 0.04f + 0.01f);
            float fRebarSpace = fWallB - 0.07f;
            RebarBarType tmpRebarBarType = GetRebarBarType(3, 8);/*垂直分布筋与水平钢筋重叠一起*/
            // Comparing the sums of the ends compares the range midpoints. The range whose
            // midpoint is further left is listed first.
            if (fX1 + fX2 < fXX1 + fXX2)
            {
                float fDistCur = fX1;
                fCenX = 0.5f * (fX2 + fX1);
                fLengthISect2[jsj] = 0;
                jsj++;
                for (i = 0; i < itmpDianNum1; i++)//节点数等于间隔数+1
                {
                    fDistISect = fCenX - 0.5f * (itmpDianNum1 - 1) * 0.001f * sInterval
                        + 0.001f * sInterval * i;
                    fLengthISect2[jsj] = fDistISect - fDistCur;
                    jsj++;
                    fDistCur = fDistISect;
                }
                // The gap to the first range's end is recorded, and the walk then continues from
                // that end into the second range.
                fDistISect = fX2;
                fLengthISect2[jsj] = fDistISect - fDistCur;
                jsj++;
                fDistCur = fDistISect;//以上是顶部水平筋分段及其各段长轴总长信息
                // The first gap in the second range spans the opening between the ranges. For
                // [0,0.6] and [1.4,2.0] the gaps are [0, 0.2, 0.2, 0.2, 1.0, 0.2, 0.2].
                fCenX = 0.5f * (fXX1 + fXX2);
                for (i = 0; i < itmpDianNum2; i++)//节点数等于间隔数+1
                {
                    fDistISect = fCenX - 0.5f * (itmpDianNum2 - 1) * 0.001f * sInterval
                        + 0.001f * sInterval * i;
                    fLengthISect2[jsj] = fDistISect - fDistCur;
                    jsj++;
                    fDistCur = fDistISect;
                }
                fDistISect = fXX2;
                fLengthISect2[jsj] = fDistISect - fDistCur;
                jsj++;
                // itmpDianNum is jsj when the first range leads and 0 otherwise, so the callee
                // receives which order was used.
                itmpDianNum = jsj;
            }
            else
            {
                // Mirror order: the walk starts at fXX1 and ends at fX2.
                float fDistCur = fXX1;
                fCenX = 0.5f * (fXX2 + fXX1);
                fLengthISect2[jsj] = 0;
                jsj++;
                for (i = 0; i < itmpDianNum2; i++)//节点数等于间隔数+1
                {
                    fDistISect = fCenX - 0.5f * (itmpDianNum2 - 1) * 0.001f * sInterval
                        + 0.001f * sInterval * i;
                    fLengthISect2[jsj] = fDistISect - fDistCur;
                    jsj++;
                    fDistCur = fDistISect;
                }
                fDistISect = fXX2;
                fLengthISect2[jsj] = fDistISect - fDistCur;
                jsj++;
                fDistCur = fDistISect;//以上是顶部水平筋分段及其各段长轴总长信息
                fCenX = 0.5f * (fX1 + fX2);
                for (i = 0; i < itmpDianNum1; i++)//节点数等于间隔数+1
                {
                    fDistISect = fCenX - 0.5f * (itmpDianNum1 - 1) * 0.001f * sInterval
                        + 0.001f * sInterval * i;
                    fLengthISect2[jsj] = fDistISect - fDistCur;
                    jsj++;
                    fDistCur = fDistISect;
                }
                fDistISect = fX2;
                fLengthISect2[jsj] = fDistISect - fDistCur;
                jsj++;
                itmpDianNum = 0;
            }
            //垂直筋
            short sInterval2;
            int itmpNum;
            float fAColWallSize1;
            sInterval2 = 200;
            iType = 8;
            iDiam = 3;
            fAColWallSize1 = GetSteelDiam(iType, 3);
            short sInterval1 = 600;
            sbyte iType1 = 6;
            sbyte iDiam1 = 3;
            float frbrztd = GetSteelDiam(iType1, iDiam1);
            float fLengthISectNum2 = fHig;
            itmpNum = (int)(fLengthISectNum2 / (sInterval2 * 0.001f) - 0.001f);
            if (itmpNum < 1)
                itmpNum = 1;
            float[] fLengthISect;
            fLengthISect = new float[itmpNum + 1];
            fLengthISect[0] = 0.5f * (fLengthISectNum2 - sInterval2 * 0.001f * (itmpNum - 1));
            if (fLengthISect[0] <= 0.5f * sInterval2 * 0.001f)
            {
                fLengthISect[0] *= 2;
                itmpNum--;
                for (i = 1; i < itmpNum - 1 + 2; i++)
                    fLengthISect[i] = sInterval2 * 0.001f;
            }
            else
            {
                fLengthISect[1] = fLengthISect[0];
                for (i = 2; i < itmpNum - 1 + 2; i++)
                    fLengthISect[i] = sInterval2 * 0.001f;
            }
            float fValue1 = sInterval1 * 0.001f;
            float fVal = 0;
            float fRebarSpace2 = 0;
            fRebarSpace2 = fMinZ + fHig;
            // This overwrites the earlier fRebarD. The new value is the same face-to-face spacing
            // used by the Horn methods, built from two GetSteelDiam(8, 3) values.
            fRebarD = fWallB - 0.07f + fAColWallSize * 0.001f + fAColWallSize1 * 0.001f;
            RebarBarType HrzRebarBarType = GetRebarBarType(iDiam, 10);
            RebarBarType HrzRebarBarType1 = GetRebarBarType(iDiam, iType);
            RebarBarType drzRebarBarType1 = GetRebarBarType(iDiam1, iType1);
            // fX1 and fX2 are passed as the ends whichever range was listed first.
            float fLeftCX=fX1,fRightCX=fX2;
            fRebarSpace2 = fMinZ + fHig;
            // bShow starts false, and i == 0 forces a draw at the top level. The !bShow test then
            // alternates, giving ties at i = 0, 2, 4 and so on.
            bool bShow = false;
            for (i = 0; i < itmpNum - 1 + 2 - 1; i++)
            {
                fRebarSpace2 -= fLengthISect[i];
                if (i == 0 || fVal + 0.001f * sInterval2 > fValue1 + 0.001f || !bShow)
                {
                    Draw3DWallPullSteelForMaxInterval(fLeftCX, fRightCX, trans, fRebarSpace2, fRebarD, jsj, itmpDianNum, fLengthISect2, fValue1, fAColWallSize, sInterval,
                        fAColWallSize1, frbrztd, pEle, shape, drzRebarBarType1, "拉筋", "3L", 5);
                    TEleSteelWall.m_fHornZ = fRebarSpace2;
                    fVal = 0;
                    bShow = true;
                }
                else
                    bShow = false;
                    // This runs on every pass, after a draw as well, so fVal is one step just
                    // after ties are placed.
                    fVal += 0.001f * sInterval2;
            }
            // The last step lands on fZ1. The extra row is drawn only when the last loop pass
            // skipped drawing, so for height 1.0 (ties at 0.8 and 0.4) another row goes at 0. For
            // height 1.1 the loop ends on a draw at 0.2, and fVal + 0.1 = 0.5 stays below 0.601.
            fRebarSpace2 -= fLengthISect[i];
            fVal += fLengthISect[i];
            // This final draw does not update m_fHornZ, which keeps the last loop level.
            if(fVal+0.1f>fValue1+0.001f || !bShow)
            {
                Draw3DWallPullSteelForMaxInterval(fLeftCX, fRightCX, trans, fRebarSpace2, fRebarD, jsj, itmpDianNum, fLengthISect2, fValue1, fAColWallSize, sInterval,
                    fAColWallSize1, frbrztd, pEle, shape, drzRebarBarType1, "拉筋", "3L", 5);
                fVal = 0;
            }
        }

        /// <summary>
        /// Produces the full drawing set for a precast wall with two openings. A wall whose second
        /// opening cannot be read, or has zero size, is handed to PreWallWorkDrawForOneHole
        /// instead. Section views are tried one at a time, and only those that succeed get
        /// consecutive numbers starting at 2, which go to FormPreWallJGSteelForTwoHole.
        /// </summary>
        public void PreWallWorkDrawForTwoHole(Element pEle)
        {
            // The exact runtime type is compared, so types derived from FamilyInstance also return
            // here.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance inst = (FamilyInstance)pEle;
            Transform trans = inst.GetTransform();
            // Only two placements pass: BasisX.X and BasisY.Y both near 1, or both near −1. Any
            // other rotation, including one axis flipped, shows the message and stops.
            if (Math.Abs(trans.BasisX.X - 1) > 0.001 || Math.Abs(trans.BasisY.Y - 1) > 0.001)
            {
                if (Math.Abs(trans.BasisX.X + 1) > 0.001 || Math.Abs(trans.BasisY.Y + 1) > 0.001)
                {
                    System.Windows.Forms.MessageBox.Show("提示：预制墙竖放不旋转才能自动画加工图！");
                    return;
                }
            }
            float fWallB = 0, fWallL = 0, fWallH = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(inst, ref fWallB, ref fWallL, ref fWallH))
                return;
            float fHoleX = 0, fHoleZ = 0, fHoleW = 0, fHoleH = 0;
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(inst, ref fHoleX, ref fHoleZ, ref fHoleW, ref fHoleH);
            float fHole2X = 0, fHole2Z = 0, fHole2W = 0, fHole2H = 0;
            // A failed read, or a width or height below 0.001, sends the wall to the one-hole
            // routine.
            if (!TGsGlobal.States.GraphGroup.GetPreWallSecondHoleSize(inst, ref fHole2X, ref fHole2Z, ref fHole2W, ref fHole2H)
                || Math.Abs(fHole2W) < 0.001 || Math.Abs(fHole2H) < 0.001)
            {
                PreWallWorkDrawForOneHole(pEle);
                return;
            }
            // The hole with the smaller right edge becomes the first. For hole A at x 2.0 with
            // width 0.9 (right edge 2.9) and hole B at x 0.3 with width 0.6 (right edge 0.9), all
            // four values are swapped so B is first.
            if (fHoleX + fHoleW > fHole2X + fHole2W)
            {
                float fTmp = fHoleX;
                fHoleX = fHole2X;
                fHole2X = fTmp;
                fTmp = fHoleZ;
                fHoleZ = fHole2Z;
                fHole2Z = fTmp;
                fTmp = fHoleW;
                fHoleW = fHole2W;
                fHole2W = fTmp;
                fTmp = fHoleH;
                fHoleH = fHole2H;
                fHole2H = fTmp;
            }
            // The WStates graph group is pointed at the same command data and active document
            // before any of its drawing calls run.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            ElementTypeGroup textTypeGroup = (ElementTypeGroup)12;
            ElementTypeGroup dimTypeGroup = (ElementTypeGroup)10;
            float fTextSize = 0.0025f;
            TextNoteType textType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fTextSize);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(textTypeGroup, textType.Id);
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000f;
            // proportion must be set before this line. With text size 0.0025 and proportion 20 the
            // name is "GS-" followed by (short)(50.001) = 50.
            string sDimName = string.Format("GS-{0}", (short)(fTextSize * 1000f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));
            // The height is cut to a whole number: (short)(2.5 + 0.001) gives 2.
            double dTextHeight = (short)(fTextSize * 1000f + 0.001);
            ElementType dimType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(sDimName, 0.8, 4, 1, 4.0, 1.0, "Revit", dTextHeight, new Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = dimType;
            // Sets the new dimension type as the default for the group held in dimTypeGroup, after
            // the text default set above.
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(dimTypeGroup, dimType.Id);
            string sName = inst.Symbol.Name + "墙三维真实图";
            // The 3D view is named from the family symbol name, set to scale 20 with fine detail
            // and a realistic style, and has the wall's bars shown in it.
            View3D view3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sName);
            view3D.Scale = 20;
            view3D.DetailLevel = ViewDetailLevel.Fine;
            view3D.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, view3D, true, true);
            // The template and elevation views, the 3D wall and the embedded-parts schedule are
            // drawn before the steel drawing and the sections.
            TGsGlobal.States.GraphGroup.DrawWallTemplateForTwoHole(pEle);
            TGsGlobal.States.GraphGroup.DrawWallUpViewForTwoHole(pEle);
            TGsGlobal.States.GraphGroup.DrawWallDownViewForTwoHole(pEle);
            TGsGlobal.States.GraphGroup.DrawWallRightViewForTwoHole(pEle);
            TGsGlobal.States.GraphGroup.Draw3DPreWall(pEle);
            sName = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sName);
            TGsGlobal.States.GraphGroup.DrawWallSteelWorkDrawForTwoHole(pEle);
            TGsGlobal.States.GraphGroup.DrawWall11ViewForTwoHole(pEle);
            int i;
            // Up to 10 wall section and 10 opening section numbers are collected. The routines
            // below can add at most 5 wall and 3 opening sections, and unused slots stay 0.
            int[] iSectViews = new int[10];
            for (i = 0; i < iSectViews.Length; i++)
                iSectViews[i] = 0;
            int[] iWinSectViews = new int[10];
            for (i = 0; i < iWinSectViews.Length; i++)
                iWinSectViews[i] = 0;
            int iView, iSectNum, iWinSectNum;
            iSectNum = iWinSectNum = 0;
            // iView is raised before each attempt and lowered again on failure, so the first
            // successful view gets 2 and the numbers have no gaps.
            iView = 1;
            iView++;
            if (!TGsGlobal.States.GraphGroup.DrawWallLeftSectViewForTwoHole(pEle, iView))
                iView--;
            else
            {
                iSectViews[iSectNum] = iView;
                iSectNum++;
            }
            short sDensityType = 2;
            TCell pCell;
            TCell pCell2 = null;
            pCell = null;
            short sDensityInterval = 200;
            // The density interval defaults to 200. It is only replaced when the
            // m_sAColDensitySteel setting parses into a type-9 cell.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pCell, ref pCell2, ref sDensityType)
                && pCell != null && pCell.GetCellType() == 9)
            {
                pCell.SizeToStates();
                sDensityInterval = TGsGlobal.WStates.Parameter.Density.interval;
            }
            bool bLeftDensity = false;
            // A density section is drawn only for intervals below 130, and it is first tried on
            // the left.
            if (sDensityInterval < 130)
            {
                iView++;
                bLeftDensity = TGsGlobal.States.GraphGroup.DrawWallLeftAColDensitySectViewForTwoHole(pEle, iView);
                if (!bLeftDensity)
                    iView--;
                else
                {
                    iSectViews[iSectNum] = iView;
                    iSectNum++;
                }
            }
            // The middle section is drawn only when the holes are more than 0.01 apart. For holes
            // at 0.5 and 2.5, each 1.0 wide, the gap is 1.0.
            if (Math.Abs(fHole2X - fHoleX - fHoleW) > 0.01f)
            {
                iView++;
                if (!TGsGlobal.States.GraphGroup.DrawWallMidSectViewForTwoHole(pEle, iView))
                    iView--;
                else
                {
                    iSectViews[iSectNum] = iView;
                    iSectNum++;
                }
            }
            // The right section is skipped when both end piers are the same width. For a wall 4.0
            // long with holes at 0.5 and 2.5, each 1.0 wide, the piers are 0.5 and 0.5, so only
            // the left section is drawn.
            if (Math.Abs(fHoleX - (fWallL - fHole2X - fHole2W)) > 0.01f)
            {
                iView++;
                if (!TGsGlobal.States.GraphGroup.DrawWallRightSectViewForTwoHole(pEle, iView))
                    iView--;
                else
                {
                    iSectViews[iSectNum] = iView;
                    iSectNum++;
                }
                // The right density section is tried only when the left density section failed.
                if (sDensityInterval < 130 && !bLeftDensity)
                {
                    iView++;
                    if (!TGsGlobal.States.GraphGroup.DrawWallRightAColDensitySectViewForTwoHole(pEle, iView))
                        iView--;
                    else
                    {
                        iSectViews[iSectNum] = iView;
                        iSectNum++;
                    }
                }
            }
            // The top and vertical section numbers are kept apart from the arrays; 0 means the
            // view was not drawn.
            iView++;
            int iTopSectView = 0;
            if (!TGsGlobal.States.GraphGroup.DrawWallTopSectViewForTwoHole(pEle, iView))
                iView--;
            else
                iTopSectView = iView;
            int iVertSectView = 0;
            iView++;
            // The vertical section is first tried with true. If that fails, it is tried again with
            // false after the opening sections, so it then gets a later number.
            bool bVertSect = TGsGlobal.States.GraphGroup.DrawWallVertSectForTwoHole(pEle, iView, true);
            if (!bVertSect)
                iView--;
            else
                iVertSectView = iView;
            iView++;
            if (!TGsGlobal.States.GraphGroup.DrawWallLLBeamSectForTwoHole(pEle, iView))
                iView--;
            else
            {
                iWinSectViews[iWinSectNum] = iView;
                iWinSectNum++;
            }
            iView++;
            if (!TGsGlobal.States.GraphGroup.DrawWallDownWindowSectForTwoHole(pEle, iView, true))
                iView--;
            else
            {
                iWinSectViews[iWinSectNum] = iView;
                iWinSectNum++;
            }
            // A second lower opening section is drawn with false only when the two holes start at
            // heights more than 0.01 apart.
            if (Math.Abs(fHoleZ - fHole2Z) > 0.01f)
            {
                iView++;
                if (!TGsGlobal.States.GraphGroup.DrawWallDownWindowSectForTwoHole(pEle, iView, false))
                    iView--;
                else
                {
                    iWinSectViews[iWinSectNum] = iView;
                    iWinSectNum++;
                }
            }
            if (!bVertSect)
            {
                iView++;
                if (!TGsGlobal.States.GraphGroup.DrawWallVertSectForTwoHole(pEle, iView, false))
                    iView--;
                else
                    iVertSectView = iView;
            }
            // The 3D steel view, the steel schedule and the tag change come before the two sheet
            // forming calls.
            TGsGlobal.States.GraphGroup.Draw3DPreWallSteel(pEle);
            sName = "预制墙钢筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sName);
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();
            TGsGlobal.States.GraphGroup.FormPreWallJGTemplateForTwoHole(pEle);
            // Receives the view numbers gathered above, so it must run last.
            TGsGlobal.States.GraphGroup.FormPreWallJGSteelForTwoHole(pEle, iTopSectView, iVertSectView, iSectViews, iWinSectViews);
        }
    }
}
