/*
 * Applies the shared font and localized captions when the form loads, then hands the typed text to
 * a global when OK is pressed.
 */
using System;
using System.Windows.Forms;

namespace ParamEditor
{
    /// <summary>
    /// Asks for the controller's password. OK keeps the entry in GlobalParam.m_strUserPWD.
    /// </summary>
    public partial class FormCheckPWD : Form
    {
        public FormCheckPWD()
        {
            InitializeComponent();
        }

        private void FormCheckPWD_Load(object sender, EventArgs e)
        {
            this.Font = GlobalParam.font;
            // Only the form's direct children get the font.
            foreach (Control control in this.Controls)
                control.Font = this.Font;
            // The indexer throws KeyNotFoundException if the language table lacks one of these
            // keys.
            this.Text = CLangGlobal.m_dictLanguage["130"];
            labelPWD.Text = CLangGlobal.m_dictLanguage["131"];
            buttonOK.Text = CLangGlobal.m_dictLanguage["70"];
            buttonCancel.Text = CLangGlobal.m_dictLanguage["71"];
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            GlobalParam.m_strUserPWD = textBoxPWD.Text;
            // Setting DialogResult closes a modal dialog, so the global is already set when
            // ShowDialog returns.
            DialogResult = DialogResult.OK;
        }
    }
}
