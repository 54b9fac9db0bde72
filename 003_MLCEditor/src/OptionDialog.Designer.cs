namespace MLCEditor
{
    partial class OptionDialog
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
            this.tpEdit = new System.Windows.Forms.TabPage();
            this.tpColor = new System.Windows.Forms.TabPage();
            this.tpOthers = new System.Windows.Forms.TabPage();
            this.lblZoom = new System.Windows.Forms.Label();
            this.cbZoom = new System.Windows.Forms.ComboBox();
            this.chkPromptComment = new System.Windows.Forms.CheckBox();
            this.chkMultiOutput = new System.Windows.Forms.CheckBox();
            this.chkCompileMessage = new System.Windows.Forms.CheckBox();
            this.chkTransferComment = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpEdit.SuspendLayout();
            this.tpOthers.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpEdit);
            this.tabControl1.Controls.Add(this.tpColor);
            this.tabControl1.Controls.Add(this.tpOthers);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(464, 226);
            this.tabControl1.TabIndex = 0;
            // 
            // tpEdit
            // 
            this.tpEdit.Controls.Add(this.lblZoom);
            this.tpEdit.Controls.Add(this.cbZoom);
            this.tpEdit.Controls.Add(this.chkPromptComment);
            this.tpEdit.Controls.Add(this.chkMultiOutput);
            this.tpEdit.Controls.Add(this.chkCompileMessage);
            this.tpEdit.Name = "tpEdit";
            this.tpEdit.Text = "MLC Edit";
            this.tpEdit.UseVisualStyleBackColor = true;
            // 
            // tpColor
            // 
            this.tpColor.Name = "tpColor";
            this.tpColor.Text = "Colors";
            this.tpColor.UseVisualStyleBackColor = true;
            // 
            // tpOthers
            // 
            this.tpOthers.Controls.Add(this.chkTransferComment);
            this.tpOthers.Name = "tpOthers";
            this.tpOthers.Text = "Others";
            this.tpOthers.UseVisualStyleBackColor = true;
            // 
            // lblZoom
            // 
            this.lblZoom.AutoSize = true;
            this.lblZoom.Location = new System.Drawing.Point(12, 17);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Text = "Ladder size:";
            // 
            // cbZoom
            // 
            this.cbZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZoom.Location = new System.Drawing.Point(120, 14);
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.Size = new System.Drawing.Size(100, 21);
            this.cbZoom.TabIndex = 0;
            // 
            // chkPromptComment
            // 
            this.chkPromptComment.AutoSize = true;
            this.chkPromptComment.Location = new System.Drawing.Point(12, 50);
            this.chkPromptComment.Name = "chkPromptComment";
            this.chkPromptComment.TabIndex = 1;
            this.chkPromptComment.Text = "Prompt for device comments after input";
            // 
            // chkMultiOutput
            // 
            this.chkMultiOutput.AutoSize = true;
            this.chkMultiOutput.Location = new System.Drawing.Point(12, 78);
            this.chkMultiOutput.Name = "chkMultiOutput";
            this.chkMultiOutput.TabIndex = 2;
            this.chkMultiOutput.Text = "Check devices with multiple outputs when compiling";
            // 
            // chkCompileMessage
            // 
            this.chkCompileMessage.AutoSize = true;
            this.chkCompileMessage.Location = new System.Drawing.Point(12, 106);
            this.chkCompileMessage.Name = "chkCompileMessage";
            this.chkCompileMessage.TabIndex = 3;
            this.chkCompileMessage.Text = "Show a message when compiling is complete";
            // 
            // chkTransferComment
            // 
            this.chkTransferComment.AutoSize = true;
            this.chkTransferComment.Location = new System.Drawing.Point(12, 17);
            this.chkTransferComment.Name = "chkTransferComment";
            this.chkTransferComment.TabIndex = 0;
            this.chkTransferComment.Text = "Transfer the ladder and comments with the program";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(316, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(397, 242);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // OptionDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 275);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.tabControl1.ResumeLayout(false);
            this.tpEdit.ResumeLayout(false);
            this.tpEdit.PerformLayout();
            this.tpOthers.ResumeLayout(false);
            this.tpOthers.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpEdit;
        private System.Windows.Forms.TabPage tpColor;
        private System.Windows.Forms.TabPage tpOthers;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.ComboBox cbZoom;
        private System.Windows.Forms.CheckBox chkPromptComment;
        private System.Windows.Forms.CheckBox chkMultiOutput;
        private System.Windows.Forms.CheckBox chkCompileMessage;
        private System.Windows.Forms.CheckBox chkTransferComment;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
