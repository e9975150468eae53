/*
 * Builds and draws an arc-shaped dimension from a center, a radius, start and end angles in
 * degrees, and a text label. Draw grows the radius by an optional text offset and draws two radial
 * extension lines from the arc ends. It then draws the dimension arc between them and writes the
 * label, rotated along the arc, at one end or at the middle as m_eTextPos selects. InitScale seeds
 * a zero-size box at the center, and GetScale only moves the caller's bounds outward to cover the
 * base arc and the arc lengthened by m_fExtLen, so the bounds must be seeded before GetScale runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Forms;

using System.Drawing;

using System.Drawing.Imaging;

using System.Drawing.Drawing2D;

using GsNetTools;

using System.Security.Cryptography;

namespace PrivoNia
{
    /** @brief 

    <p>组成圆弧型尺寸的参数</p>
    */
    public class CArcDlgDim : CDlgDim
    {
        /// <summary>
        /// Base radius in model units; GetScale measures from this value, while Draw adds the text
        /// offset to a local copy only.
        /// </summary>
        private float m_fRadius;    // 尺寸圆弧半径
        /// <summary>
        /// Kept in degrees: Draw converts to radians for the point math but passes degrees straight
        /// to Canvas.Arc.
        /// </summary>
        private float m_fStartAng;  // 尺寸圆弧的起始角度
        /// <summary>
        /// Canvas.Arc gets end minus start as the sweep, so an end angle below the start angle
        /// gives a negative sweep.
        /// </summary>
        private float m_fEndAng;    // 尺寸圆弧的终止角度
        /// <summary>
        /// Its z is reused for every drawn point, so the whole dimension lies in the plane z =
        /// center z.
        /// </summary>
        private CDouble3DPoint m_pCenter;  // 尺寸圆弧圆心
        #region 接口实现
        //构造函数
        /// <summary>
        /// 圆弧型尺寸的构造函数
        /// </summary>
        public CArcDlgDim()
        {
            m_pCenter = new CDouble3DPoint();

            // DMS_ARCDIM
            m_fRadius = 0;

            m_pCenter = new CDouble3DPoint(0, 0, 0);

            m_fStartAng = 0;

            m_fEndAng = 0;

            m_sText = "";

        }

        /// <summary>
        /// 圆弧型尺寸的构造函数 (圆心,起始角度,终止角度,半径,文字)
        /// </summary>
        /// <param name="dCenterX">圆心x</param>
        /// <param name="dCenterY">圆心y</param>
        /// <param name="dCenterZ">圆心z</param>
        /// <param name="dSAng">起始角度</param>
        /// <param name="dEAng">终止角度</param>
        /// <param name="dRadius">半径</param>
        /// <param name="szText">尺寸标注文字</param>
        /// <param name="attach">文字偏移距离（DWIN单位）(默认值为0)</param>
        public CArcDlgDim(float dCenterX, float dCenterY, float dCenterZ, float dSAng, float dEAng, float dRadius, string szText,
            float attach = 0)
        {
            // DMS_ARCDIM
            m_fRadius = dRadius;

            m_pCenter = new CDouble3DPoint(dCenterX, dCenterY, dCenterZ);

            m_fStartAng = dSAng;

            m_fEndAng = dEAng;

            m_sText = szText;

            SetAttach(attach);
        }

        // 析构函数
        /// <summary>
        /// 圆弧型尺寸的析构函数
        /// </summary>
        ~CArcDlgDim()
        {
        }

        // 设置尺寸的圆弧位置
        /// <summary>
        /// 设置尺寸的信息
        /// </summary>
        /// <param name="dCenterX">圆心x</param>
        /// <param name="dCenterY">圆心y</param>
        /// <param name="dCenterZ">圆心z</param>
        /// <param name="dSAng">起始角度</param>
        /// <param name="dEAng">终止角度</param>
        /// <param name="dRadius">半径</param>
        public void SetPos(float dCenterX, float dCenterY, float dCenterZ, float dSAng, float dEAng, float dRadius)
        {
            m_fRadius = dRadius;

            // SetPos writes into the existing center object instead of creating a new one, so any
            // other holder of that reference sees the new coordinates.
            m_pCenter.x = dCenterX;
            m_pCenter.y = dCenterY;
            m_pCenter.z = dCenterZ;

            m_fStartAng = dSAng;

            m_fEndAng = dEAng;
        }

        /// <summary>
        /// DMS_ARCDIM: 画尺寸圆弧型尺寸
        /// </summary>
        /// <param name="Canvas">绘图窗口</param>
        /// <param name="DC">GDI+图形设备绘图表面</param>
        public override void Draw(DlgParamWin Canvas, System.Drawing.Graphics DC)
        {
            // Works on a local copy so the stored radius is unchanged and repeated Draw calls do
            // not add the offset again.
            float r = m_fRadius;

            //尺寸圆弧的圆心坐标为"CDouble3DPoint m_pCenter"
            //计算额外文字偏移后的尺寸圆弧半径
            if (System.Math.Abs(m_attach) > 0.0001)
            {
                // Offset = |font height| / canvas scale × attach; e.g. font height 10, scale 2,
                // attach 1.5 gives 5 × 1.5 = 7.5 added to r. Attach values within 0.0001 of zero
                // skip this step.
                float dis = (float)((System.Math.Abs(m_fFontH) / Canvas.m_Scale) * m_attach);
                r += dis;
            }

            //尺寸均为度度：比如m_fStartAng表示为30°之类
            //尺寸圆弧的角度
            double sAng = m_fStartAng * System.Math.PI / 180.0;//起始角度(转换角度到弧度)
            // E.g. 30° becomes π/6 ≈ 0.5236 rad; Math.Cos and Math.Sin need radians.
            double eAng = m_fEndAng * System.Math.PI / 180.0;//终止角度(转换角度到弧度)

            //设置圆弧上起始和终止点坐标+外延线
            CDouble2DPoint pt1 = new CDouble2DPoint();
            // pt1/pt3 lie on the working arc at the start/end angle, pt2/pt4 lie m_fExtLen farther
            // out on the same rays, tt1/tt2 lie on the dimension arc, and pt5 is that arc's
            // midpoint.
            CDouble2DPoint pt2 = new CDouble2DPoint();
            CDouble2DPoint pt3 = new CDouble2DPoint();
            CDouble2DPoint pt4 = new CDouble2DPoint();
            CDouble2DPoint pt5 = new CDouble2DPoint();
            CDouble2DPoint tt1 = new CDouble2DPoint();
            CDouble2DPoint tt2 = new CDouble2DPoint();

            pt1.x = m_pCenter.x + r * System.Math.Cos(sAng);//圆弧起始点X
            pt1.y = m_pCenter.y + r * System.Math.Sin(sAng);//起始点Y

            pt3.x = m_pCenter.x + r * System.Math.Cos(eAng);//终止点X
            pt3.y = m_pCenter.y + r * System.Math.Sin(eAng);//终止点Y

            // E.g. r = 10, m_fExtLen = 3, start angle 0 gives pt1 = (cx+10, cy) and pt2 = (cx+13,
            // cy), a 3-unit radial extension line.
            pt2.x = m_pCenter.x + (r + m_fExtLen) * System.Math.Cos(sAng);//圆弧起始点X
            pt2.y = m_pCenter.y + (r + m_fExtLen) * System.Math.Sin(sAng);//起始点Y

            pt4.x = m_pCenter.x + (r + m_fExtLen) * System.Math.Cos(eAng);//终止点X
            pt4.y = m_pCenter.y + (r + m_fExtLen) * System.Math.Sin(eAng);//终止点Y

            // 箭头向内
            tt1.x = m_pCenter.x + (r + m_fExtLen * m_fExtInRadio) * System.Math.Cos(sAng);//箭头起始点X
            // Like every other point here, the y of tt1 and tt2 adds the sine term, so these
            // points lie at the arc ends; the text anchors and angles in the four side cases
            // depend on this sign.
            tt1.y = m_pCenter.y + (r + m_fExtLen * m_fExtInRadio) * System.Math.Sin(sAng);//起始点Y

            // The dimension arc sits at r + m_fExtLen × m_fExtInRadio; with ratio 0.5 and extLen 3
            // that is r + 1.5, halfway along the extension lines, and the same radius is passed to
            // Canvas.Arc.
            tt2.x = m_pCenter.x + (r + m_fExtLen * m_fExtInRadio) * System.Math.Cos(eAng);//箭头终止点X
            tt2.y = m_pCenter.y + (r + m_fExtLen * m_fExtInRadio) * System.Math.Sin(eAng);//终止点Y

            // The mid angle is the average of the two radian angles; e.g. 30° and 90° give 60°.
            pt5.x = m_pCenter.x + (r + m_fExtLen * m_fExtInRadio) * System.Math.Cos(((sAng + eAng) * 0.5));//文字l2中点X
            pt5.y = m_pCenter.y + (r + m_fExtLen * m_fExtInRadio) * System.Math.Sin(((sAng + eAng) * 0.5));//文字l2中点Y

            //画尺寸圆弧上起始点的外延线
            Canvas.Line(DC, (float)pt1.x, (float)pt1.y, (float)m_pCenter.z, (float)pt2.x, (float)pt2.y, (float)m_pCenter.z);

            //画尺寸圆弧上终止点的外延线
            Canvas.Line(DC, (float)pt3.x, (float)pt3.y, (float)m_pCenter.z, (float)pt4.x, (float)pt4.y, (float)m_pCenter.z);

            //画圆弧
            Canvas.Arc(DC, m_fStartAng, (m_fEndAng - m_fStartAng), r + m_fExtLen * m_fExtInRadio, (float)m_pCenter.x, (float)m_pCenter.y, (float)m_pCenter.z);

            //显示文字的中点坐标
            float cx = 0, cy = 0;//文字写的中点坐标

            // Handled as degrees: 90 is added and the result is wrapped against 360.
            double ang = 0.0;//文字旋转的角度
            CDouble3DPoint tpt = new CDouble3DPoint();

            // Each case differs only in its anchor point (tt1, tt2 or pt5) and in which DrawOn…3D
            // call places the text. The angle steps and the SetFont/DelFont pair are identical in
            // all cases.
            switch (m_eTextPos)
            {
                case (DimTextPos)DimTextPos.eOutLeft://在左外
                    tpt.x = tt1.x; tpt.y = tt1.y; tpt.z = m_pCenter.z;
                    // The radial direction plus 90° gives the tangent, so the text runs along the
                    // arc; e.g. radial 0° gives 90°.
                    ang = CyriLin.GetAngle(m_pCenter.x, m_pCenter.y, tpt.x, tpt.y);
                    ang += 90.0;
                    if (ang >= 360)
                        ang -= 360;
                    // Flips text whose tangent points mostly leftward so it does not read upside
                    // down; e.g. radial 45° gives 135°, which flips to 315°. Because the bound is
                    // 92 and not 90, a tangent of 91° stays unflipped.
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180.0;
                        if (ang >= 360)
                            ang -= 360;
                    }

                    //设置字体   
                    Canvas.SetFont("宋体", System.Drawing.FontStyle.Regular, m_fFontH, (float)ang, Canvas.GetDimColor());
                    // Left-outside anchors at the start-side point tt1; cx and cy are passed by
                    // reference to the draw call.
                    Canvas.DrawOnDRight3D(DC, tpt, m_sText, ref cx, ref cy);
                    // Every case pairs SetFont with DelFont; keep that pairing when adding or
                    // changing cases.
                    Canvas.DelFont();
                    break;
                // Same start-side anchor as eOutLeft; only the placement call differs.
                case (DimTextPos)DimTextPos.eInLeft://在左内
                    tpt.x = tt1.x; tpt.y = tt1.y; tpt.z = m_pCenter.z;

                    ang = CyriLin.GetAngle(m_pCenter.x, m_pCenter.y, tpt.x, tpt.y);
                    ang += 90.0;
                    if (ang >= 360)
                        ang -= 360;
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180.0;
                        if (ang >= 360)
                            ang -= 360;
                    }

                    //设置字体   
                    Canvas.SetFont("宋体", System.Drawing.FontStyle.Regular, m_fFontH, (float)ang, Canvas.GetDimColor());
                    Canvas.DrawOnURight3D(DC, tpt, m_sText, ref cx, ref cy);
                    Canvas.DelFont();
                    break;
                // Right cases anchor at the end-side point tt2 on the dimension arc.
                case (DimTextPos)DimTextPos.eOutRight://在右外
                    tpt.x = tt2.x; tpt.y = tt2.y; tpt.z = m_pCenter.z;

                    ang = CyriLin.GetAngle(m_pCenter.x, m_pCenter.y, tpt.x, tpt.y);
                    ang += 90.0;
                    if (ang >= 360)
                        ang -= 360;
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180.0;
                        if (ang >= 360)
                            ang -= 360;
                    }

                    //设置字体   
                    Canvas.SetFont("宋体", System.Drawing.FontStyle.Regular, m_fFontH, (float)ang, Canvas.GetDimColor());
                    Canvas.DrawOnDLeft3D(DC, tpt, m_sText, ref cx, ref cy);
                    Canvas.DelFont();
                    break;
                // Same end-side anchor as eOutRight, placed with DrawOnULeft3D.
                case (DimTextPos)DimTextPos.eInRight://在右内
                    tpt.x = tt2.x; tpt.y = tt2.y; tpt.z = m_pCenter.z;

                    ang = CyriLin.GetAngle(m_pCenter.x, m_pCenter.y, tpt.x, tpt.y);
                    ang += 90.0;
                    
                    if (ang >= 360)
                        ang -= 360;
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180.0;
                        if (ang >= 360)
                            ang -= 360;
                    }
                    ////设置字体   
                    Canvas.SetFont("宋体", System.Drawing.FontStyle.Regular, m_fFontH, (float)ang, Canvas.GetDimColor());
                    Canvas.DrawOnULeft3D(DC, tpt, m_sText, ref cx, ref cy);
                    Canvas.DelFont();
                    break;
                // Middle placement anchors at pt5, the arc's angular midpoint.
                case DimTextPos.eInMiddle://在圆弧中间的内部
                    tpt.x = pt5.x; tpt.y = pt5.y; tpt.z = m_pCenter.z;

                    ang = CyriLin.GetAngle(m_pCenter.x, m_pCenter.y, tpt.x, tpt.y);
                    ang += 90.0;
                    if (ang >= 360)
                        ang -= 360;
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180.0;
                        if (ang >= 360)
                            ang -= 360;
                    }

                    //设置字体   
                    Canvas.SetFont("宋体", System.Drawing.FontStyle.Regular, m_fFontH, (float)ang, Canvas.GetDimColor());
                    Canvas.DrawOnUMiddle3D(DC, tpt, m_sText, ref cx, ref cy);
                    Canvas.DelFont();
                    break;
                // Catches every m_eTextPos value not listed above and places text at the midpoint
                // pt5 with DrawOnDMiddle3D.
                default: //默认是圆弧中间的外部的字
                    tpt.x = pt5.x; tpt.y = pt5.y; tpt.z = m_pCenter.z;
                    ang = CyriLin.GetAngle(m_pCenter.x, m_pCenter.y, tpt.x, tpt.y);
                    ang += 90.0;
                    if (ang >= 360)
                        ang -= 360;
                    if (ang > 92 && ang <= 272)
                    {
                        ang += 180.0;
                        if (ang >= 360)
                            ang -= 360;
                    }

                    //设置字体   
                    Canvas.SetFont("宋体", System.Drawing.FontStyle.Regular, m_fFontH, (float)ang, Canvas.GetDimColor());
                    Canvas.DrawOnDMiddle3D(DC, tpt, m_sText, ref cx, ref cy);
                    Canvas.DelFont();
                    break;
            }
        }

        /// <summary>
        /// DMS_ARCDIM: 获取图素初始范围用于计算图形显示比例值
        /// </summary>
        /// <param name="fMinX">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinY">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinZ">图素数据极小坐标值(返回值)</param>
        /// <param name="fMaxX">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxY">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxZ">图素数据极大坐标值(返回值)</param> 
        public override void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            // Only the center seeds the bounds, giving a zero-size box; GetScale then widens it.
            fMinX = fMaxX = ((float)m_pCenter.x);
            fMinY = fMaxY = ((float)m_pCenter.y);
            fMinZ = fMaxZ = ((float)m_pCenter.z);
        }

        /// <summary>
        /// DMS_ARCDIM: 获取图素范围用于计算图形显示比例值
        /// </summary>
        /// <param name="fMinX">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinY">图素数据极小坐标值(返回值)</param>
        /// <param name="fMinZ">图素数据极小坐标值(返回值)</param>
        /// <param name="fMaxX">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxY">图素数据极大坐标值(返回值)</param>
        /// <param name="fMaxZ">图素数据极大坐标值(返回值)</param>
        public override void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            // rp1 receives the base arc's box, rp2 the box of the arc lengthened by m_fExtLen, so
            // the extension lines' outer ends are covered.
            CDoubleRect rp1 = new CDoubleRect();
            CDoubleRect rp2 = new CDoubleRect();

            // Out-arguments are filled in the order left, right, bottom, top; swapping them would
            // mix up the axes.
            CyriLin.MinMaxValue_Arc(m_pCenter.x, m_pCenter.y, m_fStartAng, m_fEndAng, m_fRadius, ref rp1.left, ref rp1.right, ref rp1.bottom, ref rp1.top);//最大最小值
            CyriLin.MinMaxValue_Arc(m_pCenter.x, m_pCenter.y, m_fStartAng, m_fEndAng, m_fRadius + m_fExtLen, ref rp2.left, ref rp2.right, ref rp2.bottom, ref rp2.top);//最大最小值

            // After the union, rp2 covers both arcs, and each bound below moves only outward, so
            // extents from earlier elements are kept.
            rp2.UnionRect(rp1);
            //尺寸图素极值
            if (fMinX > rp2.left)
                fMinX = ((float)rp2.left);
            if (fMaxX < rp2.right)
                fMaxX = ((float)rp2.right);
            if (fMinY > rp2.bottom)
                fMinY = ((float)rp2.bottom);
            if (fMaxY < rp2.top)
                fMaxY = ((float)rp2.top);
            // Z extents come from the center alone because every drawn point shares its z.
            if (fMinZ > m_pCenter.z)
                fMinZ = ((float)m_pCenter.z);
            if (fMaxZ < m_pCenter.z)
                fMaxZ = ((float)m_pCenter.z);
        }

#endregion
    }
}
