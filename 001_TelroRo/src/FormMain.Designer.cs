namespace TelroRo
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonrRenameLocal = new System.Windows.Forms.Button();
            this.buttonDeleteLocal = new System.Windows.Forms.Button();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.textBoxCNC = new System.Windows.Forms.TextBox();
            this.buttonRemoteParent = new System.Windows.Forms.Button();
            this.listView2 = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.buttonSearchCNC = new System.Windows.Forms.Button();
            this.btnEnterIPAddress = new System.Windows.Forms.Button();
            this.buttonRemoteRefresh = new System.Windows.Forms.Button();
            this.buttonRename = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.textBoxCNCMsg = new System.Windows.Forms.TextBox();
            this.textBoxLocalShare = new System.Windows.Forms.TextBox();
            this.buttonLocalShareParent = new System.Windows.Forms.Button();
            this.listViewLocalShare = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.buttonShare = new System.Windows.Forms.Button();
            this.buttonUnshare = new System.Windows.Forms.Button();
            this.listViewRemoteShare = new System.Windows.Forms.ListView();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxDNCHosts = new System.Windows.Forms.ComboBox();
            this.labelLabelFileName = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelTotalLines = new System.Windows.Forms.Label();
            this.labelLabelLineNum = new System.Windows.Forms.Label();
            this.labelLineNum = new System.Windows.Forms.Label();
            this.listBoxDNC = new System.Windows.Forms.ListBox();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxAdaptors = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbMAC = new System.Windows.Forms.TextBox();
            this.checkBoxDHCP = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxMask = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxGateway = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.buttonBackupIP = new System.Windows.Forms.Button();
            this.buttonSwitchConfig = new System.Windows.Forms.Button();
            this.buttonDeleteLocalIP = new System.Windows.Forms.Button();
            this.buttonReconnect = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSharedRoot = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.labelFontName = new System.Windows.Forms.Label();
            this.comboBoxFontName = new System.Windows.Forms.ComboBox();
            this.labelFontSize = new System.Windows.Forms.Label();
            this.comboBoxFontSize = new System.Windows.Forms.ComboBox();
            this.labelPreviewFont = new System.Windows.Forms.Label();
            this.buttonLangApply = new System.Windows.Forms.Button();
            this.groupBoxLanguage = new System.Windows.Forms.GroupBox();
            this.buttonAdvance = new System.Windows.Forms.Button();
            this.btnEncryption = new System.Windows.Forms.Button();
            this.richTextBoxAbout = new System.Windows.Forms.RichTextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerStatus = new System.ComponentModel.BackgroundWorker();
            this.tabControl1.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBoxLanguage.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1: drive or host, folder, file (blank placeholders)
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            // 
            // listView1
            // 
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.SmallImageList = this.imageList1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
            this.listView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseUp);
            this.listView1.Location = new System.Drawing.Point(6, 8);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(420, 532);
            this.listView1.TabIndex = 1;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 180;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 70;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Date";
            this.columnHeader3.Width = 150;
            // 
            // buttonEdit
            // 
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            this.buttonEdit.Location = new System.Drawing.Point(6, 548);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(100, 28);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "Edit";
            // 
            // buttonrRenameLocal
            // 
            this.buttonrRenameLocal.UseVisualStyleBackColor = true;
            this.buttonrRenameLocal.Click += new System.EventHandler(this.buttonRenameLocal_Click);
            this.buttonrRenameLocal.Location = new System.Drawing.Point(112, 548);
            this.buttonrRenameLocal.Name = "buttonrRenameLocal";
            this.buttonrRenameLocal.Size = new System.Drawing.Size(100, 28);
            this.buttonrRenameLocal.TabIndex = 3;
            this.buttonrRenameLocal.Text = "Rename";
            // 
            // buttonDeleteLocal
            // 
            this.buttonDeleteLocal.UseVisualStyleBackColor = true;
            this.buttonDeleteLocal.Click += new System.EventHandler(this.buttonDeleteLocal_Click);
            this.buttonDeleteLocal.Location = new System.Drawing.Point(218, 548);
            this.buttonDeleteLocal.Name = "buttonDeleteLocal";
            this.buttonDeleteLocal.Size = new System.Drawing.Size(100, 28);
            this.buttonDeleteLocal.TabIndex = 4;
            this.buttonDeleteLocal.Text = "Delete";
            // 
            // buttonUpload
            // 
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            this.buttonUpload.Location = new System.Drawing.Point(436, 220);
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.Size = new System.Drawing.Size(82, 32);
            this.buttonUpload.TabIndex = 5;
            this.buttonUpload.Text = ">>";
            // 
            // buttonDownload
            // 
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            this.buttonDownload.Location = new System.Drawing.Point(436, 264);
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.Size = new System.Drawing.Size(82, 32);
            this.buttonDownload.TabIndex = 6;
            this.buttonDownload.Text = "<<";
            // 
            // textBoxCNC
            // 
            this.textBoxCNC.ReadOnly = true;
            this.textBoxCNC.Location = new System.Drawing.Point(528, 9);
            this.textBoxCNC.Name = "textBoxCNC";
            this.textBoxCNC.Size = new System.Drawing.Size(334, 22);
            this.textBoxCNC.TabIndex = 7;
            // 
            // buttonRemoteParent
            // 
            this.buttonRemoteParent.UseVisualStyleBackColor = true;
            this.buttonRemoteParent.Click += new System.EventHandler(this.buttonRemoteParent_Click);
            this.buttonRemoteParent.Location = new System.Drawing.Point(868, 6);
            this.buttonRemoteParent.Name = "buttonRemoteParent";
            this.buttonRemoteParent.Size = new System.Drawing.Size(80, 26);
            this.buttonRemoteParent.TabIndex = 8;
            this.buttonRemoteParent.Text = "Up";
            // 
            // listView2
            // 
            this.listView2.FullRowSelect = true;
            this.listView2.HideSelection = false;
            this.listView2.SmallImageList = this.imageList1;
            this.listView2.UseCompatibleStateImageBehavior = false;
            this.listView2.View = System.Windows.Forms.View.Details;
            this.listView2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listView2.SelectedIndexChanged += new System.EventHandler(this.listView2_SelectedIndexChanged);
            this.listView2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView2_MouseDoubleClick);
            this.listView2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView2_MouseUp);
            this.listView2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView2_KeyDown);
            this.listView2.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView2_DragEnter);
            this.listView2.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView2_DragDrop);
            this.listView2.Location = new System.Drawing.Point(528, 36);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(420, 504);
            this.listView2.TabIndex = 9;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 180;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Size";
            this.columnHeader5.Width = 70;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Date";
            this.columnHeader6.Width = 150;
            // 
            // buttonSearchCNC
            // 
            this.buttonSearchCNC.UseVisualStyleBackColor = true;
            this.buttonSearchCNC.Click += new System.EventHandler(this.buttonSearchCNC_Click);
            this.buttonSearchCNC.Location = new System.Drawing.Point(528, 548);
            this.buttonSearchCNC.Name = "buttonSearchCNC";
            this.buttonSearchCNC.Size = new System.Drawing.Size(80, 28);
            this.buttonSearchCNC.TabIndex = 10;
            this.buttonSearchCNC.Text = "Search CNC";
            // 
            // btnEnterIPAddress
            // 
            this.btnEnterIPAddress.UseVisualStyleBackColor = true;
            this.btnEnterIPAddress.Click += new System.EventHandler(this.btnEnterIPAddress_Click);
            this.btnEnterIPAddress.Location = new System.Drawing.Point(613, 548);
            this.btnEnterIPAddress.Name = "btnEnterIPAddress";
            this.btnEnterIPAddress.Size = new System.Drawing.Size(80, 28);
            this.btnEnterIPAddress.TabIndex = 11;
            this.btnEnterIPAddress.Text = "Enter IP";
            // 
            // buttonRemoteRefresh
            // 
            this.buttonRemoteRefresh.UseVisualStyleBackColor = true;
            this.buttonRemoteRefresh.Click += new System.EventHandler(this.buttonRemoteRefresh_Click);
            this.buttonRemoteRefresh.Location = new System.Drawing.Point(698, 548);
            this.buttonRemoteRefresh.Name = "buttonRemoteRefresh";
            this.buttonRemoteRefresh.Size = new System.Drawing.Size(80, 28);
            this.buttonRemoteRefresh.TabIndex = 12;
            this.buttonRemoteRefresh.Text = "Refresh";
            // 
            // buttonRename
            // 
            this.buttonRename.UseVisualStyleBackColor = true;
            this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
            this.buttonRename.Location = new System.Drawing.Point(783, 548);
            this.buttonRename.Name = "buttonRename";
            this.buttonRename.Size = new System.Drawing.Size(80, 28);
            this.buttonRename.TabIndex = 13;
            this.buttonRename.Text = "Rename";
            // 
            // buttonDelete
            // 
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            this.buttonDelete.Location = new System.Drawing.Point(868, 548);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(80, 28);
            this.buttonDelete.TabIndex = 14;
            this.buttonDelete.Text = "Delete";
            // 
            // textBoxCNCMsg
            // 
            this.textBoxCNCMsg.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
            this.textBoxCNCMsg.ForeColor = System.Drawing.Color.Red;
            this.textBoxCNCMsg.ReadOnly = true;
            this.textBoxCNCMsg.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxCNCMsg.Visible = false;
            this.textBoxCNCMsg.Location = new System.Drawing.Point(6, 582);
            this.textBoxCNCMsg.Name = "textBoxCNCMsg";
            this.textBoxCNCMsg.Size = new System.Drawing.Size(942, 32);
            this.textBoxCNCMsg.TabIndex = 15;
            this.textBoxCNCMsg.Text = "CNC running";
            // 
            // textBoxLocalShare
            // 
            this.textBoxLocalShare.ReadOnly = true;
            this.textBoxLocalShare.Location = new System.Drawing.Point(6, 9);
            this.textBoxLocalShare.Name = "textBoxLocalShare";
            this.textBoxLocalShare.Size = new System.Drawing.Size(334, 22);
            this.textBoxLocalShare.TabIndex = 16;
            // 
            // buttonLocalShareParent
            // 
            this.buttonLocalShareParent.UseVisualStyleBackColor = true;
            this.buttonLocalShareParent.Click += new System.EventHandler(this.buttonLocalShareParent_Click);
            this.buttonLocalShareParent.Location = new System.Drawing.Point(346, 6);
            this.buttonLocalShareParent.Name = "buttonLocalShareParent";
            this.buttonLocalShareParent.Size = new System.Drawing.Size(80, 26);
            this.buttonLocalShareParent.TabIndex = 17;
            this.buttonLocalShareParent.Text = "Up";
            // 
            // listViewLocalShare
            // 
            this.listViewLocalShare.FullRowSelect = true;
            this.listViewLocalShare.HideSelection = false;
            this.listViewLocalShare.SmallImageList = this.imageList1;
            this.listViewLocalShare.UseCompatibleStateImageBehavior = false;
            this.listViewLocalShare.View = System.Windows.Forms.View.Details;
            this.listViewLocalShare.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9});
            this.listViewLocalShare.SelectedIndexChanged += new System.EventHandler(this.listViewLocalShare_SelectedIndexChanged);
            this.listViewLocalShare.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewLocalShare_MouseDoubleClick);
            this.listViewLocalShare.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewLocalShare_KeyDown);
            this.listViewLocalShare.Location = new System.Drawing.Point(6, 36);
            this.listViewLocalShare.Name = "listViewLocalShare";
            this.listViewLocalShare.Size = new System.Drawing.Size(420, 570);
            this.listViewLocalShare.TabIndex = 18;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Name";
            this.columnHeader7.Width = 180;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Size";
            this.columnHeader8.Width = 70;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Date";
            this.columnHeader9.Width = 150;
            // 
            // buttonShare
            // 
            this.buttonShare.UseVisualStyleBackColor = true;
            this.buttonShare.Click += new System.EventHandler(this.buttonShare_Click);
            this.buttonShare.Location = new System.Drawing.Point(436, 220);
            this.buttonShare.Name = "buttonShare";
            this.buttonShare.Size = new System.Drawing.Size(82, 32);
            this.buttonShare.TabIndex = 19;
            this.buttonShare.Text = "Share >>";
            // 
            // buttonUnshare
            // 
            this.buttonUnshare.UseVisualStyleBackColor = true;
            this.buttonUnshare.Click += new System.EventHandler(this.buttonUnshare_Click);
            this.buttonUnshare.Location = new System.Drawing.Point(436, 264);
            this.buttonUnshare.Name = "buttonUnshare";
            this.buttonUnshare.Size = new System.Drawing.Size(82, 32);
            this.buttonUnshare.TabIndex = 20;
            this.buttonUnshare.Text = "<< Unshare";
            // 
            // listViewRemoteShare
            // 
            this.listViewRemoteShare.FullRowSelect = true;
            this.listViewRemoteShare.HideSelection = false;
            this.listViewRemoteShare.SmallImageList = this.imageList1;
            this.listViewRemoteShare.UseCompatibleStateImageBehavior = false;
            this.listViewRemoteShare.View = System.Windows.Forms.View.Details;
            this.listViewRemoteShare.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13});
            this.listViewRemoteShare.SelectedIndexChanged += new System.EventHandler(this.listViewRemoteShare_SelectedIndexChanged);
            this.listViewRemoteShare.Location = new System.Drawing.Point(528, 36);
            this.listViewRemoteShare.Name = "listViewRemoteShare";
            this.listViewRemoteShare.Size = new System.Drawing.Size(420, 570);
            this.listViewRemoteShare.TabIndex = 21;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Name";
            this.columnHeader10.Width = 130;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Size";
            this.columnHeader11.Width = 60;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Date";
            this.columnHeader12.Width = 150;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Path";
            this.columnHeader13.Width = 250;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 18);
            this.label2.TabIndex = 22;
            this.label2.Text = "Host";
            // 
            // comboBoxDNCHosts
            // 
            this.comboBoxDNCHosts.FormattingEnabled = true;
            this.comboBoxDNCHosts.SelectedIndexChanged += new System.EventHandler(this.comboBoxDNCHosts_SelectedIndexChanged);
            this.comboBoxDNCHosts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxDNCHosts_KeyDown);
            this.comboBoxDNCHosts.Location = new System.Drawing.Point(124, 8);
            this.comboBoxDNCHosts.Name = "comboBoxDNCHosts";
            this.comboBoxDNCHosts.Size = new System.Drawing.Size(250, 22);
            this.comboBoxDNCHosts.TabIndex = 23;
            // 
            // labelLabelFileName
            // 
            this.labelLabelFileName.AutoSize = true;
            this.labelLabelFileName.Location = new System.Drawing.Point(10, 44);
            this.labelLabelFileName.Name = "labelLabelFileName";
            this.labelLabelFileName.Size = new System.Drawing.Size(110, 18);
            this.labelLabelFileName.TabIndex = 24;
            this.labelLabelFileName.Text = "File name";
            // 
            // labelFileName
            // 
            this.labelFileName.Location = new System.Drawing.Point(124, 44);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(500, 18);
            this.labelFileName.TabIndex = 25;
            this.labelFileName.Text = "";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 18);
            this.label5.TabIndex = 26;
            this.label5.Text = "Total lines";
            // 
            // labelTotalLines
            // 
            this.labelTotalLines.Location = new System.Drawing.Point(124, 70);
            this.labelTotalLines.Name = "labelTotalLines";
            this.labelTotalLines.Size = new System.Drawing.Size(200, 18);
            this.labelTotalLines.TabIndex = 27;
            this.labelTotalLines.Text = "";
            // 
            // labelLabelLineNum
            // 
            this.labelLabelLineNum.AutoSize = true;
            this.labelLabelLineNum.Location = new System.Drawing.Point(10, 96);
            this.labelLabelLineNum.Name = "labelLabelLineNum";
            this.labelLabelLineNum.Size = new System.Drawing.Size(110, 18);
            this.labelLabelLineNum.TabIndex = 28;
            this.labelLabelLineNum.Text = "Line";
            // 
            // labelLineNum
            // 
            this.labelLineNum.Location = new System.Drawing.Point(124, 96);
            this.labelLineNum.Name = "labelLineNum";
            this.labelLineNum.Size = new System.Drawing.Size(200, 18);
            this.labelLineNum.TabIndex = 29;
            this.labelLineNum.Text = "";
            // 
            // listBoxDNC
            // 
            this.listBoxDNC.FormattingEnabled = true;
            this.listBoxDNC.ItemHeight = 14;
            this.listBoxDNC.Location = new System.Drawing.Point(10, 124);
            this.listBoxDNC.Name = "listBoxDNC";
            this.listBoxDNC.Size = new System.Drawing.Size(938, 482);
            this.listBoxDNC.TabIndex = 30;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 28);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 18);
            this.label6.TabIndex = 31;
            this.label6.Text = "Adapter";
            // 
            // comboBoxAdaptors
            // 
            this.comboBoxAdaptors.FormattingEnabled = true;
            this.comboBoxAdaptors.SelectedIndexChanged += new System.EventHandler(this.comboBoxAdaptors_SelectedIndexChanged);
            this.comboBoxAdaptors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxAdaptors_KeyDown);
            this.comboBoxAdaptors.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboBoxAdaptors_KeyPress);
            this.comboBoxAdaptors.Location = new System.Drawing.Point(110, 24);
            this.comboBoxAdaptors.Name = "comboBoxAdaptors";
            this.comboBoxAdaptors.Size = new System.Drawing.Size(330, 22);
            this.comboBoxAdaptors.TabIndex = 32;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 18);
            this.label4.TabIndex = 33;
            this.label4.Text = "MAC";
            // 
            // tbMAC
            // 
            this.tbMAC.ReadOnly = true;
            this.tbMAC.Location = new System.Drawing.Point(110, 54);
            this.tbMAC.Name = "tbMAC";
            this.tbMAC.Size = new System.Drawing.Size(200, 22);
            this.tbMAC.TabIndex = 34;
            // 
            // checkBoxDHCP
            // 
            this.checkBoxDHCP.UseVisualStyleBackColor = true;
            this.checkBoxDHCP.CheckedChanged += new System.EventHandler(this.checkBoxDHCP_CheckedChanged);
            this.checkBoxDHCP.Location = new System.Drawing.Point(110, 84);
            this.checkBoxDHCP.Name = "checkBoxDHCP";
            this.checkBoxDHCP.Size = new System.Drawing.Size(200, 22);
            this.checkBoxDHCP.TabIndex = 35;
            this.checkBoxDHCP.Text = "DHCP";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 116);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 18);
            this.label3.TabIndex = 36;
            this.label3.Text = "IP address";
            // 
            // textBoxIP
            // 
            this.textBoxIP.Location = new System.Drawing.Point(110, 112);
            this.textBoxIP.Name = "textBoxIP";
            this.textBoxIP.Size = new System.Drawing.Size(200, 22);
            this.textBoxIP.TabIndex = 37;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 146);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 18);
            this.label7.TabIndex = 38;
            this.label7.Text = "Subnet mask";
            // 
            // textBoxMask
            // 
            this.textBoxMask.Location = new System.Drawing.Point(110, 142);
            this.textBoxMask.Name = "textBoxMask";
            this.textBoxMask.Size = new System.Drawing.Size(200, 22);
            this.textBoxMask.TabIndex = 39;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 176);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 18);
            this.label8.TabIndex = 40;
            this.label8.Text = "Gateway";
            // 
            // textBoxGateway
            // 
            this.textBoxGateway.Location = new System.Drawing.Point(110, 172);
            this.textBoxGateway.Name = "textBoxGateway";
            this.textBoxGateway.Size = new System.Drawing.Size(200, 22);
            this.textBoxGateway.TabIndex = 41;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 206);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 18);
            this.label9.TabIndex = 42;
            this.label9.Text = "Port";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(110, 202);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(80, 22);
            this.textBoxPort.TabIndex = 43;
            this.textBoxPort.Text = "6001";
            // 
            // buttonBackupIP
            // 
            this.buttonBackupIP.UseVisualStyleBackColor = true;
            this.buttonBackupIP.Click += new System.EventHandler(this.buttonBackupIP_Click);
            this.buttonBackupIP.Location = new System.Drawing.Point(12, 242);
            this.buttonBackupIP.Name = "buttonBackupIP";
            this.buttonBackupIP.Size = new System.Drawing.Size(100, 28);
            this.buttonBackupIP.TabIndex = 44;
            this.buttonBackupIP.Text = "Back up";
            // 
            // buttonSwitchConfig
            // 
            this.buttonSwitchConfig.UseVisualStyleBackColor = true;
            this.buttonSwitchConfig.Click += new System.EventHandler(this.buttonSwitchConfig_Click);
            this.buttonSwitchConfig.Location = new System.Drawing.Point(118, 242);
            this.buttonSwitchConfig.Name = "buttonSwitchConfig";
            this.buttonSwitchConfig.Size = new System.Drawing.Size(130, 28);
            this.buttonSwitchConfig.TabIndex = 45;
            this.buttonSwitchConfig.Text = "Switch";
            // 
            // buttonDeleteLocalIP
            // 
            this.buttonDeleteLocalIP.UseVisualStyleBackColor = true;
            this.buttonDeleteLocalIP.Click += new System.EventHandler(this.buttonDeleteLocalIP_Click);
            this.buttonDeleteLocalIP.Location = new System.Drawing.Point(254, 242);
            this.buttonDeleteLocalIP.Name = "buttonDeleteLocalIP";
            this.buttonDeleteLocalIP.Size = new System.Drawing.Size(90, 28);
            this.buttonDeleteLocalIP.TabIndex = 46;
            this.buttonDeleteLocalIP.Text = "Delete";
            // 
            // buttonReconnect
            // 
            this.buttonReconnect.UseVisualStyleBackColor = true;
            this.buttonReconnect.Click += new System.EventHandler(this.buttonReconnect_Click);
            this.buttonReconnect.Location = new System.Drawing.Point(12, 280);
            this.buttonReconnect.Name = "buttonReconnect";
            this.buttonReconnect.Size = new System.Drawing.Size(200, 28);
            this.buttonReconnect.TabIndex = 47;
            this.buttonReconnect.Text = "Apply";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(6, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 324);
            this.groupBox1.TabIndex = 48;
            this.groupBox1.Text = "Network";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 18);
            this.label1.TabIndex = 49;
            this.label1.Text = "Shared root";
            // 
            // textBoxSharedRoot
            // 
            this.textBoxSharedRoot.ReadOnly = true;
            this.textBoxSharedRoot.Location = new System.Drawing.Point(110, 24);
            this.textBoxSharedRoot.Name = "textBoxSharedRoot";
            this.textBoxSharedRoot.Size = new System.Drawing.Size(250, 22);
            this.textBoxSharedRoot.TabIndex = 50;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            this.buttonBrowse.Location = new System.Drawing.Point(366, 22);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(80, 28);
            this.buttonBrowse.TabIndex = 51;
            this.buttonBrowse.Text = "Browse...";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(6, 338);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(460, 70);
            this.groupBox2.TabIndex = 52;
            this.groupBox2.Text = "Sharing";
            // 
            // comboBoxLanguage
            // 
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguage_SelectedIndexChanged);
            this.comboBoxLanguage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxLanguage_KeyDown);
            this.comboBoxLanguage.Location = new System.Drawing.Point(12, 24);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(200, 22);
            this.comboBoxLanguage.TabIndex = 53;
            // 
            // labelFontName
            // 
            this.labelFontName.AutoSize = true;
            this.labelFontName.Location = new System.Drawing.Point(12, 62);
            this.labelFontName.Name = "labelFontName";
            this.labelFontName.Size = new System.Drawing.Size(96, 18);
            this.labelFontName.TabIndex = 54;
            this.labelFontName.Text = "Font";
            // 
            // comboBoxFontName
            // 
            this.comboBoxFontName.FormattingEnabled = true;
            this.comboBoxFontName.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontName_SelectedIndexChanged);
            this.comboBoxFontName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFontName_KeyDown);
            this.comboBoxFontName.Location = new System.Drawing.Point(110, 58);
            this.comboBoxFontName.Name = "comboBoxFontName";
            this.comboBoxFontName.Size = new System.Drawing.Size(250, 22);
            this.comboBoxFontName.TabIndex = 55;
            // 
            // labelFontSize
            // 
            this.labelFontSize.AutoSize = true;
            this.labelFontSize.Location = new System.Drawing.Point(12, 94);
            this.labelFontSize.Name = "labelFontSize";
            this.labelFontSize.Size = new System.Drawing.Size(96, 18);
            this.labelFontSize.TabIndex = 56;
            this.labelFontSize.Text = "Size";
            // 
            // comboBoxFontSize
            // 
            this.comboBoxFontSize.FormattingEnabled = true;
            this.comboBoxFontSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxFontSize_SelectedIndexChanged);
            this.comboBoxFontSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxFontSize_KeyDown);
            this.comboBoxFontSize.Location = new System.Drawing.Point(110, 90);
            this.comboBoxFontSize.Name = "comboBoxFontSize";
            this.comboBoxFontSize.Size = new System.Drawing.Size(80, 22);
            this.comboBoxFontSize.TabIndex = 57;
            // 
            // labelPreviewFont
            // 
            this.labelPreviewFont.Location = new System.Drawing.Point(12, 126);
            this.labelPreviewFont.Name = "labelPreviewFont";
            this.labelPreviewFont.Size = new System.Drawing.Size(430, 80);
            this.labelPreviewFont.TabIndex = 58;
            this.labelPreviewFont.Text = "AaBbCc 0123 G01 X10.5";
            // 
            // buttonLangApply
            // 
            this.buttonLangApply.UseVisualStyleBackColor = true;
            this.buttonLangApply.Click += new System.EventHandler(this.buttonLangApply_Click);
            this.buttonLangApply.Location = new System.Drawing.Point(12, 280);
            this.buttonLangApply.Name = "buttonLangApply";
            this.buttonLangApply.Size = new System.Drawing.Size(120, 28);
            this.buttonLangApply.TabIndex = 59;
            this.buttonLangApply.Text = "Apply";
            // 
            // groupBoxLanguage
            // 
            this.groupBoxLanguage.Location = new System.Drawing.Point(480, 6);
            this.groupBoxLanguage.Name = "groupBoxLanguage";
            this.groupBoxLanguage.Size = new System.Drawing.Size(460, 324);
            this.groupBoxLanguage.TabIndex = 60;
            this.groupBoxLanguage.Text = "Language and font";
            // 
            // buttonAdvance
            // 
            this.buttonAdvance.UseVisualStyleBackColor = true;
            this.buttonAdvance.Click += new System.EventHandler(this.buttonAdvance_Click);
            this.buttonAdvance.Location = new System.Drawing.Point(480, 346);
            this.buttonAdvance.Name = "buttonAdvance";
            this.buttonAdvance.Size = new System.Drawing.Size(120, 28);
            this.buttonAdvance.TabIndex = 61;
            this.buttonAdvance.Text = "Advanced...";
            // 
            // btnEncryption
            // 
            this.btnEncryption.UseVisualStyleBackColor = true;
            this.btnEncryption.Location = new System.Drawing.Point(606, 346);
            this.btnEncryption.Name = "btnEncryption";
            this.btnEncryption.Size = new System.Drawing.Size(120, 28);
            this.btnEncryption.TabIndex = 62;
            this.btnEncryption.Text = "Encryption";
            // 
            // richTextBoxAbout
            // 
            this.richTextBoxAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxAbout.ReadOnly = true;
            this.richTextBoxAbout.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBoxAbout_KeyDown);
            this.richTextBoxAbout.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxAbout.Name = "richTextBoxAbout";
            this.richTextBoxAbout.Size = new System.Drawing.Size(954, 614);
            this.richTextBoxAbout.TabIndex = 63;
            this.richTextBoxAbout.Text = "TelroRo";
            // 
            // tabPage1
            // 
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(954, 614);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "PC - CNC";
            // 
            // tabPage2
            // 
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(954, 614);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Share";
            // 
            // tabPage3
            // 
            this.tabPage3.UseVisualStyleBackColor = true;
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Click += new System.EventHandler(this.tabPage3_Click);
            this.tabPage3.Location = new System.Drawing.Point(4, 23);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(954, 614);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "DNC";
            // 
            // tabPage4
            // 
            this.tabPage4.UseVisualStyleBackColor = true;
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Location = new System.Drawing.Point(4, 23);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(954, 614);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Settings";
            // 
            // tabPage5
            // 
            this.tabPage5.UseVisualStyleBackColor = true;
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Location = new System.Drawing.Point(4, 23);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(954, 614);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "About";
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(962, 641);
            this.tabControl1.TabIndex = 0;
            this.tabPage1.Controls.Add(this.listView1);
            this.tabPage1.Controls.Add(this.buttonEdit);
            this.tabPage1.Controls.Add(this.buttonrRenameLocal);
            this.tabPage1.Controls.Add(this.buttonDeleteLocal);
            this.tabPage1.Controls.Add(this.buttonUpload);
            this.tabPage1.Controls.Add(this.buttonDownload);
            this.tabPage1.Controls.Add(this.textBoxCNC);
            this.tabPage1.Controls.Add(this.buttonRemoteParent);
            this.tabPage1.Controls.Add(this.listView2);
            this.tabPage1.Controls.Add(this.buttonSearchCNC);
            this.tabPage1.Controls.Add(this.btnEnterIPAddress);
            this.tabPage1.Controls.Add(this.buttonRemoteRefresh);
            this.tabPage1.Controls.Add(this.buttonRename);
            this.tabPage1.Controls.Add(this.buttonDelete);
            this.tabPage1.Controls.Add(this.textBoxCNCMsg);
            this.tabPage2.Controls.Add(this.textBoxLocalShare);
            this.tabPage2.Controls.Add(this.buttonLocalShareParent);
            this.tabPage2.Controls.Add(this.listViewLocalShare);
            this.tabPage2.Controls.Add(this.buttonShare);
            this.tabPage2.Controls.Add(this.buttonUnshare);
            this.tabPage2.Controls.Add(this.listViewRemoteShare);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Controls.Add(this.comboBoxDNCHosts);
            this.tabPage3.Controls.Add(this.labelLabelFileName);
            this.tabPage3.Controls.Add(this.labelFileName);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.labelTotalLines);
            this.tabPage3.Controls.Add(this.labelLabelLineNum);
            this.tabPage3.Controls.Add(this.labelLineNum);
            this.tabPage3.Controls.Add(this.listBoxDNC);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.comboBoxAdaptors);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbMAC);
            this.groupBox1.Controls.Add(this.checkBoxDHCP);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.textBoxIP);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.textBoxMask);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBoxGateway);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.textBoxPort);
            this.groupBox1.Controls.Add(this.buttonBackupIP);
            this.groupBox1.Controls.Add(this.buttonSwitchConfig);
            this.groupBox1.Controls.Add(this.buttonDeleteLocalIP);
            this.groupBox1.Controls.Add(this.buttonReconnect);
            this.tabPage4.Controls.Add(this.groupBox1);
            this.tabPage4.Controls.Add(this.groupBox2);
            this.tabPage4.Controls.Add(this.groupBoxLanguage);
            this.tabPage4.Controls.Add(this.buttonAdvance);
            this.tabPage4.Controls.Add(this.btnEncryption);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.textBoxSharedRoot);
            this.groupBox2.Controls.Add(this.buttonBrowse);
            this.groupBoxLanguage.Controls.Add(this.comboBoxLanguage);
            this.groupBoxLanguage.Controls.Add(this.labelFontName);
            this.groupBoxLanguage.Controls.Add(this.comboBoxFontName);
            this.groupBoxLanguage.Controls.Add(this.labelFontSize);
            this.groupBoxLanguage.Controls.Add(this.comboBoxFontSize);
            this.groupBoxLanguage.Controls.Add(this.labelPreviewFont);
            this.groupBoxLanguage.Controls.Add(this.buttonLangApply);
            this.tabPage5.Controls.Add(this.richTextBoxAbout);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorkerStatus
            // 
            this.backgroundWorkerStatus.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProgress_DoWork);
            this.backgroundWorkerStatus.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerStatus_RunWorkerCompleted);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(962, 641);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TelroRo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBoxLanguage.ResumeLayout(false);
            this.groupBoxLanguage.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonrRenameLocal;
        private System.Windows.Forms.Button buttonDeleteLocal;
        private System.Windows.Forms.Button buttonUpload;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.TextBox textBoxCNC;
        private System.Windows.Forms.Button buttonRemoteParent;
        private System.Windows.Forms.ListView listView2;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button buttonSearchCNC;
        private System.Windows.Forms.Button btnEnterIPAddress;
        private System.Windows.Forms.Button buttonRemoteRefresh;
        private System.Windows.Forms.Button buttonRename;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.TextBox textBoxCNCMsg;
        private System.Windows.Forms.TextBox textBoxLocalShare;
        private System.Windows.Forms.Button buttonLocalShareParent;
        private System.Windows.Forms.ListView listViewLocalShare;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.Button buttonShare;
        private System.Windows.Forms.Button buttonUnshare;
        private System.Windows.Forms.ListView listViewRemoteShare;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxDNCHosts;
        private System.Windows.Forms.Label labelLabelFileName;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelTotalLines;
        private System.Windows.Forms.Label labelLabelLineNum;
        private System.Windows.Forms.Label labelLineNum;
        private System.Windows.Forms.ListBox listBoxDNC;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxAdaptors;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbMAC;
        private System.Windows.Forms.CheckBox checkBoxDHCP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxIP;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxMask;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxGateway;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxPort;
        private System.Windows.Forms.Button buttonBackupIP;
        private System.Windows.Forms.Button buttonSwitchConfig;
        private System.Windows.Forms.Button buttonDeleteLocalIP;
        private System.Windows.Forms.Button buttonReconnect;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSharedRoot;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxLanguage;
        private System.Windows.Forms.Label labelFontName;
        private System.Windows.Forms.ComboBox comboBoxFontName;
        private System.Windows.Forms.Label labelFontSize;
        private System.Windows.Forms.ComboBox comboBoxFontSize;
        private System.Windows.Forms.Label labelPreviewFont;
        private System.Windows.Forms.Button buttonLangApply;
        private System.Windows.Forms.GroupBox groupBoxLanguage;
        private System.Windows.Forms.Button buttonAdvance;
        private System.Windows.Forms.Button btnEncryption;
        private System.Windows.Forms.RichTextBox richTextBoxAbout;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorkerStatus;
    }
}
