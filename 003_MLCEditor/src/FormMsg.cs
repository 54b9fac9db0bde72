using System;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Small progress box shown while a controller call blocks the caller. It runs on its own
    /// thread (FormNetwork.MsgThread), shows CMsgGlobal.m_strMsg and closes itself once the caller
    /// sets CMsgGlobal.m_bClose.
    /// </summary>
    public partial class FormMsg : Form
    {
        public FormMsg()
        {
            InitializeComponent();
            lblMsg.Text = CMsgGlobal.m_strMsg;
            if (!string.IsNullOrEmpty(CMsgGlobal.m_strTitle))
            {
                this.Text = CMsgGlobal.m_strTitle;
            }
        }

        private void tmrPoll_Tick(object sender, EventArgs e)
        {
            // The caller may change the text or the percentage while the box is open.
            lblMsg.Text = CMsgGlobal.m_strMsg;
            pbProgress.Value = Math.Max(pbProgress.Minimum, Math.Min(pbProgress.Maximum, CMsgGlobal.m_iProgressPercent));
            if (CMsgGlobal.m_bClose)
            {
                tmrPoll.Enabled = false;
                Close();
            }
        }

        private void FormMsg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The user cannot close the box; only the caller does, through m_bClose.
            if (!CMsgGlobal.m_bClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }
    }
}
