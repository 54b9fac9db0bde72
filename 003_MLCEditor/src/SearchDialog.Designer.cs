namespace MLCEditor
{
    partial class SearchDialog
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpFind = new System.Windows.Forms.TabPage();
            this.tpReplace = new System.Windows.Forms.TabPage();
            this.rbDevice = new System.Windows.Forms.RadioButton();
            this.tbFind = new System.Windows.Forms.TextBox();
            this.lblElement = new System.Windows.Forms.Label();
            this.cbElement = new System.Windows.Forms.ComboBox();
            this.rbInstruction = new System.Windows.Forms.RadioButton();
            this.cbInstruction = new System.Windows.Forms.ComboBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.lblRepFind = new System.Windows.Forms.Label();
            this.tbRepFind = new System.Windows.Forms.TextBox();
            this.lblRepWith = new System.Windows.Forms.Label();
            this.tbRepWith = new System.Windows.Forms.TextBox();
            this.btnRepFind = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.gbDirection = new System.Windows.Forms.GroupBox();
            this.rbUp = new System.Windows.Forms.RadioButton();
            this.rbDown = new System.Windows.Forms.RadioButton();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpFind.SuspendLayout();
            this.tpReplace.SuspendLayout();
            this.gbDirection.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpFind);
            this.tabControl1.Controls.Add(this.tpReplace);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(384, 140);
            this.tabControl1.TabIndex = 0;
            // 
            // tpFind
            // 
            this.tpFind.Controls.Add(this.rbDevice);
            this.tpFind.Controls.Add(this.tbFind);
            this.tpFind.Controls.Add(this.lblElement);
            this.tpFind.Controls.Add(this.cbElement);
            this.tpFind.Controls.Add(this.rbInstruction);
            this.tpFind.Controls.Add(this.cbInstruction);
            this.tpFind.Controls.Add(this.btnFind);
            this.tpFind.Name = "tpFind";
            this.tpFind.Text = "Find";
            this.tpFind.UseVisualStyleBackColor = true;
            // 
            // rbDevice
            // 
            this.rbDevice.AutoSize = true;
            this.rbDevice.Checked = true;
            this.rbDevice.Location = new System.Drawing.Point(8, 12);
            this.rbDevice.Name = "rbDevice";
            this.rbDevice.TabIndex = 0;
            this.rbDevice.TabStop = true;
            this.rbDevice.Text = "Device / symbol:";
            // 
            // tbFind
            // 
            this.tbFind.Location = new System.Drawing.Point(130, 10);
            this.tbFind.Name = "tbFind";
            this.tbFind.Size = new System.Drawing.Size(150, 20);
            this.tbFind.TabIndex = 1;
            // 
            // lblElement
            // 
            this.lblElement.AutoSize = true;
            this.lblElement.Location = new System.Drawing.Point(26, 42);
            this.lblElement.Name = "lblElement";
            this.lblElement.Text = "In:";
            // 
            // cbElement
            // 
            this.cbElement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbElement.Items.AddRange(new object[] {
                "Any element", "Contact (a)", "Contact (b)", "Rising edge contact", "Falling edge contact", "Output coil", "Instruction operand" });
            this.cbElement.Location = new System.Drawing.Point(130, 39);
            this.cbElement.Name = "cbElement";
            this.cbElement.Size = new System.Drawing.Size(150, 21);
            this.cbElement.TabIndex = 2;
            // 
            // rbInstruction
            // 
            this.rbInstruction.AutoSize = true;
            this.rbInstruction.Location = new System.Drawing.Point(8, 72);
            this.rbInstruction.Name = "rbInstruction";
            this.rbInstruction.TabIndex = 3;
            this.rbInstruction.Text = "Instruction:";
            // 
            // cbInstruction
            // 
            this.cbInstruction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInstruction.Location = new System.Drawing.Point(130, 70);
            this.cbInstruction.Name = "cbInstruction";
            this.cbInstruction.Size = new System.Drawing.Size(150, 21);
            this.cbInstruction.TabIndex = 4;
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(290, 8);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(80, 23);
            this.btnFind.TabIndex = 5;
            this.btnFind.Text = "Find Next";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // tpReplace
            // 
            this.tpReplace.Controls.Add(this.lblRepFind);
            this.tpReplace.Controls.Add(this.tbRepFind);
            this.tpReplace.Controls.Add(this.lblRepWith);
            this.tpReplace.Controls.Add(this.tbRepWith);
            this.tpReplace.Controls.Add(this.btnRepFind);
            this.tpReplace.Controls.Add(this.btnReplace);
            this.tpReplace.Controls.Add(this.btnReplaceAll);
            this.tpReplace.Name = "tpReplace";
            this.tpReplace.Text = "Replace";
            this.tpReplace.UseVisualStyleBackColor = true;
            // 
            // lblRepFind
            // 
            this.lblRepFind.AutoSize = true;
            this.lblRepFind.Location = new System.Drawing.Point(8, 13);
            this.lblRepFind.Name = "lblRepFind";
            this.lblRepFind.Text = "Device / symbol:";
            // 
            // tbRepFind
            // 
            this.tbRepFind.Location = new System.Drawing.Point(130, 10);
            this.tbRepFind.Name = "tbRepFind";
            this.tbRepFind.Size = new System.Drawing.Size(150, 20);
            this.tbRepFind.TabIndex = 0;
            // 
            // lblRepWith
            // 
            this.lblRepWith.AutoSize = true;
            this.lblRepWith.Location = new System.Drawing.Point(8, 42);
            this.lblRepWith.Name = "lblRepWith";
            this.lblRepWith.Text = "Replace with:";
            // 
            // tbRepWith
            // 
            this.tbRepWith.Location = new System.Drawing.Point(130, 39);
            this.tbRepWith.Name = "tbRepWith";
            this.tbRepWith.Size = new System.Drawing.Size(150, 20);
            this.tbRepWith.TabIndex = 1;
            // 
            // btnRepFind
            // 
            this.btnRepFind.Location = new System.Drawing.Point(290, 8);
            this.btnRepFind.Name = "btnRepFind";
            this.btnRepFind.Size = new System.Drawing.Size(80, 23);
            this.btnRepFind.TabIndex = 2;
            this.btnRepFind.Text = "Find Next";
            this.btnRepFind.UseVisualStyleBackColor = true;
            this.btnRepFind.Click += new System.EventHandler(this.btnRepFind_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Location = new System.Drawing.Point(290, 37);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(80, 23);
            this.btnReplace.TabIndex = 3;
            this.btnReplace.Text = "Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Location = new System.Drawing.Point(290, 66);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(80, 23);
            this.btnReplaceAll.TabIndex = 4;
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // gbDirection
            // 
            this.gbDirection.Controls.Add(this.rbUp);
            this.gbDirection.Controls.Add(this.rbDown);
            this.gbDirection.Location = new System.Drawing.Point(8, 152);
            this.gbDirection.Name = "gbDirection";
            this.gbDirection.Size = new System.Drawing.Size(180, 44);
            this.gbDirection.TabIndex = 1;
            this.gbDirection.TabStop = false;
            this.gbDirection.Text = "Direction";
            // 
            // rbUp
            // 
            this.rbUp.Location = new System.Drawing.Point(12, 16);
            this.rbUp.Size = new System.Drawing.Size(70, 22);
            this.rbUp.Name = "rbUp";
            this.rbUp.TabIndex = 0;
            this.rbUp.Text = "Up";
            // 
            // rbDown
            // 
            this.rbDown.Checked = true;
            this.rbDown.Location = new System.Drawing.Point(90, 16);
            this.rbDown.Size = new System.Drawing.Size(80, 22);
            this.rbDown.Name = "rbDown";
            this.rbDown.TabIndex = 1;
            this.rbDown.TabStop = true;
            this.rbDown.Text = "Down";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(312, 168);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // SearchDialog
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(400, 204);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.gbDirection);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SearchDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Find / Replace";
            this.tabControl1.ResumeLayout(false);
            this.tpFind.ResumeLayout(false);
            this.tpFind.PerformLayout();
            this.tpReplace.ResumeLayout(false);
            this.tpReplace.PerformLayout();
            this.gbDirection.ResumeLayout(false);
            this.gbDirection.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpFind;
        private System.Windows.Forms.TabPage tpReplace;
        private System.Windows.Forms.RadioButton rbDevice;
        private System.Windows.Forms.TextBox tbFind;
        private System.Windows.Forms.Label lblElement;
        private System.Windows.Forms.ComboBox cbElement;
        private System.Windows.Forms.RadioButton rbInstruction;
        private System.Windows.Forms.ComboBox cbInstruction;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lblRepFind;
        private System.Windows.Forms.TextBox tbRepFind;
        private System.Windows.Forms.Label lblRepWith;
        private System.Windows.Forms.TextBox tbRepWith;
        private System.Windows.Forms.Button btnRepFind;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Button btnReplaceAll;
        private System.Windows.Forms.GroupBox gbDirection;
        private System.Windows.Forms.RadioButton rbUp;
        private System.Windows.Forms.RadioButton rbDown;
        private System.Windows.Forms.Button btnClose;
    }
}
