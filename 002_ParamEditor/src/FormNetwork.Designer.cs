using System;
using CNCNetLib;
using System.Windows.Forms;

namespace ParamEditor
{
    public partial class FormNetwork : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblLocalIP;
        private Label lblCNCIP;
        private ComboBox cbLocalIP;
        private ComboBox cbCNCIP;
        private Button btnSearchCNC;
        private Button btnUpload;
        private Button btnDownload;
        private Button btnCancel;
        private CheckBox cbWithServo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNetwork));
            this.lblLocalIP = new System.Windows.Forms.Label();
            this.lblCNCIP = new System.Windows.Forms.Label();
            this.cbLocalIP = new System.Windows.Forms.ComboBox();
            this.cbCNCIP = new System.Windows.Forms.ComboBox();
            this.btnSearchCNC = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbWithServo = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();

            // lblLocalIP
            this.lblLocalIP.AutoSize = true;
            this.lblLocalIP.Location = new System.Drawing.Point(12, 9);
            this.lblLocalIP.Name = "lblLocalIP";
            this.lblLocalIP.Size = new System.Drawing.Size(127, 19);
            this.lblLocalIP.TabIndex = 0;
            this.lblLocalIP.Text = "Local IP Address";

            // lblCNCIP
            this.lblCNCIP.AutoSize = true;
            this.lblCNCIP.Location = new System.Drawing.Point(12, 82);
            this.lblCNCIP.Name = "lblCNCIP";
            this.lblCNCIP.Size = new System.Drawing.Size(122, 19);
            this.lblCNCIP.TabIndex = 1;
            this.lblCNCIP.Text = "CNC IP Address";

            // cbLocalIP
            this.cbLocalIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLocalIP.FormattingEnabled = true;
            this.cbLocalIP.Location = new System.Drawing.Point(12, 42);
            this.cbLocalIP.Name = "cbLocalIP";
            this.cbLocalIP.Size = new System.Drawing.Size(228, 27);
            this.cbLocalIP.TabIndex = 2;

            // cbCNCIP
            this.cbCNCIP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCNCIP.FormattingEnabled = true;
            this.cbCNCIP.Location = new System.Drawing.Point(12, 114);
            this.cbCNCIP.Name = "cbCNCIP";
            this.cbCNCIP.Size = new System.Drawing.Size(232, 27);
            this.cbCNCIP.TabIndex = 3;

            // btnSearchCNC
            this.btnSearchCNC.Location = new System.Drawing.Point(329, 104);
            this.btnSearchCNC.Name = "btnSearchCNC";
            this.btnSearchCNC.Size = new System.Drawing.Size(124, 37);
            this.btnSearchCNC.TabIndex = 4;
            this.btnSearchCNC.Text = "搜尋 CNC";
            this.btnSearchCNC.UseVisualStyleBackColor = true;
            this.btnSearchCNC.Click += new System.EventHandler(this.btnSearchCNC_Click);

            // btnUpload
            this.btnUpload.Location = new System.Drawing.Point(12, 219);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(124, 37);
            this.btnUpload.TabIndex = 5;
            this.btnUpload.Text = "上傳參數";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);

            // btnDownload
            this.btnDownload.Location = new System.Drawing.Point(173, 219);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(124, 37);
            this.btnDownload.TabIndex = 6;
            this.btnDownload.Text = "下載參數";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);

            // btnCancel
            this.btnCancel.Location = new System.Drawing.Point(329, 219);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(124, 37);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            // cbWithServo
            this.cbWithServo.AutoSize = true;
            this.cbWithServo.Location = new System.Drawing.Point(16, 172);
            this.cbWithServo.Name = "cbWithServo";
            this.cbWithServo.Size = new System.Drawing.Size(100, 23);
            this.cbWithServo.TabIndex = 8;
            this.cbWithServo.Text = "WithServo";
            this.cbWithServo.UseVisualStyleBackColor = true;
            this.cbWithServo.Visible = false;

            // FormNetwork
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(465, 268);
            this.Controls.Add(this.cbWithServo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.btnSearchCNC);
            this.Controls.Add(this.cbCNCIP);
            this.Controls.Add(this.cbLocalIP);
            this.Controls.Add(this.lblCNCIP);
            this.Controls.Add(this.lblLocalIP);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.Name = "FormNetwork";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Network";
            this.Load += new System.EventHandler(this.FormNetwork_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
