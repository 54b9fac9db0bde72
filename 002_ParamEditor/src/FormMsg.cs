using System;
using System.Windows.Forms;

namespace ParamEditor
{
    /// <summary>
    /// The "please wait" box that FormNetwork shows on a thread of its own during a transfer. It
    /// shows CMsgGlobal.m_strMsg and closes itself once CMsgGlobal.m_bClose is set.
    /// </summary>
    public partial class FormMsg : Form
    {
        public FormMsg()
        {
            InitializeComponent();
        }

        private void FormMsg_Load(object sender, EventArgs e)
        {
            this.Text = CMsgGlobal.m_strTitle;
            labelMsg.Text = CMsgGlobal.m_strMsg;
            timerClose.Enabled = true;
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            if (CMsgGlobal.m_bClose)
            {
                timerClose.Enabled = false;
                Close();
            }
        }
    }
}
