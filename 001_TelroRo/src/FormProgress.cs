/*
 * Shows a marquee bar, which animates without any progress value, next to a Cancel button. The
 * form closes in one of two ways: its 100 ms timer finds the shared close flag set, or Cancel
 * raises the shared break flag and closes at once. The timer is enabled in InitializeComponent, so
 * polling starts at construction.
 */
namespace TelroRo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Transfer progress, shown on its own thread by FormMain.ProgressThread. It closes
    /// itself once CProgressGlobal.m_bClose is set; Cancel sets CProgressGlobal.m_bBreak, which
    /// the transfer loops check.
    /// </summary>
    public class FormProgress : Form
    {
        private IContainer components;
        private ProgressBar progressBar;
        private Button buttonCancel;
        private Timer timerPoll;

        public FormProgress()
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

        private void timerPoll_Tick(object sender, EventArgs e)
        {
            if (CProgressGlobal.m_bClose)
            {
                this.timerPoll.Enabled = false;
                base.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CProgressGlobal.m_bBreak = true;
            // The timer is stopped before Close so no further ticks run against the closing form.
            this.timerPoll.Enabled = false;
            base.Close();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.progressBar = new ProgressBar();
            this.buttonCancel = new Button();
            this.timerPoll = new Timer(this.components);
            base.SuspendLayout();
            this.progressBar.Location = new Point(12, 12);
            this.progressBar.MarqueeAnimationSpeed = 50;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(300, 22);
            this.progressBar.Style = ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 0;
            this.buttonCancel.Location = new Point(237, 44);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.timerPoll.Enabled = true;
            this.timerPoll.Interval = 100;
            this.timerPoll.Tick += new EventHandler(this.timerPoll_Tick);
            base.ClientSize = new Size(324, 82);
            base.ControlBox = false;
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.buttonCancel);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "FormProgress";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.TopMost = true;
            base.ResumeLayout(false);
        }
    }
}
