/*
 * Asks which kind of compensation upload to run and answers through DialogResult. Import returns
 * Yes and "Import +" returns No, so callers branch on Yes/No, not OK. Load replaces the texts with
 * language keys 127 to 129 and applies GlobalParam.font.
 */
namespace ParamEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormUploadComp : Form
    {
        private IContainer components;
        private Label lblCompType;
        private Button btnCompType;
        private Button btnCompAdvType;

        public FormUploadComp()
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

        private void btnCompAdvType_Click(object sender, EventArgs e)
        {
            // No stands for the "Import +" choice, not a refusal; setting it closes the modal
            // dialog.
            base.DialogResult = DialogResult.No;
        }

        private void btnCompType_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Yes;
        }

        private void FormUploadComp_Load(object sender, EventArgs e)
        {
            this.lblCompType.Text = CLangGlobal.m_dictLanguage["127"];
            this.btnCompType.Text = CLangGlobal.m_dictLanguage["128"];
            this.btnCompAdvType.Text = CLangGlobal.m_dictLanguage["129"];
            this.Font = GlobalParam.font;
            foreach (Control control in this.Controls)
            {
                // Only direct children are set, which covers every control on this form.
                control.Font = this.Font;
            }
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormUploadComp));
            this.lblCompType = new Label();
            this.btnCompType = new Button();
            this.btnCompAdvType = new Button();
            base.SuspendLayout();
            this.lblCompType.AutoSize = true;
            this.lblCompType.Location = new Point(12, 0x16);
            this.lblCompType.Name = "lblCompType";
            this.lblCompType.Size = new Size(0xcd, 0x13);
            this.lblCompType.TabIndex = 1;
            this.lblCompType.Text = "Upload Compensation Type";
            this.btnCompType.Location = new Point(0x10, 0x3d);
            this.btnCompType.Name = "btnCompType";
            this.btnCompType.Size = new Size(100, 40);
            this.btnCompType.TabIndex = 6;
            this.btnCompType.Text = "Import";
            this.btnCompType.UseVisualStyleBackColor = true;
            this.btnCompType.Click += new EventHandler(this.btnCompType_Click);
            this.btnCompAdvType.Location = new Point(0x9f, 0x3d);
            this.btnCompAdvType.Name = "btnCompAdvType";
            this.btnCompAdvType.Size = new Size(100, 40);
            this.btnCompAdvType.TabIndex = 7;
            this.btnCompAdvType.Text = "Import +";
            this.btnCompAdvType.UseVisualStyleBackColor = true;
            this.btnCompAdvType.Click += new EventHandler(this.btnCompAdvType_Click);
            base.AutoScaleDimensions = new SizeF(9f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x11b, 0x7d);
            base.Controls.Add(this.btnCompAdvType);
            base.Controls.Add(this.btnCompType);
            base.Controls.Add(this.lblCompType);
            this.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Margin = new Padding(4, 5, 4, 5);
            base.Name = "FormUploadComp";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Upload Compensation";
            base.Load += new EventHandler(this.FormUploadComp_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
