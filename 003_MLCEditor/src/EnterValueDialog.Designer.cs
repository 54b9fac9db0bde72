namespace MLCEditor
{
    partial class EnterValueDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblDevice = new System.Windows.Forms.Label();
            this.cbDeviceName = new System.Windows.Forms.ComboBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.tbValue = new System.Windows.Forms.TextBox();
            this.rb16Bit = new System.Windows.Forms.RadioButton();
            this.rb32Bit = new System.Windows.Forms.RadioButton();
            this.rbFloat = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new System.Drawing.Point(12, 15);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Text = "Device";
            // 
            // cbDeviceName
            // 
            this.cbDeviceName.Location = new System.Drawing.Point(100, 12);
            this.cbDeviceName.Name = "cbDeviceName";
            this.cbDeviceName.Size = new System.Drawing.Size(140, 21);
            this.cbDeviceName.TabIndex = 0;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(12, 45);
            this.lblValue.Name = "lblValue";
            this.lblValue.Text = "Value";
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(100, 42);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(140, 20);
            this.tbValue.TabIndex = 1;
            // 
            // rb16Bit
            // 
            this.rb16Bit.Checked = true;
            this.rb16Bit.Location = new System.Drawing.Point(12, 70);
            this.rb16Bit.Size = new System.Drawing.Size(72, 22);
            this.rb16Bit.Name = "rb16Bit";
            this.rb16Bit.TabIndex = 2;
            this.rb16Bit.TabStop = true;
            this.rb16Bit.Text = "16 bit";
            // 
            // rb32Bit
            // 
            this.rb32Bit.Location = new System.Drawing.Point(90, 70);
            this.rb32Bit.Size = new System.Drawing.Size(72, 22);
            this.rb32Bit.Name = "rb32Bit";
            this.rb32Bit.TabIndex = 3;
            this.rb32Bit.Text = "32 bit";
            // 
            // rbFloat
            // 
            this.rbFloat.Location = new System.Drawing.Point(168, 70);
            this.rbFloat.Size = new System.Drawing.Size(72, 22);
            this.rbFloat.Name = "rbFloat";
            this.rbFloat.TabIndex = 4;
            this.rbFloat.Text = "Float";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(84, 102);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 102);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // EnterValueDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(252, 137);
            this.Controls.Add(this.lblDevice);
            this.Controls.Add(this.cbDeviceName);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.rb16Bit);
            this.Controls.Add(this.rb32Bit);
            this.Controls.Add(this.rbFloat);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterValueDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Value";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDevice;
        public System.Windows.Forms.ComboBox cbDeviceName;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.RadioButton rb16Bit;
        private System.Windows.Forms.RadioButton rb32Bit;
        private System.Windows.Forms.RadioButton rbFloat;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
