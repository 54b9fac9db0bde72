namespace MLCEditor
{
    partial class SubroutineDialog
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
            this.lblLabel = new System.Windows.Forms.Label();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblAuthor = new System.Windows.Forms.Label();
            this.lblMachine = new System.Windows.Forms.Label();
            this.tbLabel = new System.Windows.Forms.TextBox();
            this.tbComment = new System.Windows.Forms.TextBox();
            this.tbVersion = new System.Windows.Forms.TextBox();
            this.tbAuthor = new System.Windows.Forms.TextBox();
            this.tbMachine = new System.Windows.Forms.TextBox();
            this.chkWriteVersion = new System.Windows.Forms.CheckBox();
            this.chkOverDevCmt = new System.Windows.Forms.CheckBox();
            this.chkOverRowCmt = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(12, 15);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Text = "Label:";
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(12, 43);
            this.lblComment.Name = "lblComment";
            this.lblComment.Text = "Comment:";
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(12, 71);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Text = "Version:";
            this.lblAuthor.AutoSize = true;
            this.lblAuthor.Location = new System.Drawing.Point(12, 99);
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.Text = "Author:";
            this.lblMachine.AutoSize = true;
            this.lblMachine.Location = new System.Drawing.Point(12, 127);
            this.lblMachine.Name = "lblMachine";
            this.lblMachine.Text = "Machine:";
            // 
            // tbLabel
            // 
            this.tbLabel.Location = new System.Drawing.Point(90, 12);
            this.tbLabel.Name = "tbLabel";
            this.tbLabel.Size = new System.Drawing.Size(100, 20);
            this.tbLabel.TabIndex = 0;
            // 
            // tbComment
            // 
            this.tbComment.Location = new System.Drawing.Point(90, 40);
            this.tbComment.Name = "tbComment";
            this.tbComment.Size = new System.Drawing.Size(280, 20);
            this.tbComment.TabIndex = 1;
            // 
            // tbVersion
            // 
            this.tbVersion.Location = new System.Drawing.Point(90, 68);
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Size = new System.Drawing.Size(280, 20);
            this.tbVersion.TabIndex = 2;
            // 
            // tbAuthor
            // 
            this.tbAuthor.Location = new System.Drawing.Point(90, 96);
            this.tbAuthor.Name = "tbAuthor";
            this.tbAuthor.Size = new System.Drawing.Size(280, 20);
            this.tbAuthor.TabIndex = 3;
            // 
            // tbMachine
            // 
            this.tbMachine.Location = new System.Drawing.Point(90, 124);
            this.tbMachine.Name = "tbMachine";
            this.tbMachine.ReadOnly = true;
            this.tbMachine.Size = new System.Drawing.Size(180, 20);
            this.tbMachine.TabIndex = 4;
            // 
            // chkWriteVersion
            // 
            this.chkWriteVersion.AutoSize = true;
            this.chkWriteVersion.Checked = true;
            this.chkWriteVersion.Location = new System.Drawing.Point(12, 156);
            this.chkWriteVersion.Name = "chkWriteVersion";
            this.chkWriteVersion.TabIndex = 5;
            this.chkWriteVersion.Text = "Keep the version and author row";
            // 
            // chkOverDevCmt
            // 
            this.chkOverDevCmt.AutoSize = true;
            this.chkOverDevCmt.Checked = true;
            this.chkOverDevCmt.Location = new System.Drawing.Point(12, 180);
            this.chkOverDevCmt.Name = "chkOverDevCmt";
            this.chkOverDevCmt.TabIndex = 6;
            this.chkOverDevCmt.Text = "Overwrite device comments and symbols";
            // 
            // chkOverRowCmt
            // 
            this.chkOverRowCmt.AutoSize = true;
            this.chkOverRowCmt.Checked = true;
            this.chkOverRowCmt.Location = new System.Drawing.Point(12, 204);
            this.chkOverRowCmt.Name = "chkOverRowCmt";
            this.chkOverRowCmt.TabIndex = 7;
            this.chkOverRowCmt.Text = "Overwrite row comments";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(214, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SubroutineDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 267);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblAuthor);
            this.Controls.Add(this.lblMachine);
            this.Controls.Add(this.tbLabel);
            this.Controls.Add(this.tbComment);
            this.Controls.Add(this.tbVersion);
            this.Controls.Add(this.tbAuthor);
            this.Controls.Add(this.tbMachine);
            this.Controls.Add(this.chkWriteVersion);
            this.Controls.Add(this.chkOverDevCmt);
            this.Controls.Add(this.chkOverRowCmt);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubroutineDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.SubroutineDialog_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.Label lblMachine;
        private System.Windows.Forms.TextBox tbLabel;
        private System.Windows.Forms.TextBox tbComment;
        private System.Windows.Forms.TextBox tbVersion;
        private System.Windows.Forms.TextBox tbAuthor;
        private System.Windows.Forms.TextBox tbMachine;
        private System.Windows.Forms.CheckBox chkWriteVersion;
        private System.Windows.Forms.CheckBox chkOverDevCmt;
        private System.Windows.Forms.CheckBox chkOverRowCmt;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
