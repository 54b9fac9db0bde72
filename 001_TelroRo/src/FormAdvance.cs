/*
 * A fixed, centered dialog whose caption follows the language table when it holds key "81". Its
 * single button both accepts and cancels, so Enter, Escape and a click all return OK.
 */
namespace TelroRo
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The "Advanced" dialog. Only its name and its caller are known, so it is the plainest
    /// dialog: a caption and a button that closes it.
    /// </summary>
    public class FormAdvance : Form
    {
        private Button buttonOK;

        public FormAdvance()
        {
            this.InitializeComponent();
            if (CLangGlobal.m_dictLanguage.ContainsKey("81"))
            {
                this.Text = CLangGlobal.m_dictLanguage["81"];
            }
        }

        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            base.SuspendLayout();
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(237, 44);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 26);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonOK;
            base.ClientSize = new Size(324, 82);
            base.Controls.Add(this.buttonOK);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormAdvance";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Advanced";
            base.ResumeLayout(false);
        }
    }
}
