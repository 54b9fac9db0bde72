using System;
using System.Windows.Forms;

namespace HugeTextEditor
{
    /// <summary>
    /// About box: the program name and version.
    /// </summary>
    public partial class FormAbout : Form
    {
        public FormAbout()
        {
            InitializeComponent();
            labelAbout.Text = Application.ProductName + "\r\nVersion: " + Application.ProductVersion;
        }
    }
}
