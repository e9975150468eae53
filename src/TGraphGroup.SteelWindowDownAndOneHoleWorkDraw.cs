/*
 * Places the rebar for the wall strip below a window in a precast wall, and drives the full set of
 * working drawings for a precast wall with one opening. SteelWindowDown works out bar counts and
 * spacings in metres from the opening box. It draws vertical U-bar pairs through Draw3DWindowDown
 * and horizontal and tie bars through Create_reber_Byline and Draw3DWallPullSteelForMaxInterval,
 * and keeps sample bars in TEleSteelWall.m_pDownWindowSteels and a tie height in
 * TEleSteelWall.m_fHornZ. PreWallWorkDrawForOneHole checks the wall instance and sets shared text
 * and dimension styles. It then calls the drawing routines in a fixed order, numbering section
 * views as it goes and passing those numbers to the final detail step.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Ext = Autodesk.Revit.DB.ExtensibleStorage;


namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        /// <summary>
        /// Lengths are in metres and bar intervals in millimetres, hence the 0.001 factors
        /// throughout. fX1..fX2 and fZ1..fZ2 bound the zone, fWallB is the wall thickness, and the
        /// four extra lengths stretch the top and lower horizontal bars past each side of the zone.
        /// </summary>
        public void SteelWindowDown(Element pEle, float fWallB, float fZ1, float fZ2, float fX1, float fX2, float fUpLeftLen, float fUpRightLen,
            float fDownLeftLen, float fDownRightLen, string sPostStr)
        {
            FamilyInstance pXRec = (FamilyInstance)pEle;

            float fTempB = fWallB;
            float fH, fB;
            fH = fZ2 - fZ1;
            fB = fX2 - fX1;
            // A zone under 10 mm wide or high gets no bars at all, and the shared TEleSteelWall
            // slots are left as they were.
            if (fB < 0.01f)
            {
                return;
            }

            if (fH < 0.01f)
            {
                return;
            }

            float fMidX = 0.5f * (fX1 + fX2);
            float fZA;
            fZA = fZ1;

            Rebar pTempRebar;
            float fM, fN;

            int i;
            Transform transform = pXRec.GetTransform();

            float fDLCover = TEleSteelWall.m_fDistToEdge; ;
            RebarShape rebarShape = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");

            TCell pTemp;
            pTemp = null;

            short wMidSteelInterval = 200;
            sbyte nMidSteelType = 8, nSideSteelNum = 3;
            float fMidSteelDiam = GetSteelDiam(nMidSteelType, nSideSteelNum);

            sbyte nThinSteelType = 16;

            if (TGsGlobal.WStates.GraphGroup.TransSteel(TEleSteelWall.m_sAColSteel, ref pTemp, true))
            {
                if (pTemp != null)
                {
                    pTemp.SizeToStates();

                    if (pTemp.GetCellType() == (int)TCell.CELLTYPE.CELL_SINGLESTEEL)
                    {
                        nThinSteelType = TGsGlobal.WStates.Parameter.Steel.diameter;
                    }
                }
            }
            GetSteelDiam(nThinSteelType, nSideSteelNum);

            //竖向钢筋（贯通筋）
            int SteelNumber = (int)(fB / (0.001f * wMidSteelInterval) - 0.001f);

            float x;
            float y = 0f;
            float z = 0.5f * (0.03f + fH - 0.04f + 0.01f);
            float fSteelB = fTempB - 0.07f;
            float fSteelH = fH - 0.04f + 0.01f - 0.03f;
            RebarBarType barTypeMid = GetRebarBarType(nSideSteelNum, nMidSteelType);

            // The bar count rounds down and drops exact multiples: a width of 1.0 m gives 1.0/0.2
            // - 0.001 = 4.999, so 4 bars. They are centred on fMidX at offsets -0.3, -0.1, 0.1 and
            // 0.3 m. A width under 0.2 m gives 0 bars, and slot 2 is not written.
            for (i = 0; i < SteelNumber; i++)
            {
                //从中间向两侧布置
                x = fMidX - 0.5f * (SteelNumber - 1) * 0.001f * wMidSteelInterval + 0.001f * wMidSteelInterval * i;
                pTempRebar = Draw3DWindowDown(transform, x, y, z, fSteelB, fSteelH, fMidSteelDiam, pEle, m_activeUIDocument.Document,
                                barTypeMid, "竖向分布筋", "3c" + sPostStr);
                if (i == 0)
                {
                    TEleSteelWall.m_pDownWindowSteels[2] = pTempRebar;
                }
            }

            // 水平分布筋
            short wHorSteelInterval = 300;
            sbyte nHorSteelType = 8;
            sbyte nHorSteelNum = 3;
            // Zones lower than 0.89 m switch the horizontal bars from 300 to 200 mm spacing.
            if (fH < 0.89f)
            {
                wHorSteelInterval = 200;
            }
            float fHorSteelDiam = GetSteelDiam(nHorSteelType, 3);

            // 拉筋
            short wPullSteelInterval = 600;
            sbyte nPullSteelType = 6;
            sbyte nPullSteelNum = 3;
            float fPullSteelDiam = GetSteelDiam(nPullSteelType, 3);

            int nHorNum;
            float fHorLen = fH - 0.04f - 0.06f;
            // The horizontal bars span fHorLen, which keeps 40 mm clear at the top and 60 mm at
            // the bottom. The count rounds down like the vertical count and is raised to at least
            // 1.
            nHorNum = (int)(fHorLen / (wHorSteelInterval * 0.001f) - 0.001f);
            if (nHorNum < 1)
            {
                nHorNum = 1;
            }

            // Gap table: entries 0 and 1 each hold half of what is left after the regular gaps,
            // and the rest hold the interval. For fH = 0.8 m: spacing 200 mm, fHorLen 0.7 m,
            // nHorNum 3, giving gaps 0.15, 0.15, 0.2 and 0.2. The gaps always add up to fHorLen.
            float[] fHorSpace = new float[nHorNum + 1];
            fHorSpace[0] = 0.5f * (fHorLen - wHorSteelInterval * 0.001f * (nHorNum - 1));
            fHorSpace[1] = fHorSpace[0];
            for (i = 2; i < nHorNum - 1 + 2; i++)
            {
                fHorSpace[i] = wHorSteelInterval * 0.001f;
            }

            float fPullInterval = wPullSteelInterval * 0.001f;
            float fPullLen = 0f;
            x = y = z = 0f;
            z = fZA + fH - 0.04f;

            RebarBarType barTypeTop = GetRebarBarType(nHorSteelNum, 10);
            RebarBarType barTypeHor = GetRebarBarType(nHorSteelNum, nHorSteelType);
            RebarBarType barTypePull = GetRebarBarType(nPullSteelNum, nPullSteelType);

            // fM and fN are the two face lines across the thickness. Each sits 35 mm in from its
            // face, then moves outward by half a vertical and half a horizontal bar diameter, so
            // the horizontal bars lie against the outside of the vertical bars.
            fM = y - 0.5f * fTempB + 0.035f - 0.5f * fMidSteelDiam * 0.001f - 0.5f * fHorSteelDiam * 0.001f;
            fN = y + 0.5f * fTempB - 0.035f + 0.5f * fMidSteelDiam * 0.001f + 0.5f * fHorSteelDiam * 0.001f;

            // 顶部水平分布筋
            pTempRebar = Create_reber_Byline(transform, fMidX - 0.5f * fB - fUpLeftLen, fM, fZA + fH - 0.04f,
                fMidX + 0.5f * fB + fUpRightLen, fM, fZA + fH - 0.04f, pEle, transform.BasisY, m_activeUIDocument.Document,
                rebarShape, barTypeTop, (View3D)null, (View3D)null, "水平分布筋", "3a" + sPostStr);
            // The top pair uses bar type 10 and the upper extension lengths. Only the near-face
            // bar is kept in slot 0.
            TEleSteelWall.m_pDownWindowSteels[0] = pTempRebar;
            pTempRebar = Create_reber_Byline(transform, fMidX - 0.5f * fB - fUpLeftLen, fN, fZA + fH - 0.04f,
                fMidX + 0.5f * fB + fUpRightLen, fN, fZA + fH - 0.04f, pEle, transform.BasisY, m_activeUIDocument.Document,
                rebarShape, barTypeTop, (View3D)null, (View3D)null, "水平分布筋", "3a" + sPostStr);

            // fSideLen is the gap from each zone edge to the outermost vertical bar. For a 1.0 m
            // width with 4 bars it is (1.0 - 0.6)/2 = 0.2 m.
            float fSideLen = (fB - (SteelNumber - 1) * 0.001f * wMidSteelInterval) / 2f;
            float fPullMidX = 0.5f * (fX1 + fX2);
            z = fZA + fH - 0.04f;
            // fSteelB matches fN - fM, the centre-to-centre distance that the ties must bridge.
            fSteelB = fTempB - 0.07f + fMidSteelDiam * 0.001f + fHorSteelDiam * 0.001f;
            bool bPulled = false;

            // Runs nHorNum times, stepping down from the top bar level by fHorSpace[i]. It leaves
            // i at nHorNum, and the bottom pair after the loop uses that last gap. Across all gaps
            // the bottom bars end at fZA + 0.06.
            for (i = 0; i < nHorNum - 1 + 2 - 1; i++)
            {
                z -= fHorSpace[i];
                pTempRebar = Create_reber_Byline(transform, fMidX - 0.5f * fB - fDownLeftLen, fM, z,
                    fMidX + 0.5f * fB + fDownRightLen, fM, z, pEle, transform.BasisY, m_activeUIDocument.Document,
                    rebarShape, barTypeHor, (View3D)null, (View3D)null, "水平分布筋", "3b" + sPostStr);
                if (i == 0)
                {
                    TEleSteelWall.m_pDownWindowSteels[1] = pTempRebar;
                }
                pTempRebar = Create_reber_Byline(transform, fMidX - 0.5f * fB - fDownLeftLen, fN, z,
                    fMidX + 0.5f * fB + fDownRightLen, fN, z, pEle, transform.BasisY, m_activeUIDocument.Document,
                    rebarShape, barTypeHor, (View3D)null, (View3D)null, "水平分布筋", "3b" + sPostStr);

                // Ties fall on the first level, and on any level after a level that was skipped
                // (bPulled false). With a 300 or 200 mm spacing the distance test alone never
                // passes inside the loop, because 0.6 or 0.4 is not over 0.601. So ties land on
                // every other level.
                if (i == 0 || fPullLen + 0.001f * wHorSteelInterval > fPullInterval + 0.001f || !bPulled)
                {
                    Draw3DWallPullSteelForMaxInterval(fPullMidX, transform, z, fSteelB, fSideLen, SteelNumber, fPullInterval,
                        fMidSteelDiam, wMidSteelInterval, fHorSteelDiam, fPullSteelDiam, pEle, rebarShape, barTypePull,
                        "拉筋", "3L" + sPostStr, 5, false, 3);
                    // Keeps the height of the most recent tied level in the loop for later use
                    // through TEleSteelWall.
                    TEleSteelWall.m_fHornZ = z;
                    fPullLen = 0f;
                    bPulled = true;
                }
                else
                {
                    bPulled = false;
                }
                fPullLen += 0.001f * wHorSteelInterval;
            }

            // 底部水平分布筋
            z -= fHorSpace[i];
            // The bottom pair of horizontal bars uses the lower extension lengths. It gets no slot
            // in m_pDownWindowSteels.
            pTempRebar = Create_reber_Byline(transform, fMidX - 0.5f * fB - fDownLeftLen, fM, z,
                fMidX + 0.5f * fB + fDownRightLen, fM, z, pEle, transform.BasisY, m_activeUIDocument.Document,
                rebarShape, barTypeHor, (View3D)null, (View3D)null, "水平分布筋", "3b" + sPostStr);
            pTempRebar = Create_reber_Byline(transform, fMidX - 0.5f * fB - fDownLeftLen, fN, z,
                fMidX + 0.5f * fB + fDownRightLen, fN, z, pEle, transform.BasisY, m_activeUIDocument.Document,
                rebarShape, barTypeHor, (View3D)null, (View3D)null, "水平分布筋", "3b" + sPostStr);
            fPullLen += fHorSpace[i];
            // fPullLen now includes the last loop step plus the bottom gap. If the last loop level
            // was tied and the spacing is 300 with nHorNum of 2 or more, 0.3 + 0.3 + 0.1 beats
            // 0.601 and the bottom level is tied. At 200 spacing the sum is 0.5, so the bottom is
            // tied only when the level above was skipped.
            if (fPullLen + 0.1f > fPullInterval + 0.001f || !bPulled)
            {
                Draw3DWallPullSteelForMaxInterval(fPullMidX, transform, z, fSteelB, fSideLen, SteelNumber, fPullInterval,
                    fMidSteelDiam, wMidSteelInterval, fHorSteelDiam, fPullSteelDiam, pEle, rebarShape, barTypePull,
                    "拉筋", "3L" + sPostStr, 5, false, -1);
                fPullLen = 0f;
            }
        }

        /// <summary>
        /// Draws one vertical bar position as two overlapping U-shaped bars in the thickness plane
        /// at x. Each point passes through UserToDevice before it becomes an XYZ. fTempB is the
        /// bar-to-bar width, fTempH the height, and z the vertical centre. Only the second bar is
        /// returned.
        /// </summary>
        public Rebar Draw3DWindowDown(Transform pTransform, float x, float y, float z, float fTempB, float fTempH, float fSteelDiam, Element pEle,
            Document doc, RebarBarType bartype, string name, string sSteelNo = "")
        {
            List<XYZ> arrrUp = new List<XYZ>();
            List<XYZ> arrrDown = new List<XYZ>();
            double xUp = 0, xDown = 0;
            double yUp = 0, yDown = 0;
            double zUp = 0, zDown = 0;
            float fTempCol;
            // fTempCol is how far each U's open ends reach past the centre line. It starts near
            // fTempB/8, and 0.5*fTempB + fTempCol is rounded to the nearest 5 mm. For fTempB =
            // 0.13: 0.08125 rounds to 0.080, so fTempCol = 0.015.
            fTempCol = 0.5f * fTempB + fTempB / 8.0f;
            fTempCol = ((int)(fTempCol * 1000.0 / 5.0 + 0.5)) * 5 * 0.001f;
            fTempCol -= 0.5f * fTempB;
            // First U: closed side at +0.5*fTempB, legs ending at y - fTempCol. All its heights
            // are raised by half a bar diameter.
            UserToDevice(x, y - fTempCol, ref xUp, ref yUp);
            UserToDevice(z - 0.5f * fTempH + 0.5f * 0.001f * fSteelDiam, ref zUp);
            arrrUp.Add(new XYZ(xUp, yUp, zUp));
            UserToDevice(x, y + 0.5f * fTempB, ref xUp, ref yUp);
            UserToDevice(z - 0.5f * fTempH + 0.5f * 0.001f * fSteelDiam, ref zUp);
            arrrUp.Add(new XYZ(xUp, yUp, zUp));
            UserToDevice(x, y + 0.5f * fTempB, ref xUp, ref yUp);
            UserToDevice(z + 0.5f * fTempH + 0.5f * 0.001f * fSteelDiam, ref zUp);
            arrrUp.Add(new XYZ(xUp, yUp, zUp));
            UserToDevice(x, y - fTempCol, ref xUp, ref yUp);
            UserToDevice(z + 0.5f * fTempH + 0.5f * 0.001f * fSteelDiam, ref zUp);
            arrrUp.Add(new XYZ(xUp, yUp, zUp));
            Rebar UpSteel = Create_reber_Bylines(pTransform, arrrUp, pEle, doc, bartype, name, sSteelNo);

            // Second U mirrors the first toward -0.5*fTempB and is lowered by half a diameter. The
            // legs of the two bars therefore overlap by 2*fTempCol across the centre, one bar
            // diameter apart in height.
            UserToDevice(x, y + fTempCol, ref xDown, ref yDown);
            UserToDevice(z - 0.5f * fTempH - 0.5f * 0.001f * fSteelDiam, ref zDown);
            arrrDown.Add(new XYZ(xDown, yDown, zDown));
            UserToDevice(x, y - 0.5f * fTempB, ref xDown, ref yDown);
            UserToDevice(z - 0.5f * fTempH - 0.5f * 0.001f * fSteelDiam, ref zDown);
            arrrDown.Add(new XYZ(xDown, yDown, zDown));
            UserToDevice(x, y - 0.5f * fTempB, ref xDown, ref yDown);
            UserToDevice(z + 0.5f * fTempH - 0.5f * 0.001f * fSteelDiam, ref zDown);
            arrrDown.Add(new XYZ(xDown, yDown, zDown));
            UserToDevice(x, y + fTempCol, ref xDown, ref yDown);
            UserToDevice(z + 0.5f * fTempH - 0.5f * 0.001f * fSteelDiam, ref zDown);
            arrrDown.Add(new XYZ(xDown, yDown, zDown));
            Rebar DownSteel = Create_reber_Bylines(pTransform, arrrDown, pEle, doc, bartype, name, sSteelNo);
            return DownSteel;
        }

        /// <summary>
        /// Builds the complete working-drawing package for a precast wall with one opening. The
        /// wall must be an exact FamilyInstance with a size and hole the GraphGroup helpers can
        /// read.
        /// </summary>
        public void PreWallWorkDrawForOneHole(Element pEle)
        {
            if (pEle.GetType() != typeof(FamilyInstance)) return;

            FamilyInstance pXRec = (FamilyInstance)pEle;

            Transform transform = pXRec.GetTransform();
            // Only two orientations pass: the identity, or a half turn where BasisX.X and BasisY.Y
            // are both -1, each within 0.001. Any other rotation shows the message and stops
            // before anything is drawn.
            if ((Math.Abs(transform.BasisX.X - 1) > 0.001 || Math.Abs(transform.BasisY.Y - 1) > 0.001) &&
               (Math.Abs(transform.BasisX.X + 1) > 0.001 || Math.Abs(transform.BasisY.Y + 1) > 0.001))
            {
                System.Windows.Forms.MessageBox.Show("提示：预制墙竖放不旋转才能自动画加工图！");
                return;
            }

            float fPreWallThick, fXLen, fYLen;
            fPreWallThick = fXLen = fYLen = 0;
            if (!TGsGlobal.States.GraphGroup.GetPreWallSize(pEle, ref fXLen, ref fYLen, ref fPreWallThick))
            {
                return;
            }

            float d1, d2, d3, d4;
            d4 = d3 = d2 = d1 = 0;
            // d1..d4 are filled from the hole data, and only d1 and d3 are used below.
            TGsGlobal.States.GraphGroup.GetPreWallHoleSize(pEle, ref d1, ref d2, ref d3, ref d4);

            // The WStates graph group draws with the command data and active document copied here,
            // so this copy must come before any WStates drawing call below.
            TGsGlobal.WStates.GraphGroup.m_commandData = TGsGlobal.States.GraphGroup.m_commandData;
            TGsGlobal.WStates.GraphGroup.m_activeUIDocument = TGsGlobal.States.GraphGroup.m_activeUIDocument;

            TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitFont();

            float REVIT_TEXT_SIZE = 0.0025f;
            TextNoteType txN = TGsGlobal.WStates.DrawWindow.CanvasWin.GetRevitTextNodeType(REVIT_TEXT_SIZE);
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(
                ElementTypeGroup.TextNoteType, txN.Id);

            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = 20;
            TGsGlobal.WStates.DrawWindow.CanvasWin.scaler = 1000;
            // With text size 0.0025 and proportion 20 the style name is "GS-50", since
            // 0.0025*1000*20 + 0.001 truncates to 50.
            string dimStyleName = string.Format("GS-{0}", (short)(REVIT_TEXT_SIZE * 1000.0f *
                TGsGlobal.WStates.DrawWindow.CanvasWin.proportion + 0.001));

            // b3 truncates 2.5 + 0.001 to 2 and is passed to the dimension style.
            double b3 = (short)(REVIT_TEXT_SIZE * 1000.0f + 0.001);

            ElementType dimType = TGsGlobal.WStates.DrawWindow.CanvasWin.GetGsDimStyle(
                dimStyleName, 0.8, 4, 1, 4.0, 1.0, "Revit", b3, new Color(0, 0, 0), 1.0);
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_pDimElementType = dimType;
            TGsGlobal.States.GraphGroup.m_activeUIDocument.Document.SetDefaultElementTypeId(
                ElementTypeGroup.LinearDimensionType, dimType.Id);

            string sViewName = "";

            // 三维真实图
            sViewName = pXRec.Symbol.Name + "墙" + "三维真实图";
            View3D mView3D = RENVEVEL.CreateView3D(m_activeUIDocument.Document, sViewName);
            mView3D.Scale = 20;
            mView3D.DetailLevel = ViewDetailLevel.Fine;
            mView3D.DisplayStyle = DisplayStyle.Realistic;
            SetSteelShowIn3DView(pEle, mView3D, true, true);

            // 墙模板综合图
            TGsGlobal.States.GraphGroup.DrawWallTemplateForOneHole(pEle);

            // 墙平面视图
            TGsGlobal.States.GraphGroup.DrawWallUpViewForOneHole(pEle);

            // 墙板钢筋平面布置图
            TGsGlobal.States.GraphGroup.DrawWallDownViewForOneHole(pEle);

            // 9视图之正立面
            TGsGlobal.States.GraphGroup.DrawWallRightViewForOneHole(pEle);

            // 三维模拟加工图
            TGsGlobal.States.GraphGroup.Draw3DPreWall(pEle);
            
            // 统计预埋设配件明细表
            sViewName = "预埋配件明细表";
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateBuildInSchedule(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);

            // 墙身钢筋平面布置图
            TGsGlobal.States.GraphGroup.DrawWallSteelWorkDrawForOneHole(pEle);

            // 9视图之背立面
            TGsGlobal.States.GraphGroup.DrawWall11ViewForOneHole(pEle);


            // 墙身配筋图
            int i;
            int[] bValidArry = new int[10];
            for (i = 0; i < bValidArry.Length; i++) bValidArry[i] = 0;
            int j;
            int[] bBarSelView = new int[10];
            for (j = 0; j < bBarSelView.Length; j++) bBarSelView[j] = 0;
            int nSelIndex, nBarIndex,nBarIndex2;
            nBarIndex = nBarIndex2 = 0;
            //国标图集中的A型钢筋
            nSelIndex = 1;
            // Section view numbers start at 2. Each drawing below takes the next number, and on
            // failure the number is taken back so the next drawing reuses it. Zeros in the two
            // arrays mark unused slots.
            nSelIndex += 1; // 主要考虑到水平缝的问题

            //左侧视图
            if (!TGsGlobal.States.GraphGroup.DrawWallLeftSectViewForOneHole(pEle, nSelIndex))
            {
                // On failure nSelIndex falls to 1, so the next view that succeeds still gets 2.
                nSelIndex -= 1;
            }
            else
            {
                bValidArry[nBarIndex] = nSelIndex;
                nBarIndex++;
            }

            // The dense-spacing interval defaults to 200 mm. It is replaced only when the density
            // text parses to a density cell, and only the interval is used afterwards.
            short wAintervalValue = 200;
            TCell pTempAColDensity, pTempACol;
            pTempAColDensity = null;
            pTempACol = null;
            short nTempSingleSteelNumberPerMeter = 2;
            if (TGsGlobal.WStates.GraphGroup.TransDensity(TEleSteelWall.m_sAColDensitySteel, ref pTempAColDensity, ref pTempACol,
                ref nTempSingleSteelNumberPerMeter))
            {
                if (pTempAColDensity != null)
                {
                    if (pTempAColDensity.GetCellType() == (int)TCell.CELLTYPE.CELL_DENSITYTSTEEL)
                    {
                        pTempAColDensity.SizeToStates();

                        sbyte nSteelDiam = TGsGlobal.WStates.Parameter.Density.diameter;
                        wAintervalValue = TGsGlobal.WStates.Parameter.Density.interval;
                        sbyte nWaistSteelType = TGsGlobal.WStates.Parameter.Density.type;
                    }
                }
            }

            bool blTemp = false;
            // Below 130 mm the denser region gets its own left section view, and the result is
            // stored in blTemp.
            if (wAintervalValue < 130)
            {
                nSelIndex++;
                blTemp = TGsGlobal.States.GraphGroup.DrawWallLeftAColDensitySectViewForOneHole(pEle, nSelIndex);
                if (!blTemp)
                {
                    nSelIndex -= 1;
                }
                else
                {
                    bValidArry[nBarIndex] = nSelIndex;
                    nBarIndex++;
                }
            }

            // 墙身左侧面示意图
            if (Math.Abs(d1 - (fYLen - d1 - d3)) > 0.01f)
            {
                // Right-side views are drawn only when d1 differs from fYLen - d1 - d3 by more
                // than 0.01. When the two sides match, the left views cover both.
                nSelIndex++;
                if (!TGsGlobal.States.GraphGroup.DrawWallRightSectViewForOneHole(pEle, nSelIndex))
                {
                    nSelIndex -= 1;
                }
                else
                {
                    bValidArry[nBarIndex] = nSelIndex;
                    nBarIndex++;
                }

                // The right dense-spacing view is tried only when the left one was not drawn.
                if (wAintervalValue < 130 && !blTemp)
                {
                    nSelIndex++;
                    if (!TGsGlobal.States.GraphGroup.DrawWallRightAColDensitySectViewForOneHole(pEle, nSelIndex))
                    {
                        nSelIndex -= 1;
                    }
                    else
                    {
                        bValidArry[nBarIndex] = nSelIndex;
                        nBarIndex++;
                    }
                }
            }

            // Top and vertical sections keep their numbers in their own variables rather than in
            // the arrays. A value of 0 means the view was not drawn.
            nSelIndex++;
            int nTopSelIndex = 0;
            if (!TGsGlobal.States.GraphGroup.DrawWallTopSectViewForOneHole(pEle, nSelIndex))
            {
                nSelIndex -= 1;
            }
            else
            {
                nTopSelIndex = nSelIndex;
            }

            int nVertSelIndex = 0;
            nSelIndex++;
            // If the first vertical section attempt (true) fails, a second one with false is made
            // after the beam and window sections, so its number comes after theirs.
            bool blVert = TGsGlobal.States.GraphGroup.DrawWallVertSectForOneHole(pEle, nSelIndex, true);
            if (!blVert)
            {
                nSelIndex -= 1;
            }
            else
            {
                nVertSelIndex = nSelIndex;
            }

            nSelIndex++;
            if (!TGsGlobal.States.GraphGroup.DrawWallLLBeamSectForOneHole(pEle, nSelIndex))
            {
                nSelIndex -= 1;
            }
            else
            {
                // Successful coupling-beam and below-window section numbers go into bBarSelView,
                // separate from the side views in bValidArry.
                bBarSelView[nBarIndex2] = nSelIndex;
                nBarIndex2++;
            }

            nSelIndex++;
            if (!TGsGlobal.States.GraphGroup.DrawWallDownWindowSectForOneHole(pEle, nSelIndex))
            {
                nSelIndex -= 1;
            }
            else
            {
                bBarSelView[nBarIndex2] = nSelIndex;
                nBarIndex2++;
            }

            if (!blVert)
            {
                nSelIndex++;
                if (!TGsGlobal.States.GraphGroup.DrawWallVertSectForOneHole(pEle, nSelIndex, false))
                {
                    nSelIndex -= 1;
                }
                else
                {
                    nVertSelIndex = nSelIndex;
                }
            }
            

            // 模拟墙身钢筋加工详图
            TGsGlobal.States.GraphGroup.Draw3DPreWallSteel(pEle);

            // 统计钢筋表
            sViewName = "预制墙钢筋表";
            // The steel schedule is built after all rebar drawings and the 3D steel view. It is
            // followed by the section tag update and the detail step, which takes the numbers
            // gathered above.
            TGsGlobal.WStates.DrawWindow.CanvasWin.CreateWallSteelSchedule(
                TGsGlobal.States.GraphGroup.m_activeUIDocument.Document, sViewName);

            // 剖面符号
            TGsGlobal.States.GraphGroup.ChangeMemberWorkDrawTagType();

            // 墙板吊装形态图
            TGsGlobal.States.GraphGroup.FormPreWallJGTemplate(pEle);

            // 配筋详图
            TGsGlobal.States.GraphGroup.FormPreWallJGSteelForOneHole(pEle,
                nTopSelIndex, nVertSelIndex, bValidArry, bBarSelView);
        }
    }
}
