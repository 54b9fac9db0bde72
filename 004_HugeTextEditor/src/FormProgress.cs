using System;
using System.Windows.Forms;

namespace HugeTextEditor
{
    /// <summary>
    /// Progress of a load or save, shown modally on its own thread by FormMain.ProgressThread.
    /// It polls CProgressGlobal and closes itself once m_Pos reaches m_Total, or when m_bClose
    /// is set. Only Cancel sets m_bBreak, which makes the running job stop.
    /// </summary>
    public partial class FormProgress : Form
    {
        public FormProgress()
        {
            InitializeComponent();
        }

        private void FormProgress_Load(object sender, EventArgs e)
        {
            if (CProgressGlobal.m_strTitle != "")
                Text = CProgressGlobal.m_strTitle;
            labelMsg.Text = CProgressGlobal.m_strMsg;
            timerPoll.Enabled = true;
        }

        private void timerPoll_Tick(object sender, EventArgs e)
        {
            long nPos = CProgressGlobal.m_Pos;
            long nTotal = CProgressGlobal.m_Total;
            if (CProgressGlobal.m_bClose || (nTotal > 0 && nPos >= nTotal))
            {
                // The timer keeps running: under Mono the modal loop of this thread ends only
                // when a further message arrives after Close.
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
