/*
 * Draws a drawing made of lines, arcs, dimensions and text onto a WinForms Panel, either as a flat
 * plan or as a rotatable axonometric view, and provides mouse handlers for panning, wheel zoom,
 * drag rotation and a locate marker that snaps to the geometry. The Add* methods fill three
 * element lists. CalcScale (or SetScale) measures their extents, GetScalerOffsetEx2 turns those
 * extents into m_Scale and pixel offsets, and OnPaint then calls Draw, which hands this window and
 * a Graphics to each element. Line, Arc and the DrawOn* text helpers map user coordinates to
 * pixels through UserToDevice, after Coord3DTo2D when the window type is not 1. The mouse handlers
 * change the shared scale, offset and view-angle fields and invalidate the canvas; m_nMemDCSize
 * switches OnPaint to a buffered surface during an interaction, and two events let the owner run
 * the wheel timer whose tick switches it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections.Generic;

using GsNetTools;

namespace PrivoNia
{
    /// <summary>
    /// An instance owns the Graphics it creates from the canvas and the pen and font it creates.
    /// The Panel and the background brush passed in are kept by reference and never disposed here.
    /// </summary>
    public class DlgParamWin : IDisposable
    {
        #region //构造函数
        /// <summary>
        /// Sets the same defaults as the Panel constructor but leaves m_canvas and m_pDC null. The
        /// Canvas setter can supply the panel later, but OnPaint, the locate marker and the pan
        /// handlers also read m_pDC, which only the other constructor (or a subclass) sets.
        /// </summary>
        public DlgParamWin()
        {
            m_chWinType = (char)1;
            xviewangle = 20.0f;
            yviewangle = 30.0f;
            // While these caches are 0, Coord3DTo2D maps every point to (x0cent, y0cent). They are
            // filled by GetScalerOffsetEx2 in a non-planar window or by a rotation drag in
            // OnMouseMove.
            cosyview = 0.0f;
            sinyview = 0.0f;
            cosxview = 0.0f;
            sinxview = 0.0f;
            x0cent = 0.0f;
            y0cent = 0.0f;
            z0cent = 0.0f;
            m_bkBrush = Brushes.Black;//暂时赋予初值,以免出现代码自动撤除时出错
            m_bkColor = Color.Black;

            m_bZoomAllowed = false;

            m_bMButtonDown = false;

            m_nMemDCSize = 0;

            m_ptLastPoint = new Point(0, 0);

            m_bHasLocatePoint = false;
            m_bLocatePointOnGrid = true;
            m_fLocatePointX = 0;
            m_fLocatePointY = 0;
            m_fLocatePointRadius = 8;
            m_LocatePointColor = Color.FromArgb(0, 128, 128);

            m_offsetX_Old = m_offsetY_Old = 0.0f;
            m_offsetX = m_offsetY = m_fyBottom = 0.0f;
            m_Scale_Old = 1.0f;
            m_Scale = 1.0f;

            m_fFontHeight = 0;

            m_pNewpen = null;
            m_Newtfont = null;
            m_NewfontAngle = 0.0f;
            m_newfontColor = Color.White;

            m_fMinX = m_fMinY = m_fMinZ = m_fMaxX = m_fMaxY = m_fMaxZ = 0.0f;
            // The fitted drawing fills 80% of the limiting client dimension, leaving a margin on
            // the other side.
            m_fGraphPercent = 0.8f;

            m_ParaColor = Color.White;
            m_DimColor = Color.FromArgb(255, 255, 0);

            m_pParas = new List<CDrawPara>();
            m_pDims = new List<CDlgDim>();
            m_pTexts = new List<CDlgText>();

            m_BmpPos = BitmapPos.eCenter;
            m_bShowBitmap = false;
            m_bLButtonDown = false;
            xx1 = yy1 = xx2 = yy2 = 0;
            m_fYViewAngle = m_fXViewAngle = 0;
        }

        public DlgParamWin(Panel canvas, Brush bkBrush, Color bkColor)
        {
            m_canvas = canvas;
            // This single Graphics, taken from the panel once at construction, is used by OnPaint,
            // the locate marker and unbuffered drawing in place of the PaintEventArgs surface;
            // Disposed releases it.
            m_pDC = m_canvas.CreateGraphics();
            m_chWinType = (char)1;
            xviewangle = 20.0f;
            yviewangle = 30.0f;
            cosyview = 0.0f;
            sinyview = 0.0f;
            cosxview = 0.0f;
            sinxview = 0.0f;
            x0cent = 0.0f;
            y0cent = 0.0f;
            z0cent = 0.0f;
            m_bkBrush = bkBrush;
            m_bkColor = bkColor;

            m_bZoomAllowed = false;

            m_bMButtonDown = false;

            m_nMemDCSize = 0;

            m_ptLastPoint = new Point(0, 0);

            m_bHasLocatePoint = false;
            m_bLocatePointOnGrid = true;
            m_fLocatePointX = 0;
            m_fLocatePointY = 0;
            m_fLocatePointRadius = 8;
            m_LocatePointColor = Color.FromArgb(0, 128, 128);

            m_offsetX_Old = m_offsetY_Old = 0.0f;
            m_offsetX = m_offsetY = m_fyBottom = 0.0f;
            m_Scale_Old = 1.0f;
            m_Scale = 1.0f;

            m_fFontHeight = 0;

            m_pNewpen = null;
            m_Newtfont = null;
            m_NewfontAngle = 0.0f;
            m_newfontColor = Color.White;

            m_fMinX = m_fMinY = m_fMinZ = m_fMaxX = m_fMaxY = m_fMaxZ = 0.0f;
            m_fGraphPercent = 0.8f;

            m_ParaColor = Color.White;
            m_DimColor = Color.FromArgb(255, 255, 0);

            m_pParas = new List<CDrawPara>();
            m_pDims = new List<CDlgDim>();
            m_pTexts = new List<CDlgText>();

            m_BmpPos = BitmapPos.eCenter;
            m_bShowBitmap = false;
            m_bLButtonDown = false;
            xx1 = yy1 = xx2 = yy2 = 0;
            m_fYViewAngle = m_fXViewAngle = 0;
        }

        #endregion

        // Destruct
        ~DlgParamWin()
        {
            // The finalizer goes through the same guarded path, so the cleanup in Disposed runs
            // once whether or not Dispose was called explicitly.
            Dispose();
        }

        public void Dispose()
        {
            if (!m_disposed)
            {
                // m_disposed is set only after Disposed returns, so if Disposed throws, a later
                // Dispose call runs the cleanup again.
                Disposed();
                m_disposed = true;
            }
        }

        /// <summary>
        /// Clears the three element lists, disposes the Graphics taken from the canvas and raises
        /// KillMouseWheelTimerEvent for whichever subscriber runs the wheel timer.
        /// </summary>
        protected virtual void Disposed()
        {
            ClearAllData();

            if (m_pDC != null)
                m_pDC.Dispose();
            m_pDC = null;

            KillMouseWheelTimer();
        }

        // Members
        protected bool m_disposed;

        /// <summary>
        /// Replacing Canvas does not replace m_pDC, which stays bound to the panel given to the
        /// constructor.
        /// </summary>
        protected Panel m_canvas;
        public Panel Canvas
        {
            get { return m_canvas; }
            set { m_canvas = value; }
        }

        protected Graphics m_pDC;

        /// <summary>
        /// Drawing, text placement and CalcScale treat only 1 as planar and project every other
        /// value, while the rotation handlers act only on 3. Any other value therefore gets a fixed
        /// projection that cannot be dragged.
        /// </summary>
        private char m_chWinType;
        public char GetWinType() { return m_chWinType; }
        public void SetWinType(char chType) { m_chWinType = chType; } //chType=1表示平面投影,chType=3表示立体投影

        /// <summary>
        /// Both angles are in degrees. As Coord3DTo2D shows, yviewangle turns the x-y plane about
        /// the projection centre and xviewangle then tilts the result against z. The cos/sin fields
        /// below cache them and must be refreshed whenever an angle changes.
        /// </summary>
        float yviewangle;//仰角
        float xviewangle;//方位角
        float cosyview, sinyview;
        float cosxview, sinxview;
        /// <summary>
        /// Projection centre. GetScalerOffsetEx2 sets it to the midpoint of the extents, and
        /// projected coordinates come out around (x0cent, y0cent).
        /// </summary>
        float x0cent, y0cent, z0cent;

        /// <summary>
        /// m_bkBrush fills the background in OnPaint, while m_bkColor is what HideLocatePoint draws
        /// with to erase the marker, so the two need to show the same colour.
        /// </summary>
        Brush m_bkBrush;
        Color m_bkColor;

        public void SetBkBrush(Brush bkBrash)
        {
            m_bkBrush = bkBrash;
        }

        #region //立体转平面
        //三维轴测投影--三维转二维(返回屏幕坐标)
        public virtual void Coord3DTo2D(float x, float y, float z, out float xx, out float yy)
        {
            // The first two lines rotate (x, y) about the centre by the y-view angle, and the
            // third mixes the rotated second component with z by the x-view angle. With both
            // angles 0 (cos 1, sin 0), xx = x and yy = z − z0cent + y0cent, a front view. With
            // xviewangle 90 and yviewangle 0, the third line reduces to yy = y, a plan view.
            xx = (x - x0cent) * cosyview + (-(y - y0cent) * sinyview) + x0cent;
            yy = (x - x0cent) * sinyview + (y - y0cent) * cosyview;
            yy = (z - z0cent) * cosxview + yy * sinxview + y0cent;
        }
        //三维轴测投影--二维转三维(需要确定某个方向坐标,返回实际坐标)
        public virtual void Coord2DTo3D(float x, float y, float z, out float xx, out float yy, out float zz)
        {
            //参见 Coord3DTo2D 过程
            //目前没有方式完成这样的转换,所以用此函数去判断,可能会不准确
            yy = -(z - z0cent) * cosxview + (y - y0cent) * sinxview;
            // Given screen x, screen y and, as z, a depth of the kind GetZn returns, these lines
            // exactly undo GetZn and Coord3DTo2D. The first two invert the z tilt to recover the
            // rotated component and the real z; the last two invert the x-y rotation. Any other
            // depth value yields another point on the same line of sight.
            zz = (z - z0cent) * sinxview + (y - y0cent) * cosxview + z0cent;
            xx = (x - x0cent) * cosyview + yy * sinyview + x0cent;
            yy = -(x - x0cent) * sinyview + yy * cosyview + y0cent;
        }
        //三维轴测投影--求某点在轴测投影下的Z深度坐标
        public virtual void GetZn(float x, float y, float z, out float zn)
        {
            float h;
            // h is the same rotated component that Coord3DTo2D computes. zn combines it with z
            // along (−cos, sin), which is at right angles to the (sin, cos) used for screen y. zn
            // is therefore the coordinate along the line of sight that the projection discards,
            // and it is the depth Coord2DTo3D takes back.
            h = (x - x0cent) * sinyview + (y - y0cent) * cosyview;
            zn = (z - z0cent) * sinxview - h * cosxview + z0cent;
        }
        #endregion

        #region //鼠标捕获,虽然此处修饰符为Public,但主要为子类提供函数
        /// <summary>
        /// Gate for every pan and zoom path: the middle-button handlers, the wheel, the
        /// double-click refit, the timer tick, SetFocusEx and the buffered branch of OnPaint.
        /// Rotation in mode 3 and the locate marker work regardless.
        /// </summary>
        bool m_bZoomAllowed;//是否允许放大,鼠标滚轮,由OnMouseMove等函数调用

        public void SetZoomAllowed(bool bAllowed = true)
        {
            m_bZoomAllowed = bAllowed;
        }

        //放大,鼠标滚轮,由OnMouseMove等函数调用
        //当DialogControl无焦点(非Active)时,滚动鼠标滚轮,DialogControl不会接收到该消息,特此增补函数
        public void SetFocusEx()
        {
            if (m_bZoomAllowed)
                if (!m_canvas.Focused)
                    m_canvas.Focus();
        }
        #endregion

        #region //定位点
        //定位点 20171109
        //PC的鼠标事件实际只有一个,可以接收到该事件的只有一个Control,
        //因此最佳的,只让DCControl捕获鼠标,控制显示,无法在父类Dlg中捕获鼠标事件
        //或者定位点再抽象出来
        bool m_bHasLocatePoint;//是否显示定位点
        /// <summary>
        /// When true, OnLButtonDown moves the clicked point onto the nearest candidate found by
        /// MoveLocatePointToGrid.
        /// </summary>
        bool m_bLocatePointOnGrid;//定位点是否必须在网格线上
        float m_fLocatePointX, m_fLocatePointY;//定位点位置
        float m_fLocatePointRadius;//定义点显示半径(像素)
        Color m_LocatePointColor;//定位点颜色

        //控制定位点颜色,
        public Color GetLocatePointColor()
        {
            return m_LocatePointColor;
        }
        public void SetLocatePointColor(Color fLocatePointColor)
        {
            m_LocatePointColor = fLocatePointColor;
        }

        public void SetHasLocatePoint(bool bHas = true)
        {
            m_bHasLocatePoint = bHas;
        }

        public void SetLocatePointOnGrid(bool bOnGrid = true)
        {
            m_bLocatePointOnGrid = bOnGrid;
        }

        public void SetLocatePoint(float fLocatePointX, float fLocatePointY)
        {
            // Stores the user coordinates as given, without snapping or redrawing; the marker
            // shows at the new place on the next Draw or click.
            m_fLocatePointX = fLocatePointX;
            m_fLocatePointY = fLocatePointY;
        }

        public void GetLocatePoint(ref float fLocatePointX, ref float fLocatePointY)
        {
            fLocatePointX = m_fLocatePointX;
            fLocatePointY = m_fLocatePointY;
        }

        public void ShowLocatePoint(Graphics DC)
        {
            if(m_bHasLocatePoint)
            {
                // SetPen replaces the current pen without disposing it, and DelPen leaves no
                // current pen, so a caller must not rely on any pen set before this call.
                SetPen(DashStyle.Solid, 2, m_LocatePointColor);
                float r;
                // The radius is in pixels and is divided by m_Scale so the cross keeps its screen
                // size at any zoom. At 45 degrees each arm ends r·0.707 from the centre in x and
                // y. Example: radius 8 at scale 2 gives r = 4 user units and arm ends about ±2.83
                // from the centre in each axis.
                r = m_fLocatePointRadius / m_Scale;
                double ang = Math.PI / 4;
                float x1, y1, x2, y2;
                x1 = m_fLocatePointX - r * (float)Math.Cos(ang);
                y1 = m_fLocatePointY - r * (float)Math.Sin(ang);
                x2 = m_fLocatePointX + r * (float)Math.Cos(ang);
                y2 = m_fLocatePointY + r * (float)Math.Sin(ang);
                Line(DC, x1, y1, x2, y2);
                Line(DC, x1, y2, x2, y1);
                DelPen();
            }
        }

        public void HideLocatePoint(Graphics DC)
        {
            if (m_bHasLocatePoint)
            {
                // Draws the identical cross in m_bkColor over the marker, so it must run with the
                // same point, m_Scale and offsets as the ShowLocatePoint it undoes. OnLButtonDown
                // therefore calls it before the point moves.
                SetPen(DashStyle.Solid, 2, m_bkColor);
                float r;
                r = m_fLocatePointRadius / m_Scale;
                double ang = Math.PI / 4;
                float x1, y1, x2, y2;
                x1 = m_fLocatePointX - r * (float)Math.Cos(ang);
                y1 = m_fLocatePointY - r * (float)Math.Sin(ang);
                x2 = m_fLocatePointX + r * (float)Math.Cos(ang);
                y2 = m_fLocatePointY + r * (float)Math.Sin(ang);
                Line(DC, x1, y1, x2, y2);
                Line(DC, x1, y2, x2, y1);
                DelPen();
            }
        }

        private void MoveLocatePointToGrid()
        {
            //推进定位点到某个端点或交点
            List<CDouble2DPoint> pPointList = new List<CDouble2DPoint>();

            // Builds candidates from every line and arc in m_pParas: line endpoints, arc centres
            // and arc endpoints first, then pairwise crossings. It drops near-duplicates and moves
            // the locate point onto the closest candidate. Elements whose GetDrawParaType is
            // neither 0 nor 1 add nothing, and with no candidates the point stays where the click
            // put it.
            int i = 0;
            for (i = 0; i < m_pParas.Count; i++)
            {
                if(m_pParas[i].GetDrawParaType()==0)//是CDrawPara的直线
                {
                    CLinePara para = (CLinePara)(m_pParas[i]);
                    pPointList.Add(new CDouble2DPoint(para.m_x1, para.m_y1));
                    pPointList.Add(new CDouble2DPoint(para.m_x2, para.m_y2));
                }
                else if (m_pParas[i].GetDrawParaType() == 1)//是CDrawPara的圆弧
                {
                    CArcPara para = (CArcPara)(m_pParas[i]);
                    pPointList.Add(new CDouble2DPoint(para.m_cx, para.m_cy));
                    //弧端点
                    float ang;
                    // Arc angles are stored in degrees and converted to radians here. Example:
                    // centre (0, 0), radius 10 and start 90 give an endpoint of about (0, 10).
                    ang = (float)(para.m_fSAng * 3.141592653589793 / 180.0);
                    CDouble2DPoint pTemp = new CDouble2DPoint();
                    pTemp.x = para.m_cx + para.m_fRadius * Math.Cos(ang);
                    pTemp.y = para.m_cy + para.m_fRadius * Math.Sin(ang);
                    pPointList.Add(pTemp);
                    ang = (float)(para.m_fEAng * 3.141592653589793 / 180.0);
                    CDouble2DPoint pTemp2 = new CDouble2DPoint();
                    pTemp2.x = para.m_cx + para.m_fRadius * Math.Cos(ang);
                    pTemp2.y = para.m_cy + para.m_fRadius * Math.Sin(ang);
                    pPointList.Add(pTemp2);
                }
            }
            //直线/圆弧交点
            i = 0;
            // Every ordered pair with i ≠ j is tested, so each crossing is found twice, once from
            // each element; the duplicate pass below removes the repeats.
            for (i = 0; i < m_pParas.Count; i++)
            {
                if (m_pParas[i].GetDrawParaType() == 0)//是CDrawPara的直线
                {
                    CLinePara para = (CLinePara)(m_pParas[i]);
                    for (int j=0; j < m_pParas.Count; j++)
                    {
                        if(i!=j)
                        {
                            if (m_pParas[j].GetDrawParaType() == 0)//是CDrawPara的直线
                            {
                                CLinePara para2 = (CLinePara)(m_pParas[j]);
                                //直线
                                CDouble2DPoint pPoint = new CDouble2DPoint();
                                if (TwoLineCross(para.m_x1, para.m_y1, para.m_x2, para.m_y2, para2.m_x1, para2.m_y1, para2.m_x2, para2.m_y2, ref pPoint.x, ref pPoint.y))
                                {
                                    pPointList.Add(pPoint);
                                }
                            }
                            else if (m_pParas[j].GetDrawParaType() == 1)//是CDrawPara的圆弧
                            {
                                CArcPara para2 = (CArcPara)(m_pParas[j]);
                                int n=0;
                                double aang1=0, aang2=0;
                                // LineArcCross returns how many crossings lie on both the segment
                                // and the arc, as angles in degrees on the arc. They are turned
                                // back into points around the arc's centre.
                                n=LineArcCross(para.m_x1, para.m_y1, para.m_x2, para.m_y2, para2.m_cx, para2.m_cy, para2.m_fRadius, para2.m_fSAng, para2.m_fEAng, ref aang1, ref aang2);
                                if (n!=0)
                                {
                                    CDouble2DPoint pPoint = new CDouble2DPoint();
                                    pPoint.x = para2.m_cx+para2.m_fRadius*Math.Cos(aang1 * 3.141592653589793 / 180.0);
                                    pPoint.y = para2.m_cy + para2.m_fRadius * Math.Sin(aang1 * 3.141592653589793 / 180.0);
                                    pPointList.Add(pPoint);
                                    if (n==2)
                                    {
                                        CDouble2DPoint pPoint2 = new CDouble2DPoint();
                                        pPoint2.x = para2.m_cx + para2.m_fRadius * Math.Cos(aang2 * 3.141592653589793 / 180.0);
                                        pPoint2.y = para2.m_cy + para2.m_fRadius * Math.Sin(aang2 * 3.141592653589793 / 180.0);
                                        pPointList.Add(pPoint2);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (m_pParas[i].GetDrawParaType() == 1)//是CDrawPara的圆弧
                {
                    CArcPara para = (CArcPara)(m_pParas[i]);
                    for (int j=0; j < m_pParas.Count; j++)
                    {
                        if(i!=j)
                        {
                            if (m_pParas[j].GetDrawParaType() == 0)//是CDrawPara的直线
                            {
                                CLinePara para2 = (CLinePara)(m_pParas[j]);
                                //直线和圆弧交点
                                int n = 0;
                                double aang1 = 0, aang2 = 0;
                                n = LineArcCross(para2.m_x1, para2.m_y1, para2.m_x2, para2.m_y2, para.m_cx, para.m_cy, para.m_fRadius, para.m_fSAng, para.m_fEAng, ref aang1, ref aang2);
                                if (n != 0)
                                {
                                    CDouble2DPoint pPoint = new CDouble2DPoint();
                                    pPoint.x = para.m_cx + para.m_fRadius * Math.Cos(aang1 * 3.141592653589793 / 180.0);
                                    pPoint.y = para.m_cy + para.m_fRadius * Math.Sin(aang1 * 3.141592653589793 / 180.0);
                                    pPointList.Add(pPoint);
                                    if (n == 2)
                                    {
                                        CDouble2DPoint pPoint2 = new CDouble2DPoint();
                                        pPoint2.x = para.m_cx + para.m_fRadius * Math.Cos(aang2 * 3.141592653589793 / 180.0);
                                        pPoint2.y = para.m_cy + para.m_fRadius * Math.Sin(aang2 * 3.141592653589793 / 180.0);
                                        pPointList.Add(pPoint2);
                                    }
                                }
                            }
                            else if (m_pParas[j].GetDrawParaType() == 1)//是CDrawPara的圆弧
                            {
                                CArcPara para2 = (CArcPara)(m_pParas[j]);
                                //两圆弧交点
                                int n = 0;
                                double aang1 = 0, aang2 = 0;
                                // TwoArcCross measures both angles on its first arc, para, so the
                                // points are rebuilt from para's centre and radius, not para2's.
                                n=TwoArcCross(para.m_cx, para.m_cy, para.m_fRadius, para.m_fSAng, para.m_fEAng, para2.m_cx, para2.m_cy, para2.m_fRadius, para2.m_fSAng, para2.m_fEAng, ref aang1, ref aang2);
                                if (n != 0)
                                {
                                    CDouble2DPoint pPoint = new CDouble2DPoint();
                                    pPoint.x = para.m_cx + para.m_fRadius * Math.Cos(aang1 * 3.141592653589793 / 180.0);
                                    pPoint.y = para.m_cy + para.m_fRadius * Math.Sin(aang1 * 3.141592653589793 / 180.0);
                                    pPointList.Add(pPoint);
                                    if (n == 2)
                                    {
                                        CDouble2DPoint pPoint2 = new CDouble2DPoint();
                                        pPoint2.x = para.m_cx + para.m_fRadius * Math.Cos(aang2 * 3.141592653589793 / 180.0);
                                        pPoint2.y = para.m_cy + para.m_fRadius * Math.Sin(aang2 * 3.141592653589793 / 180.0);
                                        pPointList.Add(pPoint2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            //去掉重复端点
            int nPointCount;
            // Points within 0.001 in both x and y of an earlier one are swapped to the end of the
            // live range and the range shrinks; nothing is removed from the list. j is not
            // advanced after a swap, so the point swapped in is checked as well. Example: A, B,
            // A′, C with A′ ≈ A becomes A, B, C, A′, and nPointCount drops from 4 to 3.
            nPointCount = pPointList.Count;
            i = 0;
            for (i = 0; i < nPointCount - 1; i++)
            {
                int j = i + 1;
                while (j < nPointCount)
                {
                    if (Math.Abs(pPointList[i].x - pPointList[j].x) < 0.001 && Math.Abs(pPointList[i].y - pPointList[j].y) < 0.001)
                    {
                        //挪点
                        if ( j != (nPointCount - 1))
                        {
                            double dx, dy;
                            //交换,不去掉
                            dx = pPointList[j].x;
                            dy = pPointList[j].y;
                            pPointList[j].x = pPointList[nPointCount - 1].x;
                            pPointList[j].y = pPointList[nPointCount - 1].y;
                            pPointList[nPointCount - 1].x = dx;
                            pPointList[nPointCount - 1].y = dy;
                        }
                        nPointCount--;
                    }
                    else j++;
                }
            }
            //寻找最近的点
            if (nPointCount>0)
            {
                double r;
                // Linear scan over the live range for the smallest Euclidean distance to the
                // clicked point. Only a strictly smaller r2 replaces the best, so on a tie the
                // earlier candidate wins.
                r = Math.Sqrt((m_fLocatePointX - pPointList[0].x) * (m_fLocatePointX - pPointList[0].x)
                                + (m_fLocatePointY - pPointList[0].y) * (m_fLocatePointY - pPointList[0].y));
                int iminpos = 0;
                i = 1;
                for (i = 1; i < nPointCount; i++)
                {
                    double r2;
                    r2 = Math.Sqrt((m_fLocatePointX - pPointList[i].x) * (m_fLocatePointX - pPointList[i].x) + (m_fLocatePointY - pPointList[i].y) * (m_fLocatePointY - pPointList[i].y));
                    if (r2 < r)
                    {
                        r = r2;
                        iminpos = i;
                    }
                }
                m_fLocatePointX = (float)(pPointList[iminpos].x);
                m_fLocatePointY = (float)(pPointList[iminpos].y);
            }
        }
        #endregion

        #region //直线直线/弧交点
        //直线直线交点；12-直线1两端点坐标
        //直线直线交点；34-直线2两端点坐标
        //比例=CrossRatio(X1,Y1,X2,Y2,X3,Y3,X4,Y4)
        //CrossRatio>1或CrossRatio<0表示交点在线段外
        //[1表示两线段垂直时的]CrossRatio=0或1表示交点在线段端点
        internal static double GetRatio(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
        {
            // Returns where the infinite line through (x3,y3)-(x4,y4) meets segment 1, as a
            // fraction of segment 1's length measured from (x1,y1). It returns −1 when segment 1's
            // squared length is under 0.0001, when the lines count as parallel, or when the
            // crossing lies off segment 1. Only segment 1's extent is checked, which is why
            // TwoLineCross calls this in both orders.
            double dist;
            double ratio = -1;
            dist = (x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2);
            if (dist < 0.0001) return ratio;

            double dx, dy;
            // Near-horizontal and near-vertical segments (difference under 0.02) are handled
            // first, so the code never divides by a tiny x1 − x2. Example: segment (0,0)-(10,0)
            // and line (5,−5)-(5,5) give dx = (5·(0−5) + 5·(−5−0)) / (−5−5) = 5, which lies inside
            // 0..10, so ratio = |0−5| / |0−10| = 0.5. If the second line is also horizontal, the
            // result stays −1.
            if (Math.Abs(y1 - y2) < 0.02)
            { //y1==y2
                if (Math.Abs(y3 - y4) > 0.02)
                {	//y3!=y4
                    dx = (x3 * (y1 - y4) + x4 * (y3 - y1)) / (y3 - y4);
                    if ((x1 - 0.0001 <= dx && dx <= x2 + 0.0001) || (x2 - 0.0001 <= dx && dx <= x1 + 0.0001))
                        ratio = Math.Abs((x1 - dx) / (x1 - x2));
                }
            }
            else if (Math.Abs(x1 - x2) < 0.02)
            { //x1==x2
                if (Math.Abs(x3 - x4) > 0.02)
                {	//x3!=x4
                    dy = (y3 * (x1 - x4) + y4 * (x3 - x1)) / (x3 - x4);
                    if ((y1 - 0.0001 <= dy && dy <= y2 + 0.0001) || (y2 - 0.0001 <= dy && dy <= y1 + 0.0001))
                        ratio = Math.Abs((y1 - dy) / (y1 - y2));
                }
            }
            else
            {
                // Segment 1 is slanted here. A vertical or horizontal second line is intersected
                // directly, and the ratio is the distance from (x1,y1) to the crossing over the
                // segment length, taken as the square root of squared distance over dist.
                if (Math.Abs(x3 - x4) < 0.02)
                {	//x3==x4
                    if ((x1 - 0.0001 <= x3 && x3 <= x2 + 0.0001) || (x2 - 0.0001 <= x3 && x3 <= x1 + 0.0001))
                    {
                        dy = (y1 * (x3 - x2) + y2 * (x1 - x3)) / (x1 - x2);
                        ratio = Math.Sqrt(((x1 - x3) * (x1 - x3) + (y1 - dy) * (y1 - dy)) / dist);
                    }
                }
                else if (Math.Abs(y3 - y4) < 0.02)
                {	//y3==y4
                    if ((y1 - 0.0001 <= y3 && y3 <= y2 + 0.0001) || (y2 - 0.0001 <= y3 && y3 <= y1 + 0.0001))
                    {
                        dx = (x1 * (y3 - y2) + x2 * (y1 - y3)) / (y1 - y2);
                        ratio = (double)Math.Sqrt(((x1 - dx) * (x1 - dx) + (y1 - y3) * (y1 - y3)) / dist);
                    }
                }
                else
                {	//x1!=x2; x3!=x4; y1!=y2; y3!=y4
                    dy = (y1 - y2) / (x1 - x2);	//y=b+dy*x
                    dx = (y3 - y4) / (x3 - x4);	//y=d+dx*x
                    if (Math.Abs(dy - dx) > 0.05)
                    {
                        dx = ((x1 * y2 - x2 * y1) * (x3 - x4) - (x3 * y4 - x4 * y3) * (x1 - x2)) / ((y3 - y4) * (x1 - x2) - (y1 - y2) * (x3 - x4));
                        dy = dy * dx + (x1 * y2 - x2 * y1) / (x1 - x2); //y=b+dy*x
                        if ((x1 - 0.0001 <= dx && dx <= x2 + 0.0001) || (x2 - 0.0001 <= dx && dx <= x1 + 0.0001))
                            ratio = (double)Math.Sqrt(((x1 - dx) * (x1 - dx) + (y1 - dy) * (y1 - dy)) / dist);
                    }
                }
            }
            // Crossings up to 0.0001 past an end pass the range checks and can give a ratio
            // slightly above 1; capping keeps the point on the segment. Every branch yields an
            // absolute value or a square root, so only the failure value is negative.
            if (ratio > 1) ratio = 1;

            return ratio;
        }

        //直线与圆弧相交；(x1,y1)-(x2,y2) 直线端点；(x0,y0) 圆周中心点；r 圆周半径；(ang1,ang2)圆弧交角
        //返回值（aang1,aang2）表示圆弧与线段的交点角度
        private int LineArcCross(double x1, double y1, double x2, double y2,
            double x0, double y0, double r, double ang1, double ang2, ref double aang1, ref double aang2)
        {
            // All tolerances come from dist_err = 100: ang_err is 10, dist_tol is 1, ang_tol is
            // 0.1 and ang_to_rad is 0.01. Circles with radius under 100 and segments shorter than
            // 10 in both x and y give 0 crossings, and the arc is widened by 0.01 degrees at each
            // end before the angle tests.
            double dist_err = 100;
            double ang_err = dist_err * 0.1;
            double dist_tol = dist_err * 0.01;
            double ang_tol = dist_err * 0.001;
            double ang_to_rad = dist_err * 0.0001;
            double tangAng1, tangAng2;
            double a, b, c, k, CosValue, DistErr;
            int n;
            double Qrt_Val, ResultX1, ResultX2, ang;
            double dlgDist1, dlgDist2, lineLength;
            double x, y;

            double f = ang1;
            double g = ang2;

            if (r < dist_err) return 0;
            if (Math.Abs(x1 - x2) < ang_err && Math.Abs(y1 - y2) < ang_err) return 0;
            f = f - ang_to_rad;
            if (f < 0.0) f = f + 360.0;
            g = g + ang_to_rad;
            if (g >= 360.0) g = g - 360.0;
            // After wrapping, a widened sweep of under one degree returns 0. So does an arc whose
            // start and end both lie within a degree of 0/360, and that includes a full 0–360
            // circle: f becomes 359.99 and g becomes 0.01.
            if (Math.Abs(f - g) < 1) return 0;
            if ((Math.Abs(f) < 1 || Math.Abs(f - 360) < 1) && (Math.Abs(g) < 1 || Math.Abs(g - 360) < 1)) return 0;

            // The line is a·x + b·y + c = 0, and DistErr is that expression evaluated at the
            // centre. Substituting x = x0 + r·cosθ and y = y0 + r·sinθ and squaring gives
            // (a²+b²)r²·u² + 2a·DistErr·r·u + DistErr² − b²r² = 0 for u = cosθ; ResultX1 and
            // ResultX2 are its roots. When the line misses the circle the discriminant is
            // negative, Math.Sqrt returns NaN, every range test below fails and 0 is returned.
            a = y2 - y1; b = x1 - x2; c = (x2 * y1 - x1 * y2); DistErr = a * x0 + b * y0 + c;
            CosValue = (a * a + b * b) * r * r; Qrt_Val = 2 * a * DistErr * r; k = DistErr * DistErr - b * b * r * r; Qrt_Val = Qrt_Val * Qrt_Val - 4 * CosValue * k; Qrt_Val = (double)Math.Sqrt(Qrt_Val);
            ResultX1 = (-2 * a * DistErr * r + Qrt_Val) / (2 * CosValue); ResultX2 = (-Qrt_Val - 2 * a * DistErr * r) / (2 * CosValue);
            // Roots up to dist_tol (1) outside [−1, 1], that is as far as −2 or 2, are clamped to
            // −1 or 1; roots farther out fail the range test.
            if (ResultX1 >= -1 - dist_tol && ResultX1 < -1) ResultX1 = -1;
            else if (ResultX1 > 1 && ResultX1 <= 1 + dist_tol) ResultX1 = 1;
            if (ResultX2 >= -1 - dist_tol && ResultX2 < -1) ResultX2 = -1;
            else if (ResultX2 > 1 && ResultX2 <= 1 + dist_tol) ResultX2 = 1;
            n = 0; lineLength = (double)Math.Sqrt(a * a + b * b);
            if (ResultX1 >= -1 && ResultX1 <= 1)
            {
                // Each cosine root gives two candidate points, above and below the centre (±sinθ).
                // A candidate counts only if its distances to the two segment endpoints sum to
                // less than the segment length plus 0.1. Its angle, folded into [0, 360), must
                // also lie in [f, g], or in [0, g] or [f, 360) when the arc passes through 0 (g ≤
                // f).
                ang = Math.Acos(ResultX1);
                x = x0 + r * ResultX1; y = y0 + r * Math.Sqrt(1 - ResultX1 * ResultX1);
                dlgDist1 = (double)Math.Sqrt((x1 - x) * (x1 - x) + (y1 - y) * (y1 - y));
                dlgDist2 = (double)Math.Sqrt((x2 - x) * (x2 - x) + (y2 - y) * (y2 - y));

                if (dlgDist1 + dlgDist2 < lineLength + ang_tol)
                {
                    if (y - y0 < 0) ang = 6.2831853071795862 - ang;
                    aang1 = ang * 180.0 / 3.141592653589793;
                    if (aang1 >= 360.0) aang1 = aang1 - 360.0;
                    if (g > f)
                    {
                        if (aang1 >= f && aang1 <= g)
                        {
                            n++;
                        }
                    }
                    else
                        if (aang1 >= 0 && aang1 <= g)
                    {
                        n++;
                    }
                    else if (aang1 >= f && aang1 < 360)
                    {
                        n++;
                    }
                }
                // The lower candidate for this root is tried only when |cosθ| is more than 0.1
                // away from 1.
                if (Math.Abs(1 - Math.Abs(ResultX1)) > ang_tol)
                {
                    y = y0 - r * Math.Sqrt(1 - ResultX1 * ResultX1);
                    dlgDist1 = (double)Math.Sqrt((x1 - x) * (x1 - x) + (y1 - y) * (y1 - y));
                    dlgDist2 = (double)Math.Sqrt((x2 - x) * (x2 - x) + (y2 - y) * (y2 - y));
                    if (dlgDist1 + dlgDist2 < lineLength + ang_tol)
                    {
                        if (y - y0 < 0)
                            ang = 6.2831853071795862 - ang;
                        tangAng1 = ang * 180.0 / 3.141592653589793;
                        if (tangAng1 >= 360.0) tangAng1 = tangAng1 - 360.0;
                        if (g > f)
                        {
                            if (tangAng1 >= f && tangAng1 <= g)
                            {
                                // Each accepted crossing fills aang1 first and aang2 second, and
                                // the method returns as soon as it has two.
                                n++;
                                if (n == 1)
                                    aang1 = tangAng1;
                                else
                                {
                                    aang2 = tangAng1;
                                    return n;
                                }
                            }
                        }
                        else
                        if (tangAng1 >= 0 && tangAng1 <= g)
                        {
                            n++;
                            if (n == 1)
                                aang1 = tangAng1;
                            else
                            {
                                aang2 = tangAng1;
                                return n;
                            }
                        }
                        else if (tangAng1 >= f && tangAng1 < 360)
                        {
                            n++;
                            if (n == 1)
                                aang1 = tangAng1;
                            else
                            {
                                aang2 = tangAng1;
                                return n;
                            }
                        }
                    }
                }
            }
            // The second root is used only when the discriminant's square root exceeds dist_tol
            // (1). Below that the two roots are taken as the single touch point already handled
            // through ResultX1.
            if (ResultX2 >= -1 && ResultX2 <= 1 && Qrt_Val > dist_tol)
            {
                ang = Math.Acos(ResultX2);
                x = x0 + r * ResultX2; y = y0 + r * Math.Sqrt(1 - ResultX2 * ResultX2);
                dlgDist1 = (double)Math.Sqrt((x1 - x) * (x1 - x) + (y1 - y) * (y1 - y));
                dlgDist2 = (double)Math.Sqrt((x2 - x) * (x2 - x) + (y2 - y) * (y2 - y));
                if (dlgDist1 + dlgDist2 < lineLength + ang_tol)
                {
                    if (y - y0 < 0) ang = 6.2831853071795862 - ang;
                    tangAng2 = ang * 180.0 / 3.141592653589793;
                    if (tangAng2 >= 360.0) tangAng2 = tangAng2 - 360.0;
                    if (g > f)
                    {
                        if (tangAng2 >= f && tangAng2 <= g)
                        {
                            n++;
                            if (n == 1)
                                aang1 = tangAng2;
                            else
                            {
                                aang2 = tangAng2;
                                return n;
                            }
                        }
                    }
                    else
                    if (tangAng2 >= 0 && tangAng2 <= g)
                    {
                        n++;
                        if (n == 1)
                            aang1 = tangAng2;
                        else
                        {
                            aang2 = tangAng2;
                            return n;
                        }
                    }
                    else if (tangAng2 >= f && tangAng2 < 360)
                    {
                        n++;
                        if (n == 1)
                            aang1 = tangAng2;
                        else
                        {
                            aang2 = tangAng2;
                            return n;
                        }
                    }
                }

                if (Math.Abs(1 - Math.Abs(ResultX2)) > ang_tol)
                {
                    y = y0 - r * Math.Sqrt(1 - ResultX2 * ResultX2);
                    dlgDist1 = (double)Math.Sqrt((x1 - x) * (x1 - x) + (y1 - y) * (y1 - y));
                    dlgDist2 = (double)Math.Sqrt((x2 - x) * (x2 - x) + (y2 - y) * (y2 - y));
                    if (dlgDist1 + dlgDist2 < lineLength + ang_tol)
                    {
                        if (y - y0 < 0) ang = 6.2831853071795862 - ang;
                        tangAng2 = ang * 180.0 / 3.141592653589793;
                        if (tangAng2 >= 360.0) tangAng2 = tangAng2 - 360.0;
                        if (g > f)
                        {
                            if (tangAng2 >= f && tangAng2 <= g)
                            {
                                n++;
                                if (n == 1)
                                    aang1 = tangAng2;
                                else
                                {
                                    aang2 = tangAng2;
                                    return n;
                                }
                            }
                        }
                        else
                        if (tangAng2 >= 0 && tangAng2 <= g)
                        {
                            n++;
                            if (n == 1)
                                aang1 = tangAng2;
                            else
                            {
                                aang2 = tangAng2;
                                return n;
                            }
                        }
                        else if (tangAng2 >= f && tangAng2 < 360)
                        {
                            n++;
                            if (n == 1)
                                aang1 = tangAng2;
                            else
                            {
                                aang2 = tangAng2;
                                return n;
                            }
                        }
                    }
                }
            }
            // Returns 0, 1 or 2. Only the first n of aang1 and aang2 are meaningful, since aang1
            // can also be written for a candidate that then fails the arc test.
            return n;
        }

        //两圆弧相交；相交返回2,相切返回1,外离返回0
        private int TwoArcCross(double x0, double y0, double r0, double ang1, double ang2, double x1, double y1, double r1, double ang3, double ang4, ref double aang1, ref double aang2)
        {
            // Crossings of arc 0 (centre (x0,y0), radius r0, from ang1 to ang2) with arc 1 (centre
            // (x1,y1), radius r1, from ang3 to ang4). The returned angles are measured on arc 0
            // around (x0,y0). Concentric arcs and radii under 0.001 return 0. The code treats
            // CyriLin.GetAngle results as degrees in [0, 360).
            int n;
            double h, ang, aang;
            double x3, y3, x4, y4;
            bool cross1 = true;
            bool cross2 = true;

            // h is the distance between centres. The cases run in order: farther apart than r0 +
            // r1 gives 0; within 0.0015 of r0 + r1 gives one external touch; one circle strictly
            // inside the other gives 0; within 0.0015 of |r0 − r1| gives one internal touch;
            // anything else gives two crossings.
            h = (double)Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
            if (r0 < 1e-3 || r1 < 1e-3 || h < 1e-3)
            {
                return 0;
            }
            if (h > (r0 + r1 + 1e-3))
            {
                n = 0;
            }
            else if (Math.Abs(h - r0 - r1) < 1e-3 * 1.5)
            {
                n = 1;
                // The external touch lies on the centre line, along GetAngle(x0,y0,x1,y1) seen
                // from arc 0 and 180 degrees further round seen from arc 1, so each angle is
                // tested against its own arc. A range test accepts start ≤ a ≤ end when start <
                // end. For an arc through 0 it rejects only angles strictly between end and start.
                aang1 = CyriLin.GetAngle(x0, y0, x1, y1);
                if (ang1 < ang2)
                {
                    if (ang1 > aang1 || aang1 > ang2)
                    {
                        n = 0;
                    }
                }
                else
                {
                    if (ang2 < aang1 && aang1 < ang1)
                    {
                        n = 0;
                    }
                }
                ang = aang1 + 180;
                if (ang >= 360) ang = ang - 360;
                if (ang3 < ang4)
                {
                    if (ang3 > ang || ang > ang4)
                    {
                        n = 0;
                    }
                }
                else
                {
                    if (ang4 < ang && ang < ang3)
                    {
                        n = 0;
                    }
                }
            }
            else if ((Math.Abs(r0 - r1) - h) > 1e-3)
            {
                n = 0;
            }
            else if (Math.Abs(Math.Abs(r0 - r1) - h) < 1e-3 * 1.5)
            {
                // For an internal touch the point lies on the centre line, toward (x1,y1) when r0
                // > r1 and the opposite way when r0 < r1. Seen from either centre it then has the
                // same direction, which is why one aang1 is tested against both arcs.
                aang1 = CyriLin.GetAngle(x0, y0, x1, y1);
                if (r0 < r1)
                {
                    aang1 = aang1 + 180;
                    if (aang1 >= 360) aang1 = aang1 - 360;
                }
                n = 1;
                if (ang1 < ang2)
                {
                    if (ang1 > aang1 || aang1 > ang2) n = 0;
                }
                else
                {
                    if (ang2 < aang1 && aang1 < ang1) n = 0;
                }
                if (ang3 < ang4)
                {
                    if (ang3 > aang1 || aang1 > ang4) n = 0;
                }
                else
                {
                    if (ang4 < aang1 && aang1 < ang3) n = 0;
                }
            }
            else
            {
                n = 2;
                // Law of cosines at (x0,y0) gives the angle between the centre line and each
                // crossing. Example: centre 0 at (0,0) with r0 = 5 and centre 1 at (8,0) with r1 =
                // 5 give acos((25 + 64 − 25) / 80) = acos(0.8) ≈ 36.87. If GetAngle reads this
                // centre line as 0, aang1 ≈ 36.87 and aang2 ≈ 323.13, the points (4, 3) and (4,
                // −3).
                ang = (double)(Math.Acos((r0 * r0 + h * h - r1 * r1) / (2 * r0 * h)) * 180 / Math.PI);
                aang1 = CyriLin.GetAngle(x0, y0, x1, y1) + ang;
                if (aang1 >= 360) aang1 = aang1 - 360;
                aang2 = CyriLin.GetAngle(x0, y0, x1, y1) - ang;
                if (aang2 < 0) aang2 = aang2 + 360;
                //------------ 判断交点是否有效 ------------
                x3 = x0 + r0 * (double)Math.Cos(aang1 * Math.PI / 180);
                y3 = y0 + r0 * (double)Math.Sin(aang1 * Math.PI / 180);
                x4 = x0 + r0 * (double)Math.Cos(aang2 * Math.PI / 180);
                y4 = y0 + r0 * (double)Math.Sin(aang2 * Math.PI / 180);
                if (ang1 < ang2)
                {
                    if (ang1 > aang1 || aang1 > ang2) cross1 = false;
                    if (ang1 > aang2 || aang2 > ang2) cross2 = false;
                }
                else
                {
                    if (ang2 < aang1 && aang1 < ang1) cross1 = false;
                    if (ang2 < aang2 && aang2 < ang1) cross2 = false;
                }
                // Arc 1's range is checked with angles measured from its own centre, recomputed
                // from the crossing points (x3,y3) and (x4,y4).
                ang = CyriLin.GetAngle(x1, y1, x3, y3);
                aang = CyriLin.GetAngle(x1, y1, x4, y4);
                if (ang3 < ang4)
                {
                    if (ang3 > ang || ang > ang4) cross1 = false;
                    if (ang3 > aang || aang > ang4) cross2 = false;
                }
                else
                {
                    if (ang4 < ang && ang < ang3) cross1 = false;
                    if (ang4 < aang && aang < ang3) cross2 = false;
                }
                // If only the second crossing survives, it is moved into aang1, so a result of 1
                // always leaves the valid angle in aang1.
                if ((!cross1) && (cross2)) aang1 = aang2;
                if (!cross1) n--;
                if (!cross2) n--;
            }
            return n;
        }

        //直线与直线相交；(x11,y11)-(x12,y12) 第1条直线的两个端点;(x21,y21)-(x22,y22) 第2条直线的两个端点
        //返回相交点(x,y)；真/假值；是否相交
        private bool TwoLineCross(double x11, double y11, double x12, double y12, double x21, double y21, double x22, double y22, ref double dx, ref double dy)
        {
            double ratio = 0;	//>1或<0表示交点在线段外
            // Both calls must return at least about 0 (failure is −1), which places the crossing
            // on each segment. The point is then rebuilt along segment 1 from its ratio: in the
            // GetRatio example, ratio 0.5 on (0,0)-(10,0) gives (5, 0).
            if ((ratio = GetRatio(x11, y11, x12, y12, x21, y21, x22, y22)) > -1e-5 && GetRatio(x21, y21, x22, y22, x11, y11, x12, y12) > -1e-5)
            {
                dx = x11 + (x12 - x11) * ratio;
                dy = y11 + (y12 - y11) * ratio;
                return true;
            }
            return false;
        }
        #endregion

        #region //绘图函数
        public virtual void Draw(Graphics DC)
        {
            // Lines and arcs are drawn with a 1-pixel pen in m_ParaColor, then dimensions and
            // texts with one in m_DimColor. Line and Arc draw with m_pNewpen, so these pens apply
            // to any element that draws through them. The locate marker is drawn last and so sits
            // on top.
            SetPen(DashStyle.Solid, 1, m_ParaColor);
            for (int i = 0; i < m_pParas.Count; i++)
            {
                m_pParas[i].Draw(this, DC);
            }
            DelPen();
            SetPen(DashStyle.Solid, 1, m_DimColor);
            for (int i = 0; i < m_pDims.Count; i++)
            {
                m_pDims[i].Draw(this, DC);
            }
            for (int i = 0; i < m_pTexts.Count; i++)
            {
                m_pTexts[i].Draw(this, DC);
            }
            DelPen();
            ShowLocatePoint(DC);
        }
        #endregion

        #region // Color control interface
        Color m_ParaColor;//参数线颜色
        Color m_DimColor;//尺寸线颜色

        public Color GetDimColor()
        {
            return m_DimColor;
        }
        public void SetDimColor(Color dimColor)
        {
            m_DimColor = dimColor;
        }

        public Color GetParaColor()
        {
            return m_ParaColor;
        }

        public void SetParaColor(Color fParaColor)
        {
            m_ParaColor = fParaColor;
        }

        #endregion

        #region // Scale control interface

        // Attributes
        float m_offsetX_Old, m_offsetY_Old;
        /// <summary>
        /// A user point (x, y) lands at pixel (x·m_Scale + m_offsetX, m_fyBottom − (y·m_Scale +
        /// m_offsetY)). m_offsetY is therefore measured upward from m_fyBottom, the client height
        /// that flips y so user y grows upward.
        /// </summary>
        float m_offsetX, m_offsetY, m_fyBottom;
        float m_Scale_Old;
        /// <summary>
        /// Pixels per user unit. It is public and is also read by the locate marker to turn its
        /// pixel radius into user units.
        /// </summary>
        public float m_Scale;

        /// <summary>
        /// Set to 1 during a pan, wheel zoom or rotation, which makes OnPaint draw into a
        /// BufferedGraphics and copy it out; 0 means drawing goes straight onto m_pDC. OnPaint
        /// reads it only in its zoom-allowed branch.
        /// </summary>
        int m_nMemDCSize;
        Point m_ptLastPoint;
        bool m_bMButtonDown;	//鼠标滚轮
        bool m_bLButtonDown;    //三维转动鼠标左键

        /* Maps unit coordinates to logic coordinates */
        public void UserToDevice(float xOld, float yOld, out float xNew, out float yNew)
        {
            // Translate coordinates
            xNew = (xOld * m_Scale + m_offsetX) + 0.0001f;
            // Example: scale 2, offsets (10, 20) and m_fyBottom 400 map user (5, 5) to x = 5·2 +
            // 10 = 20 and y = 400 − (5·2 + 20) = 370, each plus 0.0001.
            yNew = (m_fyBottom - (yOld * m_Scale + m_offsetY)) + 0.0001f;
        }

        /* Maps logic coordinates to unit coordinates */
        public void DeviceToUser(out float xOld, out float yOld, float xNew, float yNew)
        {
            // Translate coordinates
            float fScalerFactor;
            // Inverse of UserToDevice apart from its 0.0001 nudge: with the same values, device
            // (20, 370) gives ((20 − 10)/2, (400 − 370 − 20)/2) = (5, 5). A scale of 0 produces
            // infinities rather than an exception, since this is float arithmetic.
            fScalerFactor = 1.0f / (float)m_Scale;
            xOld = (xNew - m_offsetX) * fScalerFactor;
            yOld = (m_fyBottom - yNew - m_offsetY) * fScalerFactor;
        }
        #endregion

        #region // GDI control interface

        // Attributes
        float m_fFontHeight;

        Pen m_pNewpen;
        Font m_Newtfont;
        float m_NewfontAngle;
        Color m_newfontColor;

        // Operations
        public void SetFont(string fontname, FontStyle style, float size, float angle, Color color)
        {
            // The font size is the integer part of size with its sign dropped: 10.7 gives 10 and
            // −12 gives 12. m_fFontHeight keeps the same pixel value for GetFontHeight. A
            // magnitude under 1 becomes 0, which the Font constructor rejects with an exception.
            // Font, angle and colour apply to every DrawOn* call until DelFont.
            float fHeight = 0;
            if (size > 0)
            {
                fHeight = (int)size;
                if (fHeight < 2)
                    fHeight = 2;
                if (fHeight > 50)
                    fHeight = 50;
                fHeight = (int)(size);
            }
            else
                fHeight = (int)size;
            fHeight = Math.Abs(fHeight);

            // FontFamily throws ArgumentException for a family name that is not installed.
            FontFamily tempfamily = new FontFamily(fontname);

            m_Newtfont = new Font(tempfamily, fHeight, style);
            m_NewfontAngle = angle;
            m_newfontColor = color;

            //获得字符高度（近似值）
            m_fFontHeight = Math.Abs(fHeight);
        }

        /// <summary>
        /// Needs a font from SetFont, because m_Newtfont is dereferenced without a check. It also
        /// resets the angle to 0 and the colour to white.
        /// </summary>
        public void DelFont()                      // Remove a new GDI font
        {
            m_Newtfont.Dispose();
            m_Newtfont = null;
            m_NewfontAngle = 0.0f;
            m_newfontColor = Color.White;
        }

        /// <summary>
        /// Creates the current pen and returns the previous one undisposed, so the caller owns the
        /// returned pen (null if there was none). Each SetPen of this form in this class is
        /// followed by a DelPen.
        /// </summary>
        public Pen SetPen(System.Drawing.Drawing2D.DashStyle style, int wide, Color color)              // Attack a new GDI pen
        {
            Pen oldpen = m_pNewpen;
            m_pNewpen = new Pen(color, wide);
            m_pNewpen.DashStyle = style;
            return oldpen;
        }

        /// <summary>
        /// Disposes the current pen through DelPen and takes ownership of the given one. A current
        /// pen must therefore exist, and the caller must not dispose pen while it is in use here.
        /// </summary>
        public void SetPen(Pen pen)
        {
            DelPen();
            m_pNewpen = pen;
        }

        /// <summary>
        /// Needs a current pen. Afterwards m_pNewpen is null, so Line and Arc have no pen to draw
        /// with until the next SetPen.
        /// </summary>
        public void DelPen()                       // Remove a new GDI pen
        {
            m_pNewpen.Dispose();
            m_pNewpen = null;
        }

        /// <summary>
        /// Takes 2-D user coordinates, maps each endpoint through UserToDevice and draws with
        /// m_pNewpen.
        /// </summary>
        public void Line(Graphics DC, float x1, float y1, float x2, float y2)
        {
            float px1, py1, px2, py2;
            UserToDevice(x1, y1, out px1, out py1);
            UserToDevice(x2, y2, out px2, out py2);
            DC.DrawLine(m_pNewpen, px1, py1, px2, py2);//沿MSDN,调用GDI的DrawLine函数
        }

        public void Arc(Graphics DC, float xangle, float deltangle, float radius, float x0, float y0)
        {
            //只能是平面
            float fSAng = (float)(xangle * Math.PI / 180.0);
            // The top-left of the bounding square is the user point (x0 − r, y0 + r), top because
            // y is flipped. The pixel radius is the distance from the mapped centre to the mapped
            // (x0 + r, y0). Angles are negated because GDI+ measures them clockwise with y
            // pointing down. Example: xangle 0 and deltangle 90 (from +x up to +y) become start
            // −90, sweep 90, which GDI+ draws from straight up clockwise to the right, the same
            // quarter.
            float pxL, pyU;
            UserToDevice(x0 - radius, y0 + radius, out pxL, out pyU);

            float x0NEW, y0NEW;
            UserToDevice(x0, y0, out x0NEW, out y0NEW);
            float xRadius, yRadius;
            UserToDevice(x0 + radius, y0, out xRadius, out yRadius);
            double dRadius;
            dRadius = Math.Sqrt((xRadius - x0NEW) * (xRadius - x0NEW) + (yRadius - y0NEW) * (yRadius - y0NEW));
            float xD, yD;
            // The square's side is twice the pixel radius. Sweeps of 0.01 degree or less and radii
            // of 1e-5 pixel or less are not drawn.
            xD = (float)(dRadius * 2.0);
            yD = xD;
            //小圆弧和退化的小圆弧不画
            if ((Math.Abs(deltangle) > 0.01) && (Math.Abs(dRadius) > 1e-5))
                DC.DrawArc(m_pNewpen, pxL, pyU, xD, yD, -(xangle + deltangle), deltangle);
        }

        private void _DrawString(Graphics DC, CDouble2DPoint pos, string text, StringFormat sf, ref float h, ref float l)
        {
            // h and l return the measured text box in pixels, not user units, and SetFont must
            // have run. The origin is moved to the anchor's pixel and rotated by −m_NewfontAngle,
            // so a positive angle turns text counter-clockwise on screen. The rotation is undone
            // before the translation, the reverse of the order applied, which returns the
            // transform to its earlier state up to float rounding.
            SizeF siz = DC.MeasureString(text, m_Newtfont, new PointF(0.0f, 0.0f), sf);
            l = siz.Width;
            h = siz.Height;
            float x1, y1;

            UserToDevice((float)(pos.x), (float)(pos.y), out x1, out y1);

            DC.TranslateTransform(x1, y1);
            DC.RotateTransform(-m_NewfontAngle);
            DC.DrawString(text, m_Newtfont, new SolidBrush(m_newfontColor), 0.0f, 0.0f, sf);
            DC.RotateTransform(m_NewfontAngle);
            DC.TranslateTransform(-x1, -y1);
        }

        /// <summary>
        /// The nine DrawOn* variants differ only in alignment. U, D and M pick the vertical edge
        /// placed at pos (top, bottom, middle), and Left, Right and Middle pick the horizontal one.
        /// This variant therefore puts the text's top-left corner at pos.
        /// </summary>
        public void DrawOnULeft(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Near;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnURight(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Near;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnUMiddle(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Near;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnDLeft(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Far;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnDRight(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Far;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnDMiddle(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Far;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnMLeft(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnMMiddle(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        public void DrawOnMRight(Graphics DC, CDouble2DPoint pos, string text, ref float h, ref float l)
        {
            StringFormat sf = new StringFormat(StringFormatFlags.NoClip);
            sf.Alignment = StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            _DrawString(DC, pos, text, sf, ref h, ref l);
        }

        //三维函数(调用函数修饰符修改为Public,以免显示不一致的访问)
        //地物绘制中的坐标都是实际坐标,GDI下坐标都是屏幕坐标,因此,需要进行坐标变换---地物绘制中函数调用为正向坐标变换
        public void Line(Graphics DC, float x1, float y1, float z1, float x2, float y2, float z2)
        {
            // Type 1 draws x and y as given and ignores z. Any other type projects both ends with
            // Coord3DTo2D, and the output goes through UserToDevice like plan coordinates, so the
            // 3-D scale and offsets come from GetScalerOffsetEx2 fitting the projected box.
            if (m_chWinType == (char)1)
            {
                Line(DC, x1, y1, x2, y2);
                return;
            }
            float px1, py1, px2, py2;
            Coord3DTo2D(x1, y1, z1, out px1, out py1);
            Coord3DTo2D(x2, y2, z2, out px2, out py2);
            Line(DC, px1, py1, px2, py2);
        }

        public void Arc(Graphics DC, float xangle, float deltangle, float radius, float x0, float y0, float z0)
        {
            if (m_chWinType == (char)1)
            {
                Arc(DC, xangle, deltangle, radius, x0, y0);
                return;
            }

            Int32 i, j;
            float xdelt;
            xdelt = 10.0f;

            // The arc is drawn as chords in the plane z = z0, since a projected circle is an
            // ellipse, not a circular GDI+ arc. Chords are at most 10 degrees: deltangle 90 gives
            // j = (int)10.001 = 10 chords of 9 degrees, 95 gives 10 chords of 9.5, and 5 gives 1
            // chord. A sweep of −30 gives j = −1, so nothing is drawn.
            j = (int)(deltangle / xdelt + 1.001f);
            xdelt = deltangle / j;
            float x1, y1, x2, y2;
            float fAngOfRad;

            fAngOfRad = (float)(xangle * Math.PI / 180.0);
            x1 = x0 + radius * (float)(Math.Cos(fAngOfRad));
            y1 = y0 + radius * (float)(Math.Sin(fAngOfRad));
            for (i = 1; i <= j; i++)
            {
                fAngOfRad = (float)((xangle + xdelt * i) * Math.PI / 180.0);
                x2 = x0 + radius * (float)(Math.Cos(fAngOfRad));
                y2 = y0 + radius * (float)(Math.Sin(fAngOfRad));
                Line(DC, x1, y1, z0, x2, y2, z0);
                x1 = x2;
                y1 = y2;
            }
        }

        public void DrawOnULeft3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            // Planar windows drop z and anchor the text at (x, y); otherwise the anchor is
            // projected first. Only the anchor is projected, so the text keeps its screen size and
            // its own angle whatever the view angles. The other eight *3D methods follow the same
            // pattern with their own alignment.
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnULeft(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnULeft(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnURight3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnURight(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnURight(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnUMiddle3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnUMiddle(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnUMiddle(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnDLeft3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnDLeft(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnDLeft(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnDRight3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnDRight(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnDRight(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnDMiddle3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnDMiddle(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnDMiddle(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnMLeft3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnMLeft(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnMLeft(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnMMiddle3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnMMiddle(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnMMiddle(DC, pos2d, text, ref h, ref l);
        }

        public void DrawOnMRight3D(Graphics DC, CDouble3DPoint pos, string text, ref float h, ref float l)
        {
            if (m_chWinType == (char)1)
            {
                CDouble2DPoint pos2 = new CDouble2DPoint();
                pos2.x = pos.x;
                pos2.y = pos.y;
                DrawOnMRight(DC, pos2, text, ref h, ref l);
                return;
            }
            float x2, y2;
            Coord3DTo2D((float)(pos.x), (float)(pos.y), (float)(pos.z), out x2, out y2);
            CDouble2DPoint pos2d = new CDouble2DPoint();
            pos2d.x = x2;
            pos2d.y = y2;
            DrawOnMRight(DC, pos2d, text, ref h, ref l);
        }
        #endregion

        #region // Data control interface
        /// <summary>
        /// Public lists read by Draw, CalcScale and MoveLocatePointToGrid. The order in each list
        /// is the order in which Draw draws its elements.
        /// </summary>
        public List<CDrawPara> m_pParas;
        public List<CDlgDim> m_pDims;
        public List<CDlgText> m_pTexts;

        public void ClearAllData()
        {
            // Extents, scale, offsets and the locate point are left as they are; the fit is
            // refreshed only by calling CalcScale and GetScalerOffsetEx2 again.
            m_pParas.Clear();
            m_pDims.Clear();
            m_pTexts.Clear();
        }

        // 增加绘图直线基本曲线参数数据（x1,y1,z1 起点坐标）（x2,y2,z2可终点）
        public bool AddLineParaData(float x1, float y1, float z1, float x2, float y2, float z2)
        {
            CLinePara pPara;
            // The element is appended, so it is drawn after all earlier ones; the method always
            // returns true.
            pPara = new CLinePara(x1, y1, z1, x2, y2, z2 );
            m_pParas.Add(pPara);
            return true;
        }

        // 增加绘图圆弧基本曲线参数数据(cx，cy,cz圆心点坐标,fRadius半径，fSAng起始角度，fEAng结束角度)）
        public bool AddArcParaData(float cx, float cy, float cz, float fRadius, float fSAng, float fEAng)
        {
            CArcPara pPara;
            pPara = new CArcPara(cx, cy, cz, fRadius, fSAng, fEAng);
            m_pParas.Add(pPara);
            return true;
        }

        // 增加带颜色绘图直线基本曲线参数数据（x1,y1,z1 起点坐标）（x2,y2,z2可终点）
        public bool AddLineParaData(float x1, float y1, float z1, float x2, float y2, float z2, Color color)
        {
            CLinePara pPara;
            pPara = new CLinePara(x1, y1, z1, x2, y2, z2);
            pPara.SetUsingParaDWinColor(true);
            pPara.SetColor(color);
            m_pParas.Add(pPara);
            return true;
        }

        // 增加绘图圆弧基本曲线参数数据(cx，cy,cz圆心点坐标,fRadius半径，fSAng起始角度，fEAng结束角度)）
        public bool AddArcParaData(float cx, float cy, float cz, float fRadius, float fSAng, float fEAng, Color color)
        {
            CArcPara pPara;
            pPara = new CArcPara(cx, cy, cz, fRadius, fSAng, fEAng);
            pPara.SetUsingParaDWinColor(true);
            pPara.SetColor(color);
            m_pParas.Add(pPara);
            return true;
        }

        //增加直线型标注
        //(dx1, dy1, dz1)为第一个标示点坐标
        //(dx2, dy2, dz2)为第二个标示点坐标
        //szText为标示文字
        //eTextPos为文字放置方式
        //fExtLen为线引线伸出长度(当TextPos=eCenter表示线长)
        //fExtInRadio为尺寸标示伸出长度(占线延长线前段的比例)
        //attach为缩进距离
        public bool AddLineDimData(float dx1, float dy1, float dz1, float dx2, float dy2, float dz2, string szText, CDlgDim.DimTextPos eTextPos = CDlgDim.DimTextPos.eOutMiddle, float fExtLen = 0.1f, float fExtInRadio = 0.7f, float attach = 0.0f)
        {
            CLineDlgDim tempDim = new CLineDlgDim(dx1, dy1, dz1, dx2, dy2, dz2, szText, attach);
            tempDim.SetTextPos(eTextPos);
            tempDim.SetExtLen(fExtLen);
            tempDim.SetExtInRadio(fExtInRadio);
            m_pDims.Add(tempDim);
            return true;
        }

        //dCenterX、dCenterY、dCenterZ圆弧圆心
        //dSAng、dEAng起始角、交角
        //dRadius半径
        public bool AddArcDimData(float dCenterX, float dCenterY, float dCenterZ, float dSAng, float dEAng, float dRadius, string szText, CDlgDim.DimTextPos eTextPos = CDlgDim.DimTextPos.eOutMiddle, float fExtLen = 0.1f, float fExtInRadio = 0.7f, float attach = 0.0f)
        {
            CArcDlgDim tempDim = new CArcDlgDim(dCenterX, dCenterY, dCenterZ, dSAng, dEAng, dRadius, szText, attach);
            tempDim.SetTextPos(eTextPos);
            tempDim.SetExtLen(fExtLen);
            tempDim.SetExtInRadio(fExtInRadio);
            m_pDims.Add(tempDim);
            return true;
        }

        public bool AddTextData(float dx, float dy, float dz, string szText, float fFontH, float fAngle, bool bIsCircleNumber = false, CDlgText.TextAlign eTextAlign = CDlgText.TextAlign.eBottomLeft)
        {
            CDlgText tempText = new CDlgText(dx, dy, dz, fAngle, szText, eTextAlign);
            tempText.SetCircleNumber(bIsCircleNumber);
            m_pTexts.Add(tempText);
            return true;
        }
        #endregion

        public void SetScale(float fMinX, float fMinY, float fMaxX, float fMaxY)
        {
            // Sets the x and y extents directly, as an alternative to CalcScale. The z extents
            // keep their old values, and nothing is refitted until GetScalerOffsetEx or
            // GetScalerOffsetEx2 runs.
            m_fMinX = fMinX;
            m_fMinY = fMinY;
            m_fMaxX = fMaxX;
            m_fMaxY = fMaxY;
        }

        #region // Scale control interface

        float m_fMinX, m_fMinY, m_fMinZ, m_fMaxX, m_fMaxY, m_fMaxZ;
        protected float m_fGraphPercent;

        public bool CalcScale()//确定缩放比和偏移量
        {
            // The six bounds are zeroed and passed by reference to InitScale of the first line or
            // arc (or of the first dimension when there are none), then to GetScale of every
            // element, the first one included. Texts never seed the bounds. With all three lists
            // empty the bounds stay at 0.
            m_fMinX = m_fMinY = m_fMinZ = m_fMaxX = m_fMaxY = m_fMaxZ = 0.0f;
            if (m_pParas.Count > 0)
            {
                m_pParas[0].InitScale(ref m_fMinX, ref m_fMinY, ref m_fMinZ, ref m_fMaxX, ref m_fMaxY, ref m_fMaxZ);
            }
            else if (m_pDims.Count > 0)
            {
                m_pDims[0].InitScale(ref m_fMinX, ref m_fMinY, ref m_fMinZ, ref m_fMaxX, ref m_fMaxY, ref m_fMaxZ);
            }
            int i = 0;
            for ( i = 0; i < m_pParas.Count; i++)
            {
                m_pParas[i].GetScale(ref m_fMinX, ref m_fMinY, ref m_fMinZ, ref m_fMaxX, ref m_fMaxY, ref m_fMaxZ);
            }
            for (i = 0; i < m_pDims.Count; i++)
            {
                m_pDims[i].GetScale(ref m_fMinX, ref m_fMinY, ref m_fMinZ, ref m_fMaxX, ref m_fMaxY, ref m_fMaxZ);
            }
            for (i = 0; i < m_pTexts.Count; i++)
            {
                m_pTexts[i].GetScale(ref m_fMinX, ref m_fMinY, ref m_fMinZ, ref m_fMaxX, ref m_fMaxY, ref m_fMaxZ);
            }
            float xmin, ymin, xmax, ymax;
            // In a non-planar window only the min and max corners are projected, using whatever
            // view trigonometry is current. This decides only the return value; GetScalerOffsetEx2
            // does its own eight-corner projection.
            if (m_chWinType == (char)1)
            {
                xmin = m_fMinX;
                ymin = m_fMinY;
                xmax = m_fMaxX;
                ymax = m_fMaxY;
            }
            else
            {
                Coord3DTo2D(m_fMinX, m_fMinY, m_fMinZ, out xmin, out ymin);
                Coord3DTo2D(m_fMaxX, m_fMaxY, m_fMaxZ, out xmax, out ymax);
            }
            // Returns false when CDoubleRect reports the (projected) extent box as empty, and true
            // otherwise.
            if (new CDoubleRect((double)xmin, (double)ymin, (double)xmax, (double)ymax).IsEmpty())
                return false;
            return true;
        }

        public void GetScalerOffsetEx()
        {
            // Fits the plan extents into the client area. The scale is the smaller of the two
            // pixels-per-unit ratios times m_fGraphPercent, and the offsets put the midpoint of
            // the extents at the client centre. Example: an 800×600 client with x 0..100 and y
            // 0..50 gives ratios 8 and 12, scale 8·0.8 = 6.4, offsetX = 400 − 50·6.4 = 80 and
            // offsetY = 300 − 25·6.4 = 140. The drawing then spans pixels 80..720 across and
            // 140..460 down.
            m_fyBottom = m_canvas.ClientRectangle.Height;

            float dx, dy;
            // A zero extent divides to float infinity, so the other axis decides the scale; if
            // both extents are zero the scale is infinite.
            dx = m_canvas.ClientRectangle.Width / (m_fMaxX - m_fMinX);
            dy = m_canvas.ClientRectangle.Height / (m_fMaxY - m_fMinY);
            m_Scale = dx > dy ? dy : dx;
            m_Scale = m_Scale * m_fGraphPercent;

            float xMid, yMid;
            xMid = (m_fMinX + m_fMaxX) * 0.5f;
            yMid = (m_fMinY + m_fMaxY) * 0.5f;
            m_offsetX = (m_canvas.ClientRectangle.Width * 0.5f) - xMid * m_Scale;
            m_offsetY = (m_fyBottom * 0.5f) - yMid * m_Scale;
        }
        //计算比例
        public void GetScalerOffsetEx2()
        {
            float xMin, yMin, xMax, yMax;
            if(m_chWinType == (char)1)
            {
                xMin = m_fMinX;
                yMin = m_fMinY;
                xMax = m_fMaxX;
                yMax = m_fMaxY;
            }
            else
            {
                // Non-planar windows refresh the trig caches from the view angles and centre the
                // projection on the midpoint of the extents before measuring. This is the call
                // that makes Coord3DTo2D usable after construction or after new extents.
                cosyview = (float)Math.Cos(yviewangle * Math.PI / 180.0);
                sinyview = (float)Math.Sin(yviewangle * Math.PI / 180.0);
                cosxview = (float)Math.Cos(xviewangle * Math.PI / 180.0);
                sinxview = (float)Math.Sin(xviewangle * Math.PI / 180.0);
                x0cent = (m_fMinX + m_fMaxX) / 2;
                y0cent = (m_fMinY + m_fMaxY) / 2;
                z0cent = (m_fMinZ + m_fMaxZ) / 2;

                // All eight corners of the 3-D box are projected and their 2-D bounding box is
                // fitted, so the whole box stays in view at any angle.
                Coord3DTo2D(m_fMinX, m_fMinY, m_fMinZ, out xMin, out yMin);
                xMax = xMin;
                yMax = yMin;

                float xx, yy;
                Coord3DTo2D(m_fMaxX, m_fMinY, m_fMinZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;

                Coord3DTo2D(m_fMaxX, m_fMaxY, m_fMinZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;

                Coord3DTo2D(m_fMinX, m_fMaxY, m_fMinZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;

                Coord3DTo2D(m_fMinX, m_fMinY, m_fMaxZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;

                Coord3DTo2D(m_fMaxX, m_fMinY, m_fMaxZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;

                Coord3DTo2D(m_fMaxX, m_fMaxY, m_fMaxZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;

                Coord3DTo2D(m_fMinX, m_fMaxY, m_fMaxZ, out xx, out yy);
                if (xx < xMin) xMin = xx;
                if (xx > xMax) xMax = xx;
                if (yy < yMin) yMin = yy;
                if (yy > yMax) yMax = yy;
            }
            // From here the fit matches GetScalerOffsetEx but works on the projected box.
            // OnMButtonDblClk calls this to return to the fitted view while keeping the current
            // view angles.
            m_fyBottom = m_canvas.ClientRectangle.Height;

            float dx, dy;
            dx = m_canvas.ClientRectangle.Width / (xMax - xMin);
            dy = m_canvas.ClientRectangle.Height / (yMax - yMin);
            m_Scale = dx > dy ? dy : dx;
            m_Scale = m_Scale * m_fGraphPercent;

            float xMid, yMid;
            xMid = (xMin + xMax) * 0.5f;
            yMid = (yMin + yMax) * 0.5f;
            m_offsetX = (m_canvas.ClientRectangle.Width * 0.5f) - xMid * m_Scale;
            m_offsetY = (m_fyBottom * 0.5f) - yMid * m_Scale;
        }
        #endregion

        public void RotateTransForm(float fxCenter, float fyCenter, float angle,
            ref float x, ref float y)
        {
            float r, pAng;
            // Rotates (x, y) about the centre by angle degrees, counter-clockwise in user axes.
            // Afterwards any coordinate within 0.01 of zero is snapped to exactly 0; this tests
            // the absolute value, not the offset from the centre. Example: (1, 0) about (0, 0) by
            // 90 gives x = cos 90° ≈ −4e−8, which snaps to 0, so the result is (0, 1).
            r = (float)Math.Sqrt((x - fxCenter) * (x - fxCenter) + (y - fyCenter) * (y - fyCenter));
            pAng = (float)Math.Atan2(y - fyCenter, x - fxCenter);
            float a;
            a = (float)(pAng * 180.0 / Math.PI);
            a += angle;
            // (int) truncates toward zero, so a = 450 becomes 90, while a = −30 stays −30 here and
            // the next line lifts it to 330.
            a = a - (int)(a / 360.0) * 360.0f;
            if (a < 0.0)
                a += 360.0f;
            pAng = (float)(a * Math.PI / 180.0);
            x = fxCenter + r * (float)Math.Cos(pAng);
            y = fyCenter + r * (float)Math.Sin(pAng);
            if (Math.Abs(x) < 0.01) x = 0.0f;
            if (Math.Abs(y) < 0.01) y = 0.0f;
        }

        public void SetGraphPercent(float fGraphPercent)
        {
            // Fraction of the limiting client dimension that the fitted drawing fills; it takes
            // effect at the next GetScalerOffsetEx or GetScalerOffsetEx2 call.
            m_fGraphPercent = fGraphPercent;
        }
        #region // Bitmap

        /// <summary>
        /// Placement used by OnPaint while ShowBitmap is on. eOrigin puts the bitmap at the
        /// client's top-left at native size, eCenter centres it at native size, and eStretch scales
        /// it to the whole client rectangle.
        /// </summary>
        public enum BitmapPos
        {
            eOrigin,
            eCenter,
            eStretch
        }

        /// <summary>
        /// OnPaint draws this whenever m_bShowBitmap is set, so it must be non-null then.
        /// </summary>
        Bitmap m_bitmap;
        BitmapPos m_BmpPos;
        bool m_bShowBitmap;

        public Bitmap GetBitmap()
        {
            return m_bitmap;
        }

        public BitmapPos GetBmpPos()
        {
            return m_BmpPos;
        }

        public void SetBmpPos(BitmapPos BmpPos)
        {
            m_BmpPos = BmpPos;
        }

        public bool IsShowBitmap()
        {
            return m_bShowBitmap;
        }

        public void ShowBitmap(bool bShowBitmap = true)
        {
            m_bShowBitmap = bShowBitmap;
        }

        //返回屏幕左下角对应的静坐标
        public CDouble2DPoint GetLeftBottomPoint()
        {
            float fUserX, fUserY;
            // The corner helpers pass a client corner through DeviceToUser to give the user
            // coordinates visible there. With the GetScalerOffsetEx example, the bottom-left (0,
            // 600) maps to ((0 − 80)/6.4, (600 − 600 − 140)/6.4) = (−12.5, −21.875).
            DeviceToUser(out fUserX, out fUserY, m_canvas.ClientRectangle.Left, m_canvas.ClientRectangle.Bottom);
            return new CDouble2DPoint(fUserX, fUserY);
        }

        //返回屏幕右下角对应的静坐标
        public CDouble2DPoint GetRightBottomPoint()
        {
            float fUserX, fUserY;
            DeviceToUser(out fUserX, out fUserY, m_canvas.ClientRectangle.Right, m_canvas.ClientRectangle.Bottom);
            return new CDouble2DPoint(fUserX, fUserY);
        }

        //返回屏幕左上角对应的静坐标
        public CDouble2DPoint GetLeftTopPoint()
        {
            float fUserX, fUserY;
            DeviceToUser(out fUserX, out fUserY, m_canvas.ClientRectangle.Left, m_canvas.ClientRectangle.Top);
            return new CDouble2DPoint(fUserX, fUserY);
        }

        //返回屏幕右上角对应的静坐标
        public CDouble2DPoint GetRightTopPoint()
        {
            float fUserX, fUserY;
            DeviceToUser(out fUserX, out fUserY, m_canvas.ClientRectangle.Right, m_canvas.ClientRectangle.Top);
            return new CDouble2DPoint(fUserX, fUserY);
        }

        //返回前面设置文字字体的文字高度
        public float GetFontHeight()
        {
            // Converts the pixel height stored by SetFont into user units by mapping two points
            // one font height apart vertically. The result is m_fFontHeight / m_Scale, so 12 px at
            // scale 4 gives 3. Before any SetFont it returns 0.
            float fUserX1, fUserY1;
            DeviceToUser(out fUserX1, out fUserY1, m_canvas.ClientRectangle.Left, m_canvas.ClientRectangle.Top);
            float fUserX2, fUserY2;
            DeviceToUser(out fUserX2, out fUserY2, m_canvas.ClientRectangle.Left, m_canvas.ClientRectangle.Top + m_fFontHeight);
            return fUserY1 - fUserY2;
        }

        public void SetCursor(Bitmap cursor)
        {
            // Copies the image onto a new bitmap cleared to fully transparent, then builds the
            // Cursor from that bitmap's icon handle. The temporary Graphics and bitmap are
            // disposed once the cursor has been made.
            Bitmap bitmap = new Bitmap(cursor.Width, cursor.Height);
            Graphics memDC = Graphics.FromImage(bitmap);

            // Clear to a transparent background
            memDC.Clear(Color.FromArgb(0, 0, 0, 0));
            memDC.DrawImage(cursor, 0, 0, cursor.Width, cursor.Height);

            m_canvas.Cursor = new Cursor(bitmap.GetHicon());
            memDC.Dispose();
            bitmap.Dispose();
        }

        #endregion

        #region // Mouse control interface

        /// <summary>
        /// Interval sent with SetMouseWheelTimerEvent on each wheel event. The class owns no timer;
        /// it only raises these events, and OnTimerMouseWheel_Tick is the handler that ends
        /// buffered drawing.
        /// </summary>
        const int TIMEOUT_MOUSEWHEEL = 350;

        // Events
        public event KillMouseWheelTimerHandler KillMouseWheelTimerEvent;
        public class KillMouseWheelTimerEventArgs : EventArgs
        {
            public KillMouseWheelTimerEventArgs() { }
        }
        public delegate void KillMouseWheelTimerHandler(KillMouseWheelTimerEventArgs e);
        public void RaiseKillMouseWheelTimerEvent(KillMouseWheelTimerEventArgs e)
        {
            // With no subscriber, raising either event does nothing.
            if (KillMouseWheelTimerEvent != null)
                KillMouseWheelTimerEvent(e);
        }

        public event SetMouseWheelTimerHandler SetMouseWheelTimerEvent;
        public class SetMouseWheelTimerEventArgs : EventArgs
        {
            public int interval;
            public SetMouseWheelTimerEventArgs(int _interval)
            {
                interval = _interval;
            }
        }
        public delegate void SetMouseWheelTimerHandler(SetMouseWheelTimerEventArgs e);
        public void RaiseSetMouseWheelTimerEvent(SetMouseWheelTimerEventArgs e)
        {
            if (SetMouseWheelTimerEvent != null)
                SetMouseWheelTimerEvent(e);
        }

        private void KillMouseWheelTimer()
        {
            RaiseKillMouseWheelTimerEvent(new KillMouseWheelTimerEventArgs());
        }

        private void SetMouseWheelTimer(int interval)
        {
            RaiseSetMouseWheelTimerEvent(new SetMouseWheelTimerEventArgs(interval));
        }
        //=========================================================================
        //
        //  OnPaint
        //
        //=========================================================================
        public void OnPaint(object sender, PaintEventArgs e)
        {
            // Needs the Panel constructor, because the background and the drawing go through
            // m_pDC, the Graphics from CreateGraphics, instead of e.Graphics; only the buffered
            // branch renders to e.Graphics. When ShowBitmap is on, the bitmap replaces the drawing
            // entirely.
            m_pDC.FillRectangle(m_bkBrush, m_canvas.ClientRectangle);

            if (m_bShowBitmap)
            {
                int left, top;
                if (m_BmpPos == BitmapPos.eOrigin)
                {
                    m_pDC.DrawImage(m_bitmap, new Point(0, 0));
                }
                else
                {
                    if (m_BmpPos == BitmapPos.eCenter)
                    {
                        // Example: an 800×600 client and a 200×100 bitmap give left 300 and top
                        // 250. A bitmap larger than the client gets negative values and is clipped
                        // on both sides.
                        left = m_canvas.ClientRectangle.Left + (m_canvas.ClientRectangle.Width - m_bitmap.Width) / 2;
                        top = m_canvas.ClientRectangle.Top + (m_canvas.ClientRectangle.Height - m_bitmap.Height) / 2;
                        m_pDC.DrawImage(m_bitmap, left, top, m_bitmap.Width, m_bitmap.Height);
                    }
                    else
                    {
                        // The whole bitmap, measured in pixels, is scaled into the client
                        // rectangle regardless of aspect ratio.
                        Rectangle bekRectangle = new Rectangle(0, 0, m_bitmap.Width, m_bitmap.Height);
                        m_pDC.DrawImage(m_bitmap, m_canvas.ClientRectangle, bekRectangle, GraphicsUnit.Pixel);
                    }
                }
            }
            else
            {
                Graphics DC = null;
                BufferedGraphics bc = null;

                if (m_bZoomAllowed)
                {
                    // During an interaction (m_nMemDCSize 1) the drawing goes to a
                    // BufferedGraphics the size of the clip rectangle. That buffer is filled with
                    // the background and rendered to e.Graphics in one step, so intermediate
                    // frames do not flicker. Otherwise drawing goes straight onto m_pDC.
                    if (m_nMemDCSize == 1)
                    {
                        bc = BufferedGraphicsManager.Current.Allocate(e.Graphics, e.ClipRectangle);
                        DC = bc.Graphics;
                        DC.FillRectangle(m_bkBrush, m_canvas.ClientRectangle);
                    }
                    else
                        DC = m_pDC;

                    Draw(DC);


                    if (m_nMemDCSize == 1 && bc != null)
                    {
                        bc.Render(e.Graphics);
                        bc.Dispose();
                        DC.Dispose();
                    }
                }
                else
                    Draw(m_pDC);
            }
        }

        #region // Mouse Message Handler

        public void OnLButtonUp(object sender, MouseEventArgs e)
        {
            // Only mode 3 ends a rotation drag here. Capture is released only if this canvas holds
            // it, buffered drawing is switched off and a full repaint is requested.
            if (this.GetWinType() == (char)3)
            {
                if (CyriLin.WinAPI.GetCapture() == m_canvas.Handle)
                    CyriLin.WinAPI.ReleaseCapture();
                m_bLButtonDown = false;
                m_nMemDCSize = 0;
                m_canvas.Cursor = Cursors.Default;
                m_canvas.Invalidate();
            }
        }

        public void OnLButtonDown(object sender, MouseEventArgs e)
        {
            if (m_bHasLocatePoint)
            {
                // The marker is erased at its old place with the current transform, the click is
                // converted to user units, optionally snapped, and the marker is drawn again. All
                // of this happens directly on m_pDC, without waiting for a repaint.
                HideLocatePoint(m_pDC);
                DeviceToUser(out m_fLocatePointX, out m_fLocatePointY, e.Location.X, e.Location.Y);
                if(m_bLocatePointOnGrid)
                {
                    MoveLocatePointToGrid();
                }
                ShowLocatePoint(m_pDC);
            }

            if (this.GetWinType() == (char)3)
            {
                // On the first press the start point in user units and both view angles are saved.
                // OnMouseMove measures every later position against this start, so the rotation
                // follows the total drag rather than adding up per move.
                if (m_bLButtonDown == false)
                {
                    float dx, dy, xx, yy;
                    dx = e.Location.X;
                    dy = e.Location.Y;
                    DeviceToUser(out xx, out yy, dx, dy);
                    xx1 = xx;
                    yy1 = yy;
                    xx2 = xx;
                    yy2 = yy;
                    m_fYViewAngle = yviewangle;
                    m_fXViewAngle = xviewangle;
                }
                m_bLButtonDown = true;
                m_ptLastPoint = e.Location;
                SetCursor(Properties.Resources._3drot);
                CyriLin.WinAPI.SetCapture(m_canvas.Handle);
            }
        }

        public void OnMButtonUp(object sender, MouseEventArgs e)
        {
            if (m_bZoomAllowed)
            {
                if (CyriLin.WinAPI.GetCapture() == m_canvas.Handle)
                    CyriLin.WinAPI.ReleaseCapture();
                m_bMButtonDown = false;
                m_nMemDCSize = 0;
                m_canvas.Cursor = Cursors.Default;
                m_canvas.Invalidate();
            }
        }

        public void OnMButtonDown(object sender, MouseEventArgs e)
        {
            if (m_bZoomAllowed)
            {
                // Starts a pan. The press point becomes the reference for OnMouseMove, which moves
                // it along after every step.
                m_bMButtonDown = true;
                m_ptLastPoint = e.Location;
                SetCursor(Properties.Resources.pan);
                CyriLin.WinAPI.SetCapture(m_canvas.Handle);
            }
        }
        /// <summary>
        /// xx1, yy1 hold the drag start in user units and xx2, yy2 the last position that changed
        /// the view; the two angle fields hold the view angles at the press.
        /// </summary>
        float xx1, yy1, xx2, yy2;
        float m_fYViewAngle, m_fXViewAngle;
        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (m_bZoomAllowed)
            {
                // While zoom is allowed, an event at the last recorded point returns before both
                // the pan and the rotation code. During a rotation drag that point stays at the
                // press position.
                if ((Math.Abs(m_ptLastPoint.X - e.Location.X) == 0) && (Math.Abs(m_ptLastPoint.Y - e.Location.Y) == 0))
                    return;
                if (m_bMButtonDown)
                {
                    if ((Math.Abs(m_ptLastPoint.X - e.Location.X) > 0) || (Math.Abs(m_ptLastPoint.Y - e.Location.Y) > 0))
                    {
                        m_Scale_Old = m_Scale;
                        m_offsetX_Old = m_offsetX;
                        m_offsetY_Old = m_offsetY;

                        // Offsets follow the mouse, with y reversed because device y grows
                        // downward. Moving 10 px right and 5 px down adds 10 to m_offsetX and
                        // subtracts 5 from m_offsetY, which shifts the drawing 10 px right and 5
                        // px down.
                        m_offsetX = m_offsetX - (m_ptLastPoint.X - e.Location.X);
                        m_offsetY = m_offsetY + (m_ptLastPoint.Y - e.Location.Y);

                        m_nMemDCSize = 1;
                        m_canvas.Invalidate(false);

                        m_ptLastPoint = e.Location;
                    }
                    return;
                }
            }
            if (this.GetWinType() == (char)3)
            {
                if ((Math.Abs(m_ptLastPoint.X - e.Location.X) == 0) && (Math.Abs(m_ptLastPoint.Y - e.Location.Y) == 0))
                    return;
                if (m_bLButtonDown)
                {
                    float dx, dy, xx, yy;
                    dx = e.Location.X;
                    dy = e.Location.Y;
                    DeviceToUser(out xx, out yy, dx, dy);
                    // Moves of 0.001 user units or less in both x and y are ignored.
                    if ((Math.Abs(xx2 - xx) > 0.001) || (Math.Abs(yy2 - yy) > 0.001))
                    {
                        float dx2, dy2, dx3, dy3, ddx, ddy;
                        UserToDevice(xx, yy, out ddx, out ddy);
                        // The current and start positions are both turned back into whole pixels,
                        // so the rotation depends only on the pixel distance dragged: half a
                        // degree per pixel. Dragging 40 px right and 20 px down from the press
                        // adds 20 degrees to yviewangle and 10 to xviewangle relative to the saved
                        // values.
                        dx2 = (int)(ddx + 0.5);
                        dy2 = (int)(ddy + 0.5);
                        UserToDevice(xx1, yy1, out ddx, out ddy);
                        dx3 = (int)(ddx + 0.5);
                        dy3 = (int)(ddy + 0.5);

                        ddx = 0.5f * (dx2 - dx3);
                        ddy = 0.5f * (dy2 - dy3);

                        yviewangle = m_fYViewAngle + ddx;
                        xviewangle = m_fXViewAngle + ddy;

                        // The caches are refreshed here because Coord3DTo2D only reads them. Scale
                        // and projection centre stay unchanged, so the rotated drawing can extend
                        // past the fitted area until GetScalerOffsetEx2 runs again.
                        cosyview = (float)Math.Cos(yviewangle * 3.1415927f / 180.0);
                        sinyview = (float)Math.Sin(yviewangle * 3.1415927f / 180.0);
                        cosxview = (float)Math.Cos(xviewangle * 3.1415927f / 180.0);
                        sinxview = (float)Math.Sin(xviewangle * 3.1415927f / 180.0);

                        m_nMemDCSize = 1;
                        m_canvas.Invalidate(false);

                        xx2 = xx;
                        yy2 = yy;
                    }
                }
            }
        }

        public void OnMButtonDblClk(object sender, MouseEventArgs e)
        {
            // Back to initial size
            if (m_bZoomAllowed)
            {
                // Refits to the stored extents without recomputing them; CalcScale has to run
                // first if the data has changed.
                GetScalerOffsetEx2();
                m_canvas.Invalidate(false);
            }
        }

        public void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (m_bZoomAllowed)
            {
                Point ptMouse = e.Location;

                // Reset duration of the timer
                KillMouseWheelTimer();
                SetMouseWheelTimer(TIMEOUT_MOUSEWHEEL);

                // Deltas of magnitude 100 or less only restart the timer. The zoom factor grows
                // with the square root of the delta relative to client height. With delta 120 and
                // height 600, sqrt(6/600) = 0.1, so zooming in divides the scale by 0.92 (about
                // ×1.087) and zooming out divides it by 1.2 (about ×0.833). The new scale is then
                // clamped to 0.001..1000.
                if (Math.Abs(e.Delta) > 100)
                {
                    m_nMemDCSize = 1;

                    float nLineScrollSize = 1.0f;
                    if (e.Delta > 0)
                        nLineScrollSize = 1.0f - (float)(0.8 * Math.Sqrt(Math.Abs(e.Delta / 20.0) / (double)(m_canvas.ClientRectangle.Height)));
                    else
                        nLineScrollSize = 1.0f + (float)(2.0 * Math.Sqrt(Math.Abs(e.Delta / 20.0) / (double)(m_canvas.ClientRectangle.Height)));

                    m_Scale_Old = m_Scale;
                    m_offsetX_Old = m_offsetX;
                    m_offsetY_Old = m_offsetY;

                    float fScale = m_Scale / nLineScrollSize;
                    if (fScale > 1000.0f) { fScale = 1000.0f; }
                    else
                        if (fScale < 0.001f) { fScale = 0.001f; }

                    //将鼠标为中心缩放
                    float ofxuser, ofyuser;
                    // The point under the cursor is found in user units with the old scale and
                    // offsets. The offsets are then solved so the same point maps to the same
                    // pixel at the new scale: ofxuser·fScale + m_offsetX = ptMouse.X, and likewise
                    // for y through m_fyBottom.
                    DeviceToUser(out ofxuser, out ofyuser, ptMouse.X, ptMouse.Y);

                    m_offsetX = ptMouse.X - ofxuser * fScale;
                    m_offsetY = m_fyBottom - ptMouse.Y - ofyuser * fScale;

                    m_Scale = fScale;
                    m_canvas.Invalidate(false);
                }
            }
        }

        public void OnTimerMouseWheel_Tick(object sender, System.EventArgs e)
        {
            if (m_bZoomAllowed)
            {
                // While either GetKeyState result is negative, the tick returns and buffered
                // drawing stays on. Otherwise the timer is killed through the event and
                // m_nMemDCSize returns to 0, so the next paint, whenever it comes, draws directly.
                if (((CyriLin.WinAPI.GetKeyState(1) < 0) || CyriLin.WinAPI.GetKeyState(2) < 0))
                {
                    return;
                }

                KillMouseWheelTimer();

                m_nMemDCSize = 0;
            }
        }
        #endregion
        #endregion
    }
}
