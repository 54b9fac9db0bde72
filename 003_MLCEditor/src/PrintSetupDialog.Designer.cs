namespace MLCEditor
{
    partial class PrintSetupDialog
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
            this.components = new System.ComponentModel.Container();
            this.pdPrint = new System.Drawing.Printing.PrintDocument();
            this.pdgPrintSetup = new System.Windows.Forms.PrintDialog();
            this.ppdPrintPreview = new System.Windows.Forms.PrintPreviewDialog();
            this.lblFrom = new System.Windows.Forms.Label();
            this.nudFrom = new System.Windows.Forms.NumericUpDown();
            this.lblTo = new System.Windows.Forms.Label();
            this.nudTo = new System.Windows.Forms.NumericUpDown();
            this.chkHeader = new System.Windows.Forms.CheckBox();
            this.btnPageSetup = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTo)).BeginInit();
            this.SuspendLayout();
            // 
            // pdPrint
            // 
            this.pdPrint.DocumentName = "Ladder";
            this.pdPrint.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.pdPrint_BeginPrint);
            this.pdPrint.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.pdPrint_EndPrint);
            this.pdPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.pdPrint_PrintPage);
            // 
            // pdgPrintSetup
            // 
            this.pdgPrintSetup.Document = this.pdPrint;
            this.pdgPrintSetup.UseEXDialog = true;
            // 
            // ppdPrintPreview
            // 
            this.ppdPrintPreview.ClientSize = new System.Drawing.Size(800, 600);
            this.ppdPrintPreview.Document = this.pdPrint;
            this.ppdPrintPreview.Name = "ppdPrintPreview";
            this.ppdPrintPreview.Text = "Print Preview";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(12, 15);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Text = "Rows from:";
            // 
            // nudFrom
            // 
            this.nudFrom.Location = new System.Drawing.Point(90, 12);
            this.nudFrom.Name = "nudFrom";
            this.nudFrom.Size = new System.Drawing.Size(70, 20);
            this.nudFrom.TabIndex = 0;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(170, 15);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "to:";
            // 
            // nudTo
            // 
            this.nudTo.Location = new System.Drawing.Point(196, 12);
            this.nudTo.Name = "nudTo";
            this.nudTo.Size = new System.Drawing.Size(70, 20);
            this.nudTo.TabIndex = 1;
            // 
            // chkHeader
            // 
            this.chkHeader.AutoSize = true;
            this.chkHeader.Checked = true;
            this.chkHeader.Location = new System.Drawing.Point(12, 44);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.TabIndex = 2;
            this.chkHeader.Text = "Title and page numbers";
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Location = new System.Drawing.Point(12, 76);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(90, 23);
            this.btnPageSetup.TabIndex = 3;
            this.btnPageSetup.Text = "Page Setup...";
            this.btnPageSetup.UseVisualStyleBackColor = true;
            this.btnPageSetup.Click += new System.EventHandler(this.btnPageSetup_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.Location = new System.Drawing.Point(108, 76);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 23);
            this.btnPreview.TabIndex = 4;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(189, 76);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Print...";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(270, 76);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // PrintSetupDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(357, 111);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.nudFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.nudTo);
            this.Controls.Add(this.chkHeader);
            this.Controls.Add(this.btnPageSetup);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintSetupDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print";
            ((System.ComponentModel.ISupportInitialize)(this.nudFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Drawing.Printing.PrintDocument pdPrint;
        private System.Windows.Forms.PrintDialog pdgPrintSetup;
        private System.Windows.Forms.PrintPreviewDialog ppdPrintPreview;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.NumericUpDown nudFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.NumericUpDown nudTo;
        private System.Windows.Forms.CheckBox chkHeader;
        private System.Windows.Forms.Button btnPageSetup;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnClose;
    }
}
