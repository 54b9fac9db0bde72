using System;
using System.Windows.Forms;

namespace HugeTextEditor
{
    /// <summary>
    /// Find dialog. In line mode it returns the 1-based line to go to in m_nLine; otherwise the
    /// text to find in m_str. OK stays disabled while the text to find is empty.
    /// </summary>
    public partial class FormSearch : Form
    {
        public string m_str = "";
        public bool m_bSearchLine;
        public long m_nLine;
        public bool m_bIgnoreCase;

        public FormSearch()
        {
            InitializeComponent();
        }

        private void FormSearch_Load(object sender, EventArgs e)
        {
            textBoxFind.Text = m_str;
            UpdateState(sender, e);
        }

        private void UpdateState(object sender, EventArgs e)
        {
            textBoxFind.Enabled = !checkBoxLine.Checked;
            checkBoxIgnoreCase.Enabled = !checkBoxLine.Checked;
            numericUpDownLine.Enabled = checkBoxLine.Checked;
            buttonOK.Enabled = checkBoxLine.Checked || textBoxFind.Text.Length > 0;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_str = textBoxFind.Text;
            m_bSearchLine = checkBoxLine.Checked;
            m_nLine = (long)numericUpDownLine.Value;
            m_bIgnoreCase = checkBoxIgnoreCase.Checked;
        }
    }
}
