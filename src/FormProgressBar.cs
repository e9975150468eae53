/*
 * Shows a small progress dialog with a prompt label, a bar limited to 1..100 and a cancel button
 * that calls the owning GsProgressBar's AbortCommand; callers push updates through SetProgress or
 * SetPrompt, which repaint at once.
 */
using System;
using System.Windows.Forms;

namespace PrivoNia
{
    public partial class FormProgressBar : System.Windows.Forms.Form
    {
        GsProgressBar m_owner = null;

        public FormProgressBar(GsProgressBar owner)
        {
            InitializeComponent();

            this.m_owner = owner;
            progressBar.Minimum = 1;
            progressBar.Maximum = 100;
        }

        public void SetProgress( string sPrompt, int iProportion )
        {
            labPrompt.Text = sPrompt;
            // Values outside 1..100 make the ProgressBar setter throw ArgumentOutOfRangeException,
            // so zero is rejected.
            progressBar.Value = iProportion;

            labPrompt.Update();
            progressBar.Update();
            btnCancel.Update();
        }

        public void SetPrompt( string sPrompt)
        {
            labPrompt.Text = sPrompt;
            labPrompt.Update();
            progressBar.Update();
            btnCancel.Update();
        }

        private void FormProgressBar_Load(object sender, EventArgs e)
        {
            labPrompt.Text = "";
            this.CenterToParent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            m_owner.AbortCommand();
        }
    }
}
