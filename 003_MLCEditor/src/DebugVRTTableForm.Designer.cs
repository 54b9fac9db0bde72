namespace MLCEditor
{
    partial class DebugVRTTableForm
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
            this.dgvTable = new System.Windows.Forms.DataGridView();
            this.colLadNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInstNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colKind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValues = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnRefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvTable
            // 
            this.dgvTable.AllowUserToAddRows = false;
            this.dgvTable.AllowUserToDeleteRows = false;
            this.dgvTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colLadNum, this.colInstNum, this.colKind, this.colCount, this.colValues });
            this.dgvTable.Location = new System.Drawing.Point(8, 8);
            this.dgvTable.Name = "dgvTable";
            this.dgvTable.ReadOnly = true;
            this.dgvTable.RowHeadersVisible = false;
            this.dgvTable.Size = new System.Drawing.Size(584, 320);
            this.dgvTable.TabIndex = 0;
            // 
            // columns
            // 
            this.colLadNum.HeaderText = "Ladder row";
            this.colLadNum.Name = "colLadNum";
            this.colLadNum.Width = 80;
            this.colInstNum.HeaderText = "Inst. row";
            this.colInstNum.Name = "colInstNum";
            this.colInstNum.Width = 70;
            this.colKind.HeaderText = "Kind";
            this.colKind.Name = "colKind";
            this.colKind.Width = 50;
            this.colCount.HeaderText = "Size";
            this.colCount.Name = "colCount";
            this.colCount.Width = 50;
            this.colValues.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colValues.HeaderText = "Values";
            this.colValues.Name = "colValues";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(517, 336);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // DebugVRTTableForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 367);
            this.Controls.Add(this.dgvTable);
            this.Controls.Add(this.btnRefresh);
            this.Name = "DebugVRTTableForm";
            this.Text = "VRT Tables";
            ((System.ComponentModel.ISupportInitialize)(this.dgvTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvTable;
        private System.Windows.Forms.DataGridViewTextBoxColumn colLadNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInstNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn colKind;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValues;
        private System.Windows.Forms.Button btnRefresh;
    }
}
