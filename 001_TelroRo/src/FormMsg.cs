/*
 * Keeps a fixed-size, topmost dialog with no control box on screen until a shared flag says to
 * close. Closing comes from the form's own timer, which checks that flag every 100 ms.
 */
namespace TelroRo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// "Please wait" message, shown on its own thread by FormMain.MsgThread. It shows
    /// CMsgGlobal.m_strMsg and closes itself once CMsgGlobal.m_bClose is set.
    /// </summary>
    public class FormMsg : Form
    {
        private IContainer components;
        private Label labelMsg;
        private Timer timerPoll;

        public FormMsg()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void FormMsg_Load(object sender, EventArgs e)
        {
            this.labelMsg.Text = CMsgGlobal.m_strMsg;
            // The timer starts only here, after the label is filled. The text is read once, so
            // later changes to CMsgGlobal.m_strMsg are not shown.
            this.timerPoll.Enabled = true;
        }

        private void timerPoll_Tick(object sender, EventArgs e)
        {
            if (CMsgGlobal.m_bClose)
            {
                this.timerPoll.Enabled = false;
                base.Close();
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelMsg = new Label();
            this.timerPoll = new Timer(this.components);
            base.SuspendLayout();
            this.labelMsg.Dock = DockStyle.Fill;
            this.labelMsg.Name = "labelMsg";
            this.labelMsg.TabIndex = 0;
            this.labelMsg.TextAlign = ContentAlignment.MiddleCenter;
            this.timerPoll.Interval = 100;
            this.timerPoll.Tick += new EventHandler(this.timerPoll_Tick);
            base.ClientSize = new Size(300, 80);
            base.ControlBox = false;
            base.Controls.Add(this.labelMsg);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "FormMsg";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            base.Load += new EventHandler(this.FormMsg_Load);
            base.ResumeLayout(false);
        }
    }
}
