/*
 * Builds the bottom reinforcement of a balcony slab as Revit Rebar elements hosted on a family
 * instance. It creates span bars laid across fB, wide bars laid along fH, and two steel bar
 * trusses, each made of one top chord, two bottom chords and two zigzag web bars. Bar diameter,
 * spacing and type come from density cells when those are found, and from defaults otherwise.
 * Every point is computed in the instance's local frame in metres, converted with UserToDevice and
 * mapped into the model with the instance transform. Chosen bars are stored in
 * TEleSteelSlab.m_pSteels, and the truss stage reuses the count and run length left by the
 * wide-bar stage, so the stages must run in this order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using WinForms = System.Windows.Forms;
using System.Collections;

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Lengths are in metres, and millimetre spacings and diameters are scaled by 0.001 where
        /// they are used. fLeftEdgeDist and fRightEdgeDist only decide whether each side gets an
        /// edge strip of width fEdgeB.
        /// </summary>
        public void SteelBalconySlab(Element pEle, float fLeftEdgeDist, float fRightEdgeDist, float fEdgeB, float fEdgeTopH, float fEdgeDownH, float fB, float fH, float fT)
        {
            //下排底筋配筋

            if (fB < 0.1f) return;
            // The instance transform maps each local point into the model, and its BasisY is the
            // normal passed for the chord bars.
            Transform tfs = (pEle as FamilyInstance).GetTransform();

            Rebar pRebar;
            RebarBarType pType;

            //////////////////////////Span中受力筋配筋////////////////////////////
            short sS1 = 200;
            // Defaults of 8 mm diameter, 200 mm spacing and type 3 apply when no density cell is
            // found for the span bars.
            sbyte chD1 = 8;
            sbyte chG1 = 3;
            short shLine = 0;
            //当前选中项目构件配筋
            TCell pBFCell = null, pEFCell = null;
            pBFCell = null;
            // When TransDensity succeeds and yields a density cell, SizeToStates is called first,
            // and only then are diameter, interval and type read from the shared
            // TGsGlobal.WStates.Parameter.Density.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForSpan, ref pBFCell, ref pEFCell, ref shLine))
            {
                if (pBFCell != null && pBFCell.GetCellType() == CELLTYPE.CT_DENSITY)
                {
                    pBFCell.SizeToStates();
                    chD1 = TGsGlobal.WStates.Parameter.Density.diameter;
                    sS1 = TGsGlobal.WStates.Parameter.Density.interval;
                    chG1 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }
            //////////////////////////Wide中受力筋配筋////////////////////////////
            short sS2 = 200;
            sbyte chD2 = 8;
            sbyte chG2 = 3;
            // The same lookup for the wide bars reuses pBFCell and pEFCell left by the span
            // lookup.
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelSlab.m_sBreinForWide, ref pBFCell, ref pEFCell, ref shLine))
            {
                if (pBFCell != null && pBFCell.GetCellType() == CELLTYPE.CT_DENSITY)
                {
                    pBFCell.SizeToStates();
                    chD2 = TGsGlobal.WStates.Parameter.Density.diameter;
                    sS2 = TGsGlobal.WStates.Parameter.Density.interval;
                    chG2 = TGsGlobal.WStates.Parameter.Density.type;
                }
            }

            float fSpanDiam1 = GetSteelDiam(chD1, 3);
            float fWideDiam2 = GetSteelDiam(chD2, 3);
            float fCurPositon;

            ////////////////////////左右跨钢筋///////////////////////
            float fSpanOffset = TEleSteelSlab.m_fUpInterval;
            float fEndDist = TEleSteelSlab.m_fEndDist;
            // Picks a target point a quarter of (0.5*fB - fEdgeB) from the centre and snaps it to
            // the nearest line of a grid with spacing fSpanOffset that starts at -0.5*fB + fEdgeB
            // + fEndDist. Adding 0.5 before the cast rounds to the nearest line. Example: fB=3,
            // fEdgeB=0.3, fEndDist=0.05, fSpanOffset=0.2 gives start -1.15 and target 0.3;
            // (1.45/0.2)+0.5=7.75 truncates to 7, so the point snaps to 0.25.
            fCurPositon = (0.5f * fB - fEdgeB) / 4.0f;
            int iParam1 = (int)(((fCurPositon - (-0.5f * fB + fEdgeB + fEndDist)) / fSpanOffset) + 0.5f);
            fCurPositon = -0.5f * fB + fEdgeB + fEndDist + iParam1 * fSpanOffset;
            pType = GetRebarBarType(chG1, chD1);
            float fCoverH = 0.02f;
            float fBarH1 = 0.12f;
            // Shape "3" span bars run from fStart to fEnd with leg lengths fBarL1 and fBarH1.
            // Shape "1" bars run from fEnd1 to fStart1 with length fBarW1.
            float fBarL1 = fH + 0.1f - 0.025f;
            float fBarW1 = fEdgeB + 0.32f - 0.025f;
            float fStart = -0.5f * fH + 0.035f;
            // Span bars are raised by the cover, one full wide-bar diameter and half their own
            // diameter, so they sit on top of the wide bars.
            float fEnd = fCoverH + fWideDiam2 * 0.001f + 0.5f * fSpanDiam1 * 0.001f;
            float fStart1 = fT + 0.07f - fCoverH + 0.5f * fSpanDiam1 * 0.001f;
            float fEnd1 = -0.5f * fH + 0.025f; ;
            float fCurY;
            float fLeft, fRight;
            // An edge strip is assumed only when fH - fLeftEdgeDist - fEdgeB exceeds 0.05 m;
            // otherwise span bars start at the slab edge. For example, fH=1.2, fLeftEdgeDist=1.0
            // and fEdgeB=0.2 give 0.0, so there is no strip.
            if (fH - fLeftEdgeDist - fEdgeB <= 0.05f)
            {
                fLeft = -0.5f * fB;
            }
            else
            {
                fCurY = -0.5f * fB + 0.035f;
                // Places two bars 0.035 m inside each side of the left strip, and the first one is
                // kept in m_pSteels[2].
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
                TEleSteelSlab.m_pSteels[2] = pRebar;
                fCurY = -0.5f * fB + fEdgeB - 0.035f;
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
                fLeft = -0.5f * fB + fEdgeB;
            }


            int m;
            // Places three bars at 0.1 m steps inward from fLeft, and the first and third also get
            // a shape "1" bar. A shape "1" bar lying within half fSpanOffset of the snapped point
            // is stored in m_pSteels[0], and each later match overwrites an earlier one.
            for (m = 0; m < 3; m++)
            {
                fCurY = fLeft + (m + 1) * 0.1f;
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
                // Fills m_pSteels[2] only when the left strip did not already set it.
                if (TEleSteelSlab.m_pSteels[2] == null) TEleSteelSlab.m_pSteels[2] = pRebar;
                if (m % 2 == 0)
                {
                    pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fEnd1, fStart1, fBarW1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "1");
                    if (Math.Abs(fCurPositon - fCurY) <= 0.5f * fSpanOffset)
                        TEleSteelSlab.m_pSteels[0] = pRebar;
                }
            }
            // Applies the same strip test to the right side, mirrored.
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
                fRight = 0.5f * fB;
            }
            else
            {
                fRight = 0.5f * fB - fEdgeB;
            }
            // Reserves 0.6 m for the three 0.1 m bars at each end and fills the remainder at
            // spacing sS1.
            float fLen = fRight - fLeft - 0.6f;
            // Subtracting 0.001 before truncating stops an exact multiple from adding an extra
            // bar, and at least one bar is always placed. Example: fLeft=-1, fRight=1, sS1=200
            // gives fLen=1.4 and 6.999, which truncates to 6 bars.
            iParam1 = (int)(fLen / (sS1 * 0.001f) - 0.001f);
            if (iParam1 < 1) iParam1 = 1;
            for (m = 0; m < iParam1; m++)
            {
                // Centres the bars between fLeft and fRight. For six bars at 0.2 m around 0, they
                // land at -0.5, -0.3, …, 0.5.
                fCurY = 0.5f * (fLeft + fRight) - 0.5f * (iParam1 - 1) * sS1 * 0.001f + sS1 * 0.001f * m;
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
                // A shape "1" bar goes on every other bar, or on every bar when the spacing is 150
                // mm or more.
                if (m % 2 == 0 || sS1 >= 150)
                {
                    pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fEnd1, fStart1, fBarW1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "1");
                    if (Math.Abs(fCurPositon - fCurY) <= 0.5f * fSpanOffset)
                        TEleSteelSlab.m_pSteels[0] = pRebar;
                }
            }
            // Mirrors the left end run, stepping inward from fRight.
            for (m = 0; m < 3; m++)
            {
                fCurY = fRight - (m + 1) * 0.1f;
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
                if (m % 2 == 0)
                {
                    pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fEnd1, fStart1, fBarW1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "1");
                    if (Math.Abs(fCurPositon - fCurY) <= 0.5f * fSpanOffset)
                        TEleSteelSlab.m_pSteels[0] = pRebar;
                }
            }
            // Adds the right strip's two bars only when that strip exists.
            if (fH - fRightEdgeDist - fEdgeB <= 0.05f)
            {
            }
            else
            {
                fCurY = 0.5f * fB - 0.035f;
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
                fCurY = 0.5f * fB - fEdgeB + 0.035f;
                pRebar = DrawBalcony3DSpanSteel(tfs, fCurY, fStart, fEnd, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "3");
            }
            ////////////////////////////////////////////////////////////

            fBarL1 = fB - 0.05f;
            // The wide-bar leg height of 0.15 m is capped so that, measured from fStart, it stays
            // below fEdgeTopH + fT - 0.02.
            fBarH1 = 0.15f;
            pType = GetRebarBarType(chG2, chD2);
            fCurY = 0.0f;
            // Wide bars sit at the cover plus half their own diameter, beneath the span bars.
            fStart = fCoverH + 0.5f * fWideDiam2 * 0.001f;
            // Places the first wide bar 0.09 m past fEdgeB along fH and keeps it in m_pSteels[3].
            fEnd = -0.5f * fH + fEdgeB + 0.09f;

            if (fBarH1 > fEdgeTopH + fT - 0.02f - fStart) fBarH1 = fEdgeTopH + fT - 0.02f - fStart;
            pRebar = DrawBalcony3DWideSteel(tfs, fCurY, fEnd, fStart, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "4");
            TEleSteelSlab.m_pSteels[3] = pRebar;
            // The run of wide bars fills fH after removing fEdgeB, the 0.09 m offset, 0.02 m at
            // the far end and 0.1 m for the closing pair. The count uses the same -0.001
            // truncation and one-bar minimum as the span bars.
            fLen = fH - fEdgeB - 0.09f - 0.02f - 0.1f;
            iParam1 = (int)(fLen / (sS2 * 0.001f) - 0.001f);
            if (iParam1 < 1) iParam1 = 1;
            for (m = 0; m < iParam1; m++)
            {
                // Centres the bars within fLen. The last bar sits at 0.5*fLen +
                // 0.5*(iParam1-1)*spacing past the first position, and the second truss reuses
                // this position.
                fEnd = -0.5f * fH + fEdgeB + 0.09f + 0.5f * fLen - 0.5f * (iParam1 - 1) * sS2 * 0.001f + sS2 * 0.001f * m;
                pRebar = DrawBalcony3DWideSteel(tfs, fCurY, fEnd, fStart, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "4");
            }
            // Adds two closing wide bars at 0.02 m and 0.12 m from the far end.
            fEnd = 0.5f * fH - 0.02f;
            pRebar = DrawBalcony3DWideSteel(tfs, fCurY, fEnd, fStart, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "4");
            fEnd = 0.5f * fH - 0.02f - 0.1f;
            pRebar = DrawBalcony3DWideSteel(tfs, fCurY, fEnd, fStart, fBarL1, fBarH1, pEle, m_activeUIDocument.Document, pType, "底筋", "4");
            //////////////////////////////////////////////////////
            //设置钢筋3D显示方式
            View3D pView3D1 = null;
            View3D pView3D2 = null;

            // Truss diameters, overall height fUpH and bottom-chord spacing fLength are read from
            // TEleSteelSlab.
            sbyte chUpDiam = TEleSteelSlab.m_chUpDiam;
            sbyte chDownDiam = TEleSteelSlab.m_chDownDiam;
            sbyte chMidDiam = TEleSteelSlab.m_chMidDiam;
            float fUpH = TEleSteelSlab.m_fUpDownH;
            float fLength = TEleSteelSlab.m_fDownWide;
            string P_Note;
            // The note starts with "A" when the top chord diameter is 8 mm or less and "B"
            // otherwise, followed by the height passed through mTomm. Every truss bar receives
            // this note.
            if (chUpDiam <= 8)
            {
                P_Note = "A" + TGsGlobal.mTomm(fUpH).ToString();
            }
            else
            {
                P_Note = "B" + TGsGlobal.mTomm(fUpH).ToString();
            }
            RebarHookOrientation rho0 = RebarHookOrientation.Left;
            RebarHookOrientation rho1 = RebarHookOrientation.Right;
            float fUpDiam = GetSteelDiam(chUpDiam, 3);
            float fDownDiam = GetSteelDiam(chDownDiam, 3);
            float fMidDiam = GetSteelDiam(chMidDiam, 3);
            RebarShape rs;
            rs = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            // iMaxSel caps the number of segments in one web Rebar, and longer webs are split into
            // several pieces.
            int iMaxSel = 100, iSel;
            //生成"上弦钢筋"
            float x1, x2, y1, y2, z1, z2;

            // m == 0 builds the truss near the far end and m == 1 builds the one next to the run
            // of wide bars.
            for (m = 0; m < 2; m++)
            {
                // Without a left strip, chords and web both start fEndDist from the edge. With a
                // strip, the web (x1) starts fEndDist past the strip, and the chords (x2) reach
                // 0.1 m back into it.
                if (fH - fEdgeB - fLeftEdgeDist <= 0.05f)
                {
                    x1 = -0.5f * fB + fEndDist;
                    x2 = x1;
                }
                else
                {
                    x1 = -0.5f * fB + fEdgeB + fEndDist;
                    x2 = -0.5f * fB + fEdgeB - 0.1f;
                }
                // Mirrors the left-end test at the right end into y1 and y2.
                if (fH - fEdgeB - fRightEdgeDist <= 0.05f)
                {
                    y1 = 0.5f * fB - fEndDist;
                    y2 = y1;
                }
                else
                {
                    y1 = 0.5f * fB - fEdgeB - fEndDist;
                    y2 = 0.5f * fB - fEdgeB + 0.1f;
                }

                if (m == 0)
                {
                    // Centres the first truss 0.12 m from the far end, on the second closing wide
                    // bar.
                    z1 = 0.5f * fH - 0.02f - 0.1f;
                }
                else
                {
                    // Centres the second truss half of fLength plus 0.005 m before the last wide
                    // bar of the centred run. This depends on the fLen and iParam1 left by the
                    // wide-bar stage.
                    z1 = -0.5f * fH + fEdgeB + 0.09f + 0.5f * fLen + 0.5f * (iParam1 - 1) * sS2 * 0.001f - 0.5f * fLength - 0.005f;
                }
                z2 = z1;
                // Bottom chord centres sit at the cover plus half their diameter.
                fStart = fCoverH + 0.0005f * fDownDiam;
                fEnd = fStart;

                pType = GetRebarBarType(chG1, chUpDiam);
                // The top chord centre is at fStart + fUpH - 0.5*(top + bottom diameter), which
                // equals cover + fUpH - top radius. This puts the top face of the top chord at
                // cover + fUpH, so fUpH is the height across the outer faces.
                pRebar = Create_reber_Byline(tfs, x2, z1, fStart + fUpH - 0.5f * (fUpDiam + fDownDiam) * 0.001f, y2, z2, fEnd + fUpH - 0.5f * (fUpDiam + fDownDiam) * 0.001f, pEle, tfs.BasisY, m_activeUIDocument.Document, rs, pType, pView3D1, pView3D2, "上弦钢筋", P_Note);

                pType = GetRebarBarType(chG1, chDownDiam);
                // Bottom chords are offset ±(0.5*fLength - bottom radius) from z1, so fLength
                // spans their outer faces.
                pRebar = Create_reber_Byline(tfs, x2, z1 - 0.5f * fLength + 0.5f * fDownDiam * 0.001f, fStart, y2, z2 - 0.5f * fLength + 0.5f * fDownDiam * 0.001f, fEnd, pEle, tfs.BasisY, m_activeUIDocument.Document, rs, pType, pView3D1, pView3D2, "下弦钢筋", P_Note);

                pRebar = Create_reber_Byline(tfs, x2, z1 + 0.5f * fLength - 0.5f * fDownDiam * 0.001f, fStart, y2, z2 + 0.5f * fLength - 0.5f * fDownDiam * 0.001f, fEnd, pEle, tfs.BasisY, m_activeUIDocument.Document, rs, pType, pView3D1, pView3D2, "下弦钢筋", P_Note);

                // The web gets one point per half fSpanOffset from x1 to y1, with at least 3
                // intervals so four or more points exist for the plane below. Example: y1-x1=2.0
                // and fSpanOffset=0.2 give 20 intervals and 21 points.
                iSel = (int)((y1 - x1) / (0.5f * fSpanOffset) + 0.001f);
                if (iSel < 3) iSel = 3;
                List<XYZ> lXYZs = new List<XYZ>();
                bool bFlag = false;
                int iPoint;
                // Even-indexed points sit beside the top chord at its top-face height, and
                // odd-indexed points sit beside a bottom chord at cover height, which forms the
                // zigzag.
                for (iPoint = 0; iPoint <= iSel; iPoint++)
                {
                    if (!bFlag)
                    {
                        x2 = x1;
                        y2 = z1 - 0.5f * (fUpDiam + fMidDiam) * 0.001f;
                        z2 = fStart + fUpH - 0.5f * (fUpDiam + fDownDiam) * 0.001f + 0.5f * fUpDiam * 0.001f;
                        // The middle diameter is set at the first point, so it is in effect when
                        // the web Rebar is created.
                        pType = GetRebarBarType(chG1, chMidDiam);
                        double dPoint1X = 0, dPoint1Y = 0, dPoint1Z = 0;
                        // UserToDevice converts the plan pair and the height separately. The point
                        // is then mapped by the transform when one exists.
                        UserToDevice(x2 + iPoint * 0.5f * fSpanOffset, y2, ref dPoint1X, ref dPoint1Y);
                        UserToDevice(z2, ref dPoint1Z);
                        XYZ oPoint1 = new XYZ(dPoint1X, dPoint1Y, dPoint1Z);
                        if (tfs != null)
                        {
                            //转换到3D视图坐标系下的点
                            oPoint1 = tfs.OfPoint(oPoint1);
                        }
                        lXYZs.Add(oPoint1);
                        bFlag = true;
                    }
                    else
                    {
                        x2 = x1;
                        y2 = z1 - 0.5f * fLength + 0.5f * fDownDiam * 0.001f + 0.5f * (fDownDiam + fMidDiam) * 0.001f;
                        // fStart minus the bottom radius equals the cover, the underside of the
                        // bottom chords.
                        z2 = fStart - 0.5f * fDownDiam * 0.001f;

                        Autodesk.Revit.DB.XYZ oPoint1 = new Autodesk.Revit.DB.XYZ();
                        double dPoint1X = 0, dPoint1Y = 0, dPoint1Z = 0;
                        UserToDevice(x2 + iPoint * 0.5f * fSpanOffset, y2, ref dPoint1X, ref dPoint1Y);
                        UserToDevice(z2, ref dPoint1Z);
                        oPoint1 = new Autodesk.Revit.DB.XYZ(dPoint1X, dPoint1Y, dPoint1Z);
                        if (tfs != null)
                        {
                            //转换到3D视图坐标系下的点
                            oPoint1 = tfs.OfPoint(oPoint1);
                        }
                        lXYZs.Add(oPoint1);
                        bFlag = false;
                    }
                }
                int iCounter = 0;
                // Computes the number of pieces as the ceiling of segments over iMaxSel. For
                // example, 20 segments give 1 piece and 250 segments give 3.
                int iResult = (lXYZs.Count - 1) / iMaxSel + 1;
                int x = 0;
                for (x = 0; x < iResult; x++)
                {
                    IList<Curve> curves1 = new List<Curve>();
                    Curve curve1 = default(Curve);
                    // Segments are taken in order, with iCounter continuing across pieces. A piece
                    // closes once it holds more than (N-1)/iResult segments, so neighbouring
                    // pieces share an end point; 250 segments split into 84, 84 and 82.
                    for (; iCounter < lXYZs.Count - 1;)
                    {
                        curve1 = Line.CreateBound(lXYZs[iCounter], lXYZs[iCounter + 1]);
                        curves1.Add(curve1);
                        iCounter++;
                        if (curves1.Count > (lXYZs.Count - 1) / (iResult))
                            break;
                    }
                    Plane planeWork = null;
                    CurveLoop pCurveLoop = new CurveLoop();
                    // The normal of the bar plane comes from the first three web points, and every
                    // piece uses it.
                    pCurveLoop.Append(Line.CreateBound(lXYZs[0], lXYZs[1]));
                    pCurveLoop.Append(Line.CreateBound(lXYZs[1], lXYZs[2]));
                    pCurveLoop.Append(Line.CreateBound(lXYZs[2], lXYZs[0]));
                    planeWork = pCurveLoop.GetPlane();
                    Rebar pRebar1 = Rebar.CreateFromCurves(m_activeUIDocument.Document, RebarStyle.Standard, pType, null, null, pEle, planeWork.Normal, curves1, rho0, rho1, true, true);
                    if (pRebar1 != null)
                    {
                        // When the "注释" parameter exists, it receives P_Note.
                        Parameter pP1 = pRebar1.LookupParameter("注释");
                        if (pP1 != null)
                        {
                            pP1.Set(P_Note);
                        }
                        pRebar1.GetShapeDrivenAccessor().SetLayoutAsSingle();// 设置布局规则类型，使钢筋设置正确
                        //添加钢筋到上下都可见的三维视图
                        if (pView3D1 != null)
                        {
                            pRebar1.SetSolidInView(pView3D1, true);
                            pRebar1.SetUnobscuredInView(pView3D1, true);
                        }
                        if (pView3D2 != null)
                        {
                            pRebar1.SetSolidInView(pView3D2, true);
                            pRebar1.SetUnobscuredInView(pView3D2, true);
                        }
                    }
                }
                // Builds the second web on the other side of z1 with the signs of the offsets
                // reversed.
                bFlag = false;
                List<XYZ> lXYZs1 = new List<XYZ>();
                for (iPoint = 0; iPoint <= iSel; iPoint++)
                {
                    if (!bFlag)
                    {
                        x2 = x1;
                        // Mirrors the top point beside the top chord on the opposite side.
                        y2 = z1 + 0.5f * (fUpDiam + fMidDiam) * 0.001f;
                        z2 = fStart + fUpH - 0.5f * (fUpDiam + fDownDiam) * 0.001f + 0.5f * fUpDiam * 0.001f;
                        double dPoint1X = 0, dPoint1Y = 0, dPoint1Z = 0;
                        UserToDevice(x2 + iPoint * 0.5f * fSpanOffset, y2, ref dPoint1X, ref dPoint1Y);
                        UserToDevice(z2, ref dPoint1Z);
                        XYZ oPoint1 = new XYZ(dPoint1X, dPoint1Y, dPoint1Z);
                        if (tfs != null)
                        {
                            //转换到3D视图坐标系下的点
                            oPoint1 = tfs.OfPoint(oPoint1);
                        }
                        lXYZs1.Add(oPoint1);
                        bFlag = true;
                    }
                    else
                    {
                        x2 = x1;
                        // Mirrors the bottom point beside the other bottom chord.
                        y2 = z1 + 0.5f * fLength - 0.5f * fDownDiam * 0.001f - 0.5f * (fDownDiam + fMidDiam) * 0.001f;
                        z2 = fStart - 0.5f * fDownDiam * 0.001f;
                        double dPoint1X = 0, dPoint1Y = 0, dPoint1Z = 0;
                        UserToDevice(x2 + iPoint * 0.5f * fSpanOffset, y2, ref dPoint1X, ref dPoint1Y);
                        UserToDevice(z2, ref dPoint1Z);
                        XYZ oPoint1 = new XYZ(dPoint1X, dPoint1Y, dPoint1Z);
                        if (tfs != null)
                        {
                            //转换到3D视图坐标系下的点
                            oPoint1 = tfs.OfPoint(oPoint1);
                        }
                        lXYZs1.Add(oPoint1);
                        bFlag = false;
                    }
                }
                iCounter = 0;
                // Splits the second web into pieces in the same way as the first.
                iResult = (lXYZs1.Count - 1) / iMaxSel + 1;
                for (x = 0; x < iResult; x++)
                {
                    IList<Curve> curves1 = new List<Curve>();
                    Curve curve1 = default(Curve);
                    for (; iCounter < lXYZs.Count - 1;)
                    {
                        curve1 = Line.CreateBound(lXYZs1[iCounter], lXYZs1[iCounter + 1]);
                        curves1.Add(curve1);
                        iCounter++;
                        if (curves1.Count > (lXYZs1.Count - 1) / (iResult))
                            break;
                    }

                    Plane planeWork = null;
                    CurveLoop pCurveLoop = new CurveLoop();
                    pCurveLoop.Append(Line.CreateBound(lXYZs1[0], lXYZs1[1]));
                    pCurveLoop.Append(Line.CreateBound(lXYZs1[1], lXYZs1[2]));
                    pCurveLoop.Append(Line.CreateBound(lXYZs1[2], lXYZs1[0]));
                    planeWork = pCurveLoop.GetPlane();
                    Rebar pRebar1 = Rebar.CreateFromCurves(m_activeUIDocument.Document, RebarStyle.Standard, pType, null, null, pEle, planeWork.Normal, curves1, rho0, rho1, true, true);
                    if (pRebar1 != null)
                    {
                        Parameter pP1 = pRebar1.LookupParameter("注释");
                        if (pP1 != null)
                        {
                            pP1.Set(P_Note);
                        }
                        pRebar1.GetShapeDrivenAccessor().SetLayoutAsSingle();// 设置布局规则类型，使钢筋设置正确
                        //添加钢筋到上下都可见的三维视图
                        if (pView3D1 != null)
                        {
                            pRebar1.SetSolidInView(pView3D1, true);
                            pRebar1.SetUnobscuredInView(pView3D1, true);
                        }
                        if (pView3D2 != null)
                        {
                            pRebar1.SetSolidInView(pView3D2, true);
                            pRebar1.SetUnobscuredInView(pView3D2, true);
                        }
                    }
                }
            }
        }

    }
}
