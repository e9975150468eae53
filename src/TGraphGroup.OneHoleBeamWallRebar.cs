/*
 * Generates the reinforcement and embedded parts for a precast wall with a steel beam and one
 * rectangular opening, driven by a single call to SteelBeamWallForOneHole. The method reads the
 * wall, opening and span sizes from the instance, then clears the TEleSteelBeamWall slot arrays
 * and any existing steel or embeds. It then places lifting hangers, temporary support nuts and a
 * grid of tie bars through AddBuildIn. Last, it hands the computed ranges to the beam, pier,
 * above-opening, below-opening and span rebar routines. All coordinates are local to the instance
 * transform: the first runs from -0.5*tranT to 0.5*tranT, the second is fixed at the -0.5*tranW
 * face, and the third is height.
 */
using System ; 
using System . Collections . Generic ; 
using System . IO ; 
using System . Linq ; 
using System . Reflection ; 
using System . Text ; 
using System . Runtime . InteropServices ; 
using System . Resources ; 
using System . Windows . Media ; 
using System . Windows . Forms ; 
using System . Windows . Input ; 
using System . Windows . Documents ; 
using System . Windows . Shapes ; 
using System . Windows . Media . Imaging ; 
using System . Windows ; 
using System . Drawing ; 
using System . Xml ; 
using System . Data ; 
using System . ComponentModel ; 
using System . Media ; 
using Autodesk . Revit ; 
using Autodesk . Revit . UI ; 
using Autodesk . Revit . UI . Events ; 
using Autodesk . Revit . Attributes ; 
using Autodesk . Revit . DB ; 
using Autodesk . Revit . DB . Electrical ; 
using Autodesk . Revit . DB . Analysis ; 
using Autodesk . Revit . ApplicationServices ; 
using Element = Autodesk . Revit . DB . Element ; 
using Microsoft . Win32 ; 
using Button = Autodesk . Revit . UI . Button ; 
using DBB = Autodesk . Revit . DB ; 
using View = Autodesk . Revit . DB . View ; 
using GsNetTools ; 
using GsNetControlLibrary ; 
using System . Diagnostics ; 
using System . Linq . Expressions ; 
using PrivoNia ; 
using System . Collections . ObjectModel ; 

namespace PrivoNia
{
    public partial class TGraphGroup : TGraph
    {
        #region 钢梁预制墙-点
        /// <summary>
        /// The first coordinate is measured from the wall centre; holeW is the solid width left of
        /// the opening and holeX the opening width, so tranT - holeW - holeX is the solid width on
        /// the right. holeH is the opening's lower edge and holeY its height.
        /// </summary>
        public void SteelBeamWallForOneHole(Element pEle)
        {
            FamilyInstance fInstWall = (FamilyInstance)pEle;

            float tranW = 0, tranH = 0, tranT = 0;
            // If the main sizes cannot be read, nothing is deleted or added.
            if(!TGsGlobal.States.GraphGroup.GetPreBeamWallSize(fInstWall, ref tranW, ref tranH, ref tranT))
            {
                return;
            }

            // These defaults stay in effect for any value that GetPreBeamWallOtherSize leaves
            // untouched.
            float beamTopH = 0.1f,
                  beamBotH = 0.06f,
                  beamL = 0.1f,
                  beamOffset_L=0.1f,
                  windowMinSize=0.1f,
                  windowL = 0.37f;

            TGsGlobal.States.GraphGroup.GetPreBeamWallOtherSize(fInstWall, ref beamTopH, ref beamBotH, ref beamL, ref beamOffset_L, ref windowMinSize, ref windowL);

            float holeW = 0.0f, holeH = 0.0f, holeX = 0.0f, holeY = 0.0f;
            // An opening with near-zero width or height is treated as no opening, so the no-hole
            // routine handles the whole wall instead.
            if (!TGsGlobal.States.GraphGroup.GetPreWallHoleSize(fInstWall, ref holeW, ref holeH, ref holeX, ref holeY)
                    || Math.Abs(holeX) < 0.001 || Math.Abs(holeY) < 0.001)
            {
                this.SteelBeamWallForNoHole(pEle);
                return;
            }
            float spanOffsetW = 0.065f, spanW = 0.150f, spanOffsetL = 0.26f, spanL = 0.170f;
            // hasSpan comes only from the return value; the span defaults are used whenever it is
            // true but a value was not overwritten.
            bool hasSpan = TGsGlobal.States.GraphGroup.GetPreBeamWallWindowSpanSize(fInstWall, ref spanOffsetW, ref spanW, ref spanOffsetL, ref spanL);

            TLinkedList<Element> eleList = new TLinkedList<Element>();
            eleList.AddLast(pEle);
            // Both removal helpers run before anything is placed, so whatever they remove cannot
            // include items created further down.
            DelSteelOnPrecast(eleList);
            eleList.Clear();
            DelBuildInOnPrecast(pEle, null);

            #region 初始化

            DBB.Transform tranform = fInstWall.GetTransform();
            int ii = 0;
            // The TEleSteelBeamWall arrays are shared statics, so slots not refilled by this call
            // stay null rather than keeping elements from a previously processed wall.
            for (; ii < TEleSteelBeamWall.m_pMJ1s.Length; ii++)
            {
                TEleSteelBeamWall.m_pMJ1s[ii] = null;
            }

            for (ii = 0; ii < TEleSteelBeamWall.m_pMJ2s.Length; ii++)
            {
                TEleSteelBeamWall.m_pMJ2s[ii] = null;
            }

            for (ii = 0; ii < TEleSteelBeamWall.m_pVertSteels.Length; ii++)
            {
                TEleSteelBeamWall.m_pVertSteels[ii] = null;
            }

            for (ii = 0; ii < TEleSteelBeamWall.m_pHornSteels.Length; ii++)
            {
                TEleSteelBeamWall.m_pHornSteels[ii] = null;
            }

            for (ii = 0; ii < TEleSteelBeamWall.m_pBeamSteels.Length; ii++)
            {
                TEleSteelBeamWall.m_pBeamSteels[ii] = null;
            }

            for (ii = 0; ii < TEleSteelBeamWall.m_pUpSpanSteels.Length; ii++)
            {
                TEleSteelBeamWall.m_pUpSpanSteels[ii] = null;
            }

            for (ii = 0; ii < TEleSteelBeamWall.m_pDownSpanSteels.Length; ii++)
            {
                TEleSteelBeamWall.m_pDownSpanSteels[ii] = null;
            }

            // FirstOrDefault yields null when no bar type has exactly this name.
            Element element = new FilteredElementCollector(this.m_activeUIDocument.Document).OfClass(typeof(DBB.Structure.RebarBarType)).FirstOrDefault((Element t) => t.Name == "8 HPB300");

            DBB.Structure.RebarShape rebarShape1 = TGsGlobal.GetReBarShape(m_activeUIDocument.Document, "01");
            FamilySymbol listDeliveryHanger = null;
            // A hanger, support or link symbol is looked up only when its name is non-empty; a
            // null symbol later skips the matching placement block.
            if (TEleSteelBeamWall.m_bHangerName != null && TEleSteelBeamWall.m_bHangerName.Length > 0)
            {
                listDeliveryHanger = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bHangerFamilyName, TEleSteelBeamWall.m_bHangerName);
            }
            FamilySymbol listDeliverySupport = null;
            if (TEleSteelBeamWall.m_bSupportName != null && TEleSteelBeamWall.m_bSupportName.Length > 0)
            {
                listDeliverySupport = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bSupportFamilyName, TEleSteelBeamWall.m_bSupportName);
            }

            Face face1 = null, face2 = null;
            Face sideFace1 = null;
            float X1 = -0.5f * tranW, X2 = 0.5f * tranW, Y1 = -0.5f * tranT, Y2 = 0.5f * tranT;

            // face2 receives the hangers; sideFace1 receives the supports and tie bars. Any face
            // left null skips its block.
            this.GetPrecastWallFace(pEle, tranform, Y1, Y2, X1, X2, ref face1, ref face2, ref sideFace1);
            #endregion
            
            // The next expression is the horizontal centroid of a tranT by (tranH + windowL)
            // rectangle minus the opening's area, taken at its centre -0.5*tranT + holeW +
            // 0.5*holeX. For example, with tranT 3, tranH 2.8, windowL 0.37, holeW 0.6, holeX 1.2
            // and holeY 1.5, the result is -1.8*(-0.3)/(9.51 - 1.8), about 0.07.
            DBB.XYZ xyz = tranform.BasisX;
            //起吊点
            float lingshi = -holeY * holeX * (-0.5f * tranT + holeW + 0.5f * holeX) / (tranH * tranT + windowL * tranT - holeX * holeY);

            #region 添加吊件
            if (face2 != null && listDeliveryHanger != null)
            {
                float lingshi1, lingshi2;
                // The hanger on the wider solid side sits at that side's midpoint. The other
                // hanger's offset is then chosen so that the two points average to the centroid,
                // up to rounding.
                if (holeW > tranT - holeW - holeX)
                {
                    // This rounds to a 0.05 grid: 0.37 gives 7.4 + 0.5 = 7.9, which truncates to
                    // 7, giving 0.35. Because the cast truncates toward zero, negative values
                    // round toward zero-biased steps.
                    lingshi1 = 0.5f * holeW; lingshi1 = (int)(lingshi1 * 1000.0 / 50 + 0.5) * 50 * 0.001f;
                    lingshi2 = 2f * lingshi - (-0.5f * tranT + holeW - lingshi1) - (-0.5f * tranT + holeW + holeX);

                    lingshi2 = (int)(lingshi2 * 1000.0 / 50 + 0.5) * 50 * 0.001f;
                }
                else
                {
                    lingshi2 = 0.5f * (tranT - holeW - holeX) + 0.00f;
                    lingshi2 = (int)(lingshi2 * 1000.0 / 50 + 0.5) * 50 * 0.001f;


                    lingshi1 = -(2f * lingshi - (-0.5f * tranT + holeW + holeX + lingshi2) - (-0.5f * tranT + holeW));
                    lingshi1 = (int)(lingshi1 * 1000.0 / 50 + 0.5) * 50 * 0.001f;
                }

                // This turns the offsets from the opening edges into positions: the first is
                // measured left of the opening's left edge, and the second right of its right
                // edge.
                lingshi1 = -0.5f * tranT + holeW - lingshi1;
                lingshi2 = -0.5f * tranT + holeW + holeX + lingshi2;

                // Both hangers sit at height tranH + windowL; slots 0 and 1 of m_pMJ1s hold them.
                TEleSteelBeamWall.m_pMJ1s[0] = AddBuildIn(tranform, lingshi1, 0f, tranH + windowL, face2, xyz, listDeliveryHanger, "吊件");
                TEleSteelBeamWall.m_pMJ1s[1] = AddBuildIn(tranform, lingshi2, 0f, tranH + windowL, face2, xyz, listDeliveryHanger, "吊件");
            }
            #endregion

            #region 添加临支撑预埋件

            if (sideFace1 != null && listDeliverySupport != null)
            {
                float jIZUNITL = 0.55f, YU = 0.05f;

                #region 右
                if (tranT - holeW - holeX > 0.2f)
                {
                    // WayY is recomputed back to its own value, so the nut lands 0.05 from the
                    // right pier's midpoint toward the opening. With a 1.2 pier and tranT 3, it
                    // sits at 1.5 - 0.65 = 0.85.
                    float WayY = 0.5f * (tranT - holeW - holeX) + YU, lingshi5 = 0;
                    lingshi5 = tranT - holeW - holeX - WayY;
                    WayY = tranT - holeW - holeX - lingshi5;
                    // The two nuts on each side sit at heights 0.55 and 0.55 + 1.39 - windowL;
                    // with the default windowL of 0.37, that is 1.57.
                    TEleSteelBeamWall.m_pMJ2s[0] = AddBuildIn(tranform, 0.5f * tranT - WayY, -0.5f * tranW, jIZUNITL, sideFace1, xyz, listDeliverySupport, "零时支撑预埋螺母");

                    TEleSteelBeamWall.m_pMJ2s[1] = AddBuildIn(tranform, 0.5f * tranT - WayY, -0.5f * tranW, jIZUNITL + 1.39f - windowL, sideFace1, xyz, listDeliverySupport, "零时支撑预埋螺母");
                }
                #endregion

                #region 左
                // Slots 2 and 3 hold the left-side nuts; the left position mirrors the right one,
                // ending 0.05 past the left pier's midpoint.
                if (holeW > 0.2f)
                {
                    float WayY = 0.5f * holeW + YU, lingshi5 = 0;
                    lingshi5 = holeW - WayY;
                    WayY = holeW - lingshi5;

                    TEleSteelBeamWall.m_pMJ2s[3] = AddBuildIn(tranform, -(0.5f * tranT - WayY), -0.5f * tranW, jIZUNITL + 1.39f - windowL, sideFace1, xyz, listDeliverySupport, "零时支撑预埋螺母");
                    TEleSteelBeamWall.m_pMJ2s[2] = AddBuildIn(tranform, -(0.5f * tranT - WayY), -0.5f * tranW, jIZUNITL, sideFace1, xyz, listDeliverySupport, "零时支撑预埋螺母");
                }
                #endregion
            }
            #endregion

            FamilySymbol listDeliveryStrip1 = null;
            if (TEleSteelBeamWall.m_bLinkName != null && TEleSteelBeamWall.m_bLinkName.Length > 0)
            {
                listDeliveryStrip1 = TGsGlobal.States.GraphGroup.GetPrecastFamilySymbol(BuiltInCategory.OST_GenericModel, TEleSteelBeamWall.m_bLinkFamilyName, TEleSteelBeamWall.m_bLinkName);
            }

            #region 钢筋笼之间添加拉结筋

            if (sideFace1 != null && listDeliveryStrip1 != null)
            {
                int ss, ss1; float lingshix, lingshiy;
                float offsetSpan = 0.300f;

                //左边 
                if (holeW > beamL * 2 + 0.1f)
                {
                    // Columns are spaced 0.3 apart and centred on the pier. For holeW 0.9 and
                    // beamL 0.1, (0.7/0.3 - 0.001) truncates to 2, giving 3 columns at the centre
                    // and ±0.3.
                    int nnn_w = (int)((holeW - beamL * 2) / offsetSpan - 0.001f) + 1;
                    if (nnn_w < 1) nnn_w = 1;

                    // Rows are centred between holeH and tranH - beamTopH. A zero-height sill
                    // removes one row, and the count never drops below 1.
                    int nnn_h = (int)((tranH - holeH - beamTopH) / offsetSpan - 0.001f);
                    if (holeH < 0.001f) nnn_h--;
                    if (nnn_h < 1) nnn_h = 1;
                    for (ss = 0; ss < nnn_w; ss++)
                    {
                        lingshix = 0.5f * (-0.5f * tranT - 0.5f * tranT + holeW) + 0.5f * (nnn_w - 1) * offsetSpan - offsetSpan * ss; //x

                        // This loop uses <= and so places nnn_h + 1 rows, starting at the centre
                        // plus 0.5*(nnn_h - 1)*0.3. The below-opening and above-opening loops use
                        // < and place nnn_h rows.
                        for (ss1 = 0; ss1 <= nnn_h; ss1++)
                        {
                            lingshiy = 0.5f * (tranH - beamTopH + holeH) + 0.5f * (nnn_h - 1) * offsetSpan - offsetSpan * ss1; //y

                            AddBuildIn(tranform, lingshix, -0.5f * tranW, lingshiy, sideFace1, xyz, listDeliveryStrip1, "纤维拉结筋");
                        }
                    }
                }

                //右边 
                if (tranT - holeW - holeX > beamL * 2 + 0.1f)
                {
                    int nnn_w = (int)((tranT - holeW - holeX - beamL * 2) / offsetSpan - 0.001f) + 1;
                    if (nnn_w < 1) nnn_w = 1;

                    int nnn_h = (int)((tranH - holeH - beamTopH) / offsetSpan - 0.001f);
                    if (holeH < 0.001f) nnn_h--;
                    if (nnn_h < 1) nnn_h = 1;
                    for (ss = 0; ss < nnn_w; ss++)
                    {
                        lingshix = 0.5f * (-0.5f * tranT + holeW + holeX + 0.5f * tranT) + 0.5f * (nnn_w - 1) * offsetSpan - offsetSpan * ss; //x

                        for (ss1 = 0; ss1 <= nnn_h; ss1++)
                        {
                            lingshiy = 0.5f * (tranH - beamTopH + holeH) + 0.5f * (nnn_h - 1) * offsetSpan - offsetSpan * ss1; //y

                            AddBuildIn(tranform, lingshix, -0.5f * tranW, lingshiy, sideFace1, xyz, listDeliveryStrip1, "纤维拉结筋");
                        }
                    }
                }






                //下边 
                if (holeH > beamTopH * 2 + 0.1f)
                {
                    // Below and above the opening, columns span the full wall length, centred on
                    // 0. Here rows are centred at half of holeH.
                    int nnn_w = (int)((tranT - beamL * 2) / offsetSpan - 0.001f) + 1;
                    if (nnn_w < 1) nnn_w = 1;

                    int nnn_h = (int)((holeH - beamTopH) / offsetSpan - 0.001f);
                    if (nnn_h < 1) nnn_h = 1;
                    for (ss = 0; ss < nnn_w; ss++)
                    {
                        lingshix = 0.5f * (nnn_w - 1) * offsetSpan - offsetSpan * ss; //x

                        for (ss1 = 0; ss1 < nnn_h; ss1++)
                        {
                            lingshiy = 0.5f * holeH + 0.5f * (nnn_h - 1) * offsetSpan - offsetSpan * ss1; //y

                            AddBuildIn(tranform, lingshix, -0.5f * tranW, lingshiy, sideFace1, xyz, listDeliveryStrip1, "纤维拉结筋");
                        }
                    }
                }

                //上边 
                if (tranH - holeH - holeY > beamTopH * 2 + 0.1f)
                {
                    // This block runs only when the solid band above the opening exceeds twice
                    // beamTopH plus 0.1. Its rows are centred between the opening top and tranH.
                    int nnn_w = (int)((tranT - beamL * 2) / offsetSpan - 0.001f) + 1;
                    if (nnn_w < 1) nnn_w = 1;

                    int nnn_h = (int)((tranH - holeH - holeY - beamTopH) / offsetSpan - 0.001f);
                    if (nnn_h < 1) nnn_h = 1;
                    for (ss = 0; ss < nnn_w; ss++)
                    {
                        lingshix = 0.5f * (nnn_w - 1) * offsetSpan - offsetSpan * ss; //x

                        for (ss1 = 0; ss1 < nnn_h; ss1++)
                        {
                            lingshiy = 0.5f * (holeH + holeY + tranH) + 0.5f * (nnn_h - 1) * offsetSpan - offsetSpan * ss1; //y

                            AddBuildIn(tranform, lingshix, -0.5f * tranW, lingshiy, sideFace1, xyz, listDeliveryStrip1, "纤维拉结筋");
                        }
                    }
                }
            }
            #endregion

            // The remaining rebar routines run after all embeds are placed, and each works from
            // the ranges computed here.
            SteelBeamForBeamWall(pEle, tranW, tranH, tranT, windowL);

            bool hasTwoSpan = false;
            // Two spans count as equal when the left and right pier widths differ by under 1 mm.
            if (Math.Abs(holeW - (tranT - holeW - holeX)) < 0.001) hasTwoSpan = true;

            bool hasSpanLeft = false, hasSpanRight = false;
            // A pier wider than 1.01 sets its flag; each pier routine is then given the flag of
            // the opposite side.
            if (!(holeW <= 1.01f)) hasSpanLeft = true;
            if (!(tranT - holeW - holeX <= 1.01f)) hasSpanRight = true;

            #region 左边
            if (holeW > 0.2f)
            {
                DrawWallLeftSteelForBeamWall(pEle, holeW, holeH, holeY, hasTwoSpan, hasSpanRight, 0, "a", 0);

            }
            #endregion

            #region 右边
            if (tranT - holeW - holeX > 0.2f)
            {
                this.DrawWallRightSteelForBeamWall(pEle, tranT - holeW - holeX, holeH, holeY, hasTwoSpan, hasSpanLeft, 0, "a", 0);
            }
            #endregion

            #region 上边
            float jj1 = holeH + holeY, jj2 = tranH; float startPosX, endPosX;

            // The rebar above and below the opening starts at the opening's left edge only when a
            // left pier wider than 0.05 exists; otherwise it starts at the wall end. The right end
            // is chosen the same way.
            if (holeW > 0.05f) startPosX = -0.5f * tranT + holeW; else startPosX = -0.5f * tranT;
            if (tranT - holeW - holeX > 0.05f) endPosX = -0.5f * tranT + holeW + holeX; else endPosX = 0.5f * tranT;

            // The vertical range runs from the opening top to the wall height tranH.
            SteelWindowUpForBeamWall(pEle, tranW, jj1, jj2, startPosX, endPosX, tranT, 0, "", true);
            #endregion

            #region 下边
            // The vertical range here runs from the base up to the opening's lower edge.
            jj1 = 0.00f; jj2 = holeH;

            if (holeW > 0.05f) startPosX = -0.5f * tranT + holeW; else startPosX = -0.5f * tranT;
            if (tranT - holeW - holeX > 0.05f) endPosX = -0.5f * tranT + holeW + holeX; else endPosX = 0.5f * tranT;

            SteelWindowDownForBeamWall(pEle, tranW, jj1, jj2, startPosX, endPosX, tranT, 0, "", true);
            #endregion

            if (hasSpan)
            {
                // The span bars extend spanL past each side of the opening. Through the thickness,
                // they run from spanOffsetL beyond one face to the other face.
                startPosX = -0.5f * tranT + holeW - spanL;
                endPosX = -0.5f * tranT + holeW + holeX + spanL;

                jj1 = holeH + holeY;

                // The upper span strip is spanW tall and starts at the opening top.
                jj2 = jj1 + spanW;

                float tempp1 = -0.5f * tranW - spanOffsetL, tempp2 = 0.5f * tranW;
                SteelWindowUpSpanForBeamWall(pEle, jj1, jj2, startPosX, endPosX, tempp1, tempp2, tranW, "", true);

                // The lower span strip is spanOffsetW tall and ends at the opening's lower edge.
                jj2 = holeH;
                jj1 = jj2 - spanOffsetW;
                SteelWindowDownSpanForBeamWall(pEle, jj1, jj2, startPosX, endPosX, tempp1, tempp2, tranW, "", true);
            }
        }

        #endregion
    }
}
