/*
 * Gives one text box with OK and Cancel buttons set as the accept and cancel buttons, so Enter and
 * Escape close it with the matching DialogResult.
 */
namespace TelroRo
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for a name. The caller puts the current name in with SetFileName and reads the new one
    /// with GetFileName after OK.
    /// </summary>
    public class FormRename : Form
    {
        private TextBox textBoxName;
        private Button buttonOK;
        private Button buttonCancel;

        public FormRename()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so a translated title under key "13" replaces the
            // default "Rename"; without that key the default stays.
            if (CLangGlobal.m_dictLanguage.ContainsKey("13"))
            {
                this.Text = CLangGlobal.m_dictLanguage["13"];
            }
        }

        public void SetFileName(string strName)
        {
            this.textBoxName.Text = strName;
        }

        public string GetFileName()
        {
            return this.textBoxName.Text;
        }

        private void InitializeComponent()
        {
            this.textBoxName = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            base.SuspendLayout();
            this.textBoxName.Location = new Point(12, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new Size(300, 22);
            this.textBoxName.TabIndex = 0;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(156, 44);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 26);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(237, 44);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            base.AcceptButton = this.buttonOK;
            base.CancelButton = this.buttonCancel;
            base.ClientSize = new Size(324, 82);
            base.Controls.Add(this.textBoxName);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.buttonCancel);
            this.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormRename";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rename";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
