/*
 * A dialog for editing the comments of a caller-supplied list of device names. On load it restores
 * the last saved window position, then fills a two-column table with each name and its current
 * comment from MainForm.Control.LDB.Comment. The combo box and text box are bound to that table,
 * so picking a name shows its comment for editing. OK writes every row back to the comment store,
 * sets MainData.DataChangeFg and calls UpdateState; Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MLCEditor.Properties;

namespace MLCEditor
{
    public class DeviceCommentEditDialog : Form
    {
        List<String> DevList;

        /// <summary>
        /// Working copy of the comments; edits stay here until OK copies them into the comment
        /// store.
        /// </summary>
        DataTable DevEditTable;

        private IContainer components;
        private Label Label2;
        public ComboBox DeviceComBox;
        private Label Label1;
        public TextBox DevCmt_Txt;
        private Button OkBtn;
        private Button CancelBtn;

        public DeviceCommentEditDialog(List<String> devlist)
        {
            this.DevList = devlist;
            DevEditTable = new DataTable();
            InitializeComponent();
        }

        private void DeviceCommentEditDialog_Load(object sender, EventArgs e)
        {
            //前回のウインドウ位置に設定する
            Location = Settings.Default.EditCmtFormLastLocation;
            // The saved position is reset only with a single screen; with several screens an
            // off-primary position is kept, as it may lie on another monitor. Example: (-800, 100)
            // on one 1920x1080 screen becomes (480, 270).
            if ((Location.X < 0) || (Location.X > Screen.PrimaryScreen.Bounds.Width) ||
                (Location.Y < 0) || (Location.Y > Screen.PrimaryScreen.Bounds.Height))
            {
                if (Screen.AllScreens.Length <= 1)
                {
                    Location = new Point(Screen.PrimaryScreen.Bounds.Width / 4, Screen.PrimaryScreen.Bounds.Height / 4);
                }
            }

            DevEditTable.Columns.Add("DevName", System.Type.GetType("System.String"));
            DevEditTable.Columns.Add("DevComment", System.Type.GetType("System.String"));
            foreach (String devname in DevList)
            {
                DevEditTable.Rows.Add(new Object[] { devname, MainForm.Control.LDB.Comment.GetDeviceComment(devname) });
            }
            //デバイス名コンボボックス
            DeviceComBox.DataSource = DevEditTable;
            // Both controls bind to the same table, so they share its current row and text typed
            // for one device goes into that device's row.
            DeviceComBox.DisplayMember = "DevName";
            //コメントのデータバインド
            DevCmt_Txt.DataBindings.Add("Text", this.DevEditTable, "DevComment");
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // Every row is written, edited or not.
            foreach (DataRow dr in DevEditTable.Rows)
            {
                MainForm.Control.LDB.Comment.SetDeviceComment((String)dr["DevName"], (String)dr["DevComment"]);
            }
            MainData.DataChangeFg = true;
            MainForm.Control.UpdateState();
            Close();
        }

        //この画面のウィンドウ位置を記録する
        private void DeviceCommentEditDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on any close, Cancel included, so the next Load reopens here.
            Settings.Default.EditCmtFormLastLocation = new Point(Location.X, Location.Y);
            Settings.Default.Save();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DeviceCommentEditDialog));
            this.Label2 = new Label();
            this.DeviceComBox = new ComboBox();
            this.Label1 = new Label();
            this.DevCmt_Txt = new TextBox();
            this.OkBtn = new Button();
            this.CancelBtn = new Button();
            this.SuspendLayout();
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // DeviceComBox
            // 
            this.DeviceComBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.DeviceComBox, "DeviceComBox");
            this.DeviceComBox.Name = "DeviceComBox";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // DevCmt_Txt
            // 
            resources.ApplyResources(this.DevCmt_Txt, "DevCmt_Txt");
            this.DevCmt_Txt.Name = "DevCmt_Txt";
            // 
            // OkBtn
            // 
            resources.ApplyResources(this.OkBtn, "OkBtn");
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.UseVisualStyleBackColor = true;
            this.OkBtn.Click += new EventHandler(this.OkBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.CancelBtn, "CancelBtn");
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            // 
            // DeviceCommentEditDialog
            // 
            this.AcceptButton = this.OkBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.CancelBtn;
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.DeviceComBox);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.DevCmt_Txt);
            this.Controls.Add(this.OkBtn);
            this.Controls.Add(this.CancelBtn);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeviceCommentEditDialog";
            this.ShowInTaskbar = false;
            this.FormClosing += new FormClosingEventHandler(this.DeviceCommentEditDialog_FormClosing);
            this.Load += new EventHandler(this.DeviceCommentEditDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
