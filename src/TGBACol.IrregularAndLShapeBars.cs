/*
 * Draws a concealed column's longitudinal bars as donuts and its stirrups as polylines. With
 * bDrawACol true they go on named layers through DrawColDensity; otherwise they go through
 * DrawColCJDensity, shifted by m_fDensityDeltX/Y. ShowYXDensity works from the stored bar
 * positions and stirrup corner arrays. ShowLDensity either hands off to ShowLFHDensity or builds
 * an L-shaped layout from H, B, H1, B1 and the bar count in Cell[0]. When m_chQuantWin is 1, both
 * read type, diameter and spacing from Cell[0] and Cell[1] and pass them to the canvas before
 * drawing. Both handle bSym by changing member geometry on entry and changing it back before
 * returning.
 */
using System;

namespace PrivoNia
{
    public partial class TGBACol
    {
        // 绘制暗柱Y向箍筋
        public void ShowYXDensity(bool bDrawACol = true, bool bHollowCornerSteel = false, bool bSym = false)
        {
            // Draws every bar in m_pSteelPos and every stirrup record in m_pDensityCorner. Each
            // record holds four corners. A record whose corners 0 and 1 coincide is drawn as one
            // two-point tie from corner 0 to corner 2. With bSym the bar and corner arrays are
            // mirrored in x while drawing.
            short i, j;
            // fScaY scales the direction offset added to m_fDensityDeltX/Y in the DrawColCJDensity
            // form. The constant is kept unless the canvas m_chRot is 1.
            float fScaX = 1.0f, fScaY = 0.17500001f;
            float r, tempX, tempY, gapX, gapY;
            sbyte diaA, diaB1, diaB2;
            short ins;
            sbyte type_L = 3;		// 图元的钢筋型号缺省值
            sbyte type_S = 3;		// 图元的箍筋型号缺省值		
            // Defaults for the canvas info calls: bar type 3, bar diameters 14, stirrup type 3,
            // stirrup diameter 8 and spacing 100.
            short interval = 100;
            diaA = diaB1 = 14;
            short iDiaH;
            sbyte dia_S = 8;		// 图元的箍筋直径缺省值	
            diaB2 = 8;
            // Cells are read only when m_chQuantWin is 1, and every
            // SetSteelInform/SetDensityInform call below has the same guard. So the defaults above
            // reach the canvas only when a cell is null or of another type.
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                TCell cellt = Cell[0];
                if (cellt != null)
                {
                    // Cell[0] supplies the bar data. diaA is used for the main (or inner corner)
                    // bars and diaB1 for the remaining bars.
                    if (cellt.GetCellType() == TCellType.CELL_COLUMN_STEEL || (cellt.GetCellType() == TCellType.CELL_PLUS_STEEL) || (cellt.GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL))
                    {	//TCELLSTEEL  //TCELLPLUSSTEEL		//TCELLPLUSSTEELS
                        if (cellt.GetCellType() == TCellType.CELL_COLUMN_STEEL)
                        {
                            // A single-diameter bar cell gives both groups the same diameter. Abs
                            // drops a negative sign stored in the diameter.
                            diaA = diaB1 = System.Math.Abs(((TSteel)cellt).diameter);
                            type_L = ((TSteel)cellt).type;
                        }
                        else if (cellt.GetCellType() == TCellType.CELL_PLUS_STEEL)
                        {
                            diaA = ((TPlusSteel)cellt).diameter1;
                            diaB1 = ((TPlusSteel)cellt).diameter2;
                            type_L = ((TPlusSteel)cellt).type1;
                        }
                        else if (cellt.GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL)
                        {
                            // For the multi-group cell, group 1 supplies diaB1 only when it has
                            // bars. With number[1] equal to 0, both groups take group 0's
                            // diameter.
                            diaA = ((TPlusSteels)cellt).diameter[0];
                            type_L = ((TPlusSteels)cellt).type[0];
                            if (((TPlusSteels)cellt).number[1] != 0)
                                diaB1 = ((TPlusSteels)cellt).diameter[1];
                            else
                                diaB1 = diaA;
                        }
                    }
                }
                cellt = Cell[1];
                if (cellt != null)
                {
                    if (cellt.GetCellType() == TCellType.TCellType_Density)
                    {	//TCELLDENSITY
                        // Called before the next lines read type, diameter and spacing from the
                        // global Parameter.Density, so the values used are those in the global
                        // state after this call.
                        cellt.SizeToStates();
                        type_S = TGsGlobal.WStates.Parameter.Density.type;
                        dia_S = TGsGlobal.WStates.Parameter.Density.diameter;
                        diaB2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        interval = TGsGlobal.WStates.Parameter.Density.interval;
                        // A negative cell number together with a positive interval gives diaB2
                        // directly. For number −10, diaB2 becomes 10 while dia_S keeps the global
                        // diameter.
                        if (((TDensity)cellt).number < 0 && ((TDensity)cellt).interval > 0)
                            diaB2 = System.Math.Abs(((TDensity)cellt).number);

                        // With chWallHornToDensity set and a negative number, diaB2 falls back to
                        // dia_S and the spacing is halved by short integer division, e.g. 100
                        // becomes 50 and 75 becomes 37.
                        if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 &&
                            ((TDensity)cellt).number < 0)
                        {	//D<0时的暗柱约束边缘构件Y向箍筋，由D箍筋取代	
                            diaB2 = dia_S;
                            interval /= 2;
                        }
                    }
                }
            } 	// if(TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin==1)

            ////X向镜像
            if (bSym)
            {
                // Mirror about the y axis: each bar's x is negated in place.
                for (ins = 0; ins < m_oSteelNum; ins++)
                    m_pSteelPos[ins].x = -m_pSteelPos[ins].x;
                // Evaluates to 2, so the swap loop runs for i = 0 and i = 1. The first pass swaps
                // corners 1 and 3; the second swaps corner 2 with itself.
                iDiaH = (short)System.Math.Floor(4 / 2.0 + 0.0001);
                for (j = 0; j < m_oDensityNum; j++)
                {
                    // Negating x alone would reverse a four-corner stirrup's winding. Reordering
                    // its corners to 0,3,2,1 reverses it back, so the turning direction is kept.
                    // Two-point tie records (corners 0 and 1 equal) are only negated.
                    if (System.Math.Abs(m_pDensityCorner[0, j].x - m_pDensityCorner[1, j].x) >= 0.001
                         || System.Math.Abs(m_pDensityCorner[0, j].y - m_pDensityCorner[1, j].y) >= 0.001)
                    {
                        for (i = 0; i < iDiaH; i++)
                        {
                            tempX = m_pDensityCorner[i + 1, j].x;
                            tempY = m_pDensityCorner[i + 1, j].y;
                            m_pDensityCorner[i + 1, j].x = m_pDensityCorner[4 - i - 1, j].x;
                            m_pDensityCorner[i + 1, j].y = m_pDensityCorner[4 - i - 1, j].y;
                            m_pDensityCorner[4 - i - 1, j].x = tempX;
                            m_pDensityCorner[4 - i - 1, j].y = tempY;
                        }
                    }
                    for (i = 0; i < 4; i++)
                        m_pDensityCorner[i, j].x = -m_pDensityCorner[i, j].x;
                }	// for(j=0;j<m_oDensityNum;j++)
            }

            // Layer for the bars. Every stirrup drawn later in the column form switches to the
            // 暗柱钢筋 layer just before its own call.
            if (bDrawACol)
            {
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
            }

            // coords receives the four device corners of a general stirrup; coord2 receives the
            // two device ends of a tie.
            TCoord[] coords = new TCoord[4];
            TCoord[] coord2 = new TCoord[4];
            if (!bDrawACol)
            {
                // In the DrawColCJDensity form the scale is divided by fCJRatio. In this method
                // fScaX only takes effect through fScaY when m_chRot is 1.
                fScaX /= TGsGlobal.WStates.ShowParameter.fCJRatio;
            }
            // With m_chRot 1 the offset scale follows the canvas proportion. For example,
            // proportion 100 and fScaX 1 give fScaY = 0.3.
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
                fScaY = 3e-3F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fScaX;
            // 绘制纵筋
            gapY = 5e-6f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;
            // gapY, set from the bar line width just above, is the Donut size for every bar here.
            // The bars must be drawn before the stirrup loop, which overwrites gapY with a
            // direction component.
            if (bDrawACol)
            {
                // Bars that GetCornerSteelNum flags 1 are drawn with diaA and the hollow flag;
                // bars flagged 0 are drawn with diaB1, filled. With m_oSteelNum 0 the array stays
                // null, but neither loop runs.
                if (bHollowCornerSteel)
                {	//角插筋无灰圈
                    sbyte[] pchCornerBars = null;
                    if (m_oSteelNum > 0) pchCornerBars = new sbyte[m_oSteelNum];
                    TGsGlobal.WStates.GraphGroup.GetCornerSteelNum(m_oSteelNum, m_pSteelPos, m_oDensityNum, m_pDensityCorner
                                   , m_pchFHDensitys, pchCornerBars);
                    // 绘制内部角插筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_L, diaA);
                    for (ins = 0; ins < m_oSteelNum; ins++)
                        if (pchCornerBars[ins] == 1)
                        {
                            UserToDevice(m_pSteelPos[ins].x, m_pSteelPos[ins].y, out tempX, out tempY);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapY, tempX, tempY, bHollowCornerSteel);
                        }
                    // 绘制外部角插筋，外部角插筋降级为普通纵筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_L, diaB1);
                    for (ins = 0; ins < m_oSteelNum; ins++)
                        if (pchCornerBars[ins] == 0)
                        {
                            UserToDevice(m_pSteelPos[ins].x, m_pSteelPos[ins].y, out tempX, out tempY);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapY, tempX, tempY, false);
                        }
                    if (pchCornerBars != null)
                    {
                        pchCornerBars = null;
                    }
                }
                else
                {
                    // Without hollow corner bars, every bar is reported with diaA and drawn
                    // filled; diaB1 is unused in this branch.
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_L, diaA);
                    for (ins = 0; ins < m_oSteelNum; ins++)
                    {
                        UserToDevice(m_pSteelPos[ins].x, m_pSteelPos[ins].y, out tempX, out tempY);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapY, tempX, tempY, false);
                    }
                }
            }

            // 绘制箍筋,无箍线时的暗柱Y向约束边缘构件，仅绘制Y向钢筋
            for (i = 0; i < m_oDensityNum; i++)
            {
                // Corners 0 and 1 agreeing within 0.001 in user units mark a single tie from
                // corner 0 to corner 2, reported with diaB2. Corner 3 of such a record is never
                // read.
                if (System.Math.Abs(m_pDensityCorner[0, i].x - m_pDensityCorner[1, i].x) < 0.001
                     && System.Math.Abs(m_pDensityCorner[0, i].y - m_pDensityCorner[1, i].y) < 0.001)
                {	// 两角点重合，两角点坐标相同，注意精度
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(type_S, diaB2, interval,
                            interval);
                    UserToDevice(m_pDensityCorner[0, i].x, m_pDensityCorner[0, i].y, out tempX, out tempY);
                    coord2[0].x = tempX;
                    coord2[0].y = tempY;
                    UserToDevice(m_pDensityCorner[2, i].x, m_pDensityCorner[2, i].y, out tempX, out tempY);
                    coord2[1].x = tempX;
                    coord2[1].y = tempY;
                    if (bDrawACol)
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        DrawColDensity(coord2, 2, false, 1);
                    }
                    else
                    {
                        // In the DrawColCJDensity form the tie is shifted along its own device
                        // direction by fScaY. For ends (0,0) and (3,4), r = 5 and the unit vector
                        // is (0.6, 0.8), giving an offset of (m_fDensityDeltX + 0.6·fScaY,
                        // m_fDensityDeltY + 0.8·fScaY). Ties shorter than 0.001 get no extra
                        // shift.
                        if (System.Math.Abs(coord2[1].x - coord2[0].x) > 0.001
                          || System.Math.Abs(coord2[1].y - coord2[0].y) > 0.001)
                        {
                            r = (float)Math.Sqrt((coord2[1].x - coord2[0].x) *
                                     (coord2[1].x - coord2[0].x) +
                                    (coord2[1].y - coord2[0].y) * (coord2[1].y - coord2[0].y));
                            gapX = (float)((coord2[1].x - coord2[0].x) / r);
                            gapY = (float)((coord2[1].y - coord2[0].y) / r);
                        }
                        else
                            gapX = gapY = 0;
                        DrawColCJDensity(coord2, 2, m_fDensityDeltX + fScaY * gapX,
                            m_fDensityDeltY + fScaY * gapY);
                    }

                    // Skips the four-corner path, which would otherwise draw the tie record as a
                    // quadrilateral.
                    continue;
                }

                // 一般箍线
                UserToDevice(m_pDensityCorner[0, i].x, m_pDensityCorner[0, i].y, out tempX, out tempY);
                coords[0].x = tempX;
                coords[0].y = tempY;
                UserToDevice(m_pDensityCorner[1, i].x, m_pDensityCorner[1, i].y, out tempX, out tempY);
                coords[1].x = tempX;
                coords[1].y = tempY;
                UserToDevice(m_pDensityCorner[2, i].x, m_pDensityCorner[2, i].y, out tempX, out tempY);
                coords[2].x = tempX;
                coords[2].y = tempY;
                UserToDevice(m_pDensityCorner[3, i].x, m_pDensityCorner[3, i].y, out tempX, out tempY);
                coords[3].x = tempX;
                coords[3].y = tempY;

                if (bDrawACol)
                {
                    //   绘制暗柱钢筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                    {
                        // Stirrups flagged in m_pchFHDensitys are reported with diaB2, the others
                        // with dia_S. Type and spacing are the same for both.
                        if (m_pchFHDensitys[i] == 1)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(type_S, diaB2,
                              interval, interval);
                        else
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(type_S, dia_S,
                              interval, interval);
                    }
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                    DrawColDensity(coords, 4, false, 1);
                }
                else
                {
                    // A flagged stirrup with distinct corners 0 and 3 is shifted by fScaY along
                    // the unit vector from corner 3 toward corner 0. A flagged stirrup whose
                    // corners 0 and 3 coincide falls through to the overlap tests.
                    if (m_pchFHDensitys[i] == 1
                        && (System.Math.Abs(coords[0].x - coords[3].x) > 0.001
                          || System.Math.Abs(coords[0].y - coords[3].y) > 0.001))
                    {
                        r = (float)Math.Sqrt((coords[0].x - coords[3].x) *
                                 (coords[0].x - coords[3].x) +
                                 (coords[0].y - coords[3].y) * (coords[0].y - coords[3].y));
                        gapX = (float)((coords[0].x - coords[3].x) / r);
                        gapY = (float)((coords[0].y - coords[3].y) / r);
                    }
                    else
                    {
                        // Edges are tested with OverLapDensity in user coordinates, in the order
                        // 0-1, 1-2, 2-3, 3-0. Only the first reported edge decides the shift; if
                        // none overlaps, the shift stays zero.
                        gapX = gapY = 0;
                        if (TGsGlobal.WStates.GraphGroup.OverLapDensity(i, m_pDensityCorner[0, i].x,
                         m_pDensityCorner[0, i].y, m_pDensityCorner[1, i].x, m_pDensityCorner[1, i].y,
                           m_oDensityNum, m_pDensityCorner, false))
                        {
                            // c2 + c3 − c0 − c1 is twice the vector from the midpoint of edge 0-1
                            // to that of edge 2-3, so the shift is half of fScaY toward the
                            // opposite side. For corners (0,0), (4,0), (4,2), (0,2): temp = (0,4),
                            // r = 4, gap = (0, 0.5).
                            tempX = coords[2].x + coords[3].x - coords[0].x - coords[1].x;
                            tempY = coords[2].y + coords[3].y - coords[0].y - coords[1].y;
                            r = (float)Math.Sqrt(tempX * tempX + tempY * tempY);
                            // When the opposite edge midpoints coincide (r ≤ 0.001), the shift
                            // stays zero instead of dividing by a near-zero length.
                            if (r > 0.001)
                            {
                                gapX = 0.5F * tempX / r;
                                gapY = 0.5F * tempY / r;
                            }
                        }
                        else if (TGsGlobal.WStates.GraphGroup.OverLapDensity(i, m_pDensityCorner[1, i].x,
                         m_pDensityCorner[1, i].y, m_pDensityCorner[2, i].x, m_pDensityCorner[2, i].y,
                           m_oDensityNum, m_pDensityCorner, false))
                        {
                            // Edge 1-2 overlaps: the half-unit shift points from its midpoint
                            // toward the midpoint of edge 3-0.
                            tempX = coords[0].x + coords[3].x - coords[2].x - coords[1].x;
                            tempY = coords[0].y + coords[3].y - coords[2].y - coords[1].y;
                            r = (float)Math.Sqrt(tempX * tempX + tempY * tempY);
                            if (r > 0.001)
                            {
                                gapX = 0.5F * tempX / r;
                                gapY = 0.5F * tempY / r;
                            }
                        }
                        else if (TGsGlobal.WStates.GraphGroup.OverLapDensity(i, m_pDensityCorner[2, i].x,
                         m_pDensityCorner[2, i].y, m_pDensityCorner[3, i].x, m_pDensityCorner[3, i].y,
                           m_oDensityNum, m_pDensityCorner, false))
                        {
                            // Edge 2-3 overlaps: the shift points toward edge 0-1.
                            tempX = coords[0].x + coords[1].x - coords[2].x - coords[3].x;
                            tempY = coords[0].y + coords[1].y - coords[2].y - coords[3].y;
                            r = (float)Math.Sqrt(tempX * tempX + tempY * tempY);
                            if (r > 0.001)
                            {
                                gapX = 0.5F * tempX / r;
                                gapY = 0.5F * tempY / r;
                            }
                        }
                        else if (TGsGlobal.WStates.GraphGroup.OverLapDensity(i, m_pDensityCorner[3, i].x,
                         m_pDensityCorner[3, i].y, m_pDensityCorner[0, i].x, m_pDensityCorner[0, i].y,
                           m_oDensityNum, m_pDensityCorner, false))
                        {
                            // Edge 3-0 overlaps: the shift points toward edge 1-2.
                            tempX = coords[1].x + coords[2].x - coords[0].x - coords[3].x;
                            tempY = coords[1].y + coords[2].y - coords[0].y - coords[3].y;
                            r = (float)Math.Sqrt(tempX * tempX + tempY * tempY);
                            if (r > 0.001)
                            {
                                gapX = 0.5F * tempX / r;
                                gapY = 0.5F * tempY / r;
                            }
                        }
                    }
                    // The base offset plus fScaY times the vector chosen above. That vector is a
                    // unit vector, a half-unit vector or zero.
                    DrawColCJDensity(coords, 4, m_fDensityDeltX + fScaY * gapX, m_fDensityDeltY + fScaY * gapY);
                }
            }		// for (i=0;i<m_oDensityNum;i++)

            ////X向镜像
            if (bSym)
            {
                // Repeats the entry mirror. Negating twice and swapping corners 1 and 3 twice
                // cancel, so a record that takes the same branch both times returns to its stored
                // form. The coincidence test here reads the mirrored corners, where slot 1 holds
                // the former corner 3.
                for (ins = 0; ins < m_oSteelNum; ins++)
                    m_pSteelPos[ins].x = -m_pSteelPos[ins].x;
                // Same value, 2, as at entry, computed in float.
                iDiaH = (short)System.Math.Floor(4 / 2.0f + 0.0001f);
                for (j = 0; j < m_oDensityNum; j++)
                {
                    if (System.Math.Abs(m_pDensityCorner[0, j].x - m_pDensityCorner[1, j].x) >= 0.001
                       || System.Math.Abs(m_pDensityCorner[0, j].y - m_pDensityCorner[1, j].y) >= 0.001)
                    {
                        for (i = 0; i < iDiaH; i++)
                        {
                            tempX = m_pDensityCorner[i + 1, j].x;
                            tempY = m_pDensityCorner[i + 1, j].y;
                            m_pDensityCorner[i + 1, j].x = m_pDensityCorner[4 - i - 1, j].x;
                            m_pDensityCorner[i + 1, j].y = m_pDensityCorner[4 - i - 1, j].y;
                            m_pDensityCorner[4 - i - 1, j].x = tempX;
                            m_pDensityCorner[4 - i - 1, j].y = tempY;
                        }
                    }
                    for (i = 0; i < 4; i++)
                        m_pDensityCorner[i, j].x = -m_pDensityCorner[i, j].x;
                }
            }
        }		// end of TGBAcol::ShowYXDensity(bool bDrawACol=true,bool bHollowCornerSteel=false)

        // 绘制L形暗柱纵筋及箍筋
        public void ShowLDensity(bool bDrawACol = true, bool bHollowCornerSteel = false, bool bSym = false)
        {
            // When chGZAColFHDensity is set and m_chYSBY is not 1, or chAColFHDensity is set and
            // m_chYSBY is 1, all drawing goes to ShowLFHDensity. Returning before the bSym swap
            // leaves H, B, H1 and B1 untouched.
            if ((TGsGlobal.WStates.ShowParameter.chGZAColFHDensity == 1 && m_chYSBY != 1)
              || (TGsGlobal.WStates.ShowParameter.chAColFHDensity == 1 && m_chYSBY == 1))
            {
                ShowLFHDensity(bDrawACol, bHollowCornerSteel, bSym);
                return;
            }

            float r, tempX, tempY, gapR;
            float gapX, gapY, edge;
            float fScaX = 1.0f, fScaY = 0.17500001f;
            bool bLIn, bRIn;
            // coords holds the eight corner bar positions of the L, first in user units and later
            // overwritten with device coordinates. coord2 holds either two tie ends or four hoop
            // corners.
            TCoord[] coords = new TCoord[8];
            TCoord[] coord2 = new TCoord[4];
            float tH, tB, tH1, tB1;
            short i, j;

            ////X向镜像
            if (bSym)
            {
                // Exchanging H with H1 and B with B1 swaps the legs, which reflects every point
                // built below across the local line y = x. coords[0] becomes (−(B−2r)/2,
                // −(B1−2r)/2), the original with x and y exchanged. The swap is undone at the end
                // of the method.
                tH = H;
                H = H1;
                H1 = tH;
                tH = B;
                B = B1;
                B1 = tH;
            }

            if (bDrawACol)
            {
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
            }
            if (!bDrawACol)
            {
                fScaX /= TGsGlobal.WStates.ShowParameter.fCJRatio;
            }
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
                fScaY = 3e-3F * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fScaX;

            // bLIn and bRIn stay false unless chBoundSameDensity is 1. They record whether the
            // outer corner at the end of each leg matches an m_pCorner entry with a positive
            // m_pchStretch value.
            bLIn = bRIn = false;
            if ((TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1))
            {
                // 下是否为角部阴影
                gapX = H - 0.5F * B1;
                // The corner at the end of the x leg is (H − B1/2, −B/2); for H = 0.6, B1 = 0.2, B
                // = 0.2 this is (0.5, −0.1). A match within 1e-3 on both axes sets bLIn.
                gapY = -0.5F * B;
                for (j = 0; j < m_oCornerNum; j++)
                {
                    if (m_pchStretch[j] > 0
                       && Math.Abs(m_pCorner[j].x - gapX) < 1e-3 && Math.Abs(m_pCorner[j].y - gapY) < 1e-3)
                    {		// 角筋相应位置为角阴影
                        bLIn = true;
                        break;
                    }
                }
                // 上
                gapX = 0.5F * B1;
                // The corner at the end of the y leg is (B1/2, H1 − B/2); a match sets bRIn.
                gapY = H1 - 0.5F * B;
                for (j = 0; j < m_oCornerNum; j++)
                {
                    if (m_pchStretch[j] > 0
                       && Math.Abs(m_pCorner[j].x - gapX) < 1e-3 && Math.Abs(m_pCorner[j].y - gapY) < 1e-3)
                    {		// 角筋相应位置为角阴影
                        bRIn = true;
                        break;
                    }
                }
            }

            // 缺省钢筋、箍筋型号、直径
            sbyte typeA, typeB1;
            // Same defaults as in ShowYXDensity, with typeA as the bar type and typeB1 as the
            // stirrup type.
            sbyte diaA, diaB1, diaB2;
            short interval = 100;
            diaA = diaB1 = 14;
            sbyte dia_S = 8;
            diaB2 = 8;
            typeA = typeB1 = 3;
            // The cell reading matches ShowYXDensity field for field, storing the types in typeA
            // and typeB1.
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                TCell cellt = Cell[0];
                if (cellt != null)
                {
                    if ((cellt.GetCellType() == TCellType.CELL_COLUMN_STEEL) || (cellt.GetCellType() == TCellType.CELL_PLUS_STEEL)
                                || (cellt.GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL))
                    {	//TCELLSTEEL  //TCELLPLUSSTEEL		//TCELLPLUSSTEELS
                        if (cellt.GetCellType() == TCellType.CELL_COLUMN_STEEL)
                        {
                            diaA = diaB1 = System.Math.Abs(((TSteel)cellt).diameter);
                            typeA = ((TSteel)cellt).type;
                        }
                        else if (cellt.GetCellType() == TCellType.CELL_PLUS_STEEL)
                        {
                            diaA = ((TPlusSteel)cellt).diameter1;
                            diaB1 = ((TPlusSteel)cellt).diameter2;
                            typeA = ((TPlusSteel)cellt).type1;
                        }
                        else if (cellt.GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL)
                        {
                            diaA = ((TPlusSteels)cellt).diameter[0];
                            typeA = ((TPlusSteels)cellt).type[0];
                            if (((TPlusSteels)cellt).number[1] != 0)
                                diaB1 = ((TPlusSteels)cellt).diameter[1];
                            else
                                diaB1 = diaA;
                        }
                    }
                }

                cellt = Cell[1];
                if (cellt != null)
                {
                    if (cellt.GetCellType() == TCellType.TCellType_Density)
                    {	//TCELLDENSITY
                        cellt.SizeToStates();
                        typeB1 = TGsGlobal.WStates.Parameter.Density.type;
                        dia_S = TGsGlobal.WStates.Parameter.Density.diameter;
                        diaB2 = TGsGlobal.WStates.Parameter.Density.diameter;
                        interval = TGsGlobal.WStates.Parameter.Density.interval;
                        if (((TDensity)cellt).number < 0 && ((TDensity)cellt).interval > 0)
                            diaB2 = System.Math.Abs(((TDensity)cellt).number);

                        if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1 &&
                            ((TDensity)cellt).number < 0)
                        {	//D<0时的暗柱约束边缘构件Y向箍筋，由D箍筋取代	
                            diaB2 = dia_S;
                            interval /= 2;
                        }
                    }
                }
            } 	// if(TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin==1)

            // The layout is drawn only for a bar cell of one of the three steel types. Otherwise
            // the method only assigns the layer and undoes the bSym swap.
            if (Cell[0] != null)
            {
                if ((Cell[0].GetCellType() == TCellType.CELL_COLUMN_STEEL) || (Cell[0].GetCellType() == TCellType.CELL_PLUS_STEEL) ||
                            (Cell[0].GetCellType() == TCellType.CELL_COLUMN_PLUS_STEEL))
                {
                    // gapY is the inset from the outline to a corner bar centre: half the bar line
                    // width plus the stirrup line width plus cover. edge drops the bar width and
                    // keeps half the stirrup width plus cover. Both sums are scaled by 1e-5.
                    gapY = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide +
                              TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                              TGsGlobal.WStates.ShowParameter.chWallProtect) * 1.0e-5f;
                    edge = (0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide +
             TGsGlobal.WStates.ShowParameter.chWallProtect) * 1.0e-5f;
                    // r is the inset in user units, via proportion / scaler and fScaX. edge is
                    // scaled without scaler because it is subtracted after UserToDevice.
                    r = gapY * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fScaX;
                    edge *= TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fScaX;
                    // gapR is the Donut size for every bar, using the same formula as
                    // ShowYXDensity's bar size.
                    gapR = 5e-6f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;
                    // Inset sizes: each leg width (B, B1) and leg length (H, H1) less 2r. With B =
                    // B1 = 0.2, H = H1 = 0.6 and r = 0.03 this gives tH = tH1 = 0.14 and tB = tB1
                    // = 0.54.
                    tH = B - 2 * r;
                    tB = H - 2 * r;
                    tH1 = B1 - 2 * r;
                    tB1 = H1 - 2 * r;

                    // The origin is the centre of the corner square, the x leg reaches tB − tH1/2
                    // and the y leg reaches tB1 − tH/2. With the numbers above the corners are: 0
                    // (−0.07,−0.07), 1 (0.07,−0.07), 2 (0.47,−0.07), 3 (0.47,0.07), 4 (0.07,0.07),
                    // 5 (0.07,0.47), 6 (−0.07,0.47), 7 (−0.07,0.07).
                    coords[0].x = -0.5f * tH1;
                    coords[0].y = -0.5f * tH;
                    coords[1].x = 0.5f * tH1;
                    coords[1].y = -0.5f * tH;
                    coords[2].x = tB - 0.5f * tH1;
                    coords[2].y = -0.5f * tH;
                    coords[3].x = tB - 0.5f * tH1;
                    coords[3].y = 0.5f * tH;
                    coords[4].x = 0.5f * tH1;
                    coords[4].y = 0.5f * tH;
                    coords[5].x = 0.5f * tH1;
                    coords[5].y = tB1 - 0.5f * tH;
                    coords[6].x = -0.5f * tH1;
                    coords[6].y = tB1 - 0.5f * tH;
                    coords[7].x = -0.5f * tH1;
                    coords[7].y = 0.5f * tH;
                    // A matched leg end has its two end bars moved out by r. With the numbers
                    // above, x goes from 0.47 to 0.5, the outline end found for bLIn.
                    if (bLIn)
                    {
                        coords[2].x += r;
                        coords[3].x += r;
                    }
                    if (bRIn)
                    {
                        coords[5].y += r;
                        coords[6].y += r;
                    }
                    // From here on coords holds device coordinates, and every later spacing, Donut
                    // call and stirrup uses them.
                    for (i = 0; i < 8; i++)
                    {
                        UserToDevice(coords[i].x, coords[i].y, out tempX, out tempY);
                        coords[i].x = tempX;
                        coords[i].y = tempY;
                    }
                    // After conversion edge is subtracted in device units from the moved end bars,
                    // so their inset from the leg end is edge instead of r.
                    if (bLIn)
                    {
                        coords[2].x -= edge;
                        coords[3].x -= edge;
                    }
                    if (bRIn)
                    {
                        coords[5].y -= edge;
                        coords[6].y -= edge;
                    }
                    if (bDrawACol)
                    {
                        // 绘制纵筋
                        if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typeA, diaA);
                        }
                        // The eight corner bars are reported with diaA, and the hollow flag is
                        // passed to each of them.
                        for (i = 0; i < 8; i++)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, coords[i].x, coords[i].y,
                                       bHollowCornerSteel);
                        }
                    }

                    // Intermediate bars drawn after this point are reported with diaB1, and their
                    // ties with diaB2.
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(typeA, diaB1);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(typeB1, diaB2, interval,
                            interval);
                    }
                    short iD, iDB1;
                    // iD counts the bar rows across width B, corners included: B < 0.29 gives 2, <
                    // 0.41 gives 3, < 0.71 gives 4, otherwise 5. iD − 2 intermediate pairs are
                    // drawn.
                    if (B < 0.29)
                        iD = 2;
                    else if (B < 0.41)
                        iD = 3;
                    else if (B < 0.71)
                        iD = 4;
                    else
                        iD = 5;
                    // 绘制上部匹配箍筋
                    if (iD > 2)
                    {
                        // Pairs across the x leg are spaced evenly from coords[2].y to
                        // coords[3].y, with one bar at coords[0].x and one at coords[2].x. For B =
                        // 0.5, iD = 4 and the rows sit at one and two thirds of the width.
                        tH = (coords[3].y - coords[2].y) / (iD - 1);
                        tB = coords[0].x;
                        tB1 = coords[0].y;
                        tH1 = coords[2].x;
                        gapY = coords[2].y;
                        for (i = 0; i < iD - 2; i++)
                        {
                            tB1 += tH;
                            gapY += tH;
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tB, tB1, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tH1, gapY, false);
                            }
                            // A tie joins each pair along the leg only when B exceeds 0.34, or
                            // when m_chYSBY is 1 and chStraitDensityForWide300 is set. B = 0.3
                            // gives three rows but no tie outside that case.
                            if ((B > 0.34) || (m_chYSBY == 1
                                   && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                            {
                                coord2[0].x = tB;
                                coord2[0].y = tB1;
                                coord2[1].x = tH1;
                                coord2[1].y = gapY;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(coord2, 2, false, 1);
                                }
                                else
                                {
                                    // In the DrawColCJDensity form these ties are shifted by fScaY
                                    // in x only.
                                    DrawColCJDensity(coord2, 2, m_fDensityDeltX + fScaY, m_fDensityDeltY);
                                }
                            }
                        }
                    } 	// if (iD>2)

                    // 绘制下部匹配箍筋
                    if (B1 < 0.29)
                        iDB1 = 2;
                    else if (B1 < 0.41)
                        iDB1 = 3;
                    else if (B1 < 0.71)
                        iDB1 = 4;
                    else
                        iDB1 = 5;
                    // Width B1 sets iDB1 by the same thresholds. Its pairs are spaced from
                    // coords[0].x to coords[1].x, with one bar on coords[0].y and one on
                    // coords[6].y, and are tied under the same test on B1, shifted by fScaY in y.
                    if (iDB1 > 2)
                    {
                        tH = (coords[1].x - coords[0].x) / (iDB1 - 1);
                        tB = coords[0].x;
                        tB1 = coords[0].y;
                        tH1 = coords[6].x;
                        gapY = coords[6].y;
                        for (i = 0; i < iDB1 - 2; i++)
                        {
                            tB += tH;
                            tH1 += tH;
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tB, tB1, false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tH1, gapY, false);
                            }
                            if ((B1 > 0.34)
                              || (m_chYSBY == 1
                                 && TGsGlobal.WStates.ShowParameter.chStraitDensityForWide300 == 1))
                            {
                                coord2[0].x = tB;
                                coord2[0].y = tB1;
                                coord2[1].x = tH1;
                                coord2[1].y = gapY;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(coord2, 2, false, 1);
                                }
                                else
                                {
                                    DrawColCJDensity(coord2, 2, m_fDensityDeltX, m_fDensityDeltY + fScaY);
                                }
                            }
                        }
                    } 	// if (iDB1>2)

                    // 绘制左右纵筋
                    Cell[0].SizeToStates();
                    // The total bar count is halved because the remaining bars are drawn in pairs.
                    // The eight corners plus 2(iD−2) + 2(iDB1−2) make 2(iD + iDB1), so the pairs
                    // left are N/2 − iD − iDB1. For N = 20 and iD = iDB1 = 3, four pairs remain.
                    if (Cell[0].GetCellType() == TCellType.CELL_COLUMN_STEEL)
                        iD = (short)(System.Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2
                                     - iD - iDB1);
                    else if (Cell[0].GetCellType() == TCellType.CELL_PLUS_STEEL)
                        iD = (short)((TGsGlobal.WStates.Parameter.PlusSteel.number1
                                      + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - iD - iDB1);
                    else
                        iD = (short)(((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - iD - iDB1);
                    // Nothing more is drawn along the legs when no pairs remain or the count is
                    // negative.
                    if (iD > 0)
                    {	// 绘制左右纵筋
                        short iD1 = 0;
                        short iD2 = 0;
                        short iMin1, iMin2;
                        bool bDraw;
                        // dMaxDist converts oAColMaxSteelDist (oYAColMaxSteelDist when m_chYSBY is
                        // 1) to user units by a factor of 1e-3.
                        float dMaxDist = 1e-3f * TGsGlobal.WStates.WorkDrawCtrl.oAColMaxSteelDist;
                        if (m_chYSBY == 1)
                            dMaxDist = 1e-3f * TGsGlobal.WStates.WorkDrawCtrl.oYAColMaxSteelDist;
                        // Minimum pairs for a leg: (clear length − 0.015) / dMaxDist, minus 0.01,
                        // truncated and clamped at 0. For H = 0.6, B1 = 0.2, dMaxDist = 0.2: 0.385
                        // / 0.2 = 1.925, minus 0.01 is 1.915, so iMin2 = 1.
                        if ((iMin2 = (short)((H - B1 - 0.015f) / dMaxDist
                                 + 0.99f - 1)) < 0)
                            iMin2 = 0;
                        if ((iMin1 = (short)((H1 - B - 0.015f) / dMaxDist
                                 + 0.99f - 1)) < 0)
                            iMin1 = 0;
                        // If the minimums fit, the surplus is split in proportion to H − B1 and H1
                        // − B, rounded for the x leg with the rest going to the y leg, and then
                        // the minimums are added. With iD = 4, equal legs and both minimums 1, the
                        // surplus of 2 splits 1 and 1, so each leg gets 2. Otherwise the whole
                        // count is split the same way with no minimums.
                        if (iD >= iMin1 + iMin2)
                        {		// 可以绘制纵筋
                            iD = (short)(iD - iMin1 - iMin2);
                            iD2 = (short)(iD * (H - B1) / (H - B1 + H1 - B) + 0.5f);
                            iD1 = (short)(iD - iD2);
                            iD2 += iMin2;
                            iD1 += iMin1;
                        }
                        else
                        {
                            iD2 = (short)(iD * (H - B1) / (H - B1 + H1 - B) + 0.5f);
                            iD1 = (short)(iD - iD2);
                        }
                        if (iD2 > 0)
                        {
                            // x-leg pairs: the gap from coords[1].x to coords[2].x is divided by
                            // iD2 + 1. Stepping back from coords[2] and coords[3] places every
                            // pair strictly between the end bars and coords[1]/coords[4].
                            tH = (coords[2].x - coords[1].x) / (iD2 + 1);
                            tB = coords[2].x;
                            tB1 = coords[2].y;
                            tH1 = coords[3].x;
                            gapY = coords[3].y;
                            bDraw = false;
                            bool bFHZJ = false;
                            // For m_chYSBY −1, every pair is tied when twice the spacing exceeds
                            // fNoDensityMaxDist times scaler.
                            if (m_chYSBY == -1
                               && 2 * tH > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
                            {
                                bFHZJ = true;
                            }
                            for (j = 0; j < iD2; j++)
                            {
                                tB -= tH;
                                tH1 -= tH;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tB, tB1, false);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tH1, gapY, false);
                                }
                                // Every pair is tied when m_chYSBY is at least 1 or bFHZJ holds.
                                // Otherwise bDraw alternates so only the 2nd, 4th, … pairs are
                                // tied; with iD2 = 3 only the middle pair is.
                                if (bDraw || m_chYSBY >= 1
                                   || bFHZJ)
                                {	// 有复合箍
                                    coord2[0].x = tB;
                                    coord2[0].y = tB1;
                                    coord2[1].x = tH1;
                                    coord2[1].y = gapY;
                                    if (bDrawACol)
                                    {
                                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                        DrawColDensity(coord2, 2, false, 1);
                                    }
                                    else
                                    {
                                        // In the DrawColCJDensity form, ties on this leg are
                                        // shifted by fScaY in y.
                                        DrawColCJDensity(coord2, 2, m_fDensityDeltX, m_fDensityDeltY + fScaY);
                                    }
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;	// 下次绘制
                            }
                        }		// if (iD2>0)
                        if (iD1 > 0)
                        {
                            // y-leg pairs use the same scheme between coords[7].y and coords[6].y,
                            // stepping down from coords[5] and coords[6]. Resetting bDraw restarts
                            // the alternation for this leg.
                            tH = (coords[6].y - coords[7].y) / (iD1 + 1);
                            tB = coords[5].x;
                            tB1 = coords[5].y;
                            tH1 = coords[6].x;
                            gapY = coords[6].y;
                            bDraw = false;
                            bool bFHZJ = false;
                            if (m_chYSBY == -1
                               && 2 * tH > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
                            {
                                bFHZJ = true;
                            }
                            for (j = 0; j < iD1; j++)
                            {
                                tB1 -= tH;
                                gapY -= tH;
                                if (bDrawACol)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tB, tB1, false);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, gapR, tH1, gapY, false);
                                }
                                if (bDraw || m_chYSBY >= 1
                                   || bFHZJ)
                                {	// 有复合箍
                                    coord2[0].x = tB;
                                    coord2[0].y = tB1;
                                    coord2[1].x = tH1;
                                    coord2[1].y = gapY;
                                    if (bDrawACol)
                                    {
                                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                        DrawColDensity(coord2, 2, false, 1);
                                    }
                                    else
                                    {
                                        // Ties on the y leg are shifted by fScaY in x.
                                        DrawColCJDensity(coord2, 2, m_fDensityDeltX + fScaY,
                                            m_fDensityDeltY);
                                    }
                                    bDraw = false;
                                }
                                else
                                    bDraw = true;	// 下次绘制
                            }
                        }		// if (iD1>0)
                    } 	// if (iD>0)
                    // Both enclosing hoops are reported with dia_S rather than diaB2.
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(typeB1, dia_S, interval,
                          interval);
                    // The first hoop runs through corners 5, 6, 0, 1 and outlines the y leg
                    // together with the corner square. Its end side follows bars moved for bRIn,
                    // and in the DrawColCJDensity form it is shifted by half of fScaY in y.
                    coord2[0].x = coords[5].x;
                    coord2[0].y = coords[5].y;
                    coord2[1].x = coords[6].x;
                    coord2[1].y = coords[6].y;
                    coord2[2].x = coords[0].x;
                    coord2[2].y = coords[0].y;
                    coord2[3].x = coords[1].x;
                    coord2[3].y = coords[1].y;
                    if (bDrawACol)
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        DrawColDensity(coord2, 4, false, 1);
                    }
                    else
                        DrawColCJDensity(coord2, 4, m_fDensityDeltX, m_fDensityDeltY + 0.5f * fScaY);

                    // The second hoop runs through corners 3, 7, 0, 2 and outlines the x leg
                    // together with the corner square, overlapping the first hoop there. In the
                    // DrawColCJDensity form it is shifted by half of fScaY in x.
                    coord2[0].x = coords[3].x;
                    coord2[0].y = coords[3].y;
                    coord2[1].x = coords[7].x;
                    coord2[1].y = coords[7].y;
                    coord2[2].x = coords[0].x;
                    coord2[2].y = coords[0].y;
                    coord2[3].x = coords[2].x;
                    coord2[3].y = coords[2].y;
                    if (bDrawACol)
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        DrawColDensity(coord2, 4, false, 1);
                    }
                    else
                        DrawColCJDensity(coord2, 4, m_fDensityDeltX + 0.5f * fScaY, m_fDensityDeltY);
                } 	//if (m_pCell[0]->GetCellType()==TCELLSTEEL || TCELLPLUSSTEEL || TCELLPLUSSTEELS)
            }		// if (Cell[0] != NULL)
            ////X向镜像
            if (bSym)
            {
                // Swaps the legs back so H, B, H1 and B1 are as on entry. The early return to
                // ShowLFHDensity comes before the first swap, so the two swaps always pair up.
                tH = H;
                H = H1;
                H1 = tH;
                tH = B;
                B = B1;
                B1 = tH;
            }
        }		// end of TGBAcol::ShowLDensity(bool bDrawACol=true,bool bHollowCornerSteel=false)
    }
}
