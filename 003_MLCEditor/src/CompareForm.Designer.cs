namespace MLCEditor
{
    partial class CompareForm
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

        private System.Windows.Forms.Button NewButton(string name, string text, int tabIndex, System.EventHandler click)
        {
            System.Windows.Forms.Button btn = new System.Windows.Forms.Button();
            btn.AutoSize = true;
            btn.Name = name;
            btn.TabIndex = tabIndex;
            btn.Text = text;
            btn.UseVisualStyleBackColor = true;
            btn.Click += click;
            return btn;
        }

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.FlowLayoutPanel();
            this.btnPrev = NewButton("btnPrev", "Previous", 0, new System.EventHandler(this.btnPrev_Click));
            this.btnNext = NewButton("btnNext", "Next", 1, new System.EventHandler(this.btnNext_Click));
            this.btnToRight = NewButton("btnToRight", "Copy to right >>", 2, new System.EventHandler(this.btnToRight_Click));
            this.btnToLeft = NewButton("btnToLeft", "<< Copy to left", 3, new System.EventHandler(this.btnToLeft_Click));
            this.btnUndo = NewButton("btnUndo", "Undo", 4, new System.EventHandler(this.btnUndo_Click));
            this.btnRedo = NewButton("btnRedo", "Redo", 5, new System.EventHandler(this.btnRedo_Click));
            this.btnSave = NewButton("btnSave", "Save", 6, new System.EventHandler(this.btnSave_Click));
            this.btnOpenLeft = NewButton("btnOpenLeft", "Open left", 7, new System.EventHandler(this.btnOpenLeft_Click));
            this.btnOpenRight = NewButton("btnOpenRight", "Open right", 8, new System.EventHandler(this.btnOpenRight_Click));
            this.btnClose = NewButton("btnClose", "Close", 9, new System.EventHandler(this.btnClose_Click));
            this.lblCount = new System.Windows.Forms.Label();
            this.lbClue = new System.Windows.Forms.ListBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblRight = new System.Windows.Forms.Label();
            this.viewLeft = new MLCEditor.CompareView();
            this.viewRight = new MLCEditor.CompareView();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.AutoSize = true;
            this.pnlTop.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.btnPrev, this.btnNext, this.btnToRight, this.btnToLeft, this.btnUndo, this.btnRedo,
                this.btnSave, this.btnOpenLeft, this.btnOpenRight, this.btnClose, this.lblCount });
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new System.Windows.Forms.Padding(4);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Margin = new System.Windows.Forms.Padding(12, 9, 3, 0);
            this.lblCount.Name = "lblCount";
            // 
            // lbClue
            // 
            this.lbClue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbClue.IntegralHeight = false;
            this.lbClue.Name = "lbClue";
            this.lbClue.Size = new System.Drawing.Size(200, 400);
            this.lbClue.TabIndex = 2;
            this.lbClue.SelectedIndexChanged += new System.EventHandler(this.lbClue_SelectedIndexChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.viewLeft);
            this.splitContainer1.Panel1.Controls.Add(this.lblLeft);
            this.splitContainer1.Panel2.Controls.Add(this.viewRight);
            this.splitContainer1.Panel2.Controls.Add(this.lblRight);
            this.splitContainer1.Size = new System.Drawing.Size(780, 500);
            this.splitContainer1.SplitterDistance = 390;
            this.splitContainer1.TabIndex = 1;
            // 
            // lblLeft
            // 
            this.lblLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(390, 20);
            this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRight
            // 
            this.lblRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblRight.Name = "lblRight";
            this.lblRight.Size = new System.Drawing.Size(386, 20);
            this.lblRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // viewLeft
            // 
            this.viewLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewLeft.Name = "viewLeft";
            this.viewLeft.TabIndex = 0;
            // 
            // viewRight
            // 
            this.viewRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewRight.Name = "viewRight";
            this.viewRight.TabIndex = 0;
            // 
            // CompareForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.lbClue);
            this.Controls.Add(this.pnlTop);
            this.MinimizeBox = false;
            this.Name = "CompareForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compare";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CompareForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CompareForm_FormClosed);
            this.Load += new System.EventHandler(this.CompareForm_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pnlTop;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnToRight;
        private System.Windows.Forms.Button btnToLeft;
        private System.Windows.Forms.Button btnUndo;
        private System.Windows.Forms.Button btnRedo;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnOpenLeft;
        private System.Windows.Forms.Button btnOpenRight;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.ListBox lbClue;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.Label lblRight;
        private MLCEditor.CompareView viewLeft;
        private MLCEditor.CompareView viewRight;
    }
}
