/*
 * Draws the reinforcement of a T-shaped column section. It reads section sizes and bar settings
 * from the edit cells in Cell, builds ten outline points and converts them to device coordinates.
 * It then draws bars and stirrup ties, either as a full column drawing or, when bDrawACol is
 * false, as a scaled variant through DrawColCJDensity. Each Cell[n].SizeToStates() call loads that
 * cell's values into the shared TGsGlobal.WStates.Parameter, so a read of Parameter.Steel,
 * TwoRowSteel, PlusSteel, RowSteel, WSect or Density belongs to the cell loaded most recently
 * before it. Steel and density settings are set on TGsGlobal.WStates.DrawWindow.CanvasWin right
 * before each draw call, and layers are switched through GraphGroup.
 */
using System;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class TGBColumn
    {
        /// <summary>
        /// Draws the T section's bars and ties. With bDrawACol true it draws bars as donuts on the
        /// 柱纵筋 layer and ties via DrawColDensity on the 柱钢筋 layer. With false it draws no bars,
        /// scales lengths by 1/fCJRatio and passes each tie group to DrawColCJDensity with an
        /// offset. Nothing after the cell reading is drawn unless Cell[3] is an emRect cell and
        /// Cell[4] and Cell[5] are emWColSect cells.
        /// </summary>
        public void ShowTDensity(bool bDrawACol)
        {
            // Only the full drawing switches layer here; the other mode leaves the layer as it is.
            if (bDrawACol)
            {
                //每个柱子先画角筋（用柱纵筋图层），再画柱肢筋（用柱钢筋图层）
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
            }

            // fCJFactor scales the cover inset x0 and the two-row offset fDelt; with fCJRatio 2,
            // for example, both become half as long as in the full drawing.
            float fCJFactor = 1.0f;
            if (!bDrawACol)
            {
                fCJFactor = 1.0f / TGsGlobal.WStates.ShowParameter.fCJRatio;
            }

            // ColSect holds the ten outline points of the T, first in section units and, after
            // UserToDevice, in device units.
            TCoord[] ColSect = new TCoord[10];//前10点画图，用于样式延段的判断；
            TCoord[] tp = new TCoord[4];
            float BSide, HSide, Side1, Side2, x0, y0, x, y;
            System.Int16 i;

            // fSpace only feeds the offsets passed to DrawColCJDensity, so it matters only when
            // bDrawACol is false.
            float fSpace = (float)0.175;

            //（type，diameter）从柱箍筋、密度同时读出
            SByte type = 3;
            // These defaults are replaced only when m_chQuantWin is 1 and cells 16 or 15 hold
            // density data; a missing density cell leaves its values here in use.
            SByte diameter = 8;
            //加密区间距：指原位标注的中性形式的钢筋间距，与原位标注的一般规则有区别！
            //类型2：相等间距——非框支柱加密区钢筋粗稀程度不能由疏变密，应平均直径
            Int16 BrushInterval = 100; //刷中(单线)配箍间距
            Int16 ColInterval = 200;  //柱中配箍间距

            // type_flag[i] and diameter_flag[i] give the style of the bar at ColSect[i]; they
            // start at type 3, diameter 14 and keep those unless a cell below overrides them.
            SByte[] type_flag = new SByte[10];
            SByte[] diameter_flag = new SByte[10];
            for (i = 0; i < 10;i++ )
            {
                type_flag[i] = 3;
                diameter_flag[i] = 14;
            }

            //将2种形式柱的编辑框的值传送到矩形编辑结构来，如果打开“柱详”，那么也传给它二的值；
            if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
            {
                // Cell[12] styles points 0, 3, 6 and 7, where the stem's width meets the two long
                // flange edges. A plus-steel cell splits them, giving 0 and 3 its second bar
                // settings and 6 and 7 its first.
                if (Cell[12] != null && Cell[12].GetCellType() == (int)TFactory.PropEditType.emWSteel)
                {
                    // SizeToStates has to run before the Parameter fields are read, since it loads
                    // this cell's values into them.
                    Cell[12].SizeToStates();
                    type_flag[0] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[0] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type_flag[3] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[3] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    
                    type_flag[6] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[6] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type_flag[7] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[7] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (Cell[12] != null && Cell[12].GetCellType() == (int)TFactory.PropEditType.emPlusSteel)
                {
                    Cell[12].SizeToStates();
                    type_flag[0] = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                    diameter_flag[0] = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;
                    type_flag[3] = TGsGlobal.WStates.Parameter.PlusSteel.type2;
                    diameter_flag[3] = TGsGlobal.WStates.Parameter.PlusSteel.diameter2;

                    type_flag[6] = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                    diameter_flag[6] = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                    type_flag[7] = TGsGlobal.WStates.Parameter.PlusSteel.type1;
                    diameter_flag[7] = TGsGlobal.WStates.Parameter.PlusSteel.diameter1;
                }
                // Cell[8] styles the stem's far corners, points 1 and 2; a two-row cell
                // contributes only its first bar settings here.
                if (Cell[8] != null && Cell[8].GetCellType() == (int)TFactory.PropEditType.emWSteel)
                {
                    Cell[8].SizeToStates();
                    type_flag[1] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[1] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type_flag[2] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[2] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (Cell[8] != null && Cell[8].GetCellType() == (int)TFactory.PropEditType.emTwoRowSteel)
                {
                    Cell[8].SizeToStates();
                    type_flag[1] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter_flag[1] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type_flag[2] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter_flag[2] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
                // Cell[9] styles the four flange end corners, points 4, 5, 8 and 9.
                if (Cell[9] != null && Cell[9].GetCellType() == (int)TFactory.PropEditType.emWSteel)
                {
                    Cell[9].SizeToStates();
                    type_flag[4] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[4] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type_flag[5] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[5] = TGsGlobal.WStates.Parameter.Steel.diameter;

                    type_flag[8] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[8] = TGsGlobal.WStates.Parameter.Steel.diameter;
                    type_flag[9] = TGsGlobal.WStates.Parameter.Steel.type;
                    diameter_flag[9] = TGsGlobal.WStates.Parameter.Steel.diameter;
                }
                else if (Cell[9] != null && Cell[9].GetCellType() == (int)TFactory.PropEditType.emTwoRowSteel)
                {
                    Cell[9].SizeToStates();
                    type_flag[4] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter_flag[4] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type_flag[5] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter_flag[5] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;

                    type_flag[8] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter_flag[8] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                    type_flag[9] = TGsGlobal.WStates.Parameter.TwoRowSteel.type1;
                    diameter_flag[9] = TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1;
                }
            }               



            //以棒表示截面矩形
            if (Cell[3] != null && Cell[3].GetCellType() == (int)TFactory.PropEditType.emRect && Cell[4] != null && Cell[4].GetCellType() == (int)TFactory.PropEditType.emWColSect && Cell[5] != null && Cell[5].GetCellType() == (int)TFactory.PropEditType.emWColSect)
            {
                // x0 is the inset from the outer face to the bar centres: half a bar width plus
                // the tie width plus the cover, taken from the display settings.
                x0 = 0.5f * TGsGlobal.WStates.ShowParameter.chAColSteelWide 
                    + TGsGlobal.WStates.ShowParameter.chAColDensityWide  + TGsGlobal.WStates.ShowParameter.chWallProtect;

                // The scaled inset is subtracted twice from each side length below, so it has to
                // come out in the same units as 0.001 * b; fCJFactor shrinks it in the non-full
                // mode.
                x0 = 1E-5F * x0 * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion / scaler * fCJFactor;//mm-gazi中合适的长度

                float fMargin = 0.001f;
                // fDelt is the gap between outer and inner bar rows of a two-row cell. It is
                // applied only after UserToDevice, as is fMargin, which is trimmed from each end
                // of an edge before the edge is split for row bars.
                float fDelt = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion * fCJFactor;
                // One donut size is used for every bar drawn below.
                float diam = 5E-6f * TGsGlobal.WStates.ShowParameter.chColSteelWide;

                // Cell[4] and Cell[5] both load into Parameter.WSect, so b and h are read straight
                // after each call; reading both after the second call would give the flange sizes
                // twice.
                Cell[4].SizeToStates();
                // Shrinking by 2 * x0 puts the outline through the bar centres. BSide is the stem
                // width and HSide the full depth including the flange; Side1 below is the flange
                // thickness and Side2 the flange width.
                BSide = (float)0.001 * TGsGlobal.WStates.Parameter.WSect.b - 2 * x0;
                HSide = (float)0.001 * TGsGlobal.WStates.Parameter.WSect.h- 2 * x0;
                Cell[5].SizeToStates();
                Side1 = (float)0.001 * TGsGlobal.WStates.Parameter.WSect.b- 2 * x0;
                Side2 = (float)0.001 * TGsGlobal.WStates.Parameter.WSect.h- 2 * x0;

                // The points run around the T in order: 0 and 3 where the stem meets the lower
                // flange edge, 1 and 2 the stem's far corners, 4, 5, 8 and 9 the flange ends, and
                // 6 and 7 on the opposite flange edge above the stem. With BSide 0.4, HSide 0.8,
                // Side1 0.3 and Side2 1.0 the flange spans y -0.15 to 0.15 and the stem bottom
                // sits at y -0.65, giving the full depth of 0.8.
                ColSect[0].x = (float)-0.5 * BSide;
                ColSect[0].y = (float)-0.5 * Side1;
                ColSect[1].x = (float)-0.5 * BSide;
                ColSect[1].y = -(HSide - 0.5f * Side1);
                ColSect[2].x = (float)0.5 * BSide;
                ColSect[2].y = -(HSide - 0.5f * Side1);
                ColSect[3].x = (float)0.5 * BSide;
                ColSect[3].y = (float)-0.5 * Side1;

                ColSect[4].x = (float)0.5 * Side2;
                ColSect[4].y = (float)-0.5 * Side1;
                ColSect[5].x = (float)0.5 * Side2;
                ColSect[5].y = (float)0.5 * Side1;
                ColSect[6].x = (float)0.5 * BSide;
                ColSect[6].y = (float)0.5 * Side1;
                ColSect[7].x = (float)-0.5 * BSide;
                ColSect[7].y = (float)0.5 * Side1;

                ColSect[8].x = (float)-0.5 * Side2;
                ColSect[8].y = (float)0.5 * Side1;
                ColSect[9].x = (float)-0.5 * Side2;
                ColSect[9].y = (float)-0.5 * Side1;

                // From here x0 and y0 are reused as the unit direction (1, 0) for offsets and
                // steps; the inset value is no longer needed.
                x0 = 1.0f;
                y0 = 0.0f;
                // Each point is converted in place, so every later coordinate, offset and length
                // works in device units.
                for (i = 0; i < 10; i++)
                {
                    UserToDevice(ColSect[i].x, ColSect[i].y, out x, out y);
                    ColSect[i].x = x;
                    ColSect[i].y = y;
                }


                //角筋
                if (bDrawACol)
                {
                    // One bar goes at each of the ten outline points, and SetSteelInform is called
                    // before each Donut so every bar gets its own point's style.
                    for(i = 0; i < 10; i++)
                    {
                        TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_flag[i], diameter_flag[i]);
                        TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, ColSect[i].x, ColSect[i].y, false);
                    }
                }           

                //(1)单边箍：用`中间'那根纵筋表示，(2)双边箍：一个箍一对竖斜线平行，两个箍交叉---点中表示
                if (Cell[8] != null)
                {
                    // Cell[8] adds bars on the stem's far edge from point 1 to point 2; a
                    // single-row cell with number 3 adds one bar at that edge's midpoint.
                    if (Cell[8].GetCellType() == (int)TFactory.PropEditType.emWSteel)
                    {
                        Cell[8].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_flag[1], diameter_flag[1]);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[1].x + ColSect[2].x), 0.5f * (ColSect[1].y + ColSect[2].y), false);
                            }                           
                        }
                    }
                    // These are separate ifs, but a cell has one type, so at most one of the two
                    // branches runs.
                    if (Cell[8].GetCellType() == (int)TFactory.PropEditType.emTwoRowSteel)
                    {
                        // A two-row cell adds an inner row by shifting points 1 and 2 by fDelt
                        // along (-y0, x0), which for the direction (1, 0) is a pure y shift, and
                        // drawing bars there with the second bar settings.
                        Cell[8].SizeToStates();
                        //为区分y方向的方向，计算x，y增量
                        x = ColSect[1].x - fDelt * y0;
                        y = ColSect[1].y + fDelt * x0;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, x, y, false);
                        }
                        // Side1 and Side2 are reused to hold the shifted point 2; the section
                        // sizes they held are not needed once ColSect is built.
                        Side1 = ColSect[2].x - fDelt * y0;
                        Side2 = ColSect[2].y + fDelt * x0;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, Side1, Side2, false);
                        }  

                        // A count of 3 adds a middle bar: for the outer row midway along points 1
                        // to 2, for the inner row midway between the two shifted points.
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3) //外侧钢筋为三排箍筋
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[1].x + ColSect[2].x), 0.5f * (ColSect[1].y + ColSect[2].y), false);
                            }
                            
                        }
                        // x, y and Side1, Side2 still hold the shifted points here, so this
                        // midpoint lies on the inner row.
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3) //内侧钢筋为三排箍筋
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (x + Side1), 0.5f * (y + Side2), false);
                            }                           
                        }
                    }
                }

                //绘制柱上x方向箍筋
                if (Cell[9] != null)
                {
                    // Cell[9] covers both flange ends, the 8–9 end and the 4–5 end; a single-row
                    // cell with number 3 puts one bar at the midpoint of each.
                    if (Cell[9].GetCellType() == (int)TFactory.PropEditType.emWSteel)
                    {
                        Cell[9].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.Steel.number == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_flag[4], diameter_flag[4]);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[8].x + ColSect[9].x),  0.5f * (ColSect[8].y + ColSect[9].y), false);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[4].x + ColSect[5].x), 0.5f * (ColSect[4].y + ColSect[5].y), false);
                            }                            
                        }
                    }
                    if (Cell[9].GetCellType() == (int)TFactory.PropEditType.emTwoRowSteel)
                    {
                        Cell[9].SizeToStates();
                        // Inner rows at the flange ends move along (x0, y0), from points 8 and 9
                        // by +fDelt and from points 4 and 5 by -fDelt, so the two ends shift in
                        // opposite directions.
                        x = ColSect[8].x + fDelt * x0;
                        y = ColSect[8].y + fDelt * y0;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, x, y, false);
                        }                       
                        Side1 = ColSect[9].x + fDelt * x0;
                        Side2 = ColSect[9].y + fDelt * y0;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, Side1, Side2, false);
                        }                       

                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3) //外侧钢筋为三排箍筋
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[8].x + ColSect[9].x), 0.5f * (ColSect[8].y + ColSect[9].y), false);
                            }
                            
                        }
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3) //内侧钢筋为三排箍筋
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (x + Side1), 0.5f * (y + Side2), false);
                            }                           
                        }

                        // x, y, Side1 and Side2 are overwritten here for the 4–5 end, so the 8–9
                        // end's inner midpoint has to be drawn before this.
                        x = ColSect[4].x - fDelt * x0;
                        y = ColSect[4].y - fDelt * y0;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, x, y, false);
                        }
                        
                        Side1 = ColSect[5].x - fDelt * x0;
                        Side2 = ColSect[5].y - fDelt * y0;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, Side1, Side2, false);
                        }

                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number1 == 3) 
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type1,  TGsGlobal.WStates.Parameter.TwoRowSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[5].x + ColSect[4].x), 0.5f * (ColSect[5].y + ColSect[4].y), false);
                            }
                            
                        }
                        if (TGsGlobal.WStates.Parameter.TwoRowSteel.number2 == 3) 
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.TwoRowSteel.type2, TGsGlobal.WStates.Parameter.TwoRowSteel.diameter2);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (x + Side1), 0.5f * (y + Side2), false);
                            }                         
                        }
                    }
                }

                // Cell[12] adds a bar midway between points 6 and 7 when a plus-steel cell's first
                // count is 3 or a single-row cell's count is 5.
                if (Cell[12] != null)
                {
                    if (Cell[12].GetCellType() == (int)TFactory.PropEditType.emPlusSteel)
                    {
                        Cell[12].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.PlusSteel.number1 == 3)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.PlusSteel.type1, TGsGlobal.WStates.Parameter.PlusSteel.diameter1);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[6].x + ColSect[7].x), 0.5f * (ColSect[6].y + ColSect[7].y), false);
                            }                           
                        }
                    }
                    if (Cell[12].GetCellType() == (int)TFactory.PropEditType.emWSteel)
                    {
                        Cell[12].SizeToStates();
                        if (TGsGlobal.WStates.Parameter.Steel.number == 5)
                        {
                            if (bDrawACol)
                            {
                                TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(TGsGlobal.WStates.Parameter.Steel.type, TGsGlobal.WStates.Parameter.Steel.diameter);
                                TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, 0.5f * (ColSect[6].x + ColSect[7].x), 0.5f * (ColSect[6].y + ColSect[7].y), false);
                            }                            
                        }
                    }
                }

                //下面读取密度值，绘制密度
                if (TGsGlobal.WStates.DrawWindow.CanvasWin.m_chQuantWin == 1)
                {
                    // Cell[16] supplies type, diameter and the first interval; Cell[15] supplies
                    // only its interval, which becomes ColInterval.
                    if (Cell[16] != null && Cell[16].GetCellType() == (int)TFactory.PropEditType.emDensity)
                    {
                        Cell[16].SizeToStates();
                        type = TGsGlobal.WStates.Parameter.Density.type;
                        diameter = TGsGlobal.WStates.Parameter.Density.diameter;
                        BrushInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                    if (Cell[15] != null && Cell[15].GetCellType() == (int)TFactory.PropEditType.emDensity)
                    {
                        Cell[15].SizeToStates();
                        ColInterval = TGsGlobal.WStates.Parameter.Density.interval;
                    }
                    // Only in this case are density settings passed to the canvas before the ties
                    // are drawn.
                    TGsGlobal.WStates.DrawWindow.CanvasWin.SetDensityInform(type, diameter, BrushInterval, ColInterval);
                }


                //绘制节点区密度(tp[0],tp[1])(tp[2],tp[3])--一条中线；
                tp[0].x = ColSect[1].x;
                // Points 1, 2, 6 and 7, in this order, go around the stem rectangle from its far
                // edge up to the flange edge above it and are passed as one four-point tie.
                tp[0].y = ColSect[1].y;
                tp[1].x = ColSect[2].x;
                tp[1].y = ColSect[2].y;
                tp[2].x = ColSect[6].x;
                tp[2].y = ColSect[6].y;
                tp[3].x = ColSect[7].x;
                tp[3].y = ColSect[7].y;

                if (bDrawACol)
                {
                    // In the full mode the tie layer is set once here and is still in effect for
                    // the flange tie below, which does not switch again.
                    TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                    DrawColDensity(tp, 4, false, 1.0f);
                }
                else
                {
                    // The non-full mode passes an offset instead of using a layer; the stem tie's
                    // y offset is 0.6 * fSpace, that is 0.105, below the flange tie's.
                    DrawColCJDensity(tp, 4, m_fDensityDeltX, m_fDensityDeltY - 0.6f*fSpace);
                }

                // Points 8, 9, 4 and 5 go corner to corner around the flange rectangle.
                tp[0].x = ColSect[8].x;
                tp[0].y = ColSect[8].y;
                tp[1].x = ColSect[9].x;
                tp[1].y = ColSect[9].y;
                tp[2].x = ColSect[4].x;
                tp[2].y = ColSect[4].y;
                tp[3].x = ColSect[5].x;
                tp[3].y = ColSect[5].y;
                if (bDrawACol)
                {
                    DrawColDensity(tp, 4, false, 1.0f);
                }
                else
                {
                    DrawColCJDensity(tp, 4, m_fDensityDeltX, m_fDensityDeltY);
                }

                float fStepX, fStepY;

                // Cell[10] adds pairs of bars across the stem, each pair joined by a two-point
                // tie. The pairs sit between the midpoints of edges 0–1 and 3–2 and are spread
                // along the direction perpendicular to (x0, y0).
                if (Cell[10] != null && Cell[10].GetCellType() == (int)TFactory.PropEditType.emRowSteel)
                {
                    Cell[10].SizeToStates();
                    SByte row = TGsGlobal.WStates.Parameter.RowSteel.row;
                    x = 0.5f * (ColSect[0].x + ColSect[1].x);
                    y = 0.5f * (ColSect[0].y + ColSect[1].y);
                    Side1 = 0.5f * (ColSect[3].x + ColSect[2].x);
                    Side2 = 0.5f * (ColSect[3].y + ColSect[2].y);
                    
                    // fLen is the length of edge 0–1 less fMargin at each end, split into row + 1
                    // gaps; an edge 0.402 long with row 3 gives (0.402 - 0.002) / 4 = 0.1.
                    float fLen = (float)Math.Sqrt((ColSect[0].x - ColSect[1].x) * (ColSect[0].x - ColSect[1].x)
                        + (ColSect[0].y - ColSect[1].y) * (ColSect[0].y - ColSect[1].y)) - 2f * fMargin;
                    fLen = (float)(fLen) / (row + 1);
                    //形状为左马接右
                    fStepX = -(fLen) * y0;
                    fStepY = (fLen)* x0;

                    // Starting (row - 1) / 2 steps back centres the pairs on the midpoints: with
                    // row 3 and a step of 0.1 they land at -0.1, 0 and +0.1 from each midpoint. A
                    // row of 0 or less draws nothing.
                    x -= (row - 1) / 2f * fStepX;
                    y -= (row - 1) / 2f * fStepY;

                    Side1 -= (row - 1) / 2f * fStepX;
                    Side2 -= (row - 1) / 2f * fStepY;

                    // Each pass switches to 柱纵筋 for the two end bars and back to 柱钢筋 for the tie,
                    // so each layer call has to stay right before its drawing. The end bars use
                    // type_flag[0] with a fixed diameter of 12.
                    for (i = 0; i < row; i++)
                    {
                        tp[0].x = x + i * fStepX;
                        tp[0].y = y + i * fStepY;
                        tp[1].x = Side1 + i * fStepX;
                        tp[1].y = Side2 + i * fStepY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_flag[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, tp[0].x, tp[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, tp[1].x, tp[1].y, false);
                        }

                        
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(tp, (short)2, false, 1.0f);
                        }
                        else
                        {
                            // The non-full mode shifts these stem ties by fSpace in x.
                            DrawColCJDensity(tp, 2, m_fDensityDeltX + fSpace, m_fDensityDeltY);
                        }
                    }
                }


                // Cell[11] adds bar pairs across both flange overhangs, with one row count for the
                // two. For the first overhang the pairs span from the midpoint of edge 3–4 to that
                // of edge 6–5 and are spread along (x0, y0).
                if (Cell[11] != null && Cell[11].GetCellType() == (int)TFactory.PropEditType.emRowSteel)
                {
                    Cell[11].SizeToStates();
                    SByte row = TGsGlobal.WStates.Parameter.RowSteel.row;
                    x = 0.5f * (ColSect[3].x + ColSect[4].x);
                    y = 0.5f * (ColSect[3].y + ColSect[4].y);
                    Side1 = 0.5f * (ColSect[6].x + ColSect[5].x);
                    Side2 = 0.5f * (ColSect[6].y + ColSect[5].y);

                    // The step comes from the length of edge 3–4 and is divided the same way as
                    // for Cell[10].
                    float fLen = (float)Math.Sqrt((ColSect[3].x - ColSect[4].x) * (ColSect[3].x - ColSect[4].x)
                        + (ColSect[3].y - ColSect[4].y) * (ColSect[3].y - ColSect[4].y)) - 2f * fMargin;
                    fLen = (float)(fLen) / (row + 1);
                    //形状为左马接左
                    fStepX = (fLen) * x0;
                    fStepY = (fLen)* y0;

                    x -= (row - 1) / 2f * fStepX;
                    y -= (row - 1) / 2f * fStepY;

                    Side1 -= (row - 1) / 2f * fStepX;
                    Side2 -= (row - 1) / 2f * fStepY;

                    for (i = 0; i < row; i++)
                    {
                        tp[0].x = x + i * fStepX;
                        tp[0].y = y + i * fStepY;
                        tp[1].x = Side1 + i * fStepX;
                        tp[1].y = Side2 + i * fStepY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_flag[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, tp[0].x, tp[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, tp[1].x, tp[1].y, false);
                        }                        
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(tp, 2, false, 1.0f);
                        }
                        else
                        {
                            // The non-full mode shifts the flange overhang ties by fSpace in y.
                            DrawColCJDensity(tp, 2, m_fDensityDeltX, m_fDensityDeltY + fSpace);
                        }
                    }  
                    

                    // The second overhang runs between the midpoints of edges 7–8 and 9–0. fLen is
                    // recomputed from edge 7–8, so the two overhangs can get different steps for
                    // the same row count.
                    x = 0.5f * (ColSect[7].x + ColSect[8].x);
                    y = 0.5f * (ColSect[7].y + ColSect[8].y);
                    Side1 = 0.5f * (ColSect[9].x + ColSect[0].x);
                    Side2 = 0.5f * (ColSect[9].y + ColSect[0].y);

                    fLen = (float)Math.Sqrt((ColSect[7].x - ColSect[8].x) * (ColSect[7].x - ColSect[8].x)
                        + (ColSect[7].y - ColSect[8].y) * (ColSect[7].y - ColSect[8].y)) - 2f * fMargin;
                    fLen = (float)(fLen) / (row + 1);
                    //形状为左马接左
                    fStepX = (fLen) * x0;
                    fStepY = (fLen)* y0;

                    x -= (row - 1) / 2f * fStepX;
                    y -= (row - 1) / 2f * fStepY;

                    Side1 -= (row - 1) / 2f * fStepX;
                    Side2 -= (row - 1) / 2f * fStepY;

                    for (i = 0; i < row; i++)
                    {
                        tp[0].x = x + i * fStepX;
                        tp[0].y = y + i * fStepY;
                        tp[1].x = Side1 + i * fStepX;
                        tp[1].y = Side2 + i * fStepY;
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.DrawWindow.CanvasWin.SetSteelInform(type_flag[0], 12);
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱纵筋");
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, tp[0].x, tp[0].y, false);
                            TGsGlobal.WStates.DrawWindow.CanvasWin.Donut(0, diam, tp[1].x, tp[1].y, false);
                        }                       
                        if (bDrawACol)
                        {
                            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱钢筋");
                            DrawColDensity(tp, 2, false, 1.0f);
                        }
                        else
                        {
                            DrawColCJDensity(tp, 2, m_fDensityDeltX, m_fDensityDeltY + fSpace);
                        }
                    }
                }
            }
        }




    }

}
