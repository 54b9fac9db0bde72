using System;
using System.Reflection;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Start-up picture with the program's name and version. It closes itself after two seconds
    /// or on a click.
    /// </summary>
    public partial class SplashForm : Form
    {
        public SplashForm()
        {
            InitializeComponent();
            lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private void tmrClose_Tick(object sender, EventArgs e)
        {
            tmrClose.Enabled = false;
            Close();
        }

        private void SplashForm_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
