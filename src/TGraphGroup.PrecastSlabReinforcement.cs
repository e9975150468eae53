/*
 * Builds the reinforcement of one precast slab family instance in the Revit model. Balcony and CTB
 * families go to their own routines. For other slabs it reads the slab size and corner-cut depths,
 * deletes the bars and built-in items already on the slab, and lays out new bars in slab-local
 * metres centred on the slab, mapped through the instance transform. It creates bottom transverse
 * bars, then longitudinal bars with edge bars, then truss chords with zigzag web bars, then
 * hangers at the two outer trusses. A representative bar of most groups is recorded in the shared
 * TEleSteelSlab.m_pSteels slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.ExtensibleStorage;
using GsNetObjects;
using Autodesk.Revit.DB.IFC;

using Newtonsoft.Json;
using Autodesk.Revit.DB.Plumbing;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {


        #region 预制板钢筋
        /// <summary>
        /// Local frame used throughout: x spans the width wt from -wt/2 to wt/2, y spans the length
        /// lt from -lt/2 to lt/2, and the bottom face lies at z = -ht. Lengths are metres, and bar
        /// diameters are millimetres scaled by 0.001 where they enter positions.
        /// </summary>
        public void SteelSlab(Element pEle)
        {
            FamilyInstance pIns = pEle as FamilyInstance;
            // The family-name tests run before any sizing or deletion, so a balcony or CTB family
            // is handled entirely by its own routine and this method returns at once.
            if (pIns.Symbol.Family.Name.Contains("预制阳台"))
            {
                SteelBalcony(pEle);
                return;
            }
            if (pIns.Symbol.Family.Name.Contains("预制空调板"))
            {
                SteelCTB(pEle);
                return;
            }
            //公有属性获取
            float lt = 0, wt = 0, ht = 0, st = 0;
            // Slab sizes come back through ref; if they can't be read, the method returns before
            // anything is deleted, so the existing bars stay as they were.
            if(!TGsGlobal.States.GraphGroup.GetPreSlabSize(pEle, ref wt, ref lt, ref ht, ref st))
            {
                return;
            }
            //角缺失情况获取
            float fd = 0, gd = 0, hd = 0, id = 0, jd = 0, kd = 0, ld = 0, md = 0;
            // Eight corner-cut sizes, two per corner; the corner tests below pair fd/gd with the
            // left-down corner, hd/id with right-down, jd/kd with left-up and ld/md with right-up.
            TGsGlobal.States.GraphGroup.GetPreSlabCornerSize(pEle, ref fd, ref gd, ref hd, ref id, ref jd, ref kd, ref ld, ref md);
            //删除指定板下的所有钢筋
            TLinkedList<Element> Eles = new TLinkedList<Element>();
            // The deletion helper takes a list, so the single slab is wrapped in one and the list
            // is emptied afterwards; removing old bars first keeps a rerun from stacking a second
            // layout on the slab.
            Eles.AddLast(pEle);
            DelSteelOnPrecast(Eles);
            Eles.Clear();
            DelBuildInOnPrecast(pEle);
            //坐标转换矩阵
            float radian;
            // The instance transform carries every slab-local point into model space and is passed
            // to each bar creation below.
            Transform pTransm = pIns.GetTransform();
            // m_pSteels is reached through the type name and outlives this call; clearing every
            // slot keeps slots this run doesn't fill from pointing at bars of an earlier slab or
            // bars just deleted.
            for (int i = 0; i < TEleSteelSlab.m_pSteels.Length; i++)
            {
                TEleSteelSlab.m_pSteels[i] = null;
            }
            //底筋钢筋参数
            RebarBarType pBarType = new FilteredElementCollector(m_activeUIDocument.Document).OfClass(typeof(RebarBarType)).FirstOrDefault(t => t.Name == "8 HPB300") as RebarBarType;
            //配筋草图类型
            Autodesk.Revit.DB.Structure.RebarShape pBarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            Autodesk.Revit.DB.View3D pView3D1 = null;
            Autodesk.Revit.DB.View3D pView3D2 = null;
            //x方向间距mm
            short sSolnterval = 200;
            //x方向
            sbyte cSolDiam = 8;
            sbyte cSolBarForm = 3;
            short sInterval = 0;
            TCell pCell = null;
            TCell pNext = null;
            // The defaults above (8 mm, 200 mm spacing, form 3) stay in force when the span
            // density string doesn't parse or yields a cell of another type code.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pCell, ref pNext, ref sInterval))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    // SizeToStates writes the parsed cell into the shared
                    // WStates.Parameter.Density, which is read back on the next lines, so this
                    // call must come first.
                    pCell.SizeToStates();
                    cSolDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    sSolnterval = TGsGlobal.WStates.Parameter.Density.interval;
                    cSolBarForm = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            //y方向间距mm
            short sWidInterval = 200;
            //y方向
            sbyte cWidDiam = 8;
            sbyte cWidBarForm = 3;
            // Same parsing for the width-direction density; pCell and pNext from the first parse
            // are overwritten through ref.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pCell, ref pNext, ref sInterval))
            {
                if (pCell != null && pCell.GetCellType() == 9)
                {
                    pCell.SizeToStates();
                    cWidDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                    sWidInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    cWidBarForm = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            //板的厚度方向钢筋直径
            float fSlabConcDiam = GetSteelDiam(cSolDiam, 3);
            //长度方向钢筋直径
            float fDiam = GetSteelDiam(cWidDiam, 3);
            // Transverse bottom bars use the bar type matched to the span bar form and diameter,
            // replacing the type looked up by name above.
            pBarType = GetRebarBarType(cSolBarForm, cSolDiam);
            Rebar pSRebar;
            // fLeftDist is the 25 mm margin kept from each long edge when counting and placing
            // bars.
            float fLeftDist = 0.025f;
            List<float> sortsteel = new List<float>(); 
            //底筋 横向钢筋
            int nSteelCount = 0;
            // Truss count across the width: whole m_fInterval steps inside the two margins, plus
            // one, with 0.001 subtracted so an exact multiple adds no extra truss; e.g. wt = 1.2
            // and interval 0.6 give (1.15/0.6 − 0.001) → 1, so 2 trusses. At least two are always
            // laid.
            nSteelCount = (int)((wt - fLeftDist * 2) / TEleSteelSlab.m_fInterval - 0.001f) + 1;
            if (nSteelCount < 2)
            {
                nSteelCount = 2;
            }
            bool heji = false;
            // heji is set when the outer trusses sit less than 140 mm from the edges; both are
            // then moved inward by one bottom-bar spacing. E.g. wt = 0.85, interval 0.6 and 200 mm
            // spacing leave 0.125 m, so trusses at ±0.3 move to ±0.1.
            if (0.5f * (wt - (nSteelCount - 1) * TEleSteelSlab.m_fInterval) < 0.14f)
            {
                heji = true;
            }
            for (int i = 0; i < nSteelCount; i++)
            {
                // Truss positions are symmetric about the slab centre line x = 0.
                radian = -0.5f * (nSteelCount - 1) * TEleSteelSlab.m_fInterval + TEleSteelSlab.m_fInterval * i;
                if (heji && i == 0)
                {
                    radian = radian + sSolnterval * 0.001f;
                }
                if (heji && i == nSteelCount - 1)
                {
                    radian = radian - sSolnterval * 0.001f;
                }
                // sortsteel holds the truss x positions, computed with the same formula and heji
                // shift as the truss loop below, so bottom bars that would clash with a truss can
                // be skipped.
                sortsteel.Add(radian);
            }

            float xa, xb;
            float ya, yd, za;
            float xLeft, yUp, xRight, yDown;
            // tU is the 25 mm pull-back used when a bar end is shortened at a cut corner.
            float tU = 0.025f;
            //角断开则不跨板
            bool upNotIn = false, downNotIn = false;

            // Transverse bottom-bar count: whole truss bays, each holding interval/spacing bars,
            // then as many spacings as fit on each side in the leftover width, plus one. E.g. wt =
            // 1.2, interval 0.6, spacing 200 mm: 1 bay × 3 = 3, the leftover 0.5·(1.15 − 0.6)/0.2
            // → 1 per side adds 2, and +1 gives 6 bars at ±0.1, ±0.3, ±0.5.
            nSteelCount = (int)((wt - fLeftDist * 2) / TEleSteelSlab.m_fInterval - 0.001f);
            if(nSteelCount < 1)
            {
                nSteelCount = 1;
            }
            // The added 0.001 keeps a ratio such as 0.6/0.2 from truncating to 2 through float
            // rounding.
            nSteelCount *= (int)(TEleSteelSlab.m_fInterval / (sSolnterval * 0.001f) + 0.001f);
            nSteelCount += 2 * (int)(0.5f * (wt - fLeftDist * 2 - nSteelCount * (sSolnterval * 0.001f)) / (sSolnterval * 0.001f) - 0.001f);
            nSteelCount++;
            if (nSteelCount < 1)
            {
                nSteelCount = 1;
            }
            bool sideNotIn = false;
            // sideNotIn is set when the regular row leaves more than 100 mm of width uncovered;
            // the row then keeps its spacing, and two extra bars 25 mm from the edges are added
            // after the loop. In the example, 1.2 − 5·0.2 = 0.2 > 0.101, so extra bars go at
            // ±0.575.
            if (wt - (nSteelCount - 1) * sSolnterval * 0.001f > 4 * fLeftDist + 0.001f)
            {
                sideNotIn = true;
            }
            // remain is the gap between the outer regular bar and the 25 mm edge margin; without
            // extra edge bars, the first and last bars are pushed out by it so they land exactly
            // 25 mm from the edges.
            float remain = 0.5f * (wt - (nSteelCount - 1) * sSolnterval * 0.001f - 2 * fLeftDist);
            bool jinkeyi = true;
            for (int i = 0; i < nSteelCount; i++)
            {
                radian = -(nSteelCount - 1) * sSolnterval * 0.001f * 0.5f + sSolnterval * 0.001f * i;
                if (!sideNotIn)
                {
                    if (i == 0 && remain > 0.001f)
                    {
                        radian -= remain;
                    }
                    if (i == nSteelCount - 1 && remain > 0.001f)
                    {
                        radian += remain;
                    }
                }

                jinkeyi = true;
                // A bar whose x lies within m_fDownWide of a truss position is not created; in the
                // example, with trusses at ±0.3, the bars at ±0.3 are skipped and four remain.
                for (int j = 0; j < sortsteel.Count; j++)
                {
                    if(Math.Abs(radian - sortsteel[j]) < TEleSteelSlab.m_fDownWide)
                    {
                        jinkeyi = false;
                        break;
                    }
                }
                if(jinkeyi)
                {
                    // Each transverse bar runs along y at constant x = radian; its nominal ends
                    // extend past the slab by m_fLeftLen at the top and m_fRightLen at the bottom.
                    xa = 0.5f * lt + TEleSteelSlab.m_fLeftLen;
                    // Bar centre height is cover, plus half this bar's diameter, plus the full
                    // longitudinal diameter, so this layer lies on top of the longitudinal bars.
                    za = -ht + TEleSteelSlab.m_fProtect + 0.0005f * fSlabConcDiam + 0.001f * fDiam;
                    xb = radian;
                    yd = -1.0f * lt * 0.5f - TEleSteelSlab.m_fRightLen;
                    ya = za;
                    // With m_bCutSteel set, an end that falls in a cut corner is pulled back to 25
                    // mm inside the cut edge and flagged; the flag later stops the split-line
                    // value being written for that end.
                    if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, xa, wt, lt, jd, kd, 0.01f))
                    {
                        yUp = 0.5f * lt - kd - tU;
                        upNotIn = true;
                    }
                    else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(radian, xa, wt, lt, ld, md, 0.01f))
                    {
                        yUp = 0.5f * lt - md - tU;
                        upNotIn = true;
                    }
                    else
                    {
                        yUp = xa;
                        upNotIn = false;
                    }

                    if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(xb, yd, wt, lt, fd, gd, 0.01f))
                    {
                        yDown = -0.5f * lt + gd + tU;
                        downNotIn = true;
                    }
                    else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, yd, wt, lt, hd, id, 0.01f))
                    {
                        yDown = -0.5f * lt + id + tU;
                        downNotIn = true;
                    }
                    else
                    {
                        yDown = yd;
                        downNotIn = false;
                    }

                    // The two end points go in slab-local coordinates together with the transform
                    // and BasisX, the slab axis across this bar's y run.
                    pSRebar = Create_reber_Byline(pTransm, radian, yUp, za, xb, yDown, ya,
                        pEle, pTransm.BasisX, m_activeUIDocument.Document, pBarShape, pBarType, pView3D1, pView3D2, "底筋", "1");

                    // An uncut end that projects past the slab gets its extension written in
                    // millimetres to the matching split-line parameter; the 0.001 threshold skips
                    // zero extensions, and a missing parameter is ignored.
                    if (!upNotIn && pSRebar != null && TEleSteelSlab.m_fLeftLen > 0.001f)
                    {
                        //上端有分割线
                        Parameter pParam = pSRebar.LookupParameter("左分割线");
                        if (pParam != null)
                        {
                            pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fLeftLen)).ToString());
                        }
                    }
                    if (!downNotIn && pSRebar != null && TEleSteelSlab.m_fRightLen > 0.001f)
                    {
                        Parameter pParam = pSRebar.LookupParameter("右分割线");
                        if (pParam != null)
                        {
                            pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fRightLen)).ToString());
                        }
                    }
                    // Slot 0 takes the first transverse bar actually returned; a skipped or null
                    // bar leaves the slot open for the next one.
                    if (TEleSteelSlab.m_pSteels[0] == null)
                    {
                        TEleSteelSlab.m_pSteels[0] = pSRebar;
                    }
                }
            }
            // The truss loop below recomputes these positions itself, so the list is no longer
            // needed.
            sortsteel.Clear();
            //钢筋在板边 创建后两根
            if (sideNotIn)
            {
                // The two extra edge bars sit 25 mm inside each long edge and go through the same
                // end, corner and parameter logic as the loop.
                radian = -1.0f * wt * 0.5f + fLeftDist;
                xa = 0.5f * lt + TEleSteelSlab.m_fLeftLen;
                za = -ht + TEleSteelSlab.m_fProtect + 0.0005f * fSlabConcDiam + 0.001f * fDiam;
                xb = radian;
                yd = -1f * lt * 0.5f - TEleSteelSlab.m_fRightLen;
                ya = za;
                if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, xa, wt, lt, jd, kd, 0.01f))
                {
                    yUp = 0.5f * lt - kd - tU;
                    upNotIn = true;
                }
                else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(radian, xa, wt, lt, ld, md, 0.01f))
                {
                    yUp = 0.5f * lt - md - tU;
                    upNotIn = true;
                }
                else
                {
                    yUp = xa;
                    upNotIn = false;
                }

                if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(xb, yd, wt, lt, fd, gd, 0.01f))
                {
                    yDown = -0.5f * lt + gd + tU;
                    downNotIn = true;
                }
                else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, yd, wt, lt, hd, id, 0.01f))
                {
                    yDown = -0.5f * lt + id + tU;
                    downNotIn = true;
                }
                else
                {
                    yDown = yd;
                    downNotIn = false;
                }

                pSRebar = Create_reber_Byline(pTransm, radian, yUp, za, xb, yDown, ya,
                        pEle, pTransm.BasisX, m_activeUIDocument.Document, pBarShape, pBarType, pView3D1, pView3D2, "底筋", "1");

                if (!upNotIn && pSRebar != null && TEleSteelSlab.m_fLeftLen > 0.001f)
                {
                    //上端有分割线
                    Parameter pParam = pSRebar.LookupParameter("左分割线");
                    if (pParam != null)
                    {
                        pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fLeftLen)).ToString());
                    }
                }
                if (!downNotIn && pSRebar != null && TEleSteelSlab.m_fRightLen > 0.001f)
                {
                    Parameter pParam = pSRebar.LookupParameter("右分割线");
                    if (pParam != null)
                    {
                        pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fRightLen)).ToString());
                    }
                }

                // The second edge bar mirrors the first about x = 0; xa, za and yd are reused
                // unchanged.
                radian = -radian;
                xb = radian;
                if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, xa, wt, lt, jd, kd, 0.01f))
                {
                    yUp = 0.5f * lt - kd - tU;
                    upNotIn = true;
                }
                else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(radian, xa, wt, lt, ld, md, 0.01f))
                {
                    yUp = 0.5f * lt - md - tU;
                    upNotIn = true;
                }
                else
                {
                    yUp = xa;
                    upNotIn = false;
                }

                if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(xb, yd, wt, lt, fd, gd, 0.01f))
                {
                    yDown = -0.5f * lt + gd + tU;
                    downNotIn = true;
                }
                else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, yd, wt, lt, hd, id, 0.01f))
                {
                    yDown = -0.5f * lt + id + tU;
                    downNotIn = true;
                }
                else
                {
                    yDown = yd;
                    downNotIn = false;
                }

                pSRebar = Create_reber_Byline(pTransm, radian, yUp, za, xb, yDown, ya,
                    pEle, pTransm.BasisX, m_activeUIDocument.Document, pBarShape, pBarType, pView3D1, pView3D2, "底筋", "1");

                if (!upNotIn && pSRebar != null && TEleSteelSlab.m_fLeftLen > 0.001f)
                {
                    //上端有分割线
                    Parameter pParam = pSRebar.LookupParameter("左分割线");
                    if (pParam != null)
                    {
                        pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fLeftLen)).ToString());
                    }
                }
                if (!downNotIn && pSRebar != null && TEleSteelSlab.m_fRightLen > 0.001f)
                {
                    Parameter pParam = pSRebar.LookupParameter("右分割线");
                    if (pParam != null)
                    {
                        pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fRightLen)).ToString());
                    }
                }
            }


            //纵向钢筋
            pBarType = GetRebarBarType(cWidBarForm, cWidDiam);
            // rightDist is the 25 mm margin from each short edge. E.g. lt = 3.0 m at 200 mm gives
            // (2.95/0.2 − 0.001) → 14, so 15 longitudinal bars.
            float rightDist = 0.025f;
            nSteelCount = (int)((lt - rightDist * 2) / (sWidInterval * 0.001f) - 0.001f) + 1;
            if (nSteelCount < 1)
            {
                nSteelCount = 1;
            }
            bool rightNotIn = false;
            // If more than 100 mm of length stays uncovered, every bar is kept and the edge bars
            // below add to them. Otherwise the first and last bars are dropped, since the edge
            // bars take their place. E.g. lt = 2.70 gives 14 bars spanning 2.6 m and leaves 0.10 <
            // 0.101, so the bars at ±1.3 give way to edge bars at ±1.325.
            if (lt - (nSteelCount - 1) * sWidInterval * 0.001f > 4 * rightDist + 0.001f)
            {
                rightNotIn = true;
            }
            for (int i = 0; i < nSteelCount; i++)
            {
                if (rightNotIn || (i != 0 && i != nSteelCount - 1))
                {
                    //创建
                    radian = -0.5f * wt - TEleSteelSlab.m_fDownLen;
                    xa = -(nSteelCount - 1) * sWidInterval * 0.001f * 0.5f + sWidInterval * 0.001f * i;
                    za = -ht + TEleSteelSlab.m_fProtect + 0.0005f * fDiam;
                    xb = 0.5f * wt + TEleSteelSlab.m_fUpLen;
                    yd = xa;
                    ya = za;
                    // The left end is tested against the two left corners and, when cut, stops 25
                    // mm inside the corner's x-direction depth, jd or fd.
                    if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, xa, wt, lt, jd, kd, 0.01f))
                    {
                        xLeft = -0.5f * wt + jd + tU;
                        upNotIn = true;
                    }
                    else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(radian, xa, wt, lt, fd, gd, 0.01f))
                    {
                        xLeft = -0.5f * wt + fd + tU;
                        upNotIn = true;
                    }
                    else
                    {
                        xLeft = radian;
                        upNotIn = false;
                    }

                    // The right end is tested against the right corners with ld and hd. The corner
                    // tests use the unshifted y, but the bar is drawn with both ends shifted by
                    // m_fOffsetForWideSteel.
                    if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(xb, yd, wt, lt, ld, md, 0.01f))
                    {
                        xRight = 0.5f * wt - ld - tU;
                        downNotIn = true;
                    }
                    else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, yd, wt, lt, hd, id, 0.01f))
                    {
                        xRight = 0.5f * wt - hd - tU;
                        downNotIn = true;
                    }
                    else
                    {
                        xRight = xb;
                        downNotIn = false;
                    }

                    //当钢筋与压砖砖接触的时候设置偏移值，防止接触
                    pSRebar = Create_reber_Byline(pTransm, xLeft, xa - TEleSteelSlab.m_fOffsetForWideSteel, za,
                        xRight, yd - TEleSteelSlab.m_fOffsetForWideSteel, ya, pEle, pTransm.BasisY, m_activeUIDocument.Document,
                        pBarShape, pBarType, pView3D1, pView3D2, "底筋", "2");

                    // For these bars the split-line parameters take m_fDownLen at the left end and
                    // m_fUpLen at the right end.
                    if (!upNotIn && pSRebar != null && TEleSteelSlab.m_fDownLen > 0.001f)
                    {
                        //上端有分割线
                        Parameter pParam = pSRebar.LookupParameter("左分割线");
                        if (pParam != null)
                        {
                            pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fDownLen)).ToString());
                        }
                    }
                    if (!downNotIn && pSRebar != null && TEleSteelSlab.m_fUpLen > 0.001f)
                    {
                        Parameter pParam = pSRebar.LookupParameter("右分割线");
                        if (pParam != null)
                        {
                            pParam.Set((TGsGlobal.mTomm(TEleSteelSlab.m_fUpLen)).ToString());
                        }
                    }

                    if (pSRebar != null)
                    {
                        // An uncut end extending more than 150 mm gets the hook type returned for
                        // 135 and 5, end 1 being the right end and end 0 the left; if no such type
                        // is found, the bar stays straight.
                        if (!downNotIn && TEleSteelSlab.m_fUpLen > 0.15f)
                        {
                            RebarHookType pHook = GetRebarHookType(135, 5);
                            if (pHook != null)
                            {
                                pSRebar.SetHookTypeId(1, pHook.Id);
                            }
                        }
                        if (!upNotIn && TEleSteelSlab.m_fDownLen > 0.15f)
                        {
                            RebarHookType pHook = GetRebarHookType(135, 5);
                            if (pHook != null)
                            {
                                pSRebar.SetHookTypeId(0, pHook.Id);
                            }
                        }
                    }
                    // Slot 1 keeps the first longitudinal bar returned.
                    if (TEleSteelSlab.m_pSteels[1] == null)
                    {
                        TEleSteelSlab.m_pSteels[1] = pSRebar;
                    }
                }
            }

            // Edge bars "2a" sit 25 mm inside each short edge and span the width between the 25 mm
            // long-edge margins; they get no offset, split-line values or hooks.
            radian = -0.5f * wt + fLeftDist;
            xa = -0.5f * lt + rightDist;
            za = -ht + TEleSteelSlab.m_fProtect + 0.0005f * fDiam;
            xb = -radian;
            yd = xa;
            ya = za;
            if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, xa, wt, lt, jd, kd, 0.01f))
            {
                xLeft = -0.5f * wt + jd + tU;
                upNotIn = true;
            }
            else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(radian, xa, wt, lt, fd, gd, 0.01f))
            {
                xLeft = -0.5f * wt + fd + tU;
                upNotIn = true;
            }
            else
            {
                xLeft = radian;
                upNotIn = false;
            }

            if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(xb, yd, wt, lt, ld, md, 0.01f))
            {
                xRight = 0.5f * wt - ld - tU;
                downNotIn = true;
            }
            else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, yd, wt, lt, hd, id, 0.01f))
            {
                xRight = 0.5f * wt - hd - tU;
                downNotIn = true;
            }
            else
            {
                xRight = xb;
                downNotIn = false;
            }

            pSRebar = Create_reber_Byline(pTransm, xLeft, xa, za, xRight, yd, ya, pEle, pTransm.BasisY, m_activeUIDocument.Document,
                pBarShape, pBarType, pView3D1, pView3D2, "底筋", "2a");
            // Slot 2 always takes the bar at the negative-y edge, even when it is null; the
            // mirrored bar is not recorded.
            TEleSteelSlab.m_pSteels[2] = pSRebar;

            // The mirrored edge bar at +y reruns the corner tests with the y sign flipped.
            if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, -xa, wt, lt, jd, kd, 0.01f))
            {
                xLeft = -0.5f * wt + jd + tU;
                upNotIn = true;
            }
            else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(radian, -xa, wt, lt, fd, gd, 0.01f))
            {
                xLeft = -0.5f * wt + fd + tU;
                upNotIn = true;
            }
            else
            {
                xLeft = radian;
                upNotIn = false;
            }

            if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(xb, -yd, wt, lt, ld, md, 0.01f))
            {
                xRight = 0.5f * wt - ld - tU;
                downNotIn = true;
            }
            else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, -yd, wt, lt, hd, id, 0.01f))
            {
                xRight = 0.5f * wt - hd - tU;
                downNotIn = true;
            }
            else
            {
                xRight = xb;
                downNotIn = false;
            }

            Create_reber_Byline(pTransm, xLeft, -xa, za, xRight, -yd, ya, pEle, pTransm.BasisY, m_activeUIDocument.Document,
                pBarShape, pBarType, pView3D1, pView3D2, "底筋", "2a");

            //上弦钢筋
            float fInterval = TEleSteelSlab.m_fInterval;
            // Truss chord and web diameters, overall height, lower-chord width, web pitch and end
            // distance come from the shared TEleSteelSlab settings.
            sbyte cUpDiam = (sbyte)TEleSteelSlab.m_chUpDiam;
            sbyte cDownDiam = (sbyte)TEleSteelSlab.m_chDownDiam;
            sbyte cMidDiam = (sbyte)TEleSteelSlab.m_chMidDiam;
            float fUpDownH = TEleSteelSlab.m_fUpDownH;
            float fDownWide = TEleSteelSlab.m_fDownWide;
            float fUpInterval = TEleSteelSlab.m_fUpInterval;
            float fEndDist = TEleSteelSlab.m_fEndDist;

            // Same count and positions as the truss list built at the start, so each truss here
            // sits where the bottom bars were skipped.
            nSteelCount = (int)((wt - fLeftDist * 2) / fInterval - 0.001f) + 1;
            if (nSteelCount < 2)
            {
                nSteelCount = 2;
            }

            // barForm is A for an upper chord of 8 mm or less and B otherwise, followed by the
            // truss height in millimetres; it is passed to each chord and written to the web bars'
            // note parameter.
            string barForm;
            if (cUpDiam <= 8)
            {
                barForm = "A" + TGsGlobal.mTomm(fUpDownH).ToString();
            }
            else
            {
                barForm = "B" + TGsGlobal.mTomm(fUpDownH).ToString();
            }
            RebarHookOrientation r1 = RebarHookOrientation.Left;
            RebarHookOrientation r2 = RebarHookOrientation.Right;
            float upDiam, downDiam, midDiam;
            upDiam = GetSteelDiam(cUpDiam, 3);
            downDiam = GetSteelDiam(cDownDiam, 3);
            midDiam = GetSteelDiam(cMidDiam, 3);
            // nMaxSegs caps one web bar at about 100 line segments; longer zigzags are split into
            // several bars, as the note below on bar length explains.
            int nMaxSegs = 100;

            for (int i = 0; i < nSteelCount; i++)
            {
                radian = -0.5f * (nSteelCount - 1) * fInterval + fInterval * i;

                if (heji && i == 0)
                {
                    radian = radian + sSolnterval * 0.001f;
                }
                if (heji && i == nSteelCount - 1)
                {
                    radian = radian - sSolnterval * 0.001f;
                }
                // Chords stop fEndDist short of each short edge, or fEndDist inside the cut edge
                // at a cut corner, instead of the 25 mm used for bottom bars.
                xa = 0.5f * lt - fEndDist;
                // za puts the lower chords' centres on the longitudinal layer: cover, plus the
                // full longitudinal diameter, plus half the lower-chord diameter.
                za = -ht + TEleSteelSlab.m_fProtect + 0.0005f * downDiam + 0.001f * fDiam;
                xb = radian;
                yd = -0.5f * lt + fEndDist;
                ya = za;
                // The bar type is fetched again for each member because the chords and webs each
                // use their own diameter with the span bar form.
                pBarType = GetRebarBarType(cSolBarForm, cUpDiam);
                if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftUp(radian, xa, wt, lt, jd, kd, 0.01f))
                {
                    yUp = 0.5f * lt - kd - fEndDist;
                    upNotIn = true;
                }
                else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightUp(radian, xa, wt, lt, ld, md, 0.01f))
                {
                    yUp = 0.5f * lt - md - fEndDist;
                    upNotIn = true;
                }
                else
                {
                    yUp = xa;
                    upNotIn = false;
                }

                if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerLeftDown(xb, yd, wt, lt, fd, gd, 0.01f))
                {
                    yDown = -0.5f * lt + gd + fEndDist;
                    downNotIn = true;
                }
                else if (TEleSteelSlab.m_bCutSteel && JudgeSteelPreSlabCornerRightDown(xb, yd, wt, lt, hd, id, 0.01f))
                {
                    yDown = -0.5f * lt + id + fEndDist;
                    downNotIn = true;
                }
                else
                {
                    yDown = yd;
                    downNotIn = false;
                }

                // The upper chord centre is raised by fUpDownH less half the upper and lower
                // diameters, so fUpDownH spans from the lower chord's bottom to the upper chord's
                // top; e.g. 80 mm with 8 mm upper and 6 mm lower chords puts the centres 73 mm
                // apart.
                pSRebar = Create_reber_Byline(pTransm,
                   radian, yUp, za + fUpDownH - 0.5f * (upDiam + downDiam) * 0.001f,
                   xb, yDown, ya + fUpDownH - 0.5f * (upDiam + downDiam) * 0.001f,
                   pEle, pTransm.BasisX, m_activeUIDocument.Document,
                   pBarShape, pBarType, pView3D1, pView3D2, "上弦钢筋", barForm
                   );
                // Slots 3 and 4 take the first truss's upper and left lower chords, even when the
                // result is null.
                if (i == 0)
                {
                    TEleSteelSlab.m_pSteels[3] = pSRebar;
                }

                //下弦钢筋
                pBarType = GetRebarBarType(cSolBarForm, cDownDiam);
                // The two lower chords sit either side of the truss line, centred half a diameter
                // inside ±fDownWide/2, so their outer faces are fDownWide apart.
                pSRebar = Create_reber_Byline(pTransm,
                    radian - 0.5f * fDownWide + 0.5f * downDiam * 0.001f, yUp, za,
                    xb - 0.5f * fDownWide + 0.5f * downDiam * 0.001f, yDown, ya,
                    pEle, pTransm.BasisX, m_activeUIDocument.Document,
                    pBarShape, pBarType, pView3D1, pView3D2, "下弦钢筋", barForm
                    );
                if (i == 0)
                {
                    TEleSteelSlab.m_pSteels[4] = pSRebar;
                }

                Create_reber_Byline(pTransm,
                   radian + 0.5f * fDownWide - 0.5f * downDiam * 0.001f, yUp, za,
                   xb + 0.5f * fDownWide - 0.5f * downDiam * 0.001f, yDown, ya,
                   pEle, pTransm.BasisX, m_activeUIDocument.Document,
                   pBarShape, pBarType, pView3D1, pView3D2, "下弦钢筋", barForm
                   );

                // Half-pitch steps between the chord ends, floored, with a minimum of 3; e.g. a
                // 2.8 m chord at pitch 0.2 gives 28 steps and 29 zigzag points. The minimum
                // guarantees at least four points, because the plane is taken from the first
                // three.
                int inter = (int)((yUp - yDown) / (0.5f * fUpInterval) + 0.001f);
                if (inter < 3)
                {
                    inter = 3;
                }
                List<XYZ> midlst = new List<XYZ>();
                bool isIn = false;
                int l = 0;
                XYZ pXYZ;
                double devX = 0, devY = 0, devZ = 0;
                // Left web: top points sit beside the upper chord on its left, touching it, at the
                // chord's top level; bottom points sit just inside the left lower chord, touching
                // it, at its bottom level.
                float upX = radian - 0.5f * (upDiam + midDiam) * 0.001f;
                float upY = yUp;
                float upZ = za + fUpDownH - 0.5f * (upDiam + downDiam) * 0.001f + 0.5f * upDiam * 0.001f;
                float downX = radian - 0.5f * fDownWide + 0.5f * downDiam * 0.001f + 0.5f * (downDiam + midDiam) * 0.001f;
                float downY = yUp;
                float downZ = za - 0.5f * downDiam * 0.001f;

                pBarType = GetRebarBarType(cSolBarForm, cMidDiam);
                // Points alternate top and bottom, starting with a top point at yUp and stepping
                // half a pitch toward yDown; if the span isn't a whole number of half-pitches, the
                // zigzag stops short of yDown.
                for (; l <= inter; l++)
                {
                    if (!isIn)
                    {
                        // Each local point goes through UserToDevice and then, when present, the
                        // instance transform, the same path the straight bars use.
                        UserToDevice(upX, upY - l * 0.5f * fUpInterval, ref devX, ref devY);
                        UserToDevice(upZ, ref devZ);
                        pXYZ = new XYZ(devX, devY, devZ);
                        if (pTransm != null)
                        {
                            pXYZ = pTransm.OfPoint(pXYZ);
                        }
                        midlst.Add(pXYZ);
                        isIn = true;
                    }
                    else
                    {
                        UserToDevice(downX, downY - l * 0.5f * fUpInterval, ref devX, ref devY);
                        UserToDevice(downZ, ref devZ);
                        pXYZ = new XYZ(devX, devY, devZ);
                        if (pTransm != null)
                        {
                            pXYZ = pTransm.OfPoint(pXYZ);
                        }
                        midlst.Add(pXYZ);
                        isIn = false;
                    }
                }

                //钢筋跨越50m系统不会处理--切割
                int nLine = 0;
                // nSegCount is (points − 1)/100 + 1, and each piece takes lines until it holds
                // more than (points − 1)/nSegCount. E.g. 251 points give 250 lines in 3 pieces of
                // 84, 84 and 82; 29 points give one piece with all 28 lines.
                int nSegCount = (midlst.Count - 1) / nMaxSegs + 1;
                for (int ns = 0; ns < nSegCount; ns++)
                {
                    IList<Curve> mids = new List<Curve>();
                    while (nLine < midlst.Count - 1)
                    {
                        Line line = Autodesk.Revit.DB.Line.CreateBound(midlst[nLine], midlst[nLine + 1]);

                        mids.Add(line);
                        nLine++;
                        if (mids.Count > (midlst.Count - 1) / nSegCount)
                        {
                            break;
                        }
                    }
                    // The bar plane always comes from the zigzag's first three points; this serves
                    // every piece because all top points share one x and z and all bottom points
                    // another, so the whole zigzag is planar.
                    Plane plane = null;
                    CurveLoop c1 = new CurveLoop();
                    c1.Append(Autodesk.Revit.DB.Line.CreateBound(midlst[0], midlst[1]));
                    c1.Append(Autodesk.Revit.DB.Line.CreateBound(midlst[1], midlst[2]));
                    c1.Append(Autodesk.Revit.DB.Line.CreateBound(midlst[2], midlst[0]));
                    plane = c1.GetPlane();

                    // The bar is built with no shape or hook types, normal to the zigzag plane,
                    // with both shape flags set so Revit may reuse an existing shape or create a
                    // new one.
                    Autodesk.Revit.DB.Structure.Rebar pRebar = Autodesk.Revit.DB.Structure.Rebar.CreateFromCurves(
                    m_activeUIDocument.Document,
                    RebarStyle.Standard,
                    pBarType,
                    null, null,
                    pEle,
                    plane.Normal,
                    mids,
                    r1, r2,
                    true,
                    true
                    );
                    // Slot 5 takes the first left web piece returned; a null result leaves it open
                    // for a later piece.
                    if (TEleSteelSlab.m_pSteels[5] == null)
                    {
                        TEleSteelSlab.m_pSteels[5] = pRebar;
                    }
                    if (pRebar != null)
                    {
                        Parameter pRebarSplitParam = pRebar.LookupParameter("注释");
                        if (pRebarSplitParam != null)
                        {
                            pRebarSplitParam.Set(barForm);
                        }
                        // Each web piece is set to a single-bar layout, so it stays one zigzag
                        // rather than a set.
                        pRebar.GetShapeDrivenAccessor().SetLayoutAsSingle();
                        if (pView3D1 != null)
                        {
                            pRebar.SetSolidInView(pView3D1, true);
                            pRebar.SetUnobscuredInView(pView3D1, true);
                        }
                        if (pView3D2 != null)
                        {
                            pRebar.SetSolidInView(pView3D2, true);
                            pRebar.SetUnobscuredInView(pView3D2, true);
                        }
                    }
                }

                // The right web mirrors the left about the truss line: top points just right of
                // the upper chord, bottom points just inside the right lower chord. It is not
                // recorded in m_pSteels.
                isIn = false;
                midlst = new List<XYZ>();
                l = 0;
                upX = radian + 0.5f * (upDiam + midDiam) * 0.001f;
                upY = yUp;
                upZ = za + fUpDownH - 0.5f * (upDiam + downDiam) * 0.001f + 0.5f * upDiam * 0.001f;
                downX = radian + 0.5f * fDownWide - 0.5f * downDiam * 0.001f - 0.5f * (downDiam + midDiam) * 0.001f;
                downY = yUp;
                downZ = za - 0.5f * downDiam * 0.001f;
                for (; l <= inter; l++)
                {
                    if (!isIn)
                    {
                        UserToDevice(upX, upY - l * 0.5f * fUpInterval, ref devX, ref devY);
                        UserToDevice(upZ, ref devZ);
                        pXYZ = new XYZ(devX, devY, devZ);
                        if (pTransm != null)
                        {
                            pXYZ = pTransm.OfPoint(pXYZ);
                        }
                        midlst.Add(pXYZ);
                        isIn = true;
                    }
                    else
                    {
                        UserToDevice(downX, downY - l * 0.5f * fUpInterval, ref devX, ref devY);
                        UserToDevice(downZ, ref devZ);
                        pXYZ = new XYZ(devX, devY, devZ);
                        if (pTransm != null)
                        {
                            pXYZ = pTransm.OfPoint(pXYZ);
                        }
                        midlst.Add(pXYZ);
                        isIn = false;
                    }
                }

                nLine = 0;
                nSegCount = (midlst.Count - 1) / nMaxSegs + 1;
                for (int ns = 0; ns < nSegCount; ns++)
                {
                    IList<Curve> mids = new List<Curve>();
                    while (nLine < midlst.Count - 1)
                    {
                        Line line = Autodesk.Revit.DB.Line.CreateBound(midlst[nLine], midlst[nLine + 1]);

                        mids.Add(line);
                        nLine++;
                        if (mids.Count > (midlst.Count - 1) / nSegCount)
                        {
                            break;
                        }
                    }
                    Plane plane = null;
                    CurveLoop c2 = new CurveLoop();
                    c2.Append(Autodesk.Revit.DB.Line.CreateBound(midlst[0], midlst[1]));
                    c2.Append(Autodesk.Revit.DB.Line.CreateBound(midlst[1], midlst[2]));
                    c2.Append(Autodesk.Revit.DB.Line.CreateBound(midlst[2], midlst[0]));
                    plane = c2.GetPlane();

                    Autodesk.Revit.DB.Structure.Rebar pRebar = Autodesk.Revit.DB.Structure.Rebar.CreateFromCurves(
                    m_activeUIDocument.Document,
                    RebarStyle.Standard,
                    pBarType,
                    null, null,
                    pEle,
                    plane.Normal,
                    mids,
                    r1, r2,
                    true,
                    true
                    );
                    if (pRebar != null)
                    {
                        Parameter pRebarSplitParam = pRebar.LookupParameter("注释");
                        if (pRebarSplitParam != null)
                        {
                            pRebarSplitParam.Set(barForm);
                        }
                        pRebar.GetShapeDrivenAccessor().SetLayoutAsSingle();
                        if (pView3D1 != null)
                        {
                            pRebar.SetSolidInView(pView3D1, true);
                            pRebar.SetUnobscuredInView(pView3D1, true);
                        }
                        if (pView3D2 != null)
                        {
                            pRebar.SetSolidInView(pView3D2, true);
                            pRebar.SetUnobscuredInView(pView3D2, true);
                        }
                    }
                }
            }

            //吊筋
            pBarType = GetRebarBarType(cWidBarForm, 8);
            // Hangers use an 8 mm bar with the width-direction bar form.
            float fHangerDiam = GetSteelDiam(8, 3);
            // Hanger height clears the thicker of the lower chord and the transverse bottom bar,
            // on top of the longitudinal layer: cover, half the hanger diameter, the larger
            // diameter and the longitudinal diameter.
            float fBaseDiam = downDiam;
            if (fBaseDiam < fSlabConcDiam)
            {
                fBaseDiam = fSlabConcDiam;
            }
            // Hangers go only at the first and last truss positions, recomputed with the same heji
            // shift so they line up with the outer trusses.
            radian = -0.5f * (nSteelCount - 1) * fInterval;
            if (heji)
            {
                radian += sSolnterval * 0.001f;
            }
            FormSlabHangerSteel(pTransm, pEle, fEndDist, fUpInterval, radian,
                -ht + TEleSteelSlab.m_fProtect + 0.0005f * fHangerDiam + 0.001f * fBaseDiam + 0.001f * fDiam,
                wt, lt, fd, gd, hd, id, jd, kd, ld, md, pBarShape, pBarType);
            radian = 0.5f * (nSteelCount - 1) * fInterval;
            if (heji)
            {
                radian -= sSolnterval * 0.001f;
            }
            FormSlabHangerSteel(pTransm, pEle, fEndDist, fUpInterval, radian,
                -ht + TEleSteelSlab.m_fProtect + 0.0005f * fHangerDiam + 0.001f * fBaseDiam + 0.001f * fDiam,
                wt, lt, fd, gd, hd, id, jd, kd, ld, md, pBarShape, pBarType);
        }
        #endregion
    }


}
