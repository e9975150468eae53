/*
 * Draws the longitudinal bars and stirrups of an L-shaped column section, either as a
 * single-column detail or scaled for a reinforcement-ratio view. ShowLDensity loads bar and
 * stirrup settings by calling SizeToStates on numbered Cell entries, and each call fills shared
 * slots in TGsGlobal.WStates.Parameter that are read right after it. It then builds eight outline
 * points of the L and converts them to device coordinates. From these it draws the corner, side
 * and two-row bars through CanvasWin and passes point sets to DrawColDensity or DrawColCJDensity
 * for the stirrups. Several cells write the same Parameter slots, so each read has to come
 * directly after its own SizeToStates call.
 */
using System;
using GsNetTools;

namespace PrivoNia
{
    public partial class TGBColumn
    {
        #region 函数

        /// <summary>
        /// 绘制柱截面的纵筋和箍筋
        /// </summary>
        /// <param name="bDrawACol">true 时按单柱大样绘制，false 时按比例绘制配筋率</param>
        public void ShowLDensity(bool bDrawACol)
        {
            // The layer is switched only for the single-column detail; the scaled view keeps
            // whatever layer is already active.
            if (bDrawACol)
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");

            // pSteel holds the eight outline bar positions, indexed in the order used by the type
            // and diameter arrays. pRoomSteel is reused as scratch input for every stirrup call.
            TCoord[] pSteel = new TCoord[8];
            var pRoomSteel = new TCoord[4];

            float x, y, deltX, deltY, iX, iY, dirX, dirY, xx, yy, x1;
            float y2, cyy, cx, s, s1;
            short i;
            // s is used only as a multiplier on the offsets passed to DrawColCJDensity.
            s = 0.17500001f;

            // In detail mode the ratio stays 1. Otherwise it is the reciprocal of fCJRatio, so a
            // fCJRatio of 2 halves cyy and cx.
            float m_fRatio = 1f;
            if (!bDrawACol)
                m_fRatio = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;

            // These stirrup defaults take effect only when m_chQuantWin is 1 and Cell[16] or
            // Cell[15] is missing or of another type. SetDensityInform is not called outside that
            // mode.
            sbyte maxtype = 3;
            sbyte maxdiameter = 8;
            short denseInterval = 100;
            short interval = 200;
            sbyte[] type = new sbyte[8];
            sbyte[] diameter = new sbyte[8];
            // Every bar starts at type 3 and diameter 14, and keeps those values when m_chQuantWin
            // is not 1 or when the matching cell is missing or of another type.
            for (i = 0; i < 8; i++)
            {
                type[i] = 3;
                diameter[i] = 14;
            }

            // 取角筋的种类和直径
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                // Cell[12] supplies the four corner-related bars 0, 1, 4 and 7 together.
                if (Cell[12] != null && Cell[12].GetCellType() == (int) CcType.CELL_TYPE_STEEL)
                {
                    Cell[12].SizeToStates();
                    type[0] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[0] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type[1] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[1] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type[4] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[4] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type[7] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[7] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }

                // 取边纵筋的种类和直径
                if (Cell[8] != null && Cell[8].GetCellType() == (int) CcType.CELL_TYPE_STEEL)
                {
                    // Cell[8] supplies bars 2 and 3 at the end of the horizontal leg. For a
                    // two-row cell only the first-row type1 and diameter1 are stored here; the
                    // second-row values are read again when drawing.
                    Cell[8].SizeToStates();
                    type[2] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[2] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type[3] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[3] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (Cell[8] != null && Cell[8].GetCellType() == (int) CcType.CELL_TYPE_TWOROWSTEEL)
                {
                    Cell[8].SizeToStates();
                    type[2] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter[2] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type[3] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter[3] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }

                // Cell[9] does the same for bars 5 and 6 at the end of the vertical leg.
                if (Cell[9] != null && Cell[9].GetCellType() == (int) CcType.CELL_TYPE_STEEL)
                {
                    Cell[9].SizeToStates();
                    type[5] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[5] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type[6] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter[6] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (Cell[9] != null && Cell[9].GetCellType() == (int) CcType.CELL_TYPE_TWOROWSTEEL)
                {
                    Cell[9].SizeToStates();
                    type[5] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter[5] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type[6] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter[6] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
            }

            // 确认截面尺寸
            if ((Cell[3] != null && Cell[3].GetCellType() == (int) CcType.CELL_TYPE_TITLE)
                && (Cell[4] != null && Cell[4].GetCellType() == (int) CcType.CELL_TYPE_EDIT_FLOAT)
                && (Cell[5] != null && Cell[5].GetCellType() == (int) CcType.CELL_TYPE_EDIT_FLOAT))
            {
                // 计算几个表示距离和厚度的数值
                cyy = ((1.0f/2.0f)*TGsGlobal.WStates.ShowParameter.chAColSteelWide +
                       TGsGlobal.WStates.ShowParameter.chAColDensityWide +
                       TGsGlobal.WStates.ShowParameter.chWallProtect)*0.00001f*
                      TGsGlobal.WStates.DrawWindow.CanvasWin.proportion/scaler*m_fRatio;
                // s1 is a clearance subtracted from each end of an edge when spacing the side
                // rows.
                s1 = .001f;
                // cx is the gap between the first and second rows of a two-row edge. It is scaled
                // like cyy but without the division by scaler.
                cx = .001f*TGsGlobal.WStates.DrawWindow.CanvasWin.proportion*m_fRatio;
                // r is passed as the second Donut argument for every bar drawn in this method.
                var r = .000005f*TGsGlobal.WStates.ShowParameter.chColSteelWide;

                // 计算几个点的坐标。这几个点是四个角点和四个边纵筋的位置
                Cell[4].SizeToStates();
                // xx and yy come from the section loaded by Cell[4]. Each is reduced by 2*cyy,
                // where cyy is half the bar width plus stirrup width plus cover, scaled by
                // proportion/scaler and m_fRatio, so the points sit at bar centres rather than at
                // the concrete edge.
                xx = .001f*TGsGlobal.WStates.Parameter.WSect.b - 2*cyy;
                yy = .001f*TGsGlobal.WStates.Parameter.WSect.h - 2*cyy;
                Cell[5].SizeToStates();
                // x1 and y2 come from the section loaded by Cell[5]. Both variables are reused
                // later as scratch coordinates.
                x1 = .001f*TGsGlobal.WStates.Parameter.WSect.b - 2.0f*cyy;
                y2 = .001f*TGsGlobal.WStates.Parameter.WSect.h - 2.0f*cyy;
                // Worked example with xx=0.4, yy=1.0, x1=0.4, y2=0.8: the points are 0(-0.2,-0.2),
                // 1(0.2,-0.2), 2(0.8,-0.2), 3(0.8,0.2), 4(0.2,0.2), 5(0.2,0.6), 6(-0.2,0.6) and
                // 7(-0.2,0.2). This gives a horizontal leg from 0 to 3 and a vertical leg from 0
                // up to 5 and 6.
                pSteel[0].x = -(1.0f/2.0f)*x1;
                pSteel[0].y = -(1.0f/2.0f)*xx;
                pSteel[1].x = (1.0f/2.0f)*x1;
                pSteel[1].y = -(1.0f/2.0f)*xx;
                pSteel[2].x = yy - (1.0f/2.0f)*x1;
                pSteel[2].y = -(1.0f/2.0f)*xx;
                pSteel[3].x = yy - (1.0f/2.0f)*x1;
                pSteel[3].y = (1.0f/2.0f)*xx;
                pSteel[4].x = (1.0f/2.0f)*x1;
                pSteel[4].y = (1.0f/2.0f)*xx;
                pSteel[5].x = (1.0f/2.0f)*x1;
                pSteel[5].y = y2 - (1.0f/2.0f)*xx;
                pSteel[6].x = -(1.0f/2.0f)*x1;
                pSteel[6].y = y2 - (1.0f/2.0f)*xx;
                pSteel[7].x = -(1.0f/2.0f)*x1;
                pSteel[7].y = (1.0f/2.0f)*xx;

                // 将八个点的坐标转到设备坐标系中使用
                dirX = 1.0f;
                // dirX and dirY stay fixed at (1,0). They set the shift of second rows and the
                // stepping direction of the side-row ties.
                dirY = 0.0f;
                for (i = 0; i < 8; i++)
                {
                    // Conversion happens in place, and x1 and y2 are overwritten as out targets.
                    // From here on every coordinate, length and midpoint is in device units.
                    UserToDevice(pSteel[i].x, pSteel[i].y, out x1, out y2);
                    pSteel[i].x = x1;
                    pSteel[i].y = y2;
                }

                if (bDrawACol)
                {
                    // 画上八个纵筋
                    for (i = 0; i < 8; i++)
                    {
                        // Steel information is set before each Donut, so every bar is drawn with
                        // its own type and diameter.
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type[i], diameter[i]);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, pSteel[i].x, pSteel[i].y, false);
                    }
                }

                if (Cell[8] != null)
                {
                    // 在第一排单肢筋的画第五个纵筋
                    if (Cell[8].GetCellType() == (int) CcType.CELL_TYPE_STEEL)
                    {
                        Cell[8].SizeToStates();
                        // Steel.number now reflects Cell[8] just loaded. A count of 3 adds a
                        // middle bar at the midpoint of bars 2 and 3.
                        if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type[2], diameter[2]);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r,
                                    0.5f*(pSteel[2].x + pSteel[3].x), 0.5f*(pSteel[2].y + pSteel[3].y), false);
                            }
                        }
                    }

                    // 在第一排双肢双排筋的时候画第五个纵筋
                    if (Cell[8].GetCellType() == (int) CcType.CELL_TYPE_TWOROWSTEEL)
                    {
                        Cell[8].SizeToStates();
                        // The second row is placed cx back along dirX from bars 2 and 3. x, y, x1
                        // and y2 are kept so the second row's middle bar can be put at their
                        // midpoint.
                        x = pSteel[2].x - 1.0f*cx*dirX;
                        y = pSteel[2].y - 1.0f*cx*dirY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                TGsGlobal.WStates.Parameter.TwoRowSteel.type2,
                                TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, x, y, false);
                        }

                        x1 = pSteel[3].x - 1.0f*cx*dirX;
                        y2 = pSteel[3].y - 1.0f*cx*dirY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                TGsGlobal.WStates.Parameter.TwoRowSteel.type2,
                                TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, x1, y2, false);
                        }

                        // number1 equal to 3 adds a middle bar to the first row, and number2 equal
                        // to 3 adds one to the second row, each with its own row's type and
                        // diameter.
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.type1,
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r,
                                    0.5f*(pSteel[2].x + pSteel[3].x), 0.5f*(pSteel[2].y + pSteel[3].y), false);
                            }
                        }

                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.type2,
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, 0.5f*(x + x1), 0.5f*(y + y2),
                                    false);
                            }
                        }
                    }
                }

                if (Cell[9] != null)
                {
                    // 在第二排单肢筋的画第七个纵筋
                    if (Cell[9].GetCellType() == (int) CcType.CELL_TYPE_STEEL)
                    {
                        Cell[9].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type[5], diameter[5]);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r,
                                    0.5f*(pSteel[5].x + pSteel[6].x), 0.5f*(pSteel[5].y + pSteel[6].y), false);
                            }
                        }
                    }

                    // 在第二排双肢双排筋的时候画第七个纵筋
                    if (Cell[9].GetCellType() == (int) CcType.CELL_TYPE_TWOROWSTEEL)
                    {
                        Cell[9].SizeToStates();
                        // For Cell[9] the shift uses (dirY, -dirX), which with the fixed
                        // directions is (0, -cx), perpendicular to the shift used for Cell[8].
                        x = pSteel[5].x + 1.0f*cx*dirY;
                        y = pSteel[5].y - 1.0f*cx*dirX;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                TGsGlobal.WStates.Parameter.TwoRowSteel.type2,
                                TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, x, y, false);
                        }

                        x1 = pSteel[6].x + 1.0f*cx*dirY;
                        y2 = pSteel[6].y - 1.0f*cx*dirX;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                TGsGlobal.WStates.Parameter.TwoRowSteel.type2,
                                TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, x1, y2, false);
                        }

                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.type1,
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r,
                                    0.5f*(pSteel[5].x + pSteel[6].x), 0.5f*(pSteel[5].y + pSteel[6].y), false);
                            }
                        }

                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.type2,
                                    TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, 0.5f*(x + x1), 0.5f*(y + y2),
                                    false);
                            }
                        }
                    }
                }

                // Cell[12] is loaded again because Cell[8] and Cell[9] have since overwritten
                // Parameter.Steel.
                if (Cell[12] != null && Cell[12].GetCellType() == (int) CcType.CELL_TYPE_STEEL)
                {
                    // 绘制角筋
                    Cell[12].SizeToStates();
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.Steel.type,
                        TGsGlobal.WStates.Parameter.Steel.diameter);
                    // Six or more bars add the midpoints of edges 0-7 and 0-1. Eight or more also
                    // add the midpoints of 4-7 and 4-1.
                    if (TGsGlobal.WStates.Parameter.Steel.number >= 6)
                    {
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, 0.5f*(pSteel[0].x + pSteel[7].x),
                                0.5f*(pSteel[0].y + pSteel[7].y), false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, 0.5f*(pSteel[0].x + pSteel[1].x),
                                0.5f*(pSteel[0].y + pSteel[1].y), false);
                        }
                    }

                    if (TGsGlobal.WStates.Parameter.Steel.number >= 8)
                    {
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, 0.5f*(pSteel[4].x + pSteel[7].x),
                                0.5f*(pSteel[4].y + pSteel[7].y), false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, 0.5f*(pSteel[4].x + pSteel[1].x),
                                0.5f*(pSteel[4].y + pSteel[1].y), false);
                        }
                    }
                }

                // 复合的情况下取加密箍筋的信息 取得加密箍筋以及箍筋肢数  箍筋直径- 箍筋加密第一类的话，也需要读取这些信息
                if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                {
                    // Cell[16] gives the dense-zone stirrup type, diameter and spacing, while
                    // Cell[15] contributes only the normal spacing. The four values go to the
                    // canvas in one call.
                    if (Cell[16] != null && Cell[16].GetCellType() == (int) CcType.CELL_TYPE_DENSITY)
                    {
                        Cell[16].SizeToStates();
                        maxtype = TGsGlobal.WStates.Parameter.Density.type;
                        maxdiameter = TGsGlobal.WStates.Parameter.Density.diameter;
                        denseInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    }

                    if (Cell[15] != null && Cell[15].GetCellType() == (int) CcType.CELL_TYPE_DENSITY)
                    {
                        Cell[15].SizeToStates();
                        interval = TGsGlobal.WStates.Parameter.Density.interval;
                    }

                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(maxtype, maxdiameter, denseInterval, interval);
                }

                // 下面的代码是纵筋左上角区域内箍筋的绘制
                pRoomSteel[0].x = pSteel[5].x;
                // Points 5, 6, 0 and 1 bound the vertical leg, so this call draws the stirrup
                // around that leg.
                pRoomSteel[0].y = pSteel[5].y;
                pRoomSteel[1].x = pSteel[6].x;
                pRoomSteel[1].y = pSteel[6].y;
                pRoomSteel[2].x = pSteel[0].x;
                pRoomSteel[2].y = pSteel[0].y;
                pRoomSteel[3].x = pSteel[1].x;
                pRoomSteel[3].y = pSteel[1].y;
                if (bDrawACol)
                {
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                    DrawColDensity(pRoomSteel, 4, false, 1.0f);
                }
                else
                    DrawColCJDensity(pRoomSteel, 4, m_fDensityDeltX, m_fDensityDeltY + 0.6f*s);

                // 下面的代码是纵筋右上角区域内箍筋的绘制
                pRoomSteel[0].x = pSteel[3].x;
                // Points 3, 7, 0 and 2 bound the whole horizontal leg, including the square it
                // shares with the vertical leg.
                pRoomSteel[0].y = pSteel[3].y;
                pRoomSteel[1].x = pSteel[7].x;
                pRoomSteel[1].y = pSteel[7].y;
                pRoomSteel[2].x = pSteel[0].x;
                pRoomSteel[2].y = pSteel[0].y;
                pRoomSteel[3].x = pSteel[2].x;
                pRoomSteel[3].y = pSteel[2].y;
                if (bDrawACol)
                {
                    DrawColDensity(pRoomSteel, 4, false, 1.0f);
                }
                else
                    DrawColCJDensity(pRoomSteel, 4, m_fDensityDeltX + 0.6f*s, m_fDensityDeltY);

                // 用于绘制的纵筋排数目
                sbyte row;

                // 上侧的
                if (Cell[10] != null && Cell[10].GetCellType() == (int) CcType.CELL_TYPE_SIDESTEELNUMBER)
                {
                    // row is the number of extra tie lines across the horizontal leg. It is read
                    // from Cell[10] and reused after Cell[11] loads its own value.
                    Cell[10].SizeToStates();
                    row = TGsGlobal.WStates.Parameter.RowSteel.row;
                    x = 0.5f*(pSteel[3].x + pSteel[4].x);
                    y = 0.5f*(pSteel[3].y + pSteel[4].y);
                    x1 = 0.5f*(pSteel[1].x + pSteel[2].x);
                    y2 = 0.5f*(pSteel[1].y + pSteel[2].y);
                    // Spacing is the edge length between bars 3 and 4 minus both clearances,
                    // divided by row+1. For example, a length of 0.4 with s1=0.001 and row=2 gives
                    // (0.4-0.002)/3 ≈ 0.1327.
                    iX = ((float) System.Math.Sqrt((pSteel[3].x - pSteel[4].x)*(pSteel[3].x - pSteel[4].x) +
                                                   (pSteel[3].y - pSteel[4].y)*(pSteel[3].y - pSteel[4].y)) -
                          2.0f*s1)/(row + 1);
                    deltX = iX*dirX;
                    deltY = iX*dirY;
                    // Both start points are moved back by half of (row-1) steps so the ties are
                    // centred on the edge midpoints. With row=2 the ties sit at about ±0.0663 from
                    // the midpoints.
                    x -= 0.5f*(row - 1)*deltX;
                    y -= 0.5f*(row - 1)*deltY;
                    x1 -= 0.5f*(row - 1)*deltX;
                    y2 -= 0.5f*(row - 1)*deltY;

                    for (i = 0; i < row; i++)
                    {
                        // Each iteration pairs a point on edge 3-4 with the matching point on edge
                        // 1-2, so the two points span the leg.
                        pRoomSteel[0].x = x + i*deltX;
                        pRoomSteel[0].y = y + i*deltY;
                        pRoomSteel[1].x = x1 + i*deltX;
                        pRoomSteel[1].y = y2 + i*deltY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            // The bars at tie ends use type[0] with the diameter fixed at 12, not
                            // the diameter read from any cell.
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type[0], 12);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, pRoomSteel[0].x, pRoomSteel[0].y,
                                false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, pRoomSteel[1].x, pRoomSteel[1].y,
                                false);
                        }
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            // Passing two points draws a single tie between the pair.
                            DrawColDensity(pRoomSteel, 2, false, 1.0f);
                        }
                        else
                        {
                            // In the scaled view the count is passed as -2, with an offset
                            // different from those of the stirrup groups.
                            DrawColCJDensity(pRoomSteel, -2, m_fDensityDeltX + 0.5f*s, m_fDensityDeltY + .8f*s);
                        }
                    }
                }
                // 右侧的
                if (Cell[11] != null && Cell[11].GetCellType() == (int) CcType.CELL_TYPE_SIDESTEELNUMBER)
                {
                    Cell[11].SizeToStates();
                    row = TGsGlobal.WStates.Parameter.RowSteel.row;
                    // Cell[11] ties span the vertical leg, running from the midpoint of edge 6-7
                    // to the matching point on edge 4-5.
                    x = 0.5f*(pSteel[6].x + pSteel[7].x);
                    y = 0.5f*(pSteel[6].y + pSteel[7].y);
                    x1 = 0.5f*(pSteel[4].x + pSteel[5].x);
                    y2 = 0.5f*(pSteel[4].y + pSteel[5].y);
                    // Spacing is based on the length of edge 6-7, using the same clearance and
                    // row+1 rule as the horizontal leg.
                    iY = ((float) System.Math.Sqrt((pSteel[6].x - pSteel[7].x)*(pSteel[6].x - pSteel[7].x) +
                                                   (pSteel[6].y - pSteel[7].y)*(pSteel[6].y - pSteel[7].y)) -
                          2.0f*s1)/(row + 1);
                    // The step is perpendicular to dirX, giving (0, iY), so successive ties move
                    // along the vertical leg.
                    deltX = -iY*dirY;
                    deltY = iY*dirX;
                    x -= 0.5f*(row - 1)*deltX;
                    y -= 0.5f*(row - 1)*deltY;
                    x1 -= 0.5f*(row - 1)*deltX;
                    y2 -= 0.5f*(row - 1)*deltY;
                    for (i = 0; i < row; i++)
                    {
                        // Each pair again spans the leg, with one point shifted along each side
                        // edge.
                        pRoomSteel[0].x = x + i*deltX;
                        pRoomSteel[0].y = y + i*deltY;
                        pRoomSteel[1].x = x1 + i*deltX;
                        pRoomSteel[1].y = y2 + i*deltY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type[0], 12);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, pRoomSteel[0].x, pRoomSteel[0].y,
                                false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0.0f, r, pRoomSteel[1].x, pRoomSteel[1].y,
                                false);
                        }
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(pRoomSteel, 2, false, 1.0f);
                        }
                        else
                        {
                            // Only the offset differs from the horizontal leg's scaled call, which
                            // keeps the two tie groups apart.
                            DrawColCJDensity(pRoomSteel, -2, m_fDensityDeltX + 0.8f*s, m_fDensityDeltY + .5f*s);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
