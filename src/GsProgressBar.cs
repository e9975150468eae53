using System;
using System.Windows.Forms;

namespace PrivoNia
{
    /// <summary>
    /// 进度条：在 Revit 主窗口上显示 FormProgressBar，按百分比刷新，可由用户取消
    /// </summary>
    public class GsProgressBar
    {
        private readonly IntPtr m_hParent;
        private readonly string m_sTitle;
        private readonly bool m_bTopMost;
        private FormProgressBar m_pForm;
        private bool m_bRun;

        public GsProgressBar(IntPtr hParent, string sTitle, bool bTopMost)
        {
            m_hParent = hParent;
            m_sTitle = sTitle;
            m_bTopMost = bTopMost;
        }

        public void Start()
        {
            Close();
            m_pForm = new FormProgressBar(this);
            m_pForm.Text = m_sTitle;
            m_pForm.TopMost = m_bTopMost;
            if (m_hParent != IntPtr.Zero) m_pForm.Show(new TWindowHandle(m_hParent));
            else m_pForm.Show();
            m_bRun = true;
            m_pForm.SetPrompt(m_sTitle);
            System.Windows.Forms.Application.DoEvents();
        }

        public void SetProgress(string sPrompt, int iProportion)
        {
            if (!m_bRun || m_pForm == null) return;
            m_pForm.SetProgress(sPrompt, Math.Max(1, Math.Min(100, iProportion)));
            System.Windows.Forms.Application.DoEvents();
        }

        public bool IsRun()
        {
            return m_bRun;
        }

        public void Finish()
        {
            Close();
        }

        /// <summary>
        /// 中止：关闭进度条，IsRun 此后为 false
        /// </summary>
        public void AbortCommand()
        {
            Close();
        }

        private void Close()
        {
            m_bRun = false;
            if (m_pForm == null) return;
            FormProgressBar pForm = m_pForm;
            m_pForm = null;
            if (!pForm.IsDisposed) pForm.Close();
        }
    }
}
