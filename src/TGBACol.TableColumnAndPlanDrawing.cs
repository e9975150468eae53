/*
 * Draws one member's entry in a reinforcement table and its outline and reinforcement in plan, and
 * computes its provided steel area for the table text. Show stacks four table rows from the top
 * edge ddy0: the name, the Cell[0] steel row, the Cell[1] spacing row, and a section area where
 * the shape is drawn to scale. The fields scaler, offset_x and offset_y are shared state: Show,
 * DrawAColDensity and DrawAColCJDensity each set them before calling the per-type Show*Density
 * routines, and UserToDevice and DeviceToUser read them. All drawing goes through the global
 * TGsGlobal.WStates canvas, whose font, pen, brush, layer and rotation settings are set and
 * cleared around each step.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using GsNetTools;
using System.Security.Principal;

namespace PrivoNia
{
    public partial class TGBACol     //返回的剪力墙灌梁暗柱配筋数据
    {
        /// <summary>
        /// Draws the table entry between x1 and x2; y1/y2 walk down the rows, each new row starting
        /// where the previous one ended.
        /// </summary>
        public void Show(float x1, float x2)
        {
            //==========================================
            //绘制名称、基础类型和钢筋信息
            //==========================================
            float y1 = TGsGlobal.WStates.TableRange.ddy0;
            // The name row is acolnumber high, measured down from the table top ddy0.
            float y2 = TGsGlobal.WStates.TableRange.ddy0 - TGsGlobal.WStates.Width.DDWidth.acolnumber;
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙号");
            string sstring = GetAColName();
            // Each SetFont is paired with a DelFont after the text is drawn, so a later row cannot
            // inherit this font.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体",0,4E-3f,0,TGsGlobal.WStates.GraphColor.ColWall,"GS_Rein");
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnMMiddle(x1,y1,x2,y2,sstring);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            //显示配筋率
            float fRatio = 0, fhRatio = 0, fvRatio = 0,fCedgeRatio=0,fCcornerRatio=0,fCtotalRatio=0;
            // The ratio values stay 0 when bColWallActAg is off, but they are then never drawn.
            string ss;
            if (TGsGlobal.WStates.ShowParameter.bColWallActAg)
            {
                // Fills all six ratios at once; only fRatio and fhRatio are shown in this table.
                GetAgAndUv(out fRatio, out fhRatio, out fvRatio, out fCedgeRatio, out fCcornerRatio, out fCtotalRatio);
            }
            y1 = y2;
            y2 -= TGsGlobal.WStates.Width.DDWidth.steel;
            float shadow_as = 0f;
            // shadow_as is passed by ref only to satisfy the call; its result is not used here.
            float total_need_as = TGsGlobal.WStates.GraphGroup.GetMaxTotalAs(this, ref shadow_as);
            // Areas are cut to whole numbers by the int casts, e.g. 1234.9 prints as 1234.
            ss = string.Format("({0:F2}%)实配={1} 计算={2}", fRatio, (int)GetActAs(), (int)total_need_as);
            if (Cell[0] != null) Cell[0].Show(x1, y1, x2, y2);
            if (TGsGlobal.WStates.ShowParameter.bColWallActAg)
            {
            	TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体",0,2.8E-3f,0,TGsGlobal.WStates.BLACK,"GS_Rein");
                // The ratio text goes in the right 40% of the row, starting at 0.6 of the width,
                // so it sits beside the cell's own text.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnMMiddle(x1 + 0.6f * (x2 - x1),y1,x2,y2,ss);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }
            y1 = y2;
            y2 -= TGsGlobal.WStates.Width.DDWidth.density;
            if (Cell[1] != null) Cell[1].Show(x1, y1, x2, y2);
            if (TGsGlobal.WStates.ShowParameter.bColWallActAg)
            {
                TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体", 0, 2.8E-3f, 0, TGsGlobal.WStates.BLACK,"GS_Rein");
                ss = string.Format("({0:F2}%)", fhRatio);
                // The spacing row's ratio is placed in the right half of the row.
                TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnMMiddle(0.5f * (x1 + x2),y1,x2,y2,ss);
                TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
            }
            //==========================================
            //绘制暗柱
            //==========================================
            float m = 0.4f; //按照包络计算的范围比例系数
            // m is the shape's extent along the table width and n along the section height; 0.4 is
            // used when no type below matches.
            float n = 0.4f;
            if (type == 1)
            {
                // Rectangle: B across, H up.
                m = B;
                n = H;
            }
            else if (type == 2)
            {
                m = H;
                n = H1;
            }
            else if (type == 5)
            {
                if (m_oCornerNum > 0)
                {
                    short i;
                    // For a polygon, the extents are the width and height of the corners' bounding
                    // box, found by a min/max scan.
                    float yy_x = m_pCorner[0].x, yy_y = m_pCorner[0].y, yx_x = m_pCorner[0].x, yx_y = m_pCorner[0].y;

                    for (i = 1; i < m_oCornerNum; i++)
                    {
                        if (yy_x > m_pCorner[i].x) yy_x = m_pCorner[i].x;
                        if (yx_x < m_pCorner[i].x) yx_x = m_pCorner[i].x;
                        if (yy_y > m_pCorner[i].y) yy_y = m_pCorner[i].y;
                        if (yx_y < m_pCorner[i].y) yx_y = m_pCorner[i].y;
                    }
                    m = yx_x - yy_x;
                    n = yx_y - yy_y;
                }
            }
            else
            {
                m = H1;
                n = H;
            }
            // Extents below 0.4 are raised to 0.4, so small sections are not scaled up past that
            // size and a zero extent cannot cause a division by zero.
            if (n < 0.4) n = 0.4f;
            if (m < 0.4) m = 0.4f;
            // Each axis gets the scale that fits the shape into half of its row size; the smaller
            // one wins. Example: width 0.06, sect 0.05, m 0.4, n 0.6 gives 0.075 and about 0.0417,
            // so scaler is about 0.0417.
            n = 0.5f * TGsGlobal.WStates.Width.DDWidth.sect / n;
            m = 0.5f * TGsGlobal.WStates.Width.DDWidth.width / m;
            if (m > n) scaler = n;
            else scaler = m;
            if (scaler > 6E-2f) scaler = 6E-2f ; //最大60mm
            // Offsets are stored negated because UserToDevice subtracts them; with these values
            // user origin (0,0) maps to the centre of the section area.
            offset_x = -0.5f * (x1 + x2);
            // This is the y centre of the section row: the table top minus the three row heights
            // minus half the section height.
            offset_y = TGsGlobal.WStates.TableRange.ddy0 - TGsGlobal.WStates.Width.DDWidth.acolnumber - TGsGlobal.WStates.Width.DDWidth.steel - TGsGlobal.WStates.Width.DDWidth.density - 0.5f * TGsGlobal.WStates.Width.DDWidth.sect;
            offset_y = 0 - offset_y;
            if (type == 2)
            {
                // For the L shape the origin sits at a corner, so the drawing is shifted by half
                // the leg difference to centre it.
                offset_x += 0.5f * (H - B1) * scaler;
                offset_y += 0.5f * (H1 - B) * scaler;
            }
            else if (type == 3)
            {
                offset_x -= (0.5f * (H1 - B) - T2) * scaler;
                offset_y -= 0.5f * (H - B1) * scaler;
            }
            else if(type == 3 || type == 4)
            {
                // For type 4 the shift also takes in the arm offsets T1 and T2.
                offset_x -= (0.5f * (H1 - B) - T2) * scaler;
                offset_y -= (0.5f * (H - B1) - T1) * scaler;
            }
            else if (type == 5 && m_oCornerNum > 0)
            {
                // For a polygon the average of the corners is added, so that point lands on the
                // section centre: xx = (x - average) * scaler + centre.
                float  vx_x = m_pCorner[0].x, vx_y = m_pCorner[0].y;

                for (short i = 1; i < m_oCornerNum; i++)
                {
                    vx_x += m_pCorner[i].x;
                    vx_y += m_pCorner[i].y;
                }
                vx_x /= m_oCornerNum;
                vx_y /= m_oCornerNum;
                offset_x += vx_x * scaler;
                offset_y += vx_y * scaler;
            }
            // ShowACol runs with the scaler and offsets just set; the density routines below use
            // them too.
            ShowACol();
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙柱其它");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetBrush(TGsGlobal.WStates.GraphColor.ColWall);
            int width = TGsGlobal.WStates.ShowParameter.chAColDensityWide;
            // chPolyNoWidth 1 forces pen width 0 even when a density width is configured.
            if (TGsGlobal.WStates.ShowParameter.chPolyNoWidth == 1) width = 0; //是否打印线宽
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1, width, TGsGlobal.WStates.RED);
            // Show passes true first and false for the other two flags to each routine, unlike the
            // plan-drawing calls below.
            if (type == 1)
            {
                ShowRecColDensity(true, false, false);
            }
            else if (type == 2)
            {
                ShowLDensity(true, false, false);
            }
            else if (type == 3)
            {
                ShowTDensity(true, false, false);
            }
            else if (type == 4)
            {
                ShowXDensity(true, false, false);
            }
            else if (type == 5)
            {
                ShowYXDensity(true, false, false);
            }
            // Brush and pen are released so later table cells do not draw with the wall colour and
            // red pen.
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelBrush();
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
        }

        /// <summary>
        /// Maps shape coordinates to canvas coordinates with the current scaler and offsets; the
        /// result is only meaningful after one of the three setup methods has run.
        /// </summary>
        public void UserToDevice(float x,float y,out float xx,out float yy)
        {
            xx = x * this.scaler - this.offset_x;
            yy = y * this.scaler - this.offset_y;
        }
        /// <summary>
        /// Exact inverse of UserToDevice, dividing by scaler, so scaler must not be zero here.
        /// </summary>
        public void DeviceToUser(out float x,out float y,float xx,float yy)
        {
            float ds = (float)(1.0f/ this.scaler);
            x = (xx + this.offset_x) * ds;
            y = (yy + this.offset_y) * ds;
        }
        /// <summary>
        /// Returns the provided steel area of Cell[0], converted to the strength of the wall main
        /// bars; 0 when Cell[0] is null or its type is not 8, 5 or 42.
        /// </summary>
        public float GetActAs()
        {
            float needAs = 0f;
            if(this.Cell[0] != null)
            {
                if(this.Cell[0].GetCellType() == 8 || this.Cell[0].GetCellType() == 5
                    || this.Cell[0].GetCellType() == 42)
                {
                    float fAs1 = 0f;
                    float fy1 = 0f;
                    float fy2 = 0f;        
                    // Arguments 1 and -1 select which area GetAs returns; their meaning is defined
                    // by GetAs.
                    fAs1 = TGsGlobal.WStates.GraphGroup.GetAs(this.Cell[0],1,-1);
                    fy1 = TGsGlobal.WStates.GraphGroup.GetFy(TGsGlobal.WStates.GeneralInform.wallmainsteel);
                    // Type 8 cells use the general steel grade, types 5 and 42 the added-steel
                    // grade type1.
                    if(this.Cell[0].GetCellType() == 8) fy2 = TGsGlobal.WStates.GraphGroup.GetFy(TGsGlobal.WStates.Parameter.Steel.type);
                    else fy2 = TGsGlobal.WStates.GraphGroup.GetFy(TGsGlobal.WStates.Parameter.PlusSteel.type1);
                    // Strength-equivalent area: As × fy2 / fy1. Example: 1000 at fy2 360 over fy1
                    // 300 gives 1200.
                    fAs1 *= (float)(fy2 / fy1);
                    needAs = fAs1;
                }
            }
            return needAs;
        }
        /// <summary>
        /// Draws a dimension for length B, in metres, from (x1,y1) to (x2,y2): horizontal when flag
        /// is true, vertical otherwise.
        /// </summary>
        public void ShowInterval(float x1,float y1,float x2,float y2,float B,bool flag)
        {
          float kk, ww2, hh2;
          string ss;
          // kk is the tick size, tied to the canvas proportion so marks keep a steady printed size
          // at any drawing scale.
          kk = 0.001f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
          if(flag)
          {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱线");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体",0,2.5E-3f,0f,TGsGlobal.WStates.GraphColor.ColWall,"GS_Rein");
            // The label is B in millimetres; adding 0.001 keeps a value like 199.9999 from being
            // cut to 199. Example: B 0.2 prints 200.
            ss = Convert.ToString((short)(B*1000 + 0.001f));
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(0.5f * (x1 + x2),y1,ss,out ww2,out hh2,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1,0,TGsGlobal.WStates.GraphColor.ColWall);
            // End ticks reach 2kk on one side of the line and 5kk on the other.
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1,y1 + 2 * kk,x1,y1 - 5 * kk,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1,y1,x2,y1,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x2,y2 + 2 * kk,x2,y2 - 5 * kk,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            // The slash marks at both ends go on the other-elements layer with a wider pen than
            // the dimension line.
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙柱其它");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1,2,TGsGlobal.WStates.GraphColor.ColWall);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1 - kk,y1 - kk,x1 + kk,y1 + kk,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x2 - kk,y2 - kk,x2+ kk,y2 + kk,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();
          }
          else
          {
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("柱线");
            // Vertical case: the font is rotated 90 degrees and the label is centred on the line's
            // y midpoint.
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetFont("仿宋体",0,2.5E-3f,90f,TGsGlobal.WStates.GraphColor.ColWall,"GS_Rein");
            ss = Convert.ToString((short)(B * 1000 + 0.001f));
            TGsGlobal.WStates.DrawWindow.CanvasWin.DrawOnDMiddle(x1,0.5f * (y1 + y2),ss,out ww2,out hh2,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1,0,TGsGlobal.WStates.GraphColor.ColWall);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1 + 5 * kk,y1,x1 - 2 * kk,y1,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1,y1,x2,y2,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x2 + 5 * kk,y2,x2 - 2 * kk,y2,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("剪力墙柱其它");
            TGsGlobal.WStates.DrawWindow.CanvasWin.SetPen(1,2,TGsGlobal.WStates.GraphColor.ColWall);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x1 - kk,y1 + kk,x1 + kk,y1 - kk,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.Line(x2 - kk,y2 + kk,x2 + kk,y2 - kk,256);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelPen(false);
            TGsGlobal.WStates.DrawWindow.CanvasWin.DelFont();	    
          }
        }
        /// <summary>
        /// Builds the outline polygon for this member's type in local coordinates, rotates it by
        /// ang-90 degrees about the origin, moves it to (x0,y0), and fills it via ShadowPoly, which
        /// returns the FilledRegion.
        /// </summary>
        public FilledRegion DrawACol(float ang,float x0,float y0,bool flag,bool bShadow)
        {
            // Both buffers hold 250 points, so a type 5 polygon with more corners than that would
            // overrun them.
            TCoord[] coord = new TCoord[250];
            TCoord[] wall = new TCoord[250];
            short i;
            float k2, cos1, sin1, B2, H2, B3, H3;
            short n;
            // n stays 0 for types other than 1 to 5, so the polygon passed on then has no points.
            n = 0;
            //可根据type生成coord
            if (type == 1)
            {
                coord[0].x = 0.5f * B;
                coord[0].y = 0.5f * H;
                coord[1].x = -0.5f * B;
                coord[1].y = 0.5f * H;
                coord[2].x = -0.5f * B;
                coord[2].y = -0.5f * H;
                coord[3].x = 0.5f * B;
                coord[3].y = -0.5f * H;
                n = 4; //坐标个数
            }
            else if (type == 2)
            {
                if (flag == true) //正像
                {
                    // flag chooses which of the two legs (B,H) or (B1,H1) runs along each axis;
                    // the two choices are mirror images of each other.
                    B3 = B1;
                    H3 = H1;
                    B2 = B;
                    H2 = H;
                }
                else //镜像
                {
                    B2 = B1;
                    H2 = H1;
                    B3 = B;
                    H3 = H;
                }
                coord[0].x = -0.5f * B2;
                coord[0].y = -0.5f * B3;
                coord[1].x = H3 - 0.5f * B2;
                coord[1].y = -0.5f * B3;
                coord[2].x = H3 - 0.5f * B2;
                coord[2].y = 0.5f * B3;
                coord[3].x = 0.5f * B2;
                coord[3].y = 0.5f * B3;
                coord[4].x = 0.5f * B2;
                coord[4].y =  H2 - 0.5f * B3;
                coord[5].x = -0.5f * B2;
                coord[5].y = H2 - 0.5f * B3;
                // The L outline is built turned 90 degrees from the others, so the angle is raised
                // to match.
                ang += 90;
                n = 6; //坐标个数
            }
            else if(type == 3)
            {
                if (flag == true) //T形矩形范围定位
                    k2 = H1 - B - T2;
                else k2 = T2;
                // The T goes round eight corners: down the web of width B to -H, then along the
                // flange of thickness B1 and length H1.
                coord[0].x = -0.5f * B;
                coord[0].y = -0.5f * B1;
                coord[1].x = -0.5f * B;
                coord[1].y = -H + 0.5f * B1;
                coord[2].x = 0.5f * B;
                coord[2].y = -H + 0.5f * B1;
                coord[3].x = 0.5f * B;
                coord[3].y = -0.5f * B1;
                coord[4].x = k2 + 0.5f * B;
                coord[4].y = -0.5f * B1;
                coord[5].x = k2 + 0.5f * B;
                coord[5].y = 0.5f * B1;
                coord[6].x = -H1 + k2 + 0.5f * B;
                coord[6].y = 0.5f * B1;
                coord[7].x = -H1 + k2 + 0.5f * B;
                coord[7].y = -0.5f * B1;
                n = 8; //坐标个数
            }
            else if(type == 4)
            {
                // The cross is traced through twelve corners; T1 and T2 are arm lengths below and
                // right of the core B×B1.
                coord[0].x = -0.5f * B;
                coord[0].y = -0.5f * B1;

                coord[1].x = -0.5f * B;
                coord[1].y = -T1 - 0.5f * B1;

                coord[2].x = 0.5f * B;
                coord[2].y = -T1 - 0.5f * B1;

                coord[3].x = 0.5f * B;
                coord[3].y = -0.5f * B1;

                coord[4].x = T2 + 0.5f * B;
                coord[4].y = -0.5f * B1;

                coord[5].x = T2 + 0.5f * B;
                coord[5].y = 0.5f * B1;

                coord[6].x = 0.5f * B;
                coord[6].y = 0.5f * B1;

                coord[7].x = 0.5f * B;
                coord[7].y = H - T1 - 0.5f * B1;

                coord[8].x = -0.5f * B;
                coord[8].y = H - T1 - 0.5f * B1;

                coord[9].x = -0.5f * B;
                coord[9].y = 0.5f * B1;

                coord[10].x = -H1 + T2 + 0.5f * B;
                coord[10].y = 0.5f * B1;

                coord[11].x = -H1 + T2 + 0.5f * B;
                coord[11].y = -0.5f * B1;
                n = 12; //坐标个数
            }
            else if(type == 5)
            {   
                n = m_oCornerNum;
                for (i = 0; i < m_oCornerNum; i++)
                {
                    coord[i].x = m_pCorner[i].x;
                    coord[i].y = m_pCorner[i].y;
                }
                if (flag == true)//镜像边界点
                {
                    float aa, bb;
                    // m is half the corner count, rounded down; the small 1e-4 added before Floor
                    // guards against a value just under a whole number.
                    short m = (short)System.Math.Floor(0.5f * m_oCornerNum + 1e-4f);
                    for (i = 0; i < m; i++)
                    {
                        aa = coord[i + 1].x;
                        bb = coord[i + 1].y;
                        coord[i + 1].x = coord[m_oCornerNum - i - 1].x;
                        coord[i + 1].y = coord[m_oCornerNum - i - 1].y;
                        coord[m_oCornerNum - i - 1].x = aa;
                        coord[m_oCornerNum - i - 1].y = bb;
                    }
                    for (i = 0; i < m_oCornerNum; i++)
                        coord[i].x = -coord[i].x;
                }
            }
            // fRotAngle is kept in degrees within 0 to 360 for ShadowPoly, while ang is converted
            // to radians for the point rotation.
            float fRotAngle = ang - 90.0f;
            if (fRotAngle < 0) fRotAngle += 360.0f;
            ang = (ang - 90) * 3.1415925f / 180.0f;
            cos1 = (float)System.Math.Cos(ang);
            sin1 = (float)System.Math.Sin(ang);

            for (i = 0; i < n; i++)
            {
                // Standard 2D rotation by ang followed by a move to (x0,y0).
                wall[i].x = coord[i].x * cos1 - coord[i].y * sin1 + x0;
                wall[i].y = coord[i].x * sin1 + coord[i].y * cos1 + y0;
            }
            
            FilledRegion curve = null;
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱阴影区");
                // Filled in gray when bShadow is set, otherwise white, using the configured hatch
                // and scale.
                if (bShadow)
                    curve = TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(fRotAngle, n, wall, TGsGlobal.WStates.ShowParameter.szAColShadowFill, TGsGlobal.WStates.ShowParameter.oAColShadowFillScale,TGsGlobal.WStates.GRAY);
                else
                    curve = TGsGlobal.WStates.DrawWindow.CanvasWin.ShadowPoly(fRotAngle, n, wall,TGsGlobal.WStates.ShowParameter.szAColShadowFill, TGsGlobal.WStates.ShowParameter.oAColShadowFillScale,TGsGlobal.WStates.WHITE);
                // The layer is switched to edge lines before returning, so what the caller draws
                // next lands there.
                TGsGlobal.WStates.GraphGroup.AssignDwgGraphLayer("暗柱边线");
            return curve;
        }
        /// <summary>
        /// Draws the reinforcement at real size in plan: with scaler 1 and zero offsets shape
        /// coordinates pass straight through, and the canvas rotation state does the rotation and
        /// move to (x0,y0).
        /// </summary>
        public void DrawAColDensity(float ang, float x0, float y0, bool flag)
        {
            this.scaler = 1.0f;
            this.offset_x = 0f;
            this.offset_y = 0f;
            if (type == 2)
            {
                // Matches the 90-degree turn DrawACol gives the L shape, wrapped back below 360.
                ang = ang + 90; //坐标系变化
                if (ang >= 360) ang -= 360;
            }
            float fRotAngle = ang - 90.0f;
            if (fRotAngle < 0) fRotAngle += 360.0f;
            // m_chRot 1 turns on canvas-level rotation; it and proportion are restored at the end
            // so later drawing is not rotated or shrunk.
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.xrot = 0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.yrot = 0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.arot = fRotAngle;
            TGsGlobal.WStates.DrawWindow.CanvasWin.delxrot = x0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.delyrot = y0;
            short prop = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            // The proportion is cut to 40% while these routines draw, which also shrinks the
            // kk-based marks.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = (short)(0.4f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            bool bCJ = false;
            // bCJ is set only when Cell[0] has type 5, the same type that GetActAs reads with
            // added-steel strength.
            if(this.Cell[0] != null && this.Cell[0].GetCellType() == 5) bCJ = true;
            if (type == 1)
            {
                ShowRecColDensity(true, bCJ, flag);
            }
            else if (type == 2)
            {
                ShowLDensity(true, bCJ, flag);
            }
            else if (type == 3)
            {
                ShowTDensity(true, bCJ, flag);
            }
            else if (type == 4)
            {
                ShowXDensity(true, bCJ, flag);
            }
            else if (type == 5)
            {
                ShowYXDensity(true, bCJ, flag);
            }
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = prop;
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 0;
        }

        /// <summary>
        /// Same as DrawAColDensity, but the shape is scaled by 1/fCJRatio, e.g. a ratio of 20 gives
        /// a scaler of 0.05, and false is passed as the first argument, with bCJ left false.
        /// </summary>
        public void DrawAColCJDensity(float ang, float x0, float y0, bool flag)
        {
            // fCJRatio must not be zero, or the scaler would be infinite.
            this.scaler = 1 / TGsGlobal.WStates.ShowParameter.fCJRatio;
            this.offset_x = 0;
            this.offset_y = 0;
            if (type == 2)
            {
                ang = ang + 90; //坐标系变化
                if (ang >= 360) ang -= 360;
            }
            float fRotAngle = ang - 90.0f;
            if (fRotAngle < 0) fRotAngle += 360.0f;
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 1;
            TGsGlobal.WStates.DrawWindow.CanvasWin.xrot = 0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.yrot = 0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.arot = fRotAngle;
            TGsGlobal.WStates.DrawWindow.CanvasWin.delxrot = x0;
            TGsGlobal.WStates.DrawWindow.CanvasWin.delyrot = y0;
            short prop = TGsGlobal.WStates.DrawWindow.CanvasWin.proportion;
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = (short)(0.4f * TGsGlobal.WStates.DrawWindow.CanvasWin.proportion);
            if (type == 1)
            {
                ShowRecColDensity(false, false, flag);
            }
            else if (type == 2)
            {
                ShowLDensity(false, false, flag);
            }
            else if (type == 3)
            {
                ShowTDensity(false, false, flag);
            }
            else if (type == 4)
            {
                ShowXDensity(false, false, flag);
            }
            else if (type == 5)
            {
                ShowYXDensity(false, false, flag);
            }
            // Proportion and rotation are restored in the same order as in DrawAColDensity.
            TGsGlobal.WStates.DrawWindow.CanvasWin.proportion = prop;
            TGsGlobal.WStates.DrawWindow.CanvasWin.m_chRot = 0;
        }
    }
}
