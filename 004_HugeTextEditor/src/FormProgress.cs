using System;
using System.Windows.Forms;

namespace HugeTextEditor
{
    /// <summary>
    /// Progress of a load or save, shown on its own thread by FormMain.ProgressThread.
    /// It polls CProgressGlobal and closes itself once m_Pos reaches m_Total, or when m_bClose
    /// is set. Only Cancel sets m_bBreak, which makes the running job stop.
    /// </summary>
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }

        private static bool IsDone()
        {
            return CProgressGlobal.m_bClose || (CProgressGlobal.m_Total > 0 && CProgressGlobal.m_Pos >= CProgressGlobal.m_Total);
        }

        /// <summary>
        /// A job that ends within half a second closes the window before it is drawn: drawing on
        /// this thread while the main thread draws is not safe under Mono. The close waits for
        /// the end of Show, which would otherwise list the closed window in OpenForms again.
        /// </summary>
        private void FormProgress_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < 50 && !IsDone(); i++)
                System.Threading.Thread.Sleep(10);
            if (CProgressGlobal.m_strTitle != "")
                Text = CProgressGlobal.m_strTitle;
            labelMsg.Text = CProgressGlobal.m_strMsg;
            timerPoll.Enabled = true;
            if (IsDone())
                BeginInvoke(new MethodInvoker(Close));
        }

        private void timerPoll_Tick(object sender, EventArgs e)
        {
            long nPos = CProgressGlobal.m_Pos;
            long nTotal = CProgressGlobal.m_Total;
            if (IsDone())
            {
                Close();
                return;
            }
            if (nTotal > 0)
                progressBar.Value = (int)Math.Max(0, nPos * 100 / nTotal);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CProgressGlobal.m_bBreak = true;
            Close();
        }
    }
}
