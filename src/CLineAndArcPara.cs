using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

using System.Drawing;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using System.Security.Cryptography;


using GsNetTools;


using System.IO.MemoryMappedFiles;

namespace PrivoNia
{
    /** @brief 

    <p>直线图素</p>

    <p>用于描述GS图形文件中的直线图素</p>
    */
    public class CLinePara : CDrawPara
    {
        /// <summary>
        /// Start point; InitScale seeds the extent from it, and GetScale compares both endpoints.
        /// </summary>
        public float m_x1;    // 直线起点
        public float m_y1;
        public float m_z1;
        public float m_x2;    // 直线终点
        public float m_y2;
        public float m_z2;

        #region 接口实现
        //构造函数
        /// <summary>
        /// 直线图素：直线工程参数构造函数
        /// </summary>
        public CLinePara()
        {
            m_x1 = 0;
            m_y1 = 0;
            m_z1 = 0;
            m_x2 = 0;
            m_y2 = 0;
            m_z2 = 0;
            m_chType = '\0';
        }
        
        /// <summary>
        /// 直线图素：直线工程参数构造函数(x1,y1,z1,x2,y2,z2)
        /// </summary>
        /// <param name="x1">起点X坐标</param>
        /// <param name="y1">起点Y坐标</param>
        /// <param name="z1">起点Z坐标</param>
        /// <param name="x2">终点X坐标</param>
        /// <param name="y2">终点Y坐标</param>
        /// <param name="z2">终点Z坐标</param>
        public CLinePara(float x1, float y1, float z1, float x2, float y2, float z2)
        {
            m_x1 = x1;
            m_y1 = y1;
            m_z1 = z1;
            m_x2 = x2;
            m_y2 = y2;
            m_z2 = z2;
            m_chType = '\0';
        }

        // 析构函数
        /// <summary>
        /// 直线图素：析构函数
        /// </summary>
        ~CLinePara()
        {
        }
        
        /// <summary>
        /// PRC_LINE: 直线图素绘图
        /// </summary>
        /// <param name="Canvas">绘图窗口</param>
        /// <param name="DC">GDI+图形设备绘图表面</param>
        public override void Draw(DlgParamWin Canvas, System.Drawing.Graphics DC)
        {
            // When the shape has its own colour a one-pixel solid pen is set just for this line,
            // then the previous pen is put back so following shapes keep the canvas colour.
            if (UsingParaDWinColor() == true)//如果颜色不同，重新指定颜色绘图
            {
                Pen oldPen = Canvas.SetPen(DashStyle.Solid, 1, m_color); //设置线型
                Canvas.Line(DC, m_x1, m_y1, m_z1, m_x2, m_y2, m_z2); //画直线
                // Restoring with the pen returned by SetPen must follow the line draw; skipping it
                // leaves every later shape in this shape's colour.
                Canvas.SetPen(oldPen);//恢复线型
            }
            else Canvas.Line(DC, m_x1, m_y1, m_z1, m_x2, m_y2, m_z2); //画直线
        }

        /// <summary>
        /// PRC_LINE: 获取图素初始范围用于计算图形显示比例值
        /// </summary>
        /// <param name="fMinX">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinY">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinZ">图素数据极小坐标值(返回值)</param>
        /// <param name="fMaxX">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxY">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxZ">图素数据极大坐标值(返回值)</param>   
        public override void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            // Seeding min and max with the start point gives a zero-size extent that GetScale then
            // grows to cover both endpoints.
            fMinX = fMaxX = m_x1;
            fMinY = fMaxY = m_y1;
            fMinZ = fMaxZ = m_z1;
        }

        /// <summary>
        /// PRC_LINE: 获取图素范围用于计算图形显示比例值
        /// </summary>
        /// <param name="fMinX">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinY">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinZ">图素数据极小坐标值(返回值)</param>
        /// <param name="fMaxX">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxY">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxZ">图素数据极大坐标值(返回值)</param>
        public override void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            //对比起点和终点来确定直线极值
            if (fMinX > System.Math.Min(m_x1, m_x2))
                fMinX = System.Math.Min(m_x1, m_x2);
            if (fMaxX < System.Math.Max(m_x1, m_x2))
                fMaxX = System.Math.Max(m_x1, m_x2);

            if (fMinY > System.Math.Min(m_y1, m_y2))
                fMinY = System.Math.Min(m_y1, m_y2);
            if (fMaxY < System.Math.Max(m_y1, m_y2))
                fMaxY = System.Math.Max(m_y1, m_y2);

            if (fMinZ > System.Math.Min(m_z1, m_z2))
                fMinZ = System.Math.Min(m_z1, m_z2);
            if (fMaxZ < System.Math.Max(m_z1, m_z2))
                fMaxZ = System.Math.Max(m_z1, m_z2);
        }
        #endregion
    }

    /** @brief 

    <p>圆弧图素</p>

    <p>用于描述GS图形文件中的圆弧图素</p>
    */
    public class CArcPara : CDrawPara
    {
        /// <summary>
        /// Arc center; the extent in InitScale starts here rather than on the arc itself.
        /// </summary>
        public float m_cx;    //圆弧坐标
        public float m_cy;
        public float m_cz;
        public float m_fRadius;    //圆弧半径
        /// <summary>
        /// Start and end are in degrees; Draw passes the sweep as end minus start, so an end below
        /// the start gives a negative sweep.
        /// </summary>
        public float m_fSAng;    //起始角度
        public float m_fEAng;    //终止角度


        #region 接口实现
        //构造函数
        /// <summary>
        /// 圆弧图素：圆弧工程参数构造函数
        /// </summary>
        public CArcPara()
        {
            m_cx = 0;
            m_cy = 0;
            m_cz = 0;
            m_fRadius = 0;
            m_fSAng = 0;
            m_fEAng = 0;
            m_chType = '\u0001';
        }

        /// <summary>
        /// 圆弧图素：圆弧工程参数构造函数(cx,cy,cz,fRadius,fSAng,fEAng)
        /// </summary>
        /// <param name="cx">圆心X坐标</param>
        /// <param name="cy">圆心Y坐标</param>
        /// <param name="cz">圆心Z坐标</param>
        /// <param name="fRadius">半径</param>
        /// <param name="fSAng">起始角度</param>
        /// <param name="fEAng">终止角度</param>
        public CArcPara(float cx, float cy, float cz, float fRadius, float fSAng, float fEAng)
        {
            m_cx = cx;
            m_cy = cy;
            m_cz = cz;
            m_fRadius = fRadius;
            m_fSAng = fSAng;
            m_fEAng = fEAng;
            m_chType = '\u0001';
        }

        // 析构函数
        /// <summary>
        /// 圆弧图素：析构函数
        /// </summary>
        ~CArcPara()
        {
        }
        
        /// <summary>
        /// PRC_ARC: 圆弧图素绘图
        /// </summary>
        /// <param name="Canvas">绘图窗口</param>
        /// <param name="DC">GDI+图形设备绘图表面</param>
        public override void Draw(DlgParamWin Canvas, System.Drawing.Graphics DC)
        {
            // The arc is drawn in the canvas's current pen; unlike lines, this shape has no colour
            // override.
            Canvas.Arc(DC, m_fSAng, (m_fEAng - m_fSAng), m_fRadius, m_cx, m_cy, m_cz);
        }

        /// <summary>
        /// PRC_ARC: 获取图素初始范围用于计算图形显示比例值
        /// </summary>
        /// <param name="fMinX">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinY">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinZ">图素数据极小坐标值(返回值)</param>
        /// <param name="fMaxX">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxY">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxZ">图素数据极大坐标值(返回值)</param>   
        public override void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            fMinX = fMaxX = m_cx;
            fMinY = fMaxY = m_cy;
            fMinZ = fMaxZ = m_cz;
        }

        /// <summary>
        /// PRC_ARC: 获取图素范围用于计算图形显示比例值
        /// </summary>
        /// <param name="fMinX">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinY">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinZ">图素数据极小坐标值(返回值)</param>
        /// <param name="fMaxX">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxY">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxZ">图素数据极大坐标值(返回值)</param>
        public override void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            CDoubleRect rp1 = new CDoubleRect();

            // The XY bounds come from the actual arc span, so a quarter arc does not widen the
            // extent to the full circle; z is taken from the center alone.
            CyriLin.MinMaxValue_Arc(m_cx, m_cy, m_fSAng, m_fEAng, m_fRadius, ref rp1.left, ref rp1.right, ref rp1.bottom, ref rp1.top);//最大最小值
            //弧
            if (fMinX > rp1.left)
                fMinX = (float)(rp1.left);
            if (fMaxX < rp1.right)
                fMaxX = (float)(rp1.right);
            if (fMinY > rp1.bottom)
                fMinY = ((float)rp1.bottom);
            if (fMaxY < rp1.top)
                fMaxY = ((float)rp1.top);
            if (fMinZ > m_cz)
                fMinZ = ((float)m_cz);
            if (fMaxZ < m_cz)
                fMaxZ = ((float)m_cz);
        }
        #endregion
    }

}
