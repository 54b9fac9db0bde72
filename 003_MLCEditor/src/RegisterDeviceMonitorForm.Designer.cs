namespace MLCEditor
{
    partial class RegisterDeviceMonitorForm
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
            this.lblType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lblStart = new System.Windows.Forms.Label();
            this.nudStart = new System.Windows.Forms.NumericUpDown();
            this.dgvReg = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReg)).BeginInit();
            this.SuspendLayout();
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(8, 11);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Device:";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.Location = new System.Drawing.Point(60, 8);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(60, 21);
            this.cbType.TabIndex = 0;
            this.cbType.SelectedIndexChanged += new System.EventHandler(this.Type_Changed);
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(136, 11);
            this.lblStart.Name = "lblStart";
            this.lblStart.Text = "Start:";
            // 
            // nudStart
            // 
            this.nudStart.Increment = new decimal(new int[] { 8, 0, 0, 0 });
            this.nudStart.Location = new System.Drawing.Point(180, 8);
            this.nudStart.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(80, 20);
            this.nudStart.TabIndex = 1;
            this.nudStart.ValueChanged += new System.EventHandler(this.Range_Changed);
            // 
            // dgvReg
            // 
            this.dgvReg.AllowUserToAddRows = false;
            this.dgvReg.AllowUserToDeleteRows = false;
            this.dgvReg.AllowUserToResizeColumns = false;
            this.dgvReg.AllowUserToResizeRows = false;
            this.dgvReg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvReg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvReg.ColumnCount = 8;
            this.dgvReg.ColumnHeadersVisible = true;
            this.dgvReg.Location = new System.Drawing.Point(8, 36);
            this.dgvReg.Name = "dgvReg";
            this.dgvReg.ReadOnly = true;
            this.dgvReg.RowHeadersWidth = 70;
            this.dgvReg.Size = new System.Drawing.Size(544, 300);
            this.dgvReg.TabIndex = 2;
            for (int i = 0; i < 8; i++)
            {
                this.dgvReg.Columns[i].HeaderText = i.ToString();
                this.dgvReg.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
            // 
            // RegisterDeviceMonitorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 344);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.nudStart);
            this.Controls.Add(this.dgvReg);
            this.Name = "RegisterDeviceMonitorForm";
            this.Text = "Register Device Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RegisterDeviceMonitorForm_FormClosed);
            this.Load += new System.EventHandler(this.RegisterDeviceMonitorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.DataGridView dgvReg;
    }
}
