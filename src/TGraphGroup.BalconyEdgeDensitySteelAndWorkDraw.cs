/*
 * Computes stirrup positions along a precast balcony's ribs and creates Revit Rebar elements from
 * them: closed stirrups with 135-degree hooks, L-shaped longitudinal bars, waist bars and U or L
 * support bars, plus embedded lifting nuts. GetLeftRightEdgeDensityPos and GetOutEdgeDensityPos
 * fill a caller-supplied list with offsets in metres, and SteelLeftRightEdge turns the side-rib
 * list into stirrups through DrawLeftRight3DCloseDensity. Every bar is built from local
 * coordinates passed through UserToDevice, then handed with the instance transform to
 * Create_reber_Bylines or Create_reber_Byline. Chosen bars are recorded in the shared static array
 * TEleSteelSlab.m_pSteels at fixed indices, but only while a slot is still null, so the first
 * caller to fill a slot keeps it. PreBalconyWorkDraw copies command and document state into
 * TGsGlobal.WStates and sets up the canvas, text and dimension types before it calls the view,
 * section and schedule routines in a fixed order.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    { 
        /**
        @brief 空心板、密肋板、叠合板板肋区域箍筋加密区配筋数据  
        @param fLeftEdgeDist 左侧需加密区长度
        @param fRightEdgeDist 右侧需加密区长度
        @param fEdgeB 板肋区域箍筋加密区一框一圆四肢箍外边距离
        @param fB     板肋截面宽度
        @param fH     板肋截面高度
        @param pDensityPos 板肋区域箍筋加密区箍筋的分布位置
        @param fHangerPos1  左侧极边第一道箍筋距离极端的距离
        @param fHangerPos2  右侧极边第一道箍筋距离极端的距离
        @note 板肋区域箍筋加密区配筋数据
         */
        public void GetOutEdgeDensityPos(float fLeftEdgeDist, float fRightEdgeDist, float fEdgeB, float fB,
                                        float fH, List<float> pDensityPos, out float fHangerPos1, out float fHangerPos2)
        {
            // Both hanger distances start at a fifth of the rib width. If fB is below 0.1 they are
            // returned as they are and nothing is added to pDensityPos.
            fHangerPos1 = fB / 5f;
            fHangerPos2 = fB / 5f;
            if (fB < 0.1f)
                return;
            int i, count;
            float fNextPos = 0, fStar, fEnd, temp;
            // Default stirrup spacing is 200. It is scaled by 0.001 wherever it is used, so it
            // acts as 0.2 in the metre lengths below.
            short chDensityDiam = 200;
            short chDensityNum = 0;
            TCell pBegin = null,pEnd = null;
            pBegin = null;
            // The spacing changes only when TransDensity succeeds and the begin cell has type 9.
            // In that case the spacing becomes the configured Density.interval.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pBegin, ref pEnd,
                        ref chDensityNum))
            {
                if (pBegin != null)
                {
                    if (pBegin.GetCellType() == 9)
                    {
                        pBegin.SizeToStates();
                        Int16 densityName = TGsGlobal.WStates.Parameter.Density.diameter;
                        count = TGsGlobal.WStates.Parameter.Density.interval;
                        int iType = TGsGlobal.WStates.Parameter.Density.type;
                        chDensityDiam = (short)count;
                    }
                }
            }
            //左侧极边第一道箍筋距离极端的距离
            if (fH - fEdgeB -  fLeftEdgeDist <= 0.05f)//左侧端边靠近肋边边缘混凝土保护层
            {
                // Offsets in pDensityPos run from 0 at the left end of the rib to fB at the right
                // end. When the end sits within 0.05 of the limit, only one stirrup is placed,
                // 0.05 from the end.
                pDensityPos.Add(0.05f);//肋的左侧极边第一道箍筋的距离为50mm
                fNextPos = 0.05f;
            }
            else//左侧留非加密区
            {
                // Otherwise the end strip of width fEdgeB gets one stirrup at its middle. The
                // dense run then starts 0.05 past the strip.
                pDensityPos.Add(0.5f * fEdgeB);//肋的左侧加密区第一道箍筋的位置
                pDensityPos.Add(fEdgeB + 0.05f);//肋的左侧极边第一道箍筋的距离
                fNextPos = fEdgeB + 0.05f;
            }
            //按Draw_2D_View_Horizontal函数，算出末端极边第一个箍筋起始位置
            if (fH - fLeftEdgeDist - fEdgeB <= 0.05f)//左侧端边靠近肋边边缘混凝土保护层
            {
                // fStar and fEnd use a centred frame (-fB/2 to fB/2), unlike pDensityPos. They are
                // pulled in by fEdgeB on a side that keeps a non-dense strip.
                fStar = -0.5f * fB;
            }
            else//左侧留非加密区
            {
                fStar = -0.5f * fB + fEdgeB;
            }
            //按Draw_2D_View_Horizontal函数，算末端肋的终止位置
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
                fEnd = 0.5f * fB;
            }
            else
            {
                fEnd = 0.5f * fB - fEdgeB;
            }
            // count is the number of spacing steps that fit after 0.6 is reserved. The -0.001
            // stops an exact fit from adding a step. Example: fB=3 with both sides inset by 0.3
            // gives fStar=-1.2 and fEnd=1.2; temp=1.8 at spacing 0.2 gives count=8.
            temp = fEnd - fStar - 0.6f;
            count = (int)(temp / (chDensityDiam * 0.001f) - 0.001f);
            if (count < 1)
                count = 1;
            float fCenter;
            float fPos = 0;
            // This walks a grid of count centres, one spacing apart and centred between fStar and
            // fEnd. It stops at the first centre whose upper half-spacing reaches the left hanger
            // target -fB/2+fHangerPos1. If none reaches it, fPos keeps the last centre.
            for (i = 0; i < count; i++)
            {
                fCenter = 0.5f * (fStar + fEnd) - 0.5f * (count - 1) * chDensityDiam * 0.001f + chDensityDiam * 0.001f * i;
                fPos = fCenter;
                if (-0.5f * fB + fHangerPos1 <= fCenter + 0.5f * chDensityDiam * 0.001f)
                {
                    break;
                }
            }
            // This converts back to a distance from the left end. Example above: the centres are
            // -0.7+0.2i, target -0.9 stops at -0.7, so fHangerPos1 = -0.7-0.01+1.5 = 0.79.
            fHangerPos1 = fPos - 0.01f - -0.5f * fB;
            // This does the same search for the right hanger target fB/2-fHangerPos2. In the
            // example no centre reaches 0.9, so the last centre 0.7 is used and fHangerPos2 =
            // 1.5-0.71 = 0.79.
            for (i = 0; i < count; i++)
            {
                fCenter = 0.5f * (fStar + fEnd) - 0.5f * (count - 1) * chDensityDiam * 0.001f + chDensityDiam * 0.001f * i;
                fPos = fCenter;
                if (0.5f * fB - fHangerPos2 <= fCenter + 0.5f * chDensityDiam * 0.001f)
                {
                    break;
                }
            }
            fHangerPos2 = 0.5f * fB - (fPos + 0.01f);
            // This fills the gap from the last left-end stirrup to 0.15 before the left hanger at
            // about 0.2 spacing, centred in the gap. It runs only when the gap exceeds 0.2.
            // Example: fNextPos=0.35 gives temp=0.29, so one stirrup at 0.495.
            temp = fHangerPos1 - fNextPos - 0.15f;
            if (temp > 0.2f)
            {
                count = (int)(temp / 0.2f - 0.001f);
                if (count < 1)
                    count = 1;
                for (i = 0; i < count; i++)
                {
                    pDensityPos.Add(fNextPos + 0.5f * temp - 0.5f * (count - 1) * 0.2f + 0.2f * i);
                }
            }
            // Six stirrups 0.06 apart span 0.3 in total, from 0.15 before the left hanger position
            // to 0.15 after it.
            if (fHangerPos1 - fNextPos > 0.15f)
            {
                for (i = 0; i < 6; i++)
                {
                    pDensityPos.Add(fHangerPos1 - 0.15f + 0.06f * i);
                }
            }
            // This is the middle span between the two ±0.15 hanger zones, filled at about 0.2
            // spacing. Example: temp = 3-1.58-0.3 = 1.12 gives 5 stirrups from 1.1 to 1.9.
            temp = fB - (fHangerPos1 + fHangerPos2)- 0.3f;
            if (temp > 0.2f)
            {
                count = (int)(temp / 0.2f - 0.001f);
                if (count < 1)
                    count = 1;
                for (i = 0; i < count; i++)
                {
                    pDensityPos.Add(fHangerPos1 + 0.15f + 0.5f * temp - 0.5f * (count - 1) * 0.2f + 0.2f * i);
                }
            }
            // This mirrors the left six-stirrup test for the right hanger. The gap is measured
            // from the right-end stirrup, and positions are converted back to offsets from the
            // left end via fB - fHangerPos2.
            if (fHangerPos2 - ((fH - fEdgeB - fRightEdgeDist <= 0.05f) ? 0.05f : fEdgeB + 0.05f) > 0.15f)
            {
                for (i = 0; i < 6; i++)
                {
                    pDensityPos.Add(fB - fHangerPos2 - 0.15f + 0.06f * i);
                }
            }
            // fNextPos now means the distance of the last right-end stirrup from the right end, so
            // the right gap fill mirrors the left one.
            if (fH - fEdgeB - fRightEdgeDist <= 0.05f)
                fNextPos = 0.05f;
            else
                fNextPos = fEdgeB + 0.05f;
            temp = fHangerPos2 - fNextPos - 0.15f;
            if (temp > 0.2f)
            {
                count = (int)(temp / 0.2f - 0.001f);
                if (count < 1)
                    count = 1;
                for (i = 0; i < count; i++)
                {
                    pDensityPos.Add(fB - fHangerPos2 + 0.15f + 0.5f * temp - 0.5f * (count - 1) * 0.2f + 0.2f * i);
                }
            }
            // The right-end stirrups close the list the same way the left end opened it: one at
            // 0.05, or one at 0.05 past the fEdgeB strip plus one at the strip's middle.
            if (fH - fEdgeB - fRightEdgeDist <= 0.05f)
            {
                pDensityPos.Add(fB - 0.05f);//右侧极边第一道箍筋的起始位置
            }
            else
            {
                pDensityPos.Add(fB - fEdgeB - 0.05f);//右侧极边第一道箍筋的起始位置
                pDensityPos.Add(fB - 0.5f * fEdgeB);
            }
        }

        /**
       @brief 左右边肋钢筋图 例图
       @param pEle  当前阳台构件实例
       @param x X偏移
       @param y Y偏移
       @param z Z偏移
       @param fEdgeDist 靠边距离
       @param fEdgeB    四肢箍钢筋边长
       @param fEdgeTopH 底板钢筋距离梁顶
       @param fEdgeDownH 底板钢筋距离梁底
       @param fH       阳台高
       @param fT       板厚
       @param bLeft    left为true,right为false
       @note  左右边肋钢筋和剖号
       */
        public void SteelLeftRightEdge (Element pEle, float x, float y, float z, float fEdgeDist, float fEdgeB,
                                    float fEdgeTopH, float fEdgeDownH, float fH, float fT, bool bLeft = true)
        {
            // Nothing is created when the side-rib length left after fEdgeB and fEdgeDist is 0.05
            // or less.
            if (fH - fEdgeB - fEdgeDist <= 0.05f)
                return;
            // The -0.5fH and +0.5fH terms cancel, so y1 is 0.5*fEdgeB and y2 is half of
            // fH-fEdgeB-0.3. The stirrup test below picks the first stirrup with y inside y1±y2.
            // Example: fH=1.5 and fEdgeB=0.3 accept y from -0.3 to 0.6.
            float y1 = 0.5f * (-0.5f * fH + fEdgeB + 0.5f * fH);
            float y2 = 0.5f * (fH - fEdgeB - 0.3f);
            int i;
            Rebar pRebar;
            RebarBarType barType;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            Transform pTransform = pFamilyInstance.GetTransform();

            List<float> pDensityPos = new List<float>();
            // The fixed hanger distance 0.28 places both the dense stirrup group and the two
            // embedded nuts added at the end.
            float fHangerPos = 0.28f;
            sbyte chDensityDiam = 6;
            // The diameters from GetSteelDiam are scaled by 0.001 everywhere they are added to
            // lengths, so they are used as millimetres against metre geometry.
            float fDensityDiam = GetSteelDiam(chDensityDiam, 3);
            sbyte chTopDiam = 12;
            float fTopDiam = GetSteelDiam(chTopDiam, 3);
            // Stirrup width is the rib width less two 0.035 covers, matching the 0.035 insets of
            // the longitudinal bars, plus one stirrup and one top-bar diameter. The height is
            // built the same way over the full depth fEdgeDownH+fT+fEdgeTopH.
            float fTempB = fEdgeB - 0.07f + (fDensityDiam + fTopDiam) * 0.001f;
            float fTempH = fEdgeDownH + fT + fEdgeTopH - 0.07f + (fDensityDiam + fTopDiam) * 0.001f;

            // The offsets returned here start after the fEdgeB strip, which is why each stirrup is
            // placed at y + fEdgeB + offset.
            GetLeftRightEdgeDensityPos(fH - fEdgeB - fEdgeDist, fHangerPos, pDensityPos);
            if (pDensityPos.Count > 0)
            {
                // One bar type is used for all stirrups. Every stirrup is drawn with the same
                // bLeft orientation.
                barType = GetRebarBarType(3, chDensityDiam);
                for (i = 0; i < pDensityPos.Count; i++)
                {
                    pRebar = DrawLeftRight3DCloseDensity(pTransform, bLeft, chDensityDiam, x,
                        y + fEdgeB + pDensityPos[i], z, fTempB, fTempH, pEle, m_activeUIDocument.Document,
                        barType, "箍筋", "8");
                    // Only the first stirrup that passes the y1/y2 window is stored as entry 7.
                    // Later stirrups and later calls leave it unchanged.
                    if (TEleSteelSlab.m_pSteels[7] == null)
                    {
                        if (Math.Abs(y + fEdgeB + pDensityPos[i] - y1) <= y2)
                        {
                            TEleSteelSlab.m_pSteels[7] = pRebar;
                        }
                    }
                }
            }
            pDensityPos.Clear();

            barType = GetRebarBarType(3, chTopDiam);

            List<XYZ> points = new List<XYZ>();
            double temp = 0, x0, y0, z0;
            z0 = temp;
            y0 = temp;
            x0 = temp;
            // The y start is moved back by one top-bar diameter (0.5*(d+d)). Each longitudinal bar
            // is three points: a 0.18 leg, a corner at cover depth, then a run along y to 0.03
            // short of fH-fEdgeDist.
            UserToDevice(x - 0.5f * fEdgeB + 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x - 0.5f * fEdgeB + 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(fT + fEdgeTopH - 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x - 0.5f * fEdgeB + 0.035f, y + fH - fEdgeDist - 0.03f, ref x0, ref y0);
            UserToDevice(fT + fEdgeTopH - 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            pRebar = Create_reber_Bylines(pTransform, points, pEle, m_activeUIDocument.Document, barType, "纵筋", "5");
            // Entry 4 holds the top bar on the rib's -x face for a left rib. For a right rib it
            // holds the bar on the +x face.
            if (bLeft && TEleSteelSlab.m_pSteels[4] == null)
            {
                TEleSteelSlab.m_pSteels[4] = pRebar;
            }

            points.Clear();
            UserToDevice(x + 0.5f * fEdgeB - 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(fT + fEdgeTopH - 0.035f - 0.18f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x + 0.5f * fEdgeB - 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(fT + fEdgeTopH - 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x + 0.5f * fEdgeB - 0.035f, y + fH - fEdgeDist - 0.03f, ref x0, ref y0);
            UserToDevice(fT + fEdgeTopH - 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            pRebar = Create_reber_Bylines(pTransform, points, pEle, m_activeUIDocument.Document, barType, "纵筋", "5");
            points.Clear();
            if (!bLeft && TEleSteelSlab.m_pSteels[4] == null)
            {
                TEleSteelSlab.m_pSteels[4] = pRebar;
            }

            // The bottom bars repeat the top layout at z=-fEdgeDownH+0.035, with the 0.18 leg
            // turned upward. Entry 5 follows the same left/right rule as entry 4.
            UserToDevice(x - 0.5f * fEdgeB + 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(-fEdgeDownH + 0.035f + 0.18f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x - 0.5f * fEdgeB + 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(-fEdgeDownH + 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x - 0.5f * fEdgeB + 0.035f, y + fH - fEdgeDist - 0.03f, ref x0, ref y0);
            UserToDevice(-fEdgeDownH + 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            pRebar = Create_reber_Bylines(pTransform, points, pEle, m_activeUIDocument.Document, barType, "纵筋", "6");
            points.Clear();
            if (bLeft && TEleSteelSlab.m_pSteels[5] == null)
            {
                TEleSteelSlab.m_pSteels[5] = pRebar;
            }

            UserToDevice(x + 0.5f * fEdgeB - 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(-fEdgeDownH + 0.035f + 0.18f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x + 0.5f * fEdgeB - 0.035f, y + 0.035f - 0.5f * (fTopDiam + fTopDiam) * 0.001f, ref x0, ref y0);
            UserToDevice(-fEdgeDownH + 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x + 0.5f * fEdgeB - 0.035f, y + fH - fEdgeDist - 0.03f, ref x0, ref y0);
            UserToDevice(-fEdgeDownH + 0.035f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            pRebar = Create_reber_Bylines(pTransform, points, pEle, m_activeUIDocument.Document, barType, "纵筋", "6");
            points.Clear();
            if (!bLeft && TEleSteelSlab.m_pSteels[5] == null)
            {
                TEleSteelSlab.m_pSteels[5] = pRebar;
            }
            //腰筋
            barType = GetRebarBarType(3, 8);
            // Both waist-bar branches use bar code 8 and shape "01". Each places a pair mirrored
            // about x, one at x+offset and one at x-offset.
            float fBarDiam = GetSteelDiam(8, 3);
            RebarShape pRebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            float base_x, anchor_top, anchor_base, base_r, anchor_top_r, anchor_base_r;
            // A total rib depth under 0.8 starts the waist bars at 0.5fH-0.3, with table number 16
            // and entry 15. Otherwise they start at -0.5fH+0.025, with number 17 and entry 16.
            if (fEdgeTopH + fT + fEdgeDownH < 0.8f)
            {
                //在底板腰筋上部距离中
                anchor_top = 0.5f * fH - 0.3f;
                anchor_top_r = 0.5f * fH + 0.1f;
                anchor_base = fT + 0.07f - 0.02f - fBarDiam * 0.001f - 0.5f * fBarDiam * 0.001f;
                anchor_base_r = anchor_base;

                base_x = x - 0.5f * fEdgeB + 0.035f - 0.5f * fTopDiam * 0.001f + 0.5f * fBarDiam * 0.001f;
                base_r = base_x;
                pRebar = Create_reber_Byline(pTransform, base_x, anchor_top, anchor_base, base_r, anchor_top_r,
                    anchor_base_r, pEle, pTransform.BasisX, m_activeUIDocument.Document, pRebarShape, barType, null,
                    null, "腰筋", "16");
                base_x = x - (-0.5f * fEdgeB + 0.035f - 0.5f * fTopDiam * 0.001f + 0.5f * fBarDiam * 0.001f);
                base_r = base_x;
                pRebar = Create_reber_Byline(pTransform, base_x, anchor_top, anchor_base, base_r, anchor_top_r,
                    anchor_base_r, pEle, pTransform.BasisX, m_activeUIDocument.Document, pRebarShape, barType, null,
                    null, "腰筋", "16");
                // Only the second bar of the mirrored pair, at x minus the offset, can be
                // recorded.
                if (TEleSteelSlab.m_pSteels[15] == null)
                {
                    TEleSteelSlab.m_pSteels[15] = pRebar;
                }
            }
            else
            {
                anchor_top = -0.5f * fH + 0.025f;
                anchor_top_r = 0.5f * fH + 0.1f;
                anchor_base = fT + 0.07f - 0.02f - fBarDiam * 0.001f - 0.5f * fBarDiam * 0.001f;
                anchor_base_r = anchor_base;

                base_x = x - 0.5f * fEdgeB + 0.035f - 0.5f * fTopDiam * 0.001f + 0.5f * fBarDiam * 0.001f;
                base_r = base_x;
                pRebar = Create_reber_Byline(pTransform, base_x, anchor_top, anchor_base, base_r, anchor_top_r,
                    anchor_base_r, pEle, pTransform.BasisX, m_activeUIDocument.Document, pRebarShape, barType, null,
                    null, "腰筋", "17");
                base_x = x - (-0.5f * fEdgeB + 0.035f - 0.5f * fTopDiam * 0.001f + 0.5f * fBarDiam * 0.001f);
                base_r = base_x;
                pRebar = Create_reber_Byline(pTransform, base_x, anchor_top, anchor_base, base_r, anchor_top_r,
                    anchor_base_r, pEle, pTransform.BasisX, m_activeUIDocument.Document, pRebarShape, barType, null,
                    null, "腰筋", "17");
                if (TEleSteelSlab.m_pSteels[16] == null)
                {
                    TEleSteelSlab.m_pSteels[16] = pRebar;
                }
            }
            //变电箱阳台起吊预埋件
            FamilySymbol pFamilySymbol = null;
            // The hanger family is looked up only when a hanger name is set. Nuts are added only
            // when both that symbol and the balcony face are found.
            if (TEleSteelSlab.m_bHangerName != null && TEleSteelSlab.m_bHangerName.Length > 0)
            {
                pFamilySymbol = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel,TEleSteelSlab.m_bHangerFamilyName, TEleSteelSlab.m_bHangerName);
            }
            Face face = null;
            GetPrecastBalconyFace(pEle, pTransform, ref face);
            XYZ hostFaceNormal = pTransform.BasisX;
            if (face != null && pFamilySymbol != null)
            {
                // The two nuts sit 0.06 either side of 0.5fH - fEdgeDist - fHangerPos, at the
                // top-surface height fEdgeTopH+fT.
                AddBuildIn(pTransform, x, 0.5f * fH - fEdgeDist - fHangerPos + 0.06f, fEdgeTopH + fT, face,
                           hostFaceNormal, pFamilySymbol, "零时支撑预埋螺母");
                AddBuildIn(pTransform, x, 0.5f * fH - fEdgeDist - fHangerPos - 0.06f, fEdgeTopH + fT, face,
                           hostFaceNormal, pFamilySymbol, "零时支撑预埋螺母");
            }
            return;
        }

        /**
        @brief 画链接阳台板和肋的钢筋
        @param x X偏移
        @param y Y偏移
        @param z Z偏移
        @param fTempB 肋的宽度
        @param fTempH 肋的高度
        @param pEle  肋构件的实例
        @param doc   肋构件钢筋创建的文档
        @param bartype 钢筋的类型
        @param name  指定钢筋的名称
        @param sSteelNo 表的编号序号
        @note  画链接阳台板和肋的钢筋
        */
        public Rebar DrawLeftRight3DCloseDensity(Transform pTransform, bool bLeft, sbyte chDensityDiam, float x, float y, float z,
                                    float fTempB, float fTempH, Element pEle, Document doc,
                                    RebarBarType bartype, String name, String sSteelNo = "", int iCoef = 5)
        {
            // The stirrup is a closed rectangle in the x–z plane at constant y, traced with five
            // points. The first and last points go half a stirrup diameter past the start corner
            // so the two ends overlap.
            float fDensityDiam = GetSteelDiam(chDensityDiam, 3);
            List<XYZ> points = new List<XYZ>();
            double temp = 0, x0, y0, z0;
            z0 = temp;
            y0 = temp;
            x0 = temp;
            // The left version starts at the top +x corner and runs down, across and up. The right
            // version starts at the top -x corner and runs across, down and back, a mirror image.
            if (bLeft)
            {

                UserToDevice(x + 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z + 0.5f * fTempH + 0.5f * fDensityDiam * 0.001f, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x + 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z - 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x - 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z - 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x - 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z + 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x + 0.5f * fTempB + 0.5f * fDensityDiam * 0.001f, y, ref x0, ref y0);
                UserToDevice(z + 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
            }
            else
            {

                UserToDevice(x - 0.5f * fTempB - 0.5f * fDensityDiam * 0.001f, y, ref x0, ref y0);
                UserToDevice(z + 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x + 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z + 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x + 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z - 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x - 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z - 0.5f * fTempH, ref z0);
                points.Add(new XYZ(x0, y0, z0));
                UserToDevice(x - 0.5f * fTempB, y, ref x0, ref y0);
                UserToDevice(z + 0.5f * fTempH + 0.5f * fDensityDiam * 0.001f, ref z0);
                points.Add(new XYZ(x0, y0, z0));
            }
            Rebar pRebar = Create_reber_Bylines(pTransform, points, pEle, doc, bartype, name, sSteelNo);
            if (pRebar != null)
            {
                // Both ends get the 135-degree hook type for iCoef, but only if the bar was
                // created and the hook type was found. The returned Rebar may be null.
                RebarHookType pRebarHookType = GetRebarHookType(135, iCoef);
                if (pRebarHookType != null)
                {
                    pRebar.SetHookTypeId(0, pRebarHookType.Id);
                    pRebar.SetHookTypeId(1, pRebarHookType.Id);
                }
            }
            return pRebar;
        }
        /**
        @brief 画外侧边肋钢筋
        @param x X偏移
        @param y Y偏移
        @param z Z偏移
        @param fTempB 板肋区域箍筋加密区一框一圆四肢箍外边距离
        @param fTempH 板肋区域箍筋加密区一框一圆四肢箍外边距离
        @param pEle  肋构件的实例
        @param doc   肋构件钢筋创建的文档
        @param bartype 钢筋的类型
        @param name  指定钢筋的名称
        @param sSteelNo 表的编号序号
        @note  画外侧边肋钢筋
        */
        public Rebar DrawOutEdge3DCloseDensity(Transform pTransform, sbyte chDensityDiam, float x, float y, float z,
                                    float fTempB, float fTempH, Element pEle, Document doc,
                                    RebarBarType bartype, String name, String sSteelNo = "", int iCoef = 5)
        {
            // This builds the same five-point closed stirrup as the left-rib case, but in the y–z
            // plane at constant x. The 0.5*fTempB offsets and the half-diameter overlap are
            // applied along y.
            float fDensityDiam = GetSteelDiam(chDensityDiam, 3);
            List<XYZ> points = new List<XYZ>();
            //钢筋端头方位偏移
            double temp = 0, x0, y0, z0;
            z0 = temp;
            y0 = temp;
            x0 = temp;

            UserToDevice(x, y + 0.5f * fTempB, ref x0, ref y0);
            UserToDevice(z + 0.5f * fTempH + 0.5f * fDensityDiam * 0.001f, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x, y + 0.5f * fTempB, ref x0, ref y0);
            UserToDevice(z - 0.5f * fTempH, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x, y - 0.5f * fTempB, ref x0, ref y0);
            UserToDevice(z - 0.5f * fTempH, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x, y - 0.5f * fTempB, ref x0, ref y0);
            UserToDevice(z + 0.5f * fTempH, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x, y + 0.5f * fTempB + 0.5f * fDensityDiam * 0.001f, ref x0, ref y0);
            UserToDevice(z + 0.5f * fTempH, ref z0);
            points.Add(new XYZ(x0, y0, z0));

            Rebar pRebar = Create_reber_Bylines(pTransform, points, pEle, doc, bartype, name, sSteelNo);

            if (pRebar != null)
            {
                RebarHookType pRebarHookType = GetRebarHookType(135, iCoef);
                if (pRebarHookType != null)
                {
                    pRebar.SetHookTypeId(0, pRebarHookType.Id);
                    pRebar.SetHookTypeId(1, pRebarHookType.Id);
                }
            }
            return pRebar;
        }

        /**
          @brief  阳台肋钢筋边支座钢筋
          @param pTransform 变换矩阵
          @param x X 坐标
          @param y Y 坐标
          @param z 底部坐标
          @param fHornLen 腰筋外挑长度
          @param fVertLen 下面竖直长度
          @param pEle 当前构件
          @param doc 当前文档
          @param bartype 钢筋的类型
          @param name  钢筋的名字
          @param sSteelNo 钢筋表中的钢筋序号
        @note 阳台肋钢筋边支座钢筋
        */
        public Rebar DrawBalcony3DSpanSteel(Transform pTransform, float x, float y, float z,
                            float fHornLen, float fVertLen, Element pEle, Document doc,
                            RebarBarType bartype, String name, String sSteelNo = "")
        {
            const double temp = 0;
            double x0, y0, z0;
            z0 = temp;
            y0 = temp;
            x0 = temp;
            //按几何元素原有的转角变换坐标方式计算,反装
            List<XYZ> points = new List<XYZ>();
            // The bar is an L shape: it runs up from z-fVertLen to z at (x,y), then runs fHornLen
            // along +y at height z.
            UserToDevice(x, y, ref x0, ref y0);
            UserToDevice(z - fVertLen, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x, y, ref x0, ref y0);
            UserToDevice(z, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x, y + fHornLen, ref x0, ref y0);
            UserToDevice(z, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            return Create_reber_Bylines(pTransform, points, pEle, doc, bartype, name, sSteelNo);
        }


       /**
          @brief  阳台肋钢筋边支座钢筋
          @param pTransform 变换矩阵
          @param x X 坐标
          @param y Y 坐标
          @param z 底部坐标
          @param fHornLen 腰筋外挑长度
          @param fVertLen 下面竖直长度
          @param pEle 当前构件
          @param doc 当前文档
          @param bartype 钢筋的类型
          @param name  钢筋的名字
          @param sSteelNo 钢筋表中的钢筋序号
       @note 阳台肋钢筋边支座钢筋
       */
        public Rebar DrawBalcony3DWideSteel(Transform pTransform, float x, float y, float z,
                    float fHornLen, float fVertLen, Element pEle, Document doc,
                    RebarBarType bartype, String name, String sSteelNo = "")
        {
            const double temp = 0;
            double x0, y0, z0;
            z0 = temp;
            y0 = temp;
            x0 = temp;
            //按几何元素原有的转角变换坐标方式计算，正装
            List<XYZ> points = new List<XYZ>();

            // The bar is a U shape: two legs rise fVertLen above z at x±fHornLen/2, joined by a
            // base at height z at constant y.
            UserToDevice(x - 0.5f * fHornLen, y, ref x0, ref y0);
            UserToDevice(z + fVertLen, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x - 0.5f * fHornLen, y, ref x0, ref y0);
            UserToDevice(z, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x + 0.5f * fHornLen, y, ref x0, ref y0);
            UserToDevice(z, ref z0);
            points.Add(new XYZ(x0, y0, z0));
            UserToDevice(x + 0.5f * fHornLen, y, ref x0, ref y0);
            UserToDevice(z + fVertLen, ref z0);
            points.Add(new XYZ(x0, y0, z0));

            return Create_reber_Bylines(pTransform, points, pEle, doc, bartype, name, sSteelNo);
        }

        /**
        @brief 左右边肋钢筋图密度分布
        @param fL     板肋截面宽度
        @param fHangerPos  左侧极边第一道箍筋距离极端的距离
        @param pDensityPos 板肋区域箍筋加密区箍筋的分布位置
        @note 左右边肋钢筋图密度分布
        */
        public void GetLeftRightEdgeDensityPos(float fL, float fHangerPos, List<float> pDensityPos)
        {
            // Offsets are measured from the start of the side-rib length fL. Lengths under 0.1 add
            // nothing.
            if (fL < 0.1f)
                return;
            int i, count;
            // Up to three start stirrups go at 0.05, 0.10 and 0.15. A length of exactly 0.1 skips
            // this block because of the strict test.
            if (fL > 0.1f)
            {
                count = (int)(fL / 0.05f);
                if (count > 3)
                    count = 3;
                for (i = 0; i < count; i++)
                {
                    pDensityPos.Add(0.05f * (i + 1));
                }
            }
            // This fills between 0.15 and the ±0.15 hanger zone at about 0.2 spacing. Example:
            // fL=1.2 and fHangerPos=0.28 give temp=0.62, so 3 stirrups at 0.26, 0.46 and 0.66.
            float temp = fL - 0.15f - fHangerPos - 0.15f;
            if (temp > 0.2f)
            {
                count = (int)(temp / 0.2f - 0.001f);
                if (count < 1)
                    count = 1;
                for (i = 0; i < count; i++)
                {
                    pDensityPos.Add(0.15f + 0.5f * temp - 0.5f * (count - 1) * 0.2f + 0.2f * i);
                }
            }
            // The test reduces to fL > fHangerPos. The six stirrups start 0.15 before
            // fL-fHangerPos. Example: they run from 0.77 to 1.07.
            if (fL - 0.15f > fHangerPos - 0.15f)
            {
                for (i = 0; i < 6; i++)
                {
                    pDensityPos.Add(fL - fHangerPos - 0.15f + 0.06f * i);
                }
            }
            // The last stirrup always goes 0.05 before the end of fL, here 1.15.
            pDensityPos.Add(fL - 0.05f);
        }

        /**
       @brief 画移动式阳台施工图
       @param pEle 选取的构件实例
       @note 画移动式阳台施工图
       */
        public void PreBalconyWorkDraw(Element pEle)
        {
            // The exact type test turns away any element whose runtime type is not FamilyInstance.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;
            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            Transform pTransform = pFamilyInstance.GetTransform();
            // Drawing goes on only when the instance's X and Y axes match the project axes within
            // 0.001. Otherwise a message is shown and nothing is created.
            if (Math.Abs(pTransform.BasisX.X- 1) > 0.001 || Math.Abs(pTransform.BasisY.Y - 1) > 0.001)
            {
                System.Windows.Forms.MessageBox.Show("提示：阳台不旋转才能自动画加工图！");
                return;
            }
            // The drawing routines below run against TGsGlobal.WStates, so they need the command
            // data and active document copied over first.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;
            // A new canvas is created on each call. Its font and a 2.5 text-note type, scaled by
            // 0.001, become the document's default for text notes.
            TGsGlobal.WStates.DrawWindow.CanvasWin = new TCanvasWin();
            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();
            var fHeight = 2.5f * 0.001f;
            var pTextNodeType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(fHeight);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.TextNoteType, pTextNodeType.Id);
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            //若字符大小为2.5,图纸比例为20,则设为 GS-50
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000.0f;
            var dimName = $"GS-{(short)(fHeight * 1000 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001)}";
            double a = (short)(fHeight * 1000 + 0.001);

            // The dimension style named above becomes the canvas's dimension type and the
            // document's default linear dimension type, so dimensions made by the later views use
            // it.
            var pDimStyleType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(
                dimName, 0.8, 4, 1, 4, 1, "Revit", a, new Autodesk.Revit.DB.Color(0, 0, 0), 1);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = pDimStyleType;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(ElementTypeGroup.LinearDimensionType, pDimStyleType.Id);

            String strTitle = "";
            strTitle = pFamilyInstance.Symbol.Name + "阳台板三维真实图";
            // This first view is titled with the family type name, uses the canvas proportion as
            // its scale, and shows rebar through SetSteelShowIn3DView with both flags set.
            var pView = RENVEVEL.CreateView3D(m_activeUIDocument.Document, strTitle);
            pView.Scale = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.Rendering;
            SetSteelShowIn3DView(pEle, pView, true, true);
            // The views, sections and bar sheets are drawn in this fixed sequence. The steel
            // schedule and the tag-type change come after all of them, and the two FormBalconyJG
            // calls come last.
            TGsGlobal.States.GraphGroup.Draw3DBalconySteel(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconyTemplate(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconyUpView(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconyFrontView(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconyBackView(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconyLeftView(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconySect11(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconySect22(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconySlabSteel(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconyEdgeSteel(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconySect33(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconySect44(pEle);
            TGsGlobal.States.GraphGroup.DrawBalconySect55(pEle);
            strTitle = "阳台配筋表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateSteelSchedule(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document,strTitle);
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();

            TGsGlobal.States.GraphGroup.FormBalconyJGTemplate(pEle);
            TGsGlobal.States.GraphGroup.FormBalconyJGSteel(pEle);
        }

        /**
      @brief 画移动式阳台的三维配筋示意图
      @param pEle 选取的构件实例
      @note 画移动式阳台的三维配筋示意图
      */
        public void Draw3DBalconySteel(Element pEle)
        {
            // Anything other than an exact FamilyInstance is ignored.
            if (pEle.GetType() != typeof(FamilyInstance))
                return;

            FamilyInstance pFamilyInstance = (FamilyInstance)pEle;
            string strTitle = "";
            strTitle = pFamilyInstance.Symbol.Name + "三维配筋示意图";
            // This creates a second 3D view, separate from the rendered one in PreBalconyWorkDraw.
            // It uses a fixed scale of 20, fine detail and shading, and rebar shown with
            // SetSteelShowIn3DView's default flags.
            var pView = RENVEVEL.CreateView3D(TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, strTitle);
            pView.Scale = 20;
            pView.DetailLevel = ViewDetailLevel.Fine;
            pView.DisplayStyle = DisplayStyle.Shading;
            SetSteelShowIn3DView(pEle, pView);
            // After creation the view name parameter is overwritten with a fixed title, if the
            // parameter exists.
            var pView_name = pView.get_Parameter(BuiltInParameter.VIEW_NAME);
            if (pView_name != null)
                pView_name.Set("三维配筋示意图");
        }
    }
}
