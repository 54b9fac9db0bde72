/*
 * Shows a topmost, centered window with the program's version. It closes on Escape, on its own
 * after m_nTimeOut milliseconds when that is nonzero, or by the user, and fades out before it
 * goes. The caption is "About" until the language table has entries, then comes from its key "4".
 */
namespace TelroRo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormAbout : Form
    {
        private IContainer components;
        /// <summary>
        /// Read only in Load, so it must be set before the window is shown; zero means no automatic
        /// close.
        /// </summary>
        public int m_nTimeOut;
        private PictureBox pictureBox1;
        private Timer timerOut;
        private Label labelAbout;

        public FormAbout()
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

        private void FormAbout_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Dividing opacity by 1.5 five times with 50 ms pauses takes 1.0 to about 0.13 in
            // roughly a quarter second; Update repaints each step at once.
            for (int i = 0; i < 5; i++)
            {
                base.Opacity /= 1.5;
                this.Invalidate();
                this.Update();
                System.Threading.Thread.Sleep(50);
            }
        }

        private void FormAbout_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                base.Close();
            }
        }

        private void FormAbout_Load(object sender, EventArgs e)
        {
            if (CLangGlobal.m_dictLanguage.Count == 0)
            {
                this.Text = "About";
            }
            else
            {
                this.Text = CLangGlobal.m_dictLanguage["4"];
            }
            if (this.m_nTimeOut != 0)
            {
                this.timerOut.Interval = this.m_nTimeOut;
                this.timerOut.Enabled = true;
            }
            // The version of this program's own assembly, four parts, whichever program hosts it.
            string[] strVersion = typeof(FormAbout).Assembly.GetName().Version.ToString().Split(new char[] { '.' });
            if (strVersion[3] != "0")
            {
                this.labelAbout.Text = "Version: " + strVersion[0] + "." + strVersion[1] + strVersion[2] + "." + strVersion[3] + "(Test)";
            }
            else
            {
                this.labelAbout.Text = "Version: " + strVersion[0] + "." + strVersion[1] + strVersion[2];
            }
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.pictureBox1 = new PictureBox();
            this.timerOut = new Timer(this.components);
            this.labelAbout = new Label();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.pictureBox1.Dock = DockStyle.Fill;
            // Blank placeholder picture.
            this.pictureBox1.Image = new Bitmap(0x1aa, 0x122);
            this.pictureBox1.Location = new Point(0, 0);
            this.pictureBox1.Margin = new Padding(3, 4, 3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x1aa, 0x122);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.timerOut.Tick += new EventHandler(this.timerOut_Tick);
            this.labelAbout.AutoSize = true;
            this.labelAbout.BackColor = Color.White;
            this.labelAbout.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelAbout.Location = new Point(11, 0x10f);
            this.labelAbout.Margin = new Padding(2, 0, 2, 0);
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.Size = new Size(0x29, 14);
            this.labelAbout.TabIndex = 1;
            this.labelAbout.Text = "About";
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1aa, 0x122);
            base.Controls.Add(this.labelAbout);
            base.Controls.Add(this.pictureBox1);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Margin = new Padding(3, 4, 3, 4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAbout";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            base.TopMost = true;
            base.FormClosing += new FormClosingEventHandler(this.FormAbout_FormClosing);
            base.Load += new EventHandler(this.FormAbout_Load);
            base.KeyDown += new KeyEventHandler(this.FormAbout_KeyDown);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void timerOut_Tick(object sender, EventArgs e)
        {
            this.timerOut.Enabled = false;
            base.Close();
        }
    }
}
