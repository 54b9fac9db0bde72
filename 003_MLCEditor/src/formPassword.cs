using System;
using System.Windows.Forms;

namespace MLCEditor
{
    /// <summary>
    /// Asks for the controller password when the controller refuses the write permission. The
    /// password typed is in Password once the dialog closes with OK.
    /// </summary>
    public partial class formPassword : Form
    {
        public formPassword()
        {
            InitializeComponent();
        }

        public string Password
        {
            get { return tbPassword.Text; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
