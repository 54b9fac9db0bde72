using System;
using System.Windows.Forms;

namespace HugeTextEditor
{
    /// <summary>
    /// Replace dialog: m_str is replaced by m_strNew. "Replace all" returns OK with
    /// m_bReplaceAll set. Both buttons stay disabled while the text to find is empty.
    /// </summary>
    public partial class FormReplace : Form
    {
        public string m_str = "";
        public string m_strNew = "";
        public bool m_bIgnoreCase;
        public bool m_bReplaceAll;

        public FormReplace()
        {
            InitializeComponent();
            UpdateState(this, EventArgs.Empty);
        }

        private void UpdateState(object sender, EventArgs e)
        {
            buttonReplace.Enabled = textBoxFind.Text.Length > 0;
            buttonReplaceAll.Enabled = textBoxFind.Text.Length > 0;
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            m_str = textBoxFind.Text;
            m_strNew = textBoxNew.Text;
            m_bIgnoreCase = checkBoxIgnoreCase.Checked;
            m_bReplaceAll = (sender == buttonReplaceAll);
        }
    }
}
