/*
 * Holds per-item drawing state (a type character, a color defaulting to black, and a flag), and
 * declares virtual drawing and scaling hooks that do nothing here but a derived type can override.
 */
namespace PrivoNia
{
    public class CDrawPara
    {
        /// <summary>
        /// Starts as '\0' and is assigned nowhere else in this class; GetDrawParaType returns it as
        /// is.
        /// </summary>
        protected char m_chType;
        protected bool m_bUsingParaDWinColor;
        protected System.Drawing.Color m_color;
        public CDrawPara()
        {
            m_chType = '\0';
            m_bUsingParaDWinColor = false;
            m_color = System.Drawing.Color.Black;
        }
        ~CDrawPara()
        {
        }
        public char GetDrawParaType()
        {
            return m_chType;
        }
        public virtual void Draw(DlgParamWin Canvas, System.Drawing.Graphics DC)
        {
           
        }
        /// <summary>
        /// Both scale methods leave the by-ref bounds untouched, so callers keep the values they
        /// passed in.
        /// </summary>
        public virtual void InitScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
           
        }
        public virtual void GetScale(ref float fMinX, ref float fMinY, ref float fMinZ, ref float fMaxX, ref float fMaxY, ref float fMaxZ)
        {
          
        }
        public void SetColor(System.Drawing.Color color)
        {
            m_color = color;
        }
        public System.Drawing.Color GetColor()
        {
            return m_color;
        }
        /// <summary>
        /// Setting this flag does not change m_color; GetColor returns m_color whatever the flag
        /// holds.
        /// </summary>
        public void SetUsingParaDWinColor(bool bUsingParaDWinColor)
        {
            m_bUsingParaDWinColor = bUsingParaDWinColor;
        }
        public bool UsingParaDWinColor()
        {
            return m_bUsingParaDWinColor;
        }
    }
}
