namespace MLCEditor
{
    partial class BitDeviceMonitorForm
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
            this.dgvBit = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBit)).BeginInit();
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
            this.nudStart.Increment = new decimal(new int[] { 16, 0, 0, 0 });
            this.nudStart.Location = new System.Drawing.Point(180, 8);
            this.nudStart.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.nudStart.Name = "nudStart";
            this.nudStart.Size = new System.Drawing.Size(80, 20);
            this.nudStart.TabIndex = 1;
            this.nudStart.ValueChanged += new System.EventHandler(this.Range_Changed);
            // 
            // dgvBit
            // 
            this.dgvBit.AllowUserToAddRows = false;
            this.dgvBit.AllowUserToDeleteRows = false;
            this.dgvBit.AllowUserToResizeColumns = false;
            this.dgvBit.AllowUserToResizeRows = false;
            this.dgvBit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvBit.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvBit.ColumnCount = 16;
            this.dgvBit.ColumnHeadersVisible = true;
            this.dgvBit.Location = new System.Drawing.Point(8, 36);
            this.dgvBit.Name = "dgvBit";
            this.dgvBit.ReadOnly = true;
            this.dgvBit.RowHeadersWidth = 70;
            this.dgvBit.Size = new System.Drawing.Size(544, 220);
            this.dgvBit.TabIndex = 2;
            for (int i = 0; i < 16; i++)
            {
                this.dgvBit.Columns[i].HeaderText = i.ToString();
                this.dgvBit.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            }
            // 
            // BitDeviceMonitorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 264);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.nudStart);
            this.Controls.Add(this.dgvBit);
            this.Name = "BitDeviceMonitorForm";
            this.Text = "Bit Device Monitor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BitDeviceMonitorForm_FormClosed);
            this.Load += new System.EventHandler(this.BitDeviceMonitorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.NumericUpDown nudStart;
        private System.Windows.Forms.DataGridView dgvBit;
    }
}
