namespace MLCEditor
{
    partial class DeviceSwapForm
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
            this.dgvSwap = new System.Windows.Forms.DataGridView();
            this.colDevice1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSymbol1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDevice2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSymbol2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSwap = new System.Windows.Forms.Button();
            this.lblDevice1 = new System.Windows.Forms.Label();
            this.tbDevice1 = new System.Windows.Forms.TextBox();
            this.lblDevice2 = new System.Windows.Forms.Label();
            this.tbDevice2 = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSwap)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvSwap
            // 
            this.dgvSwap.AllowUserToAddRows = false;
            this.dgvSwap.AllowUserToDeleteRows = false;
            this.dgvSwap.AllowUserToResizeRows = false;
            this.dgvSwap.ReadOnly = true;
            this.dgvSwap.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSwap.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSwap.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSwap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colDevice1, this.colSymbol1, this.colDevice2, this.colSymbol2 });
            this.dgvSwap.Location = new System.Drawing.Point(8, 40);
            this.dgvSwap.Name = "dgvSwap";
            this.dgvSwap.RowHeadersWidth = 24;
            this.dgvSwap.Size = new System.Drawing.Size(464, 188);
            this.dgvSwap.TabIndex = 0;
            // 
            // lblDevice1, tbDevice1, lblDevice2, tbDevice2
            // 
            this.lblDevice1.AutoSize = true;
            this.lblDevice1.Location = new System.Drawing.Point(8, 12);
            this.lblDevice1.Name = "lblDevice1";
            this.lblDevice1.Text = "Swap";
            this.tbDevice1.Location = new System.Drawing.Point(52, 9);
            this.tbDevice1.Name = "tbDevice1";
            this.tbDevice1.Size = new System.Drawing.Size(110, 20);
            this.tbDevice1.TabIndex = 3;
            this.lblDevice2.AutoSize = true;
            this.lblDevice2.Location = new System.Drawing.Point(170, 12);
            this.lblDevice2.Name = "lblDevice2";
            this.lblDevice2.Text = "with";
            this.tbDevice2.Location = new System.Drawing.Point(206, 9);
            this.tbDevice2.Name = "tbDevice2";
            this.tbDevice2.Size = new System.Drawing.Size(110, 20);
            this.tbDevice2.TabIndex = 4;
            this.tbDevice2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbDevice2_KeyDown);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(322, 7);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(70, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(398, 7);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(74, 23);
            this.btnRemove.TabIndex = 6;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // columns
            // 
            this.colDevice1.HeaderText = "Device";
            this.colDevice1.Name = "colDevice1";
            this.colDevice1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSymbol1.HeaderText = "Symbol";
            this.colSymbol1.Name = "colSymbol1";
            this.colSymbol1.ReadOnly = true;
            this.colSymbol1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colDevice2.HeaderText = "Swap with";
            this.colDevice2.Name = "colDevice2";
            this.colDevice2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colSymbol2.HeaderText = "Symbol";
            this.colSymbol2.Name = "colSymbol2";
            this.colSymbol2.ReadOnly = true;
            this.colSymbol2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnSwap
            // 
            this.btnSwap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSwap.Location = new System.Drawing.Point(316, 236);
            this.btnSwap.Name = "btnSwap";
            this.btnSwap.Size = new System.Drawing.Size(75, 23);
            this.btnSwap.TabIndex = 1;
            this.btnSwap.Text = "Swap";
            this.btnSwap.UseVisualStyleBackColor = true;
            this.btnSwap.Click += new System.EventHandler(this.btnSwap_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(397, 236);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // DeviceSwapForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 267);
            this.Controls.Add(this.lblDevice1);
            this.Controls.Add(this.tbDevice1);
            this.Controls.Add(this.lblDevice2);
            this.Controls.Add(this.tbDevice2);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.dgvSwap);
            this.Controls.Add(this.btnSwap);
            this.Controls.Add(this.btnClose);
            this.Name = "DeviceSwapForm";
            this.Text = "Device Swap by Symbol";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSwap)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvSwap;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDevice1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSymbol1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDevice2;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSymbol2;
        private System.Windows.Forms.Button btnSwap;
        private System.Windows.Forms.Label lblDevice1;
        private System.Windows.Forms.TextBox tbDevice1;
        private System.Windows.Forms.Label lblDevice2;
        private System.Windows.Forms.TextBox tbDevice2;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnClose;
    }
}
