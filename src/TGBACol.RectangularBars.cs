/*
 * Draws the reinforcement of a rectangular column section held by TGBACol: four corner bars, extra
 * bars spaced along each edge, ties linking opposite bars, and the outer hoop through the corners.
 * Both methods place the bar centres in user coordinates around the origin from B and H, convert
 * the corners with UserToDevice, and then step the remaining bars between those device corners.
 * With bDrawACol true they draw on named layers with Donut and DrawColDensity; otherwise the lines
 * go to DrawColCJDensity with offsets. ShowRecColDensity hands over to ShowRecColFHDensity under
 * the flags it tests first, and the latter batches ties into arrays. In a quantity window
 * (m_chQuantWin == 1) SetSteelInform or SetDensityInform runs before each drawing step, with bar
 * values read from Cell[0] and Cell[1].
 */
using PrivoNia;
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGBACol
    {
        /// <summary>
        /// bDrawACol picks between drawing the column (true) and only passing its lines to
        /// DrawColCJDensity (false). bHollowCornerSteel reaches only the four corner Donut calls,
        /// and bSym is used only when the method delegates.
        /// </summary>
        public void ShowRecColDensity(bool bDrawACol = true, bool bHollowCornerSteel = false, bool bSym = false)
        {
              // The split variant is used when chGZAColFHDensity is set and m_chYSBY is anything
              // but 1, or when chAColFHDensity is set and m_chYSBY is 1. The return keeps this
              // method from drawing the same column a second time.
              if ((TGsGlobal.WStates.ShowParameter.chGZAColFHDensity == 1 && m_chYSBY != 1) || 
                  (TGsGlobal.WStates.ShowParameter.chAColFHDensity == 1 && m_chYSBY == 1))
              {
                  ShowRecColFHDensity(bDrawACol, bHollowCornerSteel, bSym);
                  return;
              }
             // The corner bars drawn later inherit this layer. No layer is set when bDrawACol is
             // false, because nothing is drawn directly then.
             if (bDrawACol)
                 TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
            // Oribds is reused as a two-point buffer for single ties. Drwbds holds the four corner
            // bars, first in user coordinates and then in device coordinates.
            TCoord[] Oribds = new TCoord[4]; //距离大概数值
            TCoord[] Drwbds = new TCoord[4]; //实际绘制数值
            float devBds, drwdevBds, npt_x, npt_y, deltaK;
            Int16 i;  

            // fProportion scales the offsets computed below. With bDrawACol false it is the
            // reciprocal of fCJRatio, so a ratio of 2 halves deltaK, deltaKC and drfH_Z.
            float fProportion = 1.0f;
            if (!bDrawACol)
                fProportion = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
             // drfH_Z is added to one offset of the ties passed to DrawColCJDensity. When m_chRot
             // == 1 it follows the canvas proportion instead of the fixed value.
             float drfH_Z = 0.17500001f;
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
                drfH_Z = 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fProportion;

            // isSameStretch holds only when chBoundSameDensity is 1 and the stretch flags of
            // corner 0, corner 1 and the last corner (m_oCornerNum - 1) are 1, 0 and 0. It moves
            // the top two corner points below.
            bool isSameStretch = false;
            if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1)
                if (m_pchStretch[0] == 1 && m_pchStretch[1] == 0 && m_pchStretch[m_oCornerNum - 1] == 0 )
                    isSameStretch = true;
            int cnum;
            sbyte stype1,stype3;
            sbyte sdiameter1, sdiameter2, sdiameter3;

            sbyte ddiameter3;
            Int16 sinterval;

            ///以下是数据转换和处理过程
            //为了避免是不是图例暗柱的判断
            stype1 = 3;
            stype3 = 3;
            sinterval = 100;
            sdiameter1 = sdiameter2 = 14;
            sdiameter3 = ddiameter3 = 8;

            //根据开关是否为图例,防止数据被破坏,对Steel,PlusSteel等级进程保存
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                // Cell[0] supplies the corner diameter (sdiameter1), the edge diameter
                // (sdiameter2) and the bar type, and each of the three cell kinds stores them
                // differently.
                TCell cell = Cell[0];
                if (cell != null)
                {
                    if (cell.GetCellType() == (sbyte)eCellType.STEEL_CELL
                        || cell.GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL
                        || cell.GetCellType() == (sbyte)eCellType.PLUSSTEELS_CELL
                        )
                    {
                        //保存三个信息用于图例的绘制,注释的绘制是该部分程序不担心数据的破坏
                        if (cell.GetCellType() == (sbyte)eCellType.STEEL_CELL)
                        {
                            // A single-size cell uses one diameter for corners and edges; Math.Abs
                            // drops a negative sign kept in the cell.
                            sdiameter1 = sdiameter2 = Math.Abs(((TSteel)cell).diameter);
                            stype1 = ((TSteel)cell).type;
                        }
                        else if (cell.GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL)
                        {
                            sdiameter1 = ((TPlusSteel)cell).diameter1;
                            sdiameter2 = ((TPlusSteel)cell).diameter2;
                            stype1 = ((TPlusSteel)cell).type1;
                        }
                        else if (cell.GetCellType() == (sbyte)eCellType.PLUSSTEELS_CELL)
                        {
                            // For the multi-group cell, an empty second group (number[1] == 0)
                            // makes the edge bars reuse the first diameter.
                            sdiameter1 = ((TPlusSteels)cell).diameter[0];
                            stype1 = ((TPlusSteels)cell).type[0];
                            if (((TPlusSteels)cell).number[1] != 0)
                                sdiameter2 = ((TPlusSteels)cell).diameter[1];
                            else sdiameter2 = sdiameter1;
                        }
                    }
                }
                cell = Cell[1];
                if (cell != null)
                {
                    if (cell.GetCellType() == (sbyte)eCellType.DENSITY_CELL)
                    {
                        // The stirrup type, diameter and interval are read from
                        // TGsGlobal.WStates.Parameter.Density after SizeToStates is called on the
                        // cell, not from the cell's own fields.
                        cell.SizeToStates();
                        stype3 = TGsGlobal.WStates.Parameter.Density.type;
                        sdiameter3 = ddiameter3 = TGsGlobal.WStates.Parameter.Density.diameter;
                        sinterval = TGsGlobal.WStates.Parameter.Density.interval;
                        // A negative number with a positive interval gives the tie diameter as the
                        // absolute value of number, while ddiameter3 keeps the hoop diameter. For
                        // example, number -6 sets sdiameter3 to 6.
                        if (((TDensity)cell).number < 0)
                            if (((TDensity)cell).interval > 0) //拉筋间距为正表示同时显示箍筋拉筋
                                sdiameter3 = Math.Abs(((TDensity)cell).number);
                        // With chWallHornToDensity on, a negative number reverts the tie diameter
                        // to the hoop diameter and halves the spacing, so 100 becomes 50. Integer
                        // division drops any half, so 75 becomes 37.
                        if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1)
                            if (((TDensity)cell).number < 0)
                            {
                                sdiameter3 = ddiameter3;

                                sinterval /= 2;
                            }
                    }
                }
            }

            //暗柱范围,角筋直径，间距，箍筋直径，间距可以不显示
            if (Cell[0] != null)
            {
                // Only the three bar-cell kinds are drawn. A null Cell[0] or any other kind ends
                // the method with nothing drawn apart from the layer choice.
                if (Cell[0].GetCellType() == (sbyte)eCellType.STEEL_CELL
                    || Cell[0].GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL
                    || Cell[0].GetCellType() == (sbyte)eCellType.PLUSSTEELS_CELL
                    )
                {
                    //边界暗柱的大小信息
                    /// 绘制点的对应 起始是按保护层厚度+箍筋钢筋线直径之和计算.
                    float cornerBarDist = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                          TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-5f;
                    // The corner inset is the sum of chWallProtect, chAColDensityWide and half of
                    // chAColSteelWide, times 1e-5. The C variant leaves out the bar term and,
                    // unlike deltaK, is not divided by scaler, because it is applied after
                    // conversion to device coordinates.
                    float cornerBarDistC = (0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-5f;
                    deltaK = cornerBarDist * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fProportion;
                    float deltaKC = cornerBarDistC * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fProportion;
                    // The Donut radius comes from the display width chAColSteelWide, not from the
                    // cell's diameter.
                    float steelR = 0.000005f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;

                    /// 根据暗柱厚度和长度，计算出 左中下4个暗柱纵筋点的坐标. 
                    npt_x = B * 0.5f - deltaK;
                    npt_y = H * 0.5f - deltaK;
                    float fcoefficient = 1;
                    // fcoefficient rescales the side spacing for the tie test further down. The
                    // guard avoids dividing by a near-zero half height.
                    if (Math.Abs(npt_y) > 0.001)
                        fcoefficient = 0.5f * (H - 0.06f) / npt_y;

                    //左下-右下-右上-左上暗柱钢筋的坐标
                    Drwbds[0].x = -npt_x;
                    Drwbds[0].y = -npt_y;
                    Drwbds[1].x = npt_x;
                    Drwbds[1].y = -npt_y;
                    Drwbds[2].x = npt_x;
                    Drwbds[2].y = npt_y;
                    Drwbds[3].x = -npt_x;
                    Drwbds[3].y = npt_y;

                    // With isSameStretch the top corners are lifted by the inset in user units,
                    // which puts them at y = H/2. They are then adjusted by deltaKC after
                    // conversion.
                    if (isSameStretch == true)
                    {
                        Drwbds[2].y += deltaK;
                        Drwbds[3].y += deltaK;
                    }
                    //世界坐标换算到屏幕坐标
                    for (i = 0; i < 4; i++)
                    {
                        UserToDevice(Drwbds[i].x, Drwbds[i].y, out devBds, out drwdevBds);
                        Drwbds[i].x = devBds;
                        Drwbds[i].y = drwdevBds;
                    }

                    // deltaKC is taken off the device y of the two top corners only, after
                    // conversion, so its size does not depend on scaler.
                    if (isSameStretch == true)
                    {
                        Drwbds[2].y -= deltaKC;
                        Drwbds[3].y -= deltaKC;
                    }

                    if (bDrawACol == true)
                    {
                        //绘制角筋
                        if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(stype1,sdiameter1);
                        // The corners are ordered lower-left, lower-right, upper-right,
                        // upper-left, and only these four bars take bHollowCornerSteel.
                        for (i = 0; i < 4; i++)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, Drwbds[i].x, Drwbds[i].y, bHollowCornerSteel);
                        }
                    }

                    //绘制中间的箍筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                    {
                        // Middle bars are announced with the edge diameter sdiameter2 and ties
                        // with sdiameter3, before any of them is drawn.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(stype1,sdiameter2);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(stype3, sdiameter3, sinterval,sinterval);
                    }
                    // TCpNum is the number of bars along each short edge, corners included. B
                    // below 0.29 gives 2, below 0.41 gives 3, below 0.71 gives 4, otherwise 5;
                    // with B = 0.5 there are 4, so 2 middle bars per edge.
                    short TCpNum;
                    if (B < 0.29)
                        TCpNum = 2;
                    else if (B < 0.41)
                        TCpNum = 3;
                    else if (B < 0.71)
                        TCpNum = 4;
                    else TCpNum = 5;

                    if (TCpNum > 2)
                    {
                        // deltaK is reused as the spacing between the bottom corners. With TCpNum
                        // 4 the middle bars fall at one third and two thirds of the way from
                        // Drwbds[0] to Drwbds[1].
                        deltaK = (Drwbds[1].x - Drwbds[0].x) / (TCpNum - 1);
                        npt_x = Drwbds[0].x;
                        npt_y = Drwbds[0].y;
                        float endX = Drwbds[3].x;
                        float endY = Drwbds[3].y;
                        // Each step places a bottom bar, the matching top bar stepped from
                        // Drwbds[3], and the straight tie between them.
                        for (i = 0; i < TCpNum - 2; i++)
                        {
                            npt_x = npt_x + deltaK;
                            endX = endX + deltaK;
                            if (bDrawACol == true)
                            {
                                // The layer is set again on each pass because the tie drawn below
                                // switches it.
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, npt_x, npt_y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, endX, endY);
                            }

                            Oribds[0].x = npt_x;
                            Oribds[0].y = npt_y;

                            Oribds[1].x = endX;
                            Oribds[1].y = endY;

                            if (bDrawACol == true)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                DrawColDensity(Oribds, 2, false);
                            }
                            else
                            {
                                // Short-direction ties add drfH_Z to the Y offset; the side ties
                                // below add it to the X offset instead.
                                DrawColCJDensity(Oribds, 2, m_fDensityDeltX, m_fDensityDeltY + drfH_Z);
                            }
                        }
                    }

                    //左边边角暗柱钢筋的绘制
                    Cell[0].SizeToStates();
                    // cnum is the number of bars per long side left after the short edges: half
                    // the total minus TCpNum. Twelve bars with TCpNum 4 gives 6 - 4 = 2 per side,
                    // so 2*4 + 2*2 = 12; zero or less draws no side bars.
                    if (Cell[0].GetCellType() == (sbyte)eCellType.STEEL_CELL)
                        cnum = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2 - TCpNum;
                    else if (Cell[0].GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL)
                        cnum = (int)(TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - TCpNum;
                    else cnum = ((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - TCpNum;

                    if (cnum > 0)
                    {
                        // Side bars are spread evenly between the bottom and top corners over cnum
                        // + 1 gaps. With cnum 2 they sit at one third and two thirds of the
                        // height.
                        deltaK = (Drwbds[3].y - Drwbds[0].y) / (cnum + 1);

                        npt_x = Drwbds[0].x;
                        npt_y = Drwbds[0].y;

                        float endX = Drwbds[1].x;
                        float endY = Drwbds[1].y;
                        bool bfDrawLa = false;
                        bool bfDrLaForCLa = false;
                        // With m_chYSBY == -1, every side pair is tied when twice the scaled
                        // spacing exceeds fNoDensityMaxDist times scaler.
                        if (m_chYSBY == -1)
                            if (2.0f * deltaK * fcoefficient > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
                                bfDrLaForCLa = true;
                        // npt_y and endY advance before each bar is drawn, so the first pair sits
                        // one gap above the bottom corners and the last one gap below the top
                        // corners.
                        for (i = 0; i < cnum; i++)
                        {
                            npt_y = npt_y + deltaK;
                            endY = endY + deltaK;
                            if (bDrawACol == true)
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, npt_x, npt_y);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, endX, endY);
                            }

                            // Unless m_chYSBY is 1 or more or bfDrLaForCLa is set, bfDrawLa
                            // alternates so that only every second pair is tied, starting with the
                            // second. For cnum 5, pairs 2 and 4 get ties.
                            if (bfDrawLa == true || m_chYSBY >= 1 || bfDrLaForCLa == true)
                            {
                                Oribds[0].x = npt_x;
                                Oribds[0].y = npt_y;

                                Oribds[1].x = endX;
                                Oribds[1].y = endY;

                                if (bDrawACol == true)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(Oribds, 2, false);
                                }
                                else
                                {
                                    DrawColCJDensity(Oribds, 2, m_fDensityDeltX + drfH_Z, m_fDensityDeltY);
                                }
                                bfDrawLa = false;
                            }
                            else
                                bfDrawLa = true; //每隔一根绘制拉筋伸钢筋
                        }
                    }

                    //绘制边缘暗柱箍筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                    {
                        // The outer hoop is announced with ddiameter3, the hoop diameter, rather
                        // than the tie diameter used for the interior lines.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(stype3,ddiameter3,sinterval,sinterval);
                    }

                    //绘制暗柱箍筋
                    if (bDrawACol == true)
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        // The hoop passes through the four converted corners and is drawn last, so
                        // it picks up the hoop settings just sent.
                        DrawColDensity(Drwbds, 4, false);
                    }
                    else
                    {
                        DrawColCJDensity(Drwbds, 4, m_fDensityDeltX, m_fDensityDeltY);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same geometry and settings as ShowRecColDensity, but gathers interior ties into
        /// paired arrays bds1 and bds2. These go to the DrawColDensity and DrawColCJDensity
        /// overloads that take two arrays, so each group of ties is drawn in one call; bSym is
        /// accepted but not read.
        /// </summary>
        public void ShowRecColFHDensity(bool bDrawACol, bool bHollowCornerSteel, bool bSym)//绘制分户暗柱
        {
            if (bDrawACol)
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");

            // The buffers are the same as in ShowRecColDensity; here Oribds serves only the
            // alternating side ties.
            TCoord[] Oribds = new TCoord[4]; //距离大概数值
            TCoord[] Drwbds = new TCoord[4]; //实际绘制数值
            float devBds, drwdevBds, npt_x, npt_y, deltaK;
            Int16 i;

            float fProportion = 1.0f;
            if (!bDrawACol)
                fProportion = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
            float drfH_Z = 0.17500001f;
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot == 1)
                drfH_Z = 0.003f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fProportion;

            bool isSameStretch = false;
            if (TGsGlobal.WStates.ShowParameter.chBoundSameDensity == 1)
                if (m_pchStretch[0] == 1 && m_pchStretch[1] == 0 && m_pchStretch[m_oCornerNum - 1] == 0)
                    isSameStretch = true;
            int cnum;
            sbyte stype1, stype3;
            sbyte sdiameter1, sdiameter2, sdiameter3;

            sbyte ddiameter3;
            Int16 sinterval;

            ///以下是数据转换和处理过程
            //为了避免是不是图例暗柱的判断
            stype1 = 3;
            stype3 = 3;
            sinterval = 100;
            sdiameter1 = sdiameter2 = 14;
            sdiameter3 = ddiameter3 = 8;

            //根据开关是否为图例,防止数据被破坏,对Steel,PlusSteel等级进程保存
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                TCell cell = Cell[0];
                if (cell != null)
                {
                    if (cell.GetCellType() == (sbyte)eCellType.STEEL_CELL
                        || cell.GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL
                        || cell.GetCellType() == (sbyte)eCellType.PLUSSTEELS_CELL
                        )
                    {
                        //保存三个信息用于图例的绘制,注释的绘制是该部分程序不担心数据的破坏
                        if (cell.GetCellType() == (sbyte)eCellType.STEEL_CELL)
                        {
                            sdiameter1 = sdiameter2 = Math.Abs(((TSteel)cell).diameter);
                            stype1 = ((TSteel)cell).type;
                        }
                        else if (cell.GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL)
                        {
                            sdiameter1 = ((TPlusSteel)cell).diameter1;
                            sdiameter2 = ((TPlusSteel)cell).diameter2;
                            stype1 = ((TPlusSteel)cell).type1;
                        }
                        else if (cell.GetCellType() == (sbyte)eCellType.PLUSSTEELS_CELL)
                        {
                            sdiameter1 = ((TPlusSteels)cell).diameter[0];
                            stype1 = ((TPlusSteels)cell).type[0];
                            if (((TPlusSteels)cell).number[1] != 0)
                                sdiameter2 = ((TPlusSteels)cell).diameter[1];
                            else sdiameter2 = sdiameter1;
                        }
                    }
                }
                cell = Cell[1];
                if (cell != null)
                {
                    if (cell.GetCellType() == (sbyte)eCellType.DENSITY_CELL)
                    {
                        cell.SizeToStates();
                        stype3 = TGsGlobal.WStates.Parameter.Density.type;
                        sdiameter3 = ddiameter3 = TGsGlobal.WStates.Parameter.Density.diameter;
                        sinterval = TGsGlobal.WStates.Parameter.Density.interval;
                        if (((TDensity)cell).number < 0)
                            if (((TDensity)cell).interval > 0) //拉筋间距为正表示同时显示箍筋拉筋
                                sdiameter3 = Math.Abs(((TDensity)cell).number);
                        if (TGsGlobal.WStates.ShowParameter.chWallHornToDensity == 1)
                            if (((TDensity)cell).number < 0)
                            {
                                sdiameter3 = ddiameter3;

                                sinterval /= 2;
                            }
                    }
                }
            }

            //暗柱范围,角筋直径，间距，箍筋直径，间距可以不显示
            if (Cell[0] != null)
            {
                // As in ShowRecColDensity, only the three bar-cell kinds produce any drawing.
                if (Cell[0].GetCellType() == (sbyte)eCellType.STEEL_CELL
                    || Cell[0].GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL
                    || Cell[0].GetCellType() == (sbyte)eCellType.PLUSSTEELS_CELL
                    )
                {
                    //边界暗柱的大小信息
                    /// 绘制点的对应 起始是按保护层厚度+箍筋钢筋线直径之和计算.
                    float cornerBarDist = (0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide + TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                          TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-5f;
                    float cornerBarDistC = (0.5f * TGsGlobal.WStates.ShowParameter.chAColDensityWide + TGsGlobal.WStates.ShowParameter.chWallProtect) * 1e-5f;
                    deltaK = cornerBarDist * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fProportion;
                    float deltaKC = cornerBarDistC * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fProportion;
                    float steelR = 0.000005f * TGsGlobal.WStates.ShowParameter.chAColSteelWide;

                    /// 根据暗柱厚度和长度，计算出 左中下4个暗柱纵筋点的坐标. 
                    npt_x = B * 0.5f - deltaK;
                    npt_y = H * 0.5f - deltaK;
                    float fcoefficient = 1;
                    if (Math.Abs(npt_y) > 0.001)
                        fcoefficient = 0.5f * (H - 0.06f) / npt_y;

                    //左下-右下-右上-左上暗柱钢筋的坐标
                    Drwbds[0].x = -npt_x;
                    Drwbds[0].y = -npt_y;
                    Drwbds[1].x = npt_x;
                    Drwbds[1].y = -npt_y;
                    Drwbds[2].x = npt_x;
                    Drwbds[2].y = npt_y;
                    Drwbds[3].x = -npt_x;
                    Drwbds[3].y = npt_y;

                    if (isSameStretch == true)
                    {
                        Drwbds[2].y += deltaK;
                        Drwbds[3].y += deltaK;
                    }
                    //世界坐标换算到屏幕坐标
                    for (i = 0; i < 4; i++)
                    {
                        UserToDevice(Drwbds[i].x, Drwbds[i].y, out devBds, out drwdevBds);
                        Drwbds[i].x = devBds;
                        Drwbds[i].y = drwdevBds;
                    }

                    if (isSameStretch == true)
                    {
                        Drwbds[2].y -= deltaKC;
                        Drwbds[3].y -= deltaKC;
                    }

                    // The corner bars come first, on the layer chosen at the start.
                    if (bDrawACol == true)
                    {
                        //绘制角筋
                        if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(stype1, sdiameter1);
                        for (i = 0; i < 4; i++)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, Drwbds[i].x, Drwbds[i].y, bHollowCornerSteel);
                        }
                    }

                    //绘制中间的箍筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(stype1, sdiameter2);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(stype3, sdiameter3, sinterval, sinterval);
                    }
                    short TCpNum;
                    // This uses the same B thresholds as ShowRecColDensity, so both methods put
                    // the same number of bars on each short edge.
                    if (B < 0.29)
                        TCpNum = 2;
                    else if (B < 0.41)
                        TCpNum = 3;
                    else if (B < 0.71)
                        TCpNum = 4;
                    else TCpNum = 5;

                    if (TCpNum > 2)
                    {
                        // looNum is the number of middle bars per short edge (TCpNum - 2) and
                        // sizes both arrays. bds1 holds the bottom points and bds2 the matching
                        // top points, index by index.
                        short looNum = (short)(TCpNum - 2);
                        TCoord[] bds1 = new TCoord[looNum];
                        TCoord[] bds2 = new TCoord[looNum];
                        if (bds1 != null && bds2 != null)
                        {
                            deltaK = (Drwbds[1].x - Drwbds[0].x) / (TCpNum - 1);
                            npt_x = Drwbds[0].x;
                            npt_y = Drwbds[0].y;
                            float endX = Drwbds[3].x;
                            float endY = Drwbds[3].y;
                            for (i = 0; i < TCpNum - 2; i++) //绘制钢筋点
                            {
                                npt_x = npt_x + deltaK;
                                endX = endX + deltaK;
                                if (bDrawACol == true)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, npt_x, npt_y);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, endX, endY);
                                }
                                bds1[i].x = npt_x;
                                bds1[i].y = npt_y;

                                bds2[i].x = endX;
                                bds2[i].y = endY;
                            }
                            if (bDrawACol == true)//绘制钢筋线
                            {
                                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                // All short-direction ties go out in a single call with the factor
                                // 1.0f.
                                DrawColDensity(bds1, bds2, looNum, 1.0f);
                                bds1 = null;
                                bds2 = null;
                            }
                            else
                            {
                                // On the non-drawing path drfH_Z is added to the Y offset, as for
                                // the middle ties in ShowRecColDensity.
                                DrawColCJDensity(bds1, bds2, looNum, m_fDensityDeltX, m_fDensityDeltY + drfH_Z);
                                bds1 = null;
                                bds2 = null;
                            }
                        }
                    }

                    //左边边角暗柱钢筋的绘制
                    Cell[0].SizeToStates();
                    // cnum follows the same rule as in ShowRecColDensity: half the total bar count
                    // minus TCpNum.
                    if (Cell[0].GetCellType() == (sbyte)eCellType.STEEL_CELL)
                        cnum = Math.Abs(TGsGlobal.WStates.Parameter.Steel.number) / 2 - TCpNum;
                    else if (Cell[0].GetCellType() == (sbyte)eCellType.PLUSSTEEL_CELL)
                        cnum = (int)(TGsGlobal.WStates.Parameter.PlusSteel.number1 + TGsGlobal.WStates.Parameter.PlusSteel.number2) / 2 - TCpNum;
                    else cnum = ((TPlusSteels)Cell[0]).GetSteelTotalNum() / 2 - TCpNum;

                    if (cnum > 0)
                    {
                        // The side arrays are sized to cnum and are filled only when every pair is
                        // tied, in which case every slot is written.
                        short towNum = (short)(cnum);
                        TCoord[] bds1 = new TCoord[towNum];
                        TCoord[] bds2 = new TCoord[towNum];
                        if (bds1 != null && bds2 != null)
                        {
                            deltaK = (Drwbds[3].y - Drwbds[0].y) / (cnum + 1);

                            npt_x = Drwbds[0].x;
                            npt_y = Drwbds[0].y;

                            float endX = Drwbds[1].x;
                            float endY = Drwbds[1].y;
                            bool bfDrawLa = false;
                            bool bfDrLaForCLa = false;
                            if (m_chYSBY == -1)
                                if (2.0f * deltaK * fcoefficient > TGsGlobal.WStates.ShowParameter.fNoDensityMaxDist * scaler)
                                    bfDrLaForCLa = true;
                            for (i = 0; i < cnum; i++)
                            {
                                npt_y = npt_y + deltaK;
                                endY = endY + deltaK;
                                if (bDrawACol == true)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱纵筋");
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, npt_x, npt_y);
                                    TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, steelR, endX, endY);
                                }

                                // When m_chYSBY is 1 or more, or bfDrLaForCLa is set, every pair
                                // is tied and the pair is stored for one batched call. The
                                // alternating case instead draws each tie at once through Oribds.
                                if (bfDrawLa == true || m_chYSBY >= 1 || bfDrLaForCLa == true)
                                {
                                    if (m_chYSBY >= 1 || bfDrLaForCLa == true)//绘制钢筋线
                                    {
                                        // Here bds2 takes the left point and bds1 the right one,
                                        // the reverse of the short-edge arrays.
                                        bds2[i].x = npt_x;
                                        bds2[i].y = npt_y;

                                        bds1[i].x = endX;
                                        bds1[i].y = endY;
                                    }
                                    else
                                    {
                                        Oribds[0].x = npt_x;
                                        Oribds[0].y = npt_y;

                                        Oribds[1].x = endX;
                                        Oribds[1].y = endY;

                                        if (bDrawACol == true)
                                        {
                                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                            DrawColDensity(Oribds, 2, false);
                                        }
                                        else
                                        {
                                            // Single alternating ties keep drfH_Z on the X offset,
                                            // the same as the batched side call.
                                            DrawColCJDensity(Oribds, 2, m_fDensityDeltX + drfH_Z, m_fDensityDeltY);
                                        }
                                    }
                                    bfDrawLa = false;
                                }
                                else
                                    bfDrawLa = true; //每隔一根绘制拉筋伸钢筋
                            }
                            // The batch call tests the same condition that filled the arrays, so
                            // it never runs after the alternating case, which leaves slots
                            // unwritten.
                            if (m_chYSBY >= 1 || bfDrLaForCLa == true)//绘制钢筋线
                            {
                                if (bDrawACol == true)
                                {
                                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                                    DrawColDensity(bds1, bds2, towNum, 1.0f);
                                    bds1 = null;
                                    bds2 = null;
                                }
                                else
                                {
                                    // Side ties again carry drfH_Z on the X offset.
                                    DrawColCJDensity(bds1, bds2, towNum, m_fDensityDeltX + drfH_Z, m_fDensityDeltY);
                                    bds1 = null;
                                    bds2 = null;
                                }
                            }
                        }
                    }
                    //绘制边缘暗柱箍筋
                    if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(stype3, ddiameter3, sinterval, sinterval);

                    //绘制暗柱箍筋
                    if (bDrawACol == true)
                    {
                        TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱钢筋");
                        DrawColDensity(Drwbds, 4, false);
                    }
                    else
                    {
                        DrawColCJDensity(Drwbds, 4, m_fDensityDeltX, m_fDensityDeltY);
                    }
                }
            }
        }
    }
}
