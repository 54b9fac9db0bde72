namespace ParamEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormOptions : Form
    {
        public int m_CurLanSel;
        private IContainer components;
        private Button buttonOK;
        private Button buttonCancel;
        private ComboBox comboBoxLanguage;
        private Label labelLang;
        private Label labelFontName;
        private ComboBox comboBoxFontName;
        private ComboBox comboBoxFontSize;
        private Label labelFontSize;
        private Label labelPreviewFont;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormOptions));
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.comboBoxLanguage = new ComboBox();
            this.labelLang = new Label();
            this.labelFontName = new Label();
            this.comboBoxFontName = new ComboBox();
            this.comboBoxFontSize = new ComboBox();
            this.labelFontSize = new Label();
            this.labelPreviewFont = new Label();
            base.SuspendLayout();
            this.buttonOK.Location = new Point(0x10, 0xea);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x7d, 0x24);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.button1_Click);
            this.buttonCancel.Location = new Point(0xb0, 0xea);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x7d, 0x24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.button2_Click);
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Location = new Point(0x10, 0x29);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new Size(0xf2, 0x1b);
            this.comboBoxLanguage.TabIndex = 2;
            this.labelLang.AutoSize = true;
            this.labelLang.Location = new Point(12, 9);
            this.labelLang.Name = "labelLang";
            this.labelLang.Size = new Size(0x29, 0x13);
            this.labelLang.TabIndex = 3;
            this.labelLang.Text = "語言";
            this.labelFontName.AutoSize = true;
            this.labelFontName.Location = new Point(12, 0x52);
            this.labelFontName.Name = "labelFontName";
            this.labelFontName.Size = new Size(0x49, 0x13);
            this.labelFontName.TabIndex = 4;
            this.labelFontName.Text = "字型名稱";
            this.comboBoxFontName.FormattingEnabled = true;
            this.comboBoxFontName.Location = new Point(0x10, 0x75);
            this.comboBoxFontName.Name = "comboBoxFontName";
            this.comboBoxFontName.Size = new Size(0x8e, 0x1b);
            this.comboBoxFontName.TabIndex = 5;
            this.comboBoxFontName.SelectedIndexChanged += new EventHandler(this.comboBoxFontName_SelectedIndexChanged);
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.Items.AddRange(new object[] { "8", "9", "10", "11", "12" });
            this.comboBoxFontSize.Location = new Point(0x10, 0xbd);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new Size(0x8e, 0x1b);
            this.comboBoxFontSize.TabIndex = 7;
            this.comboBoxFontSize.SelectedIndexChanged += new EventHandler(this.comboBoxFontSize_SelectedIndexChanged);
            this.labelFontSize.AutoSize = true;
            this.labelFontSize.Location = new Point(12, 0x9d);
            this.labelFontSize.Name = "labelFontSize";
            this.labelFontSize.Size = new Size(0x49, 0x13);
            this.labelFontSize.TabIndex = 6;
            this.labelFontSize.Text = "字型大小";
            this.labelPreviewFont.BorderStyle = BorderStyle.FixedSingle;
            this.labelPreviewFont.Location = new Point(0xbf, 0x75);
            this.labelPreviewFont.Name = "labelPreviewFont";
            this.labelPreviewFont.Size = new Size(0x5e, 0x63);
            this.labelPreviewFont.TabIndex = 8;
            this.labelPreviewFont.Text = "AaYyZz";
            this.labelPreviewFont.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleDimensions = new SizeF(9f, 19f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x139, 0x11a);
            base.Controls.Add(this.labelPreviewFont);
            base.Controls.Add(this.comboBoxFontSize);
            base.Controls.Add(this.labelFontSize);
            base.Controls.Add(this.comboBoxFontName);
            base.Controls.Add(this.labelFontName);
            base.Controls.Add(this.labelLang);
            base.Controls.Add(this.comboBoxLanguage);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Margin = new Padding(4, 5, 4, 5);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormOptions";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            base.TopMost = true;
            base.Load += new EventHandler(this.FormOptions_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
