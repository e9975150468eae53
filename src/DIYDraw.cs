/*
 * Defines two annotation models for a dialog canvas: CDlgText, a text label placed at one 3D point
 * with an alignment, rotation and font height, and CDlgDim, a base for dimension annotations that
 * stores text placement, extension and font settings but draws nothing itself. Callers set values
 * through the setters, then call Draw with a DlgParamWin canvas and a System.Drawing.Graphics.
 * Bounds are gathered in two steps: InitScale overwrites the min and max values with the object's
 * own extent, and GetScale only widens them. A bounds pass should therefore seed with InitScale
 * before calling GetScale on the other objects.
 */
using System;
using System.Drawing;
using GsNetTools;
using Autodesk.Revit.DB;

namespace PrivoNia
{
    /// <summary>
    /// Label anchored at m_pt, and m_eTextAlign says which point of the text box sits on that
    /// anchor.
    /// </summary>
    public class CDlgText
    {
        public enum TextAlign	/// 文字对齐方式
        {
            eTopLeft,				/// 文字左上角点
            eTopCenter,				/// 文字上边中点
            eTopRight,				/// 文字右上角点
            eMiddleLeft,			/// 文字左中点
            eMiddleCenter,			/// 文字中心点
            eMiddleRight,			/// 文字右中点
            eBottomLeft,			/// 文字左下点
            eBottomCenter,			/// 文字下边中点
            eBottomRight			/// 文字右下点
        };
        protected String m_sText;
        public CDlgText.TextAlign m_eTextAlign;
        protected float m_fFontH;
        /// <summary>
        /// Anchor point, created with each instance and set to the origin by the default
        /// constructor.
        /// </summary>
        protected CDouble3DPoint m_pt = new CDouble3DPoint();
        /// <summary>
        /// Rotation, passed unchanged as the angle argument of Canvas.SetFont when drawing.
        /// </summary>
        protected float m_fAngle;
        /// <summary>
        /// When true, Draw swaps the text "1" to "10" for the matching circled digit character.
        /// </summary>
        protected bool m_bIsCircleNumber;// 为圆圈内空心数字
        
        /// <summary>
        /// Defaults: empty text, bottom-left alignment, font height 10, no rotation, anchor at the
        /// origin.
        /// </summary>
        public CDlgText()
        {
            m_eTextAlign = CDlgText.TextAlign.eBottomLeft;
            m_sText = "";
            m_fFontH = 10;
            m_fAngle = 0;
            m_pt.x = 0; m_pt.y = 0; m_pt.z = 0;
            m_bIsCircleNumber = false;
        }
        /// <summary>
        /// This constructor does not take a font height, so it is fixed at 10 until SetFontH is
        /// called.
        /// </summary>
        public CDlgText(float dx, float dy, float dz, float dAngle, string szText, CDlgText.TextAlign eTextAlign)
        {
            m_eTextAlign = eTextAlign;
            m_sText = szText;
            m_fFontH = 10;
            m_pt.x = dx; m_pt.y = dy; m_pt.z = dz;
            m_fAngle = dAngle;
            m_bIsCircleNumber = false;
        }
        ~CDlgText()
        {
        }
        public CDlgText.TextAlign GetTextAlign()
        {
            return m_eTextAlign;
        }
        public void SetTextAlign(CDlgText.TextAlign eTextAlign)
        {
            m_eTextAlign = eTextAlign;
        }
        public void SetText(String szText)
        {
            m_sText = szText;
        }
        public String GetText()
        {
            return m_sText;
        }
        public void SetFontH(float fFontH)
        {
            m_fFontH = fFontH;
        }
        public float GetFontH()
        {
            return m_fFontH;
        }
        public void SetPos(float dx, float dy, float dz)
        {
            m_pt.x = dx; m_pt.y = dy; m_pt.z = dz;
        }
        public void SetAngle(float dAngle)
        {
            m_fAngle = dAngle;
        }
        public float GetAngle()
        {
            return m_fAngle;
        }
        public void SetCircleNumber(bool bIsCircleNumber)
        {
            m_bIsCircleNumber = bIsCircleNumber;
        }
        public bool IsCircleNumber()
        {
            return m_bIsCircleNumber;
        }
        /// <summary>
        /// Draws the label by choosing a display string, setting the canvas font, calling the
        /// placement method that matches the alignment, and then releasing the font.
        /// </summary>
        public virtual void Draw(DlgParamWin Canvas, System.Drawing.Graphics DC)
        {
            string szText = m_sText;
            // Only the exact strings "1" through "10" are swapped, so "11" or " 1" is drawn as
            // written, and m_sText itself is never changed.
            if (IsCircleNumber())
            {
                if (szText.CompareTo("1") == 0)
                    szText = "①";
                else if (szText.CompareTo("2") == 0)
                    szText = "②";
                else if (szText.CompareTo("3") == 0)
                    szText = "③";
                else if (szText.CompareTo("4") == 0)
                    szText = "④";
                else if (szText.CompareTo("5") == 0)
                    szText = "⑤";
                else if (szText.CompareTo("6") == 0)
                    szText = "⑥";
                else if (szText.CompareTo("7") == 0)
                    szText = "⑦";
                else if (szText.CompareTo("8") == 0)
                    szText = "⑧";
                else if (szText.CompareTo("9") == 0)
                    szText = "⑨";
                else if (szText.CompareTo("10") == 0)
                    szText = "⑩";
            }

            // These are passed by ref to the placement methods, which can write into them.
            float dChineseWidth = 0.0f;
            float dChineseHeight = 0.0f;
            // The font is set before any placement call and is released by DelFont at the end, so
            // these two calls must stay paired around the switch. The colour comes from
            // Canvas.GetDimColor.
            Canvas.SetFont("微软雅黑", System.Drawing.FontStyle.Regular, m_fFontH, m_fAngle, Canvas.GetDimColor());
            switch (m_eTextAlign)
            {
                case CDlgText.TextAlign.eTopLeft:
                    Canvas.DrawOnULeft3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eTopCenter:
                    Canvas.DrawOnUMiddle3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eTopRight:
                    Canvas.DrawOnURight3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eMiddleLeft:
                    Canvas.DrawOnMLeft3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eMiddleCenter:
                    Canvas.DrawOnMMiddle3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eMiddleRight:
                    Canvas.DrawOnMRight3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eBottomCenter:
                    Canvas.DrawOnDMiddle3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                case CDlgText.TextAlign.eBottomRight:
                    Canvas.DrawOnDRight3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
                // eBottomLeft shares the default branch, so an enum value outside the nine named
                // ones is drawn bottom-left.
                case CDlgText.TextAlign.eBottomLeft:
                default:
                    Canvas.DrawOnDLeft3D(DC, m_pt, szText, ref dChineseWidth, ref dChineseHeight);
                    break;
            }
            Canvas.DelFont();
        }
        /// <summary>
        /// Replaces all six values with the anchor point, giving a box of zero size. Any bounds
        /// gathered before this call are discarded.
        /// </summary>
        public virtual void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            fMinX = fMaxX = (float)m_pt.x;
            fMinY = fMaxY = (float)m_pt.y;
            fMinZ = fMaxZ = (float)m_pt.z;
        }
        /// <summary>
        /// Widens the box only where the anchor lies outside it. For example, with fMinX 5 and
        /// fMaxX 8, an anchor x of 3 lowers fMinX to 3 and leaves fMaxX at 8.
        /// </summary>
        public virtual void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
            if (fMinX > m_pt.x)
                fMinX = (float)m_pt.x;
            if (fMaxX < m_pt.x)
                fMaxX = (float)m_pt.x;
            if (fMinY > m_pt.y)
                fMinY = (float)m_pt.y;
            if (fMaxY < m_pt.y)
                fMaxY = (float)m_pt.y;
            if (fMinZ > m_pt.z)
                fMinZ = (float)m_pt.z;
            if (fMaxZ < m_pt.z)
                fMaxZ = (float)m_pt.z;
        }
    }
    /// <summary>
    /// Base dimension annotation. It holds settings only, and its Draw, InitScale and GetScale do
    /// nothing, so the actual behaviour comes from overrides.
    /// </summary>
    public class CDlgDim
    {
        public enum DimTextPos	/// 尺寸标注文字位置
        {
            eOutLeft = 0,	/// 左在外部
            eInLeft,			/// 左在内部
            eOutMiddle,			/// 中在外部
            eInMiddle,			/// 中在内部
            eOutRight,		/// 右在外部
            eInRight			/// 右在内部
        };

        protected CDlgDim.DimTextPos m_eTextPos;
        protected String m_sText;
        protected float m_fFontH;
        /// <summary>
        /// Extension length, 0.1 by default. No code in this class reads it.
        /// </summary>
        protected float m_fExtLen;
        /// <summary>
        /// Defaults to 0.7 and is stored and returned only through GetExtInRadio and SetExtInRadio.
        /// </summary>
        protected float m_fExtInRadio;
        /// <summary>
        /// Starts at 0 and is only read back through GetAttach.
        /// </summary>
        protected float m_attach;
        

        /// <summary>
        /// m_sText is not assigned here, so GetText returns null until SetText is called.
        /// </summary>
        public CDlgDim()
        {
            m_eTextPos = CDlgDim.DimTextPos.eOutMiddle;
            m_fExtLen = 0.1f;
            m_fExtInRadio = 0.7f;
            m_fFontH = 10;
            m_attach = 0.0f;
        }
        ~CDlgDim()
        {
        }
        public CDlgDim.DimTextPos GetTextPos()
        {
            return m_eTextPos;
        }
        public void SetTextPos(CDlgDim.DimTextPos eTextPos)
        {
            m_eTextPos = eTextPos;
        }
        public float GetExtLen()
        {
            return m_fExtLen;
        }
        public void SetExtLen(float fExtLen)
        {
            m_fExtLen = fExtLen;
        }
        public float GetExtInRadio()
        {
            return m_fExtInRadio;
        }
        public void SetExtInRadio(float fExtInRadio)
        {
            m_fExtInRadio = fExtInRadio;
        }
        public void SetText(String szText)
        {
            m_sText = szText;
        }
        public String GetText()
        {
            return m_sText;
        }
        public void SetFontH(float fFontH)
        {
            m_fFontH = fFontH;
        }
        public float GetFontH()
        {
            return m_fFontH;
        }
        public void SetAttach(float attach)
        {
            m_attach = attach;
        }
        public float GetAttach()
        {
            return m_attach;
        }
        /// <summary>
        /// Empty in this class, so drawing a plain CDlgDim leaves the canvas unchanged.
        /// </summary>
        public virtual void Draw(DlgParamWin Canvas, System.Drawing.Graphics DC)
        {
        }
        /// 初始化标注最大和最小坐标范围
        public virtual void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
        }
        /// 获取标注最大和最小坐标范围
        public virtual void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
        }
    }

    
}
