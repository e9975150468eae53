using System.Drawing;
using System.Windows.Forms;
using PrivoNia;

namespace PrivoNiaTools
{
    /// <summary>
    /// Drawing window of the quake-wave page: a parameter window whose picture (spectrum or wave)
    /// is drawn by the owning dialog on each paint.
    /// </summary>
    public class WaveParaDWin : DlgParamWin
    {
        private TorneNoSapInf m_owner;

        public WaveParaDWin(Panel canvas, Brush bkBrush, Color bkColor, TorneNoSapInf owner)
            : base(canvas, bkBrush, bkColor)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Share of the canvas the graph fills; 1 uses the whole canvas.
        /// </summary>
        public void SetGraphPercent(float fPercent)
        {
            m_fGraphPercent = fPercent;
        }

        public override void Draw(Graphics DC)
        {
            if (m_owner != null)
                m_owner.DrawEqWaveGraph(this, DC);
        }
    }
}
